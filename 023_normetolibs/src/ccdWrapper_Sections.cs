/*
 * Builds and renders the vital signs, social history and results sections of a clinical document
 * wrapper, each a nested ccdSection subclass of ccdWrapper. The add methods turn application
 * records (MedRecVitals, smoking status, birth sex, LabResult orders) into entries, organizers and
 * observations, then pass the entry list to initSection. Later, generateHtml reads section.entry
 * back and writes section.text as HTML tables. generateSectionHeader stamps each section's
 * templateId and adds a second identifier when parentCcdWrap.Version equals "R2.1". The section
 * and parentCcdWrap fields and the entryCount counter come from the base class; the add methods
 * advance entryCount, and the vital signs code turns it into "#vit" text references.
 */
using opti = normeto.opti.utilities;
using normeto.opti.utilities;
using c = normeto.opti.utilities.ValneVo;
using arr = normeto.opti.utilities.NORMETOArray;
using List = System.Collections.Generic.List<string>;

using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using static System.Configuration.ConfigurationSettings;

using System.Windows.Forms;


namespace normeto.libs
{
    public partial class ccdWrapper : Wrapper
    {
        #region Vital Signs

        public partial class vitalSignSection : ccdSection
        {
            //Convert the XML code to readable HTML
            protected override void generateHtml()
            {
                // Without a section there is nowhere to write text, so the method returns and
                // section.text is left as it was.
                if (section == null)
                    return;


                //Header of the table, columns of the table
                CCD_SDTC.StrucDocThead tableHeader = createHTMLTableHeader(new string[] { "Date", "Type", "Value", "Units" });
                //Rows of the table, each row is for another vital sign
                List<CCD_SDTC.StrucDocTr> rows = new List<CCD_SDTC.StrucDocTr>();

                //Get the vital signs organizer
                if (arr.NotNullOrEmpty(section.entry) && section.entry[0].Item != null && section.entry[0].Item is CCD_SDTC.POCD_MT000040Organizer && arr.NotNullOrEmpty(((CCD_SDTC.POCD_MT000040Organizer)section.entry[0].Item).component))
                {

                    //For each vital in the vital organizer, add a row to the table
                    CCD_SDTC.POCD_MT000040Component4[] vitals = ((CCD_SDTC.POCD_MT000040Organizer)section.entry[0].Item).component;
                    // Only the first entry's organizer is read, and addVitalSigns puts every vital
                    // into that one organizer. vitalID is the component index and becomes the
                    // row's "vit" reference, so skipped components still use up an index.
                    for (int vitalID = 0; vitalID < vitals.Length; vitalID++)
                    {
                        CCD_SDTC.POCD_MT000040Component4 vital = vitals[vitalID];

                        // Components are expected to hold observations. Only those whose
                        // templateId includes the root that createCCDVitalSignObservation stamps
                        // get a row.
                        CCD_SDTC.POCD_MT000040Observation obs = (CCD_SDTC.POCD_MT000040Observation)vital.Item;
                        if (obs != null && hasRoot("2.16.840.1.113883.10.20.22.4.27", obs.templateId))
                        {

                            // All four cells start empty, so a vital with no value or no readable
                            // time still produces a row with blank cells.
                            string reason = string.Empty;
                            string value = string.Empty;
                            string units = string.Empty;
                            string date = string.Empty;

                            CCD_SDTC.CD code_cd = obs.code;
                            // A vital without a code is skipped with continue, so it produces no
                            // row.
                            if (code_cd != null && !string.IsNullOrEmpty(code_cd.code))
                            {
                                // The type text falls back from displayName to a lookup to the
                                // bare code. For example, displayName "Weight" with code "W1"
                                // gives "Weight (W1)". With no displayName and no lookup match,
                                // the cell is just "W1".
                                reason = code_cd.displayName;
                                if (string.IsNullOrEmpty(reason))
                                {
                                    // The code is looked up in the vitalsign list of
                                    // SelectableItem.
                                    reason = SelectableObject.ToString(SelectableItem.vitalsign, code_cd.code);
                                }
                                if (string.IsNullOrEmpty(reason))
                                    reason = code_cd.code;
                                else
                                    reason += " (" + code_cd.code + ")";
                            }
                            else
                                continue;//Next vital sign



                            // Only the first value is shown, and it is read as a physical quantity
                            // (PQ), the type that createVitalSignObservation stores.
                            if (obs.value != null && obs.value.Length > 0 && obs.value[0] != null)
                            {
                                CCD_SDTC.PQ value_pq = (CCD_SDTC.PQ)obs.value[0];
                                value = value_pq.value;
                                units = value_pq.unit;
                            }
                            // When extractDateTime yields no value, the date cell stays empty.
                            // Otherwise the short date follows the current culture's format.
                            DateTime? timeValue = parentCcdWrap.extractDateTime(obs.effectiveTime);
                            if (timeValue.HasValue)
                                date = timeValue.Value.ToShortDateString();

                            //Add row to table
                            rows.Add(createHTMLTableRow(new string[] { date, reason, value, units }, new List<Reference> { new Reference(2, "vit", vitalID) }));
                        }
                    }
                }

                //Set text for the section to a well-formatted HTML
                section.text = createHtmlWithTable(tableHeader, rows);
            }

            /// <summary>
            /// The section gets one identifier with the vital signs section root. When the document
            /// version is exactly "R2.1", it also gets a second identifier with the same root plus
            /// an extra version argument.
            /// </summary>
            protected override void generateSectionHeader()
            {
                List<CCD_SDTC.II> identifiers = null;
                c.Add(ref identifiers, createIdentifier("2.16.840.1.113883.10.20.22.2.4.1"));
                if (parentCcdWrap.Version.Equals("R2.1")) c.Add(ref identifiers, createIdentifier("2.16.840.1.113883.10.20.22.2.4.1", null, "2015-08-01"));
                section.templateId = c.ToArray(identifiers);
            }

            /// ---------------------------------------- Add data into the section ----------------------------------------
            //Add the vital signs to the CCDA section
            public void addVitalSigns(List<MedRecVitals> mrvList, DateTime authoredDate, int providerEmpid, int providerLocid)
            {
                // A null or empty list returns before anything changes, so no entry is created and
                // entryCount keeps its value.
                if (!c.NotNullOrEmpty(mrvList))
                    return;
                List<CCD_SDTC.POCD_MT000040Entry> entryList = new List<CCD_SDTC.POCD_MT000040Entry>();//one entry per encounter

                //Create the entry
                CCD_SDTC.POCD_MT000040Entry entry = null;
                // An existing first entry is reused, so repeated calls keep adding vitals to the
                // same entry and organizer. A new entry with the DRIV type code is made only when
                // no first entry exists.
                if (section != null && arr.NotNullOrEmpty(section.entry) && section.entry[0] != null)
                    entry = section.entry[0];
                else
                {
                    entry = new CCD_SDTC.POCD_MT000040Entry();
                    entry.typeCode = CCD_SDTC.x_ActRelationshipEntry.DRIV;
                }
                // The entry is listed before its organizer is set, and both refer to the same
                // object, so later organizer changes still reach initSection. A new organizer
                // takes its time from the last record in mrvList (with three records, the third
                // one's time) and starts with no observations.
                entryList.Add(entry);

                //Create/get the vital signs organizer
                if (entry.Item == null || !(entry.Item is CCD_SDTC.POCD_MT000040Organizer))
                    entry.Item = createCCDVitalSignsOrganizer(convertDateTime(mrvList[mrvList.Count - 1].time), new List<CCD_SDTC.POCD_MT000040Observation>());//one per encounter

                //Go through each vital sign, convert them to observations, and add them to the entry
                CCD_SDTC.POCD_MT000040Organizer organizer = (CCD_SDTC.POCD_MT000040Organizer)entry.Item;
                // Each record becomes one observation. createVitalSignObservation reads entryCount
                // before the increment below, so with entryCount 0 the first observation is
                // referenced as "#vit1" and entryCount then becomes 1.
                for (int vitalSignId = 0; vitalSignId < mrvList.Count; vitalSignId++)
                {
                    MedRecVitals mrv = mrvList[vitalSignId];
                    // createAuthor is called inside the loop, so each observation gets its own
                    // author built from the same date, provider and location.
                    CCD_SDTC.POCD_MT000040Observation vitalSignObservation = createVitalSignObservation(mrv.time, mrv.value, mrv.units, mrv.type, parentCcdWrap.createAuthor(authoredDate, providerEmpid, providerLocid));
                    addToOrganizer(organizer, vitalSignObservation);
                    entryCount++;
                }

                //Update the portion of the CCDA from this class
                initSection(entryList, null, null, false);
            }

            /* Create a vital sign observation to add to an organizer
             * @param units - The units (string) of the vital sign
             * @param value - The value (string) of the observation
             * @param time - The date (as a DateTime) of the observation
             * @param type - The type (string) of the vital sign
             * @return - The vital sign observation (as a POCD_MT000040Observation)
             */
            private CCD_SDTC.POCD_MT000040Observation createVitalSignObservation(DateTime time, string value, string units, SelectableItem type, CCD_SDTC.POCD_MT000040Author author)
            {
                // The raw strings and type are wrapped into CCD data types, and entryCount + 1 is
                // passed as the text reference number. The caller increments entryCount
                // afterwards, so the next vital gets the next number.
                CCD_SDTC.PQ value_pq = createPQ(value, units);
                CCD_SDTC.CD type_cd = createCode(type);
                CCD_SDTC.IVL_TS timeRange = convertDateTime(time);
                return createCCDVitalSignObservation(type_cd, value_pq, timeRange, author, entryCount + 1);
            }


            /* Create a vital sign organizer
             * @param time - The date that the vital signs were taken (as an IVL_TS)
             * @param vitalsigns - The list of vital sign observations (as a List<POCD_MT000040Observation>)
             * @return - The vital sign organizer (as a POCD_MT000040Organizer)
             */
            private CCD_SDTC.POCD_MT000040Organizer createCCDVitalSignsOrganizer(CCD_SDTC.IVL_TS time, List<CCD_SDTC.POCD_MT000040Observation> vitalsigns)
            {
                List<CCD_SDTC.II> identifiers = null;
                c.Add(ref identifiers, createIdentifier("2.16.840.1.113883.10.20.22.4.26"));
                if (parentCcdWrap.Version.Equals("R2.1")) c.Add(ref identifiers, createIdentifier("2.16.840.1.113883.10.20.22.4.26", null, "2015-08-01"));
                // The organizer code is the SNOMED-CT vital signs concept, with a LOINC
                // translation attached. Each is given with its code system OID and name.
                CCD_SDTC.CD code = createCode("46680005", "2.16.840.1.113883.6.96", "SNOMED-CT", "Vital Signs");
                code.translation = new CCD_SDTC.CD[] { createCode("74728-7", "2.16.840.1.113883.6.1", "LOINC", "Vital signs") };

                // The organizer is created with the R2.1-dependent identifiers, the code and time
                // above, and the observation list passed in, which addVitalSigns passes empty.
                return createCCDOrganizer(identifiers, code, time, vitalsigns);
            }


            /* Create a vital sign observation
             * @param type - The vital sign type / code (as a CD)
             * @param value - The vital sign value (as a PQ)
             * @param time - The vital sign time taken
             */
            private CCD_SDTC.POCD_MT000040Observation createCCDVitalSignObservation(CCD_SDTC.CD type, CCD_SDTC.PQ value, CCD_SDTC.IVL_TS time, CCD_SDTC.POCD_MT000040Author author = null, int? count = null)
            {
                // This is the same template root that generateHtml filters on, so observations
                // built here are the ones it renders. For R2.1 a second, versioned identifier with
                // the same root is added.
                List<CCD_SDTC.II> identifiers = null;
                c.Add(ref identifiers, createIdentifier("2.16.840.1.113883.10.20.22.4.27"));
                if (parentCcdWrap.Version.Equals("R2.1")) c.Add(ref identifiers, createIdentifier("2.16.840.1.113883.10.20.22.4.27", null, "2014-06-09"));

                // A null value leaves the observation's value list null rather than empty.
                List<CCD_SDTC.ANY> values = new List<CCD_SDTC.ANY>();
                if (value != null)
                    values.Add(value);
                else
                    values = null;

                CCD_SDTC.POCD_MT000040Observation resultObservation = createCCDObservation(identifiers, type, values);
                resultObservation.effectiveTime = time;
                // Each observation gets a fresh id from createUniqueId, so two vitals never share
                // an id object.
                resultObservation.id = new CCD_SDTC.II[] { createUniqueId() };
                if (author != null)
                    resultObservation.author = new CCD_SDTC.POCD_MT000040Author[] { author };

                // count supplies the narrative link: count 3 gives the reference "#vit3". When
                // count is null, no text element is set.
                if (count != null)
                {
                    resultObservation.text = new CCD_SDTC.ED();
                    resultObservation.text.reference = new CCD_SDTC.TEL();
                    resultObservation.text.reference.value = "#vit" + count.ToString();
                }
                return resultObservation;
            }
        }
        #endregion

        #region Social History
        /// <summary>
        /// In this social history section, entries hold observations directly, with no organizer.
        /// Smoking status and birth sex are each added as separate single-entry lists.
        /// </summary>
        public class socialHistorySection : ccdSection
        {
            protected override string SectionCode
            {
                get
                {
                    return "29762-2";
                }
            }

            public socialHistorySection()
                : base()
            {
            }

            public socialHistorySection(ccdWrapper parentCcdWrap)
                : base(parentCcdWrap)
            {

            }

            /// <summary>
            /// Builds a placeholder: one smoking status observation whose value is the list item
            /// matching a fixed default code, dated today. It is passed to initSection with the
            /// flag true, where the add methods pass false.
            /// </summary>
            protected override void generateBlank()
            {
                //Create a default value
                SelectableItem defValue = new SelectableItem("266927001", null);

                // CompareCode matches by code, so defValue needs no display name; the matched item
                // from the sorted smoking status list supplies the full coded value.
                SelectableItem smpType = c.SearchList_GetFirstMatching(defValue, SelectableItem.getSmokingStatusCodeSortedList(), SelectableItem.CompareCode());

                CCD_SDTC.CD type_cd = createCode(smpType);
                // The interval is built from an empty first string and today's formatted date.
                CCD_SDTC.IVL_TS timeRange = createTimeIntervalWithString(string.Empty, formatTime(DateTime.Today));
                // Null author, code and template list make createCCDSmokingStatusObservation use
                // its default template identifier and the ASSERTION code.
                CCD_SDTC.POCD_MT000040Observation observation = createCCDSmokingStatusObservation(type_cd, timeRange, null, null, null);

                //Create the organizer
                List<CCD_SDTC.POCD_MT000040Entry> entryList = new List<CCD_SDTC.POCD_MT000040Entry>();
                // The observation sits directly in the entry, and no entry type code is set.
                CCD_SDTC.POCD_MT000040Entry entry = new CCD_SDTC.POCD_MT000040Entry();
                entry.Item = observation;
                entryList.Add(entry);

                initSection(entryList, null, null, true);
            }

            //Convert the XML code to readable HTML
            protected override void generateHtml()
            {
                if (section == null)
                    return;

                //Create HTML table, tableHeader and rows contain all the information from the observation
                List<CCD_SDTC.StrucDocTr> rows = new List<CCD_SDTC.StrucDocTr>();
                //Get the observations to add to the HTML table

                if (arr.NotNullOrEmpty(section.entry))
                {
                    // Every entry is rendered, and its Item is cast to an observation, which is
                    // how generateBlank, addSmokingStatus and addBirthSex build entries.
                    foreach (CCD_SDTC.POCD_MT000040Entry entry in section.entry)
                    {
                        CCD_SDTC.POCD_MT000040Observation resultObs = (CCD_SDTC.POCD_MT000040Observation)entry.Item;

                        string type = string.Empty;
                        string value = string.Empty;

                        //Get the value of the result
                        if (resultObs.value != null && resultObs.value.Length > 0)
                        {
                            // Only the first value is shown, read as a coded value (CD). The text
                            // falls back from displayName to a problemType lookup to the bare
                            // code, and the code is appended when text was found. A birth sex
                            // entry with display "Male" and code "M" shows "Male (M)".
                            CCD_SDTC.CD value_cd = (CCD_SDTC.CD)resultObs.value[0];// we constructed CCD.CD last time
                            if (!string.IsNullOrEmpty(value_cd.displayName))
                                value = value_cd.displayName;
                            if (string.IsNullOrEmpty(value))
                                value = SelectableObject.ToString(SelectableItem.problemType, value_cd.code);
                            if (string.IsNullOrEmpty(value))
                                value = value_cd.code;
                            else if (!string.IsNullOrEmpty(value_cd.code))
                                value += " (" + value_cd.code + ")";
                        }

                        //Get the type of the result
                        if (resultObs.code != null)
                            type = displayText(resultObs.code);

                        //Get the date of the resut
                        DateTime? timeValue = parentCcdWrap.extractDateTime(resultObs.effectiveTime);
                        string date = string.Empty;

                        // A missing or unreadable effective time leaves the date cell empty.
                        if (timeValue != null)
                            date = timeValue.GetValueOrDefault().ToShortDateString();

                        //Get the units of the result
                        string units = string.Empty;

                        //Add a new row to the HTML table, with all of the information
                        rows.Add(createHTMLTableRow(new string[] { date, type, value }));
                    }
                }

                //Create the section text
                section.text = new CCD_SDTC.StrucDocText();

                // The header has three columns, matching the three cells built for each row.
                List<string> colNames = new List<string>(new string[] { "Date", "Type", "Value" });

                CCD_SDTC.StrucDocThead sdThead = createHTMLTableHeader(colNames.ToArray());
                // The text object is created first, and the table is appended to it by
                // addHtmlTableToText.
                addHtmlTableToText(section.text, sdThead, rows);
            }

            /// <summary>
            /// Stamps the social history section root, plus a second, versioned identifier with the
            /// same root when the version is "R2.1".
            /// </summary>
            protected override void generateSectionHeader()
            {
                List<CCD_SDTC.II> identifiers = null;
                c.Add(ref identifiers, createIdentifier("2.16.840.1.113883.10.20.22.2.17"));
                if (parentCcdWrap.Version.Equals("R2.1")) c.Add(ref identifiers, createIdentifier("2.16.840.1.113883.10.20.22.2.17", null, "2015-08-01"));
                section.templateId = c.ToArray(identifiers);
            }

            /// <summary>
            /// Adds one smoking status observation as a new entry. endDate chooses the template and
            /// code: with an endDate, the interval runs from startDate to endDate; without one,
            /// only startDate is formatted into the interval's value. The observation's coded value
            /// comes from type.
            /// </summary>
            public void addSmokingStatus(DateTime time, string value, string units, SelectableItem type, CCD_SDTC.POCD_MT000040Author author, DateTime? startDate, DateTime? endDate)
            {
                List<CCD_SDTC.II> templateIdList = null;
                CCD_SDTC.CD code = null;
                CCD_SDTC.IVL_TS timeInterval = null;
                if (endDate != null)  // Current
                {
                    c.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.22.4.85"));
                    code = createCode("11367-0", "2.16.840.1.113883.6.1", "LOINC", "History of tobacco use");
                    timeInterval = createTimeIntervalWithDateTime(startDate, endDate);
                }
                else  // Historical
                {
                    c.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.22.4.78"));
                    code = createCode("72166-2", "2.16.840.1.113883.6.1", "LOINC", "Tobacco smoking status NHIS");
                    timeInterval = new CCD_SDTC.IVL_TS();
                    timeInterval.value = formatTime(startDate);
                }
                CCD_SDTC.PQ value_pq = createPQ(value, units);
                CCD_SDTC.CD type_cd = createCode(type);

                // The template and code chosen above replace the helper's defaults, and author is
                // attached when it is not null.
                CCD_SDTC.POCD_MT000040Observation observation = createCCDSmokingStatusObservation(type_cd, timeInterval, author, code, templateIdList);

                List<CCD_SDTC.POCD_MT000040Entry> entryList = new List<CCD_SDTC.POCD_MT000040Entry>();
                CCD_SDTC.POCD_MT000040Entry entry = new CCD_SDTC.POCD_MT000040Entry();
                entry.Item = observation;
                entryList.Add(entry);
                // entryCount is advanced once per added entry, as the other add methods do.
                entryCount++;
                initSection(entryList, null, null, false);
            }

            /// <summary>
            /// Static helper shared by generateBlank and addSmokingStatus. A null or empty template
            /// list falls back to a default identifier named "SmokingStatus". The value list holds
            /// exactly valueCode, even when valueCode is null.
            /// </summary>
            private static CCD_SDTC.POCD_MT000040Observation createCCDSmokingStatusObservation(CCD_SDTC.CD valueCode, CCD_SDTC.IVL_TS time, CCD_SDTC.POCD_MT000040Author author, CCD_SDTC.CD code, List<CCD_SDTC.II> templateIdList)
            {
                if (!c.NotNullOrEmpty(templateIdList))
                    c.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.22.4.78", "SmokingStatus"));

                List<CCD_SDTC.ANY> valueList = new List<CCD_SDTC.ANY>();
                valueList.Add(valueCode);

                //Create the observation
                CCD_SDTC.POCD_MT000040Observation observation = createCCDObservation(templateIdList, code, valueList);
                // When the observation comes back without a code, as when null is passed, it gets
                // the ActCode "ASSERTION" code.
                if (observation.code == null)
                    observation.code = createCode("ASSERTION", "2.16.840.1.113883.5.4", "ActCode", null);
                observation.effectiveTime = time;
                if (author != null) observation.author = new CCD_SDTC.POCD_MT000040Author[] { author };
                return observation;
            }
            /// <summary>
            /// A null or empty gender adds nothing. Otherwise entryCount is advanced and a
            /// one-entry list goes to initSection.
            /// </summary>
            public void addBirthSex(string gender, DateTime? dob)
            {
                if (!string.IsNullOrEmpty(gender))
                {
                    entryCount++;
                    initSection(new List<CCD_SDTC.POCD_MT000040Entry>() { createBirthSexEntry(gender, dob) }, null, null, false);
                }
            }

            /// <summary>
            /// Builds the birth sex observation field by field, not through createCCDObservation.
            /// It gets a fixed versioned template, a LOINC code, completed status and the
            /// "#BirthSexInfo" text reference.
            /// </summary>
            private static CCD_SDTC.POCD_MT000040Entry createBirthSexEntry(string Gender, DateTime? dob)
            {
                CCD_SDTC.POCD_MT000040Entry entry = new CCD_SDTC.POCD_MT000040Entry();
                CCD_SDTC.POCD_MT000040Observation observation = new CCD_SDTC.POCD_MT000040Observation();

                observation.classCode = "OBS";
                observation.moodCode = CCD_SDTC.x_ActMoodDocumentObservation.EVN;
                observation.templateId = new CCD_SDTC.II[] { createIdentifier("2.16.840.1.113883.10.20.22.4.200", null, "2016-06-01") };
                observation.code = createCode("76689-9", "2.16.840.1.113883.6.1", "LOINC", "Sex assigned at birth");
                observation.text = new CCD_SDTC.ED();
                observation.text.reference = new CCD_SDTC.TEL();
                observation.text.reference.value = "#BirthSexInfo";
                observation.statusCode = createStatusCode(entryStatus.Completed);
                // Both ends of the interval are the date of birth, and a null dob is passed to
                // createTimeIntervalWithDateTime as is.
                observation.effectiveTime = createTimeIntervalWithDateTime(dob, dob);
                // The gender string is used as the code itself. Only an exact "M" is labelled
                // "Male"; any other value, including "F" or "m", is labelled "Female".
                observation.value = new CCD_SDTC.ANY[] { createCode(Gender, "2.16.840.1.113883.5.1", "Administrative Gender", Gender.Equals("M") ? "Male" : "Female") };

                entry.Item = observation;


                return entry;
            }
        }
        #endregion

        #region Results
        public partial class resultSection : ccdSection
        {
            protected override string SectionCode
            {
                get
                {
                    return "30954-2"; // this should be "49024-8" if the section is only about imaging studies
                }
            }

            public resultSection()
                : base()
            {
            }

            public resultSection(ccdWrapper parentCcdWrap)
                : base(parentCcdWrap)
            {

            }

            /// <summary>
            /// With no results, the section carries only this fixed narrative text and no entries,
            /// passed with the blank flag true.
            /// </summary>
            protected override void generateBlank()
            {
                CCD_SDTC.StrucDocText text = new CCD_SDTC.StrucDocText();
                text.Text = new string[] { "No tests administered or ordered" };

                initSection(null, null, text, true);
            }


            //Convert the XML code to readable HTML
            protected override void generateHtml()
            {

                if (section == null)
                    return;

                //Header of the table, columns of the table
                int id = 1;
                // Two tables are built: one of results grouped by order and one of performing
                // labs. id numbers the orders from 1 and is printed in both tables, so a lab row
                // and its order's header row share a number.
                CCD_SDTC.StrucDocThead tableHeader = createHTMLTableHeader(new string[] { "Date", "Type", "Value", "Normal values" });
                CCD_SDTC.StrucDocThead tableHeader2 = createHTMLTableHeader(new string[] { "Lab Order", "Date Ordered", "Performing Lab Name", "Test Performed", "ID", "Telecom", "Street", "City", "State", "Zip" });
                //Rows of the table, each row is for another lab event
                List<CCD_SDTC.StrucDocTr> rows = new List<CCD_SDTC.StrucDocTr>();
                List<CCD_SDTC.StrucDocTr> rows2 = new List<CCD_SDTC.StrucDocTr>();

                if (arr.NotNullOrEmpty(section.entry))
                {
                    // Only entries holding an organizer with at least one component are rendered.
                    // An order without results gets no header or lab rows and does not use up an
                    // id.
                    foreach (CCD_SDTC.POCD_MT000040Entry orgEntry in section.entry)
                    {
                        if (orgEntry.Item != null && orgEntry.Item is CCD_SDTC.POCD_MT000040Organizer && arr.NotNullOrEmpty(((CCD_SDTC.POCD_MT000040Organizer)(orgEntry.Item)).component))
                        {
                            CCD_SDTC.POCD_MT000040Organizer resultOrg = (CCD_SDTC.POCD_MT000040Organizer)orgEntry.Item;

                            // Each performer adds a lab row. The code reads the first address,
                            // first telecom, first organization name and first assigned id, so
                            // each of these is expected to be present.
                            if (resultOrg.performer != null)
                            {
                                for (int j = 0; j < resultOrg.performer.Count(); j++)
                                {
                                    CCD_SDTC.POCD_MT000040Performer2 perf = resultOrg.performer[j];
                                    string street = "";
                                    string city = "";
                                    string state = "";
                                    string zip = "";

                                    CCD_SDTC.POCD_MT000040AssignedEntity ass_Entity = perf.assignedEntity;
                                    CCD_SDTC.POCD_MT000040Organization org = ass_Entity.representedOrganization;
                                    CCD_SDTC.AD[] addrs = org.addr;
                                    CCD_SDTC.ADXP[] adrAddrIt = addrs[0].Items;
                                    // Address parts are picked by ADXP subtype, using each part's
                                    // first text string. If a kind appears twice, the later one
                                    // wins.
                                    foreach (CCD_SDTC.ADXP address_info in adrAddrIt)
                                    {
                                        if (address_info is CCD_SDTC.adxpstreetAddressLine)
                                            street = address_info.Text[0];
                                        else if (address_info is CCD_SDTC.adxpcity)
                                            city = address_info.Text[0];
                                        else if (address_info is CCD_SDTC.adxpstate)
                                            state = address_info.Text[0];
                                        else if (address_info is CCD_SDTC.adxppostalCode)
                                            zip = address_info.Text[0];
                                    }

                                    string perfTelecom = org.telecom[0].value;

                                    rows2.Add(createHTMLTableRow(new string[] { id.ToString(), org.name[0].Text[0], resultOrg.code != null ? resultOrg.code.displayName : "", ass_Entity.id[0].root, perfTelecom, street, city, state, zip }));
                                }
                            }

                            // The header row text is "Lab Order: " (only when performers exist),
                            // then the id, the order display name and the date. For example, order
                            // 2 named "Panel" with no performer and no effective time gives "2 -
                            // Panel - ".
                            rows.Add(createHTMLRowHeader((resultOrg.performer != null ? "Lab Order: " : "") + id + " - " + (resultOrg.code != null ? resultOrg.code.displayName : "") + " - " + (resultOrg.effectiveTime != null ? parentCcdWrap.extractDateTime(resultOrg.effectiveTime).Value.ToShortDateString() : "")));
                            // id is advanced only after both the performer rows and the header row
                            // have used it.
                            id++;
                            //Get the observations to add to the HTML table
                            foreach (CCD_SDTC.POCD_MT000040Component4 com in resultOrg.component)
                            {
                                // Components are expected to hold observations, and a null item is
                                // skipped.
                                CCD_SDTC.POCD_MT000040Observation resultObs = (CCD_SDTC.POCD_MT000040Observation)com.Item;
                                if (resultObs != null)
                                {
                                    string type = string.Empty;
                                    if (resultObs.code != null)
                                    {
                                        CCD_SDTC.CD type_cd = resultObs.code;
                                        // The type is the lookup result for the code, replaced by
                                        // displayName when the code is empty or the lookup gave
                                        // back the code itself, and then the code is appended.
                                        // Code "C1" with displayName "Glucose" and a lookup
                                        // returning "C1" gives "Glucose (C1)".
                                        type = SelectableObject.ToString(SelectableItem.problemType, type_cd.code);
                                        if ((string.IsNullOrEmpty(type_cd.code) || type_cd.code.Equals(type)) && !string.IsNullOrEmpty(type_cd.displayName))
                                            type = type_cd.displayName;

                                        if (!string.IsNullOrEmpty(type_cd.code))
                                            type += " (" + type_cd.code + ")";
                                    }

                                    DateTime? timeValue = parentCcdWrap.extractDateTime(resultObs.effectiveTime);
                                    string date = string.Empty;

                                    if (timeValue != null)
                                        date = timeValue.GetValueOrDefault().ToShortDateString();

                                    string rangeValue = string.Empty;
                                    if (resultObs.referenceRange != null)
                                    {
                                        // Ranges are scanned in order. A range with narrative text
                                        // overwrites what earlier ranges gave, while a structured
                                        // value is used only while rangeValue is still empty.
                                        foreach (CCD_SDTC.POCD_MT000040ReferenceRange range in resultObs.referenceRange)
                                        {
                                            CCD_SDTC.POCD_MT000040ObservationRange obs = range.observationRange;
                                            if (obs.text != null && obs.text.Text != null && obs.text.Text.Length > 0)
                                                rangeValue = string.Join(" ", obs.text.Text);
                                            if (string.IsNullOrEmpty(rangeValue) && obs.value != null)
                                            {
                                                if (obs.value is CCD_SDTC.ST)
                                                    rangeValue = string.Join(" ", ((CCD_SDTC.ST)(obs.value)).Text);
                                                if (obs.value is CCD_SDTC.IVL_PQ)
                                                {
                                                    CCD_SDTC.IVL_PQ ivl = (CCD_SDTC.IVL_PQ)(obs.value);
                                                    // An interval with exactly two bounds is printed
                                                    // first to second, e.g. "70 mg/dL to 100 mg/dL". Any
                                                    // other count leaves rangeValue as it was.
                                                    if (ivl.Items.Length == 2)
                                                    {
                                                        rangeValue = ivl.Items[0].value + " " + ivl.Items[0].unit + " to " + ivl.Items[1].value + " " + ivl.Items[1].unit;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    string value = string.Empty;
                                    string units = string.Empty;
                                    // The value comes from a PQ (value and unit) or from an ST
                                    // (joined text, no unit), and resultObs.value is expected to
                                    // be non-null. Any other type leaves the cell as a single
                                    // space, since value and units are joined with " ".
                                    if (resultObs.value.Length > 0 && resultObs.value[0] != null && resultObs.value[0] is CCD_SDTC.PQ)
                                    {
                                        CCD_SDTC.PQ valuePQ = (CCD_SDTC.PQ)resultObs.value[0];
                                        value = valuePQ.value;
                                        units = valuePQ.unit;
                                    }
                                    // Some CCD has result of type of ST, which content value resides in ST.Text[]
                                    else if (resultObs.value.Length > 0 && resultObs.value[0] != null && resultObs.value[0] is CCD_SDTC.ST)
                                    {
                                        CCD_SDTC.ST valueST = (CCD_SDTC.ST)resultObs.value[0];
                                        value = string.Join(" ", valueST.Text);
                                        units = string.Empty;
                                    }
                                    rows.Add(createHTMLTableRow(new string[] { date, type, value + " " + units, rangeValue }));
                                }
                            }

                        }
                    }
                }

                // The text is rebuilt on each call, with the results table added before the lab
                // table.
                section.text = new CCD_SDTC.StrucDocText();
                addHtmlTableToText(section.text, tableHeader, rows);
                addHtmlTableToText(section.text, tableHeader2, rows2);
            }

            /// <summary>
            /// Stamps the results section root, plus a second, versioned identifier with the same
            /// root when the version is "R2.1".
            /// </summary>
            protected override void generateSectionHeader()
            {
                List<CCD_SDTC.II> identifiers = null;
                c.Add(ref identifiers, createIdentifier("2.16.840.1.113883.10.20.22.2.3.1"));
                if (parentCcdWrap.Version.Equals("R2.1")) c.Add(ref identifiers, createIdentifier("2.16.840.1.113883.10.20.22.2.3.1", null, "2015-08-01"));
                section.templateId = c.ToArray(identifiers);
            }

            /// <summary>
            /// Converts a CCR result to a LabResult and adds it with no file, so organizer times
            /// can come only from each order's own observation time.
            /// </summary>
            public void addResult(CCR.ResultType r)
            {
                LabResult lr = ccrWrapper.extractLab(r);
                addResult(null, lr);
            }

            /* Add a result to the list of results in the results binding class
             * @param result - The result object to add
             */
            public void addResult(File file, LabResult result)
            {
                // Returns without changing the section when result is null, or its request list is
                // null or empty.
                if (!(result != null && result.ObservationRequests != null) || result.ObservationRequests.Count < 1)
                    return;

                //Create a result organizer
                List<CCD_SDTC.POCD_MT000040Entry> entryList = null;
                // Each observation request becomes its own DRIV entry holding a BATTERY organizer.
                // The entry joins entryList before it is filled, and both refer to the same
                // object.
                foreach (ObservationRequest obsReq in result.ObservationRequests)
                {
                    CCD_SDTC.POCD_MT000040Entry entry = new CCD_SDTC.POCD_MT000040Entry();
                    c.Add(ref entryList, entry);
                    entry.typeCode = CCD_SDTC.x_ActRelationshipEntry.DRIV;
                    CCD_SDTC.POCD_MT000040Organizer resultOrganizer = new CCD_SDTC.POCD_MT000040Organizer();
                    entry.Item = resultOrganizer;

                    resultOrganizer.classCode = CCD_SDTC.x_ActClassDocumentEntryOrganizer.BATTERY;
                    resultOrganizer.moodCode = "EVN";
                    List<CCD_SDTC.II> identifiers = null;
                    // The organizer gets one identifier with the result organizer template root,
                    // plus a versioned copy when the version is "R2.1".
                    c.Add(ref identifiers, createIdentifier("2.16.840.1.113883.10.20.22.4.1"));
                    if (parentCcdWrap.Version.Equals("R2.1")) c.Add(ref identifiers, createIdentifier("2.16.840.1.113883.10.20.22.4.1", null, "2015-08-01"));
                    resultOrganizer.templateId = c.ToArray(identifiers);
                    resultOrganizer.id = new CCD_SDTC.II[] { createUniqueId() };
                    // The order code is set only when ServiceID has a code. ServiceID.CodingSystem
                    // fills both the second and third arguments, where other calls pass an OID and
                    // a system name.
                    if (obsReq.ServiceID != null && !string.IsNullOrEmpty(obsReq.ServiceID.Code))
                        resultOrganizer.code = createCode(obsReq.ServiceID.Code, obsReq.ServiceID.CodingSystem, obsReq.ServiceID.CodingSystem, obsReq.ServiceID.Name);
                    // The order time is ObsTime when it is flagged as set and is not
                    // DateTime.MinValue, else the file's date. With neither, effectiveTime stays
                    // unset and generateHtml leaves the header date blank.
                    if (obsReq.ObsTimeSpecified && !obsReq.ObsTime.Equals(DateTime.MinValue))
                        resultOrganizer.effectiveTime = createTimeIntervalWithDateTime(obsReq.ObsTime, obsReq.ObsTime);
                    else if (file != null && file.date != null)
                        resultOrganizer.effectiveTime = createTimeIntervalWithDateTime(file.date, file.date);
                    resultOrganizer.statusCode = createStatusCode(entryStatus.Completed);
                    // A performer is attached only when the request names a performing
                    // organization, and it becomes generateHtml's lab table row.
                    if (obsReq.PerformingOrg != null)
                    {
                        CCD_SDTC.POCD_MT000040Performer2 performer = createLabPerfomer(obsReq.PerformingOrg);
                        resultOrganizer.performer = new CCD_SDTC.POCD_MT000040Performer2[] { performer };
                    }
                    if (c.NotNullOrEmpty(obsReq.Results))
                    {
                        List<CCD_SDTC.POCD_MT000040Component4> components = null;
                        foreach (ObservationResult obsResult in obsReq.Results)
                        {
                            SelectableItem type = null;
                            // Results without an observation code are skipped. The code, name and
                            // coding system become the observation type.
                            if (obsResult.ObsID != null && !string.IsNullOrEmpty(obsResult.ObsID.Code))
                                type = new SelectableItem(obsResult.ObsID.Code, obsResult.ObsID.Name, obsResult.ObsID.CodingSystem);
                            else
                            {
                                continue;//if test code is empty, it is not a valid test
                            }

                            // The time stays null unless ObsTimeSpecified is set, even if ObsTime
                            // holds a value.
                            DateTime? time_value; time_value = null;
                            if (obsResult.ObsTimeSpecified)
                                time_value = obsResult.ObsTime;

                            String units_value = string.Empty;
                            // Only the unit's code is kept, and it stays empty when Units is null.
                            if (obsResult.Units != null)
                                units_value = obsResult.Units.Code;

                            // When createResultObservation returns null, the result is skipped and
                            // gets no component.
                            CCD_SDTC.POCD_MT000040Observation resultObservation = createResultObservation(time_value, obsResult.Value, units_value, type, obsResult.ReferenceRange, null);
                            if (resultObservation == null)
                                continue;

                            CCD_SDTC.POCD_MT000040Component4 componentItem = new CCD_SDTC.POCD_MT000040Component4();
                            componentItem.Item = resultObservation;
                            c.Add(ref components, componentItem);
                        }
                        resultOrganizer.component = c.ToArray(components);
                    }
                }
                // Every request's entry goes to initSection together as one list, with the blank
                // flag false.
                initSection(entryList, null, null, false);
            }
        }
        #endregion
    }
}
