/*
 * Shows and edits an account's procedures in a dated grid, one DataTable row per procedure
 * wrapper. A constructor loads the lookup tables for the dropdowns and then setup adds the
 * columns. reload must run after setup, since it fills myTable and binds the two device dropdowns
 * that setup created without data. In an editable grid each RowChanged event on myTable goes to
 * myTable_RowChanged, which rebuilds the wrapper from the row, saves it and writes the FID and
 * wrapper back with the handler detached. The find-code buttons open a modal code finder whose
 * callbacks write the picked code into the clicked row, while displayDetails and removeRowExtended
 * read the row's stored wrapper or FID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using normeto.libs.CQM;
using System.Text;
using System.Data;
using ValueSet = normeto.libs.CQM.ValueSet;

namespace Callaren
{
    /// <summary>
    /// Takes its row table (myTable), binding source (bs), readOnly flag and date formatting from
    /// DatedGridField and adds the procedure columns, lookups and saving on top.
    /// </summary>
    public class ProcedureGridField : DatedGridField
    {

        /// <summary>
        /// Rows for the Nullflavor dropdown, displayed by Text and stored by Code.
        /// </summary>
        private DataTable nullflavorDT = null;
        /// <summary>
        /// Loaded once per grid with select(null, null, false); its new list feeds
        /// otherCompaniesDT, the Performer dropdown source, whose value member is the company Id as
        /// a long.
        /// </summary>
        private OtherCompany.ListContainer otherCompaniesListCont = null;
        private DataTable otherCompaniesDT = null;
        /// <summary>
        /// The device lists and their tables are per account and are fetched in reload, not in the
        /// constructor, so they stay null until the first reload.
        /// </summary>
        private List<implantableDeviceWrapper> implantableDeviceWrapList = null;
        private DataTable implantableDeviceWrapDT = null;
        private List<deviceWrapper> deviceWrapList = null;
        private DataTable deviceWrapDT = null;
        /// <summary>
        /// Reason and disposition tables are built from SelectableItem arrays and are shown by Text
        /// and stored by Code.
        /// </summary>
        private DataTable reasonDoneSiDT = null;
        private DataTable reasonNotDoneSiDT = null;
        private DataTable dischargeDispositionSiDT = null;
        /// <summary>
        /// References to the two device dropdown columns, kept so reload can swap their DataSource
        /// after the per-account device tables are fetched.
        /// </summary>
        private serialDataGridViewColumn implantableDeviceSdgvc = null;
        private serialDataGridViewColumn deviceSdgvc = null;
        private IContainer components = null;

        /// <summary>
        /// Passes only true to the base and leaves acctid at 0. Unlike the other constructor, it
        /// subscribes the row and click handlers without checking readOnly, and it also turns off
        /// colour display and turns on the details view.
        /// </summary>
        public ProcedureGridField()
            : base(true)
        {
            donotsave = true;
            dontdisplaycolor = true;
            should_displayDetails = true;
            // Each lookup fetch and setup itself sit behind this check, so no data is fetched when
            // the control is created in design mode.
            if(!RensaFen.DesignMode())
            {
                nullflavorDT = SelectableItem.getNullflavorDt();
                otherCompaniesListCont = new OtherCompany.ListContainer();
                otherCompaniesListCont.select(null, null, false);
                otherCompaniesDT = OtherCompany.getDT(NORMETOAdmin.Admin.getComp(), otherCompaniesListCont.getNewList(), true, "None");
                this.reasonDoneSiDT = SelectableItem.getDT(SelectableItem.getReasonDone(), true, "None");
                this.reasonNotDoneSiDT = SelectableItem.getDT(SelectableItem.getMedicalOrOtherReasonNotDoneArr(), true, "None");
                this.dischargeDispositionSiDT = SelectableItem.getDT(SelectableItem.getDischargeDispositionSnomedArr(), true, "None");
            }
            // Subscribed before setup and reload; reload detaches it while it refills the table so
            // that loading rows does not save them again.
            myTable.RowChanged += myTable_RowChanged;
            this.CellContentClick += this_CellContentClick;
            if(!RensaFen.DesignMode()) setup();
        }

        /// <summary>
        /// The account whose procedures are loaded and to which saved rows are assigned; setting
        /// Acctid does not reload the grid by itself.
        /// </summary>
        private int acctid;
        public int Acctid
        {
            get { return acctid; }
            set { acctid = value; }
        }
        /// <summary>
        /// Procedures to show when the grid is read-only; in an editable grid reload ignores it and
        /// queries the data handler instead.
        /// </summary>
        private List<procedureWrapper> procWrapList = null;
        /// <summary>
        /// Editable grid for one account; its rows come from the data handler on reload.
        /// </summary>
        public ProcedureGridField(int acctid)
            : this(acctid, null, false)
        {

        }

        /// <summary>
        /// When readOnly is true the handlers are never attached, so edits are not saved and the
        /// find-code buttons do nothing; reload then shows procWrapList as given.
        /// </summary>
        public ProcedureGridField(int acctid, List<procedureWrapper> procWrapList, bool readOnly)
            : base(true, true, readOnly)
        {
            donotsave = true;
            this.acctid = acctid;
            this.procWrapList = procWrapList;
            if(!RensaFen.DesignMode())
            {
                nullflavorDT = SelectableItem.getNullflavorDt();
                
                otherCompaniesListCont = new OtherCompany.ListContainer();
                otherCompaniesListCont.select(null, null, false);
                otherCompaniesDT = OtherCompany.getDT(NORMETOAdmin.Admin.getComp(), otherCompaniesListCont.getNewList(), true, "None");
                this.reasonDoneSiDT = SelectableItem.getDT(SelectableItem.getReasonDone(), true, "None");
                this.reasonNotDoneSiDT = SelectableItem.getDT(SelectableItem.getMedicalOrOtherReasonNotDoneArr(), true, "None");
                this.dischargeDispositionSiDT = SelectableItem.getDT(SelectableItem.getDischargeDispositionSnomedArr(), true, "None");
            }
            if(!this.readOnly)
            {
                myTable.RowChanged += myTable_RowChanged;
                this.CellContentClick += this_CellContentClick;
            }
            if(!RensaFen.DesignMode()) setup();
        }

        /// <summary>
        /// Adds the columns in a fixed order after the base columns. The column names used here are
        /// the keys that reload, the code callbacks, myTable_RowChanged and displayDetails read and
        /// write, so renaming one means changing all of them. Nothing is added when
        /// NORMETOAdmin.Admin is null.
        /// </summary>
        public override void setup()
        {
            if(NORMETOAdmin.Admin != null)
            {
                base.setup();
                serialDataGridViewColumn sdgvc = null;
                // FID and the wrapper column have width 0. FID holds the record id as a string,
                // which myTable_RowChanged parses back to an int.
                sdgvc = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 0, "FID", "FID", String.Empty, false);
                base.addserialDGVC(sdgvc);
                sdgvc = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 50, "Code", "Code", String.Empty, false);
                base.addserialDGVC(sdgvc);
                sdgvc = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 150, "Description", "Description", String.Empty, false);
                base.addserialDGVC(sdgvc);
                sdgvc = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 50, "Code System", "Code System", String.Empty, false);
                base.addserialDGVC(sdgvc);
                // The second button column is named "Find TS Code" though its button text is also
                // "Find Code"; the click handler tells the two apart by column name.
                sdgvc = new serialDataGridViewColumn(serialDataGridViewColumn.colType.BUTTON, 75, "Find Code", "Find Code", "Find Code", true);
                base.addserialDGVC(sdgvc);
                sdgvc = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 200, "Nullflavor", "Nullflavor", nullflavorDT, typeof(string), "Text", "Code", true); //The value type for this column is a string, since the only valid values are -1 (default nullflavor) and the Nullflavor's 'Code'.
                base.addserialDGVC(sdgvc);
                sdgvc = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 50, "TS Code", "TS Code", String.Empty, false);
                base.addserialDGVC(sdgvc);
                sdgvc = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 150, "TS Description", "TS Description", String.Empty, false);
                base.addserialDGVC(sdgvc);
                sdgvc = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 50, "TS Code System", "TS Code System", String.Empty, false);
                base.addserialDGVC(sdgvc);
                sdgvc = new serialDataGridViewColumn(serialDataGridViewColumn.colType.BUTTON, 75, "Find TS Code", "Find TS Code", "Find Code", true);
                base.addserialDGVC(sdgvc);
                // The date columns use the same "MM/dd/yyyy h:mm tt" format that reload writes and
                // myTable_RowChanged parses, so all three must stay in step.
                sdgvc = new serialDataGridViewColumn(serialDataGridViewColumn.colType.DATE, 170, "Start Date", "Start Date", String.Empty, true);
                sdgvc.dateFormat = "MM/dd/yyyy h:mm tt";
                base.addserialDGVC(sdgvc);
                sdgvc = new serialDataGridViewColumn(serialDataGridViewColumn.colType.DATE, 170, "End Date", "End Date", String.Empty, true);
                sdgvc.dateFormat = "MM/dd/yyyy h:mm tt";
                base.addserialDGVC(sdgvc);
                sdgvc = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 200, "ReasonDone", "Reason Done", this.reasonDoneSiDT, typeof(string), "Text", "Code", true);
                base.addserialDGVC(sdgvc);
                sdgvc = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 200, "ReasonNotDone", "Reason Not Done", this.reasonNotDoneSiDT, typeof(string), "Text", "Code", true);
                base.addserialDGVC(sdgvc);
                sdgvc = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 200, "DischargeDisposition", "Discharge Disposition", this.dischargeDispositionSiDT, typeof(string), "Text", "Code", true);
                base.addserialDGVC(sdgvc);
                // Performer values are long company Ids; myTable_RowChanged accepts only a boxed
                // long from this column and stores -2 otherwise.
                sdgvc = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 200, "Performer", "Performer", otherCompaniesDT, typeof(long), "Name", "Id", true);
                base.addserialDGVC(sdgvc);
                // Built with implantableDeviceWrapDT and deviceWrapDT, which are still null at
                // this point; reload binds the real tables to these columns later through the
                // saved references.
                sdgvc = implantableDeviceSdgvc = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 200, "Implantable Device", "Implantable Device", implantableDeviceWrapDT, typeof(int), "Name", "Fid", true);
                base.addserialDGVC(sdgvc);
                sdgvc = deviceSdgvc = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 200, "Device", "Device", deviceWrapDT, typeof(int), "Name", "Fid", true);
                base.addserialDGVC(sdgvc);
                // Holds the procedureWrapper object itself, so a save reuses the wrapper and keeps
                // fields the grid does not show, such as the code's ValueSet and the translation
                // codes, and displayDetails can read it.
                sdgvc = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 0, "procedureWrapper", "procedureWrapper", null, typeof(procedureWrapper), null, null, false);
                base.addserialDGVC(sdgvc);
            }
        }

        /// <summary>
        /// Rebuilds every row from the current account's procedures, or from procWrapList when
        /// read-only, and rebinds the device dropdowns; call it after setup so the column
        /// references exist.
        /// </summary>
        public void reload()
        {
            // Detaching first keeps Rows.Clear and the Rows.Add calls below from reaching the save
            // handler; it is attached again at the end.
            if(!readOnly) myTable.RowChanged -= myTable_RowChanged;
            myTable.Rows.Clear();
            List<procedureWrapper> plist = null;
            AuditLog_RecordAction.AddWrapper wrapper = null;
            // Only the editable path queries the store and writes a Query entry to the audit log.
            if(!this.readOnly)
            {
                plist = procedureWrapper.DataHandler.DataHandlerProp.getProcedureList(this.acctid, true, out wrapper);
                AuditLog_RecordAction.convertAndAdd(wrapper, NORMETOAdmin.DataActionType.Query, "Displaying Procedure in grid", null, null);
            }
            else plist = this.procWrapList;
            // In both modes the device lists are queried for this.acctid, even when the rows come
            // from procWrapList.
            implantableDeviceWrapList = implantableDeviceWrapper.DataHandler.DataHandlerProp.getImplantableDeviceList(this.acctid, true, out wrapper);
            implantableDeviceWrapDT = implantableDeviceWrapper.getDT(implantableDeviceWrapList, true, "None");
            // If setup added nothing because Admin was null, the column reference is null and
            // rebinding is skipped; the column must also be a combo box column.
            if(implantableDeviceSdgvc != null && implantableDeviceSdgvc.dc != null && implantableDeviceSdgvc.dc is DataGridViewComboBoxColumn)
            {
                DataGridViewComboBoxColumn ibd = (DataGridViewComboBoxColumn)implantableDeviceSdgvc.dc;
                ibd.DataSource = implantableDeviceWrapDT;
                ibd.DisplayMember = "Name";
                ibd.ValueMember = "Fid";
                ibd.ValueType = typeof(int);
            }
            deviceWrapList = deviceWrapper.DataHandler.DataHandlerProp.getDeviceList(this.acctid, true, out wrapper);
            deviceWrapDT = deviceWrapper.getDT(deviceWrapList, true, "None");
            if(deviceSdgvc != null && deviceSdgvc.dc != null && deviceSdgvc.dc is DataGridViewComboBoxColumn)
            {
                DataGridViewComboBoxColumn ibd = (DataGridViewComboBoxColumn)deviceSdgvc.dc;
                ibd.DataSource = deviceWrapDT;
                ibd.DisplayMember = "Name";
                ibd.ValueMember = "Fid";
                ibd.ValueType = typeof(int);
            }
            // Each wrapper becomes one row; a wrapper with a null Procedure gives a row with only
            // FID set.
            if(ValneVo.NotNullOrEmpty(plist))
            {
                foreach(procedureWrapper pw in plist)
                {
                    DataRow dr = myTable.NewRow();
                    dr["FID"] = pw.fid.ToString();
                    if(pw.Procedure != null)
                    {
                        if(pw.Procedure.code != null)
                        {
                            // Null parts are left unset, so their cells keep the row's default
                            // instead.
                            if(pw.Procedure.code.Code != null) dr["Code"] = pw.Procedure.code.Code;
                            if(pw.Procedure.code.Text != null) dr["Description"] = pw.Procedure.code.Text;
                            if(pw.Procedure.code.CodingSystem != null) dr["Code System"] = pw.Procedure.code.CodingSystem;
                            if(pw.Procedure.code.Nullflavor != null) dr["Nullflavor"] = pw.Procedure.code.Nullflavor;
                        }
                        if(pw.Procedure.targetSiteCode != null)
                        {
                            if(pw.Procedure.targetSiteCode.CodeStr != null) dr["TS Code"] = pw.Procedure.targetSiteCode.CodeStr;
                            if(pw.Procedure.targetSiteCode.Description != null) dr["TS Description"] = pw.Procedure.targetSiteCode.Description;
                            if(pw.Procedure.targetSiteCode.CodeSystem != null) dr["TS Code System"] = pw.Procedure.targetSiteCode.CodeSystem;
                        }
                        // Written in the same format the Start Date and End Date columns use, so
                        // myTable_RowChanged can parse them back.
                        if(pw.Procedure.effectiveStartDateTime.HasValue) dr["Start Date"] = pw.Procedure.effectiveStartDateTime.Value.ToString("MM/dd/yyyy h:mm tt");
                        if(pw.Procedure.effectiveEndDateTime.HasValue) dr["End Date"] = pw.Procedure.effectiveEndDateTime.Value.ToString("MM/dd/yyyy h:mm tt");
                        if(pw.Procedure.performerCompanyId.HasValue) dr["Performer"] = pw.Procedure.performerCompanyId.Value;
                        if(pw.Procedure.implantableDeviceFid.HasValue) dr["Implantable Device"] = pw.Procedure.implantableDeviceFid.Value;
                        if(pw.Procedure.deviceFid.HasValue) dr["Device"] = pw.Procedure.deviceFid.Value;
                        dr["ReasonDone"] = pw.Procedure.reasonDoneCode;
                        dr["ReasonNotDone"] = pw.Procedure.reasonNotDoneCode;
                        dr["DischargeDisposition"] = pw.Procedure.dischargeDispositionCode;
                        // Storing the wrapper lets a later save of this row update the same
                        // wrapper object instead of building a new one.
                        dr["procedureWrapper"] = pw;
                    }
                    myTable.Rows.Add(dr);
                }
            }
            if(!readOnly) myTable.RowChanged += myTable_RowChanged;
        }

        /// <summary>
        /// The two button columns open the code finder for the procedure code or for the target
        /// site. The clicked cell goes along as a Point (X = column, Y = row) for the targets.
        /// </summary>
        private void this_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on header cells give a negative index and are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            string columnName = this.Columns[e.ColumnIndex].Name;
            System.Drawing.Point location = new System.Drawing.Point(e.ColumnIndex, e.RowIndex);
            // The procedure code may come from SNOMED CT or CPT, the target site only from SNOMED
            // CT. The dialog is modal, and the callbacks read the row and column back from
            // e.wrapper.location.
            if (columnName.Equals("Find Code"))
                new CodeFinderPage(codeSet_Target, (CodeType.Type?)null, new List<normeto.opti.uts.UmlsCodeFinder.CodeSystems>() { normeto.opti.uts.UmlsCodeFinder.CodeSystems.SNOMED_CT, normeto.opti.uts.UmlsCodeFinder.CodeSystems.CPT }, location).ShowDialog();
            else if (columnName.Equals("Find TS Code"))
                new CodeFinderPage(codeSet_targetSite_Target, (CodeType.Type?)null, new List<normeto.opti.uts.UmlsCodeFinder.CodeSystems>() { normeto.opti.uts.UmlsCodeFinder.CodeSystems.SNOMED_CT }, location).ShowDialog();
        }

        /// <summary>
        /// Writes a picked procedure code into the row of the clicked cell; an empty code string
        /// leaves the row untouched. codeChanged turns on only when the code or the code system
        /// differs, so re-picking the same code with a new description writes the description but
        /// raises no change.
        /// </summary>
        private void codeSet_Target(object sender, CodeSetEventArgs e)
        {
            if(e.wrapper != null && e.wrapper.code != null && !String.IsNullOrEmpty(e.wrapper.code.CodeStr))
            {
                Code c = e.wrapper.code;
                DataGridViewCell dgvc = this.Rows[e.wrapper.location.Value.Y].Cells[e.wrapper.location.Value.X];
                DataRow row = null;
                bool codeChanged = false;
                // For a bound row the values go into the DataRow, which in an editable grid raises
                // myTable_RowChanged and so may save the procedure. An unbound row is written
                // through the grid cells and always counts as changed.
                if(dgvc.OwningRow.DataBoundItem != null && dgvc.OwningRow.DataBoundItem is DataRowView)
                {
                    row = ((DataRowView)dgvc.OwningRow.DataBoundItem).Row;
                    codeChanged = !String.Equals(row.getStringValueForColumn("Code"), c.CodeStr) ||
                        !String.Equals(row.getStringValueForColumn("Code System"), c.CodeSystem);
                    row["Code"] = c.CodeStr;
                    row["Description"] = c.Description;
                    row["Code System"] = c.CodeSystem;
                }
                else
                {
                    codeChanged = true;
                    DataGridViewCell descCell = this.Rows[e.wrapper.location.Value.Y].Cells["Code"];
                    descCell.Value = c.CodeStr;
                    DataGridViewCell desccodCell = this.Rows[e.wrapper.location.Value.Y].Cells["Description"];
                    desccodCell.Value = c.Description;
                    DataGridViewCell codsysCell = this.Rows[e.wrapper.location.Value.Y].Cells["Code System"];
                    codsysCell.Value = c.CodeSystem;
                }
                // Commits the binding source before the grid's own edit is ended below.
                bs.EndEdit();
                this.NotifyCurrentCellDirty(true); //This allows us to force the committ of the newly changed data in the cell.
                this.EndEdit();
                this.NotifyCurrentCellDirty(false); //Then we immediately just say that the cell has been committed.
                if(codeChanged) this.OnTextChanged(null); //We'll send an OnTextChanged event to the observer so they know to display the 'confirm' label.
            }
        }

        /// <summary>
        /// Same steps as codeSet_Target, but for the TS Code, TS Description and TS Code System
        /// columns.
        /// </summary>
        private void codeSet_targetSite_Target(object sender, CodeSetEventArgs e)
        {
            if(e.wrapper != null && e.wrapper.code != null && !String.IsNullOrEmpty(e.wrapper.code.CodeStr))
            {
                Code c = e.wrapper.code;
                DataGridViewCell dgvc = this.Rows[e.wrapper.location.Value.Y].Cells[e.wrapper.location.Value.X];
                bool codeChanged = false;
                if(dgvc.OwningRow.DataBoundItem != null && dgvc.OwningRow.DataBoundItem is DataRowView)
                {
                    DataRow row = ((DataRowView)dgvc.OwningRow.DataBoundItem).Row;
                    codeChanged = !String.Equals(row.getStringValueForColumn("TS Code"), c.CodeStr) ||
                        !String.Equals(row.getStringValueForColumn("TS Code System"), c.CodeSystem);
                    row["TS Code"] = c.CodeStr;
                    row["TS Description"] = c.Description;
                    row["TS Code System"] = c.CodeSystem;
                }
                else
                {
                    codeChanged = true;
                    DataGridViewCell descCell = this.Rows[e.wrapper.location.Value.Y].Cells["TS Code"];
                    descCell.Value = c.CodeStr;
                    DataGridViewCell desccodCell = this.Rows[e.wrapper.location.Value.Y].Cells["TS Description"];
                    desccodCell.Value = c.Description;
                    DataGridViewCell codsysCell = this.Rows[e.wrapper.location.Value.Y].Cells["TS Code System"];
                    codsysCell.Value = c.CodeSystem;
                }
                bs.EndEdit();
                this.NotifyCurrentCellDirty(true); //This allows us to force the committ of the newly changed data in the cell.
                this.EndEdit();
                this.NotifyCurrentCellDirty(false); //Then we immediately just say that the cell has been committed.
                if(codeChanged) this.OnTextChanged(null); //We'll send an OnTextChanged event to the observer so they know to display the 'confirm' label.
            }
        }

        /// <summary>
        /// Saves one row as a procedure whenever myTable reports a change. The writes it makes to
        /// the row itself (FID, wrapper, Date) are done with the handler detached so they do not
        /// start another save.
        /// </summary>
        private void myTable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow dr = e.Row;
            if(myTable.Rows.Count < 1) return;
            //first check if this row is in the MyTable- we don't want to save it out if it isn't
            bool flag = false;
            // Reference check: a reported row that is not among myTable's Rows is not saved.
            foreach(DataRow d in myTable.Rows)
            {
                if(dr == d) { flag = true; break; }
            }
            if(!flag) return;
            int fid = 0;
            // An empty or unparsable FID gives 0, and a negative one is raised to 0, so in both
            // cases the wrapper goes to save with fid 0; for example "-1" becomes 0.
            string fidStr = dr.getStringValueForColumn("FID");
            Int32.TryParse(fidStr, out fid);
            if(fid < 0) fid = 0;
            // Today is only used by the else branch; when Date holds text that fails to parse,
            // TryParse sets date to DateTime.MinValue.
            DateTime date = DateTime.Today;
            // A row with a Date is saved; a row without one only gets today's date written in and
            // is saved on its next change.
            if(!String.IsNullOrEmpty(dr["Date"].ToString()))
            {
                DateTime.TryParse(dr["Date"].ToString(), out date);
                string code = dr.getStringValueForColumn("Code");
                string nf = dr.getStringValueForColumn("Nullflavor");
                if(String.IsNullOrEmpty(code) && (String.IsNullOrEmpty(nf) || String.Equals(nf, "-1"))) return; //we want to throw away any procedures that don't even have a code!
                // After the check above, -1 means no nullflavor and is stored as null. For
                // example, an empty code with nf "-1" was dropped, while a set code with nf "-1"
                // is saved with nf null.
                if(String.Equals(nf, "-1")) nf = null;
                string valSet = null;
                // The old code's ValueSet is read before the code is replaced, because the new
                // SelectableItem is built from grid columns that do not include it.
                procedureWrapper pr = dr.getValueForColumn<procedureWrapper>("procedureWrapper");
                if(pr != null && pr.Procedure != null && pr.Procedure.code != null) valSet = pr.Procedure.code.ValueSet;
                // A row that has not been saved yet has no wrapper, so a fresh wrapper and
                // procedure are made.
                if(pr == null) pr = new procedureWrapper();
                if(pr.Procedure == null) pr.Procedure = new MedRecProcedure();
                string desc = dr.getStringValueForColumn("Description");
                string cs = dr.getStringValueForColumn("Code System");
                SelectableItem c = new SelectableItem(code, desc, cs, valSet, nf);
                string tscode = dr.getStringValueForColumn("TS Code");
                string tsdesc = dr.getStringValueForColumn("TS Description");
                string tscs = dr.getStringValueForColumn("TS Code System");
                // The target site code is rebuilt on every save, even when its columns are empty.
                Code tsc = new Code(tscode, tsdesc, null, tscs);
                string stDateTime = dr.getStringValueForColumn("Start Date");
                DateTime? stDT = DateTimeHelpers.Parse(stDateTime, "MM/dd/yyyy h:mm tt");
                string endDateTime = dr.getStringValueForColumn("End Date");
                DateTime? endDT = DateTimeHelpers.Parse(endDateTime, "MM/dd/yyyy h:mm tt");
                object performer = dr.getValueForColumn<object>("Performer");
                // -2 is stored when the cell does not hold a long, for example when it holds
                // DBNull.
                long performerLong = -2;
                if(performer != null && performer is long) performerLong = (long)performer;
                int implantableDevice = dr.getValueForColumn<int>("Implantable Device");
                int device = dr.getValueForColumn<int>("Device");

                pr.acctid = this.acctid;
                pr.filenumber = 20;
                pr.Procedure.code = c;
                pr.Procedure.date = date;
                // Every row saved from this grid is typed as ACTUAL_PROCEDURE.
                pr.Procedure.procType = MedRecProcedure.ProcedureType.ACTUAL_PROCEDURE;
                pr.Procedure.targetSiteCode = tsc;
                pr.Procedure.effectiveStartDateTime = stDT;
                pr.Procedure.effectiveEndDateTime = endDT;
                pr.Procedure.reasonDoneCode = dr.getStringValueForColumn("ReasonDone");
                pr.Procedure.reasonNotDoneCode = dr.getStringValueForColumn("ReasonNotDone");
                pr.Procedure.dischargeDispositionCode =  dr.getStringValueForColumn("DischargeDisposition");
                pr.Procedure.performerCompanyId = performerLong;
                // A device value of 0 or below leaves the wrapper's current device fid as it was,
                // since the wrapper is reused from the row.
                if(implantableDevice > 0) pr.Procedure.implantableDeviceFid = implantableDevice;
                if(device > 0) pr.Procedure.deviceFid = device;
                pr.fid = fid;
                // save(false) runs with the fid parsed above; the FID cell is then brought in line
                // with pr.fid.
                pr.save(false);
                bool change = true;
                // change stays true unless FID already holds pr.fid as a string. For example, FID
                // "12" with pr.fid 12 skips the rewrite, while a DBNull FID is always rewritten.
                if(dr != null && dr["FID"] != DBNull.Value && dr["FID"] is string) change = !String.Equals(pr.fid.ToString(), (string)dr["FID"]);
                if(change)
                {
                    myTable.RowChanged -= myTable_RowChanged;
                    dr["FID"] = pr.fid.ToString();
                    myTable.RowChanged += myTable_RowChanged;
                }
                // The wrapper column is rewritten after every save, also with the handler
                // detached.
                myTable.RowChanged -= myTable_RowChanged;
                dr["procedureWrapper"] = pr; //we want to update this to the 'newest' version of the procedureWrapper
                myTable.RowChanged += myTable_RowChanged;
            }
            else
            {
                // Stamps a blank Date with today through the base format method; no save happens
                // on this event.
                myTable.RowChanged -= myTable_RowChanged;
                dr["Date"] = this.format(date);
                myTable.RowChanged += myTable_RowChanged;
            }
        }

        /// <summary>
        /// Shows a text summary of the first selected row's stored wrapper, not of its cells. A row
        /// that was never saved, such as one dropped for lacking a code, has no wrapper and shows
        /// every section as Not Set.
        /// </summary>
        protected override void displayDetails(Object sender, EventArgs e)
        {
            // Does nothing once disposal has begun or when no bound row is selected.
            if (disposalStarted) return;
            DataGridViewSelectedRowCollection dgvsrc = this.SelectedRows;
            if(dgvsrc == null || dgvsrc.Count < 1) return;
            DataGridViewRow dgvr = dgvsrc[0];
            if(dgvr.DataBoundItem == null || !(dgvr.DataBoundItem is DataRowView)) return;
            DataRowView drv = (DataRowView)dgvr.DataBoundItem;
            if(drv.Row == null) return;
            DataRow dr = drv.Row;
            procedureWrapper pw = dr.getValueForColumn<procedureWrapper>("procedureWrapper");
            StringBuilder allContent = new StringBuilder();
            Code reasonDoneCode = null;
            SelectableItem reasonNotDoneCode = null;
            Code dischargeDispCode = null;
            // Each stored code is looked up in its sorted value list with a matching comparer, and
            // only the lookup's result is shown, so a section reads Not Set when the lookup
            // returns null.
            if(pw != null && pw.Procedure != null && !String.IsNullOrEmpty(pw.Procedure.reasonDoneCode))
            {
                Code si = new Code(pw.Procedure.reasonDoneCode, null);
                reasonDoneCode = ValneVo.SearchList_GetFirstMatching(si, ValueSet.getInterventionReasonDoneCodeSortedList(), Code.CompareCode());
            }
            if(pw != null && pw.Procedure != null && !String.IsNullOrEmpty(pw.Procedure.reasonNotDoneCode))
            {
                // Reason Not Done uses SelectableItem, read through Code, Text and CodingSystem,
                // while the other two use Code, read through CodeStr, Description and CodeSystem.
                SelectableItem si = new SelectableItem(pw.Procedure.reasonNotDoneCode, null);
                reasonNotDoneCode = ValneVo.SearchList_GetFirstMatching(si, SelectableItem.getMedicalOrOtherReasonNotDoneCodeSortedList(), SelectableItem.CompareCode());
            }
            if(pw != null && pw.Procedure != null && !String.IsNullOrEmpty(pw.Procedure.dischargeDispositionCode))
            {
                Code si = new Code(pw.Procedure.dischargeDispositionCode, null);
                dischargeDispCode = ValneVo.SearchList_GetFirstMatching(si, ValueSet.getDischargeDispositionCodeSortedList(), Code.CompareCode());
            }
            allContent.Append("Procedure (Code):").Append(Environment.NewLine);
            if(pw != null && pw.Procedure != null && pw.Procedure.code != null)
            {
                allContent.Append("\t").Append("Code: ").Append(!String.IsNullOrEmpty(pw.Procedure.code.Code) ? pw.Procedure.code.Code : String.Empty).Append(Environment.NewLine);
                allContent.Append("\t").Append("Description: ").Append(!String.IsNullOrEmpty(pw.Procedure.code.Text) ? pw.Procedure.code.Text : String.Empty).Append(Environment.NewLine);
                allContent.Append("\t").Append("CodeSystem: ").Append(!String.IsNullOrEmpty(pw.Procedure.code.CodingSystem) ? pw.Procedure.code.CodingSystem : String.Empty).Append(Environment.NewLine);
                allContent.Append("\t").Append("Nullflavor: ").Append(!String.IsNullOrEmpty(pw.Procedure.code.Nullflavor) ? pw.Procedure.code.Nullflavor : String.Empty).Append(Environment.NewLine);
                allContent.Append("\t").Append("ValueSet: ").Append(!String.IsNullOrEmpty(pw.Procedure.code.ValueSet) ? pw.Procedure.code.ValueSet : String.Empty).Append(Environment.NewLine);
            }
            else allContent.Append("\t").Append("Not Set");
            // This newline ends the else branch's Not Set line as well as a filled section.
            allContent.Append(Environment.NewLine);
            allContent.Append("Translation Codes:").Append(Environment.NewLine);
            // Translation codes are only read from the wrapper; nothing in this grid edits them,
            // so they stay as loaded.
            if(pw != null && pw.Procedure != null && ValneVo.NotNullOrEmpty(pw.Procedure.TranslationCodeList))
            {
                for(int i = 0; i < pw.Procedure.TranslationCodeList.Count; i++)
                {
                    Code c = pw.Procedure.TranslationCodeList[i];
                    allContent.Append("\t").Append("Code: ").Append(!String.IsNullOrEmpty(c.CodeStr) ? c.CodeStr : String.Empty).Append(Environment.NewLine);
                    allContent.Append("\t").Append("Description: ").Append(!String.IsNullOrEmpty(c.Description) ? c.Description : String.Empty).Append(Environment.NewLine);
                    allContent.Append("\t").Append("CodeSystem: ").Append(!String.IsNullOrEmpty(c.CodeSystem) ? c.CodeSystem : String.Empty).Append(Environment.NewLine);
                    allContent.Append(Environment.NewLine);
                }
            }
            else
            {
                allContent.Append("\t").Append("Not Set");
                allContent.Append(Environment.NewLine);
            }
            allContent.Append("Reason Done (Code):").Append(Environment.NewLine);
            if(reasonDoneCode != null)
            {
                allContent.Append("\t").Append("Code: ").Append(!String.IsNullOrEmpty(reasonDoneCode.CodeStr) ? reasonDoneCode.CodeStr : String.Empty).Append(Environment.NewLine);
                allContent.Append("\t").Append("Description: ").Append(!String.IsNullOrEmpty(reasonDoneCode.Description) ? reasonDoneCode.Description : String.Empty).Append(Environment.NewLine);
                allContent.Append("\t").Append("CodeSystem: ").Append(!String.IsNullOrEmpty(reasonDoneCode.CodeSystem) ? reasonDoneCode.CodeSystem : String.Empty).Append(Environment.NewLine);
            }
            else allContent.Append("\t").Append("Not Set");
            allContent.Append(Environment.NewLine);
            allContent.Append("Reason Not Done (Code):").Append(Environment.NewLine);
            if(reasonNotDoneCode != null)
            {
                allContent.Append("\t").Append("Code: ").Append(!String.IsNullOrEmpty(reasonNotDoneCode.Code) ? reasonNotDoneCode.Code : String.Empty).Append(Environment.NewLine);
                allContent.Append("\t").Append("Description: ").Append(!String.IsNullOrEmpty(reasonNotDoneCode.Text) ? reasonNotDoneCode.Text : String.Empty).Append(Environment.NewLine);
                allContent.Append("\t").Append("CodeSystem: ").Append(!String.IsNullOrEmpty(reasonNotDoneCode.CodingSystem) ? reasonNotDoneCode.CodingSystem : String.Empty).Append(Environment.NewLine);
            }
            else allContent.Append("\t").Append("Not Set");
            allContent.Append(Environment.NewLine);
            allContent.Append("Discharge Disposition (Code):").Append(Environment.NewLine);
            if(dischargeDispCode != null)
            {
                allContent.Append("\t").Append("Code: ").Append(!String.IsNullOrEmpty(dischargeDispCode.CodeStr) ? dischargeDispCode.CodeStr : String.Empty).Append(Environment.NewLine);
                allContent.Append("\t").Append("Description: ").Append(!String.IsNullOrEmpty(dischargeDispCode.Description) ? dischargeDispCode.Description : String.Empty).Append(Environment.NewLine);
                allContent.Append("\t").Append("CodeSystem: ").Append(!String.IsNullOrEmpty(dischargeDispCode.CodeSystem) ? dischargeDispCode.CodeSystem : String.Empty).Append(Environment.NewLine);
            }
            else allContent.Append("\t").Append("Not Set");
            CustomMessageBox.ShowBox("Details", allContent.ToString(), false);
        }

        /// <summary>
        /// Deletes the stored procedure for a row being removed, but only when its FID parses to a
        /// positive number; rows not yet saved, read-only grids and a grid being disposed are left
        /// alone.
        /// </summary>
        protected override void removeRowExtended(int rowIndex)

        {
            if (disposalStarted) return;
            if(readOnly) return;
            DataRow dr = null;
            try
            {
                // The row is taken by rowIndex from the DataTable behind the BindingSource. A
                // failing cast or an out-of-range index is swallowed and leaves dr null, so
                // nothing is deleted.
                dr = ((DataTable)((BindingSource)DataSource).DataSource).Rows[rowIndex];
            } catch(Exception)
            {

            }
            int fid = 0;
            if(dr != null)
            {
                string fidStr = dr.getStringValueForColumn("FID");
                Int32.TryParse(fidStr, out fid);
            }
            if(fid > 0)
            {
                NORMETOAdmin.Admin.removeEHRFile(fid, NORMETOAdmin.DataViewType.Procedure);
            }
        }

        /// <summary>
        /// Ignores its arguments, so no old data is added to this grid.
        /// </summary>
        public override void addOldData(DateTime date, String serializedDataTable)
        {
        }

        /// <summary>
        /// Disposes the components container when disposing and one exists, then the base grid.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
