/*
 * Tallies text values and sorts ListView rows by a chosen column. FieldItem keeps counts of
 * distinct values, each held as an MRItem with its own count. ListViewItemComparer orders rows in
 * one of three ways: by date when the text has slashes at positions 2 and 5, by a number read from
 * the leading part of the text, or alphabetically when the numbers tie.
 */
using normeto.opti.utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace Util3
{
    /// <summary>
    /// Holds counts for one field: quant counts every value added, quantvals counts distinct
    /// values, and list holds one MRItem per distinct value.
    /// </summary>
    class FieldItem
    {
        public List<MRItem> list;
        public int fid;
        public int quant;
        public int quantvals;
        public FieldItem(int _fid)
        {
            fid = _fid;
            list = new List<MRItem>();
        }

        /// <summary>
        /// Each call raises quant. A value that matches an existing entry, ignoring case, only
        /// raises that entry's count. Otherwise a new entry is added with count 1, keeping the
        /// casing first seen.
        /// </summary>
        public void addItem(string val)
        {
            quant++;

            // The value is cut at its earliest line break, whether '\r' or '\n'. For example,
            // "abc\r\ndef" becomes "abc" because '\r' comes first.
            int loci = val.IndexOf('\r');
            int lociln = val.IndexOf('\n');
            if ((loci != -1) || (lociln != -1))
            {
                if (loci == -1)
                    val = val.Substring(0, lociln);
                else if (lociln == -1)
                    val = val.Substring(0, loci);
                else if (loci < lociln)
                    val = val.Substring(0, loci);
                else
                    val = val.Substring(0, lociln);
            }

            for (int c = 0; c < list.Count; c++)
            {
                if (list[c].val.ToLower() == val.ToLower())
                {
                    list[c].quant++;
                    return;
                }
            }
            quantvals++;
            list.Add(new MRItem(1, val));
            
        }
    }

    class MRItem
    {
        public int quant;
        public string val;
        public MRItem(int _quant, string _val)
        {
            quant = _quant;
            val = _val;
            
        }

        /// <summary>
        /// Appends the decimal text of num to val, so val "A" with num 3 becomes "A3".
        /// </summary>
        private void addNum(int num)
        {
            val += num.ToString();
        }
    }
    /// <summary>
    /// This class is an implementation of the 'IComparer' interface.
    /// </summary>
    public class ListViewItemComparer : IComparer
    {
        private int col;
        private bool ascend;
        public ListViewItemComparer()
        {
            col = 0;
            ascend = true;
        }
        public ListViewItemComparer(int column)
        {
            col = column;
            ascend = true;

        }

        public ListViewItemComparer(int column, bool ascend)
        {
            col = column;
            this.ascend = ascend;
        }
        /// <summary>
        /// Reverses the result of test when the order is descending.
        /// </summary>
        public int Compare(object x, object y)
        {
            if (ascend)
                return test(x, y);
            else
                return -test(x, y);
        }

        private int test(object x, object y)
        {
            ListViewItem a, b;
            a = (ListViewItem)x;
            b = (ListViewItem)y;
            // A row that lacks the sort column is ordered after one that has it.
            if (a.SubItems.Count <= col)
                return 1;
            if (b.SubItems.Count <= col)
                return -1;


            string ax = a.SubItems[col].Text;
            string by = b.SubItems[col].Text;

            // Text with '/' at index 2 and at index 5, as in "12/31/1999", is handled as a date.
            if ((ax.IndexOf('/') == 2) && (ax.LastIndexOf('/') == 5)) //dates are being sorted
                return testDate(ax, by);

            float anum = getNum(ax);
            float bnum = getNum(by);
            int ret = 0;
            if (anum > bnum)
                ret = 1;
            else if (anum < bnum)
                ret = -1;
            else //IF ITS A TIE -- DO ALPHABETICAL
                if (anum == bnum)
                    ret = string.Compare(ax, by);
            // Return the result.
            return ret;
        }

        /// <summary>
        /// Dates are compared as strings: first the part from index 6 on, then the first two
        /// characters, then characters 2 to 5. Any null or any length other than 10 counts as
        /// equal.
        /// </summary>
        private int testDate(string a, string b)
        {
            if (a == null || b == null)
                return 0;
            if (a.Length != 10 || b.Length != 10)
                return 0;

            int retval = string.Compare(a.Substring(6), b.Substring(6));
            if (retval != 0)
                return retval;

            retval = string.Compare(a.Substring(0, 2), b.Substring(0, 2));
            if (retval != 0)
                return retval;

            return string.Compare(a.Substring(2, 4), b.Substring(2, 4));
            
        }

        /// <summary>
        /// Reads the number at the start of the text. Anything that cannot be read yields 0, and
        /// parse failures are logged to the console.
        /// </summary>
        private float getNum(string temp)
        {
            float ret;
            if (temp == null || temp.Length == 0)
            { 
                ret = 0;
            }
            else
            {
                try
                {
                    // A lone "-" is read as 0.
                    char[] tempchar = temp.ToCharArray();
                    if (tempchar.Length == 1 && tempchar[0] == '-')
                    {
                        ret = 0.0f;
                    }
                    else
                    {
                    bool periodfound = false;
                    bool parenthfound = false;
                    for (int c = 0; c < tempchar.Length; c++)
                    {
                        // A leading '-' is skipped so that the digits after it are read as a
                        // negative number.
                        if (c == 0 && tempchar[c] == '-')
                        { }
                        else if (c == 0 && tempchar[c] == '(')
                            parenthfound = true;
                        else if (parenthfound && c == (tempchar.Length-1)  && tempchar[c] == ')')
                        {
                                ret = float.Parse("-" + temp.Substring(1, temp.Length - 2));
                                return ret;
                        }
                            
                        else if (!char.IsDigit(tempchar[c]))
                        {
                            if (tempchar[c] == '.')
                            {
                                if (!periodfound)
                                    periodfound = true;
                                else
                                {
                                    // At a second '.', the text before it is parsed, so "1.2.3"
                                    // becomes 1.2.
                                    if (c == 1)
                                    {
                                        ret = 0.0f;
                                        return ret;
                                    }
                                    else
                                    {
                                        ret = float.Parse(temp.Substring(0, c));
                                        return ret;
                                    }
                                }
                            }
                            else
                            {
                                // A non-digit in the first position, or right after a leading '-',
                                // gives 0. Any later non-digit ends the number, so "12abc" becomes
                                // 12.
                                if (c == 0 || ( c == 1 && tempchar[0] == '-'))
                                {
                                    ret = 0.0f;
                                    return ret;
                                }
                                else
                                {
                                    ret = float.Parse(temp.Substring(0, c));
                                    return ret;
                                }
                                    
                            }
                        }

                    }
                    // Text that opens with '(' but has no closing ')' at the end, such as "(5",
                    // gives 0.
                    if (parenthfound)
                    {
                        ret = 0.0f;
                        return ret;
                    }

                        ret = float.Parse(temp);
                    }
                }

                catch (Exception e)
                {
                    Console.WriteLine("Error: " + temp +" " +e);
                    ret= 0;
                }
            }

            return ret;
        }

    
    }



}
