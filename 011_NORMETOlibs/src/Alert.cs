/*
 * Holds one alert's account id, alert id, text and four boolean flags, all set together by the
 * single constructor; the fields are public and have no logic attached.
 */
namespace normeto.libs {
    public class Alert {
        public int acctid;
        public int alertid;
        public bool billPage;
        public bool patPage;
        public bool recPage;
        public bool schedPage;
        public string text;
        public Alert(int _acctid, int _alertid, string _text, bool _patPage,
                      bool _billPage, bool _schedPage, bool _recPage) {
            acctid = _acctid;
            alertid = _alertid;
            text = _text;
            patPage = _patPage;
            billPage = _billPage;
            schedPage = _schedPage;
            recPage = _recPage;
        }
    }
}
