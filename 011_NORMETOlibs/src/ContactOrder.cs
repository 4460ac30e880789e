/*
 * A FrameOrder that also carries a status and a location id. It builds a one-line summary from the
 * values getValue returns for a fixed list of keys.
 */
using System;
using System.Linq;
using System.Text;

namespace normeto.libs
{
    public class ContactOrder : FrameOrder
    {
        public String status;
        public int locid;

        public ContactOrder(int acctid, int fpid, DateTime? orderDt, DateTime? dueDT, String xml, DateTime? createDT, String status, int _locid)
            : base(acctid, fpid, orderDt, dueDT, xml, createDT)
        {
            this.status = status;
            this.locid = _locid;
        }

        /// <summary>
        /// Joins each non-null value for the given keys with single spaces. The trim removes the
        /// leading space, and the result is empty when no key has a value.
        /// </summary>
        public virtual String addNotes(String[] data)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                String val = getValue(data[i]);
                if (val != null)
                    sb.Append(" " + val);
            }
            return sb.ToString().Trim();
        }

        public virtual String getSummary()
        {
            String[] data = new String[] { "a", "1", "3", "5", "7", "2", "4", "6", "8" };
            return addNotes(data);
        }

        public override String ToString()
        {
            return NORMETOAdmin.displayDate(createDT);
        }

    }//ContactOrder
}
