/*
 * Extends the inherited override panel with a third caption and text box, placed one 23-pixel row
 * below the second and included in the serialized string. The public constructor lets the base
 * build the earlier rows first. It then positions row three relative to label2Name and textBox2
 * and grows floatPanel by the same 23 pixels, so it relies on those base controls already
 * existing. ToString appends the L3 and T3 fragments after whatever the base emits.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIBERO;

namespace normeto.opti.easyappt
{
    public class OverrideControl3 : OverrideControl2
    {
        protected Label label3Name;
        protected TextBox textBox3;
        private System.ComponentModel.IContainer components = null;

        // Constructors.

        public OverrideControl3(bool enabled, int sort, int id, string name, string displayName, string display2, string label2, string display3, string label3) : base (enabled, sort, id, name, displayName, display2, label2)
        {

            // Only this constructor creates the row-three controls; the protected constructors
            // leave label3Name and textBox3 null.
            label3Name = new System.Windows.Forms.Label();
            textBox3 = new System.Windows.Forms.TextBox();
            floatPanel.SuspendLayout();

            // 
            // label3Name
            // 
            this.label3Name.AutoSize = true;
            // The position is taken from row two plus the 23-pixel row pitch, e.g. a second
            // caption at Y 30 puts this one at Y 53.
            this.label3Name.Location = new System.Drawing.Point(label2Name.Location.X, label2Name.Location.Y + 23);
            this.label3Name.Name = "label3Name";
            this.label3Name.Size = new System.Drawing.Size(35, 13);
            this.label3Name.TabIndex = 6;
            this.label3Name.Text = label3;
            // 
            // textBox3
            // 
            this.textBox3.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            // The box uses textBox2's column and width, and the Top, Left and Right anchor makes
            // it widen as the panel widens.
            this.textBox3.Location = new System.Drawing.Point(textBox2.Location.X, textBox2.Location.Y + 23);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(textBox2.Size.Width, 20);
            this.textBox3.TabIndex = 7;
            this.textBox3.Text = display3;
            // 
            // floatPanel
            // 
            floatPanel.Controls.Add(this.label3Name);
            floatPanel.Controls.Add(this.textBox3);
            this.Name = "OverrideUserTriple";
            // Height grows by one row pitch so the new row is not clipped; width is kept as it
            // was.
            floatPanel.Size = new System.Drawing.Size(floatPanel.Size.Width, floatPanel.Size.Height + 23);

            // Panel layout was held while the children were added; the control itself is then laid
            // out once after all changes.
            floatPanel.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Forwards to the two-row base only; no third caption or box is created here.
        /// </summary>
        protected OverrideControl3(bool enabled, int sort, int id, string name, string displayName, string display2, string label2) : base(enabled, sort, id, name, displayName, display2, label2) { }

        protected OverrideControl3(bool enabled, int sort, int id, string name, string displayName) : base(enabled, sort, id, name, displayName) { }

        // Properties.
        public string DisplayText3 { get { if (string.IsNullOrEmpty(textBox3.Text)) return string.Empty; else return textBox3.Text; } set { textBox3.Text = value; } }
        
        // Methods.

        public override string ToString()
        {
            // Appended after the base fragments. Entered text is HTML-encoded, e.g. "&" becomes
            // "&amp;"; the label is not.
            return base.ToString() + BRIBERO.Utilities.makexml(label3Name.Text, "L3") + BRIBERO.Utilities.makexml(System.Web.HttpUtility.HtmlEncode(textBox3.Text), "T3");
        }

        /// <summary>
        /// Disposes the local container only when called with disposing true and when it was
        /// assigned, and always defers to the base afterwards.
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
