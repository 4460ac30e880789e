/*
 * Builds three lazily created, process-wide caches of NDC vaccine codes: a list read from the
 * NdcToCvxCodes table, a merged list that adds those entries to the sorted selectable vaccine
 * items, and a DataTable converted from the merged list. Each cache has its own flag and lock, and
 * the flag is checked before and after the lock so the build runs at most once. The caches chain:
 * the first CodeDt call builds CodeList, which in turn reads NdcToCvxCodeList. Callers get the
 * shared instances back, not copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using normeto.opti.aims;
using normeto.opti.utilities;

namespace normeto.libs {

    public class CodeSets {
     public CodeSets(){}

     public class Ndc {
        private static bool codeList_isInit = false;
        private static readonly Object codeList_lockObj = new Object();
        private static List<Code> codeList = null;
        public static List<Code> CodeList() {
            if (!(codeList_isInit)) {
                lock (codeList_lockObj) {
                    if (!(codeList_isInit)) {
                        // Reading this property takes the NDC table's own lock while this lock is
                        // held, so locks are always taken in the order CodeDt, then CodeList, then
                        // NdcToCvxCodeList.
                        List<Code> ndcToCvxCodeList = NdcToCvxCodeList;
                        List<SelectableItem> vacSI = SelectableItem.getVaccineNdcCodeSortedList();
                        List<Code> csvVacList = SelectableItem.getFromSelectableItem(vacSI);
                        codeList = ValneVo.getNewList<Code>(csvVacList);   //clone by default. SO the other lists don't get modified.
                        // The table entries are inserted into the cloned list in the order set by
                        // Code.CompareCode, so the merged list stays sorted by that comparer.
                        ValneVo.InsertListIntoSortedList<Code>(ref codeList, ndcToCvxCodeList, Code.CompareCode(),false);

                        codeList_isInit = true;
                    }
                }
            }
            return codeList;
        }
        private static bool ndcToCsvCodeList_isInit = false;
        private static readonly Object ndcToCsvCodeList_lockObject = new Object();
        private static List<Code> ndcToCvxCodeList = null;
        public static List<Code> NdcToCvxCodeList {
            get {
                if (!(ndcToCsvCodeList_isInit))
                {
                    lock (ndcToCsvCodeList_lockObject)
                    {
                        // When the query returns a null or empty table no Add call is made, so the
                        // field keeps its initial null and later reads return null without
                        // querying again.
                        if (!(ndcToCsvCodeList_isInit)) {

                            StringBuilder query = new StringBuilder();
                            query.Append("SELECT ndc_code,prop_name,generic_name,labeler_name,pack_form,cvx_code,cvx_short_description FROM NdcToCvxCodes;");
                            LocalSQLCommander lsql = new LocalSQLCommander();
                            DataTable aDt = lsql.SelectCityInfo(false, query.ToString());
                            if (EvvoNixTable.NotNullOrEmpty(aDt)) {
                                foreach (DataRow aRow in aDt.Rows) {
                                    string aCode = EvvoNixRow.getStringValueForColumn(aRow, "ndc_code");
                                    string mainDisplay = EvvoNixRow.getStringValueForColumn(aRow, "generic_name");

                                    string packForm = EvvoNixRow.getStringValueForColumn(aRow, "pack_form");
                                    string alternateDisplay = EvvoNixRow.getStringValueForColumn(aRow, "cvx_short_description");

                                    StringBuilder aDisplay = new StringBuilder();
                                    // The generic name is preferred and the CVX short description
                                    // is used only when it is empty; the pack form is appended
                                    // after " - ". For example, generic "X" with pack "VIAL" gives
                                    // "X - VIAL", and both names empty with pack "VIAL" gives " -
                                    // VIAL".
                                    if (!string.IsNullOrEmpty(mainDisplay))
                                        aDisplay.Append(mainDisplay);
                                    else if (!string.IsNullOrEmpty(alternateDisplay))
                                        aDisplay.Append(alternateDisplay);
                                    if (!string.IsNullOrEmpty(packForm))
                                        aDisplay.Append(" - ").Append(packForm);
                                    string display = aDisplay.ToString();

                                    Code aItem = new Code(aCode, display);
                                    ValneVo.Add<Code>(ref ndcToCvxCodeList, aItem);
                                }
                            }
                            // The flag is set even when no rows came back, so a failed or empty
                            // load is never retried in this process.
                            ndcToCsvCodeList_isInit = true;
                        }
                    }
                }
                return ndcToCvxCodeList;
            }
        }
        private static bool codeDt_isInit = false;
        private static readonly Object codeDt_lockObj = new Object();
        private static DataTable codeDt = null;
        public static DataTable CodeDt() {
            if (!(codeDt_isInit)) {
                lock (codeDt_lockObj) {
                    if (!(codeDt_isInit)) {
                        // Built from CodeList(), so the first call here also triggers both list
                        // loads.
                        codeDt = Code.ConvertCodesToDataTable(CodeList(), false);
                        codeDt_isInit = true;
                    }
                }
            }
            return codeDt;
        }
     }
    }
}
