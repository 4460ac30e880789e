/*
 * Describes a configurable field and converts it to and from one INI line of the form
 * fid,visible,type,link,link_row,text|desc|replace, where visible and replace are written as 1 or
 * 0.
 */
using System;
using Libraries1;

namespace normeto.libs
{
    public class Field
    {
        public int default_page;
        public string desc;
        public int fid;
        public int link;
        public int link_row;
        public bool replace;

        public string text;
        public int type;
        public bool visible;
        public Field(int fid, bool visible, int type, int link, int link_row, string text, bool replace) : this(fid, visible, type, link, link_row, text, "", replace)
        {
        }

        public Field(int fid, bool visible, int type, int link, int link_row, string text, string desc, bool replace)
        {
            // Every new field starts at -1 here, and default_page is not part of the INI line.
            default_page = -1;
            this.fid = fid;
            this.visible = visible;
            this.type = type;
            this.text = text;
            this.link = link;
            this.link_row = link_row;
            this.desc = desc;
            this.replace = replace;
        }

        private char convert(bool val)
        {
            if (val)
            {
                return '1';
            }
            return '0';
        }

        /// <summary>
        /// Items after the fifth comma are rejoined, so the text may contain commas. For
        /// "4,1,2,0,0,Name, first|Desc|1" this gives fid 4, visible true, type 2, link 0, link_row
        /// 0, text "Name, first", desc "Desc" and replace true. Any parse failure returns null.
        /// </summary>
        public static Field readINI(string line)
        {
            try
            {
                string[] en = line.Split(',');
                string tem = en[5];
                for (int j = 6;j < en.Length;j++)
                {
                    tem = tem + ',' + en[j];
                }
                // The text must not contain '|', since the first one ends it.
                int i = tem.IndexOf('|');
                string desc = "";
                bool replace = false;
                if (!(i == -1))
                {
                    desc = tem.DoSubString(i + 1);
                    tem = tem.DoSubString(0, i);
                    i = desc.IndexOf('|');
                    if (!(i == -1))
                    {
                        if (desc.DoLength() > i)
                        {
                            replace = desc.DoCharAt(i + 1) == '1';
                        }
                        desc = desc.DoSubString(0, i);
                    }
                }
                return new Field(int.Parse(en[0]), "1".Equals(en[1]), int.Parse(en[2]), int.Parse(en[3]), int.Parse(en[4]), tem, desc, replace);
            }
            catch (Exception)
            {
            }
            return null;
        }

        public override string ToString()
        {
            // A field with fid zero or below shows only its text; other fields are numbered as
            // "fid. text".
            if (fid <= 0)
                return text;

            return fid + ". " + text;
        }

        public virtual string writeINI()
        {
            return fid + "," + convert(visible) + ',' + type + ',' + link + ',' + link_row + ',' + text + '|' + desc + '|' + convert(replace);
        }
    }
}
