using System;
using normeto.opti.utilities;
using System.Xml.Serialization;


namespace normeto.libs
{
    [System.Serializable]
    public class HipaaDisclosure
    {
        public int acctid;  // FK for account that the disc is for
        public int counter; // number of disclosures for patient
        public DateTime? date;
        public string purpose; // Why the disclosure is being made
        public string what;    // what was disclosed
        public string toWhom;  // Receiver
        public int empidByWhom; // employee who made the disclosure

        /// <summary>
        /// _counter is the last parameter although it is the second field. _empid and _counter are
        /// both int, so swapping them still compiles.
        /// </summary>
        public HipaaDisclosure(int _acctid, DateTime? _date, string _purpose, string _what, string _toWhom, int _empid, int _counter) {
            this.acctid = _acctid;
            this.date = _date;
            this.purpose = _purpose;
            this.what = _what;
            this.toWhom = _toWhom;
            this.empidByWhom = _empid; 
            this.counter = _counter;
        }
    }//end class HipaaDisclosure
}
