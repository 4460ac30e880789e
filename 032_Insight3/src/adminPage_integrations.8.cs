/*
 * Manages the integrations admin page's per-employee, per-location and office-wide third-party
 * settings. Form fields are read into objects, XML fragments or JSON and persisted through the
 * admin object, and stored values are read back into the fields when a selection changes. Employee
 * and location combo boxes save first, then load: the outgoing selection, tracked in currentEmp,
 * currentEmpEC or currentLocIDM2M, is written out before the new one is shown. Kiosk settings live
 * in kiosk2 and are stored as JSON in INI data. Claims portal buttons are edited in two linked
 * list views, and the selection-change handler writes pending edits back into the rows; the
 * buttons can also be exported to or imported from a plain-text script format.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.allscript;
using normeto.opti.billflash;
using normeto.opti.codesafe;
using normeto.opti.cooldoc;
using normeto.opti.easyappt;
using normeto.opti.eyecarrot;
using normeto.opti.kiosk;
using normeto.opti.medlineplus;
using normeto.opti.utilities;
using normeto.opti.renlato;
using DrugRXHelper;
using Callaren;
using MailBrowserControl;
using Microsoft.Ink;

namespace Insight3
{
    /// <summary>
    /// This class is for Administration Page of the Integrations
    /// </summary>
    public partial class adminPage_integrations : AdminUserControl
    {

        /// <summary>
        /// Builds a CoolDoc from the current form fields without saving anything. Gender is "male"
        /// when cdMale is checked and "female" otherwise, so an unchecked pair still yields
        /// "female". The reference credentials and role are fixed literals, not form input, and
        /// cdID is not read here.
        /// </summary>
        CoolDoc getCoolDoc()
        {
            CoolDoc cd = new CoolDoc();
            cd.aboutMe = new AboutMe();
            cd.aboutMe.firstName = cdFirst.Text;
            cd.aboutMe.lastName = cdLast.Text;
            cd.aboutMe.address = cdAddress.Text;
            cd.aboutMe.city = cdCity.Text;
            cd.aboutMe.state = cdState.Text;
            cd.aboutMe.pincode = cdZip.Text;
            cd.aboutMe.gender = cdMale.Checked ? "male" : "female";
            cd.aboutMe.country = cdCountry.Text;
            cd.email = cdDrEmail.Text;
            cd.password = cdDrPassword.Text;
            cd.@ref = new Ref();
            cd.@ref.usrNm = "crystal";
            cd.@ref.usrpwd = "COOLDOC_REF_PASSWORD";
            cd.role = new Role();
            cd.role.id = "551ad2ffe4b0b59ff0cceccb";
            cd.role.name = "doctor";
            cd.contactInfo = new ContactInfo();
            cd.contactInfo.email = cdContactEmail.Text;
            // Only parentheses, spaces and hyphens are stripped, so "(555) 123-4567" becomes
            // "5551234567" while dots or other separators stay in the result.
            cd.contactInfo.phone = cdPhone.Text.Replace("(", "").Replace(")", "").Replace(" ", "").Replace("-", "");
            return cd;
        }

        /// <summary>
        /// Registers the form's details through CoolDoc.registerDoc and stores the returned record
        /// against currentEmp. It needs a positive currentEmp, which only
        /// employeecb_SelectedIndexChanged sets.
        /// </summary>
        private void button38_Click(object sender, EventArgs e)
        {
            if (currentEmp < 1)
            {
                CustomMessageBox.ShowBox("No Employee Selected", "Please select an employee before attempting to sign up");
                return;
            }
            CoolDoc cd = getCoolDoc();
            try
            {
                // A null result is ignored without a message; any exception thrown by the call is
                // caught below and its message shown.
                CoolDoc cd2 = CoolDoc.registerDoc(cd);
                if (cd2 != null)
                {
                    // The password typed in the form is put back onto the returned record, so the
                    // saved and redisplayed record carries it rather than whatever value the
                    // registration returned.
                    cd2.password = cd.password;
                    admin.saveCoolDoc(currentEmp, cd2);
                    displayCoolDoc(cd2);
                    CustomMessageBox.ShowBox("Registered EyeCare Live", "Registered");
                }
            }
            catch (Exception ee)
            {
                CustomMessageBox.ShowBox("Error", "Error: " + ee.Message);
            }
        }

        /// <summary>
        /// Returns -1 when the selected item is null or not an Employee, which callers treat as "no
        /// employee".
        /// </summary>
        int getEmpid()
        {
            if (employeecb.SelectedItem is Employee)
            {
                return ((Employee)employeecb.SelectedItem).empid;
            }
            return -1;
        }



        /// <summary>
        /// Stores the form under the employee that was selected before a change. Nothing is written
        /// when no employee has been chosen yet (-1) or the group is disabled, so an untouched
        /// disabled form cannot overwrite stored data.
        /// </summary>
        void saveCoolDoc()
        {
            if (currentEmp == -1) return;
            if (grpCD.Enabled)
            {
                CoolDoc cd = getCoolDoc();
                admin.saveCoolDoc(currentEmp, cd);
            }
        }

        /// <summary>
        /// Order matters: the outgoing fields are saved under the old currentEmp before currentEmp
        /// moves to the new selection. Reversed, the old form would be written onto the new
        /// employee. A non-positive id leaves currentEmp and the form as they were.
        /// </summary>
        private void employeecb_SelectedIndexChanged(object sender, EventArgs e)
        {
            saveCoolDoc();
            int empid = getEmpid();
            if (empid < 1) return;
            currentEmp = empid;
            CoolDoc cd = admin.getCoolDoc(empid);
            displayCoolDoc(cd);
        }

        /// <summary>
        /// With no stored record, the fields are cleared, country defaults to "US", male is
        /// checked, and the name, emails, password and phone are prefilled from the selected
        /// Employee. With a record, its values are shown, skipping the aboutMe and contactInfo
        /// parts when they are null. Both paths enable the group and show the register and browser
        /// buttons.
        /// </summary>
        void displayCoolDoc(CoolDoc cd)
        {
            if (cd == null)
            {
                cdID.Text = "";
                cdFirst.Text = "";
                cdLast.Text = "";
                cdAddress.Text = "";
                cdCity.Text = "";
                cdState.Text = "";
                cdZip.Text = "";
                cdCountry.Text = "US";
                cdMale.Checked = true;
                cdDrEmail.Text = "";
                cdDrPassword.Text = "";
                cdPhone.Text = "";
                if (employeecb.SelectedItem is Employee)
                {
                    cdFirst.Text = ((Employee)employeecb.SelectedItem).first;
                    cdLast.Text = ((Employee)employeecb.SelectedItem).last;
                    cdDrEmail.Text = ((Employee)employeecb.SelectedItem).email;
                    cdContactEmail.Text = ((Employee)employeecb.SelectedItem).email;
                    cdDrPassword.Text = ((Employee)employeecb.SelectedItem).password;
                    cdPhone.Text = ((Employee)employeecb.SelectedItem).workph;
                }
            }
            else
            {
                cdID.Text = cd.id;
                if (cd.aboutMe != null)
                {
                    cdFirst.Text = cd.aboutMe.firstName;
                    cdLast.Text = cd.aboutMe.lastName;
                    cdAddress.Text = cd.aboutMe.address;
                    cdCity.Text = cd.aboutMe.city;
                    cdState.Text = cd.aboutMe.state;
                    cdZip.Text = cd.aboutMe.pincode;
                    cdCountry.Text = cd.aboutMe.country;
                    // Both radio buttons are set explicitly, so a stored gender other than "male"
                    // or "female" leaves neither checked.
                    cdMale.Checked = cd.aboutMe.gender == "male";
                    cdFemale.Checked = cd.aboutMe.gender == "female";
                }
                cdDrEmail.Text = cd.email;
                cdDrPassword.Text = cd.password;
                if (cd.contactInfo != null)
                {
                    cdPhone.Text = cd.contactInfo.phone;
                }
            }
            grpCD.Enabled = true;
            button38.Visible = true;
            button39.Visible = true;
        }

        private void tabControl5_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Uses the unsaved form contents, so whatever is typed is passed to CoolDoc.loadBrowser
        /// even if it was never stored.
        /// </summary>
        private void button39_Click(object sender, EventArgs e)
        {
            CoolDoc cd = getCoolDoc();

            CoolDoc.loadBrowser(cd);

        }

        /// <summary>
        /// The Ctrl+Alt+Shift combination on the employee box enables the group and makes the id
        /// field editable, even before any employee is loaded.
        /// </summary>
        private void employeecb_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.Alt && e.Shift)
            {
                grpCD.Enabled = true;
                cdID.ReadOnly = false;
            }
        }

        private void pictureBox13_Click(object sender, EventArgs e)
        {
            // Opens the fixed web address with the shell's default handler; the other picture-box
            // handlers below do the same.
            System.Diagnostics.Process.Start("http://www.eyecarelive.com");
        }

        private void pictureBox17_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.billflash.com");
        }

        private void button40_Click(object sender, EventArgs e)
        {

            // The user name, password and hide flag are stored as one string of XML fragments
            // under tags "a", "b" and "c" in the billflash INI slot. Reading them back needs the
            // same tag letters, as displayM2M does with getStrFromXML for its own slot.
            admin.writeINIData(NORMETOAdmin.INI_FID_Types.billflash, CNIcomponent.makexml(txtbillFlash_User.Text, "a")
                + CNIcomponent.makexml(txtBillFlash_pass.Text, "b")
                + CNIcomponent.makexml(checkHideBlillFlash.Checked, "c"));


        }

        private void button41_Click(object sender, EventArgs e)
        {
            // Logs in with the credentials currently typed, which need not match what was last
            // saved.
            BillFlash.loginBillFlash(txtbillFlash_User.Text, txtBillFlash_pass.Text);
        }

        private void pictureBox17_DoubleClick(object sender, EventArgs e)
        {
        }

        private void groupBox13_Enter(object sender, EventArgs e)
        {

        }

        private void panel3_DoubleClick(object sender, EventArgs e)
        {
            // Reveals every control in groupBox13 other than picture boxes; nothing in this
            // handler hides them again.
            foreach (Control c in groupBox13.Controls)
                if (!(c is PictureBox)) c.Visible = true;
        }

        private void button42_Click(object sender, EventArgs e)
        {
            // Saving first makes sure the stored profile fetched on the next line is the one just
            // typed for currentEmpEC. The new displayEyeCarrot object is not kept in any variable.
            saveEyeCarrot();
            new displayEyeCarrot(admin.get3rdParty(NORMETOAdmin.ThirdParty.eyecarrot, currentEmpEC), null);
        }
        /// <summary>
        /// Follows the same save-then-load order as the other employee box, using currentEmpEC so
        /// the two selections stay independent.
        /// </summary>
        private void eyecarrotEmp_SelectedIndexChanged(object sender, EventArgs e)
        {
            saveEyeCarrot();
            int empid = getEmpidEC();
            if (empid < 1) return;
            currentEmpEC = empid;
            // EmpProfile is parsed from the stored string here and turned back into a string by
            // ToString in saveEyeCarrot, so those two formats must stay in step.
            EmpProfile ep = new EmpProfile(admin.get3rdParty(NORMETOAdmin.ThirdParty.eyecarrot, empid));
            displayEyeCarrot(ep);
        }
        void displayEyeCarrot(EmpProfile ep)
        {
            eyecarrotUser.Text = ep.username;
            eyeCarrotPass.Text = ep.password;
        }

        /// <summary>
        /// Writes only when a positive employee id has been recorded, so nothing is saved before
        /// the first selection.
        /// </summary>
        void saveEyeCarrot()
        {
            if (currentEmpEC > 0)
            {
                string user = eyecarrotUser.Text;
                string pass = eyeCarrotPass.Text;

                admin.save3rdParty(NORMETOAdmin.ThirdParty.eyecarrot, currentEmpEC, new EmpProfile(user, pass).ToString());
            }
        }
        int getEmpidEC()
        {
            if (eyecarrotEmp.SelectedItem is Employee)
            {
                return ((Employee)eyecarrotEmp.SelectedItem).empid;
            }
            return -1;
        }

        private void pictureBox18_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.eyecarrot.com/");
        }

        private void pictureBox19_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.lensferry.com/");
        }

        private void radioEnableLensferry_CheckedChanged(object sender, EventArgs e)
        {
            // initialLoad suppresses the restart notice while the page fills its controls, so it
            // shows only for changes made afterwards.
            if (!initialLoad) CustomMessageBox.ShowBox("Restart GarteLix", "LensFerry will not be enabled until GarteLix is restarted.");
        }

        /// <summary>
        /// Per-location account selection with the same save-then-load order. getLocIDM2M yields 1
        /// when no location is selected, which passes the check below and loads location 1's
        /// account.
        /// </summary>
        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            saveM2M();
            int locid = getLocIDM2M();
            if (locid < 1) return;
            currentLocIDM2M = locid;
            string account = admin.get3rdParty(NORMETOAdmin.ThirdParty.MY2MAN, locid);
            displayM2M(account);
        }

        /// <summary>
        /// The account string holds the user under tag "a" and the password under tag "b", the same
        /// layout saveM2M writes.
        /// </summary>
        void displayM2M(string xml)
        {
            M2Muser.Text = CNIcomponent.getStrFromXML(xml, "a");
            M2MPass.Text = CNIcomponent.getStrFromXML(xml, "b");
        }

        private void button43_Click(object sender, EventArgs e)
        {
            saveM2M();
        }

        void saveM2M()
        {
            if (currentLocIDM2M > 0)
            {
                string user = M2Muser.Text;
                string pass = M2MPass.Text;

                admin.save3rdParty(NORMETOAdmin.ThirdParty.MY2MAN, currentLocIDM2M, CNIcomponent.makexml(user, "a") + CNIcomponent.makexml(pass, "b"));
            }
        }

        int getLocIDM2M()
        {
            if (M2MLoc.SelectedItem is NORMETOLocation)
            {
                return ((NORMETOLocation)M2MLoc.SelectedItem).locid;
            }
            return 1;
        }

        private void button45_Click(object sender, EventArgs e)
        {
            // Refuses to open the preview when there is no kiosk configuration or it has no main
            // buttons, pointing the user to the kiosk editor instead.
            if (kiosk2 == null || kiosk2.mainButtonDictionary == null || kiosk2.mainButtonDictionary.Count == 0)
            {
                MessageBox.Show("Go to Admin->Integrations->Kiosk->Edit Kiosk to configure this office's kiosks");
                return;
            }
            // kiosk2 is saved before the modal screen opens, so the stored settings match what is
            // being previewed.
            saveKiosk_v2();
            KioskAdmin ka = new KioskAdmin(false, admin);
            new KioskScreen_v2(ka, kiosk2,false).ShowDialog();
        }


        /// <summary>
        /// Serializes kiosk2 to JSON for the version-2 kiosk slot; when obj2json returns null
        /// nothing is written and the previous stored value remains.
        /// </summary>
        void saveKiosk_v2()
        {
            string val = Utilities.obj2json(kiosk2);
            if (val != null) admin.writeINIData(NORMETOAdmin.INI_FID_Types.KioskSettings_V2, val);
        }

        /// <summary>
        /// Reads the stored JSON into kioskjson and kiosk2. An empty value or one that fails to
        /// parse leaves kiosk2 null, which button45_Click treats as unconfigured.
        /// </summary>
        void loadKiosk_v2()
        {
            string val = admin.getINIData(NORMETOAdmin.INI_FID_Types.KioskSettings_V2);
            kioskjson = val;
            if (!String.IsNullOrEmpty(val))
            {
                try
                {
                    kiosk2 = Utilities.json2obj<Kiosk_v2>(val);
                }
                catch (Exception) { kiosk2 = null; }
            }
            else kiosk2 = null;
        }

        private void waterMarkTextBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void tabPage11_Click(object sender, EventArgs e)
        {

        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void comboBox3_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            // Ignored during initialLoad. Otherwise saveCLX runs before clxLocID moves, so the
            // outgoing location's settings are kept before the fields are refilled from clxdata
            // for the new location.
            if (!initialLoad)
            {
                saveCLX();
                clxLocID = getCLXLocID();
                CLOrderSettings cl = new CLOrderSettings(clxdata, clxLocID);
                clxAcct.Text = cl.customerid;
                clxName.Text = cl.name;
                clxAddress1.Text = cl.address1;
                clxAddress2.Text = cl.address2;
                clxCity.Text = cl.city;
                clxState.Text = cl.state;
                clxZip.Text = cl.zip;
                clxPhone.Text = cl.phone;
                clxShipTo.Text = cl.ponum;
                clxActive.Checked = cl.active;
                clxPassword.Text = cl.password;
                // Set as a complementary pair from cl.active, so one of the two is checked and the
                // other cleared.
                clxInactive.Checked = !cl.active;
                clxEmail.Text = cl.email;
            }
        }

        private void clxTC_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cleared first so an empty tab control or no selected tab leaves the list empty. The
            // selected tab's text is used as the series name for CLLink.getSeries, and each CLLink
            // is kept in its row's Tag.
            clxLV.Items.Clear();
            if (clxTC.TabCount == 0 || clxTC.SelectedTab == null) return;
            string series = clxTC.SelectedTab.Text;
            CLLink[] links = CLLink.getSeries(clxlink, series);
            for (int i = 0; i < links.Length; i++)
            {
                ListViewItem lvi = new ListViewItem(new string[2] { links[i].series, links[i].bc });
                lvi.Tag = links[i];
                clxLV.Items.Add(lvi);
            }

        }

        private void button52_Click(object sender, EventArgs e)
        {

        }

        private void button11_Click(object sender, EventArgs e)
        {

        }

        private void btnKioskEdit_Click(object sender, EventArgs e)
        {
            // Whatever the editor returns replaces kiosk2 and is saved at once.
            kiosk2 = adminPage_integrations_kioskEdit.editThatKiosk(admin, kiosk2);
            saveKiosk_v2();

        }

        private void btnSaveKioskFile_Click(object sender, EventArgs e)
        {
            SaveFileDialog sf = new SaveFileDialog();
            sf.Title = "Save Kiosk File";
            sf.OverwritePrompt = true;
            sf.SupportMultiDottedExtensions = false;
            // The default name embeds the current time in ddMMyyyyHHmmss order, so repeated saves
            // get distinct names down to the second.
            sf.FileName = "kioskFile_" + NORMETOAdmin.displayDate(DateTime.Now, "ddMMyyyyHHmmss") + ".RALNEDORKiosk";
            sf.Filter = "RALNEDOR Kiosks (*.RALNEDORKiosk)|*.RALNEDORKiosk";
            sf.AddExtension = true;
            if (sf.ShowDialog() == DialogResult.OK)
            {
                string json = Utilities.obj2json(kiosk2);
                // The StreamWriter replaces any existing file; OverwritePrompt has already asked
                // the user before this point.
                using (StreamWriter sw = new StreamWriter(sf.FileName))
                {
                    sw.Write(json);
                }
            }

        }

        private void btnLoadKioskFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog of = new OpenFileDialog();
            of.Title = "Load Kiosk File";
            of.Filter = "RALNEDOR Kiosks (*.RALNEDORKiosk)|*.RALNEDORKiosk";
            of.SupportMultiDottedExtensions = false;
            of.AddExtension = true;
            of.CheckFileExists = true;
            if (of.ShowDialog() == DialogResult.OK)
            {
                // Accepts the file only when it parses and has a main button dictionary; a
                // parsable file without one is ignored with no message, while any read or parse
                // exception shows the corrupted-file error. An accepted file is stored
                // immediately.
                try
                {
                    using (StreamReader sr = new StreamReader(of.FileName))
                    {
                        string txt = sr.ReadToEnd();
                        Kiosk_v2 k = Utilities.json2obj<Kiosk_v2>(txt);
                        if (k != null && k.mainButtonDictionary != null)
                        {
                            kiosk2 = k;
                            saveKiosk_v2();
                            MessageBox.Show("Kiosk File Loaded Successfully!");
                        }
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show("The Kiosk File selected is corrupted.", "Error: Kiosk File Not Loaded", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void button46_Click(object sender, EventArgs e)
        {
            // Adds a placeholder row whose third column is empty; that column later holds the
            // serialized field list. Selecting the row runs the selection handler, which loads it
            // into the editors.
            ListViewItem lvi = new ListViewItem(new string[] { "Button Name", "URL", "" }); ;
            lvClaimsPortal.Items.Add(lvi);
            lvi.Selected = true;
        }

        /// <summary>
        /// Index of the claims portal row currently being edited, or -1 for none. The setter makes
        /// the name and URL editors read-only at -1, so no typing is accepted when there is no row
        /// to write it back to.
        /// </summary>
        int oldclaimsIndex
        {
            get { return oldclaimsIndexPrivate; }
            set
            {
                claimsPortalButtName.ReadOnly = claimsPortalURL.ReadOnly = value == -1;
                oldclaimsIndexPrivate = value;
            }
        }

        /// <summary>
        /// Writes pending edits back into the previously edited row before loading the new
        /// selection. Editor text goes to field row lastclaimfield, the name and URL go to row
        /// oldclaimsIndex, and the whole field list is serialized into that row's third column.
        /// saveClientPortal calls this with null arguments just to run that write-back.
        /// </summary>
        private void lvClaimsPortal_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (oldclaimsIndex != -1)
            {
                if (lastclaimfield != -1)
                {
                    lvClaimsPortalFields.Items[lastclaimfield].SubItems[0].Text = claimsPortalField.Text;
                    lvClaimsPortalFields.Items[lastclaimfield].SubItems[1].Text = claimsPortalValue.Text;
                }
                lvClaimsPortal.Items[oldclaimsIndex].SubItems[0].Text = claimsPortalButtName.Text;
                lvClaimsPortal.Items[oldclaimsIndex].SubItems[1].Text = claimsPortalURL.Text;
                List<string[]> fields = new List<string[]>();
                foreach (ListViewItem lvi in lvClaimsPortalFields.Items)
                {
                    string[] kv = new string[2] { lvi.SubItems[0].Text, lvi.SubItems[1].Text };
                    fields.Add(kv);
                }
                // Fields are stored per row with Utilities.Serialize and read back with
                // Deserialize, while the outer button list is stored as JSON.
                lvClaimsPortal.Items[oldclaimsIndex].SubItems[2].Text = Utilities.Serialize(fields.ToArray());
            }
            // One chained assignment shows or hides the button editors depending on whether any
            // row is selected.
            label123.Visible = label124.Visible = lvClaimsPortalFields.Visible = claimsPortalURL.Visible = claimsPortalButtName.Visible = lvClaimsPortal.SelectedItems.Count > 0;
            if (lvClaimsPortal.SelectedItems.Count > 0)
            {
                ListViewItem lvi = lvClaimsPortal.SelectedItems[0];
                claimsPortalButtName.Text = lvi.SubItems[0].Text;
                claimsPortalURL.Text = lvi.SubItems[1].Text;
                lvClaimsPortalFields.Items.Clear();
                claimsPortalField.Text = "";
                claimsPortalValue.Text = "";
                // Reset before the new fields are loaded, so the next field selection change does
                // not copy stale editor text into the new list.
                lastclaimfield = -1;
                string[][] fields = Utilities.Deserialize<string[][]>(lvi.SubItems[2].Text);
                if (fields != null)
                {
                    foreach (string[] words in fields)
                    {
                        ListViewItem itm = new ListViewItem(words);
                        lvClaimsPortalFields.Items.Add(itm);
                    }
                }
                // Set last, after the fields are loaded, so this row becomes the write-back target
                // on the next change; the setter also unlocks the name and URL editors.
                oldclaimsIndex = lvi.Index;
            }
            else
            {
                // With nothing selected, the field editors are hidden too. oldclaimsIndex keeps
                // its value, so the next change still writes back to the previous row.
                label125.Visible = label138.Visible = claimsPortalValue.Visible = claimsPortalField.Visible = false;
            }
        }

        /// <summary>
        /// Loads the stored JSON of button rows, each a string array of name, URL and serialized
        /// fields. claimsJSON is kept so saveClientPortal can return it unchanged when no row was
        /// edited.
        /// </summary>
        void loadClaimsPortal()
        {
            claimsJSON = admin.getINIData(NORMETOAdmin.INI_FID_Types.ClaimsPortalButtonSettings);
            string[][] lstitems = Utilities.json2obj<string[][]>(claimsJSON);
            if (lstitems != null)
            {
                foreach (string[] words in lstitems)
                {
                    ListViewItem itm = new ListViewItem(words);
                    lvClaimsPortal.Items.Add(itm);
                }
            }
        }

        /// <summary>
        /// Writes pending editor text back first. Only when a row index is recorded does it rebuild
        /// the JSON from every row, write it to the INI slot and return it; otherwise it returns
        /// the JSON loaded earlier without writing.
        /// </summary>
        string saveClientPortal()
        {
            lvClaimsPortal_SelectedIndexChanged(null, null);
            if (oldclaimsIndex == -1) return claimsJSON;
            List<string[]> buttons = new List<string[]>();
            foreach (ListViewItem lvi in lvClaimsPortal.Items)
            {
                string bname = lvi.SubItems[0].Text;
                string url = lvi.SubItems[1].Text;
                string fields = lvi.SubItems[2].Text;
                buttons.Add(new string[] { bname, url, fields });
            }
            string json = Utilities.obj2json(buttons.ToArray());
            admin.writeINIData(NORMETOAdmin.INI_FID_Types.ClaimsPortalButtonSettings, json);
            return json;
        }
        /// <summary>
        /// Index of the field row being edited, or -1; at -1 the setter makes the field and value
        /// editors read-only, as oldclaimsIndex does for the button editors.
        /// </summary>
        int lastclaimfield
        {
            get { return lastclaimfieldPrivate; }
            set
            {
                claimsPortalField.ReadOnly = claimsPortalValue.ReadOnly = value == -1;
                lastclaimfieldPrivate = value;
            }
        }

        private void lvClaimsPortalFields_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Writes the editor text back to the previously selected field row before the editors
            // are refilled from the new selection.
            if (lastclaimfield != -1)
            {
                lvClaimsPortalFields.Items[lastclaimfield].SubItems[0].Text = claimsPortalField.Text;
                lvClaimsPortalFields.Items[lastclaimfield].SubItems[1].Text = claimsPortalValue.Text;
            }
            label125.Visible = label138.Visible = claimsPortalValue.Visible = claimsPortalField.Visible = button44.Visible = lvClaimsPortalFields.SelectedItems.Count > 0;
            if (lvClaimsPortalFields.SelectedItems.Count > 0)
            {
                claimsPortalField.Text = lvClaimsPortalFields.SelectedItems[0].SubItems[0].Text;
                claimsPortalValue.Text = lvClaimsPortalFields.SelectedItems[0].SubItems[1].Text;
                lastclaimfield = lvClaimsPortalFields.SelectedItems[0].Index;
            }
        }

        private void lvClaimsPortal_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyData == Keys.Delete && lvClaimsPortal.SelectedItems.Count > 0)
            {
                // Resetting oldclaimsIndex stops the next selection change from writing editor
                // text into a removed or shifted row index.
                lvClaimsPortal.Items.Remove(lvClaimsPortal.SelectedItems[0]);
                oldclaimsIndex = -1;
            }
        }

        private void lvClaimsPortalFields_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Delete && lvClaimsPortalFields.SelectedItems.Count > 0)
            {
                // Reset for the same reason as in the button list, since removal shifts the
                // indices of the remaining field rows.
                lvClaimsPortalFields.Items.Remove(lvClaimsPortalFields.SelectedItems[0]);
                lastclaimfield = -1;
            }
        }

        private void button47_Click(object sender, EventArgs e)
        {
            // Saving first means the settings read back below include the latest edits. getFields
            // is registered as the callback that receives rows from the opened window.
            saveClientPortal();
            cni.claims.sendClaims.sendInfo2020source si = new cni.claims.sendClaims.sendInfo2020source();
            string othersm = admin.getINIData(NORMETOAdmin.INI_FID_Types.ClaimsPortalButtonSettings);
            string[][] buttons = Utilities.json2obj<string[][]>(othersm);
            si.setButtons(buttons);
            si.setEventHandler(getFields);
            si.Show();

        }

        /// <summary>
        /// sender must be a string array of name, URL and fields; any other type makes the cast
        /// throw.
        /// </summary>
        private void getFields(object sender, EventArgs e)
        {
            lvClaimsPortal.Items.Add(new ListViewItem((string[])sender));
        }

        private void button44_Click(object sender, EventArgs e)
        {
            ListViewItem lvi = new ListViewItem(new string[] { "Field", "Value" });

            lvClaimsPortalFields.Items.Add(lvi);
            lvi.Selected = true;
        }


        private void button48_Click(object sender, EventArgs e)
        {
            HCFA_form3 form = new HCFA_form3(admin);

            // SendClaimPortal is called with null arguments before the form is shown.
            form.SendClaimPortal(null, null);
            form.Show();
        }


        /// <summary>
        /// Exports each button as a block: name line, URL line, one "field,value" line per field,
        /// then a "------" line. For example, a button "Login" with URL u and one field user=x
        /// becomes the lines Login, u, user,x and ------. importClaimsFile reads the same layout.
        /// </summary>
        private void button49_Click(object sender, EventArgs e)
        {
            // Besides returning the JSON, this also stores the settings when a row was edited;
            // otherwise it returns the JSON loaded earlier.
            string json = saveClientPortal();
            string[][] buttons = Utilities.json2obj<string[][]>(json);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; buttons != null && i < buttons.Length; i++)
            {
                sb.Append(buttons[i][0]).AppendLine();
                sb.Append(buttons[i][1]).AppendLine();
                string[][] subs = Utilities.Deserialize<string[][]>(buttons[i][2]);
                if (subs != null)
                    foreach (string[] subitem in subs)
                        sb.Append(subitem[0]).Append(",").Append(subitem[1]).AppendLine();
                sb.AppendLine("------");
            }

            SaveFileDialog sf = new SaveFileDialog();
            sf.DefaultExt = "bak";
            sf.Title = "Save GarteLix Script File";
            sf.Filter = "RALNEDOR Script Files (*.cpmscript)|*.cpmscript";
            if (DialogResult.OK == sf.ShowDialog())
                File.WriteAllText(sf.FileName, sb.ToString());
        }



        private void other2Tp_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// sender doubles as the file name: a string sender is read directly, as button53_Click
        /// does, and anything else opens a file picker. A cancelled picker leaves the name empty
        /// and nothing happens.
        /// </summary>
        private void importClaimsFile(object sender, EventArgs e)
        {
            string filename = "";

            if (sender is string) filename = (string)sender;
            else
            {
                OpenFileDialog sf = new OpenFileDialog();
                sf.DefaultExt = "bak";
                sf.CheckFileExists = true;
                sf.Title = "Save GarteLix Script File";
                sf.Multiselect = false;
                sf.Filter = "RALNEDOR Script Files (*.cpmscript)|*.cpmscript";
                if (sf.ShowDialog() == DialogResult.OK)
                    filename = sf.FileName;
            }
            if (!String.IsNullOrEmpty(filename))
            {
                try
                {
                    string lines = File.ReadAllText(filename);
                    StringBuilder sb = new StringBuilder();
                    // The text is split into blocks on "------", and each block is split on line
                    // breaks with empty lines dropped. The first line becomes the name and the
                    // second the URL.
                    string[] lines2 = lines.Split(new string[] { "------" }, StringSplitOptions.RemoveEmptyEntries);
                    List<string[]> buttons = new List<string[]>();
                    for (int i = 0; i < lines2.Length; i++)
                    {
                        if (String.IsNullOrEmpty(lines2[i])) continue;
                        string[] buttonline = new string[] { "", "", "" };
                        string[] btnlines = lines2[i].Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                        if (btnlines.Length > 0) buttonline[0] = btnlines[0];
                        if (btnlines.Length > 1) buttonline[1] = btnlines[1];
                        List<string[]> subs = new List<string[]>();
                        for (int j = 2; j < btnlines.Length; j++)
                        {
                            // Later lines are split at the first comma only, so "user,a,b" gives
                            // field "user" and value "a,b"; lines with no comma are skipped.
                            int index = btnlines[j].IndexOf(',');
                            if (index == -1) continue;
                            subs.Add(new string[] { btnlines[j].Substring(0, index), btnlines[j].Substring(index + 1) });
                        }
                        buttonline[2] = Utilities.Serialize(subs.ToArray());
                        buttons.Add(buttonline);
                    }
                    // Reset before clearing, so no write-back targets a removed row. The list is
                    // replaced rather than merged, and nothing is stored until saveClientPortal
                    // runs.
                    oldclaimsIndex = -1;
                    lvClaimsPortal.Items.Clear();
                    listView1.Items.Clear();
                    foreach (string[] button in buttons)
                    {
                        ListViewItem lvi = new ListViewItem(button);
                        lvClaimsPortal.Items.Add(lvi);
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show("Bad File Data");
                }
            }
        }

        private void button53_Click(object sender, EventArgs e)
        {
            // Downloads the sample script and imports it by passing its file name as the sender.
            normeto.libs.fileDownload.downloadFiles(new string[] { "sample.cpmscript.txt" }, true, true, false);
            importClaimsFile("sample.cpmscript.txt", null);
        }

        private void pictureBox22_DoubleClick(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.clxsystem.com/");
        }

        private void button52_MouseDown(object sender, MouseEventArgs e)
        {
            // A client id is required before any catalog check.
            if (String.IsNullOrEmpty(clxAcct.Text))
            {
                CustomMessageBox.ShowBox("Client ID is required", "Client ID is a required field for Catalog Downloads");
                return;
            }
            bool? checkonline = null;
            // A right-click or an empty catalog list skips the online check and goes straight to
            // the download prompt. Otherwise checkForCatalogUpdate decides, and a false or null
            // result shows the no-changes message.
            if ((e == null || !e.Button.Equals(MouseButtons.Right)) && clxLV.Items.Count > 0)
                checkonline = CLXOrders.checkForCatalogUpdate(clxAcct.Text);
            else checkonline = true;

            if (checkonline == true)
            {
                // Answer 1 is the first option, "Yes", which starts run with the client id.
                if (CustomMessageBox.ShowBox("Catalog Download?", "Download the latest CLX Catalog? (Check with CLX for updates when new catalogs are available)"
                    , new string[] { "Yes", "No" }, 2) == 1)
                    run(10, clxAcct.Text);
            }
            else CustomMessageBox.ShowBox("No Catalog Changes Available", "Currently on the latest catalog");
        }

        private void button51_Click(object sender, EventArgs e)
        {
            Company comp = admin.getComp();
            string[] addrs = NORMETOAdmin.parseAddr(comp.address.Split('\n'));
            clxName.Text = comp.name;
            clxAddress1.Text = addrs[0];
            clxAddress2.Text = addrs[1];
            clxCity.Text = addrs[2];
            clxState.Text = addrs[3];
            clxZip.Text = addrs[4];
            clxPhone.Text = comp.phone;
        }

        private void cdDrEmail_TextChanged(object sender, EventArgs e)
        {
            // Keeps the contact email equal to the doctor email on every edit, overwriting any
            // separately typed contact address.
            cdContactEmail.Text = cdDrEmail.Text;
        }

        private void button37_Click_1(object sender, EventArgs e)
        {
            Company comp = admin.getComp();
            string[] addrs = NORMETOAdmin.parseAddr(comp.address.Split('\n'));
            // Uses the same company address source as button51_Click. The two street lines are
            // joined with a space and trimmed, so an empty second line leaves no trailing space.
            cdAddress.Text = (addrs[0] + " " + addrs[1]).Trim();
            cdCity.Text = addrs[2];
            cdState.Text = addrs[3];
            cdZip.Text = addrs[4];
        }

        /// <summary>
        /// Method for Displaying a list of CPT codes for particular ICD 10 code.
        /// </summary>
        private void button31_Click(object sender, EventArgs e)
        {
            // A fresh CodeSafe is built from the typed key and office details on each click, so
            // the settings can be tested with a fixed code without being saved; the two buttons
            // below do the same.
            CodeSafe cs = new CodeSafe(csUserKey.Text, csOfficeAddress.Text, csOfficeZip.Text, csOfficeZip4.Text);
            string[][] items = cs.cptsForICD10("H40.001");
            if (items != null && items.Length > 0)
            {
                StringBuilder sb = new StringBuilder();
                foreach (string[] item in items)
                    sb.Append(item[0] + " " + item[1]).AppendLine();
                CustomMessageBox.ShowBox("Possible CPTS", sb.ToString());
            }
        }

        /// <summary>
        /// Method for Displaying a list of documentations for particular CPT code.
        /// </summary>
        private void button32_Click(object sender, EventArgs e)
        {
            CodeSafe cs = new CodeSafe(csUserKey.Text, csOfficeAddress.Text, csOfficeZip.Text, csOfficeZip4.Text);
            string[][] items = cs.getDocsForCPT("92132");
            if (items != null && items.Length > 0)
            {
                StringBuilder sb = new StringBuilder();
                foreach (string[] item in items)
                {
                    for (int i = 0; i < item.Length; i++)
                    {
                        // Columns are joined with " | ", so a row [a, b, c] prints as "a | b | c".
                        if (i != 0) sb.Append(" | ");
                        sb.Append(item[i]);
                    }
                    sb.AppendLine();
                }
                CustomMessageBox.ShowBox("Possible Docs", sb.ToString());
            }
        }

        /// <summary>
        /// Method for Displaying a list of descriptions for particular CPT code.
        /// </summary>
        private void button33_Click(object sender, EventArgs e)
        {
            CodeSafe cs = new CodeSafe(csUserKey.Text, csOfficeAddress.Text, csOfficeZip.Text, csOfficeZip4.Text);
            string cpt = "92132";
            string result = cs.lookupCPTs(cpt);
            // A null or empty lookup result shows nothing.
            if (!String.IsNullOrEmpty(result))
            {
                CustomMessageBox.ShowBox(cpt, result);
            }
        }
    }
}
