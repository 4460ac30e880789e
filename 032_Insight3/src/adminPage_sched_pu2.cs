/*
 * Dialog for editing one room's name, text and background colours and alert time, pre-filled from
 * a RoomInfo or from defaults when none is given. Each colour button shows its chosen colour as
 * its own background and paints its caption in the inverse colour so the caption stays readable.
 * Picking a colour also restyles the name box, which works as a preview. Save packs the name box's
 * text and colours and the alert time into a new RoomInfo, hands it to the caller's callback, then
 * closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using CrystalGUI = normeto.opti.utilities.CrystalGUI;

namespace Insight3 {
	public class adminPage_sched_pu2:Form {
		/// <summary>
		/// Callback run once per save, with the new RoomInfo as sender and null EventArgs.
		/// </summary>
		EventHandler eh;
		const int RGBMAX = 255;
		Label label1;
		NumericUpDown numericUpDown1;
		TextBox textBox1;
		Label label2;
		Button button1;
		Button button2;
		Button button3;
		IContainer components = null;
		///--------------------------------------------------------------------------------
		/// <summary>The room's instrument name, which this dialog does not edit; kept as it was.</summary>
		private string rdxName = "";
		public adminPage_sched_pu2(RoomInfo ri, EventHandler _eh) {
			eh = _eh;
			InitializeComponent();
			CrystalGUI.updateGUIcolors(this);
			if(ri != null) {
				// Setting these BackColors fires the BackColorChanged handlers, so the button
				// captions get their inverted colours right away.
				button1.BackColor = ri.getBackColor();
				button2.BackColor = ri.getForeColor();
				// The spinner's range is 0 to 300, and NumericUpDown throws
				// ArgumentOutOfRangeException for an alertTime outside it.
				numericUpDown1.Value = ri.alertTime;
				textBox1.Text = ri.name;
				rdxName = ri.rdxName;
			} else {
				button1.BackColor = Color.White;
				button2.BackColor = Color.Black;
				numericUpDown1.Value = 0;
			}
			TopMost = true;
		}
		///--------------------------------------------------------------------------------
		void button1_Click(object sender, EventArgs e) {
			ColorDialog g = new ColorDialog();
			g.AnyColor = true;
			g.Color = button1.BackColor;
			if(g.ShowDialog() == DialogResult.OK) {
				button1.BackColor = g.Color;
				textBox1.ForeColor = g.Color;
			}
		}
		///--------------------------------------------------------------------------------
		Color InvertMeAColour(Color ColourToInvert) {
			// Each channel is mirrored, for example (0,0,192) becomes (255,255,63), and the result
			// is always fully opaque.
			return Color.FromArgb(RGBMAX - ColourToInvert.R,
				RGBMAX - ColourToInvert.G, RGBMAX - ColourToInvert.B);
		}
		///--------------------------------------------------------------------------------
		void button2_Click(object sender, EventArgs e) {
			ColorDialog g = new ColorDialog();
			g.AnyColor = true;
			g.Color = button2.BackColor;
			if(g.ShowDialog() == DialogResult.OK) {
				button2.BackColor = g.Color;
				textBox1.BackColor = g.Color;
			}
		}
		///--------------------------------------------------------------------------------
		void button1_BackColorChanged(object sender, EventArgs e) {
			button1.ForeColor = InvertMeAColour(button1.BackColor);
		}
		///--------------------------------------------------------------------------------
		void button2_BackColorChanged(object sender, EventArgs e) {
			button2.ForeColor = InvertMeAColour(button2.BackColor);
		}
		///--------------------------------------------------------------------------------
		void button3_Click(object sender, EventArgs e) {
			// The colours come from textBox1, which only the two colour pickers change.
			eh(new RoomInfo(textBox1.Text, textBox1.ForeColor.ToArgb(), textBox1.BackColor.ToArgb(), (int)numericUpDown1.Value, rdxName), null);
			Close();
		}
		///--------------------------------------------------------------------------------
		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		///--------------------------------------------------------------------------------
		void InitializeComponent() {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(adminPage_sched_pu2));
			label1 = new Label();
			numericUpDown1 = new NumericUpDown();
			textBox1 = new TextBox();
			label2 = new Label();
			button1 = new Button();
			button2 = new Button();
			button3 = new Button();
			((ISupportInitialize)numericUpDown1).BeginInit();
			SuspendLayout();
			// label1
			label1.AutoSize = true;
			label1.Location = new Point(12, 18);
			label1.Name = "label1";
			label1.Size = new Size(35, 13);
			label1.TabIndex = 96;
			label1.Text = "Name";
			// numericUpDown1
			numericUpDown1.Location = new Point(15, 92);
			numericUpDown1.Maximum = 300;
			numericUpDown1.Name = "numericUpDown1";
			numericUpDown1.Size = new Size(48, 20);
			numericUpDown1.TabIndex = 95;
			numericUpDown1.TextAlign = HorizontalAlignment.Right;
			numericUpDown1.Value = 15;
			// textBox1
			textBox1.Location = new Point(15, 34);
			textBox1.Name = "textBox1";
			textBox1.Size = new Size(190, 20);
			textBox1.TabIndex = 94;
			// label2
			label2.Location = new Point(12, 66);
			label2.Name = "label2";
			label2.Size = new Size(246, 36);
			label2.TabIndex = 97;
			label2.Text = "Alert Time (appointment marked urgent if time in room exceeds time limit)";
			// button1
			button1.Location = new Point(12, 118);
			button1.Name = "button1";
			button1.Size = new Size(150, 23);
			button1.TabIndex = 98;
			button1.Text = "Fore Color";
			button1.UseVisualStyleBackColor = true;
			button1.BackColorChanged += new EventHandler(button1_BackColorChanged);
			button1.Click += new EventHandler(button1_Click);
			// button2
			button2.BackColor = Color.White;
			button2.Location = new Point(12, 147);
			button2.Name = "button2";
			button2.Size = new Size(150, 23);
			button2.TabIndex = 99;
			button2.Text = "Back Color";
			button2.UseVisualStyleBackColor = false;
			button2.BackColorChanged += new EventHandler(button2_BackColorChanged);
			button2.Click += new EventHandler(button2_Click);
			// button3
			button3.BackColor = Color.FromArgb(0, 0, 192);
			button3.ForeColor = Color.White;
			button3.Location = new Point(15, 214);
			button3.Name = "button3";
			button3.Size = new Size(147, 23);
			button3.TabIndex = 100;
			button3.Text = "Save Room";
			button3.UseVisualStyleBackColor = false;
			button3.Click += new EventHandler(button3_Click);
			// adminPage_sched_pu2
			ClientSize = new Size(284, 261);
			Controls.Add(button3);
			Controls.Add(button2);
			Controls.Add(button1);
			Controls.Add(numericUpDown1);
			Controls.Add(textBox1);
			Controls.Add(label2);
			Controls.Add(label1);
			ForeColor = Color.FromArgb(0, 0, 192);
			Icon = (Icon)resources.GetObject("$this.Icon");
			Name = "adminPage_sched_pu2";
			Text = "Room Assignments";
			((ISupportInitialize)numericUpDown1).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
		///--------------------------------------------------------------------------------
	}
}
