/*
 * Compares two texts line by line and turns the result into a form that can be stored. DiffText
 * gives every line an integer code from one Hashtable shared by both texts, so equal lines get
 * equal codes; lines may first be trimmed, have whitespace runs folded, or be lowercased. LCS then
 * splits the texts recursively at points found by SMS and sets the modified flags in each
 * DiffData; Optimize regroups the flagged runs and CreateDiffs walks both flag arrays to build
 * Items. Strip and ApplyDiff work only from the items and the '\n'-split lines, so they need the
 * items in the ascending order CreateDiffs makes. Items are stored as text through Item.ToString
 * and GetArrFromString.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace normeto.libs.StringDifference
{
    /// <summary>
    /// Line difference of two texts (the O(ND) longest-common-subsequence method over DiffData),
    /// with the helpers the audit log stores its before/after data with: Strip keeps only the lines
    /// a text adds to a base text, ApplyDiff rebuilds the text from the base, the kept lines and the
    /// items. Lines are split at '\n' only, so the round trip gives the text back unchanged.
    /// </summary>
    public class Diff
    {
        /// <summary>
        /// One difference: deletedA lines of A from StartA were replaced by insertedB lines of B
        /// from StartB.
        /// </summary>
        public struct Item
        {
            /// <summary>
            /// Zero-based index in A of the first deleted line; for a pure insertion it is the A
            /// position the new lines go before.
            /// </summary>
            public int StartA;
            /// <summary>
            /// Zero-based index in B of the first inserted line, which Strip uses to copy that
            /// item's lines out of B.
            /// </summary>
            public int StartB;
            public int deletedA;
            public int insertedB;

            /// <summary>
            /// ",StartA*StartB*deletedA*insertedB," for each item; null for no items.
            /// </summary>
            public static string ToString(Item[] itemArr)
            {
                // An empty array gives null as well, so GetArrFromString(ToString(empty)) returns
                // null, not an empty array.
                if (itemArr == null || itemArr.Length == 0)
                    return null;
                StringBuilder strB = new StringBuilder();
                for (int i = 0; i < itemArr.Length; i++)
                {
                    // The comma is written once before the first item and after every item, so the
                    // items are separated by single commas. Example: (1,1,1,1) and (3,4,0,2) give
                    // ",1*1*1*1,3*4*0*2,".
                    if (i == 0) strB.Append(",");
                    strB.Append(itemArr[i].StartA).Append("*")
                        .Append(itemArr[i].StartB).Append("*")
                        .Append(itemArr[i].deletedA).Append("*")
                        .Append(itemArr[i].insertedB);
                    strB.Append(",");
                }
                return strB.ToString();
            }

            /// <summary>
            /// Reads the form written by ToString; null or empty gives null.
            /// </summary>
            public static Item[] GetArrFromString(string str)
            {
                if (string.IsNullOrEmpty(str))
                    return null;
                List<Item> items = new List<Item>();
                // RemoveEmptyEntries drops the empty pieces that the leading and trailing commas
                // leave, so a string holding only commas gives an empty array.
                foreach (string part in str.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // int.Parse below throws on a field that is not a whole number, just as a part
                    // without exactly four fields throws here.
                    string[] f = part.Split('*');
                    if (f.Length != 4)
                        throw new FormatException("Invalid diff item: " + part);
                    items.Add(new Item
                    {
                        StartA = int.Parse(f[0]),
                        StartB = int.Parse(f[1]),
                        deletedA = int.Parse(f[2]),
                        insertedB = int.Parse(f[3])
                    });
                }
                return items.ToArray();
            }
        }

        /// <summary>
        /// The point (x in A, y in B) at which SMS splits a range for LCS.
        /// </summary>
        private struct SMSRD
        {
            internal int x, y;
        }

        private static string[] SplitLines(string text)
        {
            // A null or empty text becomes one empty line, never zero lines.
            return (text ?? string.Empty).Split('\n');
        }

        private static string JoinLines(List<string> lines)
        {
            // This is the inverse of SplitLines, but an empty list joins to "", which SplitLines
            // reads back as one empty line; ApplyDiff has to handle that case.
            return string.Join("\n", lines.ToArray());
        }

        /// <summary>
        /// The line differences between textA and textB.
        /// </summary>
        public static Item[] DiffText(string textA, string textB, bool trimSpace, bool ignoreSpace, bool ignoreCase)
        {
            // The table maps each normalized line to its code and is shared by both texts, so a
            // line that appears in A and in B gets the same number.
            Hashtable h = new Hashtable(SplitLines(textA).Length + SplitLines(textB).Length);
            DiffData dataA = new DiffData(DiffCodes(textA, h, trimSpace, ignoreSpace, ignoreCase));
            DiffData dataB = new DiffData(DiffCodes(textB, h, trimSpace, ignoreSpace, ignoreCase));

            // A diagonal k = x - y lies between -lengthB and lengthA, so offsetting it by max
            // keeps each vector index inside 2*max+2.
            int max = dataA.Length + dataB.Length + 1;
            int[] downVector = new int[2 * max + 2];
            int[] upVector = new int[2 * max + 2];

            LCS(dataA, 0, dataA.Length, dataB, 0, dataB.Length, downVector, upVector);
            // Optimize runs on each side separately after LCS has set all flags; it changes only
            // which lines are flagged, never the codes.
            Optimize(dataA);
            Optimize(dataB);
            return CreateDiffs(dataA, dataB);
        }

        /// <summary>
        /// The lines textB adds to textA, joined by '\n'; items gets the differences to store with
        /// them.
        /// </summary>
        public static string Strip(string textA, string textB, Item[] diffItems, out Item[] items)
        {
            // The items are handed back as they came. ApplyDiff needs exactly these items, in this
            // order, together with the returned lines.
            items = diffItems;
            string[] linesB = SplitLines(textB);
            List<string> kept = new List<string>();
            if (diffItems != null)
            {
                // Example: A "a\nb\nc", B "a\nx\nc" give one item (1,1,1,1), so only "x" is kept.
                foreach (Item item in diffItems)
                    for (int i = 0; i < item.insertedB; i++)
                        kept.Add(linesB[item.StartB + i]);
            }
            return JoinLines(kept);
        }

        /// <summary>
        /// Rebuilds the text that Strip was given as textB from textA, the kept lines and the items.
        /// </summary>
        public static string ApplyDiff(string textA, string strippedB, Item[] items)
        {
            string[] linesA = SplitLines(textA);
            int insertedCount = 0;
            if (items != null)
                foreach (Item item in items)
                    insertedCount += item.insertedB;
            // Without this check, an empty strippedB would split into one empty line even when no
            // item inserts anything.
            string[] inserted = insertedCount > 0 ? SplitLines(strippedB) : new string[0];

            List<string> result = new List<string>();
            int posA = 0, posIns = 0;
            if (items != null)
            {
                foreach (Item item in items)
                {
                    // A lines before the item are copied over. The bound on linesA.Length stops
                    // the copy at the end of A if an item starts past it.
                    while (posA < item.StartA && posA < linesA.Length)
                        result.Add(linesA[posA++]);
                    for (int i = 0; i < item.insertedB; i++)
                        result.Add(inserted[posIns++]);
                    posA += item.deletedA;
                }
            }
            while (posA < linesA.Length)
                result.Add(linesA[posA++]);
            return JoinLines(result);
        }

        private static int[] DiffCodes(string text, Hashtable h, bool trimSpace, bool ignoreSpace, bool ignoreCase)
        {
            string[] lines = SplitLines(text);
            int[] codes = new int[lines.Length];
            // Codes are given out as 1, 2, 3, and so on, so h.Count is the last code used; the
            // second text carries on from the first text's numbers.
            int lastUsedCode = h.Count;
            for (int i = 0; i < lines.Length; ++i)
            {
                string s = lines[i];
                // The normalized string is used only as the hashtable key; lines are compared by
                // code and never rewritten.
                if (trimSpace)
                    s = s.Trim();
                if (ignoreSpace)
                    s = System.Text.RegularExpressions.Regex.Replace(s, "\\s+", " ");
                if (ignoreCase)
                    s = s.ToLower();
                // Hashtable returns null for a missing key, which marks a line that has not been
                // seen before.
                object code = h[s];
                if (code == null)
                {
                    lastUsedCode++;
                    h[s] = lastUsedCode;
                    codes[i] = lastUsedCode;
                }
                else
                {
                    codes[i] = (int)code;
                }
            }
            return codes;
        }

        /// <summary>
        /// Moves runs of changed lines down where an equal line allows it, so that changes group.
        /// </summary>
        private static void Optimize(DiffData data)
        {
            int startPos = 0, endPos;
            while (startPos < data.Length)
            {
                // Skips unflagged lines to reach the start of the next flagged run; the run is
                // [startPos, endPos).
                while (startPos < data.Length && data.modified[startPos] == false)
                    startPos++;
                endPos = startPos;
                while (endPos < data.Length && data.modified[endPos] == true)
                    endPos++;
                // If the line after the run equals the run's first line, the run can slide down
                // one line. Example: codes [x, y, x] with flags [T, T, F] become [F, T, T].
                // startPos is not advanced, so the next pass steps past the unflagged line and
                // tests the shifted run again.
                if (endPos < data.Length && data.data[startPos] == data.data[endPos])
                {
                    data.modified[startPos] = false;
                    data.modified[endPos] = true;
                }
                else
                {
                    startPos = endPos;
                }
            }
        }

        private static SMSRD SMS(DiffData dataA, int lowerA, int upperA, DiffData dataB, int lowerB, int upperB, int[] downVector, int[] upVector)
        {
            SMSRD ret;
            int max = dataA.Length + dataB.Length + 1;
            // The forward search starts on diagonal downK at (lowerA, lowerB), and the reverse
            // search on upK at (upperA, upperB).
            int downK = lowerA - lowerB;
            int upK = upperA - upperB;
            int delta = (upperA - lowerA) - (upperB - lowerB);
            // The parity of delta decides which pass can meet the other: an odd delta is tested in
            // the forward pass, an even one in the reverse pass.
            bool oddDelta = (delta & 1) != 0;
            int downOffset = max - downK;
            int upOffset = max - upK;
            // The number of rounds is bounded by half the total range length plus one.
            int maxD = ((upperA - lowerA + upperB - lowerB) / 2) + 1;

            // These seeds let round d = 0 read a starting x from the neighbouring diagonal, as
            // every later round does.
            downVector[downOffset + downK + 1] = lowerA;
            upVector[upOffset + upK - 1] = upperA;

            for (int d = 0; d <= maxD; d++)
            {
                for (int k = downK - d; k <= downK + d; k += 2)
                {
                    int x, y;
                    // The lowest diagonal can only be reached from k + 1. Otherwise the step from
                    // k - 1 (one more line of A) is taken unless k + 1 already reaches further.
                    if (k == downK - d)
                    {
                        x = downVector[downOffset + k + 1];
                    }
                    else
                    {
                        x = downVector[downOffset + k - 1] + 1;
                        if ((k < downK + d) && (downVector[downOffset + k + 1] >= x))
                            x = downVector[downOffset + k + 1];
                    }
                    y = x - k;
                    // Follows equal codes along the diagonal as far as they go.
                    while ((x < upperA) && (y < upperB) && (dataA.data[x] == dataB.data[y]))
                    {
                        x++;
                        y++;
                    }
                    downVector[downOffset + k] = x;
                    if (oddDelta && (upK - d < k) && (k < upK + d))
                    {
                        // The reverse reach on this diagonal is not beyond the forward reach, so
                        // the two paths have met. The forward end point becomes the split point.
                        if (upVector[upOffset + k] <= downVector[downOffset + k])
                        {
                            ret.x = downVector[downOffset + k];
                            ret.y = downVector[downOffset + k] - k;
                            return ret;
                        }
                    }
                }

                for (int k = upK - d; k <= upK + d; k += 2)
                {
                    int x, y;
                    // This mirrors the forward pass: x moves toward lowerA, and the highest
                    // diagonal can only be reached from k - 1.
                    if (k == upK + d)
                    {
                        x = upVector[upOffset + k - 1];
                    }
                    else
                    {
                        x = upVector[upOffset + k + 1] - 1;
                        if ((k > upK - d) && (upVector[upOffset + k - 1] < x))
                            x = upVector[upOffset + k - 1];
                    }
                    y = x - k;
                    // Compares the lines just before (x, y), going backward over equal codes.
                    while ((x > lowerA) && (y > lowerB) && (dataA.data[x - 1] == dataB.data[y - 1]))
                    {
                        x--;
                        y--;
                    }
                    upVector[upOffset + k] = x;
                    if (!oddDelta && (downK - d <= k) && (k <= downK + d))
                    {
                        if (upVector[upOffset + k] <= downVector[downOffset + k])
                        {
                            ret.x = downVector[downOffset + k];
                            ret.y = downVector[downOffset + k] - k;
                            return ret;
                        }
                    }
                }
            }
            throw new ApplicationException("the algorithm should never come here.");
        }

        private static void LCS(DiffData dataA, int lowerA, int upperA, DiffData dataB, int lowerB, int upperB, int[] downVector, int[] upVector)
        {
            // Equal leading and trailing lines stay unflagged, and trimming them keeps the range
            // small enough for SMS.
            while (lowerA < upperA && lowerB < upperB && dataA.data[lowerA] == dataB.data[lowerB])
            {
                lowerA++;
                lowerB++;
            }
            while (lowerA < upperA && lowerB < upperB && dataA.data[upperA - 1] == dataB.data[upperB - 1])
            {
                --upperA;
                --upperB;
            }

            // Once one side is empty, every remaining line of the other side is an insertion or a
            // deletion.
            if (lowerA == upperA)
            {
                while (lowerB < upperB)
                    dataB.modified[lowerB++] = true;
            }
            else if (lowerB == upperB)
            {
                while (lowerA < upperA)
                    dataA.modified[lowerA++] = true;
            }
            else
            {
                // The split point divides the range into two smaller ranges that are solved
                // separately. Both calls reuse the same vectors, because SMS seeds the entries it
                // reads on each call.
                SMSRD smsrd = SMS(dataA, lowerA, upperA, dataB, lowerB, upperB, downVector, upVector);
                LCS(dataA, lowerA, smsrd.x, dataB, lowerB, smsrd.y, downVector, upVector);
                LCS(dataA, smsrd.x, upperA, dataB, smsrd.y, upperB, downVector, upVector);
            }
        }

        private static Item[] CreateDiffs(DiffData dataA, DiffData dataB)
        {
            List<Item> a = new List<Item>();
            int startA, startB;
            int lineA = 0, lineB = 0;
            while (lineA < dataA.Length || lineB < dataB.Length)
            {
                // Two unflagged lines at the same step are a matched pair, and neither is part of
                // any item.
                if ((lineA < dataA.Length) && (!dataA.modified[lineA])
                    && (lineB < dataB.Length) && (!dataB.modified[lineB]))
                {
                    lineA++;
                    lineB++;
                }
                else
                {
                    startA = lineA;
                    startB = lineB;
                    // After B is used up, every remaining A line joins the deletion; after A is
                    // used up, every remaining B line joins the insertion below.
                    while (lineA < dataA.Length && (lineB >= dataB.Length || dataA.modified[lineA]))
                        lineA++;
                    while (lineB < dataB.Length && (lineA >= dataA.Length || dataB.modified[lineB]))
                        lineB++;
                    // An item is recorded only when it holds at least one line. Example: A [a,b,c]
                    // and B [a,x,c] with b and x flagged give StartA 1, StartB 1, deletedA 1,
                    // insertedB 1.
                    if ((startA < lineA) || (startB < lineB))
                    {
                        Item aItem = new Item();
                        aItem.StartA = startA;
                        aItem.StartB = startB;
                        aItem.deletedA = lineA - startA;
                        aItem.insertedB = lineB - startB;
                        a.Add(aItem);
                    }
                }
            }
            return a.ToArray();
        }
    }
}
