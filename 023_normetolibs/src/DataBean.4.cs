/*
 * Reads VSP authorization, authorization-service, eligibility-benefit and eligibility-service rows
 * from the main database and turns them into AuthorizeMember, Service and Benefit objects. Each
 * method builds SQL text, runs it through SqlHandler.MainDatabaseHandler() and records it with
 * AuditLog_RecordAction.add. It then reads the first row as an emptiness check and walks the rest
 * with a do/while loop. Audit wrappers are passed back through out parameters only when rows were
 * found; otherwise they stay null. The single-authorization lookups first collect the account ids
 * for the authID, so that a lookup which finds nothing can still be logged against those accounts.
 * getBenefits runs one service query per benefit row and attaches the results to that benefit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Runtime.InteropServices;
using System.Linq;
using System.Net;
using NORMETO.VSP;
using static normeto.libs.NORMETOAdmin;
using normeto.opti.topconrdx;
using WelneVex;

namespace normeto.libs {
    public partial class DataBean {

        /// <summary>
        /// Get the list of member authorizations for the given account and within the given date range.
        /// </summary>
        /// <param name="acctid">Account id (not acct number) to get authorziations for.</param>
        /// <param name="fromDate">Date ranges start</param>
        /// <param name="toDate">Date ranges end</param>
        /// <returns>List of AuthorizeMembers that are associated with the given account id within the date range.</returns>
        public List<AuthorizeMember> getAuthorizations(int acctid, DateTime? fromDate, DateTime? toDate, bool includeSubmitted, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            // Stays null unless at least one row is read, so callers get a null wrapper together
            // with an empty list.
            alAddWrap = null;
            string sql = "SELECT id, authID, memberID, benefitName, effectiveDate, expirationDate, transactionDate, submitted, deductibleAmount, maximumAllowableAmount FROM vsp_authorizations";
            // acctid is an int and is concatenated directly; deleted=0 excludes soft-deleted rows.
            sql += " WHERE acctid=" + acctid + " AND deleted=0";

            if (!includeSubmitted) {
                sql += " AND submitted=0";
            }
            // The date filter applies only when both bounds are given; a single bound is ignored.
            // Both comparisons are strict, so a row whose transactionDate equals either bound is
            // excluded.
            if (fromDate.HasValue && toDate.HasValue) {
                sql += " AND transactionDate<" + validateDate(toDate) + " AND transactionDate>" + validateDate(fromDate);
            }
            sql += " ORDER BY transactionDate DESC";

            // The audit entry is built before the query runs and records the full SQL text; record
            // id 0 is passed because the query can match many rows.
            AuditLog_RecordAction.AddWrapper alAddW = AuditLog_RecordAction.add(acctid, null, "vsp_authorizations", 0,
                NORMETOAdmin.DataType.VspAuthorization, sql, NORMETOAdmin.DataActionType.Query);
            AuditLog_RecordAction.AddWrapper.set(alAddW, "VSP Authorizations");

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            // A null reader or no first row yields an empty list rather than null, and the reader
            // is still passed to the static close.
            if ((dr == null) || !dr.Read()) {
                DatabaseReader.close(dr);
                return new List<AuthorizeMember>();
            }
            // The wrapper is handed out only here, once at least one row exists.
            alAddWrap = alAddW;

            List<AuthorizeMember> list = new List<AuthorizeMember>();
            // A do/while is used because Read was already called in the emptiness check; a plain
            // while loop would skip the first row.
            do {
                int id = dr.GetInt32(0);
                string authID = getString(dr, 1);
                string memberID = getString(dr, 2);
                string benefitName = getString(dr, 3);
                DateTime? eff = getDate(dr, 4);
                DateTime? exp = getDate(dr, 5);
                DateTime? tran = getDate(dr, 6);
                bool submitted = dr.getBitBool(7);
                // A NULL transactionDate makes this cast throw InvalidOperationException, while
                // NULL effective and expiration dates pass through as null.
                AuthorizeMember member = new AuthorizeMember(authID, memberID, benefitName, eff, exp, (DateTime)tran, submitted);
                // The amounts are stored as strings on the AuthorizeBenefit that the constructor
                // supplies.
                member.AuthorizeBenefit.DeductibleAmount = getString(dr, 8);
                member.AuthorizeBenefit.MaximumAllowableAmount = getString(dr, 9);
                list.Add(member);
            } while (dr.Read());
            dr.Close();

            return list;
        }

        /// <summary>
        /// Gets the given authorization by its authorization id.
        /// </summary>
        public AuthorizeMember getAuthorization(string authID, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            alAddWrap = null;
            // The account ids are gathered only so that a lookup which finds nothing can still be
            // audited against the owning accounts.
            List<int> alAccountIDsForAR = null;
            DatabaseReader drAcct = SqlHandler.MainDatabaseHandler().runQuery("select acctid from vsp_authorizations where authID=" + validateStr(authID) + " and deleted=0");
            if ((drAcct != null) && drAcct.Read()) {
                do {
                    int accountId = drAcct.GetInt32(0);
                    // Ids below 1 are skipped, so the list stays null when no valid account id
                    // exists.
                    if (accountId < 1) {
                        continue;
                    }
                    normeto.opti.utilities.ValneVo.AddValue(ref alAccountIDsForAR, accountId);
                } while (drAcct.Read());
            }
            DatabaseReader.close(drAcct);

            // Fourteen columns are selected, and indexes 0 to 13 below depend on this exact order.
            StringBuilder builder = new StringBuilder("SELECT id, authID, memberID, benefitName, benefitAllowanceAmount,");
            builder.Append(" maximumAllowableName, maximumAllowableAmount, deductibleName, deductibleAmount, effectiveDate,");
            builder.Append(" expirationDate, transactionDate, submitted, acctid FROM vsp_authorizations WHERE authID=");
            builder.Append(validateStr(authID)).Append(" AND deleted=0 ORDER BY transactionDate DESC");

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(builder.ToString());
            if ((dr == null) || !dr.Read()) {
                DatabaseReader.close(dr);
                // On no match, the query is audited with account 0 and the collected ids; the flag
                // is true when no ids were collected. The method then returns null.
                AuditLog_RecordAction.add(0, alAccountIDsForAR, alAccountIDsForAR == null || alAccountIDsForAR.Count < 1, null, null, "vsp_authorizations", 0,
                    NORMETOAdmin.DataType.VspAuthorization, builder.ToString(), NORMETOAdmin.DataActionType.Query);
                return null;
            }
            // Only the first row is used. Because of the DESC ordering, this is the row with the
            // latest transactionDate when several rows share an authID.
            int id = dr.GetInt32(0);
            // authID is replaced with the stored value from the row.
            authID = getString(dr, 1);
            string memberID = getString(dr, 2);
            string benefitName = getString(dr, 3);
            string benefitAmount = getString(dr, 4);
            string maxName = getString(dr, 5);
            string maxAmount = getString(dr, 6);
            string deductibleName = getString(dr, 7);
            string deductibleAmount = getString(dr, 8);
            DateTime? eff = getDate(dr, 9);
            DateTime? exp = getDate(dr, 10);
            DateTime? tran = getDate(dr, 11);
            bool submitted = dr.getBitBool(12);
            int accountID = dr.GetInt32(13);

            dr.Close();
            AuthorizeMember member = new AuthorizeMember(authID, memberID, benefitName, eff, exp, (DateTime)tran, submitted);
            // Replaces the benefit created by the constructor with one built from this row; empty
            // strings and null fill the positions this table does not supply.
            member.AuthorizeBenefit = new Benefit(benefitName, benefitAmount, "", "", maxName, "", maxAmount, "", deductibleName, deductibleAmount, null, "", "");
            // The audit records the owning account and row id of the returned authorization.
            alAddWrap = AuditLog_RecordAction.add(accountID, id, "vsp_authorizations", 0, NORMETOAdmin.DataType.VspAuthorization,
                builder.ToString(), NORMETOAdmin.DataActionType.Query);
            AuditLog_RecordAction.AddWrapper.set(alAddWrap, "VSP Authorization");
            return member;
        }

        /// <summary>
        /// Gets the given authorization report.
        /// </summary>
        public string getAuthReport(string authID, string reportType, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            alAddWrap = null;
            List<int> alAccountIDsForAR = null;
            // Neither query in this method filters on deleted, so soft-deleted authorizations are
            // included here.
            DatabaseReader drAcct = SqlHandler.MainDatabaseHandler().runQuery("select acctid from vsp_authorizations where authID=" + validateStr(authID));
            if ((drAcct != null) && drAcct.Read()) {
                do {
                    int accountId = drAcct.GetInt32(0);
                    if (accountId < 1) {
                        continue;
                    }
                    normeto.opti.utilities.ValneVo.AddValue(ref alAccountIDsForAR, accountId);
                } while (drAcct.Read());
            }
            DatabaseReader.close(drAcct);

            // reportType becomes a column name by dropping every character except ASCII letters,
            // digits and underscore. For example, "pdf-report 1" becomes "pdfreport1".
            string column = new string((reportType ?? string.Empty).Where(ch => (ch >= 'a' && ch <= 'z') || (ch >= 'A' && ch <= 'Z') || (ch >= '0' && ch <= '9') || ch == '_').ToArray());
            string sql = "SELECT id, acctid, " + column + " FROM vsp_authorizations WHERE authID=" + validateStr(authID);
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            // When no row is found, the method returns an empty string instead of null, after
            // auditing the query with the collected account ids.
            if ((dr == null) || !dr.Read()) {
                DatabaseReader.close(dr);
                AuditLog_RecordAction.add(0, alAccountIDsForAR, alAccountIDsForAR == null || alAccountIDsForAR.Count < 1, null, null, "vsp_authorizations", 0,
                    NORMETOAdmin.DataType.VspAuthorization, sql, NORMETOAdmin.DataActionType.Query);
                return string.Empty;
            }
            // The int id is widened to long for the audit call.
            long id = dr.GetInt32(0);
            int accountID = dr.GetInt32(1);
            string report = getString(dr, 2);
            dr.Close();
            alAddWrap = AuditLog_RecordAction.add(accountID, id, "vsp_authorizations", 0, NORMETOAdmin.DataType.VspAuthorization, sql, NORMETOAdmin.DataActionType.Query);
            AuditLog_RecordAction.AddWrapper.set(alAddWrap, "VSP Authorization report");

            return report;
        }

        /// <summary>
        /// authID serves two roles: it is parsed as the numeric row id to find the account, and it
        /// is used as a string key against auth_id. If parsing fails, no account query runs and
        /// accountID stays 0.
        /// </summary>
        public List<Service> getAuthServices(string authID, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            alAddWrap = null;
            int accountID = 0;
            int authRowID;
            DatabaseReader acdr = int.TryParse(authID, out authRowID)
                ? SqlHandler.MainDatabaseHandler().runQuery("select acctid from vsp_authorizations where id=" + authRowID)
                : null;
            if ((acdr != null) && acdr.Read())
                accountID = acdr.GetInt32(0);

            DatabaseReader.close(acdr);
            string sql = "SELECT name, availableDate, availableText, status FROM vsp_auth_services WHERE auth_id=" + validateStr(authID);
            // The query is audited before it runs. A zero account is flagged by the third
            // argument.
            AuditLog_RecordAction.AddWrapper alAdd = AuditLog_RecordAction.add(accountID > 0 ? accountID : 0, null, (accountID < 1), null, null, "vsp_auth_services",
                0, NORMETOAdmin.DataType.VspAuthorizationService, sql, NORMETOAdmin.DataActionType.Query);
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            // With no services, an empty list is returned and the wrapper is not handed out.
            if ((dr == null) || !dr.Read()) {
                DatabaseReader.close(dr);
                return new List<Service>();
            }
            alAddWrap = alAdd;

            List<Service> list = new List<Service>();
            do {
                string name = getString(dr, 0);
                DateTime? date = getDate(dr, 1);
                string avText = getString(dr, 2);
                string status = getString(dr, 3);
                list.Add(new Service(name, date, avText, status));
            } while (dr.Read());
            dr.Close();

            return list;
        }

        /// <summary>
        /// Get the list of eligibilty benefits for the given eligibility id.
        /// </summary>
        /// <param name="eligId">The eligibility table id.</param>
        /// <returns>List of Benefit associated with the eligibility.</returns>
        public List<Benefit> getBenefits(int eligId, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList) {
            alAddWrapList = null;
            int accountID = 0;
            // The builder is used only for this account lookup.
            StringBuilder builder = new StringBuilder("select acctid from vsp_eligibility where id=" + eligId);
            DatabaseReader elr = SqlHandler.MainDatabaseHandler().runQuery(builder.ToString());
            if ((elr != null) && elr.Read()) {
                accountID = elr.GetInt32(0);
            }
            DatabaseReader.close(elr);
            // Because of SELECT *, the positional reads below (0 to 14) depend on the table's
            // column order.
            string sql = "SELECT * FROM vsp_eligibility_benefits WHERE elig_id=" + eligId;
            AuditLog_RecordAction.AddWrapper alAdd = AuditLog_RecordAction.add(accountID > 0 ? accountID : 0, (accountID <= 0), null, "vsp_eligibility_benefits", 0,
                NORMETOAdmin.DataType.VspEligibilityBenefit, sql, NORMETOAdmin.DataActionType.Query);
            AuditLog_RecordAction.AddWrapper.set(alAdd, "VSP Eligibility Benefits");

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if ((dr == null) || !dr.Read()) {
                DatabaseReader.close(dr);
                return new List<Benefit>();
            }
            // The benefits wrapper joins the out list only when at least one benefit row exists.
            // Each non-empty service query adds one more wrapper.
            normeto.opti.utilities.ValneVo.Add(ref alAddWrapList, alAdd);

            List<Benefit> list = new List<Benefit>();
            do {
                int id = dr.GetInt32(0);
                int elig_id = dr.GetInt32(1);
                string type = getString(dr, 2);
                string code = getString(dr, 3);
                string benefitAmount = getString(dr, 4);
                string benefitAmountDesc = getString(dr, 5);
                string maximumName = getString(dr, 6);
                string maximumAmount = getString(dr, 7);
                string deductibleName = getString(dr, 8);
                string deductibleAmount = getString(dr, 9);
                string monetaryInd = getString(dr, 10);
                string bp = getString(dr, 11);
                DateTime? date = getDate(dr, 12);
                string time = getString(dr, 13);
                string frequencyCode = getString(dr, 14);

                list.Add(new Benefit(type, code, benefitAmount, benefitAmountDesc, maximumName, maximumAmount, deductibleName, deductibleAmount, monetaryInd, bp, date, time, frequencyCode));

                // A separate services query runs for each benefit row while the outer reader dr is
                // still open.
                sql = "SELECT * FROM vsp_eligibility_services WHERE benefit_id=" + id;
                alAdd = AuditLog_RecordAction.add(accountID > 0 ? accountID : 0, null, (accountID <= 0), null, null, "vsp_eligibility_services",
                    0, NORMETOAdmin.DataType.VspEligibilityService, sql, NORMETOAdmin.DataActionType.Query);
                AuditLog_RecordAction.AddWrapper.set(alAdd, "VSP Eligibility Services");

                DatabaseReader sdr = SqlHandler.MainDatabaseHandler().runQuery(sql);
                // In a do/while, continue jumps to the dr.Read() condition, so the loop moves on
                // to the next benefit. The current benefit stays in the list with no services
                // added.
                if ((sdr == null) || !sdr.Read()) {
                    DatabaseReader.close(sdr);
                    continue;
                }
                normeto.opti.utilities.ValneVo.Add(ref alAddWrapList, alAdd);

                do {
                    // Service columns are read from index 2 onward; the first two columns of the
                    // row are not read.
                    string sName = getString(sdr, 2);
                    DateTime? sDate = getDate(sdr, 3);
                    string scText = getString(sdr, 4);
                    string status = getString(sdr, 5);
                    Service s = new Service(sName, sDate, scText, status);
                    // Services attach to the benefit added just above, which is always the last
                    // element of the list.
                    list[list.Count - 1].Services.Add(s);
                } while (sdr.Read());
                sdr.Close();
            } while (dr.Read());
            dr.Close();

            return list;
        }
    }
}
