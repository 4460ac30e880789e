using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using File = System.IO.File;
using System.Text;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Insight3
{
    // Members of repPage_pd that its pieces call and that no copy declares.
    public partial class repPage_pd : Form
    {
        /// <summary>The employee with empid; null for 0 or an unknown id. The list is loaded once.</summary>
        private Employee getDoctor(int empid)
        {
            if (empid == 0) return null;
            if (emps == null) emps = admin.getAllEmps();
            for (int i = 0; i < emps.Length; i++)
                if (emps[i].empid == empid) return emps[i];
            return null;
        }

        /// <summary>The name of the patient's doctor empid, or "No Primary Doctor".</summary>
        private string getDoctorName(int empid)
        {
            Employee dr = getDoctor(empid);
            return dr != null ? dr.ToString() : "No Primary Doctor";
        }

        /// <summary>The employee with empid in emps; null when he is not there.</summary>
        private static Employee getEmp(int empid, Employee[] emps)
        {
            if (emps != null)
                for (int i = 0; i < emps.Length; i++)
                    if (emps[i].empid == empid) return emps[i];
            return null;
        }

        /// <summary>The name of the employee with empid in emps; "" when he is not there.</summary>
        private static string getEmpNameFromID(int empid, Employee[] emps)
        {
            Employee emp = getEmp(empid, emps);
            return emp != null ? emp.ToString() : "";
        }

        /// <summary>The insurance with insid; null for 0 or an unknown id. The list is loaded once.</summary>
        private Insurance getInsurance(int insid)
        {
            if (insid == 0) return null;
            if (ins2 == null) ins2 = admin.getInsurances();
            for (int i = 0; i < ins2.Length; i++)
                if (ins2[i].insid == insid) return ins2[i];
            return null;
        }

        /// <summary>The initials of the employee with empid in emps; "" when he is not there.</summary>
        private static string getEmpInitialsfromID(int empid, Employee[] emps)
        {
            Employee emp = getEmp(empid, emps);
            return emp != null ? emp.initials : "";
        }

        /// <summary>The company settings, read once for this report.</summary>
        private Company getCompLocal()
        {
            if (privateComp == null) privateComp = admin.getComp();
            return privateComp;
        }

        /// <summary>Reads the company settings the static print handlers use.</summary>
        private static void getCompStatic()
        {
            compStatic = admin.getComp();
        }

        /// <summary>The invoice's diagnosis codes as printDiagCodes2 takes them: code, description.</summary>
        private static string[][] getDiagsStr(Invoice inv)
        {
            if (inv == null || inv.Diags == null) return new string[0][];
            string[][] dc = new string[inv.Diags.Count][];
            for (int i = 0; i < dc.Length; i++)
                dc[i] = new string[] { inv.Diags[i].code, inv.Diags[i].diag };
            return dc;
        }

        /// <summary>Clicking the same column again flips the direction.</summary>
        private void columnClick(object sender, ColumnClickEventArgs e)
        {
            if (pop_up == e.Column)
                ascend = !ascend;
            pop_up = e.Column;
            listView1.ListViewItemSorter = new ListViewItemComparer(e.Column, ascend);
        }

        /// <summary>
        /// Loads the invoices of every patient with a balance (a credit in the credit view; every
        /// invoice up to fromDate in the as-of-date view), keeps the charges and payments since
        /// each account last settled (getPastDueInvoices) and builds one summary a patient, with
        /// its entries in transactions, into patientFullList.
        /// </summary>
        public virtual void doWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            name = "Loading Invoices";
            worker.ReportProgress(0);
            getCompStatic();
            emps = admin.getAllEmps();
            ins = admin.getInsurances();
            // printNotes reads the statement layout type (pdtype) from iv.
            iv = admin.getInvoiceView(Math.Max(1, admin.locid));
            AuditLog_RecordAction.AddWrapper alInv = null, alTrans = null, alTransP = null;
            Invoice[] invs;
            if (fromDate != null)
                invs = admin.getAllInvoice(null, fromDate, false, worker, false, out alInv, out alTrans, out alTransP);
            else
            {
                int[] ids = admin.getPatientPastDue(credit);
                invs = ids == null || ids.Length == 0 ? new Invoice[0] : admin.getInvoices(ids, null, true, worker, out alInv, out alTrans, out alTransP);
            }
            if (worker.CancellationPending || invs == null) return;
            List<Invoice> invList = new List<Invoice>(invs);
            invList.Sort(new InvoiceComparer());
            name = "Finding Past Due Balances";
            List<BalHelp> entries = getPastDueInvoices(invList, worker);
            entries.Sort(new BalHelpComparer());
            entries = removePaidOnMultiInvoices(entries);

            Dictionary<int, List<BalHelp>> byAcct = new Dictionary<int, List<BalHelp>>();
            List<int> order = new List<int>();
            foreach (BalHelp bh in entries)
            {
                List<BalHelp> l;
                if (!byAcct.TryGetValue(bh.acctid, out l)) { l = new List<BalHelp>(); byAcct[bh.acctid] = l; order.Add(bh.acctid); }
                l.Add(bh);
            }
            name = "Loading Patients";
            worker.ReportProgress(90);
            AuditLog_RecordAction.AddWrapper alPats = null;
            Patient[] pats = order.Count == 0 ? new Patient[0] : admin.getPatients(order.ToArray(), out alPats);
            Dictionary<int, Patient> patById = new Dictionary<int, Patient>();
            if (pats != null)
                foreach (Patient p in pats)
                    if (p != null) patById[p.acctid] = p;

            List<BalHelp> list = new List<BalHelp>();
            foreach (int acct in order)
            {
                List<BalHelp> l = byAcct[acct];
                Patient p;
                if (!patById.TryGetValue(acct, out p)) continue;
                long tot = 0;
                foreach (BalHelp bh in l) { tot += bh.pat_bal; bh.patient = p; }
                if (credit ? tot >= 0 : tot <= 0) continue;
                BalHelp last = l[l.Count - 1];
                BalHelp sum = new BalHelp(last.locid, l[0].date, last.inv_date, last.invoiceid, last.empid, acct, tot, fromDate, 0);
                sum.transactions = l;
                sum.patient = p;
                sum.invoice = last.invoice;
                calcPastDue(sum);
                if (checkPaymentPlansResetPastDueToLastPayment) sum.setToLastPayment(fromDate);
                list.Add(sum);
            }
            patientFullList = list;
            worker.ReportProgress(100);
        }

        /// <summary>
        /// Lists the loaded patients whose age bucket is ticked (All ticks every one), of the chosen
        /// provider when "Only Provider" is ticked, at the chosen location, with at least the amount
        /// typed when "Balance At Least" is ticked; the total goes to textBox1.
        /// </summary>
        private void redrawCheckBox(object sender, EventArgs e)
        {
            if (noshow || patientFullList == null || listView1 == null) return;
            bool all = checkBox4.Checked;
            int empid = checkBox9.Checked && comboBox1.SelectedItem is Employee ? ((Employee)comboBox1.SelectedItem).empid : 0;
            long min = chkBalToday.Checked ? NORMETOAdmin.getMoneyValue(numericTextBox1.Text) : long.MinValue;
            List<int> locids = getLocationID();
            bool byLoc = admin.multiLocation && !locids.Contains(0);
            long tot = 0;
            List<int> shown = null;
            AuditLog_RecordAction.AddWrapper alName = null;
            listView1.BeginUpdate();
            listView1.Items.Clear();
            foreach (BalHelp bh in patientFullList)
            {
                if (removedItems != null && removedItems.Contains(bh.acctid)) continue;
                if (!all)
                {
                    int d = bh.dayspast;
                    bool ok = d < 30 ? checkBox5.Checked : d < 60 ? checkBox6.Checked : d < 90 ? checkBox7.Checked : d < 120 ? checkBox1.Checked : checkBox8.Checked;
                    if (!ok) continue;
                }
                if (empid != 0 && bh.patient.getIntValue("u") != empid) continue;
                long bal = bh.pat_bal;
                if (byLoc)
                {
                    bal = 0;
                    foreach (int l in locids) bal += getLocBalance(bh, l);
                    if (bal == 0) continue;
                }
                if ((credit ? -bal : bal) < min) continue;
                ListViewItem lvi = new ListViewItem(new string[] { getPastDueText(bh.dayspast), NORMETOAdmin.displayDate(bh.date),
                    bh.patient.getName(out alName), NORMETOAdmin.displayMoney(bal, false), NORMETOAdmin.displayMoney(bh.patient.balance, false) });
                lvi.Tag = bh;
                listView1.Items.Add(lvi);
                tot += bal;
                ValneVo.Add(ref shown, bh.acctid);
            }
            listView1.EndUpdate();
            tot_pd = tot;
            textBox1.Text = NORMETOAdmin.displayMoney(tot, false);
            alAddWrapListView1 = null;
            if (shown != null && AuditLog_Status.auditLogIsEnabled())
            {
                AuditLog_RecordAction al = new AuditLog_RecordAction(0, null, false, null, null, AuditLog_RecordAction.TABLE_patients_STR, 0, null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.View, false, null, null, null);
                al.acctidList = shown;
                al.description = "Patient Receivable";
                alAddWrapListView1 = new AuditLog_RecordAction.AddWrapper(al);
            }
        }

        /// <summary>
        /// The rows of a patient's statement: each charge and payment of his invoices, newest invoice
        /// last, with the running patient and insurance totals (the columns printPat prints).
        /// </summary>
        private static List<string[]> getHistoryRows(Patient p, out long bal)
        {
            List<string[]> rows = new List<string[]>();
            AuditLog_RecordAction.AddWrapper a1 = null, a2 = null, a3 = null;
            Invoice[] invs = admin.getInvs(p.acctid, out a1, out a2, out a3);
            bal = 0;
            long bal2 = 0;
            for (int i = invs.Length - 1; i >= 0; i--)
            {
                Invoice inv = invs[i];
                foreach (Trans t in inv.trans)
                {
                    if (t.isVoid()) continue;
                    bal += t.pat_bal;
                    bal2 += t.ins_bal;
                    rows.Add(new string[] { NORMETOAdmin.displayDate(inv.date), t.bc, t.getDesc(), NORMETOAdmin.displayMoney(t.pat_bal, false),
                        NORMETOAdmin.displayMoney(t.ins_bal, false), NORMETOAdmin.displayMoney(bal, false), NORMETOAdmin.displayMoney(bal2, false) });
                }
                foreach (TransP t in inv.pays)
                {
                    if (t.isVoided()) continue;
                    bal += t.pat_bal;
                    bal2 += t.ins_bal;
                    rows.Add(new string[] { NORMETOAdmin.displayDate(t.day), "", CNIcomponent.getStrFromXML(t.xml, "a"), NORMETOAdmin.displayMoney(t.pat_bal, false),
                        NORMETOAdmin.displayMoney(t.ins_bal, false), NORMETOAdmin.displayMoney(bal, false), NORMETOAdmin.displayMoney(bal2, false) });
                }
            }
            return rows;
        }

        /// <summary>Shows the double-clicked patient's charges and payments in listView2.</summary>
        private void displayTransHis(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count == 0 || !(listView1.SelectedItems[0].Tag is BalHelp)) return;
            BalHelp bh = (BalHelp)listView1.SelectedItems[0].Tag;
            acctid = bh.acctid;
            long bal;
            listView2.BeginUpdate();
            listView2.Items.Clear();
            foreach (string[] row in getHistoryRows(bh.patient, out bal))
                listView2.Items.Add(new ListViewItem(row));
            listView2.EndUpdate();
            AuditLog_RecordAction.AddWrapper alName = null;
            label2.Text = bh.patient.getName(out alName) + "   Balance: " + NORMETOAdmin.displayMoney(bal, false);
            alAddWrapListView2 = null;
            if (AuditLog_Status.auditLogIsEnabled())
            {
                AuditLog_RecordAction al = new AuditLog_RecordAction(acctid, null, false, null, null, AuditLog_RecordAction.TABLE_invoice_STR, 0, null, NORMETOAdmin.DataType.Invoice, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.View, false, null, null, null);
                al.description = "Patient Transactions";
                alAddWrapListView2 = new AuditLog_RecordAction.AddWrapper(al);
            }
            listView1.Visible = false;
            button1.Visible = false;
            listView2.Visible = true;
            button2.Visible = true;
            cmbLocation.Enabled = false;
            comboBox1.Enabled = false;
        }

        /// <summary>
        /// Prints the statement of print_acctid at the locations locid: the invoice layout of the
        /// location (printPatCustom) for the custom print types when one is stored, else the plain
        /// statement (printPat); with a preview unless no_preview is set or previews are off.
        /// </summary>
        private static void printStart(List<int> locid)
        {
            staticlocid = locid;
            page = 0;
            al_num = 0;
            if (compStatic == null) getCompStatic();
            if (iv == null) iv = admin.getInvoiceView(locid[0]);
            if (emps == null) emps = admin.getAllEmps();
            if (ins == null) ins = admin.getInsurances();
            PrintDocument pd = new PrintDocument();
            pd.DocumentName = "Statement " + print_acctid;
            bool custom = print_type >= print_types.custom_full && loadCustom(locid[0]);
            if (custom) pd.PrintPage += new PrintPageEventHandler(printPatCustom);
            else pd.PrintPage += new PrintPageEventHandler(printPat);
            if (ps2 != null)
            {
                pd.PrinterSettings = ps2;
                pd.DefaultPageSettings = ps2.DefaultPageSettings;
            }
            try
            {
                if (!no_preview && admin.getPrintPreview())
                {
                    PrintPreviewDialog ppd = new PrintPreviewDialog();
                    ppd.Document = pd;
                    ppd.ShowDialog();
                }
                else
                    pd.Print();
            }
            catch (InvalidPrinterException)
            {
                Utilities.showInvalidPrinterMessageBox();
            }
        }

        /// <summary>
        /// Reads the location's invoice layout (system file 8, or 10 + locid) into all, and the
        /// patient, his last invoice and his invoice rows (Invoice.getRow2) into the fields
        /// printPatCustom prints. False when the location has no layout.
        /// </summary>
        private static bool loadCustom(int locid)
        {
            string file = admin.saveCustomInvoiceTemplate(locid, Path.Combine(Path.GetTempPath(), "statement_layout_" + locid + ".xml"));
            if (file == null || !File.Exists(file)) return false;
            all = normeto.opti.printing.InvPaintObjCollection.getPOFromString(File.ReadAllText(file));
            if (all == null || all.Count == 0) return false;
            AuditLog_RecordAction.AddWrapper a1 = null, a2 = null, a3 = null;
            patient = admin.getPatient(print_acctid, out alAddWrapPat);
            Invoice[] invs = admin.getInvs(print_acctid, out a1, out a2, out a3);
            if (patient == null || invs == null || invs.Length == 0) return false;
            last_inv = invs[0];
            List<string[]> rows = new List<string[]>();
            for (int i = invs.Length - 1; i >= 0; i--)
            {
                if (print_type == print_types.custom_past_due_lastinv && i != 0) continue;
                for (int r = 0; r < invs[i].get_Count(); r++)
                    rows.AddRange(invs[i].getRow2(r, compStatic.hideFrameUPC, compStatic.use0212));
            }
            trans = billPage.setRunningTotals(rows.ToArray());
            return true;
        }

        /// <summary>
        /// The company's line for a statement file: name, phone, tax id, e-mail, street, second
        /// line and city/state/zip.
        /// </summary>
        private static string[] getCompLine(Company c)
        {
            return new string[] { c.name, c.phone, c.getTaxID(1), "", c.address1, "", (c.city + " " + c.state + " " + c.zipcode).Trim() };
        }

        /// <summary>The location's line in the same order as getCompLine; its address is split at line breaks.</summary>
        private string[] getLocationLine(NORMETOLocation loc)
        {
            string[] addr = (loc.Address ?? "").Replace("\r", "").Split('\n');
            return new string[] { string.IsNullOrEmpty(loc.CompanyName) ? loc.name : loc.CompanyName, loc.PhoneNumber, getCompLocal().getTaxID(loc.locid), loc.Email,
                addr.Length > 0 ? addr[0] : "", addr.Length > 2 ? addr[1] : "", addr.Length > 1 ? addr[addr.Length - 1] : "" };
        }

        /// <summary>
        /// Writes the listed patients (acctids) to filename as comma-separated values: the columns of
        /// Utilities3.getPatValsColsSD, then the balance by age. The Trizetto, BillFlash and Waystar
        /// statement formats are not in this program, so those types write no file.
        /// </summary>
        private void doWork_saveData(object sender, DoWorkEventArgs e)
        {
            if (stype != saveFileType.datafile)
                throw new NotSupportedException("The " + stype + " statement file format is not available.");
            writeDataFile((BackgroundWorker)sender, false);
        }

        /// <summary>As doWork_saveData, with one more line a charge or payment after each patient.</summary>
        private void doWork_saveData2(object sender, DoWorkEventArgs e)
        {
            writeDataFile((BackgroundWorker)sender, true);
        }

        private void writeDataFile(BackgroundWorker worker, bool details)
        {
            List<string> cols = new List<string>(Callaren.Utilities3.getPatValsColsSD());
            cols.AddRange(new string[] { "Current", "30", "60", "90", "120+" });
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(csv(cols));
            for (int i = 0; i < acctids.Length; i++)
            {
                worker.ReportProgress(i * 100 / Math.Max(1, acctids.Length), "Writing");
                BalHelp bh = getPatientSummary(acctids[i]);
                if (bh == null) continue;
                AuditLog_RecordAction.AddWrapper alPat = null;
                List<string> vals = new List<string>(getPatVals(bh.patient, admin.multiLocation, bh.locid, out alPat, false, bh.pat_bal));
                long[] aged = new long[5];
                foreach (BalHelp t in bh.transactions)
                    aged[t.dayspast < 30 ? 0 : t.dayspast < 60 ? 1 : t.dayspast < 90 ? 2 : t.dayspast < 120 ? 3 : 4] += t.pat_bal;
                foreach (long a in aged) vals.Add(NORMETOAdmin.displayMoney(a, false));
                sb.AppendLine(csv(vals));
                AuditLog_RecordAction.convertAndAdd2(alPat, NORMETOAdmin.DataActionType.Copy, "Copied", "to past due data file");
                if (details)
                {
                    long bal;
                    foreach (string[] row in getHistoryRows(bh.patient, out bal))
                        sb.AppendLine(csv(new string[] { bh.acctid.ToString() }) + "," + csv(row));
                }
            }
            File.WriteAllText(filename, sb.ToString());
        }

        private static string csv(IEnumerable<string> vals)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string v in vals)
            {
                if (sb.Length > 0) sb.Append(',');
                sb.Append('"').Append((v ?? "").Replace("\"", "\"\"")).Append('"');
            }
            return sb.ToString();
        }
    }
}
