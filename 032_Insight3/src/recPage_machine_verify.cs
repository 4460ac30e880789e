/*
 * A Windows Forms window for reconciling imported machine values against current values, one row
 * per entry of the vals array. Init and compare build each row as six controls in panel1 (label,
 * current text, send button, machine text, send button, editable updated text). Every handler
 * finds a row's controls by index arithmetic on panel1.Controls, so that add order must be kept.
 * Header buttons copy a whole column into the updated column or clear it. Send Updated Values
 * hands "key,updated" strings to the caller's handler and closes the window. An optional allvals
 * list can be shown in panel2 and exported as CSV.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using normeto.libs;
using normeto.opti.utilities;

namespace Insight3 {

    public class recPage_machine_verify : Form {

        #region Privates

        /// <summary>
        /// Full import list, each entry read as [0] key and [1] value; when null, the link label
        /// that displays it is hidden.
        /// </summary>
        private readonly String[][] allvals;
        private Button button1;
        private Button button2;
        private Button button3;
        private Button button4;
        /// <summary>
        /// Caller's callback; button1_Click passes the result array as its sender argument and null
        /// as its event args.
        /// </summary>
        private readonly EventHandler eh;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private LinkLabel linkLabel1;

        #endregion


        private readonly NORMETOAdmin admin;
        private Panel panel1;
        private Panel panel2;
        /// <summary>
        /// Rows to verify; each entry is read as [0] key, [1] label suffix, [2] current value and
        /// [3] machine value.
        /// </summary>
        private String[][] vals;
        /// <summary>
        /// Row counter for compare: it sets each row's vertical position, tab indexes and the send
        /// buttons' Name, and Init resets it to zero.
        /// </summary>
        private int y;
        private Container components = null;

        /// <summary>
        /// InitializeComponent must run first because linkLabel1 and panel1 are created there. The
        /// constructor then builds the rows and shows the window itself as topmost, so callers only
        /// construct it.
        /// </summary>
        public recPage_machine_verify(NORMETOAdmin _admin, String[][] _vals, EventHandler _eh, String[][] _allvals) {
            vals = _vals;
            admin = _admin;
            allvals = _allvals;
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);

            if (allvals == null) {
                linkLabel1.Visible = false;
            }
            eh = _eh;

            Init(vals);
            Show();
            BringToFront();
            TopMost = true;
        }
        #region SendValues
        /// <summary>
        /// Collects the updated column in row order through the control at 5 + 6 * i; for i = 1
        /// that is control 11. Each result is "key,text", for example "A1,42".
        /// </summary>
        private void button1_Click(object sender, EventArgs e) {
            int key = vals.Length;
            var retvals = new string[key];
            for (int i = 0; i < vals.Length; i++) {
                Control control = panel1.Controls[5 + (6 * i)];
                retvals[i] = vals[i][0] + "," + control.Text;
            }
            eh(retvals, null);
            Close();
        }

        private void button2_Click(object sender, EventArgs e) {
            // Copies the machine column (offset 3) into the updated column for every row, skipping
            // rows whose machine value is empty so that their existing text is kept.
            for (int i = 0; i < panel1.Controls.Count; i += 6) {
                Control cS = panel1.Controls[i + 3];
                if (string.Equals(cS.Text, "") == false) {
                    Control cD = panel1.Controls[i + 5];
                    cD.Text = cS.Text;
                }
            }
        }

        private void button3_Click(object sender, EventArgs e) {
            // Same as button2_Click, but the source is the current-value column at offset 1.
            for (int i = 0; i < panel1.Controls.Count; i += 6) {
                Control control1 = panel1.Controls[i + 1];
                if (string.Equals(control1.Text, "") == false) {
                    Control control3 = panel1.Controls[i + 5];
                    control3.Text = control1.Text;
                }
            }
        }

        /// <summary>
        /// Empties the updated column of every row, stepping six controls at a time.
        /// </summary>
        private void button4_Click(object sender, EventArgs e) {
            for (int i = 0; i < panel1.Controls.Count; i += 6) {
                Control control3 = panel1.Controls[i + 5];
                control3.Text = "";
            }
        }

        private bool check(String one, String two) {
            if (one == null || two == null) {
                return false;
            }
            if (one.IndexOf('.') == -1 && two.IndexOf('.') == -1) {
                if (one.Equals(two)) {
                    return true;
                }
            }

            if (one.StartsWith("+")) {
                one = one.Substring(1);
            }
            if (two.StartsWith("+")) {
                two = two.Substring(1);
            }

            long vOne = NORMETOAdmin.getMoneyValue(one);
            long vTwo = NORMETOAdmin.getMoneyValue(two);

            if (vOne == 0 && vTwo == 0) {
                return string.Equals(one, two);
            }

            return vOne == vTwo;
        }

        /// <summary>
        /// Adds one six-control row at height y * 20 + 8, so row 3 sits at 68. Null values are
        /// shown as empty text.
        /// </summary>
        private void compare(String old, String newer, String label) {
            if (old == null) {
                old = "";
            }
            if (newer == null) {
                newer = "";
            }
            var lab = new Label();
            var txtOld = new TextBox();
            var sendOld = new Button();
            var txtNew = new TextBox();
            var sendNew = new Button();
            var txtSend = new TextBox();

            lab.Location = new Point(8, (y * 20) + 8);
            lab.Text = label;
            lab.Size = new Size(135, 19);

            txtOld.Location = new Point(142, (y * 20) + 8);
            txtOld.ReadOnly = true;
            // Each row reserves five tab indexes; the read-only boxes are also taken out of tab
            // order.
            txtOld.TabIndex = y * 5;
            txtOld.TabStop = false;
            txtOld.Text = old;

            sendOld.Location = new Point(246, (y * 20) + 8);
            // The row index is stored in the button's Name so that send_old and send_ver can find
            // this row's controls.
            sendOld.Name = y.ToString();
            sendOld.Size = new Size(16, 16);
            sendOld.TabIndex = 1 + (y * 5);
            sendOld.Text = ">";
            sendOld.Click += send_old;

            int offset = 30;

            txtNew.Location = new Point(offset + 248, (y * 20) + 8);
            txtNew.ReadOnly = true;
            txtNew.TabIndex = 2 + (y * 5);
            txtNew.Text = newer;
            txtNew.TabStop = false;

            sendNew.Location = new Point(offset + 352, (y * 20) + 8);
            sendNew.Name = y.ToString();
            sendNew.Size = new Size(16, 16);
            sendNew.TabIndex = 3 + (y * 5);
            sendNew.Text = ">";
            sendNew.Click += send_ver;

            txtSend.Location = new Point(offset + 384, (y * 20) + 8);
            txtSend.TabIndex = 4 + (y * 5);
            txtSend.Text = "";

            // This add order fixes the offsets 0 to 5 that all handlers rely on.
            panel1.Controls.Add(lab);
            panel1.Controls.Add(txtOld);
            panel1.Controls.Add(sendOld);
            panel1.Controls.Add(txtNew);
            panel1.Controls.Add(sendNew);
            panel1.Controls.Add(txtSend);
            y++;
        }

        #endregion

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Writes one line per allvals entry, the key followed by a comma and the value passed
        /// through Utilities.validateStrCSV. Any exception is reported in a message box rather than
        /// thrown.
        /// </summary>
        private void exportFile(object sender, EventArgs e) {

            var fs = new SaveFileDialog();
            fs.AddExtension = true;
            fs.FileName = "machineVals.csv";
            if (fs.ShowDialog().Equals(DialogResult.OK)) {
                try {
                    var sb = new StringBuilder();
                    foreach (String[] s in allvals) {
                        sb.Append(s[0]);
                        sb.Append(',');
                        sb.Append(Utilities.validateStrCSV(s[1]));
                        sb.AppendLine();
                    }
                    System.IO.File.WriteAllText(fs.FileName, sb.ToString());
                } catch (System.Exception ex) {
                    MessageBox.Show("unable to save:" + ex);
                }
            }
        }
        /// <summary>
        /// Only a Yes answer lets the window close; No and Cancel both cancel the close.
        /// </summary>
        private void framesPage_verify_Closing(Object sender, CancelEventArgs e) {
            if (!DialogResult.Yes.Equals(MessageBox.Show("Are you sure you want to close without saving?", "Close without saving?", MessageBoxButtons.YesNoCancel))) {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The panel is hidden while its controls are rebuilt. The second loop fills in the updated
        /// column with the machine value, or with the current value when the machine value is
        /// empty.
        /// </summary>
        private void Init(String[][] vals) {
            y = 0;
            panel1.Visible = false;
            panel1.Controls.Clear();
            for (int i = 0; i < vals.Length; i++) {
                compare(vals[i][2], vals[i][3], vals[i][0] + ":" + vals[i][1]);
            }
            for (int i = 0; i < panel1.Controls.Count; i += 6) {
                Control order = panel1.Controls[i + 3];
                if (string.Equals(order.Text, "")) {
                    order = panel1.Controls[i + 1];
                }

                Control frame = panel1.Controls[i + 5];
                frame.Text = order.Text;
            }
            panel1.Visible = true;
        }

        /// <summary>
        /// The link's own text records the toggle state. Each time it is opened, panel2 is cleared
        /// and rebuilt, and entries with fewer than two fields are skipped.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            if (linkLabel1.Text.Equals("Display All Import Values")) {
                linkLabel1.Text = "Hide All Import Values";
                panel2.Controls.Clear();
                var sb = new StringBuilder();
                foreach (String[] s in allvals) {
                    if (s.Length < 2) {
                        continue;
                    }
                    sb.Append(s[0]).Append(".  ").Append(s[1]).AppendLine();
                }
                var l = new Label();
                l.Text = sb.ToString();
                l.Location = new Point(8, 8);
                l.AutoSize = true;
                l.Font = new Font("Microsoft Sans Serif", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
                panel2.Controls.Add(l);

                var b = new Button();
                b.Text = "Export";
                b.AutoSize = true;
                // The auto-sized label's height places the Export button just below the list.
                b.Location = new Point(8, l.Height + 10);
                b.Click += new EventHandler(exportFile);
                panel2.Controls.Add(b);
                panel2.Visible = true;
            } else {
                linkLabel1.Text = "Display All Import Values";
                panel2.Visible = false;
            }
        }
        
        #region Init

        private void InitializeComponent() {
            var resources = new ComponentResourceManager(typeof(recPage_machine_verify));
            panel1 = new Panel();
            button1 = new Button();
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            label4 = new Label();
            button2 = new Button();
            button3 = new Button();
            button4 = new Button();
            linkLabel1 = new LinkLabel();
            panel2 = new Panel();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right;
            panel1.AutoScroll = true;
            panel1.BackColor = Color.FromArgb(224, 224, 224);
            panel1.Location = new Point(0, 32);
            panel1.Name = "panel1";
            panel1.Size = new Size(520, 396);
            panel1.TabIndex = 2;
            // 
            // button1
            // 
            button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button1.BackColor = Color.Navy;
            button1.ForeColor = Color.White;
            button1.Location = new Point(323, 432);
            button1.Name = "button1";
            button1.Size = new Size(131, 23);
            button1.TabIndex = 0;
            button1.Text = "Send Updated Values";
            button1.UseVisualStyleBackColor = false;
            button1.Click += new EventHandler(button1_Click);
            // 
            // label1
            // 
            label1.Location = new Point(112, 8);
            label1.Name = "label1";
            label1.Size = new Size(100, 23);
            label1.TabIndex = 2;
            label1.Text = "Current Values";
            // 
            // label2
            // 
            label2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label2.Location = new Point(248, 8);
            label2.Name = "label2";
            label2.Size = new Size(100, 23);
            label2.TabIndex = 3;
            label2.Text = "Machine Values";
            // 
            // label3
            // 
            label3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label3.Location = new Point(384, 8);
            label3.Name = "label3";
            label3.Size = new Size(100, 23);
            label3.TabIndex = 4;
            label3.Text = "Updated Values";
            // 
            // label4
            // 
            label4.Location = new Point(8, 8);
            label4.Name = "label4";
            label4.Size = new Size(100, 23);
            label4.TabIndex = 5;
            label4.Text = "Label";
            // 
            // button2
            // 
            button2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button2.BackColor = Color.Navy;
            button2.ForeColor = Color.White;
            button2.Location = new Point(352, 8);
            button2.Name = "button2";
            button2.Size = new Size(16, 16);
            button2.TabIndex = 2;
            button2.Text = ">";
            button2.UseVisualStyleBackColor = false;
            button2.Click += new EventHandler(button2_Click);
            // 
            // button3
            // 
            button3.BackColor = Color.Navy;
            button3.ForeColor = Color.White;
            button3.Location = new Point(216, 8);
            button3.Name = "button3";
            button3.Size = new Size(16, 16);
            button3.TabIndex = 1;
            button3.Text = ">";
            button3.UseVisualStyleBackColor = false;
            button3.Click += new EventHandler(button3_Click);
            // 
            // button4
            // 
            button4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button4.BackColor = Color.Navy;
            button4.ForeColor = Color.White;
            button4.Location = new Point(472, 8);
            button4.Name = "button4";
            button4.Size = new Size(40, 16);
            button4.TabIndex = 6;
            button4.Text = "clear";
            button4.UseVisualStyleBackColor = false;
            button4.Click += new EventHandler(button4_Click);
            // 
            // linkLabel1
            // 
            linkLabel1.AutoSize = true;
            linkLabel1.Location = new Point(8, 442);
            linkLabel1.Name = "linkLabel1";
            linkLabel1.Size = new Size(122, 13);
            linkLabel1.TabIndex = 7;
            linkLabel1.TabStop = true;
            linkLabel1.Text = "Display All Import Values";
            linkLabel1.LinkClicked += linkLabel1_LinkClicked;
            // 
            // panel2
            // 
            panel2.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right;
            panel2.AutoScroll = true;
            panel2.BackColor = Color.FromArgb(224, 224, 224);
            panel2.Location = new Point(0, 31);
            panel2.Name = "panel2";
            panel2.Size = new Size(520, 396);
            panel2.TabIndex = 8;
            panel2.Visible = false;
            // 
            // recPage_machine_verify
            // 
            AcceptButton = button1;
            AutoScaleBaseSize = new Size(5, 13);
            BackColor = Color.FromArgb(192, 192, 255);
            ClientSize = new Size(520, 462);
            Controls.Add(panel2);
            Controls.Add(linkLabel1);
            Controls.Add(button4);
            Controls.Add(button3);
            Controls.Add(button2);
            Controls.Add(label4);
            Controls.Add(label3);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(button1);
            Controls.Add(panel1);
            ForeColor = Color.Navy;
            FormBorderStyle = FormBorderStyle.Fixed3D;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "recPage_machine_verify";
            Text = "Machine Integration Import";
            TopMost = true;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion Init

        /// <summary>
        /// Copies the row's current value into its updated box; for the button named "2" that means
        /// control 13 into control 17.
        /// </summary>
        private void send_old(object sender, EventArgs e) {
            var b = (Control)sender;
            int index = int.Parse(b.Name);
            Control prev = panel1.Controls[index * 6 + 1];
            Control send = panel1.Controls[index * 6 + 5];
            send.Text = prev.Text;
        }

        /// <summary>
        /// Copies the row's machine value (offset 3) into its updated box (offset 5).
        /// </summary>
        private void send_ver(object sender, EventArgs e) {
            var b = (Control)sender;
            int index = int.Parse(b.Name);
            Control prev = panel1.Controls[index * 6 + 3];
            Control send = panel1.Controls[index * 6 + 5];
            send.Text = prev.Text;
        }

    }
}
