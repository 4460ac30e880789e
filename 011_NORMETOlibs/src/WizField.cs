/*
 * Holds a number, a fid string and a pattern as one comma-separated line; the string constructor
 * splits at the first two commas and ToString joins them back.
 */
using System;
using System.Text;
using Libraries1;

namespace normeto.libs
{
    public class WizField
    {

        public string fid;
        public int num;
        public string pattern;

        public WizField(string line)
        {
            int index = line.IndexOf(',');
            num = int.Parse(Strings.DoSubString(line, 0, index));
            // The search starts after the first comma to find the second; if there is none, num3
            // is -1 and the pattern read starts at index 0.
            int num3 = line.IndexOf(',', index + 1);

            this.fid = Strings.DoSubString(line, index + 1, num3);
            this.pattern = Strings.DoSubString(line, num3 + 1);

        }

        public WizField(int _num, string _fid, string _pattern)
        {
            num = _num;
            pattern = _pattern;
            fid = _fid;
        }

        public override string ToString()
        {
            return new StringBuilder().Append(this.num).Append(",").Append(this.fid).Append(',').Append(this.pattern).ToString();
        }

    }
}
