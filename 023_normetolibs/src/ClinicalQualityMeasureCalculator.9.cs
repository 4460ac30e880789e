/*
 * Builds the parts of a QRDA clinical document from patient and MedComp data: sections for
 * measures, the reporting period and patient data, and one entry builder per kind of clinical
 * event. Each entry builder wraps one act, observation, encounter, procedure or substance
 * administration. It stamps that item with fixed template ids, a fresh unique id, a code with its
 * value set, and an effective time derived from the given date. Encounters are chosen from CPT
 * codes that combine a MedComp's own codes with extra codes kept per account and date in dateCPTs.
 * Patients are fetched once per account and cached in patDic. SerializeQRDA turns a finished
 * document into UTF-8 XML text.
 */
using System;
using System.Xml;
using System.Text;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Xml.Serialization;

using normeto.opti.utilities;
using normeto.opti.allscript;
using CCD_SDTC;


namespace normeto.libs
{
    public partial class ClinicalQualityMeasureCalculator
    {
        /// <summary>
        /// Collects CPT codes per date for one account. Dates are matched as exact DateTime keys,
        /// so a value with a time component does not match the same calendar day at midnight.
        /// </summary>
        public class dateCPTs
        {
            public Dictionary<DateTime, List<String>> list;
            public dateCPTs() 
            { 
                list = new Dictionary<DateTime,List<string>>(); 
            }
            public void add(DateTime date, String cpt)
            {
                // The first code added for a date creates its list. Later codes for that date are
                // appended in call order, duplicates included.
                if (!list.ContainsKey(date))
                    list.Add(date, new List<string>());
                list[date].Add(cpt);
            }
            public String[] getCPTs(DateTime date)
            {
                if (list.ContainsKey(date))
                    return list[date].ToArray();
                // An unknown date returns null, not an empty array, so callers must check the
                // result before using it.
                return null;
            }
        }

        /// <summary>
        /// Resolve gender, race, ethnicity, and financial class to numerical ids from the CDA patient
        /// </summary>
        private void ResolveDemographicIds(Patient patient, POCD_MT000040Patient cdaPatient, out string gender, out string race, out string ethnicity, out string payer)
        {
            // A missing code element yields an empty string. A present element passes its code
            // through unchanged, and that code may itself be null.
            gender = cdaPatient.administrativeGenderCode != null ? cdaPatient.administrativeGenderCode.code : string.Empty;
            race = cdaPatient.raceCode != null ? cdaPatient.raceCode.code : string.Empty;
            ethnicity = cdaPatient.ethnicGroupCode != null ? cdaPatient.ethnicGroupCode.code : string.Empty;

            // Only the patient's first insurance, at index 0, is used. Its name is mapped to a
            // source-of-payment code through SelectableItem.
            String payerString = GetInsuranceName(patient.getInsuranceId(0));
            payer = SelectableItem.getCode(SelectableItem.sourceOfPayment, payerString);

            // When the insurance name maps to no code (null or empty), payer falls back to the
            // fixed code 349.
            if (string.IsNullOrEmpty(payer))
                payer = "349";
        }

        /// <summary>
        /// Create a QRDA measure section
        /// </summary>
        /// <param name="optionalTemplateId">OID of an optional template id to be added</param>
        /// <returns>The created measure section</returns>
        private POCD_MT000040Section CreateMeasureSection(string optionalTemplateId)
        {
            POCD_MT000040Section section = new POCD_MT000040Section();
            List<II> templateIdList = new List<II>();
            templateIdList.Add(ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.24.2.2")); // only template id specified in the specification

            // A null or empty optionalTemplateId adds nothing, which leaves the section with only
            // the fixed template id. A given id is placed after the fixed one.
            if (!string.IsNullOrEmpty(optionalTemplateId))
                templateIdList.Add(ccdWrapper.createIdentifier(optionalTemplateId));

            section.templateId = templateIdList.ToArray();
            section.code = ccdWrapper.createCodeE("55186-1", LOINC, "LOINC", "Measure Section");
            section.title = ccdWrapper.createString("Measure Section");
            // The narrative text is created empty, and no entries are set on the section here.
            section.text = new StrucDocText();

            return section;
        }


        /// <summary>
        /// Create a QRDA measure section
        /// </summary>
        /// <param name="additionalTemplateIdList">Template ids to be added</param>
        /// <returns>The created measure section</returns>
        private POCD_MT000040Section CreateMeasureSection(List<II> additionalTemplateIdList)
        {
            POCD_MT000040Section section = new POCD_MT000040Section();
            List<II> templateIdList = new List<II>();
            templateIdList.Add(ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.24.2.2")); // only template id specified in the specification

            // The caller's additional ids are combined with the fixed id through ValneVo.AddRange,
            // which receives the local list by reference.
            ValneVo.AddRange<II>(ref templateIdList, additionalTemplateIdList);

            section.templateId = templateIdList.ToArray();
            section.code = ccdWrapper.createCodeE("55186-1", LOINC, "LOINC", "Measure Section");
            section.title = ccdWrapper.createString("Measure Section");
            section.text = new StrucDocText();

            return section;
        }


        /// <summary>
        /// States the reporting period twice: once as a readable list item in the narrative, and
        /// once as a coded act inside a single DRIV entry whose interval runs from start to end.
        /// </summary>
        private POCD_MT000040Section CreateReportingParametersSection(List<II> templateIdList, DateTime start, DateTime end)
        {
            POCD_MT000040Section section = new POCD_MT000040Section();
            section.templateId = new II[1];
            // The template ids come entirely from the caller's list.
            section.templateId = ValneVo.ToArray<II>(templateIdList);
            section.code = ccdWrapper.createCodeE("55187-9", LOINC, "LOINC", "Reporting Parameters");
            section.title = ccdWrapper.createString("Reporting Parameters");
            section.text = new StrucDocText();
            // The readable line is "Reporting period: " followed by both short dates joined by " -
            // ". ToShortDateString follows the current culture, so this text can differ between
            // machines, while the coded bounds below use DATE_FORMAT_SHORT.
            section.text.Items = new object[] { ccdWrapper.createHTMLList(new string[] { "Reporting period: " + start.ToShortDateString() + " - " + end.ToShortDateString() }) };
            section.entry = new POCD_MT000040Entry[] { new POCD_MT000040Entry() };
            section.entry[0].typeCode = x_ActRelationshipEntry.DRIV;
            POCD_MT000040Act act = new POCD_MT000040Act();
            section.entry[0].Item = act;
            act.classCode = x_ActClassDocumentEntryAct.ACT;
            act.moodCode = x_DocumentActMood.EVN;
            act.templateId = new II[] { ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.17.3.8") };
            act.id = new II[] { ccdWrapper.createUniqueId() };
            act.code = ccdWrapper.createCode("252116004", SNOMEDCT, "SNOMED CT", "Observation Parameters");
            act.effectiveTime = new IVL_TS();
            // ItemsElementName is paired by position with Items, so low must stay first and high
            // second for startTime and endTime to be labelled correctly.
            act.effectiveTime.ItemsElementName = new ItemsChoiceType2[] { ItemsChoiceType2.low, ItemsChoiceType2.high };
            IVXB_TS startTime = new IVXB_TS(); startTime.value = start.ToString(DATE_FORMAT_SHORT);
            IVXB_TS endTime = new IVXB_TS(); endTime.value = end.ToString(DATE_FORMAT_SHORT);
            act.effectiveTime.Items = new QTY[] { startTime, endTime };

            return section;
        }

        /// <summary>
        /// Builds the same coded reporting-period act as the section builder above, but on its own.
        /// Its template ids come from the caller, and its code is given no code system name.
        /// </summary>
        private POCD_MT000040Act CreateReportingParametersAct(List<II> templateIdList, DateTime start, DateTime end)
        {
            POCD_MT000040Act act = new POCD_MT000040Act();
            act.classCode = x_ActClassDocumentEntryAct.ACT;
            act.moodCode = x_DocumentActMood.EVN;
            act.templateId = ValneVo.ToArray<II>(templateIdList);
            act.id = new II[] { ccdWrapper.createUniqueId() };
            act.code = ccdWrapper.createCode("252116004", SNOMEDCT, null, "Observation Parameters");
            act.effectiveTime = new IVL_TS();
            act.effectiveTime.ItemsElementName = new ItemsChoiceType2[] { ItemsChoiceType2.low, ItemsChoiceType2.high };
            IVXB_TS startTime = new IVXB_TS(); startTime.value = start.ToString(DATE_FORMAT_SHORT);
            IVXB_TS endTime = new IVXB_TS(); endTime.value = end.ToString(DATE_FORMAT_SHORT);
            act.effectiveTime.Items = new QTY[] { startTime, endTime };
            return act;
        }


        /// <summary>
        /// Creates the Patient Data Section
        /// </summary>
        /// <returns>Patient data section</returns>
        private static POCD_MT000040Section CreatePatientDataSection()
        {
            // Static builder for a section with two fixed template ids and an empty narrative. No
            // entries are added here.
            POCD_MT000040Section section = new POCD_MT000040Section();
            section.templateId = new II[2];
            section.templateId[0] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.17.2.4");
            section.templateId[1] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.24.2.1");
            section.code = ccdWrapper.createCodeE("55188-7", LOINC, "LOINC", "Patient Data Document");
            section.title = ccdWrapper.createString("Patient Data");
            section.text = new StrucDocText();
            return section;
        }

        /// <summary>
        /// Merges the MedComp's own CPT codes with extra codes recorded in dic for the same account
        /// and date. For example, own codes [A] plus dic codes [B, C] for that account on that date
        /// give [A, B, C]. If the account is absent, the date is null, or nothing was recorded for
        /// that date, only the MedComp's own codes are returned.
        /// </summary>
        private String[] CPTCodesFromMedComp(MedComp mc, Dictionary<int,dateCPTs> dic)
        {
            List<String> cpts = mc.getCPTCodes();
            // The account check avoids a missing-key exception on dic. The null check must come
            // before mc.date.Value is read.
            if (dic.ContainsKey(mc.acctid) && mc.date != null)
            {
                String[] dateCPTs = dic[mc.acctid].getCPTs(mc.date.Value);
                if (dateCPTs != null)
                    cpts.AddRange(dateCPTs);
            }
            return cpts.ToArray();
        }

        private POCD_MT000040Entry CreateEncounter(MedComp mc)
        {
            // Reads the class-level dic, so extra codes recorded there for this account and date
            // can change which encounter is chosen.
            String [] cptCodes = CPTCodesFromMedComp(mc, dic);
            String firstGoodCode = string.Empty;
            ValueSet valueSet = null;
            // Scans codes in order and stops at the first non-empty code found in either value
            // set; for each code, Ophthalmology is tested before OfficeVisit. For example, codes
            // ["", X, Y], with X only in OfficeVisit and Y in Ophthalmology, yield X with
            // OfficeVisit, because position in the list wins over the order of the sets.
            for (int i = 0; i < cptCodes.Length; i++ )
            {
                if (String.IsNullOrEmpty(cptCodes[i]) == false)
                {
                    if (ValueSet.Ophthalmology.Contains(cptCodes[i]))
                    {
                        firstGoodCode = cptCodes[i];
                        valueSet = ValueSet.Ophthalmology;
                        break;
                    }
                    if (ValueSet.OfficeVisit.Contains(cptCodes[i]))
                    {
                        firstGoodCode = cptCodes[i];
                        valueSet = ValueSet.OfficeVisit;
                        break;
                    }
                }
            }
            if (string.IsNullOrEmpty(firstGoodCode) == false && valueSet != null)
            {
                return CreateEncounter(valueSet.Text, valueSet.OID, firstGoodCode, (DateTime?)mc.date);
            }
            // When no code belongs to either value set, no encounter is built and null is
            // returned.
            return null;
        }

        /// <summary>
        /// Create encounter entry (all this data comes from MedComp.
        /// </summary>
        /// <param name="text">Description of data</param>
        /// <param name="valueSet">OID of value set this data is from (for organizational purposes)</param>
        /// <param name="cptCode">CPT code</param>
        /// <param name="date">Date of event</param>
        /// <returns>The created entry</returns>
        private POCD_MT000040Entry CreateEncounter(string text, string valueSet, string cptCode, DateTime? date)
        {
            // The given text is written both as the code's original text and as the encounter's
            // own text. The code always uses the CPT code system.
            POCD_MT000040Entry entry = new POCD_MT000040Entry();
            POCD_MT000040Encounter encounter = new POCD_MT000040Encounter();
            entry.Item = encounter;
            encounter.classCode = "ENC";
            encounter.moodCode = x_DocumentEncounterMood.EVN;
            encounter.templateId = new II[2];
            encounter.templateId[0] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.49");
            encounter.templateId[1] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.24.3.23");
            encounter.id = new II[] { ccdWrapper.createUniqueId() };
            encounter.code = ccdWrapper.createCode(cptCode, CPT, null, null);
            encounter.code.valueSet = valueSet;
            encounter.code.originalText = new ED();
            encounter.code.originalText.Text = new string[] { text };
            encounter.text = new ED();
            encounter.text.Text = new string[] { text };
            encounter.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
            // A dated encounter spans that one day. Both bounds share the DATE_FORMAT_SHORT date
            // and differ only in the appended 000000 and 235959 suffixes.
            if (date != null)
            {
                string startString = ((DateTime)date).ToString(DATE_FORMAT_SHORT) + "000000";
                string endString = ((DateTime)date).ToString(DATE_FORMAT_SHORT) + "235959";
                encounter.effectiveTime = ccdWrapper.createTimeIntervalWithString(startString, endString);
            }
            else
            {
                // Without a date, effectiveTime is still present but carries nullFlavor NI instead
                // of bounds.
                encounter.effectiveTime = new IVL_TS();
                encounter.effectiveTime.nullFlavor = "NI";
            }
            return entry;
        }

     
        /// <summary>
        /// Create procedure entry (all this data comes from MedComp).
        /// </summary>
        /// <param name="text">Description of data</param>
        /// <param name="valueSet">OID of value set this data is from (for organizational purposes)</param>
        /// <param name="code">Code</param>
        /// <param name="codeSystem">OID for the code system this code is from</param>
        /// <param name="date">Date of event</param>
        /// <returns>The created entry</returns>
        private POCD_MT000040Entry CreateProcedure(string text, string valueSet, string code, string codeSystem, DateTime? date)
        {
            // Follows the same pattern as the encounter builder, including the one-day span and
            // the NI fallback. The differences are that the code system is passed in and the item
            // is a procedure with its own template ids.
            POCD_MT000040Entry entry = new POCD_MT000040Entry();
            POCD_MT000040Procedure procedure = new POCD_MT000040Procedure();
            entry.Item = procedure;
            procedure.classCode = "PROC";
            procedure.moodCode = x_DocumentProcedureMood.EVN;
            procedure.templateId = new II[2];
            procedure.templateId[0] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.24.3.64");
            procedure.templateId[1] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.14");
            procedure.id = new II[] { ccdWrapper.createUniqueId() };
            procedure.code = ccdWrapper.createCode(code, codeSystem, null, null);
            procedure.code.valueSet = valueSet;
            procedure.code.originalText = new ED();
            procedure.code.originalText.Text = new string[] { text };
            procedure.text = new ED();
            procedure.text.Text = new string[] { text };
            procedure.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
            if (date != null)
            {
                string startString = ((DateTime)date).ToString(DATE_FORMAT_SHORT) + "000000";
                string endString = ((DateTime)date).ToString(DATE_FORMAT_SHORT) + "235959";
                procedure.effectiveTime = ccdWrapper.createTimeIntervalWithString(startString, endString); 
            }
            else
            {
                procedure.effectiveTime = new IVL_TS();
                procedure.effectiveTime.nullFlavor = "NI";
            }
            return entry;
        }

        /// <summary>
        /// Creates diagnosis entry (all this data comes from problem list).
        /// </summary>
        /// <param name="text">Description of data</param>
        /// <param name="valueSet">OID of value set this data is from (for organizational purposes)</param>
        /// <param name="code">Code, which here is SNOMED-CT only</param>
        /// <param name="codeSystem">OID for the code system this code is from</param>
        /// <param name="date">Date of diagnosis</param>
        /// <returns>The created entry</returns>
        private static POCD_MT000040Entry CreateDiagnosis(string text, string valueSet, string code, string codeSystem, DateTime date)
        {
            // The diagnosis is an observation with a fixed code, while value carries the caller's
            // code and value set. The caller's text appears both as the observation text and as
            // the value's original text.
            POCD_MT000040Entry entry = new POCD_MT000040Entry();
            POCD_MT000040Observation observation1 = new POCD_MT000040Observation();
            entry.Item = observation1;
            observation1.classCode = "OBS";
            observation1.moodCode = x_ActMoodDocumentObservation.EVN;
            observation1.templateId = new II[2];
            observation1.templateId[0] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.4");
            observation1.templateId[1] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.24.3.11");
            observation1.id = new II[] { ccdWrapper.createUniqueId() };
            observation1.code = ccdWrapper.createCode("282291009", SNOMEDCT, "SNOMED CT", "Diagnosis");
            observation1.text = new ED();
            observation1.text.Text = new string[] { text };
            observation1.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
            observation1.effectiveTime = new IVL_TS();
            observation1.effectiveTime.ItemsElementName = new ItemsChoiceType2[] { ItemsChoiceType2.low, ItemsChoiceType2.high };
            IVXB_TS startTime = new IVXB_TS(); startTime.value = date.ToString(DATE_FORMAT_SHORT);
            // The interval starts on the diagnosis date, and its end is marked UNK, so no end date
            // is reported.
            IVXB_TS endTime = new IVXB_TS(); endTime.nullFlavor = "UNK";
            observation1.effectiveTime.Items = new QTY[] { startTime, endTime };
            CD value = ccdWrapper.createCode(code, codeSystem, null, null);
            value.valueSet = valueSet;
            value.originalText = new ED();
            value.originalText.Text = new string[] { text };
            observation1.value = new ANY[] { value };
            // Nests one REFR status observation whose value is fixed to active, so every diagnosis
            // built here is reported as active.
            observation1.entryRelationship = new POCD_MT000040EntryRelationship[]{ new POCD_MT000040EntryRelationship()};
            observation1.entryRelationship[0].typeCode = x_ActRelationshipEntryRelationship.REFR;
            POCD_MT000040Observation observation2 = new POCD_MT000040Observation();
            observation1.entryRelationship[0].Item = observation2;
            observation2.classCode = "OBS";
            observation2.moodCode = x_ActMoodDocumentObservation.EVN;
            observation2.templateId = new II[2];
            observation2.templateId[0] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.6");
            observation2.templateId[1] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.24.3.94");
            observation2.id = new II[] { ccdWrapper.createUniqueId() };
            observation2.code = ccdWrapper.createCode("33999-4", LOINC, "LOINC", "status");
            observation2.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
            CD obsValue = ccdWrapper.createCode("55561003", SNOMEDCT, "SNOMED CT", "active");
            observation2.value = new ANY[] { obsValue };
            return entry;
        }

        private static POCD_MT000040Entry CreateObservationWithResult(string text, string valueSet, string code, string codeSystem, DateTime date, ANY resultValue)
        {
            POCD_MT000040Entry entry = new POCD_MT000040Entry();
            POCD_MT000040Observation observation = new POCD_MT000040Observation();
            entry.Item = observation;
            observation.classCode = "OBS";
            observation.moodCode = x_ActMoodDocumentObservation.EVN;
            observation.templateId = new II[2];
            // Template ids are chosen by the text prefix. Text matching none of the three prefixes
            // leaves both templateId slots null, and a null text throws on StartsWith.
            if (text.StartsWith("Diagnostic Study"))
            {
                observation.templateId[0] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.2");
                observation.templateId[1] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.24.3.20");
            }
            else if (text.StartsWith("Physical Exam, Performed"))
            {
                observation.templateId[0] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.13");
                observation.templateId[1] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.24.3.59");
            }
            else if (text.StartsWith("Physical Exam, Finding"))
            {
                observation.templateId[0] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.2");
                observation.templateId[1] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.24.3.57");
            }
            observation.id = new II[] { ccdWrapper.createUniqueId() };
            observation.code = ccdWrapper.createCode(code, codeSystem, null, null);
            observation.code.valueSet = valueSet;
            observation.text = new ED();
            observation.text.Text = new string[] { text };
            observation.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
            // Start and end carry the same value, which places the result at a single point on
            // that date.
            observation.effectiveTime = ccdWrapper.createTimeIntervalWithString(date.ToString(DATE_FORMAT_SHORT) + "000000", date.ToString(DATE_FORMAT_SHORT) + "000000"); 
            // resultValue is stored as given, so its type and content come entirely from the
            // caller.
            observation.value = new ANY[]{ resultValue };
            return entry;
        }

        private static POCD_MT000040Entry CreatePatientCharacteristic(
            string text, string valueSet, string code, string codeSystem, DateTime date)
        {
            POCD_MT000040Entry entry = new POCD_MT000040Entry();
            POCD_MT000040Observation observation = new POCD_MT000040Observation();
            entry.Item = observation;
            observation.classCode = "OBS";
            observation.moodCode = x_ActMoodDocumentObservation.EVN;
            // Uses one template id and the fixed ASSERTION code; the characteristic itself is
            // carried in value.
            observation.templateId = new II[] { ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.85") };
            observation.id = new II[] { ccdWrapper.createUniqueId() };
            observation.code = ccdWrapper.createCode("ASSERTION", "2.16.840.1.113883.5.4", "ActCode", "Assertion");
            observation.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
            observation.effectiveTime = new IVL_TS();
            observation.effectiveTime.ItemsElementName = new ItemsChoiceType2[] { ItemsChoiceType2.low, ItemsChoiceType2.high };
            IVXB_TS startTime = new IVXB_TS(); startTime.value = date.ToString(DATE_FORMAT_SHORT);
            // Start is the given date and the end is UNK, which leaves the interval open.
            IVXB_TS endTime = new IVXB_TS(); endTime.nullFlavor = "UNK";
            observation.effectiveTime.Items = new QTY[] { startTime, endTime };
            CD value = ccdWrapper.createCode(code, codeSystem, null, null);
            value.valueSet = valueSet;
            value.originalText = new ED();
            value.originalText.Text = new string[] { text };
            observation.value = new ANY[] { value };
            return entry;
        }

        private static POCD_MT000040Entry CreateMedicationOrder(string text, string valueSet, string code, string codeSystem, DateTime date)
        {
            POCD_MT000040Entry entry = new POCD_MT000040Entry();
            POCD_MT000040SubstanceAdministration subAdmin = new POCD_MT000040SubstanceAdministration();
            entry.Item = subAdmin;
            subAdmin.classCode = "SBADM";
            // The RQO mood together with the status "new" marks this substance administration as a
            // request rather than an event.
            subAdmin.moodCode = x_DocumentSubstanceMood.RQO;
            subAdmin.templateId = new II[2];
            subAdmin.templateId[0] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.42");
            subAdmin.templateId[1] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.24.3.47");
            subAdmin.id = new II[] { ccdWrapper.createUniqueId() };
            subAdmin.text = new ED();
            subAdmin.text.Text = new string[] { text };
            subAdmin.statusCode = ccdWrapper.createCodeS("new");
            // effectiveTime is an array holding one interval whose two bounds are equal.
            subAdmin.effectiveTime = new SXCM_TS[] { ccdWrapper.createTimeIntervalWithString(date.ToString(DATE_FORMAT_SHORT) + "000000", date.ToString(DATE_FORMAT_SHORT) + "000000") };
            subAdmin.consumable = new POCD_MT000040Consumable();
            subAdmin.consumable.manufacturedProduct = new POCD_MT000040ManufacturedProduct();
            subAdmin.consumable.manufacturedProduct.classCode = RoleClassManufacturedProduct.MANU;
            subAdmin.consumable.manufacturedProduct.templateId = new II[] { ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.23") };
            subAdmin.consumable.manufacturedProduct.id = new II[] { ccdWrapper.createUniqueId() };
            // The drug code sits on the material reached through consumable and
            // manufacturedProduct, with the caller's text as its original text.
            POCD_MT000040Material material = new POCD_MT000040Material();
            subAdmin.consumable.manufacturedProduct.Item = material;
            material.code = ccdWrapper.createCodeE(code, codeSystem, null, null);
            material.code.valueSet = valueSet;
            material.code.originalText = new ED();
            material.code.originalText.Text = new string[] { text };
            return entry;
        }

        /// <summary>
        /// Creates the payment type data element
        /// </summary>
        /// <param name="insCode">Numerical SOP code</param>
        private POCD_MT000040Entry CreatePatientCharacteristicPayer(string insCode)
        {
            POCD_MT000040Entry entry = new POCD_MT000040Entry();
            POCD_MT000040Observation observation = new POCD_MT000040Observation();
            entry.Item = observation;
            observation.classCode = "OBS";
            observation.moodCode = x_ActMoodDocumentObservation.EVN;
            observation.templateId = new II[] { ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.24.3.55") };
            observation.id = new II[] { ccdWrapper.createUniqueId() };
            observation.code = ccdWrapper.createCode("48768-6", LOINC, "LOINC", "Payment Source");
            observation.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
            // insCode is used unchanged as the code, under a fixed code system and value set.
            // originalText is present but holds an empty string.
            CD value = ccdWrapper.createCode(insCode, "2.16.840.1.113883.3.221.5", null, null);
            value.valueSet = "2.16.840.1.114222.4.11.3591";
            value.originalText = new ED();
            value.originalText.Text = new string[] { string.Empty };
            observation.value = new ANY[] { value };
            return entry;
        }


        private POCD_MT000040Entry CreateIntervention(string text, string valueSet, string code, string codeSystem, DateTime dateTime)
        {
            POCD_MT000040Entry entry = new POCD_MT000040Entry();
            POCD_MT000040Act act = new POCD_MT000040Act();
            entry.Item = act;
            act.classCode = x_ActClassDocumentEntryAct.ACT;
            act.moodCode = x_DocumentActMood.EVN;
            // The act carries two fixed template ids. Its interval has equal start and end on the
            // given date.
            act.templateId = new II[] { ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.12"), ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.24.3.32")};
            act.id = new II[] { ccdWrapper.createUniqueId() };
            act.effectiveTime = ccdWrapper.createTimeIntervalWithString(dateTime.ToString(DATE_FORMAT_SHORT) + "000000", dateTime.ToString(DATE_FORMAT_SHORT) + "000000");
            act.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
            act.code = ccdWrapper.createCode(code, codeSystem, null, null);
            act.code.valueSet = valueSet;
            act.code.originalText = new ED();
            act.code.originalText.Text = new string[] {text};
            return entry;
        }

        private POCD_MT000040Entry CreateCommunication(string text, string valueSet, string code, string codeSystem, DateTime dateTime)
        {
            POCD_MT000040Entry entry = new POCD_MT000040Entry();
            POCD_MT000040Act act = new POCD_MT000040Act();
            entry.Item = act;
            act.classCode = x_ActClassDocumentEntryAct.ACT;
            act.moodCode = x_DocumentActMood.EVN;
            // The act carries a single template id. Its interval has equal start and end on the
            // given date.
            act.templateId = new II[] { ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.24.3.4") };
            act.id = new II[] { ccdWrapper.createUniqueId() };
            act.effectiveTime = ccdWrapper.createTimeIntervalWithString(dateTime.ToString(DATE_FORMAT_SHORT) + "000000", dateTime.ToString(DATE_FORMAT_SHORT) + "000000");
            act.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
            act.code = ccdWrapper.createCode(code, codeSystem, null, null);
            act.code.valueSet = valueSet;
            act.code.originalText = new ED();
            act.code.originalText.Text = new string[] { text };
            // The two participants share the same practitioner role and code and differ only in
            // typeCode, AUT versus IRCP.
            POCD_MT000040Participant2 participant1 = new POCD_MT000040Participant2();
            participant1.typeCode = "AUT";
            participant1.participantRole = new POCD_MT000040ParticipantRole();
            participant1.participantRole.classCode = "ASSIGNED";
            participant1.participantRole.code = ccdWrapper.createCodeE("158965000", SNOMEDCT, "SNOMED CT", "Medical Practitioner");
            POCD_MT000040Participant2 participant2 = new POCD_MT000040Participant2();
            participant2.typeCode = "IRCP";
            participant2.participantRole = new POCD_MT000040ParticipantRole();
            participant2.participantRole.classCode = "ASSIGNED";
            participant2.participantRole.code = ccdWrapper.createCodeE("158965000", SNOMEDCT, "SNOMED CT", "Medical Practitioner");
            act.participant = new POCD_MT000040Participant2[] { participant1, participant2 };
            return entry;
        }

        /// <summary>
        /// Serializes into memory as indented UTF-8 XML, with urn:hl7-org:v3 as the default
        /// namespace plus the xsi, voc and sdtc prefixes, then decodes the bytes back into a
        /// string.
        /// </summary>
        private String SerializeQRDA(POCD_MT000040ClinicalDocument cda)
        {
            string result = string.Empty;
            using (MemoryStream ms = new MemoryStream())
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.Encoding = Encoding.UTF8;

                using (XmlWriter writer = XmlWriter.Create(ms, settings))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(POCD_MT000040ClinicalDocument));
                    XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                    namespaces.Add("", "urn:hl7-org:v3");
                    namespaces.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                    namespaces.Add("voc", "urn:hl7-org:v3/voc");
                    namespaces.Add("sdtc", "urn:hl7-org:sdtc");
                    serializer.Serialize(writer, cda, namespaces);
                    ms.Seek(0, SeekOrigin.Begin);
                    result = Encoding.UTF8.GetString(ms.ToArray());
                }
            }
            // Leading whitespace is trimmed from the decoded text before it is returned.
            return result.TrimStart();
        }

        /// <summary>
        /// patDic is created on first use. A cache hit returns without calling _admin, so alAddWrap
        /// stays null; only the first fetch for an account yields a wrapper.
        /// </summary>
        private Patient getPatient(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            if (patDic == null)
                patDic = new Dictionary<int, Patient>();
            if (patDic.ContainsKey(acctid))
                return patDic[acctid];
            else
            {
                Patient p = _admin.getPatient(acctid, out alAddWrap);
                // Whatever _admin returns, null included, is cached, and later calls for the same
                // acctid reuse it.
                patDic.Add(acctid, p);
                return p;
            }
        }
     }
}
