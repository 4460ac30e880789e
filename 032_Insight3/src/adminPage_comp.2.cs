/*
 * Runs the company settings page of the admin screen: control handlers keep linked options
 * consistent, enforce the rules for choosing a security level and store per-level permission
 * strings in regEmp, limitedEmp and mastEmp. A per-location ANSI address list is kept as one
 * delimited string in specLocationsANSIString; it is edited through the address text boxes and
 * rebuilt from split lists. save() unchecks the permission radio buttons so their handlers store
 * the current selections, reads every control into a new Company, and writes it through admin only
 * when it differs from init or a new logo file was chosen. Other sections load the other-companies
 * list, the audit log switch, NTP time-sync settings and the database security status, several of
 * them through background tasks that return to the UI thread.
 */
namespace Insight3
{
    using Callaren;
    using normeto.libs;
    using normeto.opti.utilities;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class adminPage_comp : AdminUserControl
    {
        #region UI Events

        /// <summary>
        /// Double-clicking panel3 reveals the useCMS checkbox; nothing in this file hides it again.
        /// </summary>
        private void panel3_DoubleClick(object sender, EventArgs e) { useCMS.Visible = true; }

        /// <summary>
        /// Checking paymentReqCat also checks writeoffReqCat and locks it. Unchecking only unlocks
        /// writeoffReqCat and leaves its checked state as it was.
        /// </summary>
        private void paymentReqCat_CheckedChanged(object sender, EventArgs e)
        {
            if (paymentReqCat.Checked)
            {
                writeoffReqCat.Checked = true;
                writeoffReqCat.Enabled = false;
            }
            else this.writeoffReqCat.Enabled = true;
        }

        /// <summary>
        /// Writes pictureBox1's current image to a path the user picks, suggesting logo.jpg as the
        /// name. Nothing is written if the dialog is cancelled or no image is loaded, and any
        /// exception is shown with its full text.
        /// </summary>
        private void pictureBox1_DoubleClick(object sender, EventArgs e)
        {
            //supposed to save logo

            try
            {
                SaveFileDialog f = new SaveFileDialog();
                f.AddExtension = true;
                f.FileName = "logo.jpg";

                if ((f.ShowDialog()).Equals(DialogResult.OK))
                {
                    if (pictureBox1.Image != null)
                        pictureBox1.Image.Save(f.FileName);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while saving." + ex, "Error.");
            }
        }

        /// <summary>
        /// While multiLocation is checked, this choice is refused and radioButton4 is checked
        /// instead. Otherwise panel1 and panel2 are shown only while radioButton3 is checked.
        /// </summary>
        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            if (this.multiLocation.Checked)
            {
                MessageBox.Show("Multi Location Offices must be security level 1");
                this.radioButton4.Checked = true;
            }
            else
            {
                panel1.Visible = radioButton3.Checked;
                panel2.Visible = radioButton3.Checked;
            }
        }

        /// <summary>
        /// radioButton4 becomes sort = 1 in save(). It is allowed only if getAllEmps returns at
        /// least one employee with master_admin set; if none does, the user is warned and
        /// radioButton3 is checked instead.
        /// </summary>
        private void radioButton4_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButton4.Checked)
            {
                normeto.libs.Employee[] all_emps = admin.getAllEmps();

                // check if any employee is master admin
                for (int i = 0; i < all_emps.Length; i++)
                {
                    if (all_emps[i].master_admin)
                        return;
                }

                // if not, alert user to do so
                MessageBox.Show("At least 1 Employee must be set to Master Admin in order to require user level security.", "Set an employee to master admin first");

                radioButton3.Checked = true;
            }
        }

        /// <summary>
        /// Acts as load and store for regEmp. Checking shows the stored permissions through
        /// displayUser. Unchecking writes the current selection back: the literal
        /// "&lt;B&gt;1&lt;/B&gt;" when checkBox5 is checked, otherwise the makexml output for admin
        /// pages ("x"), reports ("y") and tabs ("z"), joined in that order.
        /// </summary>
        private void radioButton5_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton5.Checked)
                displayUser(regEmp);
            else if (checkBox5.Checked)
                regEmp = "<B>1</B>";
            else
                regEmp = normeto.libs.CNIcomponent.makexml(this.getAdminPages(), "x") +
                    normeto.libs.CNIcomponent.makexml(this.getReports(), "y") +
                    normeto.libs.CNIcomponent.makexml(this.getTabs(), "z");
        }

        /// <summary>
        /// Same load and store as radioButton5, but for limitedEmp. It also shows textBox4 and
        /// label9 only while this level is selected.
        /// </summary>
        private void radioButton6_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton6.Checked)
            {
                displayUser(limitedEmp);
                textBox4.Visible = true;
                label9.Visible = true;
            }
            else
            {
                textBox4.Visible = false;
                label9.Visible = false;
                if (checkBox5.Checked)
                    limitedEmp = "<B>1</B>";
                else
                    limitedEmp = normeto.libs.CNIcomponent.makexml(this.getAdminPages(), "x") +
                        normeto.libs.CNIcomponent.makexml(this.getReports(), "y") +
                        normeto.libs.CNIcomponent.makexml(this.getTabs(), "z");
            }
        }

        /// <summary>
        /// For mastEmp, checking forces checkBox5 on and disables panel2, so no individual
        /// permissions can be picked. On uncheck, mastEmp is always set to "&lt;B&gt;1&lt;/B&gt;",
        /// whatever is selected.
        /// </summary>
        private void radioButton7_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton7.Checked)
            {
                textBox7.Visible = true;
                label9.Visible = true;
                checkBox5.Checked = true;
                panel2.Enabled = false;
            }
            else
            {
                panel2.Enabled = true;
                textBox7.Visible = false;
                label9.Visible = false;
                mastEmp = "<B>1</B>";
            }
        }

        #endregion

        /// <summary>
        /// ANSI Specific Location functions
        /// </summary>
        #region ANSI Specific Location
        private void updateSpecificLocationANSIString(int locIndex)
        {
            // Entries are made only when useIns5010 is checked and locIndex is above 1. Format:
            // entries joined by "|^%^|"; each holds the id and five address fields, each followed
            // by "|+|". For example, id 3 with fields a,b,c,d,e gives "3|+|a|+|b|+|c|+|d|+|e|+|".
            if (this.useIns5010.Checked && locIndex > 1)
            {
                if (this.checkBoxDiffANSI.Checked)
                {
                    // Any existing entry for locIndex is removed before a new one is appended, so
                    // each location id appears at most once.
                    if (!string.IsNullOrEmpty(specLocationsANSIString))
                    {
                        List<int> specLocIDList = null;
                        List<string[]> specLocTextList = null;
                        Company.splitSpecLocANSIString(specLocationsANSIString, ref specLocIDList, ref specLocTextList);
                        if (specLocIDList.Contains(locIndex))
                        {
                            specLocTextList.RemoveAt(specLocIDList.IndexOf(locIndex));
                            specLocIDList.Remove(locIndex);
                            remakeANSIStringFromLists( specLocIDList, specLocTextList );
                        }
                    }

                    // The removal may empty the string, so the "|^%^|" separator is added only
                    // when other entries remain before the new one.
                    if (string.IsNullOrEmpty(specLocationsANSIString))
                        specLocationsANSIString = "";
                    else
                        specLocationsANSIString += "|^%^|";

                    specLocationsANSIString += locIndex.ToString();
                    specLocationsANSIString += "|+|";
                    specLocationsANSIString += this.textBoxSpecProvAdd1.Text;
                    specLocationsANSIString += "|+|";
                    specLocationsANSIString += this.textBoxSpecProvAdd2.Text;
                    specLocationsANSIString += "|+|";
                    specLocationsANSIString += this.textBoxSpecProvAddCity.Text;
                    specLocationsANSIString += "|+|";
                    specLocationsANSIString += this.textBoxSpecProvAddState.Text;
                    specLocationsANSIString += "|+|";
                    specLocationsANSIString += this.textBoxSpecProvAddZip.Text;
                    specLocationsANSIString += "|+|";
                }
                else
                {
                    // With checkBoxDiffANSI unchecked, the location's entry is only removed and
                    // nothing is appended, so the location has no specific address.
                    List<int> specLocIDList = null;
                    List<string[]> specLocTextList = null;

                    Company.splitSpecLocANSIString(specLocationsANSIString, ref specLocIDList, ref specLocTextList);
                    if (specLocIDList.Contains(locIndex))
                    {
                        specLocTextList.RemoveAt(specLocIDList.IndexOf(locIndex));
                        specLocIDList.Remove(locIndex);
                        remakeANSIStringFromLists(specLocIDList, specLocTextList);
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds specLocationsANSIString in the same format that
        /// updateSpecificLocationANSIString writes. ids[t] pairs with texts[t], and each texts
        /// array must hold at least five fields. If either list is empty the result is "".
        /// </summary>
        private void remakeANSIStringFromLists(List<int> ids, List<string[]> texts)
        {
            specLocationsANSIString = "";
            if (ids.Count > 0 && texts.Count > 0)
            {
                specLocationsANSIString = ids[0].ToString() + "|+|";
                for (int t = 0; t < 5; ++t)
                    specLocationsANSIString += texts[0][t] + "|+|";

                for (int t = 1; t < ids.Count; ++t)
                {
                    specLocationsANSIString += "|^%^|" + ids[t].ToString() + "|+|";
                    for (int i = 0; i < 5; ++i)
                        specLocationsANSIString += texts[t][i] + "|+|";
                }
            }
        }

        /// <summary>
        /// Fills the specific-address boxes from the location's entry, if one exists, and sets
        /// checkBoxDiffANSI to match.
        /// </summary>
        private void displayTextFromSpecificLocationANSIString(int locIndex)
        {
            if (this.useIns5010.Checked && locIndex > 1)
            {
                List<int> specLocIDList = null;
                List<string[]> specLocTextList = null;
                Company.splitSpecLocANSIString(specLocationsANSIString, ref specLocIDList, ref specLocTextList);
                int idx = specLocIDList.IndexOf(locIndex);
                if (idx != -1)
                {
                    // Setting Checked to the value it already has raises no CheckedChanged event,
                    // so the handler is called directly in that case. Either way the boxes are
                    // enabled and cleared before the stored fields are written into them.
                    if (this.checkBoxDiffANSI.Checked)
                        this.checkBoxDiffANSI_CheckedChanged(null, null);

                    this.checkBoxDiffANSI.Checked = true;
                        
                    this.textBoxSpecProvAdd1.Text = specLocTextList[idx][0];
                    this.textBoxSpecProvAdd2.Text = specLocTextList[idx][1];
                    this.textBoxSpecProvAddCity.Text = specLocTextList[idx][2];
                    this.textBoxSpecProvAddState.Text = specLocTextList[idx][3];
                    this.textBoxSpecProvAddZip.Text = specLocTextList[idx][4];
                }
                else
                {
                    // With no entry for the location, the same direct call makes the handler reset
                    // the boxes to init.ansiPayTo and disable them.
                    if (!this.checkBoxDiffANSI.Checked)
                        this.checkBoxDiffANSI_CheckedChanged(null, null);

                    this.checkBoxDiffANSI.Checked = false;
                }
            }
        }

        #endregion

        /// <summary>
        /// Rebuilds listView4 from admin.getLocs(true, true), showing locid and name and keeping
        /// the NORMETOLocation in Tag. multiLocation is set when more than one location exists, and
        /// radioButton3_CheckedChanged checks that flag.
        /// </summary>
        private void reloadLocs()
        {
            this.listView4.Items.Clear();
            NORMETOLocation[] locs = admin.getLocs(true, true);
            for (int i = 0; i < locs.Length; i++)
            {
                int size = 2;
                string[] subitems;
                subitems = new string[size];
                subitems[0] = locs[i].locid.ToString();
                subitems[1] = locs[i].name;
                this.listView4.Items.Add(new ListViewItem(subitems) { Tag = locs[i] });
            }
            multiLocation.Checked = listView4.Items.Count > 1;
        }

        #region Commands
        /// <summary>
        /// Starts com with args and no window, waits for it to exit, then returns everything it
        /// wrote to standard output.
        /// </summary>
        public virtual string runCommand(string com, string args)
        {
            ProcessStartInfo startinfo = new ProcessStartInfo(com, args);
            startinfo.RedirectStandardOutput = true;
            startinfo.UseShellExecute = false;
            startinfo.CreateNoWindow = true;
            Process p = Process.Start(startinfo);
            p.WaitForExit();
            return p.StandardOutput.ReadToEnd();
        }
        #endregion

        /// <summary>
        /// Unchecking the three permission radio buttons fires the handler of whichever one is
        /// checked. That handler stores the on-screen selection into regEmp, limitedEmp or mastEmp
        /// before they are passed to Company.
        /// </summary>
        public override bool save()
        {

            this.radioButton5.Checked = false;
            this.radioButton6.Checked = false;
            this.radioButton7.Checked = false;
            // filename is set only by button9_Click. If reading the file throws, the exception is
            // swallowed and logo keeps its previous bytes.
            if (this.filename != null)
            {
                try
                {
                    this.logo = normeto.libs.File.getBytesFromFile(this.filename, true);
                }
                catch (Exception)
                {
                }
            }
            //save company
            string email = textBox5.Text;
            if (this.radioButton2.Checked)
            {
                email = "*" + email;
            }
            int sort = 0;
            if (this.radioButton4.Checked)
            {
                sort = 1;
            }
            // 0 means recall alerts are off. Otherwise the value is the combo index plus one, so
            // the first item gives 1.
            int recallalerts = 0;
            if (checkBox4.Checked)
            {
                recallalerts = comboBox1.SelectedIndex + 1;
            }

            bool newRslip = checkBox8.Checked;

            // When lv4_changed is set, the location list handler is run with null arguments before
            // any fields are read for Company.
            if (this.lv4_changed)
            {
                this.listView4_SelectedIndexChanged(null, null);
            }

            // Arguments are positional and must follow the Company constructor's parameter order
            // exactly. salesTax is parsed by getNumberValue and cast to int, and overDisc is
            // converted with decimal.ToInt32.
            Company comp = new Company(this.txtCompanyName.Text, this.txtAddress.Text, this.txtPhone.Text,
                this.textBox4.Text, email, this.txtMedGroup.Text, this.textBox7.Text, decimal.ToInt32(this.overDisc.Value),
                (int)NORMETOAdmin.getNumberValue(this.salesTax.Text), this.regEmp, this.limitedEmp, this.mastEmp, recallalerts, sort, newRslip, checkPayPlan.Checked,
                checkBox10.Checked, NORMETOAdmin.convertDTtoSQL(this.dateTimePicker1.Value),
                decimal.ToInt32(numericUpDown3.Value), this.txtTitleInfo.Text, this.txtBarInfo.Text,
                this.chkPromptInventory.Checked, !this.chkDeleteLocal.Checked, this.chkSetMedRecDocToZero.Checked, chkSetNewRSlip.Checked,
                this.deleteRslip.Checked, this.ignoreLastExam.Checked, this.batchSeconday.Checked, decimal.ToInt32(this.logOutTime.Value),
                this.setSigToToday.Checked, this.transferInvoice.Checked, this.transferLinked.Checked, this.useNewDrugRX.Checked,
                decimal.ToInt32(this.labelsLeft.Value), decimal.ToInt32(this.labelsTop.Value), this.hideUPC.Checked, this.noEmpidOnInvoice.Checked, this.multiLocation.Checked,
                this.useIns5010.Checked, this.useExternalEditor.Checked
                , this.getPastDueMulti()
                , Company.getSelectedEHIVender(this.comboBoxReceiverName), this.paymentReqCat.Checked, this.writeoffReqCat.Checked
                , normeto.opti.utilities.SelectableItem.getCode(this.comboBoxANSIcurrency), this.textBoxSiteID.Text, this.comboBoxReceiverName.Text, this.textBoxReceiverID.Text
                , this.hideClaimWarn.Checked, getdefaultRFP(), this.useCMS.Checked, this.staxxml, this.taxidxml, this.printNJ.Checked, this.chkAddCorNoteOnPrintRx.Checked, this.useTemplateVersions.Checked, this.alwaysDisplayRecall.Checked, this.neverDisplayRecall.Checked, this.allSignedIn.Checked,  this.reqNewMedRec.Checked, this.useZirMed.Checked, this.textBoxZirMedUser.Text, this.textBoxZirMedPass.Text, this.rec_scroll_f9.Checked,
                this.promptEditCMS1500.Checked,
                this.checkBoxAuto.Checked,
                useApex.Checked, apexUser.Text, apexPass.Text
                , this.useNewArra.Checked
                , this.promptPQRS.Checked
                , this.emergencyAccess.Checked
                , this.npiTextBox.Text,
                this.placeOfServicexml,
                this.use0212.Checked
                , this.timeClockCB.Checked
                , this.enableUpdateLinkedCB.Checked
                , this.useICD10.Checked
                , this.promptUploadMR.Checked
                , this.hideMedRecIncomplete.Checked
                , this.defaultMedRecsComplete.Checked
                , this.removeRoomAssignment.Checked,
                                (bool)this.ralnedorMsgAllowSendEmpCB.Checked,
                                (bool)this.ralnedorMsgAllowSendCompCB.Checked,
                                    renWriteOff.Checked,
                                    this.groupnpixml,
                                    this.chkSSNonOnlinePatForm.Checked,
                                    this.chkTurnOffMessaging.Checked,
                                    this.promptAlerts.Checked,
                                    this.noSTaxOnCopay.Checked,
                                    this.staxOnCMS.Checked,
                                    this.chkExpandMedRecField.Checked,
                                    this.chkPromptClosing.Checked,
                                    this.checkTurnOff.Checked,
                                    this.promptNoDiag.Checked,
                                    this.box32,
                                    this.box33,
                                    this.promptNoCPT.Checked,
                                    this.chkBillFrame.Checked,
                                    this.billgroupnpixml,
                                    this.chkTurnOffSignIn.Checked,
                                    this.chkNoPromptSignOut.Checked,
                                    this.stax2xml);

                                comp.disableCreditTransferPrompt = this.chkBox_DisableCreditTransferPrompt.Checked 
                                    ;
                                    // stax2XML is set to the value Company.setLocVal returns for
                                    // stax2xml with key 1 and the numeric value of salesTax2.
                                    comp.stax2XML = Company.setLocVal(this.stax2xml, 1, normeto.libs.NORMETOAdmin.getNumberValue(this.salesTax2.Text).ToString());
                                    comp.hLinkEnabled = this.checkhLink.Checked;
                comp.ohipEnabled = this.checkOHIP.Checked;
                comp.mhsalEnabled = this.checkMhsal.Checked;
                comp.trackMU = this.chkMU.Checked;
                comp.ansiprefix = this.textBoxAnsiPrefix.Text;
                // The pay-to address comes from the general provider address boxes.
                // Location-specific addresses go in locSpecAnsi as the delimited string built
                // above.
                comp.ansiLocPrefix = this.locansiprefix;
                comp.ansiPayTo = new InsAddress();
                comp.ansiPayTo.Street1 = this.textBoxProvAdd1.Text;
                comp.ansiPayTo.Street2 = this.textBoxProvAdd2.Text;
                comp.ansiPayTo.City = this.textBoxProvAddCity.Text;
                comp.ansiPayTo.State = this.textBoxProvAddSt.Text;
                comp.ansiPayTo.Zip = this.textBoxProvAddZip.Text;
                comp.locSpecAnsi = this.specLocationsANSIString;

                // MUfrom and MUto are assigned only when chkMUdates is checked; otherwise they
                // keep whatever Company starts with.
                if (chkMUdates.Checked)
                {
                    comp.MUfrom = this.dtpMUfrom.Value;
                    comp.MUto = this.dtpMUto.Value;
                }

                comp.useTriz = this.useTriz.Checked;
                comp.trizUser = this.trizUsername.Text;
                comp.trizPassword = this.trizPassword.Text;
                comp.trizFTPPassword = this.trizFTPPassword.Text;
                comp.useTrizGroupNPI = this.trizGroupNPI.Checked;
                comp.trizGroupNPI = this.trizGNPI.Text;

                comp.hl7FacilityTypeCode = normeto.opti.utilities.SelectableItem.getCode(hl7FacilityTypeCmbBx);
                comp.countryCode = normeto.opti.utilities.SelectableItem.getCode(countryCmbBx);
                comp.mailMsgRefreshRate = (int)this.mailMsgRefreshNUD.Value;
                comp.imMsgRefreshRate = (int)this.imMsgRefreshNUD.Value;
                comp.promptAlerts = promptAlerts.Checked;

                // Nothing is written, and true is returned, unless comp differs from init by
                // Equals or a logo file was picked this session. A change in days_edit_recs is
                // logged separately before the update.
                if(!this.init.Equals(comp) || this.filename != null)
                {
                    if (this.initialnumdays != comp.days_edit_recs)
                        admin.addUserLog((int)normeto.libs.NORMETOAdmin.windowDescription.ADMIN,
                            (int)normeto.libs.NORMETOAdmin.userLogIds.Tables,
                            "Edit Rec Days " + comp.days_edit_recs.ToString(),
                            (short)3, 0);

                    // The result of updateComp decides both the status text in label6 and the
                    // return value; a failure also raises a message box.
                    if (admin.updateComp(comp))
                    {
                        label6.Text = "Updated Company Information";
                        return true;
                    }
                    else
                    {
                        label6.Text = "Unable to Update Company";
                        normeto.opti.utilities.Logger.MessageBoxShow("Unable to Update Company");
                        return false;
                    }
                }
                else
                    return true;
        }

        /// <summary>
        /// Sets every item in listView2 and listView3, plus the listed checkboxes, to toggle.
        /// </summary>
        private void setAll(bool toggle)
        {
            for (int i = 0; i < listView2.Items.Count; i++)
                listView2.Items[i].Checked = toggle;
            for (int i = 0; i < listView3.Items.Count; i++)
                listView3.Items[i].Checked = toggle;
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

        /// <summary>
        /// A nonzero rtid checks useDefaultRFP; 0 never unchecks it. The first comboBox2 item whose
        /// rfid matches is selected; with no match, the selection stays as it was.
        /// </summary>
        private void setRFP(int rtid)
        {
            if (rtid != 0)
                useDefaultRFP.Checked = true;
            for (int i = 0; i < comboBox2.Items.Count; i++)
            {
                if (rtid == ((RecForProc)comboBox2.Items[i]).rfid)
                {
                    comboBox2.SelectedIndex = i;
                    return;
                }
            }
        }

        /// <summary>
        /// When the typed text equals the first letter of the current culture's abbreviated month
        /// followed by 1000 plus twice the day, button6 and button7 are enabled and locations
        /// reload. For example, day 15 of a month abbreviated "Mar" gives "M1030".
        /// </summary>
        private void textBox10_TextChanged(object sender, EventArgs e)
        {
            string month = DateTime.Today.ToString("MMM");
            int day = DateTime.Today.Day;
            if (textBox10.Text.Equals(month.Substring(0, 1) + (1000 + day * 2)))
            {
                button6.Enabled = true;
                button7.Enabled = true;
                reloadLocs();
            }
        }

        /// <summary>
        /// The sender's parent must be an admin_pu popup, and its name is read before Close.
        /// edit_locid must already hold the id of the location being edited, and the list reloads
        /// afterwards.
        /// </summary>
        private void updateLocation(object sender, EventArgs e)
        {
            admin_pu popup = (admin_pu)((Control)sender).Parent;
            string name = popup.textBox1.Text;
            popup.Close();
            admin.updateLocation(new NORMETOLocation(edit_locid, name));
            reloadLocs();
        }

        /// <summary>
        /// Apex and ZirMed exclude each other: turning one on disables the other's checkbox, and
        /// this handler shows only the Apex settings.
        /// </summary>
        private void useApex_CheckedChanged(object sender, EventArgs e)
        {
            apexSettings.Visible = useApex.Checked;
            useZirMed.Enabled = !useApex.Checked;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            new normeto.opti.apex.AssignInsuranceAndEmps(admin, apexUser.Text, apexPass.Text);
        }

        /// <summary>
        /// Mirror of useApex_CheckedChanged: shows the ZirMed settings and locks the Apex option
        /// while ZirMed is used.
        /// </summary>
        private void useZirMed_CheckedChanged_1(object sender, EventArgs e)
        {
            zirmedSettings.Visible = useZirMed.Checked;
            useApex.Enabled = !useZirMed.Checked;
        }

        /// <summary>
        /// Every ANSI-related group, box and label shown here follows useIns5010.
        /// </summary>
        private void useIns5010_CheckedChanged(object sender, EventArgs e)
        {
            groupBox4.Visible = useIns5010.Checked;
            groupBox7.Visible = useIns5010.Checked;
            textBoxAnsiPrefix.Visible = useIns5010.Checked;
            label35.Visible = useIns5010.Checked;
            groupBox5.Visible = useIns5010.Checked;
            checkBoxDiffANSI.Visible = useIns5010.Checked;
        }

        /// <summary>
        /// Checked: the specific-address boxes are enabled and cleared for new input. Unchecked:
        /// they are disabled and show init.ansiPayTo, the pay-to address loaded with the page, not
        /// the current provider address boxes.
        /// </summary>
        private void checkBoxDiffANSI_CheckedChanged(object sender, EventArgs e)
        {
            textBoxSpecProvAdd1.Enabled = checkBoxDiffANSI.Checked;
            textBoxSpecProvAdd2.Enabled = checkBoxDiffANSI.Checked;
            textBoxSpecProvAddCity.Enabled = checkBoxDiffANSI.Checked;
            textBoxSpecProvAddState.Enabled = checkBoxDiffANSI.Checked;
            textBoxSpecProvAddZip.Enabled = checkBoxDiffANSI.Checked;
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

        /// <summary>
        /// Hiding incomplete medical records forces defaultMedRecsComplete off and locks it;
        /// unhiding only unlocks it.
        /// </summary>
        private void hideMedRecIncomplete_CheckedChanged(object sender, EventArgs e)
        {
            defaultMedRecsComplete.Enabled = !hideMedRecIncomplete.Checked;
            if (hideMedRecIncomplete.Checked)
                defaultMedRecsComplete.Checked = false;
        }

        /// <summary>
        /// A null argument means no update has just run, so the status is worked out by comparing
        /// the connection password with RALNEDORPassword. The update button is shown and enabled only
        /// when not secure.
        /// </summary>
        private void setSecurityStatus(bool? success)
        {
            bool secure;
            if (!success.HasValue)
                secure = NORMETOAdmin.userConWrap.password.Equals(NORMETOAdmin.RALNEDORPassword);
            else
                secure = success.Value;

            if (secure)
            {
                securityStatusLbl.Text = "Secure";
                securityStatusLbl.ForeColor = Color.DarkGreen;
            }
            else
            {
                securityStatusLbl.Text = "Not Secure";
                securityStatusLbl.ForeColor = Color.Red;
            }
            // The chained assignment sets Enabled and then Visible to the same value.
            updateSecurityButton.Visible = updateSecurityButton.Enabled = !secure;
        }

        /// <summary>
        /// The update runs only after the user answers Yes, and its boolean result is passed on so
        /// the status is not recomputed from the passwords.
        /// </summary>
        private void updateSecurityButton_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Would you like to update the security for RALNEDOR?" + Environment.NewLine + "Please make sure all clients are running the most up-to-date version of RALNEDOR.", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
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

        /// <summary>
        /// The notice appears only while initialLoad is true and the box is being checked;
        /// unchecking shows nothing.
        /// </summary>
        private void chkSSNonOnlinePatForm_CheckedChanged(object sender, EventArgs e)
        {
            if (!initialLoad)
                return;
            if (chkSSNonOnlinePatForm.Checked)
                CustomMessageBox.ShowBox("SSN will be removd for all future patients sent to web", "This setting will not take effect until restart of Solbenex.\r\n\r\nThis will not remove SSN from your current Online Forms.  It will still allow patients to input SSN, but will not pre-load this information when an exisiting Patient is sent to the website.");
        }

        /// <summary>
        /// The messaging group is enabled only while chkTurnOffMessaging is unchecked.
        /// </summary>
        private void checkBox13_CheckedChanged(object sender, EventArgs e)
        {
            ralnedorMessagingGB.Enabled = !chkTurnOffMessaging.Checked;
        }

        private void trizGroupNPI_CheckedChanged(object sender, EventArgs e)
        {
            trizGNPI.Visible = trizGroupNPI.Checked;
        }

        private void checkPayPlan_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Always and never displaying recalls exclude each other. Checking one unchecks and locks
        /// the other, and unchecking it unlocks the other again.
        /// </summary>
        private void alwaysDisplayRecall_CheckedChanged(object sender, EventArgs e)
        {
            if (alwaysDisplayRecall.Checked)
            {
                neverDisplayRecall.Checked = false;
                neverDisplayRecall.Enabled = false;
            }
            else neverDisplayRecall.Enabled = true;
        }

        private void tabPage15_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The chosen file is shown and uploaded at once for last_loc_index. Keeping filename also
        /// makes save() reread the bytes and write the company even if nothing else changed.
        /// </summary>
        private void button9_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                filename = openFileDialog1.FileName;
                pictureBox1.Image = Image.FromFile(filename);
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

        #region CAD

        /// <summary>
        /// Works out the CAD type from the sender checkbox's Name and passes it at once to
        /// admin.CreateCadType with the new checked state; an unrecognised name passes
        /// CadType.None. This is separate from save(), which stores the same flags on Company.
        /// </summary>
        private void checkCAD_CheckedChanged(object sender, EventArgs e)
        {
            NORMETOAdmin.CadType cadType = NORMETOAdmin.CadType.None;
            CheckBox cb = (CheckBox)sender;
            if (cb.Name == "checkhLink")
                cadType = NORMETOAdmin.CadType.hLink;
            else if (cb.Name == "checkOHIP")
                cadType = NORMETOAdmin.CadType.OHIP;
            else if (cb.Name == "checkMhsal")
                cadType = NORMETOAdmin.CadType.MHSAL;

            admin.CreateCadType(cadType, cb.Checked);
        }

        /// <summary>
        /// Configures ocUserListCtrl with Name, Address and Phone columns. It wires OtherCompany's
        /// static insertUpdate, delete and check handlers and an edit dialog, then loads the data.
        /// </summary>
        void otherCompaniesTpSetup()
        {
            List<ColumnHeader> ColumnsList = new List<ColumnHeader>();
            ColumnHeader column = new ColumnHeader();
            column.Name = "name";
            column.Text = "Name";
            ColumnsList.Add(column);
            column = new ColumnHeader();
            column.Name = "address";
            column.Text = "Address";
            ColumnsList.Add(column);
            column = new ColumnHeader();
            column.Name = "phone";
            column.Text = "Phone";
            ColumnsList.Add(column);

            UserListCtrl.Settings settings = new UserListCtrl.Settings(ColumnsList, true);
            settings.insertUpdate = new normeto.libs.UserListCtrl.InsertUpdate(normeto.libs.OtherCompany.insertUpdate);
            settings.delete = new normeto.libs.UserListCtrl.Delete(normeto.libs.OtherCompany.delete);
            settings.check = new normeto.libs.UserListCtrl.Check(normeto.libs.OtherCompany.check);

            OtherCompany.SubUserListItemEdit uie = new OtherCompany.SubUserListItemEdit(settings);
            uie.showDialogEditForm2 = new normeto.libs.UserListItemEdit.ShowDialogEditForm2(Callaren.AbeoLibsExtend.OtherCompany.SubUserListItemEdit.showDialogEditForm);
            ocUserListCtrl.setup(uie);

            otherCompaniesReloadData();
        }

        /// <summary>
        /// After an edit, the control's item list is cast back to OtherCompany and stored in the
        /// container before the data is reloaded.
        /// </summary>
        void ocUserListCtrl_Edited(object sender, EventArgs e)
        {
            otherCompaniesListCont.list = ValneVo.CastListToDerived<IUserListItem, OtherCompany>((IEnumerable<IUserListItem>)ocUserListCtrl.ItemList);
            otherCompaniesReloadData();
        }


        /// <summary>
        /// The container is created on first use. Each reload selects only companies changed since
        /// LastRefreshDateTime, merges them via refreshFromUtdList, then gives the merged list to
        /// the control. The timestamp passed to the merge is taken before the query runs.
        /// </summary>
        void otherCompaniesReloadData()
        {
            if (otherCompaniesListCont == null)
                otherCompaniesListCont = new OtherCompany.ListContainer();
            DateTime refreshDate = NORMETOClock.getNow();
            OtherCompany.ListContainer otherCoList = new OtherCompany.ListContainer();
            otherCoList.select(null, otherCompaniesListCont.LastRefreshDateTime, true);
            NORMETOObjectRefresh<OtherCompany> refresh = new NORMETOObjectRefresh<OtherCompany>(otherCoList.list, false);
            otherCompaniesListCont.refreshFromUtdList(refresh, refreshDate);
            ocUserListCtrl.loadItemList(ValneVo.CastListToBase<OtherCompany, IUserListItem>((IEnumerable<OtherCompany>)otherCompaniesListCont.list));
        }

        #endregion

        #region AuditLog Status

        /// <summary>
        /// The audit log group is enabled for everyone unless a current employee with empid above 0
        /// exists, in which case it is enabled only for a master admin. The UI is updated
        /// synchronously on the UI thread, and a null auditLogStatus leaves the checkbox as it was.
        /// </summary>
        public void loadAuditLogStatus(AuditLog_Status.Task.TaskData procWrap)
        {
            bool enable = true;
            if (admin.currentEmp != null && admin.currentEmp.empid > 0)
                enable = admin.currentEmp.master_admin;
            UIHelper.UIThreadInvokeSync(this, delegate()
            {
                this.auditLogGB.Enabled = enable;
                if (procWrap.auditLogStatus != null)
                    this.auditLogDisabledCB.Checked = procWrap.auditLogStatus.disabled;
            });
        }

        /// <summary>
        /// Wraps the checkbox state in an AuditLog_Status and runs a set task of type
        /// ChangesToTable for it.
        /// </summary>
        private void auditLogSaveBtn_Click(object sender, EventArgs e)
        {
            AuditLog_Status status = new AuditLog_Status(this.auditLogDisabledCB.Checked);
            AuditLog_Status.Task task = new AuditLog_Status.Task();
            AuditLog_Status.Task.TaskData data = new AuditLog_Status.Task.TaskData(AuditLog_Status.Task.set, null, true, true, true, AuditLog_Status.Task.TaskType.ChangesToTable, status, null);
            task.runTask(data);
        }
        #endregion

        #region Time Sync

        /// <summary>
        /// Defaults for version, server list and port list are loaded first. The saved settings
        /// from getSettings then overwrite the selections, and a value not in a list still shows as
        /// text.
        /// </summary>
        private void loadTimeSyncSettings()
        {
            this.timeSyncEnabledCB.Checked = true;
            this.timeSyncVersionCmbBx.Items.AddRange(new string[] { "NTPv3", "NTPv4" });
            this.timeSyncVersionCmbBx.SelectedIndex = 1;
            
            this.timeSyncServerCmbBx.Items.AddRange(ValneVo.ToArray<string>(NORMETOClockNTP.GetDefaultNTPServerList()));
            this.timeSyncServerCmbBx.SelectedIndex = 0;

            this.timeSyncPortCmbBx.Items.AddRange(ValneVo.ToArray<object>(ValneVo.convertListToListOfObject<int>(NORMETOClockNTP.GetDefaultNTPPortList())));            
            this.timeSyncPortCmbBx.SelectedIndex = 0;

            this.clockSettings = NORMETOClockNTP.getSettings(true);
            this.timeSyncEnabledCB.Checked = clockSettings.enabled;
            this.timeSyncVersionCmbBx.SelectedItem = (object)clockSettings.versionNumber;
            this.timeSyncServerCmbBx.Text = clockSettings.server;
            this.timeSyncPortCmbBx.Text = clockSettings.port.ToString();
            // The interval is stored in seconds and shown in hours, e.g. 7200 seconds displays as
            // 2.
            this.timeSyncUpdateIntervalNUD.Value = clockSettings.updateIntervalInSeconds / 60 / 60;

            // The NTP query runs asynchronously, and refreshTimeLabels is passed to it as the
            // callback for the result.
            NORMETOClockNTP clock = NORMETOClockNTP.getClock(clockSettings);
            clock.getNTPDateTimeAsync(this.refreshTimeLabels);
        }

        /// <summary>
        /// Shows NTP, Windows and application time in one format. NTP time comes from the sender
        /// when it is an NTPSyncTime; otherwise a direct query is made, with "None" when it returns
        /// no value.
        /// </summary>
        public void refreshTimeLabels(object sender, EventArgs e)
        {
            string dateFormat = "MM/dd/yyyy h:mm:ss tt";

            string timeSyncNtpStr = null;
            string timeSyncWindowsTimeStr = DateTime.Now.ToString(dateFormat);
            string timeSyncCurrentAppTimeStatusStr = NORMETOClock.getNow().ToString(dateFormat);

            if (sender != null && sender is NORMETOClockNTP.NTPSyncTime)
            {
                NORMETOClockNTP.NTPSyncTime syncTime = (NORMETOClockNTP.NTPSyncTime)sender;
                timeSyncNtpStr = syncTime.getNow().ToString(dateFormat);
            }
            else
            {
                DateTime? ntpTime = NORMETOClockNTP.getNTPDateTime();
                if (ntpTime.HasValue)
                    timeSyncNtpStr = ntpTime.Value.ToString(dateFormat);
                else
                    timeSyncNtpStr = "None";
            }

            // The labels are updated through UIThreadInvoke because this method may run as a
            // callback from the asynchronous NTP request.
            if (!string.IsNullOrEmpty(timeSyncNtpStr))
            {
                UIHelper.UIThreadInvoke(this, delegate()
                {
                    this.timeSyncNTPTime.Text =  timeSyncNtpStr;
                    this.timeSyncWindowsTime.Text = timeSyncWindowsTimeStr;
                    this.timeSyncCurrentAppTimeStatusLbl.Text = timeSyncCurrentAppTimeStatusStr;
                });
            }

        }

        #endregion TimeSync
    }
}
