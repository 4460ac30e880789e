/*
 * Record tying a row, given by table number and id, to an account, employee, location and start
 * time, plus a race code string.
 */
using normeto.libs;
using System;

namespace ZendeNo
{
    public class MedcompDataWrapper : DataWrapper
    {
        public String raceCodeStr;

        public MedcompDataWrapper()
        {
        }

        public MedcompDataWrapper(long tableNumber, long id, int acctid, int empid, int locid, DateTime startDateTime)
        {
            this.tableNumber = tableNumber;
            this.id = id;
            this.acctid = acctid;
            this.empid = empid;
            this.locid = locid;
            this.startDateTime = startDateTime;
        }
    }
}
