/*
 * Builds the goal section from plan procedure records. createGoals turns each record into one goal
 * observation entry, passes the entries to initSection and appends the records to itemList.
 * generateHtml later reads whatever itemList holds when it runs and renders a Goal/Date narrative
 * table, so it has to run after createGoals for those records to appear. generateBlank calls
 * initSection with no entries or text and the last flag true. generateSectionHeader sets a single
 * section template id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.Schema;


using CCD_SDTC;

using normeto.opti.utilities;

namespace normeto.libs
{
    public partial class ccdWrapper : Wrapper
    {     
        #region goalSection

        public class goalSection : ccdSection
        {
            override protected string SectionCode
            {
                get { return "61146-7"; }
            }

            public goalSection()
            { }
            public goalSection(ccdWrapper parentCcdWrap) : base(parentCcdWrap) { }
            override protected void generateSectionHeader()
            {
                List<II> templateIds = new List<II>();

                templateIds.Add(createIdentifier("2.16.840.1.113883.10.20.22.2.60", "Goal Section"));


                section.templateId = templateIds.ToArray();
            }
            override protected void generateBlank()
            {
                initSection(null, null, null, true);
            }
            override protected void generateHtml()
            {
                // Without a section object nothing is rendered and section.text is left as it was.
                if (section == null)
                    return;

                List<StrucDocTr> rows = new List<StrucDocTr>();


                if (ValneVo.NotNullOrEmpty(itemList))
                {
                    foreach (Object obj in itemList)
                    {
                        // Items of other types are skipped. Records with an empty narrative are
                        // also skipped, so they still get an entry from createGoals but no table
                        // row.
                        if (!(obj is MedRecPlanProcedure))
                            continue;

                        MedRecPlanProcedure mrp = (MedRecPlanProcedure)obj;

                        if (String.IsNullOrEmpty(mrp.narrative))
                            continue;

                        String[] rowText = new String[3];

                        String goal = mrp.narrative;

                        if (!String.IsNullOrEmpty(goal))
                        {
                            // Line breaks are removed without inserting a space, so
                            // "Walk\r\ndaily" becomes "Walkdaily".
                            goal = goal.Replace("\r", String.Empty);
                            goal = goal.Replace("\n", String.Empty);
                        }

                        rowText[0] = goal;                        
                        // A null dateTime shows as "N/A". The '/' in the pattern is replaced by
                        // the current culture's date separator.
                        rowText[1] = mrp.dateTime != null ? mrp.dateTime.Value.ToString("MM/dd/yyyy") : "N/A";                        


                        rows.Add(createHTMLTableRow(rowText, null));

                    }
                }

                // The narrative is replaced on every call, and the table is added even when no
                // rows were built.
                section.text = new StrucDocText();

                List<String> headers = new List<string>(new String[] { "Goal", "Date" });
                StrucDocThead shead = createHTMLTableHeader(headers.ToArray());
                addHtmlTableToText(section.text, shead, rows);
            }           

            public void createGoals (List<MedRecPlanProcedure> mrPlans)
            {
                List<POCD_MT000040Entry> entries = new List<POCD_MT000040Entry>();

                // Every record gets an entry with no filtering, including records whose narrative
                // is empty.
                foreach (MedRecPlanProcedure mrp in mrPlans)
                {
                    entries.Add(createEntry(mrp));
                }

                initSection(entries, null, null, false);

                // The records are stored as plain objects, and generateHtml casts them back to
                // build its rows.
                ValneVo.AddRange(ref itemList, mrPlans.Cast<object>().ToList());
            }
            /// <summary>
            /// Builds an observation in goal (GOL) mood with one template id, a fresh unique id, a
            /// fixed LOINC code and active status. Its effective time comes from the record's
            /// dateTime, and its value is the narrative as a string. Each call adds one to
            /// entryCount. The method is virtual, so a subclass can change how a goal entry is
            /// built.
            /// </summary>
            public virtual POCD_MT000040Entry createEntry (MedRecPlanProcedure mrp)
            {
                POCD_MT000040Entry ent = new POCD_MT000040Entry();

                    POCD_MT000040Observation ent_obs = new POCD_MT000040Observation();
                    ent_obs.classCode = "OBS";
                    ent_obs.moodCode = x_ActMoodDocumentObservation.GOL;
                    ent_obs.templateId = new II[] { createIdentifier("2.16.840.1.113883.10.20.22.4.121") };
                    ent_obs.id = new II[] { createUniqueId() };
                    ent_obs.code = createCode("58144-7", "2.16.840.1.113883.6.1", "LOINC", "Resident's overall goal established during assessment process");
                    ent_obs.statusCode = createStatusCode(entryStatus.Active);

                    ent_obs.effectiveTime = convertDateTime(mrp.dateTime);

                    ent_obs.value = new ANY[] { createString(mrp.narrative) };
                ent.Item = ent_obs;

                entryCount++;

                return ent;
            }
        }
        #endregion goalSection
    }
}
