/*
 * Builds and fills the WinForms grid that edits a patient's authorized users and reads the
 * authorized names back out of it. setupAuthUserGF creates and styles the grid if the caller has
 * none, defines its columns, and loads the users' text into it. It either fetches that text and
 * audits the view, or audits a view of text the caller supplied. Each failing step records its own
 * message. The outer catch adds context, sends a debug email and shows the user a generic message.
 * removeRow is the grid's button handler. The two getAuths overloads return the first names of
 * authorized rows from a grid or from a DataTable.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace normeto.libs.UI {
    public static class AuthorizedUserGridField {
        /// <summary>
        /// Uses the defaults: load the data for acctid and record the view in the audit log.
        /// </summary>
        public static void setupAuthUserGF(int acctid, ref GridField authorizedUsersGF, ref String authUserText) {
            setupAuthUserGF(acctid, ref authorizedUsersGF, ref authUserText, true, false);
        }
        /// <summary>
        /// Both grid and text are passed by ref. A grid created here, or text fetched or defaulted
        /// here, is handed back to the caller. An existing grid is reused as it is and only gets
        /// new columns and data.
        /// </summary>
        public static void setupAuthUserGF(int acctid, ref GridField authorizedUsersGF, ref String authUserText, Boolean getData, Boolean readOnly) { // Set up the authorized users grid 
            // message_box gathers details for the debug email, and sb holds the shorter text shown
            // to the user.
            StringBuilder message_box = new StringBuilder(), sb = new StringBuilder();
            try {
                // Control creation and styling only happen when the caller has no grid yet. Layout
                // values such as Location (10, 21) and Size 410x162 are fixed here.
                if(authorizedUsersGF == null) {
                    try {
                        authorizedUsersGF = new GridField();
                        authorizedUsersGF.AllowUserToOrderColumns = true;
                        authorizedUsersGF.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
                        authorizedUsersGF.AutoGenerateColumns = false;
                        authorizedUsersGF.BackgroundColor = System.Drawing.Color.FromArgb(192, 192, 255);
                        DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
                        dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
                        dataGridViewCellStyle4.BackColor = SystemColors.Control;
                        dataGridViewCellStyle4.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
                        dataGridViewCellStyle4.ForeColor = SystemColors.WindowText;
                        dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(0, 0, 192);
                        dataGridViewCellStyle4.SelectionForeColor = SystemColors.HighlightText;
                        dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
                        authorizedUsersGF.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
                        authorizedUsersGF.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                        authorizedUsersGF.EditMode = DataGridViewEditMode.EditOnEnter;
                        authorizedUsersGF.GridColor = System.Drawing.Color.Navy;
                        authorizedUsersGF.Location = new Point(10, 21);
                        authorizedUsersGF.MultiSelect = false;
                        authorizedUsersGF.Name = "authorizedUsersGF";
                        authorizedUsersGF.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
                        authorizedUsersGF.RowHeadersVisible = false;
                        authorizedUsersGF.RowTemplate.Height = 24;
                        authorizedUsersGF.Size = new Size(410, 162);
                        authorizedUsersGF.TabIndex = 0;
                    } catch(Exception ex) {
                        // Each inner catch records a step-specific message and rethrows. The outer
                        // catch then adds its generic message only if none has been recorded.
                        message_box.Append("Failed to initialize authorizedUsersGF control.").Append(Environment.NewLine);
                        throw ex;
                    }
                }

                // Each entry gives the column type, width, column name, header text, and the
                // dropdown items for CODEDDropDown columns. getAuths(DataTable) reads the "First"
                // and "Auth" names defined here.
                List<serialDataGridViewColumn> serialDataGridViewColumnList = new List<serialDataGridViewColumn>();
                serialDataGridViewColumnList.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 75, "First", "First", null));
                serialDataGridViewColumnList.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 0, "Middle", "Middle", null));
                serialDataGridViewColumnList.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 75, "Last", "Last", null));
                serialDataGridViewColumnList.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 0, "NameType", "Name Type", SelectableItem.nameType, true));
                serialDataGridViewColumnList.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 75, "REL", "Relation", SelectableItem.getRelationshipTextSortedList().ToArray(), true));
                serialDataGridViewColumnList.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 75, "REL2", "Relation (2)", SelectableItem.getRelationshipCcdTextSortedList().ToArray(), true));
                serialDataGridViewColumnList.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.CHECKBOX, 38, "Auth", "Authorized", null));
                serialDataGridViewColumnList.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.CHECKBOX, 38, "Kin", "Kin", null));
                serialDataGridViewColumnList.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 84, "Notes", "Notes", null));
                serialDataGridViewColumnList.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 0, "AcctID", "AcctID", null));
                serialDataGridViewColumnList.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 0, "Phone", "Area Code", null));
                serialDataGridViewColumnList.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 0, "Phone2", "Phone", null));
                serialDataGridViewColumnList.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 0, "Email", "Email", null));
                serialDataGridViewColumnList.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 0, "PhoneType", "Phone Type", SelectableItem.telecommunicationUse, true));
                serialDataGridViewColumnList.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 0, "PhoneEType", "Phone EType", SelectableItem.telecommunicationEquipmentType, true));
                serialDataGridViewColumnList.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 0, "Address1", "Address1", null));
                serialDataGridViewColumnList.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 0, "Address2", "Address2", null));
                serialDataGridViewColumnList.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 0, "City", "City", null));
                serialDataGridViewColumnList.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 0, "State", "State", null));
                serialDataGridViewColumnList.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 0, "Zip", "Zip", null));
                serialDataGridViewColumnList.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 0, "AddressType", "Address Type", SelectableItem.addressType, true));
                serialDataGridViewColumnList.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.BUTTON, 20, "X", "X", null));
                // The column definitions are passed to setData as one XML string made by
                // NORMETOAdmin.XmlSerializeToString.
                string serializedAuthorizedUsersColumns = NORMETOAdmin.XmlSerializeToString(serialDataGridViewColumnList.ToArray());
                try {
                    authorizedUsersGF.setData(serializedAuthorizedUsersColumns);
                } catch(Exception ex) {
                    message_box.Append("Failed to add serialzied serialDataGridViewColumns to authorizedUsersGF").Append(Environment.NewLine);
                    throw ex;
                }
                authorizedUsersGF.dontdisplaycolor = true;
                // removeRow is registered as the grid's button handler. "X" is the only BUTTON
                // column defined above.
                authorizedUsersGF.buttonEH = removeRow;
                // Fetching needs both getData and a positive acctid. The fetch also returns an
                // audit wrapper, which is logged as a View unless readOnly is set.
                if(getData && acctid > 0) {
                    AuditLog_RecordAction.AddWrapper alWrap = null;
                    authUserText = NORMETOAdmin.Admin.getAuthUsers(acctid, out alWrap);
                    if(!readOnly)
                        AuditLog_RecordAction.convertAndAdd(alWrap, NORMETOAdmin.DataActionType.View, "Displaying Patient's Authorized Users", null, null);
                } else if(!readOnly && !String.IsNullOrEmpty(authUserText) && acctid > 0 && AuditLog_Status.auditLogIsEnabled()) {
                    // This branch runs when the caller supplied the text. The view is audited only
                    // if the text is non-empty, acctid is positive, the form is editable and audit
                    // logging is enabled.
                    AuditLog_RecordAction aL_RA = new AuditLog_RecordAction(acctid, null, false, null, null, "patients", 0, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataActionType.View) {
                        subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.AuthorizedUsers }),
                        description = "Displaying Patient's Authorized Users"
                    };
                    AuditLog_RecordAction.add(aL_RA);
                }
                {
                    // A null text is replaced with an empty string before it is loaded, so
                    // setDataTableData always gets a non-null string.
                    if(authUserText == null)
                        authUserText = String.Empty;
                    try {
                        authorizedUsersGF.setDataTableData(authUserText);
                    } catch(Exception ex) {
                        message_box.Append("Failed to deserialize and add patient authorized user to to authorizedUsersGF.").Append(Environment.NewLine);
                        throw ex;
                    }
                }
            } catch(Exception ex) {
                // The debug report gets the first failure message, or the generic one if the
                // failure came from outside the inner blocks. It then gets the calling type and
                // method, the version, the RALNEDOR id and acctid.
                if(message_box.Length < 1) message_box.Append("Failed to initialize and load data for Authorized User GridField.").Append(Environment.NewLine);
                message_box.Append("Type and Method: ").Append(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false)).Append(Environment.NewLine);
                message_box.Append("Version: ").Append(!String.IsNullOrEmpty(NORMETOAdmin.version) ? NORMETOAdmin.version : "NA").Append(Environment.NewLine);
                message_box.Append("RALNEDOR ID: ").Append(NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid).Append(Environment.NewLine);
                message_box.Append("ACCTID: ").Append(acctid).Append(Environment.NewLine);
                
                // The report becomes the message of a new Exception that wraps the original as its
                // inner exception.
                NORMETOAdmin.sendDebugEmail(new Exception(message_box.ToString(), ex));
                
                // The user only sees the generic message together with the exception, not the
                // diagnostic details above.
                sb.Append("Failed to initialize and load data for Authorized User GridField.").Append(Environment.NewLine);
                Logger.MessageBoxShow(sb.ToString(), ex);
            }
        }

        /// <summary>
        /// Removes the row whose button was clicked.
        /// </summary>
        private static void removeRow(object sender, DataGridViewCellEventArgs e) {
            if(sender == null || !(sender is GridField)) return;
            GridField dgv = (GridField)sender;
            // The guards skip header clicks, which have RowIndex -1, stale indexes, and the
            // uncommitted new row, which the grid refuses to remove.
            if(e.RowIndex >= 0 && dgv.Rows.Count > e.RowIndex && !dgv.Rows[e.RowIndex].IsNewRow) dgv.Rows.RemoveAt(e.RowIndex);
        }
        /// <summary>
        /// Returns an empty array when no row qualifies.
        /// </summary>
        public static string[] getAuths(GridField authorizedUsersGF) {
            if(authorizedUsersGF == null || (authorizedUsersGF.Rows == null && authorizedUsersGF.Rows.Count < 1)) return null;
            //authorized users array
            List<string> auths = new List<string>();
            // A row counts only when its First cell is a non-empty string and its Authorized
            // cell's text, lower-cased, is "true". A checked box's value True becomes "true".
            for(int i = 0; i < authorizedUsersGF.Rows.Count; i++)
                if(authorizedUsersGF.Rows[i].Cells["First"].Value is String && !String.IsNullOrEmpty((string)authorizedUsersGF.Rows[i].Cells["First"].Value) && authorizedUsersGF.Rows[i].Cells["Authorized"].Value.ToString().ToLower().Equals("true"))
                    auths.Add(authorizedUsersGF.Rows[i].Cells["First"].Value.ToString());
            return auths.ToArray();
        }

        /// <summary>
        /// Does the same selection as the grid overload, but on rows of a DataTable, using the
        /// "Auth" column for the authorized flag.
        /// </summary>
        public static string[] getAuths(DataTable authorizedUsersDT) {
            if(authorizedUsersDT == null || (authorizedUsersDT.Rows == null && authorizedUsersDT.Rows.Count < 1)) return null;
            //authorized users array
            List<string> auths = new List<string>();
            // Rows whose First value is DBNull or some other non-string type are skipped by the is
            // String test.
            for(int i = 0; i < authorizedUsersDT.Rows.Count; i++)
                if(authorizedUsersDT.Rows[i]["First"] is String && !String.IsNullOrEmpty((string)authorizedUsersDT.Rows[i]["First"]) && 
                        authorizedUsersDT.Rows[i]["Auth"].ToString().ToLower().Equals("true"))
                    auths.Add(authorizedUsersDT.Rows[i]["First"].ToString());
            return auths.ToArray();
        }
    }
}
