/*
 * A dialog for editing one kiosk link. The constructor shows the given link, or a new blank one,
 * in the controls. The save button builds a fresh link from the controls and closes the form, and
 * the caller then reads returnThis. While the CQueue panel is visible, the link also carries an
 * ID, a password and an XML string holding a No Birthday flag and numbered reasons with their
 * sub-reasons. Each reason is a list view item whose Tag holds its sub-reason list, and the
 * multi-line text box edits only the selected reason's list, which is written back to that Tag
 * whenever the selection changes.
 */
using normeto.libs;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Insight3
{
    public partial class adminPage_integrations_kioskEdit_Links : Form
    {

        #region variables

        /// <summary>
        /// Save replaces this with a new object, so closing the form any other way leaves the
        /// imported or blank link here.
        /// </summary>
        public KioskLink returnThis;

        NORMETOAdmin admin;
        /// <summary>
        /// storedIndex keeps the link's index because save rebuilds returnThis from scratch.
        /// currentlySelectedReasonIndex is -1 when no reason is selected; otherwise it is the item
        /// whose sub-reasons the text box is showing.
        /// </summary>
        private int storedIndex, currentlySelectedReasonIndex;

        #endregion variables

        #region constructor

        public adminPage_integrations_kioskEdit_Links(NORMETOAdmin _admin, KioskLink importedKioskLink)
        {
            admin = _admin;
            returnThis = importedKioskLink;
            // A null argument means a new link is being created.
            if (returnThis == null) returnThis = new KioskLink();
            
            storedIndex = returnThis.index;
            currentlySelectedReasonIndex = -1;

            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);

            // This must run after InitializeComponent because it writes into the controls created
            // there.
            loadKioskLink();
        }

        #endregion constructor

        #region fillIn

        private void loadKioskLink()
        {
            textBoxTitle.Text = returnThis.title;
            textBoxURL.Text = returnThis.url;
            chkEnabled.Checked = returnThis.enabled;
            chkVisible.Checked = returnThis.visible;
            // The CQueue on/off state is the panel's visibility; save reads it back from there.
            panelCQueue.Visible = returnThis.cqueue;
            textBoxCQueueID.Text = returnThis.cqueueID;
            textBoxCQueuePass.Text = returnThis.cqueuePass;

            // Keys are R1, R2 and so on for reasons, and 1SR1, 1SR2 and so on for the sub-reasons
            // of reason 1. Each loop stops at the first key that reads as null or empty. For
            // example, R1 = A with 1SR1 = x and no R2 gives a single item A with the tag [x].
            if (!string.IsNullOrEmpty(returnThis.cqueueXML))
            {
                chkNoBirth.Checked = CNIcomponent.getBoolFromXML(returnThis.cqueueXML, "NoDOB");

                bool reasonFinish = false;
                int i = 1;
                while (reasonFinish == false)
                {
                    string reason = CNIcomponent.getStrFromXML(returnThis.cqueueXML, "R" + i.ToString());
                    if (string.IsNullOrEmpty(reason))
                        reasonFinish = true;
                    else
                    {
                        List<string> subList = new List<string>();
                        bool subReasonFinish = false;
                        int j = 1;
                        while (subReasonFinish == false)
                        {
                            string sub = CNIcomponent.getStrFromXML(returnThis.cqueueXML, i.ToString() + "SR" + j.ToString());
                            if (string.IsNullOrEmpty(sub))
                                subReasonFinish = true;
                            else
                            {
                                subList.Add(sub);
                            }
                            j++;
                        }
                        // Every reason item gets a List<string> Tag, because the other handlers
                        // cast Tag to that type.
                        ListViewItem lvi = new ListViewItem(reason);
                        lvi.Tag = subList;
                        listViewReasons.Items.Add(lvi);
                    }
                    i++;
                }
            }
        }

        #endregion fillIn

        #region saveLink

        private void btnSaveLink_Click(object sender, EventArgs e)
        {
            // The imported instance is left untouched, and the fields below are copied from the
            // controls.
            returnThis = new KioskLink();
            returnThis.enabled = chkEnabled.Checked;
            returnThis.visible = chkVisible.Checked;
            returnThis.title = textBoxTitle.Text;
            returnThis.url = textBoxURL.Text;
            returnThis.index = storedIndex;
            // While the panel is hidden, none of the CQueue fields are filled from the controls.
            returnThis.cqueue = panelCQueue.Visible;

            if (returnThis.cqueue)
            {
                //deselect to make sure last reason or subreason information is saved
                if (listViewReasons.SelectedIndices.Count > 0) listViewReasons.SelectedItems[0].Selected = false;

                returnThis.cqueueID = textBoxCQueueID.Text;
                returnThis.cqueuePass = textBoxCQueuePass.Text;

                // Keys are numbered from 1 so they match the reading loop. For example, items A
                // [x, y] and B [] produce NoDOB, R1 = A, 1SR1 = x, 1SR2 = y, R2 = B.
                string xmlForCqueue = CNIcomponent.makexml(chkNoBirth.Checked, "NoDOB");

                for (int i = 0; i < listViewReasons.Items.Count; i++)
                {
                    xmlForCqueue = CNIcomponent.updateXML(xmlForCqueue, "R" + (i + 1).ToString(), listViewReasons.Items[i].Text);
                    List<string> subReason = (List<string>)listViewReasons.Items[i].Tag;
                    for (int j = 0; j < subReason.Count; j++)
                    {
                        xmlForCqueue = CNIcomponent.updateXML(xmlForCqueue, (i+1).ToString() + "SR" + (j + 1).ToString(), subReason[j]);
                    }
                }

                returnThis.cqueueXML = xmlForCqueue;

            }

            // No DialogResult is set, so the caller tells a save apart by the new returnThis.
            this.Close();
        }

        #endregion saveLink

        #region cqueue

        private void btnReasonAdd_Click(object sender, EventArgs e)
        {
            invPage_snapName ivsn = new invPage_snapName(invPage_snapName.SnapNamePurpose.KioskLinkCQueueReasons);
            ivsn.nameBox.Focus();
            ivsn.ShowDialog();


            // The name dialog returns the text USER CANCELLED when it is dismissed. A new reason
            // starts with an empty sub-reason list, so later casts of its Tag succeed.
            if (ivsn.returnThis != "USER CANCELLED")
            {
                ListViewItem lvi = new ListViewItem(ivsn.returnThis);
                lvi.Tag = new List<string>();
                listViewReasons.Items.Add(lvi);
            }
        }

        private void btnReasonRemove_Click(object sender, EventArgs e)
        {
            if (listViewReasons.SelectedIndices.Count > 0)
            {
                int i = listViewReasons.SelectedIndices[0];
                // Deselecting first fires SelectedIndexChanged, which stores the text box into
                // this item's Tag and resets the index to -1. This keeps the handler from using a
                // stale index after the items shift.
                listViewReasons.Items[i].Selected = false;
                listViewReasons.Items[i].Remove();
            }
        }

        private void btnReasonRename_Click(object sender, EventArgs e)
        {
            if (listViewReasons.SelectedIndices.Count > 0)
            {
                int i = listViewReasons.SelectedIndices[0];
                invPage_snapName ivsn = new invPage_snapName(invPage_snapName.SnapNamePurpose.KioskLinkCQueueReasons);
                // Prefilling the box with the current name lets the user edit it rather than
                // retype it. Only the item's Text changes, and its sub-reason Tag is kept.
                ivsn.nameBox.Text = listViewReasons.Items[i].Text;
                ivsn.nameBox.Focus();
                ivsn.ShowDialog();

                if (ivsn.returnThis != "USER CANCELLED")
                {
                    listViewReasons.Items[i].Text = ivsn.returnThis;
                }
            }
        }

        private void btnCQueue_Click(object sender, EventArgs e)
        {
            // Hiding the panel keeps its contents, but a save made while it is hidden stores no
            // CQueue data.
            panelCQueue.Visible = !panelCQueue.Visible;
        }

        private void listViewReasons_SelectedIndexChanged(object sender, EventArgs e)
        {
            //save information from the previous selected reason
            if (currentlySelectedReasonIndex != -1)
            {
                // This write-back must happen before currentlySelectedReasonIndex is overwritten
                // below, or the edits would be lost or written to the wrong reason.
                listViewReasons.Items[currentlySelectedReasonIndex].Tag = obtainListFromSubReasons();
            }

            if (listViewReasons.SelectedIndices.Count > 0)
            {
                currentlySelectedReasonIndex = listViewReasons.SelectedIndices[0];
                btnReasonRemove.Enabled = true;
                btnReasonRename.Enabled = true;

                txtSubReasons.Enabled = true;
                fillOutSubReasons((List<string>)listViewReasons.SelectedItems[0].Tag);
            }
            else
            {
                currentlySelectedReasonIndex = -1;
                btnReasonRemove.Enabled = false;
                btnReasonRename.Enabled = false;

                txtSubReasons.Clear();
                txtSubReasons.Enabled = false;
            }
        }

        private void fillOutSubReasons(List<string> subReasons)
        {
            txtSubReasons.Clear();
            // Each string in the list becomes one line in the text box.
            txtSubReasons.Lines = subReasons.ToArray();
        }

        private List<string> obtainListFromSubReasons()
        {
            // Each text box line becomes one entry, and an empty box gives an empty list.
            List<string> l = new List<string>(txtSubReasons.Lines);
            return l;
        }

        #endregion cqueue
    }
}
