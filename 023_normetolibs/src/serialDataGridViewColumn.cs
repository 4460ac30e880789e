/*
 * Holds one grid column's settings as public fields for XML storage, while the XmlIgnore fields
 * carry a live choice table and the last column built. Every constructor that sets fields chains
 * down to the six-argument one. That one sets type, width, mapping name, header text, Data and
 * enabled. String or SelectableItem choices are first turned into an items XML string by
 * itemsToData. Each read of Column builds a new grid column of the kind type picks and fills a
 * combo's choices from dataSource if set, else from Data. It then applies name, binding, width,
 * visibility and read-only, and stores the result in dc.
 */
namespace normeto.libs
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using System.Xml.Linq;
    using System.Xml.Serialization;

    using normeto.opti.utilities;

    /// <summary>
    /// The stored definition of one grid column: GridField keeps an array of these as XML,
    /// builds a DataGridViewColumn from each (Column) and keeps the definition in the column's Tag.
    /// The choices of a drop-down travel in Data as XML: &lt;items&gt;&lt;i c="code"&gt;text&lt;/i&gt;...&lt;/items&gt;.
    /// </summary>
    [Serializable]
    public class serialDataGridViewColumn
    {
        /// <summary>
        /// Picks the grid column class Column builds; TEXT, TIME and any kind without its own case
        /// get a text box column.
        /// </summary>
        public enum colType
        {
            TEXT,
            CHECKBOX,
            DATE,
            DATE_NULLABLE,
            TIME,
            BUTTON,
            DROPDOWN,
            CODEDDropDown,
            RADIO,
        }

        /// <summary>
        /// Zero or less hides the column in Column; a positive width is kept at or above the
        /// minimum of 2.
        /// </summary>
        public int width;
        public string text;
        /// <summary>
        /// Defaults to true, so a definition deserialized without this field stays editable.
        /// </summary>
        public bool enabled = true;
        public int linkToField;
        public colType type;
        /// <summary>
        /// Column reads this only for DROPDOWN and CODEDDropDown, and only when it starts with
        /// '&lt;'; any other text gives an empty choice list.
        /// </summary>
        public string Data;
        public string mappingname;
        public bool autoComplete;

        /// <summary>
        /// The format the column shows its dates in (DefaultCellStyle.Format).
        /// </summary>
        public string dateFormat;
        /// <summary>
        /// Passed to CalendarColumn, so it matters only for date columns that have a dateFormat.
        /// </summary>
        public bool showUpDown;

        /// <summary>
        /// The grid column last built by Column.
        /// </summary>
        [XmlIgnore]
        public DataGridViewColumn dc;

        /// <summary>
        /// The choices of a drop-down given as a table (DisplayMember/ValueMember name its columns).
        /// </summary>
        [XmlIgnore]
        public DataTable dataSource;
        /// <summary>
        /// Used with valueMember only when dataSource is set; both must name columns of that table.
        /// </summary>
        [XmlIgnore]
        public string displayMember;
        [XmlIgnore]
        public string valueMember;

        /// <summary>
        /// The type of the DataTable column; null gives a plain (string) column.
        /// </summary>
        [XmlIgnore]
        public Type dataType;

        /// <summary>
        /// Needed by XmlSerializer, which creates the object and then sets its fields.
        /// </summary>
        public serialDataGridViewColumn()
        {
        }

        public serialDataGridViewColumn(colType type, int width, string mappingname, string text)
            : this(type, width, mappingname, text, (string)null)
        {
        }

        public serialDataGridViewColumn(colType type, int width, string mappingname, string text, string data)
            : this(type, width, mappingname, text, data, true)
        {
        }

        public serialDataGridViewColumn(colType type, int width, string mappingname, string text, string data, bool enabled)
        {
            this.type = type;
            this.width = width;
            this.mappingname = mappingname;
            this.text = text;
            this.Data = data;
            this.enabled = enabled;
        }

        /// <summary>
        /// Plain strings become choices whose code and text are the same string, e.g. {"A"} gives
        /// &lt;items&gt;&lt;i c="A"&gt;A&lt;/i&gt;&lt;/items&gt;.
        /// </summary>
        public serialDataGridViewColumn(colType type, int width, string mappingname, string text, string[] items, bool enabled)
            : this(type, width, mappingname, text, itemsToData(items, null), enabled)
        {
        }

        public serialDataGridViewColumn(colType type, int width, string mappingname, string text, SelectableItem[] items, bool enabled)
            : this(type, width, mappingname, text, itemsToData(null, items), enabled)
        {
        }

        /// <summary>
        /// Runs the SelectableItem overload first, so Data and enabled are set before autoComplete.
        /// </summary>
        public serialDataGridViewColumn(colType type, int width, string mappingname, string text, SelectableItem[] items, bool enabled, bool autoComplete)
            : this(type, width, mappingname, text, items, enabled)
        {
            this.autoComplete = autoComplete;
        }

        /// <summary>
        /// Data stays null; the table lives only in XmlIgnore fields, so these choices are lost
        /// when the definition is serialized.
        /// </summary>
        public serialDataGridViewColumn(colType type, int width, string mappingname, string text, DataTable items, Type valueType, string displayMember, string valueMember, bool enabled)
            : this(type, width, mappingname, text, (string)null, enabled)
        {
            this.dataSource = items;
            this.dataType = valueType;
            this.displayMember = displayMember;
            this.valueMember = valueMember;
        }

        /// <summary>
        /// Returns null when both lists are null, so Data stays null. Null strings become empty
        /// code and text, null SelectableItems are skipped, and string items come before coded
        /// ones. The XML is written on one line.
        /// </summary>
        private static string itemsToData(string[] items, SelectableItem[] codedItems)
        {
            if (items == null && codedItems == null) return null;
            XElement root = new XElement("items");
            if (items != null)
                foreach (string item in items)
                    root.Add(new XElement("i", new XAttribute("c", item ?? string.Empty), item ?? string.Empty));
            if (codedItems != null)
                foreach (SelectableItem si in codedItems)
                    if (si != null)
                        root.Add(new XElement("i", new XAttribute("c", si.Code ?? string.Empty), si.Text ?? string.Empty));
            return root.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// A new grid column for this definition: named and bound after mappingname (else text),
        /// headed by text, hidden when width is 0, read-only when not enabled.
        /// </summary>
        [XmlIgnore]
        public DataGridViewColumn Column
        {
            get
            {
                DataGridViewColumn col;
                switch (type)
                {
                    case colType.CHECKBOX:
                        col = new DataGridViewCheckBoxColumn();
                        break;
                    case colType.RADIO:
                        col = new RadioColumn();
                        break;
                    case colType.BUTTON:
                        // The header text is also the label shown on every button of the column.
                        col = new DataGridViewButtonColumn() { Text = text, UseColumnTextForButtonValue = true };
                        break;
                    case colType.DROPDOWN:
                    case colType.CODEDDropDown:
                        DataGridViewComboBoxColumn combo = new DataGridViewComboBoxColumn();
                        // A given table takes precedence over Data, and its member names are used
                        // as they are.
                        if (dataSource != null)
                        {
                            combo.DataSource = dataSource;
                            combo.ValueMember = valueMember;
                            combo.DisplayMember = displayMember;
                            col = combo;
                            break;
                        }
                        // Otherwise the choice table is rebuilt on each read. For example,
                        // <items><i c="M">Male</i></items> gives one row with Code "M" and
                        // Description "Male". An i element with no c attribute gives a null Code.
                        DataTable choices = new DataTable("items");
                        choices.Columns.Add("Code", typeof(string));
                        choices.Columns.Add("Description", typeof(string));
                        if (!string.IsNullOrEmpty(Data) && Data.StartsWith("<"))
                            foreach (XElement i in XElement.Parse(Data).Elements("i"))
                                choices.Rows.Add((string)i.Attribute("c"), i.Value);
                        combo.DataSource = choices;
                        combo.ValueMember = "Code";
                        combo.DisplayMember = "Description";
                        col = combo;
                        break;
                    case colType.DATE:
                    case colType.DATE_NULLABLE:
                        // Without a dateFormat a date column falls back to a text box; DATE and
                        // DATE_NULLABLE differ only through CalendarColumn's third argument.
                        if (!string.IsNullOrEmpty(dateFormat))
                            col = new CalendarColumn(dateFormat, showUpDown, type == colType.DATE_NULLABLE);
                        else
                            col = new DataGridViewTextBoxColumn();
                        break;
                    default:
                        col = new DataGridViewTextBoxColumn();
                        break;
                }

                // For example, an empty mappingname and text "Code" give Name and DataPropertyName
                // both "Code"; mappingname "cd" and text "Code" give Name "Code" bound to "cd".
                string name = !string.IsNullOrEmpty(mappingname) ? mappingname : text;
                // The callers find grid columns by their header text (Cells["Code System"]) and bind
                // them to the table column (mappingname).
                col.Name = !string.IsNullOrEmpty(text) ? text : name;
                col.DataPropertyName = name;
                col.HeaderText = text;
                // With the minimum at 2, Math.Max turns a width of 1 into 2.
                col.MinimumWidth = 2;
                if (width > 0)
                    col.Width = Math.Max(width, col.MinimumWidth);
                else
                    col.Visible = false;
                col.ReadOnly = !enabled;
                // Applies to every column type with a dateFormat, not only date columns.
                if (!string.IsNullOrEmpty(dateFormat))
                    col.DefaultCellStyle.Format = dateFormat;
                // dc keeps only the most recent column; earlier reads of Column return columns
                // that dc no longer refers to.
                dc = col;
                return col;
            }
        }
    }
}
