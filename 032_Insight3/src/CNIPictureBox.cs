/*
 * A picture box that holds an image id and an optional table number, exchanged as the string "id"
 * or "id-tbl", where a table of -1 means none. Clicks go to the handler given in the constructor
 * rather than to the Click event. Arrow keys are kept as input for the box.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using normeto.opti.utilities;

namespace Insight3
{
    public class CNIPictureBox : PictureBox
    {
        public EventHandler eh;
        public int createnew = 0, ctype = 0;
        private int img_id = 0;
        public int tbl = -1;

        public CNIPictureBox(EventHandler _eh, int _ctype, int _createnew)
        {
            eh = _eh;
            ctype = _ctype;
            createnew = _createnew;
        }

        public virtual string getImg_id()
        {
            if (tbl == -1) return img_id + "";
            return img_id + "-" + tbl;
        }

        protected override bool IsInputKey(Keys key)
        {
            // Arrow keys count as input, so they reach the box's key events instead of moving
            // focus.
            if (key.Equals(Keys.Up) || key.Equals(Keys.Down)
                    || key.Equals(Keys.Right) || key.Equals(Keys.Left))
                return true;
            else
                return base.IsInputKey(key);
        }
        protected override void OnClick(EventArgs e)
        {
            // base.OnClick is not called, so Click subscribers do not run; the handler gets this
            // box and null event args.
            if (eh != null)
                eh(this, null);
        }

        protected override void OnEnter(EventArgs e)
        {
        }

        public virtual void onSizeChanged(EventArgs e)
        {
            if (Image != null)
                Utilities.resizeImage(Image, Size);
        }

        /// <summary>
        /// "12-3" gives {12, 3}, "12" gives {12, -1}, and null gives {0, -1}. A part that fails to
        /// parse becomes 0, because TryParse sets it to 0 on failure.
        /// </summary>
        public static int[] parseIdStr(string str)
        {
            int _tbl = -1, _img_id = 0;
            if (str == null) str = "";
            if (str.IndexOf('-') != -1)
            {
                Int32.TryParse(str.Substring(str.IndexOf('-') + 1), out _tbl);
                Int32.TryParse(str.Substring(0, str.IndexOf('-')), out _img_id);
            }
            else
                Int32.TryParse(str, out _img_id);
            return new int[] { _img_id, _tbl };
        }

        public virtual void setImg(string val)
        {
            int[] array = parseIdStr(val);
            img_id = array[0];
            tbl = array[1];
        }
        public virtual void setImg(int _img_id, int _tbl)
        {
            img_id = _img_id;
            tbl = _tbl;
        }

        /// <summary>Whether a stored image is set in the box.</summary>
        public bool hasImage()
        {
            return img_id > 0 || Image != null;
        }
    }
}
