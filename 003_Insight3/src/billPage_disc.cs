/*
 * Asks whether to apply a courtesy discount percentage, prefilled from the constructor argument.
 * Apply sets DialogResult to OK and hides the form, while No Discount is the cancel button and
 * returns Cancel. The caller reads the chosen percentage from the public numericUpDown1.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelteRix;
using normeto.libs;
using normeto.opti.utilities;

namespace Insight3
{
    /// <summary>
    /// Summary description for billPage_disc.
    /// </summary>
    public class billPage_disc : Form
    {
        private Button button1;
        private Button button2;
        private Label label1;
        private Label label2;
        /// <summary>
        /// Public so the caller can read the percentage the user left after the dialog returns.
        /// </summary>
        public NumericUpDown numericUpDown1;

        /// <summary>
        /// Required designer variable.
        /// </summary>

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The discount goes in through Text as a whole number, after InitializeComponent has
        /// created the control.
        /// </summary>
        public billPage_disc(int discount)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
            numericUpDown1.Text = discount.ToString();
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }


        /// <summary>
        /// Hides instead of closing, so the form and numericUpDown1 stay readable by the caller
        /// afterward.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            this.Hide();
        }


        #region Windows Form Designer generated code


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof (billPage_disc));
            button1 = new Button();
            button2 = new Button();
            label1 = new Label();
            numericUpDown1 = new NumericUpDown();
            label2 = new Label();
            ((System.ComponentModel.ISupportInitialize) (numericUpDown1)).BeginInit();
            SuspendLayout();
            // 
            // button1
            // 
            button1.BackColor = Color.Navy;
            button1.DialogResult = DialogResult.Cancel;
            button1.ForeColor = Color.White;
            button1.Location = new Point(32, 88);
            button1.Name = "button1";
            button1.Size = new Size(96, 23);
            button1.TabIndex = 1;
            button1.Text = "No Discount";
            button1.UseVisualStyleBackColor = false;
            // 
            // button2
            // 
            button2.BackColor = Color.Navy;
            button2.ForeColor = Color.White;
            button2.Location = new Point(232, 88);
            button2.Name = "button2";
            button2.Size = new Size(120, 23);
            button2.TabIndex = 2;
            button2.Text = "Apply Discount";
            button2.UseVisualStyleBackColor = false;
            button2.Click += new EventHandler(button2_Click);
            // 
            // label1
            // 
            label1.Location = new Point(8, 16);
            label1.Name = "label1";
            label1.Size = new Size(360, 40);
            label1.TabIndex = 9;
            label1.Text =
                "This Patient has a Courtesy Discount on File.  Would you like to apply this Discount to this Invoice?";
            // 
            // numericUpDown1
            // 
            numericUpDown1.Location = new Point(136, 56);
            numericUpDown1.Name = "numericUpDown1";
            numericUpDown1.Size = new Size(48, 22);
            numericUpDown1.TabIndex = 0;
            numericUpDown1.TextAlign = HorizontalAlignment.Right;
            // 
            // label2
            // 
            label2.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label2.Location = new Point(184, 56);
            label2.Name = "label2";
            label2.Size = new Size(32, 23);
            label2.TabIndex = 11;
            label2.Text = "%";
            // 
            // billPage_disc
            // 
            AcceptButton = button2;
            AutoScaleBaseSize = new Size(7, 15);
            BackColor = Color.FromArgb(224, 224, 224);
            CancelButton = button1;
            ClientSize = new Size(384, 126);
            Controls.Add(label2);
            Controls.Add(numericUpDown1);
            Controls.Add(label1);
            Controls.Add(button2);
            Controls.Add(button1);
            Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            ForeColor = SystemColors.InfoText;
            Icon = ((Icon) (resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "billPage_disc";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Apply Courtesy Discount";
            TopMost = true;
            ((System.ComponentModel.ISupportInitialize) (numericUpDown1)).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
