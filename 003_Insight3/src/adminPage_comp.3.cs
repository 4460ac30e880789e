/*
 * Backs an admin settings page: its handlers keep related checkboxes, group boxes and text fields
 * consistent and pass saved choices to the shared admin object or to the INI store. Location
 * groups live in the locGroups list, whose order matches comboBoxGroups; each group button edits
 * that list, writes the whole list back as XML and then calls reload. Time sync, MIPS and other
 * companies load from tabControl1_SelectedIndexChanged or their setup method, and two date-based
 * text codes unlock hidden controls. The clockSettings field holds the loaded time-sync settings,
 * so a save can tell whether the clock must be rebuilt.
 */
using System;
using Callaren;
using System.Windows.Forms;
using normeto.opti.utilities;
using normeto.libs;
using Insight3.Properties;

namespace Insight3
{
    public partial class adminPage_comp : AdminUserControl
    {
        /// <summary>
        /// Sets every item in listView2 and listView3, plus ten fixed checkboxes, to the same
        /// checked state. Other checkboxes on the page are left as they are.
        /// </summary>
        void setAll(bool toggle)
        {
            for (int i = 0; i < listView2.Items.Count; i++) listView2.Items[i].Checked = toggle;
            for (int i = 0; i < listView3.Items.Count; i++) listView3.Items[i].Checked = toggle;
            checkBox1.Checked = toggle;
            checkBox2.Checked = toggle;
            checkBox3.Checked = toggle;
            checkBox6.Checked = toggle;
            checkBox7.Checked = toggle;
            checkBox11.Checked = toggle;
            checkBox16.Checked = toggle;
            checkBox17.Checked = toggle;
            checkBox18.Checked = toggle;
            checkBox12.Checked = toggle;
        }

        void setRFP(int rtid)
        {
            // A nonzero rtid also ticks useDefaultRFP. A zero rtid leaves that box alone but is
            // still searched for in the combo list.
            if (rtid != 0)
                useDefaultRFP.Checked = true;
            // Scans comboBox2 for the RecForProc whose rfid equals rtid and selects the first
            // match. If nothing matches, the current selection stays.
            for(int i=0;i<comboBox2.Items.Count;i++)
                if(rtid==(comboBox2.Items[i] as RecForProc).rfid)
                {
                    comboBox2.SelectedIndex = i;
                    return;
                }
        }

        private void textBox10_TextChanged(object sender, EventArgs e)
        {
            string month = DateTime.Today.ToString("MMM");
            int day = DateTime.Today.Day;
            // The expected text is the first letter of the abbreviated month name followed by 1000
            // plus twice the day. On the 15th of a month whose short name starts with J, that
            // gives "J" + 1030 = "J1030". Any other text does nothing, so each keystroke is
            // checked until it matches.
            if (textBox10.Text.Equals(month.Substring(0,1) + (1000+day*2)))
            {
                button6.Enabled = true;
                button7.Enabled = true;
                reloadLocs();
            }
        }

        private void updateLocation(object sender, EventArgs e)
        {
            // The sender's parent must be an admin_pu popup, or the cast throws. The new name is
            // read before Close so the text box is still live.
            admin_pu frm = (admin_pu)((Control)sender).Parent;
            string newName = frm.textBox1.Text;
            frm.Close();
            // The location is identified by the edit_locid field, not by anything on the popup, so
            // that field has to be set before the popup opens.
            admin.updateLocation(new NORMETOLocation(edit_locid, newName));
            reloadLocs();
        }

        private void useApex_CheckedChanged(object sender, EventArgs e)
        {
            // Apex and ZirMed lock each other out. Ticking one hides nothing of the other but
            // disables its checkbox, so at most one can be switched on from here.
            apexSettings.Visible = useApex.Checked;
            useZirMed.Enabled = !useApex.Checked;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Passes the admin object and the Apex user name and password as currently typed. The
            // created object is not kept.
            new normeto.opti.apex.AssignInsuranceAndEmps(admin, this.apexUser.Text, this.apexPass.Text);
        }

        private void useZirMed_CheckedChanged_1(object sender, EventArgs e)
        {
            zirmedSettings.Visible = useZirMed.Checked;
            useApex.Enabled = !useZirMed.Checked;
        }     

        private void useIns5010_CheckedChanged(object sender, EventArgs e)
        {
            // The six ANSI-related controls are all shown or hidden together with useIns5010.
            groupBox4.Visible = useIns5010.Checked;
            groupBox7.Visible = useIns5010.Checked;
            textBoxAnsiPrefix.Visible = useIns5010.Checked;
            label35.Visible = useIns5010.Checked;
            groupBox5.Visible = useIns5010.Checked;
            checkBoxDiffANSI.Visible = useIns5010.Checked;
        }

        private void checkBoxDiffANSI_CheckedChanged(object sender, EventArgs e)
        {
            textBoxSpecProvAdd1.Enabled = checkBoxDiffANSI.Checked;
            textBoxSpecProvAdd2.Enabled = checkBoxDiffANSI.Checked;
            textBoxSpecProvAddCity.Enabled = checkBoxDiffANSI.Checked;
            textBoxSpecProvAddState.Enabled = checkBoxDiffANSI.Checked;
            textBoxSpecProvAddZip.Enabled = checkBoxDiffANSI.Checked;
            
            // Ticked means a separate address is wanted, so the five fields are enabled and
            // blanked for new input. Unticked disables them and refills them from init.ansiPayTo.
            // Any address typed in is lost on every toggle.
            if (checkBoxDiffANSI.Checked)
            {
                textBoxSpecProvAdd1.Text = "";
                textBoxSpecProvAdd2.Text = "";
                textBoxSpecProvAddCity.Text = "";
                textBoxSpecProvAddState.Text = "";
                textBoxSpecProvAddZip.Text = "";
            }
            else
            {
                textBoxSpecProvAdd1.Text = init.ansiPayTo.Street1;
                textBoxSpecProvAdd2.Text = init.ansiPayTo.Street2;
                textBoxSpecProvAddCity.Text = init.ansiPayTo.City;
                textBoxSpecProvAddState.Text = init.ansiPayTo.State;
                textBoxSpecProvAddZip.Text = init.ansiPayTo.Zip;
            }
        }

        private void hideMedRecIncomplete_CheckedChanged(object sender, EventArgs e)
        {
            // Hiding incomplete medical records cannot go with defaulting them to complete, so
            // that option is disabled and forced off. Unticking only enables it again without
            // restoring its old value.
            defaultMedRecsComplete.Enabled = !hideMedRecIncomplete.Checked;
            if (hideMedRecIncomplete.Checked) defaultMedRecsComplete.Checked = false;
        }

        private void setSecurityStatus(bool? success = null)
        {
            bool secure = false;
            // With no argument, status comes from comparing the current connection password with
            // NORMETOAdmin.RALNEDORPassword. A passed value, such as the result of a security
            // update, is used as is.
            if (success == null )
                secure = NORMETOAdmin.userConWrap.password.Equals(NORMETOAdmin.RALNEDORPassword);
            else secure = (bool) success;
            if (secure)
            {
                securityStatusLbl.Text = "Secure";
                securityStatusLbl.ForeColor = System.Drawing.Color.DarkGreen;
            }
            else
            {
                securityStatusLbl.Text = "Not Secure";
                securityStatusLbl.ForeColor = System.Drawing.Color.Red;
            }
        }

        private void updateSecurityButton_Click(object sender, EventArgs e)
        {
            // Nothing runs unless the user answers Yes. The label is then set from the update's
            // own result, not from a fresh password comparison.
            if (MessageBox.Show("Would you like to update the security for RALNEDOR?" + Environment.NewLine
               + "Please make sure all clients are running the most up-to-date version of RALNEDOR.",
                   "Warning", MessageBoxButtons.YesNo).Equals(DialogResult.Yes))
            {
                bool success = admin.runSecurityUpdate();
                setSecurityStatus(success);
            }
        }

        private void useTriz_CheckedChanged(object sender, EventArgs e)
        {
            grpTriz.Visible = useTriz.Checked;
        }

        private void label36_Click(object sender, EventArgs e)
        {

        }

        private void chkSSNonOnlinePatForm_CheckedChanged(object sender, EventArgs e)
        {
            // The notice is shown only while initialLoad is true. Otherwise the handler returns
            // before looking at the checkbox.
            if (!initialLoad)
                return;
            if(chkSSNonOnlinePatForm.Checked)
            {
                CustomMessageBox.ShowBox("SSN will be removd for all future patients sent to web", "This setting will not take effect until restart of Solbenex.\r\n\r\nThis will not remove SSN from your current Online Forms.  It will still allow patients to input SSN, but will not pre-load this information when an exisiting Patient is sent to the website.");
            }
        }

        private void checkBox13_CheckedChanged(object sender, EventArgs e)
        {
            // One assignment enables or disables both allow-send checkboxes and both
            // refresh-interval controls together, the opposite of the turn-off-messaging box.
            ralnedorMsgAllowSendEmpCB.Enabled = ralnedorMsgAllowSendCompCB.Enabled = mailMsgRefreshNUD.Enabled = imMsgRefreshNUD.Enabled = !chkTurnOffMessaging.Checked;
            // Turning messaging back on re-ticks both allow-send boxes, so messaging never ends up
            // on with both of them off.
            if (!chkTurnOffMessaging.Checked)
                ralnedorMsgAllowSendCompCB.Checked = ralnedorMsgAllowSendEmpCB.Checked = true;
        }

        private void ralnedorMsgAllowSendCB_CheckedChanged(object sender, EventArgs e)
        {
            // Clearing the last allow-send box turns messaging off entirely. That fires the
            // handler above, which then disables the allow-send boxes.
            if (!ralnedorMsgAllowSendEmpCB.Checked && !ralnedorMsgAllowSendCompCB.Checked)
                chkTurnOffMessaging.Checked = true;
        }

        private void trizGroupNPI_CheckedChanged(object sender, EventArgs e)
        {
            trizGNPI.Visible = trizGroupNPI.Checked;
        }

        private void checkPayPlan_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void alwaysDisplayRecall_CheckedChanged(object sender, EventArgs e)
        {
            // The always and never recall options exclude each other. Ticking one clears and
            // disables the other, and unticking only re-enables it.
            if(alwaysDisplayRecall.Checked)
            {
                neverDisplayRecall.Checked = false;
                neverDisplayRecall.Enabled = false;
            }
            else neverDisplayRecall.Enabled = true;
        }

        private void tabPage15_Click(object sender, EventArgs e)
        {

        }

        private void button9_Click(object sender, EventArgs e)
        {
            // A cancelled dialog changes nothing. On OK the file is shown in pictureBox1 and
            // uploaded for the location at last_loc_index, with the path also kept in the filename
            // field.
            if (DialogResult.OK.Equals(openFileDialog1.ShowDialog()))
            {
                filename = openFileDialog1.FileName;
                pictureBox1.Image = System.Drawing.Image.FromFile(filename);
                admin.uploadLogo(filename, last_loc_index);
            }
        }
        private void neverDisplayRecall_CheckedChanged(object sender, EventArgs e)
        {
            if (neverDisplayRecall.Checked)
            {
                alwaysDisplayRecall.Checked = false;
                alwaysDisplayRecall.Enabled = false;
            }
            else alwaysDisplayRecall.Enabled = true;
        }
        private void checkCAD_CheckedChanged(object sender, EventArgs e)
        {
            // The sender's control name picks the CAD type. An unrecognised name falls back to
            // Hlink, the initial value.
            NORMETOAdmin.CadType type = NORMETOAdmin.CadType.Hlink;
            CheckBox cb = (CheckBox)sender;
            if (cb.Name == "checkhLink")
                type = NORMETOAdmin.CadType.Hlink;
            else if (cb.Name == "checkOHIP")
                type = NORMETOAdmin.CadType.Ohip;
            else if (cb.Name == "checkMhsal")
                type = NORMETOAdmin.CadType.Mhsal;

            // The checkbox state is passed straight through: ticked calls CreateCadType with true,
            // unticked with false.
            if (cb.Checked)
                admin.CreateCadType(type, true);
            else if (!cb.Checked)
                admin.CreateCadType(type, false);
            
        }

        void otherCompaniesTpSetup()
        {
            // The list shows three columns: name, address and phone.
            var cols = new System.Collections.Generic.List<ColumnHeader> {
                        new ColumnHeader {
                                Name = "name",
                                Text = "Name"
                            },
                        new ColumnHeader {
                                Name = "address",
                                Text = "Address"
                            },
                        new ColumnHeader {
                                Name = "phone",
                                Text = "Phone"
                            }
                    };

            // Insert/update, delete and check are routed to OtherCompany's static methods, so
            // edits in the list control are saved through that class.
            UserListCtrl.Settings settings = new UserListCtrl.Settings(cols, true) {
                    insertUpdate = OtherCompany.insertUpdate,
                    delete = OtherCompany.delete,
                    check = OtherCompany.check
                };

            OtherCompany.SubUserListItemEdit sub = new OtherCompany.SubUserListItemEdit(settings) {
                    showDialogEditForm2 = Callaren.AbeoLibsExtend.OtherCompany.SubUserListItemEdit.showDialogEditForm
                };
            // The control is set up before the first data load, so loadItemList has a configured
            // control to fill.
            ocUserListCtrl.setup(sub);

            otherCompaniesReloadData();
        }

        private void ocUserListCtrl_Edited(object sender, EventArgs e)
        {
            // The control's edited items are cast back to OtherCompany and replace the container's
            // list before the refresh below reloads the control.
            otherCompaniesListCont.list = normeto.opti.utilities.ValneVo.CastListToDerived<IUserListItem, OtherCompany>(ocUserListCtrl.ItemList);
            otherCompaniesReloadData();
        }

        void otherCompaniesReloadData()
        {
            // The container is created on first use. Its LastRefreshDateTime is what the next
            // query is keyed on.
            if (otherCompaniesListCont == null)
                otherCompaniesListCont = new OtherCompany.ListContainer();

            // The clock time is read before querying, and this start time is what is handed to
            // refreshFromUtdList.
            DateTime dtStart = NORMETOClock.getNow();

            var ocListCont = new OtherCompany.ListContainer();
            // A fresh container is filled using the stored container's last refresh time. The
            // results are then merged into the stored container instead of replacing it.
            ocListCont.select(null, otherCompaniesListCont.LastRefreshDateTime, true);
            var ua = new NORMETOObjectRefresh<OtherCompany>(ocListCont.list, false);
            otherCompaniesListCont.refreshFromUtdList(ua, dtStart);

            // The control is always reloaded from the merged stored list, not from the fresh query
            // results.
            ocUserListCtrl.loadItemList(normeto.opti.utilities.ValneVo.CastListToBase<OtherCompany, IUserListItem>(otherCompaniesListCont.list));
        }

        public void loadAuditLogStatus(AuditLog_Status.Task.TaskData procWrap)
        {
             bool enable = true;
             // With no current employee, or one whose empid is 0 or below, the audit-log group
             // stays enabled. Otherwise it is enabled only for a master admin.
             if (admin.currentEmp != null && admin.currentEmp.empid > 0)
                 enable = admin.currentEmp.master_admin;

             normeto.opti.utilities.UIHelper.UIThreadInvokeSync(this,
                 () =>
                 {
                     auditLogGB.Enabled = enable;
                     // The disabled checkbox is updated only when the task data carries a status.
                     // A null status leaves it as it was.
                     if (procWrap.auditLogStatus != null)
                         auditLogDisabledCB.Checked = procWrap.auditLogStatus.disabled;
                 }
             );
        }

        private void auditLogSaveBtn_Click(object sender, EventArgs e)
        {
            // Saves only the disabled flag from the checkbox, wrapped in a new AuditLog_Status and
            // run as a Set task.
            new normeto.libs.AuditLog_Status.Task().runTask(
                new AuditLog_Status.Task.TaskData(
                        AuditLog_Status.Task.set, null, true, true, true, AuditLog_Status.Task.TaskType.Set
                        , new AuditLog_Status(auditLogDisabledCB.Checked), null
                    )
                );
        }

        /* START: TimeSync Section */

        void loadTimeSyncSettings()
        {
            // Set Fixed Available choices
            timeSyncEnabledCB.Checked = true;
            // The combos are first filled with fixed choices and defaults: NTPv4 and the first
            // default server and port. The saved settings then overwrite them, so the defaults
            // only show where a saved value does not replace them.
            timeSyncVersionCmbBx.Items.Clear();
            timeSyncVersionCmbBx.Items.AddRange(new object[] { "NTPv3", "NTPv4" });
            timeSyncVersionCmbBx.SelectedIndex = 1;
            timeSyncServerCmbBx.Items.Clear();
            timeSyncServerCmbBx.Items.AddRange(ValneVo.ToArray<string>(NORMETOClockNTP.GetDefaultNTPServerList()));
            timeSyncServerCmbBx.SelectedIndex = 0;
            timeSyncPortCmbBx.Items.Clear();
            timeSyncPortCmbBx.Items.AddRange(ValneVo.ToArray<object>(ValneVo.convertListToListOfObject(NORMETOClockNTP.GetDefaultNTPPortList())));
            timeSyncPortCmbBx.SelectedIndex = 0;

            // Get Saved Settings
            this.clockSettings = NORMETOClockNTP.getSettings(true);
            
            // Set Text to Saved Settings
            timeSyncEnabledCB.Checked = clockSettings.enabled;
            // The setting fields are assigned to the combos' SelectedItem and Text, so a saved
            // server or port that is not in the default lists still appears as typed text.
            timeSyncVersionCmbBx.SelectedItem = clockSettings.versionNumber;
            timeSyncServerCmbBx.Text = clockSettings.server;
            timeSyncPortCmbBx.Text = clockSettings.port.ToString();
            // The interval is stored in seconds but shown in hours. For example, 7200 seconds
            // shows as 2, and getTimeSyncSettings multiplies it back by 3600.
            timeSyncUpdateIntervalNUD.Value = clockSettings.updateIntervalInSeconds / 60 / 60;

            // Refresh Clocks and Labels
            NORMETOClockNTP cl = NORMETOClockNTP.getClock(this.clockSettings);
            // The labels are refreshed asynchronously, with refreshTimeLabels passed as the
            // callback.
            cl.getNTPDateTimeAsync(refreshTimeLabels);
        }

        public void refreshTimeLabels(object sender, EventArgs e)
        {
            // All three times are formatted before the UI call, so the lambda only assigns
            // ready-made strings.
            string format = "MM/dd/yyyy h:mm:ss tt";
            string timeSyncNtpStr = null;
            string timeSyncWindowsTimeStr = DateTime.Now.ToString(format);
            string timeSyncCurrentAppTimeStatusStr = NORMETOClock.getNow().ToString(format);
            
            // As the async callback, the sender carries the NTP time. Any other sender causes a
            // direct NTP query, and a null result is shown as "None".
            if (sender != null && sender is NORMETOClockNTP.NTPSyncTime)
            {
                NORMETOClockNTP.NTPSyncTime ntpSyncTime = (NORMETOClockNTP.NTPSyncTime)sender;
                timeSyncNtpStr = ntpSyncTime.getNow().ToString(format);
            }
            else
            {
                DateTime? dt = NORMETOClockNTP.getNTPDateTime();
                if (dt != null)
                    timeSyncNtpStr = ((DateTime)dt).ToString(format);
                else timeSyncNtpStr = "None";
            }

            if (!string.IsNullOrEmpty(timeSyncNtpStr))
            {
                normeto.opti.utilities.UIHelper.UIThreadInvoke(this, () =>
                {
                    timeSyncNTPTime.Text = timeSyncNtpStr;
                    timeSyncWindowsTime.Text = timeSyncWindowsTimeStr;
                    timeSyncCurrentAppTimeStatusLbl.Text = timeSyncCurrentAppTimeStatusStr;
                });
            }
        }

        NORMETOClockNTP.NTPSettings getTimeSyncSettings(ref NORMETOErrorTracker errorTracker)
        {
            // The tracker is passed by ref, so a caller that passes null still gets the tracker
            // created here with any errors added.
            if (errorTracker == null) errorTracker = new NORMETOErrorTracker();

            int port = 0;

            // Server and port are checked only when sync is enabled. Each gets at most one
            // message, with "missing" taking priority over the format error.
            if (timeSyncEnabledCB.Checked)
            {
                if (timeSyncServerCmbBx.Text.Equals(string.Empty)) errorTracker.addStr("Server is missing.", true);
                else if (timeSyncServerCmbBx.Text.Contains(" ")) errorTracker.addStr("Server address contains a space", true);
                         
                // Port stays 0 when parsing fails or when sync is disabled, and that 0 goes into
                // the returned settings.
                bool isNum = Int32.TryParse(timeSyncPortCmbBx.Text, out port);
                if (timeSyncPortCmbBx.Text.Equals(string.Empty)) errorTracker.addStr("Port is missing.", true);
                else if (!isNum) errorTracker.addStr("Port is not in the correct format (i.e. 123", true);
            }


            // Version 4 is the default. Version 3 is chosen only when the selected item is exactly
            // "NTPv3".
            DaveyM69.Components.SNTP.VersionNumber versionNumber = DaveyM69.Components.SNTP.VersionNumber.Version4;

            if (timeSyncVersionCmbBx.SelectedItem != null)
                if (timeSyncVersionCmbBx.SelectedItem.Equals("NTPv3"))
                    versionNumber = DaveyM69.Components.SNTP.VersionNumber.Version3;

            // The hours value is converted back to seconds, for example 2 becomes 7200. The
            // settings are built even when errors were recorded.
            return
                new NORMETOClockNTP.NTPSettings(timeSyncEnabledCB.Checked, (int)timeSyncUpdateIntervalNUD.Value * 60 * 60,
                versionNumber, 1000, timeSyncServerCmbBx.Text, port, true
                );
        }

        /* END: TimeSync Section */

        private void groupBox6_Enter(object sender, EventArgs e)
        {

        }

        private void txtRalnedorType_TextChanged(object sender, EventArgs e)
        {
            string month = DateTime.Today.ToString("MMM");
            int day = DateTime.Today.Day;
            // Uses the same month-letter and day code as textBox10. A match reveals the hidden
            // type group and fills its combo with the CrystalGUI.Version names.
            if (txtRalnedorType.Text.Equals(month.Substring(0, 1) + (1000 + day * 2)))
            {
                grpRalnedorType.Visible = true;
                cmbRALNEDORType.Items.AddRange(System.Enum.GetNames(typeof(CrystalGUI.Version)));
                // The combo index is taken to equal the enum's integer value, so the enum values
                // must run from zero in name order.
                cmbRALNEDORType.SelectedIndex = (int)CrystalGUI.currentVersion;
            }
        }
      
        private void updateRalnedorTypeBtn_Click(object sender, EventArgs e)
        {
            // The selected index is written to the INI and cast straight back to the enum, relying
            // on the same index-to-value match.
            admin.writeINIData(NORMETOAdmin.INI_FID_Types.ralnedorType, cmbRALNEDORType.SelectedIndex.ToString());
            CrystalGUI.currentVersion = (CrystalGUI.Version)cmbRALNEDORType.SelectedIndex;
        }

        private void buttonUpdateWindowsTime_Click(object sender, EventArgs e)
        {
            admin.setSystemClock(sender, e);
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Time-sync settings and MIPS data are loaded each time their tab is selected, not
            // when the page is built.
            if (tabControl1.SelectedTab.Equals(timeSyncTP))
                loadTimeSyncSettings();
            else if (tabControl1.SelectedTab.Equals(mips_tp))
                mipsLoad();
        }

        private void btn_Loc_SetColor_Click(object sender, EventArgs e)
        {
            var cDialog = new ColorDialog();
            // A cancelled dialog leaves the colour button unchanged. OK shows it with the chosen
            // colour as its background.
            if (cDialog.ShowDialog().Equals(DialogResult.OK))
            {
                btn_Loc_Color.BackColor = cDialog.Color;
                btn_Loc_Color.Visible = true;
            }
        }

        private void btn_Loc_Color_Click(object sender, EventArgs e)
        {

        }

        private void chkCLSig_CheckedChanged(object sender, EventArgs e)
        {
            // The signature prompt depends on the signature option. Turning signatures off
            // disables the prompt and forces it off.
            chkCLRX_SigPrompt.Enabled = chkCLSig.Checked;
            if (!chkCLSig.Checked)
                chkCLRX_SigPrompt.Checked = false;
        }

        private void checkBox9_CheckedChanged(object sender, EventArgs e)
        {
            // The tax rate is reset to 0 on every toggle, in both directions. It is editable only
            // while the no-tax box is clear.
            locSalesTax.Value = 0;
            locSalesTax.Enabled = !chkNoTax.Checked;
        }

        private void chkNoTax2_CheckedChanged(object sender, EventArgs e)
        {
            // Same rule as the first rate: reset to 0 on each toggle and disabled while chkNoTax2
            // is ticked.
            locSalesTax2.Value = 0;
            locSalesTax2.Enabled = !chkNoTax2.Checked;
        }

        private void chkUploadFTC_CheckedChanged(object sender, EventArgs e)
        {
            chkUploadFTCdisplay.Visible = chkUploadFTC.Checked;
        }

        private void label3_Click(object sender, EventArgs e)
        {

        }

        public override void reload()
        {
            // Reloading the page means reloading the locations.
            reloadLocs();
        }

        private void btnCreateGroup_Click(object sender, EventArgs e)
        {
            // The suggested name counts existing groups: with 3 groups it is "Group 4". The dialog
            // result "USER CANCELLED" means no group is made.
            NORMETOGroupItem group = new NORMETOGroupItem(invPage_snapName.getEmpGroupName("Group " + (comboBoxGroups.Items.Count + 1).ToString()));
            if (group.groupName != "USER CANCELLED")
            {
                reload();
                // Duplicate names are checked against locGroups after reload, so a name clash
                // leaves the stored groups untouched.
                if (NORMETOGroupItem.listContainsName(locGroups, group.groupName))
                {
                    MessageBox.Show("There is already a group with that name.", "Group Not Created");
                }
                else
                {
                    locGroups.Add(group);
                    // The whole list is serialized and put into the "groups" element of the
                    // LocationGroups INI data, and that data is written back.
                    admin.writeINIData(NORMETOAdmin.INI_FID_Types.LocationGroups, CNIcomponent.updateXML(admin.getINIData(NORMETOAdmin.INI_FID_Types.LocationGroups), "groups", normeto.libs.NORMETOAdmin.Serialize(locGroups)));
                    reload();
                    // The new group was appended last, so selecting the last combo entry selects
                    // it after reload.
                    comboBoxGroups.SelectedIndex = comboBoxGroups.Items.Count - 1;
                }
            }
        }

        private void btnDeleteGroup_Click(object sender, EventArgs e)
        {
            if (comboBoxGroups.SelectedIndex < 0)
            {
                MessageBox.Show("Please select a group to delete.", "No Group Selected");
            }
            else
            {
                // This works because combo positions match locGroups positions, both coming from
                // the same list in displayGroups.
                locGroups.RemoveAt(comboBoxGroups.SelectedIndex);
                admin.writeINIData(NORMETOAdmin.INI_FID_Types.LocationGroups, CNIcomponent.updateXML(admin.getINIData(NORMETOAdmin.INI_FID_Types.LocationGroups), "groups", normeto.libs.NORMETOAdmin.Serialize(locGroups)));
                reload();
                comboBoxGroups.SelectedIndex = comboBoxGroups.Items.Count - 1;
            }
        }

        private void btnAddEmpToGroup_Click(object sender, EventArgs e)
        {
            if (comboBoxGroups.SelectedIndex < 0)
            {
                MessageBox.Show("Please select a group to which you want to add location.", "No Group Selected");
            }
            else if (listView4.SelectedIndices.Count < 1)
            {
                MessageBox.Show("Please select location(s) from the main list before clicking the \"Add Location to Group\" button.", "No Location Selected");
            }
            else
            {
                // Each selected location's id, taken from its Tag, is added only if it is not
                // already in the group, so no id appears twice.
                foreach (ListViewItem item in listView4.SelectedItems)
                {
                    if (!locGroups[comboBoxGroups.SelectedIndex].ids.Contains(((NORMETOLocation)item.Tag).locid))
                    {
                        locGroups[comboBoxGroups.SelectedIndex].ids.Add(((NORMETOLocation)item.Tag).locid);
                    }

                }
                admin.writeINIData(NORMETOAdmin.INI_FID_Types.LocationGroups, CNIcomponent.updateXML(admin.getINIData(NORMETOAdmin.INI_FID_Types.LocationGroups), "groups", normeto.libs.NORMETOAdmin.Serialize(locGroups)));
                // The selection is saved before reload and restored only if that index still
                // exists afterwards.
                int pos =comboBoxGroups.SelectedIndex;
                reload();
                if(pos<comboBoxGroups.Items.Count)
                    comboBoxGroups.SelectedIndex = pos;
            }
        }

        void displayGroups()
        {
            comboBoxGroups.Items.Clear();
            listViewGroups.Items.Clear();
            // Groups are rebuilt from the stored INI data. The combo is filled in list order,
            // which the index-based group handlers depend on.
            locGroups = NORMETOGroupItem.getAllGroups(admin.getINIData(NORMETOAdmin.INI_FID_Types.LocationGroups));
            if (locGroups != null)
            {
                comboBoxGroups.Items.AddRange(locGroups.ToArray());
                if (comboBoxGroups.Items.Count < 1 || comboBoxGroups.SelectedIndex < 0)
                {
                    comboBoxGroups.Text = "No Group Selected";
                    listViewGroups.Visible = false;
                }
                else
                    listViewGroups.Visible = true;
            }
            else
            {
                // A null result is replaced with an empty list, so later Add and RemoveAt calls
                // have a list to work on.
                locGroups = new System.Collections.Generic.List<NORMETOGroupItem>();
            }
        }

        private void btnRemoveEmpFromGroup_Click(object sender, EventArgs e)
        {
            if (comboBoxGroups.SelectedIndex < 0)
            {
                MessageBox.Show("Please select a group from which to remove locations.", "No Group Selected");
            }
            else if (listViewGroups.SelectedIndices.Count < 1)
            {
                MessageBox.Show("Please select locations from the group list to remove.", "No Location Selected");
            }
            else
            {
                // Removing from the highest selected index down keeps the lower indices pointing
                // at the same ids. Each list-view index is used as a position in the group's ids.
                for (int i = listViewGroups.SelectedIndices.Count - 1; i >= 0; i--)
                {
                    locGroups[comboBoxGroups.SelectedIndex].ids.RemoveAt(listViewGroups.SelectedIndices[i]);
                }
                admin.writeINIData(NORMETOAdmin.INI_FID_Types.LocationGroups, CNIcomponent.updateXML(admin.getINIData(NORMETOAdmin.INI_FID_Types.LocationGroups), "groups", normeto.libs.NORMETOAdmin.Serialize(locGroups)));
                int pos = comboBoxGroups.SelectedIndex;
                reload();
                if (pos < comboBoxGroups.Items.Count)
                    comboBoxGroups.SelectedIndex = pos;
            }
        }

        private void comboBoxGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no groups or no selection, the member list is hidden instead of cleared.
            if (comboBoxGroups.Items.Count < 1 || comboBoxGroups.SelectedIndex < 0)
            {
                comboBoxGroups.Text = "No Group Selected";
                listViewGroups.Visible = false;
            }
            else
            {
                listViewGroups.Visible = true;
                listViewGroups.Clear();
                // Each stored id is looked up among the loaded locations. Ids with no matching
                // location are skipped and get no row.
                for (int i = 0; i < locGroups[comboBoxGroups.SelectedIndex].ids.Count; i++)
                {
                    NORMETOLocation loc = getLoc(locGroups[comboBoxGroups.SelectedIndex].ids[i]);
                    if (loc != null)
                    {
                        listViewGroups.Items.Add(loc.ToString());
                    }
                }
            }
        }

        NORMETOLocation getLoc(int locid)
        {
            // A linear scan of listView4 Tags. It returns the first location with a matching
            // locid, or null if no item matches or a Tag is not a location.
            for (int i = 0; i < listView4.Items.Count; i++)
                if (listView4.Items[i].Tag is NORMETOLocation && ((NORMETOLocation)listView4.Items[i].Tag).locid == locid)
                    return (NORMETOLocation)listView4.Items[i].Tag;
            return null;
        }

        private void timeSyncSaveBtn_Click(object sender, EventArgs e)
        {            
            NORMETOErrorTracker errorTracker = null;
            var newSettings = getTimeSyncSettings(ref errorTracker);

            if (newSettings == null)
            {
                if (errorTracker != null && errorTracker.ContainsFatalError && !string.IsNullOrEmpty(errorTracker.ErrorMsg)) 
                    CustomMessageBox.ShowBox("Warning", errorTracker.ErrorMsg);
            }
            else
            {
                // The settings are saved as XML under the TimeSyncSettings INI entry.
                NORMETOAdmin.Admin.updateINIFile((int)NORMETOAdmin.INI_FID_Types.TimeSyncSettings, 0, NORMETOAdmin.XmlSerializeToString(newSettings), false);
                // The clock is rebuilt through getClock only when the new settings differ from
                // those loaded into clockSettings.
                if(!NORMETOClockNTP.NTPSettings.Equals(clockSettings, newSettings))
                    NORMETOClockNTP.getClock(newSettings);
            }
        }

        void mipsLoad()
        {
            var filter = new HL7Service();
            // The filter matches HL7 services of the MIPS HIE type from the local database.
            filter.hieType = normeto.libs.HIESystem.HIE.MIPS;

            System.Collections.Generic.List<HL7Service> resultsList = null;
            // If the lookup reports failure, the checkbox and the mipsHl7Service field keep their
            // current values.
            if (!admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Local, true, true, 1, filter, out resultsList))
                return;

            // The first result becomes the MIPS service, and its Active flag drives the
            // data-completion prompt checkbox.
            this.mipsHl7Service = resultsList[0];
            this.mips_tp_mips_cqm_data_completion_enable_cqmDataCompletionPrompts_cb.Checked = this.mipsHl7Service.Active;

        }
    }
}
