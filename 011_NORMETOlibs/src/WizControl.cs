/*
 * Holds one control's layout, read from or written as a comma-separated line ordered fid, type, x,
 * y, width, height. The string constructor and ToString use the same six-field order, so parsed
 * lines format back to their values; letter_num and text are set only by the full constructor.
 */
using System;
using System.Text;
using Libraries1;

namespace normeto.libs
{
    public class WizControl
    {
        public int fid;
        public int height;
        public int letter_num;
        public string text;
        public int type;
        public int width;
        public int x;
        public int y;

        /// <summary>
        /// Fields after the sixth are ignored, fewer than six throw IndexOutOfRangeException, and a
        /// non-integer field makes int.Parse throw FormatException.
        /// </summary>
        public WizControl(string line)
        {
            char[] separator = new char[1] { ',' };
            string[] strArray = line.Split(separator);

            this.fid = int.Parse(strArray[0]);
            this.type = int.Parse(strArray[1]);
            this.x = int.Parse(strArray[2]);
            this.y = int.Parse(strArray[3]);
            this.width = int.Parse(strArray[4]);
            this.height = int.Parse(strArray[5]);
        }

        public WizControl(int _letter_num, int _fid, int _type, int _x, int _y, int _width, int _height, string _text)
        {
            letter_num = _letter_num;
            fid = _fid;
            type = _type;
            x = _x;
            y = _y;
            width = _width;
            height = _height;
            text = _text;
        }

        public override string ToString()
        {
            return new StringBuilder().Append(this.fid).Append(",").Append(this.type).Append(',').Append(this.x).Append(',').Append(this.y).Append(',').Append(this.width).Append(',').Append(this.height).ToString();
        }

    }
}
