/*
 * Wraps one day's schedule fragment from EmpSched together with the employee, date and location.
 * It reads the start (s), end (e), lunch (l) and lunch-minutes (d) tags from that fragment through
 * the static CNIcomponent helpers.
 */
using System;

namespace normeto.libs
{

    public class EmpSchedDay
    {
        
        public DateTime? day;
        public string dayxml;
        public int empid;
        public int locid;

        public EmpSchedDay(int empid, DateTime? day, string dayxml, int _locid)
        {
            this.empid = empid;
            this.day = day;
            this.dayxml = dayxml;
            this.locid = _locid;
        }

        public virtual DateTime? geteTime()
        {
            return CNIcomponent.getTimeFromXML(dayxml, "e");
        }

        /// <summary>
        /// Returns the end tag as raw text instead of parsing it as a time.
        /// </summary>
        public virtual string geteTime1()
        {
            string i = CNIcomponent.getStrFromXML(dayxml, "e");
            return i;
        }

        public virtual int getlmin()
        {
            return CNIcomponent.getIntFromXML(dayxml, "d");
        }

        public virtual DateTime? getlTime()
        {
            return CNIcomponent.getTimeFromXML(dayxml, "l");
        }

        public virtual DateTime? getsTime()
        {
            return CNIcomponent.getTimeFromXML(dayxml, "s");
        }

        public virtual string getString()
        {
            // Gives the same text as EmpSched.getDayString, so an empty fragment gives "".
            return EmpSched.getDayString(dayxml);
        }
    }
}
