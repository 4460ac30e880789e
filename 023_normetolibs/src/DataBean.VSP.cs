/*
 * Reads and writes VSP tables for DataBean: saved eligibility responses, downloaded benefit and
 * lens lists, authorization submit and soft-delete flags, claim order status, and links between
 * frames and accounts. Each method builds a SQL string, with string and date values inserted
 * through validateStr and validateDateTime, and runs it through SqlHandler.MainDatabaseHandler().
 * The updating and deleting methods share one pattern: they first select the affected rows, then
 * build an old snapshot and a cloned new snapshot for each row as AuditLog_RecordAction objects
 * when auditing is on, run the change, and write those actions only if the change touched a row.
 * The query methods log their SELECT as a query action, and several hand the resulting AddWrapper
 * back to the caller through an out parameter.
 */
#region
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using normeto.opti.utilities;
using NORMETO.VSP;
using static normeto.libs.NORMETOAdmin;
using VelteRix;
#endregion

namespace normeto.libs
{
    public partial class DataBean
    {
        /// <summary>
        /// Loads all saved eligibility responses into a map keyed by acctid, then by memberId. Each
        /// data column is JSON turned into a VSP_Eligibility_Wrapper, and the acctid and datetime
        /// columns are copied onto it as acctid and asOfDate. An empty table or a failed query
        /// gives an empty map, never null.
        /// </summary>
        public Dictionary<int, Dictionary<string, VSP_Eligibility_Wrapper>> getVSP_SavedEligibility()
        {
            const string TABLE = "vspef_eligibility";
            string sql = "SELECT acctid, datetime, memberid, data FROM " + TABLE;
            // Ordering by acctid lets the loop start a new inner map when acctid changes. The
            // datetime desc part puts each member's newest row first, so that row is the one kept.
            sql += " ORDER BY acctid, memberid, datetime desc";
            var getEligWrapper = AuditLog_RecordAction.add(0, null,
                TABLE, 0, DataType.VspEligibility, sql, DataActionType.Query);
            DatabaseReader rs = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if (rs == null || !rs.Read())
            {
                DatabaseReader.close(rs);
                return new Dictionary<int, Dictionary<string, VSP_Eligibility_Wrapper>>();
            }
            Dictionary<int, Dictionary<string, VSP_Eligibility_Wrapper>> eligibilityMap =
                       new Dictionary<int, Dictionary<string, VSP_Eligibility_Wrapper>>();
            // Holds the acctid of the previous row; a different value means a new account group
            // has begun.
            int oldAcctId = 0;
            Dictionary<string, VSP_Eligibility_Wrapper> memberIdMap = new Dictionary<string, VSP_Eligibility_Wrapper>();
            do
            {
                int acctid = getInt32(rs, 0);
                DateTime date = getDateTime(rs, 1);
                string memberId = getString(rs, 2);
                VSP_Eligibility_Wrapper eligibleResponse = normeto.opti.utilities.Utilities.json2obj<VSP_Eligibility_Wrapper>(getString(rs, 3));
                eligibleResponse.acctid = acctid;
                eligibleResponse.asOfDate = date;
                // Example: rows (5, A, newer), (5, A, older), (7, B) give the map 5 → {A: newer},
                // 7 → {B}.
                if (!oldAcctId.Equals(acctid))
                {
                    oldAcctId = acctid;
                    memberIdMap = new Dictionary<string, VSP_Eligibility_Wrapper>();
                    try
                    {
                        eligibilityMap.Add(acctid, memberIdMap);
                    }
                    catch (Exception ex)
                    { }
                }

                try
                {
                    // A second row for the same memberId makes Add throw, and the empty catch
                    // drops it, so the earlier and newer row stays in the map.
                    memberIdMap.Add(memberId, eligibleResponse);
                }
                catch (Exception ex)
                { }
            }
            while (rs.Read());
            rs.Close();
            return eligibilityMap;
        }

        #region saveList

        /**
         * Save a VSP list of benefit codes
         * @param listType
         * @param items
         * @return 1 if save triggered
         */
        public int saveList(String listType, DownloadCollection collection)
        {
            // Old rows of this listType are deleted unless they carry the incoming version. For
            // CustomLabs the compared version is "0.0", so this delete runs even with no items and
            // removes every CustomLabs row whose version is not 0.0. A failed delete returns -1
            // before anything is inserted.
            if (collection.Items.Count > 0 || listType == "CustomLabs")
            {
                string curVersion = "0.0";
                if (listType != "CustomLabs")
                    curVersion = collection.VersionNumber;
                string sqlu = "DELETE FROM vsp_lists WHERE listType=" + validateStr(listType) + " AND version!=" + validateStr(curVersion);
                if (SqlHandler.MainDatabaseHandler().runUpdate(sqlu, false) < 0)
                    return -1;
            }

            // All items go into one multi-row INSERT statement, one value group per item.
            if (collection.Items.Count > 0)
            {
                string sqli = "INSERT INTO vsp_lists (listID, name, appliesTo, version, listType) VALUES ";

                // CustomLabs rows are stamped version 1.0, which differs from the 0.0 used in the
                // delete above, so the next CustomLabs save clears them again.
                if (listType == "CustomLabs")
                    collection.VersionNumber = "1.0";
                foreach (DownloadItem item in collection.Items)
                {

                    if (listType.Contains("LensStyle"))
                    {
                        //check if the lens style already exists for the Lens Finish
                        string tsql = "SELECT id FROM vsp_lists WHERE (listType LIKE 'LensStyle%' AND listType<>'LensStyle') AND listID=" + validateStr(item.Id) + " limit 1";
                        // The LIKE together with <> 'LensStyle' matches only list types that begin
                        // with LensStyle and have more after it. When such a row already has this
                        // listID, the item is left out of the insert; rows of the exact type
                        // LensStyle are not checked.
                        DatabaseReader rs1 = SqlHandler.MainDatabaseHandler().runQuery(tsql);
                        if (rs1 == null || !rs1.Read())
                        {
                            sqli += "(" + validateStr(item.Id) + ", " + validateStr(item.Name) + ", " + validateStr(item.ApplicabletoVSPclaim) + ", " + validateStr(collection.VersionNumber) + ", " + validateStr(listType) + "),";
                        };
                        if (rs1 != null) rs1.Close();
                    }
                    else
                        sqli += "(" + validateStr(item.Id) + ", " + validateStr(item.Name) + ", " + validateStr(item.ApplicabletoVSPclaim) + ", " + validateStr(collection.VersionNumber) + ", " + validateStr(listType) + "),";
                }
                // Drops the trailing comma after the last value group.
                sqli = sqli.Remove(sqli.Length - 1);

                // Returns 0 when the insert affects no row. Reaching 1 below means the delete and
                // the insert both went through, or there was nothing to insert.
                if (SqlHandler.MainDatabaseHandler().runUpdate(sqli, false) < 1)
                    return 0;
            }
            return 1;
        }

        /// <summary>
        /// Replaces the whole LensStyle lens table. It deletes every row, then inserts the lenses
        /// in multi-row INSERTs of 50, followed by one more INSERT for the remainder. Each row
        /// stores externalId as code, productDescription as name, today's date as downloaded and
        /// the lens JSON as data. Returns -1 if the delete fails and 0 if an insert affects no row;
        /// otherwise it returns 1. An empty list does nothing and returns 1.
        /// </summary>
        public int saveVSP_ListLenses(List<VSP_Lens> collection)
        {
            try
            {
                if (collection.Count > 0)
                {
                    int batchSize = 50;
                    // Only the date is kept, so every row of one run shares the same downloaded
                    // value.
                    DateTime now = DateTime.Today.Date;
                    string tableName = NORMETOWebRequest.getListTypeTableName(NORMETOWebRequest.DownloadListType.LensStyle);
                    // Delete records that need to be refreshed
                    string sqlu = "DELETE FROM `" + database + "`.`" + tableName + "`";
                    if (SqlHandler.MainDatabaseHandler().runUpdate(sqlu, false) < 0)
                        return -1;

                    // Number of full batches. collection.Count / batchSize is integer division, so
                    // 120 lenses give 2 full batches of 50 and a remainder of 20.
                    int newRecordGroup = (int)Math.Floor((double)(collection.Count / batchSize));
                    for (int i = 0; i < newRecordGroup; i++)
                    {
                        StringBuilder sb = new StringBuilder()
                            .Append("INSERT INTO `" + database + "`.`" + tableName + "` (code, name, downloaded, data) VALUES ");
                        //Save Batches before saving the remainder
                        var lensToAdd = collection.GetRange(i * batchSize, batchSize);
                        // Batch i comes from GetRange(i * 50, 50), so i = 1 covers items 50 to 99.
                        foreach (VSP_Lens lens in lensToAdd)
                            sb.Append('(')
                                .Append(validateStr(lens.externalId)).Append(", ")
                                .Append(validateStr(lens.productDescription)).Append(", ")
                                .Append(validateDateTime(now)).Append(", ")
                                .Append(validateStr(lens.ToJSON())).Append("),");
                        // Removes the trailing comma after the last value group of the batch.
                        sb = sb.Remove(sb.Length - 1, 1);
                        if (SqlHandler.MainDatabaseHandler().runUpdate(sb.ToString(), false) < 1)
                            return 0;
                    }
                    //save the remainder
                    StringBuilder sbRem = new StringBuilder()
                            .Append("INSERT INTO `" + database + "`.`" + tableName + "` (code, name, downloaded, data) VALUES ");
                    // Takes whatever the full batches left: 20 items starting at index 100 in the
                    // 120 example. When Count is a multiple of 50 this range is empty.
                    var lensToAddRem = collection.GetRange(newRecordGroup * batchSize, collection.Count - newRecordGroup * batchSize);
                    foreach (VSP_Lens lens in lensToAddRem)
                        sbRem.Append('(')
                            .Append(validateStr(lens.externalId)).Append(", ")
                            .Append(validateStr(lens.productDescription)).Append(", ")
                            .Append(validateDateTime(now)).Append(", ")
                            .Append(validateStr(lens.ToJSON())).Append("),");
                    // An empty remainder is not sent, because a VALUES clause with no rows would
                    // not be a valid statement.
                    if (lensToAddRem.Count > 0)
                    {
                        sbRem = sbRem.Remove(sbRem.Length - 1, 1);
                        if (SqlHandler.MainDatabaseHandler().runUpdate(sbRem.ToString(), false) < 1)
                            return 0;
                    }
                }

            }
            catch (Exception ex)
            {
                // An exception is logged and the method falls through to return 1. Rows inserted
                // by earlier batches stay in the table.
                Logger.WriteError(ex);
            }
            return 1;
        }
        #endregion

        /// <summary>
        /// Marks every authorization with this authID as submitted with the given date. Before the
        /// update it reads each matching row into a VspAuthorization and pairs it with a clone
        /// carrying the new submitDate, as the audit before and after values. Returns 1 only when
        /// exactly one row was updated, so several matching rows give 0 even though all of them
        /// changed.
        /// </summary>
        public int setSubmitted(string authID, DateTime submitDate)
        {
            string sql = "UPDATE vsp_authorizations SET submitted=1, submitDate=" + validateDateTime(submitDate)
                + " WHERE authID=" + validateStr(authID);
            List<AuditLog_RecordAction> actionList = new List<AuditLog_RecordAction>();
            // The column order here must match the VspAuthorization constructor arguments read
            // below by index. Adding or moving a column shifts every index after it.
            DatabaseReader rs = SqlHandler.MainDatabaseHandler().runQuery("select id, acctid, authID, memberID, patientName, groupID, groupName, tracksDependents, benefitName, benefitAllowanceAmount, benefitRetailAmount, benefitAllowanceCode, maximumAllowableName, maximumAllowableType, maximumAllowableAmount, allowanceDescription, deductibleName, deductibleAmount, deductibleDate, serviceGrid, benefitCode, planCode, gridCode, commentCode, commentFlag, patientRecordReport, patientCoverageReport, patientHistoryReport, wellVisionSS, groupComments, effectiveDate, expirationDate, transactionDate, deleted, deleteDate, groupStatus, serviceGridStatus, submitted, submitDate from vsp_authorizations where authID=" + validateStr(authID));
            bool auditLogIsEnabled = AuditLog_Status.auditLogIsEnabled();
            if (rs != null && rs.Read())
            {
                do
                {
                    var oldObj = new VspAuthorization(rs.GetInt32(0), rs.GetInt32(1), rs.GetString(2), rs.GetString(3), rs.GetString(4), rs.GetString(5),
                       rs.GetString(6), rs.getBitBool(7), rs.GetString(8), rs.GetString(9), rs.GetString(10), rs.GetString(11), rs.GetString(12), rs.GetString(13),
                       rs.GetString(14), rs.GetString(15), rs.GetString(16), rs.GetString(17), getDate(rs, 18), rs.GetString(19), rs.GetString(20), rs.GetString(21),
                       rs.GetString(22), rs.GetString(23), rs.GetString(24), rs.GetString(25), rs.GetString(26), rs.GetString(27), rs.GetString(28), rs.GetString(29),
                       getDate(rs, 30), getDate(rs, 31), getDate(rs, 32), rs.getBitBool(33), getDate(rs, 34), rs.getBitBool(35), rs.GetString(36), rs.getBitBool(37), getDate(rs, 38));
                    // The clone keeps oldObj unchanged as the before value while misc is edited as
                    // the after value.
                    var misc = (VspAuthorization)oldObj.Clone();
                    misc.submitDate = submitDate;
                    if (auditLogIsEnabled)
                    {
                        AuditLog_RecordAction action = new AuditLog_RecordAction(misc.acctid, null, false, misc.id, null,
                                                "vsp_authorizations", 0, sql, DataType.VspAuthorization, DataViewType.None,
                                                DataActionType.Update, false, null, oldObj, misc);
                        ValneVo.Add(ref actionList, action);
                    }
                }
                while (rs.Read());
            }
            // The select has to finish before the update runs, because it captures the rows as
            // they were before the change.
            DatabaseReader.close(rs);
            int result = SqlHandler.MainDatabaseHandler().runUpdate(sql, false);
            // Audit actions are written only after the update affected a row, so a failed update
            // leaves no audit record.
            if (result > 0 && ValneVo.NotNullOrEmpty(actionList))
            {
                foreach (AuditLog_RecordAction pt in actionList)
                    AuditLog_RecordAction.add(pt);
            }
            return (result == 1) ? 1 : 0;
        }

        /// <summary>
        /// Sets orderStatus on every claim response row with this authNumber and, when auditing is
        /// on, records each row's old and new state. Returns 1 when any row changed, unlike
        /// setSubmitted, which needs exactly one.
        /// </summary>
        public int updateClaimStatus(string authNumber, string status)
        {
            string sql = "UPDATE vsp_claim_response SET orderStatus=" + validateStr(status) + " WHERE authNumber=" + validateStr(authNumber);
            List<AuditLog_RecordAction> actionList = null;
            DatabaseReader rs = SqlHandler.MainDatabaseHandler().runQuery("select id, authNumber, orderType, orderStatus, message, doctorServiceReport, packingSlipReport, transactionDate, patid from vsp_claim_response where authNumber=" + validateStr(authNumber));
            if (rs != null && rs.Read())
            {
                bool auditLogIsEnabled = AuditLog_Status.auditLogIsEnabled();
                do
                {
                    var oldObj = new VspClaimResponse(rs.GetInt32(0), rs.GetString(1), rs.GetString(2), rs.GetString(3),
                       rs.GetString(4), rs.GetString(5), rs.GetString(6), getDate(rs, 7), rs.GetInt32(8));
                    // The clone with the new orderStatus becomes the audit after value, and oldObj
                    // stays as the before value.
                    var misc = (VspClaimResponse)oldObj.Clone();
                    misc.orderStatus = status;
                    if (auditLogIsEnabled)
                    {
                        AuditLog_RecordAction action = new AuditLog_RecordAction(0, null, true, oldObj.id, null,
                                                "vsp_claim_response", 0, sql, DataType.VspClaimResponse, DataViewType.None,
                                                DataActionType.Update, false, null, oldObj, misc);
                        ValneVo.Add(ref actionList, action);
                    }
                }
                while (rs.Read());
            }
            DatabaseReader.close(rs);
            // Runs after the reader is closed, so the snapshots reflect the rows before the status
            // change.
            int result = SqlHandler.MainDatabaseHandler().runUpdate(sql, false);
            if (result > 0 && ValneVo.NotNullOrEmpty(actionList))
            {
                foreach (AuditLog_RecordAction pt in actionList)
                    AuditLog_RecordAction.add(pt);
            }
            return result > 0 ? 1 : 0;
        }
    }
    public partial class DataBean
    {
        /// <summary>
        /// Links a frame (fpid) to an account in frame_for_vsp unless that pair already exists.
        /// Returns true when the link already existed or when the insert added exactly one row.
        /// With auditing on, the new row's ffv is read back to build the audit record; if that read
        /// fails, the method returns false even though the row was inserted.
        /// </summary>
        public bool saveFrameForVSP(int fpid, int acctid)
        {
            bool auditLogIsEnabled = AuditLog_Status.auditLogIsEnabled();
            string sql = "SELECT ffv FROM frame_for_vsp where fpid=" + fpid + " and acctid=" + acctid;
            if (auditLogIsEnabled)
                AuditLog_RecordAction.add(acctid, null, "frame_for_vsp", 0, DataType.FrameForVsp, sql, DataActionType.Query);
            DatabaseReader rs = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if (rs == null || !rs.Read())
            {
                DatabaseReader.close(rs);
                sql = "INSERT INTO frame_for_vsp (fpid, acctid) VALUES (";
                sql += fpid + ", " + acctid + ")";
                int res = SqlHandler.MainDatabaseHandler().runUpdate(sql, false);
                if (auditLogIsEnabled && res == 1)
                {
                    frameForVSP misc = null;
                    // The highest ffv for this fpid and acctid is taken as the id of the row just
                    // inserted.
                    rs = SqlHandler.MainDatabaseHandler().runQuery("select max(ffv) from frame_for_vsp where fpid=" + fpid + " and acctid=" + acctid);
                    if (rs != null && rs.Read())
                    {
                        misc = new frameForVSP(rs.GetInt32(0), fpid, acctid);
                        DatabaseReader.close(rs);
                    }
                    else
                    {
                        DatabaseReader.close(rs);
                        return false;
                    }
                    AuditLog_RecordAction.add(misc.acctid, misc.ffv, "frame_for_vsp", 0, sql, DataType.FrameForVsp, DataViewType.None, DataActionType.Insert, misc);
                }
                return res == 1;
            }
            else
            {
                // An existing link counts as success, and nothing is inserted.
                rs.Close();
                return true;
            }

        }

        /// <summary>
        /// Returns every frame link of an account as frameForVSP(ffv, fpid, acctid), or an empty
        /// array. The query is logged up front, but its AddWrapper reaches the caller through
        /// alAddWrap only when rows were found, so it stays null for an empty result.
        /// </summary>
        public frameForVSP[] getFrameForVsp(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            string sql = "select ffv,fpid from frame_for_vsp where acctid=" + acctid;
            var addWrap = AuditLog_RecordAction.add(acctid, null, "frame_for_vsp", 0, DataType.FrameForVsp, sql, DataActionType.Query);
            DatabaseReader rs = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if (rs == null || !rs.Read())
            {
                DatabaseReader.close(rs);
                return new frameForVSP[0];
            }
            List<frameForVSP> list = new List<frameForVSP>();
            do
            {
                list.Add(new frameForVSP(rs.GetInt32(0), rs.GetInt32(1), acctid));
            }
            while (rs.Read());
            rs.Close();
            if (ValneVo.NotNullOrEmpty(list))
                alAddWrap = addWrap;
            return list.ToArray();
        }

        /// <summary>
        /// Reads the link for one account and frame; with several matching rows, the last one read
        /// is returned. When none match, it returns frameForVSP(0, 0, 0) and alAddWrap stays null,
        /// so a zero ffv rather than null marks a missing link.
        /// </summary>
        public frameForVSP getFrameForVSP(int acctid, int fpid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            string sql = "SELECT ffv, fpid FROM frame_for_vsp WHERE acctid=" + acctid + " AND fpid=" + fpid;
            var addWrap = AuditLog_RecordAction.add(acctid, null, "frame_for_vsp", 0, DataType.FrameForVsp, sql, DataActionType.Query);
            DatabaseReader rs = SqlHandler.MainDatabaseHandler().runQuery(sql);
            frameForVSP ffv = new frameForVSP(0, 0, 0);
            if (rs == null || !rs.Read())
            {
                DatabaseReader.close(rs);
                return ffv;
            }
            do
            {
                ffv = new frameForVSP(rs.GetInt32(0), rs.GetInt32(1), acctid);
            }
            while (rs.Read());
            rs.Close();
            if (ffv != null)
                alAddWrap = addWrap;
            return ffv;
        }

        /// <summary>
        /// Deletes the row that matches all three of ffv, fpid and acctid. The row is read first so
        /// its pre-delete state can go into the audit record, which is written only if the delete
        /// touched a row. Returns true only when exactly one row was deleted.
        /// </summary>
        public bool removeFrameForVSP(frameForVSP ffv)
        {
            string sql = "delete from frame_for_vsp where ffv=" + ffv.ffv + " and fpid=" + ffv.fpid + " and acctid=" + ffv.acctid;
            List<AuditLog_RecordAction> actionList = null;
            DatabaseReader rs = SqlHandler.MainDatabaseHandler().runQuery("select ffv, fpid, acctid from frame_for_vsp where ffv=" + ffv.ffv + " and fpid=" + ffv.fpid + " and acctid=" + ffv.acctid);
            AuditLog_RecordAction action = null;
            if (rs != null && rs.Read())
            {
                // The before value is built from the stored row, not from the argument, and no
                // after value is given because the row will no longer exist.
                frameForVSP obj = new frameForVSP(rs.GetInt32(0), rs.GetInt32(1), rs.GetInt32(2));
                if (AuditLog_Status.auditLogIsEnabled())
                {
                    action = new AuditLog_RecordAction(ffv.acctid, null, false, obj.ffv, null,
                                            "frame_for_vsp", 0, sql, DataType.FrameForVsp, DataViewType.None,
                                            DataActionType.Delete, false, null, obj, null);
                    ValneVo.Add(ref actionList, action);
                }
            }
            DatabaseReader.close(rs);
            int result = SqlHandler.MainDatabaseHandler().runUpdate(sql, false);
            if (result > 0 && ValneVo.NotNullOrEmpty(actionList))
            {
                foreach (AuditLog_RecordAction pt in actionList)
                    AuditLog_RecordAction.add(pt);
            }
            return result == 1;
        }
    }
    public partial class DataBean
    {
        /// <summary>
        /// Soft-deletes every authorization with this authID by setting deleted and deleteDate
        /// instead of removing rows, and audits each row's before and after state as setSubmitted
        /// does. Returns the raw affected-row count from runUpdate, not a 0 or 1 flag.
        /// </summary>
        public int deleteAuthorization(string authID)
        {
            // The same timestamp goes into the SQL and into the audit after value, so both record
            // the identical delete time.
            DateTime deletedDate = NORMETOClock.getNow();
            string sql = "UPDATE vsp_authorizations SET deleted=1, deleteDate=" + validateDateTime(deletedDate)
                + " WHERE authID=" + validateStr(authID);
            List<AuditLog_RecordAction> actionList = new List<AuditLog_RecordAction>();
            DatabaseReader rs = SqlHandler.MainDatabaseHandler().runQuery("select id, acctid, authID, memberID, patientName, groupID, groupName, tracksDependents, benefitName, benefitAllowanceAmount, benefitRetailAmount, benefitAllowanceCode, maximumAllowableName, maximumAllowableType, maximumAllowableAmount, allowanceDescription, deductibleName, deductibleAmount, deductibleDate, serviceGrid, benefitCode, planCode, gridCode, commentCode, commentFlag, patientRecordReport, patientCoverageReport, patientHistoryReport, wellVisionSS, groupComments, effectiveDate, expirationDate, transactionDate, deleted, deleteDate, groupStatus, serviceGridStatus, submitted, submitDate from vsp_authorizations where authID=" + validateStr(authID));
            bool auditLogIsEnabled = AuditLog_Status.auditLogIsEnabled();
            if (rs != null && rs.Read())
            {
                do
                {
                    var oldObj = new VspAuthorization(rs.GetInt32(0), rs.GetInt32(1), rs.GetString(2), rs.GetString(3), rs.GetString(4), rs.GetString(5),
                       rs.GetString(6), rs.getBitBool(7), rs.GetString(8), rs.GetString(9), rs.GetString(10), rs.GetString(11), rs.GetString(12), rs.GetString(13),
                       rs.GetString(14), rs.GetString(15), rs.GetString(16), rs.GetString(17), getDate(rs, 18), rs.GetString(19), rs.GetString(20), rs.GetString(21),
                       rs.GetString(22), rs.GetString(23), rs.GetString(24), rs.GetString(25), rs.GetString(26), rs.GetString(27), rs.GetString(28), rs.GetString(29),
                       getDate(rs, 30), getDate(rs, 31), getDate(rs, 32), rs.getBitBool(33), getDate(rs, 34), rs.getBitBool(35), rs.GetString(36), rs.getBitBool(37),
                        getDate(rs, 38));
                    var misc = (VspAuthorization)oldObj.Clone();
                    misc.deleted = true;
                    misc.deletedDate = deletedDate;
                    if (auditLogIsEnabled)
                    {
                        AuditLog_RecordAction action = new AuditLog_RecordAction(misc.acctid, null, false, misc.id, null,
                                                "vsp_authorizations", 0, sql, DataType.VspAuthorization, DataViewType.None,
                                                DataActionType.Update, false, null, oldObj, misc);
                        ValneVo.Add(ref actionList, action);
                    }
                }
                while (rs.Read());
            }
            DatabaseReader.close(rs);
            int result = SqlHandler.MainDatabaseHandler().runUpdate(sql, false);
            if (result > 0 && ValneVo.NotNullOrEmpty(actionList))
            {
                foreach (AuditLog_RecordAction pt in actionList)
                    AuditLog_RecordAction.add(pt);
            }
            return result;
        }


        /// <summary>
        /// Gathers one authorization's data into a DataSet with three tables: Main holds the
        /// vsp_authorizations row, Child1 its vsp_auth_services rows, and Child2 its
        /// vsp_auth_servicegrid rows. When nothing matches the authID, it returns an empty DataSet.
        /// Each of the three queries gets a labelled audit wrapper, returned in alAddWrapList.
        /// </summary>
        public DataSet getAuthorization_AllFields(string authID, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            alAddWrapList = null;
            List<int> lsAcctIds = null;
            DatabaseReader rs = SqlHandler.MainDatabaseHandler().runQuery("select acctid from vsp_authorizations where authID=" + validateStr(authID));
            if (rs != null && rs.Read())
            {
                do
                {
                    int acctId = rs.GetInt32(0);
                    // Rows with an acctid below 1 are left out of the account list given to the
                    // audit entry.
                    if (acctId < 1)
                        continue;
                    ValneVo.AddValue(ref lsAcctIds, acctId);
                } while (rs.Read());
            }
            DatabaseReader.close(rs);
            string sql;
            sql = "SELECT id FROM vsp_authorizations WHERE authID=" + validateStr(authID);
            // The third argument is true when no account id was collected.
            AuditLog_RecordAction.add(0, lsAcctIds, !ValneVo.NotNullOrEmpty(lsAcctIds), null, null,
                                                "vsp_authorizations", 0, DataType.VspAuthorization, sql, DataActionType.Query);
            rs = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if (rs == null || !rs.Read())
            {
                DatabaseReader.close(rs);
                return new DataSet();
            }
            // Only the first returned id is used when several rows share the authID.
            int dbId = rs.GetInt32(0);
            rs.Close();
            DataSet records = new DataSet();
            //get the acctId so that we can protect the information with an audit log action associated with this acctId
            int acctIdForAuditLog = 0;
            // Reads the acctid of the chosen row so the three audit entries below are tied to that
            // account. If it cannot be read, 0 is passed and the flag argument is true.
            rs = SqlHandler.MainDatabaseHandler().runQuery("select acctid from vsp_authorizations where id=" + dbId);
            if (rs != null && rs.Read())
                acctIdForAuditLog = rs.GetInt32(0);
            DatabaseReader.close(rs);
            AuditLog_RecordAction.AddWrapper addWrap;
            //Main Authorizations
            string sql1 = "SELECT * FROM vsp_authorizations WHERE id=" + dbId;
            addWrap = AuditLog_RecordAction.add(acctIdForAuditLog > 0 ? acctIdForAuditLog : 0, null, acctIdForAuditLog < 1, null, null,
                                        "vsp_authorizations", 0, DataType.VspAuthorization, sql1, DataActionType.Query);
            // Attaches a readable label to the wrapper before it is added to the list.
            AuditLog_RecordAction.AddWrapper.set(addWrap, "VSP Authorizations");
            ValneVo.Add(ref alAddWrapList, addWrap);
            //Services
            String sql2 = "SELECT * FROM vsp_auth_services WHERE auth_id=" + dbId;
            addWrap = AuditLog_RecordAction.add(acctIdForAuditLog > 0 ? acctIdForAuditLog : 0, null, acctIdForAuditLog < 1, null, null,
                                        "vsp_auth_services", 0, DataType.VspAuthorizationService, sql2, DataActionType.Query);
            AuditLog_RecordAction.AddWrapper.set(addWrap, "VSP Authorization Services");
            ValneVo.Add(ref alAddWrapList, addWrap);
            //Benefits
            String sql3 = "SELECT * FROM vsp_auth_servicegrid WHERE auth_id=" + dbId;
            addWrap = AuditLog_RecordAction.add(acctIdForAuditLog > 0 ? acctIdForAuditLog : 0, null, acctIdForAuditLog < 1, null, null,
                                        "vsp_auth_servicegrid", 0, DataType.VspAuthorizationServiceGrid, sql3, DataActionType.Query);
            AuditLog_RecordAction.AddWrapper.set(addWrap, "VSP Authorization Service Grid");
            ValneVo.Add(ref alAddWrapList, addWrap);
            // The audit wrappers are created before these fills run. Each fill loads its query's
            // rows into a table of the given name inside records.
            SqlHandler.MainDatabaseHandler().runActionsOnDatabaseAdapter(sql1, (dbDataAdapter) =>
            {
                dbDataAdapter.Fill(records, "Main");
            });
            SqlHandler.MainDatabaseHandler().runActionsOnDatabaseAdapter(sql2, (dbDataAdapter) =>
            {
                dbDataAdapter.Fill(records, "Child1");
            });
            SqlHandler.MainDatabaseHandler().runActionsOnDatabaseAdapter(sql3, (dbDataAdapter) =>
            {
                dbDataAdapter.Fill(records, "Child2");
            });
            return records;

        }

    }
}
