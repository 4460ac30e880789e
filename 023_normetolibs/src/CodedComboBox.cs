/*
 * A combo box column whose cells keep a code in the bound data and show the matching item's text.
 * The column installs CodedComboBoxCell as its template and loads Items with SelectableItem
 * objects. Each cell reads those items back through getItems and uses the SelectableObject helpers
 * in both directions: SetValue turns a string into a code, while GetValue and GetFormattedValue
 * turn a stored value into display text. Editing goes through CodedComboEditingControl, whose
 * selected index InitializeEditingControl sets from the stored value when editing starts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

namespace normeto.libs 
{
    /// <summary>
    /// Provides the functionality to have the diplay and stored value different.
    /// </summary>
    public class CodedComboBox : DataGridViewComboBoxColumn
    {
        #region Constructor
        /// <summary>
        /// An empty item array gives a column with no choices.
        /// </summary>
        public CodedComboBox()
            : this( new normeto.opti.utilities.SelectableItem[0] )
        {
        }

        public CodedComboBox( normeto.opti.utilities.SelectableItem[] items )
        {
            // The template must be set before Items is touched, because a combo box column reads
            // its Items from the cell template.
            CellTemplate = new CodedComboBoxCell();
            // Nothing hides the drop-down button until the cell is being edited.
            DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            FlatStyle = FlatStyle.Standard;

            if ( items != null )
            {
                DataGridViewComboBoxCell.ObjectCollection o = Items;
                o.AddRange( items );
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Every entry in Items must be a SelectableItem, or the cast throws.
        /// </summary>
        public normeto.opti.utilities.SelectableItem[] getItems()
        {
            normeto.opti.utilities.SelectableItem[] items = new normeto.opti.utilities.SelectableItem[Items.Count];
            int i = 0;
            foreach (Object o in Items)
                items[i++] = (normeto.opti.utilities.SelectableItem)o;
            return items;
        }
        #endregion
    }

    public class CodedComboBoxCell : DataGridViewComboBoxCell
    {
        #region Constructor

        public CodedComboBoxCell()
            : base()
        {
        }

        private static bool valFixed;
        public void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Editing starts from the item itself when the formatted value is a SelectableItem, and
        /// from the stored Value when it is a string. Then the entry whose data matches Value is
        /// selected through getIndexFromData. Null, DBNull or "" leaves nothing selected (-1).
        /// Exceptions are caught and go no further.
        /// </summary>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            if (!valFixed)
                this.DataGridView.CellEndEdit += new DataGridViewCellEventHandler(dataGridView1_CellEndEdit);

            if (initialFormattedValue is normeto.opti.utilities.SelectableItem)
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            if (initialFormattedValue is String)
                base.InitializeEditingControl(rowIndex, Value, dataGridViewCellStyle);

            CodedComboEditingControl comboCtl = this.DataGridView.EditingControl as CodedComboEditingControl;

            try
            {
					// only set the index if the value isn't empty.
					if(Value==null||DBNull.Value.Equals(Value)||Value.Equals(""))
							comboCtl.SelectedIndex=-1;
                	else
					{
	                    normeto.opti.utilities.SelectableObject[] items = getItems();
	                    int i = normeto.opti.utilities.SelectableObject.getIndexFromData(items, Value.ToString());
                        comboCtl.SelectedIndex =i;
					}
            }
            catch (Exception e)
            {
                StringBuilder Error = new StringBuilder();
                Error.Append(e.Message);
            }
        }

        #endregion
        #region Overrides
        /// <summary>
        /// New rows start as "", which InitializeEditingControl treats as no selection.
        /// </summary>
        public override object DefaultNewRowValue
        {
            get
            {
                return string.Empty;
            }
        }

        public override Type EditType
        {
            get
            {
                return typeof(CodedComboEditingControl);
            }
        }

        public override Type FormattedValueType
        {
            get
            {
                return typeof(string);
            }
        }

        /// <summary>
        /// Shows the text of the item that getIndex finds for the value. When nothing matches, the
        /// value is shown unchanged.
        /// </summary>
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {

            normeto.opti.utilities.SelectableObject[] items;
            items = getItems();
            int ind = normeto.opti.utilities.SelectableObject.getIndex(items, value.ToString());
            if (ind < 0)
                return value;
            return items[ind].ToString();
        }

        public override Type ValueType
        {
            get
            {
                return typeof(string);
            }
        }

        /// <summary>
        /// Negative row indices read as "". A non-empty stored string is passed with the items to
        /// SelectableObject.ToString. Anything else, or an exception, reads as "".
        /// </summary>
        protected override object GetValue(int rowIndex)
        {
            if (rowIndex < 0)
                return string.Empty;

            try
            {
                Object val = base.GetValue(rowIndex);
                // display part
                if (val != null && val is String && !string.IsNullOrEmpty((string)val))
                {

                    normeto.opti.utilities.SelectableObject[] items;
                    items = getItems();
                    return normeto.opti.utilities.SelectableObject.ToString(items, val.ToString());
                }
            }
            catch (Exception)
            { }
            return string.Empty;
        }

        /// <summary>
        /// Negative row or column indices bypass conversion, and null is stored as "". Any other
        /// value is turned into a code by getCode, so the bound data receives the code rather than
        /// the text.
        /// </summary>
        protected override bool SetValue(int rowIndex, object value)
        {
            if (rowIndex < 0 || ColumnIndex < 0)
                return base.SetValue(rowIndex, value);

            if (value == null)
                return base.SetValue( rowIndex, string.Empty);

            normeto.opti.utilities.SelectableObject[] items;
            items = getItems();
            string code = normeto.opti.utilities.SelectableObject.getCode(items, value.ToString());
            return base.SetValue(rowIndex, code);
        }
        #endregion
        /// <summary>
        /// Same cast rule as the column's getItems: every entry must be a SelectableItem.
        /// </summary>
        public normeto.opti.utilities.SelectableItem[] getItems()
        {
            normeto.opti.utilities.SelectableItem[] items = new normeto.opti.utilities.SelectableItem[Items.Count];
            int i = 0;
            foreach (Object o in Items)
                items[i++] = (normeto.opti.utilities.SelectableItem)o;
            return items;
        }
    }

    public class CodedComboEditingControl : DataGridViewComboBoxEditingControl
    {
        #region Constructor

        public CodedComboEditingControl()
            : base()
        {
        }

        #endregion
        #region Properties

        /// <summary>
        /// The getter returns the Code of the selected item. The setter selects a string directly,
        /// or a SelectableItem by its Code; failures leave the selection unchanged.
        /// </summary>
        public Object EditingControlFormattedValue
        {
            get
            {
                return ((normeto.opti.utilities.SelectableObject)(normeto.opti.utilities.SelectableItem)this.SelectedItem).Code;
            }
            set
            {
                if (value is string)
                {
                    try
                    {
                        this.SelectedItem = (string)value;
                    }
                    catch (Exception)
                    { }
                }
                if (value is normeto.opti.utilities.SelectableItem)
                {
                    try
                    {
                        this.SelectedItem = ((normeto.opti.utilities.SelectableObject)(normeto.opti.utilities.SelectableItem)value).Code;
                    }
                    catch (Exception)
                    { }
                }
            }
        }

        #endregion
    }
}
