using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace normeto.libs
{
    /// <summary>
    /// A patient's routing slip (table rslip): the billing and diagnosis codes gathered for a
    /// visit, with notes, doctor and optician. A code list is stored as XML with one element per
    /// entry, named "0", "1", "2" and on, whose columns are the elements "a", "b", "c" and on
    /// (column 0 the code, column 1 the description, column 5 the modifier).
    /// </summary>
    [Serializable]
    public class Rslip : NORMETOObject
    {
        /// <summary>
        /// Every row read by getVals has at least this many columns; columns missing in the XML
        /// are null.
        /// </summary>
        private const int minColumns = 8;

        /// <summary>
        /// rslipid
        /// </summary>
        public int rslip;
        /// <summary>
        /// open
        /// </summary>
        public bool active;
        public string bill_codes;
        public string diag_codes;
        public string notes;
        public int invoiceid;
        public int optiid;

        /// <summary>
        /// The slip's day, held in the inherited date.
        /// </summary>
        public DateTime? Day
        {
            get { return this.date; }
            set { this.date = value; }
        }

        public Rslip()
            : base()
        {
        }

        public Rslip(int acctid, int rslip, DateTime? day, bool active, string bill_codes, string diag_codes, string notes, int invoiceid, int empid, int optiid = 0)
            : base()
        {
            this.acctid = acctid;
            this.rslip = rslip;
            this.date = day;
            this.active = active;
            this.bill_codes = bill_codes;
            this.diag_codes = diag_codes;
            this.notes = notes;
            this.invoiceid = invoiceid;
            this.empid = empid;
            this.optiid = optiid;
        }

        #region codes of this slip

        public string[][] getBills()
        {
            return Rslip.getVals(this.bill_codes);
        }

        public string[][] getDiags()
        {
            return Rslip.getVals(this.diag_codes);
        }

        /// <summary>
        /// True when the slip holds no billing code, no diagnosis code and no notes.
        /// </summary>
        public bool isEmpty()
        {
            return getBills().Length == 0 && getDiags().Length == 0 && String.IsNullOrEmpty(this.notes);
        }

        public void addBillCode(string[] code)
        {
            this.bill_codes = Rslip.addEntry(this.bill_codes, code);
        }

        public void addDiagCode(string[] code)
        {
            this.diag_codes = Rslip.addEntry(this.diag_codes, code);
        }

        /// <summary>
        /// Removes every entry whose code (column 0) is the given code.
        /// </summary>
        public void removeBillCode(string code)
        {
            this.bill_codes = Rslip.removeEntries(this.bill_codes, code);
        }

        public void removeDiagCode(string code)
        {
            this.diag_codes = Rslip.removeEntries(this.diag_codes, code);
        }

        #endregion

        #region code list XML

        /// <summary>
        /// Reads the entries "0", "1", ... up to the first missing index. Never null.
        /// </summary>
        public static string[][] getVals(string xml)
        {
            List<string[]> rows = new List<string[]>();
            if (String.IsNullOrEmpty(xml)) return rows.ToArray();

            for (int i = 0; ; i++)
            {
                string entry = CNIcomponent.getStrFromXML(xml, i.ToString());
                if (entry == null) break;

                List<string> cols = new List<string>();
                int last = -1;
                for (char c = 'a'; c <= 'z'; c++)
                {
                    string v = CNIcomponent.getStrFromXML(entry, c.ToString());
                    cols.Add(v);
                    if (v != null) last = c - 'a';
                }
                // An entry without columns is a bare code.
                if (last == -1)
                {
                    cols[0] = entry;
                    last = 0;
                }
                string[] row = new string[Math.Max(minColumns, last + 1)];
                for (int k = 0; k <= last; k++) row[k] = cols[k];
                rows.Add(row);
            }
            return rows.ToArray();
        }

        /// <summary>
        /// One entry's XML: column k as element 'a'+k; null columns are left out.
        /// </summary>
        private static string entryXML(string[] cols)
        {
            StringBuilder sb = new StringBuilder();
            if (cols == null) return sb.ToString();
            for (int k = 0; k < cols.Length && k < 26; k++)
                sb.Append(CNIcomponent.makexml(cols[k], ((char)('a' + k)).ToString()));
            return sb.ToString();
        }

        private static string writeVals(List<string[]> rows)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < rows.Count; i++)
                sb.Append("<").Append(i).Append(">").Append(entryXML(rows[i])).Append("</").Append(i).Append(">");
            return sb.ToString();
        }

        private static string addEntry(string xml, string[] cols)
        {
            List<string[]> rows = new List<string[]>(getVals(xml));
            rows.Add(cols);
            return writeVals(rows);
        }

        private static string removeEntries(string xml, string code)
        {
            List<string[]> rows = new List<string[]>(getVals(xml));
            rows.RemoveAll(delegate (string[] r) { return String.Equals(r[0], code); });
            return writeVals(rows);
        }

        /// <summary>
        /// Appends an entry with the code and its description.
        /// </summary>
        public static string addToList(NORMETOAdmin admin, string xml, string code, string desc)
        {
            return addEntry(xml, new string[] { code, desc });
        }

        /// <summary>
        /// Appends an entry with the code, its description and the modifier (column 5).
        /// </summary>
        public static string addToList(NORMETOAdmin admin, string xml, string code, string desc, string mod)
        {
            return addEntry(xml, new string[] { code, desc, null, null, null, mod });
        }

        /// <summary>
        /// One entry per list item, its sub-items as the columns.
        /// </summary>
        public static string getXMLforLV(ListView lv)
        {
            List<string[]> rows = new List<string[]>();
            if (lv == null) return String.Empty;
            foreach (ListViewItem item in lv.Items)
            {
                string[] cols = new string[item.SubItems.Count];
                for (int k = 0; k < cols.Length; k++) cols[k] = item.SubItems[k].Text;
                rows.Add(cols);
            }
            return writeVals(rows);
        }

        /// <summary>
        /// One entry per grid row (the new-row placeholder left out), its cells as the columns.
        /// </summary>
        public static string getXMLfromDGV(DataGridView dgv)
        {
            List<string[]> rows = new List<string[]>();
            if (dgv == null) return String.Empty;
            foreach (DataGridViewRow row in dgv.Rows)
            {
                if (row.IsNewRow) continue;
                string[] cols = new string[row.Cells.Count];
                for (int k = 0; k < cols.Length; k++)
                    cols[k] = row.Cells[k].Value == null ? null : row.Cells[k].Value.ToString();
                rows.Add(cols);
            }
            return writeVals(rows);
        }

        /// <summary>
        /// The routing slip settings: one flag per element "0", "1", ...; a flag that is off is
        /// not written (makexml), so the two flags the slip and its settings page read (billing
        /// and diagnosis trees collapsed) are read by name, a missing one off.
        /// </summary>
        public static bool[] parseDefaultsXML(string xml)
        {
            return new bool[] { CNIcomponent.getBoolFromXML(xml, "0"), CNIcomponent.getBoolFromXML(xml, "1") };
        }

        public static string writeDefaultsXML(bool[] vals)
        {
            StringBuilder sb = new StringBuilder();
            if (vals == null) return sb.ToString();
            for (int i = 0; i < vals.Length; i++)
                sb.Append(CNIcomponent.makexml(vals[i], i.ToString()));
            return sb.ToString();
        }

        /// <summary>
        /// The codes of the list that are billing codes of the practice, found by billing id or
        /// else by procedure code; each as a Code of the billing id and its description.
        /// </summary>
        public static List<Code> getValidBillCodeList(string xml, List<Billing> billIdSortedList, List<Billing> billProcidSortedList)
        {
            List<Code> codes = new List<Code>();
            foreach (string[] row in getVals(xml))
            {
                if (String.IsNullOrEmpty(row[0])) continue;
                Billing b = findBill(row[0], billIdSortedList, true);
                if (b == null) b = findBill(row[0], billProcidSortedList, false);
                if (b != null) codes.Add(new Code(b.billid, b.description));
            }
            return codes;
        }

        private static Billing findBill(string code, List<Billing> list, bool byBillid)
        {
            if (list == null) return null;
            foreach (Billing b in list)
                if (String.Equals(byBillid ? b.billid : b.procid, code)) return b;
            return null;
        }

        #endregion

        #region NORMETOObject

        public sealed override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is Rslip))
                return;
            this.Copy((Rslip)source, true, false);
        }

        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is Rslip))
                return;
            this.Copy((Rslip)source, copyId, partialClone);
        }

        virtual public void Copy(Rslip source, bool copyId, bool partialClone)
        {
            if (source == null)
                return;
            if (copyId) this.rslip = source.rslip;
            this.active = source.active;
            this.bill_codes = source.bill_codes;
            this.diag_codes = source.diag_codes;
            this.notes = source.notes;
            this.invoiceid = source.invoiceid;
            this.optiid = source.optiid;
            BaseCopy(source, copyId, partialClone);
        }

        public override int GetHashCode()
        {
            return BaseGetHashCode();
        }

        public override bool Equals(object obj)
        {
            Rslip other = obj as Rslip;
            if (other == null)
                return false;
            return this.rslip == other.rslip && this.active == other.active && this.invoiceid == other.invoiceid
                && this.optiid == other.optiid && String.Equals(this.bill_codes, other.bill_codes)
                && String.Equals(this.diag_codes, other.diag_codes) && String.Equals(this.notes, other.notes)
                && NORMETOObject.Equals((NORMETOObject)this, (NORMETOObject)other);
        }

        #endregion
    }
}
