/*
 * Describes a date range by an optional description and a DateTimeStartEnd. It provides one lazily
 * created, cached comparer that orders ranges by their start time.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using IxraRio;
using normeto.libs;
using normeto.opti.utilities;

namespace ZendeNo
{
    public class DateRangeDefinition
    {
        // fields

        public string description;
        /// <summary>
        /// DataWrapper.getListInDateRange reads startTime.Value and endTime.Value from this field,
        /// so both must be set before a definition is used there.
        /// </summary>
        public DateTimeStartEnd dateTimeStartEnd;


        // methods
        public DateRangeDefinition()
        {
        }
        public DateRangeDefinition(DateTimeStartEnd dateTimeStartEnd)
        {
            this.dateTimeStartEnd = dateTimeStartEnd;
        }
        public DateRangeDefinition(string description, DateTimeStartEnd dateTimeStartEnd)
        {
            this.description = description;
            this.dateTimeStartEnd = dateTimeStartEnd;
        }


        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<DateRangeDefinition> DateRangeStartTimeComparer = null;

        #region Comparers

        public class ComparerClasses
        {
            public class CompareDateRangeStartTime : IComparer<DateRangeDefinition>
            {
                // IComparer.Compare
                public int Compare(DateRangeDefinition a, DateRangeDefinition b)
                {
                    return CompareStatic(a, b);
                }
                // method Compare
                public static int CompareStatic(DateRangeDefinition a, DateRangeDefinition b)
                {
                    // Reads dateTimeStartEnd from both a and b, so a null definition throws
                    // NullReferenceException. The ordering itself comes from
                    // DateTimeStartEnd.CompareStartTime().
                    return DateTimeStartEnd.CompareStartTime().Compare(a.dateTimeStartEnd, b.dateTimeStartEnd);
                }

            } /* end class CompareDateRangeStartTime */


        } /* end of Comparer Classes */

        //static method CompareDateRangeStartTime
        public static IComparer<DateRangeDefinition> CompareDateRangeStartTime()
        {
            // Created on the first call and kept in the static field above, so every caller shares
            // one instance.
            if (DateRangeStartTimeComparer == null)
            {
                DateRangeStartTimeComparer = new ComparerClasses.CompareDateRangeStartTime();
            }

            return DateRangeStartTimeComparer;
        }

        #endregion
    }
}
