/*
 * Shows an account's implantable device records as grid rows and lets the user open one in an edit
 * dialog. reload fetches the records for acctid, logs the view, and flattens each record and its
 * device lookup result into one DataTable row, keyed by the stored file id in the FID column.
 * Clicking a row's Set button reads that FID back, loads and deserializes the stored file, passes
 * it to implantableDevice_Add, and refills the grid after an OK. Removing a row deletes the stored
 * file with the same FID. Columns exist only after setup has run with NORMETOAdmin.Admin set, and
 * reload and both handlers look cells up by those column names.
 */
using normeto.libs;
using normeto.opti.utilities;
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;


namespace Callaren
{
    public class ImplantableDeviceGridField : DatedGridField
    {
        /// <summary>
        /// Account id passed to the record fetch in reload and to every wrapper built for the
        /// dialog; it stays 0 until the constructor or the Acctid property sets it.
        /// </summary>
        private int acctid;

        public int Acctid
        {
            get { return acctid; }
            set { acctid = value; }
        }

        private System.ComponentModel.IContainer components = null;

        public ImplantableDeviceGridField()
            : base(true)
        {
            this.donotsave = true;
            // Handlers are attached before setup runs; reload detaches and reattaches the
            // RowChanged handler around its fill.
            this.myTable.RowChanged += new DataRowChangeEventHandler(myTable_RowChanged);
            this.CellContentClick += new DataGridViewCellEventHandler(this_CellContentClick);
            this.CellValueChanged += new DataGridViewCellEventHandler(this_CellValueChanged);

            // Columns are only built at run time, so the designer never calls into NORMETOAdmin.
            if (!RensaFen.DesignMode())
                this.setup();
        }

        /// <summary>
        /// Chains to the parameterless constructor, so setup has already run when acctid is stored;
        /// setup does not read acctid.
        /// </summary>
        public ImplantableDeviceGridField(int acctid)
            : this()
        {
            this.acctid = acctid;
        }

        /// <summary>
        /// Columns are added only when NORMETOAdmin.Admin exists. Their names are the keys that reload,
        /// the Set click handler and removeRowExtended use, so renaming one breaks those lookups.
        /// </summary>
        public override void setup()
        {
            if (NORMETOAdmin.Admin != null)
            {
                base.setup();
                serialDataGridViewColumn serialDGVC = null;

                serialDGVC = new serialDataGridViewColumn(
                    serialDataGridViewColumn.colType.TEXT, 0, "FID", "FID", string.Empty, false);
                this.addserialDGVC(serialDGVC);

                serialDGVC = new serialDataGridViewColumn(
                    serialDataGridViewColumn.colType.TEXT, 100, "Status", "Status", string.Empty, false);
                this.addserialDGVC(serialDGVC);

                serialDGVC = new serialDataGridViewColumn(
                    serialDataGridViewColumn.colType.TEXT, 100, "StartDate", "Start Date", string.Empty, false);
                serialDGVC.dateFormat = "MM/dd/yyyy";
                this.addserialDGVC(serialDGVC);

                serialDGVC = new serialDataGridViewColumn(
                    serialDataGridViewColumn.colType.TEXT, 100, "EndDate", "End Date", string.Empty, false);
                serialDGVC.dateFormat = "MM/dd/yyyy";
                this.addserialDGVC(serialDGVC);

                serialDGVC = new serialDataGridViewColumn(
                    serialDataGridViewColumn.colType.TEXT, 150, "Description", "Description-GMDN", string.Empty, false);
                this.addserialDGVC(serialDGVC);

                serialDGVC = new serialDataGridViewColumn(
                    serialDataGridViewColumn.colType.BUTTON, 50, "Set", "Set", "Set", true);
                this.addserialDGVC(serialDGVC);

                serialDGVC = new serialDataGridViewColumn(
                    serialDataGridViewColumn.colType.TEXT, 150, "BrandName", "Brand Name", string.Empty, false);
                this.addserialDGVC(serialDGVC);

                serialDGVC = new serialDataGridViewColumn(
                    serialDataGridViewColumn.colType.TEXT, 150, "VersionModelNumber", "Version or Model Number", 
                    string.Empty, false);
                this.addserialDGVC(serialDGVC);

                serialDGVC = new serialDataGridViewColumn(
                    serialDataGridViewColumn.colType.TEXT, 150, "CompanyName", "Company Name", string.Empty, false);
                this.addserialDGVC(serialDGVC);

                serialDGVC = new serialDataGridViewColumn(
                    serialDataGridViewColumn.colType.TEXT, 150, "DI", "Device Identifier", string.Empty, false);
                this.addserialDGVC(serialDGVC);

                serialDGVC = new serialDataGridViewColumn(
                    serialDataGridViewColumn.colType.TEXT, 250, "UDI", "UDI", string.Empty, false);
                this.addserialDGVC(serialDGVC);

                serialDGVC = new serialDataGridViewColumn(
                    serialDataGridViewColumn.colType.TEXT, 100, "LotBatch", "Lot-Batch", string.Empty, false);
                this.addserialDGVC(serialDGVC);

                serialDGVC = new serialDataGridViewColumn(
                    serialDataGridViewColumn.colType.TEXT, 100, "SerialNumber", "Serial Number", string.Empty, false);
                this.addserialDGVC(serialDGVC);

                serialDGVC = new serialDataGridViewColumn(
                    serialDataGridViewColumn.colType.TEXT, 100, "NRL", "Contains NRL", string.Empty, false);
                this.addserialDGVC(serialDGVC);

                serialDGVC = new serialDataGridViewColumn(
                    serialDataGridViewColumn.colType.TEXT, 100, "HCTP", "HCTP", string.Empty, false);
                this.addserialDGVC(serialDGVC);

                serialDGVC = new serialDataGridViewColumn(
                    serialDataGridViewColumn.colType.TEXT, 250, "MriSafety", "MRI Safety Info", string.Empty, false);
                this.addserialDGVC(serialDGVC);
            }
        }

        private void this_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for header clicks, so only data rows in the Set column open the
            // dialog.
            if (e.RowIndex >= 0 && Columns[e.ColumnIndex].Name.Equals("Set"))
            {
                // FID is created as a TEXT column, hence the cast; reload writes the file id there
                // as a string.
                DataGridViewTextBoxCell txt = (DataGridViewTextBoxCell)Rows[e.RowIndex].Cells["FID"];
                Int32 fid = 0;
                if (txt.Value != null && txt.Value is String)
                {
                    string fidStr = (string)txt.Value;
                    // TryParse leaves fid at 0 for an empty or unparsable value, which then takes
                    // the same path as a row with no stored file.
                    Int32.TryParse(fidStr, out fid);
                }

                implantableDeviceWrapper wrap = null;
                // A positive fid loads the stored file, turns its bytes into text and deserializes
                // the device record; the file's fid and date are copied onto the wrapper.
                if (fid > 0)
                {                    
                    normeto.libs.AuditLog_RecordAction.AddWrapper log = null;
                    File file = NORMETOAdmin.Admin.getEHRFile(fid, out log);
                    if (file != null)
                    {
                        MedRecImplantableDevice skin = 
                            NORMETOAdmin.Deserialize<MedRecImplantableDevice>(normeto.libs.Wrapper.ByteArrayToStr(file.data), true);

                        wrap = new implantableDeviceWrapper(skin, acctid, null);
                        wrap.fid = file.fid;
                        wrap.date = file.date;
                    }
                }

                // With no fid or no file found, the dialog gets a wrapper with a null record for
                // this account.
                if(wrap == null)
                    wrap = new implantableDeviceWrapper(null, acctid, null);

                implantableDevice_Add dlg = new implantableDevice_Add(wrap);
                // Cancel, or an OK that leaves no wrapper, returns with the grid untouched.
                if (dlg.ShowDialog() != DialogResult.OK || dlg.ImplantableDeviceWrap == null)
                    return;

                // Pending edits are committed through the binding source and the grid before
                // reload clears and refills myTable.
                bs.EndEdit();
                this.NotifyCurrentCellDirty(true);
                this.EndEdit();
                this.NotifyCurrentCellDirty(false);

                // Passes false, so the refill skips records whose status code is "1".
                this.reload(false);

                // Raises the grid's TextChanged so listeners learn that the data changed after the
                // dialog returned OK.
                this.OnTextChanged(null);
            }
        }

        private void this_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// With showInactive false, records whose statusCode equals "1" are skipped; a record with
        /// no MrImplantableDevice is always kept and fills only its FID cell.
        /// </summary>
        public void reload(bool showInactive)
        {
            // The handler stays detached while rows are cleared and added, so it does not fire for
            // each row. A new delegate can remove the old one because delegates compare by target
            // and method.
            this.myTable.RowChanged -= new DataRowChangeEventHandler(myTable_RowChanged);
            this.myTable.Rows.Clear();

            normeto.libs.AuditLog_RecordAction.AddWrapper log = null;
            var wrappers = implantableDeviceWrapper.DataHandler.DataHandlerProp.getImplantableDeviceList(acctid, true, out log);
            // The audit log returned by the fetch is recorded as a View action.
            AuditLog_RecordAction.convertAndAdd2(log, NORMETOAdmin.DataActionType.View, "Displaying", "in Grid");
            
            // A null or empty list leaves the table empty.
            if (ValneVo.NotNullOrEmpty(wrappers))
            {
                foreach (var wrap in wrappers)
                {
                    if (!showInactive && wrap.MrImplantableDevice != null && string.Equals(wrap.MrImplantableDevice.statusCode, "1"))
                        continue;

                    DataRow row = this.myTable.NewRow();
                    // Stored as text; the Set handler and removeRowExtended parse it back with
                    // Int32.TryParse.
                    row["FID"] = wrap.fid.ToString();

                    if (wrap.MrImplantableDevice != null)
                    {
                        if(wrap.MrImplantableDevice.statusCode != null)
                            row["Status"] = SelectableItem.getText(SelectableItem.status, wrap.MrImplantableDevice.statusCode);

                        if(wrap.MrImplantableDevice.startDateTime.HasValue)
                            row["StartDate"] = wrap.MrImplantableDevice.startDateTime.Value.ToString("MM/dd/yyyy");
                        if(wrap.MrImplantableDevice.endDateTime.HasValue)
                            row["EndDate"] = wrap.MrImplantableDevice.endDateTime.Value.ToString("MM/dd/yyyy");

                        // Lot and serial are written only when non-empty, while DI and UDI below
                        // are written whenever they are non-null, so an empty DI or UDI string is
                        // still copied in.
                        if (wrap.MrImplantableDevice.implantableDevice != null && !string.IsNullOrEmpty(wrap.MrImplantableDevice.implantableDevice.lotNumber))
                            row["LotBatch"] = wrap.MrImplantableDevice.implantableDevice.lotNumber;
                        if (wrap.MrImplantableDevice.implantableDevice != null && !string.IsNullOrEmpty(wrap.MrImplantableDevice.implantableDevice.serialNumber))
                            row["SerialNumber"] = wrap.MrImplantableDevice.implantableDevice.serialNumber;

                        if (wrap.MrImplantableDevice.implantableDevice != null)
                        {
                            if(wrap.MrImplantableDevice.implantableDevice.deviceIdentifier != null)
                                row["DI"] = wrap.MrImplantableDevice.implantableDevice.deviceIdentifier;

                            if(wrap.MrImplantableDevice.implantableDevice.udi != null)
                                row["UDI"] = wrap.MrImplantableDevice.implantableDevice.udi;

                            if (wrap.MrImplantableDevice.implantableDevice.lookupResult != null)
                            {
                                // Joins each term's name and definition with " - ", skipping empty
                                // parts and terms where both are empty; terms (Name "A", Def "B")
                                // and (Name "", Def "C") give "A - B - C".
                                StringBuilder gmdnSb = new StringBuilder();
                                if (NORMETOArray.NotNullOrEmpty(wrap.MrImplantableDevice.implantableDevice.lookupResult.gmdnTerms))
                                {
                                    for (int i = 0; i < wrap.MrImplantableDevice.implantableDevice.lookupResult.gmdnTerms.Length; ++i)
                                    {
                                        normeto.libs.AccessGudidWS.Lookup.gudidDeviceGmdnTermsGmdn term =
                                            wrap.MrImplantableDevice.implantableDevice.lookupResult.gmdnTerms[i];
                                        if (string.IsNullOrEmpty(term.gmdnPTName) && string.IsNullOrEmpty(term.gmdnPTDefinition))
                                            continue;

                                        if (!string.IsNullOrEmpty(term.gmdnPTName))
                                        {
                                            // A separator is added only after earlier text, so the
                                            // result never starts with " - ".
                                            if (gmdnSb.Length > 0)
                                                gmdnSb.Append(" - ");
                                            gmdnSb.Append(term.gmdnPTName);
                                        }

                                        if (!string.IsNullOrEmpty(term.gmdnPTDefinition))
                                        {
                                            if (gmdnSb.Length > 0)
                                                gmdnSb.Append(" - ");
                                            gmdnSb.Append(term.gmdnPTDefinition);
                                        }
                                    }
                                }
                                // Written even when no term added text, so Description is an empty
                                // string whenever a lookup result exists; without a lookup result
                                // the cell stays unset.
                                row["Description"] = gmdnSb.ToString();

                                if (wrap.MrImplantableDevice.implantableDevice.lookupResult.brandName != null)
                                    row["BrandName"] = wrap.MrImplantableDevice.implantableDevice.lookupResult.brandName;
                                if (wrap.MrImplantableDevice.implantableDevice.lookupResult.versionModelNumber != null)
                                    row["VersionModelNumber"] = wrap.MrImplantableDevice.implantableDevice.lookupResult.versionModelNumber;
                                if (wrap.MrImplantableDevice.implantableDevice.lookupResult.companyName != null)
                                    row["CompanyName"] = wrap.MrImplantableDevice.implantableDevice.lookupResult.companyName;

                                // HCTP, MRI safety and NRL come only from the lookup result and
                                // are written only when non-empty.
                                if (!string.IsNullOrEmpty(wrap.MrImplantableDevice.implantableDevice.lookupResult.deviceHCTP))
                                    row["HCTP"] = wrap.MrImplantableDevice.implantableDevice.lookupResult.deviceHCTP;
                                if (!string.IsNullOrEmpty(wrap.MrImplantableDevice.implantableDevice.lookupResult.MRISafetyStatus))
                                    row["MriSafety"] = wrap.MrImplantableDevice.implantableDevice.lookupResult.MRISafetyStatus;
                                if (!string.IsNullOrEmpty(wrap.MrImplantableDevice.implantableDevice.lookupResult.labeledContainsNRL))
                                    row["NRL"] = wrap.MrImplantableDevice.implantableDevice.lookupResult.labeledContainsNRL;
                            }
                        }
                    }

                    this.myTable.Rows.Add(row);
                }
            }

            this.myTable.RowChanged += new DataRowChangeEventHandler(myTable_RowChanged);
        }

        private void myTable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
        }

        /// <summary>
        /// Deletes the stored file behind a removed row. The row is taken by rowIndex from the
        /// DataTable under the BindingSource that serves as the grid's DataSource; any exception
        /// there leaves row null, and then nothing is deleted.
        /// </summary>
        protected override void removeRowExtended(int rowIndex)
        {
            // Once disposal has started, removing rows leaves stored files alone.
            if (this.disposalStarted)
                return;

            DataRow row = null;
            try
            {
                row = ((DataTable)((BindingSource)this.DataSource).DataSource).Rows[rowIndex];
            }
            catch (Exception) { }

            Int32 fid = 0;
            if (row != null)
            {
                string fidStr = EvvoNixRow.getStringValueForColumn(row, "FID");
                Int32.TryParse(fidStr, out fid);
            }

            // An empty or unparsable FID gives 0, so such a row has no stored file to remove.
            if (fid <= 0)
                return;

            // The file is removed under the ImplantableDevice view type.
            NORMETOAdmin.Admin.removeEHRFile(fid, NORMETOAdmin.DataViewType.ImplantableDevice);
        }

        public override void addOldData(DateTime date, string serializedDataTable)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
