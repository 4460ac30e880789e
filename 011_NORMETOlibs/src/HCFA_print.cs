/*
 * Records one print or batch action on a claim form: the invoice and insurance, a sequence number,
 * date and time, an action code, the batch, notes and the account. getPtype turns an action code
 * into a log label.
 */
using System;

namespace normeto.libs {
    public class HCFA_print
    {
        public int acctid;
        public int batchid;
        public DateTime? date;
        public int insid;
        public int invoiceid;
        public string notes;
        public int print_num;
        /// <summary>
        /// Action code that getPtype translates into a label.
        /// </summary>
        public short ptype;
        public DateTime? time;
        public HCFA_print(int _invoiceid, int _insid, int _print_num, DateTime? _date, DateTime? _time, short _ptype, int _batchid, string _notes, int _acctid)
        {
            this.invoiceid = _invoiceid;
            this.insid = _insid;
            this.print_num = _print_num;
            this.date = _date;
            this.time = _time;
            this.ptype = _ptype;
            this.batchid = _batchid;
            this.notes = _notes;
            this.acctid = _acctid;
        }
        /// <summary>
        /// Static and taking an int, so a record's short ptype widens into it. Codes 1 to 10 map to
        /// fixed labels; any other value, including 0 or a negative, gives "unknown". For example,
        /// getPtype(4) returns "added to batch".
        /// </summary>
        public static string getPtype(int type)
        {
            switch (type)
            {
                case 1:
                    return "printed";
                case 2:
                    return "printed w/ background";
                case 3:
                    return "wrote to file";
                case 4:
                    return "added to batch";
                case 5:
                    return "removed from batch";
                case 6:
                    return "wrote to batch";
                case 7:
                    return "converted to old format";
                case 8:
                    return "old format printed";
                case 9:
                    return "old format printed w/ background";
                case 10:
                    return "old format wrote to file";
                default:
                    return "unknown";
            }
        }
    }
}
