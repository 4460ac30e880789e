/*
 * Builds and edits the entries of a clinical CDA document (the CCDx types) for a medical record.
 * loadCarePlan and addMedRecProblemToSections read a MedComp record and route its plan items and
 * problems into the matching ccdSection objects. addEntry/removeEntry and
 * addObservation/removeObservation edit a live section in place: on an add, a single placeholder
 * entry is dropped first, and after each edit the result is written back through the section
 * wrapper. The rest are static or virtual factories for observations, procedures, organizers,
 * concern acts and whole sections. They share createUniqueId, createCode and createIdentifier, and
 * the Version field decides whether a second, dated templateId is added.
 */
using System;
using System.Collections.Generic;
using normeto.opti.aims;
using normeto.opti.utilities;

using CCDx = CCD_SDTC;

namespace normeto.libs
{
    public partial class ccdWrapper : Wrapper
    {
        #region CreateObservation

        /// <summary>
        /// Fills the plan-of-treatment section from five record queries in turn: referrals,
        /// imaging, lab, procedures and goals. Each query's audit data is merged into the shared
        /// alAddWrap before its items are added. All items get the same authored date, taken from
        /// the record's start time; a missing start time gives DateTime's default value.
        /// </summary>
        protected virtual void loadCarePlan(MedComp mc, Field[] mcFields, Company comp, NORMETOLocation loc, Employee provider)
        {
            planOfTreatmentSection planSect = sectionColl.getSection<planOfTreatmentSection>(null);
            DateTime authoredDate = mc.startDateTime.GetValueOrDefault();

            AuditLog_RecordAction.AddWrapper auditLogData;

            // auditLogData is reused as the out target of every query, so it must be merged into
            // alAddWrap before the next query overwrites it.
            List<MedRecPlanReferral> mrpr = mc.getMedRecReferrals(mcFields, out auditLogData);
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, auditLogData);
            foreach (MedRecPlanReferral referral in mrpr)
                planSect.addPlanReferral(authoredDate, referral.Provider, referral.Reason);

            List<MedRecPlanProcedure> mrpi = mc.getMedRecPlanImaging(mcFields, out auditLogData);
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, auditLogData);
            // Imaging, lab and procedure items all become plan actions, while goals become plan
            // observations and referrals carry provider and reason.
            foreach (MedRecPlanProcedure imaging in mrpi)
                planSect.addPlanAction(authoredDate, imaging.Procedure);


            List<MedRecPlanProcedure> lm = mc.getMedRecPlanLab(mcFields, out auditLogData);
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, auditLogData);
            foreach (MedRecPlanProcedure labr in lm)
                planSect.addPlanAction(authoredDate, labr.Procedure);


            List<MedRecPlanProcedure> mrpp = mc.getMedRecPlanProcedure(mcFields, out auditLogData);
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, auditLogData);
            foreach (MedRecPlanProcedure proc in mrpp)
                planSect.addPlanAction(authoredDate, proc.Procedure);


            List<MedRecPlanProcedure> mpg = mc.getMedRecPlanGoal(mcFields, out auditLogData);
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, auditLogData);
            foreach (MedRecPlanProcedure goal in mpg)
                planSect.addPlanObservation(authoredDate, goal.Procedure);
        }

        /// <summary>
        /// Document type code for the header: LOINC 72134-0, with the code system given by its OID
        /// and name.
        /// </summary>
        protected virtual CCDx.CE generateHeader_code()
        {
            return createCodeE("72134-0", "2.16.840.1.113883.6.1", "LOINC", "Continuity of Care Document");
        }


        /// <summary>
        /// Returns false only when the problem is a primary diagnosis (primaryDiagnosis true) coded
        /// in one of the two listed code-system OIDs. If any of those conditions fails, including a
        /// null problem or null type, the problem is added.
        /// </summary>
        protected virtual bool shouldAddProblem(MedRecProblem mrp)
        {
            if (!(mrp != null && mrp.type != null && mrp.type.CodingSystem != null &&
                  (mrp.type.CodingSystem == "2.16.840.1.113883.6.96" || mrp.type.CodingSystem == "2.16.840.1.113883.6.90") &&
                  mrp.primaryDiagnosis.HasValue && mrp.primaryDiagnosis.Value))
                return true;
            return false;
        }

        /// <summary>
        /// Routes one problem to a section by its type code. This only happens when
        /// shouldAddProblem allows it and the problem's record date equals the record's start date.
        /// Code 282291009 goes to both the admission-diagnosis and problem sections, 248536006 to
        /// functional status, 373930000 to mental status, and any other code to the problem section
        /// only.
        /// </summary>
        protected virtual void addMedRecProblemToSections(MedRecProblem mrp,
            ref admissionDiagnosisSection admissionDiagSect, ref problemSection probSect,
            ref functionalStatusSection functStatusSect, ref mentalStatusSection mentalStatusSect,
            MedComp mcArr, Company comp, NORMETOLocation loc, DateTime authoredDate, int providerEmpid, int providerLocid)
        {
            if (!shouldAddProblem(mrp))
                return;
            // Problems recorded on any other date than the record's start date are skipped
            // entirely.
            if (NORMETOAdmin.areEqualDate(mcArr.startDateTime, mrp.medRecDate))
            {
                if (mrp.type != null && mrp.type.Code != null && mrp.type.Code.Equals("282291009"))
                {
                    // startDateTime.Value throws if the record has no start time, so every branch
                    // here requires it to be set.
                    admissionDiagSect.addDiagnosis(comp, loc, mrp.type, mrp.code, mcArr.startDateTime.Value,
                        mrp.startDate, mrp.endDate);
                    probSect.addProblem(mrp, mrp.type, mrp.status, mcArr.startDateTime.Value, mrp.code, null,
                        mrp.startDate, mrp.endDate, authoredDate, providerEmpid, providerLocid);
                }
                else if (mrp.type != null && mrp.type.Code != null && mrp.type.Code.Equals("248536006"))
                {
                    functStatusSect.addFunctionalStatus(mrp.type, mrp.status, mcArr.startDateTime.Value, mrp.code, (CCDx.POCD_MT000040Informant12)null,
                        mrp.startDate, mrp.endDate);
                }
                else if (mrp.type != null && mrp.type.Code != null && mrp.type.Code.Equals("373930000"))
                {
                    mentalStatusSect.addMentalStatus(mrp.type, mrp.status, mcArr.startDateTime.Value, mrp.code, null,
                        mrp.startDate, mrp.endDate);
                }
                else
                    probSect.addProblem(mrp, mrp.type, mrp.status, mcArr.startDateTime.Value, mrp.code, null, mrp.startDate,
                        mrp.endDate, authoredDate, providerEmpid, providerLocid);
            }
        }

        #endregion

        #region Section Updating
        /// <summary>
        /// Removes the entry from the section and then calls ccdSection.createBlank on its wrapper.
        /// </summary>
        public void removeEntry(CCDx.POCD_MT000040Component3 component, CCDx.POCD_MT000040Entry entry)
        {
            updateEntry(component, entry, false);
        }

        /// <summary>
        /// Adds the entry to the section; if the section's only entry is a placeholder, it is
        /// replaced, as updateEntry decides.
        /// </summary>
        public void addEntry(CCDx.POCD_MT000040Component3 component, CCDx.POCD_MT000040Entry entry)
        {
            updateEntry(component, entry, true);
        }

        /// <summary>
        /// Copies section.entry into a list, edits it, and writes it back as an array, then calls
        /// ccdSection.set on the wrapper. section.entry must not be null, since the List
        /// constructor throws on a null collection. On an add, placeholder detection only runs when
        /// exactly one entry exists. For example, a section holding one act whose code nullFlavor
        /// is "NI" ends up holding only the new entry, while a section with two entries keeps both
        /// and gains a third.
        /// </summary>
        private void updateEntry(CCDx.POCD_MT000040Component3 component, CCDx.POCD_MT000040Entry entry, bool add)
        {
            ccdSection ccdSect = sectionColl.getSection(component);
            CCDx.POCD_MT000040Section section = component.section;
            String declaringSection = "Unknown";
            if (section.title != null && section.title.Text != null && section.title.Text.Length > 0)
                declaringSection = section.title.Text[0];
            List<CCDx.POCD_MT000040Entry> entries = new List<CCDx.POCD_MT000040Entry>(section.entry);
            if (!add)
            {
                if (entries.Contains(entry))
                    entries.Remove(entry);
                // createBlank is called after every removal, whether or not the entry was found.
                ccdSection.createBlank(ccdSect);
            }
            else
            {
                if (entries.Count == 1)
                {
                    if (entries[0].Item is CCDx.POCD_MT000040Act)
                    {
                        CCDx.POCD_MT000040Act act = (CCDx.POCD_MT000040Act)entries[0].Item;
                        // For the problem-list section (LOINC 11450-4, as built by
                        // createCCDProblemSection), the lone act is a placeholder when its first
                        // related observation's first value has nullFlavor "NI". The casts assume
                        // that relationship and observation exist.
                        if (component.section.code != null && component.section.code.code != null && component.section.code.code == "11450-4")
                        {
                            CCDx.POCD_MT000040Observation obs = (CCDx.POCD_MT000040Observation)act.entryRelationship[0].Item;
                            if (obs.value.Length > 0 && obs.value[0].nullFlavor != null && obs.value[0].nullFlavor == "NI")
                                entries.RemoveAt(0);
                        }
                        else if (act.code != null && act.code.code != null && act.code.code.Equals("48765-2"))
                        {
                            if (act.entryRelationship != null && act.entryRelationship.Length == 1)
                            {
                                CCDx.POCD_MT000040Observation obs = (CCDx.POCD_MT000040Observation)act.entryRelationship[0].Item;
                                if (obs != null && obs.value != null && obs.value.Length == 1)
                                {
                                    CCDx.CD conf = (CCDx.CD)obs.value[0];
                                    if (conf != null && conf.code != null && conf.code.Equals("419199007"))
                                        entries.RemoveAt(0);
                                }
                            }
                        }
                        else if (!(act.code != null && !string.Equals(act.code.nullFlavor, "NI")) || string.Equals(act.code.nullFlavor, "NA"))
                        {
                            entries.RemoveAt(0);
                        }
                    }
                    else if (entries[0].Item is CCDx.POCD_MT000040Observation)
                    {
                        CCDx.POCD_MT000040Observation obs = entries[0].Item as CCDx.POCD_MT000040Observation;
                        // Same rule for a lone observation: a missing code, or a code nullFlavor
                        // of "NI" or "NA", marks it as a placeholder.
                        if (!(obs.code != null && !string.Equals(obs.code.nullFlavor, "NI")) || string.Equals(obs.code.nullFlavor, "NA"))
                        {
                            entries.RemoveAt(0);
                        }
                        else if (obs.code.code == "ASSERTION")
                        {
                            CCDx.CD aa = obs.value[0] as CCDx.CD;
                            if (aa == null || string.Equals(aa.nullFlavor, "NI"))
                            {
                                entries.RemoveAt(0);
                            }
                        }
                    }
                    else if (entries[0].Item is CCDx.POCD_MT000040SubstanceAdministration)
                    {
                        CCDx.POCD_MT000040SubstanceAdministration subAdmin = entries[0].Item as CCDx.POCD_MT000040SubstanceAdministration;
                        CCDx.POCD_MT000040Material material = subAdmin.consumable.manufacturedProduct.Item as CCDx.POCD_MT000040Material;
                        // A lone medication entry is a placeholder when its product is not a
                        // Material, or has no code, or has nullFlavor "NI" or "NA", or has code
                        // "998". The chain assumes consumable and manufacturedProduct are set.
                        if (!(material != null && material.code != null && !string.Equals(material.code.nullFlavor, "NI")
                            && !string.Equals(material.code.nullFlavor, "NA")) || material.code.code == "998")
                        {
                            entries.RemoveAt(0);
                        }
                    }
                }
                // Duplicate adds are ignored, so adding the same entry twice leaves a single copy.
                if (!entries.Contains(entry))
                    entries.Add(entry);
            }
            section.entry = entries.ToArray();
            ccdSection.set(ccdSect);
        }

        public void removeObservation<T>(T ccdSect, CCDx.POCD_MT000040Component4 observation) where T : ccdSection
        {
            updateObservation<T>(ccdSect, observation, false);
        }

        public void addObservation<T>(T ccdSect, CCDx.POCD_MT000040Component4 observation) where T : ccdSection
        {
            updateObservation<T>(ccdSect, observation, true);
        }

        /// <summary>
        /// Edits the component list of the organizer held in the section's first entry. It does
        /// nothing unless the wrapper, its section and a first entry exist and that first entry's
        /// item is an organizer. Removing the last component calls createBlank instead of writing
        /// back an empty array. Adding to a list of exactly one component first drops that
        /// component if it is not an observation, has no code, or has code nullFlavor "NI". Every
        /// edit ends with ccdSect.set().
        /// </summary>
        private void updateObservation<T>(T ccdSect, CCDx.POCD_MT000040Component4 observation, bool add) where T : ccdSection
        {
            if (ccdSect == null || ccdSect.Section == null || !ccdSect.Section.entry.NotNullOrEmpty()
                || ccdSect.Section.entry[0].Item == null || !(ccdSect.Section.entry[0].Item is CCDx.POCD_MT000040Organizer))
            {
                return;
            }

            if (ccdSect.Section.entry[0].Item is CCDx.POCD_MT000040Organizer)
            {
                CCDx.POCD_MT000040Organizer org = ccdSect.Section.entry[0].Item as CCDx.POCD_MT000040Organizer;
                if (org != null)
                {
                    List<CCDx.POCD_MT000040Component4> entries = new List<CCDx.POCD_MT000040Component4>(org.component);
                    if (!add)
                    {
                        if (entries.Contains(observation))
                            entries.Remove(observation);
                        if (entries.Count == 0)
                        {
                            // After createBlank, org.component keeps its old value and set() below
                            // still runs.
                            ccdSect.createBlank();
                        }
                        else
                            org.component = entries.ToArray();
                    }
                    else
                    {
                        if (entries.Count == 1)
                        {
                            CCDx.POCD_MT000040Observation obs = entries[0].Item as CCDx.POCD_MT000040Observation;
                            if (!(obs != null && obs.code != null) || string.Equals(obs.code.nullFlavor, "NI"))
                            {
                                entries.RemoveAt(0);
                            }
                        }
                        // As in updateEntry, an observation already present is not added a second
                        // time.
                        if (!entries.Contains(observation))
                            entries.Add(observation);
                        org.component = entries.ToArray();
                    }
                    ccdSect.set();
                }
            }
        }
        #endregion

        #region Basic Create

        /// <summary>
        /// Wraps a plain string as the single text part of an entity name.
        /// </summary>
        private static CCDx.EN createCCD_EN(string text)
        {
            CCDx.EN en = new CCDx.EN();
            en.Text = new string[] { text };
            return en;
        }

        /// <summary>
        /// Builds an ED carrying only a reference; passing an empty Text means no text part is set.
        /// </summary>
        private static CCDx.ED createCCDreference(string r)
        {
            return createCCDText(r, string.Empty);
        }

        /// <summary>
        /// Each part is set only when non-empty, so two empty strings yield a bare ED with neither
        /// reference nor text.
        /// </summary>
        private static CCDx.ED createCCDText(string reference, string Text)
        {
            CCDx.ED ed = new CCDx.ED();
            if (!string.IsNullOrEmpty(reference))
            {
                CCDx.TEL tel = new CCDx.TEL();
                tel.value = reference;
                ed.reference = tel;
            }
            if (!string.IsNullOrEmpty(Text))
            {
                ed.Text = new String[] { Text };
            }
            return ed;
        }

        private static CCDx.POCD_MT000040Observation createCCDObservation(List<CCDx.II> templates, CCDx.CD code, List<CCDx.ANY> values)
        {
            return createCCDObservation(templates, code, values, null);
        }

        /// <summary>
        /// Common observation builder: classCode OBS, mood EVN, a fresh unique id and status
        /// Completed. effectiveTime may be left null. A null values list gives a single code made
        /// of four empty strings, so value is never null.
        /// </summary>
        private static CCDx.POCD_MT000040Observation createCCDObservation(List<CCDx.II> templates, CCDx.CD code, List<CCDx.ANY> values, CCDx.IVL_TS time)
        {
            CCDx.POCD_MT000040Observation obs = new CCDx.POCD_MT000040Observation();
            if (templates != null)
                obs.templateId = templates.ToArray();
            obs.id = new CCDx.II[]
            {
                createUniqueId()
            };
            obs.classCode = "OBS";
            obs.moodCode = CCDx.x_ActMoodDocumentObservation.EVN;
            obs.code = code;
            obs.effectiveTime = time;
            obs.statusCode = createStatusCode(entryStatus.Completed);
            if (values != null)
            {
                obs.value = values.ToArray();
            }
            else
            {
                obs.value = new CCDx.ANY[] { createCode(string.Empty, string.Empty, string.Empty, string.Empty) };
            }
            return obs;
        }

        /// <summary>
        /// Procedure builder with classCode PROC and mood EVN. targetSiteCode always gets a
        /// one-item array, even when the passed code is null. methodCode is always a single CE with
        /// nullFlavor "UNK".
        /// </summary>
        private static CCDx.POCD_MT000040Procedure createCCDProcedure(List<CCDx.II> templates, CCDx.CD code, CCDx.CD targetSiteCode, CCDx.IVL_TS time)
        {
            CCDx.POCD_MT000040Procedure procedure = new CCDx.POCD_MT000040Procedure();
            if (templates != null)
                procedure.templateId = templates.ToArray();
            procedure.id = new CCDx.II[]
            {
                createUniqueId()
            };
            procedure.classCode = "PROC";
            procedure.moodCode = CCDx.x_DocumentProcedureMood.EVN;
            procedure.code = code;
            procedure.effectiveTime = time;
            procedure.statusCode = createStatusCode(entryStatus.Completed);
            procedure.targetSiteCode = new CCDx.CD[] { targetSiteCode };
            CCDx.CE exception = new CCDx.CE();
            procedure.methodCode = new CCDx.CE[] { exception };
            // Setting nullFlavor after the CE is placed in the array still takes effect, because
            // the array holds the same object.
            exception.nullFlavor = "UNK";
            return procedure;
        }
        #endregion

        #region Results

        /// <summary>
        /// Results observation: one Results templateId, plus a second dated one with the same root
        /// when Version is "R2.1". The template list starts null and is passed by ref to
        /// ValneVo.Add. The id set by createCCDObservation is replaced by another fresh one.
        /// Reference range and author are set only when given, as one-item arrays.
        /// </summary>
        public virtual CCDx.POCD_MT000040Observation createCCDResultsObservation(CCDx.CD code, CCDx.IVL_TS time, List<CCDx.ANY> value, CCDx.POCD_MT000040ReferenceRange reference, CCDx.POCD_MT000040Author author, List<CCDx.CE> interpretationCodeList)
        {
            List<CCDx.II> templates = null;
            ValneVo.Add(ref templates, createIdentifier("2.16.840.1.113883.10.20.22.4.2", "Results"));
            if (Version.Equals("R2.1"))
                ValneVo.Add(ref templates, createIdentifier("2.16.840.1.113883.10.20.22.4.2", "Results", "2015-08-01"));
            CCDx.POCD_MT000040Observation obs = createCCDObservation(templates, code, value);
            obs.id = new CCDx.II[] { createUniqueId() };
            obs.effectiveTime = time;
            obs.interpretationCode = ValneVo.ToArray(interpretationCodeList);
            if (reference != null)
                obs.referenceRange = new CCDx.POCD_MT000040ReferenceRange[] { reference };
            if (author != null)
                obs.author = new CCDx.POCD_MT000040Author[] { author };
            return obs;
        }

        /// <summary>
        /// Wraps result observations in an organizer carrying the results-organizer template;
        /// building the organizer itself is left to createCCDOrganizer.
        /// </summary>
        private static CCDx.POCD_MT000040Organizer createCCDResultsOrganizer(CCDx.CD code, CCDx.IVL_TS time, List<CCDx.POCD_MT000040Observation> results)
        {
            List<CCDx.II> templates = new List<CCDx.II>();
            templates.Add(createIdentifier("2.16.840.1.113883.10.20.22.4.1", " Results Organizer"));
            return createCCDOrganizer(templates, code, time, results);
        }

        /// <summary>
        /// Builds the Results section with LOINC 30954-2, one entry per act in input order, and the
        /// narrative as given; acts must not be null.
        /// </summary>
        private static CCDx.POCD_MT000040Section createCCDResultsSection(List<CCDx.POCD_MT000040Act> acts, CCDx.StrucDocText text)
        {
            CCDx.POCD_MT000040Section section = new CCDx.POCD_MT000040Section();
            List<CCDx.II> templates = new List<CCDx.II>();
            templates.Add(createIdentifier("2.16.840.1.113883.10.20.22.2.3.1", "Results Section (entries required)"));
            section.templateId = templates.ToArray();
            section.code = createCodeE("30954-2", "2.16.840.1.113883.6.1", "LOINC", "Relevant diagnostic tests and/or laboratory data");
            section.title = createString("Results List");
            List<CCDx.POCD_MT000040Entry> entries = new List<CCDx.POCD_MT000040Entry>();
            foreach (CCDx.POCD_MT000040Act act in acts)
            {
                CCDx.POCD_MT000040Entry entry = new CCDx.POCD_MT000040Entry();
                entry.Item = act;
                entries.Add(entry);
            }
            section.entry = entries.ToArray();
            section.text = text;
            return section;
        }
        #endregion

        #region Vital Signs
        /// <summary>
        /// Overload told apart from the results organizer by its parameter list; it has no code
        /// parameter and always uses the fixed code below with the same organizer template root.
        /// </summary>
        private static CCDx.POCD_MT000040Organizer createCCDResultsOrganizer(CCDx.IVL_TS time, List<CCDx.POCD_MT000040Observation> vitalsigns)
        {
            List<CCDx.II> templates = new List<CCDx.II>();
            templates.Add(createIdentifier("2.16.840.1.113883.10.20.22.4.1", "Lab Results Organizer"));
            CCDx.CD code = createCode("1231551263", "2.16.840.1.113883.6.96", "SNOMED-CT", "Results");
            return createCCDOrganizer(templates, code, time, vitalsigns);
        }
        #endregion

        #region Status observation
        /// <summary>
        /// Status observation coded LOINC 33999-4; the caller's template list must be non-null.
        /// </summary>
        private static CCDx.POCD_MT000040Observation createCCDStatus(List<CCDx.II> templates, List<CCDx.ANY> value)
        {
            CCDx.CD code = createCode("33999-4", "2.16.840.1.113883.6.1", "LOINC", "Status");
            return createCCDStatus(templates, code, value);
        }

        /// <summary>
        /// Appends the status template to the caller's list, changing that list. The caller's own
        /// template therefore comes first; for example, createCCDProblemStatus yields the
        /// problem-status template followed by the status-observation template.
        /// </summary>
        private static CCDx.POCD_MT000040Observation createCCDStatus(List<CCDx.II> templates, CCDx.CD code, List<CCDx.ANY> value)
        {
            templates.Add(createIdentifier("2.16.840.1.113883.10.20.1.57", "CCD Status Observation"));
            return createCCDObservation(templates, code, value);
        }

        /// <summary>
        /// Problem status observation whose single value is the status item converted by
        /// createCodeE.
        /// </summary>
        private static CCDx.POCD_MT000040Observation createCCDProblemStatus(SelectableItem status)
        {
            List<CCDx.ANY> values = new List<CCDx.ANY>();
            values.Add(createCodeE(status));
            List<CCDx.II> templates = new List<CCDx.II>();
            templates.Add(createIdentifier("2.16.840.1.113883.10.20.1.50", "CCD Problem Status Observation"));
            return createCCDStatus(templates, values);
        }

        /// <summary>
        /// Same as the problem status, but coded LOINC 11323-3 for health status and carrying its
        /// own template.
        /// </summary>
        private static CCDx.POCD_MT000040Observation createCCDProblemHealthStatus(SelectableItem status)
        {
            CCDx.CD code = createCode("11323-3", "2.16.840.1.113883.6.1", "LOINC", "Health Status");
            List<CCDx.ANY> values = new List<CCDx.ANY>();
            values.Add(createCodeE(status));
            List<CCDx.II> templates = new List<CCDx.II>();
            templates.Add(createIdentifier("2.16.840.1.113883.10.20.1.51", "CCD Problem Health Status Observation"));
            return createCCDStatus(templates, code, values);
        }
        #endregion

        #region Age
        /// <summary>
        /// Wraps the age as a CDA INT whose value is the integer's string form, for example 42
        /// gives "42".
        /// </summary>
        public virtual CCDx.POCD_MT000040Observation createCCDAgeObservation(int age)
        {
            List<CCDx.ANY> value = new List<CCDx.ANY>();
            CCDx.INT ageInt = new CCDx.INT();
            ageInt.value = age.ToString();
            value.Add(ageInt);
            return createCCDAgeObservation(value);
        }

        /// <summary>
        /// Age observation with the age template and a SNOMED age code; the caller supplies the
        /// value list.
        /// </summary>
        public virtual CCDx.POCD_MT000040Observation createCCDAgeObservation(List<CCDx.ANY> value)
        {
            List<CCDx.II> templates = new List<CCDx.II>();
            templates.Add(createIdentifier("2.16.840.1.113883.10.20.1.38", "CCD Age Observation"));
            CCDx.CD agetype = createCode("397659008", "2.16.840.1.113883.6.96", "SNOMEDCT", "Age");
            return createCCDObservation(templates, agetype, value);
        }
        #endregion

        #region Indication

        /// <summary>
        /// With no diagnosis, both the code and the value are the same empty CD object and no
        /// author is set. Otherwise the code comes from diag.type, the value from diag.code, and an
        /// author is built from the provider ids and authored date.
        /// </summary>
        protected virtual CCDx.POCD_MT000040Observation createCCDIndicationObservation(MedRecProblem diag, DateTime authoredDate, int providerEmpid, int providerLocid)
        {
            CCDx.POCD_MT000040Observation obs = null;
            if (diag == null)
            {
                CCDx.CD emptyConcept = createCode(string.Empty, string.Empty, string.Empty, string.Empty);
                obs = createCCDIndicationObservation(emptyConcept, emptyConcept);
            }
            else
            {
                obs = createCCDIndicationObservation(createCode(diag.type), createCode(diag.code));
                obs.author = new CCDx.POCD_MT000040Author[] { createAuthor(authoredDate, providerEmpid, providerLocid) };
            }
            return obs;
        }

        /// <summary>
        /// Indication observation with one value; the id from createCCDObservation is replaced by
        /// another fresh one.
        /// </summary>
        protected virtual CCDx.POCD_MT000040Observation createCCDIndicationObservation(CCDx.CD type, CCDx.CD value)
        {
            List<CCDx.II> templates = new List<CCDx.II>();
            templates.Add(createIdentifier("2.16.840.1.113883.10.20.22.4.19", "Indication"));
            List<CCDx.ANY> values = new List<CCDx.ANY>();
            values.Add(value);
            CCDx.POCD_MT000040Observation obs = createCCDObservation(templates, type, values);
            obs.id = new CCDx.II[] { createUniqueId() };
            return obs;
        }
        #endregion

        #region Problem
        /// <summary>
        /// Problem observation linked to its status, health and age observations. With negationInd
        /// set, the flag is written and both the code and, when no values are given, the value
        /// become a fixed SNOMED "Problem" code; the code also carries a LOINC translation. Without
        /// negation and without values, the value is an empty code. An author is always added.
        /// </summary>
        public virtual CCDx.POCD_MT000040Observation createCCDProblem(CCDx.CD code, entryStatus status, CCDx.IVL_TS time,
            List<CCDx.POCD_MT000040Observation> statusObservations, List<CCDx.POCD_MT000040Observation> healthObservations,
            List<CCDx.POCD_MT000040Observation> ageObservations, List<CCDx.POCD_MT000040Informant12> informants,
            List<CCDx.POCD_MT000040Participant2> participants, List<CCDx.ANY> values, int? count,
            bool negationInd, DateTime authoredDate, int providerEmpid, int providerLocid)
        {
            CCDx.POCD_MT000040Observation obs = new CCDx.POCD_MT000040Observation();
            if (negationInd)
            {
                obs.negationIndSpecified = true;
                obs.negationInd = true;
            }
            List<CCDx.II> templates = null;
            ValneVo.Add(ref templates, createIdentifier("2.16.840.1.113883.10.20.22.4.4"));
            // templates.Add relies on ValneVo.Add having produced a non-null list above.
            if (Version.Equals("R2.1"))
                templates.Add(createIdentifier("2.16.840.1.113883.10.20.22.4.4", null, "2015-08-01"));
            obs.templateId = ValneVo.ToArray(templates);
            obs.classCode = "OBS";
            obs.moodCode = CCDx.x_ActMoodDocumentObservation.EVN;
            obs.id = new CCDx.II[]
            {
                createUniqueId()
            };
            if (!negationInd)
                obs.code = code;
            else
            {
                obs.code = createCode("55607006", "2.16.840.1.113883.6.96", "SNOMED CT", "Problem");
                obs.code.translation = new CCDx.CD[] { createCode("75326-9", "2.16.840.1.113883.6.1", "LOINC", "Problem") };
            }
            obs.statusCode = createStatusCode(status);
            obs.effectiveTime = time;
            // Relationship order is fixed: status observations, then health observations (both
            // REFR), then age observations (SUBJ). With no lists given the array is empty, not
            // null.
            List<CCDx.POCD_MT000040EntryRelationship> entryRels = new List<CCDx.POCD_MT000040EntryRelationship>();
            if (statusObservations != null)
            {
                foreach (CCDx.POCD_MT000040Observation statusObs in statusObservations)
                {
                    CCDx.POCD_MT000040EntryRelationship entryRel = new CCDx.POCD_MT000040EntryRelationship();
                    // The status or progression of an adverse reaction is linked to the adverse reaction component of the allergies and intolerances concern using the REFR type code (XCCDEntryRelationshipType)
                    entryRel.typeCode = CCDx.x_ActRelationshipEntryRelationship.REFR;
                    entryRel.Item = statusObs;
                    entryRels.Add(entryRel);
                }
            }
            if (healthObservations != null)
            {
                foreach (CCDx.POCD_MT000040Observation healthObs in healthObservations)
                {
                    CCDx.POCD_MT000040EntryRelationship entryRel = new CCDx.POCD_MT000040EntryRelationship();
                    entryRel.typeCode = CCDx.x_ActRelationshipEntryRelationship.REFR;
                    entryRel.Item = healthObs;
                    entryRels.Add(entryRel);
                }
            }
            if (ageObservations != null)
            {
                foreach (CCDx.POCD_MT000040Observation ageObs in ageObservations)
                {
                    CCDx.POCD_MT000040EntryRelationship entryRel = new CCDx.POCD_MT000040EntryRelationship();
                    entryRel.typeCode = CCDx.x_ActRelationshipEntryRelationship.SUBJ;
                    entryRel.Item = ageObs;
                    entryRels.Add(entryRel);
                }
            }
            obs.entryRelationship = entryRels.ToArray();
            if (informants != null)
                obs.informant = informants.ToArray();
            if (participants != null)
                obs.participant = participants.ToArray();
            if (values != null)
            {
                obs.value = values.ToArray();
            }
            else if (!negationInd)
            {
                obs.value = new CCDx.ANY[] { createCode(string.Empty, string.Empty, string.Empty, string.Empty) };
            }
            else if (negationInd)
            {
                obs.value = new CCDx.ANY[] { createCode("55607006", "2.16.840.1.113883.6.96", "SNOMED CT", "Problem") };

            }
            // The count links the entry to the narrative: count 3 gives the reference "#problem3".
            if (count != null)
            {
                obs.text = new CCDx.ED();
                obs.text.reference = new CCDx.TEL();
                obs.text.reference.value = "#problem" + count.Value.ToString();
            }
            obs.author = new CCDx.POCD_MT000040Author[] { createAuthor(authoredDate, providerEmpid, providerLocid) };
            return obs;
        }

        /// <summary>
        /// Episode observation coded ASSERTION. Its value gets a clinical-finding code qualified as
        /// a new episode. A null list is replaced with a new one; otherwise the code is appended to
        /// the caller's list, changing it.
        /// </summary>
        private static CCDx.POCD_MT000040Observation createCCDEpisodeObservation(List<CCDx.ANY> value)
        {
            List<CCDx.II> templates = new List<CCDx.II>();
            templates.Add(createIdentifier("2.16.840.1.113883.10.20.1.41", "CCD Episode Observation"));
            CCDx.CD code = createCode("ASSERTION", "2.16.840.1.113883.5.4", "ActCode", null);
            CCDx.CD episodeicity = createCode("404684003", "2.16.840.1.113883.6.96", "SNOMEDCT", "Clinical finding");
            List<CCDx.CR> qualifiers = new List<CCDx.CR>();
            qualifiers.Add(createCodeR(createCodeV("246456000", null, null, "Episodicity"), createCode("288527008", null, null, "New episode")));
            episodeicity.qualifier = qualifiers.ToArray();
            if (value == null)
                value = new List<CCDx.ANY>();
            value.Add(episodeicity);
            CCDx.POCD_MT000040Observation obs = createCCDObservation(templates, code, value);
            return obs;
        }
        /// <summary>
        /// Concern act (code CONC) that holds its problem observations through SUBJ relationships,
        /// with status and optional time from the caller. With no observations, one is built from
        /// the generic problem code and negationInd is passed on. For example, null observations
        /// with negationInd true give one negated observation whose value is that problem code.
        /// </summary>
        public virtual CCDx.POCD_MT000040Act createCCDProblemAct(CCDx.IVL_TS time, List<CCDx.POCD_MT000040Observation> problemObservations, entryStatus status, bool negationInd, DateTime authoredDate, int providerEmpid, int providerLocid)
        {
            CCDx.POCD_MT000040Act act = new CCDx.POCD_MT000040Act();
            List<CCDx.II> templates = new List<CCDx.II>();
            templates.Add(createIdentifier("2.16.840.1.113883.10.20.22.4.3"));
            if (Version.Equals("R2.1"))
                templates.Add(createIdentifier("2.16.840.1.113883.10.20.22.4.3", null, "2015-08-01"));
            act.templateId = templates.ToArray();
            act.classCode = CCDx.x_ActClassDocumentEntryAct.ACT;
            act.moodCode = CCDx.x_DocumentActMood.EVN;
            act.id = new CCDx.II[]
            {
                createUniqueId()
            };
            act.code = createCode("CONC", "2.16.840.1.113883.5.6", null, "Concern");
            act.statusCode = createStatusCode(status);
            if (time != null)
                act.effectiveTime = time;
            List<CCDx.POCD_MT000040EntryRelationship> entryRels = new List<CCDx.POCD_MT000040EntryRelationship>();

            if (problemObservations == null || problemObservations.Count == 0)
            {
                CCDx.CD problem = createCode(new SelectableItem("55607006", "Problem", "2.16.840.1.113883.6.96"));
                CCDx.POCD_MT000040Observation problemObs = createCCDProblem(problem, status, time, null, null, null, null, null, null, null, negationInd, authoredDate, providerEmpid, providerLocid);
                problemObservations = new List<CCDx.POCD_MT000040Observation>();
                problemObservations.Add(problemObs);
            }
            foreach (CCDx.POCD_MT000040Observation obs in problemObservations)
            {
                CCDx.POCD_MT000040EntryRelationship entryRel = new CCDx.POCD_MT000040EntryRelationship();
                entryRel.Item = obs;
                entryRel.typeCode = CCDx.x_ActRelationshipEntryRelationship.SUBJ;
                entryRels.Add(entryRel);
            }
            act.entryRelationship = entryRels.ToArray();
            return act;
        }

        /// <summary>
        /// Builds the problem-list section coded LOINC 11450-4, the code updateEntry checks for its
        /// "NI" placeholder rule. It holds one entry per act in input order, plus the given
        /// narrative.
        /// </summary>
        private static CCDx.POCD_MT000040Section createCCDProblemSection(List<CCDx.POCD_MT000040Act> acts, CCDx.StrucDocText text)
        {
            CCDx.POCD_MT000040Section section = new CCDx.POCD_MT000040Section();
            List<CCDx.II> templates = new List<CCDx.II>();
            templates.Add(createIdentifier("2.16.840.1.113883.10.20.22.2.5.1", "CCD Problem Section"));
            section.templateId = templates.ToArray();
            section.code = createCodeE("11450-4", "2.16.840.1.113883.6.1", "LOINC", "Problem list");
            section.title = createString("Problem List");
            List<CCDx.POCD_MT000040Entry> entries = new List<CCDx.POCD_MT000040Entry>();
            foreach (CCDx.POCD_MT000040Act act in acts)
            {
                CCDx.POCD_MT000040Entry entry = new CCDx.POCD_MT000040Entry();
                entry.Item = act;
                entries.Add(entry);
            }
            section.entry = entries.ToArray();
            section.text = text;
            return section;
        }
        #endregion
    }
}
