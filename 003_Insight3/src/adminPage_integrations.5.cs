/*
 * Admin page for lab, catalog and tablet integrations. DVI option values are kept per lab in the
 * xmls array, indexed like comboBox1 and manids. They are edited in memory by addItem and only
 * persisted when button2 writes the dvis array. Long jobs go through run with a numeric code, and
 * the codes used here (1–4) line up with the doWork branches for diagnosis codes, billing codes,
 * the ABB catalog and notifications. Vendor settings getters call their save method first, so the
 * returned string reflects the current controls.
 */
using System;
using System.ComponentModel;
using normeto.libs;
using System.Windows.Forms;
using System.IO;
using Callaren;

namespace Insight3
{
    public partial class adminPage_integrations : AdminUserControl
    {
        /// <summary>
        /// Runs from a button inside an admin_pu popup, found as the sender's parent. It copies the
        /// typed text into the selected row's value column, then stores it in the lab XML. The lab
        /// XML holds one section per tab, keyed by tab number, and within it a key named by the
        /// row's first column.
        /// </summary>
        private void addItem(object sender, EventArgs e)
        {
            // The popup can raise this after the page has gone away, so nothing is touched on a
            // disposed control.
            if (IsDisposed || Disposing) return;
            admin_pu p = (admin_pu)((Control)sender).Parent;
            string txt = p.textBox1.Text;
            // The text is read before Close so it survives the popup being closed.
            p.Close();
            if (listView1.SelectedItems != null && listView1.SelectedItems.Count > 0
                && listView1.SelectedItems[0].SubItems != null && listView1.SelectedItems[0].SubItems.Count > 1)
                listView1.SelectedItems[0].SubItems[1].Text = txt;
            // Tab keys are 1-based: the first tab (index 0) stores its values under "1".
            int tab = tabControl1.SelectedIndex + 1;
            string xml = xmls[comboBox1.SelectedIndex];
            string sqlxml = CNIcomponent.getStrFromXML(xml, tab.ToString());
            // A lab with no section for this tab yet starts from an empty string, so updateXML
            // never gets null.
            if (sqlxml == null) sqlxml = string.Empty;
            if (listView1.SelectedItems != null && listView1.SelectedItems.Count > 0
                && listView1.SelectedItems[0].SubItems != null && listView1.SelectedItems[0].SubItems.Count > 0)
                sqlxml = CNIcomponent.updateXML(sqlxml, listView1.SelectedItems[0].SubItems[0].Text, txt);
            // The edited section goes back under the tab key, and the result replaces the lab's
            // entry in xmls. Nothing is saved until button2.
            xml = CNIcomponent.updateXML(xml, tab.ToString(), sqlxml);
            xmls[comboBox1.SelectedIndex] = xml;
        }

        /// <summary>
        /// Adds a name/value row to listView4 from the integer stored under key num. A value of 0
        /// is displayed as 1, so with num 3 and 0 read back the row shows name and "1".
        /// </summary>
        private void addTabletSettings(string name, string xml, int num)
        {
            int i = CNIcomponent.getIntFromXML(xml, num.ToString());
            if (i == 0)
            {
                i = 1;
            }

            String[] col = { name, i.ToString() };

            listView4.Items.Add(new ListViewItem(col));
        }

        private void adminPage_dvi_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Lets the user browse for the Wremo executable, starting in c:\dviremo with that file
        /// name preset. A non-empty file name is placed in textBox1.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            OpenFileDialog oFD = new OpenFileDialog();
            oFD.InitialDirectory = "c:\\dviremo\\";
            oFD.FileName = "Wremo.exe";
            oFD.CheckFileExists = true;
            oFD.ShowDialog(this);
            string remoFile = oFD.FileName;
            if (remoFile != null && !remoFile.Equals(""))
            {
                textBox1.Text = remoFile;
            }
        }
        /// <summary>
        /// Sets keys "l" and "m" of the schedule page definitions to the two check labels. The
        /// write result decides the label12 message.
        /// </summary>
        private void button10_Click(object sender, EventArgs e)
        {
            string xml = admin.readSchedPageDefs();
            xml = CNIcomponent.updateXML(xml, "l", "Check Ins Eligibility");
            xml = CNIcomponent.updateXML(xml, "m", "Check CPT/Wellness");

            if (admin.writeSchedPageDefs(xml))
            {
                label12.Text = "Updated Schedule Flags";
            }
            else
            {
                label12.Text = "Error: Unable To Update Schedule Flags";
            }
        }

        /// <summary>
        /// Offers an ABB catalog download when the server version differs from the stored one.
        /// type_Of_Lab is 1 when chkAbbVS is checked, matching the "abbcat1" catalog name chosen in
        /// doWork.
        /// </summary>
        private void button11_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            CrystalBean cbean = admin.getCbean(false);
            int type_Of_Lab = 0;
            if (chkAbbVS.Checked) type_Of_Lab = 1;
            string nVersion = cbean.checkForCatUpdate(CLProduct.ProductType.ABB, type_Of_Lab);
            string cVersion = admin.readINIString(NORMETOAdmin.INI_FID_Types.ABBConciseVersion);
            // Right-clicking forces the current version to "0", so a download is offered even when
            // already up to date.
            if (e != null && e.Button.Equals(MouseButtons.Right))
            {
                cVersion = "0";
            }
            // A missing stored version is also treated as "0".
            if (cVersion == null || cVersion.Equals(""))
            {
                cVersion = "0";
            }

            if (String.Equals(nVersion, cVersion))
            {
                MessageBox.Show("Currently On The Latest Version: " + nVersion, "No Need To Update");
            }
            else
            {
                int ret = normeto.opti.utilities.CustomMessageBox.ShowBox("Download New Version", "New Version Available: " + nVersion, new string[] { "Cancel", "Download" }, 1);
 
                // Only a return of 2 from the two-button box starts the background update; any
                // other value does nothing.
                if (ret == 2)
                {
                  run(3, cVersion, nVersion, type_Of_Lab);
                }
            }
        }

        private void button12_Click(object sender, EventArgs e)
        {
            Company cBean = admin.getComp();
            string[] a = NORMETOAdmin.parseAddr(cBean.address.Split('\n'));
            abb_Name.Text = cBean.name;
            abb_address1.Text = a[0];
            abb_address2.Text = a[1];
            abb_city.Text = a[2];
            abb_state.Text = a[3];
            abb_zipcode.Text = a[4];
            abb_phone.Text = cBean.phone;
        }

        /// <summary>
        /// getABBSettings runs saveABB before returning abbdata, so the INI receives the values now
        /// in the controls.
        /// </summary>
        private void button14_Click(object sender, EventArgs e)
        {
            admin.writeINIData(NORMETOAdmin.INI_FID_Types.ABBConciseSettings, getABBSettings());
        }

        /// <summary>
        /// Both status combos must have a selection; the first one missing gets the message and
        /// focus. Otherwise a CSV name stamped with today's date is proposed, and run(4) hands the
        /// chosen file to runNotifications in doWork.
        /// </summary>
        private void button15_Click(object sender, EventArgs e)
        {
            if (comboBox4.SelectedIndex == -1)
            {
                MessageBox.Show("Frame Status Must Be Selected.");
                comboBox4.Focus();
            }
            else if (comboBox5.SelectedIndex == -1)
            {
                MessageBox.Show("Contact Status Must Be Selected.");
                comboBox5.Focus();
            }
            else
            {
                SaveFileDialog sFD = new SaveFileDialog();
                sFD.FileName = "notifcations_" + DateTime.Today.ToString("MM_dd_yyyy") + ".csv";
                sFD.ShowDialog(this);
                string fileString = sFD.FileName;
                run(4, fileString);
            }
        }
        /// <summary>
        /// Saves the DVI record for the lab selected in comboBox1. The account, lab, tint flag and
        /// in-memory option XML are combined into one Dvi. manids holds strings parsed to int, at
        /// the same index as comboBox1 and xmls.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            int comboboxIndex = comboBox1.SelectedIndex;
            int manid = int.Parse((String)manids[comboboxIndex]);      
            string xml = xmls[comboboxIndex];
            Dvi d = new Dvi(manid, textBox2.Text, textBox3.Text, xml,chkDVIuseTint.Checked);
            admin.updateDvi(d);
            // An existing entry with the same manid is replaced in place. Otherwise the array
            // grows by one: with 3 entries a 4-element copy is made and the new Dvi goes at index
            // 3.
            bool found = false;
            for (int i = 0; i < dvis.Length; i++)
            {
                if (dvis[i].manid == manid)
                {
                    dvis[i] = d;
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                int size = dvis.Length + 1;
                Dvi[] tmp = new Dvi[size];
                Array.Copy(dvis, 0, tmp, 0, dvis.Length);
                tmp[dvis.Length] = d;
                dvis = tmp;
            }
            // The whole dvis array is written to dvifile after the admin update.
            admin.writeDVISettings(dvifile);
        }

        /// <summary>
        /// A false result is shown as a failure that may be due to an existing user.
        /// </summary>
        private void button22_Click(object sender, EventArgs e)
        {
            if (admin.createReadOnlyUser("user", "password"))
            {
                MessageBox.Show("User created.");
            }
            else
            {
                MessageBox.Show("User not created.  User may already exist.");
            }
        }

        /// <summary>
        /// createTabletInfo receives the captured TabletInfo and listVariables is the second
        /// callback.
        /// </summary>
        private void button24_Click(object sender, EventArgs e)
        {
            new tablet.getSignature(new EventHandler(createTabletInfo), new EventHandler(listVariables), null);
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // Only Yes proceeds; No and Cancel both abort before any file is chosen.
            if (DialogResult.Yes.Equals(MessageBox.Show("Are you sure this will replace all of your current diagnosis codes?", "Replace Codes", MessageBoxButtons.YesNoCancel)))
            {
                OpenFileDialog oFD = new OpenFileDialog();
                oFD.Filter = "Diagnosis Codes File (*.ini)|*.ini";
                oFD.FileName = "FromEyeCORICD.ini";
                DialogResult dr = oFD.ShowDialog(this);
                if (System.Windows.Forms.DialogResult.OK.Equals(dr))
                {
                    // Code 1 makes doWork call readDiagCodes on this file in the background.
                    run(1, oFD.FileName);
                }
            }
        }
        private void button4_Click(object sender, EventArgs e)
        {
            // Only Yes proceeds; the chosen file is handed to run(2), which doWork maps to
            // readBillCodes.
            if (DialogResult.Yes.Equals(MessageBox.Show("Are you sure this will update or create several billing codes?\r\n\r\nFor new Billing Codes it will just create the CPT and description.  You will need to manually set the fee, taxable, group, rslip, full exam, etc.", "Update Codes", MessageBoxButtons.YesNoCancel)))
            {
                OpenFileDialog oFD = new OpenFileDialog();
                oFD.Filter = "Billing Codes File (*.ini)|*.ini";
                oFD.FileName = "FromEyeCORCPT.ini";
                DialogResult dr = oFD.ShowDialog(this);
                if (System.Windows.Forms.DialogResult.OK.Equals(dr))
                {
                    run(2, oFD.FileName);
                }
            }
        }
        /// <summary>
        /// Loads the local medical record template and opens recPage_rfbc with its fields, field
        /// pages and tab pages.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            MedRecTemplate recTemp = admin.getTemplate(NORMETOAdmin.MedRecDataType.Local);
            RecTabPage[] tabs = recTemp.RecTabPageArray;
            Field[] fields = recTemp.FieldArray;
            FieldPage[] fieldP = recTemp.FieldPageArray;
            new recPage_rfbc(admin, fields, fieldP, tabs, true);
        }

        private void button6_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Picks the DVI Remo output XML location. Paths containing a space are rejected with a
        /// message; others go to textBox5 and the INI setting dviremofile.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            SaveFileDialog sFD = new SaveFileDialog();
            sFD.InitialDirectory = "c:\\dviremo\\";
            sFD.FileName = "dviremo.xml";
            sFD.ShowDialog(this);
            string tmpstr = sFD.FileName;
            if (tmpstr != null && !string.Equals(tmpstr, ""))
            {
                if (tmpstr.IndexOf(' ') != -1)
                {
                    MessageBox.Show("Due to a limitation within DVI Remo, this location cannot display spaces.", "No Spaces");
                }
                else
                {
                    textBox5.Text = tmpstr;
                    IniSettings.SetIniValue(IniSettings.Settings.dviremofile, tmpstr);
                }
            }
        }

        /// <summary>
        /// File.Copy without overwrite throws when the destination file already exists. If the
        /// first copy throws, the second is not attempted and the error text is shown.
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {
            try
            {
                System.IO.File.Copy(NORMETOAdmin.rootDir + "\\4PCconvert.exe", "C:\\Program Files\\JambaTalk\\4PCconvert.exe");
                System.IO.File.Copy(NORMETOAdmin.rootDir + "\\MySql.Data.dll", "C:\\Program Files\\JambaTalk\\MySql.Data.dll");
            }
            catch (Exception ioe)
            {
                MessageBox.Show("Error Copying File. " + ioe.Message);
            }
        }

        /// <summary>
        /// Requires at least one lab in comboBox1. It then hides this button, shows the option
        /// editor and adds one tab per entry in Dvi.listOptions. The selection handler is called
        /// directly so the first tab is filled at once.
        /// </summary>
        private void button9_Click(object sender, EventArgs e)
        {
            if (comboBox1.Items.Count == 0)
            {
                MessageBox.Show("You must select a lab first.  To create a new lab go to Inventory->Optical Labs->Create New");
            }
            else
            {
                button9.Visible = false;
                tabControl1.Visible = true;
                button54.Visible = true;
                button55.Visible = true;
                button18.Visible = true;
                listView1.Visible = true;
                String[] op = Dvi.listOptions;
                for (int i = 0; i < op.Length; i++)
                {
                    tabControl1.TabPages.Add(op[i]);
                }
                tabControl1.SelectedIndex = 0;
                tabControl1_SelectedIndexChanged(null,null);
            }
        }
        /// <summary>
        /// Loads the DVI record for the newly selected lab, searching dvis by manid and stopping at
        /// the first match. A lab without a record gets a blank Dvi, so the text boxes are cleared
        /// rather than left with the previous lab's values. The tab handler then reloads the list
        /// for that lab.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            Dvi d = null;
            int manid = int.Parse((String)manids[comboBox1.SelectedIndex]);
            for (int i = 0; d == null && i < dvis.Length; i++)
            {
                if (manid == dvis[i].manid)
                {
                    d = dvis[i];
                }
            }
            if (d == null)
            {
                d = new Dvi(manid, "");

            }
            textBox2.Text = d.getAcct();
            textBox3.Text = d.getLab();
            chkDVIuseTint.Checked = d.getUseOld();
            tabControl1_SelectedIndexChanged(null,null);
        }

        /// <summary>
        /// The sender is the TabletInfo built by the signature window; after saving, the tablet
        /// list is reloaded.
        /// </summary>
        private void createTabletInfo(object sender, EventArgs e)
        {
            TabletInfo ti = (TabletInfo)sender;
            admin.updateTabletInfo(ti);
            reloadTabletInfo();
        }
        /// <summary>
        /// BackgroundWorker body that branches on runtype, using the runfilename, runCversion,
        /// runNversion and runCatalog fields set before the worker starts. Every catalog or
        /// download branch stops auto log-off first. Code 5 returns without doing anything.
        /// </summary>
        public virtual void doWork(Object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bWork = (BackgroundWorker)sender;
            if (runtype == 1)
            {
                readDiagCodes(runfilename, bWork);
            }
            else if (runtype == 2)
            {
                readBillCodes(runfilename, bWork);
            }
            else if (runtype == 3)
            {
                admin.stopAutoLogOff();
                CrystalBean cbean = admin.getCbean(false);
                String catName = "abbcat";
                if (chkAbbVS.Checked)
                {
                    catName = catName + "1";
                }
                // The stored version is advanced only when the catalog update reports success.
                // abblink is refreshed either way.
                if (cbean.updateCLCatalog(runCversion, runNversion, catName, bWork))
                {
                    admin.writeINIData(NORMETOAdmin.INI_FID_Types.ABBConciseVersion, runNversion);
                }
                abblink = admin.getCLLink(CLProduct.ProductType.ABB, null);
            }
            else if (runtype == 4)
            {
                runNotifications(runfilename,bWork,frameStatus,contStatus);
            }
            else if (runtype == 5)
            {
               return;
            }
            else if (runtype == 6)
            {
                admin.stopAutoLogOff();
                // A non-zero runCatalog is appended to the catalog name: 2 gives "ogpcat2", 0
                // gives "ogpcat". The WIS and EDr branches use the same rule.
                if (admin.getCbean(false).updateCLCatalog(runCversion, runNversion, "ogpcat" + (runCatalog == 0 ? "" : runCatalog.ToString()), bWork))
                {
                    admin.writeINIData(NORMETOAdmin.INI_FID_Types.OGPVersion, runNversion);
                }
            }
            else if (runtype == 7)
            {
                admin.stopAutoLogOff();
                if (admin.getCbean(false).updateCLCatalog(runCversion, runNversion, "wiscat" + (runCatalog == 0 ? "" : runCatalog.ToString()), bWork))
                {
                    admin.writeINIData(NORMETOAdmin.INI_FID_Types.WISVersion, runNversion);
                }
            }
            else if (runtype == 8)
            {
                admin.stopAutoLogOff();
                if (admin.getCbean(false).updateCLCatalog(runCversion, runNversion, "divcat", bWork))
                {
                    admin.writeINIData(NORMETOAdmin.INI_FID_Types.DivOptVersion, runNversion);
                }
            }
            else if (runtype == 9)
            {
                admin.stopAutoLogOff();
                if (admin.getCbean(false).updateCLCatalog(runCversion, runNversion, "edrcat" + (runCatalog == 0 ? "" : runCatalog.ToString()), bWork))
                {
                    admin.writeINIData(NORMETOAdmin.INI_FID_Types.EDrVersion, runNversion);
                }
                
            }
            else if (runtype == 10)
            {
                admin.stopAutoLogOff();
                // Download failures are logged and not rethrown, so the worker still completes
                // normally.
                try
                {
                    normeto.opti.clx.CLXOrders.downloadCatalog(runfilename, admin, bWork);
                }
                catch (Exception ex)
                {
                    normeto.opti.utilities.Logger.WriteError(ex);
                }
            }
        }

        /// <summary>
        /// Location id for ABB: 1 on a single-location setup or when no location is selected, else
        /// the selected location's locid. The EDr, WIS, CLX and OGP helpers follow the same rule.
        /// </summary>
        private int getABBLocID()
        {
            if (!admin.multiLocation || abbLoc.SelectedIndex == -1)
            {
                return 1;
            }
            return ((NORMETOLocation)abbLoc.SelectedItem).locid;
        }

        private int getEDrLocID()
        {
            if (!admin.multiLocation || edrLoc.SelectedIndex == -1)
            {
                return 1;
            }
            return ((NORMETOLocation)edrLoc.SelectedItem).locid;
        }

        private int getWISLocID()
        {
            if (!admin.multiLocation || wisLoc.SelectedIndex == -1)
            {
                return 1;
            }
            return ((NORMETOLocation)wisLoc.SelectedItem).locid;
        }

        private int getCLXLocID()
        {
            if (!admin.multiLocation || clxLoc.SelectedIndex == -1)
            {
                return 1;
            }
            return ((NORMETOLocation)clxLoc.SelectedItem).locid;
        }

        /// <summary>
        /// Each settings getter calls its save method to refresh the backing field before returning
        /// it.
        /// </summary>
        public virtual string getABBSettings()
        {
            saveABB();
            return abbdata;
        }

        public virtual string getEDrSettings()
        {
            saveEDr();
            return edrdata;
        }
        public virtual string getWisSettings()
        {
            saveWIS();
            return wisdata;
        }
        public virtual string getCLXSettings()
        {
            saveCLX();
            return clxdata;
        }
        /// <summary>
        /// Returns the recorded time of the contact order's change to status. If none is found, it
        /// falls back to the order date with " 12:00". alAddWrap is whatever the admin lookup set.
        /// </summary>
        public virtual String getContStatusChange(ContactOrder fpd, String status, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            string dt = admin.getContStatusChange(fpd.acctid, fpd.fpid,status, out alAddWrap);
            if (dt == null)
            {
                return NORMETOAdmin.displayDate(fpd.orderDt) + " 12:00";
            }
            return dt;
        }

        /// <summary>
        /// Same fallback as the contact version, using the frame record's day field.
        /// </summary>
        public virtual String getFrameStatusChange(FramePageData fpd, String status, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            string dt = admin.getFrameStatusChange(fpd.acctid, fpd.fpid, status, out alAddWrap);
            if (dt == null)
            {
                return NORMETOAdmin.displayDate(fpd.day) + " 12:00";
            }
            return dt;
        }

        /// <summary>
        /// Builds a list row for option tab num. val may be XML with its display text under key
        /// "a". A leading "*" is stripped before looking up the stored value in the current lab's
        /// section for that tab. For "*Tint" the lookup key is "Tint". The row shows "Tint" when
        /// curr_index is below 11, otherwise "*Tint".
        /// </summary>
        public virtual ListViewItem getLVItem(int num, String val)
        {
            String displayval = CNIcomponent.getStrFromXML(val, "a");
            if (displayval != null)
            {
                val = displayval;
            }

            if (val == null) val = "";

            string fullname = val;
            if (val.StartsWith("*")) val = val.Substring(1);

            String sqlxml = CNIcomponent.getStrFromXML(xmls[comboBox1.SelectedIndex], num.ToString());
            if (sqlxml == null)
            {
                sqlxml = "";
            }
            String value = CNIcomponent.getStrFromXML(sqlxml, val);
            if (value == null)
            {
                value = "";
            }
            String[] col = { curr_index < 11 ? val : fullname, value };
            return new ListViewItem(col);
        }

        private int getOGPLocID()
        {
            if (!admin.multiLocation || ogpLoc.SelectedIndex == -1)
            {
                return 1;
            }
            return ((NORMETOLocation)ogpLoc.SelectedItem).locid;
        }
        /// <summary>
        /// Returns null when saveOGP reports failure, so callers must handle a null settings
        /// string.
        /// </summary>
        public virtual string getOGPSettings()
        {
            if (!saveOGP()) return null;
            return ogpdata;
        }
    }
}
