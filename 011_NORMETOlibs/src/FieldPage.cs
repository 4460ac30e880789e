/*
 * Stores where a field is drawn on a page, and reads or writes it as seven comma-separated
 * integers: page, fid, loc_x, loc_y, tb_loc_x, tb_loc_y, size.
 */
using System;

namespace normeto.libs
{

    public class FieldPage
    {
        public int fid;
        public int index;
        public int loc_x;
        public int loc_y;
        public int page;
        public int size;
        public int tb_loc_x;
        public int tb_loc_y;
        public FieldPage(int page, int fid, int loc_x, int loc_y, int tb_loc_x, int tb_loc_y, int size)
        {
            this.page = page;
            this.fid = fid;
            this.loc_x = loc_x;
            this.loc_y = loc_y;
            this.tb_loc_x = tb_loc_x;
            this.tb_loc_y = tb_loc_y;
            this.size = size;
        }

        /// <summary>
        /// Fewer than seven items or any non-numeric item gives null, and items past the seventh
        /// are ignored. index is not read here.
        /// </summary>
        public static FieldPage readINI(string line)
        {
            try
            {
                string[] en = line.Split(',');
                return new FieldPage(int.Parse(en[0]), int.Parse(en[1]), int.Parse(en[2]), int.Parse(en[3]), int.Parse(en[4]), int.Parse(en[5]), int.Parse(en[6]));
            }
            catch (Exception)
            {
            }
            return null;
        }

        public virtual string writeINI()
        {
            return page + "," + fid + ',' + loc_x + ',' + loc_y + ',' + tb_loc_x + ',' + tb_loc_y + ',' + size;
        }
    }
}
