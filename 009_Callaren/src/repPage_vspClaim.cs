/*
 * Loads the VSP claims saved between two optional dates and lists them in a table, filtered by
 * location. The constructor shows the form and calls run. run fetches the claims in doWork on a
 * BackgroundWorker, then workCompleted sets up the location picker and fills the table through
 * reloadData. For each row, reloadData looks up the invoice through a per-form cache and sums
 * billed and paid amounts over the insurances flagged as VSP, which are cached as well. Refresh
 * clears both caches and loads again, while a location change only re-filters the claims already
 * loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using normeto.libs;
using normeto.opti.utilities;
using static normeto.libs.NORMETOAdmin;
using normeto.opti.printing;
using NORMETO.VSP;


namespace Callaren
{
    /// <summary>
    /// Summary description for repPage_vspClaim.
    /// </summary>
    public partial class repPage_vspClaim : Form
    {
        /// <summary>
        /// Start and end of the report range, either of which may be null; they are passed to
        /// admin.getVSP_SavedClaims and shown in labelDate.
        /// </summary>
        DateTime? sday;
        DateTime? eday;
        NORMETOAdmin admin;
        /// <summary>
        /// Receives the audit output of admin.getPatientName and is overwritten for every row
        /// built.
        /// </summary>
        AuditLog_RecordAction.AddWrapper al;

        /// <summary>
        /// Written by doWork on the worker thread and read by reloadData on the UI thread; it stays
        /// null until the first load finishes.
        /// </summary>
        List<VSP_Claim_Extend> claims;

        public repPage_vspClaim(NORMETOAdmin _admin, DateTime? sday, DateTime? eday)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            admin = _admin;
            this.sday = sday;
            this.eday = eday;

            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
            labelDate.Text = displayDate(sday) + " - " + displayDate(eday);

            if (admin.multiLocation) {
                admin.setLocs(cmbLocation, true, false);
            }

            // The form is shown before run so the window appears while the claims load in the
            // background.
            Show();
            run();

            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);

            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Each call creates a new BackgroundWorker; in Windows Forms, RunWorkerCompleted comes
        /// back on the UI thread, so workCompleted may touch controls.
        /// </summary>
        public virtual void run()
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(doWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workCompleted);
            worker.RunWorkerAsync();

            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        public virtual void doWork(object sender, DoWorkEventArgs e)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            AuditLog_RecordAction.AddWrapper workAl;
            claims = admin.getVSP_SavedClaims(sday, eday, out workAl);

            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        public virtual void workCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            // The location controls are revealed, and the change handler attached, only after
            // claims is set, so a selection change cannot re-filter before data exists.
            if (admin.multiLocation) {
                cmbLocation.Visible = true;
                lblLoc.Visible = true;
                admin.setLocs(cmbLocation, true, false);
                cmbLocation.SelectedIndexChanged += cmbLocation_Changed;
            }
            reloadData();

            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Filter rule: a location id of 0 lists every claim, a claim without an invoice counts as
        /// location 1, and otherwise the invoice locid must match. For example, with location 2 an
        /// invoice at locid 2 is shown, and a claim with no invoice is hidden.
        /// </summary>
        private void reloadData() {
            int loc = getLocationID();

            mainTable.Items.Clear();
            foreach (VSP_Claim_Extend c in claims) {
                Invoice inv = getInvoice(c.invoiceid);

                if (loc == 0 || ((inv == null && loc == 1) || (inv != null && loc == inv.locid))) {
                    // Remaining is billed minus paid over the VSP insurances; billed 12000 and
                    // paid 9000 give 3000, and both are formatted by displayMoney.
                    long ib = getVSPBilled(inv);
                    long amtres = ib - getVSPPaid(inv);

                    // Values follow the column header order: the member name fills "Primary",
                    // vsrnumber fills "Auth #", and Loc ID shows 1 when there is no invoice,
                    // matching the filter rule.
                    System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(new string[] {
                        admin.getPatientName(c.acctid, out al),
                        c.member.name.firstName + " " + c.member.name.lastName,
                        c.vsrnumber,
                        c.invoiceid.ToString(),
                        Convert.ToString(inv == null ? 1:inv.locid),
                        inv == null ? "" : displayDate(inv.date),
                        displayDate(c.datet),
                        displayMoney(ib, false),
                        displayMoney(amtres, false),
                    });

                    // The claim is kept on the row so a double-click can read its account and
                    // invoice ids.
                    lvi.Tag = c;
                    mainTable.Items.Add(lvi);
                }
            }
        }

        /// <summary>
        /// Builds once, from admin.getInsurances, the ids of insurances with IsVSPInsurance set,
        /// and reuses them until refresh clears the list. An empty list makes every billed and paid
        /// total zero.
        /// </summary>
        private List<int> getVSPInsuranceInsIds() {
            if (_vspinsids != null) {
                return _vspinsids;
            }
            Insurance[] insList = admin.getInsurances();
            _vspinsids = new List<int>();
            _vspinsids.AddRange(insList.Where(s => s.IsVSPInsurance).Select(s => s.insid));
            return _vspinsids;
        }

        /// <summary>
        /// A missing invoice counts as 0 billed; otherwise getInsBilled is summed across every VSP
        /// insurance id.
        /// </summary>
        private long getVSPBilled(Invoice inv) {
            if (inv == null) {
                return 0;
            }

            long total = 0;
            foreach (int insid in getVSPInsuranceInsIds()) {
                total += inv.getInsBilled(insid);
            }

            return total;
        }

        /// <summary>
        /// Same summing as getVSPBilled, using getPaidIns, so billed and paid cover the same
        /// insurances.
        /// </summary>
        private long getVSPPaid(Invoice inv) {
            if (inv == null) {
                return 0;
            }

            long total = 0;
            foreach (int insid in getVSPInsuranceInsIds()) {
                total += inv.getPaidIns(insid);
            }

            return total;
        }

        /// <summary>
        /// Memoizes invoices by id, null results included, so each invoice is fetched once per load
        /// and location changes reuse the lookups.
        /// </summary>
        private Invoice getInvoice(int invoiceid) {
            if (listInv == null) listInv = new Dictionary<int, Invoice>();
            if (listInv.ContainsKey(invoiceid)) return listInv[invoiceid];

            List<AuditLog_RecordAction.AddWrapper> _al = new List<AuditLog_RecordAction.AddWrapper>();
            Invoice inv = admin.getInvoiceWithTrans(invoiceid, out _al);
            listInv.Add(invoiceid, inv);
            return inv;
        }

        /// <summary>
        /// Location 1 is used when the admin is not multi-location or nothing is selected;
        /// otherwise the selected location's locid is used.
        /// </summary>
        private int getLocationID() {
            if (!admin.multiLocation || cmbLocation.SelectedIndex == -1) {
                return 1;
            } else {
                return ((NORMETOLocation) cmbLocation.SelectedItem).locid;
            }
        }

        /// <summary>
        /// Prints the table, its titles and the location controls when the table is visible, or
        /// else the whole form. Nothing prints unless admin.getPrinterSettings returns settings,
        /// and admin.getPrintPreview chooses between preview and direct printing.
        /// </summary>
        private void printBtn_Click(object sender, EventArgs e) {
            try {
                this.AutoScrollPosition = new System.Drawing.Point(0, 0);

                CNIPrinter p;
                System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
                pd.DocumentName = "VSP Claims Report";

                List<AuditLog_RecordAction.AddWrapper> al = null;

                if (mainTable.Visible) {
                    p = new CNIPrinter(null, 0.90f);
                    p.ct.Add(mainTable);
                    p.ct.Add(label1);
                    p.ct.Add(labelDate);
                    p.ct.Add(cmbLocation);
                    p.ct.Add(lblLoc);

                    if (cmbLocation.Visible) {
                        p.ct.Add(cmbLocation);
                        p.ct.Add(lblLoc);
                    }
                } else {
                    p = new CNIPrinter(this, 0.90f);
                }

                pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(p.print_PrintPage);
                PrintPreviewDialog ppvw = new PrintPreviewDialog();
                ppvw.Document = pd;
                ppvw.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
                // The preview window is sized to match this form.
                ppvw.SetBounds(20, 20, this.Width, this.Height);

                System.Drawing.Printing.PrinterSettings ps = admin.getPrinterSettings();

                if (ps != null) {
                    AuditLog_RecordAction.convertAndAdd2(al, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                    pd.PrinterSettings = ps;
                    pd.DefaultPageSettings = ps.DefaultPageSettings;
                    if (admin.getPrintPreview()) {
                        ppvw.ShowDialog();
                    } else {
                        pd.Print();
                    }
                }
            }
            catch (System.Drawing.Printing.InvalidPrinterException) {
                // Any other exception ends the click without a message.
                Utilities.showInvalidPrinterMessageBox();
            }
            catch (Exception) {
            }
        }

        private void printToFileBtn_Click(object sender, EventArgs e) {
            Utilities.printToFile(mainTable, "vspClaims");
        }

        /// <summary>
        /// Caches for the VSP insurance ids and the invoices; null means not yet loaded, and
        /// refresh resets both.
        /// </summary>
        List<int> _vspinsids;
        Dictionary<int, Invoice> listInv;
        /// <summary>
        /// Opens the invoice of the selected claim, using the account and invoice ids taken from
        /// the row's Tag; failures are ignored.
        /// </summary>
        private void mainTable_DoubleClick(object sender, EventArgs e)
        {
            if (mainTable.SelectedItems.Count > 0 && mainTable.SelectedItems[0].Tag != null)
                try { admin.loadMainEH(this, new loadMainEventArgs(Utilities.mwtype.Invoice, ((VSP_Claim_Extend) mainTable.SelectedItems[0].Tag).acctid, ((VSP_Claim_Extend) mainTable.SelectedItems[0].Tag).invoiceid)); }
                catch (Exception) { }
        }

        /// <summary>
        /// The caches are cleared before run so that invoices and VSP insurance flags are read
        /// again along with the claims.
        /// </summary>
        private void refreshBtn_Click(object sender, EventArgs e) {
            listInv = null;
            _vspinsids = null;
            run();
        }

        /// <summary>
        /// Re-filters the loaded claims; invoice lookups come from the cache rather than from
        /// admin.
        /// </summary>
        private void cmbLocation_Changed(object sender, EventArgs e) {
            reloadData();
        }
    }
}
