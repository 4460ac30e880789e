/*
 * Holds one claim-form record: invoice, insurance, service day, settings XML, batch flag and
 * employee. printed and ts keep their defaults (false and the default DateTime) because the
 * constructor never sets them.
 */
using System;

namespace normeto.libs {
    public class HCFA_data
    {
        public bool batch;
        public DateTime? day;
        public int empid;
        public int insid;
        public int invoiceid;
        public bool printed;
        public DateTime ts;
        public string xml;
        public HCFA_data(int _invoiceid, int _insid, DateTime? _day, string _xml, bool _batch, int empid)
        {
            this.invoiceid = _invoiceid;
            this.insid = _insid;
            this.day = _day;
            this.xml = _xml;
            this.batch = _batch;
            this.empid = empid;
        }
        public virtual bool getReady()
        {
            // The ready flag is read under the key formed by appending 269 to an empty string.
            return CNIcomponent.getBoolFromXML(this.xml, "" + 269);
        }
    }
}
