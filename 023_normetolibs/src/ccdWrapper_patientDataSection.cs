/*
 * Builds the narrative text of a patient data section from CQM calculator results. generateHtml
 * checks that the section, the calculator cqmCalc and its standard list are present, then calls
 * generateHtml2, which by default passes the item list to generateHtml_cqm. That method finds the
 * 2015 eCQM standard and writes a bold heading with its reporting period and a table of
 * eCqmDataEntryWrapColl rows, then a second heading and a table of cqmDataEntryWrapColl rows.
 * generateHtml_addRowData turns each entry wrapper list into table rows with formatted start and
 * end dates. cqmCalc and the two collections are protected state read here, and nothing is written
 * while cqmCalc is null.
 */
using normeto.opti.utilities;
using System.Collections.Generic;
using normeto.libs.CQM;
using CCD_SDTC;

namespace normeto.libs
{
    public partial class ccdWrapper : Wrapper
    {
        public abstract partial class patientDataSection : ccdSection
        {
            /// <summary>
            /// Calculator whose standard list and singleStandard setting decide whether a narrative
            /// is produced and for which standard; generateHtml leaves section.text untouched while
            /// this is null.
            /// </summary>
            protected Calculator_ValvaRel cqmCalc;

            /// <summary>
            /// Entries listed in the first (eCQM) table; the parameterless constructor creates it
            /// with the 2015 standard and the SingleStandard measure type.
            /// </summary>
            protected EntryWrapperCollection eCqmDataEntryWrapColl;
            /// <summary>
            /// Entries listed in the second (CQM value set) table; the parameterless constructor
            /// creates it with the 2015 standard and the SingleCMS measure type.
            /// </summary>
            protected EntryWrapperCollection cqmDataEntryWrapColl;
            protected EntryWrapperCollection aoaRegistryDataEntryWrapColl;

            protected int encounterEntryCount;

            /// <summary>
            /// This is the only constructor that creates the two collections read by
            /// generateHtml_cqm; the constructor taking a parent wrapper leaves them unset.
            /// </summary>
            public patientDataSection()
            {
                eCqmDataEntryWrapColl = new EntryWrapperCollection(EnumTypes_CQM.CqmStandard._2015_CMS_eCQMs, EnumTypes_CQM.MeasureType.SingleStandard);
                cqmDataEntryWrapColl = new EntryWrapperCollection(EnumTypes_CQM.CqmStandard._2015_CMS_eCQMs, EnumTypes_CQM.MeasureType.SingleCMS);
            }
            /// <summary>
            /// generateHtml_addRowData reads the date format settings through parentCcdWrap.
            /// </summary>
            public patientDataSection(ccdWrapper parentCcdWrap)
                : base(parentCcdWrap)
            {}

            /// <value>55188-7 - USED - Date and time of encounter procedure</value>
            protected override string SectionCode
            {
                get { return "55188-7"; }
            }

            /// <summary>
            /// Sets the section's template identifiers in this order: the generic patient data
            /// section, the QRDA version and the QRDA-I CQM r2 version, the last two with their
            /// version extensions.
            /// </summary>
            protected override void generateSectionHeader()
            {
                List<II> templateIds = new List<II>();
                templateIds.Add(createIdentifier("2.16.840.1.113883.10.20.17.2.4"));     //	Patient Data Section
                templateIds.Add(createIdentifier("2.16.840.1.113883.10.20.24.2.1", extension: "2016-02-01"));   //	Patient Data Section QRDA
                templateIds.Add(createIdentifier("2.16.840.1.113883.10.20.24.2.1.1", extension: "2016-03-01"));   //	Patient Data Section QRDA-I CQM r2
                // The assignment replaces any template ids the section already held.
                section.templateId = templateIds.ToArray();
            }

            protected override void generateHtml()
            {
                if (section == null)
                    return;

                if (cqmCalc == null)
                    return;

                if (!cqmCalc.cqmStandardColl.list.NotNullOrEmpty())
                    return;

                // A new text object is created only after every guard above has passed, so a
                // missing section, calculator or standard list leaves any earlier text in place.
                section.text = new StrucDocText();

                List<object> bodyColl = new List<object>();

                generateHtml2(ref bodyColl);

                section.text.Items = bodyColl.ToArray();
            }

            /// <summary>
            /// Override point for the narrative body: the base version adds only the CQM headings
            /// and tables, and subclasses can add items before or after them through the shared
            /// list.
            /// </summary>
            protected virtual void generateHtml2(ref List<object> items)
            {
                generateHtml_cqm(ref items);
            }

            /// <summary>
            /// Asks getRowDataForEntryWrapList for row data and appends one six-cell row per
            /// result. A null or empty wrapper list, or no row data, leaves rows as it was, even if
            /// it is null.
            /// </summary>
            protected virtual void generateHtml_addRowData(List<EntryWrapper> entryWrapList, ref List<StrucDocTr> rows)
            {
                if (!entryWrapList.NotNullOrEmpty())
                    return;

                List<RowData> rowDataList = getRowDataForEntryWrapList(entryWrapList);

                if (!rowDataList.NotNullOrEmpty())
                    return;

                // The list is created only when rows will be added, so a caller that passes null
                // still gets a list back.
                if (rows == null)
                    rows = new List<StrucDocTr>();

                foreach (RowData rowData in rowDataList)
                {
                    string startDate = null;
                    if (rowData.startDate.HasValue)
                    {
                        // Formats the date with the parent's long date format and strips every
                        // colon. If DateFormatReverseOffset is set, it then swaps every '-' for
                        // '+', or every '+' for '-' when there is no '-'. Example: a formatted
                        // "20160301120000-05:00" becomes "20160301120000-0500", and then
                        // "20160301120000+0500" with the flag set.
                        startDate = rowData.startDate.Value.ToString(this.parentCcdWrap.BodyEffectiveTimeLongDateFormat);
                        startDate = startDate.Replace(":", string.Empty);
                        if (this.parentCcdWrap.DateFormatReverseOffset)
                        {
                            if (startDate.Contains("-"))
                                startDate = startDate.Replace("-", "+");
                            else if(startDate.Contains("+"))
                                startDate = startDate.Replace("+", "-");
                        }
                    }

                    string endDate = null;
                    if (rowData.endDate.HasValue)
                    {
                        // Applies the same conversion as for the start date to the end date.
                        endDate = rowData.endDate.Value.ToString(this.parentCcdWrap.BodyEffectiveTimeLongDateFormat);
                        endDate = endDate.Replace(":", string.Empty);
                        if (this.parentCcdWrap.DateFormatReverseOffset)
                        {
                            if (endDate.Contains("-"))
                                endDate = endDate.Replace("-", "+");
                            else if (endDate.Contains("+"))
                                endDate = endDate.Replace("+", "-");
                        }
                    }

                    // Null fields become empty cells, so every row has six cells in header order:
                    // start date, end date, data element, value, value set and measures.
                    rows.Add(createHTMLTableRow(new string[] { 
                                                                    startDate != null ? startDate : string.Empty, 
                                                                    endDate != null ? endDate : string.Empty, 
                                                                    rowData.dataElement != null ? rowData.dataElement : string.Empty,
                                                                    rowData.value != null ? rowData.value: string.Empty,
                                                                    rowData.valueSet != null ? rowData.valueSet : string.Empty,
                                                                    rowData.measures != null ? rowData.measures : string.Empty
                                                                    }));
                }
            }

            /// <summary>
            /// Writes nothing when singleStandard names a standard other than 2015 eCQMs. Otherwise
            /// the output depends on finding a 2015 entry in the standard list.
            /// </summary>
            protected virtual void generateHtml_cqm(ref List<object> items)
            {
                if(cqmCalc.singleStandard.HasValue && !cqmCalc.singleStandard.Value.Equals(EnumTypes_CQM.CqmStandard._2015_CMS_eCQMs))
                    return;

                // A probe that holds only the standard value; CompareStandard matches it against
                // the list, and the first match supplies the reporting period.
                CqmStandard cqmStand = new CqmStandard(EnumTypes_CQM.CqmStandard._2015_CMS_eCQMs, null, null);
                CqmStandard cqmStandardMatch = ValneVo.SearchList_GetFirstMatching<CqmStandard>(cqmStand, cqmCalc.cqmStandardColl.list, CqmStandard.CompareStandard());

                if (cqmStandardMatch != null)
                {
                    StrucDocContent desc = new StrucDocContent();
                    desc.styleCode = "Bold";

                    System.Text.StringBuilder sbSingleStandard = new System.Text.StringBuilder();
                    sbSingleStandard.Append("eCQM Data - Data required by the eCQMs from the measurement period: ");
                    // The matched reporting period must carry both dates, since Value is read
                    // without a check. "dd MMM yyyy" gives, for example, "01 Jan 2016 - 31 Dec
                    // 2016".
                    sbSingleStandard.Append(cqmStandardMatch.reportingPeriod.startDate.Value.ToString("dd MMM yyyy")).Append(" - ").Append(cqmStandardMatch.reportingPeriod.endDate.Value.ToString("dd MMM yyyy"));
                    desc.Text = new string[] { sbSingleStandard.ToString() };
                    items.Add(desc);

                    // These are the first five columns; with the column added below, the header
                    // matches the six cells that each row carries.
                    List<string> theadValueList = new List<string>(new string[] { "Start Date", "End Date", "Data Element", "Value", "Value Set" });

                    if (!cqmCalc.singleStandard.HasValue || !cqmCalc.singleStandard.Value.Equals(EnumTypes_CQM.CqmStandard._2016_CMS_eCQMs))
                        theadValueList.Add("Measure(s)");

                    // The same header object is reused for the second table.
                    StrucDocThead thead = createHTMLTableHeader(theadValueList.ToArray());
                        
                    List<StrucDocTr> rowColl = new List<StrucDocTr>();
                    // The table is built even when no row was added, with an empty row list.
                    generateHtml_addRowData(eCqmDataEntryWrapColl.entryWrapList, ref rowColl);

                    StrucDocTable htmlTable = createHtmlTable(thead, rowColl);
                    items.Add(htmlTable);

                    desc = new StrucDocContent();
                    desc.styleCode = "Bold";

                    sbSingleStandard = new System.Text.StringBuilder();
                    sbSingleStandard.Append("CQM Data - CQM Data (using CQM Value Sets) required for the measurement period: ");
                    sbSingleStandard.Append(cqmStandardMatch.reportingPeriod.startDate.Value.ToString("dd MMM yyyy")).Append(" - ").Append(cqmStandardMatch.reportingPeriod.endDate.Value.ToString("dd MMM yyyy"));
                    desc.Text = new string[] { sbSingleStandard.ToString() };
                    items.Add(desc);

                    // A new list keeps the CQM rows from being appended to the eCQM table.
                    rowColl = new List<StrucDocTr>();
                    generateHtml_addRowData(cqmDataEntryWrapColl.entryWrapList, ref rowColl);

                    htmlTable = createHtmlTable(thead, rowColl);
                    items.Add(htmlTable);
                }
            }
        }
    }
}
