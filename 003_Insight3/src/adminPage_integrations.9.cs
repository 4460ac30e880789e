/*
 * Supports an admin control for third-party integrations. It exports frame and contact orders,
 * with each order's patient demographics, to a CSV file, and saves integration settings through
 * admin.writeINIData and related admin calls. It also handles tab, location and button events for
 * several ordering integrations. Per-location order settings are held as XML strings (abbdata,
 * edrdata, ogpdata, wisdata, clxdata), each keyed "Loc" plus a location ID. The WIS and EDr
 * location handlers save the fields for the old location before loading the new one. The DVI and
 * frames-page lists are loaded lazily on the first tab change and shared with saveDVIInfo through
 * dvifile and curr_index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using normeto.opti.utilities;
using normeto.opti.codesafe;
using Google.Authenticator;
using normeto.opti.cooldoc;
using normeto.opti.eyecarrot;
using Patient = normeto.libs.Patient;
using normeto.opti.remidio;
using normeto.opti.renlato;
using normeto.opti.allscript;
using File = System.IO.File;

namespace Insight3
{
    public partial class adminPage_integrations : AdminUserControl
    {
        /// <summary>
        /// Builds the whole CSV in memory and writes it to filename only at the end. If any lookup
        /// throws first, no file is written, and an existing file is replaced only on success.
        /// Frame orders matching frameStatus come first, then contact orders matching contStatus.
        /// Each order with a positive acctid and a patient that can be found gives one 21-field row
        /// in the column order of the header. Each data fetch is logged through
        /// AuditLog_RecordAction using the wrapper that the fetch returns.
        /// </summary>
        public virtual void runNotifications(string filename, System.ComponentModel.BackgroundWorker bw, string frameStatus, string contStatus)
        {
            bw.ReportProgress(0, "Running Notifications");
            int num2;
            System.Text.StringBuilder csv = new System.Text.StringBuilder();
            // The header names 21 columns, which matches the 0x15 (21) slots filled for each row
            // below.
            csv.Append("PatientFirstName, PatientLastName, PatientID, HomePhone, NotificationID, LocationID, DateItemReceived, ProductType, SSN, DOB, WorkPhone, CellPhone, OtherPhone, Gender, Email, Address1, Address2, City, State, Zip, PreferredContactMethod1");
            csv.Append("\r\n");

            // Reused as an out parameter by every admin call below, so each audit call must come
            // right after the fetch it logs, before the next fetch overwrites it.
            AuditLog_RecordAction.AddWrapper wrapper = null;

            FramePageData[] frameslist = admin.getFramePageData(frameStatus, out wrapper);
            AuditLog_RecordAction.convertAndAdd2(wrapper, NORMETOAdmin.DataActionType.View, "Copying", "to CSV file");
            for (int num1 = 0; num1 < frameslist.Length; num1++)
            {
                // Orders with acctid 0 or below are skipped without a row.
                if (!(frameslist[num1].acctid < 1))
                {
                    Patient patient = admin.getPatient(frameslist[num1].acctid, out wrapper);
                    if (null != patient)
                    {
                        AuditLog_RecordAction.convertAndAdd(wrapper, NORMETOAdmin.DataActionType.View, "Copying Patient Demographics to CSV file", new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics }), null);
                        // 0x15 is 21, one slot per header column, indexes 0 through 20.
                        num2 = 0x15;
                        string[] linedata = new string[num2];
                        linedata[0] = patient.patient_first_name;
                        linedata[1] = patient.patient_last_name;
                        linedata[2] = patient.acctid.ToString();
                        linedata[3] = patient.patient_home_phone;
                        // NotificationID is acctid * 10000 + fpid. For example, acctid 42 with
                        // fpid 7 gives 420007.
                        linedata[4] = (((frameslist[num1].acctid * 0x2710) + frameslist[num1].fpid)).ToString();
                        linedata[5] = "1";
                        // Fills DateItemReceived from the status-change lookup and also refreshes
                        // wrapper, which the next line audits.
                        linedata[6] = getFrameStatusChange(frameslist[num1], frameStatus, out wrapper);
                        AuditLog_RecordAction.convertAndAdd(wrapper, NORMETOAdmin.DataActionType.View, "Copying Frame status to CSV file", null, null);
                        linedata[7] = "Frame";
                        linedata[8] = patient.ssn;
                        linedata[9] = NORMETOAdmin.displayDate(patient.birthday);
                        linedata[10] = patient.patient_work_phone;
                        linedata[11] = patient.getCellPhone();
                        linedata[12] = patient.getOtherPhone();
                        linedata[13] = patient.patient_sex.ToString();
                        linedata[14] = patient.getEmailAddress();
                        linedata[15] = patient.patient_address1;
                        linedata[0x10] = patient.patient_address2;
                        linedata[0x11] = patient.patient_city;
                        linedata[0x12] = patient.patient_state;
                        linedata[0x13] = patient.patient_zip;
                        linedata[20] = patient.getPrefInfo(false, false);
                        csv.Append(outputResultsCSV(linedata));
                    }
                }
            }

            ContactOrder[] contlist = admin.getContOrders(contStatus, out wrapper);
            AuditLog_RecordAction.convertAndAdd2(wrapper, NORMETOAdmin.DataActionType.Update, "Copying", "status to CSV file");

            // Same row layout as the frame loop. Only the ID offset, the status lookup and the
            // ProductType text differ.
            for (int num3 = 0; num3 < contlist.Length; num3++)
            {
                if (!(contlist[num3].acctid < 1))
                {
                    Patient patient2 = admin.getPatient(contlist[num3].acctid, out wrapper);
                    if (null != patient2)
                    {
                        AuditLog_RecordAction.convertAndAdd(wrapper, NORMETOAdmin.DataActionType.View, "Copying Patient Demographics to CSV file", new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics }), null);
                        num2 = 0x15;
                        string[] strArray2 = new string[num2];
                        strArray2[0] = patient2.patient_first_name;
                        strArray2[1] = patient2.patient_last_name;
                        strArray2[2] = patient2.acctid.ToString();
                        strArray2[3] = patient2.patient_home_phone;
                        // Contact IDs add 5000 more than frame IDs. For example, acctid 42 with
                        // fpid 7 gives 425007, so the IDs stay apart from frame IDs while fpid is
                        // below 5000.
                        strArray2[4] = (((contlist[num3].acctid * 0x2710) + 0x1388) + contlist[num3].fpid).ToString();
                        strArray2[5] = "1";
                        strArray2[6] = getContStatusChange(contlist[num3], contStatus, out wrapper);
                        strArray2[7] = "Contact";
                        strArray2[8] = patient2.ssn;
                        strArray2[9] = NORMETOAdmin.displayDate(patient2.birthday);
                        strArray2[10] = patient2.patient_work_phone;
                        strArray2[11] = patient2.getCellPhone();
                        strArray2[12] = patient2.getOtherPhone();
                        strArray2[13] = patient2.patient_sex.ToString();
                        strArray2[14] = patient2.getEmailAddress();
                        strArray2[15] = patient2.patient_address1;
                        strArray2[0x10] = patient2.patient_address2;
                        strArray2[0x11] = patient2.patient_city;
                        strArray2[0x12] = patient2.patient_state;
                        strArray2[0x13] = patient2.patient_zip;
                        strArray2[20] = patient2.getPrefInfo(false, false);
                        csv.Append(outputResultsCSV(strArray2));
                    }
                }
            }
            // WriteAllText creates the file or overwrites it with the complete buffer in one call.
            File.WriteAllText(filename, csv.ToString());
        }

        /// <summary>
        /// Persists every section of the page in a fixed order. If write4PatientCare fails it
        /// returns false right away, and the CodeSafe, CoolDoc, EyeCarrot, Lensferry, Optikam,
        /// kiosk and client-portal saves and the final writeEyeCor are skipped. Otherwise the
        /// result is the result of writeEyeCor alone.
        /// </summary>
        public override bool save()
        {
            // gridField1.Tag holds the entries that button25_Click loaded, in row order, so row i
            // must still match cells[i].
            if (cellschanged)
            {
                string[] cells = (string[])this.gridField1.Tag;
                List<string> enabled = new List<string>();
                for (int i = 0; i < this.gridField1.Rows.Count; i++)
                    if ((string)this.gridField1.Rows[i].Cells[2].Value == bool.TrueString)
                        enabled.Add(NORMETOAdmin.encrypt(CNIcomponent.getStrFromXML(cells[i], "b")));
                admin.writeINIData(NORMETOAdmin.INI_FID_Types.ThirdPartyIntegrate, NORMETOAdmin.XmlSerializeToString(enabled.ToArray()));
            }
            button14_Click(null, null);
            // A null result makes the code select ogInactive and read the settings again, so the
            // OGP settings are always written, as inactive if need be.
            string ogp = getOGPSettings();
            if (ogp == null)
            {
                ogInactive.Checked = true;
                ogp = getOGPSettings();
            }
            admin.writeINIData(NORMETOAdmin.INI_FID_Types.OGPSettings, ogp);
            admin.writeINIData(NORMETOAdmin.INI_FID_Types.WISSettings, getWisSettings().ToString());
            admin.writeINIData(NORMETOAdmin.INI_FID_Types.EDrSettings, getEDrSettings().ToString());
            admin.writeINIData(NORMETOAdmin.INI_FID_Types.ClxSettings, getCLXSettings().ToString());
            // Patient-care XML: field a is radioButton2's state, and b and c are the two combo
            // texts. The optional thirdparty and satisfied fields are added only when they have a
            // value.
            StringBuilder ini = new StringBuilder();
            ini.Append(CNIcomponent.makexml(radioButton2.Checked, "a"));
            ini.Append(CNIcomponent.makexml(comboBox4.Text, "b"));
            ini.Append(CNIcomponent.makexml(comboBox5.Text, "c"));
            if (!string.IsNullOrEmpty((string)this.thirdPartyCmbBx.SelectedItem))
                ini.Append(CNIcomponent.makexml((string)this.thirdPartyCmbBx.SelectedItem, "thirdparty"));

            // Stays empty when neither satisfied radio button is checked, and then the satisfied
            // field is left out of the XML.
            string satisfied = string.Empty;
            if (this.satisfiedYesRadBtn.Checked)
                satisfied = "1";
            else if (this.satisfiedNoRadBtn.Checked)
                satisfied = "0";
            if (!string.IsNullOrEmpty(satisfied))
                ini.Append(CNIcomponent.makexml(satisfied, "satisfied"));

            if (!admin.write4PatientCare(ini.ToString()))
            {
                return false;
            }

            // A new builder is started for the payload passed to writeEyeCor at the end.
            ini = new StringBuilder();
            ini.Append(CNIcomponent.makexml(radioButton3.Checked, "a"));
            ini.Append(CNIcomponent.makexml(textBox4.Text, "b"));
            // Must run before the next line so that csxml already holds the current CodeSafe
            // control values.
            saveCodeSafeVars();
            admin.writeINIData(NORMETOAdmin.INI_FID_Types.CodeSafe, csxml);

            saveCoolDoc();
            saveEyeCarrot();
            saveLensFerry();
            saveOptikam();
            saveKiosk_v2();
            saveClientPortal();

            return admin.writeEyeCor(ini.ToString());
        }
        /// <summary>
        /// Stores the ABB form fields as serialized CLOrderSettings under the key "Loc" plus
        /// abbLocID in abbdata. For example, location 3 gives the key "Loc3".
        /// </summary>
        private void saveABB()
        {
            abbdata = CNIcomponent.updateXML(abbdata, "Loc" + abbLocID, (new CLOrderSettings(abb_customerid.Text, abb_Name.Text, abb_address1.Text, abb_address2.Text, abb_city.Text, abb_state.Text, abb_zipcode.Text, abb_phone.Text, abbActive.Checked, 0, abb_shipto.Text, chkAbbVS.Checked, abb_ponum.Text)).ToString());
        }

        /// <summary>
        /// Same pattern as saveABB for the EDr fields. The ship-to and PO arguments are passed as
        /// empty strings.
        /// </summary>
        private void saveEDr()
        {
            edrdata = CNIcomponent.updateXML(edrdata, "Loc" + edrLocID, (new CLOrderSettings(edr_customerid.Text, edr_name.Text, edr_address1.Text, edr_address2.Text, edr_city.Text, edr_state.Text, edr_zip.Text, edr_phone.Text, edrActive.Checked, 0, "", chkEdrVS.Checked, "")).ToString());
        }

        /// <summary>
        /// The fields are stored in ogpdata before validation, so they stay there even when this
        /// returns false. Validation applies only when ogpActive is checked, and it requires both
        /// the account number and the ship-to.
        /// </summary>
        private bool saveOGP()
        {
            ogpdata = CNIcomponent.updateXML(ogpdata, "Loc" + ogpLocID, (new CLOrderSettings(ogpCustomer.Text, ogpName.Text, ogpAddr1.Text, ogpAddr2.Text, ogpCity.Text, ogpState.Text, ogpZip.Text, ogpPhone.Text, ogpActive.Checked, 0, "", chkOGPVS.Checked, ogpShipTo.Text, ogpEmail.Text)).ToString());
            if (ogpActive.Checked)
            {
                if (String.IsNullOrEmpty(ogpCustomer.Text))
                {
                    MessageBox.Show("OOGP Account Number cannot be blank");
                    return false;
                }
                if (String.IsNullOrEmpty(ogpShipTo.Text))
                {
                    MessageBox.Show("OOGP Ship To cannot be blank");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Saves only the enable flag, as field a.
        /// </summary>
        private bool saveLensFerry()
        {
            string xml = CNIcomponent.makexml(radioEnableLensferry.Checked, "a");
            return admin.writeINIData(NORMETOAdmin.INI_FID_Types.Lensferry, xml);
        }

        /// <summary>
        /// Fields a, b and c hold the enable flag, the user text and the days text. The days text
        /// is stored as typed, without a number check.
        /// </summary>
        private bool saveOptikam()
        {
            string xml = CNIcomponent.makexml(radioEnableOptikam.Checked, "a") + CNIcomponent.makexml(optikamUser.Text, "b") + CNIcomponent.makexml(optikamDays.Text, "c");
            return admin.writeINIData(NORMETOAdmin.INI_FID_Types.Optikam, xml);
        }

        /// <summary>
        /// As with saveOGP, the data is stored first. The account-number check runs only when WIS
        /// is active and wischanged was set by wisActive_CheckedChanged.
        /// </summary>
        private bool saveWIS()
        {
            wisdata = CNIcomponent.updateXML(wisdata, "Loc" + wisLocID, (new CLOrderSettings(wisAcct.Text, wisName.Text, wisAddr1.Text, wisAddr2.Text, wisCity.Text, wisState.Text, wisZip.Text, wisPhone.Text, wisActive.Checked, 0, wisPass.Text, chkWisVS.Checked, wisShipTo.Text, wisEmail.Text)).ToString());
            if (wisActive.Checked && wischanged)
            {
                if (String.IsNullOrEmpty(wisAcct.Text))
                {
                    MessageBox.Show("WVA Account Number cannot be blank");
                    return false;
                }
            }
            return true;
        }

        private bool saveCLX()
        {
            clxdata = CNIcomponent.updateXML(clxdata, "Loc" + clxLocID, (new CLOrderSettings(clxAcct.Text, clxName.Text, clxAddress1.Text, clxAddress2.Text, clxCity.Text, clxState.Text, clxZip.Text, clxPhone.Text, clxActive.Checked, 0, clxPassword.Text, clxCatalog2.Checked, clxShipTo.Text, clxEmail.Text)).ToString());
            if (clxActive.Checked)
            {
                if (String.IsNullOrEmpty(clxAcct.Text))
                {
                    MessageBox.Show("CLX Account Number cannot be blank");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Tabs 11 and above map to dvifile[curr_index - 11]. For example, curr_index 12 writes
        /// slot 1. That slot is replaced with the first-column text of every listView1 row, and the
        /// whole dvifile is then written. Lower indexes are frames-page tabs and are not saved
        /// here.
        /// </summary>
        public void saveDVIInfo()
        {
            if (curr_index < 11)
                return;

            List<string> list = new List<string>();
            foreach (ListViewItem item in listView1.Items)
            {
                list.Add(item.SubItems[0].Text);
            }
            dvifile[curr_index - 11] = list.ToArray();
            admin.writeDVISettings(dvifile);
        }

        /// <summary>
        /// On the first call, loads the frames-page defaults and the DVI lists. Empty DVI slots are
        /// seeded, and the result is persisted if any slot was seeded. The list for the selected
        /// tab is then shown.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (framesDefs == null)
                framesDefs = admin.readFramesPageDefaults();

            if (dvifile == null)
            {
                dvifile = admin.readDVIDefaults();
                // Tracks whether any slot was seeded, so saveDVIInfo runs at most once for all
                // seeds.
                bool set = false;
                if (dvifile[0].Length == 0)
                {
                    // Slot k is linked to key 11 + k through setXMLs. For example, slot 0 gives
                    // key 11. Only entries containing " =" add anything there.
                    dvifile[0] = new string[] { "", "REM = remake", "POLE = polish edges", "ROLL = roll edges" };
                    setXMLs(11, dvifile[0]);
                    set = true;
                }
                if (dvifile[1].Length == 0)
                {
                    dvifile[1] = new string[] { "", "REM = remake", "POLE = polish edges", "ROLL = roll edges" };
                    setXMLs(12, dvifile[1]);
                    set = true;
                }
                if (dvifile[2].Length == 0)
                {
                    dvifile[2] = new string[] { "", "REM = remake", "POLE = polish edges", "ROLL = roll edges" };
                    setXMLs(13, dvifile[2]);
                    set = true;
                }
                if (dvifile[3].Length == 0)
                {
                    // Slots 3 and 7 are filled from the distinct "e" and "f" values of all frames,
                    // and setXMLs is not called for them.
                    dvifile[3] = invPage_edit.getUnique(admin.getAllFrames(false), "e", null);
                    set = true;
                }
                if (dvifile[4].Length == 0)
                {
                    dvifile[4] = Dvi.edgeOptions;
                    setXMLs(15, dvifile[4]);
                    set = true;
                }
                if (dvifile[5].Length == 0)
                {
                    dvifile[5] = Dvi.formOptions;
                    setXMLs(16, dvifile[5]);
                    set = true;
                }
                if (dvifile[6].Length == 0)
                {
                    setXMLs(6, dvifile[6]);
                    dvifile[6] = Dvi.frameStatusOptions;
                    setXMLs(17, dvifile[6]);
                    set = true;
                }
                if (dvifile[7].Length == 0)
                {
                    dvifile[7] = invPage_edit.getUnique(admin.getAllFrames(false), "f", null);
                    set = true;
                }
                if (set)
                    saveDVIInfo();
            }

            listView1.Items.Clear();
            // Tab numbers are 1-based. Numbers 1 to 10 show framesDefs[index], and 11 and above
            // show dvifile[index - 11].
            int index = tabControl1.SelectedIndex + 1;
            curr_index = index;
            button18.Visible = index > 10;
            button54.Visible = index > 10;
            // Shown for 11 to 17 except 14, which are the same keys setXMLs is called with for
            // slots 0 to 2 and 4 to 6. It stays hidden for the frame-derived slots 3 (index 14)
            // and 7 (index 18).
            button55.Visible = (index > 10) && (index < 18) && (index != 14);
            if (index < 11)
            {
                for (int i = 0; i < framesDefs[index].Length; i++)
                    listView1.Items.Add(getLVItem(index, framesDefs[index][i]));
            }
            else
            {
                for (int i = 0; i < dvifile[index - 11].Length; i++)
                    listView1.Items.Add(getLVItem(index, dvifile[index - 11][i]));
            }
        }

        /// <summary>
        /// Merges entries of the form "CODE = text" into the sub-XML stored under key num in the
        /// XML for the location picked in comboBox1. The full entry string is the key and the text
        /// before " =" is the value. For example, "REM = remake" has " =" at position 3, so it
        /// stores "REM". Entries without " =", such as the blank first entry, are skipped.
        /// </summary>
        private void setXMLs(int num, string[] data)
        {
            string compare = CNIcomponent.getStrFromXML(xmls[comboBox1.SelectedIndex], num.ToString());
            // A missing sub-XML becomes an empty string, so updateXML starts from an empty
            // document.
            if (String.IsNullOrEmpty(compare))
                compare = "";
            foreach (string str in data)
            {
                int pos = str.IndexOf(" =");
                if (pos == -1)
                    continue;
                compare = CNIcomponent.updateXML(compare, str, str.Substring(0, pos));
            }
            xmls[comboBox1.SelectedIndex] = CNIcomponent.updateXML(xmls[comboBox1.SelectedIndex], num.ToString(), compare);
        }
        #region company information page

        /// <summary>
        /// Lists the CLLink series in abblink for the tab's text, one row per series with its bc
        /// value. The link itself is kept in the row's Tag.
        /// </summary>
        private void tabControl2_SelectedIndexChanged(object sender, EventArgs e)
        {
            listView2.Items.Clear();
            // Guards against events raised while the tab control has no tabs or no selection.
            if (tabControl2.TabCount != 0 && tabControl2.SelectedTab != null)
            {
                string name = tabControl2.SelectedTab.Text;
                CLLink[] lnks = CLLink.getSeries(abblink, name);
                for (int i = 0; i < lnks.Length; i++)
                {
                    ListViewItem item = new ListViewItem(new string[] { lnks[i].series, lnks[i].bc });
                    item.Tag = lnks[i];
                    listView2.Items.Add(item);
                }
            }
        }
        #endregion

        #region Tablet page

        /// <summary>
        /// Runs from a button inside the admin_pu_cb popup, so the popup is the parent of sender.
        /// It writes the chosen TabletInfo id into row doubleClickIndex of listView4. Then it
        /// rebuilds the settings with each row's id keyed by its row number ("0", "1", and so on),
        /// closes the popup and saves. With no selection, the current values are saved unchanged.
        /// </summary>
        private void tabletDefLetter(object sender, EventArgs e)
        {
            admin_pu_cb tp = (admin_pu_cb)((Control)sender).Parent;
            if (tp.comboBox1.SelectedItem != null)
            {
                listView4.Items[doubleClickIndex].SubItems[1].Text = ((TabletInfo)tp.comboBox1.SelectedItem).id.ToString();
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < listView4.Items.Count; i++)
            {
                sb.Append(CNIcomponent.makexml(listView4.Items[i].SubItems[1].Text, i.ToString()));
            }
            tp.Close();
            admin.writeINIData(NORMETOAdmin.INI_FID_Types.TabletButtonSettings, sb.ToString());
        }
        #endregion

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // Runs on every text change, so each keystroke sends a new Dvi built from 1 and the
            // text under tag a to updateDvi.
            Dvi dvi = new Dvi(1, CNIcomponent.makexml(textBox1.Text, "a"));
            admin.updateDvi(dvi);
        }

        private void pictureBox5_Click(object sender, EventArgs e)
        {

        }

        private void pictureBox8_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.solutionreach.com/COMPANY/Partner-Request-SR-Demo-Form?affid=YOUR_AFFILIATE_ID&affname=Jane-Sample-00000");
        }


        /// <summary>
        /// Toggles groupBox1 between expanded and collapsed by 450 pixels and uses the "+" or "-"
        /// text as the state flag. It is also called with null arguments from
        /// wisActive_CheckedChanged.
        /// </summary>
        private void label48_Click(object sender, System.EventArgs e)
        {
            if (label48.Text.Equals("+"))
            {
                groupBox1.Height += 450;
                label48.Text = "-";
            }
            else
            {
                groupBox1.Height -= 450;
                label48.Text = "+";
            }
            groupBox1.BringToFront();
        }

        #region OGP page
        /// <summary>
        /// Same listing pattern as tabControl2, but reads series from ogplink into listView5.
        /// </summary>
        private void tabControl4_SelectedIndexChanged(object sender, EventArgs e)
        {
            listView5.Items.Clear();
            if (tabControl4.TabCount != 0 && tabControl4.SelectedTab != null)
            {
                string name = tabControl4.SelectedTab.Text;
                CLLink[] lnks = CLLink.getSeries(ogplink, name);
                for (int i = 0; i < lnks.Length; i++)
                {
                    ListViewItem item = new ListViewItem(new string[] { lnks[i].series, lnks[i].bc });
                    item.Tag = lnks[i];
                    listView5.Items.Add(item);
                }
            }
        }

        #endregion

        /// <summary>
        /// The subtype is 1 when chkOGPVS is checked, otherwise 0. The latest catalog version is
        /// compared with the stored value, and run(6, ...) is called only when they differ. A right
        /// click forces the stored value to "0", which makes the download run unless the server
        /// also reports "0". A null e, as from code calls, behaves like a left click.
        /// </summary>
        private void button20_MouseDown(object sender, MouseEventArgs e)
        {
            int productSubtype = 0;

            if (chkOGPVS.Checked)
                productSubtype = 1;

            string results = admin.getCbean(false).checkForCatUpdate(CLProduct.ProductType.OGP, productSubtype);
            string result = admin.readINIString(NORMETOAdmin.INI_FID_Types.OGPSettings);

            if (e != null && e.Button.Equals(MouseButtons.Right))
            {
                result = "0";
            }

            // Treats a missing or empty stored version as "0".
            if (null == result || result.Equals(""))
            {
                result = "0";
            }

            if (string.Equals(results, result))
            {
                MessageBox.Show("Currently On The Latest Version: " + results, "No Need To Update");
            }
            else
            {
                MessageBox.Show("New Version Available: " + results, "Download New Version");
                run(6, result, results, productSubtype);
            }
        }

        private void button16_Click(object sender, EventArgs e)
        {
            Company com = admin.getComp();
            string[] addr = NORMETOAdmin.parseAddr(com.address.Split(new char[] { '\n' }));
            ogpName.Text = com.name;
            ogpAddr1.Text = addr[0];
            ogpAddr2.Text = addr[1];
            ogpCity.Text = addr[2];
            ogpState.Text = addr[3];
            ogpZip.Text = addr[4];
            ogpPhone.Text = com.phone;
        }

        private void button14_MouseDown(object sender, MouseEventArgs e)
        {
            int productSubtype = 0;

            if (chkWisVS.Checked)
                productSubtype = 1;

            string results = admin.getCbean(false).checkForCatUpdate(CLProduct.ProductType.WIS, productSubtype);
            string result = admin.readINIString(NORMETOAdmin.INI_FID_Types.WISSettings);

            if (e != null && e.Button.Equals(MouseButtons.Right))
            {
                result = "0";
            }
            if (null == result || result.Equals(""))
            {
                result = "0";
            }

            if (string.Equals(results, result))
            {
                MessageBox.Show("Currently On The Latest Version: " + results, "No Need To Update");
            }
            else
            {
                MessageBox.Show("New Version Available: " + results, "Download New Version");
                run(7, result, results, productSubtype);
            }
        }

        /// <summary>
        /// Ignored during initialLoad. Otherwise it sets wischanged so saveWIS checks the account
        /// number, toggles the groupBox1 panel and writes the WIS settings at once. When WIS
        /// becomes active it asks whether to check for updates, and only Yes runs the check, as a
        /// left click.
        /// </summary>
        private void wisActive_CheckedChanged(object sender, EventArgs e)
        {
            if (initialLoad)
                return;
            wischanged = true;
            label48_Click(null, null);
            admin.writeINIData(NORMETOAdmin.INI_FID_Types.WISSettings, getWisSettings().ToString());
            if (wisActive.Checked)
            {
                if (MessageBox.Show("Check For Updates Now?", "Wis Vis Check For Updates.", MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
                {
                    button14_MouseDown(null, null);
                }
            }
        }

        /// <summary>
        /// saveWIS must run before wisLocID changes, so the fields being edited are stored under
        /// the location just left. The new location's stored settings are then loaded. The ship-to
        /// box shows order.ponum, the same position saveWIS fills from wisShipTo.
        /// </summary>
        private void wisLoc_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (initialLoad)
                return;
            saveWIS();
            wisLocID = getWISLocID();
            CLOrderSettings order = new CLOrderSettings(wisdata, wisLocID);
            wisAcct.Text = order.customerid;
            wisName.Text = order.name;
            wisAddr1.Text = order.address1;
            wisAddr2.Text = order.address2;
            wisCity.Text = order.city;
            wisState.Text = order.state;
            wisZip.Text = order.zip;
            wisPhone.Text = order.phone;
            wisShipTo.Text = order.ponum;
            wisActive.Checked = order.active;
            wisInactive.Checked = !order.active;
            wisEmail.Text = order.email;
        }

        /// <summary>
        /// Same listing pattern as tabControl2, reading from wislink into wisLV.
        /// </summary>
        private void wisTC_SelectedIndexChanged(object sender, EventArgs e)
        {
            wisLV.Items.Clear();
            if (wisTC.TabCount != 0 && wisTC.SelectedTab != null)
            {
                string name = wisTC.SelectedTab.Text;
                CLLink[] lnks = CLLink.getSeries(wislink, name);
                for (int i = 0; i < lnks.Length; i++)
                {
                    ListViewItem item = new ListViewItem(new string[] { lnks[i].series, lnks[i].bc });
                    item.Tag = lnks[i];
                    wisLV.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Same company copy as button16_Click, but into the WIS fields.
        /// </summary>
        private void button13_Click(object sender, EventArgs e)
        {
            Company com = admin.getComp();
            string[] addr = NORMETOAdmin.parseAddr(com.address.Split(new char[] { '\n' }));
            wisName.Text = com.name;
            wisAddr1.Text = addr[0];
            wisAddr2.Text = addr[1];
            wisCity.Text = addr[2];
            wisState.Text = addr[3];
            wisZip.Text = addr[4];
            wisPhone.Text = com.phone;
        }

        private void pictureBox12_DoubleClick(object sender, EventArgs e)
        {
            patientCommunicator com = new patientCommunicator();
        }

        private void pictureBox6_DoubleClick(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.oogp.com/");
        }

        private void pictureBox9_DoubleClick(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.wisvis.com/");
        }

        /// <summary>
        /// Deletes the read-only account with the literal name "user". A false result is reported
        /// as not deleted, possibly because the user does not exist.
        /// </summary>
        private void button17_Click(object sender, EventArgs e)
        {
            if (admin.deleteReadOnlyUser("user"))
            {
                MessageBox.Show("User \"user\" no longer exists.");
            }
            else
            {
                MessageBox.Show("User not deleted.  User may not exist.");
            }
        }

        /// <summary>
        /// Same version check as button20_MouseDown for the EDR catalog, using chkEdrVS for the
        /// subtype and run code 9.
        /// </summary>
        private void button23_MouseDown(object sender, MouseEventArgs e)
        {
            int productSubtype = 0;

            if (chkEdrVS.Checked)
            {
                productSubtype = 1;
            }

            CrystalBean bean = admin.getCbean(false);
            string results = bean.checkForCatUpdate(CLProduct.ProductType.EDR, productSubtype);
            string result = admin.readINIString(NORMETOAdmin.INI_FID_Types.EDrSettings);

            if (e != null && e.Button.Equals(MouseButtons.Right))
            {
                result = "0";
            }
            if (null == result || result.Equals(""))
            {
                result = "0";
            }

            if (string.Equals(results, result))
            {
                MessageBox.Show("Currently On The Latest Version: " + results, "No Need To Update");
            }
            else
            {
                MessageBox.Show("New Version Available: " + results, "Download New Version");
                run(9, result, results, productSubtype);
            }
        }

        /// <summary>
        /// Same company copy as button16_Click, but into the EDr fields.
        /// </summary>
        private void button21_Click(object sender, EventArgs e)
        {
            Company com = admin.getComp();
            string[] addr = NORMETOAdmin.parseAddr(com.address.Split(new char[] { '\n' }));
            edr_name.Text = com.name;
            edr_address1.Text = addr[0];
            edr_address2.Text = addr[1];
            edr_city.Text = addr[2];
            edr_state.Text = addr[3];
            edr_zip.Text = addr[4];
            edr_phone.Text = com.phone;
        }

        /// <summary>
        /// Unlike the WIS handler, this sets no change flag and does not toggle groupBox1. It
        /// writes the settings and offers the update check when EDr becomes active.
        /// </summary>
        private void edrActive_CheckedChanged(object sender, EventArgs e)
        {
            if (initialLoad)
                return;
            admin.writeINIData(NORMETOAdmin.INI_FID_Types.EDrSettings, getEDrSettings().ToString());
            if (edrActive.Checked)
            {
                if (MessageBox.Show("Check For Updates Now?", "E-Dr Check For Updates.", MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
                {
                    button23_MouseDown(null, null);
                }
            }
        }

        /// <summary>
        /// Same save-then-switch order as wisLoc_SelectedIndexChanged, using edrdata and edrLocID.
        /// The PO box shows order.ponum.
        /// </summary>
        private void edrloc_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (initialLoad)
                return;
            saveEDr();
            edrLocID = getEDrLocID();
            CLOrderSettings order = new CLOrderSettings(edrdata, edrLocID);
            edr_customerid.Text = order.customerid;
            edr_name.Text = order.name;
            edr_address1.Text = order.address1;
            edr_address2.Text = order.address2;
            edr_city.Text = order.city;
            edr_state.Text = order.state;
            edr_zip.Text = order.zip;
            edr_phone.Text = order.phone;
            edr_po_grp.Text = order.ponum;
            edrActive.Checked = order.active;
            edrInactive.Checked = !order.active;
        }

        /// <summary>
        /// Same listing pattern as tabControl2, reading from edrlink into edrLV.
        /// </summary>
        private void edrTC_SelectedIndexChanged(object sender, EventArgs e)
        {
            edrLV.Items.Clear();
            if (edrTC.TabCount != 0 && edrTC.SelectedTab != null)
            {
                string name = edrTC.SelectedTab.Text;
                CLLink[] lnks = CLLink.getSeries(edrlink, name);
                for (int i = 0; i < lnks.Length; i++)
                {
                    ListViewItem item = new ListViewItem(new string[] { lnks[i].series, lnks[i].bc });
                    item.Tag = lnks[i];
                    edrLV.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// ABB version check: the subtype is always 0, the stored version is read from
        /// ABBConciseSettings, and run code 8 is used.
        /// </summary>
        private void button18_MouseDown(object sender, MouseEventArgs e)
        {
            string results = admin.getCbean(false).checkForCatUpdate(CLProduct.ProductType.ABB, 0);
            string result = admin.readINIString(NORMETOAdmin.INI_FID_Types.ABBConciseSettings);

            if (e != null && e.Button.Equals(MouseButtons.Right))
            {
                result = "0";
            }

            if (null == result || result.Equals(""))
            {
                result = "0";
            }

            if (string.Equals(results, result))
            {
                MessageBox.Show("Currently On The Latest Version: " + results, "No Need To Update");
            }
            else
            {
                MessageBox.Show("New Version Available: " + results, "Download New Version");
                run(8, result, results, 0);
            }
        }

        /// <summary>
        /// Refreshes the integration list, then clears the grid one row at a time. Each entry
        /// becomes a row with Read and Write set to true. The cell-change handler is detached while
        /// rows are added, so filling does not raise it. Tag keeps the raw entries in row order for
        /// save().
        /// </summary>
        private void button25_Click(object sender, System.EventArgs e)
        {
            admin.update3rdPartyIntegration();
            while (gridField1.Rows.Count > 0)
                gridField1.Rows.RemoveAt(0);
            string[] enabled = admin.getThirdPartyInfo();
            gridField1.CurrentCellChanged -= new System.EventHandler(this.GridField1_CurrentCellChanged);
            for (int i = 0; i < enabled.Length; i++)
            {
                System.Data.DataRow row = gridField1.getNewRow();
                row["Name"] = CNIcomponent.getStrFromXML(enabled[i], "a");
                row["Read"] = true;
                row["Write"] = true;
                gridField1.addRow(row);
            }
            gridField1.CurrentCellChanged += new System.EventHandler(this.GridField1_CurrentCellChanged);
            gridField1.Tag = enabled;
        }

        private void button26_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Joins the two address lines into one field and trims the result, so an empty second line
        /// leaves no trailing space. A zip longer than five characters is split. For example,
        /// "123456789" becomes "12345" and "6789", and "12345-6789" leaves "-6789" in the zip+4
        /// box.
        /// </summary>
        private void btnCsOffice_Click(object sender, System.EventArgs e)
        {
            Company com = admin.getComp();
            string[] addr = NORMETOAdmin.parseAddr(com.address.Split(new char[] { '\n' }));
            csOfficeName.Text = com.name;
            csOfficeAddress.Text = (addr[0] + " " + addr[1]).Trim();
            csOfficeCity.Text = addr[2];
            csOfficeState.Text = addr[3];
            csOfficeZip.Text = addr[4];
            if (this.csOfficeZip.Text.Length > 5)
            {
                this.csOfficeZip4.Text = this.csOfficeZip.Text.Substring(5);
                this.csOfficeZip.Text = this.csOfficeZip.Text.Substring(0, 5);
            }
            csOfficePhone.Text = com.phone;
        }



        /// <summary>
        /// Does nothing when there are no controls or cslocid is 0. Otherwise, control i is stored
        /// in csxml under a letter from 'a' plus i, followed by the location ID. For example, i = 2
        /// and cslocid 4 give the key "c4". Radio buttons store "1" or "0", and other controls
        /// store their Text.
        /// </summary>
        private void saveCodeSafeVars()
        {
            if ((csControls == null) || (cslocid == 0))
            {
                return;
            }
            else
            {
                for (int i = 0; i < csControls.Length; i++)
                {
                    csxml = CNIcomponent.updateXML(csxml, ((char)('a' + i)).ToString() + cslocid.ToString(),
                        csControls[i] is System.Windows.Forms.RadioButton ? ((System.Windows.Forms.RadioButton)csControls[i]).Checked ? "1" : "0" : csControls[i].Text);
                }
            }
        }
    }
}
