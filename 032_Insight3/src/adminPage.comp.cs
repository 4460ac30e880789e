/*
 * Handles the admin page's time sync tab, a hidden version selector and a color picker.
 * getTimeSyncSettings reads and checks the NTP controls and builds an NTPSettings object.
 * timeSyncSaveBtn_Click writes those settings to the INI file and passes them to NORMETOClockNTP
 * when they differ from clockSettings. Typing a code based on the date shows a combo box, and its
 * selection is written to the INI file and to CrystalGUI.currentVersion.
 */
using System;
using System.Windows.Forms;
using normeto.opti.utilities;
using normeto.libs;

namespace Insight3 {
    public partial class adminPage_comp : Callaren.AdminUserControl {

        #region NTP COMPONENT METHODS

        /// <summary>
        /// Builds settings from the controls, creating the tracker if the caller passed null so the
        /// caller can read its errors through ref. Returns null only when time sync is enabled and
        /// server or port checks add a fatal error.
        /// </summary>
        private NORMETOClockNTP.NTPSettings getTimeSyncSettings(ref NORMETOErrorTracker errorTracker) {
            if (errorTracker == null)
                errorTracker = new NORMETOErrorTracker();

            // Stays 0 when sync is disabled, because the port is then never parsed.
            int portNumVal = 0;

            if (timeSyncEnabledCB.Checked) {
                if (timeSyncServerCmbBx.Text.Equals(string.Empty))
                    errorTracker.addStr("Server is missing.", true);
                else if (timeSyncServerCmbBx.Text.Contains(" "))
                    errorTracker.addStr("Server address contains a space", true);

                bool portIsInt = Int32.TryParse(timeSyncPortCmbBx.Text, out portNumVal);
                if (timeSyncPortCmbBx.Text.Equals(string.Empty))
                    errorTracker.addStr("Port is missing.", true);
                else if (!portIsInt)
                    errorTracker.addStr("Port is not in the correct format (i.e. 123", true);

                if (errorTracker.ContainsFatalError)
                    return null;
            }


            // Defaults to NTPv4. Only a selected item equal to "NTPv3" switches it to V3.
            DaveyM69.Components.SNTP.VersionNumber version = DaveyM69.Components.SNTP.VersionNumber.V4;
            if (timeSyncVersionCmbBx.SelectedItem != null) {
                if (timeSyncVersionCmbBx.SelectedItem.Equals("NTPv3"))
                    version = DaveyM69.Components.SNTP.VersionNumber.V3;
            }

            // Interval is entered in hours and stored in seconds, so 2 hours gives 2 * 60 * 60 =
            // 7200.
            return new NORMETOClockNTP.NTPSettings(timeSyncEnabledCB.Checked, (int)timeSyncUpdateIntervalNUD.Value * 60 * 60, version, 1000, timeSyncServerCmbBx.Text,
                portNumVal, true);
        }

        #endregion NTP COMPONENT METHODS

        private void groupBox6_Enter(object sender, EventArgs e) {

        }

        private void txtRalnedorType_TextChanged(object sender, EventArgs e)
        {
            string month = System.DateTime.Today.ToString("MMM");
            int day = System.DateTime.Today.Day;
            // The code is the month abbreviation's first letter followed by 1000 + 2 * day, so on
            // the 15th of a month abbreviated "Mar" it expects "M1030".
            if (txtRalnedorType.Text.Equals(month.Substring(0,1) + (1000 +(day*2))))
            {
                grpRalnedorType.Visible = true;
                // Items are added on each match, so the list can gain duplicates if the code is
                // typed again.
                cmbRALNEDORType.Items.AddRange(Enum.GetNames(typeof(normeto.opti.utilities.CrystalGUI.Version)));
                cmbRALNEDORType.SelectedIndex = (int)normeto.opti.utilities.CrystalGUI.currentVersion;
            }
        }

        private void updateRalnedorTypeBtn_Click(object sender, EventArgs e)
        {
            admin.writeINIData(NORMETOAdmin.INI_FID_Types.RALNEDORType, cmbRALNEDORType.SelectedIndex.ToString());
            // The selected index is cast straight to the enum, so the combo's item order must
            // match the enum values.
            normeto.opti.utilities.CrystalGUI.currentVersion = (CrystalGUI.Version)cmbRALNEDORType.SelectedIndex;

        }

        private void buttonUpdateWindowsTime_Click(object sender, EventArgs e) {
            admin.setSystemClock(sender, e);
        }


        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e) {
            // Reloads the saved settings each time the tab is opened, replacing any unsaved edits.
            if (tabControl1.SelectedTab.Equals(timeSyncTP)) {
                loadTimeSyncSettings();
            }            
        }

        private void btn_Loc_SetColor_Click(object sender, EventArgs e)
        {
            ColorDialog MyDialog = new ColorDialog();
            // On cancel the preview button keeps its previous color and visibility.
            if (MyDialog.ShowDialog().Equals(DialogResult.OK))
            {
                btn_Loc_Color.BackColor = MyDialog.Color;
                btn_Loc_Color.Visible = true;
            }
        }

        private void btn_Loc_Color_Click(object sender, EventArgs e)
        {

        }

        private void timeSyncSaveBtn_Click(object sender, EventArgs e) {
            NORMETOErrorTracker errorTracker = null;
            NORMETOClockNTP.NTPSettings timeSyncSettings = getTimeSyncSettings(ref errorTracker);

            if (timeSyncSettings == null) {
                // Shows a warning only when there is a message to show.
                if (errorTracker != null && errorTracker.ContainsFatalError && !string.IsNullOrEmpty(errorTracker.ErrorMsg))
                    CustomMessageBox.ShowBox("Warning", errorTracker.ErrorMsg);
            }
            else {                                    
                NORMETOAdmin.Admin.updateINIFile(NORMETOAdmin.INI_FID_Types.ComputerSettings, (int)NORMETOAdmin.ComputerSettingsIndex.NTPCLOCK, NORMETOAdmin.XmlSerializeToString(timeSyncSettings), false, null);
                // The clock is set up again only when the new settings differ from clockSettings.
                // The INI file is written either way.
                if (!NORMETOClockNTP.NTPSettings.Equals(clockSettings, timeSyncSettings))
                    NORMETOClockNTP.getClock(timeSyncSettings);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
