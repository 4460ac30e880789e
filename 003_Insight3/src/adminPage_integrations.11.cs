/*
 * Handles admin-page events for several integrations on a shared partial class: a claims-portal
 * editor, catalog download and address prefill, code-lookup test buttons, a DVI text list, a
 * sign-up request and a QuickBooks_Task setup run. The claims section keeps two list views in
 * step. Selecting a row in the fields list first writes the edit boxes back into the previously
 * loaded row, tracked by lastclaimfield, and then loads the new row. Export and import turn the
 * portal list into plain text: each block is two header lines, then "field,value" lines, then a
 * "------" separator. Most handlers read or write the shared admin object for company, employee,
 * location and INI data, and the QuickBooks completion callback sends its UI work to the main page
 * control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using Microsoft.Win32;

using normeto.libs;
using Callaren;
using System.Reflection;
using normeto.opti.utilities;
using QuickBooks = normeto.libs.QuickBooks;
using File = System.IO.File;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

namespace Insight3
{
    public partial class adminPage_integrations : AdminUserControl
    {
        #region Claims
        /// <summary>
        /// Index of the fields-list row currently loaded into the edit boxes, or -1 when no row is
        /// loaded.
        /// </summary>
        private int lastclaimfield
        {
            get
            {
                return lastclaimfieldPrivate;
            }
            set
            {
                // Setting -1 makes both edit boxes read-only and any other index unlocks them, so
                // resets should go through this setter rather than the backing field.
                claimsPortalField.ReadOnly = claimsPortalValue.ReadOnly = (value == -1);
                lastclaimfieldPrivate = value;
            }
        }



        /// <summary>
        /// Saves edits for the previously loaded row, then loads the new selection. Example: row 2
        /// is loaded and the user clicks row 5. Row 2's two sub-items take the box text, the boxes
        /// then show row 5, and lastclaimfield becomes 5.
        /// </summary>
        private void lvClaimsPortalFields_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The write-back must come before loading, or the text typed for the old row would be
            // replaced by the new row's values and lost.
            if(lastclaimfield != -1)
            {
                lvClaimsPortalFields.Items[lastclaimfield].SubItems[0].Text = claimsPortalField.Text;
                lvClaimsPortalFields.Items[lastclaimfield].SubItems[1].Text = claimsPortalValue.Text;
            }
            // The edit boxes, their labels and button44 are shown only while some row is selected.
            claimsPortalValue.Visible = label125.Visible = claimsPortalField.Visible = label138.Visible = button44.Visible = lvClaimsPortalFields.SelectedItems.Count > 0;
            if (lvClaimsPortalFields.SelectedItems.Count > 0)
            {
                claimsPortalField.Text = lvClaimsPortalFields.SelectedItems[0].SubItems[0].Text;
                claimsPortalValue.Text = lvClaimsPortalFields.SelectedItems[0].SubItems[1].Text;
                // When the selection is just cleared, lastclaimfield keeps its old index, so the
                // next selection change still writes the boxes back into that row.
                lastclaimfield = lvClaimsPortalFields.SelectedItems[0].Index;
            }
        }

        private void lvClaimsPortal_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyData== Keys.Delete && lvClaimsPortal.SelectedItems.Count > 0)
            {
                lvClaimsPortal.Items.Remove(lvClaimsPortal.SelectedItems[0]);
                // The stored oldclaimsIndex is reset because after removal it may no longer point
                // at the same row.
                oldclaimsIndex = -1;
            }
        }

        private void lvClaimsPortalFields_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Delete && lvClaimsPortalFields.SelectedItems.Count > 0)
            {
                lvClaimsPortalFields.Items.Remove(lvClaimsPortalFields.SelectedItems[0]);
                // Resetting to -1 stops the next selection change from writing into a removed or
                // shifted row, and it also locks the edit boxes.
                lastclaimfield = -1;
            }
        }

        private void button47_Click(object sender, EventArgs e) //test resend
        {
            // Saving first makes the ClaimPortal INI data read next match the current list. The
            // form gets those rows as buttons and reports choices back through getFields.
            saveClientPortal();
            cni.claims.sendClaims.sendInfo2020source resendFormSource = new cni.claims.sendClaims.sendInfo2020source();
            var test = normeto.opti.utilities.Utilities.json2obj<string[][]>(admin.getINIData(NORMETOAdmin.INI_FID_Types.ClaimPortal));
            resendFormSource.setButtons(test);
            resendFormSource.setEventHandler(getFields);
            resendFormSource.Show();
        }

        private void getFields(object sender, EventArgs e)
        {
            // The callback carries a string[] in sender rather than in the event args. Each call
            // appends one new portal row built from it.
            lvClaimsPortal.Items.Add(new ListViewItem((string[])sender));
        }

        private void button44_Click(object sender, EventArgs e) 
        {
            // The new row starts with placeholder text, and selecting it fires
            // SelectedIndexChanged, which loads it into the edit boxes for editing.
            ListViewItem lvi = new ListViewItem(new string[] { "Field", "Value" });
            lvClaimsPortalFields.Items.Add(lvi);
            lvi.Selected = true;
        }

        private void button48_Click(object sender, EventArgs e) //test send claim
        {
            HCFA_form3 hcfaform = new Callaren.HCFA_form3(admin);
            // SendClaimPortal is called with null arguments before the form is shown.
            hcfaform.SendClaimPortal(null, null);
            hcfaform.Show();
        }

        /// <summary>
        /// Exports the portal settings returned by saveClientPortal. Each entry writes element 0,
        /// element 1, one "a,b" line per mapped pair, then "------". Example: {"A","B",[["x","1"]]}
        /// becomes the lines A, B, x,1 and ------, which importClaimsFile reads back.
        /// </summary>
        private void button49_Click(object sender, EventArgs e)
        {
            var settings = saveClientPortal();
            var metData = normeto.opti.utilities.Utilities.json2obj<string[][]>(settings);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for(int test = 0; test < metData.Length; test++)
            {
                sb.Append(metData[test][0]).AppendLine();
                sb.Append(metData[test][1]).AppendLine();
                // The third element is itself a serialized string[][] and is decoded separately
                // from the outer JSON.
                var mapFields = normeto.opti.utilities.Utilities.Deserialize<string[][]>(metData[test][2], true);
                foreach(string[] hi in mapFields)
                    sb.Append(hi[0]).Append(",").Append(hi[1]).AppendLine();
                sb.AppendLine("------");
            }
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.DefaultExt = "bak";
            sfd.Title = "Save GarteLix Script File";
            sfd.Filter = "RALNEDOR Script Files (*.cpmscript)|*.cpmscript";
            // Nothing is written if the dialog is cancelled.
            if (System.Windows.Forms.DialogResult.OK == sfd.ShowDialog())
                File.WriteAllText(sfd.FileName, sb.ToString());
        }

        private void other2Tp_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reverses the export. The path comes in sender when it is a string, as button53 passes
        /// it, and otherwise from a file dialog. An empty path, for example from a cancelled
        /// dialog, does nothing.
        /// </summary>
        private void importClaimsFile(object sender, EventArgs e) 
        {
            string fileName = "";
            if (sender is string)
                fileName = (string)sender;
            else
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.DefaultExt = "bak";
                ofd.CheckFileExists = true;
                ofd.Title = "Save GarteLix Script File";
                ofd.Multiselect = false;
                ofd.Filter = "RALNEDOR Script Files (*.cpmscript)|*.cpmscript";
                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    fileName = ofd.FileName;
            }
            if (!string.IsNullOrEmpty(fileName))
            {
                try
                {
                    string data = File.ReadAllText(fileName);
                    StringBuilder serialized = new StringBuilder();
                    // Blocks are split on the same separator the export writes.
                    string[] sources = data.Split(new string[] { "------" }, StringSplitOptions.RemoveEmptyEntries);
                    List<string[]> metData = new List<string[]>();
                    for (int test = 0; test < sources.Length; test++)
                    {
                        if (String.IsNullOrEmpty(sources[test]))
                            continue;
                        string[] sourcesInfo = new string[] { "", "", "" };
                        // Splitting on both CR and LF with RemoveEmptyEntries treats CRLF as one
                        // break and skips blank lines, so the first two non-empty lines are the
                        // header fields and the rest are pairs.
                        string[] typeSource = sources[test].Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                        if (typeSource.Length > 0)
                            sourcesInfo[0] = typeSource[0];
                        if (typeSource.Length > 1)
                            sourcesInfo[1] = typeSource[1];
                        List<string[]> buttonSettings = new List<string[]>();
                        for (int test2 = 2; test2 < typeSource.Length; test2++)
                        {
                            // The line is split at its first comma only, so "x,1,2" gives "x" and
                            // "1,2". Lines without a comma are skipped.
                            var index = typeSource[test2].IndexOf(',');
                            if (index == -1)
                                continue;
                            buttonSettings.Add(new string[] { typeSource[test2].Substring(0, index), typeSource[test2].Substring(index + 1) });
                        }
                        // The pairs are serialized back into one string so each row has the same
                        // three-column shape that the export reads.
                        sourcesInfo[2] = normeto.opti.utilities.Utilities.Serialize(buttonSettings.ToArray());
                        metData.Add(sourcesInfo);
                    }
                    // The list is replaced only after the whole file has parsed. An exception
                    // earlier leaves the existing rows as they were.
                    oldclaimsIndex = -1;
                    lvClaimsPortal.Items.Clear();
                    foreach (string[] lvItem in metData)
                    {
                        ListViewItem lvi = new ListViewItem(lvItem);
                        lvClaimsPortal.Items.Add(lvi);
                    }
                }
                catch(Exception)
                {
                    // Any read or parse failure is reported with this single message.
                    MessageBox.Show("Bad File Data");
                }
            }
        }

        private void button53_Click(object sender, EventArgs e)
        {
            // The sample file is downloaded first, and its name is then passed as sender so the
            // import skips the dialog.
            fileDownload.downloadFiles(new string[] { "sample.cpmscript.txt" }, true, true, false, null, null);
            importClaimsFile("sample.cpmscript.txt", null);
        }
        #endregion

        #region CLX Orders
        private void pictureBox22_DoubleClick(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.clxsystem.com/");
        }

        /// <summary>
        /// A client ID is required. Otherwise a download is offered on right-click, when the
        /// catalog list is empty, or when checkForCatalogUpdate reports an update.
        /// </summary>
        private void button52_MouseDown(object sender, MouseEventArgs e)
        {
            if (String.IsNullOrEmpty(clxAcct.Text))
            {
                var downnload = CustomMessageBox.ShowBox("Client ID is required", "Client ID is a required field for Catalog Downloads");
            }
            else
            {
                // Because of short-circuit evaluation, the update check runs only when neither
                // earlier condition holds. The null test lets the handler be called with null
                // event args.
                bool download = (e != null && e.Button.Equals(MouseButtons.Right)) || clxLV.Items.Count == 0 ||
                    normeto.opti.clx.CLXOrders.checkForCatalogUpdate(clxAcct.Text);
                if (download)
                {
                    var result = CustomMessageBox.ShowBox("Catalog Download?", "Download the latest CLX Catalog? (Check with CLX for updates when new catalogs are available)", new[] { "Yes", "No" }, 2);
                    if (result == 1)
                        run(10, clxAcct.Text);
                }
                else
                    CustomMessageBox.ShowBox("No Catalog Changes Available", "Currently on the latest catalog");
            }
        }

        private void button51_Click(object sender, EventArgs e)
        {
            Company mycomp = admin.getComp();
            string[] defaultAddress = NORMETOAdmin.parseAddr(mycomp.address.Split('\n'));
            clxName.Text = mycomp.name;
            clxAddress1.Text = defaultAddress[0];
            clxAddress2.Text = defaultAddress[1];
            clxCity.Text = defaultAddress[2];
            clxState.Text = defaultAddress[3];
            clxZip.Text = defaultAddress[4];
            clxPhone.Text = mycomp.phone;
        }
        #endregion

        #region CodeSafe
        private void cdDrEmail_TextChanged(object sender, EventArgs e)
        {
            // Copies the doctor email into the contact email on every change, overwriting anything
            // typed there.
            cdContactEmail.Text = cdDrEmail.Text;
        }

        private void button37_Click_1(object sender, EventArgs e)
        {
            Company mycomp = admin.getComp();
            string[] defaultAddress = NORMETOAdmin.parseAddr(mycomp.address.Split('\n'));
            cdAddress.Text = (defaultAddress[0] + " " + defaultAddress[1]).Trim();
            cdCity.Text = defaultAddress[2];
            cdState.Text = defaultAddress[3];
            cdZip.Text = defaultAddress[4];
        }
        #endregion

        #region DVI
        private void button18_Click(object sender, EventArgs e) //add text
        {
            // The prompt's text becomes a new row with an empty second column. saveDVIInfo runs
            // after each list change so edits are kept at once.
            admin_pu textBox = admin_pu.find_admin_pu(admin, "Insert Text", "Insert Text", false, null, false, true, null);
            listView1.Items.Add(new ListViewItem(new String[] { textBox.textBox1.Text, "" }));
            saveDVIInfo();
        }

        private void button54_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedIndices.Count > 0) listView1.Items.RemoveAt(listView1.SelectedIndices[0]);
            saveDVIInfo();
        }

        private void button55_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedIndices.Count > 0)
            {
                int selectedIndex = listView1.SelectedIndices[0];
                foreach (ListViewItem item in listView1.Items)
                    if (selectedIndex == item.Index)
                    {
                        // The "*" prefix marks one row. It is toggled on the selected row and
                        // stripped from every other row, so at most one row is marked. Example:
                        // with "A" and "*B", selecting A gives "*A" and "B".
                        if (!item.SubItems[0].Text.StartsWith("*")) item.SubItems[0].Text = "*" + item.SubItems[0].Text;
                        else item.SubItems[0].Text = item.SubItems[0].Text.Substring(1);
                    }
                    else
                    {
                        if (item.SubItems[0].Text.StartsWith("*")) item.SubItems[0].Text = item.SubItems[0].Text.Substring(1);
                    }
            }
            saveDVIInfo();
        }
        private void button19_Click(object sender, EventArgs e)
        {
            // The button text holds the state. Copy saves the xmls entry for the current combo
            // index, and Paste writes it to whatever index is current then and reloads through
            // tabControl1_SelectedIndexChanged.
            if (button19.Text.Equals("Copy"))
            {
                temp_dvi_xml = xmls[comboBox1.SelectedIndex];
                button19.Text = "Paste";
            }
            else
            {
                button19.Text = "Copy";
                xmls[comboBox1.SelectedIndex] = temp_dvi_xml;
                tabControl1_SelectedIndexChanged(null, null);
            }
        }

        #endregion

        #region Glimpse

        private void button56_Click(object sender, EventArgs e)
        {
            Company mycomp = admin.getComp();
            txt_GlimpsePractice.Text = mycomp.name;

            // Only the first phone number is used. The name and email fields are left as they are
            // when there is no current employee.
            List<string> phone_numbers = mycomp.getPhoneNumberList();
            if (phone_numbers != null && phone_numbers.Count > 0)
                txt_GlimpsePhone.Text = phone_numbers[0];

            if (admin.currentEmp != null)
            {
                Employee curemp = admin.currentEmp;
                txt_GlimpseFirst.Text = curemp.first;
                txt_GlimpseLast.Text = curemp.last;
                txt_GlimpseEmail.Text = curemp.email;
            }
        }

        public class GlimpseResponse
        {
            public int success { get; set; }

            public string msg { get; set; }

            public string url { get; set; }

            public override string ToString()
            {
                // Example: success 1 with no msg gives "Success", and success 0 with msg "x" gives
                // "Failed: 0 x".
                return (success == 1 ? "Success" : "Failed: " + success) + (String.IsNullOrEmpty(msg) ? "" : " " + msg);
            }
        }
        public class GlimpseResponseArray
        {
            public List<GlimpseResponse> MyArray { get; set; }
        }
        public class GlimpseLocation
        {
            public int lid { get; set; }
            public string location { get; set; }
            public int emr { get; set; }
            public string abb { get; set; }
        }
        /// <summary>
        /// Its properties mirror the JSON keys that button57 writes by hand.
        /// </summary>
        public class GlimpseRequest
        {
            public int check { get; set; }
            public string source { get; set; }
            public int pid { get; set; }
            public string practice { get; set; }
            public string first { get; set; }
            public string last { get; set; }
            public string email { get; set; }
            public string phone { get; set; }
            public string website { get; set; }
            public string groups { get; set; }
            public int accountType { get; set; }
            public List<GlimpseLocation> locations { get; set; }
        }

        private void button57_Click(object sender, EventArgs e)
        {
            // Fields are checked in this order, and the first empty one gets focus and stops the
            // request.
            Control[] reqFields = new Control[] { txt_GlimpsePractice, txt_GlimpseFirst, txt_GlimpseLast, txt_GlimpseEmail, txt_GlimpsePhone };
            foreach (Control reqField in reqFields)
                if (String.IsNullOrEmpty(reqField.Text))
                {
                    CustomMessageBox.ShowBox("Missing Required Field", "Required Field missing");
                    reqField.Focus();
                    return;
                }

            string url = "http://www.glimpselive.com/info/ajax/sign-up.php";
            NORMETOLocation[] locs = admin.getLocs(false, false);
            // With no locations, a single "Primary" location is sent, so the array always has at
            // least one object.
            if (locs.Length == 0)
                locs = new NORMETOLocation[] { new NORMETOLocation(1, "Primary") };
            StringBuilder locString = new StringBuilder();
            locString.Append('[');
            for (int i = 0; i < locs.Length; i++)
            {
                locString.Append("{ \"lid\": 0, \"location\": \"" + locs[i].name + "\", \"emr\": 3, \"abb\": \"\" },");
            }
            // Drops the comma after the last object. This relies on locs being non-empty, which
            // the step above ensures.
            locString.Length = locString.Length - 1;
            locString.Append(']');
            string data = "{ \"check\": 0, \"source\": \"ralnedor\", \"pid\": 0, \"practice\":\"" + txt_GlimpsePractice.Text + "\", \"first\": \"" +
                txt_GlimpseFirst.Text + "\", \"last\": \"" + txt_GlimpseLast.Text + "\", \"email\": \"" + txt_GlimpseEmail.Text +
                "\", \"phone\": \"" + txt_GlimpsePhone.Text + "\", \"website\": \"" + (string.IsNullOrEmpty(txt_Glimpse_web.Text) ? "" : txt_Glimpse_web.Text) +
                "\", \"groups\": \"\", \"accountType\": 2, \"locations\": " + locString.ToString() + " }";

            string type = "application/json";

            string result = normeto.opti.utilities.Utilities.sendWebData(url, "POST", data, type, null, new string[][] { new string[] { "Authorization", "YOUR_GLIMPSE_AUTHORIZATION" } });

            // This stays empty unless a non-empty response array parses, so an empty "b" part is
            // stored on failure.
            string glimpseResponse = "";
            try
            {
                var responses = normeto.opti.utilities.Utilities.json2obj<GlimpseResponse[]>(result);
                if (responses != null && responses.Length > 0)
                {
                    glimpseResponse = result;
                    // On success without a message, the current time is shown as the message.
                    if (responses[0].success == 1 && string.IsNullOrEmpty(responses[0].msg))
                        responses[0].msg = DateTime.Now.ToString();
                    label20.Text = responses[0].ToString();
                    // The button is disabled after any parsed response, including a failure code.
                    button57.Enabled = false;
                }
            }
            catch (Exception)
            {
                label20.Text = "Error: Please try again later";
            }
            // The request and response are stored whether or not the call succeeded, the request
            // under "a" and the response under "b".
            admin.writeINIData(NORMETOAdmin.INI_FID_Types.Glimpse, normeto.libs.CNIcomponent.makexml(data, "a") + normeto.libs.CNIcomponent.makexml(glimpseResponse, "b"));
        }

        private void label29_Click(object sender, EventArgs e)
        {

        }

        private void lbl_Glimpse_Click(object sender, EventArgs e)
        {

        }

        private void txt_Glimpse_web_TextChanged(object sender, EventArgs e)
        {

        }

        private void txt_GlimpsePhone_TextChanged(object sender, EventArgs e)
        {

        }

        private void label22_Click(object sender, EventArgs e)
        {

        }

        private void txt_GlimpseEmail_TextChanged(object sender, EventArgs e)
        {

        }

        private void txt_GlimpseLast_TextChanged(object sender, EventArgs e)
        {

        }

        private void txt_GlimpsePractice_TextChanged(object sender, EventArgs e)
        {

        }

        private void label25_Click(object sender, EventArgs e)
        {

        }

        private void txt_GlimpseFirst_TextChanged(object sender, EventArgs e)
        {
        }
        #endregion

        #region Verified
        private void label5_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking the label reveals two group boxes that are otherwise hidden.
            groupBox5.Visible = true;
            groupBox14.Visible = true;
        }

        private void label78_DoubleClick(object sender, EventArgs e)
        {
            cniGroupBox1.Visible = true;
        }

        private void pictureBox7_DoubleClick_1(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.glimpselive.com/dashboard/splash.php");
        }

        private void button58_Click(object sender, EventArgs e)
        {
            // Reuses the double-click handler, so the button opens the same page.
            pictureBox7_DoubleClick_1(null, null);
        }

        private void pictureBox23_DoubleClick(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.demandforce.com");
        }
        #endregion

        #region SRFID
        private void button59_Click(object sender, EventArgs e)
        {
            saveSimplyRFID();
        }

        private void SRFIDLOC_Changed(object sender, EventArgs e)
        {
            // Settings are saved before currentLocIDSRFID changes. An ID below 1 means no usable
            // location, and the current ID and display are then left unchanged.
            saveSimplyRFID();
            int LocID = getLocIDSRFID();
            if (LocID < 1)
                return;
            currentLocIDSRFID = LocID;
            string info = admin.getThirdPartyEmployee(NORMETOAdmin.ThirdPartyEmpTable.simplyrfid, LocID);
            displaySRFID(info);
        }

        #endregion

        #region Codesafe DVI

        private void pictureBox11_DoubleClick(object sender, EventArgs e)
        {
            button27.Enabled = true;
        }

        //Codesafe DVI
        private void button31_Click(object sender, EventArgs e)
        {
            // A new CodeSafe is built from the current key and office fields on each click, so
            // edits take effect without saving. The query uses a fixed sample code.
            normeto.opti.codesafe.CodeSafe CSDVI = new normeto.opti.codesafe.CodeSafe(csUserKey.Text, csOfficeAddress.Text, csOfficeZip.Text, csOfficeZip4.Text);
            string[][] ans = CSDVI.cptsForICD10("H40.001");
            if(ans != null && ans.Length > 0)
            {
                StringBuilder sb = new StringBuilder();
                foreach (string[] a in ans)
                    sb.Append(a[0] + " " + a[1]).AppendLine();
                CustomMessageBox.ShowBox("Possible CPTS", sb.ToString());
            }
        }
        private void button32_Click(object sender, EventArgs e)
        {
            normeto.opti.codesafe.CodeSafe CSDVI = new normeto.opti.codesafe.CodeSafe(csUserKey.Text, csOfficeAddress.Text, csOfficeZip.Text, csOfficeZip4.Text);
            string[][] ans = CSDVI.getDocsForCPT("92132");
            if (ans != null && ans.Length > 0)
            {
                StringBuilder sb = new StringBuilder();
                foreach (string[] a in ans)
                {
                    // Columns are joined with " | " only between values, with none before the
                    // first.
                    for (int test = 0; test < a.Length; test++)
                    {
                        if (test != 0)
                            sb.Append(" | ");
                        sb.Append(a[test]);
                    }
                    sb.AppendLine();
                }
                CustomMessageBox.ShowBox("Possible Docs", sb.ToString());
            }
        }
        private void button33_Click(object sender, EventArgs e)
        {
            normeto.opti.codesafe.CodeSafe CSDVI = new normeto.opti.codesafe.CodeSafe(csUserKey.Text, csOfficeAddress.Text, csOfficeZip.Text, csOfficeZip4.Text);

            string cpt = "92132";
            string ans = CSDVI.lookupCPTs(cpt);
            if (!string.IsNullOrEmpty(ans))
            {
               CustomMessageBox.ShowBox(cpt, ans);
            }
        }
        private void button34_Click(object sender, EventArgs e)
        {
            normeto.opti.codesafe.CodeSafe CSDVI = new normeto.opti.codesafe.CodeSafe(csUserKey.Text, csOfficeAddress.Text, csOfficeZip.Text, csOfficeZip4.Text);
            string icd = "H40.001";
            string[][]ans = CSDVI.cptsForICD10(icd);
            if (ans != null && ans.Length > 0)
            {
                StringBuilder sb = new StringBuilder();
                foreach (string[] a in ans)
                    sb.Append(a[0] + " " + a[1]).AppendLine();
                CustomMessageBox.ShowBox("Possible CPTS", sb.ToString());
            }
        }
        private void button35_Click(object sender, EventArgs e)
        {
            normeto.opti.codesafe.CodeSafe CSDVI = new normeto.opti.codesafe.CodeSafe(csUserKey.Text, csOfficeAddress.Text, csOfficeZip.Text, csOfficeZip4.Text);

            string icd = "H40.001";
            string ans = CSDVI.lookupICD10(icd);
            if (!string.IsNullOrEmpty(ans))
            {
                CustomMessageBox.ShowBox(icd, ans);
            }
        }

        private void csUserKey_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl, Alt and Shift held together reveal panel2 and make the key field editable.
            if(e.Control && e.Alt && e.Shift)
            { 
                panel2.Visible = true;
                csUserKey.ReadOnly = false;
            }
        }

        private void button36_Click(object sender, EventArgs e)
        {
            // The form is given the account id from the update data, the location id and the
            // office fields.
            normeto.opti.codesafe.CodeSafeForm test = new normeto.opti.codesafe.CodeSafeForm(admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid, getCSLocationID(), csOfficeAddress.Text, csOfficeZip.Text, csOfficeZip4.Text);
            
            test.Show();
        }

        #endregion

        #region QuickBooks
        private void label20_Click(object sender, EventArgs e)
        {

        }
        #endregion

        private void pictureBox10_Click(object sender, EventArgs e)
        {
            tabControl5.SelectedTab = tabPage7;
        }

        private void listView1_VisibleChanged(object sender, EventArgs e)
        {
            // The expand label is shown exactly when the list is visible.
            label63.Visible = listView1.Visible;
        }

        private void label63_Click(object sender, EventArgs e)
        {
            // The label text holds the state. "+" enlarges groupBox2 to 848x531 at (5,5) and
            // brings it to the front, and "-" shrinks it back to 848x183 at (7,366).
            if (label63.Text.Equals("+"))
            {
                groupBox2.Location = new Point(5, 5);
                groupBox2.Size = new Size(848, 531);
                label63.Text = "-";
                groupBox2.BringToFront();
                label64.BringToFront();
            }
            else
            {
                groupBox2.Size = new Size(848, 183);
                groupBox2.Location = new Point(7, 366);
                label63.Text = "+";
            }
        }

        /// <summary>
        /// Runs once per control instance because of qbLoaded. A token with a realmId shows
        /// Granted, and otherwise the authorization button is enabled.
        /// </summary>
        private void QuickBooksLoad()
        {
            if (qbLoaded)
                return;
            //check if RALNEDOR has Authorization
            var token = NORMETOAdmin.Admin.QB_GetClientToken(NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid);
            if (token != null && !string.IsNullOrEmpty(token.realmId))
            {
                lbl_Qb_AuthStatus.Text = "Granted";
                lbl_Qb_AuthStatus.ForeColor = Color.Green;
            }
            else
            {
                btn_Qb_AuthAccess.Enabled = true;
            }
            qbLoaded = true;
        }

        #region QuickBook Controls
        private void btn_Qb_AuthAccess_Click(object sender, EventArgs e)
        {
            // Both buttons share this one task object and differ only in the fourth TaskData
            // argument. The busy check stops a second run while one is in progress.
            QuickBooks.QuickBooks_Task task = QuickBooks.QuickBooks_Task.SetupAndRunApp_task;
            if (task.isBusy())
            {
                CustomMessageBox.ShowBox("Warning", "QuickBooksOnline setup and run task is already running.", true);
            }
            else
            {
                QuickBooks.QuickBooks_Task.TaskData task_data = new QuickBooks.QuickBooks_Task.TaskData(QuickBooks.QuickBooks_Task.setupAndRunApp, Qb_SetupAndRun_Complete,
                    true, true, qb_forceUpdate_cb.Checked);
                task.runTask(task_data);
            }
        }

        private void btn_Qb_RunApp_Click(object sender, EventArgs e)
        {
            QuickBooks.QuickBooks_Task task = QuickBooks.QuickBooks_Task.SetupAndRunApp_task;
            if (task.isBusy())
            {
                CustomMessageBox.ShowBox("Warning", "QuickBooksOnline setup and run task is already running.", true);
            }
            else
            {
                QuickBooks.QuickBooks_Task.TaskData task_data = new QuickBooks.QuickBooks_Task.TaskData(QuickBooks.QuickBooks_Task.setupAndRunApp, Qb_SetupAndRun_Complete,
                    true, false, qb_forceUpdate_cb.Checked);
                task.runTask(task_data);
            }
        }

        /// <summary>
        /// Completion callback for both buttons. It closes the first LoadingProgressForm found in
        /// ctrlList and then reports errors, all through the main page control's UI thread.
        /// </summary>
        private void Qb_SetupAndRun_Complete(NORMETOTaskData data)
        {
            if (data == null || !(data is QuickBooks.QuickBooks_Task.TaskData))
                return;
            QuickBooks.QuickBooks_Task.TaskData qb_data = (QuickBooks.QuickBooks_Task.TaskData)data;

            LoadingProgressForm loadingProgressForm = null;
            if (qb_data.ctrlList.NotNullOrEmpty())
            {
                foreach (object ctrl in qb_data.ctrlList)
                {
                    if (!(ctrl is LoadingProgressForm))
                        continue;
                    loadingProgressForm = (LoadingProgressForm)ctrl;
                    break;
                }
            }
            if (loadingProgressForm != null)
            {
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(() =>
                {
                    try
                    {
                        if (!loadingProgressForm.IsClosing)
                        {
                            // ProgrammaticClosing is true only while Close runs and is reset right
                            // after it.
                            loadingProgressForm.ProgrammaticClosing = true;
                            loadingProgressForm.Close();
                            loadingProgressForm.ProgrammaticClosing = false;
                        }
                    }
                    catch (Exception) { }
                }));
            }

            // A fatal error takes precedence over a warning. Nothing is shown when the tracker is
            // null or has no message.
            if (NORMETOErrorTracker.containsFatalError(qb_data.errorTracker))
            {
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(() =>
                {
                    CustomMessageBox.ShowBox("Error", "Error: failed to setup and run QuickBooksOnline application" + Environment.NewLine + qb_data.errorTracker.ErrorMsg, true);
                }));
            }
            else if (qb_data.errorTracker != null && !String.IsNullOrEmpty(qb_data.errorTracker.ErrorMsg))
            {
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(() =>
                {
                    CustomMessageBox.ShowBox("Warning", qb_data.errorTracker.ErrorMsg, true);
                }));
            }
        }
        #endregion

        /// <summary>
        /// The values are explicit and start at 1, so each name keeps its number if the members are
        /// reordered.
        /// </summary>
        private enum RunType
        {
            ReadDiagCodes = 1,
            ReadBillCodes = 2,
            GetABBCatalog = 3,
            RunNotifications = 4,
            GetODGCatalog = 5
        }
    }
}
