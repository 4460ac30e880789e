using System;
namespace NORMETO.CDate
{
    /// <summary> A <code>CDate</code> represents
	/// a specific instant in time.
	/// </summary>
    public class CDate
    {
        private DateTime dtDate;
        /// <summary>
        /// The default constructor leaves DateTime.MinValue.
        /// </summary>
        public CDate()
        {      }
        /// <summary>
        /// DateTime ticks are 100 ns, so milliseconds × 10000: 1000 ms is 10,000,000 ticks, one
        /// second after the Unix epoch, kind UTC.
        /// </summary>
        public CDate(long msSinceEpoch)
        {
            dtDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddTicks(msSinceEpoch * 10000);
        }
        /// <summary>   Constructor : Assigns the given date value in the 
        /// specified form and returns the new CDate instance
        /// </summary>
        /// <param name="date">         Value specifying the day of the month
        /// </param>
        /// <param name="month">        Value specifying the month, where 1=January, 2=Feb, etc.
        /// </param>
        /// <param name="year">         Value specifying the year
        /// </param>
        public CDate(int year, int month, int date)
        {
            dtDate=new DateTime(year,month,date);
        }
/// <summary>   This method is used to return the Hours value for the CDate object
        /// </summary>
        /// <returns>Hours value for the CDate object
        /// </returns>
        public int getHours()
        {
            return dtDate.Hour;
        }
        /// <summary>   This method is used to return the Year value for the CDate object
        /// </summary>
        /// <returns>Year value for the CDate object
        /// </returns>
        public int getYear()
        {
            return dtDate.Year;
        }
        /// <summary>   This method is used to return the Month value for the CDate object
        /// </summary>
        /// <returns>Month value for the CDate object
        /// </returns>
        public int getMonth()
        {
            return dtDate.Month;
        }
        /// <summary>   This method is used to return the Day of Month value for the CDate object
        /// </summary>
        /// <returns>Day of Month value for the CDate object
        /// </returns>
        public int getDate()
        {
            return dtDate.Day;
        }
        /// <summary>   This method is used to return the Minutes value for the CDate object
        /// </summary>
        /// <returns>Minutes value for the CDate object
        /// </returns>
        public int getMinutes()
        {
            return dtDate.Minute;
        }
        /// <summary>   This method is used to return the Seconds value for the CDate object
        /// </summary>
        /// <returns>Seconds value for the CDate object
        /// </returns>
        public int getSeconds()
        {
            return dtDate.Second;
        }
        /// <summary>   This method is used to set the Hours value for the CDate object
        /// </summary>
        /// <param name="hour">Value specifying the hour
        /// </param>
        public void setHours(int hour)
        {
            // Each setter rebuilds the value, dropping milliseconds and resetting the kind to
            // Unspecified. Out-of-range parts throw ArgumentOutOfRangeException.
            dtDate=new DateTime(dtDate.Year,dtDate.Month,dtDate.Day,hour,dtDate.Minute,dtDate.Second);
        }
        /// <summary>   This method is used to set the Minutes value for the CDate object
        /// </summary>
        /// <param name="minute">Value specifying the minute
        /// </param>
        public void  setMinutes(int minute)
        {
            dtDate=new DateTime(dtDate.Year,dtDate.Month,dtDate.Day,dtDate.Hour,minute,dtDate.Second);
        }
        /// <summary>   This method is used to return the Day of Week value for the given date
        /// </summary>
        /// <returns>Day of Week value for the given date
        /// </returns>
        public static int getDayOfWeek(DateTime? dt)
        {
            // Monday is 1 through Sunday 7. Null falls back to DateTime's default, which is a
            // Monday, so it returns 1.
            string dayWeek = dt.GetValueOrDefault().DayOfWeek.ToString();
            int daynum = 0;

            switch (dayWeek)
            {
                case "Monday": daynum = 1;
                    break;
                case "Tuesday": daynum = 2;
                    break;
                case "Wednesday": daynum = 3;
                    break;
                case "Thursday": daynum = 4;
                    break;
                case "Friday": daynum = 5;
                    break;
                case "Saturday": daynum = 6;
                    break;
                case "Sunday": daynum = 7;
                    break;
            }
            return daynum;
        }
        /// <summary>   This method is used to set the Seconds value for the CDate object
        /// </summary>
        /// <param name="second">Value specifying the seconds
        /// </param>
        public void  setSeconds(int second)
        {
            dtDate=new DateTime(dtDate.Year,dtDate.Month,dtDate.Day,dtDate.Hour,dtDate.Minute,second);
        }/// <summary>   This method is used to return a DateTime value from the given string Date representation.
        /// </summary>
        /// <param name="strDate">Value specifying the date string
        /// </param>
        /// <returns> DateTime value for the date representation
        /// </returns>
        /// <exception cref="System.ArgumentException"> If the argument is <code>null</code>.
        /// </exception>
        public static DateTime valueOf(String strDate)
        {
            // Parsing uses the current culture. Null throws ArgumentException, and unparseable
            // text throws FormatException.
            if (strDate == null)
            {
                throw new System.ArgumentException();
            }
            //get just the date part
            String[] newDate = Convert.ToDateTime(strDate).ToString("MM/dd/yyyy").Split('/');

            // Only year, month and day are kept, so any time of day is discarded.
            return new DateTime(System.Convert.ToInt32(newDate[2]), System.Convert.ToInt32(newDate[0]),System.Convert.ToInt32(newDate[1]));
        }
        /// <summary>   This method will validate the date.  It will check to see if the date is 
        /// at or above 8000AD.  If so, it will return null.  Otherwise it will return the 
        /// sql formatted date string.
        /// </summary>
        /// <returns>Formatted sql Date
        /// </returns>
        public static String validateDate(DateTime? dt)
        {
            // Years of 8000 and up give the unquoted SQL word null. Other dates give a quoted
            // year-month-day with two-digit month and day, so month 3 and day 5 become 03 and 05.
            // The year is not padded.
            return (dt.GetValueOrDefault().Year >= 8000)? "null": "'" + dt.GetValueOrDefault().Year + "-" + ((dt.GetValueOrDefault().Month.ToString().Length == 1)? '0' + dt.GetValueOrDefault().Month.ToString(): dt.GetValueOrDefault().Month.ToString()) + "-" + ((dt.GetValueOrDefault().Day.ToString().Length == 1)? '0' + dt.GetValueOrDefault().Day.ToString(): dt.GetValueOrDefault().Day.ToString()) + "'";
        }

        /// <summary>   This method will validate the date.  It will check to see if the date is 
        /// at or above 8000AD.  If so, it will return null.  Otherwise it will return the 
        /// date string without quotes.
        /// </summary>
        /// <returns>Formatted sql Date
        /// </returns>
        public static String validateDateWithoutCodes(DateTime? dt)
        {
            // Same rule without quotes around the date.
            return (dt.GetValueOrDefault().Year >= 8000) ? "null" : dt.GetValueOrDefault().Year + "-" + ((dt.GetValueOrDefault().Month.ToString().Length == 1) ? '0' + dt.GetValueOrDefault().Month.ToString() : dt.GetValueOrDefault().Month.ToString()) + "-" + ((dt.GetValueOrDefault().Day.ToString().Length == 1) ? '0' + dt.GetValueOrDefault().Day.ToString() : dt.GetValueOrDefault().Day.ToString());
        }
        
        public static DateTime valueOf(DateTime? stDate)
        {
            // Depends on the culture's text form having two hyphens with the year first. Null
            // gives an empty string, which ends up in the ArgumentException below.
            String s = stDate + "";
            if (s == null)
            {
                throw new System.ArgumentException();
            }
            int hypnl = s.IndexOf("-");
            int hypnl2 = s.LastIndexOf("-");
            if (hypnl == hypnl2 || hypnl <= 0 || hypnl >= s.Length)
            {
                throw new System.ArgumentException();
            }
            int year = Int32.Parse(s.Substring(0, hypnl));
            return new DateTime(year, Int32.Parse(s.Substring(hypnl + 1, hypnl2 - (hypnl + 1))) - 1, Int32.Parse(s.Substring(hypnl2 + 1)));
        }
    }
}
