/*
 * A Windows Forms dialog that lists employees, computers and, in contacts mode, instant-message
 * threads as rows with checkboxes. The form runs in one of two modes, and each mode keeps one
 * shared instance in a static field. In select mode, the caller passes a starting selection and a
 * handler; checking rows updates sorted id and name lists, and Save hands the matching Employee
 * and Computer objects to the handler, then closes the form. In contacts mode, the form hides
 * instead of closing, and Save or a double-click builds a member list plus the chosen sender,
 * reuses or creates a matching IM thread, and opens it in the viewer. Each show call runs
 * setMembers first and then reload, which runs reloadData before reloadUI. Shared data-handler
 * lists are read under their own lock objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using normeto;
using normeto.opti.utilities;
using normeto.libs.Messaging;

namespace normeto.libs
{
	/// <summary>
	/// Each instance keeps one Mode for its whole life, and the constructor wires the controls and
	/// close handlers for that mode.
	/// </summary>
	public class SelectEmployees : Form
	{
		/// <summary>
		/// Contacts keeps the form alive and opens IM threads. Select returns the checked rows to a
		/// caller's handler and then closes.
		/// </summary>
		public enum Mode
		{
			Contacts,
			Select
		}

		/// <summary>
		/// Created on the first showContacts call. Closing only hides this form, so only clear sets
		/// this field back to null.
		/// </summary>
		private static SelectEmployees contactsForm = null;
		/// <summary>
		/// Passed into the contacts instance as its lockObj, and locked by clear while that
		/// instance is closed and forgotten.
		/// </summary>
		private static readonly object contactsFormLockObj = new object();
	
		/// <summary>
		/// Set back to null by this_FormClosed, so the next showSelect call after a close builds a
		/// new form.
		/// </summary>
		private static SelectEmployees selectForm = null;
		private static readonly object selectFormLockObj = new object();

		/// <summary>
		/// Unhides and raises the existing contacts form, or creates it on first use. It then
		/// resets the members with a title only. Null lists do not replace the stored selection
		/// lists, so rows checked earlier stay checked across openings.
		/// </summary>
		public static void showContacts()
		{
			if (contactsForm == null)
			{
				contactsForm = new SelectEmployees(Mode.Contacts, contactsFormLockObj);
				contactsForm.Show();
			}
			else
			{
				contactsForm.Visible = true;
				contactsForm.BringToFront();
			}
            contactsForm.setMembers("Contacts");
			contactsForm.reload();
		}

        /// <summary>
        /// Creates or raises the single select form and loads the caller's settings into it. If a
        /// select form is already open, its handler, limit and exclusive lists are replaced, so
        /// only the latest caller is notified on Save.
        /// </summary>
        public static void showSelect(string title, List<int> selEmpidList, List<int> prevSelEmpidList, List<string> selCompNameList, List<string> prevSelCompNameList, EventHandler<SelectEmployeesEventArgs> eh, RALNEDORMessageThread thread = null, bool readOnly = false, List<int> exclusiveEmpidList = null, List<string> exclusiveCompNameList = null, int? selectionLimit = null)
		{
            if (selectForm == null)
            {
                selectForm = new SelectEmployees(Mode.Select, selectFormLockObj);
                selectForm.Show();
            }
            else
				selectForm.BringToFront();
			selectForm.setMembers(title, selEmpidList, prevSelEmpidList, selCompNameList, prevSelCompNameList, eh, thread, readOnly, exclusiveEmpidList, exclusiveCompNameList, selectionLimit);
			selectForm.reload();
		}
		
		/// <summary>
		/// Runs on the UI thread through the main page control and drops both shared forms, so the
		/// next show call builds new ones. For the contacts form, Close is cancelled by
		/// this_FormClosing, which hides the form instead.
		/// </summary>
		public static void clear()
		{
			UIHelper.UIThreadInvoke(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate
			{
				lock(contactsFormLockObj)
				{
					if (contactsForm != null)
					{
						contactsForm.Close();
						contactsForm = null;
					}
				}
			
				lock(selectFormLockObj)
				{
					if (selectForm != null)
					{
						selectForm.Close();
						selectForm = null;
					}
				}
			}));
		}

		/// <summary>
		/// Holds the static lock passed in by the show method, or a new object when null is passed.
		/// </summary>
		private readonly object lockObj;
		
		private Mode mode;

		/// <summary>
		/// Working copy of the data handler's employee list. reloadData sorts it by first name and
		/// filters it to the chosen group, and save re-sorts it by empid before its lookups.
		/// </summary>
		private List<Employee> empList;
		/// <summary>
		/// Checked employee ids, kept in sorted order by InsertIntoSortedList in empLV_ItemChecked.
		/// setMembers guarantees the list is not null.
		/// </summary>
		private List<int> selEmpidList;
		private List<int> prevSelEmpidList;
		/// <summary>
		/// When this list or exclusiveCompNameList is non-empty, only the listed employees and
		/// computers are shown, and the signed-in user and this host are no longer hidden.
		/// </summary>
		private List<int> exclusiveEmpidList;

		/// <summary>
		/// Set to an empty list whenever a group other than ALL is selected, so a group view shows
		/// no computers.
		/// </summary>
		private List<Computer> compList;
		private List<string> selCompNameList;
		private List<string> prevSelCompNameList;
		private List<string> exclusiveCompNameList;

        /// <summary>
        /// Maximum number of checked rows. Null or a negative value means no limit. Zero means even
        /// the row just checked is unchecked again.
        /// </summary>
        private int? selectionLimit;

        /// <summary>
        /// In read-only mode, only checked rows are listed, every check click is reverted, and save
        /// does not call the handler.
        /// </summary>
        private bool readOnly = false;

		/// <summary>
		/// Caller's handler. save calls it in select mode with a null sender.
		/// </summary>
		private EventHandler<SelectEmployeesEventArgs> eh;
		
		/// <summary>
		/// Loaded once in the constructor. comboBoxGroups puts ALL at index 0, so group i is at
		/// combo index i+1.
		/// </summary>
		private List<NORMETOGroupItem> empGroups;
		
		/// <summary>
		/// Set by setMembers. In contacts mode, save overwrites it with the found or created IM
		/// thread.
		/// </summary>
		RALNEDORMessageThread thread;
		/// <summary>
		/// Assigned only in the contacts-mode branch of the constructor, so it stays null in select
		/// mode.
		/// </summary>
		RALNEDORMessage.Settings messagingSettings;

		private System.ComponentModel.IContainer components = null;

		private NORMETOListView empLV;
		private ColumnHeader entityName;
		private ColumnHeader entityTypeColumn;
		private Label titleLbl;
		private Button closeBtn;
		private Button saveAndCloseBtn;
		private CheckBox showEmpsOnlyCB;
		private CheckBox showCompsOnlyCB;
		private ColumnHeader lastLoginDateColumn;
		private ComboBox comboBoxGroups;
		private CheckBox showImThreadsOnlyCB;
		private Label sendFrom_lbl;
		private RadioButton sendFrom_comp_radBtn;
		private RadioButton sendFrom_me_radBtn;
		private TextBox threadName_tb;
		private Label threadName_lbl;
		
		private SelectEmployees(Mode mode, object lockObj)
		{
			if (lockObj != null)
				this.lockObj = lockObj;
			else
				this.lockObj = new object();
			
			this.mode = mode;
			
			// Groups are loaded once per instance, and reloadData only reads them, so this form
			// never sees groups added later.
			this.empGroups = EmployeeGroup.getAllGroups();
			
			InitializeComponent();
			
			CrystalGUI.updateGUIcolors(this);
			
			// A single assignment chain makes all five sender and conversation-name controls
			// visible only in contacts mode.
			sendFrom_lbl.Visible = sendFrom_me_radBtn.Visible = sendFrom_comp_radBtn.Visible = 
				threadName_lbl.Visible = threadName_tb.Visible = 
				mode.Equals(Mode.Contacts);
			
			if (mode.Equals(Mode.Contacts))
			{
				messagingSettings = RALNEDORMessageDataHandler.DataHandler.Settings;
				// The Me option is disabled and From Computer is preselected when nobody is signed
				// in (empid below 1) or employees may not send. From Computer itself is then
				// enabled only if computers may send.
				if (NORMETOAdmin.Admin.getCurrentEmpid() < 1 || !messagingSettings.compAllowEmpSend)
				{
					sendFrom_me_radBtn.Enabled = false;
					sendFrom_comp_radBtn.Checked = true;
				}
				
				sendFrom_comp_radBtn.Enabled = messagingSettings.compAllowCompSend;
				
				saveAndCloseBtn.Text = "New IM";
				
				// Contacts mode hides the form instead of closing it, and a double-click opens a
				// conversation.
				this.FormClosing += this_FormClosing;
				empLV.DoubleClick += empLV_DoubleClick;
			}
			else if (mode.Equals(Mode.Select))
			{
				// The IM threads filter is hidden because select mode never lists threads.
				showImThreadsOnlyCB.Visible = false;
				
				// Select mode clears its static reference once the form has actually closed.
				this.FormClosed += this_FormClosed;
			}
		}
		
		/// <summary>
		/// Passes null for every list, so the stored selection lists are kept, while the handler,
		/// thread and exclusive lists are cleared.
		/// </summary>
		private void setMembers(string title)
		{
			setMembers(title, null, null, null, null, null, null);
		}
        /// <summary>
        /// A non-empty selection list replaces the stored one through getNewList. A null or empty
        /// one leaves the old list in place, or a new empty list if none existed. Example: a first
        /// call with [5, 7] and a second call with an empty list leaves selEmpidList as [5, 7]. The
        /// prev and exclusive lists are stored exactly as given.
        /// </summary>
        private void setMembers(string title, List<int> selEmpidList, List<int> prevSelEmpidList, List<string> selCompNameList, List<string> prevSelCompNameList, EventHandler<SelectEmployeesEventArgs> eh, RALNEDORMessageThread thread = null, bool readOnly = false, List<int> exclusiveEmpidList = null, List<string> exclusiveCompNameList = null, int? selectionLimit = null)
		{
            if (ValneVo.NotNullOrEmpty(selEmpidList))
                this.selEmpidList = ValneVo.getNewList(selEmpidList);
            if (this.selEmpidList == null)
                this.selEmpidList = new List<int>();
            this.prevSelEmpidList = prevSelEmpidList;
            this.exclusiveEmpidList = exclusiveEmpidList;

            if (ValneVo.NotNullOrEmpty(selCompNameList))
                this.selCompNameList = ValneVo.getNewList(selCompNameList);
            if (this.selCompNameList == null)
                this.selCompNameList = new List<string>();
            this.prevSelCompNameList = prevSelCompNameList;
            this.exclusiveCompNameList = exclusiveCompNameList;

            this.selectionLimit = selectionLimit;
            this.eh = eh;
			
			// An empty title leaves the current label text unchanged.
			if (!String.IsNullOrEmpty(title))
				titleLbl.Text = title;
			
			this.thread = thread;

            this.readOnly = readOnly; //// Read-only should be set before touching AutoSaveAndClose button.
			// The save button is hidden only for a read-only select form, and contacts mode always
			// shows it.
			saveAndCloseBtn.Visible = !mode.Equals(Mode.Select) || !this.readOnly;
		}
		
		/// <summary>
		/// Data must be rebuilt first, because reloadEmpLV reads empList and compList.
		/// </summary>
		private void reload()
		{
			reloadData();
			reloadUI();
		}
		/// <summary>
		/// Detaches the combo handler so that setting SelectedIndex below cannot re-enter reload,
		/// and detaches Activated so activation cannot start another reload. The combo handler is
		/// reattached at the end. Activated is only reattached in
		/// reloadData_imThreadMemberOfList_complete, so in select mode it stays detached after the
		/// first reload.
		/// </summary>
		private void reloadData()
		{
            comboBoxGroups.SelectedIndexChanged -= comboBoxGroups_SelectedIndexChanged;
            this.Activated -= (this_Activated);

            // Takes the list through getNewList while holding the shared lock. The sort and
            // removals that follow work on empList outside the lock.
            lock (RALNEDORMessageDataHandler.DataHandler.empList_lockObj)
			{
				empList = ValneVo.getNewList(RALNEDORMessageDataHandler.DataHandler.EmpList);
			}
			ValneVo.Sort(ref empList, Employee.CompareFirstName());
            
			// Keeps the selected group across the rebuild. Index -1 (nothing selected) passes the
			// bound check and stays unselected, and an index past the new count is dropped.
			int currSel = comboBoxGroups.SelectedIndex;
			comboBoxGroups.Items.Clear();
			if (!ValneVo.NotNullOrEmpty(empGroups))
			{
				comboBoxGroups.Visible = false;
			}
			else
			{
				comboBoxGroups.Visible = true;
				comboBoxGroups.Items.Add("ALL");
				comboBoxGroups.Items.AddRange(empGroups.ToArray());
				if (currSel < comboBoxGroups.Items.Count)
					comboBoxGroups.SelectedIndex = currSel;
			}
			
			// Index 0 is ALL. Any higher index keeps only employees whose empid is in that group's
			// ids. The loop walks backwards so RemoveAt does not shift items not yet visited.
			// Example: combo index 2 selects empGroups[1].
			if (comboBoxGroups.Visible && comboBoxGroups.SelectedIndex > 0)
			{
    			if (ValneVo.NotNullOrEmpty(empList))
    			{
    				for (int i = empList.Count - 1; i >= 0; i--)
    				{
    					NORMETOGroupItem group = ValneVo.getValueAtIndex(empGroups, comboBoxGroups.SelectedIndex - 1);
    					if (group != null && !(group.ids.Contains(empList[i].empid)))
    						empList.RemoveAt(i);
    				}
    			}
				compList = new List<Computer>();
			}
			else
			{
				lock (RALNEDORMessageDataHandler.DataHandler.compList_lockObj)
				{
					compList = ValneVo.getNewList(RALNEDORMessageDataHandler.DataHandler.CompList);
				}
				ValneVo.Sort(ref compList, Computer.CompareName());
			}
			
			comboBoxGroups.SelectedIndexChanged += comboBoxGroups_SelectedIndexChanged;
			// Only contacts mode fetches the IM threads the user belongs to.
			if (mode.Equals(Mode.Contacts))
			    this.reloadData_imThreadMemberOfList();
		}
		/// <summary>
		/// Queues an asynchronous task that retrieves instant-message threads of type
		/// RetrieveThreadsWhereMember. When the task completes, its callback redraws the list and
		/// reattaches Activated.
		/// </summary>
		private void reloadData_imThreadMemberOfList()
		{
            if (!mode.Equals(Mode.Contacts))
                return;

            RALNEDORMessageCheck_TaskData td = new RALNEDORMessageCheck_TaskData(new NORMETOTaskData.TaskAction(RALNEDORMessageCheck_Task.runWithDataHandler), reloadData_imThreadMemberOfList_complete, RALNEDORMessageCheck_TaskData.TaskType.RetrieveThreadsWhereMember);
            td.typeList = new List<RALNEDORMessageThread.ThreadType>(new RALNEDORMessageThread.ThreadType[] { 
                RALNEDORMessageThread.ThreadType.InstantMessage,
            });
            td.async = true;
            RALNEDORMessageDataHandler.DataHandler.ReloadData_imThreadMemberOfList_task.runTask(td, true);
		}

        /// <summary>
        /// Ignores null task data or task data of another type. reloadEmpLV marshals its own
        /// control access, so only the Activated attachment needs an explicit UI-thread call. save
        /// and empLV_DoubleClick also use this as the callback of their synchronous retrieval.
        /// </summary>
        private void reloadData_imThreadMemberOfList_complete(NORMETOTaskData taskData)
        {
            if (taskData == null || taskData as RALNEDORMessageCheck_TaskData == null)
                return;

            reloadUI();

            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate
            {
                this.Activated += this_Activated;
            }));
        }

		/// <summary>
		/// Cancels the close in contacts mode and hides the form, so the static instance and its
		/// selection survive until the next showContacts.
		/// </summary>
		private void this_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (mode.Equals(Mode.Contacts))
			{
				e.Cancel = true;
				this.Visible = false;
			}
		}

		/// <summary>
		/// Clearing the static field lets showSelect create a new form after this one has closed.
		/// </summary>
		private void this_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (mode.Equals(Mode.Select))
				selectForm = null;
		}

		private void reloadUI()
		{
			reloadEmpLV();
		}
		
		/// <summary>
		/// Turns the checked ids and names into objects taken from the current lists, and skips any
		/// that are missing, for example employees filtered out by a group. Select mode passes
		/// these objects to eh and closes. Contacts mode builds a member list, adds the sender,
		/// then reuses or creates an IM thread and opens it.
		/// </summary>
		private void save()
		{
			//// Employee.
			List<Employee> eList = new List<Employee>();
			if (ValneVo.NotNullOrEmpty(selEmpidList) && ValneVo.NotNullOrEmpty(empList))
			{
				// SearchList_GetFirstMatching is given a list sorted with the same comparer it
				// searches by. The next reloadData sorts the list by first name again.
				ValneVo.Sort(ref empList, Employee.CompareEmpid());
				foreach (int empid in selEmpidList)
				{
					Employee e = ValneVo.SearchList_GetFirstMatching(new Employee(empid), empList, Employee.CompareEmpid(), false);
					if (e == null)
						continue;
					eList.Add(e);
				}
			}
			
			//// Computer.
			List<Computer> cList = new List<Computer>();
			if (ValneVo.NotNullOrEmpty(selCompNameList) && ValneVo.NotNullOrEmpty(compList))
			{
				ValneVo.Sort(ref compList, Computer.CompareName());
				foreach (string cName in selCompNameList)
				{
					Computer c = ValneVo.SearchList_GetFirstMatching(new Computer(cName), compList, Computer.CompareName(), false);
					if (c == null)
						continue;
					// Unnamed computers are skipped, which matches getLvi, which never lists them.
					if (String.IsNullOrEmpty(c.name))
						continue;
					cList.Add(c);
				}
			}

            // When read-only, the handler is skipped but the form still closes.
            if (mode.Equals(Mode.Select))
            {
                if (!readOnly)
                    eh(null, new SelectEmployeesEventArgs(eList, cList));
				this.Close();
			}
			else if (mode.Equals(Mode.Contacts))
			{
				// Built from the resolved objects, so an id whose employee is missing is dropped.
				// Both lists stay null until something is added to them.
				List<int> empidList = null;
				if (ValneVo.NotNullOrEmpty(selEmpidList))
				{
					foreach (Employee e in eList)
						ValneVo.Add(ref empidList, e.empid);
				}

				List<string> compNameList = null;
				if (ValneVo.NotNullOrEmpty(cList))
				{
					foreach (Computer c in cList)
						ValneVo.Add(ref compNameList, c.name);
				}
				
				// If both lists are empty there is nobody to message, so the user is warned and
				// the form stays open.
				if (!ValneVo.NotNullOrEmpty(empidList) && !ValneVo.NotNullOrEmpty(compNameList))
				{
					CustomMessageBox.ShowBox("Warning", "Please select employees or computers before you create a new conversation.");
					return;
				}
				
				int? sendFromEmpid = null;
				string sendFromCompName = null;
				bool noSenderSelected = false;
				int currEmpid = NORMETOAdmin.Admin.getCurrentEmpid();
				// Sending as Me adds the current empid to the members. If that is no longer
				// allowed, the radio falls back to From Computer, and the next block tries that
				// option instead.
				if (sendFrom_me_radBtn.Checked)
				{
					if (currEmpid > 0 && messagingSettings.compAllowEmpSend)
					{
						ValneVo.InsertIntoSortedList(ref empidList, currEmpid, NORMETOInt.CompareNormal());
						noSenderSelected = true;
						sendFromEmpid = currEmpid;
					}
					else
					{
						sendFrom_me_radBtn.Enabled = false;
						sendFrom_comp_radBtn.Checked = true;
					}
				}
                sendFrom_comp_radBtn.Enabled = messagingSettings.compAllowCompSend;
				// Sending from the computer adds this host's name to the member names.
				if (sendFrom_comp_radBtn.Checked && messagingSettings.compAllowCompSend)
				{
					string currComputerName = NORMETOAdmin.getHostName(true);
					ValneVo.InsertIntoSortedList(ref compNameList, currComputerName, NORMETOString.CompareNormal());
					noSenderSelected = true;
					sendFromCompName = currComputerName;
				}
				
				// No sender could be added, so the warning lists every reason that applies.
				// Example: not signed in and computer sending disallowed gives two reason lines.
				if (!noSenderSelected)
				{
					StringBuilder sb = new StringBuilder("Currently can't send messages.").Append("\r\n\r\n");
					if (currEmpid < 1)
						sb.Append("Not logged in as a user.").Append("\r\n\r\n");
					if (!messagingSettings.compAllowEmpSend)
						sb.Append("Not allowed to send messages from users.").Append("\r\n\r\n");
					if (!messagingSettings.compAllowCompSend)
						sb.Append("Not allowed to send messages from machines.").Append("\r\n\r\n");
					
					CustomMessageBox.ShowBox("Warning", sb.ToString(), blockFurtherMessageBoxes: true);
					return;
				}
				
                // Only an unnamed conversation reuses an existing thread, and a named one always
                // gets a new thread. The lookup runs under the thread-list lock. On a miss, a
                // synchronous retrieval refreshes the thread list once and the lookup is repeated.
                if (threadName_tb.Text.Equals(String.Empty))
                {
                    lock (RALNEDORMessageDataHandler.DataHandler.imThreadList_lockObj)
                    {
                        NORMETOObjectListContainer_Sub<RALNEDORMessageThread> imThreadMemberOf_sub = RALNEDORMessageDataHandler.DataHandler.ImThreadList.getSubForComparer(RALNEDORMessageThread.Compare_LockMembersAndMemberListContMemberStrAndId());
                        imThreadMemberOf_sub.sort(true);
                        thread = RALNEDORMessageThread.getWithMatchingMembers(imThreadMemberOf_sub.list, true, empidList, compNameList);
                    }
                    if (thread == null)
                    {
                        RALNEDORMessageCheck_TaskData td = new RALNEDORMessageCheck_TaskData(new NORMETOTaskData.TaskAction(RALNEDORMessageCheck_Task.runWithDataHandler), reloadData_imThreadMemberOfList_complete, RALNEDORMessageCheck_TaskData.TaskType.RetrieveThreadsWhereMember);
                        td.typeList = new List<RALNEDORMessageThread.ThreadType>(new RALNEDORMessageThread.ThreadType[] { 
                RALNEDORMessageThread.ThreadType.InstantMessage,
            });
                        td.async = false;
                        RALNEDORMessageDataHandler.DataHandler.ReloadData_imThreadMemberOfList_task.runTask(td, true);
                    }

                    lock (RALNEDORMessageDataHandler.DataHandler.imThreadList_lockObj)
                    {
                        NORMETOObjectListContainer_Sub<RALNEDORMessageThread> imThreadMemberOf_sub = RALNEDORMessageDataHandler.DataHandler.ImThreadList.getSubForComparer(RALNEDORMessageThread.Compare_LockMembersAndMemberListContMemberStrAndId());
                        imThreadMemberOf_sub.sort(true);
                        thread = RALNEDORMessageThread.getWithMatchingMembers(imThreadMemberOf_sub.list, true, empidList, compNameList);
                    }
                }
				
				// Inserts the thread, then its member rows, then marks it complete, throwing if
				// any step reports failure. Finally it replaces the entry with the same id in the
				// shared thread list, so later lookups find it.
				if (thread == null)
				{
					thread = new RALNEDORMessageThread(RALNEDORMessageThread.ThreadType.InstantMessage);
					// A thread is member-locked exactly when it has no name.
					thread.lockMembers = threadName_tb.Text.Equals(String.Empty);
		            thread.description = threadName_tb.Text;
		            thread.creatingEmpid = sendFromEmpid;
		            thread.creatingComputerName = sendFromCompName;
					if (!thread.sqlInsert<RALNEDORMessageThread>())
        				throw new Exception();
        			
					thread.MemberListCont.add(thread, empidList, compNameList);
					if (!NORMETOObject.sqlInsertMultiple(thread.MemberListCont.list.ToArray()))
        				throw new Exception();
        			
					RALNEDORMessageThread.ObjSqlHandler objSqlHand = new RALNEDORMessageThread.ObjSqlHandler(RALNEDORMessageThread.ThreadType.InstantMessage);
					if (!objSqlHand.update_complete_true(thread))
        				throw new Exception();
        				
        			lock (RALNEDORMessageDataHandler.DataHandler.imThreadList_lockObj)
        			{
        				RALNEDORMessageThread.ListContainer threadList = RALNEDORMessageDataHandler.DataHandler.ImThreadList;
						threadList.ReplaceMatching(thread, NORMETOObject.CompareId());
        			}
        		}
				
				// Clearing the name box makes the next conversation unnamed unless the user types
				// a new name.
				threadName_tb.Text = String.Empty;
				RALNEDORInstantMessageViewer.show(thread, null, true);
			}
		}
		
		/// <summary>
		/// Reads the filter states and clears the list on the UI thread, builds every row on the
		/// calling thread, then adds the rows on the UI thread. With no filter checked, employees,
		/// computers and, in contacts mode, threads are all shown; otherwise only the checked
		/// category is shown. If no rows are built, the list stays empty.
		/// </summary>
		private void reloadEmpLV()
		{
			int? currEmpid = null;
			int currEmpid_temp = NORMETOAdmin.Admin.getCurrentEmpid();
			if (currEmpid_temp > 0)
				currEmpid = currEmpid_temp;
			string currComputerName = NORMETOAdmin.getHostName(true);
			
			List<Employee> empid_sorted_empList = NORMETOAdmin.Admin.AppDataCont.getEmployees(false, false);
			
			List<ListViewItem> lviList = new List<ListViewItem>();
			
			bool showEmpsOnlyCB_Checked = false;
			bool showCompsOnlyCB_Checked = false;
			bool showImThreadsOnlyCB_Checked = false;
			
			// The scroll position is captured before the clear and restored after the add, clamped
			// to the last row. Example: a top row of 40 with only 25 new rows makes row 24 the top
			// row.
			int? prevTopItemIndex = null;
			UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate
			{
                if (empLV.TopItem != null)
			        prevTopItemIndex = empLV.TopItem.Index;
                
				empLV.Items.Clear();
				
				showEmpsOnlyCB_Checked = showEmpsOnlyCB.Checked;
				showCompsOnlyCB_Checked = showCompsOnlyCB.Checked;
				showImThreadsOnlyCB_Checked = showImThreadsOnlyCB.Checked;
			}));
			
			if (ValneVo.NotNullOrEmpty(empList) && 
				(showEmpsOnlyCB_Checked ||
				(!showEmpsOnlyCB_Checked && !showCompsOnlyCB_Checked && !showImThreadsOnlyCB_Checked))
			   )
			{
				foreach (Employee e in empList)
				{
					// With any exclusive list present, only employees found in exclusiveEmpidList
					// pass. Otherwise the signed-in user is left out unless the form is read-only.
					if (ValneVo.NotNullOrEmpty(exclusiveEmpidList) ||
						ValneVo.NotNullOrEmpty(exclusiveCompNameList))
					{
						if (ValneVo.SearchList_GetFirstMatching(e.empid, exclusiveEmpidList, NORMETOInt.CompareNormal(), -1) == -1)
							continue;
					}
					else if (!readOnly)
					{
                        if (currEmpid != null && currEmpid.Value.Equals(e.empid))
							continue;
					}
					
					ListViewItem lvi = getLvi(e, currEmpid, currComputerName, empid_sorted_empList);
					// A read-only form lists only the current selection.
					if (readOnly && !(lvi.Checked))
						continue;
					
					ValneVo.Add(ref lviList, lvi);
				}
			}
			
			if (ValneVo.NotNullOrEmpty(compList) && 
				(showCompsOnlyCB_Checked ||
				(!showEmpsOnlyCB_Checked && !showCompsOnlyCB_Checked && !showImThreadsOnlyCB_Checked))
			   )
			{
				foreach (Computer c in compList)
				{
					// Same rule for computers: any exclusive list restricts them to
					// exclusiveCompNameList, and otherwise this host is hidden unless the form is
					// read-only.
					if (ValneVo.NotNullOrEmpty(exclusiveEmpidList) ||
						ValneVo.NotNullOrEmpty(exclusiveCompNameList))
					{
						if (ValneVo.SearchList_GetFirstMatching(c.name, exclusiveCompNameList, NORMETOString.CompareNormal()) == null)
							continue;
					}
					else if (!readOnly)
					{
                        if (currComputerName != null && currComputerName.Equals(c.name))
							continue;
					}
					
					ListViewItem lvi = getLvi(c, currEmpid, currComputerName, empid_sorted_empList);
					if (lvi == null || (readOnly && !(lvi.Checked)))
						continue;
					
					ValneVo.Add(ref lviList, lvi);
				}
			}

			// Thread rows appear only in contacts mode, taken from a copy of the shared thread
			// list made under its lock.
			if (mode.Equals(Mode.Contacts) && 
				(showImThreadsOnlyCB_Checked ||
				(!showEmpsOnlyCB_Checked && !showCompsOnlyCB_Checked && !showImThreadsOnlyCB_Checked))
			   )
			{
				List<RALNEDORMessageThread> imThreadMemberOfList = null;
				lock (RALNEDORMessageDataHandler.DataHandler.imThreadList_lockObj)
				{
					imThreadMemberOfList = RALNEDORMessageDataHandler.DataHandler.ImThreadList.getNewList();
				}
				if (ValneVo.NotNullOrEmpty(imThreadMemberOfList))
				{
					ValneVo.Sort(ref imThreadMemberOfList, RALNEDORMessageThread.Compare_LockMembersAndMemberCountAndMemberListContMemberStr2());
					foreach (RALNEDORMessageThread thread in imThreadMemberOfList)
					{
						ValneVo.Add(ref lviList, getLvi(thread, currEmpid, currComputerName, empid_sorted_empList));
					}
				}
			}

			if (ValneVo.NotNullOrEmpty(lviList))
			{
				// ItemChecked is detached while the rows are added, so adding rows that are
				// already checked does not run the selection and limit logic.
				UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate
				{
					empLV.ItemChecked -= empLV_ItemChecked;
					empLV.Items.AddRange(lviList.ToArray());
					empLV.ItemChecked += empLV_ItemChecked;

					if (prevTopItemIndex != null)
					{
						if (prevTopItemIndex.Value > empLV.Items.Count - 1)
							empLV.TopItem = empLV.Items[empLV.Items.Count - 1];
						else
							empLV.TopItem = empLV.Items[prevTopItemIndex.Value];
					}
				}));
			}
		}
		
		/// <summary>
		/// Builds a row with name, type and last-login columns for an Employee, Computer or
		/// RALNEDORMessageThread, and stores the object in Tag for the handlers. Returns null for
		/// null, for an unnamed computer, or for any other type. The date uses a 12-hour clock, so
		/// 14:05 shows as 02:05 PM.
		/// </summary>
		private ListViewItem getLvi(object obj, int? currEmpid, string currComputerName, List<Employee> emp_empidSorted_list)
		{
			if (obj == null)
				return null;
			
			ListViewItem lvi = null;
			
			if (obj is Employee)
			{
				Employee emp = (Employee)obj;
				
				lvi = new ListViewItem(new string[] { emp.getProName(),
													(emp.doctor ? "Doctor" : "Employee"),
													emp.lastLoginDateTime.HasValue ? 
														emp.lastLoginDateTime.Value.ToString("yyyy/MM/dd hh:mm tt") : 
														"Unknown" });
				// Employees start checked when their empid is in selEmpidList, and computers when
				// their name is in selCompNameList.
				if (ValneVo.SearchList_GetFirstMatching(emp.empid, selEmpidList, NORMETOInt.CompareNormal(), -1) != -1)
					lvi.Checked = true;
			}
			else if (obj is Computer)
			{
				Computer comp = (Computer)obj;
				if (String.IsNullOrEmpty(comp.name))
					return null;
				
				lvi = new ListViewItem(new string[] { comp.name, 
													"Computer", 
													comp.lastLoginDateTime.HasValue ? 
														comp.lastLoginDateTime.Value.ToString("yyyy/MM/dd hh:mm tt") : 
														"Unknown" });
				if (ValneVo.SearchList_GetFirstMatching(comp.name, selCompNameList, NORMETOString.CompareNormal()) != null)
					lvi.Checked = true;
			}
			else if (obj is RALNEDORMessageThread)
			{
				RALNEDORMessageThread thread = (RALNEDORMessageThread)obj;
				StringBuilder sb = new StringBuilder();
				// The label joins an optional L marker, an optional description and the member
				// string with " - ". Example: a locked thread with no description shows "L - "
				// followed by its members, or "NO MEMBERS" when the member string is empty.
				if (thread.lockMembers)
					sb.Append("L").Append(" - ");
				if (!String.IsNullOrEmpty(thread.description))
					sb.Append(thread.description).Append(" - ");
				
				string memberStr = String.Empty;
				// The member string is read under the thread's member-list lock.
				lock (thread.memberListCont_lockObj)
				{
					if (thread.MemberListCont != null)
						memberStr = thread.MemberListCont.getMemberStr(currEmpid, currComputerName);
					if (!String.IsNullOrEmpty(memberStr))
						sb.Append(memberStr);
					else
						sb.Append("NO MEMBERS");
				}
				
				lvi = new ListViewItem(new string[] { sb.ToString(), 
													"IM Thread",
													String.Empty });
			}
			
			if (lvi == null)
				return null;
			
			lvi.Tag = obj;
			return lvi;
		}
		
		/// <summary>
		/// Detaches itself for the whole body so its own Checked changes do not recurse, and
		/// reattaches in finally, even after the read-only early return.
		/// </summary>
		private void empLV_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			ListViewItem lvi = null;
			empLV.ItemChecked -= empLV_ItemChecked;
			try
			{
				if (e != null && e.Item != null)
				{
					lvi = e.Item;
					
					//// In read-only mode the check state is reverted so that nothing is saved.
					if (readOnly)
					{
						lvi.Checked = !lvi.Checked;
						return;
					}
					
					if (lvi.Tag != null)
					{
						if (lvi.Tag is Employee)
						{
							Employee emp = (Employee)lvi.Tag;
							if (lvi.Checked)
								ValneVo.InsertIntoSortedList(ref selEmpidList, emp.empid, NORMETOInt.CompareNormal());
							else
								ValneVo.RemoveAllMatching(emp.empid, selEmpidList, NORMETOInt.CompareNormal());
						}
						else if (lvi.Tag is Computer)
						{
							Computer comp = (Computer)lvi.Tag;
							if (lvi.Checked)
								ValneVo.InsertIntoSortedList(ref selCompNameList, comp.name, NORMETOString.CompareNormal());
							else
								ValneVo.RemoveAllMatching(comp.name, selCompNameList, NORMETOString.CompareNormal());
						}
	
						//// Messaging
						if (lvi.Tag is RALNEDORMessageThread)
						{
							//// Allow for deselect, no more selecting.
							lvi.Checked = false;
						}
						
					}
					
					// When a check pushes the count above selectionLimit, earlier checked employee
					// and computer rows are unchecked in list order until the count is back at the
					// limit. The handler is detached during this, so each of those rows is also
					// removed from its selection list directly. Example: with limit 2 and rows A
					// and B checked, checking C unchecks A and stops.
					if (e.Item.Checked && !readOnly && 
						(selectionLimit != null && selectionLimit.Value >= 0 && empLV.CheckedItems.Count > selectionLimit.Value))
					{
						List<ListViewItem> prevSelList = null;
						foreach (ListViewItem prevSel in empLV.CheckedItems)
							ValneVo.Add(ref prevSelList, prevSel);
						
						if (ValneVo.NotNullOrEmpty(prevSelList))
						{
							int numPrevSel = prevSelList.Count;
							foreach (ListViewItem prevSel in prevSelList)
							{
								if (prevSel.Tag == null || (!(prevSel.Tag is Employee) && !(prevSel.Tag is Computer)))
									continue;
								
								if (prevSel != e.Item || selectionLimit.Value == 0)
								{
									prevSel.Checked = false;
									
									if (prevSel.Tag is Employee)
									{
										Employee emp = (Employee)prevSel.Tag;
										ValneVo.RemoveAllMatching(emp.empid, selEmpidList, NORMETOInt.CompareNormal());
									}
									else if (prevSel.Tag is Computer)
									{
										Computer comp = (Computer)prevSel.Tag;
										ValneVo.RemoveAllMatching(comp.name, selCompNameList, NORMETOString.CompareNormal());
									}
									
									if (--numPrevSel <= selectionLimit.Value)
										break;
								}
							}
						}
					}
				}
			}
			finally
			{
				empLV.ItemChecked += empLV_ItemChecked;
			}
		}
		
		/// <summary>
		/// Double-clicking an employee or computer starts a conversation with that one entry plus
		/// the sender, using the same reuse-or-create steps as save. Double-clicking a thread row
		/// opens that thread directly.
		/// </summary>
		private void empLV_DoubleClick(object sender, EventArgs e)
		{
            if (empLV.SelectedItems == null)
                return;
            if (empLV.SelectedItems.Count < 1)
                return;
            
			// Only the first selected row is used.
			ListViewItem lvi = empLV.SelectedItems[0];
			if (lvi.Tag == null)
				return;
			if (!(lvi.Tag is Employee) && !(lvi.Tag is Computer) && !(lvi.Tag is RALNEDORMessageThread))
				return;
			
			List<int> empidList = null;
			List<string> compNameList = null;
			RALNEDORMessageThread currThread = null;
			
			if (lvi.Tag is Employee)
			{
				Employee emp = (Employee)lvi.Tag;
				ValneVo.InsertIntoSortedList(ref empidList, emp.empid, NORMETOInt.CompareNormal());
			}
			else if (lvi.Tag is Computer)
			{
				Computer comp = (Computer)lvi.Tag;
				ValneVo.Add(ref compNameList, comp.name);
				ValneVo.InsertIntoSortedList(ref compNameList, comp.name, NORMETOString.CompareNormal());
			}
			else if (lvi.Tag is RALNEDORMessageThread)
				currThread = (RALNEDORMessageThread)lvi.Tag;
			
			int? sendFromEmpid = null;
			string sendFromCompName = null;
			// Only employee and computer rows reach the send path, because a thread row leaves
			// both lists null.
			if (ValneVo.NotNullOrEmpty(empidList) || ValneVo.NotNullOrEmpty(compNameList))
			{
				bool noSenderSelected = false;
				int currEmpid = NORMETOAdmin.Admin.getCurrentEmpid();
				if (sendFrom_me_radBtn.Checked)
				{
					if (currEmpid > 0 && messagingSettings.compAllowEmpSend)
					{
						ValneVo.InsertIntoSortedList(ref empidList, currEmpid, NORMETOInt.CompareNormal());
						noSenderSelected = true;
						sendFromEmpid = currEmpid;
					}
					else
					{
						sendFrom_me_radBtn.Enabled = false;
						sendFrom_comp_radBtn.Checked = true;
					}
				}
				sendFrom_comp_radBtn.Enabled = messagingSettings.compAllowCompSend;
				if (sendFrom_comp_radBtn.Checked && messagingSettings.compAllowCompSend)
				{
					string currComputerName = NORMETOAdmin.getHostName(true);
					ValneVo.InsertIntoSortedList(ref compNameList, currComputerName, NORMETOString.CompareNormal());
					noSenderSelected = true;
					sendFromCompName = currComputerName;
				}
				
				if (!noSenderSelected)
				{
					StringBuilder sb = new StringBuilder("Currently can't send messages.").Append("\r\n\r\n");
					if (currEmpid < 1)
						sb.Append("Not logged in as a user.").Append("\r\n\r\n");
					if (!messagingSettings.compAllowEmpSend)
						sb.Append("Not allowed to send messages from users.").Append("\r\n\r\n");
					if (!messagingSettings.compAllowCompSend)
						sb.Append("Not allowed to send messages from machines.").Append("\r\n\r\n");
					
					CustomMessageBox.ShowBox("Warning", sb.ToString(), blockFurtherMessageBoxes: true);
					return;
				}
				
                // Same reuse rule as save: only an unnamed conversation looks for an existing
                // thread, with one synchronous refresh on a miss.
                if (threadName_tb.Text.Equals(String.Empty))
                {
                    lock (RALNEDORMessageDataHandler.DataHandler.imThreadList_lockObj)
                    {
                        NORMETOObjectListContainer_Sub<RALNEDORMessageThread> imThreadMemberOf_sub = RALNEDORMessageDataHandler.DataHandler.ImThreadList.getSubForComparer(RALNEDORMessageThread.Compare_LockMembersAndMemberListContMemberStrAndId());
                        imThreadMemberOf_sub.sort(true);
                        currThread = RALNEDORMessageThread.getWithMatchingMembers(imThreadMemberOf_sub.list, true, empidList, compNameList);
                    }
                    if (currThread == null)
                    {
                        RALNEDORMessageCheck_TaskData td = new RALNEDORMessageCheck_TaskData(new NORMETOTaskData.TaskAction(RALNEDORMessageCheck_Task.runWithDataHandler), reloadData_imThreadMemberOfList_complete, RALNEDORMessageCheck_TaskData.TaskType.RetrieveThreadsWhereMember);
                        td.typeList = new List<RALNEDORMessageThread.ThreadType>(new RALNEDORMessageThread.ThreadType[] { 
                RALNEDORMessageThread.ThreadType.InstantMessage,
            });
                        td.async = false;
                        RALNEDORMessageDataHandler.DataHandler.ReloadData_imThreadMemberOfList_task.runTask(td, true);
                    }

                    lock (RALNEDORMessageDataHandler.DataHandler.imThreadList_lockObj)
                    {
                        NORMETOObjectListContainer_Sub<RALNEDORMessageThread> imThreadMemberOf_sub = RALNEDORMessageDataHandler.DataHandler.ImThreadList.getSubForComparer(RALNEDORMessageThread.Compare_LockMembersAndMemberListContMemberStrAndId());
                        imThreadMemberOf_sub.sort(true);
                        currThread = RALNEDORMessageThread.getWithMatchingMembers(imThreadMemberOf_sub.list, true, empidList, compNameList);
                    }
                }
				
				// Same creation sequence as save: thread, members, completion flag, then
				// replacement by id in the shared list.
				if (currThread == null)
				{
					currThread = new RALNEDORMessageThread(RALNEDORMessageThread.ThreadType.InstantMessage);
					currThread.lockMembers = threadName_tb.Text.Equals(String.Empty);
		            currThread.description = threadName_tb.Text;
		            currThread.creatingEmpid = sendFromEmpid;
		            currThread.creatingComputerName = sendFromCompName;
					if (!currThread.sqlInsert<RALNEDORMessageThread>())
        				throw new Exception();
        			
					currThread.MemberListCont.add(currThread, empidList, compNameList);
					if (!NORMETOObject.sqlInsertMultiple(currThread.MemberListCont.list.ToArray()))
        				throw new Exception();
        			
					RALNEDORMessageThread.ObjSqlHandler objSqlHand = new RALNEDORMessageThread.ObjSqlHandler(RALNEDORMessageThread.ThreadType.InstantMessage);
					if (!objSqlHand.update_complete_true(currThread))
        				throw new Exception();
        				
        			lock (RALNEDORMessageDataHandler.DataHandler.imThreadList_lockObj)
        			{
        				RALNEDORMessageThread.ListContainer threadList = RALNEDORMessageDataHandler.DataHandler.ImThreadList;
						threadList.ReplaceMatching(currThread, NORMETOObject.CompareId());
        			}
        		}
				
				threadName_tb.Text = String.Empty;
				RALNEDORInstantMessageViewer.show(currThread, null, true);
			}
			else if (currThread != null)
			{
				// An existing thread row is opened with false as the last viewer argument, while
				// new or matched conversations pass true.
				RALNEDORInstantMessageViewer.show(currThread, null, false);
			}
		}

		/// <summary>
		/// The three filters exclude each other. Checking one unchecks the other two with their
		/// handlers detached, so reloadUI runs only once. Unchecking the last filter shows every
		/// category.
		/// </summary>
		private void showEmpsOnlyCB_CheckedChanged(object sender, EventArgs e)
		{
			if (showEmpsOnlyCB.Checked)
			{
				showCompsOnlyCB.CheckedChanged -= showCompsOnlyCB_CheckedChanged;
				showCompsOnlyCB.Checked = false;
				showCompsOnlyCB.CheckedChanged += showCompsOnlyCB_CheckedChanged;
				
				showImThreadsOnlyCB.CheckedChanged -= showImThreadsOnlyCB_CheckedChanged;
				showImThreadsOnlyCB.Checked = false;
				showImThreadsOnlyCB.CheckedChanged += showImThreadsOnlyCB_CheckedChanged;
			}
			reloadUI();
		}
		
		private void showCompsOnlyCB_CheckedChanged(object sender, EventArgs e)
		{
			if (showCompsOnlyCB.Checked)
			{
				showEmpsOnlyCB.CheckedChanged -= showEmpsOnlyCB_CheckedChanged;
				showEmpsOnlyCB.Checked = false;
				showEmpsOnlyCB.CheckedChanged += showEmpsOnlyCB_CheckedChanged;
				
				showImThreadsOnlyCB.CheckedChanged -= showImThreadsOnlyCB_CheckedChanged;
				showImThreadsOnlyCB.Checked = false;
				showImThreadsOnlyCB.CheckedChanged += showImThreadsOnlyCB_CheckedChanged;
			}
			reloadUI();
		}
		
		private void showImThreadsOnlyCB_CheckedChanged(object sender, EventArgs e)
		{
			if (showImThreadsOnlyCB.Checked)
			{
				showEmpsOnlyCB.CheckedChanged -= showEmpsOnlyCB_CheckedChanged;
				showEmpsOnlyCB.Checked = false;
				showEmpsOnlyCB.CheckedChanged += showEmpsOnlyCB_CheckedChanged;
				
				showCompsOnlyCB.CheckedChanged -= showCompsOnlyCB_CheckedChanged;
				showCompsOnlyCB.Checked = false;
				showCompsOnlyCB.CheckedChanged += showCompsOnlyCB_CheckedChanged;
			}
			reloadUI();
		}
		
		private void saveAndCloseBtn_Click(object sender, EventArgs e)
		{
			save();
		}

		private void closeBtn_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Enter checks every selected row when several are selected. With one row selected, Enter
		/// checks it, or saves if it is already checked. Backspace unchecks all selected rows.
		/// </summary>
		private void empLV_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				if (empLV.SelectedItems.Count > 1)
				{
					foreach (ListViewItem lvi in empLV.SelectedItems)
					{
						lvi.Checked = true;
					}
				}
				else if (empLV.SelectedItems.Count == 1)
				{
					if (empLV.SelectedItems[0].Checked)
					{
						save();
					}
					else
					{
						empLV.SelectedItems[0].Checked = true;
					}
				}
			}
			else if (e.KeyChar == (char)Keys.Back)
			{
				if (empLV.SelectedItems.Count > 0)
				{
					foreach (ListViewItem lvi in empLV.SelectedItems)
					{
						lvi.Checked = false;
					}
				}
			}
		}

		/// <summary>
		/// Reloads for the new group, then checks every row when a group is picked, or unchecks
		/// every row for ALL. Each change goes through empLV_ItemChecked, so the selection lists
		/// follow and selectionLimit may uncheck some rows.
		/// </summary>
		private void comboBoxGroups_SelectedIndexChanged(object sender, EventArgs e)
		{
			reload();
            
			bool itemsBecameChecked = comboBoxGroups.SelectedIndex > 0;
			foreach (ListViewItem lvi in empLV.Items)
			{
				lvi.Checked = itemsBecameChecked;
			}
		}

		/// <summary>
		/// Rebuilds the data but not the list view whenever the form is activated, unless the
		/// thread retrieval task is still running. In contacts mode reloadData queues another
		/// retrieval, and its completion callback redraws the list.
		/// </summary>
		private void this_Activated(object sender, EventArgs e)
		{
            if (RALNEDORMessageDataHandler.DataHandler.ReloadData_imThreadMemberOfList_task.isBusy())
                return;
			
			reloadData();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The list view is anchored on all four sides and grows with the form, while the filter
		/// checkboxes stay at the top right.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectEmployees));
			this.titleLbl = new System.Windows.Forms.Label();
			this.closeBtn = new System.Windows.Forms.Button();
			this.saveAndCloseBtn = new System.Windows.Forms.Button();
			this.showEmpsOnlyCB = new System.Windows.Forms.CheckBox();
			this.showCompsOnlyCB = new System.Windows.Forms.CheckBox();
			this.comboBoxGroups = new System.Windows.Forms.ComboBox();
			this.empLV = new NORMETOListView();
			this.entityName = new System.Windows.Forms.ColumnHeader();
			this.entityTypeColumn = new System.Windows.Forms.ColumnHeader();
			this.lastLoginDateColumn = new System.Windows.Forms.ColumnHeader();
			this.showImThreadsOnlyCB = new System.Windows.Forms.CheckBox();
			this.sendFrom_lbl = new System.Windows.Forms.Label();
			this.sendFrom_comp_radBtn = new System.Windows.Forms.RadioButton();
			this.sendFrom_me_radBtn = new System.Windows.Forms.RadioButton();
			this.threadName_tb = new System.Windows.Forms.TextBox();
			this.threadName_lbl = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// titleLbl
			// 
			this.titleLbl.AutoSize = true;
			this.titleLbl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.titleLbl.ForeColor = System.Drawing.Color.White;
			this.titleLbl.Location = new System.Drawing.Point(-1, 6);
			this.titleLbl.Name = "titleLbl";
			this.titleLbl.Size = new System.Drawing.Size(145, 19);
			this.titleLbl.TabIndex = 1;
			this.titleLbl.Text = "Select Employees";
			// 
			// closeBtn
			// 
			this.closeBtn.BackColor = System.Drawing.Color.White;
			this.closeBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.closeBtn.ForeColor = System.Drawing.Color.Navy;
			this.closeBtn.Location = new System.Drawing.Point(123, 31);
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.Size = new System.Drawing.Size(62, 23);
			this.closeBtn.TabIndex = 2;
			this.closeBtn.Text = "Close";
			this.closeBtn.UseVisualStyleBackColor = false;
			this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
			// 
			// saveAndCloseBtn
			// 
			this.saveAndCloseBtn.BackColor = System.Drawing.Color.White;
			this.saveAndCloseBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.saveAndCloseBtn.ForeColor = System.Drawing.Color.Navy;
			this.saveAndCloseBtn.Location = new System.Drawing.Point(3, 31);
			this.saveAndCloseBtn.Name = "saveAndCloseBtn";
			this.saveAndCloseBtn.Size = new System.Drawing.Size(115, 23);
			this.saveAndCloseBtn.TabIndex = 1;
			this.saveAndCloseBtn.Text = "Save && Close";
			this.saveAndCloseBtn.UseVisualStyleBackColor = false;
			this.saveAndCloseBtn.Click += new System.EventHandler(this.saveAndCloseBtn_Click);
			// 
			// showEmpsOnlyCB
			// 
			this.showEmpsOnlyCB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.showEmpsOnlyCB.AutoSize = true;
			this.showEmpsOnlyCB.ForeColor = System.Drawing.Color.White;
			this.showEmpsOnlyCB.Location = new System.Drawing.Point(383, 7);
			this.showEmpsOnlyCB.Name = "showEmpsOnlyCB";
			this.showEmpsOnlyCB.Size = new System.Drawing.Size(131, 17);
			this.showEmpsOnlyCB.TabIndex = 3;
			this.showEmpsOnlyCB.Text = "Show Employees Only";
			this.showEmpsOnlyCB.UseVisualStyleBackColor = true;
			this.showEmpsOnlyCB.CheckedChanged += new System.EventHandler(this.showEmpsOnlyCB_CheckedChanged);
			// 
			// showCompsOnlyCB
			// 
			this.showCompsOnlyCB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.showCompsOnlyCB.AutoSize = true;
			this.showCompsOnlyCB.ForeColor = System.Drawing.Color.White;
			this.showCompsOnlyCB.Location = new System.Drawing.Point(383, 30);
			this.showCompsOnlyCB.Name = "showCompsOnlyCB";
			this.showCompsOnlyCB.Size = new System.Drawing.Size(130, 17);
			this.showCompsOnlyCB.TabIndex = 4;
			this.showCompsOnlyCB.Text = "Show Computers Only";
			this.showCompsOnlyCB.UseVisualStyleBackColor = true;
			this.showCompsOnlyCB.CheckedChanged += new System.EventHandler(this.showCompsOnlyCB_CheckedChanged);
			// 
			// comboBoxGroups
			// 
			this.comboBoxGroups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxGroups.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.comboBoxGroups.ForeColor = System.Drawing.SystemColors.ControlText;
			this.comboBoxGroups.FormattingEnabled = true;
			this.comboBoxGroups.Location = new System.Drawing.Point(191, 31);
			this.comboBoxGroups.Name = "comboBoxGroups";
			this.comboBoxGroups.Size = new System.Drawing.Size(159, 22);
			this.comboBoxGroups.TabIndex = 16;
			this.comboBoxGroups.SelectedIndexChanged += new System.EventHandler(this.comboBoxGroups_SelectedIndexChanged);
			// 
			// empLV
			// 
			this.empLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.empLV.CheckBoxes = true;
			this.empLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.entityName,
			this.entityTypeColumn,
			this.lastLoginDateColumn});
			this.empLV.HideSelection = false;
			this.empLV.Location = new System.Drawing.Point(3, 116);
			this.empLV.Name = "empLV";
			this.empLV.Size = new System.Drawing.Size(526, 382);
			this.empLV.TabIndex = 0;
			this.empLV.UseCompatibleStateImageBehavior = false;
			this.empLV.View = System.Windows.Forms.View.Details;
			this.empLV.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.empLV_ItemChecked);
			this.empLV.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.empLV_KeyPress);
			// 
			// entityName
			// 
			this.entityName.Text = "Name";
			this.entityName.Width = 211;
			// 
			// entityTypeColumn
			// 
			this.entityTypeColumn.Text = "Type";
			this.entityTypeColumn.Width = 134;
			// 
			// lastLoginDateColumn
			// 
			this.lastLoginDateColumn.Text = "Last Login Date/Time";
			this.lastLoginDateColumn.Width = 143;
			// 
			// showImThreadsOnlyCB
			// 
			this.showImThreadsOnlyCB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.showImThreadsOnlyCB.AutoSize = true;
			this.showImThreadsOnlyCB.ForeColor = System.Drawing.Color.White;
			this.showImThreadsOnlyCB.Location = new System.Drawing.Point(381, 53);
			this.showImThreadsOnlyCB.Name = "showImThreadsOnlyCB";
			this.showImThreadsOnlyCB.Size = new System.Drawing.Size(134, 17);
			this.showImThreadsOnlyCB.TabIndex = 17;
			this.showImThreadsOnlyCB.Text = "Show IM Threads Only";
			this.showImThreadsOnlyCB.UseVisualStyleBackColor = true;
			this.showImThreadsOnlyCB.CheckedChanged += new System.EventHandler(this.showImThreadsOnlyCB_CheckedChanged);
			// 
			// sendFrom_lbl
			// 
			this.sendFrom_lbl.AutoSize = true;
			this.sendFrom_lbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.sendFrom_lbl.ForeColor = System.Drawing.Color.White;
			this.sendFrom_lbl.Location = new System.Drawing.Point(7, 61);
			this.sendFrom_lbl.Name = "sendFrom_lbl";
			this.sendFrom_lbl.Size = new System.Drawing.Size(82, 16);
			this.sendFrom_lbl.TabIndex = 20;
			this.sendFrom_lbl.Text = "Send From:";
			// 
			// sendFrom_comp_radBtn
			// 
			this.sendFrom_comp_radBtn.AutoSize = true;
			this.sendFrom_comp_radBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.sendFrom_comp_radBtn.ForeColor = System.Drawing.Color.White;
			this.sendFrom_comp_radBtn.Location = new System.Drawing.Point(145, 59);
			this.sendFrom_comp_radBtn.Name = "sendFrom_comp_radBtn";
			this.sendFrom_comp_radBtn.Size = new System.Drawing.Size(116, 20);
			this.sendFrom_comp_radBtn.TabIndex = 19;
			this.sendFrom_comp_radBtn.Text = "From Computer";
			this.sendFrom_comp_radBtn.UseVisualStyleBackColor = true;
			// 
			// sendFrom_me_radBtn
			// 
			this.sendFrom_me_radBtn.AutoSize = true;
			this.sendFrom_me_radBtn.Checked = true;
			this.sendFrom_me_radBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.sendFrom_me_radBtn.ForeColor = System.Drawing.Color.White;
			this.sendFrom_me_radBtn.Location = new System.Drawing.Point(95, 59);
			this.sendFrom_me_radBtn.Name = "sendFrom_me_radBtn";
			this.sendFrom_me_radBtn.Size = new System.Drawing.Size(44, 20);
			this.sendFrom_me_radBtn.TabIndex = 18;
			this.sendFrom_me_radBtn.TabStop = true;
			this.sendFrom_me_radBtn.Text = "Me";
			this.sendFrom_me_radBtn.UseVisualStyleBackColor = true;
			// 
			// threadName_tb
			// 
			this.threadName_tb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.threadName_tb.Location = new System.Drawing.Point(149, 86);
			this.threadName_tb.Name = "threadName_tb";
			this.threadName_tb.Size = new System.Drawing.Size(380, 20);
			this.threadName_tb.TabIndex = 21;
			// 
			// threadName_lbl
			// 
			this.threadName_lbl.AutoSize = true;
			this.threadName_lbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.threadName_lbl.ForeColor = System.Drawing.Color.White;
			this.threadName_lbl.Location = new System.Drawing.Point(7, 87);
			this.threadName_lbl.Name = "threadName_lbl";
			this.threadName_lbl.Size = new System.Drawing.Size(136, 16);
			this.threadName_lbl.TabIndex = 22;
			this.threadName_lbl.Text = "Conversation Name:";
			// 
			// SelectEmployees
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Navy;
			this.ClientSize = new System.Drawing.Size(533, 503);
			this.Controls.Add(this.threadName_lbl);
			this.Controls.Add(this.threadName_tb);
			this.Controls.Add(this.sendFrom_lbl);
			this.Controls.Add(this.sendFrom_comp_radBtn);
			this.Controls.Add(this.sendFrom_me_radBtn);
			this.Controls.Add(this.showImThreadsOnlyCB);
			this.Controls.Add(this.comboBoxGroups);
			this.Controls.Add(this.showCompsOnlyCB);
			this.Controls.Add(this.showEmpsOnlyCB);
			this.Controls.Add(this.saveAndCloseBtn);
			this.Controls.Add(this.closeBtn);
			this.Controls.Add(this.titleLbl);
			this.Controls.Add(this.empLV);
			this.Icon = System.Drawing.SystemIcons.Application; // no .resx holds the form icon
			this.MinimumSize = new System.Drawing.Size(549, 542);
			this.Name = "SelectEmployees";
			this.Text = "Contacts";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
