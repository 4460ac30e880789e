/*
 * Records one billing-form action for an invoice and insurer: the batch, account and employee
 * involved, the action kind, its date and time, and notes. Clone copies a record field by field,
 * and the status helpers turn records into "action - date" lines.
 */
using System;

namespace normeto.libs
{
	[Serializable]
    public class HCFA_print : ICloneable
    {
        #region printType enum

        /// <summary>
        /// Members number from zero in declaration order, so inserting or reordering one changes
        /// existing numeric values.
        /// </summary>
        public enum printType : int
        {
            unknown,
            printed,
            printed_with_background,
            saved_to_file,
            added_to_batch,
            removed_from_batch,
            wrote_to_batch,
            converted_to_old_format,
            old_format_printed,
            old_format_printed_with_background,
            old_format_wrote_to_file,
            uploaded_claim,
            uploaded_claim_FAIL,
            On_Hold,
            Removed_Hold,
            Regenerate
        }

        #endregion

        public int acctid;
        public int batchid;
        public DateTime? date;
        public int insid;
        public int invoiceid;
        public string notes;
        public int print_num;
        public printType ptype;
        public DateTime? time;
        public int empid;

        public HCFA_print() { }

        public HCFA_print(int _invoiceid, int _insid, int _print_num, DateTime? _date, DateTime? _time, printType _ptype, int _batchid, string _notes, int _acctid, int _empid)
            : this()
        {
            invoiceid = _invoiceid;
            insid = _insid;
            print_num = _print_num;
            date = _date;
            time = _time;
            ptype = _ptype;
            batchid = _batchid;
            notes = _notes;
            acctid = _acctid;
            empid = _empid;
        }

        #region ICloneable Members

        public Object Clone()
        {
            // Every field is a value type, nullable or string, so the shallow copy shares nothing
            // mutable.
            return MemberwiseClone();
        }

        #endregion

        #region Util functions

        public string getStatus()
        {
            // A null date becomes DateTime.MinValue, giving "1/1/0001" in the current culture's
            // short format.
            return getPtype(ptype) + " - " + date.GetValueOrDefault().ToShortDateString();
        }

        public static String getPtype(printType type)
        {
            // For example, printed_with_background yields "printed with background".
            return type.ToString().Replace('_', ' ');
        }

        public static String getStatuses(HCFA_print[] list)
        {
            var val = new System.Text.StringBuilder();
            foreach (var obj in list)
                val.Append(obj.getStatus()).Append("\n");
            return val.ToString();
        }

        #endregion
    }
}
