/*
 * Shows a list of items in a read-only grid and lets the user narrow and pick one row. A static
 * get_search_form builds the form and fills a DataTable bound through a BindingSource. One
 * overload uses explicit headers and reads property values by reflection; the other converts the
 * items with ValneVo.ToDataTable. Each column gets a search box named "textBoxN", where N is the
 * column index plus one; the designer's textBox1 covers column 0. Typing in a box rewrites the
 * BindingSource filter. Select or a double-click copies the returnColumn cell of the selected row
 * into chosenValue. For DownloadItem lists, two combo boxes also filter on the prefix of the ID
 * column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using normeto.opti.utilities;
using NORMETO.VSP;

namespace normeto.libs
{
    public partial class search_form : Form
    {
        /// <summary>
        /// Set only when Select runs with a row selected; it keeps its earlier value, null on a new
        /// form, otherwise.
        /// </summary>
        public String chosenValue;
        /// <summary>
        /// Assigned by each factory after the columns exist; every filter handler writes to it.
        /// </summary>
        private BindingSource bs;
        /// <summary>
        /// Column names in grid order; the search handlers index it by the number in a text box's
        /// name.
        /// </summary>
        string[] columns;
        string[] properties;
        /// <summary>
        /// Name of the grid column whose cell becomes chosenValue.
        /// </summary>
        string returnColumn;

        /// <summary>
        /// Returns null when columns and properties differ in length; properties[i] must name a
        /// public property of each item's runtime type that supplies column i.
        /// </summary>
        public static search_form get_search_form<T>(NORMETOAdmin admin, String[] columns, String[] properties, String title, String returnColumn, List<T> items)
        {
            if (columns.Length != properties.Length)
                return null;
            search_form s = new search_form(title, columns, properties, returnColumn);

            s.dataGridView1.AutoGenerateColumns = true;
            DataTable dt = new DataTable();
            for (int i = 0; i < columns.Length; i++)
            {
                String strI = (i + 1).ToString();
                dt.Columns.Add(columns[i]);
                if (i == 0)
                {
                    s.label1.Text = "Search " + columns[i];
                    continue;
                }
                else if (items.Count == 0 || items[0] is DownloadItem && i == 1)
                    continue;

                // Search boxes sit three per row, 190 pixels apart, with rows 65 pixels apart.
                // Column 4, for example, gives floor 1 and reminder 1, placing its label at (203,
                // 73) and its box at (203, 94).
                int floor = i / 3;
                int reminder = i % 3;

                Label lb = new Label();
                lb.AutoSize = true;
                lb.Name = "label" + strI;
                lb.Text = "Search " + columns[i];
                lb.Location = new System.Drawing.Point(13+190*reminder, 8+65*floor);
                s.Controls.Add(lb);

                TextBox tb = new TextBox();
                tb.Name = "textBox" + strI;
                tb.Location = new System.Drawing.Point(13+190*reminder, 29+65*floor);
                tb.TextChanged += new System.EventHandler(s.textBox1_TextChanged);
                s.Controls.Add(tb);
                
                // Columns 6, 9 and so on open a row past the second, so the grid and both buttons
                // move down 65 pixels each time.
                if (floor > 1 && reminder == 0)
                {
                    s.dataGridView1.Location = new Point(s.dataGridView1.Location.X, s.dataGridView1.Location.Y + 65);
                    s.button1.Location = new Point(s.button1.Location.X, s.button1.Location.Y + 65);
                    s.button2.Location = new Point(s.button2.Location.X, s.button2.Location.Y + 65);
                }
            }

            // The table is bound before rows are added; rows added later still appear through the
            // binding.
            s.bs = new BindingSource();
            s.bs.DataSource = dt;
            s.dataGridView1.DataSource = s.bs;

            #region for doc guide filter
            // The DownloadItem layout expects a column named "Id". The string "(All)" heads each
            // combo, and because it is not a DownloadItem, choosing it removes that combo's part
            // of the ID filter.
            if (items.Count>0 && items[0] is DownloadItem)
            {
                s.labelType.Visible = s.labelMaterial.Visible = s.comboLensType.Visible = s.comboLensMaterial.Visible = true;
                s.comboLensType.Items.Add("(All)");
                s.comboLensMaterial.Items.Add("(All)");
                s.comboLensMaterial.DisplayMember = s.comboLensType.DisplayMember = "Name";
                s.comboLensType.Items.AddRange(admin.getList_LensType().Items.ToArray());
                s.comboLensMaterial.Items.AddRange(admin.getList_LensMaterial().Items.ToArray());
                s.dataGridView1.Columns["Id"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                s.dataGridView1.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
            else
            {
                // Every column but the last fits its contents, and the last fills the remaining
                // width.
                for (int i = 0; i < columns.Length; i++)
                {
                    if (i < columns.Length - 1)
                        s.dataGridView1.Columns[columns[i]].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    else
                        s.dataGridView1.Columns[columns[i]].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
            }
            #endregion

            for (int j = 0; j < items.Count; j++)
            {
                DataRow row = dt.NewRow();
                for (int i = 0; i < columns.Length; i++)
                {
                    Type t = items[j].GetType();
                    PropertyInfo p = t.GetProperty(properties[i]);
                    String v = string.Empty;
                    // A null property value becomes an empty string, so the LIKE filters never
                    // meet a null cell.
                    object obj = p.GetValue(items[j], null);
                    if (obj != null)
                        v = obj.ToString();
                    row[i] = v;
                }
                dt.Rows.Add(row);
            }
            s.dataGridView1.Sort(s.dataGridView1.Columns[0], ListSortDirection.Ascending);
            return s;
        }

        /// <summary>
        /// Takes columns from the DataTable built from the items and leaves properties null. Layout
        /// and column sizing follow the other overload, except that these boxes are 185 pixels wide
        /// and no columns are skipped.
        /// </summary>
        public static search_form get_search_form<T>(String title, String returnColumn, List<T> items)
        {
            DataTable dt = ValneVo.ToDataTable<T>(items);
            search_form s = new search_form(title, returnColumn);
            s.columns = new string[dt.Columns.Count];
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                s.columns[i] = dt.Columns[i].ColumnName;
                String strI = (i + 1).ToString();
                if (i == 0)
                {
                    s.label1.Text = "Search " + dt.Columns[i].Caption;
                    continue;
                }
                int floor = i / 3;
                int reminder = i % 3;

                Label lb = new Label();
                lb.AutoSize = true;
                lb.Name = "label" + strI;
                lb.Text = "Search " + dt.Columns[i];
                lb.Location = new System.Drawing.Point(13 + 190 * reminder, 8 + 65 * floor);
                s.Controls.Add(lb);

                TextBox tb = new TextBox();
                tb.Name = "textBox" + strI;
                tb.Location = new System.Drawing.Point(13 + 190 * reminder, 29 + 65 * floor);
                tb.TextChanged += new System.EventHandler(s.textBox1_TextChanged);
                tb.Width = 185;
                s.Controls.Add(tb);

                if (floor > 1 && reminder == 0)
                {
                    s.dataGridView1.Location = new Point(s.dataGridView1.Location.X, s.dataGridView1.Location.Y + 65);
                    s.button1.Location = new Point(s.button1.Location.X, s.button1.Location.Y + 65);
                    s.button2.Location = new Point(s.button2.Location.X, s.button2.Location.Y + 65);
                }
            }

            s.bs = new BindingSource();
            s.bs.DataSource = dt;
            s.dataGridView1.DataSource = s.bs;

            for (int i = 0; i < dt.Columns.Count; i++)
            {
                if (i < dt.Columns.Count - 1)
                    s.dataGridView1.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                else
                    s.dataGridView1.Columns[s.columns[i]].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
            s.dataGridView1.Sort(s.dataGridView1.Columns[0], ListSortDirection.Ascending);
            return s;
        }

        /// <summary>
        /// Used by the DataTable overload, which fills columns itself after construction.
        /// </summary>
        private search_form(String title, String returnColumn)
            : this(title, null, null, returnColumn)
        {

        }

        private search_form(String title, String[] columns, String[] properties, String returnColumn)
        {
            InitializeComponent();
            this.columns = columns;
            this.properties = properties;
            this.returnColumn = returnColumn;
            this.Text = title;
            
        }

        /// <summary>
        /// Shared by every search box. The column comes from the box's name: "textBox3" gives index
        /// 2. Each space-separated word becomes a LIKE '%word%' test, and the tests are joined with
        /// AND, so "ab cd" in a column Name yields "`Name` LIKE '%ab%' AND `Name` LIKE '%cd%'". The
        /// new filter replaces the whole previous one, including any combo filter.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            TextBox textbox = (TextBox)sender;
            int index = Int32.Parse(textbox.Name.Substring(textbox.Name.IndexOf("textBox")+7))-1;
            if (textbox.Text != ""){
                String[] s = textbox.Text.Split(' ');
                String filter = "";
                for (int i = 0; i < s.Length; i++){
                    if (s[i] != "")
                        filter += "`" + columns[index] + "` LIKE '%" + s[i].Replace("'", "''") + "%' AND ";
                }
                if (filter.Length > 0)
                    filter = filter.Substring(0, filter.Length - 5);
                try{
                    bs.Filter = filter;
                }catch (System.Data.SyntaxErrorException){}
            }
            else
                bs.Filter = "";
            // Scrolls the grid so the column being searched is the first one visible.
            dataGridView1.FirstDisplayedScrollingColumnIndex = index;
        }

        /// <summary>
        /// Select carries DialogResult.OK from the designer, so the dialog closes with OK after
        /// this runs even when the warning was shown.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedRows.Count > 0)
            {
                chosenValue = dataGridView1[returnColumn, dataGridView1.SelectedRows[0].Index].Value.ToString();
            }
            else
            {//Warning here if you haven't selected
                MessageBox.Show("Please choose an item.", "Warning");
            }
        }


        /// <summary>
        /// Hides the form instead of disposing it, so the caller can still read chosenValue or
        /// getLensStyleID.
        /// </summary>
        private void dataGridView1_DoubleClick(object sender, EventArgs e)
        {
            this.button1_Click(sender, e);
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Hide();
        }

        /// <summary>
        /// Rebuilds the word filter from textBox1 on the first column, then adds an ID prefix test.
        /// With type Id "S" and material Id "P" the test is `ID` LIKE 'SP%'. With neither combo on
        /// a DownloadItem, the filter is cleared, including the word part.
        /// </summary>
        private void comboLensType_SelectedIndexChanged(object sender, EventArgs e)
        {
            String filter = "";
            if (textBox1.Text != "")
            {
                String[] s = textBox1.Text.Split(' ');
                for (int i = 0; i < s.Length; i++)
                {
                    if (s[i] != "")
                        filter += "`" + columns[0] + "` LIKE '%" + s[i].Replace("'", "''") + "%' AND ";
                }
                if (filter.Length > 0)
                    filter = filter.Substring(0, filter.Length - 5);
            }

            if (comboLensType.SelectedItem is DownloadItem)
            {
                String lensType = ((DownloadItem)comboLensType.SelectedItem).Id;
                if(filter!="") filter+=" AND ";
                if (comboLensMaterial.SelectedItem is DownloadItem)
                {
                    lensType += ((DownloadItem)comboLensMaterial.SelectedItem).Id;
                }
                filter += "`ID` LIKE '" + lensType + "%'";
                bs.Filter = filter;
            }
            else if (comboLensMaterial.SelectedItem is DownloadItem)
            {
                // Hands off to the material handler, whose first branch runs because the material
                // is a DownloadItem, so the two handlers do not call each other in a loop.
                this.comboLensMaterial_SelectedIndexChanged(null, null);
            }
            else
            {
                bs.Filter = "";
            }
        }

        /// <summary>
        /// Mirrors the type handler with the material as the main choice. The prefix is built as
        /// type Id then material Id, so both handlers produce the same test when both combos are
        /// set.
        /// </summary>
        private void comboLensMaterial_SelectedIndexChanged(object sender, EventArgs e)
        {
            String filter = "";
            if (textBox1.Text != "")
            {
                String[] s = textBox1.Text.Split(' ');
                for (int i = 0; i < s.Length; i++)
                {
                    if (s[i] != "")
                        filter += "`" + columns[0] + "` LIKE '%" + s[i].Replace("'", "''") + "%' AND ";
                }
                if (filter.Length > 0)
                    filter = filter.Substring(0, filter.Length - 5);
            }

            if (comboLensMaterial.SelectedItem is DownloadItem)
            {
                String lensMaterial = ((DownloadItem)comboLensMaterial.SelectedItem).Id;
                if (filter != "") filter += " AND ";
                if (comboLensType.SelectedItem is DownloadItem)
                {
                    lensMaterial = ((DownloadItem)comboLensType.SelectedItem).Id + lensMaterial;
                    filter += "`ID` LIKE '" + lensMaterial + "%'";
                }
                else
                {
                    // SUBSTRING in a filter expression counts from 1, so this compares the second
                    // character of ID. Material "P" matches "SP12" and "BP", and only a
                    // one-character material Id can ever match.
                    filter += "SUBSTRING(`ID`, 2, 1)='" + lensMaterial + "'";
                }
                bs.Filter = filter;
            }
            else if (comboLensType.SelectedItem is DownloadItem)
            {
                // Delegates to the type handler, whose first branch runs here, which ends the
                // mutual call.
                this.comboLensType_SelectedIndexChanged(null, null);
            }
            else
            {
                bs.Filter = "";
            }
        }

        /// <summary>
        /// Returns the Id cell of the first selected row as text, or "" when there is no Id column
        /// or no row is selected.
        /// </summary>
        public String getLensStyleID()
        {
            if (dataGridView1.Columns["Id"] == null || dataGridView1.SelectedRows==null || dataGridView1.SelectedRows.Count < 1)
                return "";
            return dataGridView1["Id", dataGridView1.SelectedRows[0].Index].Value.ToString();
        }
    }
}
