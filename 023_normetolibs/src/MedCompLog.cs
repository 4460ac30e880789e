/*
 * Records one logged edit of component XML with the employee, account, times and host behind it,
 * and answers questions by reading keys out of that XML string. getValue returns a single entry,
 * while the two counters walk the integer keys listed in the XML.
 */
using System;

namespace normeto.libs {
    [Serializable]
    public class MedCompLog : ICloneable {
        public DateTime datetime;
        public DateTime? med_rec_date;
        public int acctid;
        public int empid;
        public int logid;
        public String xml;
        public String host;

        public MedCompLog(){}

        public MedCompLog(DateTime _datetime, int _empid, int _acctid, DateTime? _med_rec_date, int _logid, String _xml, string _host) {
            datetime = _datetime;
            empid = _empid;
            acctid = _acctid;
            med_rec_date = _med_rec_date;
            logid = _logid;
            xml = _xml;
            host = _host;
        }

        public object Clone() {
            // Makes a shallow copy, so the copy refers to the same xml and host strings.
            return this.MemberwiseClone();
        }
        /// <summary>
        /// Returns the datetime
        /// </summary>
        public override String ToString() {
            // The slash in this format is replaced by the current culture's date separator.
            return datetime.ToString("MM/dd/yyyy HH:mm:ss");
        }
        /// <summary>
        /// Gets the value from the xml with this data
        /// </summary>
        public string getValue(int val) {
            return CNIcomponent.getStrFromXML(this.xml, val.ToString());
        }
        public string getValue(string val) {
            return CNIcomponent.getStrFromXML(this.xml, val);
        }
        /// <summary>
        /// return the number of fields changed
        /// </summary>
        public int getNumberChanged() {
            int[] vals = MedComp.getIntsFromXML(this.xml);
            int number = 0;
            // Counts keys whose stored value differs from "_"; a key whose lookup returns null
            // still counts.
            for (int z = 0; z < vals.Length; z++) if (!"_".Equals(CNIcomponent.getStrFromXML(this.xml, vals[z].ToString()))) number++;
            return number;
        }
        /// <summary>
        /// Determines the number changed
        /// </summary>
        public int getNumberModified() {
            return getNumberModified(null);
        }

        public int getNumberModified(Field[] diagFields) {
            int[] vals = MedComp.getIntsFromXML(this.xml);
            // Starts from the count of listed keys, then adds one for each of keys 43, 48, 53 and
            // 58, and for each diagFields entry, whose "s"-suffixed entry exists.
            int number = vals.Length;
            for (int z = 43; z < 63; z += 5) {
                if (CNIcomponent.getStrFromXML(this.xml, z + "s") != null) number++;
            }
            if (diagFields != null) {
                for (int z = 0; z < diagFields.Length; z++) {
                    if (CNIcomponent.getStrFromXML(this.xml, diagFields[z].fid + "s") != null) number++;
                }
            }
            return number;
        }

    }
}
