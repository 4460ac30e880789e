/*
 * Shows a patient's intervention records in an editable grid, one row per intervention wrapper,
 * with coded drop-downs and four nullable date columns, and saves each edited row to the database
 * on its own. Outside design mode the constructors load the lookup tables first and then call
 * setup, which builds the columns from them. reload fills myTable either from the data handler by
 * acctid or, when read-only, from a supplied list, with the RowChanged handler detached so that
 * filling does not save. myTable_RowChanged rebuilds a Code from the row's choices, saves the
 * wrapper, and writes FID and the wrapper back with the handler detached so it does not run again.
 * InterventionCtrl hosts the grid under a title label and passes text, data and read-only state
 * through to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using normeto.libs;
using normeto.libs.CQM;
using normeto.opti.utilities;
using VelteRix;
using ValueSet = normeto.libs.CQM.ValueSet;

namespace Callaren {
    public class InterventionGridField : DatedGridField
    {
        /// <summary>
        /// Backs the Code drop-down. myTable_RowChanged also calls Rows.Find on it, which requires
        /// a primary key on the code value, and reads a "CodeObj" column from the row it finds.
        /// </summary>
        System.Data.DataTable interventionCodeDT = null;

        /// <summary>
        /// Backs the Nullflavor drop-down, which shows "Text" and stores "Code".
        /// </summary>
        System.Data.DataTable nullflavorDT = null;
        /// <summary>
        /// Backs the Category column, which is bound to the "ValueSet" data column.
        /// </summary>
        System.Data.DataTable valueSetDT = null;

        /// <summary>
        /// Backs the Reason Done drop-down. It stays null in design mode, like the other lookup
        /// tables.
        /// </summary>
        System.Data.DataTable reasonDoneCodeDT = null;

        /// <summary>
        /// Backs the Reason Not Done drop-down, which shows "Text" and stores "Code".
        /// </summary>
        System.Data.DataTable reasonNotDoneSiDT = null;

        /// <summary>
        /// Used by reload to query the records and stamped onto each wrapper before it is saved.
        /// </summary>
        private int acctid = 0;

        /// <summary>
        /// Only read by reload in read-only mode, where it replaces the database query. A null or
        /// empty list leaves the grid empty.
        /// </summary>
        List<interventionWrapper> procWrapList = null;

        private System.ComponentModel.IContainer components = null;

        #region props
        /// <summary>
        /// reload reads this value, so it must be set before reload is called. InterventionCtrl
        /// sets it after the designer has built the grid.
        /// </summary>
        public int Acctid { get { return acctid; } set { acctid = value; } }
        #endregion props

        /// <summary>
        /// This particular constructor is for the IDE use only.
        /// It'll keep the class from breaking when being modified/viewed within the IDE.
        /// </summary>
        public InterventionGridField()
            : base(true) {
            // donotsave makes myTable_RowChanged, not the admin, do the saving. This constructor
            // also turns on the details display, which the other constructor does not.
            donotsave = true;
            dontdisplaycolor = true;
            should_displayDetails = true;

            // In the designer the lookup tables stay null, and setup is skipped as well, so no
            // column is bound to a null table.
            if (!RensaFen.DesignMode()) {
                interventionCodeDT = ValueSet.getInterventionDt();
                nullflavorDT = SelectableItem.getNullflavorDt();
                valueSetDT = ValueSet.getInterventionCategoryValueSetDt();
                reasonDoneCodeDT = ValueSet.getInterventionReasonDoneDt();
                reasonNotDoneSiDT = SelectableItem.getMedicalOrOtherReasonNotDoneDt();
            }
            // Subscribed unconditionally here, while the three-argument constructor leaves the
            // handler off when the grid is read-only.
            myTable.RowChanged += new DataRowChangeEventHandler(myTable_RowChanged);

            if (!RensaFen.DesignMode()) setup();
        }

        /// <summary>
        /// An editable grid with no supplied list, so reload will query by acctid.
        /// </summary>
        public InterventionGridField(int acctid)
            :this(acctid, null, false) {
        }

        public InterventionGridField(int acctid, List<interventionWrapper> procWrapList, bool readOnly)
            : base(true, true, readOnly) {
            // Unlike the parameterless constructor, this one does not set dontdisplaycolor or
            // should_displayDetails.
            donotsave = true;
            this.acctid = acctid;
            this.procWrapList = procWrapList;

            if (!RensaFen.DesignMode()) {
                interventionCodeDT = ValueSet.getInterventionDt();
                nullflavorDT = SelectableItem.getNullflavorDt();
                valueSetDT = ValueSet.getInterventionCategoryValueSetDt();
                reasonDoneCodeDT = ValueSet.getInterventionReasonDoneDt();
                reasonNotDoneSiDT = SelectableItem.getMedicalOrOtherReasonNotDoneDt();
            }

            // Without this handler a read-only grid never saves, whatever edits reach myTable.
            if (!this.readOnly) {
                myTable.RowChanged += new DataRowChangeEventHandler(myTable_RowChanged);
            }

            if (!RensaFen.DesignMode()) setup();
        }

        /// <summary>
        /// Defines the grid's columns: the hidden file id, the coded drop-downs,
        /// the date columns and the hidden wrapper object of each row.
        /// </summary>
        public override void setup() {
            // Columns are only defined when NORMETOAdmin.Admin exists. Otherwise base.setup and the
            // column list are skipped entirely.
            if (NORMETOAdmin.Admin != null) {
                // The base columns come first, and the grid's own columns are added after them in
                // display order.
                base.setup();

                serialDataGridViewColumn newUnit = null;

                // Holds the record id as a string. Its width is 0, and an empty or "0" value is
                // treated as "no stored id" when the row is saved.
                newUnit = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 0, "FID", "FID", string.Empty, false);
                addserialDGVC(newUnit);

                // Shows CodeDescription and stores Code. The stored value is the key that
                // myTable_RowChanged passes to Rows.Find.
                newUnit = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 200, "Code", "Code", interventionCodeDT, typeof(string), "CodeDescription", "Code", true);
                addserialDGVC(newUnit);

                // The last argument, true, is the same for every visible column, and the hidden
                // columns pass false.
                newUnit = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 200, "Nullflavor", "Nullflavor", nullflavorDT, typeof(string), "Text", "Code", true);
                addserialDGVC(newUnit);

                newUnit = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 200, "ValueSet", "Category", valueSetDT, typeof(string), "CodeDescription", "Code", true);
                addserialDGVC(newUnit);

                newUnit = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 200, "ReasonDone", "Reason Done", reasonDoneCodeDT, typeof(string), "CodeDescription", "Code", true);
                addserialDGVC(newUnit);

                newUnit = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 200, "ReasonNotDone", "Reason Not Done", reasonNotDoneSiDT, typeof(string), "Text", "Code", true);
                addserialDGVC(newUnit);

                // The date columns hold text in the format "MM/dd/yyyy h:mm tt". reload writes
                // this exact format and myTable_RowChanged parses it, so all three places must
                // change together. For example, a time of five past two in the afternoon reads
                // "2:05 PM".
                newUnit = new serialDataGridViewColumn(serialDataGridViewColumn.colType.DATE_NULLABLE, 170, "Start Date", "Start Date", string.Empty, true);
                newUnit.dateFormat = "MM/dd/yyyy h:mm tt";
                addserialDGVC(newUnit);

                newUnit = new serialDataGridViewColumn(serialDataGridViewColumn.colType.DATE_NULLABLE, 170, "End Date", "End Date", string.Empty, true);
                newUnit.dateFormat = "MM/dd/yyyy h:mm tt";
                addserialDGVC(newUnit);

                newUnit = new serialDataGridViewColumn(serialDataGridViewColumn.colType.DATE_NULLABLE, 170, "Performed Start Date", "Performed Start Date", string.Empty, true);
                newUnit.dateFormat = "MM/dd/yyyy h:mm tt";
                addserialDGVC(newUnit);

                newUnit = new serialDataGridViewColumn(serialDataGridViewColumn.colType.DATE_NULLABLE, 170, "Performed End Date", "Performed End Date", string.Empty, true);
                newUnit.dateFormat = "MM/dd/yyyy h:mm tt";
                addserialDGVC(newUnit);

                // A hidden column that holds the wrapper object itself, so later edits update that
                // same wrapper instead of a new one.
                newUnit = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 0, "interventionWrapper", "interventionWrapper", null, typeof(interventionWrapper), null, null, false);
                addserialDGVC(newUnit);
            }
        }

        public void reload() {
            // Removing a freshly created delegate works because delegates compare by target and
            // method. Without this step, every row added below would trigger a save.
            if (!readOnly)
                myTable.RowChanged -= new DataRowChangeEventHandler(myTable_RowChanged);
            myTable.Rows.Clear();

            List<interventionWrapper> recs = null;
            AuditLog_RecordAction.AddWrapper addAWrapper = null;
            if (!readOnly) {
                // Queries the records for acctid. The AddWrapper returned through out is then
                // logged as a Query action.
                recs = interventionWrapper.DataHandler.DataHandlerProp.getInterventionList(acctid, true, out addAWrapper);
                AuditLog_RecordAction.convertAndAdd(addAWrapper, NORMETOAdmin.DataActionType.Query, "Displaying Procedure in grid", null, null);
            }
            else
                recs = procWrapList;

            // A null or empty list adds no rows.
            if (ValneVo.NotNullOrEmpty(recs)) {
                foreach (interventionWrapper gf in recs) {
                    DataRow newRow = myTable.NewRow();

                    // FID is filled even when Intervention is null. Such a row then has every
                    // other column empty, including the wrapper column.
                    newRow["FID"] = gf.fid.ToString();

                    if (gf.Intervention != null) {
                        // Each column is written only when its source value is non-empty, so
                        // missing values stay DBNull.
                        if (gf.Intervention.code != null && !string.IsNullOrEmpty(gf.Intervention.code.CodeStr))
                            newRow["Code"] = gf.Intervention.code.CodeStr;

                        if (gf.Intervention.code != null && !string.IsNullOrEmpty(gf.Intervention.code.nullFlavor))
                            newRow["Nullflavor"] = gf.Intervention.code.nullFlavor;

                        if (gf.Intervention.code != null && !string.IsNullOrEmpty(gf.Intervention.code.ValueSet))
                            newRow["ValueSet"] = gf.Intervention.code.ValueSet;

                        if (!string.IsNullOrEmpty(gf.Intervention.reasonDoneCode))
                            newRow["ReasonDone"] = gf.Intervention.reasonDoneCode;

                        if (!string.IsNullOrEmpty(gf.Intervention.reasonNotDoneCode))
                            newRow["ReasonNotDone"] = gf.Intervention.reasonNotDoneCode;

                        // Uses the same format string as the column definition and the parser in
                        // myTable_RowChanged.
                        if (gf.Intervention.effectiveStartDateTime.HasValue)
                            newRow["Start Date"] = gf.Intervention.effectiveStartDateTime.Value.ToString("MM/dd/yyyy h:mm tt");

                        if (gf.Intervention.effectiveEndDateTime.HasValue)
                            newRow["End Date"] = gf.Intervention.effectiveEndDateTime.Value.ToString("MM/dd/yyyy h:mm tt");

                        if (gf.Intervention.performedStartDateTime.HasValue)
                            newRow["Performed Start Date"] = gf.Intervention.performedStartDateTime.Value.ToString("MM/dd/yyyy h:mm tt");

                        if (gf.Intervention.performedEndDateTime.HasValue)
                            newRow["Performed End Date"] = gf.Intervention.performedEndDateTime.Value.ToString("MM/dd/yyyy h:mm tt");

                        newRow["interventionWrapper"] = gf;
                    }

                    myTable.Rows.Add(newRow);
                }
            }

            // Reattached under the same readOnly condition as the detach, so a read-only grid
            // never gains the handler.
            if (!readOnly)
                myTable.RowChanged += new DataRowChangeEventHandler(myTable_RowChanged);
        }

        /// <summary>
        /// This is where the save part happens so when the row has changed so does the db.
        /// We're handling that right here.
        /// donotsave is from the datedgf and setting that forces this class to do its own
        /// saving rather than the Admin have a looksee.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void myTable_RowChanged(object sender, DataRowChangeEventArgs e) {
            DataRow rw = e.Row;
            // An empty table has nothing to save.
            if (myTable.Rows.Count < 1) return;

            bool foundRow = false;
            // Compares by reference and ignores events raised for a row that is not in
            // myTable.Rows.
            foreach (DataRow row in myTable.Rows) {
                if (object.ReferenceEquals(rw, row)) {
                    foundRow = true;
                    break;
                }
            }

            if (!foundRow) return;

            int fid = 0;
            string fidStr = rw.getStringValueForColumn("FID");

            // An empty or non-numeric FID parses to 0, and negative values are clamped to 0. The
            // wrapper therefore gets 0 whenever the row has no stored id.
            int.TryParse(fidStr, out fid);
            if (fid < 0) fid = 0;

            // intervention timestamp is today by default, unless updated by user.
            DateTime date = DateTime.Today;

            // The first event for a row with an empty Date only stamps today's date, in the else
            // branch, without saving. That write happens with the handler detached, so the save
            // waits for the next edit to the row.
            if (!string.IsNullOrEmpty(rw["Date"].ToString())) {
                // The wrapper from the hidden column is reused when present. A new wrapper and a
                // new MedRecIntervention are created only when the row has none.
                interventionWrapper gfw = rw.getValueForColumn<interventionWrapper>("interventionWrapper");
                if (gfw == null)
                    gfw = new interventionWrapper();

                if (gfw.Intervention == null)
                    gfw.Intervention = new MedRecIntervention();

                // When the Date text does not parse, TryParse sets date to DateTime.MinValue
                // rather than leaving it at today.
                DateTime.TryParse(rw["Date"].ToString(), out date);

                //code
                string code = rw.getStringValueForColumn("Code");

                DataRow codeRow = null;
                // Rows.Find looks up the chosen code by the table's primary key. A null result
                // leaves c null.
                if (!string.IsNullOrEmpty(code))
                    codeRow = interventionCodeDT.Rows.Find(code);

                Code c = null;
                // The Code saved on the record comes from the lookup row's "CodeObj" column,
                // passed through BasicUtilities.clone.
                if (codeRow != null)
                    c = BasicUtilities.clone<Code>(codeRow.getValueForColumn<Code>("CodeObj"), true, true, null);

                //nullflavor
                string nullflavor = rw.getStringValueForColumn("Nullflavor");
                // "-1" is handled like an empty choice. A nullflavor alone is enough to create a
                // Code without an intervention code.
                if (String.Equals(nullflavor, "-1")) nullflavor = null;
                if (!string.IsNullOrEmpty(nullflavor)) {
                    if (c == null)
                        c = new Code();

                    c.nullFlavor = nullflavor;
                }

                //valueSet
                string valueSet = rw.getStringValueForColumn("ValueSet");
                // "-1" is handled the same way as for nullflavor. A chosen category is set on the
                // Code built from the lookup or on a new one.
                if (String.Equals(valueSet, "-1")) valueSet = null;
                if (!string.IsNullOrEmpty(valueSet)) {
                    if (c == null)
                        c = new Code();

                    c.ValueSet = valueSet;
                }
                // When none of code, nullflavor or category was chosen, the row is left unsaved
                // and unchanged. For example, picking only a start date saves nothing.
                if (c == null) return;

                string startDate = rw.getStringValueForColumn("Start Date");
                // Parsed with the same format the column uses and that reload writes.
                DateTime? effectiveStartDateTime = DateTimeHelpers.Parse(startDate, "MM/dd/yyyy h:mm tt");

                string endDate = rw.getStringValueForColumn("End Date");
                DateTime? effectiveEndDateTime = DateTimeHelpers.Parse(endDate, "MM/dd/yyyy h:mm tt");

                string performedStartDateTimeStr = rw.getStringValueForColumn("Performed Start Date");
                DateTime? performedStartDateTime = DateTimeHelpers.Parse(performedStartDateTimeStr, "MM/dd/yyyy h:mm tt");
                
                string performedEndDateTimeStr = rw.getStringValueForColumn("Performed End Date");
                DateTime? performedEndDateTime = DateTimeHelpers.Parse(performedEndDateTimeStr, "MM/dd/yyyy h:mm tt");

                // The reason codes are copied as raw strings and are not checked against their
                // lookup tables here.
                string reasonDone = rw.getStringValueForColumn("ReasonDone");
                string reasonNotDone = rw.getStringValueForColumn("ReasonNotDone");

                gfw.acctid = acctid;
                gfw.filenumber = 23;
                gfw.Intervention.code = c;
                gfw.Intervention.date = date;
                gfw.Intervention.effectiveStartDateTime = effectiveStartDateTime;
                gfw.Intervention.effectiveEndDateTime = effectiveEndDateTime;
                gfw.Intervention.performedStartDateTime = performedStartDateTime;
                gfw.Intervention.performedEndDateTime = performedEndDateTime;
                gfw.Intervention.reasonDoneCode = reasonDone;
                gfw.Intervention.reasonNotDoneCode = reasonNotDone;
                gfw.fid = fid;
                // The save is made without an audit log entry.
                gfw.save(false/*createAuditLog*/);

                // fidChanged stays true unless the column holds a string equal to the wrapper's
                // fid after save. For example, "0" in the column against a fid of 57 writes "57"
                // back.
                bool fidChanged = true;
                if (rw != null && !(rw["FID"] is DBNull) && rw["FID"] is string)
                    fidChanged = !string.Equals(gfw.fid.ToString(), (string)(rw["FID"]));

                if (fidChanged) {
                    // Detached so that writing FID does not run this handler again and save a
                    // second time.
                    myTable.RowChanged -= new DataRowChangeEventHandler(myTable_RowChanged);
                    rw["FID"] = gfw.fid.ToString();
                    myTable.RowChanged += new DataRowChangeEventHandler(myTable_RowChanged);
                }

                myTable.RowChanged -= new DataRowChangeEventHandler(myTable_RowChanged);
                // Storing the wrapper means the next edit to this row updates the same object
                // through the reuse step above.
                rw["interventionWrapper"] = gfw;
                myTable.RowChanged += new DataRowChangeEventHandler(myTable_RowChanged);
            }
            else {
                myTable.RowChanged -= new DataRowChangeEventHandler(myTable_RowChanged);
                // Only stamps the date. format comes from the base grid field.
                rw["Date"] = format(date);
                myTable.RowChanged += new DataRowChangeEventHandler(myTable_RowChanged);
            }
        }

        /// <summary>
        /// NAME: displayDetails
        /// DESCRIPTION: Allows the gridfield to display a label and value with information about the currently selected row.
        /// </summary>    
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void displayDetails(object sender, EventArgs e) {
            // Skips the details popup once disposal has begun.
            if (disposalStarted) return;

            DataGridViewSelectedRowCollection rows = SelectedRows;
            // Only the first selected row is used, and the designer sets MultiSelect to false.
            if (rows == null || rows.Count < 1) return;
            DataGridViewRow row = rows[0];

            // Rows that are not bound to a DataRowView, such as the new-row placeholder, show
            // nothing.
            if (row.DataBoundItem == null)
                return;

            if (!(row.DataBoundItem is DataRowView))
                return;

            DataRowView drv = (DataRowView)row.DataBoundItem;
            if (drv.Row == null) return;

            DataRow dataRow = drv.Row;

            string code = dataRow.getStringValueForColumn("Code");
            string reasonDone = dataRow.getStringValueForColumn("ReasonDone");
            string reasonNotDone = dataRow.getStringValueForColumn("ReasonNotDone");

            interventionWrapper gfWrapper = dataRow.getValueForColumn<interventionWrapper>("interventionWrapper");

            StringBuilder sb = new StringBuilder();
            Code c = null;
            Code reasonDoneCode = null;
            SelectableItem reasonNotDoneCode = null;

            // The code is looked up in the sorted code list with Code.CompareCode, not in
            // interventionCodeDT. A code missing from that list shows as "Not Set".
            if (!string.IsNullOrEmpty(code)) {
                Code compare = new Code(code, null);
                c = ValneVo.SearchList_GetFirstMatching(compare, ValueSet.getInterventionCodeSortedList(), Code.CompareCode());
            }

            if (!string.IsNullOrEmpty(reasonDone)) {
                Code compare = new Code(reasonDone, null);
                reasonDoneCode = ValneVo.SearchList_GetFirstMatching(compare, ValueSet.getInterventionReasonDoneCodeSortedList(), Code.CompareCode());
            }

            if (!string.IsNullOrEmpty(reasonNotDone)) {
                SelectableItem compare = new SelectableItem(reasonNotDone, null);
                reasonNotDoneCode = ValneVo.SearchList_GetFirstMatching(compare, SelectableItem.getMedicalOrOtherReasonNotDoneCodeSortedList(), SelectableItem.CompareCode());
            }

            // The message has four sections, each of which prints "Not Set" when its value is
            // missing. The Nullflavor and ValueSet lines show the fields of the looked-up list
            // entry, not the row's Nullflavor and Category columns.
            sb.Append("Intervention (Code):").Append(Environment.NewLine);
            if (c != null) {
                sb.Append("\t").Append("Code: ").Append(!string.IsNullOrEmpty(c.CodeStr) ? c.CodeStr : string.Empty).Append(Environment.NewLine);
                sb.Append("\t").Append("Description: ").Append(!string.IsNullOrEmpty(c.Description) ? c.Description : string.Empty).Append(Environment.NewLine);
                sb.Append("\t").Append("CodeSystemName: ").Append(!string.IsNullOrEmpty(c.codeSystemName) ? c.codeSystemName : string.Empty).Append(Environment.NewLine);
                sb.Append("\t").Append("CodeSystem: ").Append(!string.IsNullOrEmpty(c.CodeSystem) ? c.CodeSystem : string.Empty).Append(Environment.NewLine);
                sb.Append("\t").Append("Nullflavor: ").Append(!string.IsNullOrEmpty(c.nullFlavor) ? c.nullFlavor : string.Empty).Append(Environment.NewLine);
                sb.Append("\t").Append("ValueSet: ").Append(!string.IsNullOrEmpty(c.ValueSet) ? c.ValueSet : string.Empty).Append(Environment.NewLine);
            }
            else
                sb.Append("\t").Append("Not Set");
            sb.Append(Environment.NewLine);

            sb.Append("Translation Codes:").Append(Environment.NewLine);
            // Translation codes are read only from the stored wrapper, so a row with no wrapper
            // shows "Not Set".
            if (gfWrapper != null && gfWrapper.Intervention != null && ValneVo.NotNullOrEmpty(gfWrapper.Intervention.TranslationCodeList)) {
                for (int i = 0; i < gfWrapper.Intervention.TranslationCodeList.Count; i++) {
                    Code transCode = gfWrapper.Intervention.TranslationCodeList[i];
                    sb.Append("\t").Append("Code: ").Append(!string.IsNullOrEmpty(transCode.CodeStr) ? transCode.CodeStr : string.Empty).Append(Environment.NewLine);
                    sb.Append("\t").Append("Description: ").Append(!string.IsNullOrEmpty(transCode.Description) ? transCode.Description : string.Empty).Append(Environment.NewLine);
                    sb.Append("\t").Append("CodeSystem: ").Append(!string.IsNullOrEmpty(transCode.CodeSystem) ? transCode.CodeSystem : string.Empty).Append(Environment.NewLine);
                    sb.Append(Environment.NewLine);
                }
            }
            else {
                sb.Append("\t").Append("Not Set");
                sb.Append(Environment.NewLine);
            }

            sb.Append("Reason Done (Code):").Append(Environment.NewLine);
            if (reasonDoneCode != null) {
                sb.Append("\t").Append("Code: ").Append(!string.IsNullOrEmpty(reasonDoneCode.CodeStr) ? reasonDoneCode.CodeStr : string.Empty).Append(Environment.NewLine);
                sb.Append("\t").Append("Description: ").Append(!string.IsNullOrEmpty(reasonDoneCode.Description) ? reasonDoneCode.Description : string.Empty).Append(Environment.NewLine);
                sb.Append("\t").Append("CodeSystem: ").Append(!string.IsNullOrEmpty(reasonDoneCode.CodeSystem) ? reasonDoneCode.CodeSystem : string.Empty).Append(Environment.NewLine);
            }
            else
                sb.Append("\t").Append("Not Set");
            sb.Append(Environment.NewLine);

            sb.Append("Reason Not Done (Code):").Append(Environment.NewLine);
            if (reasonNotDoneCode != null) {
                sb.Append("\t").Append("Code: ").Append(!string.IsNullOrEmpty(reasonNotDoneCode.Code) ? reasonNotDoneCode.Code : string.Empty).Append(Environment.NewLine);
                sb.Append("\t").Append("Description: ").Append(!string.IsNullOrEmpty(reasonNotDoneCode.Text) ? reasonNotDoneCode.Text : string.Empty).Append(Environment.NewLine);
                sb.Append("\t").Append("CodeSystem: ").Append(!string.IsNullOrEmpty(reasonNotDoneCode.CodingSystem) ? reasonNotDoneCode.CodingSystem : string.Empty).Append(Environment.NewLine);
            }
            else
                sb.Append("\t").Append("Not Set");

            // Shows the text built above in a message box titled "Details".
            CustomMessageBox.ShowBox("Details", sb.ToString(), false);

        }

        /// <summary>
        /// NAME: removeRowExtended
        /// DESCRIPTION: removes the record of the removed row from the patient's file.
        /// CALLED BY: removeRow
        /// </summary>        
        /// <param name="rowIndex"></param>
        protected override void removeRowExtended(int rowIndex) {
            if (disposalStarted) return;
            // Read-only grids never remove stored records.
            if (readOnly) return;

            DataRow row = null;
            try {
                // rowIndex is an index into the DataTable behind the BindingSource. Any exception,
                // such as a DataSource that is not a BindingSource or an index out of range,
                // leaves row null.
                row = ((DataTable)(DataSource as BindingSource).DataSource).Rows[rowIndex];
            }
            catch (Exception) { }

            int fid = 0;
            if (row != null) {
                string idStr = row.getStringValueForColumn("FID");
                int.TryParse(idStr, out fid);
            }

            // A row with no positive id has no stored record, so nothing is removed.
            if (!(fid > 0)) return;
            // Removes the record by its file id through the admin object.
            NORMETOAdmin.Admin.removeEHRFile(fid, NORMETOAdmin.DataViewType.Intervention);
        }

        #region parseData
        public override void addOldData(DateTime date, string serializedDataTable) {
        }
        #endregion parseData

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
        }

    }

    #region InterventionCtrl
    public partial class InterventionCtrl : UserControl, ElteVel.IGridFieldContainerControl {

        #region vars
        /// <summary>
        /// If its field has non-empty text, that text becomes the title label's text.
        /// </summary>
        public FieldWrapper fieldWrap;
        /// <summary>
        /// Read by ProcessCmdKey to decide whether command keys are routed to OnKeyDown.
        /// </summary>
        public bool editMode = false;
        #endregion vars


        public bool ReadOnly {
            set {
                List<Control> subCtrls = null;
                // When the sub-controls cannot be gathered, neither read-only nor enabled state
                // changes.
                if (!NORMETOControl.getAllSubControls(this, ref subCtrls)) return;

                NORMETOControl.setReadOnly(value, subCtrls);

                List<Type> omitTypes = new List<Type>();
                omitTypes.Add(typeof(DataGridView));
                // Enables or disables every sub-control, with DataGridView in the list of types
                // passed as omitted.
                NORMETOControl.enable(!value, omitTypes, subCtrls);
            }
        }

        #region props
        public InterventionGridField InterventionGF { get { return interventionGF; } set { interventionGF = value; } }
        /// <summary>
        /// Reads and writes the grid's Text, not the title label's.
        /// </summary>
        public override string Text { get { return interventionGF.Text; } set { interventionGF.Text = value; } }
        #endregion props


        /// <summary>
        /// This particular constructor is for the IDE use only.
        /// It'll keep the class from breaking when being modified/viewed within the IDE.
        /// </summary>
        public InterventionCtrl() {
            InitializeComponent();
        }

        /// <summary>
        /// With false, interventionGF and titleLbl stay null until init is called.
        /// </summary>
        public InterventionCtrl(bool initializeComponent) {
            if (initializeComponent)
                InitializeComponent();
        }

        /// <summary>
        /// initializeComponent must be true here, because interventionGF and titleLbl are created
        /// only by InitializeComponent and are used right below.
        /// </summary>
        public InterventionCtrl(FieldWrapper fieldWrap, int acctid, bool initializeComponent = true)
            : this(initializeComponent) {
            this.fieldWrap = fieldWrap;
            // The designer builds the grid with its parameterless constructor, so acctid is 0
            // until this line. Call reload on the grid only after this line.
            interventionGF.Acctid = acctid;

            // Otherwise the designer's "Title:" text stays.
            if (fieldWrap != null && fieldWrap.field != null && !string.IsNullOrEmpty(fieldWrap.field.text))
                titleLbl.Text = fieldWrap.field.text;
        }

        /// <summary>
        /// Builds the designer controls for an instance created with initializeComponent set to
        /// false.
        /// </summary>
        public void init() {
            InitializeComponent();
        }

        /// <summary>
        /// In edit mode, forwards command keys to OnKeyDown so they are handled by this control.
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            // Returning false marks the key as not handled here as a command key, so it goes
            // through normal processing.
            if (!editMode)
                return false;
            else {
                // Finds the protected OnKeyDown on the runtime type through reflection, including
                // an override in a subclass, and calls it with the key data.
                var onKeyDown = GetType().GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                onKeyDown.Invoke(this, new object[] { new KeyEventArgs(keyData) });
                // Returning true marks the key as consumed, so it is not processed further.
                return true;
            }
        }

        /// <summary>
        /// Forwards the data to the grid field.
        /// </summary>
        /// <param name="val"></param>
        public void setData(string val) {
            // Passes the value to setData on the grid.
            interventionGF.setData(val);
        }
    }
    #endregion InterventionCtrl

}
