/*
 * A data-grid control for editing billing lines, with five dropdown columns: bill id, CPT, bill
 * description, modifier code and modifier description. The dropdown items come from
 * BillingCollection.BillCollWithInactive. Editing one cell looks up the matching catalog entry and
 * fills in the related cells. The control also converts between grid rows and BillingWrapper
 * lists, and its static helpers parse stored XML into CPT codes or wrappers.
 * ErrorCheckAndCorrectCodes brings rows into line with the catalog, registering unknown codes and
 * then rebuilding the dropdowns. The CellValueChanged handler is detached around every
 * programmatic cell write, so those writes do not start new lookups.
 */
namespace normeto.libs
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using normeto.opti.utilities;
    using System.ComponentModel;
    using System.Data;

    public class BillingGridField : GridField
    {
        /// <summary>
        /// Container that Dispose disposes when it is non-null; InitializeComponent is the only
        /// code that sets it.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Attaches the base class's dirty-state handler and this class's value-change handler.
        /// Columns are built only at run time, so the designer never reads BillingCollection.
        /// </summary>
        public BillingGridField()
        {
            this.CurrentCellDirtyStateChanged += new EventHandler(base.dgv_CurrentCellDirtyStateChanged);
            this.CellValueChanged += new DataGridViewCellEventHandler(this_CellValueChanged);

            if (!RensaFen.DesignMode())
                setup();
        }

        /// <summary>
        /// Calls base.setup first, then adds the five dropdown columns. The first string of each
        /// column (BillId, BillCode, BillDesc, ModCode, ModDesc) is the field name used with
        /// myTable and DataRow access. The second string ("Bill ID", "CPT", ...) is the name the
        /// other methods use with Columns[...] and Cells[...]. In design mode each item list is
        /// null, so no catalog data is loaded.
        /// </summary>
        public override void setup()
        {
            base.setup();

            serialDataGridViewColumn sDGVc = new serialDataGridViewColumn(serialDataGridViewColumn.colType.DROPDOWN, 100, "BillId", "Bill ID", !RensaFen.DesignMode() ? BillingCollection.BillCollWithInactive.BillIdStrList.ToArray() : null, true);
            this.addserialDGVC(sDGVc);

            sDGVc = new serialDataGridViewColumn(serialDataGridViewColumn.colType.DROPDOWN, 100, "BillCode", "CPT", !RensaFen.DesignMode() ? BillingCollection.BillCollWithInactive.BillProcIdStrList.ToArray() : null, true);
            this.addserialDGVC(sDGVc);

            sDGVc = new serialDataGridViewColumn(serialDataGridViewColumn.colType.DROPDOWN, 275, "BillDesc", "Bill Description", !RensaFen.DesignMode() ? BillingCollection.BillCollWithInactive.BillDescStrList.ToArray() : null, true);
            this.addserialDGVC(sDGVc);

            sDGVc = new serialDataGridViewColumn(serialDataGridViewColumn.colType.DROPDOWN, 100, "ModCode", "Modifier Code", !RensaFen.DesignMode() ? BillingCollection.BillCollWithInactive.ModCodeStrList.ToArray() : null, true);
            this.addserialDGVC(sDGVc);

            sDGVc = new serialDataGridViewColumn(serialDataGridViewColumn.colType.DROPDOWN, 275, "ModDesc", "Modifier Description", !RensaFen.DesignMode() ? BillingCollection.BillCollWithInactive.ModDescStrList.ToArray() : null, true);
            this.addserialDGVC(sDGVc);
        }


        /// <summary>
        /// Takes the TBL element, then the DATA element inside it, reads DATA as a table and
        /// returns the non-empty BillCode values in row order. It returns null when the input or
        /// either element is empty. If parsing fails even after the retry, the outer catch returns
        /// an empty array. Example: DATA rows with BillCode "99213" and "" give ["99213"].
        /// </summary>
        public static string[] getCPTcodes(string billgridxml)
        {
            if (string.IsNullOrEmpty(billgridxml))
                return null;

            string tbl = BRIBERO.Utilities.getStrFromXML(billgridxml, "TBL");
            if (string.IsNullOrEmpty(tbl))
                return null;

            string data = BRIBERO.Utilities.getStrFromXML(tbl, "DATA");
            if (string.IsNullOrEmpty(data))
                return null;

            List<string> cptc = new List<string>();

            try
            {
                // BillCode is added before reading, so it is column 0, the column the loop below
                // reads.
                DataTable table = new DataTable("TABLE");
                table.Columns.Add(new DataColumn("BillCode"));

                // The XML text is written into memory and the position is reset to 0, because
                // otherwise ReadXml would start at the end of the stream and read nothing.
                MemoryStream ms = new MemoryStream();
                StreamWriter sw = new StreamWriter(ms);
                try
                {
                    sw.Write(data);
                    sw.Flush();
                    ms.Position = 0L;
                    table.ReadXml(ms);
                    sw.Close();
                    ms.Close();
                }
                catch (Exception)
                {
                    // A failed first read is retried once on the text returned by validateXML. If
                    // the retry also throws, the outer catch is reached with no codes collected.
                    sw.Close();
                    ms.Close();

                    ms = new MemoryStream();
                    sw = new StreamWriter(ms);
                    data = normeto.opti.utilities.Utilities.validateXML(data);
                    sw.Write(data);
                    sw.Flush();
                    ms.Position = 0L;
                    table.ReadXml(ms);
                    sw.Close();
                    ms.Close();
                }

                for (int r = 0; r < table.Rows.Count; r++)
                {
                    // The type test skips DBNull cells, so rows without a BillCode add nothing.
                    if (table.Rows[r][0] is string && !string.IsNullOrEmpty((string)table.Rows[r][0]))
                        cptc.Add((string)table.Rows[r][0]);
                }
            }
            catch (Exception)
            {
            }

            return cptc.ToArray();
        }

        /// <summary>
        /// Delegates to reloadColumns, which rebuilds the dropdown items.
        /// </summary>
        protected void reload()
        {
            this.reloadColumns();
        }

        /// <summary>
        /// Rebuilds the items of the five combo columns from the current BillCollWithInactive
        /// lists, so newly registered codes become selectable. Each named column must be a
        /// DataGridViewComboBoxColumn, or the cast throws.
        /// </summary>
        protected void reloadColumns()
        {
            // Commits any cell being edited before its column's items are replaced.
            this.EndEdit();

            // Detached while the items change so no lookup runs, and reattached after the last
            // column.
            this.CellValueChanged -= new DataGridViewCellEventHandler(this_CellValueChanged);

            var cell = (DataGridViewComboBoxColumn)this.Columns["Bill ID"];
            cell.Items.Clear();
            cell.Items.AddRange(BillingCollection.BillCollWithInactive.BillIdStrList.ToArray());

            cell = (DataGridViewComboBoxColumn)this.Columns["CPT"];
            cell.Items.Clear();
            cell.Items.AddRange(BillingCollection.BillCollWithInactive.BillProcIdStrList.ToArray());

            cell = (DataGridViewComboBoxColumn)this.Columns["Bill Description"];
            cell.Items.Clear();
            cell.Items.AddRange(BillingCollection.BillCollWithInactive.BillDescStrList.ToArray());

            cell = (DataGridViewComboBoxColumn)this.Columns["Modifier Code"];
            cell.Items.Clear();
            cell.Items.AddRange(BillingCollection.BillCollWithInactive.ModCodeStrList.ToArray());

            cell = (DataGridViewComboBoxColumn)this.Columns["Modifier Description"];
            cell.Items.Clear();
            cell.Items.AddRange(BillingCollection.BillCollWithInactive.ModDescStrList.ToArray());

            this.CellValueChanged += new DataGridViewCellEventHandler(this_CellValueChanged);

            this.Refresh();
        }

        /// <summary>
        /// Cancels every data error, such as a cell value missing from its combo items. It does not
        /// call the base method, so no DataError event or error dialog appears.
        /// </summary>
        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Walks myTable rows from last to first and skips rows with an empty CPT. When the catalog
        /// has an entry with the same CPT, the row's id, code and description are overwritten with
        /// the catalog values if any one of them differs. When there is no entry, the code is
        /// registered through addExternalBill. On success the new Billing is added to both sorted
        /// lists of both collections, the dropdowns are rebuilt and the row takes the returned
        /// values. On failure the row is left as it was. Modifier columns are never touched here.
        /// </summary>
        public void ErrorCheckAndCorrectCodes()
        {
            if (this.myTable.Rows.Count < 1)
                return;

            List<Billing> billCodes = BillingCollection.BillCollWithInactive.BillProcidSortedList;

            for (int i = this.myTable.Rows.Count - 1; i >= 0; i--)
            {
                string billid = EvvoNixRow.getStringValueForColumn(this.myTable.Rows[i], "BillId");
                string procid = EvvoNixRow.getStringValueForColumn(this.myTable.Rows[i], "BillCode");
                string desc = EvvoNixRow.getStringValueForColumn(this.myTable.Rows[i], "BillDesc");

                // Serves both as the search key and as the values compared against the match.
                Billing bill = new Billing(billid, procid, desc);

                if (string.IsNullOrEmpty(procid))
                {
                    continue;
                }
                else
                {
                    // Searched with Billing_CompareProcId, the same comparer used when inserting
                    // into the procid lists below.
                    Billing match = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(bill, billCodes, Billing.Billing_CompareProcId());

                    if (match != null)
                    {
                        if (!string.Equals(bill.billid, match.billid) || !string.Equals(bill.procid, match.procid) || !string.Equals(bill.description, match.description))
                        {
                            this.myTable.Rows[i]["BillId"] = match.billid;
                            this.myTable.Rows[i]["BillCode"] = match.procid;
                            this.myTable.Rows[i]["BillDesc"] = match.description;
                        }
                    }
                    else
                    {
                        bool success = false;
                        match = normeto.libs.NORMETOAdmin.Admin.addExternalBill(new Code(billid, procid, desc), out success);
                        if (success)
                        {
                            // Each collection is changed under its own instLockObj. Missing lists
                            // are created before insertion. Both the active-only and the
                            // with-inactive collections are updated, so both see the new code.
                            lock (BillingCollection.BillColl.instLockObj)
                            {
                                if (BillingCollection.BillColl.billIdSortedList == null)
                                    BillingCollection.BillColl.billIdSortedList = new List<Billing>();

                                normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref BillingCollection.BillColl.billIdSortedList, match, Billing.Billing_CompareBillid());

                                if (BillingCollection.BillColl.billProcidSortedList == null)
                                    BillingCollection.BillColl.billProcidSortedList = new List<Billing>();

                                normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref BillingCollection.BillColl.billProcidSortedList, match, Billing.Billing_CompareProcId());
                                BillingCollection.BillColl.reloadCodes(false);
                            }

                            lock (BillingCollection.BillCollWithInactive.instLockObj)
                            {
                                if (BillingCollection.BillCollWithInactive.billIdSortedList == null)
                                    BillingCollection.BillCollWithInactive.billIdSortedList = new List<Billing>();

                                normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref BillingCollection.BillCollWithInactive.billIdSortedList, match, Billing.Billing_CompareBillid());

                                if (BillingCollection.BillCollWithInactive.billProcidSortedList == null)
                                    BillingCollection.BillCollWithInactive.billProcidSortedList = new List<Billing>();

                                normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref BillingCollection.BillCollWithInactive.billProcidSortedList, match, Billing.Billing_CompareProcId());
                                BillingCollection.BillCollWithInactive.reloadCodes(false);
                            }

                            // Rebuilding the dropdowns before writing the row puts the new id,
                            // code and description into the items the row's cells will hold.
                            this.reloadColumns();

                            this.myTable.Rows[i]["BillId"] = match.billid;
                            this.myTable.Rows[i]["BillCode"] = match.procid;
                            this.myTable.Rows[i]["BillDesc"] = match.description;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Detaches itself first because it writes sibling cells, which would raise
        /// CellValueChanged again. The changed column decides the lookup key. A match fills the
        /// related cells; an empty value or no match sets them to empty strings. The bill columns
        /// update only each other, and the modifier columns update only each other.
        /// </summary>
        protected void this_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            this.CellValueChanged -= new DataGridViewCellEventHandler(this_CellValueChanged);

            DataGridViewColumn col = null;
            DataGridViewCell newCol = null;
            DataGridViewCell billId = null;
            DataGridViewCell procId = null;
            DataGridViewCell billDesc = null;
            DataGridViewCell modCode = null;
            DataGridViewCell modDesc = null;

            string strVal = null;

            try
            {
                col = this.Columns[e.ColumnIndex];
                newCol = this.Rows[e.RowIndex].Cells[e.ColumnIndex];
                try
                {
                    // A value that is not a string leaves strVal null, which is then treated like
                    // an empty entry and clears the related cells.
                    strVal = (string)newCol.Value;
                }
                catch (Exception) { }
                billId = this.Rows[e.RowIndex].Cells["Bill ID"];
                procId = this.Rows[e.RowIndex].Cells["CPT"];
                billDesc = this.Rows[e.RowIndex].Cells["Bill Description"];
                modCode = this.Rows[e.RowIndex].Cells["Modifier Code"];
                modDesc = this.Rows[e.RowIndex].Cells["Modifier Description"];
            }
            catch (Exception)
            {
                // Invalid indices, for example a header cell, throw here; the handler is
                // reattached before returning so later edits are still handled.
                this.CellValueChanged += new DataGridViewCellEventHandler(this_CellValueChanged);
                return;
            }

            Billing bill = null;
            Billing match = null;
            Billing_Mod modMatch = null;
            Billing_Mod modifier = null;

            if (col.Name.Equals("Bill ID"))
            {
                //search by bill ID
                if (!string.IsNullOrEmpty(strVal))
                {
                    bill = new Billing();
                    bill.billid = strVal;
                    // Each branch sorts the list by the field it searches on, with the same
                    // comparer it then passes to SearchList_GetFirstMatching.
                    var coll = BillingCollection.BillCollWithInactive.BillIdSortedList;
                    ValneVo.Sort(ref coll, Billing.Billing_CompareBillid());

                    match = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(bill, coll, Billing.Billing_CompareBillid());
                }

                // Example: picking Bill ID "B100" whose entry has procid "99213" sets CPT to
                // "99213" and the description to that entry's text. An unknown id sets both to "".
                procId.Value = (match != null ? match.procid : string.Empty);
                billDesc.Value = (match != null ? match.description : string.Empty);
            }
            else if (col.Name.Equals("CPT"))
            {
                //search by proc ID
                if (!string.IsNullOrEmpty(strVal))
                {
                    bill = new Billing();
                    bill.procid = strVal;
                    var coll = BillingCollection.BillCollWithInactive.BillIdSortedList;
                    ValneVo.Sort(ref coll, Billing.Billing_CompareProcId());

                    match = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(bill, coll, Billing.Billing_CompareProcId());
                }

                billId.Value = (match != null ? match.billid : string.Empty);
                billDesc.Value = (match != null ? match.description : string.Empty);
            }
            else if (col.Name.Equals("Bill Description"))
            {
                //search by bill desc
                if (!string.IsNullOrEmpty(strVal))
                {
                    bill = new Billing();
                    bill.description = strVal;
                    var coll = BillingCollection.BillCollWithInactive.BillIdSortedList;
                    ValneVo.Sort(ref coll, Billing.Billing_CompareDesc());

                    match = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(bill, coll, Billing.Billing_CompareDesc());
                }

                billId.Value = (match != null ? match.billid : string.Empty);
                procId.Value = (match != null ? match.procid : string.Empty);
            }
            else if (col.Name.Equals("Modifier Code"))
            {
                //search by mod Code
                if (!string.IsNullOrEmpty(strVal))
                {
                    modifier = new Billing_Mod();
                    modifier.modifier = strVal;
                    var coll = BillingCollection.BillCollWithInactive.ModList;
                    ValneVo.Sort(ref coll, Billing_Mod.ModCodeCompare());

                    modMatch = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(modifier, coll, Billing_Mod.ModCodeCompare());
                }

                modDesc.Value = (modMatch != null ? modMatch.description : string.Empty);
            }
            else if (col.Name.Equals("Modifier Description"))
            {
                //search by mod desc
                if (!string.IsNullOrEmpty(strVal))
                {
                    modifier = new Billing_Mod();
                    modifier.description = strVal;
                    var coll = BillingCollection.BillCollWithInactive.ModList;
                    ValneVo.Sort(ref coll, Billing_Mod.ModDescCompare());

                    modMatch = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(modifier, coll, Billing_Mod.ModDescCompare());
                }

                modCode.Value = (modMatch != null ? modMatch.modifier : string.Empty);
            }

            this.CellValueChanged += new DataGridViewCellEventHandler(this_CellValueChanged);
        }

        /// <summary>
        /// Ignores negative indices and the placeholder new row. When the grid holds fewer than two
        /// rows, the row is emptied instead of removed. The removingRow event is raised before
        /// removal. If the table row at the same index is already marked Deleted, it is also
        /// removed from the table. Any exception falls back to clearing the row.
        /// </summary>
        public sealed override void removeRow(int row)
        {
            try
            {
                if (row < 0 || this.Rows[row].IsNewRow) return; // dont remove the new row at the bottom
                if (this.Rows.Count < 2)
                {
                    this.clearRow(row);
                    return;
                }
                if (this.removingRow != null) this.removingRow(this.Rows[row], new DataGridViewRowsRemovedEventArgs(row, this.Rows.Count));
                if (this.myTable.Rows.Count > row && this.myTable.Rows[row].RowState == DataRowState.Deleted)
                {
                    this.myTable.Rows.RemoveAt(row);
                }
                this.Rows.RemoveAt(row);
            }
            catch (Exception)
            {
                this.clearRow(row);
            }
        }

        /// <summary>
        /// Sets every cell of the row to null with the handler detached, so clearing does not run
        /// lookups that would write empty strings into sibling cells. An index error is swallowed,
        /// and the handler is reattached either way.
        /// </summary>
        protected void clearRow(int row)
        {
            if (row < 0)
                return;

            this.CellValueChanged -= new DataGridViewCellEventHandler(this_CellValueChanged);
            try
            {
                var workingRow = this.Rows[row];
                foreach (DataGridViewCell cell in workingRow.Cells)
                    cell.Value = null;
            }
            catch (Exception)
            {
            }

            this.CellValueChanged += new DataGridViewCellEventHandler(this_CellValueChanged);
        }


        /// <summary>
        /// Adds a table row for each wrapper whose bill id and modifier pair is not already in the
        /// grid, then skips wrappers with no bill or an empty bill id. rowCodes is captured once
        /// before the loop, so only rows already in the grid count as duplicates; two equal
        /// wrappers in the input are both added.
        /// </summary>
        public void addBillWrapList(List<BillingWrapper> billWrapList)
        {
            if (!ValneVo.NotNullOrEmpty(billWrapList))
                return;

            List<BillingWrapper> rowCodes = null;

            this.getBillWrapList(out rowCodes);

            // Dropdowns are rebuilt before rows are added, so the items reflect the current
            // catalog.
            this.reload();

            this.Refresh();

            List<Billing_Mod> modList = BillingCollection.BillCollWithInactive.ModList;

            ValneVo.Sort(ref modList, Billing_Mod.ModCodeCompare());

            Billing_Mod code = null;
            Billing_Mod match = null;

            foreach (BillingWrapper bWrap in billWrapList)
            {
                if (bWrap.bill == null)
                    continue;

                if (string.IsNullOrEmpty(bWrap.bill.billid))
                    continue;

                bool insert_it = false;

                DataRow newDataRow;

                #region -- Check if contained already: --
                // insert_it ends true only when an existing row has the same bill id and an equal
                // modifier; in that case the wrapper is skipped.
                if (ValneVo.NotNullOrEmpty(rowCodes))
                {
                    foreach (var rowCode in rowCodes)
                    {
                        if (rowCode.bill == null)
                            continue;

                        insert_it = NORMETOString.Equals(bWrap.bill.billid, rowCode.bill.billid, true);

                        if (!insert_it)
                            continue;

                        if (Billing_Mod.Equals(bWrap.mod, rowCode.mod))
                            break;
                        else
                            insert_it = false;
                    }
                }

                if (insert_it)
                    continue;
                #endregion

                // CPT and description are set only when non-empty, and the bill id is not checked
                // against the catalog.
                newDataRow = this.myTable.NewRow();

                newDataRow["BillId"] = bWrap.bill.billid;
                if (!string.IsNullOrEmpty(bWrap.bill.procid)) newDataRow["BillCode"] = bWrap.bill.procid;
                if (!string.IsNullOrEmpty(bWrap.bill.description)) newDataRow["BillDesc"] = bWrap.bill.description;
                this.myTable.Rows.Add(newDataRow);

                if (bWrap.mod == null)
                    continue;

                if (string.IsNullOrEmpty(bWrap.mod.modifier))
                    continue;

                // The modifier is written only if its code is found in ModList, and then with the
                // catalog's code and description. The row is already in the table, so these writes
                // change it in place.
                code = new Billing_Mod();

                code.modifier = bWrap.mod.modifier;

                match = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(code, modList, Billing_Mod.ModCodeCompare());

                if (match == null)
                    continue;

                newDataRow["ModCode"] = match.modifier;
                if (!string.IsNullOrEmpty(match.description)) newDataRow["ModDesc"] = match.description;
            }
        }

        /// <summary>
        /// Builds one wrapper per grid row whose Bill ID matches a catalog entry. The wrapper holds
        /// the catalog Billing, so the row's CPT and description cells are not read. It returns
        /// false with a null list when there are no rows. It returns true only when at least one
        /// wrapper was built. Rows that throw are skipped.
        /// </summary>
        public bool getBillWrapList(out List<BillingWrapper> billWrapList)
        {
            billWrapList = null;
            if (this.Rows == null)
                return false;

            if (this.Rows.Count < 1)
                return false;

            billWrapList = new List<BillingWrapper>();

            List<Billing> billids = BillingCollection.BillCollWithInactive.BillIdSortedList;
            List<Billing_Mod> modList = BillingCollection.BillCollWithInactive.ModList;

            ValneVo.Sort(ref billids, Billing.Billing_CompareBillid());
            ValneVo.Sort(ref modList, Billing_Mod.ModCodeCompare());

            Billing code = null;
            Billing_Mod modCode = null;
            Billing bill = null;
            Billing_Mod mod = null;

            foreach (DataGridViewRow row in this.Rows)
            {
                try
                {
                    BillingWrapper wrap = new BillingWrapper();
                    var cell = row.Cells["Bill ID"];
                    if (cell.Value == null)
                    {
                        continue;
                    }
                    string str = NORMETODataGridView.getCellStrValue(cell);

                    if (string.IsNullOrEmpty(str))
                    {
                        continue;
                    }

                    code = new Billing();
                    code.billid = str;
                    bill = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(code, billids, Billing.Billing_CompareBillid());

                    if (bill == null)
                        continue;

                    // The wrapper is listed before the modifier lookup, so a bill without a known
                    // modifier is still included with a null mod.
                    wrap.bill = bill;
                    billWrapList.Add(wrap);

                    cell = row.Cells["Modifier Code"];
                    if (cell.Value == null)
                    {
                        continue;
                    }

                    str = NORMETODataGridView.getCellStrValue(cell);

                    if (string.IsNullOrEmpty(str))
                    {
                        continue;
                    }

                    modCode = new Billing_Mod();
                    modCode.modifier = str;
                    mod = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(modCode, modList, Billing_Mod.ModCodeCompare());

                    if (mod == null)
                        continue;

                    wrap.mod = mod;
                }
                catch (Exception)
                {
                }
            }

            return ValneVo.NotNullOrEmpty(billWrapList);
        }

        /// <summary>
        /// Unwraps the field and defers to the Field overload; a null wrapper gives false and a
        /// null list.
        /// </summary>
        public static bool getBillWrapList(FieldWrapper fieldWrap, string xml, out List<BillingWrapper> billWrapList)
        {
            billWrapList = null;
            if (fieldWrap == null)
                return false;

            return getBillWrapList(fieldWrap.field, xml, out billWrapList);
        }

        /// <summary>
        /// Reads the element named after field.fid from the XML, loads it into a table and builds
        /// wrappers straight from the stored text without a catalog lookup, so codes missing from
        /// the catalog are kept. Rows with an empty BillId are skipped, and a modifier is attached
        /// only when ModCode is non-empty. Example: a row with BillId "B1" and an empty ModCode
        /// gives a wrapper with that bill and a null mod.
        /// </summary>
        public static bool getBillWrapList(Field field, string xml, out List<BillingWrapper> billWrapList)
        {
            billWrapList = null;
            if (field == null || string.IsNullOrEmpty(xml))
                return false;

            string strData = CNIcomponent.getStrFromXML(xml, field.fid.ToString());

            if (string.IsNullOrEmpty(strData))
                return false;

            DataTable billTable = new DataTable();

            normeto.opti.utilities.Utilities.loadDataTable(strData, ref billTable, false);

            // The table is passed by ref, so it is checked again after loading.
            if (billTable == null)
                return false;

            if (billTable.Rows.Count < 1)
                return false;

            billWrapList = new List<BillingWrapper>();

            foreach (DataRow dr in billTable.Rows)
            {
                string id = EvvoNixRow.getStringValueForColumn(dr, "BillId");
                if (string.IsNullOrEmpty(id))
                    continue;

                string proc = EvvoNixRow.getStringValueForColumn(dr, "BillCode");
                string desc = EvvoNixRow.getStringValueForColumn(dr, "BillDesc");
                string mod = EvvoNixRow.getStringValueForColumn(dr, "ModCode");
                string modDesc = EvvoNixRow.getStringValueForColumn(dr, "ModDesc");

                BillingWrapper wrap = new BillingWrapper();
                billWrapList.Add(wrap);

                Billing bill = new Billing(id, proc, desc);
                wrap.bill = bill;

                if (!string.IsNullOrEmpty(mod))
                {
                    Billing_Mod modCode = new Billing_Mod(mod, modDesc);
                    wrap.mod = modCode;
                }
            }

            return ValneVo.NotNullOrEmpty(billWrapList);
        }

    

        /// <summary>
        /// Disposes the component container, when there is one and disposing is true, before the
        /// base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
