/*
 * Holds a number, an fid string and a pattern, parsed from or written back as "num,fid,pattern".
 */
using System;
namespace normeto.libs
{
    public class WizField
    {
        public string fid;
        public int num;
        public string pattern;
        /// <summary>
        /// Only the first two commas split the fields, and everything after the second comma
        /// becomes the pattern, so the pattern may itself contain commas.
        /// </summary>
        public WizField(string line)
        {
            int num = line.IndexOf(',');
            this.num = int.Parse(StringExtensions.DoSubString(line, 0, num));
            int num2 = line.IndexOf(',', num + 1);
            this.fid = StringExtensions.DoSubString(line, num + 1, num2);
            this.pattern = line.Substring(num2 + 1);
        }
        public WizField(int _num, string _fid, string _pattern)
        {
            this.num = _num;
            this.pattern = _pattern;
            this.fid = _fid;
        }
        /// <summary>
        /// Writes the fields in the same order the string constructor reads them.
        /// </summary>
        public override string ToString()
        {
            return new System.Text.StringBuilder().Append(this.num).Append(",").Append(this.fid).Append(',').Append(this.pattern).ToString();
        }

    }
}
