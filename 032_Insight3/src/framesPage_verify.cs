/*
 * Shows a modal dialog that compares one order's fields from two FramePageData sources, fo and vw,
 * and lets the user pick a saved value for each. Init rebuilds the rows through compare, which
 * writes fields that need no decision straight into result_xml and adds a six-control row for
 * every other field. The copy buttons and handlers move text between a row's boxes by index. When
 * the user clicks Update Order, calcXML writes each row's saved value over result_xml, stores the
 * result in fo.xml and raises eh. All row lookups rely on panel1 holding only rows, each added in
 * the same order.
 */
using System;
using normeto.libs;
using normeto.opti.utilities;

namespace Insight3
{
	public class framesPage_verify : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Button button4;
		/// <summary>
		/// Set only by Update Order, so the Closing and Dispose prompts are skipped after saving.
		/// </summary>
		public bool close;
		/// <summary>
		/// Raised after saving, with fo as the sender and null arguments; may be null.
		/// </summary>
		public System.EventHandler eh;
		public normeto.libs.FramePageData fo;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		/// <summary>
		/// Working copy of fo.xml, reset by Init and updated by compare for fields that get no row.
		/// </summary>
		public string result_xml;
		public normeto.libs.FramePageData vw;
		private System.Windows.Forms.CheckBox checkBox1;
		/// <summary>
		/// Index of the next row; it sets the row's position, tab order and name suffix.
		/// </summary>
		public int y;
		private System.ComponentModel.Container components = null;

		public framesPage_verify(normeto.libs.FramePageData _fo, normeto.libs.FramePageData _vw, System.EventHandler _eh)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			CrystalGUI.updateGUIcolors(this);

			eh = _eh;
			fo = _fo;
			vw = _vw;

			Init();

			// The dialog runs modally inside the constructor, so construction returns only after
			// it closes.
			ShowDialog();
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// Reads the rows before anything is closed, while panel1 still holds them.
			string xml = calcXML();
			fo.xml = xml;
			if(eh != null)
				eh(fo, null);

			close = true;

			Close();
		}
		private void button2_Click(object sender, System.EventArgs e)
		{
			// Each row is six controls, so k is the first control of a row; offset 3 is the vw box
			// and offset 5 is the saved box.
			for(int k = 0; k < panel1.Controls.Count; k += 6)
			{
				System.Windows.Forms.Control t = panel1.Controls[k + 3]; // visionweb textbox
				if(!t.Text.Equals(""))
				{
					System.Windows.Forms.Control t2 = panel1.Controls[k + 5];
					t2.Text = t.Text;
				}
			}
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			for(int k = 0; k < panel1.Controls.Count; k += 6)
			{
				System.Windows.Forms.Control t = panel1.Controls[k + 1]; // crystals textbox
				if(!t.Text.Equals(""))
				{
					System.Windows.Forms.Control t2 = panel1.Controls[k + 5];
					t2.Text = t.Text;
				}
			}
		}

		private void button4_Click(object sender, System.EventArgs e)
		{
			// Empties every saved box; calcXML will then write empty text for every row.
			for(int k = 0; k < panel1.Controls.Count; k += 6)
			{
				System.Windows.Forms.Control t2 = panel1.Controls[k + 5];
				t2.Text = "";
			}
		}

		private string calcXML()
		{
			string master_xml = result_xml;

			// Row values override whatever compare already put in result_xml.
			for(int k = 0; k < panel1.Controls.Count; k += 6)
			{
				System.Windows.Forms.Control t = panel1.Controls[k + 5]; // new value textbox
				string[] names = t.Name.Split('_');
				string new_val = t.Text;
				// The name is "tbnew_pattern_y" or "tbnew_pattern_sub_y", so three parts mean a
				// plain field; for example "tbnew_E_3_5" splits into four, so sub-field 3 is
				// updated inside the XML stored under E and written back.
				if(names.Length == 3)
				{
					master_xml = CNIcomponent.updateXML(master_xml, names[1], new_val);
				}
				else
				{
					string xml2 = CNIcomponent.getStrFromXML(master_xml, names[1]);
					string n_xml2 = CNIcomponent.updateXML(xml2, names[2], new_val);
					master_xml = CNIcomponent.updateXML(master_xml, names[1], n_xml2);
				}
			}

			// These six keys always take fo's values, whatever the rows hold.
			master_xml = CNIcomponent.updateXML(master_xml,	"v", fo.getValue("v"));
			master_xml = CNIcomponent.updateXML(master_xml,	"w", fo.getValue("w"));
			master_xml = CNIcomponent.updateXML(master_xml,	"x", fo.getValue("x"));
			master_xml = CNIcomponent.updateXML(master_xml,	"y", fo.getValue("y"));
			master_xml = CNIcomponent.updateXML(master_xml,	"a", fo.getValue("a"));
			master_xml = CNIcomponent.updateXML(master_xml,	"b", fo.getValue("b"));

			return master_xml;
		}
		/// <summary>
		/// Returns true when two values match, either as identical text without a decimal point or
		/// as equal amounts from NORMETOAdmin.getMoneyValue after a leading '+' is dropped; for
		/// example "+1.25" and "1.25" compare by amount.
		/// </summary>
		private bool check(string one, string two)
		{
			if(one == null || two == null)
				return false;
			else if(one.IndexOf('.') == -1 && two.IndexOf('.') == -1 && one.Equals(two))
				return true;

			if(one.StartsWith("+"))
				one = one.Substring(1);
			if(two.StartsWith("+"))
				two = two.Substring(1);

			long one_l = NORMETOAdmin.getMoneyValue(one);
			long two_l = NORMETOAdmin.getMoneyValue(two);
			// When both parse to 0, the texts must match exactly.
			if(one_l == 0 && two_l == 0)
				return one.Equals(two);
			else
			return one_l == two_l;
		}

		private void compare(normeto.libs.FramePageData fo, normeto.libs.FramePageData vw, string label, string pattern)
		{
			compare(fo, vw, label, pattern, null);
		}

		/// <summary>
		/// With pattern2, both values are the sub-field pattern2 inside the XML under pattern; for
		/// example ("E","11") compares sub-field 11 of E.
		/// </summary>
		private void compare(normeto.libs.FramePageData fo, normeto.libs.FramePageData vw, string label, string pattern, string pattern2)
		{
			string one = fo.getValue(pattern);
			string two = vw.getValue(pattern);
			if(pattern2 != null)
			{
				one = CNIcomponent.getStrFromXML(one, pattern2);
				two = CNIcomponent.getStrFromXML(two, pattern2);
			}

			// In Changed Values mode, a field gets no row when vw is blank or both sides match;
			// fo's value is then kept in result_xml, written into vw's copy of the parent XML when
			// pattern2 is set.
			if(radioButton1.Checked)
			{
				if(two == null || two.Equals(""))
				{
					if(one != null && !one.Equals(""))
					{
						if(pattern2 != null)
						{
							two = CNIcomponent.updateXML(vw.getValue(pattern), pattern2, one);
							result_xml = CNIcomponent.updateXML(result_xml, pattern, two);
						}
						else
						{
							result_xml = CNIcomponent.updateXML(result_xml, pattern, one);
						}
					}
					return;
				}

				if(check(one, two))
				{
					if(pattern2 != null)
					{
						two = CNIcomponent.updateXML(vw.getValue(pattern), pattern2, one);
						result_xml = CNIcomponent.updateXML(result_xml, pattern, two);
					}
					else
					{
						result_xml = CNIcomponent.updateXML(result_xml, pattern, one);
					}
					return;
				}
			}

			System.Windows.Forms.Label l = new System.Windows.Forms.Label();
			System.Windows.Forms.TextBox oldv = new System.Windows.Forms.TextBox();
			System.Windows.Forms.Button b1 = new System.Windows.Forms.Button();
			System.Windows.Forms.TextBox verv = new System.Windows.Forms.TextBox();
			System.Windows.Forms.Button b2 = new System.Windows.Forms.Button();
			System.Windows.Forms.TextBox newv = new System.Windows.Forms.TextBox();

			// Rows are 20 pixels apart, so row 3 sits at y = 68.
			l.Location = new System.Drawing.Point(8, y * 20 + 8);
			l.Name = "lbl_" + pattern + "_" + y;
			l.Text = label;
			l.Size = new System.Drawing.Size(100, 19);

			oldv.Location = new System.Drawing.Point(112, y * 20 + 8);
			oldv.Name = "tbold_" + pattern + "_" + y;
			oldv.ReadOnly = true;
			oldv.TabIndex = y * 5 + 0;
			oldv.TabStop = false;
			oldv.Text = one;

			b1.Location = new System.Drawing.Point(216, y * 20 + 8);
			// The row index stored as the button name lets send_old and send_ver find their row.
			b1.Name = y.ToString();
			b1.Size = new System.Drawing.Size(16, 16);
			b1.TabIndex = y * 5 + 1;
			b1.Text = ">";
			b1.Click += new System.EventHandler(send_old);

			verv.Location = new System.Drawing.Point(248, y * 20 + 8);
			verv.Name = "tbver_" + pattern + "_" + y;
			verv.ReadOnly = true;
			verv.TabIndex = y * 5 + 2;
			verv.Text = two;
			verv.TabStop = false;

			b2.Location = new System.Drawing.Point(352, y * 20 + 8);
			b2.Name = y.ToString();
			b2.Size = new System.Drawing.Size(16, 16);
			b2.TabIndex = y * 5 + 3;
			b2.Text = ">";
			b2.Click += new System.EventHandler(send_ver);

			newv.Location = new System.Drawing.Point(384, y * 20 + 8);
			string pat2 = "";
			if(pattern2 != null)
				pat2 = "_" + pattern2;
			// calcXML splits this name on '_' to find the key and optional sub-key.
			newv.Name = "tbnew_" + pattern + pat2 + "_" + y;
			newv.TabIndex = y * 5 + 4;
			newv.Text = "";

			// The add order fixes each control's offset within its row, which every index lookup
			// in this class depends on.
			panel1.Controls.Add(l);
			panel1.Controls.Add(oldv);
			panel1.Controls.Add(b1);
			panel1.Controls.Add(verv);
			panel1.Controls.Add(b2);
			panel1.Controls.Add(newv);

			y++;
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Choosing No returns before components and the base form are disposed.
			if(!close)
			if(System.Windows.Forms.DialogResult.No.Equals( System.Windows.Forms.MessageBox.Show("Are you sure you want to close without saving?", "Close without saving?", System.Windows.Forms.MessageBoxButtons.YesNo)))
					return;


			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		private void framesPage_verify_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Only Yes lets the form close; No and Cancel both cancel it.
			if(!close)
				if(System.Windows.Forms.DialogResult.Yes.Equals( System.Windows.Forms.MessageBox.Show("Are you sure you want to close without saving?", "Close without saving?", System.Windows.Forms.MessageBoxButtons.YesNoCancel)))
				{
				}
				else
				{
					e.Cancel = true;
				}
		}

		private void Init()
		{
			result_xml = fo.xml;

			// Rows are rebuilt from scratch, so any values typed into the saved boxes are lost.
			y = 0;
			// Hiding the panel while it is rebuilt avoids showing partly built rows.
			panel1.Visible = false;
			panel1.Controls.Clear();
			compare(fo, vw, "VisionWeb Status", "G");
			compare(fo, vw, "Lab Order Num", "D");
			compare(fo, vw, "VW Order ID", "H");
			compare(fo, vw, "OD Sphere", "E", "1");
			compare(fo, vw, "OD Cylinder", "E", "2");
			compare(fo, vw, "OD Axis", "E", "3");
			compare(fo, vw, "OD Vert Prism", "E", "4");
			compare(fo, vw, "OD Hori Prism", "E", "5");
			compare(fo, vw, "OD Add", "E", "6");
			compare(fo, vw, "OD Seg Ht", "E", "7");
			compare(fo, vw, "OD DPD", "E", "8");
			compare(fo, vw, "OD Mono PD", "E", "9");
			compare(fo, vw, "OS Sphere", "E", "11");
			compare(fo, vw, "OS Cylinder", "E", "12");
			compare(fo, vw, "OS Axis", "E", "13");
			compare(fo, vw, "OS Vert Prism", "E", "14");
			compare(fo, vw, "OS Hori Prism", "E", "15");
			compare(fo, vw, "OS Add", "E", "16");
			compare(fo, vw, "OS Seg Ht", "E", "17");
			compare(fo, vw, "OS NPD", "E", "18");
			compare(fo, vw, "OS Mono PD", "E", "19");
			compare(fo, vw, "Fr. Man", "c");
			compare(fo, vw, "Fr. Collection", "d");
			compare(fo, vw, "Fr. Name", "e");
			compare(fo, vw, "Fr. Color", "f");
			compare(fo, vw, "Fr. Material", "g");
			compare(fo, vw, "Fr. Style", "h");
			compare(fo, vw, "Eye", "i");
			compare(fo, vw, "Dbl", "j");
			compare(fo, vw, "Tmpls", "k");
			compare(fo, vw, "A", "l");
			compare(fo, vw, "B", "m");
			compare(fo, vw, "ED", "n");
			compare(fo, vw, "Lens Type", "o");
			compare(fo, vw, "Lens Desc", "p");
			compare(fo, vw, "L Material", "q");
			compare(fo, vw, "Tint", "r");
			compare(fo, vw, "Edge", "s");
			compare(fo, vw, "Coating AR", "t");
			compare(fo, vw, "Coating SCR", "u");
			compare(fo, vw, "Coating UV", "C");
			compare(fo, vw, "Other", "F");
			compare(fo, vw, "Notes to Lab", "z");
			compare(fo, vw, "Eye Rot OD", "X");
			compare(fo, vw, "Eye Rot OS", "W");
			compare(fo, vw, "Head Pos", "V");
			compare(fo, vw, "Plano Tilt", "N");
			compare(fo, vw, "Frm Wrap", "M");
			compare(fo, vw, "Head Eye Co", "T");
			compare(fo, vw, "Stab Co", "U");
			compare(fo, vw, "Initials", "Y");
			compare(fo, vw, "Prog Len", "S");
			compare(fo, vw, "Vertex OD", "O");
			compare(fo, vw, "Vertex OS", "Q");

			// Each saved box starts with the vw value, or the fo value when the vw value is blank.
			for(int k = 0; k < panel1.Controls.Count; k += 6)
			{
				System.Windows.Forms.Control t = panel1.Controls[k + 3]; // visionweb textbox
				if(t.Text.Equals(""))
				{
					t = panel1.Controls[k + 1]; // crystals textbox
				}

				System.Windows.Forms.Control t2 = panel1.Controls[k + 5];
				t2.Text = t.Text;
			}

			panel1.Visible = true;
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(framesPage_verify));
			this.panel1 = new System.Windows.Forms.Panel();
			this.button1 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.button2 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.button4 = new System.Windows.Forms.Button();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.AutoScroll = true;
			this.panel1.Location = new System.Drawing.Point(0, 32);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(520, 396);
			this.panel1.TabIndex = 2;
			// 
			// button1
			// 
			this.button1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.button1.BackColor = System.Drawing.Color.Navy;
			this.button1.ForeColor = System.Drawing.Color.White;
			this.button1.Location = new System.Drawing.Point(420, 434);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(88, 23);
			this.button1.TabIndex = 5;
			this.button1.Text = "Update Order";
			this.button1.UseVisualStyleBackColor = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(112, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 23);
			this.label1.TabIndex = 2;
			this.label1.Text = "GarteLix Value";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(248, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "VisionWeb Value";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(384, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 23);
			this.label3.TabIndex = 4;
			this.label3.Text = "Saved Value";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 8);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 23);
			this.label4.TabIndex = 5;
			this.label4.Text = "Label";
			// 
			// button2
			// 
			this.button2.BackColor = System.Drawing.Color.Navy;
			this.button2.ForeColor = System.Drawing.Color.White;
			this.button2.Location = new System.Drawing.Point(352, 8);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(16, 16);
			this.button2.TabIndex = 1;
			this.button2.Text = ">";
			this.button2.UseVisualStyleBackColor = false;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// button3
			// 
			this.button3.BackColor = System.Drawing.Color.Navy;
			this.button3.ForeColor = System.Drawing.Color.White;
			this.button3.Location = new System.Drawing.Point(216, 8);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(16, 16);
			this.button3.TabIndex = 0;
			this.button3.Text = ">";
			this.button3.UseVisualStyleBackColor = false;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// radioButton1
			// 
			this.radioButton1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(8, 432);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(192, 24);
			this.radioButton1.TabIndex = 3;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "Changed Values (ignore blanks)";
			this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// 
			// radioButton2
			// 
			this.radioButton2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.radioButton2.Location = new System.Drawing.Point(208, 432);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(120, 24);
			this.radioButton2.TabIndex = 4;
			this.radioButton2.Text = "Show All";
			this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
			// 
			// button4
			// 
			this.button4.BackColor = System.Drawing.Color.Navy;
			this.button4.ForeColor = System.Drawing.Color.White;
			this.button4.Location = new System.Drawing.Point(472, 8);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(40, 16);
			this.button4.TabIndex = 6;
			this.button4.Text = "clear";
			this.button4.UseVisualStyleBackColor = false;
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// checkBox1
			// 
			this.checkBox1.Location = new System.Drawing.Point(300, 427);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(114, 37);
			this.checkBox1.TabIndex = 7;
			this.checkBox1.Text = "Do Not Update Lens Info";
			this.checkBox1.UseVisualStyleBackColor = true;
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// framesPage_verify
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(520, 462);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.button4);
			this.Controls.Add(this.radioButton2);
			this.Controls.Add(this.radioButton1);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.panel1);
			this.ForeColor = System.Drawing.Color.Navy;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "framesPage_verify";
			this.Text = "Verify Changes";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.framesPage_verify_Closing);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Fires on both check and uncheck, so switching to Show All also rebuilds the rows through
		/// here.
		/// </summary>
		private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			Init();
		}

		private void send_old(object sender, System.EventArgs e)
		{
			// For example, row 2's button copies control 13 into control 17.
			int yy = int.Parse(((System.Windows.Forms.Control)sender).Name);

			System.Windows.Forms.Control old_tb = panel1.Controls[yy * 6 + 1]; // crystals
			System.Windows.Forms.Control new_tb = panel1.Controls[yy * 6 + 5];
			new_tb.Text = old_tb.Text;
		}

		private void send_ver(object sender, System.EventArgs e)
		{
			int yy = int.Parse(((System.Windows.Forms.Control)sender).Name);

			System.Windows.Forms.Control ver_tb = panel1.Controls[yy * 6 + 3]; // visionweb
			System.Windows.Forms.Control new_tb = panel1.Controls[yy * 6 + 5];
			new_tb.Text = ver_tb.Text;
		}

		/// <summary>
		/// Left empty because radioButton1's handler already rebuilds on every change.
		/// </summary>
		private void radioButton2_CheckedChanged(object sender, EventArgs e)
		{
			
		}

		private void checkBox1_CheckedChanged(object sender, EventArgs e)
		{
			// If Show All was not already selected, this unchecks radioButton1 and Init rebuilds
			// every row before the lens rows are searched.
			radioButton2.Checked = true;
			// Lens and coating keys whose saved value is reset by this box.
			string[] names = new string[]{"o","p","q","r","s","t","u","C","F"};

			foreach(string n in names)
			{
				System.Windows.Forms.Control l = null;
				for(int k = 0; k < panel1.Controls.Count; k++)
					if(panel1.Controls[k].Name.StartsWith( "lbl_" + n + "_" ))
					{
						l = panel1.Controls[k];
						break;
					}

				if(l != null)
				{
					// The row index is the number after the label name's last '_'.
					int index = int.Parse(l.Name.Substring(l.Name.LastIndexOf('_') + 1));
				System.Windows.Forms.Control one_tb;
				// When checked, the lens rows keep fo's value; when unchecked, they take vw's
				// value.
				if(checkBox1.Checked)
					one_tb = panel1.Controls[index * 6 + 1]; // crystals
				else
					one_tb = panel1.Controls[index * 6 + 3]; // visionweb

					System.Windows.Forms.Control new_tb = panel1.Controls[index * 6 + 5];
					new_tb.Text = one_tb.Text;
				}
			}
		}
	}
}
