/*
 * Shows, edits and saves the diagnostic studies of one account in a data grid, with each row
 * holding a code, its code system, value set, null flavor, reason not done and three dates. The
 * constructors load the option lists and lookup tables, wire the edit handlers unless the grid is
 * read-only, and then call setup to define the columns. reload fills the table either from the
 * data handler (editable) or from a supplied list (read-only), with the row handler detached while
 * it fills. After that, each committed row edit builds or updates a wrapper, saves it, and writes
 * the saved FID and wrapper back into the row. Picking a description, or choosing a code in the
 * code finder, fills the code columns; other handlers show a details box or remove the stored
 * record.
 */
using normeto.libs;
using normeto.libs.CQM;
using normeto.opti.utilities;
using normeto.opti.uts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ValueSet = normeto.libs.CQM.ValueSet;

namespace Callaren {
    public class DiagnosticStudyGridField : DatedGridField {
        /// <summary>
        /// Used as the choice list of the Description column, so the order users see in that list
        /// is the order of this array.
        /// </summary>
        private SelectableItem[] diagnosticStudyOptionArr;
        /// <summary>
        /// Searched by code (CompareCode) when a bracketed code is typed into Description, so it
        /// must stay paired with that comparer.
        /// </summary>
        private List<SelectableItem> diagnosticStudyOptionCodeSorted;
        /// <summary>
        /// Searched by text (CompareText) after each Description change to fill the code, code
        /// system and value set cells.
        /// </summary>
        private List<SelectableItem> diagnosticStudyOptionDescSorted;
        /// <summary>
        /// Backs the Nullflavor dropdown, which shows its "Text" column and stores its "Code"
        /// column in the row.
        /// </summary>
        DataTable nullflavorDT;
        DataTable reasonNotDoneSiDT;
        /// <summary>
        /// Passed to the data handler in reload and stamped on every wrapper saved by
        /// myTable_RowChanged.
        /// </summary>
        private int acctid;
        public int Acctid { get { return acctid; } set { acctid = value; } }
        /// <summary>
        /// Used as the row source only when the grid is read-only; editable grids fetch their rows
        /// instead.
        /// </summary>
        List<diagnosticStudyWrapper> procWrapList;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// This constructor always wires the three handlers and never sets acctid, so it stays 0
        /// unless the Acctid property is set before reload.
        /// </summary>
        public DiagnosticStudyGridField() : base(true) {
            this.donotsave = true;
            this.dontdisplaycolor = true;
            this.should_displayDetails = true;
            // In the designer, no lookups are loaded and setup is skipped, so no database access
            // happens at design time.
            if (!RensaFen.DesignMode()) {
                this.diagnosticStudyOptionArr = SelectableItem.getDiagnosticStudyOptionsDescSortedArray();
                this.diagnosticStudyOptionCodeSorted = SelectableItem.getDiagnosticStudyOptionsCodeSortedList();
                this.diagnosticStudyOptionDescSorted = SelectableItem.getDiagnosticStudyOptionsDescSortedList();
                this.nullflavorDT = SelectableItem.getNullflavorDt();
                this.reasonNotDoneSiDT = SelectableItem.getMedicalOrOtherReasonNotDoneDt();
            }
            // Handlers are attached before setup adds the columns; none of them fires until rows
            // are edited.
            myTable.RowChanged += new DataRowChangeEventHandler(myTable_RowChanged);
            this.CellValueChanged += new DataGridViewCellEventHandler(this_CellValueChanged);
            this.CellContentClick += new DataGridViewCellEventHandler(this_CellContentClick);
            if (!RensaFen.DesignMode()) this.setup();
        }

        /// <summary>
        /// Passes a null list and readOnly false, so reload always fetches rows for the account
        /// instead of using a supplied list.
        /// </summary>
        public DiagnosticStudyGridField(int acctid) : this(acctid, null, false) {}

        /// <summary>
        /// readOnly goes to the base class, and the checks below and in reload read it back through
        /// this.readOnly.
        /// </summary>
        public DiagnosticStudyGridField(int acctid, List<diagnosticStudyWrapper> procWrapList, bool readOnly) : base(true, true, readOnly) {
            this.donotsave = true;
            this.acctid = acctid;
            this.procWrapList = procWrapList;
            if(!RensaFen.DesignMode()) {
                this.diagnosticStudyOptionArr = SelectableItem.getDiagnosticStudyOptionsDescSortedArray();
                this.diagnosticStudyOptionCodeSorted = SelectableItem.getDiagnosticStudyOptionsCodeSortedList();
                this.diagnosticStudyOptionDescSorted = SelectableItem.getDiagnosticStudyOptionsDescSortedList();
                this.nullflavorDT = SelectableItem.getNullflavorDt();
                this.reasonNotDoneSiDT = SelectableItem.getMedicalOrOtherReasonNotDoneDt();
            }

            // Read-only grids get no handlers, so edits are never saved, Description never fills
            // the code cells, and Find Code opens nothing.
            if (!this.readOnly) {
                myTable.RowChanged += new DataRowChangeEventHandler(myTable_RowChanged);
                this.CellValueChanged += new DataGridViewCellEventHandler(this_CellValueChanged);
                this.CellContentClick += new DataGridViewCellEventHandler(this_CellContentClick);
            }
            if(!RensaFen.DesignMode()) this.setup();
        }

        /// <summary>
        /// Column order here is the display order; rows written in reload and read in
        /// myTable_RowChanged refer to these columns by name.
        /// </summary>
        public override void setup() {
            // Without NORMETOAdmin.Admin no columns are added, and the grid stays empty of columns.
            if (NORMETOAdmin.Admin != null) {
                base.setup();
                serialDataGridViewColumn sDGVC = null;
                // Zero width keeps FID out of view, while myTable_RowChanged and removeRowExtended
                // still read it to find the stored record.
                sDGVC = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 0, "FID", "FID", String.Empty, false);
                base.addserialDGVC(sDGVC);
                sDGVC = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 100, "Code", "Code", null, false, false);
                base.addserialDGVC(sDGVC);
                // The Description column gets the option array as its choices, so a cell can hold
                // either a SelectableItem or typed text.
                sDGVC = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 250, "Description", "Description", diagnosticStudyOptionArr, true, true);
                base.addserialDGVC(sDGVC);
                sDGVC = new serialDataGridViewColumn(serialDataGridViewColumn.colType.BUTTON, 100, "FindCode", "Find Code", "Find Code", true);
                base.addserialDGVC(sDGVC);
                sDGVC = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 100, "CodeSystem", "Code System", null, false, false);
                base.addserialDGVC(sDGVC);
                sDGVC = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 100, "ValueSet", "Value Set", null, false, false);
                base.addserialDGVC(sDGVC);
                // A value of "-1" stored by this dropdown is turned into null when the row is
                // saved.
                sDGVC = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 200, "Nullflavor", "Nullflavor", this.nullflavorDT, typeof(string), "Text", "Code", true);
                base.addserialDGVC(sDGVC);
                // Bound to the reason-not-done table in the same way as Nullflavor: it shows Text
                // and stores Code.
                sDGVC = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 200, "ReasonNotDone", "Reason Not Done", this.reasonNotDoneSiDT, typeof(string), "Text", "Code", true);
                base.addserialDGVC(sDGVC);
                // This format must match both the ToString format in reload and the parse format
                // in myTable_RowChanged, or saved dates will not read back.
                sDGVC = new serialDataGridViewColumn(serialDataGridViewColumn.colType.DATE_NULLABLE, 170, "Order Date", "Order Date", String.Empty, true);
                sDGVC.dateFormat = "MM/dd/yyyy h:mm tt";
                base.addserialDGVC(sDGVC);
                sDGVC = new serialDataGridViewColumn(serialDataGridViewColumn.colType.DATE_NULLABLE, 170, "Performed Start Date", "Performed Start Date", String.Empty, true);
                sDGVC.dateFormat = "MM/dd/yyyy h:mm tt";
                base.addserialDGVC(sDGVC);
                sDGVC = new serialDataGridViewColumn(serialDataGridViewColumn.colType.DATE_NULLABLE, 170, "Performed End Date", "Performed End Date", String.Empty, true);
                sDGVC.dateFormat = "MM/dd/yyyy h:mm tt";
                base.addserialDGVC(sDGVC);
                // Hidden column typed to hold the wrapper object itself, so later edits update the
                // same object and displayDetails can read its translation codes.
                sDGVC = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 0, "diagnosticStudyWrapper", "diagnosticStudyWrapper", null, typeof(diagnosticStudyWrapper), null, null, false);
                base.addserialDGVC(sDGVC);
            }
        }

        public void reload() {
            // Detached so that adding rows does not fire saves; a new delegate to the same method
            // and target is equal, so the removal works.
            if (!this.readOnly) myTable.RowChanged -= new DataRowChangeEventHandler(myTable_RowChanged);
            myTable.Rows.Clear();

            List<diagnosticStudyWrapper> diagnosticStudyWrapList = null;
            AuditLog_RecordAction.AddWrapper auditWrapper = null;

            if (!this.readOnly) {
                // The audit wrapper returned by the fetch is logged as a View action right away,
                // before any row is shown.
                diagnosticStudyWrapList = diagnosticStudyWrapper.DataHandler.DataHandlerProp.getDiagnosticStudyList(this.acctid, true, out auditWrapper);
                AuditLog_RecordAction.convertAndAdd(auditWrapper, NORMETOAdmin.DataActionType.View, "Displaying Diagnostic Study in grid", null, null);
            } else diagnosticStudyWrapList = this.procWrapList;

            // A null or empty list leaves the table empty after the Clear above.
            if (ValneVo.NotNullOrEmpty<diagnosticStudyWrapper>(diagnosticStudyWrapList)) {
                foreach (diagnosticStudyWrapper diagnosticStudyWrap in diagnosticStudyWrapList) {
                    DataRow dr = myTable.NewRow();

                    // FID is always set, but when DiagnosticStudy is null every other cell,
                    // including the wrapper column, stays DBNull.
                    dr["FID"] = diagnosticStudyWrap.fid.ToString();
                    if (diagnosticStudyWrap.DiagnosticStudy != null) {
                        // Each code field is copied only when it is non-empty, so missing values
                        // stay DBNull instead of becoming empty strings.
                        if (diagnosticStudyWrap.DiagnosticStudy.code != null && !string.IsNullOrEmpty(diagnosticStudyWrap.DiagnosticStudy.code.CodeStr)) dr["Code"] = diagnosticStudyWrap.DiagnosticStudy.code.CodeStr;
                        if (diagnosticStudyWrap.DiagnosticStudy.code != null && !string.IsNullOrEmpty(diagnosticStudyWrap.DiagnosticStudy.code.Description)) dr["Description"] = diagnosticStudyWrap.DiagnosticStudy.code.Description;
                        if (diagnosticStudyWrap.DiagnosticStudy.code != null && !string.IsNullOrEmpty(diagnosticStudyWrap.DiagnosticStudy.code.CodeSystem)) dr["CodeSystem"] = diagnosticStudyWrap.DiagnosticStudy.code.CodeSystem;
                        if (diagnosticStudyWrap.DiagnosticStudy.code != null && !string.IsNullOrEmpty(diagnosticStudyWrap.DiagnosticStudy.code.ValueSet)) dr["ValueSet"] = diagnosticStudyWrap.DiagnosticStudy.code.ValueSet;
                        if (diagnosticStudyWrap.DiagnosticStudy.code != null && !string.IsNullOrEmpty(diagnosticStudyWrap.DiagnosticStudy.code.nullFlavor)) dr["Nullflavor"] = diagnosticStudyWrap.DiagnosticStudy.code.nullFlavor;
                        if (!string.IsNullOrEmpty(diagnosticStudyWrap.DiagnosticStudy.reasonNotDoneCode)) dr["ReasonNotDone"] = diagnosticStudyWrap.DiagnosticStudy.reasonNotDoneCode;

                        // The custom format uses the current culture's date separator and AM/PM
                        // designator; a time of 14:05 is written as "2:05 PM".
                        if (diagnosticStudyWrap.DiagnosticStudy.orderedDateTime.HasValue) dr["Order Date"] = diagnosticStudyWrap.DiagnosticStudy.orderedDateTime.Value.ToString("MM/dd/yyyy h:mm tt");
                        if (diagnosticStudyWrap.DiagnosticStudy.performedStartDateTime.HasValue) dr["Performed Start Date"] = diagnosticStudyWrap.DiagnosticStudy.performedStartDateTime.Value.ToString("MM/dd/yyyy h:mm tt");
                        if (diagnosticStudyWrap.DiagnosticStudy.performedEndDateTime.HasValue) dr["Performed End Date"] = diagnosticStudyWrap.DiagnosticStudy.performedEndDateTime.Value.ToString("MM/dd/yyyy h:mm tt");

                        // Stored so that a later edit of this row saves over this same wrapper
                        // instead of a new one.
                        dr["diagnosticStudyWrapper"] = diagnosticStudyWrap;
                    }
                    myTable.Rows.Add(dr);
                }
            }

            // Reattached only in editable mode, matching the constructor, so a read-only grid
            // never gains the handler.
            if (!this.readOnly) myTable.RowChanged += new DataRowChangeEventHandler(myTable_RowChanged);
        }

        private void myTable_RowChanged(object sender, DataRowChangeEventArgs e) {
            DataRow changedDataRow = e.Row;

            // An empty table means nothing can be saved from this event.
            if(myTable.Rows.Count < 1) return;

            bool hasChangedRow = false;
            // Stops the handler from saving a row that is no longer in the table, by comparing
            // each row with the changed one.
            foreach(DataRow dr in myTable.Rows) {
                if(changedDataRow.Equals(dr)) {
                    hasChangedRow = true;
                    break;
                }
            }

            if(!hasChangedRow) return;

            // A FID that fails to parse gives 0, and any negative value is clamped to 0 before
            // being saved on the wrapper.
            int fid = 0;
            string fid_str = changedDataRow.getStringValueForColumn("FID");
            int.TryParse(fid_str, out fid);
            if(fid < 0) fid = 0;
            // Used as the fallback Date value in the else branch when the row has no Date yet.
            DateTime dt = DateTime.Today;

            // A row is saved only once its Date cell has a value; otherwise the else branch fills
            // Date and nothing is saved on this event.
            if (!string.IsNullOrEmpty(changedDataRow["Date"].ToString())) {
                diagnosticStudyWrapper diagnosticStudyWrap = changedDataRow.getValueForColumn<diagnosticStudyWrapper>("diagnosticStudyWrapper");
                // Rows filled without a study, or newly added rows, get a fresh wrapper and study
                // here.
                if (diagnosticStudyWrap == null) diagnosticStudyWrap = new diagnosticStudyWrapper();
                if (diagnosticStudyWrap.DiagnosticStudy == null) diagnosticStudyWrap.DiagnosticStudy = new MedRecDiagnosticStudy();

                // If parsing fails, TryParse sets dt to DateTime.MinValue, and that value becomes
                // the order date unless Order Date is filled in.
                DateTime.TryParse(changedDataRow["Date"].ToString(), out dt);

                string codeStr = changedDataRow.getStringValueForColumn("Code");

                string description = null;
                // The cell holds a SelectableItem when chosen from the list and a string when
                // typed; any other type leaves description null.
                Object description_obj = changedDataRow.getValueForColumn<object>("Description");
                if (description_obj != null) {
                    if(description_obj is SelectableItem) {
                        SelectableItem selectableItem = (SelectableItem)description_obj;
                        description = selectableItem.Text;
                    } else if (description_obj is string) description = (string)description_obj;
                }

                string codeSystem = changedDataRow.getStringValueForColumn("CodeSystem");
                string valueSet = changedDataRow.getStringValueForColumn("ValueSet");
                string nullflavor = changedDataRow.getStringValueForColumn("Nullflavor");
                // "-1" from the Nullflavor dropdown is saved as no null flavor.
                if (string.Equals(nullflavor, "-1")) nullflavor = null;
                // Only code, description, code system, value set and null flavor come from the
                // row; the other Code fields are null.
                Code code = new Code(codeStr, description, null, codeSystem, null, valueSet, nullflavor);

                string orderedDateStr = changedDataRow.getStringValueForColumn("Order Date");
                // Each date is parsed with the same format used in setup and reload; the nullable
                // results go straight onto the study.
                DateTime? orderedDate = DateTimeHelpers.Parse(orderedDateStr, "MM/dd/yyyy h:mm tt");

                string performedStartDateStr = changedDataRow.getStringValueForColumn("Performed Start Date");
                DateTime? performedStartDate = DateTimeHelpers.Parse(performedStartDateStr, "MM/dd/yyyy h:mm tt");

                string performedEndDateStr = changedDataRow.getStringValueForColumn("Performed End Date");
                DateTime? performedEndDate = DateTimeHelpers.Parse(performedEndDateStr, "MM/dd/yyyy h:mm tt");

                string reasonNotDone = changedDataRow.getStringValueForColumn("ReasonNotDone");

                // Account and file number are stamped on every save, whether the wrapper came from
                // the row or was just created.
                diagnosticStudyWrap.acctid = this.acctid;
                diagnosticStudyWrap.filenumber = 24;
                ((MedRecDiagnosticStudy)diagnosticStudyWrap.DiagnosticStudy).code = code;
                ((MedRecDiagnosticStudy)diagnosticStudyWrap.DiagnosticStudy).orderedDateTime = dt;
                if (orderedDate.HasValue) ((MedRecDiagnosticStudy)diagnosticStudyWrap.DiagnosticStudy).orderedDateTime = orderedDate.Value; //this overrides dt chosen in grid bc user may want to provide more detail with time
                ((MedRecDiagnosticStudy)diagnosticStudyWrap.DiagnosticStudy).performedStartDateTime = performedStartDate;
                ((MedRecDiagnosticStudy)diagnosticStudyWrap.DiagnosticStudy).performedEndDateTime = performedEndDate;
                ((MedRecDiagnosticStudy)diagnosticStudyWrap.DiagnosticStudy).reasonNotDoneCode = reasonNotDone;

                // The row's FID (0 for a new row) is set on the wrapper before save, which may
                // assign it a different fid.
                diagnosticStudyWrap.fid = fid;
                diagnosticStudyWrap.save(false);

                // Defaults to true, so a DBNull or non-string FID cell is always overwritten; e.g.
                // a row with FID "0" saved as fid 57 gets "57" written back.
                bool changedFID = true;
                if (changedDataRow != null && !(changedDataRow["FID"] is DBNull) && changedDataRow["FID"] is string) changedFID = !Equals(diagnosticStudyWrap.fid.ToString(), (string)changedDataRow["FID"]);
                if (changedFID) {
                    // Each write-back is done with the handler detached, because writing a cell
                    // raises RowChanged again and would save the row a second time.
                    myTable.RowChanged -= new DataRowChangeEventHandler(myTable_RowChanged);
                    changedDataRow["FID"] = diagnosticStudyWrap.fid.ToString();
                    myTable.RowChanged += new DataRowChangeEventHandler(myTable_RowChanged);
                }
                myTable.RowChanged -= new DataRowChangeEventHandler(myTable_RowChanged);
                // The wrapper is written back on every save so the next edit of this row reuses it
                // and keeps its fid.
                changedDataRow["diagnosticStudyWrapper"] = diagnosticStudyWrap;
                myTable.RowChanged += new DataRowChangeEventHandler(myTable_RowChanged);
            } else {
                myTable.RowChanged -= new DataRowChangeEventHandler(myTable_RowChanged);
                // The handler is detached around the write, so filling Date does not save the row;
                // the next edit of the row does.
                changedDataRow["Date"] = this.format(dt); //misformed string gets intercepted here
                myTable.RowChanged += new DataRowChangeEventHandler(myTable_RowChanged);
            }
        }

        protected override void displayDetails(object sender, EventArgs e) {
            if (disposalStarted) return; //disposalStarted in GridField
            DataGridViewSelectedRowCollection rows = this.SelectedRows;
            // Only the first selected row is shown; with nothing selected no box appears.
            if (rows == null || rows.Count < 1) return;
            DataGridViewRow row = rows[0];
            if (row.DataBoundItem == null || !(row.DataBoundItem is DataRowView)) return;
            DataRowView dataRowView = (DataRowView)row.DataBoundItem;
            if (dataRowView.Row == null) return;
            DataRow dataRow = dataRowView.Row;
            string codeStr = dataRow.getStringValueForColumn("Code");
            string reasonNotDoneCode = dataRow.getStringValueForColumn("ReasonNotDone");
            diagnosticStudyWrapper diagnosticStudyWrap = dataRow.getValueForColumn<diagnosticStudyWrapper>("diagnosticStudyWrapper");
            StringBuilder sb = new StringBuilder();

            Code code = null;
            SelectableItem reasonNotDone = null;

            // The code is looked up by code string alone in the diagnostic study value set, so the
            // details come from that set, not from the row's own description, and an unknown code
            // shows "Not Set".
            if (!string.IsNullOrEmpty(codeStr)) {
                Code searchCode = new Code(codeStr, (string)null);
                code = ValneVo.SearchList_GetFirstMatching<Code>(searchCode, ValueSet.getDiagnosticStudyCodeSortedList(), Code.CompareCode());
            }

            // The reason-not-done code is looked up the same way, matching on code only.
            if (!string.IsNullOrEmpty(reasonNotDoneCode)) {
                SelectableItem sItemReasonNotDone = new SelectableItem(reasonNotDoneCode, null);
                reasonNotDone = ValneVo.SearchList_GetFirstMatching<SelectableItem>(sItemReasonNotDone, SelectableItem.getMedicalOrOtherReasonNotDoneCodeSortedList(), SelectableItem.CompareCode());
            }

            sb.Append("Diagnostic Study (Code):").Append(Environment.NewLine);
            if (code != null) {
                sb.Append("\t").Append("Code: ").Append(!string.IsNullOrEmpty(code.CodeStr) ? code.CodeStr : string.Empty).Append(Environment.NewLine);
                sb.Append("\t").Append("Description: ").Append(!string.IsNullOrEmpty(code.Description) ? code.Description : string.Empty).Append(Environment.NewLine);
                sb.Append("\t").Append("CodeSystemName: ").Append(!string.IsNullOrEmpty(code.codeSystemName) ? code.codeSystemName : string.Empty).Append(Environment.NewLine);
                sb.Append("\t").Append("CodeSystem: ").Append(!string.IsNullOrEmpty(code.CodeSystem) ? code.CodeSystem : string.Empty).Append(Environment.NewLine);
                sb.Append("\t").Append("Nullflavor: ").Append(!string.IsNullOrEmpty(code.nullFlavor) ? code.nullFlavor : string.Empty).Append(Environment.NewLine);
                sb.Append("\t").Append("ValueSet: ").Append(!string.IsNullOrEmpty(code.ValueSet) ? code.ValueSet : string.Empty).Append(Environment.NewLine);
            } else sb.Append("\t").Append("Not Set");
            sb.Append(Environment.NewLine);
            sb.Append("Translation Codes:").Append(Environment.NewLine);
            // Translation codes come only from the wrapper stored in the row, so rows without a
            // wrapper always show "Not Set".
            if (diagnosticStudyWrap != null && diagnosticStudyWrap.DiagnosticStudy != null && ValneVo.NotNullOrEmpty<Code>(diagnosticStudyWrap.DiagnosticStudy.TranslationCodeList)) {
                for (int i = 0; i < diagnosticStudyWrap.DiagnosticStudy.TranslationCodeList.Count; i++) {
                    Code translationCode = diagnosticStudyWrap.DiagnosticStudy.TranslationCodeList[i];
                    sb.Append("\t").Append("Code: ").Append(!string.IsNullOrEmpty(translationCode.CodeStr) ? translationCode.CodeStr : string.Empty).Append(Environment.NewLine);
                    sb.Append("\t").Append("Description: ").Append(!string.IsNullOrEmpty(translationCode.Description) ? translationCode.Description : string.Empty).Append(Environment.NewLine);
                    sb.Append("\t").Append("CodeSystem: ").Append(!string.IsNullOrEmpty(translationCode.CodeSystem) ? translationCode.CodeSystem : string.Empty).Append(Environment.NewLine);
                    sb.Append(Environment.NewLine);
                }
            } else {
                sb.Append("\t").Append("Not Set");
                sb.Append(Environment.NewLine);
            }
            sb.Append("Reason Not Done (Code):").Append(Environment.NewLine);
            if (reasonNotDone != null) {
                sb.Append("\t").Append("Code: ").Append(!string.IsNullOrEmpty(reasonNotDone.Code) ? reasonNotDone.Code : string.Empty).Append(Environment.NewLine);
                sb.Append("\t").Append("Description: ").Append(!string.IsNullOrEmpty(reasonNotDone.Text) ? reasonNotDone.Text : string.Empty).Append(Environment.NewLine);
                sb.Append("\t").Append("CodeSystem: ").Append(!string.IsNullOrEmpty(reasonNotDone.CodingSystem) ? reasonNotDone.CodingSystem : string.Empty).Append(Environment.NewLine);
            } else sb.Append("\t").Append("Not Set");

            // The three sections are shown together in one message box titled "Details".
            CustomMessageBox.ShowBox("Details", sb.ToString(), false);
        }

        /// <summary>
        /// Resolves the row through the BindingSource and its DataTable; any failed cast or bad
        /// index leaves dr null, so nothing is removed.
        /// </summary>
        protected override void removeRowExtended(int rowIndex) {
            if (disposalStarted) return; //disposalStarted in GridField
            if (this.readOnly) return;
            DataRow dr = null;
            try {
                dr = (DataRow)((DataTable)((BindingSource)this.DataSource).DataSource).Rows[rowIndex];
            } catch (Exception) {
            }
            int fid = 0;
            if (dr != null) {
                string fid_str = dr.getStringValueForColumn("FID");
                Int32.TryParse(fid_str, out fid);
            }
            // A FID of 0 or less, or one that does not parse, means there is no stored record, so
            // the removal stops here.
            if (fid <= 0) return;
            // The stored file is removed by FID with the Procedure view type.
            NORMETOAdmin.Admin.removeEHRFile(fid, NORMETOAdmin.DataViewType.Procedure);
        }

        /// <summary>
        /// Left empty, so serialized data passed to this method adds no rows to this grid.
        /// </summary>
        public override void addOldData(DateTime date, string serializedDataTable) { }
        
        /// <summary>
        /// RowIndex &gt;= 0 skips the header row; the check is made against the column's Name.
        /// </summary>
        private void this_CellContentClick(object sender, DataGridViewCellEventArgs e) {
            //Find Code column
            if (e.RowIndex >= 0 && this.Columns[e.ColumnIndex].Name.Equals("Find Code")) {
                // The finder is limited to SNOMED CT procedure codes; the Point carries the column
                // as X and the row as Y, and it comes back in the callback's location.
                CodeFinderPage ep = new CodeFinderPage(codeSet_Target, CodeType.Type.Procedure, new List<UmlsCodeFinder.CodeSystems>(new UmlsCodeFinder.CodeSystems[] { UmlsCodeFinder.CodeSystems.SNOMED_CT }), new Point(e.ColumnIndex, e.RowIndex));
                ep.ShowDialog();
            }
        }

        /// <summary>
        /// Only a wrapper with a non-empty code string changes the row; the grid cells are
        /// addressed by their spaced names such as "Code System".
        /// </summary>
        private void codeSet_Target(object sender, CodeSetEventArgs e) { //from code finder 
            if (e.wrapper != null && e.wrapper.code != null && !string.IsNullOrEmpty(e.wrapper.code.CodeStr)) {
                Code code = e.wrapper.code;
                DataGridViewCell findCodeCell = this.Rows[e.wrapper.location.Value.Y].Cells[e.wrapper.location.Value.X];
                //specific col set here
                DataGridViewCell dgvc_Code = this.Rows[e.wrapper.location.Value.Y].Cells["Code"];
                dgvc_Code.Value = code.CodeStr;

                DataGridViewCell dgvc_Description = this.Rows[e.wrapper.location.Value.Y].Cells["Description"];
                dgvc_Description.Value = code.Description;

                DataGridViewCell dgvc_CodeSystem = this.Rows[e.wrapper.location.Value.Y].Cells["Code System"];
                dgvc_CodeSystem.Value = code.CodeSystem;

                DataGridViewCell dgvc_ValueSet = this.Rows[e.wrapper.location.Value.Y].Cells["Value Set"];
                // The value set is cleared because the finder's code brings none, so an older
                // value set would no longer match the code.
                dgvc_ValueSet.Value = String.Empty;
                // These steps must stay in this order so that the cell values are committed to the
                // row and RowChanged saves it.
                this.bs.EndEdit(); //datagridview2 uses bindingsource - these lines are needed to send concept change event
                this.NotifyCurrentCellDirty(true);
                this.EndEdit();
                this.NotifyCurrentCellDirty(false);
            }
        }

        /// <summary>
        /// Only changes in the Description column cause any action; other columns are ignored.
        /// </summary>
        void this_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            DataGridViewCell dgvc = this.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (this.Columns["Description"].Index.Equals(e.ColumnIndex)) {
                if (dgvc.OwningRow.DataBoundItem != null && dgvc.OwningRow.DataBoundItem is DataRowView) {
                    DataRow dataRow = ((DataRowView)dgvc.OwningRow.DataBoundItem).Row;
                    string description = dataRow.getStringValueForColumn("Description");

                    if (!string.IsNullOrEmpty(description)) {
                        //combined with code finder stuff
                        if (description.StartsWith("[") && description.EndsWith("]")) {
                            description = description.Replace("[", string.Empty);
                            description = description.Replace("]", string.Empty);

                            SelectableItem siCode = new SelectableItem(description, null, null);
                            SelectableItem foundCode = ValneVo.SearchList_GetFirstMatching<SelectableItem>(siCode, diagnosticStudyOptionCodeSorted, SelectableItem.CompareCode());
                            if (foundCode != null) {
                                // These values go directly into the DataRow, not through the grid
                                // cells, and only when the bracketed code is found.
                                dataRow["Code"] = foundCode.Code;
                                dataRow["CodeSystem"] = foundCode.CodingSystem;
                                dataRow["ValueSet"] = foundCode.ValueSet;
                            }
                        }
                    }
                }
                // After the bracket step, the cell's current text is also looked up as a
                // description, and a match overwrites the code cells set above.
                DataGridViewCell dgvc_Description = this.Rows[e.RowIndex].Cells["Description"];
                DataGridViewCell dgvc_Code = this.Rows[e.RowIndex].Cells["Code"];
                DataGridViewCell dgvc_CodeSystem = this.Rows[e.RowIndex].Cells["Code System"];
                DataGridViewCell dgvc_ValueSet = this.Rows[e.RowIndex].Cells["Value Set"];

                // Only a non-empty string is looked up; a SelectableItem value in the cell skips
                // this step.
                if (dgvc_Description.Value != null && dgvc_Description.Value is string && !((string)dgvc_Description.Value).Equals(string.Empty)) {
                    SelectableItem siDescription = new SelectableItem(null, (string)dgvc_Description.Value, null);
                    SelectableItem foundItem = ValneVo.SearchList_GetFirstMatching<SelectableItem>(siDescription, diagnosticStudyOptionDescSorted, SelectableItem.CompareText());
                    if (foundItem != null) {
                        dgvc_Code.Value = foundItem.Code;
                        dgvc_CodeSystem.Value = foundItem.CodingSystem;
                        dgvc_ValueSet.Value = foundItem.ValueSet;
                    }
                }
            }
        }

        /// <summary>
        /// Releases the container first, then lets the base grid finish its own disposal.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the container that Dispose releases when it is not null.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
    }
}
