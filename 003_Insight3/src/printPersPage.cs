/*
 * Shows one patient's spectacle prescription, read from an XML string, in a form with up to four
 * tabs, and prints it in several ways. The constructor loads the patient and fills in the contact
 * details. It builds checkbox and radio groups from the stored defaults in `defs`, and those
 * groups write lines into the notes box through writeNotes. It also picks an expiration date and
 * applies the display switches. btnPrint_Click does the page printing: either the printNJ text
 * layout or an image of the form, with Print All, PDF and preview variants. printLabel builds the
 * label tables and button2_Click_1 handles the portal upload. Notes for each tab live in the
 * `totalNotes` XML under the keys "n", "n1", "n2" and "n3", and `last_index` tracks which tab the
 * text box currently belongs to. printPersPage_FormClosed saves those notes once, guarded by the
 * `closed` flag.
 */
using System;
using System.Windows.Forms;

namespace Insight3 {
    public class printPersPage : Form {
        /// <summary>
        /// Account id of the patient. It keys the notes storage, the audit comments, the portal
        /// upload and the print document name.
        /// </summary>
        private int _acctid;
        private normeto.libs.NORMETOAdmin admin;
        private int _empid;
        /// <summary>
        /// Patient loaded in the constructor. When it is null the constructor returns before
        /// InitializeComponent, so the form is left without controls.
        /// </summary>
        private normeto.libs.Patient _p;
        /// <summary>
        /// Audit wrapper returned by getPatient. It is reused for the view and print entries, and
        /// printLabel clones it for label entries.
        /// </summary>
        private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapP;
        /// <summary>
        /// Prescription XML. Keys SP0 to SP3 hold the data for each tab and tabName0 to tabName3
        /// hold optional tab titles.
        /// </summary>
        private string _spXML;
        /// <summary>
        /// Audit wrapper for the prescription record, passed in by the caller. Each print, PDF or
        /// label action adds an entry to it.
        /// </summary>
        private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapMcrx;
        /// <summary>
        /// Prescription date. The constructor casts it to DateTime, so callers must supply a value.
        /// It also keys the saved notes.
        /// </summary>
        private System.Nullable<System.DateTime> _dt;
        private string _doctor;
        /// <summary>
        /// Rows of preference entries from readSPDefaults, read by index. Rows 1 to 4 and 13 are
        /// checkbox groups and row 5 holds the expiration choices. Rows 6, 7 and 12 are display
        /// switches, and rows 8 to 11 hold the printNJ coordinates. A leading "*" marks the chosen
        /// entry.
        /// </summary>
        private string[][] defs;
        private normeto.libs.Company c;
        /// <summary>
        /// When true, the PD, Seg Ht and prism fields are left off the screen and off the printNJ
        /// output.
        /// </summary>
        private bool hide_pd;
        /// <summary>
        /// Set on each print from the sender string "Print ALL".
        /// </summary>
        private bool print_all;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.CheckBox chkSignature;
        private System.Windows.Forms.DateTimePicker dtpPresDate;
        private System.Windows.Forms.DateTimePicker dtpExpDate;
        private System.Windows.Forms.DateTimePicker dateTimePicker3;
        private System.Windows.Forms.GroupBox gbSPrx;
        private System.Windows.Forms.Label lblContact;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label213;
        private System.Windows.Forms.Label label214;
        private System.Windows.Forms.Label label215;
        private System.Windows.Forms.Label label216;
        private System.Windows.Forms.Label label217;
        private System.Windows.Forms.Label label218;
        private System.Windows.Forms.Label label219;
        private System.Windows.Forms.Label label220;
        private System.Windows.Forms.Label label221;
        private System.Windows.Forms.Label label222;
        private System.Windows.Forms.Label label223;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox picSignature;
        private System.Windows.Forms.TextBox sp_1;
        private System.Windows.Forms.TextBox sp_11;
        private System.Windows.Forms.TextBox sp_12;
        private System.Windows.Forms.TextBox sp_13;
        private System.Windows.Forms.TextBox sp_14;
        private System.Windows.Forms.TextBox sp_15;
        private System.Windows.Forms.TextBox sp_16;
        private System.Windows.Forms.TextBox sp_17;
        private System.Windows.Forms.TextBox sp_18;
        private System.Windows.Forms.TextBox sp_19;
        private System.Windows.Forms.TextBox sp_2;
        private System.Windows.Forms.TextBox sp_20;
        private System.Windows.Forms.TextBox sp_3;
        private System.Windows.Forms.TextBox sp_4;
        private System.Windows.Forms.TextBox sp_5;
        private System.Windows.Forms.TextBox sp_6;
        private System.Windows.Forms.TextBox sp_7;
        private System.Windows.Forms.TextBox sp_8;
        private System.Windows.Forms.TextBox sp_9;
        private System.Windows.Forms.TabPage tabPage10;
        private System.Windows.Forms.TabPage tabPage11;
        private System.Windows.Forms.TabPage tabPage12;
        private System.Windows.Forms.TabPage tabPage13;
        private System.Windows.Forms.TabControl tcSP;
        private System.Windows.Forms.TextBox txtNotes;
        private System.Windows.Forms.TextBox txtPatientName;
        private System.Windows.Forms.TextBox txtCompanyInfo;
        private System.Windows.Forms.TextBox txtLicNum;
        private System.Windows.Forms.Button printLabelBtn;
        private System.Windows.Forms.TextBox nnpTextBox;
        private System.Windows.Forms.Label nnpLabel;
        private normeto.libs.CNILabel normetoLabel1;
        private System.Windows.Forms.MaskedTextBox mtbContact;
        private normeto.libs.NORMETOCheckBox chkPhone;
        private System.Windows.Forms.Button printLabelFontBtn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtDOB;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtAddress1;
        private System.Windows.Forms.TextBox txtAddress2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnPrintAll;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Button button2;
        /// <summary>
        ///  constructor
        /// </summary>
        /// <param name="admin"></param>
        /// <param name="acctid"></param>
        /// <param name="xml"></param>
        /// <param name="dt"></param>
        /// <param name="index">SP index keyed on MedComp's SP index</param>
        /// <param name="alAddWrapMcrx"></param>
        public printPersPage(normeto.libs.NORMETOAdmin admin, int acctid, string xml, System.Nullable<System.DateTime> dt, int index, string liscnum, string doctor, int empid, normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapMcrx)
            :
            this(admin, acctid, xml, dt, false, index, liscnum, doctor, empid, alAddWrapMcrx) {
        }

        /// <summary>
        ///  constructor
        /// </summary>
        /// <param name="admin"></param>
        /// <param name="acctid"></param>
        /// <param name="xml"></param>
        /// <param name="dt"></param>
        /// <param name="printdefault">if printdefault is true, activate printer without admin changing anything</param>
        /// <param name="alAddWrapMcrx"></param>
        public printPersPage(normeto.libs.NORMETOAdmin admin, int acctid, string xml, System.Nullable<System.DateTime> dt, bool printdefault, int index, string liscnum, string doctor, int empid, normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapMcrx) {
            // Marks entry to the constructor in the temporary log; a matching "end" entry is
            // written at the end of the constructor.
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            // Company settings. printNJ and addCorNoteOnPrintRx later choose the print path and
            // whether chart comments are added.
            c = admin.getComp();
            _dt = dt;
            _acctid = acctid;
            _spXML = xml;
            this.alAddWrapMcrx = alAddWrapMcrx;
            this.admin = admin;
            //set up information
            _p = this.admin.getPatient(acctid, out alAddWrapP);
            if (_p == null)
                return;
            _empid = empid;
            _doctor = doctor;
            InitializeComponent();
            normeto.opti.utilities.CrystalGUI.updateGUIcolors(this);
            // Without an employee there is no signature to load, so the signature option is
            // hidden.
            if (empid <= 0)
                chkSignature.Visible = false;

            //set up the tab names
            for (int i = 0; i < tcSP.TabCount; i++) {
                string strTitle = normeto.libs.CNIcomponent.getStrFromXML(_spXML, "tabName" + i);
                if (strTitle != null && !strTitle.Equals("")) {
                    tcSP.TabPages[i].Text = strTitle;
                } else if (i == 3) {
                    tcSP.TabPages[i].Text = "PL Sun/CL";
                } else {
                    tcSP.TabPages[i].Text = "Spectacle Rx " + (i + 1);
                }
            }

            //set up patient information
            normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap = null;
            // The display name depends on the admin's hideNickname setting. Its audit wrapper is
            // discarded.
            txtPatientName.Text = admin.getPatientName(acctid, admin.hideNickname, out alAddWrap);
            txtDOB.Text = normeto.libs.NORMETOAdmin.displayDate(_p.birthday);

            txtAddress1.Text = _p.getAddressLine1();
            txtAddress2.Text = _p.getAddressLine2();
            //HISTORY
            normeto.libs.AuditLog_RecordAction.convertAndAdd(alAddWrapP, normeto.libs.NORMETOAdmin.DataActionType.View, "Displaying Patient Demographics", new System.Collections.Generic.List<normeto.libs.NORMETOAdmin.SubDataType>(new normeto.libs.NORMETOAdmin.SubDataType[] { normeto.libs.NORMETOAdmin.SubDataType.AuthorizedUsers }));
            //END HISTORY

            string pref = _p.getPrefType(false);
            // Picks the contact value to show. An email preference replaces the phone label and
            // checkbox text. Any other non-empty preference shows getPrefInfo. Otherwise the cell
            // phone is shown, falling back to the home phone when the cell phone is empty.
            if (pref.Equals("Email")) {
                normetoLabel1.Text = "Email:";
                chkPhone.Text = "Include Email On Print";
                if (_p.getEmailAddress() != null) {
                    // Widens the box to the measured email width plus 5 pixels, and clears the
                    // phone mask so the email text is not forced into "(999) 000-0000".
                    mtbContact.Width = (int)CreateGraphics().MeasureString(_p.getEmailAddress(), mtbContact.Font).Width + 5;
                    mtbContact.Mask = "";
                    mtbContact.Text = _p.getEmailAddress();
                }
            } else if (!pref.Equals("") && pref != null)
                mtbContact.Text = _p.getPrefInfo(false, false);
            else
                mtbContact.Text = (!string.IsNullOrEmpty(_p.getCellPhone()) ? _p.getCellPhone() : _p.patient_home_phone);

            // An explicit doctor argument wins. Null falls back to the default prescribing text
            // from preferences.
            string doc = doctor;
            if (doc == null) {
                //get the default from the prefs
                doc = admin.getDoctorPerscription();
            }
            txtCompanyInfo.Text = doc;
            // Setting a nonzero index selects that tab before the first load. Index 0 is already
            // the designer default.
            if (index != 0)
                tcSP.SelectedIndex = index;

            // Loads the selected tab's values now. last_index is still -1, so no notes are saved
            // for a previous tab on this first call.
            tcSP_SelectedIndexChanged(null, null);

            // The defaults must be read before the checkbox groups, the expiration date and the
            // display switches below, because all of them index into `defs`.
            defs = admin.readSPDefaults();
            EventHandler radioBtn_CheckedChanged = new EventHandler(writeNotes);
            // Preference rows that become checkbox columns. Each row number is also used as the
            // control Name, which is how getControls and writeNotes find the group: "1" Material,
            // "2" Options, "3" RX Type, "4" Lens Type, "13" General.
            int[] arr1 = { 1, 2, 3, 4, 13 };
            for (int j = 0; j < arr1.Length; j++) {
                for (int i = 0; i < defs[arr1[j]].Length; i++) {
                    CheckBox ckbox = new CheckBox();
                    string s = defs[arr1[j]][i];
                    // Entry format: an optional leading "*" means checked by default, then the
                    // checkbox text, then optional ":"-separated radio choices that can also be
                    // starred. For example, "*Poly:AR:*Tint" gives a checked "Poly" box with
                    // radios "AR" (off) and "Tint" (on).
                    bool isBold = (s.StartsWith("*"));
                    if (isBold) {
                        s = s.Substring(1);
                    }
                    string[] strArray1 = s.Split(':');
                    ckbox.Text = strArray1[0];
                    // The column's x position comes from its heading label: label8 is the default,
                    // and label9, label10, label11 and label15 are used for rows 2, 3, 4 and 13.
                    int x = label8.Left;
                    switch (arr1[j]) {
                        case 2:
                            x = label9.Left;
                            break;
                        case 3:
                            x = label10.Left;
                            break;
                        case 4:
                            x = label11.Left;
                            break;
                        case 13:
                            x = label15.Left;
                            break;

                    }

                    // Rows are stacked 24 pixels apart below a 16-pixel header, so the third entry
                    // (i = 2) sits at y = 64.
                    ckbox.Location = new System.Drawing.Point(x, 16 + 24 * i);
                    ckbox.Checked = isBold;
                    ckbox.Name = arr1[j].ToString();
                    // Every change rebuilds the notes text through writeNotes.
                    ckbox.CheckedChanged += radioBtn_CheckedChanged;
                    ckbox.AutoSize = true;
                    panel1.Controls.Add(ckbox);
                    ckbox.BringToFront();
                    // An entry with choices gets radios laid out to the right of its checkbox, and
                    // showRadio makes them visible only while the box is checked.
                    if (strArray1.Length > 1) {
                        int xw = ckbox.Width + x + 5;
                        ckbox.CheckedChanged += new EventHandler(showRadio);
                        for (int r = 1; r < strArray1.Length; r++) {
                            RadioButton rb = new RadioButton();
                            // The checkbox's Tag holds its first radio. getNotes uses a non-null
                            // Tag to know it must append the checked radio's text.
                            if (r == 1)
                                ckbox.Tag = rb;
                            //add the next radio button
                            s = strArray1[r];
                            bool isBold1 = s.StartsWith("*");
                            if (isBold1) {
                                s = s.Substring(1);
                            }
                            rb.Checked = isBold1;
                            rb.CheckedChanged += radioBtn_CheckedChanged;
                            rb.Text = s;
                            rb.Location = new System.Drawing.Point(xw, 16 + 24 * i);
                            // Each radio points back at its checkbox. showRadio and getNotes pair
                            // them by comparing Tag, and the shared Name puts both in the same
                            // getControls result.
                            rb.Tag = ckbox;
                            rb.Name = arr1[j].ToString();
                            rb.AutoSize = true;
                            rb.Visible = ckbox.Checked;
                            panel1.Controls.Add(rb);
                            // Each next radio starts 5 pixels after the previous one's auto-sized
                            // width.
                            xw += rb.Width + 5;
                        }
                    }
                }
            }

            //set the date to the given date

            dtpPresDate.Value = (DateTime)dt;
            if (defs[5].Length == 0) {
                // With no expiration choices, the expiration is one year after the prescription
                // date.
                dtpExpDate.Value = dtpPresDate.Value.AddYears(1);
            } else if (defs[5] != null) {
                // A starred first choice gives 6 months. The chain below is separate, so a later
                // starred choice overrides it.
                if (defs[5].Length > 0 && defs[5][0].StartsWith("*")) {
                    dtpExpDate.Value = dtpPresDate.Value.AddMonths(6);
                }

                // The starred choice picks the offset: index 1 → 1 year, 2 → 18 months, 3 → 2
                // years, 4 → 30 months, 5 → 3 years, 6 → 5 years. For example, a starred index 2
                // with a 1 March prescription date gives 1 September of the next year.
                if (defs[5].Length > 1 && defs[5][1].StartsWith("*")) {
                    dtpExpDate.Value = dtpPresDate.Value.AddYears(1);
                } else if (defs[5].Length > 2 && defs[5][2].StartsWith("*")) {
                    dtpExpDate.Value = dtpPresDate.Value.AddMonths(18);
                } else if (defs[5].Length > 3 && defs[5][3].StartsWith("*")) {
                    dtpExpDate.Value = dtpPresDate.Value.AddYears(2);
                } else if (defs[5].Length > 4 && defs[5][4].StartsWith("*")) {
                    dtpExpDate.Value = dtpPresDate.Value.AddMonths(30);
                } else if (defs[5].Length > 5 && defs[5][5].StartsWith("*")) {
                    dtpExpDate.Value = dtpPresDate.Value.AddYears(3);
                } else if (defs[5].Length > 6 && defs[5][6].StartsWith("*")) {
                    dtpExpDate.Value = dtpPresDate.Value.AddYears(5);
                }
            }

            //load any notes form last time
            string notes = admin.getSPNotes(_acctid, dt, out alAddWrap);
            if (!string.IsNullOrEmpty(notes)) {
                //HISTORY
                normeto.libs.AuditLog_RecordAction.convertAndAdd(alAddWrap, normeto.libs.NORMETOAdmin.DataActionType.View, "Displaying Spectacle prescription notes");
                //END HISTORY
                string doctorNotes = normeto.libs.CNIcomponent.getStrFromXML(notes, "n" + (tcSP.SelectedIndex != 0 ? tcSP.SelectedIndex.ToString() : ""));
                if (!string.IsNullOrEmpty(doctorNotes))
                    txtNotes.Text = doctorNotes;
                string notesNNP = normeto.libs.CNIcomponent.getStrFromXML(notes, "nnp");
                if (!string.IsNullOrEmpty(notesNNP))
                    nnpTextBox.Text = notesNNP;
                // Keeps the whole notes XML so tab switches and the close handler update it rather
                // than overwrite it.
                totalNotes = notes;
            } else {
                // With no saved notes, the notes box is seeded from the checkboxes' default
                // states.
                writeNotes(null, null);
            }

            if (defs[6] != null) {
                // When row 6 has exactly two entries and the second is starred, the prescription's
                // own notes box and its label are hidden. printNJ then also skips the notes block
                // because sp_20 is not visible.
                if ((defs[6].Length == 2) && (defs[6][1] != null) && (defs[6][1].StartsWith("*"))) {
                    sp_20.Visible = false;
                    label23.Visible = false;
                }
            }

            //when set on prefs, removes pd results from program
            hide_pd = (defs[7] != null) && (defs[7].Length == 2) && (defs[7][1].StartsWith("*"));
            // Outside VelraRa, PD is hidden when the second of exactly two entries is starred.
            // Under VelraRa the sense flips: PD is hidden unless that entry is exactly "*No".
            if (normeto.opti.utilities.CrystalGUI.currentVersion == normeto.opti.utilities.CrystalGUI.Version.RenlaTo) {
                hide_pd = !((defs[7] != null) && (defs[7].Length == 2) && (defs[7][1].Equals("*No")));
                label4.Text = "Recommended as:";//NJ doesn't use the term "Notes and Recommendations"
                txtNotes.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 12);//have to use generic bigger size
            }
            // Hides the PD columns and the material and options headings. The checkbox groups
            // themselves stay in the panel.
            if (hide_pd) {
                label223.Visible = false;
                label30.Visible = false;//mono pd
                label222.Visible = false;
                sp_8.Visible = false;
                sp_9.Visible = false;
                sp_18.Visible = false;
                sp_19.Visible = false;//mono pd
                label8.Visible = false;//material
                label9.Visible = false;//options
                // Under VelraRa, Seg Ht stays visible even when PD is hidden.
                if (normeto.opti.utilities.CrystalGUI.currentVersion != normeto.opti.utilities.CrystalGUI.Version.RenlaTo) {
                    label213.Visible = false;//seg ht
                    sp_7.Visible = false;
                    sp_17.Visible = false;
                }
            }

            // The address is hidden when row 12 has more than one entry and its first is "*No", or
            // when the company uses printNJ. Otherwise it is shown.
            if (!((defs[12].Length <= 1) || !defs[12][0].Equals("*No")) || c.printNJ) {
                label13.Visible = false;
                txtAddress1.Visible = false;
                txtAddress2.Visible = false;
            } else {
                label13.Visible = true;
                txtAddress1.Visible = true;
                txtAddress2.Visible = true;
            }
            // In printNJ mode both the portal upload and Print All buttons are hidden.
            if (c.printNJ) {
                button2.Visible = false;
            }
            btnPrintAll.Visible = !c.printNJ;
            txtLicNum.Text = liscnum;

            //check employee settings for sig
            if (empid > 0) {
                // An employee who has useSigOnRx set gets the signature box pre-checked. That
                // fires chkSignature_CheckedChanged, which loads the image.
                normeto.libs.Employee emp = admin.getEmployee(empid);
                if (emp != null && emp.useSigOnRx)
                    chkSignature.Checked = true;


            }

            // With printdefault the form is shown only long enough to print with the current
            // settings and is then closed. Otherwise it stays open with focus in the notes box.
            if (printdefault) {
                Show();
                btnPrint_Click(null, null);
                Close();
            } else {
                TopLevel = true;
                Show();
                txtNotes.Focus();
            }
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }
        /// <summary>
        /// Makes the notes save in printPersPage_FormClosed run at most once, because Print All
        /// calls it before the real close.
        /// </summary>
        bool closed = false;
        /// <summary>
        /// Top offset in pixels for printNJ text. A nonzero PATIENT_PRINT_TOP_MARGIN setting
        /// replaces it when printing.
        /// </summary>
        int top_margin = 20;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }


        // sends form to printer
        private void btnPrint_Click(object sender, System.EventArgs e) {
            // Asks for confirmation when today is on or after the expiration date. Choosing the
            // first option, "No, Cancel", stops the print.
            if (System.DateTime.Today.CompareTo(dtpExpDate.Value) != -1)
                if (normeto.opti.utilities.CustomMessageBox.ShowBox("Expired RX", "This Prescription expired on " + normeto.libs.NORMETOAdmin.displayDate(dtpExpDate.Value) + ".  Are you sure you want to print?", new string[] { "No, Cancel", "Yes, Print" }, 1) == 1)
                    return;
            // Callers choose the mode through the sender: "PDF" or "PDF2" prints to the PDF
            // printer, and "Print ALL" stacks every filled tab. A real button sender gives an
            // ordinary print.
            bool isPDF = "PDF".Equals(sender) || "PDF2".Equals(sender);

            print_all = "Print ALL".Equals(sender);
            // Editing-only controls are hidden before printing so they do not appear on the
            // printed page. The contact line stays only when its checkbox is checked. All of these
            // are shown again after the try block.
            if (!panel1.IsDisposed)
                panel1.Visible = false;
            chkSignature.Visible = false;
            chkPhone.Visible = false;
            nnpLabel.Visible = false;
            nnpTextBox.Visible = false;
            if (!chkPhone.Checked) {
                normetoLabel1.Visible = false;
                mtbContact.Visible = false;
            }
            try {
                //Local Declaration  
                this.AutoScrollPosition = new System.Drawing.Point(0, 0);
                this.AutoScroll = false;
                System.Drawing.Printing.PrintDocument p = new System.Drawing.Printing.PrintDocument();
                // The document name is the shortened "SPRX_{account}_{tab title}" plus "_" and the
                // date as MMddyyyy. button2_Click_1 looks for a printed file starting with exactly
                // this text.
                p.DocumentName = shrink("SPRX_" + _acctid + "_" + tcSP.SelectedTab.Text) + "_" +
                    dtpPresDate.Value.ToString("MMddyyyy");
                System.Drawing.Printing.PrinterSettings settings = null;
                if (!isPDF) { // show print options
                    // Shows the printer choice. A null result means the user cancelled, and the
                    // method returns at once without printing.
                    settings = admin.getPrinterSettings(admin.getSelectPrint(), null, 1);
                    if (settings == null) {
                        return;//user hit cancel, no printing
                    }

                } else {
                    settings = new System.Drawing.Printing.PrinterSettings();
                    // A PDF print goes to the configured PDF printer and stops if registerNovaPDF
                    // reports false.
                    settings.PrinterName = normeto.opti.utilities.Utilities.pdfPrinter;
                    if (admin.registerNovaPDF() == false) return;
                }
                p.PrinterSettings = settings;
                // Only the first page's settings are taken from the printer defaults.
                p.DefaultPageSettings = settings.DefaultPageSettings;//1st page only
                if (c.printNJ) {
                    // The printNJ layout draws text directly instead of an image of the form, so
                    // the layout changes below are skipped.
                    p.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printNJ);
                } else {
                    if (print_all) {
                        // Saves the notes before the print layout rearranges and reloads the
                        // controls. The closed flag then keeps the real close from saving again.
                        printPersPage_FormClosed(null, null);//so the program knows to save the NOTES
                        // The number of original group controls. Only those are cloned for later
                        // tabs, not the copies added during the loop.
                        int prevCount = gbSPrx.Controls.Count;
                        label4.Visible = false;
                        txtNotes.Visible = false;//hide notes box
                        //don't do anything for performace, just show everything, loop through tabs to cause all the moving
                        tcSP.SelectedIndex = 0;
                        if (sp_20.Visible) {//notes box
                            sp_20.Height += 20;
                            gbSPrx.Height += 20;
                        }
                        int loc = 0;
                        for (int i = 0; i < 4; i++) {
                            string str = normeto.libs.CNIcomponent.getStrFromXML(_spXML, string.Format("SP{0}", i));
                            if (!string.IsNullOrEmpty(str)) {
                                //label the notes box:
                                string name = tcSP.TabPages[i].Text;
                                System.Windows.Forms.Label lblX = new System.Windows.Forms.Label();
                                lblX.AutoSize = true;
                                lblX.Text = name + ":";
                                lblX.Location = new System.Drawing.Point(16, loc + 20);
                                gbSPrx.Controls.Add(lblX);
                                //change other tools for spacing
                                for (int j = 0; j < this.Controls.Count; j++) {
                                    // Controls below the notes label are pushed down 200 pixels
                                    // for each extra tab, so the stacked copies do not overlap
                                    // them.
                                    if (this.Controls[j].Location.Y > label4.Location.Y) {
                                        if (loc != 0)
                                            this.Controls[j].Location = new System.Drawing.Point(this.Controls[j].Location.X, this.Controls[j].Location.Y + 200);
                                        else
                                            this.Controls[j].Location = new System.Drawing.Point(this.Controls[j].Location.X, this.Controls[j].Location.Y - 20);// 1 row more data
                                    }
                                }
                                label4.Location = new System.Drawing.Point(label4.Location.X, label4.Location.Y + loc != 0 ? 200 : -50);

                                if (loc != 0) {
                                    // Copies only visible group controls. Hidden PD fields stay
                                    // hidden because they are never copied.
                                    for (int j = 0; j < prevCount; j++) {
                                        if (gbSPrx.Controls[j].Visible)
                                            clone(gbSPrx.Controls[j], loc, str);
                                    }
                                    gbSPrx.Height += 200;//one row +  one more info row
                                }

                                // A string sender makes tcSP_SelectedIndexChanged load values
                                // without clearing the group, and append that tab's notes into
                                // sp_20.
                                tcSP_SelectedIndexChanged(i.ToString(), null);
                                loc += 200;//register new row
                            }
                        }
                    } else if (isPDF) {
                        //pdf lines up different than printed
                        for (int j = 0; j < this.Controls.Count; j++) {
                            // PDF output is shifted 96 pixels left and 82 pixels up.
                            this.Controls[j].Location = new System.Drawing.Point(this.Controls[j].Location.X - 96, this.Controls[j].Location.Y - 82);
                        }
                    } else {
                        for (int j = 0; j < this.Controls.Count; j++) {
                            // Paper output is shifted 16 pixels right.
                            this.Controls[j].Location = new System.Drawing.Point(this.Controls[j].Location.X + 16, this.Controls[j].Location.Y);
                        }
                    }
                    // The CNIPrinter is given this form, the location's logo and invoice view, and
                    // a 0.8 factor, and its page handler prints the page.
                    Callaren.CNIPrinter printer = new Callaren.CNIPrinter(this, admin.getCompLogo(admin.locid), 0.8F, admin.getInvoiceView(admin.locid), false);
                    p.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(printer.print_PrintPage);
                }
                Callaren.CNIPrinter.FixFPU();
                //HISTORY
                normeto.libs.AuditLog_RecordAction.convertAndAdd(alAddWrapP, normeto.libs.NORMETOAdmin.DataActionType.Print, "Printing Patient Demographics to page", new System.Collections.Generic.List<normeto.libs.NORMETOAdmin.SubDataType>(new normeto.libs.NORMETOAdmin.SubDataType[] { normeto.libs.NORMETOAdmin.SubDataType.AuthorizedUsers }));
                // The prescription's audit entry says "Printing" for paper and "Uploading" for the
                // PDF path, which is used by the portal upload.
                if (!isPDF)
                    normeto.libs.AuditLog_RecordAction.convertAndAdd(alAddWrapMcrx, normeto.libs.NORMETOAdmin.DataActionType.Print, "Printing MedComp RX->Spectacle RX to page");
                else
                    normeto.libs.AuditLog_RecordAction.convertAndAdd(alAddWrapMcrx, normeto.libs.NORMETOAdmin.DataActionType.Print, "Uploading MedComp RX->Spectacle RX to page");
                //END HISTORY
                try {
                    // The preview dialog is used only for paper prints when the admin preference
                    // asks for it. PDF output always prints directly.
                    if (!isPDF && admin.getPrintPreview()) {
                        //show print preview
                        PrintPreviewDialog pape = new PrintPreviewDialog();
                        pape.Document = p;
                        pape.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
                        pape.AutoScale = true;
                        pape.Size = new System.Drawing.Size(800, 600);
                        pape.BringToFront();

                        pape.ShowDialog();
                    } else {
                        p.Print();
                    }
                    // Paper prints add a user log entry. When the company asks for it, they also
                    // add a chart comment with the current employee's initials.
                    if (!isPDF) admin.addUserLog(33, 1, null, 2, _acctid);
                    if (c.addCorNoteOnPrintRx && !isPDF) {
                        normeto.libs.Comment comx = new normeto.libs.Comment(0, _acctid, System.DateTime.Now, "Printed Spec RX Prescription //" + admin.currentEmp.initials, 'X');
                        admin.createCom(comx);
                    }
                } catch (System.Drawing.Printing.InvalidPrinterException) {
                    // An invalid printer gets its own message. Any other failure in the setup
                    // above is reported as being unable to connect.
                    normeto.opti.utilities.Utilities.showInvalidPrinterMessageBox();
                }
            } catch (System.Exception) { //for uninstalled printer
                MessageBox.Show("Unable to connect to Printer");
            }
            if (!panel1.IsDisposed)
                panel1.Visible = true;

            chkSignature.Visible = true;
            chkPhone.Visible = true;
            nnpLabel.Visible = true;
            nnpTextBox.Visible = true;
            // A paper print closes the form. A PDF print leaves it open because button2_Click_1
            // still reads the selected tab and date afterwards and closes it itself.
            if (!isPDF)
                Close();
        }
        /// <summary>
        /// Makes a name file-friendly: spaces, slashes, backslashes, "*" and ":" become "_", and
        /// anything past 18 characters is cut. For example, "SPRX_1234_Spectacle Rx 1" becomes
        /// "SPRX_1234_Spectacl".
        /// </summary>
        private string shrink(string name) {
            if (name == null)
                return "";
            name = name.Replace(' ', '_').Replace('/', '_').Replace('\\', '_').Replace('*', '_').Replace(':', '_');
            if (string.IsNullOrEmpty(name) || name.Length < 18)
                return name;
            return name.Substring(0, 18);
        }
        /// <summary>
        /// Copies a group Label or TextBox `loc` pixels lower for Print All. Any other control type
        /// is skipped.
        /// </summary>
        private void clone(System.Windows.Forms.Control c, int loc, string tabxml) {
            //clone the selected notes information
            System.Windows.Forms.Control newC = null;
            string name = c.Name.Replace("old_", "");
            if (c is System.Windows.Forms.Label) {
                newC = new System.Windows.Forms.Label();
                newC.Text = c.Text;

            } else if (c is System.Windows.Forms.TextBox) {
                newC = new System.Windows.Forms.TextBox();
                ((System.Windows.Forms.TextBox)newC).Multiline = ((System.Windows.Forms.TextBox)c).Multiline;
                ((System.Windows.Forms.TextBox)newC).Text = normeto.libs.CNIcomponent.getStrFromXML(tabxml, c.Name.Replace("old_", "").Substring(3));
            } else
                return;
            newC.Size = c.Size;
            newC.Font = c.Font;
            // The control currently holding the plain name is renamed with "old_", and the new
            // copy takes the plain name. Lookups by name, such as gbSPrx.Controls["sp_20"], then
            // reach the newest copy.
            gbSPrx.Controls[name].Name = "old_" + name;
            newC.Name = name;
            c.Name = "old_" + c.Name;
            newC.Location = new System.Drawing.Point(c.Location.X, c.Location.Y + loc);
            c.Parent.Controls.Add(newC);
        }

        /// <summary>
        /// Scrolls to the origin before showing the employee's signature image over the signature
        /// line. Unchecking it removes the image.
        /// </summary>
        private void chkSignature_CheckedChanged(object sender, System.EventArgs e) {
            if (chkSignature.Checked) {
                this.AutoScrollPosition = new System.Drawing.Point();
                System.Drawing.Image img = admin.getEmployeeSig(_empid);
                picSignature.Image = img;
                picSignature.BringToFront();
            } else {
                picSignature.Image = null;
            }
            picSignature.Visible = chkSignature.Checked;
        }

        /// <summary>
        /// Unchecking greys out the contact field, and btnPrint_Click then leaves it off the
        /// printout.
        /// </summary>
        private void chkPhone_CheckedChanged(object sender, System.EventArgs e) {
            normetoLabel1.Enabled = chkPhone.Checked;
            mtbContact.Enabled = chkPhone.Checked;
        }

        /// <summary>
        /// The keys in `xml` are integers mapped to field text. Each one is passed to setSPValue
        /// for the group box, and the "a" key, when present, replaces the notes text. A subclass
        /// can override it.
        /// </summary>
        public virtual void displaySpecRX(string xml) {
            //sp_xml string of int->text
            int[] i = normeto.libs.MedComp.getIntsFromXML(xml);
            for (int j = 0; j < i.Length; j++) {
                normeto.libs.MedComp.setSPValue(i[j], normeto.libs.CNIcomponent.getStrFromXML(xml, i[j].ToString()), gbSPrx);
            }
            string notes = normeto.libs.CNIcomponent.getStrFromXML(xml, "a");
            if (notes != null) {
                txtNotes.Text = notes;
            }

        }
        //updates notes to admin
        private void printPersPage_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e) {
            // Runs on close and once earlier from Print All. The flag makes sure only the first
            // call saves.
            if (closed)
                return;
            closed = true;
            System.Text.StringBuilder b = new System.Text.StringBuilder();
            if (totalNotes == null)
                totalNotes = "";
            // Writes the box's text into the current tab's key, "n" for tab 0 and "n{index}"
            // otherwise, and then appends the unprinted notes as "nnp" when they are not empty.
            totalNotes = normeto.libs.CNIcomponent.updateXML(totalNotes, "n" + (tcSP.SelectedIndex != 0 ? tcSP.SelectedIndex.ToString() : ""), txtNotes.Text);
            b.Append(totalNotes);
            if (!nnpTextBox.Text.Equals(""))
                b.Append(normeto.libs.CNIcomponent.makexml(nnpTextBox.Text, "nnp"));
            // The notes are saved only when the result has content.
            if (!string.IsNullOrEmpty(b.ToString()))
                admin.updateSPNotes(_acctid, _dt, b.ToString());
        }
        //gets eyecare controls that are labeled the same - default behaivor is to find only the first.  I named things multiple of the same name with "Name"
        private System.Windows.Forms.Control[] getControls(string label) {
            System.Collections.Generic.List<System.Windows.Forms.Control> arr = new System.Collections.Generic.List<System.Windows.Forms.Control>();
            for (int i = 0; i < panel1.Controls.Count; i++) {
                if (string.Equals(label, panel1.Controls[i].Name)) {
                    arr.Add(panel1.Controls[i]);
                }
            }
            return arr.ToArray();

        }
        //eats checkboxes and puts them into a string with ", " as delimiter
        private string getNotes(string label, System.Windows.Forms.Control[] c) {
            System.Text.StringBuilder b = new System.Text.StringBuilder();
            if (!string.IsNullOrEmpty(label.Trim()))
                b.Append(label).Append(": ");
            for (int i = 0; i < c.Length; i++) {
                if (c[i] is System.Windows.Forms.CheckBox) {
                    System.Windows.Forms.CheckBox box = (System.Windows.Forms.CheckBox)c[i];
                    if (box.Checked) {
                        if (box.Tag == null) {
                            b.Append(box.Text).Append(", ");
                        } else {
                            for (int j = 0; j < c.Length; j++) {
                                if ((c[j] is System.Windows.Forms.RadioButton) && (box.Equals(c[j].Tag)) && (((System.Windows.Forms.RadioButton)c[j]).Checked)) {
                                    b.Append(box.Text).Append(" ");
                                    b.Append(c[j].Text).Append(", ");
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // The result is longer than "Label: " only if something was appended, in which case
            // the trailing ", " is removed.
            if (b.Length > label.Length + 2 && !string.IsNullOrEmpty(label)) {
                b.Length = b.Length - 2;
            } else if (!string.IsNullOrEmpty(label)) {
                return null;
            }
            return b.ToString();
        }



        /// <summary>
        /// Page handler for the printNJ layout. It draws the patient header and the OD and OS rows
        /// as text at fixed offsets below the top margin, at y 260, 280, 300, 320 and 340, and the
        /// notes in a 400×200 box at y 360.
        /// </summary>
        public virtual void printNJ(object sender, System.Drawing.Printing.PrintPageEventArgs e) {
            int p = normeto.libs.IniSettings.GetIniValue<int>(normeto.libs.IniSettings.Settings.PATIENT_PRINT_TOP_MARGIN, null, null);
            if (p != 0)
                top_margin = p;
            //NJ format
            System.Drawing.Graphics namex = e.Graphics;
            System.Drawing.Font name1 = new System.Drawing.Font("Times New Roman", 10);
            System.Drawing.Font email = new System.Drawing.Font("Times New Roman", 8);
            System.Drawing.Brush stuff = System.Drawing.Brushes.Black;
            float pt1X = 30, pt1Y = 175;
            float pt2X = 280, pt2Y = 175;
            // The header positions come from rows 8 to 11 of the defaults when one of their
            // entries is starred and parses. Otherwise the 30/175 and 280/175 defaults are used.
            pt1X = getDefault(defs[8], pt1X);
            pt1Y = getDefault(defs[9], pt1Y);
            pt2X = getDefault(defs[10], pt2X);
            pt2Y = getDefault(defs[11], pt2Y);
            // This handler writes its own patient-print audit entry when audit logging is enabled.
            if (normeto.libs.AuditLog_Status.auditLogIsEnabled()) {
                normeto.libs.AuditLog_RecordAction ARA = new normeto.libs.AuditLog_RecordAction(_p.acctid, null, false, null, null, "patients", 0, null, normeto.libs.NORMETOAdmin.DataType.Patient, normeto.libs.NORMETOAdmin.DataViewType.None, normeto.libs.NORMETOAdmin.DataActionType.Print, false, null, null, null);
                ARA.subDataTypeList = new System.Collections.Generic.List<normeto.libs.NORMETOAdmin.SubDataType>(new normeto.libs.NORMETOAdmin.SubDataType[] { normeto.libs.NORMETOAdmin.SubDataType.AuthorizedUsers });
                ARA.description = "Printing Patient Demographics to page";
                normeto.libs.AuditLog_RecordAction.add(ARA);
            }
            normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap = null;
            namex.DrawString(_p.getName(true, true, out alAddWrap), name1, stuff, pt1X, top_margin + pt1Y);
            namex.DrawString(normeto.libs.NORMETOAdmin.displayDate(_p.birthday), name1, stuff, pt2X, top_margin + pt2Y);
            namex.DrawString(_p.getAddress1Line(), email, stuff, 30, top_margin + pt2Y + 20);
            namex.DrawString(dtpPresDate.Text, name1, stuff, pt2X, top_margin + pt2Y + 20);
            namex.DrawString("Spectacle Prescription", name1, stuff, 20, top_margin + 260);

            // Each field is added through printRX, so empty fields disappear from the line.
            // Vertical prism is left off when PD is hidden.
            string rtn = new System.Text.StringBuilder().Append("OD SPH:").Append(sp_1.Text).Append(printRX("CYL", sp_2.Text)).Append(printRX("Axis", sp_3.Text)).Append(printRX("Add", sp_6.Text)).ToString();
            if (!hide_pd)
                rtn = new System.Text.StringBuilder().Append(rtn).Append(printRX("V Prism", sp_4.Text)).ToString();
            namex.DrawString(rtn, name1, stuff, 20, top_margin + 280);

            rtn = "";
            // The second OD line is left blank when PD is hidden, and its first 8 spaces indent it
            // under the first line.
            if (!hide_pd)
                rtn = new System.Text.StringBuilder().Append("        ").Append(printRX("H Prism", sp_5.Text)).Append(printRX("Seg Ht", sp_7.Text)).Append(printRX("Dist PD", sp_8.Text)).Append(printRX("Mono PD", sp_9.Text)).ToString();
            namex.DrawString(rtn, name1, stuff, 20, top_margin + 300);



            rtn = new System.Text.StringBuilder().Append("OS SPH").Append(sp_11.Text).Append(printRX("CYL", sp_12.Text)).Append(printRX("Axis", sp_13.Text)).Append(printRX("Add", sp_16.Text)).ToString();
            if (!hide_pd)
                rtn = new System.Text.StringBuilder().Append(rtn).Append(printRX("V Prism", sp_14.Text)).ToString();

            namex.DrawString(rtn, name1, stuff, 20, top_margin + 320);



            rtn = "";
            if (!hide_pd)
                rtn = new System.Text.StringBuilder().Append("        ").Append(printRX("H Prism", sp_15.Text)).Append(printRX("Seg Ht", sp_17.Text)).Append(printRX("Near PD:", sp_18.Text)).Append(printRX("Mono PD:", sp_19.Text)).ToString();
            namex.DrawString(rtn, name1, stuff, 20, top_margin + 340);

            System.Drawing.StringFormat f = new System.Drawing.StringFormat();
            f.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox;

            // The notes are drawn only when the prescription's notes box is shown. Its text comes
            // first, then the doctor's notes, trimmed.
            if (sp_20.Visible)
                namex.DrawString(printRX("Notes",
                    new System.Text.StringBuilder().Append(sp_20.Text).Append("\r\n").Append(txtNotes.Text).ToString().Trim()),
                    name1, stuff, new System.Drawing.RectangleF(20, top_margin + 360, 400, 200), f);

        }
        /// <summary>
        /// Returns the first starred entry that parses as a float after its "*". For example,
        /// {"40", "*55"} gives 55. When no entry qualifies, it returns the fallback passed in as
        /// `namex`.
        /// </summary>
        private float getDefault(string[] p, float namex) {
            for (int i = 0; i < p.Length; i++) {
                try {
                    if (!string.IsNullOrEmpty(p[i]) && p[i].StartsWith("*") && p[i].Length > 1)
                        if (float.TryParse(p[i].Substring(1), out namex))
                            return namex;
                } catch (System.Exception) {
                }
            }
            return namex;
        }
        /// <summary>
        /// Gives " Label:value", or "" when the value is empty, so callers can chain optional
        /// fields.
        /// </summary>
        public static string printRX(string label, string val) {
            if (val.Equals(""))
                return "";
            return " " + label + ":" + val;
        }
        //this is used if doctors enter a combined spec/glass/cl doc but want to store separately
        public virtual void saveSPNotes() {
        }
        /// <summary>
        /// Shows or hides the radios belonging to the clicked checkbox, which are the panel
        /// controls whose Tag is that checkbox.
        /// </summary>
        private void showRadio(object sender, System.EventArgs f) {
            System.Windows.Forms.CheckBox cb = (System.Windows.Forms.CheckBox)sender;
            for (int i = 0; i < panel1.Controls.Count; i++) {
                if (sender.Equals(panel1.Controls[i].Tag)) {
                    panel1.Controls[i].Visible = cb.Checked;
                }
            }
        }
        /// <summary>
        /// Owner-draws the tab buttons: tabs with SP{index} data get a yellow background and the
        /// others the control's color. The title is centered 2 pixels from the top.
        /// </summary>
        private void tcSP_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e) {
            int index = e.Index;
            if (normeto.libs.CNIcomponent.getStrFromXML(_spXML, string.Format("SP{0}", index)) != null) {
                e.Graphics.FillRectangle(
                    new System.Drawing.SolidBrush(System.Drawing.Color.Yellow),
                    e.Bounds);
            } else {
                e.Graphics.FillRectangle(
                    new System.Drawing.SolidBrush(tcSP.BackColor),
                    e.Bounds);
            }
            string tabaName = this.tcSP.TabPages[index].Text;
            System.Drawing.StringFormat sf = new System.Drawing.StringFormat();
            sf.Alignment = System.Drawing.StringAlignment.Center;
            e.Graphics.DrawString(tabaName, this.tcSP.Font,
                new System.Drawing.SolidBrush(System.Drawing.Color.Black),
                e.Bounds.X + (e.Bounds.Width / 2), e.Bounds.Y + 2, sf);
        }
        /// <summary>
        /// Notes XML for all tabs, loaded in the constructor and updated on each tab switch and on
        /// close.
        /// </summary>
        private string totalNotes;
        /// <summary>
        /// The tab whose notes are in the notes box; -1 until the first load.
        /// </summary>
        private int last_index = -1;
        private void tcSP_SelectedIndexChanged(object sender, System.EventArgs e) {
            // Before the box is reused for another tab, its text is saved under the previous tab's
            // key.
            if (last_index != -1)
                totalNotes = normeto.libs.CNIcomponent.updateXML(totalNotes, "n" + (last_index != 0 ? last_index.ToString() : ""), txtNotes.Text);
            int index = 0;
            // A null sender or the tab control itself means a normal switch: the group is cleared
            // and the selected tab is loaded. A string sender comes from Print All and carries the
            // tab number.
            if (sender == null || sender == this.tcSP) {
                index = tcSP.SelectedIndex;
                normeto.libs.NORMETOAdmin.clear(gbSPrx);

            } else {
                index = int.Parse((string)sender);
            }
            string str = normeto.libs.CNIcomponent.getStrFromXML(_spXML, string.Format("SP{0}", index));
            displaySpecRX(str);
            last_index = index;//to store the notes to prevous index
            if (sender == null || sender == this.tcSP) {
                // A normal switch replaces the notes box with the new tab's notes. A Print All
                // load instead adds them to that tab's sp_20 box, on a new line when the box
                // already has text.
                txtNotes.Text = normeto.libs.CNIcomponent.getStrFromXML(totalNotes, "n" + (index != 0 ? index.ToString() : ""));
            } else {
                if (string.IsNullOrEmpty(gbSPrx.Controls["sp_20"].Text))//notes
                    gbSPrx.Controls["sp_20"].Text = normeto.libs.CNIcomponent.getStrFromXML(totalNotes, "n" + (index != 0 ? index.ToString() : ""));
                else
                    gbSPrx.Controls["sp_20"].Text += "\r\n" + normeto.libs.CNIcomponent.getStrFromXML(totalNotes, "n" + (index != 0 ? index.ToString() : ""));
            }

        }
        /// <summary>
        /// activates on each checkbox change, rebuilds the notes text
        /// </summary>
        private void writeNotes(object sender, System.EventArgs e) {
            // Under VelraRa both the material and options groups use the heading "Details".
            string checkMat = getNotes(normeto.opti.utilities.CrystalGUI.currentVersion != normeto.opti.utilities.CrystalGUI.Version.RenlaTo ? "Material" : "Details", getControls("1"));
            string checkOpts = getNotes(normeto.opti.utilities.CrystalGUI.currentVersion != normeto.opti.utilities.CrystalGUI.Version.RenlaTo ? "Options" : "Details", getControls("2"));
            string checkRx = getNotes("RX Type", getControls("3"));
            string checkLens = getNotes("Lens Type", getControls("4"));
            string checkGeneral = getNotes("General", getControls("13"));
            //updates notes box going into radio boxes
            string[] txtNotes_lines = txtNotes.Lines;
            System.Text.StringBuilder build = new System.Text.StringBuilder();
            for (int i = 0; i < txtNotes_lines.Length; i++) {
                if (txtNotes_lines[i].StartsWith("Material") ||
                    txtNotes_lines[i].StartsWith("Options") ||
                     txtNotes_lines[i].StartsWith("RX Type") ||
                      txtNotes_lines[i].StartsWith("Lens Type") ||
                       txtNotes_lines[i].StartsWith("Details") ||
                        txtNotes_lines[i].StartsWith("General")) {
                    break;
                }
                build.Append(txtNotes_lines[i]).AppendLine();
            }
            // The order on the page is General, Material, Options, RX Type, then Lens Type. Groups
            // with nothing checked are left out.
            if (checkGeneral != null)
                build.Append(checkGeneral).Append("\r\n");
            if (checkMat != null) {
                build.Append(checkMat).Append("\r\n");
            }
            if (checkOpts != null) {
                build.Append(checkOpts).Append("\r\n");
            }
            if (checkRx != null) {
                build.Append(checkRx).Append("\r\n");
            }
            if (checkLens != null) {
                build.Append(checkLens).Append("\r\n");
            }
            // Removes the last line break.
            if (build.Length > 2) {
                build.Length = build.Length - 2;
            }
            txtNotes.Text = build.ToString();
        }
        /// <summary>
        /// Prints a label to a laser printer of most labels
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void printLabelBtn_Click(object sender, System.EventArgs e) {
            printLabel();
        }
        /// <summary>
        /// Builds a two-row OD/OS table of sphere, cylinder, axis, add and prism values, with the
        /// expiration date as footer text. The card size also adds the RX date from the third date
        /// picker, the doctor and the employee's signature.
        /// </summary>
        private void printLabel(bool cardsize = false) {
            string patName = txtPatientName.Text + "        Exam: " + dtpPresDate.Value.ToString("MM/dd/yyyy");
            string[] repeated_info = { "OD", "OS" };
            System.Data.DataTable table = new System.Data.DataTable("Rx Label");
            table.Columns.Add(" ", typeof(string));
            table.Columns.Add("SPH", typeof(string));
            table.Columns.Add("CYL", typeof(string));
            table.Columns.Add("AXIS", typeof(string));
            table.Columns.Add("ADD", typeof(string));
            table.Columns.Add("V PRISM", typeof(string));
            table.Columns.Add("H PRISM", typeof(string));
            table.Rows.Add(new object[] { "OD", sp_1.Text, sp_2.Text, sp_3.Text, sp_6.Text, sp_4.Text, sp_5.Text });
            table.Rows.Add(new object[] { "OS", sp_11.Text, sp_12.Text, sp_13.Text, sp_16.Text, sp_14.Text, sp_15.Text });
            string RX_info = "Expires: " + dtpExpDate.Value.ToString("MM/dd/yyyy");
            System.Drawing.Image sig = null;
            if (cardsize) {
                RX_info = "RX Date: " + dateTimePicker3.Value.ToString("MM/dd/yyyy") + " " + RX_info;
                if (!string.IsNullOrEmpty(this._doctor))
                    RX_info += "\r\nPrescribed:" + _doctor;
                sig = admin.getEmployeeSig(_empid);
            }
            System.Drawing.Font font = null;
            // A saved label setting chooses the font and orientation. Without one, printing uses
            // the default font and no landscape.
            string xml = admin.readPatientFolder();
            if (xml == null)
                xml = "";
            if (xml.Equals("")) { //no default found
                System.Collections.Generic.List<normeto.libs.AuditLog_RecordAction.AddWrapper> alAddWrap2 = null;
                // The two audit wrappers are cloned and relabeled for label printing, so the
                // originals keep their page-print entries.
                normeto.opti.utilities.ValneVo.Add(ref alAddWrap2, VelteRix.BasicUtilities.clone(alAddWrapP, true, true));
                normeto.libs.AuditLog_RecordAction.AddWrapper.set(alAddWrap2[alAddWrap2.Count - 1], "Printing Patient Demographics to label");
                normeto.opti.utilities.ValneVo.Add(ref alAddWrap2, VelteRix.BasicUtilities.clone(alAddWrapMcrx, true, true));
                normeto.libs.AuditLog_RecordAction.AddWrapper.set(alAddWrap2[alAddWrap2.Count - 1], "Printing MedComp RX->Spectacle RX to label");
                patPage.printRxLabel(patName, table, RX_info, normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.PATIENT_LASERPRINT, null, null), admin.getPrintPreview(), null, false, cardsize, sig, alAddWrap2);
            } else {//default
                string fontName = normeto.libs.CNIcomponent.getStrFromXML(xml, "fn");
                if (fontName != null && !fontName.Equals("")) {
                    float fontsize = normeto.libs.CNIcomponent.getFloatFromXML(xml, "fs");
                    int val = normeto.libs.CNIcomponent.getIntFromXML(xml, "fb");

                    // The stored "fb" integer is cast to FontStyle flags.
                    font = new System.Drawing.Font(fontName, (float)fontsize,
                        ((System.Drawing.FontStyle)(val)));
                }

                System.Collections.Generic.List<normeto.libs.AuditLog_RecordAction.AddWrapper> alAddWrap2 = null;
                normeto.opti.utilities.ValneVo.Add(ref alAddWrap2, VelteRix.BasicUtilities.clone(alAddWrapP, true, true));
                normeto.libs.AuditLog_RecordAction.AddWrapper.set(alAddWrap2[alAddWrap2.Count - 1], "Printing Patient Demographics to label");
                normeto.opti.utilities.ValneVo.Add(ref alAddWrap2, VelteRix.BasicUtilities.clone(alAddWrapMcrx, true, true));
                normeto.libs.AuditLog_RecordAction.AddWrapper.set(alAddWrap2[alAddWrap2.Count - 1], "Printing MedComp RX->Spectacle RX to label");
                patPage.printRxLabel(patName, table, RX_info, normeto.libs.IniSettings.GetIniValue<string>(normeto.libs.IniSettings.Settings.PATIENT_LASERPRINT, null, null), admin.getPrintPreview(), font, normeto.libs.CNIcomponent.getBoolFromXML(xml, "land"), cardsize, sig, alAddWrap2);

            }
            //add comment that form was printed
            if (normeto.libs.NORMETOAdmin.Admin.getComp().addCorNoteOnPrintRx) {
                normeto.libs.Comment comx = new normeto.libs.Comment(0, _acctid, System.DateTime.Now, "Printed SP RX - Label //" + admin.currentEmp.initials, 'X');
                admin.createCom(comx);
            }
        }

        private void printLabelFontBtn_Click(object sender, System.EventArgs e) {
            normeto.libs.printOptions.setLabelPrintingFont();
        }

        /// <summary>
        /// Prints the label in card size.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e) {
            printLabel(true);
        }

        /// <summary>
        /// Wired to the Print All button and passes the "Print ALL" mode string.
        /// </summary>
        private void button2_Click(object sender, System.EventArgs e) {
            btnPrint_Click("Print ALL", null);
        }

        /// <summary>
        /// Wired to the Upload Portal button. It prints the prescription to PDF, finds the printed
        /// file, asks about earlier uploads with the same name, uploads it and closes the form.
        /// </summary>
        private void button2_Click_1(object sender, System.EventArgs e) {
            //upload the prescription to the portal
            try {
                if (!normeto.libs.NORMETOAdmin.isPDFprinterInstalled()) {
                    MessageBox.Show(this, "This functionality requires the GarteLix PDF printer be installed.  To install go to File->Print Options->Create GarteLix PDF Printer");
                    return;
                }
                // Sets ignorepdffile before the PDF print.
                normeto.opti.utilities.Utilities.ignorepdffile = true;
                btnPrint_Click("PDF", null);//save file
                // Waits 5 seconds before looking for the printed file.
                System.Threading.Thread.Sleep(1000 * 5);
                //upload file
                string dir = normeto.libs.NORMETOAdmin.rootDir + "\\temp";
                // When the record file exists, its first line is the printed file's full path. It
                // is split at the last backslash into a folder and a file name.
                string pdfFile = normeto.libs.File.getPrintedPdfFile();
                string finalfile = null;
                if (System.IO.File.Exists(pdfFile)) {
                    try {
                        string[] f = System.IO.File.ReadAllLines(pdfFile);
                        if (f.Length != 0) {
                            dir = f[0].Substring(0, f[0].LastIndexOf('\\'));
                            finalfile = f[0].Substring(f[0].LastIndexOf('\\') + 1);
                        }
                    } catch {
                    }
                }
                // The file counts as found only if its name starts with the same document name
                // btnPrint_Click built. Otherwise the upload is abandoned.
                if (finalfile == null || !finalfile.StartsWith(shrink("SPRX_" + _acctid + "_" + tcSP.SelectedTab.Text) + "_" + dtpPresDate.Value.ToString("MMddyyyy"))) {
                    normeto.opti.utilities.CustomMessageBox.ShowBox("Error During Print", "Could not find printed file");
                    return;
                }
                string newpath = dir + "\\" + finalfile;
                //see if the file already exists
                int[] row = admin.checkForWebFile(_acctid, finalfile.LastIndexOf('-') == -1 ? finalfile.Substring(0, finalfile.LastIndexOf(".pdf")) : finalfile.Substring(0, finalfile.LastIndexOf('-')));
                bool stop = false;
                if (row != null && row.Length != 0) {
                    // Yes deletes the matching online files before uploading, No uploads alongside
                    // them, and Cancel skips the upload.
                    System.Windows.Forms.DialogResult d = MessageBox.Show(this, "There has already been an existing RX that matches this prescription date uploaded to the portal.  Would you like to replace it?\r\n YES: Replace version online with newer version\r\n NO: Leave previous RX and add new version\r\n CANCEL: Stop Upload", "Replace File Online?", System.Windows.Forms.MessageBoxButtons.YesNoCancel);
                    if (System.Windows.Forms.DialogResult.Cancel == d)
                        stop = true;
                    else if (System.Windows.Forms.DialogResult.Yes == d)
                        for (int i = 0; i < row.Length; i++)
                            admin.deleteWebFile(row[i]);
                }
                Visible = false;
                // Receives the upload's out id.
                int[] arr = new int[] { -1 };

                if (stop == false && admin.uploadWebFiles(null, _acctid, newpath, normeto.libs.NORMETOAdmin.displayDate(dtpPresDate.Value) + " Glasses RX " + tcSP.SelectedTab.Text, System.DateTime.Now, _empid, admin.locid, out arr[0])) {
                    // A successful upload is logged, confirmed to the user and, when the company
                    // asks for it, noted in the chart.
                    admin.addUserLog(33, 7, null, 2, _acctid);
                    normeto.opti.utilities.CustomMessageBox.ShowBox("RX Uploaded", "RX uploaded");
                    if (normeto.libs.NORMETOAdmin.Admin.getComp().addCorNoteOnPrintRx) {
                        normeto.libs.Comment comx = new normeto.libs.Comment(0, _acctid, System.DateTime.Now, "Uploaded SP RX to Portal //" + admin.currentEmp.initials, 'X');
                        admin.createCom(comx);
                    }

                }

            } catch (System.Exception ex) {
                normeto.opti.utilities.CustomMessageBox.ShowBox("Error During Upload", "Error: currently adding printers, please try again later.\r\n " + ex.Message);
            }
            // The form closes whether or not the upload ran or failed.
            Close();
        }

        /// <summary>
        /// Creates and places the controls. The sp_N names matter because clone and
        /// tcSP_SelectedIndexChanged find fields by name. btnPrintAll is wired to button2_Click and
        /// button2 to button2_Click_1.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(printPersPage));
            this.lblContact = new System.Windows.Forms.Label();
            this.dtpPresDate = new System.Windows.Forms.DateTimePicker();
            this.dtpExpDate = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtNotes = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtPatientName = new System.Windows.Forms.TextBox();
            this.dateTimePicker3 = new System.Windows.Forms.DateTimePicker();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txtCompanyInfo = new System.Windows.Forms.TextBox();
            this.btnPrint = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.gbSPrx = new System.Windows.Forms.GroupBox();
            this.label30 = new System.Windows.Forms.Label();
            this.sp_9 = new System.Windows.Forms.TextBox();
            this.sp_7 = new System.Windows.Forms.TextBox();
            this.sp_8 = new System.Windows.Forms.TextBox();
            this.sp_6 = new System.Windows.Forms.TextBox();
            this.sp_5 = new System.Windows.Forms.TextBox();
            this.sp_4 = new System.Windows.Forms.TextBox();
            this.sp_3 = new System.Windows.Forms.TextBox();
            this.sp_2 = new System.Windows.Forms.TextBox();
            this.sp_18 = new System.Windows.Forms.TextBox();
            this.sp_19 = new System.Windows.Forms.TextBox();
            this.sp_12 = new System.Windows.Forms.TextBox();
            this.sp_13 = new System.Windows.Forms.TextBox();
            this.sp_16 = new System.Windows.Forms.TextBox();
            this.sp_15 = new System.Windows.Forms.TextBox();
            this.sp_14 = new System.Windows.Forms.TextBox();
            this.sp_17 = new System.Windows.Forms.TextBox();
            this.sp_11 = new System.Windows.Forms.TextBox();
            this.sp_1 = new System.Windows.Forms.TextBox();
            this.label213 = new System.Windows.Forms.Label();
            this.label214 = new System.Windows.Forms.Label();
            this.label215 = new System.Windows.Forms.Label();
            this.label216 = new System.Windows.Forms.Label();
            this.label217 = new System.Windows.Forms.Label();
            this.label218 = new System.Windows.Forms.Label();
            this.label219 = new System.Windows.Forms.Label();
            this.label220 = new System.Windows.Forms.Label();
            this.label221 = new System.Windows.Forms.Label();
            this.label222 = new System.Windows.Forms.Label();
            this.label223 = new System.Windows.Forms.Label();
            this.tcSP = new System.Windows.Forms.TabControl();
            this.tabPage10 = new System.Windows.Forms.TabPage();
            this.tabPage11 = new System.Windows.Forms.TabPage();
            this.tabPage12 = new System.Windows.Forms.TabPage();
            this.tabPage13 = new System.Windows.Forms.TabPage();
            this.sp_20 = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.txtLicNum = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label15 = new System.Windows.Forms.Label();
            this.chkSignature = new System.Windows.Forms.CheckBox();
            this.picSignature = new System.Windows.Forms.PictureBox();
            this.label14 = new System.Windows.Forms.Label();
            this.printLabelBtn = new System.Windows.Forms.Button();
            this.nnpTextBox = new System.Windows.Forms.TextBox();
            this.nnpLabel = new System.Windows.Forms.Label();
            this.mtbContact = new System.Windows.Forms.MaskedTextBox();
            this.printLabelFontBtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtDOB = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.txtAddress1 = new System.Windows.Forms.TextBox();
            this.txtAddress2 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.btnPrintAll = new System.Windows.Forms.Button();
            this.chkPhone = new normeto.libs.NORMETOCheckBox();
            this.normetoLabel1 = new normeto.libs.CNILabel();
            this.button2 = new System.Windows.Forms.Button();
            this.gbSPrx.SuspendLayout();
            this.tcSP.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSignature)).BeginInit();
            this.SuspendLayout();
            // 
            // lblContact
            // 
            this.lblContact.AutoSize = true;
            this.lblContact.Location = new System.Drawing.Point(12, 75);
            this.lblContact.Name = "lblContact";
            this.lblContact.Size = new System.Drawing.Size(0, 16);
            this.lblContact.TabIndex = 0;
            // 
            // dtpPresDate
            // 
            this.dtpPresDate.CalendarFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.dtpPresDate.CustomFormat = "M/dd/yyyy";
            this.dtpPresDate.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.dtpPresDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpPresDate.Location = new System.Drawing.Point(813, 48);
            this.dtpPresDate.Name = "dtpPresDate";
            this.dtpPresDate.Size = new System.Drawing.Size(122, 26);
            this.dtpPresDate.TabIndex = 10;
            // 
            // dtpExpDate
            // 
            this.dtpExpDate.CalendarFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.dtpExpDate.CustomFormat = "M/dd/yyyy";
            this.dtpExpDate.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.dtpExpDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpExpDate.Location = new System.Drawing.Point(813, 76);
            this.dtpExpDate.Name = "dtpExpDate";
            this.dtpExpDate.Size = new System.Drawing.Size(122, 26);
            this.dtpExpDate.TabIndex = 11;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(66, 23);
            this.label3.TabIndex = 4;
            this.label3.Text = "Patient:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(20, 314);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(197, 16);
            this.label4.TabIndex = 355;
            this.label4.Text = "Notes and Recommendations:";
            // 
            // txtNotes
            // 
            this.txtNotes.Location = new System.Drawing.Point(28, 330);
            this.txtNotes.Multiline = true;
            this.txtNotes.Name = "txtNotes";
            this.txtNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtNotes.Size = new System.Drawing.Size(936, 91);
            this.txtNotes.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(20, 450);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(384, 23);
            this.label5.TabIndex = 357;
            this.label5.Text = "Signature :  ________________________________________";
            // 
            // txtPatientName
            // 
            this.txtPatientName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.txtPatientName.Location = new System.Drawing.Point(84, 20);
            this.txtPatientName.Name = "txtPatientName";
            this.txtPatientName.Size = new System.Drawing.Size(208, 26);
            this.txtPatientName.TabIndex = 8;
            // 
            // dateTimePicker3
            // 
            this.dateTimePicker3.CustomFormat = "M/dd/yyyy";
            this.dateTimePicker3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.dateTimePicker3.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker3.Location = new System.Drawing.Point(813, 20);
            this.dateTimePicker3.Name = "dateTimePicker3";
            this.dateTimePicker3.Size = new System.Drawing.Size(112, 26);
            this.dateTimePicker3.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(747, 25);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 16);
            this.label6.TabIndex = 359;
            this.label6.Text = "Date:";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(484, 450);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(272, 23);
            this.label7.TabIndex = 361;
            this.label7.Text = "License # _______________________________";
            // 
            // txtCompanyInfo
            // 
            this.txtCompanyInfo.Location = new System.Drawing.Point(100, 476);
            this.txtCompanyInfo.Multiline = true;
            this.txtCompanyInfo.Name = "txtCompanyInfo";
            this.txtCompanyInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtCompanyInfo.Size = new System.Drawing.Size(296, 112);
            this.txtCompanyInfo.TabIndex = 6;
            // 
            // btnPrint
            // 
            this.btnPrint.BackColor = System.Drawing.Color.Navy;
            this.btnPrint.ForeColor = System.Drawing.Color.White;
            this.btnPrint.Location = new System.Drawing.Point(788, 427);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(128, 23);
            this.btnPrint.TabIndex = 7;
            this.btnPrint.Text = "Print";
            this.btnPrint.UseVisualStyleBackColor = false;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label2.Location = new System.Drawing.Point(678, 80);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(110, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "Expiration Date:";
            // 
            // gbSPrx
            // 
            this.gbSPrx.Controls.Add(this.label30);
            this.gbSPrx.Controls.Add(this.sp_9);
            this.gbSPrx.Controls.Add(this.sp_7);
            this.gbSPrx.Controls.Add(this.sp_8);
            this.gbSPrx.Controls.Add(this.sp_6);
            this.gbSPrx.Controls.Add(this.sp_5);
            this.gbSPrx.Controls.Add(this.sp_4);
            this.gbSPrx.Controls.Add(this.sp_3);
            this.gbSPrx.Controls.Add(this.sp_2);
            this.gbSPrx.Controls.Add(this.sp_18);
            this.gbSPrx.Controls.Add(this.sp_19);
            this.gbSPrx.Controls.Add(this.sp_12);
            this.gbSPrx.Controls.Add(this.sp_13);
            this.gbSPrx.Controls.Add(this.sp_16);
            this.gbSPrx.Controls.Add(this.sp_15);
            this.gbSPrx.Controls.Add(this.sp_14);
            this.gbSPrx.Controls.Add(this.sp_17);
            this.gbSPrx.Controls.Add(this.sp_11);
            this.gbSPrx.Controls.Add(this.sp_1);
            this.gbSPrx.Controls.Add(this.label213);
            this.gbSPrx.Controls.Add(this.label214);
            this.gbSPrx.Controls.Add(this.label215);
            this.gbSPrx.Controls.Add(this.label216);
            this.gbSPrx.Controls.Add(this.label217);
            this.gbSPrx.Controls.Add(this.label218);
            this.gbSPrx.Controls.Add(this.label219);
            this.gbSPrx.Controls.Add(this.label220);
            this.gbSPrx.Controls.Add(this.label221);
            this.gbSPrx.Controls.Add(this.label222);
            this.gbSPrx.Controls.Add(this.label223);
            this.gbSPrx.Controls.Add(this.tcSP);
            this.gbSPrx.Controls.Add(this.sp_20);
            this.gbSPrx.Controls.Add(this.label23);
            this.gbSPrx.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.gbSPrx.Location = new System.Drawing.Point(12, 106);
            this.gbSPrx.Name = "gbSPrx";
            this.gbSPrx.Size = new System.Drawing.Size(952, 205);
            this.gbSPrx.TabIndex = 12;
            this.gbSPrx.TabStop = false;
            // 
            // label30
            // 
            this.label30.Location = new System.Drawing.Point(832, 40);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(88, 16);
            this.label30.TabIndex = 386;
            this.label30.Text = "Mono PD";
            // 
            // sp_9
            // 
            this.sp_9.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.sp_9.Location = new System.Drawing.Point(832, 56);
            this.sp_9.Name = "sp_9";
            this.sp_9.ReadOnly = true;
            this.sp_9.Size = new System.Drawing.Size(88, 26);
            this.sp_9.TabIndex = 375;
            // 
            // sp_7
            // 
            this.sp_7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.sp_7.Location = new System.Drawing.Point(640, 56);
            this.sp_7.Name = "sp_7";
            this.sp_7.ReadOnly = true;
            this.sp_7.Size = new System.Drawing.Size(88, 26);
            this.sp_7.TabIndex = 371;
            // 
            // sp_8
            // 
            this.sp_8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.sp_8.Location = new System.Drawing.Point(736, 56);
            this.sp_8.Name = "sp_8";
            this.sp_8.ReadOnly = true;
            this.sp_8.Size = new System.Drawing.Size(88, 26);
            this.sp_8.TabIndex = 373;
            // 
            // sp_6
            // 
            this.sp_6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.sp_6.Location = new System.Drawing.Point(544, 56);
            this.sp_6.Name = "sp_6";
            this.sp_6.ReadOnly = true;
            this.sp_6.Size = new System.Drawing.Size(88, 26);
            this.sp_6.TabIndex = 370;
            // 
            // sp_5
            // 
            this.sp_5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.sp_5.Location = new System.Drawing.Point(448, 56);
            this.sp_5.Name = "sp_5";
            this.sp_5.ReadOnly = true;
            this.sp_5.Size = new System.Drawing.Size(88, 26);
            this.sp_5.TabIndex = 367;
            // 
            // sp_4
            // 
            this.sp_4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.sp_4.Location = new System.Drawing.Point(352, 56);
            this.sp_4.Name = "sp_4";
            this.sp_4.ReadOnly = true;
            this.sp_4.Size = new System.Drawing.Size(88, 26);
            this.sp_4.TabIndex = 366;
            // 
            // sp_3
            // 
            this.sp_3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.sp_3.Location = new System.Drawing.Point(256, 56);
            this.sp_3.Name = "sp_3";
            this.sp_3.ReadOnly = true;
            this.sp_3.Size = new System.Drawing.Size(88, 26);
            this.sp_3.TabIndex = 364;
            // 
            // sp_2
            // 
            this.sp_2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.sp_2.Location = new System.Drawing.Point(160, 56);
            this.sp_2.Name = "sp_2";
            this.sp_2.ReadOnly = true;
            this.sp_2.Size = new System.Drawing.Size(88, 26);
            this.sp_2.TabIndex = 361;
            // 
            // sp_18
            // 
            this.sp_18.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.sp_18.Location = new System.Drawing.Point(736, 96);
            this.sp_18.Name = "sp_18";
            this.sp_18.ReadOnly = true;
            this.sp_18.Size = new System.Drawing.Size(88, 26);
            this.sp_18.TabIndex = 384;
            // 
            // sp_19
            // 
            this.sp_19.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.sp_19.Location = new System.Drawing.Point(832, 96);
            this.sp_19.Name = "sp_19";
            this.sp_19.ReadOnly = true;
            this.sp_19.Size = new System.Drawing.Size(88, 26);
            this.sp_19.TabIndex = 385;
            // 
            // sp_12
            // 
            this.sp_12.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.sp_12.Location = new System.Drawing.Point(160, 96);
            this.sp_12.Name = "sp_12";
            this.sp_12.ReadOnly = true;
            this.sp_12.Size = new System.Drawing.Size(88, 26);
            this.sp_12.TabIndex = 378;
            // 
            // sp_13
            // 
            this.sp_13.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.sp_13.Location = new System.Drawing.Point(256, 96);
            this.sp_13.Name = "sp_13";
            this.sp_13.ReadOnly = true;
            this.sp_13.Size = new System.Drawing.Size(88, 26);
            this.sp_13.TabIndex = 379;
            // 
            // sp_16
            // 
            this.sp_16.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.sp_16.Location = new System.Drawing.Point(544, 96);
            this.sp_16.Name = "sp_16";
            this.sp_16.ReadOnly = true;
            this.sp_16.Size = new System.Drawing.Size(88, 26);
            this.sp_16.TabIndex = 382;
            // 
            // sp_15
            // 
            this.sp_15.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.sp_15.Location = new System.Drawing.Point(448, 96);
            this.sp_15.Name = "sp_15";
            this.sp_15.ReadOnly = true;
            this.sp_15.Size = new System.Drawing.Size(88, 26);
            this.sp_15.TabIndex = 381;
            // 
            // sp_14
            // 
            this.sp_14.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.sp_14.Location = new System.Drawing.Point(352, 96);
            this.sp_14.Name = "sp_14";
            this.sp_14.ReadOnly = true;
            this.sp_14.Size = new System.Drawing.Size(88, 26);
            this.sp_14.TabIndex = 380;
            // 
            // sp_17
            // 
            this.sp_17.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.sp_17.Location = new System.Drawing.Point(640, 96);
            this.sp_17.Name = "sp_17";
            this.sp_17.ReadOnly = true;
            this.sp_17.Size = new System.Drawing.Size(88, 26);
            this.sp_17.TabIndex = 383;
            // 
            // sp_11
            // 
            this.sp_11.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.sp_11.Location = new System.Drawing.Point(64, 96);
            this.sp_11.Name = "sp_11";
            this.sp_11.ReadOnly = true;
            this.sp_11.Size = new System.Drawing.Size(88, 26);
            this.sp_11.TabIndex = 377;
            // 
            // sp_1
            // 
            this.sp_1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.sp_1.Location = new System.Drawing.Point(64, 56);
            this.sp_1.Name = "sp_1";
            this.sp_1.ReadOnly = true;
            this.sp_1.Size = new System.Drawing.Size(88, 26);
            this.sp_1.TabIndex = 360;
            // 
            // label213
            // 
            this.label213.Location = new System.Drawing.Point(640, 40);
            this.label213.Name = "label213";
            this.label213.Size = new System.Drawing.Size(65, 16);
            this.label213.TabIndex = 376;
            this.label213.Text = "Seg Ht";
            // 
            // label214
            // 
            this.label214.Location = new System.Drawing.Point(544, 40);
            this.label214.Name = "label214";
            this.label214.Size = new System.Drawing.Size(48, 16);
            this.label214.TabIndex = 369;
            this.label214.Text = "Add";
            // 
            // label215
            // 
            this.label215.Location = new System.Drawing.Point(448, 40);
            this.label215.Name = "label215";
            this.label215.Size = new System.Drawing.Size(80, 16);
            this.label215.TabIndex = 368;
            this.label215.Text = "Hori Prism";
            // 
            // label216
            // 
            this.label216.Location = new System.Drawing.Point(352, 40);
            this.label216.Name = "label216";
            this.label216.Size = new System.Drawing.Size(73, 16);
            this.label216.TabIndex = 365;
            this.label216.Text = "Vert Prism";
            // 
            // label217
            // 
            this.label217.Location = new System.Drawing.Point(256, 40);
            this.label217.Name = "label217";
            this.label217.Size = new System.Drawing.Size(41, 16);
            this.label217.TabIndex = 363;
            this.label217.Text = "Axis";
            // 
            // label218
            // 
            this.label218.Location = new System.Drawing.Point(160, 40);
            this.label218.Name = "label218";
            this.label218.Size = new System.Drawing.Size(64, 16);
            this.label218.TabIndex = 362;
            this.label218.Text = "Cylinder";
            // 
            // label219
            // 
            this.label219.Location = new System.Drawing.Point(64, 40);
            this.label219.Name = "label219";
            this.label219.Size = new System.Drawing.Size(72, 16);
            this.label219.TabIndex = 359;
            this.label219.Text = "Sphere";
            // 
            // label220
            // 
            this.label220.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label220.Location = new System.Drawing.Point(16, 96);
            this.label220.Name = "label220";
            this.label220.Size = new System.Drawing.Size(40, 24);
            this.label220.TabIndex = 358;
            this.label220.Text = "OS";
            // 
            // label221
            // 
            this.label221.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label221.Location = new System.Drawing.Point(16, 56);
            this.label221.Name = "label221";
            this.label221.Size = new System.Drawing.Size(40, 24);
            this.label221.TabIndex = 357;
            this.label221.Text = "OD";
            // 
            // label222
            // 
            this.label222.Location = new System.Drawing.Point(736, 80);
            this.label222.Name = "label222";
            this.label222.Size = new System.Drawing.Size(88, 16);
            this.label222.TabIndex = 374;
            this.label222.Text = "Near PD";
            // 
            // label223
            // 
            this.label223.Location = new System.Drawing.Point(736, 40);
            this.label223.Name = "label223";
            this.label223.Size = new System.Drawing.Size(55, 16);
            this.label223.TabIndex = 372;
            this.label223.Text = "Dist PD";
            // 
            // tcSP
            // 
            this.tcSP.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tcSP.Controls.Add(this.tabPage10);
            this.tcSP.Controls.Add(this.tabPage11);
            this.tcSP.Controls.Add(this.tabPage12);
            this.tcSP.Controls.Add(this.tabPage13);
            this.tcSP.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tcSP.Location = new System.Drawing.Point(16, 10);
            this.tcSP.Name = "tcSP";
            this.tcSP.SelectedIndex = 0;
            this.tcSP.Size = new System.Drawing.Size(464, 24);
            this.tcSP.TabIndex = 113;
            this.tcSP.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tcSP_DrawItem);
            this.tcSP.SelectedIndexChanged += new System.EventHandler(this.tcSP_SelectedIndexChanged);
            // 
            // tabPage10
            // 
            this.tabPage10.Location = new System.Drawing.Point(4, 28);
            this.tabPage10.Name = "tabPage10";
            this.tabPage10.Size = new System.Drawing.Size(456, 0);
            this.tabPage10.TabIndex = 0;
            this.tabPage10.Text = "Spectacle Rx 1";
            // 
            // tabPage11
            // 
            this.tabPage11.Location = new System.Drawing.Point(4, 25);
            this.tabPage11.Name = "tabPage11";
            this.tabPage11.Size = new System.Drawing.Size(456, 0);
            this.tabPage11.TabIndex = 1;
            this.tabPage11.Text = "Spectacle Rx 2";
            this.tabPage11.Visible = false;
            // 
            // tabPage12
            // 
            this.tabPage12.Location = new System.Drawing.Point(4, 25);
            this.tabPage12.Name = "tabPage12";
            this.tabPage12.Size = new System.Drawing.Size(456, 0);
            this.tabPage12.TabIndex = 2;
            this.tabPage12.Text = "Spectacle Rx 3";
            this.tabPage12.Visible = false;
            // 
            // tabPage13
            // 
            this.tabPage13.Location = new System.Drawing.Point(4, 25);
            this.tabPage13.Name = "tabPage13";
            this.tabPage13.Size = new System.Drawing.Size(456, 0);
            this.tabPage13.TabIndex = 3;
            this.tabPage13.Text = "PL Sun/CL";
            this.tabPage13.Visible = false;
            // 
            // sp_20
            // 
            this.sp_20.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.sp_20.Location = new System.Drawing.Point(54, 127);
            this.sp_20.Multiline = true;
            this.sp_20.Name = "sp_20";
            this.sp_20.ReadOnly = true;
            this.sp_20.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.sp_20.Size = new System.Drawing.Size(880, 74);
            this.sp_20.TabIndex = 2;
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(8, 127);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(48, 16);
            this.label23.TabIndex = 387;
            this.label23.Text = "Notes:";
            // 
            // txtLicNum
            // 
            this.txtLicNum.Location = new System.Drawing.Point(556, 442);
            this.txtLicNum.Name = "txtLicNum";
            this.txtLicNum.Size = new System.Drawing.Size(192, 22);
            this.txtLicNum.TabIndex = 5;
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, 0);
            this.label8.Location = new System.Drawing.Point(8, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(64, 16);
            this.label8.TabIndex = 362;
            this.label8.Text = "Material:";
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, 0);
            this.label9.Location = new System.Drawing.Point(152, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(64, 16);
            this.label9.TabIndex = 376;
            this.label9.Text = "Options:";
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, 0);
            this.label10.Location = new System.Drawing.Point(312, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(64, 16);
            this.label10.TabIndex = 382;
            this.label10.Text = "Rx Type:";
            // 
            // label11
            // 
            this.label11.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, 0);
            this.label11.Location = new System.Drawing.Point(464, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(80, 16);
            this.label11.TabIndex = 389;
            this.label11.Text = "Lens Type:";
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.label15);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Location = new System.Drawing.Point(402, 507);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(638, 208);
            this.panel1.TabIndex = 391;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, 0);
            this.label15.Location = new System.Drawing.Point(590, 2);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(63, 16);
            this.label15.TabIndex = 390;
            this.label15.Text = "General:";
            // 
            // chkSignature
            // 
            this.chkSignature.AutoSize = true;
            this.chkSignature.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.chkSignature.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.chkSignature.Location = new System.Drawing.Point(583, 470);
            this.chkSignature.Name = "chkSignature";
            this.chkSignature.Size = new System.Drawing.Size(195, 18);
            this.chkSignature.TabIndex = 392;
            this.chkSignature.Text = "Use Signature from Employee Page";
            this.chkSignature.UseVisualStyleBackColor = true;
            this.chkSignature.CheckedChanged += new System.EventHandler(this.chkSignature_CheckedChanged);
            // 
            // picSignature
            // 
            this.picSignature.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picSignature.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picSignature.Location = new System.Drawing.Point(99, 434);
            this.picSignature.Name = "picSignature";
            this.picSignature.Size = new System.Drawing.Size(310, 40);
            this.picSignature.TabIndex = 393;
            this.picSignature.TabStop = false;
            this.picSignature.Visible = false;
            // 
            // label14
            // 
            this.label14.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label14.Location = new System.Drawing.Point(374, 2);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(280, 23);
            this.label14.TabIndex = 397;
            this.label14.Text = "Spectacle Prescription Release";
            // 
            // printLabelBtn
            // 
            this.printLabelBtn.BackColor = System.Drawing.Color.Navy;
            this.printLabelBtn.ForeColor = System.Drawing.Color.White;
            this.printLabelBtn.Location = new System.Drawing.Point(788, 454);
            this.printLabelBtn.Name = "printLabelBtn";
            this.printLabelBtn.Size = new System.Drawing.Size(128, 23);
            this.printLabelBtn.TabIndex = 398;
            this.printLabelBtn.Text = "Print Label";
            this.printLabelBtn.UseVisualStyleBackColor = false;
            this.printLabelBtn.Click += new System.EventHandler(this.printLabelBtn_Click);
            // 
            // nnpTextBox
            // 
            this.nnpTextBox.Location = new System.Drawing.Point(23, 719);
            this.nnpTextBox.Multiline = true;
            this.nnpTextBox.Name = "nnpTextBox";
            this.nnpTextBox.Size = new System.Drawing.Size(936, 88);
            this.nnpTextBox.TabIndex = 399;
            // 
            // nnpLabel
            // 
            this.nnpLabel.Location = new System.Drawing.Point(20, 698);
            this.nnpLabel.Name = "nnpLabel";
            this.nnpLabel.Size = new System.Drawing.Size(289, 20);
            this.nnpLabel.TabIndex = 400;
            this.nnpLabel.Text = "Notes and Recommendations (Not Printed):";
            // 
            // mtbContact
            // 
            this.mtbContact.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.mtbContact.Location = new System.Drawing.Point(84, 78);
            this.mtbContact.Mask = "(999) 000-0000";
            this.mtbContact.Name = "mtbContact";
            this.mtbContact.Size = new System.Drawing.Size(125, 26);
            this.mtbContact.TabIndex = 402;
            // 
            // printLabelFontBtn
            // 
            this.printLabelFontBtn.BackColor = System.Drawing.Color.Navy;
            this.printLabelFontBtn.ForeColor = System.Drawing.Color.White;
            this.printLabelFontBtn.Location = new System.Drawing.Point(922, 454);
            this.printLabelFontBtn.Name = "printLabelFontBtn";
            this.printLabelFontBtn.Size = new System.Drawing.Size(116, 23);
            this.printLabelFontBtn.TabIndex = 427;
            this.printLabelFontBtn.Text = "Font";
            this.printLabelFontBtn.UseVisualStyleBackColor = false;
            this.printLabelFontBtn.Click += new System.EventHandler(this.printLabelFontBtn_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(667, 53);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(121, 16);
            this.label1.TabIndex = 428;
            this.label1.Text = "Prescription Date:";
            // 
            // txtDOB
            // 
            this.txtDOB.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.txtDOB.Location = new System.Drawing.Point(84, 49);
            this.txtDOB.Name = "txtDOB";
            this.txtDOB.ReadOnly = true;
            this.txtDOB.Size = new System.Drawing.Size(125, 26);
            this.txtDOB.TabIndex = 10;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.label12.ForeColor = System.Drawing.Color.Navy;
            this.label12.Location = new System.Drawing.Point(14, 54);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(40, 16);
            this.label12.TabIndex = 429;
            this.label12.Text = "DOB:";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(305, 27);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(66, 23);
            this.label13.TabIndex = 430;
            this.label13.Text = "Address:";
            // 
            // txtAddress1
            // 
            this.txtAddress1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.txtAddress1.Location = new System.Drawing.Point(377, 26);
            this.txtAddress1.Name = "txtAddress1";
            this.txtAddress1.Size = new System.Drawing.Size(280, 26);
            this.txtAddress1.TabIndex = 431;
            // 
            // txtAddress2
            // 
            this.txtAddress2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.txtAddress2.Location = new System.Drawing.Point(377, 50);
            this.txtAddress2.Name = "txtAddress2";
            this.txtAddress2.Size = new System.Drawing.Size(280, 26);
            this.txtAddress2.TabIndex = 432;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Navy;
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(788, 481);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(128, 23);
            this.button1.TabIndex = 433;
            this.button1.Text = "Print Card Size";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnPrintAll
            // 
            this.btnPrintAll.BackColor = System.Drawing.Color.Navy;
            this.btnPrintAll.ForeColor = System.Drawing.Color.White;
            this.btnPrintAll.Location = new System.Drawing.Point(922, 427);
            this.btnPrintAll.Name = "btnPrintAll";
            this.btnPrintAll.Size = new System.Drawing.Size(116, 23);
            this.btnPrintAll.TabIndex = 434;
            this.btnPrintAll.Text = "Print All";
            this.btnPrintAll.UseVisualStyleBackColor = false;
            this.btnPrintAll.Click += new System.EventHandler(this.button2_Click);
            // 
            // chkPhone
            // 
            this.chkPhone.AutoSize = true;
            this.chkPhone.Checked = true;
            this.chkPhone.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPhone.Location = new System.Drawing.Point(234, 84);
            this.chkPhone.Name = "chkPhone";
            this.chkPhone.Size = new System.Drawing.Size(175, 20);
            this.chkPhone.TabIndex = 403;
            this.chkPhone.Text = "Include Phone On Print";
            this.chkPhone.UseVisualStyleBackColor = true;
            this.chkPhone.CheckedChanged += new System.EventHandler(this.chkPhone_CheckedChanged);
            // 
            // normetoLabel1
            // 
            this.normetoLabel1.AutoSize = true;
            this.normetoLabel1.Location = new System.Drawing.Point(12, 81);
            this.normetoLabel1.Name = "normetoLabel1";
            this.normetoLabel1.Size = new System.Drawing.Size(53, 16);
            this.normetoLabel1.TabIndex = 401;
            this.normetoLabel1.Text = "Phone:";
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.Navy;
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(922, 481);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(116, 23);
            this.button2.TabIndex = 435;
            this.button2.Text = "Upload Portal";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click_1);
            // 
            // printPersPage
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(7, 15);
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1075, 610);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.btnPrintAll);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.txtAddress2);
            this.Controls.Add(this.txtAddress1);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.txtDOB);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.printLabelFontBtn);
            this.Controls.Add(this.chkPhone);
            this.Controls.Add(this.mtbContact);
            this.Controls.Add(this.normetoLabel1);
            this.Controls.Add(this.nnpTextBox);
            this.Controls.Add(this.nnpLabel);
            this.Controls.Add(this.printLabelBtn);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.txtCompanyInfo);
            this.Controls.Add(this.chkSignature);
            this.Controls.Add(this.txtLicNum);
            this.Controls.Add(this.txtPatientName);
            this.Controls.Add(this.txtNotes);
            this.Controls.Add(this.gbSPrx);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.dateTimePicker3);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.dtpExpDate);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dtpPresDate);
            this.Controls.Add(this.lblContact);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.picSignature);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ForeColor = System.Drawing.Color.Navy;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "printPersPage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Print Prescription";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.printPersPage_FormClosed);
            this.gbSPrx.ResumeLayout(false);
            this.gbSPrx.PerformLayout();
            this.tcSP.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSignature)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
