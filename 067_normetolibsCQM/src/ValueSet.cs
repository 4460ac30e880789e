/*
 * Turns value-set code lists into Code lists, CodeRangeCollection objects and DataTables, reading
 * them either from CSV text or from the SQLite file that getSqliteFileFromVersion picks for each
 * Version. getCodeListFromSqlite is the single database path. It keeps a lock-guarded, sorted
 * cache of CodeCollection entries keyed by value set and version. getCqmValueSetCodeList builds on
 * it by loading all six versions, passing neighbouring versions to
 * Code.setValueSetVersionNotIncluded and merging them into one code-ordered list. The rest of the
 * class is groups of lazily built, process-wide lists, each with its own flag and lock, where the
 * code-ordered and DataTable getters call the description-ordered getter, so the first call to any
 * of them triggers the underlying database loads.
 */
using System.Collections.Generic;
using System.Data;
using normeto.opti.utilities;
using GARMEMEX;

namespace normeto.libs.CQM
{
    /// <summary>
    /// Every member shown is static, so all cached lists, tables and the value-set cache are shared
    /// by the whole process rather than held per instance.
    /// </summary>
    public class ValueSet
    {

        #region CSV

        /// <summary>
        /// Returns null only for null or empty text. Any other text yields a collection, because
        /// setCodeRangeCollFromCsv creates the collection before parsing. That collection is empty
        /// when getCodeListFromCsv finds no complete leading row, for example when the first data
        /// row lacks its value set OID.
        /// </summary>
        public static CodeRangeCollection getCodeRangeCollFromCsv(string csvStr)
        {
            if (string.IsNullOrEmpty(csvStr)) {
                return null;
            }

            CodeRangeCollection result = null;
            // result starts as null so the ref call creates a fresh collection instead of adding
            // codes to one that already holds ranges.
            setCodeRangeCollFromCsv(ref result, csvStr);
            return result;
        }

        /// <summary>
        /// Adds the codes parsed from csvStr to codeRangeColl, first creating the collection when
        /// the caller passes null. A non-null collection passed in keeps what it holds and gains
        /// the new codes.
        /// </summary>
        private static void setCodeRangeCollFromCsv(ref CodeRangeCollection codeRangeColl, string csvStr)
        {
            if (codeRangeColl == null) {
                codeRangeColl = new CodeRangeCollection();
            }

            var codeList = getCodeListFromCsv(csvStr);
            // When nothing parses, the collection is returned through the ref parameter as created
            // or passed in, with nothing added.
            if (!ValneVo.NotNullOrEmpty(codeList)) {
                return;
            }

            codeRangeColl.addCodes(codeList);
        }


        /// <summary>
        /// Parses value-set rows from CSV text into Code objects, reading each field by one of the
        /// five column names below. Returns null for null or empty input, for a table that
        /// EvvoNixTable.NotNullOrEmpty rejects, or when the first data row already lacks one of the
        /// five fields.
        /// </summary>
        public static List<Code> getCodeListFromCsv(string csvStr)
        {
            if (string.IsNullOrEmpty(csvStr)) {
                return null;
            }

            List<Code> result = null;

            // Splitting on both CR and LF with RemoveEmptyEntries accepts CRLF, LF or CR line
            // endings and drops blank lines, so a CRLF pair never produces an empty line.
            // CSV.readCSV then gets comma as the separator and the double quote as the quote
            // character.
            var dt = CSV.readCSV(csvStr.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries), ",", "\"", true);
            if (!EvvoNixTable.NotNullOrEmpty(dt)) {
                return null;
            }

            for (int i = 0; i < dt.Rows.Count; i++) {
                var dr = dt.Rows[i];
                var codeCode = EvvoNixRow.getStringValueForColumn(dr, "Code code/code");
                var codeDesc = EvvoNixRow.getStringValueForColumn(dr, "Description code/displayName");
                var codeSystemOid = EvvoNixRow.getStringValueForColumn(dr, "Code System OID code/codeSystem");
                var codeSystemName = EvvoNixRow.getStringValueForColumn(dr, "Code System Name code/codeSystemName");
                var valueSetOid = EvvoNixRow.getStringValueForColumn(dr, "Value Set OID code/sdtc:valueSet");

                // Parsing stops at the first row missing any of the five values, and later rows
                // are not read even if complete. Example: rows 1 and 2 complete, row 3 without a
                // value set OID and row 4 complete gives a list of two codes. If row 1 is the
                // incomplete one, the result is still null.
                if (string.IsNullOrEmpty(codeCode) || string.IsNullOrEmpty(codeDesc) || string.IsNullOrEmpty(codeSystemOid) || string.IsNullOrEmpty(codeSystemName) || string.IsNullOrEmpty(valueSetOid)) {
                    return result;  // return what we have so far.
                }

                // codeClass is passed as null because none of the five columns read supplies it.
                // The code system OID, its name and the value set OID are all kept on each Code.
                var code = new Code(codeCode, codeDesc, codeClass: null, codeSystem: codeSystemOid, codeSystemName: codeSystemName, valueSet: valueSetOid);
                // Guarantees callers a non-null Description by replacing null with an empty
                // string.
                code.Description = code.Description != null ? code.Description : string.Empty;
                // result is passed by ref because it starts as null, so the first Add has to
                // supply the list that is returned.
                ValneVo.Add(ref result, code);
            }

            return result;
        }

        #endregion

        #region SQLite

        /// <summary>
        /// Numbered from 1, so the int stored in CodeCollection.version and
        /// Code.valueSetVersionEnum runs from 1 for v2017 to 6 for v2022. For example, v2020 is
        /// stored as 4.
        /// </summary>
        public enum Version
        {
            v2017 = 1,
            v2018,
            v2019,
            v2020,
            v2021,
            v2022,
        }

        /// <summary>
        /// Maps a Version to the SQLite file for it. A value outside the six named members, such as
        /// (Version)0 or (Version)7, matches no branch and keeps the 2017 file from the initial
        /// assignment.
        /// </summary>
        public static LocalSQLCommander.FileName getSqliteFileFromVersion(Version version)
        {
            LocalSQLCommander.FileName sqliteFile = LocalSQLCommander.FileName.GarteLix_CQM_ValueSets_2017;
            if (version.Equals(Version.v2017)) {
                sqliteFile = LocalSQLCommander.FileName.GarteLix_CQM_ValueSets_2017;
            }
            else if (version.Equals(Version.v2018)) {
                sqliteFile = LocalSQLCommander.FileName.GarteLix_CQM_ValueSets_2018;
            }
            else if (version.Equals(Version.v2019)) {
                sqliteFile = LocalSQLCommander.FileName.GarteLix_CQM_ValueSets_2019;
            }
            else if (version.Equals(Version.v2020)) {
                sqliteFile = LocalSQLCommander.FileName.GarteLix_CQM_ValueSets_2020;
            }
            else if (version.Equals(Version.v2021)) {
                sqliteFile = LocalSQLCommander.FileName.GarteLix_CQM_ValueSets_2021;
            }
            else if (version.Equals(Version.v2022)) {
                sqliteFile = LocalSQLCommander.FileName.GarteLix_CQM_ValueSets_2022;
            }

            return sqliteFile;
        }

        /// <summary>
        /// Guards every lookup in and insert into codeCollList. The SQLite query in
        /// getCodeListFromSqlite runs without holding it.
        /// </summary>
        static readonly object codeCollList_lockObj = new object();
        /// <summary>
        /// Process-wide cache of loaded value sets, one CodeCollection per value set and Version
        /// pair. It is kept sorted with CodeCollection.CompareValueSetAndVersion, the same comparer
        /// the lookup uses. Entries are only ever inserted, so the list grows with each distinct
        /// pair requested.
        /// </summary>
        static List<CodeCollection> codeCollList = new List<CodeCollection>();

        /// <summary>
        /// Merges one value set across all six versions into a single list ordered by
        /// Code.CompareCode. Each Code keeps the valueSetVersionEnum of the version it was loaded
        /// from. Every version goes through getCodeListFromSqlite, so after the first call for a
        /// value set, all six loads come from the cache. Returns null for null or empty input.
        /// </summary>
        public static List<Code> getCqmValueSetCodeList(string valueSet)
        {
            if (string.IsNullOrEmpty(valueSet)) return null;

            // All six versions are queried even when the value set exists in only some of them. A
            // version without it still gets its own cache entry.
            List<Code> codeList_v2017 = getCodeListFromSqlite(valueSet, Version.v2017);
            List<Code> codeList_v2018 = getCodeListFromSqlite(valueSet, Version.v2018);
            List<Code> codeList_v2019 = getCodeListFromSqlite(valueSet, Version.v2019);
            List<Code> codeList_v2020 = getCodeListFromSqlite(valueSet, Version.v2020);
            List<Code> codeList_v2021 = getCodeListFromSqlite(valueSet, Version.v2021);
            List<Code> codeList_v2022 = getCodeListFromSqlite(valueSet, Version.v2022);

            // Each list is put in Code.CompareCode order before the pairwise calls and the merge
            // below, both of which use the same comparer.
            ValneVo.Sort<Code>(ref codeList_v2017, Code.CompareCode());
            ValneVo.Sort<Code>(ref codeList_v2018, Code.CompareCode());
            ValneVo.Sort<Code>(ref codeList_v2019, Code.CompareCode());
            ValneVo.Sort<Code>(ref codeList_v2020, Code.CompareCode());
            ValneVo.Sort<Code>(ref codeList_v2021, Code.CompareCode());
            ValneVo.Sort<Code>(ref codeList_v2022, Code.CompareCode());

            // Each call pairs a version's list with the next newer one, going from the newest pair
            // (2021 with 2022) down to the oldest (2017 with 2018). The 2022 list is only ever the
            // second argument, and the 2017 list only the first.
            Code.setValueSetVersionNotIncluded(codeList_v2021, codeList_v2022);
            Code.setValueSetVersionNotIncluded(codeList_v2020, codeList_v2021);
            Code.setValueSetVersionNotIncluded(codeList_v2019, codeList_v2020);
            Code.setValueSetVersionNotIncluded(codeList_v2018, codeList_v2019);
            Code.setValueSetVersionNotIncluded(codeList_v2017, codeList_v2018);

            List<Code> result = null;
            // The merge starts from a null list and adds the versions oldest first. Each insertion
            // keeps the result in code order, so codes from different versions end up interleaved
            // by code rather than grouped by version.
            ValneVo.InsertListIntoSortedList(ref result, codeList_v2017, Code.CompareCode(), false);
            ValneVo.InsertListIntoSortedList(ref result, codeList_v2018, Code.CompareCode(), false);
            ValneVo.InsertListIntoSortedList(ref result, codeList_v2019, Code.CompareCode(), false);
            ValneVo.InsertListIntoSortedList(ref result, codeList_v2020, Code.CompareCode(), false);
            ValneVo.InsertListIntoSortedList(ref result, codeList_v2021, Code.CompareCode(), false);
            ValneVo.InsertListIntoSortedList(ref result, codeList_v2022, Code.CompareCode(), false);
            return result;
        }

        /// <summary>
        /// Builds a CodeRangeCollection from the all-version list of getCqmValueSetCodeList. Unlike
        /// getCodeRangeCollFromSqlite, it leaves the range lists in whatever order addCodes gives
        /// and does not fill codeRangeList2.
        /// </summary>
        public static CodeRangeCollection getCqmValueSetCodeRangeColl(string valueSet)
        {
            if (string.IsNullOrEmpty(valueSet)) return null;


            List<Code> codeList = getCqmValueSetCodeList(valueSet);
            if (!ValneVo.NotNullOrEmpty(codeList)) return null;

            var result = new CodeRangeCollection();
            result.addCodes(codeList);

            // Checked again after addCodes, so a collection left without ranges yields null rather
            // than an empty object.
            if (!CodeRangeCollection.NotNullOrEmpty(result)) return null;

            return result;
        }

        /// <summary>
        /// Single-version counterpart of getCqmValueSetCodeRangeColl, loading one Version through
        /// the cache. Returns null on empty input, when that version has no codes, or when the
        /// collection ends up empty.
        /// </summary>
        public static CodeRangeCollection getCodeRangeCollFromSqlite(string valueSet, Version version) {
            if (string.IsNullOrEmpty(valueSet)) {
                return null;
            }

            var codeList = getCodeListFromSqlite(valueSet, version);
            if (!ValneVo.NotNullOrEmpty(codeList)) {
                return null;
            }

            var result = new CodeRangeCollection();
            result.addCodes(codeList);

            if (!CodeRangeCollection.NotNullOrEmpty(result)) {
                return null;
            }

            // codeRangeList is ordered by start code, and codeRangeList2 is a second list, made by
            // ValneVo.getNewList from it, ordered by code system and then code. This gives callers
            // one ordering to search by code alone and another to search by code system with code.
            ValneVo.Sort(ref result.codeRangeList, CodeRange.CompareStartCodeCode());
            result.codeRangeList2 = ValneVo.getNewList(result.codeRangeList);
            ValneVo.Sort(ref result.codeRangeList2, CodeRange.CompareStartCodeCodeSystemAndCode());
            return result;
        }

        /// <summary>
        /// Returns the codes of one value set in one Version, from the cache when an entry exists,
        /// otherwise from that Version's SQLite file. The search item sets only valueSet and
        /// version, the two fields the comparer's name refers to.
        /// </summary>
        public static List<Code> getCodeListFromSqlite(string valueSet, Version version)
        {
            if (string.IsNullOrEmpty(valueSet)) return null;

            CodeCollection codeCollection_inCodeCollList = null;
            CodeCollection codeCollection_searchItem = new CodeCollection();
            codeCollection_searchItem.valueSet = valueSet;
            codeCollection_searchItem.version = (int) version;
            // Only the lookup runs under the lock. The database read below is done without holding
            // it.
            lock (codeCollList_lockObj) {
                codeCollection_inCodeCollList = ValneVo.SearchList_GetFirstMatching(codeCollection_searchItem, codeCollList, CodeCollection.CompareValueSetAndVersion());
            }
            if (codeCollection_inCodeCollList != null) {
                // A cache hit returns ValneVo.getNewList of the cached codeList rather than the
                // field itself, the same treatment the fresh-load path gives its result.
                return ValneVo.getNewList(codeCollection_inCodeCollList.codeList);
            }

            LocalSQLCommander.FileName sqliteFile = getSqliteFileFromVersion(version);
            // Of the query arguments, only the SQLite file and the value set are filled in.
            // Code.ConvertDataTableToCodes2 turns the returned rows into Code objects.
            var result = Code.ConvertDataTableToCodes2(new LocalSQLCommander().SelectCqmValueSetCodesForValueSet(false, null, sqliteFile, null, null, null, valueSet));
            // Each code is stamped with the numeric Version, for example 3 for v2019, so codes
            // still show their source version after getCqmValueSetCodeList merges all six.
            if (ValneVo.NotNullOrEmpty(result)) {
                foreach (var code in result) {
                    code.valueSetVersionEnum = (int)version;
                }
            }

            // The entry is built and cached even when result is null or empty, so a value set
            // absent from this version is stored under its valueSet and version key as well.
            codeCollection_inCodeCollList = new CodeCollection(result);
            codeCollection_inCodeCollList.valueSet = valueSet;
            codeCollection_inCodeCollList.version = (int)version;
            lock (codeCollList_lockObj) {
                // Inserting with the lookup's comparer keeps codeCollList in the order the search
                // expects.
                ValneVo.InsertIntoSortedList(ref codeCollList, codeCollection_inCodeCollList, CodeCollection.CompareValueSetAndVersion());
            }

            return ValneVo.getNewList(result);
        }

        #endregion SQLite

        #region Intervention List

        /// <summary>
        /// Turns true only after interventionDescSortedList is fully built, so the unlocked test in
        /// the getter can skip the lock from then on.
        /// </summary>
        private static bool interventionDescSortedList_isInit = false;
        private static readonly object interventionDescSortedList_lockObj = new object();
        /// <summary>
        /// Null until first built. After that, the getter returns this same list object to every
        /// caller, so a caller that changes it changes it for all later callers.
        /// </summary>
        private static List<Code> interventionDescSortedList = null;
        /// <summary>
        /// SourceValueSetColumn: Intervention
        /// </summary>
        /// <returns></returns>
        public static List<Code> getInterventionDescSortedList()
        {
            // Double-checked initialisation. The outer test avoids the lock once the list exists,
            // and the inner test stops a thread that waited on the lock from building the list a
            // second time. Every lazy getter below follows this pattern with its own flag and lock
            // object.
            if (!interventionDescSortedList_isInit) {
                lock (interventionDescSortedList_lockObj) {
                    if (!interventionDescSortedList_isInit) {
                        List<Code> temp_codeList = null;

                        // Sixteen value sets are merged here, each through getCqmValueSetCodeList,
                        // so on the first call each can cost up to six SQLite loads. Each
                        // insertion keeps the list in Code.CompareDesc order.
                        temp_codeList = getCqmValueSetCodeList("2.16.840.1.113883.3.526.3.1579");
                        ValneVo.InsertListIntoSortedList(ref interventionDescSortedList, temp_codeList, Code.CompareDesc(), false);

                        temp_codeList = getCqmValueSetCodeList("2.16.840.1.113883.3.526.3.1578");
                        ValneVo.InsertListIntoSortedList(ref interventionDescSortedList, temp_codeList, Code.CompareDesc(), false);

                        temp_codeList = getCqmValueSetCodeList("2.16.840.1.113883.3.526.3.1580");
                        ValneVo.InsertListIntoSortedList(ref interventionDescSortedList, temp_codeList, Code.CompareDesc(), false);

                        temp_codeList = getCqmValueSetCodeList("2.16.840.1.113883.3.526.3.1581");
                        ValneVo.InsertListIntoSortedList(ref interventionDescSortedList, temp_codeList, Code.CompareDesc(), false);

                        temp_codeList = getCqmValueSetCodeList("2.16.840.1.113883.3.600.1510");
                        ValneVo.InsertListIntoSortedList(ref interventionDescSortedList, temp_codeList, Code.CompareDesc(), false);

                        temp_codeList = getCqmValueSetCodeList("2.16.840.1.113883.3.600.1515");
                        ValneVo.InsertListIntoSortedList(ref interventionDescSortedList, temp_codeList, Code.CompareDesc(), false);

                        temp_codeList = getCqmValueSetCodeList("2.16.840.1.113883.3.600.1518");
                        ValneVo.InsertListIntoSortedList(ref interventionDescSortedList, temp_codeList, Code.CompareDesc(), false);

                        temp_codeList = getCqmValueSetCodeList("2.16.840.1.113883.3.526.3.1583");
                        ValneVo.InsertListIntoSortedList(ref interventionDescSortedList, temp_codeList, Code.CompareDesc(), false);

                        // One hand-built Code joins the loaded codes, with its code system OID,
                        // code system name and value set OID passed directly. It is inserted into
                        // description order like the rest.
                        ValneVo.InsertIntoSortedList(ref interventionDescSortedList, new Code("428191000124101", "Documentation of current medications (procedure)", null, "2.16.840.1.113883.6.96", "SNOMED-CT", "2.16.840.1.113883.3.600.1.462"), Code.CompareDesc(), false);

                        temp_codeList = getCqmValueSetCodeList("2.16.840.1.113883.3.600.1.1525");
                        ValneVo.InsertListIntoSortedList(ref interventionDescSortedList, temp_codeList, Code.CompareDesc(), false);

                        temp_codeList = getCqmValueSetCodeList("2.16.840.1.113883.3.600.1.1527");
                        ValneVo.InsertListIntoSortedList(ref interventionDescSortedList, temp_codeList, Code.CompareDesc(), false);

                        temp_codeList = getCqmValueSetCodeList("2.16.840.1.113883.3.600.1.1528");
                        ValneVo.InsertListIntoSortedList(ref interventionDescSortedList, temp_codeList, Code.CompareDesc(), false);

                        temp_codeList = getCqmValueSetCodeList("2.16.840.1.113883.3.526.3.1584");
                        ValneVo.InsertListIntoSortedList(ref interventionDescSortedList, temp_codeList, Code.CompareDesc(), false);

                        temp_codeList = getCqmValueSetCodeList("2.16.840.1.113883.3.600.1.1579");
                        ValneVo.InsertListIntoSortedList(ref interventionDescSortedList, temp_codeList, Code.CompareDesc(), false);

                        temp_codeList = getCqmValueSetCodeList("2.16.840.1.113762.1.4.1108.15");
                        ValneVo.InsertListIntoSortedList(ref interventionDescSortedList, temp_codeList, Code.CompareDesc(), false);

                        temp_codeList = getCqmValueSetCodeList("2.16.840.1.113883.3.464.1003.195.12.1003");
                        ValneVo.InsertListIntoSortedList(ref interventionDescSortedList, temp_codeList, Code.CompareDesc(), false);

                        temp_codeList = getCqmValueSetCodeList("2.16.840.1.113883.3.464.1003.118.12.1035");
                        ValneVo.InsertListIntoSortedList(ref interventionDescSortedList, temp_codeList, Code.CompareDesc(), false);

                        // Set last, after every insert, so the flag never reads true while the
                        // list is still being filled.
                        interventionDescSortedList_isInit = true;
                    }
                }
            }

            return interventionDescSortedList;
        }

        private static bool interventionCodeSortedList_isInit = false;
        private static readonly object interventionCodeSortedList_lockObj = new object();
        private static List<Code> interventionCodeSortedList = null;
        /// <summary>
        /// SourceValueSetColumn: Intervention
        /// </summary>
        /// <returns></returns>
        public static List<Code> getInterventionCodeSortedList()
        {
            // Depends on getInterventionDescSortedList. The list sorted by code is the one
            // ValneVo.getNewList returns, not the description-ordered field itself.
            if (!interventionCodeSortedList_isInit) {
                // This lock is held while getInterventionDescSortedList takes its own lock, so
                // these two locks are always taken code-list lock first, then description-list
                // lock.
                lock (interventionCodeSortedList_lockObj) {
                    if (!interventionCodeSortedList_isInit) {
                        interventionCodeSortedList = ValneVo.getNewList(getInterventionDescSortedList());
                        ValneVo.Sort(ref interventionCodeSortedList, Code.CompareCode());

                        interventionCodeSortedList_isInit = true;
                    }
                }
            }

            // Returns the shared cached list itself, the same object on every call.
            return interventionCodeSortedList;
        }

        private static bool interventionDt_isInit = false;
        private static readonly object interventionDt_lockObj = new object();
        /// <summary>
        /// DataTable cache for the intervention codes, filled once and then shared by all callers.
        /// </summary>
        private static DataTable interventionDt = null;
        /// <summary>
        /// SourceValueSetColumn: Intervention
        /// </summary>
        /// <returns></returns>
        public static DataTable getInterventionDt()
        {
            if (!interventionDt_isInit) {
                lock (interventionDt_lockObj) {
                    if (!interventionDt_isInit) {
                        // Built from the description-ordered list, not the code-ordered one, so it
                        // follows the description list's order.
                        interventionDt = Code.ConvertCodesToDataTable(getInterventionDescSortedList(), false);

                        interventionDt_isInit = true;
                    }
                }
            }

            return interventionDt;
        }

        #endregion

        #region Intervention Category List
        /// <summary>
        /// Guards a small list of category entries that need no database access.
        /// </summary>
        private static bool interventionCategoryValueSetDescSortedList_isInit = false;
        private static readonly object interventionCategoryValueSetDescSortedList_lockObj = new object();
        private static List<Code> interventionCategoryValueSetDescSortedList = null;
        /// <summary>
        /// SourceValueSetColumn: Intervention Category Value Set
        /// </summary>
        /// <returns></returns>
        public static List<Code> getInterventionCategoryValueSetDescSortedList()
        {
            if (!interventionCategoryValueSetDescSortedList_isInit) {
                lock (interventionCategoryValueSetDescSortedList_lockObj) {
                    if (!interventionCategoryValueSetDescSortedList_isInit) {
                        // Each category entry uses the two-argument Code constructor, with a
                        // value-set OID as its code and a label as its description. All three OIDs
                        // are among the value sets merged into the intervention list above. Unlike
                        // the intervention inserts, these calls omit the final false argument.
                        ValneVo.InsertIntoSortedList(ref interventionCategoryValueSetDescSortedList, new Code("2.16.840.1.113883.3.600.1.1525", "Above Normal Follow-up"), Code.CompareDesc());

                        ValneVo.InsertIntoSortedList(ref interventionCategoryValueSetDescSortedList, new Code("2.16.840.1.113883.3.600.1.1528", "Below Normal Follow up"), Code.CompareDesc());

                        ValneVo.InsertIntoSortedList(ref interventionCategoryValueSetDescSortedList, new Code("2.16.840.1.113883.3.600.1.1527", "Referrals where weight assessment may occur"), Code.CompareDesc());

                        interventionCategoryValueSetDescSortedList_isInit = true;
                    }
                }
            }

            return interventionCategoryValueSetDescSortedList;
        }

        private static bool interventionCategoryValueSetCodeSortedList_isInit = false;
        private static readonly object interventionCategoryValueSetCodeSortedList_lockObj = new object();
        private static List<Code> interventionCategoryValueSetCodeSortedList = null;
        /// <summary>
        /// SourceValueSetColumn: Intervention Category Value Set
        /// </summary>
        /// <returns></returns>
        public static List<Code> getInterventionCategoryValueSetCodeSortedList()
        {
            if (!interventionCategoryValueSetCodeSortedList_isInit) {
                lock (interventionCategoryValueSetCodeSortedList_lockObj) {
                    if (!interventionCategoryValueSetCodeSortedList_isInit) {
                        // Copied from the description-ordered category list through
                        // ValneVo.getNewList and then re-sorted by code. With three entries, this
                        // yields 1525, 1527, 1528 order by code, assuming CompareCode orders plain
                        // text.
                        interventionCategoryValueSetCodeSortedList = ValneVo.getNewList(getInterventionCategoryValueSetDescSortedList());
                        ValneVo.Sort(ref interventionCategoryValueSetCodeSortedList, Code.CompareCode());

                        interventionCategoryValueSetCodeSortedList_isInit = true;
                    }
                }
            }

            return interventionCategoryValueSetCodeSortedList;
        }

        private static bool interventionCategoryValueSetDt_isInit = false;
        private static readonly object interventionCategoryValueSetDt_lockObj = new object();
        private static DataTable interventionCategoryValueSetDt = null;
        /// <summary>
        /// SourceValueSetColumn: Intervention Category Value Set
        /// </summary>
        /// <returns></returns>
        public static DataTable getInterventionCategoryValueSetDt()
        {
            if (!interventionCategoryValueSetDt_isInit) {
                lock (interventionCategoryValueSetDt_lockObj) {
                    if (!interventionCategoryValueSetDt_isInit) {
                        // Follows the description-ordered category list, as the intervention
                        // DataTable does.
                        interventionCategoryValueSetDt = Code.ConvertCodesToDataTable(getInterventionCategoryValueSetDescSortedList(), false);

                        interventionCategoryValueSetDt_isInit = true;
                    }
                }
            }

            return interventionCategoryValueSetDt;
        }
        #endregion

        #region Intervention Reason List
        private static bool interventionReasonDoneDescSortedList_isInit = false;
        private static readonly object interventionReasonDoneDescSortedList_lockObj = new object();
        /// <summary>
        /// Holds codes from three value sets plus one hand-built code, sorted by description.
        /// </summary>
        private static List<Code> interventionReasonDoneDescSortedList = null;
        /// <summary>
        /// SourceValueSetColumn: Intervention Reason
        /// </summary>
        /// <returns></returns>
        public static List<Code> getInterventionReasonDoneDescSortedList()
        {
            if (!interventionReasonDoneDescSortedList_isInit) {
                lock (interventionReasonDoneDescSortedList_lockObj) {
                    if (!interventionReasonDoneDescSortedList_isInit) {
                        List<Code> temp_codeList = null;
                        Code temp_code = null;

                        // Each value set is merged with CompareDesc, keeping the list in
                        // description order after every step.
                        temp_codeList = getCqmValueSetCodeList("2.16.840.1.113883.3.600.2387");
                        ValneVo.InsertListIntoSortedList<Code>(ref interventionReasonDoneDescSortedList, temp_codeList, Code.CompareDesc(), false);

                        temp_codeList = getCqmValueSetCodeList("2.16.840.1.113883.3.600.2388");
                        ValneVo.InsertListIntoSortedList<Code>(ref interventionReasonDoneDescSortedList, temp_codeList, Code.CompareDesc(), false);

                        temp_codeList = getCqmValueSetCodeList("2.16.840.1.113762.1.4.1047.502");
                        ValneVo.InsertListIntoSortedList<Code>(ref interventionReasonDoneDescSortedList, temp_codeList, Code.CompareDesc(), false);

                        // The hand-built code gets a code, a description, a code system OID and a
                        // name, but no value set OID, unlike the hand-built intervention code.
                        temp_code = new Code("248342006", "Underweight (finding)", null, "2.16.840.1.113883.6.96", "SNOMEDCT");
                        ValneVo.InsertIntoSortedList<Code>(ref interventionReasonDoneDescSortedList, temp_code, Code.CompareDesc(), false);

                        // The flag is raised only after the hand-built code is in, so callers
                        // always see all four sources.
                        interventionReasonDoneDescSortedList_isInit = true;
                    }
                }
            }

            return interventionReasonDoneDescSortedList;
        }

        private static bool interventionReasonDoneCodeSortedList_isInit = false;
        private static readonly object interventionReasonDoneCodeSortedList_lockObj = new object();
        private static List<Code> interventionReasonDoneCodeSortedList = null;
        /// <summary>
        ///  SourceValueSetColumn: Intervention Reason
        /// </summary>
        /// <returns></returns>
        public static List<Code> getInterventionReasonDoneCodeSortedList()
        {
            if (!interventionReasonDoneCodeSortedList_isInit) {
                lock (interventionReasonDoneCodeSortedList_lockObj) {
                    if (!interventionReasonDoneCodeSortedList_isInit) {
                        // Same derivation as the other code-ordered lists: ValneVo.getNewList of
                        // the description list, then Sort by Code.CompareCode.
                        interventionReasonDoneCodeSortedList = ValneVo.getNewList(getInterventionReasonDoneDescSortedList());
                        ValneVo.Sort(ref interventionReasonDoneCodeSortedList, Code.CompareCode());

                        interventionReasonDoneCodeSortedList_isInit = true;
                    }
                }
            }

            return interventionReasonDoneCodeSortedList;
        }

        private static bool interventionReasonDoneDt_isInit = false;
        private static readonly object interventionReasonDoneDt_lockObj = new object();
        private static DataTable interventionReasonDoneDt = null;
        /// <summary>
        /// SourceValueSetColumn: Intervention Reason
        /// </summary>
        /// <returns></returns>
        public static DataTable getInterventionReasonDoneDt()
        {
            if (!interventionReasonDoneDt_isInit) {
                lock (interventionReasonDoneDt_lockObj) {
                    if (!interventionReasonDoneDt_isInit) {
                        // Rows come from the description-ordered reason list.
                        interventionReasonDoneDt = Code.ConvertCodesToDataTable(getInterventionReasonDoneDescSortedList(), false);

                        interventionReasonDoneDt_isInit = true;
                    }
                }
            }
            return interventionReasonDoneDt;
        }

        #endregion

        #region Diagnostic Study List
        private static bool diagnosticStudyDescSortedList_isInit = false;
        private static readonly object diagnosticStudyDescSortedList_lockObj = new object();
        private static List<Code> diagnosticStudyDescSortedList = null;
        /// <summary>
        /// SourceValueSetColumn: Diagnostic Study
        /// </summary>
        /// <returns></returns>
        public static List<Code> getDiagnosticStudyDescSortedList()
        {
            if (!diagnosticStudyDescSortedList_isInit) {
                lock (diagnosticStudyDescSortedList_lockObj) {
                    // Needs no SQLite access. The list holds only the two hand-built codes below,
                    // each with a code, a description, a code system OID and a name.
                    if (!diagnosticStudyDescSortedList_isInit) {
                        // "EKG12channelpanel               34534-8 loinc" and "EKGstudy    11524-6    loinc"
                        ValneVo.InsertIntoSortedList<Code>(ref diagnosticStudyDescSortedList, new Code("34534-8", "EKG 12 channel panel", null, "2.16.840.1.113883.6.1", "LOINC"), Code.CompareDesc());
                        // Inserted with CompareDesc, so "EKG 12 channel panel" precedes "EKG
                        // study" when descriptions are compared as plain text.
                        ValneVo.InsertIntoSortedList<Code>(ref diagnosticStudyDescSortedList, new Code("11524-6", "EKG study", null, "2.16.840.1.113883.6.1", "LOINC"), Code.CompareDesc());

                        diagnosticStudyDescSortedList_isInit = true;
                    }
                }
            }

            return diagnosticStudyDescSortedList;
        }

        private static bool diagnosticStudyCodeSortedList_isInit = false;
        private static readonly object diagnosticStudyCodeSortedList_lockObj = new object();
        private static List<Code> diagnosticStudyCodeSortedList = null;
        /// <summary>
        /// SourceValueSetColumn: Diagnostic Study
        /// </summary>
        /// <returns></returns>
        public static List<Code> getDiagnosticStudyCodeSortedList()
        {
            if (!diagnosticStudyCodeSortedList_isInit) {
                lock (diagnosticStudyCodeSortedList_lockObj) {
                    if (!diagnosticStudyCodeSortedList_isInit) {
                        // Re-sorted by code, which puts 11524-6 ahead of 34534-8.
                        diagnosticStudyCodeSortedList = ValneVo.getNewList(getDiagnosticStudyDescSortedList());
                        ValneVo.Sort(ref diagnosticStudyCodeSortedList, Code.CompareCode());

                        diagnosticStudyCodeSortedList_isInit = true;
                    }
                }
            }

            return diagnosticStudyCodeSortedList;
        }

        private static bool diagnosticStudyDt_isInit = false;
        private static readonly object diagnosticStudyDt_lockObj = new object();
        private static DataTable diagnosticStudyDt = null;
        /// <summary>
        /// SourceValueSetColumn: Diagnostic Study
        /// </summary>
        /// <returns></returns>
        public static DataTable getDiagnosticStudyDt()
        {
            if (!diagnosticStudyDt_isInit) {
                lock (diagnosticStudyDt_lockObj) {
                    if (!diagnosticStudyDt_isInit) {
                        // Built from the two-entry description list, so the table has two rows.
                        diagnosticStudyDt = Code.ConvertCodesToDataTable(getDiagnosticStudyDescSortedList(), false);

                        diagnosticStudyDt_isInit = true;
                    }
                }
            }

            return diagnosticStudyDt;
        }

        #endregion

        #region Medication Category List
        private static bool medicationCategoryValueSetDescSortedList_isInit = false;
        private static readonly object medicationCategoryValueSetDescSortedList_lockObj = new object();
        private static List<Code> medicationCategoryValueSetDescSortedList = null;
        /// <summary>
        /// SourceValueSetColumn: Medication Category Value Set
        /// </summary>
        /// <returns></returns>
        public static List<Code> getMedicationCategoryValueSetDescSortedList()
        {
            if (!medicationCategoryValueSetDescSortedList_isInit) {
                lock (medicationCategoryValueSetDescSortedList_lockObj) {
                    if (!medicationCategoryValueSetDescSortedList_isInit) {
                        // Two category entries built like the intervention categories: a value-set
                        // OID as the code and a label as the description. Neither OID is loaded
                        // elsewhere in this file.
                        ValneVo.InsertIntoSortedList<Code>(ref medicationCategoryValueSetDescSortedList, new Code("2.16.840.1.113883.3.600.1.1498", "Above Normal Medications"), Code.CompareDesc());
                        ValneVo.InsertIntoSortedList<Code>(ref medicationCategoryValueSetDescSortedList, new Code("2.16.840.1.113883.3.600.1.1499", "Below Normal Medications"), Code.CompareDesc());

                        medicationCategoryValueSetDescSortedList_isInit = true;
                    }
                }
            }

            return medicationCategoryValueSetDescSortedList;
        }

        private static bool medicationCategoryValueSetCodeSortedList_isInit = false;
        private static readonly object medicationCategoryValueSetCodeSortedList_lockObj = new object();
        private static List<Code> medicationCategoryValueSetCodeSortedList = null;
        /// <summary>
        /// SourceValueSetColumn: Medication Category Value Set
        /// </summary>
        /// <returns></returns>
        public static List<Code> getMedicationCategoryValueSetCodeSortedList()
        {
            if (!medicationCategoryValueSetCodeSortedList_isInit) {
                lock (medicationCategoryValueSetCodeSortedList_lockObj) {
                    if (!medicationCategoryValueSetCodeSortedList_isInit) {
                        // Copied and then sorted by code. For these two entries, code order and
                        // description order agree.
                        medicationCategoryValueSetCodeSortedList = ValneVo.getNewList(getMedicationCategoryValueSetDescSortedList());
                        ValneVo.Sort(ref medicationCategoryValueSetCodeSortedList, Code.CompareCode());

                        medicationCategoryValueSetCodeSortedList_isInit = true;
                    }
                }
            }

            return medicationCategoryValueSetCodeSortedList;
        }

        private static bool medicationCategoryValueSetDt_isInit = false;
        private static readonly object medicationCategoryValueSetDt_lockObj = new object();
        private static DataTable medicationCategoryValueSetDt = null;
        /// <summary>
        /// SourceValueSetColumn: Medication Category Value Set
        /// </summary>
        /// <returns></returns>
        public static DataTable getMedicationCategoryValueSetDt()
        {
            if (!medicationCategoryValueSetDt_isInit) {
                lock (medicationCategoryValueSetDt_lockObj) {
                    if (!medicationCategoryValueSetDt_isInit) {
                        // Table rows follow the description-ordered medication category list.
                        medicationCategoryValueSetDt = Code.ConvertCodesToDataTable(getMedicationCategoryValueSetDescSortedList(), false);
                        medicationCategoryValueSetDt_isInit = true;
                    }
                }
            }

            return medicationCategoryValueSetDt;
        }
        #endregion

        #region Medical Or Other Reason Not Done List
        private static bool medicalOrOtherReasonNotDoneDescSortedList_isInit = false;
        private static readonly object medicalOrOtherReasonNotDoneDescSortedList_lockObj = new object();
        private static List<Code> medicalOrOtherReasonNotDoneDescSortedList = null;
        /// <summary>
        /// SourceValueSetColumn: Medical Or Other Reason Not Done
        /// </summary>
        /// <returns></returns>
        public static List<Code> getMedicalOrOtherReasonNotDoneDescSortedList()
        {
            if (!medicalOrOtherReasonNotDoneDescSortedList_isInit) {
                lock (medicalOrOtherReasonNotDoneDescSortedList_lockObj) {
                    if (!medicalOrOtherReasonNotDoneDescSortedList_isInit) {
                        // These three merges use Code.CompareCode, so until the Sort that follows,
                        // this list is in code order despite its name.
                        ValneVo.InsertListIntoSortedList(ref medicalOrOtherReasonNotDoneDescSortedList, getCqmValueSetCodeList("2.16.840.1.113883.3.600.1.1502"), Code.CompareCode(), false);
                        ValneVo.InsertListIntoSortedList(ref medicalOrOtherReasonNotDoneDescSortedList, getCqmValueSetCodeList("2.16.840.1.113883.3.526.3.1007"), Code.CompareCode(), false);
                        ValneVo.InsertListIntoSortedList(ref medicalOrOtherReasonNotDoneDescSortedList, getCqmValueSetCodeList("2.16.840.1.113883.3.526.3.1582"), Code.CompareCode(), false);

                        // Re-sorting by description before the flag is raised means no caller ever
                        // sees the interim code order.
                        ValneVo.Sort(ref medicalOrOtherReasonNotDoneDescSortedList, Code.CompareDesc());

                        medicalOrOtherReasonNotDoneDescSortedList_isInit = true;
                    }
                }
            }

            return medicalOrOtherReasonNotDoneDescSortedList;
        }

        private static bool medicalOrOtherReasonNotDoneCodeSortedList_isInit = false;
        private static readonly object medicalOrOtherReasonNotDoneCodeSortedList_lockObj = new object();
        private static List<Code> medicalOrOtherReasonNotDoneCodeSortedList = null;
        /// <summary>
        /// SourceValueSetColumn: Medical Or Other Reason Not Done
        /// </summary>
        /// <returns></returns>
        public static List<Code> getMedicalOrOtherReasonNotDoneCodeSortedList()
        {
            if (!medicalOrOtherReasonNotDoneCodeSortedList_isInit) {
                lock (medicalOrOtherReasonNotDoneCodeSortedList_lockObj) {
                    if (!medicalOrOtherReasonNotDoneCodeSortedList_isInit) {
                        // Its source list is already in description order, so only this copy needs
                        // a sort to reach code order.
                        medicalOrOtherReasonNotDoneCodeSortedList = ValneVo.getNewList(getMedicalOrOtherReasonNotDoneDescSortedList());
                        ValneVo.Sort(ref medicalOrOtherReasonNotDoneCodeSortedList, Code.CompareCode());

                        medicalOrOtherReasonNotDoneCodeSortedList_isInit = true;
                    }
                }
            }

            return medicalOrOtherReasonNotDoneCodeSortedList;
        }

        private static bool medicalOrOtherReasonNotDoneDt_isInit = false;
        private static readonly object medicalOrOtherReasonNotDoneDt_lockObj = new object();
        private static DataTable medicalOrOtherReasonNotDoneDt = null;
        /// <summary>
        /// SourceValueSetColumn: Medical Or Other Reason Not Done
        /// </summary>
        /// <returns></returns>
        public static DataTable getMedicalOrOtherReasonNotDoneDt()
        {
            if (!medicalOrOtherReasonNotDoneDt_isInit) {
                lock (medicalOrOtherReasonNotDoneDt_lockObj) {
                    if (!medicalOrOtherReasonNotDoneDt_isInit) {
                        // Built from the list after its final description sort.
                        medicalOrOtherReasonNotDoneDt = Code.ConvertCodesToDataTable(getMedicalOrOtherReasonNotDoneDescSortedList(), false);

                        medicalOrOtherReasonNotDoneDt_isInit = true;
                    }
                }
            }

            return medicalOrOtherReasonNotDoneDt;
        }

        #endregion

        #region Medical Reason Or Patient Declined List
        private static bool medicalReasonOrPatientDeclinedDescSortedList_isInit = false;
        private static readonly object medicalReasonOrPatientDeclinedDescSortedList_lockObj = new object();
        private static List<Code> medicalReasonOrPatientDeclinedDescSortedList = null;
        /// <summary>
        /// SourceValueSetColumn: Medical Reason Or Patient Declined
        /// </summary>
        /// <returns></returns>
        public static List<Code> getMedicalReasonOrPatientDeclinedDescSortedList()
        {
            if (!medicalReasonOrPatientDeclinedDescSortedList_isInit) {
                lock (medicalReasonOrPatientDeclinedDescSortedList_lockObj) {
                    if (!medicalReasonOrPatientDeclinedDescSortedList_isInit) {
                        // The value sets below are the same as in the medicalOrOtherReasonNotDone list.
                        ValneVo.InsertListIntoSortedList(ref medicalReasonOrPatientDeclinedDescSortedList, getCqmValueSetCodeList("2.16.840.1.113883.3.600.1.1502"), Code.CompareDesc(), false);
                        ValneVo.Sort(ref medicalReasonOrPatientDeclinedDescSortedList, Code.CompareDesc());

                        ValneVo.InsertListIntoSortedList(ref medicalReasonOrPatientDeclinedDescSortedList, getCqmValueSetCodeList("2.16.840.1.113883.3.526.3.1007"), Code.CompareDesc(), false);
                        ValneVo.Sort(ref medicalReasonOrPatientDeclinedDescSortedList, Code.CompareDesc());

                        ValneVo.InsertListIntoSortedList(ref medicalReasonOrPatientDeclinedDescSortedList, getCqmValueSetCodeList("2.16.840.1.113883.3.526.3.1582"), Code.CompareDesc(), false);
                        ValneVo.Sort(ref medicalReasonOrPatientDeclinedDescSortedList, Code.CompareDesc());

                        medicalReasonOrPatientDeclinedDescSortedList_isInit = true;
                    }
                }
            }

            return medicalReasonOrPatientDeclinedDescSortedList;
        }

        private static bool medicalReasonOrPatientDeclinedCodeSortedList_isInit = false;
        private static readonly object medicalReasonOrPatientDeclinedCodeSortedList_lockObj = new object();
        private static List<Code> medicalReasonOrPatientDeclinedCodeSortedList = null;
        /// <summary>
        /// SourceValueSetColumn: Medical Reason Or Patient Declined
        /// </summary>
        /// <returns></returns>
        public static List<Code> getMedicalReasonOrPatientDeclinedCodeSortedList()
        {
            if (!medicalReasonOrPatientDeclinedCodeSortedList_isInit) {
                lock (medicalReasonOrPatientDeclinedCodeSortedList_lockObj) {
                    if (!medicalReasonOrPatientDeclinedCodeSortedList_isInit) {
                        // Code-ordered copy of the medical-reason-or-patient-declined list, built
                        // the same way as the other code-ordered lists.
                        medicalReasonOrPatientDeclinedCodeSortedList = ValneVo.getNewList(getMedicalReasonOrPatientDeclinedDescSortedList());
                        ValneVo.Sort(ref medicalReasonOrPatientDeclinedCodeSortedList, Code.CompareCode());

                        medicalReasonOrPatientDeclinedCodeSortedList_isInit = true;
                    }
                }
            }

            return medicalReasonOrPatientDeclinedCodeSortedList;
        }

        #endregion

        #region Discharge Disposition List

        private static bool dischargeDispositionDescSortedList_isInit = false;
        private static readonly object dischargeDispositionDescSortedList_lockObj = new object();
        private static List<Code> dischargeDispositionDescSortedList = null;
        /// <summary>
        /// SourceValueSetColumn: Discharge Disposition
        /// </summary>
        /// <returns></returns>
        public static List<Code> getDischargeDispositionDescSortedList()
        {
            if (!dischargeDispositionDescSortedList_isInit) {
                lock (dischargeDispositionDescSortedList_lockObj) {
                    if (!dischargeDispositionDescSortedList_isInit) {
                        // The two hand-built codes are inserted by code and then re-sorted by
                        // description. Compared as plain text, 428361000124107 (home) comes before
                        // 428371000124100 (healthcare facility) by code. By description,
                        // "Discharge to healthcare" comes before "Discharge to home", since "e"
                        // precedes "o".
                        ValneVo.InsertIntoSortedList(ref dischargeDispositionDescSortedList, new Code("428371000124100", "Discharge to healthcare facility for hospice care (procedure)", null, "2.16.840.1.113883.6.96", "SNOMEDCT"), Code.CompareCode(), false);
                        ValneVo.InsertIntoSortedList(ref dischargeDispositionDescSortedList, new Code("428361000124107", "Discharge to home for hospice care (procedure)", null, "2.16.840.1.113883.6.96", "SNOMEDCT"), Code.CompareCode(), false);

                        ValneVo.Sort(ref dischargeDispositionDescSortedList, Code.CompareDesc());

                        // Raised only after the description sort, so callers never see the
                        // code-ordered pair.
                        dischargeDispositionDescSortedList_isInit = true;
                    }
                }
            }

            return dischargeDispositionDescSortedList;
        }

        private static bool dischargeDispositionCodeSortedList_isInit = false;
        private static readonly object dischargeDispositionCodeSortedList_lockObj = new object();
        private static List<Code> dischargeDispositionCodeSortedList = null;
        /// <summary>
        /// SourceValueSetColumn: Discharge Disposition
        /// </summary>
        /// <returns></returns>
        public static List<Code> getDischargeDispositionCodeSortedList()
        {
            if (!dischargeDispositionCodeSortedList_isInit) {
                lock (dischargeDispositionCodeSortedList_lockObj) {
                    if (!dischargeDispositionCodeSortedList_isInit) {
                        // Sorting this copy by code restores the insertion order, with the home
                        // hospice code first.
                        dischargeDispositionCodeSortedList = ValneVo.getNewList(getDischargeDispositionDescSortedList());
                        ValneVo.Sort(ref dischargeDispositionCodeSortedList, Code.CompareCode());

                        dischargeDispositionCodeSortedList_isInit = true;
                    }
                }
            }

            return dischargeDispositionCodeSortedList;
        }

        private static bool dischargeDispositionDt_isInit = false;
        private static readonly object dischargeDispositionDt_lockObj = new object();
        private static DataTable dischargeDispositionDt = null;
        /// <summary>
        /// SourceValueSetColumn: Discharge Disposition
        /// </summary>
        /// <returns></returns>
        public static DataTable getDischargeDispositionDt()
        {
            if (!dischargeDispositionDt_isInit) {
                lock (dischargeDispositionDt_lockObj) {
                    if (!dischargeDispositionDt_isInit) {
                        // Rows follow the description order set by the final Sort in
                        // getDischargeDispositionDescSortedList.
                        dischargeDispositionDt = Code.ConvertCodesToDataTable(getDischargeDispositionDescSortedList(), false);

                        dischargeDispositionDt_isInit = true;
                    }
                }
            }

            return dischargeDispositionDt;
        }

        #endregion
    }
}
