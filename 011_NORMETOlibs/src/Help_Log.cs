/*
 * Plain holder for one help-log entry: an action code, a sub-action code and its text.
 */
namespace normeto.libs {
    public class Help_Log
    {
        public int action;
        public int subaction;
        public string text;
        public Help_Log(int _action, int _subaction, string _text)
        {
            this.action = _action;
            this.subaction = _subaction;
            this.text = _text;
        }
    }
}
