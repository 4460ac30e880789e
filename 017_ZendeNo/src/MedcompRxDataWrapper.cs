/*
 * Record for an account, employee, location and start time with two counters, specRxCount and
 * clRxCount, which both start at zero.
 */
using normeto.libs;
using normeto.opti.utilities;
using System;

namespace ZendeNo
{
    public class MedcompRxDataWrapper : DataWrapper
    {
        public int specRxCount;
        public int clRxCount;

        public MedcompRxDataWrapper()
        {
        }

        public MedcompRxDataWrapper(int acctid, int empid, int locid, DateTime startDateTime)
        {
            this.acctid = acctid;
            this.empid = empid;
            this.locid = locid;
            this.startDateTime = startDateTime;
        }
    }
}
