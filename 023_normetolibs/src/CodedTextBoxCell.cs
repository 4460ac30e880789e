/*
 * A text cell that keeps one or more codes in the bound data and shows their texts joined by ", ".
 * SetValue turns entered text into a code list through SelectableObject.getCodeArray and
 * Utilities.toString. GetValue splits the stored string with Utilities.toArray and maps each part
 * back to text. allowTyping decides what happens to text that matches no item. When editing
 * starts, InitializeEditingControl gives CodedTextEditingControl a search list built from the
 * items' Data, the display text and the matching item.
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
    public class CodedTextBoxCell : DataGridViewTextBoxCell
    {
        #region Constructor
        public CodedTextBoxCell(normeto.opti.utilities.SelectableObject[] items)
            : this(items, false)
        {
        }
        /// <summary>
        /// When true, text that matches no item is stored as typed; when false it is stored as "".
        /// </summary>
        public bool allowTyping;
		private List<Object> items=new List<object>();
        /// <summary>
        /// Copies the items into this cell's own list; null leaves the list empty.
        /// </summary>
        public CodedTextBoxCell(normeto.opti.utilities.SelectableObject[] items, bool allowTyping)
            : base()
        {
            this.allowTyping = allowTyping;
            if (items != null)
                this.Items.AddRange(items);
        }
        /// <summary>
        /// The grid copies a template cell for each row, and this class has no parameterless
        /// constructor. Clone therefore rebuilds the cell from getItems and allowTyping, giving
        /// each copy its own list.
        /// </summary>
        public override object Clone()
        {
            return new CodedTextBoxCell(getItems(),allowTyping);
        }

        #endregion

        #region Methods

        private static bool valFixed;
        public void dataGridView1_CellEndEdit( object sender, DataGridViewCellEventArgs e )
        {
            // Hides the F9 button on NORMETOListTextBox whenever any cell edit in the grid ends.
            NORMETOListTextBox.f9Butt.Visible = false;
        }
        public List<Object> Items
        {
            get { return items; }
            set { items = value; }
        }
        
        public override void InitializeEditingControl( int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle )
        {
            // Keeps the Multiline setting of the previous editing control across base
            // initialization. With no previous CodedTextEditingControl, Multiline is set to false.
            Nullable<bool> multiline = false;
            CodedTextEditingControl ctec = null;
            if ( this.DataGridView.EditingControl != null && this.DataGridView.EditingControl is CodedTextEditingControl )
            {
                ctec =( CodedTextEditingControl ) this.DataGridView.EditingControl;
                multiline = ctec.Multiline;
            }

            if( !valFixed)
                this.DataGridView.CellEndEdit += new DataGridViewCellEventHandler(dataGridView1_CellEndEdit);

            if (initialFormattedValue is normeto.opti.utilities.SelectableObject)
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            if (initialFormattedValue is String)
                base.InitializeEditingControl(rowIndex, Value, dataGridViewCellStyle);
         
            ctec = this.DataGridView.EditingControl as CodedTextEditingControl;

            if ( multiline.HasValue ) ctec.Multiline = multiline.Value;
            List<String> searchList=new List<string>();
            // The search list starts with an empty entry followed by each item's Data as text, and
            // goes to f9s as a single list.
            searchList.Add(string.Empty);
            foreach(normeto.opti.utilities.SelectableObject cobj in items)
                searchList.Add(cobj.Data.ToString());
            ctec.f9s = new string[][]{searchList.ToArray()};
            try
            {
                // An empty value gives empty text and no dataObject. Otherwise the text is the
                // display form of Value, and dataObject is the item whose data matches, when the
                // index is in range.
                if (this.Value == null || DBNull.Value.Equals(this.Value) || this.Value.Equals(""))
                {
                    ctec.Text = (String)DefaultNewRowValue;
                    ctec.dataObject = null;
                }
                else
                {
                    normeto.opti.utilities.SelectableObject[] items;
                    items = getItems(); 
                    ctec.Text= normeto.opti.utilities.SelectableObject.ToString(items, this.Value.ToString());
                    int i = normeto.opti.utilities.SelectableObject.getIndexFromData(items, this.Value.ToString());
                    if (i >= 0 && i < items.Length)
                        ctec.dataObject = items[i];
                }
            }
            catch (Exception ex)
            {
                StringBuilder Error = new StringBuilder();
                Error.Append(ex.Message);
            }
        }
        #endregion
        #region Overrides
        public override object DefaultNewRowValue { get { return string.Empty; } }

        public override Type EditType { get { return typeof(CodedTextEditingControl); } }

        public override Type FormattedValueType { get { return typeof(string); } }

        /// <summary>
        /// Looks up the whole value as one entry; an unmatched value is shown unchanged.
        /// </summary>
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            normeto.opti.utilities.SelectableObject[] items;
            items = getItems();
            int ind = normeto.opti.utilities.SelectableObject.getIndex(items, value.ToString());
            if (ind < 0)
                return value;
            return ((normeto.opti.utilities.SelectableObject)items[ind]).ToString();
        }

        public override Type ValueType { get { return typeof(string); } }

        /// <summary>
        /// Negative row indices and empty values read as "". Example: a stored string that toArray
        /// splits into two codes reads as their two display texts joined as "text1, text2".
        /// Shortening the builder by two removes the trailing ", ".
        /// </summary>
        protected override object GetValue(int rowIndex)
        {
            if (rowIndex < 0)
                return string.Empty;

            Object val = base.GetValue(rowIndex);
            if ( val != null && val is String && !string.IsNullOrEmpty((string)val)) {
                string[] vall = normeto.opti.utilities.Utilities.toArray(val.ToString());
                normeto.opti.utilities.SelectableObject[] items;
                items = getItems();
                StringBuilder relVal=new StringBuilder();
                foreach(string s in vall)
                    relVal.Append(normeto.opti.utilities.SelectableObject.ToString(items, s)).Append(", ");
                relVal.Length-=2;
                return relVal.ToString();
            }
            return string.Empty;
        }

        protected override bool SetValue(int rowIndex, object value)
        {
            // Null, "", and negative indices are stored unchanged.
            if (rowIndex < 0 || ColumnIndex < 0 || value == null)
                return base.SetValue(rowIndex, value);

            if (value is string && string.IsNullOrEmpty((string)value))
                return base.SetValue(rowIndex, value);

            normeto.opti.utilities.SelectableObject[] items;
            items = getItems();
            // The entered value becomes an array of codes and then one string; the code treats
            // "[]" as no item matched.
            string code = normeto.opti.utilities.Utilities.toString(normeto.opti.utilities.SelectableObject.getCodeArray(items, value.ToString()));
            if (code.Equals("[]"))
            {
                if (allowTyping)
                    return base.SetValue(rowIndex, (string)value);
                return base.SetValue(rowIndex, string.Empty);
            }
            return base.SetValue(rowIndex, code);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the codedtextbox selectable objects
        /// </summary>
        /// <returns></returns>
        public normeto.opti.utilities.SelectableObject[] getItems()
        {
            // Returns null once Dispose has cleared the list.
            if (this.items == null)
                return null;
            normeto.opti.utilities.SelectableObject[] items = new normeto.opti.utilities.SelectableObject[Items.Count];
            int i = 0;
            foreach (Object o in Items)
                items[i++] = (normeto.opti.utilities.SelectableObject)o;
            return items;
        }
        #endregion
        #region Disposals
        /// <summary>
        /// Empties and releases the item list before base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.Tag = null;
            if (this.items != null)
            {
                if (this.items.Count > 0)
                    this.items.Clear();
                this.items = null;
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
