/*
 * Shows a report form listing frame page records for a date range, loaded through the admin
 * object, and lets the user sort, filter by location, print, print to file and refresh statuses
 * from VisionWeb. The constructor builds the columns, shows the form and calls run, which fills
 * the list and writes an audit entry for the accounts shown. The Retrieve VW Status button copies
 * the current rows and starts a BackgroundWorker. Its doWork queries the web service for each row
 * and saves changed statuses, sending numeric progress codes that progChanged turns into row
 * colours and text. Sort direction, the row being checked and the loaded records live in fields
 * shared across these handlers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;
using VelteRix;

namespace Insight3
{
	public class repPage_vw : System.Windows.Forms.Form
	{
        /// <summary>
        /// Employee list cached by getOptician on first use and reused after that.
        /// </summary>
        public normeto.libs.Employee[] emps;
        /// <summary>
        /// Every record loaded by run for the date range; the location filter rebuilds the list
        /// from this array, not from the list view.
        /// </summary>
        public normeto.libs.FramePageData[] fpds;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapFpds;

        private Label label1;
        private Label label2;
        private System.Windows.Forms.Button btnRefresh;
        private normeto.libs.NORMETOListView listView1;
        /// <summary>
        /// Audit wrapper created by run when rows are shown and audit logging is on, then passed to
        /// print and print-to-file so those actions are logged against the same accounts; null
        /// otherwise, and clear resets it.
        /// </summary>
        private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapListView1;
        /// <summary>
        /// Copy of the list rows taken when a status check starts; the worker and progChanged refer
        /// to rows by index into this list.
        /// </summary>
        private System.Collections.Generic.List<ListViewItem> lvis;
        /// <summary>
        /// Row currently being checked, set by progress code 20 and used by codes 25 and 30.
        /// </summary>
        public ListViewItem lvi;
        /// <summary>
        /// Sort state: pop_up is the last sorted column and ascend its direction; columnClick flips
        /// ascend only when the same column is clicked again.
        /// </summary>
        public bool ascend = true;
        public int pop_up = 0;        
        private normeto.libs.NORMETOAdmin admin;
        /// <summary>
        /// Date range passed to getFramePageDataVW and reused when Refresh builds a new form.
        /// </summary>
        private DateTime? sday;
        private DateTime? eday;
        private ComboBox cmbLocation;
        private Label label56;
        private Button button3;
        private System.ComponentModel.Container components = null;


		/// <summary>
		/// Columns are added before run fills the list. Show comes before run, so the form is
		/// visible while data loads, and loading finishes inside the constructor.
		/// </summary>
		public repPage_vw(normeto.libs.NORMETOAdmin _admin, DateTime? _sday, DateTime? _eday)
		{
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            admin = _admin;
            sday = _sday;
            eday = _eday;
            InitializeComponent();

            normeto.opti.utilities.CrystalGUI.updateGUIcolors(this);

            addColumnHeader("Patient", 150, true);
            addColumnHeader("Date", 100, false);
            addColumnHeader("Status", 250, true);
            addColumnHeader("VW ID", 75, true);
            addColumnHeader("Order Type", 75, true);
            addColumnHeader("Optician", 150, true);
            addColumnHeader("Frame UPC", 100, true);
            addColumnHeader("F Man.", 150, true);
            addColumnHeader("F Series", 100, false);
            addColumnHeader("F Name", 100, false);
            addColumnHeader("F Color", 100, false);
            addColumnHeader("Loc ID", 100, false);

            Show();

            run();
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
		}		
		protected override void Dispose( bool disposing )
		{
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
			if( disposing )
			{				
				if(components != null)
				{
					components.Dispose();
				}
            }
			base.Dispose( disposing );
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        /// <summary>
        /// Returns 1 when the admin is not multi-location or nothing is selected, otherwise the
        /// locid of the selected location; the filter handler treats 0 as all locations.
        /// </summary>
        private int getLocationID()
        {
            if (!admin.multiLocation || cmbLocation.SelectedIndex == -1)
                return 1;
            else
                return ((normeto.libs.NORMETOLocation)cmbLocation.SelectedItem).locid;
        }

        /// <summary>
        /// Columns passed alignL false are right-aligned, for example Date and Loc ID.
        /// </summary>
        private void addColumnHeader(String text, int size, bool alignL)
        {
            HorizontalAlignment align = HorizontalAlignment.Left;
            if (!alignL)
            {
                align = HorizontalAlignment.Right;
            }
            listView1.Columns.Add(text, size, align);
        }

        /// <summary>
        /// Builds one row of 14 strings: the 12 headed columns, then acctid and fpid at positions
        /// 12 and 13, which have no header and are read back by listView1_DoubleClick. The record
        /// goes into Tag so the worker can update and save it.
        /// </summary>
        private void addItem(normeto.libs.FramePageData fpd)
        {
            normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap = null;
            String[] data = new String[] { 
                admin.getPatientName(fpd.acctid, out alAddWrap)
                , normeto.libs.NORMETOAdmin.displayDate( fpd.day)
                , fpd.VisionWebStatus
                , fpd.VisionWebOrderId
                , fpd.FrameOrder
                , fpd.Optician
                , fpd.UPC
                , fpd.Manufacturer
                , fpd.Collection
                , fpd.Name
                , fpd.Color
                , fpd.locid.ToString()
                , fpd.acctid.ToString()
                , fpd.fpid.ToString()
            };
            ListViewItem lvi = new ListViewItem(data);
            lvi.Tag = fpd;
            listView1.Items.Add(lvi);
        }
        /// <summary>
        /// Prints the list view through CNIPrinter at scale 0.7 after scrolling the form to its
        /// origin. Nothing prints when getPrinterSettings returns null. When getPrintPreview is
        /// true a preview is shown instead of printing, and the print audit entry is written before
        /// either. An invalid printer shows a message box.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            try
            {
                AutoScrollPosition = new Point(0, 0);
                PrintDocument pd = new PrintDocument();
                PrintPreviewDialog previewDlg = new PrintPreviewDialog();
                Callaren.CNIPrinter p = new Callaren.CNIPrinter(null, (float)0.7);
                p.ct.Add(listView1);
                pd.PrintPage += new PrintPageEventHandler(p.print_PrintPage);
                previewDlg.Document = pd;
                previewDlg.FormBorderStyle = FormBorderStyle.Fixed3D;
                previewDlg.SetBounds(20, 20, this.Width, this.Height);
                PrinterSettings ps = admin.getPrinterSettings(admin.getSelectPrint(), null, (short)1);
                if (ps != null)
                {
                    normeto.libs.AuditLog_RecordAction.convertAndAdd2(alAddWrapListView1, normeto.libs.NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                    pd.PrinterSettings = ps;
                    pd.DefaultPageSettings = ps.DefaultPageSettings;
                    if (admin.getPrintPreview())
                    {
                        previewDlg.ShowDialog();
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
        /// <summary>
        /// Keeps Print to File enabled exactly when Print is, so enabling button1 in run also
        /// enables button2.
        /// </summary>
        private void button1_EnabledChanged(object sender, System.EventArgs e)
        {
            button2.Enabled = button1.Enabled;
        }
        private void button2_Click(object sender, System.EventArgs e)
        {
            normeto.libs.Utilities2.printToFile(listView1, "visionweb", null, alAddWrapListView1);
        }
        /// <summary>
        /// Removes all rows, the sorter and the audit wrapper together, so later prints are not
        /// logged against accounts no longer shown.
        /// </summary>
        private void clear()
        {
            alAddWrapListView1 = null;
            listView1.Items.Clear();
            this.listView1.ListViewItemSorter = null;
        }
        /// <summary>
        /// Clicking the sorted column flips direction; clicking another keeps the current one.
        /// Example: pop_up 0 and ascend false, a click on column 0 gives ascending; a click on
        /// column 3 then stays ascending and sets pop_up to 3. Assigning a new comparer re-sorts
        /// the list.
        /// </summary>
        private void columnClick(object sender, ColumnClickEventArgs e)
        {
            if (pop_up == e.Column)
            {
                ascend = !ascend;
            }
            pop_up = e.Column;
            this.listView1.ListViewItemSorter = new normeto.opti.utilities.ListViewItemComparer(e.Column, ascend);
        }
        /// <summary>
        /// Runs on the worker thread and reaches the form through ReportProgress codes: 10 sets the
        /// status label, 20 passes a row index, 25 a new status, 30 marks the row done. The service
        /// URL comes from element e of the stored URL XML and the login address from element d.
        /// </summary>
        private void doWork(object sender, DoWorkEventArgs e)
        {
            var worker = (BackgroundWorker)sender;
            worker.ReportProgress(10, "Connecting to www.VisionWeb.com (this make take several minutes)");
            String login, password;

            string userXML = admin.getVWUserXML();
            bool multiUser = normeto.libs.VisionWeb.getMultiUserFromXML(userXML);
            //get URL
            string xml = admin.getVWURL();

            String url = normeto.libs.CNIcomponent.getStrFromXML(xml, "e");
            normeto.libs.VisionWeb vw = new normeto.libs.VisionWeb();

            // With multiple users, each row logs in with the credentials mapped to its patient's
            // primary doctor and the admin's location, so there is one login per row.
            if (multiUser)
            {
                for (int i = 0; i < lvis.Count; i++)
                {
                    try
                    {
                        normeto.libs.FramePageData lfpd = (normeto.libs.FramePageData)lvis[i].Tag;
                        normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap;
                        normeto.libs.Patient ldp = admin.getPatient(lfpd.acctid, out alAddWrap);
                        login = normeto.libs.VisionWeb.getMultiUserNameFromXML(userXML, ldp.getPrimaryDrEmpid(), admin.locid);
                        password = normeto.libs.VisionWeb.getMultiUserPasswordFromXML(userXML, ldp.getPrimaryDrEmpid(), admin.locid);
                        String xml2 = normeto.libs.VisionWeb.login(normeto.libs.CNIcomponent.getStrFromXML(xml, "d"), login, password);
                        worker.ReportProgress(20, i.ToString());
                        // A null login reply skips only this row.
                        if (xml2 == null)
                        {
                            worker.ReportProgress(10, "Invalid VW Login: Unknown Error");
                            continue;
                        }

                        //look for error
                        string errString = normeto.libs.CNIcomponent.getStrFromXML(xml2, "ERROR");

                        // An ERROR element in a login reply ends the whole run, leaving later rows
                        // unchecked and skipping the Finished message.
                        if (errString != null)
                        {
                            worker.ReportProgress(10, "Error with VisionWeb: " + errString);
                            return;
                        }

                        // Field H holds the work order and G the last stored status.
                        String workorder = lfpd.getValue("H");
                        String status = lfpd.getValue("G");

                        // The first array names the request fields and the second gives their
                        // values in the same order, with the login reply sent as GUID.
                        String[][] actions = new String[][]{
                            new String[]{"ORDER","do","xml","GUID"} ,
                            new String[] {
                                workorder,
                                "details",
                                "1",
                                xml2
                            }
                        };
                        String xml3 = vw.getXML(url, actions);
                        String newstatus = vw.getFrameStatus(xml3);
                        // A record is saved only when its stored status is missing or differs from
                        // the returned one; a null stored status always leads to an update, a code
                        // 25 report and createFPD.
                        if (status == null || !String.Equals(status, newstatus))
                        {
                            lfpd.xml = normeto.libs.CNIcomponent.updateXML(lfpd.xml, "G", newstatus);
                            worker.ReportProgress(25, newstatus);
                            admin.createFPD(lfpd);
                        }
                        worker.ReportProgress(30, "");
                    }
                    catch (Exception excep)
                    {
                        MessageBox.Show("Error:" + excep);
                    }
                }
            }
            else
            {
                //get login
                login = normeto.libs.VisionWeb.getMultiUserNameFromXML(userXML, -1, admin.locid);
                //get pwd
                password = normeto.libs.VisionWeb.getMultiUserPasswordFromXML(userXML, -1, admin.locid);
                // One login with empid -1 serves every row; a null reply or ERROR stops before any
                // row is checked.
                try
                {
                    //login
                    String xml2 = normeto.libs.VisionWeb.login(normeto.libs.CNIcomponent.getStrFromXML(xml, "d"), login, password);
                    if (xml2 == null)
                    {
                        worker.ReportProgress(10, "Invalid VW Login: Unknown Error");
                        return;
                    }

                    //look for error
                    string errString = normeto.libs.CNIcomponent.getStrFromXML(xml2, "ERROR");

                    if (errString != null)
                    {
                        worker.ReportProgress(10, "Error with VisionWeb: " + errString);
                        return;
                    }

                    // Same per-row check as the multi-user loop, reusing the single login reply.
                    for (int i = 0; i < lvis.Count; i++)
                    {
                        try
                        {
                            normeto.libs.FramePageData lfpd = (normeto.libs.FramePageData)lvis[i].Tag;
                            worker.ReportProgress(20, i.ToString());
                            String workorder = lfpd.getValue("H");
                            String status = lfpd.getValue("G");
                            String[][] actions = new String[][]{
                            new String[]{"ORDER","do","xml","GUID"} ,
                            new String[] {
                                workorder,
                                "details",
                                "1",
                                xml2
                            }
                        };
                            String xml3 = vw.getXML(url, actions);
                            String newstatus = vw.getFrameStatus(xml3);
                            if (status == null || !String.Equals(status, newstatus))
                            {
                                lfpd.xml = normeto.libs.CNIcomponent.updateXML(lfpd.xml, "G", newstatus);
                                worker.ReportProgress(25, newstatus);
                                admin.createFPD(lfpd);
                            }
                            worker.ReportProgress(30, "");
                        }
                        catch (Exception excep)
                        {
                            MessageBox.Show("Error:" + excep);
                        }
                    }
                }
                catch (Exception excep)
                {
                    MessageBox.Show("Error:" + excep);
                }
            }
            // Reached after either loop unless an early return above ended the work.
            worker.ReportProgress(10, "Finished");
        }
        /// <summary>
        /// Returns an empty string for empid below 1, the matching employee's ToString, or Not
        /// Found plus the id when none matches. Employees are fetched once and cached in emps.
        /// </summary>
        private string getOptician(int empid)
        {
            if (empid < 1)
            {
                return "";
            }
            else
            {
                if (emps == null)
                {
                    emps = admin.getAllEmps();
                }
                for (int i = 0; i < emps.Length; i++)
                {
                    if (emps[i].empid == empid)
                    {
                        return emps[i].ToString();
                    }
                }
                return "Not Found " + empid;
            }
        }
        /// <summary>
        /// Print, Print to File and Retrieve VW Status start disabled and the location picker and
        /// its label start hidden; run enables and shows them after loading.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_vw));
            this.button1 = new System.Windows.Forms.Button();
            this.listView1 = new normeto.libs.NORMETOListView();
            this.button2 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.cmbLocation = new System.Windows.Forms.ComboBox();
            this.label56 = new System.Windows.Forms.Label();
            this.button3 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Navy;
            this.button1.Enabled = false;
            this.button1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(747, 5);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(104, 24);
            this.button1.TabIndex = 57;
            this.button1.Text = "Print";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.EnabledChanged += new System.EventHandler(this.button1_EnabledChanged);
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // listView1
            // 
            this.listView1.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
            this.listView1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(8, 56);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(960, 472);
            this.listView1.TabIndex = 64;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.Navy;
            this.button2.Enabled = false;
            this.button2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(859, 5);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(104, 24);
            this.button2.TabIndex = 73;
            this.button2.Text = "Print to File";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(208, 24);
            this.label1.TabIndex = 74;
            this.label1.Text = "VisionWeb Frame Report";
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.Color.Blue;
            this.label2.Location = new System.Drawing.Point(56, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(784, 23);
            this.label2.TabIndex = 75;
            this.label2.Text = "Gathering Information From Database...";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.btnRefresh.BackColor = System.Drawing.Color.Navy;
            this.btnRefresh.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRefresh.ForeColor = System.Drawing.Color.White;
            this.btnRefresh.Location = new System.Drawing.Point(898, 29);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(70, 24);
            this.btnRefresh.TabIndex = 516;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // cmbLocation
            // 
            this.cmbLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLocation.Location = new System.Drawing.Point(312, 5);
            this.cmbLocation.Name = "cmbLocation";
            this.cmbLocation.Size = new System.Drawing.Size(184, 24);
            this.cmbLocation.TabIndex = 517;
            this.cmbLocation.Visible = false;
            this.cmbLocation.SelectedIndexChanged += new System.EventHandler(this.cmbLocation_SelectedIndexChanged);
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(249, 10);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(57, 16);
            this.label56.TabIndex = 518;
            this.label56.Text = "Location";
            this.label56.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label56.Visible = false;
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.Navy;
            this.button3.Enabled = false;
            this.button3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button3.ForeColor = System.Drawing.Color.White;
            this.button3.Location = new System.Drawing.Point(559, 5);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(182, 24);
            this.button3.TabIndex = 519;
            this.button3.Text = "Retrieve VW Status";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // repPage_vw
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(992, 534);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.cmbLocation);
            this.Controls.Add(this.label56);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.listView1);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "repPage_vw";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Vision Web Report";
            this.ResumeLayout(false);
            this.PerformLayout();

		}	

        /// <summary>
        /// Uses the first selected row, parsing acctid and fpid from the unheaded sub-items 12 and
        /// 13 written by addItem, and passes them to a new framesPage.
        /// </summary>
        private void listView1_DoubleClick(object sender, System.EventArgs e)
        {
            int acctid = Int32.Parse(listView1.SelectedItems[0].SubItems[12].Text);
            int fpid = Int32.Parse(listView1.SelectedItems[0].SubItems[13].Text);
            framesPage fp = new framesPage(admin, acctid, null, 0, fpid,0, null);
        }

        /// <summary>
        /// Raised on the thread that started the worker, so it can change controls. For each row
        /// the order 20 then 25 and 30 matters, since 25 and 30 act on the row set by the last 20.
        /// Example: 20 with "3" colours lvis[3] blue, 25 writes the new status into sub-item 2, the
        /// Status column, and 30 colours it green.
        /// </summary>
        private void progChanged(object sender, ProgressChangedEventArgs e)
        {
            String msg = String.Empty;
            if (e.UserState != null)
                msg = e.UserState.ToString();
            switch (e.ProgressPercentage)
            {
                case 10:
                    label2.Text = msg;
                    break;
                case 20:
                    int cnt;
                    // An index that does not parse or is out of range leaves lvi unchanged.
                    if (Int32.TryParse(msg, out cnt) && cnt < lvis.Count)
                    {
                        lvi = lvis[cnt];
                        lvi.ForeColor = Color.Blue;
                        label2.Text = "Checking Status... " + lvi.SubItems[0].Text;
                    }
                    break;
                case 25:
                    if (lvi != null)
                        lvi.SubItems[2].Text = msg;
                    break;
                case 30:
                    if (lvi != null)
                        lvi.ForeColor = Color.Green;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Loads the records, adds a row for each and collects the positive account ids for the
        /// audit entry. An exception while adding rows ends the loop but keeps rows already added.
        /// </summary>
        private void run()
        {
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            button1.Enabled = false;
            fpds = admin.getFramePageDataVW(sday, eday, out alAddWrapFpds);

            System.Collections.Generic.List<int> acctids = null;
            try
            {
                for (int i = 0; i < fpds.Length; i++)
                {
                    addItem(fpds[i]);
                    if (fpds[i].acctid > 0)
                        normeto.opti.utilities.ValneVo.Add(ref acctids, fpds[i].acctid);
                }
            }
            catch (Exception)
            {
            }


            // A View audit entry is written only when at least one account id was collected and
            // audit logging is enabled.
            if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(acctids) && normeto.libs.AuditLog_Status.auditLogIsEnabled())
            {
                normeto.libs.AuditLog_RecordAction alra = new normeto.libs.AuditLog_RecordAction(0, acctids, false, normeto.libs.NORMETOAdmin.DataType.MedComp, default(normeto.libs.NORMETOAdmin.DataActionType));
                alra.dataTypeList = new System.Collections.Generic.List<normeto.libs.NORMETOAdmin.DataType> { normeto.libs.NORMETOAdmin.DataType.MedComp, normeto.libs.NORMETOAdmin.DataType.FramePageData };
                alra.subDataTypeList = new System.Collections.Generic.List<normeto.libs.NORMETOAdmin.SubDataType> { normeto.libs.NORMETOAdmin.SubDataType.None };
                alra.description = "Patient name and Frame Page Data details";
                alAddWrapListView1 = new normeto.libs.AuditLog_RecordAction.AddWrapper(alra);
                normeto.libs.AuditLog_RecordAction.convertAndAdd2(alAddWrapListView1, normeto.libs.NORMETOAdmin.DataActionType.View, "Displaying", "in list");
            }



            // With pop_up starting at 0, setting ascend false and clicking column 0 flips it to
            // true, so the first sort is ascending by patient.
            ascend = false;
            columnClick(null, new System.Windows.Forms.ColumnClickEventArgs(0));

            button1.Enabled = true;

            listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.columnClick);

            // The location picker is shown and filled only for multi-location admins.
            if (admin.multiLocation)
            {
                cmbLocation.Visible = true;
                admin.setLocs(cmbLocation, true, false, -1, false, null);
            }

            button3.Enabled = true;
            label2.Text = "";
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        /// <summary>
        /// The new form loads and shows itself in its constructor, so this one can just close.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            repPage_vw rpv = new repPage_vw(admin, sday,eday);
            this.Close();
        }

        /// <summary>
        /// Rebuilds rows from fpds: locid 0 shows every record, any other value only records with
        /// that locid. Example: a single-location admin gets 1, so only location 1 records are
        /// listed.
        /// </summary>
        private void cmbLocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            int locid = getLocationID();
            listView1.Items.Clear();
            for (int i = 0; i < fpds.Length; i++)
                if (locid == 0 || locid == fpds[i].locid)
                    addItem(fpds[i]);
        }

        /// <summary>
        /// Disables this button and the location filter so the row set stays fixed while the worker
        /// runs, then copies the current rows into lvis for index-based access.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            button3.Enabled = false;
            cmbLocation.Enabled = false;
            lvis = new System.Collections.Generic.List<ListViewItem>();
            foreach (ListViewItem lvi in listView1.Items)
                lvis.Add(lvi);

            var worker = new BackgroundWorker();
            worker.DoWork += doWork;
            worker.RunWorkerCompleted += workCompleted;
            worker.WorkerReportsProgress = true;
            worker.ProgressChanged += progChanged;
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Re-enables the controls disabled when the check started.
        /// </summary>
        private void workCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            listView1.Enabled = true;
            cmbLocation.Enabled = true;
            button3.Enabled = true;
        }

		/// <summary>
		/// Empties the list and audit wrapper, then sorts by column 0: ascending if pop_up was 0,
		/// otherwise descending, since ascend is set false and not flipped.
		/// </summary>
		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			clear();
			ascend = false;
			columnClick(null, new ColumnClickEventArgs(0));
		}
	}
}
