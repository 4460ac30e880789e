/*
 * Fills a two-column summary list view with clinical quality measure results and prints or
 * previews that list. summaryLV_reload reads calcResult and the demographic checkboxes, builds
 * every row into a local list, and then adds all the rows to the control in one batch. The rows
 * form an indented tree: each standard, its stats, and each measure with its rates. Under each
 * measure come its data conditions for every population-criteria split, each with a total and its
 * stats filtered by the ticked checkboxes. The refresh button calls the rebuild again, and the
 * print button hands summaryLV to a CNIPrinter page handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Printing;

using normeto.libs;
using static normeto.libs.NORMETOAdmin;
using normeto.libs.CQM;
using normeto.opti.utilities;
using Stats = normeto.libs.CQM.Stats;

namespace Callaren
{
    public partial class repPage_CQM_2017 : Form
    {
        /// <summary>
        /// Rebuilds the summary rows from calcResult. The clear runs first, so a null calcResult, a
        /// null StandColl or an empty standard list leaves the view empty. Only the code that
        /// touches controls is marshalled through UIThreadInvokeSync; the rows are built on
        /// whatever thread calls this method.
        /// </summary>
        private void summaryLV_reload()
        {
            UIHelper.UIThreadInvokeSync(this, () =>
            {
                summaryLV.Items.Clear();
            });

            if (calcResult != null && calcResult.StandColl != null && ValneVo.NotNullOrEmpty(calcResult.StandColl.list))
            {
                // Collects the demographic stat types whose checkbox is ticked, reading the
                // checkboxes on the UI thread; an unticked box adds nothing.
                List<EnumTypes_CQM.StatsType> selectedStatTypeList = null;
                UIHelper.UIThreadInvokeSync(this, () =>
                {
                    if (results_summary_sex_cb.Checked) ValneVo.Add(ref selectedStatTypeList, EnumTypes_CQM.StatsType.Gender);
                    if (results_summary_race_cb.Checked) ValneVo.Add(ref selectedStatTypeList, EnumTypes_CQM.StatsType.Race);
                    if (results_summary_ethnicity_cb.Checked) ValneVo.Add(ref selectedStatTypeList, EnumTypes_CQM.StatsType.Ethnicity);
                    if (results_summary_zip_cb.Checked) ValneVo.Add(ref selectedStatTypeList, EnumTypes_CQM.StatsType.ZipCode);
                    if (results_summary_payer_cb.Checked) ValneVo.Add(ref selectedStatTypeList, EnumTypes_CQM.StatsType.Payer);
                });

                List<ListViewItem> lviList = null;
                ListViewItem lvi = null;
                ListViewItem.ListViewSubItem lvsi = null;
                // Each row gets a new two-element array; the second element is left null for
                // header rows that have no value column.
                var content = new string[2];
                foreach (CqmStandard stand in calcResult.StandColl.list)
                {
                    content = new string[2];
                    // Standard header row: the enum description of the standard in bold at indent
                    // level zero.
                    content[0] = MeldeVo.GetEnumDescription(stand.stand.Value);
                    lvi = new ListViewItem(content);
                    // WinForms ignores per-subitem fonts unless UseItemStyleForSubItems is false,
                    // so every row sets it before assigning fonts.
                    lvi.UseItemStyleForSubItems = false;
                    lvsi = lvi.SubItems[0];
                    lvsi.Font = new System.Drawing.Font("Arial", 10, FontStyle.Bold);
                    ValneVo.Add(ref lviList, lvi);

                    #region Standard Stats
                    if (stand.statsColl != null && ValneVo.NotNullOrEmpty(stand.statsColl.list))
                    {
                        foreach (Stats stat in stand.statsColl.list)
                        {
                            content = new string[2];
                            // Indentation is made by repeating four spaces once per tree level;
                            // standard stats sit one level under their standard.
                            content[0] = NORMETOString.repeat("    ", 1) + stat.getStatTypeStr();
                            content[1] = stat.getValueStr();
                            lvi = new ListViewItem(content);
                            // Tag keeps the underlying Stats object on the row alongside its
                            // displayed text.
                            lvi.Tag = stat;
                            lvi.UseItemStyleForSubItems = false;
                            lvsi = lvi.SubItems[0];
                            lvsi.Font = new System.Drawing.Font("Arial", 10, FontStyle.Regular);
                            lvsi = lvi.SubItems[1];
                            lvsi.Font = new System.Drawing.Font("Arial", 10, FontStyle.Regular);
                            ValneVo.Add(ref lviList, lvi);
                        }
                    }
                    #endregion
                    #region Measures
                    if (stand.measureSettingsColl != null && ValneVo.NotNullOrEmpty(stand.measureSettingsColl.list))
                    {
                        foreach (ClinicalQualityMeasureSpec spec in stand.measureSettingsColl.list)
                        {
                            content = new string[2];
                            var sb = new StringBuilder();
                            // Builds the measure label as description, "v", version, ": ", title;
                            // a measure at version 7 reads as "<description>v7: <title>".
                            sb.Append(MeldeVo.GetEnumDescription(spec.measure.Value));
                            sb.Append("v");
                            sb.Append(spec.version.Value.ToString());
                            sb.Append(": ");
                            sb.Append(EnumTypes_CQM.getTitleForMeasure(spec.measure.Value));
                            content[0] = NORMETOString.repeat("    ", 1) + sb.ToString();
                            lvi = new ListViewItem(content);
                            lvi.UseItemStyleForSubItems = false;
                            lvsi = lvi.SubItems[0];
                            lvsi.Font = new System.Drawing.Font("Arial", 10, FontStyle.Bold);
                            ValneVo.Add(ref lviList, lvi);

                            content = new string[2];
                            content[0] = NORMETOString.repeat("    ", 2) + "Performance Rate";
                            // The rate fraction is multiplied by 100 and cast to int, which
                            // truncates rather than rounds: 0.876 becomes 87.6 and shows as "87%".
                            content[1] = ((int)(spec.performanceRate * 100)).ToString() + "%";
                            lvi = new ListViewItem(content);
                            lvi.Tag = spec;
                            lvi.UseItemStyleForSubItems = false;
                            lvsi = lvi.SubItems[0];
                            lvsi.Font = new System.Drawing.Font("Arial", 10, FontStyle.Regular);
                            lvsi = lvi.SubItems[1];
                            lvsi.Font = new System.Drawing.Font("Arial", 10, FontStyle.Regular);
                            ValneVo.Add(ref lviList, lvi);

                            content = new string[2];
                            content[0] = NORMETOString.repeat("    ", 2) + "Reporting Rate";
                            content[1] = ((int)(spec.reportingRate * 100)).ToString() + "%";
                            lvi = new ListViewItem(content);
                            lvi.Tag = spec;
                            lvi.UseItemStyleForSubItems = false;
                            lvsi = lvi.SubItems[0];
                            lvsi.Font = new System.Drawing.Font("Arial", 10, FontStyle.Regular);
                            lvsi = lvi.SubItems[1];
                            lvsi.Font = new System.Drawing.Font("Arial", 10, FontStyle.Regular);
                            ValneVo.Add(ref lviList, lvi);

                            // Population breakdown is only added when the measure has data
                            // conditions; otherwise the measure shows just its two rate rows.
                            if (ValneVo.NotNullOrEmpty(spec.dataConditionList))
                            {
                                // One pass per population-criteria split; a split count of zero
                                // adds nothing for this measure.
                                int splitCount = spec.getPopulationCriteriaSplitCount();
                                for (int i = 0; i < splitCount; i++)
                                {
                                    // The "Population Criteria #n" header, numbered from 1,
                                    // appears only when there is more than one split; with a
                                    // single split the data conditions sit directly under the
                                    // measure.
                                    if (splitCount > 1)
                                    {
                                        content = new string[2];
                                        content[0] = NORMETOString.repeat("    ", 3) + "Population Criteria #" + (i + 1).ToString();
                                        lvi = new ListViewItem(content);
                                        lvi.UseItemStyleForSubItems = false;
                                        lvsi = lvi.SubItems[0];
                                        lvsi.Font = new System.Drawing.Font("Arial", 10, FontStyle.Bold);
                                        ValneVo.Add(ref lviList, lvi);
                                    }
                                    foreach (DataCondition dataCond in spec.dataConditionList)
                                    {
                                        // Probe object carrying only the split index, used as the
                                        // search key against the condition's split-sorted stats
                                        // list with the split-index comparer.
                                        var splitIndexMatchStats = new StatsCollection();
                                        splitIndexMatchStats.splitIndex = i;
                                        StatsCollection dataCond_split_stats = ValneVo.SearchList_GetFirstMatching(splitIndexMatchStats, dataCond.statsCollSplitIndexSortedList, StatsCollection.CompareSplitIndex());
                                        if (dataCond_split_stats == null)
                                        {
                                            continue;//dont throw exception, its valid for 1 of the stats to have no split index, wouldnt be found in the SearchList_GetFirstMatching. ie in a study with multiple reports, an earlier report might be using newly added stats for a newer report. 
                                        }
                                        content = new string[2];
                                        // Indent shifts one level deeper when split headers exist:
                                        // with two splits the condition sits at level 4 (16
                                        // spaces) and its total and stats at level 5; with one
                                        // split they sit at levels 3 and 4.
                                        content[0] = NORMETOString.repeat("    ", 3 + (splitCount > 1 ? 1 : 0)) + MeldeVo.GetEnumDescription(dataCond.cqmPortionType.Value);
                                        lvi = new ListViewItem(content);
                                        lvi.UseItemStyleForSubItems = false;
                                        lvsi = lvi.SubItems[0];
                                        lvsi.Font = new System.Drawing.Font("Arial", 10, FontStyle.Bold);
                                        ValneVo.Add(ref lviList, lvi);

                                        #region Data Conditions
                                        content = new string[2];
                                        content[0] = NORMETOString.repeat("    ", 4 + (splitCount > 1 ? 1 : 0)) + "Total";
                                        // Total shows the population count of this condition for
                                        // the current split, and the row's Tag holds that split's
                                        // StatsCollection.
                                        content[1] = dataCond_split_stats.populationCount.ToString();
                                        lvi = new ListViewItem(content);
                                        lvi.Tag = dataCond_split_stats;
                                        lvi.UseItemStyleForSubItems = false;
                                        lvsi = lvi.SubItems[0];
                                        lvsi.Font = new System.Drawing.Font("Arial", 10, FontStyle.Regular);
                                        lvsi = lvi.SubItems[1];
                                        lvsi.Font = new System.Drawing.Font("Arial", 10, FontStyle.Regular);
                                        ValneVo.Add(ref lviList, lvi);

                                        if (ValneVo.NotNullOrEmpty(dataCond_split_stats.list))
                                        {
                                            foreach (Stats stat in dataCond_split_stats.list)
                                            {
                                                // Skips stats with a population count below 1. It
                                                // also skips stat types listed in
                                                // selectableStatTypArr whose checkbox was not
                                                // ticked. Types outside selectableStatTypArr are not
                                                // filtered by the checkboxes at all.
                                                if (stat.populationCount < 1 || (this.selectableStatTypArr.Contains(stat.statsType) && !ValneVo.Contains(selectedStatTypeList, stat.statsType)))
                                                {
                                                    continue;
                                                }
                                                content = new string[2];
                                                content[0] = NORMETOString.repeat("    ", 4 + (splitCount > 1 ? 1 : 0)) + stat.getStatTypeStr();
                                                content[1] = stat.getValueStr();
                                                lvi = new ListViewItem(content);
                                                lvi.Tag = stat;
                                                lvi.UseItemStyleForSubItems = false;
                                                lvsi = lvi.SubItems[0];
                                                lvsi.Font = new System.Drawing.Font("Arial", 10, FontStyle.Regular);
                                                lvsi = lvi.SubItems[1];
                                                lvsi.Font = new System.Drawing.Font("Arial", 10, FontStyle.Regular);
                                                ValneVo.Add(ref lviList, lvi);
                                            }
                                        }
                                        #endregion
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }

                // All rows are added in one AddRange call on the UI thread, then the columns are
                // resized to fit the new content.
                if (ValneVo.NotNullOrEmpty(lviList))
                {
                    UIHelper.UIThreadInvokeSync(this, () =>
                    {
                        summaryLV.Items.AddRange(ValneVo.ToArray<ListViewItem>(lviList));
                        NORMETOListView.resizeColumns(summaryLV);
                    });
                }
            }
        }

        /// <summary>
        /// Rebuilds the summary with the current checkbox states, so ticking or unticking a
        /// demographic box has no effect until this button is pressed.
        /// </summary>
        private void results_summary_refresh_btn_Click(object sender, EventArgs e)
        {
            summaryLV_reload();
        }

        private void printReportBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // Resets the form's scroll position to the origin before the print job is set up.
                this.AutoScrollPosition = new Point(0, 0);
                CNIPrinter printer;
                System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
                pd.DocumentName = "GarteLix - Clinical Quality Measure Report";
                // Printer output scale is passed as .85f alongside the location's company logo and
                // invoice view.
                printer = new CNIPrinter(null, Admin.getCompLogo(Admin.locid), .85f, Admin.getInvoiceView(Admin.locid), false);// Gets the seetings from the invoice settings in admin "
                // summaryLV is the only control queued on the printer here, so the printout
                // contains just the summary list.
                printer.ct.Add(summaryLV);
                // Page rendering is delegated to the printer's PrintPage handler for each page the
                // document requests.
                pd.PrintPage += new PrintPageEventHandler(printer.print_PrintPage);

                PrintPreviewDialog dlg = new PrintPreviewDialog();
                dlg.Document = pd;
                dlg.FormBorderStyle = FormBorderStyle.Fixed3D;
                dlg.SetBounds(20, 20, this.Width, this.Height);

                // When no saved printer settings are returned, neither the preview nor the print
                // runs and no message is shown.
                PrinterSettings ps = Admin.getPrinterSettings();
                if (ps != null)
                {
                    pd.PrinterSettings = ps;
                    pd.DefaultPageSettings = ps.DefaultPageSettings;

                    // The admin print-preview setting chooses between showing the preview dialog
                    // and sending the document straight to the printer.
                    if (Admin.getPrintPreview())
                    {
                        dlg.ShowDialog();
                    }
                    else
                    {
                        pd.Print();
                    }
                }
            }
            catch (InvalidPrinterException)
            {
                // An invalid printer selection is reported to the user through the shared message
                // box, and the handler returns without printing.
                Utilities.showInvalidPrinterMessageBox();
                return;
            }
            catch (Exception)
            {

            }
        }
    }
}
