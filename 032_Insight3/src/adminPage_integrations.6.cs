/*
 * Loads and drives the integrations admin page. run() fills the lab, DVI, third-party, frame,
 * contact, per-product order settings, tablet and link-tab controls from admin data while
 * initialLoad suppresses the ogpLoc change handler. List view handlers open editor dialogs, clear
 * link bill codes or delete tablet documents, then refresh their lists. The overloaded run(type,
 * …) methods store the job type, status label and inputs in fields and start a BackgroundWorker.
 * progChange writes string progress into runStatus, and workCompleted branches on runtype to
 * rebuild a product's link tabs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using System.IO;
using System.Collections;


namespace Insight3
{
    /// <summary>
    /// Summary description for adminPage_integrations.
    /// </summary>
    public partial class adminPage_integrations : Callaren.AdminUserControl
    {
        /// <summary>
        /// Toggles groupBox9 between an expanded and a normal layout, using label31's own text ("+"
        /// or "-") as the only record of which state is current. Expanded, the box sits at (5,5)
        /// and fills tabPage5 minus 20 pixels each way; for an 800x600 tab page that gives a
        /// 780x580 box.
        /// </summary>
        private void label31_Click(object sender, EventArgs e)
        {
            if (label31.Text.Equals("+"))
            {
                label31.Text = "-";
                // Brought to front so the enlarged box covers the sibling controls it now
                // overlaps.
                groupBox9.BringToFront();
                groupBox9.Location = new Point(5, 5);
                groupBox9.Size = new Size(tabPage5.Width - 20, tabPage5.Height - 20);
            }
            else
            {
                label31.Text = "+";
                // Collapsing restores the fixed design-time position and size; the z-order raised
                // on expand is left as it is.
                groupBox9.Location = new Point(436, 291);
                groupBox9.Size = new Size(419, 74);
            }
        }

        /// <summary>
        /// Builds one row per patient field, holding the field's display text and a placeholder
        /// token made by wrapping its fid in angle brackets. It then opens adminPage_email_lv
        /// against the control that raised the event. listView3_DoubleClick passes this method as a
        /// delegate to tablet.getSignature.
        /// </summary>
        private void listVariables(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            ArrayList arrayList = new ArrayList();
            Field[] fields = LinkedFields.getPatientFields();
            for (int i = 0; i < fields.Length; i++)
            {
                string[] vals = new string[2];
                vals[0] = fields[i].text;
                // A field whose fid is X produces the token "<X>".
                vals[1] = "<" + fields[i].fid + ">";
                arrayList.Add(vals);
            }
            // ToArray with the string[] element type yields an array that can be cast to
            // string[][]; every row has exactly two entries.
            string[][] patient_fields = (string[][])arrayList.ToArray(System.Type.GetType("System.String[]"));

            // The dialog is created for its effect; no reference to it is kept here.
            new adminPage_email_lv(control, patient_fields, "Insert Fields", 280, null);
        }

        /// <summary>
        /// Acts only when a row is selected; the entered text is handed to the addItem callback.
        /// </summary>
        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count != 0)
            {
                admin_pu.find_admin_pu(admin, "Enter text for DVI:", "New DVI Value:", false, addItem, false);
            }
        }

        /// <summary>
        /// Shared double-click handler for several bill-code list views. It maps the sender to a
        /// product type and stores it in currentCLType, with WebSystem for any list view not
        /// matched. The field is set before the dialog opens, so it already holds the right product
        /// when addBillCodeCL is called back.
        /// </summary>
        private void addBillCode_DoubleClick(object sender, EventArgs e)
        {
            ListView lv = (ListView)sender;
            currentCLType = CLProduct.ProductType.WebSystem;
            if (lv == listView2)
                currentCLType = CLProduct.ProductType.Abb;
            else if (lv == listView5)
                currentCLType = CLProduct.ProductType.OptipricingGP;
            else if (lv == wisLV)
                currentCLType = CLProduct.ProductType.Wisdom;
            else if (lv == edrLV)
                currentCLType = CLProduct.ProductType.Edr;
            else if (lv == clxLV)
                currentCLType = CLProduct.ProductType.Luxottica;
            // currentCLType is updated even when nothing is selected, but the bill-code dialog
            // only opens with a selection.
            if (lv.SelectedItems.Count != 0)
            {
                new schedPage_ma_bc(admin, null, addBillCodeCL);
            }
        }

        /// <summary>
        /// Delete-key handler shared by the link list views. It clears the bill code of the first
        /// selected link, saves it for the product mapped from the sender, then re-runs the
        /// matching tab control's SelectedIndexChanged handler to repopulate the list. For
        /// WebSystem no refresh handler is called.
        /// </summary>
        private void clLV_KeyUp(object sender, KeyEventArgs e)
        {
            ListView lv = (ListView)sender;
            CLProduct.ProductType prodType = CLProduct.ProductType.WebSystem;
            if (lv == listView2)
                prodType = CLProduct.ProductType.Abb;
            else if (lv == listView5)
                prodType = CLProduct.ProductType.OptipricingGP;
            else if (lv == wisLV)
                prodType = CLProduct.ProductType.Wisdom;
            else if (lv == edrLV)
                prodType = CLProduct.ProductType.Edr;
            else if (lv == clxLV)
                prodType = CLProduct.ProductType.Luxottica;
            // Requires the list to be visible and at least one selected row. With several rows
            // selected, only the first is changed.
            if (lv.Visible && lv.SelectedItems.Count >= 1 && e.KeyCode.Equals(Keys.Delete))
            {
                // The item's Tag must hold a CLLink; any other object makes this cast throw
                // InvalidCastException.
                CLLink link = (CLLink)lv.SelectedItems[0].Tag;
                // An empty string is what this handler saves as a cleared bill code.
                link.bc = "";
                admin.updateCLLinkBC(prodType, link);
                // The tab-control handlers are invoked directly with null arguments and serve as
                // refresh routines for each product's link list.
                if (prodType == CLProduct.ProductType.Abb)
                    tabControl2_SelectedIndexChanged(null, null);
                else if (prodType == CLProduct.ProductType.OptipricingGP)
                    tabControl4_SelectedIndexChanged(null, null);
                else if (prodType == CLProduct.ProductType.Wisdom)
                    wisTC_SelectedIndexChanged(null, null);
                else if (prodType == CLProduct.ProductType.Edr)
                    edrTC_SelectedIndexChanged(null, null);
                else if (prodType == CLProduct.ProductType.Luxottica)
                    clxTC_SelectedIndexChanged(null, null);
            }
        }

        /// <summary>
        /// Opens the signature document editor for the selected row's TabletInfo, which
        /// reloadTabletInfo stores in each item's Tag. createTabletInfo and listVariables are
        /// passed along as delegates.
        /// </summary>
        private void listView3_DoubleClick(object sender, EventArgs e)
        {
            if (listView3.SelectedItems.Count != 0)
            {
                TabletInfo ti = (TabletInfo)listView3.SelectedItems[0].Tag;
                new tablet.getSignature(createTabletInfo, listVariables, ti);
            }
        }

        private void listView3_KeyDown(object sender, KeyEventArgs e)
        {
            // All three conditions must hold: a selected row, exactly the Delete key (KeyData
            // includes modifiers, so Shift+Delete does not match), and a Yes answer. No or Cancel
            // leaves the document in place.
            if (listView3.SelectedIndices.Count != 0 && e.KeyData.Equals(Keys.Delete) && DialogResult.Yes.Equals(MessageBox.Show("Are you sure you want to delete this Document?", "Delete Document?", MessageBoxButtons.YesNoCancel)))
            {
                // The first column holds the id written by reloadTabletInfo via id.ToString();
                // text that is not numeric makes int.Parse throw FormatException.
                int id = int.Parse(listView3.SelectedItems[0].SubItems[0].Text);
                admin.deleteTabletInfo(id);
                // Rebuilds listView3 and the trs array from admin so both reflect the deletion.
                reloadTabletInfo();
            }
        }

        /// <summary>
        /// The selected row index is kept in the doubleClickIndex field, so it is still available
        /// after the popup returns through tabletDefLetter. The choices offered are the trs
        /// documents loaded by reloadTabletInfo.
        /// </summary>
        private void listView4_DoubleClick(object sender, EventArgs e)
        {
            if (listView4.SelectedIndices.Count != 0)
            {
                doubleClickIndex = listView4.SelectedIndices[0];
                admin_pu_cb.find_admin_pu_cb("Which Document To Load By Default?", "Default Document:", tabletDefLetter, trs);
            }
        }
        /// <summary>
        /// Ignored while run() is still populating controls. Otherwise saveOGP is called while
        /// ogpLocID still holds the previously selected location. Only after that is the new
        /// location id read and its settings loaded into the form.
        /// </summary>
        private void ogpLoc_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!initialLoad)
            {
                saveOGP();
                ogpLocID = getOGPLocID();
                // CLOrderSettings reads the values for one location id out of the ogpdata string.
                CLOrderSettings settings = new CLOrderSettings(ogpdata, ogpLocID);
                ogpCustomer.Text = settings.customerid;
                ogpName.Text = settings.name;
                ogpAddr1.Text = settings.address1;
                ogpAddr2.Text = settings.address2;
                ogpCity.Text = settings.city;
                ogpState.Text = settings.state;
                ogpZip.Text = settings.zip;
                ogpPhone.Text = settings.phone;
                ogpActive.Checked = settings.active;
                // The paired radio buttons are set to opposite states.
                ogInactive.Checked = !settings.active;
                ogpShipTo.Text = settings.ponum;
                ogpEmail.Text = settings.email;
                chkOGPVS.Checked = settings.useCatalog2;
            }
        }
        /// <summary>
        /// Joins the values into one CSV line. Each value first passes through
        /// Utilities.validateStrCSV, commas go between values only, and the line ends with CRLF.
        /// For {"a","b"}, with both values passed through unchanged, the result is "a,b\r\n". An
        /// empty array yields just "\r\n".
        /// </summary>
        public virtual string outputResultsCSV(string[] vals)
        {
            StringBuilder strBuild = new StringBuilder();
            int i;
            for (i = 0; i < vals.Length; i++)
            {
                if (i != 0)
                {
                    strBuild.Append(',');
                }
                strBuild.Append(Utilities.validateStrCSV(vals[i]));
            }
            strBuild.Append("\r\n");
            return strBuild.ToString();
        }

        /// <summary>
        /// Double-clicking panel1 reveals button22 and button17 and raises them above overlapping
        /// controls; nothing in this handler hides them again.
        /// </summary>
        private void panel1_DoubleClick(object sender, EventArgs e)
        {
            button22.Visible = true;
            button17.Visible = true;
            button22.BringToFront();
            button17.BringToFront();
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Opens EppointmentWindow for the current admin. An ObjectDisposedException during
        /// creation or Show is swallowed without a message, while any other exception is reported
        /// through Logger.MessageBoxShow.
        /// </summary>
        private void pictureBox7_DoubleClick(object sender, EventArgs e)
        {
            Logger.Write(LoggingLevel.Verbose, "Luxottica Integration picture clicked");
            try
            {
                new EppointmentWindow.EppointmentWindow(admin).Show();
            }
            catch (ObjectDisposedException) { }
            catch (Exception err)
            {
                Logger.MessageBoxShow(err);
            }
        }
        /// <summary>
        /// Receives ReportProgress calls from the workers started by run(type, …). Only string user
        /// states are shown, in whichever label run() assigned to runStatus. The percentage (10 for
        /// success, 20 for failure in the import methods) is not used here.
        /// </summary>
        public virtual void progChange(object sender, ProgressChangedEventArgs e)
        {

            if (e.UserState is string)
            {
                runStatus.Text = (string)e.UserState;
                runStatus.BringToFront();
            }

        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// textBox4 is editable only while radioButton3 is checked; run() sets radioButton3 from
        /// stored data, which triggers this handler.
        /// </summary>
        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            textBox4.ReadOnly = !radioButton3.Checked;
        }

        /// <summary>
        /// Imports bill codes from a fixed-width text file. The first 6 characters are the key and
        /// the rest of the line is the description. An existing bill is updated, otherwise a new
        /// Billing is created, and each line reports 10 on success or 20 on failure with "key desc"
        /// as the status text. Example: "V2020 Frame" gives key "V2020" and description "Frame".
        /// </summary>
        private void readBillCodes(string filename, BackgroundWorker bw)
        {
            try
            {
                string curr;
                TextReader tr = new StreamReader(filename);
                // The bill list is fetched once. A key first created by this import is not in the
                // snapshot, so if it appears again later in the file, it takes the creation branch
                // again.
                Billing[] bills = admin.getBills();
                while ((curr = tr.ReadLine()) != null)
                {
                    try
                    {
                        // A non-empty line shorter than 6 characters makes Substring throw. The
                        // inner catch reports it and moves on to the next line.
                        string key = curr.Substring(0, 6).Trim();
                        string desc = curr.Substring(6).Trim();
                        // Lines whose first 6 characters are blank are skipped without a progress
                        // report.
                        if (key.Equals(""))
                        {
                            continue;
                        }
                        Billing bill = null;
                        for (int i = 0; i < bills.Length; i++)
                        {
                            if (bills[i].billid.Equals(key))
                            {
                                bill = bills[i];
                                break;
                            }
                        }
                        if (bill != null)
                        {
                            bill.description = desc;
                            // updateBill's boolean result selects the progress code: 10 when true,
                            // 20 when false.
                            if (admin.updateBill(bill, key))
                            {
                                bw.ReportProgress(10, key + " " + desc);
                            }
                            else
                            {
                                bw.ReportProgress(20, key + " " + desc);
                            }
                        }
                        else
                        {
                            // New bills use the key as both the first and second constructor
                            // arguments, the file's description, and the fixed values listed here.
                            if (admin.updateBill(new Billing(key, key, desc, (short)0, false, false, 15, "", (short)0, false, false, false, false, "11", "", "", false, "", 1, false, false, false), key))
                            {
                                bw.ReportProgress(10, key + " " + desc);
                            }
                            else
                            {
                                bw.ReportProgress(20, key + " " + desc);
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        MessageBox.Show("Error:  " + err);
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show("Error:  " + err);
            }
        }

        /// <summary>
        /// Imports ICD10 diagnosis codes. Each line is split at its first space into a key and a
        /// description; empty lines and lines with no space or a leading space are skipped. The
        /// first line that gets as far as the i == 0 check deletes all existing ICD10 codes, so a
        /// file with no usable lines leaves the old codes intact. Example: "E11 Some text" gives
        /// key "E11" and description "Some text".
        /// </summary>
        private void readDiagCodes(string filename, BackgroundWorker bw)
        {
            try
            {
                string curr;
                TextReader tr = new StreamReader(filename);
                int i = 0;
                while ((curr = tr.ReadLine()) != null)
                {
                    try
                    {
                        if (String.IsNullOrEmpty(curr))
                        {
                            continue;
                        }
                        int seperator = curr.IndexOf(' ');
                        // IndexOf returns -1 when there is no space and 0 for a leading space;
                        // both would leave an empty key, so the line is skipped.
                        if (seperator < 1)
                        {
                            continue;
                        }
                        string key = curr.Substring(0, seperator).Trim();
                        string desc = curr.Substring(seperator).Trim();
                        if (i == 0)
                        {
                            // This runs only before the first insert, so the import replaces the
                            // ICD10 set rather than appending to it.
                            admin.deleteDiagCodes(DiagCode.diagType.ICD10);
                        }
                        if (!admin.createDiagCode(new DiagCode(key, desc, false, true, "", DiagCode.diagType.ICD10)))
                        {
                            bw.ReportProgress(20, key + " " + desc);
                        }
                        else
                            bw.ReportProgress(10, key + " " + desc);
                        // i is not incremented if an exception was thrown earlier in this
                        // iteration. If deleteDiagCodes throws, the delete is therefore tried
                        // again on the next parsed line.
                        i++;
                    }
                    catch (Exception err)
                    {
                        MessageBox.Show("Error:  " + err);
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show("Error:  " + err);
            }
        }

        /// <summary>
        /// Clears listView3 and refetches the tablet documents into trs, a field that
        /// listView4_DoubleClick also offers as choices. Each row gets id, type, legal, desc and
        /// four upper-cased yes/no flags, with the TabletInfo in Tag. A null result leaves the list
        /// empty.
        /// </summary>
        private void reloadTabletInfo()
        {
            listView3.Items.Clear();
            trs = admin.getTabletInfo();
            if (trs != null)
            {
                for (int i = 0; i < trs.Length; i++)
                {
                    string[] vals = new string[8];
                    vals[0] = trs[i].id.ToString();
                    vals[1] = trs[i].type;
                    vals[2] = trs[i].legal;
                    vals[3] = trs[i].desc;
                    vals[4] = NORMETOAdmin.displayYesNo(trs[i].sig_on_file).ToUpper();
                    vals[5] = NORMETOAdmin.displayYesNo(trs[i].sig_on_file_hipaa).ToUpper();
                    vals[6] = NORMETOAdmin.displayYesNo(trs[i].sig_on_file_primary).ToUpper();
                    vals[7] = NORMETOAdmin.displayYesNo(trs[i].save_file).ToUpper();
                    ListViewItem lvi = new System.Windows.Forms.ListViewItem(vals);
                    lvi.Tag = trs[i];
                    listView3.Items.Add(lvi);
                }
            }
        }

        /// <summary>
        /// Populates every control on the page from admin data. initialLoad stays true until after
        /// LensFerryLoad and OptikamLoad, so ogpLoc selection changes made while loading do not
        /// save or reload settings.
        /// </summary>
        public virtual void run()
        {
            initialLoad = true;
            // manids and xmls run in parallel with comboBox1's items: index i in each belongs to
            // lab i.
            manids = new ArrayList();
            xmls = new ArrayList();
            string[] labs = admin.getLabs();
            for (int i = 0; i < labs.Length; i++)
            {
                comboBox1.Items.Add(CNIcomponent.getStrFromXML(labs[i], "a"));
                manids.Add(CNIcomponent.getStrFromXML(labs[i], "b"));
                // xmls gets an empty entry for every lab, so the index assignment below always has
                // a slot to overwrite.
                xmls.Add("");
            }
            dviDefs1.Items.AddRange(Dvi.edgeOptions);
            dviDefs2.Items.AddRange(Dvi.formOptions);
            dviDefs3.Items.AddRange(Dvi.frameStatusOptions);
            dvis = admin.getDVI();
            for (int i = 0; i < dvis.Length; i++)
            {
                // Only the DVI record whose manid is 1 supplies textBox1's text.
                if (dvis[i].manid == 1)
                {
                    // The TextChanged handler is detached around the programmatic assignment so
                    // loading the value does not fire textBox1_TextChanged.
                    textBox1.TextChanged -= textBox1_TextChanged;
                    textBox1.Text = CNIcomponent.getStrFromXML(dvis[i].xml, "a");
                    textBox1.TextChanged += textBox1_TextChanged;
                }
                string val = CNIcomponent.getStrFromXML(dvis[i].xml, "c");
                if (val != null)
                {
                    // Finds the lab whose "b" value equals this DVI's manid and stores the DVI's
                    // "c" value at that lab's index. Only the first matching lab is used.
                    for (int j = 0; j < labs.Length; j++)
                    {
                        if (CNIcomponent.getIntFromXML(labs[j], "b") == dvis[i].manid)
                        {
                            xmls[j] = val;
                            break;
                        }
                    }
                }
            }
            // button2 is enabled only when at least one lab exists; selecting index 0 can fire
            // comboBox1's selection handler.
            if (comboBox1.Items.Count > 0)
            {
                comboBox1.SelectedIndex = 0;
                button2.Enabled = true;
            }
            string ini = admin.read4PatientCare();
            string dvi = NORMETOAdmin.getIniValue("DVI");
            // A missing or empty DVI INI value falls back to the fixed path shown.
            if (dvi == null || dvi.Equals(""))
            {
                dvi = "C:\\dviremo.xml";
            }
            textBox5.Text = dvi;
            radioButton2.Checked = CNIcomponent.getBoolFromXML(ini, "a");
            thirdPartyCmbBx.Items.AddRange(new String[]{"None", "Demand Force", "Solution Reach", "Total Recall", "4PatientCare", "WebSystem3"});
            String partyGet = CNIcomponent.getStrFromXML(ini, "thirdparty");
            if (!string.IsNullOrEmpty(partyGet))
                thirdPartyCmbBx.SelectedItem = partyGet;
            String satisfiedGet = CNIcomponent.getStrFromXML(ini, "satisfied");
            if (!string.IsNullOrEmpty(satisfiedGet))
            {
                // "1" checks the yes radio button and "0" checks the no radio button; any other
                // stored value leaves both as they were.
                if (satisfiedGet.Equals("1"))
                    satisfiedYesRadBtn.Checked = true;
                else if (satisfiedGet.Equals("0"))
                    satisfiedNoRadBtn.Checked = true;
            }
            // Entries may be XML carrying an "a" element or plain strings. A leading "*" is
            // removed, so "*Ordered" is listed as "Ordered".
            string[] frames = admin.readFramesPageDefaults()[10];
            for (int i = 0; i < frames.Length; i++)
            {
                string ele = CNIcomponent.getStrFromXML(frames[i], "a");
                if (ele != null)
                {
                    if (ele.StartsWith("*"))
                    {
                        comboBox4.Items.Add(ele.Substring(1));
                    }
                    else
                    {
                        comboBox4.Items.Add(ele);
                    }
                }
                else
                {
                    comboBox4.Items.Add(frames[i]);
                }
            }
            // Contact defaults are plain strings with the same "*" handling.
            string[] conts = admin.readCLOrderDefaults()[2];
            for (int i = 0; i < conts.Length; i++)
            {
                if (conts[i].StartsWith("*"))
                {
                    comboBox5.Items.Add(conts[i].Substring(1));
                }
                else
                {
                    comboBox5.Items.Add(conts[i]);
                }
            }
            // The saved "b" and "c" values select the combo entry with exactly equal text,
            // compared after the "*" was removed. If nothing matches, no entry is selected.
            string fileIn = CNIcomponent.getStrFromXML(ini, "b");
            if (fileIn != null)
            {
                for (int i = 0; i < comboBox4.Items.Count; i++)
                {
                    if (comboBox4.Items[i].ToString().Equals(fileIn))
                    {
                        comboBox4.SelectedIndex = i;
                        break;
                    }
                }
            }
            fileIn = CNIcomponent.getStrFromXML(ini, "c");
            if (fileIn != null)
            {
                for (int i = 0; i < comboBox5.Items.Count; i++)
                {
                    if (comboBox5.Items[i].ToString().Equals(fileIn))
                    {
                        comboBox5.SelectedIndex = i;
                        break;
                    }
                }
            }
            string eyecor = admin.readEyeCor();
            radioButton3.Checked = CNIcomponent.getBoolFromXML(eyecor, "a");
            textBox4.Text = CNIcomponent.getStrFromXML(eyecor, "b");
            // When an EyeCor INI value exists, it overrides the "b" value just loaded, even if it
            // is an empty string, since only null is tested.
            string eyecorini = NORMETOAdmin.getIniValue("EyeCor");
            if (eyecorini != null)
            {
                textBox4.Text = eyecorini;
            }
            // For each product the same steps follow: load its INI string into a field, set its
            // location id to 1, parse CLOrderSettings for that id and copy the values into the
            // product's controls. The data and location fields are what later location changes and
            // saves work from.
            abbdata = admin.getINIData(NORMETOAdmin.INI_FID_Types.ABB);
            abbLocID = 1;
            CLOrderSettings settings = new CLOrderSettings(abbdata, abbLocID);
            abb_customerid.Text = settings.customerid;
            abb_Name.Text = settings.name;
            abb_address1.Text = settings.address1;
            abb_address2.Text = settings.address2;
            abb_city.Text = settings.city;
            abb_state.Text = settings.state;
            abb_zipcode.Text = settings.zip;
            abb_phone.Text = settings.phone;
            abb_ponum.Text = settings.ponum;
            abb_shipto.Text = settings.password;
            abbActive.Checked = settings.active;
            abbInactive.Checked = !settings.active;
            chkAbbVS.Checked = settings.useCatalog2;
            // The same load sequence repeats for the ogp, wis, edr and clx data, each with its own
            // set of controls.
            ogpdata = admin.getINIData(NORMETOAdmin.INI_FID_Types.OPTIPRICING_GP);
            ogpLocID = 1;
            settings = new CLOrderSettings(ogpdata, ogpLocID);
            ogpCustomer.Text = settings.customerid;
            ogpName.Text = settings.name;
            ogpAddr1.Text = settings.address1;
            ogpAddr2.Text = settings.address2;
            ogpCity.Text = settings.city;
            ogpState.Text = settings.state;
            ogpZip.Text = settings.zip;
            ogpPhone.Text = settings.phone;
            ogpActive.Checked = settings.active;
            ogpShipTo.Text = settings.ponum;
            ogpEmail.Text = settings.email;
            chkOGPVS.Checked = settings.useCatalog2;
            wisdata = admin.getINIData(NORMETOAdmin.INI_FID_Types.WIS);
            wisLocID = 1;
            settings = new CLOrderSettings(wisdata, wisLocID);
            wisAcct.Text = settings.customerid;
            wisName.Text = settings.name;
            wisAddr1.Text = settings.address1;
            wisAddr2.Text = settings.address2;
            wisCity.Text = settings.city;
            wisState.Text = settings.state;
            wisZip.Text = settings.zip;
            wisPhone.Text = settings.phone;
            wisPass.Text = settings.password;
            wisActive.Checked = settings.active;
            wisEmail.Text = settings.email;
            wisShipTo.Text = settings.ponum;
            chkWisVS.Checked = settings.useCatalog2;
            edrdata = admin.getINIData(NORMETOAdmin.INI_FID_Types.EDR);
            edrLocID = 1;
            settings = new CLOrderSettings(edrdata, edrLocID);
            edr_customerid.Text = settings.customerid;
            edr_name.Text = settings.name;
            edr_address1.Text = settings.address1;
            edr_address2.Text = settings.address2;
            edr_city.Text = settings.city;
            edr_state.Text = settings.state;
            edr_zip.Text = settings.zip;
            edr_po_grp.Text = settings.ponum;
            edr_phone.Text = settings.phone;
            edrActive.Checked = settings.active;
            edrInactive.Checked = !settings.active;
            clxdata = admin.getINIData(NORMETOAdmin.INI_FID_Types.Luxottica);
            clxLocID = 1;
            settings = new CLOrderSettings(clxdata, clxLocID);
            clxAcct.Text = settings.customerid;
            clxName.Text = settings.name;
            clxAddress1.Text = settings.address1;
            clxAddress2.Text = settings.address2;
            clxCity.Text = settings.city;
            clxState.Text = settings.state;
            clxZip.Text = settings.zip;
            clxPhone.Text = settings.phone;
            clxPassword.Text = settings.password;
            clxActive.Checked = settings.active;
            clxEmail.Text = settings.email;
            clxShipTo.Text = settings.ponum;
            clxCatalog2.Checked = settings.useCatalog2;


            // With multiple locations, the location labels and pickers are shown and each picker
            // is filled by admin.setLocs. Otherwise comboBox3's handler is invoked directly.
            if (admin.multiLocation)
            {
                label53.Visible = true;
                label39.Visible = true;
                label35.Visible = true;
                label53.Visible = true;
                wisLoc.Visible = true;
                label121.Visible = true;
                abbLoc.Visible = true;
                ogpLoc.Visible = true;
                comboBox2.Visible = true;
                edrLoc.Visible = true;
                M2MLoc.Visible = true;
                clxLoc.Visible = true;
                label129.Visible = true;

                admin.setLocs(abbLoc, false, false, 1);
                admin.setLocs(ogpLoc, false, false, 1);
                admin.setLocs(wisLoc, false, false, 1);
                admin.setLocs(edrLoc, false, false, 1);
                admin.setLocs(clxLoc, false, false, 1);
                admin.setLocs(M2MLoc, false, false, 1);
                admin.setLocs(comboBox2, false, false, 1);
            }
            else
                comboBox3_SelectedIndexChanged(null, null);
            LensFerryLoad();
            OptikamLoad();
            // From here on, selection changes trigger the normal handlers again.
            initialLoad = false;
            // The four tablet signature options are read from the CLIENT_OPTIONS data at positions
            // 0 through 3.
            string tabletSettings = admin.getINIData(NORMETOAdmin.INI_FID_Types.CLIENT_OPTIONS);
            addTabletSettings("Sig On File", tabletSettings, 0);
            addTabletSettings("HIPAA Sig On File", tabletSettings, 1);
            addTabletSettings("Primary Sig On File", tabletSettings, 2);
            addTabletSettings("Files Tab", tabletSettings, 3);
            reloadTabletInfo();

            // For each product, the link names from CLLink.getMans become one TabPage each. The
            // product's refresh handler is then called directly with nulls to fill the list for
            // the selected tab.
            abblink = admin.getCLLink(CLProduct.ProductType.Abb);
            string[] links = CLLink.getMans(abblink);
            for (int i = 0; i < links.Length; i++)
            {
                tabControl2.TabPages.Add(new TabPage(links[i]));
            }
            tabControl2_SelectedIndexChanged(null, null);
            ogplink = admin.getCLLink(CLProduct.ProductType.OptipricingGP);
            links = CLLink.getMans(ogplink);
            for (int i = 0; i < links.Length; i++)
            {
                tabControl4.TabPages.Add(new TabPage(links[i]));
            }
            tabControl4_SelectedIndexChanged(null, null);
            wislink = admin.getCLLink(CLProduct.ProductType.Wisdom);
            links = CLLink.getMans(wislink);
            for (int i = 0; i < links.Length; i++)
            {
                wisTC.TabPages.Add(new TabPage(links[i]));
            }
            wisTC_SelectedIndexChanged(null, null);

            edrlink = admin.getCLLink(CLProduct.ProductType.Edr);
            links = CLLink.getMans(edrlink);
            for (int i = 0; i < links.Length; i++)
            {
                edrTC.TabPages.Add(new TabPage(links[i]));
            }
            edrTC_SelectedIndexChanged(null, null);

            clxlink = admin.getCLLink(CLProduct.ProductType.Luxottica);
            links = CLLink.getMans(clxlink);
            for (int i = 0; i < links.Length; i++)
            {
                clxTC.TabPages.Add(new TabPage(links[i]));
            }
            clxTC_SelectedIndexChanged(null, null);

        }

        /// <summary>
        /// Prepares and starts a file-based background job. Type 4 reports to label5 and copies the
        /// two combo texts into fields on the UI thread before the worker starts. Type 10 reports
        /// to abbStatus, and every other type reports to label9.
        /// </summary>
        private void run(int type, string filename)
        {
            runtype = type;
            if (runtype == 4)
            {
                runStatus = label5;
                contStatus = comboBox5.Text;
                frameStatus = comboBox4.Text;
            }
            else if (runtype == 10)
                runStatus = abbStatus;
            else runStatus = label9;

            runfilename = filename;

            // A new worker is created on every call. WorkerReportsProgress must be true, or
            // ReportProgress throws InvalidOperationException.
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(doWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workCompleted);
            bw.WorkerReportsProgress = true;
            bw.ProgressChanged += new ProgressChangedEventHandler(progChange);
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Overload for version and catalog jobs; it always reports to abbStatus and stores the
        /// versions and catalog number in fields before the worker starts.
        /// </summary>
        private void run(int type, string cversion, string nversion, int catalog)
        {
            runtype = type;
            runStatus = abbStatus;
            runCversion = cversion;
            runNversion = nversion;
            runCatalog = catalog;
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(doWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workCompleted);
            bw.WorkerReportsProgress = true;
            bw.ProgressChanged += new ProgressChangedEventHandler(progChange);
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Runs when a worker finishes and branches on the runtype stored when the job started.
        /// Types 3, 6, 7, 9 and 10 reload that product's links, add a tab page per name and refresh
        /// the list. Type 8 returns at once, and any other type does nothing.
        /// </summary>
        private void workCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (runtype == 3)
            {
                abblink = admin.getCLLink(CLProduct.ProductType.Abb);
                string[] links = CLLink.getMans(abblink);
                for (int i = 0; i < links.Length; i++)
                {
                    tabControl2.TabPages.Add(new TabPage(links[i]));
                }
                tabControl2_SelectedIndexChanged(null, null);

            }
            else if (runtype == 6)
            {
                ogplink = admin.getCLLink(CLProduct.ProductType.OptipricingGP);
                string[] links = CLLink.getMans(ogplink);
                for (int i = 0; i < links.Length; i++)
                {
                    tabControl4.TabPages.Add(new TabPage(links[i]));
                }
                tabControl4_SelectedIndexChanged(null, null);
            }
            else if (runtype == 7)
            {
                wislink = admin.getCLLink(CLProduct.ProductType.Wisdom);
                string[] links = CLLink.getMans(wislink);
                for (int i = 0; i < links.Length; i++)
                {
                    wisTC.TabPages.Add(new TabPage(links[i]));
                }
                wisTC_SelectedIndexChanged(null, null);
            }
            else if (runtype == 8)
            {
                return;
            }
            else if (runtype == 9)
            {
                edrlink = admin.getCLLink(CLProduct.ProductType.Edr);
                string[] links = CLLink.getMans(edrlink);
                for (int i = 0; i < links.Length; i++)
                {
                    edrTC.TabPages.Add(new TabPage(links[i]));
                }
                edrTC_SelectedIndexChanged(null, null);

            }
            else if (runtype == 10)
            {
                clxlink = admin.getCLLink(CLProduct.ProductType.Luxottica);
                // An empty link set shows a message asking the user to verify the account and adds
                // no tabs, though the list refresh below still runs.
                if (clxlink.Length == 0)
                    CustomMessageBox.ShowBox("No Catalog was downloaded.", "Please Verify your account information");
                else
                {
                    string[] links = CLLink.getMans(clxlink);
                    for (int i = 0; i < links.Length; i++)
                    {
                        clxTC.TabPages.Add(new TabPage(links[i]));
                    }
                }
                clxTC_SelectedIndexChanged(null, null);
            }
        }
    }
}
