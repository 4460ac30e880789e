/*
 * Models one billing code and keeps its fees in a tagged string, read and rewritten through static
 * helpers of CNIcomponent. Fees are kept per insurer, keyed by insurer id, beside a default price
 * under tag "0". Diagnosis entries and "number,text" group strings are parsed by the static
 * helpers. All fields are public and mutable.
 */
using System;
using System.Collections;
namespace normeto.libs {
    public class Billing : CNIcomponent {
        public string billid;
        public string description;
        public string diags;
        public string feexml;
        public string footer;
        public bool frame;
        public bool full_exam;
        public short group;
        public bool misc;
        public bool modifiers;
        public bool optician;
        public string place;
        public string procid;
        public bool rslip;
        public short t_type;
        public bool tax;
        public int time;
        public string types;
        /// <summary>
        /// Builds a placeholder with code "XX", a null procedure code, and empty strings or
        /// zero/false values elsewhere, so feexml is empty rather than null.
        /// </summary>
        public Billing() : this("XX", null, "Unknown Billing Code", 0, false, false, 0,
                 "", 0, false, false, false, false, "", "", "", false, "") {
        }
        public Billing(string billing_code, string proc_code,
             string description, short t_type, bool tax, bool rslip, int time,
              string feexml, short group, bool optician, bool full_exam, bool frame,
              bool misc, string place, string types, string footer, bool modifiers, string diags) {
            this.billid = billing_code;
            this.procid = proc_code;
            this.description = description;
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
        }
        /// <summary>
        /// Reads the long under tag "0" of feexml; getFee returns this same value when no entry
        /// exists for the insurer.
        /// </summary>
        public virtual long get_default_price() {
            return CNIcomponent.getLongFromXML(this.feexml, "0");
        }
        /// <summary>
        /// Entries are "number,text"; the first pass finds the largest number, and unparsable
        /// entries are skipped by the empty catch. Example: {"2,Exams","0,Frames"} gives length 3
        /// with [0]="Frames", [1]=null, [2]="Exams".
        /// </summary>
        public static string[] getBillGroups(string[] groups) {
            int maxNum = 0;
            int a;
            for (a = 0; a < groups.Length; a++) {
                try {
                    int temp = Int32.Parse(Libraries1.Strings.DoSubString(groups[a], 0, groups[a].IndexOf(',')));
                    if (temp > maxNum) {
                        maxNum = temp;
                    }
                } catch (Exception) {
                }
            }
            // maxNum starts at 0, so empty input gives one null slot; a largest number of
            // Int32.MaxValue wraps the sum negative and the guard throws.
            int size = maxNum + 1;
            if (size < 0) {
                throw new OverflowException();
            }
            string[] ret = new string[size];
            // Negative or unparsable numbers throw inside the try and are skipped; a repeated
            // number keeps the later entry's text.
            for (a = 0; a < groups.Length; a++) {
                try {
                    int x = groups[a].IndexOf(',');
                    int storeAt = Int32.Parse(Libraries1.Strings.DoSubString(groups[a], 0, x));
                    ret[storeAt] = Libraries1.Strings.DoSubString(groups[a], x + 1);
                } catch (Exception) {
                }
            }
            return ret;
        }
        public virtual string[] getDiags() {
            return Billing.getDiags(this.diags);
        }
        /// <summary>
        /// Empty input yields an empty array; otherwise tags "1" to "4" are read in order, keeping
        /// only non-null, non-empty values, so zero to four items return.
        /// </summary>
        public static string[] getDiags(string diags) {
            if (String.Equals(diags, "")) {
                int size = 0;
                if (size < 0) {
                    throw new OverflowException();
                }
                return new string[size];
            } else {
                ArrayList ret = new ArrayList();
                for (int a = 1; a < 5; a++) {
                    string tempD = CNIcomponent.getStrFromXML(diags, "" + a);
                    if (tempD != null && !String.Equals(tempD, "")) {
                        ret.Add(tempD);
                    }
                }
                return (string[])ret.ToArray(Type.GetType("System.String"));
            }
        }
        /// <summary>
        /// Callers must check the length: one element means no insurer-specific entry was used,
        /// five means it was found.
        /// </summary>
        public virtual long[] getFee(int insid) {
            if (this.feexml == null) {
                int size = 1;
                if (size < 0) {
                    throw new OverflowException();
                }
                long[] ret = new long[size];
                ret[0] = 0;
                return ret;
            } else if (this.feexml.IndexOf("</" + insid + ">") == -1) {
                int size = 1;
                if (size < 0) {
                    throw new OverflowException();
                }
                long[] ret = new long[size];
                ret[0] = CNIcomponent.getLongFromXML(this.feexml, "0");
                return ret;
            } else {
                // The result takes tags "a", "b", "d", "e" and "f" of the insurer's entry, in that
                // order.
                string a = CNIcomponent.getStrFromXML(this.feexml, "" + insid);
                long est = CNIcomponent.getLongFromXML(a, "a");
                long disc = CNIcomponent.getLongFromXML(a, "b");
                long disc2 = CNIcomponent.getLongFromXML(a, "d");
                long over = CNIcomponent.getLongFromXML(a, "e");
                long over_disc = CNIcomponent.getLongFromXML(a, "f");
                int size = 5;
                if (size < 0) {
                    throw new OverflowException();
                }
                long[] ret = new long[size];
                ret[0] = est;
                ret[1] = disc;
                ret[2] = disc2;
                ret[3] = over;
                ret[4] = over_disc;
                return ret;
            }
        }
        /// <summary>
        /// If disc, over and pat_resp are all zero, the insurer entry becomes empty and est and
        /// over_disc are ignored; otherwise disc goes under "a", est "b", pat_resp "f", over "d",
        /// over_disc "e".
        /// </summary>
        public virtual void setFee(long est, long disc, long pat_resp, long over, long over_disc, int insid) {
            if (disc == 0 && over == 0 && pat_resp == 0) {
                this.feexml = CNIcomponent.updateXML(this.feexml, "" + insid, "");
            } else {
                string a = CNIcomponent.makexml(disc, "a") + CNIcomponent.makexml(est, "b")
                + CNIcomponent.makexml(pat_resp, "f") + CNIcomponent.makexml(over, "d") + CNIcomponent.makexml(over_disc, "e");
                this.feexml = CNIcomponent.updateXML(this.feexml, "" + insid, a);
            }
        }
    }
}
