/*
 * Keeps one prompt window per mode, HIE or Lab, in static fields, and shows one tab for each
 * prompt collection in an HL7 prompt bundle. init hands its work to UIThreadInvoke, takes that
 * mode's lock, then either builds the form or refreshes the existing one, and shows it only when
 * at least one tab is left. refreshFromBundle matches the acctid-sorted wrapper list to the
 * bundle: it drops wrappers whose collection has left the bundle, rebuilds the tab pages from a
 * copy of the bundle list, creates controls only for new acctids, then reloads every control.
 * removePromptCollCtrl takes one collection out of both the list and the bundle, and closes the
 * form once nothing is left; closing an HIE form hides it and runs a bundle refresh and sync task
 * instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using normeto.opti.utilities;

namespace normeto.libs {
    public class HL7PromptForm : Form {
        /// <summary>
        /// Per-mode locks. init passes the matching one into the constructor, so the instance's
        /// lockObj is this same object and init and the form's event handlers serialize on it.
        /// </summary>
        private static readonly object hiePromptFormLockObj = new object();
        private static readonly object labPromptFormLockObj = new object();
        /// <summary>
        /// Single-instance slots. The Lab slot is reset to null when that form closes; the HIE slot
        /// is kept, because closing an HIE form only hides it.
        /// </summary>
        private static HL7PromptForm hiePromptForm = null;
        private static HL7PromptForm labPromptForm = null;

        // Public methods
        public static void init(bool show, Mode mode, HL7PromptBundle promptBundle, bool clear) {
            try {
                object lockObj = null;
                HL7PromptForm promptForm = null;

                if (mode.Equals(Mode.HIE)) lockObj = HL7PromptForm.hiePromptFormLockObj;
                else if (mode.Equals(Mode.Lab)) lockObj = HL7PromptForm.labPromptFormLockObj;

                // All form work runs inside the delegate given to UIThreadInvoke, and the per-mode
                // lock is taken there rather than on the calling thread.
                UIHelper.UIThreadInvoke(NORMETOAdmin.mainPageCntrl, new MethodInvoker(() => {
                    lock (lockObj) {
                        if (mode.Equals(Mode.HIE)) promptForm = HL7PromptForm.hiePromptForm;
                        else if (mode.Equals(Mode.Lab)) promptForm = HL7PromptForm.labPromptForm;

                        bool hasPrompts = false;

                        // The first call for a mode builds the form, and the constructor reports
                        // through hasPrompts whether its own refresh produced any tabs.
                        if (promptForm == null) {
                            promptForm = new HL7PromptForm(mode, promptBundle, lockObj, out hasPrompts);

                            if (mode.Equals(Mode.HIE)) HL7PromptForm.hiePromptForm = promptForm;
                            else if (mode.Equals(Mode.Lab)) HL7PromptForm.labPromptForm = promptForm;

                            // The non-short-circuit & on two bools gives the same result as &&, so
                            // the form is shown only when both are true.
                            if (show & hasPrompts) {
                                promptForm.Show();
                                promptForm.BringToFront();
                            }
                        }
                        else {
                            // With clear, the old bundle, wrappers and tabs are dropped, so every
                            // prompt control is rebuilt from the new bundle. Without it, the
                            // passed bundle is ignored and the form refreshes against the bundle
                            // it already holds, reusing controls whose acctid still matches.
                            if (clear) {
                                promptForm.clear();
                                promptForm.promptBundle = promptBundle;
                                hasPrompts = promptForm.refreshFromBundle();
                            }
                            else {
                                hasPrompts = promptForm.refreshFromBundle();
                            }

                            if (show & hasPrompts) {
                                promptForm.Visible = true;

                                // A minimized window is restored to Normal; otherwise it is only
                                // brought to the front.
                                if (promptForm.WindowState.Equals(FormWindowState.Minimized)) promptForm.WindowState = FormWindowState.Normal;
                                else promptForm.BringToFront();
                            }

                            // An empty form is hidden even when show is false.
                            if (!hasPrompts) promptForm.Visible = false;
                        }
                    }
                }));
            }
            catch (Exception e) {
                // Exceptions that reach this catch are logged and not rethrown.
                Logger.Write("HL7PromptForm.show:exceptionCaught:" + e.Message.ToString());
            }
        }
        /// <summary>
        /// The task object created in the constructor; closing an HIE form runs its refresh and
        /// sync on it.
        /// </summary>
        public HL7PromptBundle.Task Proc {
            get {
                return proc;
            }
        }

        /// <summary>
        /// Links one tab page to its form, its prompt control and its collection. The one-argument
        /// constructor builds search keys that carry only promptColl, which is all the acctid
        /// comparer reads.
        /// </summary>
        public class TabPageWrapper {
            public TabPage tabPage = null;
            public HL7PromptForm promptForm = null;
            public hl7_promptCtrl promptCtrl = null;
            public HL7PromptCollection promptColl = null;

            /// <summary>
            /// Created on the first CompareAcctid call and reused after that.
            /// </summary>
            private static IComparer<TabPageWrapper> AcctidComparer = null;

            // Constructors
            public TabPageWrapper(HL7PromptCollection promptColl) {
                this.promptColl = promptColl;
            }
            public TabPageWrapper(TabPage tabPage, HL7PromptForm promptForm, hl7_promptCtrl promptCtrl, HL7PromptCollection promptColl) {
                this.tabPage = tabPage;
                this.promptForm = promptForm;
                this.promptCtrl = promptCtrl;
                this.promptColl = promptColl;
            }

            // Comparers
            public static IComparer<TabPageWrapper> CompareAcctid() {
                if (AcctidComparer == null) AcctidComparer = new ComparerClasses.CompareAcctid();

                return AcctidComparer;
            }

            public class ComparerClasses {
                // Acctid
                public class CompareAcctid : IComparer<TabPageWrapper> {
                    public int Compare(TabPageWrapper a, TabPageWrapper b) {
                        return CompareStatic(a, b);
                    }

                    /// <summary>
                    /// Null collections sort before non-null ones, and two nulls compare equal;
                    /// otherwise acctids are compared. Example: a with a null collection against b
                    /// with acctid 5 gives -1.
                    /// </summary>
                    public static int CompareStatic(TabPageWrapper a, TabPageWrapper b) {
                        if (a.promptColl == null) {
                            if (b.promptColl == null) return 0;
                            return -1;
                        }
                        else {
                            if (b.promptColl == null) return 1;
                            return a.promptColl.acctid.CompareTo(b.promptColl.acctid);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// New wrappers are inserted with CompareAcctid, and lookups by acctid use the same
        /// comparer.
        /// </summary>
        public List<TabPageWrapper> tabPageWrapAcctidSortedList = null; // Sorted by acctid

        public HL7PromptBundle promptBundle = null;

        // Enums
        public enum Mode {
            HIE,
            Lab
        }

        /// <summary>
        /// Replaced by the static per-mode lock whenever the constructor receives a non-null one.
        /// </summary>
        private readonly object lockObj = new object();
        private HL7PromptBundle.Task proc = null;

        private Mode mode;

        private HL7PromptForm(Mode mode, HL7PromptBundle promptBundle, object lockObj, out bool hasPrompts) {
            hasPrompts = false;
            if (lockObj != null) this.lockObj = lockObj;
            else this.lockObj = new object();

            this.mode = mode;
            this.promptBundle = promptBundle;

            // The designer controls must exist before noteLbl and tabControl1 are touched below.
            InitializeComponent();

            if (mode.Equals(Mode.HIE)) noteLbl.Text = "It is recommended that you add the missing information described below, so patient records can be sent to HIEs (Admin->Integrations->HIEs)."; 
            else if (mode.Equals(Mode.Lab)) noteLbl.Text = "Please add the missing information described below, so lab orders can be sent."; 

            // Removes the designer's placeholder tabPage1 before the real tabs are added.
            tabControl1.TabPages.Clear();
            setEventHandlers();

            proc = new HL7PromptBundle.Task();

            // Runs only after proc and the event handlers are set up, so the first tabs are built
            // on a fully initialised form.
            hasPrompts = refreshFromBundle();
        }

        /// <summary>
        /// Nulls the bundle and the wrapper list while holding each old object's lock. The next
        /// refresh therefore finds no wrappers and builds fresh controls.
        /// </summary>
        private void clear() {
            if (promptBundle != null) {
                lock (promptBundle.LockObj) {
                    promptBundle = null;
                }
            }

            if (tabPageWrapAcctidSortedList != null) {
                lock (tabPageWrapAcctidSortedList) {
                    tabPageWrapAcctidSortedList = null;
                }
            }

            tabControl1.TabPages.Clear();
        }
        /// <summary>
        /// Wrappers without a prompt control are skipped.
        /// </summary>
        public void enableControls(bool enable) {
            if (ValneVo.NotNullOrEmpty(tabPageWrapAcctidSortedList)) {
                foreach (TabPageWrapper tabPageWrap in tabPageWrapAcctidSortedList) {
                    if (tabPageWrap.promptCtrl == null) continue;

                    tabPageWrap.promptCtrl.enableControls(enable);
                }
            }
        }
        /// <summary>
        /// The count comes from the bundle's collection list. When verification is incomplete the
        /// label shows, for example, "No, 3 left" in red, otherwise "Yes" in green; with no bundle
        /// the labels reset to "0", empty and black.
        /// </summary>
        public void refreshStats() {
            if (promptBundle != null) {
                lock (promptBundle.LockObj) {
                    countNumberValueLbl.Text = ValneVo.getCount(promptBundle.promptCollAcctidSortedList).ToString();

                    int countRemaining;

                    if (!promptBundle.allVerified(out countRemaining)) {
                        allPatientsVerifiedValueLbl.Text = "No, " + countRemaining.ToString() + " left";
                        allPatientsVerifiedValueLbl.ForeColor = Color.Red;
                    }
                    else {
                        allPatientsVerifiedValueLbl.Text = "Yes";
                        allPatientsVerifiedValueLbl.ForeColor = Color.Green;
                    }
                }
            }
            else {
                countNumberValueLbl.Text = "0";
                allPatientsVerifiedValueLbl.Text = string.Empty;
                allPatientsVerifiedValueLbl.ForeColor = Color.Black;
            }
        }
        /// <summary>
        /// Runs in phases: prune wrappers, update stats, clear the tabs, re-add the tabs from the
        /// bundle, reload the controls. Returns true only when the wrapper list ends up non-empty.
        /// </summary>
        public bool refreshFromBundle() {
            // Removing if promptColl not in bundle
            if (this.promptBundle != null) {
                lock (this.promptBundle.LockObj) {
                    if (ValneVo.NotNullOrEmpty(tabPageWrapAcctidSortedList)) {
                        int countList = tabPageWrapAcctidSortedList.Count;
                        // Walks backwards so that RemoveAt never shifts an index not yet visited.
                        // With 3 wrappers, removing index 2 leaves indexes 1 and 0 still valid.
                        int i = countList - 1;

                        while (i >= 0) {
                            TabPageWrapper tabPageWrap = tabPageWrapAcctidSortedList[i];
                            HL7PromptCollection hl7PromptColl = ValneVo.SearchList_GetFirstMatching(tabPageWrap.promptColl, promptBundle.promptCollAcctidSortedList, HL7PromptCollection.CompareAcctid());

                            if (hl7PromptColl != null) {
                                i--;
                                continue;
                            }

                            tabPageWrapAcctidSortedList.RemoveAt(i);
                            i--;
                        }
                    }
                }
            }

            // Stats are refreshed after pruning, so they reflect the current bundle.
            refreshStats();

            // Removing
            tabControl1.TabPages.Clear();

            // Adding
            int countTab = 0;
            List<HL7PromptCollection> hl7PromptCollList = null;

            if (HL7PromptBundle.NotNullOrEmpty(promptBundle)) {
                lock (promptBundle.LockObj) {
                    // getNewList instead of using the bundle object directly.
                    // This is because sometimes the bundle object changes while the user is still working with the form.

                    hl7PromptCollList = ValneVo.getNewList(promptBundle.promptCollAcctidSortedList);
                }
            }

            if (ValneVo.NotNullOrEmpty(hl7PromptCollList)) {
                int countList = hl7PromptCollList.Count;

                // Walks the copy from last to first, so the last collection becomes tab 1. For
                // example, a list [A, B, C] gives tabs C=1, B=2, A=3.
                for (int i = countList - 1; i >= 0; i--) {
                    HL7PromptCollection hl7PromptColl = hl7PromptCollList[i];
                    TabPageWrapper tabPageWrap = new TabPageWrapper(null, null, null, hl7PromptColl);
                    // Finds an existing wrapper by acctid through a key wrapper, so a reused tab
                    // keeps its control and that control's state.
                    TabPageWrapper tabPageWrapList = ValneVo.SearchList_GetFirstMatching(tabPageWrap, tabPageWrapAcctidSortedList, TabPageWrapper.CompareAcctid());
                    TabPage tabPage = null;
                    hl7_promptCtrl promptCtrl = null;

                    countTab++;

                    if (tabPageWrapList == null) {
                        tabPage = new TabPage();
                        promptCtrl = new hl7_promptCtrl(hl7PromptColl, null);

                        promptCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)));
                        // Dock is set after Anchor, so Fill docking is what applies.
                        promptCtrl.Dock = DockStyle.Fill;

                        tabPage.Controls.Add(promptCtrl);

                        tabPageWrapList = new TabPageWrapper(tabPage, this, promptCtrl, hl7PromptColl);

                        // Tag lets the Activated and tab-change handlers find the wrapper, and
                        // promptCtrl.tabPageWrap is what removePromptCollCtrl requires.
                        tabPage.Tag = tabPageWrapList;

                        promptCtrl.tabPageWrap = tabPageWrapList;

                        // Passed by ref, which lets the helper assign the field.
                        ValneVo.InsertIntoSortedList(ref this.tabPageWrapAcctidSortedList, tabPageWrapList, TabPageWrapper.CompareAcctid());
                    }
                    else {
                        tabPage = tabPageWrapList.tabPage;
                        promptCtrl = tabPageWrapList.promptCtrl;
                    }

                    promptCtrl.NumberText = countTab.ToString();

                    tabControl1.TabPages.Add(tabPage);
                }
            }

            // Reloading
            if (ValneVo.NotNullOrEmpty(tabPageWrapAcctidSortedList)) {
                // Every control, reused or new, is reloaded after the tabs are rebuilt.
                foreach (TabPageWrapper tabPageWrap in tabPageWrapAcctidSortedList) {
                    if (tabPageWrap.promptCtrl == null) continue;
                    tabPageWrap.promptCtrl.reload();
                }
            }

            return ValneVo.NotNullOrEmpty(tabPageWrapAcctidSortedList);
        }
        /// <summary>
        /// Works only when the control has both a collection and a wrapper. It removes the tab and
        /// the wrapper, then the bundle entry, updates the status bar, and closes the form once the
        /// wrapper list is empty; for HIE that close only hides the form.
        /// </summary>
        public void removePromptCollCtrl(hl7_promptCtrl promptCtrl) {
            // Remove from this.tabPageWrapAcctidSortedList
            if (promptCtrl != null && promptCtrl.promptColl != null && promptCtrl.tabPageWrap != null) {
                IMainPageStatusBar statusBar;

                if (tabPageWrapAcctidSortedList != null) {
                    // Locks the list instance itself here, not promptBundle.LockObj.
                    lock (tabPageWrapAcctidSortedList) {
                        int? index = null;
                        TabPageWrapper tabPageWrap = ValneVo.SearchList_GetFirstMatching(new TabPageWrapper(promptCtrl.promptColl), tabPageWrapAcctidSortedList, TabPageWrapper.CompareAcctid(), false, out index);

                        if (tabPageWrap != null && index.HasValue) {
                            // The index returned by the search is what gets removed, and only when
                            // both the match and the index are present.
                            ValneVo.RemoveAt(tabPageWrapAcctidSortedList, index);
                            tabControl1.TabPages.Remove(tabPageWrap.tabPage);
                        }
                    }
                }

                // Remove from bundle(Admin->Integrations->HIEs)
                if (promptBundle != null) {
                    lock (promptBundle.LockObj) {
                        int? index = null;
                        HL7PromptCollection hl7PromptColl = ValneVo.SearchList_GetFirstMatching(promptCtrl.promptColl, promptBundle.promptCollAcctidSortedList, HL7PromptCollection.CompareAcctid(), false, out index);

                        if (hl7PromptColl != null && index.HasValue) {
                            ValneVo.RemoveAt(promptBundle.promptCollAcctidSortedList, index);
                        }
                    }
                }

                // Update the status bar
                statusBar = NORMETOAdmin.mainPage.getStatusBar();
                // The status bar is refreshed even when promptBundle is null.
                statusBar.refreshFromHl7PromptBundle(promptBundle);

                if (!ValneVo.NotNullOrEmpty(this.tabPageWrapAcctidSortedList)) Close();
            }
        }

        private void setEventHandlers() {
            Activated += new EventHandler(this_Activated);
            FormClosing += new FormClosingEventHandler(this_FormClosing);
        }

        /// <summary>
        /// Under the form lock, this handler is detached while its body runs and reattached at the
        /// end. For HIE, the close is cancelled, the form is hidden, and a task carrying
        /// RefreshBundle and HL7Sync runs with this form attached. For Lab, the static slot is
        /// cleared and the form closes, so the next init builds a new form.
        /// </summary>
        private void this_FormClosing(object sender, FormClosingEventArgs e) {
            lock (lockObj) {
                FormClosing -= new FormClosingEventHandler(this_FormClosing);

                if (mode.Equals(Mode.HIE)) {
                    e.Cancel = true;

                    // Hidden through the static HIE slot, which holds this same instance when this
                    // is the HIE form.
                    hiePromptForm.Visible = false;

                    HL7PromptBundle.TaskData data = new HL7PromptBundle.TaskData(new List<HL7PromptBundle.TaskData.TaskType>() {
                        HL7PromptBundle.TaskData.TaskType.RefreshBundle, HL7PromptBundle.TaskData.TaskType.HL7Sync
                    }, this.promptBundle, new List<object>() { this });

                    proc.runTask(data, false);
                }
                else if (mode.Equals(Mode.Lab)) {
                    labPromptForm = null;
                }

                FormClosing += new FormClosingEventHandler(this_FormClosing);
            }
        }
        /// <summary>
        /// On activation, the selected tab's prompt control is refreshed, with the handler detached
        /// while it runs.
        /// </summary>
        private void this_Activated(object sender, EventArgs e) {
            lock (lockObj) {
                Activated -= new EventHandler(this_Activated);

                // SelectedIndex is -1 when there are no tabs, so nothing is refreshed then.
                if (tabControl1.SelectedIndex >= 0) {
                    TabPage tabPage = tabControl1.TabPages[tabControl1.SelectedIndex];

                    if (tabPage.Tag != null || tabPage.Tag is TabPageWrapper) {
                        TabPageWrapper tabPageWrap = (TabPageWrapper)tabPage.Tag;
                        if (tabPageWrap.promptCtrl != null) tabPageWrap.promptCtrl.refresh();
                    }
                }

                Activated += new EventHandler(this_Activated);
            }
        }

        /// <summary>
        /// Close raises FormClosing, so an HIE form only hides here.
        /// </summary>
        private void closeBtn_Click(object sender, EventArgs e) {
            lock (lockObj) {
                Close();
            }
        }

        private void cqmDocLnkLbl_Click(object sender, EventArgs e) {
            // Process.Start opens the returned path with the application the system associates
            // with it.
            System.Diagnostics.Process.Start(NORMETOAdmin.get_cqmDocFilePath());
        }

        /// <summary>
        /// Switching tabs refreshes the newly selected prompt control, in the same way as
        /// activation does.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e) {
            if (tabControl1.SelectedIndex < 0) return;

            TabPage tabPage = tabControl1.TabPages[tabControl1.SelectedIndex];

            if (tabPage.Tag != null || tabPage.Tag is TabPageWrapper) {
                TabPageWrapper tabPageWrap = (TabPageWrapper)tabPage.Tag;
                if (tabPageWrap.promptCtrl != null) tabPageWrap.promptCtrl.refresh();
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout. The label texts set here are placeholders that the constructor and
        /// refreshStats overwrite.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HL7PromptForm));
            this.closeBtn = new System.Windows.Forms.Button();
            this.noteLbl = new System.Windows.Forms.Label();
            this.helpLbl = new System.Windows.Forms.Label();
            this.countNumberValueLbl = new System.Windows.Forms.Label();
            this.countNumberLbl = new System.Windows.Forms.Label();
            this.allPatientsVerifiedValueLbl = new System.Windows.Forms.Label();
            this.allPatientsVerifiedLbl = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.cqmDocLnkLbl = new System.Windows.Forms.LinkLabel();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // closeBtn
            // 
            this.closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.closeBtn.BackColor = System.Drawing.Color.Navy;
            this.closeBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.closeBtn.ForeColor = System.Drawing.Color.White;
            this.closeBtn.Location = new System.Drawing.Point(965, 2);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(83, 27);
            this.closeBtn.TabIndex = 1;
            this.closeBtn.Text = "Close";
            this.closeBtn.UseVisualStyleBackColor = false;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // noteLbl
            // 
            this.noteLbl.AutoSize = true;
            this.noteLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.noteLbl.ForeColor = System.Drawing.Color.Navy;
            this.noteLbl.Location = new System.Drawing.Point(12, 7);
            this.noteLbl.Name = "noteLbl";
            this.noteLbl.Size = new System.Drawing.Size(855, 16);
            this.noteLbl.TabIndex = 165;
            this.noteLbl.Text = "It is recommended that you add the missing information described below, so this " +
    "patient\'s record can be sent to HIEs (Admin->Integrations->HIEs).";
            // 
            // helpLbl
            // 
            this.helpLbl.AutoSize = true;
            this.helpLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpLbl.ForeColor = System.Drawing.Color.Navy;
            this.helpLbl.Location = new System.Drawing.Point(12, 71);
            this.helpLbl.Name = "helpLbl";
            this.helpLbl.Size = new System.Drawing.Size(443, 16);
            this.helpLbl.TabIndex = 166;
            this.helpLbl.Text = "Double-click each row to add the desired information to the patient\'s record.";
            // 
            // countNumberValueLbl
            // 
            this.countNumberValueLbl.AutoSize = true;
            this.countNumberValueLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.countNumberValueLbl.ForeColor = System.Drawing.Color.Black;
            this.countNumberValueLbl.Location = new System.Drawing.Point(155, 28);
            this.countNumberValueLbl.Name = "countNumberValueLbl";
            this.countNumberValueLbl.Size = new System.Drawing.Size(15, 16);
            this.countNumberValueLbl.TabIndex = 169;
            this.countNumberValueLbl.Text = "1";
            // 
            // countNumberLbl
            // 
            this.countNumberLbl.AutoSize = true;
            this.countNumberLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.countNumberLbl.ForeColor = System.Drawing.Color.Navy;
            this.countNumberLbl.Location = new System.Drawing.Point(12, 28);
            this.countNumberLbl.Name = "countNumberLbl";
            this.countNumberLbl.Size = new System.Drawing.Size(98, 16);
            this.countNumberLbl.TabIndex = 168;
            this.countNumberLbl.Text = "Patient Count:";
            // 
            // allPatientsVerifiedValueLbl
            // 
            this.allPatientsVerifiedValueLbl.AutoSize = true;
            this.allPatientsVerifiedValueLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.allPatientsVerifiedValueLbl.ForeColor = System.Drawing.Color.Red;
            this.allPatientsVerifiedValueLbl.Location = new System.Drawing.Point(155, 50);
            this.allPatientsVerifiedValueLbl.Name = "allPatientsVerifiedValueLbl";
            this.allPatientsVerifiedValueLbl.Size = new System.Drawing.Size(25, 16);
            this.allPatientsVerifiedValueLbl.TabIndex = 172;
            this.allPatientsVerifiedValueLbl.Text = "No";
            // 
            // allPatientsVerifiedLbl
            // 
            this.allPatientsVerifiedLbl.AutoSize = true;
            this.allPatientsVerifiedLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.allPatientsVerifiedLbl.ForeColor = System.Drawing.Color.Navy;
            this.allPatientsVerifiedLbl.Location = new System.Drawing.Point(12, 50);
            this.allPatientsVerifiedLbl.Name = "allPatientsVerifiedLbl";
            this.allPatientsVerifiedLbl.Size = new System.Drawing.Size(137, 16);
            this.allPatientsVerifiedLbl.TabIndex = 171;
            this.allPatientsVerifiedLbl.Text = "All Patients Verified:";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Location = new System.Drawing.Point(0, 90);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1048, 333);
            this.tabControl1.TabIndex = 174;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(1040, 307);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // cqmDocLnkLbl
            // 
            this.cqmDocLnkLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cqmDocLnkLbl.AutoSize = true;
            this.cqmDocLnkLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cqmDocLnkLbl.Location = new System.Drawing.Point(830, 37);
            this.cqmDocLnkLbl.Name = "cqmDocLnkLbl";
            this.cqmDocLnkLbl.Size = new System.Drawing.Size(215, 16);
            this.cqmDocLnkLbl.TabIndex = 175;
            this.cqmDocLnkLbl.TabStop = true;
            this.cqmDocLnkLbl.Text = "CQM (MIPS/AOA) Documentation";
            this.cqmDocLnkLbl.Click += new System.EventHandler(this.cqmDocLnkLbl_Click);
            // 
            // HL7PromptForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(1051, 422);
            this.Controls.Add(this.cqmDocLnkLbl);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.closeBtn);
            this.Controls.Add(this.noteLbl);
            this.Controls.Add(this.countNumberLbl);
            this.Controls.Add(this.countNumberValueLbl);
            this.Controls.Add(this.allPatientsVerifiedLbl);
            this.Controls.Add(this.allPatientsVerifiedValueLbl);
            this.Controls.Add(this.helpLbl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1067, 461);
            this.Name = "HL7PromptForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "HL7 Prompts";
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button closeBtn;

        private System.Windows.Forms.Label noteLbl;
        private System.Windows.Forms.Label helpLbl;
        private System.Windows.Forms.Label countNumberValueLbl;
        private System.Windows.Forms.Label countNumberLbl;
        private System.Windows.Forms.Label allPatientsVerifiedValueLbl;
        private System.Windows.Forms.Label allPatientsVerifiedLbl;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.LinkLabel cqmDocLnkLbl;

        #endregion
    }
}
