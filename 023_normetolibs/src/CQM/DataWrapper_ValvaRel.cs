/*
 * Wraps one related data item (a value, code, boolean or numeric value with dates) together with
 * its parent objects and an optional field type, building on DataWrapper. Its constructors fill
 * different subsets of the inherited fields, and each one chains to the (true, ref lastId)
 * constructor with the caller's lastId counter. Cloning uses initInstance to make an empty
 * instance, then clone2 copies fieldType and hands the rest to the base copy. Static accessors
 * hand out shared comparers that order wrappers by the start time of a MedComp parent, by fid, or
 * by both in that order.
 */
using System;
using System.Collections.Generic;
using normeto.libs;

namespace normeto.libs.CQM
{
    public class DataWrapper_ValvaRel : DataWrapper
    {
        /// <summary>
        /// Set either directly by the typed constructors or by casting an integer; null means no
        /// field type was given, and clone2 copies it as is.
        /// </summary>
        public Field.FieldType? fieldType;
        [NonSerialized]
        private static IComparer<DataWrapper> ParentMedCompStartDateTimeComparer;
        [NonSerialized]
        private static IComparer<DataWrapper> FidComparer;
        [NonSerialized]
        private static IComparer<DataWrapper> ParentMedCompStartDateTimeAndFidComparer;

        /// <summary>
        /// Parameterless form used by initInstance, so cloning starts from an empty object of this
        /// type.
        /// </summary>
        public DataWrapper_ValvaRel() : base()
        { }

        public DataWrapper_ValvaRel(bool setId, ref long lastId) : base(setId, ref lastId)
        { }

        /// <summary>
        /// Each field-filling constructor first runs the (true, ref lastId) constructor, which
        /// passes setId true and the caller's counter to the base before the fields below are
        /// assigned.
        /// </summary>
        public DataWrapper_ValvaRel(object parent, object parentData, object parentData2, object data, EnumTypes_CQM.DataType? dataType, ref long lastId) : this(true, ref lastId)
        {
            this.parent = parent;
            this.parentData = parentData;
            this.parentData2 = parentData2;
            this.data = data;
            this.dataType = dataType;
        }

        public DataWrapper_ValvaRel(object parent, object parentData, object parentData2, object data, Code code, EnumTypes_CQM.DataType? dataType, ref long lastId) : this(true, ref lastId)
        {
            this.parent = parent;
            this.parentData = parentData;
            this.parentData2 = parentData2;
            this.data = data;
            this.code = code;
            this.dataType = dataType;
        }

        /// <summary>
        /// Unlike the fid-based constructors, this one sets the Guid, the translation codes and the
        /// dates, but it does not build dateTimeStartEnd.
        /// </summary>
        public DataWrapper_ValvaRel(object parent, object parentData, object parentData2, string guid, object data, Code code, List<Code> translationCodeList, EnumTypes_CQM.DataType? dataType, DateTime? startDate, DateTime? endDate, ref long lastId) : this(true, ref lastId)
        {
            this.parent = parent;
            this.parentData = parentData;
            this.parentData2 = parentData2;
            base.Guid = guid;
            this.data = data;
            this.code = code;
            this.translationCodeList = translationCodeList;
            this.dataType = dataType;
            this.startDate = startDate;
            this.endDate = endDate;
        }

        /// <summary>
        /// The integer fieldType is cast to Field.FieldType without a range check, so any integer
        /// is stored even if the enum defines no such value; null leaves fieldType null.
        /// </summary>
        public DataWrapper_ValvaRel(object parent, object parentData, int? fid, int? fieldType, object data, Code code, bool? boolValue, NumericValue numericValue, EnumTypes_CQM.DataType? dataType, DateTime? entryDate, DateTime? startDate, DateTime? endDate, ref long lastId) : this(true, ref lastId)
        {
            this.id = DataWrapper.getNextId(ref lastId);
            this.parent = parent;
            this.parentData = parentData;
            this.fid = fid;
            if(fieldType.HasValue)
                this.fieldType = (Field.FieldType)(fieldType.Value);
            this.data = data;
            this.code = code;
            this.boolValue = boolValue;
            this.numericValue = numericValue;
            this.dataType = dataType;
            this.entryDate = entryDate;
            this.startDate = startDate;
            this.endDate = endDate;
            // dateTimeStartEnd is built from the same start and end dates, so both forms agree
            // right after construction.
            this.dateTimeStartEnd = new DateTimeStartEnd(startDate, endDate);
        }

        public DataWrapper_ValvaRel(object parent, object parentData, int? fid, Field.FieldType? fieldType, object data, Code code, bool? boolValue, NumericValue numericValue, EnumTypes_CQM.DataType? dataType, DateTime? entryDate, DateTime? startDate, DateTime? endDate, ref long lastId) : this(true, ref lastId)
        {
            this.id = DataWrapper.getNextId(ref lastId);
            this.parent = parent;
            this.parentData = parentData;
            this.fid = fid;
            this.fieldType = fieldType;
            this.data = data;
            this.code = code;
            this.boolValue = boolValue;
            this.numericValue = numericValue;
            this.dataType = dataType;
            this.entryDate = entryDate;
            this.startDate = startDate;
            this.endDate = endDate;
            this.dateTimeStartEnd = new DateTimeStartEnd(startDate, endDate);
        }

        public DataWrapper_ValvaRel(object parent, object parentData, int? fid, Field.FieldType? fieldType, object data, Code code, List<Code> translationCodeList, bool? boolValue, NumericValue numericValue, EnumTypes_CQM.DataType? dataType, DateTime? entryDate, DateTime? startDate, DateTime? endDate, ref long lastId) : this(true, ref lastId)
        {
            this.id = DataWrapper.getNextId(ref lastId);
            this.parent = parent;
            this.parentData = parentData;
            this.fid = fid;
            this.fieldType = fieldType;
            this.data = data;
            this.code = code;
            this.translationCodeList = translationCodeList;
            this.boolValue = boolValue;
            this.numericValue = numericValue;
            this.dataType = dataType;
            this.entryDate = entryDate;
            this.startDate = startDate;
            this.endDate = endDate;
            this.dateTimeStartEnd = new DateTimeStartEnd(startDate, endDate);
        }

        /// <summary>
        /// Builds the copy in two steps: initInstance gives an empty object of this type and clone2
        /// fills it, while cloneGuid, codeCopy and lastId pass straight through to the base copy.
        /// </summary>
        public DataWrapper_ValvaRel clone(bool cloneGuid, bool codeCopy, ref long lastId)
        {
            DataWrapper_ValvaRel dwClone = (DataWrapper_ValvaRel)initInstance();
            clone2((DataWrapper)dwClone, cloneGuid, codeCopy, ref lastId);
            return dwClone;
        }

        protected override DataWrapper initInstance()
        {
            return new DataWrapper_ValvaRel();
        }

        protected override void clone2(DataWrapper clone, bool cloneGuid, bool codeCopy, ref long lastId)
        {
            // The cast below needs this subtype, so a null clone or a clone of another type throws
            // a plain Exception.
            if(clone == null || !(clone is DataWrapper_ValvaRel)) throw new Exception();
            DataWrapper_ValvaRel clone2 = (DataWrapper_ValvaRel)clone;
            // Only fieldType belongs to this subclass; every other field is copied by the base
            // implementation.
            clone2.fieldType = fieldType;
            base.clone2((DataWrapper)clone2, cloneGuid, codeCopy, ref lastId);
        }

        /// <summary>
        /// Returns the same comparer object on every call after the first.
        /// </summary>
        public static IComparer<DataWrapper> CompareParentMedCompStartDateTime()
        {
            if(ParentMedCompStartDateTimeComparer == null) ParentMedCompStartDateTimeComparer = new ComparerClasses.CompareParentMedCompStartDateTime();
            return ParentMedCompStartDateTimeComparer;
        }

        public static IComparer<DataWrapper> CompareFid()
        {
            if(FidComparer == null) FidComparer = new ComparerClasses.CompareFid();
            return FidComparer;
        }

        public static IComparer<DataWrapper> CompareParentMedCompStartDateTimeAndFid()
        {
            if(ParentMedCompStartDateTimeAndFidComparer == null) ParentMedCompStartDateTimeAndFidComparer = new ComparerClasses.CompareParentMedCompStartDateTimeAndFid();
            return ParentMedCompStartDateTimeAndFidComparer;
        }

        public class ComparerClasses
        {
            public class CompareParentMedCompStartDateTime : IComparer<DataWrapper>
            {
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    // Wrappers whose parentData is null or not a MedComp sort before those with a
                    // MedComp parent and count as equal to each other; for example, a without a
                    // MedComp and b with one gives -1.
                    if (a.parentData == null || !(a.parentData is MedComp))
                    {
                        if (b.parentData == null || !(b.parentData is MedComp)) return 0;
                        return -1;
                    }
                    if (b.parentData == null || !(b.parentData is MedComp)) return 1;
                    // Both parents are MedComp at this point, so MedComp's own start-time comparer
                    // decides the order.
                    return MedComp.CompareStartDateTime().Compare((MedComp)a.parentData, (MedComp)b.parentData);
                } 
            }

            public class CompareFid : IComparer<DataWrapper>
            {
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    // A missing fid sorts first: a null fid against 5 gives -1, and two null fids
                    // give 0.
                    if (!a.fid.HasValue)
                    {
                        if (!b.fid.HasValue) return 0;
                        return -1;
                    }
                    if (!b.fid.HasValue) return 1;
                    // Both fids are present here, so the shared integer comparer decides their
                    // order.
                    return opti.utilities.NORMETOInt.CompareNormal().Compare(a.fid.Value, b.fid.Value);
                }
            }

            public class CompareParentMedCompStartDateTimeAndFid : IComparer<DataWrapper>
            {
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Orders by the MedComp parent's start time first and falls back to fid only on a
                /// tie; for example, two wrappers whose parents have equal start times and whose
                /// fids are 3 and 7 compare as 3 against 7.
                /// </summary>
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    int comparison = CompareParentMedCompStartDateTime.CompareStatic(a, b);
                    if(comparison != 0) return comparison;
                    return CompareFid.CompareStatic(a, b);
                }
            }
        }
    }
}
