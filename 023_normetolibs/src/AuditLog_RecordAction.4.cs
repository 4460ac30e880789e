/*
 * Walks chains of audit-log records linked through prev_table_number and prev_id, either
 * collecting the ids of records reachable from a starting record or grouping those records into
 * ordered chains, and rechecks a record's stored hashes. The public entry points getRelatedIdList
 * and getRelatedSets seed a shared accumulator with the current record and pass it into recursive
 * backward and forward helpers. The helpers query the audit_log tables in the order
 * SqlHandler.getTables returns them and recurse on each record they find. verify selects the
 * record again from storage and checks its hash, plus, for Insert, Update and Delete, the hash of
 * each record that rebuild returns; the generic rebuild overload forwards to another overload and
 * ignores its two string outputs.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using normeto.opti.utilities;
using VelteRix;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace normeto.libs
{
    public partial class AuditLog_RecordAction : AuditLog_Base
    {
        /// <summary>
        /// Returns null for any action type other than Insert, Update or Delete. Otherwise it
        /// returns NORMETOObjectId entries kept sorted by CompareTableIndexAndId, starting with
        /// this record's own id and growing with every record the backward and forward walks add.
        /// </summary>
        public List<NORMETOObjectId> getRelatedIdList()
        {
            if (!actionType.Equals(NORMETOAdmin.DataActionType.Insert) && !actionType.Equals(NORMETOAdmin.DataActionType.Update) && !actionType.Equals(NORMETOAdmin.DataActionType.Delete))
                return null;

            // The list is passed by ref into each helper, so every recursive call adds to this one
            // collection. InsertIntoSortedList keeps it ordered for the lookups the helpers make
            // with the same comparer.
            List<NORMETOObjectId> relatedIdList = new List<NORMETOObjectId>();

            // this.id.Value throws InvalidOperationException when id is null, so the record must
            // already carry an id. This seed entry is built without an insert guid, unlike the
            // entries built from selected rows.
            NORMETOObjectId origCnioi = new NORMETOObjectId(this.sourceTableNumber, this.id.Value);
            ValneVo.InsertIntoSortedList(ref relatedIdList, origCnioi, NORMETOObjectId.CompareTableIndexAndId());
            // Backward runs before forward, and both add into the same list. The backward pass
            // also follows records that name this one as their predecessor, so many forward
            // neighbours are already present when the forward pass runs.
            this.getRelatedIdList_backward(ref relatedIdList);
            this.getRelatedIdList_forward(ref relatedIdList);

            if (prevTableNumber.HasValue && prevId.HasValue)
            {
                List<SqlTableWrapper> sqlTableWrapperScanList = SqlHandler.getTables("audit_log", null);

                SqlColumn id_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                SqlColumn incrementationCount_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("increment_count"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                SqlColumn prevTableNumber_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("prev_table_number"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                SqlColumn prevId_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("prev_id"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                SqlColumn insertGuid_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("insert_guid"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());

                SqlColumnCollection columnCollection = new SqlColumnCollection();
                columnCollection.setColumn(id_sqlColumn);
                columnCollection.setColumn(incrementationCount_sqlColumn);
                columnCollection.setColumn(prevTableNumber_sqlColumn);
                columnCollection.setColumn(prevId_sqlColumn);
                columnCollection.setColumn(insertGuid_sqlColumn);

                SqlColumnValue cnioiId_sqlColumnValue = new SqlColumnValue(id_sqlColumn);
                cnioiId_sqlColumnValue.value = this.id.Value;

                SqlColumnValue prevTableNumber_sqlColumnValue = new SqlColumnValue(prevTableNumber_sqlColumn);
                prevTableNumber_sqlColumnValue.value = this.prevTableNumber.Value;

                SqlColumnValue prevId_sqlColumnValue = new SqlColumnValue(prevId_sqlColumn);
                prevId_sqlColumnValue.value = this.prevId.Value;

                for (int i = sqlTableWrapperScanList.Count; i < sqlTableWrapperScanList.Count; i++)
                {
                    SqlQueryConditionCollection conditionCollection = new SqlQueryConditionCollection();

                    if (sqlTableWrapperScanList[i].tableNumber.Value == this.sourceTableNumber)
                        conditionCollection.setColumn(new SqlQueryCondition(cnioiId_sqlColumnValue, SqlQueryCondition.Operator.NotEqualTo));

                    conditionCollection.setColumn(new SqlQueryCondition(prevTableNumber_sqlColumnValue));
                    conditionCollection.setColumn(new SqlQueryCondition(prevId_sqlColumnValue));

                    AuditLog_RecordAction.ListContainer<AuditLog_RecordAction> listCont = new AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>();
                    if (!listCont.sqlSelect(sqlTableWrapperScanList[i].tableNumber.Value, columnCollection, conditionCollection))
                        continue;

                    foreach (AuditLog_RecordAction alra in listCont.list)
                    {
                        NORMETOObjectId altCnioi = new NORMETOObjectId(alra.sourceTableNumber, alra.id.Value, alra.sqlInsertGuid);
                        ValneVo.InsertIntoSortedList(ref relatedIdList, altCnioi, NORMETOObjectId.CompareTableIndexAndId());

                        alra.getRelatedIdList_backward(ref relatedIdList);
                        alra.getRelatedIdList_forward(ref relatedIdList);
                    }
                }
            }

            // The returned list always holds at least this record's own id.
            return relatedIdList;
        }

        /// <summary>
        /// Adds the record this one points to through prevTableNumber and prevId, then walks
        /// further back from it. It then adds each record whose prev columns point at this record,
        /// searching this record's table or any later table in scan order, and walks both ways from
        /// each new one.
        /// </summary>
        private void getRelatedIdList_backward(ref List<NORMETOObjectId> list)
        {
            // Looks up this record's table in the audit_log table list.
            // SearchList_GetFirstMatching reports the table's position through targetIndex. A
            // missing table, or a null or negative index, throws, because the successor scan below
            // starts from that position.
            List<SqlTableWrapper> sqlTableWrapperScanList = SqlHandler.getTables("audit_log", null);

            SqlTableWrapper sqlTableWrapperTarget = new SqlTableWrapper();
            sqlTableWrapperTarget.tableNumber = this.sourceTableNumber;

            int? targetIndex = null;
            SqlTableWrapper foundSqlTableWrapper = ValneVo.SearchList_GetFirstMatching(sqlTableWrapperTarget, sqlTableWrapperScanList, SqlTableWrapper.CompareTableNumber(), false, out targetIndex);
            if ((foundSqlTableWrapper == null) || (!targetIndex.HasValue) || (targetIndex.Value < 0))
                throw new Exception();

            // Resolves the five columns by name from SqlColumnListStatic. Only these five are put
            // into columnCollection for each select in this walk.
            SqlColumn id_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
            SqlColumn incrementationCount_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("increment_count"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
            SqlColumn prevTableNumber_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("prev_table_number"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
            SqlColumn prevId_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("prev_id"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
            SqlColumn insertGuid_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("insert_guid"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
            
            SqlColumnCollection columnCollection = new SqlColumnCollection();
            columnCollection.setColumn(id_sqlColumn);
            columnCollection.setColumn(incrementationCount_sqlColumn);
            columnCollection.setColumn(prevTableNumber_sqlColumn);
            columnCollection.setColumn(prevId_sqlColumn);
            columnCollection.setColumn(insertGuid_sqlColumn);

            // Both predecessor fields must be set to look backward; a record with either one null
            // is treated as the start of its chain.
            if (prevTableNumber.HasValue && prevId.HasValue)
            {
                // The predecessor is fetched by matching the id column against prevId in the table
                // named by prevTableNumber, which can differ from this record's own table.
                SqlColumnValue identifierValue_sqlColumnValue = new SqlColumnValue(id_sqlColumn);
                identifierValue_sqlColumnValue.value = this.prevId.Value;

                SqlQueryConditionCollection conditionCollection = new SqlQueryConditionCollection();
                conditionCollection.setColumn(new SqlQueryCondition(identifierValue_sqlColumnValue));

                AuditLog_RecordAction.ListContainer<AuditLog_RecordAction> listCont = new AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>();
                if (listCont.sqlSelect(this.prevTableNumber.Value, columnCollection, conditionCollection))
                {
                    // Each predecessor is added and then walked backward only, so this step climbs
                    // toward the chain's start without re-entering the successor search from the
                    // predecessor side.
                    foreach (AuditLog_RecordAction alra in listCont.list)
                    {
                        NORMETOObjectId cnioi = new NORMETOObjectId(alra.sourceTableNumber, alra.id.Value, alra.sqlInsertGuid);
                        ValneVo.InsertIntoSortedList(ref list, cnioi, NORMETOObjectId.CompareTableIndexAndId());

                        alra.getRelatedIdList_backward(ref list);
                    }
                }
            }

            // From here on, the conditions match rows whose prev_table_number and prev_id equal
            // this record's own table number and id. These are the records that name this one as
            // their predecessor.
            SqlColumnValue prevTableNumber_sqlColumnValue = new SqlColumnValue(prevTableNumber_sqlColumn);
            prevTableNumber_sqlColumnValue.value = this.sourceTableNumber;

            SqlColumnValue prevId_sqlColumnValue = new SqlColumnValue(prevId_sqlColumn);
            prevId_sqlColumnValue.value = this.id.Value;

            // Successors are searched only in this record's table and the tables listed after it
            // in scan order. A failed select on one table just skips that table.
            for (int i = targetIndex.Value; i < sqlTableWrapperScanList.Count; i++)
            {
                SqlQueryConditionCollection conditionCollection = new SqlQueryConditionCollection();
                conditionCollection.setColumn(new SqlQueryCondition(prevTableNumber_sqlColumnValue));
                conditionCollection.setColumn(new SqlQueryCondition(prevId_sqlColumnValue));

                AuditLog_RecordAction.ListContainer<AuditLog_RecordAction> listCont = new AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>();
                if (!listCont.sqlSelect(sqlTableWrapperScanList[i].tableNumber.Value, columnCollection, conditionCollection))
                    continue;

                for (int j = 0; j < listCont.list.Count; j++)
                {
                    AuditLog_RecordAction alra = listCont.list[j];
                    NORMETOObjectId altCnioi = new NORMETOObjectId(alra.sourceTableNumber, alra.id.Value, alra.sqlInsertGuid);
                    // A successor already in the list is skipped. This stops the backward and
                    // forward walks, which call each other, from walking a record they have
                    // already recorded.
                    NORMETOObjectId cnioi = ValneVo.SearchList_GetFirstMatching(altCnioi, list, NORMETOObjectId.CompareTableIndexAndId());
                    if (cnioi != null)
                        continue;
                    ValneVo.InsertIntoSortedList(ref list, altCnioi, NORMETOObjectId.CompareTableIndexAndId());

                    // Each new successor is walked both ways, so every branch that shares this
                    // record as its predecessor is collected.
                    alra.getRelatedIdList_backward(ref list);
                    alra.getRelatedIdList_forward(ref list);
                }
            }
        }

        /// <summary>
        /// Follows this record's successors, scanning from this record's table onward. The first
        /// matching row in the whole scan is treated as the chain's next link and walked forward
        /// only. Any later matches are treated as branches and walked both backward and forward.
        /// </summary>
        private void getRelatedIdList_forward(ref List<NORMETOObjectId> list)
        {
            List<SqlTableWrapper> sqlTableWrapperScanList = SqlHandler.getTables("audit_log", null);

            SqlTableWrapper sqlTableWrapperTarget = new SqlTableWrapper();
            sqlTableWrapperTarget.tableNumber = this.sourceTableNumber;

            int? targetIndex = null;
            SqlTableWrapper foundSqlTableWrapper = ValneVo.SearchList_GetFirstMatching(sqlTableWrapperTarget, sqlTableWrapperScanList, SqlTableWrapper.CompareTableNumber(), false, out targetIndex);
            if ((foundSqlTableWrapper == null) || (!targetIndex.HasValue) || (targetIndex.Value < 0))
                throw new Exception();

            SqlColumn id_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
            SqlColumn incrementationCount_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("increment_count"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
            SqlColumn prevTableNumber_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("prev_table_number"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
            SqlColumn prevId_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("prev_id"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
            SqlColumn insertGuid_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("insert_guid"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
            
            SqlColumnCollection columnCollection = new SqlColumnCollection();
            columnCollection.setColumn(id_sqlColumn);
            columnCollection.setColumn(incrementationCount_sqlColumn);
            columnCollection.setColumn(prevTableNumber_sqlColumn);
            columnCollection.setColumn(prevId_sqlColumn);
            columnCollection.setColumn(insertGuid_sqlColumn);

            SqlColumnValue prevTableNumber_sqlColumnValue = new SqlColumnValue(prevTableNumber_sqlColumn);
            prevTableNumber_sqlColumnValue.value = this.sourceTableNumber;

            SqlColumnValue prevId_sqlColumnValue = new SqlColumnValue(prevId_sqlColumn);
            prevId_sqlColumnValue.value = this.id.Value;

            // foundNext carries across tables, so only the first match of the whole scan continues
            // the chain. For example, if table 3 returns nothing and table 4 returns R1 then R2,
            // R1 continues the chain and R2 is handled as a branch.
            bool foundNext = false;
            for (int i = targetIndex.Value; i < sqlTableWrapperScanList.Count; i++)
            {
                SqlQueryConditionCollection conditionCollection = new SqlQueryConditionCollection();
                conditionCollection.setColumn(new SqlQueryCondition(prevTableNumber_sqlColumnValue));
                conditionCollection.setColumn(new SqlQueryCondition(prevId_sqlColumnValue));

                AuditLog_RecordAction.ListContainer<AuditLog_RecordAction> listCont = new AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>();
                if (!listCont.sqlSelect(sqlTableWrapperScanList[i].tableNumber.Value, columnCollection, conditionCollection))
                    continue;

                for (int j = 0; j < listCont.list.Count; j++)
                {
                    AuditLog_RecordAction alra = listCont.list[j];
                    NORMETOObjectId altCnioi = new NORMETOObjectId(alra.sourceTableNumber, alra.id.Value, alra.sqlInsertGuid);
                    NORMETOObjectId cnioi = ValneVo.SearchList_GetFirstMatching(altCnioi, list, NORMETOObjectId.CompareTableIndexAndId());

                    if (!foundNext)
                    {
                        // When the next link is already listed, the listed instance is used in its
                        // place.
                        if (cnioi != null)
                            altCnioi = cnioi;

                        ValneVo.InsertIntoSortedList(ref list, altCnioi, NORMETOObjectId.CompareTableIndexAndId());

                        // The next link is walked forward only, because its predecessor is this
                        // record, which is already being handled.
                        alra.getRelatedIdList_forward(ref list);

                        foundNext = true;
                    }
                    else
                    {
                        // A branch already in the list is skipped so that it is not walked twice.
                        if (cnioi != null)
                            continue;

                        alra.getRelatedIdList_backward(ref list);
                        alra.getRelatedIdList_forward(ref list);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for action types other than Insert, Update or Delete. Otherwise it returns
        /// chains of related records, each ordered from earliest predecessor to latest successor,
        /// starting with the chain that holds this record.
        /// </summary>
        public List<List<AuditLog_RecordAction>> getRelatedSets()
        {
            if (!actionType.Equals(NORMETOAdmin.DataActionType.Insert) && !actionType.Equals(NORMETOAdmin.DataActionType.Update) && !actionType.Equals(NORMETOAdmin.DataActionType.Delete))
                return null;

            // listOfSetLists collects every chain found, and currSetList is the chain containing
            // this record. idSortedList records every record placed so far, ordered by
            // NORMETOObject.CompareId, and is shared by all recursive calls to detect records
            // already visited.
            List<List<AuditLog_RecordAction>> listOfSetLists = new List<List<AuditLog_RecordAction>>();
            List<AuditLog_RecordAction> currSetList = new List<AuditLog_RecordAction>();
            listOfSetLists.Add(currSetList);
            currSetList.Add(this);
            List<AuditLog_RecordAction> idSortedList = new List<AuditLog_RecordAction>();
            idSortedList.Add(this);

            // Backward runs first so that predecessors are inserted at index 0 before forward
            // appends successors, which leaves the chain ordered oldest to newest.
            this.getRelatedSets_backward(listOfSetLists, currSetList, idSortedList);
            this.getRelatedSets_forward(listOfSetLists, currSetList, idSortedList);

            if (prevTableNumber.HasValue && prevId.HasValue)
            {
                List<SqlTableWrapper> sqlTableWrapperScanList = SqlHandler.getTables("audit_log", null);

                SqlColumn id_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                SqlColumn prevTableNumber_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("prev_table_number"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                SqlColumn prevId_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("prev_id"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());

                SqlColumnCollection columnCollection = new SqlColumnCollection(AuditLog_RecordAction.SqlColumnListStatic);

                SqlColumnValue cnioiId_sqlColumnValue = new SqlColumnValue(id_sqlColumn);
                cnioiId_sqlColumnValue.value = this.id.Value;

                SqlColumnValue prevTableNumber_sqlColumnValue = new SqlColumnValue(prevTableNumber_sqlColumn);
                prevTableNumber_sqlColumnValue.value = this.prevTableNumber.Value;

                SqlColumnValue prevId_sqlColumnValue = new SqlColumnValue(prevId_sqlColumn);
                prevId_sqlColumnValue.value = this.prevId.Value;

                for (int i = sqlTableWrapperScanList.Count; i < sqlTableWrapperScanList.Count; i++)
                {
                    SqlQueryConditionCollection conditionCollection = new SqlQueryConditionCollection();

                    if (sqlTableWrapperScanList[i].tableNumber.Value == this.sourceTableNumber)
                        conditionCollection.setColumn(new SqlQueryCondition(cnioiId_sqlColumnValue, SqlQueryCondition.Operator.NotEqualTo));

                    conditionCollection.setColumn(new SqlQueryCondition(prevTableNumber_sqlColumnValue));
                    conditionCollection.setColumn(new SqlQueryCondition(prevId_sqlColumnValue));

                    AuditLog_RecordAction.ListContainer<AuditLog_RecordAction> listCont = new AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>();
                    if (!listCont.sqlSelect(sqlTableWrapperScanList[i].tableNumber.Value, columnCollection, conditionCollection))
                        continue;

                    foreach (AuditLog_RecordAction alra in listCont.list)
                    {
                        List<AuditLog_RecordAction> alraCurrSetList = new List<AuditLog_RecordAction>();
                        listOfSetLists.Add(alraCurrSetList);
                        alraCurrSetList.Add(alra);
                        alra.getRelatedSets_backward(listOfSetLists, alraCurrSetList, idSortedList);
                        alra.getRelatedSets_forward(listOfSetLists, alraCurrSetList, idSortedList);
                    }
                }
            }

            // Removes chains that ValneVo.ListEquals reports equal to another chain. Scanning from
            // the end means a removal at index i never shifts the lower indices still to be
            // visited. Of two equal chains the later one is dropped: for chains [A, B, A2] where
            // A2 equals A, index 2 is removed and index 0 is kept.
            for (int i = listOfSetLists.Count - 1; i >= 0; i--)
            {
                for (int j = 0; j < listOfSetLists.Count; j++)
                {
                    if (i == j)
                        continue;

                    if (ValneVo.ListEquals(listOfSetLists[i], listOfSetLists[j]))
                    {
                        listOfSetLists.RemoveAt(i);
                        // After a removal, index i points to a different chain or lies past the
                        // end, so the inner scan stops.
                        break;
                    }
                }
            }

            return listOfSetLists;
        }

        /// <summary>
        /// Prepends this record's predecessors to currSetList, climbing to the start of the chain.
        /// It then starts a new chain for each successor in this table or a later one that
        /// idSortedList does not already hold, and walks each new chain both ways.
        /// </summary>
        private void getRelatedSets_backward(List<List<AuditLog_RecordAction>> listOfSetLists, List<AuditLog_RecordAction> currSetList, List<AuditLog_RecordAction> idSortedList)
        {
            List<SqlTableWrapper> sqlTableWrapperScanList = SqlHandler.getTables("audit_log", null);

            SqlTableWrapper sqlTableWrapperTarget = new SqlTableWrapper();
            sqlTableWrapperTarget.tableNumber = this.sourceTableNumber;

            int? targetIndex = null;
            SqlTableWrapper foundSqlTableWrapper = ValneVo.SearchList_GetFirstMatching(sqlTableWrapperTarget, sqlTableWrapperScanList, SqlTableWrapper.CompareTableNumber(), false, out targetIndex);
            if ((foundSqlTableWrapper == null) || (!targetIndex.HasValue) || (targetIndex.Value < 0))
                throw new Exception();

            // Unlike the id walk, this selects every column in SqlColumnListStatic.
            SqlColumnCollection columnCollection = new SqlColumnCollection(AuditLog_RecordAction.SqlColumnListStatic);

            if (prevTableNumber.HasValue && prevId.HasValue)
            {
                AuditLog_RecordAction prevAlra = new AuditLog_RecordAction();
                prevAlra.sourceTableNumber = this.prevTableNumber.Value;
                prevAlra.id = this.prevId.Value;
                // The predecessor is first sought in idSortedList, using a probe record that
                // carries only its table number and id. A predecessor already placed is therefore
                // reused rather than selected again.
                AuditLog_RecordAction foundAlra = ValneVo.SearchList_GetFirstMatching(prevAlra, idSortedList, (IComparer<AuditLog_RecordAction>)NORMETOObject.CompareId());
                if (foundAlra == null)
                {
                    sqlTableWrapperTarget = new SqlTableWrapper();
                    sqlTableWrapperTarget.tableNumber = this.sourceTableNumber;

                    targetIndex = null;
                    foundSqlTableWrapper = ValneVo.SearchList_GetFirstMatching(sqlTableWrapperTarget, sqlTableWrapperScanList, SqlTableWrapper.CompareTableNumber(), false, out targetIndex);
                    if ((foundSqlTableWrapper == null) || (!targetIndex.HasValue) || (targetIndex.Value < 0))
                        throw new Exception();

                    SqlColumn id_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
                    SqlColumn incrementationCount_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("increment_count"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());

                    SqlColumnValue identifierValue_sqlColumnValue = new SqlColumnValue(id_sqlColumn);
                    identifierValue_sqlColumnValue.value = this.prevId.Value;

                    SqlQueryConditionCollection conditionCollection = new SqlQueryConditionCollection();
                    conditionCollection.setColumn(new SqlQueryCondition(identifierValue_sqlColumnValue));

                    AuditLog_RecordAction.ListContainer<AuditLog_RecordAction> retAlraListCont = new AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>();
                    // A failed select returns at once. Neither the predecessor nor any successor
                    // of this record is then added by this call.
                    if (!retAlraListCont.sqlSelect(this.prevTableNumber.Value, columnCollection, conditionCollection))
                        return;

                    // The first selected row is taken as the predecessor.
                    foundAlra = retAlraListCont.list[0];
                }

                // The predecessor goes to index 0 so the chain reads oldest first, and into
                // idSortedList so later lookups find it. Recursing backward from it repeats this
                // until a record with no predecessor, or one whose select fails, is reached.
                ValneVo.Insert(ref currSetList, foundAlra, 0);
                ValneVo.InsertIntoSortedList(ref idSortedList, foundAlra, (IComparer<AuditLog_RecordAction>)NORMETOObject.CompareId());

                foundAlra.getRelatedSets_backward(listOfSetLists, currSetList, idSortedList);
            }

            // Successor search: rows whose prev columns equal this record's table number and id,
            // scanned from this record's table onward.
            SqlColumn prevTableNumber_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("prev_table_number"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
            SqlColumn prevId_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("prev_id"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());

            SqlColumnValue prevTableNumber_sqlColumnValue = new SqlColumnValue(prevTableNumber_sqlColumn);
            prevTableNumber_sqlColumnValue.value = this.sourceTableNumber;

            SqlColumnValue prevId_sqlColumnValue = new SqlColumnValue(prevId_sqlColumn);
            prevId_sqlColumnValue.value = this.id.Value;

            for (int i = targetIndex.Value; i < sqlTableWrapperScanList.Count; i++)
            {
                SqlQueryConditionCollection conditionCollection = new SqlQueryConditionCollection();
                conditionCollection.setColumn(new SqlQueryCondition(prevTableNumber_sqlColumnValue));
                conditionCollection.setColumn(new SqlQueryCondition(prevId_sqlColumnValue));

                AuditLog_RecordAction.ListContainer<AuditLog_RecordAction> listCont = new AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>();
                if (!listCont.sqlSelect(sqlTableWrapperScanList[i].tableNumber.Value, columnCollection, conditionCollection))
                    continue;

                for (int j = 0; j < listCont.list.Count; j++)
                {
                    AuditLog_RecordAction alra = listCont.list[j];
                    // A successor already placed is skipped. Otherwise it starts its own chain, so
                    // in the backward walk each successor becomes a separate branch instead of
                    // extending currSetList.
                    AuditLog_RecordAction foundAlra = ValneVo.SearchList_GetFirstMatching(alra, idSortedList, (IComparer<AuditLog_RecordAction>)NORMETOObject.CompareId());
                    if (foundAlra != null)
                        continue;

                    List<AuditLog_RecordAction> alraCurrSetList = new List<AuditLog_RecordAction>();
                    listOfSetLists.Add(alraCurrSetList);
                    alraCurrSetList.Add(alra);
                    ValneVo.InsertIntoSortedList(ref idSortedList, alra, (IComparer<AuditLog_RecordAction>)NORMETOObject.CompareId());

                    alra.getRelatedSets_backward(listOfSetLists, alraCurrSetList, idSortedList);
                    alra.getRelatedSets_forward(listOfSetLists, alraCurrSetList, idSortedList);
                }
            }
        }

        /// <summary>
        /// Extends currSetList with the first successor found in scan order and keeps walking
        /// forward from it. Each later successor that is not yet placed starts a new chain, which
        /// is walked both ways.
        /// </summary>
        private void getRelatedSets_forward(List<List<AuditLog_RecordAction>> listOfSetLists, List<AuditLog_RecordAction> currSetList, List<AuditLog_RecordAction> idSortedList)
        {
            List<SqlTableWrapper> sqlTableWrapperScanList = SqlHandler.getTables("audit_log", null);

            SqlTableWrapper sqlTableWrapperTarget = new SqlTableWrapper();
            sqlTableWrapperTarget.tableNumber = this.sourceTableNumber;

            int? targetIndex = null;
            SqlTableWrapper foundSqlTableWrapper = ValneVo.SearchList_GetFirstMatching(sqlTableWrapperTarget, sqlTableWrapperScanList, SqlTableWrapper.CompareTableNumber(), false, out targetIndex);
            if ((foundSqlTableWrapper == null) || (!targetIndex.HasValue) || (targetIndex.Value < 0))
                throw new Exception();

            SqlColumn incrementationCount_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("increment_count"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
            SqlColumn prevTableNumber_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("prev_table_number"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
            SqlColumn prevId_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("prev_id"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());

            SqlColumnCollection columnCollection = new SqlColumnCollection(AuditLog_RecordAction.SqlColumnListStatic);
            
            SqlColumnValue prevTableNumber_sqlColumnValue = new SqlColumnValue(prevTableNumber_sqlColumn);
            prevTableNumber_sqlColumnValue.value = this.sourceTableNumber;

            SqlColumnValue prevId_sqlColumnValue = new SqlColumnValue(prevId_sqlColumn);
            prevId_sqlColumnValue.value = this.id.Value;

            // As in the id walk, foundNext spans all tables, so only the very first successor in
            // scan order extends currSetList.
            bool foundNext = false;
            for (int i = targetIndex.Value; i < sqlTableWrapperScanList.Count; i++)
            {
                SqlQueryConditionCollection conditionCollection = new SqlQueryConditionCollection();
                conditionCollection.setColumn(new SqlQueryCondition(prevTableNumber_sqlColumnValue));
                conditionCollection.setColumn(new SqlQueryCondition(prevId_sqlColumnValue));

                AuditLog_RecordAction.ListContainer<AuditLog_RecordAction> listCont = new AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>();
                if (!listCont.sqlSelect(sqlTableWrapperScanList[i].tableNumber.Value, columnCollection, conditionCollection))
                    continue;

                for (int j = 0; j < listCont.list.Count; j++)
                {
                    AuditLog_RecordAction alra = listCont.list[j];
                    AuditLog_RecordAction foundAlra = ValneVo.SearchList_GetFirstMatching(alra, idSortedList, (IComparer<AuditLog_RecordAction>)NORMETOObject.CompareId());
                    if (!foundNext)
                    {
                        // A successor already placed is replaced by the instance found in
                        // idSortedList, so the chain holds that same object.
                        if (foundAlra != null)
                            alra = foundAlra;

                        // Appending keeps the chain ordered oldest to newest. The recursive
                        // forward call then continues from this successor to its own successor.
                        currSetList.Add(alra);
                        ValneVo.InsertIntoSortedList(ref idSortedList, alra, (IComparer<AuditLog_RecordAction>)NORMETOObject.CompareId());

                        alra.getRelatedSets_forward(listOfSetLists, currSetList, idSortedList);

                        foundNext = true;
                    }
                    else
                    {
                        if (foundAlra != null)
                            continue;

                        List<AuditLog_RecordAction> alraCurrSetList = new List<AuditLog_RecordAction>();
                        listOfSetLists.Add(alraCurrSetList);
                        alraCurrSetList.Add(alra);
                        alra.getRelatedSets_backward(listOfSetLists, alraCurrSetList, idSortedList);
                        alra.getRelatedSets_forward(listOfSetLists, alraCurrSetList, idSortedList);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when all of these hold: the record has a positive id, passes its own
        /// hash check, can be selected again by table number and id, and the selected copy passes
        /// the hash check. For Insert, Update or Delete, each record rebuild returns must also pass
        /// it. Each failure builds a message, writes it to the log in dark red, to progTrack and to
        /// errorTracker, then throws if throwEx is set and otherwise returns false.
        /// </summary>
        public bool verify(bool throwEx = false, ThreadWrapper threadWrap = null, ProgressTracker progTrack = null, NORMETOErrorTracker errorTracker = null)
        {
            string errStr = null;

            // Checked first because later steps read id.Value; zero and negative ids are rejected
            // as well as null.
            if ((!id.HasValue) || (id.Value < 1))
            {
                errStr = NORMETOStackTrace.getTypeAndMethodStr() + "id is null or invalid: " + this.ToString();
                NORMETOLog.printToLog(errStr, Color.DarkRed);
                ProgressTracker.addLog(progTrack, errStr);
                NORMETOErrorTracker.addStr(ref errorTracker, errStr);
                if (throwEx) throw new Exception();
                return false;
            }

            else if (!checkHashIntegrity())
            {
                // The number in each hash-check message shows which of the three checks failed:
                // (1) this instance, (2) the stored copy, (3) a rebuilt record.
                errStr = NORMETOStackTrace.getTypeAndMethodStr() + "failed hash integrity check (1): " + this.ToString();
                NORMETOLog.printToLog(errStr, Color.DarkRed);
                ProgressTracker.addLog(progTrack, errStr);
                NORMETOErrorTracker.addStr(ref errorTracker, errStr);
                if (throwEx) throw new Exception();
                return false;
            }

            // A fresh record carrying only the table number and id is selected from storage, so
            // the later checks run on stored data rather than on this instance's fields.
            AuditLog_RecordAction checkAlra = new AuditLog_RecordAction();
            checkAlra.sourceTableNumber = this.sourceTableNumber;
            checkAlra.id = this.id.Value;
            if (!checkAlra.sqlSelect<AuditLog_RecordAction>())
            {
                errStr = NORMETOStackTrace.getTypeAndMethodStr() + "failed to select: " + this.ToString();
                NORMETOLog.printToLog(errStr, Color.DarkRed);
                ProgressTracker.addLog(progTrack, errStr);
                NORMETOErrorTracker.addStr(ref errorTracker, errStr);
                if (throwEx) throw new Exception();
                return false;
            }

            else if (!checkAlra.checkHashIntegrity())
            {
                errStr = NORMETOStackTrace.getTypeAndMethodStr() + "failed hash integrity check (2): " + checkAlra.ToString();
                NORMETOLog.printToLog(errStr, Color.DarkRed);
                ProgressTracker.addLog(progTrack, errStr);
                NORMETOErrorTracker.addStr(ref errorTracker, errStr);
                if (throwEx) throw new Exception();
                return false;
            }

            // listCont starts null and is filled by rebuild through ref. Records of other action
            // types pass verify once the first two hash checks succeed.
            ListContainer<AuditLog_RecordAction> listCont = null;
            if (checkAlra.actionType.Equals(NORMETOAdmin.DataActionType.Insert) || checkAlra.actionType.Equals(NORMETOAdmin.DataActionType.Update) || checkAlra.actionType.Equals(NORMETOAdmin.DataActionType.Delete))
            {
                // The three true arguments set addTarget, retrieveAllNext and
                // deserializeDataToObjects, and threadWrap is passed on.
                if (!AuditLog_RecordAction.rebuild(RebuildPurpose.Retrieve, ref listCont, checkAlra, true, true, true, threadWrap))
                {
                    errStr = NORMETOStackTrace.getTypeAndMethodStr() + "failed to rebuild: " + this.ToString();
                    NORMETOLog.printToLog(errStr, Color.DarkRed);
                    ProgressTracker.addLog(progTrack, errStr);
                    NORMETOErrorTracker.addStr(ref errorTracker, errStr);
                    if (throwEx) throw new Exception();
                    return false;
                }

                // If any single record in the rebuilt list fails its hash check, the whole verify
                // fails.
                foreach (AuditLog_RecordAction currAlra in listCont.list)
                {
                    if (!currAlra.checkHashIntegrity())
                    {
                        errStr = NORMETOStackTrace.getTypeAndMethodStr() + "failed hash integrity check (3): " + this.ToString() + ", curr: " + currAlra.ToString();
                        NORMETOLog.printToLog(errStr, Color.DarkRed);
                        ProgressTracker.addLog(progTrack, errStr);
                        NORMETOErrorTracker.addStr(ref errorTracker, errStr);
                        if (throwEx) throw new Exception();
                        return false;
                    }
                }
            }


            return true;
        }


        /// <summary>
        /// Overload for callers that do not need the two string outputs of the fuller rebuild
        /// overload. It passes its first six arguments on and returns that overload's result.
        /// </summary>
        public static bool rebuild<T>(RebuildPurpose rebuildPurpose, ref ListContainer<T> listCont, AuditLog_RecordAction target, bool addTarget, bool retrieveAllNext, bool deserializeDataToObjects, ThreadWrapper threadWrap = null, ProgressTracker progTrack = null, NORMETOErrorTracker errorTracker = null) where T : AuditLog_RecordAction, new()
        {
            string dummyStr;
            string dummyCr;
            return AuditLog_RecordAction.rebuild(rebuildPurpose, ref listCont, target, addTarget, retrieveAllNext, deserializeDataToObjects, out dummyStr, out dummyCr);
        }
    }
}
