/*
 * Shows a caller-supplied table of options in a checkbox list, lets the user pick exactly one row,
 * and hands back the object paired with that row. init must run before the control is useful: it
 * checks the parallel arrays, stores them with the two callbacks, and rebuilds the list with the
 * first row pre-checked. The ItemChecked handler keeps at most one row checked. The Select and
 * Cancel buttons either raise the stored callbacks or close the hosting form.
 */
using normeto.opti.utilities;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DORSAREN
{
    public class ChooseOptionUserCtrl : UserControl
    {
        /// <summary>
        /// Column names and widths are parallel arrays indexed by column, and init requires them to
        /// have equal lengths.
        /// </summary>
        private string[] columnNameArr;
        private int[] columnWidthArr;
        /// <summary>
        /// Each inner array is one row: its first string becomes the item text and the rest become
        /// sub-items. optionObjArr holds the object for the same row index.
        /// </summary>
        private string[][] optionStrArr;
        private object[] optionObjArr;
        /// <summary>
        /// Optional callbacks. When one is null, its button closes the parent form instead.
        /// </summary>
        private EventHandler selectedEh;
        private EventHandler cancelEh;
        /// <summary>
        /// Set only by a successful Select click, to the Tag of the checked row, and null until
        /// then.
        /// </summary>
        private object selectedObj;
        public System.Object SelectedObj { get { return selectedObj; } }
        private ListView option_lv;
        private Button cancel_btn;
        private Button select_btn;
        private Label desc_lbl;

        private System.ComponentModel.IContainer components = null;

        public ChooseOptionUserCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null description keeps the label's current text. The arrays are stored by reference,
        /// not copied.
        /// </summary>
        public void init(string description, string[] columnNameArr, int[] columnWidthArr, string[][] optionStrArr, object[] optionObjArr, EventHandler selectedEh, EventHandler cancelEh)
        {
            // Throws unless every array passes NORMETOArray.NotNullOrEmpty and the paired lengths
            // from NORMETOArray.getLength match.
            if (!NORMETOArray.NotNullOrEmpty(columnNameArr) || !NORMETOArray.NotNullOrEmpty(columnWidthArr) || !NORMETOArray.NotNullOrEmpty(optionStrArr) || !NORMETOArray.NotNullOrEmpty(optionObjArr) || NORMETOArray.getLength(columnNameArr, false) != NORMETOArray.getLength(columnWidthArr, false) || NORMETOArray.getLength(optionStrArr, false) != NORMETOArray.getLength(optionObjArr, false)) throw new System.Exception();
            if (description != null)
                desc_lbl.Text = description;
            this.columnNameArr = columnNameArr;
            this.columnWidthArr = columnWidthArr;
            this.optionStrArr = optionStrArr;
            this.optionObjArr = optionObjArr;
            this.selectedEh = selectedEh;
            this.cancelEh = cancelEh;

            // This must follow the field assignments because the reload reads those fields.
            option_lv_reload();
        }

        private void select_btn_Click(object sender, EventArgs e)
        {
            // The ItemChecked handler keeps at most one row checked, so CheckedItems[0] is the
            // single chosen row.
            if (option_lv.CheckedItems == null || option_lv.CheckedItems.Count < 1 || option_lv.CheckedItems[0].Tag == null)
            {
                CustomMessageBox.ShowBox("Warning", "Option is not selected.", true);
                return;
            }
            selectedObj = option_lv.CheckedItems[0].Tag;
            // The callback receives this control as sender and can read SelectedObj from it. In
            // that case closing the form is left to the callback.
            if (selectedEh != null)
            {
                selectedEh(this, e);
                return;
            }
            ((Form)this.Parent).Close();
        }

        private void cancel_btn_Click(object sender, EventArgs e)
        {
            if (cancelEh != null)
            {
                cancelEh(this, e);
                return;
            }
            // The form is closed only when the control sits directly on a Form; otherwise cancel
            // does nothing.
            if (!(this.Parent is Form))
                return;
            ((Form)this.Parent).Close();
        }

        private void option_lv_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // This acts only once two rows are checked, that is, when the user has just checked a
            // second one. Example: row 0 is checked and the user checks row 2, so row 0 is
            // unchecked. Each uncheck raises ItemChecked again, but fewer than two rows are then
            // checked, so the nested call returns at once.
            if (e == null || e.Item == null || option_lv.Items == null || option_lv.Items.Count < 1 || option_lv.CheckedItems == null || option_lv.CheckedItems.Count < 2)
                return;
            foreach (ListViewItem itm in option_lv.Items)
            {
                if (itm.Checked && itm != e.Item)
                    itm.Checked = false;
            }
        }

        private void option_lv_reload()
        {
            option_lv.Columns.Clear();
            option_lv.Items.Clear();
            for (int c = 0; c < columnNameArr.Length; c++)
            {
                ColumnHeader ch = new ColumnHeader();
                ch.Name = columnNameArr[c];
                ch.Width = columnWidthArr[c];
                option_lv.Columns.Add(ch);
            }
            for (int oStr = 0; oStr < optionStrArr.Length; oStr++)
            {
                // The ListViewItem(string[]) constructor uses the first string as the item text
                // and the rest as sub-items in column order.
                ListViewItem lvi = new ListViewItem(optionStrArr[oStr]);
                lvi.Tag = optionObjArr[oStr];
                option_lv.Items.Add(lvi);
            }
            // Pre-checking the first row lets Select work without a click. Index 0 exists because
            // init rejects empty option arrays.
            option_lv.Items[0].Checked = true;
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
            this.option_lv = new System.Windows.Forms.ListView();
            this.cancel_btn = new System.Windows.Forms.Button();
            this.select_btn = new System.Windows.Forms.Button();
            this.desc_lbl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // option_lv
            // 
            this.option_lv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.option_lv.CheckBoxes = true;
            this.option_lv.FullRowSelect = true;
            this.option_lv.GridLines = true;
            this.option_lv.HideSelection = false;
            this.option_lv.Location = new System.Drawing.Point(0, 28);
            this.option_lv.Name = "option_lv";
            this.option_lv.Size = new System.Drawing.Size(579, 288);
            this.option_lv.TabIndex = 0;
            this.option_lv.UseCompatibleStateImageBehavior = false;
            this.option_lv.View = System.Windows.Forms.View.Details;
            this.option_lv.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.option_lv_ItemChecked);
            // 
            // cancel_btn
            // 
            this.cancel_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancel_btn.BackColor = System.Drawing.Color.Navy;
            this.cancel_btn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cancel_btn.ForeColor = System.Drawing.Color.White;
            this.cancel_btn.Location = new System.Drawing.Point(498, 322);
            this.cancel_btn.Name = "cancel_btn";
            this.cancel_btn.Size = new System.Drawing.Size(75, 35);
            this.cancel_btn.TabIndex = 1;
            this.cancel_btn.Text = "Cancel";
            this.cancel_btn.UseVisualStyleBackColor = false;
            this.cancel_btn.Click += new System.EventHandler(this.cancel_btn_Click);
            // 
            // select_btn
            // 
            this.select_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.select_btn.BackColor = System.Drawing.Color.Navy;
            this.select_btn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.select_btn.ForeColor = System.Drawing.Color.White;
            this.select_btn.Location = new System.Drawing.Point(417, 322);
            this.select_btn.Name = "select_btn";
            this.select_btn.Size = new System.Drawing.Size(75, 35);
            this.select_btn.TabIndex = 3;
            this.select_btn.Text = "Select";
            this.select_btn.UseVisualStyleBackColor = false;
            this.select_btn.Click += new System.EventHandler(this.select_btn_Click);
            // 
            // desc_lbl
            // 
            this.desc_lbl.AutoSize = true;
            this.desc_lbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.desc_lbl.ForeColor = System.Drawing.Color.Navy;
            this.desc_lbl.Location = new System.Drawing.Point(6, 6);
            this.desc_lbl.Name = "desc_lbl";
            this.desc_lbl.Size = new System.Drawing.Size(51, 16);
            this.desc_lbl.TabIndex = 4;
            this.desc_lbl.Text = "BLANK";
            // 
            // ChooseOptionUserCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.desc_lbl);
            this.Controls.Add(this.select_btn);
            this.Controls.Add(this.cancel_btn);
            this.Controls.Add(this.option_lv);
            this.MinimumSize = new System.Drawing.Size(579, 362);
            this.Name = "ChooseOptionUserCtrl";
            this.Size = new System.Drawing.Size(579, 362);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
