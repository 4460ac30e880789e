/*
 * Shows the check-ins entered at a kiosk in a list, lets staff link each one to a patient account
 * and copies the kiosk answers into that patient's record. The constructor deletes old entries,
 * shows the form and fills the list, and a timer fills it again at an interval the user can set.
 * Right-click and double-click start actions on a row, and some of them open a patient search
 * whose callback, patGot, links the chosen account. Between those steps the form holds the row
 * being worked on in currentSelectedWrap and its exported XML in currentSearchPatXML.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using normeto.opti.twain;
using System.IO;
using System.Reflection;

namespace normeto.opti.kiosk
{
	public class KioskDisplayInfo : Form
	{
		#region namespaced variables
		/// <summary>
		/// Data access object used for every kiosk, patient and employee read or write in this
		/// form.
		/// </summary>
		private NORMETOAdmin admin;
        /// <summary>
        /// XML fragment built by getXMLToExport for the row sent to the patient search; patGot and
        /// updatePatientUsingKioskInfo read it back after the search returns.
        /// </summary>
        private string currentSearchPatXML;
        /// <summary>
        /// Row last chosen from the context menu; patGot links the chosen account to this wrap.
        /// </summary>
        private KioskInfoWrapper currentSelectedWrap;
        private string[] insTabs;
        /// <summary>
        /// Patient default tables; updatePatientUsingKioskInfo uses the length of entry 13 as the
        /// number of insurance card slots to look for.
        /// </summary>
        private string[][] patDefaults;
        /// <summary>
        /// Optional callback that reload invokes with the fetched array as sender and null args.
        /// </summary>
        EventHandler ehLastTimeChecked;
        /// <summary>
        /// Drives the periodic reload; it is stopped while a row action is pending so that a reload
        /// does not clear the selection that patGot depends on.
        /// </summary>
        private Timer selfRefresh;
		#endregion

		#region namespaced queries
		/// <summary>
		/// Employee list loaded the first time getEmpinitials needs it and kept for the life of the
		/// form.
		/// </summary>
		Employee[] emps;
        #endregion namespaced queries

        /// <summary>
        /// Builds the form in a fixed order: it loads the lookup tables, deletes old entries
        /// without touching the UI, creates the controls and applies the saved settings. Only then
        /// does the first reload run, which also starts the timer.
        /// </summary>
        public KioskDisplayInfo(NORMETOAdmin _admin, EventHandler _ehLastTimeChecked) {
            this.admin = _admin;
            ehLastTimeChecked = _ehLastTimeChecked;
            this.insTabs = this.admin.getInsuranceTabs();
            this.patDefaults = this.admin.readPatientDefaults();
            this.currentSearchPatXML = null;
            selfRefresh = new Timer();
            // 60000 ms matches the 60-second default of numRefresh.
            selfRefresh.Interval = 60000;
            selfRefresh.Tick += new EventHandler(SelfRefresh_Tick);

            cullOldKioskInfos();
            InitializeComponent();
            this.Show(); // Show this window before loading the kiosk info.  (thus, we don't hold everything up)

            // Restores the saved "remove after viewing" choice, which the CheckedChanged handler
            // writes back to the ini file.
            if (IniSettings.GetIniValue<bool>(IniSettings.Settings.kioskListRemVR, null)) this.chkViewPatRemoveFromList.Checked = true;

            // The setting is stored in milliseconds, so a saved 30000 puts 30 in the seconds box.
            // Zero means nothing was saved, and the box then keeps its default of 60.
            int refreshInterval = IniSettings.GetIniValue<int>(IniSettings.Settings.kioskListRefresh, null);
            if (IniSettings.GetIniValue<int>(IniSettings.Settings.kioskListRefresh, null) != 0)
                NORMETOAdmin.setNumericUpDownSafely(ref this.numRefresh, refreshInterval / 1000); 

            reload();
        }
        /// <summary>
        /// Receives the audit out-parameter from the getPatient and getLastMedComp calls; nothing
        /// else in this form reads it.
        /// </summary>
        AuditLog_RecordAction.AddWrapper alAddWrap = null;
        private System.ComponentModel.IContainer components = null;
        #region Reload
        /// <summary>
        /// Timer handler; each tick rebuilds the whole list.
        /// </summary>
        private void SelfRefresh_Tick(object sender, EventArgs e) {
            reload();
        }
        /// <summary>
        /// Deletes every kiosk entry whose last modification, or its creation time when it was
        /// never modified, is at least three days older than midnight today. An entry with no
        /// timestamps counts as today and is kept. For example, a record stamped 09:00 three
        /// calendar days ago measures 2.625 days and stays; the next day it measures 3.625 and is
        /// deleted.
        /// </summary>
        private void cullOldKioskInfos() {
            KioskInfoWrapper[] wraps = admin.getKioskInfo(NORMETOAdmin.KioskQuery.All);
            for (int j = 0; j < wraps.Length; j++) {
                DateTime dt = DateTime.Today;
                if (wraps[j].lastmodified.HasValue)
                    dt = wraps[j].lastmodified.Value;
                else if (wraps[j].createdt.HasValue)
                    dt = wraps[j].createdt.Value;

                if (DateTime.Today.Subtract(dt).TotalDays >= 3) {
                    admin.deleteKioskWrap(wraps[j]);
                }
            }
        }
        /// <summary>
        /// Clears and refills the list from the store, using the query chosen by the radio buttons:
        /// Active, Today, or All when neither is checked. After filling, it starts the timer again.
        /// </summary>
        private void reload() {
            this.alAddWrap = null;
            this.listView1.Items.Clear();
            KioskInfoWrapper[] wraps = admin.getKioskInfo(this.radioButton1.Checked ? NORMETOAdmin.KioskQuery.Active : this.radioButton2.Checked ? NORMETOAdmin.KioskQuery.Today : NORMETOAdmin.KioskQuery.All);

            // Call this so that we can show how many current kiosk infos there are in kioskSearch button.
            if (ehLastTimeChecked != null)
                ehLastTimeChecked(wraps, null);

            // Each row's columns are date, time, first, last, birthday, account, notes and last
            // modified; the last column is hidden because its header width is 0.
            for (int j = 0; j < wraps.Length; j++) {
                try {
                    ListViewItem lvi = new ListViewItem(new string[] {   NORMETOAdmin.displayDate(wraps[j].createdt),
                                                    NORMETOAdmin.displayTime(wraps[j].createdt),
                                                    wraps[j].getKioskInfo().first,
                                                    wraps[j].getKioskInfo().last,
                                                    NORMETOAdmin.displayDate(wraps[j].getKioskInfo().dob),
                                                    wraps[j].acctid.ToString(),
                                                    wraps[j].getKioskInfo().getNotes(),
                                                    wraps[j].lastmodified.ToString() });

                    if (!wraps[j].active) {
                        // Subitem 6 is the Notes column. For removed entries it is prefixed with
                        // the initials of the employee who last changed the entry.
                        lvi.SubItems[6].Text = "Removed:" + getEmpinitials(wraps[j].empid) + " " + wraps[j].getKioskInfo().getNotes();
                        lvi.BackColor = Color.Gray;
                    }


                    // The wrap object is kept on the row so that menu, key and double-click
                    // handlers can act on it directly.
                    lvi.Tag = wraps[j];

                    // Pink marks an entry with no linked account (acctid 0) and green a linked
                    // one. This assignment runs after the inactive case, so the account link
                    // decides the color shown.
                    if (wraps[j].acctid == 0) lvi.BackColor = Color.FromArgb(255, 255, 180, 180);
                    else lvi.BackColor = Color.FromArgb(255, 165, 255, 200);

                    this.listView1.Items.Add(lvi);
                }
                catch (Exception) {
                    // An entry whose row cannot be built is marked inactive and saved instead of
                    // stopping the whole refresh.
                    wraps[j].active = false;
                    admin.updateKioskWrap(wraps[j]);
                }
            }
            selfRefresh.Start();
        }
        /// <summary>
        /// Returns the initials of the employee with this id. It returns an empty string for 0 or
        /// for an id not in the cached list.
        /// </summary>
        private string getEmpinitials(int empid) {
            if (empid == 0) return "";
            if (emps == null) emps = admin.getAllEmps(false);
            for (int j = 0; j < emps.Length; j++) if (emps[j].empid == empid) return emps[j].initials;
            return "";
        }
        #endregion Reload
        #region List View
        /// <summary>
        /// On right-click, selects only the row under the cursor and builds a menu that depends on
        /// that entry. contMenu reads the clicked item's Index, so item order matters. Linked
        /// entries get two separators so that "Show Notes" sits at index 3 in both menus. Unlinked
        /// entries put Create at 1 and Search at 2.
        /// </summary>
        private void listView1_MouseDown(object sender, MouseEventArgs e) {
            if (e.Button == System.Windows.Forms.MouseButtons.Right) {

                this.listView1.SelectedItems.Clear();
                ListViewHitTestInfo h = this.listView1.HitTest(e.X, e.Y);
                if (h.Item != null)
                    h.Item.Selected = true;

                if (listView1.SelectedItems.Count > 0) {

                    // The timer stays stopped until the chosen action, or patGot, starts it again.
                    selfRefresh.Stop();
                    KioskInfoWrapper wrap = (KioskInfoWrapper)this.listView1.SelectedItems[0].Tag;

                    EventHandler ehContMenu = new EventHandler(this.contMenu);

                    ContextMenu contMenu = new ContextMenu();
                    if (wrap.active)
                        contMenu.MenuItems.Add(new MenuItem("Remove From List", ehContMenu));
                    else
                        contMenu.MenuItems.Add(new MenuItem("Add to Active List", ehContMenu));

                    if (wrap.acctid != 0) {
                        contMenu.MenuItems.Add(new MenuItem("-"));
                        contMenu.MenuItems.Add(new MenuItem("-"));
                        contMenu.MenuItems.Add(new MenuItem("Show Notes", ehContMenu));
                        contMenu.MenuItems.Add(new MenuItem("View Patient", ehContMenu));
                        contMenu.MenuItems.Add(new MenuItem("View Billing", ehContMenu));
                        contMenu.MenuItems.Add(new MenuItem("View Records", ehContMenu));
                        contMenu.MenuItems.Add(new MenuItem("View Schedule", ehContMenu));
                        contMenu.MenuItems.Add(new MenuItem("View Frame Orders", ehContMenu));
                        contMenu.MenuItems.Add(new MenuItem("View Contact Orders", ehContMenu));
                    }
                    else {
                        contMenu.MenuItems.Add(new MenuItem("Create Patient", ehContMenu));
                        contMenu.MenuItems.Add(new MenuItem("Search Patient", ehContMenu));
                        contMenu.MenuItems.Add(new MenuItem("Show Notes", ehContMenu));
                    }
                    // The wrap travels on the menu's Tag so that contMenu can reach it through the
                    // item's Parent.
                    contMenu.Tag = wrap;
                    contMenu.Show(this.listView1, e.Location);
                }
            }
        }
        /// <summary>
        /// Double-clicking an unlinked entry opens the patient search filled with the kiosk name
        /// ("Last  First"). Double-clicking a linked entry opens that patient directly and, when
        /// the checkbox is set, marks the entry removed, stamped with the current employee and
        /// time.
        /// </summary>
        private void listView1_MouseDoubleClick(object sender, MouseEventArgs e) {
            ListViewHitTestInfo h = this.listView1.HitTest(e.X, e.Y);
            if (h.Item != null) {
                KioskInfoWrapper wrap = (KioskInfoWrapper)h.Item.Tag;
                if (wrap != null) {
                    if (wrap.acctid == 0) {
                        // This path does not set currentSelectedWrap, so patGot falls back to the
                        // selected row's Tag only while that field is still null.
                        this.currentSearchPatXML = getXMLToExport(wrap);
                        Callaren.findPat findpt = Callaren.findPat.getPat(new EventHandler(patGot), false, false, null, (List<Pat>)null, (List<AuditLog_RecordAction.AddWrapper>)null);
                        findpt.kioskWrapXML = this.currentSearchPatXML;
                        findpt.fillInPatientName(wrap.getKioskInfo().last + "  " + wrap.getKioskInfo().first);
                    }
                    else {
                        admin.loadMainEH(sender, new loadMainEventArgs(Utilities.mwtype.Patient, wrap.acctid));
                        if (this.chkViewPatRemoveFromList.Checked) {
                            wrap.active = false;
                            wrap.empid = admin.getCurrentEmpid();
                            wrap.lastmodified = DateTime.Now;
                            admin.updateKioskWrap(wrap);
                            reload();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Dispatches on the item's position in the menu built by listView1_MouseDown. 0 toggles
        /// active, 1 creates a patient, 2 searches, 3 shows notes, and 4 to 9 open views of the
        /// linked account. Positions 1 and 2 leave the timer stopped, because patGot starts it when
        /// the search or create call returns. Any exception restarts the timer so the list keeps
        /// refreshing.
        /// </summary>
        private void contMenu(object sender, EventArgs e) {
            try {
                selfRefresh.Stop();
                int pos = ((MenuItem)sender).Index;
                KioskInfoWrapper wrap = (KioskInfoWrapper)((MenuItem)sender).Parent.Tag;
                this.currentSelectedWrap = wrap;
                if (pos == 0) {
                    wrap.active = !wrap.active;
                    wrap.empid = admin.getCurrentEmpid();
                    wrap.lastmodified = DateTime.Now;
                    admin.updateKioskWrap(wrap);
                    reload();
                    selfRefresh.Start();
                }
                else if (pos == 1) {
                    // Opens the create-patient flow with the kiosk fragment in misc and patGot as
                    // its completion callback.
                    loadMainEventArgs args = new loadMainEventArgs(Utilities.mwtype.setArrivalTimeCrit, 0, 0, null, new EventHandler(patGot));
                    args.misc = getXMLToExport(wrap);
                    admin.loadMainEH(sender, args);
                }
                else if (pos == 2) {
                    this.currentSearchPatXML = getXMLToExport(wrap);
                    Callaren.findPat findpt = Callaren.findPat.getPat(new EventHandler(patGot), false, false, null, (List<Pat>)null, (List<AuditLog_RecordAction.AddWrapper>)null);
                    findpt.kioskWrapXML = this.currentSearchPatXML;
                    findpt.fillInPatientName(wrap.getKioskInfo().last + "  " + wrap.getKioskInfo().first);
                }
                else if (pos == 3) {
                    string notes = "";
                    // Notes are shown one per line from the entry's list.
                    foreach (string s in wrap.getKioskInfo().list)
                        notes += s + Environment.NewLine;
                    MessageBox.Show(notes, "Notes: " + wrap.getKioskInfo().first + " " + wrap.getKioskInfo().last);
                    selfRefresh.Start();
                }
                else if (pos == 4) {
                    admin.loadMainEH(sender, new loadMainEventArgs(Utilities.mwtype.Patient, wrap.acctid));
                    if (this.chkViewPatRemoveFromList.Checked) {
                        wrap.active = false;
                        wrap.empid = admin.getCurrentEmpid();
                        wrap.lastmodified = DateTime.Now;
                        admin.updateKioskWrap(wrap);
                        reload();
                    }
                    selfRefresh.Start();
                }
                else if (pos == 5) {
                    admin.loadMainEH(sender, new loadMainEventArgs(Utilities.mwtype.Invoice, wrap.acctid));
                    if (this.chkViewPatRemoveFromList.Checked) {
                        wrap.active = false;
                        wrap.empid = admin.getCurrentEmpid();
                        wrap.lastmodified = DateTime.Now;
                        admin.updateKioskWrap(wrap);
                        reload();
                    }
                    selfRefresh.Start();
                }
                else if (pos == 6) {
                    admin.loadMainEH(sender, new loadMainEventArgs(Utilities.mwtype.PtMr, wrap.acctid));
                    if (this.chkViewPatRemoveFromList.Checked) {
                        wrap.active = false;
                        wrap.empid = admin.getCurrentEmpid();
                        wrap.lastmodified = DateTime.Now;
                        admin.updateKioskWrap(wrap);
                        reload();
                    }
                    selfRefresh.Start();
                }
                else if (pos == 7) {
                    loadMainEventArgs args = new loadMainEventArgs(Utilities.mwtype.Schedule, wrap.acctid);
                    args.misc = "Kiosk";
                    admin.loadMainEH(sender, args);
                    if (this.chkViewPatRemoveFromList.Checked) {
                        wrap.active = false;
                        wrap.empid = admin.getCurrentEmpid();
                        wrap.lastmodified = DateTime.Now;
                        admin.updateKioskWrap(wrap);
                        reload();
                    }
                    selfRefresh.Start();
                }
                else if (pos == 8) {
                    admin.loadMainEH(sender, new loadMainEventArgs(Utilities.mwtype.editFramesOrder, wrap.acctid));
                    selfRefresh.Start();
                }
                else if (pos == 9) {
                    admin.loadMainEH(sender, new loadMainEventArgs(Utilities.mwtype.editContOrder, wrap.acctid));
                    selfRefresh.Start();
                }
            }
            catch (Exception) {
                selfRefresh.Start();
            }
        }
        /// <summary>
        /// Builds a flat XML fragment with last, first, dob and, when present, the kiosk's full
        /// XML. The full XML is Base64-encoded from UTF-8 so that its markup travels as plain text
        /// inside a single kioskXML element.
        /// </summary>
        private string getXMLToExport(KioskInfoWrapper wrap) {
            StringBuilder sb = new StringBuilder();
            sb.Append(normeto.libs.CNIcomponent.makexml(wrap.getKioskInfo().last, "last"));
            sb.Append(normeto.libs.CNIcomponent.makexml(wrap.getKioskInfo().first, "first"));
            sb.Append(normeto.libs.CNIcomponent.makexml(NORMETOAdmin.displayDate(wrap.getKioskInfo().dob), "dob"));
            if (wrap.getKioskInfo().xml != null)
                sb.Append(normeto.libs.CNIcomponent.makexml(Convert.ToBase64String(Encoding.UTF8.GetBytes(wrap.getKioskInfo().xml)), "kioskXML"));
            return sb.ToString();
        }
        #endregion List View
        #region Kiosk Mode
        /// <summary>
        /// Completion callback for search and create; sender is the chosen account id as a string.
        /// It acts only when exactly one row is selected and the id parses to a positive number. It
        /// first offers to copy the kiosk answers into the patient. Then it links the entry,
        /// overwriting its name, birthday and phone with the patient record's values, saves it and
        /// reloads. The timer restarts in every case.
        /// </summary>
        private void patGot(object sender, EventArgs e) {
            if (this.listView1.SelectedItems.Count == 1) {
                ListViewItem selected = null;
                try { selected = this.listView1.SelectedItems[0]; }
                catch (Exception) {
                }
                int id = -1;
                if (selected != null && sender != null) {
                    bool valid = sender is string && int.TryParse((string)sender, out id);

                    if (valid && id > 0) {
                        if (!string.IsNullOrEmpty(normeto.libs.CNIcomponent.getStrFromXML(this.currentSearchPatXML, "kioskXML"))) {
                            DialogResult adk = MessageBox.Show("This patient gave information within the kiosk." + Environment.NewLine + "Should the patient's information be automatically updated?", "Possible Changes Through Kiosk", MessageBoxButtons.YesNo);
                            if (adk == DialogResult.Yes) {
                                // This runs before the patient is read back below, so the entry
                                // picks up any names just copied from the kiosk.
                                updatePatientUsingKioskInfo(id);
                            }
                        }

                        if (this.currentSelectedWrap == null && selected.Tag != null && selected.Tag is KioskInfoWrapper)
                            this.currentSelectedWrap = (KioskInfoWrapper)selected.Tag;

                        if (this.currentSelectedWrap != null) {
                            KioskInfoWrapper wrap = this.currentSelectedWrap;
                            // The same string passed the TryParse above, so id and this value are
                            // equal.
                            wrap.acctid = int.Parse((string)sender);

                            Patient pat = admin.getPatient(wrap.acctid, out this.alAddWrap);
                            normeto.libs.KioskInfo info = wrap.getKioskInfo();
                            info.dob = pat.birthday;
                            info.first = pat.patient_first_name;
                            info.last = pat.patient_last_name;
                            info.phone = pat.getPhoneNum();
                            wrap.setKioskInfo(info);
                            wrap.lastmodified = DateTime.Now;
                            selected.Tag = wrap;

                            admin.updateKioskWrap(wrap);
                            reload();
                        }
                    }
                }
            }
            selfRefresh.Start();
        }
        /// <summary>
        /// Copies kiosk answers into the stored patient. Each field is overwritten only when its
        /// element is present, so missing answers keep the existing values. The name and birthday
        /// come from the outer fragment; everything else comes from the decoded kioskXML.
        /// </summary>
        private void updatePatientUsingKioskInfo(int id) {
            Patient pat = admin.getPatient(id, out this.alAddWrap);
            string val = "";

            val = normeto.libs.CNIcomponent.getStrFromXML(this.currentSearchPatXML, "first"); if (val != null) pat.patient_first_name = val;
            val = normeto.libs.CNIcomponent.getStrFromXML(this.currentSearchPatXML, "last"); if (val != null) pat.patient_last_name = val;
            val = normeto.libs.CNIcomponent.getStrFromXML(this.currentSearchPatXML, "dob"); if (val != null) pat.birthday = NORMETOAdmin.convertToDateTime(val);

            string kXML = "";
            NORMETOString.DecodeFromBase64(normeto.libs.CNIcomponent.getStrFromXML(this.currentSearchPatXML, "kioskXML"), out kXML);

            val = normeto.libs.CNIcomponent.getStrFromXML(kXML, "title"); if (val != null) pat.PatientTitle = val;
            // A "\0" value is skipped; an empty value stores a space; otherwise only the first
            // character is kept.
            val = normeto.libs.CNIcomponent.getStrFromXML(kXML, "middle"); if (val != null && val != "\0") pat.PatientMiddleInitial = val.Length == 0 ? ' ' : val[0];
            val = normeto.libs.CNIcomponent.getStrFromXML(kXML, "sex"); if (val != null && val != "\0") pat.patient_sex = val.Length == 0 ? ' ' : val[0];
            val = normeto.libs.CNIcomponent.getStrFromXML(kXML, "cell"); if (val != null) pat.setPatValue(Patient.pfields.cellPhone, val);
            val = normeto.libs.CNIcomponent.getStrFromXML(kXML, "home"); if (val != null) pat.Patient_Home_Phone = val;
            val = normeto.libs.CNIcomponent.getStrFromXML(kXML, "work"); if (val != null) pat.Patient_Work_Phone = val;
            val = normeto.libs.CNIcomponent.getStrFromXML(kXML, "otherPhone"); if (val != null) pat.setPatValue(Patient.pfields.patient_other_phone, val);
            val = normeto.libs.CNIcomponent.getStrFromXML(kXML, "employer"); if (val != null) pat.setPatValue(Patient.pfields.Employer, val);
            val = normeto.libs.CNIcomponent.getStrFromXML(kXML, "email"); if (val != null) pat.setPatValue(Patient.pfields.Email_Address, val);
            val = normeto.libs.CNIcomponent.getStrFromXML(kXML, "declinedEmail"); if (val != null) pat.setPatValue(Patient.pfields.declinedEmail, val);
            val = normeto.libs.CNIcomponent.getStrFromXML(kXML, "preferred"); if (val != null) pat.setPatValue(Patient.pfields.pref_contact, val);
            val = normeto.libs.CNIcomponent.getStrFromXML(kXML, "address1"); if (val != null) pat.patient_address1 = val;
            val = normeto.libs.CNIcomponent.getStrFromXML(kXML, "address2"); if (val != null) pat.patient_address2 = val;
            val = normeto.libs.CNIcomponent.getStrFromXML(kXML, "city"); if (val != null) pat.patient_city = val;
            val = normeto.libs.CNIcomponent.getStrFromXML(kXML, "state"); if (val != null) pat.Patient_State = val;
            val = normeto.libs.CNIcomponent.getStrFromXML(kXML, "zip"); if (val != null) pat.Patient_Zip = val;

            string insXML = normeto.libs.CNIcomponent.getStrFromXML(kXML, "insXML");
            if (insXML != null) {
                // Walks every insurance tab and every ifields member by ordinal, storing each
                // value found under that field's pattern.
                for (int j = 0; j < insTabs.Length; j++) {
                    for (int k = 0; k < Enum.GetNames(typeof(Patient.ifields)).Length; k++) {
                        val = normeto.libs.CNIcomponent.getStrFromXML(insXML, Patient.getInsPattern((Patient.ifields)k));
                        if (val != null)
                            pat.setPatientInsValue((Patient.ifields)k, j, val);
                    }
                }
            }

            val = normeto.libs.CNIcomponent.getStrFromXML(kXML, "maritalStatus"); if (val != null) pat.setPatValue(Patient.pfields.marital_status, val);
            val = normeto.libs.CNIcomponent.getStrFromXML(kXML, "sigOnFile"); if (val != null) pat.setSigOnFile(val);
            val = normeto.libs.CNIcomponent.getStrFromXML(kXML, "hipaaSig"); if (val != null) pat.setHIPAASig(val);

            val = normeto.libs.CNIcomponent.getStrFromXML(kXML, "alertNote");
            // Appends the kiosk alert on a new line unless the existing comments already contain
            // it. For example, "Allergic" plus "Needs ride" becomes "Allergic", newline, "Needs
            // ride".
            if (val != null) {
                string ctype = pat.getValue(Patient.pfields.alert_comments);
                if (!string.IsNullOrWhiteSpace(ctype)) ctype += System.Environment.NewLine;
                if (!ctype.Contains(val)) ctype += val;
                pat.setPatValue(Patient.pfields.alert_comments, ctype);
            }
            // Create files for sig stuff, if they exist.
            if (!string.IsNullOrEmpty(normeto.libs.CNIcomponent.getStrFromXML(kXML, "sigFileImage"))) {
                string sigTitle = normeto.libs.CNIcomponent.getStrFromXML(kXML, "sigFileTitle");
                string sigText = normeto.libs.CNIcomponent.getStrFromXML(kXML, "sigFileText");
                Image sigImage = Kiosk_v2.Base64ToImage(normeto.libs.CNIcomponent.getStrFromXML(kXML, "sigFileImage"));
                string tmpPDFname = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\temp\\sig_" + DateTime.Today.ToString("MMddyyyy") + ".pdf";
                tablet.getSignature.createPDF(sigTitle + Environment.NewLine + "=====" + Environment.NewLine + sigText, tmpPDFname, false, sigImage, true);
                new Callaren.add_file_pu(admin, pat.acctid, tmpPDFname, null);
            }
            else if (!string.IsNullOrEmpty(normeto.libs.CNIcomponent.getStrFromXML(kXML, "sigFileTitle"))) {
                string sigTitle = normeto.libs.CNIcomponent.getStrFromXML(kXML, "sigFileTitle");
                string sigText = normeto.libs.CNIcomponent.getStrFromXML(kXML, "sigFileText");
                string tmpTextName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\temp\\sig_" + DateTime.Today.ToString("MMddyyyy") + ".txt";

                using (StreamWriter sw = new StreamWriter(tmpTextName)) {
                    sw.WriteLine("Title: " + sigTitle);
                    sw.WriteLine("Text: " + sigText);
                    sw.WriteLine("(Signed " + NORMETOAdmin.displayDate(DateTime.Today) + ")");
                }
                new Callaren.add_file_pu(admin, pat.acctid, tmpTextName, null);
            }

            // Find images.
            string imageXML = normeto.libs.CNIcomponent.getStrFromXML(kXML, "imagesXML");
            if (imageXML != null) {
                // Driver licence images arrive as Base64 and are saved as the back and front photo
                // types.
                val = normeto.libs.CNIcomponent.getStrFromXML(imageXML, "dlBack"); if (val != null) admin.savePatPhoto(pat.acctid, Convert.FromBase64String(val), NORMETOAdmin.picType.driverb);
                val = normeto.libs.CNIcomponent.getStrFromXML(imageXML, "dlFront"); if (val != null) admin.savePatPhoto(pat.acctid, Convert.FromBase64String(val), NORMETOAdmin.picType.driverf);

                for (int i = 0; i < this.patDefaults[13].Length; i++) {
                    // Insurance card slots are numbered from 0; side 1 is the front and side 2 the
                    // back.
                    val = normeto.libs.CNIcomponent.getStrFromXML(imageXML, "ins" + i.ToString() + "front"); if (val != null) admin.savePatInsCard(pat.acctid, Convert.FromBase64String(val), 1, i);
                    val = normeto.libs.CNIcomponent.getStrFromXML(imageXML, "ins" + i.ToString() + "back"); if (val != null) admin.savePatInsCard(pat.acctid, Convert.FromBase64String(val), 2, i);
                }
            }
            try {
                // Convert.FromBase64String throws on a null input, so when medCompXML is absent
                // the catch below skips this whole step. The same happens on bad JSON.
                string medCompXML = System.Text.Encoding.ASCII.GetString(Convert.FromBase64String(normeto.libs.CNIcomponent.getStrFromXML(kXML, "medCompXML")));
                List<KeyValuePair<int, SelectableItem>> data = Utilities.json2obj<List<KeyValuePair<int, SelectableItem>>>(medCompXML);
                MedComp mc = admin.getLastMedComp(pat.acctid, DateTime.Now.Date, out this.alAddWrap);
                if (mc == null) mc = new MedComp(pat.acctid, DateTime.Now.Date);
                for (int j = 0; j < data.Count; j++) {
                    // Each JSON pair writes its item's Text under an element named by the pair's
                    // integer key, on today's record or a new one.
                    mc.xml = normeto.libs.CNIcomponent.updateXML(mc.xml, data[j].Key.ToString(), data[j].Value.Text);
                }
                if (!admin.updateMC(mc))
                    MessageBox.Show("ARRA information not updated");
            }
            catch (Exception) {
            }
            string authUserXML = normeto.libs.CNIcomponent.getStrFromXML(kXML, "authUserXML");
            if (!string.IsNullOrWhiteSpace(authUserXML)) { //Won't do anything if authorized users were not listed
                // Like medCompXML, this value is Base64 that is decoded as ASCII before it is
                // saved.
                authUserXML = System.Text.Encoding.ASCII.GetString(Convert.FromBase64String(authUserXML));
                admin.updateAuthUser(pat.acctid, authUserXML, null);
            }
            // Saves the edited record, passing a freshly loaded copy of the same patient as the
            // second argument.
            admin.updatePatient(pat, admin.getPatient(id, out this.alAddWrap));
        }
        #endregion Kiosk Mode
        /// <summary>
        /// Only radioButton2 is wired. Its Checked flag changes whichever button the user picks, so
        /// every switch still reloads.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e) {
            reload();
        }
        /// <summary>
        /// Delete or Backspace toggles active on every selected entry and stamps the current
        /// employee. lastmodified is not set here, so cullOldKioskInfos keeps using the earlier
        /// stamp.
        /// </summary>
        private void listView1_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back) {
                if (this.listView1.SelectedItems.Count > 0) {
                    for (int j = 0; j < this.listView1.SelectedItems.Count; j++) {
                        KioskInfoWrapper wrap = (KioskInfoWrapper)this.listView1.SelectedItems[j].Tag;
                        wrap.active = !wrap.active;
                        wrap.empid = admin.getCurrentEmpid();
                        admin.updateKioskWrap(wrap);
                    }
                    reload();
                }
            }
        }
        private void chkViewPatRemoveFromList_CheckedChanged(object sender, EventArgs e) {
            IniSettings.SetIniValue(IniSettings.Settings.kioskListRemVR, this.chkViewPatRemoveFromList.Checked);
        }
        /// <summary>
        /// Turns seconds into the timer's milliseconds and stores that figure, which the
        /// constructor divides by 1000 again. For example, 45 becomes 45000.
        /// </summary>
        private void numRefresh_ValueChanged(object sender, EventArgs e) {
            this.selfRefresh.Interval = (int)numRefresh.Value * 1000;
            IniSettings.SetIniValue(IniSettings.Settings.kioskListRefresh, this.selfRefresh.Interval.ToString());
        }
        /// <summary>
        /// The timer is stopped and disposed here because it was not added to components.
        /// </summary>
        private void KioskDisplayInfo_FormClosing(object sender, FormClosingEventArgs e) {
            selfRefresh.Stop();
            selfRefresh.Dispose();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout. numRefresh runs from 5 to 600 seconds in steps of 5, starting at 60,
        /// and the "Last Modified" column is given width 0.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KioskDisplayInfo));
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.chkViewPatRemoveFromList = new System.Windows.Forms.CheckBox();
            this.numRefresh = new System.Windows.Forms.NumericUpDown();
            this.lblRefresh2 = new System.Windows.Forms.Label();
            this.lblRefresh1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numRefresh)).BeginInit();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8});
            this.listView1.ForeColor = System.Drawing.Color.Navy;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(6, 7);
            this.listView1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(1033, 427);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView1_KeyDown);
            this.listView1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDoubleClick);
            this.listView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDown);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Date";
            this.columnHeader1.Width = 112;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Time";
            this.columnHeader2.Width = 88;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "First";
            this.columnHeader3.Width = 86;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Last";
            this.columnHeader4.Width = 110;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Birthday";
            this.columnHeader5.Width = 110;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Acct ID";
            this.columnHeader6.Width = 80;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Notes";
            this.columnHeader7.Width = 420;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Last Modified";
            this.columnHeader8.Width = 0;
            // 
            // radioButton1
            // 
            this.radioButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(735, 435);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(70, 24);
            this.radioButton1.TabIndex = 1;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "Active";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            this.radioButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(807, 435);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(237, 24);
            this.radioButton2.TabIndex = 2;
            this.radioButton2.Text = "Active and inactive from today";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(2, 437);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(174, 20);
            this.label1.TabIndex = 3;
            this.label1.Text = "[Right Click for Options]";
            // 
            // chkViewPatRemoveFromList
            // 
            this.chkViewPatRemoveFromList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkViewPatRemoveFromList.AutoSize = true;
            this.chkViewPatRemoveFromList.Location = new System.Drawing.Point(178, 437);
            this.chkViewPatRemoveFromList.Name = "chkViewPatRemoveFromList";
            this.chkViewPatRemoveFromList.Size = new System.Drawing.Size(343, 24);
            this.chkViewPatRemoveFromList.TabIndex = 4;
            this.chkViewPatRemoveFromList.Text = "\"View Patient/Billing/etc.\" -> Remove from list";
            this.chkViewPatRemoveFromList.UseVisualStyleBackColor = true;
            this.chkViewPatRemoveFromList.CheckedChanged += new System.EventHandler(this.chkViewPatRemoveFromList_CheckedChanged);
            // 
            // numRefresh
            // 
            this.numRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.numRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numRefresh.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numRefresh.Location = new System.Drawing.Point(638, 436);
            this.numRefresh.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.numRefresh.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numRefresh.Name = "numRefresh";
            this.numRefresh.Size = new System.Drawing.Size(53, 22);
            this.numRefresh.TabIndex = 5;
            this.numRefresh.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numRefresh.ValueChanged += new System.EventHandler(this.numRefresh_ValueChanged);
            // 
            // lblRefresh2
            // 
            this.lblRefresh2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblRefresh2.AutoSize = true;
            this.lblRefresh2.Location = new System.Drawing.Point(690, 437);
            this.lblRefresh2.Name = "lblRefresh2";
            this.lblRefresh2.Size = new System.Drawing.Size(34, 20);
            this.lblRefresh2.TabIndex = 6;
            this.lblRefresh2.Text = "sec";
            // 
            // lblRefresh1
            // 
            this.lblRefresh1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblRefresh1.AutoSize = true;
            this.lblRefresh1.Location = new System.Drawing.Point(531, 437);
            this.lblRefresh1.Name = "lblRefresh1";
            this.lblRefresh1.Size = new System.Drawing.Size(107, 20);
            this.lblRefresh1.TabIndex = 7;
            this.lblRefresh1.Text = "Refresh every";
            // 
            // KioskDisplayInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1059, 458);
            this.Controls.Add(this.numRefresh);
            this.Controls.Add(this.chkViewPatRemoveFromList);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.radioButton1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblRefresh1);
            this.Controls.Add(this.lblRefresh2);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "KioskDisplayInfo";
            this.Text = "Kiosk Info";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.KioskDisplayInfo_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.numRefresh)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        /// <summary>
        /// Hidden "Last Modified" column, kept at index 7 of each row.
        /// </summary>
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkViewPatRemoveFromList;
        private System.Windows.Forms.NumericUpDown numRefresh;
        private System.Windows.Forms.Label lblRefresh2;
        private System.Windows.Forms.Label lblRefresh1;
    }
}
