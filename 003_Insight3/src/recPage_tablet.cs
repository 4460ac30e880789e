/*
 * Offers a handwriting and on-screen-key entry window whose text is written back into a target
 * control passed to the constructor. The constructor builds the controls, recolours them, adds a
 * keypad bound to textBox1 and shows the form without blocking. The punctuation and cursor buttons
 * all send key strings to textBox1 through findPat.sendKeys. Replace Text and Append Text copy the
 * trimmed textBox1 text into the target, focus it, send a TAB and close the form. A separate
 * static factory, getInkEditControl, makes a standalone InkEdit that appends each recognition
 * result to the control in its Tag.
 */
namespace Insight3
{
    using normeto.libs;
    using VelteRix;
    using Callaren;
    using Microsoft.Ink;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class recPage_tablet : Form
    {
        private Button button10;
        private Button button11;
        private Button button12;
        private Button button3;
        private Button button4;
        private Button button5;
        private Button button6;
        private Button button7;
        private Button button8;
        private Button button9;
         private Container components = null;
        /// <summary>
        /// Target control whose Text receives the result; if it is null the Replace and Append
        /// buttons do nothing and the form stays open.
        /// </summary>
        public Control control;
        private InkEdit inkEdit1;
        private Label label1;
        private Label label3;
        private Button button1;
        private TextBox textBox1;

        public recPage_tablet(Control c) : this(c, null)
        {
        }

        /// <summary>
        /// factoid, when given, is set on inkEdit1 to constrain recognition, and the title gains "
        /// Numeric".
        /// </summary>
        public recPage_tablet(Control c, string factoid)
        {
            
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            this.components = null;
            this.control = c;
            this.InitializeComponent();
            // The ink area keeps textBox1 in its Tag, the same pattern getInkEditControl uses for
            // its target.
            this.inkEdit1.Tag = this.textBox1;
            normeto.opti.utilities.CrystalGUI.updateGUIcolors(this);
            findPat.displayKeyPad(this, 120, 150, this.textBox1);
            if (factoid != null)
            {
                this.inkEdit1.Factoid = factoid;
                this.Text = this.Text + " Numeric";
            }
            this.TopMost = true;
            // Show is non-modal, so the constructor returns while the form stays open.
            base.Show();
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        private void button10_Click(object sender, EventArgs e)
        {
            this.sendKeys("{RIGHT}");
        }

        private void button11_Click(object sender, EventArgs e)
        {
          
            // Guards against a click arriving while the form is being torn down.
            if (this.IsDisposed || this.Disposing) return;
            if ((this.control != null) && (this.textBox1 != null))
            {
                this.control.Text = this.textBox1.Text.Trim();
                this.control.Focus();
                // The TAB goes to the focused target, moving focus on to the next control; Flush
                // processes it before the form closes.
                SendKeys.Send("{TAB}");
                SendKeys.Flush();
                base.Close();
            }
        }

        private void button12_Click(object sender, EventArgs e)
        {
            this.textBox1.Text = "";
        }

        private void button3_Click(object sender, EventArgs e)
        {
            this.sendKeys(" ");
        }

        private void button4_Click(object sender, EventArgs e)
        {
            this.sendKeys("{Backspace}");
        }

        private void button5_Click(object sender, EventArgs e)
        {
            this.sendKeys("{ENTER}");
        }

        private void button6_Click(object sender, EventArgs e)
        {
            this.sendKeys(",");
        }

        private void button7_Click(object sender, EventArgs e)
        {
            this.sendKeys(".");
        }

        private void button8_Click(object sender, EventArgs e)
        {
            this.sendKeys("'");
        }

        private void button9_Click(object sender, EventArgs e)
        {
            this.sendKeys("{LEFT}");
        }

        /// <summary>
        /// Each InkEdit made here waits 800 ms after the last stroke before recognizing, and sends
        /// results to c through its Tag rather than keeping them itself.
        /// </summary>
        public static Control getInkEditControl(Control c)
        {
            InkEdit edit = new InkEdit
            {
                RecoTimeout = 800,
                Text = ""
            };
            edit.TextChanged += new EventHandler(recPage_tablet.iec_TextChanged);
            edit.Recognition += new InkEditRecognitionEventHandler(recPage_tablet.iec_Recognition);
            edit.Tag = c;
            return edit;
        }

        /// <summary>
        /// Appends the top recognition candidate to the Tag control, then clears the ink and text
        /// so the next result starts fresh; any exception is caught and ignored.
        /// </summary>
        private static void iec_Recognition(object sender, InkEditRecognitionEventArgs e)
        {
            
            try
            {
                string topString = e.RecognitionResult.TopString;
                Control tag = (Control)((InkEdit)sender).Tag;
                if (tag != null)
                {
                    tag.Text = tag.Text + topString;
                }
                ((InkEdit)sender).Clear();
                ((InkEdit)sender).Text = "";
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Blanks the InkEdit whenever its text changes, so text only ever accumulates in the Tag
        /// control.
        /// </summary>
        private static void iec_TextChanged(object sender, EventArgs e)
        {
            ((Control)sender).Text = "";
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(recPage_tablet));
            this.inkEdit1 = new InkEdit();
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.label3 = new Label();
            this.button11 = new Button();
            this.button12 = new Button();
            this.button10 = new Button();
            this.button9 = new Button();
            this.button8 = new Button();
            this.button7 = new Button();
            this.button6 = new Button();
            this.button5 = new Button();
            this.button3 = new Button();
            this.button4 = new Button();
            this.button1 = new Button();
            this.SuspendLayout();
            this.inkEdit1.BackColor = System.Drawing.Color.FromArgb(0xc0, 0xc0, 0xff);
            this.inkEdit1.Location = new System.Drawing.Point(8, 0x10);
            this.inkEdit1.Name = "inkEdit1";
            this.inkEdit1.ScrollBars = RichTextBoxScrollBars.Vertical;
            this.inkEdit1.Size = new System.Drawing.Size(0x310, 0x7e);
            this.inkEdit1.TabIndex = 0;
            this.inkEdit1.Text = "";
            this.inkEdit1.UseMouseForInput = true;
            this.inkEdit1.TextChanged += new EventHandler(this.inkEdit1_TextChanged);
            this.label1.Location = new System.Drawing.Point(8, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(160, 0x17);
            this.label1.TabIndex = 2;
            this.label1.Text = "Text Writing Area";
            this.textBox1.Location = new System.Drawing.Point(11, 0xa6);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(0x310, 0x47);
            this.textBox1.TabIndex = 4;
            this.label3.Location = new System.Drawing.Point(11, 0x94);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0x70, 0x17);
            this.label3.TabIndex = 5;
            this.label3.Text = "Resulting Text";
            this.button11.BackColor = System.Drawing.Color.Navy;
            this.button11.ForeColor = System.Drawing.Color.White;
            this.button11.Location = new System.Drawing.Point(9, 0x10b);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(0x8e, 0x18);
            this.button11.TabIndex = 13;
            this.button11.Text = "Replace Text";
            this.button11.UseVisualStyleBackColor = false;
            this.button11.Click += new EventHandler(this.button11_Click);
            this.button12.BackColor = System.Drawing.Color.Navy;
            this.button12.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.button12.ForeColor = System.Drawing.Color.White;
            this.button12.Location = new System.Drawing.Point(0x2bd, 0x10f);
            this.button12.Name = "button12";
            this.button12.Size = new System.Drawing.Size(0x30, 0x12);
            this.button12.TabIndex = 0x2c;
            this.button12.Text = "Clear";
            this.button12.UseVisualStyleBackColor = false;
            this.button12.Click += new EventHandler(this.button12_Click);
            this.button10.BackColor = System.Drawing.Color.Navy;
            this.button10.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.button10.ForeColor = System.Drawing.Color.White;
            this.button10.Location = new System.Drawing.Point(0x2a5, 0x10f);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(0x18, 0x12);
            this.button10.TabIndex = 0x2b;
            this.button10.Text = "»";
            this.button10.UseVisualStyleBackColor = false;
            this.button10.Click += new EventHandler(this.button10_Click);
            this.button9.BackColor = System.Drawing.Color.Navy;
            this.button9.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.button9.ForeColor = System.Drawing.Color.White;
            this.button9.Location = new System.Drawing.Point(0x28d, 0x10f);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(0x18, 0x12);
            this.button9.TabIndex = 0x2a;
            this.button9.Text = "«";
            this.button9.UseVisualStyleBackColor = false;
            this.button9.Click += new EventHandler(this.button9_Click);
            this.button8.BackColor = System.Drawing.Color.Navy;
            this.button8.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.button8.ForeColor = System.Drawing.Color.White;
            this.button8.Location = new System.Drawing.Point(0x245, 0x10f);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(0x48, 0x12);
            this.button8.TabIndex = 0x29;
            this.button8.Text = "apostrophe";
            this.button8.UseVisualStyleBackColor = false;
            this.button8.Click += new EventHandler(this.button8_Click);
            this.button7.BackColor = System.Drawing.Color.Navy;
            this.button7.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.button7.ForeColor = System.Drawing.Color.White;
            this.button7.Location = new System.Drawing.Point(0x215, 0x10f);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(0x30, 0x12);
            this.button7.TabIndex = 40;
            this.button7.Text = "period";
            this.button7.UseVisualStyleBackColor = false;
            this.button7.Click += new EventHandler(this.button7_Click);
            this.button6.BackColor = System.Drawing.Color.Navy;
            this.button6.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.button6.ForeColor = System.Drawing.Color.White;
            this.button6.Location = new System.Drawing.Point(0x1dd, 0x10f);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(0x38, 0x12);
            this.button6.TabIndex = 0x27;
            this.button6.Text = "comma";
            this.button6.UseVisualStyleBackColor = false;
            this.button6.Click += new EventHandler(this.button6_Click);
            this.button5.BackColor = System.Drawing.Color.Navy;
            this.button5.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.button5.ForeColor = System.Drawing.Color.White;
            this.button5.Location = new System.Drawing.Point(0x1ad, 0x10f);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(0x30, 0x12);
            this.button5.TabIndex = 0x26;
            this.button5.Text = "Enter";
            this.button5.UseVisualStyleBackColor = false;
            this.button5.Click += new EventHandler(this.button5_Click);
            this.button3.BackColor = System.Drawing.Color.Navy;
            this.button3.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.button3.ForeColor = System.Drawing.Color.White;
            this.button3.Location = new System.Drawing.Point(0x17d, 0x10f);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(0x30, 0x12);
            this.button3.TabIndex = 0x25;
            this.button3.Text = "Space";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new EventHandler(this.button3_Click);
            this.button4.BackColor = System.Drawing.Color.Navy;
            this.button4.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.button4.ForeColor = System.Drawing.Color.White;
            this.button4.Location = new System.Drawing.Point(0x135, 0x10f);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(0x48, 0x12);
            this.button4.TabIndex = 0x24;
            this.button4.Text = "BackSpace";
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Click += new EventHandler(this.button4_Click);
            this.button1.BackColor = System.Drawing.Color.Navy;
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(0xaf, 0x10b);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(0x80, 0x18);
            this.button1.TabIndex = 0x2d;
            this.button1.Text = "Append Text";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.AutoScaleBaseSize = new System.Drawing.Size(7, 15);
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(0x31e, 0x129);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button12);
            this.Controls.Add(this.button10);
            this.Controls.Add(this.button9);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button11);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.inkEdit1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "recPage_tablet";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Hand Writing Entry";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The form's own ink area hands text changes to MedComp.iec_TextChanged.
        /// </summary>
        private void inkEdit1_TextChanged(object sender, EventArgs e)
        {
            MedComp.iec_TextChanged(sender, e);
        }

        /// <summary>
        /// Every key button goes through here, so all keystrokes target textBox1.
        /// </summary>
        private void sendKeys(string key)
        {
            findPat.sendKeys(key, this.textBox1);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (this.IsDisposed || this.Disposing) return;
            if ((this.control != null) && (this.textBox1 != null))
            {
                // The trimmed text is joined with one space: target "abc" and box " 12 " give "abc
                // 12", while an empty target gives " 12".
                this.control.Text = this.control.Text + " " + this.textBox1.Text.Trim();
                this.control.Focus();
                SendKeys.Send("{TAB}");
                SendKeys.Flush();
                base.Close();
            }
        }
    }
}
