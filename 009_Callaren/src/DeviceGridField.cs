/*
 * Shows an account's device records in an editable grid, one row per device, with code,
 * description, code system, ordered and applied dates, and a column holding the deviceWrapper
 * object behind each row. reload fills myTable either from getDeviceList for acctid or, in
 * read-only mode, from the list passed to the constructor. Edits arrive two ways: the Find Code
 * button opens a CodeFinderPage whose callback codeSet_Target writes the chosen code into the row,
 * and committed row changes reach myTable_RowChanged, which builds or updates the row's
 * deviceWrapper and saves it. Code that writes back into myTable detaches myTable_RowChanged
 * around the write so the row is not saved again. Deleting a row removes the stored file by its
 * FID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using normeto.libs;
using normeto.opti.utilities;
using normeto.opti.uts;
using static normeto.libs.NORMETOAdmin;
using static normeto.libs.LocalSQLCommander;
using static normeto.libs.AuditLog_RecordAction;
using static normeto.opti.utilities.CustomMessageBox;

namespace Callaren
{
    /// <summary>
    /// Both constructors set donotsave; saving in this class is done row by row through
    /// deviceWrapper.save() in myTable_RowChanged.
    /// </summary>
    public class DeviceGridField : DatedGridField
    {
        /// <summary>
        /// Account whose devices reload fetches and which every saved deviceWrapper is stamped
        /// with.
        /// </summary>
        private int acctid;
        /// <summary>
        /// Source of rows only when the grid is read-only; the one-argument constructor passes null
        /// and read-only false.
        /// </summary>
        private List<deviceWrapper> deviceWrapList;

        public int Acctid { get => acctid; set => acctid = value; }

        /// <summary>
        /// Attaches RowChanged and CellContentClick with no read-only check, and leaves acctid at 0
        /// until the Acctid setter is used.
        /// </summary>
        public DeviceGridField() : base(true)
        {
            donotsave = true;
            dontdisplaycolor = true;
            should_displayDetails = true;
            myTable.RowChanged += new System.Data.DataRowChangeEventHandler(myTable_RowChanged);
            CellContentClick += this_CellContentClick;
            // Columns need NORMETOAdmin.Admin and runtime services, so the designer gets an empty
            // grid.
            if (!RensaFen.DesignMode())
                setup();
        }
        /// <summary>
        /// Editable grid with no preset list, so reload queries the account's devices itself.
        /// </summary>
        public DeviceGridField(int acctid) : this(acctid, null, false) { }
        /// <summary>
        /// Handlers are attached only when not read-only, so a read-only grid neither saves edits
        /// nor opens the code finder.
        /// </summary>
        public DeviceGridField(int acctid, List<deviceWrapper> deviceWrapList, bool readOnly) : base(true, true, readOnly)
        {
            donotsave = true;
            this.acctid = acctid;
            this.deviceWrapList = deviceWrapList;
            if (!this.readOnly)
            {
                myTable.RowChanged += new System.Data.DataRowChangeEventHandler(myTable_RowChanged);
                CellContentClick += this_CellContentClick;
            }
            if (!RensaFen.DesignMode())
                setup();
        }

        /// <summary>
        /// When NORMETOAdmin.Admin is null nothing runs here, not even base.setup().
        /// </summary>
        public override void setup()
        {
            if (NORMETOAdmin.Admin != null)
            {
                base.setup();
                serialDataGridViewColumn serialDGVC = null;
                // FID has width 0, so the record id rides along in each row without visible width.
                serialDGVC = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 0, "FID", "FID", string.Empty, false);
                addserialDGVC(serialDGVC);
                serialDGVC = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 50, "Code", "Code", string.Empty, false);
                addserialDGVC(serialDGVC);
                serialDGVC = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 150, "Description", "Description", string.Empty, false);
                addserialDGVC(serialDGVC);
                serialDGVC = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 50, "Code System", "Code System", string.Empty, false);
                addserialDGVC(serialDGVC);
                // Button column; this_CellContentClick recognises a click on it by the column name
                // "Find Code".
                serialDGVC = new serialDataGridViewColumn(serialDataGridViewColumn.colType.BUTTON, 75, "Find Code", "Find Code", "Find Code", true);
                addserialDGVC(serialDGVC);
                // This format must match the one reload writes and myTable_RowChanged parses; a
                // time of 14:05 shows as 2:05 PM.
                serialDGVC = new serialDataGridViewColumn(serialDataGridViewColumn.colType.DATE_NULLABLE, 170, "Ordered Date", "Ordered Date", string.Empty, true) { dateFormat = "MM/dd/yyyy h:mm tt" };
                addserialDGVC(serialDGVC);
                serialDGVC = new serialDataGridViewColumn(serialDataGridViewColumn.colType.DATE_NULLABLE, 170, "Applied Date", "Applied Date", string.Empty, true) { dateFormat = "MM/dd/yyyy h:mm tt" };
                addserialDGVC(serialDGVC);
                // Typed column holding the deviceWrapper object itself, so a later edit updates
                // that same wrapper instead of building a new one.
                serialDGVC = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 0, "deviceWrapper", "deviceWrapper", null, typeof(deviceWrapper), null, null, false);
                addserialDGVC(serialDGVC);
            }
        }
        /// <summary>
        /// RowChanged is detached while filling so that adding rows does not trigger saves, then
        /// reattached; read-only grids never had it attached, hence the same guard at both ends.
        /// </summary>
        public void reload()
        {
            if (!readOnly)
                myTable.RowChanged -= new System.Data.DataRowChangeEventHandler(myTable_RowChanged);
            myTable.Rows.Clear();

            // aw receives audit data from getDeviceList, which convertAndAdd records as a View
            // action.
            List<deviceWrapper> resultList = null;
            AddWrapper aw = null;
            if (!readOnly)
            {
                resultList = deviceWrapper.DataHandler.DataHandlerProp.getDeviceList(acctid, true, out aw);
                convertAndAdd(aw, DataActionType.View, "Displaying Device in grid");
            }
            else
                resultList = deviceWrapList;

            // A null or empty list leaves the table cleared.
            if (ValneVo.NotNullOrEmpty(resultList))
            {
                foreach (deviceWrapper deviceWrap in resultList)
                {
                    DataRow row = myTable.NewRow();
                    row["FID"] = deviceWrap.fid.ToString();
                    // A wrapper without MrDevice still gets a row with only its FID, and its
                    // deviceWrapper cell stays empty, so a later edit of that row starts a fresh
                    // wrapper.
                    if (deviceWrap.MrDevice != null)
                    {
                        if (deviceWrap.MrDevice.code != null)
                        {
                            if (deviceWrap.MrDevice.code.CodeStr != null)
                                row["Code"] = deviceWrap.MrDevice.code.CodeStr;
                            if (deviceWrap.MrDevice.code.Description != null)
                                row["Description"] = deviceWrap.MrDevice.code.Description;
                            if (deviceWrap.MrDevice.code.CodeSystem != null)
                                row["Code System"] = deviceWrap.MrDevice.code.CodeSystem;
                        }
                        // Null dates leave the cell unset rather than writing an empty string.
                        if (deviceWrap.MrDevice.orderedDateTime.HasValue)
                            row["Ordered Date"] = deviceWrap.MrDevice.orderedDateTime?.ToString("MM/dd/yyyy h:mm tt");
                        if (deviceWrap.MrDevice.appliedDateTime.HasValue)
                            row["Applied Date"] = deviceWrap.MrDevice.appliedDateTime?.ToString("MM/dd/yyyy h:mm tt");
                        row["deviceWrapper"] = deviceWrap;
                    }
                    myTable.Rows.Add(row);
                }
            }
            if (!readOnly)
                myTable.RowChanged += new System.Data.DataRowChangeEventHandler(myTable_RowChanged);
        }

        private void this_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks report RowIndex -1 and are ignored.
            if (e.RowIndex >= 0)
            {
                if (Columns[e.ColumnIndex].Name.Equals("Find Code"))
                {
                    List<DataRetrievalWrapper> findCodeWrapperList = null;
                    // Builds one value-set lookup per file from get_Cqm_ValueSets_FileList, all
                    // limited to the same single value-set identifier; the list is passed by ref
                    // since it starts as null.
                    foreach (FileName vsFile in get_Cqm_ValueSets_FileList())
                    {
                        DataRetrievalWrapper wrapper = new DataRetrievalWrapper(vsFile, TableName.cqmValueSetCodes, new List<string>() { "2.16.840.1.113883.3.464.1003.118.12.1300" });
                        ValneVo.Add(ref findCodeWrapperList, wrapper);
                    }
                    List<normeto.libs.CodeType.GarteLix_Db_Code_Tables> findCodeSourceTypeCodeTableList = null;
                    List<normeto.libs.CodeType.Type> findCodeType = null;
                    // The clicked cell travels as a Point (X = column, Y = row) and comes back as
                    // e.wrapper.location in codeSet_Target, which uses it to find the row to fill.
                    CodeFinderPage codeFinder = new CodeFinderPage(codeSet_Target, findCodeSourceTypeCodeTableList, findCodeType, findCodeWrapperList, new List<UmlsCodeFinder.CodeSystems>() { UmlsCodeFinder.CodeSystems.All }, new Point(e.ColumnIndex, e.RowIndex));
                    codeFinder.ShowDialog();
                    // After the dialog closes, blank Ordered Date and Applied Date cells of the
                    // current row are set to NORMETOClock.getNow(); note this uses CurrentCell's
                    // row, not e.RowIndex.
                    CalendarCell orderedDateCell = this["Ordered Date", CurrentCell.RowIndex] as CalendarCell;
                    if (orderedDateCell == null)
                        orderedDateCell = new CalendarCell();
                    if (orderedDateCell.Value == null || string.IsNullOrEmpty(orderedDateCell.Value.ToString()))
                        orderedDateCell.Value = NORMETOClock.getNow();

                    CalendarCell appliedDateCell = this["Applied Date", CurrentCell.RowIndex] as CalendarCell;
                    if (appliedDateCell == null)
                        appliedDateCell = new CalendarCell();
                    if (appliedDateCell.Value == null || string.IsNullOrEmpty(appliedDateCell.Value.ToString()))
                        appliedDateCell.Value = NORMETOClock.getNow();
                }
            }
        }
        private void codeSet_Target(object sender, CodeSetEventArgs e)
        {
            // Selections without a code string are ignored.
            if (e.wrapper != null && e.wrapper.code != null && !string.IsNullOrEmpty(e.wrapper.code.CodeStr))
            {
                Code code = e.wrapper.code;
                // location.Value relies on the finder handing back the Point given to it; Y picks
                // the row, X the column.
                DataGridViewCell cell = Rows[e.wrapper.location.Value.Y].Cells[e.wrapper.location.Value.X];
                DataRow newColumns = null;
                bool dataChanged = false;
                // Bound rows are written through the DataRow. dataChanged compares only code and
                // code system, so a description-only difference does not count; the same code
                // under another system does.
                if (cell.OwningRow.DataBoundItem != null && cell.OwningRow.DataBoundItem is DataRowView)
                {
                    newColumns = ((DataRowView)cell.OwningRow.DataBoundItem).Row;
                    dataChanged = !string.Equals(newColumns.getStringValueForColumn("Code"), code.CodeStr) || !string.Equals(newColumns.getStringValueForColumn("Code System"), code.CodeSystem);

                    newColumns["Code"] = code.CodeStr;
                    newColumns["Description"] = code.Description;
                    newColumns["Code System"] = code.CodeSystem;
                }
                else
                {
                    // Unbound rows have their cells set directly and always count as changed.
                    dataChanged = true;
                    DataGridViewCell codeCell = Rows[e.wrapper.location.Value.Y].Cells["Code"];
                    codeCell.Value = code.CodeStr;
                    DataGridViewCell descriptionCell = Rows[e.wrapper.location.Value.Y].Cells["Description"];
                    descriptionCell.Value = code.Description;
                    DataGridViewCell codeSystemCell = Rows[e.wrapper.location.Value.Y].Cells["Code System"];
                    codeSystemCell.Value = code.CodeSystem;
                }
                // Committing the binding-source edit can raise myTable_RowChanged and so save the
                // row; the dirty-notify and EndEdit pair then close any in-cell edit.
                bs.EndEdit();

                NotifyCurrentCellDirty(true);
                EndEdit();
                NotifyCurrentCellDirty(false);

                // TextChanged listeners are told only when code or code system actually differs.
                if (dataChanged)
                    OnTextChanged(null);
            }
        }
        private void myTable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (myTable.Rows.Count < 1)
                return;

            // Compares references so only rows still in myTable are handled; a row already removed
            // from the table is skipped.
            bool isMutable = false;
            foreach (DataRow r in myTable.Rows)
            {
                if (row != r)
                    continue;
                isMutable = true;
                break;
            }

            if (!isMutable)
                return;

            // Empty or unparseable FID yields 0 and negatives are clamped: "" gives 0, "-3" gives
            // 0, "42" gives 42.
            int fid = 0;
            string fidStr = row.getStringValueForColumn("FID");
            int.TryParse(fidStr, out fid);
            if (fid < 0)
                fid = 0;
            // A row with an empty Date cell is not saved; the else branch stamps today's date
            // through format() with the handler detached, so saving waits for the row's next
            // change.
            DateTime startDate = DateTime.Today;
            if (!string.IsNullOrEmpty(row["Date"].ToString()))
            {
                // If parsing fails, TryParse leaves startDate as DateTime.MinValue, not Today.
                DateTime.TryParse(row["Date"].ToString(), out startDate);

                string codeStr = row.getStringValueForColumn("Code");
                // Without a code nothing is saved.
                if (!string.IsNullOrEmpty(codeStr))
                {
                    string valueSet = null;
                    deviceWrapper orgDvWrapper = row.getValueForColumn<deviceWrapper>("deviceWrapper");
                    if (orgDvWrapper != null && orgDvWrapper.MrDevice != null && orgDvWrapper.MrDevice.code != null)
                        valueSet = orgDvWrapper.MrDevice.code.ValueSet;

                    // A row entered by the user without a stored wrapper gets a new deviceWrapper
                    // and MedRecDevice.
                    if (orgDvWrapper == null)
                        orgDvWrapper = new deviceWrapper();
                    if (orgDvWrapper.MrDevice == null)
                        orgDvWrapper.MrDevice = new MedRecDevice();

                    string codeDescription = row.getStringValueForColumn("Description");
                    string codeSystem = row.getStringValueForColumn("Code System");
                    SelectableItem item = new SelectableItem(codeStr, codeDescription, codeSystem, valueSet, null);
                    Code code = new Code(codeStr, codeDescription, null, codeSystem, null, null);

                    string orderedDateStr = row.getStringValueForColumn("Ordered Date");
                    // Parsed with the same format the columns display, so dates written by reload
                    // read back unchanged.
                    DateTime? orderedDate = DateTimeHelpers.Parse(orderedDateStr, "MM/dd/yyyy h:mm tt");

                    string appliedDateStr = row.getStringValueForColumn("Applied Date");
                    DateTime? appliedDate = DateTimeHelpers.Parse(appliedDateStr, "MM/dd/yyyy h:mm tt");

                    // The wrapper from the row is edited in place, so the object in the
                    // deviceWrapper cell is the one saved.
                    deviceWrapper wrapper = orgDvWrapper;
                    wrapper.acctid = acctid;
                    wrapper.filenumber = 25;
                    wrapper.MrDevice.code = code;
                    wrapper.MrDevice.date = startDate;
                    wrapper.MrDevice.orderedDateTime = orderedDate;
                    wrapper.MrDevice.appliedDateTime = appliedDate;
                    wrapper.fid = fid;
                    // save() can assign the fid; a changed value is copied back into FID below.
                    wrapper.save();

                    bool textChange = true;
                    // textChange stays true when FID is not a string, forcing the write; otherwise
                    // it is true only when the saved fid differs, for example "0" before and 57
                    // after.
                    if (row != null && !(row["FID"] is DBNull) && row["FID"] is string)
                        textChange = !string.Equals(wrapper.fid.ToString(), (string)row["FID"]);
                    if (textChange)
                    {
                        // Detached so writing FID does not re-enter this handler and save again.
                        myTable.RowChanged -= myTable_RowChanged;
                        row["FID"] = wrapper.fid.ToString();
                        myTable.RowChanged += myTable_RowChanged;
                    }

                    // The wrapper is always written back, so a newly created one is kept for the
                    // row's later edits.
                    myTable.RowChanged -= myTable_RowChanged;
                    row["deviceWrapper"] = wrapper;
                    myTable.RowChanged += myTable_RowChanged;
                }
            }
            else
            {
                myTable.RowChanged -= myTable_RowChanged;
                row["Date"] = format(startDate);
                myTable.RowChanged += myTable_RowChanged;
            }
        }
        protected override void displayDetails(object sender, EventArgs e)
        {
            // Shows the first selected row's wrapper: its code with value set, then each
            // translation code followed by a blank line, or "Not Set" where missing.
            if (disposalStarted)
                return;
            DataGridViewSelectedRowCollection rows = SelectedRows;
            if (rows == null || rows.Count < 1)
                return;
            DataGridViewRow row = rows[0];
            if (row.DataBoundItem == null || !(row.DataBoundItem is DataRowView))
                return;
            DataRowView drv = (DataRowView)row.DataBoundItem;
            if (drv.Row == null)
                return;
            DataRow dr = drv.Row;
            deviceWrapper deviceWrap = dr.getValueForColumn<deviceWrapper>("deviceWrapper");
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("Device (Code):").Append(Environment.NewLine);
            if (deviceWrap != null && deviceWrap.MrDevice != null && deviceWrap.MrDevice.code != null)
            {
                sb.Append("\t").Append("Code: ").Append(!string.IsNullOrEmpty(deviceWrap.MrDevice.code.CodeStr) ? deviceWrap.MrDevice.code.CodeStr : string.Empty).Append(Environment.NewLine);
                sb.Append("\t").Append("Description: ").Append(!string.IsNullOrEmpty(deviceWrap.MrDevice.code.Description) ? deviceWrap.MrDevice.code.Description : string.Empty).Append(Environment.NewLine);
                sb.Append("\t").Append("CodeSystem: ").Append(!string.IsNullOrEmpty(deviceWrap.MrDevice.code.CodeSystem) ? deviceWrap.MrDevice.code.CodeSystem : string.Empty).Append(Environment.NewLine);
                sb.Append("\t").Append("ValueSet: ").Append(!string.IsNullOrEmpty(deviceWrap.MrDevice.code.ValueSet) ? deviceWrap.MrDevice.code.ValueSet : string.Empty).Append(Environment.NewLine);
            }
            else
                sb.Append("\t").Append("Not Set");
            sb.Append(Environment.NewLine);
            sb.Append("Translation Codes:").Append(Environment.NewLine);
            if (deviceWrap != null && deviceWrap.MrDevice != null && ValneVo.NotNullOrEmpty(deviceWrap.MrDevice.TranslationCodeList))
            {
                for (int d = 0; d < deviceWrap.MrDevice.TranslationCodeList.Count; d++)
                {
                    Code code = deviceWrap.MrDevice.TranslationCodeList[d];
                    sb.Append("\t").Append("Code: ").Append(!string.IsNullOrEmpty(code.CodeStr) ? code.CodeStr : string.Empty).Append(Environment.NewLine);
                    sb.Append("\t").Append("Description: ").Append(!string.IsNullOrEmpty(code.Description) ? code.Description : string.Empty).Append(Environment.NewLine);
                    sb.Append("\t").Append("CodeSystem: ").Append(!string.IsNullOrEmpty(code.CodeSystem) ? code.CodeSystem : string.Empty).Append(Environment.NewLine);
                    sb.Append(Environment.NewLine);
                }
            }
            else
            {
                sb.Append("\t").Append("Not Set");
                sb.Append(Environment.NewLine);
            }
            CustomMessageBox.ShowBox("Details", sb.ToString(), false);
        }

        /// <summary>
        /// Only rows with a positive FID remove a stored file; unsaved rows (FID 0), read-only
        /// grids and a failed index lookup return silently.
        /// </summary>
        protected override void removeRowExtended(int rowIndex)
        {
            if (disposalStarted)
                return;
            if (readOnly)
                return;

            DataRow r = null;
            try
            {
                // rowIndex indexes the bound DataTable's Rows; any exception is swallowed and
                // leaves r null.
                r = ((DataTable)((BindingSource)DataSource).DataSource).Rows[rowIndex];
            }
            catch (Exception) { }
            int fid = 0;
            if (r != null)
            {
                string fidStr = r.getStringValueForColumn("FID");
                int.TryParse(fidStr, out fid);
            }
            if (fid <= 0)
                return;
            NORMETOAdmin.Admin.removeEHRFile(fid, DataViewType.Device);
        }

        /// <summary>
        /// Old serialized tables are ignored by this grid.
        /// </summary>
        public override void addOldData(DateTime date, string serializedDataTable) { }

        /// <summary>
        /// Releases the components container before the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Creates the empty components container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
