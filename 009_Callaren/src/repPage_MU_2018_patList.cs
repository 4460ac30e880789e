/*
 * Builds a patient list window that shows each patient's denominator, numerator and sub-result
 * values for one incentive program and measure spec. When the form is first shown, reload disables
 * the listed control types and covers the form with a loading overlay. It then starts the nested
 * Task, which builds column names and row strings into a TaskData object. The completion callback
 * fills the list view through UIHelper, re-enables controls, removes the overlay and reports any
 * fatal error. The fields set by the parameterized constructor must be in place before Shown
 * fires, because reload reads them.
 */
using normeto.libs;
using normeto.libs.MU;
using static normeto.libs.MU.EnumTypes;
using normeto.libs.MU.Result;
using normeto.opti.utilities;
using VelteRix;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Callaren
{
	public class repPage_MU_2018_patList : Form
	{
		private List<PatientIdentification> patientIdentificationNameSortedList;
		private IncentiveProgram incentiveProgram;
		private MeaningfulUseMeasureSpec measureSpec;

		private Task proc;
		/// <summary>
		/// Creates the Task on first access and reuses the same instance for later reloads.
		/// </summary>
		public Task Proc { get { if (proc == null) proc = new Task(); return proc; } }

		private LoadingProgressCtrl loadingProgressCtrl;
		private NORMETOListView lv;
		private ColumnHeader acctidCol;
		private ColumnHeader nameCol;

		private IContainer components = null;

		/// <summary>
		/// Control types that NORMETOControl.enable switches off while a load runs and back on when
		/// it completes.
		/// </summary>
		private static List<Type> ctrlTypeList = new List<Type>()
		{
			typeof(TabControl),
			typeof(ComboBox),
			typeof(ListView),
			typeof(TextBox),
			typeof(Button),
			typeof(CheckBox),
			typeof(RadioButton),
			typeof(DateTimePicker),
		};

		/// <summary>
		/// Shown is wired here so the load starts only after the window is displayed, not during
		/// construction.
		/// </summary>
		public repPage_MU_2018_patList()
		{
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
			InitializeComponent();
			Shown += this_Shown;
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
		}

		/// <summary>
		/// Chains to this() so the designer setup and the Shown wiring run before the data fields
		/// are stored.
		/// </summary>
		public repPage_MU_2018_patList(List<PatientIdentification> patientIdentificationNameSortedList, IncentiveProgram incentiveProgram, MeaningfulUseMeasureSpec measureSpec)
			: this()
		{
			this.patientIdentificationNameSortedList = patientIdentificationNameSortedList;
			this.incentiveProgram = incentiveProgram;
			this.measureSpec = measureSpec;
		}

		protected override void Dispose(bool disposing)
		{

			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
		}

		private void this_Shown(object sender, EventArgs e)
		{
			reload(patientIdentificationNameSortedList);
		}

		/// <summary>
		/// The overlay is docked to fill and brought to front so it covers the list view. It is
		/// also passed in the control list so the worker can find it and report progress.
		/// reload_complete is the callback that receives the filled TaskData.
		/// </summary>
		private void reload(List<PatientIdentification> patientIdentificationNameSortedList)
		{
			NORMETOControl.enable(false, null, ctrlTypeList, this);
			loadingProgressCtrl = new LoadingProgressCtrl();
			loadingProgressCtrl.Dock = DockStyle.Fill;
			Controls.Add(loadingProgressCtrl);
			loadingProgressCtrl.BringToFront();
			Task.TaskData data = new Task.TaskData(patientIdentificationNameSortedList, incentiveProgram, measureSpec, reload_complete, new List<Object>() { loadingProgressCtrl });
			Proc.runTask(data);
		}

		/// <summary>
		/// The list view is filled first, since lv_reload does its own UI-thread calls. Controls
		/// are re-enabled and the overlay is removed and disposed in one synchronous UI call. An
		/// error box appears only when the error tracker reports a fatal error.
		/// </summary>
		private void reload_complete(Task.TaskData procWrap)
		{
			if (procWrap == null) throw new Exception();
			lv_reload(procWrap.LvColumnNameList, procWrap.LvRowValueList);
			UIHelper.UIThreadInvokeSync(this, () =>
			{
				NORMETOControl.enable(true, null, ctrlTypeList, this);
				Controls.Remove(loadingProgressCtrl);
				BasicUtilities.Dispose(loadingProgressCtrl);
				if (procWrap.errorTracker != null && procWrap.errorTracker.ContainsFatalError)
					CustomMessageBox.ShowBox("Error", procWrap.errorTracker.ErrorMsg);
			});
		}

		/// <summary>
		/// Clears the existing columns and items before validating, so the designer's Acctid and
		/// Name columns are replaced on the first load. Column headers are built outside the UI
		/// call and added in one AddRange.
		/// </summary>
		private void lv_reload(List<string> lvColumnNameList, List<List<string>> lvRowValueList)
		{
			UIHelper.UIThreadInvokeSync(this, () =>
			{
				lv.Columns.Clear();
				lv.Items.Clear();
			});
			// Throws when the column name list is null or empty; by then the list view has already
			// been cleared.
			if (!ValneVo.NotNullOrEmpty(lvColumnNameList)) throw new Exception();
			List<ColumnHeader> colHeaderList = new List<ColumnHeader>();
			foreach (var columnName in lvColumnNameList)
			{
				ColumnHeader columnHeader = new ColumnHeader();
				columnHeader.Text = columnName;
				colHeaderList.Add(columnHeader);
			}
			UIHelper.UIThreadInvokeSync(this, () =>
			{
				lv.Columns.AddRange(colHeaderList.ToArray());
			});

			List<ListViewItem> lviList = new List<ListViewItem>();
			ListViewItem lvi = null;
			if (ValneVo.NotNullOrEmpty(lvRowValueList))
			{
				foreach (var rowValueList in lvRowValueList)
				{
					lvi = new ListViewItem(rowValueList.ToArray());
					lviList.Add(lvi);
				}
			}
			// A total row is always appended, even when there are no rows. For example, three
			// patient rows produce four items, the last reading "Total Patients: 3".
			lvi = new ListViewItem(new string[]
			{
				"Total Patients: " + ValneVo.getCount(lvRowValueList),
			});
			lviList.Add(lvi);

			UIHelper.UIThreadInvokeSync(this, () =>
			{
				lv.Items.AddRange(lviList.ToArray());
				NORMETOListView.resizeColumns(lv);
			});
		}

		#region InitializeComponent
		/// <summary>
		/// Designer layout. The icon is read from the resources of the repPage_CQM_2017_patList
		/// type.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_CQM_2017_patList));
			this.lv = new normeto.libs.NORMETOListView();
			this.acctidCol = new System.Windows.Forms.ColumnHeader();
			this.nameCol = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// lv
			// 
			this.lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.acctidCol,
			this.nameCol});
			this.lv.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lv.FullRowSelect = true;
			this.lv.GridLines = true;
			this.lv.Location = new System.Drawing.Point(0, 0);
			this.lv.Name = "lv";
			this.lv.Size = new System.Drawing.Size(557, 440);
			this.lv.TabIndex = 0;
			this.lv.UseCompatibleStateImageBehavior = false;
			this.lv.View = System.Windows.Forms.View.Details;
			// 
			// acctidCol
			// 
			this.acctidCol.Text = "Acctid";
			// 
			// nameCol
			// 
			this.nameCol.Text = "Name";
			this.nameCol.Width = 461;
			// 
			// repPage_CQM_2017_patList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(557, 440);
			this.Controls.Add(this.lv);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(573, 479);
			this.Name = "repPage_CQM_2017_patList";
			this.Text = "Patient List";
			this.ResumeLayout(false);

		}
		#endregion

		public class Task : NORMETOTask
		{
			public enum TaskType
			{
				GetListViewDataForPatientData,
			}
			/// <summary>
			/// Carries the inputs (patients, program, spec, callback) to the worker and the outputs
			/// (column names, row values) back to the callback.
			/// </summary>
			public class TaskData : NORMETOTaskData
			{
				public delegate void TaskComplete(Task.TaskData procWrap);

				private TaskType task;
				public TaskType TaskProp { get { return task; } }

				private List<PatientIdentification> patientIdentificationNameSortedList;
				public List<PatientIdentification> PatientIdentificationNameSortedList { get { return patientIdentificationNameSortedList; } set { patientIdentificationNameSortedList = value; } }

				private IncentiveProgram incentiveProgram;
				public IncentiveProgram IncentiveProgram { get { return incentiveProgram; } }

				private MeaningfulUseMeasureSpec measureSpec;
				public MeaningfulUseMeasureSpec MeasureSpec { get { return measureSpec; } }

				private TaskComplete taskComplete;
				public TaskComplete TaskCompleteProp { get { return taskComplete; } set { taskComplete = value; } }

				private List<string> lvColumnNameList;
				public List<string> LvColumnNameList { get { return lvColumnNameList; } set { lvColumnNameList = value; } }

				private List<List<string>> lvRowValueList;
				public List<List<string>> LvRowValueList { get { return lvRowValueList; } set { lvRowValueList = value; } }

				/// <summary>
				/// The base receives the worker method and the static taskCompleted. taskCompleted
				/// later forwards to the taskComplete callback stored here.
				/// </summary>
				public TaskData(List<PatientIdentification> patientIdentificationNameSortedList, IncentiveProgram incentiveProgram, MeaningfulUseMeasureSpec measureSpec, TaskComplete taskComplete, List<object> ctrlList)
					: base(getListViewDataForPatientData, Task.taskCompleted, null, false, true, false, ctrlList)
				{
					async = true;
					task = TaskType.GetListViewDataForPatientData;
					this.patientIdentificationNameSortedList = patientIdentificationNameSortedList;
					this.incentiveProgram = incentiveProgram;
					this.measureSpec = measureSpec;
					this.taskComplete = taskComplete;
				}
			}
			public static void getListViewDataForPatientData(NORMETOTaskData data)
			{
				// Throws unless it is given this form's TaskData.
				if (data == null || !(data is TaskData)) throw new Exception();
				TaskData taskData = (TaskData)data;

				if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
				LoadingProgressCtrl loadingProgressCtrl = null;
				// Takes the first LoadingProgressCtrl in the control list. If there is none, the
				// tracker is created with a null control and no overlay is initialised.
				if (ValneVo.NotNullOrEmpty(taskData.ctrlList))
				{
					foreach (var c in taskData.ctrlList)
					{
						if (!(c is LoadingProgressCtrl)) continue;
						loadingProgressCtrl = (LoadingProgressCtrl)c;
						break;
					}
				}
				// Starts with one action; the count is replaced by the patient count once rows are
				// built.
				ProgressTracker progressTracker = new ProgressTracker(loadingProgressCtrl, 1);
				if (loadingProgressCtrl != null) loadingProgressCtrl.initFromProgressTracker(progressTracker, taskData.threadWrap);

				List<string> lvColumnNameList = new List<string>();
				lvColumnNameList.Add("ID");
				lvColumnNameList.Add("Last Name");
				lvColumnNameList.Add("First Name");
				lvColumnNameList.Add("Middle Name");
				lvColumnNameList.Add("Sex");
				lvColumnNameList.Add("Date of Birth");
				lvColumnNameList.Add("Denominator");
				lvColumnNameList.Add("Numerator");
				// Adds one extra column per sub-result the spec returns for the program, titled by
				// the description of its result type within the spec's enum type. For example, two
				// sub-results give ten columns in all.
				List<PatientMeasureSubResult> patientSubResultList_forCount = taskData.MeasureSpec.getPatientSubResultList(taskData.IncentiveProgram);
				if (ValneVo.NotNullOrEmpty(patientSubResultList_forCount))
				{
					foreach (var patientSubResult in patientSubResultList_forCount)
					{
						Type enumType = taskData.MeasureSpec.getPatientSubResultEnumType();
						string enumDescripStr = MeldeVo.GetEnumDescription(enumType, patientSubResult.resultType);
						lvColumnNameList.Add(enumDescripStr);
					}
				}
				taskData.LvColumnNameList = lvColumnNameList;

				// When the patient list is null or empty, LvRowValueList stays unset and the view
				// shows only the total row.
				if (ValneVo.NotNullOrEmpty(taskData.PatientIdentificationNameSortedList))
				{
					List<List<string>> lvRowValueList = new List<List<string>>();
					progressTracker.TotalActions = taskData.PatientIdentificationNameSortedList.Count;
					foreach (var patIdent in taskData.PatientIdentificationNameSortedList)
					{
						List<string> rowValueList = new List<string>();
						rowValueList.Add(patIdent.acctid.ToString());
						rowValueList.Add(patIdent.lastName);
						rowValueList.Add(patIdent.firstName);
						rowValueList.Add(patIdent.middleName);
						rowValueList.Add(patIdent.sex.ToString());
						// The date is written as two-digit month, two-digit day and four-digit
						// year, or as an empty cell when there is no date of birth.
						rowValueList.Add(patIdent.dateOfBirth != null ? ((DateTime)patIdent.dateOfBirth).ToString("MM/dd/yyyy") : string.Empty);

						PatientIncentiveProgramMeasureResult patientIncentiveProgramMeasureResult = null;
						// A patient with no entity, or with no result for this measure type, gets
						// only the six identity cells, so the row is shorter than the column list.
						// With ten columns, such a row has six cells.
						if (patIdent.patientEntity != null) patientIncentiveProgramMeasureResult = (PatientIncentiveProgramMeasureResult)patIdent.patientEntity.getMeasureResultForIncentiveProgram(taskData.MeasureSpec.MeasureTypeProp.Value, taskData.IncentiveProgram);
						if (patientIncentiveProgramMeasureResult != null)
						{
							rowValueList.Add(patientIncentiveProgramMeasureResult.denominatorCount.ToString());
							rowValueList.Add(patientIncentiveProgramMeasureResult.numeratorCount.ToString());
							if (ValneVo.NotNullOrEmpty(patientIncentiveProgramMeasureResult.SubResultList))
							{
								foreach (var sub in patientIncentiveProgramMeasureResult.SubResultList)
									rowValueList.Add(sub.getStrValue());
							}
						}
						
						lvRowValueList.Add(rowValueList);
						// Advances progress once per patient, so the overlay tracks rows against
						// TotalActions.
						progressTracker.incrementAction();
					}
					taskData.LvRowValueList = lvRowValueList;
				}
			}
			/// <summary>
			/// Called by the base task with the same data object. It forwards to the stored
			/// callback only when one was supplied.
			/// </summary>
			public static void taskCompleted(NORMETOTaskData data)
			{
				if (data == null || !(data is TaskData)) throw new Exception();
				TaskData taskData = (TaskData)data;
				if (taskData.TaskCompleteProp != null) taskData.TaskCompleteProp(taskData);
			}
		}
	}
}
