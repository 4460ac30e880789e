/*
 * Runs a modal dialog with two flows: importing patients from an extracted .pat archive, and
 * exporting chosen patients either to a .pat file or, on the CCD tab, to per-section documents in
 * a chosen folder, now or on a saved schedule. Each constructor builds the controls, wires a
 * BackgroundWorker to doWork, progChange and workCompleted, and then calls ShowDialog itself, so
 * construction returns only after the dialog closes. _patList feeds the checked list clbPatients
 * in the same order, and item checks and import indices are read by that position. button1_Click
 * branches on _isExporting and the selected tab: .pat work runs in doWork and closes the form in
 * workCompleted, while CCD work goes to a task whose callback clears its progress control on the
 * UI thread. Each CCD schedule is created through the scheduler and shown as a grid row whose
 * delete button carries the schedule's trigger id.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

using VelteRix;
using normeto.libs;
using normeto.opti.utilities;

using DORSAREN;

using Callaren;

namespace Insight3
{
    public class patExport : System.Windows.Forms.Form
    {
        #region Fields (29) 

        /// <summary>
        /// Mode switch read by button1_Click, doWork and checkedAppt; true means export, false
        /// means import.
        /// </summary>
        public bool _isExporting;
        /// <summary>
        /// Audit wrappers from patient lookups, appended through ValneVo.Add by reference; it
        /// starts unassigned, so the first add receives a null list.
        /// </summary>
        public List<normeto.libs.AuditLog_RecordAction.AddWrapper> alAddWrapListPatList;
        /// <summary>
        /// Patients in the order clbPatients shows them; in import mode these hold only first and
        /// last names read from the file, in export mode full records from lookups.
        /// </summary>
        public System.Collections.Generic.List<normeto.libs.Patient> _patList;
        public int acctid;

        private System.Windows.Forms.Button btnLoadByDate;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button button1;
        /// <summary>
        /// Caption of button1 saved before it changes to "Please Wait...", so ReturnUIState can put
        /// it back.
        /// </summary>
        public string buttonText;
        /// <summary>
        /// Runs doWork off the UI thread, reports progress to progChange, and calls workCompleted,
        /// which closes the form.
        /// </summary>
        public System.ComponentModel.BackgroundWorker bw;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckBox checkBox10;
        private System.Windows.Forms.CheckBox checkBox11;
        private System.Windows.Forms.CheckBox checkBox12;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.CheckBox checkBox5;
        private System.Windows.Forms.CheckBox checkBox6;
        private System.Windows.Forms.CheckBox checkBox7;
        private System.Windows.Forms.CheckBox checkBox8;
        private System.Windows.Forms.CheckBox checkBox9;
        /// <summary>
        /// Row i always shows _patList[i], because UpdateList rebuilds the rows from the list in
        /// order.
        /// </summary>
        private System.Windows.Forms.CheckedListBox clbPatients;
        private System.Windows.Forms.ContextMenuStrip cmsPatients;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DateTimePicker datePicker;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;

        /// <summary>
        /// Used for patient lookups by date and for the full patient load.
        /// </summary>
        public NORMETOAdmin admin;
        /// <summary>
        /// Positions of the rows checked when an import starts; ImportPatientsFromFile gets them as
        /// indices into the file's patient list.
        /// </summary>
        public System.Collections.Generic.List<int> patIndices;
        /// <summary>
        /// Cursor in use before button1_Click shows the wait cursor; ReturnUIState restores it.
        /// </summary>
        public System.Windows.Forms.Cursor prevCursor;
        private System.Windows.Forms.ProgressBar progressBar1;

        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;

        private System.Windows.Forms.ToolStripMenuItem removePatient;
        /// <summary>
        /// Save dialog for the .pat export; doWork reads its FileName as the output path.
        /// </summary>
        public System.Windows.Forms.SaveFileDialog sfd;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox checkBox13;
        private System.Windows.Forms.CheckBox checkBox14;
        private System.Windows.Forms.CheckBox checkBox15;

        //============================
        #region Auto-generated Code
        //============================

        private TabControl tabCntrl_PatExport;
        private TabPage tabPatInfo;
        private TabPage tabCCD;
        private CheckBox chkBoxCcd_DtEncOnly;
        private Label lblCcdEnd;
        private Label lblCcdStart;
        private DateTimePicker dateTimeCcdEnd;
        private DateTimePicker dateTimeCcdBegin;
        private normeto.opti.NORMETOListView lvCcdOpts;
        private ColumnHeader chkCcdOpt;
        private ColumnHeader CcdCategory;
        private Button btnScheduleManager;
        private NORMETOMenuButton btnCcdSchedDay;
        private ContextMenuStrip MenuStrip_Day;
        private ToolStripMenuItem MenuItem_Single_Day;
        private ToolStripMenuItem MenuItem_Daily;
        private ToolStripMenuItem MenuItem_Weekly;
        private ToolStripMenuItem MenuItem_Monthly;
        private ToolStripMenuItem MenuItem_Yearly;
        private NORMETOMenuButton btnCcdSchedInterval;
        private ContextMenuStrip MenuStrip_Interval;

        #endregion
        private DateTimePicker dateTime_CcdSchedTime;
        private Button btnCreateSched_CCD;
        private DataGridView dataGridExportScheds;
        private DataGridViewTextBoxColumn dtColStart;
        private DataGridViewTextBoxColumn dtColEnd;
        private DataGridViewTextBoxColumn dtColInterval;
        private DataGridViewTextBoxColumn dtColDay;
        private DataGridViewComboBoxColumn dtColSections;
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
        private DataGridViewComboBoxColumn dtPatients;
        private ComboBox comboBoxEmp;
        private ComboBox cmbLocation;
        private CheckBox checkBox17;
        private CheckBox checkBox16;
        /// <summary>
        /// One imported patient's text split on "~~|": entry 0 holds the XML with First and Last,
        /// and each later entry starts with a three-letter section tag.
        /// </summary>
        public string[] vals;
        /// <summary>
        /// Location override for the import; null unless the assign-to-location box is ticked and a
        /// location is selected when the import starts.
        /// </summary>
        public int? _locid;
        public int? _empid;
        /// <summary>
        /// Progress control made for each CCD export and laid over the CCD tab; ccd_TaskComplete
        /// removes and disposes it.
        /// </summary>
        private LoadingProgressCtrl loadingProgressCtrl;
        /// <summary>
        /// True while the schedule manager has enlarged the window; btnScheduleManager_Click sets
        /// it and choosing the Patient Info tab clears it.
        /// </summary>
        bool tabExpanded = false;
        #endregion Fields

        #region Constructors (4) 

        //============================
        public patExport(normeto.libs.NORMETOAdmin _admin, bool isExporting)
        {
            // Import constructor: it checks the mode, closes the main page, extracts the chosen
            // file, lists its patients and shows the dialog before returning.
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            // This value is replaced by the argument a few lines down, so only isExporting decides
            // whether the constructor continues.
            this._isExporting = true;
            this.sfd = new SaveFileDialog();
            this.patIndices = new System.Collections.Generic.List<int>();
            this.buttonText = "";
            this._patList = new System.Collections.Generic.List<normeto.libs.Patient>();

            Logger.Write(LoggingLevel.Detailed, "Started Import Process");

            this.admin = _admin;
            this._isExporting = isExporting;

            if (this._isExporting)
            {
                MessageBox.Show("Trying to run export on import constructor!", "Dev Error");
                this.Close();
                TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
                return;
            }

            try
            {
                // If closeMP throws, the user is told to close the page and the form closes before
                // any file is chosen.
                this.admin.closeMP();
            }
            catch (Exception)
            {
                MessageBox.Show("Cannot import with the Pages Loaded ", "Close Current Page");
                Close();
                return;

            }



            // Let's first prompt them to select main file.
            string zipFile = this.ExtractImportFile();
            // Null means the user cancelled the open dialog; the form closes before
            // InitializeComponent, so none of its controls exist.
            if (zipFile == null)
            {
                this.Close();
                TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
                return;
            }
            

            // Everything below needs the controls built here, so it must come after the extraction
            // succeeds.
            this.InitializeComponent();


            // The tab control stays hidden during import, so the CCD tab cannot be reached, and
            // the shared controls are placed on the form itself.
            this.tabCntrl_PatExport.Visible = false;

            //---------------------------------
            this.Controls.AddRange(multiUseControls().ToArray());
            // After InitializeComponent most option boxes, the list and the buttons have no
            // parent, and these two lists place them on the form. Adding checkBox16, checkBox17
            // and the two combo boxes also moves them off tabPatInfo, since a control has only one
            // parent.
            this.Controls.AddRange(defControls().ToArray());
            //---------------------------------

            CrystalGUI.updateGUIcolors(this);

            // Checking "Check all" runs checkBox6_CheckedChanged, which checks and disables every
            // option box, so by default every visible section is imported.
            checkBox6.Checked = true;

            // Import only offers the patients found in the file, so the search and by-date
            // controls are hidden.
            btnSearch.Visible = false;
            clbPatients.Visible = true;

            btnLoadByDate.Visible = false;
            datePicker.Visible = false;

            // Same wiring as the export constructor; doWork picks the import branch because
            // _isExporting is false.
            this.bw = new System.ComponentModel.BackgroundWorker();
            this.bw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.doWork);
            this.bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.workCompleted);
            this.bw.WorkerReportsProgress = true;
            this.bw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.progChange);
            // The designer captions describe export, so the labels, title and action button are
            // reworded for import.
            this.label4.Text = "Select patients to import:";
            this.Text = "Import Patients";
            this.label2.Text = "Import Demographics as well as";
            this.button1.Text = "Import Patients";


            try
            {
                // Only patient 0 is read here, to learn which optional sections the file carries;
                // its tags decide which boxes are shown.
                string parse = normeto.libs.ExportManager.GetImportedPatientXml(0);
                this.vals = normeto.libs.ExportManager.Split(parse, "~~|");
                // the ~~ is for the legacy pat format, kept to stay backward compatible
                string xmlLast = CNIcomponent.getStrFromXML(this.vals[0], "Last");
                string xmlFirst = CNIcomponent.getStrFromXML(this.vals[0], "First");
                
                // These boxes start hidden and reappear only if a tag below or an ExportManager
                // check reports the data. Boxes not listed here keep the visibility set by the
                // designer.
                this.checkBox1.Visible = false;
                this.checkBox2.Visible = false;
                this.checkBox3.Visible = false;
                this.checkBox4.Visible = false;
                this.checkBox5.Visible = false;
                this.checkBox7.Visible = false;
                this.checkBox8.Visible = normeto.libs.ExportManager.ImportHasPatientFiles();
                this.checkBox9.Visible = normeto.libs.ExportManager.ImportHasPhotos();
                this.checkBox10.Visible = normeto.libs.ExportManager.ImportHasMedRecImages();
               this.checkBox11.Visible = normeto.libs.ExportManager.ImportHasInsCards();

                // Entry 0 is the demographic XML, so the scan starts at 1, and each later entry is
                // matched by its first three characters; for example an entry beginning "RXS"
                // shows checkBox4. An entry shorter than three characters makes Substring throw,
                // which reaches the catch below and reports "Invalid format."
                for (int i = 1; i < this.vals.Length; i++)
                {
                    string tempVal = vals[i].Substring(0, 3);

                    //lets see if we can go through and find the tag thats on the extra strings so we can enable the checkbox properly.
                    if (string.Equals(tempVal, "MED"))
                    {
                        checkBox1.Visible = true;
               
                    }
                    else if (string.Equals(tempVal, "PER"))
                    {
                        checkBox2.Visible = true;
                      
                    }
                    else if (string.Equals(tempVal, "COR"))
                    {
                        checkBox3.Visible = true;
                     
                    }
                    else if (string.Equals(tempVal, "RXS"))
                    {
                        checkBox4.Visible = true;
                     
                    }
                    else if (string.Equals(tempVal, "MCS"))
                    {
                        checkBox5.Visible = true;
                      
                    }
                    else if (string.Equals(tempVal, "ALT"))
                    {
                        checkBox7.Visible = true;
                 
                    }
                    else if (string.Equals(tempVal, "APP"))
                           checkBox15.Visible=true;
                }

                // The second pass reads every patient from 0 to count-1 and keeps only the names,
                // so the list position equals the file index that patIndices later passes to the
                // import.
                int count = normeto.libs.ExportManager.GetImportedPatientCount();
                for (int j = 0; j < count; j++)
                {
                    parse = normeto.libs.ExportManager.GetImportedPatientXml( j);
                    this.vals = normeto.libs.ExportManager.Split(parse, "~~|");
                    xmlLast = CNIcomponent.getStrFromXML(this.vals[0], "Last");
                    xmlFirst = CNIcomponent.getStrFromXML(this.vals[0], "First");
                    
                    normeto.libs.Patient p = new Patient();
                    p.patient_first_name = xmlFirst;
                    p.patient_last_name = xmlLast;
                    this._patList.Add(p);

                }

                // UpdateList checks every row, and ShowDialog blocks here until the form closes,
                // so the end log line is written only afterwards.
                this.UpdateList();
                this.ShowDialog();
            }
            catch (Exception e)
            {
                // Any failure while reading or parsing the file is logged, shown as a format
                // error, and closes the form.
                Logger.WriteError(e);
                MessageBox.Show("Invalid format.", "Invalid file format");
                this.Close();
            }
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        //============================
        // <summary>
        // Constructor for exporting patients
        // </summary>
        // <param name="_admin"></param>
        // <param name="_acctid"></param>
        public patExport(normeto.libs.NORMETOAdmin _admin, int _acctid)
        {
            // Export constructor: it saves any open main page, builds both tabs, fills the CCD
            // section list, wires the worker and shows the dialog before returning.
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            this._isExporting = true;
            this.sfd = new SaveFileDialog();
            // Only .pat files are offered; button1_Click supplies the default name and turns
            // AddExtension on.
            this.sfd.Filter = "Patient files (*.pat)|*.pat";
            this.patIndices = new System.Collections.Generic.List<int>();
            this.buttonText = "";
            this._patList = new System.Collections.Generic.List<normeto.libs.Patient>();

            Logger.Write(LoggingLevel.Detailed, "Started Export Process");

            this.admin = _admin;
            this.acctid = _acctid;


            // The open page is saved before the dialog starts reading patient records.
            if (mainPage_win.current != null)
            {
                mainPage_win.current.save();
            }
            this.InitializeComponent();


            CrystalGUI.updateGUIcolors(this);

            // The merge or duplicate choice only matters when importing, so it is hidden here.
            label3.Visible = false;
            radioButton1.Visible = false;
            radioButton2.Visible = false;

            checkBox6.Checked = true;


            // In export mode the shared controls sit on tabPatInfo, and setTabControls moves the
            // multi-use ones to the CCD tab when that tab is chosen.
            tabPatInfo.Controls.AddRange(defControls().ToArray());
            tabPatInfo.Controls.AddRange(multiUseControls().ToArray());
            // Fills the CCD section list once, with every section checked.
            fillLvCcdOpt();
            this.bw = new System.ComponentModel.BackgroundWorker();
            this.bw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.doWork);
            this.bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.workCompleted);
            this.bw.WorkerReportsProgress = true;
            this.bw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.progChange);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "this.ShowDialog();"));
            this.ShowDialog();
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }
        #endregion Constructors

        #region Methods (39) 

        //============================
        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        //============================
        private void assignPatient(object sender, EventArgs e)
        {
            // Callback from findPat: the sender carries the account id as a string, and any other
            // sender type is ignored. int.Parse throws on text that is not a number, and id 0 is
            // skipped.
            if (sender is string)
            {
                int acctid = int.Parse(((string)sender));

                if (acctid != 0)
                {
                    normeto.libs.AuditLog_RecordAction.AddWrapper addYP = null;
                    normeto.libs.Patient p = NORMETOAdmin.Admin.getPatient(acctid, out addYP);

                    if (p != null)
                    {
                        // Patients are matched by acctid; a patient already listed returns early,
                        // so neither the audit list nor _patList changes.
                        for (int i = 0; i < _patList.Count; i++)
                        {
                            if (_patList[i].acctid == p.acctid)
                            {
                                return;
                            }
                          
                        }
                        // The audit wrapper is kept only for a patient that is actually added.
                        ValneVo.Add(ref alAddWrapListPatList, addYP);
                        this._patList.Add(p);

                        this.UpdateList();
                    }
                }

            }
        }

        //============================
        private void btnLoadByDate_Click(object sender, EventArgs e)
        {
            // The nullable is built from the picker's value, so HasValue is true and the date
            // lookup always runs.
            DateTime? date = new DateTime?(datePicker.Value);

            if (date.HasValue)
            {
                // Each returned id is fetched and added unless a listed patient already has the
                // same acctid.
                List<int> patIdsByDate = admin.getPatientsByDate(date.Value);

                if (patIdsByDate.Count > 0)
                {

                    for (int i = 0; i < patIdsByDate.Count; i++)
                    {
                        normeto.libs.AuditLog_RecordAction.AddWrapper addYP = null;
                        normeto.libs.Patient p = NORMETOAdmin.Admin.getPatient(patIdsByDate[i], out addYP);

                        bool alreadyExist = false;
                        for (int j = 0; j < _patList.Count; j++)
                        {
                            if (_patList[j].acctid == p.acctid)
                            {
                                alreadyExist = true;
                                break;
                            }
                        }

                        if (!alreadyExist)
                        {
                            ValneVo.Add(ref alAddWrapListPatList, addYP);
                            this._patList.Add(p);

                        }
                    }

                    // The rows are rebuilt once after all additions; UpdateList checks every row
                    // again, including rows the user had unchecked.
                    this.UpdateList();

                }
                else
                {
                    MessageBox.Show("No patients were found for this date.", "Export", MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);
                }
            }
        }

        private void btnLoadByDate_MouseDown(object sender, MouseEventArgs e)
        {

            // Hidden shortcut: a right-button double click (Clicks == 2) confirmed with Yes loads
            // every patient; No or Cancel does nothing.
            if (e.Clicks == 2 && e.Button.Equals(MouseButtons.Right) &&
                DialogResult.Yes.Equals(MessageBox.Show("Load ALL Patients", "All Patients", MessageBoxButtons.YesNoCancel)))
            {

                normeto.libs.AuditLog_RecordAction.AddWrapper addYP = null;
                // A null date asks getPats for all patients rather than those of one day.
                normeto.libs.Patient[] pats = admin.getPats((DateTime?)null, out addYP);

                foreach (normeto.libs.Patient p in pats)
                {
                    bool alreadyExist = false;
                    for (int j = 0; j < _patList.Count; j++)
                    {
                        if (_patList[j].acctid == p.acctid)
                        {
                            alreadyExist = true;
                            break;
                        }
                    }

                    if (!alreadyExist)
                    {
                        _patList.Add(p);
                    }
                }

                this.UpdateList();
            }
        }

        //============================
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // findPat later calls assignPatient with the chosen account id as the sender.
            findPat.getPat(new System.EventHandler(this.assignPatient), true);
        }

        //============================
        private void button1_Click(object sender, EventArgs e)
        {
            // Cursor and caption are saved first so every exit can restore them through
            // ReturnUIState; the worker path restores them in workCompleted.
            this.prevCursor = Cursor.Current;
            buttonText = this.button1.Text;
            Cursor.Current = Cursors.WaitCursor;
            this.button1.Text = "Please Wait...";
            this.Enabled = false;


            try
            {
                if (_isExporting)
                {

                    // Export does different work per tab: a .pat file on Patient Info, CCD
                    // documents on the CCD tab.
                    if (tabCntrl_PatExport.SelectedTab == tabPatInfo)
                    {
                        // An empty list stops here, so no empty export file is written.
                        if (this._patList.Count == 0)
                        {
                            this.ReturnUIState();

                            // prevent saving an empty export file
                            MessageBox.Show("Please select one or more patients before you attempt an export.", "Export", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        else
                        {

                            this.sfd.AddExtension = true;
                            // The default name is RALNEDOR_Export_ followed by the month, day and year,
                            // joined by underscores, with a .pat extension.
                            this.sfd.FileName = "RALNEDOR_Export_" + DateTime.Now.ToString("MM_dd_yyyy") +
                                                ".pat";

                            // Cancelling the save dialog restores the UI and returns before the
                            // worker starts.
                            if (!this.sfd.ShowDialog().Equals(DialogResult.OK))
                            {
                                this.ReturnUIState();
                                return;
                            }

                            // The form stays disabled until workCompleted runs after doWork
                            // finishes.
                            this.Enabled = false;
                            this.progressBar1.Visible = true;
                            this.bw.RunWorkerAsync();
                        }
                    }
                    else if (tabCntrl_PatExport.SelectedTab == tabCCD)
                    {

                        // An empty string means the folder dialog was not confirmed, and nothing
                        // is exported.
                        string outPutFolder = getCCDFolderOutPutPath();
                        if (outPutFolder != "")
                        {
                            Enabled = false;
                           // ReturnUIState runs as soon as exportCcdsToFile returns; the loading
                           // control placed over the CCD tab stays until ccd_TaskComplete removes
                           // it.
                           this.exportCcdsToFile( outPutFolder);
                            ReturnUIState();

                        }
                        else
                        {
                           
                            ReturnUIState();
                            return;

                        }

                    }

                }
                else
                {

                    // Collects the positions of the checked rows; for example, with rows 0 and 2
                    // checked out of three, patIndices becomes {0, 2}.
                    for (int i = 0; i < this.clbPatients.Items.Count; i++)
                    {
                        if (this.clbPatients.GetItemChecked(i))
                        {
                            this.patIndices.Add(i);
                        }
                    }

                    this.progressBar1.Visible = true;
                    // The location and employee overrides are read here, on the UI thread, before
                    // doWork passes them on.
                    setLocID();
                    setEmployeeID();
                    this.bw.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
        }

        //============================
        private void checkBox6_CheckedChanged(object sender, EventArgs e)
        {
            // b is the inverse of "Check all"; while it is checked, the fourteen option boxes are
            // forced on and disabled.
            bool b = !this.checkBox6.Checked;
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
                this.checkBox15.Checked = true;
            }
            // Unchecking "Check all" only re-enables the boxes; each keeps its current checked
            // state.
            this.checkBox1.Enabled = b;
            this.checkBox2.Enabled = b;
            this.checkBox3.Enabled = b;
            this.checkBox4.Enabled = b;
            this.checkBox5.Enabled = b;
            this.checkBox7.Enabled = b;
            this.checkBox8.Enabled = b;
            this.checkBox9.Enabled = b;
            this.checkBox10.Enabled = b;
            this.checkBox11.Enabled = b;
            this.checkBox12.Enabled = b;
            this.checkBox13.Enabled = b;
            this.checkBox14.Enabled = b;
            this.checkBox15.Enabled = b;
        }

        //============================
        private void clbPatients_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            // ItemCheck fires before the state changes, so NewValue holds the state being applied;
            // the row index maps directly into _patList.
            int y = e.Index;
            _patList[y].active = e.NewValue.Equals(CheckState.Checked);
        }

        //============================
        public virtual void doWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread and reads the check box states directly; workCompleted
            // closes the form however this ends.
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            BackgroundWorker w = (BackgroundWorker)sender;

            // The flags are passed in the order checkBox1 to 5, then 7 to 15; checkBox6 is only
            // the master toggle and is not passed.
            if (this._isExporting)
            {
                try
                {

                    // The worker is passed along so the export can report progress to progChange;
                    // a false result and a thrown exception each show their own message.
                    if (!ExportManager.ExportPatientsToFile(_patList, this.sfd.FileName, this.checkBox1.Checked,
                                                           this.checkBox2.Checked, this.checkBox3.Checked,
                                                           this.checkBox4.Checked, this.checkBox5.Checked,
                                                           this.checkBox7.Checked, this.checkBox8.Checked,
                                                           this.checkBox9.Checked, this.checkBox10.Checked,
                                                           this.checkBox11.Checked, this.checkBox12.Checked,
                                                           this.checkBox13.Checked, this.checkBox14.Checked,
                                                           this.checkBox15.Checked, w))
                    {
                        MessageBox.Show("An error occured while exporting data.", "Export Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        MessageBox.Show("An export file was successfully created.", "Export Completed",
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred while writing file.\r\n" + sfd.FileName,
                                    "Error while writing");
                }
            }
            else
            {
                try
                {
                    // On import each section flag needs its box both visible and checked, so a
                    // section missing from the file is never requested even when "Check all"
                    // ticked it. radioButton1 checked means merge.
                    if (!ExportManager.ImportPatientsFromFile(this.patIndices, this.radioButton1.Checked,
                                                              this.checkBox1.Visible && this.checkBox1.Checked,
                                                              this.checkBox2.Visible && this.checkBox2.Checked,
                                                              this.checkBox3.Visible && this.checkBox3.Checked,
                                                              this.checkBox4.Visible && this.checkBox4.Checked,
                                                              this.checkBox5.Visible && this.checkBox5.Checked,
                                                              this.checkBox7.Visible && this.checkBox7.Checked,
                        // patient files
                                                              this.checkBox8.Visible && this.checkBox8.Checked,
                        // patient photos
                                                              this.checkBox9.Visible && this.checkBox9.Checked,
                        // additional med rec images
                                                              this.checkBox10.Visible && this.checkBox10.Checked,
                        // additional insurance cards
                                                              this.checkBox11.Visible && this.checkBox11.Checked,
                        // routing slips
                                                              this.checkBox12.Visible && this.checkBox12.Checked,
                        // lens orders
                                                              this.checkBox13.Visible && this.checkBox13.Checked,
                                                              this.checkBox14.Visible && this.checkBox14.Checked,
                                                              this.checkBox15.Visible,
                        _locid,
                        _empid,
                                                              w))
                    {
                        MessageBox.Show("An error occured while importing data.", "Import Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        MessageBox.Show("An import was completed successfully.", "Import Completed",
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the import is turned into a message, and workCompleted
                    // still closes the form.
                    MessageBox.Show("An exception occured while importing data.", "Import Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        //============================
        public void setLocID()
        {
            // _locid is set only when the assign-to-location box is ticked and the selection is a
            // NORMETOLocation; otherwise it is null.
            if (checkBox17.Checked && cmbLocation.SelectedItem is NORMETOLocation)
                _locid = ((NORMETOLocation)cmbLocation.SelectedItem).locid;
            else
                _locid = null;
        }

        //============================
        public void setEmployeeID()
        {

            // Same rule for the employee: the box must be ticked and the selection an Employee,
            // otherwise _empid is null.
            if (checkBox16.Checked && comboBoxEmp.SelectedItem is Employee)
                _empid = ((Employee)comboBoxEmp.SelectedItem).empid;
            else
                _empid = null;
        }

        //============================
        public virtual string ExtractImportFile()
        {
            // Reopens the open dialog until the user cancels, which returns null, or picks a file
            // that both validates as a zip and extracts; that file's path is returned. Each
            // failure shows a message and loops.
            bool badZip = false;
            OpenFileDialog ofd = null;
            do
            {
                ofd = new OpenFileDialog();
                ofd.Title = "Locate Patient File To Import";
                ofd.AddExtension = true;
                ofd.DefaultExt = "pat";
                ofd.Filter = "Patient files (*.pat)|*.pat";

                // Any result other than OK counts as a cancel.
                if (!DialogResult.OK.Equals(ofd.ShowDialog()))
                {
                    return null;
                }

                // The wait cursor covers validation and extraction and is restored on every branch
                // before the loop repeats.
                Cursor prevCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;

                // The format is checked before extraction so a non-zip file gets its own message.
                if (ExportManager.IsValidZipFile(ofd.FileName))
                {
                    badZip = false;
                    if (!ExportManager.ExtractExportFile(ofd.FileName))
                    {
                        badZip = true;
                        Cursor.Current = prevCursor;
                        MessageBox.Show("Error extracting export file: " + ofd.FileName, "Extract error");
                    }
                }
                else
                {
                    badZip = true;
                    Cursor.Current = prevCursor;
                    MessageBox.Show("Invalid format: " + ofd.FileName, "Invalid file");
                }
                Cursor.Current = prevCursor;
            } while (badZip);

            // Reached only after a successful extraction, because badZip is false.
            return ofd.FileName;
        }

        private void exportCcdsToFile( string outPutPath)
        {
            //*********************************
            loadingProgressCtrl = new LoadingProgressCtrl();
            // Docked to fill and brought to the front, the control covers the CCD tab while the
            // export runs.
            loadingProgressCtrl.Dock = DockStyle.Fill;
            tabCCD.Controls.Add(loadingProgressCtrl);
            loadingProgressCtrl.BringToFront();
            //*********************************
            List<normeto.libs.MU.DataExport.DataExport.SectionType> sections = getSelectedCCDSections();

            // The account ids come from the current patient list, in list order.
            List<int> acctidList = new System.Collections.Generic.List<int>();
            acctidList = _patList.Select(p => p.acctid).ToList();
            // Conflict when patients are listed and "All Patients" is ticked: Yes keeps the list,
            // No clears it so all patients are exported, Cancel stops the export.
            if (acctidList.Count > 0 && chkBoxCCD_AllPats.Checked)
            {
                DialogResult dlg = MessageBox.Show("Yes - To export the Selected Patients, \r\n No - To export All Patients \r\n Cancel - To cancel the Export", "Conflicting Options have been chosen. Choose one of the Following", MessageBoxButtons.YesNoCancel);
                if (dlg == DialogResult.No)
                    acctidList.Clear();
                if (dlg == DialogResult.Cancel)
                    return;

            }
            // With no listed patients, "All Patients" is switched on; for example, an empty list
            // with the box clear exports every patient.
            if (acctidList.Count == 0 && chkBoxCCD_AllPats.Checked == false)
                chkBoxCCD_AllPats.Checked = true;


            //************************************
            normeto.libs.MU.DataExport.DataExport_Task.TaskData procWrap
                = new normeto.libs.MU.DataExport.DataExport_Task.TaskData
                (
                dateTimeCcdBegin.Value,
                dateTimeCcdEnd.Value,
                acctidList,
                sections,
                outPutPath,
                new normeto.libs.MU.DataExport.DataExport_Task.TaskData.TaskComplete(this.ccd_TaskComplete)
                );
            // The task gets the all-patients, encounter-range and data-only flags as they stand on
            // the form at this moment.
            procWrap.AllPatients = this.chkBoxCCD_AllPats.Checked;
            procWrap.UseDtRange = this.chkBoxCcd_DtEncOnly.Checked;
            procWrap.UseDtDataOnly = chkBoxCCD_UseDtDataOnly.Checked;
            procWrap.ctrlList = new List<object>();
            // The progress control is handed to the task through ctrlList.
            procWrap.ctrlList.Add(loadingProgressCtrl);

            //***********************************
            normeto.libs.MU.DataExport.DataExport_Task p = new normeto.libs.MU.DataExport.DataExport_Task();
            // The TaskData carries ccd_TaskComplete as its completion callback.
            p.runTask(procWrap);


        }
        private void ccd_TaskComplete(normeto.libs.MU.DataExport.DataExport_Task.TaskData procWrap)
        {
            // A null TaskData throws at once, before any UI work.
            if (procWrap == null)
                throw new Exception();
            ///sending view item to control thread for executing
            UIHelper.UIThreadInvokeSync(this, () =>
              {
                  // The removal runs through UIThreadInvokeSync so the control is changed on the
                  // form's own thread.
                  tabCCD.Controls.Remove(loadingProgressCtrl);
                  BasicUtilities.Dispose(loadingProgressCtrl);

                  // Only fatal errors are shown; otherwise the export finishes without a message.
                  if (procWrap.errorTracker != null && procWrap.errorTracker.ContainsFatalError)
                      CustomMessageBox.ShowBox("Error", procWrap.errorTracker.ErrorMsg);

              }
              );

            return;
        }

        private List<normeto.libs.MU.DataExport.DataExport.SectionType> getSelectedCCDSections()
        {
            List<normeto.libs.MU.DataExport.DataExport.SectionType> sectionList
                 = new List<normeto.libs.MU.DataExport.DataExport.SectionType>();
            // Each checked row's Tag holds its SectionType, so the result follows the list's
            // order.
            foreach (ListViewItem item in lvCcdOpts.Items)
                if (item.Checked)
                    sectionList.Add((normeto.libs.MU.DataExport.DataExport.SectionType)item.Tag);
            return sectionList;
        }

        private void fillLvCcdOpt()
        {
            // One row per name in SectionType; index i is cast to the enum, so the tags are the
            // values 0 to count-1.
            ListViewItem[] lvArray
                 = new ListViewItem[Enum.GetNames(typeof(normeto.libs.MU.DataExport.DataExport.SectionType)).Length];
            for (int i = 0; i < lvArray.Length; i++)
            {
                // The row text is the enum value's description, not its name.
                ListViewItem lv = new ListViewItem(
                    MeldeVo.GetEnumDescription((normeto.libs.MU.DataExport.DataExport.SectionType)i));
                lv.Tag = ((normeto.libs.MU.DataExport.DataExport.SectionType)i);
                // Every section starts checked.
                lv.Checked = true;
                lvArray[i] = lv;
            }
            lvCcdOpts.Items.AddRange(lvArray);
        }

        private string getCCDFolderOutPutPath()
        {
            // Returns the chosen path on OK and an empty string on any other result, which callers
            // treat as cancelled.
            FolderBrowserDialog fb = new FolderBrowserDialog();
            fb.ShowNewFolderButton = true;
            DialogResult fbr = fb.ShowDialog(this);
            if (fbr == DialogResult.OK)
                return fb.SelectedPath;
            else
                return "";
        }

        //============================
        #region Auto-generated Code

        //============================
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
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
            this.checkBox15 = new System.Windows.Forms.CheckBox();
            this.tabCntrl_PatExport = new System.Windows.Forms.TabControl();
            this.tabPatInfo = new System.Windows.Forms.TabPage();
            this.checkBox17 = new System.Windows.Forms.CheckBox();
            this.checkBox16 = new System.Windows.Forms.CheckBox();
            this.comboBoxEmp = new System.Windows.Forms.ComboBox();
            this.cmbLocation = new System.Windows.Forms.ComboBox();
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
            this.dtPatients = new System.Windows.Forms.DataGridViewComboBoxColumn();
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
            this.tabPatInfo.SuspendLayout();
            this.tabCCD.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridExportScheds)).BeginInit();
            this.MenuStrip_Interval.SuspendLayout();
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
            this.label1.Text = "Note: If Medical Records do not match up, then the records will not be displayed p" +
                "roperly.";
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
            this.radioButton1.Location = new System.Drawing.Point(249, 239);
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
            this.radioButton2.Location = new System.Drawing.Point(249, 255);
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
            this.label3.Location = new System.Drawing.Point(235, 219);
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
            this.button1.Location = new System.Drawing.Point(291, 289);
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
            this.progressBar1.Location = new System.Drawing.Point(29, 415);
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
            // checkBox15
            // 
            this.checkBox15.AutoSize = true;
            this.checkBox15.Location = new System.Drawing.Point(249, 196);
            this.checkBox15.Name = "checkBox15";
            this.checkBox15.Size = new System.Drawing.Size(73, 17);
            this.checkBox15.TabIndex = 114;
            this.checkBox15.Text = "Appointments";
            this.checkBox15.UseVisualStyleBackColor = true;
            this.checkBox15.CheckedChanged += new System.EventHandler(this.checkedAppt);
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
            this.tabPatInfo.Controls.Add(this.checkBox17);
            this.tabPatInfo.Controls.Add(this.checkBox16);
            this.tabPatInfo.Controls.Add(this.comboBoxEmp);
            this.tabPatInfo.Controls.Add(this.cmbLocation);
            this.tabPatInfo.Location = new System.Drawing.Point(4, 22);
            this.tabPatInfo.Name = "tabPatInfo";
            this.tabPatInfo.Padding = new System.Windows.Forms.Padding(3);
            this.tabPatInfo.Size = new System.Drawing.Size(650, 404);
            this.tabPatInfo.TabIndex = 0;
            this.tabPatInfo.Text = "Patient Info.";
            this.tabPatInfo.UseVisualStyleBackColor = true;
            // 
            // checkBox17
            // 
            this.checkBox17.AutoSize = true;
            this.checkBox17.Location = new System.Drawing.Point(140, 379);
            this.checkBox17.Name = "checkBox17";
            this.checkBox17.Size = new System.Drawing.Size(164, 17);
            this.checkBox17.TabIndex = 521;
            this.checkBox17.Text = "Assign All Imports to Location";
            this.checkBox17.UseVisualStyleBackColor = true;
            this.checkBox17.Visible = false;
            this.checkBox17.CheckedChanged += new System.EventHandler(this.checkBox17_CheckedChanged);
            // 
            // checkBox16
            // 
            this.checkBox16.AutoSize = true;
            this.checkBox16.Location = new System.Drawing.Point(140, 356);
            this.checkBox16.Name = "checkBox16";
            this.checkBox16.Size = new System.Drawing.Size(169, 17);
            this.checkBox16.TabIndex = 520;
            this.checkBox16.Text = "Assign All Imports to Employee";
            this.checkBox16.UseVisualStyleBackColor = true;
            this.checkBox16.Visible = false;
            this.checkBox16.CheckedChanged += new System.EventHandler(this.checkBox16_CheckedChanged);
            // 
            // comboBoxEmp
            // 
            this.comboBoxEmp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEmp.Location = new System.Drawing.Point(320, 354);
            this.comboBoxEmp.Name = "comboBoxEmp";
            this.comboBoxEmp.Size = new System.Drawing.Size(178, 21);
            this.comboBoxEmp.TabIndex = 518;
            this.comboBoxEmp.Visible = false;
            // 
            // cmbLocation
            // 
            this.cmbLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLocation.Location = new System.Drawing.Point(320, 377);
            this.cmbLocation.Name = "cmbLocation";
            this.cmbLocation.Size = new System.Drawing.Size(178, 21);
            this.cmbLocation.TabIndex = 516;
            this.cmbLocation.Visible = false;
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
            // lblSchedExports
            // 
            this.lblSchedExports.AutoSize = true;
            this.lblSchedExports.Location = new System.Drawing.Point(6, 450);
            this.lblSchedExports.Name = "lblSchedExports";
            this.lblSchedExports.Size = new System.Drawing.Size(96, 13);
            this.lblSchedExports.TabIndex = 15;
            this.lblSchedExports.Text = "Scheduled Exports";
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
            // dataGridExportScheds
            // 
            this.dataGridExportScheds.AllowUserToAddRows = false;
            this.dataGridExportScheds.AllowUserToDeleteRows = false;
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
            this.dtPatients,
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
            // dtPatients
            // 
            this.dtPatients.HeaderText = "Patients";
            this.dtPatients.Name = "dtPatients";
            this.dtPatients.Width = 150;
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
            this.MenuItem_Single_Day.Tag = normeto.libs.MU.DataExport.DataExportTask.Interval.SingleDay;
            this.MenuItem_Single_Day.Text = "Single Day";
            // 
            // MenuItem_Daily
            // 
            this.MenuItem_Daily.Name = "MenuItem_Daily";
            this.MenuItem_Daily.Size = new System.Drawing.Size(129, 22);
            this.MenuItem_Daily.Tag = normeto.libs.MU.DataExport.DataExportTask.Interval.Daily;
            this.MenuItem_Daily.Text = "Daily";
            // 
            // MenuItem_Weekly
            // 
            this.MenuItem_Weekly.Name = "MenuItem_Weekly";
            this.MenuItem_Weekly.Size = new System.Drawing.Size(129, 22);
            this.MenuItem_Weekly.Tag = normeto.libs.MU.DataExport.DataExportTask.Interval.Weekly;
            this.MenuItem_Weekly.Text = "Weekly";
            // 
            // MenuItem_Monthly
            // 
            this.MenuItem_Monthly.Name = "MenuItem_Monthly";
            this.MenuItem_Monthly.Size = new System.Drawing.Size(129, 22);
            this.MenuItem_Monthly.Tag = normeto.libs.MU.DataExport.DataExportTask.Interval.Monthly;
            this.MenuItem_Monthly.Text = "Monthly";
            // 
            // MenuItem_Yearly
            // 
            this.MenuItem_Yearly.Name = "MenuItem_Yearly";
            this.MenuItem_Yearly.Size = new System.Drawing.Size(129, 22);
            this.MenuItem_Yearly.Tag = normeto.libs.MU.DataExport.DataExportTask.Interval.Yearly;
            this.MenuItem_Yearly.Text = "Yearly";
            // 
            // lvCcdOpts
            // 
            this.lvCcdOpts.CheckBoxes = true;
            this.lvCcdOpts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.CcdCategory});
            this.lvCcdOpts.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.lvCcdOpts.FullRowSelect = true;
            this.lvCcdOpts.GridLines = true;
            this.lvCcdOpts.HideSelection = false;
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
            // chkBoxCcd_DtEncOnly
            // 
            this.chkBoxCcd_DtEncOnly.AutoSize = true;
            this.chkBoxCcd_DtEncOnly.Location = new System.Drawing.Point(221, 261);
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
            this.tabPatInfo.ResumeLayout(false);
            this.tabPatInfo.PerformLayout();
            this.tabCCD.ResumeLayout(false);
            this.tabCCD.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridExportScheds)).EndInit();
            this.MenuStrip_Interval.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        //============================
        #endregion

        //============================
        private void patExport_Load(object sender, EventArgs e)
        {
            // Load runs when ShowDialog starts, after the constructor has filled _patList, so the
            // list is rebuilt here.
            UpdateList();
            this.dateTime_CcdSchedTime.Value = DateTime.Now;
            // The begin picker starts at midnight today.
            this.dateTimeCcdBegin.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
            // The end picker takes today's day number one month back; January keeps month 1, so
            // the end falls on today. If today is the 31st and last month had 30 days, the day
            // clamps to 30.
            int month = DateTime.Now.Month > 1 ? DateTime.Now.Month - 1 : DateTime.Now.Month;
            int day = DateTime.Now.Day;
            if (DateTime.DaysInMonth(DateTime.Now.Year, month) < day)
                day = DateTime.DaysInMonth(DateTime.Now.Year, month);

            // The end time is 23:59:59 on that day.
            this.dateTimeCcdEnd.Value = new DateTime(DateTime.Now.Year, month, day, 23, 59, 59);


        }

        //============================
        public virtual void progChange(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // Only reports that carry a UserState move the bar.
            if (e.UserState != null)
            {
                // A percentage outside Minimum..Maximum falls back to Minimum; with the default 0
                // to 100 range, a report of 150 shows 0.
                int prog = this.progressBar1.Minimum;
                if (e.ProgressPercentage >= this.progressBar1.Minimum
                    && e.ProgressPercentage <= this.progressBar1.Maximum)
                    prog = e.ProgressPercentage;
                this.progressBar1.Value = prog;
            }
        }

        //============================
        public virtual void ReturnUIState()
        {
            // Undoes the busy state set in button1_Click.
            this.button1.Text = this.buttonText;
            Cursor.Current = this.prevCursor;
            this.Enabled = true;
        }

        //============================
        public virtual void UpdateList()
        {
            // Rebuilds every row from _patList so row i always matches list entry i.
            this.clbPatients.Items.Clear();
            for (int i = 0; i < this._patList.Count; i++)
            {

                AuditLog_RecordAction.AddWrapper al = null;
                // Each name lookup returns an audit wrapper, recorded as a View action for showing
                // the name in the list.
                this.clbPatients.Items.Add(this._patList[i].getName(out al));
                AuditLog_RecordAction.convertAndAdd2(al, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                // Checking the row fires clbPatients_ItemCheck, which sets that patient's active
                // flag to true.
                this.clbPatients.SetItemChecked(i, true);
            }
        }

        //============================
        public virtual void workCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            // The form closes after every worker run, whether it succeeded or failed.
            this.ReturnUIState();
            this.Close();
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        //============================
        private void tabCntrl_PatExport_Deselect(object sender, TabControlCancelEventArgs e)
        {

        }

        //============================
        private void tabCntrl_PatExport_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Moves the shared controls and resets sizes and dates for whichever tab is now
            // selected.
            setTabControls(this.tabCntrl_PatExport.SelectedTab);
        }

        //============================
        private void checkedAppt(object sende, EventArgs e)
        {
            // On import, toggling Appointments shows the employee and location assignment boxes;
            // they stay visible even if it is unchecked again.
            if (!_isExporting)
            {
                checkBox16.Visible = true;
                checkBox17.Visible = true;
            }
        }

        //============================
        private void setTabControls(TabPage tab)
        {
            // Patient Info takes back every control and the window returns to normal size, closing
            // the schedule manager view.
            if (tab == this.tabPatInfo)
            {
                tab.Controls.AddRange(this.defControls().ToArray());
                tab.Controls.AddRange(this.multiUseControls().ToArray());
                // These sizes undo the enlargement made by btnScheduleManager_Click.
                this.tabCntrl_PatExport.Size = new Size(658, 430);
                this.tabCCD.Size = new Size(650, 404);
                this.Size = new Size(713, 481);
                this.tabExpanded = false;
            }
            else if (tab == this.tabCCD)
            {
                // Only the multi-use controls (patient list, progress bar, search, action button,
                // caption) move here, so both tabs share one patient selection.
                tab.Controls.AddRange(this.multiUseControls().ToArray());
                this.btnScheduleManager.Enabled = true;
                // Switches the encounter pickers back to full date and time and hides the interval
                // label.
                this.setEncounterDtFormatToTime(false, "");
                // On this tab the begin date moves one month back, with January kept as month 1
                // and the day clamped to that month's length, for example 31 becomes 30.
                int month = DateTime.Now.Month > 1 ? DateTime.Now.Month - 1 : DateTime.Now.Month;
                int day = DateTime.Now.Day;
                if (DateTime.DaysInMonth(DateTime.Now.Year, month) < day)
                    day = DateTime.DaysInMonth(DateTime.Now.Year, month);
                NORMETOAdmin.setDateTimePickerSafely(ref this.dateTimeCcdBegin, new DateTime(DateTime.Now.Year, month , day, 0, 0, 0));

                // The end date is today at 23:59:59.
                NORMETOAdmin.setDateTimePickerSafely(ref this.dateTimeCcdEnd, new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59));
            }
        }

        //============================
        private List<Control> multiUseControls()
        {
            // Controls used on both tabs; AddRange moves them to the new parent, since a control
            // has only one parent.
            List<Control> retVal = new List<Control>();
            retVal.Add(this.clbPatients);
            retVal.Add(this.progressBar1);
            retVal.Add(this.btnSearch);
            retVal.Add(this.button1);
            retVal.Add(this.label4);
            return retVal;
        }

        //============================
        private List<Control> defControls()
        {
            // Controls used only on Patient Info or by the import form.
            List<Control> retVal = new List<Control>();
            retVal.Add(this.checkBox14);
            retVal.Add(this.checkBox15);
            retVal.Add(this.label1);
            retVal.Add(this.checkBox13);
            retVal.Add(this.checkBox1);
            retVal.Add(this.checkBox12);
            retVal.Add(this.checkBox4);
            retVal.Add(this.checkBox5);
            retVal.Add(this.checkBox6);
            retVal.Add(this.checkBox2);
            retVal.Add(this.checkBox11);
            retVal.Add(this.checkBox7);
            retVal.Add(this.btnLoadByDate);
            retVal.Add(this.checkBox3);
            retVal.Add(this.datePicker);
            retVal.Add(this.label2);
            retVal.Add(this.radioButton2);
            retVal.Add(this.checkBox8);
            retVal.Add(this.checkBox9);
            retVal.Add(this.label3);
            retVal.Add(this.radioButton1);
            retVal.Add(this.checkBox10);
            retVal.Add(this.checkBox16);
            retVal.Add(this.checkBox17);
            retVal.Add(this.comboBoxEmp);
            retVal.Add(this.cmbLocation);
            return retVal;
        }

        private void btnScheduleManager_Click(object sender, EventArgs e)
        {
            // The first click enlarges the window so the grid lower on the CCD tab becomes
            // visible, then disables the button until the tab is chosen again.
            if (!this.tabExpanded)
            {
                this.tabCntrl_PatExport.Size = new Size(658, 730);
                this.tabCCD.Size = new Size(650, 690);
                this.Size = new Size(713, 780);
                this.tabExpanded = true;
                this.btnScheduleManager.Enabled = false;
            }
            List<normeto.libs.MU.DataExport.CCD_Schedule> sl = null;
            // Saved schedules are loaded only while the grid has at most one row, so later clicks
            // do not add them twice once more rows exist.
            if (this.dataGridExportScheds.Rows.Count <= 1)
                if ((sl = normeto.libs.MU.DataExport.CCD_ExportScheduler.getSchedsFromArgs()) != null)
                    foreach (normeto.libs.MU.DataExport.CCD_Schedule cs in sl)
                        addRowExportScheds(cs);

        }

        private void MenuItem_Click_Interval(object sender, ToolStripItemClickedEventArgs e)
        {
            // Each interval choice clears the day menu and disables the day button before deciding
            // what the interval needs.
            this.setEncounterDtFormatToTime(false);
            this.dateTime_CcdSchedTime.Enabled = true;
            btnCcdSchedDay.Enabled = false;
            MenuStrip_Day.Items.Clear();
            this.btnCcdSchedInterval.Text = e.ClickedItem.Text;
            this.btnCcdSchedDay.Text = "Select Day";
            // Single Day runs at a full date and time; every other interval runs at a time of day.
            if (e.ClickedItem.Text == "Single Day")
                this.dateTime_CcdSchedTime.CustomFormat = "MM/dd/yyyy hh:mm:ss tt";
            else
            {
                this.dateTime_CcdSchedTime.CustomFormat = "hh:mm:ss tt";
                // Daily needs no day; Weekly, Monthly and Yearly fill the day menu and switch the
                // encounter pickers to time only.
                if (e.ClickedItem.Text != "Daily")
                {
                    string txt = "";
                    normeto.libs.MU.DataExport.DataExportTask.Day[] dayArray = null;
                    btnCcdSchedDay.Enabled = true;
                    if (e.ClickedItem.Text == "Weekly")
                    {
                        dayArray = new normeto.libs.MU.DataExport.DataExportTask.Day[] { 
                            normeto.libs.MU.DataExport.DataExportTask.Day.Monday,
                            normeto.libs.MU.DataExport.DataExportTask.Day.Tuesday,
                            normeto.libs.MU.DataExport.DataExportTask.Day.Wednesday,
                            normeto.libs.MU.DataExport.DataExportTask.Day.Thursday,
                            normeto.libs.MU.DataExport.DataExportTask.Day.Friday,
                            normeto.libs.MU.DataExport.DataExportTask.Day.Saturday,
                            normeto.libs.MU.DataExport.DataExportTask.Day.Sunday};
                        txt = "Past 7 Days";
                    }
                    else if (e.ClickedItem.Text == "Monthly")
                    {
                        dayArray = new normeto.libs.MU.DataExport.DataExportTask.Day[] {
                            normeto.libs.MU.DataExport.DataExportTask.Day.MonthFirst,
                            normeto.libs.MU.DataExport.DataExportTask.Day.MonthLast};
                        txt = "Past Month";
                    }
                    else if (e.ClickedItem.Text == "Yearly")
                    {
                        dayArray = new normeto.libs.MU.DataExport.DataExportTask.Day[] {
                            normeto.libs.MU.DataExport.DataExportTask.Day.YearFirst,
                            normeto.libs.MU.DataExport.DataExportTask.Day.Yearlast};
                        txt = "Past Year";
                    }
                    // Each description becomes the item text, MenuItem_Click_Day copies it to the
                    // button, and btnCreateSched_CCD_Click converts the text back to a Day, so it
                    // must match the description.
                    foreach (normeto.libs.MU.DataExport.DataExportTask.Day d in dayArray)
                    {
                        ToolStripMenuItem tsmi = new ToolStripMenuItem();
                        tsmi.Text = tsmi.Name = MeldeVo.GetEnumDescription(d);
                        tsmi.Tag = d;
                        MenuStrip_Day.Items.Add(tsmi);
                    }
                    // Shows the range label ("Past 7 Days", "Past Month" or "Past Year") and
                    // leaves the encounter pickers time-only.
                    this.setEncounterDtFormatToTime(true, txt);
                }
            }
        }

        private void setEncounterDtFormatToTime(bool setToTime, string lblTxt = "")
        {
            // True switches the encounter pickers to time only and shows the range label; false
            // restores full date and time and hides the label.
            if (setToTime)
            {
                this.lblSchedInterval.Visible = true;
                this.lblSchedInterval.Text = lblTxt;
                
                this.dateTimeCcdBegin.CustomFormat = "hh:mm:ss tt";
                this.dateTimeCcdEnd.CustomFormat = "hh:mm:ss tt";
            }
            else
            {
                this.lblSchedInterval.Visible = false;
                this.dateTimeCcdBegin.CustomFormat = "MM/dd/yyyy hh:mm:ss tt";
                this.dateTimeCcdEnd.CustomFormat = "MM/dd/yyyy hh:mm:ss tt";
            }
        }

        private void btnCreateSched_CCD_Click(object sender, EventArgs e)
        {
            // A schedule needs an output folder; without one nothing is created.
            string outPutFolder = getCCDFolderOutPutPath();
            if (outPutFolder == "")
            {
                MessageBox.Show("You Must Choose an Output Folder");
                return;
            }
            // The schedule takes the encounter range, interval, day, run time, sections and
            // patients from the current form state.
            normeto.libs.MU.DataExport.CCD_Schedule ccdSched = new normeto.libs.MU.DataExport.CCD_Schedule();
            ccdSched.data_startDate = this.dateTimeCcdBegin.Value;
            ccdSched.data_endDate = this.dateTimeCcdEnd.Value;
            try
            {
                // The interval comes from the button caption; a caption that matches no
                // description throws, and the schedule is not created.
                ccdSched.interval = MeldeVo // enum converter, returns the enum value from its description
                .GetValueFromDescription<normeto.libs.MU.DataExport.DataExportTask.Interval>(btnCcdSchedInterval.Text);
            }
            catch (Exception)
            {
                CustomMessageBox.ShowBox("Warning", "Invalid Interval selected.", true);
                return;
            }
            try
            {
                ccdSched.day = MeldeVo
                .GetValueFromDescription<normeto.libs.MU.DataExport.DataExportTask.Day >(btnCcdSchedDay.Text);
            }
            catch (Exception)
            {
                CustomMessageBox.ShowBox("Warning", "Invalid Day selected.", true);
                return;
            }
            // The run time comes from the schedule time picker, which the interval menu enables.
            ccdSched.taskTime = dateTime_CcdSchedTime.Value;
            ccdSched.sectionList = getSelectedCCDSections();
            // The account ids come from the current patient list.
            ccdSched.acctidList = this._patList.Select(p => p.acctid).ToList();
            ccdSched.useDtRange = this.chkBoxCcd_DtEncOnly.Checked;
            ccdSched.useDtRangeDataOnly = this.chkBoxCCD_UseDtDataOnly.Checked;
            // All patients are used when the box is ticked or the list is empty.
            if (this.chkBoxCCD_AllPats.Checked || ccdSched.acctidList.Count <= 0)
                ccdSched.useAllPatients = true;
            ccdSched.outPutPath = outPutFolder;
            // The trigger id is the row count before this row is added; for example, with two rows
            // the new schedule gets "2". It is stored on the row's delete button and used to
            // remove the task.
            ccdSched.triggerID = dataGridExportScheds.Rows.Count.ToString();
             normeto.libs.MU.DataExport.CCD_ExportScheduler sched = new normeto.libs.MU.DataExport.CCD_ExportScheduler();
            // The task is created before the row appears, and the confirmation shows once both are
            // done.
            sched.createTask(ccdSched);
            addRowExportScheds(ccdSched);
            MessageBox.Show("Task Created");
        }

        private void addRowExportScheds(normeto.libs.MU.DataExport.CCD_Schedule sched)
        {
            // AllowUserToAddRows is false, so the count before Add is the new row's index.
            int rowIndex = dataGridExportScheds.Rows.Count;
            // Without an encounter range, the first column reads "All Encounters".
            if (!sched.useDtRange)
                dataGridExportScheds.Rows.Add(new object[]
                { "All Encounters", "", MeldeVo.GetEnumDescription(sched.interval) });
            else
            {
                // Interval values above 1 show only times of day; lower values show the full start
                // and end values.
                if ((int)sched.interval > 1)
                    dataGridExportScheds.Rows.Add(new object[]
                    { "First Day: " +sched.data_startDate.ToShortTimeString(), "Last Day: " +sched.data_endDate.ToShortTimeString(), MeldeVo.GetEnumDescription(sched.interval) });
                else
                    dataGridExportScheds.Rows.Add(new object[]
                    { sched.data_startDate , sched.data_endDate , MeldeVo.GetEnumDescription(sched.interval) });
            }
            // Column 3 is Scheduled: with Day.SelectDay, Single Day shows the full run value and
            // other intervals only the time; otherwise it shows the day description, a dash and
            // the time.
            DataGridViewTextBoxCell txt_day = dataGridExportScheds[3, rowIndex] as DataGridViewTextBoxCell;
            if (sched.day == normeto.libs.MU.DataExport.DataExportTask.Day.SelectDay)
                if (sched.interval == normeto.libs.MU.DataExport.DataExportTask.Interval.SingleDay)
                    txt_day.Value = sched.taskTime;
                else
                    txt_day.Value = sched.taskTime.ToShortTimeString();
            else
                txt_day.Value = MeldeVo.GetEnumDescription(sched.day) + " - " + sched.taskTime.ToShortTimeString();
            // Column 4 lists the section descriptions as that cell's own data source.
            DataGridViewComboBoxCell cbx_sections = dataGridExportScheds[4, rowIndex] as DataGridViewComboBoxCell;
            List<string> sections = new List<string>();
            foreach (normeto.libs.MU.DataExport.DataExport.SectionType s in sched.sectionList)
                sections.Add(MeldeVo.GetEnumDescription(s));
            cbx_sections.DataSource = sections;
            // "Sections" is not among the listed values, so the grid raises DataError, which
            // dataGridExportScheds_DataError handles.
            cbx_sections.Value = "Sections";
            // Names are looked up for every acctid, even when all patients are used, and each
            // lookup's audit wrapper is kept.
            List<string> ptNames = new List<string>();
            foreach (int acctid in sched.acctidList)
            {
                AuditLog_RecordAction.AddWrapper _ad = null;
                string name = NORMETOAdmin.Admin.getPatientName(acctid, out _ad);
                ValneVo.Add(ref alAddWrapListPatList, _ad);
                ptNames.Add(name);

            }
            // Column 5 lists patient names, or a single "Use All Patients in Range" entry when all
            // patients are used.
            DataGridViewComboBoxCell cbx_pats = dataGridExportScheds[5, rowIndex] as DataGridViewComboBoxCell;
            if (!sched.useAllPatients)
            {
                cbx_pats.DataSource = ptNames;
                cbx_pats.Value = "Patients";
            }
            else
            {
                cbx_pats.DataSource = new string[] { "Use All Patients in Range" };
                cbx_pats.Value = "Use All Patients in Range";
            }
            // Column 6 shows the output path, with the same text as its tooltip.
            DataGridViewTextBoxCell txt_op_cl = dataGridExportScheds[6, rowIndex] as DataGridViewTextBoxCell;
            txt_op_cl.Value = sched.outPutPath;
            txt_op_cl.ToolTipText = sched.outPutPath;
            // Column 7 is the delete button; its Tag holds the trigger id that
            // dataGridExportScheds_CellContentClick reads.
            DataGridViewButtonCell dgbutton = dataGridExportScheds[7, rowIndex] as DataGridViewButtonCell;
            dgbutton.Tag = sched.triggerID;
            dgbutton.Value = "Delete";
        }

        private void MenuItem_Click_Day(object sender, ToolStripItemClickedEventArgs e)
        {
            // The caption is what btnCreateSched_CCD_Click converts back to a Day.
            this.btnCcdSchedDay.Text = e.ClickedItem.Text;
        }

        private void dataGridExportScheds_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Handles the error raised when a combo cell holds a value outside its list, such as
            // the "Sections" and "Patients" placeholders set in addRowExportScheds.
            if (e.Exception.Message == "DataGridViewComboBoxCell value is not valid.")
            {
                object value = dataGridExportScheds.Rows[e.RowIndex].Cells
                [e.ColumnIndex].Value;
                if (!((DataGridViewComboBoxColumn)
                dataGridExportScheds.Columns[e.ColumnIndex])
                .Items.Contains(value))
                {
                    ((DataGridViewComboBoxColumn)
                    dataGridExportScheds.Columns[e.ColumnIndex])
                    .Items.Add(value);
                    // The exception is suppressed only when the value was just added to the
                    // column's Items.
                    e.ThrowException = false;
                }
            }
        }

        private void dataGridExportScheds_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dg = (DataGridView)sender;
            // Any button column counts, and RowIndex >= 0 skips clicks on the header.
            if (dg.Columns[e.ColumnIndex] is DataGridViewButtonColumn && e.RowIndex >= 0)
            {
                // The Tag set in addRowExportScheds identifies the scheduled task for this row.
                string triggerID = dataGridExportScheds.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag.ToString();
                normeto.libs.MU.DataExport.CCD_ExportScheduler.deleteTask(triggerID);
                dataGridExportScheds.Rows.RemoveAt(e.RowIndex);
                // The task, then the row, then the stored arguments are removed, so the schedule
                // cannot be loaded again by btnScheduleManager_Click.
                normeto.libs.MU.DataExport.CCD_ExportScheduler.deleteArg(triggerID);
            }
        }
        private void chkBoxCcd_DtEncOnly_CheckedChanged(object sender, EventArgs e)
        {
            // Both range pickers and the data-only box are enabled only while the encounter-range
            // box is checked.
            this.dateTimeCcdEnd.Enabled = this.dateTimeCcdBegin.Enabled = chkBoxCCD_UseDtDataOnly.Enabled =  chkBoxCcd_DtEncOnly.Checked;
            // Clearing the range also clears the data-only box, so it is never set without a
            // range.
            if (!chkBoxCcd_DtEncOnly.Checked)
                this.chkBoxCCD_UseDtDataOnly.Checked = false;
        }

        private void checkBox16_CheckedChanged(object sender, EventArgs e)
        {
            // The employee list follows the box's visibility but is filled only once.
            comboBoxEmp.Visible = checkBox16.Checked;
            // Only active employees who schedule appointments are offered.
            if (comboBoxEmp.Items.Count == 0)
            {
                Employee[] emps = NORMETOAdmin.Admin.getAllEmps();
                foreach (Employee emp in emps)
                    if (emp.schedAppts && emp.active)
                        comboBoxEmp.Items.Add(emp);
            }
            // The first entry is selected on every toggle, so setEmployeeID finds an Employee
            // whenever the list has one.
            if (comboBoxEmp.Items.Count > 0)
                comboBoxEmp.SelectedIndex = 0;
        }

        private void checkBox17_CheckedChanged(object sender, EventArgs e)
        {
            cmbLocation.Visible = checkBox17.Checked;
            // Locations are filled only once, the first time the box changes.
            if (cmbLocation.Items.Count == 0)
                NORMETOAdmin.Admin.setLocs(cmbLocation, false, false, 1, false);
        }
        #endregion Methods

        private DataGridViewComboBoxColumn dtColPatients;
    }
}
