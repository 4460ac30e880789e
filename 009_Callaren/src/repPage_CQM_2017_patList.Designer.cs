using normeto.libs;
using normeto.libs.CQM;
using normeto.opti.utilities;
using VelteRix;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace Callaren
{
    public class repPage_CQM_2017_patList : Form
    {
        //* EXTERNAL DATA

        private List<int> acctidList;
        public List<Calculator_Task.PatientResult_Smallest> patientResultAcctidSortedList;

        //* INTERNAL DATA

        public Task Proc
        {
            get
            {
                if (proc == null)
                    proc = new Task();
                return proc;
            }
        }
        Task proc;

        private static List<Type> ctrlTypeList = new List<Type>() {
            typeof(TabControl), typeof(ComboBox), typeof(ListView), typeof(TextBox), typeof(Button), typeof(CheckBox), typeof(RadioButton), typeof(DateTimePicker)};

        LoadingProgressCtrl loadingProgressCtrl;

        NORMETOListView lv;
        ColumnHeader acctidCol;       
        ColumnHeader nameCol;
        Button printBtn;
        Button exportCsvBtn;
        Button exportExcelBtn;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        //* CTORS

        public repPage_CQM_2017_patList()
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            InitializeComponent();
            Shown += new EventHandler(this_Shown);

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        public repPage_CQM_2017_patList(List<int> acctidList, List<Calculator_Task.PatientResult_Smallest> patientResultAcctidSortedList)
            : this()
        {
            this.acctidList = acctidList;
            this.patientResultAcctidSortedList = patientResultAcctidSortedList;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose ( bool disposing )
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            if ( disposing && ( components != null ) )
            {
                components.Dispose ();
            }
            base.Dispose ( disposing );

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_CQM_2017_patList));
            lv = new normeto.libs.NORMETOListView();
            acctidCol = new System.Windows.Forms.ColumnHeader();
            nameCol = new System.Windows.Forms.ColumnHeader();
            printBtn = new System.Windows.Forms.Button();
            exportCsvBtn = new System.Windows.Forms.Button();
            exportExcelBtn = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // lv
            // 
            lv.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { acctidCol, nameCol });
            lv.FullRowSelect = true;
            lv.GridLines = true;
            lv.Location = new System.Drawing.Point(0, 79);
            lv.Name = "lv";
            lv.Size = new System.Drawing.Size(557, 361);
            lv.TabIndex = 0;
            lv.UseCompatibleStateImageBehavior = false;
            lv.View = System.Windows.Forms.View.Details;
            lv.MouseDoubleClick += lv_MouseDoubleClick;
            // 
            // acctidCol
            // 
            acctidCol.Text = "Acctid";
            // 
            // nameCol
            // 
            nameCol.Text = "Name";
            nameCol.Width = 461;
            // 
            // printBtn
            // 
            printBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            printBtn.BackColor = System.Drawing.Color.Navy;
            printBtn.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            printBtn.ForeColor = System.Drawing.Color.White;
            printBtn.Location = new System.Drawing.Point(438, 51);
            printBtn.Name = "printBtn";
            printBtn.Size = new System.Drawing.Size(116, 22);
            printBtn.TabIndex = 541;
            printBtn.Text = "Print";
            printBtn.UseVisualStyleBackColor = false;
            printBtn.Click += printBtn_Click;
            // 
            // exportCsvBtn
            // 
            exportCsvBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            exportCsvBtn.BackColor = System.Drawing.Color.Navy;
            exportCsvBtn.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            exportCsvBtn.ForeColor = System.Drawing.Color.White;
            exportCsvBtn.Location = new System.Drawing.Point(438, 27);
            exportCsvBtn.Name = "exportCsvBtn";
            exportCsvBtn.Size = new System.Drawing.Size(116, 22);
            exportCsvBtn.TabIndex = 540;
            exportCsvBtn.Text = "Export (csv)";
            exportCsvBtn.UseVisualStyleBackColor = false;
            exportCsvBtn.Click += exportCsvBtn_Click;
            // 
            // exportExcelBtn
            // 
            exportExcelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            exportExcelBtn.BackColor = System.Drawing.Color.Navy;
            exportExcelBtn.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            exportExcelBtn.ForeColor = System.Drawing.Color.White;
            exportExcelBtn.Location = new System.Drawing.Point(438, 3);
            exportExcelBtn.Name = "exportExcelBtn";
            exportExcelBtn.Size = new System.Drawing.Size(116, 22);
            exportExcelBtn.TabIndex = 539;
            exportExcelBtn.Text = "Export Excel (xls)";
            exportExcelBtn.UseVisualStyleBackColor = false;
            exportExcelBtn.Click += exportExcelBtn_Click;
            // 
            // repPage_CQM_2017_patList
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(557, 440);
            Controls.Add(printBtn);
            Controls.Add(exportCsvBtn);
            Controls.Add(exportExcelBtn);
            Controls.Add(lv);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MinimumSize = new System.Drawing.Size(573, 479);
            Name = "repPage_CQM_2017_patList";
            Text = "Patient List";
            ResumeLayout(false);

        }

        #endregion

        private void this_Shown(object sender, EventArgs e)
        {
            reload(acctidList, patientResultAcctidSortedList);
        }

        private void reload(List<int> acctidList, List<Calculator_Task.PatientResult_Smallest> patientResultAcctidSortedList)
        {
            NORMETOControl.enable(false, null, ctrlTypeList, this);

            loadingProgressCtrl = new LoadingProgressCtrl();
            loadingProgressCtrl.Dock = DockStyle.Fill;
            Controls.Add(loadingProgressCtrl);
            loadingProgressCtrl.BringToFront();

            Task.TaskData taskData = new Task.TaskData(acctidList, patientResultAcctidSortedList, reload_complete, new List<object>() { loadingProgressCtrl });

            Proc.runTask(taskData);
        }

        private void reload_complete(Task.TaskData procWrap)
        {
            if (procWrap == null)
                throw new Exception();

            lv_reload(procWrap.PatientResultNameSortedList_output);

            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(() =>
            {
                NORMETOControl.enable(true, null, ctrlTypeList, this);
                Controls.Remove(loadingProgressCtrl);
                BasicUtilities.Dispose(loadingProgressCtrl);

                if (procWrap.errorTracker != null && procWrap.errorTracker.ContainsFatalError)
                    CustomMessageBox.ShowBox("Error", procWrap.errorTracker.ErrorMsg);
            }));
        }

        private void lv_reload(List<Calculator_Task.PatientResult_Smallest> patientResultList)
        {
            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate { lv.Items.Clear(); }));

            List<ListViewItem> lviList = null;

            if (patientResultList != null && ValneVo.NotNullOrEmpty<Calculator_Task.PatientResult_Smallest>(patientResultList))
            {
                foreach (Calculator_Task.PatientResult_Smallest patientResult in patientResultList)                
                {
                    string[] strArr = new string[]{ patientResult.Acctid.ToString(), patientResult.PatientName};
                    ListViewItem lvi = new ListViewItem(strArr);
                    lvi.Tag = patientResult.Acctid;
                    ValneVo.Add(ref lviList, lvi);
                }
            }

            string[] strArr2 = new string[] { "TOTAL: " + ValneVo.getCount<Calculator_Task.PatientResult_Smallest>(patientResultList).ToString(), null };
            ListViewItem lvi2 = new ListViewItem(strArr2);
            ValneVo.Add(ref lviList, lvi2);

            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate { lv.Items.AddRange(lviList.ToArray()); }));
        }

        private void exportExcelBtn_Click(object sender, EventArgs e)
        {
            Export.ExcelWorkbook wb = new Export.ExcelWorkbook();
            wb.addSheet(lv, "GarteLix-CQMReport-PatientList");
            wb.outputFile("GarteLix-CQMReport-PatientList");
        }

        private void exportCsvBtn_Click(object sender, EventArgs e)
        {
            normeto.libs.Utilities2.printToFile(lv, "GarteLix-CQMReport-PatientList", null, (AuditLog_RecordAction.AddWrapper)null);
        }

        private void printBtn_Click(object sender, EventArgs e)
        {
            try
            {
                this.AutoScrollPosition = new System.Drawing.Point(0, 0);

                PrintDocument pd = new PrintDocument();
                pd.DocumentName = "GarteLix-CQMReport-PatientList";

                CNIPrinter printer = new CNIPrinter(null, 0.85f);
                printer.ct.Add(lv);

                pd.PrintPage += new PrintPageEventHandler(printer.print_PrintPage);

                PrintPreviewDialog oPrintPreviewDialog = new PrintPreviewDialog();
                oPrintPreviewDialog.Document = pd;
                oPrintPreviewDialog.FormBorderStyle = FormBorderStyle.Fixed3D;
                oPrintPreviewDialog.SetBounds(20, 20, this.Width, this.Height);

                PrinterSettings ps = NORMETOAdmin.Admin.getPrinterSettings();
                if (ps != null)
                {
                    pd.PrinterSettings = ps;
                    pd.DefaultPageSettings = ps.DefaultPageSettings;
                    if (NORMETOAdmin.Admin.getPrintPreview())
                    {
                        oPrintPreviewDialog.ShowDialog();
                    }
                    else
                    {
                        pd.Print();
                    }
                }
            }
            catch (System.Drawing.Printing.InvalidPrinterException)
            {
                normeto.opti.utilities.Utilities.showInvalidPrinterMessageBox();
            }
            catch (Exception)
            {
            }
        }        

        private void lv_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.lv.SelectedItems != null &&
                this.lv.SelectedItems.Count >= 1 && this.lv.SelectedItems[0].Tag != null &&
                this.lv.SelectedItems[0].Tag is int)
            {
                int acctid = (int)this.lv.SelectedItems[0].Tag;
                if (acctid < 0)
                    return;

                NORMETOAdmin.Admin.loadMainPage(new loadMainEventArgs(normeto.opti.utilities.Utilities.mwtype.NONE, acctid));
            }
        }

        //* TASK

        public class Task : NORMETOTask
        {
            public static void matchCqmPatientResultsWithAcctids(NORMETOTaskData data)
            {
                if (data == null || !(data is TaskData))
                    throw new Exception();

                TaskData taskData = (TaskData)data;

                if (ThreadWrapper.cancelled(taskData.threadWrap))
                    return;

                //* Loading Progress

                LoadingProgressCtrl loadingProgressCtrl = null;

                if (ValneVo.NotNullOrEmpty<object>(taskData.ctrlList))
                {
                    foreach (object ctrl in taskData.ctrlList)
                    {
                        if (ctrl is LoadingProgressCtrl)
                        {
                            loadingProgressCtrl = (LoadingProgressCtrl)ctrl;
                            break;
                        }
                    }
                }

                ProgressTracker progressTracker = new ProgressTracker(loadingProgressCtrl, 1);
                if (loadingProgressCtrl != null)
                    loadingProgressCtrl.initFromProgressTracker(progressTracker, taskData.threadWrap);

                //* Match each acctid with its patient result.

                if (ValneVo.NotNullOrEmpty<int>(taskData.AcctidList) == false
                    || ValneVo.NotNullOrEmpty<Calculator_Task.PatientResult_Smallest>(taskData.PatientResultAcctidSortedList) == false)
                    return;

                progressTracker.TotalActions = taskData.AcctidList.Count;

                List<Calculator_Task.PatientResult_Smallest> matchedList = null;

                foreach (int acctid in taskData.AcctidList)
                {
                    Calculator_Task.PatientResult_Smallest searchKey = new Calculator_Task.PatientResult_Smallest(acctid);
                    Calculator_Task.PatientResult_Smallest match = ValneVo.SearchList_GetFirstMatching<Calculator_Task.PatientResult_Smallest>(
                        searchKey, taskData.PatientResultAcctidSortedList, Calculator_Task.PatientResult_Smallest.CompareAcctid());

                    if (match != null)
                    {
                        Calculator_Task.PatientResult_Smallest matchCopy = new Calculator_Task.PatientResult_Smallest(match.Acctid, match.PatientName);
                        ValneVo.InsertIntoSortedList<Calculator_Task.PatientResult_Smallest>(ref matchedList, matchCopy, Calculator_Task.PatientResult_Smallest.CompareAcctid());
                    }

                    progressTracker.incrementAction();
                }

                //* Output sorted by name.

                ValneVo.Sort<Calculator_Task.PatientResult_Smallest>(ref matchedList, Calculator_Task.PatientResult_Smallest.CompareName());
                taskData.PatientResultNameSortedList_output = matchedList;
            }

            public static void taskCompleted(NORMETOTaskData data)
            {
                if (data == null || !(data is TaskData))
                    throw new Exception();

                TaskData taskData = (TaskData)data;

                if (taskData.TaskCompleteProp != null)
                    taskData.TaskCompleteProp(taskData);
            }

            public Task()
            {
            }

            public class TaskData : NORMETOTaskData
            {
                private TaskType task;
                private List<int> acctidList;
                private List<Calculator_Task.PatientResult_Smallest> patientResultAcctidSortedList;
                private TaskComplete taskComplete;
                private List<Calculator_Task.PatientResult_Smallest> patientResultNameSortedList_output;

                public TaskType TaskProp
                {
                    get { return task; }
                }

                public List<int> AcctidList
                {
                    get { return acctidList; }
                }

                public List<Calculator_Task.PatientResult_Smallest> PatientResultAcctidSortedList
                {
                    get { return patientResultAcctidSortedList; }
                }

                public TaskComplete TaskCompleteProp
                {
                    get { return taskComplete; }
                    set { taskComplete = value; }
                }

                public List<Calculator_Task.PatientResult_Smallest> PatientResultNameSortedList_output
                {
                    get { return patientResultNameSortedList_output; }
                    set { patientResultNameSortedList_output = value; }
                }

                public TaskData(List<int> acctidList, List<Calculator_Task.PatientResult_Smallest> patientResultAcctidSortedList, TaskComplete taskComplete, List<object> ctrlList)
                    : base(new NORMETOTaskData.TaskAction(Task.matchCqmPatientResultsWithAcctids), new NORMETOTaskData.TaskCompleted(Task.taskCompleted), null, false, true, false, ctrlList)
                {
                    this.async = true;
                    this.task = TaskType.MatchCqmPatientResultsWithAcctids;
                    this.acctidList = acctidList;
                    this.patientResultAcctidSortedList = patientResultAcctidSortedList;
                    this.taskComplete = taskComplete;
                }

                public delegate void TaskComplete(TaskData procWrap);
            }

            public enum TaskType
            {
                MatchCqmPatientResultsWithAcctids = 0,
            }
        }
    }
}
