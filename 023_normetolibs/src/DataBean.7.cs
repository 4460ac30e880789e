/*
 * Saves one authorization for an account into vsp_authorizations and then rewrites its child rows
 * in vsp_auth_services and vsp_auth_servicegrid. The parent row is found by account id and
 * authorization identifier, and then written with REPLACE. Child rows are cleared by auth_id and
 * inserted again one at a time. When audit logging is on, snapshots of the old and new rows are
 * built around each write so that insert, update and delete actions can be recorded. The result is
 * 1 on success and 0 when the parent write or a required child write fails; stringToMySQLInt is a
 * separate helper for integer literals.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using normeto.opti.utilities;

using static normeto.libs.NORMETOAdmin;
using NORMETO.VSP;

namespace normeto.libs
{
    public partial class DataBean
    {
        /// <summary>
        /// Returns 1 or 0 and also writes the database row id back into data.DbID, so the caller's
        /// object holds the row id after the call. All SQL is built by string concatenation, with
        /// values passed through validateStr, validateBool and validateDate before being spliced
        /// in.
        /// </summary>
        public int saveAuthorization(int acctid, AuthorizeMember data, System.DateTime today)
        {
            // Ensures Groups has at least one element, because Groups[0] is read without a check
            // in the audit snapshot and in the value list below; a null or empty list gets one
            // default Group.
            if (!ValneVo.NotNullOrEmpty(data.Groups))
                data.Groups = new List<Group>(new Group[] { new Group() });
            // Audit status is read once here, so every later branch in this call follows the same
            // setting even if the setting changes mid-call.
            bool auditLogIsEnabled = AuditLog_Status.auditLogIsEnabled();
            VspAuthorization oldVspAuth = null;

            // The id is always selected. The audit columns are added only when needed, and their
            // order must match the ordinals 1 to 38 read below.
            StringBuilder sb = new StringBuilder("SELECT id");
            if (auditLogIsEnabled)
                sb.Append(", acctid, authID, memberID, patientName, groupID, groupName, tracksDependents, benefitName, ")
                    .Append("benefitAllowanceAmount, benefitRetailAmount, benefitAllowanceCode, maximumAllowableName, ")
                    .Append("maximumAllowableType, maximumAllowableAmount, allowanceDescription, deductibleName, ")
                    .Append("deductibleAmount, deductibleDate, serviceGrid, benefitCode, planCode, gridCode, ")
                    .Append("commentCode, commentFlag, patientRecordReport, patientCoverageReport, ")
                    .Append("patientHistoryReport, wellVisionSS, groupComments, effectiveDate, expirationDate, ")
                    .Append("transactionDate, deleted, deleteDate, groupStatus, serviceGridStatus, submitted, submitDate");
            // The lookup key is the account plus the authorization identifier; for example, acctid
            // 42 produces "... WHERE acctid=42 AND authID =" followed by the validated identifier.
            sb.Append(" FROM vsp_authorizations WHERE acctid=").Append(acctid.ToString())
                .Append(" AND authID =").Append(validateStr(data.AuthorizationIdentifier));
            DatabaseReader idRow = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
            // If no row matches, DbID keeps the value it came in with; a value of 0 later selects
            // the insert path rather than the update path.
            if (idRow != null && idRow.Read())
            {
                data.DbID = idRow.GetInt32(0);
                if (auditLogIsEnabled)
                {
                    // Builds the pre-change snapshot from columns read by position. Ordinals 7,
                    // 33, 35 and 37 are read as bits, and ordinals 18 and 30 to 32, 34 and 38 are
                    // read as dates.
                    oldVspAuth = new VspAuthorization(data.DbID, idRow.GetInt32(1), idRow.GetString(2), idRow.GetString(3), idRow.GetString(4), idRow.GetString(5), idRow.GetString(6), idRow.getBitBool(7), idRow.GetString(8),
                        idRow.GetString(9), idRow.GetString(10), idRow.GetString(11), idRow.GetString(12), idRow.GetString(13), idRow.GetString(14), idRow.GetString(15), idRow.GetString(16), idRow.GetString(17), getDate(idRow, 18),
                        idRow.GetString(19), idRow.GetString(20), idRow.GetString(21), idRow.GetString(22), idRow.GetString(23), idRow.GetString(24), idRow.GetString(25), idRow.GetString(26), idRow.GetString(27), idRow.GetString(28), idRow.GetString(29),
                        getDate(idRow, 30), getDate(idRow, 31), getDate(idRow, 32), idRow.getBitBool(33), getDate(idRow, 34), idRow.getBitBool(35), idRow.GetString(36), idRow.getBitBool(37), getDate(idRow, 38));
                }
            }
            // Closes the reader here because idRow is reused for later queries.
            DatabaseReader.close(idRow);

            VspAuthorization vspAuth = null;
            // Builds the post-change snapshot from data before the write. Deleted and submitted
            // are set to false with null dates, and a null TracksDependent or GroupStatus becomes
            // false; the id is patched after an insert.
            if (auditLogIsEnabled)
                vspAuth = new VspAuthorization(data.DbID, acctid, data.AuthorizationIdentifier, data.MemberID, data.Patients.PatientName, data.Groups[0].GroupId, data.Groups[0].GroupName, (data.Groups[0].TracksDependent.HasValue ? data.Groups[0].TracksDependent.Value : false) ,data.AuthorizeBenefit.BenefitName, data.AuthorizeBenefit.BenefitAllowanceAmount, data.AuthorizeBenefit.FrameRetail, data.AuthorizeBenefit.BenefitAllowanceCode,
                    data.AuthorizeBenefit.MaximumAllowableName, data.AuthorizeBenefit.MaximumAllowableType, data.AuthorizeBenefit.MaximumAllowableAmount, data.AuthorizeBenefit.AllowanceTypeDescriptor, data.AuthorizeBenefit.DeductibleName,
                    data.AuthorizeBenefit.DeductibleAmount, data.AuthorizeBenefit.DeductibleDate, data.ServiceGrid, data.BenefitCode, data.PlanCode, data.GridCode, data.CommentCode,
                    (data.CommentFlag.Count > 0 ? data.CommentFlag[0] : ""), data.PatientRecordReport, data.PatientCoverageReport, data.PatientHistoryReport, data.WellVisionSavingsStatement,
                    data.GroupComments, data.AuthorizationEffectiveDate, data.AuthorizationExpireDate, data.TransactionDate, false, null, (data.Groups[0].GroupStatus.HasValue ? data.Groups[0].GroupStatus.Value : false),
                    data.ServiceGridStatus, false, null);
            // The order of values must match the column list in the REPLACE below. Here
            // groupStatus comes before tracksDependents, and the last column, transactionDate, is
            // set by the database's now() rather than from data.
            string fieldValues = data.DbID.ToString() + ","
                + acctid.ToString() + ","
                + validateStr(data.AuthorizationIdentifier) + ","
                + validateStr(data.MemberID) + ","
                + validateStr(data.Patients.PatientName) + ","
                + validateStr(data.Groups[0].GroupId) + ","
                + validateStr(data.Groups[0].GroupName) + ","
                + " " + validateBool(data.Groups[0].GroupStatus) + ", "
                + this.validateBool(data.Groups[0].TracksDependent) + ","
                + validateStr(data.AuthorizeBenefit.BenefitName) + ","
                + validateStr(data.AuthorizeBenefit.BenefitAllowanceAmount) + ","
                + validateStr(data.AuthorizeBenefit.BenefitAllowanceCode) + ","
                + validateStr(data.AuthorizeBenefit.MaximumAllowableName) + ","
                + validateStr(data.AuthorizeBenefit.MaximumAllowableType) + ","
                + validateStr(data.AuthorizeBenefit.MaximumAllowableAmount) + ","
                + validateStr(data.AuthorizeBenefit.AllowanceTypeDescriptor) + ","
                + validateStr(data.AuthorizeBenefit.DeductibleName) + ","
                + validateStr(data.AuthorizeBenefit.DeductibleAmount) + ","
                + validateDate(data.AuthorizeBenefit.DeductibleDate) + ","
                + validateStr(data.ServiceGrid) + ","
                + validateStr(data.ServiceGridStatus) + ","
                + validateStr(data.BenefitCode) + ","
                + validateStr(data.PlanCode) + ","
                + validateStr(data.GridCode) + ","
                + validateStr(data.CommentCode) + ","
                + validateStr(data.CommentFlag.Count > 0 ? data.CommentFlag[0] : "") + ","
                + validateStr(data.PatientRecordReport) + ","
                + validateStr(data.PatientCoverageReport) + ","
                + validateStr(data.PatientHistoryReport) + ","
                + validateStr(data.WellVisionSavingsStatement) + ","
                + validateStr(data.GroupComments) + ","
                + validateDate(data.AuthorizationEffectiveDate) + ","
                + validateDate(data.AuthorizationExpireDate) + ","
                + " now()";

            // REPLACE writes the row with id set to DbID, so an existing authorization's row is
            // rewritten in place under the same id.
            string query = "REPLACE INTO vsp_authorizations (id, acctid, authID, memberID, patientName, groupID, groupName, groupStatus, tracksDependents, "
                + "benefitName, benefitAllowanceAmount, benefitAllowanceCode, maximumAllowableName, maximumAllowableType, maximumAllowableAmount, "
                + "allowanceDescription, deductibleName, deductibleAmount, deductibleDate, serviceGrid, serviceGridStatus, benefitCode, planCode, gridCode, "
                + "commentCode, commentFlag, patientRecordReport, patientCoverageReport, patientHistoryReport, wellVisionSS, groupComments, "
                + "effectiveDate, expirationDate, transactionDate) VALUES (";
            query += fieldValues;
            query += ")";

            // With no affected rows the method returns 0 at once, and no child rows are touched.
            if (SqlHandler.MainDatabaseHandler().runUpdate(query) < 1)
                return 0;
            else
            {
                // DbID 0 means the lookup found no row, so the new id is read back as the largest
                // id in the whole table.
                if (data.DbID == 0)
                {
                    idRow = SqlHandler.MainDatabaseHandler().runQuery("SELECT max(id) FROM vsp_authorizations;");
                    if (idRow != null && idRow.Read())
                    {
                        // A failed read is ignored, which leaves DbID and vspAuth.id at 0 for the
                        // child rows and the audit entry below.
                        try
                        {
                            data.DbID = idRow.GetInt32(0);
                            if (auditLogIsEnabled && vspAuth != null)
                                vspAuth.id = data.DbID;
                        }
                        catch (Exception) { }
                    }
                    DatabaseReader.close(idRow);
                    // An insert is logged with no old snapshot.
                    if (auditLogIsEnabled && vspAuth != null)
                        AuditLog_RecordAction.add(acctid, vspAuth.id, "vsp_authorizations", 0, query, DataType.VspAuthorization, DataViewType.None, DataActionType.Insert, null, vspAuth);
                }
                else
                {
                    // An update is logged only when the old row was actually loaded, so both
                    // snapshots must exist.
                    if (auditLogIsEnabled && vspAuth != null && oldVspAuth != null)
                        AuditLog_RecordAction.add(acctid, vspAuth.id, "vsp_authorizations", 0, query, DataType.VspAuthorization, DataViewType.None, DataActionType.Update, oldVspAuth, vspAuth);
                }

                // Service rows are rewritten only when the benefit has services; with none, the
                // existing vsp_auth_services rows for this id stay as they are.
                if (data.AuthorizeBenefit != null && ValneVo.NotNullOrEmpty(data.AuthorizeBenefit.Services))
                {
                    // Every child row is keyed by data.DbID, so the delete and the inserts rely on
                    // the id fixed above.
                    string deleteQuery = "DELETE FROM vsp_auth_services WHERE auth_id=" + data.DbID;

                    List<AuditLog_RecordAction> auditLogActions = null;
                    if (auditLogIsEnabled)
                    {
                        // Loads each existing service row first so that a delete action can be
                        // queued for each one before the rows are gone.
                        idRow = SqlHandler.MainDatabaseHandler().runQuery("select id, auth_id, name, availableDate, availableText, status from vsp_auth_services where auth_id=" + data.DbID);
                        if (idRow != null && idRow.Read())
                        {
                            do
                            {
                                VspAuthorizationService oldVspService = new VspAuthorizationService(idRow.GetInt32(0), idRow.GetInt32(1), idRow.GetString(2), getDate(idRow, 3),
                                    idRow.GetString(4), idRow.GetString(5));

                                // The entry is built but not posted yet, and the queued list is
                                // posted only if the delete removes rows.
                                AuditLog_RecordAction auditLogAction = new AuditLog_RecordAction(acctid, null, false, oldVspService.id, null, "vsp_auth_services", 0,
                                    deleteQuery, DataType.VspAuthorizationService, DataViewType.None, DataActionType.Delete, false, null,
                                    oldVspService, null);
                                ValneVo.Add(ref auditLogActions, auditLogAction);
                            }
                            while (idRow.Read());
                        }
                        DatabaseReader.close(idRow);
                    }

                    // rowsAffected is reused below for each insert.
                    int rowsAffected = SqlHandler.MainDatabaseHandler().runUpdate(deleteQuery);

                    // post the auditLog DELETE events after they are safely removed from the database, to avoid duplicates if the UPDATE later fails with errors
                    if (auditLogIsEnabled && rowsAffected > 0 && ValneVo.NotNullOrEmpty(auditLogActions))
                    {
                        foreach (AuditLog_RecordAction auditLogAction in auditLogActions)
                            AuditLog_RecordAction.add(auditLogAction);
                    }

                    // move on to the new service rows
                    query = "INSERT INTO vsp_auth_services (auth_id, name, availableDate, availableText, status) VALUES ";
                    // Each service is inserted with its own statement so that each new row's id
                    // can be read and logged separately.
                    foreach (Service service in data.AuthorizeBenefit.Services)
                    {
                        // prepare to add auditLog entry
                        VspAuthorizationService vspService = null;
                        if (auditLogIsEnabled)
                        {
                            // The snapshot starts with id 0, and the id is filled in from max(id)
                            // after the insert succeeds.
                            vspService = new VspAuthorizationService(0, data.DbID, service.Name, service.ServiceAvailableDate, service.ServiceAvailableText, service.ServiceStatus);
                        }

                        string insertSql = query + "(" + data.DbID + ", " + validateStr(service.Name) + ", " + validateDate(service.ServiceAvailableDate) + ", "
                            + validateStr(service.ServiceAvailableText) + ", " + validateStr(service.ServiceStatus) + ")";
                        // Any insert that does not affect exactly one row ends the method with 0,
                        // whether or not auditing is on. Rows written before that point are not
                        // removed here.
                        rowsAffected = SqlHandler.MainDatabaseHandler().runUpdate(insertSql);

                        // check if we need to record an auditLog event
                        if (auditLogIsEnabled && vspService != null && rowsAffected == 1)
                        {
                            // The newest service id for this authorization is taken as the id of
                            // the row just inserted.
                            idRow = SqlHandler.MainDatabaseHandler().runQuery("select max(id) from vsp_auth_services where auth_id=" + data.DbID);
                            if (idRow != null && idRow.Read())
                            {
                                vspService.id = idRow.GetInt32(0);
                                DatabaseReader.close(idRow);
                            }
                            else
                            {
                                DatabaseReader.close(idRow);
                                // If the id cannot be read, the save is reported as failed even
                                // though the insert itself affected a row.
                                return 0;
                            }
                            AuditLog_RecordAction.add(acctid, vspService.id, "vsp_auth_services", 0, insertSql, DataType.VspAuthorizationService, DataViewType.None, DataActionType.Insert, vspService);
                        }
                        else if (rowsAffected != 1) // if any insertSql failed, exit the update operation.
                            return 0;
                    }
                }
                // Grid rows are handled on their own, whether or not services were present, and
                // only when Grids is non-empty.
                if (ValneVo.NotNullOrEmpty(data.Grids))
                {

                    // delete the old servicegrid rows
                    string deleteQuery = "DELETE FROM vsp_auth_servicegrid WHERE auth_id=" + data.DbID;

                    List<AuditLog_RecordAction> auditLogActions = null;
                    if (auditLogIsEnabled)
                    {
                        // The column order puts auth_id last, which matches the constructor
                        // argument order used below.
                        idRow = SqlHandler.MainDatabaseHandler().runQuery("select id, name, status, optionCodeID, optionCodeName, multiCost, singleCost, auth_id from vsp_auth_servicegrid WHERE auth_id = " + data.DbID);
                        if (idRow != null && idRow.Read())
                        {
                            do
                            {
                                // Each old grid row becomes a queued delete action, in the same
                                // way as the service rows above.
                                VspAuthorizationServiceGrid oldVspServiceGrid = new VspAuthorizationServiceGrid(idRow.GetInt32(0), idRow.GetString(1), idRow.GetString(2), idRow.GetString(3), idRow.GetString(4), idRow.GetString(5), idRow.GetString(6), idRow.GetInt32(7));
                                AuditLog_RecordAction auditLogAction = new AuditLog_RecordAction(acctid, null, false, oldVspServiceGrid.id, null, "vsp_auth_servicegrid", 0,
                                    deleteQuery, DataType.VspAuthorizationServiceGrid, DataViewType.None, DataActionType.Delete, false, null,
                                    oldVspServiceGrid, null);
                                ValneVo.Add(ref auditLogActions, auditLogAction);
                            }
                            while (idRow.Read());
                        }
                        DatabaseReader.close(idRow);
                    }

                    // The same post-after-delete rule as for services applies to the queued grid
                    // delete actions.
                    int rowsAffected = SqlHandler.MainDatabaseHandler().runUpdate(deleteQuery);

                    // post the auditLog DELETE events after they are safely removed from the database, to avoid duplicates if the UPDATE later fails with errors
                    if (auditLogIsEnabled && rowsAffected > 0 && ValneVo.NotNullOrEmpty(auditLogActions))
                    {
                        foreach (AuditLog_RecordAction auditLogAction in auditLogActions)
                            AuditLog_RecordAction.add(auditLogAction);
                    }

                    // move on to the new serviceGrid rows
                    query = "INSERT INTO vsp_auth_servicegrid (auth_id, name, status, optionCodeID, optionCodeName, multiCost, singleCost) VALUES ";
                    // Unlike services, a failed grid insert does not stop the loop. For example,
                    // with three grids where only one insert succeeds, the count ends at 1 and the
                    // method still returns 1.
                    int sucessfulGridUpdates = 0;
                    foreach (Grid grid in data.Grids)
                    {
                        // prepare to add auditLog entry
                        VspAuthorizationServiceGrid vspServiceGrid = null;
                        if (auditLogIsEnabled)
                        {
                            vspServiceGrid = new VspAuthorizationServiceGrid(0, grid.ServiceGridName, grid.ServiceGridStatus, grid.OptionCodes.OptionCodeID, grid.OptionCodes.OptionCodeName,
                                grid.OptionCodes.OptionCodeMultiCost, grid.OptionCodes.OptionCodeSingleCost, data.DbID);
                        }

                        // grid.OptionCodes is dereferenced for four of the values, so each grid
                        // needs a non-null OptionCodes.
                        string insertSql = query + "(" + data.DbID + ", " + validateStr(grid.ServiceGridName) + ", "
                            + validateStr(grid.ServiceGridStatus) + ", " + validateStr(grid.OptionCodes.OptionCodeID) + ", "
                            + validateStr(grid.OptionCodes.OptionCodeName) + ", " + validateStr(grid.OptionCodes.OptionCodeMultiCost) + ", "
                            + validateStr(grid.OptionCodes.OptionCodeSingleCost) + ")";
                        rowsAffected = SqlHandler.MainDatabaseHandler().runUpdate(insertSql);

                        // check if we need to record an auditLog event
                        if (rowsAffected == 1)
                        {
                            // Only inserts that affect exactly one row are counted toward the
                            // success check below.
                            ++sucessfulGridUpdates;
                            if (auditLogIsEnabled)
                            {
                                // The new grid row's id is read as the largest id for this
                                // authorization, in the same way as the service rows.
                                idRow = SqlHandler.MainDatabaseHandler().runQuery("select max(id) from vsp_auth_servicegrid where auth_id=" + data.DbID);
                                if (idRow != null && idRow.Read())
                                {
                                    vspServiceGrid.id = idRow.GetInt32(0);
                                    DatabaseReader.close(idRow);
                                }
                                else
                                {
                                    DatabaseReader.close(idRow);
                                    // A missing id read ends the whole method with 0, even though
                                    // grid inserts after this point would otherwise be allowed to
                                    // fail.
                                    return 0;
                                }
                                AuditLog_RecordAction.add(acctid, vspServiceGrid.id, "vsp_auth_servicegrid", 0, insertSql, DataType.VspAuthorizationServiceGrid,
                                    DataViewType.None, DataActionType.Insert, vspServiceGrid);
                            }
                        }
                    }

                    if (sucessfulGridUpdates < 1)
                        return 0; // no servicegrid update succeeded. exit now...
                }
            }

            // Reached once the parent write succeeded and neither child block returned early.
            return 1;
        }

        /// <summary>
        /// Returns s unchanged when int.Parse accepts it, otherwise the literal "null". For
        /// example, "17" becomes "17", "abc" becomes "null", and "99999999999" also becomes "null"
        /// because the parse overflows.
        /// </summary>
        private string stringToMySQLInt(string s)
        {
            // The empty string is handled before parsing and returns "null".
            if (s == "") return "null";
            try
            {
                // The parsed value is discarded because the call only tests whether s parses. With
                // the default integer style, surrounding whitespace is accepted, so " 5" is
                // returned as " 5".
                int.Parse(s);
            }
            catch (Exception)
            {
                return "null";
            }
            // s is returned as the original text, not a reformatted number.
            return s;
        }
    }
}
