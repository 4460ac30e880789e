/*
 * Shows a saved eligibility file: it reads the text, tries to deserialize it as a benefit array,
 * and passes the benefits, the name before the first dot and the raw text to its one eligibility
 * control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using normeto.opti.utilities;
using System.IO;

namespace normeto.opti.gateway
{
    public class displayEli : Form
    {
        private GWEligibility gwEligibility1;

        private IContainer components = null;

        public displayEli(string filename)
        {
            // Must run first, because it creates gwEligibility1, which setValues needs.
            this.InitializeComponent();
            string text=File.ReadAllText(filename);
            eligibilityresponseSubscriberBenefit[] bens = null;
            // A failed parse is ignored and leaves bens null.
            try { bens = Utilities.Deserialize<eligibilityresponseSubscriberBenefit[]>(text, true); }
            catch (Exception) { }
            // For example, "a.b.xml" gives "a".
            this.gwEligibility1.setValues(0,filename.Substring(0,filename.IndexOf('.')),bens,text);
            this.Show();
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(displayEli));
            this.gwEligibility1 = new GWEligibility();
            this.SuspendLayout();
            // 
            // gwEligibility1
            // 
            this.gwEligibility1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gwEligibility1.Location = new Point(1, 3);
            this.gwEligibility1.Name = "gwEligibility1";
            this.gwEligibility1.Size = new Size(543, 168);
            this.gwEligibility1.TabIndex = 0;
            // 
            // displayEli
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(545, 171);
            this.Controls.Add(this.gwEligibility1);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "displayEli";
            this.Text = "Display Eligibility";
            this.ResumeLayout(false);
        }
    }
}
