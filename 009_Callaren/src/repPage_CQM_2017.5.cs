/*
 * Finishes a CQM calculation run and fills the summary list view with per-measure results.
 * calc_complete reads the cancel and error flags from the finished task data. Then, on the UI
 * thread, it re-enables the form's controls, removes the loading control, and either opens the
 * result tabs or shows the error message. load_summaryTpSummaryLV builds one top row per measure,
 * plus one row for each breakdown ticked in the summary check boxes. It then adds all of them to
 * summaryLV in a single synchronous UI-thread call.
 */
using normeto.libs;
using normeto.libs.CQM;
using normeto.opti.utilities;
using VelteRix;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Stats = normeto.libs.CQM.Stats;

namespace Callaren
{
    public partial class repPage_CQM_2017 : Form
    {
        //* INTERNAL DATA

        public static EnumTypes_CQM.CqmVersion forcedCqmVersion = default(EnumTypes_CQM.CqmVersion);

        /// <summary>
        /// Control types that NORMETOControl.enable toggles for this form; calc_complete turns them
        /// back on once the run ends.
        /// </summary>
        private static List<Type> ctrlTypeList = new List<Type>() {
            typeof(TabControl), typeof(ComboBox), typeof(ListView), typeof(TextBox), typeof(Button), typeof(CheckBox), typeof(RadioButton), typeof(DateTimePicker)};

        //* METHODS

        private void calc_complete(NORMETOTaskData data)
        {
            // Direct cast, so any other NORMETOTaskData subtype throws here; the three flags are
            // read before the UI-thread call uses them.
            Calculator_Task.TaskData procWrap = (Calculator_Task.TaskData)data;
            bool cancelled = procWrap.threadWrap.cancelled();
            bool cancelledByUser = procWrap.threadWrap.cancelledByUser();
            bool error = procWrap.errorTracker.ContainsFatalError;
            UIHelper.UIThreadInvokeSync(this, () =>
            {
                NORMETOControl.enable(true, null, ctrlTypeList, this);
                Controls.Remove(loadingProgressCtrl);
                loadingProgressCtrl.Dispose();

                // Result tabs open only on a clean finish. An error shows a message only when the
                // user did not cancel, and any other cancel shows nothing.
                if (!cancelled && !cancelledByUser && !error)
                {
                    tc.SelectedTab = resultTP;
                    resultTC.SelectedTab = allPatientsTP;
                }

                else if (cancelledByUser == false && error == true)
                {
                    CustomMessageBox.ShowBox("Error", procWrap.errorTracker.ErrorMsg);
                }
            });
        }

        private void load_summaryTpSummaryLV(List<CqmCalculator> cqlCalculatorList)
        {
            //* Do not run or proceed if there are no results.

            if (cqlCalculatorList == null || cqlCalculatorList.Count <= 0)
            {
                // With no calculators the list view is just cleared and the method stops before
                // building any rows.
                UIHelper.UIThreadInvokeSync(this, () => { summaryLV.Items.Clear(); });
                return;
            }

            //* statTypeList.
            List<EnumTypes_CQM.StatsType> selectedStatTypeList = null;

            // Each ticked box adds one breakdown type in this fixed order; if none is ticked the
            // list stays null and only measure rows are built.
            if (results_summary_sex_cb.Checked)
                ValneVo.Add(ref selectedStatTypeList, EnumTypes_CQM.StatsType.Gender);
            if (results_summary_race_cb.Checked)
                ValneVo.Add(ref selectedStatTypeList, EnumTypes_CQM.StatsType.Race);
            if (results_summary_ethnicity_cb.Checked)
                ValneVo.Add(ref selectedStatTypeList, EnumTypes_CQM.StatsType.Ethnicity);
            if (results_summary_zip_cb.Checked)
                ValneVo.Add(ref selectedStatTypeList, EnumTypes_CQM.StatsType.ZipCode);
            if (results_summary_payer_cb.Checked)
                ValneVo.Add(ref selectedStatTypeList, EnumTypes_CQM.StatsType.Payer);

            //* Add LVIs
            List<ListViewItem> lviList = null;

            // Calculators without a ClinicalQualityMeasureSpec are ignored; if none has one, the
            // row-building loop is skipped and lviList stays null.
            int measureCount = 0;
            foreach (CqmCalculator cqlCalc in cqlCalculatorList)
                if (cqlCalc.ClinicalQualityMeasureSpec != null)
                    ++measureCount;

            if (measureCount > 0)
            {
                foreach (CqmCalculator cqlCalc in cqlCalculatorList)
                {
                    if (cqlCalc.ClinicalQualityMeasureSpec == null)
                        continue;

                    // Columns are version_measureId, "ALL", "N/A", a star under each of
                    // denominator, numerator and exclusion that is at least as large as the other
                    // two, then average performance. Ties star several columns, e.g. denominator
                    // 10, numerator 10, exclusion 2 stars both denominator and numerator.
                    string[] strArr = new string[] {
                        cqlCalc.ClinicalQualityMeasureSpec.version + "_" + cqlCalc.ClinicalQualityMeasureSpec.measureIdStr,
                        "ALL",
                        "N/A",
                        cqlCalc.Stats.Denominator >= cqlCalc.Stats.Numerator && cqlCalc.Stats.Denominator >= cqlCalc.Stats.Exclusion ? "*" : "",
                        cqlCalc.Stats.Numerator >= cqlCalc.Stats.Denominator && cqlCalc.Stats.Numerator >= cqlCalc.Stats.Exclusion ? "*" : "",
                        cqlCalc.Stats.Exclusion >= cqlCalc.Stats.Denominator && cqlCalc.Stats.Exclusion >= cqlCalc.Stats.Numerator ? "*" : "",
                        cqlCalc.Stats.AveragePerformance.ToString() + "%" };

                    ListViewItem lvi = new ListViewItem(strArr);
                    // Measure rows carry the spec as Tag while breakdown rows carry a
                    // DataSummaryRow, so the Tag type tells the two kinds apart.
                    lvi.Tag = cqlCalc.ClinicalQualityMeasureSpec;
                    ValneVo.Add(ref lviList, lvi);

                    if (selectedStatTypeList != null)
                        foreach (EnumTypes_CQM.StatsType statsType in selectedStatTypeList)
                        {
                            foreach (KeyValuePair<CqmComponent, Stats> kvp in cqlCalc.Stats.mapCqmCriteria_singleCollStats_dict(statsType))
                            {
                                CqmComponent key = kvp.Key;
                                // Only components of type ALL_PARENT or ALL_COMBINED produce
                                // breakdown rows; every other component is skipped.
                                if (key.ComponentType != EnumTypes_CQM.PortionType.ALL_PARENT && key.ComponentType != EnumTypes_CQM.PortionType.ALL_COMBINED)
                                    continue;

                                Stats stats = kvp.Value;

                                // Breakdown rows leave the measure ID and star columns blank and
                                // show the breakdown type's description, the subcategory name and
                                // that subgroup's average performance.
                                string[] strArrTemp = new string[] {
                                    "", // Measure ID.
                                    MeldeVo.GetEnumDescription(statsType),
                                    stats.subCatName_stat.Description,
                                    "",
                                    "",
                                    "",
                                    stats.AveragePerformance.ToString() + "%" };

                                ListViewItem lviTemp = new ListViewItem(strArrTemp);
                                lviTemp.Tag = new DataSummaryRow(cqlCalc, stats.subCatName_stat, statsType);
                                ValneVo.Add(ref lviList, lviTemp);
                            }
                        }
                }
            }

            //* Add Rows to LV.
            UIHelper.UIThreadInvokeSync(this, () =>
            {
                // All rows go in through one AddRange, after which the columns are resized to fit
                // the new content.
                summaryLV.Items.AddRange(ValneVo.ToArray(lviList));
                NORMETOListView.resizeColumns(summaryLV);
            });
        }
    }
}
