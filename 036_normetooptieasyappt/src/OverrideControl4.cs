/*
 * Adds a fourth label and text-box row to the panel built by OverrideControl3, placed 23 pixels
 * below the third row, and grows the panel to fit. The public constructor builds the row; the
 * protected ones only pass their arguments on, so subclasses with fewer rows can skip it. The
 * row's text is exposed as DisplayText4 and appended to the base serialization as elements L4 and
 * T4.
 */
using System;
using System.Windows.Forms;
using static normeto.opti.easyappt.SortablePanel;
using BRIBERO;
using System.Web;


namespace normeto.opti.easyappt
{
    public class OverrideControl4 : OverrideControl3
    {
        protected Label label4Name;
        protected TextBox textBox4;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The base class must have created label3Name and textBox3 first, because the new row
        /// takes its position and width from them.
        /// </summary>
        public OverrideControl4(bool enabled, int sort, int id, string name, string displayName, string display2, string label2, string display3, string label3, string display4, string label4) :
            base(enabled, sort, id, name, displayName, display2, label2, display3, label3)
        {
            this.label4Name = new System.Windows.Forms.Label();
            this.textBox4 = new System.Windows.Forms.TextBox();
            floatPanel.SuspendLayout();

            this.label4Name.AutoSize = true;
            // Each new row is placed one fixed 23-pixel step below the previous row, in both
            // columns.
            this.label4Name.Location = new System.Drawing.Point(label3Name.Location.X, label3Name.Location.Y + 23);
            this.label4Name.Name = "label4Name";
            this.label4Name.Size = new System.Drawing.Size(35, 13);
            this.label4Name.TabIndex = 8;
            this.label4Name.Text = label4;

            this.textBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox4.Location = new System.Drawing.Point(textBox3.Location.X, textBox3.Location.Y + 23);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(textBox3.Size.Width, 20);
            this.textBox4.TabIndex = 9;
            this.textBox4.Text = display4;

            floatPanel.Controls.Add(this.label4Name);
            floatPanel.Controls.Add(this.textBox4);

            this.Name = "OverrideUserQuad";
            // The panel grows by one row height; PerformLayout then lays out the control with the
            // new row in place.
            floatPanel.Size = new System.Drawing.Size(floatPanel.Size.Width, floatPanel.Size.Height + 23);
            floatPanel.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// These protected constructors create neither label4Name nor textBox4, so DisplayText4 and
        /// ToString rely on the public constructor having run.
        /// </summary>
        protected OverrideControl4(bool enabled, int sort, int id, string name, string displayName, string display2, string label2, string display3, string label3) :
            base(enabled, sort, id, name, displayName, display2, label2, display3, label3)
        {
        }

        protected OverrideControl4(bool enabled, int sort, int id, string name, string displayName, string display2, string label2) :
            base(enabled, sort, id, name, displayName, display2, label2)
        {
        }

        protected OverrideControl4(bool enabled, int sort, int id, string name, string displayName) :
            base(enabled, sort, id, name, displayName)
        {
        }

        /// <summary>
        /// Returns String.Empty in place of a null or empty text.
        /// </summary>
        public String DisplayText4
        {
            get
            {
                if (String.IsNullOrEmpty(textBox4.Text))
                    return String.Empty;
                return textBox4.Text;
            }
            set
            {
                textBox4.Text = value;
            }
        }

        /// <summary>
        /// The label is written as-is, but the user's text is HTML-encoded, so "A &amp; B" is
        /// stored as "A &amp;amp; B" and cannot break the surrounding element; a paste handler must
        /// HtmlDecode it.
        /// </summary>
        public override String ToString()
        {
            return base.ToString() +
                Utilities.makexml(label4Name.Text, "L4") + 
                Utilities.makexml(HttpUtility.HtmlEncode(textBox4.Text), "T4");
        }

        /// <summary>
        /// components is disposed only when it is non-null, then the base class releases its own
        /// controls.
        /// </summary>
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
