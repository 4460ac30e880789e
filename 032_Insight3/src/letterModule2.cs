/*
 * Renders a chosen letter template for one patient and lets the user print it, preview it, export
 * it to RTF, XPS or Word, or save it as a patient file. The constructors build the field list and
 * hand off to init. init fills the letter combo box and selects a letter, whose
 * SelectedIndexChanged handler builds the template controls in panel2 and snapshots their text
 * into old_texts. init then runs redraw, which replaces each <pattern> placeholder with a value
 * from getPatValue. The text of linkLabel19 ("Show Values" or "Show Template") records whether
 * panel2 holds the template or the filled values, and showValues, redraw and
 * linkLabel19_LinkClicked switch between the two. Printing shares the page and richtexboxprint_num
 * counters across PrintPage calls, and audit data gathered while filling values collects in
 * alAddWrapLetter for the view, print and copy log entries.
 */
namespace Insight3
{
	using System;
	using System.Drawing;
	using System.Collections.Generic;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Text;
	using System.Windows.Forms;
	using Callaren;
	using normeto.libs;
	using normeto.word;
	using normeto.opti.utilities;

	public class letterModule2 : Form
	{
		private Button button1;
		private Button button2;
		private Button button3;
		private Button button4;
		private Button button5;
		private Button button6;
		private CheckBox checkBox1;
		private CheckBox checkBox2;
		private ComboBox comboBox1;
		private System.ComponentModel.Container components;
		/// <summary>
		/// Index into mc of the exam used for list-view checkboxes and, when displayOneExam is set,
		/// the only exam passed to value lookup; init resets it to 0 when out of range.
		/// </summary>
		public int current_mc;
		/// <summary>
		/// Read from the selected letter's XML; when true, getPatValue passes only mc[current_mc]
		/// instead of every component.
		/// </summary>
		public bool displayOneExam = false;
		public normeto.libs.Employee[] emps;
		public normeto.libs.FieldStr[] fs;
		/// <summary>
		/// When non-null, getPatValue reads every value from this XML instead of from patient, exam
		/// and insurance data.
		/// </summary>
		public string inputXML;
		public normeto.libs.Insurance[] ins;
		/// <summary>
		/// Character offset in a single rich text box where the next printed page begins; print_RTB
		/// advances it and resets it to 0 when the job ends.
		/// </summary>
		private int richtexboxprint_num = 0;
		private Label label1;
		private LinkLabel linkLabel1;
		private LinkLabel linkLabel19;
		public ListView lv;
		private normeto.libs.NORMETOAdmin admin;
		public normeto.libs.MedComp[] mc;
		private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapMc;
		/// <summary>
		/// Template text or RTF of each panel2 control, by the same index as panel2.Controls;
		/// entries for controls that are neither TextBox nor RichTextBox stay null.
		/// </summary>
		public string[] old_texts;
		public Patient p;
		/// <summary>
		/// Zero-based page about to print, shared by print_PrintPage and print_RTB and reset to 0
		/// after the last page.
		/// </summary>
		public int page;
		private Panel panel1;
		private Panel panel2;
		/// <summary>
		/// Printable items grouped per page, rebuilt at the start of each print job when page is 0.
		/// </summary>
		public List<List<printHelp>> printHelps;
		public WizControl[] wc;
		public WizField[] wf;
		private Button button7;
		public string xml;
		private normeto.libs.Field[] medFieldArray;
		private normeto.libs.DataBean.MedRecSettings medRecSettings;
		/// <summary>
		/// Audit data types merged from every non-empty value filled by redraw, which clears this
		/// field at its start.
		/// </summary>
		private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapLetter;
		/// <summary>
		/// Set just before the form is shown; its negation goes to getArrayListPH, so print-only
		/// runs lay out the panel with that flag true.
		/// </summary>
		private bool displayed = false;

		// Used by LinkedFields.cs
		private string[][] defs;

		// The list of images, keyed by file ID
		private Dictionary<Int32, System.Drawing.Image> listIM;

		// Constructor for when the Field info is available but need to add the DataActionType internal wrapper
		public letterModule2(normeto.libs.NORMETOAdmin _admin, normeto.libs.Field[] _fs, normeto.libs.MedComp[] _mc, normeto.libs.Patient p, int index, int _current_mc, string lettername, int show_dialog_print, normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapMc)
		{
			this.medFieldArray = _fs; // Set the patient field array here
			this.alAddWrapMc = alAddWrapMc;
			this.components = null;

			// fs is laid out as patient fields, then the four exam fields, then the given fields;
			// e.g. with 30, 4 and 10 entries, fs has 44 slots and _fs[0] lands at index 34.
			Field[] pfields = LinkedFields.getPatientFields(); // add exam & medical component implementation
			Field[] egfs = getPatExamFields();

			// Merge down to the FieldStr[]
			int fslength2 = _fs.Length + pfields.Length + egfs.Length;
			this.fs = new FieldStr[fslength2];
			for (int i = 0; i < pfields.Length; i++)
			{
				this.fs[i] = new FieldStr(pfields[i]);
			}
			for (int i = 0; i < egfs.Length; i++)
			{
				this.fs[i + pfields.Length] = new FieldStr(egfs[i]);
			}
			for (int i = 0; i < _fs.Length; i++)
			{
				FieldStr myfs = new FieldStr(_fs[i]);
				// Negative ids get the character 'a' appended to their string fid, e.g. "-2"
				// becomes "-2a", so they no longer equal the exam fields "-2", "-1" and "-13" when
				// getField matches by fid.
				if (_fs[i].fid < 0)
					myfs.fid = myfs.fid + 'a'; // fix for exam item 'Show On Letter' CVO-7 (add 'a' to fid, won't even save a lv containing an item with fid 'a12')
				this.fs[i + pfields.Length + egfs.Length] = myfs;
			}

			// init assigns this.fs again with the same merged array.
			init(_admin, this.fs, _mc, p, index, _current_mc, lettername, show_dialog_print);
		}

		// Constructor for when the Field info is available
		public letterModule2(normeto.libs.NORMETOAdmin _admin, FieldStr[] _fs, normeto.libs.MedComp[] _mc, normeto.libs.Patient p, int index, int _current_mc, string lettername, int show_dialog_print, normeto.libs.Field[] _medFieldArray, normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapMc)
		{
			// Takes an already converted FieldStr array, so no patient or exam fields are merged
			// in.
			this.medFieldArray = _medFieldArray; // Set the patient field array here
			this.alAddWrapMc = alAddWrapMc;
			init(_admin, _fs, _mc, p, index, _current_mc, lettername, show_dialog_print);
		}


		private void add_lv(object sender, EventArgs e)
		{
			// The "Add Item" button carries its ListView in Tag; storing it in lv lets
			// addtoListView, run later by the prompt's callback, know which list receives the
			// text.
			Control c = (Control)sender;
			this.lv = (ListView)c.Tag;
			admin_pu.find_admin_pu(this.admin, "Item to Add", "Enter the Item Text:", false, new EventHandler(this.addtoListView), false);
		}

		private void addtoListView(object sender, EventArgs e)
		{
			// The sender is a control inside the prompt, so its Parent is the admin_pu whose
			// textBox1 holds the entered item text.
			admin_pu par = (admin_pu)((Control)sender).Parent;
			this.lv.Items.Add(new ListViewItem(par.textBox1.Text));

			par.Close();
		}

		private void button1_Click(object sender, EventArgs e)
		{
			// Switches panel2 to filled values first, so the printout never shows raw
			// placeholders.
			this.showValues();
			try
			{
				// Starting at page 0 makes print_PrintPage rebuild the page layout for this job.
				this.page = 0;
				this.panel2.AutoScrollPosition = new Point(0, 0);
				var doc = new System.Drawing.Printing.PrintDocument();
				doc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.print_PrintPage);

				System.Drawing.Printing.PrinterSettings ps = this.admin.getPrinterSettings();
				// With no printer settings from admin, nothing is printed and no message appears.
				if (ps != null)
				{
					normeto.libs.AuditLog_RecordAction.convertAndAdd2(this.alAddWrapLetter, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
					doc.PrinterSettings = ps;
					doc.DefaultPageSettings = ps.DefaultPageSettings;
					CNIPrinter.FixFPU();

					// The preview dialog drives the same print_PrintPage handler as a direct
					// print.
					if (admin.getPrintPreview())
					{
						PrintPreviewDialog ppd = new PrintPreviewDialog();
						ppd.Document = doc;
						ppd.FormBorderStyle = FormBorderStyle.Fixed3D;
						ppd.AutoScale = true;
						ppd.Size = new Size(800, 600);
						ppd.ShowDialog();
					}
					else
					{
						doc.Print();
					}
				}
			}
			catch (System.Drawing.Printing.InvalidPrinterException)
			{
				Utilities.showInvalidPrinterMessageBox();
			}
			catch (Exception)
			{
				MessageBox.Show("Error sending information to Printer.", "Print Failure");
			}
		}

		private void button2_Click(object sender, EventArgs e)
		{
			this.showValues();
			string logoPath = null;
			// The logo is exported only when "do not print logo" is unchecked; if saveLogo fails
			// the path reverts to null and the export goes ahead without a logo.
			if (!this.checkBox1.Checked)
			{
				logoPath = NORMETOAdmin.rootDir + "/logo.img";
				if (!this.admin.saveLogo(logoPath))
				{
					logoPath = null;
				}
			}
			normeto.libs.AuditLog_RecordAction.convertAndAdd2(this.alAddWrapLetter, NORMETOAdmin.DataActionType.Copy, "Copying", "to Word file");
			ExportToWord etw = new ExportToWord();
			etw.sendToWord_Build(this.panel2, logoPath);
		}

		private void button3_Click(object sender, EventArgs e)
		{
			// Access level 0 asks for the master password, which editmode checks. Level 1 needs
			// the employee's admin-wizard permission and calls editmode with a null sender, which
			// skips the password check. Any other level does nothing.
			if (this.admin.getSecurityAccess() == 0)
				admin_pu.find_admin_pu(this.admin, "Only Administrators may edit the Letter Module.", "Please enter the Administrator Password:", true, new EventHandler(this.editmode), false);
			else if (this.admin.getSecurityAccess() == 1)
			{
				if (this.admin.currentEmp.getEditAdminWizard())
				{
					editmode(null, null);
				}
				else
					MessageBox.Show("The current user is not allowed to edit the Letter Module.", "This user cannot use the Admin Wizard");
			}
		}

		private void button4_Click(object sender, EventArgs e)
		{
			new add_file_pu(this.admin, this.p.getAcctid());
		}

		private void button5_Click(object sender, EventArgs e)
		{
			this.showValues();
			// A failure to create the temp directory is swallowed; createRTF then writes
			// letter.rtf there and the file name is passed to runThread.
			if (!Directory.Exists(NORMETOAdmin.rootDir + "/temp"))
			{
				try
				{
					Directory.CreateDirectory(NORMETOAdmin.rootDir + "/temp");
				}
				catch (Exception) { }
			}
			string fileName = NORMETOAdmin.rootDir + "/temp/letter.rtf";
			normeto.libs.AuditLog_RecordAction.convertAndAdd2(this.alAddWrapLetter, NORMETOAdmin.DataActionType.Copy, "Copying", "to RTF file");
			NORMETOAdmin.createRTF(this.panel2, fileName);
			NORMETOAdmin.runThread(fileName, null);
		}

		private void button6_Click(object sender, EventArgs e) // save RTF
		{
			this.showValues();
			normeto.libs.AuditLog_RecordAction.convertAndAdd2(this.alAddWrapLetter, NORMETOAdmin.DataActionType.Copy, "Copying", "to RTF file");
			if (!Directory.Exists(NORMETOAdmin.rootDir + "/temp"))
			{
				try
				{
					Directory.CreateDirectory(NORMETOAdmin.rootDir + "/temp");
				}
				catch (Exception) { }
			}
			string fileName = NORMETOAdmin.rootDir + "/temp/letter.rtf";
			// The file dialog opens only when createRTF returns non-null, and this form closes
			// once that dialog returns.
			if (NORMETOAdmin.createRTF(this.panel2, fileName) != null)
			{
				add_file_pu pu = new add_file_pu(this.admin, this.p.getAcctid(), fileName, null);
				pu.BringToFront();
				pu.TopMost = true;
				// ShowDialog cannot be called on a form that is already visible, so it is hidden
				// first.
				pu.Visible = false;
				pu.ShowDialog();
				this.Close();
			}
		}

		private void changeSex()
		{
			if (this.p != null)
			{
				// Swaps pronouns in every panel2 control, using Rtf for rich text boxes. The
				// Replace calls are chained, so for a female patient " hers " becomes " his " and
				// then " her ", and " His " ends as " Her ".
				for (int i = 0; i < this.panel2.Controls.Count; i++)
				{
					Control c = this.panel2.Controls[i];
					string s = c.Text;

					if (c is RichTextBox)
					{
						s = ((RichTextBox)c).Rtf;
					}

					if (this.p.patient_sex == 'F')
					{
						s = s.Replace(" hers ", " his ").Replace(" Hers ", " His ").Replace(" His ", " Her ").Replace(" his ", " her ").Replace(" he ", " she ").Replace(" He ", " She ").Replace(" Himself ", " Herself ").Replace(" himself ", " herself ");
					}
					else
					{
						s = s.Replace(" her ", " his ").Replace(" she", " he ").Replace(" Her ", " His ").Replace(" She ", " He ").Replace(" Herself ", " Himself ").Replace(" herself ", " himself ");
					}

					if (c is RichTextBox)
					{
						((RichTextBox)c).Rtf = s;
					}
					else
					{
						c.Text = s;
					}
				}
			}
		}

		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The panel is rebuilt from scratch; when the selection is the "No Letters"
			// placeholder string, it stays empty.
			this.panel2.Controls.Clear();

			object o = this.comboBox1.SelectedItem;
			if (o is LetterMod)
			{
				LetterMod lm = (LetterMod)o;
				int index = lm.index;
				this.wc = this.admin.getPostLetterWC(index);
				this.xml = this.admin.getPostLetterXML(index);
				this.checkBox1.Checked = CNIcomponent.getBoolFromXML(this.xml, LetterMod.doNotPrintLogo);
				this.checkBox2.Checked = CNIcomponent.getBoolFromXML(this.xml, LetterMod.printHeader);
				this.displayOneExam = CNIcomponent.getBoolFromXML(this.xml, LetterMod.displayOne);
				this.wf = this.admin.getPostLetterWF(index);

				// Each template control is added to panel2 and gets its stored text from the
				// letter XML, keyed by its fid.
				for (int i = 0; i < this.wc.Length; i++)
				{
					Control cc = this.wc[i].getControl(true);
					string fid = this.wc[i].fid.ToString();
					this.panel2.Controls.Add(cc);
					if (cc is ListView)
					{
						WizControl.setListViewText((ListView)cc, CNIcomponent.getStrFromXML(this.xml, fid));

						// Places an "Add Item" button 2 pixels right of the list, with Tag
						// pointing back to the list for add_lv.
						Button b = new Button();
						b.Text = "Add Item";
						b.Width = 80;
						b.Location = new Point(cc.Location.X + cc.Width + 2, cc.Location.Y);
						b.Tag = cc;
						b.Click += new EventHandler(this.add_lv);
						this.panel2.Controls.Add(b);
					}
					else if (cc is RichTextBox)
					{
						// RTF that fails to load is ignored, leaving the box without that content.
						try
						{
							((RichTextBox)cc).Rtf = CNIcomponent.getStrFromXML(this.xml, fid);
						}
						catch (Exception) { }
					}
					else
					{
						cc.Text = CNIcomponent.getStrFromXML(this.xml, fid);
					}
				}
				// The snapshot covers every control in panel2, including the Add Item buttons, so
				// its indexes stay aligned with panel2.Controls for as long as the set of controls
				// is unchanged.
				int count = this.panel2.Controls.Count;
				this.old_texts = new string[count];
				for (int i = 0; i < this.old_texts.Length; i++)
				{
					Control cc = this.panel2.Controls[i];
					if (cc is TextBox)
						this.old_texts[i] = cc.Text;
					else if (cc is RichTextBox)
						this.old_texts[i] = ((RichTextBox)cc).Rtf;
				}
				// The panel now holds the template, so the link offers to show values.
				this.linkLabel19.Text = "Show Values";
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void editmode(object sender, EventArgs e)
		{
			// A null sender means the caller already checked permission. Otherwise the prompt text
			// must equal the company master password, and a wrong entry leaves the prompt open
			// with an error.
			if (sender != null && !((admin_pu)((Control)sender).Parent).textBox1.Text.Equals(this.admin.getComp().mpassword))
			{
				((admin_pu)((Control)sender).Parent).label1.Text = "Invalid Master Password";
			}
			else
			{
				if (sender != null)
					((admin_pu)((Control)sender).Parent).Close();
				object o = this.comboBox1.SelectedItem;
				// Opens the wizard on the selected letter or, when nothing real is selected, on a
				// new one from createLetterMod, then closes this form.
				if (o is LetterMod)
				{
					new letterModule_wiz(this.admin, this.fs, this.xml, this.mc, this.p, (LetterMod)o, this.current_mc, this.medFieldArray, this.medRecSettings, this.alAddWrapMc);
				}
				else
				{
					LetterMod lm = this.admin.createLetterMod();
					new letterModule_wiz(this.admin, this.fs, this.xml, this.mc, this.p, lm, this.current_mc, this.medFieldArray, this.medRecSettings, this.alAddWrapMc);
				}
				this.Close();
			}
		}

		/*
		 * Returns the employee with the given id from the cached list of employees,
		 * loading the list on first use. An empty employee is returned when none matches.
		 */
		public virtual normeto.libs.Employee getEmp(Int32 empid)
		{
			// Ids 0 and -1 count as no employee and never trigger the load; the full list is
			// fetched once and reused.
			if (empid != 0 && empid != -1)
			{
				if (this.emps == null)
				{
					this.emps = this.admin.getAllEmps(false);
				}

				for (int i = 0; i < this.emps.Length; i++)
				{
					if (empid == this.emps[i].empid)
					{
						return this.emps[i];
					}
				}
			}

			return new Employee();
		}

		// Added for exam and patient module
		public virtual string getField(string fid)
		{
			// Linear search by string fid over the merged field list; redraw uses the result to
			// label blank fields.
			for (int i = 0; i < this.fs.Length; i++)
			{
				if (string.Equals(fid, this.fs[i].fid))
				{
					return this.fs[i].ToString();
				}
			}
			return "Unknown Field";
		}

		private Insurance getInsurance(Int32 insid)
		{
			// Id 0 returns null without loading; the list loads once, and an id that matches
			// nothing also returns null.
			if (insid != 0)
			{
				if (this.ins == null)
				{
					this.ins = this.admin.getInsurances();
				}

				for (int i = 0; i < this.ins.Length; i++)
				{
					if (insid == this.ins[i].insid)
					{
						return this.ins[i];
					}
				}
			}

			return null;
		}

		// Added for exam and patient module
		// Returns a normeto.libs.Field[] for this printing
		public static Field[] getPatExamFields()
		{
			// A fixed list with ids -2, -1, -13 and 0; id 0 pairs with getPatValue, which looks up
			// fid "0" by its pattern instead.
			int siz = 4;
			Field[] fa = new Field[siz];
			fa[0] = new Field(-2, false, 0, 0, 0, "Exam Date", false);
			fa[1] = new Field(-1, false, 0, 0, 0, "Exam Doctor", false);
			fa[2] = new Field(-13, false, 0, 0, 0, "Exam Doctor (first last)", false); // Doctor name fields no longer mean first+last
			fa[3] = new Field(0, false, 0, 0, 0, "Blank", false);

			return fa;
		}

		public virtual string getPatValue(WizField wf, normeto.libs.DataBean.MedRecSettings medRecSettings, out normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap)
		{
			// Assigned first so the out value is set on the inputXML path too.
			alAddWrap = null;
			// this.inputXML is set from the outside
			if (this.inputXML != null)
			{
				// For fid 0 the value is looked up by its pattern
				if (string.Equals(wf.fid, "0"))
				{
					return CNIcomponent.getStrFromXML(this.inputXML, wf.pattern);
				}
				else
					return CNIcomponent.getStrFromXML(this.inputXML, wf.fid);
			}
			else
			{
				normeto.libs.MedComp[] mcs = this.mc;
				// The length check keeps mc[current_mc] from being read on an empty array.
				if (displayOneExam && mc.Length > 0) // fix to work on next/back button CVO-48482
				{
					mcs = new MedComp[] { mc[current_mc] };
				}

				// Set up values for factor infos, used by GridFields in LinkedFields.cs
				if (this.defs == null)
					this.defs = this.admin.readPatientDefaults();

				// Get the cached value 
				if (medRecSettings == null)
					medRecSettings = normeto.libs.DataBean.getMedRecSettings();

				// Passes the first component's employee (or null when none), the six insurance
				// slots 0 to 5, and the referral and primary-care referral details; alAddWrap is
				// an out argument three times, so the caller receives whatever the last call
				// writes.
				return LinkedFields.getPatientValue(wf.fid,
				                                    this.p,
				                                    normeto.opti.utilities.NORMETOArray.NotNullOrEmpty<MedComp>(mcs) ? getEmp(mcs[0].empid) : null,
				                                    mcs,
				                                    getInsurance(p.getInsuranceNameWithPlan(0)),
				                                    getInsurance(p.getInsuranceNameWithPlan(1)),
				                                    getInsurance(p.getInsuranceNameWithPlan(2)),
				                                    LinkedFields.getProRefInfo(this.p.acctid, p.getReferral(), defs, true, out alAddWrap),  // GDR-21042: Added referral details support
				                                    admin,
				                                    getInsurance(this.p.getInsuranceNameWithPlan(3)), getInsurance(this.p.getInsuranceNameWithPlan(4)), getInsurance(this.p.getInsuranceNameWithPlan(5)),
				                                    LinkedFields.getProRefInfo(this.p.acctid, p.getValue(Patient.pfields.primaryCareDoc), defs, false, out alAddWrap), this.medFieldArray, // GDR-21042: Added referral details support
				                                    new Field.gridExportTextDelegate(GridField.getExportText),
				                                    true, medRecSettings, (LinkedFields.CustomString_DataContainer)null, out alAddWrap);
			}
		}

		private void init(normeto.libs.NORMETOAdmin _admin, normeto.libs.FieldStr[] _fs, normeto.libs.MedComp[] _mc, Patient p, int index, int _current_mc, string lettername, int show_dialog_print)
		{
			this.admin = _admin;
			this.InitializeComponent();
			normeto.opti.utilities.CrystalGUI.updateGUIcolors(this);

			this.mc = _mc;
			this.p = p;
			this.fs = _fs;
			this.current_mc = _current_mc;
			// e.g. with 3 components and current_mc 5, the letter starts at component 0; mc must
			// not be null here.
			if (this.current_mc >= this.mc.Length)
			{
				this.current_mc = 0;
			}
			LetterMod[] lms = this.admin.getLetterMod();
			if (lms.Length != 0)
			{
				// The combo box is sorted, so indexes are re-read from the items. Setting
				// SelectedIndex fires comboBox1_SelectedIndexChanged, which builds panel2.
				this.comboBox1.Items.AddRange(lms);
				for (int i = 0; i < lms.Length; i++)
				{
					if (((LetterMod)this.comboBox1.Items[i]).index == index)
					{
						this.comboBox1.SelectedIndex = i;
						break;
					}
				}
			}
			else
			{
				// Output actions are disabled, but the Admin Wizard stays enabled so editmode can
				// create a first letter.
				this.comboBox1.Items.Add("No Letters in DataBase");
				this.linkLabel19.Enabled = false;
				this.linkLabel1.Enabled = false;
				this.button1.Enabled = false;
				this.button2.Enabled = false;
				this.button4.Enabled = false;
			}
			if (this.comboBox1.SelectedIndex == -1 && this.comboBox1.Items.Count > 0)
			{
				this.comboBox1.SelectedIndex = 0;
			}

			// A matching display name overrides the selection chosen by index.
			if (lettername != null)
			{
				this.setLetter(lettername);
			}
			this.redraw();

			// 1 shows the form modally and 0 modelessly; any other value prints straight away and
			// closes the form unseen.
			if (show_dialog_print == 1)
			{
				this.displayed = true;
				this.ShowDialog();
			}
			else if (show_dialog_print == 0)
			{
				this.displayed = true;
				this.Show();
			}
			else
			{
				this.button1_Click(null, null);
				this.Close();
			}
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(letterModule2));
			this.button1 = new Button();
			this.panel1 = new Panel();
			this.button6 = new Button();
			this.button5 = new Button();
			this.linkLabel1 = new LinkLabel();
			this.linkLabel19 = new LinkLabel();
			this.button2 = new Button();
			this.comboBox1 = new ComboBox();
			this.label1 = new Label();
			this.button3 = new Button();
			this.button4 = new Button();
			this.checkBox1 = new CheckBox();
			this.checkBox2 = new CheckBox();
			this.panel2 = new Panel();
			this.button7 = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.BackColor = System.Drawing.Color.FromArgb(0, 0, 192);
			this.button1.ForeColor = Color.White;
			this.button1.Location = new Point(487, 0);
			this.button1.Name = "button1";
			this.button1.Size = new Size(64, 23);
			this.button1.TabIndex = 4;
			this.button1.Text = "Print";
			this.button1.UseVisualStyleBackColor = false;
			this.button1.Click += new EventHandler(this.button1_Click);
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right);
			this.panel1.AutoScroll = true;
			this.panel1.BackColor = System.Drawing.Color.LightSteelBlue;
			this.panel1.Controls.Add(this.button7);
			this.panel1.Controls.Add(this.button1);
			this.panel1.Controls.Add(this.button6);
			this.panel1.Controls.Add(this.button5);
			this.panel1.Controls.Add(this.linkLabel1);
			this.panel1.Controls.Add(this.linkLabel19);
			this.panel1.Controls.Add(this.button2);
			this.panel1.Controls.Add(this.comboBox1);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.button3);
			this.panel1.Controls.Add(this.button4);
			this.panel1.Controls.Add(this.checkBox1);
			this.panel1.Controls.Add(this.checkBox2);
			this.panel1.Location = new Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(847, 51);
			this.panel1.TabIndex = 0;
			// 
			// button6
			// 
			this.button6.BackColor = System.Drawing.Color.FromArgb(0, 0, 192);
			this.button6.ForeColor = Color.White;
			this.button6.Location = new Point(747, 22);
			this.button6.Name = "button6";
			this.button6.Size = new Size(88, 23);
			this.button6.TabIndex = 9;
			this.button6.Text = "Save RTF";
			this.button6.UseVisualStyleBackColor = false;
			this.button6.Click += new EventHandler(this.button6_Click);
			// 
			// button5
			// 
			this.button5.BackColor = System.Drawing.Color.FromArgb(0, 0, 192);
			this.button5.ForeColor = Color.White;
			this.button5.Location = new Point(653, 22);
			this.button5.Name = "button5";
			this.button5.Size = new Size(88, 23);
			this.button5.TabIndex = 8;
			this.button5.Text = "Create RTF";
			this.button5.UseVisualStyleBackColor = false;
			this.button5.Click += new EventHandler(this.button5_Click);
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new Point(326, 10);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new Size(66, 13);
			this.linkLabel1.TabIndex = 2;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Input Values";
			this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// linkLabel19
			// 
			this.linkLabel19.AutoSize = true;
			this.linkLabel19.Location = new Point(398, 10);
			this.linkLabel19.Name = "linkLabel19";
			this.linkLabel19.Size = new Size(69, 13);
			this.linkLabel19.TabIndex = 3;
			this.linkLabel19.TabStop = true;
			this.linkLabel19.Text = "Show Values";
			this.linkLabel19.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel19_LinkClicked);
			// 
			// button2
			// 
			this.button2.BackColor = System.Drawing.Color.FromArgb(0, 0, 192);
			this.button2.ForeColor = Color.White;
			this.button2.Location = new Point(653, 0);
			this.button2.Name = "button2";
			this.button2.Size = new Size(88, 23);
			this.button2.TabIndex = 5;
			this.button2.Text = "Send to Word";
			this.button2.UseVisualStyleBackColor = false;
			this.button2.Click += new EventHandler(this.button2_Click);
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox1.Location = new Point(83, 14);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new Size(144, 21);
			this.comboBox1.Sorted = true;
			this.comboBox1.TabIndex = 0;
			this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new Point(6, 17);
			this.label1.Name = "label1";
			this.label1.Size = new Size(100, 23);
			this.label1.TabIndex = 1;
			this.label1.Text = "Type Of Letter";
			// 
			// button3
			// 
			this.button3.BackColor = System.Drawing.Color.FromArgb(0, 0, 192);
			this.button3.ForeColor = Color.White;
			this.button3.Location = new Point(232, 12);
			this.button3.Name = "button3";
			this.button3.Size = new Size(88, 24);
			this.button3.TabIndex = 1;
			this.button3.Text = "Admin Wizard";
			this.button3.UseVisualStyleBackColor = false;
			this.button3.Click += new EventHandler(this.button3_Click);
			// 
			// button4
			// 
			this.button4.BackColor = System.Drawing.Color.FromArgb(0, 0, 192);
			this.button4.ForeColor = Color.White;
			this.button4.Location = new Point(747, 0);
			this.button4.Name = "button4";
			this.button4.Size = new Size(88, 23);
			this.button4.TabIndex = 6;
			this.button4.Text = "Save Letter";
			this.button4.UseVisualStyleBackColor = false;
			this.button4.Click += new EventHandler(this.button4_Click);
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
			this.checkBox1.Location = new Point(420, 26);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new Size(102, 17);
			this.checkBox1.TabIndex = 7;
			this.checkBox1.Text = "do not print logo";
			this.checkBox1.UseVisualStyleBackColor = true;
			// 
			// checkBox2
			// 
			this.checkBox2.AutoSize = true;
			this.checkBox2.Location = new Point(528, 26);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new Size(119, 17);
			this.checkBox2.TabIndex = 10;
			this.checkBox2.Text = "print invoice header";
			this.checkBox2.UseVisualStyleBackColor = true;
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(
				System.Windows.Forms.AnchorStyles.Top 
				| System.Windows.Forms.AnchorStyles.Bottom
				| System.Windows.Forms.AnchorStyles.Left 
				| System.Windows.Forms.AnchorStyles.Right));
			this.panel2.AutoScroll = true;
			this.panel2.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.panel2.Location = new Point(0, 45);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(847, 577);
			this.panel2.TabIndex = 7;
			// 
			// button7
			// 
			this.button7.BackColor = System.Drawing.Color.FromArgb(0, 0, 192);
			this.button7.ForeColor = Color.White;
			this.button7.Location = new Point(559, 0);
			this.button7.Name = "button7";
			this.button7.Size = new Size(88, 23);
			this.button7.TabIndex = 11;
			this.button7.Text = "Print to XPS";
			this.button7.UseVisualStyleBackColor = false;
			this.button7.Click += new EventHandler(this.button7_Click);
			// 
			// letterModule2
			// 
			this.AccessibleRole = AccessibleRole.None;
			this.AutoScaleBaseSize = new Size(5, 13);
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.ClientSize = new Size(847, 622);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.ForeColor = SystemColors.InfoText;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "letterModule2";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Patient Letters";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
		}

		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Cache the settings so they are only loaded once
			if (this.medRecSettings == null)
				this.medRecSettings = normeto.libs.DataBean.getMedRecSettings();

			// Settings are cached in the field so repeated clicks do not reload them.
			new letterModule_pu(this, medRecSettings, this.wf);
		}

		private void linkLabel19_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// "Show Values" means the panel holds the template, so redraw fills it; otherwise the
			// template text is restored from old_texts.
			if (this.linkLabel19.Text.Equals("Show Values"))
			{
				this.redraw();
			}
			else
			{
				this.linkLabel19.Text = "Show Values";
				// Only TextBox and RichTextBox contents are restored; list-view check states set
				// by redraw remain, and panel2 must still hold at least old_texts.Length controls.
				for (int i = 0; i < this.old_texts.Length; i++)
				{
					Control cc = this.panel2.Controls[i];
					if (cc is TextBox)
						cc.Text = this.old_texts[i];
					else if (cc is RichTextBox)
						((RichTextBox)cc).Rtf = this.old_texts[i];
				}
			}
		}

		public virtual void print_RTB(NORMETORichTextBox crtb, System.Drawing.Printing.PrintPageEventArgs e, float marginleft, float margintop)
		{
			int ex = this.richtexboxprint_num;
			// Print returns the offset after the last character that fit above a limit 50 units
			// over the page's bottom margin.
			this.richtexboxprint_num = crtb.Print(e.Graphics, marginleft, margintop, this.richtexboxprint_num, e.MarginBounds.Bottom - 50);
			// Another page is requested only if text remains and this page made progress, so a
			// page that prints nothing ends the job.
			if (this.richtexboxprint_num < crtb.TextLength && (ex != this.richtexboxprint_num))
			{
				bool finished = false;
				// On the first page, a trial print to the form's own Graphics from the new offset
				// checks whether more text would fit; if the offset does not move, the job ends.
				if (ex == 0)
				{
					Graphics g = this.CreateGraphics();
					int er = crtb.Print(g, marginleft, margintop, this.richtexboxprint_num, e.MarginBounds.Bottom - 50);
					finished = (er == this.richtexboxprint_num);
				}
				if (!finished)
				{
					e.HasMorePages = true;
					this.page++;
					return;
				}
			}
			// Resetting both counters readies the next print job.
			e.HasMorePages = false;
			this.richtexboxprint_num = 0;
			this.page = 0;
		}

		public virtual void print_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			Graphics g = e.Graphics;
			float margintop = 40;
			string val = NORMETOAdmin.getIniValue("LetterMarginTop");
			// An unparsable ini value leaves margintop at 0, because TryParse zeroes its out
			// argument on failure.
			if (!string.IsNullOrEmpty(val))
				float.TryParse(val, out margintop);

			// The page layout and header are built only on the first page of each job.
			if (this.page == 0)
			{
				richtexboxprint_num = 0;

				List<List<printHelp>> tempPrintHelps =
					recPage_print.getArrayListPH(e.Graphics, this.panel2, 1, false, false, !this.displayed);
				printHelps = tempPrintHelps; 

				if (!this.checkBox1.Checked || this.checkBox2.Checked)
				{
					// Printing a logo or invoice header pushes the content down, e.g. a top margin
					// of 40 becomes 145.
					margintop += 105;
					if (!this.checkBox1.Checked)
					{
						byte[] logo = this.admin.getCompLogo(this.admin.locid);
						if (logo != null && logo.Length > 0)
						{
							g.DrawImage(Image.FromStream(new MemoryStream(logo)), 275, 40, 263, 100);
						}
					}
					if (this.checkBox2.Checked)
					{
						normeto.libs.Invoice_View iv = this.admin.getInvoiceView(this.admin.locid);
						if (iv != null)
						{
							CNIPrinter.printHeader(g, iv, null);
						}
					}
				}
			}

			// A letter made of one rich text box pages by character offset through print_RTB; any
			// other layout pages through printHelps.
			if (this.panel2.Controls.Count == 1 && this.panel2.Controls[0] is NORMETORichTextBox)
			{
				this.print_RTB((NORMETORichTextBox)this.panel2.Controls[0], e, 20, margintop);
			}
			else
			{
				// Page numbers appear from the second page on, printed as page + 1.
				if (this.page != 0)
					g.DrawString(System.Convert.ToString(page + 1), this.panel2.Font, Brushes.Black, 420, 1000);

				List<printHelp> phs = this.printHelps[this.page];
				float marginTop = 0;
				for (int i = 0; i < phs.Count; i++)
				{
					printHelp ph = phs[i];
					if (i == 0)
					{
						// The first item's Y becomes the base that every item on this page is
						// printed against.
						marginTop = ph.getY();
					}
                        
					ph.print(g, 20, marginTop, margintop);
				}
				this.page++;
				// HasMorePages stays false after the last page, and page returns to 0.
				if (this.page < this.printHelps.Count)
				{
					e.HasMorePages = true;
				}
				else
				{
					this.page = 0;
				}
			}            
		}

		public virtual void redraw()
		{
			// When values are already shown, this call restores the template instead of filling
			// values again.
			if (string.Equals(this.linkLabel19.Text, "Show Template"))
			{
				this.linkLabel19_LinkClicked(null, null);
			}
			else
			{
				StringBuilder missing = new StringBuilder();
				alAddWrapLetter = null; // Clear "global" variable
				if (this.wf != null)
				{
					// Use the cached MedRecSettings - don't get the settings every time this function gets called (CVO-61819)
					if (medRecSettings == null)
						medRecSettings = normeto.libs.DataBean.getMedRecSettings();

					for (int i = 0; i < this.wf.Length; i++)
					{
						WizField cur = this.wf[i];
						string val = null;

						normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap = null;
						// Audit types are merged only from values that are not empty.
						val = this.getPatValue(cur, medRecSettings, out alAddWrap); // Should be thread-safe (because from an instance function we can modify an instance variable)
						if (!string.IsNullOrEmpty(val)) normeto.libs.AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref this.alAddWrapLetter, alAddWrap);

						if (val == null)
						{
							val = "";
						}
						// A blank or null value still replaces its placeholder, and the pattern
						// and field name go into the warning list.
						if (string.Equals(val, ""))
						{
							missing.Append(cur.pattern).Append(" ").Append(this.getField(cur.fid)).AppendLine();
						}
						for (int j = 0; j < this.panel2.Controls.Count; j++)
						{
							Control cc = this.panel2.Controls[j];
							if (cc is TextBox)
							{
								// e.g. pattern "Name" replaces every "<Name>"; in RTF, line breaks
								// in the value become \par so they survive as paragraphs.
								string text = cc.Text.Replace('<' + cur.pattern + '>', val);
								cc.Text = text;

							}
							else if (cc is RichTextBox)
							{
								RichTextBox rtb = (RichTextBox)cc;
								string text = rtb.Rtf.Replace('<' + cur.pattern + '>', val.Replace("\r\n", "\\par\r\n"));
								rtb.Rtf = text;
							}
						}
					}
				}

				// Done after alAddWrapLetter is cleared so no extra useless types are added
				normeto.libs.AuditLog_RecordAction.convertAndAdd2(this.alAddWrapLetter, NORMETOAdmin.DataActionType.View, "Displaying", null);

				// In list views, subitem 1 holds a numeric item id; its check state comes from the
				// current component, and ids of 0 or non-numeric text are skipped.
				for (int j = 0; j < this.panel2.Controls.Count; j++)
				{
					if (this.panel2.Controls[j] is ListView)
					{
						ListView lv = (ListView)this.panel2.Controls[j];
						for (int i = 0; i < lv.Items.Count; i++)
							if (lv.Items[i].SubItems.Count > 1)
							{
								Int32 item = 0;
								Int32.TryParse(lv.Items[i].SubItems[1].Text, out item);
								// get the current MedComp value
								if (item != 0 && current_mc < mc.Length)
									lv.Items[i].Checked = mc[current_mc].getBoolValue(item);
							}
					}

					int pictext = -1;
					if (this.panel2.Controls[j] is RichTextBox)
					{
						RichTextBox rtb = (RichTextBox)this.panel2.Controls[j];
						string rtf = rtb.Rtf;
						// Each "[Picture...]" token is replaced by an embedded PNG picture group,
						// and the search repeats until none remain.
						do
						{
							pictext = rtf.IndexOf("[Picture");
							if (pictext != -1)
							{
								int index = rtf.IndexOf("]", pictext);
								normeto.opti.utilities.Logger.Write("pictext" + pictext + " " + index);
								if (index != -1)
								{
									string fileID = rtf.Substring(pictext, index - pictext + 1);
									normeto.opti.utilities.Logger.Write(fileID);

									// The id text is everything after the first 9 characters of
									// the token, without the closing bracket, and parseIdStr
									// splits it into a file id and a rec-page picture id.
									int[] dataFromID = CNIPictureBox.parseIdStr(fileID.Substring(9, fileID.Length - 10));
									int fid = dataFromID[0];
									int recPagePicID = dataFromID[1];

									Image pic = null;

									// fid is the file ID to the medical records tab
									// recPagePicID is the file ID to the rec page screen
									if (fid != 0)
									{
										pic = this.getImage(fid);
									}
									else
									{
										// The last digit selects the picture type, and org is 1
										// when the tens part is 2 or the version is Applications;
										// e.g. 23 gives type 3 and org 1.
										int type = recPagePicID % 10;
										int org;
										if (recPagePicID / 10 != 2 && CrystalGUI.currentVersion != CrystalGUI.Version.Applications)
											org = 0;
										else
											org = 1;
										pic = recPage_pic.getImage(type, (recPage_pic.PicType)org);
									}

									MemoryStream im = new MemoryStream();
									pic.Save(im, ImageFormat.Png);
									im.Position = 0;
									// The image bytes go into the RTF as lowercase hex digits
									// inside a \pict\pngblip group.
									string b64 = "{\\pict\\pngblip\\picw10449\\pich3280\\picwgoal5924\\pichgoal1860 " + BitConverter.ToString(im.ToArray()).Replace("-", string.Empty).ToLower() + '}';
									rtf = rtf.Replace(fileID, b64);
									im.Dispose();
								}
							}
						} while (pictext != -1);
                        
						try
						{
							// A copy of the processed RTF is written to rootDir; each rich text
							// box overwrites it, and write errors are ignored.
							System.IO.File.WriteAllText(NORMETOAdmin.rootDir + "/letter.rtf", rtf);
						}
						catch (Exception) { }
						rtb.Rtf = rtf;
					}
				}
				this.linkLabel19.Text = "Show Template";
				// Lists every blank field in one message after the panel has been filled.
				if (!string.Equals(missing.ToString(), ""))
				{
					missing.Insert(0, "Some Fields are blank, please make sure they will not be a problem.\r\nMissing:\r\n");
					CustomMessageBox.ShowBox("Missing Fields", missing.ToString(), new string[] { "OK" }, 0, 500, true);
				}
			}
		}

		// Function to get the image from the stream and store the image so the image doesn't need
		// to be streamed and constructed multiple times
		private Image getImage(Int32 fid)
		{
			// Caches images by file id; the dictionary is created on first use.
			if (this.listIM == null)
				this.listIM = new Dictionary<Int32, Image>();

			if (this.listIM.ContainsKey(fid))
			{
				// Key already exists, so we can return it
				return this.listIM[fid];
			}
			else
			{
				// Image needs to be constructed
				// Get the file
				normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap = null;
				normeto.libs.File f = this.admin.getMedRecImage(p.getAcctid(), fid, out alAddWrap);

				// Missing files and files stored as a location only return null and are not
				// cached, so they are fetched again on the next call.
				if (f == null || f.storeLocationOnly == 1)
				{
					return null;
				}
				else
				{
					listIM.Add(fid, Image.FromStream(new MemoryStream(f.data)));

					return this.listIM[fid];
				}
			}
		}

		private void showValues()
		{
			// Acts only while the template is shown; if values are already shown, nothing changes.
			if (this.linkLabel19.Text == "Show Values")
			{
				this.linkLabel19_LinkClicked(null, null);
			}
		}

		private void setLetter(string val)
		{
			// Matches by display text; with no match, the current selection stays.
			for (int i = 0; i < this.comboBox1.Items.Count; i++)
			{
				if (string.Equals(val, this.comboBox1.Items[i].ToString()))
				{
					this.comboBox1.SelectedIndex = i;
					return;
				}
			}
		}

		private void button7_Click(object sender, EventArgs e)
		{
			this.showValues();
			SaveFileDialog save = new SaveFileDialog();
			save.AddExtension = true;
			save.CheckPathExists = true;

			save.Filter = "XPS Document (*.xps)|*.xps";
			save.InitialDirectory = NORMETOAdmin.rootDir;
			save.FileName = "letter.xps";

			if (save.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// The print is logged as soon as a file is chosen, before the XPS printer is
				// looked up.
				normeto.libs.AuditLog_RecordAction.convertAndAdd2(this.alAddWrapLetter, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
				this.page = 0;
				this.panel2.AutoScrollPosition = new Point(0, 0);
				var doc = new System.Drawing.Printing.PrintDocument();
				doc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.print_PrintPage);
				CNIPrinter.FixFPU();

				System.Drawing.Printing.PrinterSettings ps = NORMETOAdmin.getXpsPrinterSettings();
				if (ps != null)
				{
					// The page settings are copied before file output is switched on; the job is
					// then written to the chosen file through print_PrintPage.
					doc.DefaultPageSettings = ps.DefaultPageSettings;
					ps.PrintToFile = true;
					ps.PrintFileName = save.FileName;

					doc.PrinterSettings = ps;
					doc.Print();
				}
				else
				{
					MessageBox.Show("XPS printer not found. Please install the Microsoft XPS Document Writer driver.", "XPS Printer Missing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}
	}
}
