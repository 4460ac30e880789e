/*
 * Holds one employee's schedule for a single location and day, storing the caller's list of
 * start/end ranges by reference rather than copying it.
 */
using normeto.libs;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;

namespace ZendeNo
{
    public class EmpSchedDataWrapper : DataWrapper
    {
        public List<DateTimeStartEnd> dateTimeStartEndList;

        public EmpSchedDataWrapper()
        {
        }

        public EmpSchedDataWrapper(int empid, int locid, DateTime day, List<DateTimeStartEnd> dateTimeStartEndList)
        {
            this.empid = empid;
            this.locid = locid;
            this.startDateTime = day;
            this.dateTimeStartEndList = dateTimeStartEndList;
        }
    }
}
