/*
 * Holds one clinical data item (concept id, raw value, codes, dates, negation and data type)
 * together with links to its parent data, to child wrappers and, for copies, to the original it
 * was copied from. Ids are handed out from a counter the caller owns and passes by ref, so every
 * constructor or clone that assigns an id advances that counter. There are two copy paths. Clone
 * runs field values through BasicUtilities without assigning an id. clone/clone2 takes a new id,
 * shares most values by reference and registers the copy in two sorted copy lists on the root
 * original. Import flags are rolled up from child wrappers by refreshImportStatus before
 * getImportStatusFromList counts them. Lazily cached comparers order wrappers by id, data type,
 * code and dates for sorted-list insertion and lookup.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

namespace normeto.libs.CQM
{
    using opti.utilities;
    using VelteRix;

    /// <summary>
    /// fid:     QDM ConceptId property
    /// data:    QDM Value property (original data value). Most of cases, the DataTypeStr is string such as Tobacco Use Not Documented
    ///          Data type with numeric value such as HbA1c in Lab orders. not data value, the DataTypeStr is still string such as "Hemoglobin A1c Vacular/Venous Specimen" 
    /// codes:    QDM Code property
    /// dataType: Wrapper of data maintenance - Patient data/Orders data => detail usage is based on CQM data info in EPICCQM library project.
    /// entryDate:QDM EntryDate property
    /// startDate:QDM StartDate property, maybe without yet
    /// endDate:  QDM EndDate property, maybe without yet
    /// </summary>
    [Serializable()]
    public class DataWrapper : ICloneable_Custom, ICloneable
    {
        /// <summary>
        /// Null until a constructor with setId true or clone2 draws a value from the caller's
        /// counter; CompareId sorts wrappers with a null id before all others.
        /// </summary>
        public long? id;
        /// <summary>
        /// Copied by reference in clone2 but not copied at all by Clone(object, bool), so a Clone
        /// target keeps its own parent.
        /// </summary>
        public object parent;
        public object parentData;
        public object parentData2; // The dataWrap had been added into existed list of other data - the start of data will be changed. But the copied data should be able to check its parent

        /// <summary>
        /// Copied as a plain value by both copy paths; nothing else in this class reads it.
        /// </summary>
        public int? fid;
        /// <summary>
        /// getValueStr renders this only when it is a string, char or DateTime; any other type
        /// gives an empty string.
        /// </summary>
        public object data;
        /// <summary>
        /// Read through the Code property by the code-based comparers and by ToString, which prints
        /// its CodeStr and ValueSet.
        /// </summary>
        protected Code code;
        /// <summary>
        /// 0. translationCodeList are converted by MAT service with same data time value. So for MAT data, change it at first time with data time for exporting EpicDataList
        /// </summary>
        public List<Code> translationCodeList;
        protected Code valueCode;
        /// <summary>
        /// 0. Value selection - translation codes are exported as Value Value in value node, because our loading is treat value code as translation code of itself
        /// </summary>
        public List<Code> translationValueCodeList;
        /// <summary>
        /// Copied by Clone(object, bool) only; clone2 leaves it at false on the new instance.
        /// </summary>
        public bool codesCodeSystemOverride;

        // DataWrap values
        public bool? boolValue;
        /// <summary>
        /// clone2 shares this object with the copy, so changing its contents through one wrapper
        /// shows in the other; Clone passes it through BasicUtilities.clone instead.
        /// </summary>
        public NumericValue numericValue;
        /// <summary>
        /// Notice: This is used to save other values with numeric value.
        /// </summary>
        public List<NumericValue> numericValueList;
        public List<StringValue> stringValueList;

        /// <summary>
        /// Primary sort key of most comparers, compared by the enum's integer value; DataTypeStr
        /// returns an empty string when it is null.
        /// </summary>
        public EnumTypes_CQM.DataType? dataType;
        public DateTime? entryDate;
        public DateTime? startDate;
        public DateTime? endDate;
        /// <summary>
        /// Built from startDate and endDate only in the full constructor; assigning startDate or
        /// endDate afterwards does not change it.
        /// </summary>
        public DateTimeStartEnd dateTimeStartEnd;

        public EnumTypes_CQM.QrdaCat1EntryType? entryType;
        /// <summary>
        /// Negation state and its value set id and name are copied as plain values by both copy
        /// paths.
        /// </summary>
        public bool negation;
        public string negationValueSet;
        public string negationValueSetName;

        /// <summary>
        /// clone2 shares the same list instance with the copy instead of building a new list.
        /// </summary>
        public List<long> matchingIdList;

        /// <summary>
        /// Filled on first demand by getGuid; every constructor calls getGuid, so a new wrapper has
        /// a value before any clone copies guid over it.
        /// </summary>
        private string guid;
        /// <summary>
        /// Child wrappers: resetImportStatusForList recurses into them, refreshImportStatus
        /// combines their flags into this one, and clone2 shares the list instance with the copy.
        /// </summary>
        public List<DataWrapper> dataWrapListIdSorted;
        public List<DataWrapper> dataWrapListDataTypeIdSorted;
        public bool dataWrapListDateTypeCodeDate3Sorted_set;
        public List<DataWrapper> dataWrapListDateTypeCodeDate3Sorted;
        /// <summary>
        /// Based on concept measure population level
        /// </summary>
        public List<Fullfillment> fullfillmentList;
        /// <summary>
        /// Each entry pairs a condition with pass results; refresh2 removes entries whose
        /// DataCondition no longer lists this wrapper by id.
        /// </summary>
        public List<LogicMatchingWrapper> logicMatchingWrapList;
        /// <summary>
        /// Mark as it didn't pass all conditions
        /// </summary>
        public bool notTriggered;
        /// <summary>
        /// 20171214 - Assigned by creation
        /// </summary>
        public bool ignorePlaceDataInMainCqmStandard;
        /// <summary>
        /// Only used for FilteredDataWrapGroup for now
        /// </summary>
        public bool ignore;

        /// <summary>
        /// When it is a copy, it contains original
        /// </summary>
        public DataWrapper original;
        /// <summary>
        /// When it is a copy, it is null <br/>
        /// When it is an original, it contains all copies of itself. 
        /// </summary>
        public List<DataWrapper> copyDataWrapListIdSorted;
        /// <summary>
        /// Holds the same copies as copyDataWrapListIdSorted, ordered by data type and then id;
        /// ToString prints its count as CopyCount.
        /// </summary>
        public List<DataWrapper> copyDataWrapListDataTypeIdSorted;

        /// <summary>
        /// Set only through Selected or copying; getImportStatusFromList counts it and uses it to
        /// detect import errors.
        /// </summary>
        private bool selected;
        /// <summary>
        /// The IsDuplicate and Imported setters keep this flag and imported from both being set
        /// true, but resetImportStatusForList and refreshImportStatus write the fields directly and
        /// bypass that rule.
        /// </summary>
        private bool isDuplicate;
        private bool imported;

        /// <summary>
        /// Read only by ErrorMsg, which exposes its message just for fatal errors.
        /// </summary>
        public NORMETOErrorTracker errorTracker;

        // Since comparers might be called by NHibernate, mark it with NonSerialized
        [NonSerialized]
        private static IComparer<DataWrapper> IdComparer;
        [NonSerialized]
        private static IComparer<DataWrapper> DataTypeComparer;
        [NonSerialized]
        private static IComparer<DataWrapper> StartDateTimeComparer;
        [NonSerialized]
        private static IComparer<DataWrapper> StartDateComparer;
        [NonSerialized]
        private static IComparer<DataWrapper> EndDateTimeComparer;
        [NonSerialized]
        private static IComparer<DataWrapper> DataTypeAndIdComparer;
        [NonSerialized]
        private static IComparer<DataWrapper> DataTypeAndCodeAndDateTimeComparer;
        [NonSerialized]
        private static IComparer<DataWrapper> DataTypeAndCodeAndDateTime2Comparer;
        [NonSerialized]
        private static IComparer<DataWrapper> DataTypeAndCodeAndDateTime3Comparer;
        [NonSerialized]
        private static IComparer<DataWrapper> StartDateAndDataTypeAndCodeComparer;

        /// <summary>
        /// Plain accessors over the protected fields, which subclasses can also reach directly.
        /// </summary>
        public Code Code { get { return code; }  set { code = value; } }
        public Code ValueCode { get { return valueCode; }  set { valueCode = value; } }

        /// <summary>
        /// The getter never returns null or empty, because getGuid regenerates when guid is empty;
        /// setting null or empty makes the next read produce a new value.
        /// </summary>
        public string Guid { get { return getGuid(); } set { guid = value; } }

        public bool Selected { get { return selected; } set { selected = value; } }

        /// <summary>
        /// Empty string for a null data type, otherwise the enum's description from MeldeVo.
        /// </summary>
        public string DataTypeStr
        {
            get
            {
                if (dataType == null) return string.Empty;
                else return MeldeVo.GetEnumDescription(dataType.Value);
            }
        }

        public string ValueStr
        {
            get { return getValueStr(); }
        }

        /// <summary>
        /// The "hh" pattern is a 12-hour clock with an AM/PM marker, so 14:30 shows as 02:30:00 PM;
        /// ToString and getValueStr use the same pattern.
        /// </summary>
        public string StartDateStr
        {
            get
            {
                if (startDate == null) return string.Empty;
                else return startDate.Value.ToString("yyyy/MM/dd hh:mm:ss tt");
            }
        }
        public string EndDateStr
        {
            get
            {
                if (endDate == null) return string.Empty;
                else return endDate.Value.ToString("yyyy/MM/dd hh:mm:ss tt");
            }
        }

        /// <summary>
        /// The setter drops a true value while imported is set, so an imported wrapper cannot
        /// become a duplicate through this property, while setting false always works.
        /// </summary>
        public bool IsDuplicate
        {
            get
            {
                return isDuplicate;
            }
            set
            {
                // 20180521: Temp fix: block from set duplicate flag
                if (imported & value) return;
                isDuplicate = value;
            }
        }
        /// <summary>
        /// Setting true clears isDuplicate first: with isDuplicate true, Imported = true leaves
        /// isDuplicate false and imported true; setting false leaves isDuplicate untouched.
        /// </summary>
        public bool Imported
        {
            get { return imported; }
            set
            {
                if (isDuplicate & value) isDuplicate = false;
                imported = value;
            }
        }

        /// <summary>
        /// Returns the tracker's message only when a tracker exists, it reports a fatal error and
        /// its message is not empty; in every other case the result is null.
        /// </summary>
        public string ErrorMsg
        {
            get
            {
                if (errorTracker != null && errorTracker.ContainsFatalError && !string.IsNullOrEmpty(errorTracker.ErrorMsg)) return errorTracker.ErrorMsg;
                else return null;
            }
        }

        /// <summary>
        /// Creates the guid eagerly, so copies made from this constructor carry their own guid
        /// unless it is overwritten.
        /// </summary>
        public DataWrapper()
        {
            getGuid();
        }

        /// <summary>
        /// With setId false the id stays null and lastId is left unchanged.
        /// </summary>
        public DataWrapper(bool setId, ref long lastId)
        {
            if (setId) id = getNextId(ref lastId);
            getGuid();
        }

        /// <summary>
        /// Always consumes one id through this(true, ref lastId), which runs before the field
        /// assignments below.
        /// </summary>
        public DataWrapper(object parent, object parentData, int? fid, object data, Code code, bool? boolValue, NumericValue numericValue, EnumTypes_CQM.DataType? dataType, DateTime? entryDate, DateTime? startDate, DateTime? endDate, ref long lastId) : this(true, ref lastId)
        {
            this.parent = parent;
            this.parentData = parentData;
            this.fid = fid;
            this.data = data;
            this.Code = code;
            this.boolValue = boolValue;
            this.numericValue = numericValue;
            this.dataType = dataType;
            this.entryDate = entryDate;
            this.startDate = startDate;
            this.endDate = endDate;
            // Pairs the start and end values passed in; either may be null.
            this.dateTimeStartEnd = new DateTimeStartEnd(startDate, endDate);
        }

        /// <summary>
        /// Post-increment returns the current counter and then advances it: with lastId 5 the
        /// result is 5 and lastId becomes 6, so lastId always holds the next id to hand out.
        /// </summary>
        public static long getNextId(ref long lastId)
        {
            return lastId++;
        }

        /// <summary>
        /// Copy with partial false: the first two flags passed to BasicUtilities are false and the
        /// list flag !partial is true.
        /// </summary>
        public object Clone()
        {
            var clone = new DataWrapper();
            Clone(clone, false);
            return clone;
        }

        public object Clone(bool partial)
        {
            var clone = new DataWrapper();
            Clone(clone, partial);
            return clone;
        }

        /// <summary>
        /// Returns silently when the target is null or not a DataWrapper. id, parent, child lists,
        /// logicMatchingWrapList, errorTracker and isDuplicate are not written, so the target keeps
        /// its own values for them.
        /// </summary>
        public void Clone(object clone, bool partial)
        {
            if (clone == null || !(clone is DataWrapper)) return;
            var clone_type = (DataWrapper)clone;

            clone_type.parentData = (object) BasicUtilities.clone(parentData, partial, partial, null);
            clone_type.parentData2 = (object) BasicUtilities.clone(parentData2, partial, partial, null);
            clone_type.fid = fid;
            clone_type.data = (object) BasicUtilities.clone(data, partial, partial, null);
            clone_type.code = (Code) BasicUtilities.clone(code, partial, partial, null);
            // cloneList takes !partial as its third argument, so that argument is true exactly
            // when the other flags are false.
            clone_type.translationCodeList = (List<Code>) BasicUtilities.cloneList(translationCodeList, partial, !partial, partial, null);
            clone_type.valueCode = (Code) BasicUtilities.clone(valueCode, partial, partial, null);
            clone_type.translationValueCodeList = (List<Code>) BasicUtilities.cloneList(translationValueCodeList, partial, !partial, partial, null);
            clone_type.codesCodeSystemOverride = codesCodeSystemOverride;
            clone_type.boolValue = boolValue;
            clone_type.numericValue = (NumericValue) BasicUtilities.clone(numericValue, partial, partial, null);
            clone_type.numericValueList = (List<NumericValue>) BasicUtilities.cloneList(numericValueList, partial, !partial, partial, null);
            clone_type.stringValueList = (List<StringValue>) BasicUtilities.cloneList(stringValueList, partial, !partial, partial, null);
            clone_type.dataType = dataType;
            clone_type.entryDate = entryDate;
            clone_type.startDate = startDate;
            clone_type.endDate = endDate;
            clone_type.dateTimeStartEnd = (DateTimeStartEnd) BasicUtilities.clone(dateTimeStartEnd, partial, partial, null);
            clone_type.entryType = entryType;
            clone_type.negation = negation;
            clone_type.negationValueSet = negationValueSet;
            clone_type.negationValueSetName = negationValueSetName;
            clone_type.matchingIdList = (List<long>) BasicUtilities.cloneList(matchingIdList, partial, !partial, partial, null);
            // Overwrites the guid the target's constructor generated, so the copy shares the
            // source's guid.
            clone_type.guid = guid;
            clone_type.fullfillmentList = (List<Fullfillment>) BasicUtilities.cloneList(fullfillmentList, partial, !partial, partial, null);
            clone_type.notTriggered = notTriggered;
            clone_type.ignorePlaceDataInMainCqmStandard = ignorePlaceDataInMainCqmStandard;
            clone_type.ignore = ignore;
            // original goes through BasicUtilities.clone like the other object fields, unlike
            // clone2, which points the copy at the existing original instance.
            clone_type.original = (DataWrapper) BasicUtilities.clone(original, partial, partial, null);
            clone_type.copyDataWrapListIdSorted = (List<DataWrapper>) BasicUtilities.cloneList(copyDataWrapListIdSorted, partial, !partial, partial, null);
            clone_type.copyDataWrapListDataTypeIdSorted = (List<DataWrapper>) BasicUtilities.cloneList(copyDataWrapListDataTypeIdSorted, partial, !partial, partial, null);
            clone_type.selected = selected;
            clone_type.imported = imported;
        }

        /// <summary>
        /// One-line summary with NULL for each missing part; IsOriginal is Yes whenever original is
        /// null, including wrappers that were never copied.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("DataType: ");
            if (dataType != null) sb.Append(MeldeVo.GetEnumDescription(dataType.Value));
            else sb.Append("NULL");
            sb.Append(", ID: ");
            if (id != null) sb.Append(id.Value);
            else sb.Append("NULL");
            sb.Append(", StartDate: ");
            if (startDate != null) sb.Append(startDate.Value.ToString("yyyy/MM/dd hh:mm:ss tt"));
            else sb.Append("NULL");
            sb.Append(", EndDate: ");
            if (endDate != null) sb.Append(endDate.Value.ToString("yyyy/MM/dd hh:mm:ss tt"));
            else sb.Append("NULL");
            sb.Append(", ParentData.Type: ");
            if (parentData != null) sb.Append(parentData.GetType().Name);
            else sb.Append("NULL");
            sb.Append(", Code: ");
            if (code != null && !string.IsNullOrEmpty(code.CodeStr)) sb.Append(code.CodeStr);
            else sb.Append("NULL");
            sb.Append(", ValueSet: ");
            if (code != null && !string.IsNullOrEmpty(code.ValueSet)) sb.Append(code.ValueSet);
            else sb.Append("NULL");
            sb.Append(", IsOriginal: ").Append(original == null ? "Yes" : "No");
            sb.Append(", CopyCount: ").Append(ValneVo.getCount(copyDataWrapListDataTypeIdSorted));
            return sb.ToString();
        }

        /// <summary>
        /// Defaults codeCopy to true, so the copy is linked to and registered with its original.
        /// </summary>
        public DataWrapper clone(bool cloneGuid, ref long lastId)
        {
            return clone(cloneGuid, true, ref lastId);
        }

        /// <summary>
        /// Subclasses override initInstance and clone2 so this method returns their own type and
        /// copies their extra fields.
        /// </summary>
        public DataWrapper clone(bool cloneGuid, bool codeCopy, ref long lastId)
        {
            var clone = initInstance();
            clone2(clone, cloneGuid, codeCopy, ref lastId);
            return clone;
        }

        protected virtual DataWrapper initInstance()
        {
            return new DataWrapper();
        }

        /// <summary>
        /// Always draws a new id from lastId. parent, parentData, data, values, dates, matching ids
        /// and fullfillmentList are shared by reference, while Code, ValueCode and both translation
        /// lists are passed through BasicUtilities with true flags.
        /// </summary>
        protected virtual void clone2(DataWrapper clone, bool cloneGuid, bool codeCopy, ref long lastId)
        {
            clone.id = getNextId(ref lastId);
            clone.parent = parent;
            clone.parentData = parentData;
            // Copy data type
            clone.fid = fid;
            clone.data = data;
            clone.Code = (Code) BasicUtilities.clone(this.Code, true, true, null);
            clone.translationCodeList = (List<Code>) BasicUtilities.cloneList(translationCodeList, true, false, true, null);
            clone.ValueCode = (Code) BasicUtilities.clone(ValueCode, true, true, null);
            clone.translationValueCodeList = (List<Code>) BasicUtilities.cloneList(translationValueCodeList, true, false, true, null);
            clone.boolValue = boolValue;
            clone.numericValue = numericValue;
            clone.numericValueList = numericValueList;
            clone.stringValueList = stringValueList;
            clone.dataType = dataType;
            clone.entryDate = entryDate;
            clone.startDate = startDate;
            clone.endDate = endDate;
            clone.dateTimeStartEnd = dateTimeStartEnd;
            clone.entryType = entryType;
            clone.negation = negation;
            clone.negationValueSet = negationValueSet;
            clone.negationValueSetName = negationValueSetName;
            // Copy matching id list
            clone.matchingIdList = matchingIdList;
            // Copy guid
            if (cloneGuid) clone.guid = guid;
            clone.fullfillmentList = fullfillmentList;
            clone.notTriggered = notTriggered;
            clone.ignorePlaceDataInMainCqmStandard = ignorePlaceDataInMainCqmStandard;

            // Set original for the clone, so the clone could know its original
            if (codeCopy)
            {
                if (original == null) clone.original = this;
                else clone.original = original;

                // Both lists gain the same copy: one kept in id order and one in data type and id
                // order, matching CompareId and CompareDataTypeAndId.
                ValneVo.InsertIntoSortedList(ref clone.original.copyDataWrapListIdSorted, clone, CompareId());
                ValneVo.InsertIntoSortedList(ref clone.original.copyDataWrapListDataTypeIdSorted, clone, CompareDataTypeAndId());
            }
            // imported and isDuplicate are not copied, so the copy starts with both false.
            clone.selected = this.
                selected;
            // The copy shares the child list instances, so adding to or removing from them affects
            // both wrappers.
            clone.dataWrapListIdSorted = dataWrapListIdSorted;
            clone.dataWrapListDataTypeIdSorted = dataWrapListDataTypeIdSorted;
        }

        /// <summary>
        /// Lightweight copy with the same id, data type and start date, enough for the id, data
        /// type and start-date comparers; it takes no new id and gets its own guid.
        /// </summary>
        public DataWrapper clone_custom_1()
        {
            var clone = new DataWrapper();
            // Copy id
            clone.id = id;
            // Copy data type
            clone.dataType = dataType;
            // startDate data
            clone.startDate = startDate;

            return clone;
        }

        /// <summary>
        /// Lazily creates a new GUID string and stores it, so later calls return the same value.
        /// </summary>
        private string getGuid()
        {
            if (string.IsNullOrEmpty(guid)) guid = System.Guid.NewGuid().ToString();
            return guid;
        }

        /// <summary>
        /// Clears both flags through the fields, not the setters, then recurses into each item's
        /// child list; a null or empty list ends the recursion.
        /// </summary>
        public static void resetImportStatusForList(List<DataWrapper> list)
        {
            if (!ValneVo.NotNullOrEmpty(list)) return;
            foreach (var dataWrap in list)
            {
                dataWrap.isDuplicate = false;
                dataWrap.imported = false;
                resetImportStatusForList(dataWrap.dataWrapListIdSorted);
            }
        }

        /// <summary>
        /// Walks backwards so RemoveAt does not shift entries that are still to be visited. Entries
        /// whose condition is not a DataCondition are kept.
        /// </summary>
        public void refresh2()
        {
            if (!ValneVo.NotNullOrEmpty(logicMatchingWrapList)) return;
            for (int j = logicMatchingWrapList.Count - 1; j >= 0; j--)
            {
                var logicMatchingWrap = logicMatchingWrapList[j];
                if (logicMatchingWrap.condition == null || !(logicMatchingWrap.condition is DataCondition)) continue;
                var dataCondition = (DataCondition)logicMatchingWrap.condition;

                // Matches by id through CompareId, so any wrapper in the condition's list with the
                // same id keeps the entry.
                var dataWrapTemp = ValneVo.SearchList_GetFirstMatching(this, dataCondition.dataWrapListIdSorted, CompareId());
                if (dataWrapTemp != null) continue;
                /// When the data has been deleted... needn't write it in the data
                ValneVo.RemoveAt(logicMatchingWrapList, j);
            }
        }

        /// <summary>
        /// Applies refresh2 to each wrapper; a null or empty list does nothing.
        /// </summary>
        public static void refreshListOf2(List<DataWrapper> dataWrapList)
        {
            if (!ValneVo.NotNullOrEmpty(dataWrapList)) return;
            foreach (var dataWrap in dataWrapList) dataWrap.refresh2();
        }


        /// <summary>
        /// All counts are zeroed before the empty-list check, so a null or empty list yields four
        /// zeros.
        /// </summary>
        public static void getImportStatusFromList(List<DataWrapper> list,
            out long selectedCount, out long importedCount, out long importErrorCount, out long duplicateCount)
        {
            selectedCount = 0;
            importedCount = 0;
            importErrorCount = 0;
            duplicateCount = 0;
            if (!ValneVo.NotNullOrEmpty(list)) return;
            foreach (var dataWrap in list)
            {
                // Refreshes first so a parent's flags reflect its children before counting;
                // ignored wrappers are refreshed but not counted.
                dataWrap.refreshImportStatus();
                if (dataWrap.ignore) continue;

                if (dataWrap.selected) selectedCount++;
                if (dataWrap.imported) importedCount++;
                // An import error is selected but neither imported nor duplicate: selected, not
                // imported, not duplicate counts in selectedCount and importErrorCount; selected
                // and imported counts in selectedCount and importedCount.
                if (dataWrap.selected && !dataWrap.imported && !dataWrap.IsDuplicate) importErrorCount++;
                if (dataWrap.IsDuplicate) duplicateCount++;
            }
        }

        /// <summary>
        /// Public form that updates the stored flags and discards the combined values.
        /// </summary>
        public void refreshImportStatus()
        {
            bool? imported, isDuplicate;
            refreshImportStatus(out imported, out isDuplicate);
        }
        /// <summary>
        /// A wrapper with no children reports its own flags. Otherwise the children are combined so
        /// that any false wins over true: children reporting imported true and false give false.
        /// </summary>
        private void refreshImportStatus(out bool? imported, out bool? isDuplicate)
        {
            imported = null;
            isDuplicate = null;
            if (!ValneVo.NotNullOrEmpty(dataWrapListIdSorted))
            {
                imported = this.imported;
                isDuplicate = this.isDuplicate;
            }
            else
            {
                foreach (var dataWrap in dataWrapListIdSorted)
                {
                    // Tests this wrapper's own ignore flag, so an ignored parent skips every
                    // child, leaves both results null and keeps its stored flags.
                    if (ignore) continue;
                    bool? importedTmp, isDuplicateTmp;
                    dataWrap.refreshImportStatus(out importedTmp, out isDuplicateTmp);
                    // First takes the child's recursive result, then its stored field, so a false
                    // from either source sets the combined value to false.
                    if (importedTmp != null && (imported == null || !importedTmp.Value)) imported = importedTmp;
                    if (isDuplicateTmp != null && (isDuplicate == null || !isDuplicateTmp.Value)) isDuplicate = isDuplicateTmp;
                    if (imported == null || !dataWrap.imported) imported = dataWrap.imported;
                    if (isDuplicate == null || !dataWrap.isDuplicate) isDuplicate = dataWrap.isDuplicate;
                }
                // Only a false result is written back; when every child reports true, the parent's
                // stored flags are left as they were.
                if (imported != null && !imported.Value) this.imported = imported.Value;
                if (isDuplicate != null && !isDuplicate.Value) this.isDuplicate = isDuplicate.Value;
            }
        }

        /// <summary>
        /// A null data, or a type other than string, char or DateTime, gives an empty string.
        /// </summary>
        public string getValueStr()
        {
            StringBuilder sb = new StringBuilder();
            if (data != null)
            {
                if (data is string)
                {
                    string str = (string)data;
                    sb.Append(str);
                }
                else if (data is char)
                {
                    char ch = (char)data;
                    sb.Append(ch);
                }
                else if (data is DateTime)
                {
                    DateTime dt = (DateTime)data;
                    sb.Append(dt.ToString("yyyy/MM/dd hh:mm:ss tt"));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Each accessor creates its comparer on first use and returns the cached instance on later
        /// calls.
        /// </summary>
        public static IComparer<DataWrapper> CompareId()
        {
            if (IdComparer == null) IdComparer = new ComparerClasses.CompareId();
            return IdComparer;
        }
        public static IComparer<DataWrapper> CompareDataType()
        {
            if (DataTypeComparer == null) DataTypeComparer = new ComparerClasses.CompareDataType();
            return DataTypeComparer;
        }
        public static IComparer<DataWrapper> CompareStartDateTime()
        {
            if (StartDateTimeComparer == null) StartDateTimeComparer = new ComparerClasses.CompareStartDateTime();
            return StartDateTimeComparer;
        }
        public static IComparer<DataWrapper> CompareStartDate()
        {
            if (StartDateComparer == null) StartDateComparer = new ComparerClasses.CompareStartDate();
            return StartDateComparer;
        }
        public static IComparer<DataWrapper> CompareEndDateTime()
        {
            if (EndDateTimeComparer == null) EndDateTimeComparer = new ComparerClasses.CompareEndDateTime();
            return EndDateTimeComparer;
        }
        public static IComparer<DataWrapper> CompareDataTypeAndId()
        {
            if (DataTypeAndIdComparer == null) DataTypeAndIdComparer = new ComparerClasses.CompareDataTypeAndId();
            return DataTypeAndIdComparer;
        }
        public static IComparer<DataWrapper> CompareDataTypeAndCodeAndDateTime()
        {
            if (DataTypeAndCodeAndDateTimeComparer == null) DataTypeAndCodeAndDateTimeComparer = new ComparerClasses.CompareDataTypeAndCodeAndDateTime();
            return DataTypeAndCodeAndDateTimeComparer;
        }
        public static IComparer<DataWrapper> CompareDataTypeAndCodeAndDateTime2()
        {
            if (DataTypeAndCodeAndDateTime2Comparer == null) DataTypeAndCodeAndDateTime2Comparer = new ComparerClasses.CompareDataTypeAndCodeAndDateTime2();
            return DataTypeAndCodeAndDateTime2Comparer;
        }
        public static IComparer<DataWrapper> CompareDataTypeAndCodeAndDateTime3()
        {
            if (DataTypeAndCodeAndDateTime3Comparer == null) DataTypeAndCodeAndDateTime3Comparer = new ComparerClasses.CompareDataTypeAndCodeAndDateTime3();
            return DataTypeAndCodeAndDateTime3Comparer;
        }
        public static IComparer<DataWrapper> CompareStartDateAndDataTypeAndCode()
        {
            if (StartDateAndDataTypeAndCodeComparer == null) StartDateAndDataTypeAndCodeComparer = new ComparerClasses.CompareStartDateAndDataTypeAndCode();
            return StartDateAndDataTypeAndCodeComparer;
        }
        /// <summary>
        /// Each comparer's instance Compare delegates to a static CompareStatic, so the composite
        /// comparers can chain keys without creating instances.
        /// </summary>
        public class ComparerClasses
        {
            /// <summary>
            /// Compare DataWrapper by its Id
            /// </summary>
            public class CompareId : IComparer<DataWrapper>
            {
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                /// <summary>
                /// Null ids come first: a null id against id 5 gives -1, and two nulls give 0. Both
                /// wrappers must themselves be non-null.
                /// </summary>
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    if (a.id == null)
                    {
                        if (b.id == null) return 0;
                        else return -1;
                    }
                    else
                    {
                        if (b.id == null) return 1;
                        else return NORMETOInt64.CompareNormal().Compare(a.id.Value, b.id.Value);
                    }
                }
            }

            /// <summary>
            /// 1. Use DataType to sorted the DataWrapper
            /// </summary>
            public class CompareDataType : IComparer<DataWrapper>
            {
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                /// <summary>
                /// Orders by the enum's integer value, not by its description; a null type sorts
                /// before any value.
                /// </summary>
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    if (a.dataType == null)
                    {
                        if (b.dataType == null) return 0;
                        else return -1;
                    }
                    else
                    {
                        if (b.dataType == null) return 1;
                        else return NORMETOInt.CompareNormal().Compare((int)a.dataType.Value, (int)b.dataType.Value);
                    }
                }
            }

            /// <summary>
            /// 1. Use startDateTime to sort the DataWrapper
            /// </summary>
            public class CompareStartDateTime : IComparer<DataWrapper>
            {
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                /// <summary>
                /// Null handling of start dates is left to DateTimeHelpers' nullable comparer.
                /// </summary>
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    return DateTimeHelpers.CompareDateTimeNullable().Compare(a.startDate, b.startDate);
                }
            }

            /// <summary>
            /// 1. Use date part of startDate to sort the DataWrapper
            /// </summary>
            public class CompareStartDate : IComparer<DataWrapper>
            {
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                /// <summary>
                /// Uses DateTimeHelpers' date comparer on startDate, unlike CompareStartDateTime,
                /// which uses the date-time comparer.
                /// </summary>
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    return DateTimeHelpers.CompareDateNullable().Compare(a.startDate, b.startDate);
                }
            }

            /// <summary>
            /// 1. Use endDateTime to sort the DataWrapper
            /// </summary>
            public class CompareEndDateTime : IComparer<DataWrapper>
            {
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                /// <summary>
                /// Same as CompareStartDateTime but on endDate.
                /// </summary>
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    return DateTimeHelpers.CompareDateTimeNullable().Compare(a.endDate, b.endDate);
                }
            }

            /// <summary>
            /// 1. Use DataType and id to sort the DataWrapper
            /// </summary>
            public class CompareDataTypeAndId : IComparer<DataWrapper>
            {
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                /// <summary>
                /// Order used for copyDataWrapListDataTypeIdSorted: data type 3 with id 9 sorts
                /// before data type 4 with id 1, and equal types fall back to id.
                /// </summary>
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    var ret = CompareDataType.CompareStatic(a, b);
                    if (ret != 0) return ret;
                    return CompareId.CompareStatic(a, b);
                }
            }

            /// <summary>
            /// 1. Use DataType, code, code system, value set, entryTime, startDateTime and endDateTime to sort the DataWrapper
            /// </summary>
            public class CompareDataTypeAndCodeAndDateTime : IComparer<DataWrapper>
            {
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                /// <summary>
                /// The first non-zero key decides, in the order data type, code, code system, value
                /// set, entry date, start date and end date.
                /// </summary>
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    var ret = CompareDataType.CompareStatic(a, b);
                    if (ret != 0) return ret;
                    ret = Code.ComparerClasses.CompareCode.CompareStatic(a.Code, b.Code);
                    if (ret != 0) return ret;
                    ret = Code.ComparerClasses.CompareCodeSystem.CompareStatic(a.Code, b.Code);
                    if (ret != 0) return ret;
                    ret = Code.ComparerClasses.CompareValueSet.CompareStatic(a.Code, b.Code);
                    if (ret != 0) return ret;
                    ret = DateTimeHelpers.ComparerClasses.CompareDateTimeNullable.CompareStatic(a.entryDate, b.entryDate);
                    if (ret != 0) return ret;
                    ret = DateTimeHelpers.ComparerClasses.CompareDateTimeNullable.CompareStatic(a.startDate, b.startDate);
                    if (ret != 0) return ret;
                    return DateTimeHelpers.ComparerClasses.CompareDateTimeNullable.CompareStatic(a.endDate, b.endDate);
                }
            }

            /// <summary>
            /// 1. Use DataType, code, value set, entryTime, startDateTime and endDateTime to sort the DataWrapper
            /// </summary>
            public class CompareDataTypeAndCodeAndDateTime2 : IComparer<DataWrapper>
            {
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                /// <summary>
                /// Omits code system, so wrappers with the same code and value set in different
                /// code systems are ordered by their dates.
                /// </summary>
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    var ret = CompareDataType.CompareStatic(a, b);
                    if (ret != 0) return ret;
                    ret = Code.ComparerClasses.CompareCode.CompareStatic(a.Code, b.Code);
                    if (ret != 0) return ret;
                    ret = Code.ComparerClasses.CompareValueSet.CompareStatic(a.Code, b.Code);
                    if (ret != 0) return ret;
                    ret = DateTimeHelpers.ComparerClasses.CompareDateTimeNullable.CompareStatic(a.entryDate, b.entryDate);
                    if (ret != 0) return ret;
                    ret = DateTimeHelpers.ComparerClasses.CompareDateTimeNullable.CompareStatic(a.startDate, b.startDate);
                    if (ret != 0) return ret;
                    return DateTimeHelpers.ComparerClasses.CompareDateTimeNullable.CompareStatic(a.endDate, b.endDate);
                }
            }

            /// <summary>
            /// 1. Use DataType, code, code system, entryTime, startDateTime and endDateTime to sort the DataWrapper
            /// </summary>
            public class CompareDataTypeAndCodeAndDateTime3 : IComparer<DataWrapper>
            {
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                /// <summary>
                /// Omits value set, so the same code and code system under different value sets
                /// compare equal unless their dates differ.
                /// </summary>
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    var ret = CompareDataType.CompareStatic(a, b);
                    if (ret != 0) return ret;
                    ret = Code.ComparerClasses.CompareCode.CompareStatic(a.Code, b.Code);
                    if (ret != 0) return ret;
                    ret = Code.ComparerClasses.CompareCodeSystem.CompareStatic(a.Code, b.Code);
                    if (ret != 0) return ret;
                    ret = DateTimeHelpers.ComparerClasses.CompareDateTimeNullable.CompareStatic(a.entryDate, b.entryDate);
                    if (ret != 0) return ret;
                    ret = DateTimeHelpers.ComparerClasses.CompareDateTimeNullable.CompareStatic(a.startDate, b.startDate);
                    if (ret != 0) return ret;
                    return DateTimeHelpers.ComparerClasses.CompareDateTimeNullable.CompareStatic(a.endDate, b.endDate);
                }
            }

            /// <summary>
            /// 1. Use date part of startDate, DataType and Code to sort the DataWrapper
            /// </summary>
            public class CompareStartDateAndDataTypeAndCode : IComparer<DataWrapper>
            {
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                /// <summary>
                /// Start date through CompareStartDate, then data type, then code; wrappers that
                /// tie on all three compare 0 regardless of id.
                /// </summary>
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    var ret = DataWrapper.CompareStartDate().Compare(a, b);
                    if (ret != 0) return ret;
                    ret = DataWrapper.CompareDataType().Compare(a, b);
                    if (ret != 0) return ret;
                    ret = Code.CompareCode().Compare(a.code, b.code);
                    return ret;
                }
            }
        }
    }


    /// <summary>
    /// Pairs a condition with its pass results; DataWrapper keeps these in logicMatchingWrapList,
    /// and refresh2 prunes them.
    /// </summary>
    public class LogicMatchingWrapper : ICloneable_Custom, ICloneable
    {
        public LogicBase condition;
        /// <summary>
        /// Nullable pass results, copied as plain values by Clone and not read anywhere else in
        /// this class.
        /// </summary>
        public bool? fullPass;
        public bool? partialPass;

        // Since comparers might be called by NHibernate, mark it with NonSerialized
        [NonSerialized]
        private static IComparer<LogicMatchingWrapper> IdComparer;

        public LogicMatchingWrapper() { }
        public LogicMatchingWrapper(LogicBase condition)
        {
            this.condition = condition;
        }

        public object Clone()
        {
            var clone = new LogicMatchingWrapper();
            Clone(clone, false);
            return clone;
        }

        public object Clone(bool partial)
        {
            var clone = new LogicMatchingWrapper();
            Clone(clone, partial);
            return clone;
        }

        /// <summary>
        /// Returns silently when the target is not a LogicMatchingWrapper; the condition is passed
        /// through BasicUtilities.clone with the partial flag.
        /// </summary>
        public void Clone(object clone, bool partial)
        {
            if (clone == null || !(clone is LogicMatchingWrapper)) return;
            var clone_type = (LogicMatchingWrapper)clone;

            clone_type.condition = (LogicBase) VelteRix.BasicUtilities.clone(condition, partial, partial, null);
            clone_type.fullPass = fullPass;
            clone_type.partialPass = partialPass;
        }

        /// <summary>
        /// Lazily created and cached like DataWrapper's comparers.
        /// </summary>
        public static IComparer<LogicMatchingWrapper> CompareId()
        {
            if (IdComparer == null) IdComparer = new ComparerClasses.CompareId();
            return IdComparer;
        }
        public class ComparerClasses
        {
            /// <summary>
            /// Compare LogicMatchingWrap by condition
            /// </summary>
            public class CompareId : IComparer<LogicMatchingWrapper>
            {
                public int Compare(LogicMatchingWrapper a, LogicMatchingWrapper b)
                {
                    return CompareStatic(a, b);
                }
                /// <summary>
                /// A null condition sorts first; otherwise ordering is delegated to
                /// LogicBase.CompareId.
                /// </summary>
                public static int CompareStatic(LogicMatchingWrapper a, LogicMatchingWrapper b)
                {
                    if (a.condition == null)
                    {
                        if (b.condition == null) return 0;
                        else return -1;
                    }
                    else
                    {
                        if (b.condition == null) return 1;
                        else return LogicBase.CompareId().Compare(a.condition, b.condition);
                    }
                }
            }
        }
    }
}
