using System;
using System.Windows.Forms;

namespace NORMETO.CDate{
	/// <summary>
	/// Wraps one DateTime; the parameterless constructor leaves it at default(DateTime), midnight
	/// of 0001-01-01.
	/// </summary>
	public class CTime{

		DateTime dtDate;
		
		public CTime(){
		}
		
		/// Initializes a CTime object with a millisecond timestamp
		/// @param msSinceEpoch Milliseconds since the Epoch
		public CTime(long msSinceEpoch){
			// One millisecond is 10,000 ticks, so 1500 ms becomes 15,000,000 ticks.
			dtDate = new DateTime(msSinceEpoch * 10000);
		}
		
		public CTime(int year, int month, int date){
			// Time is midnight; an impossible date such as month 13 throws
			// ArgumentOutOfRangeException.
			dtDate = new DateTime(year, month, date);
		}

		/// Retrieves the hour of a day in a 24-hour format.
		/// @return Returns the hour in 24-hour format.
		public int getHours(){
			return(dtDate.Hour);
		}

		public int getYear(){
			return(dtDate.Year);
		}
		
		public int getMonth(){
			return(dtDate.Month);
		}
		
		public int getDate(){
			return(dtDate.Day);
		}

		/// Retrieves the minute part of a given time.
		/// @return Returns the minute.
		public int getMinutes(){
			return(dtDate.Minute);
		}

		/// Retrieves the seconds part of a given time.
		/// @return Returns the seconds.
		public int getSeconds(){
			return(dtDate.Second);
		}

		///	Sets the hour of a day in a 24-hour format.
		/// @param hour hour in 24-hour format.
		public void setHours(int hour){
			// DateTime is immutable, so each setter rebuilds it; milliseconds are dropped, and an
			// out-of-range value throws before dtDate changes.
			dtDate = new DateTime(dtDate.Year, dtDate.Month, dtDate.Day, hour, dtDate.Minute, dtDate.Second);
		}

		/// Sets the minute of an hour.
		/// @param minute minute.
		public void setMinutes(int minute){
			dtDate = new DateTime(dtDate.Year, dtDate.Month, dtDate.Day, dtDate.Hour, minute, dtDate.Second);
		}

		/// Sets the second of timestamp.  
		/// @param second second.
		public void setSeconds(int second){
			dtDate = new DateTime(dtDate.Year, dtDate.Month, dtDate.Day, dtDate.Hour, dtDate.Minute, second);
		}
		
		/// <summary>
		/// The date comes from parsing the whole text, while the hour, minute and second come from
		/// splitting the raw text on ':', so the text must start with the hour; "13:05:09" gives
		/// today's date at 13:05:09.
		/// </summary>
		public static DateTime valueOf(string strDate){
			if(strDate==null){throw new ArgumentException();}
			
			string strTime = Convert.ToDateTime(strDate).TimeOfDay.ToString();
			string[] strDateOnly = Convert.ToDateTime(strDate).ToString("MM/dd/yyyy").Split('/');
			string[] strComponents = strDate.Split(':');
			
			return(new DateTime(Convert.ToInt32(strDateOnly[2]), Convert.ToInt32(strDateOnly[0]), Convert.ToInt32(strDateOnly[1]), Convert.ToInt32(strComponents[0]), Convert.ToInt32(strComponents[1]), Convert.ToInt32(strComponents[2])));
		}

		/// <summary>
		/// Same rules as valueOf(string).
		/// </summary>
		public static DateTime valueOfA(string strDate){
			if (strDate == null) { throw new ArgumentException(); }
			
			string strTime = Convert.ToDateTime(strDate).TimeOfDay.ToString();
			string[] strDateOnly = Convert.ToDateTime(strDate).ToString("MM/dd/yyyy").Split('/');
			string[] strComponents = strDate.Split(':');

			return(new DateTime(Convert.ToInt32(strDateOnly[2]), Convert.ToInt32(strDateOnly[0]), Convert.ToInt32(strDateOnly[1]), Convert.ToInt32(strComponents[0]), Convert.ToInt32(strComponents[1]), Convert.ToInt32(strComponents[2])));
		}
		
		public static DateTime valueOf(DateTime? stDate){
			string strDate = stDate.ToString();
			
			if(strDate==null){throw new ArgumentException();}
			// The year is the text before the first dash, the month lies between the dashes, and
			// the day is everything after the last dash.
			int index = strDate.IndexOf("-");
			int index2 = strDate.LastIndexOf("-");
			
			// A value with no dashes, one dash or a leading dash is rejected; a null value formats
			// as "" and fails here.
			if (index == index2 || index <= 0 || index >= strDate.Length) {
				throw new ArgumentException ();
			}
			int year = Int32.Parse(strDate.Substring(0, index));
			int month = Int32.Parse(strDate.Substring(index + 1, index2 - (index + 1)));
			int day = Int32.Parse(strDate.Substring(index2 + 1));
			
			return(new DateTime(year, month, day));
		}

		/// <summary>
		/// Fields are not zero-padded, so 9:05:03 gives "9:5:3"; null gives "0:0:0".
		/// </summary>
		public static string validateTime(DateTime ? dt){
			return(dt.GetValueOrDefault().Hour + ":" + dt.GetValueOrDefault().Minute + ":" + dt.GetValueOrDefault().Second);
		}
	}
}
