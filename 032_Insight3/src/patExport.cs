/*
 * Drives a patient transfer dialog with two modes, chosen by which constructor runs. In import
 * mode the form asks for a .pat archive, extracts it through ExportManager, lists the patients it
 * contains and offers only the sections that the first patient's records hold. In export mode it
 * shows two tabs: one writes selected patients to a single .pat file, and the other writes CCD
 * documents to a folder, either at once or as scheduled tasks listed in a grid. Both file modes
 * run the transfer on a BackgroundWorker whose doWork reads the same checkbox flags, and _patList
 * is the shared patient list behind the checked list box. Each constructor calls ShowDialog
 * itself, so constructing the form blocks until the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using normeto.libs;
using normeto.opti;
using normeto.opti.utilities;
using Callaren;

using normeto.libs.MU.DataExport;

using DORSAREN;
using VelteRix;
using static normeto.libs.MU.DataExport.DataExport;
using static normeto.libs.MU.DataExport.DataExport_Task;


namespace Insight3
{
    /// <summary>
    /// One form class serves both import and export; _isExporting selects the branch taken in
    /// button1_Click and doWork.
    /// </summary>
    public class patExport : Form
    {
        /// <summary>
        /// Set by the constructor that runs. The import constructor refuses to continue when this
        /// is true.
        /// </summary>
        public bool _isExporting = true;
        /// <summary>
        /// Collects the audit-log wrappers returned when patients are looked up, so each patient
        /// added to the list has its retrieval recorded.
        /// </summary>
        public List<AuditLog_RecordAction.AddWrapper> alAddWrapListPatList = new List<AuditLog_RecordAction.AddWrapper>();


        #region vars - private
        #region stuff from windows designer
        private Button btnLoadByDate;
        private Button btnSearch;
        private Button button1;
        /// <summary>
        /// Holds the button caption saved in button1_Click so that ReturnUIState can restore it
        /// after the "Please Wait..." text.
        /// </summary>
        public string buttonText = "";
        /// <summary>
        /// Worker shared by the import and export paths; doWork, progChange and workCompleted are
        /// attached in both constructors.
        /// </summary>
        public BackgroundWorker bw;
        private CheckBox checkBox1;
        private CheckBox checkBox10;
        private CheckBox checkBox11;
        private CheckBox checkBox12;
        private CheckBox checkBox2;
        private CheckBox checkBox3;
        private CheckBox checkBox4;
        private CheckBox checkBox5;
        private CheckBox checkBox6;
        private CheckBox checkBox7;
        private CheckBox checkBox8;
        private CheckBox checkBox9;
        private CheckedListBox clbPatients;
        private ContextMenuStrip cmsPatients;
        private IContainer components;
        private DateTimePicker datePicker;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        #endregion

        public NORMETOAdmin admin;
        /// <summary>
        /// Positions of the checked rows in clbPatients, collected in button1_Click and passed to
        /// the import call. They index into the imported file's patient order.
        /// </summary>
        public List<int> patIndices = new List<int>();
        /// <summary>
        /// Cursor saved before the wait cursor is shown; ReturnUIState puts it back.
        /// </summary>
        public Cursor prevCursor;
        private ProgressBar progressBar1;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private ToolStripMenuItem removePatient;
        /// <summary>
        /// Save dialog for export mode; doWork reads its FileName after the user confirms, so it
        /// must not be reset while the worker runs.
        /// </summary>
        public SaveFileDialog sfd = new SaveFileDialog();
        private ToolTip toolTip1;
        private CheckBox checkBox13;
        private CheckBox checkBox14;
        private TabControl tabCntrl_PatExport;
        private TabPage tabPatInfo;
        private TabPage tabCCD;
        private CheckBox chkBoxCcd_DtEncOnly;
        private Label lblCcdEnd;
        private Label lblCcdStart;
        private DateTimePicker dateTimeCcdEnd;
        private DateTimePicker dateTimeCcdBegin;
        private NORMETOListView lvCcdOpts;
        private ColumnHeader chkCcdOpt;
        private ColumnHeader CcdCategory;
        private Button btnScheduleManager;
        private NORMETOMenuButton btnCcdSchedInterval;
        private ContextMenuStrip MenuStrip_Interval;
        private ToolStripMenuItem MenuItem_Single_Day;
        private ToolStripMenuItem MenuItem_Daily;
        private ToolStripMenuItem MenuItem_Weekly;
        private ToolStripMenuItem MenuItem_Monthly;
        private ToolStripMenuItem MenuItem_Yearly;
        private NORMETOMenuButton btnCcdSchedDay;
        private ContextMenuStrip MenuStrip_Day;
        private DateTimePicker dateTime_CcdSchedTime;
        private Button btnCreateSched_CCD;
        private DataGridView dataGridExportScheds;
        private DataGridViewTextBoxColumn dtColStart;
        private DataGridViewTextBoxColumn dtColEnd;
        private DataGridViewTextBoxColumn dtColInterval;
        private DataGridViewTextBoxColumn dtColDay;
        private DataGridViewComboBoxColumn dtColSections;
        private DataGridViewComboBoxColumn dtColPatients;
        private DataGridViewTextBoxColumn dtColOutPutPath;
        private DataGridViewButtonColumn dtColDelete;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewButtonColumn dataGridViewButtonColumn1;
        private Label lblSchedTime;
        private Label lblSchedExports;
        private Label lblSchedInterval;
        private CheckBox chkBoxCCD_AllPats;
        private CheckBox chkBoxCCD_UseDtDataOnly;
        #endregion

        #region vars - public
        /// <summary>
        /// Account id passed to the export constructor and stored for the form's lifetime.
        /// </summary>
        public int acctid;
        /// <summary>
        /// Backing list for clbPatients: item i in the list box is _patList[i], and
        /// clbPatients_ItemCheck depends on that matching order.
        /// </summary>
        public List<Patient> _patList = new List<Patient>();
        #endregion

        #region constructors
        /// <summary>
        /// Import constructor. Order matters: main pages are closed first, then a .pat file is
        /// chosen and extracted, and only then is the form built. Failing any of these steps closes
        /// the form before InitializeComponent runs.
        /// </summary>
        public patExport(NORMETOAdmin _admin, bool isExporting)
        {
            Logger.Write(LoggingLevel.DiagInfo, "Started Import Process");
            this.admin = _admin;
            this._isExporting = isExporting;
            if (this._isExporting)
            {
                MessageBox.Show("Trying to run export on import constructor!", "Dev Error");
                this.Close();
                return;
            }
            try
            {
                // Closing the main pages is a precondition; any exception here is treated as
                // "pages still loaded" and ends the import.
                this.admin.closeMP();
            }
            catch (Exception)
            {
                MessageBox.Show("Cannot import with the Pages Loaded ", "Close Current Page");
                this.Close();
                return;
            }
            // A null result means the user cancelled the open-file dialog.
            if (ExtractImportFile() == null)
            {
                this.Close();
                return;
            }

            this.InitializeComponent();
            // In import mode the tab control is hidden and the shared controls are added directly
            // to the form instead of to a tab page.
            this.tabCntrl_PatExport.Visible = false;

            this.Controls.AddRange(multiUseControls().ToArray());
            this.Controls.AddRange(defControls().ToArray());

            CrystalGUI.updateGUIcolors((Control)this);

            // Checking "Check all" fires checkBox6_CheckedChanged, which ticks every section box
            // and disables them.
            this.checkBox6.Checked = true;
            this.btnSearch.Visible = false;
            this.clbPatients.Visible = true;
            this.btnLoadByDate.Visible = false;
            this.datePicker.Visible = false;

            this.bw = new BackgroundWorker();
            this.bw.DoWork += new DoWorkEventHandler(this.doWork);
            this.bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.workCompleted);
            this.bw.WorkerReportsProgress = true;
            this.bw.ProgressChanged += new ProgressChangedEventHandler(this.progChange);
            this.label4.Text = "Select patients to import:";
            this.Text = "Import Patients";
            this.label2.Text = "Import Demographics as well as";
            this.button1.Text = "Import Patients";
            try
            {
                // Only patient 0 is inspected to decide which section checkboxes to show. Its XML
                // is split on "~~|", with element 0 holding the patient header and each later
                // element being one record.
                string xml = ExportManager.GetImportedPatientXml(0);
                this.vals = ExportManager.Split(xml, "~~|");
                string sLast = CNIcomponent.getStrFromXML(this.vals[0], "Last");
                string sFirst = CNIcomponent.getStrFromXML(this.vals[0], "First");

                // These six boxes start hidden and are re-shown below only if a record of the
                // matching type exists. Boxes 8 to 11 are shown or hidden according to what the
                // archive contains.
                this.checkBox1.Visible = false;
                this.checkBox2.Visible = false;
                this.checkBox3.Visible = false;
                this.checkBox4.Visible = false;
                this.checkBox5.Visible = false;
                this.checkBox7.Visible = false;

                this.checkBox8.Visible = ExportManager.ImportHasPatientFiles();
                this.checkBox9.Visible = ExportManager.ImportHasPhotos();
                this.checkBox10.Visible = ExportManager.ImportHasMedRecImages();
                this.checkBox11.Visible = ExportManager.ImportHasInsCards();

                for (int i = 1; i < this.vals.Length; i++)
                {
                    // The first three characters of each record select its type. A record shorter
                    // than three characters throws here and ends up in the "Invalid format"
                    // handler below.
                    string sType = this.vals[i].Substring(0, 3);
                    if (string.Equals(sType, "MED"))
                    {
                        this.checkBox1.Visible = true;
                    }
                    else if (string.Equals(sType, "PER"))
                    {
                        this.checkBox2.Visible = true;
                    }
                    else if (string.Equals(sType, "COR"))
                    {
                        this.checkBox3.Visible = true;
                    }
                    else if (string.Equals(sType, "RXS"))
                    {
                        this.checkBox4.Visible = true;
                    }
                    else if (string.Equals(sType, "MCS"))
                    {
                        this.checkBox5.Visible = true;
                    }
                    else if (string.Equals(sType, "ALT"))
                    {
                        this.checkBox7.Visible = true;
                    }
                }
                int nRecCnt = ExportManager.GetImportedPatientCount();
                // Builds a minimal Patient (first and last name only) for each patient in the
                // archive, purely so that the list box can show names. Their positions become the
                // indices later sent to the import call.
                for (int iPat = 0; iPat < nRecCnt; iPat++)
                {
                    xml = ExportManager.GetImportedPatientXml(iPat);
                    this.vals = ExportManager.Split(xml, "~~|");
                    sLast = CNIcomponent.getStrFromXML(this.vals[0], "Last");
                    sFirst = CNIcomponent.getStrFromXML(this.vals[0], "First");
                    Patient p = new Patient();
                    p.patient_first_name = sFirst;
                    p.patient_last_name = sLast;
                    this._patList.Add(p);
                }
                UpdateList();
                // Blocks until the dialog closes, so the constructor returns only after the import
                // finishes or is abandoned.
                ShowDialog();
            }
            catch (Exception e)
            {
                Logger.WriteError(e);
                MessageBox.Show("Invalid format.", "Invalid file format");
                this.Close();
            }
        }
        #endregion
        /// <summary>
        /// Split pieces of the most recently read imported patient XML; it is overwritten on each
        /// loop pass.
        /// </summary>
        public string[] vals;
        /// <summary>
        /// Overlay shown on the CCD tab while an immediate CCD export runs; it is created per
        /// export and removed in ccd_TaskComplete.
        /// </summary>
        private LoadingProgressCtrl loadingProgressCtrl;
        /// <summary>
        /// Tracks whether the schedule manager has enlarged the form; setTabControls resets it when
        /// the patient tab is shown.
        /// </summary>
        private bool tabExpanded;

        #region construnctor
        /// <summary>
        /// Export constructor. The current main page is saved first so that the exported data
        /// includes unsaved edits, then both tabs are built and the dialog is shown modally.
        /// </summary>
        public patExport(NORMETOAdmin _admin, int _acctid)
        {
            Logger.Write(LoggingLevel.DiagInfo, "Started Export Process");
            this.sfd.Filter = "Patient files (*.pat)|*.pat";
            this.admin = _admin;
            this.acctid = _acctid;

            if (mainPage_win.current != null)
            {
                mainPage_win.current.save();
            }

            this.InitializeComponent();
            CrystalGUI.updateGUIcolors((Control)this);
            this.label3.Visible = false;
            this.radioButton1.Visible = false;
            this.radioButton2.Visible = false;
            this.checkBox6.Checked = true;
            // The patient tab receives the section controls and the shared list and buttons.
            // setTabControls later moves the shared ones between tabs.
            this.tabPatInfo.Controls.AddRange(defControls().ToArray());
            this.tabPatInfo.Controls.AddRange(multiUseControls().ToArray());
            // Fills the CCD section list before the dialog appears, with every section checked.
            fillLvCcdOpt();
            this.bw = new BackgroundWorker();
            this.bw.DoWork += new DoWorkEventHandler(this.doWork);
            this.bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.workCompleted);
            this.bw.WorkerReportsProgress = true;
            this.bw.ProgressChanged += new ProgressChangedEventHandler(this.progChange);
            this.ShowDialog();
        }
        #endregion

        #region methods

        /// <summary>
        /// Callback from findPat.getPat. The sender carries the chosen account id as a string, and
        /// int.Parse throws if it is not numeric. Id 0 and unknown patients are ignored.
        /// </summary>
        private void assignPatient(object sender, EventArgs e)
        {
            if (sender is string)
            {
                int nAcctID = int.Parse((string)sender);
                if (nAcctID != 0)
                {
                    AuditLog_RecordAction.AddWrapper awrapPat;
                    Patient p = NORMETOAdmin.Admin.getPatient(nAcctID, out awrapPat);
                    if (p != null)
                    {
                        // Skips a patient whose acctid is already listed, so the list and the
                        // audit wrapper list receive no duplicates.
                        for (int i = 0; i < this._patList.Count; i++)
                        {
                            if (this._patList[i].acctid == p.acctid)
                            {
                                return;
                            }
                        }
                        ValneVo.Add<AuditLog_RecordAction.AddWrapper>(ref this.alAddWrapListPatList, awrapPat);


                        this._patList.Add(p);
                        UpdateList();
                    }
                }
            }
        }

        #region control handling
        private void btnLoadByDate_Click(object sender, EventArgs e)
        {
            // Looks up every patient linked to the picked date and merges them into the list,
            // skipping account ids already present.
            DateTime? date1 = new DateTime?(this.datePicker.Value);
            if (date1.HasValue)
            {
                List<int> pats = this.admin.getPatientsByDate(date1.Value);
                if (pats.Count > 0)
                {
                    for (int i = 0; i < pats.Count; i++)
                    {
                        AuditLog_RecordAction.AddWrapper awrapPat;
                        Patient p = NORMETOAdmin.Admin.getPatient(pats[i], out awrapPat);

                        bool found = false;
                        for (int j = 0; j < this._patList.Count; j++)
                        {
                            // Duplicate check by acctid: only patients not yet listed are added,
                            // together with their audit wrapper.
                            if (this._patList[j].acctid == p.acctid)
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            ValneVo.Add<AuditLog_RecordAction.AddWrapper>(ref this.alAddWrapListPatList, awrapPat);
                            this._patList.Add(p);
                        }
                    }
                    UpdateList();
                }
                else
                {
                    MessageBox.Show("No patients were found for this date.", "Export", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// Hidden shortcut: a right-button double-click on "Add from Date", confirmed with Yes,
        /// loads every patient from getPats and appends those not already listed.
        /// </summary>
        private void btnLoadByDate_MouseDown(object sender, MouseEventArgs e)
        {
            if ((e.Clicks == 2) && e.Button.Equals(MouseButtons.Right) && (MessageBox.Show("Load ALL Patients", "All Patients", MessageBoxButtons.YesNoCancel) == DialogResult.Yes))
            {
                AuditLog_RecordAction.AddWrapper awrapPat = null;
                Patient[] pats = this.admin.getPats(null, ref awrapPat);
                for (int i = 0; i < pats.Length; i++)
                {
                    bool found = false;
                    for (int j = 0; j < this._patList.Count; j++)
                    {
                        if (this._patList[j].acctid == pats[i].acctid)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        this._patList.Add(pats[i]);
                    }
                }
                UpdateList();
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Opens the patient search; each chosen patient comes back through assignPatient.
            findPat.getPat(new EventHandler(this.assignPatient), true);
        }
        /// <summary>
        /// Main action button. It saves the caption and cursor, shows a wait state and disables the
        /// form. Every path that does not start the worker must call ReturnUIState, or the form
        /// stays disabled. When the worker is started, workCompleted restores the UI state.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.prevCursor = Cursor.Current;
            this.buttonText = this.button1.Text;
            Cursor.Current = Cursors.WaitCursor;
            this.button1.Text = "Please Wait...";
            //Disable until export process is complete.
            this.Enabled = false;
            try
            {
                if (this._isExporting)
                {
                    // Patient-file export needs at least one patient and a confirmed save path
                    // before the worker starts.
                    if (this.tabCntrl_PatExport.SelectedTab == this.tabPatInfo)
                    {
                        if (this._patList.Count == 0)
                        {
                            this.ReturnUIState();
                            MessageBox.Show("Please select one or more patients before you attempt an export.", "Export", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        else
                        {
                            this.sfd.AddExtension = true;
                            // Default file name uses today's date as MM_dd_yyyy, for example
                            // RALNEDOR_Export_<month>_<day>_<year>.pat.
                            this.sfd.FileName = "RALNEDOR_Export_" + DateTime.Now.ToString("MM_dd_yyyy") + ".pat";

                            if (this.sfd.ShowDialog().Equals(DialogResult.OK))
                            {
                                this.Enabled = false;
                                this.progressBar1.Visible = true;
                                this.bw.RunWorkerAsync();
                            }
                            else
                            {
                                this.ReturnUIState();
                            }
                        }
                    }
                    else if (this.tabCntrl_PatExport.SelectedTab == this.tabCCD)
                    {
                        // The CCD export runs from the UI thread's call here. An empty path means
                        // the folder dialog was cancelled.
                        string outPutPath = getCCDFolderOutPutPath();

                        if (outPutPath != ""){
                            this.Enabled = false;
                            exportCcdsToFile(outPutPath);
                            ReturnUIState();
                        } else ReturnUIState();
                    }


                }
                else
                {
                    // Import mode: records the positions of the checked rows. These are positions
                    // in the archive's patient order, because the list was built in that order.
                    for (int i = 0; i < this.clbPatients.Items.Count; i++)
                    {
                        if (this.clbPatients.GetItemChecked(i))
                        {
                            this.patIndices.Add(i);
                        }
                    }

                    this.progressBar1.Visible = true;
                    this.bw.RunWorkerAsync();
                }
            }
            catch (Exception e2)
            {
                Logger.WriteError(e2);
            }
        }



        /// <summary>
        /// "Check all" handler. Checking it ticks all thirteen section boxes and locks them.
        /// Unchecking only unlocks them and leaves their ticks as they were.
        /// </summary>
        private void checkBox6_CheckedChanged(object sender, EventArgs e)
        {
            bool flag = !this.checkBox6.Checked;
            if (this.checkBox6.Checked)
            {
                this.checkBox1.Checked = true;
                this.checkBox2.Checked = true;
                this.checkBox3.Checked = true;
                this.checkBox4.Checked = true;
                this.checkBox5.Checked = true;
                this.checkBox7.Checked = true;
                this.checkBox8.Checked = true;
                this.checkBox9.Checked = true;
                this.checkBox10.Checked = true;
                this.checkBox11.Checked = true;
                this.checkBox12.Checked = true;
                this.checkBox13.Checked = true;
                this.checkBox14.Checked = true;
            }
            this.checkBox1.Enabled = flag;
            this.checkBox2.Enabled = flag;
            this.checkBox3.Enabled = flag;
            this.checkBox4.Enabled = flag;
            this.checkBox5.Enabled = flag;
            this.checkBox7.Enabled = flag;
            this.checkBox8.Enabled = flag;
            this.checkBox9.Enabled = flag;
            this.checkBox10.Enabled = flag;
            this.checkBox11.Enabled = flag;
            this.checkBox12.Enabled = flag;
            this.checkBox13.Enabled = flag;
            this.checkBox14.Enabled = flag;
        }

        /// <summary>
        /// Mirrors a row's check state onto the Patient at the same index. UpdateList checks each
        /// row as it adds it, so every listed patient starts with active set to true.
        /// </summary>
        private void clbPatients_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            int i = e.Index;
            this._patList[i].active = e.NewValue.Equals(CheckState.Checked);
        }
        #endregion
        #endregion

        #region methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs on the worker thread. Section flags are passed by position in checkbox order 1, 2,
        /// 3, 4, 5, 7, 8 to 14: Medical Comments, Personal Comments, Correspondence, RX, Medical
        /// Records, Alerts, Files, Photos, Medical Images, Insurance Cards, Routing Slip, Frame
        /// Orders, CL Orders. checkBox6 is "Check all" and is not passed.
        /// </summary>
        public virtual void doWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker senderAsBackgroundWorker = (BackgroundWorker)sender;
            if (this._isExporting)
            {
                try
                {
                    // The whole _patList is handed to the export together with the worker, which
                    // lets ExportManager report progress through progChange.
                    if (!ExportManager.ExportPatientsToFile(this._patList, this.sfd.FileName, this.checkBox1.Checked, this.checkBox2.Checked, this.checkBox3.Checked, this.checkBox4.Checked, this.checkBox5.Checked, this.checkBox7.Checked, this.checkBox8.Checked, this.checkBox9.Checked, this.checkBox10.Checked, this.checkBox11.Checked, this.checkBox12.Checked, this.checkBox13.Checked, this.checkBox14.Checked, senderAsBackgroundWorker))
                    {
                        MessageBox.Show("An error occured while exporting data.", "Export Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    else
                    {
                        MessageBox.Show("An export file was successfully created.", "Export Completed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show("An error occurred while writing file.\r\n" + this.sfd.FileName, "Error while writing");
                    return;
                }
            }
            else
            {
                try
                {


                    // Each flag requires the box to be both visible and checked, so a section that
                    // "Check all" ticked but that the archive lacks is never requested.
                    // radioButton1 selects merging with existing patients; otherwise records are
                    // duplicated.
                    if (!ExportManager.ImportPatientsFromFile(
                        this.patIndices,
                        this.radioButton1.Checked, 
                        this.checkBox1.Visible && this.checkBox1.Checked, 
                        this.checkBox2.Visible && this.checkBox2.Checked, 
                        this.checkBox3.Visible && this.checkBox3.Checked,
                        this.checkBox4.Visible && this.checkBox4.Checked, 
                        this.checkBox5.Visible && this.checkBox5.Checked, 
                        this.checkBox7.Visible && this.checkBox7.Checked, 
                        this.checkBox8.Visible && this.checkBox8.Checked, 
                        this.checkBox9.Visible && this.checkBox9.Checked, 
                        this.checkBox10.Visible && this.checkBox10.Checked, 
                        this.checkBox11.Visible && this.checkBox11.Checked, 
                        this.checkBox12.Visible && this.checkBox12.Checked, 
                        this.checkBox13.Visible && this.checkBox13.Checked, 
                        this.checkBox14.Visible && this.checkBox14.Checked, 
                        bw))
                    {
                        MessageBox.Show("An error occured while importing data.", "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    else
                    {
                        MessageBox.Show("An import was completed successfully.", "Import Completed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show("An exception occured while importing data.", "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// Repeats the open-file dialog until a chosen file passes the zip check and extracts
        /// successfully. It returns null on cancel and otherwise the extracted file's path.
        /// </summary>
        public virtual string ExtractImportFile()
        {
            bool tryAgain = false;
            OpenFileDialog ofd = null;
            do
            {
                ofd = new OpenFileDialog();
                ofd.Title = "Locate Patient File To Import";
                ofd.AddExtension = true;
                ofd.DefaultExt = "pat";
                ofd.Filter = "Patient files (*.pat)|*.pat";
                if (!DialogResult.OK.Equals(ofd.ShowDialog()))
                {
                    return null;
                }
                Cursor cur = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                // Two failure cases loop back to the dialog: a file that is not a valid zip, and a
                // zip that fails extraction. Each restores the cursor before its message box.
                if (ExportManager.IsValidZipFile(ofd.FileName))
                {
                    tryAgain = false;
                    if (!ExportManager.ExtractExportFile(ofd.FileName))
                    {
                        tryAgain = true;
                        Cursor.Current = cur;
                        MessageBox.Show("Error extracting export file: " + ofd.FileName, "Extract error");
                    }

                }
                else
                {
                    tryAgain = true;
                    Cursor.Current = cur;
                    MessageBox.Show("Invalid format: " + ofd.FileName, "Invalid file");
                }
                Cursor.Current = cur;
            }
            while (tryAgain);
            return ofd.FileName;
        }

        /// <summary>
        /// Starts an immediate CCD export to outPutPath. A loading overlay covers the CCD tab until
        /// ccd_TaskComplete removes it, and the work itself is handed to DataExport_Task with a
        /// TaskData describing dates, patients and sections.
        /// </summary>
        private void exportCcdsToFile(string outPutPath) {

            loadingProgressCtrl = new LoadingProgressCtrl();
            loadingProgressCtrl.Dock = DockStyle.Fill;
            tabCCD.Controls.Add(loadingProgressCtrl);
            loadingProgressCtrl.BringToFront();
            

            List<SectionType> sectionList = getSelectedCCDSections();

            List<int> acctIdList = new List<int>();
            acctIdList = _patList.Select(p => p.acctid).ToList();

            // Both listed patients and "All Patients" are set. Yes keeps the listed ids, No clears
            // them so that only the all-patients flag applies, and Cancel removes the overlay and
            // stops.
            if(acctIdList.Count > 0 && chkBoxCCD_AllPats.Checked) {
                DialogResult dlgResult = MessageBox.Show("Yes - To export the Selected Patients, \r\n No - To export All Patients \r\n Cancel - To cancel the Export","Conflicting Options have been chosen. Choose one of the Following", MessageBoxButtons.YesNoCancel);
                if (dlgResult == DialogResult.No) acctIdList.Clear();
                if (dlgResult == DialogResult.Cancel) {
                    tabCCD.Controls.Remove(loadingProgressCtrl);
                    loadingProgressCtrl.Dispose();
                    return;
                }
            }
            // An empty id list with "All Patients" unchecked is turned into an all-patients export
            // by ticking the box; the flag is read into the TaskData below.
            if (acctIdList.Count == 0 && !chkBoxCCD_AllPats.Checked) chkBoxCCD_AllPats.Checked = true;

            // The date pickers are always passed; UseDtRange and UseDtDataOnly tell the task
            // whether to apply them.
            TaskData procTaskWrap = new TaskData(
            new DateTime?(dateTimeCcdBegin.Value),
            new DateTime?(dateTimeCcdEnd.Value),
            acctIdList,
            sectionList,
            outPutPath,
            (procWrap) => ccd_TaskComplete(procWrap));

            procTaskWrap.AllPatients = this.chkBoxCCD_AllPats.Checked;
            procTaskWrap.UseDtRange = this.chkBoxCcd_DtEncOnly.Checked;
            procTaskWrap.UseDtDataOnly = this.chkBoxCCD_UseDtDataOnly.Checked;


            // The overlay travels in ctrlList so that the task can reach it while running.
            List<object> ctrlsList = new List<object>();
            ctrlsList.Add(this.loadingProgressCtrl);
            procTaskWrap.ctrlList = ctrlsList;


            DataExport_Task dataExportTask = new DataExport_Task();
            dataExportTask.runTask(procTaskWrap);
        }

        /// <summary>
        /// Completion callback from the export task. The UI work is marshalled to the form's thread
        /// synchronously, and a null task data throws instead of silently skipping cleanup.
        /// </summary>
        private void ccd_TaskComplete(TaskData procWrap) {
            if (procWrap == null) throw new Exception();

            UIHelper.UIThreadInvokeSync(this, () => {
                this.tabCCD.Controls.Remove(this.loadingProgressCtrl);
                BasicUtilities.Dispose(loadingProgressCtrl);
                // Only a fatal error in the tracker is shown to the user; otherwise completion is
                // silent.
                if (procWrap.errorTracker != null && procWrap.errorTracker.ContainsFatalError)
                    CustomMessageBox.ShowBox("Error", procWrap.errorTracker.ErrorMsg);
            });
        }

        /// <summary>
        /// Returns the SectionType stored in the Tag of each checked item, in list order. It
        /// returns an empty list if nothing is checked.
        /// </summary>
        private List<SectionType> getSelectedCCDSections() {
            List<SectionType> sectionList = new List<SectionType>();

            foreach (ListViewItem sectionItem in this.lvCcdOpts.Items) {
                if (sectionItem.Checked) sectionList.Add((SectionType)sectionItem.Tag);
            }

            return sectionList;
        }

        /// <summary>
        /// Creates one checked item for each SectionType name by casting indexes 0 to n-1. This
        /// matches the enum only while its values run contiguously from zero.
        /// </summary>
        private void fillLvCcdOpt() {
            ListViewItem[] sectionItems = new ListViewItem[Enum.GetNames(typeof(SectionType)).Length];

            for (int i = 0; i < sectionItems.Length; i++) {
                ListViewItem sectionItem = new ListViewItem(((SectionType)i).GetEnumDescription());
                sectionItem.Tag = (SectionType)i;
                sectionItem.Checked = true;
                sectionItems[i] = sectionItem;
            }

            this.lvCcdOpts.Items.AddRange(sectionItems);
        }
        
        /// <summary>
        /// Returns the chosen folder, or an empty string on cancel; callers test for "" to stop.
        /// </summary>
        private string getCCDFolderOutPutPath() {
            FolderBrowserDialog folderDiag = new FolderBrowserDialog();
            folderDiag.ShowNewFolderButton = true;

            DialogResult result = folderDiag.ShowDialog(this);

            if (result == DialogResult.OK) {
                return folderDiag.SelectedPath;
            }
            else return "";
        }

        /// <summary>
        /// Designer-built layout. Notable defaults: the CCD date pickers, the "data only" box and
        /// the day menu button start disabled; radioButton1 (merge) starts selected; and every
        /// event handler used by the dialog is attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(patExport));
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBox6 = new System.Windows.Forms.CheckBox();
            this.checkBox7 = new System.Windows.Forms.CheckBox();
            this.cmsPatients = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.removePatient = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.clbPatients = new System.Windows.Forms.CheckedListBox();
            this.checkBox8 = new System.Windows.Forms.CheckBox();
            this.checkBox9 = new System.Windows.Forms.CheckBox();
            this.checkBox10 = new System.Windows.Forms.CheckBox();
            this.checkBox11 = new System.Windows.Forms.CheckBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnLoadByDate = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.datePicker = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.checkBox12 = new System.Windows.Forms.CheckBox();
            this.checkBox13 = new System.Windows.Forms.CheckBox();
            this.checkBox14 = new System.Windows.Forms.CheckBox();
            this.tabCntrl_PatExport = new System.Windows.Forms.TabControl();
            this.tabPatInfo = new System.Windows.Forms.TabPage();
            this.tabCCD = new System.Windows.Forms.TabPage();
            this.chkBoxCCD_UseDtDataOnly = new System.Windows.Forms.CheckBox();
            this.chkBoxCCD_AllPats = new System.Windows.Forms.CheckBox();
            this.lblSchedInterval = new System.Windows.Forms.Label();
            this.lblSchedExports = new System.Windows.Forms.Label();
            this.lblSchedTime = new System.Windows.Forms.Label();
            this.dataGridExportScheds = new System.Windows.Forms.DataGridView();
            this.dtColStart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dtColEnd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dtColInterval = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dtColDay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dtColSections = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dtColPatients = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dtColOutPutPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dtColDelete = new System.Windows.Forms.DataGridViewButtonColumn();
            this.btnCreateSched_CCD = new System.Windows.Forms.Button();
            this.dateTime_CcdSchedTime = new System.Windows.Forms.DateTimePicker();
            this.btnScheduleManager = new System.Windows.Forms.Button();
            this.btnCcdSchedDay = new DORSAREN.NORMETOMenuButton();
            this.MenuStrip_Day = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnCcdSchedInterval = new DORSAREN.NORMETOMenuButton();
            this.MenuStrip_Interval = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuItem_Single_Day = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_Daily = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_Weekly = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_Monthly = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_Yearly = new System.Windows.Forms.ToolStripMenuItem();
            this.lvCcdOpts = new normeto.opti.NORMETOListView();
            this.CcdCategory = new System.Windows.Forms.ColumnHeader();
            this.chkBoxCcd_DtEncOnly = new System.Windows.Forms.CheckBox();
            this.lblCcdEnd = new System.Windows.Forms.Label();
            this.lblCcdStart = new System.Windows.Forms.Label();
            this.dateTimeCcdEnd = new System.Windows.Forms.DateTimePicker();
            this.dateTimeCcdBegin = new System.Windows.Forms.DateTimePicker();
            this.chkCcdOpt = new System.Windows.Forms.ColumnHeader();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewButtonColumn1 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.cmsPatients.SuspendLayout();
            this.tabCntrl_PatExport.SuspendLayout();
            this.tabCCD.SuspendLayout();
            this.MenuStrip_Interval.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridExportScheds)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(249, 35);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(115, 17);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = "Medical Comments";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(249, 58);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(119, 17);
            this.checkBox2.TabIndex = 1;
            this.checkBox2.Text = "Personal Comments";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Location = new System.Drawing.Point(249, 81);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(156, 17);
            this.checkBox3.TabIndex = 2;
            this.checkBox3.Text = "Correspondence Comments";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.Location = new System.Drawing.Point(249, 104);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(41, 17);
            this.checkBox4.TabIndex = 3;
            this.checkBox4.Text = "RX";
            this.checkBox4.UseVisualStyleBackColor = true;
            // 
            // checkBox5
            // 
            this.checkBox5.AutoSize = true;
            this.checkBox5.Location = new System.Drawing.Point(249, 127);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(106, 17);
            this.checkBox5.TabIndex = 4;
            this.checkBox5.Text = "Medical Records";
            this.checkBox5.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.Color.Navy;
            this.label1.Location = new System.Drawing.Point(235, 320);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(294, 29);
            this.label1.TabIndex = 5;
            this.label1.Text = "Note: If Medical Records do not match up, then the records will not be displayed " +
    "properly.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Navy;
            this.label2.Location = new System.Drawing.Point(212, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(294, 17);
            this.label2.TabIndex = 7;
            this.label2.Text = "Export Patient Demographics as well as";
            // 
            // checkBox6
            // 
            this.checkBox6.AutoSize = true;
            this.checkBox6.Location = new System.Drawing.Point(436, 173);
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.Size = new System.Drawing.Size(70, 17);
            this.checkBox6.TabIndex = 11;
            this.checkBox6.Text = "Check all";
            this.checkBox6.UseVisualStyleBackColor = true;
            this.checkBox6.CheckedChanged += new System.EventHandler(this.checkBox6_CheckedChanged);
            // 
            // checkBox7
            // 
            this.checkBox7.AutoSize = true;
            this.checkBox7.Location = new System.Drawing.Point(436, 35);
            this.checkBox7.Name = "checkBox7";
            this.checkBox7.Size = new System.Drawing.Size(52, 17);
            this.checkBox7.TabIndex = 6;
            this.checkBox7.Text = "Alerts";
            this.checkBox7.UseVisualStyleBackColor = true;
            // 
            // cmsPatients
            // 
            this.cmsPatients.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removePatient});
            this.cmsPatients.Name = "cmsPatients";
            this.cmsPatients.Size = new System.Drawing.Size(158, 26);
            // 
            // removePatient
            // 
            this.removePatient.Name = "removePatient";
            this.removePatient.Size = new System.Drawing.Size(157, 22);
            this.removePatient.Text = "Remove Patient";
            // 
            // clbPatients
            // 
            this.clbPatients.FormattingEnabled = true;
            this.clbPatients.Location = new System.Drawing.Point(29, 35);
            this.clbPatients.Name = "clbPatients";
            this.clbPatients.Size = new System.Drawing.Size(166, 229);
            this.clbPatients.TabIndex = 15;
            this.clbPatients.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbPatients_ItemCheck);
            // 
            // checkBox8
            // 
            this.checkBox8.AutoSize = true;
            this.checkBox8.Location = new System.Drawing.Point(436, 58);
            this.checkBox8.Name = "checkBox8";
            this.checkBox8.Size = new System.Drawing.Size(47, 17);
            this.checkBox8.TabIndex = 7;
            this.checkBox8.Text = "Files";
            this.checkBox8.UseVisualStyleBackColor = true;
            // 
            // checkBox9
            // 
            this.checkBox9.AutoSize = true;
            this.checkBox9.Location = new System.Drawing.Point(436, 81);
            this.checkBox9.Name = "checkBox9";
            this.checkBox9.Size = new System.Drawing.Size(59, 17);
            this.checkBox9.TabIndex = 8;
            this.checkBox9.Text = "Photos";
            this.checkBox9.UseVisualStyleBackColor = true;
            // 
            // checkBox10
            // 
            this.checkBox10.AutoSize = true;
            this.checkBox10.Location = new System.Drawing.Point(436, 104);
            this.checkBox10.Name = "checkBox10";
            this.checkBox10.Size = new System.Drawing.Size(100, 17);
            this.checkBox10.TabIndex = 9;
            this.checkBox10.Text = "Medical Images";
            this.checkBox10.UseVisualStyleBackColor = true;
            // 
            // checkBox11
            // 
            this.checkBox11.AutoSize = true;
            this.checkBox11.Location = new System.Drawing.Point(436, 127);
            this.checkBox11.Name = "checkBox11";
            this.checkBox11.Size = new System.Drawing.Size(103, 17);
            this.checkBox11.TabIndex = 10;
            this.checkBox11.Text = "Insurance Cards";
            this.checkBox11.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(249, 219);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(128, 17);
            this.radioButton1.TabIndex = 20;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "Merge patient records";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(249, 235);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(143, 17);
            this.radioButton2.TabIndex = 21;
            this.radioButton2.Text = "Duplicate patient records";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Navy;
            this.label3.Location = new System.Drawing.Point(235, 199);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(128, 17);
            this.label3.TabIndex = 22;
            this.label3.Text = "Existing Patients";
            // 
            // btnSearch
            // 
            this.btnSearch.BackColor = System.Drawing.Color.Navy;
            this.btnSearch.ForeColor = System.Drawing.Color.White;
            this.btnSearch.Location = new System.Drawing.Point(29, 269);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(166, 23);
            this.btnSearch.TabIndex = 106;
            this.btnSearch.Text = "Add from Search";
            this.btnSearch.UseVisualStyleBackColor = false;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnLoadByDate
            // 
            this.btnLoadByDate.BackColor = System.Drawing.Color.Navy;
            this.btnLoadByDate.ForeColor = System.Drawing.Color.White;
            this.btnLoadByDate.Location = new System.Drawing.Point(29, 295);
            this.btnLoadByDate.Name = "btnLoadByDate";
            this.btnLoadByDate.Size = new System.Drawing.Size(166, 23);
            this.btnLoadByDate.TabIndex = 107;
            this.btnLoadByDate.Text = "Add from Date";
            this.btnLoadByDate.UseVisualStyleBackColor = false;
            this.btnLoadByDate.Click += new System.EventHandler(this.btnLoadByDate_Click);
            this.btnLoadByDate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnLoadByDate_MouseDown);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Navy;
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(291, 269);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(175, 29);
            this.button1.TabIndex = 108;
            this.button1.Text = "Export to File";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // datePicker
            // 
            this.datePicker.CustomFormat = "M/d/yyyy";
            this.datePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.datePicker.Location = new System.Drawing.Point(29, 323);
            this.datePicker.Name = "datePicker";
            this.datePicker.Size = new System.Drawing.Size(166, 20);
            this.datePicker.TabIndex = 109;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Navy;
            this.label4.Location = new System.Drawing.Point(20, 3);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(191, 17);
            this.label4.TabIndex = 110;
            this.label4.Text = "Select Patients to export:";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(29, 361);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(522, 18);
            this.progressBar1.TabIndex = 111;
            this.progressBar1.Visible = false;
            // 
            // checkBox12
            // 
            this.checkBox12.AutoSize = true;
            this.checkBox12.Location = new System.Drawing.Point(249, 150);
            this.checkBox12.Name = "checkBox12";
            this.checkBox12.Size = new System.Drawing.Size(83, 17);
            this.checkBox12.TabIndex = 5;
            this.checkBox12.Text = "Routing Slip";
            this.checkBox12.UseVisualStyleBackColor = true;
            // 
            // checkBox13
            // 
            this.checkBox13.AutoSize = true;
            this.checkBox13.Location = new System.Drawing.Point(436, 150);
            this.checkBox13.Name = "checkBox13";
            this.checkBox13.Size = new System.Drawing.Size(89, 17);
            this.checkBox13.TabIndex = 112;
            this.checkBox13.Text = "Frame Orders";
            this.checkBox13.UseVisualStyleBackColor = true;
            // 
            // checkBox14
            // 
            this.checkBox14.AutoSize = true;
            this.checkBox14.Location = new System.Drawing.Point(249, 173);
            this.checkBox14.Name = "checkBox14";
            this.checkBox14.Size = new System.Drawing.Size(73, 17);
            this.checkBox14.TabIndex = 113;
            this.checkBox14.Text = "CL Orders";
            this.checkBox14.UseVisualStyleBackColor = true;
            // 
            // tabCntrl_PatExport
            // 
            this.tabCntrl_PatExport.Controls.Add(this.tabPatInfo);
            this.tabCntrl_PatExport.Controls.Add(this.tabCCD);
            this.tabCntrl_PatExport.Location = new System.Drawing.Point(12, 12);
            this.tabCntrl_PatExport.Name = "tabCntrl_PatExport";
            this.tabCntrl_PatExport.SelectedIndex = 0;
            this.tabCntrl_PatExport.Size = new System.Drawing.Size(658, 430);
            this.tabCntrl_PatExport.TabIndex = 114;
            this.tabCntrl_PatExport.Tag = "";
            this.tabCntrl_PatExport.SelectedIndexChanged += new System.EventHandler(this.tabCntrl_PatExport_SelectedIndexChanged);
            // 
            // tabPatInfo
            // 
            this.tabPatInfo.Location = new System.Drawing.Point(4, 22);
            this.tabPatInfo.Name = "tabPatInfo";
            this.tabPatInfo.Padding = new System.Windows.Forms.Padding(3);
            this.tabPatInfo.Size = new System.Drawing.Size(650, 404);
            this.tabPatInfo.TabIndex = 0;
            this.tabPatInfo.Text = "Patient Info.";
            this.tabPatInfo.UseVisualStyleBackColor = true;
            // 
            // tabCCD
            // 
            this.tabCCD.Controls.Add(this.chkBoxCCD_UseDtDataOnly);
            this.tabCCD.Controls.Add(this.chkBoxCCD_AllPats);
            this.tabCCD.Controls.Add(this.lblSchedInterval);
            this.tabCCD.Controls.Add(this.lblSchedExports);
            this.tabCCD.Controls.Add(this.lblSchedTime);
            this.tabCCD.Controls.Add(this.dataGridExportScheds);
            this.tabCCD.Controls.Add(this.btnCreateSched_CCD);
            this.tabCCD.Controls.Add(this.dateTime_CcdSchedTime);
            this.tabCCD.Controls.Add(this.btnScheduleManager);
            this.tabCCD.Controls.Add(this.btnCcdSchedDay);
            this.tabCCD.Controls.Add(this.btnCcdSchedInterval);
            this.tabCCD.Controls.Add(this.lvCcdOpts);
            this.tabCCD.Controls.Add(this.chkBoxCcd_DtEncOnly);
            this.tabCCD.Controls.Add(this.lblCcdEnd);
            this.tabCCD.Controls.Add(this.lblCcdStart);
            this.tabCCD.Controls.Add(this.dateTimeCcdEnd);
            this.tabCCD.Controls.Add(this.dateTimeCcdBegin);
            this.tabCCD.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tabCCD.Location = new System.Drawing.Point(4, 22);
            this.tabCCD.Name = "tabCCD";
            this.tabCCD.Padding = new System.Windows.Forms.Padding(3);
            this.tabCCD.Size = new System.Drawing.Size(650, 404);
            this.tabCCD.TabIndex = 1;
            this.tabCCD.Text = "CCD";
            this.tabCCD.UseVisualStyleBackColor = true;
            // 
            // chkBoxCCD_UseDtDataOnly
            // 
            this.chkBoxCCD_UseDtDataOnly.AutoSize = true;
            this.chkBoxCCD_UseDtDataOnly.Enabled = false;
            this.chkBoxCCD_UseDtDataOnly.Location = new System.Drawing.Point(308, 342);
            this.chkBoxCCD_UseDtDataOnly.Name = "chkBoxCCD_UseDtDataOnly";
            this.chkBoxCCD_UseDtDataOnly.Size = new System.Drawing.Size(254, 17);
            this.chkBoxCCD_UseDtDataOnly.TabIndex = 18;
            this.chkBoxCCD_UseDtDataOnly.Text = "Include ONLY data inside the Date/Time Range";
            this.chkBoxCCD_UseDtDataOnly.UseVisualStyleBackColor = true;
            // 
            // chkBoxCCD_AllPats
            // 
            this.chkBoxCCD_AllPats.AutoSize = true;
            this.chkBoxCCD_AllPats.Location = new System.Drawing.Point(9, 293);
            this.chkBoxCCD_AllPats.Name = "chkBoxCCD_AllPats";
            this.chkBoxCCD_AllPats.Size = new System.Drawing.Size(78, 17);
            this.chkBoxCCD_AllPats.TabIndex = 17;
            this.chkBoxCCD_AllPats.Text = "All Patients";
            this.chkBoxCCD_AllPats.UseVisualStyleBackColor = true;
            // 
            // chkBoxCcd_DtEncOnly
            // 
            this.chkBoxCcd_DtEncOnly.AutoSize = true;
            this.chkBoxCcd_DtEncOnly.Location = new System.Drawing.Point(95, 293);
            this.chkBoxCcd_DtEncOnly.Name = "chkBoxCcd_DtEncOnly";
            this.chkBoxCcd_DtEncOnly.Size = new System.Drawing.Size(341, 17);
            this.chkBoxCcd_DtEncOnly.TabIndex = 4;
            this.chkBoxCcd_DtEncOnly.Text = "Create CCDs for Encounters within the Selected Date/Time Range";
            this.chkBoxCcd_DtEncOnly.UseVisualStyleBackColor = true;
            this.chkBoxCcd_DtEncOnly.CheckedChanged += new System.EventHandler(this.chkBoxCcd_DtEncOnly_CheckedChanged);
            // 
            // lblCcdEnd
            // 
            this.lblCcdEnd.AutoSize = true;
            this.lblCcdEnd.Location = new System.Drawing.Point(261, 320);
            this.lblCcdEnd.Name = "lblCcdEnd";
            this.lblCcdEnd.Size = new System.Drawing.Size(41, 13);
            this.lblCcdEnd.TabIndex = 3;
            this.lblCcdEnd.Text = "-   End:";
            // 
            // lblCcdStart
            // 
            this.lblCcdStart.AutoSize = true;
            this.lblCcdStart.Location = new System.Drawing.Point(6, 320);
            this.lblCcdStart.Name = "lblCcdStart";
            this.lblCcdStart.Size = new System.Drawing.Size(84, 13);
            this.lblCcdStart.TabIndex = 2;
            this.lblCcdStart.Text = "Encounter Start:";
            // 
            // dateTimeCcdEnd
            // 
            this.dateTimeCcdEnd.CustomFormat = "MM/dd/yyyy hh:mm:ss tt";
            this.dateTimeCcdEnd.Enabled = false;
            this.dateTimeCcdEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeCcdEnd.Location = new System.Drawing.Point(308, 316);
            this.dateTimeCcdEnd.Name = "dateTimeCcdEnd";
            this.dateTimeCcdEnd.Size = new System.Drawing.Size(162, 20);
            this.dateTimeCcdEnd.TabIndex = 1;
            // 
            // dateTimeCcdBegin
            // 
            this.dateTimeCcdBegin.CustomFormat = "MM/dd/yyyy hh:mm:ss tt";
            this.dateTimeCcdBegin.Enabled = false;
            this.dateTimeCcdBegin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeCcdBegin.Location = new System.Drawing.Point(95, 316);
            this.dateTimeCcdBegin.Name = "dateTimeCcdBegin";
            this.dateTimeCcdBegin.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.dateTimeCcdBegin.Size = new System.Drawing.Size(160, 20);
            this.dateTimeCcdBegin.TabIndex = 0;
            // 
            // lvCcdOpts
            // 
            this.lvCcdOpts.CheckBoxes = true;
            this.lvCcdOpts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.CcdCategory});
            this.lvCcdOpts.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.lvCcdOpts.FullRowSelect = true;
            this.lvCcdOpts.GridLines = true;
            this.lvCcdOpts.Location = new System.Drawing.Point(253, 29);
            this.lvCcdOpts.Name = "lvCcdOpts";
            this.lvCcdOpts.Size = new System.Drawing.Size(231, 226);
            this.lvCcdOpts.TabIndex = 5;
            this.lvCcdOpts.UseCompatibleStateImageBehavior = false;
            this.lvCcdOpts.View = System.Windows.Forms.View.Details;
            // 
            // CcdCategory
            // 
            this.CcdCategory.Text = "Category";
            this.CcdCategory.Width = 250;
            // 
            // btnScheduleManager
            // 
            this.btnScheduleManager.Location = new System.Drawing.Point(3, 355);
            this.btnScheduleManager.Name = "btnScheduleManager";
            this.btnScheduleManager.Size = new System.Drawing.Size(156, 23);
            this.btnScheduleManager.TabIndex = 6;
            this.btnScheduleManager.Text = "View Schedule Manager";
            this.btnScheduleManager.UseVisualStyleBackColor = true;
            this.btnScheduleManager.Click += new System.EventHandler(this.btnScheduleManager_Click);
            // 
            // btnCcdSchedDay
            // 
            this.btnCcdSchedDay.Enabled = false;
            this.btnCcdSchedDay.Location = new System.Drawing.Point(144, 404);
            this.btnCcdSchedDay.Menu = this.MenuStrip_Day;
            this.btnCcdSchedDay.Name = "btnCcdSchedDay";
            this.btnCcdSchedDay.Size = new System.Drawing.Size(134, 23);
            this.btnCcdSchedDay.TabIndex = 10;
            this.btnCcdSchedDay.Text = "Select Day";
            this.btnCcdSchedDay.UseVisualStyleBackColor = true;
            // 
            // MenuStrip_Day
            // 
            this.MenuStrip_Day.Name = "MenuStrip_Day";
            this.MenuStrip_Day.Size = new System.Drawing.Size(61, 4);
            this.MenuStrip_Day.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.MenuItem_Click_Day);
            // 
            // btnCcdSchedInterval
            // 
            this.btnCcdSchedInterval.Location = new System.Drawing.Point(3, 404);
            this.btnCcdSchedInterval.Menu = this.MenuStrip_Interval;
            this.btnCcdSchedInterval.Name = "btnCcdSchedInterval";
            this.btnCcdSchedInterval.Size = new System.Drawing.Size(134, 23);
            this.btnCcdSchedInterval.TabIndex = 9;
            this.btnCcdSchedInterval.Text = "Select Interval";
            this.btnCcdSchedInterval.UseVisualStyleBackColor = true;
            // 
            // MenuStrip_Interval
            // 
            this.MenuStrip_Interval.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItem_Single_Day,
            this.MenuItem_Daily,
            this.MenuItem_Weekly,
            this.MenuItem_Monthly,
            this.MenuItem_Yearly});
            this.MenuStrip_Interval.Name = "MenuStrip_Interval";
            this.MenuStrip_Interval.Size = new System.Drawing.Size(130, 114);
            this.MenuStrip_Interval.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.MenuItem_Click_Interval);
            // 
            // MenuItem_Single_Day
            // 
            this.MenuItem_Single_Day.Name = "MenuItem_Single_Day";
            this.MenuItem_Single_Day.Size = new System.Drawing.Size(129, 22);
            this.MenuItem_Single_Day.Tag = DataExportTask.Interval.Single;
            this.MenuItem_Single_Day.Text = "Single Day";
            // 
            // MenuItem_Daily
            // 
            this.MenuItem_Daily.Name = "MenuItem_Daily";
            this.MenuItem_Daily.Size = new System.Drawing.Size(129, 22);
            this.MenuItem_Daily.Tag = DataExportTask.Interval.Daily;
            this.MenuItem_Daily.Text = "Daily";
            // 
            // MenuItem_Weekly
            // 
            this.MenuItem_Weekly.Name = "MenuItem_Weekly";
            this.MenuItem_Weekly.Size = new System.Drawing.Size(129, 22);
            this.MenuItem_Weekly.Tag = DataExportTask.Interval.Weekly;
            this.MenuItem_Weekly.Text = "Weekly";
            // 
            // MenuItem_Monthly
            // 
            this.MenuItem_Monthly.Name = "MenuItem_Monthly";
            this.MenuItem_Monthly.Size = new System.Drawing.Size(129, 22);
            this.MenuItem_Monthly.Tag = DataExportTask.Interval.Monthly;
            this.MenuItem_Monthly.Text = "Monthly";
            // 
            // MenuItem_Yearly
            // 
            this.MenuItem_Yearly.Name = "MenuItem_Yearly";
            this.MenuItem_Yearly.Size = new System.Drawing.Size(129, 22);
            this.MenuItem_Yearly.Tag = DataExportTask.Interval.Yearly;
            this.MenuItem_Yearly.Text = "Yearly";
            // 
            // dateTime_CcdSchedTime
            // 
            this.dateTime_CcdSchedTime.CustomFormat = "hh:mm:ss tt";
            this.dateTime_CcdSchedTime.Enabled = false;
            this.dateTime_CcdSchedTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTime_CcdSchedTime.Location = new System.Drawing.Point(340, 405);
            this.dateTime_CcdSchedTime.Name = "dateTime_CcdSchedTime";
            this.dateTime_CcdSchedTime.Size = new System.Drawing.Size(160, 20);
            this.dateTime_CcdSchedTime.TabIndex = 11;
            // 
            // btnCreateSched_CCD
            // 
            this.btnCreateSched_CCD.Location = new System.Drawing.Point(357, 431);
            this.btnCreateSched_CCD.Name = "btnCreateSched_CCD";
            this.btnCreateSched_CCD.Size = new System.Drawing.Size(113, 23);
            this.btnCreateSched_CCD.TabIndex = 12;
            this.btnCreateSched_CCD.Text = "Create Schedule";
            this.btnCreateSched_CCD.UseVisualStyleBackColor = true;
            this.btnCreateSched_CCD.Click += new System.EventHandler(this.btnCreateSched_CCD_Click);
            // 
            // dataGridExportScheds
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridExportScheds.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridExportScheds.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridExportScheds.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dtColStart,
            this.dtColEnd,
            this.dtColInterval,
            this.dtColDay,
            this.dtColSections,
            this.dtColPatients,
            this.dtColOutPutPath,
            this.dtColDelete});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridExportScheds.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridExportScheds.Location = new System.Drawing.Point(6, 469);
            this.dataGridExportScheds.Name = "dataGridExportScheds";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridExportScheds.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridExportScheds.RowHeadersVisible = false;
            this.dataGridExportScheds.Size = new System.Drawing.Size(648, 220);
            this.dataGridExportScheds.TabIndex = 13;
            this.dataGridExportScheds.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridExportScheds_CellContentClick);
            this.dataGridExportScheds.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridExportScheds_DataError);
            // 
            // dtColStart
            // 
            this.dtColStart.HeaderText = "Encounter Start";
            this.dtColStart.Name = "dtColStart";
            this.dtColStart.Width = 150;
            // 
            // dtColEnd
            // 
            this.dtColEnd.HeaderText = "Encounter End";
            this.dtColEnd.Name = "dtColEnd";
            this.dtColEnd.Width = 150;
            // 
            // dtColInterval
            // 
            this.dtColInterval.HeaderText = "Interval";
            this.dtColInterval.Name = "dtColInterval";
            // 
            // dtColDay
            // 
            this.dtColDay.HeaderText = "Scheduled";
            this.dtColDay.Name = "dtColDay";
            this.dtColDay.Width = 200;
            // 
            // dtColSections
            // 
            this.dtColSections.HeaderText = "Sections";
            this.dtColSections.Items.AddRange(new object[] {
            "Test3",
            "test2",
            "test1"});
            this.dtColSections.Name = "dtColSections";
            this.dtColSections.Width = 200;
            // 
            // dtColPatients
            // 
            this.dtColPatients.HeaderText = "Patients";
            this.dtColPatients.Name = "dtPatients";
            this.dtColPatients.Width = 150;
            // 
            // dtColOutPutPath
            // 
            this.dtColOutPutPath.HeaderText = "Output path";
            this.dtColOutPutPath.Name = "dtColOutPutPath";
            // 
            // dtColDelete
            // 
            this.dtColDelete.HeaderText = "";
            this.dtColDelete.Name = "dtColDelete";
            // 
            // lblSchedTime
            // 
            this.lblSchedTime.AutoSize = true;
            this.lblSchedTime.Location = new System.Drawing.Point(284, 409);
            this.lblSchedTime.Name = "lblSchedTime";
            this.lblSchedTime.Size = new System.Drawing.Size(56, 13);
            this.lblSchedTime.TabIndex = 14;
            this.lblSchedTime.Text = "Run Time:";
            // 
            // lblSchedExports
            // 
            this.lblSchedExports.AutoSize = true;
            this.lblSchedExports.Location = new System.Drawing.Point(6, 450);
            this.lblSchedExports.Name = "lblSchedExports";
            this.lblSchedExports.Size = new System.Drawing.Size(96, 13);
            this.lblSchedExports.TabIndex = 15;
            this.lblSchedExports.Text = "Scheduled Exports";
            // 
            // lblSchedInterval
            // 
            this.lblSchedInterval.AutoSize = true;
            this.lblSchedInterval.Location = new System.Drawing.Point(476, 320);
            this.lblSchedInterval.Name = "lblSchedInterval";
            this.lblSchedInterval.Size = new System.Drawing.Size(111, 13);
            this.lblSchedInterval.TabIndex = 16;
            this.lblSchedInterval.Text = "Interval Sched Range";
            this.lblSchedInterval.Visible = false;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Start";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.Width = 150;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "End";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.Width = 150;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "Interval";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.HeaderText = "Scheduled";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.Width = 200;
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.HeaderText = "Sections";
            this.dataGridViewComboBoxColumn1.Items.AddRange(new object[] {
            "Test3",
            "test2",
            "test1"});
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            this.dataGridViewComboBoxColumn1.Width = 200;
            // 
            // dataGridViewComboBoxColumn2
            // 
            this.dataGridViewComboBoxColumn2.HeaderText = "Account #s";
            this.dataGridViewComboBoxColumn2.Name = "dataGridViewComboBoxColumn2";
            this.dataGridViewComboBoxColumn2.Width = 150;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.HeaderText = "Output path";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            // 
            // dataGridViewButtonColumn1
            // 
            this.dataGridViewButtonColumn1.HeaderText = "";
            this.dataGridViewButtonColumn1.Name = "dataGridViewButtonColumn1";
            // 
            // patExport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(697, 442);
            this.Controls.Add(this.tabCntrl_PatExport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "patExport";
            this.Text = "Export Patients";
            this.Load += new System.EventHandler(this.patExport_Load);
            this.cmsPatients.ResumeLayout(false);
            this.tabCntrl_PatExport.ResumeLayout(false);
            this.tabCCD.ResumeLayout(false);
            this.tabCCD.PerformLayout();
            this.MenuStrip_Interval.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridExportScheds)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Runs once when the form loads: it fills the list box and sets the run-time picker to
        /// now. Begin is set to midnight today and end to 23:59:59 on the same day number in the
        /// previous month, clamped to that month's length (on 31 May the end becomes 30 April
        /// 23:59:59). Selecting the CCD tab later replaces both values.
        /// </summary>
        private void patExport_Load(object sender, EventArgs e)
        {
            UpdateList();

            dateTime_CcdSchedTime.Value = DateTime.Now;
            dateTimeCcdBegin.Value = new DateTime(DateTime.Now.Year,DateTime.Now.Month, DateTime.Now.Day,0,0,0);
            // In January the month is not decremented, so lastMonth stays 1 and the year is never
            // changed.
            int lastMonth = DateTime.Now.Month > 1 ? DateTime.Now.Month - 1 : DateTime.Now.Month;
            int day = DateTime.Now.Day;
            if (DateTime.DaysInMonth(DateTime.Now.Year, lastMonth) < day) day = DateTime.DaysInMonth(DateTime.Now.Year, lastMonth);
            dateTimeCcdEnd.Value = new DateTime(DateTime.Now.Year, lastMonth, day, 23, 59, 59);
        }
        /// <summary>
        /// Progress reports without a UserState are ignored, and negative percentages are shown as
        /// zero.
        /// </summary>
        public virtual void progChange(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState != null)
            {
                int nPercent = 0;
                if (e.ProgressPercentage > 0)
                {
                    nPercent = e.ProgressPercentage;
                }
                this.progressBar1.Value = nPercent;
            }
        }
        /// <summary>
        /// Undoes the wait state set in button1_Click; it relies on buttonText and prevCursor
        /// having been saved there first.
        /// </summary>
        public virtual void ReturnUIState()
        {
            this.button1.Text = this.buttonText;
            Cursor.Current = this.prevCursor;
            this.Enabled = true;
        }
        /// <summary>
        /// Rebuilds the list box from _patList in order and logs an audit RETRIEVE entry for each
        /// displayed name. Setting each item checked fires clbPatients_ItemCheck, which marks the
        /// patient active.
        /// </summary>
        public virtual void UpdateList()
        {
            this.clbPatients.Items.Clear();
            for (int i = 0; i < this._patList.Count; i++)
            {
                AuditLog_RecordAction.AddWrapper awrapPat = null;
                this.clbPatients.Items.Add(this._patList[i].getName(ref awrapPat));
                AuditLog_RecordAction.convertAndAdd2(awrapPat, NORMETOAdmin.DataActionType.RETRIEVE, "Displaying", "in list");
                this.clbPatients.SetItemChecked(i, true);
            }
        }

        /// <summary>
        /// Called on the UI thread after doWork returns, whether it succeeded or failed: it
        /// restores the UI and closes the dialog.
        /// </summary>
        public virtual void workCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.ReturnUIState();
            this.Close();
        }

        private void tabCntrl_PatExport_Deselect(object sender, TabControlCancelEventArgs e)
        {
            
        }

        private void tabCntrl_PatExport_SelectedIndexChanged(object sender, EventArgs e)
        {
            setTabControls(tabCntrl_PatExport.SelectedTab);
        }
        /// <summary>
        /// A WinForms control has one parent, so adding these controls to the selected tab moves
        /// them off the other tab. The patient tab takes both groups and restores the normal size.
        /// The CCD tab takes only the shared list and buttons and resets its date defaults.
        /// </summary>
        private void setTabControls(TabPage tab)
        {
           
                
            if(tab == tabPatInfo) {
                tab.Controls.AddRange(defControls().ToArray());
                tab.Controls.AddRange(multiUseControls().ToArray());

                tabCntrl_PatExport.Size = new Size(658, 430);
                tabCCD.Size = new Size(650, 404);
                this.Size = new Size(713, 481);
                // Shrinking back means the schedule manager must expand the form again next time.
                tabExpanded = false;
            }
            else if (tab == tabCCD)
            {
                tab.Controls.AddRange(multiUseControls().ToArray());
                // Re-enabled because the schedule manager button disables itself once it has
                // expanded the form.
                btnScheduleManager.Enabled = true;

                // Puts the encounter pickers back to full date and time and hides the interval
                // label, undoing any time-only format set by the interval menu.
                setEncounterDtFormatToTime(false, "");

                //Default CCD date/time to last month
                int lastMonth = DateTime.Now.Month > 1 ? DateTime.Now.Month - 1 : DateTime.Now.Month;
                // Begin goes to the same day number in the previous month at midnight, clamped to
                // that month's length. On 31 March, February has 28 or 29 days, so begin becomes
                // the last day of February at 00:00:00. End is today at 23:59:59.
                int day = Math.Min(DateTime.Now.Day, DateTime.DaysInMonth(DateTime.Now.Year, lastMonth));
                dateTimeCcdBegin.Value = new DateTime(DateTime.Now.Year, lastMonth, day, 0, 0, 0);
                dateTimeCcdEnd.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month , DateTime.Now.Day, 23, 59, 59);
            }

               
            
       
        }

        /// <summary>
        /// Controls used on both tabs: the patient list, the progress bar, the search and action
        /// buttons and the heading.
        /// </summary>
        private List<Control> multiUseControls()
        {
            List<Control> ctrls = new List<Control>();


            //Common Controls on both tabs
            ctrls.Add(this.clbPatients);
            ctrls.Add(this.progressBar1);


            //Buttons
            ctrls.Add(this.btnSearch);
            ctrls.Add(this.button1);

            ctrls.Add(this.label4);

            return ctrls;
        }
        /// <summary>
        /// Controls used only for patient-file transfer: the section checkboxes, "Check all", the
        /// date loader, the notes and the merge or duplicate radio buttons.
        /// </summary>
        private List<Control> defControls()
        {
            List<Control> ctrls = new List<Control>();

            //Patient Export Specific Controls
            ctrls.Add(this.checkBox14);
          

            ctrls.Add(this.label1);           
            ctrls.Add(this.checkBox13);
            ctrls.Add(this.checkBox1);
            ctrls.Add(this.checkBox12);
            ctrls.Add(this.checkBox4);
            ctrls.Add(this.checkBox5);
            ctrls.Add(this.checkBox6);
            ctrls.Add(this.checkBox2);
            ctrls.Add(this.checkBox11);
            ctrls.Add(this.checkBox7);
            ctrls.Add(this.btnLoadByDate);
            ctrls.Add(this.checkBox3);
            ctrls.Add(this.datePicker);          
            ctrls.Add(this.label2);
            ctrls.Add(this.radioButton2);
            ctrls.Add(this.checkBox8);
            ctrls.Add(this.checkBox9);
            ctrls.Add(this.label3);
            ctrls.Add(this.radioButton1);                     
            ctrls.Add(this.checkBox10);


            return ctrls;
        }


        /// <summary>
        /// The first click enlarges the tab and form to reveal the schedule grid and disables the
        /// button. Stored schedules are loaded only when the grid holds no more than its new-entry
        /// row, so repeated visits do not add duplicate rows.
        /// </summary>
        private void btnScheduleManager_Click(object sender, EventArgs e)
        {   
            if (!tabExpanded) {
                tabCntrl_PatExport.Size = new Size(658, 730);
                tabCCD.Size = new Size(650, 690);
                this.Size = new Size(713, 780);
                tabExpanded = true;
                btnScheduleManager.Enabled = false;
            }

            List<CCD_Schedule> ccdSchedsList = null;

            if (dataGridExportScheds.Rows.Count > 1 || (ccdSchedsList = CCD_ExportScheduler.getSchedsFromArgs()) == null) return;
            

            foreach (CCD_Schedule sched in ccdSchedsList) addRowExportScheds(sched);
        }

        /// <summary>
        /// Configures the schedule inputs from the chosen interval text. Single Day shows a full
        /// date on the run-time picker. Daily shows only a time and needs no day. Weekly, Monthly
        /// and Yearly fill the day menu, enable it and switch the encounter pickers to time only.
        /// </summary>
        private void MenuItem_Click_Interval(object sender, ToolStripItemClickedEventArgs e) {

            setEncounterDtFormatToTime(false,"");

            dateTime_CcdSchedTime.Enabled = true;
            btnCcdSchedDay.Enabled = false;
            // Clears the previous interval's day choices and resets the day caption, so a stale
            // day cannot carry over to a new interval.
            MenuStrip_Day.Items.Clear();
            btnCcdSchedInterval.Text = e.ClickedItem.Text;
            btnCcdSchedDay.Text = "Select Day";


           

            if (e.ClickedItem.Text=="Single Day") {
                dateTime_CcdSchedTime.CustomFormat = "MM/dd/yyyy hh:mm:ss tt";
            }
            else {
                dateTime_CcdSchedTime.CustomFormat = "hh:mm:ss tt";

                if (e.ClickedItem.Text != "Daily") {
                    string cb24H_lbl = "";

                    DataExportTask.Day[] intervalArrRef = null;
                    btnCcdSchedDay.Enabled = true;

                    if (e.ClickedItem.Text == "Weekly") {

                        intervalArrRef = new DataExportTask.Day[] { DataExportTask.Day.Monday, DataExportTask.Day.Tuesday, DataExportTask.Day.Wednesday, DataExportTask.Day.Thursday, DataExportTask.Day.Friday, DataExportTask.Day.Saturday, DataExportTask.Day.Sunday };
                        cb24H_lbl = "Past 7 Days";

                    }
                    else if (e.ClickedItem.Text == "Monthly") {
                        intervalArrRef = new DataExportTask.Day[] { DataExportTask.Day.Beginning_Of_Month, DataExportTask.Day.End_Of_Month };
                        cb24H_lbl = "Past Month";

                    }
                    else if (e.ClickedItem.Text == "Yearly") {
                        intervalArrRef = new DataExportTask.Day[] { DataExportTask.Day.Beginning_Of_Year, DataExportTask.Day.End_Of_Year };
                        cb24H_lbl = "Past Year";
                    }

                    // Each day item keeps its enum in Tag and shows its description.
                    // btnCreateSched_CCD_Click later maps the caption text back to the enum.
                    foreach (DataExportTask.Day curDay in intervalArrRef) {
                        ToolStripMenuItem itemTemp = new ToolStripMenuItem();
                        itemTemp.Text = itemTemp.Name = curDay.GetEnumDescription();
                        itemTemp.Tag = curDay;
                        MenuStrip_Day.Items.Add(itemTemp);
                    }

                    setEncounterDtFormatToTime(true, cb24H_lbl);
                }

            }

        }

        /// <summary>
        /// Switches both encounter pickers between time-only and full date-time display and shows
        /// or hides the range label to match. Only the display format changes; the stored values
        /// are untouched.
        /// </summary>
        private void setEncounterDtFormatToTime(bool setToTime, string lblTxt = "") {
            if(setToTime == true) {
           
                lblSchedInterval.Visible = true;
                lblSchedInterval.Text = lblTxt;
                dateTimeCcdBegin.CustomFormat = "hh:mm:ss tt";
                dateTimeCcdEnd.CustomFormat = "hh:mm:ss tt";
            } else {
                lblSchedInterval.Visible = false;
                dateTimeCcdBegin.CustomFormat = "MM/dd/yyyy hh:mm:ss tt";
                dateTimeCcdEnd.CustomFormat = "MM/dd/yyyy hh:mm:ss tt";
            }
        }

        /// <summary>
        /// Creates a scheduled CCD export from the current inputs. It needs an output folder, then
        /// registers the task with CCD_ExportScheduler and adds a row to the grid for it.
        /// </summary>
        private void btnCreateSched_CCD_Click(object sender, EventArgs e) {

            string outPutPath = getCCDFolderOutPutPath();

            if (outPutPath == "") {
                MessageBox.Show("You Must Choose an Output Folder");
                return;
            }


            CCD_Schedule sched = new CCD_Schedule();
            sched.data_startDate = dateTimeCcdBegin.Value;
            sched.data_endDate = dateTimeCcdEnd.Value;
            // Interval and day are parsed back from the menu button captions, so those captions
            // must stay equal to the enum descriptions.
            sched.interval = btnCcdSchedInterval.Text.GetValueFromDescription<DataExportTask.Interval>();
            sched.day = btnCcdSchedDay.Text.GetValueFromDescription<DataExportTask.Day>();
            sched.taskTime = dateTime_CcdSchedTime.Value;
            sched.sectionList = getSelectedCCDSections();
            sched.acctidList = _patList.Select(p => p.acctid).ToList();
            sched.useDtRange = chkBoxCcd_DtEncOnly.Checked;
            sched.useDtRangeDataOnly = chkBoxCCD_UseDtDataOnly.Checked;
            // As in the immediate export, an empty patient list means all patients.
            if (chkBoxCCD_AllPats.Checked || sched.acctidList.Count == 0) {
                sched.useAllPatients = true;
            }
            sched.outPutPath = outPutPath; 
            // The trigger id is the grid's row count at creation, new-entry row included: with
            // only that row present the id is "1". The delete button reads this id back to remove
            // the task.
            sched.triggerID = dataGridExportScheds.Rows.Count.ToString();
            CCD_ExportScheduler scheduler = new CCD_ExportScheduler();

            scheduler.createTask(sched);
            addRowExportScheds(sched);

            MessageBox.Show("Task Created");

        }

        /// <summary>
        /// Appends one grid row describing a schedule. x is taken before Rows.Add, and Rows.Add
        /// inserts above the new-entry row, so x is the added row's index: with Count 1, x is 0.
        /// Columns 3 to 7 then hold the day and time, sections, patients, output path and delete
        /// button.
        /// </summary>
        private void addRowExportScheds(CCD_Schedule sched) {

            int x = dataGridExportScheds.Rows.Count - 1;

            // Without a date range the first columns read "All Encounters". Intervals ordered
            // after Daily in the enum show only times, because their range repeats each period;
            // Single and Daily show full dates.
            if (!sched.useDtRange) this.dataGridExportScheds.Rows.Add("All Encounters", "",sched.interval.GetEnumDescription());
            else
                if (sched.interval > DataExportTask.Interval.Daily) this.dataGridExportScheds.Rows.Add("First Day: "+sched.data_startDate.ToShortTimeString(), "Last Day: " + sched.data_endDate.ToShortTimeString(), sched.interval.GetEnumDescription());
                else this.dataGridExportScheds.Rows.Add(sched.data_startDate, sched.data_endDate, sched.interval.GetEnumDescription());

            DataGridViewTextBoxCell cellStyle = ((DataGridViewTextBoxCell)dataGridExportScheds[3, x]);

            // With no day chosen, a Single schedule shows its full run date and time and a Daily
            // schedule shows only the time; otherwise the day description is prefixed.
            if (sched.day == DataExportTask.Day.None) {
                if (sched.interval == DataExportTask.Interval.Single)
                    cellStyle.Value = sched.taskTime;
                else
                    cellStyle.Value = sched.taskTime.ToShortTimeString();
            }
            else
                cellStyle.Value = sched.day.GetEnumDescription() + " - " + sched.taskTime.ToShortTimeString();

            DataGridViewComboBoxCell alertListComboBox = ((DataGridViewComboBoxCell)dataGridExportScheds[4, x]);
            List<string> sectionCBoxList = new List<string>();

            foreach (SectionType curSect in sched.sectionList) {
                sectionCBoxList.Add(curSect.GetEnumDescription());
            }

            alertListComboBox.DataSource = sectionCBoxList;
            // The cell's Value is a caption that is not in its DataSource; the grid's DataError
            // handler is what accepts that.
            alertListComboBox.Value = "Sections";

            List<string> alertListComBoxStrList = new List<string>();
            // Looks up each scheduled patient's name for the drop-down and records the lookup's
            // audit wrapper.
            foreach (int acctid in sched.acctidList) {

                string alertDescList;

                AuditLog_RecordAction.AddWrapper awrapPat = null;
                alertDescList = NORMETOAdmin.Admin.getPatientName(acctid, ref awrapPat);
                ValneVo.Add<AuditLog_RecordAction.AddWrapper>(ref this.alAddWrapListPatList, awrapPat);

                alertListComBoxStrList.Add(alertDescList);

            }

            DataGridViewComboBoxCell confirmPickList = ((DataGridViewComboBoxCell)dataGridExportScheds[5, x]);

            if(!sched.useAllPatients) {
                confirmPickList.DataSource = alertListComBoxStrList;
                confirmPickList.Value = "Patients";
            } else {
                confirmPickList.DataSource = new string[] { "Use All Patients in Range" };
                confirmPickList.Value = "Use All Patients in Range";
            }
                
                

            DataGridViewTextBoxCell outputPathCell = ((DataGridViewTextBoxCell)dataGridExportScheds[6, x]);
            outputPathCell.Value = sched.outPutPath;
            outputPathCell.ToolTipText = sched.outPutPath;

            DataGridViewButtonCell deleteButton = ((DataGridViewButtonCell)dataGridExportScheds[7, x]);
            // The trigger id is kept on the button cell so that the delete handler can find the
            // scheduled task again.
            deleteButton.Tag = sched.triggerID;
            deleteButton.Value = "Delete";
        }

        private void MenuItem_Click_Day(object sender, ToolStripItemClickedEventArgs e) {
            btnCcdSchedDay.Text = e.ClickedItem.Text;
        }

        /// <summary>
        /// Suppresses the grid's "value is not valid" error for combo cells by adding the offending
        /// value to the column's items. The match is on the exception's message text, so other
        /// errors still throw.
        /// </summary>
        private void dataGridExportScheds_DataError(object sender, DataGridViewDataErrorEventArgs e) {
            if(e.Exception.Message == "DataGridViewComboBoxCell value is not valid.") {
                object value = dataGridExportScheds.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            
                if(!((DataGridViewComboBoxColumn)dataGridExportScheds.Columns[e.ColumnIndex]).Items.Contains(value)) {
                  ((DataGridViewComboBoxColumn)dataGridExportScheds.Columns[e.ColumnIndex]).Items.Add(value);
                    e.ThrowException = false;
                }
            }

        }

        /// <summary>
        /// Handles the Delete button. The trigger id is read from the cell's Tag before the row is
        /// removed; then the scheduled task and its stored arguments are deleted.
        /// </summary>
        private void dataGridExportScheds_CellContentClick(object sender, DataGridViewCellEventArgs e) {
            var senderGrid = (DataGridView)sender;

            if ((senderGrid.Columns[e.ColumnIndex] is DataGridViewButtonColumn) &&
                         e.RowIndex >= 0) {

                string triggerID = dataGridExportScheds.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag.ToString() ;

                CCD_ExportScheduler.deleteTask(triggerID);
                dataGridExportScheds.Rows.RemoveAt(e.RowIndex);
                CCD_ExportScheduler.deleteArg(triggerID);

            }
        }

        /// <summary>
        /// The encounter pickers and the "data only" box are usable only while the date-range box
        /// is checked. Unchecking it also clears "data only", so that flag cannot remain set while
        /// its box is disabled.
        /// </summary>
        private void chkBoxCcd_DtEncOnly_CheckedChanged(object sender, EventArgs e) {
            dateTimeCcdBegin.Enabled = dateTimeCcdEnd.Enabled = chkBoxCCD_UseDtDataOnly.Enabled = chkBoxCcd_DtEncOnly.Checked;
            if (!chkBoxCcd_DtEncOnly.Checked) chkBoxCCD_UseDtDataOnly.Checked = false;
            
        }
        #endregion
    }
}
