/*
 * Builds a hearing-aid sales report: it groups schedule appointments by appointment type and pairs
 * each appointment with invoice transactions from the same account. Only transactions whose
 * billing code belongs to a configured set of billing groups are paired. Load fetches employees,
 * groups, billing codes, invoices and schedules for the date range, fills the filter combos and
 * then calls reload. reload sorts schedules and invoices by account and date, walks both in one
 * merge pass and gathers results into ha_stat buckets of SchedTrans entries. Each filter change
 * rebuilds the view, and a double-click drills from a type row into per-patient rows and then
 * opens a patient.
 */
namespace Callaren
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using normeto.libs;
    using normeto.opti.utilities;

    public class repPage_hearingaid : Form
    {
        #region ha_stat class
        /// <summary>
        /// Bucket for one appointment type; every total is the sum of the same total over its
        /// SchedTrans entries, so an empty bucket reports zero everywhere.
        /// </summary>
        private class ha_stat
        {
            public ScheduleApptType type;
            /// <summary>
            /// One entry per schedule placed in this bucket, in the order reload adds them; the
            /// drill-down view lists them in this order.
            /// </summary>
            public List<SchedTrans> test;

            public ha_stat(ScheduleApptType _type)
            {
                this.type = _type;
                this.test = new List<SchedTrans>();
            }

            public void Add(SchedTrans _st)
            {
                this.test.Add(_st);
            }

            public int getQuant()
            {
                int quant = 0;
                for (int i = 0; i < this.test.Count; i++)
                {
                    quant += this.test[i].getQuant();
                }
                return quant;
            }
            public int getReturns()
            {
                int retus = 0;
                for (int i = 0; i < this.test.Count; i++)
                {
                    retus += this.test[i].getReturns();
                }
                return retus;
            }
            public int getCount()
            {
                int count = 0;
                for (int i = 0; i < this.test.Count; i++)
                {
                    count += this.test[i].getCount();
                }
                return count;
            }
            public long getSales()
            {
                long sales = 0;
                for (int i = 0; i < this.test.Count; i++)
                {
                    sales += this.test[i].getSales();
                }
                return sales;
            }
            public int getVoids()
            {
                int voids = 0;
                for (int i = 0; i < this.test.Count; i++)
                {
                    voids += this.test[i].getVoids();
                }
                return voids;
            }

            public override string ToString()
            {
                return this.type.text;
            }

            /// <summary>
            /// One schedule plus the hearing-aid transactions matched to it by reload; a blank
            /// Schedule carrying only an account id is used for invoices with no matching
            /// appointment.
            /// </summary>
            public class SchedTrans
            {
                public Schedule s;
                public List<Trans> t;

                public SchedTrans(Schedule _s)
                {
                    this.s = _s;
                    this.t = new List<Trans>();
                }
                public void Add(Trans _t)
                {
                    this.t.Add(_t);
                }
                public override string ToString()
                {
                    return this.s.acctid.ToString() + " : " + this.t.Count.ToString();
                }

                /// <summary>
                /// A schedule counts as one appointment unless it is cancelled, deleted or showed,
                /// in which case it contributes 0.
                /// </summary>
                public int getCount()
                {
                    if (this.s.cancelled || this.s.deleted || this.s.showed)
                        return 0;
                    return 1;
                }
                /// <summary>
                /// Sums Total over transactions that are not voids; returns are still added, so
                /// their Total values count toward sales.
                /// </summary>
                public long getSales()
                {
                    long sales = 0;

                    for (int i = 0; i < this.t.Count; i++)
                    {
                        if (!this.t[i].isVoid())
                            sales += this.t[i].Total;
                    }
                    return sales;
                }
                /// <summary>
                /// Counts transactions that are neither returns nor voids; this count is the
                /// divisor for every percentage and the average in the report rows.
                /// </summary>
                public int getQuant()
                {
                    int quant = 0;

                    for (int i = 0; i < this.t.Count; i++)
                    {
                        if (this.t[i].isReturn())
                            continue;
                        if (this.t[i].isVoid())
                            continue;

                        quant++;
                    }
                    return quant;
                }
                public int getReturns()
                {
                    int returns = 0;

                    for (int i = 0; i < this.t.Count; i++)
                    {
                        if (this.t[i].isReturn())
                            returns++;
                    }
                    return returns;
                }
                public int getVoids()
                {
                    int voids = 0;

                    for (int i = 0; i < this.t.Count; i++)
                    {
                        if (this.t[i].isVoid())
                            voids++;
                    }
                    return voids;
                }
            }
        }
        #endregion
        #region Designer Stuff
        private NORMETOAdmin admin;
        /// <summary>
        /// Nullable range bounds, passed unchanged to the invoice and schedule queries and to the
        /// date label.
        /// </summary>
        private DateTime? sdate, edate;

        private Employee[] docs;            //Array of Doctors
        NORMETOGroupItem[] empGroups;           //Array of Employee Groups

        private Billing[] bills;            //Array of Billing Addresses
        Invoice[] invs;                     //Array of Invoices

        /// <summary>
        /// Re-sorted in place on every reload, and its updated flags are set during reload on these
        /// shared objects and not cleared here.
        /// </summary>
        private Schedule[] scheds;          //Array of Schedules
        private ScheduleApptType[] stypes;  //Array of Schedule Types

        /// <summary>
        /// Billing group ids read from the report-filter settings; an empty list means every
        /// billing code counts as hearing-aid.
        /// </summary>
        private List<int> billgroup_ha;

        private ComboBox locationComboBox;
        public Label locationLabel;
        private ComboBox employeeComboBox;
        private Label employeeLabel;
        private NORMETOListView listView1;
        private Button printToFileBtn;
        private Button printBtn;
        private Label labelDate;
        private Label label1;
        private ColumnHeader columnHeader19;
        private ColumnHeader columnHeader20;
        private ColumnHeader columnHeader21;
        private ColumnHeader columnHeader22;
        private ColumnHeader columnHeader23;
        private ColumnHeader columnHeader24;
        private ColumnHeader columnHeader25;
        private ColumnHeader columnHeader26;
        private ColumnHeader columnHeader27;
        private ColumnHeader columnHeader29;
        private ColumnHeader columnHeader30;
        private System.ComponentModel.IContainer components = null;
        #endregion
        #region Methods
        /// <summary>
        /// admin must be assigned before Show, because Show raises Load and the Load handler reads
        /// admin; labelDate exists only after InitializeComponent.
        /// </summary>
        public repPage_hearingaid(NORMETOAdmin _admin, DateTime? _sdate, DateTime? _edate)
        {
            this.sdate = _sdate;
            this.edate = _edate;

            InitializeComponent();
            labelDate.Text = "Dates: " + NORMETOAdmin.displayDate(this.sdate) + " - " + NORMETOAdmin.displayDate(this.edate);

            this.admin = _admin;

            CrystalGUI.updateGUIcolors(this);
            this.Show();
        }
        #endregion
        #region Event Handlers

        /// <summary>
        /// Fetches all data once for the date range; later filter changes only regroup these arrays
        /// and never query again.
        /// </summary>
        private void repPage_hearingaid_Load(object sender, EventArgs e)
        {
            this.docs = this.admin.getAllEmps(true, false);
            this.empGroups = EmployeeGroup.getAllGroups(true, true).ToArray();

            this.bills = admin.getBills(false);
            AuditLog_RecordAction.AddWrapper auditWrapper = null;
            AuditLog_RecordAction.AddWrapper auditWrapperTR = null;
            AuditLog_RecordAction.AddWrapper auditWrapperTRI = null;
            this.invs = admin.getInvoices(0, this.sdate, this.edate, true, false, out auditWrapper, out auditWrapperTR, out auditWrapperTRI);
            this.scheds = admin.getAllScheds(this.sdate, this.edate, 0, 0, out auditWrapper);

            foreach (Employee doc in this.docs)
                this.employeeComboBox.Items.Add(doc);
            foreach (NORMETOGroupItem empGroup in this.empGroups)
                this.employeeComboBox.Items.Add(empGroup);
            // "All Employees" goes to index 0, which getEmployee treats as no filter; the
            // designer's "All Doctors" item is pushed to index 1.
            this.employeeComboBox.Items.Insert(0, "All Employees");
            this.employeeComboBox.SelectedIndex = 0;

            if (this.admin.multiLocation)
            {
                this.locationComboBox.Visible = true;
                this.locationLabel.Visible = true;
                this.admin.setLocs(this.locationComboBox, true, true, -1, false, null, false);
            }
            else
            {
                this.locationComboBox.Visible = false;
                this.locationLabel.Visible = false;
            }

            string pro = this.admin.readSchedPageDefs();
            this.stypes = ScheduleApptType.getScheduleApptTypes(pro);

            string xml = admin.getINIData(NORMETOAdmin.INI_FID_Types.FIT_reportFilters);
            // The setting is read as XML, its "a" element as a JSON int array; a missing or empty
            // value leaves the list empty.
            this.billgroup_ha = new List<int>();
            if (!string.IsNullOrEmpty(xml))
            {
                string item = CNIcomponent.getStrFromXML(xml, "a");
                if(!string.IsNullOrEmpty(item))
                    this.billgroup_ha.AddRange(item.json2obj<int[]>());
            }
            
            reload();
            // Handlers are attached after the first reload, so filling and selecting the combos
            // above does not trigger extra reloads.
            this.locationComboBox.SelectedIndexChanged += new EventHandler(redraw);
            this.employeeComboBox.SelectedIndexChanged += new EventHandler(redraw);
        }
        private void redraw(object sender, EventArgs e)
        {
            reload();
        }
        #endregion
        #region Load Stuff
        /// <summary>
        /// Returns 0, meaning all locations, for single-location setups or when the selection is
        /// not a location object.
        /// </summary>
        private int getLocationID()
        {
            if (!this.admin.multiLocation)
                return 0;
            else if (this.locationComboBox.SelectedItem is NORMETOLocation)
                return ((NORMETOLocation)this.locationComboBox.SelectedItem).locid;
            else
                return 0;
        }
        /// <summary>
        /// An empty list means no employee filter; this happens for index 0 and also for the "All
        /// Doctors" string, which is neither an Employee nor a group.
        /// </summary>
        public List<int> getEmployee()
        {
            List<int> empids = new List<int>();
            if (this.employeeComboBox.SelectedIndex == 0)
                return empids;
            if (this.employeeComboBox.SelectedItem is Employee)
            {
                empids.Add(((Employee)this.employeeComboBox.SelectedItem).empid);
            }
            if (this.employeeComboBox.SelectedItem is NORMETOGroupItem)
                empids.AddRange(((NORMETOGroupItem)this.employeeComboBox.SelectedItem).ids.ToArray());
            return empids;
        }
        /// <summary>
        /// Finds the bucket for a type id, otherwise appends a new one built from the matching
        /// entry in stypes, otherwise from an "Unknown" type carrying that id. reload passes -1 for
        /// invoices that no appointment matched.
        /// </summary>
        private ha_stat getHA_Stat(List<ha_stat> hstat, int typec)
        {
            for (int i = 0; i < hstat.Count; i++)
            {
                if (hstat[i].type.typeid == typec)
                    return hstat[i];
            }
            for (int i = 0; i < this.stypes.Length; i++)
            {
                if (this.stypes[i].typeid == typec)
                {
                    hstat.Add(new ha_stat(this.stypes[i]));
                    return hstat[hstat.Count - 1];
                }
            }
            hstat.Add(new ha_stat(new ScheduleApptType("Unknown", typec, "", 0, false, true, null, false, "", "")));
            return hstat[hstat.Count - 1];
        }
        #endregion
        #region Events
        /// <summary>
        /// Rebuilds the summary view from scratch: one row per appointment type bucket, followed by
        /// the totals that generateTotals adds.
        /// </summary>
        private void reload()
        {
            listView1.Items.Clear();
            int locationid = this.getLocationID();
            List<int> empids = this.getEmployee();

            List<string> hearaidTransBCs = new List<string>();
            foreach (Billing bill in this.bills)
            {
                // Builds the billing codes that count as hearing-aid; with billgroup_ha empty,
                // every billing code passes.
                if (billgroup_ha.Count == 0 || billgroup_ha.Contains(bill.group))
                    hearaidTransBCs.Add(bill.billid);
            }
            string[] hearingAidTransBCs = hearaidTransBCs.ToArray();

            List<ha_stat> test = new List<ha_stat>();
            // Both arrays must be in the same account-then-date order, because the merge below
            // moves one invoice cursor forward and never back.
            scheds = scheds.OrderBy(q => q.acctid).ThenBy(q => q.date).ToArray();
            invs = invs.OrderBy(q => q.acctid).ThenBy(q => q.date).ToArray();
            // Invoice cursor shared across all accounts; it is never reset inside this reload.
            int ii = 0;
            for (int i = 0; i < scheds.Length; i++)
            {
                // Schedules marked updated were already gathered with an earlier schedule of the
                // same account, so they are skipped here.
                if (scheds[i].updated == true)
                    continue;
                // Accounts below 2 are excluded from the report.
                if (scheds[i].acctid < 2)
                    continue;
                // Location and employee filters are checked only on the first schedule of each
                // account; later schedules of that account join through the inner loop regardless.
                if (locationid != 0 && locationid != scheds[i].locid)
                    continue;
                if (empids.Count != 0 && !empids.Contains(scheds[i].empid))
                    continue;

                List<Schedule> patientScheds = new List<Schedule>();
                patientScheds.Add(scheds[i]);
                // The sort makes an account's schedules adjacent, so the scan stops at the first
                // different account.
                for (int j = i + 1; j < scheds.Length; j++)
                {
                    if (scheds[j].acctid == scheds[i].acctid)
                    {
                        patientScheds.Add(scheds[j]);
                        scheds[j].updated = true;
                    }
                    else
                        break;
                }

                // Walks the account's schedules from latest to earliest. The latest one runs the
                // cursor over the whole account, so earlier schedules find it already at the next
                // account and get no transactions. Example: schedules on days 1 and 5 with
                // invoices on days 3 and 6; the day-5 schedule takes only day 6, skips day 3, then
                // stops at the next account.
                for (int j = patientScheds.Count - 1; j >= 0; j--)
                {
                    ha_stat hTest = this.getHA_Stat(test, patientScheds[j].Typec);
                    ha_stat.SchedTrans st = new ha_stat.SchedTrans(patientScheds[j]);
                    hTest.Add(st);
                    for (; ii < invs.Length; ii++)
                    {
                        // Same account and dated on or after the appointment: copy its hearing-aid
                        // transactions to this appointment. Same account but earlier: no branch
                        // matches and the cursor just moves on.
                        if (invs[ii].acctid == patientScheds[j].acctid && DateTime.Compare((DateTime)invs[ii].date, (DateTime)patientScheds[j].date) > -1)
                        {
                            for (int tt = 0; tt < invs[ii].trans.Count; tt++)
                            {
                                if (hearingAidTransBCs.Contains(invs[ii].trans[tt].bc))
                                {
                                    st.Add(invs[ii].trans[tt]);
                                }
                            }
                        }
                        else if (invs[ii].acctid < patientScheds[j].acctid)
                        {
                            // Invoice for an account below the current one, which no processed
                            // schedule claimed; its transactions go into the -1 "Unknown" bucket
                            // under a blank schedule.
                            ha_stat no = getHA_Stat(test, -1);
                            Schedule sss = new Schedule();
                            sss.acctid = invs[ii].acctid;
                            ha_stat.SchedTrans nst = new ha_stat.SchedTrans(sss);
                            no.Add(nst);
                            for (int tt = 0; tt < invs[ii].trans.Count; tt++)
                            {
                                if (hearingAidTransBCs.Contains(invs[ii].trans[tt].bc))
                                {
                                    nst.Add(invs[ii].trans[tt]);
                                }
                            }
                        }
                        else if (invs[ii].acctid > patientScheds[j].acctid) 
                            break;
                    }
                }
            }

            for(int i=0;i<test.Count;i++)
            {
                ha_stat hTest = test[i];
                int appts = hTest.getCount();   //appt count
                int quants = hTest.getQuant();  //invoice count
                int retus = hTest.getReturns(); //test returns
                long sales = hTest.getSales();  //sales
                long voids = hTest.getVoids();  //voids
                ListViewItem lvi;
                // With no sold items every ratio is shown as zero, which avoids dividing by
                // quants. Otherwise the percentages use integer division: 4 appointments and 3
                // items give 75 %, and 1 return of 3 gives 33 %.
                if(quants == 0)
                    lvi = new ListViewItem(new string[] { hTest.type.text, appts.ToString(), quants.ToString(), "0 %", retus.ToString(), "0 %", "0", "0.00", "0.00", "0", "0 %" });
                else
                    lvi = new ListViewItem(new string[] { hTest.type.text, appts.ToString(), quants.ToString(), appts == 0 ? "0 %" : ((quants * 100) / appts).ToString() + " %", retus.ToString(), ((retus * 100) / quants).ToString() + " %", (quants - retus).ToString(), NORMETOAdmin.displayMoney(sales / quants, false), NORMETOAdmin.displayMoney(sales, false), voids.ToString(), ((voids * 100) / quants).ToString() + " %" });
                // The tag holds the bucket so a double-click can drill into it.
                lvi.Tag = hTest;
                this.listView1.Items.Add(lvi);
            }
            // Totals are built from whatever rows the view holds at this moment.
            Utilities.generateTotals(this.listView1, null);
        }

        #endregion

        /// <summary>
        /// Exports the current rows, summary or drill-down, through Utilities.printToFile under the
        /// name HearingAid.
        /// </summary>
        private void printBtn_Click(object sender, EventArgs e)
        {
            Utilities.printToFile(this.listView1, "HearingAid");
        }

        /// <summary>
        /// Same export as printBtn_Click, with the same name.
        /// </summary>
        private void printToFileBtn_Click(object sender, EventArgs e)
        {
            Utilities.printToFile(this.listView1, "HearingAid");
        }

        /// <summary>
        /// First level: a bucket row becomes one row per schedule, with the patient name looked up
        /// by account. Second level: a schedule row opens the patient. Changing a filter runs
        /// reload and restores the summary.
        /// </summary>
        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            // MultiSelect is off, so the first selected item is the clicked row.
            if (this.listView1.SelectedItems[0].Tag is ha_stat)
            {
                ha_stat test = (ha_stat)this.listView1.SelectedItems[0].Tag;
                this.listView1.Items.Clear();
                AuditLog_RecordAction.AddWrapper auditWrapper = null;
                for (int i = 0; i < test.test.Count; i++)
                {
                    int appts = test.test[i].getCount();   //appt count
                    int quants = test.test[i].getQuant();  //invoice count
                    int retus = test.test[i].getReturns(); //test returns
                    long sales = test.test[i].getSales();  //sales
                    long voids = test.test[i].getVoids();  //voids
                    ListViewItem lvi;
                    if (quants == 0)
                        lvi = new ListViewItem(new string[] { this.admin.getPatientName(test.test[i].s.acctid, out auditWrapper), appts.ToString(), quants.ToString(), "0 %", retus.ToString(), "0 %", "0", "0.00", "0.00", "0", "0 %" });
                    else
                        lvi = new ListViewItem(new string[] { this.admin.getPatientName(test.test[i].s.acctid, out auditWrapper), appts.ToString(), quants.ToString(), appts == 0 ? "0 %" : ((quants * 100) / appts).ToString() + " %", retus.ToString(), ((retus * 100) / quants).ToString() + " %", (quants - retus).ToString(), NORMETOAdmin.displayMoney(sales / quants, false), NORMETOAdmin.displayMoney(sales, false), voids.ToString(), ((voids * 100) / quants).ToString() + " %" });
                    // Tagging the row with the Schedule makes a second double-click open that
                    // patient.
                    lvi.Tag = test.test[i].s;
                    this.listView1.Items.Add(lvi);
                }
                Utilities.generateTotals(this.listView1, null);
            }
            else if (this.listView1.SelectedItems[0].Tag is Schedule)
            {
                // Any exception from opening the patient is swallowed and the report stays open.
                try
                {
                    this.admin.loadMainEH(this, new loadMainEventArgs(Utilities.mwtype.Patient, ((Schedule)this.listView1.SelectedItems[0].Tag).acctid));
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Designer layout: filter combos, print buttons, title and date labels, and an
        /// eleven-column list view whose column order matches the string arrays built in reload and
        /// the drill-down.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_hearingaid));
            this.locationComboBox = new System.Windows.Forms.ComboBox();
            this.locationLabel = new System.Windows.Forms.Label();
            this.employeeComboBox = new System.Windows.Forms.ComboBox();
            this.employeeLabel = new System.Windows.Forms.Label();
            this.printToFileBtn = new System.Windows.Forms.Button();
            this.printBtn = new System.Windows.Forms.Button();
            this.labelDate = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.listView1 = new normeto.libs.NORMETOListView();
            this.columnHeader19 = (System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader());
            this.columnHeader20 = (System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader());
            this.columnHeader21 = (System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader());
            this.columnHeader22 = (System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader());
            this.columnHeader23 = (System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader());
            this.columnHeader24 = (System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader());
            this.columnHeader25 = (System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader());
            this.columnHeader26 = (System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader());
            this.columnHeader27 = (System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader());
            this.columnHeader29 = (System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader());
            this.columnHeader30 = (System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader());
            this.SuspendLayout();
            // 
            // locationComboBox
            // 
            this.locationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.locationComboBox.FormattingEnabled = true;
            this.locationComboBox.Location = new System.Drawing.Point(158, 55);
            this.locationComboBox.Margin = new System.Windows.Forms.Padding(4);
            this.locationComboBox.Name = "locationComboBox";
            this.locationComboBox.Size = new System.Drawing.Size(184, 26);
            this.locationComboBox.Sorted = true;
            this.locationComboBox.TabIndex = 173;
            this.locationComboBox.Visible = false;
            // 
            // locationLabel
            // 
            this.locationLabel.AutoSize = true;
            this.locationLabel.Location = new System.Drawing.Point(52, 60);
            this.locationLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.locationLabel.Name = "locationLabel";
            this.locationLabel.Size = new System.Drawing.Size(72, 18);
            this.locationLabel.TabIndex = 174;
            this.locationLabel.Text = "Location:";
            this.locationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.locationLabel.Visible = false;
            // 
            // employeeComboBox
            // 
            this.employeeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.employeeComboBox.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.employeeComboBox.Items.AddRange(new object[] {
            "All Doctors"});
            this.employeeComboBox.Location = new System.Drawing.Point(158, 12);
            this.employeeComboBox.Margin = new System.Windows.Forms.Padding(4);
            this.employeeComboBox.Name = "employeeComboBox";
            this.employeeComboBox.Size = new System.Drawing.Size(184, 27);
            this.employeeComboBox.TabIndex = 172;
            // 
            // employeeLabel
            // 
            this.employeeLabel.AutoSize = true;
            this.employeeLabel.Location = new System.Drawing.Point(57, 19);
            this.employeeLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.employeeLabel.Name = "employeeLabel";
            this.employeeLabel.Size = new System.Drawing.Size(71, 18);
            this.employeeLabel.TabIndex = 171;
            this.employeeLabel.Text = "Provider:";
            // 
            // printToFileBtn
            // 
            this.printToFileBtn.BackColor = System.Drawing.Color.Navy;
            this.printToFileBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.printToFileBtn.ForeColor = System.Drawing.Color.White;
            this.printToFileBtn.Location = new System.Drawing.Point(887, 47);
            this.printToFileBtn.Margin = new System.Windows.Forms.Padding(4);
            this.printToFileBtn.Name = "printToFileBtn";
            this.printToFileBtn.Size = new System.Drawing.Size(138, 30);
            this.printToFileBtn.TabIndex = 176;
            this.printToFileBtn.Text = "Print to File";
            this.printToFileBtn.UseVisualStyleBackColor = false;
            this.printToFileBtn.Click += new System.EventHandler(this.printToFileBtn_Click);
            // 
            // printBtn
            // 
            this.printBtn.BackColor = System.Drawing.Color.Navy;
            this.printBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.printBtn.ForeColor = System.Drawing.Color.White;
            this.printBtn.Location = new System.Drawing.Point(887, 19);
            this.printBtn.Margin = new System.Windows.Forms.Padding(4);
            this.printBtn.Name = "printBtn";
            this.printBtn.Size = new System.Drawing.Size(138, 30);
            this.printBtn.TabIndex = 175;
            this.printBtn.Text = "Print";
            this.printBtn.UseVisualStyleBackColor = false;
            this.printBtn.Click += new System.EventHandler(this.printBtn_Click);
            // 
            // labelDate
            // 
            this.labelDate.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDate.Location = new System.Drawing.Point(367, 49);
            this.labelDate.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelDate.Name = "labelDate";
            this.labelDate.Size = new System.Drawing.Size(498, 32);
            this.labelDate.TabIndex = 178;
            this.labelDate.Text = "Dates:";
            this.labelDate.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(406, 9);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(372, 44);
            this.label1.TabIndex = 177;
            this.label1.Text = "Hearing Aid Report";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // listView1
            // 
            this.listView1.AllowSortByColumn = true;
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader19,
            this.columnHeader20,
            this.columnHeader21,
            this.columnHeader22,
            this.columnHeader23,
            this.columnHeader24,
            this.columnHeader25,
            this.columnHeader26,
            this.columnHeader27,
            this.columnHeader29,
            this.columnHeader30});
            this.listView1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(13, 90);
            this.listView1.Margin = new System.Windows.Forms.Padding(4);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(1012, 501);
            this.listView1.TabIndex = 169;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            // 
            // columnHeader19
            // 
            this.columnHeader19.Text = "Test Type";
            this.columnHeader19.Width = 89;
            // 
            // columnHeader20
            // 
            this.columnHeader20.Text = "Tests";
            this.columnHeader20.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // columnHeader21
            // 
            this.columnHeader21.Text = "Qnt";
            this.columnHeader21.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // columnHeader22
            // 
            this.columnHeader22.Text = "Sale Rate %";
            this.columnHeader22.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader22.Width = 97;
            // 
            // columnHeader23
            // 
            this.columnHeader23.Text = "Returns";
            this.columnHeader23.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader23.Width = 80;
            // 
            // columnHeader24
            // 
            this.columnHeader24.Text = "Returns %";
            this.columnHeader24.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader24.Width = 84;
            // 
            // columnHeader25
            // 
            this.columnHeader25.Text = "Total";
            this.columnHeader25.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader25.Width = 74;
            // 
            // columnHeader26
            // 
            this.columnHeader26.Text = "Avg Sale";
            this.columnHeader26.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader26.Width = 86;
            // 
            // columnHeader27
            // 
            this.columnHeader27.Text = "Gross";
            this.columnHeader27.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader27.Width = 90;
            // 
            // columnHeader29
            // 
            this.columnHeader29.Text = "Voids";
            this.columnHeader29.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader29.Width = 88;
            // 
            // columnHeader30
            // 
            this.columnHeader30.Text = "Void %";
            this.columnHeader30.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader30.Width = 87;
            // 
            // repPage_hearingaid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1057, 597);
            this.Controls.Add(this.labelDate);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.printToFileBtn);
            this.Controls.Add(this.printBtn);
            this.Controls.Add(this.locationComboBox);
            this.Controls.Add(this.locationLabel);
            this.Controls.Add(this.employeeComboBox);
            this.Controls.Add(this.employeeLabel);
            this.Controls.Add(this.listView1);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "repPage_hearingaid";
            this.Text = "Hearing Aid Report";
            this.Load += new System.EventHandler(this.repPage_hearingaid_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
