/*
 * A partial Windows Forms page that runs clinical quality measure calculations and shows their
 * results. The doctor and criteria tabs collect the doctors, the standard and version, the date
 * range and the checked measure specs. The calculate button validates these inputs, writes the
 * run's settings into the _temp fields and hands everything to a Calculator_Task behind a loading
 * overlay. calculate_complete copies the _temp values into the fields used by the result views
 * only when the run succeeds. Each result combo box drives the views below it: standard, then
 * measure, then the measure's figures and its portion and population lists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using DORSAREN;
using normeto.libs;
using static normeto.libs.NORMETOAdmin;
using normeto.libs.CQM;
using normeto.libs.Analytics;
using static normeto.libs.ClinicalQualityMeasureMips;
using normeto.opti.utilities;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;
using VelteRix;

using System.Data;
using Stats = normeto.libs.CQM.Stats;


namespace Callaren
{
	public partial class repPage_CQM_2017 : Form
	{
		#region doctorTp

		/// <summary>
		/// Both checks are fatal, so a failure of either keeps the user on this tab and shows every
		/// collected message together.
		/// </summary>
		private void doctorTpNextBtn_Click(object sender, EventArgs e)
		{
			var error = new NORMETOErrorTracker();
			if (!ValneVo.NotNullOrEmpty(this.selDocEmpIdSortedList)) error.addStr("No doctors selected.", true);
			if (this.selMainDocEmp == null) error.addStr("Main doctor not selected.", true);

			if (error.ContainsFatalError)
			{
				CustomMessageBox.ShowBox("Warning", error.ErrorMsg);
			}
			else
			{
				this.tc.SelectedTab = this.criteriaTP;
			}
		}

		/// <summary>
		/// Returns null when neither radio button is checked. The calculate handler passes that
		/// null to the task unchanged and only falls back to MipsIndividual for the analytics
		/// record.
		/// </summary>
		private Nullable<SubmissionType> doctorTpGetSelectedMipsSubmissionType()
		{
			Nullable<SubmissionType> ret = null;
			if (this.doctorTpMipsIndividualRadBtn.Checked) ret = SubmissionType.MipsIndividual;
			else if (this.doctorTpMipsGroupRadBtn.Checked) ret = SubmissionType.MipsGroup;
			return ret;
		}

		#endregion doctorTp

		#region criteriaTp

		/// <summary>
		/// The version combo is rebound from the CqmVersionDT table held in the selected standard's
		/// row.
		/// </summary>
		private void criteriaTpStandardCmbBx_SelectedValueChanged(object sender, EventArgs e)
		{
			EnumTypes_CQM.CqmStandard cqmStandVersion = (EnumTypes_CQM.CqmStandard)NORMETOComboBox.getDataRowValueForSelectedItem<int>(this.criteriaTpStandardCmbBx, "EnumObj");
			DataTable dt_cqmVersion = NORMETOComboBox.getDataRowValueForSelectedItem<DataTable>(this.criteriaTpStandardCmbBx, "CqmVersionDT");

			this.criteriaTpVersionCmbBx.SelectedValueChanged -= criteriaTpVersionCmbBx_SelectedValueChanged;

			this.criteriaTpVersionCmbBx.DataSource = dt_cqmVersion;
			// MeaningfulUse and MIPS both preselect version value 6. Any other standard selects
			// the last row; for an empty table that index is -1, which leaves nothing selected.
			if (cqmStandVersion.Equals(EnumTypes_CQM.CqmStandard.MeaningfulUse)) this.criteriaTpVersionCmbBx.SelectedValue = 6;
			else if (cqmStandVersion.Equals(EnumTypes_CQM.CqmStandard.MIPS)) this.criteriaTpVersionCmbBx.SelectedValue = 6;
			else this.criteriaTpVersionCmbBx.SelectedIndex = dt_cqmVersion.Rows.Count - 1;
			this.criteriaTpVersionCmbBx_SelectedValueChanged(null, null);

			this.criteriaTpVersionCmbBx.SelectedValueChanged += criteriaTpVersionCmbBx_SelectedValueChanged;
		}

		private void criteriaTpVersionCmbBx_SelectedValueChanged(object sender, EventArgs e)
		{
			this.reloadMeasureSettingsList();
		}

		/// <summary>
		/// Builds the standard filter from the current combo values. MeaningfulUse gives
		/// [MeaningfulUse] and MIPS gives [MeaningfulUse, MIPS]. Any other standard leaves the
		/// filter null when it is passed to getMeasureSpecColl.
		/// </summary>
		private void reloadMeasureSettingsList()
		{
			EnumTypes_CQM.CqmStandard cqmStandVersion = (EnumTypes_CQM.CqmStandard)NORMETOComboBox.getDataRowValueForSelectedItem<int>(this.criteriaTpStandardCmbBx, "EnumObj");
			EnumTypes_CQM.CqmVersion cqmVersion = (EnumTypes_CQM.CqmVersion)NORMETOComboBox.getDataRowValueForSelectedItem<int>(this.criteriaTpVersionCmbBx, "EnumObj");
			List<EnumTypes_CQM.CqmStandard> cqmStandList = null;
			if (cqmStandVersion.Equals(EnumTypes_CQM.CqmStandard.MeaningfulUse)) ValneVo.Add(ref cqmStandList, EnumTypes_CQM.CqmStandard.MeaningfulUse);
			else if (cqmStandVersion.Equals(EnumTypes_CQM.CqmStandard.MIPS))
			{
				ValneVo.Add(ref cqmStandList, EnumTypes_CQM.CqmStandard.MeaningfulUse);
				ValneVo.Add(ref cqmStandList, EnumTypes_CQM.CqmStandard.MIPS);
			}

			ClinicalQualityMeasureSpecCollection measSettCollTemp = ClinicalQualityMeasureSpecCollection.getMeasureSpecColl(cqmVersion, cqmStandList);
			this.measureSettingsList = ValneVo.getNewList(measSettCollTemp.list);
			// Sorted with the comparer named for measure type, measure and version, so the list
			// view shows rows in that order.
			ValneVo.Sort(ref this.measureSettingsList, ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
			this.selectedMeasuresLV_reload();
		}

		/// <summary>
		/// Checks every item only when the list has items and not all of them are already checked;
		/// otherwise it does nothing.
		/// </summary>
		private void criteriaTpSelectAllBtn_Click(object sender, EventArgs e)
		{
			if (this.selectedMeasuresLV.Items != null && this.selectedMeasuresLV.Items.Count >= 1)
			{
				if (this.selectedMeasuresLV.Items.Count <= 0 || this.selectedMeasuresLV.CheckedItems == null || !this.selectedMeasuresLV.CheckedItems.Count.Equals(this.selectedMeasuresLV.Items.Count))
				{
					foreach (ListViewItem lvi in this.selectedMeasuresLV.Items) lvi.Checked = true;
				}
			}
		}

		/// <summary>
		/// Acts only when at least one item is checked, and then unchecks every item in the list.
		/// </summary>
		private void criteriaTpDeselectAllBtn_Click(object sender, EventArgs e)
		{
			if (this.selectedMeasuresLV.Items != null && this.selectedMeasuresLV.Items.Count >= 1 && this.selectedMeasuresLV.CheckedItems != null && this.selectedMeasuresLV.CheckedItems.Count >= 1)
			{
				foreach (ListViewItem lvi in this.selectedMeasuresLV.Items) lvi.Checked = false;
			}
		}

		#endregion criteriaTp

		#region measureTp

		/// <summary>
		/// Rebuilds the measure list view from measureSettingsList. Each row's Tag holds its spec
		/// so the calculate handler can read it back, and all rows are added in a single AddRange.
		/// </summary>
		private void selectedMeasuresLV_reload()
		{
			this.selectedMeasuresLV.Items.Clear();
			List<ListViewItem> lvis = null;
			if (ValneVo.NotNullOrEmpty(measureSettingsList))
			{
				foreach (ClinicalQualityMeasureSpec measureSetting in measureSettingsList)
				{
					// A spec missing its measure, version or measure type is skipped. Each of the
					// three is read through .Value for the columns, and the calculate handler also
					// reads measure.Value from each tagged spec.
					if (
					(!measureSetting.measure.HasValue)
					|| (!measureSetting.version.HasValue)
					|| (!measureSetting.measureType.HasValue)
					)
					{
						continue;
					}

					{
						string[] s = new string[5];
					s[0] = MeldeVo.GetEnumDescription(measureSetting.measure.Value);
					s[1] = measureSetting.version.Value.ToString();
					s[2] = MeldeVo.GetEnumDescription(measureSetting.measureType.Value);

					// Column order is measure description, version, measure type description, ONC
					// certification as Yes or No, and the measure title.
					s[3] = measureSetting.ONC_Certified ? "Yes" : "No";

							s[4] = EnumTypes_CQM.getTitleForMeasure(measureSetting.measure.Value);

					ListViewItem lvi = new ListViewItem(s);
					lvi.Tag = measureSetting;
					ValneVo.Add(ref lvis, lvi);
					}
				}
			}
			if (ValneVo.NotNullOrEmpty(lvis)) this.selectedMeasuresLV.Items.AddRange(ValneVo.ToArray(lvis));
		}

		/// <summary>
		/// The fields read by the result views are cleared first, so a cancelled or failed run
		/// leaves them null instead of holding an older run's values.
		/// </summary>
		private void measureTpCalculateBtn_Click(object sender, EventArgs e)
		{
			this.measureSettingsColl = null;
			this.reportingPeriod = null;
			this.patientResultDT = null;
			NORMETOErrorTracker error = new NORMETOErrorTracker();
			// The patient list is required only when the selected-patients option is checked.
			if (this.selectedPatientsRadBtn.Checked)
			{
				if (!ValneVo.NotNullOrEmpty(this.patientAcctidSortedList)) error.addStr("No patients selected.", true);
			}
			if (!ValneVo.NotNullOrEmpty(this.selDocEmpIdSortedList)) error.addStr("No doctors selected.", true);
			if (this.selMainDocEmp == null) error.addStr("Main doctor not selected.", true);
			// Only a start after the end is rejected; equal start and end dates pass.
			if (this.criteriaTpStartDateDTP.Value > this.criteriaTpEndDateDTP.Value) error.addStr("Start Date is greater than the End Date.", true);

			List<EnumTypes_CQM.ClinicalQualityMeasureType> cqmTypeList = null;
			List<ClinicalQualityMeasureSpec> measureSettingsList = null;
			if (selectedMeasuresLV.CheckedItems == null || selectedMeasuresLV.CheckedItems.Count < 1) error.addStr("No measure(s) selected.", true);
			else
			{
				// Checked items whose Tag is not a spec are skipped. If every checked item is
				// skipped, the second "No measure(s) selected" message fires.
				foreach (ListViewItem lvi in this.selectedMeasuresLV.CheckedItems)
				{
					if (lvi.Tag == null || !(lvi.Tag is ClinicalQualityMeasureSpec)) continue;
					ClinicalQualityMeasureSpec measureSetting = (ClinicalQualityMeasureSpec)lvi.Tag;
					// cqmTypeList keeps checked measures in list-view order and can repeat a
					// measure that is checked under two versions. measureSettingsList is kept
					// ordered by inserting each spec with the same comparer used for the view.
					ValneVo.Add(ref cqmTypeList, measureSetting.measure.Value);
					ValneVo.InsertIntoSortedList(ref measureSettingsList, measureSetting, ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
				}
				if (!ValneVo.NotNullOrEmpty(measureSettingsList)) error.addStr("No measure(s) selected.", true);
			}
			
			if (error.ContainsFatalError)
			{
				CustomMessageBox.ShowBox("Warning", error.ErrorMsg);
			}
			else
			{
				// The controls in ctrlTypeList are disabled, and a docked loading control is added
				// in front of the page while the task runs.
				NORMETOControl.enable(false, null, ctrlTypeList, this);
				this.loadingProgressCtrl = new LoadingProgressCtrl();
				this.loadingProgressCtrl.Dock = DockStyle.Fill;
				this.Controls.Add(this.loadingProgressCtrl);
				this.loadingProgressCtrl.BringToFront();

				// The task's settings go into the _temp fields, and calculate_complete commits
				// them only on success.
				this.measureSettingsColl_temp = new ClinicalQualityMeasureSpecCollection(measureSettingsList);
				this.reportingPeriod_temp = new ReportingPeriod(this.criteriaTpStartDateDTP.Value, this.criteriaTpEndDateDTP.Value);
				EnumTypes_CQM.CqmStandard cqmStand = (EnumTypes_CQM.CqmStandard)NORMETOComboBox.getDataRowValueForSelectedItem<int>(this.criteriaTpStandardCmbBx, "EnumObj");
				EnumTypes_CQM.CqmVersion cqmVers = (EnumTypes_CQM.CqmVersion)NORMETOComboBox.getDataRowValueForSelectedItem<int>(this.criteriaTpVersionCmbBx, "EnumObj");
				// The defaulted submission type is used only for the analytics record. The task
				// itself receives the nullable value.
				SubmissionType submissionType = SubmissionType.MipsIndividual;
				Nullable<SubmissionType> submissionTypeTemp = this.doctorTpGetSelectedMipsSubmissionType();
				if (submissionTypeTemp.HasValue) submissionType = submissionTypeTemp.Value;
				// The numeric up-down value is cast to int, dropping any fraction. The loading
				// control is passed in the object list, and calculate_complete is passed as the
				// completion callback.
				var procWrap = new Calculator_Task.TaskData(
					Calculator_Task.calculate,
					Calculator_Task.completed,
					Calculator_Task.TaskType.Calculate,
					this.includeTestPatientsCB.Checked,
					this.allPatientsRadBtn.Checked,
					this.patientAcctidSortedList,
					this.selDocEmpIdSortedList,
					(int)this.criteriaTp_numberOfPatientsToPullNud.Value,
					this.doctorTpIncludeRecsWhereDocNotSetCB.Checked,
					this.doctorTpAndIgnoreDocSetForPatCB.Checked,
					this.includeMedicalRecordsWithIgnoreMuCb.Checked,
					cqmStand,
					cqmVers,
					this.doctorTpGetSelectedMipsSubmissionType(),
					measureSettingsColl_temp,
					reportingPeriod_temp,
					true,
					new List<object> { this.loadingProgressCtrl },
					calculate_complete
				);

				Proc.runTask(procWrap);

				
				// Records the run for analytics with the standard, version, submission type and
				// checked measures under the current employee's id. The record is inserted by a
				// separate NORMETOTask action.
				CQM_Report_Run_Data cqmStandardType_Report_Run_Data = new CQM_Report_Run_Data(cqmStand, cqmVers, submissionType, cqmTypeList);
				CustomerAnalytics_Action_Local analyticsAction = new CustomerAnalytics_Action_Local(Admin.currentEmp.empid, 0, 0, Admin.getWStime(), cqmStandardType_Report_Run_Data);
				new NORMETOTask().runTask(new NORMETOTaskData(
						new NORMETOTaskData.TaskAction((NORMETOTaskData data) => { analyticsAction.sqlInsert<CustomerAnalytics_Action_Local>(true); }),
						null,
						true,
						true));
			}
		}

		/// <summary>
		/// Completion callback of the calculation task; task data that is null throws. Success
		/// means the task was not cancelled in either way and its error tracker holds no fatal
		/// error.
		/// </summary>
		private void calculate_complete(Calculator_Task.TaskData procWrap)
		{
			if (procWrap == null) throw new Exception();
			bool cancelledByUser = false;
			bool cancelled = ThreadWrapper.cancelled(procWrap.threadWrap, out cancelledByUser);
			bool error = NORMETOErrorTracker.containsFatalError(procWrap.errorTracker);
			if (!cancelled && !cancelledByUser && !error)
			{
				// On success the committed fields take the task's standard and version, the _temp
				// collections and period, and a snapshot of the doctor selection made from
				// selDocEmpIdSortedList and selMainDocEmp.
				cqmStandard = procWrap.CqmStandard;
				cqmVersion = procWrap.CqmVersion;
				measureSettingsColl = measureSettingsColl_temp;
				reportingPeriod = reportingPeriod_temp;

				this.setDocEmpIdSortedList = ValneVo.getNewList(this.selDocEmpIdSortedList);
				this.setMainDocEmp = this.selMainDocEmp;

				calcResult = procWrap.CalcResult;
				this.patientResultDT = procWrap.PatientResultDT;

				// Called outside the UI-thread block below; each reload helper wraps its own
				// control access in UIThreadInvokeSync.
				resultTP_reload();
			}
			// This block runs on every outcome: it re-enables the controls and removes and
			// disposes the overlay. Only a success switches tabs.
			UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
			{
				NORMETOControl.enable(true, null, ctrlTypeList, this);
				this.Controls.Remove(this.loadingProgressCtrl);
				VelteRix.BasicUtilities.Dispose(loadingProgressCtrl);
				if (!cancelled && !cancelledByUser && !error)
				{
					this.tc.SelectedTab = this.resultTP;
					this.resultTC.SelectedTab = this.allPatientsTP;
				}
				else if (!cancelledByUser && error)
				{
					CustomMessageBox.ShowBox("Error", procWrap.errorTracker.ErrorMsg);
				}
			});
		}
		#endregion measureTp

		#region resultTp

		/// <summary>
		/// Refreshes all result views: the standard combo chain, the individual-patient combo and
		/// the summary list.
		/// </summary>
		private void resultTP_reload()
		{

			resultTpAllPatientsTpStandardCmbBx2_reload();
			resultTpIndividualPatientTpPatientCmbBx_reload();
			summaryLV_reload();
		}

		#region resultTpAllPatientsTP

		/// <summary>
		/// Detaches the handler and clears the data source on the UI thread before rebinding.
		/// </summary>
		private void resultTpAllPatientsTpStandardCmbBx2_reload()
		{
			UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
			{
				this.resultTpAllPatientsTpStandardCmbBx2.SelectedIndexChanged -= this.resultTpAllPatientsTpStandardCmbBx2_SelectedIndexChanged;
				this.resultTpAllPatientsTpStandardCmbBx2.DataSource = null;
			});

			// With no standards, or an empty table, the handler is reattached and the index set to
			// -1 without calling the handler. The dependent views are therefore not cleared here.
			if (this.calcResult == null || this.calcResult.StandColl == null || !ValneVo.NotNullOrEmpty(this.calcResult.StandColl.list))
			{
				UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
				{
					this.resultTpAllPatientsTpStandardCmbBx2.SelectedIndexChanged += this.resultTpAllPatientsTpStandardCmbBx2_SelectedIndexChanged;
					this.resultTpAllPatientsTpStandardCmbBx2.SelectedIndex = -1;
				});
			}
			else
			{
				// Builds the combo's rows from the calculated standards. ValueMember and
				// DisplayMember refer to that table's Standard and StandardStr columns.
				DataTable dt = CqmStandard.getDT(this.calcResult.StandColl.list, false, null);
				if (!EvvoNixTable.NotNullOrEmpty(dt))
				{
					UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
					{
						this.resultTpAllPatientsTpStandardCmbBx2.SelectedIndexChanged += this.resultTpAllPatientsTpStandardCmbBx2_SelectedIndexChanged;
						this.resultTpAllPatientsTpStandardCmbBx2.SelectedIndex = -1;
					});
				}
				else
				{
					UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
					{
						// After binding, the first row is selected and the handler is called once
						// explicitly. The handler is reattached only afterwards, so the cascade
						// runs a single time for this rebuild.
						this.resultTpAllPatientsTpStandardCmbBx2.DataSource = dt;
						this.resultTpAllPatientsTpStandardCmbBx2.ValueMember = "Standard";
						this.resultTpAllPatientsTpStandardCmbBx2.DisplayMember = "StandardStr";
						if (this.resultTpAllPatientsTpStandardCmbBx2.Items.Count > 0)
							this.resultTpAllPatientsTpStandardCmbBx2.SelectedIndex = 0;
						this.resultTpAllPatientsTpStandardCmbBx2_SelectedIndexChanged(null, null);
						this.resultTpAllPatientsTpStandardCmbBx2.SelectedIndexChanged += this.resultTpAllPatientsTpStandardCmbBx2_SelectedIndexChanged;
					});
				}
			}
		}

		/// <summary>
		/// The selected row is read inside UI-thread blocks and the rest runs on the calling
		/// thread, so this handler also works when called from the completion task. A missing row,
		/// or a null CqmStandard value in it, clears both dependent views by passing null.
		/// </summary>
		private void resultTpAllPatientsTpStandardCmbBx2_SelectedIndexChanged(object sender, EventArgs e)
		{
			bool success = false;
			UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
			{
				success = this.resultTpAllPatientsTpStandardCmbBx2.SelectedItem != null && this.resultTpAllPatientsTpStandardCmbBx2.SelectedItem is DataRowView && ((DataRowView)this.resultTpAllPatientsTpStandardCmbBx2.SelectedItem).Row != null;
			});
			if (!success)
			{
				this.resultTpAllPatientsTpStandardResultLV_reload(null);
				this.resultTpAllPatientsTpMeasureCmbBx_reload(null);
			}
			else
			{
				DataRow dr = null;
				UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
				{
					dr = ((DataRowView)this.resultTpAllPatientsTpStandardCmbBx2.SelectedItem).Row;
				});
				CqmStandard cqmStand = EvvoNixRow.getValueForColumn<CqmStandard>(dr, "CqmStandard");
				if (cqmStand == null)
				{
					this.resultTpAllPatientsTpStandardResultLV_reload(null);
					this.resultTpAllPatientsTpMeasureCmbBx_reload(null);
				}
				else
				{
					this.resultTpAllPatientsTpStandardResultLV_reload(cqmStand);
					this.resultTpAllPatientsTpMeasureCmbBx_reload(cqmStand);
				}
			}
		}

		/// <summary>
		/// Clears the list, then stops if the standard has no stats. Otherwise it adds one row per
		/// Stats with the stat type text and the value text, tagged with that Stats.
		/// </summary>
		private void resultTpAllPatientsTpStandardResultLV_reload(CqmStandard cqmStand)
		{
			UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
			{
				this.resultTpAllPatientsTpStandardResultLV.Items.Clear();
			});
			if (cqmStand == null || cqmStand.statsColl == null || !ValneVo.NotNullOrEmpty(cqmStand.statsColl.list)) return;
			List<ListViewItem> lviList = null;
			foreach (Stats stats in cqmStand.statsColl.list)
			{
				string[] strArr = new string[2];
				strArr[0] = stats.getStatTypeStr();
				strArr[1] = stats.getValueStr();
				ListViewItem lvi = null;
				// Each ListViewItem is created inside a UI-thread block, and all rows are added
				// with a single AddRange at the end.
				UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
				{
					lvi = new ListViewItem(strArr);
					lvi.Tag = stats;
				});
				ValneVo.Add(ref lviList, lvi);
			}
			if (ValneVo.NotNullOrEmpty(lviList))
			{
				UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
				{
					this.resultTpAllPatientsTpStandardResultLV.Items.AddRange(ValneVo.ToArray(lviList));
				});
			}
		}

		/// <summary>
		/// Same detach, rebind, call once and reattach sequence as the standard combo, bound to
		/// this standard's measure specs. ValueMember is MeasureSettingsObj and DisplayMember is
		/// Description.
		/// </summary>
		private void resultTpAllPatientsTpMeasureCmbBx_reload(CqmStandard cqmStand)
		{
			UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
			{
				this.resultTpAllPatientsTpMeasureCmbBx.SelectedIndexChanged -= this.resultTpAllPatientsTpMeasureCmbBx_SelectedIndexChanged;
				this.resultTpAllPatientsTpMeasureCmbBx.DataSource = null;
			});
			// With no specs or an empty table the handler is reattached and the index set to -1
			// without being called, so the three dependent views keep their current contents.
			if (cqmStand == null || cqmStand.measureSettingsColl == null || !ValneVo.NotNullOrEmpty(cqmStand.measureSettingsColl.list))
			{
				UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
				{
					this.resultTpAllPatientsTpMeasureCmbBx.SelectedIndexChanged += this.resultTpAllPatientsTpMeasureCmbBx_SelectedIndexChanged;
					this.resultTpAllPatientsTpMeasureCmbBx.SelectedIndex = -1;
				});
			}
			else
			{
				DataTable dt = ClinicalQualityMeasureSpec.getDT(cqmStand.measureSettingsColl.list);
				if (!EvvoNixTable.NotNullOrEmpty(dt))
				{
					UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
					{
						this.resultTpAllPatientsTpMeasureCmbBx.SelectedIndexChanged += this.resultTpAllPatientsTpMeasureCmbBx_SelectedIndexChanged;
						this.resultTpAllPatientsTpMeasureCmbBx.SelectedIndex = -1;
					});
				}
				else
				{
					UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
					{
						this.resultTpAllPatientsTpMeasureCmbBx.DataSource = dt;
						this.resultTpAllPatientsTpMeasureCmbBx.ValueMember = "MeasureSettingsObj";
						this.resultTpAllPatientsTpMeasureCmbBx.DisplayMember = "Description";
						if (this.resultTpAllPatientsTpMeasureCmbBx.Items.Count > 0) this.resultTpAllPatientsTpMeasureCmbBx.SelectedIndex = 0;
						this.resultTpAllPatientsTpMeasureCmbBx_SelectedIndexChanged(null, null);
						this.resultTpAllPatientsTpMeasureCmbBx.SelectedIndexChanged += this.resultTpAllPatientsTpMeasureCmbBx_SelectedIndexChanged;
					});
				}
			}
		}

		/// <summary>
		/// The selected measure spec drives three views: its figures, its portion combo and its
		/// population combo. A missing row or a null MeasureSettingsObj clears all three by passing
		/// null.
		/// </summary>
		private void resultTpAllPatientsTpMeasureCmbBx_SelectedIndexChanged(object sender, EventArgs e)
		{
			bool success = false;
			UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
			{
				success = this.resultTpAllPatientsTpMeasureCmbBx.SelectedItem != null && this.resultTpAllPatientsTpMeasureCmbBx.SelectedItem is DataRowView && ((DataRowView)this.resultTpAllPatientsTpMeasureCmbBx.SelectedItem).Row != null;
			});
			if (!success)
			{
				this.resultTpAllPatientsTpMeasureResultLV_reload(null);
				this.resultTpAllPatientsTpPortionCmbBx_reload(null);
				this.resultTpAllPatientsTpPopulationCmbBx_reload(null);
			}
			else
			{
				DataRow dr = null;
				UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
				{
					dr = ((DataRowView)this.resultTpAllPatientsTpMeasureCmbBx.SelectedItem).Row;
				});
				ClinicalQualityMeasureSpec measureSettings = EvvoNixRow.getValueForColumn<ClinicalQualityMeasureSpec>(dr, "MeasureSettingsObj");
				if (measureSettings == null)
				{
					this.resultTpAllPatientsTpMeasureResultLV_reload(null);
					this.resultTpAllPatientsTpPortionCmbBx_reload(null);
					this.resultTpAllPatientsTpPopulationCmbBx_reload(null);
				}
				else
				{
					this.resultTpAllPatientsTpMeasureResultLV_reload(measureSettings);
					this.resultTpAllPatientsTpPortionCmbBx_reload(measureSettings);
					this.resultTpAllPatientsTpPopulationCmbBx_reload(measureSettings);
				}
			}
		}

		/// <summary>
		/// Shows two rows, Performance Rate and Reporting Rate, both tagged with the spec. A null
		/// spec leaves the list empty.
		/// </summary>
		private void resultTpAllPatientsTpMeasureResultLV_reload(ClinicalQualityMeasureSpec measureSettings)
		{
			UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
			{
				this.resultTpAllPatientsTpMeasureResultLV.Items.Clear();
			});
			if (measureSettings == null) return;
			List<ListViewItem> lviList = null;
			string[] strArr = new string[2];
			strArr[0] = "Performance Rate";
			// Each decimal fraction is scaled by 100 and the int cast truncates it toward zero:
			// 0.8567 becomes 85.67, then 85, shown as "85%".
			strArr[1] = ((int)(measureSettings.performanceRate * (decimal)100)).ToString() + "%";
			ListViewItem lvi = null;
			UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
			{
				lvi = new ListViewItem(strArr);
				lvi.Tag = measureSettings;
			});
			ValneVo.Add(ref lviList, lvi);

			strArr = new string[2];
			strArr[0] = "Reporting Rate";
			strArr[1] = ((int)(measureSettings.reportingRate * (decimal)100)).ToString() + "%";
			UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
			{
				lvi = new ListViewItem(strArr);
				lvi.Tag = measureSettings;
			});
			ValneVo.Add(ref lviList, lvi);

			if (ValneVo.NotNullOrEmpty(lviList))
			{
				UIHelper.UIThreadInvokeSync(this, (MethodInvoker)delegate ()
				{
					this.resultTpAllPatientsTpMeasureResultLV.Items.AddRange(ValneVo.ToArray(lviList));
				});
			}
		}


		#endregion resultTpAllPatientsTP

		#endregion resultTp

	}
}
