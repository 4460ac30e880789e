/*
 * Provides a grid for editing a market preset: each row picks a market definition and holds an
 * enabled flag and a value whose cell type follows that market's control type. The constructor
 * turns the definition collection into a DataTable that feeds the Name combo column and serves
 * every lookup by market id. loadPreset fills rows from a MarketPresetCollection and savePreset
 * rebuilds that collection from the rows, so a load, edit and save round-trips one preset. When
 * the user picks a market in the Name column, this_cellValueChanged fills in the ID and Control
 * Type and swaps the Value cell to a check box, text box or combo box. Public allow flags keep the
 * handlers from running again while they change cells themselves.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Callaren
{
    public class MarketGridField : normeto.libs.GridField
    {
        /// <summary>
        /// Holds the collection last loaded, reset or saved. savePreset refills and returns this
        /// same object rather than a new one when it already exists.
        /// </summary>
        public MarketPresetCollection marketPresetColl = null;
        public MarketCollection marketDefColl = null;
        /// <summary>
        /// Built once in the constructor from marketDefColl. Its Rows.Find calls need a primary
        /// key, which is matched against market ids throughout.
        /// </summary>
        public DataTable marketDefDt = null;
        /// <summary>
        /// These flags are re-entry guards: each handler clears its flag while it works so that
        /// grid events it triggers itself return immediately.
        /// </summary>
        public bool allowCellMouseUp = true;
        public bool allowCellValueChanged = true;
        public bool allowRowAdded = true;

        private IContainer components = null;

        public MarketGridField(MarketCollection marketDefColl)
        {
            // This grid is built in code and not bound; rows are added and read directly in
            // loadPreset and savePreset.
            this.donotsave = true;
            this.DataSource = null;
            this.dontdisplaycolor = true;

            this.marketDefColl = marketDefColl;
            if (this.marketDefColl == null)
                this.marketDefColl = new MarketCollection();
            this.marketDefDt = this.marketDefColl.convertToDataTable();

            // create the columns
            DataGridViewCheckBoxColumn enabled = new DataGridViewCheckBoxColumn();
            DataGridViewTextBoxColumn id = new DataGridViewTextBoxColumn();
            DataGridViewComboBoxColumn name = new DataGridViewComboBoxColumn();
            DataGridViewTextBoxColumn controlType = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn value = new DataGridViewTextBoxColumn();

            enabled.HeaderText = "Enabled";
            id.HeaderText = "ID";
            id.Width = 25;
            name.HeaderText = "Name";
            name.Width = 200;
            controlType.HeaderText = "Control Type";
            value.HeaderText = "Value";
            enabled.Name = "Enabled";
            id.Name = "ID";
            name.Name = "Name";
            controlType.Name = "Control Type";
            value.Name = "Value";

            // Add order fixes the column indexes: Enabled 0, ID 1, Name 2, Control Type 3, Value
            // 4. dgv_CellBeginEdit and the value arrays in loadPreset rely on these positions.
            this.Columns.Add(enabled);
            this.Columns.Add(id);
            this.Columns.Add(name);
            this.Columns.Add(controlType);
            this.Columns.Add(value);

            // Load the market names into the combo box
            name.DataSource = this.marketDefDt;
            name.DisplayMember = "MarketName";
            // The combo shows MarketName but stores MarketID, so a Name cell's Value is an id that
            // can be passed straight to marketDefDt.Rows.Find.
            name.ValueMember = "MarketID";
            name.DataPropertyName = "MarketObj";

            // Event Handling
            this.CurrentCellDirtyStateChanged += new System.EventHandler(dgv_CurrentCellDirtyStateChanged);
            this.CellBeginEdit += new DataGridViewCellCancelEventHandler(dgv_CellBeginEdit);
            this.CellMouseUp += new DataGridViewCellMouseEventHandler(this_cellMouseUp);
            this.CellValueChanged += new DataGridViewCellEventHandler(this_cellValueChanged);
            this.RowsAdded += new DataGridViewRowsAddedEventHandler(this_rowAdded);
        }

        /// <summary>
        /// Left empty so that clicking a header does nothing, and any base-class header handling is
        /// skipped.
        /// </summary>
        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
        }

        /// <summary>
        /// Not calling the base method means the CellClick event is never raised and any base-class
        /// click handling is skipped.
        /// </summary>
        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
        }

        public void removeAllRows()
        {
            // first remove all rows from the panel
            for (int i = this.Rows.Count - 1; i > -1; i--)
            {
                DataGridViewRow row = this.Rows[i];
                // We need to check to see if this is the "place holder" row
                DataGridViewTextBoxCell id = (DataGridViewTextBoxCell)row.Cells["ID"];
                bool placeholder = false;
                if (id.Value != null)
                {
                    // A row whose ID is null or empty is kept. This includes the grid's trailing
                    // new row when one is shown, which the grid does not allow to be removed.
                    if (id.Value.Equals("") || id.Value.Equals(String.Empty))
                        placeholder = true;
                }
                else
                    placeholder = true;

                if (!placeholder)
                    this.Rows.RemoveAt(i);
            }
        }

        public void reset()
        {
            this.removeAllRows();
            // Starts a new, empty preset with a null name, so a later savePreset fills the name
            // from the text box.
            this.marketPresetColl = new MarketPresetCollection(null, 0, new List<MarketPreset>());
        }

        //We are generating rows based on the system preset collection
        public void loadPreset(MarketPresetCollection marketPresetColl)
        {
            // A null preset leaves both the rows and the stored collection untouched.
            if (marketPresetColl == null)
                return;
            this.removeAllRows();
            this.marketPresetColl = marketPresetColl;
            foreach (MarketPreset marketPreset in this.marketPresetColl.MarketPresetList)
            {
                Market market = null;
                // Presets whose market id has no matching definition are skipped, so they are
                // dropped from the grid and also from the next save.
                DataRow mdRow = marketDefDt.Rows.Find(marketPreset.marketId);
                if (mdRow != null)
                    market = (Market)mdRow["MarketObj"];
                if (market != null)
                {
                    //Making the columns in the row
                    object[] value = new object[this.Columns.Count];
                    value[0] = marketPreset.enabled;
                    value[1] = market.Id; //ID is the marketId gotten from the Defition
                    value[2] = market;

                    // ControlType holds a full type name, for example
                    // "System.Windows.Forms.CheckBox", because it is compared with
                    // typeof(...).ToString(). If it matches none of the three names, value[3] and
                    // value[4] stay null and the Value cell remains a text box.
                    if (market.ControlType.Equals(typeof(CheckBox).ToString()))
                    {
                        value[3] = "CheckBox";
                        value[4] = marketPreset.boolValue;
                    }
                    else if (market.ControlType.Equals(typeof(TextBox).ToString()))
                    {
                        value[3] = "TextBox";
                        value[4] = marketPreset.stringValue;
                    }
                    else if (market.ControlType.Equals(typeof(ComboBox).ToString()))
                    {
                        value[3] = "ComboBox";
                        value[4] = marketPreset.longValue;
                    }

                    //Make the row and add it to the grid
                    DataGridViewRow row = new DataGridViewRow();
                    row.CreateCells(this, value);
                    this.Rows.Add(row);

                    // The default value is a DataGridViewTextBoxCell, we have to explicitly set it to switch it to the proper type
                    if (market.ControlType.Equals(typeof(CheckBox).ToString()))
                    {
                        // A replacement cell starts empty, so the preset value is assigned again
                        // after the cell type is switched.
                        row.Cells["Value"] = new DataGridViewCheckBoxCell();
                        DataGridViewCheckBoxCell cb = (DataGridViewCheckBoxCell)row.Cells["Value"];
                        cb.Value = marketPreset.boolValue;
                    }
                    else if (market.ControlType.Equals(typeof(TextBox).ToString()))
                    {
                        row.Cells["Value"] = new DataGridViewTextBoxCell();
                        DataGridViewTextBoxCell tb = (DataGridViewTextBoxCell)row.Cells["Value"];
                        tb.Value = marketPreset.stringValue;
                    }
                    else if (market.ControlType.Equals(typeof(ComboBox).ToString()))
                    {
                        row.Cells["Value"] = new DataGridViewComboBoxCell();
                        DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)row.Cells["Value"];
                        // Each combo cell gets its own table of name choices from the market.
                        // Values are matched on MarketNameID, while MarketName is shown.
                        DataTable dt = market.convertMarketNamesToDataTable();
                        cell.DataSource = dt;
                        cell.ValueMember = "MarketNameID";
                        cell.DisplayMember = "MarketName";


                        // The stored long is cast to int for the key lookup. When no row matches,
                        // the cell is left with no selection.
                        DataRow dr = dt.Rows.Find((int)marketPreset.longValue);
                        if (dr != null)
                            cell.Value = dr["MarketNameID"];
                    }
                }
            }
        }

        public MarketPresetCollection savePreset(bool clicked, bool ignoreName)
        {
            // Error checking
            if (!ignoreName)
            {
                // The name check only applies when the grid sits in a parent holding a control
                // named presetNameTB. With an empty name it returns null; the warning is shown
                // only when clicked is true.
                if (this.Parent != null && this.Parent.Controls["presetNameTB"] != null)
                {
                    TextBox presetNameTB = (TextBox)this.Parent.Controls["presetNameTB"];
                    if (presetNameTB.Text.Equals(""))
                    {
                        if (clicked)
                            MessageBox.Show("Please enter a Market preset name before saving the preset.", "Warning");
                        return null;
                    }
                }
            }

            if (this.Parent != null)
            {
                if (marketPresetColl == null)
                    marketPresetColl = new MarketPresetCollection(((TextBox)this.Parent.Controls["presetNameTB"]).Text,
                                                                    0, new List<MarketPreset>());
                if (marketPresetColl.Name == null)
                    marketPresetColl.Name = ((TextBox)this.Parent.Controls["presetNameTB"]).Text;
                if (marketPresetColl.MarketPresetList == null)
                    marketPresetColl.MarketPresetList = new List<MarketPreset>();
                else if (marketPresetColl.MarketPresetList.Count > 0)
                    marketPresetColl.MarketPresetList.Clear();
                marketPresetColl.Name = ((TextBox)this.Parent.Controls["presetNameTB"]).Text;
            }

            foreach (DataGridViewRow row in this.Rows)
            {
                DataGridViewCheckBoxCell enabled = (DataGridViewCheckBoxCell)row.Cells["Enabled"];
                DataGridViewTextBoxCell id = (DataGridViewTextBoxCell)row.Cells["ID"];
                DataGridViewComboBoxCell name = (DataGridViewComboBoxCell)row.Cells["Name"];
                Market market = null;
                // Rows whose ID matches no definition, such as an empty trailing row, are skipped
                // and do not appear in the saved preset.
                DataRow mdRow = marketDefDt.Rows.Find(id.Value);
                if (mdRow != null)
                    market = (Market)mdRow["MarketObj"];
                if (market != null) //checks the id in the row matches a id in the definition
                {
                    object value = null;

                    if (market.ControlType.Equals(typeof(CheckBox).ToString()))
                    {
                        DataGridViewCheckBoxCell cb = (DataGridViewCheckBoxCell)row.Cells["Value"];
                        value = cb.Value;
                    }
                    else if (market.ControlType.Equals(typeof(TextBox).ToString()))
                    {
                        DataGridViewTextBoxCell tb = (DataGridViewTextBoxCell)row.Cells["Value"];
                        // An empty text cell is saved as "" rather than null.
                        if (tb.Value != null)
                            value = tb.Value;
                        else
                            value = "";
                    }
                    else if (market.ControlType.Equals(typeof(ComboBox).ToString()))
                    {
                        DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)row.Cells["Value"];
                        DataTable dt = (DataTable)cell.DataSource;
                        DataRow dr = dt.Rows.Find(cell.Value);
                        if (dr != null)
                        {
                            // Only a long id is kept. Any other type, or a selection with no
                            // matching row, is saved as -1.
                            if (dr["MarketNameID"] is long)
                                value = (long)dr["MarketNameID"];
                            else
                                value = (long)-1;
                        }
                        else
                            value = (long)-1;
                    }
                    // Stores the full control-type name from the definition, not the short label
                    // shown in the grid.
                    MarketPreset mp = new MarketPreset((bool)enabled.Value, market.Id, value, market.ControlType);
                    marketPresetColl.MarketPresetList.Add(mp); //Adding the individual MarketPreset to the list on the SystemPreset object
                }
            }

            return marketPresetColl;
        }

        ///<Summary>
        /// Once the value for the "Name" cell is changed a second time in the row, the value is defaulted to a textbox. 
        /// This method is triggered when ever a value in a cell is changed and correctly assigns the TextBox to a combo box, check box or text box.
        ///</Summary>
        public void this_cellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!this.allowCellValueChanged)
                return;
            // Replacing the Value cell and setting the ID and Control Type raise CellValueChanged
            // again; clearing the flag makes those nested calls return at once.
            this.allowCellValueChanged = false;
            try
            {
                // Only a change in the Name column reshapes the row; edits in other columns pass
                // through untouched.
                if (e.ColumnIndex == this.Columns["Name"].Index)
                {
                    DataGridViewRow row = this.Rows[e.RowIndex];
                    DataGridViewComboBoxCell name = (DataGridViewComboBoxCell)row.Cells["Name"];
                    Market market = null;
                    DataRow mdRow = marketDefDt.Rows.Find(name.Value);
                    if (mdRow != null)
                        market = (Market)mdRow["MarketObj"];
                    if (market != null)
                    {
                        DataGridViewCheckBoxCell enabled = (DataGridViewCheckBoxCell)row.Cells["Enabled"];
                        // Picking a market switches the row on and copies the definition's id into
                        // the read-only ID column.
                        enabled.Value = true;

                        DataGridViewTextBoxCell id = (DataGridViewTextBoxCell)row.Cells["ID"];
                        id.Value = market.Id;

                        DataGridViewTextBoxCell controlType = (DataGridViewTextBoxCell)row.Cells["Control Type"];
                        // Have to remove the datasource so that when we are switching between a text box and a combo box we don't get an exception
                        if (row.Cells["Value"] is DataGridViewComboBoxCell)
                        {
                            DataGridViewComboBoxCell c = (DataGridViewComboBoxCell)row.Cells["Value"];
                            // The old combo's DataSource is cleared before the cell is replaced,
                            // so the switch to another cell type does not throw.
                            c.DataSource = null;
                        }

                        if (market.ControlType.Equals(typeof(CheckBox).ToString()))
                        {
                            controlType.Value = "CheckBox";
                            this["Value", e.RowIndex] = new DataGridViewCheckBoxCell();
                        }
                        else if (market.ControlType.Equals(typeof(TextBox).ToString()))
                        {
                            controlType.Value = "TextBox";
                            this["Value", e.RowIndex] = new DataGridViewTextBoxCell();
                        }
                        else if (market.ControlType.Equals(typeof(ComboBox).ToString()))
                        {
                            controlType.Value = "ComboBox";
                            // The new combo cell has no selection, so the user must pick a value
                            // after changing the market.
                            this["Value", e.RowIndex] = new DataGridViewComboBoxCell();

                            DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)this["Value", e.RowIndex];
                            DataTable dt = market.convertMarketNamesToDataTable();
                            cell.DataSource = dt;
                            cell.DisplayMember = "MarketName";
                            cell.ValueMember = "MarketNameID";
                        }
                    }
                }
            }
            catch (Exception)
            {
                //Ignore the errors
            }
            // Runs after the catch-all, so the handler is re-enabled even when an error was
            // swallowed.
            this.allowCellValueChanged = true;
        }

        /// <summary>
        /// Not calling the base method stops the default error dialog and does not raise the
        /// DataError event. Errors such as a combo cell whose value is missing from its list are
        /// silently ignored.
        /// </summary>
        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            //Ignore Events, without this we will get errors when trying to switch to ComboBox value cell as the DataSource is NULL
        }

        public void dgv_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Indexes 1 and 3 are ID and Control Type. Users cannot edit them; only
            // this_cellValueChanged and loadPreset set them.
            if (e.ColumnIndex == 1 || e.ColumnIndex == 3)
                e.Cancel = true;
        }

        public void this_cellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (!this.allowCellMouseUp)
                return;
            this.allowCellMouseUp = false;
            // Committing the edit on mouse-up applies a check box or combo choice at once, so
            // CellValueChanged fires without the user leaving the cell.
            this.EndEdit();
            this.allowCellMouseUp = true;
        }

        public void this_rowAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            if (!this.allowRowAdded)
                return;
            // Whenever the handler gets past the guard, it returns with both flags set to true.
            this.allowRowAdded = false;
            this.allowCellValueChanged = false;
            this.allowRowAdded = true;
            this.allowCellValueChanged = true;
        }

        protected override void Dispose(bool disposing)
        {
            // The container is only released on an explicit Dispose. The base cleanup runs in both
            // cases.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the container that Dispose releases. Until this runs, components stays null.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
