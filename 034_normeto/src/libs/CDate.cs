/*
 * Date helpers and a start/end date range type. CDate gives weekday numbers, parses strings
 * without throwing on bad text, and formats nullable dates as SQL date text. DateTimeStartEnd
 * holds an optional start and end date, an enabled flag for each, and an ignore-year flag, and is
 * serialized to XML under short element names. Its print methods use the raw dates, while ToString
 * and dateInRange also honor the flags. A shared comparer orders ranges by start time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace normeto.libs {
    public static class CDate {

        /// <summary>
        /// Returns the DayOfWeek enum value, so Sunday is 0 and Saturday is 6. A null date reads as
        /// DateTime.MinValue, which is a Monday, giving 1.
        /// </summary>
        public static int getDayOfWeek(DateTime? dt) {
            return (int)dt.GetValueOrDefault().DayOfWeek;
        }

        public static DateTime valueOf(string strDate) {
            // Throw an ArgumentException if strDate is null.
            if (strDate == null) {
                throw new ArgumentException();
            }
            DateTime ret = DateTime.MinValue;
            // Text that cannot be parsed gives DateTime.MinValue instead of an exception, so
            // callers must test for MinValue. Convert.ToDateTime reads the text with the current
            // culture, and .Date drops the time of day.
            try {
                ret = Convert.ToDateTime(strDate).Date;
            } catch (Exception) {
            }
            return ret;
        }

        /// <summary>
        /// The date as a quoted SQL date ('yyyy-MM-dd'); years of 8000 and up give the unquoted
        /// word null.
        /// </summary>
        public static String validateDate(DateTime? dt) {
            // A year of 8000 or later means no date and becomes the unquoted SQL word null. A null
            // argument reads as DateTime.MinValue (year 1) and is still quoted.
            return (dt.GetValueOrDefault().Year >= 8000) ? "null" : "'" + validateDateWithoutCodes(dt) + "'";
        }

        /// <summary>
        /// Same as validateDate without the quotes.
        /// </summary>
        public static String validateDateWithoutCodes(DateTime? dt) {
            // Month and day are padded to two digits, so month 3 is written as 03. The year is
            // written unpadded.
            return (dt.GetValueOrDefault().Year >= 8000) ? "null" : dt.GetValueOrDefault().Year + "-" + dt.GetValueOrDefault().Month.ToString("00") + "-" + dt.GetValueOrDefault().Day.ToString("00");
        }
    }

    /// <summary>
    /// The XmlElement names st, et, ste, ete and iy are what the XML holds, so changing them
    /// changes the XML this type reads and writes.
    /// </summary>
    [Serializable]
    public class DateTimeStartEnd : ICloneable {
        [XmlElement("st")]
        public DateTime? startTime;
        [XmlElement("et")]
        public DateTime? endTime;
        /// <summary>
        /// When an enabled flag is false, ToString and dateInRange treat that date as absent. print
        /// and ready ignore these flags.
        /// </summary>
        [XmlElement("ste")]
        public bool startTimeEnabled;
        [XmlElement("ete")]
        public bool endTimeEnabled;
        [XmlElement("iy")]
        public bool ignoreYear;

        /// <summary>
        /// These formats are static and shared by every instance, so changing one alters the text
        /// of all instances. ToString chooses between the two Cell formats.
        /// </summary>
        [XmlIgnore]
        public static string dateFormat = "MMMM d, yyyy";
        [XmlIgnore]
        public static string dateFormatNoYear = "MMMM d";
        [XmlIgnore]
        public static string dateFormatCell = "yyyy/M/d";
        [XmlIgnore]
        public static string dateFormatNoYearCell = "M/d";

        /// <summary>
        /// Empty when there is no start. Each '/' in the format is replaced by the current
        /// culture's date separator.
        /// </summary>
        public string StartDateStr {
            get {
                if (!startTime.HasValue)
                    return string.Empty;
                return startTime.Value.ToString("MM/dd/yyyy");
            }
        }

        public string EndDateStr {
            get {
                if (!endTime.HasValue)
                    return string.Empty;
                return endTime.Value.ToString("MM/dd/yyyy");
            }
        }

        /// <summary>
        /// Starts with no dates, both flags enabled and ignoreYear off. XmlSerializer needs a
        /// public parameterless constructor like this one.
        /// </summary>
        public DateTimeStartEnd() : this(null, null) {
        }

        public DateTimeStartEnd(DateTime? startTime, DateTime? endTime) : this(startTime, endTime, true, true, false) {
        }

        public DateTimeStartEnd(DateTime? startTime, DateTime? endTime, bool startTimeEnabled, bool endTimeEnabled, bool ignoreYear) {
            this.startTime = startTime;
            this.endTime = endTime;
            this.startTimeEnabled = startTimeEnabled;
            this.endTimeEnabled = endTimeEnabled;
            this.ignoreYear = ignoreYear;
        }


        /// <summary>
        /// A shallow copy is enough because every field is a nullable DateTime or a bool, so the
        /// clone changes independently of the original.
        /// </summary>
        public object Clone() {
            return this.MemberwiseClone();
        }

        public static bool ready(DateTimeStartEnd dtse) {
            if (dtse == null)
                return false;
            return dtse.ready();
        }

        public bool ready() {
            return startTime.HasValue && endTime.HasValue;
        }

        private static bool ListNotNullOrEmpty<T>(List<T> list) {
            if (list == null)
                return false;
            if (list.Count < 1)
                return false;
            return true;
        }

        /// <summary>
        /// Calls print on each range with the same options, skips ranges that give no text, and
        /// joins the rest with ', '. str stays null for a null or empty list. The result is true
        /// only if some range printed text.
        /// </summary>
        public static bool printListOf(List<DateTimeStartEnd> dtseList, bool forceStartEnd, bool useDate, bool useTime, out string str) {
            str = null;
            if (!ListNotNullOrEmpty(dtseList))
                return false;
            StringBuilder sb = new StringBuilder();
            bool hasOne = false;
            foreach (DateTimeStartEnd dtse in dtseList) {
                string tmp = null;
                if (!dtse.print(forceStartEnd, useDate, useTime, out tmp))
                    continue;
                if (hasOne)
                    sb.Append(", ");
                hasOne = true;
                sb.Append(tmp);
            }
            str = sb.ToString();
            return (sb.Length > 0);
        }

        /// <summary>
        /// Fails when forceStartEnd is set and either date is missing, when both dates are missing,
        /// or when neither useDate nor useTime adds text. Each side is written as yyyy/MM/dd, then
        /// ' - ', then h:mm tt, and the two sides are joined by ' to '.
        /// </summary>
        public bool print(bool forceStartEnd, bool useDate, bool useTime, out string str) {
            str = null;
            if (forceStartEnd && !(startTime.HasValue && endTime.HasValue))
                return false;
            if (!startTime.HasValue && !endTime.HasValue)
                return false;
            StringBuilder sb = new StringBuilder();
            bool wroteToSb = false;

            if (startTime.HasValue) {
                bool wroteDate = false;
                if (useDate) {
                    sb.Append(startTime.Value.ToString("yyyy/MM/dd"));
                    wroteToSb = wroteDate = true;
                }
                if (useTime) {
                    if (wroteDate)
                        sb.Append(" - ");
                    sb.Append(startTime.Value.ToString("h:mm tt"));
                    wroteToSb = wroteDate = true;
                }
            }
            if (wroteToSb)
                sb.Append(" to ");
            if (endTime.HasValue) {
                bool wroteDate = false;
                if (useDate) {
                    sb.Append(endTime.Value.ToString("yyyy/MM/dd"));
                    wroteToSb = wroteDate = true;
                }
                if (useTime) {
                    if (wroteDate)
                        sb.Append(" - ");
                    sb.Append(endTime.Value.ToString("h:mm tt"));
                    wroteToSb = wroteDate = true;
                }
            }
            str = sb.ToString();
            return (sb.Length > 0);
        }

        /// <summary>
        /// Shows only dates that are both present and enabled. A lone start is labelled 'Start
        /// Date:' and a lone end 'End Date:'; two dates are joined by ' to ' with no label.
        /// ignoreYear selects M/d, and 'None' means nothing was shown.
        /// </summary>
        public override string ToString() {
            StringBuilder sb = new StringBuilder();
            if (startTime.HasValue && startTimeEnabled) {
                if (!endTime.HasValue || !endTimeEnabled)
                    sb.Append("Start Date:");
                sb.Append(startTime.Value.ToString(ignoreYear ? dateFormatNoYearCell : dateFormatCell));
            }
            if (endTime.HasValue && endTimeEnabled) {
                if (startTime.HasValue && startTimeEnabled)
                    sb.Append(" to ");
                else
                    sb.Append("End Date:");
                sb.Append(endTime.Value.ToString(ignoreYear ? dateFormatNoYearCell : dateFormatCell));
            }
            if (sb.Length < 1)
                sb.Append("None");
            return sb.ToString();
        }

        /// <summary>
        /// Bounds cover whole days and are inclusive: begin is midnight of the start day and end is
        /// 23:59:59 of the end day. When no bound applies, every date is in range.
        /// </summary>
        public bool dateInRange(DateTime dateTime) {
            DateTime intime = dateTime;
            DateTime begin = intime;
            DateTime end = intime;
            bool useStuff = false;
            // Year-less mode needs both dates present and enabled; otherwise no bound is set and
            // the result is true.
            if (ignoreYear) {
                if (startTime.HasValue && endTime.HasValue && startTimeEnabled && endTimeEnabled) {
                    useStuff = true;
                    begin = new DateTime(intime.Year, startTime.Value.Month, startTime.Value.Day, 0, 0, 0);
                    end = new DateTime(intime.Year, endTime.Value.Month, endTime.Value.Day, 23, 59, 59);
                    // A start later in the year than the end wraps past the year's end. Example:
                    // start on 15 November, end on 10 February, input on 5 January of year Y. The
                    // end moves to Y+1, and because 5 January is on or before 10 February, the
                    // input also moves to Y+1 and falls inside. A March input stays in Y and falls
                    // before begin.
                    if (begin.Month > end.Month || (begin.Month == end.Month && begin.Day > end.Day)) {
                        end = end.AddYears(1);
                        if (intime.Month < end.Month || (intime.Month == end.Month && intime.Day <= end.Day))
                            intime = intime.AddYears(1);
                    }
                }
            } else {
                // With years, each bound is optional. A missing or disabled bound stays equal to
                // the input, which leaves that side open.
                if (startTime.HasValue && startTimeEnabled) {
                    useStuff = true;
                    begin = new DateTime(startTime.Value.Year, startTime.Value.Month, startTime.Value.Day, 0, 0, 0);
                }
                if (endTime.HasValue && endTimeEnabled) {
                    useStuff = true;
                    end = new DateTime(endTime.Value.Year, endTime.Value.Month, endTime.Value.Day, 23, 59, 59);
                }
            }
            if (!useStuff)
                return true;
            return intime >= begin && intime <= end;
        }

        /// <summary>
        /// Covers the whole given day, from midnight to 23:59:59, with both flags enabled. A date
        /// with no value gives false and a null range.
        /// </summary>
        public static bool getForDate(DateTime? date, out DateTimeStartEnd dtse) {
            dtse = null;
            if (!date.HasValue)
                return false;
            dtse = new DateTimeStartEnd(
                new DateTime(date.Value.Year, date.Value.Month, date.Value.Day, 0, 0, 0),
                new DateTime(date.Value.Year, date.Value.Month, date.Value.Day, 23, 59, 59)
            );
            return true;
        }

        /// <summary>
        /// Created on the first call to CompareStartTime and then shared by every caller.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<DateTimeStartEnd> StartTimeComparer = null;
        public static IComparer<DateTimeStartEnd> CompareStartTime() {
            if(StartTimeComparer == null)
                StartTimeComparer = new ComparerClasses.CompareStartTime();
            return StartTimeComparer;
        }

        public class ComparerClasses {
            public class CompareStartTime : IComparer<DateTimeStartEnd> {
                public int Compare(DateTimeStartEnd a, DateTimeStartEnd b) {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(DateTimeStartEnd a, DateTimeStartEnd b) {
                    // Both ranges need a start time, because .Value on an empty one throws
                    // InvalidOperationException.
                    return DateTime.Compare(a.startTime.Value, b.startTime.Value);
                }
            }
        }
    }

    public class DateTimeStartEndEventArgs : EventArgs {
        public DateTimeStartEnd dateTimeStartEnd;
        public Point point;

        public DateTimeStartEndEventArgs(DateTimeStartEnd dateTimeStartEnd, Point point) {
            this.dateTimeStartEnd = dateTimeStartEnd;
            this.point = point;
        }
    }
}
