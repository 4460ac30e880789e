/*
 * Represents one transaction line on an invoice: ids and the patient and insurance balances are
 * fields, and the other details (description, code parts, amounts, quantity, diagnosis pointers)
 * sit in a packed xml string. getValue and getLValue read that string by tag, and the description,
 * diagnosis and quantity helpers build on them. getInvoiceRow turns a line into a main display row
 * plus, for insured lines, extra summary rows that depend on the invoice layout; getInvoiceRow2
 * builds one wider row. Money values are long and are formatted through NORMETOAdmin.displayMoney.
 */
using System;
using System.Collections;

namespace normeto.libs
{
    public class Trans : CNIcomponent
    {
        public int acctid;
        public String bc;
        public int in_empid;
        public long ins_bal;
        public int insid;
        public DateTime? invoicedt;
        public int invoiceid;
        public int optiid;
        public long pat_bal;
        public int transid;
        public int type;
        public String xml;

        public Trans(int transid, int invoiceid, long pat_bal, long ins_bal, int insid,
                String bc, int optiid, String xml, int type)
        {
            this.transid = transid;
            this.invoiceid = invoiceid;
            this.pat_bal = pat_bal;
            this.ins_bal = ins_bal;
            this.bc = bc;
            this.optiid = optiid;
            this.insid = insid;
            this.xml = xml;
            this.type = type;
        }

        /// <summary>
        /// String.Copy throws on a null reference, so copy requires xml to be set.
        /// </summary>
        public virtual Trans copy()
        {
            return new Trans(transid, invoiceid, pat_bal, ins_bal, insid, bc,
                    optiid, String.Copy(xml), type);
        }

        /// <summary>
        /// Compares content, not identity: transid, invoiceid, acctid and the other unlisted fields
        /// are ignored, so two lines with different ids but equal codes, balances, xml and type are
        /// equal.
        /// </summary>
        public virtual bool equals(Trans t)
        {
            if (t == null)
                return false;
            if (!string.Equals(t.bc, bc))
                return false;
            if (pat_bal != t.pat_bal)
                return false;
            if (ins_bal != t.ins_bal)
                return false;
            if (insid != t.insid)
                return false;
            if (optiid != t.optiid)
                return false;
            if (!string.Equals(xml, t.xml))
                return false;
            return type == t.type;
        }

        /// <summary>
        /// Builds text such as "VOID Qnt 3: " followed by tag a for a voided line with quantity 3;
        /// a quantity of 1 adds no count prefix.
        /// </summary>
        public virtual String getDesc()
        {
            String cnt = "";
            if (getQuant() != 1)
                cnt = "Qnt " + getQuant() + ": ";

            String isvoiSt = "";
            if (isVoid())
                isvoiSt = "VOID ";

            return isvoiSt + cnt + getValue("a");
        }

        /// <summary>
        /// Appends a digit for each present diagnosis tag k, l, m and n in that order, so tags k
        /// and m give "13"; none gives an empty string.
        /// </summary>
        public virtual String getDiagRef()
        {
            String retVal = "";
            if ((CNIcomponent.getStrFromXML(xml, "k") != null))
                retVal += "1";
            if ((CNIcomponent.getStrFromXML(xml, "l") != null))
                retVal += "2";
            if ((CNIcomponent.getStrFromXML(xml, "m") != null))
                retVal += "3";
            if ((CNIcomponent.getStrFromXML(xml, "n") != null))
                retVal += "4";
            if (string.Equals(retVal, ""))
                return retVal;
            return retVal;
        }

        /// <summary>
        /// Rows are numbered from rowNum times 10, so row 2 uses 20, 21, 22 and so on for its main
        /// and summary rows. The main row has 11 columns and summary rows have 8. Summary rows are
        /// added only when insid is nonzero and type is 1 or 2; otherwise only the main row is
        /// returned. The type parameter hides the type field.
        /// </summary>
        public virtual String[][] getInvoiceRow(int rowNum, int type)
        {
            ArrayList arr = new ArrayList();
            int counter = rowNum * 10;
            // Tag g holds the line total; when it is zero the total is taken as pat_bal plus
            // ins_bal.
            long val = getLValue("g");
            if (val == 0)
            {
                val = pat_bal + ins_bal;
            }


            String prespo = getValue("j");
            // A nonempty tag j is appended to tag b after a hyphen: b "99213" with j "25" shows as
            // "99213-25".
            if (!String.Equals(prespo, ""))
            {
                prespo = "-" + prespo;
            }
            String[] strs = new String[11];
            strs[0] = "" + bc;
            strs[1] = getValue("b") + prespo;
            strs[2] = getDesc();
            strs[3] = "" + optiid;
            strs[4] = "" + insid;
            strs[5] = NORMETOAdmin.displayMoney(val);
            strs[6] = getDiagRef();
            strs[7] = "" + (counter++);
            // Part of the total covered by neither insurance nor patient: total 100 with ins_bal
            // 60 and pat_bal 30 shows 10.
            strs[8] = NORMETOAdmin.displayMoney(val - ins_bal - pat_bal);
            strs[9] = NORMETOAdmin.displayMoney(ins_bal);
            strs[10] = NORMETOAdmin.displayMoney(pat_bal);
            arr.Add(strs);

            long dis = getLValue("d");
            long dis2 = getLValue("f");

            if (insid != 0)
            {
                // for invoice 1
                if (type == 1)
                {
                    long paymentAmt = getLValue("i");
                    long co_pay = getLValue("h");
                    long over_amt = getLValue("e");
                    if (dis != 0)
                    {
                        strs = new String[8];
                        strs[0] = "";
                        strs[1] = "";
                        strs[2] = "Insurance Discount";
                        strs[3] = "";
                        strs[4] = "";
                        strs[5] = NORMETOAdmin.displayMoney(-dis) + " ";
                        strs[6] = "";
                        strs[7] = "" + (counter++);
                        arr.Add(strs);
                    }

                    strs = new String[8];
                    strs[0] = "";
                    strs[1] = "";
                    strs[2] = "Insurance Estimated Payment";
                    strs[3] = "";
                    strs[4] = "";
                    strs[5] = NORMETOAdmin.displayMoney(-ins_bal) + " ";
                    strs[6] = "";
                    strs[7] = "" + (counter++);
                    arr.Add(strs);

                    // When co-pay, overage and payment tags are all zero, the patient's
                    // responsibility row shows pat_bal instead.
                    if ((co_pay == 0 && over_amt == 0 && paymentAmt == 0))
                        paymentAmt = pat_bal;
                    strs = new String[8];
                    strs[0] = "";
                    strs[1] = "";
                    strs[2] = "Patient Co-Pay Required";
                    strs[3] = "";
                    strs[4] = "";
                    // Bracketed amounts are shown for the patient's share, while unbracketed
                    // amounts with a trailing space are the deductions.
                    strs[5] = "[" + NORMETOAdmin.displayMoney(co_pay) + "]";
                    strs[6] = "";
                    strs[7] = "" + (counter++);
                    arr.Add(strs);

                    if (paymentAmt != 0)
                    {
                        strs = new String[8];
                        strs[0] = "";
                        strs[1] = "";
                        strs[2] = "Patient's Responsibility";
                        strs[3] = "";
                        strs[4] = "";
                        strs[5] = "[" + NORMETOAdmin.displayMoney(paymentAmt) + "]";
                        strs[6] = "";
                        strs[7] = "" + (counter++);
                        arr.Add(strs);
                    }

                    if (over_amt != 0)
                    {
                        strs = new String[8];
                        strs[0] = "";
                        strs[1] = "";
                        strs[2] = "Amount Over Insurance Coverage";
                        strs[3] = "";
                        strs[4] = "";
                        strs[5] = "[" + NORMETOAdmin.displayMoney(over_amt) + "]";
                        strs[6] = "";
                        strs[7] = "" + (counter++);
                        arr.Add(strs);

                        // The overage discount row appears only under the overage row, since it is
                        // nested inside that check.
                        if ((dis2 != 0))
                        {
                            strs = new String[8];
                            strs[0] = "";
                            strs[1] = "";
                            strs[2] = "Discount on Overage";
                            strs[3] = "";
                            strs[4] = "";
                            strs[5] = "[" + NORMETOAdmin.displayMoney(-dis2) + "]";
                            strs[6] = "";
                            strs[7] = "" + (counter++);
                            arr.Add(strs);
                        }

                        strs = new String[8];
                        strs[0] = "";
                        strs[1] = "";
                        strs[2] = "Patient Total Payment for Line Item";
                        strs[3] = "";
                        strs[4] = "";
                        strs[5] = "[" + NORMETOAdmin.displayMoney(pat_bal) + "]";
                        strs[6] = "";
                        strs[7] = "" + (counter++);
                        arr.Add(strs);
                    }

                }
                else if (type == 2)
                {
                    if ((dis != 0))
                    {
                        strs = new String[8];
                        strs[0] = "";
                        strs[1] = "";
                        strs[2] = "Discounts For Line Item";
                        strs[3] = "";
                        strs[4] = "";
                        // Combines both discount tags, d and f, into one row, but the row is added
                        // only when d is nonzero.
                        strs[5] = NORMETOAdmin.displayMoney(-dis - dis2) + " ";
                        strs[6] = "";
                        strs[7] = "" + (counter++);
                        arr.Add(strs);
                    }

                    if (ins_bal != 0)
                    {
                        strs = new String[8];
                        strs[0] = "";
                        strs[1] = "";
                        strs[2] = "Insurance Estimated Payment";
                        strs[3] = "";
                        strs[4] = "";
                        strs[5] = NORMETOAdmin.displayMoney(-ins_bal) + " ";
                        strs[6] = "";
                        strs[7] = "" + (counter++);
                        arr.Add(strs);
                    }


                    if (pat_bal != 0)
                    {
                        strs = new String[8];
                        strs[0] = "";
                        strs[1] = "";
                        strs[2] = "Patient's Responsibility";
                        strs[3] = "";
                        strs[4] = "";
                        strs[5] = "[" + NORMETOAdmin.displayMoney(pat_bal) + "]";
                        strs[6] = "";
                        strs[7] = "" + (counter++);
                        arr.Add(strs);
                    }




                }
            }

            return (String[][])arr.ToArray(typeof(string[]));
        }


        /// <summary>
        /// Builds a single 15-column row: optiid and insid each fill two columns, insurance comes
        /// before the uncovered remainder, and the last three columns are empty. rowNum is not used
        /// for numbering here.
        /// </summary>
        public virtual String[][] getInvoiceRow2(int rowNum)
        {
            ArrayList arr = new ArrayList();

            long val = getLValue("g");
            if (val == 0)
            {
                val = pat_bal + ins_bal;
            }


            String prespo = getValue("j");
            if ((!String.Equals(prespo, "")))
            {
                prespo = "-" + prespo;
            }
            String[] strs = new String[15];
            strs[0] = bc;
            strs[1] = getValue("b") + prespo;
            strs[2] = getDesc();
            strs[3] = "" + optiid;
            strs[4] = "" + optiid;
            strs[5] = "" + insid;
            strs[6] = "" + insid;
            strs[7] = NORMETOAdmin.displayMoney(val);
            strs[8] = NORMETOAdmin.displayMoney(ins_bal);
            strs[9] = NORMETOAdmin.displayMoney(val - pat_bal - ins_bal);
            strs[10] = NORMETOAdmin.displayMoney(pat_bal);
            strs[11] = getDiagRef();
            strs[12] = "";
            strs[13] = "";
            strs[14] = "";
            arr.Add(strs);

            

            return (String[][])arr.ToArray(typeof(string[]));
        }

        public virtual long getLValue(String pattern)
        {
            return CNIcomponent.getLongFromXML(xml, pattern);
        }

        /// <summary>
        /// A missing or zero quantity tag counts as 1.
        /// </summary>
        public virtual int getQuant()
        {
            int val = CNIcomponent.getIntFromXML(xml, "q");
            if (val == 0)
                return 1;
            return val;
        }

        /// <summary>
        /// Looks for the "UPC:" marker in tag a and parses the text after its four characters up to
        /// the next space or the end of the string. Any parse failure is caught and yields 0, as
        /// does a missing marker.
        /// </summary>
        public virtual long getUPC()
        {
            String val = CNIcomponent.getStrFromXML(xml, "a");
            int index = val.IndexOf("UPC:");
            if ((index != -1))
            {
                int end = val.IndexOf(' ', index);
                try
                {
                    if (end == -1)
                        end = Libraries1.Strings.DoLength(val);
                    return long.Parse(Libraries1.Strings.DoSubString(val, index + 4, end));
                }
                catch (Exception)
                {
                }
            }
            return 0;
        }

        public virtual String getValue(String pattern)
        {
            String val = CNIcomponent.getStrFromXML(xml, pattern);
            if (val == null)
                return "";
            return val;
        }

        /// <summary>
        /// Type codes 1 and 3 mark a voided line.
        /// </summary>
        public virtual bool isVoid()
        {
            return (type == 1 || type == 3);
        }

        /// <summary>
        /// Writes the quantity into tag q of xml and always returns true.
        /// </summary>
        public virtual bool setQuant(int num)
        {
            xml = CNIcomponent.updateXML(xml, "q", "" + num);
            return true;
        }
    }
    
}
