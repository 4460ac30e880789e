/*
 * Builds the 2017 AOA MORE patient data section. It sets the section template identifiers, prints
 * the HTML narrative, turns off code translations, and decides which medications to skip.
 * generateHtml2 first calls generateHtml_cqm and then generateHtml_aoaMore. That second call
 * filters on cqmCalc's single standard and takes the AOA MORE reporting period from
 * cqmCalc.cqmStandardColl. Only the parameterless constructor creates the entry collections that
 * the AOA MORE table reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

using normeto.opti.utilities;
using normeto.libs.CQM;
using CCD_SDTC;

using System.Windows.Forms;

namespace normeto.libs
{
    public partial class ccdWrapper
    {
        public class patientDataSection_AOAMORE_2017 : patientDataSection
        {
            #region Constructor

                public patientDataSection_AOAMORE_2017()
                    : base()
                {
                    // Creates all three collections, including the AOA registry one that
                    // generateHtml_aoaMore reads without a null check of its own.
                    eCqmDataEntryWrapColl = new EntryWrapperCollection(EnumTypes_CQM.CqmStandard._ECQM, EnumTypes_CQM.MeasureType.CMS);
                    cqmDataEntryWrapColl = new EntryWrapperCollection(EnumTypes_CQM.CqmStandard._ECQM, EnumTypes_CQM.MeasureType.PQRS);
                    aoaRegistryDataEntryWrapColl = new EntryWrapperCollection(EnumTypes_CQM.CqmStandard.AOAMORE);
                }

                public patientDataSection_AOAMORE_2017(ccdWrapper parentCcdWrap)
                    : base(parentCcdWrap)
                { }
            #endregion
            #region Fun

                #region Generation

            #region Necessities for Printing

                protected override void generateSectionHeader()
                {
                    List<II> templateIds = new List<II>();
                    templateIds.Add(createIdentifier("2.16.840.1.113883.10.20.17.2.4"));
                    templateIds.Add(createIdentifier("2.16.840.1.113883.10.20.24.2.1", null, "2016-02-01"));
                    section.templateId = templateIds.ToArray();
                }

                /// <summary>
                /// The call order sets the order of items in the narrative: whatever
                /// generateHtml_cqm adds comes before the AOA MORE block.
                /// </summary>
                protected override void generateHtml2(ref List<object> items)
                {
                    // Print eCQM and CQM data sets
                    generateHtml_cqm(ref items);
                    // Print AOA data element
                    generateHtml_aoaMore(ref items);
                }

                /// <summary>
                /// Prints nothing when the CCD is for one standard other than AOAMORE, or when
                /// cqmCalc holds no AOAMORE standard. With no single standard set it still prints,
                /// but only the AOA registry entries.
                /// </summary>
                protected void generateHtml_aoaMore(ref List<Object> items)
                {
                    // Only print these data if generating a ccd for a single standard, and it is only for AOAMORE
                    if (cqmCalc.singleStandard.HasValue && !cqmCalc.singleStandard.Value.Equals(EnumTypes_CQM.CqmStandard.AOAMORE))
                        return;
                    // Get the reportingPeriod with which to filter data wrappers for the printed html
                    var cqmStandardToFind = new CqmStandard(EnumTypes_CQM.CqmStandard.AOAMORE, null, null);
                    // The probe carries only the AOAMORE kind. The first matching entry supplies
                    // the reporting period that heads the table.
                    var matchingCqmStandard = ValneVo.SearchList_GetFirstMatching<CqmStandard>(cqmStandardToFind, cqmCalc.cqmStandardColl.list, CqmStandard.CompareStandard());
                    if (matchingCqmStandard != null)
                    {
                        List<EntryWrapper> entryWrapList = null;
                        ValneVo.AddRange(ref entryWrapList, aoaRegistryDataEntryWrapColl.entryWrapList);
                        // The eCQM and CQM entries join the table only for an AOAMORE-only CCD,
                        // and they come after the registry entries.
                        if (cqmCalc.singleStandard.HasValue && cqmCalc.singleStandard.Value.Equals(EnumTypes_CQM.CqmStandard.AOAMORE))
                        {
                            if (eCqmDataEntryWrapColl != null)
                                ValneVo.AddRange(ref entryWrapList, eCqmDataEntryWrapColl.entryWrapList);
                            if (cqmDataEntryWrapColl != null)
                                ValneVo.AddRange(ref entryWrapList, cqmDataEntryWrapColl.entryWrapList);
                        }
                        StrucDocContent reportingPeriodContent = new StrucDocContent();
                        reportingPeriodContent.styleCode = "Bold";
                        StringBuilder s_ReportingPeriod = new StringBuilder();
                        s_ReportingPeriod.Append("Measurement period: ");
                        // Both period dates must have values, or .Value throws. They print as day,
                        // abbreviated month and four-digit year, for example "01 Jan 2018 - 31 Dec
                        // 2018", with the month name taken from the current culture.
                        s_ReportingPeriod.Append(matchingCqmStandard.reportingPeriod.startDate.Value.ToString("dd MMM yyyy")).Append(" - ").Append(matchingCqmStandard.reportingPeriod.endDate.Value.ToString("dd MMM yyyy"));
                        reportingPeriodContent.Text = new string[] { s_ReportingPeriod.ToString() };
                        items.Add(reportingPeriodContent);
                        // Four column titles; the rows come from generateHtml_addRowData over the
                        // combined entry list.
                        StrucDocThead tblHeader = createHTMLTableHeader(new string[] { "Start Date", "End Date", "Data Element", "Value" });
                        List<StrucDocTr> rowContentColl = new List<StrucDocTr>();
                        generateHtml_addRowData(entryWrapList, ref rowContentColl);
                        StrucDocTable tbl = createHtmlTable(tblHeader, rowContentColl);
                        items.Add(tbl);
                    }
                }
            #endregion Necessities for Printing

                /// <summary>
                /// Returns at once, so the ref code is left as passed and 2017 codes carry no
                /// translations even when the wrapper has a translation list.
                /// </summary>
                protected override void setCodeDTranslation(ref CD code, List<normeto.libs.Code> translationCodeList)
                {
                    return;
                }

                protected override CD[] diagnosisActiveCodeTranslation()
                {
                    return null;
                }

                /// <summary>
                /// Returns true to skip the medication. It skips when there is no data wrapper,
                /// keeps a negation wrapper even without an order, and otherwise skips only when
                /// medOrder is null.
                /// </summary>
                protected override bool ignoreMedication(DataWrapper dataWrap, MedicationOrder medOrder)
                {
                    if (dataWrap == null)
                        return true;
                    if (dataWrap.negation)
                        return false;
                    if (medOrder == null)
                        return true;
                    return false;
                }
            #endregion Generation
            #endregion
        }
    }
}
