/*
 * Models an invoice as two ordered lists, charge rows (trans) and payment rows (pays), together
 * with stored balances, a free-form xml string and persistence metadata. Most calculations walk
 * one or both lists, skip voided rows and sum or join their pat_bal and ins_bal amounts. Payment
 * totals are negated, so negative payment balances report as positive amounts. Display rows are
 * addressed by a single index that runs through trans first and then pays. Diagnosis codes, notes,
 * footer and CAD identifiers are read from and written to keys inside xml, and the Diags list is
 * rebuilt from xml after a row load that includes that column.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using VelteRix;

namespace normeto.libs
{
	[Serializable]
	public class Invoice : NORMETOObject
	{
		/// <summary>
		/// The table the audit entries name.
		/// </summary>
		public static string tableName = "invoice";
        /// <summary>
        /// Guards the lazy build in SqlColumnListStatic; it is set only after the list has been
        /// filled and sorted, so a reader that sees true gets the whole list.
        /// </summary>
        [NonSerialized][XmlIgnore] private static bool sqlColumnList_isInit = false;
        [NonSerialized][XmlIgnore] private static readonly object sqlColumnList_lockObj = new object();

        /// <summary>
        /// Shared by every Invoice instance; it is built once under sqlColumnList_lockObj and kept
        /// sorted by column name.
        /// </summary>
        [NonSerialized][XmlIgnore] private static System.Collections.Generic.List<SqlColumn> sqlColumnList;

        public class ComparerClasses
        {
            /// <summary>
            /// Orders invoices by the invoice property, so any id below 1 sorts as 0; a null
            /// argument throws when its property is read.
            /// </summary>
            public class CompareInvoiceId : System.Collections.Generic.IComparer<Invoice> { public int Compare(Invoice a, Invoice b) { return CompareStatic(a, b); } public static int CompareStatic(Invoice a, Invoice b) { return a.invoice.CompareTo(b.invoice); } }
        }

        /// <summary>
        /// Cached by CompareInvoiceId on first use and then handed out to every caller.
        /// </summary>
        [NonSerialized][XmlIgnore] private static System.Collections.Generic.IComparer<Invoice> InvoiceIdComparer = null;
        public static System.Collections.Generic.IComparer<Invoice> CompareInvoiceId() { if (InvoiceIdComparer == null) InvoiceIdComparer = new Invoice.ComparerClasses.CompareInvoiceId(); return InvoiceIdComparer; }

        /// <summary>
        /// The getter clamps a missing or non-positive base id to 0, so an id of -5 or null reads
        /// as 0, while the setter widens the int straight into id.
        /// </summary>
        public int invoice { get { if (!id.HasValue || id.Value < 1) return 0; else return (int)id; } set { id = (long)value; } }
        private DateTime? createdate;
        public int optid;
        public long ins_balance;
        public long pat_balance;
        public List<TransP> pays;
        public List<Trans> trans;
        public Trans finalBalTrans;
        public TransP finalBalTransP;
        public DateTime? void_date;
        public bool isQuote;
        [XmlIgnore]
        public List<DiagCode> Diags;
        [XmlIgnore]
        public bool eclImwSubmitted;
        [XmlIgnore]
        public bool mi7Submitted;

        /// <summary>
        /// Hashing comes from the base fields only, so two invoices that Equals treats as equal
        /// give the same hash as long as their base fields match.
        /// </summary>
        public override int GetHashCode() { return BaseGetHashCode(); }

        /// <summary>
        /// Any non-Invoice object, null included, is unequal; everything else goes to the typed
        /// overload.
        /// </summary>
        public override bool Equals(object obj) { if (obj == null || !(obj is Invoice)) return false; else return this.Equals((Invoice)obj); }

        public bool Equals(Invoice other) { if (other == null) return false; else return Equals(this, other); }

        /// <summary>
        /// Two nulls are equal. Lists are compared with ValneVo.ListEquals, and base fields are
        /// compared last.
        /// </summary>
        public static bool Equals(Invoice a, Invoice b) { if (a == null && b == null) return true; else if ((a == null && b != null) || (a != null && b == null)) return false; else if (!object.Equals(a.optid, b.optid)) return false; else if (!object.Equals(a.ins_balance, b.ins_balance)) return false; else if (!object.Equals(a.invoice, b.invoice)) return false; else if (!object.Equals(a.pat_balance, b.pat_balance)) return false; else if (!ValneVo.ListEquals(a.pays, b.pays)) return false; else if (!ValneVo.ListEquals(a.trans, b.trans)) return false; else if (!object.Equals(a.void_date, b.void_date)) return false; else if (!ValneVo.ListEquals(a.Diags, b.Diags)) return false; else if (!object.Equals(a.eclImwSubmitted, b.eclImwSubmitted)) return false; else if (!object.Equals(a.mi7Submitted, b.mi7Submitted)) return false; else if (!string.Equals(a.xml, b.xml)) return false; else return NORMETOObject.Equals(a, b); }

        /// <summary>
        /// This overload copies the id and makes a full clone, because it passes copyId true and
        /// partialClone false.
        /// </summary>
        public override void Copy(NORMETOObject source) { if (source == null || !(source is Invoice)) return; Copy((Invoice)source, true, false); }

        public override void Copy(NORMETOObject source, bool copyId, bool partialClone) { if (source == null || !(source is Invoice)) return; Copy((Invoice)source, copyId, partialClone); }

        /// <summary>
        /// Scalars are assigned directly, while the three lists go through cloneList with flags
        /// taken from partialClone, so its value decides how deeply the rows are cloned. The base
        /// fields, including the id when copyId is true, are copied last by BaseCopy.
        /// </summary>
        public virtual void Copy(Invoice source, bool copyId, bool partialClone)
        {
            if (source == null) return;
            this.optid = source.optid;
            this.ins_balance = source.ins_balance;
            this.invoice = source.invoice;
            this.pat_balance = source.pat_balance;
            this.void_date = source.void_date;
            this.pays = VelteRix.BasicUtilities.cloneList(source.pays, partialClone, !partialClone, partialClone, null);
            this.trans = VelteRix.BasicUtilities.cloneList(source.trans, partialClone, !partialClone, partialClone, null);
            this.Diags = VelteRix.BasicUtilities.cloneList(source.Diags, partialClone, !partialClone, partialClone, null);
            this.eclImwSubmitted = source.eclImwSubmitted;
            this.mi7Submitted = source.mi7Submitted;
            this.BaseCopy(source, copyId, partialClone);
        }

        public enum paidby
        {
            All, //not valid
            Patient,
            Insurance
        }

        public enum paidtype
        {
            Cash,
            CreditCard,
            Check,
            Insurance,
            Discount = -2, All = -1//not valid
        }

        /// <summary>
        /// Diagnoses sit in xml under the keys "0", "1", "2" and so on, each holding a nested
        /// fragment whose "a" key is the code and "b" key is the ICD value. Every entry is built as
        /// icd10 whatever the invoice date is.
        /// </summary>
        public static List<DiagCode> getDiags(string xml)
        {
            // A null or empty string gives an empty list, never null, so callers can iterate the
            // result directly.
            if (string.IsNullOrEmpty(xml)) return new List<DiagCode>();

            int dii = 0;
            List<DiagCode> dcl = new List<DiagCode>();
            string dcstr = CNIcomponent.getStrFromXML(xml, "" + dii);
            // The scan stops at the first index whose lookup returns null, so a gap ends the list:
            // with keys 0, 1 and 3 only two diagnoses are read.
            while (dcstr != null)
            {
                string code = CNIcomponent.getStrFromXML(dcstr, "a");
                string icd = CNIcomponent.getStrFromXML(dcstr, "b");
                dcl.Add(new DiagCode(code, icd, false, false, dcstr, DiagCode.diagType.icd10));
                dii++;
                dcstr = CNIcomponent.getStrFromXML(xml, "" + dii);
            }

            return dcl;
        }

        /// <summary>
        /// Joins the Code values with "|", so codes A and B give "A|B"; a null or empty list gives
        /// "" instead of the "NA " placeholder used by the other joiners.
        /// </summary>
        public static string displayDiags(List<DiagCode> dc)
        {
            if (dc == null || dc.Count == 0) return "";

            StringBuilder sb = new StringBuilder();

            foreach (DiagCode dcc in dc)
            {
                if (sb.Length != 0) sb.Append("|");
                sb.Append(dcc.Code);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Both row lists start empty, so the list-walking methods can run on a new invoice; Diags
        /// stays null until xml is parsed.
        /// </summary>
        public Invoice()
        {
            this.trans = new List<Trans>();
            this.pays = new List<TransP>();
        }

        /// <summary>
        /// Diags are parsed from the xml argument before any field is set, so the list matches the
        /// xml passed in and not any later change to this.xml.
        /// </summary>
        public Invoice(int invoice, int acctid, DateTime? date, DateTime? void_date, long pat_balance, long ins_balance, string xml, int empid, int _locid, bool _quote, int _optid, DateTime? _createdate = null)
        {
            this.trans = new List<Trans>();
            this.pays = new List<TransP>();
            this.Diags = getDiags(xml);
            this.invoice = invoice;
            this.date = date;
            this.acctid = acctid;
            this.pat_balance = pat_balance;
            this.ins_balance = ins_balance;
            this.xml = xml;
            this.void_date = void_date;
            this.empid = empid;
            this.locid = _locid;
            this.isQuote = _quote;
            this.optid = _optid;
            this.createdate = _createdate;
        }

        /// <summary>
        /// Creates the list if it is null, appends without any duplicate check and always reports
        /// true.
        /// </summary>
        public virtual bool addPay(TransP data)
        {
            if (this.pays == null) this.pays = new List<TransP>();
            this.pays.Add(data);
            return true;
        }

        /// <summary>
        /// Creates the list if it is null, appends without any duplicate check and always reports
        /// true.
        /// </summary>
        public virtual bool addRow(Trans data)
        {
            if (this.trans == null) this.trans = new List<Trans>();
            this.trans.Add(data);
            return true;
        }

        /// <summary>
        /// Builds a new invoice through the full constructor, so Diags are parsed again from the
        /// copied xml, and then appends a copy() of every trans and pay row in their original
        /// order.
        /// </summary>
        public virtual Invoice copy()
        {
            // The dates are round-tripped through their string form and CDate.valueOf instead of
            // being assigned directly.
            System.DateTime? date = (System.DateTime)CDate.valueOf(this.date.ToString());
            System.DateTime? void_date = null;
            if (this.void_date != null)
            {
                void_date = (System.DateTime)CDate.valueOf(this.void_date.ToString());
            }
            // A null xml is passed on as an empty string, so the copy's xml is never null.
            Invoice copy_Renamed = new Invoice(this.invoice, this.acctid, date, void_date, this.pat_balance, this.ins_balance, this.xml == null ? "" : string.Copy(this.xml), this.empid, this.locid, this.isQuote, this.optid, this.createdate);
            for (int i = 0; i < this.trans.Count; i++)
            {
                copy_Renamed.trans.Add(this.trans[i].copy());
            }
            for (int i = 0; i < this.pays.Count; i++)
            {
                copy_Renamed.pays.Add(this.pays[i].copy());
            }
            return copy_Renamed;
        }

        /// <summary>
        /// A null date compares false against the cutoff, so an undated invoice is treated as icd9.
        /// </summary>
        public DiagCode.diagType getDiagType()
        {
            if (this.date >= new DateTime(2015, 10, 1)) return DiagCode.diagType.icd10;
            else return DiagCode.diagType.icd9;
        }

        /// <summary>
        /// Gives the number of display rows; valid indexes for getRow, getRow2 and getRowType run
        /// from 0 to this value minus 1.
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
        /// num picks the side: 0 sums patient and insurance, 1 patient only, 2 insurance only, and
        /// any other value leaves the sum at 0. Only non-voided pays of types 4, 5 and 7 are
        /// counted, and the total is negated like getPaid, so pat_bal -300 gives 300.
        /// </summary>
        private long getAdj(int num)
        {
            long num2 = 0;
            for (int i = 0; i < this.pays.Count; i++)
            {
                TransP pay = this.pays[i];
                if (!pay.isVoided() && ((pay.type == 4) || (pay.type == 5) || (pay.type == 7)))
                {
                    if (num == 0)
                    {
                        num2 += pay.ins_bal + pay.pat_bal;
                    }
                    else if (num == 1)
                    {
                        num2 += pay.pat_bal;
                    }
                    else if (num == 2)
                    {
                        num2 += pay.ins_bal;
                    }
                }
            }
            return -num2;
        }

        /// <summary>
        /// Codes keep row order and duplicates, and voided rows are left out.
        /// </summary>
        public virtual string[] getBillingCodes()
        {
            List<string> list = new List<string>();
            for (int i = 0; i < trans.Count; i++)
            {
                Trans t = trans[i];
                if (!t.isVoid())
                {
                    list.Add(t.bc);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// A trailing "|" is appended after every code and then cut off, so codes X and Y give
        /// "X|Y"; with no codes the result is "NA " with its trailing space.
        /// </summary>
        public virtual string getBillingCodesStr()
        {
            string[] codes = getBillingCodes();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < codes.Length; i++)
            {
                sb.Append(codes[i]).Append('|');
            }
            if (sb.Length == 0)
            {
                return "NA ";
            }
            else
            {
                sb.Length = sb.Length - 1;
                return sb.ToString();
            }
        }

        /// <summary>
        /// Adds patient and insurance amounts of non-voided pays of types 1, 22 and 26 whose card
        /// type equals the argument exactly, then negates and formats the sum; no match formats
        /// zero.
        /// </summary>
        public virtual string getCCType(string type)
        {
            long v = 0;
            for (int i = 0; i < pays.Count; i++)
            {
                TransP pay = pays[i];
                if (!pay.isVoided())
                {
                    if ((pay.type == 1) || (pay.type == 22) || (pay.type == 26))
                        if (pay.getCreditCardType().Equals(type))
                        {
                            v += pay.pat_bal + pay.ins_bal;
                        }
                }
            }
            return NORMETOAdmin.displayMoney(-v, false);
        }

        private long[] getContactItems(Billing[] b)
        {
            return getInventoryItemsFromBC(b, InventoryItemType.Contact);
        }

        /// <summary>
        /// Joins each non-voided row's "a" value with "|", leaving out empty values; if nothing is
        /// collected the result is "NA ".
        /// </summary>
        public virtual string getDescriptions()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            int i = 0;
            while (i < trans.Count)
            {
                Trans t = trans[i];
                if (t.isVoid())
                {
                    i++;
                    continue;
                }
                if (!string.Equals(t.getValue("a"), ""))
                {
                    sb.Append(t.getValue("a"));
                    sb.Append('|');
                }
                i++;
            }
            if (sb.Length == 0)
            {
                return "NA ";
            }
            else
            {
                sb.Length = sb.Length - 1;
                return sb.ToString();
            }
        }

        /// <summary>
        /// Fees are the non-voided trans rows plus non-voided finance-charge pays, summed without
        /// negation, unlike getPaid. num picks the side as in getAdj: 0 both, 1 patient, 2
        /// insurance, and any other value gives 0.
        /// </summary>
        private long getFees(int num)
        {
            long num2 = 0;
            for (int i = 0; i < trans.Count; i++)
            {
                Trans trans = this.trans[i];
                if (!trans.isVoid())
                {
                    if (num == 0)
                    {
                        num2 += trans.ins_bal + trans.pat_bal;
                    }
                    else if (num == 1)
                    {
                        num2 += trans.pat_bal;
                    }
                    else if (num == 2)
                    {
                        num2 += trans.ins_bal;
                    }
                }
            }
            for (int i = 0; i < pays.Count; i++)
            {
                TransP pay = pays[i];
                if (!pay.isVoided() && pay.isFinaceCharge())
                {
                    if (num == 0)
                    {
                        num2 += pay.ins_bal + pay.pat_bal;
                    }
                    else if (num == 1)
                    {
                        num2 += pay.pat_bal;
                    }
                    else if (num == 2)
                    {
                        num2 += pay.ins_bal;
                    }
                }
            }
            return num2;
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
        /// Unlike getDescriptions, every non-voided row adds an entry even when the amount is zero,
        /// and an unknown num still adds a bare "|" per row, so the output keeps one slot per row.
        /// </summary>
        private string getFeesStr(int num)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            int i = 0;
            while (i < this.trans.Count)
            {
                Trans t = this.trans[i];

                if (t.isVoid())
                {
                    i++;
                    continue;
                }
                if (num == 0)
                {
                    sb.Append(NORMETOAdmin.displayMoney(t.pat_bal + t.ins_bal, false));
                }
                else if (num == 1)
                {
                    sb.Append(NORMETOAdmin.displayMoney(t.pat_bal, false));
                }
                else if (num == 2)
                {
                    sb.Append(NORMETOAdmin.displayMoney(t.ins_bal, false));
                }
                sb.Append('|');
                i++;
            }
            if (sb.Length == 0)
            {
                return "NA ";
            }
            else
            {
                sb.Length = sb.Length - 1;
                return sb.ToString();
            }
        }

        public virtual long getFeesTot()
        {
            return this.getFees(0);
        }

        public virtual long[] getFrameItems(Billing[] b)
        {
            return getInventoryItemsFromBC(b, InventoryItemType.Frame);
        }

        /// <summary>
        /// Static and not null-checked: a null invoice throws on the first read of trans. The sum
        /// runs over non-voided trans and pays without negation, so charges and payments of
        /// opposite sign net out.
        /// </summary>
        public static long getInsBalance(Invoice @in)
        {
            long v = 0;
            for (int i = 0; i < @in.trans.Count; i++)
            {
                Trans t = (Trans)@in.trans[i];
                if (!t.isVoid())
                {
                    v += t.ins_bal;
                }
            }
            for (int i = 0; i < @in.pays.Count; i++)
            {
                TransP pay = (TransP)@in.pays[i];
                if (!pay.isVoided())
                {
                    v += pay.ins_bal;
                }
            }
            return v;
        }

        /// <summary>
        /// A missing "m" key gives "" instead of null.
        /// </summary>
        public string getFooter()
        {
            string notes = CNIcomponent.getStrFromXML(this.xml, "m");
            if (notes == null) return ""; return notes;
        }

        public DateTime? getCreateDate()
        {
            return this.createdate;
        }

        /// <summary>
        /// A missing "n" key gives "" instead of null; setNotes writes the same key, so a value set
        /// there is read back here.
        /// </summary>
        public string getNotes()
        {
            string notes = CNIcomponent.getStrFromXML(this.xml, "n");
            if (notes == null) return ""; return notes;
        }

        public void setNotes(string text)
        {
            // Replaces this.xml with the updated string, so later getNotes and getFooter calls see
            // the change.
            this.xml = CNIcomponent.updateXML(this.xml, "n", text);
        }

        /// <summary>
        /// Returns the optiid of the first non-voided row that has a non-zero one, or 0 when none
        /// has; this reads the rows and not the optid field.
        /// </summary>
        public virtual int getOptid()
        {
            for (int i = 0; i < trans.Count; i++)
            {
                Trans t = trans[i];
                if (!t.isVoid() && t.optiid != 0) return t.optiid;
            }
            return 0;
        }

        /// <summary>
        /// Keeps first-seen order and drops zeros and repeats, so rows with optiid 5, 0, 7, 5 give
        /// [5, 7].
        /// </summary>
        public virtual int[] getOptids()
        {
            List<int> optids = new List<int>();
            for (int i = 0; i < trans.Count; i++)
            {
                Trans t = trans[i];
                if (!t.isVoid() && t.optiid != 0 && !optids.Contains(t.optiid)) optids.Add(t.optiid);
            }
            return optids.ToArray();
        }

        public virtual long getPaid()
        {
            return this.getPaid(paidby.All, TransP.TransPTypes.AllMoney_ReportOnly);
        }

        /// <summary>
        /// insid only narrows the Insurance case; 0 means every insurer. The result is negated, so
        /// two money pays of -400 and -100 give 500.
        /// </summary>
        private long getPaid(paidby num, TransP.TransPTypes type, int insid = 0)
        {
            long num2 = 0;
            for (int i = 0; i < pays.Count; i++)
            {
                TransP pay = pays[i];
                // A pay counts when it is not voided and one of three tests holds: the
                // AllMoney_ReportOnly filter with a money pay, a TransPTypes value equal to the
                // pay's numeric type, or the NotMoney_ReportOnly filter with a non-money pay.
                if (!pay.isVoided()
                    && (
                    (type.Equals(TransP.TransPTypes.AllMoney_ReportOnly) && pay.isMoney()) ||
                    ((int)type == pay.type) ||
                    (type.Equals(TransP.TransPTypes.NotMoney_ReportOnly) && !pay.isMoney())
                ))
                {
                    if (num.Equals(paidby.All))
                    {
                        num2 += pay.ins_bal + pay.pat_bal;
                    }
                    else if (num.Equals(paidby.Patient))
                    {
                        num2 += pay.pat_bal;
                    }
                    else if (num.Equals(paidby.Insurance))
                    {
                        if ((insid == 0) || (insid == pay.insid)) num2 += pay.ins_bal;
                    }
                }
            }
            return -num2;
        }

        /// <summary>
        /// With insid 0 every insurer's money payments are summed; otherwise only pays whose insid
        /// matches.
        /// </summary>
        public virtual long getPaidIns(int insid = 0)
        {
            return this.getPaid(paidby.Insurance, TransP.TransPTypes.AllMoney_ReportOnly, insid);
        }

        public virtual long getPaidPat()
        {
            return this.getPaid(paidby.Patient, TransP.TransPTypes.AllMoney_ReportOnly);
        }

        /// <summary>
        /// Static counterpart of getInsBalance for the patient side, with the same null rule and
        /// the same netting of charges against payments.
        /// </summary>
        public static long getPatBalance(Invoice @in)
        {
            long v = 0;
            for (int i = 0; i < @in.trans.Count; i++)
            {
                Trans t = @in.trans[i];
                if (!t.isVoid())
                {
                    v += t.pat_bal;
                }
            }
            for (int i = 0; i < @in.pays.Count; i++)
            {
                TransP pay = @in.pays[i];
                if (!pay.isVoided())
                {
                    v += pay.pat_bal;
                }
            }
            return v;
        }

        /// <summary>
        /// Each non-voided pay adds one label followed by "|", and the last "|" is removed. For
        /// types 1, 22 and 26 the text under the pay's "0" xml key is used when present, with a
        /// fixed fallback label otherwise. With no labels the result is "", not "NA ".
        /// </summary>
        public virtual string getPType()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < pays.Count; i++)
            {
                TransP pay = (TransP)pays[i];
                if (!pay.isVoided())
                {
                    if (pay.type == 0)
                    {
                        sb.Append("CASH|");
                    }
                    else if (pay.type == 1)
                    {
                        string type = CNIcomponent.getStrFromXML(pay.xml, "0");
                        if (type != null)
                        {
                            sb.Append(type).Append('|');
                        }
                        else
                        {
                            sb.Append("CREDIT|");
                        }
                    }
                    else if (pay.type == 2)
                    {
                        sb.Append("CHECK|");
                    }
                    else if (pay.type == 3)
                    {
                        sb.Append("INS CHECK|");
                    }
                    else if (pay.type == 20) sb.Append("FINANCE CHARGE|");
                    else if (pay.type == 22)
                    {
                        string type = CNIcomponent.getStrFromXML(pay.xml, "0");
                        if (type != null)
                        {
                            sb.Append(type).Append('|');
                        }
                        else
                        {
                            sb.Append("INS CC|");
                        }
                    }
                    else if (pay.type == 21) sb.Append("EFT|");
                    else if (pay.type == 25) sb.Append("Pat EFT|");
                    else if (pay.type == 26)
                    {
                        string type = CNIcomponent.getStrFromXML(pay.xml, "0");
                        if (type != null)
                        {
                            sb.Append(type).Append('|');
                        }
                        else
                        {
                            sb.Append("Ext CC|");
                        }
                    }
                    else
                    {
                        sb.Append("MISC|");
                    }
                }
            }
            if (sb.Length == 0)
            {
                return "";
            }
            else
            {
                sb.Length = sb.Length - 1;
                return sb.ToString();
            }
        }

        /// <summary>
        /// Index i covers trans first and then pays: with 3 trans rows, i = 4 reads pays[1].
        /// details and use0212 are passed only to trans rows, and an index past get_Count throws
        /// from the list indexer.
        /// </summary>
        public virtual string[][] getRow(int i, int details, bool use0212)
        {
            if (i < this.trans.Count)
            {
                return this.trans[i].getInvoiceRow(i, details, use0212);
            }
            else
            {
                int num = i - this.trans.Count;
                return this.pays[num].getInvoiceRow(i);
            }
        }

        /// <summary>
        /// True only when the first row has more than 15 columns and column 15 is null or empty; an
        /// empty array or a shorter row gives false. An empty first row array throws on row[0].
        /// </summary>
        public static bool isRow2TypeTrans(string[][] row)
        {
            if (row.Length == 0)
                return false;
            if (row[0].Length > 15)
                return string.IsNullOrEmpty(row[0][15]);
            return false;
        }

        /// <summary>
        /// Uses the same index split as getRow. On trans rows, column 14 of every returned sub-row
        /// is overwritten with the invoice date, so each sub-row must have at least 15 columns.
        /// </summary>
        public virtual string[][] getRow2(int i, bool hideUPC, bool use0212)
        {
            if (i < this.trans.Count)
            {
                string[][] rows = this.trans[i].getInvoiceRow2(i, hideUPC, use0212);
                for (int i2 = 0; i2 < rows.Length; i2++)
                {
                    rows[i2][14] = NORMETOAdmin.displayDate(this.date);
                }
                return rows;
            }
            else
            {
                int num = i - this.trans.Count;
                return this.pays[num].getInvoiceRow2(i);
            }
        }

        /// <summary>
        /// trans rows return their own type, while pay rows are mapped to codes of their own: 1 for
        /// voided, 4 for type 10, and -1 for anything else.
        /// </summary>
        public virtual int getRowType(int i)
        {
            if (i < this.trans.Count)
            {
                // transactions row:
                return this.trans[i].type;
            }

            // payments row:
            TransP transP = this.pays[i - this.trans.Count];
            // The voided check comes first, so a voided type-10 pay returns 1 and not 4.
            if (transP.isVoided())
            {
                return 1;
            }
            if (transP.type == 10)
            {
                return 4;
            }

            return -1;
        }

        public virtual Trans getSalesTax()
        {
            return this.getSalesTax("TAX");
        }

        /// <summary>
        /// Returns the first non-voided row whose bc equals the given code exactly, or null when
        /// there is none.
        /// </summary>
        private Trans getSalesTax(string bc)
        {
            for (int i = 0; i < this.trans.Count; i++)
            {
                Trans t = this.trans[i];
                if (!t.isVoid() && string.Equals(t.bc, bc))
                {
                    return t;
                }
            }
            return null;
        }

        public virtual Trans getSalesTax2()
        {
            return this.getSalesTax("TAX2");
        }

        /// <summary>
        /// Same joining rules as getDescriptions, taken from each row's "b" value.
        /// </summary>
        public virtual string getServiceCodes()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            int i = 0;
            while (i < this.trans.Count)
            {
                Trans t = this.trans[i];
                if (t.isVoid())
                {
                    i++;
                    continue;
                }
                if (!string.Equals(t.getValue("b"), ""))
                {
                    sb.Append(t.getValue("b"));
                    sb.Append('|');
                }
                i++;
            }
            if (sb.Length == 0)
            {
                return "NA ";
            }
            else
            {
                sb.Length = sb.Length - 1;
                return sb.ToString();
            }
        }

        public virtual string getTotCash()
        {
            return NORMETOAdmin.displayMoney(this.getPaid(paidby.All, TransP.TransPTypes.PatientCash), false);
        }

        public virtual string getTotCC()
        {
            // Only the patient portion of the three card types is summed; getTotInsCC sums the
            // insurance portion of the same three types.
            return NORMETOAdmin.displayMoney((this.getPaid(paidby.Patient, TransP.TransPTypes.PatientCreditCard) + this.getPaid(paidby.Patient, TransP.TransPTypes.ExternalCredit)) + this.getPaid(paidby.Patient, TransP.TransPTypes.InsuranceCC), false);
        }

        public virtual string getTotCheck()
        {
            // Patient check and patient EFT are added together, both sides of each included.
            return NORMETOAdmin.displayMoney(this.getPaid(paidby.All, TransP.TransPTypes.PatientCheck) + this.getPaid(paidby.All, TransP.TransPTypes.PatientEFT), false);
        }

        /// <summary>
        /// Non-money pays summed over both sides and negated like every getPaid result; getDiscPat
        /// and getDiscIns split the same set by side.
        /// </summary>
        public virtual long getDiscTot()
        {
            return this.getPaid(paidby.All, TransP.TransPTypes.NotMoney_ReportOnly);

        }

        public virtual long getDiscPat()
        {
            return this.getPaid(paidby.Patient, TransP.TransPTypes.NotMoney_ReportOnly);

        }

        public virtual long getDiscIns()
        {
            return this.getPaid(paidby.Insurance, TransP.TransPTypes.NotMoney_ReportOnly);

        }

        public virtual string getTotIns()
        {
            return NORMETOAdmin.displayMoney(this.getPaid(paidby.Insurance, TransP.TransPTypes.AllMoney_ReportOnly), false);
        }

        public string getTotInsCC()
        {
            return NORMETOAdmin.displayMoney((this.getPaid(paidby.Insurance, TransP.TransPTypes.PatientCreditCard) + this.getPaid(paidby.Insurance, TransP.TransPTypes.ExternalCredit)) + this.getPaid(paidby.Insurance, TransP.TransPTypes.InsuranceCC), false);
        }

        public string getTotInsEFT()
        {
            // Both EFT types are summed over both sides, so PatientEFT amounts show up here as
            // well as in getTotCheck.
            return NORMETOAdmin.displayMoney(this.getPaid(paidby.All, TransP.TransPTypes.ElectronicFundsTransfer) + this.getPaid(paidby.All, TransP.TransPTypes.PatientEFT), false);
        }

        /// <summary>
        /// Flattens the details of each pay in pay order; voided pays are not filtered out.
        /// </summary>
        public virtual TransPDetail[] getTransPDetails()
        {
            List<TransPDetail> pdets = new List<TransPDetail>();
            for (int i = 0; i < pays.Count; i++)
            {
                TransPDetail[] pdet = pays[i].getTransPDetails();
                for (int o = 0; o < pdet.Length; o++)
                {
                    pdets.Add(pdet[o]);
                }
            }
            return pdets.ToArray();
        }

        /// <summary>
        /// For each trans row only the first Billing with the same billid is checked; the break
        /// stops the search there. Its UPC is added when the requested type is All or the matching
        /// flag is set. Rows without a match add nothing, and voided rows are not filtered.
        /// </summary>
        public virtual long[] getInventoryItemsFromBC(Billing[] b, InventoryItemType type)
        {
            List<long> l = new List<long>();
            for (int i = 0; i < trans.Count; i++)
            {
                Trans t = trans[i];
                for (int j = 0; j < b.Length; j++)
                {
                    if (string.Equals(t.bc, b[j].billid))
                    {
                        if (((b[j].frame && type == InventoryItemType.Frame) ||
                            (type == InventoryItemType.Misc && b[j].misc)) || type == InventoryItemType.All)
                        {
                            l.Add(t.getUPC());
                        }
                        break;
                    }
                }
            }
            return l.ToArray();
        }

        /// <summary>
        /// Quotes show only the date. Otherwise a voided invoice shows "(Void)" and any other shows
        /// "[patient insurance / fees]", where fees come from getFees(0) and not from the stored
        /// balances.
        /// </summary>
        public override string ToString()
        {
            if (isQuote)
            {
                return NORMETOAdmin.displayDate(date) + " (Quote)";
            }
            //fees are fees
            long fees = getFees(0);
            long total = pat_balance + ins_balance;
            string insPatTot = string.Empty;
            if (isVoided()) insPatTot = "(Void)";
            else
                insPatTot = "["
                            + NORMETOAdmin.displayMoney(pat_balance, false) + " " + NORMETOAdmin.displayMoney(ins_balance, false)
                            + " / " + NORMETOAdmin.displayMoney(fees, false) + "]";
            // Stored balances that cancel are marked with a leading "*", for example patient 500
            // and insurance -500; this is checked after the void test, so it can also prefix
            // "(Void)". A patient balance of zero never gets the mark.
            if (pat_balance != 0 && pat_balance == -ins_balance) insPatTot = "*" + insPatTot;

            return NORMETOAdmin.displayDate(date) + " " + insPatTot;
        }

        /// <summary>
        /// Non-zero insurer ids from non-voided trans and then pays, each kept once in first-seen
        /// order.
        /// </summary>
        public int[] getInsIds()
        {
            List<int> l = new List<int>();
            for (int i = 0; i < trans.Count; i++)
            {
                Trans t = trans[i];
                if (t.isVoid()) continue;
                int id = t.insid;
                if (id != 0 && !l.Contains(id)) l.Add(id);
            }
            for (int i = 0; i < pays.Count; i++)
            {
                TransP t = pays[i];
                if (t.isVoided()) continue;
                int id = t.insid;
                if (id != 0 && !l.Contains(id)) l.Add(id);
            }
            return l.ToArray();
        }

        /// <summary>
        /// Starts from the billed amount on this insurer's charge rows and adds the insurance side
        /// of its non-voided pays, so billed 1000 and a pay of -600 give 400.
        /// </summary>
        public long getInsBal(int insid)
        {
            long amt = getInsBilled(insid);
            for (int i = 0; i < pays.Count; i++)
            {
                TransP t = pays[i];
                if (t.isVoided()) continue;
                if (t.insid == insid) amt += t.ins_bal;
            }
            return amt;
        }

        public long getInsBilled(int insid)
        {
            long amt = 0;
            for (int i = 0; i < trans.Count; i++)
            {
                Trans t = trans[i];
                if (t.isVoid()) continue;
                if (t.insid == insid) amt += t.ins_bal;
            }
            return amt;
        }

        /// <summary>
        /// For each insurer id in getInsIds order, every matching entry in ins appends its
        /// abbreviation, or its name when the abbreviation is empty. An id with no entry adds
        /// nothing, and a repeated entry adds its name again.
        /// </summary>
        public string getInsAbbrevNames(Insurance[] ins)
        {
            StringBuilder sb = new StringBuilder();
            int[] ids = getInsIds();
            for (int i = 0; i < ids.Length; i++)
            {
                for (int j = 0; j < ins.Length; j++) if (ins[j].insid == ids[i])
                    {
                        if (sb.Length > 0) sb.Append('|');
                        string nam = ins[j].getInsValue(1, Insurance.ifields.abbrev);
                        if (string.IsNullOrEmpty(nam)) nam = ins[j].getInsValue(1, Insurance.ifields.name);
                        sb.Append(nam);
                    }
            }            
            return sb.ToString();

        }

        /// <summary>
        /// Depends only on void_date; the void state of single rows is tracked separately by isVoid
        /// and isVoided.
        /// </summary>
        public bool isVoided()
        {
            return void_date != null;
        }

        /// <summary>
        /// Repeated Claim_Payment strings from non-voided pays are collected once each in
        /// first-seen order and then deserialized; a string that throws or yields null is skipped,
        /// so the result can be shorter than the list of strings.
        /// </summary>
        public Ins835_Claim_Payment[] getEOBinfo()
        {
            List<Ins835_Claim_Payment> ret = new List<Ins835_Claim_Payment>();
            List<string> checkSaveInfos = new List<string>();
            for (int i = 0; i < pays.Count; i++)
            {
                TransP tp = pays[i];
                if (tp.isVoided()) continue;
                string claim_payment = CNIcomponent.getStrFromXML(tp.xml, "Claim_Payment");
                if (!string.IsNullOrEmpty(claim_payment) && !checkSaveInfos.Contains(claim_payment)) checkSaveInfos.Add(claim_payment);
            }

            foreach (string claim_payment in checkSaveInfos)
            {
                try
                {
                    Ins835_Claim_Payment obj = NORMETOAdmin.Deserialize<Ins835_Claim_Payment>(claim_payment, true);
                    if (obj != null) ret.Add(obj);
                }
                catch (Exception) { }
            }
            return ret.ToArray();
        }

        /// <summary>
        /// A null or empty array gives an empty list; otherwise there is one Record per invoice in
        /// array order, built from its date, account and location.
        /// </summary>
        public static List<Record> ToRecords(Invoice[] invArr)
        {
            List<Record> recList = new List<Record>();
            if (NORMETOArray.NotNullOrEmpty(invArr))
            {
                foreach (Invoice inv in invArr)
                    recList.Add(new Record(inv.date, inv, inv.acctid, null, inv.locid));
            }
            return recList;
        }

        /// <summary>
        /// Voided and returned rows are skipped, and the first exact match with any code ends the
        /// scan; a null list or null trans gives false.
        /// </summary>
        public bool containsBillCode(string[] billcodes)
        {
            if (this.trans == null || billcodes == null) return false;
            for (int i = 0; i < trans.Count; i++)
            {
                Trans t = trans[i];
                if (t.isVoid() || t.isReturn()) continue;
                for (int bii = 0; bii < billcodes.Length; bii++)
                    if (trans[i].bc == billcodes[bii]) return true;
            }
            return false;
        }

        /// <summary>
        /// "*" matches any code. Returned rows subtract their quantity, and each matching entry in
        /// billcodes counts again: a row with quantity 2 and codes ["X", "*"] adds 4 when its bc is
        /// X.
        /// </summary>
        public int getBillCodeCount(string[] billcodes)
        {
            if (this.trans == null || billcodes == null) return 0;
            int amt = 0;
            for (int i = 0; i < trans.Count; i++)
            {
                Trans t = trans[i];
                if (t.isVoid()) continue;
                for (int bii = 0; bii < billcodes.Length; bii++)
                    if (trans[i].bc == billcodes[bii] || billcodes[bii] == "*")
                        if (trans[i].isReturn()) amt -= trans[i].getQuant();
                        else amt += trans[i].getQuant();
            }
            return amt;
        }

        /// <summary>
        /// Adds patient and insurance amounts once per matching entry, with "*" as a wildcard;
        /// returned rows are not treated apart here, unlike getBillCodeCount.
        /// </summary>
        public long getBillCodeAmount(string[] billcodes)
        {
            if (this.trans == null || billcodes == null) return 0;
            long amt = 0;
            for (int i = 0; i < trans.Count; i++)
            {
                Trans t = trans[i];
                if (t.isVoid()) continue;
                for (int bii = 0; bii < billcodes.Length; bii++)
                    if (trans[i].bc == billcodes[bii] || billcodes[bii] == "*") amt += trans[i].pat_bal + trans[i].ins_bal;
            }
            return amt;
        }

        /// <summary>
        /// True as soon as a non-voided row's code resolves to a Billing with full_exam set; codes
        /// that do not resolve are passed over.
        /// </summary>
        public bool hasFullExam(Billing[] bills)
        {
            for (int i = 0; i < trans.Count; i++)
            {
                Trans t = trans[i];
                if (t.isVoid()) continue;
                Billing b = Billing.getBill(bills, t.bc);
                if (b != null && b.full_exam) return true;
            }
            return false;
        }

        public bool isFirstNonVoid(Trans item)
        {
            // Compares references with the first non-voided row; when every row is voided or the
            // list is empty the result is false.
            for (int i = 0; i < trans.Count; i++) if (!trans[i].isVoid()) return trans[i] == item;
            return false;
        }

        #region sql

        public override string TableName { get { return "invoice"; } }

        [XmlIgnore]
        public static System.Collections.Generic.List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                // Double-checked lock: the outer test avoids taking the lock once the list exists,
                // and the inner test stops a second thread from building it again.
                if (!sqlColumnList_isInit)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        if (!sqlColumnList_isInit)
                        {
                            sqlColumnList = new System.Collections.Generic.List<SqlColumn>();

                            sqlColumnList.AddRange(new System.Collections.Generic.List<SqlColumn>(new SqlColumn[]
                                {
                                new SqlColumn("invoiceid", SqlColumn.DataType.Int32),
                                new SqlColumn("acctid", SqlColumn.DataType.Int32),
                                new SqlColumn("day", SqlColumn.DataType.Date),
                                new SqlColumn("void_day", SqlColumn.DataType.Date),
                                new SqlColumn("pat_bal", SqlColumn.DataType.Int64),
                                new SqlColumn("ins_bal", SqlColumn.DataType.Int64),
                                new SqlColumn("xml", SqlColumn.DataType.String),
                                new SqlColumn("empid", SqlColumn.DataType.Int32),
                                new SqlColumn("locid", SqlColumn.DataType.Int32),
                                new SqlColumn("quote", SqlColumn.DataType.Bool),
                                new SqlColumn("optid", SqlColumn.DataType.Int32)
                                }));

                            // Sorted by name, matching the name-sorted order that
                            // getFromRowValPost expects from its column values.
                            ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());

                            sqlColumnList_isInit = true;
                        }
                    }
                }

                return sqlColumnList;
            }
        }

        [XmlIgnore]
        public override System.Collections.Generic.List<SqlColumn> SqlColumnList
        {
            get { return SqlColumnListStatic; }
        }

        [XmlIgnore]
        public override System.Collections.Generic.List<NORMETOObjectIdentifier> IdListDerived
        {
            // The only identifier is the invoice id as read through the clamping property, so an
            // unsaved invoice with no id is identified as 0.
            get {
                System.Collections.Generic.List<NORMETOObjectIdentifier> retVal = new System.Collections.Generic.List<NORMETOObjectIdentifier>();

                retVal.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, invoice));

                return retVal;
            }
        }

        /// <summary>
        /// Each case casts the boxed value straight to the member's type, so a value of another
        /// boxed type throws InvalidCastException. The two submitted flags are accepted here though
        /// they are not in SqlColumnListStatic, and unknown names go to the base class.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                //these columns could not be fully defined (not available in col list), we need hardcoding here to parse back to appropriate datatype before assigning to members!
                case "invoiceid": invoice = (int)colVal.value; break;
                case "acctid": acctid = (int)colVal.value; break;
                case "day": date = (DateTime?)colVal.value; break;
                case "void_day": void_date = (DateTime?)colVal.value; break;
                case "pat_bal": pat_balance = (long)colVal.value; break;
                case "ins_bal": ins_balance = (long)colVal.value; break;
                case "xml": xml = (string)colVal.value; break;
                case "empid": empid = (int)colVal.value; break;
                case "locid": locid = (int)colVal.value; break;
                case "quote": isQuote = (bool)colVal.value; break;
                case "optid": optid = (int)colVal.value; break;
                case "ecl_imw_submitted": eclImwSubmitted = (bool)colVal.value; break;
                case "mi7_submitted": mi7Submitted = (bool)colVal.value; break;

                default: setBaseMemberFromSqlValue(col, colVal); break;
            }
        }

        public override void getFromRowValPost(List<SqlColumnValue> colValNameSortedList)
        {
            // A null or empty list leaves Diags unchanged.
            if (!ValneVo.NotNullOrEmpty(colValNameSortedList)) return;

            //I will only do this on certain conditions,
            // or you can call setMembersFromXml separately yourself
            if (ValneVo.SearchList_GetFirstMatching(new SqlColumnValue("xml"), colValNameSortedList, SqlColumn.CompareName()) != null)
                setMembersFromXml();
        }

        /// <summary>
        /// Replaces Diags with a new parse of the current xml; call it after any direct change to
        /// xml that touches the numbered diagnosis keys.
        /// </summary>
        public void setMembersFromXml()
        {
            Diags = getDiags(this.xml);
        }

        protected override void deserialize<T>(string xml)
        {
        }

        #endregion

        /// <summary>
        /// The xml key is the lower-cased enum name; any value under that key, even an empty one,
        /// counts as sent.
        /// </summary>
        public bool SentToCAD(NORMETOAdmin.CadType cadType)
        {
            string result = CNIcomponent.getStrFromXML(xml, Enum.GetName(typeof(NORMETOAdmin.CadType), cadType).ToLower());
            if (result != null)
                return true;

            return false;
        }

        public long getCadID(NORMETOAdmin.CadType cadType)
        {
            // Reads the same lower-cased key that setCadID writes.
            long lResult = CNIcomponent.getLongFromXML(xml, Enum.GetName(typeof(NORMETOAdmin.CadType), cadType).ToLower());
            return lResult;
        }

        public void setCadID(NORMETOAdmin.CadType cadType, long value)
        {
            // The value is stored as text under the lower-cased enum name, replacing this.xml.
            xml = CNIcomponent.updateXML(xml, Enum.GetName(typeof(NORMETOAdmin.CadType), cadType).ToLower(), value.ToString());
        }

        /// <summary>
        /// Returns the earliest day among pays for this insurer, voided ones included, or null when
        /// none match. Every matching pay must have a day, since .Value is read and would throw on
        /// null.
        /// </summary>
        public DateTime? getInsFirstPaymentDate(int insid)
        {
            DateTime? retVal = (DateTime?)null;
            foreach (TransP pay in pays)
                if (pay.insid == insid && (!retVal.HasValue || pay.day.Value < retVal)) retVal = pay.day;
            return retVal;
        }
    }
}
