/*
 * Models one invoice as a header plus two row lists: trans holds charge rows and pays holds
 * payment and adjustment rows. Totals are computed on demand by scanning these lists and skipping
 * voided rows. A selector chooses the side: 0 sums the insurance and patient parts, 1 only the
 * patient part and 2 only the insurance part. Payment and adjustment totals are negated before
 * they are returned. Display rows use one index that runs over trans first and then pays, and
 * get_Count, getRow, getRow2 and getRowType all share that layout.
 */
using System;
using System.Collections;
using System.Text;
using NORMETO.CDate;

namespace normeto.libs {
    public class Invoice : CNIcomponent
    {
        public int acctid;
        public DateTime? date;
        public int empid;
        public long ins_balance;
        public int invoice;
        public long pat_balance;
        public ArrayList pays;
        public ArrayList trans;
        public DateTime? void_date;
        public string xml;
        /// <summary>
        /// Only the two lists are created; every other field keeps its default.
        /// </summary>
        private Invoice()
        {
            this.trans = new ArrayList();
            this.pays = new ArrayList();
        }
        public Invoice(int invoice, int acctid, DateTime? date, DateTime? void_date, long pat_balance, long ins_balance, string xml, int empid)
        {
            this.trans = new ArrayList();
            this.pays = new ArrayList();
            this.invoice = invoice;
            this.date = date;
            this.acctid = acctid;
            this.pat_balance = pat_balance;
            this.ins_balance = ins_balance;
            this.xml = xml;
            this.void_date = void_date;
            this.empid = empid;
        }

        /// <summary>
        /// Returns a new array one element longer with newval at the end. vals is left untouched,
        /// so every append in getUPCs copies the whole array.
        /// </summary>
        private long[] addItem(long[] vals, long newval)
        {
            long[] result = new long[vals.Length + 1];
            for (int i = 0; i < vals.Length; i++)
            {
                result[i] = vals[i];
            }
            result[vals.Length] = newval;
            return result;
        }

        public virtual bool addPay(TransP data)
        {
            this.pays.Add(data);
            return true;
        }
        public virtual bool addRow(Trans data)
        {
            this.trans.Add(data);
            return true;
        }

        /// <summary>
        /// Builds a separate invoice: both dates are rebuilt from their text through CDate.valueOf,
        /// the XML is copied with string.Copy, and every row is duplicated with its own copy
        /// method. date is always converted, while void_date stays null when it was null.
        /// </summary>
        public virtual Invoice copy()
        {
            DateTime? nullable;
            DateTime? nullable2;
            int i;
            nullable2 = new DateTime?(CDate.valueOf(this.date.ToString()));
            nullable = null;
            if (this.void_date != null)
            {
                nullable = new DateTime?(CDate.valueOf(this.void_date.ToString()));
            }
            Invoice data = new Invoice(this.invoice, this.acctid, nullable2, nullable, this.pat_balance, this.ins_balance, string.Copy(this.xml), this.empid);
            for (i = 0; i < this.trans.Count; i++)
            {
                data.trans.Add(((Trans) this.trans[i]).copy());
            }
            for (i = 0; i < this.pays.Count; i++)
            {
                data.pays.Add(((TransP) this.pays[i]).copy());
            }
            return data;
        }

        /// <summary>
        /// Row count for display indexing, charges first and then payments, so valid indices run
        /// from 0 to this sum minus one.
        /// </summary>
        public virtual int get_Count()
        {
            return (this.trans.Count + this.pays.Count);
        }

        public virtual long getAdj()
        {
            return this.getAdj(0);
        }
        /// <summary>
        /// Counts only unvoided pay rows of type 4, 5 or 7; types below 4 are left to getPaid. A
        /// num other than 0, 1 or 2 sums nothing and yields 0. For example, adjustments with
        /// ins_bal -300 and pat_bal -200 make getAdj() return 500.
        /// </summary>
        private long getAdj(int num)
        {
            long adj_ins = 0; long adj_pat = 0;
            for (int i = 0; i < this.pays.Count; i++)
            {
                TransP tp = (TransP) this.pays[i];
                if (!tp.isVoided() && ((tp.type == 4) || (tp.type == 5) || (tp.type == 7)))
                {
                    if (num == 0)
                    {
                        adj_ins += tp.ins_bal;
                        adj_pat += tp.pat_bal;
                    }
                    else if (num == 1)
                    {
                        adj_pat += tp.pat_bal;
                    }
                    else if (num == 2)
                    {
                        adj_ins += tp.ins_bal;
                    }
                }
            }
            // Negated, so the result has the opposite sign of the stored balances.
            return -(adj_ins + adj_pat);
        }

        /// <summary>
        /// Collects the bc of each unvoided charge in row order, keeping duplicates.
        /// </summary>
        public virtual string[] getBillingCodes()
        {
            ArrayList result = new ArrayList();
            for (int i = 0; i < this.trans.Count; i++)
            {
                Trans t = (Trans) this.trans[i];
                if (!t.isVoid())
                {
                    result.Add(t.bc);
                }
            }
            if (result.Count == 0)
            {
                return new string[0];
            }
            // ToArray with the String type produces a string[], so the cast succeeds.
            return (string[]) result.ToArray(Type.GetType("System.String"));
        }

        /// <summary>
        /// Joins the codes with commas and returns "NA " when there are none.
        /// </summary>
        public virtual string getBillingCodesStr()
        {
            string[] values = this.getBillingCodes();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < values.Length; i++)
            {
                sb.Append(values[i] + ",");
            }
            if (sb.Length == 0)
            {
                return "NA ";
            }
            // Drops the trailing comma. The empty case has already returned, so the length here is
            // at least one.
            sb.Length--;
            return sb.ToString();
        }

        /// <summary>
        /// Sums unvoided type 1 payments whose "0" value exactly equals type, then negates and
        /// formats the total. When nothing matches, 0 is formatted.
        /// </summary>
        public virtual string getCCType(string type)
        {
            long total = 0;
            for (int i = 0; i < this.pays.Count; i++)
            {
                TransP tp = (TransP) this.pays[i];
                if (!tp.isVoided() && ((tp.type == 1) && string.Equals(type, getStrFromXML(tp.xml, "0"))))
                {
                    total += tp.pat_bal + tp.ins_bal;
                }
            }
            return NORMETOAdmin.displayMoney(-total);
        }
        public virtual long[] getContUPCs(Billing[] b)
        {
            return this.getUPCs(b, 1);
        }

        /// <summary>
        /// Unlike getBillingCodes, this includes voided rows; only rows with an empty "a" value are
        /// skipped.
        /// </summary>
        public virtual string getDescriptions()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < this.trans.Count; i++)
            {
                string id;
                Trans t = (Trans) this.trans[i];
                if (!string.Equals(t.getValue("a"), ""))
                {
                    id = t.getValue("a");
                    sb.Append(id);
                    sb.Append(',');
                }
            }
            if (sb.Length == 0)
            {
                return "NA ";
            }
            sb.Length--;
            return sb.ToString();
        }

        /// <summary>
        /// Sums unvoided charge rows with the same 0/1/2 selector as getPaid, but the result is not
        /// negated.
        /// </summary>
        private long getFees(int num)
        {
            long total = 0;
            for (int i = 0; i < this.trans.Count; i++)
            {
                Trans t = (Trans) this.trans[i];
                if (!t.isVoid())
                {
                    if (num == 0)
                    {
                        total += t.ins_bal + t.pat_bal;
                    }
                    else if (num == 1)
                    {
                        total += t.pat_bal;
                    }
                    else if (num == 2)
                    {
                        total += t.ins_bal;
                    }
                }
            }
            return total;
        }

        public virtual string getFeesInsStr()
        {
            return this.getFeesStr(2);
        }

        public virtual long getFeesInsTot()
        {
            return this.getFees(2);
        }

        public virtual string getFeesPatStr()
        {
            return this.getFeesStr(1);
        }

        public virtual long getFeesPatTot()
        {
            return this.getFees(1);
        }

        public virtual string getFeesStr()
        {
            return this.getFeesStr(0);
        }
        /// <summary>
        /// Formats one amount per charge row, voided rows included, and joins them with commas. For
        /// example, a row with pat_bal 1000 and ins_bal 2500 gives selector 0 a single entry for
        /// 3500. An unknown num still appends a bare comma for each row.
        /// </summary>
        private string getFeesStr(int num)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < this.trans.Count; i++)
            {
                Trans t = (Trans) this.trans[i];
                if (num == 0)
                {
                    sb.Append(NORMETOAdmin.displayMoney(t.pat_bal + t.ins_bal));
                }
                else if (num == 1)
                {
                    sb.Append(NORMETOAdmin.displayMoney(t.pat_bal));
                }
                else if (num == 2)
                {
                    sb.Append(NORMETOAdmin.displayMoney(t.ins_bal));
                }
                sb.Append(',');
            }
            // This is empty only when there are no charge rows at all.
            if (sb.Length == 0)
            {
                return "NA ";
            }
            sb.Length--;
            return sb.ToString();
        }

        public virtual long getFeesTot()
        {
            return this.getFees(0);
        }

        public virtual long[] getFrameUPCs(Billing[] b)
        {
            return this.getUPCs(b, 0);
        }

        /// <summary>
        /// Static. Net insurance balance: unvoided charge ins_bal plus unvoided payment ins_bal,
        /// with no negation, so the signs stored on payment rows decide the net. For example, a
        /// 5000 charge and a -3000 payment leave 2000.
        /// </summary>
        public static long getInsBalance(Invoice @in)
        {
            long total = 0;
            for (int i = 0; i < @in.trans.Count; i++)
            {
                Trans t = (Trans) @in.trans[i];
                if (!t.isVoid())
                {
                    total += t.ins_bal;
                }
            }
            for (int i = 0; i < @in.pays.Count; i++)
            {
                TransP tp = (TransP) @in.pays[i];
                if (!tp.isVoided())
                {
                    total += tp.ins_bal;
                }
            }
            return total;
        }

        /// <summary>
        /// Returns the first nonzero optiid in row order, voided rows included, or 0 when no row
        /// has one.
        /// </summary>
        public virtual int getOptid()
        {
            for (int i = 0; i < this.trans.Count; i++)
            {
                Trans t = (Trans) this.trans[i];
                if (t.optiid != 0)
                {
                    return t.optiid;
                }
            }
            return 0;
        }

        public virtual long getPaid()
        {
            return this.getPaid(0, -1);
        }
        /// <summary>
        /// A type of -1 accepts any payment type below 4; otherwise only that exact type counts,
        /// and rows of type 4 and above never count here. For example, cash rows with pat_bal -1500
        /// and -500 make getPaid(1, 0) return 2000.
        /// </summary>
        private long getPaid(int num, int type)
        {
            long total = 0;
            for (int i = 0; i < this.pays.Count; i++)
            {
                TransP tp = (TransP) this.pays[i];
                if ((!tp.isVoided() && (tp.type < 4)) && ((type == -1) || (type == tp.type)))
                {
                    if (num == 0)
                    {
                        total += tp.ins_bal + tp.pat_bal;
                    }
                    else if (num == 1)
                    {
                        total += tp.pat_bal;
                    }
                    else if (num == 2)
                    {
                        total += tp.ins_bal;
                    }
                }
            }
            return -total;
        }

        public virtual long getPaidIns()
        {
            return this.getPaid(2, -1);
        }

        public virtual long getPaidPat()
        {
            return this.getPaid(1, -1);
        }
        /// <summary>
        /// Static. Works like getInsBalance for the patient side, except that wotax also drops
        /// unvoided charges whose bc is exactly "TAX". Unvoided payment rows are always included.
        /// </summary>
        public static long getPatBalance(Invoice @in, bool wotax)
        {
            long total = 0;
            for (int i = 0; i < @in.trans.Count; i++)
            {
                Trans t = (Trans) @in.trans[i];
                if (!(wotax && string.Equals(t.bc, "TAX")) && !t.isVoid())
                {
                    total += t.pat_bal;
                }
            }
            for (int i = 0; i < @in.pays.Count; i++)
            {
                TransP tp = (TransP) @in.pays[i];
                if (!tp.isVoided())
                {
                    total += tp.pat_bal;
                }
            }
            return total;
        }

        /// <summary>
        /// Adds one label per unvoided payment in row order. Type 1 uses its "0" value when
        /// present, and any type other than 0 to 3 becomes MISC. Returns "" rather than "NA " when
        /// there are none.
        /// </summary>
        public virtual string getPType()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < this.pays.Count; i++)
            {
                TransP tp = (TransP) this.pays[i];
                if (!tp.isVoided())
                {
                    if (tp.type == 0)
                    {
                        sb.Append("CASH,");
                    }
                    else if (tp.type == 1)
                    {
                        string str = getStrFromXML(tp.xml, "0");
                        if (str != null)
                        {
                            sb.Append(str + ",");
                        }
                        else
                        {
                            sb.Append("CREDIT,");
                        }
                    }
                    else if (tp.type == 2)
                    {
                        sb.Append("CHECK,");
                    }
                    else if (tp.type == 3)
                    {
                        sb.Append("INS CHECK,");
                    }
                    else
                    {
                        sb.Append("MISC,");
                    }
                }
            }
            if (sb.Length == 0)
            {
                return "";
            }
            sb.Length--;
            return sb.ToString();
        }

        /// <summary>
        /// Indices below trans.Count address a charge row; the rest are shifted down into pays,
        /// e.g. with 3 charges, index 4 reads pays[1]. The unshifted i is what gets passed to the
        /// row's own method. An index at or past get_Count throws from the ArrayList indexer.
        /// </summary>
        public virtual string[][] getRow(int i, int details)
        {
            if (i < this.trans.Count)
            {
                return ((Trans) this.trans[i]).getInvoiceRow(i, details);
            }
            int j = i - this.trans.Count;
            return ((TransP) this.pays[j]).getInvoiceRow(i);
        }
        public virtual string[][] getRow2(int i)
        {
            if (i < this.trans.Count)
            {
                string[][] row = ((Trans)this.trans[i]).getInvoiceRow2(i);
                for (int j = 0; j < row.Length; j++)
                {
                    // Every sub-row of a charge gets the invoice's displayed date in column 14;
                    // payment rows are returned as they come.
                    row[j][14] = NORMETOAdmin.displayDate(this.date);
                }
                return row;
            }
            int li = i - this.trans.Count;
            return ((TransP)this.pays[li]).getInvoiceRow2(i);
        }
        /// <summary>
        /// Charges report their own type. Payments map to 1 when voided, to 4 when of type 10, and
        /// to -1 otherwise, and the void check is tested first.
        /// </summary>
        public virtual int getRowType(int i)
        {
            if (i < this.trans.Count)
            {
                return ((Trans) this.trans[i]).type;
            }
            TransP tp = (TransP) this.pays[i - this.trans.Count];
            if (tp.isVoided())
            {
                return 1;
            }
            if (tp.type == 10)
            {
                return 4;
            }
            return -1;
        }
        /// <summary>
        /// Returns the first unvoided charge whose bc is exactly "TAX", or null when there is none.
        /// </summary>
        public virtual Trans getSalesTax()
        {
            for (int i = 0; i < this.trans.Count; i++)
            {
                Trans t = (Trans) this.trans[i];
                if (!t.isVoid() && string.Equals(t.bc, "TAX"))
                {
                    return t;
                }
            }
            return null;
        }

        /// <summary>
        /// Same scan as getDescriptions, but over the "b" value, voided rows included.
        /// </summary>
        public virtual string getServiceCodes()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < this.trans.Count; i++)
            {
                Trans t = (Trans) this.trans[i];
                if (!string.Equals(t.getValue("b"), ""))
                {
                    sb.Append(t.getValue("b"));
                    sb.Append(',');
                }
            }
            if (sb.Length == 0)
            {
                return "NA ";
            }
            sb.Length--;
            return sb.ToString();
        }

        /// <summary>
        /// Per-type totals through getPaid with both sides summed: 0 cash, 1 credit, 2 check, 3
        /// insurance check, the same codes getPType labels.
        /// </summary>
        public virtual string getTotCash()
        {
            return NORMETOAdmin.displayMoney(this.getPaid(0, 0));
        }

        public virtual string getTotCC()
        {
            return NORMETOAdmin.displayMoney(this.getPaid(0, 1));
        }

        public virtual string getTotCheck()
        {
            return NORMETOAdmin.displayMoney(this.getPaid(0, 2));
        }

        public virtual string getTotIns()
        {
            return NORMETOAdmin.displayMoney(this.getPaid(0, 3));
        }

        /// <summary>
        /// Flattens every payment's details in row order, voided payments included.
        /// </summary>
        public virtual TransPDetail[] getTransPDetails()
        {
            ArrayList ret = new ArrayList();
            for (int i = 0; i < this.pays.Count; i++)
            {
                TransPDetail[] p = ((TransP) this.pays[i]).getTransPDetails();
                for (int j = 0; j < p.Length; j++)
                {
                    ret.Add(p[j]);
                }
            }
            if (ret.Count == 0)
            {
                return new TransPDetail[0];
            }
            // The array's element type comes from the first detail's runtime type, which is why
            // the empty case returns early.
            return (TransPDetail[]) ret.ToArray(ret[0].GetType());
        }
        /// <summary>
        /// For each charge, only the first Billing with a matching billid is checked. Type 0 keeps
        /// the charge's UPC when that entry has frame set, type 1 keeps it when misc is set, and
        /// any other type keeps nothing. Voided charges are not skipped.
        /// </summary>
        public virtual long[] getUPCs(Billing[] b, int type)
        {
            long[] result = new long[0];
            for (int i = 0; i < this.trans.Count; i++)
            {
                Trans t = (Trans) this.trans[i];
                for (int j = 0; j < b.Length; j++)
                {
                    if (string.Equals(t.bc, b[j].billid))
                    {
                        if ((b[j].frame && (type == 0)) || ((type == 1) && b[j].misc))
                        {
                            result = this.addItem(result, t.getUPC());
                        }
                        // Stops at the first matching billid whether or not its UPC was kept, so
                        // later entries in b with the same id are ignored.
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// An invoice displays as its date.
        /// </summary>
        public override string ToString()
        {
            return NORMETOAdmin.displayDate(this.date);
        }
    }
}
