/*
 * Builds an insurance entry editor on top of the five-row label/text-box panel it inherits, with a
 * row of radio buttons above the inherited rows for choosing the insurance type. The constructor
 * lets the base class lay out the rows, moves each one down 23 pixels, and places one radio button
 * per entry of insuranceTypes in the space this frees. The selected type is read back from
 * whichever radio button is checked, through the InsuranceType index, notDefaults and ToString. A
 * right-click menu copies the serialized text to the clipboard and pastes the five text fields
 * back from clipboard text in that format.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using static normeto.opti.easyappt.SortablePanel;
using BRIBERO;
using System.Web;

namespace normeto.opti.easyappt
{
    public class InsuranceUserControl : OverrideControl5, ISortableControl
    {
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripMenuItem locToolStripMenuItem = new ToolStripMenuItem();

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The order of this array fixes the InsuranceType indices (0 is "Medical", 1 is "Vision"),
        /// and each radio button's Text is matched against these exact strings. The array is public
        /// and static, so a change to it affects every instance.
        /// </summary>
        public static string[] insuranceTypes = { "Medical", "Vision" };

        /// <summary>
        /// The caller's text1..text4 fill display rows 2 to 5, and every one of those rows gets the
        /// label "Req'd field"; the type string only chooses which radio button starts checked.
        /// </summary>
        public InsuranceUserControl(bool enabled, int sort, int id, string name, string displayName, string text1, string text2, string text3, string text4, string type) :
            base(enabled, sort, id, name, displayName, text1, "Req'd field", text2, "Req'd field", text3, "Req'd field", text4, "Req'd field")
        {
            this.InitializeComponent();

            this.SuspendLayout();
            floatPanel.SuspendLayout();

            // The rows must already exist when this runs, because it moves the base class's
            // controls. Each of the five label/text-box pairs moves down by one row height (23) to
            // leave a free strip at the top for the radio buttons.
            labelDisplay.Location = new System.Drawing.Point(labelDisplay.Location.X, labelDisplay.Location.Y + 23);
            textBox1.Location = new System.Drawing.Point(textBox1.Location.X, textBox1.Location.Y + 23);
            label2Name.Location = new System.Drawing.Point(label2Name.Location.X, label2Name.Location.Y + 23);
            textBox2.Location = new System.Drawing.Point(textBox2.Location.X, textBox2.Location.Y + 23);
            label3Name.Location = new System.Drawing.Point(label3Name.Location.X, label3Name.Location.Y + 23);
            textBox3.Location = new System.Drawing.Point(textBox3.Location.X, textBox3.Location.Y + 23);
            label4Name.Location = new System.Drawing.Point(label4Name.Location.X, label4Name.Location.Y + 23);
            textBox4.Location = new System.Drawing.Point(textBox4.Location.X, textBox4.Location.Y + 23);
            label5Name.Location = new System.Drawing.Point(label5Name.Location.X, label5Name.Location.Y + 23);
            textBox5.Location = new System.Drawing.Point(textBox5.Location.X, textBox5.Location.Y + 23);

            // The panel grows by the same 23 pixels so that the lowest row, now moved down, is not
            // clipped.
            floatPanel.Size = new System.Drawing.Size(floatPanel.Size.Width, floatPanel.Size.Height + 23);

            for (int i = 0; i < insuranceTypes.Length; i++)
            {
                RadioButton radioButton = new RadioButton();
                radioButton.AutoSize = true;
                // The match is exact and case-sensitive, so a type of "medical", an empty string
                // or null leaves both buttons unchecked.
                radioButton.Checked = insuranceTypes[i].Equals(type);
                // Buttons sit 100 pixels apart from the text-box column: with textBox1 at X 120
                // they land at X 120 and 220, at Y 4 inside the freed strip.
                radioButton.Location = new System.Drawing.Point(textBox1.Location.X + i * 100, 4);
                radioButton.Margin = new Padding(4);
                radioButton.Name = "radioButton" + i.ToString();
                radioButton.Size = new System.Drawing.Size(100, 18);
                radioButton.TabIndex = 0;
                radioButton.TabStop = true;
                radioButton.Text = insuranceTypes[i];
                radioButton.UseVisualStyleBackColor = true;

                // WinForms makes radio buttons in the same container mutually exclusive, so
                // checking one here unchecks the other.
                floatPanel.Controls.Add(radioButton);
            }

            floatPanel.ResumeLayout(false);

            // The menu is built here rather than in InitializeComponent. It is created with the
            // components container so that Dispose also releases it.
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();

            this.contextMenuStrip1.SuspendLayout();
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(176, 80);

            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(175, 24);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);

            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(175, 24);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);

            this.ContextMenuStrip = this.contextMenuStrip1;
            // A right click also refreshes the text of locToolStripMenuItem and shows the menu at
            // the cursor.
            this.MouseClick += new MouseEventHandler(Ins_MouseClick);

            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(true);
        }

        private void InsuranceUserControl_Scroll(object sender, ScrollEventArgs e)
        {
            String ss = e.ToString();
        }

        private void LocToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.locToolStripMenuItem.Text = this.Location.ToString();
        }

        /// <summary>
        /// Returns true as soon as any field differs from the empty state: activated, any of the
        /// five texts non-empty, a sort order other than 1, or any type selected.
        /// </summary>
        public bool notDefaults()
        {
            OverrideControl5 ss = (OverrideControl5)this;
            if (ss.Activated || !String.IsNullOrEmpty(ss.DisplayText) ||
                ss.SortOrder != 1 ||
                !String.IsNullOrEmpty(ss.DisplayText2) ||
                !String.IsNullOrEmpty(ss.DisplayText3) ||
                !String.IsNullOrEmpty(ss.DisplayText4) ||
                !String.IsNullOrEmpty(ss.DisplayText5) ||
                !String.IsNullOrEmpty(getType())
            ) return true;
            return false;
        }

        /// <summary>
        /// Converts the checked radio button to its position in insuranceTypes, or an index back
        /// into a checked button.
        /// </summary>
        public int InsuranceType
        {
            get
            {
                foreach (Control rb in floatPanel.Controls)
                    if (rb is RadioButton && ((RadioButton)rb).Checked)
                    {
                        for (int i = 0; i < insuranceTypes.Length; i++)
                            if (insuranceTypes[i].Equals(rb.Text))
                                return i;
                    }
                // Returns 0 when nothing is checked, so "Medical" and no selection give the same
                // value here; getType tells them apart.
                return 0;
            }
            set
            {
                string type;
                // An index outside 0..Length-1 maps to an empty string, which matches no button
                // text, so every button ends up unchecked. For example, 1 checks "Vision" and
                // unchecks "Medical", while -1 or 2 clears both.
                if (value < 0 || value > insuranceTypes.Length - 1)
                    type = String.Empty;
                else
                    type = insuranceTypes[value];

                foreach (Control control in floatPanel.Controls)
                    if (control is RadioButton)
                        ((RadioButton)control).Checked = control.Text.Equals(type);
            }
        }

        /// <summary>
        /// Returns the text of the checked radio button, or an empty string when none is checked;
        /// notDefaults and ToString rely on this.
        /// </summary>
        private string getType()
        {
            foreach (Control rb in floatPanel.Controls)
                if (rb is RadioButton && ((RadioButton)rb).Checked)
                    return rb.Text;

            return String.Empty;
        }

        /// <summary>
        /// Appends the type element after the base serialization only when a type is chosen, so an
        /// entry with no type produces exactly the base output.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(base.ToString());

            string type = getType();
            if (!String.IsNullOrEmpty(type))
                sb.Append(Utilities.makexml(type, "type"));

            return sb.ToString();
        }

        protected void Ins_MouseClick(Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Right:
                    {
                        this.locToolStripMenuItem.Text = this.Location.ToString();
                        this.contextMenuStrip1.Show(this, new System.Drawing.Point(e.X, e.Y));
                        break;
                    }
            }
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Clipboard.SetText throws ExternalException when the clipboard cannot be opened,
                // for example while another program holds it; the user is asked to retry instead
                // of the error escaping the menu handler.
                Clipboard.SetText(this.ToString());
            }
            catch (System.Runtime.InteropServices.ExternalException)
            {
                MessageBox.Show("There was a problem with your computer's clipboard. Please try again.");
            }
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reads the T1..T5 elements produced by ToString and HTML-decodes each one, reversing
            // the HtmlEncode used when the text fields were serialized. Labels and the insurance
            // type are not pasted; all five fields are overwritten.
            string clip = System.Windows.Forms.Clipboard.GetText();

            string text1 = HttpUtility.HtmlDecode(Utilities.getStrFromXML(clip, "T1"));
            string text2 = HttpUtility.HtmlDecode(Utilities.getStrFromXML(clip, "T2"));
            string text3 = HttpUtility.HtmlDecode(Utilities.getStrFromXML(clip, "T3"));
            string text4 = HttpUtility.HtmlDecode(Utilities.getStrFromXML(clip, "T4"));
            string text5 = HttpUtility.HtmlDecode(Utilities.getStrFromXML(clip, "T5"));

            DisplayText = text1;
            DisplayText2 = text2;
            DisplayText3 = text3;
            DisplayText4 = text4;
            DisplayText5 = text5;
        }

        /// <summary>
        /// components is disposed only when it was created, then the base class releases the
        /// inherited controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
