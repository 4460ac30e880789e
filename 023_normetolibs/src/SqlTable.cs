/*
 * Reads table metadata from the database and reconciles a live table against a desired layout. The
 * parameterless retrieveAndParseFromDb lists the table names from Admin.showTables. The per-table
 * overload runs the show-columns and show-index queries and hands both DataTables to
 * parse_showColumnsDt_showIndexDt, which builds SqlColumn and SqlTableIndex lists. correctTable
 * compares a desired SqlTable with a current one and issues ALTER TABLE statements through the
 * main database handler. Columns are handled first, then indexes. For indexes it may check the
 * server's process list, re-read the table, and drop and recreate a partly matching index.
 */
using static normeto.libs.NORMETO_SSH_DB;
using static normeto.libs.NORMETOAdmin;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml.Serialization;

namespace normeto.libs
{
    /// <summary>
    /// One table as read from or wanted in the database. colList keeps the order in which columns
    /// were parsed, colNameSortedList holds the same SqlColumn objects ordered by
    /// SqlColumn.CompareName, and keyList holds indexes ordered by key name.
    /// </summary>
    public class SqlTable
    {
        /// <summary>
        /// The name as used in SQL text. It is the name every ALTER statement in correctTable
        /// targets, and the one matched against pending commands in the process list.
        /// </summary>
        public string tableNameRaw;
        public string tableName;
        /// <summary>
        /// Carried into the instance unchanged; nothing in this class reads it back except when
        /// passing it on.
        /// </summary>
        public long? tableIndex;
        public List<SqlColumn> colList;
        /// <summary>
        /// Same SqlColumn instances as colList; only the ordering differs.
        /// </summary>
        public List<SqlColumn> colNameSortedList;
        /// <summary>
        /// Null when the index result set was empty; correctTable's index phase then treats the
        /// current table as having no indexes.
        /// </summary>
        public List<SqlTableIndex> keyList;

        public SqlTable()
        { }

        /// <summary>
        /// Only the raw name is set; the lists stay null, which is how the table listing below
        /// builds its entries.
        /// </summary>
        public SqlTable(string tableNameRaw)
        {
            this.tableNameRaw = tableNameRaw;
        }

        public SqlTable(string tableNameRaw, string tableName, long? tableIndex, List<SqlColumn> colList, List<SqlColumn> colNameSortedList, List<SqlTableIndex> keyList)
        {
            this.tableNameRaw = tableNameRaw;
            this.tableName = tableName;
            this.tableIndex = tableIndex;
            this.colList = colList;
            this.colNameSortedList = colNameSortedList;
            this.keyList = keyList;
        }

        /// <summary>
        /// Lists every table visible on externalDb as name-only SqlTable objects; no column or
        /// index data is loaded. Returns null with success false on an empty result, an empty list,
        /// or any exception.
        /// </summary>
        public static List<SqlTable> retrieveAndParseFromDb(
            ExternalDB? externalDb,
            out bool success
            )
        {
            success = true;
            try
            {
                // Each row's first column is taken as the table name.
                DataTable dt = Admin.showTables(externalDb);
                if (!dt.NotNullOrEmpty())
                {
                    success = false;
                    return null;
                }
                // Starts null; ValneVo.InsertIntoSortedList receives it by ref and is expected to
                // create the list on the first insert, so an empty result set leaves it null.
                List<SqlTable> rv = null;
                foreach (DataRow row in dt.Rows)
                {
                    string tableNameRaw = row.getStringValueForColumn(0);
                    SqlTable table = new SqlTable(tableNameRaw);
                    // The bool result of the insert is ignored here, unlike in the parser below,
                    // so a rejected insert does not fail the listing.
                    ValneVo.InsertIntoSortedList(ref rv, table, CompareTableNameRaw());
                }
                if (!rv.NotNullOrEmpty())
                {
                    success = false;
                    return null;
                }
                return rv;
            }
            catch (Exception) { }
            success = false;
            return null;
        }

        /// <summary>
        /// Loads one table's columns and indexes from externalDb and parses them. Every exception,
        /// including the bare ones the parser throws on malformed rows, is caught here and turned
        /// into a null result with success false.
        /// </summary>
        public static SqlTable retrieveAndParseFromDb(
            string tableNameRaw,
            string tableName,
            long? tableIndex,
            ExternalDB? externalDb,
            out bool success
            )
        {
            try
            {
                DataTable dt_showColumns = Admin.showColumnsInTable(
                        tableNameRaw,
                        externalDb
                        );
                DataTable dt_showIndex = Admin.showIndexFromTable(
                        tableNameRaw,
                        externalDb
                        );
                // The parser sets success itself; on the exception paths it has already set it to
                // false before throwing.
                SqlTable rv = parse_showColumnsDt_showIndexDt(
                        tableNameRaw,
                        tableName,
                        null,
                        dt_showColumns,
                        dt_showIndex,
                        out success);
                if (!success)
                    return null;
                return rv;
            }
            catch (Exception) { }
            success = false;
            return null;
        }

        /// <summary>
        /// Builds a SqlTable from a show-columns result and an optional show-index result. Header
        /// names are matched case-insensitively by upper-casing them, so "Field" and "FIELD" both
        /// work. Any unparseable row sets success false and throws a bare Exception, so callers
        /// must catch. An empty or null indexDt is allowed and leaves keyList null.
        /// </summary>
        public static SqlTable parse_showColumnsDt_showIndexDt(
            string tableNameRaw,
            string tableName,
            long? tableIndex,
            DataTable columnDt,
            DataTable indexDt,
            out bool success
            )
        {
            success = true;
            // A table with no column rows is treated as an error rather than an empty table.
            if (!columnDt.NotNullOrEmpty()) { success = false; throw new Exception(); }
            List<SqlColumn> colList = null;
            List<SqlColumn> colNameSortedList = null;
            List<SqlTableIndex> keyList = null;

            foreach (DataRow row in columnDt.Rows)
            {
                string name = null;
                string sqlDataTypeRaw = null;
                string sqlType = null;
                int? sqlLength = null;
                bool? sqlSigned = null;
                bool @null = false;
                string key = null;
                string default_ = null;
                string extra = null;
                foreach (DataColumn dCol in columnDt.Columns)
                {
                    // Columns not named here (for example Collation or Privileges) are read past
                    // and ignored.
                    string columnName = NORMETOString.ToUpper(dCol.ColumnName);
                    if (columnName.Equals("FIELD"))
                        name = row.getStringValueForColumn(dCol.ColumnName);
                    else if (columnName.Equals("TYPE"))
                    {
                        sqlDataTypeRaw = row.getStringValueForColumn(dCol.ColumnName);
                        // Splits the raw type text into base type, length and signedness; a type
                        // this call cannot parse aborts the whole table.
                        if (!SqlColumn.parse_sqlDataTypeRaw(sqlDataTypeRaw, out sqlType, out sqlLength, out sqlSigned))
                        {
                            success = false;
                            throw new Exception();
                        }
                    }
                    else if (columnName.Equals("NULL"))
                    {
                        string tempString = row.getStringValueForColumn(dCol.ColumnName);
                        tempString = NORMETOString.ToUpper(tempString);
                        // Only the exact upper-cased text "YES" makes the column nullable. "yes"
                        // becomes "YES" and counts; "NO", an empty value or null all give false.
                        @null = string.Equals(tempString, "YES"); //else false                        
                    }
                    else if (columnName.Equals("KEY"))
                        key = row.getStringValueForColumn(dCol.ColumnName);
                    else if (columnName.Equals("DEFAULT"))
                        default_ = row.getStringValueForColumn(dCol.ColumnName);
                    else if (columnName.Equals("EXTRA"))
                        extra = row.getStringValueForColumn(dCol.ColumnName);
                }
                // The SqlColumn constructor reports validity through success, which overwrites the
                // value set earlier in this method.
                SqlColumn col = new SqlColumn(
                    name, sqlDataTypeRaw, sqlType, sqlLength, sqlSigned
                    , @null, default_, key, extra, out success
                    );
                if (!success)
                    throw new Exception();
                // colList keeps result-set order, which is the order that correctTable walks when
                // adding missing columns.
                ValneVo.Add(ref colList, col);
                ///db will return a sorted list on column name, but
                ///that's a pain in the ass if column name has to go to index 100, 
                ///whereas to mysql that might correspond to column 8 in the table
                ///so it needs to be inserted sorted
                ///
                ///resulting from previous statement is a sorted list on column name
                if (!ValneVo.InsertIntoSortedList(ref colNameSortedList, col, SqlColumn.CompareName()))
                {
                    success = false;
                    throw new Exception();
                }
            }
            ///ex:
            /*
             SHOW INDEX FROM redcap_metadata;
            +------------------+------------+---------------------------+--------------+------------------------> 
            | Table            | Non_unique | Key_name                  | Seq_in_index | Column_name         > 
            +------------------+------------+---------------------------+--------------+------------------------> 
            | redcap_metadata  |          0 | project_id                |            1 | project_id          > 
            | redcap_metadata  |          0 | project_id                |            2 | field_order         > 
            | redcap_metadata  |          1 | form_name                 |            1 | form_name           > 
            | redcap_metadata  |          1 | cde                       |            1 | cde 
             */
            if (indexDt.NotNullOrEmpty())
            {
                // keyNames collects the Key_name of every row; a multi-column key appears on
                // several rows.
                List<string> keyNames = null;
                List<SqlTableIndexColumn> tableIndexColumns = null;
                foreach (DataRow row in indexDt.Rows)
                {
                    string columnName = null;
                    string keyName = null;
                    // Stays -1 unless a Seq_in_index column is present, which the check below
                    // rejects.
                    long seqInIndex = -1;
                    foreach (DataColumn dCol in indexDt.Columns)
                    {
                        string tempKey = NORMETOString.ToUpper(dCol.ColumnName);
                        if (tempKey.Equals("COLUMN_NAME"))
                            columnName = row.getStringValueForColumn(dCol.ColumnName);
                        else if (tempKey.Equals("KEY_NAME"))
                        {
                            keyName = row.getStringValueForColumn(dCol.ColumnName);
                            ValneVo.InsertIntoSortedList(ref keyNames, keyName, NORMETOString.CompareNormal());
                        }
                        else if (tempKey.Equals("SEQ_IN_INDEX"))
                        {
                            seqInIndex = row.getValueForColumn<long>(dCol.ColumnName);
                        }
                    }
                    // Each index row must name a column and a key, and have a position of at least
                    // 1; otherwise the table is rejected.
                    if (!(!string.IsNullOrEmpty(columnName)
                        && !string.IsNullOrEmpty(keyName)
                        && seqInIndex >= 1
                        )) { success = false; throw new Exception(); }
                    SqlTableIndexColumn col = new SqlTableIndexColumn(
                        columnName, keyName, seqInIndex);
                    // Sorted by key name then position. Seq_in_index is what puts each key's
                    // columns into index order, whatever order the rows arrive in.
                    if (!ValneVo.InsertIntoSortedList(ref tableIndexColumns, col, SqlTableIndexColumn.CompareKeyNameAndSeqInIndex()))
                    { success = false; throw new Exception(); }
                }
                // Reaching here means indexDt had rows, so both lists must have been filled.
                if (!keyNames.NotNullOrEmpty()
                    || !tableIndexColumns.NotNullOrEmpty()
                    ) { success = false; throw new Exception(); }

                // For each key name, a probe object carrying only keyName gathers that key's
                // columns from the sorted list. correctTable compares these lists position by
                // position.
                foreach (string keyName in keyNames)
                {
                    SqlTableIndexColumn search = new SqlTableIndexColumn();
                    search.keyName = keyName;
                    List<SqlTableIndexColumn> idxColListForKey = ValneVo
                        .SearchList_GetAllMatching(search, tableIndexColumns, SqlTableIndexColumn.CompareKeyName());

                    if (!idxColListForKey.NotNullOrEmpty())
                    { success = false; throw new Exception(); }
                    SqlTableIndex idx = new SqlTableIndex( keyName, idxColListForKey );
                    // A false result from the insert aborts the parse, as with the column lists.
                    if (!ValneVo.InsertIntoSortedList(ref keyList, idx, SqlTableIndex.CompareKeyName() ))
                    { success = false; throw new Exception(); }
                }
            }

            SqlTable rv = new SqlTable(
                tableNameRaw,
                tableName,
                tableIndex,
                colList,
                colNameSortedList,
                keyList
                );
            return rv;
        }

        /// <summary>
        /// Moves the live table toward the desired layout by running ALTER statements on the main
        /// database handler. Statement failures are swallowed. The result is false only for null
        /// inputs or a failed re-read. A desired or current index with no columns throws out of
        /// this method. The current parameter is reassigned after re-reads, so later desired
        /// indexes are checked against fresh metadata.
        /// </summary>
        public static bool correctTable(
            SqlTable desired,
            SqlTable current
            )
        {
            if (desired == null
                || current == null
                ) return false;

            /*
             * resolve columns
             */
            if (desired.colList.NotNullOrEmpty())
            {
                // Columns present in current but not named in desired are dropped. This runs only
                // when desired has columns, so an empty desired colList never empties a table.
                if (current.colList.NotNullOrEmpty())
                    foreach (SqlColumn currentCol in current.colList)
                    {
                        // Columns are matched by name only; type, nullability, default and extra
                        // are handled separately below or not at all.
                        SqlColumn desiredCol = ValneVo.SearchList_GetFirstMatching(currentCol, desired.colList, SqlColumn.CompareName());
                        if (desiredCol != null) continue;
                        StringBuilder sb = new StringBuilder(@"alter table ").Append(current.tableNameRaw).Append(" drop column ").Append(currentCol.name);
                        Console.Write(string.Empty);
                        try { SqlHandler.MainDatabaseHandler().runUpdate(sb.ToString(), false); } catch (Exception) { }
                    }
                // Missing columns are added with the desired raw type text. A column whose raw
                // type text differs is modified. The comparison is exact, so "int(11)" against
                // "INT(11)" still issues a modify.
                foreach (SqlColumn desiredCol in desired.colList)
                {
                    SqlColumn currentCol = ValneVo.SearchList_GetFirstMatching(desiredCol, current.colList, SqlColumn.CompareName());
                    if (currentCol == null)
                    {
                        StringBuilder sb = new StringBuilder(@"alter table ").Append(current.tableNameRaw).Append(" add column ").Append(desiredCol.name).Append(" ").Append(desiredCol.sqlDataTypeRaw);
                        Console.Write(string.Empty);
                        try { SqlHandler.MainDatabaseHandler().runUpdate(sb.ToString(), false); } catch (Exception) { }
                        continue;
                    }
                    if (!string.Equals(desiredCol.sqlDataTypeRaw, currentCol.sqlDataTypeRaw))
                    {
                        StringBuilder sb = new StringBuilder(@"alter table ").Append(current.tableNameRaw).Append(" modify ").Append(desiredCol.name).Append(" ").Append(desiredCol.sqlDataTypeRaw);
                        Console.Write(string.Empty);
                        try { SqlHandler.MainDatabaseHandler().runUpdate(sb.ToString(), false); } catch (Exception) { }
                        continue;
                    }
                }
            }

            /*
             * resolve indexes
             */
            /*
             * desired index:
             * created
             *  alter table redcap_surveys_response add index survey_participant_participant_id_index (participant_id)
             *  alter table prime_data.redcap_surveys_response add index record_response_id (record, response_id);
             *  alter table prime_data.redcap_metadata add index project_id (project_id, field_order);
             *  alter table test_data_by_dag.redcap_metadata add index project_id_2 (project_id, field_name, element_preceding_header(250), element_enum(250))
             *  
             *  
             * index requests can get complicated.
             * 
             * sometimes you need to drop an index because it has a partial match but it's not appropriate anymore
             * ex:
             *  Key_name                          | Seq_in_index | Column_name
             *  redcap_surveys_response_response  |            1 | response
             *  redcap_surveys_response_response  |            2 | record
             *  
             * so you do:
             *  alter table redcap_surveys_response drop index redcap_surveys_response_response
             * and instead add:
             *  alter table redcap_surveys_response add index record (record, response)
             * 
             * and that instead should have the same effect as these others
             *  alter table prime_data.redcap_surveys_response add index record_response_id (record, response_id);
             * but might also be used instead of any of these:
             *  alter table test_data_by_dag.redcap_metadata add index project_id_2 (project_id, field_name, element_preceding_header(250), element_enum(250));
             * and maybe this: ("where in each index is response_id ... used for the query in question")
             *  alter table redcap_surveys_response add index record (record, response, response_id)
             * in case the others aren't appropriate, which definitely they might not be
             * 
             * there are also other possibilities that are just too far fetched to worry about:
             * ex:
             *  Key_name                          | Seq_in_index | Column_name
             *  participant_id                    |            1 | participant_id
             *  participant_id                    |            2 | response_id
             *  
             * in this table:
             *  at problem child query ... response_id is referenced in a joining table for a select query with
             *      where x in ( select * from xyz where response_Id = 100)
             *      or
             *      y = (select * from xyz where response_Id = 100)
             *  the above could otherwise have used an index with only particpant_id and throw away the second column ...
             *  remove/delete/drop redcap_survey_response_participant_id, rebuild without response_id:
             *      alter table redcap_surveys_response add index participant_id (participant_id)
             *      
             */
            if (desired.keyList.NotNullOrEmpty())
            {
                // Indexes dropped during this call, kept so that a second desired index never
                // drops the same current index twice.
                List<SqlTableIndex> indexesToRemoveList = null;

                // A desired index counts as satisfied when its columns are the leading columns of
                // some current index, in order. For example, desired (project_id) is covered by
                // current (project_id, field_order).
                foreach (SqlTableIndex desiredIndex in desired.keyList)
                {
                    if (!desiredIndex.colList.NotNullOrEmpty())
                    { throw new Exception(); }
                    SqlTableIndex matchingCurrentIndex = null;
                    if (current.keyList.NotNullOrEmpty())
                    {
                        foreach (SqlTableIndex currentIndex in current.keyList)
                        {
                            if (!currentIndex.colList.NotNullOrEmpty())
                            { throw new Exception(); }
                            // A current index shorter than the desired one can never cover it, so
                            // it is skipped.
                            if (desiredIndex.colList.Count > currentIndex.colList.Count) continue;
                            int colMatchCount = 0;
                            for (int i = 0; i < desiredIndex.colList.Count && i < currentIndex.colList.Count; i++)
                            {
                                SqlTableIndexColumn currentCol = currentIndex.colList[i];
                                SqlTableIndexColumn desiredCol = desiredIndex.colList[i];
                                if (!string.Equals(currentCol.columnName, desiredCol.columnName))
                                    break;
                                colMatchCount++;
                            }
                            if (colMatchCount == desiredIndex.colList.Count)
                            {
                                matchingCurrentIndex = currentIndex;
                                break;
                            }
                        }
                    }
                    // Covered already; nothing to run for this desired index.
                    if (matchingCurrentIndex != null) continue;
                    // Before creating anything, the server's running statements are checked for an
                    // "alter table ... add index" on this table that is still in progress and
                    // would already cover the desired columns.
                    DataTable dt = Admin.showFullProcessList(null);
                    bool potentiallyPendingMatch = false;
                    List<string> potentiallyPendingMatch_keyNameList = null;
                    if (dt.NotNullOrEmpty())
                    {
                        DataColumn col = null;
                        foreach (DataColumn c in dt.Columns)
                        {
                            // The Info column is located by a case-insensitive name match; with no
                            // such column the pending check finds nothing.
                            string len = NORMETOString.ToLower(c.ColumnName);
                            if (!string.Equals(len, "info")) continue;
                            col = c;
                            break;
                        }
                        if (col != null)
                            foreach (DataRow row in dt.Rows)
                            {
                                if (potentiallyPendingMatch) break;
                                string info = row.getStringValueForColumn(col.ColumnName);
                                if (string.IsNullOrEmpty(info))
                                    continue;
                                // A process entry may hold several statements; each piece between
                                // semicolons is checked on its own.
                                List<string> commandList = NORMETOString.Split(
                                    info,
                                    new string[] { @";" },
                                    StringSplitOptions.RemoveEmptyEntries);
                                if (!commandList.NotNullOrEmpty()) continue;
                                foreach (string command in commandList)
                                {
                                    if (
                                        !(command.Contains(@"alter table ")
                                        && command.Contains(@" add index "))
                                        &&
                                        !(command.Contains(@"(")
                                        && command.Contains(@")"))
                                        ) continue;
                                    // The literal search text is lower-case, so an upper-case
                                    // "ALTER TABLE" is not recognised as pending. The four markers
                                    // must appear in order: alter table, add index, then an
                                    // opening and a closing parenthesis.
                                    int? alterTable = NORMETOString.FirstIndexOf(command, @"alter table ", 0);
                                    int? addIndex = NORMETOString.FirstIndexOf(command, @" add index ", 0);
                                    int? firstOpenParen = NORMETOString.FirstIndexOf(command, "(", 0);
                                    int? firstCloseParen = NORMETOString.FirstIndexOf(command, ")", 0);
                                    if (!alterTable.HasValue
                                        || !addIndex.HasValue
                                        || !firstOpenParen.HasValue
                                        || !firstCloseParen.HasValue
                                        || alterTable.Value >= addIndex.Value
                                        || addIndex.Value >= firstOpenParen.Value
                                        || firstCloseParen.Value < firstOpenParen.Value
                                        )
                                        continue;
                                    // 12 is the length of "alter table ", so for "alter table `t`
                                    // add index `k` (a, b)" the slice is "`t`", and stripping
                                    // spaces, quotes and backticks gives "t".
                                    string tableNamePortion = NORMETOString.substring(command, alterTable.Value + 12, addIndex.Value - (alterTable.Value + 12));
                                    if (string.IsNullOrEmpty(tableNamePortion)) continue;
                                    tableNamePortion = NORMETOString.replace(tableNamePortion, new List<string>(new string[] { " ", "'", "`" }), string.Empty);
                                    if (string.IsNullOrEmpty(tableNamePortion)) continue;
                                    if (!string.Equals(tableNamePortion, current.tableNameRaw)) continue;
                                    // 11 is the length of " add index "; the slice up to the first
                                    // "(" is the pending key name, here "k" after stripping.
                                    string pendingKeyName = NORMETOString.substring(command, addIndex.Value + 11, firstOpenParen.Value - (addIndex.Value + 11));
                                    if (string.IsNullOrEmpty(pendingKeyName)) continue;
                                    pendingKeyName = NORMETOString.replace(pendingKeyName, new List<string>(new string[] { " ", "'", "`" }), string.Empty);
                                    if (string.IsNullOrEmpty(pendingKeyName)) continue;
                                    // Recorded whether or not the columns match, so the name
                                    // picker below avoids every key name a pending statement is
                                    // about to create.
                                    ValneVo.InsertIntoSortedList(ref potentiallyPendingMatch_keyNameList, pendingKeyName, NORMETOString.CompareNormal());
                                    // The text between the first pair of parentheses is split on
                                    // commas into column names, numbered from 1.
                                    string colString = NORMETOString.substring(command, firstOpenParen.Value + 1, firstCloseParen.Value - (firstOpenParen.Value + 1));
                                    if (string.IsNullOrEmpty(colString)) continue;
                                    List<string> colNameList = NORMETOString.Split(
                                        colString,
                                        new string[] { @"," },
                                        StringSplitOptions.RemoveEmptyEntries);
                                    if (!colNameList.NotNullOrEmpty()) continue;
                                    List<SqlTableIndexColumn> colList = null;
                                    for (int i = 0; i < colNameList.Count; i++)
                                    {
                                        colNameList[i] = NORMETOString.replace(colNameList[i], new List<string>(new string[] { " ", "'", "`" }), string.Empty);
                                        ValneVo.Add(ref colList, new SqlTableIndexColumn(colNameList[i], null, i + 1));
                                    }
                                    if (!colList.NotNullOrEmpty()) continue;
                                    // A pending index covers the desired one only if its leading
                                    // columns equal all of the desired columns, as in the first
                                    // pass.
                                    if (colList.Count < desiredIndex.colList.Count) continue;
                                    bool thisColListMatchesDesired = true;
                                    for (int i = 0; i < desiredIndex.colList.Count; i++)
                                    {
                                        SqlTableIndexColumn desiredCol = desiredIndex.colList[i];
                                        SqlTableIndexColumn colListCol = colList[i];
                                        if (!string.Equals(desiredCol.columnName, colListCol.columnName))
                                        { thisColListMatchesDesired = false; break; }
                                    }
                                    if (thisColListMatchesDesired)
                                    {
                                        potentiallyPendingMatch = true;
                                        break;
                                    }
                                }
                            }
                    }
                    // A matching build is already running; issuing another would duplicate it.
                    if (potentiallyPendingMatch) continue;

                    // The table is re-read with a null externalDb, so metadata that went stale
                    // (for example from an earlier index in this loop) is replaced. A failed read
                    // stops the whole correction.
                    current = retrieveAndParseFromDb(current.tableNameRaw, current.tableName, current.tableIndex, null, out bool loopback_success);
                    if (!loopback_success) return false;

                    matchingCurrentIndex = null;
                    // Besides an exact cover, this pass looks for a current index whose every
                    // column is a prefix of the desired list. That index can be dropped and
                    // rebuilt wider under the same name.
                    SqlTableIndex closestCurrentIndex = null;
                    int closestCurrentIndexColMatchCount = 0;
                    if (current.keyList.NotNullOrEmpty())
                        foreach (SqlTableIndex currentIndex in current.keyList)
                        {
                            if (!currentIndex.colList.NotNullOrEmpty())
                            { return false; }

                            int colMatchCount = 0;
                            for (int i = 0; i < desiredIndex.colList.Count && i < currentIndex.colList.Count; i++)
                            {
                                SqlTableIndexColumn currentCol = currentIndex.colList[i];
                                SqlTableIndexColumn desiredCol = desiredIndex.colList[i];
                                if (!string.Equals(currentCol.columnName, desiredCol.columnName))
                                    break;
                                colMatchCount++;
                            }
                            // Example with desired (record, response, response_id): current
                            // (record, response) gives colMatchCount 2, which equals its own
                            // length and is below 3, so it becomes a candidate. Current (response)
                            // gives 0 and is ignored.
                            if (colMatchCount > 0 
                                && (colMatchCount == desiredIndex.colList.Count
                                || (currentIndex.colList.Count < desiredIndex.colList.Count && colMatchCount == currentIndex.colList.Count))
                                )
                            {
                                // An exact cover found only after the re-read ends the search at
                                // once.
                                if (colMatchCount == desiredIndex.colList.Count)
                                {
                                    matchingCurrentIndex = currentIndex;
                                    break;
                                }
                                else if (closestCurrentIndex == null
                                    || (closestCurrentIndex != null 
                                        && (colMatchCount > closestCurrentIndexColMatchCount
                                            || (colMatchCount == closestCurrentIndexColMatchCount
                                                && currentIndex.colList.Count > closestCurrentIndex.colList.Count)
                                            )
                                        )
                                    )
                                {
                                    // A candidate replaces the current choice if it matches more
                                    // leading columns, or the same number with a longer column
                                    // list. Between (record) and (record, response), the second
                                    // wins with 2 against 1.
                                    closestCurrentIndex = currentIndex;
                                    closestCurrentIndexColMatchCount = colMatchCount;
                                }
                            }
                        }

                    // Another process may have built a covering index since the first pass; the
                    // re-read catches that case here.
                    if (matchingCurrentIndex != null) continue;
                    StringBuilder sb = new StringBuilder();
                    // When true, the new index takes the dropped index's key name, so no suffix
                    // search is needed.
                    bool closestCurrentIndexIsPossiblyRemovable = false;
                    if (closestCurrentIndex != null)
                    {
                        // If this candidate was already dropped for an earlier desired index in
                        // this call, the current desired index is skipped rather than creating a
                        // second replacement.
                        if (desiredIndex.colList.Count == closestCurrentIndexColMatchCount                            
                            || ValneVo.SearchList_GetFirstMatching(closestCurrentIndex, indexesToRemoveList, SqlTableIndex.CompareKeyName()) != null)
                            continue;
                        // The drop and the add go into one string separated by semicolons and are
                        // sent in a single runUpdate call.
                        sb.Append("alter table `").Append(current.tableNameRaw).Append("` drop index `").Append(closestCurrentIndex.keyName).Append("`;");
                        ValneVo.InsertIntoSortedList(ref indexesToRemoveList, closestCurrentIndex, SqlTableIndex.CompareKeyName());
                        // Removing the dropped index from the in-memory list keeps later name
                        // checks and the first-pass cover check for later desired indexes from
                        // seeing it.
                        ValneVo.RemoveAllMatching(closestCurrentIndex, current.keyList, SqlTableIndex.CompareKeyName());
                        closestCurrentIndexIsPossiblyRemovable = true;
                    }

                    string keyName = desiredIndex.keyName;
                    /*
                     * index names have to be unique. add index names can sometimes be mysql commands parsed
                     * by other programs ....
                     * alter table xyz add index osfdoknsonfas ...
                     * =>
                     * osfdoknsonfas
                     * 
                     * sometimes it will be a match, sometimes it will not create that issue.
                     * 
                     * so even if an index doesn't match the name or the contents there could be issues
                     */
                    if (closestCurrentIndexIsPossiblyRemovable)
                        keyName = closestCurrentIndex.keyName;
                    else
                    {
                        // Picks a free name. If desired "idx" exists in current.keyList or among
                        // pending names, it tries "idx_1", then "idx_2", and so on until neither
                        // list holds it.
                        SqlTableIndex tempIndex = null;
                        string tempString = null;
                        int keyNameSuffix = 1;
                        do
                        {
                            SqlTableIndex search = new SqlTableIndex();
                            search.keyName = keyName;
                            tempIndex = ValneVo.SearchList_GetFirstMatching(search, current.keyList, SqlTableIndex.CompareKeyName());
                            tempString = ValneVo.SearchList_GetFirstMatching(keyName, potentiallyPendingMatch_keyNameList, NORMETOString.CompareNormal());
                            if (tempIndex != null || tempString != null)
                                keyName = desiredIndex.keyName + "_" + keyNameSuffix++;
                        } while (tempIndex != null || tempString != null);
                    }

                    // The clone receives the chosen name and goes into current.keyList. A later
                    // desired index whose columns are a prefix of this one then matches in the
                    // first pass, without another ALTER.
                    SqlTableIndex newIndex = desiredIndex.clone();
                    newIndex.keyName = keyName;
                    ValneVo.InsertIntoSortedList(ref current.keyList, newIndex, SqlTableIndex.CompareKeyName());

                    // Names are backtick-quoted, giving for example: alter table `t` add index
                    // `idx_1` (`a`,`b`); after any drop text already in sb.
                    sb.Append("alter table `").Append(current.tableNameRaw).Append("` add index `")
                        .Append(keyName).Append("` (");
                    for (int i = 0; i < desiredIndex.colList.Count; i++)
                    {
                        SqlTableIndexColumn desiredCol = desiredIndex.colList[i];
                        if (i > 0) sb.Append(",");
                        sb.Append("`").Append(desiredCol.columnName).Append("`");
                    }
                    sb.Append(");");
                    Console.Write(string.Empty);
                    // Errors from the update are discarded; the method still reports true for this
                    // index.
                    try { SqlHandler.MainDatabaseHandler().runUpdate(sb.ToString(), false); } catch (Exception) { }
                }
            }
            // True means the comparison ran to the end, not that every statement succeeded.
            return true;
        }

        /******
         ** COMPARERS
         ******/
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<SqlTable> TableNameRawComparer;
        /// <summary>
        /// The comparer is created on the first call and the same instance is returned afterwards.
        /// </summary>
        public static IComparer<SqlTable> CompareTableNameRaw()
        {
            if (TableNameRawComparer == null)
                TableNameRawComparer = new ComparerClasses.CompareTableNameRaw();
            return TableNameRawComparer;
        }
        public class ComparerClasses
        {
            public class CompareTableNameRaw : IComparer<SqlTable>
            {
                public int Compare(SqlTable a, SqlTable b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(SqlTable a, SqlTable b)
                {
                    // Ordered by tableNameRaw with string.Compare, which is culture-sensitive and
                    // places a null name before any non-null name.
                    return string.Compare(a.tableNameRaw, b.tableNameRaw);
                }
            }
        }
    }
}
