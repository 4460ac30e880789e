/*
 * Success flag, a User and text; the constructor takes pass, then User, then text.
 */
namespace normeto.opti.allscript {
    public class resultsUser {
        public bool pass;
        public string text;
        public User user;
        public resultsUser(bool _pass, User _user, string _text) {
            pass = _pass;
            user = _user;
            text = _text;
        }
    }
}
