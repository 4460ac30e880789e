/*
 * Shows one patient's spectacle prescription in a form and prints it in one of several ways: the
 * form itself through CNIPrinter, text drawn at configured positions by printNJ, a label or card
 * through patPage.printRxLabel, or a PDF that is then uploaded online. The constructor loads
 * patient details and the prescription XML for each tab. It also builds checkbox and radio option
 * groups from admin.readSPDefaults and applies the flags in those defaults for expiry and for
 * hidden fields. Tab changes, option clicks and the close handler share totalNotes, an XML string
 * of notes for each tab keyed "n", "n1", "n2" and so on. They also share last_index, the tab whose
 * notes txtNotes currently holds. Notes are written back through admin.updateSPNotes at most once,
 * guarded by closed.
 */
namespace Insight3
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Text;
    using System.Windows.Forms;
    using normeto.libs;
    using Crystal;
    using normeto.opti.utilities;
    using Callaren;
    using VelteRix;
    using System.Collections.Generic;

    public class printPersPage : Form
    {
        private IContainer components = null;
        /// <summary>
        /// Set by printPersPage_FormClosed on its first run, so a later call, such as Print All
        /// followed by the form closing, does not save the notes a second time.
        /// </summary>
        private bool closed;
        private int _acctid;
        private NORMETOAdmin admin;
        private int _empid;
        private Patient _p;
        /// <summary>
        /// Audit wrapper filled by admin.getPatient; it is used for the display, print and label
        /// audit entries.
        /// </summary>
        private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapP;
        /// <summary>
        /// Prescription XML holding "SP0" to "SP3" for each tab and "tabName0" to "tabName3" for
        /// the captions.
        /// </summary>
        private string _spXML;
        private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapMcrx;
        private DateTime? _dt;
        private string _doctor;
        /// <summary>
        /// Rows from admin.readSPDefaults. Rows 1 to 4 and 13 are option groups, row 5 sets expiry,
        /// rows 6, 7 and 12 hide fields, and rows 8 to 11 set printNJ positions. A leading "*"
        /// marks the selected entry.
        /// </summary>
        private string[][] defs;
        private Button btnPrint;
        private CheckBox chkSignature;
        private DateTimePicker dtpPresDate;
        private DateTimePicker dtpExpDate;
        private DateTimePicker dateTimePicker3;
        private GroupBox gbSPrx;
        private Label lblContact;
        private Label label10;
        private Label label11;
        private Label label14;
        private Label label2;
        private Label label213;
        private Label label214;
        private Label label215;
        private Label label216;
        private Label label217;
        private Label label218;
        private Label label219;
        private Label label220;
        private Label label221;
        private Label label222;
        private Label label223;
        private Label label23;
        private Label label3;
        private Label label30;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        private Panel panel1;
        private PictureBox picSignature;
        private TextBox sp_1;
        private TextBox sp_11;
        private TextBox sp_12;
        private TextBox sp_13;
        private TextBox sp_14;
        private TextBox sp_15;
        private TextBox sp_16;
        private TextBox sp_17;
        private TextBox sp_18;
        private TextBox sp_19;
        private TextBox sp_2;
        private TextBox sp_20;
        private TextBox sp_3;
        private TextBox sp_4;
        private TextBox sp_5;
        private TextBox sp_6;
        private TextBox sp_7;
        private TextBox sp_8;
        private TextBox sp_9;
        private TabPage tabPage10;
        private TabPage tabPage11;
        private TabPage tabPage12;
        private TabPage tabPage13;
        private TabControl tcSP;
        private TextBox txtNotes;
        private TextBox txtPatientName;
        private TextBox txtCompanyInfo;
        private TextBox txtLicNum;
        /// <summary>
        /// Vertical offset added to every printNJ coordinate; it starts at 20 and is replaced by
        /// the "NJPrint" ini value when that value is non-zero.
        /// </summary>
        private int top_margin;
        /// <summary>
        /// Tab whose notes are currently in txtNotes; -1 until the first tcSP_SelectedIndexChanged,
        /// so the first call saves nothing.
        /// </summary>
        private int last_index;
        private Button printLabelBtn;
        private TextBox nnpTextBox;
        private Label nnpLabel;
        private NORMETOLabel normetoLabel1;
        private MaskedTextBox mtbContact;
        private NORMETOCheckBox chkPhone;
        private Button printLabelFontBtn;
        private Label label1;
        private TextBox txtDOB;
        private Label label12;
        private Label label13;
        private TextBox txtAddress1;
        private TextBox txtAddress2;
        private Button button1;
        private Button btnPrintAll;
        private Label label15;
        private normeto.libs.Company c;
        /// <summary>
        /// When true, the PD, prism-row and related fields are hidden on screen and left out of the
        /// printNJ output.
        /// </summary>
        bool hide_pd;
        bool print_all;
        /// <summary>
        /// XML of notes for each tab, read from admin.getSPNotes and updated on tab change and on
        /// close.
        /// </summary>
        string totalNotes;
        private Button button2;

        /// <summary>
        /// Default composer
        /// </summary>
        /// <param name="acctid">patient acct id</param>
        /// <param name="admin">administrative calls/actions</param>
        /// <param name="xml">xml containing SP rx details</param>
        /// <param name="dt">date which marks the SP rx</param>
        public printPersPage(NORMETOAdmin admin,  int acctid, string xml, DateTime? dt, int index, string liscnum, string doctor, int empid, normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapMcrx)
            : this(admin, acctid, xml, dt, false, index, liscnum, doctor, empid, alAddWrapMcrx)
        {
        }

        /// <summary>
        /// Main constructor. When printdefault is true it shows the form, prints the selected tab
        /// through btnPrint_Click and closes; otherwise it shows the form with focus on txtNotes.
        /// If getPatient returns null it returns before InitializeComponent, so no controls are
        /// created.
        /// </summary>
        public printPersPage(NORMETOAdmin admin, int acctid, string xml, DateTime? dt, bool printdefault, int index, string liscnum, string doctor, int empid, normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapMcrx)
        {
            closed = false;
            top_margin = 20;
            last_index = -1;
            c = admin.getComp();
            _dt = dt;
            _acctid = acctid;
            _spXML = xml;
            this.alAddWrapMcrx = alAddWrapMcrx;
            this.admin = admin;
            _p = this.admin.getPatient(acctid, out alAddWrapP);
            if (_p == null) return;
            _empid = empid;
            _doctor = doctor;
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
            if (empid <= 0) { chkSignature.Visible = false; }

            // Each caption comes from "tabName" plus the index in the XML. A missing or empty name
            // falls back to "PL Sun/CL" for index 3 and to "Spectacle Rx n" otherwise; for
            // example, index 1 gives "Spectacle Rx 2".
            for (int i = 0; i < tcSP.TabCount; ++i)
            {
                String name = CNIcomponent.getStrFromXML(_spXML, "tabName" + i);
                if (name != null && !name.Equals(""))
                {
                    tcSP.TabPages[i].Text = name;
                }
                else if (i == 3) tcSP.TabPages[i].Text = "PL Sun/CL";
                else tcSP.TabPages[i].Text = "Spectacle Rx " + (i + 1);
            }

            normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapMp = null;
            this.txtPatientName.Text = this.admin.getPatientName(acctid, this.admin.hideNickname, ref alAddWrapMp);
            txtDOB.Text = NORMETOAdmin.displayDate(_p.birthday);
            txtAddress1.Text = _p.getAddressLine1();
            txtAddress2.Text = _p.getAddressLine2();
            
            normeto.libs.AuditLog_RecordAction.convertAndAdd(alAddWrapP, NORMETOAdmin.DataActionType.Display, "Displaying Patient Demographics", new List<normeto.libs.NORMETOAdmin.SubDataType>
                    (new normeto.libs.NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.PatientNoteInfo }));

            // The preferred contact type chooses what mtbContact shows: an email address, or
            // otherwise the value from getPrefInfo.
            String pref = _p.getPrefType();
            if (pref.Equals("Email"))
            {
                normetoLabel1.Text = "Email:";
                chkPhone.Text = "Include Email On Print";
                if (_p.getEmailAddress() != null)
                {
                    // The box is widened to the measured text width plus 5 pixels, and the phone
                    // mask set in InitializeComponent is cleared, so the email address is not
                    // forced into "(999) 000-0000".
                    mtbContact.Width = (int)CreateGraphics().MeasureString(_p.getEmailAddress(), mtbContact.Font).Width + 5;
                    mtbContact.Mask = "";
                    mtbContact.Text = _p.getEmailAddress();
                }
            }
            else if ((!pref.Equals("")) && (pref != null))
            {
                mtbContact.Text = _p.getPrefInfo(false,false);
            }

            // A null doctor falls back to admin.getDoctorPerscription for the company info box.
            String dr = doctor;
            if (dr == null)
            {
                dr = this.admin.getDoctorPerscription();
            }
            this.txtCompanyInfo.Text = dr + "";
            
            if (index != 0)
            {
                tcSP.SelectedIndex = index;
            }
            // A null sender makes the handler load the selected tab's values into gbSPrx and its
            // notes into txtNotes. Because last_index is still -1, nothing is saved first.
            tcSP_SelectedIndexChanged(null, null);
            this.defs = this.admin.readSPDefaults();
            EventHandler writeNotes = new EventHandler(this.writeNotes);
            // Option groups built from the defs rows with these indexes. Each group is laid out
            // under its header label in panel1.
            int[] indexes = new int[] { 1, 2, 3, 4, 13 };
            for (int county = 0; county < indexes.Length; county++)
            {
                for (int i = 0; i < this.defs[indexes[county]].Length; i++)
                {
                    CheckBox box = new CheckBox();
                    string initial = this.defs[indexes[county]][i];
                    // A leading "*" means the checkbox starts checked; the star is stripped before
                    // the text is used.
                    bool flag = initial.StartsWith("*");
                    if (flag)
                    {
                        initial = initial.Substring(1);
                    }
                    // The entry text is split on ':'. The first part is the checkbox text and any
                    // further parts become radio buttons; for example, "Tint:*Gray:Brown" gives a
                    // "Tint" checkbox with two radios, with "Gray" checked.
                    string[] strArray = initial.Split(new char[] { ':' });
                    box.Text = strArray[0];
                    // The x position comes from the group's header label; group 1 keeps label8's
                    // position.
                    int num2 = this.label8.Left;
                    switch (indexes[county])
                    {
                        case 2:
                            num2 = this.label9.Left;
                            break;

                        case 3:
                            num2 = this.label10.Left;
                            break;

                        case 4:
                            num2 = this.label11.Left;
                            break;
                        case 13:
                            num2 = label15.Left;
                            break;
                    }
                    // Rows are 24 pixels apart, starting 16 pixels down; the third entry (i = 2)
                    // sits at y = 16 + 48 = 64.
                    box.Location = new Point(num2, 0x10 + (0x18 * i));
                    box.Checked = flag;
                    // The group index is stored as the Name, so that getControls("1") and the
                    // other lookups in writeNotes collect this group's controls.
                    box.Name = "" + indexes[county];
                    box.CheckedChanged += writeNotes;
                    box.AutoSize = true;
                    this.panel1.Controls.Add(box);
                    box.BringToFront();
                    if (strArray.Length > 1)
                    {
                        // Radios start 5 pixels to the right of the checkbox and advance by each
                        // radio's width plus 5.
                        int x = box.Width + num2 + 5;
                        box.CheckedChanged += new EventHandler(this.showRadio);
                        for (int j = 1; j < strArray.Length; j++)
                        {
                            RadioButton button = new RadioButton();
                            if (j == 1)
                            {
                                // A non-null Tag on the checkbox tells getNotes that this checkbox
                                // has radio options to look up.
                                box.Tag = button;
                            }
                            string text = strArray[j];
                            bool flag2 = text.StartsWith("*");
                            if (flag2)
                            {
                                text = text.Substring(1);
                            }
                            button.Checked = flag2;
                            button.CheckedChanged += writeNotes;
                            button.Text = text;
                            button.Location = new Point(x, 0x10 + (0x18 * i));
                            // Each radio's Tag points back to its owning checkbox; showRadio and
                            // getNotes match on this link.
                            button.Tag = box;
                            button.Name = "" + indexes[county];
                            button.AutoSize = true;
                            // Radios are shown only while their checkbox is checked; showRadio
                            // keeps them in step afterwards.
                            button.Visible = box.Checked;
                            this.panel1.Controls.Add(button);
                            x += button.Width + 5;
                        }
                    }
                }
            }
            // dt must have a value here, since .Value is read directly.
            this.dtpPresDate.Value = dt.Value;
            // Row 5 chooses the expiry offset from the prescription date. With no entries the
            // offset is one year. Otherwise a starred entry 0 gives 6 months, and the first
            // starred entry among 1 to 6 then replaces it with 1 year, 18 months, 2 years, 30
            // months, 3 years or 5 years.
            if (this.defs[5].Length == 0)
            {
                this.dtpExpDate.Value = this.dtpPresDate.Value.AddYears(1);
            }
            else if (this.defs[5] != null)
            {
                
                    // Example: with "*6" at index 0 and "*12" at index 1, the 6-month value is set
                    // first and then overwritten by one year.
                    if ((this.defs[5].Length > 0) && this.defs[5][0].StartsWith("*"))
                    {
                        this.dtpExpDate.Value = this.dtpPresDate.Value.AddMonths(6);
                    }
                    if ((this.defs[5].Length > 1) && this.defs[5][1].StartsWith("*"))
                    {
                        this.dtpExpDate.Value = this.dtpPresDate.Value.AddYears(1);
                    }
                    else if ((this.defs[5].Length > 2) && this.defs[5][2].StartsWith("*"))
                    {
                        this.dtpExpDate.Value = this.dtpPresDate.Value.AddMonths(18);
                    }
                    else if ((this.defs[5].Length > 3) && this.defs[5][3].StartsWith("*"))
                    {
                        this.dtpExpDate.Value = this.dtpPresDate.Value.AddYears(2);
                    }
                    else if ((this.defs[5].Length > 4) && this.defs[5][4].StartsWith("*"))
                    {
                        this.dtpExpDate.Value = this.dtpPresDate.Value.AddMonths(30);
                    }
                    else if ((this.defs[5].Length > 5) && this.defs[5][5].StartsWith("*"))
                    {
                        this.dtpExpDate.Value = this.dtpPresDate.Value.AddYears(3);
                    }
                    else if ((this.defs[5].Length > 6) && this.defs[5][6].StartsWith("*"))
                    {
                        this.dtpExpDate.Value = this.dtpPresDate.Value.AddYears(5);
                    }
                

                
            }
            // Saved notes for this account and date. When present, the selected tab's note and the
            // "nnp" text are loaded, and the whole XML becomes totalNotes.
            string spnotes = admin.getSPNotes(acctid, dt, ref alAddWrapMp);
            if (!String.IsNullOrEmpty(spnotes))
            {
                normeto.libs.AuditLog_RecordAction.convertAndAdd(alAddWrapMp, NORMETOAdmin.DataActionType.Display, "Displaying Spectacle prescription notes");
                // Notes keys are "n" for tab 0 and "n" plus the index for the other tabs; for
                // example, tab 2 reads "n2".
                String currNotes = CNIcomponent.getStrFromXML(spnotes, "n" + (tcSP.SelectedIndex != 0 ? ("" + tcSP.SelectedIndex) : ""));
                if (!String.IsNullOrEmpty(currNotes)) txtNotes.Text = currNotes;
                String nnp = CNIcomponent.getStrFromXML(spnotes, "nnp");
                if (!String.IsNullOrEmpty(nnp)) nnpTextBox.Text = nnp;
                totalNotes = spnotes;
            }
            else
            {
                // With no saved notes, writeNotes builds txtNotes from the option checkboxes that
                // started checked.
                writeNotes(null, null);
            }
            // Row 6 with exactly two entries and a starred second entry hides sp_20 and its label.
            if ((this.defs[6] != null) && (this.defs[6].Length == 2) && (this.defs[6][1] != null) && this.defs[6][1].StartsWith("*"))
            {
                this.sp_20.Visible = false;
                this.label23.Visible = false;
            }

            // Row 7 with exactly two entries and a starred second entry sets hide_pd.
            this.hide_pd = ((this.defs[7] != null) && (this.defs[7].Length == 2)) && this.defs[7][1].StartsWith("*");
            if (CrystalGUI.currentVersion == CrystalGUI.Version.MedTrix2)
            {
                // In the other GUI version tested here the rule is reversed: the fields stay shown
                // only when row 7 has two entries and the second is exactly "*No".
                hide_pd = !((this.defs[7] != null) && (this.defs[7].Length == 2)) || !this.defs[7][1].Equals("*No");
                label4.Text = "Recommended as:";
                txtNotes.Font = new Font(FontFamily.GenericSansSerif, 12);
            }
            if (this.hide_pd)
            {
                label223.Visible = false;
                label30.Visible = false;
                label222.Visible = false;
                sp_8.Visible = false;
                sp_9.Visible = false;
                sp_18.Visible = false;
                sp_19.Visible = false;
                label8.Visible = false;
                label9.Visible = false;
                // Outside that version the seg height fields and label are hidden as well.
                if (CrystalGUI.currentVersion != CrystalGUI.Version.MedTrix2)
                {
                    label213.Visible = false;
                    sp_7.Visible = false;
                    sp_17.Visible = false;
                }
            }
            // The address is hidden when row 12 has more than one entry and the first is exactly
            // "*No", or when c.printNJ is set; otherwise it is shown.
            if (!(defs[12].Length <= 1 || !defs[12][0].Equals("*No")) || c.printNJ) { label13.Visible = false; txtAddress1.Visible = false; txtAddress2.Visible = false; }
            else { label13.Visible = true; txtAddress1.Visible = true; txtAddress2.Visible = true; }
            // With c.printNJ set, the upload button and Print All are hidden, and printing goes
            // through printNJ.
            if (c.printNJ) button2.Visible = false;
            btnPrintAll.Visible = !c.printNJ;
            txtLicNum.Text=liscnum;
            // The signature box starts checked when the employee's useSigOnRx flag is set, which
            // also loads the signature image through chkSignature_CheckedChanged.
            if (empid > 0)
            {
                Employee e=admin.getEmployee(empid);
                if (e != null && e.useSigOnRx) chkSignature.Checked = true;
            }
            if (printdefault)
            {
                Show();
                this.btnPrint_Click(null,null);
                Close();
            }
            else
            {
                this.TopLevel = true;
                Show();
                this.txtNotes.Focus();
            }
        }

        /// <summary>
        /// Prints the form. A sender of "PDF" or "PDF2" sends output to Utilities.pdfPrinter with
        /// no preview, and "Print ALL" lays out every tab that has data before printing. Any other
        /// sender uses the selected printer.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            bool pdf = "PDF".Equals(sender) || "PDF2".Equals(sender);
            print_all = "Print ALL".Equals(sender);
            // Controls used only for editing are hidden before the form is passed to the printer,
            // and are shown again after printing.
            this.panel1.Visible = false;
            this.chkSignature.Visible = false;
            this.chkPhone.Visible = false;
            nnpLabel.Visible = false;
            nnpTextBox.Visible = false;
            // When the contact box is unchecked, its label and value are hidden for the print and
            // are not restored afterwards.
            if (!chkPhone.Checked)
            {
                normetoLabel1.Visible = false;
                mtbContact.Visible = false;
            }
            try
            {
                // Scroll is reset to the top and turned off so the form's layout does not move
                // while it prints.
                AutoScrollPosition = new Point(0, 0);
                AutoScroll = false;
                PrintDocument pd = new PrintDocument();
                // The job name is "SPRX_", the account id, the tab caption with spaces and slashes
                // turned into '_', and the date as MMddyyyy. For example, account 42 on tab "PL
                // Sun/CL" gives "SPRX_42_PL_Sun_CL_" followed by the date. button2_Click_1 builds
                // the same name for the PDF file.
                pd.DocumentName = "SPRX_" + _acctid + "_" + tcSP.SelectedTab.Text.Replace(' ','_').Replace('/','_').Replace('\\','_')+"_"+dtpPresDate.Value.ToString("MMddyyyy");
                PrinterSettings ps=null;
                if (!pdf)
                {
                    // When no printer settings come back, it returns without printing or closing
                    // the form.
                    ps = this.admin.getPrinterSettings(this.admin.getSelectPrint());
                    if (ps == null) { return; }
                }
                else
                {
                    ps = new PrinterSettings();
                    ps.PrinterName = Utilities.pdfPrinter;
                    if(!(
                        admin.registerNovaPDF()
                        )) return;
                }
                pd.PrinterSettings = ps;
                pd.DefaultPageSettings = ps.DefaultPageSettings;
                // With c.printNJ set, the page is drawn as text by printNJ; otherwise CNIPrinter
                // prints this form using the company logo and invoice view.
                if (c.printNJ)
                {
                    pd.PrintPage += new PrintPageEventHandler(this.printNJ);
                }
                else
                {
                    if (print_all)
                    {
                        // Notes are saved before the layout is rewritten. This also sets closed,
                        // so closing the form later does not save again.
                        printPersPage_FormClosed(null, null);
                        // The count is taken before any heading or copy is added, so the clone
                        // loop walks only the group box's original controls.
                        int count= gbSPrx.Controls.Count;
                        this.label4.Visible = false;
                        this.txtNotes.Visible = false;
                        tcSP.SelectedIndex = 0;
                        sp_20.Height += 20;
                        gbSPrx.Height += 20;
                        int move = 0;
                        // Tabs with no "SP" XML are skipped. The first tab with data uses the
                        // existing controls, and each later one adds a 200-pixel block of copied
                        // fields below it.
                        for (int i = 0; i < 4; i++)
                        {
                            string _xml = CNIcomponent.getStrFromXML(_spXML, string.Format("SP{0}", i));
                            if (!String.IsNullOrEmpty(_xml))
                            {
                                String tabName = tcSP.TabPages[i].Text;
                                Label l = new Label();
                                l.AutoSize = true;
                                l.Text = tabName + ":";
                                l.Location = new Point(16, move + 20);
                                gbSPrx.Controls.Add(l);
                                // Form controls below label4 move up 20 pixels for the first tab
                                // with data and down 200 pixels for each later one, to make room
                                // for the added block.
                                for (int w = 0; w < Controls.Count; w++)
                                {
                                    if (Controls[w].Location.Y > label4.Location.Y)
                                        if (move != 0)
                                        {
                                            Controls[w].Location = new Point(Controls[w].Location.X, Controls[w].Location.Y + 200);
                                        }
                                        else
                                            Controls[w].Location = new Point(Controls[w].Location.X, Controls[w].Location.Y - 20);
                                }
                                // label4 moves up 50 pixels the first time and down 200 pixels
                                // after that.
                                label4.Location = new Point(label4.Location.X, label4.Location.Y + (move != 0 ? 200 : -50));
                                if (move != 0)
                                {
                                    for (int j = 0; j < count; j++)
                                    {
                                        clone(gbSPrx.Controls[j], move, _xml);
                                    }
                                    gbSPrx.Height += 200;
                                }
                                move += 200;
                            }
                        }
                    }
                    CNIPrinter t = new CNIPrinter(this, admin.getCompLogo(admin.locid), 0.8f, admin.getInvoiceView(admin.locid));
                    pd.PrintPage += new PrintPageEventHandler(t.print_PrintPage);
                }
                CNIPrinter.FixFPU();
                normeto.libs.AuditLog_RecordAction.convertAndAdd(alAddWrapP, NORMETOAdmin.DataActionType.Print, "Printing Patient Demographics to page", new List<normeto.libs.NORMETOAdmin.SubDataType>
                    (new normeto.libs.NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.PatientNoteInfo }));
                normeto.libs.AuditLog_RecordAction.convertAndAdd(alAddWrapMcrx, NORMETOAdmin.DataActionType.Print, "Printing MedComp RX->Spectacle RX to page");
                try
                {
                    // A preview is shown only for non-PDF output when admin.getPrintPreview is on;
                    // otherwise the document goes straight to the printer.
                    if (!pdf && this.admin.getPrintPreview())
                    {
                        PrintPreviewDialog d = new PrintPreviewDialog();
                        d.Document = pd;
                        d.FormBorderStyle = FormBorderStyle.Fixed3D;
                        d.AutoScale = true;
                        d.Size = new Size(800, 600);
                        d.BringToFront();
                        d.ShowDialog();
                    }
                    else
                    {
                        pd.Print();
                    }
                    admin.addUserLog(33, 1, null, 2, _acctid);
                    // When addCorNoteOnPrintRx is set, each print adds a comment to the account
                    // carrying the current employee's initials.
                    if (this.c.addCorNoteOnPrintRx)
                    {
                        Comment comment = new Comment(0, this._acctid, DateTime.Now, "Printed Spec RX Prescription //" + this.admin.currentEmp.initials);
                        admin.createCom(comment);
                    }
                }
                catch (InvalidPrinterException)
                {
                    // A printer the framework rejects gets a dedicated message; any other failure
                    // reaches the outer catch and shows "Unable to connect to Printer".
                    Utilities.showInvalidPrinterMessageBox();
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Unable to connect to Printer");
            }
            // Controls hidden for printing are restored and the form is closed; closing runs
            // printPersPage_FormClosed, which saves only if it has not already run.
            this.panel1.Visible = true;
            this.chkSignature.Visible = true;
            this.chkPhone.Visible = true;
            nnpLabel.Visible = true;
            nnpTextBox.Visible = true;
            this.Close();
        }
        /// <summary>
        /// Copies one Label or TextBox from the group box, moved down by loc pixels. A TextBox copy
        /// gets its text from tabxml, keyed by the name with "old_" removed and the first three
        /// characters dropped; for example, "old_sp_12" reads key "12". Other control types are not
        /// copied.
        /// </summary>
        private void clone(Control c, int loc, string tabxml)
        {
            Control control = null;
            string str = c.Name.Replace("old_", "");
            if (c is Label)
            {
                control = new Label();
                control.Text = c.Text;
            }
            else if (c is TextBox)
            {
                control = new TextBox();
                ((TextBox)control).Multiline = ((TextBox)c).Multiline;
                ((TextBox)control).Text = CNIcomponent.getStrFromXML(tabxml, c.Name.Replace("old_", "").Substring(3));
            }
            else
                return;
            control.Size = c.Size;
            control.Font = c.Font;
            // The control currently named str is renamed with an "old_" prefix and the copy takes
            // the plain name, so a lookup by name such as gbSPrx.Controls["sp_20"] reaches the
            // newest copy.
            gbSPrx.Controls[str].Name = "old_" + str;
            control.Name = str;
            c.Name = "old_" + c.Name;
            control.Location = new Point(c.Location.X, c.Location.Y + loc);
            c.Parent.Controls.Add(control);
        }
        /// <summary>
        /// When checked, loads the employee's signature image into picSignature and brings it to
        /// the front; when unchecked, clears the image. The picture box's visibility follows the
        /// checkbox.
        /// </summary>
        private void chkSignature_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkSignature.Checked)
            {
                this.AutoScrollPosition = new Point();
                Image image = this.admin.getEmployeeSig(this._empid);
                this.picSignature.Image = image;
                this.picSignature.BringToFront();
            }
            else
            {
                this.picSignature.Image = null;
            }
            this.picSignature.Visible = this.chkSignature.Checked;
        }

        /// <summary>
        /// Enables or disables the contact label and box to match the include-on-print checkbox.
        /// </summary>
        private void chkPhone_CheckedChanged(object sender, EventArgs e)
        {
            normetoLabel1.Enabled = chkPhone.Checked;
            mtbContact.Enabled = chkPhone.Checked;
        }

        /// <summary>
        /// Fills gbSPrx from one tab's XML by passing each numbered value MedComp lists to
        /// MedComp.setSPValue. A note under key "a" replaces txtNotes, although
        /// tcSP_SelectedIndexChanged may overwrite txtNotes again afterwards.
        /// </summary>
        public virtual void displaySpecRX(String xml)
        {
            int[] ints = MedComp.getIntsFromXML(xml);
            for (int i = 0; i < ints.Length; ++i)
            {
                MedComp.setSPValue(ints[i], CNIcomponent.getStrFromXML(xml, "" + ints[i]), this.gbSPrx);
            }

            String notes = CNIcomponent.getStrFromXML(xml, "a");
            if (notes != null)
            {
                this.txtNotes.Text = notes;
            }
        }

        /// <summary>
        /// Saves notes at most once. The current tab's txtNotes is written into totalNotes under
        /// that tab's key, any non-empty nnpTextBox text is appended as "nnp" XML, and the result
        /// goes to admin.updateSPNotes unless it is empty.
        /// </summary>
        private void printPersPage_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (closed) return;
            closed = true;
            StringBuilder sb = new StringBuilder();
            if (totalNotes == null) totalNotes = "";
            totalNotes = CNIcomponent.updateXML(totalNotes, "n" + (tcSP.SelectedIndex != 0 ? ("" + tcSP.SelectedIndex) : ""), txtNotes.Text);
            sb.Append(totalNotes);
            if (!nnpTextBox.Text.Equals("")) sb.Append(CNIcomponent.makexml(nnpTextBox.Text, "nnp"));
            if (!String.IsNullOrEmpty(sb.ToString())) admin.updateSPNotes(_acctid, _dt, sb.ToString());
        }

        /// <summary>
        /// Returns the panel1 controls whose Name equals label, that is, one option group's
        /// checkboxes and radios.
        /// </summary>
        private Control[] getControls(string label)
        {
            List<Control> list = new List<Control>();
            for (int i = 0; i < this.panel1.Controls.Count; i++)
            {
                if (string.Equals(label, this.panel1.Controls[i].Name))
                {
                    list.Add(this.panel1.Controls[i]);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Builds one notes line such as "RX Type: Single Vision, Tint Gray". A checked checkbox
        /// without radios adds its text; one with radios adds its text plus the first checked radio
        /// that has it as Tag. Returns null when label is non-empty and nothing was added.
        /// </summary>
        private string getNotes(string label, Control[] c)
        {
            StringBuilder builder = new StringBuilder();
            if (!string.IsNullOrEmpty(label.Trim()))
                builder.Append(label).Append(": ");
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] is CheckBox)
                {
                    CheckBox box = (CheckBox)c[i];
                    if (box.Checked)
                    {
                        if (box.Tag == null)
                        {
                            builder.Append(box.Text).Append(", ");
                        }
                        else
                        {
                            // If no radio of this checkbox is checked, the checkbox adds nothing
                            // to the line.
                            for (int j = 0; j < c.Length; j++)
                            {
                                if ((c[j] is RadioButton) && box.Equals(c[j].Tag) && ((RadioButton)c[j]).Checked)
                                {
                                    builder.Append(box.Text).Append(" ");
                                    builder.Append(c[j].Text).Append(", ");
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // Trailing ", " is removed when anything followed "label: "; for "Lens Type", the
            // built text must be longer than 9 + 2 characters.
            if ((builder.Length > (label.Length + 2)) && !string.IsNullOrEmpty(label))
            {
                builder.Length -= 2;
            }
            else if (!string.IsNullOrEmpty(label))
            {
                return null;
            }
            return builder.ToString();
        }

        /// <summary>
        /// Draws the prescription as plain text at fixed offsets from top_margin, with the x and y
        /// values overridable by defs rows 8 to 11 through getDefault. For example, with top_margin
        /// 20 and the y default of 175, the birth date is drawn at y 195 and the address and
        /// prescription date at y 215.
        /// </summary>
        public virtual void printNJ(object sender, PrintPageEventArgs e)
        {
            int num = NORMETOAdmin.getIntIniValue("NJPrint");
            if (num != 0)
            {
                this.top_margin = num;
            }
            Graphics graphics = e.Graphics;
            Font font = new Font("Times New Roman", 10f);
            Font font2 = new Font("Times New Roman", 8f);
            Brush brush = Brushes.Black;
            float num2 = 30f;
            float namex = 175f;
            float x = 280f;
            float num5 = 175f;
            num2 = this.getDefault(this.defs[8], num2);
            namex = this.getDefault(this.defs[9], namex);
            x = this.getDefault(this.defs[10], x);
            num5 = this.getDefault(this.defs[11], num5);
            // A separate audit record for this patient is built and added on each page draw.
            AuditLog_RecordAction alAddWrap = new AuditLog_RecordAction(_p.acctid, null, false, null, null, "patients", 0, null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Print);
            alAddWrap.subDataTypeList = new List<normeto.libs.NORMETOAdmin.SubDataType>
                    (new normeto.libs.NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.PatientNoteInfo });
            alAddWrap.description = "Printing Patient Demographics to page";
            AuditLog_RecordAction.add(alAddWrap);
            normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapP = null;
            graphics.DrawString(this._p.getName(true, true, ref alAddWrapP), font, brush, num2, this.top_margin + namex);
            graphics.DrawString(NORMETOAdmin.displayDate(this._p.birthday), font, brush, x, this.top_margin + num5);
            graphics.DrawString(this._p.getAddress1Line(), font2, brush, (float)30f, (float)(this.top_margin + num5 + 20f));
            graphics.DrawString(this.dtpPresDate.Text, font, brush, x, this.top_margin + num5 + 20f);
            graphics.DrawString("Spectacle Prescription", font, brush, (float)20f, (float)(this.top_margin + 260));
            // The OD line starts with the sphere and adds the other values through printRX, so
            // empty fields are left out; V Prism is added only when hide_pd is false.
            StringBuilder builder = new StringBuilder().Append("OD SPH:").Append(this.sp_1.Text).Append(printRX("CYL", this.sp_2.Text)).Append(printRX("Axis", this.sp_3.Text)).Append(printRX("Add", this.sp_6.Text));
           
            if (!this.hide_pd)
                builder.Append(printRX("V Prism", this.sp_4.Text));
            graphics.DrawString(builder.ToString(), font, brush, (float)20f, (float)(this.top_margin + 280));
            string s = "";
            // The second OD line, with H prism, seg height and PDs, stays empty when hide_pd is
            // set.
            if (!this.hide_pd)
                s = new StringBuilder().Append("        ").Append(printRX("H Prism", this.sp_5.Text)).Append(printRX("Seg Ht", this.sp_7.Text)).Append(printRX("Dist PD", this.sp_8.Text)).Append(printRX("Mono PD", this.sp_9.Text)).ToString();
            graphics.DrawString(s, font, brush, (float)20f, (float)(this.top_margin + 300));
            builder = new StringBuilder().Append("OS SPH").Append(this.sp_11.Text).Append(printRX("CYL", this.sp_12.Text)).Append(printRX("Axis", this.sp_13.Text)).Append(printRX("Add", this.sp_16.Text));
            if (!this.hide_pd)
                builder.Append(printRX("V Prism", this.sp_14.Text));
            graphics.DrawString(builder.ToString(), font, brush, (float)20f, (float)(this.top_margin + 320));
            s = "";
            if (!this.hide_pd)
                s = new StringBuilder().Append("        ").Append(printRX("H Prism", this.sp_15.Text)).Append(printRX("Seg Ht", this.sp_17.Text)).Append(printRX("Near PD:", this.sp_18.Text)).Append(printRX("Mono PD:", this.sp_19.Text)).ToString();
            graphics.DrawString(s, font, brush, (float)20f, (float)(this.top_margin + 340));
            StringFormat format = new StringFormat();
            format.FormatFlags = StringFormatFlags.FitBlackBox;
            // sp_20 and txtNotes are joined with a line break and drawn, wrapped, inside a 400 by
            // 200 rectangle.
            graphics.DrawString(printRX("Notes", new StringBuilder().Append(this.sp_20.Text).Append("\r\n").Append(this.txtNotes.Text).ToString().Trim()), font, brush, new RectangleF((float)20f, (float)(this.top_margin + 360), (float)400f, (float)200f), format);
        }

        /// <summary>
        /// Returns the number after the first entry that starts with "*", has more text after it
        /// and parses as a float; for example, ["100", "*150"] gives 150. Returns the fallback when
        /// no entry qualifies.
        /// </summary>
        private float getDefault(string[] p, float namex)
        {
            for (int i = 0; i < p.Length; i++)
            {
                try
                {
                    float num2;
                    if (!String.IsNullOrEmpty(p[i]) && p[i].StartsWith("*") && p[i].Length>1)
                        if (float.TryParse(p[i].Substring(1), out num2)) return num2;
                }
                catch (Exception)
                {
                }
            }
            return namex;
        }

        /// <summary>
        /// Formats one labelled value as " CYL:-1.25", or returns an empty string when val is
        /// empty, so blank fields add nothing to a line.
        /// </summary>
        public static string printRX(string label, string val)
        {
            if (val.Equals(""))
            {
                return "";
            }
            return (" " + label + ":" + val);
        }

        public virtual void saveSPNotes()
        {
        }

        /// <summary>
        /// Shows or hides every panel1 control whose Tag is the clicked checkbox, so a checkbox's
        /// radios are visible only while it is checked.
        /// </summary>
        private void showRadio(object sender, EventArgs f)
        {
            CheckBox box = (CheckBox)sender;
            for (int i = 0; i < this.panel1.Controls.Count; i++)
            {
                if (sender.Equals(this.panel1.Controls[i].Tag))
                {
                    this.panel1.Controls[i].Visible = box.Checked;
                }
            }
        }

        /// <summary>
        /// Owner-draws each tab button, filled yellow when that tab has "SP" XML and in the
        /// control's back color otherwise, with the caption centred.
        /// </summary>
        private void tcSP_DrawItem(object sender, DrawItemEventArgs e)
        {
            int index = e.Index;
            String xml = CNIcomponent.getStrFromXML(_spXML, string.Format("SP{0}", index));
            if (xml != null)
            {
                e.Graphics.FillRectangle(new SolidBrush(Color.Yellow), e.Bounds);
            }
            else
            {
                e.Graphics.FillRectangle(new SolidBrush(this.tcSP.BackColor), e.Bounds);
            }
            string text = this.tcSP.TabPages[index].Text;
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            e.Graphics.DrawString(text, this.tcSP.Font, new SolidBrush(Color.Black), (float)(e.Bounds.X + (e.Bounds.Width / 2)), (float)(e.Bounds.Y + 2), format);
        }

        /// <summary>
        /// Loads one tab's prescription. With sender null or tcSP, it clears gbSPrx, loads the
        /// selected tab and puts that tab's notes in txtNotes. With a string sender such as "2", it
        /// loads that tab and appends its notes to sp_20 instead.
        /// </summary>
        private void tcSP_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Before switching, the notes being edited are stored under the previous tab's key, so
            // they survive the switch.
            if (last_index != -1) totalNotes = CNIcomponent.updateXML(totalNotes, "n" + (last_index != 0 ? ("" + last_index) : ""), txtNotes.Text);
            int index = 0;
            if (sender == null || sender == tcSP)
            {
                index = tcSP.SelectedIndex;
                NORMETOAdmin.clear(this.gbSPrx);
            }
            else
                index = int.Parse((string)sender);

            String xml = CNIcomponent.getStrFromXML(_spXML, string.Format("SP{0}", index));
            this.displaySpecRX(xml);
            last_index = index;
            if (sender == null || sender == tcSP)
                txtNotes.Text = CNIcomponent.getStrFromXML(totalNotes, "n" + (index != 0 ? ("" + index) : ""));
            else
            {

                // If sp_20 already has text, the notes are appended on a new line rather than
                // replacing it.
                if (String.IsNullOrEmpty(gbSPrx.Controls["sp_20"].Text))
                    gbSPrx.Controls["sp_20"].Text = CNIcomponent.getStrFromXML(totalNotes, "n" + (index != 0 ? ("" + index) : ""));
                else
                {
                    Control c = gbSPrx.Controls["sp_20"];
                    c.Text = c.Text + "\r\n" + CNIcomponent.getStrFromXML(totalNotes, "n" + (index != 0 ? ("" + index) : ""));
                }
            }
        }

        /// <summary>
        /// Rebuilds txtNotes from the option groups while keeping the user's own lines. Free text
        /// before the first generated section line is kept; the sections follow in the order
        /// General, Material or Details, Options or Details, RX Type, Lens Type.
        /// </summary>
        private void writeNotes(object sender, EventArgs e)
        {
            // In the other GUI version, groups 1 and 2 both use the "Details" label.
            string str = getNotes(CrystalGUI.currentVersion != CrystalGUI.Version.MedTrix2 ? "Material" : "Details", getControls("1"));
            string str2 = getNotes(CrystalGUI.currentVersion != CrystalGUI.Version.MedTrix2 ? "Options" : "Details", getControls("2"));
            string str3 = getNotes("RX Type", getControls("3"));
            string str4 = getNotes("Lens Type", getControls("4"));
            string str5 = getNotes("General", getControls("13"));
            string[] strArray = this.txtNotes.Lines;
            StringBuilder builder = new StringBuilder();
            // Copying stops at the first line that starts with a generated section label, so old
            // sections are replaced rather than repeated.
            for (int i = 0; i < strArray.Length; i++)
            {
                if (strArray[i].StartsWith("Material") || strArray[i].StartsWith("Options"))
                {
                    break;
                }
                else if ((strArray[i].StartsWith("RX Type") || strArray[i].StartsWith("Lens Type") || strArray[i].StartsWith("Details")) || strArray[i].StartsWith("General"))
                {
                    break;
                }
                builder.Append(strArray[i]).AppendLine();
                
            }
            // getNotes returns null for a group with nothing checked, so that group gets no line.
            if (str5 != null) builder.Append(str5).Append("\r\n");
           if (str != null)
            {
                builder.Append(str).Append("\r\n");
            }
            if (str2 != null)
            {
                builder.Append(str2).Append("\r\n");
            }
           
            if (str3 != null)
            {
                builder.Append(str3).Append("\r\n");
            }
            if (str4 != null)
            {
                builder.Append(str4).Append("\r\n");
            }
            // The final two characters, the line break after the last section, are trimmed.
            if (builder.Length > 2)
            {
                builder.Length -= 2;
            }
            this.txtNotes.Text = builder.ToString();
        }

        private void printLabelBtn_Click(object sender, EventArgs e)
        {
            printLabel();
        }

        /// <summary>
        /// Prints a label with the patient name, exam date, an OD and OS table and the expiry date.
        /// In card size the footer adds the RX date and the doctor when set, and the employee
        /// signature is attached.
        /// </summary>
        private void printLabel(bool cardsize = false)
        {
            string labelTxt = this.txtPatientName.Text + "        Exam: " + this.dtpPresDate.Value.ToString("MM/dd/yyyy");
            DataTable labelTable = new DataTable("Rx Label");
            labelTable.Columns.Add(" ", typeof(string));
            labelTable.Columns.Add("SPH", typeof(string));
            labelTable.Columns.Add("CYL", typeof(string));
            labelTable.Columns.Add("AXIS", typeof(string));
            labelTable.Columns.Add("ADD", typeof(string));
            labelTable.Columns.Add("V PRISM", typeof(string));
            labelTable.Columns.Add("H PRISM", typeof(string));
            // Column order is SPH, CYL, AXIS, ADD, V PRISM, H PRISM, so the text boxes are read in
            // the order 1, 2, 3, 6, 4, 5 for OD and 11, 12, 13, 16, 14, 15 for OS.
            labelTable.Rows.Add(new object[] { "OD", this.sp_1.Text, this.sp_2.Text, this.sp_3.Text, this.sp_6.Text, this.sp_4.Text, this.sp_5.Text });
            labelTable.Rows.Add(new object[] { "OS", this.sp_11.Text, this.sp_12.Text, this.sp_13.Text, this.sp_16.Text, this.sp_14.Text, this.sp_15.Text });
           
            string footerTxt = "Expires: " + this.dtpExpDate.Value.ToString("MM/dd/yyyy");

            Image sig=null;
            if (cardsize)
            {
                footerTxt = "RX Date: " + this.dateTimePicker3.Value.ToString("MM/dd/yyyy") + " " + footerTxt+(String.IsNullOrEmpty(_doctor)?"":"\r\nPrescribed:"+_doctor);
                sig = admin.getEmployeeSig(_empid);
            }
            Font labelFont = null;
            String xml = admin.readPatientFolder();
            if (xml == null) xml = "";

            //Audit Log
            List<normeto.libs.AuditLog_RecordAction.AddWrapper> alAddWrapperList = null;
            // Each audit wrapper is passed through BasicUtilities.clone and given a label-specific
            // description before being added to the list given to printRxLabel.
            AuditLog_RecordAction.AddWrapper alAddWrapP1 = VelteRix.BasicUtilities.clone<AuditLog_RecordAction.AddWrapper>(alAddWrapP);
            AuditLog_RecordAction.AddWrapper.set(alAddWrapP1, "Printing Patient Demographics to label");
            ValneVo.Add<AuditLog_RecordAction.AddWrapper>(ref alAddWrapperList, alAddWrapP1);
            AuditLog_RecordAction.AddWrapper alAddWrapM1 = VelteRix.BasicUtilities.clone<AuditLog_RecordAction.AddWrapper>(alAddWrapMcrx);
            AuditLog_RecordAction.AddWrapper.set(alAddWrapM1, "Printing MedComp RX->Spectacle RX to label");
            ValneVo.Add<AuditLog_RecordAction.AddWrapper>(ref alAddWrapperList, alAddWrapM1);

            // With no patient-folder XML, the default font and portrait layout are used.
            if (xml.Equals(""))
            {
                patPage.printRxLabel(labelTxt, labelTable, footerTxt, normeto.libs.NORMETOAdmin.getIniValue("Lbl_Printer"), admin.getPrintPreview(), null, false, cardsize, sig, alAddWrapperList);
            }
            else
            {
                // The font comes from keys "fn", "fs" and "fb" only when a font name is present;
                // "land" sets landscape.
                string fontName = normeto.libs.CNIcomponent.getStrFromXML(xml, "fn");
                if ((fontName != null) && !fontName.Equals(""))
                {
                    float fontSize = normeto.libs.CNIcomponent.getFloatFromXML(xml, "fs");
                    int fontStyle = normeto.libs.CNIcomponent.getIntFromXML(xml, "fb");
                    labelFont = new Font(fontName, fontSize, ((FontStyle)fontStyle));
                }
                patPage.printRxLabel(labelTxt, labelTable, footerTxt, normeto.libs.NORMETOAdmin.getIniValue("Lbl_Printer"), admin.getPrintPreview(), labelFont, normeto.libs.CNIcomponent.getBoolFromXML(xml, "land"), cardsize, sig,alAddWrapperList);
            }
        }
        
        /// <summary>
        /// Opens the label font settings in printOptions.
        /// </summary>
        private void printLabelFontBtn_Click(object sender, EventArgs e)
        {
            printOptions.setLabelPrintingFont();
        }

        /// <summary>
        /// Prints the card-size variant of the label.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            printLabel(true);
        }

        /// <summary>
        /// Print All button; the "Print ALL" string makes btnPrint_Click print every tab that has
        /// data.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            btnPrint_Click("Print ALL",null);
        }

        /// <summary>
        /// Uploads the selected tab as a PDF. It checks that the PDF printer is installed, prints
        /// to it through btnPrint_Click("PDF"), waits, and then uploads the file from the output
        /// folder with a description built from the date and the tab caption.
        /// </summary>
        private void button2_Click_1(object sender, EventArgs e)
        {
            try
            {
                if (!NORMETOAdmin.isPDFprinterInstalled())
                {
                    MessageBox.Show(this,
                                    "This functionality requires the GarteLix PDF printer be installed.  To install go to File->Print Options->Create GarteLix PDF Printer");
                    return;
                }

                //in case user changed default location
                string root = NORMETOAdmin.rootDir + "\\temp";
                
                // The first line of pdfUpload.ini, when present, replaces the default temp folder;
                // a read failure keeps the default.
                if (System.IO.File.Exists(NORMETOAdmin.rootDir + "\\pdfUpload.ini"))
                {
                    try
                    {
                        string[] ss = System.IO.File.ReadAllLines(NORMETOAdmin.rootDir + "\\pdfUpload.ini");
                        if (ss.Length > 0) root = ss[0];
                    }
                    catch { }
                }
                
                // The file name matches the print job name from btnPrint_Click plus ".pdf", so it
                // points at the file the PDF printer writes.
                string fileName = "SPRX_" + _acctid + "_" + tcSP.SelectedTab.Text.Replace(' ', '_').Replace('/', '_').Replace('\\', '_') + "_" + dtpPresDate.Value.ToString("MMddyyyy") + ".pdf";
                string filePath = root + "\\" + fileName;
                int[] indx = admin.checkForWebFile(_acctid, fileName);
                if (indx != null && indx.Length > 0)
                {
                    // Yes deletes the existing online copies before uploading, No keeps them and
                    // adds another copy, and Cancel stops the upload.
                    DialogResult dr = MessageBox.Show(this, "This rx already exists online.  Would you like to replace it?\r\n YES: Replace version online with newer version\r\n NO: Leave Old RX and Add newer version\r\n CANCEL: Stop Upload", "Replace File Online?", MessageBoxButtons.YesNoCancel);
                    if (DialogResult.Cancel == dr) return;
                    if (DialogResult.Yes == dr)
                    {

                        //delete old file(s)
                        for (int i = 0; i < indx.Length; i++) admin.deleteWebFile(indx[i]);
                    }
                }

                MainPage.ignorepdffile = true;
                btnPrint_Click("PDF", null);
                // The upload starts 5000 ms after the print call returns.
                System.Threading.Thread.Sleep(5000);
                int testIndex = -1;
                if (admin.uploadWebFiles(null, _acctid, filePath, NORMETOAdmin.displayDate(dtpPresDate.Value) + " Glasses RX " + tcSP.SelectedTab.Text, DateTime.Now, _empid, admin.locid, ref testIndex))
                {
                    CustomMessageBox.ShowBox("RX uploaded", "RX uploaded");
                }
            }
            catch (Exception ex)
            {
                // Any failure in the steps above shows the exception message in an error box.
                CustomMessageBox.ShowBox("Error during upload", "Error: currently adding printers, please try again later.\r\n " + ex.Message);
            }

        }

        /// <summary>
        /// Disposes the designer component container when disposing, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. It wires Print to btnPrint_Click, Print All to button2_Click and
        /// Upload Portal to button2_Click_1, sets tcSP to owner-drawn buttons with DrawItem and
        /// SelectedIndexChanged, and hooks FormClosed to save notes. The sp_ fields are read-only
        /// and are filled only from XML.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(printPersPage));
            this.lblContact = new Label();
            this.dtpPresDate = new DateTimePicker();
            this.dtpExpDate = new DateTimePicker();
            this.label3 = new Label();
            this.label4 = new Label();
            this.txtNotes = new TextBox();
            this.label5 = new Label();
            this.txtPatientName = new TextBox();
            this.dateTimePicker3 = new DateTimePicker();
            this.label6 = new Label();
            this.label7 = new Label();
            this.txtCompanyInfo = new TextBox();
            this.btnPrint = new Button();
            this.label2 = new Label();
            this.gbSPrx = new GroupBox();
            this.label30 = new Label();
            this.sp_9 = new TextBox();
            this.sp_7 = new TextBox();
            this.sp_8 = new TextBox();
            this.sp_6 = new TextBox();
            this.sp_5 = new TextBox();
            this.sp_4 = new TextBox();
            this.sp_3 = new TextBox();
            this.sp_2 = new TextBox();
            this.sp_18 = new TextBox();
            this.sp_19 = new TextBox();
            this.sp_12 = new TextBox();
            this.sp_13 = new TextBox();
            this.sp_16 = new TextBox();
            this.sp_15 = new TextBox();
            this.sp_14 = new TextBox();
            this.sp_17 = new TextBox();
            this.sp_11 = new TextBox();
            this.sp_1 = new TextBox();
            this.label213 = new Label();
            this.label214 = new Label();
            this.label215 = new Label();
            this.label216 = new Label();
            this.label217 = new Label();
            this.label218 = new Label();
            this.label219 = new Label();
            this.label220 = new Label();
            this.label221 = new Label();
            this.label222 = new Label();
            this.label223 = new Label();
            this.tcSP = new TabControl();
            this.tabPage10 = new TabPage();
            this.tabPage11 = new TabPage();
            this.tabPage12 = new TabPage();
            this.tabPage13 = new TabPage();
            this.sp_20 = new TextBox();
            this.label23 = new Label();
            this.txtLicNum = new TextBox();
            this.label8 = new Label();
            this.label9 = new Label();
            this.label10 = new Label();
            this.label11 = new Label();
            this.panel1 = new Panel();
            this.label15 = new Label();
            this.chkSignature = new CheckBox();
            this.picSignature = new PictureBox();
            this.label14 = new Label();
            this.printLabelBtn = new Button();
            this.nnpTextBox = new TextBox();
            this.nnpLabel = new Label();
            this.mtbContact = new MaskedTextBox();
            this.printLabelFontBtn = new Button();
            this.label1 = new Label();
            this.txtDOB = new TextBox();
            this.label12 = new Label();
            this.label13 = new Label();
            this.txtAddress1 = new TextBox();
            this.txtAddress2 = new TextBox();
            this.button1 = new Button();
            this.btnPrintAll = new Button();
            this.chkPhone = new NORMETOCheckBox();
            this.normetoLabel1 = new NORMETOLabel();
            this.button2 = new Button();
            this.gbSPrx.SuspendLayout();
            this.tcSP.SuspendLayout();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.picSignature)).BeginInit();
            this.SuspendLayout();
            // 
            // lblContact
            // 
            this.lblContact.AutoSize = true;
            this.lblContact.Location = new Point(12, 75);
            this.lblContact.Name = "lblContact";
            this.lblContact.Size = new Size(0, 16);
            this.lblContact.TabIndex = 0;
            // 
            // dtpPresDate
            // 
            this.dtpPresDate.CalendarFont = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.dtpPresDate.CustomFormat = "M/dd/yyyy";
            this.dtpPresDate.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.dtpPresDate.Format = DateTimePickerFormat.Custom;
            this.dtpPresDate.Location = new Point(813, 48);
            this.dtpPresDate.Name = "dtpPresDate";
            this.dtpPresDate.Size = new Size(122, 26);
            this.dtpPresDate.TabIndex = 10;
            // 
            // dtpExpDate
            // 
            this.dtpExpDate.CalendarFont = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.dtpExpDate.CustomFormat = "M/dd/yyyy";
            this.dtpExpDate.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.dtpExpDate.Format = DateTimePickerFormat.Custom;
            this.dtpExpDate.Location = new Point(813, 76);
            this.dtpExpDate.Name = "dtpExpDate";
            this.dtpExpDate.Size = new Size(122, 26);
            this.dtpExpDate.TabIndex = 11;
            // 
            // label3
            // 
            this.label3.Location = new Point(12, 24);
            this.label3.Name = "label3";
            this.label3.Size = new Size(66, 23);
            this.label3.TabIndex = 4;
            this.label3.Text = "Patient:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(20, 314);
            this.label4.Name = "label4";
            this.label4.Size = new Size(197, 16);
            this.label4.TabIndex = 355;
            this.label4.Text = "Notes and Recommendations:";
            // 
            // txtNotes
            // 
            this.txtNotes.Location = new Point(28, 330);
            this.txtNotes.Multiline = true;
            this.txtNotes.Name = "txtNotes";
            this.txtNotes.ScrollBars = ScrollBars.Vertical;
            this.txtNotes.Size = new Size(936, 91);
            this.txtNotes.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.Location = new Point(20, 450);
            this.label5.Name = "label5";
            this.label5.Size = new Size(384, 23);
            this.label5.TabIndex = 357;
            this.label5.Text = "Signature :  ________________________________________";
            // 
            // txtPatientName
            // 
            this.txtPatientName.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtPatientName.Location = new Point(84, 20);
            this.txtPatientName.Name = "txtPatientName";
            this.txtPatientName.Size = new Size(208, 26);
            this.txtPatientName.TabIndex = 8;
            // 
            // dateTimePicker3
            // 
            this.dateTimePicker3.CustomFormat = "M/dd/yyyy";
            this.dateTimePicker3.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.dateTimePicker3.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker3.Location = new Point(813, 20);
            this.dateTimePicker3.Name = "dateTimePicker3";
            this.dateTimePicker3.Size = new Size(112, 26);
            this.dateTimePicker3.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(747, 25);
            this.label6.Name = "label6";
            this.label6.Size = new Size(41, 16);
            this.label6.TabIndex = 359;
            this.label6.Text = "Date:";
            // 
            // label7
            // 
            this.label7.Location = new Point(484, 450);
            this.label7.Name = "label7";
            this.label7.Size = new Size(272, 23);
            this.label7.TabIndex = 361;
            this.label7.Text = "License # _______________________________";
            // 
            // txtCompanyInfo
            // 
            this.txtCompanyInfo.Location = new Point(100, 476);
            this.txtCompanyInfo.Multiline = true;
            this.txtCompanyInfo.Name = "txtCompanyInfo";
            this.txtCompanyInfo.ScrollBars = ScrollBars.Vertical;
            this.txtCompanyInfo.Size = new Size(296, 112);
            this.txtCompanyInfo.TabIndex = 6;
            // 
            // btnPrint
            // 
            this.btnPrint.BackColor = Color.Navy;
            this.btnPrint.ForeColor = Color.White;
            this.btnPrint.Location = new Point(788, 427);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new Size(128, 23);
            this.btnPrint.TabIndex = 7;
            this.btnPrint.Text = "Print";
            this.btnPrint.UseVisualStyleBackColor = false;
            this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(678, 80);
            this.label2.Name = "label2";
            this.label2.Size = new Size(110, 16);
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
            this.gbSPrx.ForeColor = Color.FromArgb(0, 0, 192);
            this.gbSPrx.Location = new Point(12, 106);
            this.gbSPrx.Name = "gbSPrx";
            this.gbSPrx.Size = new Size(952, 205);
            this.gbSPrx.TabIndex = 12;
            this.gbSPrx.TabStop = false;
            // 
            // label30
            // 
            this.label30.Location = new Point(832, 40);
            this.label30.Name = "label30";
            this.label30.Size = new Size(88, 16);
            this.label30.TabIndex = 386;
            this.label30.Text = "Mono PD";
            // 
            // sp_9
            // 
            this.sp_9.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.sp_9.Location = new Point(832, 56);
            this.sp_9.Name = "sp_9";
            this.sp_9.ReadOnly = true;
            this.sp_9.Size = new Size(88, 26);
            this.sp_9.TabIndex = 375;
            // 
            // sp_7
            // 
            this.sp_7.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.sp_7.Location = new Point(640, 56);
            this.sp_7.Name = "sp_7";
            this.sp_7.ReadOnly = true;
            this.sp_7.Size = new Size(88, 26);
            this.sp_7.TabIndex = 371;
            // 
            // sp_8
            // 
            this.sp_8.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.sp_8.Location = new Point(736, 56);
            this.sp_8.Name = "sp_8";
            this.sp_8.ReadOnly = true;
            this.sp_8.Size = new Size(88, 26);
            this.sp_8.TabIndex = 373;
            // 
            // sp_6
            // 
            this.sp_6.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.sp_6.Location = new Point(544, 56);
            this.sp_6.Name = "sp_6";
            this.sp_6.ReadOnly = true;
            this.sp_6.Size = new Size(88, 26);
            this.sp_6.TabIndex = 370;
            // 
            // sp_5
            // 
            this.sp_5.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.sp_5.Location = new Point(448, 56);
            this.sp_5.Name = "sp_5";
            this.sp_5.ReadOnly = true;
            this.sp_5.Size = new Size(88, 26);
            this.sp_5.TabIndex = 367;
            // 
            // sp_4
            // 
            this.sp_4.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.sp_4.Location = new Point(352, 56);
            this.sp_4.Name = "sp_4";
            this.sp_4.ReadOnly = true;
            this.sp_4.Size = new Size(88, 26);
            this.sp_4.TabIndex = 366;
            // 
            // sp_3
            // 
            this.sp_3.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.sp_3.Location = new Point(256, 56);
            this.sp_3.Name = "sp_3";
            this.sp_3.ReadOnly = true;
            this.sp_3.Size = new Size(88, 26);
            this.sp_3.TabIndex = 364;
            // 
            // sp_2
            // 
            this.sp_2.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.sp_2.Location = new Point(160, 56);
            this.sp_2.Name = "sp_2";
            this.sp_2.ReadOnly = true;
            this.sp_2.Size = new Size(88, 26);
            this.sp_2.TabIndex = 361;
            // 
            // sp_18
            // 
            this.sp_18.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.sp_18.Location = new Point(736, 96);
            this.sp_18.Name = "sp_18";
            this.sp_18.ReadOnly = true;
            this.sp_18.Size = new Size(88, 26);
            this.sp_18.TabIndex = 384;
            // 
            // sp_19
            // 
            this.sp_19.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.sp_19.Location = new Point(832, 96);
            this.sp_19.Name = "sp_19";
            this.sp_19.ReadOnly = true;
            this.sp_19.Size = new Size(88, 26);
            this.sp_19.TabIndex = 385;
            // 
            // sp_12
            // 
            this.sp_12.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.sp_12.Location = new Point(160, 96);
            this.sp_12.Name = "sp_12";
            this.sp_12.ReadOnly = true;
            this.sp_12.Size = new Size(88, 26);
            this.sp_12.TabIndex = 378;
            // 
            // sp_13
            // 
            this.sp_13.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.sp_13.Location = new Point(256, 96);
            this.sp_13.Name = "sp_13";
            this.sp_13.ReadOnly = true;
            this.sp_13.Size = new Size(88, 26);
            this.sp_13.TabIndex = 379;
            // 
            // sp_16
            // 
            this.sp_16.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.sp_16.Location = new Point(544, 96);
            this.sp_16.Name = "sp_16";
            this.sp_16.ReadOnly = true;
            this.sp_16.Size = new Size(88, 26);
            this.sp_16.TabIndex = 382;
            // 
            // sp_15
            // 
            this.sp_15.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.sp_15.Location = new Point(448, 96);
            this.sp_15.Name = "sp_15";
            this.sp_15.ReadOnly = true;
            this.sp_15.Size = new Size(88, 26);
            this.sp_15.TabIndex = 381;
            // 
            // sp_14
            // 
            this.sp_14.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.sp_14.Location = new Point(352, 96);
            this.sp_14.Name = "sp_14";
            this.sp_14.ReadOnly = true;
            this.sp_14.Size = new Size(88, 26);
            this.sp_14.TabIndex = 380;
            // 
            // sp_17
            // 
            this.sp_17.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.sp_17.Location = new Point(640, 96);
            this.sp_17.Name = "sp_17";
            this.sp_17.ReadOnly = true;
            this.sp_17.Size = new Size(88, 26);
            this.sp_17.TabIndex = 383;
            // 
            // sp_11
            // 
            this.sp_11.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.sp_11.Location = new Point(64, 96);
            this.sp_11.Name = "sp_11";
            this.sp_11.ReadOnly = true;
            this.sp_11.Size = new Size(88, 26);
            this.sp_11.TabIndex = 377;
            // 
            // sp_1
            // 
            this.sp_1.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.sp_1.Location = new Point(64, 56);
            this.sp_1.Name = "sp_1";
            this.sp_1.ReadOnly = true;
            this.sp_1.Size = new Size(88, 26);
            this.sp_1.TabIndex = 360;
            // 
            // label213
            // 
            this.label213.Location = new Point(640, 40);
            this.label213.Name = "label213";
            this.label213.Size = new Size(65, 16);
            this.label213.TabIndex = 376;
            this.label213.Text = "Seg Ht";
            // 
            // label214
            // 
            this.label214.Location = new Point(544, 40);
            this.label214.Name = "label214";
            this.label214.Size = new Size(48, 16);
            this.label214.TabIndex = 369;
            this.label214.Text = "Add";
            // 
            // label215
            // 
            this.label215.Location = new Point(448, 40);
            this.label215.Name = "label215";
            this.label215.Size = new Size(80, 16);
            this.label215.TabIndex = 368;
            this.label215.Text = "Hori Prism";
            // 
            // label216
            // 
            this.label216.Location = new Point(352, 40);
            this.label216.Name = "label216";
            this.label216.Size = new Size(73, 16);
            this.label216.TabIndex = 365;
            this.label216.Text = "Vert Prism";
            // 
            // label217
            // 
            this.label217.Location = new Point(256, 40);
            this.label217.Name = "label217";
            this.label217.Size = new Size(41, 16);
            this.label217.TabIndex = 363;
            this.label217.Text = "Axis";
            // 
            // label218
            // 
            this.label218.Location = new Point(160, 40);
            this.label218.Name = "label218";
            this.label218.Size = new Size(64, 16);
            this.label218.TabIndex = 362;
            this.label218.Text = "Cylinder";
            // 
            // label219
            // 
            this.label219.Location = new Point(64, 40);
            this.label219.Name = "label219";
            this.label219.Size = new Size(72, 16);
            this.label219.TabIndex = 359;
            this.label219.Text = "Sphere";
            // 
            // label220
            // 
            this.label220.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label220.Location = new Point(16, 96);
            this.label220.Name = "label220";
            this.label220.Size = new Size(40, 24);
            this.label220.TabIndex = 358;
            this.label220.Text = "OS";
            // 
            // label221
            // 
            this.label221.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label221.Location = new Point(16, 56);
            this.label221.Name = "label221";
            this.label221.Size = new Size(40, 24);
            this.label221.TabIndex = 357;
            this.label221.Text = "OD";
            // 
            // label222
            // 
            this.label222.Location = new Point(736, 80);
            this.label222.Name = "label222";
            this.label222.Size = new Size(88, 16);
            this.label222.TabIndex = 374;
            this.label222.Text = "Near PD";
            // 
            // label223
            // 
            this.label223.Location = new Point(736, 40);
            this.label223.Name = "label223";
            this.label223.Size = new Size(55, 16);
            this.label223.TabIndex = 372;
            this.label223.Text = "Dist PD";
            // 
            // tcSP
            // 
            this.tcSP.Appearance = TabAppearance.Buttons;
            this.tcSP.Controls.Add(this.tabPage10);
            this.tcSP.Controls.Add(this.tabPage11);
            this.tcSP.Controls.Add(this.tabPage12);
            this.tcSP.Controls.Add(this.tabPage13);
            this.tcSP.DrawMode = TabDrawMode.OwnerDrawFixed;
            this.tcSP.Location = new Point(16, 10);
            this.tcSP.Name = "tcSP";
            this.tcSP.SelectedIndex = 0;
            this.tcSP.Size = new Size(464, 24);
            this.tcSP.TabIndex = 113;
            this.tcSP.DrawItem += new DrawItemEventHandler(this.tcSP_DrawItem);
            this.tcSP.SelectedIndexChanged += new EventHandler(this.tcSP_SelectedIndexChanged);
            // 
            // tabPage10
            // 
            this.tabPage10.Location = new Point(4, 28);
            this.tabPage10.Name = "tabPage10";
            this.tabPage10.Size = new Size(456, 0);
            this.tabPage10.TabIndex = 0;
            this.tabPage10.Text = "Spectacle Rx 1";
            // 
            // tabPage11
            // 
            this.tabPage11.Location = new Point(4, 25);
            this.tabPage11.Name = "tabPage11";
            this.tabPage11.Size = new Size(456, 0);
            this.tabPage11.TabIndex = 1;
            this.tabPage11.Text = "Spectacle Rx 2";
            this.tabPage11.Visible = false;
            // 
            // tabPage12
            // 
            this.tabPage12.Location = new Point(4, 25);
            this.tabPage12.Name = "tabPage12";
            this.tabPage12.Size = new Size(456, 0);
            this.tabPage12.TabIndex = 2;
            this.tabPage12.Text = "Spectacle Rx 3";
            this.tabPage12.Visible = false;
            // 
            // tabPage13
            // 
            this.tabPage13.Location = new Point(4, 25);
            this.tabPage13.Name = "tabPage13";
            this.tabPage13.Size = new Size(456, 0);
            this.tabPage13.TabIndex = 3;
            this.tabPage13.Text = "PL Sun/CL";
            this.tabPage13.Visible = false;
            // 
            // sp_20
            // 
            this.sp_20.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.sp_20.Location = new Point(54, 127);
            this.sp_20.Multiline = true;
            this.sp_20.Name = "sp_20";
            this.sp_20.ReadOnly = true;
            this.sp_20.ScrollBars = ScrollBars.Vertical;
            this.sp_20.Size = new Size(880, 74);
            this.sp_20.TabIndex = 2;
            // 
            // label23
            // 
            this.label23.Location = new Point(8, 127);
            this.label23.Name = "label23";
            this.label23.Size = new Size(48, 16);
            this.label23.TabIndex = 387;
            this.label23.Text = "Notes:";
            // 
            // txtLicNum
            // 
            this.txtLicNum.Location = new Point(556, 442);
            this.txtLicNum.Name = "txtLicNum";
            this.txtLicNum.Size = new Size(192, 22);
            this.txtLicNum.TabIndex = 5;
            // 
            // label8
            // 
            this.label8.Font = new Font("Arial", 9.75F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new Point(8, 0);
            this.label8.Name = "label8";
            this.label8.Size = new Size(64, 16);
            this.label8.TabIndex = 362;
            this.label8.Text = "Material:";
            // 
            // label9
            // 
            this.label9.Font = new Font("Arial", 9.75F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new Point(152, 0);
            this.label9.Name = "label9";
            this.label9.Size = new Size(64, 16);
            this.label9.TabIndex = 376;
            this.label9.Text = "Options:";
            // 
            // label10
            // 
            this.label10.Font = new Font("Arial", 9.75F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new Point(312, 0);
            this.label10.Name = "label10";
            this.label10.Size = new Size(64, 16);
            this.label10.TabIndex = 382;
            this.label10.Text = "Rx Type:";
            // 
            // label11
            // 
            this.label11.Font = new Font("Arial", 9.75F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new Point(464, 0);
            this.label11.Name = "label11";
            this.label11.Size = new Size(80, 16);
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
            this.panel1.Location = new Point(402, 507);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(638, 208);
            this.panel1.TabIndex = 391;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new Font("Arial", 9.75F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new Point(590, 2);
            this.label15.Name = "label15";
            this.label15.Size = new Size(63, 16);
            this.label15.TabIndex = 390;
            this.label15.Text = "General:";
            // 
            // chkSignature
            // 
            this.chkSignature.AutoSize = true;
            this.chkSignature.BackgroundImageLayout = ImageLayout.Stretch;
            this.chkSignature.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.chkSignature.Location = new Point(583, 470);
            this.chkSignature.Name = "chkSignature";
            this.chkSignature.Size = new Size(195, 18);
            this.chkSignature.TabIndex = 392;
            this.chkSignature.Text = "Use Signature from Employee Page";
            this.chkSignature.UseVisualStyleBackColor = true;
            this.chkSignature.CheckedChanged += new EventHandler(this.chkSignature_CheckedChanged);
            // 
            // picSignature
            // 
            this.picSignature.BackgroundImageLayout = ImageLayout.Stretch;
            this.picSignature.BorderStyle = BorderStyle.FixedSingle;
            this.picSignature.Location = new Point(99, 434);
            this.picSignature.Name = "picSignature";
            this.picSignature.Size = new Size(310, 40);
            this.picSignature.TabIndex = 393;
            this.picSignature.TabStop = false;
            this.picSignature.Visible = false;
            // 
            // label14
            // 
            this.label14.Font = new Font("Arial", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new Point(374, 2);
            this.label14.Name = "label14";
            this.label14.Size = new Size(280, 23);
            this.label14.TabIndex = 397;
            this.label14.Text = "Spectacle Prescription Release";
            // 
            // printLabelBtn
            // 
            this.printLabelBtn.BackColor = Color.Navy;
            this.printLabelBtn.ForeColor = Color.White;
            this.printLabelBtn.Location = new Point(788, 454);
            this.printLabelBtn.Name = "printLabelBtn";
            this.printLabelBtn.Size = new Size(128, 23);
            this.printLabelBtn.TabIndex = 398;
            this.printLabelBtn.Text = "Print Label";
            this.printLabelBtn.UseVisualStyleBackColor = false;
            this.printLabelBtn.Click += new EventHandler(this.printLabelBtn_Click);
            // 
            // nnpTextBox
            // 
            this.nnpTextBox.Location = new Point(23, 719);
            this.nnpTextBox.Multiline = true;
            this.nnpTextBox.Name = "nnpTextBox";
            this.nnpTextBox.Size = new Size(936, 88);
            this.nnpTextBox.TabIndex = 399;
            // 
            // nnpLabel
            // 
            this.nnpLabel.Location = new Point(20, 698);
            this.nnpLabel.Name = "nnpLabel";
            this.nnpLabel.Size = new Size(289, 20);
            this.nnpLabel.TabIndex = 400;
            this.nnpLabel.Text = "Notes and Recommendations (Not Printed):";
            // 
            // mtbContact
            // 
            this.mtbContact.Font = new Font("Arial", 12F, FontStyle.Bold);
            this.mtbContact.Location = new Point(84, 78);
            this.mtbContact.Mask = "(999) 000-0000";
            this.mtbContact.Name = "mtbContact";
            this.mtbContact.Size = new Size(125, 26);
            this.mtbContact.TabIndex = 402;
            // 
            // printLabelFontBtn
            // 
            this.printLabelFontBtn.BackColor = Color.Navy;
            this.printLabelFontBtn.ForeColor = Color.White;
            this.printLabelFontBtn.Location = new Point(922, 454);
            this.printLabelFontBtn.Name = "printLabelFontBtn";
            this.printLabelFontBtn.Size = new Size(116, 23);
            this.printLabelFontBtn.TabIndex = 427;
            this.printLabelFontBtn.Text = "Font";
            this.printLabelFontBtn.UseVisualStyleBackColor = false;
            this.printLabelFontBtn.Click += new EventHandler(this.printLabelFontBtn_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(667, 53);
            this.label1.Name = "label1";
            this.label1.Size = new Size(121, 16);
            this.label1.TabIndex = 428;
            this.label1.Text = "Prescription Date:";
            // 
            // txtDOB
            // 
            this.txtDOB.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtDOB.Location = new Point(84, 49);
            this.txtDOB.Name = "txtDOB";
            this.txtDOB.ReadOnly = true;
            this.txtDOB.Size = new Size(125, 26);
            this.txtDOB.TabIndex = 10;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new Font("Arial", 9.75F, FontStyle.Bold);
            this.label12.ForeColor = Color.Navy;
            this.label12.Location = new Point(14, 54);
            this.label12.Name = "label12";
            this.label12.Size = new Size(40, 16);
            this.label12.TabIndex = 429;
            this.label12.Text = "DOB:";
            // 
            // label13
            // 
            this.label13.Location = new Point(305, 27);
            this.label13.Name = "label13";
            this.label13.Size = new Size(66, 23);
            this.label13.TabIndex = 430;
            this.label13.Text = "Address:";
            // 
            // txtAddress1
            // 
            this.txtAddress1.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtAddress1.Location = new Point(377, 26);
            this.txtAddress1.Name = "txtAddress1";
            this.txtAddress1.Size = new Size(280, 26);
            this.txtAddress1.TabIndex = 431;
            // 
            // txtAddress2
            // 
            this.txtAddress2.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtAddress2.Location = new Point(377, 50);
            this.txtAddress2.Name = "txtAddress2";
            this.txtAddress2.Size = new Size(280, 26);
            this.txtAddress2.TabIndex = 432;
            // 
            // button1
            // 
            this.button1.BackColor = Color.Navy;
            this.button1.ForeColor = Color.White;
            this.button1.Location = new Point(788, 481);
            this.button1.Name = "button1";
            this.button1.Size = new Size(128, 23);
            this.button1.TabIndex = 433;
            this.button1.Text = "Print Card Size";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // btnPrintAll
            // 
            this.btnPrintAll.BackColor = Color.Navy;
            this.btnPrintAll.ForeColor = Color.White;
            this.btnPrintAll.Location = new Point(922, 427);
            this.btnPrintAll.Name = "btnPrintAll";
            this.btnPrintAll.Size = new Size(116, 23);
            this.btnPrintAll.TabIndex = 434;
            this.btnPrintAll.Text = "Print All";
            this.btnPrintAll.UseVisualStyleBackColor = false;
            this.btnPrintAll.Click += new EventHandler(this.button2_Click);
            // 
            // chkPhone
            // 
            this.chkPhone.AutoSize = true;
            this.chkPhone.Checked = true;
            this.chkPhone.CheckState = CheckState.Checked;
            this.chkPhone.Location = new Point(234, 84);
            this.chkPhone.Name = "chkPhone";
            this.chkPhone.Size = new Size(175, 20);
            this.chkPhone.TabIndex = 403;
            this.chkPhone.Text = "Include Phone On Print";
            this.chkPhone.UseVisualStyleBackColor = true;
            this.chkPhone.CheckedChanged += new EventHandler(this.chkPhone_CheckedChanged);
            // 
            // normetoLabel1
            // 
            this.normetoLabel1.AutoSize = true;
            this.normetoLabel1.Location = new Point(12, 81);
            this.normetoLabel1.Name = "normetoLabel1";
            this.normetoLabel1.Size = new Size(53, 16);
            this.normetoLabel1.TabIndex = 401;
            this.normetoLabel1.Text = "Phone:";
            // 
            // button2
            // 
            this.button2.BackColor = Color.Navy;
            this.button2.ForeColor = Color.White;
            this.button2.Location = new Point(922, 481);
            this.button2.Name = "button2";
            this.button2.Size = new Size(116, 23);
            this.button2.TabIndex = 435;
            this.button2.Text = "Upload Portal";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new EventHandler(this.button2_Click_1);
            // 
            // printPersPage
            // 
            this.AutoScaleBaseSize = new Size(7, 15);
            this.AutoScroll = true;
            this.ClientSize = new Size(1058, 610);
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
            this.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = Color.Navy;
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "printPersPage";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Print Prescription";
            this.FormClosed += new FormClosedEventHandler(this.printPersPage_FormClosed);
            this.gbSPrx.ResumeLayout(false);
            this.gbSPrx.PerformLayout();
            this.tcSP.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)(this.picSignature)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
