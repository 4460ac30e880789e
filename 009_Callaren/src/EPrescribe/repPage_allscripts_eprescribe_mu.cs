/*
 * Runs a per-doctor e-prescribing report: the Filter tab collects a date range and a set of
 * doctors, Run hands them to a background task, and the Results tab shows each doctor's stats text
 * and prescription rows from that task's output. Chosen doctors live in selDocEmpIdSortedList,
 * which is kept in empid order for lookups and re-sorted by last name only for display. The
 * completion callback fills prescriptionMuRecList, prescriptionMuRecEmpidSortedList and statsDt,
 * and resultsTp_clear empties them. The Results tab cannot be selected until statsDt has rows.
 * Methods reachable from the task callback reach controls through UIHelper.UIThreadInvokeSync.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using normeto.libs;
using normeto.libs.MU;
using normeto.opti.utilities;
using DORSAREN;
using VelteRix;

namespace Callaren.EPrescribe
{
    /// <summary>
    /// Form that owns the doctor selection, the report task it creates on first use and the results
    /// of the last run.
    /// </summary>
    public class repPage_allscripts_eprescribe_mu : Form
    {

        #region ctrlTypes

        /// <summary>
        /// These control types are passed to NORMETOControl.enable to switch them off during a run
        /// and back on when it ends. Labels are not listed, so they are never switched.
        /// </summary>
        static List<System.Type> ctrlTypeList = new List<System.Type>(
      new System.Type[]
      { typeof(TabControl),
        typeof(ComboBox),
        typeof(ListView),
        typeof(TextBox),
        typeof(Button),
        typeof(CheckBox),
        typeof(RadioButton),
        typeof(DateTimePicker)

      }
    );

        #endregion
        /// <summary>
        /// Sets the period to the whole current year by NORMETOClock. Loads every employee that
        /// getAllEmps returns into two lists, one in last-name order for the combo and one in empid
        /// order for lookups. Then binds the Filter combo to a table built from the name-ordered
        /// list.
        /// </summary>
        public repPage_allscripts_eprescribe_mu()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            InitializeComponent();

            // Hooked in code, so closing the form by any route, not only the Close button, stops
            // the task.
            FormClosing += new FormClosingEventHandler(this_FormClosing);

            filterTp_doctorLv.AutoResizeColumns(ColumnHeaderAutoResizeStyle.None);
            filterTp_doctorLv.AllowSortByColumn = true;

            resultsTp_prescriptionLv.AutoResizeColumns(ColumnHeaderAutoResizeStyle.None);
            resultsTp_prescriptionLv.AllowSortByColumn = true;

            // The range runs from Jan 1 00:00:00.000 through Dec 31 23:59:59.999 of the current
            // year, so the whole last day is included.
            DateTime now = NORMETOClock.getNow();
            DateTime s = new DateTime(now.Year, 1, 1, 0, 0, 0, 0);
            DateTime e = new DateTime(now.Year, 12, 31, 23, 59, 59, 999);

            filterTp_startDtp.Value = s;
            filterTp_endDtp.Value = e;

            allDocEmpNameSortedList = NORMETOArray.ToList<Employee>(NORMETOAdmin.Admin.getAllEmps(true, false), false);
            ValneVo.Sort(ref allDocEmpNameSortedList, Employee.CompareLastName());

            // A separate copy is sorted by empid so the add handlers can search by id without
            // disturbing the name order the table is built from.
            allDocEmpIdSortedList = ValneVo.getNewList<Employee>(allDocEmpNameSortedList);
            ValneVo.Sort(ref allDocEmpIdSortedList, Employee.CompareEmpid());

            // The combo's Empid column is the value the add handler reads, and that handler treats
            // a value below 1 as no doctor.
            allDocEmpDT = Employee.getDT(allDocEmpNameSortedList, true, "None");

            filterTp_doctorCmbBx.DataSource = allDocEmpDT;
            filterTp_doctorCmbBx.DisplayMember = "EmpName";
            filterTp_doctorCmbBx.ValueMember = "Empid";
            // Guarded because setting SelectedIndex to 0 on an empty combo would throw.
            if (filterTp_doctorCmbBx.Items.Count > 0)
                filterTp_doctorCmbBx.SelectedIndex = 0;

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Every employee returned at load, in last-name order; this is the source of the Filter
        /// combo's table.
        /// </summary>
        List<Employee> allDocEmpNameSortedList;
        /// <summary>
        /// The same employees in empid order; the add handlers take full Employee objects from
        /// here.
        /// </summary>
        List<Employee> allDocEmpIdSortedList;
        DataTable allDocEmpDT;

        /// <summary>
        /// Doctors chosen for the report, kept in empid order through InsertIntoSortedList. Null
        /// means none are chosen, which Run rejects.
        /// </summary>
        List<Employee> selDocEmpIdSortedList;
        /// <summary>
        /// Combo table for the Results tab, rebuilt from the chosen doctors after each finished
        /// run; resultsTp_clear leaves it as it is.
        /// </summary>
        DataTable includedDocEmpWithAllDt;
        /// <summary>
        /// Per-doctor stats from the task, with the Empid and Stats columns read by
        /// resultsTp_statsRtb_reload. Having rows here is what lets the Results tab open.
        /// </summary>
        DataTable statsDt;
        /// <summary>
        /// All prescription records of the last run, shown when the Results combo's value is 0 or
        /// less.
        /// </summary>
        List<MeaningfulUse_Record_EprescribePrescription> prescriptionMuRecList;
        /// <summary>
        /// The same run's records in empid order, searched with CompareEmpid when one doctor is
        /// picked.
        /// </summary>
        List<MeaningfulUse_Record_EprescribePrescription> prescriptionMuRecEmpidSortedList;

        #region Proc

        /// <summary>
        /// Created on first use of Proc, so closing the form before any run still creates a task
        /// only to stop it.
        /// </summary>
        MeaningfulUse_Record_EprescribePrescription.Task proc;
        MeaningfulUse_Record_EprescribePrescription.Task Proc
        {
            get
            {
                if (proc == null)
                    proc = new MeaningfulUse_Record_EprescribePrescription.Task();

                return proc;
            }
        }

        #endregion

        /// <summary>
        /// Overlay shown during a run; the Run handler adds it, and the completion callback removes
        /// and disposes it.
        /// </summary>
        LoadingProgressCtrl loadingProgressCtrl;

        #region Dispose

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_allscripts_eprescribe_mu));
            this.tabCtrl = new System.Windows.Forms.TabControl();
            this.filterTP = new System.Windows.Forms.TabPage();
            this.filterTp_runBtn = new System.Windows.Forms.Button();
            this.filterTp_doctorLbl = new System.Windows.Forms.Label();
            this.filterTp_removeAllDocsBtn = new System.Windows.Forms.Button();
            this.filterTp_addAllDocsBtn = new System.Windows.Forms.Button();
            this.filterTp_removeDocBtn = new System.Windows.Forms.Button();
            this.filterTp_doctorCmbBx = new System.Windows.Forms.ComboBox();
            this.filterTp_addDocBtn = new System.Windows.Forms.Button();
            this.filterTp_doctorLv = new normeto.libs.NORMETOListView();
            this.docNameCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.filterTp_reportingPeriodLbl = new System.Windows.Forms.Label();
            this.filterTp_endDtp = new System.Windows.Forms.DateTimePicker();
            this.filterTp_endDateLbl = new System.Windows.Forms.Label();
            this.filterTp_startDateLbl = new System.Windows.Forms.Label();
            this.filterTp_startDtp = new System.Windows.Forms.DateTimePicker();
            this.resultsTP = new System.Windows.Forms.TabPage();
            this.resultsTp_splitCont = new System.Windows.Forms.SplitContainer();
            this.resultsTp_statsLbl = new System.Windows.Forms.Label();
            this.resultsTp_statsRtb = new System.Windows.Forms.RichTextBox();
            this.resultsTp_prescriptionLbl = new System.Windows.Forms.Label();
            this.resultsTp_prescriptionLv = new normeto.libs.NORMETOListView();
            this.preImportOverviewTp_prescriptionLv_providerNameCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.preImportOverviewTp_prescriptionLv_providerMessageCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.preImportOverviewTp_prescriptionLv_createdDateCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.preImportOverviewTp_prescriptionLv_rxDateCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.preImportOverviewTp_prescriptionLv_patientNameCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.preImportOverviewTp_prescriptionLv_medicationCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.preImportOverviewTp_prescriptionLv_sigCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.preImportOverviewTp_prescriptionLv_quantityCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.preImportOverviewTp_prescriptionLv_refillQuantityCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.preImportOverviewTp_prescriptionLv_rxActionCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.preImportOverviewTp_prescriptionLv_siteNameCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.preImportOverviewTp_prescriptionLv_transmissionMethodCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.preImportOverviewTp_prescriptionLv_formularyStatusCodeCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.preImportOverviewTp_prescriptionLv_rxScheduleUsedCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.resultsTp_doctorLbl = new System.Windows.Forms.Label();
            this.resultsTp_doctorCmbBx = new System.Windows.Forms.ComboBox();
            this.closeBtn = new System.Windows.Forms.Button();
            this.filterTp_importFromAllscriptsReportBtn = new System.Windows.Forms.Button();
            this.tabCtrl.SuspendLayout();
            this.filterTP.SuspendLayout();
            this.resultsTP.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.resultsTp_splitCont)).BeginInit();
            this.resultsTp_splitCont.Panel1.SuspendLayout();
            this.resultsTp_splitCont.Panel2.SuspendLayout();
            this.resultsTp_splitCont.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabCtrl
            // 
            this.tabCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabCtrl.Controls.Add(this.filterTP);
            this.tabCtrl.Controls.Add(this.resultsTP);
            this.tabCtrl.Location = new System.Drawing.Point(0, 2);
            this.tabCtrl.Name = "tabCtrl";
            this.tabCtrl.SelectedIndex = 0;
            this.tabCtrl.Size = new System.Drawing.Size(717, 457);
            this.tabCtrl.TabIndex = 1;
            this.tabCtrl.SelectedIndexChanged += new System.EventHandler(this.tabCtrl_SelectedIndexChanged);
            // 
            // filterTP
            // 
            this.filterTP.Controls.Add(this.filterTp_importFromAllscriptsReportBtn);
            this.filterTP.Controls.Add(this.filterTp_runBtn);
            this.filterTP.Controls.Add(this.filterTp_doctorLbl);
            this.filterTP.Controls.Add(this.filterTp_removeAllDocsBtn);
            this.filterTP.Controls.Add(this.filterTp_addAllDocsBtn);
            this.filterTP.Controls.Add(this.filterTp_removeDocBtn);
            this.filterTP.Controls.Add(this.filterTp_doctorCmbBx);
            this.filterTP.Controls.Add(this.filterTp_addDocBtn);
            this.filterTP.Controls.Add(this.filterTp_doctorLv);
            this.filterTP.Controls.Add(this.filterTp_reportingPeriodLbl);
            this.filterTP.Controls.Add(this.filterTp_endDtp);
            this.filterTP.Controls.Add(this.filterTp_endDateLbl);
            this.filterTP.Controls.Add(this.filterTp_startDateLbl);
            this.filterTP.Controls.Add(this.filterTp_startDtp);
            this.filterTP.Location = new System.Drawing.Point(4, 22);
            this.filterTP.Name = "filterTP";
            this.filterTP.Padding = new System.Windows.Forms.Padding(3);
            this.filterTP.Size = new System.Drawing.Size(709, 431);
            this.filterTP.TabIndex = 0;
            this.filterTP.Text = "Filter";
            this.filterTP.UseVisualStyleBackColor = true;
            // 
            // filterTp_runBtn
            // 
            this.filterTp_runBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.filterTp_runBtn.BackColor = System.Drawing.Color.Navy;
            this.filterTp_runBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filterTp_runBtn.ForeColor = System.Drawing.Color.White;
            this.filterTp_runBtn.Location = new System.Drawing.Point(6, 397);
            this.filterTp_runBtn.Name = "filterTp_runBtn";
            this.filterTp_runBtn.Size = new System.Drawing.Size(83, 28);
            this.filterTp_runBtn.TabIndex = 69;
            this.filterTp_runBtn.Text = "Run ->";
            this.filterTp_runBtn.UseVisualStyleBackColor = false;
            this.filterTp_runBtn.Click += new System.EventHandler(this.filterTp_runBtn_Click);
            // 
            // filterTp_doctorLbl
            // 
            this.filterTp_doctorLbl.AutoSize = true;
            this.filterTp_doctorLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filterTp_doctorLbl.ForeColor = System.Drawing.Color.Navy;
            this.filterTp_doctorLbl.Location = new System.Drawing.Point(8, 68);
            this.filterTp_doctorLbl.Name = "filterTp_doctorLbl";
            this.filterTp_doctorLbl.Size = new System.Drawing.Size(53, 16);
            this.filterTp_doctorLbl.TabIndex = 63;
            this.filterTp_doctorLbl.Text = "Doctor:";
            // 
            // filterTp_removeAllDocsBtn
            // 
            this.filterTp_removeAllDocsBtn.BackColor = System.Drawing.Color.Navy;
            this.filterTp_removeAllDocsBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filterTp_removeAllDocsBtn.ForeColor = System.Drawing.Color.White;
            this.filterTp_removeAllDocsBtn.Location = new System.Drawing.Point(499, 65);
            this.filterTp_removeAllDocsBtn.Name = "filterTp_removeAllDocsBtn";
            this.filterTp_removeAllDocsBtn.Size = new System.Drawing.Size(98, 24);
            this.filterTp_removeAllDocsBtn.TabIndex = 68;
            this.filterTp_removeAllDocsBtn.Text = "Remove All";
            this.filterTp_removeAllDocsBtn.UseVisualStyleBackColor = false;
            this.filterTp_removeAllDocsBtn.Click += new System.EventHandler(this.filterTp_removeAllDocsBtn_Click);
            // 
            // filterTp_addAllDocsBtn
            // 
            this.filterTp_addAllDocsBtn.BackColor = System.Drawing.Color.Navy;
            this.filterTp_addAllDocsBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filterTp_addAllDocsBtn.ForeColor = System.Drawing.Color.White;
            this.filterTp_addAllDocsBtn.Location = new System.Drawing.Point(424, 65);
            this.filterTp_addAllDocsBtn.Name = "filterTp_addAllDocsBtn";
            this.filterTp_addAllDocsBtn.Size = new System.Drawing.Size(69, 24);
            this.filterTp_addAllDocsBtn.TabIndex = 67;
            this.filterTp_addAllDocsBtn.Text = "Add All";
            this.filterTp_addAllDocsBtn.UseVisualStyleBackColor = false;
            this.filterTp_addAllDocsBtn.Click += new System.EventHandler(this.filterTp_addAllDocsBtn_Click);
            // 
            // filterTp_removeDocBtn
            // 
            this.filterTp_removeDocBtn.BackColor = System.Drawing.Color.Navy;
            this.filterTp_removeDocBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filterTp_removeDocBtn.ForeColor = System.Drawing.Color.White;
            this.filterTp_removeDocBtn.Location = new System.Drawing.Point(325, 65);
            this.filterTp_removeDocBtn.Name = "filterTp_removeDocBtn";
            this.filterTp_removeDocBtn.Size = new System.Drawing.Size(76, 24);
            this.filterTp_removeDocBtn.TabIndex = 66;
            this.filterTp_removeDocBtn.Text = "Remove";
            this.filterTp_removeDocBtn.UseVisualStyleBackColor = false;
            this.filterTp_removeDocBtn.Click += new System.EventHandler(this.filterTp_removeDocBtn_Click);
            // 
            // filterTp_doctorCmbBx
            // 
            this.filterTp_doctorCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterTp_doctorCmbBx.FormattingEnabled = true;
            this.filterTp_doctorCmbBx.Location = new System.Drawing.Point(65, 66);
            this.filterTp_doctorCmbBx.Name = "filterTp_doctorCmbBx";
            this.filterTp_doctorCmbBx.Size = new System.Drawing.Size(189, 21);
            this.filterTp_doctorCmbBx.TabIndex = 62;
            // 
            // filterTp_addDocBtn
            // 
            this.filterTp_addDocBtn.BackColor = System.Drawing.Color.Navy;
            this.filterTp_addDocBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filterTp_addDocBtn.ForeColor = System.Drawing.Color.White;
            this.filterTp_addDocBtn.Location = new System.Drawing.Point(260, 65);
            this.filterTp_addDocBtn.Name = "filterTp_addDocBtn";
            this.filterTp_addDocBtn.Size = new System.Drawing.Size(46, 24);
            this.filterTp_addDocBtn.TabIndex = 65;
            this.filterTp_addDocBtn.Text = "Add";
            this.filterTp_addDocBtn.UseVisualStyleBackColor = false;
            this.filterTp_addDocBtn.Click += new System.EventHandler(this.filterTp_addDocBtn_Click);
            // 
            // filterTp_doctorLv
            // 
            this.filterTp_doctorLv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.filterTp_doctorLv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.docNameCol});
            this.filterTp_doctorLv.FullRowSelect = true;
            this.filterTp_doctorLv.GridLines = true;
            this.filterTp_doctorLv.Location = new System.Drawing.Point(0, 95);
            this.filterTp_doctorLv.Name = "filterTp_doctorLv";
            this.filterTp_doctorLv.Size = new System.Drawing.Size(709, 297);
            this.filterTp_doctorLv.TabIndex = 64;
            this.filterTp_doctorLv.UseCompatibleStateImageBehavior = false;
            this.filterTp_doctorLv.View = System.Windows.Forms.View.Details;
            // 
            // docNameCol
            // 
            this.docNameCol.Text = "Doctor";
            this.docNameCol.Width = 477;
            // 
            // filterTp_reportingPeriodLbl
            // 
            this.filterTp_reportingPeriodLbl.AutoSize = true;
            this.filterTp_reportingPeriodLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filterTp_reportingPeriodLbl.ForeColor = System.Drawing.Color.Navy;
            this.filterTp_reportingPeriodLbl.Location = new System.Drawing.Point(8, 9);
            this.filterTp_reportingPeriodLbl.Name = "filterTp_reportingPeriodLbl";
            this.filterTp_reportingPeriodLbl.Size = new System.Drawing.Size(206, 16);
            this.filterTp_reportingPeriodLbl.TabIndex = 61;
            this.filterTp_reportingPeriodLbl.Text = "Reporting/Performance Period:";
            // 
            // filterTp_endDtp
            // 
            this.filterTp_endDtp.CustomFormat = "MM/dd/yyyy";
            this.filterTp_endDtp.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.filterTp_endDtp.Location = new System.Drawing.Point(315, 32);
            this.filterTp_endDtp.Name = "filterTp_endDtp";
            this.filterTp_endDtp.Size = new System.Drawing.Size(98, 20);
            this.filterTp_endDtp.TabIndex = 60;
            // 
            // filterTp_endDateLbl
            // 
            this.filterTp_endDateLbl.AutoSize = true;
            this.filterTp_endDateLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filterTp_endDateLbl.ForeColor = System.Drawing.Color.Navy;
            this.filterTp_endDateLbl.Location = new System.Drawing.Point(224, 33);
            this.filterTp_endDateLbl.Name = "filterTp_endDateLbl";
            this.filterTp_endDateLbl.Size = new System.Drawing.Size(85, 16);
            this.filterTp_endDateLbl.TabIndex = 59;
            this.filterTp_endDateLbl.Text = "to End Date:";
            // 
            // filterTp_startDateLbl
            // 
            this.filterTp_startDateLbl.AutoSize = true;
            this.filterTp_startDateLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filterTp_startDateLbl.ForeColor = System.Drawing.Color.Navy;
            this.filterTp_startDateLbl.Location = new System.Drawing.Point(38, 33);
            this.filterTp_startDateLbl.Name = "filterTp_startDateLbl";
            this.filterTp_startDateLbl.Size = new System.Drawing.Size(75, 16);
            this.filterTp_startDateLbl.TabIndex = 58;
            this.filterTp_startDateLbl.Text = "Start Date:";
            // 
            // filterTp_startDtp
            // 
            this.filterTp_startDtp.CustomFormat = "MM/dd/yyyy";
            this.filterTp_startDtp.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.filterTp_startDtp.Location = new System.Drawing.Point(119, 32);
            this.filterTp_startDtp.Name = "filterTp_startDtp";
            this.filterTp_startDtp.Size = new System.Drawing.Size(98, 20);
            this.filterTp_startDtp.TabIndex = 57;
            // 
            // resultsTP
            // 
            this.resultsTP.Controls.Add(this.resultsTp_splitCont);
            this.resultsTP.Controls.Add(this.resultsTp_doctorLbl);
            this.resultsTP.Controls.Add(this.resultsTp_doctorCmbBx);
            this.resultsTP.Location = new System.Drawing.Point(4, 22);
            this.resultsTP.Name = "resultsTP";
            this.resultsTP.Padding = new System.Windows.Forms.Padding(3);
            this.resultsTP.Size = new System.Drawing.Size(709, 431);
            this.resultsTP.TabIndex = 1;
            this.resultsTP.Text = "Results";
            this.resultsTP.UseVisualStyleBackColor = true;
            // 
            // resultsTp_splitCont
            // 
            this.resultsTp_splitCont.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.resultsTp_splitCont.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.resultsTp_splitCont.Location = new System.Drawing.Point(0, 33);
            this.resultsTp_splitCont.Name = "resultsTp_splitCont";
            this.resultsTp_splitCont.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // resultsTp_splitCont.Panel1
            // 
            this.resultsTp_splitCont.Panel1.Controls.Add(this.resultsTp_statsLbl);
            this.resultsTp_splitCont.Panel1.Controls.Add(this.resultsTp_statsRtb);
            // 
            // resultsTp_splitCont.Panel2
            // 
            this.resultsTp_splitCont.Panel2.Controls.Add(this.resultsTp_prescriptionLbl);
            this.resultsTp_splitCont.Panel2.Controls.Add(this.resultsTp_prescriptionLv);
            this.resultsTp_splitCont.Size = new System.Drawing.Size(709, 398);
            this.resultsTp_splitCont.SplitterDistance = 186;
            this.resultsTp_splitCont.TabIndex = 66;
            // 
            // resultsTp_statsLbl
            // 
            this.resultsTp_statsLbl.AutoSize = true;
            this.resultsTp_statsLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.resultsTp_statsLbl.ForeColor = System.Drawing.Color.Navy;
            this.resultsTp_statsLbl.Location = new System.Drawing.Point(10, 6);
            this.resultsTp_statsLbl.Name = "resultsTp_statsLbl";
            this.resultsTp_statsLbl.Size = new System.Drawing.Size(43, 16);
            this.resultsTp_statsLbl.TabIndex = 64;
            this.resultsTp_statsLbl.Text = "Stats:";
            // 
            // resultsTp_statsRtb
            // 
            this.resultsTp_statsRtb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.resultsTp_statsRtb.Enabled = false;
            this.resultsTp_statsRtb.Location = new System.Drawing.Point(2, 27);
            this.resultsTp_statsRtb.Name = "resultsTp_statsRtb";
            this.resultsTp_statsRtb.ReadOnly = true;
            this.resultsTp_statsRtb.Size = new System.Drawing.Size(705, 156);
            this.resultsTp_statsRtb.TabIndex = 63;
            this.resultsTp_statsRtb.Text = "";
            // 
            // resultsTp_prescriptionLbl
            // 
            this.resultsTp_prescriptionLbl.AutoSize = true;
            this.resultsTp_prescriptionLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.resultsTp_prescriptionLbl.ForeColor = System.Drawing.Color.Navy;
            this.resultsTp_prescriptionLbl.Location = new System.Drawing.Point(10, 2);
            this.resultsTp_prescriptionLbl.Name = "resultsTp_prescriptionLbl";
            this.resultsTp_prescriptionLbl.Size = new System.Drawing.Size(94, 16);
            this.resultsTp_prescriptionLbl.TabIndex = 60;
            this.resultsTp_prescriptionLbl.Text = "Prescriptions:";
            // 
            // resultsTp_prescriptionLv
            // 
            this.resultsTp_prescriptionLv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.resultsTp_prescriptionLv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.preImportOverviewTp_prescriptionLv_providerNameCol,
            this.preImportOverviewTp_prescriptionLv_providerMessageCol,
            this.preImportOverviewTp_prescriptionLv_createdDateCol,
            this.preImportOverviewTp_prescriptionLv_rxDateCol,
            this.preImportOverviewTp_prescriptionLv_patientNameCol,
            this.preImportOverviewTp_prescriptionLv_medicationCol,
            this.preImportOverviewTp_prescriptionLv_sigCol,
            this.preImportOverviewTp_prescriptionLv_quantityCol,
            this.preImportOverviewTp_prescriptionLv_refillQuantityCol,
            this.preImportOverviewTp_prescriptionLv_rxActionCol,
            this.preImportOverviewTp_prescriptionLv_siteNameCol,
            this.preImportOverviewTp_prescriptionLv_transmissionMethodCol,
            this.preImportOverviewTp_prescriptionLv_formularyStatusCodeCol,
            this.preImportOverviewTp_prescriptionLv_rxScheduleUsedCol});
            this.resultsTp_prescriptionLv.FullRowSelect = true;
            this.resultsTp_prescriptionLv.GridLines = true;
            this.resultsTp_prescriptionLv.Location = new System.Drawing.Point(2, 24);
            this.resultsTp_prescriptionLv.Name = "resultsTp_prescriptionLv";
            this.resultsTp_prescriptionLv.Size = new System.Drawing.Size(705, 183);
            this.resultsTp_prescriptionLv.TabIndex = 59;
            this.resultsTp_prescriptionLv.UseCompatibleStateImageBehavior = false;
            this.resultsTp_prescriptionLv.View = System.Windows.Forms.View.Details;
            // 
            // preImportOverviewTp_prescriptionLv_providerNameCol
            // 
            this.preImportOverviewTp_prescriptionLv_providerNameCol.Text = "Provider Name";
            // 
            // preImportOverviewTp_prescriptionLv_providerMessageCol
            // 
            this.preImportOverviewTp_prescriptionLv_providerMessageCol.Text = "Provider Message";
            // 
            // preImportOverviewTp_prescriptionLv_createdDateCol
            // 
            this.preImportOverviewTp_prescriptionLv_createdDateCol.Text = "Created Date";
            // 
            // preImportOverviewTp_prescriptionLv_rxDateCol
            // 
            this.preImportOverviewTp_prescriptionLv_rxDateCol.Text = "Rx Date";
            // 
            // preImportOverviewTp_prescriptionLv_patientNameCol
            // 
            this.preImportOverviewTp_prescriptionLv_patientNameCol.Text = "Patient Name";
            // 
            // preImportOverviewTp_prescriptionLv_medicationCol
            // 
            this.preImportOverviewTp_prescriptionLv_medicationCol.Text = "Medication";
            // 
            // preImportOverviewTp_prescriptionLv_sigCol
            // 
            this.preImportOverviewTp_prescriptionLv_sigCol.Text = "SIG";
            this.preImportOverviewTp_prescriptionLv_sigCol.Width = 58;
            // 
            // preImportOverviewTp_prescriptionLv_quantityCol
            // 
            this.preImportOverviewTp_prescriptionLv_quantityCol.Text = "Quantity";
            // 
            // preImportOverviewTp_prescriptionLv_refillQuantityCol
            // 
            this.preImportOverviewTp_prescriptionLv_refillQuantityCol.Text = "Refill Quantity";
            // 
            // preImportOverviewTp_prescriptionLv_rxActionCol
            // 
            this.preImportOverviewTp_prescriptionLv_rxActionCol.Text = "Rx Action";
            // 
            // preImportOverviewTp_prescriptionLv_siteNameCol
            // 
            this.preImportOverviewTp_prescriptionLv_siteNameCol.Text = "Site Name";
            this.preImportOverviewTp_prescriptionLv_siteNameCol.Width = 58;
            // 
            // preImportOverviewTp_prescriptionLv_transmissionMethodCol
            // 
            this.preImportOverviewTp_prescriptionLv_transmissionMethodCol.Text = "Transmission Method";
            // 
            // preImportOverviewTp_prescriptionLv_formularyStatusCodeCol
            // 
            this.preImportOverviewTp_prescriptionLv_formularyStatusCodeCol.Text = "Formulary Status Code";
            // 
            // preImportOverviewTp_prescriptionLv_rxScheduleUsedCol
            // 
            this.preImportOverviewTp_prescriptionLv_rxScheduleUsedCol.Text = "Rx Schedule Used";
            // 
            // resultsTp_doctorLbl
            // 
            this.resultsTp_doctorLbl.AutoSize = true;
            this.resultsTp_doctorLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.resultsTp_doctorLbl.ForeColor = System.Drawing.Color.Navy;
            this.resultsTp_doctorLbl.Location = new System.Drawing.Point(8, 8);
            this.resultsTp_doctorLbl.Name = "resultsTp_doctorLbl";
            this.resultsTp_doctorLbl.Size = new System.Drawing.Size(53, 16);
            this.resultsTp_doctorLbl.TabIndex = 65;
            this.resultsTp_doctorLbl.Text = "Doctor:";
            // 
            // resultsTp_doctorCmbBx
            // 
            this.resultsTp_doctorCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.resultsTp_doctorCmbBx.FormattingEnabled = true;
            this.resultsTp_doctorCmbBx.Location = new System.Drawing.Point(65, 6);
            this.resultsTp_doctorCmbBx.Name = "resultsTp_doctorCmbBx";
            this.resultsTp_doctorCmbBx.Size = new System.Drawing.Size(227, 21);
            this.resultsTp_doctorCmbBx.TabIndex = 64;
            this.resultsTp_doctorCmbBx.SelectedIndexChanged += new System.EventHandler(this.resultsTp_doctorCmbBx_SelectedIndexChanged);
            // 
            // closeBtn
            // 
            this.closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeBtn.BackColor = System.Drawing.Color.Navy;
            this.closeBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.closeBtn.ForeColor = System.Drawing.Color.White;
            this.closeBtn.Location = new System.Drawing.Point(639, 465);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(74, 28);
            this.closeBtn.TabIndex = 5;
            this.closeBtn.Text = "Close";
            this.closeBtn.UseVisualStyleBackColor = false;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_click);
            // 
            // filterTp_importFromAllscriptsReportBtn
            // 
            this.filterTp_importFromAllscriptsReportBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.filterTp_importFromAllscriptsReportBtn.BackColor = System.Drawing.Color.Navy;
            this.filterTp_importFromAllscriptsReportBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filterTp_importFromAllscriptsReportBtn.ForeColor = System.Drawing.Color.White;
            this.filterTp_importFromAllscriptsReportBtn.Location = new System.Drawing.Point(483, 5);
            this.filterTp_importFromAllscriptsReportBtn.Name = "filterTp_importFromAllscriptsReportBtn";
            this.filterTp_importFromAllscriptsReportBtn.Size = new System.Drawing.Size(221, 46);
            this.filterTp_importFromAllscriptsReportBtn.TabIndex = 70;
            this.filterTp_importFromAllscriptsReportBtn.Text = "Import Prescription Stats from Allscripts Provider Report";
            this.filterTp_importFromAllscriptsReportBtn.UseVisualStyleBackColor = false;
            this.filterTp_importFromAllscriptsReportBtn.Click += new System.EventHandler(this.filterTp_importFromAllscriptsReportBtn_Click);
            // 
            // repPage_allscripts_eprescribe_mu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(717, 497);
            this.Controls.Add(this.closeBtn);
            this.Controls.Add(this.tabCtrl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "repPage_allscripts_eprescribe_mu";
            this.Text = "Allscripts E-Prescribe Meaningful Use Report";
            this.tabCtrl.ResumeLayout(false);
            this.filterTP.ResumeLayout(false);
            this.filterTP.PerformLayout();
            this.resultsTP.ResumeLayout(false);
            this.resultsTP.PerformLayout();
            this.resultsTp_splitCont.Panel1.ResumeLayout(false);
            this.resultsTp_splitCont.Panel1.PerformLayout();
            this.resultsTp_splitCont.Panel2.ResumeLayout(false);
            this.resultsTp_splitCont.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.resultsTp_splitCont)).EndInit();
            this.resultsTp_splitCont.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TabControl tabCtrl;
        private System.Windows.Forms.TabPage filterTP;
        private System.Windows.Forms.TabPage resultsTP;
        private System.Windows.Forms.Label filterTp_reportingPeriodLbl;
        private System.Windows.Forms.DateTimePicker filterTp_endDtp;
        private System.Windows.Forms.Label filterTp_endDateLbl;
        private System.Windows.Forms.Label filterTp_startDateLbl;
        private System.Windows.Forms.DateTimePicker filterTp_startDtp;
        private System.Windows.Forms.Label filterTp_doctorLbl;
        private System.Windows.Forms.Button filterTp_removeAllDocsBtn;
        private System.Windows.Forms.Button filterTp_addAllDocsBtn;
        private System.Windows.Forms.Button filterTp_removeDocBtn;
        private System.Windows.Forms.ComboBox filterTp_doctorCmbBx;
        private System.Windows.Forms.Button filterTp_addDocBtn;
        private normeto.libs.NORMETOListView filterTp_doctorLv;
        private System.Windows.Forms.ColumnHeader docNameCol;
        private System.Windows.Forms.Button filterTp_runBtn;
        private System.Windows.Forms.Button closeBtn;
        private System.Windows.Forms.SplitContainer resultsTp_splitCont;
        private System.Windows.Forms.Label resultsTp_doctorLbl;
        private System.Windows.Forms.ComboBox resultsTp_doctorCmbBx;
        private System.Windows.Forms.Label resultsTp_prescriptionLbl;
        private normeto.libs.NORMETOListView resultsTp_prescriptionLv;
        private System.Windows.Forms.ColumnHeader preImportOverviewTp_prescriptionLv_providerNameCol;
        private System.Windows.Forms.ColumnHeader preImportOverviewTp_prescriptionLv_providerMessageCol;
        private System.Windows.Forms.ColumnHeader preImportOverviewTp_prescriptionLv_createdDateCol;
        private System.Windows.Forms.ColumnHeader preImportOverviewTp_prescriptionLv_rxDateCol;
        private System.Windows.Forms.ColumnHeader preImportOverviewTp_prescriptionLv_patientNameCol;
        private System.Windows.Forms.ColumnHeader preImportOverviewTp_prescriptionLv_medicationCol;
        private System.Windows.Forms.ColumnHeader preImportOverviewTp_prescriptionLv_sigCol;
        private System.Windows.Forms.ColumnHeader preImportOverviewTp_prescriptionLv_quantityCol;
        private System.Windows.Forms.ColumnHeader preImportOverviewTp_prescriptionLv_refillQuantityCol;
        private System.Windows.Forms.ColumnHeader preImportOverviewTp_prescriptionLv_rxActionCol;
        private System.Windows.Forms.ColumnHeader preImportOverviewTp_prescriptionLv_siteNameCol;
        private System.Windows.Forms.ColumnHeader preImportOverviewTp_prescriptionLv_transmissionMethodCol;
        private System.Windows.Forms.ColumnHeader preImportOverviewTp_prescriptionLv_formularyStatusCodeCol;
        private System.Windows.Forms.ColumnHeader preImportOverviewTp_prescriptionLv_rxScheduleUsedCol;
        private System.Windows.Forms.Label resultsTp_statsLbl;
        private System.Windows.Forms.RichTextBox resultsTp_statsRtb;
        private System.Windows.Forms.Button filterTp_importFromAllscriptsReportBtn;

        #endregion

        #endregion

        #region frmEvents
        
        private void this_FormClosing(object sender, FormClosingEventArgs e)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            // Stops the report task as the form closes.
            Proc.stop(null);

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        private void closeBtn_click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region tabCtrl
        
        /// <summary>
        /// Detaches itself while the check runs, so a tab switch made by
        /// tabCtrl_SelectedIndexChanged() does not raise this event again. It reattaches
        /// afterwards.
        /// </summary>
        private void tabCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
            {
                tabCtrl.SelectedIndexChanged -= tabCtrl_SelectedIndexChanged;
            }));

            tabCtrl_SelectedIndexChanged();

            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
            {
                tabCtrl.SelectedIndexChanged += tabCtrl_SelectedIndexChanged;
            }));
        }

        #region tabChanged

        /// <summary>
        /// Blocks the Results tab until a run has filled statsDt. If Results is picked early, it
        /// selects Filter instead and calls itself once more; Filter needs no check, so the
        /// recursion ends there.
        /// </summary>
        void tabCtrl_SelectedIndexChanged()
        {
            TabPage selectedTp = null;

            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
            {
                selectedTp = tabCtrl.SelectedTab;
            }));

            if (selectedTp == null)
                return;


            TabPage switchTp = null;

            if (selectedTp == resultsTP)
            {
                if (!resultsTp_ready())
                    switchTp = filterTP;
            }

            if (switchTp != null)
            {
                UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
                {
                    tabCtrl.SelectedTab = switchTp;
                }));
                tabCtrl_SelectedIndexChanged();

            }
        }

        #endregion

        #endregion

        #region includedEmp

        #region includedDocEmpWithAllDt

        /// <summary>
        /// Builds the Results combo table from the chosen doctors in last-name order, passing "All
        /// Included Doctors" to getDT. Throws if no doctor is chosen, so it belongs after Run has
        /// checked the selection.
        /// </summary>
        void includedDocEmpWithAllDt_refresh()
        {
            // Cleared first, so a throw below leaves the field null rather than holding an old
            // table.
            includedDocEmpWithAllDt = null;

            if (!ValneVo.NotNullOrEmpty(selDocEmpIdSortedList))
                throw new Exception();

            // Sorts a copy so that selDocEmpIdSortedList keeps its empid order.
            List<Employee> empNameSortedList = ValneVo.getNewList(selDocEmpIdSortedList);
            ValneVo.Sort<Employee>(ref empNameSortedList, Employee.CompareLastName());

            includedDocEmpWithAllDt = Employee.getDT(empNameSortedList, true, "All Included Doctors");
        }

        #endregion

        #endregion

        #region tabFilter
        #region doctor

        /// <summary>
        /// Opens the provider-report import dialog modally; nothing on this form is refreshed
        /// afterwards.
        /// </summary>
        private void filterTp_importFromAllscriptsReportBtn_Click(object sender, EventArgs e)
        {
            repPage_allscripts_eprescribe_providerReport_import imp = new repPage_allscripts_eprescribe_providerReport_import();
            imp.ShowDialog();
        }

        #region addDoc

        /// <summary>
        /// Adds the combo's doctor to the selection. It rejects a missing, non-int or below-1 value
        /// and a doctor already chosen, then takes the full Employee from allDocEmpIdSortedList and
        /// inserts it in empid order.
        /// </summary>
        private void filterTp_addDocBtn_Click(object sender, EventArgs e)
        {
            if (filterTp_doctorCmbBx.SelectedValue == null || !(filterTp_doctorCmbBx.SelectedValue is int) || (int)filterTp_doctorCmbBx.SelectedValue < 1)
            {
                CustomMessageBox.ShowBox("Warning", "No doctor selected.", true);
                return;
            }

            int selEmpid = (int)filterTp_doctorCmbBx.SelectedValue;

            // A probe holding only empid is enough, because both searches compare with
            // CompareEmpid.
            Employee selEmp = new Employee();
            selEmp.empid = selEmpid;

            Employee matchedEmp = ValneVo.SearchList_GetFirstMatching<Employee>(selEmp, selDocEmpIdSortedList, Employee.CompareEmpid());

            if (matchedEmp != null)
            {
                CustomMessageBox.ShowBox("Warning", "Doctor has already been selected.", true);
                return;
            }

            matchedEmp = ValneVo.SearchList_GetFirstMatching<Employee>(selEmp, allDocEmpIdSortedList, Employee.CompareEmpid());

            // Reached only if the combo value has no matching employee in the id-sorted list.
            if (matchedEmp == null)
            {
                CustomMessageBox.ShowBox("Error", "Error.", true);
                return;
            }

            // Passed by ref because the list starts null and the helper may replace the reference.
            // Keeping empid order is what the CompareEmpid searches rely on.
            ValneVo.InsertIntoSortedList(ref selDocEmpIdSortedList, matchedEmp, Employee.CompareEmpid());

            filterTp_doctorLv_reload();
        }

        #endregion

        #region removeDoc

        /// <summary>
        /// Removes the doctor of every selected row. Rows whose Tag is not an Employee are skipped,
        /// and every entry with that empid is removed, so no duplicate can remain.
        /// </summary>
        private void filterTp_removeDocBtn_Click(object sender, EventArgs e)
        {
            if (filterTp_doctorLv.SelectedItems == null || filterTp_doctorLv.SelectedItems.Count < 1)
            {
                CustomMessageBox.ShowBox("Warning", "No doctor selected to remove.", true);
                return;
            }

            foreach (ListViewItem lvi in filterTp_doctorLv.SelectedItems)
            {
                if (lvi.Tag == null || !(lvi.Tag is Employee))
                    continue;

                Employee removeEmp = (Employee)lvi.Tag;

                ValneVo.RemoveAllMatching<Employee>(removeEmp, selDocEmpIdSortedList, Employee.CompareEmpid());

            }

            filterTp_doctorLv_reload();
        }

        #endregion

        #region addAllDocs

        /// <summary>
        /// Adds each known employee not yet chosen, one sorted insert at a time. Already chosen
        /// doctors are skipped, so pressing the button twice adds nothing more.
        /// </summary>
        private void filterTp_addAllDocsBtn_Click(object sender, EventArgs e)
        {
            if (!ValneVo.NotNullOrEmpty(allDocEmpIdSortedList))
                return;

            foreach (Employee emp in allDocEmpIdSortedList)
            {
                Employee matchedEmp = ValneVo.SearchList_GetFirstMatching<Employee>(emp, selDocEmpIdSortedList, Employee.CompareEmpid());

                if (matchedEmp != null)
                    continue;

                ValneVo.InsertIntoSortedList(ref selDocEmpIdSortedList, emp, Employee.CompareEmpid());
            }

            filterTp_doctorLv_reload();

        }

        #endregion

        #region removeAllDocs

        private void filterTp_removeAllDocsBtn_Click(object sender, EventArgs e)
        {
            // Null is how "none chosen" is stored; the reload then leaves the view empty.
            selDocEmpIdSortedList = null;
            filterTp_doctorLv_reload();
        }

        #endregion

        #region doctorLv

        /// <summary>
        /// Rebuilds the doctor list view from the selection, sorting a copy into last-name order.
        /// Each row's Tag holds its Employee, which the remove handler reads.
        /// </summary>
        void filterTp_doctorLv_reload()
        {
            filterTp_doctorLv.Items.Clear();

            if (!ValneVo.NotNullOrEmpty(selDocEmpIdSortedList))
                return;

            List<Employee> empNameSortedList = ValneVo.getNewList(selDocEmpIdSortedList);
            ValneVo.Sort<Employee>(ref empNameSortedList, Employee.CompareLastName());

            List<ListViewItem> lviList = null;

            foreach (Employee emp in empNameSortedList)
            {
                ListViewItem lvi = new ListViewItem(new string[]
                { emp.getProName() });

                lvi.Tag = emp;

                ValneVo.Add<ListViewItem>(ref lviList, lvi);
            }

            filterTp_doctorLv.Items.AddRange(ValneVo.ToArray<ListViewItem>(lviList));
        }

        #endregion

        #endregion

        #region runBtn

        /// <summary>
        /// Clears old results first, so the Results tab stays locked during the run. Then it
        /// validates the period and the selection, disables input controls, covers the form with
        /// the progress overlay and starts the task.
        /// </summary>
        private void filterTp_runBtn_Click(object sender, EventArgs e)
        {
            resultsTp_clear();

            NORMETOErrorTracker et = new NORMETOErrorTracker();

            // Each problem is added to the tracker so one message can list them all; for example,
            // a reversed range with no doctors reports both.
            if (filterTp_startDtp.Value > filterTp_endDtp.Value)
                et.addStr("Start date is greater than the End date", true);

            if (!ValneVo.NotNullOrEmpty(selDocEmpIdSortedList))
                et.addStr("No doctors selected", true);


            if (et.ContainsFatalError)
            {
                CustomMessageBox.ShowBox("Warning", et.ErrorMsg, true);
                return;
            }
            
            
            NORMETOControl.enable(false, null, ctrlTypeList, this);

            loadingProgressCtrl = new LoadingProgressCtrl();
            loadingProgressCtrl.Dock = DockStyle.Fill;
            this.Controls.Add(loadingProgressCtrl);
            loadingProgressCtrl.BringToFront();

            // The task gets plain ids in ascending order; for example, chosen ids 12, 7 and 30
            // become 7, 12, 30.
            List<int> docEmpidList = null;
            foreach (Employee emp in selDocEmpIdSortedList)
                ValneVo.InsertIntoSortedList<int>(ref docEmpidList, emp.empid, NORMETOInt.CompareNormal());

            // Bundles the calculate and taskCompleted steps, the Multiple task type, the period,
            // the ids, this form's completion callback, and the overlay inside an object list.
            MeaningfulUse_Record_EprescribePrescription.Task.TaskData procWrap =
                new MeaningfulUse_Record_EprescribePrescription.Task.TaskData(
                new NORMETOTaskData.TaskAction(MeaningfulUse_Record_EprescribePrescription.Task.calculate),
                new NORMETOTaskData.TaskCompleted(MeaningfulUse_Record_EprescribePrescription.Task.taskCompleted),
                true,
                MeaningfulUse_Record_EprescribePrescription.Task.TaskType.Multiple,
                filterTp_startDtp.Value,
                filterTp_endDtp.Value,
                docEmpidList,
                new MeaningfulUse_Record_EprescribePrescription.Task.TaskData.TaskComplete(filterTp_runBtn_taskComplete),
                new List<object>(new object[]
                {
                    loadingProgressCtrl
                })
                );

            Proc.runTask(procWrap);
        }

        /// <summary>
        /// Completion callback. It reports tracker errors and stops on a fatal one; otherwise it
        /// stores the task's lists and stats, rebuilds the Results combo, reloads the Results tab
        /// and switches to it. Control access is wrapped in UIThreadInvokeSync.
        /// </summary>
        void filterTp_runBtn_taskComplete(MeaningfulUse_Record_EprescribePrescription.Task.TaskData procWrap)
        {
            if (procWrap == null)
                throw new Exception();

            if (procWrap.errorTracker != null && (procWrap.errorTracker.ContainsFatalError || !string.IsNullOrEmpty(procWrap.errorTracker.ErrorMsg)))
            {
                UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
                {
                    NORMETOControl.enable(true, null, ctrlTypeList, this);

                    Controls.Remove(loadingProgressCtrl);
                    BasicUtilities.Dispose(loadingProgressCtrl);

                    CustomMessageBox.ShowBox("Error", !string.IsNullOrEmpty(procWrap.errorTracker.ErrorMsg) ? procWrap.errorTracker.ErrorMsg : "Error");
                }));

                // A non-fatal message is still shown, and the results below are then loaded as
                // normal.
                if (procWrap.errorTracker.ContainsFatalError)
                    return;
            }

            // These assignments must come before the reloads below, which read these fields.
            prescriptionMuRecList = procWrap.PrescriptionRecMuList;
            prescriptionMuRecEmpidSortedList = procWrap.PrescriptionRecMuEmpidSortedList;
            statsDt = procWrap.StatsDt;

            // Throws on an empty selection, but Run refused to start with one, and the buttons
            // that change the selection were disabled during the run.
            includedDocEmpWithAllDt_refresh();

            resultsTp_reload();

            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
            {
                NORMETOControl.enable(true, null, ctrlTypeList, this);

                Controls.Remove(loadingProgressCtrl);
                BasicUtilities.Dispose(loadingProgressCtrl);

                // Selecting Results raises the tab handler, which lets the switch stand only if
                // statsDt has rows; otherwise it falls back to Filter.
                tabCtrl.SelectedTab = resultsTP;
            }));
        }

        #endregion

        #endregion

        #region tabResults

        /// <summary>
        /// Drops the last run's data and redraws the Results tab empty; includedDocEmpWithAllDt is
        /// left as it was.
        /// </summary>
        void resultsTp_clear()
        {
            prescriptionMuRecList = null;
            prescriptionMuRecEmpidSortedList = null;
            statsDt = null;

            resultsTp_reload();
        }

        
        #region ready

        bool resultsTp_ready()
        {
            // Results count as ready only when statsDt has rows.
            if (!EvvoNixTable.NotNullOrEmpty(statsDt))
                return false;

            return true;
        }

        #endregion

        /// <summary>
        /// Rebinds the combo, then sets value 0 with the change event detached, so the reload runs
        /// exactly once, through the explicit call at the end.
        /// </summary>
        void resultsTp_reload()
        {
            resultsTp_doctorCmbBx_reload();

            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
            {
                resultsTp_doctorCmbBx.SelectedIndexChanged -= new EventHandler(resultsTp_doctorCmbBx_SelectedIndexChanged);
                // Value 0 is what the prescription reload treats as all doctors, since it handles
                // an empid of 0 or less that way.
                resultsTp_doctorCmbBx.SelectedValue = 0;
                resultsTp_doctorCmbBx.SelectedIndexChanged += new EventHandler(resultsTp_doctorCmbBx_SelectedIndexChanged);
            }));

            resultsTp_doctorCmbBx_SelectedIndexChanged(null, null);
        }

        void resultsTp_doctorCmbBx_reload()
        {
            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
            {
                resultsTp_doctorCmbBx.DataSource = includedDocEmpWithAllDt;
                resultsTp_doctorCmbBx.ValueMember = "Empid";
                resultsTp_doctorCmbBx.DisplayMember = "EmpName";
            }));
        }

        #region empCmbBx

        /// <summary>
        /// Reloads stats first, then prescriptions, both keyed on the combo's current Empid.
        /// </summary>
        private void resultsTp_doctorCmbBx_SelectedIndexChanged(object sender, EventArgs e)
        {
            resultsTp_statsRtb_reload();
            
            resultsTp_prescriptionLv_reload();
        }
        #endregion

        #region dailyStats

        /// <summary>
        /// Shows the Stats text of the statsDt row that matches the selected Empid. With no stats
        /// the box stays empty; a missing row or an empty Stats value throws.
        /// </summary>
        void resultsTp_statsRtb_reload()
        {
            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(
                    delegate
                    {
                        resultsTp_statsRtb.Text = string.Empty;
                    }));

            if (EvvoNixTable.NotNullOrEmpty(statsDt))
            {
                int empid = 0;

                UIHelper.UIThreadInvokeSync(this, new MethodInvoker(
                        delegate
                        {
                            empid = NORMETOComboBox.getDataRowValueForSelectedItem<int>(resultsTp_doctorCmbBx, "Empid");
                        }));

                // Row filter expression; for example, empid 42 gives "Empid = 42", and only the
                // first match is used.
                DataRow[] dra = statsDt.Select("Empid = " + empid.ToString());

                if (!NORMETOArray.NotNullOrEmpty(dra))
                    throw new Exception();

                DataRow row = dra[0];

                string stats = EvvoNixRow.getStringValueForColumn(row, "Stats");

                if (string.IsNullOrEmpty(stats))
                    throw new Exception();

                UIHelper.UIThreadInvokeSync(this, new MethodInvoker(
                        delegate
                        {
                            resultsTp_statsRtb.Text = stats;
                        }));

            }
        }

        #endregion
        #region lv
        
        /// <summary>
        /// Fills the prescription view for one doctor when the empid is above 0, found in the
        /// empid-sorted list, and with every record otherwise. It then appends a TOTAL row.
        /// </summary>
        void resultsTp_prescriptionLv_reload()
        {
            int empid = 0;

            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(
            delegate
            {
                resultsTp_prescriptionLv.Items.Clear();

                empid = NORMETOComboBox.getDataRowValueForSelectedItem<int>(resultsTp_doctorCmbBx, "Empid");
            }));

            List<MeaningfulUse_Record_EprescribePrescription> searchList = null;

            if (empid > 0)
            {
                MeaningfulUse_Record_EprescribePrescription empMuRec = new MeaningfulUse_Record_EprescribePrescription();
                empMuRec.empid = empid;

                searchList = ValneVo.SearchList_GetAllMatching<MeaningfulUse_Record_EprescribePrescription>(empMuRec, prescriptionMuRecEmpidSortedList, MeaningfulUse_Record_EprescribePrescription.CompareEmpid());
            }
            else
                searchList = prescriptionMuRecList;

            List<ListViewItem> lviList = null;

            string[] subItems = null;
            ListViewItem lvi = null;
            int cnt = 0;

            if (ValneVo.NotNullOrEmpty(searchList))
            {
                foreach (MeaningfulUse_Record_EprescribePrescription mu in searchList)
                {
                    // Records without a prescription are skipped and not counted.
                    if (mu.prescription == null)
                        continue;

                    // The prescription is cast to the Allscripts import type to read its fields;
                    // each string fills one of the 14 columns, in column order.
                    normeto.opti.allscript.Import.Prescription rx = (normeto.opti.allscript.Import.Prescription)mu.prescription;

                    subItems = new string[]
                    {
                        rx.ProviderName,
                        rx.ProviderMessage,
                        rx.CreatedDate,
                        rx.RxDate,
                        rx.PatientName,
                        rx.Medication,
                        rx.Sig,
                        rx.Quantity,
                        rx.RefillQuantity,
                        rx.RxAction,
                        rx.SiteName,
                        rx.TransmissionMethod,
                        rx.FormularyStatusCode,
                        rx.RxScheduleUsed
                    };

                    lvi = new ListViewItem(subItems);
                    lvi.Tag = mu;

                    ValneVo.Add<ListViewItem>(ref lviList, lvi);

                    cnt++;
                }
                
            }

            // Fourteen cells to match the column count, with only the first filled. For example, 3
            // records with one lacking a prescription gives "TOTAL: 2".
            subItems = new string[14];
            subItems[0] = string.Concat("TOTAL: ", cnt.ToString());

            lvi = new ListViewItem(subItems);

            ValneVo.Add<ListViewItem>(ref lviList, lvi);

            if (ValneVo.NotNullOrEmpty(lviList))
            {
                UIHelper.UIThreadInvokeSync(this, new MethodInvoker(
                    delegate
                    {
                        resultsTp_prescriptionLv.Items.AddRange(ValneVo.ToArray<ListViewItem>(lviList));
                    }));
            }
        }
        #endregion
        #endregion
    }
}
