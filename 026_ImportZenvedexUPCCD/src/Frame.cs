/*
 * An inventory item of type Frame that adds measurements and descriptive text to InventoryClass
 * and converts itself to and from a flat XML string keyed by single-letter tags. The XML
 * constructor reads tags b through y into fields. getXML writes tags a through y, putting each
 * frame field under the same letter the constructor reads. Equality compares the frame fields
 * first and then defers to InventoryClass.Equals, with switches for collection, name, UPC and the
 * deletion flag. Static helpers compute a UPC-A check digit, generate random 12-digit codes, find
 * the frame belonging to a sale and supply a cached comparer that orders frames by UPC.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using normeto.libs;


namespace ImportZenvedexUPCCD
{
    public class Frame : InventoryClass
    {
        /// <summary>
        /// The code the frame was looked up by (an RFID tag), kept while it is on screen.
        /// </summary>
        public string temp_item_id;
        /// <summary>
        /// A, B and ED, like the other string fields here, hold text from XML tags (j, k and l for
        /// these three) and are written back under the same tags by getXML.
        /// </summary>
        public string A;
        public string B;
        public string ED;
        public string color;
        public string eye;
        public string dbl;
        public string memo;
        public string style;
        public string tmpls;
        public string searchText;
        public string pnum;
        public string gender;
        /// <summary>
        /// Stored as "1" or "0" under tag y; on read, any non-empty value other than "0" makes it
        /// true.
        /// </summary>
        public bool consignment;

        /// <summary>
        /// Hides the base member and reads and writes the base class's collection field directly;
        /// getXML writes that field under tag b.
        /// </summary>
        public new string Collection
        {
            get { return base.collection; }
            set { base.collection = value; }
        }
        public Frame()
        {
        }

        public Frame(long upc)
            : base(upc) { }

        /// <summary>
        /// Forwards with isDeleted set to false.
        /// </summary>
        public Frame(int id, int quant, long upc, string xml)
            : this(id, quant, upc, false, xml)
        { }

        /// <summary>
        /// Turns a missing element into an empty string, so the string fields filled from XML are
        /// never null.
        /// </summary>
        public string getValue(string xml, string pattern)
        {
            string str = CNIcomponent.getStrFromXML(xml, pattern);
            if (str == null)
                return "";
            return str;
        }

        public Frame(int id, int quant, long upc, bool isDeleted, string xml)
            : base(id, quant, upc, xml, normeto.libs.InventoryItemType.Frame, isDeleted)
        {
            // Each field is read from the letter getXML writes it under, e.g. color from d
            // (values[3]) and pnum from w (values[22]).
            collection = getValue(xml, "b");
            color = getValue(xml, "d");
            material = getValue(xml, "e");
            style = getValue(xml, "f");
            eye = getValue(xml, "g");
            dbl = getValue(xml, "h");
            tmpls = getValue(xml, "i");
            A = getValue(xml, "j");
            B = getValue(xml, "k");
            ED = getValue(xml, "l");
            memo = getValue(xml, "q");
            searchText = getValue(xml, "s");
            pnum = getValue(xml, "w");
            gender = getValue(xml, "x");
            consignment = CNIcomponent.getBoolFromXML(xml, "y");
        }

        /// <summary>
        /// Forwards with isDeleted false; the target constructor takes gender before consignment,
        /// so the order of the arguments differs here.
        /// </summary>
        public Frame(int id, int quant, long pprice, long bbprice, long sprice,
            long upc, string manufacturer, string collection, string name,
            string color, string material, string style, string eye,
            string dbl, string tmpls, string A, string B, string ED,
            string notes, string memo, string searchText, bool consignment, string gender)
            : this(id, quant, pprice, bbprice, sprice, upc, manufacturer, collection,
            name, color, material, style, eye, dbl, tmpls, A, B, ED, notes, memo, searchText, 
                gender, false, consignment)
        { }

        /// <summary>
        /// Passes null XML to the base and then sets every price and descriptive field directly
        /// from the arguments.
        /// </summary>
        public Frame(int id, int quant, long pprice, long bbprice, long sprice,
            long upc, string manufacturer, string collection, string name,
            string color, string material, string style, string eye,
            string dbl, string tmpls, string A, string B, string ED,
            string notes, string memo, string searchText, string gender, bool isDeleted, bool consignment)
            : base(id, quant, upc, null, normeto.libs.InventoryItemType.Frame, isDeleted)
        {
            this.pprice = pprice;
            this.bbprice = bbprice;
            this.sprice = sprice;
            this.manufacturer = manufacturer;
            this.collection = collection;
            this.name = name;
            this.color = color;
            this.material = material;
            this.style = style;
            this.eye = eye;
            this.dbl = dbl;
            this.tmpls = tmpls;
            this.A = A;
            this.B = B;
            this.ED = ED;
            this.notes = notes;
            this.memo = memo;
            this.searchText = searchText;
            this.gender = gender;
            this.consignment = consignment;
        }


        public override int GetHashCode()
        {
            // Uses the base class hash alone, so frames that differ only in frame-specific fields
            // can share a hash.
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Null and non-Frame objects are unequal; otherwise the typed overload decides.
            if (obj == null || !(obj is Frame))
                return false;
            return (this.Equals((Frame)obj));
        }

        public bool Equals(Frame other)
        {
            if (other == null)
                return (false);
            else
                return (Equals(this, other));
        }
        public static bool Equals(Frame a, Frame b)
        {
            // Full comparison: every optional part of the base comparison is included.
            return Equals(a, b, true, true, true, true);
        }
	    public static bool Equals(Frame a, Frame b, bool includeCollection, bool includeName, bool includeUpc, bool includeIsDeleted)
	    {
		    // Two nulls are equal and a single null is unequal, so the field checks below never
		    // see a null frame.
		    if(a==null && b==null)
			    return(true);
		    if((a==null && b!=null) || (a!=null && b==null))
			    return(false);
		    // String fields use ordinal, case-sensitive string.Equals, where null equals only
		    // null, so null and "" count as different.
		    if(!string.Equals(a.A, b.A))
			    return(false);
		    if(!string.Equals(a.B, b.B))
			    return(false);
		    if(!string.Equals(a.color, b.color))
			    return(false);
		    if(!string.Equals(a.dbl, b.dbl))
			    return(false);
		    if(!string.Equals(a.ED, b.ED))
			    return(false);
		    if(!string.Equals(a.eye, b.eye))
			    return(false);
		    if(!string.Equals(a.memo, b.memo))
			    return(false);
		    if(!string.Equals(a.style, b.style))
			    return(false);
		    if(!string.Equals(a.tmpls, b.tmpls))
			    return(false);
		    if(!string.Equals(a.searchText, b.searchText))
			    return(false);
		    if(!string.Equals(a.pnum, b.pnum))
			    return(false);
		    if(!string.Equals(a.gender, b.gender))
			    return(false);
		    if(!a.consignment.Equals(b.consignment))
			    return(false);
            // Base fields are checked last, and the caller's switches decide whether collection,
            // name, UPC and the deletion flag take part.
            if (!InventoryClass.Equals(a, b, includeCollection, includeName, includeUpc, includeIsDeleted))
                return (false);
		    return(true);
	    }

        public override string getXML()
        {
            // The 25 slots map index i to tag letter 'a' + i, so index 0 is a and index 24 is y.
            string[] pattern = new string[25];
            string[] values = new string[25];
            for (int i = 0; i < pattern.Length; ++i)
            {
                pattern[i] = ((char)('a' + i)).ToString();
            }
            values[0] = manufacturer;
            values[1] = collection;
            values[2] = name;
            values[3] = color;
            values[4] = material;
            values[5] = style;
            values[6] = eye;
            values[7] = dbl;
            values[8] = tmpls;
            values[9] = A;
            values[10] = B;
            values[11] = ED;
            // Prices are written as whole long values, not as formatted money text.
            values[12] = pprice.ToString();
            values[13] = bbprice.ToString();
            values[14] = sprice.ToString();
            values[15] = notes;
            values[16] = memo;
            // locxml goes in as a string value under tag r.
            values[17] = locxml;
            values[18] = searchText;
            values[19] = manufacturerType.ToString();
            values[20] = manid.ToString();
            values[21] = reorderquantity.ToString();
            values[22] = pnum;
            values[23] = gender;
            // Written as "1" or "0", which getBoolFromXML reads back as true or false.
            values[24] = consignment ? "1" : "0";

            // Both arrays have 25 entries, so newXML does not fall back to an empty string here.
            return CNIcomponent.newXML(pattern, values);
        }

        public long getRetailCost()
        {
            return sprice;
        }

        public long getWholesaleCost()
        {
            return bbprice;
        }

        public override string getValue(string pattern)
        {
            // Each if is checked on its own, and a pattern matches at most one letter; when the
            // matched field is null or the letter is not listed, the base class answers instead.
            string val = null;
            if (pattern.Equals("b"))
                val = collection;
            if (pattern.Equals("d"))
                val = color;
            if (pattern.Equals("e"))
                val = material;
            if (pattern.Equals("f"))
                val = style;
            if (pattern.Equals("g"))
                val = eye;
            if (pattern.Equals("h"))
                val = dbl;
            if (pattern.Equals("i"))
                val = tmpls;
            if (pattern.Equals("j"))
                val = A;
            if (pattern.Equals("k"))
                val = B;
            if (pattern.Equals("l"))
                val = ED;
            if (pattern.Equals("s"))
                val = searchText;
            // t and u return the manufacturer type and manid as text, the same values getXML
            // writes at indexes 19 and 20.
            if (pattern.Equals("t"))
                val = manufacturerType.ToString();
            if (pattern.Equals("u"))
                val = manid.ToString();
            if (val != null)
                return val;
            return base.getValue(pattern);
        }

        /// <summary>
        /// UPC, this function makes a UPC correct.  makes sure that if it is suppose to
        /// be 12 digits that a 13th (0) is attached, and if need be it removes the 13th zero.  
        /// </summary>
        /// <param name="UPC">12-13 Digit String (needs to be valid)</param>
        /// <returns></returns>
        public static string formatUPC(long UPC)
        {
            // A 12-digit input is treated as a UPC-A whose last digit is a check digit to
            // recompute; shorter values are left-padded with zeros to 13 digits, and longer ones
            // are cut to their first 13.
            string sUPC = UPC.ToString();
            bool twelve = sUPC.Length == 12;
            int[] Digits = new int[13];

            if (sUPC.Length < 13)
            {
                for (int i = sUPC.Length; i < 13; i++)
                {
                    sUPC = "0" + sUPC;
                }
            }
            else if (sUPC.Length > 13)
            {
                sUPC = sUPC.Substring(0, 13);
            }

            //puts UPC into correct digits, uses a 13 digit array, with the first digit being a buffer.
            //Computes check digit based off uc-c allgorithm
            for (int i = 0; i < 13; i++)
            {
                Digits[i] = int.Parse(sUPC[i].ToString());
            }

            // COMPTUES CHECK DIGIT
            //adds all even digits and multiplies by three then 
            //adds add odd numbers together.
            //check digit is 10-(rads in the ones place)
            // if is ten check digit is zero
            //checkdigit = 10 - ((oddsSum+(evensum *3)) %10)

            int sum = (Digits[1] + Digits[3] + Digits[5] + Digits[7] + Digits[9] + Digits[11]) * 3;
            // Odd indexes are weighted by 3 and even indexes by 1; with a 12-digit input, the
            // padded index 0 is zero and index 12 holds the old check digit, which is taken back
            // out so it does not count.
            sum += (Digits[0] + Digits[2] + Digits[4] + Digits[6] + Digits[8] + Digits[10] + Digits[12]);
            if (twelve)
                sum -= Digits[12];
            // Worked example for 123456789012: the digits give 3 × 26 = 78 plus 22, minus the old
            // check digit 2, so sum is 98 and the check digit is 10 - 8 = 2.
            int checkDigit = 10 - (sum % 10);
            if (checkDigit == 10)
            {
                checkDigit = 0;
            }
            //***********************************************

            // Generates new UPC with right check digits and correct length ignoring buffer digit
            StringBuilder correctUPC = new StringBuilder();
            // Writes indexes 0 to 11, skipping index 0 when it is 0, then appends the new check
            // digit; the example yields "123456789012" again.
            for (int i = 0; i < Digits.Length - 1; i++)
            {
                if (!(i == 0 && Digits[i] == 0))
                    correctUPC.Append(Digits[i]);
            }
            correctUPC.Append(checkDigit);
            return correctUPC.ToString();
        }


        private static long LongRandom(long min, long max, Random rand)
        {
            byte[] buf = new byte[8];
            rand.NextBytes(buf);
            // The remainder of a random 64-bit value by (max - min) lies strictly between -(max -
            // min) and max - min, so after Math.Abs and adding min the result falls in [min, max).
            return(Math.Abs(BitConverter.ToInt64(buf, 0) % (max - min)) + min);
        }


        public static long generate_random()
        {
            // Draws a 12-digit number and lets formatUPC replace its last digit with the UPC-A
            // check digit, so the result is a 12-digit code with a valid check digit.
            return long.Parse(formatUPC(LongRandom(100000000000, 999999999999, new Random())));
        }

        [NonSerialized()]
        private static IComparer<Frame> UpcComparer;

        public class ComparerClasses : InventoryClass.ComparerClasses
        {
            public ComparerClasses()
            {
            }


            public class CompareUpc : IComparer<Frame>
            {
                public int Compare(Frame frameA, Frame frameB)
                {
                    // Nulls sort before any frame and two nulls compare equal; otherwise frames
                    // are ordered by UpcNum.
                    if (frameA == null)
                    {
                        if (frameB == null)
                            return (0);
                        return (-1);
                    }
                    if (frameB == null)
                        return (1);
                    return (frameA.UpcNum.CompareTo(frameB.UpcNum));
                }
            }
        }
        /// <summary>
        /// The frame a sale was of: the one among frames with the UPC in the sale's description, else the
        /// frame the database holds for that UPC.
        /// </summary>
        public static Frame getFrame(Trans trans, Frame[] frames, NORMETOAdmin admin)
        {
            long upc = trans.getUPC();
            // A null array is allowed and null entries are skipped; the first frame with the
            // sale's UPC wins.
            if (frames != null)
                foreach (Frame frame in frames)
                    if (frame != null && frame.UpcNum == upc)
                        return frame;
            // Falls back to the admin lookup, passing the UPC as its decimal text.
            return admin.getFrame(upc.ToString(), true);
        }

        public static IComparer<Frame> CompareUpc()
        {
            // Created on first use and then reused for every later call.
            if (UpcComparer == null)
                UpcComparer = new ComparerClasses.CompareUpc();
            return UpcComparer;
        }
    }
}
