/*
 * A serializable note record holding account and note ids, an optional day, the text, a one-letter
 * type code and an xml string that stores display colours. typeToString maps the type code to a
 * label, and the BackColor and ForeColor properties read and write ARGB colours in the xml through
 * CNIcomponent. Clone copies every field.
 */
using System;
using System.Drawing;

namespace normeto.libs {
    [Serializable]
    public class Comment : ICloneable {
        /// <summary>
        /// Field order here differs from the constructor parameters, which take comid first and
        /// acctid second.
        /// </summary>
        public int acctid;
        public int comid;
        public DateTime? day;
        public String text;
        public char type;
        public String xml;
        private Comment() { }
        public Comment(int _comid, int _acctid, DateTime? _day, String _text, char _type)
            : this(_comid, _acctid, _day, _text, _type, "") { }
        public Comment(int _comid, int _acctid, DateTime? _day, String _text, char _type, String _xml) {
            this.comid = _comid;
            this.acctid = _acctid;
            this.day = _day;
            this.text = _text;
            this.type = _type;
            this.xml = _xml;
        }
        /// <summary>
        /// MemberwiseClone is enough for an independent copy because every field is a value type, a
        /// nullable value type or an immutable string.
        /// </summary>
        public object Clone() {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Any code other than the five listed letters, including lowercase ones, returns null
        /// rather than a label.
        /// </summary>
        public String typeToString() {
            switch (this.type) {
                case 'C':
                    return "Change Note";
                case 'F':
                    return "Failure Note";
                case 'M':
                    return "Medical Note";
                case 'N':
                    return "Personal Note";
                case 'X':
                    return "Correspondence Note";
                default:
                    return null;
            }
        }

        /// <summary>
        /// With no xml the colour defaults to White; otherwise the integer under key "b" is read
        /// back as an ARGB value.
        /// </summary>
        public virtual Color BackColor {
            get {
                if (String.IsNullOrEmpty(this.xml))
                    return Color.White;
                else
                    return Color.FromArgb(CNIcomponent.getIntFromXML(this.xml, "b"));
            }
            // The setter stores the colour as the decimal text of its ToArgb value, which the
            // getter turns back into a Color with FromArgb.
            set {
                this.xml = CNIcomponent.updateXML(this.xml, "b", value.ToArgb().ToString());
            }
        }

        /// <summary>
        /// Same scheme as BackColor, but under key "a" and with a Black default.
        /// </summary>
        public virtual Color ForeColor {
            get {
                if (String.IsNullOrEmpty(this.xml))
                    return Color.Black;
                else
                    return Color.FromArgb(CNIcomponent.getIntFromXML(this.xml, "a"));
            }
            set {
                this.xml = CNIcomponent.updateXML(this.xml, "a", value.ToArgb().ToString());
            }
        }
    }
}
