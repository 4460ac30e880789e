/*
 * Adds a fifth label and text-box row under the fourth row from OverrideControl4, in the same way
 * that class adds its row: a 23-pixel step down, the same column width, and a panel that grows by
 * one row. The public constructor builds rows two to five; the protected constructors stop at
 * fewer rows, leaving the fifth-row fields unset. DisplayText5 reads and writes the new text box,
 * and ToString appends elements L5 and T5 after the serialization of rows one to four.
 * InsuranceUserControl builds on this class.
 */
using System;
using System.Windows.Forms;
using static normeto.opti.easyappt.SortablePanel;
using BRIBERO;
using System.Web;


namespace normeto.opti.easyappt
{
    public class OverrideControl5 : OverrideControl4
    {
        protected Label label5Name;
        protected TextBox textBox5;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// label4Name and textBox4 must already exist, which is why the base call goes to
        /// OverrideControl4's public constructor that creates the fourth row.
        /// </summary>
        public OverrideControl5(bool enabled, int sort, int id, string name, string displayName, string display2, string label2, string display3, string label3, string display4, string label4, string display5, string label5) :
            base(enabled, sort, id, name, displayName, display2, label2, display3, label3, display4, label4)
        {
            this.label5Name = new System.Windows.Forms.Label();
            this.textBox5 = new System.Windows.Forms.TextBox();
            floatPanel.SuspendLayout();

            this.label5Name.AutoSize = true;
            // The fifth row copies the fourth row's X position and moves down 23 pixels; the text
            // box also takes the fourth box's width.
            this.label5Name.Location = new System.Drawing.Point(label4Name.Location.X, label4Name.Location.Y + 23);
            this.label5Name.Name = "label5Name";
            this.label5Name.Size = new System.Drawing.Size(35, 13);
            this.label5Name.TabIndex = 8;
            this.label5Name.Text = label5;

            this.textBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox5.Location = new System.Drawing.Point(textBox4.Location.X, textBox4.Location.Y + 23);
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new System.Drawing.Size(textBox4.Size.Width, 20);
            this.textBox5.TabIndex = 9;
            this.textBox5.Text = display5;

            floatPanel.Controls.Add(this.label5Name);
            floatPanel.Controls.Add(this.textBox5);

            this.Name = "OverrideUserQuint";
            // The panel grows by one more row height; without this the new row would lie below the
            // visible area.
            floatPanel.Size = new System.Drawing.Size(floatPanel.Size.Width, floatPanel.Size.Height + 23);
            floatPanel.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// This constructor reaches OverrideControl4's public constructor, so row four is built but
        /// row five is not; label5Name and textBox5 stay null.
        /// </summary>
        protected OverrideControl5(bool enabled, int sort, int id, string name, string displayName, string display2, string label2, string display3, string label3, string display4, string label4) :
            base(enabled, sort, id, name, displayName, display2, label2, display3, label3, display4, label4)
        {        
        }

        /// <summary>
        /// This and the shorter constructors below also skip row four, so neither DisplayText4 nor
        /// DisplayText5 can be used on such instances.
        /// </summary>
        protected OverrideControl5(bool enabled, int sort, int id, string name, string displayName, string display2, string label2, string display3, string label3) :
            base(enabled, sort, id, name, displayName, display2, label2, display3, label3)
        {
        }

        protected OverrideControl5(bool enabled, int sort, int id, string name, string displayName, string display2, string label2) :
            base(enabled, sort, id, name, displayName, display2, label2)
        {
        }

        protected OverrideControl5(bool enabled, int sort, int id, string name, string displayName) :
            base(enabled, sort, id, name, displayName)
        {
        }

        /// <summary>
        /// Returns String.Empty in place of a null or empty text; the setter writes straight into
        /// the text box.
        /// </summary>
        public String DisplayText5
        {
            get
            {
                if (String.IsNullOrEmpty(textBox5.Text))
                    return String.Empty;
                return textBox5.Text;
            }
            set
            {
                textBox5.Text = value;
            }
        }

        /// <summary>
        /// The base output already contains L1..T4, so the fifth row's elements come last; the text
        /// is HTML-encoded for the same reason as T4, and InsuranceUserControl's paste decodes it.
        /// </summary>
        public override String ToString()
        {
            return base.ToString() +
                Utilities.makexml(label5Name.Text, "L5") +
                Utilities.makexml(HttpUtility.HtmlEncode(textBox5.Text), "T5");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
