/*
 * Holds one named category entry that can carry a code, a whole number, a nullable integer range
 * or a double value, and each constructor fills the name plus one of these. Callers read the
 * double back either rounded or as display text, and the ResultDataWrapper they pass in picks the
 * precision through its valueType; a null wrapper leaves the value unrounded. Four static factory
 * methods hand out shared comparers, one per sortable field, each created on first request and
 * reused afterwards. Each comparer forwards to a static CompareStatic that compares that single
 * field through the utilities library.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace ZendeNo
{

    /// <summary>
    /// Fields a constructor does not set keep their defaults: null strings, zero numbers and null
    /// range bounds.
    /// </summary>
    public class CategoryData
    {

        public string name;
        public double doubleValue;
        public string code;
        public Int64 num;
        public Int32? startRangeInt;
        public Int32? endRangeInt;

        /// <summary>
        /// These cached comparers stay null until the matching factory method first runs, and
        /// serializers are told to skip them.
        /// </summary>
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static System.Collections.Generic.IComparer<CategoryData> CodeComparer;

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static System.Collections.Generic.IComparer<CategoryData> NumComparer;

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static System.Collections.Generic.IComparer<CategoryData> StartRangeIntComparer;

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static System.Collections.Generic.IComparer<CategoryData> DoubleValueComparer;


        public CategoryData()
        {
        }

        public CategoryData(string name, string code) : this()
        {
            this.name = name;
            this.code = code;
        }

        public CategoryData(string name, Int32 num)
            : this()
        {
            this.name = name;
            this.num = num;
        }

        /// <summary>
        /// Either bound may be null, and nothing checks that the start is at or below the end.
        /// </summary>
        public CategoryData(string name, Nullable<Int32> startRangeInt, Nullable<Int32> endRangeInt)
        {

            this.name = name;
            this.startRangeInt = startRangeInt;
            this.endRangeInt = endRangeInt;
        }

        public CategoryData(string name, double doubleValue)
            : this()
        {
            this.name = name;
            this.doubleValue = doubleValue;
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy: value fields and nullable bounds are copied, while
        /// the copy shares the same string references.
        /// </summary>
        public CategoryData clone()
        {
            return (CategoryData)this.MemberwiseClone();
        }

        /// <summary>
        /// Rounds to the precision of the wrapper's valueType: 1 place for Decimal, 2 for Money and
        /// 0 for Number. Math.Round without a mode rounds halves to the even neighbour, so with
        /// Number 2.5 becomes 2 and 3.5 becomes 4.
        /// </summary>
        public double getDoubleValue(ResultDataWrapper parentResultDataWrap)
        {
            if (parentResultDataWrap == null)
                return doubleValue;
            else if (parentResultDataWrap.valueType.Equals(ResultDataWrapper.ValueType.Decimal))
            {
                return Math.Round(doubleValue, 1);
            }
            else if (parentResultDataWrap.valueType.Equals(ResultDataWrapper.ValueType.Money))
                return Math.Round(doubleValue, 2);
            else if (parentResultDataWrap.valueType.Equals(ResultDataWrapper.ValueType.Number))
                return Math.Round(doubleValue, 0);
            // A valueType other than the three handled ones returns the value unrounded.
            return doubleValue;
        }

        /// <summary>
        /// Rounds exactly as getDoubleValue does, then formats with culture-aware group separators,
        /// so under an en-US culture, Money turns 1234.567 into "$1,234.57" and Number turns 1234.4
        /// into "1,234".
        /// </summary>
        public String getFormattedValueString(ResultDataWrapper parentResultDataWrap)
        {
            if (parentResultDataWrap == null)
                return doubleValue.ToString();
            else if (parentResultDataWrap.valueType.Equals(ResultDataWrapper.ValueType.Decimal))
            {
                double tmpVal = Math.Round(doubleValue, 1);
                return String.Format("{0:N1}", tmpVal);
            }
            else if (parentResultDataWrap.valueType.Equals(ResultDataWrapper.ValueType.Money))
            {
                double tmpVal = Math.Round(doubleValue, 2);
                return String.Format("${0:N2}", tmpVal);
            }
            else if (parentResultDataWrap.valueType.Equals(ResultDataWrapper.ValueType.Number))
            {
                double tmpVal = Math.Round(doubleValue, 0);
                return String.Format("{0:N0}", tmpVal);
            }
            // Unlike getDoubleValue, an unhandled valueType yields an empty string rather than the
            // raw number.
            return String.Empty;
        }

        /// <summary>
        /// The comparer is built on the first call and then returned on later calls; the other
        /// three factories follow the same pattern.
        /// </summary>
        public static IComparer<CategoryData> CompareCode()
        {
            if (CodeComparer == null)
                CodeComparer = new ComparerClasses.CompareCode();
            return CodeComparer;
        }

        public static IComparer<CategoryData> CompareNum()
        {
            if (NumComparer == null)
                NumComparer = new ComparerClasses.CompareNum();
            return NumComparer;
        }

        public static IComparer<CategoryData> CompareStartRangeInt()
        {
            if (StartRangeIntComparer == null)
                StartRangeIntComparer = new ComparerClasses.CompareStartRangeInt();
            return StartRangeIntComparer;
        }

        public static IComparer<CategoryData> CompareDoubleValue()
        {
            if (DoubleValueComparer == null)
                DoubleValueComparer = new ComparerClasses.CompareDoubleValue();
            return DoubleValueComparer;
        }

        public class ComparerClasses
        {
            public class CompareCode : IComparer<CategoryData>
            {
                /// <summary>
                /// Both arguments must be non-null, because CompareStatic reads their fields
                /// directly and would throw NullReferenceException.
                /// </summary>
                public int Compare(CategoryData a, CategoryData b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(CategoryData a, CategoryData b)
                {
                    return NORMETOString.CompareNormal().Compare(a.code, b.code);
                }
            }

            public class CompareNum : IComparer<CategoryData>
            {
                public int Compare(CategoryData a, CategoryData b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(CategoryData a, CategoryData b)
                {
                    return NORMETOLong.CompareNormal().Compare(a.num, b.num);
                }
            }

            public class CompareStartRangeInt : IComparer<CategoryData>
            {
                public int Compare(CategoryData a, CategoryData b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(CategoryData a, CategoryData b)
                {
                    // startRangeInt is nullable, so the nullable comparer decides where entries
                    // without a start bound fall; endRangeInt plays no part in the order.
                    return NORMETOInt.CompareNullable().Compare(a.startRangeInt, b.startRangeInt);
                }
            }

            public class CompareDoubleValue : IComparer<CategoryData>
            {
                public int Compare(CategoryData a, CategoryData b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(CategoryData a, CategoryData b)
                {
                    return NORMETODouble.CompareNormal().Compare(a.doubleValue, b.doubleValue);
                }
            }
        }


    }
}
