/*
 * Describes a value to be written into an HL7Field: a name that selects a child type, optional
 * segment type, segment index and repetition index, and either text in strValue or child values in
 * subFieldValueColl, each child linked back through parentFieldValue. setValues fills an instance
 * and returns it, so a caller can chain it onto addFieldValue(). Four comparers, each ordering
 * missing keys first, let HL7FieldValueCollection sort and search by name, segment type, segment
 * index or repetition index. HL7String is a bare holder for one string.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CYDERO
{
    public class HL7FieldValue
    {
        #region Sorting

        /// <summary>
        /// Each comparer ranks an entry missing its key before one that has it and treats two
        /// missing keys as equal; present keys use the key's own CompareTo, which for names is a
        /// culture-sensitive string comparison.
        /// </summary>
        public class ComparerClasses
        {

            public class CompareSegType : IComparer<HL7FieldValue>
            {
                public int Compare(HL7FieldValue fvA, HL7FieldValue fvB)
                {
                    return CompareStatic(fvA, fvB);
                }
                public static int CompareStatic(HL7FieldValue fvA, HL7FieldValue fvB)
                {
                    if (!fvA.segType.HasValue)
                    {
                        if (!fvB.segType.HasValue)
                        {
                            return 0;
                        }
                        return -1;
                    }
                    if (!fvB.segType.HasValue)
                    {
                        return 1;
                    }
                    // Enum values compare by their underlying numbers, not by their names.
                    return fvA.segType.Value.CompareTo(fvB.segType.Value);
                }
            }

            public class CompareFieldName : IComparer<HL7FieldValue>
            {
                public int Compare(HL7FieldValue fvA, HL7FieldValue fvB)
                {
                    return CompareStatic(fvA, fvB);
                }
                public static int CompareStatic(HL7FieldValue fvA, HL7FieldValue fvB)
                {
                    if (string.IsNullOrEmpty(fvA.name))
                    {
                        if (string.IsNullOrEmpty(fvB.name))
                        {
                            return 0;
                        }
                        return -1;
                    }
                    if (string.IsNullOrEmpty(fvB.name))
                    {
                        return 1;
                    }
                    return fvA.name.CompareTo(fvB.name);
                }
            }

            public class CompareSegIndex : IComparer<HL7FieldValue>
            {
                public int Compare(HL7FieldValue fvA, HL7FieldValue fvB)
                {
                    return CompareStatic(fvA, fvB);
                }
                public static int CompareStatic(HL7FieldValue fvA, HL7FieldValue fvB)
                {
                    if (!fvA.segIndex.HasValue)
                    {
                        if (!fvB.segIndex.HasValue)
                        {
                            return 0;
                        }
                        return -1;
                    }
                    if (!fvB.segIndex.HasValue)
                    {
                        return 1;
                    }
                    return fvA.segIndex.Value.CompareTo(fvB.segIndex.Value);
                }
            }

            public class CompareIndex : IComparer<HL7FieldValue>
            {
                public int Compare(HL7FieldValue fvA, HL7FieldValue fvB)
                {
                    return CompareStatic(fvA, fvB);
                }
                public static int CompareStatic(HL7FieldValue fvA, HL7FieldValue fvB)
                {
                    if (!fvA.index.HasValue)
                    {
                        if (!fvB.index.HasValue)
                        {
                            return 0;
                        }
                        return -1;
                    }
                    if (!fvB.index.HasValue)
                    {
                        return 1;
                    }
                    return fvA.index.Value.CompareTo(fvB.index.Value);
                }
            }
        }

        /// <summary>
        /// Shared comparer instances, created on first request by the factory methods below and
        /// reused afterwards.
        /// </summary>
        private static IComparer<HL7FieldValue> SegTypeComparer;
        private static IComparer<HL7FieldValue> FieldNameComparer;
        private static IComparer<HL7FieldValue> SegIndexComparer;
        private static IComparer<HL7FieldValue> IndexComparer;

        public static IComparer<HL7FieldValue> CompareSegType()
        {
            if (HL7FieldValue.SegTypeComparer == null)
            {
                HL7FieldValue.SegTypeComparer = new ComparerClasses.CompareSegType();
            }
            return HL7FieldValue.SegTypeComparer;
        }

        public static IComparer<HL7FieldValue> CompareFieldName()
        {
            if (HL7FieldValue.FieldNameComparer == null)
            {
                HL7FieldValue.FieldNameComparer = new ComparerClasses.CompareFieldName();
            }
            return HL7FieldValue.FieldNameComparer;
        }

        public static IComparer<HL7FieldValue> CompareSegIndex()
        {
            if (HL7FieldValue.SegIndexComparer == null)
            {
                HL7FieldValue.SegIndexComparer = new ComparerClasses.CompareSegIndex();
            }
            return HL7FieldValue.SegIndexComparer;
        }

        public static IComparer<HL7FieldValue> CompareIndex()
        {
            if (HL7FieldValue.IndexComparer == null)
            {
                HL7FieldValue.IndexComparer = new ComparerClasses.CompareIndex();
            }
            return HL7FieldValue.IndexComparer;
        }

        #endregion

        /// <summary>
        /// XmlIgnore is on every field of this class, so XmlSerializer writes none of these
        /// members.
        /// </summary>
        [XmlIgnore]
        public HL7FieldValue parentFieldValue;
        [XmlIgnore]
        public System.Nullable<HL7SegmentType.SegmentType> segType;
        [XmlIgnore]
        public System.Nullable<int> segIndex;
        /// <summary>
        /// Key looked up in the target HL7Field's subFieldDict, and the first key the collection
        /// search matches on.
        /// </summary>
        [XmlIgnore]
        public string name;
        /// <summary>
        /// Repetition number; HL7Field.addField uses it as a zero-based position and treats null as
        /// 0.
        /// </summary>
        [XmlIgnore]
        public System.Nullable<int> index;
        [XmlIgnore]
        public string strValue;
        /// <summary>
        /// Child values; HL7Field.addField treats an instance with children as composite and then
        /// ignores strValue.
        /// </summary>
        [XmlIgnore]
        public HL7FieldValueCollection subFieldValueColl;

        [XmlIgnore]
        public Dictionary<string, HL7FieldType> selectedFieldDict;
        
        #region Construction/Destruction
        public HL7FieldValue()
        {
        }

        /// <summary>
        /// Builds a search key for HL7FieldValueCollection.searchForFieldValue with only name,
        /// segIndex and index set.
        /// </summary>
        public HL7FieldValue(string name, int? segIndex, int? index):this(null, null, segIndex, name, index, null, null)
        {
        }
        
        /// <summary>
        /// Sets every member directly; unlike setValues, it keeps subFieldValueColl null when none
        /// is passed, even without strValue.
        /// </summary>
        public HL7FieldValue(HL7FieldValue parentFieldValue, HL7SegmentType.SegmentType? segType, int? segIndex, string name, int? index, string strValue, HL7FieldValueCollection subFieldValueColl = null) : this()
        {
            this.parentFieldValue = parentFieldValue;
            this.segType = segType;
            this.segIndex = segIndex;
            this.name = name;
            this.index = index;
            this.strValue = strValue;
            this.subFieldValueColl = subFieldValueColl;
        }

        /// <summary>
        /// Each overload forwards to the full setValues, so any member it does not take is reset to
        /// null, including parentFieldValue.
        /// </summary>
        public HL7FieldValue setValues(HL7SegmentType.SegmentType? segType, string name)
        {
            return this.setValues(null, segType, null, name, null, null, null);
        }

        public HL7FieldValue setValues(string name)
        {
            return this.setValues(null, null, null, name, null, null, null);
        }
        public HL7FieldValue setValues(string name, string strValue)
        {
            return this.setValues(null, null, null, name, null, strValue, null);
        }
        public HL7FieldValue setValues(HL7SegmentType.SegmentType? segType, int? segIndex, string name)
        {
            return this.setValues(null, segType, segIndex, name, null, null, null);
        }

        public HL7FieldValue setValues(HL7SegmentType.SegmentType? segType, int? segIndex, string name, Dictionary<string, HL7FieldType> selectedFieldDict)
        {
            return this.setValues(null, segType, segIndex, name, null, null, selectedFieldDict);
        }

        public HL7FieldValue setValues(HL7SegmentType.SegmentType? segType, string name, string strValue)
        {
            return this.setValues(null, segType, null, name, null, strValue, null);
        }

        public HL7FieldValue setValues(HL7SegmentType.SegmentType? segType, string name, int? index, string strValue)
        {
            return this.setValues(null, segType, null, name, index, strValue, null);
        }

        public HL7FieldValue setValues(HL7SegmentType.SegmentType? segType, int? segIndex, string name, string strValue)
        {
            return this.setValues(null, segType, segIndex, name, null, strValue, null);
        }
        public HL7FieldValue setValues(HL7SegmentType.SegmentType? segType, int? segIndex, string name, int? index, string strValue)
        {
            return this.setValues(null, segType, segIndex, name, index, strValue, null);
        }
        /// <summary>
        /// Overwrites all members and returns this, for chaining.
        /// </summary>
        public HL7FieldValue setValues(HL7FieldValue parentFieldValue, HL7SegmentType.SegmentType? segType, int? segIndex, string name, int? index, string strValue, Dictionary<string, HL7FieldType> selectedFieldDict)
        {
            this.parentFieldValue = parentFieldValue;
            this.segType = segType;
            this.segIndex = segIndex;
            this.name = name;
            this.index = index;
            this.strValue = strValue;
            // With no text, children are expected, so a fresh empty collection replaces any
            // existing one; with text, the old collection is kept.
            if (this.strValue == null)
            {
                this.subFieldValueColl = new HL7FieldValueCollection();
            }
            this.selectedFieldDict = selectedFieldDict;
            return this;
        }
        /// <summary>
        /// Links the child to this parent, then appends it, creating the collection on first use.
        /// </summary>
        public void addFieldValue(HL7FieldValue fieldValue)
        {
            if (this.subFieldValueColl == null)
            {
                this.subFieldValueColl = new HL7FieldValueCollection();
            }

            fieldValue.parentFieldValue = this;

            this.subFieldValueColl.addFieldValue(fieldValue);
        }

        /// <summary>
        /// returns the new HL7FieldValue
        /// </summary>
        /// <returns></returns>
        public HL7FieldValue addFieldValue()
        {
            if (this.subFieldValueColl == null)
            {
                this.subFieldValueColl = new HL7FieldValueCollection();
            }
            // The new child is already linked and appended; the caller fills it, typically with
            // setValues.
            HL7FieldValue newFieldValue = new HL7FieldValue();
            newFieldValue.parentFieldValue = this;

            this.subFieldValueColl.addFieldValue(newFieldValue);

            return newFieldValue;
        }

        /// <summary>
        /// False when the collection is missing or its list reports empty; HL7Field.addField uses
        /// this to choose between storing strValue and recursing.
        /// </summary>
        public bool hasSubFields()
        {
            if (this.subFieldValueColl == null)
            {
                return false;
            }
            else
            {
                return ValneVo.NotNullOrEmpty(this.subFieldValueColl.fieldValueList);
            }
        }
        #endregion
    }

    public class HL7String
    {
        public string str;
    }
}
