/*
 * Loads and saves the settings of several data-exchange integrations on an admin page, in two
 * styles. The ecl and mi7 sections keep listener addresses and ports as an XML-serialized Settings
 * object inside one INI record, and an "enabled" flag inside a second record. On load they fill
 * the controls only from parsable values and show the flag only when the stored settings are
 * ready. On save they validate IP text when enabled, write both records and, when enabled, alter
 * database tables. The khie, myHealth and aoaMore sections instead keep an HL7Service row in the
 * local database: load selects it by service name, and save re-selects it, copies it, applies
 * control values and writes only when the copy differs.
 */
using normeto.libs;
using Crystal;
using static normeto.libs.EyecareLeadersSystem;
using static normeto.libs.MI7System;
using static normeto.libs.MI7System.DataHandler;
using normeto.opti.utilities;
using System;
using System.Windows.Forms;

namespace Insight3
{
    public partial class adminPage_integrations : Callaren.AdminUserControl
    {
        #region Class Methods

        #region ECL (EYECARE LEADERS) TRANSMISSION INTERFACE

        /// <summary>
        /// Fills the ecl controls from the ECL_Int INI record, whose "settings" element holds an
        /// XML-serialized EyecareLeadersSystem.Settings. Each value is copied only when present,
        /// and IP text only when IPAddress.TryParse accepts it, so a stored "abc" leaves the
        /// textbox with its current text. The enable checkbox comes from the separate
        /// ECL_Int_Settings record and is read only when the deserialized settings report ready();
        /// otherwise it keeps its current state.
        /// </summary>
        private void eclLoad() {

            string data = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.ECL_Int);
            bool allReady = false;

            // First read the Interface Parameters.
            string ignore1 = CNIcomponent.getStrFromXML(data, "settings");

            // Stays null when the settings element is empty or deserialization yields null, which
            // later makes allReady false.
            normeto.libs.EyecareLeadersSystem.Settings loadSettings = null;
            if (!String.IsNullOrEmpty(ignore1)) {
                loadSettings = NORMETOAdmin.XmlDeserializeFromString<normeto.libs.EyecareLeadersSystem.Settings>(ignore1);
                if (loadSettings != null) {
                    System.Net.IPAddress ignore2 = null;

                    // The null test comes first because the text is handed to TryParse; the parsed
                    // address itself is discarded.
                    if (loadSettings.RemoteListenerIp != null &&
                        System.Net.IPAddress.TryParse(loadSettings.RemoteListenerIp, out ignore2)) {

                        eclImw_remoteListenerIp_Tb.Text = loadSettings.RemoteListenerIp;
                    }

                    // Ports are nullable, so a missing port leaves the NumericUpDown at its
                    // current value; assigning a value outside the control's Minimum..Maximum
                    // range throws in WinForms.
                    if (loadSettings.RemoteListenerPort != null) {
                        eclImw_remoteListenerPort_Nud.Value = loadSettings.RemoteListenerPort.Value;
                    }

                    if (loadSettings.LocalListenerIp != null &&
                        System.Net.IPAddress.TryParse(loadSettings.LocalListenerIp, out ignore2)) {

                        eclImw_localListenerIp_Tb.Text = loadSettings.LocalListenerIp;
                    }

                    if (loadSettings.LocalListenerPort != null) {
                        eclImw_localListenerPort_Nud.Value = loadSettings.LocalListenerPort.Value;
                    }
                }
            }

            // Short-circuits so ready() is called only on a non-null object.
            allReady = loadSettings != null && loadSettings.ready();

            // Then read the Interface State if all the interface parameters are ready.
            // If this is null, default to false due to an unknown or never initiated integration state.
            if (allReady) {
                // Reads a different INI record (ECL_Int_Settings) from the parameters above;
                // eclSave writes the two records separately.
                eclEnableCb.Checked = CNIcomponent.getBoolFromXML(NORMETOAdmin.Admin.getINIData(
                    NORMETOAdmin.INI_FID_Types.ECL_Int_Settings), "enabled");
            }

            // The save button's Click handler is attached here, so clicks reach eclSave only after
            // eclLoad has run.
            eclSaveBtn.Click += eclSaveBtn_Click;
        }

        /// <summary>
        /// Validation happens only when the enable checkbox is checked, so a disabled integration
        /// can be saved with empty or malformed addresses. On a fatal error a warning lists the
        /// messages and nothing is written. Otherwise the enabled flag goes to ECL_Int_Settings
        /// first and the serialized Settings to ECL_Int, and for an enabled integration the
        /// patients, appts, insurance and hl7_record tables are then altered.
        /// </summary>
        private void eclSave() {

            // Both stay null while there are no errors; errTrack is passed by ref to addStr, and
            // containsFatalError is given it even when nothing was added.
            System.Text.StringBuilder errStoreSB = null;
            NORMETOErrorTracker errTrack = null;

            // Verify selected values first.
            if (eclEnableCb.Checked) {

                System.Net.IPAddress ignore = null;

                // Remote Listener

                if (eclImw_remoteListenerIp_Tb.Text.Equals(String.Empty)) {

                    // Empty text is reported apart from unparsable text; the else-if keeps a blank
                    // field from producing both messages.
                    NORMETOErrorTracker.addStr(ref errTrack, "MI7 Remote IP Address is empty", true);
                }
                else if (!System.Net.IPAddress.TryParse(eclImw_remoteListenerIp_Tb.Text, out ignore)) {

                    NORMETOErrorTracker.addStr(ref errTrack, "MI7 Remote IP Address is not set to a valid IP address",
                        true);
                }

                // Local Listener

                if (eclImw_localListenerIp_Tb.Text.Equals(String.Empty)) {

                    NORMETOErrorTracker.addStr(ref errTrack, "Local IP Address is empty", true);
                }
                else if (!System.Net.IPAddress.TryParse(eclImw_localListenerIp_Tb.Text, out ignore)) {

                    NORMETOErrorTracker.addStr(ref errTrack, "Local IP Address is not set to a valid IP address", true);
                }
            }

            // Show error if any are found.
            if (NORMETOErrorTracker.containsFatalError(errTrack)) {

                // The warning reads the heading, a blank line, then the tracker's ErrorMsg, e.g.
                // "The settings provided are invalid.", an empty line, then each collected
                // message.
                errStoreSB = new System.Text.StringBuilder("The settings provided are invalid.")
                    .Append(Environment.NewLine)
                    .Append(Environment.NewLine);

                errStoreSB.Append(errTrack.ErrorMsg);

                CustomMessageBox.ShowBox("Warning", errStoreSB.ToString(), true);

                // Returning here leaves both INI records and the database tables untouched.
                return;
            }

            // Serialize ECL settings.

            normeto.libs.EyecareLeadersSystem.Settings settingsObj = new normeto.libs.EyecareLeadersSystem.Settings();
            settingsObj.RemoteListenerIp = eclImw_remoteListenerIp_Tb.Text;
            // NumericUpDown.Value is a decimal; the int cast truncates any fraction, e.g. 8080.0
            // becomes 8080.
            settingsObj.RemoteListenerPort = (int)eclImw_remoteListenerPort_Nud.Value;
            settingsObj.LocalListenerIp = eclImw_localListenerIp_Tb.Text;
            settingsObj.LocalListenerPort = (int)eclImw_localListenerPort_Nud.Value;

            // Built from the current control values whether or not they were validated, which
            // happens for a disabled integration.
            string settings = NORMETOAdmin.XmlSerializeToString(settingsObj);

            // Then write to the INI file.

            NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.ECL_Int_Settings,
                CNIcomponent.updateXML(null, "enabled", eclEnableCb.Checked));

            // Starting from null rather than the stored ECL_Int text means the written record is
            // built only from this settings element.
            string fidData = null;

            fidData = CNIcomponent.updateXML(fidData, "settings", settings);

            // Runs after the enabled-flag write; if this write throws, ECL_Int_Settings has
            // already been updated.
            NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.ECL_Int, fidData);

            if (eclEnableCb.Checked) {

                // Table changes run only for an enabled integration and only after both INI
                // writes; the boolean arguments differ from the ones mi7Save passes (true,false
                // here versus false,true there).
                NORMETOAdmin.Admin.alterTables_patients(true, false);
                NORMETOAdmin.Admin.alterTables_appts("appts", true);
                NORMETOAdmin.Admin.alterTables_insurance(true, false);
                NORMETOAdmin.Admin.alterTables_hl7_record(true);
            }
        }

        /// <summary>
        /// Attached in eclLoad.
        /// </summary>
        private void eclSaveBtn_Click(object sender, EventArgs e) {

            eclSave();
        }

        #endregion

        #region MI7 - EYE CARE WORKS (ECW) TRANSMISSION INTERFACE

        /// <summary>
        /// Loads the interface with the stored settings.
        /// </summary>
        private void mi7Load() {

            // Same flow as eclLoad for the MI7_Int and MI7_Int_Settings records and
            // MI7System.Settings: addresses are copied only when parsable, ports only when
            // present, and the enable checkbox is read only when ready() holds.
            string data = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.MI7_Int);
            bool allReady = false;

            // First read the Interface Parameters.
            string ignore1 = CNIcomponent.getStrFromXML(data, "settings");

            normeto.libs.MI7System.Settings loadSettings = null;
            if (!String.IsNullOrEmpty(ignore1)) {
                loadSettings = NORMETOAdmin.XmlDeserializeFromString<normeto.libs.MI7System.Settings>(ignore1);
                if (loadSettings != null) {
                    System.Net.IPAddress ignore2 = null;

                    if (loadSettings.RemoteListenerIp != null &&
                        System.Net.IPAddress.TryParse(loadSettings.RemoteListenerIp, out ignore2)) {

                        eCwMi7_remoteListenerIp_Tb.Text = loadSettings.RemoteListenerIp;
                    }

                    if (loadSettings.RemoteListenerPort != null) {
                        eCwMi7_remoteListenerPort_Nud.Value = loadSettings.RemoteListenerPort.Value;
                    }

                    if (loadSettings.LocalListenerIp != null &&
                        System.Net.IPAddress.TryParse(loadSettings.LocalListenerIp, out ignore2)) {

                        eCwMi7_localListenerIp_Tb.Text = loadSettings.LocalListenerIp;
                    }

                    if (loadSettings.LocalListenerPort != null) {
                        eCwMi7_localListenerPort_Nud.Value = loadSettings.LocalListenerPort.Value;
                    }
                }
            }

            // With no stored settings allReady is false, and eCwMi7_enable_Cb keeps the state it
            // had before the call.
            allReady = loadSettings != null && loadSettings.ready();

            // Then read the Interface State if all the interface parameters are ready.
            // If this is null, default to false due to an unknown or never initiated integration state.
            if (allReady) {
                eCwMi7_enable_Cb.Checked = CNIcomponent.getBoolFromXML(NORMETOAdmin.Admin.getINIData(
                    NORMETOAdmin.INI_FID_Types.MI7_Int_Settings), "enabled");
            }

            // Attaches the mi7 save handler; clicks made before mi7Load runs do not reach mi7Save.
            eCwMi7_save_Btn.Click += eCwMi7_save_Btn_Click;
        }

        /// <summary>
        /// Saves all ECW settings to the INI files.
        /// If the integration is enabled, the tables will be updated to support this integration.
        /// </summary>
        private void mi7Save() {

            // Same validation and INI writes as eclSave, followed by a final step that
            // re-initializes CheckDataHandler on every save that passes validation, whether or not
            // the integration is enabled.
            System.Text.StringBuilder errStoreSB = null;
            NORMETOErrorTracker errTrack = null;

            // Verify selected values first.
            if (eCwMi7_enable_Cb.Checked) {

                System.Net.IPAddress ignore = null;

                // MI7 Settings

                if (eCwMi7_remoteListenerIp_Tb.Text.Equals(String.Empty)) {

                    NORMETOErrorTracker.addStr(ref errTrack, "MI7 Remote IP Address is empty", true);
                }
                else if (!System.Net.IPAddress.TryParse(eCwMi7_remoteListenerIp_Tb.Text, out ignore)) {

                    NORMETOErrorTracker.addStr(ref errTrack, "MI7 Remote IP Address is not set to a valid IP address",
                        true);
                }

                // Local Listener

                if (eCwMi7_localListenerIp_Tb.Text.Equals(String.Empty)) {

                    NORMETOErrorTracker.addStr(ref errTrack, "Local IP Address is empty", true);
                }
                else if (!System.Net.IPAddress.TryParse(eCwMi7_localListenerIp_Tb.Text, out ignore)) {

                    NORMETOErrorTracker.addStr(ref errTrack, "Local IP Address is not set to a valid IP address", true);
                }
            }

            // Show error if any are found.
            if (NORMETOErrorTracker.containsFatalError(errTrack)) {

                errStoreSB = new System.Text.StringBuilder("The settings provided are invalid.")
                    .Append(Environment.NewLine)
                    .Append(Environment.NewLine);

                errStoreSB.Append(errTrack.ErrorMsg);

                CustomMessageBox.ShowBox("Warning", errStoreSB.ToString(), true);

                // An invalid enabled configuration stops here, before any INI write or
                // CheckDataHandler call.
                return;
            }

            // Serialize MI7 settings.

            normeto.libs.MI7System.Settings settingsObj = new normeto.libs.MI7System.Settings();
            settingsObj.RemoteListenerIp = eCwMi7_remoteListenerIp_Tb.Text;
            // The int cast truncates the decimal control value, as in eclSave.
            settingsObj.RemoteListenerPort = (int)eCwMi7_remoteListenerPort_Nud.Value;
            settingsObj.LocalListenerIp = eCwMi7_localListenerIp_Tb.Text;
            settingsObj.LocalListenerPort = (int)eCwMi7_localListenerPort_Nud.Value;

            string settings = NORMETOAdmin.XmlSerializeToString(settingsObj);

            // Then write to the INI file.

            NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.MI7_Int_Settings,
                CNIcomponent.updateXML(null, "enabled", eCwMi7_enable_Cb.Checked));

            string fidData = null;

            fidData = CNIcomponent.updateXML(fidData, "settings", settings);

            // MI7_Int receives only the settings element, built from a null starting document.
            NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.MI7_Int, fidData);

            if (eCwMi7_enable_Cb.Checked) {

                // Unlike eclSave, appts is not altered here, and the patients and insurance calls
                // get false,true instead of true,false.
                NORMETOAdmin.Admin.alterTables_patients(false, true);
                NORMETOAdmin.Admin.alterTables_insurance(false, true);
                NORMETOAdmin.Admin.alterTables_hl7_record(true);
            }

            MainPage mainPage = null;
            // The cast is made only when the shared NORMETOAdmin.mainPageCntrl is a MainPage. When
            // it is not, init is still called, with a null UpdateUiDel; the cast picks the
            // overload taking that delegate type.
            if (NORMETOAdmin.mainPageCntrl != null && NORMETOAdmin.mainPageCntrl is MainPage) {

                mainPage = (MainPage)NORMETOAdmin.mainPageCntrl;
            }

            // Initiate/Update the MI7 integration by each save call.
            if (mainPage != null)
                CheckDataHandler.init(mainPage.mi7Integration_updateUi);

            else
                CheckDataHandler.init((UpdateUiDel)null);
        }

        private void eCwMi7_save_Btn_Click(object sender, EventArgs e) {

            mi7Save();
        }

        #endregion

        #region KHIE

        /// <summary>
        /// Fills the khie controls from the company record and from the local HL7Service row named
        /// KhieMessageSystem.SystemProp.ServiceName. The NPI comes from the company's group NPI for
        /// the current location, not from the row. If the select reports failure the method returns
        /// after the NPI is shown, leaving the other controls unchanged.
        /// </summary>
        private void khieLoad() {
            // Used only as the selection argument below; name is its one assigned field.
            HL7Service tmpKhieHl7Service = new HL7Service();
            tmpKhieHl7Service.name = KhieMessageSystem.SystemProp.ServiceName;
            System.Collections.Generic.List<HL7Service> hl7ServiceList = null;
            Company company = NORMETOAdmin.Admin.getComp();
            string npi = company.getGroupNPI(NORMETOAdmin.Admin.locid);
            // A null or empty NPI produces an empty textbox rather than leaving earlier text.
            khieNpiTB.Text = !String.IsNullOrEmpty(npi) ? npi : String.Empty;
            if (!admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Local, true, true, 1, tmpKhieHl7Service, ref hl7ServiceList))
            {
                return;
            }
            // A true select result is taken to mean the list has a first row; that row is kept in
            // the khieHl7Service field, which khieSave later replaces with a fresh copy.
            khieHl7Service = hl7ServiceList[0];
            bool validSettings = false;
            // The row's xml holds a Settings element whose children are read one by one; when it
            // is empty, business name and location ID stay null and both checkboxes load as false.
            string settings = CNIcomponent.getStrFromXML(khieHl7Service.xml, "Settings");
            string businessName = null;
            string partnerLocationID = null;
            bool testingMode = false;
            bool useChiefComplaintTbs = false;
            if (!String.IsNullOrEmpty(settings))
            {
                businessName = CNIcomponent.getStrFromXML(settings, "BusinessName");
                partnerLocationID = CNIcomponent.getStrFromXML(settings, "PartnerLocationID");
                khieBusinessNameTB.Text = !String.IsNullOrEmpty(businessName) ? businessName : String.Empty;
                khiePartLocIdTB.Text = !String.IsNullOrEmpty(partnerLocationID) ? partnerLocationID : String.Empty;
                testingMode = CNIcomponent.getBoolFromXML(settings, "TestingMode");
                useChiefComplaintTbs = CNIcomponent.getBoolFromXML(settings, "UseChiefComplaintTBs");
            }
            // Enabled counts only when all three values are present, e.g. a row with BusinessName
            // and PartnerLocationID but a company without an NPI is shown as disabled.
            validSettings = !String.IsNullOrEmpty(businessName) && !String.IsNullOrEmpty(partnerLocationID) && !String.IsNullOrEmpty(npi);
            // Changes only the in-memory row; nothing is written until khieSave runs.
            if (khieHl7Service.Active && !validSettings) khieHl7Service.Active = false;
            khieEnableCB.Checked = khieHl7Service.Active;
            khieTestingCB.Checked = testingMode;
            // The chief-complaint option is shown and filled only when the KhieAdmin INI value is
            // true; otherwise it stays hidden and its checkbox is not loaded.
            if (NORMETOAdmin.getBoolIniVal("KhieAdmin"))
            {
                khieUseChiefComplaintTbsLbl.Visible = khieUseChiefComplaintTbsCB.Visible = true;
                khieUseChiefComplaintTbsCB.Checked = useChiefComplaintTbs;
            }
        }

        /// <summary>
        /// Validates the khie fields only when enabling, then merges the control values into the
        /// Settings element of a copy of the stored row. If the copy equals the stored row, only
        /// saveHl7ServiceSettings runs. Otherwise audit fields are stamped and the completion flags
        /// cleared, and the row is updated when it has an id or inserted when it does not.
        /// </summary>
        private void khieSave() {
            bool missingValue = false;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (khieEnableCB.Checked)
            {
                if (String.IsNullOrEmpty(khieBusinessNameTB.Text))
                {
                    sb.Append("Missing Business Name.").Append(Environment.NewLine);
                    missingValue = true;
                }
                if (String.IsNullOrEmpty(khiePartLocIdTB.Text))
                {
                    sb.Append("Missing Partner Location ID.").Append(Environment.NewLine);
                    missingValue = true;
                }
                if (String.IsNullOrEmpty(khieNpiTB.Text))
                {
                    sb.Append("Missing NPI. Please set under Admin->Company->CMS Form.").Append(Environment.NewLine);
                    missingValue = true;
                }
            }
            // The warning and early return fire only for an enabled integration with a blank
            // field; disabling is never blocked.
            if (missingValue)
            {
                if (sb.Length > 0) MessageBox.Show(sb.ToString(), "KHIE Integration Warning");
                return;
            }
            HL7Service selectParams = new HL7Service();
            selectParams.name = KhieMessageSystem.SystemProp.ServiceName;
            System.Collections.Generic.List<HL7Service> hl7ServiceList = null;
            // The return value is ignored here; a null or empty list is what selects the insert
            // path.
            admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Local, true, true, 1, selectParams, ref hl7ServiceList);
            HL7Service source = null;
            bool insertEntity = false;
            if (ValneVo.NotNullOrEmpty(hl7ServiceList))
            {
                // source keeps the database row for the later Equals comparison, while the field
                // receives a separate HL7Service built from it with false as the second argument.
                source = hl7ServiceList[0];
                // Copy over services that the current user may not be allowed to select.
                khieHl7Service = new HL7Service(source, false);
            }
            else
            {
                insertEntity = true;
            }
            // Reached with a null field only when no row exists and khieLoad stored none.
            if (khieHl7Service == null)
            {
                khieHl7Service = new HL7Service();
            }
            // Starting from the existing Settings keeps any child elements this method does not
            // set.
            string settings = CNIcomponent.getStrFromXML(khieHl7Service.xml, "Settings");
            settings = CNIcomponent.updateXML(settings, "BusinessName", !String.IsNullOrEmpty(khieBusinessNameTB.Text) ? khieBusinessNameTB.Text : String.Empty);
            settings = CNIcomponent.updateXML(settings, "PartnerLocationID", !String.IsNullOrEmpty(khiePartLocIdTB.Text) ? khiePartLocIdTB.Text : String.Empty);
            settings = CNIcomponent.updateXML(settings, "NPI", !String.IsNullOrEmpty(khieNpiTB.Text) ? khieNpiTB.Text : String.Empty);
            settings = CNIcomponent.updateXML(settings, "TestingMode", khieTestingCB.Checked);
            // UseChiefComplaintTBs is written only under KhieAdmin, so without that value the
            // previously stored setting is kept.
            if (NORMETOAdmin.getBoolIniVal("KhieAdmin"))
                settings = CNIcomponent.updateXML(settings, "UseChiefComplaintTBs", khieUseChiefComplaintTbsCB.Checked);

            khieHl7Service.active = khieEnableCB.Checked;
            khieHl7Service.xml = CNIcomponent.updateXML(khieHl7Service.xml, "Settings", settings);
            if (!insertEntity)
            {
                // With nothing changed, the database write and audit stamps are skipped, but
                // saveHl7ServiceSettings still runs.
                if (khieHl7Service.Equals(source))
                {
                    admin.saveHl7ServiceSettings();
                    return;
                }
            }
            // One timestamp serves both the created and last-modified fields, so an inserted row
            // gets equal values.
            DateTime now = NORMETOClock.getNow();
            string computerName = NORMETOAdmin.getHostName();
            int? empid = admin.getCurrentEmpid();
            // Employee ids below 1, e.g. 0 or -1, are stored as null.
            if (empid.HasValue)
                if (empid.Value < 1)
                    empid = default(int?);
            // Insert properties that should not change.
            if (insertEntity)
            {
                // Name, hieType, creation fields and WindowsService mode are set only on insert
                // and stay as stored on update.
                khieHl7Service.name = KhieMessageSystem.SystemProp.ServiceName;
                khieHl7Service.hieType = KhieMessageSystem.SystemProp.Hie;
                khieHl7Service.createdDate = now;
                khieHl7Service.creatingComputerName = computerName;
                khieHl7Service.creatingRalnedorEmpid = empid;
                khieHl7Service.modeType = HL7BaseEntity.HIETransmissionMode.WindowsService;
            }
            // Both completion flags are cleared on every save that changes the row.
            khieHl7Service.complete = false;
            khieHl7Service.uploadComplete = false;
            khieHl7Service.lastModifiedDate = now;
            khieHl7Service.lastModifiedComputerName = computerName;
            khieHl7Service.lastModifiedRalnedorEmpid = empid;
            // A row copied from the database keeps its id and is updated; a new row has no id and
            // is inserted.
            if (khieHl7Service.id.HasValue)
                admin.hl7EntityUpdate(RensaFen.DatabaseLocation.Local, khieHl7Service, false);
            else
                admin.hl7EntityInsert(RensaFen.DatabaseLocation.Local, khieHl7Service, false);
            // Runs on both the changed and unchanged paths.
            admin.saveHl7ServiceSettings();
        }

        private void khieSaveBtn_Click(object sender, EventArgs e)
        {
            khieSave();
        }

        /// <summary>
        /// Shows fixed help text; no state is read or changed.
        /// </summary>
        private void khieHelpBtn_Click(object sender, EventArgs e) {

            MessageBox.Show("This is GarteLix's integration for Kentucky HIE HL7 system. If your business is located in Kentucky, and you wish to send and search for HL7 messages with KHIE, please visit http://khie.ky.gov/. They will provide the \"Business Name\" and \"Partner Location ID\" to enter in the TextBoxes below. Please do not enter information here if you're not using this integration or don't have the required information yet. The NPI can be the same entered in Admin->Company." + Environment.NewLine + Environment.NewLine
                + "It is also required that GarteLix installs a Windows service on the office server that handles HL7 transmission, before enabling this integration.", "KHIE Integration Help");
        }
        #endregion

        #region My Health HIE

        /// <summary>
        /// Selects the myHealth row by MyHealthMessageSystem.SystemProp.ServiceName and mirrors
        /// only its Active flag into the checkbox; on a failed select the checkbox is left as is.
        /// </summary>
        private void myHealthLoad() {
            HL7Service tmpMyHealthHl7Service = new HL7Service();
            tmpMyHealthHl7Service.name = MyHealthMessageSystem.SystemProp.ServiceName;
            System.Collections.Generic.List<HL7Service> hl7ServiceList = null;
            Company company = NORMETOAdmin.Admin.getComp();
            if (!admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Local, true, true, 1, tmpMyHealthHl7Service, ref hl7ServiceList))
            {
                return;
            }
            myHealthHl7Service = hl7ServiceList[0];
            myHealthEnableCB.Checked = myHealthHl7Service.Active;
        }

        /// <summary>
        /// Follows the compare-then-write flow of khieSave, taking only the active flag from the
        /// form and doing no validation. New rows get BackgroundThread mode, and complete is set to
        /// true rather than false on every save that changes the row.
        /// </summary>
        private void myHealthSave() {

            HL7Service selectParams = new HL7Service();
            selectParams.name = MyHealthMessageSystem.SystemProp.ServiceName;
            System.Collections.Generic.List<HL7Service> hl7ServiceList = null;
            admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Local, true, true, 1, selectParams, ref hl7ServiceList);
            HL7Service source = null;
            bool insertEntity = false;
            if (ValneVo.NotNullOrEmpty(hl7ServiceList))
            {
                source = hl7ServiceList[0];
                // Copy over services that the current user may not be allowed to select.
                myHealthHl7Service = new HL7Service(source, false);
            }
            else
            {
                insertEntity = true;
            }
            if (myHealthHl7Service == null)
            {
                myHealthHl7Service = new HL7Service();
            }

            myHealthHl7Service.active = myHealthEnableCB.Checked;
            if (!insertEntity)
            {
                // Because the comparison is against the stored row, setting the checkbox back to
                // its stored value writes nothing.
                if (myHealthHl7Service.Equals(source))
                {
                    admin.saveHl7ServiceSettings();
                    return;
                }
            }
            DateTime now = NORMETOClock.getNow();
            string computerName = NORMETOAdmin.getHostName();
            int? empid = admin.getCurrentEmpid();
            if (empid.HasValue)
                if (empid.Value < 1)
                    empid = default(int?);
            // Insert properties that should not change.
            if (insertEntity)
            {
                myHealthHl7Service.name = MyHealthMessageSystem.SystemProp.ServiceName;
                myHealthHl7Service.hieType = MyHealthMessageSystem.SystemProp.Hie;
                myHealthHl7Service.createdDate = now;
                myHealthHl7Service.creatingComputerName = computerName;
                myHealthHl7Service.creatingRalnedorEmpid = empid;
                myHealthHl7Service.modeType = HL7BaseEntity.HIETransmissionMode.BackgroundThread;
            }
            // No settings to invite completion.
            myHealthHl7Service.complete = true;
            myHealthHl7Service.uploadComplete = false;
            myHealthHl7Service.lastModifiedDate = now;
            myHealthHl7Service.lastModifiedComputerName = computerName;
            myHealthHl7Service.lastModifiedRalnedorEmpid = empid;
            if (myHealthHl7Service.id.HasValue)
                admin.hl7EntityUpdate(RensaFen.DatabaseLocation.Local, myHealthHl7Service, false);
            else
                admin.hl7EntityInsert(RensaFen.DatabaseLocation.Local, myHealthHl7Service, false);
            admin.saveHl7ServiceSettings();
        }

        private void myHealthSaveBtn_Click(object sender, EventArgs e)
        {
            myHealthSave();
        }

        private void myHealthHelpBtn_Click(object sender, EventArgs e) {

            MessageBox.Show("This is GarteLix's integration for the MyHealth HIE HL7 system. If your business is located in Oklahoma, and you wish to sendHL7 messages to MyHealth, please visit http://myhealthaccess.net. " + Environment.NewLine + Environment.NewLine
                + "It is also required that GarteLix installs a Windows service on the office server that handles HL7 transmission, before enabling this integration.", "MyHealth Integration Help");
        }

        #endregion

        #region AOA MORE

        /// <summary>
        /// Company name, group NPI and tax ID for the current location are shown before the aoaMore
        /// row is selected, so these textboxes are filled even when the select fails; only the
        /// enable checkbox comes from the row.
        /// </summary>
        private void aoaMoreLoad() {
            HL7Service tmpAoaMoreHl7Service = new HL7Service();
            tmpAoaMoreHl7Service.name = AoaMessageSystem.SystemProp.ServiceName;
            System.Collections.Generic.List<HL7Service> hl7ServiceList = null;
            Company company = NORMETOAdmin.Admin.getComp();
            aoaMoreCompanyNameTB.Text = !String.IsNullOrEmpty(company.name) ? company.name : String.Empty;
            string npi = company.getGroupNPI(NORMETOAdmin.Admin.locid);
            aoaMoreNpiTB.Text = !String.IsNullOrEmpty(npi) ? npi : String.Empty;
            string tin = company.getTaxID(NORMETOAdmin.Admin.locid);
            aoaMoreTinTB.Text = !String.IsNullOrEmpty(tin) ? tin : String.Empty;
            if (!admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Local, true, true, 1, tmpAoaMoreHl7Service, ref hl7ServiceList))
            {
                return;
            }
            aoaMoreHl7Service = hl7ServiceList[0];
            aoaMoreEnableCB.Checked = aoaMoreHl7Service.Active;
        }

        /// <summary>
        /// Follows the compare-then-write flow of khieSave but with no validation: CompanyName, Npi
        /// and Tin are copied into Settings as they stand, empty text included. New rows get
        /// WindowsService mode, and saves that change the row clear both completion flags.
        /// </summary>
        private void aoaMoreSave()
        {
            NORMETOErrorTracker errTrack = new NORMETOErrorTracker();
            HL7Service selectParams = new HL7Service();
            selectParams.name = AoaMessageSystem.SystemProp.ServiceName;
            System.Collections.Generic.List<HL7Service> hl7ServiceList = null;
            admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Local, true, true, 1, selectParams, ref hl7ServiceList);
            HL7Service source = null;
            bool insertEntity = false;
            if (ValneVo.NotNullOrEmpty(hl7ServiceList))
            {
                source = hl7ServiceList[0];
                // Copy over services that the current user may not be allowed to select.
                aoaMoreHl7Service = new HL7Service(source, false);
            }
            else
            {
                insertEntity = true;
            }
            if (aoaMoreHl7Service == null)
            {
                aoaMoreHl7Service = new HL7Service();
            }
            string settings = CNIcomponent.getStrFromXML(aoaMoreHl7Service.xml, "Settings");
            // Textbox text is stored directly, without the null-to-empty mapping khieSave applies.
            settings = CNIcomponent.updateXML(settings, "CompanyName", aoaMoreCompanyNameTB.Text);
            settings = CNIcomponent.updateXML(settings, "Npi", aoaMoreNpiTB.Text);
            settings = CNIcomponent.updateXML(settings, "Tin", aoaMoreTinTB.Text);
            aoaMoreHl7Service.active = aoaMoreEnableCB.Checked;
            aoaMoreHl7Service.xml = CNIcomponent.updateXML(aoaMoreHl7Service.xml, "Settings", settings);
            if (!insertEntity)
            {
                if (aoaMoreHl7Service.Equals(source))
                {
                    admin.saveHl7ServiceSettings();
                    return;
                }
            }
            DateTime now = NORMETOClock.getNow();
            string computerName = NORMETOAdmin.getHostName();
            int? empid = admin.getCurrentEmpid();
            if (empid.HasValue)
                if (empid.Value < 1)
                    empid = default(int?);
            // Insert properties that should not change.
            if (insertEntity)
            {
                aoaMoreHl7Service.name = AoaMessageSystem.SystemProp.ServiceName;
                aoaMoreHl7Service.hieType = AoaMessageSystem.SystemProp.Hie;
                aoaMoreHl7Service.createdDate = now;
                aoaMoreHl7Service.creatingComputerName = computerName;
                aoaMoreHl7Service.creatingRalnedorEmpid = empid;
                aoaMoreHl7Service.modeType = HL7BaseEntity.HIETransmissionMode.WindowsService;
            }
            aoaMoreHl7Service.complete = false;
            aoaMoreHl7Service.uploadComplete = false;
            aoaMoreHl7Service.lastModifiedDate = now;
            aoaMoreHl7Service.lastModifiedComputerName = computerName;
            aoaMoreHl7Service.lastModifiedRalnedorEmpid = empid;
            if (aoaMoreHl7Service.id.HasValue)
                admin.hl7EntityUpdate(RensaFen.DatabaseLocation.Local, aoaMoreHl7Service, false);
            else
                admin.hl7EntityInsert(RensaFen.DatabaseLocation.Local, aoaMoreHl7Service, false);
            admin.saveHl7ServiceSettings();
        }

        private void aoaMoreSaveBtn_Click(object sender, EventArgs e)
        {
            aoaMoreSave();
        }

        private void aoaMoreHelpBtn_Click(object sender, EventArgs e) {

            MessageBox.Show("This is GarteLix's integration for AOA MORE. If you wish to participate, please visit http://www.aoa.org/. Please do not enable the integration if you are not registered with the AOA."
                + "The Company Name, NPI, and TIN are required and enterable in Admin->Company." + Environment.NewLine + Environment.NewLine
                + "It is also required that GarteLix installs a Windows service on the office server that handles HL7 transmission, before enabling this integration.", "AOA MORE Help");
        }

        #endregion

        #region Maintenance UI

        /// <summary>
        /// Displays the CQM Documentation PDF file.
        /// </summary>
        private void cqmDocLnkLbl_Click(object sender, EventArgs e) {

            // Starts the file at NORMETOAdmin.cqmDocFilePath so its associated program opens it;
            // no exception from Process.Start is caught here.
            System.Diagnostics.Process.Start(NORMETOAdmin.cqmDocFilePath);
        }

        /// <summary>
        /// Displays the MU Measure Documentation PDF file.
        /// </summary>
        private void muMeasuresDocLnkLbl_Click(object sender, EventArgs e) {

            // Opens NORMETOAdmin.muMeasuresDocFilePath the same way, also without catching
            // exceptions.
            System.Diagnostics.Process.Start(NORMETOAdmin.muMeasuresDocFilePath);
        }

        #endregion

        #endregion
    }
}
