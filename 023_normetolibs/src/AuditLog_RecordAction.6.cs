/*
 * Merges, deduplicates and compacts audit-log action records. The static AddWrapper helpers set
 * descriptions and sub data types on wrapped records, fold account ids and data types from source
 * wrappers into one destination, and collapse matching wrappers in a list into one entry. Small is
 * an int-based snapshot of a record with a cached date comparer. ListContainer.select turns a
 * single account id and data date into lists before delegating to select2. Every AddWrapper
 * helper, and Small.convertFrom, returns without effect while auditLogIsEnabled() is false.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.Buffers;

using static normeto.libs.NORMETOAdmin;
using normeto.opti.utilities;

namespace normeto.libs
{
    public partial class AuditLog_RecordAction : AuditLog_Base
    {
        #region AddWrapper
        public partial class AddWrapper : VelteRix.ICloneable_Custom, System.ICloneable
        {
            /// <summary>
            /// Applies the same description and sub types to every wrapper in the list. Since
            /// &amp;&amp; binds tighter than ||, it also returns early when there is nothing to
            /// apply: an empty description together with a null or empty sub type list.
            /// </summary>
            public static void set(List<AddWrapper> addWrapList, String description, List<SubDataType> subDataTypeList)
            {
                if (!AuditLog_Status.auditLogIsEnabled() || !ValneVo.NotNullOrEmpty(addWrapList)
                    || String.IsNullOrEmpty(description) && !ValneVo.NotNullOrEmpty(subDataTypeList))
                    return;

                foreach (AddWrapper addWrap in addWrapList)
                    set(addWrap, description, subDataTypeList);
            }

            /// <summary>
            /// A non-empty description overwrites the existing one, and a non-null sub type list
            /// replaces the current list even when it is empty. A null or empty description leaves
            /// the old one in place.
            /// </summary>
            public static void set(AddWrapper addWrap, String description, List<SubDataType> subDataTypeList)
            {
                if (!AuditLog_Status.auditLogIsEnabled() || addWrap == null || addWrap.auditLog == null)
                    return;

                if (!String.IsNullOrEmpty(description))
                    addWrap.auditLog.description = description;
                if (subDataTypeList != null)
                    addWrap.auditLog.subDataTypeList = subDataTypeList;
            }

            /// <summary>
            /// The destination is passed by ref to each call. A wrapper created by the first source
            /// that contributes ids is therefore the one that later sources add to.
            /// </summary>
            public static void addAcctidsFromOther(ref AddWrapper alAddWrapDest, List<AddWrapper> alAddWrapSourceList)
            {
                if (!AuditLog_Status.auditLogIsEnabled() || !ValneVo.NotNullOrEmpty(alAddWrapSourceList))
                    return;

                foreach (AuditLog_RecordAction.AddWrapper alAddWrapSource in alAddWrapSourceList)
                    addAcctidsFromOther(ref alAddWrapDest, alAddWrapSource);
            }

            /// <summary>
            /// NOTE: Add values from source to destination, not vice versa
            /// </summary>
            public static void addAcctidsFromOther(ref AddWrapper alAddWrapDest, AddWrapper alAddWrapSource)
            {
                // A source adds nothing when its acctid is below 1 and its acctidList is null or
                // empty.
                if (!AuditLog_Status.auditLogIsEnabled() || alAddWrapSource == null || alAddWrapSource.auditLog == null
                    || alAddWrapSource.auditLog.acctid < 1 && !ValneVo.NotNullOrEmpty(alAddWrapSource.auditLog.acctidList)
                    )
                    return;

                // The destination and its record are created on demand, so the caller's reference
                // may change from null to a new wrapper.
                if (alAddWrapDest == null)
                    alAddWrapDest = new AddWrapper();
                if (alAddWrapDest.auditLog == null)
                    alAddWrapDest.auditLog = new AuditLog_RecordAction(true);

                // When the destination holds only a single positive acctid, that id is moved into
                // acctidList and acctid is reset to 0, so the merged ids live in the list alone.
                // For example, a destination with acctid 5 and a source with acctid 7 end with
                // acctid 0 and a list that received 5 and then 7.
                if (alAddWrapDest.auditLog.acctid > 0 && !ValneVo.NotNullOrEmpty(alAddWrapDest.auditLog.acctidList))
                {
                    ValneVo.AddValue(ref alAddWrapDest.auditLog.acctidList, alAddWrapDest.auditLog.acctid);
                    alAddWrapDest.auditLog.acctid = 0;
                }

                if (alAddWrapSource.auditLog.acctid > 0)
                    ValneVo.Add(ref alAddWrapDest.auditLog.acctidList, alAddWrapSource.auditLog.acctid);
                ValneVo.AddRange(ref alAddWrapDest.auditLog.acctidList, alAddWrapSource.auditLog.acctidList);
            }

            /// <summary>
            /// NOTE: Add values from source to destination, not vice versa
            /// </summary>
            public static void addDataTypesFromOther(ref AddWrapper alAddWrapDest, List<AddWrapper> alAddWrapSourceList)
            {
                if (!AuditLog_Status.auditLogIsEnabled() || !ValneVo.NotNullOrEmpty(alAddWrapSourceList))
                    return;

                foreach (AuditLog_RecordAction.AddWrapper alAddWrapSource in alAddWrapSourceList)
                    addDataTypesFromOther(ref alAddWrapDest, alAddWrapSource);
            }

            /// <summary>
            /// Source data types go into the destination's dataTypeList: first the source's single
            /// dataType when it is not None, then its list. Its sub type list is merged in the same
            /// way. A source with dataType None and no dataTypeList is skipped entirely, sub types
            /// included.
            /// </summary>
            public static void addDataTypesFromOther(ref AddWrapper alAddWrapDest, AddWrapper alAddWrapSource)
            {
                if (!AuditLog_Status.auditLogIsEnabled() || alAddWrapSource == null || alAddWrapSource.auditLog == null
                    || alAddWrapSource.auditLog.dataType.Equals(DataType.None) && !ValneVo.NotNullOrEmpty(alAddWrapSource.auditLog.dataTypeList))
                    return;

                if (alAddWrapDest == null)
                    alAddWrapDest = new AddWrapper();
                if (alAddWrapDest.auditLog == null)
                    alAddWrapDest.auditLog = new AuditLog_RecordAction(true);

                if (!alAddWrapSource.auditLog.dataType.Equals(DataType.None))
                    ValneVo.AddValue(ref alAddWrapDest.auditLog.dataTypeList, alAddWrapSource.auditLog.dataType);
                ValneVo.AddValuesFromOther(ref alAddWrapDest.auditLog.dataTypeList, alAddWrapSource.auditLog.dataTypeList);
                ValneVo.AddValuesFromOther(ref alAddWrapDest.auditLog.subDataTypeList, alAddWrapSource.auditLog.subDataTypeList);
                // The single dataType is filled in from the first list entry only when it is still
                // None. A destination that already had its own type keeps it.
                if (alAddWrapDest.auditLog.dataType.Equals(DataType.None) && ValneVo.NotNullOrEmpty(alAddWrapDest.auditLog.dataTypeList))
                    alAddWrapDest.auditLog.dataType = alAddWrapDest.auditLog.dataTypeList[0];
                // The description is cleared whenever a source contributes, even if the
                // destination had one before.
                alAddWrapDest.auditLog.description = null;
            }

            /// <summary>
            /// Returns at once for null or single-entry lists, since at least two wrappers are
            /// needed to form a pair.
            /// </summary>
            public static void deDuplicateList(List<AddWrapper> addWrapList)
            {
                if (!AuditLog_Status.auditLogIsEnabled() || ValneVo.getCount(addWrapList) < 2) return;

                AddWrapper curAddWrap1;
                AddWrapper curAddWrap2;
                // Each entry j is compared with the later entries, walking k backwards from the
                // end. Removing entry k then does not shift any index still to be visited. Count
                // is re-read on every pass, so removals also shorten the outer loop.
                for (int j = 0; j < addWrapList.Count - 1; j++)
                {
                    ///No Updates or Deletions should be combined since - those operations could be updating/deleting multiple rows, and if they are using LIMIT, they would become out-of-sync.
                    curAddWrap1 = addWrapList[j];
                    for (int k = addWrapList.Count - 1; k > j; k--)
                    {
                        curAddWrap2 = addWrapList[k];
                        // A pair is merged only when entry j's action is not Insert, Update or
                        // Delete and every listed field and list matches. Description and
                        // subDataTypeList are left out of the comparison because they are combined
                        // below.
                        if (DataActionType.Insert.Equals(curAddWrap1.auditLog.actionType) || DataActionType.Update.Equals(curAddWrap1.auditLog.actionType) || DataActionType.Delete.Equals(curAddWrap1.auditLog.actionType)
                            || !Object.Equals(curAddWrap1.auditLog.actionType, curAddWrap2.auditLog.actionType)

                            || !Object.Equals(curAddWrap1.auditLog.dataType, curAddWrap2.auditLog.dataType)

                            || !Object.Equals(curAddWrap1.auditLog.acctid, curAddWrap2.auditLog.acctid)
                            || !ValneVo.ListEquals(curAddWrap1.auditLog.dataTypeList, curAddWrap2.auditLog.dataTypeList)

                            || !Object.Equals(curAddWrap1.auditLog.allPatients, curAddWrap2.auditLog.allPatients)
                            || !Object.Equals(curAddWrap1.auditLog.changeToUserPriv, curAddWrap2.auditLog.changeToUserPriv)
                            || !Object.Equals(curAddWrap1.auditLog.computerName, curAddWrap2.auditLog.computerName)
                            || !Object.Equals(curAddWrap1.auditLog.dataDate, curAddWrap2.auditLog.dataDate)
                            || !Object.Equals(curAddWrap1.auditLog.dataId, curAddWrap2.auditLog.dataId)
                            || !Object.Equals(curAddWrap1.auditLog.dataId2, curAddWrap2.auditLog.dataId2)
                            || !Object.Equals(curAddWrap1.auditLog.dataId3, curAddWrap2.auditLog.dataId3)
                            || !Object.Equals(curAddWrap1.auditLog.dataViewType, curAddWrap2.auditLog.dataViewType)
                            || !Object.Equals(curAddWrap1.auditLog.empid, curAddWrap2.auditLog.empid)
                            || !Object.Equals(curAddWrap1.auditLog.tableName, curAddWrap2.auditLog.tableName)
                            || !Object.Equals(curAddWrap1.auditLog.tableNumber, curAddWrap2.auditLog.tableNumber)
                            || !Object.Equals(curAddWrap1.auditLog.viewType, curAddWrap2.auditLog.viewType)

                            || !ValneVo.ListEquals(curAddWrap1.auditLog.dataDateList, curAddWrap2.auditLog.dataDateList)
                            || !Object.Equals(curAddWrap1.auditLog.sqlCommand, curAddWrap2.auditLog.sqlCommand)
                            || !ValneVo.ListEquals(curAddWrap1.auditLog.acctidList, curAddWrap2.auditLog.acctidList)
                            )
                            continue;

                        // Differing descriptions are joined with a comma, for example "A" and "B"
                        // give "A, B". An empty first description gives just "B", and an empty
                        // second one leaves the first unchanged.
                        if (!Object.Equals(curAddWrap1.auditLog.description, curAddWrap2.auditLog.description) && !String.IsNullOrEmpty(curAddWrap2.auditLog.description))
                        {
                            StringBuilder sbDesc = new StringBuilder();
                            if (!String.IsNullOrEmpty(curAddWrap1.auditLog.description))
                                sbDesc.Append(curAddWrap1.auditLog.description);
                            if (sbDesc.Length > 0) sbDesc.Append(", ");
                            sbDesc.Append(curAddWrap2.auditLog.description);
                            curAddWrap1.auditLog.description = sbDesc.ToString();
                        }
                        // Entry k's sub types are folded into entry j before entry k is removed,
                        // so none of them are lost.
                        ValneVo.AddValuesFromOther(ref curAddWrap1.auditLog.subDataTypeList, curAddWrap2.auditLog.subDataTypeList);
                        ValneVo.RemoveAt(addWrapList, k);
                    }
                }
            }
        }
        #endregion
        #region Small
        [Serializable]
        public class Small
        {
            /// <summary>
            /// One shared int ArrayPool, handed to the list-to-array helpers in convertFrom.
            /// </summary>
            private static System.Buffers.ArrayPool<int> intArrayPool = System.Buffers.ArrayPool<int>.Shared;

            /// <summary>
            /// XmlIgnore keeps every field of Small out of XmlSerializer output.
            /// </summary>
            [XmlIgnore]
            public DateTime date;
            [XmlIgnore]
            public int acctid;
            [XmlIgnore]
            public int empid;
            [XmlIgnore]
            public String computerName;
            [XmlIgnore]
            public int dataType;
            [XmlIgnore]
            public int[] dataTypeArr;
            [XmlIgnore]
            public int[] subDataTypeArr;
            [XmlIgnore]
            public int actionType;
            [XmlIgnore]
            public int[] acctidArr;
            [XmlIgnore]
            public bool allPatients;

            public Small() { }

            /// <summary>
            /// Returns null when logging is disabled, the item is null or the item has no date.
            /// Small.date is a non-nullable DateTime and needs a value. Enum fields are stored as
            /// their int values.
            /// </summary>
            public static AuditLog_RecordAction.Small convertFrom(AuditLog_RecordAction item)
            {
                if (!AuditLog_Status.auditLogIsEnabled() || item == null || !item.date.HasValue) return null;

                AuditLog_RecordAction.Small temp = new Small();
                temp.date = item.date.Value;
                temp.acctid = item.acctid;
                temp.empid = item.empid;
                temp.computerName = item.computerName;
                temp.dataType = (int)item.dataType;
                temp.dataTypeArr = MeldeVo.GetIntArrFromList(item.dataTypeList, Small.intArrayPool);
                temp.subDataTypeArr = MeldeVo.GetIntArrFromList(item.subDataTypeList, Small.intArrayPool);
                temp.actionType = (int)item.actionType;
                temp.acctidArr = ValneVo.ToArray(item.acctidList, Small.intArrayPool);
                temp.allPatients = item.allPatients;
                return temp;
            }

            /// <summary>
            /// Holds the comparer built by CompareDate. It stays null until the first call.
            /// </summary>
            [NonSerialized]
            [XmlIgnore]
            private static System.Collections.Generic.IComparer<AuditLog_RecordAction.Small> DateComparer = null;
            /// <summary>
            /// Creates the comparer on the first call and returns the same instance on later calls.
            /// </summary>
            public static System.Collections.Generic.IComparer<AuditLog_RecordAction.Small> CompareDate()
            {
                if (DateComparer == null) { DateComparer = new ComparerClasses.CompareDate(); }
                return DateComparer;
            }
            public class ComparerClasses
            {
                public class CompareDate : System.Collections.Generic.IComparer<AuditLog_RecordAction.Small>
                {
                    public int Compare(AuditLog_RecordAction.Small a, AuditLog_RecordAction.Small b) { return CompareStatic(a, b); }
                    public static int CompareStatic(AuditLog_RecordAction.Small a, AuditLog_RecordAction.Small b)
                    {
                        // Orders snapshots by date alone, so snapshots with equal dates compare as
                        // 0 whatever their other fields.
                        return a.date.CompareTo(b.date);
                    }
                }
            }
        }
        #endregion
        #region ListContainer
        public partial class ListContainer<T> : NORMETOObjectListContainer<T> where T : AuditLog_RecordAction, new()
        {
            public ListContainer() : base() { }

            /// <summary>
            /// Adapts single-value filters to the list-based select2. Every other argument is
            /// passed through unchanged, except for the constant false inserted after
            /// incrementCount.
            /// </summary>
            public bool select(SqlColumnCollection colColl, long? tableNumber, long? id, long? prevTableNumber, long? prevId, int? incrementCount, int? acctid, int? empid, long? dataId, long? dataId2, long? dataId3, DateTime? dataDate, List<DataActionType> dataActionTypeList
                , DataType? dataType, SubDataType? subDataType, bool? changeToUserPriv, DateTime? startDate, DateTime? endDate, SqlQueryCondition.Operator endDateOperator, bool? containsData
                , bool orderByIdDesc, int? limit, normeto.opti.utilities.ThreadWrapper bwWrap
            )
            {
                // An acctid of 0 or more becomes a one-item list, while a missing or negative
                // acctid leaves the list null. A missing dataDate likewise leaves dataDateList
                // null.
                List<int> acctidList = null;
                if (acctid.HasValue && acctid.Value > -1) ValneVo.Add(ref acctidList, acctid.Value);
                List<DateTime> dataDateList = null;
                if (dataDate.HasValue) ValneVo.Add(ref dataDateList, dataDate.Value);

                return this.select2(colColl, tableNumber, id, prevTableNumber, prevId, incrementCount, false, acctidList, empid, dataId, dataId2, dataId3, dataDateList, dataActionTypeList
                    , dataType, subDataType, changeToUserPriv, startDate, endDate, endDateOperator, containsData
                    , orderByIdDesc, limit, bwWrap
                );
            }
        }
        #endregion
    }
}
