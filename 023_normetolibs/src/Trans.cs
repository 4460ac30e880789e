using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Xml.Serialization;

using normeto.opti.utilities;
using ImportZenvedexUPCCD;


namespace normeto.libs
{
    [Serializable]
    public class Trans : NORMETOObject, IEquatable<Trans>, ICloneable
    {
        [NonSerialized]
        [XmlIgnore]
        private static bool sqlColumnList_isInit = false;
        [NonSerialized]
        [XmlIgnore]
        private static readonly object sqlColumnList_lockObj = new object();

        public string bc;
        public int in_empid;
        public long ins_bal;
        public int insid;
        public DateTime? invoicedt;
        public int invoiceid;
        public int optiid;
        public long pat_bal;
        /// <summary>
        /// Holds TransTypes values as an int. getInvoiceColor also handles -1, which is not in the
        /// enum.
        /// </summary>
        public int type;

        [NonSerialized]
        [XmlIgnore]
        private static System.Collections.Generic.List<SqlColumn> sqlColumnList;

        public int transid
        {
            // A missing id, or one below 1, reads as 0. The setter stores any value, so setting -5
            // reads back as 0.
            get { return (id == null || id < 1) ? 0 : (int)(long)id; }
            set { id = (long)value; }
        }

        public long? OriginalTransTableNumber
        {
            // Kept inside xml under ottn, so it is saved with the xml column and has no column of
            // its own.
            get { return CNIcomponent.getLongNullableFromXml(this.xml, "ottn"); }
            set { this.xml = CNIcomponent.updateXML(this.xml, "ottn", value); }
        }

        public long? OriginalTransId
        {
            get { return CNIcomponent.getLongNullableFromXml(this.xml, "oti"); }
            set { this.xml = CNIcomponent.updateXML(this.xml, "oti", value); }
        }

        public string Description { get { return getValue("a"); } set { xml = CNIcomponent.updateXML(xml, "a", value); } }
        public string Code { get { return getValue("b"); } set { xml = CNIcomponent.updateXML(xml, "b", value); } }

        public long Copay { get { return getLValue("h"); } set { xml = CNIcomponent.updateXML(xml, "h", value.ToString()); } }

        public List<string> ModifierCodeList { get { return Billing_Mod.getModCodeStrList(getValue("j")); } }

        /// <summary>
        /// Convert trans from regular to void type
        /// </summary>
        public void Void()
        {
            // Only normal, added-later and product-return types change. Void types and comments
            // are left as they are, so a second call does nothing.
            if (this.type == 0) { this.type = 1; }
            else if (this.type == 2) { this.type = 3; }
            else if (this.type == 5) { this.type = 6; }
        }

        /// <summary>
        /// Convert trans from void to regular type
        /// </summary>
        public void unVoid()
        {
            // Exact inverse of Void. Non-void types are left unchanged.
            if (this.type == 1) { this.type = 0; }
            else if (this.type == 3) { this.type = 2; }
            else if (this.type == 6) { this.type = 5; }
        }

        public long Total
        {
            get
            {
                // Only the closing tag is checked. With no g element the total is the sum of both
                // balances, so get_Disc reports 0.
                if (xml.IndexOf("</g>") == -1)
                {
                    return pat_bal + ins_bal;
                }
                else { return CNIcomponent.getLongFromXML(xml, "g"); }
            }
            // Once g is stored, Total no longer falls back to the balances, and get_Disc returns
            // the gap between them.
            set { xml = CNIcomponent.updateXML(xml, "g", value.ToString()); }
        }

        public long InsuranceDiscount
        {
            get
            {
                if (xml.IndexOf("</d>") == -1)
                {
                    return 0;
                }
                else { return CNIcomponent.getLongFromXML(xml, "d"); }
            }
            set { xml = CNIcomponent.updateXML(xml, "d", value.ToString()); }
        }

        public long Overage
        {
            get
            {
                if (xml.IndexOf("</e>") == -1)
                {
                    return 0;
                }
                else { return CNIcomponent.getLongFromXML(xml, "e"); }
            }
            set { xml = CNIcomponent.updateXML(xml, "e", value.ToString()); }
        }

        public long OverageDiscount
        {
            get
            {
                if (xml.IndexOf("</f>") == -1)
                {
                    return 0;
                }
                else { return CNIcomponent.getLongFromXML(xml, "f"); }
            }
            set { xml = CNIcomponent.updateXML(xml, "f", value.ToString()); }
        }

        public int Quantity
        {
            // A missing or zero quantity reads as 1, so setting 0 reads back as 1.
            get { int q = CNIcomponent.getIntFromXML(xml, "q"); if (q == 0) return 1; return q; }
            set { xml = CNIcomponent.updateXML(xml, "q", value.ToString() ?? ""); }
        }
        public int QuantityReturned
        {
            // A negative returned count reads as 0.
            get { int q = CNIcomponent.getIntFromXML(xml, "rq"); if (q < 0) return 0; return q; }
            set { xml = CNIcomponent.updateXML(xml, "rq", value.ToString() ?? ""); }
        }

        /// <summary>
        /// True whenever the hlinkid element is present, whatever its value. HlinkId reads 0 when
        /// the element is absent.
        /// </summary>
        public bool SentToHlink { get { return CNIcomponent.getStrFromXML(xml, "hlinkid") != null; } }
        public long HlinkId
        {
            get { return CNIcomponent.getLongFromXML(xml, "hlinkid"); }
            set { xml = CNIcomponent.updateXML(xml, "hlinkid", value.ToString()); }
        }

        public enum TransTypes
        {
            /// <summary>
            /// regular transaction
            /// </summary>
            Normal = 0
            ,
            /// <summary>
            /// voided transaction
            /// </summary>
            Void = 1
            ,
            /// <summary>
            /// regular transaction added to closed invoice
            /// </summary>
            AddedLater = 2
            ,
            /// <summary>
            /// voided transaction that was added to a closed invoice
            /// </summary>
            AddedLaterVoid = 3
            ,
            /// <summary>
            /// comment - derived classes may have (optional) product/inventory connection fields in the xml
            /// </summary>
            Comment = 4
            ,
            /// <summary>
            /// regular transaction returning a product
            /// </summary>
            ProductReturn = 5
            ,
            /// <summary>
            /// voided transaction that was returning a product
            /// </summary>
            ProductReturnVoid = 6
        }

        public Trans() { }

        public Trans(int transid, int invoiceid, long pat_bal, long ins_bal, int insid, string bc, int optiid, string xml, int type)
            : this()
        {
            this.transid = transid; this.invoiceid = invoiceid; this.pat_bal = pat_bal;
            this.ins_bal = ins_bal; this.bc = bc;
            this.optiid = optiid; this.insid = insid; this.xml = xml; this.type = type;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("transid: ");
            sb.Append(transid);
            sb.Append(", invoiceid: ");
            sb.Append(invoiceid);
            return sb.ToString();
        }

        /// <summary>
        /// Create a Clone
        /// </summary>
        /// <returns>A clone of this object.</returns>
        public Object Clone()
        {
            // Fields are copied one by one. String fields share instances, and strings cannot
            // change.
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Create a copy using the copy constructor
        /// </summary>
        /// <returns>a new object with a deep copy of all members (references point to a different, but equivalent object).</returns>
        public virtual Trans copy()
        {
            // String.Copy throws ArgumentNullException when xml is null.
            return new Trans(transid, invoiceid, pat_bal, ins_bal, insid, bc, optiid, String.Copy(xml), type);
        }

        /// <summary>
        /// distinct hashcode that will not collide with a different string
        /// need to override Equals method in order to override GetHashCode
        /// </summary>
        /// <returns>unique hashcode</returns>
        public override int GetHashCode()
        {
            return base.BaseGetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is Trans))
                return false;
            else
                return Equals((Trans)obj);
        }

        /// <summary>
        /// whether the values (not the references) of two objects are equal
        /// </summary>
        /// <param name="other">the other object to compare to</param>
        /// <returns>whether or not the values (not the references) of two objects are equal</returns>
        public bool Equals(Trans other)
        {
            if (other == null)
                return false;
            return Equals(this, other);
        }

        /// <summary>
        /// whether the values (not the references) of two objects are equal
        /// </summary>
        /// <param name="a">first object to compare</param>
        /// <param name="b">second object to compare</param>
        /// <returns>whether or not the values (not the references) of two objects are equal</returns>
        public static bool Equals(Trans a, Trans b)
        {
            // Two nulls are equal, and a null never equals a non-null.
            if (ReferenceEquals(a, null) && ReferenceEquals(b, null)) // both null so return true
                return true;
            if (ReferenceEquals(a, null) && !ReferenceEquals(b, null) || !ReferenceEquals(a, null) && ReferenceEquals(b, null)) // to avoid NullReferenceException
                return false;

            if (!String.Equals(a.bc, b.bc))
                return false;
            if (!a.in_empid.Equals(b.in_empid))
                return false;
            if (!a.ins_bal.Equals(b.ins_bal))
                return false;
            if (!a.insid.Equals(b.insid))
                return false;
            if (!Object.Equals(a.invoicedt, b.invoicedt))
                return false;
            if (!a.invoiceid.Equals(b.invoiceid))
                return false;
            if (!a.optiid.Equals(b.optiid))
                return false;
            if (!a.pat_bal.Equals(b.pat_bal))
                return false;
            if (!a.transid.Equals(b.transid))
                return false;
            if (!a.type.Equals(b.type))
                return false;
            if (!Object.Equals(a.OriginalTransTableNumber, b.OriginalTransTableNumber))
                return false;
            if (!Object.Equals(a.OriginalTransId, b.OriginalTransId))
                return false;

            // xml is compared as an exact string, so the same values written in a different
            // element order compare unequal.
            if (!String.Equals(a.xml, b.xml))
                return false;

            return NORMETOObject.Equals(a, b);
        }

        /// <summary>
        /// copy all data other than id, and date from the source object to this object
        /// </summary>
        /// <param name="source">data source object</param>
        public override void Copy(NORMETOObject source)
        {
            // A null or non-Trans source is ignored without an error.
            if (ReferenceEquals(source, null) || !(source is Trans))
                return;

            Copy((Trans)source, /*copyId*/true, /*partialClone*/false);
        }

        /// <summary>
        /// Copy the source object into this object, with optional cloning of the id.
        /// </summary>
        /// <param name="source">the object to copy into this object.</param>
        /// <param name="copyId">whether or not to copy the id of the object. Useful to avoid duplicate ids.</param>
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (ReferenceEquals(source, null) || !(source is Trans))
                return;

            Copy((Trans)source, copyId, partialClone);
        }

        /// <summary>
        /// Copy the source object into this object, with optional cloning of the id.
        /// </summary>
        /// <param name="source">the object to copy into this object.</param>
        /// <param name="copyId">whether or not to copy the id of the object. Useful to avoid duplicate ids.</param>
        public virtual void Copy(Trans source, bool copyId, bool partialClone)
        {
            // A null source leaves this object unchanged.
            if (ReferenceEquals(source, null))
                return;

            this.bc = source.bc;
            this.in_empid = source.in_empid;
            this.ins_bal = source.ins_bal;
            this.insid = source.insid;
            this.invoicedt = source.invoicedt;
            this.invoiceid = source.invoiceid;
            this.optiid = source.optiid;
            this.pat_bal = source.pat_bal;
            this.transid = source.transid;
            this.type = source.type;
            this.OriginalTransTableNumber = source.OriginalTransTableNumber;
            this.OriginalTransId = source.OriginalTransId;

            BaseCopy(source, copyId, partialClone);
        }

        /// <summary>
        /// select different stuff from the transaction
        /// </summary>
        /// <returns>full description of the order item, including the amount if the item is multiple</returns>
        public virtual string getDesc()
        {
            StringBuilder sb = new StringBuilder();
            // Example: a voided line with quantity 3 and 1 returned reads "VOID [Qnt Returned 1]
            // Qnt 3: Frame". The returned count is shown only when the quantity is above 1.
            if (isVoid())
                sb.Append("VOID ");
            if (getQuantReturned() > 0 && getQuant() > 1)
                sb.Append("[Qnt Returned ").Append(getQuantReturned()).Append("] ");
            // A missing or zero quantity reads as 1 and gets no prefix. A negative quantity does
            // get one.
            if (getQuant() != 1)
                sb.Append("Qnt ").Append(getQuant()).Append(": ");

            sb.Append(getValue("a"));
            return sb.ToString();
        }

        /// <returns>12341234</returns>
        public virtual string getDiagRef(bool use0212)
        {
            StringBuilder diagcsv = new StringBuilder();
            // Flags k, l, m and n map to pointers 1 to 4 in that order. With use0212 these become
            // A to D, and flags d5 to d12 add E to L. Without use0212, d5 to d12 are ignored.
            // Example: with k, m and d6 set, the result is "13", or "ACF" with use0212.
            if (CNIcomponent.getBoolFromXML(xml, "k"))
            {
                diagcsv.Append("1");
            }
            if (CNIcomponent.getBoolFromXML(xml, "l"))
            {
                diagcsv.Append("2");
            }
            if (CNIcomponent.getBoolFromXML(xml, "m"))
            {
                diagcsv.Append("3");
            }
            if (CNIcomponent.getBoolFromXML(xml, "n"))
            {
                diagcsv.Append("4");
            }
            if (use0212)
            {
                // The digits are replaced before E to L are appended, so only the four digit
                // pointers are converted.
                diagcsv.Replace('1', 'A').Replace('2', 'B').Replace('3', 'C').Replace('4', 'D');
                for (int i = 0; i < 8; i++)
                    if (CNIcomponent.getBoolFromXML(xml, "d" + (5 + i)))
                        diagcsv.Append((char)('E' + i));
            }
            if (diagcsv.Length == 0)
            {
                return "";
            }
            return diagcsv.ToString();
        }

        /// <summary>
        /// Calculate the total amount of discount given on this transaction.
        /// </summary>
        /// <returns>the total amount of discount</returns>
        public long get_Disc()
        {
            // Example: g 10000, pat_bal 3000 and ins_bal 5000 give a discount of 2000. Without a g
            // element the result is 0.
            if (xml.IndexOf("</g>") == -1)
            {
                return 0;
            }
            else
            {
                long x = Total;
                return x - pat_bal - ins_bal;
            }
        }

        /// <summary>
        /// return string[][] of data for use in GridView where the structure is a string[][] object that respresents
        /// a list of rows, with each row being an array of strings. each string in the row is the representation of the
        /// data for a field/column.
        /// </summary>
        /// <returns>string[][] of data for use in GridView</returns>
        public new virtual string[][] getInvoiceRow(int rowNum, int type, bool use0212)
        {
            // The type parameter is a display mode (1 or 2) and hides the type field of this
            // class; it is not the transaction type. When insid is 0, or the mode is anything
            // else, only the main row is returned.
            var LL = new ArrayList();
            // Each line item takes a block of ten row numbers: rowNum 3 numbers its rows 30, 31,
            // 32 and so on. Mode 1 emits at most eight rows for one line, so neighbouring blocks
            // never overlap.
            int rnum = rowNum * 10;

            long total = getLValue("g"); //total
            // A stored total of 0 counts as missing here. Total, by contrast, returns 0 when the g
            // element exists with 0. Either way the discount column then shows 0.
            if (total == 0)
            {
                total = pat_bal + ins_bal;
            }

            // A non-empty modifier field is shown after the code with a dash: code "ABC" with
            // modifiers "RT" shows as "ABC-RT".
            string mod = getValue("j"); //mod
            if (!String.Equals(mod, ""))
            {
                mod = new StringBuilder().Append("-").Append(mod).ToString();
            }
            // The main row has 11 columns. The breakdown rows below have 8 and fill only the label
            // (2), the amount (5) and the row number (7).
            int len = 11;
            string[] dc = new string[len];
                dc[0] = bc.ToString();
                dc[1] = new StringBuilder().Append(getValue("b")).Append(mod).ToString();
                dc[2] = getDesc();
                dc[3] = optiid.ToString();
                dc[4] = insid.ToString();
                dc[5] = NORMETOAdmin.displayMoney(total, false);
                dc[6] = getDiagRef(use0212);
                dc[7] = (rnum++).ToString();
                dc[8] = NORMETOAdmin.displayMoney(total - ins_bal - pat_bal, false); //discount
                dc[9] = NORMETOAdmin.displayMoney(ins_bal, false); //insurance paid
                dc[10] = NORMETOAdmin.displayMoney(pat_bal, false); //patient paid
            LL.Add(dc);

            long id = getLValue("d"); //idiscount
            long od = getLValue("f"); //overdiscount

            if (insid != 0)
            {
                int len2;
                if (type == 1)
                {
                    long co = getLValue("i"); //copayover
                    long copay = getLValue("h"); //copay
                    long over = getLValue("e"); //overage

                    // In the breakdown rows, deductions are shown negated with a trailing space,
                    // and patient amounts are shown in square brackets.
                    if (id != 0)
                    {
                        len2 = 8;
                        string[] dc1 = new string[len2];
                        dc1[0] = "";
                        dc1[1] = "";
                        dc1[2] = "Insurance Discount";
                        dc1[3] = "";
                        dc1[4] = "";
                        dc1[5] = new StringBuilder().Append(NORMETOAdmin.displayMoney(-id, false)).Append(' ').ToString();
                        dc1[6] = "";
                        dc1[7] = (rnum++).ToString();
                        LL.Add(dc1);
                    }

                    // The estimated insurance payment row is always added in mode 1, even when
                    // ins_bal is 0.
                    len2 = 8;
                    string[] dc2 = new string[len2];
                    dc2[0] = "";
                    dc2[1] = "";
                    dc2[2] = "Insurance Estimated Payment";
                    dc2[3] = "";
                    dc2[4] = "";
                    dc2[5] = new StringBuilder().Append(NORMETOAdmin.displayMoney(-ins_bal, false)).Append(' ').ToString();
                    dc2[6] = "";
                    dc2[7] = (rnum++).ToString();
                    LL.Add(dc2);

                    // With no copay, overage or copay-over stored, the patient balance stands in
                    // for copay-over, so the responsibility row still shows what the patient owes.
                    if (copay == 0 && over == 0 && co == 0)
                    {
                        co = pat_bal;
                    }

                    len2 = 8;
                    string[] dc3 = new string[len2];
                    dc3[0] = "";
                    dc3[1] = "";
                    dc3[2] = "Patient Co-Pay Required";
                    dc3[3] = "";
                    dc3[4] = "";
                    dc3[5] = new StringBuilder().Append('[').Append(NORMETOAdmin.displayMoney(copay, false)).Append(']').ToString();
                    dc3[6] = "";
                    dc3[7] = (rnum++).ToString();
                    LL.Add(dc3);

                    if (co != 0)
                    {
                        len2 = 8;
                        string[] dc4 = new string[len2];
                        dc4[0] = "";
                        dc4[1] = "";
                        dc4[2] = "Patient's Responsibility";
                        dc4[3] = "";
                        dc4[4] = "";
                        dc4[5] = new StringBuilder().Append('[').Append(NORMETOAdmin.displayMoney(co, false)).Append(']').ToString();
                        dc4[6] = "";
                        dc4[7] = (rnum++).ToString();
                        LL.Add(dc4);
                    }

                    // The overage discount row and the patient total row only appear when the
                    // overage is nonzero.
                    if (over != 0)
                    {
                        len2 = 8;
                        string[] dc5 = new string[len2];
                        dc5[0] = "";
                        dc5[1] = "";
                        dc5[2] = "Amount Over Insurance Coverage";
                        dc5[3] = "";
                        dc5[4] = "";
                        dc5[5] = new StringBuilder().Append('[').Append(NORMETOAdmin.displayMoney(over, false)).Append(']').ToString();
                        dc5[6] = "";
                        dc5[7] = (rnum++).ToString();
                        LL.Add(dc5);
                        if (od != 0)
                        {
                            len2 = 8;
                            string[] dc6 = new string[len2];
                            dc6[0] = "";
                            dc6[1] = "";
                            dc6[2] = "Discount on Overage";
                            dc6[3] = "";
                            dc6[4] = "";
                            dc6[5] = new StringBuilder().Append('[').Append(NORMETOAdmin.displayMoney(-od, false)).Append(']').ToString();
                            dc6[6] = "";
                            dc6[7] = (rnum++).ToString();
                            LL.Add(dc6);
                        }

                        len2 = 8;
                        string[] dc7 = new string[len2];
                        dc7[0] = "";
                        dc7[1] = "";
                        dc7[2] = "Patient Total Payment for Line Item";
                        dc7[3] = "";
                        dc7[4] = "";
                        dc7[5] = new StringBuilder().Append('[').Append(NORMETOAdmin.displayMoney(pat_bal, false)).Append(']').ToString();
                        dc7[6] = "";
                        dc7[7] = (rnum++).ToString();
                        LL.Add(dc7);
                    }
                }
                else if (type == 2)
                {
                    // This row depends on the insurance discount alone but shows both discounts
                    // summed and negated: d 500 and f 200 give an amount of -700 before
                    // formatting.
                    if (id != 0)
                    {
                        len2 = 8;
                        string[] dc1 = new string[len2];
                        dc1[0] = "";
                        dc1[1] = "";
                        dc1[2] = "Discounts For Line Item";
                        dc1[3] = "";
                        dc1[4] = "";
                        dc1[5] = new StringBuilder().Append(NORMETOAdmin.displayMoney(-id - od, false)).Append(' ').ToString();
                        dc1[6] = "";
                        dc1[7] = (rnum++).ToString();
                        LL.Add(dc1);
                    }

                    if (ins_bal != 0)
                    {
                        len2 = 8;
                        string[] dc3 = new string[len2];
                        dc3[0] = "";
                        dc3[1] = "";
                        dc3[2] = "Insurance Estimated Payment";
                        dc3[3] = "";
                        dc3[4] = "";
                        dc3[5] = new StringBuilder().Append(NORMETOAdmin.displayMoney(-ins_bal, false)).Append(' ').ToString();
                        dc3[6] = "";
                        dc3[7] = (rnum++).ToString();
                        LL.Add(dc3);
                    }

                    if (pat_bal != 0)
                    {
                        len2 = 8;
                        string[] dc2 = new string[len2];
                        dc2[0] = "";
                        dc2[1] = "";
                        dc2[2] = "Patient's Responsibility";
                        dc2[3] = "";
                        dc2[4] = "";
                        dc2[5] = new StringBuilder().Append('[').Append(NORMETOAdmin.displayMoney(pat_bal, false)).Append(']').ToString();
                        dc2[6] = "";
                        dc2[7] = (rnum++).ToString();
                        LL.Add(dc2);
                    }
                }
            }

            // Every element added is a string[], which the typed ToArray call needs. Any other
            // element type would make it throw InvalidCastException.
            return (string[][])LL.ToArray(Type.GetType("System.String[]"));
        }

        /// <summary>
        /// return string[][] of data for use in GridView where the structure is a string[][] object that respresents
        /// a list of rows, with each row being an array of strings. each string in the row is the representation of the
        /// data for a field/column.
        /// </summary>
        /// <returns>string[][] of data for use in GridView</returns>
        public new virtual string[][] getInvoiceRow2(int rowNum, bool hideUPC, bool use0212)
        {
            List<string[]> LL = new List<string[]>();

            long total = getLValue("g"); //total is not correct, but should show actual amount typed in
            if (total == 0) //if total doesn't exist (not compounded yet), then show list price without discounts
            {
                total = pat_bal + ins_bal;
            }

            string mod = getValue("j"); //mod
            if (!String.Equals(mod, ""))
            {
                mod = new StringBuilder().Append("-").Append(mod).ToString();
            }

            // Sixteen columns. optiid and insid each fill two columns, and the four auth columns
            // are left empty.
            string[] dc = new string[16];
            dc[0] = bc;
            dc[1] = new StringBuilder().Append(getValue("b")).Append(mod).ToString();
            dc[2] = getDesc();
            if (hideUPC)
            {
                try
                {
                    // The cut keeps the text before the character that precedes "UPC:", dropping
                    // the separating space: "Frame UPC:123" becomes "Frame". If "UPC:" starts the
                    // text, the negative length throws and the catch leaves the description whole.
                    if (dc[2].IndexOf("UPC:") != -1)
                        dc[2] = dc[2].Substring(0, dc[2].IndexOf("UPC:") - 1);
                }
                catch (Exception) { }
            }
            dc[3] = optiid.ToString();
            dc[4] = optiid.ToString();
            dc[5] = insid.ToString();
            dc[6] = insid.ToString();
            dc[7] = NORMETOAdmin.displayMoney(total, false); //price
            dc[8] = NORMETOAdmin.displayMoney(ins_bal, false); //insurance paid
            dc[9] = NORMETOAdmin.displayMoney(total - pat_bal - ins_bal, false); //discount
            dc[10] = NORMETOAdmin.displayMoney(pat_bal, false); //patient paid
            dc[11] = getDiagRef(use0212);
            dc[12] = ""; //authcnt
            dc[13] = ""; //authcode
            dc[14] = ""; //authdate
            dc[15] = ""; //authnotes
            LL.Add(dc);
            return LL.ToArray();
        }

        /// <summary>
        /// return a long value stored in a XML field, given a pattern. 
        /// If the pattern doesn't exist or the field in the XML doesn't exist, then 0 is returned.
        /// </summary>
        /// <param name="pattern">pattern to look for</param>
        /// <returns>long value for a field in xml</returns>
        public virtual long getLValue(string pattern)
        {
            return CNIcomponent.getLongFromXML(xml, pattern);
        }

        /// <summary>
        /// return number of product for transaction
        /// </summary>
        /// <returns>number of product purchased in transaction</returns>
        public virtual int getQuant()
        {
            int x = CNIcomponent.getIntFromXML(xml, "q");
            // Same rule as Quantity: 0 or missing means 1.
            if (x == 0)
            {
                return 1;
            }
            return x;
        }

        /// <summary>
        /// return number of product returned
        /// </summary>
        /// <returns>number of product returned in transaction</returns>
        public virtual int getQuantReturned()
        {
            int x = CNIcomponent.getIntFromXML(xml, "rq");
            // Same rule as QuantityReturned: negative values read as 0.
            if (x < 0)
                return 0;
            return x;
        }

        /// <summary>
        /// Return the UPC value for the trans, if present. Returns 0 if none present.
        /// </summary>
        /// <returns>The upc.</returns>
        public virtual long getUPC()
        {
            // This reads the raw description in a, not the prefixed text from getDesc. The digits
            // run from after "UPC:" to the next space or the end: "Frame UPC:012345 blk" gives
            // 12345, losing the leading zero. "UPC:" at the very end, or non-numeric text after
            // it, gives 0.
            string desc = CNIcomponent.getStrFromXML(xml, "a");
            if (desc != null)
            {
                int getUPC_ind = desc.IndexOf("UPC:");
                if (getUPC_ind != -1)
                {
                    int getUPC_end = desc.IndexOf(' ', getUPC_ind);
                    try
                    {
                        if (getUPC_end == -1)
                        {
                            getUPC_end = desc.Length;
                        }
                        if (getUPC_ind + 4 != getUPC_end)
                        {
                            string getUPC_str = desc.Substring(getUPC_ind + 4, getUPC_end - getUPC_ind - 4).Trim();
                            long getUPC_int = 0;
                            long.TryParse(getUPC_str, out getUPC_int);
                            return getUPC_int;
                        }
                    }
                    catch (Exception) { }
                }
                return 0;
            }
            return 0;
        }

        /// <summary>
        /// return a value stored in a XML field, given a pattern. 
        /// If the pattern doesn't exist or the field in the XML doesn't exist, then empty string is returned.
        /// </summary>
        /// <param name="pattern">pattern to look for</param>
        /// <returns>String value for a field in xml</returns>
        public virtual String getValue(string pattern)
        {
            // A missing element reads as an empty string, never null.
            String x = CNIcomponent.getStrFromXML(xml, pattern);
            if (x == null)
            {
                return "";
            }
            return x;
        }

        /// <summary>
        /// check to see if this transaction is a void type
        /// </summary>
        /// <returns>whether or not this trasnaction is a void type trasaction</returns>
        public virtual bool isVoid()
        {
            // Comments and product returns are not void. Only types 1, 3 and 6 are.
            return (type == (int)TransTypes.Void || type == (int)TransTypes.AddedLaterVoid || type == (int)TransTypes.ProductReturnVoid);
        }

        /// <summary>
        /// check to see if this transaction is a product return type
        /// </summary>
        /// <returns>whether or not this trasnaction is a product return type trasaction, either regular or void</returns>
        public bool isReturn()
        {
            // Counts both the regular and the voided product return.
            return (type == (int)TransTypes.ProductReturn || type == (int)TransTypes.ProductReturnVoid);
        }

        /// <summary>
        /// update xml fields for this transaction
        /// </summary>
        /// <param name="num">quantity to change to</param>
        /// <returns>whether or not the change was succesful</returns>
        public virtual bool setQuant(int num)
        {
            xml = CNIcomponent.updateXML(xml, "q", num.ToString());
            return true;
        }

        /// <summary>
        /// update xml fields for this transaction
        /// </summary>
        /// <param name="num">quantity of returned products</param>
        /// <returns>whether or not the change was succesful</returns>
        public virtual bool setQuantReturned(int num)
        {
            xml = CNIcomponent.updateXML(xml, "rq", num.ToString());
            return true;
        }

        /// <summary>
        /// border color for an invoice row in the invoice screen's grid, dependent on the transaction type
        /// </summary>
        /// <returns>the color </returns>
        public Color getInvoiceColor()
        {
            switch (this.type)
            {
                // -1 has no TransTypes member. Normal and any unlisted value fall through to
                // black.
                case -1:
                    return Color.DarkGreen;
                case (int)Trans.TransTypes.Void:
                case (int)Trans.TransTypes.AddedLaterVoid:
                case (int)Trans.TransTypes.ProductReturnVoid:
                    return Color.Red;
                case (int)Trans.TransTypes.AddedLater:
                    return Color.Blue;
                case (int)Trans.TransTypes.Comment:
                    return Color.Navy;
                case (int)Trans.TransTypes.ProductReturn:
                    return Color.Purple;
                default:
                    return Color.Black;
            }
        }

        /// <summary>
        /// Return the CPT/HCPCS code/string. Uses characters before any dash.
        /// </summary>
        /// <returns>The CPT/HCPCS code/string.</returns>
        public string get_HCFACPT()
        {
            string code = this.Code;
            if (code == null || code.Equals("")) return "";
            // Only the text before the first dash is kept: "ABC-RT" gives "ABC".
            if (code.IndexOf('-') != -1)
                code = code.Substring(0, code.IndexOf('-'));
            return code;
        }

        /// <summary>
        /// Return the array of modifier codes, combining what comes after the dash, if any, from the code, and the modifiers field.
        /// </summary>
        /// <returns>The modifier codes.</returns>
        public string[] get_HCFAModifiers()
        {
            string code = this.Code;
            string mod2 = CNIcomponent.getStrFromXML(xml, "j");
            List<string> modList = new List<string>();
            string mod0 = "";

            // Modifiers after the first dash in Code come first, then those in j. Each part is
            // split on commas, empty pieces are dropped and duplicates are kept. Example: Code
            // "ABC-RT,LT" with j "GA" gives RT, LT, GA.
            if (code != null && code.IndexOf('-') != -1) mod0 = code.Substring(code.IndexOf('-') + 1);
            if (mod2 == null) mod2 = "";
            string[] mod0mod2 = new String[] { mod0, mod2 };
            for (int i = 0; i < mod0mod2.Length; i++)
            {
                string[] modsplit = mod0mod2[i].Split(',');
                for (int j = 0; j < modsplit.Length; j++) if (!modsplit[j].Equals("")) modList.Add(modsplit[j]);
            }

            return modList.ToArray();
        }

        public static List<Record> ToRecords(Trans[] transArr)
        {
            List<Record> recList = new List<Record>();
            // A null or empty array gives an empty list.
            if (NORMETOArray.NotNullOrEmpty(transArr))
            {
                foreach (Trans t in transArr)
                {
                    int? locId = null;
                    // A locid of 0 or below becomes no location.
                    if (t.locid > 0) locId = t.locid;
                    recList.Add(new Record(t.invoicedt, t, t.acctid, null, locId));
                }
            }
            return recList;
        }

        /// <summary>
        /// Returns a new frame object using the description field. For new websave frames
        /// </summary>
        /// <returns></returns>
        public static Frame getFrameInfo(Trans t)
        {
            if (t == null || String.IsNullOrEmpty(t.Description)) return null;
            string desc = t.Description;
            if (!desc.EndsWith("]") || !desc.Contains("[")) return null;
            // The text between the first "[" and the closing "]" is split on dashes: "Frame [Maker
            // - Line - Model]" gives Maker, Line and Model. Parts past the third are ignored, so a
            // name that contains a dash is cut at that dash.
            string frameInfo = desc.Substring(desc.IndexOf('[') + 1);
            string[] frameSplit = frameInfo.Substring(0, frameInfo.Length - 1).Split('-');
            if (frameSplit.Length < 3) return null;

            Frame frame = new Frame
            {
                manufacturer = frameSplit[0].Trim(),
                collection = frameSplit[1].Trim(),
                name = frameSplit[2].Trim()
            };
            return frame;
        }

        public string[] getDiagCodes(Invoice inv)
        {
            // inv must not be null. Flags pick invoice diagnoses by position, and a flag whose
            // position lies past the end of the list adds nothing. Unlike getDiagRef, flags d5 to
            // d12 are always read here.
            List<DiagCode> diags = Invoice.getDiags(inv.xml);
            List<string> diagcodes = new List<string>();

            if (CNIcomponent.getBoolFromXML(xml, "k") && diags.Count > 0)
            {
                diagcodes.Add(diags[0].code);
            }
            if (CNIcomponent.getBoolFromXML(xml, "l") && diags.Count > 1)
            {
                diagcodes.Add(diags[1].code);
            }
            if (CNIcomponent.getBoolFromXML(xml, "m") && diags.Count > 2)
            {
                diagcodes.Add(diags[2].code);
            }
            if (CNIcomponent.getBoolFromXML(xml, "n") && diags.Count > 3)
            {
                diagcodes.Add(diags[3].code);
            }
            for (int i = 0; i < 8; i++)
                if (CNIcomponent.getBoolFromXML(xml, "d" + (5 + i)) && diags.Count > (4 + i))
                    diagcodes.Add(diags[(4 + i)].code);
            return diagcodes.ToArray();
        }

        public bool isTax()
        {
            // Exact, case-sensitive match. "TAX2" is matched only by isTax2.
            return bc == "TAX";
        }

        public bool isTax2()
        {
            return bc == "TAX2";
        }

        /// <summary>
        /// Get the valid Code object from a Trans object. If invalid billcodes, then NULL is returned.
        /// If Trans.bc is not valid, but there is a code with the billing procid of (Trans.bc) which is valid, the valid billing code will be returned.
        /// There can be multiple billing codes that share a procid. Modifiers are also added from the Trans modifier list.
        /// </summary>
        /// <param name="trans">the transaction to search with</param>
        /// <param name="billIdSortedList">the list of ALL billing codes sorted by billid</param>
        /// <param name="billProcidSortedList">the list of ALL billing codes sorted by procid</param>
        /// <returns>a valid Code object, or <tt>null</tt> if either a valid billing code was not found, or an invalid billcode and/or procid were passed in</returns>
        public static Code getValidCodeForTrans(Trans trans, List<Billing> billIdSortedList, List<Billing> billProcidSortedList)
        {
            if (trans == null || (String.IsNullOrEmpty(trans.bc) && String.IsNullOrEmpty(trans.Code)))
                return null;
            // When no listed billing code matches, a Billing built from the line's own bc and Code
            // is validated instead.
            Billing bc = getBillCodeForTrans(trans, billIdSortedList, billProcidSortedList);
            if (bc == null) bc = new Billing(trans.bc, trans.Code, null);
            Code c = Billing.getValidCode(bc);
            if (c == null)
                return null;
            // Modifiers are appended only to a non-empty code string.
            if (String.IsNullOrEmpty(c.CodeStr)) return c;
            List<string> modList = trans.ModifierCodeList;
            c.CodeStr = Billing_Mod.AppendModCodeStr(c.CodeStr, modList);
            return c;
        }

        /// <summary>
        /// Convenience method to get a Billing object from a Trans. If the Trans has an invalid billid code, then the procid is used to find an alternative code, and the Trans code is replaced. A valid Trans (and valid Code result) will not result in any changes to the passed in Trans. Modifiers are also added from the Trans modifier list.
        /// </summary>
        /// <param name="trans">a Trans</param>
        /// <param name="billIdSortedList">all billing codes sorted by billid</param>
        /// <param name="billProcidSortedList">all billing codes sorted by procid</param>
        /// <returns>a valid Billing, or <tt>null</tt> if a valid Billing was not found</returns>
        public static Billing getBillCodeForTrans(Trans trans, List<Billing> billIdSortedList, List<Billing> billProcidSortedList)
        {
            if (trans == null || (String.IsNullOrEmpty(trans.bc) && String.IsNullOrEmpty(trans.Code)) || !ValneVo.NotNullOrEmpty(billIdSortedList) || !ValneVo.NotNullOrEmpty(billProcidSortedList))
                return null;
            Billing searchBill = null;
            Billing termBill = null;
            // Code is matched against procid first. bc is matched against billid only when that
            // search finds nothing. Each search uses the comparer for its list's sort key, so each
            // list must be sorted by that key. Null or empty lists give null.
            if (!String.IsNullOrEmpty(trans.Code))
            {
                searchBill = new Billing();
                searchBill.procid = trans.Code;
                termBill = ValneVo.SearchList_GetFirstMatching(searchBill, billProcidSortedList, Billing.Billing_CompareProcId());
            }
            if (termBill == null && !String.IsNullOrEmpty(trans.bc))
            {
                searchBill = new Billing();
                searchBill.billid = trans.bc;
                termBill = ValneVo.SearchList_GetFirstMatching(searchBill, billIdSortedList, Billing.Billing_CompareBillid());
            }
            return termBill;
        }

        public override string TableName { get { return "trans_data"; } }

        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                // The unlocked check skips the lock once the list is built. The second check
                // inside the lock stops two threads from both building it.
                if (!sqlColumnList_isInit)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        if (!sqlColumnList_isInit)
                        {
                            // in_empid and invoicedt have no column here, so they are not read or
                            // written through this list.
                            sqlColumnList =
                                new List<SqlColumn>()
                                {
                                    new SqlColumn("transid", SqlColumn.DataType.Int32),
                                    new SqlColumn("invoiceid", SqlColumn.DataType.Int32),
                                    new SqlColumn("pat_bal", SqlColumn.DataType.Int64),
                                    new SqlColumn("ins_bal", SqlColumn.DataType.Int64),
                                    new SqlColumn("insid", SqlColumn.DataType.Int32),
                                    new SqlColumn("bc", SqlColumn.DataType.String),
                                    new SqlColumn("optiid", SqlColumn.DataType.Int32),
                                    new SqlColumn("xml", SqlColumn.DataType.String),
                                    new SqlColumn("type", SqlColumn.DataType.Int32),
                                };
                            // Sorted by name, so callers see the columns in name order, not in the
                            // order listed above.
                            ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());
                            // The flag is set last so the list is assigned and sorted before it is
                            // reported as ready.
                            sqlColumnList_isInit = true;
                        }
                    }
                }
                return sqlColumnList;
            }
        }
        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList
        {
            get { return SqlColumnListStatic; }
        }

        [XmlIgnore]
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get 
			{ 
				// transid comes first, then invoiceid.
				List<NORMETOObjectIdentifier> idList = new List<NORMETOObjectIdentifier>();
				idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.transid));
				idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.invoiceid));
				return idList;
			}
        }

        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            // A null value or a different boxed type, such as Int64 in an Int32 column, resets the
            // member to 0 or null instead of being converted. xml and any other names go to the
            // base class.
            switch (col.name)
            {
                case "transid":
                    if (colVal.value != null && colVal.value is Int32) this.transid = (Int32)colVal.value;
                    else this.transid = 0;
                    break;
                case "invoiceid":
                    if (colVal.value != null && colVal.value is Int32) this.invoiceid = (Int32)colVal.value;
                    else this.invoiceid = 0;
                    break;
                case "pat_bal":
                    if (colVal.value != null && colVal.value is Int64) this.pat_bal = (Int64)colVal.value;
                    else this.pat_bal = 0;
                    break;
                case "ins_bal":
                    if (colVal.value != null && colVal.value is Int64) this.ins_bal = (Int64)colVal.value;
                    else this.ins_bal = 0;
                    break;
                case "insid":
                    if (colVal.value != null && colVal.value is Int32) this.insid = (Int32)colVal.value;
                    else this.insid = 0;
                    break;
                case "bc":
                    if (colVal.value != null && colVal.value is String) this.bc = (String)colVal.value;
                    else this.bc = null;
                    break;
                case "optiid":
                    if (colVal.value != null && colVal.value is Int32) this.optiid = (Int32)colVal.value;
                    else this.optiid = 0;
                    break;
                case "type":
                    if (colVal.value != null && colVal.value is Int32) this.type = (Int32)colVal.value;
                    else this.type = 0;
                    break;
                default:
                    this.setBaseMemberFromSqlValue(col, colVal);
                    break;
            }
        }

        protected override void deserialize<T>(string xml)
        {
        }

        [NonSerialized]
        [XmlIgnore]
        private static IComparer<Trans> InvoiceIdComparer = null;

        /// <summary>
        /// Compare two Trans objects by invoice id.
        /// </summary>
        /// <returns>new Trans.ComparerClasses.CompareInvoiceId()</returns>
        public static IComparer<Trans> CompareInvoiceId()
        {
            // Created on first use and then shared. The comparers read members of both arguments,
            // so a null Trans throws NullReferenceException.
            if (InvoiceIdComparer == null) InvoiceIdComparer = new Trans.ComparerClasses.CompareInvoiceId();
            return InvoiceIdComparer;
        }

        [NonSerialized]
        [XmlIgnore]
        private static IComparer<Trans> TransIdComparer = null;

        /// <summary>
        /// Compare two Trans objects by trans id.
        /// </summary>
        /// <returns>new Trans.ComparerClasses.CompareTransId()</returns>
        public static IComparer<Trans> CompareTransId()
        {
            if (TransIdComparer == null) TransIdComparer = new Trans.ComparerClasses.CompareTransId();
            return TransIdComparer;
        }

        [NonSerialized]
        [XmlIgnore]
        private static IComparer<Trans> InvoiceIdAndTransIdComparer = null;

        /// <summary>
        /// Compare two Trans objects by invoice id, then trans id.
        /// </summary>
        /// <returns>new Trans.ComparerClasses.CompareInvoiceIdAndTransId()</returns>
        public static IComparer<Trans> CompareInvoiceIdAndTransId()
        {
            if (InvoiceIdAndTransIdComparer == null) InvoiceIdAndTransIdComparer = new Trans.ComparerClasses.CompareInvoiceIdAndTransId();
            return InvoiceIdAndTransIdComparer;
        }

        /// <summary>
        /// Derived friendly sorting comparers
        /// </summary>
        public class ComparerClasses
        {
            public class CompareInvoiceId : IComparer<Trans>
            {

                public int Compare(Trans a, Trans b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(Trans a, Trans b)
                {
                    return a.invoiceid.CompareTo(b.invoiceid);
                }
            }

            public class CompareTransId : IComparer<Trans>
            {
                public int Compare(Trans a, Trans b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(Trans a, Trans b)
                {
                    return a.transid.CompareTo(b.transid);
                }
            }

            public class CompareInvoiceIdAndTransId : IComparer<Trans>
            {
                public int Compare(Trans a, Trans b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(Trans a, Trans b)
                {
                    // Ties on invoice id are broken by trans id.
                    int result = Trans.CompareInvoiceId().Compare(a, b);
                    if (result != 0) return result;
                    return Trans.CompareTransId().Compare(a, b);
                }
            }
        }
    }
}
