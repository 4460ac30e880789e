/*
 * A masked text box that fulfils the grid editing-control contract, so a grid cell can be edited
 * through it. The grid supplies the owning view and row index. Each text change marks the value
 * changed and tells the grid the current cell is dirty. The formatted value is simply the text.
 */
using System;
using System.Windows.Forms;

namespace Callaren
{
    /// <summary>
    /// A masked text box that can also serve as the editing control of a grid cell.
    /// </summary>
    public class MaskedTextBoxEditingControl : MaskedTextBox, IDataGridViewEditingControl
    {
        private DataGridView dataGridView;
        private int rowIndex;
        private bool valueChanged;

        public DataGridView EditingControlDataGridView
        {
            get { return dataGridView; }
            set { dataGridView = value; }
        }

        public object EditingControlFormattedValue
        {
            get { return Text; }
            // null becomes empty text instead of failing.
            set { Text = value == null ? "" : value.ToString(); }
        }

        public int EditingControlRowIndex
        {
            get { return rowIndex; }
            set { rowIndex = value; }
        }

        public bool EditingControlValueChanged
        {
            get { return valueChanged; }
            set { valueChanged = value; }
        }

        public Cursor EditingPanelCursor
        {
            get { return base.Cursor; }
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            ForeColor = dataGridViewCellStyle.ForeColor;
            BackColor = dataGridViewCellStyle.BackColor;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Left, Right, Home, End and Delete always stay with the box, so they edit the text
            // instead of moving between cells. Other keys stay with the box only when the grid
            // does not claim them.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.Delete:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll) SelectAll();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            valueChanged = true;
            // Marking the cell dirty makes the grid treat the edit as pending. The null check lets
            // the box work outside a grid too.
            if (dataGridView != null) dataGridView.NotifyCurrentCellDirty(true);
            base.OnTextChanged(e);
        }
    }
}
