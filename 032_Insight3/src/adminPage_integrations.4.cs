/*
 * Loads and saves the settings for a set of outside integrations shown on one admin page, split
 * across several parts of a partial class. The constructor builds the controls, wires in the admin
 * object, calls run(), loads shared lists of employees, locations and insurances, and then calls a
 * chain of per-integration load methods that read stored XML settings or HL7 service records into
 * controls. Save handlers go the other way: the HL7 path re-reads the stored service, merges the
 * edited values into its Settings XML and inserts or updates it, while other handlers rewrite INI
 * data or pass work to run with a numeric mode. Many handlers share form state such as xmls,
 * manids, dvis, currentCLType, abbLocID and initialLoad, which must be filled before those
 * handlers fire.
 */
namespace Insight3
{
    using Callaren;
    using normeto.libs;
    using normeto.opti.utilities;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.IO;
    using System.Windows.Forms;

    public partial class adminPage_integrations : AdminUserControl
    {
        /// <summary>
        /// Fills the company name, NPI and TIN boxes from the company record for the admin's
        /// current location, then looks up the stored HL7 service by name. The boxes are filled
        /// before the lookup, so they show company values even when no service record exists, not
        /// values from the service's own Settings XML.
        /// </summary>
        private void oneHealthPortLoad()
        {
            normeto.libs.HL7Service service = new normeto.libs.HL7Service();
            service.name = normeto.libs.OneHealthPortMessageSystem.SystemProp.ServiceName;
            List<normeto.libs.HL7Service> arrList = null;
            normeto.libs.Company company = normeto.libs.NORMETOAdmin.Admin.getComp();
            this.oneHealthPortCompanyNameTB.Text = !string.IsNullOrEmpty(company.name) ? company.name : string.Empty;
            string groupNPI = company.getGroupNPI(normeto.libs.NORMETOAdmin.Admin.locid);
            this.oneHealthPortNpiTB.Text = !string.IsNullOrEmpty(groupNPI) ? groupNPI : string.Empty;
            string taxID = company.getTaxID(normeto.libs.NORMETOAdmin.Admin.locid);
            this.oneHealthPortTinTB.Text = !string.IsNullOrEmpty(taxID) ? taxID : string.Empty;
            // Queries the local database with a template on which only name is assigned here; a
            // false result returns early, leaving oneHealthPortHl7Service and the enable checkbox
            // as they were.
            if(!admin.hl7ServiceSelect(normeto.opti.utilities.RensaFen.DatabaseLocation.Local, true, true, 1, service, ref arrList))
            {
                return;
            }
            // Relies on a true result meaning the list holds at least one service; the first one
            // becomes the page's working record.
            this.oneHealthPortHl7Service = arrList[0];
            this.oneHealthPortEnableCB.Checked = this.oneHealthPortHl7Service.Active;
        }

        /// <summary>
        /// Re-reads the stored service, merges the page's values into it, and writes to the
        /// database only when something differs from the stored copy. flag records that no stored
        /// service was found, which later selects insert-style creation fields instead of leaving
        /// them as they are.
        /// </summary>
        private void oneHealthPortSave()
        {
            normeto.libs.HL7Service service = new normeto.libs.HL7Service();
            service.name = normeto.libs.OneHealthPortMessageSystem.SystemProp.ServiceName;
            List<normeto.libs.HL7Service> arrList = null;
            // The boolean result is not used; whether a record exists is judged from arrList
            // below.
            admin.hl7ServiceSelect(normeto.opti.utilities.RensaFen.DatabaseLocation.Local, true, true, 1, service, ref arrList);
            normeto.libs.HL7Service service2 = null;
            bool flag = false;
            if(ValneVo.NotNullOrEmpty<HL7Service>(arrList))
            {
                service2 = arrList[0];
                // A new instance is built from the stored record so edits go onto it while
                // service2 stays as the baseline for the Equals check further down.
                this.oneHealthPortHl7Service = new normeto.libs.HL7Service(service2, false);
            }
            else
            {
                flag = true;
            }
            // With no stored record, the object from an earlier load is reused when there is one;
            // only when there is none is a blank service created.
            if(this.oneHealthPortHl7Service == null)
            {
                this.oneHealthPortHl7Service = new normeto.libs.HL7Service();
            }
            // Pulls the Settings section out of the service XML, replaces the CompanyName, Npi and
            // Tin keys with the text box values, and puts the section back at the assignment to
            // xml below.
            string strFromXML = CNIcomponent.getStrFromXML(this.oneHealthPortHl7Service.xml, "Settings");
            strFromXML = CNIcomponent.updateXML(strFromXML, "CompanyName", this.oneHealthPortCompanyNameTB.Text);
            strFromXML = CNIcomponent.updateXML(strFromXML, "Npi", this.oneHealthPortNpiTB.Text);
            strFromXML = CNIcomponent.updateXML(strFromXML, "Tin", this.oneHealthPortTinTB.Text);
            this.oneHealthPortHl7Service.active = new bool?(this.oneHealthPortEnableCB.Checked);
            this.oneHealthPortHl7Service.xml = CNIcomponent.updateXML(this.oneHealthPortHl7Service.xml, "Settings", strFromXML);
            if(!flag)
            {
                // For an existing record that equals the stored one under HL7Service.Equals, the
                // database write is skipped, but saveHl7ServiceSettings is still called before
                // returning.
                if(this.oneHealthPortHl7Service.Equals(service2))
                {
                    admin.saveHl7ServiceSettings();
                    return;
                }
            }
            // Time and host are captured once so the created and last-modified stamps on a new
            // record carry the same values.
            DateTime now = NORMETOClock.getNow();
            string hostName = NORMETOAdmin.getHostName();
            int? first = new int?(admin.getCurrentEmpid());
            // An employee id below 1, such as 0 or -1, is stored as null rather than as an id;
            // HasValue is always true at this point because the value was just built from an int.
            if(first.HasValue && (first.Value < 1))
            {
                first = null;
            }
            // Creation data, the HIE type and TCPListener transmission mode are set only when no
            // stored record was found.
            if(flag)
            {
                this.oneHealthPortHl7Service.name = normeto.libs.OneHealthPortMessageSystem.SystemProp.ServiceName;
                this.oneHealthPortHl7Service.hieType = normeto.libs.OneHealthPortMessageSystem.SystemProp.Hie;
                this.oneHealthPortHl7Service.createdDate = new DateTime?(now);
                this.oneHealthPortHl7Service.creatingComputerName = hostName;
                this.oneHealthPortHl7Service.creatingRalnedorEmpid = first;
                this.oneHealthPortHl7Service.modeType = new HL7BaseEntity.HIETransmissionMode?(HL7BaseEntity.HIETransmissionMode.TCPListener);
            }
            // Both completion flags are reset to false on every insert or update, together with
            // the modification stamps.
            this.oneHealthPortHl7Service.complete = new bool?(false);
            this.oneHealthPortHl7Service.uploadComplete = new bool?(false);
            this.oneHealthPortHl7Service.lastModifiedDate = new DateTime?(now);
            this.oneHealthPortHl7Service.lastModifiedComputerName = hostName;
            this.oneHealthPortHl7Service.lastModifiedRalnedorEmpid = first;
            // A record that already has an id is updated; one without an id is inserted.
            if(this.oneHealthPortHl7Service.id.HasValue)
            {
                admin.hl7EntityUpdate(normeto.opti.utilities.RensaFen.DatabaseLocation.Local, this.oneHealthPortHl7Service, false);
            }
            else
            {
                admin.hl7EntityInsert(normeto.opti.utilities.RensaFen.DatabaseLocation.Local, this.oneHealthPortHl7Service, false);
            }
            admin.saveHl7ServiceSettings();
        }

        private void oneHealthPortSaveBtn_Click(object sender, EventArgs e)
        {
            this.oneHealthPortSave();
        }

        private void oneHealthPortHelpBtn_Click(object sender, EventArgs e)
        {
            MessageBox.Show("This is GarteLix's integration for One Health Port (Washington HIE). If you wish to participate, please visit http://www.onehealthport.com/. Please do not enable the integration if you are not registered with One Health Port.The Company Name, NPI, and TIN are required and enterable in Admin->Company." + Environment.NewLine + Environment.NewLine + "It is also required that GarteLix installs a Windows service on the office server that handles HL7 transmission, before enabling this integration.", "One Health Port Help");
        }
        public string[][] framesDefs = null;
        public int runtype = 0;
        private bool wischanged = false;
        private int currentEmp = -1;
        private int currentLocIDM2M = -1;
        private int oldclaimsIndexPrivate = -1;
        private int lastclaimfieldPrivate = -1;

        /// <summary>
        /// Builds the designer controls and then applies CrystalGUI colors, so the colors reach
        /// every control InitializeComponent created.
        /// </summary>
        public adminPage_integrations()
        {
            base.SuspendLayout();
            this.InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
        }

        /// <summary>
        /// Chains to the parameterless constructor so the controls exist before their sizes are
        /// changed here. The order of the calls below matters: employees must be loaded before
        /// EyeCarrotLoad and CoolDocLoad, which copy this.employees into combo boxes.
        /// </summary>
        public adminPage_integrations(NORMETOAdmin _admin) : this()
        {
            savable = true;
            admin = _admin;
            groupBox1.Size = new Size(0x350, 0x8f);
            tabControl3.Size = new Size(0x32f, 0x7c);
            run();
            base.Show();
            employees = admin.getAllEmps();
            locations = admin.getLocs(true, false);
            insurances = admin.getInsurances();
            displayZeissForumSettings();
            khieLoad();
            myHealthLoad();
            aoaMoreLoad();
            oneHealthPortLoad();
            ellkayProgenityLoad();
            eclLoad();
            mi7Load();
            CodeSafeLoad();
            CoolDocLoad();
            BillFlashLoad();
            EyeCarrotLoad();
            kno2_load();
            loadClaimsPortal();
            loadKiosk_v2();
            ThirdPartyLoad();
            // When not in vision mode, several group boxes and two tab pages are removed from
            // view, and groupBox9 fills tabPage5 with a 10-pixel margin; a 800x600 page, for
            // example, gives groupBox9 at (10,10) with size 780x580.
            if (!CrystalGUI.isVision())
            {
                groupBox1.Visible = false;
                groupBox2.Visible = false;
                groupBox4.Visible = false;
                tabControl5.TabPages.Remove(tabPage8);
                tabControl5.TabPages.Remove(tabPage2);
                groupBox9.BringToFront();
                groupBox9.Location = new Point(10, 10);
                groupBox9.Size = new Size(tabPage5.Width - 20, tabPage5.Height - 20);
                label31.Visible = false;
                aoaMoreGB.Visible = false;
            }
        }

        

        /// <summary>
        /// Styles gridField1 and defines its three columns: name, read and write. It then fills one
        /// row per third-party entry, but only when internet access is available. An exception
        /// during column setup is logged, and loading goes on with the row step.
        /// </summary>
        private void ThirdPartyLoad()
        {
            try
            {
                gridField1.AutoGenerateColumns = false;
                gridField1.BackgroundColor = Color.FromArgb(0xc0, 0xc0, 0xff);
                DataGridViewCellStyle style = new DataGridViewCellStyle();
                style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                style.BackColor = SystemColors.Control;
                style.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
                style.ForeColor = SystemColors.WindowText;
                style.SelectionBackColor = Color.FromArgb(0, 0, 0xc0);
                style.SelectionForeColor = SystemColors.HighlightText;
                style.WrapMode = DataGridViewTriState.True;
                gridField1.ColumnHeadersDefaultCellStyle = style;
                gridField1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                gridField1.EditMode = DataGridViewEditMode.EditOnEnter;
                gridField1.GridColor = Color.Navy;
                gridField1.Location = new Point(10, 0x15);
                gridField1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
                gridField1.RowHeadersVisible = false;
                gridField1.RowTemplate.Height = 0x18;
                gridField1.TabIndex = 0;
                // Column definitions are serialized to XML and handed to the grid through setData
                // rather than being added as grid columns directly.
                List<serialDataGridViewColumn> list2 = new List<serialDataGridViewColumn>();
                list2.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.text, 400, "Name", "3rd Party Company", (SelectableItem[])null, false, false));
                list2.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.boo, 190, "Read", "Allow Read-Access", (SelectableItem[])null, false, false));
                list2.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.boo, 200, "Write", "Allow Write-Access", (string)null));
                string str = NORMETOAdmin.XmlSerializeToString(list2.ToArray());
                this.gridField1.setData(str);
                this.gridField1.AllowUserToAddRows = false;
            }
            catch (Exception exception)
            {
                Logger.WriteError(exception);
            }
            // Sits outside the try block, so the flag is set even if column setup failed.
            this.gridField1.dontdisplaycolor = true;
            if (NORMETOAdmin.HasInternetAccess)
            {
                // Passcodes go into a list so each entry's "b" value can be checked with Contains.
                string[] validPasscodes = this.admin.getValidPasscodes();
                List<string> collection = new List<string>();
                collection.AddRange(validPasscodes);
                string[] thirdPartyInfo = this.admin.getThirdPartyInfo();
                for (int i = 0; i < thirdPartyInfo.Length; i++)
                {
                    DataRow newRow = this.gridField1.getNewRow();
                    newRow["Name"] = CNIcomponent.getStrFromXML(thirdPartyInfo[i], "a");
                    newRow["Read"] = true;
                    // Read is always checked; Write is checked only when the entry's "b" value is
                    // among the valid passcodes, so with passcodes {"P1","P2"} an entry whose "b"
                    // is "P2" gets Write checked.
                    newRow["Write"] = collection.Contains(CNIcomponent.getStrFromXML(thirdPartyInfo[i], "b"));
                    this.gridField1.addRow(newRow);
                }
                // The raw third-party strings are kept on the grid's Tag, row for row in the same
                // order as the grid rows.
                this.gridField1.Tag = thirdPartyInfo;
                // The cell-change handler is attached only on this branch, so cellschanged can be
                // set only when internet access was available at load.
                this.gridField1.CurrentCellChanged += new EventHandler(this.GridField1_CurrentCellChanged);
            }
        }

        /// <summary>
        /// Sets cellschanged when the current cell moves into column index 2, the third column
        /// defined above (the write column). Moving into the cell is enough; the value does not
        /// have to change.
        /// </summary>
        private void GridField1_CurrentCellChanged(object sender, EventArgs e)
        {
            if ((this.gridField1.CurrentCell != null) && (this.gridField1.CurrentCell.ColumnIndex == 2))
            {
                this.cellschanged = true;
            }
        }

        /// <summary>
        /// Checks radioEnableLensferry when the stored "a" flag is true; a false flag leaves the
        /// radio button as it is.
        /// </summary>
        private void LensFerryLoad()
        {
            string lensFerryXml = this.admin.getINIData(NORMETOAdmin.INI_FID_Types.LensFerry);
            if (CNIcomponent.getBoolFromXML(lensFerryXml, "a"))
            {
                this.radioEnableLensferry.Checked = true;
            }
        }

        /// <summary>
        /// Reads the enable flag from "a", the user from "b" and the day count from "c". A count of
        /// 0 becomes the default of 5 before it is assigned to optikamDays.
        /// </summary>
        private void OptikamLoad()
        {
            string optikamXml = this.admin.getINIData(NORMETOAdmin.INI_FID_Types.Optikam);
            if (CNIcomponent.getBoolFromXML(optikamXml, "a"))
            {
                this.radioEnableOptikam.Checked = true;
            }
            this.optikamUser.Text = CNIcomponent.getStrFromXML(optikamXml, "b");
            int days = CNIcomponent.getIntFromXML(optikamXml, "c");
            if (days == 0)
            {
                days = 5;
            }
            this.optikamDays.Value = days;
        }

        /// <summary>
        /// Copies the shared employee list into the combo box, sorts it and selects the first entry
        /// when there is one; with no employees nothing is selected.
        /// </summary>
        private void EyeCarrotLoad()
        {
            this.eyecarrotEmp.Items.AddRange(this.employees);
            this.eyecarrotEmp.Sorted = true;
            if (this.eyecarrotEmp.Items.Count > 0)
            {
                this.eyecarrotEmp.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// An empty or missing stored string returns early and leaves the fields blank. When flag
        /// "c" is true, every control in groupBox13 except PictureBox and Panel controls is hidden,
        /// after the user and password boxes have been filled.
        /// </summary>
        private void BillFlashLoad()
        {
            string billFlashXml = this.admin.readINIString(NORMETOAdmin.INI_FID_Types.BillFlash);
            if (string.IsNullOrEmpty(billFlashXml))
            {
                return;
            }
            this.txtbillFlash_User.Text = CNIcomponent.getStrFromXML(billFlashXml, "a");
            this.txtBillFlash_pass.Text = CNIcomponent.getStrFromXML(billFlashXml, "b");
            if (CNIcomponent.getBoolFromXML(billFlashXml, "c"))
            {
                foreach (Control control in this.groupBox13.Controls)
                {
                    if (!(control is PictureBox) && !(control is Panel))
                    {
                        control.Visible = false;
                    }
                }
            }
        }

        private void CodeSafeLoad()
        {
            // csControls and csxml are both assigned before loadCodeSafeVars runs, and the
            // descriptive label text is set after it.
            this.csControls = new Control[] { this.csFirstName, this.csLastName, this.csEmail, this.csDrFirstName, this.csDrLastName, this.csDrEmail, this.csDrDegree, this.csDrSpecialty, this.csOfficeName, this.csOfficeAddress, this.csOfficeCity, this.csOfficeState, this.csOfficeZip, this.csOfficeZip4, this.csOfficePhone, this.csOfficeFax, this.csUsername, this.csPassword, this.csRegistryName, this.useCodeSafeActive, this.csNPI };
            this.csxml = this.admin.getINIData(NORMETOAdmin.INI_FID_Types.CodeSafe);
            this.loadCodeSafeVars();
            this.label65.Text = "We at GarteLix are very excited about our newest integration Partner, CodeSAFE®.  CodeSAFE is the leading provider of cloud-based, real-time CPT and ICD information that is specific for your practices zip code.  Enhancing your workflow is critical to you being able to compete in a turbulent fast paced health care environment.  With CodeSAFE integrated into your workflow your practice will be safe and profitable.  With healthcare reform and outcome based care looming in the future, here are some of the exciting highlighted features coming your way in the near future.\r\n\r\n1.      Zip code specific CPT code rules and regulations, including requirements for Medical Necessity, Recording Requirements and Utilization Guidelines.\r\n\r\n2.      CPT to CPT relationship.  Know with confidence the combination of CPT codes that can be performed together on the same date of service.\r\n\r\n3.      ICD-10 to CPT relationships and CPT to ICD-10 relationships\r\n\r\n4.      Global periods for all surgical procedures\r\n\r\n5.      Complete Fee Schedule Analysis; Never leave money on the table by having all of the work done for you.  Easily compare what your fee currently is against the CMS maximum allowable reimbursement and the maximum allowable reimbursements from all of your contracted medical carriers.\r\n\r\n6.      Reset your fees with a simple click of the mouse.\r\n\r\n7.      Reimbursement values for all DMERC codes and Clinical Lab tests.\r\n\r\n8.      And much, much more.\r\n\r\nAdd CodeSAFE to GarteLix and keep your practice safe, compliant and profitable.";
        }

        /// <summary>
        /// Same pattern as EyeCarrotLoad for the employeecb box: add employees, sort, select the
        /// first one when any exist.
        /// </summary>
        private void CoolDocLoad()
        {
            this.employeecb.Items.AddRange(this.employees);
            this.employeecb.Sorted = true;
            if (this.employeecb.Items.Count > 0)
            {
                this.employeecb.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Ignored during initialLoad, so values set by code while loading are not written back.
        /// Otherwise the ABB settings are written, and if the box is now checked and the user
        /// answers Yes, the update check runs with null arguments, which button11_MouseDown treats
        /// as a normal click.
        /// </summary>
        private void abbActive_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.initialLoad)
            {
                this.admin.writeINIData(NORMETOAdmin.INI_FID_Types.ABB, this.getABBSettings().ToString());
                if (this.abbActive.Checked && (MessageBox.Show("Check For Updates Now?", "ABB Concise Check For Updates.", MessageBoxButtons.YesNoCancel) == DialogResult.Yes))
                {
                    this.button11_MouseDown(null, null);
                }
            }
        }

        /// <summary>
        /// Saves the settings of the location being left before abbLocID changes, then reads the
        /// new location's settings from abbdata into every ABB field, including the active and
        /// inactive pair and the second-catalog checkbox.
        /// </summary>
        private void abbLoc_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.initialLoad)
            {
                this.saveABB();
                this.abbLocID = this.getABBLocID();
                CLOrderSettings settings = new CLOrderSettings(this.abbdata, this.abbLocID);
                this.abb_customerid.Text = settings.customerid;
                this.abb_Name.Text = settings.name;
                this.abb_address1.Text = settings.address1;
                this.abb_address2.Text = settings.address2;
                this.abb_city.Text = settings.city;
                this.abb_state.Text = settings.state;
                this.abb_zipcode.Text = settings.zip;
                this.abb_phone.Text = settings.phone;
                this.abb_ponum.Text = settings.ponum;
                this.abb_shipto.Text = settings.password;
                this.abbActive.Checked = settings.active;
                this.abbInactive.Checked = !settings.active;
                this.chkAbbVS.Checked = settings.useCatalog2;
            }
        }

        /// <summary>
        /// Picks the list view that matches currentCLType; for any other type it returns without
        /// doing anything. Only a Billing sender with a visible list and a selected row is handled.
        /// The bill id is stored on the selected CLLink, that link is persisted, and the matching
        /// tab control's SelectedIndexChanged handler is called to reload the list.
        /// </summary>
        private void addBillCodeCL(object sender, EventArgs e)
        {
            ListView linkList = null;
            if (this.currentCLType == CLProduct.ProductType.ABB)
            {
                linkList = this.listView2;
            }
            else if (this.currentCLType == CLProduct.ProductType.Vistakon)
            {
                linkList = this.listView5;
            }
            else if (this.currentCLType == CLProduct.ProductType.WIS)
            {
                linkList = this.wisLV;
            }
            else if (this.currentCLType == CLProduct.ProductType.EDR)
            {
                linkList = this.edrLV;
            }
            else if (this.currentCLType == CLProduct.ProductType.CLX)
            {
                linkList = this.clxLV;
            }
            if (linkList == null)
            {
                return;
            }
            if ((sender is Billing) && linkList.Visible && (linkList.SelectedItems.Count != 0))
            {
                CLLink link = (CLLink)linkList.SelectedItems[0].Tag;
                link.bc = ((Billing)sender).billid;
                this.admin.updateCLLinkBC(this.currentCLType, link);
                if (this.currentCLType == CLProduct.ProductType.ABB)
                {
                    this.tabControl2_SelectedIndexChanged(null, null);
                }
                else if (this.currentCLType == CLProduct.ProductType.Vistakon)
                {
                    this.tabControl4_SelectedIndexChanged(null, null);
                }
                else if (this.currentCLType == CLProduct.ProductType.WIS)
                {
                    this.wisTC_SelectedIndexChanged(null, null);
                }
                else if (this.currentCLType == CLProduct.ProductType.EDR)
                {
                    this.edrTC_SelectedIndexChanged(null, null);
                }
                else if (this.currentCLType == CLProduct.ProductType.CLX)
                {
                    this.clxTC_SelectedIndexChanged(null, null);
                }
            }
        }

        /// <summary>
        /// The sender's parent is the popup holding the entered text; the popup is closed before
        /// the value is used. The value goes into the selected row's second column and into the
        /// selected lab's XML under the page numbered tab index + 1. With the third tab selected
        /// and a row keyed "Edge", for example, the "Edge" key inside page "3" is updated, and a
        /// missing page section starts out empty. A row in listView1 and a lab in comboBox1 must be
        /// selected.
        /// </summary>
        private void addItem(object sender, EventArgs e)
        {
            admin_pu popup = (admin_pu)((Control)sender).Parent;
            string value = popup.textBox1.Text;
            popup.Close();
            this.listView1.SelectedItems[0].SubItems[1].Text = value;
            int page = this.tabControl1.SelectedIndex + 1;
            string labXml = (string)this.xmls[this.comboBox1.SelectedIndex];
            string pageXml = CNIcomponent.getStrFromXML(labXml, page.ToString());
            if (pageXml == null)
            {
                pageXml = "";
            }
            pageXml = CNIcomponent.updateXML(pageXml, this.listView1.SelectedItems[0].SubItems[0].Text, value);
            labXml = CNIcomponent.updateXML(labXml, page.ToString(), pageXml);
            this.xmls[this.comboBox1.SelectedIndex] = labXml;
        }

        /// <summary>
        /// Adds one row showing the stored count for the given key number; a stored 0 is shown as
        /// 1.
        /// </summary>
        private void addTabletSettings(string name, string xml, int num)
        {
            int value = CNIcomponent.getIntFromXML(xml, num.ToString());
            if (value == 0)
            {
                value = 1;
            }
            string[] items = new string[] { name, value.ToString() };
            this.listView4.Items.Add(new ListViewItem(items));
        }

        private void adminPage_dvi_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A non-empty file name from the dialog is copied into textBox1.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.InitialDirectory = "c:\\dviremo\\";
            dialog.FileName = "Wremo.exe";
            dialog.CheckFileExists = true;
            dialog.ShowDialog(this);
            string fileName = dialog.FileName;
            if ((fileName != null) && !string.Equals(fileName, ""))
            {
                this.textBox1.Text = fileName;
            }
        }

        /// <summary>
        /// Sets keys "l" and "m" in the schedule page definitions in one read-modify-write and
        /// reports the outcome in label12.
        /// </summary>
        private void button10_Click(object sender, EventArgs e)
        {
            string schedDefs = CNIcomponent.updateXML(CNIcomponent.updateXML(this.admin.readSchedPageDefs(), "l", "Check Ins Eligibility"), "m", "Check CPT/Wellness");
            if (this.admin.writeSchedPageDefs(schedDefs))
            {
                this.label12.Text = "Updated Schedule Flags";
            }
            else
            {
                this.label12.Text = "Error: Unable To Update Schedule Flags";
            }
        }

        /// <summary>
        /// The catalog is 1 when chkAbbVS is checked and 0 otherwise. A right mouse button forces
        /// the current version to "0", and so does an empty stored version, so any other latest
        /// version starts a download through run mode 3. Versions are compared as exact strings, so
        /// "1.0" and "1.00" count as different.
        /// </summary>
        private void button11_MouseDown(object sender, MouseEventArgs e)
        {
            CrystalBean bean = this.admin.getCbean();
            int catalog = 0;
            if (this.chkAbbVS.Checked)
            {
                catalog = 1;
            }
            string latestVersion = bean.checkForCatUpdate(CLProduct.ProductType.ABB, catalog);
            string currentVersion = this.admin.readINIString(NORMETOAdmin.INI_FID_Types.ABBVersion);
            if ((e != null) && (e.Button == MouseButtons.Right))
            {
                currentVersion = "0";
            }
            if ((currentVersion == null) || currentVersion.Equals(""))
            {
                currentVersion = "0";
            }
            if (string.Equals(latestVersion, currentVersion))
            {
                MessageBox.Show("Currently On The Latest Version: " + latestVersion, "No Need To Update");
            }
            else
            {
                MessageBox.Show("New Version Available: " + latestVersion, "Download New Version");
                this.run(3, currentVersion, latestVersion, catalog);
            }
        }

        private void button12_Click(object sender, EventArgs e)
        {
            Company company = this.admin.getComp();
            string[] address = NORMETOAdmin.parseAddr(company.address.Split(new char[] { '\n' }));
            this.abb_Name.Text = company.name;
            this.abb_address1.Text = address[0];
            this.abb_address2.Text = address[1];
            this.abb_city.Text = address[2];
            this.abb_state.Text = address[3];
            this.abb_zipcode.Text = address[4];
            this.abb_phone.Text = company.phone;
        }

        private void button14_Click(object sender, EventArgs e)
        {
            this.admin.writeINIData(NORMETOAdmin.INI_FID_Types.ABB, this.getABBSettings());
        }

        /// <summary>
        /// Both status combo boxes must have a selection, and focus moves to the first one that is
        /// missing. The suggested file name has today's date in MM_dd_yyyy form, and whatever name
        /// the dialog returns is passed to run mode 4.
        /// </summary>
        private void button15_Click(object sender, EventArgs e)
        {
            if (this.comboBox4.SelectedIndex == -1)
            {
                MessageBox.Show("Frame Status Must Be Selected.");
                this.comboBox4.Focus();
            }
            else if (this.comboBox5.SelectedIndex == -1)
            {
                MessageBox.Show("Contact Status Must Be Selected.");
                this.comboBox5.Focus();
            }
            else
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.FileName = "notifcations_" + DateTime.Today.ToString("MM_dd_yyyy") + ".csv";
                dialog.ShowDialog(this);
                string fileName = dialog.FileName;
                this.run(4, fileName);
            }
        }

        /// <summary>
        /// Builds a Dvi for the selected lab from its manufacturer id, the account and lab boxes,
        /// its page XML and the three definition combo boxes, then saves it. The cached dvis array
        /// gets the entry replaced where the manid matches, or else extended by one: a length-3
        /// array with no match becomes length 4 with the new entry at index 3.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            int index = this.comboBox1.SelectedIndex;
            int manid = int.Parse((string)this.manids[index]);
            string labXml = (string)this.xmls[index];
            Dvi dvi = new Dvi(manid, this.textBox2.Text, this.textBox3.Text, labXml, this.dviDefs1.SelectedIndex, this.dviDefs2.SelectedIndex, this.dviDefs3.SelectedIndex);
            this.admin.updateDvi(dvi);
            bool found = false;
            for (int i = 0; i < this.dvis.Length; i++)
            {
                if (this.dvis[i].manid == manid)
                {
                    this.dvis[i] = dvi;
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                Dvi[] newDvis = new Dvi[this.dvis.Length + 1];
                Array.Copy(this.dvis, 0, newDvis, 0, this.dvis.Length);
                newDvis[this.dvis.Length] = dvi;
                this.dvis = newDvis;
            }
        }

        private void button22_Click(object sender, EventArgs e)
        {
            if (this.admin.createReadOnlyUser("user", "password"))
            {
                MessageBox.Show("User created.");
            }
            else
            {
                MessageBox.Show("User not created.  User may already exist.");
            }
        }

        /// <summary>
        /// Opens the signature editor with no existing TabletInfo; when it finishes,
        /// createTabletInfo stores the result and listVariables is the second callback.
        /// </summary>
        private void button24_Click(object sender, EventArgs e)
        {
            new getSignature(new EventHandler(this.createTabletInfo), new EventHandler(this.listVariables), (TabletInfo)null);
        }

        /// <summary>
        /// Only a Yes answer and an OK from the file dialog start run mode 1 with the chosen file.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure this will replace all of your current diagnosis codes?", "Replace Codes", MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
            {
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Filter = "Diagnosis Codes File (*.ini)|*.ini";
                dialog.FileName = "FromEyeCORICD.ini";
                DialogResult result = dialog.ShowDialog(this);
                if (result == DialogResult.OK)
                {
                    this.run(1, dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Only a Yes answer and an OK from the file dialog start run mode 2 with the chosen file.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure this will update or create several billing codes?\r\n\r\nFor new Billing Codes it will just create the CPT and description.  You will need to manually set the fee, taxable, group, rslip, full exam, etc.", "Update Codes", MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
            {
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Filter = "Billing Codes File (*.ini)|*.ini";
                dialog.FileName = "FromEyeCORCPT.ini";
                DialogResult result = dialog.ShowDialog(this);
                if (result == DialogResult.OK)
                {
                    this.run(2, dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Opens recPage_rfbc with the fields, field pages and tab pages of the medical record
        /// template.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            MedRecTemplate template = this.admin.getTemplate(NORMETOAdmin.MedRecDataType.Medical);
            RecTabPage[] tabPages = template.RecTabPageArray;
            Field[] fields = template.FieldArray;
            FieldPage[] fieldPages = template.FieldPageArray;
            new recPage_rfbc(this.admin, fields, fieldPages, tabPages, true);
        }

        private void button6_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A chosen path with a space in it is rejected with a message; any other non-empty path
        /// goes into textBox5 and is stored as the "DVI" INI value.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.InitialDirectory = "c:\\dviremo\\";
            dialog.FileName = "dviremo.xml";
            dialog.ShowDialog(this);
            string fileName = dialog.FileName;
            if ((fileName != null) && !string.Equals(fileName, ""))
            {
                if (fileName.IndexOf(' ') != -1)
                {
                    MessageBox.Show("Due to a limitation within DVI Remo, this location cannot display spaces.", "No Spaces");
                }
                else
                {
                    this.textBox5.Text = fileName;
                    NORMETOAdmin.setIniValue("DVI", fileName, true);
                }
            }
        }

        /// <summary>
        /// File.Copy is called without overwrite, so an existing target raises an exception. If the
        /// first copy throws, the second is not attempted, and either error is shown in a message
        /// box.
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {
            try
            {
                File.Copy(NORMETOAdmin.rootDir + "\\4PCconvert.exe", "C:\\Program Files\\JambaTalk\\4PCconvert.exe");
                File.Copy(NORMETOAdmin.rootDir + "\\MySql.Data.dll", "C:\\Program Files\\JambaTalk\\MySql.Data.dll");
            }
            catch (Exception exception)
            {
                MessageBox.Show("Error Copying File. " + exception.Message);
            }
        }

        /// <summary>
        /// Needs at least one lab in comboBox1. It hides the button, shows the page tabs and list,
        /// and adds a tab for each page name from index 1 up to index 10, skipping index 0; a
        /// 15-entry name list gives 10 tabs. The change handler is then called by hand so the list
        /// fills even when setting SelectedIndex to 0 raises no event.
        /// </summary>
        private void button9_Click(object sender, EventArgs e)
        {
            if (this.comboBox1.Items.Count == 0)
            {
                MessageBox.Show("You must select a lab first.  To create a new lab go to Inventory->Optical Labs->Create New");
            }
            else
            {
                this.button9.Visible = false;
                this.tabControl1.Visible = true;
                this.listView1.Visible = true;
                string[] pageNames = adminPage_def.page_values[1];
                for (int i = 1; (i < pageNames.Length) && (i < 11); i++)
                {
                    this.tabControl1.TabPages.Add(pageNames[i]);
                }
                this.tabControl1.SelectedIndex = 0;
                this.tabControl1_SelectedIndexChanged(null, null);
            }
        }

        /// <summary>
        /// Finds the cached Dvi whose manid matches the selected lab, stopping at the first match.
        /// When none is found a new Dvi with an empty string is used, so the fields are always
        /// reset for the chosen lab.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            Dvi dvi = null;
            int manid = int.Parse((string)this.manids[this.comboBox1.SelectedIndex]);
            for (int i = 0; (dvi == null) && (i < this.dvis.Length); i++)
            {
                if (manid == this.dvis[i].manid)
                {
                    dvi = this.dvis[i];
                }
            }
            if (dvi == null)
            {
                dvi = new Dvi(manid, "");
            }
            this.textBox2.Text = dvi.getAcct();
            this.textBox3.Text = dvi.getLab();
            this.dviDefs1.SelectedIndex = dvi.getEdgeIndex();
            this.dviDefs2.SelectedIndex = dvi.getFormIndex();
            this.dviDefs3.SelectedIndex = dvi.getFStatusIndex();
        }

        /// <summary>
        /// The sender is the TabletInfo built by the signature editor; it is stored and the tablet
        /// list is reloaded.
        /// </summary>
        private void createTabletInfo(object sender, EventArgs e)
        {
            TabletInfo info = (TabletInfo)sender;
            this.admin.updateTabletInfo(info);
            this.reloadTabletInfo();
        }

        /// <summary>
        /// Disposes the designer's component container only on an explicit dispose, then passes on
        /// to the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
