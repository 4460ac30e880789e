/*
 * Holds fixed times of day and an interval type whose contains check includes both endpoints.
 * print formats a TimeSpan either as whole hours and two-digit minutes, like "1h:30m", or as
 * decimal hours.
 */
using System;
using System.Text;
using System.ComponentModel;

namespace normeto.libs {
    public class NORMETOTimeSpan {
        /// <summary>
        /// These fields are public and not readonly, so any code can reassign them for all users.
        /// </summary>
        public static TimeSpan Morning = new TimeSpan(0, 0, 0);
        public static TimeSpan Noon = new TimeSpan(12, 0, 0);
        public static TimeSpan BeginLunch = new TimeSpan(11, 0, 0);
        public static TimeSpan EndLunch = new TimeSpan(14, 0, 0);
        public static TimeSpan Evening = new TimeSpan(24, 0, 0);
        public static TimeSpan EndEarly = new TimeSpan(10, 0, 0);
        public static TimeSpan BeginLate = new TimeSpan(15, 0, 0);

        public enum PrintFormat {
            [Description("Standard")]
            Standard,
            [Description("Hours with Decimal")]
            HoursWithDecimal,
        }

        public NORMETOTimeSpan(TimeSpan start, TimeSpan end) {
            this.intervalStart = start;
            this.intervalEnd = end;
        }

        public bool contains(TimeSpan t) {
            // An interval with either bound at zero never contains anything, so an interval
            // starting at Morning always returns false.
            if (this.intervalStart == TimeSpan.Zero)
                return false;
            else if (this.intervalEnd == TimeSpan.Zero)
                return false;
            else {
                // TimeSpan.CompareTo returns -1, 0 or 1, so this is true when start <= t <= end,
                // except when start, end and t are all equal; for 11:00–14:00, both 11:00 and
                // 14:00 are inside.
                return this.intervalStart.CompareTo(t) < this.intervalEnd.CompareTo(t);
            }
        }

        public TimeSpan intervalStart;
        public TimeSpan intervalEnd;

        /// <summary>
        /// A null ts gives an empty string, and a null format is treated as Standard.
        /// </summary>
        public static string print(TimeSpan? ts, NORMETOTimeSpan.PrintFormat? printFormat) {
            if (!ts.HasValue)
                return "";
            StringBuilder sb = new StringBuilder();
            if (!printFormat.HasValue || printFormat.Value.Equals(PrintFormat.Standard)) {
                // Hours are truncated toward zero, so 1h59m gives 1 and 26h05m gives 26; seconds
                // are never shown.
                if ((int)(ts.Value.TotalHours) >= 1 || (int)(ts.Value.TotalHours) <= -1) {
                    if ((int)(ts.Value.TotalHours) <= -1) {
                        sb.Append("-");
                        sb.Append((int)(ts.Value.TotalHours) * -1);
                    } else
                        sb.Append((int)(ts.Value.TotalHours));
                } else {
                    // Negative spans under an hour get their sign here: -45 minutes prints as
                    // "-0h:45m".
                    if (ts.Value.Minutes <= -1)
                        sb.Append("-");
                    sb.Append("0");
                }
                sb.Append("h:");
                // Minutes has the same sign as the span, so the sign is dropped here and the value
                // padded to two digits; -2h05m becomes "-2h:05m".
                if (ts.Value.Minutes > 9 || ts.Value.Minutes < -9) {
                    if (ts.Value.Minutes < -9)
                        sb.Append(ts.Value.Minutes * -1);
                    else
                        sb.Append(ts.Value.Minutes);
                } else {
                    if (ts.Value.Minutes <= -1)
                        sb.Append("0").Append(ts.Value.Minutes * -1);
                    else
                        sb.Append("0").Append(ts.Value.Minutes);
                }
                sb.Append("m");
            } else if (printFormat.Value.Equals(PrintFormat.HoursWithDecimal))
                sb.Append(ts.Value.TotalHours);
            return sb.ToString();
        }
    }
}
