/*
 * Edits one KioskLink in a modal dialog. The constructor copies the link's title, width, colors
 * and representative item into the controls. Only btnOK_Click writes them back, into that same
 * object, so closing with Cancel leaves the link as it was. The radio buttons choose which kind of
 * representative item is being edited, and changeRepresentativeAppearance shows the panel that
 * matches. For listbox and combobox items the options sit in a ListView whose item Tags hold
 * KioskLink.Verbiage values. The add, edit, delete and move handlers reshape that list, and
 * btnOK_Click collects the Tags in list order.
 */
using normeto.libs;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Insight3
{
    public partial class adminPage_integrations_kioskEdit_Links : Form
    {

        /// <summary>
        /// currentlyEditing is a class instance, so returnThis refers to the caller's own link
        /// rather than a copy. The caller reads the result back through returnThis after the dialog
        /// closes. admin is kept so the form can take the application icon from it.
        /// </summary>
        public adminPage_integrations_kioskEdit_Links(API admin_, KioskLink currentlyEditing)
        {
            admin = admin_;
            Icon = admin.getInsightIcon();
            returnThis = currentlyEditing;
            // The designer controls exist only after InitializeComponent, so every control
            // assignment below has to come after it.
            InitializeComponent();

            //textboxes
            textBoxTitle.Text = returnThis.title.ToString();
            // A stored width of -9001 is not shown as-is; the spinner starts at the OK button's
            // width instead. Any other stored width is used directly, so it must fit the spinner's
            // range.
            numWidth.Value = returnThis.width == -9001 ? btnOK.Width : returnThis.width;

            //Representative Item
            if (returnThis.representativeItem == null)
            {
                // A link with no representative item starts as a textbox. Checking a radio button
                // raises its CheckedChanged handler, which switches the visible panel unless
                // ignoreCheckedChanged is set.
                radioButtonRepTextbox.Checked = true;

            }
            else
            {
                // NUMBER, DATE and PHONE have no case here, so for those types no representative
                // radio button is checked by this constructor.
                switch (returnThis.representativeItem.type)
                {
                    case KioskLink.LinkRepresentativeType.TEXTBOX:
                        radioButtonRepTextbox.Checked = true;
                        break;
                    case KioskLink.LinkRepresentativeType.LISTBOX:
                        radioButtonRepListbox.Checked = true;
                        break;
                    case KioskLink.LinkRepresentativeType.COMBOBOX:
                        radioButtonRepCombobox.Checked = true;
                        break;
                    case KioskLink.LinkRepresentativeType.RADIOBUTTON:
                        radioButtonRepRadioButton.Checked = true;
                        break;
                    case KioskLink.LinkRepresentativeType.CHECKBOX:
                        radioButtonRepCheckbox.Checked = true;
                        break;
                }
            }

            //back color
            btnBackColor.BackColor = returnThis.verbiageBackColor;
            // The text color is shown as both the back and fore color of its button, and
            // btnOK_Click reads it back from ForeColor.
            btnTextColor.BackColor = returnThis.verbiageTextColor;
            btnTextColor.ForeColor = returnThis.verbiageTextColor;

            // Only the first verbiage entry feeds the textbox panel: its txt becomes the empty-box
            // text and its txtSz the size. With no representative item or an empty verbiage array,
            // both fields stay blank.
            KioskLink.Verbiage[] forRepTextBox = returnThis.representativeItem != null ? returnThis.representativeItem.getVerbiage() : null;
            textBoxRepTextEmptyText.Text = (forRepTextBox != null && forRepTextBox.Length >= 1) ? forRepTextBox[0].txt : "";
            textBoxRepTextEmptyTextSize.Text = (forRepTextBox != null && forRepTextBox.Length >= 1) ? forRepTextBox[0].txtSz.ToString() : "";
            // A limit of zero or below, or no representative item, shows as 0. For example, a
            // stored limit of 40 shows as 40.
            numRepTextCharLimit.Value = (returnThis.representativeItem != null && returnThis.representativeItem.characterLimit > 0) ? returnThis.representativeItem.characterLimit : 0;
            // Minimum is set after Value. NumericUpDown raises Value to Minimum whenever Minimum
            // exceeds it, so a limit below the total string width is pushed up to that width. A
            // negative width is clamped to 0 by Math.Max.
            numRepTextCharLimit.Minimum = returnThis.representativeItem != null ? (Math.Max(returnThis.representativeItem.getTotalStringWidth(), 0)) : 0;

            // The option editor is reset before the early return below, so non-list types also
            // start with an empty list and blank editor fields.
            listViewListboxesComboboxesOptions.Items.Clear();
            textBoxClickedOption.Text = "";
            numClickedTextSize.Value = 1;
            // Only listbox and combobox items have an option list to fill. Every other type, and a
            // null representative item, ends the constructor here.
            if (!(returnThis.representativeItem != null && (returnThis.representativeItem.type == KioskLink.LinkRepresentativeType.LISTBOX || returnThis.representativeItem.type == KioskLink.LinkRepresentativeType.COMBOBOX))) return;
            KioskLink.Verbiage[] verbage = returnThis.representativeItem.getVerbiage();
            foreach (KioskLink.Verbiage kv in verbage)
            {
                // Each option keeps its Verbiage in Tag, and btnOK_Click later reads the list back
                // from those Tags.
                ListViewItem lvi = new ListViewItem(kv.txt);
                lvi.Tag = kv;
                listViewListboxesComboboxesOptions.Items.Add(lvi);
            }



        }

        /// <summary>
        /// The same handler serves btnBackColor and btnTextColor, and sender decides which button
        /// receives the color. The dialog starts from the back color whichever button was clicked.
        /// </summary>
        private void btnBackColor_Click(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            cd.AnyColor = true;
            cd.AllowFullOpen = true;
            cd.Color = btnBackColor.BackColor;


            if (cd.ShowDialog() == DialogResult.OK)
            {
                Color theColor = cd.Color;
                // The chosen color is copied out before Dispose, so the dialog is no longer
                // needed.
                cd.Dispose();

                // A sender other than these two buttons changes nothing.
                if (sender == btnBackColor)
                {

                    btnBackColor.BackColor = theColor;

                }
                else if (sender == btnTextColor)
                {
                    btnTextColor.BackColor = theColor;
                    btnTextColor.ForeColor = theColor;

                }
            }
        }

        /// <summary>
        /// The editor fields are filled only when exactly one option is selected. With no selection
        /// or several, the fields keep their previous values.
        /// </summary>
        private void listViewListboxesComboboxesOptions_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewListboxesComboboxesOptions.SelectedItems.Count == 1)
            {
                KioskLink.Verbiage kv = (KioskLink.Verbiage)listViewListboxesComboboxesOptions.SelectedItems[0].Tag;

                textBoxClickedOption.Text = kv.txt;
                numClickedTextSize.Value = (decimal)kv.txtSz;
            }
        }

        /// <summary>
        /// The selected option's Tag is replaced with a new Verbiage built from the editor fields,
        /// rather than changing the old Verbiage in place.
        /// </summary>
        private void btnListboxesComboboxesOptionsEdit_Click(object sender, EventArgs e)
        {
            if (listViewListboxesComboboxesOptions.SelectedItems.Count == 1)
            {


                // The option text may be empty; the size comes from the spinner, so it is always
                // within the spinner's range.
                KioskLink.Verbiage kv = new KioskLink.Verbiage(textBoxClickedOption.Text, (float)numClickedTextSize.Value);

                listViewListboxesComboboxesOptions.SelectedItems[0].Tag = kv;
                listViewListboxesComboboxesOptions.SelectedItems[0].Text = kv.txt;
            }
        }

        /// <summary>
        /// SelectedIndices[0] needs a selected option. For example, in a four-item list the
        /// selected item at index 1 is removed and its clone is inserted at index 2, while the last
        /// item (index 3) does not move.
        /// </summary>
        private void btnListboxesComboboxesOptionsMoveDown_Click(object sender, EventArgs e)
        {
            //if it isnt the last item in the list view, then move things down
            int swapThis = listViewListboxesComboboxesOptions.SelectedIndices[0];
            if (swapThis != listViewListboxesComboboxesOptions.Items.Count - 1)
            {
                // The item is deselected before removal and its clone is selected after insertion,
                // so the selection follows the moved option.
                listViewListboxesComboboxesOptions.Items[swapThis].Selected = false;

                ListViewItem moveListYes = (ListViewItem)listViewListboxesComboboxesOptions.Items[swapThis].Clone();

                listViewListboxesComboboxesOptions.Items.RemoveAt(swapThis);
                listViewListboxesComboboxesOptions.Items.Insert(swapThis + 1, moveListYes);
                listViewListboxesComboboxesOptions.Items[swapThis + 1].Selected = true;

            }
        }

        /// <summary>
        /// This mirrors the move-down handler. The item at index 0 stays put, and an item at index
        /// 2 is reinserted at index 1.
        /// </summary>
        private void btnListboxesComboboxesOptionsMoveUp_Click(object sender, EventArgs e)
        {
            //if it isn't the first item in the list view, move everything up
            int swapThis = listViewListboxesComboboxesOptions.SelectedIndices[0];
            if (swapThis != 0)
            {
                listViewListboxesComboboxesOptions.Items[swapThis].Selected = false;

                ListViewItem moveListYes = (ListViewItem)listViewListboxesComboboxesOptions.Items[swapThis].Clone();

                listViewListboxesComboboxesOptions.Items.RemoveAt(swapThis);
                listViewListboxesComboboxesOptions.Items.Insert(swapThis - 1, moveListYes);
                listViewListboxesComboboxesOptions.Items[swapThis - 1].Selected = true;

            }
        }

        /// <summary>
        /// Only a single selection is deleted. The option is deselected first, so its values do not
        /// remain the active selection after removal.
        /// </summary>
        private void btnListboxesComboboxesOptionsDelete_Click(object sender, EventArgs e)
        {
            if (listViewListboxesComboboxesOptions.SelectedItems.Count == 1)
            {
                int selectedLinkIndex = listViewListboxesComboboxesOptions.SelectedIndices[0];
                listViewListboxesComboboxesOptions.SelectedItems[0].Selected = false;



                listViewListboxesComboboxesOptions.Items[selectedLinkIndex].Remove();
            }
        }

        /// <summary>
        /// New options always go to the end of the list and take the editor's current text and
        /// size, which may be empty or left over from the last selected option.
        /// </summary>
        private void btnListboxesComboboxesOptionsAdd_Click(object sender, EventArgs e)
        {
            KioskLink.Verbiage addThis = new KioskLink.Verbiage(textBoxClickedOption.Text, (float)numClickedTextSize.Value);
            ListViewItem addMe = new ListViewItem(addThis.txt);
            addMe.Tag = addThis;

            listViewListboxesComboboxesOptions.Items.Add(addMe);
        }



        #region choosing appariance of representative item

        /// <summary>
        /// Each radio handler maps its button to one representative type. Setting
        /// ignoreCheckedChanged suppresses all of them together.
        /// </summary>
        private void radioButtonRepTextbox_CheckedChanged(object sender, EventArgs e)
        {
            if (!ignoreCheckedChanged) changeRepresentativeAppearance(KioskLink.LinkRepresentativeType.TEXTBOX);
        }

        private void radioButtonRepListbox_CheckedChanged(object sender, EventArgs e)
        {
            if (!ignoreCheckedChanged) changeRepresentativeAppearance(KioskLink.LinkRepresentativeType.LISTBOX);
        }

        private void radioButtonRepCombobox_CheckedChanged(object sender, EventArgs e)
        {
            if (!ignoreCheckedChanged) changeRepresentativeAppearance(KioskLink.LinkRepresentativeType.COMBOBOX);
        }

        private void radioButtonRepCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            if (!ignoreCheckedChanged) changeRepresentativeAppearance(KioskLink.LinkRepresentativeType.CHECKBOX);
        }

        private void radioButtonRepRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (!ignoreCheckedChanged) changeRepresentativeAppearance(KioskLink.LinkRepresentativeType.RADIOBUTTON);
        }

        private void radioButtonRepNumber_CheckedChanged(object sender, EventArgs e)
        {
            if (!ignoreCheckedChanged) changeRepresentativeAppearance(KioskLink.LinkRepresentativeType.NUMBER);
        }

        private void radioButtonRepDate_CheckedChanged(object sender, EventArgs e)
        {
            if (!ignoreCheckedChanged) changeRepresentativeAppearance(KioskLink.LinkRepresentativeType.DATE);
        }

        private void radioButtonRepPhone_CheckedChanged(object sender, EventArgs e)
        {
            if (!ignoreCheckedChanged) changeRepresentativeAppearance(KioskLink.LinkRepresentativeType.PHONE);
        }

        /// <summary>
        /// Every child of groupBoxRepPanels is hidden first, and then at most one panel is shown.
        /// Listbox and combobox share a single panel whose label names the type. CHECKBOX,
        /// RADIOBUTTON, NUMBER, DATE and PHONE leave every panel hidden.
        /// </summary>
        private void changeRepresentativeAppearance(KioskLink.LinkRepresentativeType thisType)
        {
            
            foreach (Control c in groupBoxRepPanels.Controls)
            {
                c.Visible = false;
            }

            switch (thisType)
            {
                case KioskLink.LinkRepresentativeType.TEXTBOX:
                    panelRepTextbox.Visible = true;
                    break;
                case KioskLink.LinkRepresentativeType.LISTBOX:
                    panelRepListboxCombobox.Visible = true;
                    labelListboxComboboxType.Text = "Listbox";
                    break;
                case KioskLink.LinkRepresentativeType.COMBOBOX:
                    panelRepListboxCombobox.Visible = true;
                    labelListboxComboboxType.Text = "Combobox";
                    break;
                case KioskLink.LinkRepresentativeType.CHECKBOX:
                    break;
                case KioskLink.LinkRepresentativeType.RADIOBUTTON:
                    break;
                case KioskLink.LinkRepresentativeType.NUMBER:
                    break;
                case KioskLink.LinkRepresentativeType.DATE:
                    break;
                case KioskLink.LinkRepresentativeType.PHONE:
                    break;
            }
          

        }
        #endregion






        #region buttonOKCancel stuff

        /// <summary>
        /// Title, width and colors are written into the caller's KioskLink only here, so nothing is
        /// changed unless OK is pressed.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            returnThis.title = textBoxTitle.Text;
            returnThis.width = (int)numWidth.Value;
            returnThis.verbiageBackColor = btnBackColor.BackColor;
            // The text color is read from ForeColor, which both the constructor and the color
            // handler keep equal to BackColor.
            returnThis.verbiageTextColor = btnTextColor.ForeColor;

            if (radioButtonRepTextbox.Checked)
            {
                // The textbox item is rebuilt from the panel. An empty size field gives size 12;
                // any other text goes through float.Parse, so "14" gives 14. The limit comes from
                // the spinner.
                returnThis.representativeItem = new KioskLinkRepresentativeTextbox(
                    new KioskLink.Verbiage(textBoxRepTextEmptyText.Text, !String.IsNullOrEmpty(textBoxRepTextEmptyTextSize.Text) ? float.Parse(textBoxRepTextEmptyTextSize.Text) : 12),
                    (Int32) numRepTextCharLimit.Value);
            }
            else if (radioButtonRepListbox.Checked || radioButtonRepCombobox.Checked)
            {
                // Options are collected in their current list order, skipping any item whose Tag
                // is not a Verbiage. The same array then feeds either a listbox or a combobox,
                // whichever radio button is checked.
                List<KioskLink.Verbiage> kv = new List<KioskLink.Verbiage>();
                foreach (ListViewItem lvi in listViewListboxesComboboxesOptions.Items)
                {
                    if (lvi.Tag is KioskLink.Verbiage) kv.Add((KioskLink.Verbiage)lvi.Tag);
                }

                if (radioButtonRepListbox.Checked)
                {
                    returnThis.representativeItem = new KioskLinkRepresentativeListbox(kv.ToArray());
                }
                else 
                {
                    returnThis.representativeItem = new KioskLinkRepresentativeCombobox(kv.ToArray());
                }

            }
            else if (radioButtonRepCheckbox.Checked)
            {

            }
            else if (radioButtonRepRadioButton.Checked)
            {

            }
            else if (radioButtonRepNumber.Checked)
            {

            }
            else if (radioButtonRepDate.Checked)
            {

            }
            else if (radioButtonRepPhone.Checked)
            {

            }




            // Setting DialogResult before Close lets the caller of ShowDialog see OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Cancel leaves every field of the caller's KioskLink as it was, since only btnOK_Click
        /// writes to it.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {

            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion

    }
}
