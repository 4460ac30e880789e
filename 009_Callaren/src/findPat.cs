/*
 * Runs a patient search window that is kept as one shared instance and reused across calls to
 * getPat. Typing restarts a short timer, and when it fires, the text is routed by the chosen
 * criterion to an external background search, a split name search, or a single-text search over
 * in-memory and database patients. Results become sorted list rows, filtered by location. Picking
 * a row from any list ends in loadPatient, which pushes the account ID onto a static recent list
 * and calls the caller's handler with the ID as sender. Modeless instances hide instead of closing
 * so they can be reused, while dialog instances close and drop the shared reference. Audit
 * wrappers are collected beside each lookup and handed to list building for logging.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using VelteRix;
using normeto.libs;
using normeto.opti.utilities;
using Utilities = normeto.opti.utilities.Utilities;
using static normeto.libs.NORMETOAdmin;



namespace Callaren
{
    /// <summary>
    /// Form with a search box, a result list, and two lower lists for signed-in and recently loaded
    /// patients. The static fields fp and mfu are shared by every instance.
    /// </summary>
    public class findPat : Form
    {

        /// <summary>
        /// Recently loaded account IDs, newest at index 0. Zero marks an empty slot, which
        /// displayMFU skips. Being static, it survives reset and re-creation of the form.
        /// </summary>
        public static int[] mfu = new int[20];
        /// <summary>
        /// Shared instance returned by getPat. resetTablet sets it to null, and so does loadPatient
        /// in dialog mode, so the next getPat builds a fresh form.
        /// </summary>
        private static findPat fp;
        private Button addNewPatBtn;
        private Button btnRightArrow;
        private Button btnGo;
        private Button btnClear;
        private Button importPatWebBtn;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private Button btnSpace;
        private Button btnBackspace;
        private Button btnEnter;
        private Button btnComma;
        private Button btnPeriod;
        private ComboBox comboSearchCriteria;
        private Button btnApostrophe;
        private Button btnLeftArrow;
        private Label lblSearchByCriteria;
        private Label lblSelectPat;
        private Label lblPatsSignedIn;
        private Label lblSearchText;
        private Label lblMostRecentPats;
        private Label lblPlus;
        private NORMETOListView mostRecentPatLV;
        private ColumnHeader locColumn;
        /// <summary>
        /// Refreshed from the admin setting on every getPat call. When true, name, ID, address,
        /// birthday and SSN searches scan the in-memory active patients first.
        /// </summary>
        private static bool memory;
        private ComboBox oldInvLoc;
        private Panel panel1;
        private Panel panel2;
        private RadioButton radioActive;
        private RadioButton radioAll;
        /// <summary>
        /// True when the form is modal. It decides whether closing really closes the form or only
        /// hides it, and whether loadPatient closes the form after a pick.
        /// </summary>
        public bool sd;
        private NORMETOListView search_listv;
        private TextBox search_text;
        private CheckBox searchEMR;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader9;
        private ColumnHeader columnHeader10;
        /// <summary>
        /// FindPatient switches to the trimmed layout through setupFindPatLayout; null keeps the
        /// full layout.
        /// </summary>
        public Type? formType = null;
        private NORMETOListView patSignedInLV;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader11;
        private ColumnHeader columnHeader12;
        private ColumnHeader columnHeader13;
        private CheckBox limitSearchChk;
        private SplitContainer splitContainer1;
        private Button btnLoadLastSearch;
        /// <summary>
        /// Passed to the add-patient form when Add New Patient is clicked.
        /// </summary>
        public string kioskWrapXML;
        private ColumnHeader ecl_id_col;
        /// <summary>
        /// Passed to addPatient on Add New Patient; it is cleared whenever the form starts closing.
        /// </summary>
        Patient createPat;
        /// <summary>
        /// Caller's callback. loadPatient invokes it with the account ID string as sender and null
        /// event args. It is nulled on closing and rebound by setHandler on reuse.
        /// </summary>
        private event EventHandler eh;
        /// <summary>
        /// Search text saved when a row is loaded, so Load Last Search can restore it.
        /// </summary>
        private string lastsearch;
        /// <summary>
        /// Together with the next two fields, these hold inputs captured by getPatsExternal before
        /// the worker starts, and bw_DoWork reads them.
        /// </summary>
        private bool bwActiveSearch;
        private string bwTextSearch;
        private string bwTypeSearch;
        private System.ComponentModel.BackgroundWorker bw;
        /// <summary>
        /// External search result written by bw_DoWork and shown by bw_RunWorkerCompleted. It stays
        /// null when the search was skipped, cancelled or failed, and the list is then left
        /// untouched.
        /// </summary>
        private Pat[] bwPats;
        /// <summary>
        /// Audit wrapper filled by the external search and used when its rows are shown. getPats
        /// also uses it as the starting wrapper in memory mode.
        /// </summary>
        private AuditLog_RecordAction.AddWrapper alAddWrapPatArr;
        /// <summary>
        /// Debounce timer, created on the first typed character and restarted on each later one.
        /// </summary>
        private System.Windows.Forms.Timer typeTimer;

        /// <summary>
        /// Employee list loaded on first use by getDocName and reused after that.
        /// </summary>
        private Employee[] emps;

        /// <summary>
        /// Original fore and back colors of the row in last, restored when the selection moves to
        /// another row.
        /// </summary>
        private Color lcolorf;
        private Color lcolorb;

        /// <summary>
        /// Layout choice passed to the constructor; FindPatient hides the add, import, location and
        /// lower-list controls.
        /// </summary>
        public enum Type
        {
            Normal = 0,
            FindPatient = 1,
        }

        /// <summary>
        /// Full layout, with no preset patient and no preloaded results.
        /// </summary>
        public static findPat getPat(EventHandler eh, bool showdialog)
        {
            return getPat(eh, showdialog, false, null, null, null);
        }

        /// <summary>
        /// Reuses fp when it exists: resets it, rebinds the handler, reloads the signed-in and
        /// recent lists, optionally fills preloaded results, then shows the form modal or modeless.
        /// If the reuse path throws, the exception is dropped and a new instance is built, and its
        /// constructor shows the form itself.
        /// </summary>
        public static findPat getPat(EventHandler eh, bool showdialog, bool searchOnly, Patient createPat = null, List<Pat> preSearchPatList = null, List<AuditLog_RecordAction.AddWrapper> preSearchPatList_alAddWrapList = null)
        {


            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));



            // Read on every call so a changed setting applies to the next search.
            memory = NORMETOAdmin.Admin.memory;


            // In memory mode getAllPats is called first; its result and audit wrapper are
            // discarded here.
            if (memory)
            {
                AuditLog_RecordAction.AddWrapper alAddWrap_NOUSE;
                NORMETOAdmin.Admin.getAllPats(false, out alAddWrap_NOUSE);
            }


            AuditLog_RecordAction.AddWrapper alAddWrap;

            // Signed-in schedules are fetched once and used by both the reuse path and the
            // constructor path.
            Schedule[] s = NORMETOAdmin.Admin.getSchedSignedIn(out alAddWrap);

            if (fp != null)
            {
                try
                {
                    fp.createPat = createPat;
                    fp.reset();
                    fp.setHandler(eh);
                    // Records a view audit for the signed-in rows before set_quicklist displays
                    // them.
                    AuditLog_RecordAction.convertAndAdd(alAddWrap, DataActionType.View, "Displaying Appointments in Quick View");


                    fp.set_quicklist(s);
                    fp.search_text.Focus();
                    fp.displayMFU();
                    // Preloaded results replace any earlier rows, and the first row is selected so
                    // Enter or Go loads it directly.
                    if (ValneVo.NotNullOrEmpty(preSearchPatList))
                    {
                        fp.search_listv.Items.Clear();
                        fp.search_listv.Items.AddRange(fp.loadListView(ValneVo.ToArray<Pat>(preSearchPatList), preSearchPatList_alAddWrapList));
                        if (fp.search_listv.Items.Count > 0)
                            fp.search_listv.Items[0].Selected = true;
                    }
                    // Visible is set to false first because ShowDialog throws if the form is
                    // already visible, which a reused modeless instance may be.
                    if (showdialog)
                    {
                        fp.search_text.Focus();
                        fp.Visible = false;
                        fp.ShowDialog();
                    }
                    else
                    {
                        fp.Visible = true;
                    }

                    return fp;
                }
                catch (Exception)
                {

                }
            }
            
            // searchOnly selects the trimmed FindPatient layout. The constructor shows the form,
            // so in dialog mode fp is assigned only after the dialog has closed.
            if (searchOnly)
                fp = new findPat(s, eh, showdialog, Type.FindPatient, createPat, preSearchPatList, preSearchPatList_alAddWrapList);
            else
                fp = new findPat(s, eh, showdialog, null, createPat, preSearchPatList, preSearchPatList_alAddWrapList);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));

            return fp;

        }

        /// <summary>
        /// Drops the shared instance. For a modeless form, Close is cancelled by this_FormClosing
        /// and the form is only hidden, but fp is still cleared, so the next getPat builds a new
        /// form.
        /// </summary>
        public static void resetTablet()
        {
            if (fp != null)
            {
                fp.Close();
                fp = null;
            }
        }

        /// <summary>
        /// Shorthand for the full layout with no preset patient or preloaded results.
        /// </summary>
        private findPat(Schedule[] s, EventHandler _eh, bool showdialog)
            : this(s, _eh, showdialog, null)
        {
        }

        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Criterion names from the admin, or from the external handler when one exists. Names
        /// starting with '*' stay in this array but are not added to the combo box.
        /// </summary>
        public String[] searchCriteria = null;

        /// <summary>
        /// Row whose colors search_listv_SelectedIndexChanged last changed.
        /// </summary>
        private ListViewItem last = null;

        /// <summary>
        /// Order matters. It hooks closing, stores the inputs, builds the controls, sets up
        /// columns, criteria, location, tablet and layout, loads any preset rows, enables owner
        /// drawing, and shows the form last. In dialog mode ShowDialog blocks inside this
        /// constructor until the form closes.
        /// </summary>
        private findPat(Schedule[] s, EventHandler _eh, bool showdialog, Type? _formType, Patient createPat = null, List<Pat> preSearchPatList = null, List<AuditLog_RecordAction.AddWrapper> preSearchPatList_alAddWrapList = null)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            // This handler makes modeless instances hide rather than close, which keeps them
            // available to getPat.
            FormClosing += new FormClosingEventHandler(this_FormClosing);


            formType = _formType;

            sd = showdialog;
            this.createPat = createPat;
            searchCriteria = NORMETOAdmin.Admin.SearchCriteria;
            InitializeComponent();


            // Checking radioAll raises radioAll_CheckedChanged, which writes the setting back and
            // runs a search. With an empty box, that search only clears the list.
            if (IniSettings.GetIniValue<Boolean>(IniSettings.Settings.findPat_AllPatients))
                radioAll.Checked = true;

            CrystalGUI.updateGUIcolors(this);
            // An external handler shows Search EMR. searchEMR_VisibleChanged makes Limit Results
            // follow it, and the handler's own search options replace the criteria list.
            if (NORMETOAdmin.Admin.getExternalSearchHandler() != null)
            {
                searchEMR.Visible = true;
                searchCriteria = NORMETOAdmin.Admin.getExternalSearchHandler().returnSearchOptions();
                columnHeader7.Text = "Last Visit";

            }
            else
            {
                // Without an external handler the EMR ID column gets zero width, and
                // Search_listv_DrawColumnHeader skips drawing zero-width headers.
                columnHeader8.Text = "Acct ID";
                columnHeader10.Width = 0;
            }

            // The extra ID column, filled by loadListView at index 9, is given a visible width
            // only when the integration flag for the current user is true.
            if (EyecareLeadersSystem.SystemProp.IntegrationActiveForCurrentUser.Value == true)
                ecl_id_col.Width = 100;

            // Names beginning with '*' are kept out of the combo box.
            for (int i = 0; i < searchCriteria.Length; i++)
                if (!searchCriteria[i].StartsWith("*"))
                    comboSearchCriteria.Items.Add(searchCriteria[i]);
            // Restores the last-used criterion and falls back to the first when the saved index is
            // past the end. Setting SelectedIndex raises comboBox1_SelectedIndexChanged, which
            // saves the index again, rewires the input handlers and clears patSignedInLV.
            int lastcriterialindex = IniSettings.GetIniValue<Int32>(IniSettings.Settings.findPat_CriteriaMemory);
            if (lastcriterialindex < comboSearchCriteria.Items.Count)
                comboSearchCriteria.SelectedIndex = lastcriterialindex;
            else if (comboSearchCriteria.Items.Count > 0)
                comboSearchCriteria.SelectedIndex = 0;
            eh = _eh;
            // Filled after the criterion is selected, because the combo change handler above
            // clears patSignedInLV.
            set_quicklist(s);

            // On a non-tablet the on-screen keypad panel is hidden, and the result list and its
            // label move up into that space with a taller list.
            if (NORMETOAdmin.Admin.tablet == false)
            {
                this.panel1.Visible = false;
                this.search_listv.Location = new Point(8, 64);
                this.search_listv.Height = 256;
                this.lblSelectPat.Location = new Point(8, 48);

            }
            else
            {
                setTablet();
            }

            search_text.Focus();

            // Multi-location mode shows the Loc column and the location chooser, preselecting the
            // last saved location.
            if (NORMETOAdmin.Admin.multiLocation)
            {
                locColumn.Width = 20;
                Width += 20;
                oldInvLoc.Visible = true;


                int loc = 0;
                String lastLocation = IniSettings.GetIniValue<String>(IniSettings.Settings.findPat_LocationMemory);
                if (lastLocation != null && !lastLocation.Equals(""))
                {
                    // Empty or unparsable saved text leaves loc at 0.
                    int.TryParse(lastLocation, out loc);
                }

                NORMETOAdmin.Admin.setLocs(oldInvLoc, true, true, loc);
            }
            else
            {
                // With a single location, the signed-in Loc column is hidden and that list is
                // narrowed.
                columnHeader11.Width = 0;
                this.patSignedInLV.Width = 369;
            }
            if(formType.HasValue && formType.Equals(Type.FindPatient))
            {
                setupFindPatLayout();
            }

            // Clicking a header of the signed-in list sorts it through the shared column-click
            // helper.
            patSignedInLV.ColumnClick += new ColumnClickEventHandler(Utilities.columnClick);
            displayMFU();

            // Same preload as in the getPat reuse path: the rows replace the list and the first is
            // selected.
            if (ValneVo.NotNullOrEmpty(preSearchPatList))
            {
                search_listv.Items.Clear();
                search_listv.Items.AddRange(loadListView(ValneVo.ToArray<Pat>(preSearchPatList), preSearchPatList_alAddWrapList));
                if (search_listv.Items.Count > 0)
                    search_listv.Items[0].Selected = true;
            }

            // Owner drawing lets selected rows get custom colors; unselected rows fall back to
            // default drawing.
            search_listv.OwnerDraw = true;
            search_listv.DrawItem += Search_listv_DrawItem;
            search_listv.DrawSubItem += Search_listv_DrawSubItem;
            search_listv.DrawColumnHeader += Search_listv_DrawColumnHeader;


            // Shown last so every setting above is in place. In dialog mode this call blocks until
            // the form closes.
            if (showdialog)
            {
                TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "this.ShowDialog();"));
                ShowDialog();
            }
            else
            {
                Show();
            }
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));

        }

        ~findPat()
        {
        }

        /// <summary>
        /// Runs on every close attempt and clears the callback and preset patient, so loadPatient
        /// on a reused form does nothing until setHandler rebinds a handler. A modeless form
        /// cancels the close and hides, which keeps the instance for getPat; a dialog closes
        /// normally.
        /// </summary>
        private void this_FormClosing(object sender, FormClosingEventArgs e)
        {

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            eh = null;
            createPat = null;
            if (sd == false)
            {
                if (search_text != null)
                    search_text.Focus();
                this.Visible = false;
                e.Cancel = true;

                TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end(1)"));

            }
            else
                TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end(2)"));

        }

        protected override void Dispose(bool disposing)
        {

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));



            if (disposing && components != null)
            {
                components.Dispose();
            }


            base.Dispose(disposing);

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));

        }

        /// <summary>
        /// Hidden zero-width columns draw nothing. The others get a dark blue fill, centered white
        /// text on one line, and a white border.
        /// </summary>
        private void Search_listv_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            if (e.Header.Width == 0)
                return;

            e.Graphics.FillRectangle(Brushes.DarkBlue, e.Bounds);

            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            sf.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap;

            e.Graphics.DrawString(e.Header.Text, e.Font, Brushes.White, e.Bounds, sf);
            e.Graphics.DrawRectangle(Pens.White, e.Bounds);
        }

        /// <summary>
        /// Unselected cells use default drawing. Selected cells draw their text in white with one
        /// space of padding on each side, aligned like the column header: center and right are
        /// mapped, and left keeps the default near alignment. Long text ends in an ellipsis.
        /// </summary>
        private void Search_listv_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if (!e.Item.Selected)
            {
                e.DrawDefault = true;
            }
            else
            {
                using (StringFormat f = new StringFormat())
                {
                    switch (e.Header.TextAlign)
                    {
                        case HorizontalAlignment.Center:
                            f.Alignment = StringAlignment.Center;
                            break;
                        case HorizontalAlignment.Right:
                            f.Alignment = StringAlignment.Far;
                            break;
                    }
                    f.LineAlignment = StringAlignment.Center;
                    f.Trimming = StringTrimming.EllipsisCharacter;
                    f.FormatFlags |= StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap;

                    e.Graphics.DrawString(" " + e.SubItem.Text + " ", e.Item.Font, Brushes.White, e.Bounds, f);
                }
            }
        }

        /// <summary>
        /// A selected row is filled red when its BackColor is red, which
        /// search_listv_SelectedIndexChanged sets for inactive patients, and dark cyan otherwise,
        /// then outlined in white.
        /// </summary>
        private void Search_listv_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            if (e.Item.Selected)
            {
                e.DrawDefault = false;

                if (e.Item.BackColor == Color.Red)
                    e.Graphics.FillRectangle(Brushes.Red, e.Bounds);
                else
                    e.Graphics.FillRectangle(Brushes.DarkCyan, e.Bounds);

                e.Graphics.DrawRectangle(Pens.White, e.Bounds);
            }
            else
                e.DrawDefault = true;
        }

        /// <summary>
        /// Brings the lower lists in line with the hide-recent setting and changes the height by
        /// 130 in the matching direction. Checking the current visibility first means repeated
        /// calls change the height only once per switch.
        /// </summary>
        private void checkHideMFU()
        {
            if (patSignedInLV.Visible && IniSettings.GetIniValue<Boolean>(IniSettings.Settings.findPat_hideRecent))
            {
                patSignedInLV.Visible = false;
                mostRecentPatLV.Visible = false;
                lblPatsSignedIn.Visible = false;
                lblMostRecentPats.Visible = false;
                Height -= 130;
            }
            else if (!patSignedInLV.Visible && !IniSettings.GetIniValue<Boolean>(IniSettings.Settings.findPat_hideRecent))
            {
                patSignedInLV.Visible = true;
                mostRecentPatLV.Visible = true;
                lblPatsSignedIn.Visible = true;
                lblMostRecentPats.Visible = true;
                Height += 130;
            }
        }

        /// <summary>
        /// Fixes the size and hides and disables the add, import and location controls and both
        /// lower lists, leaving the search box and result list.
        /// </summary>
        public void setupFindPatLayout()
        {
            this.Size = new Size(753, 409);
            addNewPatBtn.Enabled = false;
            addNewPatBtn.Visible = false;
            importPatWebBtn.Enabled = false;
            importPatWebBtn.Visible = false;
            oldInvLoc.Enabled = false;
            oldInvLoc.Visible = false;
            lblPatsSignedIn.Visible = false;
            lblMostRecentPats.Visible = false;
            patSignedInLV.Enabled = false;
            patSignedInLV.Visible = false;
            mostRecentPatLV.Enabled = false;
            mostRecentPatLV.Visible = false;

        }

        /// <summary>
        /// Moves acctid to the front of mfu, either from its earlier slot or, when new, pushing the
        /// oldest entry at index 19 off the end.
        /// </summary>
        public static void addPatientMFU(int acctid)
        {
            // After the loop, exists holds the last index that matched, or -1 when there is no
            // match.
            int exists = -1;

            for (int i = 0; i < 20; i++)
            {
                if (mfu[i] == acctid)
                {
                    //record already exists.  Remove, and it will be resorted to the top of list
                    exists = i;
                }
            }

            // Shifts every slot before exists one place down, overwriting the old copy; with no
            // match, all slots shift. Example: adding 9 to [5,7,9,0,…] gives exists=2, so the
            // shifts at i=1 and i=0 give [5,5,7,0,…], and writing index 0 gives [9,5,7,0,…].
            for (int i = 18; i >= 0; i--)
            {
                if (exists == -1 || exists > i)
                {
                    mfu[i + 1] = mfu[i];
                }
            }

            mfu[0] = acctid;

        }

        /// <summary>
        /// Opens the add-patient form with this form, the preset patient and the callback, and
        /// makes it owned so it stays above this window.
        /// </summary>
        private void addNewPatBtn_Click(object sender, EventArgs e)
        {
            addPatient ap = new addPatient(this, true, createPat, false, eh);
            ap.setPatientKioskInfo(kioskWrapXML);
            AddOwnedForm(ap);
        }


        /// <summary>
        /// The on-screen keys send their keystroke to search_text through sendKeys.
        /// </summary>
        private void btnRightArrow_Click(object sender, EventArgs e)
        {
            sendKeys("{RIGHT}");
        }


        /// <summary>
        /// Without an external handler and in memory mode, numeric Account ID or EMR ID text loads
        /// that patient directly if it is in memory and not invalid. Otherwise Go loads the
        /// selected row, or runs the search immediately when nothing is selected.
        /// </summary>
        private void btnGo_Click(object sender, EventArgs e)
        {
            String criteria = comboSearchCriteria.Text;

            //if not external handler, maybe loadPatient works better
            if (NORMETOAdmin.Admin.getExternalSearchHandler() == null)
            {
                // Example: criterion Account ID with text "1234" and a valid in-memory patient
                // 1234 calls loadPatient(1234) without touching the list.
                if ((criteria.Equals("Account ID") || criteria.Equals("EMR ID")) && memory)
                {
                    int accId;
                    if (int.TryParse(search_text.Text, out accId))
                    {
                        Pat p = NORMETOAdmin.Admin.getPatInMemory(accId);

                        if (p != null && !(p.invalid))
                        {
                            loadPatient(accId);
                            return;
                        }
                    }
                }
            }



            if (search_listv.SelectedIndices.Count != 0)
            {
                loadPatient();
            }
            else
            {
                // A null sender makes search_text_TextChanged skip the debounce and search at
                // once.
                search_text_TextChanged(null, null);
            }
        }

        /// <summary>
        /// The text change starts the debounce, and the tick then clears the list because the text
        /// is empty.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            search_text.Text = "";
        }

        /// <summary>
        /// Import is blocked in demo mode (except for support users) and in data evaluation mode.
        /// Otherwise the import form gets the callback, and this form closes, which for a modeless
        /// instance means it is hidden.
        /// </summary>
        private void importPatWebBtn_Click(object sender, EventArgs e)
        {

            if (NORMETOAdmin.supportUser == false && NORMETOAdmin.demoVersion == NORMETOAdmin.CPMversion.Demo)
            {
                CustomMessageBox.ShowBox("Demo Only", "Crystal is currently in DEMO mode - importing patients from webpages disabled.");
            }
            else if (NORMETOAdmin.demoVersion == NORMETOAdmin.CPMversion.DataEval)
            {
                CustomMessageBox.ShowBox("Data Evaluation Only", "Crystal is currently in DATA EVALUATION mode - importing patients from webpages disabled.");

            }
            else
            {
                new importWebPage(eh);
                Close();
            }

        }

        private void btnSpace_Click(object sender, EventArgs e)
        {
            sendKeys(" ");
        }

        private void btnBackspace_Click(object sender, EventArgs e)
        {
            sendKeys("{Backspace}");
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            sendKeys("{ENTER}");
        }

        private void btnComma_Click(object sender, EventArgs e)
        {
            sendKeys(",");
        }

        private void btnPeriod_Click(object sender, EventArgs e)
        {
            sendKeys(".");
        }

        private void btnApostrophe_Click(object sender, EventArgs e)
        {
            sendKeys("'");
        }

        private void btnLeftArrow_Click(object sender, EventArgs e)
        {
            sendKeys("{LEFT}");
        }

        private int getCriteriaIndex(String data)
        {
            for (int i = 0; i < searchCriteria.Length; i++)
                if (searchCriteria[i].EndsWith(data))
                    return i;
            return 0;
        }

        /// <summary>
        /// Saves the new criterion index, then removes every formatting handler that any case below
        /// may add. Removing a handler that is not attached has no effect, so switching never
        /// stacks them. Each case sets the first two column headers and reattaches only the
        /// handlers it needs. Phone Number and SSN also clear the text. It ends with an immediate
        /// search.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            patSignedInLV.Items.Clear();
            int index = comboSearchCriteria.SelectedIndex;

            String text = comboSearchCriteria.Text;
            IniSettings.SetIniValue(IniSettings.Settings.findPat_CriteriaMemory, index.ToString(), null, null);
            // Removing these delegates before the switch keeps at most one copy of each handler on
            // search_text.
            this.search_text.Enter -= new EventHandler(Patient.Patient_home_phone_Enter);
            this.search_text.Leave -= new EventHandler(Patient.Patient_home_phone_Leave);
            this.search_text.TextChanged -= new EventHandler(Patient.Patient_home_phone_TextChanged);
            this.search_text.KeyDown -= new KeyEventHandler(Patient.Patient_home_phone_KeyDown);
            this.search_text.TextChanged -= new EventHandler(Patient.ssn_TextChanged);
            this.search_text.TextChanged -= new EventHandler(Patient.dob_TextChanged);

            switch (text)
            {
                case "Last, First":
                    search_listv.Columns[0].Text = "Last, First MI";
                    search_listv.Columns[1].Text = "Address";
                    break;
                case "First Last":
                    search_listv.Columns[0].Text = "First Last";
                    search_listv.Columns[1].Text = "Address";
                    break;
                case "Account ID":
                    search_listv.Columns[0].Text = "Last, First MI";
                    search_listv.Columns[1].Text = "Address";
                    break;
                case "Address":
                    search_listv.Columns[0].Text = "Last, First MI";
                    search_listv.Columns[1].Text = "Address";
                    break;
                case "Birthday":
                case ("Birthday - Full"):
                    search_listv.Columns[0].Text = "Last, First MI";
                    search_listv.Columns[1].Text = "Address";
                    this.search_text.TextChanged += new EventHandler(Patient.dob_TextChanged);
                    this.search_text.KeyDown += new KeyEventHandler(Patient.Patient_home_phone_KeyDown);
                    break;
                case "Nickname Last":
                    search_listv.Columns[0].Text = "Nickname/First Last MI";
                    search_listv.Columns[1].Text = "Address";
                    break;
                case "Phone Number":
                    search_listv.Columns[0].Text = "Last, First MI";
                    search_listv.Columns[1].Text = "Phone Number";
                    // Clearing the text raises TextChanged, which restarts the debounce before the
                    // phone handlers are attached.
                    search_text.Text = "";
                    this.search_text.Enter += new EventHandler(Patient.Patient_home_phone_Enter);
                    this.search_text.Leave += new EventHandler(Patient.Patient_home_phone_Leave);
                    this.search_text.TextChanged += new EventHandler(Patient.Patient_home_phone_TextChanged);
                    this.search_text.KeyDown += new KeyEventHandler(Patient.Patient_home_phone_KeyDown);
                    break;
                case "SSN":
                    search_listv.Columns[0].Text = "Last, First MI";
                    search_listv.Columns[1].Text = "SSN";
                    search_text.Text = "";
                    this.search_text.KeyDown += new KeyEventHandler(Patient.Patient_home_phone_KeyDown);
                    this.search_text.TextChanged += new EventHandler(Patient.ssn_TextChanged);
                    break;
                case "Email":
                    search_listv.Columns[0].Text = "Last, First MI";
                    search_listv.Columns[1].Text = "Email";
                    break;
            }
            search_text_TextChanged(null, null);
        }

        /// <summary>
        /// Adds 26 buttons, 'a' to 'z' (97+i through Convert.ToChar), each 16 px wide in one row
        /// starting at x: 'a' sits at x and 'z' at x+400. Each button stores the target control in
        /// Tag, where letterPressed reads it.
        /// </summary>
        public static void displayKeyPad(Control panel, int x, int y, Control tb)
        {
            EventHandler eh = new EventHandler(letterPressed);
            for (int i = 0; i < 26; i++)
            {
                Button b = new Button();
                b.Text = Convert.ToChar(97 + i).ToString();
                b.Size = new Size(16, 16);
                b.Location = new Point(x + 16 * i, y);
                b.Click += eh;
                b.BackColor = System.Drawing.Color.Navy;
                b.ForeColor = System.Drawing.Color.White;
                b.Font = new System.Drawing.Font("Arial", 7);
                b.Tag = tb;
                panel.Controls.Add(b);
            }
        }

        /// <summary>
        /// Rebuilds the recent list from mfu, skipping zero slots. Each row holds the name and the
        /// account ID. The list has one column, so the ID is not shown but stays in SubItems[1] for
        /// listView2_DoubleClick.
        /// </summary>
        private void displayMFU()
        {
            mostRecentPatLV.Items.Clear();
            for (int i = 0; i < 20; i++)
            {
                if (mfu[i] != 0)
                {
                    String[] data = new String[2];
                    AuditLog_RecordAction.AddWrapper alAddWrap = null;
                    data[0] = NORMETOAdmin.Admin.getPatientName(mfu[i], out alAddWrap);
                    AuditLog_RecordAction.convertAndAdd2(alAddWrap, DataActionType.View, "Displaying", "in list");
                    data[1] = mfu[i].ToString();
                    mostRecentPatLV.Items.Add(
                        new ListViewItem(data)
                    );
                }
            }
        }

        private void findPat_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Each time the form becomes visible, the search box gets focus and the hide-recent
        /// setting is applied again.
        /// </summary>
        private void findPat_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible == true)
            {
                search_text.Focus();
                checkHideMFU();
            }
        }

        /// <summary>
        /// Returns the first row to highlight, or -1. Name criteria compare column 0
        /// case-insensitively with spaces removed on both sides: for example "smith, jo" matches
        /// "Smith, John A" as "smith,jo" against "smith,johna". Birthdays compare column 2, and
        /// every other criterion compares column 1 by prefix. Nickname Last first tries a plain
        /// prefix on column 0 with spaces kept.
        /// </summary>
        public virtual int findString(String text, ListView.ListViewItemCollection items)
        {
            int size = items.Count;
            String type = comboSearchCriteria.Text;
            if (type.Equals("Nickname Last"))
            {
                for (int i = 0; i < size; i++)
                    if (items[i].SubItems[0].Text.ToLower().StartsWith(text.ToLower()))
                    {
                        return i;
                    }
            }
            for (int i = 0; i < size; i++)
                switch (type)
                {
                    case "Last, First":
                    case "First Last":
                    case "Nickname Last":
                        if (items[i].SubItems[0].Text.Replace(" ", "").ToLower().StartsWith(text.ToLower().Replace(" ", "")))
                        {
                            return i;
                        }
                        break;
                    case "Birthday":
                    case ("Birthday - Full"):
                        if (items[i].SubItems[2].Text.ToLower().StartsWith(text.ToLower()))
                        {
                            return i;
                        }
                        break;
                    default:
                        if (items[i].SubItems[1].Text.ToLower().StartsWith(text.ToLower()))
                        {
                            return i;
                        }
                        break;
                }
            return -1;
        }

        /// <summary>
        /// Returns 0, meaning every location, when there is one location or nothing is selected;
        /// loadListView treats 0 as no filter.
        /// </summary>
        private int getLocationID()
        {
            if (!NORMETOAdmin.Admin.multiLocation || oldInvLoc.SelectedItem == null)
            {
                return 0;
            }
            else
                return ((NORMETOLocation)oldInvLoc.SelectedItem).locid;
        }

        /// <summary>
        /// Without a nickname it defers to Patient.getName. Otherwise it builds "nickname last
        /// middle     [First:first] ", for example "N L M     [First:F] ", and creates a name-view
        /// audit record when auditing is enabled.
        /// </summary>
        public virtual string getNickName(Pat p, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;

            if (string.IsNullOrEmpty(p.patient_nickname))
                return Patient.getName(p, false, false, out alAddWrap);

            StringBuilder sb = new StringBuilder();

            if (AuditLog_Status.auditLogIsEnabled())
            {
                AuditLog_RecordAction arec = new AuditLog_RecordAction(p.acctid, null, false, null, null, "patients", 0, null, DataType.Patient, DataViewType.None, DataActionType.View, false, null, null, null);
                arec.subDataTypeList = new List<SubDataType>(new SubDataType[] { SubDataType.Demographics });
                arec.description = "Patient name";
                alAddWrap = new AuditLog_RecordAction.AddWrapper(arec);
            }

            return sb.Append(p.patient_nickname).Append(' ').Append(p.patient_last_name).Append(" ").Append(p.patient_middle_name).Append("     [First:").Append(p.patient_first_name).Append("] ").ToString();
        }

        /// <summary>
        /// Captures the inputs for the worker, requests cancellation of a busy worker, and starts a
        /// new worker with its own handlers. Cancellation only sets CancellationPending, which
        /// bw_DoWork checks around the external call.
        /// </summary>
        private void getPatsExternal(string text)
        {
            bwActiveSearch = radioActive.Checked;
            bwTextSearch = text.Trim().ToLower();
            bwTypeSearch = comboSearchCriteria.Text;

            if (bw != null && bw.IsBusy)
                bw.CancelAsync();
            bw = new System.ComponentModel.BackgroundWorker();
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Switches the combo box to the "Last, First" criterion, calling its handler explicitly,
        /// then sets the text and searches immediately. Nothing happens when that criterion is not
        /// in searchCriteria.
        /// </summary>
        public void fillInPatientName(string lastDoublespaceFirst)
        {
            int sci = -1;
            for (int i = 0; sci == -1 && i < searchCriteria.Length; i++)
            {
                if (searchCriteria[i] == "Last, First")
                    sci = i;
            }
            if (sci != -1)
            {
                comboSearchCriteria.SelectedIndex = sci;
                comboBox1_SelectedIndexChanged(null, null);
                search_text.Text = lastDoublespaceFirst;
                search_text_TextChanged(null, null);
            }
        }

        /// <summary>
        /// In memory mode, except for Phone Number, Email, Insurance ID, Invoice ID and Wild card,
        /// this scans active in-memory patients with a test per criterion and appends getPatients
        /// results when All is checked. Otherwise one getPatients call serves the search. One audit
        /// record covering every positive account ID goes along with the rows.
        /// </summary>
        public virtual ListViewItem[] getPats(String text)
        {
            Pat[] p = null;
            AuditLog_RecordAction.AddWrapper alAddWrap = null;

            text = text.Trim().ToLower();
            String type = comboSearchCriteria.Text;

            if (memory && type != "Phone Number" && type != "Email" && type != "Insurance ID" && type != "Invoice ID" && type != "Wild card")
            {
                alAddWrap = alAddWrapPatArr;

                List<Pat> mempats = new List<Pat>();
                //search people in memory first


                List<Pat> activePats = NORMETOAdmin.Admin.getActivePatsInMemory();
                if (ValneVo.NotNullOrEmpty(activePats))
                {
                    for(int i = 0; i < activePats.Count; i++)
                    {
                        Pat ap = activePats[i];
                        // Prefix tests on lowercased fields, except Address, which uses Contains.
                        // Birthdays need more than four characters and a birthday value before the
                        // displayed date is compared.
                        if (type == "Last, First" && (ap.patient_last_name + ", " + ap.patient_first_name).ToLower().StartsWith(text) ||
                        type == "First Last" && (ap.patient_first_name + " " + ap.patient_last_name).ToLower().StartsWith(text) ||
                        (type == "Account ID" || type == "EMR ID") && ap.acctid.ToString().StartsWith(text) ||
                        type == "POS ID" && ap.eppointid.ToString().StartsWith(text) ||
                   type == "Address" && ap.patient_address1?.ToLower().Contains(text) == true ||
                   (type == "Birthday" || type == "Birthday - Full") && text.Length > 4 && ap.birthday.HasValue && NORMETOAdmin.displayDate(ap.birthday).StartsWith(text) ||
                        type == "Nickname Last" && getNickName(ap, out alAddWrap).ToLower().StartsWith(text) ||
                        type == "SSN" && ap.ssn?.StartsWith(text) == true)
                        {
                            // Checked before adding, so the in-memory matches stop at 201: after
                            // 201 adds the count exceeds 200 and the loop ends.
                            if (mempats.Count > 200)
                                break;
                            mempats.Add(ap);
                        }
                    }
                }

                if(radioAll.Checked)
                {
                    // The criterion name is mapped back to its original index before the database
                    // call.
                    Pat[] tempAP = NORMETOAdmin.Admin.getPatients(text, NORMETOAdmin.Admin.getOriginalSearchCriteriaIndex(type), false, true, out alAddWrap);
                    for (int i = 0; i < tempAP.Length; i++)
                    {
                        mempats.Add(tempAP[i]);
                    }
                }

                p = mempats.ToArray();

            }
            else
            {
                p = NORMETOAdmin.Admin.getPatients(text, NORMETOAdmin.Admin.getOriginalSearchCriteriaIndex(type), true, radioAll.Checked, out alAddWrap);
            }

            // A null result means no rows, and callers skip adding to the list.
            if (p == null)
            {
                return null;
            }


            AuditLog_RecordAction.AddWrapper alAddWrap_arrayList = null;

            // Account IDs of zero or less are left out of the audit ID list.
            if (NORMETOArray.NotNullOrEmpty(p) && p[0] != null)
            {
                List<int> acctids = null;

                for (int i = 0; i < p.Length; i++)
                {
                    Pat pat = p[i];

                    if (pat.acctid <= 0)
                        continue;

                    ValneVo.Add<int>(ref acctids, pat.acctid);
                }

                if (AuditLog_Status.auditLogIsEnabled())
                {
                    AuditLog_RecordAction arec = new AuditLog_RecordAction(0, acctids, false, null, null, "patients", 0, null, DataType.Patient, DataViewType.None, DataActionType.View, false, null, null, null);
                    arec.subDataTypeList = new List<SubDataType>(new SubDataType[] { SubDataType.Demographics });
                    arec.description = "Patient Demographics";
                    alAddWrap_arrayList = new AuditLog_RecordAction.AddWrapper(arec);
                }
            }



            ListViewItem[] lvi = loadListView(p, alAddWrap_arrayList);
            return lvi;
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started it, here the UI thread, so the
        /// list is updated directly. The rows replace the list and the first is selected. A null
        /// bwPats leaves the list as it was.
        /// </summary>
        void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {


            if (bwPats != null)
            {
                search_listv.Items.Clear();
                search_listv.Items.AddRange(loadListView(bwPats, alAddWrapPatArr));
                if (search_listv.Items.Count > 0)
                    search_listv.Items[0].Selected = true;
            }

        }

        /// <summary>
        /// Turns the captured text into external criteria per type. For Last, First, a double space
        /// or else a comma splits the text: "smith, jo" gives last "smith" and first "jo", and text
        /// without either becomes the last name. For First Last and Nickname Last, "jo  smith"
        /// gives first "jo" and last "smith". Nickname Last moves the first part into nickName.
        /// </summary>
        void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            bwPats = null;
            ExternalPatientSearchCriteria epsc = new ExternalPatientSearchCriteria();
            epsc.active = bwActiveSearch;
            String type = bwTypeSearch;
            String text = bwTextSearch;
            // Limit Results is read here; unchecked means no result limit.
            epsc.noLimit = !limitSearchChk.Checked;

            switch (type)
            {
                case "Last, First":
                    if (!(text.IndexOf("  ") == -1))
                    {
                        epsc.lastName = text.Substring(0, text.IndexOf("  ")).Trim();
                        epsc.firstName = text.Substring(text.IndexOf("  ") + 2).Trim();
                    }
                    else if (!(text.IndexOf(',') == -1))
                    {
                        epsc.lastName = text.Substring(0, text.IndexOf(',')).Trim();
                        epsc.firstName = text.Substring(text.IndexOf(',') + 1).Trim();
                    }
                    else
                        epsc.lastName = text;
                    break;
                case "First Last":
                case "Nickname Last":
                    if (!(text.IndexOf("  ") == -1))
                    {
                        epsc.firstName = text.Substring(0, text.IndexOf("  ")).Trim();
                        epsc.lastName = text.Substring(text.IndexOf("  ") + 2).Trim();
                    }
                    else if (!(text.IndexOf(' ') == -1))
                    {
                        epsc.lastName = text.Substring(0, text.LastIndexOf(' ')).Trim();
                        epsc.firstName = text.Substring(text.LastIndexOf(' ') + 1).Trim();
                    }
                    else
                        epsc.firstName = text;
                    if (type.Equals("Nickname Last"))
                    {
                        epsc.nickName = epsc.firstName;
                        epsc.firstName = "";
                    }
                    break;
                case "Account ID":
                case "EMR ID":
                    // Text that fails to parse or parses to zero leaves the ID criterion unset.
                    int id = 0;
                    int.TryParse(text, out id);
                    if (id != 0)
                        epsc.crystalId = id;
                    break;
                case "Address":
                    epsc.address1 = text;
                    break;
                case "Birthday":
                case ("Birthday - Full"):
                    // Birthdays shorter than 10 characters return before searching, so bwPats
                    // stays null and the list is unchanged.
                    if (text.Length < 10)
                        return;
                    epsc.birthDate = NORMETOAdmin.readDate(text);
                    if (!epsc.birthDate.HasValue)
                    {
                        CustomMessageBox.ShowBox("Birthday invalid", "Please correct birthday");
                        return;
                    }
                    break;
                case "Phone Number":
                    // The phone is formatted first, then input under 5 characters returns without
                    // searching.
                    epsc.phone = Utilities.displayPhone(text, Utilities.DisplayPhoneType.Generic);
                    if (text.Length < 5)
                        return;
                    break;
                case "SSN":
                    epsc.ssn = text;
                    break;
                case "Email":
                    epsc.email = text;
                    break;
                case "Insurance ID":
                    epsc.insuranceId = text;
                    break;
                case "POS ID":
                    int posid = 0;
                    int.TryParse(text, out posid);
                    if (posid != 0)
                        epsc.externalId = posid;
                    break;
            }
            try
            {
                if (((System.ComponentModel.BackgroundWorker)sender).CancellationPending)
                    bwPats = null;

                Pat[] ps;
                ps = NORMETOAdmin.Admin.getExternalSearchHandler().returnPatsMatching(epsc, out alAddWrapPatArr);

                // Results are kept only when no cancellation was requested, so a search that was
                // superseded does not fill bwPats.
                if (!((System.ComponentModel.BackgroundWorker)sender).CancellationPending)
                    bwPats = ps;
            }
            catch (System.ApplicationException ae)
            {
                Logger.MessageBoxShow(ae.Message);
                Logger.WriteError(ae);
            }
            catch (Exception ee)
            {
                Logger.MessageBoxShow(ee);
            }

        }

        /// <summary>
        /// Wraps a single wrapper in a list; a null wrapper stays null.
        /// </summary>
        private ListViewItem[] loadListView(Pat[] p, AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return loadListView(p, alAddWrap != null ? new List<AuditLog_RecordAction.AddWrapper>(new AuditLog_RecordAction.AddWrapper[] { alAddWrap }) : null);
        }

        /// <summary>
        /// Logs a view audit, keeps patients at the selected location (0 keeps all), and builds 10
        /// values per row in the column order of search_listv: name, secondary, birthday, combined
        /// balance, last exam, location, account ID, status, external ID and integration ID.
        /// loadPatient reads index 6 and index 8. Inactive patients get red text. Rows are sorted
        /// by name.
        /// </summary>
        private ListViewItem[] loadListView(Pat[] p, List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            AuditLog_RecordAction.convertAndAdd(alAddWrapList, DataActionType.View, "Displaying Patient Demographics in list", new List<SubDataType>(new SubDataType[] { SubDataType.Demographics }));

            List<ListViewItem> lvis = new List<ListViewItem>();
            int searchcriteria = comboSearchCriteria.SelectedIndex;
            int locid = getLocationID();
            for (int i = 0; i < p.Length; i++)
            {
                Pat pt = p[i];
                if (locid == 0 || pt.locid == locid)
                {
                    String secondary = null;
                    String date = NORMETOAdmin.displayDate(pt.birthday);
                    // The secondary column shows the phone for Phone Number, the SSN for SSN, and
                    // the first address line for every other criterion.
                    switch (searchCriteria[searchcriteria])
                    {
                        case "Email":
                            secondary = pt.patient_address1;
                            break;
                        case "Phone Number":
                            secondary = pt.phone;
                            break;
                        case "SSN":
                            secondary = pt.ssn;
                            break;
                        default:
                            secondary = pt.patient_address1;
                            break;
                    }

                    // A null birthday or the fixed placeholder date string is shown blank.
                    if (date == null || date.Equals("11/30/1899"))
                    {
                        date = "";
                    }
                    String data2 = null;
                    AuditLog_RecordAction.AddWrapper alAddWrap = null;
                    switch (searchCriteria[searchcriteria])
                    {
                        case "First Last":
                            data2 = Patient.getName(pt, false, false, out alAddWrap);
                            break;
                        case "Nickname Last":
                            data2 = getNickName(pt, out alAddWrap);
                            break;
                        default:
                            data2 = Patient.getName(pt, true, false, out alAddWrap);
                            break;
                    }
                    String[] data = new String[10];
                    data[0] = data2;
                    data[1] = secondary;
                    data[2] = date;
                    data[3] = NORMETOAdmin.displayMoney(pt.balance + pt.ins_balance, false);
                    data[4] = NORMETOAdmin.displayDate(pt.lastexam);
                    data[5] = pt.locid.ToString();
                    data[6] = pt.acctid.ToString();
                    data[7] = (pt.active == false) ? "inactive" : "active";
                    if (NORMETOAdmin.Admin.getExternalSearchHandler() != null)
                        data[8] = pt.eppointid.ToString();

                    if (EyecareLeadersSystem.SystemProp.IntegrationActiveForCurrentUser.Value == true)
                        data[9] = (pt.eyecareLeadersHl7PatId != null) ? pt.eyecareLeadersHl7PatId : String.Empty;

                    ListViewItem lvi = new ListViewItem(data, -1, SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))));
                    if (pt.active == false)
                        lvi.ForeColor = Color.Red;
                    lvis.Add(lvi);
                }
            }

            lvis.Sort(compareLVI);
            return lvis.ToArray();
        }

        /// <summary>
        /// Culture-sensitive comparison of the name column; String.Compare orders a null before any
        /// string.
        /// </summary>
        public int compareLVI(ListViewItem x, ListViewItem y)
        {
            return String.Compare(x.SubItems[0].Text, y.SubItems[0].Text);
        }

        /// <summary>
        /// Split-name search used for double-space input. In memory mode an active patient matches
        /// when the last name starts with last and either the first name or the nickname starts
        /// with first, with database results appended when All is checked. Otherwise getPatients
        /// handles both parts.
        /// </summary>
        public virtual ListViewItem[] getPats(String last, String first)
        {
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            Pat[] p = null;
            last = last.ToLower();
            first = first.ToLower();
            if (memory)
            {
                List<Pat> mempats = new List<Pat>();
                //search people in memory first

                List<Pat> activePats = NORMETOAdmin.Admin.getActivePatsInMemory();
                if (ValneVo.NotNullOrEmpty(activePats))
                {
                    for (int i = 0; i < activePats.Count; i++)
                    {
                        Pat ap = activePats[i];
                        if (ap.patient_last_name.ToLower().StartsWith(last) && (ap.patient_first_name.ToLower().StartsWith(first) || ap.patient_nickname?.ToLower().StartsWith(first) == true))
                            mempats.Add(ap);
                    }
                }

                if (radioAll.Checked)
                {
                    Pat[] tempAP = NORMETOAdmin.Admin.getPatients(last, first, false, true, out alAddWrap);
                    for (int i = 0; i < tempAP.Length; i++)
                    {
                        mempats.Add(tempAP[i]);
                    }
                }

                p = mempats.ToArray();

            }
            else
            {
                p = NORMETOAdmin.Admin.getPatients(last, first, true, radioAll.Checked, out alAddWrap);
            }

            if (p == null)
            {
                return null;
            }
            return loadListView(p, alAddWrap);
        }

        /// <summary>
        /// Builds the controls. search_listv's 10 columns follow the order of the data array in
        /// loadListView. patSignedInLV has four columns for the five values from set_quicklist, so
        /// the account ID sits in a hidden fifth subitem.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblSearchByCriteria = new System.Windows.Forms.Label();
            this.search_text = new System.Windows.Forms.TextBox();
            this.addNewPatBtn = new System.Windows.Forms.Button();
            this.lblSelectPat = new System.Windows.Forms.Label();
            this.lblPatsSignedIn = new System.Windows.Forms.Label();
            this.importPatWebBtn = new System.Windows.Forms.Button();
            this.comboSearchCriteria = new System.Windows.Forms.ComboBox();
            this.lblSearchText = new System.Windows.Forms.Label();
            this.btnBackspace = new System.Windows.Forms.Button();
            this.btnSpace = new System.Windows.Forms.Button();
            this.btnEnter = new System.Windows.Forms.Button();
            this.btnComma = new System.Windows.Forms.Button();
            this.btnPeriod = new System.Windows.Forms.Button();
            this.btnApostrophe = new System.Windows.Forms.Button();
            this.btnLeftArrow = new System.Windows.Forms.Button();
            this.btnRightArrow = new System.Windows.Forms.Button();
            this.btnGo = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblMostRecentPats = new System.Windows.Forms.Label();
            this.radioActive = new System.Windows.Forms.RadioButton();
            this.radioAll = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.oldInvLoc = new System.Windows.Forms.ComboBox();
            this.searchEMR = new System.Windows.Forms.CheckBox();
            this.lblPlus = new System.Windows.Forms.Label();
            this.limitSearchChk = new System.Windows.Forms.CheckBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.btnLoadLastSearch = new System.Windows.Forms.Button();
            this.search_listv = new NORMETOListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader6 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader7 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.locColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader8 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader9 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader10 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.ecl_id_col = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.mostRecentPatLV = new NORMETOListView();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.patSignedInLV = new NORMETOListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader12 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader13 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSearchByCriteria
            // 
            this.lblSearchByCriteria.AutoSize = true;
            this.lblSearchByCriteria.Location = new System.Drawing.Point(8, 10);
            this.lblSearchByCriteria.Text = "Search By:";
            this.lblSearchByCriteria.ForeColor = System.Drawing.Color.Navy;
            this.lblSearchByCriteria.Name = "lblSearchByCriteria";
            // 
            // search_text
            // 
            this.search_text.AcceptsReturn = true;
            this.search_text.AcceptsTab = true;
            this.search_text.Location = new System.Drawing.Point(266, 6);
            this.search_text.Size = new System.Drawing.Size(200, 20);
            this.search_text.TabIndex = 0;
            this.search_text.Name = "search_text";
            this.search_text.TextChanged += new System.EventHandler(this.search_text_TextChanged);
            this.search_text.KeyDown += new System.Windows.Forms.KeyEventHandler(this.search_text_KeyDown);
            this.search_text.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.search_text_KeyPress);
            // 
            // addNewPatBtn
            // 
            this.addNewPatBtn.Location = new System.Drawing.Point(8, 326);
            this.addNewPatBtn.Size = new System.Drawing.Size(140, 30);
            this.addNewPatBtn.Text = "Add New Patient";
            this.addNewPatBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addNewPatBtn.BackColor = System.Drawing.Color.Navy;
            this.addNewPatBtn.ForeColor = System.Drawing.Color.White;
            this.addNewPatBtn.Name = "addNewPatBtn";
            this.addNewPatBtn.UseVisualStyleBackColor = false;
            this.addNewPatBtn.Click += new System.EventHandler(this.addNewPatBtn_Click);
            // 
            // lblSelectPat
            // 
            this.lblSelectPat.AutoSize = true;
            this.lblSelectPat.Location = new System.Drawing.Point(8, 48);
            this.lblSelectPat.Text = "Select Patient:";
            this.lblSelectPat.ForeColor = System.Drawing.Color.Navy;
            this.lblSelectPat.Name = "lblSelectPat";
            this.lblSelectPat.Click += new System.EventHandler(this.lblSelectPat_Click);
            // 
            // lblPatsSignedIn
            // 
            this.lblPatsSignedIn.AutoSize = true;
            this.lblPatsSignedIn.Location = new System.Drawing.Point(4, 2);
            this.lblPatsSignedIn.Text = "Patients Signed In:";
            this.lblPatsSignedIn.ForeColor = System.Drawing.Color.Navy;
            this.lblPatsSignedIn.Name = "lblPatsSignedIn";
            // 
            // importPatWebBtn
            // 
            this.importPatWebBtn.Location = new System.Drawing.Point(154, 326);
            this.importPatWebBtn.Size = new System.Drawing.Size(150, 30);
            this.importPatWebBtn.Text = "Import Web Patient";
            this.importPatWebBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.importPatWebBtn.BackColor = System.Drawing.Color.Navy;
            this.importPatWebBtn.ForeColor = System.Drawing.Color.White;
            this.importPatWebBtn.Name = "importPatWebBtn";
            this.importPatWebBtn.UseVisualStyleBackColor = false;
            this.importPatWebBtn.Click += new System.EventHandler(this.importPatWebBtn_Click);
            // 
            // comboSearchCriteria
            // 
            this.comboSearchCriteria.Location = new System.Drawing.Point(78, 6);
            this.comboSearchCriteria.Size = new System.Drawing.Size(130, 21);
            this.comboSearchCriteria.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSearchCriteria.Name = "comboSearchCriteria";
            this.comboSearchCriteria.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // lblSearchText
            // 
            this.lblSearchText.AutoSize = true;
            this.lblSearchText.Location = new System.Drawing.Point(216, 10);
            this.lblSearchText.Text = "Search:";
            this.lblSearchText.ForeColor = System.Drawing.Color.Navy;
            this.lblSearchText.Name = "lblSearchText";
            // 
            // btnBackspace
            // 
            this.btnBackspace.Location = new System.Drawing.Point(0, 64);
            this.btnBackspace.Size = new System.Drawing.Size(80, 36);
            this.btnBackspace.Text = "Backspace";
            this.btnBackspace.BackColor = System.Drawing.Color.Navy;
            this.btnBackspace.ForeColor = System.Drawing.Color.White;
            this.btnBackspace.Name = "btnBackspace";
            this.btnBackspace.UseVisualStyleBackColor = false;
            this.btnBackspace.Click += new System.EventHandler(this.btnBackspace_Click);
            // 
            // btnSpace
            // 
            this.btnSpace.Location = new System.Drawing.Point(86, 64);
            this.btnSpace.Size = new System.Drawing.Size(80, 36);
            this.btnSpace.Text = "Space";
            this.btnSpace.BackColor = System.Drawing.Color.Navy;
            this.btnSpace.ForeColor = System.Drawing.Color.White;
            this.btnSpace.Name = "btnSpace";
            this.btnSpace.UseVisualStyleBackColor = false;
            this.btnSpace.Click += new System.EventHandler(this.btnSpace_Click);
            // 
            // btnEnter
            // 
            this.btnEnter.Location = new System.Drawing.Point(172, 64);
            this.btnEnter.Size = new System.Drawing.Size(80, 36);
            this.btnEnter.Text = "Enter";
            this.btnEnter.BackColor = System.Drawing.Color.Navy;
            this.btnEnter.ForeColor = System.Drawing.Color.White;
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.UseVisualStyleBackColor = false;
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // btnComma
            // 
            this.btnComma.Location = new System.Drawing.Point(258, 64);
            this.btnComma.Size = new System.Drawing.Size(40, 36);
            this.btnComma.Text = ",";
            this.btnComma.BackColor = System.Drawing.Color.Navy;
            this.btnComma.ForeColor = System.Drawing.Color.White;
            this.btnComma.Name = "btnComma";
            this.btnComma.UseVisualStyleBackColor = false;
            this.btnComma.Click += new System.EventHandler(this.btnComma_Click);
            // 
            // btnPeriod
            // 
            this.btnPeriod.Location = new System.Drawing.Point(304, 64);
            this.btnPeriod.Size = new System.Drawing.Size(40, 36);
            this.btnPeriod.Text = ".";
            this.btnPeriod.BackColor = System.Drawing.Color.Navy;
            this.btnPeriod.ForeColor = System.Drawing.Color.White;
            this.btnPeriod.Name = "btnPeriod";
            this.btnPeriod.UseVisualStyleBackColor = false;
            this.btnPeriod.Click += new System.EventHandler(this.btnPeriod_Click);
            // 
            // btnApostrophe
            // 
            this.btnApostrophe.Location = new System.Drawing.Point(350, 64);
            this.btnApostrophe.Size = new System.Drawing.Size(40, 36);
            this.btnApostrophe.Text = "'";
            this.btnApostrophe.BackColor = System.Drawing.Color.Navy;
            this.btnApostrophe.ForeColor = System.Drawing.Color.White;
            this.btnApostrophe.Name = "btnApostrophe";
            this.btnApostrophe.UseVisualStyleBackColor = false;
            this.btnApostrophe.Click += new System.EventHandler(this.btnApostrophe_Click);
            // 
            // btnLeftArrow
            // 
            this.btnLeftArrow.Location = new System.Drawing.Point(396, 64);
            this.btnLeftArrow.Size = new System.Drawing.Size(40, 36);
            this.btnLeftArrow.Text = "<";
            this.btnLeftArrow.BackColor = System.Drawing.Color.Navy;
            this.btnLeftArrow.ForeColor = System.Drawing.Color.White;
            this.btnLeftArrow.Name = "btnLeftArrow";
            this.btnLeftArrow.UseVisualStyleBackColor = false;
            this.btnLeftArrow.Click += new System.EventHandler(this.btnLeftArrow_Click);
            // 
            // btnRightArrow
            // 
            this.btnRightArrow.Location = new System.Drawing.Point(442, 64);
            this.btnRightArrow.Size = new System.Drawing.Size(40, 36);
            this.btnRightArrow.Text = ">";
            this.btnRightArrow.BackColor = System.Drawing.Color.Navy;
            this.btnRightArrow.ForeColor = System.Drawing.Color.White;
            this.btnRightArrow.Name = "btnRightArrow";
            this.btnRightArrow.UseVisualStyleBackColor = false;
            this.btnRightArrow.Click += new System.EventHandler(this.btnRightArrow_Click);
            // 
            // btnGo
            // 
            this.btnGo.Location = new System.Drawing.Point(472, 4);
            this.btnGo.Size = new System.Drawing.Size(50, 24);
            this.btnGo.Text = "Go";
            this.btnGo.BackColor = System.Drawing.Color.Navy;
            this.btnGo.ForeColor = System.Drawing.Color.White;
            this.btnGo.Name = "btnGo";
            this.btnGo.UseVisualStyleBackColor = false;
            this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(488, 64);
            this.btnClear.Size = new System.Drawing.Size(60, 36);
            this.btnClear.Text = "Clear";
            this.btnClear.BackColor = System.Drawing.Color.Navy;
            this.btnClear.ForeColor = System.Drawing.Color.White;
            this.btnClear.Name = "btnClear";
            this.btnClear.UseVisualStyleBackColor = false;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(8, 64);
            this.panel1.Size = new System.Drawing.Size(725, 106);
            this.panel1.Controls.Add(this.btnEnter);
            this.panel1.Controls.Add(this.btnRightArrow);
            this.panel1.Controls.Add(this.btnLeftArrow);
            this.panel1.Controls.Add(this.btnApostrophe);
            this.panel1.Controls.Add(this.btnPeriod);
            this.panel1.Controls.Add(this.btnComma);
            this.panel1.Controls.Add(this.btnClear);
            this.panel1.Controls.Add(this.btnSpace);
            this.panel1.Controls.Add(this.btnBackspace);
            this.panel1.Name = "panel1";
            // 
            // lblMostRecentPats
            // 
            this.lblMostRecentPats.AutoSize = true;
            this.lblMostRecentPats.Location = new System.Drawing.Point(380, 2);
            this.lblMostRecentPats.Text = "Most Recent Patients:";
            this.lblMostRecentPats.ForeColor = System.Drawing.Color.Navy;
            this.lblMostRecentPats.Name = "lblMostRecentPats";
            // 
            // radioActive
            // 
            this.radioActive.AutoSize = true;
            this.radioActive.Location = new System.Drawing.Point(4, 4);
            this.radioActive.Text = "Active";
            this.radioActive.Checked = true;
            this.radioActive.Name = "radioActive";
            this.radioActive.TabStop = true;
            this.radioActive.UseVisualStyleBackColor = true;
            this.radioActive.CheckedChanged += new System.EventHandler(this.radioActive_CheckedChanged);
            // 
            // radioAll
            // 
            this.radioAll.AutoSize = true;
            this.radioAll.Location = new System.Drawing.Point(70, 4);
            this.radioAll.Text = "All";
            this.radioAll.Name = "radioAll";
            this.radioAll.UseVisualStyleBackColor = true;
            this.radioAll.CheckedChanged += new System.EventHandler(this.radioAll_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Location = new System.Drawing.Point(528, 0);
            this.panel2.Size = new System.Drawing.Size(210, 54);
            this.panel2.Controls.Add(this.radioActive);
            this.panel2.Controls.Add(this.oldInvLoc);
            this.panel2.Controls.Add(this.radioAll);
            this.panel2.Name = "panel2";
            // 
            // oldInvLoc
            // 
            this.oldInvLoc.Location = new System.Drawing.Point(4, 28);
            this.oldInvLoc.Size = new System.Drawing.Size(200, 21);
            this.oldInvLoc.Visible = false;
            this.oldInvLoc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.oldInvLoc.Name = "oldInvLoc";
            this.oldInvLoc.SelectedIndexChanged += new System.EventHandler(this.oldInvLoc_SelectedIndexChanged);
            // 
            // searchEMR
            // 
            this.searchEMR.AutoSize = true;
            this.searchEMR.Location = new System.Drawing.Point(120, 46);
            this.searchEMR.Text = "Search EMR";
            this.searchEMR.Visible = false;
            this.searchEMR.Name = "searchEMR";
            this.searchEMR.UseVisualStyleBackColor = true;
            this.searchEMR.CheckedChanged += new System.EventHandler(this.searchPOS_CheckedChanged);
            this.searchEMR.VisibleChanged += new System.EventHandler(this.searchEMR_VisibleChanged);
            // 
            // lblPlus
            // 
            this.lblPlus.AutoSize = true;
            this.lblPlus.Location = new System.Drawing.Point(725, 2);
            this.lblPlus.Text = "+";
            this.lblPlus.Name = "lblPlus";
            this.lblPlus.Click += new System.EventHandler(this.lblPlus_Click);
            // 
            // limitSearchChk
            // 
            this.limitSearchChk.AutoSize = true;
            this.limitSearchChk.Location = new System.Drawing.Point(220, 46);
            this.limitSearchChk.Text = "Limit Results";
            this.limitSearchChk.Visible = false;
            this.limitSearchChk.Checked = true;
            this.limitSearchChk.CheckState = System.Windows.Forms.CheckState.Checked;
            this.limitSearchChk.Name = "limitSearchChk";
            this.limitSearchChk.UseVisualStyleBackColor = true;
            this.limitSearchChk.CheckedChanged += new System.EventHandler(this.limitSearchChk_CheckedChanged);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Size = new System.Drawing.Size(745, 502);
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.SplitterDistance = 370;
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.btnLoadLastSearch);
            this.splitContainer1.Panel1.Controls.Add(this.searchEMR);
            this.splitContainer1.Panel1.Controls.Add(this.limitSearchChk);
            this.splitContainer1.Panel1.Controls.Add(this.addNewPatBtn);
            this.splitContainer1.Panel1.Controls.Add(this.importPatWebBtn);
            this.splitContainer1.Panel1.Controls.Add(this.lblSearchByCriteria);
            this.splitContainer1.Panel1.Controls.Add(this.comboSearchCriteria);
            this.splitContainer1.Panel1.Controls.Add(this.btnGo);
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            this.splitContainer1.Panel1.Controls.Add(this.lblSearchText);
            this.splitContainer1.Panel1.Controls.Add(this.search_text);
            this.splitContainer1.Panel1.Controls.Add(this.panel2);
            this.splitContainer1.Panel1.Controls.Add(this.search_listv);
            this.splitContainer1.Panel1.Controls.Add(this.lblSelectPat);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.mostRecentPatLV);
            this.splitContainer1.Panel2.Controls.Add(this.patSignedInLV);
            this.splitContainer1.Panel2.Controls.Add(this.lblMostRecentPats);
            this.splitContainer1.Panel2.Controls.Add(this.lblPlus);
            this.splitContainer1.Panel2.Controls.Add(this.lblPatsSignedIn);
            // 
            // btnLoadLastSearch
            // 
            this.btnLoadLastSearch.Location = new System.Drawing.Point(310, 326);
            this.btnLoadLastSearch.Size = new System.Drawing.Size(140, 30);
            this.btnLoadLastSearch.Text = "Load Last Search";
            this.btnLoadLastSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnLoadLastSearch.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btnLoadLastSearch.ForeColor = System.Drawing.Color.White;
            this.btnLoadLastSearch.Name = "btnLoadLastSearch";
            this.btnLoadLastSearch.UseVisualStyleBackColor = false;
            this.btnLoadLastSearch.Click += new System.EventHandler(this.btnLoadLastSearch_Click_1);
            // 
            // search_listv
            // 
            this.search_listv.Location = new System.Drawing.Point(8, 176);
            this.search_listv.Size = new System.Drawing.Size(725, 144);
            this.search_listv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.search_listv.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.search_listv.AllowColumnReorder = true;
            this.search_listv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader6,
            this.columnHeader7,
            this.locColumn,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10,
            this.ecl_id_col});
            this.search_listv.DragLineColor = System.Drawing.Color.Empty;
            this.search_listv.FullRowSelect = true;
            this.search_listv.GridLines = true;
            this.search_listv.HideSelection = false;
            this.search_listv.MultiSelect = false;
            this.search_listv.Name = "search_listv";
            this.search_listv.OwnerDraw = true;
            this.search_listv.UseCompatibleStateImageBehavior = false;
            this.search_listv.View = System.Windows.Forms.View.Details;
            this.search_listv.SelectedIndexChanged += new System.EventHandler(this.search_listv_SelectedIndexChanged);
            this.search_listv.DoubleClick += new System.EventHandler(this.search_listv_DC);
            this.search_listv.KeyDown += new System.Windows.Forms.KeyEventHandler(this.search_listv_KeyDown);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 180;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "";
            this.columnHeader2.Width = 120;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Birthday";
            this.columnHeader3.Width = 80;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Balance";
            this.columnHeader6.Width = 70;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Last Exam";
            this.columnHeader7.Width = 80;
            // 
            // locColumn
            // 
            this.locColumn.Text = "Loc";
            this.locColumn.Width = 0;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Acct ID";
            this.columnHeader8.Width = 60;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Status";
            this.columnHeader9.Width = 60;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "EMR ID";
            this.columnHeader10.Width = 60;
            // 
            // ecl_id_col
            // 
            this.ecl_id_col.Text = "ECL ID";
            this.ecl_id_col.Width = 0;
            // 
            // mostRecentPatLV
            // 
            this.mostRecentPatLV.Location = new System.Drawing.Point(380, 18);
            this.mostRecentPatLV.Size = new System.Drawing.Size(340, 100);
            this.mostRecentPatLV.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.mostRecentPatLV.AllowColumnReorder = true;
            this.mostRecentPatLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5});
            this.mostRecentPatLV.FullRowSelect = true;
            this.mostRecentPatLV.GridLines = true;
            this.mostRecentPatLV.HideSelection = false;
            this.mostRecentPatLV.MultiSelect = false;
            this.mostRecentPatLV.Name = "mostRecentPatLV";
            this.mostRecentPatLV.UseCompatibleStateImageBehavior = false;
            this.mostRecentPatLV.View = System.Windows.Forms.View.Details;
            this.mostRecentPatLV.DoubleClick += new System.EventHandler(this.listView2_DoubleClick);
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Patient";
            this.columnHeader5.Width = 300;
            // 
            // patSignedInLV
            // 
            this.patSignedInLV.Location = new System.Drawing.Point(4, 18);
            this.patSignedInLV.Size = new System.Drawing.Size(369, 100);
            this.patSignedInLV.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.patSignedInLV.AllowColumnReorder = true;
            this.patSignedInLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader11,
            this.columnHeader12,
            this.columnHeader13});
            this.patSignedInLV.FullRowSelect = true;
            this.patSignedInLV.GridLines = true;
            this.patSignedInLV.HideSelection = false;
            this.patSignedInLV.MultiSelect = false;
            this.patSignedInLV.Name = "patSignedInLV";
            this.patSignedInLV.UseCompatibleStateImageBehavior = false;
            this.patSignedInLV.View = System.Windows.Forms.View.Details;
            this.patSignedInLV.SelectedIndexChanged += new System.EventHandler(this.patSignedInLV_SelectedIndexChanged);
            this.patSignedInLV.DoubleClick += new System.EventHandler(this.patSignedInLV_DoubleClick);
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Patient";
            this.columnHeader4.Width = 150;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Loc";
            this.columnHeader11.Width = 40;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Doctor";
            this.columnHeader12.Width = 100;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Signed In";
            this.columnHeader13.Width = 70;
            // 
            // findPat
            // 
            this.ClientSize = new System.Drawing.Size(745, 502);
            this.Text = "Find Patient";
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.Controls.Add(this.splitContainer1);
            this.ForeColor = System.Drawing.Color.Navy;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "findPat";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.findPat_Load);
            this.VisibleChanged += new System.EventHandler(this.findPat_VisibleChanged);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void lblSelectPat_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Each click toggles between + and -, growing the form by 300 px or shrinking it back.
        /// </summary>
        private void lblPlus_Click(object sender, EventArgs e)
        {
            if (lblPlus.Text.Equals("+"))
            {
                lblPlus.Text = "-";
                Height += 300;
            }
            else
            {
                lblPlus.Text = "+";
                Height -= 300;
            }
        }

        /// <summary>
        /// Static so that displayKeyPad can wire it without an instance; the button's Tag names the
        /// control that receives the letter.
        /// </summary>
        private static void letterPressed(object sender, EventArgs e)
        {
            sendKeys(((Button)sender).Text, (Control)((Button)sender).Tag);
        }

        /// <summary>
        /// Reads the account ID from the fifth value that set_quicklist stores.
        /// </summary>
        private void patSignedInLV_DoubleClick(object sender, EventArgs e)
        {
            search_listv.Groups.Clear();
            if (patSignedInLV.SelectedItems.Count > 0)
                loadPatient(Int32.Parse(patSignedInLV.SelectedItems[0].SubItems[4].Text));
        }

        /// <summary>
        /// Reads the account ID that displayMFU stores in SubItems[1].
        /// </summary>
        private void listView2_DoubleClick(object sender, EventArgs e)
        {
            if (mostRecentPatLV.SelectedItems.Count > 0)
            {
                search_listv.Groups.Clear();
                loadPatient(Int32.Parse(mostRecentPatLV.SelectedItems[0].SubItems[1].Text));
            }
        }

        /// <summary>
        /// Saves the search text and shows Load Last Search when Limit Results is hidden. It then
        /// takes the account ID from column 6. With an external handler and Search EMR unchecked,
        /// it first resolves the patient through the external system, then calls loadPatient with
        /// the resulting ID.
        /// </summary>
        private void loadPatient()
        {

            lastsearch = search_text.Text;

            if (!limitSearchChk.Visible)
                btnLoadLastSearch.Visible = true;

            if (this.search_listv.SelectedIndices.Count != 0)
            {
                int acctid = Int32.Parse(search_listv.SelectedItems[0].SubItems[6].Text);



                if (NORMETOAdmin.Admin.getExternalSearchHandler() != null && searchEMR.Checked == false)
                {
                    int eppointid = Int32.Parse(search_listv.SelectedItems[0].SubItems[8].Text);
                    try
                    {

                        IExternalPatientSearchHandler ih = NORMETOAdmin.Admin.getExternalSearchHandler();
                        AuditLog_RecordAction.AddWrapper alAddWrap = null;
                        Patient p = ih.getPatient(eppointid);
                        // The external record's local ID may be 0, which means no local match is
                        // known yet.
                        acctid = p.acctid;
                        if (p.acctid == 0)
                        {
                            // Falls back to a lookup by external ID, and if found reloads the
                            // local record so the merge below starts from local data.
                            int a = searchForPatientByExternalID(p.eppointid);
                            if (a != 0)
                            {
                                acctid = a;
                                p = NORMETOAdmin.Admin.getPatient(a, out alAddWrap);//try to get updated version of local crystal patient, so we don't overwrite valuable info.
                            }
                        }

                        // A known local patient gets the external demographics merged in and saved
                        // against the original. An unknown one is created locally, and the new
                        // record is then passed back to the external handler.
                        if (p.acctid > 0)
                        {
                            Patient op = NORMETOAdmin.Admin.getPatient(p.acctid, out alAddWrap);
                            Patient mp = ih.mergePatient(p, op); //load the external resource's updated demographic info

                            NORMETOAdmin.Admin.updatePatient(mp, op);

                        }
                        else
                        {
                            acctid = NORMETOAdmin.Admin.createPatient(p);
                            // An ID below 1 means creation failed; the exception is caught below.
                            if (acctid < 1)
                            {
                                throw new System.ApplicationException("unable to create patient");
                            }
                            ih.updatePatient(p);//create an equiv record for di, and put its identifier into patpos

                        }

                    }
                    catch (System.ApplicationException ee)
                    {
                        Logger.MessageBoxShow(ee.Message);
                        Logger.WriteError(ee);
                    }
                }

                // After a caught ApplicationException, acctid holds the last value assigned before
                // the exception was thrown.
                loadPatient(acctid);
            }
        }

        /// <summary>
        /// Returns 0 when no local patient carries that external ID.
        /// </summary>
        private int searchForPatientByExternalID(int eappointid)
        {
            return NORMETOAdmin.Admin.getAcctidFromEppointidPatients(eappointid);
        }

        /// <summary>
        /// Hides the form first, records the pick in the recent list, then invokes the callback
        /// with the ID string. NORMETOException from the callback is ignored. In dialog mode the
        /// form then closes and fp is cleared.
        /// </summary>
        public virtual void loadPatient(Int32 acctid)
        {
            search_text.Focus();
            Visible = false;
            SuspendLayout();
            addPatientMFU(acctid);
            displayMFU();
            try
            {
                if (eh != null)
                {
                    eh(acctid.ToString(), null);
                }
            }

            catch (NORMETOException)
            {
            }
            ResumeLayout(true);

            if (sd)
            {
                this.Close();
                fp = null;
            }

        }

        /// <summary>
        /// Saves the chosen location and re-searches so loadListView applies the new location
        /// filter.
        /// </summary>
        private void oldInvLoc_SelectedIndexChanged(object sender, EventArgs e)
        {
            int loc = getLocationID();

            IniSettings.SetIniValue(IniSettings.Settings.findPat_LocationMemory, loc.ToString(), null, null);



            refreshList();
        }

        /// <summary>
        /// Both radio buttons raise CheckedChanged on a switch; acting only in the one that became
        /// checked saves and refreshes once.
        /// </summary>
        private void radioActive_CheckedChanged(object sender, EventArgs e)
        {

            if (radioActive.Checked == true)
            {
                IniSettings.SetIniValue(IniSettings.Settings.findPat_AllPatients, false, null, null);
                refreshList();
            }
        }

        private void radioAll_CheckedChanged(object sender, EventArgs e)
        {
            if (radioAll.Checked == true)
            {
                IniSettings.SetIniValue(IniSettings.Settings.findPat_AllPatients, true, null, null);

                refreshList();
            }
        }

        /// <summary>
        /// Clears the rows and runs the search at once, skipping the debounce.
        /// </summary>
        private void refreshList()
        {
            search_listv.Items.Clear();
            search_text_TextChanged(null, null);
        }

        /// <summary>
        /// Restoring SelectedIndex raises the combo change handler only when the saved index
        /// differs from the current one.
        /// </summary>
        public virtual void reset()
        {
            search_text.Text = "";
            search_listv.Items.Clear();
            search_text.Focus();
            comboSearchCriteria.SelectedIndex = IniSettings.GetIniValue<Int32>(IniSettings.Settings.findPat_CriteriaMemory);


        }

        private void search_listv_DC(object sender, EventArgs e)
        {
            search_listv.Groups.Clear();
            loadPatient();
        }

        /// <summary>
        /// Backspace in the list edits the search box: "smith" becomes "smit" with the caret at
        /// position 4. Enter loads the selected row.
        /// </summary>
        private void search_listv_KeyDown(object sender, KeyEventArgs ea)
        {
            try
            {

                if (ea.KeyCode.Equals(Keys.Back))
                {
                    int len = search_text.Text.Length;
                    if (len > 0)
                    {
                        search_text.Text = search_text.Text.Substring(0, len - 1);
                        search_text.Focus();
                        search_text.Select(len - 1, 0);
                    }
                }

                else if (ea.KeyCode.Equals(Keys.Return))
                {
                    loadPatient();
                }
            }
            catch (Exception eq)
            {
                MessageBox.Show("Error:" + eq.ToString());
            }
        }

        /// <summary>
        /// Handled is set up front and set back to false in the last branch, so unlisted keys still
        /// reach the box. Escape sets DialogResult to Cancel, which closes a modal form, and hides
        /// the form. Down and Up move the selection by one row, Up not past the top. Enter acts
        /// like Go. Exceptions are ignored.
        /// </summary>
        private void search_text_KeyDown(object sender, KeyEventArgs ea)
        {
            try
            {
                ea.Handled = true;


                // Escape ends a dialog (Cancel) and hides the form.
                if (ea.KeyCode.Equals(Keys.Escape))
                {
                    search_text.Focus();
                    DialogResult = DialogResult.Cancel;
                    Visible = false;
                }
                else if (ea.KeyCode.Equals(Keys.Down))
                {
                    if (search_listv.SelectedIndices.Count > 0)
                    {
                        ListViewItem c = search_listv.Items[search_listv.SelectedIndices[0] + 1];
                        c.Selected = true;
                        c.Focused = true;
                    }
                    search_listv.Focus();
                }
                else if (ea.KeyCode.Equals(Keys.Up))
                {

                    if (search_listv.SelectedIndices.Count > 0 && search_listv.SelectedIndices[0] != 0)
                    {
                        if (search_listv.SelectedIndices.Count > 0)
                        {
                            ListViewItem c = search_listv.Items[search_listv.SelectedIndices[0] - 1];
                            c.Selected = true;
                            c.Focused = true;
                        }
                        search_listv.Focus();

                    }
                }
                else if (ea.KeyCode.Equals(Keys.Back))
                {
                    search_text.Focus();
                }
                else if (ea.KeyCode.Equals(Keys.Return))
                {
                    btnGo_Click(null, null);
                }
                else
                {
                    ea.Handled = false;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Eats the carriage return so Enter, already handled in KeyDown, adds no character.
        /// </summary>
        private void search_text_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                e.Handled = true;
        }

        /// <summary>
        /// A null sender means a call from code, which searches at once. Typed changes restart a
        /// 300 ms timer instead, so keys at 0, 100 and 200 ms lead to one search at about 500 ms.
        /// </summary>
        private void search_text_TextChanged(object sender, EventArgs e)
        {
            if (sender == null)
            {
                typeTimer_Tick(null, null);
                return;
            }
            if (typeTimer == null)
            {
                typeTimer = new System.Windows.Forms.Timer();
                typeTimer.Interval = 300;
                typeTimer.Tick += new System.EventHandler(typeTimer_Tick);
                typeTimer.Start();
            }
            else
            {
                typeTimer.Stop();
                typeTimer.Start();
            }
        }

        /// <summary>
        /// Stops the timer so one pause gives one search. Empty text clears the list. Otherwise the
        /// search goes to the external worker, to the split name search when two spaces are
        /// present, or to getPats once a minimum length for the criterion is met. It ends by
        /// highlighting the best match.
        /// </summary>
        private void typeTimer_Tick(object sender, EventArgs e)
        {
            if (typeTimer != null)
                typeTimer.Stop();

            try
            {

                String text = search_text.Text;
                ListView.ListViewItemCollection items = search_listv.Items;
                String type = comboSearchCriteria.Text;
                int len = text.Length;
                // Two spaces in a row separate the two name parts for the split search.
                int index = text.IndexOf("  ");
                if (text.Length == 0)
                {
                    items.Clear();
                    return;
                }

                int selIndex;
                if (NORMETOAdmin.Admin.getExternalSearchHandler() != null && searchEMR.Checked == false)
                {
                    getPatsExternal(search_text.Text);
                }
                //I need get people by first name lastname, vice versa; or last, first.  search directly in pubsdb
                else if ((type.Equals("Last, First") || type.Equals("First Last") || type.Equals("Nickname Last")) && !(index == -1))//if type firstlastname
                {
                    // Example: "smith  jo" has index 5, so begin is "smith" and last is "jo".
                    // Last, First calls getPats("smith","jo"), and First Last calls
                    // getPats("jo","smith"). Text ending at the double space gives an empty second
                    // part.
                    String begin = text.Substring(0, index).ToLower();
                    String last = "";
                    if (index + 2 < text.Length)
                        last = text.Substring(index + 2).ToLower();
                    items.Clear();
                    ListViewItem[] lvi = null;


                    if (type.Equals("Last, First"))
                    {
                        lvi = getPats(begin, last); //try searching as last, first
                        if (lvi != null)
                        {
                            items.AddRange(lvi);
                        }

                    }

                    if (type.Equals("First Last") || type.Equals("Nickname Last"))
                    {
                        lvi = getPats(last, begin);//try searching as first, last
                        if (lvi != null)
                        {
                            items.AddRange(lvi);
                        }

                    }
                }
                else if (memory)
                {
                    // Minimum lengths in memory mode: names 1, IDs 4, address 2, birthday 4, 5 or
                    // more than 6, phone 10, SSN 2, email, insurance ID and wild card 4, invoice
                    // ID any length. When the length is not met, the current rows stay.
                    if ((type.Equals("Last, First") || type.Equals("First Last") || type.Equals("Nickname Last")) && len >= 1
                        || (type.Equals("Account ID") || type.Equals("EMR ID") || type.Equals("POS ID")) && len >= 4
                        || type.Equals("Address") && len >= 2
                        || (type.Equals("Birthday") || type.Equals("Birthday - Full")) && (len == 4 || len == 5 || len > 6)
                        || type.Equals("Phone Number") && len >= 10
                        || type.Equals("SSN") && len >= 2
                        || type.Equals("Email") && len >= 4
                        || type.Equals("Insurance ID") && len >= 4
                        || type.Equals("Invoice ID")
                        || type.Equals("Wild card") && len >= 4)
                    {
                        items.Clear();
                        ListViewItem[] lvi = getPats(text);

                        if (lvi != null)
                        {
                            items.AddRange(lvi);
                        }
                    }
                }
                else
                {
                    // Without memory mode the thresholds are stricter: names 3, address 3,
                    // birthday more than 6, with no minimum for Nickname Last.
                    if (type.Equals("Last, First") && text.Length >= 3
                        || type.Equals("First Last") && text.Length >= 3
                        || (type.Equals("Account ID") || type.Equals("EMR ID") || type.Equals("POS ID")) && len >= 4
                        || type.Equals("Address") && len >= 3
                        || (type.Equals("Birthday") || type.Equals("Birthday - Full")) && len > 6
                        || type.Equals("Nickname Last")
                        || type.Equals("Phone Number") && len >= 10
                        || type.Equals("SSN") && len >= 2
                        || type.Equals("Email") && len >= 4
                        || type.Equals("Insurance ID") && len >= 4
                        || type.Equals("Invoice ID")
                        || type.Equals("Wild card") && len >= 4)
                    {
                        items.Clear();
                        ListViewItem[] lvi = getPats(text);

                        if (lvi != null)
                        {
                            items.AddRange(lvi);
                        }
                    }
                }



                // This also runs after an external search has only started, so it matches against
                // the rows already shown.
                selIndex = findString(text, items);
                if (!(selIndex == -1))
                {
                    ListViewItem sel = items[selIndex];
                    sel.Selected = true;
                    // Scrolls to 6 rows past the match, or 3 when the keypad panel is visible, so
                    // rows after it stay in view. Example: with a match at row 10 of 30 and no
                    // keypad, EnsureVisible(16) is called. Near the end it scrolls to the match
                    // itself.
                    int idx = sel.Index + 6;//ensure 5-12 highlighted patients below highlighted item, add extra 1 one scroll if possible.
                    if (panel1.Visible)
                    {
                        idx = sel.Index + 3;
                    }
                    if (idx < search_listv.Items.Count)
                    {
                        search_listv.EnsureVisible(idx); //find exact equality in result-set, high-light in list
                    }
                    else
                        sel.EnsureVisible();
                }
                else
                    if (items.Count > 0)
                {
                    items[0].Selected = true;
                }

                search_text.Focus();

            }
            catch (Exception ee)
            {
                Logger.WriteError(ee);
            }
        }

        private void sendKeys(String key)
        {
            sendKeys(key, search_text);
        }

        /// <summary>
        /// Focus comes first because SendKeys goes to the focused control; Flush processes the
        /// keystroke before the method returns.
        /// </summary>
        public static void sendKeys(String key, Control c)
        {
            c.Focus();
            SendKeys.Send(key);
            SendKeys.Flush();
        }

        /// <summary>
        /// Reloads the schedule, then lists entries with an account ID above 1. Each row holds
        /// name, location, doctor initials, sign-in time and the account ID that the double-click
        /// handler reads.
        /// </summary>
        private void set_quicklist(Schedule[] s)
        {
            patSignedInLV.Items.Clear();

            NORMETOAdmin.Admin.reloadScheduleMP(s);

            for (int i = 0; i < s.Length; i++)
            {
                Schedule sch = s[i];
                if (sch.acctid > 1)
                {
                    String[] data = new String[5];
                    AuditLog_RecordAction.AddWrapper alAddWrap = null;
                    data[0] = NORMETOAdmin.Admin.getPatientName(sch.acctid, out alAddWrap);
                    AuditLog_RecordAction.convertAndAdd2(alAddWrap, DataActionType.View, "Displaying", "in list");
                    data[1] = sch.locid.ToString();
                    data[2] = getDocName(sch.empid);
                    data[3] = sch.getSignedInTime();
                    data[4] = sch.acctid.ToString();
                    patSignedInLV.Items.Add(new ListViewItem(data)
                    );
                }
            }
        }

        /// <summary>
        /// Returns the employee's initials, or the ID as text when no employee matches.
        /// </summary>
        private String getDocName(int empid)
        {
            if (emps == null)
                emps = NORMETOAdmin.Admin.getAllEmpSched();
            for (int i = 0; i < emps.Length; i++)
                if (emps[i].empid == empid)
                    return emps[i].initials;
            return empid.ToString();
        }

        public virtual void setHandler(EventHandler evh)
        {
            eh = evh;
        }

        /// <summary>
        /// Places the letter row at the top of panel1 and an ink input control below it at y=16. A
        /// missing tablet library shows a message, and the letter keys stay.
        /// </summary>
        private void setTablet()
        {
            displayKeyPad(panel1, 0, 0, search_text);
            try
            {
                Control c = MedComp.getInkEditControl(search_text);
                c.Location = new Point(0, 16);
                c.Size = new Size(544, 46);
                c.TabIndex = 34;
                panel1.Controls.Add(c);
            }
            catch (Exception)
            {
                MessageBox.Show("Missing Tablet Libraries", "Library Missing");
            }
        }

        /// <summary>
        /// Checking Search EMR makes typeTimer_Tick use the local searches instead of the external
        /// worker, so the list is rebuilt.
        /// </summary>
        private void searchPOS_CheckedChanged(object sender, EventArgs e)
        {
            refreshList();
        }

        /// <summary>
        /// Limit Results appears exactly when Search EMR does; loadPatient also reads its
        /// visibility.
        /// </summary>
        private void searchEMR_VisibleChanged(object sender, EventArgs e)
        {
            limitSearchChk.Visible = searchEMR.Visible;
        }

        /// <summary>
        /// Re-searches at once, since bw_DoWork reads this box for its result limit.
        /// </summary>
        private void limitSearchChk_CheckedChanged(object sender, EventArgs e)
        {
            search_text_TextChanged(null, null);
        }

        private void patSignedInLV_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Restores the saved text, which starts the debounced search, then selects the row whose
        /// account ID equals the newest recent entry among the rows already shown.
        /// </summary>
        private void btnLoadLastSearch_Click_1(object sender, EventArgs e)
        {
            if (lastsearch != null)
                search_text.Text = lastsearch;

            if (mfu.Length != 0 && mfu[0] != 0)
            {
                for (int i = 0; i < search_listv.Items.Count; i++)
                    if (search_listv.Items[i].SubItems[6].Text == mfu[0].ToString())
                    {
                        search_listv.Items[i].Selected = true;
                        break;
                    }
            }

            search_listv.Focus();



        }

        /// <summary>
        /// Restores the colors of the previously selected row, saves the new row's colors, and sets
        /// it to white text on red for inactive rows or on blue for others. Search_listv_DrawItem
        /// reads the red back color to fill the row red.
        /// </summary>
        private void search_listv_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (last != null)
            {
                last.BackColor = lcolorb;
                last.ForeColor = lcolorf;
            }

            if (search_listv.SelectedItems.Count > 0)
            {
                lcolorf = search_listv.SelectedItems[0].ForeColor;
                lcolorb = search_listv.SelectedItems[0].BackColor;
                if (lcolorf == Color.Red)
                {
                    search_listv.SelectedItems[0].BackColor = Color.Red;
                }
                else
                {
                    search_listv.SelectedItems[0].BackColor = Color.FromArgb(51, 153, 255);
                }
                search_listv.SelectedItems[0].ForeColor = Color.White;

                last = search_listv.SelectedItems[0];
            }
        }
    }
}
