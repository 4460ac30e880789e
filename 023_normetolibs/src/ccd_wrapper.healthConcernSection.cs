/*
 * Builds the health concern section from MedRecPlanHealthConcern records, which are either
 * observations or concerns. createHealthConcernEntries turns the list into at most one observation
 * entry plus one act entry that groups all concerns. It passes those entries to initSection and
 * appends every record to itemList. generateHtml reads itemList back and renders two narrative
 * tables, one for observations and one for concerns. generateBlank sets a fixed sentence as the
 * text and passes an empty entry list.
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
        #region healthConcernSection

        public class healthConcernSection : ccdSection
        {
            override protected string SectionCode
            {
                get { return "75310-3"; }
            }

            public healthConcernSection()
            { }
            public healthConcernSection(ccdWrapper parentCcdWrap) : base(parentCcdWrap) { }
            override protected void generateSectionHeader()
            {
                List<II> templateIds = new List<II>();

                templateIds.Add(createIdentifier("2.16.840.1.113883.10.20.22.2.58", "Health Concern Section", "2015-08-01"));


                section.templateId = templateIds.ToArray();
            }
            /// <summary>
            /// The narrative is a single fixed sentence, and an empty, non-null entry list is
            /// passed along with it.
            /// </summary>
            override protected void generateBlank()
            {
                StrucDocText sText = new StrucDocText();
                sText.Text = new string[] { "Patient has no known Health Concerns" };

               List<POCD_MT000040Entry> entries = new List<POCD_MT000040Entry>();

                initSection(entries, null, sText, true);
            }
            override protected void generateHtml()
            {
                // Without a section object nothing is rendered.
                if (section == null)
                    return;

                List<StrucDocTr> rowsConcern = new List<StrucDocTr>();

                List<StrucDocTr> rowsObservation = new List<StrucDocTr>();

                if (ValneVo.NotNullOrEmpty(itemList))
                {
                    // Only MedRecPlanHealthConcern items are used. An item whose TypeEnum is
                    // neither Observation nor Concern gets a row built but lands in neither table.
                    foreach (Object obj in itemList)
                    {
                        if (!(obj is MedRecPlanHealthConcern))
                            continue;

                        MedRecPlanHealthConcern hc = (MedRecPlanHealthConcern)obj;

                        String[] rowText = new String[3];//Condition, Status, Date

                        String condition = hc.narrative;

                        if (!String.IsNullOrEmpty(condition))
                        {
                            // Line breaks are removed without a space, so "Chest\npain" becomes
                            // "Chestpain".
                            condition = condition.Replace("\r", String.Empty);
                            condition = condition.Replace("\n", String.Empty);
                        }

                        rowText[0] = condition;

                        // The status column shows the text that SelectableItem.getText finds for
                        // the record's statusCode in the problemStatus list.
                        rowText[1] = normeto.opti.utilities.SelectableItem.getText(normeto.opti.utilities.SelectableItem.problemStatus, hc.statusCode);
                        rowText[2] = hc.dateTime.ToString("MM/dd/yyyy");

                        if (hc.TypeEnum.Equals(MedRecPlanHealthConcern.Type.Observation))
                            rowsObservation.Add(createHTMLTableRow(rowText, null));
                        else if (hc.TypeEnum.Equals(MedRecPlanHealthConcern.Type.Concern))
                            rowsConcern.Add(createHTMLTableRow(rowText, null));
                    }
                }

                // The observation table is added before the concern table. Both tables are added
                // even when their row lists are empty.
                section.text = new StrucDocText();

                List<String> headers = new List<string>(new String[] { "Observation", "Status", "Date" });
                StrucDocThead shead = createHTMLTableHeader(headers.ToArray());
                addHtmlTableToText(section.text, shead, rowsObservation);

                headers = new List<string>(new String[] { "Concern", "Status", "Date" });
                shead = createHTMLTableHeader(headers.ToArray());
                addHtmlTableToText(section.text, shead, rowsConcern);
            }

            /// <summary>
            /// Virtual so a subclass can replace the code of the grouping act built in
            /// createHealthConcernEntryAct.
            /// </summary>
            protected virtual CD healthConcernEntry_code()
            {
                return createCode("75310-3", "2.16.840.1.113883.6.1", "LOINC", "Health Concern");
            }

            /// <summary>
            /// Virtual template id list for the grouping act; by default it holds one id with an
            /// extension.
            /// </summary>
            protected virtual II[] healthConcernEntryActTemplateID()
            {
                List<II> templateIds = new List<II>();
                ValneVo.Add<II>(ref templateIds, createIdentifier("2.16.840.1.113883.10.20.22.4.132", null, "2015-08-01"));

                return ValneVo.ToArray(templateIds);
            }
            /// <summary>
            /// An empty list returns at once, leaving both the section and itemList unchanged.
            /// </summary>
            public void createHealthConcernEntries(List<MedRecPlanHealthConcern> mrPlans)
            {
                if (mrPlans.Count <= 0)
                    return;

                List<POCD_MT000040Entry> entries = new List<POCD_MT000040Entry>();

                // Only the first observation gets an entry. Later observations still go into
                // itemList, so they appear in the HTML table but not as entries.
                MedRecPlanHealthConcern obs = mrPlans.Where<MedRecPlanHealthConcern>(m => (m.TypeEnum == MedRecPlanHealthConcern.Type.Observation)).FirstOrDefault();

                if (obs != null)
                    entries.Add(createHealthConcernEntryObservation(obs));//if entry exists add it                 

                // The concern act is always added, even when no concerns are present. For example,
                // two observations and three concerns give one observation entry and one act with
                // three relationships, while all five records show in the tables.
                entries.Add(createHealthConcernEntryAct(mrPlans.Where<MedRecPlanHealthConcern>(m => (m.TypeEnum == MedRecPlanHealthConcern.Type.Concern)).ToArray()));

                initSection(entries, null, null, false);

                List<Object> concerns = mrPlans.Cast<object>().ToList();

                ValneVo.AddRange(ref itemList, concerns);
            }
            /// <summary>
            /// Builds a completed event (EVN) observation with a fixed LOINC code. Its value is a
            /// code built from the record's snowCode. The template id is listed twice, once with an
            /// extension and once without. Each call adds one to entryCount.
            /// </summary>
            public virtual POCD_MT000040Entry createHealthConcernEntryObservation(MedRecPlanHealthConcern mrp)
            {
                POCD_MT000040Entry entry = new POCD_MT000040Entry();

                    POCD_MT000040Observation ent_observation = new POCD_MT000040Observation();
                    ent_observation.classCode = "OBS";
                    ent_observation.moodCode = x_ActMoodDocumentObservation.EVN;

                    List<II> templateIds = new List<II>();

                    ValneVo.Add<II>(ref templateIds, createIdentifier("2.16.840.1.113883.10.20.22.4.5", null, "2014-06-09"));
                    ValneVo.Add<II>(ref templateIds, createIdentifier("2.16.840.1.113883.10.20.22.4.5"));

                    ent_observation.templateId = ValneVo.ToArray(templateIds);
                    ent_observation.id = new II[] { createUniqueId() };
                    ent_observation.code = createCode("11323-3", "2.16.840.1.113883.6.1", "LOINC", "Health status");
                    ent_observation.statusCode =  createStatusCode(entryStatus.Completed);
                    ent_observation.value = new ANY[] { createCode(mrp.snowCode) };

                    entry.Item = ent_observation;

                    entryCount++;

                return entry;
            }
            /// <summary>
            /// Wraps all concerns in one completed act. The entry typeCode is DRIV, and the act's
            /// code and template ids come from the virtual helpers.
            /// </summary>
            public virtual POCD_MT000040Entry createHealthConcernEntryAct(MedRecPlanHealthConcern[] mrpConcerns)
            {
                POCD_MT000040Entry entry = new POCD_MT000040Entry();
                entry.typeCode = x_ActRelationshipEntry.DRIV;

                    POCD_MT000040Act act = new POCD_MT000040Act();
                    entry.Item = act;

                    act.classCode = x_ActClassDocumentEntryAct.ACT;
                    act.moodCode = x_DocumentActMood.EVN;
                    act.templateId = healthConcernEntryActTemplateID();
                    act.id = new II[] { createUniqueId() };
                    act.code = healthConcernEntry_code();
                    act.statusCode = createStatusCode(entryStatus.Completed);


                    List<POCD_MT000040EntryRelationship> entryRelationships = new List<POCD_MT000040EntryRelationship>();

                    // Each concern adds one REFR relationship to a nested completed act. That act
                    // has its own template id and unique id, and its code carries only a null
                    // flavor instead of a code value.
                    foreach (MedRecPlanHealthConcern mrp in mrpConcerns)
                    {
                     POCD_MT000040EntryRelationship er = new POCD_MT000040EntryRelationship();
                     er.typeCode = x_ActRelationshipEntryRelationship.REFR;

                        POCD_MT000040Act concernAct = new POCD_MT000040Act();
                        concernAct.classCode = x_ActClassDocumentEntryAct.ACT;
                        concernAct.moodCode = x_DocumentActMood.EVN;
                        List<II> templateIds = new List<II>();
                        ValneVo.Add<II>(ref templateIds, createIdentifier("2.16.840.1.113883.10.20.22.4.122"));
                        concernAct.templateId = ValneVo.ToArray(templateIds);
                        concernAct.id = new II[] { createUniqueId() };
                        CD cd_StatusSNOCode = new CD();
                        cd_StatusSNOCode.nullFlavor = "NP";
                        concernAct.code = cd_StatusSNOCode;
                        
                        concernAct.statusCode = createStatusCode(entryStatus.Completed);
                       
                        er.Item = concernAct;

                        entryRelationships.Add(er);
                    }

                    act.entryRelationship = ValneVo.ToArray(entryRelationships);

                    // The whole grouping act counts as one entry, however many concerns it holds.
                    entryCount++;

                return entry;
            }
        }
        #endregion healthConcernsSection
    }
}
