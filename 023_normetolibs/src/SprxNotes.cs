/*
 * Serializable holder for an account id, a date and an xml string, which the three-argument
 * constructor copies unchanged.
 */
using System;

namespace normeto.libs
{
    [Serializable]
    public class SprxNotes
    {
        public int acctid;

        public DateTime medRecDate; //date

        public string xml;
        public SprxNotes() { }

        public SprxNotes(int acctid, DateTime medRecDate, string xml)
            : this()
        {
            this.acctid = acctid;
            this.medRecDate = medRecDate;
            this.xml = xml;
        }
    }
}
