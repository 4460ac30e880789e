/*
 * Extends the WinForms DataGridView into a data-entry grid whose rows live in a private DataTable
 * named TABLE, bound to the grid through a BindingSource. Columns come from
 * serialDataGridViewColumn descriptors given to setData; each adds a grid column and, except for
 * buttons, a table column. The Text property serializes the table and the per-cell styles to XML
 * and loads them back. Columns with a non-zero linkToField are tied to outside fields through the
 * two link delegates, driven by row entry, the end of a cell edit and the EDIT/UPDATE buttons. A
 * right-click menu offers row removal, coloring, clipboard export as HTML and RTF, and resizing;
 * Dispose sets disposalStarted first, so the overridden handlers that check it stop during
 * teardown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;
using System.Drawing;
using normeto.opti.utilities;

namespace normeto.libs
{
    public class GridField : DataGridView, IDisposable
    {
        /// <summary>
        /// Candidate formats handed to DateTimeHelpers.Parse when the Text setter builds a DateTime
        /// copy of a string Date column for a CLGridField; a value the parse returns null for gets
        /// no entry in that copy.
        /// </summary>
        public string[] dateTimeStrFormatArr = new string[] { "MM/dd/yyyy", "yyyyMMdd", "yyyyMMddHHmmss.ffffzzzz", "yyyyMMddHHmmsszzzz", "yyyyMMddHHmmzzzz", "yyyyMMddHHmmss", "yyyy" };

        /// <summary>
        /// Passed by ref to EvvoNixTable.sort in the Text setter, so the sort state carries over
        /// from one load of this grid to the next.
        /// </summary>
        protected EvvoNixTable.SortType myTable_lastSortType;
        protected string myTable_lastSortColumnName;

        /// <summary>
        /// The table every row lives in; the grid reaches it only through bs. EvvoNixTable.sort in
        /// the Text setter can replace this reference through its out parameter.
        /// </summary>
        protected DataTable myTable;
        public DataTable MyTable { get { return myTable; } }
        /// <summary>
        /// Invoked by OnCellClick for clicks on data cells of DataGridViewButtonColumn columns; set
        /// by the buttonEH constructor and cleared in Dispose.
        /// </summary>
        public DataGridViewCellEventHandler buttonEH = null;

        /// <summary>
        /// Sits between myTable and the grid; sortColumn sets its Sort string, and getTableXML
        /// calls EndEdit on it before reading the table.
        /// </summary>
        public BindingSource bs = null;

        public bool readOnly = false;

        /// <summary>
        /// Set as the first step of Dispose; the overridden paint, edit, click, row and data-error
        /// handlers check it and return at once, so they stay out of the rows, columns and table
        /// while these are being torn down.
        /// </summary>
        protected bool disposalStarted = false;

        /// <summary>
        /// Callback contract for linked fields: fid is the linkToField id from a column's
        /// serialDataGridViewColumn and val is the cell text, with "" for null. The flag is true
        /// when the grid only shows the row, false when the EDIT button hands the values over for
        /// editing, and null after a cell edit ends.
        /// </summary>
        public delegate void setGridLinkField(int fid, string val, bool? readonlystatus);
        /// <summary>
        /// Reads a linked field's current text back by its id; edit_Click calls it with true when
        /// UPDATE is pressed and writes the result into the current row.
        /// </summary>
        public delegate string getGridLinkField(int fid, bool? readOnlyStatus);
        public setGridLinkField setGridLinkFielddel = null;
        public getGridLinkField getGridLinkFielddel = null;

        /// <summary>
        /// Raised by removeRow(int) just before a row is removed, with the grid row and an args
        /// object built from the row index and the row count before removal.
        /// </summary>
        public DataGridViewRowsRemovedEventHandler removingRow;

        /// <summary>
        /// Constructor
        /// </summary>
        public GridField()
            : this(true)
        {
            
        }

        /// <summary>
        /// Chains to the full constructor with readOnly false; the parameterless constructor passes
        /// true here, so a plain new GridField() gets the designer settings and the GUI colors.
        /// </summary>
        public GridField(bool initializeComponent)
            : this(initializeComponent, false)
        {

        }

        /// <param name="readOnly">Make a read only field.</param>
        public GridField(bool initializeComponent, bool readOnly)
        {
            this.readOnly = readOnly;

            // When false, InitializeComponent and the color update are skipped; init() can apply
            // them later.
            if (initializeComponent)
            {
                InitializeComponent();
                CrystalGUI.updateGUIcolors(this);
            }
            // The table exists before the BindingSource points at it, and the grid binds to the
            // BindingSource rather than the table, so bs.Sort in sortColumn and the rebinding in
            // loadDataGridView both go through this one source.
            myTable = new DataTable();
            myTable.TableName = "TABLE";
            bs = new BindingSource();
            bs.DataSource = myTable;
            DataSource = bs;
            // An empty strip is attached because addserialDGVC adds show/hide column items to
            // ContextMenuStrip.Items in schema builder mode, and Dispose empties and disposes it;
            // the right-click row menu is a separate ContextMenu built in OnCellMouseDown.
            ContextMenuStrip cms = new ContextMenuStrip();
            ContextMenuStrip = cms;
            // Text wraps and row heights follow the displayed cells; setData turns both off when
            // the column data carries a true !save flag.
            DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
        }

        /// <summary>
        /// Applies the designer settings and GUI colors to a grid built with initializeComponent
        /// false; the constructor already does this when that flag is true, so calling both repeats
        /// it.
        /// </summary>
        public virtual void init()
        {
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
        }

        /// <summary>
        /// Runs the default constructor first, so the designer settings are in place, then switches
        /// to single-cell selection and keeps the handler that OnCellClick calls for button
        /// columns.
        /// </summary>
        public GridField(DataGridViewCellEventHandler _buttonEH)
            : this()
        {
            SelectionMode = DataGridViewSelectionMode.CellSelect;
            buttonEH = _buttonEH;
        }

        /// <summary>
        /// Empty in this class; subclasses can override it.
        /// </summary>
        public virtual void setup()
        {

        }

        ///NOTE: readonly uses gridview, please us only for CLGridField
        public static string getExportText(string serializableDataGrid,string text)
        {
            // Builds a throwaway grid. setData adds the columns from the serialized descriptors
            // first, so setting Text afterwards loads the rows into a table whose columns already
            // match; the list view of visible, non-button columns is then turned into text.
            GridField gf = new GridField();
            gf.setData(serializableDataGrid);
            gf.Text = text;
            return MedComp.listViewToString(gf.getListView());
        }

        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            if (disposalStarted) return;

            // Only combo box columns get the Other handler. The editing control is reused between
            // edits, so the handler is removed before it is added, which keeps exactly one
            // subscription however often the cell is edited.
            if (Columns[CurrentCell.ColumnIndex] is DataGridViewComboBoxColumn)
            {
                if (e.Control is ComboBox)
                {
                    ComboBox cb = e.Control as ComboBox;
                    cb.SelectedIndexChanged -= new EventHandler(otherSelected);
                    cb.SelectedIndexChanged += new EventHandler(otherSelected);
                }
            }

            base.OnEditingControlShowing(e);
        }

        protected override void OnCellEnter(DataGridViewCellEventArgs e)
        {
            if (disposalStarted) return;

            // currentRow remembers the last entered row, so linked fields are pushed only when the
            // user moves to a different row, not on every cell of the same row.
            if (e.RowIndex != currentRow)
            {
                displayFieldsWithRowInfo(e.RowIndex);
                currentRow = e.RowIndex;
            }
            // EDIT and Pull Forward are enabled only for rows bound to a data item; a row with no
            // DataBoundItem, such as the placeholder for a new row, disables them.
            if (currentRow > -1 && Rows.Count > currentRow)
            {
                if (editButt != null) editButt.Enabled = Rows[currentRow].DataBoundItem != null;
                if (pullForwardButt != null) pullForwardButt.Enabled = Rows[currentRow].DataBoundItem != null;
            }

            base.OnCellEnter(e);
        }

        /// <summary>
        /// Sends each linked column's value in the given row to its outside field with the
        /// read-only flag true, so the linked fields mirror the row without being editable. Nothing
        /// happens without a setter delegate, and columns whose Tag is not a
        /// serialDataGridViewColumn, or whose linkToField is 0, are skipped.
        /// </summary>
        private void displayFieldsWithRowInfo(int row)
        {
            if (setGridLinkFielddel != null)
            {
                for (int i = 0; i < Columns.Count; i++)
                {
                    if (Columns[i].Tag != null && Columns[i].Tag is serialDataGridViewColumn)
                    {
                        int fid = ((serialDataGridViewColumn)Columns[i].Tag).linkToField;
                        if (fid != 0)
                            setGridLinkFielddel(fid, (Rows[row].Cells[i].Value == null ? "" : Rows[row].Cells[i].Value.ToString()), true);
                        if (editButt != null) editButt.Enabled = Rows[row].DataBoundItem != null;
                        if (pullForwardButt != null) pullForwardButt.Enabled = Rows[row].DataBoundItem != null;
                    }
                }
            }
        }

        /// <summary>
        /// Created by gridFieldControls and null until then, which is why OnCellEnter and
        /// displayFieldsWithRowInfo check them before use.
        /// </summary>
        private Button editButt;
        private Button pullForwardButt;
        /// <summary>
        /// Returns the EDIT and Pull Forward buttons for the caller to place, or null when no
        /// column links to an outside field. The loop stops at the first column with a non-zero
        /// linkToField. Every column's Tag it reaches is cast to serialDataGridViewColumn, so those
        /// columns are expected to carry one.
        /// </summary>
        public Control[] gridFieldControls()
        {
            bool buildButts = false;
            for (int i = 0; i < Columns.Count; i++)
            {
                buildButts = (((serialDataGridViewColumn)Columns[i].Tag).linkToField != 0); 
                if (buildButts)
                    break;
            }
            if (!buildButts)
                return null;

            editButt = new Button();
            editButt.Text = "EDIT";
            editButt.Click += new EventHandler(edit_Click);
            editButt.Size = new Size(100, 20);
            // Both buttons sit directly under the grid, EDIT at the grid's left edge and 100 wide,
            // Pull Forward 100 pixels to the right and 200 wide, so they touch. With the grid at
            // (10, 40) and 150 high, both are at y 190, at x 10 and 110.
            editButt.Location = new Point(this.Location.X, this.Height + this.Location.Y);
            editButt.BackColor = Color.DarkBlue;
            editButt.ForeColor = Color.White;

            pullForwardButt = new Button();
            pullForwardButt.Text = "Pull Forward";
            pullForwardButt.Click += new EventHandler(create_Click);
            pullForwardButt.Size = new Size(200, 20);
            pullForwardButt.Location = new Point(this.Location.X + 100, this.Height + this.Location.Y);
            pullForwardButt.BackColor = Color.DarkBlue;
            pullForwardButt.ForeColor = Color.White;

            // Each button's Tag points at the other, so edit_Click can disable and re-enable its
            // partner and create_Click can reach the EDIT button through the sender's Tag.
            editButt.Tag = pullForwardButt;
            pullForwardButt.Tag = editButt;
            return new Control[] { editButt, pullForwardButt };
        }

        private void create_Click(object sender, EventArgs e)
        {
            // Pull Forward copies the current bound row's values into a new table row, then finds
            // the grid row showing it and starts linked editing there.
            if (currentRow > -1 && Rows[currentRow].DataBoundItem != null)
            {
                //add a new row after the current row with the same data, then enter edit mode after refresh.
                DataRow newRow = myTable.Rows.Add(((DataRowView)Rows[currentRow].DataBoundItem).Row.ItemArray);
                Refresh();
                // The loop matches grid rows by their underlying DataRow, because the new row's
                // grid position depends on the binding and any sort on it.
                for (int i = 0; i < Rows.Count; i++)
                {
                    if (((DataRowView)Rows[i].DataBoundItem).Row == newRow)
                    {
                        Rows[i].Cells[0].Selected = true;
                        // Pull Forward's Tag is the EDIT button, so edit_Click receives that
                        // button as sender and takes its EDIT branch, with the copy's first cell
                        // selected.
                        edit_Click(((Button)sender).Tag, null);
                        break;
                    }
                }
            }
        }

        //used for linked fields, turn on edit mode.
        private void edit_Click(object sender, EventArgs e)
        {
            // Toggles on the sender's text. EDIT locks the grid, hands the current row's linked
            // values out for editing and relabels the button UPDATE; UPDATE unlocks it, reads each
            // linked value back into the current row and relabels it EDIT. Nothing happens without
            // a setter delegate, and the getter delegate must be set by the time UPDATE is
            // pressed.
            if (setGridLinkFielddel == null)
                return;

            if (((Button)sender).Text.Equals("EDIT"))
            {
                // While editing, the grid and the partner button are disabled, so the current row
                // cannot change under the linked fields.
                Enabled = false;
                ((Button)((Button)sender).Tag).Enabled = false;
                //set data flow direction now.
                bg = BackgroundColor;
                // bg and fg keep the colors until UPDATE restores them, so UPDATE has to follow an
                // EDIT on the same grid; the pink fore and background mark edit mode.
                fg = ForeColor;
                ForeColor = Color.LightPink;
                BackgroundColor = Color.LightPink;
                for (int i = 0; i < Columns.Count; i++)
                {
                    if (Columns[i].Tag != null && Columns[i].Tag is serialDataGridViewColumn)
                    {
                        int fid = ((serialDataGridViewColumn)Columns[i].Tag).linkToField;
                        // False as the read-only flag lets the outside field be edited. The bounds
                        // checks skip a column when no row is current or the row has fewer cells.
                        if (fid != 0 && currentRow > -1 && Rows.Count > currentRow && Rows[currentRow].Cells.Count > i)
                            setGridLinkFielddel(fid, (Rows[currentRow].Cells[i].Value == null ? "" : Rows[currentRow].Cells[i].Value.ToString()), false);
                    }
                }
                ((Button)sender).Text = "UPDATE";
            }
            else
            {
                // UPDATE path: the colors come back from bg and fg saved by the EDIT branch.
                Enabled = true;

                //Set data flow direction
                BackgroundColor = bg;
                ForeColor = fg;
                ((Button)sender).Text = "EDIT";
                for (int i = 0; i < Columns.Count; i++)
                {
                    if (Columns[i].Tag != null && Columns[i].Tag is serialDataGridViewColumn)
                    {
                        serialDataGridViewColumn sdgvc = (serialDataGridViewColumn)Columns[i].Tag;
                        int fid = sdgvc.linkToField;
                        if (fid != 0)
                        {

                            // Each linked value is read back through the getter; how it is written
                            // depends on the column type.
                            string returnval = getGridLinkFielddel(fid, true);
                            //convert checkboxes back.
                            if (sdgvc.type == serialDataGridViewColumn.colType.CHECKBOX)
                            {
                                // Checkbox cells store the strings True or False: a returned 1 or
                                // YES gives True, and any other value, an empty one included,
                                // gives False.
                                if (currentRow > -1 && Rows.Count > currentRow && Rows[currentRow].Cells.Count > i)
                                    Rows[currentRow].Cells[i].Value = returnval.Equals("1") || returnval.Equals("YES") ? "True" : "False";
                            }
                            else if (sdgvc.type == serialDataGridViewColumn.colType.DATE || sdgvc.type == serialDataGridViewColumn.colType.DATE_NULLABLE)
                            {
                                // An empty date is written as it is, clearing the cell; a
                                // non-empty one is written only if NORMETOAdmin.readDate accepts
                                // it, otherwise a Bad Date message appears and the cell keeps its
                                // old value.
                                if (returnval.Equals(""))
                                {
                                    if (currentRow > -1 && Rows.Count > currentRow && Rows[currentRow].Cells.Count > i)
                                        Rows[currentRow].Cells[i].Value = returnval;
                                }
                                else
                                {//is this a parsable date?
                                    if (NORMETOAdmin.readDate(returnval) == null)
                                        CustomMessageBox.ShowBox("Bad Date", "Bad Date: " + returnval);
                                    else
                                    {
                                        if (currentRow > -1 && Rows.Count > currentRow && Rows[currentRow].Cells.Count > i)
                                            Rows[currentRow].Cells[i].Value = returnval;
                                    }
                                }
                            }
                            else if (sdgvc.type==serialDataGridViewColumn.colType.TIME)
                            {
                                // The same rule for times, checked with NORMETOAdmin.readTime and
                                // reported as Bad Time.
                                if (returnval.Equals(""))
                                {
                                    if (currentRow > -1 && Rows.Count > currentRow && Rows[currentRow].Cells.Count > i)
                                        Rows[currentRow].Cells[i].Value = returnval;
                                }
                                else
                                {//is this a parsable time?
                                    if (NORMETOAdmin.readTime(returnval) == null)
                                        CustomMessageBox.ShowBox("Bad Time", "Bad Time: " + returnval);
                                    else
                                    {
                                        if (currentRow > -1 && Rows.Count > currentRow && Rows[currentRow].Cells.Count > i)
                                            Rows[currentRow].Cells[i].Value = returnval;
                                    }
                                }
                            }
                            else
                            {
                                // All other types take the returned text unchanged.
                                if (currentRow > -1 && Rows.Count > currentRow && Rows[currentRow].Cells.Count > i)
                                    Rows[currentRow].Cells[i].Value = returnval;
                            }
                        }
                        ((Button)((Button)sender).Tag).Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Ends the pending edit on the currency manager for myTable, pushing a value still held in
        /// the editing control into its DataRow.
        /// </summary>
        public void CommitChanges()
        {
            BindingContext[myTable, DataMember].EndCurrentEdit();
        }

        /// <summary>
        /// Handles a combo box selection whose text is other in any letter case: it asks for a
        /// free-text value, adds it to the combo items, selects it and stores it in the current
        /// cell. CodedComboEditingControl instances are left alone, and a prompt that does not end
        /// with OK leaves the Other item selected.
        /// </summary>
        private void otherSelected(Object sender, EventArgs e)
        {
            if (sender is ComboBox && !(sender is CodedComboEditingControl))
            {
                if (((ComboBox)sender).SelectedItem != null)
                {
                    if (((ComboBox)sender).SelectedItem.ToString().ToLower().Equals("other"))
                    {
                        string prompt = "Please Enter Other Value";
                        admin_pu apu = admin_pu.find_admin_pu(null, prompt, "Enter Other Value:", false, null, false, true, "", true);
                        if (apu.DialogResult == DialogResult.OK)
                        {
                            string newComboVal = apu.textBox1.Text;
                            ((ComboBox)sender).Items.Add(newComboVal);
                            ((ComboBox)sender).SelectedItem = newComboVal;
                            ((ComboBox)sender).Text = newComboVal;
                            // Writing the cell and then ending the current edit commits the typed
                            // value to the table at once, instead of when the cell loses focus.
                            CurrentCell.Value = newComboVal;
                            BindingContext[myTable, DataMember].EndCurrentEdit();
                            apu.Close();
                        }
                    }
                }
            }
        }

        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            if (disposalStarted) return;

            // A combo cell whose stored value is missing from its item list raises this exact
            // message. The value is read from the table row and column with the same indexes as
            // the grid cell and added to the cell's items; any failure there is ignored and no
            // dialog is shown. Other errors go to the base handler.
            if ("DataGridViewComboBoxCell value is not valid.".Equals(e.Exception.Message.ToString()))
            {
                try
                {
                    DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)this.Rows[e.RowIndex].Cells[e.ColumnIndex];

                    object value = myTable.Rows[e.RowIndex][e.ColumnIndex];
                    cell.Items.Add(value);
                }
                catch (Exception ecap)
                {
                }
            }
            else
                base.OnDataError(displayErrorDialogIfNoHandler, e);
        }

        public DataRow getNewRow()
        {
            // Returns a detached row with the table's columns; it joins the table only through
            // addRow or insertRow.
            return myTable.NewRow();
        }

        public void addRow(DataRow dr)
        {
            myTable.Rows.Add(dr);
        }

        public DataRow getRow(int num)
        {
            // Out-of-range indexes, negatives included, give null instead of throwing: for a table
            // of 3 rows, 0 to 2 are valid and 3 returns null.
            if (num < 0 || !(num < myTable.Rows.Count))
                return null;
            return myTable.Rows[num];
        }

        public new void Clear()
        {
            // Hides DataGridView.Clear: the table rows go but its columns stay. lastTextValue is
            // reset so the next Text assignment reloads even if it equals the previous value, and
            // OnTextChanged is raised with null arguments.
            myTable.Rows.Clear();
            lastTextValue = null;
            this.OnTextChanged(null);
        }

        protected void clearAll(Object sender, EventArgs e)
        {
            // Asks for confirmation first; only a result of 1 from the two-button box leads to
            // Clear.
            int res = CustomMessageBox.ShowBox("Are you sure?", "This will remove all of this Grid's data.  Once removed this data can not be recovered.\r\nAre you sure you want to remove all data?", new string[] {"Yes", "Cancel"},2, 100, true);
            if (res == 1)
                Clear();
        }

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            if (disposalStarted) return;

            // Clears the current cell and the selection before sorting, so no cell is being edited
            // or highlighted while the rows move. Each step has its own try so a failure in one
            // doesn't stop the next; exceptions are swallowed.
            try
            {
                CurrentCell = null;
            }catch(Exception ecap){
            }
            try
            {
                ClearSelection();
            }
            catch (Exception ecap)
            {
            }
            try
            {
                sortColumn(e.ColumnIndex);
            }
            catch (Exception myException)
            {
            }
            try
            {
                base.OnColumnHeaderMouseClick(e);
            }
            catch (Exception myException)
            {
            }
        }

        /// <summary>
        /// Name of the hidden helper column sortColumn adds to the table; it holds yyyyMMdd text,
        /// and getTableXML removes it from the copy it serializes.
        /// </summary>
        protected static string sortDate = "zzSortDate";
        public void sortColumn(int colIndex)
        {
            // Index overload; an index outside the column range throws from the Columns indexer.
            sortColumn(Columns[colIndex]);
        }

        public void sortColumn(DataGridViewColumn sortColumn)
        {
            // Only columns in Programmatic sort mode are handled; others return without any
            // change. Each call flips the stored direction, so starting from Ascending the first
            // click sorts descending and the second ascending. The clicked column's values are
            // read as dates and sorted through a helper text column.
            if (sortColumn.SortMode == DataGridViewColumnSortMode.Programmatic)
            {
                propName = sortColumn.DataPropertyName;
                Enabled = false;
                // ListSortDirection.Ascending is 0 and Descending is 1, so the cast switches
                // between them; the header glyph follows the new direction.
                currentOrder = (ListSortDirection)(currentOrder == 0 ? 1 : 0);
                sortColumn.HeaderCell.SortGlyphDirection = (currentOrder == 0 ? SortOrder.Ascending : SortOrder.Descending);
                // First sort: the helper column is created, and AcceptChanges commits the schema
                // change and, after the loop, the written keys, leaving the rows in the Unchanged
                // state.
                if (!myTable.Columns.Contains(sortDate))
                {
                    DataColumn d = new DataColumn(sortDate);
                    d.AllowDBNull = true;
                    myTable.Columns.Add(d);
                    myTable.AcceptChanges();
                    for (int i = 0; i < myTable.Rows.Count; i++)
                    {
                        DateTime? date = getDate(myTable.Rows[i][sortColumn.DataPropertyName]);
                        if (date != null)//there is a date there, now we generate the sortable text for the field.
                        {
                            try
                            {
                                // yyyyMMdd text orders like the dates when compared as strings: a
                                // day in January of a year comes before one in December, which
                                // comes before any day of the following year.
                                string text = date.Value.ToString("yyyyMMdd");
                                myTable.Rows[i][d] = text;
                            }
                            catch (Exception ecap)
                            {
                            }
                        }
                    }
                    myTable.AcceptChanges();
                    // If the grid generated a column for the helper, it is hidden so the key never
                    // shows.
                    if (Columns.Contains(sortDate))
                        Columns[sortDate].Visible = false;
                }
                else
                {
                    // Later sorts reuse the helper column and overwrite the key of each row whose
                    // value parses as a date.
                    for (int i = 0; i < myTable.Rows.Count; i++)
                    {
                        DateTime? date = getDate(myTable.Rows[i][sortColumn.DataPropertyName]);
                        if (date != null)//there is a date there, now we generate the sortable text for the field.
                        {
                            try
                            {
                                string text = date.Value.ToString("yyyyMMdd");
                                myTable.Rows[i][sortDate] = text;
                            }
                            catch (Exception ecap)
                            {
                            }
                        }
                    }
                    myTable.AcceptChanges();
                }
                // The BindingSource sorts on the key text, so the grid shows the rows reordered
                // while the table keeps its own row order.
                if (currentOrder == ListSortDirection.Ascending)
                {
                    bs.Sort = sortDate + " ASC";
                }
                else
                {
                    bs.Sort = sortDate + " DESC";
                }
                Enabled = true;
            }
        }

        /// <summary>
        /// Turns a cell value into a date with NORMETOAdmin.readDate; null, empty text or any
        /// exception gives null.
        /// </summary>
        private DateTime? getDate(object x)
        {
            try
            {
                if (x == null || string.IsNullOrEmpty(x.ToString()))
                    return null;
                DateTime? d = NORMETOAdmin.readDate(x.ToString());
                return d;
            }
            catch (Exception ecap)
            {
            }
            return null;
        }

        /// <summary>
        /// Date comparer for cell values: anything that isn't a date sorts after any date, and two
        /// non-dates are equal. Comparing a date with an empty cell returns -1, so the date comes
        /// first; two dates compare chronologically.
        /// </summary>
        public int Compare(object x, object y)
        {
            DateTime? dateX = getDate(x);
            DateTime? dateY = getDate(y);
            int returnval = 0;
            if (dateX == null)
            {
                if (dateY == null)
                    returnval = 0;
                else
                    returnval = 1;
            }
            else
            {
                if (dateY == null)
                    returnval = -1;
                else
                    returnval = DateTime.Compare((DateTime)dateX, (DateTime)dateY);
            }
            return returnval;
        }

        /// <summary>
        /// Handler for the schema builder show/hide items, whose Name is the grid column name.
        /// Turning on a column narrower than 10 pixels widens it to 50.
        /// </summary>
        private void showColumns(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
            tsmi.Checked = !tsmi.Checked;
            Columns[tsmi.Name].Visible = tsmi.Checked;
            if (tsmi.Checked)
                if (Columns[tsmi.Name].Width < 10)
                    Columns[tsmi.Name].Width = 50;
        }

        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            if (disposalStarted) return;

            // Forwards to the overload with actions enabled; called with false, the overload skips
            // the right-click menu and only runs the base handler.
            OnCellMouseDown(e, true);
        }
        protected void OnCellMouseDown(DataGridViewCellMouseEventArgs e, bool performActions)
        {
            try
            {
                // A right click on a data row selects the row, keeps the clicked cell in cmcell
                // for the menu handlers and shows a ContextMenu built fresh each time. Header
                // clicks, whose row index is -1, build no menu. Any exception, including one from
                // the base handler, is swallowed.
                if (MouseButtons.Right.Equals(e.Button) & performActions)
                {
                    int rowidx = e.RowIndex;
                    if (rowidx != -1)
                    {
                        Rows[rowidx].Selected = true;
                        cmcell = Rows[rowidx].Cells[e.ColumnIndex];
                        ContextMenu m = new ContextMenu();
                        MenuItem remove = new MenuItem("Remove Row",new EventHandler(removeRow));
                        m.MenuItems.Add(remove);
                        // Display Details appears only when should_displayDetails is set; the
                        // coloring, clear and copy items are left out when dontdisplaycolor is
                        // set.
                        if (should_displayDetails)
                        {
                            MenuItem details = new MenuItem("Display Details", new EventHandler(displayDetails));
                            m.MenuItems.Add(details);
                        }
                        if (!dontdisplaycolor)
                        {
                            MenuItem custom = new MenuItem("Custom Color Cell", new EventHandler(colorCell));
                            MenuItem customr = new MenuItem("Custom Color Row", new EventHandler(colorRow));
                            MenuItem important = new MenuItem("Color Cell - Important", new EventHandler(colorImportant));
                            MenuItem medium = new MenuItem("Color Cell - Medium", new EventHandler(colorMedium));
                            MenuItem pass = new MenuItem("Color Cell - Pass", new EventHandler(colorPass));
                            MenuItem clear = new MenuItem("Clear All Info", new EventHandler(clearAll));
                            MenuItem copy = new MenuItem("Copy Table to Clipboard", new EventHandler(copyClipBoard));

                            m.MenuItems.Add(custom);
                            m.MenuItems.Add(customr);
                            m.MenuItems.Add(important);
                            m.MenuItems.Add(medium);
                            m.MenuItems.Add(pass);
                            m.MenuItems.Add(clear);
                            m.MenuItems.Add(copy);
                        }

                        // Import Values is offered only on CLGridField instances that sit inside
                        // an IRecPage control.
                        if (this is CLGridField)
                        {
                            Control importCBVcon = NORMETOControl.getFirstParentControlOfType(this, typeof(NORMETO_Interface.IRecPage));
                            if (importCBVcon != null)
                            {
                                MenuItem importCBV = new MenuItem("Import Values", new EventHandler(importValues));
                                m.MenuItems.Add(importCBV);
                            }
                        }

                        //don't let parent container GridFields add minimize maximize in CM.
                        if (NORMETOControl.getFirstParentControlOfType(this, typeof(ElteVel.IGridFieldContainerControl)) == null)
                        {//only add minimize maximize to the parent container if the record page is the first parent.
                            // The size items appear only when the grid has no
                            // IGridFieldContainerControl ancestor and does have an IRecPage
                            // ancestor.
                            if (NORMETOControl.getFirstParentControlOfType(this, typeof(NORMETO_Interface.IRecPage)) != null)
                            {
                                MenuItem sizesep = new MenuItem("----------- Grid Size -----------");
                                m.MenuItems.Add(sizesep);

                                // The first size item reads Original when the grid is wider or
                                // taller than its recorded original size, otherwise Increase;
                                // before any resize no original size is recorded, so it reads
                                // Increase.
                                MenuItem minimizeMaximize = new MenuItem(originalSize.HasValue && (Size.Width > originalSize.Value.Width || Size.Height > originalSize.Value.Height) ? "Original" : "Increase", new EventHandler(minimizeMaximize_mi_Click));
                                m.MenuItems.Add(minimizeMaximize);

                                MenuItem minimizeMaximize_v1 = new MenuItem("Vertical (-)", new EventHandler(verticalSubtract_mi_Click));
                                m.MenuItems.Add(minimizeMaximize_v1);

                                MenuItem minimizeMaximize_v2 = new MenuItem("Vertical (+)", new EventHandler(verticalAdd_mi_Click));
                                m.MenuItems.Add(minimizeMaximize_v2);

                                MenuItem minimizeMaximize_h1 = new MenuItem("Horizontal (-)", new EventHandler(horizontalSubtract_mi_Click));
                                m.MenuItems.Add(minimizeMaximize_h1);

                                MenuItem minimizeMaximize_h2 = new MenuItem("Horizontal (+)", new EventHandler(horizontalAdd_mi_Click));
                                m.MenuItems.Add(minimizeMaximize_h2);

                                MenuItem sizesep2 = new MenuItem("---------------------------------");
                                m.MenuItems.Add(sizesep2);
                            }
                        }

                        // e.Location is relative to the clicked cell, so adding the cell's display
                        // rectangle origin gives grid coordinates; the point is kept so
                        // showSizeMenu can reopen the menu at the same place.
                        Rectangle cell = GetCellDisplayRectangle(cmcell.ColumnIndex, cmcell.RowIndex, false);
                        last_cm_location = new Point(cell.Location.X + e.Location.X, cell.Location.Y + e.Location.Y);
                        m.Show(this, last_cm_location.Value);
                    }
                }
                base.OnCellMouseDown(e);
            }
            catch (Exception myException)
            {
            }
        }

        private void importValues(Object sender, EventArgs e)
        {
            // Asks the nearest IRecPage ancestor to import values into this grid; without one the
            // click does nothing.
            Control recpageCon = NORMETOControl.getFirstParentControlOfType(this, typeof(NORMETO_Interface.IRecPage));
            if (recpageCon == null)
                return;
            ((NORMETO_Interface.IRecPage)recpageCon).CLGridField_ImportValues(this);
        }

        //These are used for minimize maize operations in handing off the gridfield to other forms making the size moot.
        private Point? last_cm_location = null;
        private void showSizeMenu()
        {
            // Reopens only the size items at the last right-click point after a size step, so
            // several steps can be taken without another right click; does nothing before any menu
            // has been shown.
            if (!last_cm_location.HasValue)
                return;

            ContextMenu m = new ContextMenu();
            MenuItem sizesep = new MenuItem("----------- Grid Size -----------");
            m.MenuItems.Add(sizesep);

            MenuItem minimizeMaximize = new MenuItem(originalSize.HasValue && (Size.Width > originalSize.Value.Width || Size.Height > originalSize.Value.Height) ? "Original" : "Increase", new EventHandler(minimizeMaximize_mi_Click));
            m.MenuItems.Add(minimizeMaximize);

            MenuItem minimizeMaximize_v1 = new MenuItem("Vertical (-)", new EventHandler(verticalSubtract_mi_Click));
            m.MenuItems.Add(minimizeMaximize_v1);

            MenuItem minimizeMaximize_v2 = new MenuItem("Vertical (+)", new EventHandler(verticalAdd_mi_Click));
            m.MenuItems.Add(minimizeMaximize_v2);

            MenuItem minimizeMaximize_h1 = new MenuItem("Horizontal (-)", new EventHandler(horizontalSubtract_mi_Click));
            m.MenuItems.Add(minimizeMaximize_h1);

            MenuItem minimizeMaximize_h2 = new MenuItem("Horizontal (+)", new EventHandler(horizontalAdd_mi_Click));
            m.MenuItems.Add(minimizeMaximize_h2);

            MenuItem sizesep2 = new MenuItem("---------------------------------");
            m.MenuItems.Add(sizesep2);

            m.Show(this, last_cm_location.Value);
        }
        /// <summary>
        /// Size before the first resize from the menu; once set it is never changed, so every
        /// shrink is clamped to it and Original returns to it.
        /// </summary>
        private Size? originalSize = null;
        private void attemptSetOriginalSize()
        {
            if (originalSize.HasValue)
                return;
            originalSize = Size;
        }

        /// <summary>
        /// Step in pixels for the four vertical and horizontal items; the Increase item uses fixed
        /// amounts of 300 and 500 instead.
        /// </summary>
        private int size_increment = 300;
        protected void minimizeMaximize_mi_Click(object sender, EventArgs e)
        {
            attemptSetOriginalSize();
            if (!originalSize.HasValue)
                return;

            // Any growth in either direction restores the original size, otherwise the grid grows
            // 300 wide and 500 high. From an original 400 by 200 it becomes 700 by 700, and the
            // next click brings back 400 by 200. BringToFront raises the grid above its sibling
            // controls.
            if (Size.Width > originalSize.Value.Width || Size.Height > originalSize.Value.Height)
                Size = originalSize.Value;
            else
                Size = new Size(Size.Width + 300, Size.Height+500);

            BringToFront();
        }

        private void verticalSubtract_mi_Click(object sender, EventArgs e)
        {
            attemptSetOriginalSize();
            if (!originalSize.HasValue)
                return;
            // Shrinking stops at the original height: with an original of 200 and a current 400,
            // 400 minus 300 is 100, below 200, so the height becomes 200; from 600 it becomes 300.
            if (Size.Height - size_increment < originalSize.Value.Height)
                Size = new Size(Size.Width, originalSize.Value.Height);
            else
                Size = new Size(Size.Width, Size.Height - size_increment);
            BringToFront();
            showSizeMenu();
        }
        private void verticalAdd_mi_Click(object sender, EventArgs e)
        {
            attemptSetOriginalSize();
            if (!originalSize.HasValue)
                return;
            // Growing has no upper limit.
            Size = new Size(Size.Width, Size.Height + size_increment);
            BringToFront();
            showSizeMenu();
        }

        private void horizontalSubtract_mi_Click(object sender, EventArgs e)
        {
            attemptSetOriginalSize();
            if (!originalSize.HasValue)
                return;
            // Same clamp as the vertical step: the width never drops below the original width.
            if (Size.Width - size_increment < originalSize.Value.Width)
                Size = new Size(originalSize.Value.Width, Size.Height);
            else
                Size = new Size(Size.Width - size_increment, Size.Height);
            BringToFront();
            showSizeMenu();
        }
        private void horizontalAdd_mi_Click(object sender, EventArgs e)
        {
            attemptSetOriginalSize();
            if (!originalSize.HasValue)
                return;
            Size = new Size(Size.Width + size_increment, Size.Height);
            BringToFront();
            showSizeMenu();
        }

        /// <summary>
        /// Runs from the Display Details menu item; empty here, for subclasses to fill in.
        /// </summary>
        protected virtual void displayDetails(Object sender, EventArgs e)
        {

        }

        protected void colorImportant(Object sender, EventArgs e)
        {
            // The three preset items give the right-clicked cell white text on a red, navy or dark
            // green background, then clear the selection so the selection highlight does not hide
            // the new color.
            cmcell.Style.BackColor = Color.Red;
            cmcell.Style.ForeColor = Color.White;
            ClearSelection();
        }
        protected void colorMedium(Object sender, EventArgs e)
        {
            cmcell.Style.BackColor = Color.Navy;
            cmcell.Style.ForeColor = Color.White;
            ClearSelection();
        }
        protected void colorPass(Object sender, EventArgs e)
        {
            cmcell.Style.BackColor = Color.DarkGreen;
            cmcell.Style.ForeColor = Color.White;
            ClearSelection();
        }

        protected void copyClipBoard(Object sender, EventArgs e)
        {
            // Puts the whole grid on the clipboard in several formats, then restores the current
            // cell. The copy mode makes the text formats from GetClipboardContent include the
            // column headers.
            ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            DataGridViewCell originalCurrentCell = CurrentCell;
            Clipboard.SetDataObject(getClipBoard());
            ClearSelection();
            if (originalCurrentCell != null)
                CurrentCell = originalCurrentCell;
        }

        private DataObject getClipBoard()
        {
            // SelectAll has to come before GetClipboardContent, which copies only selected cells.
            // HTML and RTF are then added from the list view of visible, non-button columns, both
            // transposed so each grid column becomes a row; an empty grid gets no HTML block and
            // an empty RTF string.
            SelectAll();

            StringBuilder sb = new StringBuilder();
            DataObject d = GetClipboardContent();
            string s = DataGridtoHTML(this, true, null);
            if (!string.IsNullOrEmpty(s))
            {
                // Header of the HTML clipboard format. Offsets are written as eight zero-padded
                // digits by adding 100000000 and dropping the leading 1: with an HTML table of 500
                // characters, EndHTML is 100000669, written as 00000669.
                sb.AppendLine("Version:1.0");
                sb.AppendLine("StartHTML:00000097");
                sb.AppendLine("EndHTML:" + (100000000 + s.Length + 169).ToString().Substring(1));
                sb.AppendLine("StartFragment:00000133");
                sb.AppendLine("EndFragment:" + (100000000 + s.Length + 133).ToString().Substring(1));
                sb.AppendLine("<HTML>");
                sb.AppendLine("<BODY>");
                sb.AppendLine("<!--StartFragment-->");
                sb.Append(s);
                sb.AppendLine("<!--EndFragment-->");
                sb.AppendLine("</BODY>");
                sb.AppendLine("</HTML>");
                d.SetData("HTML Format", sb.ToString());
            }
            ClearSelection();
            d.SetData("Rich Text Format", getRTF(this, true, true));
            return d;
        }

        private static string getRTF(GridField dg, bool transpose, bool includeHeader)
        {
            // Builds an RTF table from the grid's list view. includeHeader true starts a complete
            // document with the rtf1 group; false starts with paragraph breaks so the output can
            // be appended to an RTF that already has its opening. Either way a closing brace and a
            // line break end the text, the three characters copyToClipBoard cuts off before
            // appending.
            StringBuilder sb = new StringBuilder();
            ListView lv = dg.getListView();
            if (lv.Items.Count == 0)
                return "";//there's no data to convert to rtf

            if (includeHeader)
                sb.AppendLine(@"{\rtf1\ansi\deff0");
            else
                sb.AppendLine(@"\pard\sa200\sl276\slmult1\par\r\n\par\r\n");
            if (transpose)
            {
                // Transposed: each grid column becomes an RTF row, its first cell the column
                // header and the rest that column's value in each item. Cell right edges step by
                // 1000 twips: with 2 items the header ends at 1000 and the values at 2000 and
                // 3000.
                for (int c = 0; c < lv.Columns.Count; c++)
                {
                    sb.AppendLine(@"\trowd\trgaph144");
                    for (int r = -1; r < lv.Items.Count; r++)
                    {
                        sb.AppendLine(@"\clbrdrt\brdrs\clbrdrl\brdrs\clbrdrb\brdrs\clbrdrr\brdrs");
                        sb.AppendLine(@"\cellx" + (1000 * (r + 2)));
                    }
                    for (int r = -1; r < lv.Items.Count; r++)
                    {
                        string entry = string.Empty;
                        if (r == -1)//header
                            entry = lv.Columns[c].Text;
                        else if (!(c < lv.Items[r].SubItems.Count))
                            entry = "";
                        else
                            entry = lv.Items[r].SubItems[c].Text;
                        sb.AppendLine(entry + @"\intbl\cell");
                    }
                    sb.AppendLine(@"\row");
                }
            }
            else
            {
                // Not transposed: one header row, then one row per item, with cell edges at 1000,
                // 2000 and so on for each column.
                sb.AppendLine(@"\trowd\trgaph144");
                for (int c = 0; c < lv.Columns.Count; c++)
                {
                    sb.AppendLine(@"\clbrdrt\brdrs\clbrdrl\brdrs\clbrdrb\brdrs\clbrdrr\brdrs");
                    sb.AppendLine(@"\cellx" + (1000 * (c + 1)).ToString());
                }

                for (int c = 0; c < lv.Columns.Count; c++)
                    sb.AppendLine(lv.Columns[c].Text + @"\intbl\cell");
                sb.AppendLine(@"\row");

                for (int r = 0; r < lv.Items.Count; r++)
                {
                    sb.AppendLine(@"\trowd\trgaph144");
                    for (int c = 0; c < lv.Items[r].SubItems.Count; c++)
                    {
                        sb.AppendLine(@"\clbrdrt\brdrs\clbrdrl\brdrs\clbrdrb\brdrs\clbrdrr\brdrs");
                        sb.AppendLine(@"\cellx" + (1000 * (c + 1)).ToString());
                    }
                    for (int c = 0; c < lv.Items[r].SubItems.Count; c++)
                    {
                        sb.AppendLine(lv.Items[r].SubItems[c].Text + @"\intbl\cell");
                    }
                    sb.AppendLine(@"\row");
                }
            }
            sb.AppendLine("}");
            return sb.ToString();
        }

        private static string DataGridtoHTML(GridField dg, bool transpose, string text)
        {
            // HTML table from the list view; text holds the TABLE tag attributes, with a bordered,
            // padded default when it is null or empty. Returns an empty string when there are no
            // items, and cell text goes in as it stands.
            if (string.IsNullOrEmpty(text))
                text = "BORDER='1' CELLPADDING='5' CELLSPACING='0'";
            StringBuilder sb = new StringBuilder();
            ListView lv = dg.getListView();
            if (lv.Items.Count == 0)
                return ""; //there's no data to convert to HTML
            sb.AppendLine("<TABLE " + text + ">");
            if (transpose)
            {
                // Transposed: each grid column becomes one line of the table, with r of -1
                // standing for the header cell. The first column's line is wrapped in THEAD and
                // its cells use TH; later lines are TR with a grey first cell holding the column
                // name, and each line is closed after the last item.
                for (int c = 0; c < lv.Columns.Count; c++)
                {
                    for (int r = -1; r < lv.Items.Count; r++)
                    {
                        if (r == -1)
                        {
                            if (c == 0)
                                sb.AppendLine("<THEAD>");
                            else
                                sb.AppendLine("<TR>");
                        }
                        string entry = string.Empty;
                        if (r == -1)//header
                            entry = lv.Columns[c].Text;
                        else if (!(lv.Items[r].SubItems.Count > c))
                            entry = "";
                        else
                            entry = lv.Items[r].SubItems[c].Text;
                        if (c == 0)//transposed so first column is header
                            sb.AppendLine("<TH>" + entry + "</TH>");
                        else if (r == -1)//transposed so first row is bold
                            sb.AppendLine("<TD bgcolor=\"#F0F0F0\">" + entry + "</TD>");
                        else
                            sb.AppendLine("<TD>" + entry + "</TD>");
                        if (r == lv.Items.Count - 1)
                        {
                            if (c == 0)
                                sb.AppendLine("</THEAD>");
                            else
                                sb.AppendLine("</TR>");
                        }
                    }
                }
            }
            else
            {
                // Not transposed: a THEAD of column names, then one TR per item.
                sb.AppendLine("<THEAD>");
                for (int c = 0; c < lv.Columns.Count; c++)
                    sb.AppendLine("<TH>" + lv.Columns[c].Text + "</TH>");
                sb.AppendLine("</THEAD>");
                for (int r = 0; r < lv.Items.Count; r++)
                {
                    sb.AppendLine("<TR>");
                    for (int c = 0; c < lv.Items[r].SubItems.Count; c++)
                        sb.AppendLine("<TD>" + lv.Items[r].SubItems[c].Text + "</TD>");
                    sb.AppendLine("</TR>");
                }
            }

            sb.AppendLine("</TABLE>");
            return sb.ToString();
        }

        

        protected void colorCell(Object sender, EventArgs e)
        {
            // Opens the color dialog and, on OK, sets only the background of the right-clicked
            // cell.
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.AnyColor = true;
            DialogResult result = colorDialog.ShowDialog();

            // See if user pressed ok.
            if (DialogResult.OK.Equals(result))
            {
                cmcell.Style.BackColor = colorDialog.Color;
            }
            ClearSelection();
        }

        protected void colorRow(Object sender, EventArgs e)
        {
            // As colorCell, but colors every cell of the right-clicked row.
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.AnyColor = true;
            DialogResult result = colorDialog.ShowDialog();

            // See if user pressed ok.
            if (DialogResult.OK.Equals(result))
            {
                for (int i = 0; i < Columns.Count; i++)
                    Rows[cmcell.RowIndex].Cells[i].Style.BackColor = colorDialog.Color;
            }
            ClearSelection();
        }

        protected void removeRow(Object sender, EventArgs e)
        {
            // Only Yes of the Yes/No/Cancel box removes the row. The subclass hook runs first,
            // then the removal; lastTextValue is set from Text, the freshly serialized table, and
            // TextChanged is raised. The grid is refreshed whatever the answer.
            if (cmcell != null &&
                 DialogResult.Yes.Equals(MessageBox.Show("Are you sure you want to remove this row?", "Remove Row", MessageBoxButtons.YesNoCancel)))
            {
                removeRowExtended(cmcell.RowIndex);
                removeRow(cmcell.RowIndex);
                ClearSelection();
                lastTextValue = Text;
                this.OnTextChanged(e);
            }

            Refresh();
        }

        /// <summary>
        /// Empty hook run just before a row is removed from the context menu; subclasses can
        /// override it.
        /// </summary>
        protected virtual void removeRowExtended(int rowIndex)
        {

        }

        public virtual void removeRow(int row)
        {
            try
            {
                // Negative indexes and the new-row placeholder are ignored, and any exception is
                // swallowed. Listeners on removingRow run while the row still exists. A table row
                // at the same index already marked Deleted is taken out of the table, then
                // Rows.RemoveAt removes the grid row.
                if (row < 0 || Rows[row].IsNewRow)
                    return;

                if (removingRow != null)
                    removingRow(Rows[row], new DataGridViewRowsRemovedEventArgs(row, Rows.Count));

                if (myTable.Rows.Count > row && myTable.Rows[row].RowState == DataRowState.Deleted)
                    myTable.Rows.RemoveAt(row);
                Rows.RemoveAt(row);
            }
            catch (Exception)
            {
            }
        }

        public void insertRow(int index, DataRow dr)
        {
            // Inserts a row from getNewRow at a table position; DataRowCollection.InsertAt appends
            // it when the position is past the end.
            myTable.Rows.InsertAt(dr, index);
        }

        protected void setColumnVal(DataGridViewRow dr, string columnName, string val)
        {
            // Sets a cell by column name; an unknown name is ignored instead of throwing.
            if (!Columns.Contains(columnName))
                return;
            dr.Cells[columnName].Value = val;
        }

        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            if (disposalStarted) return;

            // Clicks with a negative column or row index, the header cells, are ignored. Button
            // column clicks go to buttonEH. A click on a RadioColumn cell sets every other row in
            // that column to FalseValue and the clicked row to TrueValue, commits, then moves
            // focus to the next control. Exceptions are swallowed.
            if (e.ColumnIndex < 0)
                return;

            if (e.RowIndex < 0)
                return;

            if (Columns[e.ColumnIndex] is DataGridViewButtonColumn)
                if (buttonEH != null)
                    buttonEH(this, e);

            try
            {
                base.OnCellClick(e);
                if (Columns[e.ColumnIndex] is RadioColumn)
                {
                    foreach (DataGridViewRow row in Rows)
                        if (row.Cells[e.ColumnIndex].Value != ((RadioColumn)Columns[e.ColumnIndex]).FalseValue)
                            row.Cells[e.ColumnIndex].Value = ((RadioColumn)Columns[e.ColumnIndex]).FalseValue;
                    Rows[e.RowIndex].Cells[e.ColumnIndex].Value = ((RadioColumn)Columns[e.ColumnIndex]).TrueValue;
                    CommitEdit(DataGridViewDataErrorContexts.Commit);
                    GetNextControl(this, true).Focus(); 
                    return;
                }
            }
            catch (Exception myException)
            {
            }
        }

        protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
        {
            if (disposalStarted) return;

            base.OnRowsAdded(e);
        }

        protected virtual void dgv_CurrentCellDirtyStateChanged(object sender, System.EventArgs e)
        {
            // Commits a dirty cell at once, so a changed value reaches the data source without the
            // cell losing focus.
            if (IsCurrentCellDirty)
                CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
        {
            if (disposalStarted) return;

            // After the base handler ends the edit, a linked column's new value goes to its
            // outside field with a null read-only flag. The column's Tag is cast directly, so with
            // a setter delegate set every edited column must carry a serialDataGridViewColumn.
            base.OnCellEndEdit(e);
            if (setGridLinkFielddel != null)
            {
                serialDataGridViewColumn sdgvc = (serialDataGridViewColumn)Columns[e.ColumnIndex].Tag;
                if (sdgvc.linkToField != 0)
                    setGridLinkFielddel(sdgvc.linkToField, (Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null ? Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString() : ""), null);
            }
        }

        /// <summary>
        /// Last XML loaded or recorded through Text; the setter skips a value equal to it, and
        /// Clear resets it to null.
        /// </summary>
        public string lastTextValue = null;
        /// <summary>
        /// Menu switches read by OnCellMouseDown for the Display Details item and the color, clear
        /// and copy items.
        /// </summary>
        public bool should_displayDetails = false;
        public bool dontdisplaycolor = false;

        /// <summary>
        /// Text holds the grid's serialized content: getting it returns the table XML, or an empty
        /// string when donotsave is set; setting it loads the XML into the table and rebinds.
        /// </summary>
        public override string Text
        {
            get
            {
                if (donotsave)
                    return "";
                return getTableXML();
            }
            set
            {
                // An identical value is skipped, so assigning the same XML again neither reloads
                // nor raises TextChanged.
                if (string.Equals(value, lastTextValue))
                    return;
                loadDataTable(value, myTable);
                // Only CLGridField grids whose table EvvoNixTable.NotNullOrEmpty accepts, with a
                // grid column named Date and a table column named date or Date, are sorted by date
                // on load.
                if (this is CLGridField && EvvoNixTable.NotNullOrEmpty(myTable)
                    && Columns.Contains("Date")//we'll assume if they have a date column called date that it is sortable, and placing here to save cpu cycles.
                    && (myTable.Columns.Contains("date") || myTable.Columns.Contains("Date")))
                {
                    //realize that if new is not checked and date is, then the "Date" field is not noted in column graphics.
                    try
                    {
                        // colname and dateColname both start as date, and both become Date when
                        // the table uses that spelling.
                        string colname, dateColname = colname = "date";
                        if (myTable.Columns.Contains("Date"))
                            colname = dateColname = "Date";

                        DataColumn dateTimeCol=null;
                        // A string column can't be sorted chronologically, so a DateTime copy
                        // named DateTimeTemp is filled from it; empty values and values that fail
                        // to parse stay null. Columns of other types are sorted as they are. The
                        // sort is descending and hands the table back through myTable.
                        if (myTable.Columns[colname].DataType.Equals(typeof(string)))
                        {
                            //we need to put in a field that can be compared and parsed by the dates and sorted.
                            dateColname="DateTimeTemp";
                            dateTimeCol = new DataColumn(dateColname, typeof(System.DateTime));
                            myTable.Columns.Add(dateTimeCol);
                            foreach (DataRow dr in myTable.Rows)
                            {
                                string val=normeto.opti.utilities.EvvoNixRow.getStringValueForColumn(dr, colname);
                                if (string.IsNullOrEmpty(val))
                                    continue;//nothing there
                                DateTime? date = DateTimeHelpers.Parse(val, dateTimeStrFormatArr, System.Globalization.DateTimeStyles.None);
                                if (date == null)
                                {
                                    continue;//we can't convert it.
                                }
                                dr[dateColname] = date.Value;
                            }
                        }
                        //sort by the date time column instead of the string column.
                        normeto.opti.utilities.EvvoNixTable.sort(myTable, dateColname, ref myTable_lastSortType, ref myTable_lastSortColumnName,
                                  out myTable, EvvoNixTable.SortType.Descending);
                    }
                    catch (Exception ecap)
                    {
                    }
                    // The temporary column is removed from both the table and the grid after
                    // sorting, so it is never serialized or shown; failures are ignored.
                    if (myTable.Columns.Contains("DateTimeTemp"))
                    {
                        try
                        {
                            myTable.Columns.Remove("DateTimeTemp");
                        }
                        catch (Exception ecap)
                        {
                        }
                    }
                    if (Columns.Contains("DateTimeTemp"))
                    {
                        try
                        {
                            Columns.Remove("DateTimeTemp");
                        }
                        catch (Exception ecap)
                        {
                        }
                    }
                }
                // Binding comes after the optional sort, so the grid shows the sorted table;
                // lastTextValue is stored and TextChanged raised only once loading is done.
                loadDataGridView(value, myTable, this);
                this.Refresh();
                lastTextValue = value;
                this.OnTextChanged(null);
            }
        }

        /// <summary>
        /// Binds the grid to the given table and keeps the Styles part of the XML in the grid's Tag
        /// for dgv_DataBindingComplete to apply; the handler is subscribed on each call.
        /// </summary>
        protected static void loadDataGridView(string xml, DataTable dt, GridField dgv)
        {
            ((BindingSource)dgv.DataSource).DataSource = dt;
            dgv.Tag = CNIcomponent.getStrFromXML(xml, "Styles");
            dgv.DataBindingComplete+=new DataGridViewBindingCompleteEventHandler(dgv_DataBindingComplete);
            // With more than one row, the last row becomes current. With more than two, each
            // column whose descriptor Data begins with * gives the table column a default of the
            // last row's value, so new rows start with it. Grid column i and table column i are
            // treated as the same column here.
            if (dgv.Rows.Count > 1)
            {
                dgv.CurrentCell = dgv.Rows[dgv.Rows.Count - 1].Cells[0];
                if (dgv.Rows.Count > 2)
                {
                    //check for * and add default value to the myTable.
                    for (int i = 0; i < dgv.Columns.Count; i++)
                    {
                        if (dgv.Columns[i].Tag != null && dgv.Columns[i].Tag is serialDataGridViewColumn )
                        {
                            if (((serialDataGridViewColumn)dgv.Columns[i].Tag).Data != null &&
                                ((serialDataGridViewColumn)dgv.Columns[i].Tag).Data.StartsWith("*"))
                            {
                                dt.Columns[i].DefaultValue = dgv.Rows[dgv.Rows.Count - 1].Cells[i].Value;
                            }
                        }
                    }
                }
            }
        }

        public static void dgv_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            GridField dgv = (GridField)sender;

            // Tag holds a serialized string[][] indexed by row, then column; each non-empty entry
            // replaces that cell's style, and entries beyond the grid or missing are skipped.
            // CLGridField grids then get their own handling; others have empty button cells filled
            // with the column name so each button shows a caption.
            if (dgv.Tag != null && dgv.Tag is string && !dgv.Tag.Equals(""))
            {
                string xmlStyle = (string)dgv.Tag;
                string[][] customStyle = NORMETOAdmin.Deserialize<string[][]>(xmlStyle, true);
                for (int r = 0; r < dgv.Rows.Count; r++)
                {
                    for (int c = 0; c < dgv.Columns.Count; c++)
                    {
                        if (r < customStyle.Length && c < customStyle[r].Length && customStyle[r][c] != null && !customStyle[r][c].Equals(""))
                            dgv.Rows[r].Cells[c].Style = serialDataGridViewStyle.readXML(customStyle[r][c]).getStyle();
                    }
                }
            }

            if (sender is CLGridField)
                CLGridField.dgv_DataBindingComplete(sender, e);
            else
            {
                ////this is easyer to do in the dgv_dropdown or dgv_button mouse clicked event but that was not working later on, so i am putting a hack here.
                for (int i = 0; i < dgv.Columns.Count; i++)
                {
                    if (dgv.Columns[i] is DataGridViewButtonColumn)
                    {
                        for (int j = 0; j < dgv.Rows.Count; j++)
                            if (dgv.Rows[j].Cells[i].Value == null)
                                dgv.Rows[j].Cells[i].Value = dgv.Columns[i].Name;
                    }
                }
            }
        }

        public virtual string getTableXML()
        {
            // Pending BindingSource edits end first. A copy of the table without the sort helper
            // column then passes through the getTableXml_modifyTable hook and is wrapped as DATA,
            // then TBL, and a Styles block is appended when any cell has a style to save. Working
            // on a copy leaves the bound table untouched.
            bs.EndEdit();
            StringBuilder sb = new StringBuilder();
            DataTable dt = myTable.Copy();

            //remove our sorting date column before output if needed.
            if (dt.Columns.Contains(sortDate))
                dt.Columns.Remove(sortDate);

            getTableXml_modifyTable(dt);
            sb.Append(CNIcomponent.makexml(getDataTableDataString(dt), "DATA"));

             string returnval = CNIcomponent.makexml(sb.ToString(), "TBL");
            if (hasCustomStyle())
                returnval += CNIcomponent.makexml(getCustomStyleString(), "Styles");
            return returnval;
        }

        /// <summary>
        /// Empty hook; subclasses can change the copied table before it is serialized.
        /// </summary>
        protected virtual void getTableXml_modifyTable(DataTable dt)
        {
        }

        protected virtual bool hasCustomStyle()
        {
            // True as soon as any cell's style serializes to a non-empty string.
            for (int r = 0; r < Rows.Count; r++)
            {
                for (int c = 0; c < Columns.Count; c++)
                {
                    serialDataGridViewStyle sds = new serialDataGridViewStyle(Rows[r].Cells[c].Style);
                    if (!string.IsNullOrEmpty(sds.outPutXML()))
                        return true;
                }
            }
            return false;
        }

        protected virtual string getCustomStyleString()
        {
            // Captures every cell's style as XML in a rows by columns array and serializes it;
            // dgv_DataBindingComplete reads the same shape back.
            List<string[]> returnval = new List<string[]>();
            for (int r = 0; r < Rows.Count; r++)
            {
                string[] addrow = new string[Columns.Count];
                for (int c = 0; c < Columns.Count; c++)
                {
                    serialDataGridViewStyle sds = new serialDataGridViewStyle(Rows[r].Cells[c].Style);
                    addrow[c] = sds.outPutXML();
                }
                returnval.Add(addrow);
            }
            return NORMETOAdmin.XmlSerializeToString(returnval.ToArray());
        }

        public string getDataTableData()
        {
            return getDataTableDataString(myTable);
        }

        protected static void loadDataTable(string xml, DataTable dt)
        {
            Utilities.loadDataTable(xml, ref dt, false);
        }

        protected static string getDataTableDataString(DataTable dt)
        {
            return Utilities.getDataTableDataString(dt);
        }

        protected static string getDataTableSchemaString(DataTable dt)
        {
            return Utilities.getDataTableSchemaString(dt);
        }

        public string getDataTableSchema()
        {
            return getDataTableSchemaString(MyTable);
        }

        protected static void setDataTableData(string xml, DataTable dt)
        {
            Utilities.setDataTableData(xml, dt);
        }

        public void setDataTableData(string xml)
        {
            setDataTableData(xml, myTable);
        }

        public void setData(serialDataGridViewColumn[] cols)
        {
            // Adds a column for each descriptor in order and keeps the array in sdgv for getData;
            // null is ignored and leaves sdgv as it was.
            if (cols == null)
                return;
            sdgv = cols;
            for (int i = 0; i < sdgv.Length; i++)
            {
                addserialDGVC(sdgv[i]);
            }
        }

        public bool donotsave = false;
        public void setData(string val)
        {
            // Column descriptors arrive either wrapped with extra settings or as the bare
            // serialized array; null or empty input does nothing.
            if (val == null || val.Equals(""))
                return;
            string sdgv_val=null;
            // When the text contains !sdgv, the descriptors are read from that entry and the !save
            // flag sets donotsave; a true flag turns off wrapping and row auto-sizing, and Text
            // then returns an empty string.
            if (val.IndexOf("!sdgv") != -1)
            {//this is encasulation mode to pass down more meta information with the xml data than before.
               sdgv_val = CNIcomponent.getStrFromXML(val, "!sdgv");
               donotsave = CNIcomponent.getBoolFromXML(val, "!save");
               if (donotsave)
               {
                   DefaultCellStyle.WrapMode = DataGridViewTriState.False;
                   AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
               }
            }
            else //old data setting mode.  It is being used currently in some fields
               sdgv_val = val;

            sdgv = Utilities.Deserialize<serialDataGridViewColumn[]>(sdgv_val, true);

            // Columns are added in array order, after any already present.
            for (int i = 0; i < sdgv.Length; i++)
            {
                addserialDGVC(sdgv[i]);
            }
        }

        public static serialDataGridViewColumn[] Deserialize(string xml)
        {
            // Reads descriptors from XML by hand, one per child of the
            // ArrayOfserialDataGridViewColumn root. width and linkToField are optional and fall
            // back to 0, also when they don't parse; text, enabled and type are required, and a
            // missing one throws. enabled is true only for the exact text true, and an unknown
            // type name makes Enum.Parse throw. A null or empty string, or another root, gives an
            // empty array.
            List<serialDataGridViewColumn> returnval = new List<serialDataGridViewColumn>();
            if (!string.IsNullOrEmpty(xml))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                XmlNode parent = doc.SelectSingleNode("ArrayOfserialDataGridViewColumn");
                if (parent != null)
                {
                    for (int i = 0; i < parent.ChildNodes.Count; i++)
                    {
                        XmlNode child = parent.ChildNodes[i];
                        serialDataGridViewColumn sdgvc = new serialDataGridViewColumn();
                        sdgvc.width = 0;
                        if (child.SelectSingleNode("width") != null)
                            int.TryParse(child.SelectSingleNode("width").InnerText, out sdgvc.width);
                        sdgvc.text = child.SelectSingleNode("text").InnerText;
                        sdgvc.enabled = (child.SelectSingleNode("enabled").InnerText == "true");
                        sdgvc.linkToField = 0;
                        if (child.SelectSingleNode("linkToField") != null)
                            int.TryParse(child.SelectSingleNode("linkToField").InnerText, out sdgvc.linkToField);
                        sdgvc.type = (serialDataGridViewColumn.colType)Enum.Parse(typeof(serialDataGridViewColumn.colType), child.SelectSingleNode("type").InnerText);
                        if (child.SelectSingleNode("Data") != null)
                        {
                            // Data keeps its inner XML; when that begins with an escaped less-than
                            // sign it is HTML-decoded, turning escaped markup back into markup.
                            string tt = child.SelectSingleNode("Data").InnerXml;
                            if (tt.StartsWith("&lt;"))
                                tt = System.Web.HttpUtility.HtmlDecode(tt);
                            sdgvc.Data = tt;
                        }
                        if (child.SelectSingleNode("mappingname") != null)
                            sdgvc.mappingname = child.SelectSingleNode("mappingname").InnerText;
                        returnval.Add(sdgvc);
                    }
                }
            }
            return returnval.ToArray();
        }

        public bool isEmpty()
        {
            return myTable.Rows.Count == 0;
        }

        public string getData()
        {
            // Serializes the current descriptors, writing an empty array when none were set.
            if (sdgv == null)
                sdgv = new serialDataGridViewColumn[0];
            return NORMETOAdmin.XmlSerializeToString(sdgv);
        }

        /// <summary>
        /// Descriptors for the columns, set by setData and read back by getData and getDGVC.
        /// </summary>
        public serialDataGridViewColumn[] sdgv;
        public void addserialDGVC(serialDataGridViewColumn sdg)
        {
            addserialDGVC(sdg, null);
        }
        public void addserialDGVC(serialDataGridViewColumn sdg, int? insertIndex)
        {
            // Adds the descriptor's column to the grid, at insertIndex when given, but the table
            // column is always appended, and buttons get none, which is why DataGridViewToListView
            // shifts table indexes past button columns. The table column is named by mappingname,
            // or by the text when that is empty, and typed by dataType when set; a name already in
            // the table makes Columns.Add throw.
            DataGridViewColumn dgvc = sdg.Column;
            dgvc.Tag = sdg;
            if (insertIndex != null)
                Columns.Insert(insertIndex.Value, dgvc);
            else
                Columns.Add(dgvc);
            if (dgvc is DataGridViewComboBoxColumn)
                NORMETOAdmin.AdjustComboWidthToText((DataGridViewComboBoxColumn)dgvc, 500);

            DataColumn dtc=null;
            if (sdg.dataType != null)
            {
                dtc = new DataColumn("", sdg.dataType);
            }
            else
                dtc = new DataColumn();
            if (!string.IsNullOrEmpty(sdg.mappingname))
                dtc.ColumnName = sdg.mappingname;
            else
                dtc.ColumnName = sdg.text;
            if (sdg.type == serialDataGridViewColumn.colType.BUTTON)
            {
            }
            else
                myTable.Columns.Add(dtc);

            // In schema builder mode only, columns 5 pixels wide or less are hidden, and each
            // column gets a checked show/hide item in ContextMenuStrip.
            if (RensaFen.getAppInfo().ApplicationProp.Equals(RensaFen.Application.SCHEMA_BUILDER))
            {//only modify these settings if we are in schema builder.
                if (dgvc.Width <= 5)
                    dgvc.Visible = false;
                else
                    dgvc.Visible = true;

                ToolStripMenuItem tsmi = new ToolStripMenuItem(dgvc.HeaderText, null, showColumns, dgvc.Name);
                tsmi.Checked = dgvc.Visible;
                ContextMenuStrip.Items.Add(tsmi);
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            if (disposalStarted) return;

            base.OnPaint(pe);
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            if (disposalStarted) return;

            // RadioColumn cells paint their own background and radio mark, checked when the value
            // equals TrueValue; setting Handled stops the default content from drawing over it.
            if (e.RowIndex > -1 && e.ColumnIndex > -1
                && Columns[e.ColumnIndex] is RadioColumn)
            {
                e.PaintBackground(e.CellBounds, true);
                bool something = ((RadioColumn)Columns[e.ColumnIndex]).TrueValue.Equals(e.Value);
                RadioColumn.Paint(e.Graphics, e.CellBounds, something);
                e.Handled = true;
            }
            base.OnCellPainting(e);
        }

        public ListView getListView()
        {
            return DataGridViewToListView(this);
        }

        public static ListView DataGridViewToListView(DataGridView dgv)
        {
            // Copies what the grid shows into a detached ListView: headers for visible,
            // non-button, non-zero-width columns and one item per table row; only grids bound
            // through a BindingSource to a DataTable get items. Button columns have no table
            // column, so num counts those passed and shifts the index: for grid columns Name, a
            // button and Date, Date at grid index 2 reads table column 1. Hidden columns still
            // have table columns, so skipping them shifts nothing.
            ListView LV = new ListView();
            // set width of ListView same as DataGridView
            LV.Width = dgv.Width;
            LV.Height = dgv.Height;

            // create Column Headers
            for (int i = 0; i < dgv.Columns.Count; i++)
                if (dgv.Columns[i].Visible && !(dgv.Columns[i] is DataGridViewButtonColumn) && dgv.Columns[i].Width != 0)
                    LV.Columns.Add(dgv.Columns[i].Name, dgv.Columns[i].Width);

            if (dgv.DataSource is BindingSource)
            {
                BindingSource bs = (BindingSource)dgv.DataSource;
                if (bs.DataSource is DataTable)
                {
                    DataTable t = (DataTable)bs.DataSource;

                    for (int j = 0; j < t.Rows.Count; j++)
                    {
                        try
                        {
                            // create array to hold data from DataRow
                            List<string> arr = new List<string>();
                            int num = 0;
                            // for each column
                            for (int i = 0; i < dgv.Columns.Count; i++)
                            {
                                try
                                {
                                    if (dgv.Columns[i] is DataGridViewButtonColumn)
                                    {
                                        ++num;
                                    }
                                    else if (dgv.Columns[i].Visible && dgv.Columns[i].Width != 0)//if its not a button
                                    {
                                        // A DBNull value becomes an empty string through ToString.
                                        // A cell that throws is left out of its item, and a row
                                        // that throws is left out of the list.
                                        string val = t.Rows[j][dgv.Columns[i].Index - num].ToString();
                                        if (val == null || DBNull.Value.Equals(val))
                                            arr.Add("");
                                        else
                                            arr.Add(val.ToString());
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                            // save DataRow as ListViewItem to ListView
                            LV.Items.Add(new ListViewItem(arr.ToArray()));
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            // return result
            return LV;
        }


        public void copyToClipBoard(bool transpose, string text)
        {
            // Builds an HTML clipboard block for the whole grid, with the chosen orientation and
            // TABLE attributes, into the DataObject from GetClipboardContent, then clears the
            // selection.
            SelectAll();

            StringBuilder sb = new StringBuilder();
            DataObject d = GetClipboardContent();
            string s = DataGridtoHTML(this, transpose, text);
            if (!string.IsNullOrEmpty(s))
            {
                sb.AppendLine("Version:1.0");
                sb.AppendLine("StartHTML:00000097");
                sb.AppendLine("EndHTML:" + (100000000 + s.Length + 169).ToString().Substring(1));
                sb.AppendLine("StartFragment:00000133");
                sb.AppendLine("EndFragment:" + (100000000 + s.Length + 133).ToString().Substring(1));
                sb.AppendLine("<HTML>");
                sb.AppendLine("<BODY>");
                sb.AppendLine("<!--StartFragment-->");
                sb.Append(s);
                sb.AppendLine("<!--EndFragment-->");
                sb.AppendLine("</BODY>");
                sb.AppendLine("</HTML>");
                d.SetData("HTML Format", sb.ToString());
            }

            ClearSelection();
        }

        public void copyToClipBoard(bool transpose, string text, DataObject datao)
        {
            // Adds this grid to a DataObject that may already hold another grid's content, then
            // puts it on the clipboard; an empty grid returns early. Existing RTF loses its last
            // three characters, its closing brace and line break, and gets this grid appended
            // without the RTF opening, so both tables share one document. Existing HTML has its
            // fragment extracted and is joined to the new table with two line breaks.
            SelectAll();

            StringBuilder sb = new StringBuilder();

            string s = DataGridtoHTML(this, transpose, text);
            if (string.IsNullOrEmpty(s))
                return;
            string t = (string)datao.GetData("Rich Text Format");
            if (string.IsNullOrEmpty(t))
                datao.SetData("Rich Text Format", getRTF(this, transpose, true));
            else if (t.Length > 3)
                datao.SetData("Rich Text Format", t.Substring(0, t.Length - 3) + "\r\n" + getRTF(this, transpose, false));
            string old = (string)datao.GetData("HTML Format");

            if (!string.IsNullOrEmpty(old))
                s = parseHTML(old) + "<br><br>" + s;

            if (!string.IsNullOrEmpty(s))
            {
                sb.AppendLine("Version:1.0");
                sb.AppendLine("StartHTML:00000097");
                sb.AppendLine("EndHTML:" + (100000000 + s.Length + 169).ToString().Substring(1));
                sb.AppendLine("StartFragment:00000133");
                sb.AppendLine("EndFragment:" + (100000000 + s.Length + 133).ToString().Substring(1));
                sb.AppendLine("<HTML>");
                sb.AppendLine("<BODY>");
                sb.AppendLine("<!--StartFragment-->");
                sb.Append(s);
                sb.AppendLine("<!--EndFragment-->");
                sb.AppendLine("</BODY>");
                sb.AppendLine("</HTML>");
                datao.SetData("HTML Format", sb.ToString());
                Clipboard.SetDataObject(datao);
            }

            ClearSelection();
        }

        private string parseHTML(string olddata)
        {
            // Extracts the fragment from an HTML block in the layout written here. The header
            // lines before the EndFragment digits take 87 characters, so the eight digits at 87
            // are the EndFragment offset, and the text from 133 up to that offset is returned.
            // Data in another layout can make Substring or int.Parse throw.
            int start = int.Parse(olddata.Substring(87, 8));
            string segment = olddata.Substring(133, start - 133);
            return segment;
        }

        protected override void Dispose(bool disposing)
        {
            // Teardown order: the flag goes up first so the overridden handlers return at once,
            // callbacks are dropped and scroll bars turned off, then cell, row and column tags and
            // handlers are released, combo columns detached, columns removed, context menu items
            // disposed, the table's columns and the table disposed, and last the BindingSource and
            // designer components before the base call.
            disposalStarted = true;
            buttonEH = null;
            setGridLinkFielddel = null;
            getGridLinkFielddel = null;
            if (!ScrollBars.Equals(System.Windows.Forms.ScrollBars.None))
            {
                //this prevents us from receiving the scroll event from forcing a cell end edit
                try
                {
                    ScrollBars = System.Windows.Forms.ScrollBars.None;
                }catch(Exception ecap){
                }
            }
            if (Rows.Count > 0) {//clear out the rows
                foreach (DataGridViewRow row in Rows)
                {
                    if (row.Cells.Count > 0)
                    {
                        foreach (DataGridViewCell cell in row.Cells)
                        {
                            if (cell.Tag is IDisposable)
                                ((IDisposable)cell.Tag).Dispose();
                            cell.Tag = null;
                            VelteRix.EventHelper.RemoveAllEventHandlers(cell);
                            cell.Dispose();
                        }
                    }
                    if (row.Tag is IDisposable)
                        ((IDisposable)row.Tag).Dispose();
                    row.Tag = null;
                    VelteRix.EventHelper.RemoveAllEventHandlers(row);
                    row.Dispose();
                }
            }
            if (Columns.Count > 0)
            {//clear out the columns
                // Always taking index 0 keeps the loop valid while the collection shrinks.
                while (Columns.Count > 0)
                {
                    DataGridViewColumn dgvc = Columns[0];
                    if (dgvc.Tag is IDisposable)
                        ((IDisposable)dgvc.Tag).Dispose();
                    dgvc.Tag = null;
                    VelteRix.EventHelper.RemoveAllEventHandlers(dgvc);
                    if (dgvc is DataGridViewComboBoxColumn)
                    {
                        DataGridViewComboBoxColumn dgvcbc = (DataGridViewComboBoxColumn)dgvc;
                        if (dgvcbc.DataSource is BindingSource)
                        {
                            BindingSource bs = (BindingSource)dgvcbc.DataSource;
                            bs.DataSource = null;
                            bs.Clear();
                            bs.Dispose();
                        }
                        dgvcbc.ValueMember = null;
                        dgvcbc.DisplayMember = null;
                        dgvcbc.DataPropertyName = null;
                        dgvcbc.DataSource = null;
                        dgvcbc.Items.Clear();
                    }
                    try
                    {
                        Columns.RemoveAt(0);
                    }
                    catch (Exception ecap)
                    {
                    }
                    dgvc.Dispose();
                }
            }
            //clear the rows
            if (Rows.Count > 0)
                Rows.Clear();

            if (this.ContextMenuStrip != null)//remove from context menu strip
            {
                if (this.ContextMenuStrip.Items.Count > 0)
                {
                    while (this.ContextMenuStrip.Items.Count > 0)
                    {
                        ToolStripItem tsi = this.ContextMenuStrip.Items[0];
                        VelteRix.EventHelper.RemoveAllEventHandlers(tsi);
                        this.ContextMenuStrip.Items.RemoveAt(0);
                        tsi.Dispose();
                    }
                }
                this.ContextMenuStrip.Dispose();
            }
            if (myTable != null)
            {
                VelteRix.EventHelper.RemoveAllEventHandlers(myTable);
                if (myTable.Columns != null && myTable.Columns.Count > 0)
                {
                    // The primary key is cleared first because a column that is part of it can't
                    // be removed from the table.
                    myTable.PrimaryKey = null;
                    while (myTable.Columns.Count > 0)
                    {
                        DataColumn dc = myTable.Columns[0];
                        myTable.Columns.Remove(dc);
                        dc.Dispose();
                    }
                }
                myTable.Dispose();
            }
            if (bs != null)
            {
                bs.Dispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Index of the last entered row, -1 before any; drives the linked-field pushes and the
        /// EDIT and Pull Forward handlers.
        /// </summary>
        private int currentRow = -1;
        /// <summary>
        /// Flipped by each sortColumn call.
        /// </summary>
        private ListSortDirection currentOrder= ListSortDirection.Ascending;
        /// <summary>
        /// Cell under the last right click, used by the color and remove handlers.
        /// </summary>
        protected DataGridViewCell cmcell = null;
        /// <summary>
        /// Colors saved by the EDIT branch of edit_Click and restored by UPDATE.
        /// </summary>
        private Color bg;
        private Color fg;
        /// <summary>
        /// Set by sortColumn from the sorted column's DataPropertyName.
        /// </summary>
        private string propName;

        private System.ComponentModel.IContainer components = null;
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            this.AllowUserToOrderColumns = true;
            this.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.ColumnHeadersHeight = 25;
            this.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.GridColor = System.Drawing.Color.Navy;
            this.MultiSelect = false;
            this.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.RowHeadersVisible = false;
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        public serialDataGridViewColumn[] getDGVC() {
            return sdgv;
        }

        /// <summary>
        /// Serializable copy of a cell style: colors and font parts kept in plain fields, with the
        /// font rebuilt on demand; outPutXML and readXML carry it through the Styles XML.
        /// </summary>
        public class serialDataGridViewStyle
        {
            public Color fore;
            public Color back;
            public string ffamily;
            public float fsize;
            public FontStyle fstyle;

            public serialDataGridViewStyle()
            { }

            public serialDataGridViewStyle(DataGridViewCellStyle style)
            {
                fore = style.ForeColor;
                back = style.BackColor;
                font = style.Font;
            }

            /// <summary>
            /// The getter builds a new Font on each call from family, size and style, or returns
            /// null when no family is set; the setter ignores null, so the stored parts stay as
            /// they were.
            /// </summary>
            public Font font
            {
                get
                {
                    if (ffamily == null)
                        return null;
                    return new Font(ffamily, fsize, fstyle);
                }
                set
                {
                    if (value != null)
                    {
                        ffamily = value.FontFamily.Name;
                        fsize = value.Size;
                        fstyle = value.Style;
                    }
                }
            }

            public string outPutXML()
            {
                // Concatenates five named values; colors go out as ARGB numbers and the font style
                // as its flag value.
                return CNIcomponent.makexml(ffamily, "ffamily") + CNIcomponent.makexml((double)fsize, "fsize") + CNIcomponent.makexml((long)fstyle, "fstyle")
                    + CNIcomponent.makexml((long)back.ToArgb(), "back") + CNIcomponent.makexml(((long)fore.ToArgb()), "fore");
            }

            public static serialDataGridViewStyle readXML(string xml)
            {
                // Reverse of outPutXML. A color read as 0 becomes white for the background and
                // black for the text, rather than the transparent color Color.FromArgb(0) would
                // give.
                serialDataGridViewStyle returnval = new serialDataGridViewStyle();
                int colout = CNIcomponent.getIntFromXML(xml, "back");
                if (colout != 0)
                    returnval.back = Color.FromArgb(colout);
                else
                    returnval.back = Color.White;
                colout = CNIcomponent.getIntFromXML(xml, "fore");
                if (colout != 0)
                    returnval.fore = Color.FromArgb(colout);
                else
                    returnval.fore = Color.Black;

                returnval.ffamily = CNIcomponent.getStrFromXML(xml, "ffamily");
                returnval.fsize = CNIcomponent.getFloatFromXML(xml, "fsize");
                returnval.fstyle = (FontStyle)CNIcomponent.getIntFromXML(xml, "fstyle");
                return returnval;
            }

            public DataGridViewCellStyle getStyle()
            {
                // Builds a fresh DataGridViewCellStyle; the font is set only when a family was
                // stored, and both colors are always copied.
                DataGridViewCellStyle val = new DataGridViewCellStyle();
                if (font != null)
                    val.Font = font;
                if (fore != null)
                    val.ForeColor = fore;
                if (back != null)
                    val.BackColor = back;
                return val;
            }
        }

    }
}
