/*
 * Success flag, a Patient and text; the constructor takes pass, then Patient, then text.
 */
namespace normeto.opti.allscript {
    public class resultsPat {
        public bool pass;
        public string text;
        public Patient p;
        public resultsPat(bool _pass, Patient _p, string _text) {
            pass = _pass;
            p = _p;
            text = _text;
        }
    }
}
