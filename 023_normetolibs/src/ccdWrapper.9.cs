/*
 * Reads a parsed clinical document held in the wrapper's ccd field and turns parts of it into
 * application objects: patient demographics, referring providers, problems, medications and drug
 * allergies. Provider and patient extraction delegate to the address, name, date and code helpers,
 * and telecom entries for providers go through extractCommunication. The list getters find their
 * section through ccdSectionCollection, which keeps one ccdSection per section code in a sorted
 * list. The first time a section type is requested, the collection binds it to the matching
 * component of the document body. ccdSection is the abstract base for those cached sections,
 * holding the section code, its translation code, the bound document section and the createBlank
 * sequence.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;
using static normeto.libs.IxdeLor;

using System.Windows.Forms;
namespace normeto.libs
{
    public partial class ccdWrapper : Wrapper
    {
        #region patient
        /// <summary>
        /// Builds one communication channel from a telecom element. The joined use codes pick a
        /// label from the addressUse list, and the switch compares that label exactly. Phone-type
        /// labels get a reformatted number plus use and equipment codes from the telecommunication
        /// lists. Address-type labels, or a label that matches no case, keep the raw value and the
        /// joined use string.
        /// </summary>
        private static InsCommunication extractCommunication(CCD_SDTC.TEL t)
        {
            InsCommunication vrtn = new InsCommunication();

            // With no use codes, Code keeps whatever the new InsCommunication holds. Several codes
            // are joined with no separator, so ["WP","MC"] becomes "WPMC", and the lookup then has
            // to match that combined string.
            if (t.use != null && t.use.Length > 0)
            {
                vrtn.Code = String.Join("", t.use);
            }

            // The switch below works on this label, not on the raw code, so a code missing from
            // addressUse falls through to the default branch.
            string vrtnType = SelectableObject.ToString(SelectableItem.addressUse, vrtn.Code);
            string value;
            switch (vrtnType)
            {
                case "vacation home":
                    value = NORMETOAdmin.formatRemoveNonDigits(t.value);

                    // Every leading '1' is removed, not just one: "15551234567" becomes
                    // "5551234567", and "1155" becomes "55". An all-ones value ends up empty
                    // before displayPh formats it.
                    while (!String.IsNullOrEmpty(value) && value.StartsWith("1"))
                    {
                        value = value.Substring(1);
                    }

                    vrtn.Value = NORMETOAdmin.displayPh(value, true);
                    // Code is overwritten here. From this point it holds a telecommunicationUse
                    // code instead of the joined address-use string it was looked up with.
                    vrtn.Code = SelectableItem.getCode(SelectableItem.telecommunicationUse, "Vacation home number");
                    vrtn.Type = SelectableItem.getCode(SelectableItem.telecommunicationEquipmentType, "Telephone");
                    break;
                case "primary home":
                    value = NORMETOAdmin.formatRemoveNonDigits(t.value);

                    while (!String.IsNullOrEmpty(value) && value.StartsWith("1"))
                    {
                        value = value.Substring(1);
                    }

                    vrtn.Value = NORMETOAdmin.displayPh(value, true);
                    vrtn.Code = SelectableItem.getCode(SelectableItem.telecommunicationUse, "Primary Residence Number");
                    vrtn.Type = SelectableItem.getCode(SelectableItem.telecommunicationEquipmentType, "Telephone");
                    break;
                case "answering service":
                // These four labels all collapse to the same "Work number" use with "Telephone"
                // equipment.
                case "direct":
                case "public":
                case "work place":
                    value = NORMETOAdmin.formatRemoveNonDigits(t.value);

                    while (!String.IsNullOrEmpty(value) && value.StartsWith("1"))
                    {
                        value = value.Substring(1);
                    }

                    vrtn.Value = NORMETOAdmin.displayPh(value, true);
                    vrtn.Code = SelectableItem.getCode(SelectableItem.telecommunicationUse, "Work number");
                    vrtn.Type = SelectableItem.getCode(SelectableItem.telecommunicationEquipmentType, "Telephone");
                    break;
                // A "mobile contact" is stored with use "Emergency number" and equipment "Cellular
                // phone". It differs from the emergency-contact branch below only in the equipment
                // type.
                case "mobile contact":
                    value = NORMETOAdmin.formatRemoveNonDigits(t.value);

                    while (!String.IsNullOrEmpty(value) && value.StartsWith("1"))
                    {
                        value = value.Substring(1);
                    }

                    vrtn.Value = NORMETOAdmin.displayPh(value, true);
                    vrtn.Code = SelectableItem.getCode(SelectableItem.telecommunicationUse, "Emergency number");
                    vrtn.Type = SelectableItem.getCode(SelectableItem.telecommunicationEquipmentType, "Cellular phone");
                    break;
                case "emergency contact":
                    value = NORMETOAdmin.formatRemoveNonDigits(t.value);

                    while (!String.IsNullOrEmpty(value) && value.StartsWith("1"))
                    {
                        value = value.Substring(1);
                    }

                    vrtn.Value = NORMETOAdmin.displayPh(value, true);
                    vrtn.Code = SelectableItem.getCode(SelectableItem.telecommunicationUse, "Emergency number");
                    vrtn.Type = SelectableItem.getCode(SelectableItem.telecommunicationEquipmentType, "Telephone");
                    break;
                case "pager":
                    value = NORMETOAdmin.formatRemoveNonDigits(t.value);

                    while (!String.IsNullOrEmpty(value) && value.StartsWith("1"))
                    {
                        value = value.Substring(1);
                    }

                    vrtn.Value = NORMETOAdmin.displayPh(value, true);
                    vrtn.Code = SelectableItem.getCode(SelectableItem.telecommunicationUse, "Beeper number");
                    vrtn.Type = SelectableItem.getCode(SelectableItem.telecommunicationEquipmentType, "Beeper");
                    break;
                case "temporary address":
                case "bad address":
                case "confidential address":
                case "home address":
                case "physical visit address":
                case "postal address":
                // For address kinds and unmatched labels, Value is copied unformatted, Code stays
                // the joined use string, and this method does not set Type.
                default:
                    vrtn.Value = t.value;
                    break;
            }

            return vrtn;
        }
        #endregion

        #region problem
        /// <summary>
        /// Reads one problem entry, expected to wrap an act whose relationships hold observations.
        /// The casts throw InvalidCastException if the entry or a relationship item is of another
        /// type. All relationships write into the same MedRecProblem, so when there are several,
        /// the last one's type, start date, status and code win.
        /// </summary>
        private MedRecProblem extractProblem(CCD_SDTC.POCD_MT000040Entry entry)
        {
            MedRecProblem vrtn = new MedRecProblem();

            CCD_SDTC.POCD_MT000040Act act = (CCD_SDTC.POCD_MT000040Act)entry.Item;
            if (act.entryRelationship != null)
            {
                foreach (CCD_SDTC.POCD_MT000040EntryRelationship i in act.entryRelationship)
                {
                    CCD_SDTC.POCD_MT000040Observation observation = (CCD_SDTC.POCD_MT000040Observation)i.Item;

                    DateTime? time;

                    if (observation.code != null)
                    {
                        CCD_SDTC.CD code = observation.code;
                        // The observation code is looked up in the problemType list. An unknown
                        // code leaves type unchanged rather than clearing it.
                        int index = SelectableObject.getIndex(SelectableItem.problemType, code.code);
                        if (index >= 0)
                            vrtn.type = SelectableItem.problemType[index];
                    }

                    // Only a date that extractDateTime resolves replaces startDate. An unparsable
                    // or missing time keeps the earlier value.
                    time = extractDateTime(observation.effectiveTime);
                    if (time.HasValue)
                        vrtn.startDate = time.Value;

                    if (observation.entryRelationship != null)
                    {
                        foreach (CCD_SDTC.POCD_MT000040EntryRelationship e in observation.entryRelationship)
                        {
                            CCD_SDTC.POCD_MT000040Observation observeStatus = (CCD_SDTC.POCD_MT000040Observation)e.Item;
                            // Only nested observations coded "33999-4" are read as status. Their
                            // first value is cast to CD, and its code must appear in problemStatus
                            // to be used.
                            if (observeStatus.code != null && "33999-4".Equals(observeStatus.code.code))
                                if (observeStatus.value != null && observeStatus.value.Length > 0)
                                {
                                    CCD_SDTC.CD statusArg = (CCD_SDTC.CD)observeStatus.value[0];
                                    if (statusArg != null && !String.IsNullOrEmpty(statusArg.code))
                                    {
                                        int index = SelectableObject.getIndex(SelectableItem.problemStatus, statusArg.code);
                                        if (index >= 0)
                                            vrtn.status = SelectableItem.problemStatus[index];
                                    }
                                }
                        }
                    }

                    // Only CD-typed values set the code. Other ANY subtypes are skipped, and with
                    // several CDs the last one is kept.
                    foreach (CCD_SDTC.ANY anyI in observation.value)
                    {
                        if (anyI is CCD_SDTC.CD)
                        {
                            CCD_SDTC.CD cd = (CCD_SDTC.CD)anyI;
                            vrtn.code = extractCode(cd);
                        }
                    }
                }
            }

            return vrtn;
        }
        #endregion

        /// <summary>
        /// Reads one allergy entry. The act's effective time becomes the start date. Each related
        /// observation may supply the drug, through its first participant, and its nested
        /// observations are sorted by template root into reaction, status or severity. Later
        /// observations overwrite earlier ones on the same DrugAllergy.
        /// </summary>
        private DrugAllergy extractDrugAllergy(CCD_SDTC.POCD_MT000040Entry entry)
        {
            DrugAllergy vrtn = new DrugAllergy();

            CCD_SDTC.POCD_MT000040Act act = (CCD_SDTC.POCD_MT000040Act)entry.Item;

            DateTime? time = extractDateTime(act.effectiveTime);
            if (time.HasValue) vrtn.StartDate = time.Value;

            foreach (CCD_SDTC.POCD_MT000040EntryRelationship e in act.entryRelationship)
            {
                CCD_SDTC.POCD_MT000040Observation observation = (CCD_SDTC.POCD_MT000040Observation)e.Item;
                // Relationships whose item is null are skipped.
                if (observation == null) continue;

                if (observation != null && observation.participant != null && observation.participant.Length > 0 && observation.participant[0] != null)
                {
                    CCD_SDTC.POCD_MT000040Participant2 participant = observation.participant[0];
                	// extractMedication is given the participant, not an entry, so the drug comes
                	// from the observation's first participant only.
                	vrtn.Drug=extractMedication(participant);
                }

                if (observation.entryRelationship != null)
                {
                	foreach (CCD_SDTC.POCD_MT000040EntryRelationship i in observation.entryRelationship)
                	{
                		CCD_SDTC.POCD_MT000040Observation observationReaction = (CCD_SDTC.POCD_MT000040Observation)i.Item;
                		if (observationReaction == null) continue;

                		// The template root decides which field a nested observation fills. The
                		// three roots are tested in order, and an observation matching none of
                		// them is ignored. Each branch takes only value[0] and casts it to CD.
                		if (hasRoot("2.16.840.1.113883.10.20.22.4.9", observationReaction.templateId) && observationReaction.value != null && observationReaction.value.Length > 0)
                		{
                			CCD_SDTC.CD reaction = (CCD_SDTC.CD)observationReaction.value[0];
                			if (reaction != null && !String.IsNullOrEmpty(reaction.code))
                			{
                				// The raw code is stored as given, without checking it against the
                				// allergyreaction list.
                				vrtn.Reaction = reaction.code;
                				if (String.IsNullOrEmpty(vrtn.Reaction)) vrtn.Reaction = SelectableItem.getCode(SelectableItem.allergyreaction, reaction.displayName);
                			}
                		}
                		else if (hasRoot("2.16.840.1.113883.10.20.22.4.28", observationReaction.templateId) && observationReaction.value != null && observationReaction.value.Length > 0)
                		{
                			CCD_SDTC.CD status = (CCD_SDTC.CD)observationReaction.value[0];
                			if (status != null && !String.IsNullOrEmpty(status.code))
                			{
                				// Status is stored as the raw code from the status observation.
                				vrtn.Status = status.code;
                				if (String.IsNullOrEmpty(vrtn.Status)) vrtn.Status = SelectableItem.getCode(SelectableItem.problemStatus, status.displayName);
                			}
                		}
                		else if (hasRoot("2.16.840.1.113883.10.20.22.4.8", observationReaction.templateId) && observationReaction.value != null && observationReaction.value.Length > 0)
                		{
                			CCD_SDTC.CD severity = (CCD_SDTC.CD)observationReaction.value[0];
                			if (severity != null && !String.IsNullOrEmpty(severity.code))
                			{
                				// Severity is likewise stored as the raw code.
                				vrtn.Severity = severity.code;
                				if (String.IsNullOrEmpty(vrtn.Severity)) vrtn.Severity = SelectableItem.getCode(SelectableItem.problemseverity, severity.displayName);
                			}
                		}
                	}
                }
            }

            return vrtn;
        }

        /// <summary>
        /// Collects one provider per performer of every service event, in document order. The
        /// result is an empty array, not null, when ccd is null or has no documentationOf
        /// performers.
        /// </summary>
        public InsProvider[] getRefferringDocs()
        {
            List<InsProvider> list = new List<InsProvider>();
            if (ccd != null && ccd.documentationOf != null && ccd.documentationOf.Length > 0)
            {
                foreach (CCD_SDTC.POCD_MT000040DocumentationOf documentationOf in ccd.documentationOf)
                    if (documentationOf.serviceEvent != null && documentationOf.serviceEvent.performer != null && documentationOf.serviceEvent.performer.Length > 0)
                    {
                        foreach (CCD_SDTC.POCD_MT000040Performer1 performer in documentationOf.serviceEvent.performer)
                            list.Add(extractProvider(performer));
                    }
            }
            return list.ToArray();
        }

        #region provider
        /// <summary>
        /// Maps a performer's assigned entity to an InsProvider. A null performer or assigned
        /// entity yields an empty provider. Only the first address and the first person name are
        /// used, and every telecom entry is added through extractCommunication.
        /// </summary>
        private static InsProvider extractProvider(CCD_SDTC.POCD_MT000040Performer1 performer)
        {
            InsProvider vrtn = new InsProvider();
            if (performer != null && performer.assignedEntity != null)
            {
                CCD_SDTC.POCD_MT000040AssignedEntity assignedEntity = performer.assignedEntity;
                if (assignedEntity.addr != null && assignedEntity.addr.Length > 0) vrtn.Address = extractAddress(assignedEntity.addr[0]);
                if (assignedEntity.assignedPerson != null && assignedEntity.assignedPerson.name != null && assignedEntity.assignedPerson.name.Length > 0)
                    vrtn.Name = extractName(assignedEntity.assignedPerson.name[0]);
                if (assignedEntity.id != null && assignedEntity.id.Length > 0)
                {
                    List<SelectableItem> referenceIds = new List<SelectableItem>();
                    // Only ids whose root equals this exact string are kept, each stored as a
                    // SelectableItem with code "XX" and the id's extension. If none match,
                    // References becomes an empty array.
                    foreach (CCD_SDTC.II id in assignedEntity.id) if ("2.16.840.1.113883.4.6".Equals(id.root)) referenceIds.Add(new SelectableItem("XX", id.extension));
                    vrtn.References = referenceIds.ToArray();
                }

                if (assignedEntity.telecom != null && assignedEntity.telecom.Length > 0)
                {
                    foreach (CCD_SDTC.TEL i in assignedEntity.telecom)
                    {
                        vrtn.CommunicationChannels.Add(extractCommunication(i));
                    }
                }
            }

            return vrtn;
        }
        #endregion

        /// <summary>
        /// Builds one Patient from the document's record targets. Every record target is visited
        /// and writes into the same object, so with several targets the later ones overwrite the
        /// earlier values. Afterwards the string fields are passed through notNull, and the phone
        /// fields get a fixed placeholder when empty.
        /// </summary>
        public Patient extractPatient()
        {
            Patient vrtn = new Patient();
            if (ccd != null && ccd.recordTarget != null && ccd.recordTarget.Length > 0)
            {
                foreach (CCD_SDTC.POCD_MT000040RecordTarget recordTarget in ccd.recordTarget)
                {
                    CCD_SDTC.POCD_MT000040PatientRole patientRole = recordTarget.patientRole;
                    if (patientRole == null) continue;

                    if (patientRole.patient != null)
                    {
                        if (patientRole.patient.name != null && patientRole.patient.name.Length > 0)
                        {
                            // Only the first name element is used. nameType keeps just the first
                            // character of the name type, so a Type of "L" gives 'L'.
                            InsName name = extractName(patientRole.patient.name[0]);
                            vrtn.patient_suffix = name.Suffix;
                            vrtn.patient_title = name.Prefix;
                            vrtn.patient_first_name = name.First;
                            vrtn.patient_middle_name = name.Middle;
                            vrtn.patient_last_name = name.Last;
                            if (!String.IsNullOrEmpty(name.Type)) vrtn.nameType = name.Type.ToCharArray()[0];
                        }
                        // acctid comes from the wrapper itself, not from the document.
                        vrtn.acctid = acctid;
                        vrtn.birthday = extractDateTime(patientRole.patient.birthTime);
                        if (patientRole.patient.administrativeGenderCode != null && !String.IsNullOrEmpty(patientRole.patient.administrativeGenderCode.code))
                            vrtn.patient_sex = patientRole.patient.administrativeGenderCode.code.ToCharArray()[0];

                        if (patientRole.patient.maritalStatusCode != null)
                        {
                            vrtn.setPatValue(Patient.pfields.marital_status, patientRole.patient.maritalStatusCode.code);
                        }
                    }


                    if (patientRole.telecom != null)
                    {
                        foreach (CCD_SDTC.TEL i in patientRole.telecom)
                        {
                            if (i.use != null && i.use.Length > 0)
                            {
                                // Only telecoms whose first use code is "HP" are read. The last
                                // such entry wins, and any other use is ignored here.
                                if ("HP".Equals(i.use[0]))
                                {
                                    // Unlike extractCommunication, leading '1' digits are not
                                    // stripped from this number before formatting.
                                    vrtn.patient_home_phone = NORMETOAdmin.displayPh(NORMETOAdmin.formatRemoveNonDigits(i.value), true);
                                    vrtn.primaryCommDevice = SelectableItem.getCode(SelectableItem.telecommunicationEquipmentType, "Telephone");
                                }
                            }
                        }
                    }

                    // Only the first address of the patient role is copied.
                    if (patientRole.addr != null && patientRole.addr.Length > 0)
                    {
                        InsAddress address = extractAddress(patientRole.addr[0]);
                        vrtn.patient_address1 = address.Street1;
                        vrtn.patient_address2 = address.Street2;
                        vrtn.patient_city = address.City;
                        vrtn.patient_state = address.State;
                        vrtn.patient_zip = address.Zip;
                        vrtn.addressType = address.Type;
                    }

                    if (patientRole.id != null && patientRole.id.Length > 0)
                    {
                        // An id whose root equals this string is formatted through displaySSN. If
                        // several ids match, the last one is kept.
                        foreach (CCD_SDTC.II i in patientRole.id) if ("2.16.840.1.113883.4.1".Equals(i.root)) vrtn.ssn = NORMETOAdmin.displaySSN(i.extension);
                    }
                }
            }

            // From here on, the fields are normalized whether or not any record target was found.
            vrtn.patient_address1 = NORMETOAdmin.notNull(vrtn.patient_address1);
            vrtn.patient_address2 = NORMETOAdmin.notNull(vrtn.patient_address2);
            vrtn.patient_city = NORMETOAdmin.notNull(vrtn.patient_city);
            vrtn.patient_first_name = NORMETOAdmin.notNull(vrtn.patient_first_name);
            // The home phone is formatted a second time here. When it comes out empty, the fixed
            // "(  )   -" mask is stored instead.
            vrtn.patient_home_phone = NORMETOAdmin.notNull(NORMETOAdmin.displayPh(vrtn.patient_home_phone, true));
            if (String.IsNullOrEmpty(vrtn.patient_home_phone)) vrtn.patient_home_phone = "(  )   -";
            vrtn.patient_last_name = NORMETOAdmin.notNull(vrtn.patient_last_name);
            vrtn.patient_middle_name = NORMETOAdmin.notNull(vrtn.patient_middle_name);
            vrtn.patient_nickname = NORMETOAdmin.notNull(vrtn.patient_nickname);
            vrtn.patient_state = NORMETOAdmin.notNull(vrtn.patient_state);
            vrtn.patient_suffix = NORMETOAdmin.notNull(vrtn.patient_suffix);
            vrtn.patient_title = NORMETOAdmin.notNull(vrtn.patient_title);
            // The work phone is never filled from the document in this method, so it goes through
            // the same normalization and empty-mask step.
            vrtn.patient_work_phone = NORMETOAdmin.notNull(NORMETOAdmin.displayPh(vrtn.patient_work_phone, true));
            if (String.IsNullOrEmpty(vrtn.patient_work_phone)) vrtn.patient_work_phone = "(  )   -";
            vrtn.patient_zip = NORMETOAdmin.notNull(vrtn.patient_zip);

            return vrtn;
        }

        /// <summary>
        /// Returns null, not an empty list, when the problem section is missing, unbound or has no
        /// entries. Otherwise each entry is passed through extractProblem in order.
        /// </summary>
        public List<MedRecProblem> getProblems()
        {
            // The collection either finds the cached problemSection or inserts this new instance
            // and binds it to the document body.
            problemSection problemSect = sectionColl.getSection(new problemSection());
            List<MedRecProblem> vrtn = null;
            if (problemSect != null && problemSect.Section != null && NORMETOArray.NotNullOrEmpty(problemSect.Section.entry)) foreach (CCD_SDTC.POCD_MT000040Entry entry in problemSect.Section.entry) ValneVo.Add<MedRecProblem>(ref vrtn, extractProblem(entry));
            return vrtn;
        }

        /// <summary>
        /// Works the same way as getProblems, using the medication section and the entry overload
        /// of extractMedication. It returns null when there are no entries.
        /// </summary>
        public List<BasicOrder> getMedications()
        {
            medicationSection medSect = sectionColl.getSection(new medicationSection());
            List<BasicOrder> vrtn = null;
            if (medSect != null && medSect.Section != null && NORMETOArray.NotNullOrEmpty(medSect.Section.entry)) foreach (CCD_SDTC.POCD_MT000040Entry entry in medSect.Section.entry) ValneVo.Add<BasicOrder>(ref vrtn, extractMedication(entry));
            return vrtn;
        }

        /// <summary>
        /// Works the same way as getProblems, using the allergy section and extractDrugAllergy. It
        /// returns null when the section has no entries.
        /// </summary>
        public List<DrugAllergy> getDrugAllergies()
        {
            allergySection allergySect = sectionColl.getSection(new allergySection());
            List<DrugAllergy> vrtn = null;
            if (allergySect != null && allergySect.Section != null && NORMETOArray.NotNullOrEmpty(allergySect.Section.entry)) foreach (CCD_SDTC.POCD_MT000040Entry entry in allergySect.Section.entry) ValneVo.Add<DrugAllergy>(ref vrtn, extractDrugAllergy(entry));
            return vrtn;
        }

        #region CCD Utility APIs
        /// <summary>
        /// Returns the root strings of a templateId array in order. Null or empty input returns
        /// null, and ids with an empty root are skipped.
        /// </summary>
        public static List<string> getTemplateIdRootStrList(CCD_SDTC.II[] templateIdArr)
        {
            if (!NORMETOArray.NotNullOrEmpty(templateIdArr)) return null;

            List<string> list = null;
            foreach (CCD_SDTC.II i in templateIdArr)
            {
                if (String.IsNullOrEmpty(i.root))
                    continue;
                ValneVo.Add<string>(ref list, i.root);
            }

            return list;
        }
        #endregion
        /// <summary>
        /// Maps a coding-system name to an OID string and returns anything else unchanged. "SNOMED
        /// CT" maps to the .6.96 value, while "LNC" or any text containing "LOINC" maps to the .6.1
        /// value. The checks are case-sensitive, so "lnc" is returned as is. Null or empty input is
        /// returned unchanged.
        /// </summary>
        public static string getCodingSystem(string system)
        {
            if (String.IsNullOrEmpty(system)) return system;
            if (system.Contains("SNOMED")) return "2.16.840.1.113883.6.96";
            if (system.Contains("LOINC") || system.Equals("LNC")) return "2.16.840.1.113883.6.1";
            return system;
        }

        /// <summary>
        /// Caches section objects for one wrapper, one per section code, and binds each to the
        /// document body section with the same code.
        /// </summary>
        public class ccdSectionCollection : I_ObjectReflection
        {
            /// <summary>
            /// This back reference to the owning wrapper is listed in getIgnoreFieldNameList, so
            /// ObjectReflection skips it.
            /// </summary>
            public ccdWrapper parentCcdWrap;
            /// <summary>
            /// Starts null and is kept sorted by CompareSectionCodeItem through
            /// InsertIntoSortedList, so lookups can match on the section code.
            /// </summary>
            public List<ccdSection> sectionList;
            public ccdSectionCollection(ccdWrapper parentCcdWrap)
            {
                this.parentCcdWrap = parentCcdWrap;
            }

            /// <summary>
            /// Returns the cached section of type T, or registers a new one. sTary serves only as
            /// the search key. If no match is found, the caller's instance, or a new T, is
            /// inserted. For example, the first getSection(new problemSection()) inserts that
            /// instance and binds it, and a second call returns the cached one while discarding its
            /// own argument.
            /// </summary>
            public T getSection<T>(T ccdSect = null) where T : ccdSection, new()
            {
                // With no parent wrapper there is no document to bind to, so nothing is cached and
                // null is returned.
                if (parentCcdWrap == null) return null;

                T sTary = null;
                if (ccdSect != null) sTary = ccdSect; else sTary = new T();

                T vrtn = null;
                if (ValneVo.NotNullOrEmpty(sectionList)) vrtn = (T)ValneVo.SearchList_GetFirstMatching<ccdSection>(sTary, sectionList, ccdSection.CompareSectionCodeItem());

                if (vrtn == null)
                {
                    // Only an instance created here gets parentCcdWrap set. A caller-supplied
                    // instance is inserted exactly as given.
                    if (ccdSect == null)
                    {
                        ccdSect = new T();
                        ccdSect.parentCcdWrap = parentCcdWrap;
                    }
                    ValneVo.InsertIntoSortedList<ccdSection>(ref sectionList, ccdSect, ccdSection.CompareSectionCodeItem());
                }
                else ccdSect = vrtn;

                // Binding is attempted on every call while Section is still null. A section code
                // absent from the document is therefore scanned for again on each request.
                if (parentCcdWrap.ccd != null && ccdSect.Section == null)
                {
                    CCD_SDTC.POCD_MT000040StructuredBody body = parentCcdWrap.getCCDBody();
                    if (NORMETOArray.NotNullOrEmpty(body.component)) foreach (CCD_SDTC.POCD_MT000040Component3 component in body.component)
                        {
                            if (component.section != null && component.section.code != null && !String.IsNullOrEmpty(component.section.code.code))
                            {
                                // The probe's code is used for matching, which is the same code as
                                // the cached instance's because both are of type T. The first body
                                // component with that code is bound, and any later duplicates are
                                // ignored.
                                if (sTary.GetSectionCode().Equals(component.section.code.code))
                                {
                                    ccdSect.Section = component.section;
                                    break;
                                }
                            }
                        }
                }
                return ccdSect;
            }

            /// <summary>
            /// Chooses the concrete section type from a body component's code by testing each known
            /// type's code in this fixed order. The first match wins and is resolved through the
            /// generic getSection. Each test constructs a fresh instance only to read its code.
            /// </summary>
            public ccdSection getSection(CCD_SDTC.POCD_MT000040Component3 component)
            {
                // Components with no section or no section code cannot be matched, so they return
                // null before any type is tried.
                if (component == null || component.section == null || component.section.code == null || String.IsNullOrEmpty(component.section.code.code)) return null;

                if (new chiefComplaintAndReasonForVisitSection().GetSectionCode().Equals(component.section.code.code)) return getSection(new chiefComplaintAndReasonForVisitSection());
                else if (new allergySection().GetSectionCode().Equals(component.section.code.code)) return getSection(new allergySection());
                else if (new medicationSection().GetSectionCode().Equals(component.section.code.code)) return getSection(new medicationSection());
                else if (new medicationAdministeredSection().GetSectionCode().Equals(component.section.code.code)) return getSection(new medicationAdministeredSection());
                else if (new problemSection().GetSectionCode().Equals(component.section.code.code)) return getSection(new problemSection());
                else if (new encounterSection().GetSectionCode().Equals(component.section.code.code)) return getSection(new encounterSection());
                else if (new admissionDiagnosisSection().GetSectionCode().Equals(component.section.code.code)) return getSection(new admissionDiagnosisSection());
                else if (new procedureSection().GetSectionCode().Equals(component.section.code.code)) return getSection(new procedureSection());
                else if (new immunizationSection().GetSectionCode().Equals(component.section.code.code)) return getSection(new immunizationSection());
                else if (new vitalSignSection().GetSectionCode().Equals(component.section.code.code)) return getSection(new vitalSignSection());
                else if (new socialHistorySection().GetSectionCode().Equals(component.section.code.code)) return getSection(new socialHistorySection());
                else if (new resultSection().GetSectionCode().Equals(component.section.code.code)) return getSection(new resultSection());
                else if (new functionalStatusSection().GetSectionCode().Equals(component.section.code.code)) return getSection(new functionalStatusSection());
                else if (new mentalStatusSection().GetSectionCode().Equals(component.section.code.code)) return getSection(new mentalStatusSection());
                else if (new assessmentSection().GetSectionCode().Equals(component.section.code.code)) return getSection(new assessmentSection());
                else if (new planOfTreatmentSection().GetSectionCode().Equals(component.section.code.code)) return getSection(new planOfTreatmentSection());
                else if (new reasonForReferralSection().GetSectionCode().Equals(component.section.code.code)) return getSection(new reasonForReferralSection());
                else if (new goalSection().GetSectionCode().Equals(component.section.code.code)) return getSection(new goalSection());
                else if (new healthConcernSection().GetSectionCode().Equals(component.section.code.code)) return getSection(new healthConcernSection());
                else if (new instructionSection().GetSectionCode().Equals(component.section.code.code)) return getSection(new instructionSection());
                else if (new ImplantableDeviceSection().GetSectionCode().Equals(component.section.code.code)) return getSection(new ImplantableDeviceSection());
                else if (new hospitalDischargeInstructionSection().GetSectionCode().Equals(component.section.code.code)) return getSection(new hospitalDischargeInstructionSection());
                else if (new measureSection_qrdaCat3_MU3_2016().GetSectionCode().Equals(component.section.code.code)) return getSection(new measureSection_qrdaCat3_MU3_2016());
                else if (new measureSection_qrdaCat1_MU3().GetSectionCode().Equals(component.section.code.code)) return getSection(new measureSection_qrdaCat1_MU3());
                else if (new measureSection_qrdaCat1_AOAMORE_2017().GetSectionCode().Equals(component.section.code.code)) return getSection(new measureSection_qrdaCat1_AOAMORE_2017());
                else if (new reportingParametersSection_qrdaCat3_MU3().GetSectionCode().Equals(component.section.code.code)) return getSection(new reportingParametersSection_qrdaCat3_MU3());
                else if (new reportingParametersSection_qrdaCat1_MU3().GetSectionCode().Equals(component.section.code.code)) return getSection(new reportingParametersSection_qrdaCat1_MU3());
                else if (new reportingParametersSection_qrdaCat1_AOAMORE_2017().GetSectionCode().Equals(component.section.code.code)) return getSection(new reportingParametersSection_qrdaCat1_AOAMORE_2017());
                else if (new patientDataSection_MU3().GetSectionCode().Equals(component.section.code.code)) return getSection(new patientDataSection_MU3());
                else if (new patientDataSection_AOAMORE_2017().GetSectionCode().Equals(component.section.code.code)) return getSection(new patientDataSection_AOAMORE_2017());
                // A code that belongs to none of the listed section types returns null, and
                // nothing is added to the cache.
                return null;
            }

            /// <summary>
            /// Only sections already in the cache are blanked. An empty or null cache does nothing.
            /// </summary>
            public void createBlank()
            {
                if (!ValneVo.NotNullOrEmpty(sectionList)) return;
                foreach (ccdSection sect in sectionList) sect.createBlank();
            }

            /// <summary>
            /// Calls set on each cached section in sorted order. It does nothing when the cache is
            /// empty.
            /// </summary>
            public void set()
            {
                if (!ValneVo.NotNullOrEmpty(sectionList)) return;
                foreach (ccdSection sect in sectionList) sect.set();
            }

            #region I_ObjectReflection Members
            /// <summary>
            /// The collection needs no adjustment after reflection, so this is left empty.
            /// </summary>
            public void correctObjectReflection(ObjectReflection objReflection)
            {
            }

            public bool dontGenerateSubForXmlField()
            {
                return true;
            }

            /// <summary>
            /// Excludes parentCcdWrap from the reflected fields, so reflection over the collection
            /// does not follow the reference back to the wrapper that owns it.
            /// </summary>
            public List<string> getIgnoreFieldNameList()
            {
                List<string> list = null;
                ValneVo.Add(ref list, "parentCcdWrap");
                return list;
            }
            #endregion
        }


        public abstract partial class ccdSection : I_ObjectReflection
        {
            /// <summary>
            /// Set by ccdSectionCollection only for instances it creates itself, or by the
            /// constructor that takes a wrapper.
            /// </summary>
            public ccdWrapper parentCcdWrap;

            protected string title;
            protected string sectionCode;
            protected SelectableItem sectionCodeItem;
            protected abstract void generateSectionHeader();
            /// <summary>
            /// Subclasses override this to supply their section code. The base simply returns the
            /// cached field.
            /// </summary>
            protected virtual string SectionCode { get { return sectionCode; } }

            /// <summary>
            /// Copies the overridden code into sectionCode the first time it is non-empty. After
            /// that, the cached value is returned even if the override would now give something
            /// else.
            /// </summary>
            public string GetSectionCode()
            {
                if (String.IsNullOrEmpty(sectionCode) && !String.IsNullOrEmpty(SectionCode)) sectionCode = SectionCode;
                return sectionCode;
            }

            public SelectableItem SectionCodeItem
            {
                // Resolved lazily by looking SectionCode up in the sorted section-code list and
                // then cached. A value preset by the constructor or setter is never replaced. Note
                // that this uses the SectionCode property directly, not GetSectionCode.
                get { if (sectionCodeItem == null && !String.IsNullOrEmpty(SectionCode)) sectionCodeItem = ValneVo.SearchList_GetFirstMatching(new SelectableItem(SectionCode, null), SelectableItem.getCcdSectionsCodeSortedList(), SelectableItem.CompareCode()); return sectionCodeItem; }
                set { this.sectionCodeItem = value; }
            }

            protected string sectionTranslationCode;
            /// <summary>
            /// The base class has no translation code. Subclasses that have one override this.
            /// </summary>
            protected virtual string SectionTranslationCode { get { return null; } }

            public string GetSectionTranslationCode()
            {
                // Unlike GetSectionCode, this re-reads the override on every call while the cached
                // value is still empty, including when the override returns null.
                if (String.IsNullOrEmpty(sectionTranslationCode)) sectionTranslationCode = SectionTranslationCode;
                return sectionTranslationCode;
            }

            private SelectableItem sectionTranslationCodeItem;

            public SelectableItem SectionTranslationCodeItem
            {
                // Looked up lazily in the same sorted code list as SectionCodeItem, but keyed by
                // the translation code.
                get { if (sectionTranslationCodeItem == null && !String.IsNullOrEmpty(SectionTranslationCode)) sectionTranslationCodeItem = ValneVo.SearchList_GetFirstMatching(new SelectableItem(SectionTranslationCode, null), SelectableItem.getCcdSectionsCodeSortedList(), SelectableItem.CompareCode()); return sectionTranslationCodeItem; }
                set { this.sectionTranslationCodeItem = value; }
            }

            /// <summary>
            /// Defaults to null. Subclasses that carry references override it.
            /// </summary>
            protected virtual List<Reference> ReferenceList { get { return null; } }

            /// <summary>
            /// The document section bound by ccdSectionCollection.getSection. It stays null until a
            /// body component with this section's code is found.
            /// </summary>
            protected CCD_SDTC.POCD_MT000040Section section;

            public CCD_SDTC.POCD_MT000040Section Section { get { return this.section; } set { this.section = value; } }
            [NonSerialized]
            private static System.Collections.Generic.IComparer<ccdSection> SectionCodeItemComparer = null;
            /// <summary>
            /// Defaults to true, and subclasses can override it.
            /// </summary>
            protected virtual Boolean UseNullFlavorWhenEmpty { get { return true; } }

            /// <summary>
            /// Starts at zero for every new section instance.
            /// </summary>
            public int entryCount = 0;

            public List<CCD_SDTC.II> templateIdList = null;

            /// <summary>
            /// a collection of entry reprentative liek Problem, Provider and etc.
            /// </summary>
            public List<object> itemList = null;

            /// <summary>
            /// The parameterless constructor leaves the wrapper and code item unset, which is how
            /// getSection creates instances through new T().
            /// </summary>
            protected ccdSection() { }
            public ccdSection(ccdWrapper parentCcdWrap) : this() { this.parentCcdWrap = parentCcdWrap; }

            /// <summary>
            /// Presets the code item so the SectionCodeItem getter returns it without a list
            /// lookup.
            /// </summary>
            public ccdSection(SelectableItem sectionCodeItem)
                : this()
            {
                this.sectionCodeItem = sectionCodeItem;
            }

            /// <summary>
            /// A null-tolerant entry point: a null section is ignored instead of throwing.
            /// </summary>
            public static void createBlank(ccdSection sect)
            {
                if (sect == null) return;

                sect.createBlank();
            }

            /// <summary>
            /// Runs generateBlank first and writes the header only if a document section exists
            /// afterward. With the base no-op generateBlank, the header is written only when
            /// Section was already bound.
            /// </summary>
            public void createBlank()
            {
                generateBlank();
                if (section != null) generateSectionHeader();
            }

            /// <summary>
            /// Does nothing in the base class. Subclasses override it to build their blank content
            /// before the header step runs.
            /// </summary>
            protected virtual void generateBlank() { }
        }
    }
}
