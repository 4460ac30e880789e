/*
 * Payment record derived from CNIcomponent. The constructor sets the payment and invoice ids, day,
 * both balances and xml. acctid, empid and invoiceDt keep their defaults, 0 and DateTime.MinValue,
 * unless assigned afterward.
 */
using System;

using System.Xml.Serialization;

namespace normeto.libs
{
    /// <summary>
    /// Summary description for Payment.
    /// </summary>
    public class Payment : CNIcomponent
    {
        public int acctid;
        public DateTime day;
        public int empid;
        public long ins_bal;
        public DateTime invoiceDt;
        public int invoiceid;
        public long pat_bal;
        public int payid;
        public string xml;

        public Payment(int payid, DateTime day, int invoiceid, long pat_bal, long ins_bal, string xml)
        {
            this.payid = payid;
            this.day = day;
            this.invoiceid = invoiceid;
            this.pat_bal = pat_bal;
            this.ins_bal = ins_bal;
            this.xml = xml;
        }



    }
}
