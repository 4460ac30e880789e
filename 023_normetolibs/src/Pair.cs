/*
 * Holds a tab number and a file id, and converts them to and from the text form "tab,fid".
 */
using System;
using System.Linq;
using System.Text;

namespace normeto.libs
{
    public class Pair
    {
        public int fid;
        public int tab;
        public Pair() : this("")
        { }
        /// <summary>
        /// Parses "tab,fid": "3,42" gives tab 3 and fid 42, "3" sets only tab, null or empty leaves
        /// both zero, and Int32.Parse throws on a non-numeric part.
        /// </summary>
        public Pair(string xml)
        {
            if (xml == null || xml.Equals(""))
                return;
            char[] separator = { ',' };
            string[] strlist = xml.Split(separator);
            if (strlist.Length > 0)
            {
                this.tab = Int32.Parse(strlist[0]);
            }
            if (strlist.Length > 1)
            {
                this.fid = Int32.Parse(strlist[1]);
            }
        }
        public Pair(int _tab, int _fid)
        {
            this.tab = _tab;
            this.fid = _fid;
        }

        public virtual string writeXML()
        {// write to XML block
            return new StringBuilder().Append(this.tab).Append(",").Append(this.fid).ToString();
        }
    }
}
