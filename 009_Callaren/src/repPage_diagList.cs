/*
 * Shows a patient's diagnoses in a list window and lets the user change each one's status, end
 * date, diagnosis type, SNOMED code and ignore-SNOMED flag. The static show method keeps a single
 * shared instance. On the first call it builds the form on the UI thread; on later calls it resets
 * the form's members and reloads it. reload fetches the patient and medical components, then run
 * starts a background worker: bw_DoWork gathers diagnoses from the components and from an external
 * query, and bw_WorkCompleted fills the list and a cache of every row. Each edit is written either
 * into the owning component's XML or as a serialized problem record, depending on importType. The
 * row is then refreshed and the current active/all filter is applied again, and audit wrappers
 * gathered along the way are logged whenever rows are displayed or printed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using VelteRix;

namespace Callaren
{
    public partial class repPage_diagList : Form
    {
        /// <summary>
        /// Runs bw_DoWork and bw_WorkCompleted. run may swap in a fresh instance while an older
        /// load is still busy, so the completion handler compares its sender with this field to
        /// discard stale results.
        /// </summary>
        BackgroundWorker bw;
        ColumnHeader columnHeader1;
        ColumnHeader columnHeader2;
        ColumnHeader columnHeader3;
        ListView listView1;
        Label label1;
        Label lblPatName;
        Button btnPrint;
        Button btnPrintToFile;
        ColumnHeader columnHeader5;
        ComboBox comboStatus;
        Button btnChangeStatus;
        Button btnShowAll;
        ColumnHeader columnHeader6;
        ColumnHeader columnHeader7;
        ColumnHeader columnHeader8;
        ColumnHeader columnHeader4;
        ColumnHeader columnHeader9;
        ComboBox changeDiagTypeComboBox;
        Button changeDiagTypeButton;
        ColumnHeader snomedCodeCol;
        ColumnHeader snomedCodeDescCol;
        CodeUserCtrl snomedCodeUserCtrl;
        Button changedSnomedCodeBtn;
        NORMETOGroupBox codeGB;
        ColumnHeader ignoreSnomedCodeCol;
        NORMETOCheckBox ignoreSnomedCodeCB;
        /// <summary>
        /// End date for a status change; it is enabled only in Save mode when the chosen status
        /// maps to one of the end-date status codes.
        /// </summary>
        DateTimePicker endDTP;
        Label endDateLbl;

        private NORMETOAdmin admin;
        private int acctid;
        private Patient patient;
        /// <summary>
        /// Audit wrapper returned by getPatient; it is logged when the form displays, prints or
        /// prints to file.
        /// </summary>
        private AuditLog_RecordAction.AddWrapper alAddWrapPat;
        /// <summary>
        /// Rebuilt on the worker thread by bw_DoWork and read by bw_WorkCompleted, with component
        /// diagnoses first and external ones appended after them.
        /// </summary>
        private List<MedRecProblem> diags;
        /// <summary>
        /// Components loaded by reload; getMedComp searches them by start minute to find the
        /// component that owns a component-sourced diagnosis before writing edits into its XML.
        /// </summary>
        private MedComp[] medcomps;
        private AuditLog_RecordAction.AddWrapper alAddWrapMedComps;
        private bool medCompsHaveDiags;
        /// <summary>
        /// Audit data types merged from both diagnosis sources in bw_DoWork; copied into
        /// alAddWrapListView1 whenever the list holds rows.
        /// </summary>
        private AuditLog_RecordAction.AddWrapper alAddWrapDiags;
        private Field[] diagFields;
        /// <summary>
        /// Every row built by the last completed load, including those never added to the list;
        /// Show All refills the list from here.
        /// </summary>
        private List<ListViewItem> cache;

        /// <summary>
        /// Only the year, month and day are used, to bound the day-only query when showForDateOnly
        /// is set.
        /// </summary>
        private DateTime? recPage_date;

        /// <summary>
        /// Stored by setMembers and handed back unchanged through the out parameters of setMembers,
        /// reload and show.
        /// </summary>
        private string diagStatusXML;
        /// <summary>
        /// True only when the caller asked for it and recPage_date has a value.
        /// </summary>
        private bool showForDateOnly;
        /// <summary>
        /// When true, double-clicking a row stores its diagnosis in selDiag and closes the form.
        /// </summary>
        private bool selectOne;
        /// <summary>
        /// Both bounds stay null for the full history; reload sets them to the bounds of one day in
        /// day-only mode, and bw_DoWork passes them to the external diagnosis query.
        /// </summary>
        private DateTime? startDate;
        private DateTime? endDate;
        /// <summary>
        /// Set only by the double-click handler in selectOne mode; callers read it after the form
        /// closes.
        /// </summary>
        public MedRecProblem selDiag;
        /// <summary>
        /// Guards the shared instance. show also passes this object into the constructor as the
        /// form's lockObj, so run and the completion check use the same lock as show.
        /// </summary>
        private static readonly object diagListForm_lockObj = new object();
        /// <summary>
        /// The single live form; show creates it when null, and FormClosing clears it so the next
        /// show builds a new one.
        /// </summary>
        private static repPage_diagList diagListForm = null;

        /// <summary>
        /// Audit wrapper for the rows currently listed; it is null whenever the list is empty and
        /// is used when printing.
        /// </summary>
        private AuditLog_RecordAction.AddWrapper alAddWrapListView1;

        /// <summary>
        /// Lock around replacing and comparing bw; readonly, so it can be assigned only in the
        /// constructor.
        /// </summary>
        private readonly object lockObj;

        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_diagList));
            this.bw = new System.ComponentModel.BackgroundWorker();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.ignoreSnomedCodeCol = new System.Windows.Forms.ColumnHeader();
            this.snomedCodeCol = new System.Windows.Forms.ColumnHeader();
            this.snomedCodeDescCol = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.lblPatName = new System.Windows.Forms.Label();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnPrintToFile = new System.Windows.Forms.Button();
            this.comboStatus = new System.Windows.Forms.ComboBox();
            this.btnChangeStatus = new System.Windows.Forms.Button();
            this.btnShowAll = new System.Windows.Forms.Button();
            this.changeDiagTypeComboBox = new System.Windows.Forms.ComboBox();
            this.changeDiagTypeButton = new System.Windows.Forms.Button();
            this.snomedCodeUserCtrl = new Callaren.CodeUserCtrl();
            this.changedSnomedCodeBtn = new System.Windows.Forms.Button();
            this.codeGB = new normeto.libs.NORMETOGroupBox();
            this.ignoreSnomedCodeCB = new normeto.libs.NORMETOCheckBox();
            this.endDTP = new System.Windows.Forms.DateTimePicker();
            this.endDateLbl = new System.Windows.Forms.Label();
            this.codeGB.SuspendLayout();
            this.SuspendLayout();
            // 
            // bw
            // 
            this.bw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bw_DoWork);
            this.bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bw_WorkCompleted);
            // 
            // listView1
            // 
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader5,
            this.columnHeader8,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader4,
            this.columnHeader9,
            this.ignoreSnomedCodeCol,
            this.snomedCodeCol,
            this.snomedCodeDescCol});
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(12, 100);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(1020, 371);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Start";
            this.columnHeader3.Width = 101;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Code";
            this.columnHeader1.Width = 114;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Description";
            this.columnHeader2.Width = 257;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Status";
            this.columnHeader5.Width = 141;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "From";
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Type";
            this.columnHeader6.Width = 63;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "End";
            this.columnHeader7.Width = 103;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Diag Type";
            this.columnHeader4.Width = 92;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Source";
            this.columnHeader9.Width = 85;
            // 
            // ignoreSnomedCodeCol
            // 
            this.ignoreSnomedCodeCol.Text = "Ignore SNOMED Code";
            this.ignoreSnomedCodeCol.Width = 100;
            // 
            // snomedCodeCol
            // 
            this.snomedCodeCol.Text = "SNOMED Code";
            this.snomedCodeCol.Width = 200;
            // 
            // snomedCodeDescCol
            // 
            this.snomedCodeDescCol.Text = "SNOMED Description";
            this.snomedCodeDescCol.Width = 250;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(443, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(175, 24);
            this.label1.TabIndex = 1;
            this.label1.Text = "Diagnosis History";
            // 
            // lblPatName
            // 
            this.lblPatName.AutoSize = true;
            this.lblPatName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPatName.Location = new System.Drawing.Point(470, 61);
            this.lblPatName.Name = "lblPatName";
            this.lblPatName.Size = new System.Drawing.Size(121, 18);
            this.lblPatName.TabIndex = 2;
            this.lblPatName.Text = "<Patient Name>";
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(852, 42);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(88, 23);
            this.btnPrint.TabIndex = 3;
            this.btnPrint.Text = "Print";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnPrintToFile
            // 
            this.btnPrintToFile.Location = new System.Drawing.Point(944, 42);
            this.btnPrintToFile.Name = "btnPrintToFile";
            this.btnPrintToFile.Size = new System.Drawing.Size(88, 23);
            this.btnPrintToFile.TabIndex = 4;
            this.btnPrintToFile.Text = "Print To File";
            this.btnPrintToFile.UseVisualStyleBackColor = true;
            this.btnPrintToFile.Click += new System.EventHandler(this.btnPrintToFile_Click);
            // 
            // comboStatus
            // 
            this.comboStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboStatus.Enabled = false;
            this.comboStatus.FormattingEnabled = true;
            this.comboStatus.Location = new System.Drawing.Point(892, 490);
            this.comboStatus.Name = "comboStatus";
            this.comboStatus.Size = new System.Drawing.Size(140, 24);
            this.comboStatus.TabIndex = 5;
            this.comboStatus.SelectedIndexChanged += new System.EventHandler(this.comboStatus_SelectedIndexChanged);
            // 
            // btnChangeStatus
            // 
            this.btnChangeStatus.Location = new System.Drawing.Point(892, 558);
            this.btnChangeStatus.Name = "btnChangeStatus";
            this.btnChangeStatus.Size = new System.Drawing.Size(140, 32);
            this.btnChangeStatus.TabIndex = 6;
            this.btnChangeStatus.Text = "Change Status";
            this.btnChangeStatus.UseVisualStyleBackColor = true;
            this.btnChangeStatus.Click += new System.EventHandler(this.btnChangeStatus_Click);
            // 
            // btnShowAll
            // 
            this.btnShowAll.Location = new System.Drawing.Point(852, 71);
            this.btnShowAll.Name = "btnShowAll";
            this.btnShowAll.Size = new System.Drawing.Size(88, 23);
            this.btnShowAll.TabIndex = 7;
            this.btnShowAll.Text = "Show All";
            this.btnShowAll.UseVisualStyleBackColor = true;
            this.btnShowAll.Click += new System.EventHandler(this.btnShowAll_Click);
            // 
            // changeDiagTypeComboBox
            // 
            this.changeDiagTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.changeDiagTypeComboBox.Enabled = false;
            this.changeDiagTypeComboBox.FormattingEnabled = true;
            this.changeDiagTypeComboBox.Location = new System.Drawing.Point(718, 490);
            this.changeDiagTypeComboBox.Name = "changeDiagTypeComboBox";
            this.changeDiagTypeComboBox.Size = new System.Drawing.Size(140, 24);
            this.changeDiagTypeComboBox.TabIndex = 8;
            // 
            // changeDiagTypeButton
            // 
            this.changeDiagTypeButton.Location = new System.Drawing.Point(718, 520);
            this.changeDiagTypeButton.Name = "changeDiagTypeButton";
            this.changeDiagTypeButton.Size = new System.Drawing.Size(140, 32);
            this.changeDiagTypeButton.TabIndex = 9;
            this.changeDiagTypeButton.Text = "Change Type";
            this.changeDiagTypeButton.UseVisualStyleBackColor = true;
            this.changeDiagTypeButton.Click += new System.EventHandler(this.changeDiagTypeButton_Click);
            // 
            // snomedCodeUserCtrl
            // 
            this.snomedCodeUserCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.snomedCodeUserCtrl.Location = new System.Drawing.Point(6, 21);
            this.snomedCodeUserCtrl.MinimumSize = new System.Drawing.Size(536, 103);
            this.snomedCodeUserCtrl.Name = "snomedCodeUserCtrl";
            this.snomedCodeUserCtrl.Size = new System.Drawing.Size(536, 110);
            this.snomedCodeUserCtrl.TabIndex = 10;
            // 
            // changedSnomedCodeBtn
            // 
            this.changedSnomedCodeBtn.Location = new System.Drawing.Point(548, 21);
            this.changedSnomedCodeBtn.Name = "changedSnomedCodeBtn";
            this.changedSnomedCodeBtn.Size = new System.Drawing.Size(140, 43);
            this.changedSnomedCodeBtn.TabIndex = 11;
            this.changedSnomedCodeBtn.Text = "Change SNOMED Code";
            this.changedSnomedCodeBtn.UseVisualStyleBackColor = true;
            this.changedSnomedCodeBtn.Click += new System.EventHandler(this.changedSnomedCodeBtn_Click);
            // 
            // codeGB
            // 
            this.codeGB.Controls.Add(this.ignoreSnomedCodeCB);
            this.codeGB.Controls.Add(this.snomedCodeUserCtrl);
            this.codeGB.Controls.Add(this.changedSnomedCodeBtn);
            this.codeGB.Location = new System.Drawing.Point(12, 477);
            this.codeGB.Name = "codeGB";
            this.codeGB.Size = new System.Drawing.Size(694, 134);
            this.codeGB.TabIndex = 12;
            this.codeGB.TabStop = false;
            this.codeGB.Text = "Code";
            // 
            // ignoreSnomedCodeCB
            // 
            this.ignoreSnomedCodeCB.AutoSize = true;
            this.ignoreSnomedCodeCB.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ignoreSnomedCodeCB.Location = new System.Drawing.Point(554, 70);
            this.ignoreSnomedCodeCB.Name = "ignoreSnomedCodeCB";
            this.ignoreSnomedCodeCB.Size = new System.Drawing.Size(130, 18);
            this.ignoreSnomedCodeCB.TabIndex = 12;
            this.ignoreSnomedCodeCB.Text = "Ignore SNOMED Code";
            this.ignoreSnomedCodeCB.UseVisualStyleBackColor = true;
            this.ignoreSnomedCodeCB.CheckedChanged += new System.EventHandler(this.ignoreSnomedCodeCB_CheckedChanged);
            // 
            // endDTP
            // 
            this.endDTP.Checked = false;
            this.endDTP.CustomFormat = "MM/dd/yyyy";
            this.endDTP.Enabled = false;
            this.endDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.endDTP.Location = new System.Drawing.Point(912, 523);
            this.endDTP.Name = "endDTP";
            this.endDTP.ShowCheckBox = true;
            this.endDTP.Size = new System.Drawing.Size(120, 22);
            this.endDTP.TabIndex = 13;
            // 
            // endDateLbl
            // 
            this.endDateLbl.AutoSize = true;
            this.endDateLbl.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.endDateLbl.Location = new System.Drawing.Point(861, 528);
            this.endDateLbl.Name = "endDateLbl";
            this.endDateLbl.Size = new System.Drawing.Size(47, 12);
            this.endDateLbl.TabIndex = 14;
            this.endDateLbl.Text = "End Date:";
            // 
            // repPage_diagList
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(1044, 612);
            this.Controls.Add(this.endDateLbl);
            this.Controls.Add(this.endDTP);
            this.Controls.Add(this.codeGB);
            this.Controls.Add(this.changeDiagTypeButton);
            this.Controls.Add(this.changeDiagTypeComboBox);
            this.Controls.Add(this.btnShowAll);
            this.Controls.Add(this.btnChangeStatus);
            this.Controls.Add(this.comboStatus);
            this.Controls.Add(this.btnPrintToFile);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.lblPatName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listView1);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "repPage_diagList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Diagnosis History";
            this.codeGB.ResumeLayout(false);
            this.codeGB.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Returns the shared form, creating it or reusing it under the static lock. Every form
        /// access runs synchronously on the main page control's UI thread through
        /// UIThreadInvokeSync, so its results can be read right after each call. For example, a
        /// first call with show true constructs, shows and brings the form to front; a later call
        /// with show false reloads the data into the existing form and hides it.
        /// </summary>
        public static repPage_diagList show(NORMETOAdmin admin, int acctid, DateTime? _recPage_date, string _diagStatusXML,
            out string _outDiagStatusXML, bool showForDateOnly, bool selectOne, bool show)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            lock (repPage_diagList.diagListForm_lockObj)
            {
                // Out parameters must be assigned on every path, so it starts as null and is
                // overwritten below.
                _outDiagStatusXML = null;
                if (repPage_diagList.diagListForm == null)
                {
                    // C# forbids using an out parameter inside an anonymous method, so the
                    // delegate writes to this captured local, which is copied back afterwards.
                    var _outDiagStatusXML_temp = _outDiagStatusXML;
                    UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, delegate
                    {
                        repPage_diagList.diagListForm = new repPage_diagList(admin, acctid, _recPage_date, _diagStatusXML,
                            out _outDiagStatusXML_temp, showForDateOnly, selectOne, diagListForm_lockObj);
                    });
                    _outDiagStatusXML = _outDiagStatusXML_temp;
                    // Show is called only on the path that created the form; a reused form is made
                    // visible by the common block below.
                    if (show)
                    {
                        UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, delegate
                        {
                            repPage_diagList.diagListForm.Show();
                        });
                    }
                }
                else
                {
                    var _outDiagStatusXML_temp = _outDiagStatusXML;
                    UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, delegate
                    {
                        // setMembers must run before reload, because reload reads acctid, the date
                        // and showForDateOnly from the fields it sets.
                        repPage_diagList.diagListForm.setMembers(admin, acctid, _recPage_date, _diagStatusXML, out _outDiagStatusXML_temp,
                            showForDateOnly, selectOne);
                        repPage_diagList.diagListForm.reload(out _outDiagStatusXML_temp);
                    });
                    _outDiagStatusXML = _outDiagStatusXML_temp;
                }
                // Applies to both the new and the reused form, so the show flag decides visibility
                // on every call.
                if (show)
                {
                    UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, delegate
                    {
                        repPage_diagList.diagListForm.Visible = true;
                        repPage_diagList.diagListForm.BringToFront();
                    });
                }
                else
                {
                    UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, delegate
                    {
                        repPage_diagList.diagListForm.Visible = false;
                    });
                }
            }
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
            return repPage_diagList.diagListForm;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        #region Windows Form Designer generated code

        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Private, so show is the only way to get a form. InitializeComponent must precede reload,
        /// which writes to the label and combos and starts bw. setEventHandlers runs once here, so
        /// reloads do not attach handlers twice.
        /// </summary>
        private repPage_diagList(NORMETOAdmin admin, int acctid, DateTime? _recPage_date, string _diagStatusXML, out string _outDiagStatusXML,
            bool showForDateOnly, bool selectOne, object lockObj)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            // Falls back to a private lock when none is given; show always passes the static lock.
            if (lockObj != null) this.lockObj = lockObj;
            else this.lockObj = new object();
            InitializeComponent();
            setMembers(admin, acctid, _recPage_date, _diagStatusXML, out _outDiagStatusXML, showForDateOnly, selectOne);
            snomedCodeUserCtrl.TitleLblText = "SNOMED Code";
            setEventHandlers();
            reload(out _outDiagStatusXML);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        #endregion

        /// <summary>
        /// Copies the call parameters into fields without touching any control; the out value
        /// simply echoes the status XML passed in.
        /// </summary>
        private void setMembers(NORMETOAdmin admin, int acctid, DateTime? _recPage_date, string _diagStatusXML,
            out string _outDiagStatusXML, bool showForDateOnly, bool selectOne)
        {
            this.admin = admin;
            this.acctid = acctid;
            this.recPage_date = _recPage_date;
            this.diagStatusXML = _diagStatusXML;
            _outDiagStatusXML = diagStatusXML;
            // For example, asking for date-only mode with a null recPage_date yields false, so
            // reload queries the full history.
            this.showForDateOnly = showForDateOnly && this.recPage_date.HasValue;
            this.selectOne = selectOne;
        }

        /// <summary>
        /// Resets the date range, refetches the patient and components, refills both combos and
        /// starts the background load. The list is filled later by bw_WorkCompleted, not before
        /// this method returns.
        /// </summary>
        private void reload(out string _outDiagStatusXML)
        {
            startDate = null;
            endDate = null;
            this.patient = admin.getPatient(this.acctid, out alAddWrapPat);
            AuditLog_RecordAction.AddWrapper.set(this.alAddWrapPat, "Patient name", new List<NORMETOAdmin.SubDataType>()
            {
                NORMETOAdmin.SubDataType.Demographics
            });

            // Full-history mode calls the overload without a range; day-only mode passes the day
            // bounds and 0.
            if (!showForDateOnly) medcomps = admin.getMedComp(this.patient.acctid, out alAddWrapMedComps);
            else
            {
                // A record page time of 14:20 gives a range from 00:00:00 to 23:59:59 of that same
                // day.
                this.startDate = new DateTime(this.recPage_date.Value.Year, this.recPage_date.Value.Month,
                    this.recPage_date.Value.Day, 0, 0, 0);
                this.endDate = new DateTime(this.recPage_date.Value.Year, this.recPage_date.Value.Month,
                    this.recPage_date.Value.Day, 23, 59, 59);
                medcomps = admin.getMedComp(this.patient.acctid, this.startDate, this.endDate, 0, out alAddWrapMedComps);
            }
            // Read before run because bw_DoWork and every later save through updateMC use these
            // fields.
            this.diagFields = admin.readCurrentDiagFields();
            // Logs that the patient's name is shown, using the wrapper tagged with Demographics
            // just above.
            AuditLog_RecordAction.convertAndAdd2(alAddWrapPat, NORMETOAdmin.DataActionType.View, "Displaying", null);

            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            lblPatName.Text = patient.getName(false, true, out alAddWrap);
            // Centres the name horizontally; a form 1060 wide and a label 120 wide give Left =
            // 470.
            lblPatName.Left = (this.Width - lblPatName.Width) / 2;
            // Both combos are cleared before AddRange so repeated reloads do not duplicate items.
            changeDiagTypeComboBox.Items.Clear();
            changeDiagTypeComboBox.Items.AddRange(SelectableItem.diagType);
            comboStatus.Items.Clear();
            comboStatus.Items.AddRange(DiagCode.status);

            this.run();

            _outDiagStatusXML = diagStatusXML;
        }

        private void setEventHandlers()
        {
            this.FormClosing += new FormClosingEventHandler(this_FormClosing);
            this.listView1.DoubleClick += new EventHandler(this.listView_DoubleClick);
        }

        /// <summary>
        /// Clears the shared reference only when it points at this form, so the next show call
        /// builds a new window instead of reusing a closed one.
        /// </summary>
        private void this_FormClosing(object sender, FormClosingEventArgs e)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            lock (repPage_diagList.diagListForm_lockObj)
            {
                if (repPage_diagList.diagListForm != null && this == repPage_diagList.diagListForm)
                    repPage_diagList.diagListForm = null;
            }
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Acts only in selectOne mode and only on a first selected row whose Tag is a
        /// MedRecProblem; any other double-click is ignored.
        /// </summary>
        private void listView_DoubleClick(object sender, EventArgs e)
        {
            if (!selectOne || listView1.SelectedItems.Count < 1) return;
            ListViewItem lvi = listView1.SelectedItems[0];
            if (lvi.Tag == null) return;
            if (!(lvi.Tag is MedRecProblem)) return;
            this.selDiag = (MedRecProblem)lvi.Tag;
            this.Close();
        }

        /// <summary>
        /// RunWorkerAsync cannot start a BackgroundWorker that is still busy, so a busy worker is
        /// cancelled through NorroZo.CancelAsync and replaced with a new one wired to the same
        /// handlers. The old worker's completion then fails the sender check and is dropped.
        /// </summary>
        private void run()
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            lock (this.lockObj)
            {
                if (this.bw.IsBusy)
                {
                    NorroZo.CancelAsync(this.bw);
                    this.bw = new BackgroundWorker();
                    this.bw.DoWork += new DoWorkEventHandler(this.bw_DoWork);
                    this.bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bw_WorkCompleted);
                }
                this.bw.RunWorkerAsync();
            }
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Runs off the UI thread and touches no controls; it only fills diags and alAddWrapDiags
        /// for the completion handler.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            alAddWrapDiags = null;
            this.diags = new List<MedRecProblem>();
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            List<MedRecProblem> medCompProblems = MedComp.getMedRecDiags(this.diagFields, medcomps, out alAddWrap);
            // Merges this source's audit data types into alAddWrapDiags, which starts as null for
            // each load.
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrapDiags, alAddWrap);
            this.medCompsHaveDiags = ValneVo.NotNullOrEmpty(medCompProblems);

            // Uses the range set by reload, which is null in full-history mode.
            List<problemWrapper> externalDiags = admin.getMedRecDiagsExternal(this.patient.acctid, startDate, endDate, out alAddWrap);
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrapDiags, alAddWrap);

            this.diags.AddRange(medCompProblems);
            // Only the Problem of each wrapper is kept, appended after the component diagnoses, so
            // list rows follow that order.
            foreach (var p in externalDiags) this.diags.Add(p.Problem);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Builds the list rows from diags. A sender that is not the current bw belongs to a
        /// replaced load and is ignored, so an older load cannot overwrite newer rows.
        /// </summary>
        private void bw_WorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            // If sender is null or not a BackgroundWorker... exit
            if (sender == null || !(sender is BackgroundWorker))
            {
                TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end(1)"));
                return;
            }

            BackgroundWorker __bw = (BackgroundWorker)sender;
            lock (this.lockObj)
            {
                // For example, if run replaced worker A with B, A's completion arrives with sender
                // A, which is not bw, and returns here.
                if (__bw != bw)
                {
                    TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end(2)"));
                    return;
                }
            }

            try
            {
                this.alAddWrapListView1 = null;
                listView1.Items.Clear();
                cache = new List<ListViewItem>();
                for (int i = 0; i < diags.Count; i++)
                {
                    // Sized Columns.Count + 1, which is 13 for the 12 columns; slots 7 and 8 are
                    // not filled here.
                    string[] strs = new string[this.listView1.Columns.Count + 1];
                    strs[0] = NORMETOAdmin.displayDate(diags[i].startDate);
                    strs[1] = diags[i].code.Code;
                    strs[2] = diags[i].code.Text;
                    strs[3] = diags[i].status.Text;
                    strs[4] = diags[i].importType.ToString();
                    // diagnosisType is shown as its character value, and the type combo and
                    // changeDiagTypeButton_Click read this cell back as that character.
                    strs[5] = ((char)diags[i].diagnosisType).ToString();
                    strs[6] = NORMETOAdmin.displayDate(diags[i].endDate);
                    strs[9] = (diags[i].ignoreSnomedCode ? "Yes" : "No");
                    strs[10] = (diags[i].snomedCode != null &&
                        !string.IsNullOrEmpty(diags[i].snomedCode.CodeStr)) ? diags[i].snomedCode.CodeStr : string.Empty;
                    strs[11] = (diags[i].snomedCode != null && !string.IsNullOrEmpty(diags[i].snomedCode.Description)) ?
                        diags[i].snomedCode.Description : string.Empty;

                    // The diagnosis is kept in the Tag, and every handler casts it back to reach
                    // and save the record behind the row.
                    ListViewItem lvi = new ListViewItem(strs);
                    lvi.Tag = diags[i];
                    cache.Add(lvi);

                    // Every row goes into the cache, but only ongoing ones (blue) enter the list
                    // at first. Ended ones (green) appear only after Show All, which matches the
                    // button's initial text.
                    if (diags[i].isOnGoing())
                    {
                        lvi.ForeColor = System.Drawing.Color.Blue;
                        listView1.Items.Add(lvi);
                    }
                    else lvi.ForeColor = System.Drawing.Color.Green;
                }
                // Audits the display only when rows were actually listed.
                if (listView1.Items.Count > 0)
                {
                    this.alAddWrapListView1 = this.alAddWrapDiags;
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapListView1, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                }
            }
            catch (Exception) { }
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end(3)"));
        }

        private void btnPrintToFile_Click(object sender, EventArgs e)
        {
            // The file name prefix joins diag_hist_ with the patient's last and first names,
            // separated by an underscore.
            StringBuilder sbPrefix = new StringBuilder("diag_hist_").Append(patient.patient_last_name)
                .Append("_").Append(patient.patient_first_name);
            Utilities2.printToFile(listView1, sbPrefix.ToString(), alAddWrapPat, alAddWrapListView1);
        }

        /// <summary>
        /// Prints through the configured printer, or shows a preview when the Printer_Preview ini
        /// setting is true. It returns without printing when getPrinterSettings gives null, and
        /// both audit entries are written before anything is sent.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
                System.Drawing.Printing.PrinterSettings settings = admin.getPrinterSettings();
                if (settings == null) return;
                AuditLog_RecordAction.convertAndAdd2(this.alAddWrapPat, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                AuditLog_RecordAction.convertAndAdd2(this.alAddWrapListView1, NORMETOAdmin.DataActionType.Print, "Printing", "to page");

                pd.PrinterSettings = settings;
                System.Drawing.Printing.PageSettings defaultPageSettings = settings.DefaultPageSettings;
                // The Margins arguments are left, right, top and bottom, so this gives 20, 20, 50
                // and 0.
                defaultPageSettings.Margins = new System.Drawing.Printing.Margins(20, 20, 50, 0);
                pd.DefaultPageSettings = defaultPageSettings;
                CNIPrinter printer = new CNIPrinter(this, 0.9F);
                pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(printer.print_PrintPage2);
                if (IniSettings.GetIniValue<bool>(IniSettings.Settings.Printer_Preview, null, null))
                {
                    PrintPreviewDialog printPreviewDialog1 = new PrintPreviewDialog();
                    printPreviewDialog1.Document = pd;
                    printPreviewDialog1.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
                    printPreviewDialog1.ShowDialog();
                }
                else
                {
                    pd.Print();
                }

                return;
            }
            catch (System.Drawing.Printing.InvalidPrinterException) { normeto.opti.utilities.Utilities.showInvalidPrinterMessageBox(); }
            catch (System.Exception) { }
        }

        /// <summary>
        /// Selecting a row resets both edit buttons to their Change labels and disables the combos
        /// and date picker, which abandons any half-finished edit. It then loads the row's type,
        /// status, end date and SNOMED values into the editors. With no selection, all editors are
        /// disabled and cleared.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listView1.SelectedIndices.Count > 0 && listView1.SelectedIndices[0] > -1)
            {
                changeDiagTypeButton.Enabled = true;
                changeDiagTypeButton.Text = "Change Type";
                changeDiagTypeComboBox.Enabled = false;
                btnChangeStatus.Enabled = true;
                btnChangeStatus.Text = "Change Status";
                comboStatus.Enabled = false;
                endDTP.Enabled = false;
                snomedCodeUserCtrl.Enabled = true;
                changedSnomedCodeBtn.Enabled = true;
                ignoreSnomedCodeCB.Enabled = true;

                MedRecProblem diag = (MedRecProblem)listView1.SelectedItems[0].Tag;
                SelectableItem.setCode(changeDiagTypeComboBox, diag.diagnosisType.ToString());
                if (diag.status != null && !string.IsNullOrEmpty(diag.status.Text))
                {
                    // The handler is detached so that setting the index from code does not run
                    // comboStatus_SelectedIndexChanged.
                    comboStatus.SelectedIndexChanged -= comboStatus_SelectedIndexChanged;
                    comboStatus.SelectedIndex = comboStatus.FindString(diag.status.Text);
                    comboStatus.SelectedIndexChanged += comboStatus_SelectedIndexChanged;
                }
                if (diag.endDate.HasValue)
                {
                    // With an end date, the picker shows it checked; with none, the value is set
                    // to now while checked and then unchecked, leaving the box clear.
                    endDTP.Checked = true;
                    endDTP.Value = diag.endDate.Value;
                }
                else
                {
                    endDTP.Checked = true;
                    endDTP.Value = DateTime.Now;
                    endDTP.Checked = false;
                }

                snomedCodeUserCtrl.setCode(diag.snomedCode);
                // The handler is detached because ignoreSnomedCodeCB_CheckedChanged saves to
                // storage, and loading a row must not trigger a save.
                ignoreSnomedCodeCB.CheckedChanged -= ignoreSnomedCodeCB_CheckedChanged;
                ignoreSnomedCodeCB.Checked = diag.ignoreSnomedCode;
                ignoreSnomedCodeCB.CheckedChanged += ignoreSnomedCodeCB_CheckedChanged;

            }
            else
            {
                btnChangeStatus.Enabled = false;
                endDTP.Enabled = false;
                endDTP.Checked = true;
                endDTP.Value = DateTime.Now;
                endDTP.Checked = false;
                changeDiagTypeButton.Enabled = false;
                changeDiagTypeComboBox.Enabled = false;
                snomedCodeUserCtrl.Enabled = false;
                changedSnomedCodeBtn.Enabled = false;
                ignoreSnomedCodeCB.Enabled = false;

                snomedCodeUserCtrl.clear();
                ignoreSnomedCodeCB.CheckedChanged -= ignoreSnomedCodeCB_CheckedChanged;
                ignoreSnomedCodeCB.Checked = false;
                ignoreSnomedCodeCB.CheckedChanged += ignoreSnomedCodeCB_CheckedChanged;
            }
        }

        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            normeto.opti.utilities.Utilities.columnClick(sender, e);
        }

        /// <summary>
        /// Toggles between all cached rows and only rows whose status cell reads Active or Chronic,
        /// and the button text names the view it will switch to. A boxed true as sender comes from
        /// a save; it reapplies the current view without toggling.
        /// </summary>
        private void btnShowAll_Click(object sender, EventArgs e)
        {
            bool isErrTracked_ = false;
            // For example, when all rows are shown (text Show Active) and a save passes true, the
            // else branch refills from the cache and keeps the text. When active rows are shown,
            // the first branch removes rows that are no longer Active or Chronic.
            if (sender is bool) isErrTracked_ = (bool)sender;
            // BeginUpdate and EndUpdate batch the clear, add and remove calls into a single
            // repaint.
            listView1.BeginUpdate();

            if (btnShowAll.Text == "Show All")
            {
                if (!isErrTracked_)
                {
                    this.alAddWrapListView1 = null;
                    listView1.Items.Clear();
                    if (ValneVo.NotNullOrEmpty(cache)) listView1.Items.AddRange(cache.ToArray());
                    if (listView1.Items.Count > 0)
                        this.alAddWrapListView1 = this.alAddWrapDiags;
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapListView1, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                    btnShowAll.Text = "Show Active";
                }
                else
                {
                    // Iterates backwards so RemoveAt does not shift rows that have not been
                    // checked yet.
                    for (int i = listView1.Items.Count - 1; i >= 0; i--)
                    {
                        if (listView1.Items[i].SubItems[3].Text != "Active" && listView1.Items[i].SubItems[3].Text != "Chronic")
                            listView1.Items.RemoveAt(i);
                    }
                    if (listView1.Items.Count < 1) this.alAddWrapListView1 = null;
                }
            }
            else
            {
                if (!isErrTracked_)
                {
                    for (int i = listView1.Items.Count - 1; i >= 0; i--)
                    {
                        if (listView1.Items[i].SubItems[3].Text != "Active" && listView1.Items[i].SubItems[3].Text != "Chronic")
                            listView1.Items.RemoveAt(i);
                    }

                    if (listView1.Items.Count < 1) this.alAddWrapListView1 = null;
                    btnShowAll.Text = "Show All";
                }
                else
                {
                    this.alAddWrapListView1 = null;
                    listView1.Items.Clear();
                    if (ValneVo.NotNullOrEmpty(cache)) listView1.Items.AddRange(cache.ToArray());
                    if (listView1.Items.Count > 0)
                        this.alAddWrapListView1 = this.alAddWrapDiags;
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapListView1, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                    btnShowAll.Text = "Show Active";
                }
            }
            listView1.EndUpdate();
        }

        /// <summary>
        /// Same colour scheme as the initial load: blue for active, green otherwise.
        /// </summary>
        private void updateListItemColor(ListViewItem lvi, bool isActive)
        {
            if (isActive)
            {
                lvi.ForeColor = Color.Blue;
            }
            else lvi.ForeColor = Color.Green;
        }

        /// <summary>
        /// Finds the component whose start time matches the given date to the minute, with seconds
        /// dropped on both sides. For example, 10:15:42 matches a component starting at 10:15:05.
        /// Returns null when none matches. Every component must have a startDateTime, since its
        /// Value is read.
        /// </summary>
        private MedComp getMedComp(MedComp[] medcomps, DateTime date)
        {
            date = new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, 0);
            for (int i = 0; i < medcomps.Length; i++)
            {
                DateTime medDate = new DateTime(medcomps[i].startDateTime.Value.Year, medcomps[i].startDateTime.Value.Month,
                    medcomps[i].startDateTime.Value.Day, medcomps[i].startDateTime.Value.Hour,
                    medcomps[i].startDateTime.Value.Minute, 0);
                if (medDate.Equals(date)) return medcomps[i];
            }

            return null;
        }

        /// <summary>
        /// Only acts in Save mode. The combo's code is mapped through problemStatus, and if the
        /// result is one of the four listed status codes, the end-date picker is enabled and
        /// checked; otherwise it is disabled and unchecked. Outside Save mode the picker stays
        /// disabled.
        /// </summary>
        private void comboStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!btnChangeStatus.Text.Equals("Save"))
            {
                endDTP.Enabled = false;
            }
            else
            {
                string code = SelectableItem.getCode(comboStatus);
                string snomedStatusCode = SelectableItem.getCode(SelectableItem.problemStatus, code);
                bool status = !string.IsNullOrEmpty(snomedStatusCode) && (snomedStatusCode.Equals("73425007") || snomedStatusCode.Equals("415684004")
                    || snomedStatusCode.Equals("410516002") || snomedStatusCode.Equals("413322009"));
                endDTP.Enabled = endDTP.Checked = status;
            }
        }

        /// <summary>
        /// Two-step edit. The first click copies the row's status text into the combo, switches the
        /// button to Save and calls the combo handler directly to set up the picker. The second
        /// click validates, saves and refreshes the row.
        /// </summary>
        private void btnChangeStatus_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedIndices.Count < 1 || listView1.SelectedIndices[0] == -1) return;
            if (btnChangeStatus.Text == "Change Status")
            {
                comboStatus.Enabled = true;
                comboStatus.Text = listView1.SelectedItems[0].SubItems[3].Text;
                btnChangeStatus.Text = "Save";

                comboStatus_SelectedIndexChanged(null, null);
            }
            else
            {
                ListViewItem lvi = listView1.SelectedItems[0];
                MedRecProblem diag = (MedRecProblem)lvi.Tag;
                string status = comboStatus.Text;
                string code = SelectableItem.getCode(comboStatus);
                string snomedStatusCode = SelectableItem.getCode(SelectableItem.problemStatus, code);
                // Uses the same four status codes as comboStatus_SelectedIndexChanged, so the save
                // and the picker agree on which statuses need an end date.
                bool endDateRequired = !string.IsNullOrEmpty(snomedStatusCode) && (snomedStatusCode.Equals("73425007") || snomedStatusCode.Equals("415684004")
                    || snomedStatusCode.Equals("410516002") || snomedStatusCode.Equals("413322009"));
                DateTime? endDateTime = null;
                if (endDateRequired)
                {
                    endDTP.Checked = true;
                    // The end date is taken at midnight of the picked day.
                    endDateTime = new DateTime(endDTP.Value.Year, endDTP.Value.Month, endDTP.Value.Day, 0, 0, 0, 0);
                }

                NORMETOErrorTracker eTracker = new NORMETOErrorTracker();
                // Because the end date is at midnight, a diagnosis that started at 09:00 cannot
                // end on the same day: midnight is not after 09:00, so the change is rejected. The
                // earliest accepted end date is the next day.
                bool endDateBeforeStartDate = endDateTime != null && endDateTime <= diag.startDate;
                if (endDateBeforeStartDate)
                    eTracker.addStr("The diagnosis end date must be greater than the start date (" +
                        diag.startDate.ToString("MM/dd/yyyy") + ")", true);
                if (eTracker.ContainsFatalError)
                {
                    CustomMessageBox.ShowBox("Error", eTracker.ErrorMsg, true);
                    return;
                }

                // A component-sourced diagnosis stores its status and end date in the component
                // XML under keys made from its fid plus s and d. The whole component is saved, and
                // the in-memory diagnosis is updated only after the save succeeds.
                if (diag.importType.Equals(MedRecProblem.importDiagType.RALNEDORMedComp))
                {
                    MedComp medcomp = getMedComp(medcomps, diag.startDate);
                    medcomp.xml = CNIcomponent.updateXML(medcomp.xml, "" + diag.fid + "s", status);
                    // An empty value is written when no end date is required, clearing any
                    // previous end date.
                    medcomp.xml = CNIcomponent.updateXML(medcomp.xml, "" + diag.fid + "d", (endDateRequired ? endDateTime.ToString() : string.Empty));
                    if (!admin.updateMC(medcomp, this.diagFields))
                    {
                        CustomMessageBox.ShowBox("Error", "Failed to save changes", true);
                        return;
                    }
                    diag.lastModifiedDate = DateTime.Now;
                    diag.status = SelectableItem.problemStatus[SelectableObject.getIndexFromData(SelectableItem.problemStatus, status)];
                    diag.endDate = endDateTime;
                }
                else if (diag.importType.Equals(MedRecProblem.importDiagType.RALNEDOR))
                {
                    MedRecProblem oldDiag = VelteRix.BasicUtilities.clone<MedRecProblem>(diag, true, true, null);
                    // A record-sourced diagnosis is saved by serializing the whole updated problem
                    // to XML and writing it as the file for its fid.
                    diag.lastModifiedDate = DateTime.Now;
                    diag.status = SelectableItem.problemStatus[SelectableObject.getIndexFromData(SelectableItem.problemStatus, status)];
                    diag.endDate = endDateTime;
                    if (!admin.updateEhrFile(diag.fid, Wrapper.StrToByteArray(
                        NORMETOAdmin.XmlSerializeToString(diag)),
                        0, NORMETOAdmin.DataViewType.DiagnosisHistory, this.acctid))
                    {
                        CustomMessageBox.ShowBox("Error", "Failed to save changes", true);
                        return;
                    }
                }
                // After a save the editor leaves Save mode, and the row's status and end-date
                // cells are rewritten. Its colour follows isOnGoing, and the current view filter
                // is applied again.
                comboStatus.Enabled = false;
                btnChangeStatus.Text = "Change Status";
                listView1.SelectedItems[0].SubItems[3].Text = status;
                string endDateStr = string.Empty;
                if (diag.endDate.HasValue)
                    endDateStr = diag.endDate.Value.ToString("MM/dd/yyyy");
                listView1.SelectedItems[0].SubItems[6].Text = endDateStr;
                if (diag.isOnGoing()) listView1.SelectedItems[0].ForeColor = Color.Blue;
                else listView1.SelectedItems[0].ForeColor = Color.Green;
                btnShowAll_Click(true, null);
            }
        }

        /// <summary>
        /// Two-step edit like btnChangeStatus_Click. The first click loads the row's type character
        /// into the combo, and the second saves it. Component diagnoses store the type code in
        /// their XML under the fid plus DiagType; record diagnoses reserialize the whole problem.
        /// </summary>
        private void changeDiagTypeButton_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedIndices.Count < 1 || listView1.SelectedIndices[0] == -1) return;
            if (changeDiagTypeButton.Text == "Change Type")
            {
                changeDiagTypeComboBox.Enabled = true;
                changeDiagTypeComboBox.Text = listView1.SelectedItems[0].SubItems[5].Text;
                changeDiagTypeButton.Text = "Save";
            }
            else
            {
                ListViewItem lvi = listView1.SelectedItems[0];
                string diagType = changeDiagTypeComboBox.Text;
                MedRecProblem diag = (MedRecProblem)listView1.SelectedItems[0].Tag;
                changeDiagTypeComboBox.Enabled = false;
                changeDiagTypeButton.Text = "Change Type";
                // Looks up the code for the shown combo text in SelectableItem.diagType;
                // Convert.ToChar below needs this code to be exactly one character.
                string diagTypeCode = SelectableItem.getCode(SelectableItem.diagType, changeDiagTypeComboBox.Text);
                if (diag.importType.Equals(MedRecProblem.importDiagType.RALNEDORMedComp))
                {
                    MedComp medcomp = getMedComp(medcomps, diag.startDate);
                    medcomp.xml = CNIcomponent.updateXML(medcomp.xml, "" + diag.fid + "DiagType", diagTypeCode);
                    if (!admin.updateMC(medcomp, this.diagFields))
                    {
                        MessageBox.Show("Could not save status");
                        return;
                    }
                    diag.diagnosisType = System.Convert.ToChar(diagTypeCode);
                }
                else if (diag.importType.Equals(MedRecProblem.importDiagType.RALNEDOR))
                {
                    MedRecProblem problem = (MedRecProblem)lvi.Tag;
                    problem.lastModifiedDate = DateTime.Now;
                    problem.diagnosisType = System.Convert.ToChar(diagTypeCode);
                    admin.updateEhrFile(problem.fid, Wrapper.StrToByteArray(
                        NORMETOAdmin.XmlSerializeToString(problem)),
                        0, NORMETOAdmin.DataViewType.DiagnosisHistory, this.acctid);
                }
                listView1.SelectedItems[0].SubItems[5].Text = SelectableItem.getCode(changeDiagTypeComboBox);
            }
        }

        /// <summary>
        /// Saves the SNOMED code from the code control for the selected diagnosis. Component
        /// diagnoses write or, for a null code, remove the fid-keyed code and description entries
        /// in their XML. Record diagnoses reserialize the whole problem. The row cells and filter
        /// are refreshed, and an HL7 patient update is sent only when the save reported success.
        /// </summary>
        private void changedSnomedCodeBtn_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedIndices.Count < 1 || listView1.SelectedIndices[0] == -1) return;
            ListViewItem lvi = listView1.SelectedItems[0];
            MedRecProblem diag = (MedRecProblem)listView1.SelectedItems[0].Tag;
            Code snomedCode = snomedCodeUserCtrl.getCode();
            bool syncHappened = false;

            if (diag.importType.Equals(MedRecProblem.importDiagType.RALNEDORMedComp))
            {
                MedComp medcomp = getMedComp(medcomps, diag.startDate);
                //save specific snomed codes
                if (snomedCode != null)
                {
                    medcomp.xml = CNIcomponent.updateXML(medcomp.xml, "" + diag.fid + "snomedCode", snomedCode.CodeStr);
                    medcomp.xml = CNIcomponent.updateXML(medcomp.xml, "" + diag.fid + "snomedDesc", snomedCode.Description);
                }
                else
                {
                    medcomp.xml = CNIcomponent.removeXML(medcomp.xml, "" + diag.fid + "snomedCode");
                    medcomp.xml = CNIcomponent.removeXML(medcomp.xml, "" + diag.fid + "snomedDesc");
                }

                //save
                syncHappened = admin.updateMC(medcomp, this.diagFields);
                if (!syncHappened)
                {
                    MessageBox.Show("Could not save SNOMED Code");
                    return;
                }
                diag.snomedCode = snomedCode;
            }
            else if (diag.importType.Equals(MedRecProblem.importDiagType.RALNEDOR))
            {
                MedRecProblem problem = (MedRecProblem)lvi.Tag;
                problem.lastModifiedDate = DateTime.Now;
                //save SNOMED code
                problem.snomedCode = snomedCode;

                syncHappened = admin.updateEhrFile(problem.fid, Wrapper.StrToByteArray(
                    NORMETOAdmin.XmlSerializeToString(problem)),
                    0, NORMETOAdmin.DataViewType.DiagnosisHistory, this.acctid);
            }

            // The cells are blank when the code or its text is null or empty.
            listView1.SelectedItems[0].SubItems[10].Text = snomedCode != null && !string.IsNullOrEmpty(snomedCode.CodeStr) ?
                snomedCode.CodeStr : string.Empty;
            listView1.SelectedItems[0].SubItems[11].Text = snomedCode != null && !string.IsNullOrEmpty(snomedCode.Description) ?
                snomedCode.Description : string.Empty;

            btnShowAll_Click(true, null);

            // syncHappened holds the result of updateMC or updateEhrFile, so no update is sent
            // when neither branch ran or the save failed.
            if (syncHappened) NORMETOAdmin.hl7SyncPatient(this.acctid, HL7Action.ActionType.Update, OneHealthPortMessageSystem.SystemProp);
        }

        /// <summary>
        /// Saves the flag as soon as the box is toggled by the user; row selection detaches this
        /// handler while it sets the box. The write path matches changedSnomedCodeBtn_Click, using
        /// the fid plus ignoreSnomedCode key for component diagnoses, and it ends with the same
        /// conditional HL7 update.
        /// </summary>
        private void ignoreSnomedCodeCB_CheckedChanged(object sender, EventArgs e)
        {
            if (listView1.SelectedIndices.Count < 1 || listView1.SelectedIndices[0] == -1) return;
            ListViewItem lvi = listView1.SelectedItems[0];
            MedRecProblem diag = (MedRecProblem)listView1.SelectedItems[0].Tag;
            bool syncHappened = false;

            if (diag.importType.Equals(MedRecProblem.importDiagType.RALNEDORMedComp))
            {
                MedComp medcomp = getMedComp(medcomps, diag.startDate);
                medcomp.xml = CNIcomponent.updateXML(medcomp.xml, "" + diag.fid + "ignoreSnomedCode", ignoreSnomedCodeCB.Checked);
                syncHappened = admin.updateMC(medcomp, this.diagFields);
                if (!syncHappened)
                {
                    MessageBox.Show("Could not save Ignore SNOMED Code");
                    return;
                }
                diag.ignoreSnomedCode = ignoreSnomedCodeCB.Checked;
            }
            else if (diag.importType.Equals(MedRecProblem.importDiagType.RALNEDOR))
            {
                MedRecProblem problem = (MedRecProblem)lvi.Tag;
                problem.lastModifiedDate = DateTime.Now;
                problem.ignoreSnomedCode = ignoreSnomedCodeCB.Checked;

                syncHappened = admin.updateEhrFile(problem.fid, Wrapper.StrToByteArray(
                    NORMETOAdmin.XmlSerializeToString(problem)),
                    0, NORMETOAdmin.DataViewType.DiagnosisHistory, this.acctid);
            }

            listView1.SelectedItems[0].SubItems[9].Text = ignoreSnomedCodeCB.Checked ? "Yes" : "No";

            btnShowAll_Click(true, null);

            if (syncHappened) NORMETOAdmin.hl7SyncPatient(this.acctid, HL7Action.ActionType.Update, OneHealthPortMessageSystem.SystemProp);
        }
    }
}
