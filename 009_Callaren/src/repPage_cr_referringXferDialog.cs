/*
 * Shows a dialog where the user picks a referring provider and types a reason, then hands the
 * chosen provider, its Direct address and the reason back to the caller. The constructor loads the
 * provider array once and fills the drop-down with items whose Code is each provider's array
 * position. Picking an item maps that Code back into the array and stores the provider. The export
 * button closes the form with DialogResult OK only when a coded item is selected, so a caller
 * should check for OK before reading SendToProvider, DirectEmail and Reason.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using normeto.opti.aims;
using normeto.opti.easyappt;
using normeto.opti.utilities;
using normeto.libs;
using VelteRix;

namespace Callaren
{
    public class repPage_cr_referringXferDialog : Form
    {
        private InsProvider[] referrings;
        private InsProvider pro;
        private System.Windows.Forms.ComboBox referralDoc;
        private System.Windows.Forms.Button buttonReferral;
        private System.Windows.Forms.Label label5;
        private normeto.opti.utilities.WaterMarkTextBox referralReason;
        private System.ComponentModel.IContainer components = null;

        public repPage_cr_referringXferDialog()
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false),"start"));
            InitializeComponent();
            // Must run after InitializeComponent, since the combo box exists only then;
            // getReferringDocs also fills referrings, which the selection handler indexes into.
            referralDoc.Items.AddRange(getReferringDocs().ToArray());
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false),"end"));
        }
        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false),"start"));
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false),"end"));
        }

        private void buttonReferral_Click(object sender, EventArgs e)
        {
            SelectableItem sItem = (SelectableItem)referralDoc.SelectedItem;
            if (sItem == null || string.IsNullOrEmpty(sItem.Code))
            {
                MessageBox.Show("You must select a physican before exporting.  To add to this list go to Admin->Defaults->Patient Page Defaults->Professional Referrals");
            }
            else
            {
                // The dialog closes only once a physician with a code is selected, so
                // SendToProvider is set by the time it closes this way, with DialogResult OK.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }            
        }

        private void referralDoc_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectableItem value = (SelectableItem)referralDoc.SelectedItem;
            // An item with an empty Code leaves pro as it was.
            if (string.IsNullOrEmpty(value.Code)) { }
            else
            {
                // The combo box is Sorted, so SelectedIndex no longer follows array order and the
                // Code carries the original position. Example: providers [Zed, Adam] give items
                // 0/Zed and 1/Adam; Adam is listed first, and choosing it parses 1 and stores
                // referrings[1].
                int idx = int.Parse(value.Code);
                pro = referrings[idx];
            }
        }

        /// <summary>
        /// Retrieve a list of external referring docs (i.e. only ones with IDs).  The retrived array order becomes the fixed index
        /// position for its item in the drop down box.
        /// </summary>
        /// <returns>A list of SelectableItem suitable for adding to the drop down box</returns>
        private List<SelectableItem> getReferringDocs()
        {
            // this is not a real index, but should be consistent
            referrings = NORMETOAdmin.Admin.getReferringProviders().ToArray();
            List<SelectableItem> data = new List<SelectableItem>();
            // Each item's Code is its array position as text and its display text is the
            // provider's ToString, so two providers with the same text still map to distinct
            // entries.
            for (int i = 0; i < referrings.Length; i++) data.Add(new SelectableItem(i.ToString(), referrings[i].ToString()));
            return data;
        }

        /// <summary>
        /// Retrieve the provider to whon the information should be sent
        /// </summary>
        public InsProvider SendToProvider
        {
            get
            {
                // Null until a coded item has been selected.
                return pro;
            }
        }

        /// <summary>
        /// The selected physician's Direct address, or null when none is on file.
        /// </summary>
        public string DirectEmail
        {
            // A channel matches when its Type string equals the name of the DirectEmail enum
            // member.
            get { return pro?.CommunicationChannels?.Find(c => c.Type == InsCommunication.commType.DirectEmail.ToString())?.Value; }
        }

        public string Reason
        {
            get
            {
                // Read from the text box when the caller asks, not captured when the dialog
                // closes.
                return referralReason.Text;
            }
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_cr_referringXferDialog));
            this.referralDoc = new System.Windows.Forms.ComboBox();
            this.buttonReferral = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.referralReason = new normeto.opti.utilities.WaterMarkTextBox();
            this.SuspendLayout();
            // 
            // referralDoc
            // 
            this.referralDoc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.referralDoc.FormattingEnabled = true;
            this.referralDoc.Location = new System.Drawing.Point(12, 24);
            this.referralDoc.Name = "referralDoc";
            this.referralDoc.Size = new System.Drawing.Size(332, 21);
            this.referralDoc.Sorted = true;
            this.referralDoc.TabIndex = 14;
            this.referralDoc.SelectedIndexChanged += new System.EventHandler(this.referralDoc_SelectedIndexChanged);
            // 
            // buttonReferral
            // 
            this.buttonReferral.Location = new System.Drawing.Point(12, 77);
            this.buttonReferral.Name = "buttonReferral";
            this.buttonReferral.Size = new System.Drawing.Size(200, 23);
            this.buttonReferral.TabIndex = 15;
            this.buttonReferral.Text = "Export Transition of Care Documents";
            this.buttonReferral.UseVisualStyleBackColor = true;
            this.buttonReferral.Click += new System.EventHandler(this.buttonReferral_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(9, 8);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(157, 13);
            this.label5.TabIndex = 17;
            this.label5.Text = "Physician to receive documents";
            // 
            // referralReason
            // 
            this.referralReason.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.referralReason.Location = new System.Drawing.Point(12, 51);
            this.referralReason.Name = "referralReason";
            this.referralReason.Size = new System.Drawing.Size(332, 20);
            this.referralReason.TabIndex = 16;
            this.referralReason.WaterMarkColor = System.Drawing.Color.Gray;
            this.referralReason.WaterMarkText = "Reason for Referral";
            // 
            // repPage_cr_referringXferDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(353, 111);
            this.Controls.Add(this.referralDoc);
            this.Controls.Add(this.buttonReferral);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.referralReason);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "repPage_cr_referringXferDialog";
            this.Text = "Who is this export for?";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
