/*
 * Holds one frame page record for an account and location, with its status, dates and tag-keyed
 * XML detail string, and builds a one-line summary from selected tags.
 */
using System;
using System.Text;

namespace normeto.libs
{

    public class FramePageData : CNIcomponent
    {
        public int acctid;
        public DateTime? day;
        public DateTime? dispday;
        public DateTime? expectedDate;
        public int fpid;
        public string status;
        public string xml;
        public int locid;
        

        public FramePageData(int acctid, int fpid, DateTime? day, string xml, DateTime? dispday, string _status, DateTime? _expectedDate, int _locid)
        {
            this.acctid = acctid;
            this.fpid = fpid;
            this.day = day;
            this.xml = xml;
            this.dispday = dispday;
            this.status = _status;
            this.expectedDate = _expectedDate;
            
            this.locid = _locid;
        }

        /// <summary>
        /// Joins the values of the given tags with single spaces, skipping any that come back null.
        /// The result is trimmed so it has no leading space.
        /// </summary>
        public virtual string addNotes(string[] data)
        {
            StringBuilder ret = new StringBuilder();
            for (int i = 0;i < data.Length;i++)
            {
                string val = getValue(data[i]);
                if (val != null)
                {
                    ret.Append(" " + val);
                }
            }
            return ret.ToString().Trim();
        }

        public virtual string getSummary()
        {
            // The summary order is tag I, then x, then a through h.
            string[] back = new string[10];
            back[0] = "I";
            back[1] = "x";
            back[2] = "a";
            back[3] = "b";
            back[4] = "c";
            back[5] = "d";
            back[6] = "e";
            back[7] = "f";
            back[8] = "g";
            back[9] = "h";
            return addNotes(back);
        }

        public virtual string getValue(string pattern)
        {
            return getStrFromXML(xml, pattern);
        }

        public override string ToString()
        {
            // A null day gives "", because Nullable.ToString returns an empty string when no value
            // is set.
            return day.ToString();
        }
    }
}
