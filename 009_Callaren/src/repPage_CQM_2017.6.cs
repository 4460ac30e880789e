/*
 * Part of the CQM report form: fills the individual-patient result list. The per-portion rows are
 * built on the calling thread, while every touch of the ListView or its items goes through
 * UIHelper.UIThreadInvokeSync. The list is cleared first and then filled with a single AddRange,
 * so the caller sees either an empty list or the full set of rows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.libs;
using normeto.libs.CQM;
using normeto.opti.utilities;

namespace Callaren
{
    public partial class repPage_CQM_2017 : Form
    {
        /// <summary>
        /// One row per portion of the measure (initial population, denominator, numerator, ...)
        /// telling whether the selected patient passed it for the chosen population criteria.
        /// Null arguments only clear the list.
        /// </summary>
        private void resultTpIndividualPatientTpResultLV_reload(ClinicalQualityMeasureSpec_Smallest measureSettings, int? populationSplitIndex)
        {
            // The clear runs before the argument check, so invalid input still leaves an empty
            // list rather than stale rows.
            UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
            {
                this.resultTpIndividualPatientTpResultLV.Items.Clear();
            });
            if (measureSettings == null || measureSettings.dataConditionArr == null || !populationSplitIndex.HasValue)
                return;
            List<ListViewItem> lviList = null;
            foreach (DataCondition_Smallest dataCond in measureSettings.dataConditionArr)
            {
                // Conditions that are not a measure portion produce no row.
                if (dataCond == null || !dataCond.cqmPortionType.HasValue)
                    continue;
                // Passed when the chosen split index is in the condition's passing array: with {0,
                // 2}, index 2 gives Yes and index 1 gives No. A null array always gives No.
                bool passed = dataCond.passingPopulationCriteriaSplitIndexArr != null
                    && Array.IndexOf(dataCond.passingPopulationCriteriaSplitIndexArr, populationSplitIndex.Value) >= 0;
                string[] strArr = new string[2];
                strArr[0] = MeldeVo.GetEnumDescription(dataCond.cqmPortionType.Value);
                strArr[1] = passed ? "Yes" : "No";
                ListViewItem lvi = null;
                // The ListViewItem is created on the UI thread; only the strings are prepared
                // outside it.
                UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
                {
                    lvi = new ListViewItem(strArr);
                    lvi.Tag = dataCond;
                });
                // lviList starts as null and is passed by ref, so this call builds the list on the
                // first row.
                ValneVo.Add(ref lviList, lvi);
            }
            // When no condition qualifies, the list stays empty after the clear.
            if (ValneVo.NotNullOrEmpty(lviList))
            {
                UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
                {
                    this.resultTpIndividualPatientTpResultLV.Items.AddRange(ValneVo.ToArray(lviList));
                });
            }
        }
    }
}
