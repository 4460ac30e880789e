/*
 * Builds an editing grid by reflection over a record. addRows walks the public fields and
 * read-write properties, giving each text, number, enum or date member one row and descending into
 * members whose type derives from Record, while rowMembers records which object and member each
 * row came from, by row index. OK parses each row's text, or its Choice cell when one is set, back
 * into the member's type, then verifies the record and calls the callback. Picking an employee
 * rewrites the provider's person fields and rebuilds the rows, clearing the grid and rowMembers
 * together.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace normeto.libs
{
    /// <summary>
    /// Edits one provider or HL7 value record (Provider, HL7_ID, HL7_EI, HL7_CE ...): each
    /// public text, number, date or choice member of the record and of the records it holds is
    /// one row. OK writes the rows back, checks the record and hands it to the callback as
    /// Provider.AddArgs; Item is the edited record.
    /// </summary>
    public class repPage_providerAdd : Form
    {
        /// <summary>
        /// type and dataType say which provider field is edited; empList fills the employee
        /// picker of a Provider; selectableItemArr the value choices.
        /// </summary>
        public class Settings : UISettings
        {
            public Provider.Type type;
            public Provider.DataType dataType;
            public normeto.opti.utilities.SelectableItem[] selectableItemArr;

            public Settings() : base() { }
        }

        /// <summary>
        /// Depth starts at 0, so rows come from the item and from nested records down to depth 3;
        /// records nested deeper are skipped.
        /// </summary>
        private const int maxDepth = 3;

        private Settings settings;
        private object item;
        private EventHandler<Provider.AddArgs> addCompleted;
        /// <summary>
        /// Entry i holds the owner and member of grid row i; ok_btn_Click depends on this index
        /// match, so rows are added only together with an entry.
        /// </summary>
        private List<KeyValuePair<object, MemberInfo>> rowMembers = new List<KeyValuePair<object, MemberInfo>>();

        private ComboBox emp_cb;
        private DataGridView fields_dgv;
        private Button ok_btn;
        private Button cancel_btn;

        public object Item { get { return item; } }

        public repPage_providerAdd(Settings settings, object item, EventHandler<Provider.AddArgs> addCompleted)
        {
            // A null item becomes a new Provider built from the settings' type and dataType, so
            // Item is never null.
            this.settings = settings ?? new Settings();
            this.item = item ?? new Provider(this.settings.type, this.settings.dataType);
            this.addCompleted = addCompleted;
            InitializeComponent();
            Text = this.settings.type.ToString();

            // The employee picker is shown only when a Provider is edited and employees were
            // supplied.
            if (this.item is Provider && this.settings.empList != null && this.settings.empList.Count > 0)
            {
                emp_cb.Items.AddRange(this.settings.empList.ToArray());
                emp_cb.Visible = true;
            }
            if (this.settings.selectableItemArr != null && this.settings.selectableItemArr.Length > 0)
            {
                // Column 2 is the hidden Choice column from InitializeComponent; every row gets
                // the same list of codes.
                DataGridViewComboBoxColumn choices = (DataGridViewComboBoxColumn)fields_dgv.Columns[2];
                foreach (normeto.opti.utilities.SelectableItem si in this.settings.selectableItemArr)
                    choices.Items.Add(si.Code);
                choices.Visible = true;
            }
            addRows(this.item, "", 0);
        }

        /// <summary>
        /// One row a value member; records held in members get their own rows, by path.
        /// </summary>
        private void addRows(object obj, string path, int depth)
        {
            if (obj == null || depth > maxDepth) return;
            foreach (MemberInfo m in obj.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                Type t;
                // Only fields and read-write properties without index parameters qualify; all
                // other members are skipped.
                if (m is FieldInfo) t = ((FieldInfo)m).FieldType;
                else if (m is PropertyInfo && ((PropertyInfo)m).CanWrite && ((PropertyInfo)m).CanRead && ((PropertyInfo)m).GetIndexParameters().Length == 0) t = ((PropertyInfo)m).PropertyType;
                else continue;
                if (m.IsDefined(typeof(XmlIgnoreAttribute), true)) continue;

                object value = getValue(obj, m);
                if (isValueType(t))
                {
                    fields_dgv.Rows.Add(path + m.Name, value == null ? "" : value.ToString());
                    rowMembers.Add(new KeyValuePair<object, MemberInfo>(obj, m));
                }
                else if (typeof(Record).IsAssignableFrom(t))
                {
                    // A null nested record with a parameterless constructor is created and stored
                    // on its parent first, so edited values have an object to land in; without
                    // such a constructor the member stays null and gives no rows.
                    if (value == null && t.GetConstructor(Type.EmptyTypes) != null)
                    {
                        value = Activator.CreateInstance(t);
                        setValue(obj, m, value);
                    }
                    addRows(value, path + m.Name + ".", depth + 1);
                }
            }
        }

        private static bool isValueType(Type t)
        {
            // Nullable<T> is judged by T, so int? counts as a value like int.
            Type u = Nullable.GetUnderlyingType(t) ?? t;
            return u == typeof(string) || u.IsPrimitive || u.IsEnum || u == typeof(decimal) || u == typeof(DateTime);
        }

        private static object getValue(object obj, MemberInfo m)
        {
            return m is FieldInfo ? ((FieldInfo)m).GetValue(obj) : ((PropertyInfo)m).GetValue(obj, null);
        }

        private static void setValue(object obj, MemberInfo m, object value)
        {
            if (m is FieldInfo) ((FieldInfo)m).SetValue(obj, value);
            else ((PropertyInfo)m).SetValue(obj, value, null);
        }

        private static object parse(Type t, string text)
        {
            Type u = Nullable.GetUnderlyingType(t);
            // Empty text gives null for nullable and reference types and the default for plain
            // value types: "" becomes 0 for int, null for int? and null for string.
            if (string.IsNullOrEmpty(text))
                return (u != null || !t.IsValueType) ? null : Activator.CreateInstance(t);
            if (u == null) u = t;
            if (u.IsEnum) return Enum.Parse(u, text, true);
            if (u == typeof(string)) return text;
            // Parsing uses the current culture, so "1,5" reads as 1.5 only where the comma is the
            // decimal separator.
            return Convert.ChangeType(text, u, System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// A picked employee fills the provider's person: id number (NPI) and names.
        /// </summary>
        private void emp_cb_SelectedIndexChanged(object sender, EventArgs e)
        {
            Employee emp = emp_cb.SelectedItem as Employee;
            Provider provider = item as Provider;
            if (emp == null || provider == null) return;
            if (provider.Person == null) provider.Person = new ExtendedCompositePerson();
            provider.Person.IdNumber = emp.npi;
            provider.Person.FirstName = emp.getProName();
            // The member values have changed, and clearing both lists together keeps row indexes
            // matched to rowMembers.
            fields_dgv.Rows.Clear();
            rowMembers.Clear();
            addRows(item, "", 0);
        }

        private void ok_btn_Click(object sender, EventArgs e)
        {
            // Commits the cell still being edited so that its text is read below.
            fields_dgv.EndEdit();
            for (int i = 0; i < rowMembers.Count; i++)
            {
                MemberInfo m = rowMembers[i].Value;
                Type t = m is FieldInfo ? ((FieldInfo)m).FieldType : ((PropertyInfo)m).PropertyType;
                object cell = fields_dgv.Rows[i].Cells[1].Value;
                string text = cell == null ? "" : cell.ToString();
                object choice = fields_dgv.Rows[i].Cells[2].Value;
                // A non-empty Choice cell overrides the text in Value.
                if (choice != null && !string.IsNullOrEmpty(choice.ToString())) text = choice.ToString();
                try
                {
                    setValue(rowMembers[i].Key, m, parse(t, text));
                }
                catch (Exception)
                {
                    // The first row that fails to parse stops the loop and leaves the form open;
                    // members written for earlier rows keep their new values.
                    MessageBox.Show("The value of " + fields_dgv.Rows[i].Cells[0].Value + " is not valid.");
                    return;
                }
            }
            // verify runs only after every row has been written back; the callback then receives
            // the item wrapped in AddWrapper.
            if (item is Record) ((Record)item).verify();
            if (addCompleted != null) addCompleted(this, new Provider.AddArgs(new Provider.AddWrapper(item)));
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.emp_cb = new ComboBox();
            this.fields_dgv = new DataGridView();
            this.ok_btn = new Button();
            this.cancel_btn = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.fields_dgv)).BeginInit();
            this.SuspendLayout();
            this.emp_cb.DropDownStyle = ComboBoxStyle.DropDownList;
            this.emp_cb.Location = new System.Drawing.Point(12, 12);
            this.emp_cb.Size = new System.Drawing.Size(300, 21);
            this.emp_cb.Visible = false;
            this.emp_cb.SelectedIndexChanged += new EventHandler(this.emp_cb_SelectedIndexChanged);
            this.fields_dgv.AllowUserToAddRows = false;
            this.fields_dgv.AllowUserToDeleteRows = false;
            this.fields_dgv.RowHeadersVisible = false;
            this.fields_dgv.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Field", ReadOnly = true, Width = 200 });
            this.fields_dgv.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Value", Width = 220 });
            this.fields_dgv.Columns.Add(new DataGridViewComboBoxColumn() { HeaderText = "Choice", Width = 100, Visible = false });
            this.fields_dgv.Location = new System.Drawing.Point(12, 40);
            this.fields_dgv.Size = new System.Drawing.Size(540, 330);
            this.fields_dgv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ok_btn.Text = "OK";
            this.ok_btn.Location = new System.Drawing.Point(396, 380);
            this.ok_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ok_btn.Click += new EventHandler(this.ok_btn_Click);
            this.cancel_btn.Text = "Cancel";
            this.cancel_btn.Location = new System.Drawing.Point(477, 380);
            this.cancel_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancel_btn.DialogResult = DialogResult.Cancel;
            this.ClientSize = new System.Drawing.Size(564, 415);
            this.Controls.AddRange(new Control[] { this.emp_cb, this.fields_dgv, this.ok_btn, this.cancel_btn });
            this.CancelButton = this.cancel_btn;
            this.StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.fields_dgv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
