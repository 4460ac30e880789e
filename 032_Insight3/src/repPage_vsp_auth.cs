/*
 * Builds a report window that lists patients whose VSP insurance reports available services. It
 * checks eligibility with VSP or reuses stored results, and lets the user print the list, save it
 * to a file or send it to a mail merge. Opening the form starts one background worker that loads
 * the VSP user and the patients carrying its insurance ids, sorted by name. When that worker
 * finishes, the doctor list is filled, and selecting its first entry starts a reload. Each reload
 * runs a second worker that filters patients by location and doctor, looks up eligibility for
 * every matching insurance slot until a row limit is reached, and adds rows through Invoke. The
 * print, file and mail-merge actions read those rows back and log the audit record built by the
 * last reload.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Drawing.Printing;

using normeto.libs;
using Callaren;
using normeto.opti.utilities;
using word = normeto.word;
using System.Collections;
using NORMETO.VSP;
using static normeto.libs.AuditLog_RecordAction;

namespace Insight3
{
    public class repPage_vsp_auth : Form
    {

        #region private variables
        /// <summary>
        /// Shared admin object used for every data read, printer setting, audit helper and vendor
        /// credential on this form.
        /// </summary>
        private normeto.libs.NORMETOAdmin admin;
        private normeto.libs.VSPUser vspUser;
        /// <summary>
        /// Audit wrapper for the rows now shown. reload clears it, and doReloadWork sets it only
        /// when at least one patient produced a row, so print and file export can receive null.
        /// </summary>
        private AddWrapper alAddWrapListView1 = null;
        /// <summary>
        /// Filled once by doWork and never refreshed by reload; only a new form, as btnRefresh
        /// creates, loads the patients again.
        /// </summary>
        private List<Patient> patientList;
        private AddWrapper alAddWrapPatientList = null;
        /// <summary>
        /// Lazy cache for getInsurance, loaded on the first call with a nonzero id and kept for the
        /// life of the form.
        /// </summary>
        public Insurance[] ins2;
        /// <summary>
        /// Lazy cache shared by getProRef and getPrimRef, loaded on whichever of them runs first.
        /// </summary>
        public string[][] pro_refs;

        /// <summary>
        /// Stored eligibility newer than this many days back is reused instead of querying VSP
        /// again.
        /// </summary>
        private int searchForBenefitsEverySoManyDays = 14;
        #endregion
        #region constructors
        public repPage_vsp_auth()
        {
            admin = normeto.libs.NORMETOAdmin.Admin;
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);

            label39.Text = "Date: " + DateTime.Today.ToShortDateString();
            // The message uses the same field that eligibleBenefits uses for its cutoff, so the
            // shown number of days matches the real behavior.
            label2.Text += "\n\r\n\rIn order to render this report quickly the member information will be cached for " + this.searchForBenefitsEverySoManyDays.ToString() + " days.";
            label2.Text += "\n\rAfter that time, it will be retrieved again from VSP.";

            // These eight columns set listView1.Columns.Count. doReloadWork appends two hidden
            // values after them, and the account id is read back at index Columns.Count, so adding
            // or removing a column moves that lookup.
            addColumnHeader("Plan", 100, false);
            addColumnHeader("Benefit", 100, false);
            addColumnHeader("Name", 200, true);
            addColumnHeader("Pref Type", 100, true);
            addColumnHeader("Pref Contact", 100, true);
            addColumnHeader("Street", 200, false);
            addColumnHeader("City,St,Zip", 200, false);
            addColumnHeader("Email", 150, true);



            // The form is shown before run starts the worker, so the waiting text and progress bar
            // are visible during the first load.
            this.Show();

            run();
        }
        #endregion
        #region events
        /// <summary>
        /// alignL false gives a right-aligned column; true keeps it left-aligned.
        /// </summary>
        private void addColumnHeader(string text, int size, bool alignL)
        {
            HorizontalAlignment ha = HorizontalAlignment.Left;
            if (!alignL)
            {
                ha = HorizontalAlignment.Right;
            }
            listView1.Columns.Add(text, size, ha);
        }


        private void printButton_Click(object sender, EventArgs e)
        {
            try
            {
                //need to scroll to top when printing
                this.AutoScrollPosition = new Point(0, 0);

                CNIPrinter printer;
                PrintDocument pd = new PrintDocument();
                PrintPreviewDialog pp = new PrintPreviewDialog();
                
                // The list's sorter is taken off while printing and put back afterward, but only
                // on the branch where printer settings were found.
                IComparer icOld = listView1.ListViewItemSorter;
                listView1.ListViewItemSorter = null;
                                
                List<AddWrapper> tempAl = null;
                // When the list is visible, only it and the title and date labels are printed, and
                // tempAl receives the displayed-rows wrapper so the print is logged. Otherwise the
                // whole form is printed and tempAl stays null.
                if (listView1.Visible) //use listview as control if listview is shown
                {
                    printer = new CNIPrinter(null, (float)0.9);
                    printer.ct.Add(listView1);
                    printer.ct.Add(label1);
                    printer.ct.Add(label39);
                    ValneVo.Add(ref tempAl, alAddWrapListView1);
                }
                else //else use the form
                {
                    printer = new CNIPrinter(this, (float)0.9);
                }
                pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(printer.print_PrintPage);

                pp.Document = pd;
                pp.FormBorderStyle = FormBorderStyle.Fixed3D;
                pp.SetBounds(20, 20, this.Width, this.Height);

                // Without stored printer settings, nothing is logged, previewed or printed.
                PrinterSettings ps = admin.getPrinterSettings();
                if (ps != null)
                {
                    AuditLog_RecordAction.convertAndAdd2(tempAl, NORMETOAdmin.
                        DataActionType.PRINT_STANDARD, "Printing", "to page");
                    pd.PrinterSettings = ps;
                    pd.DefaultPageSettings = ps.DefaultPageSettings;

                    //fix 1 of 2  (this fixes it for all the ctl's printing from this listview,
                    // but it will break it for others until they fix this)
                    //if you have a prob where there are... dotted borders where they shouldnt
                    //be it could be because someone broke it with the printstandard type
                    //of printing like here:
                    CNIPrinter.FixFPU();

                    //** show preview or print **
                    if (admin.getPrintPreview())
                    {
                        // The admin setting decides between showing a preview and sending straight
                        // to the printer.
                        pp.ShowDialog();
                    }
                    else
                    {
                        pd.Print();
                    }
                    listView1.ListViewItemSorter = icOld;
                }
            }
            catch (InvalidPrinterException)
            {
                Utilities.showInvalidPrinterMessageBox();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Keeps the other action controls enabled exactly when printing is, so workReloadCompleted
        /// enabling printButton unlocks all of them at once.
        /// </summary>
        private void printButton_EnabledChanged(object sender, EventArgs e)
        {
            button2.Enabled = printButton.Enabled;
            cmbLocation.Enabled = printButton.Enabled;
            comboBox2.Enabled = printButton.Enabled;
            button3.Enabled = printButton.Enabled;
            panel1.Enabled = printButton.Enabled;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Exports the list and passes the same audit wrapper the print path uses.
            Utilities2.printToFile(listView1, "eligiblePats", null, alAddWrapListView1);
        }

        /// <summary>
        /// Shared handler: the doctor combo, the location combo and both number boxes all trigger a
        /// reload through it.
        /// </summary>
        void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            reload();
        }
        /// <summary>
        /// Created on the first reload and then reused. A reload requested while it is busy is
        /// dropped, not queued.
        /// </summary>
        private BackgroundWorker reloadbw = null;
        /// <summary>
        /// Written by the reload worker and read by workReloadCompleted on the UI thread once the
        /// worker ends.
        /// </summary>
        private int load_count = 0;
        #endregion

        #region methods
        /// <summary>
        /// Runs on the first worker's thread and sets vspUser and patientList, which every later
        /// reload, lookup and export depends on; the patients are sorted with patComparer.
        /// </summary>
        public virtual void doWork(object sender, DoWorkEventArgs e)
        {
            this.vspUser = this.admin.getVSPUser(); 
           
            this.patientList = this.admin.getPatientsByIns(this.vspUser.insids, ref this.alAddWrapPatientList);
            
            ValneVo.Sort(ref this.patientList, new patComparer());
        }
        /// <summary>
        /// returns empid
        /// </summary>
        public int getEmployeeID()
        {
            // Called from the reload worker thread, so it re-runs itself on the UI thread through
            // the threadForMethod delegate and returns that result.
            if (comboBox2.InvokeRequired)
            {
                return (int)comboBox2.Invoke(new threadForMethod(getEmployeeID));
            }
            // Index 0 holds the "All Doctors" text, so 0 is returned and means no doctor filter.
            if (comboBox2.SelectedIndex != 0 && comboBox2.SelectedItem is Employee)
            {
                return ((Employee)comboBox2.SelectedItem).empid;
            }
            return 0;
        }
        private int getLocationID()
        {
            if (cmbLocation.InvokeRequired)
                return (int)cmbLocation.Invoke(new threadForMethod(getLocationID));
            // Returns 1 for a single-location office or when nothing is selected. The location
            // filter in doReloadWork is then active with id 1.
            if (!admin.multiLocation || cmbLocation.SelectedIndex == -1)
            {
                return 1;
            }
            return ((NORMETOLocation)cmbLocation.SelectedItem).locid;
        }
        void listView1_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // The account id is the hidden subitem at index Columns.Count (8 with the eight
                // columns).
                int acctid = int.Parse(listView1.SelectedItems[0].SubItems[listView1.Columns.Count].Text);
                admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.PATIENT_FILE, acctid));
            }
            catch (NORMETOException er)
            {
                Logger.MessageBoxShow(er);
            }
        }
        void progChanged2(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // ReportProgress(int) leaves UserState null, so every report from these workers moves
            // the bar.
            if (e.UserState == null)
            {
                progressBar1.Value = e.ProgressPercentage;
            }
        }
        /// <summary>
        /// Must run on the UI thread. It empties the list and the audit wrapper before the worker
        /// refills them, so stale rows are never mixed with new ones.
        /// </summary>
        private void reload()
        {
            this.listView1.Visible = false;
            this.alAddWrapListView1 = null;
            this.listView1.Items.Clear();
            this.progressBar1.Visible = true;

            if (reloadbw == null)
            {
                reloadbw = new BackgroundWorker();
                reloadbw.WorkerReportsProgress = true;
                reloadbw.WorkerSupportsCancellation = true;
                reloadbw.DoWork += new DoWorkEventHandler(this.doReloadWork);
                reloadbw.ProgressChanged += new ProgressChangedEventHandler(this.progChanged2);
                reloadbw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.workReloadCompleted);
            }
            if (!reloadbw.IsBusy)
            {
                reloadbw.RunWorkerAsync();
            }
        }
        /// <summary>
        /// Runs on the reload worker thread. It reads the filters through Invoke, works out the row
        /// limit, then walks patientList in name order, adding one row per available service until
        /// the limit is reached.
        /// </summary>
        public virtual void doReloadWork(object sender, DoWorkEventArgs e)
        {
            int locid = getLocationID();
            int empid = getEmployeeID();
            load_count = 0;
            int load_max = 0;

            // total_loops counts only patients passing the filters; only the percentage mode uses
            // it.
            int total_loops = patientList.Count;
            if (empid != 0 || locid != 0)
            {
                total_loops = 0;
                for (int i = 0; i < patientList.Count; i++)
                {
                    if (locid != 0 && locid != patientList[i].locid) continue;
                    if (empid != 0 && empid != patientList[i].getPrimaryDrEmpid()) continue;
                    total_loops++;
                }
            }

            // In percentage mode, 250 matching patients at 5% give 250*5/100 = 12 rows. Integer
            // division means 10 patients at 5% give 0.
            if (this.radioButton1.Checked) load_max = decimal.ToInt32(this.numericUpDown1.Value);
            else if (this.radioButton2.Checked) load_max = (total_loops * decimal.ToInt32(this.numericUpDown2.Value)) / 100;
            // A zero limit, from a zero entry or from rounding down, is raised to 1 so at least
            // one row can load.
            if (load_max == 0) load_max = 1;

            List<int> acctIds = null;
            // The limit is checked only before each patient, and load_count counts rows rather
            // than patients, so one patient with several available services can take the total
            // past load_max.
            for (int i = 0; i < this.patientList.Count && (load_count < load_max); i++)
            {
                // Progress is based on the position in the full list, not on the filtered count;
                // patient 50 of 200 reports 50*100/200 = 25.
                this.reloadbw.ReportProgress((i * 100) / this.patientList.Count);
                if (locid != 0 && locid != patientList[i].locid) continue;
                if (empid != 0 && empid != patientList[i].getPrimaryDrEmpid()) continue;
                
                // Each of the VSP user's insurance ids is compared with ten insurance slots of the
                // patient. The value of the field named by the slot letter plus "a" (for example
                // "ca" for slot 2) must equal the id.
                foreach (int insid in this.vspUser.insids)
                {
                    Patient p = this.patientList[i];
                    for (int j = 0; j < 10; j++)
                    {
                        // 97 is the character 'a', so j from 0 to 9 gives slot letters a to j.
                        char c = (char)(97 + j);
                        if (p.getIntValue(c.ToString() + "a") != insid) continue;
                        
                        List<AddWrapper> alAddWrap = null;
                        // One eligibility lookup per matching slot. It may query VSP or reuse a
                        // stored result, depending on the cache window.
                        List<MemberBenefit> benefits = eligibleBenefits(p, j, locid, out alAddWrap);
                        bool found = false;
                        foreach (MemberBenefit mb in benefits)
                        {
                            foreach (Benefit b in mb.Benefits)
                            {
                                foreach (Service s in b.Services)
                                {
                                    // Only services whose text is exactly "YES", compared
                                    // case-sensitively, become rows.
                                    if ("YES".Equals(s.ServiceAvailableText))
                                    {
                                        AddWrapper alAddWrap2 = null;
                                        // Ten values for eight columns: the account id lands at
                                        // index 8, read back by double-click and mail merge, and
                                        // the patient's list index at index 9.
                                        ListViewItem lvi = new ListViewItem(new string[] { 
                                                b.BenefitName,
                                                s.Name,
                                                p.getName(true, true, ref alAddWrap2),
                                                p.getPrefType(),
                                                p.getPrefInfo(false, false),
                                                p.patient_address1 + " " + p.patient_address2,
                                                p.patient_city + ", " + p.patient_state + " " + p.patient_zip,
                                                p.getEmailAddress(),
                                                p.acctid.ToString(),
                                                i.ToString()});
                                        // Goes through addToListView because this runs off the UI
                                        // thread.
                                        addToListView(lvi);
                                        load_count++;
                                        found = true;
                                    }
                                }
                            }
                        }
                        // The account is added once per slot that produced rows, so the same
                        // account can appear more than once in acctIds.
                        if (found) ValneVo.Add(ref acctIds, p.acctid);
                    }
                }
            }
            if (ValneVo.NotNullOrEmpty(acctIds)) 
            {
                // One audit record covers every account that produced rows, tagged with both
                // patient and VSP service data types.
                AuditLog_RecordAction all = new AuditLog_RecordAction(0, acctIds, false, NORMETOAdmin.DataType.PATIENT);
                all.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[] { NORMETOAdmin.DataType.PATIENT, NORMETOAdmin.DataType.VSP_SERVICE});
                all.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.DEMO });
                all.description = "Patient demographics and VSP Eligibility details";
                // Kept for the later print and file actions, and logged now as a view.
                this.alAddWrapListView1 = new AddWrapper(all);
                AuditLog_RecordAction.convertAndAdd2(alAddWrapListView1, NORMETOAdmin.DataActionType.VIEW, "Displaying", "in list");
            }
        }
        /// <summary>
        /// Adds a row from any thread: off the UI thread it re-calls itself through Invoke with the
        /// same item; on it, it adds directly.
        /// </summary>
        private void addToListView(ListViewItem lvi)
        {
            if (this.listView1.InvokeRequired)
            {
                this.listView1.Invoke(new addToListViewDelegate(this.addToListView), new object[] { lvi });
            }
            else
            {
                this.listView1.Items.Add(lvi);
            }
        }

        /// <summary>
        /// Runs on the UI thread after the reload worker ends. It shows the row count, swaps the
        /// progress bar for the list, and enables printing, which also enables the other actions.
        /// </summary>
        public virtual void workReloadCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.textBox1.Text = this.load_count.ToString();
            this.progressBar1.Visible = false;
            this.listView1.Visible = true;
            printButton.Enabled = true;
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            // Only requests cancellation on a running reload; the form still closes normally.
            if (reloadbw != null && reloadbw.IsBusy) reloadbw.CancelAsync();
            base.OnClosing(e);
        }

        /// <summary>
        /// Removes the first column whose header text matches; if none matches, nothing changes.
        /// </summary>
        private void removeColumnHeader(string text)
        {
            for (int i = 0; i < listView1.Columns.Count; i++)
            {
                if (text.Equals(listView1.Columns[i].Text))
                {
                    listView1.Columns.RemoveAt(i);
                    return;
                }
            }
        }
        /// <summary>
        /// Starts the first load. This worker is local and is not kept, so it cannot be cancelled
        /// from this form.
        /// </summary>
        public virtual void run()
        {
            BackgroundWorker backgroundWorker1 = new BackgroundWorker();
            backgroundWorker1.WorkerReportsProgress = true;
            backgroundWorker1.DoWork += new DoWorkEventHandler(this.doWork);
            backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(this.progChanged2);
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.workCompleted);
            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the UI thread once doWork has set patientList and vspUser, so it can safely
        /// trigger the first reload.
        /// </summary>
        public virtual void workCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                comboBox2.Items.AddRange(admin.getAllDrs());
                // The doctors are sorted once. Sorting is then turned off so the inserted entry
                // stays at index 0 instead of being placed by sort order.
                comboBox2.Sorted = true;
                comboBox2.Sorted = false;
                // Changing SelectedIndex from -1 to 0 fires comboBox2_SelectedIndexChanged, which
                // starts the first reload.
                comboBox2.Items.Insert(0, "All Doctors");
                comboBox2.SelectedIndex = 0;

                // The location selector appears only for multi-location offices; otherwise
                // getLocationID falls back to 1.
                if (admin.multiLocation)
                {
                    cmbLocation.Visible = true;
                    admin.setLocs(cmbLocation, true, false);
                    cmbLocation.SelectedIndexChanged += new EventHandler(comboBox2_SelectedIndexChanged);
                }
            }
            catch (Exception er)
            {
                Logger.WriteError(er);
            }
        }
        private void button3_Click(object sender, EventArgs e)
        {
            string temp = admin.getOfficeFilePrompt(false);
            bool getPortalInfo = false;
            if (String.IsNullOrEmpty(temp)) return;
            // A leading "*" on the chosen path asks for portal information to be included; it is
            // stripped before the path is used.
            if (temp.StartsWith("*"))
            {
                temp = temp.Substring(1);
                getPortalInfo = true;
            }
            try
            {
                AddWrapper alAddWrap = null;
                // Files ending in odt or ott, in any case, go to OpenOffice; every other path goes
                // to Word. The transfer is logged before sending.
                if (temp.EndsWith("odt", StringComparison.CurrentCultureIgnoreCase)
                    || temp.EndsWith("ott", StringComparison.CurrentCultureIgnoreCase))
                {
                    var patVals = getPatValues(getPortalInfo, out alAddWrap);
                    AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.TRANSFER,
                        "Copying", "to OpenOffice via Mail Merge");
                    new word.ExportToOpenOffice().sendToWord_mailMerge(temp, LinkedFields.getPatCols(), patVals, NORMETOAdmin.rootDir);
                }
                else
                {
                    var patVals = getPatValues(getPortalInfo, out alAddWrap);
                    AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.TRANSFER,
                        "Copying", "to Word via Mail Merge");
                    new word.ExportToWord().sendToWord_mailMerge(temp, LinkedFields.getPatCols(), patVals, NORMETOAdmin.rootDir);
                }
            }
            catch (Exception ert)
            {
                Logger.MessageBoxShow("Error Sending office document.  Make sure the latest version of Microsoft Word or OpenOffice is properly installed on this computer");
                Logger.WriteError(ert);
            }
        }
        /// <summary>
        /// Takes the account id from every row, so a patient with three available-service rows
        /// becomes three merge records.
        /// </summary>
        private string[][] getPatValues(bool getPortal, out AddWrapper alAddWrap)
        {
            List<int> acctids = new List<int>();
            for (int i = 0; i < this.listView1.Items.Count; i++)
            {
                int acctid = int.Parse(this.listView1.Items[i].SubItems[listView1.Columns.Count].Text);
                acctids.Add(acctid);
            }
            int[] acctid2 = acctids.ToArray();
            return getPatValues(acctid2, getPortal, out alAddWrap);
        }
        /// <summary>
        /// Builds one value array per account for the mail merge, merging each patient's audit data
        /// types into alAddWrap.
        /// </summary>
        private string[][] getPatValues(int[] acctids, bool getPortalInfo, out AddWrapper alAddWrap)
        {
            alAddWrap = null;
            List<string[]> retList = new List<string[]>();
            for (int i = 0; i < acctids.Length; i++)
            {
                Patient p = getPat(acctids[i]);
                AddWrapper alAddWrap2 = null;
                // The doctor comes from the employee id in field "u", the insurance slots 0 to 5
                // are resolved to Insurance objects, and the referral and the value of field Q are
                // looked up as the two referral sources.
                retList.Add(LinkedFields.getPatValues(p,
                    getDoctor(p.getIntValue("u")),
                    null,
                    getInsurance(p.getInsuranceNameWithPlan(0)),
                    getInsurance(p.getInsuranceNameWithPlan(1)),
                    getInsurance(p.getInsuranceNameWithPlan(2)),
                    getProRef(p.acctid, p.getReferral(), out alAddWrap2),
                    admin,
                    getInsurance(p.getInsuranceNameWithPlan(3)),
                    getInsurance(p.getInsuranceNameWithPlan(4)),
                    getInsurance(p.getInsuranceNameWithPlan(5)),
                    getPrimRef(p.acctid, p.getValue(Patient.pfields.Q), out alAddWrap2),
                    getPortalInfo,
                    null,
                    ref alAddWrap2));
                AddWrapper.addDataTypesFromOther(ref alAddWrap, alAddWrap2);
            }
            return retList.ToArray();
        }

        /// <summary>
        /// Looks up an employee among the doctor combo's items. The "All Doctors" text entry is
        /// skipped by the type check, and 0 or an unknown id gives null.
        /// </summary>
        private Employee getDoctor(int empid)
        {
            if (empid != 0)
            {
                for (int i = 0; i < comboBox2.Items.Count; i++)
                {
                    if (comboBox2.Items[i] is Employee && ((Employee)comboBox2.Items[i]).empid == empid)
                    {
                        return (Employee)comboBox2.Items[i];
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Linear search of the loaded patients; returns null when the account is not in
        /// patientList.
        /// </summary>
        public virtual Patient getPat(int acctid)
        {
            for (int i = 0; i < patientList.Count; i++)
                if (patientList[i].acctid == acctid) return patientList[i];
            return null;
        }

        /// <summary>
        /// An id of 0 means an empty slot and gives null without loading the insurance list.
        /// </summary>
        private Insurance getInsurance(int insid)
        {
            if (insid == 0) return null;
            if (this.ins2 == null) this.ins2 = this.admin.getInsurances();
            for (int i = 0; i < this.ins2.Length; i++)
            {
                if (insid == this.ins2[i].insid) return this.ins2[i];
            }
            return null;
        }

        /// <summary>
        /// Same lookup as getPrimRef, but with the flag set to true.
        /// </summary>
        public virtual string[] getProRef(int acctid, string referal, out AddWrapper alAddWrap)
        {
            if (this.pro_refs == null) this.pro_refs = this.admin.readPatientDefaults();
            return LinkedFields.getProRefInfo(acctid, referal, this.pro_refs, true, out alAddWrap);
        }
        public virtual string[] getPrimRef(int acctid, string referal, out AddWrapper alAddWrap)
        {
            if (this.pro_refs == null) this.pro_refs = admin.readPatientDefaults();
            return LinkedFields.getProRefInfo(acctid, referal, this.pro_refs, false, out alAddWrap);
        }
        /// <summary>
        /// CheckedChanged fires for both radio buttons when the choice changes. Reacting only to
        /// the one that became checked gives one reload per switch.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton1.Checked) reload();
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton2.Checked) reload();
        }

        /// <summary>
        /// Clicking a number box selects its mode, and that change in turn triggers a reload.
        /// </summary>
        private void numericUpDown1_Click(object sender, EventArgs e)
        {
            radioButton1.Checked = true;
        }

        private void numericUpDown2_Click(object sender, EventArgs e)
        {
            radioButton2.Checked = true;
        }
        #endregion

        #region new eligibility
        /// <summary>
        /// Returns the benefits for one patient's insurance slot. Stored data is reused when fresh;
        /// otherwise VSP is queried and every result is saved, so later reloads inside the window
        /// skip the query.
        /// </summary>
        private List<MemberBenefit> eligibleBenefits(Patient p, int index, int locid, out List<AddWrapper> alAddWrapList)
        {
            alAddWrapList = null;
            List<MemberBenefit> memberBenefits = new List<MemberBenefit>();

            // With the 14-day setting, a record from 10 days ago is newer than the cutoff and is
            // reused, while one from 20 days ago is not.
            DateTime searchDate = DateTime.Today.AddDays(-searchForBenefitsEverySoManyDays);
            bool newSearch = true;

            AddWrapper cwapEligibility = null;
            List<MemberBenefit> existing = admin.getEligibility(p.acctid, null, null, true, ref cwapEligibility);
            foreach (MemberBenefit mb in existing)
                if (mb.transactionDate > searchDate) { newSearch = false; break; }
            if (newSearch)
            {
                AuditLog_RecordAction all = new AuditLog_RecordAction(p.acctid, null, false, null, null, "patients", 0, null, NORMETOAdmin.DataType.PATIENT, NORMETOAdmin.DataViewType.NONE,
                    NORMETOAdmin.DataActionType.ELIGIBILITY_CHECK, false, null, null, null);
                all.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.DEMO });
                all.description = "Patient Demographics";
                // A new query is logged as an eligibility check before it runs; the reuse path
                // leaves this list to getEligibilityAllData.
                ValneVo.Add(ref alAddWrapList, new AuditLog_RecordAction.AddWrapper(all));

                char c = (char)(97 + index);

                // Falls back to the general member id when the slot has no VSP id.
                string memberID = p.getVspId(index);
                if (String.IsNullOrEmpty(memberID)) memberID = p.getMemberID(index);

                string patientName = p.getName(false, true, ref cwapEligibility);
                DateTime birthday = p.birthday.GetValueOrDefault();

                // The group id is read from the field named by the slot letter plus "c"; the group
                // name is sent empty.
                string patientGroupID = p.getValue(c + "c");
                string patientGroupName = "";

                string patientRelation = Utils.convertToVSPRelation(p.getPatientRelation(index));
                // Only a relation of "Student", in any case, sends "Y".
                string isStudent = patientRelation.Equals("Student", StringComparison.InvariantCultureIgnoreCase) ? "Y" : String.Empty;

                //do the new Eligibility
                string user = vspUser.getUser(locid);
                string password = vspUser.getPassword(locid);
                string officeID = vspUser.getOfficeID(locid);
                string officePhone = vspUser.getOfficePh(locid);

                string this_vendorID = admin.vendorID;
                string this_vendorPass = admin.vendorPass;

                Eligibility el = new Eligibility(user, password, this_vendorID, this_vendorPass);
                List<MemberBenefit> result = queryVSP(el, patientGroupID, patientGroupName, memberID, officePhone,
                    officeID, birthday, patientName, patientRelation, isStudent);
                foreach (MemberBenefit eli in result)
                {
                    // Saving each result lets the next reload within the cache window reuse it
                    // instead of querying.
                    admin.saveEligibility(eli, p.acctid);
                    memberBenefits.Add(eli);
                }
            }
            else
            {
                // Reuses the first stored record returned, loading its full data.
                MemberBenefit mb = admin.getEligibilityAllData(existing[0].Id, ref alAddWrapList);
                memberBenefits.Add(mb);
            }
            return memberBenefits;
        }
        /// <summary>
        /// Queries VSP once. A null answer gives an empty list, and an answer without errors is
        /// returned alone.
        /// </summary>
        private List<MemberBenefit> queryVSP(Eligibility eligibility, string patientGroupID, string patientGroupName, string memberID, string officePhone,
            string officeID, DateTime birthday, string patientName, string patientRelation, string isStudent)
        {
            List<MemberBenefit> memberBenefits = new List<MemberBenefit>();
            MemberBenefit result = eligibility.checkEligibility(patientGroupID, patientGroupName, memberID, officePhone,
                    officeID, birthday, patientName, patientRelation, isStudent);
            if (result == null) return memberBenefits;
            if (result.Errors == null)
            {
                memberBenefits.Add(result);
                return memberBenefits;
            }
            IEnumerator errorEnum = result.Errors.GetEnumerator();
            while (errorEnum.MoveNext())
            {
                Error error = (Error)errorEnum.Current;
                // For each error with code 3023, the query is repeated for every group in the
                // first answer, keeping each repeat that returns no errors. If 3023 appears twice,
                // every group is queried twice.
                if (error.ErrorCode == "3023")
                {
                    foreach (Group group in result.Groups)
                    {
                        MemberBenefit result2 = eligibility.checkEligibility(group.GroupId, group.GroupName, memberID, officePhone,
                            officeID, birthday, patientName, patientRelation, isStudent);
                        if (result2 != null && result2.Errors == null) memberBenefits.Add(result2);
                    }
                }
            }
            return memberBenefits;
        }

        #endregion

        /// <summary>
        /// Orders patients by last name followed directly by first name, using culture-aware
        /// comparison, so "Lee"+"Ann" is compared as "LeeAnn".
        /// </summary>
        private class patComparer : IComparer<Patient>
        {
            public int Compare(Patient x, Patient y)
            {
                return String.Compare(x.patient_last_name + x.patient_first_name, y.patient_last_name + y.patient_first_name);
            }
        }

        /// <summary>
        /// Signature used by addToListView to re-enter itself on the UI thread.
        /// </summary>
        private delegate void addToListViewDelegate(ListViewItem lvi);
        /// <summary>
        /// Signature used by getEmployeeID and getLocationID to run on the UI thread and return an
        /// int.
        /// </summary>
        private delegate int threadForMethod();

        /// <summary>
        /// Refreshes by building a new form, whose constructor shows it and reloads patients,
        /// doctors and rows from scratch, then closes this one.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            repPage_vsp_auth r = new repPage_vsp_auth();
            this.Close();
        }

        #region designer
        private System.ComponentModel.IContainer components = null;
        private TextBox textBox1;
        private Button button3;
        private Label label3;
        private ComboBox cmbLocation;
        private Label label56;
        private ComboBox comboBox2;
        private Button button2;
        private Label label1;
        private ProgressBar progressBar1;
        private Button printButton;
        private NORMETOListView listView1;
        private Label label2;
        private Panel panel1;
        private NumericUpDown numericUpDown2;
        private NumericUpDown numericUpDown1;
        private Label label5;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private Label label4;
        private Label label39;
        private Button btnRefresh;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The action controls and the list start disabled or hidden until the first reload
        /// completes. Both number boxes and the location combo share the reload handler, and the
        /// first radio button starts checked, so the row limit begins at 1000 rows.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_vsp_auth));
            this.textBox1 = new TextBox();
            this.button3 = new Button();
            this.label3 = new Label();
            this.cmbLocation = new ComboBox();
            this.label56 = new Label();
            this.comboBox2 = new ComboBox();
            this.button2 = new Button();
            this.label1 = new Label();
            this.progressBar1 = new ProgressBar();
            this.printButton = new Button();
            this.listView1 = new NORMETOListView();
            this.label2 = new Label();
            this.panel1 = new Panel();
            this.numericUpDown2 = new NumericUpDown();
            this.numericUpDown1 = new NumericUpDown();
            this.label5 = new Label();
            this.radioButton2 = new RadioButton();
            this.radioButton1 = new RadioButton();
            this.label4 = new Label();
            this.label39 = new Label();
            this.btnRefresh = new Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.textBox1.Location = new Point(894, 452);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new Size(100, 20);
            this.textBox1.TabIndex = 528;
            // 
            // button3
            // 
            this.button3.BackColor = Color.Navy;
            this.button3.Enabled = false;
            this.button3.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.button3.ForeColor = Color.White;
            this.button3.Location = new Point(673, 9);
            this.button3.Name = "button3";
            this.button3.Size = new Size(184, 24);
            this.button3.TabIndex = 526;
            this.button3.Text = "Send to Office";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new EventHandler(this.button3_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(621, 39);
            this.label3.Name = "label3";
            this.label3.Size = new Size(39, 13);
            this.label3.TabIndex = 525;
            this.label3.Text = "Doctor";
            // 
            // cmbLocation
            // 
            this.cmbLocation.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbLocation.Location = new Point(400, 37);
            this.cmbLocation.Name = "cmbLocation";
            this.cmbLocation.Size = new Size(189, 21);
            this.cmbLocation.TabIndex = 523;
            this.cmbLocation.Visible = false;
            this.cmbLocation.SelectedIndexChanged += new EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new Point(334, 40);
            this.label56.Name = "label56";
            this.label56.Size = new Size(48, 13);
            this.label56.TabIndex = 524;
            this.label56.Text = "Location";
            this.label56.TextAlign = ContentAlignment.MiddleLeft;
            this.label56.Visible = false;
            // 
            // comboBox2
            // 
            this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox2.Enabled = false;
            this.comboBox2.Location = new Point(673, 36);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new Size(184, 21);
            this.comboBox2.TabIndex = 522;
            this.comboBox2.SelectedIndexChanged += new EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // button2
            // 
            this.button2.BackColor = Color.Navy;
            this.button2.Enabled = false;
            this.button2.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.button2.ForeColor = Color.White;
            this.button2.Location = new Point(882, 32);
            this.button2.Name = "button2";
            this.button2.Size = new Size(112, 24);
            this.button2.TabIndex = 521;
            this.button2.Text = "Print to File";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Arial", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(318, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(215, 24);
            this.label1.TabIndex = 520;
            this.label1.Text = "VSP Eligible Members";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(214, 255);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(608, 23);
            this.progressBar1.TabIndex = 518;
            // 
            // printButton
            // 
            this.printButton.BackColor = Color.Navy;
            this.printButton.Enabled = false;
            this.printButton.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.printButton.ForeColor = Color.White;
            this.printButton.Location = new Point(882, 8);
            this.printButton.Name = "printButton";
            this.printButton.Size = new Size(112, 24);
            this.printButton.TabIndex = 515;
            this.printButton.Text = "Print";
            this.printButton.UseVisualStyleBackColor = false;
            this.printButton.EnabledChanged += new EventHandler(this.printButton_EnabledChanged);
            this.printButton.Click += new EventHandler(this.printButton_Click);
            // 
            // listView1
            // 
            this.listView1.AllowSortByColumn = true;
            this.listView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listView1.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new Point(6, 63);
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(989, 383);
            this.listView1.TabIndex = 517;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = View.Details;
            this.listView1.Visible = false;
            this.listView1.DoubleClick += new EventHandler(this.listView1_DoubleClick);
            // 
            // label2
            // 
            this.label2.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(238, 140);
            this.label2.Name = "label2";
            this.label2.Size = new Size(584, 90);
            this.label2.TabIndex = 519;
            this.label2.Text = "Retrieving VSP Member information ...  this will take a while ...  ";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.numericUpDown2);
            this.panel1.Controls.Add(this.numericUpDown1);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.radioButton2);
            this.panel1.Controls.Add(this.radioButton1);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Enabled = false;
            this.panel1.Location = new Point(10, 34);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(298, 33);
            this.panel1.TabIndex = 527;
            // 
            // numericUpDown2
            // 
            this.numericUpDown2.Location = new Point(187, 4);
            this.numericUpDown2.Name = "numericUpDown2";
            this.numericUpDown2.Size = new Size(78, 20);
            this.numericUpDown2.TabIndex = 519;
            this.numericUpDown2.Value = new decimal(new int[] { 5, 0, 0, 0 });
            this.numericUpDown2.ValueChanged += new EventHandler(this.comboBox2_SelectedIndexChanged);
            this.numericUpDown2.Click += new EventHandler(this.numericUpDown2_Click);
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new Point(67, 4);
            this.numericUpDown1.Maximum = new decimal(new int[] { 500000, 0, 0, 0 });
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new Size(94, 20);
            this.numericUpDown1.TabIndex = 514;
            this.numericUpDown1.Value = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numericUpDown1.ValueChanged += new EventHandler(this.comboBox2_SelectedIndexChanged);
            this.numericUpDown1.Click += new EventHandler(this.numericUpDown1_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(13, 5);
            this.label5.Name = "label5";
            this.label5.Size = new Size(29, 13);
            this.label5.TabIndex = 518;
            this.label5.Text = "Top:";
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new Point(167, 9);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new Size(14, 13);
            this.radioButton2.TabIndex = 516;
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new EventHandler(this.radioButton2_CheckedChanged);
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new Point(47, 9);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new Size(14, 13);
            this.radioButton1.TabIndex = 515;
            this.radioButton1.TabStop = true;
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new EventHandler(this.radioButton1_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(271, 6);
            this.label4.Name = "label4";
            this.label4.Size = new Size(15, 13);
            this.label4.TabIndex = 513;
            this.label4.Text = "%";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label39.Location = new Point(12, 9);
            this.label39.Name = "label39";
            this.label39.Size = new Size(50, 19);
            this.label39.TabIndex = 516;
            this.label39.Text = "Date:";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnRefresh.BackColor = Color.Navy;
            this.btnRefresh.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnRefresh.ForeColor = Color.White;
            this.btnRefresh.Location = new Point(818, 452);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(70, 24);
            this.btnRefresh.TabIndex = 529;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // repPage_vsp_auth
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1007, 484);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmbLocation);
            this.Controls.Add(this.label56);
            this.Controls.Add(this.comboBox2);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.printButton);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label39);
            this.Controls.Add(this.label2);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "repPage_vsp_auth";
            this.Text = "VSP Members Eligible for Authorization";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
