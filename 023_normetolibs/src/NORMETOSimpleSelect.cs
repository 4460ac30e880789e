/*
 * Shows a modal checked-list picker and returns the chosen items. showDialog fills the list with
 * labels and optionally pre-checks entries. After the form closes, it maps the checked indices
 * back to the items array. list_ItemCheck enforces a single choice when onlyOne is set, and keeps
 * the SELECT button enabled only while something is checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using normeto.opti.utilities;
using NORMETO;
namespace normeto.libs
{
    public partial class NORMETOSimpleSelect : Form
    {
        bool onlyOne = false;
        /// <summary>
        /// Labels fall back to each item's ToString when displayNames is missing or its length
        /// differs from items. preCheck applies only in multi-select mode and only when its length
        /// matches. Returns null on cancel, otherwise the checked items in list order.
        /// </summary>
        public static T[] showDialog<T>(T[] items, string title, bool onlyOne, string[] displayNames = null, bool[] preCheck = null)
        {
            if (items == null)
                throw new ArgumentNullException();

            NORMETOSimpleSelect form = new NORMETOSimpleSelect();
            form.Text = title;
            form.onlyOne = onlyOne;

            if (displayNames == null || displayNames.Length != items.Length)
            {
                displayNames = items.OfType<T>().ToList().ConvertAll(tee => tee.ToString()).ToArray();
            }

            for (int i = 0; i < items.Length; i++)
                form.list.Items.Add(displayNames[i]);


            if (preCheck != null && !onlyOne && preCheck.Length == items.Length)
            {
                for (int i = 0; i < form.list.Items.Count; i++)
                    form.list.SetItemCheckState(i, preCheck[i] ? CheckState.Checked : CheckState.Unchecked);
            }

            form.ShowDialog();

            if (form.DialogResult == DialogResult.Cancel)
                return null;
            else
            {
                List<T> results = new List<T>();
                for (int i = 0; i < form.list.CheckedIndices.Count; i++)
                {
                    results.Add(items[form.list.CheckedIndices[i]]);
                }
                return results.ToArray();
            }

        }

        public NORMETOSimpleSelect()
        {
            // Cancel is the default result, so closing the window any way other than SELECT makes
            // showDialog return null.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void list_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (e.NewValue == CheckState.Checked && onlyOne)
            {
                for (int i = 0; i < list.Items.Count; i++)
                {
                    if (i != e.Index)
                        list.SetItemCheckState(i, CheckState.Unchecked);
                }
            }

            // ItemCheck fires before the state changes, so the pending change is added to the
            // current checked count.
            btnSelect.Enabled = (list.CheckedItems.Count + (e.NewValue == CheckState.Checked ? 1 : -1)) >= 1;
        }
    }
}
