/*
 * Patients and doctors for a quality-measure report are gathered here, and the NPI and TIN that go
 * with them are filled in. Patients are kept in a list sorted by acctid, and selected doctors in a
 * list sorted by empid. Every add, remove or clear edits the matching list first and then calls a
 * reload method, which rebuilds the list view from it. The patient tab's Next button checks the
 * patient choice before moving to the doctor tab. There, the MIPS submission radio follows the
 * doctor count, and the NPI and TIN radios take values from the company location, the main doctor,
 * or user input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using normeto.libs.CQM;
using static normeto.libs.CQM.EnumTypes_CQM;
using VelteRix;
using CqmStandard = normeto.libs.CQM.EnumTypes_CQM.CqmStandard;

namespace Callaren {
	public partial class repPage_CQM_2017 : Form {
		#region member variables
		/// <summary>
		/// Selected patients, kept in ascending acctid order so that duplicate checks and inserts
		/// can use the sorted-list helpers; null means no patients are selected.
		/// </summary>
		List<Patient> patientAcctidSortedList;
		/// <summary>
		/// Location id passed to the company lookups for group NPI and TIN, and shown in their
		/// warning text.
		/// </summary>
		int locid;
		Company comp;
		List<Employee> allDocEmpNameSortedList;
		/// <summary>
		/// Every doctor the user can pick, sorted by empid; an add is only accepted if the empid is
		/// found here.
		/// </summary>
		List<Employee> allDocEmpIdSortedList;
		System.Data.DataTable allDocEmpDT;
		/// <summary>
		/// Doctors chosen for the report, kept in empid order; null means none are selected.
		/// </summary>
		List<Employee> selDocEmpIdSortedList;
		List<Employee> setDocEmpIdSortedList;
		/// <summary>
		/// Main doctor among the selected ones; it supplies the NPI and TIN when the main-doctor
		/// radios are checked, and the doctor list reload fills it in when it is null.
		/// </summary>
		Employee selMainDocEmp;
		Employee setMainDocEmp;
		System.Data.DataTable cqmStandardAndVersionDT;
		CqmStandard? cqmStandard;
		CqmVersion? cqmVersion;
		ClinicalQualityMeasureSpecCollection measureSettingsColl;
		ReportingPeriod reportingPeriod;
		List<ClinicalQualityMeasureSpec> measureSettingsList;
		Calculator_Task.CalculationResult calcResult;
		System.Data.DataTable patientResultDT;
		Calculator_Task proc;
		LoadingProgressCtrl loadingProgressCtrl;
		ClinicalQualityMeasureSpecCollection measureSettingsColl_temp;
		ReportingPeriod reportingPeriod_temp;
		StatsType[] selectableStatTypArr;
		#endregion member variables

		#region controls
		private System.ComponentModel.IContainer components;
		private TabControl tc;
		private TabPage patientTP;
		private NORMETOListView selectedPatientsLV;
		private RadioButton selectedPatientsRadBtn;
		private RadioButton allPatientsRadBtn;
		private TabPage criteriaTP;
		private Label patTpOrLbl;
		private Button patTpNextBtn;
		private Button importPatientsBtn;
		private Button addPatientBtn;
		private ColumnHeader acctidCol;
		private ColumnHeader nameCol;
		private ColumnHeader dobCol;
		private Label measuresLbl;
		private Button measureTpCalculateBtn;
		private NORMETOListView selectedMeasuresLV;
		private ColumnHeader numberCol;
		private ColumnHeader versionCol;
		private ColumnHeader descCol;
		private DateTimePicker criteriaTpEndDateDTP;
		private Label criteriaTpEndDateLbl;
		private Label criteriaTpStartDateLbl;
		private Label criteriaTpReportingPeriodLbl;
		private DateTimePicker criteriaTpStartDateDTP;
		private TabPage resultTP;
		private TabControl resultTC;
		private TabPage allPatientsTP;
		private TabPage individualPatientTP;
		private Button resultTpAllPatientsTpExportQrdaCat3Btn;
		private Button resultTpAllPatientsTpExportQrdaCat1Btn;
		private NORMETOListView resultTpAllPatientsTpStandardResultLV;
		private NORMETOListView resultTpIndividualPatientTpResultLV;
		private Label resultTpIndividualPatientTpPatientLbl;
		private ComboBox resultTpIndividualPatientTpPatientCmbBx;
		private Button resultTpIndividualPatientTpExportQrdaCat1Btn;
		private ColumnHeader typeCol;
		private Button criteriaTpSelectAllBtn;
		private Button criteriaTpDeselectAllBtn;
		private Label resultTpAllPatientsTpMeasureLbl;
		private ComboBox resultTpAllPatientsTpMeasureCmbBx;
		private Label resultTpAllPatientsTpStandardLbl;
		private ComboBox resultTpAllPatientsTpStandardCmbBx2;
		private Label resultTpIndividualPatientTpMeasureLbl;
		private ComboBox resultTpIndividualPatientTpMeasureCmbBx;
		private Label resultTpIndividualPatientTpStandardLbl;
		private ComboBox resultTpIndividualPatientTpStandardCmbBx;
		private Label resultTpIndividualPatientTpPopulationLbl;
		private ComboBox resultTpIndividualPatientTpPopulationCmbBx;
		private SplitContainer resultTpAllPatientsTpSplitCont;
		private SplitContainer resultTpAllPatientsTpSplitContSub;
		private NORMETOListView resultTpAllPatientsTpMeasureResultLV;
		private Label resultTpAllPatientsTpPortionLbl;
		private ComboBox resultTpAllPatientsTpPortionCmbBx;
		private Label resultTpAllPatientsTpPopulationLbl;
		private ComboBox resultTpAllPatientsTpPopulationCmbBx;
		private NORMETOListView resultTpAllPatientsTpPortionResultLV;
		private ColumnHeader resultTpAllPatientsTpStandardResultLvStatCol;
		private ColumnHeader resultTpAllPatientsTpStandardResultLvValueCol;
		private ColumnHeader resultTpAllPatientsTpMeasureResultLvStatCol;
		private ColumnHeader resultTpAllPatientsTpMeasureResultLvValueCol;
		private ColumnHeader resultTpAllPatientsTpPortionResultLvStatCol;
		private ColumnHeader resultTpAllPatientsTpPortionResultLvValueCol;
		private ColumnHeader resultTpIndividualPatientTpResultLvStatCol;
		private ColumnHeader resultTpIndividualPatientTpResultLvValueCol;
		private ColumnHeader genderCol;
		private Button clearPatientsBtn;
		private Label criteriaTpVersionLbl;
		private ComboBox criteriaTpVersionCmbBx;
		private Label criteriaTpStandardLbl;
		private ComboBox criteriaTpStandardCmbBx;
		private TabPage doctorTP;
		private NORMETOPanel doctorTpMipsPanel;
		private RadioButton doctorTpMipsIndividualRadBtn;
		private RadioButton doctorTpMipsGroupRadBtn;
		private RadioButton doctorTpMipsNoneRadBtn;
		private NORMETOPanel doctorTpTinPanel;
		private RadioButton doctorTpTinGroupRadBtn;
		private RadioButton doctorTpTinMainDocRadBtn;
		private RadioButton doctorTpTinCustomRadBtn;
		private NORMETOPanel doctorTpNpiPanel;
		private RadioButton doctorTpNpiGroupRadBtn;
		private RadioButton doctorTpNpiMainDocRadBtn;
		private RadioButton doctorTpNpiCustomRadBtn;
		private Label doctorTpMipsSubmissionTypeLbl;
		private Button doctorTpSetDocMainBtn;
		private NORMETOTextBox doctorTpTinTB;
		private Label doctorTpTinLbl;
		private NORMETOTextBox doctorTpNpiTB;
		private Label doctorTpNpiLbl;
		private Label doctorTpDoctorLbl;
		private Button doctorTpRemoveAllDocsBtn;
		private Button doctorTpAddAllDocsBtn;
		private Button doctorTpRemoveDocBtn;
		private ComboBox doctorTpDoctorCmbBx;
		private Button doctorTpAddDocBtn;
		private NORMETOListView doctorTpDoctorLV;
		private ColumnHeader docNameCol;
		private ColumnHeader docNpiCol;
		private ColumnHeader docTinCol;
		private ColumnHeader mainDocCol;
		private Button doctorTpNextBtn;
		private CheckBox doctorTpIncludeRecsWhereDocNotSetCB;
		private CheckBox doctorTpAndIgnoreDocSetForPatCB;
		private MenuStrip menuStrip1;
		private ToolStripMenuItem helpToolStripMenuItem;
		private ToolStripMenuItem cqmDocMI;
		private NumericUpDown criteriaTp_numberOfPatientsToPullNud;
		private Label criteriaTp_numberOfPatientsToPullLbl;
		private Label label1;
		private CheckBox includeTestPatientsCB;
		private CheckBox results_allPat_includeDemogStatsPayerCB;
		private CheckBox results_allPat_includeDemogStatsZipCB;
		private CheckBox results_allPat_includeDemogStatsEthnicityCB;
		private CheckBox results_allPat_includeDemogStatsRaceCB;
		private Label includeDemogStatsLbl;
		private CheckBox results_allPat_includeDemogStatsSexCB;
		private CheckBox includeMedicalRecordsWithIgnoreMuCb;
		private TabPage summaryTP;
		private Button printReportBtn;
		private NORMETOListView summaryLV;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private Button results_summary_refresh_btn;
		private CheckBox results_summary_payer_cb;
		private CheckBox results_summary_zip_cb;
		private CheckBox results_summary_ethnicity_cb;
		private CheckBox results_summary_race_cb;
		private Label label2;
		private CheckBox results_summary_sex_cb;
		private ColumnHeader oncCertifiedCol;
		#endregion controls

		#region member properties
		/// <summary>
		/// Creates the calculator task on first access, with the false flag as written, and returns
		/// that same instance on every later access.
		/// </summary>
		Calculator_Task Proc {
			get {
				if (proc == null)
					proc = new Calculator_Task(false);
				return proc;
			}//end get
		}//end property Proc
		#endregion member properties

		#region button events
		/// <summary>
		/// Stops the calculation task while the form closes. Going through Proc rather than the
		/// field means a task object exists even if none was started, so stop always has an
		/// instance to act on.
		/// </summary>
		private void this_FormClosing(object sender, FormClosingEventArgs e) {
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
			((NORMETOTask)this.Proc).stop(null);
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
		}//end method

		/// <summary>
		/// Follows the standard Windows Forms pattern: designer components are released only on an
		/// explicit dispose, and the base form is disposed in both cases.
		/// </summary>
		protected override void Dispose(bool disposing) {
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
		}//end method

		private void cqmDocMI_Click(object sender, EventArgs e) {
			// Opens the documentation file path from admin settings with the shell's default
			// handler for that file type.
			System.Diagnostics.Process.Start(NORMETOAdmin.get_cqmDocFilePath());
		}//end method

		private void tc_Selected(object sender, TabControlEventArgs e) {
			
		}//end method

		/// <summary>
		/// All-patients mode lets the user include test patients, and locks the hand-picked list
		/// and its Add button.
		/// </summary>
		private void allPatientsRadBtn_CheckedChanged(object sender, EventArgs e) {
			this.includeTestPatientsCB.Enabled = true;
			this.addPatientBtn.Enabled = false;
			this.selectedPatientsLV.Enabled = false;
		}//end method

		/// <summary>
		/// Hand-picked mode unchecks and disables the test-patient option, so it cannot stay
		/// checked in this mode, and unlocks the list and its Add button.
		/// </summary>
		private void selectedPatientsRadBtn_CheckedChanged(object sender, EventArgs e) {
			this.includeTestPatientsCB.Checked = false;
			this.includeTestPatientsCB.Enabled = false;
			this.addPatientBtn.Enabled = true;
			this.selectedPatientsLV.Enabled = true;
		}//end method

		private void addPatientBtn_Click(object sender, EventArgs e) {
			// Opens the patient finder; the chosen patient comes back through the callback below,
			// with the acctid as the sender.
			findPat.getPat(addPatientBtn_PatientSelected, true, false);
		}//end method

		/// <summary>
		/// Callback for the patient finder. The sender must be a string that parses to an acctid of
		/// 1 or more; anything else, including null, shows an error and adds nothing.
		/// </summary>
		private void addPatientBtn_PatientSelected(object sender, EventArgs e) {
			int acctid = 0;
			if(sender == null ||
					!(sender is string) ||
					!int.TryParse((string)sender, out acctid) ||
					acctid < 1) {
				CustomMessageBox.ShowBox("Error", "Could not get patient acctid");
				return;
			}//end if
			Patient pat = null;
			List<AuditLog_RecordAction.AddWrapper> addWrapList = null;
			// Loads the patient's name, gender and date of birth by acctid; if the lookup fails,
			// the list is left as it was.
			if(!NORMETOAdmin.Admin.patientSelectNameGenderDateOfBirth(out pat, acctid, out addWrapList)) {
				CustomMessageBox.ShowBox("Error", "Could not find patient");
				return;
			}//end if
			// Duplicate check by acctid only, so the same patient cannot appear twice even if the
			// loaded record differs.
			Patient foundPat = ValneVo.SearchList_GetFirstMatching(pat, this.patientAcctidSortedList, Patient.CompareAcctid());
			if(foundPat != null) {
				CustomMessageBox.ShowBox("Warning", "This patient has already been selected.");
				return;
			}//end if
			// Inserts at the sorted position so the list stays in acctid order; the ref lets the
			// helper create the list when it is still null.
			ValneVo.InsertIntoSortedList(ref this.patientAcctidSortedList, pat, Patient.CompareAcctid());
			this.selectedPatientsLV_reload();
		}//end method

		private void clearPatientsBtn_Click(object sender, EventArgs e) {
			// Null is the empty state here; the reload treats it like an empty list and leaves the
			// view blank.
			this.patientAcctidSortedList = null;
			this.selectedPatientsLV_reload();
		}//end method

		private void importPatientsBtn_Click(object sender, EventArgs e) {
			// Modal import dialog; any patients it selects arrive through the callback before
			// ShowDialog returns.
			repPage_CQM_importQrdaCat1 frm = new repPage_CQM_importQrdaCat1(importPatientsBtn_ImportedPatientsSelected);
			frm.ShowDialog();
		}//end method

		/// <summary>
		/// Merges imported patients into the acctid-sorted list. A null or empty import, or a
		/// failed merge, leaves both the list and the view unchanged.
		/// </summary>
		private void importPatientsBtn_ImportedPatientsSelected(object sender, repPage_CQM_importQrdaCat1.ImportedPatientsSelected_EventArgs e) {
			if(e == null ||
					!ValneVo.NotNullOrEmpty(e.PatientAcctidSortedList))
				return;
			if(!ValneVo.InsertListIntoSortedList(ref this.patientAcctidSortedList, e.PatientAcctidSortedList, Patient.CompareAcctid(), false))
				return;
			// Switches to hand-picked mode so the imported patients are used; this also fires that
			// radio's handler, which disables the test-patient option.
			this.selectedPatientsRadBtn.Checked = true;
			this.selectedPatientsLV_reload();
		}//end method

		/// <summary>
		/// Rebuilds the patient list view from patientAcctidSortedList, so the rows come out in
		/// acctid order. Each row stores its Patient in Tag.
		/// </summary>
		private void selectedPatientsLV_reload() {
			this.selectedPatientsLV.Items.Clear();
			if(!ValneVo.NotNullOrEmpty(this.patientAcctidSortedList))
				return;
			List<ListViewItem> lviList = null;
			foreach(Patient pat in patientAcctidSortedList) {
				string[] itemArr = new string[4];
				itemArr[0] = pat.acctid.ToString();
				AuditLog_RecordAction.AddWrapper wrap = null;
				itemArr[1] = pat.getName(out wrap);
				string sexStr = string.Empty;
				// Only the codes 'M' and 'F' get a label; any other sex code shows as a blank
				// cell.
				if(pat.patient_sex.Equals('M'))
					sexStr = "Male";
				else if(pat.patient_sex.Equals('F'))
					sexStr = "Female";
				itemArr[2] = sexStr;
				// A missing birthday shows as blank; otherwise, for example, March 7 1985 shows as
				// 03/07/1985.
				itemArr[3] = pat.birthday == null ? string.Empty : pat.birthday.Value.ToString("MM/dd/yyyy");
				ListViewItem item = new ListViewItem(itemArr);
				item.Tag = pat;
				ValneVo.Add(ref lviList, item);
			}//end foreach
			// Rows are collected first and added in one AddRange call instead of one at a time.
			if(ValneVo.NotNullOrEmpty(lviList))
				this.selectedPatientsLV.Items.AddRange(ValneVo.ToArray(lviList));
		}//end method

		/// <summary>
		/// Validates the patient tab before moving to the doctor tab. In all-patients mode nothing
		/// is checked; in hand-picked mode at least one patient is required.
		/// </summary>
		private void patTpNextBtn_Click(object sender, EventArgs e) {
			NORMETOErrorTracker errTracker = new NORMETOErrorTracker();
			if(this.selectedPatientsRadBtn.Checked) {
				if(!ValneVo.NotNullOrEmpty(this.patientAcctidSortedList))
					errTracker.addStr("No patients selected.", true);
			}//end if
			// Only fatal errors block moving on; the tracker's combined message is shown and the
			// tab stays where it is.
			if(errTracker.ContainsFatalError) {
				CustomMessageBox.ShowBox("Warning", errTracker.ErrorMsg);
				return;
			}//end if
			this.tc.SelectedTab = this.doctorTP;
		}//end method

		/// <summary>
		/// Adds the doctor picked in the combo box. SelectedValue must be an int empid of 1 or
		/// more, so a missing or non-numeric value is rejected.
		/// </summary>
		private void doctorTpAddDocBtn_Click(object sender, EventArgs e) {
			if(this.doctorTpDoctorCmbBx.SelectedValue == null ||
					!(this.doctorTpDoctorCmbBx.SelectedValue is int) ||
					(int)this.doctorTpDoctorCmbBx.SelectedValue < 1) {
				CustomMessageBox.ShowBox("Warning", "No doctor selected.", true);
				return;
			}//end if
			int empid = (int)this.doctorTpDoctorCmbBx.SelectedValue;
			// A blank Employee with only empid set serves as the search key for the empid
			// comparers.
			Employee tempEmp = new Employee();
			tempEmp.empid = empid;
			Employee foundEmpSel = ValneVo.SearchList_GetFirstMatching(tempEmp, this.selDocEmpIdSortedList, Employee.CompareEmpid());
			if(foundEmpSel != null) {
				CustomMessageBox.ShowBox("Warning", "Doctor has already been selected.", true);
				return;
			}//end if
			Employee foundEmpAll = ValneVo.SearchList_GetFirstMatching(tempEmp, this.allDocEmpIdSortedList, Employee.CompareEmpid());
			if(foundEmpAll == null) {
				CustomMessageBox.ShowBox("Error", "Error.", true);
				return;
			}//end if
			// The full record from the all-doctors list is stored, not the search key, so name,
			// NPI and TIN are available when the list is shown.
			ValneVo.InsertIntoSortedList(ref this.selDocEmpIdSortedList, foundEmpAll, Employee.CompareEmpid());
			// The MIPS submission type follows the count: two or more selected doctors select
			// group, and one selects individual.
			if(ValneVo.getCount(this.selDocEmpIdSortedList) > 1)
				this.doctorTpMipsGroupRadBtn.Checked = true;
			else
				this.doctorTpMipsIndividualRadBtn.Checked = true;
			this.doctorTpDoctorLV_reload();
		}//end method

		/// <summary>
		/// Removes every highlighted doctor. Rows whose Tag is not an Employee are skipped.
		/// </summary>
		private void doctorTpRemoveDocBtn_Click(object sender, EventArgs e) {
			if(this.doctorTpDoctorLV.SelectedItems == null ||
					this.doctorTpDoctorLV.SelectedItems.Count < 1) {
				CustomMessageBox.ShowBox("Warning", "No doctor selected to remove.", true);
				return;
			}//end if
			foreach(ListViewItem item in this.doctorTpDoctorLV.SelectedItems) {
				if(item.Tag == null ||
						!(item.Tag is Employee))
					continue;
				Employee tempEmp = (Employee)item.Tag;
				ValneVo.RemoveAllMatching(tempEmp, this.selDocEmpIdSortedList, Employee.CompareEmpid());
				// If the removed doctor was the main doctor, it is cleared here, and the reload
				// below picks a new default.
				if(this.selMainDocEmp != null &&
						this.selMainDocEmp.empid.Equals(tempEmp.empid))
					this.selMainDocEmp = null;
			}//end foreach
			// The MIPS type is recomputed from the new count, e.g. going from 2 doctors to 1
			// switches back to individual.
			if(ValneVo.getCount(this.selDocEmpIdSortedList) > 1)
				this.doctorTpMipsGroupRadBtn.Checked = true;
			else
				this.doctorTpMipsIndividualRadBtn.Checked = true;
			this.doctorTpDoctorLV_reload();
		}//end method

		/// <summary>
		/// Only the first highlighted row is used when several are selected.
		/// </summary>
		private void doctorTpSetDocMainBtn_Click(object sender, EventArgs e) {
			if(this.doctorTpDoctorLV.SelectedItems == null ||
					this.doctorTpDoctorLV.SelectedItems.Count < 1 ||
					this.doctorTpDoctorLV.SelectedItems[0].Tag == null ||
					!(this.doctorTpDoctorLV.SelectedItems[0].Tag is Employee)) {
				CustomMessageBox.ShowBox("Warning", "No doctor selected to set as main doctor.", true);
				return;
			}//end if
			Employee item = (Employee)this.doctorTpDoctorLV.SelectedItems[0].Tag;
			this.selMainDocEmp = item;
			this.doctorTpDoctorLV_reload();
		}//end method

		/// <summary>
		/// Adds every doctor in the all-doctors list that is not already selected, so running it
		/// twice adds nothing more.
		/// </summary>
		private void doctorTpAddAllDocsBtn_Click(object sender, EventArgs e) {
			if(!ValneVo.NotNullOrEmpty(this.allDocEmpIdSortedList))
				return;
			foreach(Employee tempEmp in this.allDocEmpIdSortedList) {
				Employee foundEmpSel = ValneVo.SearchList_GetFirstMatching(tempEmp, this.selDocEmpIdSortedList, Employee.CompareEmpid());
				if(foundEmpSel != null)
					continue;
				ValneVo.InsertIntoSortedList(ref this.selDocEmpIdSortedList, tempEmp, Employee.CompareEmpid());
			}//end foreach
			if(ValneVo.getCount(this.selDocEmpIdSortedList) > 1)
				this.doctorTpMipsGroupRadBtn.Checked = true;
			else
				this.doctorTpMipsIndividualRadBtn.Checked = true;
			this.doctorTpDoctorLV_reload();
		}//end method

		/// <summary>
		/// Clears all selected doctors and the main doctor. With a null list the count is 0, so the
		/// MIPS radio falls to individual.
		/// </summary>
		private void doctorTpRemoveAllDocsBtn_Click(object sender, EventArgs e) {
			this.selDocEmpIdSortedList = null;
			this.selMainDocEmp = null;
			if(ValneVo.getCount(this.selDocEmpIdSortedList) > 1)
				this.doctorTpMipsGroupRadBtn.Checked = true;
			else
				this.doctorTpMipsIndividualRadBtn.Checked = true;
			this.doctorTpDoctorLV_reload();
		}//end method

		/// <summary>
		/// Fills the NPI from the company's group NPI for this location. A bool passed as the
		/// sender is read as a flag that hides the missing-NPI warning; a normal click sends the
		/// control itself, so the warning shows.
		/// </summary>
		private void doctorTpNpiGroupRadBtn_CheckedChanged(object sender, EventArgs e) {
			bool? ignoreErrorMsg = null;
			if(sender != null &&
					sender is bool)
				ignoreErrorMsg = (bool)sender;
			// The handler also fires when this radio is cleared, and that case must not overwrite
			// the box.
			if(!this.doctorTpNpiGroupRadBtn.Checked)
				return;
			// The box is emptied first, so a failed lookup leaves it blank instead of showing a
			// previous NPI.
			this.doctorTpNpiTB.ReadOnly = false;
			this.doctorTpNpiTB.Text = string.Empty;
			this.doctorTpNpiTB.ReadOnly = true;
			string npi = this.comp.getGroupNPI(this.locid);
			if(string.IsNullOrEmpty(npi)) {
				if(ignoreErrorMsg != null &&
						ignoreErrorMsg.Value == true)
					return;
				StringBuilder sb = new StringBuilder("NPI is not set for the company (locid: ").Append(this.locid).Append(").");
				sb.Append(Environment.NewLine);
				sb.Append("Please set NPI for this location in Admin->Company.");
				CustomMessageBox.ShowBox("Warning", sb.ToString(), true);
				return;
			}//end if
			// A found NPI is shown read-only, so the derived value cannot be edited by hand.
			this.doctorTpNpiTB.ReadOnly = false;
			this.doctorTpNpiTB.Text = npi;
			this.doctorTpNpiTB.ReadOnly = true;
		}//end method

		/// <summary>
		/// Takes the NPI from the current main doctor. It warns and leaves the box empty if no main
		/// doctor is set or that doctor has no NPI.
		/// </summary>
		private void doctorTpNpiMainDocRadBtn_CheckedChanged(object sender, EventArgs e) {
			if(!this.doctorTpNpiMainDocRadBtn.Checked)
				return;
			this.doctorTpNpiTB.ReadOnly = false;
			this.doctorTpNpiTB.Text = string.Empty;
			this.doctorTpNpiTB.ReadOnly = true;
			if(this.selMainDocEmp == null) {
				CustomMessageBox.ShowBox("Warning", "A doctor has not been set as the main doctor.", true);
				return;
			}//end if
			string npi = this.selMainDocEmp.npi;
			if(string.IsNullOrEmpty(npi)) {
				CustomMessageBox.ShowBox("Warning", "The selected main doctor does not have a set NPI.", true);
				return;
			}//end if
			this.doctorTpNpiTB.ReadOnly = false;
			this.doctorTpNpiTB.Text = npi;
			this.doctorTpNpiTB.ReadOnly = true;
		}//end method

		/// <summary>
		/// Custom mode makes the box editable and blank so the user can type an NPI.
		/// </summary>
		private void doctorTpNpiCustomRadBtn_CheckedChanged(object sender, EventArgs e) {
			if(!this.doctorTpNpiCustomRadBtn.Checked)
				return;
			this.doctorTpNpiTB.ReadOnly = false;
			this.doctorTpNpiTB.Text = string.Empty;
		}//end method

		/// <summary>
		/// Same flow as the group NPI handler, but reads the location's tax id, and a bool sender
		/// hides the missing-TIN warning.
		/// </summary>
		private void doctorTpTinGroupRadBtn_CheckedChanged(object sender, EventArgs e) {
			bool? ignoreErrorMsg = null;
			if(sender != null &&
					sender is bool)
				ignoreErrorMsg = (bool)sender;
			if(!this.doctorTpTinGroupRadBtn.Checked)
				return;
			this.doctorTpTinTB.ReadOnly = false;
			this.doctorTpTinTB.Text = string.Empty;
			this.doctorTpTinTB.ReadOnly = true;
			string tin = this.comp.getTaxID(this.locid);
			if(string.IsNullOrEmpty(tin)) {
				if(ignoreErrorMsg != null &&
							ignoreErrorMsg.Value == true)
						return;
				StringBuilder sb = new StringBuilder("TIN is not set for the company (locid: ").Append(this.locid).Append(").");
				sb.Append(Environment.NewLine);
				sb.Append("Please set TIN for this location in Admin->Company.");
				CustomMessageBox.ShowBox("Warning", sb.ToString(), true);
				return;
			}//end if
			this.doctorTpTinTB.ReadOnly = false;
			this.doctorTpTinTB.Text = tin;
			this.doctorTpTinTB.ReadOnly = true;
		}//end method

		/// <summary>
		/// Takes the TIN from the current main doctor, with the same warnings as the NPI version
		/// when no main doctor or TIN is set.
		/// </summary>
		private void doctorTpTinMainDocRadBtn_CheckedChanged(object sender, EventArgs e) {
			if(!this.doctorTpTinMainDocRadBtn.Checked)
				return;
			this.doctorTpTinTB.ReadOnly = false;
			this.doctorTpTinTB.Text = string.Empty;
			this.doctorTpTinTB.ReadOnly = true;
			if(this.selMainDocEmp == null) {
				CustomMessageBox.ShowBox("Warning", "A doctor has not been set as the main doctor.", true);
				return;
			}//end if
			string tin = this.selMainDocEmp.taxid;
			if(string.IsNullOrEmpty(tin)) {
				CustomMessageBox.ShowBox("Warning", "The selected main doctor does not have a set TIN.", true);
				return;
			}//end if
			this.doctorTpTinTB.ReadOnly = false;
			this.doctorTpTinTB.Text = tin;
			this.doctorTpTinTB.ReadOnly = true;
		}//end method

		/// <summary>
		/// Custom mode makes the TIN box editable and clears it for user input.
		/// </summary>
		private void doctorTpTinCustomRadBtn_CheckedChanged(object sender, EventArgs e) {
			if(!this.doctorTpTinCustomRadBtn.Checked)
				return;
			this.doctorTpTinTB.ReadOnly = false;
			this.doctorTpTinTB.Text = string.Empty;
		}//end method

		/// <summary>
		/// Rebuilds the doctor list view, sorted by last name for display, and marks the main
		/// doctor. It may also set the main doctor, which the remove and add handlers rely on.
		/// </summary>
		private void doctorTpDoctorLV_reload() {
			this.doctorTpDoctorLV.Items.Clear();
			if(!ValneVo.NotNullOrEmpty(this.selDocEmpIdSortedList))
				return;
			// Sorting is done on a copy, so selDocEmpIdSortedList stays in empid order for the
			// binary-search helpers.
			List<Employee> sortedDocEmpList = ValneVo.getNewList(this.selDocEmpIdSortedList);
			ValneVo.Sort(ref sortedDocEmpList, Employee.CompareLastName());
			// The default main doctor is the first entry in empid order, not the first row on
			// screen. With empids 7 and 3 selected, doctor 3 becomes main even if doctor 7 sorts
			// first by last name.
			if(this.selMainDocEmp == null)
				this.selMainDocEmp = this.selDocEmpIdSortedList[0];
			List<ListViewItem> lviList = null;
			foreach(Employee docEmp in sortedDocEmpList) {
				string[] itemArr = new string[4];
				itemArr[0] = docEmp.getProName();
				itemArr[1] = docEmp.npi;
				itemArr[2] = docEmp.taxid;
				string mainDocStr = "No";
				// The main doctor is matched by empid, not by reference, so a different object for
				// the same doctor still shows Yes.
				if(this.selMainDocEmp != null &&
						this.selMainDocEmp.empid.Equals(docEmp.empid))
					mainDocStr = "Yes";
				itemArr[3] = mainDocStr;
				ListViewItem item = new ListViewItem(itemArr);
				item.Tag = docEmp;
				ValneVo.Add(ref lviList, item);
			}//end foreach
			// lviList holds at least one row here, because an empty selection returned earlier.
			this.doctorTpDoctorLV.Items.AddRange(ValneVo.ToArray(lviList));
		}//end method
		#endregion button events
	}//end class
}//end namespace
