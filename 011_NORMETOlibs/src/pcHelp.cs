/*
 * Pairs an account id with a nullable last exam date, both stored as given.
 */
namespace normeto.libs
{
    using System;

    public class pcHelp
    {
        public int acctid;
        public DateTime? last_exam;

        public pcHelp(int _acctid, DateTime? _last_exam)
        {
            this.acctid = _acctid;
            this.last_exam = _last_exam;
        }
    }
}
