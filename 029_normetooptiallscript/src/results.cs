/*
 * Success flag plus text; addUser fills text with a GUID or the raw reply.
 */
namespace normeto.opti.allscript {
    public class results {
        public bool pass;
        public string text;
        public results(bool _pass, string _text) {
            pass = _pass;
            text = _text;
        }
    }
}
