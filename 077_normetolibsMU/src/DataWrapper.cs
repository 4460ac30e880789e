/*
 * Wraps one extracted record (its data type, payload object, codes, dates and account, location
 * and employee ids) so that records of different kinds can be sorted and compared in one list.
 * Clones made with codeCopy register themselves on the root wrapper they came from, in two sorted
 * lists held on that root. The nested comparer classes rank data type, code fields and dates in
 * fixed priority orders, and static accessors hand out one cached instance of each. Display
 * properties turn the type, dates and payload into strings, and the setters keep the duplicate and
 * imported flags from both being true.
 */
using normeto.libs;
using normeto.opti.utilities;
using VelteRix;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace normeto.libs.MU
{
    [Serializable()]
    public class DataWrapper
    {
        // Business Data
        public object parent;
        public object parentData;
        public object parentData2;
        public Nullable<int> acctid;
        public Nullable<int> locid;
        public Nullable<int> empid;
        public Nullable<int> fid;
        /// <summary>
        /// Payload object; getValueStr renders only string, char and DateTime values, so any other
        /// type shows as an empty string.
        /// </summary>
        public object data;
        /// <summary>
        /// Backing field for Code; clone2 passes it through BasicUtilities.clone instead of
        /// assigning it to the copy directly.
        /// </summary>
        protected Code code;
        public List<Code> translationCodeList;
        protected Code valueCode;
        public List<Code> translationValueCodeList;
        public bool codesCodeSystemOverride = false;
        public Nullable<bool> boolValue;
        public Nullable<EnumTypes.DataType> dataType;
        public Nullable<DateTime> entryDate;
        public Nullable<DateTime> mainStartDate;
        public Nullable<DateTime> startDate;
        public Nullable<DateTime> startDate2;
        public Nullable<DateTime> endDate;
        public DateTimeStartEnd dateTimeStartEnd;
        public bool negation;
        public string negationValueSet;
        public string negationValueSetName;
        public List<long> matchingIdList; // Matching ModuleWebServices ID List

        /// <summary>
        /// Root of a copy chain, set by clone2 when codeCopy is true; a copy of a copy gets its
        /// source's own original, so every copy points back to the first wrapper.
        /// </summary>
        public DataWrapper original;
        /// <summary>
        /// On a root wrapper, the clones registered by clone2, placed in CompareId order.
        /// </summary>
        public List<DataWrapper> copyDataWrapListIdSorted;
        /// <summary>
        /// On a root wrapper, the same registered clones placed in data type order, with CompareId
        /// breaking ties.
        /// </summary>
        public List<DataWrapper> copyDataWrapListDataTypeIdSorted;
        /// <summary>
        /// clone2 carries this flag over to the copy, unlike the import flags below.
        /// </summary>
        private bool selected = false; // For UI Only

        // For Import Duplicate;  Don't serialize;  Not included in compare
        private bool isDuplicate = false;
        /// <summary>
        /// The IsDuplicate and Imported setters together keep this flag and isDuplicate from both
        /// being true.
        /// </summary>
        private bool imported = false;

        // For Import Error;  Don't serialize;  Not included in compare
        public NORMETOErrorTracker errorTracker;

        public Code Code
        {
            get
            {
                return this.code;
            }

            set
            {
                this.code = value;
            }
        }

        public Code ValueCode
        {
            get
            {
                return this.valueCode;
            }

            set
            {
                this.valueCode = value;
            }
        }

        public bool Selected
        {
            get
            {
                return this.selected;
            }

            set
            {
                this.selected = value;
            }
        }

        /// <summary>
        /// Empty string when no data type is set; otherwise the text comes from
        /// MeldeVo.GetEnumDescription.
        /// </summary>
        public string DataTypeStr
        {
            get
            {
                if (!this.dataType.HasValue)
                    return string.Empty;
                else
                    return MeldeVo.GetEnumDescription(dataType.Value);
            }
        }

        public string ValueStr
        {
            get
            {
                return this.getValueStr();
            }
        }

        /// <summary>
        /// The "yyyy/MM/dd hh:mm:ss tt" format uses a 12-hour clock with an AM/PM marker, so
        /// 13:05:00 prints as "01:05:00 PM"; in .NET custom formats the '/' is replaced by the
        /// current culture's date separator.
        /// </summary>
        public string StartDateStr
        {
            get
            {
                if (!this.startDate.HasValue)
                    return string.Empty;
                else
                    return this.startDate.Value.ToString("yyyy/MM/dd hh:mm:ss tt");
            }
        }

        /// <summary>
        /// Same format and empty-when-null rule as StartDateStr, applied to endDate.
        /// </summary>
        public string EndDateStr
        {
            get
            {
                if (!this.endDate.HasValue)
                    return string.Empty;
                else
                    return this.endDate.Value.ToString("yyyy/MM/dd hh:mm:ss tt");
            }
        }

        public bool IsDuplicate
        {
            get
            {
                return this.isDuplicate;
            }

            set
            {
                // Marking an imported wrapper as a duplicate is ignored: with imported true,
                // IsDuplicate = true leaves the flag false. Setting false always goes through.
                if (this.imported && value)
                    return;

                this.isDuplicate = value;
            }
        }

        public bool Imported
        {
            get
            {
                return this.imported;
            }

            set
            {
                // Setting Imported to true first clears any duplicate mark. Setting it to false
                // leaves isDuplicate as it was.
                if (this.isDuplicate && value)
                    this.isDuplicate = false;

                this.imported = value;
            }
        }

        public string ErrorMsg
        {
            get
            {
                // The message is returned only when a tracker exists, reports a fatal error and
                // holds non-empty text; in every other case the result is null, never an empty
                // string.
                if (errorTracker != null && errorTracker.ContainsFatalError && !string.IsNullOrEmpty(errorTracker.ErrorMsg))
                    return this.errorTracker.ErrorMsg;
                else
                    return null; // Comparing with String.Empty results in a True as An Error will not have an empty error message
            }
        }

        #region Constructors
        /// <summary>
        /// Used by initInstance and clone_custom_1; every field keeps its default.
        /// </summary>
        public DataWrapper()
        {
        }

        /// <summary>
        /// Sets only the data type, payload, the three ids and the two dates; endDate is optional
        /// and defaults to null.
        /// </summary>
        public DataWrapper(Nullable<EnumTypes.DataType> dataType, object data, Nullable<int> acctid, Nullable<int> locid, Nullable<int> empid, Nullable<DateTime> startDate, Nullable<DateTime> endDate = null)
            : this()
        {
            this.dataType = dataType;
            this.data = data;

            this.acctid = acctid;
            this.locid = locid;
            this.empid = empid;

            this.startDate = startDate;
            this.endDate = endDate;
        }

        //used to ensure that you don't set the ID use ton.clone instead to set id
        public DataWrapper(bool setId)
        {

        }
        #endregion

        /// <summary>
        /// Builds "DataType: …, StartDate: …, ParentData.Type: …, Code: …" with NULL for each
        /// missing part, so a bare wrapper prints "DataType: NULL, StartDate: NULL,
        /// ParentData.Type: NULL, Code: NULL".
        /// </summary>
        public override string ToString()
        {
            StringBuilder toStringValueSb = new StringBuilder();

            toStringValueSb.Append("DataType: ");
            if (this.dataType.HasValue)
                toStringValueSb.Append(MeldeVo.GetEnumDescription(this.dataType.Value));
            else
                toStringValueSb.Append("NULL");

            toStringValueSb.Append(", StartDate: ");
            if (this.startDate.HasValue)
                toStringValueSb.Append(this.startDate.Value.ToString("yyyy/MM/dd hh:mm:ss tt"));
            else
                toStringValueSb.Append("NULL");

            toStringValueSb.Append(", ParentData.Type: ");
            // Only the runtime type name of parentData is printed, not its contents.
            if (this.parentData != null)
                toStringValueSb.Append(this.parentData.GetType().Name);
            else
                toStringValueSb.Append("NULL");

            toStringValueSb.Append(", Code: ");
            // A code whose CodeStr is null or empty also prints as NULL.
            if (this.code != null && !string.IsNullOrEmpty(this.code.CodeStr))
                toStringValueSb.Append(this.code.CodeStr);
            else
                toStringValueSb.Append("NULL");

            return toStringValueSb.ToString();
        }

        /// <summary>
        /// This overload sets codeCopy to true, so the copy is always registered on its root
        /// wrapper.
        /// </summary>
        public DataWrapper clone(bool cloneGuid)
        {
            return clone(cloneGuid, true);
        }

        public DataWrapper clone(bool cloneGuid, bool codeCopy)
        {
            // initInstance and clone2 are virtual, so a subclass overrides both to get a copy of
            // its own type with its extra fields filled.
            DataWrapper clone = this.initInstance();
            this.clone2(clone, cloneGuid, codeCopy);

            return clone;
        }

        protected virtual DataWrapper initInstance()
        {
            return new DataWrapper();
        }

        /// <summary>
        /// Fields not assigned here (parent, parentData2, acctid, locid, empid, mainStartDate,
        /// startDate2, codesCodeSystemOverride, the import flags, errorTracker and the copy lists)
        /// keep their defaults on the clone.
        /// </summary>
        protected virtual void clone2(DataWrapper clone, bool cloneGuid, bool codeCopy)
        {
            clone.parentData = this.parentData;
            clone.fid = this.fid;
            // data and, further down, matchingIdList are assigned rather than copied, so a mutable
            // payload and the id list are shared by source and clone.
            clone.data = this.data;
            // The code and translation lists go through BasicUtilities clone helpers instead of
            // being assigned directly.
            clone.Code = BasicUtilities.clone<Code>(this.Code, true, true);
            clone.translationCodeList = BasicUtilities.cloneList<Code>(this.translationCodeList, true, false, true);
            clone.ValueCode = BasicUtilities.clone<Code>(this.ValueCode, true, true);
            clone.translationValueCodeList = BasicUtilities.cloneList<Code>(this.translationValueCodeList, true, false, true);

            clone.boolValue = this.boolValue;
            clone.dataType = this.dataType;
            clone.entryDate = this.entryDate;
            clone.startDate = this.startDate;
            clone.endDate = this.endDate;

            clone.dateTimeStartEnd = this.dateTimeStartEnd;

            clone.negation = this.negation;
            clone.negationValueSet = this.negationValueSet;
            clone.negationValueSetName = this.negationValueSetName;

            clone.matchingIdList = this.matchingIdList;

            if (codeCopy)
            {
                // If this wrapper is itself a copy, its original is reused, so the chain stays one
                // level deep and every copy lands on the same root.
                if (this.original == null)
                    clone.original = this;
                else
                    clone.original = this.original;

                // The clone is added to both of the root's lists; they are passed by ref so the
                // helper can assign the root's fields itself, and the comparer decides the insert
                // position.
                ValneVo.InsertIntoSortedList(ref clone.original.copyDataWrapListIdSorted, clone, DataWrapper.CompareId());
                ValneVo.InsertIntoSortedList(ref clone.original.copyDataWrapListDataTypeIdSorted, clone, DataWrapper.CompareDataTypeAndId());
            }

            clone.selected = this.selected;
        }

        /// <summary>
        /// Clone Custom #1 - Patient Health Information
        /// </summary>
        public DataWrapper clone_custom_1()
        {
            // Minimal copy holding only the data type and start date: it gets no codes, payload or
            // ids and is not registered with any original.
            DataWrapper clone = new DataWrapper();
            clone.dataType = this.dataType;
            clone.startDate = this.startDate;
            return clone;
        }

        /// <summary>
        /// Returns an empty string when data is null or is not a string, char or DateTime; a
        /// DateTime uses the same 12-hour format as StartDateStr.
        /// </summary>
        public string getValueStr()
        {
            StringBuilder valueSb = new StringBuilder();

            if (this.data != null)
            {
                if (this.data is string)
                {
                    string val = (string)this.data;
                    valueSb.Append(val);
                }
                else if (this.data is Char)
                {
                    Char val = (Char)this.data;
                    valueSb.Append(val);
                }
                else if (this.data is DateTime)
                {
                    DateTime val = (DateTime)this.data;
                    valueSb.Append(val.ToString("yyyy/MM/dd hh:mm:ss tt"));
                }
            }

            return valueSb.ToString();
        }

        #region Compare Methods

        #region Comparer Classes
        /// <summary>
        /// Each comparer's instance Compare forwards to a static CompareStatic, so composite
        /// comparers can call the static form without creating an instance.
        /// </summary>
        public class ComparerClasses
        {
            public class CompareId : IComparer<DataWrapper>
            {
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    return 0;
                }
            }

            public class CompareDataType : IComparer<DataWrapper>
            {
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// A missing data type sorts first (a unset and b set gives -1; both unset gives
                /// 0). Otherwise the enums' underlying ints are compared, so Encounter (0) comes
                /// before MedicationOrder (12).
                /// </summary>
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    if (!a.dataType.HasValue)
                    {
                        if (!b.dataType.HasValue)
                            return 0;
                        else
                            return -1;
                    }
                    else
                    {
                        if (!b.dataType.HasValue)
                            return 1;
                        else
                            return NORMETOInt.CompareNormal().Compare((int)a.dataType.Value, (int)b.dataType.Value);
                    }
                }
            }

            public class CompareStartDateTime : IComparer<DataWrapper>
            {
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Orders by startDate through DateTimeHelpers' nullable date-time comparer; how
                /// nulls rank is decided by that helper.
                /// </summary>
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    return DateTimeHelpers.CompareDateTimeNullable().Compare(a.startDate, b.startDate);
                }
            }

            public class CompareStartDate : IComparer<DataWrapper>
            {
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Same field as CompareStartDateTime, but through DateTimeHelpers' nullable date
                /// comparer instead.
                /// </summary>
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    return DateTimeHelpers.CompareDateNullable().Compare(a.startDate, b.startDate);
                }
            }

            public class CompareEndDateTime : IComparer<DataWrapper>
            {
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Orders by endDate through the same nullable date-time comparer used for start
                /// dates.
                /// </summary>
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    return DateTimeHelpers.CompareDateTimeNullable().Compare(a.endDate, b.endDate);
                }
            }

            public class CompareDataTypeAndId : IComparer<DataWrapper>
            {
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Data type decides first, and CompareId is consulted only when the types are
                /// equal; clone2 uses this order for each root's copyDataWrapListDataTypeIdSorted.
                /// </summary>
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    int tmpVal = CompareDataType.CompareStatic(a, b);

                    if (tmpVal != 0)
                        return tmpVal;
                    else
                        return CompareId.CompareStatic(a, b);
                }
            }

            public class CompareDataTypeAndCodeAndDateTime : IComparer<DataWrapper>
            {
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Checks in order, stopping at the first non-zero result: data type, code, code
                /// system, value set, entry date, start date, end date; two wrappers are equal only
                /// when all seven steps return 0.
                /// </summary>
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    int tmpVal = CompareDataType.CompareStatic(a, b);

                    if (tmpVal != 0)
                        return tmpVal;
                    else
                    {
                        tmpVal = Code.ComparerClasses.CompareCode.CompareStatic(a.Code, b.Code);

                        if (tmpVal != 0)
                            return tmpVal;
                        else
                        {
                            tmpVal = Code.ComparerClasses.CompareCodeSystem.CompareStatic(a.Code, b.Code);

                            if (tmpVal != 0)
                                return tmpVal;
                            else
                            {
                                tmpVal = Code.ComparerClasses.CompareValueSet.CompareStatic(a.Code, b.Code);

                                if (tmpVal != 0)
                                    return tmpVal;
                                else
                                {
                                    tmpVal = DateTimeHelpers.ComparerClasses.CompareDateTimeNullable.CompareStatic(a.entryDate, b.entryDate);

                                    if (tmpVal != 0)
                                        return tmpVal;
                                    else
                                    {
                                        tmpVal = DateTimeHelpers.ComparerClasses.CompareDateTimeNullable.CompareStatic(a.startDate, b.startDate);

                                        if (tmpVal != 0)
                                            return tmpVal;
                                        else
                                            return DateTimeHelpers.ComparerClasses.CompareDateTimeNullable.CompareStatic(a.endDate, b.endDate);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            public class CompareDataTypeAndCodeAndDateTime2 : IComparer<DataWrapper>
            {
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Same chain as CompareDataTypeAndCodeAndDateTime minus the code-system step, so
                /// codes that differ only in code system tie here and fall through to the dates.
                /// </summary>
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    int tmpVal = CompareDataType.CompareStatic(a, b);

                    if (tmpVal != 0)
                        return tmpVal;
                    else
                    {
                        tmpVal = Code.ComparerClasses.CompareCode.CompareStatic(a.Code, b.Code);

                        if (tmpVal != 0)
                            return tmpVal;
                        else
                        {
                            tmpVal = Code.ComparerClasses.CompareValueSet.CompareStatic(a.Code, b.Code);

                            if (tmpVal != 0)
                                return tmpVal;
                            else
                            {
                                tmpVal = DateTimeHelpers.ComparerClasses.CompareDateTimeNullable.CompareStatic(a.entryDate, b.entryDate);

                                if (tmpVal != 0)
                                    return tmpVal;
                                else
                                {
                                    tmpVal = DateTimeHelpers.ComparerClasses.CompareDateTimeNullable.CompareStatic(a.startDate, b.startDate);

                                    if (tmpVal != 0)
                                        return tmpVal;
                                    else
                                        return DateTimeHelpers.ComparerClasses.CompareDateTimeNullable.CompareStatic(a.endDate, b.endDate);
                                }
                            }
                        }
                    }
                }
            }

            public class CompareStartDateAndDataTypeAndCode : IComparer<DataWrapper>
            {
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Start date first, then data type, then code, going through the cached comparer
                /// instances instead of the static methods.
                /// </summary>
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    // Uses CompareStartDate, so the start dates go through the date comparer
                    // rather than the date-time one.
                    int tmpVal = DataWrapper.CompareStartDate().Compare(a, b);

                    if (tmpVal != 0)
                        return tmpVal;
                    else
                    {
                        tmpVal = DataWrapper.CompareDataType().Compare(a, b);

                        if (tmpVal != 0)
                            return tmpVal;
                        else
                        {
                            return Code.CompareCode().Compare(a.code, b.code);
                        }
                    }
                }
            }
        }
        #endregion

        [NonSerialized()]
        private static IComparer<DataWrapper> IdComparer;
        /// <summary>
        /// Each accessor creates its comparer on first request and returns the same instance
        /// afterward; there is no lock, so concurrent first calls may each build one, but the
        /// comparers hold no fields and behave alike.
        /// </summary>
        public static IComparer<DataWrapper> CompareId()
        {
            if (IdComparer == null)
                IdComparer = new ComparerClasses.CompareId();

            return IdComparer;
        }

        [NonSerialized()]
        private static IComparer<DataWrapper> DataTypeComparer;
        public static IComparer<DataWrapper> CompareDataType()
        {
            if (DataTypeComparer == null)
                DataTypeComparer = new ComparerClasses.CompareDataType();

            return DataTypeComparer;
        }

        [NonSerialized()]
        private static IComparer<DataWrapper> StartDateTimeComparer;
        public static IComparer<DataWrapper> CompareStartDateTime()
        {
            if (StartDateTimeComparer == null)
                StartDateTimeComparer = new ComparerClasses.CompareStartDateTime();

            return StartDateTimeComparer;
        }
        [NonSerialized()]
        private static IComparer<DataWrapper> StartDateComparer;
        public static IComparer<DataWrapper> CompareStartDate()
        {
            if (StartDateComparer == null)
                StartDateComparer = new ComparerClasses.CompareStartDate();

            return StartDateComparer;
        }

        [NonSerialized()]
        private static IComparer<DataWrapper> EndDateTimeComparer;
        public static IComparer<DataWrapper> CompareEndDateTime()
        {
            if (EndDateTimeComparer == null)
                EndDateTimeComparer = new ComparerClasses.CompareEndDateTime();

            return EndDateTimeComparer;
        }

        [NonSerialized()]
        private static IComparer<DataWrapper> DataTypeAndIdComparer;
        /// <summary>
        /// This accessor and CompareId supply the two orders clone2 uses when registering copies on
        /// a root.
        /// </summary>
        public static IComparer<DataWrapper> CompareDataTypeAndId()
        {
            if (DataTypeAndIdComparer == null)
                DataTypeAndIdComparer = new ComparerClasses.CompareDataTypeAndId();

            return DataTypeAndIdComparer;
        }

        [NonSerialized()]
        private static IComparer<DataWrapper> DataTypeAndCodeAndDateTimeComparer;
        public static IComparer<DataWrapper> CompareDataTypeAndCodeAndDateTime()
        {
            if (DataTypeAndCodeAndDateTimeComparer == null)
                DataTypeAndCodeAndDateTimeComparer = new ComparerClasses.CompareDataTypeAndCodeAndDateTime();

            return DataTypeAndCodeAndDateTimeComparer;
        }

        [NonSerialized()]
        private static IComparer<DataWrapper> DataTypeAndCodeAndDateTime2Comparer;
        public static IComparer<DataWrapper> CompareDataTypeAndCodeAndDateTime2()
        {
            if (DataTypeAndCodeAndDateTime2Comparer == null)
                DataTypeAndCodeAndDateTime2Comparer = new ComparerClasses.CompareDataTypeAndCodeAndDateTime2();

            return DataTypeAndCodeAndDateTime2Comparer;
        }

        [NonSerialized()]
        private static IComparer<DataWrapper> StartDateAndDataTypeAndCodeComparer;
        public static IComparer<DataWrapper> CompareStartDateAndDataTypeAndCode()
        {
            if (StartDateAndDataTypeAndCodeComparer == null)
                StartDateAndDataTypeAndCodeComparer = new ComparerClasses.CompareStartDateAndDataTypeAndCode();

            return StartDateAndDataTypeAndCodeComparer;
        }
        #endregion
    }
}
