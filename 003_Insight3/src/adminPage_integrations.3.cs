/*
 * Loads and saves the settings behind four integration panels of an admin user control: one kept
 * as XML in two INI records, and three each kept as one row in the local HL7 service table. Each
 * load method copies stored values into its panel's controls; each save method is reached through
 * a button Click handler, validates the controls and writes back. The three HL7 save methods share
 * one path: look up the row by service name, build an edited object from it, skip the write when
 * nothing changed, otherwise stamp audit fields, insert or update by id, and finish with
 * saveHl7ServiceSettings. The FHIR save also checks a company record before enabling, and turns
 * the service off again when that record lacks required values.
 */
namespace Insight3 {
    using Callaren;
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using normeto.libs;
    using Crystal;
    using normeto.libs.FHIR_Server;
    using normeto.opti.utilities;

    public partial class adminPage_integrations : AdminUserControl {
        /// <summary>
        /// Fills the mi7 panel from the stored INI record. That record holds a "settings" element
        /// wrapping the XML that mi7Save serializes, so the element and field names here must stay
        /// in step with mi7Save. When the element is missing or deserialization yields null, every
        /// control keeps its current value.
        /// </summary>
        private void mi7Load() {
            string str = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.MI7IntegrationData);
            bool flag = false;
            string strFromXML = normeto.libs.CNIcomponent.getStrFromXML(str, "settings");
            MI7System.Settings settings = null;
            if (!string.IsNullOrEmpty(strFromXML)) {
                settings = NORMETOAdmin.XmlDeserializeFromString<MI7System.Settings>(strFromXML);
                if (settings != null) {
                    // Each optional field overwrites its control only when it has a value, so a
                    // partly filled record leaves the other controls at their current values.
                    if (settings.RemoteListenerIp != null) this.eCwMi7_remoteListenerIp_Tb.Text = settings.RemoteListenerIp;
                    // Assigning NumericUpDown.Value throws ArgumentOutOfRangeException when the
                    // value lies outside the control's Minimum and Maximum, so a stored port must
                    // fit the control's range.
                    if (settings.RemoteListenerPort.HasValue) this.eCwMi7_remoteListenerPort_Nud.Value = settings.RemoteListenerPort.Value;
                    if (settings.LocalListenerIp != null) this.eCwMi7_localListenerIp_Tb.Text = settings.LocalListenerIp;
                    if (settings.LocalListenerPort.HasValue) this.eCwMi7_localListenerPort_Nud.Value = settings.LocalListenerPort.Value;
                    this.eCwMi7_enable_exportOnMedRecComplete_Cb.Checked = settings.ExportOnMedRecComplete;
                }
            }
            // flag is false when no settings were read or ready() reports false; in that case the
            // separate enabled record is never read and the enable check box keeps its current
            // state.
            flag = settings != null && settings.ready();
            if (flag) this.eCwMi7_enable_Cb.Checked = CNIcomponent.getBoolFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.MI7IntegrationEnabled), "enabled");
            // The save button is wired here, and each call to mi7Load adds one more subscription,
            // so after two calls a single click runs mi7Save twice.
            this.eCwMi7_save_Btn.Click += new System.EventHandler(this.eCwMi7_save_Btn_Click);
        }
        /// <summary>
        /// Validates the panel, then writes two INI records and restarts the data handler. The
        /// address checks run only when the integration is enabled, so a disabled integration can
        /// be saved with empty addresses. On a fatal error the collected messages are shown and
        /// nothing is written.
        /// </summary>
        private void mi7Save() {
            StringBuilder sb = null;
            NORMETOErrorTracker errorTracker = null;
            if (this.eCwMi7_enable_Cb.Checked) {
                if (this.eCwMi7_remoteListenerIp_Tb.Text.Equals(String.Empty)) NORMETOErrorTracker.addStr(ref errorTracker, "MI7 Remote IP Address is empty", isError: true);
                if (this.eCwMi7_localListenerIp_Tb.Text.Equals(String.Empty)) NORMETOErrorTracker.addStr(ref errorTracker, "Local IP Address is empty", isError: true);
            }
            // errorTracker stays null unless an addStr call, which receives it by ref, has filled
            // it in; ErrorMsg is read only after a fatal error was found.
            if (NORMETOErrorTracker.containsFatalError(errorTracker)) {
                sb = new StringBuilder("The settings provided are invalid.").Append(Environment.NewLine).Append(Environment.NewLine);
                sb.Append(errorTracker.ErrorMsg);
                CustomMessageBox.ShowBox("Warning", sb.ToString(), true);
            } else {
                MI7System.Settings mi7settings = new MI7System.Settings();
                mi7settings.RemoteListenerIp = this.eCwMi7_remoteListenerIp_Tb.Text;
                // The decimal to int cast drops any fraction; a control value of 8080 is stored as
                // 8080.
                mi7settings.RemoteListenerPort = (int) this.eCwMi7_remoteListenerPort_Nud.Value;
                mi7settings.LocalListenerIp = this.eCwMi7_localListenerIp_Tb.Text;
                mi7settings.LocalListenerPort = (int) this.eCwMi7_localListenerPort_Nud.Value;
                mi7settings.ExportOnMedRecComplete = this.eCwMi7_enable_exportOnMedRecComplete_Cb.Checked;
                string mi7settingsSerial = NORMETOAdmin.XmlSerializeToString(mi7settings);

                // The enabled flag is its own record, built from a null document so only the
                // "enabled" element is stored; mi7Load reads it back from that element.
                NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.MI7IntegrationEnabled, CNIcomponent.updateXML((string) null, "enabled", this.eCwMi7_enable_Cb.Checked));
                string iniData_mi7_system_settings = (string) null;
                // Starting from null replaces the whole record with just the "settings" element
                // holding the serialized object, which mi7Load unwraps before deserializing.
                iniData_mi7_system_settings = normeto.libs.CNIcomponent.updateXML(iniData_mi7_system_settings, "settings", mi7settingsSerial);
                NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.MI7IntegrationData, iniData_mi7_system_settings);
                // The table alterations run only when enabling, in this order, and only after both
                // INI records are written; saving with the integration off leaves the tables as
                // they are.
                if (this.eCwMi7_enable_Cb.Checked) {
                    NORMETOAdmin.Admin.alterTables_locations(true);
                    NORMETOAdmin.Admin.alterTables_employees(true);
                    NORMETOAdmin.Admin.alterTables_patients(false, true);
                    NORMETOAdmin.Admin.alterTables_appts("appts", false, true);
                    NORMETOAdmin.Admin.alterTables_insurance(false, true);
                    NORMETOAdmin.Admin.alterTables_hl7_record(true);
                }
                MainPage mainPageHandle = null;

                // The is test already rejects null; the handler gets the main page's
                // mi7Integration_updateUi delegate only when the main page control is a MainPage.
                if (NORMETOAdmin.mainPageCntrl != null && NORMETOAdmin.mainPageCntrl is MainPage) mainPageHandle = (MainPage) NORMETOAdmin.mainPageCntrl;
                // Runs on every successful save, enabled or not, so the data handler starts again
                // after the values were written; with no MainPage it gets null in place of the
                // delegate.
                if (mainPageHandle != null) MI7System.DataHandler.CheckDataHandler.init(new MI7System.DataHandler.UpdateUiDel(mainPageHandle.mi7Integration_updateUi)); else MI7System.DataHandler.CheckDataHandler.init(null);
            }
        }
        private void eCwMi7_save_Btn_Click(object sender, EventArgs e) {
            mi7Save();
        }

        /// <summary>
        /// Shows the organization URL and the service's enabled state. The URL is baseLoginUrl
        /// followed by the organization id, so an id of 42 gives the base URL with "42" appended; a
        /// missing id, or one of 0 or less, shows "Inactive".
        /// </summary>
        private void fhirServerLoad() {
            FhirServer_IntegrationSettings fhirServerSettings = FhirServer_DataHandler.MainDataHandler.IntegrationSettingsRemote(false, false, false);
            this.gartelixFhirServer_fhirServerUrl_tb.Text = fhirServerSettings.organizationId.HasValue && fhirServerSettings.organizationId.Value > 0 ? FHIR_API.APIToBeCalledByEHR.baseLoginUrl + fhirServerSettings.organizationId.ToString() : "Inactive";

            HL7Service hl7Service = new HL7Service();
            hl7Service.name = FhirServerMessageSystem.SystemProp.ServiceName; 
            System.Collections.Generic.List<HL7Service> services = null;
            // The lookup uses a template HL7Service that carries only the service name; on success
            // the first row is kept in fhirServerHl7Service and its Active value sets the check
            // box. On failure both stay as they were.
            if (this.admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Local, true, new System.Nullable<bool>(true), new System.Nullable<int>(1), hl7Service, out services)) {
                this.fhirServerHl7Service = services[0];
                this.gartelixFhirServer_enable_cb.Checked = this.fhirServerHl7Service.Active;
            }
        }
        /// <summary>
        /// Enables or disables the FHIR integration. It first refreshes the settings with all three
        /// flags true and redraws the URL. When enabling, it reads the company record for this
        /// practice and stops if that fails; if any required FHIR value is missing, it clears the
        /// check box, sets the company's local enabled flag to false, deactivates the stored HL7
        /// row, reports every missing value and stops. Otherwise it falls through to the shared
        /// save path.
        /// </summary>
        private void fhirServerSave() {
            FhirServer_IntegrationSettings fhirServerSettings = FhirServer_DataHandler.MainDataHandler.IntegrationSettingsRemote(true, true, true);
            this.gartelixFhirServer_fhirServerUrl_tb.Text = fhirServerSettings.organizationId.HasValue && fhirServerSettings.organizationId.Value > 0 ? FHIR_API.APIToBeCalledByEHR.baseLoginUrl + fhirServerSettings.organizationId.ToString(): "Inactive";

            HL7Service hl7Service = new HL7Service();
            hl7Service.name = FhirServerMessageSystem.SystemProp.ServiceName;
            System.Collections.Generic.List<HL7Service> services = null;
            Company_Web.ObjSqlHandler objSqlAction = null;
            if (gartelixFhirServer_enable_cb.Checked) {
                // Get company info from Patient Portal db.companies and verify org id
                int cpmid = NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(forceRefresh: true).gartelixid;
                SqlColumnCollection columnsToGet = new SqlColumnCollection();
                // Only these five columns are requested, each found by name in
                // Company_Web.SqlColumnListStatic; the checks below read exactly these five
                // values.
                columnsToGet.setColumn(ValneVo.SearchList_GetFirstMatching(new SqlColumn("fhir_server_enabled_remote"), normeto.libs.Company_Web.SqlColumnListStatic, SqlColumn.CompareName()));
                columnsToGet.setColumn(ValneVo.SearchList_GetFirstMatching(new SqlColumn("fhir_server_organization_id"), normeto.libs.Company_Web.SqlColumnListStatic, SqlColumn.CompareName()));
                columnsToGet.setColumn(ValneVo.SearchList_GetFirstMatching(new SqlColumn("fhir_server_tenant_id"), normeto.libs.Company_Web.SqlColumnListStatic, SqlColumn.CompareName()));
                columnsToGet.setColumn(ValneVo.SearchList_GetFirstMatching(new SqlColumn("fhir_server_api_user_username"), normeto.libs.Company_Web.SqlColumnListStatic, SqlColumn.CompareName()));
                columnsToGet.setColumn(ValneVo.SearchList_GetFirstMatching(new SqlColumn("fhir_server_api_user_password"), normeto.libs.Company_Web.SqlColumnListStatic, SqlColumn.CompareName()));
                normeto.libs.Company_Web.ListContainer companyListCont = new normeto.libs.Company_Web.ListContainer();
                string gartelixStopReason = null;
                // On failure only a log line is written: no message box appears, the check box
                // stays checked and the HL7 row is left alone.
                if (!companyListCont.select(columnsToGet, cpmid, bwWrap: null)) {
                    gartelixStopReason = "Failed to enable FHIR Server Integration because company from Patient Portal -> companies table cannot be retrieved based on CPMID.";
                    NORMETOLog.printToLog(gartelixStopReason, Color.DarkRed);
                    return;
                }
                Company_Web companyPortal = companyListCont.list[0];
                // All five must hold to continue: remote enabled, an organization id of 1 or more,
                // and non-empty tenant id, API user name and password. For example an organization
                // id of 0 fails even when the rest is set.
                if (!companyPortal.fhirServerEnabledRemote || companyPortal.fhirServerOrganizationId < 1 || string.IsNullOrEmpty(companyPortal.fhirServerTenantId) || string.IsNullOrEmpty(companyPortal.fhirServerApiUserUsername) || string.IsNullOrEmpty(companyPortal.fhirServerApiUserPassword)) {
                    // Revert
                    this.gartelixFhirServer_enable_cb.Checked = false;
                    if (objSqlAction == null) objSqlAction = new Company_Web.ObjSqlHandler();
                    objSqlAction.update_fhir_server_enabled_local(NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(forceRefresh: true).gartelixid, false);

                    services = null;
                    HL7Service newHl7Service = null;
                    // The row is read again here and deactivated only when it exists; when no row
                    // is found nothing is inserted.
                    this.admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Local, true, new System.Nullable<bool>(true), new System.Nullable<int>(1), hl7Service, out services);
                    if (ValneVo.NotNullOrEmpty(services)) {
                        newHl7Service = services[0];
                        newHl7Service.active = false;
                        this.admin.hl7EntityUpdate(RensaFen.DatabaseLocation.Local, newHl7Service, false);
                        admin.saveHl7ServiceSettings();
                    }

                    // Each failed condition adds one tab-indented line, so the message lists every
                    // missing value rather than the first one; the same text goes to the log and
                    // to the message box.
                    StringBuilder sb = new StringBuilder("Failed to enable FHIR Server Integration because this company is not set up to have the FHIR Server in the Patient Portal Web Database yet.");
                    if (!companyPortal.fhirServerEnabledRemote) sb.Append(Environment.NewLine).Append("\t").Append("fhirServerEnabledRemote is false");
                    if (companyPortal.fhirServerOrganizationId < 1) sb.Append(Environment.NewLine).Append("\t").Append("fhirServerOrganizationId < 1");
                    if (string.IsNullOrEmpty(companyPortal.fhirServerTenantId)) sb.Append(Environment.NewLine).Append("\t").Append("fhirServerTenantId is null or empty");
                    if (string.IsNullOrEmpty(companyPortal.fhirServerApiUserUsername)) sb.Append(Environment.NewLine).Append("\t").Append("fhirServerApiUserUsername is null or empty");
                    if (string.IsNullOrEmpty(companyPortal.fhirServerApiUserPassword)) sb.Append(Environment.NewLine).Append("\t").Append("fhirServerApiUserPassword is null or empty");

                    NORMETOLog.printToLog(sb.ToString(), Color.DarkRed);
                    CustomMessageBox.ShowBox("Warning", sb.ToString());
                    return;
                } else {
                    // Pull new local FHIR server settings
                    FhirServer_DataHandler.MainDataHandler.IntegrationSettingsRemote(true, true, true);
                }
            }

            // Shared save path, also reached when the check box is cleared; in that case the
            // company checks are skipped and the row is written with active false.
            services = null;
            admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Local, true, new System.Nullable<bool>(true), new System.Nullable<int>(1), hl7Service, out services);
            HL7Service existingService = null;
            bool existingServiceFound = false;
            // A new HL7Service is built from the found row, and after active is set the Equals
            // test below compares it with that row.
            if (ValneVo.NotNullOrEmpty(services)) {
                existingService = services[0];
                fhirServerHl7Service = new HL7Service(existingService, false);
            } else existingServiceFound = true;

            // Covers the case of no stored row and no object left from fhirServerLoad; an object
            // kept from an earlier load is reused as it is.
            if (this.fhirServerHl7Service == null) this.fhirServerHl7Service = new HL7Service();
            fhirServerHl7Service.active = this.gartelixFhirServer_enable_cb.Checked;

            if (!existingServiceFound) {
                // When nothing changed, only saveHl7ServiceSettings runs and the method returns,
                // so IntegrationEnabled and the company flag update below are skipped.
                if (this.fhirServerHl7Service.Equals(existingService)) {
                    admin.saveHl7ServiceSettings();
                    return;
                }
            }

            DateTime currTime = NORMETOClock.getNow();
            string hostName = NORMETOAdmin.getHostName();
            int? currEmpid = admin.getCurrentEmpid();
            // An employee id below 1, such as 0, is stored as null in the audit fields.
            if (currEmpid.HasValue) if (currEmpid.Value < 1) currEmpid = null;

            // Name, type, creation fields and Hub mode are set only for a new row; an existing row
            // keeps its own values for these.
            if (existingServiceFound) {
                this.fhirServerHl7Service.name = FhirServerMessageSystem.SystemProp.ServiceName;
                this.fhirServerHl7Service.hieType = FhirServerMessageSystem.SystemProp.Hie;
                this.fhirServerHl7Service.createdDate = currTime;
                this.fhirServerHl7Service.creatingComputerName = hostName;
                this.fhirServerHl7Service.creatingRalnedorEmpid = currEmpid;
                this.fhirServerHl7Service.modeType = HL7BaseEntity.HIETransmissionMode.Hub;
            }
            this.fhirServerHl7Service.complete = false; // Don't use this as it's not utilized
            this.fhirServerHl7Service.uploadComplete = false; // Don't use this as it's not utilized
            this.fhirServerHl7Service.lastModifiedDate = currTime;
            this.fhirServerHl7Service.lastModifiedComputerName = hostName;
            this.fhirServerHl7Service.lastModifiedRalnedorEmpid = currEmpid;

            // A row with an id is updated, one without is inserted; saveHl7ServiceSettings and
            // IntegrationEnabled then run in both cases.
            if (this.fhirServerHl7Service.id.HasValue) admin.hl7EntityUpdate(RensaFen.DatabaseLocation.Local, fhirServerHl7Service, false);
            else admin.hl7EntityInsert(RensaFen.DatabaseLocation.Local, fhirServerHl7Service, false);
            admin.saveHl7ServiceSettings();
            FhirServer_DataHandler.MainDataHandler.IntegrationEnabled();

            if (objSqlAction == null) objSqlAction = new Company_Web.ObjSqlHandler();
            // The company's local enabled flag mirrors the saved active value, with a null value
            // written as false.
            objSqlAction.update_fhir_server_enabled_local(NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(forceRefresh: true).gartelixid, (this.fhirServerHl7Service.active.HasValue && this.fhirServerHl7Service.active.Value));
        }
        private void fhirServerSaveBtn_Click(object sender, EventArgs e) {
            fhirServerSave();
        }
        private void fhirServerHelpBtn_Click(object sender, EventArgs e) {
            MessageBox.Show("This is for enabling use of the GarteLix FHIR Server. " + Environment.NewLine + Environment.NewLine +
                "It is also required that GarteLix installs a Windows service on the office server that handles data transmission to the GarteLix FHIR server, before enabling this integration.", "GarteLix FHIR Server Help");
        }
        private void gartelixFhirServer_apiDoc_lnkLbl_Click(object sender, EventArgs e) {
            // Process.Start given a URL string opens it with the system's default handler.
            Process.Start(FHIR_API.APIToBeCalledByEHR.apiDocumentationUrl);
        }
        private void gartelixFhirServer_endpointDoc_lnkLbl_Click(object sender, EventArgs e) {
            Process.Start(FHIR_API.APIToBeCalledByEHR.endpointDocumentationUrl);
        }

        /// <summary>
        /// Fills the khie panel. The NPI box always shows the company's group NPI for the current
        /// location, or empty. The other boxes and check boxes are filled only when a service row
        /// is found, and only from a non-empty "Settings" element of its XML.
        /// </summary>
        private void khieLoad() {
            HL7Service hl7Service = new HL7Service();
            hl7Service.name = KhieMessageSystem.SystemProp.ServiceName;
            System.Collections.Generic.List<HL7Service> services = null;
            Company comp = NORMETOAdmin.Admin.getComp();
            string npi = comp.getGroupNPI(NORMETOAdmin.Admin.locid);
            if (!string.IsNullOrEmpty(npi)) this.khieNpiTB.Text = npi;
            else this.khieNpiTB.Text = string.Empty;

            if (this.admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Local, true, new System.Nullable<bool>(true), new System.Nullable<int>(1), hl7Service, out services)) {
                this.khieHl7Service = services[0];

                // flag2 needs business name, partner location id and NPI all non-empty; the NPI
                // tested here is the company value, not the NPI stored in the row's XML.
                bool flag2 = false;
                string strFromXML = CNIcomponent.getStrFromXML(this.khieHl7Service.xml, "Settings");
                string businessName = null;
                string partLocId = null;
                bool testingMode = false;
                bool useChiefCompTbs = false;
                if (!string.IsNullOrEmpty(strFromXML)) {
                    businessName = CNIcomponent.getStrFromXML(strFromXML, "BusinessName");
                    partLocId = CNIcomponent.getStrFromXML(strFromXML, "PartnerLocationID");

                    if (!string.IsNullOrEmpty(businessName)) this.khieBusinessNameTB.Text = businessName;
                    else this.khieBusinessNameTB.Text = string.Empty;

                    if (!string.IsNullOrEmpty(partLocId)) this.khiePartLocIdTB.Text = partLocId;
                    else this.khiePartLocIdTB.Text = string.Empty;

                    testingMode = CNIcomponent.getBoolFromXML(strFromXML, "TestingMode");
                    useChiefCompTbs = CNIcomponent.getBoolFromXML(strFromXML, "UseChiefComplaintTBs");
                }
                flag2 = !string.IsNullOrEmpty(businessName) && !string.IsNullOrEmpty(partLocId)
                    && !string.IsNullOrEmpty(npi);

                // A row stored as active but missing any of the three values is shown as disabled;
                // the change is made only on the loaded object and reaches the database only if
                // khieSave later writes it.
                if (this.khieHl7Service.Active && !flag2) {
                    this.khieHl7Service.Active = false;
                }

                this.khieEnableCB.Checked = this.khieHl7Service.Active;
                this.khieTestingCB.Checked = testingMode;

                // The chief complaint controls become visible only when this INI setting is on;
                // otherwise their stored value is read but not shown.
                if (IniSettings.GetIniValue<bool>(IniSettings.Settings.KHIE_Integration_UseChiefComplaintTothTissues)) {
                    this.khieUseChiefComplaintTbsLbl.Visible = this.khieUseChiefComplaintTbsCB.Visible = true;
                    this.khieUseChiefComplaintTbsCB.Checked = useChiefCompTbs;
                }
            }
        }
        /// <summary>
        /// Validates, then writes the row. The checks run only when the enable box is checked; each
        /// missing value adds a line, all lines are shown in one box, and nothing is saved.
        /// </summary>
        private void khieSave() {
            bool wasError = false;
            StringBuilder error = new StringBuilder();
            if (this.khieEnableCB.Checked) {
                if (string.IsNullOrEmpty(this.khieBusinessNameTB.Text)) {
                    error.Append("Missing Business Name.").Append(Environment.NewLine);
                    wasError = true;
                }
                if (string.IsNullOrEmpty(this.khiePartLocIdTB.Text)) {
                    error.Append("Missing Partner Location ID.").Append(Environment.NewLine);
                    wasError = true;
                }
                if (string.IsNullOrEmpty(this.khieNpiTB.Text)) {
                    error.Append("Missing NPI. Please set under Admin->Company->CMS Form.").Append(Environment.NewLine);
                    wasError = true;
                }
            }
            if (wasError) {
                if (error.Length > 0) MessageBox.Show(error.ToString(), "KHIE Integration Warning");
                return;
            }

            HL7Service hl7Service = new HL7Service();
            hl7Service.name = KhieMessageSystem.SystemProp.ServiceName;
            System.Collections.Generic.List<HL7Service> services = null;
            this.admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Local, true, new System.Nullable<bool>(true), new System.Nullable<int>(1), hl7Service, out services);
            HL7Service existingService = null;
            bool existingServiceFound = false;
            if (ValneVo.NotNullOrEmpty(services)) {
                existingService = services[0];
                // A new HL7Service is built from the found row, so the Equals test below compares
                // the edited object with the stored one.
                this.khieHl7Service = new HL7Service(existingService, false);
            } else existingServiceFound = true;
            if (this.khieHl7Service == null) this.khieHl7Service = new HL7Service();
            // The existing "Settings" element is edited rather than rebuilt, so keys not set
            // below, such as UseChiefComplaintTBs when its INI option is off, keep their stored
            // values.
            string iniData_KHIE = CNIcomponent.getStrFromXML(this.khieHl7Service.xml, "Settings");
            // The checks store an empty string for an empty or null box, so an empty value
            // replaces any stored one.
            iniData_KHIE = CNIcomponent.updateXML(iniData_KHIE, "BusinessName", !string.IsNullOrEmpty(this.khieBusinessNameTB.Text) ? this.khieBusinessNameTB.Text : string.Empty);
            iniData_KHIE = CNIcomponent.updateXML(iniData_KHIE, "PartnerLocationID", !string.IsNullOrEmpty(this.khiePartLocIdTB.Text) ? this.khiePartLocIdTB.Text : string.Empty);
            // The NPI box was filled from the company in khieLoad, so saving copies the company
            // NPI into the row's XML.
            iniData_KHIE = CNIcomponent.updateXML(iniData_KHIE, "NPI", !string.IsNullOrEmpty(this.khieNpiTB.Text) ? this.khieNpiTB.Text : string.Empty);
            iniData_KHIE = CNIcomponent.updateXML(iniData_KHIE, "TestingMode", this.khieTestingCB.Checked);
            if (IniSettings.GetIniValue<bool>(IniSettings.Settings.KHIE_Integration_UseChiefComplaintTothTissues)) iniData_KHIE = CNIcomponent.updateXML(iniData_KHIE, "UseChiefComplaintTBs", this.khieUseChiefComplaintTbsCB.Checked);

            this.khieHl7Service.active = this.khieEnableCB.Checked;
            // The edited element is put back into the row's XML before the Equals test, so a
            // change to any setting counts as a change and forces a write.
            this.khieHl7Service.xml = CNIcomponent.updateXML(this.khieHl7Service.xml, "Settings", iniData_KHIE);
            // When the edited row equals the stored one, only saveHl7ServiceSettings runs and no
            // audit fields are touched.
            if (!existingServiceFound) {
                if (this.khieHl7Service.Equals(existingService)) {
                    admin.saveHl7ServiceSettings();
                    return;
                }
            }

            DateTime currTime = NORMETOClock.getNow();
            string hostName = NORMETOAdmin.getHostName();
            int? currEmpid = admin.getCurrentEmpid();
            // An employee id below 1, such as 0, becomes null before it is stored.
            if (currEmpid.HasValue) if (currEmpid.Value < 1) currEmpid = null;
            // Only a new row gets its name, type, creation fields and Hub mode; an existing row
            // keeps them.
            if (existingServiceFound) {
                this.khieHl7Service.name = KhieMessageSystem.SystemProp.ServiceName;
                this.khieHl7Service.hieType = KhieMessageSystem.SystemProp.Hie;
                this.khieHl7Service.createdDate = currTime;
                this.khieHl7Service.creatingComputerName = hostName;
                this.khieHl7Service.creatingRalnedorEmpid = currEmpid;
                this.khieHl7Service.modeType = HL7BaseEntity.HIETransmissionMode.Hub;
            }
            this.khieHl7Service.complete = false; // Don't use this as it's not utilized
            this.khieHl7Service.uploadComplete = false; // Don't use this as it's not utilized
            this.khieHl7Service.lastModifiedDate = currTime;
            this.khieHl7Service.lastModifiedComputerName = hostName;
            this.khieHl7Service.lastModifiedRalnedorEmpid = currEmpid;

            // A row with an id is updated, otherwise inserted; in both cases
            // saveHl7ServiceSettings runs afterwards.
            if (this.khieHl7Service.id.HasValue) admin.hl7EntityUpdate(RensaFen.DatabaseLocation.Local, khieHl7Service, false);
            else admin.hl7EntityInsert(RensaFen.DatabaseLocation.Local, khieHl7Service, false);
            admin.saveHl7ServiceSettings();
        }
        private void khieSaveBtn_Click(object sender, EventArgs e) {
            khieSave();
        }
        private void khieHelpBtn_Click(object sender, EventArgs e) {
            MessageBox.Show("This is GarteLix's integration for Kentucky HIE HL7 system. If your business is located in Kentucky, and you wish to send and search for HL7 messages with KHIE, please visit http://khie.ky.gov/. They will provide the \"Business Name\" and \"Partner Location ID\" to enter in the TextBoxes below. Please do not enter information here if you're not using this integration or don't have the required information yet. The NPI can be the same entered in Admin->Company." + Environment.NewLine + Environment.NewLine +
                "It is also required that GarteLix installs a Windows service on the office server that handles HL7 transmission, before enabling this integration.", "KHIE Integration Help");
        }

        /// <summary>
        /// Shows the stored row's active state in the enable check box; when the lookup fails the
        /// box keeps its current state.
        /// </summary>
        private void myHealthLoad() {
            HL7Service hl7Service = new HL7Service();
            hl7Service.name = MyHealthMessageSystem.SystemProp.ServiceName;
            System.Collections.Generic.List<HL7Service> services = null;
            Company comp = NORMETOAdmin.Admin.getComp();
            if (this.admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Local, true, new System.Nullable<bool>(true), new System.Nullable<int>(1), hl7Service, out services)) {
                this.myHealthHl7Service = services[0];
                this.myHealthEnableCB.Checked = this.myHealthHl7Service.Active;
            }
        }
        /// <summary>
        /// Saves only the active state, through the same lookup, compare and insert or update path
        /// as khieSave but with no XML settings. Unlike the other two save methods, complete is set
        /// to true here.
        /// </summary>
        private void myHealthSave() {
            HL7Service hl7Service = new HL7Service();
            hl7Service.name = MyHealthMessageSystem.SystemProp.ServiceName;
            System.Collections.Generic.List<HL7Service> services = null;
            this.admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Local, true, new System.Nullable<bool>(true), new System.Nullable<int>(1), hl7Service, out services);
            HL7Service existingService = null;
            bool existingServiceFound = false;
            if (ValneVo.NotNullOrEmpty(services)) {
                existingService = services[0];
                this.myHealthHl7Service = new HL7Service(existingService, false);
            } else existingServiceFound = true;
            if (this.myHealthHl7Service == null) this.myHealthHl7Service = new HL7Service();
            this.myHealthHl7Service.active = this.myHealthEnableCB.Checked;
            if (!existingServiceFound) {
                // An unchanged row skips the audit stamp and the write; saveHl7ServiceSettings
                // still runs.
                if (this.myHealthHl7Service.Equals(existingService)) {
                    admin.saveHl7ServiceSettings();
                    return;
                }
            }

            DateTime currTime = NORMETOClock.getNow();
            string hostName = NORMETOAdmin.getHostName();
            int? currEmpid = admin.getCurrentEmpid();
            // An employee id below 1 is stored as null in the audit fields.
            if (currEmpid.HasValue) if (currEmpid.Value < 1) currEmpid = null;
            if (existingServiceFound) {
                this.myHealthHl7Service.name = MyHealthMessageSystem.SystemProp.ServiceName;
                this.myHealthHl7Service.hieType = MyHealthMessageSystem.SystemProp.Hie;
                this.myHealthHl7Service.createdDate = currTime;
                this.myHealthHl7Service.creatingComputerName = hostName;
                this.myHealthHl7Service.creatingRalnedorEmpid = currEmpid;
                this.myHealthHl7Service.modeType = HL7BaseEntity.HIETransmissionMode.Hub;
            }
            this.myHealthHl7Service.complete = true; // Don't use this as it's not utilized
            this.myHealthHl7Service.uploadComplete = false; // Don't use this as it's not utilized
            this.myHealthHl7Service.lastModifiedDate = currTime;
            this.myHealthHl7Service.lastModifiedComputerName = hostName;
            this.myHealthHl7Service.lastModifiedRalnedorEmpid = currEmpid;

            // A row with an id is updated, otherwise inserted, and saveHl7ServiceSettings follows
            // either way.
            if (this.myHealthHl7Service.id.HasValue) admin.hl7EntityUpdate(RensaFen.DatabaseLocation.Local, myHealthHl7Service, false);
            else admin.hl7EntityInsert(RensaFen.DatabaseLocation.Local, myHealthHl7Service, false);
            admin.saveHl7ServiceSettings();
        }
        private void myHealthSaveBtn_Click(object sender, EventArgs e) {
            myHealthSave();
        }
    }
}
