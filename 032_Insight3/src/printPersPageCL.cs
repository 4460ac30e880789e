/*
 * Builds a printable contact lens prescription release page around a control handed in by the
 * caller. The constructor moves that control into this form below its own fields, fills patient
 * details, dates, quantities and footer text from stored defaults, and FormClosed puts the control
 * back on its old parent at its old location and tab index. Each tab's choices live in one XML
 * string, clnotes, under the key CL plus the tab index: saveNotes stores them on a tab switch or
 * close, and displayNotes reloads them. btnPrint_Click prints and closes the form, and
 * button1_Click reuses it to make a PDF for upload.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using System.Text;
using normeto.libs;
using Crystal;
using static normeto.libs.ClassHelpers;
using normeto.opti.utilities;
using VelteRix;
using Callaren;
using File = System.IO.File;
using Utilities = normeto.opti.utilities.Utilities;

namespace Insight3
{
     public class printPersPageCL : Form
     {
          /// <summary>
          /// _acctid is the patient account used for loading, audit logs, notes and file names.
          /// _empid picks the employee signature, and a value below 1 hides the signature checkbox.
          /// </summary>
          private int _acctid, _empid;
          private NORMETOAdmin _admin;
          private bool _printNJ;
          /// <summary>
          /// Control borrowed from the caller: it is moved into this form in the constructor and
          /// given back in FormClosed.
          /// </summary>
          private Control _c = null;
          /// <summary>
          /// Controls whose values are stored per tab. Each control's position in this list is its
          /// XML key, so reordering the list would load stored values into the wrong controls.
          /// </summary>
          private List<Control> savable;
          /// <summary>
          /// Date passed in, used as part of the key when CL notes are read and written. The
          /// constructor reads dt.Value, so it must have a value.
          /// </summary>
          private DateTime? _dt = null;
          /// <summary>
          /// When true, the constructor prints at once and closes the form, and FormClosed skips
          /// saving notes.
          /// </summary>
          private bool _printdefault = false;
          /// <summary>
          /// First TabControl found directly inside _c, or null when there is none.
          /// </summary>
          private TabControl _tc = null;
          /// <summary>
          /// Order panel found in _c under the name clOrderPanel1. It is hidden while this form is
          /// open and shown again on close.
          /// </summary>
          private Callaren.CLOrderPanel cp = null;
          /// <summary>
          /// Tab whose values the savable controls currently hold, used as the CL key. It starts at
          /// 1 and is replaced by the selected tab when _tc exists. A value of -1 (no selection)
          /// skips saving on the next tab change.
          /// </summary>
          private int _currentIndex = 1;
          /// <summary>
          /// Footer choices taken from readCLPresDefaults()[5], offered by the F9 picker.
          /// </summary>
          private string[] notesDefaults { get; set; }
          private string clnotes = "";
          /// <summary>
          /// Positional print settings, read on the first printNJ call and then cached.
          /// </summary>
          private string[][] spDefs = null;
          /// <summary>
          /// Prescription XML that printNJ passes to MedComp.getCLRX for the OD and OS lines.
          /// </summary>
          private string _mcxml { get; set; }
          private AuditLog_RecordAction.AddWrapper alAddWrapMcXml = null;
          /// <summary>
          /// _oldTabIndex, _oldLocation and _oldParent record where _c sat before the move, so
          /// FormClosed can restore it.
          /// </summary>
          private int _oldTabIndex;
          private Point _oldLocation;
          private Control _oldParent;
          private Patient _pat = null;
          /// <summary>
          /// Audit wrapper returned by getPatient. It is used to log views and prints of
          /// demographics, and a clone of it is relabelled for label printing.
          /// </summary>
          private AuditLog_RecordAction.AddWrapper alAddWrapPat = null;

          private IContainer components = null;
          private Button btnPrint;
          private CheckBox checkBox1;
          private CheckBox checkBox2;
          private CheckBox chkSignature;
          private CheckBox checkBox3;
          private CheckBox checkBox4;
          private CheckBox checkBox5;
          private ComboBox comboBox1;
          private ComboBox comboBox2;
          private ComboBox comboBox3;
          private ComboBox comboBox4;
          private DateTimePicker persDateTimePicker;
          private DateTimePicker expDateTimePicker;
          private DateTimePicker dateTimePicker3;
          private GroupBox groupBox1;
          private GroupBox groupBox2;
          private Label label1;
          private Label label10;
          private Label label11;
          private Label label12;
          private Label label13;
          private Label label14;
          private Label label15;
          private Label label17;
          private Label label2;
          private Label label3;
          private Label lblContact;
          private Label label5;
          private Label label6;
          private Label label7;
          private Label label9;
          private TextBox txtLicNum;
          private MaskedTextBox mtbContact;
          private PictureBox picSignature;
          private TextBox txtPatientName;
          private TextBox txtCompanyInfo;
          private TextBox txtDOB;
          private TextBox textBox5;
          private Button printLabelBtn;
          private Button printLabelFontBtn;
          private Label label4;
          private Label label8;
          private TextBox txtAddress1;
          private TextBox txtAddress2;
          private Button button1;
          private TextBox clFooter;
          private Button button2;

          /// <summary>
          /// Forwards with printdefault false, so the form stays open for editing.
          /// </summary>
          public printPersPageCL(NORMETOAdmin admin, int acctid, Control c, DateTime? dt, string liscnum, string doctor, int empid, string mcxml, AuditLog_RecordAction.AddWrapper alAddWrapMcXml) : this(admin, acctid, c, dt, false, liscnum, doctor, empid, mcxml, alAddWrapMcXml)
          {
          }

          /// <summary>
          /// With upload set, the Rx of lens tab `tab` goes straight to the patient portal (as the
          /// Upload Portal button does) and the page closes.
          /// </summary>
          public printPersPageCL(NORMETOAdmin admin, int acctid, Control c, DateTime? dt, string liscnum, string doctor, int empid, string mcxml, AuditLog_RecordAction.AddWrapper alAddWrapMcXml, int tab, bool upload) : this(admin, acctid, c, dt, false, liscnum, doctor, empid, mcxml, alAddWrapMcXml)
          {
               // The chained constructor has already filled and shown the form. Without upload it
               // simply stays open.
               if (!upload) return;
               // An out-of-range tab leaves the current selection as it is. Changing the selection
               // raises _tc_SelectedIndexChanged, which saves the outgoing tab's values and loads
               // the chosen tab's values before the PDF is made.
               if (_tc != null && tab >= 0 && tab < _tc.TabCount) _tc.SelectedIndex = tab;
               // button1_Click prints through btnPrint_Click, which closes the form itself. This
               // Close covers the paths where button1_Click returns early, such as no PDF printer
               // or Cancel on the replace prompt.
               button1_Click(null, null);
               Close();
          }

          /// <summary>
          /// Main constructor. It needs dt to have a value and readCLPresDefaults to return at
          /// least six arrays; it shows the form itself, and with printdefault it prints and closes
          /// before returning.
          /// </summary>
          public printPersPageCL(NORMETOAdmin admin, int acctid, Control c, DateTime? dt, bool printdefault, string liscnum, string doctor, int empid, string mcxml, AuditLog_RecordAction.AddWrapper alAddWrapMcXml)
          {
               _mcxml = mcxml;
               this.alAddWrapMcXml = alAddWrapMcXml;
               _empid = empid;
               // The parent, location and tab index are captured before Controls.Add re-parents c
               // further down, because FormClosed needs them to return c.
               _oldParent = c.Parent;
               _oldLocation = c.Location;
               _oldTabIndex = c.TabIndex;
               _c = c;
               // Only direct children are searched, and the first TabControl found is used.
               for (int i = 0; i < c.Controls.Count; i++)
               {
                    if (c.Controls[i] is TabControl)
                    {
                         _tc = (TabControl) c.Controls[i];
                         break;
                    }
               }
               if (_tc != null)
               {
                    // The handler is attached to the borrowed control's tabs, so FormClosed
                    // detaches it again.
                    _tc.SelectedIndexChanged += _tc_SelectedIndexChanged;
               }
               _acctid = acctid;
               _admin = admin;
               _dt = dt;
               _printdefault = printdefault;
               InitializeComponent();
               CrystalGUI.updateGUIcolors(this);
               // The company printNJ flag selects fixed-coordinate printing and also hides the
               // portal upload button and the address fields.
               _printNJ = _admin.getComp().printNJ;
               if (_printNJ)
                    button1.Visible = false;
               // Without an employee there is no signature image to fetch.
               if (empid < 1)
               {
                    chkSignature.Visible = false;
               }
               AuditLog_RecordAction.AddWrapper alAddWrap = null;
               // getPatient hands back the audit wrapper through an out parameter, and the view is
               // logged right away with it.
               _pat = _admin.getPatient(acctid, out alAddWrapPat);
               AuditLog_RecordAction.convertAndAdd(alAddWrapPat, NORMETOAdmin.DataActionType.View, "Displaying Patient Demographics", new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] {NORMETOAdmin.SubDataType.Demographics}));
               String pre = _pat.getPrefType();
               // An Email preference relabels the field, clears the phone mask and widens the box
               // to the measured text width plus 5 pixels. Any other non-empty preference keeps
               // the phone mask and shows getPrefInfo.
               if (pre.Equals("Email"))
               {
                    lblContact.Text = "Email:";
                    if (_pat.getEmailAddress() != null)
                    {
                         mtbContact.Width = (int) CreateGraphics().MeasureString(_pat.getEmailAddress(), mtbContact.Font).Width + 5;
                         mtbContact.Mask = "";
                         mtbContact.Text = _pat.getEmailAddress();
                    }
               }
               else if (!pre.Equals("") && pre != null)
               {
                    mtbContact.Text = _pat.getPrefInfo(false, false);
               }
               txtPatientName.Text = _pat.getName(false, true, out alAddWrap);
               txtDOB.Text = NORMETOAdmin.displayDate(_pat.birthday);
               txtAddress1.Text = _pat.getAddressLine1();
               txtAddress2.Text = _pat.getAddressLine2();

               // Each returned list marks its default entry with a leading star. [0] fills both
               // quantity boxes, [1] and [2] fill comboBox2 and comboBox1, [3] sets the
               // expiration, [4] controls the address fields and [5] holds the footer choices.
               string[][] s = _admin.readCLPresDefaults();
               setCB(comboBox3, s[0]);
               setCB(comboBox4, s[0]);
               setCB(comboBox2, s[1]);
               setCB(comboBox1, s[2]);
               // Throws if dt is null.
               persDateTimePicker.Value = dt.Value;
               // An empty list gives one year after the prescription date. Otherwise the starred
               // position picks the offset: 0 is six months, 1 one year, 2 eighteen months, 3 two
               // years, 4 thirty months, 5 three years and 6 five years. For example, a March
               // prescription with entry 2 starred expires in September of the following year.
               if (s[3].Length == 0)
               {
                    expDateTimePicker.Value = persDateTimePicker.Value.AddYears(1);
               }
               else
               {
                    // Index 0 is tested outside the else-if chain, so a star on index 1 or later
                    // still replaces the six-month value. The entries are read by position, so the
                    // list is expected to hold the seven choices in this order.
                    if (s[3][0].StartsWith("*"))
                    {
                         expDateTimePicker.Value = persDateTimePicker.Value.AddMonths(6);
                    }
                    if (s[3][1].StartsWith("*"))
                    {
                         expDateTimePicker.Value = persDateTimePicker.Value.AddYears(1);
                    }
                    else if (s[3][2].StartsWith("*"))
                    {
                         expDateTimePicker.Value = persDateTimePicker.Value.AddMonths(18);
                    }
                    else if (s[3][3].StartsWith("*"))
                    {
                         expDateTimePicker.Value = persDateTimePicker.Value.AddYears(2);
                    }
                    else if (s[3][4].StartsWith("*"))
                    {
                         expDateTimePicker.Value = persDateTimePicker.Value.AddMonths(30);
                    }
                    else if (s[3][5].StartsWith("*"))
                    {
                         expDateTimePicker.Value = persDateTimePicker.Value.AddYears(3);
                    }
                    else if (s[3][6].StartsWith("*"))
                    {
                         expDateTimePicker.Value = persDateTimePicker.Value.AddYears(5);
                    }
               }

               notesDefaults = s[5];
               // getDefaultVal gives the starred footer text, or an empty string when nothing is
               // starred.
               clFooter.Text = getDefaultVal(s[5]);
               // The address is hidden only when the list has more than one entry and the first is
               // "*No", or in NJ mode. For example, ["*No","Yes"] hides the fields, while ["*No"]
               // alone shows them.
               if ((s[4].Length > 1 && s[4][0].Equals("*No")) || _printNJ)
               {
                    label8.Visible = false;
                    txtAddress1.Visible = false;
                    txtAddress2.Visible = false;
               }
               else
               {
                    label8.Visible = true;
                    txtAddress1.Visible = true;
                    txtAddress2.Visible = true;
               }
               // When the starred entry of readCLDefaults()[6] is "Yes", the direct children named
               // cl_0 and clNoteslb are removed from c. The notes growth in btnPrint_Click and the
               // notes text in printNJ then find nothing under that name.
               string[][] fb = admin.readCLDefaults();
               if (fb[6] != null && fb[6].Length > 0)
                    if (fb[6].Where(str => str.Contains("*")).FirstOrDefault().Substring(1) == "Yes")
                    {
                         c.Controls.Remove(c.Controls.Cast<Control>().Where(ct => ct.Name.Equals("cl_0")).FirstOrDefault());
                         c.Controls.Remove(c.Controls.Cast<Control>().Where(ct => ct.Name.Equals("clNoteslb")).FirstOrDefault());
                    }
               // y 360 is the bottom of groupBox2 (261 + 99), so c starts just below the
               // release-reason box.
               c.Location = new Point(0, 360);
               Controls.Add(c);
               // Tab index 11 comes after the two group boxes, which use 9 and 10.
               c.TabIndex = 11;
               // changeSize moves the signature, license, company and footer fields below c on
               // every height change, and runs once now for the first layout.
               c.SizeChanged += changeSize;
               changeSize(null, null);
               // A null doctor falls back to the stored prescribing-doctor text.
               if (doctor == null)
               {
                    doctor = _admin.getDoctorPerscription();
               }
               txtCompanyInfo.Text = doctor;
               txtLicNum.Text = liscnum;
               if (CrystalGUI.currentVersion == CrystalGUI.Version.NIOS)
                    label9.Text = "# of lenses Recommended";
               // Adding to, removing from or reordering this list shifts the XML keys of notes
               // already saved.
               savable = new List<Control>();
               savable.AddRange(new Control[] {comboBox3, comboBox4, comboBox2, comboBox1, checkBox1, checkBox2, checkBox3, checkBox4, checkBox5, textBox5, expDateTimePicker, chkSignature});

               Show();

               // Notes are read per account and date after the form is shown.
               clnotes = admin.getCLNotes(acctid, dt);

               // displayNotes then writes the current tab's stored values over the defaults set
               // above. Stored empty strings leave the defaults in place.
               if (_tc != null)
                    _currentIndex = _tc.SelectedIndex;

               // Setting Checked raises chkSignature_CheckedChanged, which loads the signature
               // image.
               if (empid > 0)
               {
                    Employee em = admin.getEmployee(empid);
                    if (em != null && em.useSigOnRx)
                         chkSignature.Checked = true;
               }
               displayNotes();

               // An active order panel applies its expiration date and per-eye quantities after
               // displayNotes has run, so they override both the defaults and the stored values.
               if (c.Controls["clOrderPanel1"] != null)
               {
                    cp = (CLOrderPanel) c.Controls["clOrderPanel1"];
                    cp.Visible = false;
                    if (cp.Active)
                    {
                         if (cp.ExpDate.HasValue)
                              expDateTimePicker.Value = cp.ExpDate.Value;
                         comboBox3.Text = cp.QuantOD.ToString(); //prescription quant editing
                         comboBox4.Text = cp.QuantOS.ToString(); //prescription quant editing
                    }
               }
               // btnPrint_Click already closes the form, and this Close repeats it.
               if (printdefault)
               {
                    btnPrint_Click(null, null);
                    this.Close();
               }
               else
               {
                    btnPrint.Focus();
               }
          }

          /// <summary>
          /// Vertical offset added to every y in printNJ. A non-zero NJPrint ini value replaces it,
          /// and the new value stays for later pages.
          /// </summary>
          int top_margin = 20;

          /// <summary>
          /// Returns the first starred entry without its star, or an empty string for null or no
          /// star. For example, ["A","*B","*C"] gives "B".
          /// </summary>
          private string getDefaultVal(string[] vals)
          {
               if (vals != null)
                    for (int i = 0; i < vals.Length; i++)
                         if (vals[i].StartsWith("*"))
                              return vals[i].Substring(1);
               return "";
          }

          /// <summary>
          /// The outgoing tab is saved under the old index before _currentIndex moves. Doing it the
          /// other way round would file the old tab's values under the new tab's key.
          /// </summary>
          private void _tc_SelectedIndexChanged(object sender, EventArgs e)
          {
               if (_currentIndex != -1)
               {
                    saveNotes();
               }

               _currentIndex = _tc.SelectedIndex;
               displayNotes();
          }

          /// <summary>
          /// Writes check states and texts under keys 0, 1, 2 and so on into this tab's CL element
          /// of clnotes. It only updates memory; FormClosed persists clnotes.
          /// </summary>
          private void saveNotes()
          {
               StringBuilder sb = new StringBuilder();
               for (int i = 0; i < savable.Count; i++)
                    if (savable[i] is CheckBox)
                         sb.Append(CNIcomponent.makexml(((CheckBox) savable[i]).Checked, i + ""));
                    else
                         sb.Append(CNIcomponent.makexml(savable[i].Text, i + ""));
               clnotes = CNIcomponent.updateXML(clnotes, "CL" + _currentIndex, sb.ToString());
          }

          /// <summary>
          /// When the tab has nothing stored, the controls keep whatever they currently show.
          /// Stored checkboxes are always applied, while empty stored texts are skipped.
          /// </summary>
          private void displayNotes()
          {
               string clnote = CNIcomponent.getStrFromXML(clnotes, "CL" + _currentIndex);
               if (!string.IsNullOrEmpty(clnote))
               {
                    for (int i = 0; i < savable.Count; i++)
                    {
                         if (savable[i] is CheckBox)
                         {
                              bool b = CNIcomponent.getBoolFromXML(clnote, i + "");
                              ((CheckBox) savable[i]).Checked = b;
                         }
                         else
                         {
                              string s = CNIcomponent.getStrFromXML(clnote, i + "");
                              if (!string.IsNullOrEmpty(s))
                                   savable[i].Text = s;
                         }
                    }
               }
          }

          /// <summary>
          /// Printing for both the Print button and the PDF path. The layout is changed for
          /// printing, restored afterwards, and the form is then closed.
          /// </summary>
          private void btnPrint_Click(object sender, EventArgs e)
          {
               // button1_Click passes the string "PDF" as sender, which sends the job to the PDF
               // printer without a preview.
               bool isPDF = Equals("PDF", sender) || Equals("PDF2", sender);
               List<Point> oldP = new List<Point>();

               bool vis = false;
               Font fnt = null;
               // When c is visible, the reason box is hidden and c moves up to its bottom edge
               // (181 + 80 = 261). NIOS also switches c to a 9-point bold font and keeps the old
               // font for restoring.
               if (_c.Visible)
               {
                    groupBox2.Visible = false;
                    _c.Location = new Point(_c.Location.X, groupBox1.Location.Y + groupBox1.Height);
                    if (CrystalGUI.currentVersion == CrystalGUI.Version.NIOS)
                    {
                         fnt = _c.Font;
                         _c.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
                    }
               }
               // Each visible panel's children are moved to (8, 0) and their old locations saved
               // in order. The restore loop walks the same controls and reads oldP by a running
               // index, so the set of visible panels must not change in between.
               for (int i = 0; i < _c.Controls.Count; i++)
               {
                    Control c = _c.Controls[i];
                    if (c.Name.Equals("gbUseCLRX"))
                    {
                         vis = c.Visible;
                         c.Visible = false;
                    }
                    else if (c is Panel && c.Visible)
                    {
                         Panel pa = (Panel) c;
                         for (int j = 0; j < pa.Controls.Count; j++)
                         {
                              oldP.Add(pa.Controls[j].Location);
                              pa.Controls[j].Location = new Point(8, 0);
                         }
                    }
               }
               // The signature checkbox is hidden during printing and shown again afterwards.
               chkSignature.Visible = false;
               try
               {
                    // Scrolling is reset so controls sit at their unscrolled positions.
                    this.AutoScrollPosition = new Point(0, 0);
                    PrintDocument p = new PrintDocument();
                    // Spaces and slashes in the tab text become underscores. For example, account
                    // 12 with tab "OD/OS" gives "CLRX_12_OD_OS_" followed by the date in MMddyyyy
                    // form. button1_Click builds the same name plus ".pdf", so the two must stay
                    // in step. This needs _tc to be non-null.
                    p.DocumentName = "CLRX_" + _acctid + "_" + _tc.SelectedTab.Text.Replace(' ', '_').Replace('/', '_').Replace('\\', '_') + "_" + persDateTimePicker.Value.ToString("MMddyyyy");
                    if (_printNJ)
                    {
                         p.PrintPage += printNJ;
                    }
                    else
                    {
                         // A notes box with more than three lines grows 20 pixels per extra line,
                         // and c grows by the same amount. For example, 5 lines adds 40 pixels.
                         // This growth is not undone after printing.
                         Control cLens = MedComp.findItem("cl_0", _c);
                         if (cLens != null)
                         {
                              if (((TextBox) cLens).Lines.Length > 3)
                              {
                                   int amt = 20 * (((TextBox) cLens).Lines.Length - 3);
                                   cLens.Height += amt;
                                   _c.Height += amt;
                                   changeSize(null, null);
                              }
                         }
                         // Outside NJ mode, the page content comes from CNIPrinter built on this
                         // form.
                         Callaren.CNIPrinter cPrinter = new CNIPrinter(this, _admin.getCompLogo(_admin.locid), 0.75f, _admin.getInvoiceView(_admin.locid));
                         p.PrintPage += cPrinter.print_PrintPage;
                    }
                    PrinterSettings ps = null;
                    // The PDF path names the printer from Utilities.pdfPrinter and returns
                    // straight away if the registration call fails.
                    if (!isPDF) ps = _admin.getPrinterSettings(_admin.getSelectPrint());
                    else
                    {
                         ps = new PrinterSettings() {PrinterName = Utilities.pdfPrinter};
                         if (!_admin.registerNovaPDF())
                              return;
                    }
                    // With no printer settings, nothing is printed or logged, but the layout is
                    // still restored and the form closes.
                    if (ps != null)
                    {
                         AuditLog_RecordAction.convertAndAdd(alAddWrapPat, NORMETOAdmin.DataActionType.Print, "Printing Patient Demographics to page", new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] {NORMETOAdmin.SubDataType.Demographics}));
                         AuditLog_RecordAction.convertAndAdd(alAddWrapMcXml, NORMETOAdmin.DataActionType.Print, "Printing MedComp RX->Contact Lens RX to page", new List<NORMETOAdmin.SubDataType>());
                         p.PrinterSettings = ps;
                         p.DefaultPageSettings = ps.DefaultPageSettings;
                         CNIPrinter.FixFPU();
                         // Preview is offered only for paper printing and only when the preview
                         // setting is on.
                         if (!isPDF && _admin.getPrintPreview())
                         {
                              PrintPreviewDialog ppd = new PrintPreviewDialog();
                              ppd.Document = p;
                              ppd.FormBorderStyle = FormBorderStyle.Fixed3D;
                              ppd.AutoScale = true;
                              ppd.Size = new Size(800, 600);
                              ppd.BringToFront();
                              ppd.ShowDialog();
                         }
                         else
                              p.Print();
                         _admin.addUserLog(33, 2, null, 2, _acctid);

                         Company sd = _admin.getComp();
                         // When the company setting is on, a comment carrying the current
                         // employee's initials records the print.
                         if (sd.addCorNoteOnPrintRx)
                         {
                              Comment co = new Comment(0, _acctid, DateTime.Now, "Printed CL RX Prescription //" + _admin.currentEmp.initials, 'X');
                              _admin.createCom(co);
                         }
                    }
               }
               catch (Exception)
               {
                    // Any exception on the printing path shows this single message, and the
                    // restore code below still runs.
                    MessageBox.Show("Unable to connect to Printer.");
               }
               int amount = 0;
               chkSignature.Visible = true;
               for (int i = 0; i < _c.Controls.Count; i++)
               {
                    Control c = _c.Controls[i];
                    if (c.Name.Equals("gbUseCLRX"))
                    {
                         c.Visible = vis;
                    }
                    else if (c is Panel && c.Visible)
                    {
                         Panel pa = (Panel) c;
                         for (int j = 0; j < pa.Controls.Count; j++)
                         {
                              pa.Controls[j].Location = oldP[amount];
                              amount++;
                         }
                    }
               }
               // groupBox2 is hidden only when c was visible at the start. c moves back below it
               // (261 + 99 = 360, matching the constructor) and gets its saved font back.
               if (!groupBox2.Visible)
               {
                    _c.Location = new Point(_c.Location.X, groupBox2.Location.Y + groupBox2.Height);
                    groupBox2.Visible = true;
                    if (CrystalGUI.currentVersion == CrystalGUI.Version.NIOS)
                         _c.Font = fnt;
               }
               // Every call closes the form, including the PDF call from button1_Click.
               Close();
          }

          /// <summary>
          /// Places the lower fields relative to c's height h. Labels go to h + 400, the license
          /// box to h + 392, the signature image to h + 380, company info to h + 445, and the
          /// footer below company info. For example, h = 300 puts company info at 745 and, with its
          /// 101-pixel height, the footer at 846.
          /// </summary>
          private void changeSize(object sender, EventArgs e)
          {
               int h = _c.Height;
               // Locations in an auto-scrolling form are relative to the scrolled view, so
               // scrolling is reset before placing the fields.
               this.AutoScrollPosition = new Point(0, 0);
               label7.Visible = false;
               txtLicNum.Visible = false;
               label5.Visible = false;
               txtCompanyInfo.Visible = false;
               clFooter.Visible = false;

               label7.Location = new Point(label7.Location.X, h + 400);
               txtLicNum.Location = new Point(txtLicNum.Location.X, h + 392);
               label5.Location = new Point(label5.Location.X, h + 400);
               txtCompanyInfo.Location = new Point(txtCompanyInfo.Location.X, h + 445);
               picSignature.Location = new Point(picSignature.Location.X, h + 380);
               // Moving the footer raises clFooter_LocationChanged, which keeps the F9 button on
               // the same row.
               clFooter.Location = new Point(clFooter.Location.X, h + 445 + txtCompanyInfo.Height);

               label7.Visible = true;
               label5.Visible = true;
               txtCompanyInfo.Visible = true;
               txtLicNum.Visible = true;
               clFooter.Visible = true;
          }

          /// <summary>
          /// All five reason checkboxes share this handler. Any checked reason hides c, and c shows
          /// again only when all five are clear.
          /// </summary>
          private void checkBox1_CheckedChanged(object sender, EventArgs e)
          {
               if ((checkBox1.Checked || checkBox2.Checked) || (checkBox3.Checked || checkBox4.Checked) || checkBox5.Checked)
               {
                    _c.Visible = false;
               }
               else
               {
                    _c.Visible = true;
               }
          }

          /// <summary>
          /// The image is fetched again each time the box is checked and brought to the front over
          /// the signature line.
          /// </summary>
          private void chkSignature_CheckedChanged(object sender, EventArgs e)
          {
               this.AutoScrollPosition = new Point();
               picSignature.Visible = chkSignature.Checked;
               if (chkSignature.Checked)
               {
                    Image apic = _admin.getEmployeeSig(_empid);
                    picSignature.Image = apic;
                    picSignature.BringToFront();
               }
               else
               {
                    picSignature.Image = null;
               }
          }

          /// <summary>
          /// Returns the parsed value of the first starred entry that parses as a float. When no
          /// entry is starred, it returns the default passed in. For example, ["10","*45"] gives
          /// 45.
          /// </summary>
          private float getDefault(string[] p, float namex)
          {
               int i = 0;
               while (i < p.Length)
               {
                    try
                    {
                         if (string.IsNullOrEmpty(p[i]) == false && p[i].StartsWith("*") && p[i].Length > 1)
                              if (float.TryParse(p[i].Substring(1), out namex))
                                   return namex;
                    }
                    catch (Exception)
                    {
                    }
                    i++;
               }
               return namex;
          }

          /// <summary>
          /// Draws the page at fixed coordinates instead of capturing the form. The name and age
          /// positions default to (30, 175) and (280, 175) and can be replaced by spDefs[8] to
          /// spDefs[11]. Each y gets top_margin added, so with 20 the name prints at 195.
          /// </summary>
          public virtual void printNJ(object sender, PrintPageEventArgs e)
          {
               int ntm = NORMETOAdmin.getIntIniValue("NJPrint");
               if (ntm != 0)
                    top_margin = ntm;
               Graphics g = e.Graphics;
               Font fnt = new System.Drawing.Font("Times New Roman", (float) 10);
               Font fntSmall = new System.Drawing.Font("Times New Roman", (float) 8);
               Brush bs = Brushes.Black;
               if (spDefs == null)
                    spDefs = NORMETOAdmin.Admin.readSPDefaults();
               float namex = 30, namey = 175;
               float agex = 280, agey = 175;

               namex = getDefault(spDefs[8], namex);
               namey = getDefault(spDefs[9], namey);
               agex = getDefault(spDefs[10], agex);
               agey = getDefault(spDefs[11], agey);

               // An audit record is added each time the page is drawn.
               AuditLog_RecordAction alr = new AuditLog_RecordAction(_pat.acctid, null, false, null, null, "patients", 0, null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Print, false, null, null, null);
               alr.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] {NORMETOAdmin.SubDataType.Demographics});
               alr.description = "Printing Patient Demographics to page";
               AuditLog_RecordAction.add(alr);
               AuditLog_RecordAction.AddWrapper alAddWrap = null;
               g.DrawString(_pat.getName(true, true, out alAddWrap), fnt, bs, namex, (top_margin + namey));
               g.DrawString(NORMETOAdmin.displayDate(_pat.birthday), fnt, bs, agex, (top_margin + agey));
               // The address goes 20 units below the age row at x 30, and the prescription date
               // sits on that same row at the age x.
               g.DrawString(_pat.getAddress1Line(), fntSmall, bs, 30, (top_margin + agey + 20));
               g.DrawString(persDateTimePicker.Text, fnt, bs, agex, (top_margin + agey + 20));
               g.DrawString("Contact Lens Prescription", fnt, bs, 20, top_margin + 260);

               StringFormat sf = new StringFormat();
               // LineLimit keeps partly fitting lines out of the 400 by 40 OD and OS boxes and the
               // 400 by 200 notes box.
               sf.FormatFlags = StringFormatFlags.LineLimit;
               // Uses the tab selected in c, or 1 when c has no TabControl.
               int currentTab = getCLTab();
               AuditLog_RecordAction.convertAndAdd(alAddWrapMcXml, NORMETOAdmin.DataActionType.Print, "Printing MedComp RX->Contact Lens RX to page");
               g.DrawString("OD: " + MedComp.getCLRX(_mcxml, currentTab, true), fnt, bs, new RectangleF(20, top_margin + 280, 400, 40), sf);
               g.DrawString("OS: " + MedComp.getCLRX(_mcxml, currentTab, false), fnt, bs, new RectangleF(20, top_margin + 320, 400, 40), sf);
               // When the constructor removed cl_0, the notes text stays empty.
               Control c = MedComp.findItem("cl_0", _c);
               string Clnotes = "";
               if (c != null)
               {
                    Clnotes = c.Text;
               }
               fnt = new Font("Times New Roman", 7);
               g.DrawString(string.Concat(printPersPage.printRX("Notes", Clnotes), "\r\nWARNING: YOU SHOULD BE AWARE THAT YOUR EYES MAY CHANGE WITH TIME AND CONTACT LENSES THAT WERE INITIALLY FITTING PROPERLY MAY NO LONGER BE APPROPRIATE AND MAY ENDANGER YOUR EYE HEALTH.  YOU SHOULD SEE YOUR EYE DOCTOR PERIODICALLY TO ENSURE YOUR LENSES ARE FITTING PROPERLY.    Expiration Date:", expDateTimePicker.Text).Trim(),
                fnt, bs, new RectangleF(20, top_margin + 360, 400, 200), sf);
          }

          /// <summary>
          /// Returns 1 when there is no TabControl, matching the starting value of _currentIndex.
          /// </summary>
          private int getCLTab()
          {
               for (int i = 0; i < _c.Controls.Count; i++)
                    if (_c.Controls[i] is TabControl)
                         return ((TabControl) _c.Controls[i]).SelectedIndex;
               return 1;
          }

          /// <summary>
          /// Adds every entry with its star removed, and the starred one becomes the text. For
          /// example, ["1","*2","4"] adds 1, 2 and 4 and shows "2". When several are starred, the
          /// last one wins.
          /// </summary>
          private void setCB(ComboBox cb, string[] values)
          {
               for (int i = 0; i < values.Length; i++)
               {
                    bool selected = false;
                    string name = values[i];
                    if (values[i].StartsWith("*"))
                    {
                         selected = true;
                         name = values[i].Substring(1);
                    }
                    cb.Items.Add(name);
                    if (selected)
                    {
                         cb.Text = name;
                    }
               }
          }

          /// <summary>
          /// Except in print-default mode, saves the current tab and writes clnotes back under the
          /// same account and date. It then detaches the tab handler and returns c to its old
          /// parent, location and tab index. c is made visible again because the reason checkboxes
          /// may have hidden it.
          /// </summary>
          private void printPersPageCL_FormClosed(object sender, FormClosedEventArgs e)
          {
               if (!_printdefault)
               {
                    saveNotes();
                    _admin.updateCLNotes(_acctid, _dt, clnotes);
               }
               if (_tc != null)
                    _tc.SelectedIndexChanged -= _tc_SelectedIndexChanged;
               if (_oldParent != null)
               {
                    _c.Location = _oldLocation;
                    _oldParent.Controls.Add(_c);
                    _c.TabIndex = _oldTabIndex;
                    _c.SizeChanged -= changeSize;
                    _c.Visible = true;
               }
               if (cp != null)
                    cp.Visible = true;
          }

          /// <summary>
          /// Builds a two-row OD/OS table for the label printer. It returns without printing unless
          /// radio buttons with the texts Disposable, Soft, Multi-Toric and Toric are all found;
          /// each match is cast to RadioButton.
          /// </summary>
          private void printLabelBtn_Click(object sender, EventArgs e)
          {
               if (_c == null) return;
               if (_c.Controls.Count < 1) return;
               List<Control> controls = NORMETOAdmin.getSubControlsList(_c);
               // BinarySearch needs the list sorted with the same comparer, so it is sorted first.
               ValneVo.Sort(ref controls, ControlHelper.Control_Sort_Text_Helper());
               int ix = controls.BinarySearch(new Control("Disposable"), ControlHelper.Control_Sort_Text_Helper());
               RadioButton disposable = null, soft = null, multiToric = null, toric = null;
               if (ix > -1)
                    disposable = (RadioButton) controls[ix];
               ix = controls.BinarySearch(new Control("Soft"), ControlHelper.Control_Sort_Text_Helper());
               if (ix > -1)
                    soft = (RadioButton) controls[ix];
               ix = controls.BinarySearch(new Control("Multi-Toric"), ControlHelper.Control_Sort_Text_Helper());
               if (ix > -1)
                    multiToric = (RadioButton) controls[ix];
               ix = controls.BinarySearch(new Control("Toric"), ControlHelper.Control_Sort_Text_Helper());
               if (ix > -1)
                    toric = (RadioButton) controls[ix];
               bool hascylaxis = false;
               if (disposable != null && soft != null && multiToric != null && toric != null)
               {
                    // Cylinder and axis columns are added only when Disposable or Soft is checked
                    // together with Multi-Toric or Toric.
                    if (((disposable.Checked || soft.Checked) && (multiToric.Checked || toric.Checked)))
                         hascylaxis = true;
               }
               else
                    return;

               string patientdata = txtPatientName.Text + "        Exam: " + persDateTimePicker.Value.ToString("MM/dd/yyyy");
               DataTable dt = new DataTable("Rx Label");
               dt.Columns.Add(" ", typeof(System.String));
               dt.Columns.Add("Series", typeof(System.String));
               dt.Columns.Add("Base Curve", typeof(System.String));
               dt.Columns.Add("Diameter", typeof(System.String));
               dt.Columns.Add("Sphere", typeof(System.String));
               if (hascylaxis)
               {
                    dt.Columns.Add("Cylinder", typeof(System.String));
                    dt.Columns.Add("Axis", typeof(System.String));
                    // Control names pair by eye: odd numbers are OD and even numbers are OS.
                    // Series is 3 and 4, base curve 5 and 6, diameter 7 and 8, sphere 9 and 10,
                    // cylinder 11 and 12, axis 13 and 14. They are looked up only among c's direct
                    // children.
                    dt.Rows.Add(new object[] {"OD", _c.Controls["cl_3"].Text, _c.Controls["cl_5"].Text, _c.Controls["cl_7"].Text, _c.Controls["cl_9"].Text, _c.Controls["cl_11"].Text, _c.Controls["cl_13"].Text});
                    dt.Rows.Add(new object[] {"OS", _c.Controls["cl_4"].Text, _c.Controls["cl_6"].Text, _c.Controls["cl_8"].Text, _c.Controls["cl_10"].Text, _c.Controls["cl_12"].Text, _c.Controls["cl_14"].Text});
               }
               else
               {
                    dt.Rows.Add(new object[] {"OD", _c.Controls["cl_3"].Text, _c.Controls["cl_5"].Text, _c.Controls["cl_7"].Text, _c.Controls["cl_9"].Text});
                    dt.Rows.Add(new object[] {"OS", _c.Controls["cl_4"].Text, _c.Controls["cl_6"].Text, _c.Controls["cl_8"].Text, _c.Controls["cl_10"].Text});
               }
               string exp = "Expires: " + expDateTimePicker.Value.ToString("MM/dd/yyyy");
               Font fnt = null;
               // The patient-folder setting is XML. fn, fs and fb give the label font name, size
               // and style, and land gives the orientation. An empty setting prints with the
               // default font.
               string remote = _admin.readPatientFolder();
               if (remote == null) remote = "";
               List<AuditLog_RecordAction.AddWrapper> al = null;
               // The audit wrappers are cloned and relabelled for the label, so the form's own
               // wrappers keep their descriptions.
               AuditLog_RecordAction.AddWrapper addPat = BasicUtilities.clone(alAddWrapPat, true, true, null);
               AuditLog_RecordAction.AddWrapper.set(addPat, "Printing Patient Demographics to label");
               ValneVo.Add(ref al, addPat);
               AuditLog_RecordAction.AddWrapper addCLRX = BasicUtilities.clone(alAddWrapMcXml, true, true, null);
               AuditLog_RecordAction.AddWrapper.set(addCLRX, "Printing MedComp RX->Contact Lens RX to label");
               ValneVo.Add(ref al, addCLRX);
               if (remote.Equals(""))
               {
                    patPage.printRxLabel(patientdata, dt, exp, NORMETOAdmin.getIniValue("Lbl_Printer"), _admin.getPrintPreview(), null, false, false, null, al);
               }
               else
               {
                    string fn = CNIcomponent.getStrFromXML(remote, "fn");
                    if (fn != null && !fn.Equals(""))
                    {
                         float fs = CNIcomponent.getFloatFromXML(remote, "fs");
                         int fb = CNIcomponent.getIntFromXML(remote, "fb");
                         fnt = new System.Drawing.Font(fn, fs, (FontStyle) fb);
                    }
                    patPage.printRxLabel(patientdata, dt, exp, NORMETOAdmin.getIniValue("Lbl_Printer"), _admin.getPrintPreview(), fnt, CNIcomponent.getBoolFromXML(remote, "land"), false, null, al);
               }
          }

          private void printLabelFontBtn_Click(object sender, EventArgs e)
          {
               printOptions.setLabelPrintingFont();
          }

          /// <summary>
          /// Makes a PDF of the current tab and uploads it for the patient. The output folder is
          /// the first line of pdfUpload.ini when that file is readable and non-empty, and
          /// rootDir\temp otherwise.
          /// </summary>
          private void button1_Click(object sender, EventArgs e)
          {
               try
               {
                    if (!NORMETOAdmin.isPDFprinterInstalled())
                    {
                         MessageBox.Show(this,
                                         "This functionality requires the GarteLix PDF printer be installed.  To install go to File->Print Options->Create GarteLix PDF Printer");
                         return;
                    }
                    string dir = NORMETOAdmin.rootDir + "\\temp";
                    if (File.Exists(NORMETOAdmin.rootDir + "\\pdfUpload.ini"))
                    {
                         try
                         {
                              string[] vals = File.ReadAllLines(NORMETOAdmin.rootDir + "\\pdfUpload.ini");
                              if (vals.Length != 0) dir = vals[0];
                         }
                         catch
                         {
                         }
                    }
                    string f = "CLRX_" + _acctid + "_" + _tc.SelectedTab.Text.Replace(' ', '_').Replace('/', '_').Replace('\\', '_') + "_" + persDateTimePicker.Value.ToString("MMddyyyy") + ".pdf";
                    string fileName = dir + "\\" + f;
                    // When files with this name already exist online, Yes deletes every match
                    // before uploading, No keeps them and adds another, and Cancel stops.
                    int[] os = _admin.checkForWebFile(_acctid, f);
                    if (os != null && os.Length > 0)
                    {
                         DialogResult d = MessageBox.Show(this,
                                                          "This rx already exists online.  Would you like to replace it?\r\n YES: Replace version online with newer version\r\n NO: Leave Old RX and Add newer version\r\n CANCEL: Stop Upload",
                                                          "Replace File Online?",
                                                          MessageBoxButtons.YesNoCancel);
                         if (DialogResult.Cancel == d) return;
                         if (DialogResult.Yes == d)
                         {
                              for (int i = 0; i < os.Length; i++)
                                   _admin.deleteWebFile(os[i]);
                         }
                    }
                    MainPage.ignorepdffile = true;
                    // The PDF print also closes this form.
                    btnPrint_Click("PDF", null);
                    // The upload reads fileName from disk, so there is a fixed five-second pause
                    // between printing and uploading.
                    System.Threading.Thread.Sleep(5000);
                    int wfeoid = -1;
                    // The upload's description is the prescription date, " Contacts RX " and the
                    // tab text.
                    if (_admin.uploadWebFiles(null, _acctid, fileName, NORMETOAdmin.displayDate(persDateTimePicker.Value) + " Contacts RX " + _tc.SelectedTab.Text, DateTime.Now, _empid, _admin.locid, out wfeoid))
                    {
                         CustomMessageBox.ShowBox("RX uploaded", "RX uploaded");
                    }
               }
               catch (System.Exception ex)
               {
                    CustomMessageBox.ShowBox("Error during upload", "Error: currently adding printers, please try again later." + "\r\n " + ex.Message);
               }
          }

          /// <summary>
          /// F9 in the footer opens the same picker as the F9 button.
          /// </summary>
          private void clFooter_KeyUp(object sender, KeyEventArgs e)
          {
               if (e.KeyCode == Keys.F9)
               {
                    button2_Click(null, null);
               }
          }

          private void button2_Click(object sender, EventArgs e)
          {
               // Offers the footer choices for clFooter, using CRLF as the separator.
               MedComp.showMulti(clFooter, notesDefaults, "\r\n");
          }

          /// <summary>
          /// Keeps the F9 button level with the footer whenever changeSize moves it.
          /// </summary>
          private void clFooter_LocationChanged(object sender, EventArgs e)
          {
               button2.Location = new Point(button2.Location.X, clFooter.Location.Y);
          }

          protected override void Dispose(bool disposing)
          {
               if (disposing && components != null)
               {
                    components.Dispose();
               }
               base.Dispose(disposing);
          }

          /// <summary>
          /// The constructor's y of 360 and the moves in btnPrint_Click depend on groupBox1 (y 181,
          /// height 80) and groupBox2 (y 261, height 99).
          /// </summary>
          private void InitializeComponent()
          {
               System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(printPersPageCL));
               this.label1 = new System.Windows.Forms.Label();
               this.persDateTimePicker = new System.Windows.Forms.DateTimePicker();
               this.expDateTimePicker = new System.Windows.Forms.DateTimePicker();
               this.label2 = new System.Windows.Forms.Label();
               this.label3 = new System.Windows.Forms.Label();
               this.label5 = new System.Windows.Forms.Label();
               this.txtPatientName = new System.Windows.Forms.TextBox();
               this.dateTimePicker3 = new System.Windows.Forms.DateTimePicker();
               this.label6 = new System.Windows.Forms.Label();
               this.label7 = new System.Windows.Forms.Label();
               this.txtCompanyInfo = new System.Windows.Forms.TextBox();
               this.btnPrint = new System.Windows.Forms.Button();
               this.label10 = new System.Windows.Forms.Label();
               this.label11 = new System.Windows.Forms.Label();
               this.txtDOB = new System.Windows.Forms.TextBox();
               this.label9 = new System.Windows.Forms.Label();
               this.label12 = new System.Windows.Forms.Label();
               this.groupBox1 = new System.Windows.Forms.GroupBox();
               this.comboBox4 = new System.Windows.Forms.ComboBox();
               this.comboBox3 = new System.Windows.Forms.ComboBox();
               this.comboBox2 = new System.Windows.Forms.ComboBox();
               this.label15 = new System.Windows.Forms.Label();
               this.comboBox1 = new System.Windows.Forms.ComboBox();
               this.label14 = new System.Windows.Forms.Label();
               this.label13 = new System.Windows.Forms.Label();
               this.groupBox2 = new System.Windows.Forms.GroupBox();
               this.checkBox5 = new System.Windows.Forms.CheckBox();
               this.textBox5 = new System.Windows.Forms.TextBox();
               this.checkBox4 = new System.Windows.Forms.CheckBox();
               this.checkBox3 = new System.Windows.Forms.CheckBox();
               this.checkBox2 = new System.Windows.Forms.CheckBox();
               this.checkBox1 = new System.Windows.Forms.CheckBox();
               this.label17 = new System.Windows.Forms.Label();
               this.txtLicNum = new System.Windows.Forms.TextBox();
               this.chkSignature = new System.Windows.Forms.CheckBox();
               this.picSignature = new System.Windows.Forms.PictureBox();
               this.lblContact = new System.Windows.Forms.Label();
               this.mtbContact = new System.Windows.Forms.MaskedTextBox();
               this.printLabelBtn = new System.Windows.Forms.Button();
               this.printLabelFontBtn = new System.Windows.Forms.Button();
               this.label4 = new System.Windows.Forms.Label();
               this.label8 = new System.Windows.Forms.Label();
               this.txtAddress1 = new System.Windows.Forms.TextBox();
               this.txtAddress2 = new System.Windows.Forms.TextBox();
               this.button1 = new System.Windows.Forms.Button();
               this.clFooter = new System.Windows.Forms.TextBox();
               this.button2 = new System.Windows.Forms.Button();
               this.groupBox1.SuspendLayout();
               this.groupBox2.SuspendLayout();
               ((System.ComponentModel.ISupportInitialize) (this.picSignature)).BeginInit();
               this.SuspendLayout();
               // 
               // label1
               // 
               this.label1.Location = new System.Drawing.Point(671, 120);
               this.label1.Name = "label1";
               this.label1.Size = new System.Drawing.Size(146, 23);
               this.label1.TabIndex = 0;
               this.label1.Text = "Prescription Date:";
               // 
               // persDateTimePicker
               // 
               this.persDateTimePicker.CustomFormat = "M/dd/yyyy";
               this.persDateTimePicker.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
               this.persDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
               this.persDateTimePicker.Location = new System.Drawing.Point(803, 117);
               this.persDateTimePicker.Name = "persDateTimePicker";
               this.persDateTimePicker.Size = new System.Drawing.Size(128, 26);
               this.persDateTimePicker.TabIndex = 5;
               // 
               // expDateTimePicker
               // 
               this.expDateTimePicker.CustomFormat = "M/dd/yyyy";
               this.expDateTimePicker.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
               this.expDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
               this.expDateTimePicker.Location = new System.Drawing.Point(803, 145);
               this.expDateTimePicker.Name = "expDateTimePicker";
               this.expDateTimePicker.Size = new System.Drawing.Size(128, 26);
               this.expDateTimePicker.TabIndex = 7;
               // 
               // label2
               // 
               this.label2.Location = new System.Drawing.Point(682, 148);
               this.label2.Name = "label2";
               this.label2.Size = new System.Drawing.Size(120, 23);
               this.label2.TabIndex = 2;
               this.label2.Text = "Expiration Date:";
               // 
               // label3
               // 
               this.label3.Location = new System.Drawing.Point(11, 60);
               this.label3.Name = "label3";
               this.label3.Size = new System.Drawing.Size(66, 23);
               this.label3.TabIndex = 4;
               this.label3.Text = "Patient:";
               // 
               // label5
               // 
               this.label5.Location = new System.Drawing.Point(24, 384);
               this.label5.Name = "label5";
               this.label5.Size = new System.Drawing.Size(392, 24);
               this.label5.TabIndex = 357;
               this.label5.Text = "Signature :  ________________________________________";
               // 
               // txtPatientName
               // 
               this.txtPatientName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
               this.txtPatientName.Location = new System.Drawing.Point(80, 57);
               this.txtPatientName.Name = "txtPatientName";
               this.txtPatientName.Size = new System.Drawing.Size(208, 26);
               this.txtPatientName.TabIndex = 1;
               // 
               // dateTimePicker3
               // 
               this.dateTimePicker3.CustomFormat = "M/dd/yyyy";
               this.dateTimePicker3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
               this.dateTimePicker3.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
               this.dateTimePicker3.Location = new System.Drawing.Point(803, 52);
               this.dateTimePicker3.Name = "dateTimePicker3";
               this.dateTimePicker3.Size = new System.Drawing.Size(112, 26);
               this.dateTimePicker3.TabIndex = 500;
               // 
               // label6
               // 
               this.label6.Location = new System.Drawing.Point(749, 55);
               this.label6.Name = "label6";
               this.label6.Size = new System.Drawing.Size(48, 23);
               this.label6.TabIndex = 359;
               this.label6.Text = "Date:";
               // 
               // label7
               // 
               this.label7.Location = new System.Drawing.Point(528, 384);
               this.label7.Name = "label7";
               this.label7.Size = new System.Drawing.Size(272, 23);
               this.label7.TabIndex = 361;
               this.label7.Text = "License # _____________________________";
               // 
               // txtCompanyInfo
               // 
               this.txtCompanyInfo.Location = new System.Drawing.Point(104, 416);
               this.txtCompanyInfo.Multiline = true;
               this.txtCompanyInfo.Name = "txtCompanyInfo";
               this.txtCompanyInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
               this.txtCompanyInfo.Size = new System.Drawing.Size(448, 101);
               this.txtCompanyInfo.TabIndex = 17;
               // 
               // btnPrint
               // 
               this.btnPrint.BackColor = System.Drawing.Color.Navy;
               this.btnPrint.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
               this.btnPrint.ForeColor = System.Drawing.Color.White;
               this.btnPrint.Location = new System.Drawing.Point(806, 189);
               this.btnPrint.Name = "btnPrint";
               this.btnPrint.Size = new System.Drawing.Size(138, 23);
               this.btnPrint.TabIndex = 0;
               this.btnPrint.Text = "Print";
               this.btnPrint.UseVisualStyleBackColor = false;
               this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
               // 
               // label10
               // 
               this.label10.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
               this.label10.Location = new System.Drawing.Point(352, 2);
               this.label10.Name = "label10";
               this.label10.Size = new System.Drawing.Size(280, 23);
               this.label10.TabIndex = 365;
               this.label10.Text = "Contact Lens Prescription Release";
               // 
               // label11
               // 
               this.label11.Location = new System.Drawing.Point(344, 26);
               this.label11.Name = "label11";
               this.label11.Size = new System.Drawing.Size(304, 23);
               this.label11.TabIndex = 366;
               this.label11.Text = "Fill Exactly As Written, NO SUBSTITUTIONS";
               // 
               // txtDOB
               // 
               this.txtDOB.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
               this.txtDOB.Location = new System.Drawing.Point(80, 89);
               this.txtDOB.Name = "txtDOB";
               this.txtDOB.Size = new System.Drawing.Size(208, 26);
               this.txtDOB.TabIndex = 3;
               // 
               // label9
               // 
               this.label9.AutoSize = true;
               this.label9.Location = new System.Drawing.Point(8, 16);
               this.label9.Name = "label9";
               this.label9.Size = new System.Drawing.Size(156, 16);
               this.label9.TabIndex = 369;
               this.label9.Text = "# of Lenses Authorized:";
               // 
               // label12
               // 
               this.label12.Location = new System.Drawing.Point(194, 18);
               this.label12.Name = "label12";
               this.label12.Size = new System.Drawing.Size(32, 23);
               this.label12.TabIndex = 370;
               this.label12.Text = "OD:";
               // 
               // groupBox1
               // 
               this.groupBox1.Controls.Add(this.comboBox4);
               this.groupBox1.Controls.Add(this.comboBox3);
               this.groupBox1.Controls.Add(this.comboBox2);
               this.groupBox1.Controls.Add(this.label15);
               this.groupBox1.Controls.Add(this.comboBox1);
               this.groupBox1.Controls.Add(this.label14);
               this.groupBox1.Controls.Add(this.label13);
               this.groupBox1.Controls.Add(this.label12);
               this.groupBox1.Controls.Add(this.label9);
               this.groupBox1.Location = new System.Drawing.Point(0, 181);
               this.groupBox1.Name = "groupBox1";
               this.groupBox1.Size = new System.Drawing.Size(791, 80);
               this.groupBox1.TabIndex = 9;
               this.groupBox1.TabStop = false;
               // 
               // comboBox4
               // 
               this.comboBox4.Location = new System.Drawing.Point(405, 15);
               this.comboBox4.Name = "comboBox4";
               this.comboBox4.Size = new System.Drawing.Size(123, 24);
               this.comboBox4.TabIndex = 3;
               // 
               // comboBox3
               // 
               this.comboBox3.Location = new System.Drawing.Point(226, 16);
               this.comboBox3.Name = "comboBox3";
               this.comboBox3.Size = new System.Drawing.Size(123, 24);
               this.comboBox3.TabIndex = 1;
               // 
               // comboBox2
               // 
               this.comboBox2.Location = new System.Drawing.Point(152, 48);
               this.comboBox2.Name = "comboBox2";
               this.comboBox2.Size = new System.Drawing.Size(200, 24);
               this.comboBox2.TabIndex = 5;
               // 
               // label15
               // 
               this.label15.Location = new System.Drawing.Point(8, 48);
               this.label15.Name = "label15";
               this.label15.Size = new System.Drawing.Size(144, 23);
               this.label15.TabIndex = 376;
               this.label15.Text = "Disinfection Method:";
               // 
               // comboBox1
               // 
               this.comboBox1.Location = new System.Drawing.Point(560, 45);
               this.comboBox1.Name = "comboBox1";
               this.comboBox1.Size = new System.Drawing.Size(136, 24);
               this.comboBox1.TabIndex = 7;
               // 
               // label14
               // 
               this.label14.Location = new System.Drawing.Point(402, 48);
               this.label14.Name = "label14";
               this.label14.Size = new System.Drawing.Size(152, 23);
               this.label14.TabIndex = 374;
               this.label14.Text = "Replacement Interval:";
               // 
               // label13
               // 
               this.label13.Location = new System.Drawing.Point(373, 17);
               this.label13.Name = "label13";
               this.label13.Size = new System.Drawing.Size(32, 23);
               this.label13.TabIndex = 372;
               this.label13.Text = "OS:";
               // 
               // groupBox2
               // 
               this.groupBox2.Controls.Add(this.checkBox5);
               this.groupBox2.Controls.Add(this.textBox5);
               this.groupBox2.Controls.Add(this.checkBox4);
               this.groupBox2.Controls.Add(this.checkBox3);
               this.groupBox2.Controls.Add(this.checkBox2);
               this.groupBox2.Controls.Add(this.checkBox1);
               this.groupBox2.Controls.Add(this.label17);
               this.groupBox2.Location = new System.Drawing.Point(0, 261);
               this.groupBox2.Name = "groupBox2";
               this.groupBox2.Size = new System.Drawing.Size(791, 99);
               this.groupBox2.TabIndex = 10;
               this.groupBox2.TabStop = false;
               // 
               // checkBox5
               // 
               this.checkBox5.Location = new System.Drawing.Point(16, 72);
               this.checkBox5.Name = "checkBox5";
               this.checkBox5.Size = new System.Drawing.Size(64, 21);
               this.checkBox5.TabIndex = 9;
               this.checkBox5.Text = "Other";
               this.checkBox5.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
               // 
               // textBox5
               // 
               this.textBox5.Location = new System.Drawing.Point(80, 70);
               this.textBox5.Name = "textBox5";
               this.textBox5.Size = new System.Drawing.Size(584, 22);
               this.textBox5.TabIndex = 9;
               // 
               // checkBox4
               // 
               this.checkBox4.Location = new System.Drawing.Point(288, 40);
               this.checkBox4.Name = "checkBox4";
               this.checkBox4.Size = new System.Drawing.Size(392, 24);
               this.checkBox4.TabIndex = 7;
               this.checkBox4.Text = "Releasing RX may cause more potential harm to Patient";
               this.checkBox4.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
               // 
               // checkBox3
               // 
               this.checkBox3.Location = new System.Drawing.Point(16, 40);
               this.checkBox3.Name = "checkBox3";
               this.checkBox3.Size = new System.Drawing.Size(224, 24);
               this.checkBox3.TabIndex = 5;
               this.checkBox3.Text = "Final RX was not determined";
               this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
               // 
               // checkBox2
               // 
               this.checkBox2.Location = new System.Drawing.Point(560, 16);
               this.checkBox2.Name = "checkBox2";
               this.checkBox2.Size = new System.Drawing.Size(208, 24);
               this.checkBox2.TabIndex = 3;
               this.checkBox2.Text = "More than 1 year since exam";
               this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
               // 
               // checkBox1
               // 
               this.checkBox1.Location = new System.Drawing.Point(328, 16);
               this.checkBox1.Name = "checkBox1";
               this.checkBox1.Size = new System.Drawing.Size(200, 24);
               this.checkBox1.TabIndex = 1;
               this.checkBox1.Text = "Fitting was not performed";
               this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
               // 
               // label17
               // 
               this.label17.Location = new System.Drawing.Point(8, 16);
               this.label17.Name = "label17";
               this.label17.Size = new System.Drawing.Size(312, 23);
               this.label17.TabIndex = 0;
               this.label17.Text = "CL Prescription is not being released because:";
               // 
               // txtLicNum
               // 
               this.txtLicNum.Location = new System.Drawing.Point(600, 376);
               this.txtLicNum.Name = "txtLicNum";
               this.txtLicNum.Size = new System.Drawing.Size(192, 22);
               this.txtLicNum.TabIndex = 16;
               // 
               // chkSignature
               // 
               this.chkSignature.AutoSize = true;
               this.chkSignature.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
               this.chkSignature.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
               this.chkSignature.Location = new System.Drawing.Point(808, 276);
               this.chkSignature.Name = "chkSignature";
               this.chkSignature.Size = new System.Drawing.Size(194, 18);
               this.chkSignature.TabIndex = 501;
               this.chkSignature.Text = "use Signature from Employee Page";
               this.chkSignature.UseVisualStyleBackColor = false;
               this.chkSignature.CheckedChanged += new System.EventHandler(this.chkSignature_CheckedChanged);
               // 
               // picSignature
               // 
               this.picSignature.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
               this.picSignature.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
               this.picSignature.Location = new System.Drawing.Point(106, 368);
               this.picSignature.Name = "picSignature";
               this.picSignature.Size = new System.Drawing.Size(310, 40);
               this.picSignature.TabIndex = 502;
               this.picSignature.TabStop = false;
               this.picSignature.Visible = false;
               // 
               // lblContact
               // 
               this.lblContact.Location = new System.Drawing.Point(11, 125);
               this.lblContact.Name = "lblContact";
               this.lblContact.Size = new System.Drawing.Size(56, 21);
               this.lblContact.TabIndex = 504;
               this.lblContact.Text = "Phone:";
               // 
               // mtbContact
               // 
               this.mtbContact.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
               this.mtbContact.Location = new System.Drawing.Point(80, 120);
               this.mtbContact.Mask = "(999) 000-0000";
               this.mtbContact.Name = "mtbContact";
               this.mtbContact.Size = new System.Drawing.Size(124, 26);
               this.mtbContact.TabIndex = 503;
               // 
               // printLabelBtn
               // 
               this.printLabelBtn.BackColor = System.Drawing.Color.Navy;
               this.printLabelBtn.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
               this.printLabelBtn.ForeColor = System.Drawing.Color.White;
               this.printLabelBtn.Location = new System.Drawing.Point(806, 218);
               this.printLabelBtn.Name = "printLabelBtn";
               this.printLabelBtn.Size = new System.Drawing.Size(138, 23);
               this.printLabelBtn.TabIndex = 505;
               this.printLabelBtn.Text = "Print Label";
               this.printLabelBtn.UseVisualStyleBackColor = false;
               this.printLabelBtn.Click += new System.EventHandler(this.printLabelBtn_Click);
               // 
               // printLabelFontBtn
               // 
               this.printLabelFontBtn.BackColor = System.Drawing.Color.Navy;
               this.printLabelFontBtn.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
               this.printLabelFontBtn.ForeColor = System.Drawing.Color.White;
               this.printLabelFontBtn.Location = new System.Drawing.Point(951, 218);
               this.printLabelFontBtn.Name = "printLabelFontBtn";
               this.printLabelFontBtn.Size = new System.Drawing.Size(50, 23);
               this.printLabelFontBtn.TabIndex = 506;
               this.printLabelFontBtn.Text = "Font";
               this.printLabelFontBtn.UseVisualStyleBackColor = false;
               this.printLabelFontBtn.Click += new System.EventHandler(this.printLabelFontBtn_Click);
               // 
               // label4
               // 
               this.label4.Location = new System.Drawing.Point(11, 93);
               this.label4.Name = "label4";
               this.label4.Size = new System.Drawing.Size(56, 23);
               this.label4.TabIndex = 368;
               this.label4.Text = "DOB:";
               // 
               // label8
               // 
               this.label8.Location = new System.Drawing.Point(304, 62);
               this.label8.Name = "label8";
               this.label8.Size = new System.Drawing.Size(68, 21);
               this.label8.TabIndex = 507;
               this.label8.Text = "Address:";
               // 
               // txtAddress1
               // 
               this.txtAddress1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
               this.txtAddress1.Location = new System.Drawing.Point(376, 57);
               this.txtAddress1.Name = "txtAddress1";
               this.txtAddress1.Size = new System.Drawing.Size(280, 26);
               this.txtAddress1.TabIndex = 508;
               // 
               // txtAddress2
               // 
               this.txtAddress2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
               this.txtAddress2.Location = new System.Drawing.Point(376, 82);
               this.txtAddress2.Name = "txtAddress2";
               this.txtAddress2.Size = new System.Drawing.Size(280, 26);
               this.txtAddress2.TabIndex = 509;
               // 
               // button1
               // 
               this.button1.BackColor = System.Drawing.Color.Navy;
               this.button1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
               this.button1.ForeColor = System.Drawing.Color.White;
               this.button1.Location = new System.Drawing.Point(808, 247);
               this.button1.Name = "button1";
               this.button1.Size = new System.Drawing.Size(138, 23);
               this.button1.TabIndex = 510;
               this.button1.Text = "Upload Portal";
               this.button1.UseVisualStyleBackColor = false;
               this.button1.Click += new System.EventHandler(this.button1_Click);
               // 
               // clFooter
               // 
               this.clFooter.Location = new System.Drawing.Point(14, 523);
               this.clFooter.Multiline = true;
               this.clFooter.Name = "clFooter";
               this.clFooter.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
               this.clFooter.Size = new System.Drawing.Size(937, 84);
               this.clFooter.TabIndex = 511;
               this.clFooter.LocationChanged += new System.EventHandler(this.clFooter_LocationChanged);
               this.clFooter.KeyUp += new System.Windows.Forms.KeyEventHandler(this.clFooter_KeyUp);
               // 
               // button2
               // 
               this.button2.BackColor = System.Drawing.Color.Navy;
               this.button2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
               this.button2.ForeColor = System.Drawing.Color.White;
               this.button2.Location = new System.Drawing.Point(957, 523);
               this.button2.Name = "button2";
               this.button2.Size = new System.Drawing.Size(38, 23);
               this.button2.TabIndex = 512;
               this.button2.Text = "F9";
               this.button2.UseVisualStyleBackColor = false;
               this.button2.Click += new System.EventHandler(this.button2_Click);
               // 
               // printPersPageCL
               // 
               this.AutoScaleBaseSize = new System.Drawing.Size(7, 15);
               this.AutoScroll = true;
               this.ClientSize = new System.Drawing.Size(1023, 564);
               this.Controls.Add(this.button2);
               this.Controls.Add(this.clFooter);
               this.Controls.Add(this.button1);
               this.Controls.Add(this.txtAddress2);
               this.Controls.Add(this.txtAddress1);
               this.Controls.Add(this.label8);
               this.Controls.Add(this.printLabelFontBtn);
               this.Controls.Add(this.printLabelBtn);
               this.Controls.Add(this.lblContact);
               this.Controls.Add(this.mtbContact);
               this.Controls.Add(this.txtCompanyInfo);
               this.Controls.Add(this.picSignature);
               this.Controls.Add(this.txtLicNum);
               this.Controls.Add(this.label5);
               this.Controls.Add(this.groupBox1);
               this.Controls.Add(this.groupBox2);
               this.Controls.Add(this.txtDOB);
               this.Controls.Add(this.label4);
               this.Controls.Add(this.label11);
               this.Controls.Add(this.label10);
               this.Controls.Add(this.btnPrint);
               this.Controls.Add(this.label7);
               this.Controls.Add(this.dateTimePicker3);
               this.Controls.Add(this.label6);
               this.Controls.Add(this.txtPatientName);
               this.Controls.Add(this.label3);
               this.Controls.Add(this.expDateTimePicker);
               this.Controls.Add(this.label2);
               this.Controls.Add(this.persDateTimePicker);
               this.Controls.Add(this.label1);
               this.Controls.Add(this.chkSignature);
               this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
               this.ForeColor = System.Drawing.SystemColors.InfoText;
               this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
               this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
               this.MaximizeBox = false;
               this.Name = "printPersPageCL";
               this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
               this.Text = "Print Prescription";
               this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.printPersPageCL_FormClosed);
               this.groupBox1.ResumeLayout(false);
               this.groupBox1.PerformLayout();
               this.groupBox2.ResumeLayout(false);
               this.groupBox2.PerformLayout();
               ((System.ComponentModel.ISupportInitialize) (this.picSignature)).EndInit();
               this.ResumeLayout(false);
               this.PerformLayout();
          }
     }
}
