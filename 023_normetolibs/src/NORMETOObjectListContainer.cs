/*
 * Keeps an in-memory list of database-backed objects of type T, loads it from SQL and merges later
 * refresh results into it. Every insert, remove, replace, set or clear on the main list is
 * forwarded to each registered sub-list, so each secondary view, kept under its own comparer,
 * follows the main list. sqlSelect builds and runs a select through SqlHandler, and
 * getFromRowValColl turns the returned rows into T objects appended to the list.
 * refreshFromUtdList then applies up-to-date rows, deletion records and range removals. It records
 * what changed in modifiedLastList, removedList and removedLastList, and it uses
 * LastRefreshDateTime and firstRefreshComplete as state shared between refreshes.
 */
using normeto.opti.utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace normeto.libs
{
    /// <summary>
    /// The T : new() constraint lets the container create blank objects for row mapping, revision
    /// snapshots, audit lookups and id-only probes.
    /// </summary>
    [Serializable]
    public class NORMETOObjectListContainer<T> : NORMETOObjectListContainer_Base<T> where T : NORMETOObject, new()
    {
        /// <summary>
        /// When this is null or empty, sqlSelect falls back to new T().getTableName(). The resolved
        /// name is also stamped onto every object built from the rows.
        /// </summary>
        protected string customTableName = null;
        /// <summary>
        /// When true, both full sqlSelect overloads skip building the select audit action and leave
        /// alAddWrapList untouched, whatever the dontAddAuditLog argument is.
        /// </summary>
        protected bool ignoreAuditLog = false; //This will not be reset to false when sqlSelect is called.
        /// <summary>
        /// The setter truncates to whole seconds, so 10:15:30.750 is stored as 10:15:30. Refresh
        /// comparisons using &gt;= against this value therefore also accept items stamped later
        /// within that same second.
        /// </summary>
        public System.Nullable<DateTime> LastRefreshDateTime
        {
            get
            {
                return lastRefreshDateTime;
            }
            set
            {
                if (value.HasValue) lastRefreshDateTime = new DateTime(value.Value.Year, value.Value.Month, value.Value.Day, value.Value.Hour, value.Value.Minute, value.Value.Second);
                else lastRefreshDateTime = null;
            }
        }
        /// <summary>
        /// Stamped onto every object loaded by getFromRowValColl and passed to SqlHandler when
        /// building and running selects.
        /// </summary>
        protected RensaFen.DatabaseLocation dbLoc = RensaFen.DatabaseLocation.Local;
        protected System.Nullable<NORMETO_SSH_DB.ExternalDB> externalDb = null;
        /// <summary>
        /// Set to true by refreshFromUtdList when it gets a null refresh or a dataPullDateTime.
        /// Together with LastRefreshDateTime it switches refreshes to timestamp-based change
        /// detection.
        /// </summary>
        public bool firstRefreshComplete = false;

        private System.Nullable<DateTime> lastRefreshDateTime = null;
        /// <summary>
        /// Set by sqlSelect from the run output when an audit action was created, or taken from a
        /// refresh when the list was empty at that moment.
        /// </summary>
        public List<AuditLog_RecordAction.AddWrapper> alAddWrapList = null;
        /// <summary>
        /// Secondary views over the same items. Every mutating method in this class repositions,
        /// inserts into or removes from each of them after changing the main list.
        /// </summary>
        public List<NORMETOObjectListContainer_Sub<T>> subListContList = null;
        /// <summary>
        /// Reset to null at the start of every refreshFromUtdList, then filled, in Comparer order,
        /// with each item updated or inserted by that refresh.
        /// </summary>
        public List<T> modifiedLastList = null;
        /// <summary>
        /// Accumulates across refreshes. An item is first removed from this list and then
        /// re-inserted, so each item appears in it once.
        /// </summary>
        public List<T> removedList = null;
        /// <summary>
        /// Like removedList but reset at the start of each refresh, so it holds only the removals
        /// of the latest one.
        /// </summary>
        public List<T> removedLastList = null;

        /// <summary>
        /// The local database and T's own table.
        /// </summary>
        public NORMETOObjectListContainer() : this(RensaFen.DatabaseLocation.Local, null)
        {
        }
        /// <summary>
        /// Only stores the target; nothing is queried until sqlSelect or refreshFromUtdList is
        /// called.
        /// </summary>
        public NORMETOObjectListContainer( RensaFen.DatabaseLocation dbLoc, System.Nullable<NORMETO_SSH_DB.ExternalDB> externalDb = null, string customTableName = null) 
        {
            this.dbLoc = dbLoc;
            this.externalDb = externalDb;
            this.customTableName = customTableName;
        }
        public NORMETOObjectListContainer(RensaFen.DatabaseLocation dbLoc, System.Nullable<NORMETO_SSH_DB.ExternalDB> externalDb, IComparer<T> comparer, string customTableName = null) : this(dbLoc, externalDb, customTableName)
        {
            this.comparer = comparer;
        }
        /// <summary>
        /// Wraps a comparer written for the base object type so it can be stored as the
        /// IComparer&lt;T&gt; the container uses.
        /// </summary>
        public NORMETOObjectListContainer(RensaFen.DatabaseLocation dbLoc, System.Nullable<NORMETO_SSH_DB.ExternalDB> externalDb, IComparer<NORMETOObject> comparer, string customTableName = null) : this(dbLoc, externalDb, customTableName)
        {
            this.comparer = new NORMETOComparer.ComparerConverter<NORMETOObject, T>(comparer).Comparer;
        }
        /// <summary>
        /// Sub-lists are repositioned from the same source list the base was filled from.
        /// </summary>
        public override void set(List<T> sourceList)
        {
            base.set(sourceList);
            setSub(sourceList);
        }
        /// <summary>
        /// Null-safe static form; a null container is ignored.
        /// </summary>
        public static void clear(NORMETOObjectListContainer<T> container)
        {
            if (container == null) return;
            container.clear();
        }
        public override void clear()
        {
            base.clear();
            // Only the sub-lists' items are cleared; the sub containers stay registered with their
            // comparers.
            clearSub();
        }
        //***Insert***********************************************
        public override bool InsertSorted(T item, System.Nullable<int> index, IComparer<NORMETOObject> comparer, bool insertMatching)
        {
            bool retVal = base.InsertSorted(item, index, comparer, insertMatching);
            // Sub-lists are touched only when the base insert actually added the item.
            if (retVal) repositionInSub(item);
            return retVal;
        }
        public override bool InsertSorted(T item, System.Nullable<int> index, IComparer<T> comparer, bool insertMatching)
        {
            bool retVal = base.InsertSorted(item, index, comparer, insertMatching);
            if (retVal) repositionInSub(item);
            return retVal;
        }
        public override bool InsertSorted(T item, IComparer<NORMETOObject> comparer, bool insertMatching)
        {
            bool retVal = base.InsertSorted(item, comparer, insertMatching);
            if (retVal) repositionInSub(item);
            return retVal;
        }
        public override bool InsertSorted(T item, IComparer<T> comparer, bool insertMatching)
        {
            bool retVal = base.InsertSorted(item, comparer, insertMatching);
            if (retVal) repositionInSub(item);
            return retVal;
        }
        public override bool InsertSorted(List<T> sourceList, IComparer<NORMETOObject> comparer, bool insertMatching) //All items must match the specified comparer type and its member sorting settings. Sort lists order by item.id first, for better performance.
        {
            if (!ValneVo.NotNullOrEmpty(sourceList) || comparer == null) return false;
            // The comparer becomes the container's own before any insert, so every item is placed
            // under that ordering.
            this.setComparer(comparer);
            bool retVal = false;
            foreach (T item in sourceList)
            {
                // This call resolves to the single-item override above, which already repositions
                // the item in each sub-list when it goes in.
                bool retVal2 = InsertSorted(item, comparer, insertMatching);
                if (retVal2)
                {
                    repositionInSub(item);
                    retVal = true;
                }
            }
            // Runs once after the loop, and only if at least one item was inserted.
            if (retVal) listItemAddedRemoved();
            return retVal;
        }
        public override bool InsertSorted(List<T> sourceList, IComparer<T> comparer, bool insertMatching)
        {
            if (!ValneVo.NotNullOrEmpty(sourceList) || comparer == null) return false;
            this.setComparer(comparer, false);
            bool retVal = false;
            foreach (T item in sourceList)
            {
                bool retVal2 = InsertSorted(item, comparer, insertMatching);
                if (retVal2)
                {
                    repositionInSub(item);
                    retVal = true;
                }
            }
            if (retVal) listItemAddedRemoved();
            return retVal;
        }
        //***Remove***********************************************
        public override bool RemoveItem(T item)
        {
            bool retVal = base.RemoveItem(item);
            // Runs even when the base removal failed. A null item makes removeInSub return false
            // without touching the sub-lists.
            removeInSub(item);
            return retVal;
        }
        public override bool RemoveItemAt(int index)
        {
            // Rejects an empty or null list and negative indexes before ValneVo.RemoveAt is
            // called.
            if (list == null || list.Count < 1 || index < 0) return false;
            T removeitem = null;
            bool retVal = ValneVo.RemoveAt(list, index, out removeitem);
            if (retVal) listItemAddedRemoved();
            // Uses the item handed back through the out parameter, so the sub-lists drop the same
            // object that left the main list.
            removeInSub(removeitem);
            return retVal;
        }
        public static void RemoveAllMatching(NORMETOObjectListContainer<T> listCont, T criteria, IComparer<NORMETOObject> comparer)
        {
            // Does nothing for a null or empty container.
            if (!NotNullOrEmpty(listCont)) return;
            listCont.RemoveAllMatching(criteria, comparer);
        }
        public static void RemoveAllMatching(NORMETOObjectListContainer<T> listCont, T criteria, IComparer<T> comparer)
        {
            if (!NotNullOrEmpty(listCont)) return;
            listCont.RemoveAllMatching(criteria, comparer);
        }
        public override void RemoveAllMatching(T criteria, IComparer<NORMETOObject> comparer)
        {
            if (!ValneVo.NotNullOrEmpty(list)) return;
            List<T> removals = null;
            // The removed items come back in removals. They drive both the change notification and
            // the sub-list cleanup.
            ValneVo.RemoveAllMatching(criteria, list, comparer, out removals);
            if (ValneVo.getCount(removals) > 0) listItemAddedRemoved();
            // A null or empty removals list makes removeInSub return false without any work.
            removeInSub(removals);
        }
        public override void RemoveAllMatching(T criteria, IComparer<T> comparer)
        {
            if (!ValneVo.NotNullOrEmpty(list)) return;
            List<T> removals = null;
            ValneVo.RemoveAllMatching(criteria, list, comparer, out removals);
            if (ValneVo.getCount(removals) > 0) listItemAddedRemoved();
            removeInSub(removals);
        }
        //***Replace**********************************************
        public static bool ReplaceMatching (NORMETOObjectListContainer<T> listCont, List<T> itemList, IComparer<NORMETOObject> comparer)
        {
            if (listCont == null) return false;
            return listCont.ReplaceMatching(itemList, comparer);
        }
        public static bool ReplaceMatching(NORMETOObjectListContainer<T> listCont, List<T> itemList, IComparer<T> comparer)
        {
            if (listCont == null) return false;
            return listCont.ReplaceMatching(itemList, comparer);
        }
        public override bool ReplaceMatching(List<T> itemList, IComparer<NORMETOObject> comparer)
        {
            // Empty or null input, or a null comparer, returns false before the container's
            // comparer is changed.
            if (!ValneVo.NotNullOrEmpty(itemList) || comparer == null) return false;
            setComparer(comparer);
            bool retVal = ValneVo.ReplaceMatching(ref this.list, itemList, comparer);
            if (retVal) listItemAddedRemoved();
            // The passed items are repositioned in the sub-lists even when ValneVo.ReplaceMatching
            // reported no replacement.
            repositionInSub(itemList);
            return retVal;
        }
        public override bool ReplaceMatching(List<T> itemList, IComparer<T> comparer)
        {
            if (!ValneVo.NotNullOrEmpty(itemList) || comparer == null) return false;
            setComparer(comparer, false);
            bool retVal = ValneVo.ReplaceMatching(ref this.list, itemList, comparer);
            if (retVal) listItemAddedRemoved();
            repositionInSub(itemList);
            return retVal;
        }
        public static bool ReplaceMatching(NORMETOObjectListContainer<T> listCont, T item, IComparer<NORMETOObject> comparer)
        {
            if (listCont == null) return false;
            return listCont.ReplaceMatching(item, comparer);
        }
        public static bool ReplaceMatching(NORMETOObjectListContainer<T> listCont, T item, IComparer<T> comparer)
        {
            if (listCont == null) return false;
            return listCont.ReplaceMatching(item, comparer);
        }
        public override bool ReplaceMatching(T item, IComparer<NORMETOObject> comparer)
        {
            if (item == null || comparer == null) return false;
            setComparer(comparer);
            bool retVal = ValneVo.ReplaceMatching(ref this.list, item, comparer);
            if (retVal) listItemAddedRemoved();
            // As with the list form, the sub-lists are updated whether or not a replacement
            // happened.
            repositionInSub(item);
            return retVal;
        }
        public override bool ReplaceMatching(T item, IComparer<T> comparer)
        {
            if (item == null || comparer == null) return false;
            setComparer(comparer, false);
            bool retVal = ValneVo.ReplaceMatching(ref this.list, item, comparer);
            if (retVal) listItemAddedRemoved();
            repositionInSub(item);
            return retVal;
        }

        //***Sub lists********************************************
        public void setCurrentListAsModifiedLast()
        {
            modifiedLastList = ValneVo.getNewList(this.list);
        }
        /// <summary>
        /// If a sub-list with a matching comparer already exists, the call returns at once, so the
        /// idComparer of the later call is ignored.
        /// </summary>
        public void addSub(IComparer<T> comparer, IComparer<T> idComparer = null)
        {
            if (comparer == null) return;
            if (ValneVo.NotNullOrEmpty(subListContList))
            {
                foreach (NORMETOObjectListContainer_Sub<T> sub in subListContList)
                    if (sub.matchingComparer(comparer)) return;
            }
            // The new sub-list gets this container as its parent along with both comparers.
            NORMETOObjectListContainer_Sub<T> newSub = new NORMETOObjectListContainer_Sub<T>(this, comparer, idComparer);
            ValneVo.Add(ref this.subListContList, newSub);
        }
        public void addSub(IComparer<NORMETOObject> comparer, IComparer<T> idComparer = null)
        {
            if (comparer == null) return;
            if (ValneVo.NotNullOrEmpty(subListContList))
            {
                foreach (NORMETOObjectListContainer_Sub<T> sub in subListContList)
                    if (sub.matchingComparer(comparer)) return;
            }
            NORMETOObjectListContainer_Sub<T> newSub = new NORMETOObjectListContainer_Sub<T>(this, comparer, idComparer);
            ValneVo.Add(ref this.subListContList, newSub);
        }
        /// <summary>
        /// Returns the first sub-list whose comparer is the same instance, has the same runtime
        /// type, or passes matchingComparer. A same-type comparer therefore matches even if its
        /// settings differ.
        /// </summary>
        public NORMETOObjectListContainer_Sub<T> getSubForComparer(IComparer<T> comparer)
        {
            if (comparer == null || !ValneVo.NotNullOrEmpty(subListContList)) return null;
            foreach (NORMETOObjectListContainer_Sub<T> sub in subListContList)
            {
                if (sub.Comparer == comparer || sub.Comparer.GetType() == comparer.GetType() || sub.matchingComparer(comparer)) return sub;
            }
            return null;
        }
        public NORMETOObjectListContainer_Sub<T> getSubForComparer(IComparer<NORMETOObject> comparer)
        {
            if (comparer == null || !ValneVo.NotNullOrEmpty(subListContList)) return null;
            foreach (NORMETOObjectListContainer_Sub<T> sub in subListContList)
            {
                if (sub.Comparer == comparer || sub.Comparer.GetType() == comparer.GetType() || sub.matchingComparer(comparer)) return sub;
            }
            return null;
        }

        //********************************************************
        public bool getFromRowValColl(string tableName, SqlColumnCollection colColl, RowValueCollection rowValColl, bool forRefresh, ThreadWrapper bwWrap, Func<NORMETOObject, SqlColumnValue, bool> setMemberFromSqlValue_func = null)
        {
            if (rowValColl == null || colColl == null) return false;
            if (!rowValColl.ready() || !colColl.ready()) return false;
            List<T> tempList = new List<T>();
            foreach (var row in rowValColl.rowValueList)
            {
                if (ThreadWrapper.cancelled(bwWrap)) {
                    break; 
                }
                T normetoObj = new T();
                // Set before the row values are read into the new object.
                normetoObj.customTableName = tableName;
                normetoObj.getFromRowVal<T>(colColl, row, forRefresh, setMemberFromSqlValue_func);
                normetoObj.DbLoc = dbLoc;
                normetoObj.ExternalDb = externalDb;
                // Marks the object as already stored, since it came from a select result.
                normetoObj.inDatabase = true;
                tempList.Add(normetoObj);
            }
            if (ThreadWrapper.cancelled(bwWrap)) return false;
            // Appends to whatever the list already holds; nothing here clears it first.
            ValneVo.AddRange(ref list, tempList);
            repositionInSub(tempList);
            // Loops over the whole list, not only the new rows, so items loaded by earlier calls
            // also gain another revision snapshot.
            foreach (T item in list)
            {
                var itemBase = (NORMETOObject)item;
                // Cancellation here stops the snapshots only. The new rows stay in the list, and
                // the change notification still runs.
                if (ThreadWrapper.cancelled(bwWrap))
                {
                    break;
                }
                T normetoObj = new T();
                normetoObj.Copy(itemBase, true, false);
                ValneVo.Add<NORMETOObject>(ref itemBase.revisionList, normetoObj);
            }
            listItemAddedRemoved();
            return tempList.Count > 0;
        }
        public virtual void refreshFromUtdList(NORMETOObjectRefresh<T> refresh)
        {
            // Without a pull time, a non-null refresh leaves firstRefreshComplete and
            // LastRefreshDateTime unchanged. Updates are then decided by comparing each item's own
            // lastModifiedDateTime.
            refreshFromUtdList(refresh, null);
        }
        /// <summary>
        /// Merges refresh.utdList into the list. It updates matched items, inserts unmatched ones,
        /// and then removes items either from DeletedRowInfo records or by range.
        /// LastRefreshDateTime is advanced only at the end, so the deletion query below still uses
        /// the previous refresh time.
        /// </summary>
        public virtual void refreshFromUtdList(NORMETOObjectRefresh<T> refresh, System.Nullable<DateTime> dataPullDateTime)
        {
            modifiedLastList = null;
            removedLastList = null;
            bool dataPullDtNotHasVal = !dataPullDateTime.HasValue;
            if (refresh == null)
            {
                // A null refresh still counts as a completed first refresh, so the next refresh
                // can use timestamp checks.
                firstRefreshComplete = true;
                if (!dataPullDtNotHasVal)
                {
                    LastRefreshDateTime = dataPullDateTime;
                }
                return;
            }
            bool idcomparer = false;
            if (Comparer != null)
            {
                if (Comparer.Equals(NORMETOObject.CompareIdentifier())) idcomparer = true;
            }
            // Re-sorts with the identifier comparer unless the list is already sorted and its
            // comparer equals CompareIdentifier(). The matching lookups below depend on this
            // order.
            if (!sorted || !idcomparer)
                this.sort(new NORMETOComparer.ComparerConverter<NORMETOObject, T>(NORMETOObject.CompareIdentifier()).Comparer, false);
            // Puts utdList in the container's current Comparer order so both lists are searched
            // under one ordering.
            ValneVo.Sort(ref refresh.utdList, Comparer);
            bool containedNewItem = false;
            if (ValneVo.NotNullOrEmpty(refresh.utdList))
            {
                // Audit wrappers from the refresh are adopted only when the container held nothing
                // beforehand.
                if (!ValneVo.NotNullOrEmpty(list)) alAddWrapList = refresh.alAddWrapList;
                foreach (var item in refresh.utdList)
                {
                    int? indexInList = null;
                    // When nothing matches, indexInList is passed on to ValneVo.Insert in the
                    // insert branch below.
                    T itemFromList = ValneVo.SearchList_GetFirstMatching(item, list, Comparer, false, out indexInList);

                    if (itemFromList != null) //update
                    {
                        if (!item.Equals(itemFromList))
                        {
                            bool haveToCopy = false;
                            // In timestamp mode, the item is copied if it changed at or after the
                            // last refresh. For example, with a last refresh of 10:00:00,
                            // 10:00:00.4 copies and 09:59:59 does not. Otherwise the incoming
                            // lastModifiedDateTime must be at least the local one, and if either
                            // value is missing there is no copy.
                            if (firstRefreshComplete && LastRefreshDateTime.HasValue && item.lastModifiedDateTime != null && !dataPullDtNotHasVal)
                            {
                                if (item.lastModifiedDateTime.Value >= LastRefreshDateTime.Value) haveToCopy = true;
                            }
                            else if (item.lastModifiedDateTime.HasValue && itemFromList.lastModifiedDateTime.HasValue)
                            {
                                if (item.lastModifiedDateTime.Value >= itemFromList.lastModifiedDateTime.Value) haveToCopy = true;
                            }
                            if (haveToCopy)
                            {
                                refresh.containedChange = true;
                                // Snapshots the local item into its revisionList before it is
                                // overwritten.
                                T revItem = new T();
                                revItem.Copy(itemFromList, true, false);
                                ValneVo.Add<NORMETOObject>(ref itemFromList.revisionList, revItem);
                                // A non-empty colValNameSortedList on the incoming item selects
                                // copyFromRefresh; otherwise the full Copy is used.
                                if (ValneVo.NotNullOrEmpty(item.colValNameSortedList)) itemFromList.copyFromRefresh(item);
                                else itemFromList.Copy(item, true, false);
                                itemFromList.outsideSave = NORMETOObject.OutsideSave.Edited;
                                ValneVo.InsertIntoSortedList(ref modifiedLastList, itemFromList, Comparer);
                                repositionInSub(itemFromList);
                            }
                        }
                    }
                    else //insert
                    {
                        // New items are flagged Added and counted as a change only in timestamp
                        // mode and only if created at or after the last refresh. Any other insert
                        // is silent, but it still enters modifiedLastList.
                        if (firstRefreshComplete && LastRefreshDateTime.HasValue && item.createdDateTime != null && !dataPullDtNotHasVal)
                        {
                            if (item.createdDateTime.Value >= LastRefreshDateTime.Value)
                            {
                                refresh.containedChange = true;
                                item.outsideSave = NORMETOObject.OutsideSave.Added;
                            }
                        }
                        // containedNewItem tracks successful list changes, whether inserts or
                        // removals, and triggers listItemAddedRemoved at the end.
                        if (ValneVo.Insert(ref list, item, indexInList, Comparer)) containedNewItem = true;
                        ValneVo.InsertIntoSortedList(ref modifiedLastList, item, Comparer);
                        repositionInSub(item);
                    }
                }
            }

            // The deletion path needs both criteria and a previous refresh time. It queries
            // DeletedRowInfo for rows deleted since LastRefreshDateTime.
            if (refresh.deletedRowInfoCriteria != null && LastRefreshDateTime.HasValue)
            {
                DeletedRowInfo.ListContainer deletedRowInfoCont = new DeletedRowInfo.ListContainer();
                if (deletedRowInfoCont.select(refresh.deletedRowInfoCriteria.itemType, refresh.deletedRowInfoCriteria.itemPatientAcctid, refresh.deletedRowInfoCriteria.itemSubTypeList, LastRefreshDateTime, null))
                {
                    foreach (DeletedRowInfo deletedInfo in deletedRowInfoCont.list)
                    {
                        // This probe carries only id, so it finds the local item only if Comparer
                        // compares by id.
                        T delCompareNormeto = new T
                        {
                            id = deletedInfo.itemId
                        };
                        int? deleteIndexInList = null;
                        T itemFromList = ValneVo.SearchList_GetFirstMatching(delCompareNormeto, list, Comparer, false, out deleteIndexInList);
                        if (itemFromList == null) continue;
                        if (ValneVo.RemoveAt(this.list, deleteIndexInList.Value)) containedNewItem = true;
                        // The item is dropped from removedList before being inserted again, so it
                        // is listed once.
                        ValneVo.RemoveAllMatching(itemFromList, removedList, Comparer);
                        ValneVo.InsertIntoSortedList(ref removedList, itemFromList, Comparer);
                        ValneVo.InsertIntoSortedList(ref removedLastList, itemFromList, Comparer);
                        refresh.containedChange = true;
                        removeInSub(itemFromList);
                    }
                }
            }
            else if (refresh.dtse != null || refresh.allInRange)
            {
                T refNormeto = refresh.getNORMETOObjectForRefresh();
                List<T> lItems = ValneVo.SearchList_GetAllMatching(refNormeto, list, Comparer);
                // With dtse set, only items matching the refresh's probe object are in scope. With
                // allInRange alone, the whole list is in scope.
                if (refresh.dtse != null) lItems = ValneVo.SearchList_GetAllMatching(refNormeto, list, Comparer);
                else lItems = list;
                bool utdListHadValues = ValneVo.NotNullOrEmpty(refresh.utdList);
                if (ValneVo.NotNullOrEmpty(lItems))
                {
                    // Runs from the end because lItems can be the list itself. Removing index i
                    // then leaves the lower indexes valid.
                    for (int i = lItems.Count - 1; i >= 0; i--)
                    {
                        T lItem = lItems[i];
                        T match = null;
                        // If utdList was empty, no item finds a match, so every in-scope item is
                        // removed.
                        if (utdListHadValues) match = ValneVo.SearchList_GetFirstMatching(lItem, refresh.utdList, Comparer);
                        if (match != null) continue;
                        // Located by reference, so a different object that Comparer treats as
                        // equal is never removed instead.
                        int listIndex = this.list.FindIndex(listItem => ReferenceEquals(listItem, lItem));
                        if (listIndex >= 0 && ValneVo.RemoveAt(this.list, listIndex)) containedNewItem = true;
                        ValneVo.RemoveAllMatching(lItem, removedList, Comparer);
                        ValneVo.InsertIntoSortedList(ref removedList, lItem, Comparer);
                        ValneVo.InsertIntoSortedList(ref removedLastList, lItem, Comparer);
                        refresh.containedChange = true;
                        removeInSub(lItem);
                    }
                }
            }

            if (!dataPullDtNotHasVal)
            {
                firstRefreshComplete = true;
                // Goes through the property setter, so the pull time is stored truncated to whole
                // seconds.
                LastRefreshDateTime = dataPullDateTime;
            }
            if (containedNewItem) listItemAddedRemoved();
            return;
        }
        /// <summary>
        /// Does nothing when no sub-lists are registered.
        /// </summary>
        public void setSub(List<T> sourceList)
        {
            if (!ValneVo.NotNullOrEmpty(subListContList)) return;
            foreach (NORMETOObjectListContainer_Sub<T> sub in subListContList) sub.reposition(sourceList);
        }
        public void clearSub()
        {
            if (!ValneVo.NotNullOrEmpty(subListContList)) return;
            foreach (NORMETOObjectListContainer_Sub<T> sub in subListContList) sub.list.Clear();
        }
        /// <summary>
        /// Returns false only for null input. It returns true when there are no sub-lists, since
        /// there is nothing to do then. The other list and single-item helpers below follow the
        /// same convention.
        /// </summary>
        public bool repositionInSub(T item)
        {
            if (item == null) return false;
            if (!ValneVo.NotNullOrEmpty(subListContList)) return true;
            foreach (NORMETOObjectListContainer_Sub<T> sub in subListContList) sub.reposition(item);
            return true;
        }
        public bool repositionInSub(List<T> itemList)
        {
            if (!ValneVo.NotNullOrEmpty(itemList)) return false;
            if (!ValneVo.NotNullOrEmpty(subListContList)) return true;
            foreach (NORMETOObjectListContainer_Sub<T> sub in subListContList) sub.reposition(itemList);
            return true;
        }
        public bool insertInSub(T item)
        {
            if (item == null) return false;
            if (!ValneVo.NotNullOrEmpty(subListContList)) return true;
            foreach (NORMETOObjectListContainer_Sub<T> sub in subListContList) sub.insert(item);
            return true;
        }
        public bool insertInSub(List<T> itemList)
        {
            if (!ValneVo.NotNullOrEmpty(itemList)) return false;
            if (!ValneVo.NotNullOrEmpty(subListContList)) return true;
            foreach (NORMETOObjectListContainer_Sub<T> sub in subListContList) sub.insert(itemList);
            return true;
        }
        public bool removeInSub(T item)
        {
            if (item == null) return false;
            if (!ValneVo.NotNullOrEmpty(subListContList)) return true;
            foreach (NORMETOObjectListContainer_Sub<T> sub in subListContList) sub.remove(item);
            return true;
        }
        public bool removeInSub(List<T> itemList)
        {
            if (!ValneVo.NotNullOrEmpty(itemList)) return false;
            if (!ValneVo.NotNullOrEmpty(subListContList)) return true;
            foreach (NORMETOObjectListContainer_Sub<T> sub in subListContList) sub.remove(itemList);
            return true;
        }
        //******************************
        /// <summary>
        /// Reads every row with all of T's columns.
        /// </summary>
        public bool sqlSelect()
        {
            // Each of the shorter overloads ends in the full overload below with tablesDesc false,
            // limit null, dontAddAuditLog false and no thread wrapper, unless the caller passes
            // them.
            return sqlSelect(null, null, null);
        }
        public bool sqlSelect(System.Nullable<Int64> tableNumber, SqlColumnCollection colColl, SqlQueryConditionCollection condColl)
        {
            return sqlSelect(tableNumber, colColl, condColl, false);
        }
        public bool sqlSelect(System.Nullable<Int64> tableNumber, SqlColumnCollection colColl, SqlQueryConditionCollection condColl, 
            bool forRefresh)
        {
            // With six arguments this resolves to the overload taking tablesDesc, limit and
            // forRefresh.
            return sqlSelect(tableNumber, colColl, condColl, false, null, forRefresh);
        }
        public bool sqlSelect(System.Nullable<Int64> tableNumber, SqlColumnCollection colColl, SqlQueryConditionCollection condColl, 
            bool forRefresh, ThreadWrapper bwWrap)
        {
            return sqlSelect(tableNumber, colColl, condColl, false, null, forRefresh, bwWrap);
        }
        public bool sqlSelect(System.Nullable<Int64> tableNumber, SqlColumnCollection colColl, SqlQueryConditionCollection condColl, bool tablesDesc, 
            System.Nullable<int> limit, bool forRefresh = false)
        {
            return sqlSelect(tableNumber, colColl, condColl, tablesDesc, limit, forRefresh, null);
        }
        /// <summary>
        /// dontAddAuditLog and forRefresh are both bools given by position, so callers must keep
        /// their order.
        /// </summary>
        public bool sqlSelect(System.Nullable<Int64> tableNumber, SqlColumnCollection colColl, SqlQueryConditionCollection condColl, bool tablesDesc, 
            System.Nullable<int> limit, bool dontAddAuditLog, bool forRefresh)
        {
            return sqlSelect(tableNumber, colColl, condColl, tablesDesc, limit, dontAddAuditLog, forRefresh, null);
        }
        public bool sqlSelect(System.Nullable<Int64> tableNumber, SqlColumnCollection colColl, SqlQueryConditionCollection condColl, bool tablesDesc,
            System.Nullable<int> limit, bool forRefresh, ThreadWrapper bwWrap)
        {
            return sqlSelect(tableNumber, colColl, condColl, tablesDesc, limit, false, forRefresh, bwWrap);
        }
        public bool sqlSelect(System.Nullable<Int64> tableNumber, SqlColumnCollection colColl, SqlQueryConditionCollection condColl, 
            bool tablesDesc, System.Nullable<int> limit, bool dontAddAuditLog, bool forRefresh, ThreadWrapper bwWrap)
        {
            // Returns false both on cancellation and on a run failure. It throws only when
            // building the statement fails.
            if (ThreadWrapper.cancelled(bwWrap)) return false;
            // A positive limit adds a Limit condition to the caller's condColl, so condColl must
            // not be null in that case.
            if (limit != null && limit.Value > 0) condColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.Limit, null, "[LIMIT_VALUE]", null));
            string tableName = customTableName;
            T sampleT = null;
            if (string.IsNullOrEmpty(tableName))
            {
                if (sampleT == null) sampleT = new T();
                tableName = sampleT.getTableName();
            }
            // A null or not-ready column collection is replaced by a new collection built from T's
            // SqlColumnList.
            if (colColl == null || !colColl.ready())
            {
                if (sampleT == null) sampleT = new T();
                colColl = new SqlColumnCollection(ValneVo.getNewList(sampleT.SqlColumnList));
            }
            SqlQueryOutput createSelectStatementOutNormeto = SqlHandler.createSelectStatement(tableName, tableNumber, null,
               null, dbLoc, externalDb, colColl, condColl);
            // An ignoreTables result returns false quietly. Any other unsuccessful build raises a
            // plain Exception.
            if (createSelectStatementOutNormeto.ignoreTables) return false;
            if (!createSelectStatementOutNormeto.success) throw new Exception();
            AuditLog_RecordAction selectAuditAction = null;
            bool auditActionCreated = false;
            if (!ignoreAuditLog && !dontAddAuditLog)
            {
                // An audit action is built only when T implements I_AuditLog_Data, using a fresh T
                // and the query conditions.
                Type[] arr = typeof(T).GetInterfaces();
                List<Type> alist = NORMETOArray.ToList(arr, false);
                if (ValneVo.NotNullOrEmpty(alist) && alist.Contains(typeof(I_AuditLog_Data)))
                {
                    selectAuditAction = ((I_AuditLog_Data)new T()).getAuditLogForMultiSelect(condColl);
                    auditActionCreated = true;
                }
            }
            if (ThreadWrapper.cancelled(bwWrap)) return false;
            SqlQueryOutput normeto_RunStatementOutNormeto = SqlHandler.runStatment(selectAuditAction, NORMETOAdmin.Admin, dbLoc, externalDb,
               SqlHandler.SqlActionType.Select, colColl, condColl, createSelectStatementOutNormeto.tableWrapList, tablesDesc, limit, bwWrap);
            if (!normeto_RunStatementOutNormeto.success) return false;
            if (ThreadWrapper.cancelled(bwWrap)) return false;
            // The result of row mapping is not checked, so a successful run with zero rows still
            // returns true.
            getFromRowValColl(tableName, colColl, normeto_RunStatementOutNormeto.rowValColl, forRefresh, bwWrap);
            // alAddWrapList is replaced only when an audit action was actually created for this
            // select.
            if (!ignoreAuditLog && !dontAddAuditLog && auditActionCreated) alAddWrapList = normeto_RunStatementOutNormeto.alAddWrapList;
            return true;
        }
        public bool sqlSelect(SqlTableIdentifier tableIdentifier, SqlColumnCollection colColl,
            SqlQueryConditionCollection condColl, string query, bool tablesDesc, System.Nullable<int> limit, bool dontAddAuditLog, bool forRefresh,
            ThreadWrapper bwWrap, Func<NORMETOObject, SqlColumnValue, bool> setMemberFromSqlValue_func = null)
        {
            // Wraps the single table in a list and delegates to the list form.
            return sqlSelect(new List<SqlTableIdentifier> { tableIdentifier }, colColl, condColl, query, tablesDesc, limit, dontAddAuditLog, forRefresh,
                bwWrap, setMemberFromSqlValue_func);
        }
        /// <summary>
        /// Builds the select from the table identifiers and the given query text rather than from a
        /// table name.
        /// </summary>
        public bool sqlSelect(List<SqlTableIdentifier> tableIdentifierList, SqlColumnCollection colColl,
            SqlQueryConditionCollection condColl, string query, bool tablesDesc, System.Nullable<int> limit, bool dontAddAuditLog, bool forRefresh, 
            ThreadWrapper bwWrap, Func<NORMETOObject, SqlColumnValue, bool> setMemberFromSqlValue_func = null)
        {
            if (ThreadWrapper.cancelled(bwWrap)) return false;
            if (limit != null && limit.Value > 0) condColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.Limit, null, "[LIMIT_VALUE]", null));
            SqlQueryOutput createSelectStatementOutNormeto = SqlHandler.createSelectStatement(tableIdentifierList, tablesDesc,
               dbLoc, externalDb, colColl, query);
            if (createSelectStatementOutNormeto.ignoreTables) return false;
            if (!createSelectStatementOutNormeto.success) throw new Exception();
            AuditLog_RecordAction selectAuditAction = null;
            bool auditActionCreated = false;
            if (!ignoreAuditLog && !dontAddAuditLog)
            {
                Type[] arr = typeof(T).GetInterfaces();
                List<Type> alist = NORMETOArray.ToList(arr, false);
                if (ValneVo.NotNullOrEmpty(alist) && alist.Contains(typeof(I_AuditLog_Data)))
                {
                    selectAuditAction = ((I_AuditLog_Data)new T()).getAuditLogForMultiSelect(condColl);
                    auditActionCreated = true;
                }
            }
            if (ThreadWrapper.cancelled(bwWrap)) return false;
            SqlQueryOutput normeto_RunStatementOutNormeto = SqlHandler.runStatment(selectAuditAction, NORMETOAdmin.Admin, dbLoc, externalDb,
               SqlHandler.SqlActionType.Select, colColl, condColl, createSelectStatementOutNormeto.tableWrapList, tablesDesc, limit, bwWrap);
            if (!normeto_RunStatementOutNormeto.success) return false;
            if (ThreadWrapper.cancelled(bwWrap)) return false;
            // The first identifier's table name is stamped onto the loaded objects, so the
            // identifier list must not be empty. The custom member-setter function is forwarded
            // only from this path.
            getFromRowValColl(tableIdentifierList[0].tableName, colColl, normeto_RunStatementOutNormeto.rowValColl, forRefresh, bwWrap, setMemberFromSqlValue_func);
            if (!ignoreAuditLog && !dontAddAuditLog && auditActionCreated) alAddWrapList = normeto_RunStatementOutNormeto.alAddWrapList;
            return true;
        }
    }
}
