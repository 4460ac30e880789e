/*
 * QRDA Category III reporting-parameters section built from a calculation result rather than a
 * calculator. init keeps the result and, for each 2015 eCQM standard, adds a reporting parameter
 * entry followed by one service encounter entry per statistic, then hands the entries to
 * initSection. generateHtml reads the same stored result, so init must have run first. It lists
 * each 2015 standard's reporting period followed by its first and last encounter dates. The header
 * and entry template ids are fixed.
 */
using System.Collections.Generic;
using normeto.opti.utilities;
using normeto.libs.CQM;

namespace normeto.libs
{
    public partial class ccdWrapper : Wrapper
    {
        public abstract partial class reportingParametersSection_qrdaCat3 : reportingParametersSection
        {
            /// <summary>
            /// A null result, a null collection or an empty list returns before calcResult is
            /// stored.
            /// </summary>
            virtual public void init(Calculator_Task.CalculationResult calcResult)
            {
                if (calcResult == null)
                    return;

                if (calcResult.StandColl == null)
                    return;

                if (!calcResult.StandColl.list.NotNullOrEmpty())
                    return;

                this.calcResult = calcResult;

                List<CCD_SDTC.POCD_MT000040Entry> entryColl = null;

                foreach (CqmStandard cqmStandard in calcResult.StandColl.list)
                {
                    // Only standards with the 2015 eCQM value produce entries.
                    if (!cqmStandard.stand.HasValue || !cqmStandard.stand.Value.Equals(EnumTypes_CQM.CqmStandard._2015_CMS_eCQMs))
                        continue;

                    CCD_SDTC.POCD_MT000040Entry entryReportingParams = createReportingParameterEntry(cqmStandard);
                    ValneVo.Add(ref entryColl, entryReportingParams);

                    // Entries stay grouped by standard: with two 2015 standards holding two
                    // statistics each, the list runs parameter, stat, stat, parameter, stat, stat.
                    // Every statistic is added here, whatever its type.
                    if (cqmStandard.statsColl != null && cqmStandard.statsColl.list.NotNullOrEmpty())
                    {
                        foreach (CQM.Stats stats in cqmStandard.statsColl.list)
                            ValneVo.Add(ref entryColl, createServiceEncounterEntry(stats));
                    }
                }

                // Counts parameter and encounter entries together, giving six in the example
                // above.
                entryCount = entryColl.getCount();

                initSection(entryColl, null, null, false);
            }

            /// <see>CCD P 201</see>
            /// <example>
            /// 	<text>
            ///         <list>
            ///             <item>Reporting Period: 10 Jan 2018 - 31 Dec 2018</item>
            ///             <item>First encounter: 10 Jan 2014</item>
            ///         </list>
            ///     </text>
            /// </example>
            protected override void generateHtml()
            {
                if (section == null)
                    return;

                if (calcResult == null)
                    return;

                if (calcResult.StandColl == null)
                    return;

                if (!calcResult.StandColl.list.NotNullOrEmpty())
                    return;

                // The text is replaced before lines are collected, so when there are no lines the
                // section keeps an empty text object.
                section.text = new CCD_SDTC.StrucDocText();

                List<string> listItems = new List<string>();

                foreach (CqmStandard cqmStandard in calcResult.StandColl.list)
                {
                    if (!cqmStandard.stand.HasValue)
                        continue;

                    // Matches init: only 2015 eCQM standards appear.
                    if (!cqmStandard.stand.Value.Equals(EnumTypes_CQM.CqmStandard._2015_CMS_eCQMs))
                        continue;

                    // A standard missing a reporting period or either date is skipped along with
                    // its encounter lines.
                    if (cqmStandard.reportingPeriod == null || !cqmStandard.reportingPeriod.startDate.HasValue || !cqmStandard.reportingPeriod.endDate.HasValue)
                        continue;

                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    sb.Append("Reporting Period: ");
                    sb.Append(cqmStandard.reportingPeriod.startDate.Value.ToString("dd MMM yyyy"));
                    sb.Append(" - ");
                    sb.Append(cqmStandard.reportingPeriod.endDate.Value.ToString("dd MMM yyyy"));

                    listItems.Add(sb.ToString());

                    if (cqmStandard.statsColl != null && cqmStandard.statsColl.list.NotNullOrEmpty())
                    {
                        foreach (CQM.Stats stats in cqmStandard.statsColl.list)
                        {
                            // Unlike in init, only Encounter statistics that have an occurrence
                            // type and a start date become lines.
                            if (!stats.statsType.Equals(EnumTypes_CQM.StatsType.Encounter))
                                continue;

                            if (!stats.occurrenceType.HasValue)
                                continue;

                            if (stats.dataWrap == null || !stats.dataWrap.startDate.HasValue)
                                continue;

                            sb = new System.Text.StringBuilder();
                            // An occurrence type other than First or Last leaves the label empty,
                            // so the line starts with " encounter: ".
                            if (stats.occurrenceType.Value.Equals(EnumTypes_CQM.StatOccurrenceType.First))
                                sb.Append("First");
                            else if (stats.occurrenceType.Value.Equals(EnumTypes_CQM.StatOccurrenceType.Last))
                                sb.Append("Last");
                            sb.Append(" encounter: ");
                            // Example: a last encounter on 5 Nov 2018 gives "Last encounter: 05
                            // Nov 2018".
                            sb.Append(stats.dataWrap.startDate.Value.ToString("dd MMM yyyy"));

                            listItems.Add(sb.ToString());
                        }
                    }
                }

                if (!listItems.NotNullOrEmpty())
                    return;

                // Period lines and encounter lines share one list, in the order they were
                // collected.
                section.text.Items = new System.Object[] { createHTMLList(listItems.ToArray()) };
            }

            /// <summary>
            /// The generic Reporting Parameters Act id is followed by the Category III section id;
            /// neither has an extension.
            /// </summary>
            protected override CCD_SDTC.II[] generateSectionHeader_templateId()
            {
                List<CCD_SDTC.II> templateIds = new List<CCD_SDTC.II>();
                templateIds.Add(createIdentifier("2.16.840.1.113883.10.20.17.2.1"));         //	Reporting Parameters Act Section
		        templateIds.Add(createIdentifier("2.16.840.1.113883.10.20.27.2.2"));
                return templateIds.ToArray();
            }

            /// <summary>
            /// Every entry gets the one identifier; the standard is not consulted.
            /// </summary>
            protected override CCD_SDTC.II[] reportingParameterEntry_templateId(CqmStandard cqmStandard)
            {
                List<CCD_SDTC.II> templateIds = null;

                ValneVo.Add(ref templateIds, createIdentifier("2.16.840.1.113883.10.20.17.3.8"));    //	Reporting Parameters Act 
                
                return templateIds.ToArray();
            }
        }
    }
}
