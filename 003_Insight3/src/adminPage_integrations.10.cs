/*
 * Edits per-location and per-employee settings for several third-party integrations on the admin
 * integrations page: CodeSafe, CoolDoc, eyecarrot, M2M, SimplyRFID, BillFlash, the kiosk, the CLX
 * order settings and the claims portal buttons. Most sections follow one pattern: when a combo box
 * changes, the handler first saves the record that is still on screen, then updates a field such
 * as currentEmp, currentEmpEC, currentLocIDM2M or clxLocID, then loads the new record into the
 * controls. Settings are stored as small XML fragments whose values sit under single-letter keys
 * built with makexml, or as JSON written through admin.writeINIData and saveThirdPartyEmployee.
 * The initialLoad flag stops some handlers from saving or warning while the form is first being
 * filled.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using normeto.opti.utilities;
using normeto.libs;
using normeto.opti.codesafe;
using normeto.opti.cooldoc;
using normeto.opti.billflash;
using normeto.opti.eyecarrot;
using normeto.opti.allscript;
using normeto.opti.renlato;
using Google.Authenticator;
using normeto.opti.medlineplus;
using normeto.opti.kiosk;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Insight3
{
    public partial class adminPage_integrations : Callaren.AdminUserControl
    {
        #region CodeSafe
        /// <summary>
        /// Fills the CodeSafe controls for the current location. Each entry of csControls is read
        /// from csxml under a key made of a letter for its index and the location id, so entry 2 at
        /// location 3 is read from "c3". Radio buttons get a bool, and every other control gets
        /// text, with a missing value shown as an empty string.
        /// </summary>
        void loadCodeSafeVars()
        {
            
            // cslocid keeps the location whose values are now on screen.
            cslocid = getCSLocationID();

            // The user key is "ralnedor", the id from getRALNEDORUpdates, a hyphen and the location, so id
            // 42 at location 1 gives "ralnedor42-1".
            csUserKey.Text = "ralnedor" + admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid.ToString() + "-" + getCSLocationID().ToString();
            // The order of csControls sets the letter each control is stored under, so reordering
            // the array moves values to other keys.
            for (int p = 0; p < csControls.Length; p++)
            {
                if (csControls[p] is RadioButton)
                    ((RadioButton)csControls[p]).Checked = normeto.libs.CNIcomponent.getBoolFromXML(csxml, ((char)('a' + p)).ToString() + getCSLocationID().ToString());
                else
                    csControls[p].Text = normeto.libs.CNIcomponent.getStrFromXML(csxml, ((char)('a' + p)).ToString() + getCSLocationID().ToString()) ?? "";
            }
            
        }
        /// <summary>
        /// Returns 1 when the office has a single location or no location is selected, so
        /// single-location data always lives under location 1.
        /// </summary>
        int getCSLocationID(){
            if (!admin.multiLocation || comboBox2.SelectedIndex == -1) { return 1; }
            else
                return ((normeto.libs.NORMETOLocation)comboBox2.SelectedItem).locid;
        }


        /// <summary>
        /// Copies the contact name and email into the doctor fields, for when the contact person is
        /// also the doctor.
        /// </summary>
        private void button29_Click(object sender, EventArgs e)
        {
            csDrFirstName.Text = csFirstName.Text;
            csDrLastName.Text = csLastName.Text;
            csDrEmail.Text = csEmail.Text;
        }
        /// <summary>
        /// Sends the CodeSafe profile. The first button of the dialog returns 1, so any answer but
        /// "Yes, Update" leaves without contacting the service.
        /// </summary>
        private void button27_Click(object sender, EventArgs e)
        {
            if (CustomMessageBox.ShowBox("Update Profile?", "Updating a profile will inactivate your account.  You will need to contact GarteLix support to reactive your account.", new string[] { "Yes, Update", "No" }, 2) != 1)
                return;

            CodeSafe cs = new CodeSafe();
            try
            {
                // The NPI check is inside the try, so the return still skips the deactivateUser
                // call that follows the catch.
                if (String.IsNullOrEmpty(csNPI.Text))
                {
                    CustomMessageBox.ShowBox("NPI is required", "NPI is a required field");
                    return;
                }

                // Sends every profile field from the form, with a fixed value in the password
                // position.
                string res = cs.updateProfile(csUserKey.Text, csFirstName.Text, csLastName.Text, csEmail.Text, csDrFirstName.Text, csDrLastName.Text, csDrEmail.Text, csDrDegree.Text, csDrSpecialty.Text, csOfficeName.Text, csOfficeAddress.Text, csOfficeCity.Text, csOfficeState.Text, csOfficeZip.Text, csOfficeZip4.Text, csOfficePhone.Text, csOfficeFax.Text, csUsername.Text, "PASSWORD_PLACEHOLDER", csNPI.Text);
                // A non-empty result is the registry name, shown in csRegistryName. An empty
                // result shows no message.
                if (!String.IsNullOrEmpty(res))
                {
                    csRegistryName.Text = res;
                    cs.deactivateUser();

                    CustomMessageBox.ShowBox("Account Updated/Created", "Your account was successfully created.  For your account to be activated you must contact GarteLix Support to discuss payment (555) 010-0100 ext 2.");
                }
                else
                    cs.deactivateUser();
            }catch(Exception ex)
            {
                // Any exception from the call, including one from missing profile data, is
                // reported with its message and is not rethrown.
                CustomMessageBox.ShowBox("Missing Required Information", "Message:"+ ex.Message);
            }
            cs.deactivateUser();
        }
        /// <summary>
        /// Saving runs before loading because loading overwrites every control in csControls with
        /// the newly selected location's values. While initialLoad is set, neither step runs.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!initialLoad)
            {
                saveCodeSafeVars();
                loadCodeSafeVars();
            }
        }
        /// <summary>
        /// Builds parallel pipe-delimited lists with one entry per insurance returned by
        /// admin.getInsurances. The payer id and subscriber id come from csxml under "i" and "c"
        /// keys plus the insurance id and location.
        /// </summary>
        private void button28_Click(object sender, EventArgs e)
        {
            CodeSafe cs = new CodeSafe(csUserKey.Text, csOfficeAddress.Text, csOfficeZip.Text, csOfficeZip4.Text);
            string payerid = "";
            string name = "";
            string plannm = "";
            string active = "";
            string subid = "";
            Insurance[] ins = admin.getInsurances();

            for (int i = 0; i < ins.Length; i++)
            {
                // The key joins the insurance id and location with a hyphen, so insurance 12 at
                // location 1 reads "i12-1".
                int selected = normeto.libs.CNIcomponent.getIntFromXML(csxml, "i" + ins[i].insid.ToString() + "-" + getCSLocationID().ToString());
                string sub = normeto.libs.CNIcomponent.getStrFromXML(csxml, "c" + ins[i].insid.ToString() + "-" + getCSLocationID().ToString());

                // A separator goes before every entry except the first. payerid is never empty
                // after one pass because it receives an int, so with payer ids 5 and 7 the lists
                // become "5|7", and the names are joined the same way.
                if (!String.IsNullOrEmpty(payerid))
                {
                    payerid += "|"; name += "|"; plannm += "|"; active += "|"; subid += "|";
                }
                
                payerid += selected.ToString();
                name += ins[i].Name;
                plannm +=ins[i].PlanName;
                // Every insurance is marked active with "1", whatever its stored settings are.
                active += "1";
                subid += sub;

            }
        }

        /// <summary>
        /// Activates the CodeSafe user built from the user key and office address. The message
        /// appears only when activateUser returns true.
        /// </summary>
        private void button26_Click_1(object sender, EventArgs e)
        {
            CodeSafe cs = new CodeSafe(csUserKey.Text, csOfficeAddress.Text, csOfficeZip.Text, csOfficeZip4.Text);
            if (cs.activateUser())
                CustomMessageBox.ShowBox("User activated", "User activated");
        }

        /// <summary>
        /// Deactivates the CodeSafe user. A false result shows nothing.
        /// </summary>
        private void button30_Click(object sender, EventArgs e)
        {
            CodeSafe cs = new CodeSafe(csUserKey.Text, csOfficeAddress.Text, csOfficeZip.Text, csOfficeZip4.Text);
            if (cs.deactivateUser())
                CustomMessageBox.ShowBox("User deactivated", "User deactivated");
        }
        #endregion

        #region Cool Doc - EyeCare Live
        /// <summary>
        /// Builds a new CoolDoc from the form. Gender is "male" when cdMale is checked and "female"
        /// otherwise. The role id and name are fixed, so every record built here registers as a
        /// doctor.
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
            cd.@ref.usrNm = "USERNAME_PLACEHOLDER";
            cd.@ref.usrpwd = "PASSWORD_PLACEHOLDER";
            cd.role = new normeto.opti.cooldoc.Role();
            cd.role.id = "551ad2ffe4b0b59ff0cceccb";
            cd.role.name = "doctor";
            cd.contactInfo = new normeto.opti.cooldoc.ContactInfo();
            cd.contactInfo.email = cdContactEmail.Text;
            // Strips parentheses, spaces and hyphens from the phone, so "(555) 123-4567" becomes
            // "5551234567". Other characters, such as dots, are kept.
            cd.contactInfo.phone = cdPhone.Text.Replace("(", "").Replace(")", "").Replace(" ", "").Replace("-", "");
            cd.doctorInfo = new DoctorInfo();
            cd.doctorInfo.profession = cdProfession.Text;
            cd.doctorInfo.availabilityTimeZone = cdTimeZone.Text;
            return cd;
        }
        /// <summary>
        /// Registers the form's data with CoolDoc for the selected employee. currentEmp must be 1
        /// or more, which employeecb_SelectedIndexChanged ensures once an employee has been chosen.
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
                // A null result means the registration failed, and nothing is saved.
                CoolDoc newParsedUser = CoolDoc.registerDoc(cd);
                if (newParsedUser != null)
                {
                    newParsedUser.password = cd.password;
                    // The record stored for the employee is cd, built from the form, and not the
                    // object returned by registerDoc.
                    admin.saveCoolDoc(currentEmp, cd);
                    CustomMessageBox.ShowBox("Registered EyeCare Live", "Registered");
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.ShowBox("Error", "Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns -1 when the combo box holds no Employee, for example a blank or heading entry.
        /// </summary>
        int getEmpid()
        {
            if (employeecb.SelectedItem is Employee)
            {
                return ((Employee)employeecb.SelectedItem).empid;
            }
            else
                return -1;
        }

        /// <summary>
        /// Stores the on-screen CoolDoc for currentEmp. It does nothing before any employee has
        /// been loaded (-1), or while grpCD is disabled, which displayCoolDoc undoes.
        /// </summary>
        void saveCoolDoc()
        {
            if (currentEmp == -1)
                return;

            if (grpCD.Enabled)
            {
                CoolDoc cd = getCoolDoc();
                admin.saveCoolDoc(currentEmp, cd);
            }
        }
        /// <summary>
        /// saveCoolDoc must run before currentEmp changes so the edits go to the previously
        /// selected employee. If the new selection is not a valid employee, currentEmp and the form
        /// stay as they were.
        /// </summary>
        private void employeecb_SelectedIndexChanged(object sender, EventArgs e)
        {
            saveCoolDoc();

            int id = getEmpid();
            if (id < 1)
                return;

            currentEmp = id;
            CoolDoc cd = admin.getCoolDoc(id);
            displayCoolDoc(cd);
        }
        /// <summary>
        /// Shows a stored CoolDoc. With null, it clears the fields, defaults the country to "US"
        /// and the gender to male, then fills what it can from the selected employee.
        /// cdContactEmail, cdProfession and cdTimeZone are left as they were unless set here.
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
                cdCountry.Text = "US"; ;
                cdMale.Checked = true;
                cdDrEmail.Text = "";
                cdDrPassword.Text = "";
                cdPhone.Text = "";

                // Prefills a new registration from the employee record so the user does not have
                // to retype name, email, password and work phone.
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
                    // Both radio buttons are set, so a gender other than "male" or "female" leaves
                    // both unchecked.
                    cdMale.Checked = cd.aboutMe.gender == "male";
                    cdFemale.Checked = cd.aboutMe.gender == "female";
                }
                cdDrEmail.Text = cd.email;
                cdDrPassword.Text = cd.password;
                if (cd.contactInfo != null)
                {
                    cdPhone.Text = cd.contactInfo.phone;
                }
                if (cd.doctorInfo != null)
                {
                    cdProfession.Text = cd.doctorInfo.profession;
                    cdTimeZone.Text = cd.doctorInfo.availabilityTimeZone;
                }
            }
            // Enabling grpCD here is what lets saveCoolDoc persist edits once an employee has been
            // shown.
            grpCD.Enabled = true;
            button38.Visible = true;
            button39.Visible = true;
        }
        private void tabControl5_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Loads tab content lazily, only when its tab is selected.
        /// </summary>
        private void tabControl5_Selected(object sender, TabControlEventArgs e)
        {
            if (e.TabPage == tp_QuickBooks)
            {
                QuickBooksLoad();
            }
            else if (e.TabPage == tabPageMetrics)
                loadGlimpse();
        }

        /// <summary>
        /// Fills the metrics tab from the Glimpse INI data. Key "a" holds the request as JSON and
        /// key "b" holds an array of responses.
        /// </summary>
        void loadGlimpse()
        {
            if (_glimpse_loaded) return;
            // The flag is set before any reading, so an empty or unreadable record is not retried
            // while this control lives.
            _glimpse_loaded = true;
            string xml = admin.getINIData(normeto.libs.NORMETOAdmin.INI_FID_Types.Glimpse);
            if (String.IsNullOrEmpty(xml)) return;
            try
            {
                string rqst = normeto.libs.CNIcomponent.getStrFromXML(xml, "a");
                string resp = normeto.libs.CNIcomponent.getStrFromXML(xml, "b");

                GlimpseRequest glimpseRq = rqst.json2obj<GlimpseRequest>();
                if (glimpseRq != null)
                {
                    txt_GlimpseEmail.Text = glimpseRq.email;
                    txt_GlimpseFirst.Text = glimpseRq.first;
                    txt_GlimpseLast.Text = glimpseRq.last;
                    txt_GlimpsePhone.Text = glimpseRq.phone;
                    txt_GlimpsePractice.Text = glimpseRq.practice;
                    txt_Glimpse_web.Text = glimpseRq.website;
                }

                GlimpseResponse[] resps = resp.json2obj<GlimpseResponse[]>();
                if (resps != null && resps.Length > 0)
                {
                    // Only the first response is shown. A success value of 1 disables button57,
                    // which blocks a second request.
                    label20.Text = resps[0].ToString();
                    if (resps[0].success == 1)
                        button57.Enabled = false;
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Opens CoolDoc in a browser with the current form data, whether or not it has been saved.
        /// </summary>
        private void button39_Click(object sender, EventArgs e)
        {
            CoolDoc cd = getCoolDoc();
            CoolDoc.loadBrowser(cd);
        }

        /// <summary>
        /// Ctrl+Alt+Shift plus a key in the employee box unlocks the group and makes cdID editable,
        /// which is otherwise read-only.
        /// </summary>
        private void employeecb_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.Alt && e.Shift)
            {
                grpCD.Enabled = true;
                cdID.ReadOnly = false;

            }
        }
        #endregion
        /// <summary>
        /// Opens the site in the default browser through the shell.
        /// </summary>
        private void pictureBox13_Click(object sender, EventArgs e)
        {
            Process.Start("http://www.eyecarelive.com");
        }
        /// <summary>
        /// Opens the site in the default browser through the shell.
        /// </summary>
        private void pictureBox17_Click(object sender, EventArgs e)
        {
            Process.Start("http://www.billflash.com");
        }
        /// <summary>
        /// Saves the BillFlash settings as one XML fragment: user "a", password "b", the hide flag
        /// "c" and biller id "d".
        /// </summary>
        private void button40_Click(object sender, EventArgs e)
        {
            admin.writeINIData(NORMETOAdmin.INI_FID_Types.BillFlash,
                normeto.libs.CNIcomponent.makexml(txtbillFlash_User.Text, "a") + 
                normeto.libs.CNIcomponent.makexml(txtBillFlash_pass.Text, "b") +
                normeto.libs.CNIcomponent.makexml(checkHideBlillFlash.Checked, "c") +
                normeto.libs.CNIcomponent.makexml(txtBillFlash_BillerID.Text, "d"));
        }

        /// <summary>
        /// Logs in with what is typed in the boxes, saved or not.
        /// </summary>
        private void button41_Click(object sender, EventArgs e)
        {
            BillFlash.loginBillFlash(txtbillFlash_User.Text, txtBillFlash_pass.Text);
        }

        private void pictureBox17_DoubleClick(object sender, EventArgs e)
        {
            
        }

        private void groupBox13_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Double-clicking the panel reveals every non-PictureBox control in groupBox13, which may
        /// be hidden elsewhere.
        /// </summary>
        private void panel3_DoubleClick(object sender, EventArgs e)
        {
            foreach (Control cntrl in groupBox13.Controls )
                if (cntrl is PictureBox == false) cntrl.Visible = true;

        }

        /// <summary>
        /// Saves first so the record passed to displayEyeCarrot for currentEmpEC includes any
        /// unsaved edits.
        /// </summary>
        private void button42_Click(object sender, EventArgs e)
        {
            saveEyeCarrot();
            new displayEyeCarrot(admin.getThirdPartyEmployee(NORMETOAdmin.ThirdPartyEmpTable.eyecarrot, currentEmpEC),null);
        }

        /// <summary>
        /// Same save-then-switch order as the CoolDoc employee box: edits go to the previous
        /// employee before currentEmpEC is replaced.
        /// </summary>
        private void eyecarrotEmp_SelectedIndexChanged(object sender, EventArgs e)
        {
            saveEyeCarrot();
            int id = getEmpidEC();
            if (id < 1)
                return;

            currentEmpEC = id;
            EmpProfile ep = new EmpProfile(admin.getThirdPartyEmployee(NORMETOAdmin.ThirdPartyEmpTable.eyecarrot, id));
            displayEyeCarrot(ep);
        }

        /// <summary>
        /// Shows the user name and password parsed from the stored eyecarrot record.
        /// </summary>
        void displayEyeCarrot(EmpProfile ep)
        {
            eyecarrotUser.Text = ep.username;
            eyeCarrotPass.Text = ep.password;
        }
      
        /// <summary>
        /// Stores the credentials as the string form of an EmpProfile. Nothing is written until an
        /// employee has been chosen (currentEmpEC above 0).
        /// </summary>
        void saveEyeCarrot()
        {
            if (currentEmpEC > 0)
            {
                string un = eyecarrotUser.Text;
                string pw = eyeCarrotPass.Text;
                admin.saveThirdPartyEmployee(NORMETOAdmin.ThirdPartyEmpTable.eyecarrot, currentEmpEC, new EmpProfile(un, pw).ToString());
            }
        }

        /// <summary>
        /// Returns -1 when no Employee is selected, which the caller treats as "keep the current
        /// employee".
        /// </summary>
        int getEmpidEC()
        {
            if (eyecarrotEmp.SelectedItem is Employee)
            {
                return ((Employee)eyecarrotEmp.SelectedItem).empid;
            }
            else
                return -1;
        }

        /// <summary>
        /// Opens the site in the default browser through the shell.
        /// </summary>
        private void pictureBox18_Click(object sender, EventArgs e)
        {
            Process.Start("https://www.eyecarrot.com/");
        }
        
        /// <summary>
        /// Opens the site in the default browser through the shell.
        /// </summary>
        private void pictureBox19_Click(object sender, EventArgs e)
        {
            Process.Start("https://www.lensferry.com/");
        }

        /// <summary>
        /// Warns only on user changes. While initialLoad is set, the handler stays quiet so that
        /// filling the form does not raise the message.
        /// </summary>
        private void radioEnableLensferry_CheckedChanged(object sender, EventArgs e)
        {
            if (!initialLoad)
                CustomMessageBox.ShowBox("Restart GarteLix", "LensFerry will not be enabled until GarteLix is restarted.");
        }

        /// <summary>
        /// Saves the M2M credentials of the previous location, then loads the selected one.
        /// getLocIDM2M falls back to 1, so the early return happens only for a location id below 1.
        /// </summary>
        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            saveM2M();
            int locid = getLocIDM2M();
            if (locid < 1)
                return;
            currentLocIDM2M = locid;
            string xml = admin.getThirdPartyEmployee(NORMETOAdmin.ThirdPartyEmpTable.m2m, locid);
            displayM2M(xml);
        }

        /// <summary>
        /// Fills the SimplyRFID controls from the stored XML, keys "a" to "j", in the same layout
        /// saveSimplyRFID writes.
        /// </summary>
        void displaySRFID(string xml)
        {
            SRFID_User.Text = normeto.libs.CNIcomponent.getStrFromXML(xml, "a");
            SRFID_Pass.Text= normeto.libs.CNIcomponent.getStrFromXML(xml, "b");
            SRFID_Zone.Text = normeto.libs.CNIcomponent.getStrFromXML(xml, "c");
            SRFID_PUser.Text = normeto.libs.CNIcomponent.getStrFromXML(xml, "d");
            SRFID_PPass.Text = normeto.libs.CNIcomponent.getStrFromXML(xml, "e");

            string strt = normeto.libs.CNIcomponent.getStrFromXML(xml, "f");
            DateTime time = DateTime.MinValue;
            // The raw sync string is kept in SRSync so that saving writes it back unchanged. Only
            // the on-screen copy is converted to local time, and only when it parses.
            SRSync = strt;
            if (DateTime.TryParse(strt, out time))
            {
                SRLastSync.Text = time.ToLocalTime().ToString();
            }

            checkedListBox1.ClearSelected();
            checkedListBox2.ClearSelected();

            // Key "g" holds a JSON array of item strings. Each one is checked in checkedListBox1
            // by exact match, and strings with no matching item are skipped.
            string eys = normeto.libs.CNIcomponent.getStrFromXML(xml, "g");
            string[] benffitEyesID = eys.json2obj<string[]>();
            if (benffitEyesID!=null)
            {
                foreach(string id in benffitEyesID)
                {
                    int index = checkedListBox1.Items.IndexOf(id);
                    if (index < 0) continue;
                    checkedListBox1.SetItemChecked(index, true);
                }
            }

           
            // Key "h" is matched against checkedListBox2 in the same way.
            eys = normeto.libs.CNIcomponent.getStrFromXML(xml, "h");
            string[] benffitTypID = eys.json2obj<string[]>();
            if (benffitTypID!=null)
            {
                foreach(string id in benffitTypID)
                {
                    int index = checkedListBox2.Items.IndexOf(id);
                    if (index < 0) continue;
                    checkedListBox2.SetItemChecked(index, true);
                }
            }
            chkInvFrameOrder.Checked = normeto.libs.CNIcomponent.getBoolFromXML(xml, "i");
            chkOnlyPrice.Checked = normeto.libs.CNIcomponent.getBoolFromXML(xml, "j");


        }
        /// <summary>
        /// Shows the M2M user ("a") and password ("b") for the location.
        /// </summary>
        void displayM2M(string xml)
        {
            M2Muser.Text = normeto.libs.CNIcomponent.getStrFromXML(xml, "a"); 
            M2MPass.Text = normeto.libs.CNIcomponent.getStrFromXML(xml, "b"); 
        }
        private void button43_Click(object sender, EventArgs e)
        {
            saveM2M();
        }
        /// <summary>
        /// Writes nothing until a location has been loaded (currentLocIDM2M above 0), so the first
        /// selection does not overwrite stored data with empty boxes.
        /// </summary>
        void saveM2M()
        {
            if (currentLocIDM2M > 0)
            {
                string un = M2Muser.Text;
                string pw = M2MPass.Text;
                admin.saveThirdPartyEmployee(NORMETOAdmin.ThirdPartyEmpTable.m2m, currentLocIDM2M, 
                    normeto.libs.CNIcomponent.makexml(un, "a") +
                    normeto.libs.CNIcomponent.makexml(pw, "b"));
            }
        }

        /// <summary>
        /// Writes the SimplyRFID settings for currentLocIDSRFID. The checked items of both lists
        /// are stored as JSON arrays under "g" and "h", and SRSync goes back under "f" as it was
        /// read.
        /// </summary>
        void saveSimplyRFID()
        {
            if (currentLocIDSRFID > 0)
            {
                string un = SRFID_User.Text;
                string pw = SRFID_Pass.Text;
                string z = SRFID_Zone.Text;
                string puser = SRFID_PUser.Text;
                string ppass = SRFID_PPass.Text;
                // Cast<string> expects the list items to be strings, the same form that
                // displaySRFID matches against.
                List<string> benefitsIDs = checkedListBox1.CheckedItems.Cast<string>().ToList();
                List<string> benefitsTyps = checkedListBox2.CheckedItems.Cast<string>().ToList();
                

                admin.saveThirdPartyEmployee(NORMETOAdmin.ThirdPartyEmpTable.simplyrfid, currentLocIDSRFID,
                    normeto.libs.CNIcomponent.makexml(un, "a") +
                    normeto.libs.CNIcomponent.makexml(pw, "b") +
                    normeto.libs.CNIcomponent.makexml(z, "c") +
                    normeto.libs.CNIcomponent.makexml(puser, "d") +
                    normeto.libs.CNIcomponent.makexml(ppass, "e") +
                    normeto.libs.CNIcomponent.makexml(SRSync, "f") + 
                    normeto.libs.CNIcomponent.makexml(normeto.opti.utilities.Utilities.obj2json(benefitsIDs.ToArray()), "g") + 
                    normeto.libs.CNIcomponent.makexml(normeto.opti.utilities.Utilities.obj2json(benefitsTyps.ToArray()), "h")+
                    normeto.libs.CNIcomponent.makexml(chkInvFrameOrder.Checked, "i")+
                    normeto.libs.CNIcomponent.makexml(chkOnlyPrice.Checked, "j")
                    );
            }
        }
        /// <summary>
        /// Falls back to location 1 when nothing, or a non-location item, is selected.
        /// </summary>
        int getLocIDM2M()
        {
            if (M2MLoc.SelectedItem is NORMETOLocation)
            {
                return ((NORMETOLocation)M2MLoc.SelectedItem).locid;
            }
            else
                return 1;
        }
        /// <summary>
        /// Falls back to location 1 in the same way as getLocIDM2M.
        /// </summary>
        int getLocIDSRFID()
        {
            if (SRFID_CMBLoc.SelectedItem is NORMETOLocation)
            {
                return ((NORMETOLocation)SRFID_CMBLoc.SelectedItem).locid;
            }
            else
                return 1;
        }
        /// <summary>
        /// Opens the kiosk screen as a dialog. It refuses when there is no kiosk or no main buttons
        /// configured, and saves kiosk2 first so the stored copy matches what is shown.
        /// </summary>
        private void button45_Click(object sender, EventArgs e)
        {

            if (kiosk2 == null || kiosk2.mainButtonDictionary == null || kiosk2.mainButtonDictionary.Count == 0)
            {
                MessageBox.Show("Go to Admin->Integrations->Kiosk->Edit Kiosk to configure this office's kiosks");
                return;
            }
            saveKiosk_v2();
            KioskAdmin kioskAdmin = new KioskAdmin(false, admin);
            new KioskScreen_v2(kioskAdmin, kiosk2, false).ShowDialog();        
        }
        /// <summary>
        /// Serializes kiosk2 to JSON and writes it to the kiosk INI record. When serialization
        /// returns null, the stored record is kept.
        /// </summary>
        void saveKiosk_v2()
        {
            string newJson = normeto.opti.utilities.Utilities.obj2json(kiosk2);
            if(newJson!=null)
                admin.writeINIData(NORMETOAdmin.INI_FID_Types.Kiosk, newJson);
            
        }
        /// <summary>
        /// Loads kiosk2 from the INI record and keeps the raw text in kioskjson. An empty record or
        /// JSON that fails to parse leaves kiosk2 null, which button45_Click treats as not
        /// configured.
        /// </summary>
        void loadKiosk_v2()
        {
            //1. get text from database
            string json = admin.getINIData(NORMETOAdmin.INI_FID_Types.Kiosk);
            kioskjson = json;
            if(!String.IsNullOrEmpty(json))
            {
                try
                {
                    kiosk2 = normeto.opti.utilities.Utilities.json2obj<Kiosk_v2>(json);
                }
                catch (Exception ex)
                {
                    kiosk2 = null;
                }

            }
            else
                kiosk2 = null;                        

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

        /// <summary>
        /// Switches CLX locations while keeping edits. saveCLX runs before clxLocID is replaced,
        /// then a CLOrderSettings is built from clxdata for the new location and copied into the
        /// boxes.
        /// </summary>
        private void comboBox3_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            if (!initialLoad)
            {
                saveCLX();
                clxLocID = getCLXLocID();

                CLOrderSettings ords = new CLOrderSettings(clxdata, clxLocID);
                clxAcct.Text = ords.customerid;
                clxName.Text = ords.name;
                clxAddress1.Text = ords.address1;
                clxAddress2.Text = ords.address2;
                clxCity.Text = ords.city;
                clxState.Text = ords.state;
                clxZip.Text = ords.zip;
                clxPhone.Text = ords.phone;
                clxShipTo.Text = ords.ponum;
                // clxActive and clxInactive are set as opposites so that exactly one shows the
                // stored state.
                clxActive.Checked = ords.active;
                clxPassword.Text = ords.password;
                clxInactive.Checked = !ords.active;
                clxEmail.Text = ords.email;
            }
        }

        /// <summary>
        /// Rebuilds the link list for the series named by the selected tab. Each row shows the
        /// series and bc, and its Tag holds the CLLink itself.
        /// </summary>
        private void clxTC_SelectedIndexChanged(object sender, EventArgs e)
        {
            clxLV.Items.Clear();
            if (clxTC.TabCount > 0 && clxTC.SelectedTab != null)
            {
                //update the list
                string series = clxTC.SelectedTab.Text;
                CLLink[] links = CLLink.getSeries(clxlink, series);
                for (int i = 0; i < links.Length; i++)
                {
                    string[] s =  {links[i].series, links[i].bc };
                    ListViewItem lvi = new ListViewItem(s);
                    lvi.Tag = links[i];
                    clxLV.Items.Add(lvi);
                }
            }
        }

        private void button52_Click(object sender, EventArgs e)
        {

        }

        private void button11_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// editThatKiosk returns the kiosk to keep, and it is written straight away so the edit
        /// survives without a separate save.
        /// </summary>
        private void btnKioskEdit_Click(object sender, EventArgs e)
        {
            kiosk2 = adminPage_integrations_kioskEdit.editThatKiosk(admin, kiosk2);
            saveKiosk_v2();
        }

        /// <summary>
        /// Exports kiosk2 as JSON to a file stamped with the current date and time. The export is
        /// logged before the file is written, so a failed write still appears in the user log.
        /// </summary>
        private void btnSaveKioskFile_Click(object sender, EventArgs e)
        {
            //create a save file dialog
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = "Save Kiosk File";
            saveFileDialog.OverwritePrompt = true;
            saveFileDialog.SupportMultiDottedExtensions = false;
            saveFileDialog.FileName = "kioskFile_" + NORMETOAdmin.displayDate(DateTime.Now, "ddMMyyyyHHmmss") + ".RALNEDORKiosk";
            saveFileDialog.Filter = "RALNEDOR Kiosks (*.RALNEDORKiosk)|*.RALNEDORKiosk";
            saveFileDialog.AddExtension = true;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                admin.addUserLog((int)NORMETOAdmin.UserLogDataID.KIOSK_DATA, (int)NORMETOAdmin.KioskUpdateTypeDetails.EXPORT, null, (short)NORMETOAdmin.UserLogScreens.INTEGRATIONS);
                string result = normeto.opti.utilities.Utilities.obj2json(kiosk2);
                using (StreamWriter outputFile = new StreamWriter(saveFileDialog.FileName))
                {
                    outputFile.Write(result);
                }
            }
        }

        /// <summary>
        /// Imports a kiosk file. JSON that parses but has no mainButtonDictionary is ignored
        /// silently, and any exception, including read or parse errors, shows the corrupted-file
        /// message.
        /// </summary>
        private void btnLoadKioskFile_Click(object sender, EventArgs e)
        {
            //open the open file dialog box
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Load Kiosk File";
            openFileDialog.Filter = "RALNEDOR Kiosks (*.RALNEDORKiosk)|*.RALNEDORKiosk";
            openFileDialog.SupportMultiDottedExtensions = false;
            openFileDialog.AddExtension = true;
            openFileDialog.CheckFileExists = true;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    using (StreamReader inputFile = new StreamReader(openFileDialog.FileName))
                    {
                        string json = inputFile.ReadToEnd();
                        Kiosk_v2 newK2 = json.json2obj<Kiosk_v2>();
                        if (newK2 != null && newK2.mainButtonDictionary != null)
                        {
                            // The import replaces kiosk2 and saves it at once. The log entry is
                            // written only after a successful save.
                            kiosk2 = newK2;
                            saveKiosk_v2();
                            MessageBox.Show("Kiosk File Loaded Successfully!");
                            admin.addUserLog((int)NORMETOAdmin.UserLogDataID.KIOSK_DATA, (int)NORMETOAdmin.KioskUpdateTypeDetails.IMPORT, null, (short)NORMETOAdmin.UserLogScreens.INTEGRATIONS);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("The Kiosk File selected is corrupted.", "Error: Kiosk File Not Loaded", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Adds a placeholder portal button with an empty third column, which means no fields, and
        /// selects it so the selection handler opens it for editing.
        /// </summary>
        private void button46_Click(object sender, EventArgs e)
        {
            ListViewItem lvi = new ListViewItem(new string[] { "Button Name", "URL", "" });
            lvClaimsPortal.Items.Add(lvi);
            lvi.Selected = true;
        }

        /// <summary>
        /// Index of the portal row whose values are in the edit boxes, or -1 for none. Setting -1
        /// also makes the name and URL boxes read-only.
        /// </summary>
        int oldclaimsIndex
        {
            get { return oldclaimsIndexPrivate; }
            set { 
                claimsPortalButtName.ReadOnly = claimsPortalURL.ReadOnly = (value == -1);
                oldclaimsIndexPrivate = value;
            }
        }

        /// <summary>
        /// Commits the edit boxes back to the previously edited row before showing the newly
        /// selected one.
        /// </summary>
        private void lvClaimsPortal_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (oldclaimsIndex != -1)
            {
                // Saves the open field editor into its row in lvClaimsPortalFields first, so that
                // row is included when the field list is serialized below.
                if (lastclaimfield != -1)
                {
                    lvClaimsPortalFields.Items[lastclaimfield].SubItems[0].Text = claimsPortalField.Text;
                    lvClaimsPortalFields.Items[lastclaimfield].SubItems[1].Text = claimsPortalValue.Text;
                }
                
                
                lvClaimsPortal.Items[oldclaimsIndex].SubItems[0].Text = claimsPortalButtName.Text;
                lvClaimsPortal.Items[oldclaimsIndex].SubItems[1].Text = claimsPortalURL.Text;
                List<string[]> i = new List<string[]>();
                foreach (ListViewItem lvi in lvClaimsPortalFields.Items)
                {
                    string[] str = { lvi.SubItems[0].Text, lvi.SubItems[1].Text };
                    i.Add(str);
                }
                
                // The third column of a portal row holds its field list, serialized as an array of
                // [field, value] pairs.
                lvClaimsPortal.Items[oldclaimsIndex].SubItems[2].Text = normeto.opti.utilities.Utilities.Serialize(i.ToArray());
            }



            // The name, URL and field list controls are visible only while a portal row is
            // selected.
            claimsPortalButtName.Visible = claimsPortalURL.Visible = label123.Visible = lvClaimsPortalFields.Visible = label124.Visible = (lvClaimsPortal.SelectedItems.Count > 0);

            if (lvClaimsPortal.SelectedItems.Count > 0)
            {

                ListViewItem lvi = lvClaimsPortal.SelectedItems[0];
                claimsPortalButtName.Text = lvi.SubItems[0].Text;
                claimsPortalURL.Text = lvi.SubItems[1].Text;
                lvClaimsPortalFields.Items.Clear();
                claimsPortalField.Text = "";
                claimsPortalValue.Text = "";
                // The field editor starts empty for each newly shown row, so no field row is
                // written back until one is chosen.
                lastclaimfield = -1;
                
                // Reads the field pairs stored in the third column. A null result, such as for a
                // new placeholder row, leaves the list empty.
                string[][] fields = (normeto.opti.utilities.Utilities.Deserialize<string[][]>(lvi.SubItems[2].Text, true));
                if (fields != null)
                {
                    foreach (string[] acceptCode in fields)
                    {
                        ListViewItem lvi1 = new ListViewItem(acceptCode);
                        lvClaimsPortalFields.Items.Add(lvi1);
                    }
                }

                // Recorded last, so the next selection change commits edits to this row.
                oldclaimsIndex = lvi.Index;

            }else{
            // With no selection, the field editor controls are hidden as well.
            label138.Visible = label125.Visible = claimsPortalField.Visible=claimsPortalValue.Visible = false;
            }
        }

        /// <summary>
        /// Fills the portal list from the stored JSON, one row per string array of name, URL and
        /// serialized fields. claimsJSON keeps the raw text for saveClientPortal.
        /// </summary>
        private void loadClaimsPortal()
        {
            claimsJSON = admin.getINIData(NORMETOAdmin.INI_FID_Types.ClaimPortal);
            string[][] res = normeto.opti.utilities.Utilities.json2obj<string[][]>(claimsJSON);
            if (res != null)
            {
                foreach (string[] acceptCode in res)
                {
                    ListViewItem lvi = new ListViewItem(acceptCode);
                    lvClaimsPortal.Items.Add(lvi);
                }
            }
        }

        /// <summary>
        /// Saves the claims portal buttons and returns the stored JSON. Calling the selection
        /// handler with nulls commits any pending edits first.
        /// </summary>
        private string saveClientPortal()
        {
           
            
            lvClaimsPortal_SelectedIndexChanged(null,null);
            // If no row has ever been opened, nothing can have changed, so the loaded JSON is
            // returned and nothing is written.
            if (oldclaimsIndex == -1) return claimsJSON;
            
            List<string[]> dat = new List<string[]>();
            foreach (ListViewItem lvi in this.lvClaimsPortal.Items)
            {
                        string cat = lvi.SubItems[0].Text;
                        string desc = lvi.SubItems[1].Text;
                        string code = lvi.SubItems[2].Text;

                        string[] lviArray = { cat, desc, code };

                        dat.Add(lviArray);
            }
            // Every row is written as its three columns, so the stored form matches what
            // loadClaimsPortal reads back.
            string ser = normeto.opti.utilities.Utilities.obj2json(dat.ToArray());
            
            admin.writeINIData(NORMETOAdmin.INI_FID_Types.ClaimPortal, ser);
            return ser;

            }
    }
}
