/*
 * Shows the print history records of one invoice in a list view, loading them in the background.
 * The constructor stores the invoice id, builds the controls and calls reload. reload disables the
 * controls and starts a BackgroundWorker whose DoWork fills hcfaPrintList; its completion handler
 * calls postReload, which fills the list and re-enables the controls. Insurance and employee
 * lookups are cached in fields across reloads. The Refresh button repeats the load, and Print to
 * File exports the rows currently shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using normeto.libs;
using normeto.opti.utilities;

namespace Callaren
{
    public class billPage_cmsExpHist : Form
    {
        private int invoiceid;
        /// <summary>
        /// Kept ordered by Insurance.CompareId, the comparer used for both lookup and insertion in
        /// populateActionLV, so cached entries stay findable.
        /// </summary>
        private List<Insurance> insList;

        List<normeto.libs.HCFA_print> hcfaPrintList;
        /// <summary>
        /// Set through the out parameter of getHCFA_print in bw_DoWork and passed to the audit log
        /// when the rows are displayed.
        /// </summary>
        private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapHcfaPrintList;

        /// <summary>
        /// Stays null until the first getEmpName call, then is reused for every later row and
        /// reload.
        /// </summary>
        normeto.libs.Employee[] emps;

        public billPage_cmsExpHist(int invoiceid)
        {
            components = null;
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            this.invoiceid = invoiceid;

            insList = new List<Insurance>();
            ValneVo.Sort<Insurance>(ref insList, Insurance.CompareId());

            InitializeComponent();

            reload();

            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// The list view and both buttons are disabled first, so the list cannot be exported or
        /// reloaded again while hcfaPrintList is being replaced; postReload turns them back on.
        /// </summary>
        private void reload()
        {
            loadingLbl.Visible = true;
            actionLV.Enabled = false;
            printToFileBtn.Enabled = false;
            refreshBtn.Enabled = false;

            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);

            bw.RunWorkerAsync();
        }

        private void postReload()
        {
            loadingLbl.Visible = false;
            populateActionLV();
            actionLV.Enabled = true;
            refreshBtn.Enabled = true;
            printToFileBtn.Enabled = true;
        }

        /// <summary>
        /// With a null or empty hcfaPrintList the view is just cleared and no audit entry is
        /// written.
        /// </summary>
        private void populateActionLV()
        {
            actionLV.Items.Clear();

            if (ValneVo.NotNullOrEmpty(hcfaPrintList))
            {
                // One audit entry covers the whole batch of displayed rows, written before any row
                // is added.
                normeto.libs.AuditLog_RecordAction.convertAndAdd2(this.alAddWrapHcfaPrintList, normeto.libs.NORMETOAdmin.DataActionType.View, "Displaying", "in list");

                foreach (var print in hcfaPrintList)
                {
                    string insName = "Unknown";
                    // On a cache miss the insurance is fetched once and inserted in sorted order,
                    // so later rows with the same insid are served from insList.
                    Insurance ins = ValneVo.SearchList_GetFirstMatching<Insurance>(new Insurance(print.insid, null),
                                                                                   insList, Insurance.CompareId());
                    if (ins == null)
                    {
                        ins = NORMETOAdmin.Admin.getInsurance(print.insid);
                        ValneVo.InsertIntoSortedList<Insurance>(ref insList, ins, Insurance.CompareId());
                    }
                    if (ins != null) // It could still be null
                    {
                        // A top-level insurance (ParentId 0 or below) shows its Name; one with
                        // ParentId 5 shows its PlanName instead.
                        insName = (ins.ParentId < 1 ? ins.Name : ins.PlanName);
                    }

                    // Cell order must match the column order set in InitializeComponent:
                    // insurance, date, time, action type, employee, batch id.
                    var item = new ListViewItem(new[] { insName, NORMETOAdmin.displayDate(print.date), NORMETOAdmin.displayTime(print.time), normeto.libs.HCFA_print.getPtype(print.ptype), getEmpName(print.empid), print.batchid.ToString() });
                    actionLV.Items.Add(item);
                }
            }
        }
        /// <summary>
        /// Scans the cached employees in order and returns the initials of the first one with a
        /// matching id, or an empty string when none matches.
        /// </summary>
        public String getEmpName(int empid)
        {
            if (emps == null)
                emps = NORMETOAdmin.Admin.getAllEmps(false);

            for (int i = 0; i < emps.Length; i++)
                if (emps[i].empid == empid)
                    return emps[i].initials;

            return "";
        }

        void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread and only assigns fields; the controls are touched only
            // later in postReload.
            hcfaPrintList = NORMETOArray.ToList<HCFA_print>(NORMETOAdmin.Admin.getHCFA_print(invoiceid, out alAddWrapHcfaPrintList), false);
        }
        void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            postReload();
        }

        private void refreshBtn_Click(object sender, EventArgs e)
        {
            reload();
        }

        private void printToFileBtn_Click(object sender, EventArgs e)
        {
            // Exports what actionLV currently shows, that is, the rows from the last completed
            // load.
            Utilities.printToFile(actionLV, "claims_print_rep");
        }

        private Button printToFileBtn;
        private NORMETOListView actionLV;
        private ColumnHeader dateColumnHeader;
        private ColumnHeader timeColumnHeader;
        private ColumnHeader actionTypeColumnHeader;
        private ColumnHeader batchIdColumnHeader;
        private ColumnHeader insColumnHeader;
        private Button refreshBtn;
        private Label loadingLbl;
        private ColumnHeader empColumnHeader;
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(billPage_cmsExpHist));
            this.printToFileBtn = new System.Windows.Forms.Button();
            this.actionLV = new normeto.libs.NORMETOListView();
            this.insColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.dateColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.timeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.actionTypeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.batchIdColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.refreshBtn = new System.Windows.Forms.Button();
            this.loadingLbl = new System.Windows.Forms.Label();
            this.empColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // printToFileBtn
            // 
            this.printToFileBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.printToFileBtn.BackColor = System.Drawing.Color.Navy;
            this.printToFileBtn.Enabled = false;
            this.printToFileBtn.ForeColor = System.Drawing.Color.White;
            this.printToFileBtn.Location = new System.Drawing.Point(728, 4);
            this.printToFileBtn.Name = "printToFileBtn";
            this.printToFileBtn.Size = new System.Drawing.Size(79, 23);
            this.printToFileBtn.TabIndex = 480;
            this.printToFileBtn.Text = "Print to File";
            this.printToFileBtn.UseVisualStyleBackColor = false;
            this.printToFileBtn.Click += new System.EventHandler(this.printToFileBtn_Click);
            // 
            // actionLV
            // 
            this.actionLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.actionLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.insColumnHeader,
            this.dateColumnHeader,
            this.timeColumnHeader,
            this.actionTypeColumnHeader,
            this.empColumnHeader,
            this.batchIdColumnHeader});
            this.actionLV.Enabled = false;
            this.actionLV.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.actionLV.GridLines = true;
            this.actionLV.Location = new System.Drawing.Point(5, 30);
            this.actionLV.MultiSelect = false;
            this.actionLV.Name = "actionLV";
            this.actionLV.Size = new System.Drawing.Size(802, 171);
            this.actionLV.TabIndex = 479;
            this.actionLV.UseCompatibleStateImageBehavior = false;
            this.actionLV.View = System.Windows.Forms.View.Details;
            // 
            // insColumnHeader
            // 
            this.insColumnHeader.Text = "Insurance";
            this.insColumnHeader.Width = 210;
            // 
            // dateColumnHeader
            // 
            this.dateColumnHeader.Text = "Date";
            this.dateColumnHeader.Width = 89;
            // 
            // timeColumnHeader
            // 
            this.timeColumnHeader.Text = "Time";
            this.timeColumnHeader.Width = 83;
            // 
            // actionTypeColumnHeader
            // 
            this.actionTypeColumnHeader.Text = "Action Type";
            this.actionTypeColumnHeader.Width = 149;
            // 
            // batchIdColumnHeader
            // 
            this.batchIdColumnHeader.Text = "Batch ID";
            this.batchIdColumnHeader.Width = 98;
            // 
            // refreshBtn
            // 
            this.refreshBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.refreshBtn.BackColor = System.Drawing.Color.Navy;
            this.refreshBtn.Enabled = false;
            this.refreshBtn.ForeColor = System.Drawing.Color.White;
            this.refreshBtn.Location = new System.Drawing.Point(660, 4);
            this.refreshBtn.Name = "refreshBtn";
            this.refreshBtn.Size = new System.Drawing.Size(62, 23);
            this.refreshBtn.TabIndex = 481;
            this.refreshBtn.Text = "Refresh";
            this.refreshBtn.UseVisualStyleBackColor = false;
            this.refreshBtn.Click += new System.EventHandler(this.refreshBtn_Click);
            // 
            // loadingLbl
            // 
            this.loadingLbl.AutoSize = true;
            this.loadingLbl.BackColor = System.Drawing.SystemColors.Control;
            this.loadingLbl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.loadingLbl.ForeColor = System.Drawing.Color.Navy;
            this.loadingLbl.Location = new System.Drawing.Point(287, 104);
            this.loadingLbl.Name = "loadingLbl";
            this.loadingLbl.Size = new System.Drawing.Size(72, 19);
            this.loadingLbl.TabIndex = 482;
            this.loadingLbl.Text = "Loading";
            this.loadingLbl.Visible = false;
            // 
            // empColumnHeader
            // 
            this.empColumnHeader.Text = "Emp";
            // 
            // billPage_cmsExpHist
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(812, 206);
            this.Controls.Add(this.loadingLbl);
            this.Controls.Add(this.refreshBtn);
            this.Controls.Add(this.printToFileBtn);
            this.Controls.Add(this.actionLV);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(660, 245);
            this.Name = "billPage_cmsExpHist";
            this.Text = "CMS Export History";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
