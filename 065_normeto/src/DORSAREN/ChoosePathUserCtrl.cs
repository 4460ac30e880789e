/*
 * Lets the user pick one folder, either from a supplied list shown as check-box rows or by typing
 * or browsing a custom path, and reports the choice through callbacks the caller supplies. init
 * must run first. It stores the list and the callbacks, checks the matching radio button, syncs
 * which controls are enabled and fills the list view. Select checks the active mode, stores the
 * result in SelectedPath and only then raises the selected callback. Cancel raises its own
 * callback, or closes the hosting Form when no callback was given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using normeto.opti.utilities;

namespace DORSAREN
{
    public partial class ChoosePathUserCtrl : UserControl
    {
        #region Init

        public ChoosePathUserCtrl()
        {
            InitializeComponent();
        }

        List<string> pathList = null;
        EventHandler selectedEh = null;
        EventHandler cancelEh = null;

        string selectedPath = null;
        public string SelectedPath
        {
            get 
            { 
                return this.selectedPath; 
            }
        }

        /// <summary>
        /// A null description keeps the label's designer text. installLocationsRadBtn starts
        /// checked in the designer, so setting it again raises no CheckedChanged;
        /// radBtn_CheckedChanged is therefore called directly so the enabled states are synced in
        /// every case.
        /// </summary>
        public void init(string description, List<string> pathList, EventHandler selectedEh, EventHandler cancelEh)
        {
            if (description != null) this.desc_lbl.Text = description;
            this.pathList = pathList;
            this.selectedEh = selectedEh;
            this.cancelEh = cancelEh;
            if (ValneVo.NotNullOrEmpty<string>(this.pathList)) installLocationsRadBtn.Checked = true;
            else customInstallLocationRadBtn.Checked = true;
            radBtn_CheckedChanged();
            // Must come after pathList is assigned, since the reload reads that field.
            installLocationLv_reload();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// SelectedPath changes only when the check passes. On a warning the method returns without
        /// raising selectedEh, so any earlier value stays.
        /// </summary>
        private void selectBtn_Click(object sender, EventArgs e)
        {
            if (installLocationsRadBtn.Checked)
            {
                // Uses the first checked row. installLocationLv_ItemChecked unchecks the others,
                // so this is the user's single pick, and its Tag is the path string set in
                // installLocationLv_reload.
                if (this.installLocationLv.CheckedItems == null || this.installLocationLv.CheckedItems.Count < 1 || 
                    this.installLocationLv.CheckedItems[0].Tag == null || !(this.installLocationLv.CheckedItems[0].Tag is string))
                {
                    CustomMessageBox.ShowBox("Warning", "An install location is not selected.", true);
                    return;
                }
                this.selectedPath = (string)installLocationLv.CheckedItems[0].Tag;
            }
            else if (customInstallLocationRadBtn.Checked) 
            {
                string path = this.customInstallLocationTb.Text;
                // Directory.Exists is false for empty text too, so an empty box also gets this
                // warning.
                if (!Directory.Exists(path))
                {
                    CustomMessageBox.ShowBox("Warning", "The custom install path entered does not exist.", true);
                    return;
                }
                this.selectedPath = path;
            }

            if (this.selectedEh != null) this.selectedEh(this, e);
        }

        private void cancelBtn_Click(object sender, EventArgs e)
        {
            if (this.cancelEh != null)
            {
                this.cancelEh(this, e);
            }
            else if (this.Parent != null && this.Parent is Form)
            {
                ((Form)this.Parent).Close();
            }
        }

        /// <summary>
        /// Makes the check boxes act like radio buttons: once two or more rows are checked, every
        /// checked row except the one just changed is unchecked. Each of those unchecks raises this
        /// event again, and the guard returns once fewer than two rows remain checked.
        /// </summary>
        private void installLocationLv_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (e == null || e.Item == null || this.installLocationLv.Items == null || this.installLocationLv.Items.Count < 1 ||
                this.installLocationLv.CheckedItems == null || this.installLocationLv.CheckedItems.Count < 2) 
                return;
            foreach (ListViewItem tmpItem in this.installLocationLv.Items)
            {
                if (tmpItem.Checked && tmpItem != e.Item) tmpItem.Checked = false;
            }
        }

        /// <summary>
        /// Rebuilds the rows from pathList, storing each path in Tag for selectBtn_Click. The first
        /// row is checked as the default, and a null or empty list leaves the view empty.
        /// </summary>
        private void installLocationLv_reload()
        {
            this.installLocationLv.Items.Clear();
            if (!ValneVo.NotNullOrEmpty<string>(pathList)) return;
            foreach (string path in pathList)
            {
                string[] itms = new string[] {path};
                ListViewItem item = new ListViewItem(itms);
                item.Tag = path;
                this.installLocationLv.Items.Add(item);
            }
            this.installLocationLv.Items[0].Checked = true;
        }

        /// <summary>
        /// Radio buttons also raise CheckedChanged when they become unchecked. The guard lets only
        /// the newly checked button run the shared update, so it runs once per switch.
        /// </summary>
        private void installLocationsRadBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (!installLocationsRadBtn.Checked) return;
            radBtn_CheckedChanged();
        }

        private void customInstallLocationRadBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (!customInstallLocationRadBtn.Checked) return;
            radBtn_CheckedChanged();
        }

        private void radBtn_CheckedChanged()
        {
            this.installLocationLv.Enabled = installLocationsRadBtn.Checked;
            this.customInstallLocationTb.Enabled = customInstallLocationRadBtn.Checked;            
            this.browse_path_btn.Enabled = customInstallLocationRadBtn.Checked;
        }

        /// <summary>
        /// A cancelled dialog or a blank selection leaves the text box as it was. The chosen folder
        /// goes into the box, not into SelectedPath, so it must still pass the Directory.Exists
        /// check on Select.
        /// </summary>
        private void browse_path_btn_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog openFolderDialog = new FolderBrowserDialog())
            {
                DialogResult result = openFolderDialog.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK && !String.IsNullOrWhiteSpace(openFolderDialog.SelectedPath))
                    this.customInstallLocationTb.Text = openFolderDialog.SelectedPath;
            }
        }

        #endregion
    }
}
