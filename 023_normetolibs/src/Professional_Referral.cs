/*
 * Loads professional referral rows for a patient account, insurance and insurance plan into a list
 * container bound to the local database, and wraps the simplest lookup in a background task. Each
 * overload of proRefrlSelectForPatIns looks up named columns in ProfessionalReferral's static
 * column lists, builds a SqlQueryConditionCollection of filters and passes it to the inherited
 * sqlSelect, whose result it returns. The longest overload adds filters for visit count, effective
 * date range, diagnosis codes and bill codes, arranged in nested condition groups.
 * ProRefrl_Task.run reads the ids from a ProRefrl_TaskData, runs the four-argument lookup and
 * stores the list and found flag back on that same data object.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using normeto.opti.utilities;
using ElteVel;

namespace normeto.libs
{
    #region Professional_Referral

    #region Collection

    public class ProfessionalReferralList : NORMETOObjectListContainer<ProfessionalReferral>
    {
        /// <summary>
        /// Binds the container to the local database; the second base argument is passed as null.
        /// </summary>
        public ProfessionalReferralList()
            : base(RensaFen.DatabaseLocation.Local, null)
        {

        }

        /// <summary>
        /// Overload with no active filter, so referrals come back whether active or not.
        /// </summary>
        public bool proRefrlSelectForPatIns(int acctid, int insId, int insPlanId, bool forRefresh)
        {
            return proRefrlSelectForPatIns(acctid, insId, insPlanId, null, forRefresh);
        }

        public bool proRefrlSelectForPatIns(int acctid, int insId, int insPlanId, bool? active, bool forRefresh)
        {
            // Each column is found by name in ProfessionalReferral.SqlColumnListStatic. A missing
            // acctid, insid or plan_insid column throws before any query is built. The active
            // column is looked up only when a filter value was given.
            SqlColumn acctid_SCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("acctid"), ProfessionalReferral.SqlColumnListStatic, SqlColumn.CompareName());
            SqlColumn insid_SCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("insid"), ProfessionalReferral.SqlColumnListStatic, SqlColumn.CompareName());
            SqlColumn plan_insid_SCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("plan_insid"), ProfessionalReferral.SqlColumnListStatic, SqlColumn.CompareName());
            SqlColumn active_SCol = null;
            if (active.HasValue)
                active_SCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("active"), ProfessionalReferral.SqlColumnListStatic, SqlColumn.CompareName());

            if (acctid_SCol == null || insid_SCol == null || plan_insid_SCol == null)
                throw new Exception();

            // Every column of the static list is selected.
            SqlColumnCollection sColumns = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(ProfessionalReferral.SqlColumnListStatic));

            SqlQueryConditionCollection sQueryConds = new SqlQueryConditionCollection();
            // The three id conditions are always added, and a fourth on active follows only when
            // active has a value. Example: acctid 7, insId 3, insPlanId 2 and active true give
            // conditions pairing acctid with 7, insid with 3, plan_insid with 2 and active with
            // true.
            sQueryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(acctid_SCol, acctid)));
            sQueryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(insid_SCol, insId)));
            sQueryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(plan_insid_SCol, insPlanId)));
            if (active.HasValue)
                sQueryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(active_SCol, active.Value)));

            // forRefresh is passed straight through. The bool from sqlSelect is what
            // ProRefrl_Task.run stores as found.
            return sqlSelect(null, sColumns, sQueryConds, forRefresh);
        }

        /// <summary>
        /// Only look at referrals where a visits_remaining > 0 and the date arg is within the DAT range
        /// if DAT fields are inactive, referent is considered to be active
        /// if diagcodes, look at referral specified on diag
        /// if revcodes, look at referral specified on rev
        /// </summary>
        /// <param name="acctid"></param>
        /// <param name="insId"></param>
        /// <param name="insPlanId"></param>
        /// <param name="visitsRemaining"></param>
        /// <param name="date">dateOfService</param>
        /// <param name="diagCodeList"></param>
        /// <param name="billCodeList"></param>
        /// <returns></returns>
        public bool proRefrlSelectForPatIns(int acctid, int insId, int insPlanId, bool? active, bool visitsRemaining, DateTime? date, List<String> diagCodeList, List<String> billCodeList)
        {
            // Builds the same id and optional active conditions as the shorter overloads; the
            // extra filters below are added to the same collection.
            SqlColumn acctid_SCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("acctid"), ProfessionalReferral.SqlColumnListStatic, SqlColumn.CompareName());
            SqlColumn insid_SCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("insid"), ProfessionalReferral.SqlColumnListStatic, SqlColumn.CompareName());
            SqlColumn plan_insid_SCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("plan_insid"), ProfessionalReferral.SqlColumnListStatic, SqlColumn.CompareName());
            SqlColumn active_SCol = null;
            if (active.HasValue)
                active_SCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("active"), ProfessionalReferral.SqlColumnListStatic, SqlColumn.CompareName());

            if (acctid_SCol == null || insid_SCol == null || plan_insid_SCol == null)
                throw new Exception();

            SqlColumnCollection sColumns = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(ProfessionalReferral.SqlColumnListStatic));

            SqlQueryConditionCollection sQueryConds = new SqlQueryConditionCollection();
            sQueryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(acctid_SCol, acctid)));
            sQueryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(insid_SCol, insId)));
            sQueryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(plan_insid_SCol, insPlanId)));
            if (active.HasValue)
                sQueryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(active_SCol, active.Value)));

            // With visitsRemaining false there is no visit count condition, so rows with no visits
            // left are still returned.
            if (visitsRemaining)
            {
                SqlColumn visits_remaining_SCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("visits_remaining"), ProfessionalReferral.SqlColumnListStatic, SqlColumn.CompareName());
                sQueryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(visits_remaining_SCol, 0), SqlQueryCondition.Operator.GreaterThan));
            }

            // With date null, no range condition is added and rows are not filtered by their
            // effective dates.
            if (date.HasValue)
            {
                /* DATE RANGE (if set) MUST CONTAIN THE DATE ARG */

                //Ugly but if the start DAT is null, it is valid

                SqlColumn effective_start_datetime_SCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("effective_start_datetime"), ProfessionalReferral.SqlColumnListStatic, SqlColumn.CompareName());
                SqlColumn effective_start_datetime_active_SCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("effective_start_datetime_active"), ProfessionalReferral.SqlColumnListStatic, SqlColumn.CompareName());
                // The last setColumn argument is a path of group indexes. Start-date conditions
                // sit under index 0. Path {0,0,0} holds the inactive start flag, and paths {0,1,0}
                // and {0,1,1} pair the active flag with start <= date, so an inactive flag leaves
                // the row eligible.
                sQueryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(effective_start_datetime_active_SCol, false), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And),
                    SqlQueryCondition.ConjunctionOperator.Or, new List<int?> { 0, 0, 0 });
                sQueryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(effective_start_datetime_active_SCol, true), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And),
                    SqlQueryCondition.ConjunctionOperator.Or, new List<int?> { 0, 1, 0 });

                sQueryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(effective_start_datetime_SCol, date), SqlQueryCondition.Operator.LessThanOrEqualTo, SqlQueryCondition.ConjunctionOperator.And),
                    SqlQueryCondition.ConjunctionOperator.Or, new List<int?> { 0, 1, 1 });

                SqlColumn effective_end_datetime_SCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("effective_end_datetime"), ProfessionalReferral.SqlColumnListStatic, SqlColumn.CompareName());
                SqlColumn effective_end_datetime_active_SCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("effective_end_datetime_active"), ProfessionalReferral.SqlColumnListStatic, SqlColumn.CompareName());
                // End-date conditions mirror the start ones under index 1 but use GreaterThan.
                // When the end flag is active, a row whose end equals the date is excluded, while
                // one whose start equals it is kept.
                sQueryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(effective_end_datetime_active_SCol, false), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And),
                    SqlQueryCondition.ConjunctionOperator.Or, new List<int?> { 1, 0, 0 });
                sQueryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(effective_end_datetime_active_SCol, true), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And),
                    SqlQueryCondition.ConjunctionOperator.Or, new List<int?> { 1, 1, 0 });

                sQueryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(effective_end_datetime_SCol, date), SqlQueryCondition.Operator.GreaterThan, SqlQueryCondition.ConjunctionOperator.And),
                    SqlQueryCondition.ConjunctionOperator.Or, new List<int?> { 1, 1, 1 });
            }

            // Diag code checking
            SqlColumn diag_code_list_SCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("diag_code_list"), ProfessionalReferral.SqlTempColumnListStatic, SqlColumn.CompareName());

            //IF SET, MUST BE INCLUDED IN THE LIST
            if (ValneVo.NotNullOrEmpty<String>(diagCodeList))
            {
                // The diagnosis and bill columns come from SqlTempColumnListStatic, not the list
                // used for selection. With codes given, group 2 holds the null and empty-string
                // cases at {2,0,0} and {2,0,1}, and one LIKE condition per code at {2,1,i}, where
                // i is the code's position in diagCodeList.
                sQueryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(diag_code_list_SCol, null), SqlQueryCondition.Operator.Is, SqlQueryCondition.ConjunctionOperator.Or),
                    SqlQueryCondition.ConjunctionOperator.Or, new List<int?> { 2, 0, 0 });
                //if there are diags, LIST ORDERING IS IMPORTANT
                sQueryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(diag_code_list_SCol, string.Empty), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or),
                    SqlQueryCondition.ConjunctionOperator.Or, new List<int?> { 2, 0, 1 });
                for (int i = 0; i < diagCodeList.Count; i++)
                {
                    String val = diagCodeList[i];
                    // Each code is wrapped in commas and percent signs, so it matches only a whole
                    // comma-delimited entry. Code A1 gives "%,A1,%", which matches ",B2,A1," but
                    // not ",A12,".
                    sQueryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(diag_code_list_SCol, "%," + val + ",%"), SqlQueryCondition.Operator.Like, SqlQueryCondition.ConjunctionOperator.Or),
                        SqlQueryCondition.ConjunctionOperator.Or, new List<int?> { 2, 1, i });
                }
            }
            else
            {
                //if no diag codes are specified, only pull referrals with no diags
                sQueryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(diag_code_list_SCol, null), SqlQueryCondition.Operator.Is, SqlQueryCondition.ConjunctionOperator.Or),
                    SqlQueryCondition.ConjunctionOperator.And, new List<int?> { 2, 0 });
                // With no codes, the null and empty checks use two-level paths {2,0} and {2,1}
                // with And as the outer conjunction, instead of the three-level Or paths used when
                // codes are given.
                sQueryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(diag_code_list_SCol, string.Empty), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or),
                    SqlQueryCondition.ConjunctionOperator.And, new List<int?> { 2, 1 });
            }

            // Revenue code checking
            SqlColumn rev_code_list_SCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("bill_code_list"), ProfessionalReferral.SqlTempColumnListStatic, SqlColumn.CompareName());

            //IF SET, MUST BE INCLUDED IN THE LIST
            if (ValneVo.NotNullOrEmpty<String>(billCodeList))
            {
                // Bill codes repeat the diagnosis logic under group index 3 against the
                // bill_code_list temp column; code B9, for instance, is matched through "%,B9,%".
                sQueryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(rev_code_list_SCol, null), SqlQueryCondition.Operator.Is, SqlQueryCondition.ConjunctionOperator.Or),
                    SqlQueryCondition.ConjunctionOperator.Or, new List<int?> { 3, 0, 0 });
                //if there are rev codes, LIST ORDERING IS IMPORTANT
                sQueryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(rev_code_list_SCol, string.Empty), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or),
                    SqlQueryCondition.ConjunctionOperator.Or, new List<int?> { 3, 0, 1 });
                for (int i = 0; i < billCodeList.Count; i++)
                {
                    String val = billCodeList[i];
                    sQueryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(rev_code_list_SCol, "%," + val + ",%"), SqlQueryCondition.Operator.Like, SqlQueryCondition.ConjunctionOperator.Or),
                        SqlQueryCondition.ConjunctionOperator.Or, new List<int?> { 3, 1, i });
                }
            }
            else
            {
                //if no rev codes are specified, only pull referrals with no rev codes
                sQueryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(rev_code_list_SCol, null), SqlQueryCondition.Operator.Is, SqlQueryCondition.ConjunctionOperator.Or),
                    SqlQueryCondition.ConjunctionOperator.And, new List<int?> { 3, 0 });
                sQueryConds.setColumn(new SqlQueryCondition(new SqlColumnValue(rev_code_list_SCol, string.Empty), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or),
                    SqlQueryCondition.ConjunctionOperator.And, new List<int?> { 3, 1 });
            }

            // Unlike the shorter overloads, this one always passes false for forRefresh.
            return sqlSelect(null, sColumns, sQueryConds, false);
        }
    }

    #endregion

    #region Task

    public class ProRefrl_Task : NORMETOTask
    {
        public static void run(normeto.opti.utilities.NORMETOTaskData data)
        {
            // Null, or any data that is not a ProRefrl_TaskData, throws before anything is
            // changed.
            if (data == null || !(data is ProRefrl_TaskData))
                throw new Exception();

            ProRefrl_TaskData proRefrlTaskData = (ProRefrl_TaskData)data;
            // found is cleared first, so the early return below still reports no match.
            proRefrlTaskData.found = false;

            // An acctid or insId below 1 skips the query and leaves matchProRefrlList as it was;
            // insPlanId has no range check.
            if (proRefrlTaskData.acctid < 1 || proRefrlTaskData.insId < 1)
                return;


            proRefrlTaskData.matchProRefrlList = new ProfessionalReferralList();
            // Uses the four-argument overload with forRefresh true and no active filter. A new
            // list is made on each run, and both it and the result stay on the data object for
            // taskCompleted.
            proRefrlTaskData.found = proRefrlTaskData.matchProRefrlList.proRefrlSelectForPatIns(
                proRefrlTaskData.acctid,
                proRefrlTaskData.insId,
                proRefrlTaskData.insPlanId, true);
        }

        public static void taskCompleted(normeto.opti.utilities.NORMETOTaskData data)
        {
            // Same type check as run, so the completion callback also throws on null or foreign
            // data.
            if (data == null || !(data is ProRefrl_TaskData))
                throw new Exception();

            ProRefrl_TaskData proRefrlTaskData = (ProRefrl_TaskData)data;
            if (proRefrlTaskData.found == false)
            {
                //If not available -> NOTHING
            }
        }
    }

    /// <summary>
    /// Carries inputs and results between run and taskCompleted. The constructor sets only the
    /// three ids, so found starts false and matchProRefrlList null until run assigns them.
    /// </summary>
    public class ProRefrl_TaskData : NORMETOTaskData
    {
        public int acctid;
        public int insId;
        public int insPlanId;

        public bool found;
        public ProfessionalReferralList matchProRefrlList;

        public ProRefrl_TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted,
            int acctid, int insId, int insPlanId)
            : base(taskAction, taskCompleted)
        {
            this.acctid = acctid;
            this.insId = insId;
            this.insPlanId = insPlanId;
        }
    }

    #endregion

    #endregion
}
