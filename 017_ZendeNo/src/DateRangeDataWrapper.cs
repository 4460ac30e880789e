/*
 * Pairs a DataField and a DateRangeDefinition with a list of ResultDataWrapper results. It
 * supplies comparers that order these pairs by field, by range start time, or by field and then
 * start time. Static factories create the comparers lazily and cache them in static fields, as
 * DataWrapper does. The start-time comparison is handed on to DateRangeDefinition's own comparer.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using normeto.opti.utilities;


namespace ZendeNo
{
    public class DateRangeDataWrapper
    {
        // fields

        public DataField dataField;
        public DateRangeDefinition dateRangeDef;
        /// <summary>
        /// The constructor stores the caller's list reference as given. It is neither copied nor
        /// sorted here, so later changes made through either reference are visible to both.
        /// </summary>
        public List<ResultDataWrapper> resultDataWrap_dataCategoryAndDataNameSorted_list;

        // methods
        public DateRangeDataWrapper()
        {
        }
        //constructor DateRangeDataWrapper
        public DateRangeDataWrapper(
            DataField dataField,
            DateRangeDefinition dateRangeDef,
            List<ResultDataWrapper> dataWrapList)
        {
            this.dataField = dataField;
            this.dateRangeDef = dateRangeDef;
            this.resultDataWrap_dataCategoryAndDataNameSorted_list = dataWrapList;
        }


        /// <summary>
        /// Cached comparers, null until their factory is first called, and excluded from binary and
        /// XML serialization.
        /// </summary>
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<DateRangeDataWrapper> DataCategoryComparer = null;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<DateRangeDataWrapper> DateRangeStartTimeComparer = null;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<DateRangeDataWrapper> DataCategoryAndDateRangeStartTimeComparer = null;


        public class ComparerClasses
        {
            public class CompareDataCategory : IComparer<DateRangeDataWrapper>
            {
                // IComparer.Compare
                public int Compare(DateRangeDataWrapper a, DateRangeDataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                // method Compare
                public static int CompareStatic(DateRangeDataWrapper a, DateRangeDataWrapper b)
                {
                    // Compares the int values of dataField. The order follows those numeric
                    // values, not the names of the DataField values.
                    return NORMETOInt.CompareNormal().Compare((int)a.dataField, (int)b.dataField);
                }

            } /* end class CompareDataCategory */


            public class CompareDateRangeStartTime : IComparer<DateRangeDataWrapper>
            {
                // IComparer.Compare
                public int Compare(DateRangeDataWrapper a, DateRangeDataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                // method Compare
                public static int CompareStatic(DateRangeDataWrapper a, DateRangeDataWrapper b)
                {
                    // Forwards to DateRangeDefinition's cached start-time comparer, which compares
                    // the dateTimeStartEnd start times. The dateRangeDef values are passed through
                    // unchecked.
                    return DateRangeDefinition.CompareDateRangeStartTime().Compare(a.dateRangeDef, b.dateRangeDef);
                }

            } /* end class CompareDateRangeStartTime */


            public class CompareDataCategoryAndDateRangeStartTime : IComparer<DateRangeDataWrapper>
            {
                // IComparer.Compare
                public int Compare(DateRangeDataWrapper a, DateRangeDataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                // method Compare
                public static int CompareStatic(DateRangeDataWrapper a, DateRangeDataWrapper b)
                {
                    // Groups by dataField first; the range start time decides only between entries
                    // that have the same field.
                    int result = DateRangeDataWrapper.ComparerClasses.CompareDataCategory.CompareStatic(a, b);
                    if (result != 0) return result;

                    return DateRangeDataWrapper.ComparerClasses.CompareDateRangeStartTime.CompareStatic(a, b);
                }

            } /* end class CompareDataCategoryAndDateRangeStartTime */


        } /* end of Comparer Classes */

        //static method CompareDataCategory
        public static IComparer<DateRangeDataWrapper> CompareDataCategory()
        {
            // Created on the first call and reused afterwards; the other two factories follow the
            // same pattern.
            if (DataCategoryComparer == null)
            {
                DataCategoryComparer = new ComparerClasses.CompareDataCategory();
            }

            return DataCategoryComparer;
        }

        //static method CompareDateRangeStartTime
        public static IComparer<DateRangeDataWrapper> CompareDateRangeStartTime()
        {
            if (DateRangeStartTimeComparer == null)
            {
                DateRangeStartTimeComparer = new ComparerClasses.CompareDateRangeStartTime();
            }

            return DateRangeStartTimeComparer;
        }

        //static method CompareDataCategoryAndDateRangeStartTime
        public static IComparer<DateRangeDataWrapper> CompareDataCategoryAndDateRangeStartTime()
        {
            if (DataCategoryAndDateRangeStartTimeComparer == null)
            {
                DataCategoryAndDateRangeStartTimeComparer = new ComparerClasses.CompareDataCategoryAndDateRangeStartTime();
            }

            return DataCategoryAndDateRangeStartTimeComparer;
        }
    }
}
