/*
 * Holds one employee's weekly schedule as seven per-day XML fragments, indexed 0 (Sunday) through
 * 6 (Saturday). Each fragment carries start, end and lunch times under the tags s, e and l, and
 * the lunch minutes under d. readXML fills the array from a record whose days sit in numbered
 * tags, and writeXML emits that record again. getDay wraps a single fragment in an EmpSchedDay,
 * while the static helpers build a fragment, render one as text and format times on a 12-hour
 * clock.
 */
using System;
using Libraries1;

namespace normeto.libs
{
	public class EmpSched : CNIcomponent
	{

		public DateTime? day;
		public int empid;
		public string[] xml;
        public int locid;

        /// <summary>
        /// Only readXML uses this constructor, setting the fields afterwards; the array still gets
        /// seven slots so every day index is valid.
        /// </summary>
        private EmpSched()
		{
			xml = new string[7];
		}

		public EmpSched(int _empid, DateTime? _date, int _locid)
		{
			xml = new string[7];
			empid = _empid;
			day = _date;
            locid = _locid;
		}

		/// <summary>
		/// Maps the weekday name to the same 0–6 index the array uses. A null date falls back to
		/// the default DateTime's weekday rather than throwing.
		/// </summary>
		public virtual EmpSchedDay getDay(DateTime? d)
		{
			string temp = d.GetValueOrDefault().DayOfWeek.ToString();
			int day = -1;
			if ("Sunday".Equals(temp))
				day = 0;
			else if ("Monday".Equals(temp))
				day = 1;
			else if ("Tuesday".Equals(temp))
				day = 2;
			else if ("Wednesday".Equals(temp))
				day = 3;
			else if ("Thursday".Equals(temp))
				day = 4;
			else if ("Friday".Equals(temp))
				day = 5;
			else if ("Saturday".Equals(temp))
				day = 6;
			return new EmpSchedDay(empid, d, xml[day], locid);
		}

		/// <summary>
		/// Takes the array index directly, so d outside 0–6 throws. The returned day carries this
		/// schedule's stored date, not a date matching the index.
		/// </summary>
		public virtual EmpSchedDay getDay(int d)
		{
			return new EmpSchedDay(empid, day, xml[d], locid);
		}

		/// <summary>
		/// Returns "" for an empty fragment so getString can skip days off. A null fragment throws
		/// here because Equals is called on it.
		/// </summary>
		public static string getDayString(string val)
		{
			if (val.Equals(""))
			{
				return "";
			}
			return "" + getStringFromTime(getTimeFromXML(val, "s")) + " - " + getStringFromTime(getTimeFromXML(val, "e")) + "      lunch:" + getStringFromTime(getTimeFromXML(val, "l")) + "    (lunch time:" + getIntFromXML(val, "d") + ')';
		}

		/// <summary>
		/// Cuts out the text between &lt;n&gt; and &lt;/n&gt;. The offset start + 2 + digit count
		/// skips the whole opening tag, e.g. "&lt;3&gt;" is 3 characters for day 3. A missing tag
		/// or any exception yields "".
		/// </summary>
		public static string getDayXML(string xml, int day)
		{
			string ds;
			try
			{
				ds = "" + day;
				int start = xml.IndexOf("<" + day + '>');
				int end = xml.IndexOf("<" + '/' + day + '>');
				if ((start == -1) || (end == -1))
				{
					return "";
				}
				return xml.DoSubString(start + 2 + ds.DoLength(), end);
			}
			catch (Exception)
			{
			}
			return "";
		}

		public virtual DateTime? geteTime(int num)
		{
			return getTimeFromXML(xml[num], "e");
		}

		public virtual int getlmin(int num)
		{
            return getIntFromXML(xml[num], "d");
		}

		public virtual DateTime? getlTime(int num)
		{
			return getTimeFromXML(xml[num], "l");
		}

		public virtual DateTime? getsTime(int num)
		{
			return getTimeFromXML(xml[num], "s");
		}

		/// <summary>
		/// Days with an empty fragment are left out, and every kept day except Saturday ends with a
		/// comma.
		/// </summary>
		public virtual string getString()
		{
			string result = "";
			string dayf = getDayString(xml[0]);
			if (!dayf.Equals(""))
			{
				result = "S: " + dayf + ',';
			}
			dayf = getDayString(xml[1]);
			if (!dayf.Equals(""))
			{
				result = result + "M : " + dayf + ',';
			}
			dayf = getDayString(xml[2]);
			if (!dayf.Equals(""))
			{
				result = result + "T : " + dayf + ',';
			}
			dayf = getDayString(xml[3]);
			if (!dayf.Equals(""))
			{
				result = result + "W : " + dayf + ',';
			}
			dayf = getDayString(xml[4]);
			if (!dayf.Equals(""))
			{
				result = result + "Th: " + dayf + ',';
			}
			dayf = getDayString(xml[5]);
			if (!dayf.Equals(""))
			{
				result = result + "F : " + dayf + ',';
			}
			dayf = getDayString(xml[6]);
			if (!dayf.Equals(""))
			{
				result = result + "S : " + dayf;
			}
			return result;
		}

		public static string getStringFromTime(DateTime? time)
		{
			// A null time reads as the default DateTime, which is midnight. Hours above 12 are
			// shifted, so 14:05 becomes "2:05PM".
			int hour = time.GetValueOrDefault().Hour;
			int min = time.GetValueOrDefault().Minute;
			string minlet = "";
			// Pads minutes below 10, so 9 becomes "09".
			if (min < 10)
			{
				minlet = "0";
			}
			if (hour > 12)
			{
				return "" + (hour - 12) + ":" + minlet + min + "PM";
			}
			return "" + hour + ":" + minlet + min + "AM";
		}

		public virtual bool isEmpty()
		{
			if (xml != null)
			{
				for (int i = 0;i < xml.Length;i++)
				{
					if ((xml[i] != null) && !xml[i].Equals(""))
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Unlike getDay(int), an out-of-range index gives false instead of an exception.
		/// </summary>
		public virtual bool isWorkingDay(int day)
		{
			if ((day > 6) || (day < 0))
			{
				return false;
			}
			if ((xml[day] == null) || xml[day].Equals(""))
			{
				return false;
			}
			return true;
		}

		public static string makeDayXML(DateTime? stime, DateTime? etime, DateTime? ltime, int lmin)
		{
			// A null time concatenates as empty text; otherwise the DateTime's default string form
			// is used.
			return "<s>" + stime + "</s>" + "<e>" + etime + "</e>" + "<l>" + ltime + "</l>" + "<d>" + lmin + "</d>";
		}

		public static CNIcomponent readXML(string xml)
		{
			EmpSched es = new EmpSched();
			es.empid = getIntFromXML(xml, "a");
			es.day = getDateFromXML(xml, "b");
			for (int i = 0;i < 7;i++)
			{
				es.xml[i] = getDayXML(xml, i);
			}
			return es;
		}

		/// <summary>
		/// locid is not part of this record; it is only set through the public constructor.
		/// </summary>
		public virtual string writeXML()
		{
			string xmlval = makexml(xml[0], "" + 0);
			for (int i = 1;i < 7;i++)
			{
				xmlval = xmlval + makexml(xml[i], "" + i);
			}
			return makexml(empid, "a") + makexml(day, "b") + xmlval;
		}
	}
}
