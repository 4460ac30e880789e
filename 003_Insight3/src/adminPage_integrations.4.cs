/*
 * Partial control for the admin screen's integrations page. It loads each integration's stored
 * settings into its controls and writes edits back either to INI-style XML records through
 * NORMETOAdmin or to HL7 service rows through the admin object. The NORMETOAdmin constructor fills
 * the shared employees, locations and insurances lists before the per-integration load methods
 * run, and some of those methods read the lists. Save buttons call the matching save method. The
 * initialLoad flag keeps change handlers from writing while values are being filled in. The ABB
 * and bill-code handlers use abbLocID, abbdata and currentCLType to pick which record or list they
 * act on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using Callaren;

using normeto.opti.eyecarrot;
using normeto.opti.utilities;
using normeto.libs;
using normeto.opti.codesafe;
using normeto.opti.cooldoc;
using NORMETOStackTrace = VelteRix.NORMETOStackTrace;

namespace Insight3
{
    public partial class adminPage_integrations : AdminUserControl
    {
        #region MyHealth
            /// <summary>
            /// Shows a fixed help dialog for the integration. The dialog reads and writes no
            /// settings.
            /// </summary>
            private void myHealthHelpBtn_Click(object sender, System.EventArgs e)
            {
                MessageBox.Show("This is GarteLix's integration for the MyHealth HIE HL7 system. If your business is located in Oklahoma, and you wish to sendHL7 messages to MyHealth, please visit http://myhealthaccess.net. " + Environment.NewLine + Environment.NewLine + "It is also required that GarteLix installs a Windows service on the office server that handles HL7 transmission, before enabling this integration.", "MyHealth Integration Help");
            }

            /// <summary>
            /// Opens the documentation file at the path NORMETOAdmin gives. Process.Start passes
            /// the path to the shell, so the file opens in whatever application its type is
            /// associated with.
            /// </summary>
            private void myHealthDoc_lnkLbl_Click(object sender, EventArgs e)
            {
                System.Diagnostics.Process.Start(NORMETOAdmin.get_myHealthDocFilePath());
            }

            private void aoaMoreSaveBtn_Click(object sender, EventArgs e)
            {
            }

            private void aoaMoreHelpBtn_Click(object sender, EventArgs e)
            {
            }

            private void cqmDocLnkLbl_Click(object sender, EventArgs e)
            {
            }

            private void muMeasuresDocLnkLbl_Click(object sender, EventArgs e)
            {
            }
        #endregion
        #region OneHealthPort
            /// <summary>
            /// Fills the company name, group NPI and TIN boxes from the current company at the
            /// admin's current location. It then looks up the stored HL7 service row to set the
            /// enable checkbox.
            /// </summary>
            private void oneHealthPortLoad()
            {
                // The template carries only a name, and that name acts as the filter for
                // hl7ServiceSelect below.
                HL7Service tmp = new HL7Service();
                tmp.name = OneHealthPortMessageSystem.SystemProp.ServiceName;
                List<HL7Service> importedSrv = null;

                Company company = NORMETOAdmin.Admin.getComp();

                // The ternary turns a null company name into an empty string, so the text box
                // never gets null.
                oneHealthPortCompanyNameTB.Text = (!string.IsNullOrEmpty(company.name) ? company.name : string.Empty);

                // The NPI and TIN are looked up per location, so the boxes show the values for
                // NORMETOAdmin.Admin.locid, not for the whole company.
                var npi = company.getGroupNPI(NORMETOAdmin.Admin.locid);
                oneHealthPortNpiTB.Text = !string.IsNullOrEmpty(npi) ? npi : string.Empty;

                var tin = company.getTaxID(NORMETOAdmin.Admin.locid);
                oneHealthPortTinTB.Text = !string.IsNullOrEmpty(tin) ? tin : string.Empty;

                // The name filter must match the one in oneHealthPortSave, or a saved row is not
                // found on the next load. On a
                // false result the checkbox keeps its designer state and oneHealthPortHl7Service
                // stays unset.
                if (admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Local, true, true, 1, tmp, out importedSrv) == false)
                {
                    return;
                }

                // On a true result the code takes the first returned row and relies on the list
                // holding at least one entry. That row is kept in oneHealthPortHl7Service for
                // oneHealthPortSave.
                oneHealthPortHl7Service = importedSrv[0];

                oneHealthPortEnableCB.Checked = oneHealthPortHl7Service.Active;
            }
            /// <summary>
            /// Saves the page to the HL7 service row. It re-reads the stored row, writes the
            /// company name, NPI and TIN into that row's Settings XML together with the enable
            /// flag, stamps creation and modification data, and then inserts or updates the row.
            /// </summary>
            private void oneHealthPortSave()
            {
                HL7Service importedHl7Settings = new HL7Service();
                importedHl7Settings.name = OneHealthPortMessageSystem.SystemProp.ServiceName;
                List<HL7Service> importedList = null;
                // This uses the same name filter as oneHealthPortLoad, so save and load
                // address the same row.
                admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Local, true, true, 1, importedHl7Settings, out importedList);

                HL7Service importedFromList = null;

                bool createNew = false;
                if (importedList.NotNullOrEmpty())
                {
                    // The edit happens on a copy built from the fetched row, so importedFromList
                    // keeps the stored values for the Equals check further down.
                    importedFromList = importedList[0];
                    oneHealthPortHl7Service = new HL7Service(importedFromList, true);
                }
                else
                {
                    // No stored row was found. Any oneHealthPortHl7Service kept from the load
                    // stays in use, and a blank one is made only when none exists.
                    createNew = true;
                }

                if (oneHealthPortHl7Service == null)
                {
                    oneHealthPortHl7Service = new HL7Service();
                }
                //companyname
                var settings = oneHealthPortHl7Service.xml.getStrFromXML("Settings");
                settings = settings.updateXML("CompanyName", oneHealthPortCompanyNameTB.Text);
                settings = settings.updateXML("Npi", oneHealthPortNpiTB.Text);
                settings = settings.updateXML("Tin", oneHealthPortTinTB.Text);

                oneHealthPortHl7Service.active = oneHealthPortEnableCB.Checked;
                oneHealthPortHl7Service.xml = oneHealthPortHl7Service.xml.updateXML("Settings", settings);

                bool sameFound = false;

                if (createNew == false)
                {
                    // The check compares the edited copy with the row as it was fetched, so it is
                    // true only when the save changes nothing. The code goes on to the update or
                    // insert either way.
                    if (oneHealthPortHl7Service.Equals(importedFromList))
                    {
                        sameFound = true;
                        admin.saveHl7ServiceSettings();
                    }
                }

                DateTime now = NORMETOClock.getNow();
                string currHostname = NORMETOAdmin.getHostName();
                int? currEmpid = admin.getCurrentEmpid();
                // Any employee id below 1 is stored as null. For example, 0 becomes null, 5 stays
                // 5, and null stays null.
                if (currEmpid != null) if (currEmpid < 1) currEmpid = null;

                // The identity fields are stamped only on a new row. An existing row keeps its
                // original creator and creation date.
                if (createNew)
                {
                    oneHealthPortHl7Service.name = OneHealthPortMessageSystem.SystemProp.ServiceName;
                    oneHealthPortHl7Service.hieType = OneHealthPortMessageSystem.SystemProp.Hie;
                    oneHealthPortHl7Service.createdDate = now;
                    oneHealthPortHl7Service.creatingComputerName = currHostname;
                    oneHealthPortHl7Service.creatingRalnedorEmpid = currEmpid;
                    oneHealthPortHl7Service.modeType = (HL7BaseEntity.HIETransmissionMode)HL7BaseEntity.HIETransmissionMode.Local;
                }

                // Both flags are reset on every save, whether the row is new or existing.
                oneHealthPortHl7Service.complete = false;
                oneHealthPortHl7Service.uploadComplete = false;

                oneHealthPortHl7Service.lastModifiedDate = now;
                oneHealthPortHl7Service.lastModifiedComputerName = currHostname;
                oneHealthPortHl7Service.lastModifiedRalnedorEmpid = currEmpid;

                // A null id means the row has never been stored, so it is inserted. Otherwise the
                // existing row is updated.
                if (oneHealthPortHl7Service.id != null) 
                    admin.hl7EntityUpdate(RensaFen.DatabaseLocation.Local, oneHealthPortHl7Service, false);
                else
                    admin.hl7EntityInsert(RensaFen.DatabaseLocation.Local, oneHealthPortHl7Service, false);

                // Runs after the insert or update, so it works from the row as just written.
                admin.saveHl7ServiceSettings();

            }

            private void oneHealthPortSaveBtn_Click(object sender, System.EventArgs e)
            {

                oneHealthPortSave();

            }

            private void oneHealthPortHelpBtn_Click(object sender, System.EventArgs e)
            {
                MessageBox.Show("This is GarteLix's integration for One Health Port (Washington HIE). If you wish to participate, please visit http://www.onehealthport.com/. Please do not enable the integration if you are not registered with One Health Port.The Company Name, NPI, and TIN are required and enterable in Admin->Company." + Environment.NewLine + Environment.NewLine + "It is also required that GarteLix installs a Windows service on the office server that handles HL7 transmission, before enabling this integration.", "One Health Port Help");
            }
        #endregion

        #region HealthCare Registries
            /// <summary>
            /// Sets the enable checkbox and builds a DataTable with one row per MedRecField value.
            /// Each row holds the field's number, its description text and any FID mapped to it in
            /// the stored settings. The table is then bound to the mapping grid.
            /// </summary>
            private void healthCareRegistriesLoad()
            {
                healthCareRegistries_enable_cb.Checked = CNIcomponent.getBoolFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.HealthcareRegistriesIntegrationEnabled), "enabled");

                // With auto-generation off, the grid adds no columns of its own from the bound
                // table's three columns.
                healthCareRegistries_fieldMapping_dgv.AutoGenerateColumns = false;
                healthCareRegistries_fieldMapping_dgv.CurrentCellDirtyStateChanged += NORMETODataGridView.dgv_CurrentCellDirtyStateChanged;

                DataTable dt = new DataTable("HeathCareRegistries_MedRecFieldMapping");
                System.Data.DataColumn dcFldType = new DataColumn("FieldType", typeof(int));
                System.Data.DataColumn dcFldTypeStr = new DataColumn("FieldTypeString", typeof(string));
                System.Data.DataColumn dcMappedFID = new DataColumn("MappedFID", typeof(string));

                dt.Columns.Add(dcFldType);
                dt.Columns.Add(dcFldTypeStr);
                dt.Columns.Add(dcMappedFID);

                List<HealthcareRegistriesSystem.MedRecField> medRecFieldEnums = MeldeVo.GetValues<HealthcareRegistriesSystem.MedRecField>();

                string xml = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.HealthcareRegistriesIntegrationSettings);
                // The deserialized settings may be null, for example when nothing has been saved
                // yet. In that case every MappedFID cell is left empty.
                HealthcareRegistriesSystem.Settings settings = NORMETOAdmin.Deserialize<HealthcareRegistriesSystem.Settings>(xml, true);

                List<HealthcareRegistriesSystem.MedRecFieldSettings> medRecSettingsList = null;
                if (settings != null)
                {
                    medRecSettingsList = settings.MedRecFieldSettingsList;
                    // The list is sorted with the same field-type comparer that the lookup inside
                    // the loop uses.
                    ValneVo.Sort(ref medRecSettingsList, HealthcareRegistriesSystem.MedRecFieldSettings.CompareFieldType());
                }

                if (medRecFieldEnums.NotNullOrEmpty())
                {
                    foreach (var enm in medRecFieldEnums)
                    {
                        DataRow newDR = dt.NewRow();
                        newDR["FieldType"] = (int)enm;
                        newDR["FieldTypeString"] = enm.GetEnumDescription();
                        if (settings != null)
                        {
                            // A template carrying only the field type serves as the search key, so
                            // a match is found by field type alone.
                            HealthcareRegistriesSystem.MedRecFieldSettings mredRecFieldSettingTemplate = new HealthcareRegistriesSystem.MedRecFieldSettings();
                            mredRecFieldSettingTemplate.FieldType = enm;
                            HealthcareRegistriesSystem.MedRecFieldSettings mredRecFieldSetting = ValneVo.SearchList_GetFirstMatching(mredRecFieldSettingTemplate, medRecSettingsList, HealthcareRegistriesSystem.MedRecFieldSettings.CompareFieldType());
                            if (mredRecFieldSetting != null)
                            {
                                // Only a mapped value is written, as its integer text. An unmapped
                                // field leaves the cell as DBNull.
                                if (mredRecFieldSetting.MappedFID != null)
                                    newDR["MappedFID"] = mredRecFieldSetting.MappedFID.Value.ToString();
                            }
                        }
                        dt.Rows.Add(newDR);
                    }
                }

                healthCareRegistries_fieldMapping_dgv.DataSource = dt;
            }
            /// <summary>
            /// Writes the enable flag as its own INI record, then rebuilds the field-mapping list
            /// from the grid and stores it as serialized settings. Other values in the stored
            /// settings object are kept, because it is re-read here instead of being built from
            /// scratch.
            /// </summary>
            private void healthCareRegistriesSave()
            {
                NORMETOErrorTracker errorList = new NORMETOErrorTracker();

                string iniData = CNIcomponent.makexml(healthCareRegistries_enable_cb.Checked, "enabled");
                NORMETOAdmin.Admin.updateINIFile((int)NORMETOAdmin.INI_FID_Types.HealthcareRegistriesIntegrationEnabled, 0, iniData);

                // The settings are read again from storage, not carried over from the load. Only
                // the mapping list is replaced.
                iniData = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.HealthcareRegistriesIntegrationSettings);
                HealthcareRegistriesSystem.Settings settings = NORMETOAdmin.Deserialize<HealthcareRegistriesSystem.Settings>(iniData, true);
                if (settings == null) settings = new HealthcareRegistriesSystem.Settings();

                List<HealthcareRegistriesSystem.MedRecFieldSettings> medRecSettingsList = settings.MedRecFieldSettingsList;
                ValneVo.Sort(ref medRecSettingsList, HealthcareRegistriesSystem.MedRecFieldSettings.CompareFieldType());

                DataTable dt = (DataTable)healthCareRegistries_fieldMapping_dgv.DataSource;
                if (dt.NotNullOrEmpty())
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        var medRecFieldEnum = (HealthcareRegistriesSystem.MedRecField)row.getValueForColumn<int>("FieldType");

                        string currFIDValue = row.getValueForColumn<string>("MappedFID");
                        int tempInt = 0;
                        int? temp = null;
                        // A cell that does not parse as an integer is cleared on screen and stored
                        // with a null FID. For example, "42" maps to 42, while "abc" or an empty
                        // cell becomes null and shows blank.
                        if (!int.TryParse(currFIDValue, out tempInt))
                            row["MappedFID"] = string.Empty;
                        else
                            temp = tempInt;

                        var mrfS = new HealthcareRegistriesSystem.MedRecFieldSettings(medRecFieldEnum, temp);

                        // The entry is matched by field type, so each grid row replaces the stored
                        // setting for its own field.
                        ValneVo.ReplaceMatching(ref medRecSettingsList, mrfS, HealthcareRegistriesSystem.MedRecFieldSettings.CompareFieldType());
                    }
                }
                settings.MedRecFieldSettingsList = medRecSettingsList;
                NORMETOAdmin.Admin.updateINIFile((int)NORMETOAdmin.INI_FID_Types.HealthcareRegistriesIntegrationSettings, 0, NORMETOAdmin.Serialize<HealthcareRegistriesSystem.Settings>(settings));
            }
            private void healthCareRegistries_save_btn_Click(object sender, EventArgs e)
            {
                healthCareRegistriesSave();
            }
            /// <summary>
            /// Shows a fixed help dialog. No settings change.
            /// </summary>
            private void healthCareRegistries_help_btn_Click(object sender, EventArgs e)
            {
                MessageBox.Show("This is GarteLix's integration for HealthCare Registries. If you wish to participate, please visit https://healthcareregistries.com/. Please do not enable the integration if you are not registered with HealthCare Registries." + Environment.NewLine + Environment.NewLine + "It is also required that GarteLix installs a Windows service on the office server that handles data transmission, before enabling this integration.", "HealthCare Registries Help");
            }
        #endregion

        public string[][] framesDefs = null;
        public int runtype = 0;
        private bool wischanged = false;
        private int curr_index = -1;
        private int currentEmp = -1, currentLocIDM2M = -1;
        private int oldclaimsIndexPrivate = -1, lastclaimfieldPrivate = -1;
        private int currentLocIDSRFID = -1;
        bool qbLoaded=false;

        /// <summary>
        /// This constructor only builds the designer controls and applies the GUI colours. All data
        /// loading happens in the constructor that takes a NORMETOAdmin.
        /// </summary>
        public adminPage_integrations()
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            SuspendLayout();
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }
        /// <summary>
        /// Runs the parameterless constructor first, so the controls exist before anything here
        /// touches them. admin must be assigned before run() and the load calls, which all go
        /// through it. employees must be filled before EyeCarrotLoad and CoolDocLoad, which add it
        /// to their combo boxes.
        /// </summary>
        public adminPage_integrations(NORMETOAdmin _admin) : this ()
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            this.savable = true;
            this.admin = _admin;

            // The group box and tab control get fixed sizes here, after InitializeComponent has
            // laid out the designer values.
            this.groupBox1.Size = new Size(848, 143);
            this.tabControl3.Size = new Size(815, 124);
            this.run();
            this.Show();
            this.employees = this.admin.getAllEmps();
            this.locations = this.admin.getLocs(true, false);
            this.insurances = this.admin.getInsurances();
            this.displayZeissForumSettings();
            khieLoad();
            myHealthLoad();
            oneHealthPortLoad();
            healthCareRegistriesLoad();
            eclLoad();
            mi7Load();
            fhirServerLoad();
            CodeSafeLoad();
            CoolDocLoad();
            BillFlashLoad();
            EyeCarrotLoad();
            kno2_load();
            loadClaimsPortal();
            this.loadKiosk_v2();
            ThirdPartyLoad();
            // On a non-vision build, the vision-only group boxes and two tab pages are hidden or
            // removed. groupBox9 is then moved and stretched to fill tabPage5 with a 10-pixel
            // margin on each side.
            if (!CrystalGUI.isVision())
            {
                this.groupBox1.Visible = false;
                this.groupBox2.Visible = false;
                this.groupBox4.Visible = false;
                this.tabControl5.TabPages.Remove(this.tabPage8);
                this.tabControl5.TabPages.Remove(tabPage2);
                this.groupBox9.BringToFront();
                groupBox9.Location = new Point(10, 10);
                this.groupBox9.Size = new Size(tabPage5.Width - 20, tabPage5.Height - 20);
                label31.Visible = false;
                this.aoaMoreGB.Visible = false;
            }

            // The QuickBooks tab is removed in every case, whatever the build type.
            this.tabControl5.TabPages.Remove(  this.tp_QuickBooks);

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Disposes the designer's component container only when disposing is true, meaning managed
        /// disposal. The base class then releases the control itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }


        //reload file from database
        private void ThirdPartyLoad()
        {
            try
            {
                this.gridField1.AutoGenerateColumns = false;
                this.gridField1.BackgroundColor = Color.FromArgb(192, 192, 255);
                DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
                dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dataGridViewCellStyle1.BackColor = SystemColors.Control;
                dataGridViewCellStyle1.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
                dataGridViewCellStyle1.SelectionBackColor = Color.FromArgb(0, 0, 192);
                dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
                dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
                this.gridField1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
                this.gridField1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                this.gridField1.EditMode = DataGridViewEditMode.EditOnEnter;
                this.gridField1.GridColor = Color.Navy;
                this.gridField1.Location = new Point(10, 21);
                this.gridField1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
                this.gridField1.RowHeadersVisible = false;
                this.gridField1.RowTemplate.Height = 24;
                this.gridField1.TabIndex = 0;
                this.gridField1.AllowUserToAddRows = false;
                // The column settings are handed to setData as one XML string. The column names
                // Name, Read and Write are the keys that the rows below fill.
                List<serialDataGridViewColumn> serSettings = new List<serialDataGridViewColumn>();
                serSettings.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 400, "Name", "3rd Party Company", null, false, false));
                serSettings.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.CHECKBOX, 190, "Read", "Allow Read-Access", null, false, false));
                serSettings.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.CHECKBOX, 200, "Write", "Allow Write-Access", null));
                string strItem = NORMETOAdmin.XmlSerializeToString(serSettings.ToArray());
                this.gridField1.setData(strItem);
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
            this.gridField1.dontdisplaycolor = true;
            if (NORMETOAdmin.HasInternetAccess)
            {
                string[] finalpcodes = admin.getValidPasscodes();
                List<string> pcodes = new List<string>();
                pcodes.AddRange(finalpcodes);
                // The change handler is detached while rows are added, so filling the grid does
                // not set cellschanged. Detaching and then attaching again also leaves exactly one
                // subscription if the method runs more than once.
                this.gridField1.CurrentCellChanged -= new System.EventHandler(this.GridField1_CurrentCellChanged);
                {
                    string[] tmp = admin.getThirdPartyInfo();
                    if (tmp.NotNullOrEmpty())
                    {
                        for (int i = 0; i < tmp.Length; i++)
                        {
                            DataRow newRow = this.gridField1.getNewRow();
                            newRow["Name"] = normeto.libs.CNIcomponent.getStrFromXML(tmp[i], "a");
                            // Read access is always shown as granted. Write access is granted only
                            // when the entry's "b" value is in the list of valid passcodes.
                            newRow["Read"] = true;
                            newRow["Write"] = pcodes.Contains(normeto.libs.CNIcomponent.getStrFromXML(tmp[i], "b"));
                            this.gridField1.addRow(newRow);
                        }
                    }
                    // The raw entry strings stay on the grid's Tag, so code that runs later can
                    // reach the same data the rows were built from.
                    gridField1.Tag = tmp;
                }
                this.gridField1.CurrentCellChanged += new System.EventHandler(this.GridField1_CurrentCellChanged);
            }
        }
        /// <summary>
        /// Marks the page as changed only when the current cell moves into column index 2, the
        /// third column defined, which is the write-access checkbox.
        /// </summary>
        private void GridField1_CurrentCellChanged(object sender, EventArgs e)
        {
            if (this.gridField1.CurrentCell != null)
                if (this.gridField1.CurrentCell.ColumnIndex == 2)
                {
                    cellschanged = true;
                }
        }


        /// <summary>
        /// Turns the enable radio button on when the stored "a" flag is true. A false flag leaves
        /// the radio buttons as the designer set them.
        /// </summary>
        private void LensFerryLoad()
        {
            string xml = this.admin.getINIData(NORMETOAdmin.INI_FID_Types.Lensferry);
            if (normeto.libs.CNIcomponent.getBoolFromXML(xml, "a")) this.radioEnableLensferry.Checked = true;
        }



        /// <summary>
        /// Loads the enable flag, user name and day count from keys "a", "b" and "c" of the stored
        /// XML.
        /// </summary>
        private void OptikamLoad()
        {
            string xml = this.admin.getINIData(NORMETOAdmin.INI_FID_Types.Optikam);
            if (normeto.libs.CNIcomponent.getBoolFromXML(xml, "a")) this.radioEnableOptikam.Checked = true;
            this.optikamUser.Text = normeto.libs.CNIcomponent.getStrFromXML(xml, "b");
            int days = normeto.libs.CNIcomponent.getIntFromXML(xml, "c");
            // A zero day count, including a missing key if getIntFromXML returns 0 for it, is
            // shown as 5. A stored 12 is shown as 12.
            if (days == 0) days = 5;
            this.optikamDays.Value = days;
        }



        /// <summary>
        /// Fills the employee box from the shared employees list. Setting Sorted after AddRange
        /// sorts the items, and the first one is selected when any exist.
        /// </summary>
        private void EyeCarrotLoad()
        {
            this.eyecarrotEmp.Items.AddRange(this.employees);
            this.eyecarrotEmp.Sorted = true;
            if (this.eyecarrotEmp.Items.Count > 0) this.eyecarrotEmp.SelectedIndex = 0;
        }

        /// <summary>
        /// Reads the stored record and, if it is empty, returns with the fields left as they are.
        /// Otherwise it fills the user, password and biller ID boxes from keys "a", "b" and "d".
        /// </summary>
        private void BillFlashLoad()
        {
            var data = admin.readINIString(NORMETOAdmin.INI_FID_Types.BillFlash);
            if (string.IsNullOrEmpty(data))
                return;

            this.txtbillFlash_User.Text = normeto.libs.CNIcomponent.getStrFromXML(data, "a");
            this.txtBillFlash_pass.Text = normeto.libs.CNIcomponent.getStrFromXML(data, "b");
            this.txtBillFlash_BillerID.Text = normeto.libs.CNIcomponent.getStrFromXML(data, "d");

            // When flag "c" is set, every direct child of groupBox13 is hidden except picture
            // boxes and panels, which stay visible.
            if (normeto.libs.CNIcomponent.getBoolFromXML(data, "c"))
            {
                foreach (Control thisControl in this.groupBox13.Controls)
                    if (!(thisControl is PictureBox) && !(thisControl is Panel))
                        thisControl.Visible = false;
            }
        }

        #region CodeSAFE
            /// <summary>
            /// The field array and the stored XML are both set before loadCodeSafeVars runs, since
            /// that method comes after them. The order of csControls is the order in which that
            /// array lists the fields.
            /// </summary>
            private void CodeSafeLoad()
            {
                this.csControls = new Control[]{csFirstName, csLastName, csEmail, csDrFirstName, csDrLastName, csDrEmail, csDrDegree, csDrSpecialty
                                               , csOfficeName, csOfficeAddress, csOfficeCity, csOfficeState, csOfficeZip, csOfficeZip4, csOfficePhone, csOfficeFax
                                               , csUsername, csPassword, csRegistryName, useCodeSafeActive, csNPI };
                this.csxml = this.admin.getINIData(NORMETOAdmin.INI_FID_Types.CodeSafe);
                this.loadCodeSafeVars();
                this.label65.Text = "We at GarteLix are very excited about our newest integration Partner, CodeSAFE®.  CodeSAFE is the leading provider of cloud-based, real-time CPT and ICD information that is specific for your practices zip code.  Enhancing your workflow is critical to you being able to compete in a turbulent fast paced health care environment.  With CodeSAFE integrated into your workflow your practice will be safe and profitable.  With healthcare reform and outcome based care looming in the future, here are some of the exciting highlighted features coming your way in the near future."
                    + "\r\n\r\n1.      Zip code specific CPT code rules and regulations, including requirements for Medical Necessity, Recording Requirements and Utilization Guidelines."
                    + "\r\n\r\n2.      CPT to CPT relationship.  Know with confidence the combination of CPT codes that can be performed together on the same date of service."
                    + "\r\n\r\n3.      ICD-10 to CPT relationships and CPT to ICD-10 relationships"
                    + "\r\n\r\n4.      Global periods for all surgical procedures"
                    + "\r\n\r\n5.      Complete Fee Schedule Analysis; Never leave money on the table by having all of the work done for you.  Easily compare what your fee currently is against the CMS maximum allowable reimbursement and the maximum allowable reimbursements from all of your contracted medical carriers."
                    + "\r\n\r\n6.      Reset your fees with a simple click of the mouse."
                    + "\r\n\r\n7.      Reimbursement values for all DMERC codes and Clinical Lab tests."
                    + "\r\n\r\n8.      And much, much more."
                    + "\r\n\r\nAdd CodeSAFE to GarteLix and keep your practice safe, compliant and profitable.";
            }
        #endregion

        #region CoolDoc
            /// <summary>
            /// Fills the employee box the same way EyeCarrotLoad does. It then offers five fixed US
            /// time zones and preselects the one that matches the machine's standard time zone
            /// name.
            /// </summary>
            private void CoolDocLoad()
            {
                this.employeecb.Items.AddRange(this.employees);
                this.employeecb.Sorted = true;
                if (this.employeecb.Items.Count > 0) this.employeecb.SelectedIndex = 0;

                string[] defaultCDTimeZone = new string[] { "US/Eastern", "US/Central", "US/Mountain", "US/Pacific", "US/Samoa" };
                this.cdTimeZone.Items.AddRange(defaultCDTimeZone);

                try
                {
                    // The first word of the standard name is lower-cased and used as the match.
                    // For example, "Eastern Standard Time" gives "eastern", which is found in
                    // "us/eastern". If the name has no space, IndexOf returns -1, Substring
                    // throws, and the catch block skips the match.
                    string z = (System.TimeZone.CurrentTimeZone.StandardName.ToLower().Substring(0, System.TimeZone.CurrentTimeZone.StandardName.IndexOf(' ')));
                    foreach (string a in defaultCDTimeZone)
                        if (a.ToLower().Contains(z))
                        {
                            this.cdTimeZone.SelectedItem = a;
                            break;
                        }
                }
                catch(Exception ex)
                {

                }
                // When no zone matched or the match threw, the first zone in the list is selected.
                if (cdTimeZone.SelectedIndex < 0)
                    cdTimeZone.SelectedIndex = 0;
            }
        #endregion

        #region ABB

            /// <summary>
            /// Skipped while initialLoad is set. Otherwise the current ABB settings are written at
            /// once, and turning the option on also offers an immediate update check.
            /// </summary>
            private void abbActive_CheckedChanged(object sender, EventArgs e)
            {
                if (!initialLoad)
                {
                    admin.writeINIData(NORMETOAdmin.INI_FID_Types.ABBConciseSettings, getABBSettings().ToString());

                    if (abbActive.Checked)
                    {
                        if (MessageBox.Show("Check For Updates Now?", "ABB Concise Check For Updates.", MessageBoxButtons.YesNoCancel).Equals(DialogResult.Yes))
                        {
                            // The update check is started by calling the button's MouseDown
                            // handler directly, with null sender and null arguments.
                            this.button11_MouseDown(null, null);
                        }
                    }
                }
            }

            /// <summary>
            /// Saves before abbLocID is reassigned, so saveABB still runs while abbLocID holds the
            /// previous location. Then every field is refilled from abbdata for the newly selected
            /// location.
            /// </summary>
            private void abbLoc_SelectedIndexChanged(object sender, EventArgs e)
            {
                if (!initialLoad)
                {
                    saveABB();

                    abbLocID = getABBLocID();
                    CLOrderSettings cset = new CLOrderSettings(abbdata, abbLocID); //refreshes data to screen
                    abb_customerid.Text = cset.customerid;
                    abb_Name.Text = cset.name;
                    abb_address1.Text = cset.address1;
                    abb_address2.Text = cset.address2;
                    abb_city.Text = cset.city;
                    abb_state.Text = cset.state;
                    abb_zipcode.Text = cset.zip;
                    abb_phone.Text = cset.phone;
                    abb_ponum.Text = cset.ponum;
                    abb_shipto.Text = cset.password;
                    abbActive.Checked = cset.active;
                    // Both radio buttons are set, so the pair always shows the loaded active
                    // state, one on and one off.
                    abbInactive.Checked = !cset.active;
                    this.chkAbbVS.Checked = cset.useCatalog2;
                }
            }



        #endregion

        #region XMLValidations

            /// <summary>
            /// Sets the billing code on the contact-lens link selected for the current product
            /// type. sender must be a Billing, whose billid becomes the link's bc. After the link
            /// is stored, the matching tab handler is called so the list shows the change.
            /// </summary>
            private void addBillCodeCL(object sender, EventArgs e)
            {
                ListView lv = null;
                if (this.currentCLType == CLProduct.ProductType.ABB) lv = this.listView2;
                else if (this.currentCLType == CLProduct.ProductType.OGP) lv = this.listView5;
                else if (this.currentCLType == CLProduct.ProductType.WIS) lv = this.wisLV;
                else if (this.currentCLType == CLProduct.ProductType.EDR) lv = this.edrLV;
                else if (this.currentCLType == CLProduct.ProductType.CLX) lv = this.clxLV;

                // A product type outside the five handled above leaves lv null, and the method
                // does nothing.
                if (lv == null) return;

                if (sender is Billing)
                {
                    if (lv.Visible)
                    {
                        // Acts only when the list is visible and has a selection. Only the first
                        // selected item is changed, and its Tag must hold a CLLink.
                        if (lv.SelectedItems.Count != 0)
                        {
                            CLLink link = (CLLink)lv.SelectedItems[0].Tag;
                            link.bc = ((Billing)sender).billid;
                            admin.updateCLLinkBC(this.currentCLType, link);
                            
                            // The tab-change handlers are called with null arguments only to
                            // reload the list for the product type just edited.
                            if (this.currentCLType ==CLProduct.ProductType.ABB) this.tabControl2_SelectedIndexChanged(null, null);
                            else if (this.currentCLType == CLProduct.ProductType.OGP) this.tabControl4_SelectedIndexChanged(null, null);
                            else if (this.currentCLType == CLProduct.ProductType.WIS) this.wisTC_SelectedIndexChanged(null, null);
                            else if (this.currentCLType == CLProduct.ProductType.EDR) this.edrTC_SelectedIndexChanged(null,null);
                            else if (this.currentCLType ==CLProduct.ProductType.CLX) this.clxTC_SelectedIndexChanged(null, null);
                        }
                    }

                }
            }
        #endregion
    }
}
