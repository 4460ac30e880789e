/*
 * A user control that shows one eligibility response: a name label, a combo for picking a benefit,
 * a tab control and a read-only box with the response text. setValues fills all four, storing the
 * index in Tag. When there are benefits it passes the tabs and combo to
 * eligibilityresponseSubscriberBenefit.makeTabControl, and otherwise it empties them and disables
 * the combo. Choosing a combo entry selects the tab whose Name equals that entry, so this works
 * only when the tab names match the combo's string items.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace normeto.opti.gateway
{
    /// <summary>
    /// Shows one saved eligibility response: a tab a benefit (picked through the combo box) and
    /// the response text as it was saved.
    /// </summary>
    public class GWEligibility : UserControl
    {
        private Label nameLabel;
        private ComboBox benefitCombo;
        private TabControl benefitTabs;
        private TextBox rawText;

        public GWEligibility()
        {
            this.nameLabel = new Label();
            this.benefitCombo = new ComboBox();
            this.benefitTabs = new TabControl();
            this.rawText = new TextBox();
            this.SuspendLayout();
            this.nameLabel.Location = new Point(3, 3);
            this.nameLabel.Size = new Size(260, 21);
            this.benefitCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.benefitCombo.Location = new Point(270, 3);
            this.benefitCombo.Size = new Size(270, 21);
            this.benefitCombo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.benefitCombo.SelectedIndexChanged += new EventHandler(this.benefitCombo_SelectedIndexChanged);
            this.benefitTabs.Location = new Point(3, 27);
            this.benefitTabs.Size = new Size(537, 90);
            // Anchored on all sides, the tabs take up any change in the control's size.
            this.benefitTabs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.rawText.Multiline = true;
            this.rawText.ReadOnly = true;
            this.rawText.ScrollBars = ScrollBars.Both;
            this.rawText.Location = new Point(3, 120);
            this.rawText.Size = new Size(537, 45);
            // Anchored to the bottom but not the top, the text box keeps its 45 px height and
            // stays under the tabs as the control grows.
            this.rawText.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.benefitCombo);
            this.Controls.Add(this.benefitTabs);
            this.Controls.Add(this.rawText);
            this.Size = new Size(543, 168);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Fills the control. bens may be null (the text did not deserialize): then only the text shows.
        /// </summary>
        public void setValues(int index, string name, eligibilityresponseSubscriberBenefit[] bens, string text)
        {
            // The index is kept as a boxed int in Tag; nothing in this control reads it back.
            this.Tag = index;
            this.nameLabel.Text = name;
            this.rawText.Text = text;
            if (bens != null && bens.Length > 0)
                eligibilityresponseSubscriberBenefit.makeTabControl(this.benefitTabs, this.benefitCombo, bens);
            else
            {
                // Clearing here keeps a reused control from showing tabs or combo entries left
                // over from an earlier response.
                this.benefitTabs.TabPages.Clear();
                this.benefitCombo.Items.Clear();
                this.benefitCombo.Enabled = false;
            }
        }

        private void benefitCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A null selection or a non-string item gives null and is ignored, as is a name with
            // no matching tab.
            string name = this.benefitCombo.SelectedItem as string;
            if (name != null && this.benefitTabs.TabPages.ContainsKey(name))
                this.benefitTabs.SelectedTab = this.benefitTabs.TabPages[name];
        }
    }
}
