/*
 * Holds a dated decimal reading with optional notes and turns it into plot coordinates. The static
 * sorts order a copy of an array either by full timestamp or by time of day alone. getX and getY
 * scale a reading against bounds the caller supplies, with Y growing downward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace normeto.libs
{
    public class DateVal
    {
        public DateTime date;
        public decimal val;
        public Point p;
        private String notes;
        #region Constructors
        public DateVal(DateTime _date, decimal _val, String _notes)
            : this(_date, _val)
        {
            notes = _notes;
        }
        public DateVal(DateTime _date, decimal _val)
        {
            date = _date;
            val = _val;
            p = new Point(0, 0);
        }
        #endregion

        #region Sorting
        private class DateValComparer : IComparer<DateVal>
        {
            public int Compare(DateVal a, DateVal b)
            {
                return DateTime.Compare(a.date, b.date);
            }
        }
        /// <summary>
        /// Moves both dates onto DateTime.MinValue plus their hour, minute and second, so the
        /// calendar day and the milliseconds drop out; 23:00 on one day sorts after 08:00 on a
        /// later day.
        /// </summary>
        private class TimeValComparer : IComparer<DateVal>
        {
            public int Compare(DateVal a, DateVal b)
            {
                //convert to time basis = 24 hours
                DateTime dt1; DateTime dt2;
                DateTime tor = DateTime.MinValue;
                tor = tor.AddHours(a.date.Hour);
                tor = tor.AddMinutes(a.date.Minute);
                dt1 = tor.AddSeconds(a.date.Second);

                tor = DateTime.MinValue;
                tor = tor.AddHours(b.date.Hour);
                tor = tor.AddMinutes(b.date.Minute);
                dt2 = tor.AddSeconds(b.date.Second);

                return DateTime.Compare(dt1, dt2);
            }
        }
        /// <summary>
        /// Sorts a new list built from the array, so the caller's array keeps its order; List.Sort
        /// is not stable, so equal timestamps may swap.
        /// </summary>
        public static DateVal[] sortDateVal(DateVal[] dvals)
        {
            List<DateVal> dvList = new List<DateVal>();
            dvList.AddRange(dvals);
            dvList.Sort(new DateValComparer());
            return dvList.ToArray();
        }

        public static DateVal[] sortTimeVal(DateVal[] dvals)
        {
            List<DateVal> dvList = new List<DateVal>();
            dvList.AddRange(dvals);
            dvList.Sort(new TimeValComparer());
            return dvList.ToArray();
        }
        #endregion
        /// <summary>
        /// Gives this date's offset within min..max scaled to width: with a 10-day range, a date 5
        /// days after min and width 300, the result is 150. With time set, the date is first moved
        /// onto the MinValue day, so min and max are expected on that same basis.
        /// </summary>
        public int getX(DateTime min, DateTime max, int width, bool time)
        {
            DateTime tempdate = this.date;
            if (time)
            {
                DateTime tor = DateTime.MinValue;
                tor = tor.AddHours(date.Hour);
                tor = tor.AddMinutes(date.Minute);
                //there are no milliseconds
                tempdate = tor.AddSeconds(date.Second);
            }
            TimeSpan ts = tempdate.Subtract(min);
            TimeSpan ts2 = max.Subtract(min);
            if (ts.Ticks == 0)
                return 0;
            return (int)((float)ts.Ticks / (float)ts2.Ticks * width);
        }
        /// <summary>
        /// Flips the scale for screen coordinates: min 0, max 100, height 200 and val 25 give 200 -
        /// 50 = 150, so larger values sit higher.
        /// </summary>
        public int getY(decimal min, decimal max, int height)
        {
            double v = decimal.ToDouble(val) - decimal.ToDouble(min);
            double c = decimal.ToDouble(max) - decimal.ToDouble(min);
            return height - (int)(v / c * height);
        }

        public override string ToString()
        {
            if (notes == null || notes.Equals(""))
                return this.date.ToString("MM/dd/yyyy ") + this.val.ToString();
            return this.date.ToString("MM/dd/yyyy ") + this.val.ToString() + " " + notes;
        }
    }
}
