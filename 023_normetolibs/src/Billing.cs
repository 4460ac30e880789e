/*
 * Models one billing code: an id, a procedure code, a description and a set of flags, with many
 * further values kept as tagged entries inside the single feexml string. Those values include the
 * default price, per-insurance fee schedules, cost, notes, per-location CLIA text, alerts,
 * quantity discounts and ANSI/CMS text, and each is read and rewritten through the CNIcomponent
 * XML helpers. Static helpers parse group strings, build display and lookup lists, find and
 * compare bills, and split a line total across estimate, copay, discount, patient responsibility
 * and overage. The last part checks whether a bill's procid or billid falls in CPT or HCPCS code
 * ranges. Those ranges are built once under a lock, and the check is also used to convert bills
 * into Code objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using normeto.opti.utilities;

namespace normeto.libs
{
    [Serializable()]
    public class Billing : System.ICloneable
    {   [NonSerialized()]
        private static System.Collections.Generic.IComparer<Billing> BillidComparer = null;
        [NonSerialized()]
        private static System.Collections.Generic.IComparer<Billing> BillProcIdComparer = null;
        [NonSerialized()]
        private static System.Collections.Generic.IComparer<Billing> BillDescComparer = null;
        /// <summary>
        /// The member a billing field of an exam shows, by the field's link_row.
        /// </summary>
        public enum MemberType { code = 0, procId = 1, description = 2 }
        /// <summary>
        /// Key used by getBill, ContainsOtherBillCode, Equals, the comparers and getSelectableItem;
        /// matching in getBill and ContainsOtherBillCode is exact and case-sensitive.
        /// </summary>
        public string billid;
        public String description;
        public String diags;
        /// <summary>
        /// Tagged XML store behind most computed properties: "0" default price, one tag per
        /// insurance id for fee schedules, and "cost", "notes", "CLIA", "alerts", "disc", "cms19",
        /// "ansiDesc", "ansiNotes" and "dupc" for the rest. Every setter below replaces this whole
        /// string with an updated copy.
        /// </summary>
        public String feexml;
        public String footer;
        public bool frame;
        public bool full_exam;
        public short group;
        public bool misc;
        public bool modifiers;
        public bool optician;
        public String place;
        /// <summary>
        /// May hold a procedure code and a modifier joined by the first '-', which get_CPT and
        /// get_Modifier split apart; isValidCode and getValidCode test the whole string.
        /// </summary>
        public string procid;
        public bool rslip;
        public short t_type;
        public bool tax;
        public bool tax2;
        public int time;
        public string types;
        public int quant;
        public bool deleted;

        /// <summary>
        /// Null or empty values come back as "", so callers never need a null check; the setter
        /// writes under the "cms19" tag.
        /// </summary>
        public string CmsForm19
        {
            get
            {
                string res = CNIcomponent.getStrFromXML(this.feexml, "cms19");
                if (res == null || res.Equals("")) return "";
                return res;
            }
            set
            {
                feexml = CNIcomponent.updateXML(this.feexml, "cms19", value);
            }
        }
        /// <summary>
        /// Same pattern as CmsForm19, stored under the "ansiDesc" tag.
        /// </summary>
        public string ANSIDescription
        {
            get
            {
                string res = CNIcomponent.getStrFromXML(this.feexml, "ansiDesc");
                if (res == null || res.Equals("")) return "";
                return res;
            }
            set
            {
                feexml = CNIcomponent.updateXML(this.feexml, "ansiDesc", value);
            }
        }
        /// <summary>
        /// Same pattern as CmsForm19, stored under the "ansiNotes" tag.
        /// </summary>
        public string ANSINotes
        {
            get
            {
                string res = CNIcomponent.getStrFromXML(this.feexml, "ansiNotes");
                if (res == null || res.Equals("")) return "";
                return res;
            }
            set
            {
                feexml = CNIcomponent.updateXML(this.feexml, "ansiNotes", value);
            }
        }
        /// <summary>
        /// Same pattern as CmsForm19, stored under the "dupc" tag.
        /// </summary>
        public string DefaultUPC
        {
            get
            {
                string res = CNIcomponent.getStrFromXML(this.feexml, "dupc");
                if (res == null || res.Equals("")) return "";
                return res;
            }
            set
            {
                feexml = CNIcomponent.updateXML(this.feexml, "dupc", value);
            }
        }
        /// <summary>
        /// Filled only by the full constructor from the "notes" tag of feexml; the Notes getter
        /// returns this field whenever it is non-null, ahead of feexml.
        /// </summary>
        private String notes;

        public bool includeHL7;

        public String BillID
        {
            get { return billid; }
            set { billid = value; }
        }

        public String Description
        {
            get { return description; }
            set { description = value; }
        }

        public int Time
        {
            get { return time; }
            set { time = value; }
        }

        //== Constructors ==========
        public Billing()
            : this("XX", null, "Unknown Billing Code", (short)0, false, false, 0, "", (short)0, false,
                false, false, false, "11", "", "", false, "", 1, false, false, false)
        { }

        /// <summary>
        /// Sets only the three identifying fields; every other field keeps its type default, so
        /// feexml and notes start null and the flags start false.
        /// </summary>
        public Billing(String billing_code, String proc_code, String description)
        {
            this.billid = billing_code;
            this.procid = proc_code;
            this.description = description;
        }

        /// <summary>
        /// Chains to the three-argument constructor for billid, procid and description, then copies
        /// the rest. Parameters with a leading underscore go to deleted, includeHL7 and tax2.
        /// </summary>
        public Billing(String billing_code, String proc_code, String description, short t_type,
                    bool tax, bool rslip, int time, String feexml, short group,
                    bool optician, bool full_exam, bool frame, bool misc, String place, String types,
                    String footer, bool modifiers, String diags, int quant, bool _deleted,
                    bool _includeHL7, bool _tax2)
            : this(billing_code, proc_code, description)
        {
            this.t_type = t_type;
            this.feexml = feexml;
            this.tax = tax;
            this.rslip = rslip;
            this.time = time;
            this.group = group;
            this.optician = optician;
            this.full_exam = full_exam;
            this.frame = frame;
            this.misc = misc;
            this.types = types;
            this.place = place;
            this.footer = footer;
            this.modifiers = modifiers;
            this.diags = diags;
            this.quant = quant;
            // Read once here from the "notes" tag; the Notes setter writes only to feexml and does
            // not update this field.
            this.notes = CNIcomponent.getStrFromXML(this.feexml, "notes");
            this.deleted = _deleted;
            this.includeHL7 = _includeHL7;
            this.tax2 = _tax2;
        }

        /// <summary>
        /// Shallow copy through MemberwiseClone, including the cached notes field; Clone2 instead
        /// rebuilds through the full constructor.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Uses the reference-based hash from object, so it does not derive from the three fields
        /// that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Rejects null and non-Billing objects, then defers to the typed overload and from there
        /// to the static Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (obj is Billing == false) return false;
            return this.Equals((Billing)obj);
        }

        public bool Equals(Billing other)
        {
            if (other == null) return false;
            return Billing.Equals(this, other);
        }

        /// <summary>
        /// Two nulls are equal and one null is unequal. Otherwise only billid, description and
        /// procid are compared through NORMETOString.Equals, so bills that differ only in price,
        /// flags or feexml count as equal.
        /// </summary>
        public static bool Equals(Billing a, Billing b)
        {
            if (a == null && b == null) return true;
            if (a == null && b != null || a != null && b == null) return false;

            if (!normeto.opti.utilities.NORMETOString.Equals(
                a.billid, b.billid, true)) return false;
            if (!normeto.opti.utilities.NORMETOString.Equals(
                a.description, b.description, true)) return false;
            if (!normeto.opti.utilities.NORMETOString.Equals(
                a.procid, b.procid, true)) return false;
            return true;
        }

        /// <summary>
        /// Formats as "billid - description", e.g. "XX - Unknown Billing Code" for a
        /// default-constructed bill.
        /// </summary>
        public override string ToString()
        {
            return BillID + " - " + this.description;
        }
        /// <summary>
        /// Rebuilds the bill through the full constructor, so the cached notes field is re-read
        /// from the copied feexml rather than copied directly.
        /// </summary>
        public Billing Clone2()
        {
            Billing bill = new Billing(this.billid, this.procid, this.description, this.t_type, this.tax, this.rslip, this.time, this.feexml, this.group, this.optician,
                this.full_exam, this.frame, this.misc, this.place, this.types, this.footer, this.modifiers, this.diags, this.quant, this.deleted, this.includeHL7, this.tax2);
            return bill;
        }

        /// <summary>
        /// The default fee lives under the tag "0"; getFeeOld and getFee fall back to this tag when
        /// no insurance-specific entry exists, and getPriceForQuant multiplies it by quantity.
        /// </summary>
        public virtual long get_default_price()
        {
            return CNIcomponent.getLongFromXML(this.feexml, "0");
        }

        public void set_default_price(long price)
        {
            // Unlike the other setters, this one turns a null feexml into "" before calling
            // updateXML.
            if (this.feexml == null) this.feexml = "";
            this.feexml = CNIcomponent.updateXML(this.feexml, "0", price);
        }

        //== STATIC METHODS ==========
        public static string[] getBillGroups(string[] groups)
        {
            // Each entry has the form "number,name"; the result places each name at the index
            // given by its number. Indexes never named stay null. For example,
            // {"2,Lenses","0,Exams"} gives a length of 2+1=3 and ["Exams", null, "Lenses"]. Null
            // or empty input returns the single element "".
            if (groups == null || groups.Length == 0) return new String[] { "" };
            int biggestNum = 0;
            for (int i = 0; i < groups.Length; i++)
            {
                try
                {
                    // An entry with no comma makes Substring(0,-1) throw, and a non-numeric prefix
                    // makes int.Parse throw; the empty catch skips such entries, so they neither
                    // raise biggestNum nor get placed.
                    int current = int.Parse(groups[i].Substring(0, groups[i].IndexOf(',')));
                    if (current > biggestNum)
                    {
                        biggestNum = current;
                    }
                }
                catch (Exception) { }
            }
            string[] grouplist = new string[biggestNum + 1];
            for (int y = 0; y < groups.Length; y++)
            {
                try
                {
                    int x = groups[y].IndexOf(',');
                    // A negative number passes the first loop but throws here as an index out of
                    // range, and that entry is dropped by the catch.
                    int z = int.Parse(groups[y].Substring(0, x));
                    grouplist[z] = groups[y].Substring(x + 1);
                }
                catch (Exception) { }
            }
            // Returns a fresh copy of grouplist; the null slots are kept, so callers must handle
            // null entries.
            return grouplist.ToArray<string>();
        }

        /// <summary>
        /// Instance shortcut that passes this bill's diags string to the static parser.
        /// </summary>
        public virtual string[] getDiags()
        {
            return getDiags(this.diags);
        }

        /// <summary>
        /// Reads the tags "1" to "4" from the diags XML and keeps the non-empty ones in tag order,
        /// so the result holds zero to four codes. Only the exact empty string short-circuits to an
        /// empty array.
        /// </summary>
        public static string[] getDiags(string diags)
        {
            if (String.Equals(diags, ""))
            {
                return new string[] { };
            }
            List<string> ret = new List<string>();
            for (int i = 1; i < 5; i++)
            {
                String stmp = CNIcomponent.getStrFromXML(diags, i.ToString());
                if (!string.IsNullOrEmpty(stmp))
                {
                    ret.Add(stmp);
                }
            }
            return ret.ToArray<string>();
        }

        #region "Fee schedule by insurance"
        /// <summary>
        /// A single-element result carries the default fee; a five-element result carries, by tag,
        /// a, b, d, e and f, which getFee names InsDiscount, InsEstimated, Overage, OverageDiscount
        /// and PatientResponsibility. Callers must check the length. A null feexml gives {0}.
        /// </summary>
        public virtual long[] getFeeOld(int insid)
        {
            if (this.feexml == null) return new long[] { 0 };
            // An insurance entry counts as enabled when its closing tag appears anywhere in
            // feexml; for insid 7 the search string is "</7>".
            if (this.feexml.IndexOf("</" + insid + ">") == -1)
            {//it is not enabled for the insurance, so we use default fee
                return new long[] { CNIcomponent.getLongFromXML(this.feexml, "0") };
            }
            else
            {//charge rate for insurance is enabled
                String sxml = CNIcomponent.getStrFromXML(this.feexml, insid.ToString());
                long a = CNIcomponent.getLongFromXML(sxml, "a"); //Ins Discount
                long b = CNIcomponent.getLongFromXML(sxml, "b"); //Insurance
                // The local names c, d and e read the tags d, e and f, so the array positions do
                // not follow the tag letters.
                long c = CNIcomponent.getLongFromXML(sxml, "d"); //Overage
                long d = CNIcomponent.getLongFromXML(sxml, "e"); //Overage Discount
                long e = CNIcomponent.getLongFromXML(sxml, "f"); //Patient Portion
                return new long[] { a, b, c, d, e };
            }
        }

        /// <summary>
        /// Same lookup as getFeeOld but returns a FeeSchedule. IsSet is false when feexml is null
        /// or lacks the insurance's closing tag, and in those cases the amount fields are left as
        /// the new FeeSchedule holds them.
        /// </summary>
        public FeeSchedule getFee(int insid)
        {
            FeeSchedule ret = new FeeSchedule();
            if (this.feexml == null)
            {
                ret.IsSet = false;
            }
            else if (this.feexml.IndexOf("</" + insid + ">") == -1)
            {//it is not enabled for the insurance, so we use default fee
                ret.IsSet = false;
            }
            else
            {//charge rate for insurance is enabled
                ret.IsSet = true;
                String sxml = CNIcomponent.getStrFromXML(this.feexml, insid.ToString());
                ret.InsDiscount = CNIcomponent.getLongFromXML(sxml, "a");
                ret.InsEstimated = CNIcomponent.getLongFromXML(sxml, "b");
                ret.Overage = CNIcomponent.getLongFromXML(sxml, "d");
                ret.OverageDiscount = CNIcomponent.getLongFromXML(sxml, "e");
                ret.PatientResponsibility = CNIcomponent.getLongFromXML(sxml, "f");
            }
            return ret;
        }

        /// <summary>
        /// The inverse of getFee, keyed by insurance id inside feexml. An unset schedule writes an
        /// empty value under that id's tag. A set one writes the five amounts as nested tags.
        /// </summary>
        public virtual void setFee(FeeSchedule fee, int insid)
        {
            if (!fee.IsSet)
            {
                //in case of insurance do not enable. We will use default
                //for transparency, delete insurance-specific fee
                this.feexml = CNIcomponent.updateXML(this.feexml, insid.ToString(), "");
            }
            else
            {
                // a = Ins Discount, b = Insurance, d = Overage,
                // e = Overage Discount, f = Patient Potion
                String s = CNIcomponent.makexml(fee.InsDiscount, "a") +
                    CNIcomponent.makexml(fee.InsEstimated, "b") +
                    CNIcomponent.makexml(fee.PatientResponsibility, "f") +
                    CNIcomponent.makexml(fee.Overage, "d") +
                    CNIcomponent.makexml(fee.OverageDiscount, "e");
                // The nested tags are written in the order a, b, f, d, e; reads look each one up
                // by name, so this order does not affect getFee.
                this.feexml = CNIcomponent.updateXML(this.feexml, insid.ToString(), s);
            }
        }
        #endregion

        /// <summary>
        /// Stored as text under "cost" and parsed back to long on read.
        /// </summary>
        public long Cost
        {
            get { return CNIcomponent.getLongFromXML(this.feexml, "cost"); }
            set { this.feexml = CNIcomponent.updateXML(this.feexml, "cost", value.ToString()); }
        }

        /// <summary>
        /// Prefers the notes field cached by the full constructor; only when that is null does it
        /// read the "notes" tag from feexml.
        /// </summary>
        public String Notes
        {
            get
            {
                if (this.notes != null) return notes;
                return CNIcomponent.getStrFromXML(this.feexml, "notes");
            }
            set
            {
                feexml = CNIcomponent.updateXML(this.feexml, "notes", value);
            }
        }
        #region CLIA
        /// <summary>
        /// Gives raw access to the nested XML under "CLIA", which holds one entry per location
        /// tagged "cl" plus the location id, e.g. "cl3".
        /// </summary>
        public String LocCLIAxml
        {
            get
            {
                return CNIcomponent.getStrFromXML(this.feexml, "CLIA");
            }
            set
            {
                feexml = CNIcomponent.updateXML(this.feexml, "CLIA", value);
            }
        }

        /// <summary>
        /// Two-level lookup: first the "CLIA" block, then the "cl"+locid entry. A missing feexml or
        /// block returns "".
        /// </summary>
        public String getCLIA(int locid)
        {
            if (String.IsNullOrEmpty(feexml)) return "";
            String strXml = CNIcomponent.getStrFromXML(this.feexml, "CLIA");
            if (String.IsNullOrEmpty(strXml)) return "";
            return CNIcomponent.getStrFromXML(strXml, "cl" + locid);
        }

        /// <summary>
        /// Reads the whole CLIA block, updates one location's entry and writes the block back, so
        /// entries for other locations are kept.
        /// </summary>
        public void setCLIA(int locid, String val)
        {
            String strXml = CNIcomponent.getStrFromXML(this.feexml, "CLIA");
            if (String.IsNullOrEmpty(strXml)) strXml = "";
            strXml = CNIcomponent.updateXML(strXml, "cl" + locid, val);
            this.feexml = CNIcomponent.updateXML(this.feexml, "CLIA", strXml);
        }
        #endregion

        /// <summary>
        /// A string array serialized by NORMETOAdmin into the "alerts" tag; a missing or empty tag
        /// yields an empty array instead of null.
        /// </summary>
        public String[] Alerts
        {
            get
            {
                String xml = CNIcomponent.getStrFromXML(this.feexml, "alerts");
                if (String.IsNullOrEmpty(xml)) return new String[] { };
                return normeto.libs.NORMETOAdmin.Deserialize<String[]>(xml, true);
            }
            set
            {
                this.feexml = CNIcomponent.updateXML(this.feexml, "alerts", normeto.libs.NORMETOAdmin.XmlSerializeToString(value));
            }
        }

        /// <summary>
        /// Quantity-discount tiers serialized into the "disc" tag; getPriceForQuant reads them, and
        /// an absent tag yields an empty array.
        /// </summary>
        public BillDisc[] DiscOnQuant
        {
            get
            {
                String xml = CNIcomponent.getStrFromXML(this.feexml, "disc");
                if (String.IsNullOrEmpty(xml)) return new BillDisc[] { };
                return normeto.libs.NORMETOAdmin.Deserialize<BillDisc[]>(xml, true);
            }
            set
            {
                this.feexml = CNIcomponent.updateXML(this.feexml, "disc", normeto.libs.NORMETOAdmin.XmlSerializeToString(value));
            }
        }


        /// <summary>
        /// The part of procid before the first '-': "92004-25" gives "92004". Without a dash the
        /// whole procid comes back, and a null procid gives "".
        /// </summary>
        public string get_CPT()
        {
            if (this.procid == null) return "";
            int i = this.procid.IndexOf('-');
            if (i == -1) return this.procid;
            return this.procid.Substring(0, i);
        }

        /// <summary>
        /// The part of procid after the first '-': "92004-25" gives "25" and "A-B-C" gives "B-C".
        /// No dash or a null procid gives "".
        /// </summary>
        public string get_Modifier()
        {
            if (this.procid == null) return "";
            int i = this.procid.IndexOf('-');
            if (i == -1) return "";
            return this.procid.Substring(i + 1);
        }

        /// <summary>
        /// Rebalances the seven amounts of a charge line after the user edits the field numbered
        /// col: 0 total, 1 estimate, 2 copay, 3 discount, 4 patient responsibility, 5 overage, 6
        /// overage discount. The array comes back in that same order. When the boolean insid is
        /// false, the whole total is returned with six zeros. Any other col value returns the
        /// inputs unchanged.
        /// </summary>
        public static long[] getBillingAmounts(int col, bool insid, long tot, long est, long copay,
            long disc, long pat_resp, long over, long over_disc, float overage_disc_percent)
        {
            if (!insid) return new long[] { tot, 0, 0, 0, 0, 0, 0 };
            //we will calculate positive, then revert back
            bool neg = false;
            // Only the sign of tot is tested. A negative line has every amount negated, is
            // balanced as a positive one and is negated back at the end. overage_disc_percent is
            // never negated.
            if (tot < 0)
            {
                neg = true;
                tot = -tot;
                est = -est;
                copay = -copay;
                disc = -disc;
                pat_resp = -pat_resp;
                over = -over;
                over_disc = -over_disc;
            }
            // Editing the total puts all of it on the insurance estimate and clears every other
            // share.
            if (col == 0)
            {//total field, insid
                est = tot;
                copay = 0;
                disc = 0;
                pat_resp = 0;
                over = 0;
                over_disc = 0;
            }
            else if (col == 1)
            {//est field, insid
                // The estimate is capped at the total and the copay takes the rest; the other
                // shares are cleared. Example: tot 100, est 70 gives copay 30, while est 120
                // becomes 100 with copay 0.
                if (est > tot) est = tot;
                if (tot == est) copay = 0;
                else copay = tot - est;
                disc = 0;
                pat_resp = 0;
                over = 0;
                over_disc = 0;

            }
            else if (col == 2)
            {//copay field, insid
                // diff is what the copay would be if the other shares stayed as they are; the
                // branches below run only when the edited copay differs from it. For example, tot
                // 100, est 60 and the rest 0 gives diff 40.
                long diff = tot - est - disc - pat_resp - over;
                if (diff != copay)
                {
                    // A negative copay is treated as 0 before the branches are chosen.
                    if (copay < 0) copay = 0;
                    if (est < 0)
                    {//in case there is too expensive product
                        disc = tot - est - copay;
                        pat_resp = 0;
                        over = 0;
                        over_disc = 0;
                    }
                    else if (copay >= tot)
                    {//in non-insurance you cannot ask more then copay
                        copay = tot;
                        disc = 0;
                        pat_resp = 0;
                        over = 0;
                        over_disc = 0;
                        est = 0;
                    }
                    else if (copay > est + diff)
                    {
                        est = 0;
                        disc = tot - est - copay;
                        pat_resp = 0;
                        over = 0;
                        over_disc = 0;
                    }
                    else if (copay > diff)
                    {//we are increasing currently copay and it can eat response amount
                        est = tot - copay - disc - pat_resp - over;
                    }
                    else
                    {
                        disc = tot - est - copay;
                        pat_resp = 0;
                        over = 0;
                        over_disc = 0;
                    }
                }
            }
            else if (col == 3)
            {//discount field, insid
                // The discount is clamped at 0. An exact fit clears the downstream shares, an
                // overflow shrinks the copay first and then the estimate, and any shortfall goes
                // to patient responsibility. With tot 100, est 60 and copay 20: disc 30 gives
                // copay 10, disc 50 gives copay 0 and est 50, and disc 10 gives pat_resp 10.
                if (disc < 0) disc = 0;
                if (disc == (tot - est - copay))
                {
                    pat_resp = 0;
                    over = 0;
                    over_disc = 0;
                }
                else if (disc + copay + est > tot)
                {//discount is increasing and outgrows copay
                    copay = tot - est - disc;
                    if (copay < 0)
                    {//est is conflicting with discount
                        copay = 0;
                        est = tot - disc;
                    }
                    pat_resp = 0;
                    over = 0;
                    over_disc = 0;
                }
                else
                {
                    pat_resp = tot - disc - copay - est;
                    over = 0;
                    over_disc = 0;
                }
            }
            else if (col == 4)
            {//pat resp
                // The patient share is clamped at 0. If the shares exceed the total, the excess is
                // taken back from the discount first, then the copay, then the estimate. Example:
                // tot 100, est 60, copay 20, disc 20 and pat 15 gives disc 5.
                if (pat_resp < 0) pat_resp = 0;
                if (tot - est - copay - disc - pat_resp < 0)
                {
                    if (tot - est - copay - pat_resp > 0)
                    {
                        disc = tot - est - pat_resp - copay;
                        over = 0;
                        over_disc = 0;
                    }
                    else
                    {
                        if (tot - est - pat_resp > 0)
                        {
                            copay = tot - est - pat_resp;
                        }
                        else
                        {
                            est = tot - pat_resp;
                            copay = 0;
                        }
                        over = 0;
                        over_disc = 0;
                        disc = 0;
                    }

                }
                else
                {
                    // Whatever the total leaves over becomes overage. Its discount is computed
                    // through float and truncated: an overage of 15 at 0.5 gives 7.
                    over = tot - est - pat_resp - copay - disc;
                    over_disc = (long)((float)over * overage_disc_percent);
                }
            }
            else if (col == 5)
            {//overage
                // Overage is clamped at 0, and an overage at or above the total takes the whole
                // line. Otherwise any leftover becomes patient responsibility, and a shortfall is
                // taken from the discount, then the copay, then the estimate.
                if (over < 0) over = 0;
                if (over >= tot)
                {
                    over = tot;
                    disc = 0;
                    est = 0;
                    copay = 0;
                    pat_resp = 0;
                }
                else
                {
                    long d = tot - disc - est - copay - over;
                    if (d < 0)
                    {
                        // Example: tot 100, est 60, copay 20, disc 10 and over 30 gives d = -20
                        // and d1 = -10, while d2 = 10 is still positive. The copay becomes 10 and
                        // the discount and patient share become 0.
                        long d1 = tot - est - over - copay;
                        if (d1 < 0)
                        {
                            long d2 = tot - est - over;
                            if (d2 < 0)
                            {
                                est = tot - over;
                                copay = 0;
                                disc = 0;
                                pat_resp = 0;
                            }
                            else
                            {
                                copay = d2;
                                pat_resp = 0;
                                disc = 0;
                            }
                        }
                        else
                        {
                            disc = d1;
                            pat_resp = 0;
                        }
                    }
                    else
                    {
                        pat_resp = d;
                    }
                }
                // Recomputed on every overage edit, including the branch where the overage takes
                // the whole line.
                over_disc = (long)((float)over * overage_disc_percent);
            }
            else if (col == 6)
            {//overdisc
                // The overage discount is made non-negative and capped at the current overage, and
                // no other share changes.
                if (over_disc < 0) over_disc = -over_disc;
                if (over_disc > over) over_disc = over;
            }
            //negative part
            if (neg)
            {
                tot = -tot;
                est = -est;
                copay = -copay;
                disc = -disc;
                pat_resp = -pat_resp;
                over = -over;
                over_disc = -over_disc;
            }
            return new long[] { tot, est, copay, disc, pat_resp, over, over_disc };
        }

        /// <summary>
        /// One quantity-discount tier: quant is the quantity it applies to and amount is a money
        /// value subtracted from the whole line, not per unit.
        /// </summary>
        public class BillDisc
        {
            public int quant;
            public long amount;

            /// <summary>
            /// Builds a two-column row: the quantity and the amount formatted by
            /// NORMETOAdmin.displayMoney.
            /// </summary>
            public ListViewItem getListViewItem()
            {
                return new ListViewItem(new string[] { 
                    this.quant.ToString(),
                    NORMETOAdmin.displayMoney(this.amount, false) });
            }

            /// <summary>
            /// The reverse of getListViewItem: it reads sub-item 0 as the quantity and sub-item 1
            /// as money. An unparsable quantity leaves quant at 0 because TryParse writes 0 on
            /// failure.
            /// </summary>
            public static BillDisc createFromListViewItem(ListViewItem lvi)
            {
                if (lvi == null) return null;
                BillDisc ret = new BillDisc();
                int.TryParse(lvi.SubItems[0].Text, out ret.quant);
                ret.amount = NORMETOAdmin.getMoneyValue(lvi.SubItems[1].Text);
                return ret;
            }
        }

        /// <summary>
        /// Each item is keyed by billid and labelled "billid:procid:description"; a null array
        /// gives an empty result.
        /// </summary>
        public static normeto.opti.utilities.SelectableItem[] getSelectableItem(Billing[] bills)
        {
            if (bills == null) return new normeto.opti.utilities.SelectableItem[] { };
            System.Collections.Generic.List<normeto.opti.utilities.SelectableItem> arr = new System.Collections.Generic.List<normeto.opti.utilities.SelectableItem>();
            for (int i = 0; i < bills.Length; i++)
            {
                arr.Add(new normeto.opti.utilities.SelectableItem(
                        bills[i].billid, bills[i].billid + ":" + bills[i].procid + ":" + bills[i].description));
            }
            return arr.ToArray();
        }

        /// <summary>
        /// Each of the three lists always starts with one empty-string entry, so they are never
        /// empty even for a null or empty array. Non-empty values follow in array order, and
        /// duplicates are kept.
        /// </summary>
        public static void getStrings(Billing[] billArr, out List<string> billIdStrList, out List<string> billProcIdStrList, out List<string> billDescStrList)
        {
            billIdStrList = new List<string>();
            billIdStrList.Add(String.Empty);
            billProcIdStrList = new List<string>();
            billProcIdStrList.Add(String.Empty);
            billDescStrList = new List<string>();
            billDescStrList.Add(String.Empty);

            if (!NORMETOArray.NotNullOrEmpty<Billing>(billArr)) return;

            for (int i = 0; i < billArr.Length; i++)
            {
                Billing currBill = billArr[i];
                if (!String.IsNullOrEmpty(currBill.billid)) billIdStrList.Add(currBill.billid);
                if (!String.IsNullOrEmpty(currBill.procid)) billProcIdStrList.Add(currBill.procid);
                if (!String.IsNullOrEmpty(currBill.description)) billDescStrList.Add(currBill.description);
            }
        }

        // Returns true if the "newBillArr" has billids that
        // the "originalBillArr" doesn't.
        public static bool ContainsOtherBillCode(Billing[] originalBillArr, Billing[] newBillArr)
        {
            // An empty or null new array has nothing extra, so the answer is false. A non-empty
            // new array against an empty or null original always has something extra, so the
            // answer is true. Otherwise each new billid is searched for exactly, case-sensitive,
            // in the original array.
            if (newBillArr == null) return false;
            if (newBillArr.Length < 1) return false;
            if (originalBillArr == null) return true;
            if (originalBillArr.Length < 1) return true;

            foreach(Billing currNewBill in newBillArr)
            {
                bool contains = false;
                foreach (Billing currOldBill in originalBillArr)
                {
                    if (currNewBill.billid.Equals(currOldBill.billid))
                    {
                        contains = true;
                        break;
                    }
                }

                if (!contains) return true;
            }
            return false;
        }


        // Billing::Comparer methods
        public class ComparerClasses
        {
            public ComparerClasses()
            { }

            /// <summary>
            /// Sorts by billid, with null ids before all others. Non-null ids use string.CompareTo,
            /// which follows the current culture.
            /// </summary>
            public class Billing_CompareBillid : System.Collections.Generic.IComparer<Billing>
            {
                public int Compare(Billing billA, Billing billB)
                {
                    return Billing_CompareBillid.CompareStatic(billA, billB);
                }
                public static int CompareStatic(Billing billA, Billing billB)
                {
                    if (billA.billid == null) // A is null
                    {
                        if (billB.billid == null) return 0; // A is null, B is null
                        else return -1; // A is null, B is not null
                    }
                    else // A is not null
                    {
                        if (billB.billid == null) return 1; // A is not null, B is null
                        else return billA.billid.CompareTo(billB.billid);
                    }
                }
            }


            /// <summary>
            /// Same ordering rules as Billing_CompareBillid, applied to procid.
            /// </summary>
            public class Billing_CompareProcId : System.Collections.Generic.IComparer<Billing>
            {
                public int Compare(Billing billA, Billing billB)
                {
                    return Billing_CompareProcId.CompareStatic(billA, billB);
                }
                public static int CompareStatic(Billing billA, Billing billB)
                {
                    if (billA.procid == null) // A is null
                    {
                        if (billB.procid == null) return 0; // A is null, B is null
                        else return -1; // A is null, B is not null
                    }
                    else // A is not null
                    {
                        if (billB.procid == null) return 1; // A is not null, B is null
                        else return billA.procid.CompareTo(billB.procid);
                    }
                }
            }


            /// <summary>
            /// Same ordering rules as Billing_CompareBillid, applied to description.
            /// </summary>
            public class Billing_CompareDesc : System.Collections.Generic.IComparer<Billing>
            {
                public int Compare(Billing billA, Billing billB)
                {
                    return Billing_CompareDesc.CompareStatic(billA, billB);
                }
                public static int CompareStatic(Billing billA, Billing billB)
                {
                    if (billA.description == null) // A is null
                    {
                        if (billB.description == null) return 0; // A is null, B is null
                        else return -1; // A is null, B is not null
                    }
                    else // A is not null
                    {
                        if (billB.description == null) return 1; // A is not null, B is null
                        else return billA.description.CompareTo(billB.description);
                    }
                }
            }
        }

        /// <summary>
        /// Multiplies the default price by the quantity, then subtracts one tier amount. An exact
        /// quantity match wins. Otherwise the last tier in array order whose quant is below the
        /// request is used, so unsorted tiers can change the result. Example: price 1000 with tiers
        /// {2:100, 5:400} gives quant 4 = 4000 - 100 = 3900, quant 5 = 4600, and quant 1 = 1000.
        /// </summary>
        public long getPriceForQuant(int quant)
        {
            long res = this.get_default_price() * quant;
            BillDisc[] arr = this.DiscOnQuant;
            if (arr == null || arr.Length == 0) return res;
            long disc = 0;
            for (int n = 0; n < arr.Length; n++)
            {
                if (arr[n].quant == quant)
                {
                    disc = arr[n].amount;
                    break;
                }
                else if (arr[n].quant < quant) disc = arr[n].amount;
            }
            return res - disc;
        }

        /// <summary>
        /// Returns the first bill whose billid equals bc exactly, case-sensitive. A null bc or
        /// array, or no match, gives null.
        /// </summary>
        public static Billing getBill(Billing[] bills, String bc)
        {
            if (bc == null || bills == null) return null;
            for (int i = 0; i < bills.Length; i++)
            {
                if (String.Equals(bills[i].billid, bc))
                {
                    return bills[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Returns one shared comparer for billid, created on first use; the two factories below do
        /// the same for procid and description.
        /// </summary>
        public static IComparer<Billing> Billing_CompareBillid()
        {
            if (Billing.BillidComparer == null) Billing.BillidComparer = new Billing.ComparerClasses.Billing_CompareBillid();
            return Billing.BillidComparer;
        }
        public static IComparer<Billing> Billing_CompareProcId()
        {
            if (Billing.BillProcIdComparer == null) Billing.BillProcIdComparer = new Billing.ComparerClasses.Billing_CompareProcId();
            return Billing.BillProcIdComparer;
        }
        public static IComparer<Billing> Billing_CompareDesc()
        {
            if (Billing.BillDescComparer == null) Billing.BillDescComparer = new Billing.ComparerClasses.Billing_CompareDesc();
            return Billing.BillDescComparer;
        }


        //==========
        // Compatibility with CPT/HCPCS
        //==========


        private static bool cptCodeRangeColl_isInit = false;
        /// <summary>
        /// Lock object and holder for the CPT ranges; the isInit flag drives the double-checked
        /// locking in getCptCodeRangeColl.
        /// </summary>
        private static readonly object cptCodeRangeColl_lockObj = new object();
        private static CodeRangeCollection cptCodeRangeColl = null;

        /// <summary>
        /// Converts each bill through convertToCode, so the range check and procid rule there apply
        /// to every entry.
        /// </summary>
        public static List<Code> convertToCodeList(Billing[] billCodes)
        {
            List<Code> ret = new List<Code>();
            foreach (Billing currBill in billCodes) ValneVo.Add(ref ret, Billing.convertToCode(currBill));
            return ret;
        }
        /// <summary>
        /// Requires a non-empty procid, unlike getValidCode, which also accepts a billid alone; a
        /// bill with only a billid therefore gives null here. The Code returned has its id set to
        /// the bill's billid.
        /// </summary>
        public static Code convertToCode(Billing bill)
        {
            if (bill == null || String.IsNullOrEmpty(bill.procid)) return null;
            Code ret = Billing.getValidCode(bill);
            if (ret == null) return null;

            ret.id = bill.billid;

            return ret;
        }

        /// <summary>
        /// Builds the CPT range table on first call and returns the same collection afterwards. The
        /// flag is checked outside and again inside the lock, so only one thread builds it. Every
        /// range is inclusive at both ends and is tagged with the CPT code-system identifier and
        /// name.
        /// </summary>
        public static CodeRangeCollection getCptCodeRangeColl()
        {
            if (!Billing.cptCodeRangeColl_isInit)
            {
                lock (Billing.cptCodeRangeColl_lockObj)
                {
                    if (!Billing.cptCodeRangeColl_isInit)
                    {
                        List<CodeRange> codes = null;
                        string codeSystem = "2.16.840.1.113883.6.12";
                        string codeSystemName = "CPT";
                        CodeRange codeRange = new CodeRange(
                            new Code("99201", null, null, codeSystem, codeSystemName),
                            new Code("99499", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("00100", null, null, codeSystem, codeSystemName),
                            new Code("01999", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("99100", null, null, codeSystem, codeSystemName),
                            new Code("99150", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("10000", null, null, codeSystem, codeSystemName),
                            new Code("69990", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("70000", null, null, codeSystem, codeSystemName),
                            new Code("79999", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("80000", null, null, codeSystem, codeSystemName),
                            new Code("89398", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("90281", null, null, codeSystem, codeSystemName),
                            new Code("99099", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("99151", null, null, codeSystem, codeSystemName),
                            new Code("99199", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("99500", null, null, codeSystem, codeSystemName),
                            new Code("99607", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("0001F", null, null, codeSystem, codeSystemName),
                            new Code("0015F", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("0500F", null, null, codeSystem, codeSystemName),
                            new Code("0575F", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("1000F", null, null, codeSystem, codeSystemName),
                            new Code("1220F", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("2000F", null, null, codeSystem, codeSystemName),
                            new Code("2050F", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("3006F", null, null, codeSystem, codeSystemName),
                            new Code("3573F", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("4000F", null, null, codeSystem, codeSystemName),
                            new Code("4306F", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("5005F", null, null, codeSystem, codeSystemName),
                            new Code("5100F", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("6005F", null, null, codeSystem, codeSystemName),
                            new Code("6045F", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("7010F", null, null, codeSystem, codeSystemName),
                            new Code("7025F", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("0016T", null, null, codeSystem, codeSystemName),
                            new Code("0207T", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);

                        // The collection is assigned before the flag is set, so a thread that sees
                        // the flag set also gets the built collection.
                        Billing.cptCodeRangeColl = new CodeRangeCollection(codes);
                        Billing.cptCodeRangeColl_isInit = true;
                    }
                }
            }
            return Billing.cptCodeRangeColl;
        }


        private static bool hcpcsCodeRangeColl_isInit = false;
        private static readonly object hcpcsCodeRangeColl_lockObj = new object();
        private static CodeRangeCollection hcpcsCodeRangeColl = null;

        /// <summary>
        /// Same lazy, double-checked build as getCptCodeRangeColl, here for the HCPCS ranges, each
        /// starting with a letter, under their own identifier and name.
        /// </summary>
        public static CodeRangeCollection getHcpcsCodeRangeColl()
        {
            if (!Billing.hcpcsCodeRangeColl_isInit)
            {
                lock (Billing.hcpcsCodeRangeColl_lockObj)
                {
                    if (!Billing.hcpcsCodeRangeColl_isInit)
                    {
                        List<CodeRange> codes = null;
                        string codeSystem = "2.16.840.1.113883.6.285";
                        string codeSystemName = "HCPCS";
                        CodeRange codeRange = new CodeRange(
                            new Code("A0021", null, null, codeSystem, codeSystemName),
                            new Code("A9999", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("B4034", null, null, codeSystem, codeSystemName),
                            new Code("B9999", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("C1713", null, null, codeSystem, codeSystemName),
                            new Code("C9899", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("E0100", null, null, codeSystem, codeSystemName),
                            new Code("E8002", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("G0008", null, null, codeSystem, codeSystemName),
                            new Code("G9677", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("H0001", null, null, codeSystem, codeSystemName),
                            new Code("H2037", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("J0120", null, null, codeSystem, codeSystemName),
                            new Code("J9999", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("K0001", null, null, codeSystem, codeSystemName),
                            new Code("K0902", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("L0112", null, null, codeSystem, codeSystemName),
                            new Code("L9900", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("M0075", null, null, codeSystem, codeSystemName),
                            new Code("M0301", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("P2028", null, null, codeSystem, codeSystemName),
                            new Code("P9615", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("Q0035", null, null, codeSystem, codeSystemName),
                            new Code("Q9980", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("R0070", null, null, codeSystem, codeSystemName),
                            new Code("R0076", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("S0012", null, null, codeSystem, codeSystemName),
                            new Code("S9999", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("T1000", null, null, codeSystem, codeSystemName),
                            new Code("T5999", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);
                        codeRange = new CodeRange(
                            new Code("V2020", null, null, codeSystem, codeSystemName),
                            new Code("V5364", null, null, codeSystem, codeSystemName),
                            new LogicalOperator(LogicalOperator.Operator.inclusive));
                        ValneVo.Add(ref codes, codeRange);

                        Billing.hcpcsCodeRangeColl = new CodeRangeCollection(codes);
                        Billing.hcpcsCodeRangeColl_isInit = true;
                    }
                }
            }
            return Billing.hcpcsCodeRangeColl;
        }


        /// <summary>
        /// Tests procid first, against CPT and then HCPCS. billid is tried only when procid is
        /// empty or matched neither. If both are empty, or the bill is null, the answer is false.
        /// </summary>
        public static bool isValidCode(Billing billCode)
        {
            if (billCode == null ||
                (String.IsNullOrEmpty(billCode.billid) && String.IsNullOrEmpty(billCode.procid))) return false;
            Code tempCode = null;
            bool isValid = false;
            if (!String.IsNullOrEmpty(billCode.procid))
            {
                tempCode = new Code(billCode.procid, null);
                isValid = Billing.isCptCode(tempCode);
                if (!isValid) isValid = Billing.isHcpcsCode(tempCode);
            }
            if (!String.IsNullOrEmpty(billCode.billid) && !isValid)
            {
                tempCode = new Code(billCode.billid, null);
                isValid = Billing.isCptCode(tempCode);
                if (!isValid) isValid = Billing.isHcpcsCode(tempCode);
            }

            return isValid;
        }
        /// <summary>
        /// An empty CodeStr is rejected before the shared CPT collection is built or used; the
        /// three flags are passed to codeInRange as given.
        /// </summary>
        public static bool isCptCode(Code code)
        {
            if (code == null || String.IsNullOrEmpty(code.CodeStr)) return false;

            CodeRangeCollection coll = Billing.getCptCodeRangeColl();
            return CodeRangeCollection.codeInRange(coll, code, true, false, false);
        }
        /// <summary>
        /// Same as isCptCode, checked against the HCPCS collection.
        /// </summary>
        public static bool isHcpcsCode(Code code)
        {
            if (code == null || String.IsNullOrEmpty(code.CodeStr)) return false;

            CodeRangeCollection coll = Billing.getHcpcsCodeRangeColl();
            return CodeRangeCollection.codeInRange(coll, code, true, false, false);
        }
        /// <summary>
        /// Follows the same order as isValidCode: procid before billid, and CPT before HCPCS. It
        /// returns a Code built from the matching string, the bill's description and the code
        /// system's identifier and name, or null when nothing matches.
        /// </summary>
        public static Code getValidCode(Billing billCode)
        {
            if (billCode == null || String.IsNullOrEmpty(billCode.billid) && String.IsNullOrEmpty(billCode.procid)) return null;
            Code tempCode = null;
            Code retCode = null;
            if (!String.IsNullOrEmpty(billCode.procid))
            {
                tempCode = new Code(billCode.procid, null);
                if (Billing.isCptCode(tempCode)) retCode = new Code(
                    billCode.procid, billCode.description, null, "2.16.840.1.113883.6.12", "CPT");
                if (Billing.isHcpcsCode(tempCode) && retCode == null) retCode = new Code(
                    billCode.procid, billCode.description, null, "2.16.840.1.113883.6.285", "HCPCS");
            }
            if (!String.IsNullOrEmpty(billCode.billid) && retCode == null)
            {
                tempCode = new Code(billCode.billid, null);
                if (Billing.isCptCode(tempCode)) retCode = new Code(
                    billCode.billid, billCode.description, null, "2.16.840.1.113883.6.12", "CPT");
                if (Billing.isHcpcsCode(tempCode) && retCode == null) retCode = new Code(
                    billCode.billid, billCode.description, null, "2.16.840.1.113883.6.285", "HCPCS");
            }
            return retCode;
        }
        /// <summary>
        /// Wraps every bill as a Code from billid, procid and description with no range check,
        /// unlike convertToCodeList.
        /// </summary>
        public static List<Code> convertBillCodes(Billing[] billCodes)
        {
            List<Code> ret = new List<Code>();
            foreach (Billing bill in billCodes) ret.Add(new Code(bill.billid, bill.procid, bill.description));
            return ret;
        }
    }

}
