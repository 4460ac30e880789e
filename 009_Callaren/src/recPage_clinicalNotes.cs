/*
 * Shows and edits the clinical notes of one account in a single shared window, with the account's
 * notes listed on the left and one note in an editor on the right. The static show creates or
 * reuses that one window on the main page's UI thread, and clear and the closing handler drop the
 * static reference under the same lock. load fills the doctor and type choices, refreshes the list
 * from the database, then puts a note in the editor. Save and delete act on the note in the
 * editor, then reload the list and the editor.
 */
using ElteVel;
using VelteRix;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.printing;
using normeto.opti.utilities;
using static DORSAREN.NORMETOComboBox;

namespace Callaren
{
	public partial class recPage_clinicalNotes : Form
	{
		/// <summary>
		/// Lock taken while closing; when show builds the form it is the same object as
		/// clinicalNoteFormLockObj, so closing, show and clear exclude one another.
		/// </summary>
		private readonly object lockObj;

		/// <summary>
		/// Employees sorted by empid so the list and the editor can find a note's employee by id
		/// with the empid comparer.
		/// </summary>
		private List<Employee> empIdSortedList;
		private DataTable empDT;

		private DataTable clinicalNoteTypeEnumDT;

		private int acctid;

		/// <summary>
		/// Container behind the list view; load replaces it with an empty one and
		/// reloadClinicalNoteLV refreshes the stored notes into it.
		/// </summary>
		private ClinicalNote.ListContainer clinicalNoteListCont;
		/// <summary>
		/// Makes the audit "View" entry for the listed notes happen once per form instance rather
		/// than on every reload.
		/// </summary>
		private bool loggedClinicalListCont;

		/// <summary>
		/// Deep copy of the note as last loaded, which revertClinicalNote loads back into the
		/// editor.
		/// </summary>
		private ClinicalNote clinicalNote_old;
		/// <summary>
		/// Note shown in the editor; getClinicalNote writes the controls into it, and save and
		/// delete act on it.
		/// </summary>
		private ClinicalNote clinicalNote_curr;

		public bool readOnly;

		#region Form
		private static readonly object clinicalNoteFormLockObj = new object();
		private static recPage_clinicalNotes clinicalNoteForm = null;
		/// <summary>
		/// Holds the static lock across a synchronous UI-thread call, so two callers cannot both
		/// create a window; an existing window is rebound to the new acctid, reloaded, restored
		/// from minimized and brought to front.
		/// </summary>
		public static void show(int acctid)
		{
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start (1)"));

			lock (clinicalNoteFormLockObj)
			{
				TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start (2)"));

				if (clinicalNoteForm == null)
				{
					//do new
					UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)(() =>
					{
						clinicalNoteForm = new recPage_clinicalNotes(acctid, clinicalNoteFormLockObj);
						clinicalNoteForm.Show();
					}));
				}
				else
				{
					//setMembers then call load to bring to front
					UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)(() =>
					{
						clinicalNoteForm.setMembers(acctid, null, false);
						clinicalNoteForm.load();
						clinicalNoteForm.Visible = true;
						if (clinicalNoteForm.WindowState.Equals(FormWindowState.Minimized))
							clinicalNoteForm.WindowState = FormWindowState.Normal;
						clinicalNoteForm.BringToFront();
					}));
				}
			}
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
		}

		/// <summary>
		/// Detaches the closing handler before Close and then clears the static reference itself,
		/// all inside the lock on the UI thread.
		/// </summary>
		public static void clear()
		{
			UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)(() =>
			{
				lock (clinicalNoteFormLockObj)
				{
					if (clinicalNoteForm == null)
						return;

					clinicalNoteForm.FormClosing -= new FormClosingEventHandler(this_FormClosing);
					clinicalNoteForm.Close();
					clinicalNoteForm = null;
				}
			}));
		}

		/// <summary>
		/// Clears the static reference only when the closing form is the one held there.
		/// </summary>
		private static void this_FormClosing(object sender, FormClosingEventArgs e)
		{
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
			if (sender == null || !(sender is recPage_clinicalNotes))
			{
				TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end (1)"));
				return;
			}

			recPage_clinicalNotes clinicalNoteFormTemp = (recPage_clinicalNotes)sender;

			lock (clinicalNoteFormTemp.lockObj)
			{
				if (clinicalNoteFormTemp == clinicalNoteForm)
					clinicalNoteForm = null;
			}

			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end (2)"));
		}
		#endregion

		#region standard
		private IContainer components = null;
		private recPage_clinicalNotes()
		{
		}

		/// <summary>
		/// Builds the form with acctid 0 and no lock of its own, so a private lock is made.
		/// </summary>
		public recPage_clinicalNotes(ClinicalNote.ListContainer clinicalNoteListCont)
			: this(0, clinicalNoteListCont, null, false)
		{
		}

		public recPage_clinicalNotes(int acctid, object lockObj)
			: this(acctid, null, null, false, lockObj)
		{
		}

		/// <summary>
		/// Builds a form that shows the given note; with readOnly true it is shown without the
		/// list.
		/// </summary>
		public recPage_clinicalNotes(ClinicalNote clinicalNote, bool readOnly)
			: this(0, null, clinicalNote, readOnly)
		{
		}

		/// <summary>
		/// InitializeComponent must run before any control is touched, and setMembers before load,
		/// since load reads acctid and readOnly.
		/// </summary>
		private recPage_clinicalNotes(int acctid, ClinicalNote.ListContainer clinicalNoteListCont, ClinicalNote clinicalNote, bool readOnly, object lockObj = null)
			: this()
		{
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
			if(lockObj != null)
				this.lockObj = lockObj;
			else
				this.lockObj = new object();
			InitializeComponent();
			FormClosing += new FormClosingEventHandler(this_FormClosing);

			//for adjusting the Dropdown with on the comboboxes.
			emp_cmbBx.DropDown += new EventHandler(AdjustWidthComboBox_DropDown);	

			// Keeps the editor side at its size when the form resizes, so the list side takes the
			// change; its minimum is the designer's splitter distance of 279 and the splitter
			// cannot be dragged.
			splitContainer1.FixedPanel = FixedPanel.Panel2;
			splitContainer1.Panel2MinSize = splitContainer1.SplitterDistance;
			splitContainer1.IsSplitterFixed = true;
			setControlTags();
			setMembers(acctid, clinicalNoteListCont, readOnly);
			load(clinicalNote);
			
			// In read-only mode the editor panel is moved straight onto the form and the list is
			// dropped; sizes of 0 remove the minimum and maximum limits.
			if (readOnly)
			{
				splitContainer1.Panel1.Controls.Remove(clinicalNote_lv);
				splitContainer1.Panel2.Controls.Remove(cniPanel1);
				this.Controls.Remove(splitContainer1);
				this.Controls.Add(cniPanel1);
				this.MinimumSize = new Size(0, 0);
				this.MaximumSize = new Size(0, 0);
			}
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
		}

		private void setMembers(int acctid, ClinicalNote.ListContainer clinicalNoteListCont, bool readOnly)
		{
			this.acctid = acctid;
			this.clinicalNoteListCont = clinicalNoteListCont;

			this.readOnly = readOnly;
		}

		private void setControlTags()
		{
			note_rtb.Tag = new NORMETOControl.ControlTag("Note");
			date_dtp.Tag = new NORMETOControl.ControlTag("Date & Time");
		}
		#endregion

		#region general load
		/// <summary>
		/// In edit mode Delete appears only for a note that has an id; read-only disables every
		/// button and input and locks the text.
		/// </summary>
		private void setUiForMode()
		{
			if(!readOnly)
			{
				deleteBtn.Visible = deleteBtn.Enabled = (clinicalNote_curr != null && clinicalNote_curr.id != null);
			}
			else
			{
				newSelectBtn.Visible = newSelectBtn.Enabled
					= saveBtn.Visible = saveBtn.Enabled
					= deleteBtn.Visible = deleteBtn.Enabled
					= emp_cmbBx.Enabled = type_cmbBx.Enabled = date_dtp.Enabled = false;
			}
			note_rtb.ReadOnly = readOnly;
		}
		/// <summary>
		/// Choices are filled before the list because the list looks up employee names in
		/// empIdSortedList. The editor gets the first listed note, else the given note in read-only
		/// mode only, else a new blank note.
		/// </summary>
		private void load(ClinicalNote clinicalNote = null)
		{
			setUiForMode();
			loadProviderUI();

			clinicalNoteListCont = new ClinicalNote.ListContainer();
			reloadClinicalNoteLV();

			if (ClinicalNote.ListContainer.NotNullOrEmpty(clinicalNoteListCont))
				loadClinicalNote(clinicalNoteListCont.list[0]);
			else if (readOnly && clinicalNote != null)
				loadClinicalNote(clinicalNote);
			else
				newClinicalNote();
		}
		/// <summary>
		/// Does nothing in read-only mode; otherwise fetches the account's notes and merges them
		/// into clinicalNoteListCont as of refreshTime.
		/// </summary>
		private void reloadClinicalNoteLV()
		{
			if (readOnly)
				return;

			clinicalNote_lv.Items.Clear();

			DateTime refreshTime = NORMETOClock.getNow();

			ClinicalNote.ListContainer refreshList = new ClinicalNote.ListContainer();
			refreshList.selectForPat(acctid, false);

			NORMETOObjectRefresh<ClinicalNote> refreshObj = new NORMETOObjectRefresh<ClinicalNote>(refreshList.list);
			refreshObj.alAddWrapList = refreshList.alAddWrapList;
			clinicalNoteListCont.refreshFromUtdList(refreshObj, refreshTime);

			if (!loggedClinicalListCont && clinicalNoteListCont != null)
			{
				AuditLog_RecordAction.convertAndAdd(clinicalNoteListCont.alAddWrapList,
					NORMETOAdmin.DataActionType.View, "Displaying Clinical Note details in list", null);
				loggedClinicalListCont = true;
			}

			if (ClinicalNote.ListContainer.NotNullOrEmpty(clinicalNoteListCont))
			{
				foreach (ClinicalNote clinicalNote in clinicalNoteListCont.list)
				{
					string dateStr = clinicalNote.date.Value.ToString("MM/dd/yyyy h:mm tt");

					StringBuilder empStr = new StringBuilder();
					// Employee column shows "None" for an id of 0 or less, the name with "
					// (Inactive)" if inactive, or a missing-employee text with the id when it is
					// not in the list.
					if (clinicalNote.empid > 0)
					{
						Employee emp = ValneVo.SearchList_GetFirstMatching(new Employee(clinicalNote.empid), empIdSortedList, (IComparer<Employee>)NORMETOObject.CompareEmpid());
						if (emp != null)
						{
							empStr.Append(emp.getProName());
							if (!emp.active)
								empStr.Append(" (Inactive)");
						}
						else
							empStr.Append("Missing Employee (Employee ID: ").Append(clinicalNote.empid.ToString()).Append(")");
					}
					else
						empStr.Append("None");

					string typeStr = MeldeVo.GetEnumDescription(clinicalNote.type);

					StringBuilder noteStr = new StringBuilder();
					if (!string.IsNullOrEmpty(clinicalNote.note))
					{
						// A 120-character note shows its first 50 characters and "..."; a note of
						// exactly 50 is shown whole.
						if (clinicalNote.note.Length > 50)
							noteStr.Append(NORMETOString.substring(clinicalNote.note, 0, 50)).Append("...");
						else
							noteStr.Append(clinicalNote.note);
					}

					ListViewItem lvi = new ListViewItem(new string[]
					{
						dateStr,
						empStr.ToString(),
						typeStr,
						noteStr.ToString()
					});
					// The note object rides on the row so a double-click loads that same object.
					lvi.Tag = clinicalNote;
					clinicalNote_lv.Items.Add(lvi);
				}
			}
			clinicalNote_lv.resizeColumns();
		}

		private void loadProviderUI()
		{
			Employee[] empArr = NORMETOAdmin.Admin.getAllEmps(true, true);
			empIdSortedList = NORMETOArray.ToList(empArr, false);
			ValneVo.Sort(ref empIdSortedList, Employee.CompareEmpid());

			empDT = Employee.getDT(empIdSortedList, false);
			// Each combo box gets its own BindingContext so its selection is tracked apart from
			// other bound controls; the value members make SelectedValue the employee id and the
			// enum value that getClinicalNote casts.
			emp_cmbBx.BindingContext = new BindingContext();
			emp_cmbBx.DataSource = empDT;
			emp_cmbBx.DisplayMember = "EmpName";
			emp_cmbBx.ValueMember = "Empid";

			clinicalNoteTypeEnumDT = MeldeVo.enumToDataTable(typeof(ClinicalNote.ClinicalNoteTypeEnum), false);

			type_cmbBx.BindingContext = new BindingContext();
			type_cmbBx.DataSource = clinicalNoteTypeEnumDT;
			type_cmbBx.DisplayMember = "EnumDesc";
			type_cmbBx.ValueMember = "EnumObj";
		}
		#endregion

		#region lv
		#endregion

		#region clinicalNote
		/// <summary>
		/// Creates an unsaved note for the account and loads it, which also snapshots it into
		/// clinicalNote_old.
		/// </summary>
		private void newClinicalNote()
		{
			clinicalNote_old = null;

			DateTime now = DateTime.Now;
			date_dtp.Value = now;

			clinicalNote_curr = new ClinicalNote(acctid);

			loadClinicalNote(clinicalNote_curr);
		}
		/// <summary>
		/// Controls are reset first, so a null note leaves a blank editor. The doctor is selected
		/// only if the employee is in the sorted list, otherwise it stays at 0. The copy is taken
		/// after the controls are set, and clinicalNote_curr becomes the passed object itself,
		/// which may be a list row's note.
		/// </summary>
		private void loadClinicalNote(ClinicalNote clinicalNote)
		{
			clinicalNote_old = null;

			date_dtp.Value = NORMETOAdmin.Admin.getWStime();
			emp_cmbBx.SelectedValue = 0;
			type_cmbBx.SelectedValue = 0;
			note_rtb.Text = String.Empty;

			if (clinicalNote == null)
				return;

			// A view is audited only in edit mode and only while audit logging is on.
			if (!readOnly && AuditLog_Status.auditLogIsEnabled())
			{
				AuditLog_RecordAction.add(new AuditLog_RecordAction(clinicalNote.acctid, null, false, clinicalNote.id, null,
					"clinical_note", clinicalNote.sourceTableNumber, null,
					NORMETOAdmin.DataType.ClinicalNote, default(NORMETOAdmin.DataViewType),
					NORMETOAdmin.DataActionType.View, false)
				{
					description = "Displaying Clinical Note"
				});
			}

			if (clinicalNote.date != null)
				date_dtp.Value = clinicalNote.date.Value;

			note_rtb.Text = clinicalNote.note;
			
			Employee emp = null;
			if (clinicalNote.empid > 0)
			{
				emp = ValneVo.SearchList_GetFirstMatching(new Employee(clinicalNote.empid), empIdSortedList, Employee.CompareEmpid());
				if (emp != null)
					emp_cmbBx.SelectedValue = clinicalNote.empid;
			}

			type_cmbBx.SelectedValue = clinicalNote.type;

			clinicalNote_old = NORMETOObject.MakeCopy<ClinicalNote>(clinicalNote, true, true);
			clinicalNote_curr = clinicalNote;

			setUiForMode();

			note_rtb.Focus();
		}

		/// <summary>
		/// On failed validation only a warning is shown; otherwise the note is inserted or updated,
		/// then the list is refreshed and the note reloaded, so Delete shows once the note has an
		/// id.
		/// </summary>
		private void saveClinicalNote()
		{
			string errMsg = null;
			if (!getClinicalNote(out errMsg))
			{
				if (!string.IsNullOrEmpty(errMsg))
					CustomMessageBox.ShowBox("Warning", errMsg);
				return;
			}

			clinicalNote_curr.sqlInsertUpdate<ClinicalNote>(NORMETOAdmin.DataViewType.ClinicalNote, true);
			reloadClinicalNoteLV();

			loadClinicalNote(clinicalNote_curr);
		}
		private void revertClinicalNote()
		{
			loadClinicalNote(clinicalNote_old);
		}
		/// <summary>
		/// Deletes the note in the editor, refreshes the list and starts a new blank note.
		/// </summary>
		private void deleteClinicalNote()
		{
			clinicalNote_curr.sqlDelete(NORMETOAdmin.DataViewType.ClinicalNote);
			reloadClinicalNoteLV();

			newClinicalNote();
		}

		/// <summary>
		/// Copies every control into clinicalNote_curr even when validation fails; only empty note
		/// text fails, giving the message in errMsg.
		/// </summary>
		private bool getClinicalNote(out string errMsg)
		{
			errMsg = null;
			bool result = true;
			StringBuilder str = new StringBuilder();

			if (string.IsNullOrEmpty(note_rtb.Text))
			{
				result = false;
				str.Append("Clinical Note note missing.\r\n");
			}

			clinicalNote_curr.acctid = acctid;
			clinicalNote_curr.date = date_dtp.Value;
			clinicalNote_curr.empid = (int)emp_cmbBx.SelectedValue;
			clinicalNote_curr.type = (ClinicalNote.ClinicalNoteTypeEnum)type_cmbBx.SelectedValue;
			clinicalNote_curr.note = note_rtb.Text;

			if (!result)
				errMsg = str.ToString();
			return result;
		}
		#endregion

		#region click
		private void clinicalNote_lv_DoubleClick(object sender, EventArgs e)
		{
			// Ignores the double-click unless a row is selected and its Tag holds a ClinicalNote.
			if (clinicalNote_lv.SelectedItems.Count < 1 || clinicalNote_lv.SelectedItems[0].Tag == null || !(clinicalNote_lv.SelectedItems[0].Tag is ClinicalNote))
				return;

			ClinicalNote clinicalNote = (ClinicalNote)clinicalNote_lv.SelectedItems[0].Tag;
			loadClinicalNote(clinicalNote);
		}

		private void newBtn_Click(object sender, EventArgs e)
		{
			newClinicalNote();
		}

		private void saveBtn_Click(object sender, EventArgs e)
		{
			saveClinicalNote();
		}

		private void revertBtn_Click(object sender, EventArgs e)
		{
			revertClinicalNote();
		}

		private void deleteBtn_Click(object sender, EventArgs e)
		{
			deleteClinicalNote();
		}

		private void refreshBtn_Click(object sender, EventArgs e)
		{
			reloadClinicalNoteLV();
		}

		#endregion
	}
}
