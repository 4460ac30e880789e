/*
 * Builds a one-line summary of an eye procedure in a modal dialog and hands it back to the caller.
 * The summary holds the procedure type, the eye, the surgery date, one checked CPT code, an
 * assumed care window, a visit count and optionally a day count. Every control's change handler
 * calls redraw, which rebuilds textBox182 from the current control state. After the user clicks
 * button1, the caller reads getBox19 and getDayOfService. The startup flag keeps redraw from
 * running while the constructor fills in the controls.
 */
using normeto.libs;
using System;
using System.Text;
using System.Windows.Forms;
using VelteRix;

namespace Callaren
{
    public class HCFA_form3_cataract : Form
    {
        /// <summary>
        /// While true, redraw returns at once, so change events raised by InitializeComponent or by
        /// the constructor's own assignments don't build text from controls that aren't fully set
        /// up yet.
        /// </summary>
        private bool startup;
        private RadioButton radioCataract;
        private RadioButton radioLasik;
        private RadioButton radioGeneral;
        private Panel panel1;
        private RadioButton radioLeft;
        private RadioButton radioRight;
        private RadioButton radioNone;
        private Label label1;
        private DateTimePicker dateTimePicker1;
        private ListView listView1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private DateTimePicker dateTimePicker2;
        private Label label2;
        private DateTimePicker dateTimePicker3;
        private Label label3;
        private Button button1;
        private RadioButton radioCornea;
        private Label label4;
        private NumericUpDown numericUpDown1;
        private TextBox textBox182;
        private TextBox textBox1;
        private CheckBox checkBox1;
        private CheckBox chkSurgeryDOC;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Each entry of cpts becomes one row of listView1, and no row starts checked. Passing
        /// false for displaydays starts with the day count left out of the summary.
        /// </summary>
        public HCFA_form3_cataract(string[] cpts, bool displaydays)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            startup = true;
            InitializeComponent();
            for (int a = 0; a < cpts.Length; a++)
                listView1.Items.Add(new ListViewItem(new String[] { cpts[a] }));
            // This assignment raises dateTimePicker_ValueChanged, which sets the care start to
            // surgery plus 1 day and the care end to surgery plus 90 days. The redraw calls it
            // triggers are suppressed by startup, so the explicit redraw below builds the first
            // summary.
            dateTimePicker1.Value = DateTime.Now.AddDays(-1);
            TopMost = true;
            if(!displaydays)
                checkBox1.Checked = false;
            startup = false;
            redraw();
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }
        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Setting DialogResult to OK lets the caller tell this close apart from closing the window
        /// any other way.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
        /// <summary>
        /// Returns null when chkSurgeryDOC is unchecked. Otherwise it returns the full picker
        /// value, including its time of day.
        /// </summary>
        public DateTime? getDayOfService()
        {
            if (!chkSurgeryDOC.Checked)
                return null;
            return dateTimePicker1.Value;
        }
        public string getBox19()
        {
            return textBox182.Text;
        }

        /// <summary>
        /// Worked example with the defaults (Cataract, Right, one CPT code checked, zero visits):
        /// the care end is 89 days after the care start, so the summary reads "Cataract Surgery
        /// Right &lt;surgery date&gt; CPT: &lt;code&gt; Assumed Care &lt;start&gt;-&lt;end&gt; 89
        /// days".
        /// </summary>
        private void redraw()
        {
            if (startup) return;
            StringBuilder sb = new StringBuilder();
            if (radioCataract.Checked)
                sb.Append("Cataract Surgery ");
            else if (radioLasik.Checked)
                sb.Append("Lasik Surgery ");
            else if (radioCornea.Checked)
                sb.Append("Cornea Replacement ");
            else
                sb.Append("Post-Op Care ");
            // When radioNone is selected, nothing is added for the eye.
            if (radioRight.Checked)
                sb.Append("Right ");
            else if (radioLeft.Checked)
                sb.Append("Left ");
            sb.Append(NORMETOAdmin.displayDate(dateTimePicker1.Value)).Append(' ');
            // Only the first checked row is used, and listView1_ItemChecked keeps at most one row
            // checked.
            if (listView1.CheckedItems.Count > 0)
                sb.Append("CPT: " + listView1.CheckedItems[0].SubItems[0].Text + " ");
            sb.Append("Assumed Care ").Append(NORMETOAdmin.displayDate(dateTimePicker2.Value)).Append('-').Append(NORMETOAdmin.displayDate(dateTimePicker3.Value));
            int visits = decimal.ToInt32(numericUpDown1.Value);
            if (visits > 0) sb.Append(' ').Append("TL: ").Append(visits);
            // The day count is whole days, truncated, and is negative when the end date comes
            // before the start date. textBox1 is refreshed even when checkBox1 is unchecked.
            textBox1.Text = dateTimePicker3.Value.Subtract(dateTimePicker2.Value).Days.ToString() + " days";
            if (checkBox1.Checked)
                sb.Append(' ').Append(textBox1.Text);
            textBox182.Text = sb.ToString();
        }
        private void dateTimePicker2_ValueChanged(object sender, EventArgs e)
        {
            redraw();
        }

        /// <summary>
        /// CheckedChanged fires on both the button that loses the check and the one that gains it.
        /// Filtering on Checked means redraw runs only once per switch.
        /// </summary>
        private void radio_CheckedChanged(object sender, EventArgs e)
        {
            if (sender is RadioButton && ((RadioButton)sender).Checked)
                redraw();

        }

        /// <summary>
        /// Both dateTimePicker1 and numericUpDown1 use this handler. Changing either one resets the
        /// care window from the surgery date and overwrites any manual edits to it.
        /// </summary>
        private void dateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            dateTimePicker2.Value = dateTimePicker1.Value.AddDays(1);
            dateTimePicker3.Value = dateTimePicker1.Value.AddDays(90);
            redraw();
        }

        private void listView1_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (e.Item.Checked)
            {
                // Unchecking a row removes it from CheckedItems, so the later rows shift down one
                // place. Decrementing a makes the loop look at that same position again. Each
                // uncheck re-enters this handler with Checked false, which only calls redraw.
                for (int a = 0; a < listView1.CheckedItems.Count; a++)
                    if (e.Item.Index != listView1.CheckedItems[a].Index)
                    {
                        listView1.CheckedItems[a].Checked = false;
                        --a;
                    }
            }
            redraw();
        }

        private void dateTimePicker3_ValueChanged(object sender, EventArgs e)
        {
            redraw();
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            redraw();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HCFA_form3_cataract));
            radioCataract = new System.Windows.Forms.RadioButton();
            radioLasik = new System.Windows.Forms.RadioButton();
            radioGeneral = new System.Windows.Forms.RadioButton();
            panel1 = new System.Windows.Forms.Panel();
            radioNone = new System.Windows.Forms.RadioButton();
            radioLeft = new System.Windows.Forms.RadioButton();
            radioRight = new System.Windows.Forms.RadioButton();
            label1 = new System.Windows.Forms.Label();
            dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            listView1 = new System.Windows.Forms.ListView();
            columnHeader1 = new System.Windows.Forms.ColumnHeader();
            columnHeader2 = new System.Windows.Forms.ColumnHeader();
            dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            label2 = new System.Windows.Forms.Label();
            dateTimePicker3 = new System.Windows.Forms.DateTimePicker();
            label3 = new System.Windows.Forms.Label();
            button1 = new System.Windows.Forms.Button();
            radioCornea = new System.Windows.Forms.RadioButton();
            label4 = new System.Windows.Forms.Label();
            numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            textBox182 = new System.Windows.Forms.TextBox();
            textBox1 = new System.Windows.Forms.TextBox();
            checkBox1 = new System.Windows.Forms.CheckBox();
            chkSurgeryDOC = new System.Windows.Forms.CheckBox();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDown1).BeginInit();
            this.SuspendLayout();
            // 
            // radioCataract
            // 
            radioCataract.AutoSize = true;
            radioCataract.Checked = true;
            radioCataract.Location = new System.Drawing.Point(14, 15);
            radioCataract.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            radioCataract.Name = "radioCataract";
            radioCataract.Size = new System.Drawing.Size(75, 20);
            radioCataract.TabIndex = 0;
            radioCataract.TabStop = true;
            radioCataract.Text = "Cataract";
            radioCataract.UseVisualStyleBackColor = true;
            radioCataract.CheckedChanged += new System.EventHandler(radio_CheckedChanged);
            // 
            // radioLasik
            // 
            radioLasik.AutoSize = true;
            radioLasik.Location = new System.Drawing.Point(107, 15);
            radioLasik.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            radioLasik.Name = "radioLasik";
            radioLasik.Size = new System.Drawing.Size(57, 20);
            radioLasik.TabIndex = 1;
            radioLasik.Text = "Lasik";
            radioLasik.UseVisualStyleBackColor = true;
            radioLasik.CheckedChanged += new System.EventHandler(radio_CheckedChanged);
            // 
            // radioGeneral
            // 
            radioGeneral.AutoSize = true;
            radioGeneral.Location = new System.Drawing.Point(367, 15);
            radioGeneral.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            radioGeneral.Name = "radioGeneral";
            radioGeneral.Size = new System.Drawing.Size(71, 20);
            radioGeneral.TabIndex = 2;
            radioGeneral.Text = "General";
            radioGeneral.UseVisualStyleBackColor = true;
            radioGeneral.CheckedChanged += new System.EventHandler(radio_CheckedChanged);
            // 
            // panel1
            // 
            panel1.Controls.Add(radioNone);
            panel1.Controls.Add(radioLeft);
            panel1.Controls.Add(radioRight);
            panel1.Location = new System.Drawing.Point(12, 43);
            panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(280, 27);
            panel1.TabIndex = 3;
            // 
            // radioNone
            // 
            radioNone.AutoSize = true;
            radioNone.Location = new System.Drawing.Point(187, 4);
            radioNone.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            radioNone.Name = "radioNone";
            radioNone.Size = new System.Drawing.Size(56, 20);
            radioNone.TabIndex = 4;
            radioNone.Text = "None";
            radioNone.UseVisualStyleBackColor = true;
            radioNone.CheckedChanged += new System.EventHandler(radio_CheckedChanged);
            // 
            // radioLeft
            // 
            radioLeft.AutoSize = true;
            radioLeft.Location = new System.Drawing.Point(95, 4);
            radioLeft.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            radioLeft.Name = "radioLeft";
            radioLeft.Size = new System.Drawing.Size(74, 20);
            radioLeft.TabIndex = 3;
            radioLeft.Text = "Left Eye";
            radioLeft.UseVisualStyleBackColor = true;
            radioLeft.CheckedChanged += new System.EventHandler(radio_CheckedChanged);
            // 
            // radioRight
            // 
            radioRight.AutoSize = true;
            radioRight.Checked = true;
            radioRight.Location = new System.Drawing.Point(2, 3);
            radioRight.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            radioRight.Name = "radioRight";
            radioRight.Size = new System.Drawing.Size(83, 20);
            radioRight.TabIndex = 2;
            radioRight.TabStop = true;
            radioRight.Text = "Right Eye";
            radioRight.UseVisualStyleBackColor = true;
            radioRight.CheckedChanged += new System.EventHandler(radio_CheckedChanged);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(11, 83);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(88, 16);
            label1.TabIndex = 4;
            label1.Text = "Surgery Date:";
            // 
            // dateTimePicker1
            // 
            dateTimePicker1.Location = new System.Drawing.Point(107, 83);
            dateTimePicker1.Name = "dateTimePicker1";
            dateTimePicker1.Size = new System.Drawing.Size(230, 22);
            dateTimePicker1.TabIndex = 5;
            dateTimePicker1.ValueChanged += new System.EventHandler(dateTimePicker_ValueChanged);
            // 
            // listView1
            // 
            listView1.CheckBoxes = true;
            listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeader1, columnHeader2 });
            listView1.HideSelection = false;
            listView1.Location = new System.Drawing.Point(12, 111);
            listView1.Name = "listView1";
            listView1.Size = new System.Drawing.Size(309, 97);
            listView1.TabIndex = 6;
            listView1.UseCompatibleStateImageBehavior = false;
            listView1.View = System.Windows.Forms.View.Details;
            listView1.ItemChecked += new ItemCheckedEventHandler(listView1_ItemChecked);
            // 
            // columnHeader1
            // 
            columnHeader1.Text = "CPT Code";
            columnHeader1.Width = 269;
            // 
            // columnHeader2
            // 
            columnHeader2.Text = "Description";
            columnHeader2.Width = 0;
            // 
            // dateTimePicker2
            // 
            dateTimePicker2.CustomFormat = "MM/dd/yyyy";
            dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            dateTimePicker2.Location = new System.Drawing.Point(147, 211);
            dateTimePicker2.Name = "dateTimePicker2";
            dateTimePicker2.Size = new System.Drawing.Size(108, 22);
            dateTimePicker2.TabIndex = 8;
            dateTimePicker2.ValueChanged += new System.EventHandler(dateTimePicker2_ValueChanged);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(11, 216);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(130, 16);
            label2.TabIndex = 7;
            label2.Text = "Assumed Care Start:";
            // 
            // dateTimePicker3
            // 
            dateTimePicker3.CustomFormat = "MM/dd/yyyy";
            dateTimePicker3.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            dateTimePicker3.Location = new System.Drawing.Point(147, 239);
            dateTimePicker3.Name = "dateTimePicker3";
            dateTimePicker3.Size = new System.Drawing.Size(108, 22);
            dateTimePicker3.TabIndex = 10;
            dateTimePicker3.ValueChanged += new System.EventHandler(dateTimePicker3_ValueChanged);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(11, 244);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(125, 16);
            label3.TabIndex = 9;
            label3.Text = "Assumed Care End:";
            // 
            // button1
            // 
            button1.BackColor = System.Drawing.Color.Navy;
            button1.ForeColor = System.Drawing.Color.White;
            button1.Location = new System.Drawing.Point(168, 320);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(99, 23);
            button1.TabIndex = 12;
            button1.Text = "Return Text";
            button1.UseVisualStyleBackColor = false;
            button1.Click += new System.EventHandler(button1_Click);
            // 
            // radioCornea
            // 
            radioCornea.AutoSize = true;
            radioCornea.Location = new System.Drawing.Point(199, 15);
            radioCornea.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            radioCornea.Name = "radioCornea";
            radioCornea.Size = new System.Drawing.Size(147, 20);
            radioCornea.TabIndex = 13;
            radioCornea.Text = "Cornea Replacement";
            radioCornea.UseVisualStyleBackColor = true;
            radioCornea.CheckedChanged += new System.EventHandler(radio_CheckedChanged);
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(11, 270);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(108, 16);
            label4.TabIndex = 14;
            label4.Text = "Number of Visits:";
            // 
            // numericUpDown1
            // 
            numericUpDown1.Location = new System.Drawing.Point(147, 268);
            numericUpDown1.Name = "numericUpDown1";
            numericUpDown1.Size = new System.Drawing.Size(75, 22);
            numericUpDown1.TabIndex = 15;
            numericUpDown1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            numericUpDown1.ValueChanged += new System.EventHandler(dateTimePicker_ValueChanged);
            // 
            // textBox182
            // 
            textBox182.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            textBox182.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            textBox182.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            textBox182.Location = new System.Drawing.Point(6, 294);
            textBox182.MaxLength = 83;
            textBox182.Name = "textBox182";
            textBox182.Size = new System.Drawing.Size(488, 20);
            textBox182.TabIndex = 71;
            // 
            // textBox1
            // 
            textBox1.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            textBox1.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            textBox1.Location = new System.Drawing.Point(259, 270);
            textBox1.MaxLength = 83;
            textBox1.Name = "textBox1";
            textBox1.Size = new System.Drawing.Size(62, 20);
            textBox1.TabIndex = 72;
            // 
            // checkBox1
            // 
            checkBox1.AutoSize = true;
            checkBox1.Checked = true;
            checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            checkBox1.Location = new System.Drawing.Point(336, 268);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new System.Drawing.Size(104, 20);
            checkBox1.TabIndex = 73;
            checkBox1.Text = "Display Days";
            checkBox1.UseVisualStyleBackColor = true;
            checkBox1.CheckedChanged += new System.EventHandler(checkBox1_CheckedChanged);
            // 
            // chkSurgeryDOC
            // 
            chkSurgeryDOC.AutoSize = true;
            chkSurgeryDOC.Checked = true;
            chkSurgeryDOC.CheckState = System.Windows.Forms.CheckState.Checked;
            chkSurgeryDOC.Location = new System.Drawing.Point(289, 323);
            chkSurgeryDOC.Name = "chkSurgeryDOC";
            chkSurgeryDOC.Size = new System.Drawing.Size(185, 20);
            chkSurgeryDOC.TabIndex = 74;
            chkSurgeryDOC.Text = "Set box 24 to Surgery Date";
            chkSurgeryDOC.UseVisualStyleBackColor = true;
            // 
            // HCFA_form3_cataract
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(506, 347);
            this.Controls.Add(chkSurgeryDOC);
            this.Controls.Add(checkBox1);
            this.Controls.Add(textBox1);
            this.Controls.Add(textBox182);
            this.Controls.Add(numericUpDown1);
            this.Controls.Add(label4);
            this.Controls.Add(radioCornea);
            this.Controls.Add(button1);
            this.Controls.Add(dateTimePicker3);
            this.Controls.Add(label3);
            this.Controls.Add(dateTimePicker2);
            this.Controls.Add(label2);
            this.Controls.Add(listView1);
            this.Controls.Add(dateTimePicker1);
            this.Controls.Add(label1);
            this.Controls.Add(panel1);
            this.Controls.Add(radioGeneral);
            this.Controls.Add(radioLasik);
            this.Controls.Add(radioCataract);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "HCFA_form3_cataract";
            this.Text = "Box 19 Help Form";
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDown1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
