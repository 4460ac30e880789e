/*
 * Adds a sixth caption and text box beneath the five rows built by OverrideControl5, spaced 23
 * pixels below row five, and appends their L6 and T6 fragments to the base serialization. The
 * public constructor passes every earlier label and value pair down the chain. Rows two through
 * five therefore exist before row six is placed against label5Name and textBox5. The protected
 * overloads pass fewer pairs and create no sixth row, which leaves label6Name and textBox6 null.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIBERO;

namespace normeto.opti.easyappt
{
    /// <summary>
    /// floatPanel comes from the base chain; this class only adds its two controls to it and
    /// enlarges it.
    /// </summary>
    public class OverrideControl6 : OverrideControl5
    {
        protected Label label6Name;
        protected TextBox textBox6;
        private System.ComponentModel.IContainer components = null;

        // Constructors.

        public OverrideControl6(bool enabled, int sort, int id, string name, string displayName, string display2, string label2, string display3, string label3, string display4, string label4, string display5, string label5, string display6, string label6) : base(enabled, sort, id, name, displayName, display2, label2, display3, label3, display4, label4, display5, label5)
        {
            // Both controls are created before layout is suspended and before any property reads
            // them.
            label6Name = new System.Windows.Forms.Label();
            textBox6 = new System.Windows.Forms.TextBox();
            floatPanel.SuspendLayout();

            // 
            // label6Name
            // 
            this.label6Name.AutoSize = true;
            // The row pitch is 23 pixels, so a fifth caption at Y 99 puts this one at Y 122.
            this.label6Name.Location = new System.Drawing.Point(label5Name.Location.X, label5Name.Location.Y + 23);
            this.label6Name.Name = "label5Name";
            this.label6Name.Size = new System.Drawing.Size(35, 13);
            // TabIndex 8 for the caption and 9 for the box order row six after the earlier rows
            // when tabbing.
            this.label6Name.TabIndex = 8;
            this.label6Name.Text = label6;
            // 
            // textBox6
            // 
            this.textBox6.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            // Aligned to textBox5's column and width with a fixed height of 20; the anchor
            // stretches it horizontally with the panel.
            this.textBox6.Location = new System.Drawing.Point(textBox5.Location.X, textBox5.Location.Y + 23);
            this.textBox6.Name = "textBox6";
            this.textBox6.Size = new System.Drawing.Size(textBox5.Size.Width, 20);
            this.textBox6.TabIndex = 9;
            this.textBox6.Text = display6;
            // 
            // floatPanel
            // 
            floatPanel.Controls.Add(this.label6Name);
            floatPanel.Controls.Add(this.textBox6);
            this.Name = "OverrideUserSex";
            // Panel height grows by one 23-pixel row and width is unchanged, e.g. a height of 140
            // becomes 163.
            floatPanel.Size = new System.Drawing.Size(floatPanel.Size.Width, floatPanel.Size.Height + 23);

            // Resumes without an immediate layout pass, then lays out this control once after all
            // changes.
            floatPanel.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Five-row form: forwards four label and value pairs and builds no sixth row.
        /// </summary>
        protected OverrideControl6(bool enabled, int sort, int id, string name, string displayName, string display2, string label2, string display3, string label3, string display4, string label4, string display5, string label5) : base(enabled, sort, id, name, displayName, display2, label2, display3, label3, display4, label4, display5, label5) { }

        protected OverrideControl6(bool enabled, int sort, int id, string name, string displayName, string display2, string label2, string display3, string label3, string display4, string label4) : base(enabled, sort, id, name, displayName, display2, label2, display3, label3, display4, label4) { }

        protected OverrideControl6(bool enabled, int sort, int id, string name, string displayName, string display2, string label2, string display3, string label3) : base(enabled, sort, id, name, displayName, display2, label2, display3, label3) { }

        protected OverrideControl6(bool enabled, int sort, int id, string name, string displayName, string display2, string label2) : base(enabled, sort, id, name, displayName, display2, label2) { }

        /// <summary>
        /// Passes only the common fields; no extra rows are built at this level.
        /// </summary>
        protected OverrideControl6(bool enabled, int sort, int id, string name, string displayName) : base(enabled, sort, id, name, displayName) { }

        // Properties.
        public string DisplayText6 { get
            {
                // Null and empty text both come back as string.Empty, so the getter never returns
                // null.
                if (string.IsNullOrEmpty(textBox6.Text)) return string.Empty;
                else return textBox6.Text;
            }
            // The setter writes straight through to the box with no normalisation.
            set { textBox6.Text = value; }
        }
        
        // Methods.

        public override string ToString()
        {
            // Fragments append after the base's, L6 then T6. Only the entered text is encoded,
            // e.g. "a<b" becomes "a&lt;b"; the label goes in as it stands.
            return base.ToString() +
                BRIBERO.Utilities.makexml(label6Name.Text, "L6") + BRIBERO.Utilities.makexml(System.Web.HttpUtility.HtmlEncode(textBox6.Text), "T6");
        }

        /// <summary>
        /// Follows the same pattern as OverrideControl3: the local container is disposed only when
        /// disposing is true and it is non-null, and the base always runs afterwards.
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
