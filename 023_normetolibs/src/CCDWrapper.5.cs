/*
 * Builds pieces of a CDA/CCD clinical document as the generated POCD_MT000040 classes of the
 * CCD_SDTC types, for use by the rest of the partial ccdWrapper class. It covers comments,
 * reference ranges, medication details, organizers, acts, encounters, locations and narrative
 * tables. Most builders are small static factories that fill one element and return it, often by
 * way of shared helpers such as createIdentifier, createCode, createUniqueId and createStatusCode.
 * The virtual overloads take application objects (Employee, Company, NORMETOLocation, Trans). They
 * turn these into CDA values, picking the location's address, name or phone when it is non-blank
 * and otherwise the company's, and then hand off to a static overload that puts the element
 * together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.CodeDom.Compiler;
using CCD_SDTC;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using normeto.opti.utilities;
using System.Windows.Forms;
using Newtonsoft.Json;
using normeto.opti.aims;

namespace normeto.libs
{
	public partial class ccdWrapper : Wrapper
    {
        /// <summary>
        /// Builds an event-mood comment act with two comment template ids, a LOINC annotation code,
        /// a fresh unique id and Completed status. The author list becomes the act's author array,
        /// so it must be non-null.
        /// </summary>
        private static POCD_MT000040Act createCCDComment(StrucDocText text, List<POCD_MT000040Author> author)
        {
            POCD_MT000040Act act = new POCD_MT000040Act();
            List<II> identifiers = new List<II>();
            identifiers.Add(createIdentifier("2.16.840.1.113883.10.20.1.40", "CCD Comment"));
            identifiers.Add(createIdentifier("1.3.6.1.4.1.19376.1.5.3.1.4.2", "IHE Comment"));
            act.templateId = identifiers.ToArray();
            act.classCode = x_ActClassDocumentEntryAct.ACT;
            act.moodCode = x_DocumentActMood.EVN;
            act.id = new II[] { createUniqueId() };
            act.code = createCode("48767-8", "2.16.840.1.113883.6.1", "LOINC", "Annotation comment");
            act.statusCode = createStatusCode(entryStatus.Completed);
            act.text = new ED();
            // The narrative's Text array reference is assigned to the act text as it stands, so
            // the act and the StrucDocText share the same array.
            act.text.Text = text.Text;
            act.author = author.ToArray();
            return act;
        }
        /// <summary>
        /// Free-text reference range: the given lines go into observationRange.text, and no value
        /// element is set.
        /// </summary>
        private static POCD_MT000040ReferenceRange createCCDReferenceRange(string[] range)
        {
            POCD_MT000040ObservationRange obsrange = new POCD_MT000040ObservationRange();
            ED text = new ED();
            text.Text = range;
            obsrange.text = text;
            POCD_MT000040ReferenceRange referencerange = new POCD_MT000040ReferenceRange();
            referencerange.observationRange = obsrange;
            return referencerange;
        }
        /// <summary>
        /// Single-value reference range held as an ST value. A null or empty value returns null
        /// rather than an empty range, so callers must allow for a null result.
        /// </summary>
        private static POCD_MT000040ReferenceRange createCCDReferenceRange(string value)
        {
            POCD_MT000040ReferenceRange referencerange = new POCD_MT000040ReferenceRange();
            if (string.IsNullOrEmpty(value)) return null;
            else
            {
                ST ref_vals = new ST();
                ref_vals.Text = new string[] { value };
                POCD_MT000040ObservationRange obsrange = new POCD_MT000040ObservationRange();
                obsrange.value = ref_vals;
                referencerange.observationRange = obsrange;
                return referencerange;
            }
        }
        /// <summary>
        /// Numeric reference range as an IVL_PQ interval whose low and high both use the same unit,
        /// for example "3.5", "5.0", "mmol/L".
        /// </summary>
        private static POCD_MT000040ReferenceRange createCCDReferenceRange(string low, string high, string unit)
        {
            PQ lowRange = createIVXB_PQ(low, unit);
            PQ highRange = createIVXB_PQ(high, unit);
            IVL_PQ ref_vals = new IVL_PQ();
            ref_vals.Items = new PQ[] { lowRange, highRange };
            // ItemsElementName runs parallel to Items and tells the serializer which element each
            // PQ becomes, so the two arrays must stay in the same order.
            ref_vals.ItemsElementName = new ItemsChoiceType[] { ItemsChoiceType.low, ItemsChoiceType.high };
            POCD_MT000040ObservationRange obsrange = new POCD_MT000040ObservationRange();
            obsrange.value = ref_vals;
            POCD_MT000040ReferenceRange referencerange = new POCD_MT000040ReferenceRange();
            referencerange.observationRange = obsrange;
            return referencerange;
        }
        /// <summary>
        /// Fill-instructions act in intent (INT) mood. Its text is a reference into the narrative
        /// built by createCCDreference from the given reference name, not inline text.
        /// </summary>
        private static POCD_MT000040Act createCCDMedFillIntructions(string reference)
        {
            POCD_MT000040Act act = new POCD_MT000040Act();
            act.classCode = x_ActClassDocumentEntryAct.ACT;
            act.moodCode = x_DocumentActMood.INT;
            List<II> identifiers = new List<II>();
            identifiers.Add(createIdentifier("2.16.840.1.113883.10.20.1.43", "Fullfillment Instruction"));
            identifiers.Add(createIdentifier("1.3.6.1.4.1.19376.1.5.3.1.4.3.1", "Medication Fulfillment Instructions"));
            act.templateId = identifiers.ToArray();
            act.code = createCode("FINSTRUCT", "1.3.6.1.4.1.19376.1.5.3.2", "IHEActCode", "Fill Instructions");
            act.id = new II[] { createUniqueId() };
            act.text = createCCDreference(reference);
            act.statusCode = createStatusCode(entryStatus.Completed);
            return act;
        }
        private static POCD_MT000040Observation createCCDMedicationStatus(string status)
        {
            List<ANY> values = new List<ANY>();
            // The status string is used as the code of a coded value in the medication status
            // value set; it is not checked against that set here.
            values.Add(createCodeE(status, "2.16.840.1.113883.1.11.20.7", "MedicationStatusCode", "Status")); 
            List<II> templateIds = new List<II>();
            templateIds.Add(createIdentifier("2.16.840.1.113883.10.20.1.57", "CCD Status Observation"));
            templateIds.Add(createIdentifier("2.16.840.1.113883.10.20.1.47", "CCD Medication Status Observation"));
            // createCCDStatus puts the observation together from the two status template ids and
            // this single value.
            return createCCDStatus(templateIds, values);
        }
        /// <summary>
        /// Dose-number observation: the series number goes out as an INT value, so 2 becomes "2".
        /// Unlike most builders here, the status comes from the caller instead of being fixed at
        /// Completed.
        /// </summary>
        private static POCD_MT000040Observation createCCDMedicationSeries(int seriesNumber, entryStatus status)
        {
            List<II> templateIds = new List<II>();
            templateIds.Add(createIdentifier("2.16.840.1.113883.10.20.1.46", "CCD Medication Series Number Observation"));
            CD code = createCode("30973-2", "2.16.840.1.113883.6.1", "LOINC", "Dose number");
            List<ANY> values = new List<ANY>();
            INT num = new INT();
            num.value = seriesNumber.ToString();
            values.Add(num);
            POCD_MT000040Observation observation = createCCDObservation(templateIds, code, values);
            observation.statusCode = createStatusCode(status);
            return observation;
        }
        /// <summary>
        /// Frequency as a plain time interval from start to end; either bound may be null and is
        /// passed as is to createTimeIntervalWithDateTime.
        /// </summary>
        private static SXCM_TS createCCDMedicationFrequency(DateTime? start, DateTime? end)
        {
            return createTimeIntervalWithDateTime(start, end);
        }
        /// <summary>
        /// Turns a TimePeriod into a CDA timing value by trying, in order, fixed abbreviations,
        /// event-related codes, the "q" + digit + unit form, and unit names. The first branch that
        /// matches returns, and all comparisons are case-insensitive.
        /// </summary>
        private static SXCM_TS createCCDMedicationFrequency(TimePeriod rate)
        {
            // Without a rate or period the result is an empty PIVL_TS with no period or operator
            // set.
            if (rate == null || rate.Period == null)
            {
                return new PIVL_TS();
            }

            // Fixed abbreviations map to set periods: "BID" is lower-cased to "bid" and gives 12
            // h, and "qod" gives 2 d. "qid" and "qod" are caught here before the three-character
            // q-form check further down could read them.
            List<string> period_codes = new List<string>(new string[] { "bid", "tid", "qid", "qd", "qod" });
            if (period_codes.Contains(rate.Period.ToLower()))
            {
                PIVL_TS result = new PIVL_TS();
                // institutionSpecified1 is true only in this branch; the computed periods below
                // set it false.
                result.institutionSpecified1 = true;
                result.@operator = SetOperator.A;
                switch (rate.Period.ToLower())
                {
                    case "bid":
                        result.period = createPQ("12", "h");
                        break;
                    case "tid":
                        result.period = createPQ("8", "h");
                        break;
                    case "qid":
                        result.period = createPQ("6", "h");
                        break;
                    case "qd":
                        result.period = createPQ("1", "d");
                        break;
                    case "qod":
                        result.period = createPQ("2", "d");
                        break;
                    default:
                        // Every member of period_codes has its own case above, so this arm sets NI
                        // only if the list and the switch drift apart.
                        result.nullFlavor = "NI";
                        break;
                }

                return result;
            }

            // Meal- and sleep-related codes become an event-based EIVL_TS rather than a fixed
            // period. "qhs" is caught here, before the q-form check.
            List<string> event_periods = new List<string>(new string[] { 
                "ac", "acd", "acm", "acv", "hs", "ic", "icd", "icm", "icv", "pc", "pcd", "pcm", "pcv", "qam", "qpm", "qhs" });
            if (event_periods.Contains(rate.Period.ToLower()))
            {
                EIVL_TS result = new EIVL_TS();
                result.@operator = SetOperator.A;
                result.@event = new EIVLevent();
                // Three aliases are remapped, for example "qam" to ACM. Any other listed code is
                // upper-cased, so "pcv" becomes "PCV".
                switch (rate.Period.ToLower())
                {
                    case "qam":
                        result.@event.code = "ACM";
                        break;
                    case "qpm":
                        result.@event.code = "ICV";
                        break;
                    case "qhs":
                        result.@event.code = "HS";
                        break;
                    default:
                        result.@event.code = rate.Period.ToUpper();
                        break;
                }
                return result;
            }

            // Handles three-character forms such as "q4h" or "q2d". The digit is multiplied by
            // Occurances: "q4h" with Occurances 2 gives a period of 8 h, and with Occurances 0 it
            // gives 0 h.
            char[] q_period = rate.Period.ToCharArray();
            if (q_period != null && 3 == q_period.Length)
            {
                if ('q'.Equals(q_period[0]) || 'Q'.Equals(q_period[0]))
                {
                    int h_num = 0;
                    int day_num = 0;
                    PIVL_TS result = new PIVL_TS();
                    result.institutionSpecified1 = false;
                    result.@operator = SetOperator.A;
                    // A three-character "q" string that fails the digit or unit test, such as
                    // "qxh" or "q4m", still returns here as a PIVL_TS with no period. It never
                    // reaches the unit-name mapping below.
                    if (Char.IsDigit(q_period[1]))
                    {
                        if ('h'.Equals(q_period[2]) || 'H'.Equals(q_period[2]))
                        {
                            int.TryParse(q_period[1].ToString(), out h_num);
                            result.period = createPQ((h_num * rate.Occurances).ToString(), "h");
                        }
                        if ('d'.Equals(q_period[2]) || 'D'.Equals(q_period[2]))
                        {
                            int.TryParse(q_period[1].ToString(), out day_num);
                            result.period = createPQ((day_num * rate.Occurances).ToString(), "d");
                        }
                    }
                    return result;
                }
            }

            // Last resort: Period is read as a unit name and Occurances as the count. For example,
            // "week" with Occurances 2 gives a period of 2 wk, and "lunar month" gives the mo_s
            // unit.
            PIVL_TS base_frequency = new PIVL_TS();
            base_frequency.institutionSpecified1 = false;
            base_frequency.@operator = SetOperator.A;
            string unitname = string.Empty;
            switch (rate.Period.ToLower())
            {
                case "second":
                    unitname = "s";
                    break;
                case "minute":
                    unitname = "min";
                    break;
                case "hour":
                    unitname = "h";
                    break;
                case "day":
                    unitname = "d";
                    break;
                case "week":
                    unitname = "wk";
                    break;
                case "month":
                    unitname = "mo";
                    break;
                case "lunar month":
                    unitname = "mo_s";
                    break;
            }
            // An unrecognised period such as "fortnight" is passed through verbatim as the unit
            // string, in its original case.
            if (string.IsNullOrEmpty(unitname)) unitname = rate.Period;
            base_frequency.period = createPQ(rate.Occurances.ToString(), unitname);
            return base_frequency;
        }
        /// <summary>
        /// Dose quantity as an interval whose low and high are the same value. An empty number or
        /// the exact string "0" gives an NI null-flavoured interval with no items, while "0.0" or
        /// "00" go through as real values.
        /// </summary>
        public virtual IVL_PQ createCCDquantity(string num, string unit)
        {
            IVL_PQ doseq = new IVL_PQ();
            if (string.IsNullOrEmpty(num) || num.Equals("0"))
            {
                doseq.nullFlavor = "NI";
                return doseq;
            }

            List<ItemsChoiceType> itemType = new List<ItemsChoiceType>();
            List<PQ> values = new List<PQ>();
            if (!string.IsNullOrEmpty(num))
            {                
                itemType.Add(ItemsChoiceType.low);
                IVXB_PQ dose = new IVXB_PQ();
                dose.value = num;
                if (!string.IsNullOrEmpty(unit))
                    dose.unit = unit;
                // The same IVXB_PQ instance is added as both low and high, so "5" and "mg" yield
                // low = high = 5 mg, and any later change to one bound shows in the other.
                values.Add(dose);
                itemType.Add(ItemsChoiceType.high);
                values.Add(dose);
            }     

            if (values.Count > 0)
            {
                doseq.Items = values.ToArray();
                doseq.ItemsElementName = itemType.ToArray();
            }
            return doseq;
        }
        /// <summary>
        /// Medication product with the Medication Information template id. When the wrapper's
        /// Version is "R2.1", a second template id with the same root and a version extension is
        /// added before the work goes to the static overload.
        /// </summary>
        public virtual POCD_MT000040ManufacturedProduct createCCDdrug(CE drugcode, string drugname, string referenceName, int? referenceIndex)
        {
            List<II> templateIds = new List<II>();
            templateIds.Add(createIdentifier("2.16.840.1.113883.10.20.22.4.23", "Medication Information"));
            if (Version.Equals("R2.1"))
                templateIds.Add(createIdentifier("2.16.840.1.113883.10.20.22.4.23", "Medication Information", "2014-06-09"));
            return createCCDdrug(templateIds, drugcode, drugname, referenceName, referenceIndex);
        }
        /// <summary>
        /// Wraps the drug code and name in a MANU manufactured-product role. The product's
        /// templateId is the given list converted to an array.
        /// </summary>
        private static POCD_MT000040ManufacturedProduct createCCDdrug(List<II> templateId, CE drugcode, string drugname, string referenceName, int? referenceIndex) 
        {
            POCD_MT000040ManufacturedProduct product = new POCD_MT000040ManufacturedProduct();
            product.templateId = templateId.ToArray();
            POCD_MT000040Material material = new POCD_MT000040Material();
            material.code = drugcode;
            // The caller's CE is changed in place: any originalText it had is replaced. The same
            // CE object passed to other places will show this change too.
            material.code.originalText = new ED();
            material.code.originalText.reference = new TEL();
            // A narrative reference needs both parts: name "med" with index 3 gives "#med3". With
            // either part missing, both the originalText and its reference are flagged NI instead.
            if (!string.IsNullOrEmpty(referenceName) && referenceIndex.HasValue)
                material.code.originalText.reference.value = "#" + referenceName + referenceIndex.Value.ToString();
            else
            {
                material.code.originalText.nullFlavor = "NI";
                material.code.originalText.reference.nullFlavor = "NI";
            }
            material.name = createCCD_EN(drugname);
            product.classCodeSpecified = true;
            product.classCode = RoleClassManufacturedProduct.MANU;
            product.Item = material;
            return product;
        }
        /// <summary>
        /// CLUSTER organizer in EVN mood with a new id and Completed status. Each observation is
        /// wrapped in its own Component4 in list order, so an empty list gives an empty component
        /// array, and the list must be non-null.
        /// </summary>
        private static POCD_MT000040Organizer createCCDOrganizer(List<II> templates, CD code, IVL_TS time, List<POCD_MT000040Observation> observations)
        {
            POCD_MT000040Organizer organizer = new POCD_MT000040Organizer();
            organizer.templateId = templates.ToArray();
            organizer.classCode = x_ActClassDocumentEntryOrganizer.CLUSTER;
            organizer.moodCode = "EVN";
            organizer.code = code;
            organizer.id = new II[] { createUniqueId() };
            organizer.effectiveTime = time;
            organizer.statusCode = createStatusCode(entryStatus.Completed);
            List<POCD_MT000040Component4> comp4 = new List<POCD_MT000040Component4>();
            foreach (POCD_MT000040Observation observ in observations)
            {
                POCD_MT000040Component4 comp = new POCD_MT000040Component4();
                comp.Item = observ;
                comp4.Add(comp);
            }
            organizer.component = comp4.ToArray();
            return organizer;
        }
        /// <summary>
        /// Appends one observation by rebuilding the component array. organizer.component must
        /// already be non-null, for example as set by createCCDOrganizer, because the List
        /// constructor throws on a null collection.
        /// </summary>
        private static void addToOrganizer(POCD_MT000040Organizer organizer, POCD_MT000040Observation observation)
        {
            POCD_MT000040Component4 comp = new POCD_MT000040Component4();
            comp.Item = observation;
            List<POCD_MT000040Component4> comp4 = new List<POCD_MT000040Component4>(organizer.component);
            comp4.Add(comp);
            organizer.component = comp4.ToArray();
        }
        /// <summary>
        /// Event act with a not-applicable code and the given status. Every observation is attached
        /// as a SUBJ entry relationship in list order.
        /// </summary>
        private static POCD_MT000040Act createCCDAct(List<II> templates, IVL_TS time, List<POCD_MT000040Observation> observations, entryStatus status)
        {
            POCD_MT000040Act act = new POCD_MT000040Act();
            act.templateId = templates.ToArray();
            act.classCode = x_ActClassDocumentEntryAct.ACT;
            act.moodCode = x_DocumentActMood.EVN;
            act.id = new II[] { createUniqueId() };
            act.code = notApplicable();
            act.statusCode = createStatusCode(status);
			// effectiveTime is left unset rather than assigned null when no time is given.
			if (time != null)
				act.effectiveTime = time;
            List<POCD_MT000040EntryRelationship> rel = new List<POCD_MT000040EntryRelationship>();
			foreach (POCD_MT000040Observation observ in observations)
			{
				POCD_MT000040EntryRelationship entry = new POCD_MT000040EntryRelationship();
				entry.Item = observ;
				entry.typeCode = x_ActRelationshipEntryRelationship.SUBJ;
				rel.Add(entry);
			}
			act.entryRelationship = rel.ToArray();
            return act;
        }
        /// <summary>
        /// Placeholder birthplace: both the birthplace and its place are NI null-flavoured. The
        /// realm code and the single template id are built from empty strings, while the typeId is
        /// set to the birthplace class.
        /// </summary>
        private static POCD_MT000040Birthplace createCCDBirthplace()
        {
            POCD_MT000040Birthplace birthplace = new POCD_MT000040Birthplace();
            birthplace.nullFlavor = "NI";
            POCD_MT000040Place place = new POCD_MT000040Place();
            place.nullFlavor = "NI";
            birthplace.place = place;
            birthplace.realmCode = new CS[] { createCodeS(string.Empty) };
            birthplace.typeId = createTypeId("2.16.840.1.113883.1.3", "POCD_MT000040Birthplace");
            List<II> templateIds = new List<II>();
            templateIds.Add(createIdentifier(string.Empty, string.Empty));
            birthplace.templateId = templateIds.ToArray();
            return birthplace;
        }
        /// <summary>
        /// Encompassing encounter with a fresh id. Code, time and disposition are stored as given,
        /// and the participants list must be non-null.
        /// </summary>
        private static POCD_MT000040EncompassingEncounter createCCDEncompEncounter(CE code, IVL_TS time, CE disposition, List<POCD_MT000040EncounterParticipant> participants)
        {
            POCD_MT000040EncompassingEncounter encounter = new POCD_MT000040EncompassingEncounter();
            encounter.id = new II[] { createUniqueId() };
            encounter.code = code;
            encounter.effectiveTime = time;
            encounter.dischargeDispositionCode = disposition;
            encounter.encounterParticipant = participants.ToArray();
            return encounter;
        }
        /// <summary>
        /// Service-delivery-location participant (LOC, SDLOC) whose role code is NI. The address
        /// and name each become one-element arrays. The rolecode argument is not read.
        /// </summary>
        protected static POCD_MT000040Participant2 createCCDServiceLocation(SelectableItem rolecode, AD address, PN name)
        {
            POCD_MT000040Participant2 participant = new POCD_MT000040Participant2();
            participant.typeCode = "LOC";
            POCD_MT000040ParticipantRole role = new POCD_MT000040ParticipantRole();
            List<II> templateIds = new List<II>();
            templateIds.Add(createIdentifier("2.16.840.1.113883.10.20.22.4.32", "Service Delivery Location"));
            role.templateId = templateIds.ToArray();
            role.classCode = "SDLOC";
            role.code = new CE();
            role.code.nullFlavor = "NI";
            role.addr = new AD[] { address };
            POCD_MT000040PlayingEntity entity = new POCD_MT000040PlayingEntity();
            entity.classCode = "PLC";
            entity.name = new PN[] { name };
            role.Item = entity;
            participant.participantRole = role;
            return participant;
        }

		/// <summary>
		/// Builds a full encounter entry. It fills in a service location and a performer from the
		/// location or the company, picks the encounter code, builds the indication observation,
		/// and passes all of these to the static overload with a zero-length interval at date.
		/// </summary>
		protected virtual POCD_MT000040Encounter createCCDEncounter(DateTime date, Employee provider, Company comp, NORMETOLocation loc, Trans trans, MedRecProblem diag, Code encounterCode)
		{
		    //Location type   
		    SelectableItem role_code = new SelectableItem("1120-5", "Outpatient Medical Clinic", "2.16.840.1.113883.6.259");
		    List<POCD_MT000040Participant2> participants = new List<POCD_MT000040Participant2>();
		    InsAddress add = null;
		    // The location's address wins only when it is non-blank. The country always comes from
		    // the company, so comp must be non-null even when loc supplies the address.
		    if (loc != null && !string.IsNullOrWhiteSpace(loc.Address)) add = NORMETOAdmin.parseAddress(loc.Address);
		    else add = NORMETOAdmin.parseAddress(comp.address);

		    add.Country = comp.getCountryText();
		    PN participant_name = new PN();
		    if (loc != null && !string.IsNullOrWhiteSpace(loc.CompanyName)) participant_name.Text = new string[] { loc.CompanyName };
		    else participant_name.Text = new string[] { comp.name };
		    participants.Add(createCCDServiceLocation(role_code, createAddress(add, "WP"), participant_name));

		    List<POCD_MT000040Performer2> performer = new List<POCD_MT000040Performer2>();
		    performer.Add(createPerformer2(provider, comp, loc));

		    CE encounter_code = null;
		    // A transaction billing code takes priority and is coded as CPT. When audit logging is
		    // on, copying that code into the document is recorded against the transaction's
		    // account, transaction and invoice ids.
		    if (trans != null && !string.IsNullOrEmpty(trans.Code))
		    {
                if (AuditLog_Status.auditLogIsEnabled())
                {
                    AuditLog_RecordAction action = new AuditLog_RecordAction(trans.acctid, null, false, trans.transid, null, "trans_data", 0L, null, NORMETOAdmin.DataType.TransactionData, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Copy, false, null, null, null);
                    action.dataId2 = trans.invoiceid;
                    action.description = "Copying Transaction Data->Billing Code to CCD";
                    AuditLog_RecordAction.add(action);
                }

		        encounter_code = createCodeE(trans.Code, "2.16.840.1.113883.6.12", "CPT", trans.Description);
		    }
		    // encounterCode is used only when no transaction code was taken. With neither one, the
		    // encounter has no code.
		    if (encounter_code == null && encounterCode != null) encounter_code = createCodeE(encounterCode.CodeStr, encounterCode.CodeSystem, encounterCode.codeSystemName, encounterCode.Description);
		    // A missing provider or location is passed on as id 0 to the indication observation.
		    POCD_MT000040Observation reason = createCCDIndicationObservation(diag, date, provider != null ? provider.empid : 0, loc != null ? loc.locid : 0);
		    return createCCDEncounter(encounter_code, createTimeIntervalWithDateTime(date, date), performer, participants, reason);
		}
        /// <summary>
        /// Puts the encounter together: a fresh id, class ENC, and the performer and participant
        /// lists as arrays, so both lists must be non-null. A null code leaves the code element
        /// unset.
        /// </summary>
        protected static POCD_MT000040Encounter createCCDEncounter(CE cpt, IVL_TS time, List<POCD_MT000040Performer2> providers, List<POCD_MT000040Participant2> participants, POCD_MT000040Observation visitreason)
        {
            POCD_MT000040Encounter encounter = new POCD_MT000040Encounter();
            List<II> identifiers = new List<II>();
            identifiers.Add(createIdentifier("2.16.840.1.113883.10.20.22.4.49", "Encounter"));
            encounter.id = new II[] { createUniqueId() };
            if (cpt != null) encounter.code = cpt;
            encounter.effectiveTime = time;
            encounter.classCode = "ENC";
            encounter.performer = providers.ToArray();
            encounter.participant = participants.ToArray();
            // The visit reason becomes the only entry relationship when present; otherwise
            // entryRelationship stays unset.
            if (visitreason != null) 
            {
                POCD_MT000040EntryRelationship relationship = new POCD_MT000040EntryRelationship();
                relationship.Item = visitreason;
                encounter.entryRelationship = new POCD_MT000040EntryRelationship[] { relationship };
            }
            return encounter;
        }

        /// <summary>
        /// Referring participant (REF) built from a provider. A null provider returns an empty
        /// participant with no assigned entity. Otherwise, address and phone each fall back from
        /// the location to the company.
        /// </summary>
        protected virtual POCD_MT000040EncounterParticipant createCCDEncounterParticipant(Employee provider, Company comp, NORMETOLocation loc)
        {
            if (provider == null) return new POCD_MT000040EncounterParticipant();
            InsName name = new InsName(string.Empty, provider.first, string.Empty, provider.last, string.Empty);
            POCD_MT000040Person person = createPerson(name, string.Empty);
            POCD_MT000040Organization org = createOrganization(comp, loc);
            InsAddress add = null;
            if (loc != null && !string.IsNullOrWhiteSpace(loc.Address)) add = NORMETOAdmin.parseAddress(loc.Address);
            else add = NORMETOAdmin.parseAddress(comp.address);
            add.Country = comp.getCountryText();
            AD address = createAddress(add, "WP");
            TEL[] tel = null;
            if (loc != null && !string.IsNullOrWhiteSpace(loc.PhoneNumber)) tel = createTele(loc.PhoneNumber, "WP");
            else tel = createTele(comp.phone, "WP");
            POCD_MT000040AssignedEntity entity = createAssignedEntity(person, org, address, tel);
            return createCCDEncounterParticipant(entity);
        }
        /// <summary>
        /// Wraps an assigned entity as a REF encounter participant with the participant typeId set.
        /// </summary>
        private static POCD_MT000040EncounterParticipant createCCDEncounterParticipant(POCD_MT000040AssignedEntity entity)
        {
            POCD_MT000040EncounterParticipant part = new POCD_MT000040EncounterParticipant();
            part.typeCode = x_EncounterParticipant.REF;
            part.typeId = createTypeId("2.16.840.1.113883.1.3", "POCD_MT000040EncounterParticipant");
            part.assignedEntity = entity;
            return part;
        }
        /// <summary>
        /// Service-delivery-location participant built from the company or location. It matches
        /// createCCDServiceLocation, except the address is built with a null use code instead of
        /// "WP" and the template id carries no label.
        /// </summary>
        public virtual POCD_MT000040Participant2 createParticipant(Company comp, NORMETOLocation loc)
        {
            POCD_MT000040Participant2 participant = new POCD_MT000040Participant2();
            participant.typeCode = "LOC";
            POCD_MT000040ParticipantRole role = new POCD_MT000040ParticipantRole();
            participant.participantRole = role;
            role.classCode = "SDLOC";
            role.templateId = new II[] { createIdentifier("2.16.840.1.113883.10.20.22.4.32") };
            role.code = new CE();
            role.code.nullFlavor = "NI";
            InsAddress add = null;
            if (loc != null && !string.IsNullOrWhiteSpace(loc.Address)) add = NORMETOAdmin.parseAddress(loc.Address);
            else add = NORMETOAdmin.parseAddress(comp.address);
            add.Country = comp.getCountryText();
            role.addr = new AD[] { createAddress(add, null) };
            POCD_MT000040PlayingEntity entity = new POCD_MT000040PlayingEntity();
            role.Item = entity;
            entity.classCode = "PLC";
            PN name = new PN();
            if (loc != null && !string.IsNullOrWhiteSpace(loc.CompanyName)) name.Text = new string[] { loc.CompanyName };
            else name.Text = new string[] { comp.name };
            entity.name = new PN[] { name };
            return participant;
        }

        /// <summary>
        /// Service event with class PCPR. The code is set only when given, and the given performer
        /// list is used as the event's performers.
        /// </summary>
        protected virtual POCD_MT000040ServiceEvent createCCDServiceEvent(IVL_TS time, Employee provider, Company comp, NORMETOLocation loc, SelectableItem code, List<POCD_MT000040Performer1> performList)
        {
            POCD_MT000040ServiceEvent serviceevent = new POCD_MT000040ServiceEvent();
            serviceevent.classCode = "PCPR";
            if (code != null) serviceevent.code = createCodeE(code);
            serviceevent.effectiveTime = time;
            // The provider's performer is inserted at index 0 of the caller's own list, so that
            // list must be non-null and is changed by this call.
            if (provider != null) performList.Insert(0, createPerformer1(provider, comp, loc));
            serviceevent.performer = performList.ToArray();
            return serviceevent;
        }
        /// <summary>
        /// Place named after the location when its company name is non-blank, else after the
        /// company, with a "WP" address chosen the same way.
        /// </summary>
        public virtual POCD_MT000040Place createCCDPlace(Company comp, NORMETOLocation loc)
        {
            InsAddress add = null;
            if (loc != null && !string.IsNullOrWhiteSpace(loc.Address)) add = NORMETOAdmin.parseAddress(loc.Address);
            else add = NORMETOAdmin.parseAddress(comp.address);
            add.Country = comp.getCountryText();
            EN place_name = null;
            if (loc != null && !string.IsNullOrWhiteSpace(loc.CompanyName)) place_name = createCCD_EN(loc.CompanyName);
            else place_name = createCCD_EN(comp.name);

            return createCCDPlace(place_name, createAddress(add, "WP"));
        }
        private static POCD_MT000040Place createCCDPlace(EN name, AD ad)
        {
            POCD_MT000040Place place = new POCD_MT000040Place();
            place.addr = ad;
            place.name = name;
            return place;
        }

        /// <summary>
        /// Health-care-facility location whose place comes from the virtual createCCDPlace, so
        /// overrides of that method apply here too.
        /// </summary>
        public virtual POCD_MT000040Location createCCDLocation(Company comp, NORMETOLocation loc)
        {
            return createCCDLocation(this.createCCDPlace(comp, loc));
        }
        private static POCD_MT000040Location createCCDLocation(POCD_MT000040Place place)
        {
            POCD_MT000040Location location = new POCD_MT000040Location();
            POCD_MT000040HealthCareFacility health = new POCD_MT000040HealthCareFacility();
            health.location = place;
            location.healthCareFacility = health;
            return location;
        }

        /// <summary>
        /// Narrative table that forces every body row to the width of the header's first row. The
        /// header must have at least one tr.
        /// </summary>
        private static StrucDocTable createHtmlTable(StrucDocThead header, List<StrucDocTr> rows)
        {
            StrucDocTable table = new StrucDocTable();
            table.thead = header;
            table.tbody = new StrucDocTbody[] { new StrucDocTbody() };
            if (ValneVo.NotNullOrEmpty<StrucDocTr>(rows))
            {
                List<StrucDocTr> renderrows = null;
                foreach (StrucDocTr row in rows)
                {
                    StrucDocTr headerrow = null;
                    // Rows of another width are copied into a new row of header width: with a
                    // 4-cell header, a 6-cell row keeps its first 4 cells and a 2-cell row gets 2
                    // null cells at the end. Only Items is carried over to the new row.
                    if (header.tr[0].Items.Length != row.Items.Length)
                    {
                    	headerrow = new StrucDocTr{Items = new StrucDocTd[header.tr[0].Items.Length]};
                        for (int i = 0; i < header.tr[0].Items.Length; i++)
                        {
							if (i + 1 > row.Items.Length)
								break;
                            headerrow.Items[i] = row.Items[i];
                        }
                    }else
					    headerrow = row;
                    // ValneVo.Add collects into renderrows, which starts as null, so row order is
                    // kept.
                    ValneVo.Add<StrucDocTr>(ref renderrows, headerrow);
                }
                table.tbody[0].tr = ValneVo.ToArray<StrucDocTr>(renderrows);
            }
            else
            {
                // With no rows, the body gets one row of header width built from an array of null
                // strings, so the table is never rendered without a body row.
                string[] tablerow = new string[header.tr[0].Items.Length];
                table.tbody[0].tr = new StrucDocTr[] { createHTMLTableRow(tablerow, null) };
            }
            return table;
        }
    }
}
