/*
 * Drives the all-patients results tab of a clinical quality measure report form. A portion combo
 * and a population combo together pick one stats collection, and that collection fills the results
 * list view. Each combo reload detaches the combo's change handler, rebinds its data source, and
 * calls the handler once directly before reattaching it. Double-clicking a list row opens a
 * patient list for the account ids stored on that row's tag. Two export buttons check the stored
 * calculation result and ask for a folder, then disable the form behind a loading control and hand
 * the work to a task whose completion callback restores the form.
 */
using System;
using System.Collections.Generic;
using DORSAREN;
using normeto.libs;
using System.Data;
using System.Windows.Forms;
using System.IO;
using normeto.opti.utilities;
using VelteRix;
using normeto.opti.printing;
using NORMETO.VSP;
using System.Text;
using static normeto.libs.CQM.Calculator_Task;
using normeto.libs.CQM;
using static normeto.libs.CQM.EnumTypes_CQM;
using normeto.opti.allscript;
using Ionic.Zip;
using Stats = normeto.libs.CQM.Stats;

namespace Callaren
{
	public partial class repPage_CQM_2017 : Form
	{
		/// <summary>
		/// Rebuilds the portion combo from the measure's data conditions. With null settings, or
		/// with no condition left after filtering, the handler is reattached and the combo is left
		/// unbound with SelectedIndex -1.
		/// </summary>
		private void resultTpAllPatientsTpPortionCmbBx_reload(ClinicalQualityMeasureSpec measureSettings)
		{
			DataTable dt;
			UIHelper.UIThreadInvokeSync(this, delegate {
				// Detaching first keeps the DataSource reset and the later rebind from firing the
				// handler part-way through the rebuild.
				resultTpAllPatientsTpPortionCmbBx.SelectedIndexChanged -= resultTpAllPatientsTpPortionCmbBx_SelectedIndexChanged;
				resultTpAllPatientsTpPortionCmbBx.DataSource = null;
			});
			if (measureSettings == null)
			{
				UIHelper.UIThreadInvokeSync(this, delegate {
					resultTpAllPatientsTpPortionCmbBx.SelectedIndexChanged += resultTpAllPatientsTpPortionCmbBx_SelectedIndexChanged;
					resultTpAllPatientsTpPortionCmbBx.SelectedIndex = -1;
				});
			}
			else
			{
				List<DataCondition> dataCondList = ValneVo.getNewList(measureSettings.dataConditionList);
				// Walks from the end so that RemoveAt never shifts an entry that has not been
				// visited yet.
				for (int i = dataCondList.Count - 1; i >= 0; i--)
				{
					DataCondition dataCond = dataCondList[i];
					// Keeps only conditions whose portion type is one of the six population
					// portions listed here. Conditions with a null portion type or any other
					// portion are removed.
					if (dataCond.cqmPortionType != null 
						&& (dataCond.cqmPortionType.Value.Equals(MeasurePortion.InitialPopulation) 
						|| dataCond.cqmPortionType.Value.Equals(MeasurePortion.Denominator) 
						|| dataCond.cqmPortionType.Value.Equals(MeasurePortion.Numerator) 
						|| dataCond.cqmPortionType.Value.Equals(MeasurePortion.DenominatorExclusion) 
						|| dataCond.cqmPortionType.Value.Equals(MeasurePortion.NumeratorExclusion)
						|| dataCond.cqmPortionType.Value.Equals(MeasurePortion.DenominatorException))) {
						// ok
					}
					else
					{
						ValneVo.RemoveAt(dataCondList, i);
					}
				}
				dt = DataCondition.getDT(dataCondList, false, null);
				if (!EvvoNixTable.NotNullOrEmpty(dt))
				{
					UIHelper.UIThreadInvokeSync(this, delegate {
						resultTpAllPatientsTpPortionCmbBx.SelectedIndexChanged += resultTpAllPatientsTpPortionCmbBx_SelectedIndexChanged;
						resultTpAllPatientsTpPortionCmbBx.SelectedIndex = -1;
					});
				}
				else
				{
					UIHelper.UIThreadInvokeSync(this, delegate {
						// Each item is a DataRowView. The handler reads the condition object back
						// from the row's "DataCondition" column, and MeasurePortionStr is what the
						// user sees.
						resultTpAllPatientsTpPortionCmbBx.DataSource = dt;
						resultTpAllPatientsTpPortionCmbBx.ValueMember = "DataCondition";
						resultTpAllPatientsTpPortionCmbBx.DisplayMember = "MeasurePortionStr";
						if (resultTpAllPatientsTpPortionCmbBx.Items.Count > 0)
							resultTpAllPatientsTpPortionCmbBx.SelectedIndex = 0;
						// Called by hand because the handler is detached at this point. It also
						// needs a selection in the population combo, so until that combo is loaded
						// it only clears the list view.
						resultTpAllPatientsTpPortionCmbBx_SelectedIndexChanged(null, null);
						resultTpAllPatientsTpPortionCmbBx.SelectedIndexChanged += resultTpAllPatientsTpPortionCmbBx_SelectedIndexChanged;
					});
				}
			}
		}

		/// <summary>
		/// Requires both combos to hold a DataRowView with a row. Otherwise the list view is
		/// cleared. The selections are read inside UI-thread calls, and the reload itself runs
		/// after those calls return.
		/// </summary>
		private void resultTpAllPatientsTpPortionCmbBx_SelectedIndexChanged(object sender, EventArgs e)
		{
			bool success = false;

			UIHelper.UIThreadInvokeSync(this, delegate {
				success = resultTpAllPatientsTpPortionCmbBx.SelectedItem != null 
					&& resultTpAllPatientsTpPortionCmbBx.SelectedItem is DataRowView 
					&& ((DataRowView)resultTpAllPatientsTpPortionCmbBx.SelectedItem).Row != null
					&& resultTpAllPatientsTpPopulationCmbBx.SelectedItem != null 
					&& resultTpAllPatientsTpPopulationCmbBx.SelectedItem is DataRowView 
					&& ((DataRowView)resultTpAllPatientsTpPopulationCmbBx.SelectedItem).Row != null;
			});

			if (!success)
			{
				resultTpAllPatientsTpPortionResultLV_reload(null, null);
			}
			else
			{

				DataRow dr = null, dr2 = null;
				UIHelper.UIThreadInvokeSync(this, delegate {
					dr = ((DataRowView)resultTpAllPatientsTpPortionCmbBx.SelectedItem).Row;
					dr2 = ((DataRowView)resultTpAllPatientsTpPopulationCmbBx.SelectedItem).Row;
				});
				DataCondition dataCond = dr.getValueForColumn<DataCondition>("DataCondition");
				// The split index comes from the population row, while the condition comes from
				// the portion row. Both are passed on together.
				int populationSplitIndex = dr2.getValueForColumn<int>("PopulationSplitIndex");
				if (dataCond == null)
				{
					resultTpAllPatientsTpPortionResultLV_reload(null, null);
				}
				else
				{
					resultTpAllPatientsTpPortionResultLV_reload(dataCond, populationSplitIndex);
				}				
			}
		}

		/// <summary>
		/// Mirrors the portion reload for the population combo, using the table built by
		/// getPopulationDT, with "Description" as the text shown.
		/// </summary>
		private void resultTpAllPatientsTpPopulationCmbBx_reload(ClinicalQualityMeasureSpec measureSettings)
		{
			DataTable dt;
			UIHelper.UIThreadInvokeSync(this, delegate {
				resultTpAllPatientsTpPopulationCmbBx.SelectedIndexChanged -= resultTpAllPatientsTpPopulationCmbBx_SelectedIndexChanged;
				resultTpAllPatientsTpPopulationCmbBx.DataSource = null;
			});
			if (measureSettings == null)
			{
				UIHelper.UIThreadInvokeSync(this, delegate {
					resultTpAllPatientsTpPopulationCmbBx.SelectedIndexChanged += resultTpAllPatientsTpPopulationCmbBx_SelectedIndexChanged;
					resultTpAllPatientsTpPopulationCmbBx.SelectedIndex = -1;
				});
			}
			else
			{
				dt = ClinicalQualityMeasureSpec.getPopulationDT(measureSettings);
				if (!EvvoNixTable.NotNullOrEmpty(dt))
				{
					UIHelper.UIThreadInvokeSync(this, delegate {
						resultTpAllPatientsTpPopulationCmbBx.SelectedIndexChanged += resultTpAllPatientsTpPopulationCmbBx_SelectedIndexChanged;
						resultTpAllPatientsTpPopulationCmbBx.SelectedIndex = -1;
					});
				}
				else
				{
					UIHelper.UIThreadInvokeSync(this, delegate {
						resultTpAllPatientsTpPopulationCmbBx.DataSource = dt;
						resultTpAllPatientsTpPopulationCmbBx.ValueMember = "MeasureSettings";
						resultTpAllPatientsTpPopulationCmbBx.DisplayMember = "Description";
						if (resultTpAllPatientsTpPopulationCmbBx.Items.Count > 0)
							resultTpAllPatientsTpPopulationCmbBx.SelectedIndex = 0;
						// Same direct call as in the portion reload, made while the handler is
						// detached, so the list view is refreshed once per rebuild.
						resultTpAllPatientsTpPopulationCmbBx_SelectedIndexChanged(null, null);
						resultTpAllPatientsTpPopulationCmbBx.SelectedIndexChanged += resultTpAllPatientsTpPopulationCmbBx_SelectedIndexChanged;
					});
				}
			}
		}

		/// <summary>
		/// Same body as the portion handler, so a change in either combo recomputes the list from
		/// both current selections.
		/// </summary>
		private void resultTpAllPatientsTpPopulationCmbBx_SelectedIndexChanged(object sender, EventArgs e)
		{
			bool success = false;

			UIHelper.UIThreadInvokeSync(this, delegate {
				success = resultTpAllPatientsTpPortionCmbBx.SelectedItem != null
					&& resultTpAllPatientsTpPortionCmbBx.SelectedItem is DataRowView
					&& ((DataRowView)resultTpAllPatientsTpPortionCmbBx.SelectedItem).Row != null
					&& resultTpAllPatientsTpPopulationCmbBx.SelectedItem != null
					&& resultTpAllPatientsTpPopulationCmbBx.SelectedItem is DataRowView
					&& ((DataRowView)resultTpAllPatientsTpPopulationCmbBx.SelectedItem).Row != null;
			});

			if (!success)
			{
				resultTpAllPatientsTpPortionResultLV_reload(null, null);
			}
			else
			{

				DataRow dr = null, dr2 = null;
				UIHelper.UIThreadInvokeSync(this, delegate {
					dr = ((DataRowView)resultTpAllPatientsTpPortionCmbBx.SelectedItem).Row;
					dr2 = ((DataRowView)resultTpAllPatientsTpPopulationCmbBx.SelectedItem).Row;
				});
				DataCondition dataCond = dr.getValueForColumn<DataCondition>("DataCondition");
				int populationSplitIndex = dr2.getValueForColumn<int>("PopulationSplitIndex");
				if (dataCond == null)
				{
					resultTpAllPatientsTpPortionResultLV_reload(null, null);
				}
				else
				{
					resultTpAllPatientsTpPortionResultLV_reload(dataCond, populationSplitIndex);
				}
			}
		}

		/// <summary>
		/// Always clears the list first. Nothing is added when the condition is null, its sorted
		/// stats list is null or empty, the split index is null, or no collection matches.
		/// </summary>
		private void resultTpAllPatientsTpPortionResultLV_reload(DataCondition portionDataCond, int? populationSplitIndex)
		{
			UIHelper.UIThreadInvokeSync(this, delegate {
				resultTpAllPatientsTpPortionResultLV.Items.Clear();
			});

			if (portionDataCond == null || !ValneVo.NotNullOrEmpty(portionDataCond.statsCollSplitIndexSortedList) || populationSplitIndex == null)
				return;

			StatsCollection statsCollSearchObj = new StatsCollection();
			statsCollSearchObj.splitIndex = populationSplitIndex;
			// The search object carries only splitIndex and is compared with CompareSplitIndex.
			// For example, split index 1 returns the first collection in the sorted list whose
			// splitIndex is 1.
			StatsCollection statsCollMatching = ValneVo.SearchList_GetFirstMatching(statsCollSearchObj, portionDataCond.statsCollSplitIndexSortedList, StatsCollection.CompareSplitIndex());
			if (statsCollMatching == null)
				return;

			List<ListViewItem> lviList = null;
			ListViewItem lvi;
			string[] strArr;
			
			// The first row is "Total" with the population count. Its tag is the whole collection,
			// so double-clicking it lists the collection's account ids.
			strArr = new string[] { "Total", statsCollMatching.populationCount.ToString() };
			lvi = null;
			UIHelper.UIThreadInvokeSync(this, delegate {
				// Items are built inside the UI-thread call and then collected outside it.
				lvi = new ListViewItem(strArr);
				lvi.Tag = statsCollMatching;
			});
			ValneVo.Add(ref lviList, lvi);

			if (ValneVo.NotNullOrEmpty(statsCollMatching.list)) {
				foreach (Stats os in statsCollMatching.list) {
					// One row per Stats entry, showing its type string and value string, tagged
					// with that Stats so a double-click can reach its account ids.
					strArr = new string[] { os.getStatTypeStr(), os.getValueStr() };
					lvi = null;
					UIHelper.UIThreadInvokeSync(this, delegate {
						lvi = new ListViewItem(strArr);
						lvi.Tag = os;
					});
					ValneVo.Add(ref lviList, lvi);
				}
			}

			if (ValneVo.NotNullOrEmpty(lviList)) {
				UIHelper.UIThreadInvokeSync(this, delegate {
					// All rows are added in a single AddRange, after every item has been built.
					resultTpAllPatientsTpPortionResultLV.Items.AddRange(ValneVo.ToArray(lviList));
				});
			}
		}

		/// <summary>
		/// Does nothing unless a calculation result with a non-empty patient list exists and the
		/// first selected item's tag is a StatsCollection or a Stats.
		/// </summary>
		private void resultTpAllPatientsTpPortionResultLV_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (calcResult == null || !ValneVo.NotNullOrEmpty(calcResult.PatientResultAcctidSortedList)
				|| resultTpAllPatientsTpPortionResultLV.SelectedItems == null
				|| resultTpAllPatientsTpPortionResultLV.SelectedItems.Count < 1
				|| resultTpAllPatientsTpPortionResultLV.SelectedItems[0].Tag == null
				|| (resultTpAllPatientsTpPortionResultLV.SelectedItems[0].Tag is StatsCollection == false
					&& resultTpAllPatientsTpPortionResultLV.SelectedItems[0].Tag is Stats == false))
				return;

			List<int> acctidList = null;
			if (resultTpAllPatientsTpPortionResultLV.SelectedItems[0].Tag is StatsCollection) {
				StatsCollection os = (StatsCollection)resultTpAllPatientsTpPortionResultLV.SelectedItems[0].Tag;
				acctidList = os.acctidList;
			}
			else if (resultTpAllPatientsTpPortionResultLV.SelectedItems[0].Tag is Stats) {
				Stats os = (Stats)resultTpAllPatientsTpPortionResultLV.SelectedItems[0].Tag;
				acctidList = os.acctidList;
			}

			// Opens a non-modal window with the selected row's account ids and the full sorted
			// patient results list. A null acctidList is passed through as it is.
			repPage_CQM_2017_patList form = new repPage_CQM_2017_patList(acctidList, calcResult.PatientResultAcctidSortedList);
			form.Show();
		}

		/// <summary>
		/// Exports a QRDA Cat 3 file built from the current calculation result into a folder the
		/// user picks.
		/// </summary>
		private void resultTpAllPatientsTpExportQrdaCat3Btn_Click(object sender, EventArgs e)
		{
			NORMETOErrorTracker errTrkr = new NORMETOErrorTracker();
			// A missing standard, version, result or measure list is a fatal error. The user sees
			// the message and no dialog or task follows.
			if (!cqmStandard.HasValue || !cqmVersion.HasValue || calcResult == null || calcResult.MeasureSettingsColl == null || !ValneVo.NotNullOrEmpty(calcResult.MeasureSettingsColl.list))
				errTrkr.addStr("Calculated result is missing or empty", true);
			if (errTrkr.ContainsFatalError) {
				CustomMessageBox.ShowBox("Error", errTrkr.ErrorMsg);
				return;
			}

			// Verify we're really OK to generate the QRDA Cat 3, in the case where MIPS is selected and
			// at least one measure that Crystal isn't ONC Certified to submit for has been selected
			ClinicalQualityMeasureMips.SubmissionType submType = ClinicalQualityMeasureMips.SubmissionType.None;
			// A null submission type counts as None, and None skips the certification check below.
			if (doctorTpGetSelectedMipsSubmissionType() != null)
				submType = doctorTpGetSelectedMipsSubmissionType().Value;
			if (calcResult != null && calcResult.MeasureSettingsColl != null && ValneVo.NotNullOrEmpty(calcResult.MeasureSettingsColl.list) && submType != ClinicalQualityMeasureMips.SubmissionType.None) {
				List<ClinicalQualityMeasureSpec> notOncCertList = null;
				foreach (ClinicalQualityMeasureSpec settings in calcResult.MeasureSettingsColl.list)
					if (!settings.ONC_Certified)
						ValneVo.Add(ref notOncCertList, settings);
				// Each flagged measure is listed as its measure description, then "v" and the
				// version, then " - " and the title. For example, version 6 gives the description
				// followed by "v6 - " and the title.
				if (ValneVo.NotNullOrEmpty(notOncCertList)) {
					StringBuilder sb = new StringBuilder("You're indicating that you're attesting for MIPS, ");
					sb.Append("and you've selected measures that GarteLix is not ONC certified for.");
					sb.Append(Environment.NewLine).Append(Environment.NewLine);
					sb.Append("Please go back and deselect any measures that Crystal is not ONC certified for, ");
					sb.Append("and re-run the report, ");
					sb.Append("if you're generating a QRDA Cat 3 to submit for MIPS Attestation.");
					sb.Append(Environment.NewLine).Append(Environment.NewLine);
					sb.Append("GarteLix is not ONC Certified for the following selected measures:");
					sb.Append(Environment.NewLine);
					foreach (ClinicalQualityMeasureSpec settings in notOncCertList)
						sb.Append(Environment.NewLine).Append(settings.measure.Value.GetEnumDescription()).Append("v").Append(settings.version.Value.ToString()).Append(" - ").Append(settings.title);
					// Returns without exporting when the message box returns 1. Any other result
					// goes on to the folder prompt.
					if (CustomMessageBox.ShowBox("Warning", sb.ToString(), new string[] { "Cancel", "Continue" }, 1) == 1)
						return;
				}
			}

			string folderPath = null;
			using (FolderBrowserDialog fd = new FolderBrowserDialog()) {
				// Cancelling the dialog, or picking a blank path, leaves folderPath null, and the
				// method returns without any message.
				DialogResult res = fd.ShowDialog();
				if (res == DialogResult.OK && !string.IsNullOrWhiteSpace(fd.SelectedPath))
					folderPath = fd.SelectedPath;
			}
			if (string.IsNullOrEmpty(folderPath))
				return;

			// CHECK that the directory exists
			bool folderExists = false;
			// folderExists is set by this constructor. A false value adds a fatal error, which is
			// shown before anything is disabled.
			RennoZa.File folder = new RennoZa.File(folderPath, true, true, true, false, ref errTrkr, out folderExists, false);
			if (!folderExists)
				NORMETOErrorTracker.addStr(ref errTrkr, "Failed to find directory at " + folderPath, true);
			if (errTrkr.ContainsFatalError) {
				CustomMessageBox.ShowBox("Error", errTrkr.ErrorMsg);
				return;
			}

			// Disables the form's controls and lays a full-size loading control over them. Both
			// stay in place until the completion callback removes them.
			normeto.libs.NORMETOControl.enable(false, null, ctrlTypeList, this);
			loadingProgressCtrl = new LoadingProgressCtrl();
			loadingProgressCtrl.Dock = DockStyle.Fill;
			Controls.Add(loadingProgressCtrl);
			loadingProgressCtrl.BringToFront();

			// Builds the list of demographic stat types from the checkboxes. If none is checked,
			// the list stays null and is passed as null.
			List<StatsType> demogStatsTypes = null;
			if (results_allPat_includeDemogStatsSexCB.Checked)
				ValneVo.Add(ref demogStatsTypes, StatsType.Gender);
			if (results_allPat_includeDemogStatsRaceCB.Checked)
				ValneVo.Add(ref demogStatsTypes, StatsType.Race);
			if (results_allPat_includeDemogStatsEthnicityCB.Checked)
				ValneVo.Add(ref demogStatsTypes, StatsType.Ethnicity);
			if (results_allPat_includeDemogStatsZipCB.Checked)
				ValneVo.Add(ref demogStatsTypes, StatsType.ZipCode);
			if (results_allPat_includeDemogStatsPayerCB.Checked)
				ValneVo.Add(ref demogStatsTypes, StatsType.Payer);

			// Bundles the worker and completion delegates, the report settings, the output folder
			// and the loading control, and names generateQrdaCat3Ccd_complete as the callback that
			// restores the form.
			TaskData procWrap = new TaskData(
				Calculator_Task.generateQrdaCat3Ccd
				, Calculator_Task.completed
				, TaskType.GenerateQrdaCat3Ccd
				, cqmStandard.Value, cqmVersion.Value
				, doctorTpNpiTB.Text, doctorTpTinTB.Text, doctorTpGetSelectedMipsSubmissionType()
				, demogStatsTypes, setMainDocEmp
				, calcResult, folder, true
				, new List<object>(new object[] { loadingProgressCtrl })
				, new TaskData.TaskComplete(generateQrdaCat3Ccd_complete)
			);
			Proc.runTask(procWrap);
		}

		/// <summary>
		/// Re-enables the controls, removes and disposes the loading control, and shows the error
		/// text only when the task ended with a fatal error. A null task wrapper throws before any
		/// of this, so the form stays disabled.
		/// </summary>
		private void generateQrdaCat3Ccd_complete(TaskData procWrap)
		{
			if (procWrap == null) throw new Exception();
			if (procWrap.errorTracker != null && procWrap.errorTracker.ContainsFatalError) {
				UIHelper.UIThreadInvokeSync(this, delegate {
					normeto.libs.NORMETOControl.enable(true, null, ctrlTypeList, this);
					Controls.Remove(loadingProgressCtrl);
					BasicUtilities.Dispose(loadingProgressCtrl);
					CustomMessageBox.ShowBox("Error", procWrap.errorTracker.ErrorMsg);
				});
			}
			else
			{
				UIHelper.UIThreadInvokeSync(this, delegate {
					normeto.libs.NORMETOControl.enable(true, null, ctrlTypeList, this);
					Controls.Remove(loadingProgressCtrl);
					BasicUtilities.Dispose(loadingProgressCtrl);
				});
			}
		}

		/// <summary>
		/// Exports QRDA Cat 1 files for every patient in the calculation result into a folder the
		/// user picks.
		/// </summary>
		private void resultTpAllPatientsTpExportQrdaCat1Btn_Click(object sender, EventArgs e)
		{
			NORMETOErrorTracker errTrkr = new NORMETOErrorTracker();
			// The else-if means at most one error is reported. An empty patient list is checked
			// only when the result itself is present.
			if (!cqmStandard.HasValue || !cqmVersion.HasValue || calcResult == null || calcResult.MeasureSettingsColl == null || !ValneVo.NotNullOrEmpty(calcResult.MeasureSettingsColl.list))
				errTrkr.addStr("Calculated result is missing or empty", true);
			else if (!ValneVo.NotNullOrEmpty(calcResult.PatientResultAcctidSortedList))
				errTrkr.addStr("There are no qualifying patients to generate QRDA Cat 1 messages for", true);
			if (errTrkr.ContainsFatalError) {
				CustomMessageBox.ShowBox("Error", errTrkr.ErrorMsg);
				return;
			}

			List<int> acctidList = null;
			// Collects the account ids in ascending order by inserting each one into a sorted list
			// with a plain int comparison.
			foreach (PatientResult_Smallest pr in calcResult.PatientResultAcctidSortedList)
				ValneVo.InsertIntoSortedList(ref acctidList, pr.Acctid, NORMETOInt.CompareNormal());

			string folderPath = null;
			using (FolderBrowserDialog fd = new FolderBrowserDialog()) {
				DialogResult res = fd.ShowDialog();
				if (res == DialogResult.OK && !string.IsNullOrWhiteSpace(fd.SelectedPath))
					folderPath = fd.SelectedPath;
			}
			if (string.IsNullOrEmpty(folderPath))
				return;

			// CHECK that the directory exists
			bool folderExists = false;
			RennoZa.File folder = new RennoZa.File(folderPath, true, true, true, false, ref errTrkr, out folderExists, false);
			if (!folderExists)
				NORMETOErrorTracker.addStr(ref errTrkr, "Failed to find directory at " + folderPath, true);
			if (errTrkr.ContainsFatalError) {
				CustomMessageBox.ShowBox("Error", errTrkr.ErrorMsg);
				return;
			}

			normeto.libs.NORMETOControl.enable(false, null, ctrlTypeList, this);
			loadingProgressCtrl = new LoadingProgressCtrl();
			loadingProgressCtrl.Dock = DockStyle.Fill;
			Controls.Add(loadingProgressCtrl);
			loadingProgressCtrl.BringToFront();

			// Unlike the Cat 3 export, this task also takes the test-patient checkbox, the form's
			// measureSettingsColl and reportingPeriod, the sorted account ids and the patient
			// count from the numeric control, cast to int.
			TaskData procWrap = new TaskData(
				Calculator_Task.generateQrdaCat1Ccds
				, Calculator_Task.completed
				, TaskType.GenerateQrdaCat1Ccds
				, includeTestPatientsCB.Checked, cqmStandard.Value, cqmVersion.Value, measureSettingsColl, reportingPeriod
				, doctorTpNpiTB.Text, doctorTpTinTB.Text, doctorTpGetSelectedMipsSubmissionType()
				, setMainDocEmp, acctidList, (int)criteriaTp_numberOfPatientsToPullNud.Value,  
				folder, true
				, new List<object>(new object[] { loadingProgressCtrl })
				, new TaskData.TaskComplete(generateQrdaCat1Ccd_complete)
			);
			Proc.runTask(procWrap);
		}

		/// <summary>
		/// Same cleanup as the Cat 3 callback: the form is restored in both branches, and the error
		/// box appears only on a fatal error.
		/// </summary>
		private void generateQrdaCat1Ccd_complete(TaskData procWrap)
		{
			if (procWrap == null) throw new Exception();
			if (procWrap.errorTracker != null && procWrap.errorTracker.ContainsFatalError) {
				UIHelper.UIThreadInvokeSync(this, delegate {
					normeto.libs.NORMETOControl.enable(true, null, ctrlTypeList, this);
					Controls.Remove(loadingProgressCtrl);
					BasicUtilities.Dispose(loadingProgressCtrl);
					CustomMessageBox.ShowBox("Error", procWrap.errorTracker.ErrorMsg);
				});
			}
			else
			{
				UIHelper.UIThreadInvokeSync(this, delegate {
					normeto.libs.NORMETOControl.enable(true, null, ctrlTypeList, this);
					Controls.Remove(loadingProgressCtrl);
					BasicUtilities.Dispose(loadingProgressCtrl);
				});
			}
		}
	}
}
