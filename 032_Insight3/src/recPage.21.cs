using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using normeto.opti.utilities;
using Tamir.SharpSsh;
using normeto.libs;
using CNI_Interface;
using System.Security;

namespace Insight3
{
    /// <summary>
    /// class recPage is a form inherits mainpage_win object, is the main form for patient rec
    /// </summary>
    public partial class recPage : mainPage_win, I_AuditLog_Control, IRecPage
    {
        /// <summary>
        /// method readFileSection, handle section read job from MedRec program
        /// </summary>
        /// <param name="secfile">secfile is the path to the recording text document</param>
        /// <param name="splitChar">splitChar is the break that indicates the end of the line</param>
        /// <param name="tr">tr is text reader used to get the key to the protocol</param>
        /// <param name="alwaysUseLatest">Reads both current file and files where .0 and .1 have been appended and reads the most recently written to file</param>
        /// <param name="delete">clean up after done reading</param>
        /// <returns>array of the sections</returns>
        #region Base Read Functions
        private string[][] readFileSection(string secfile, char splitChar, TextReader tr, bool alwaysUseLatest, bool delete)
        {
            // When alwaysUseLatest is set, the path is first resolved through getLatestFile. A
            // null result skips all reading and returns one row with no elements, not an empty
            // array.
            if (alwaysUseLatest)
            {
                secfile = getLatestFile(secfile, null);
                if (secfile == null)
                {
                    return new string[1][] { new string[0] };
                }
            }

            TextReader sec = new StreamReader(secfile);
            string secText = sec.ReadToEnd();
            // lines is used by the line-based types. secText stays whole for the offset-based
            // types 1, 9, 12 and 13.
            string[] lines = GARMEMEX.CSV.readCSV(secText, true, splitChar);
            List<string[]> data = new List<string[]>();
            
            string key = null;
            // Each key line is one rule of the form num:type:args, split on ':'. An argument can
            // therefore never hold a colon, so types 13 and 19 use escapes or character codes.
            // Rules run in key-file order, and later rules can read rows that earlier ones added.
            while ((key = tr.ReadLine()) != null)
            {
                try
                {
                    string[] line = key.Split(':');
                    int num = int.Parse(line[0]);
                    int type = int.Parse(line[1]);


                    //section read job
                    switch (type)
                    {
                        /* line level */
                        //1:1:from:to - takes section of the text from from to to and returns just this value
                        case 1:
                            int from1 = int.Parse(line[2]);
                            int to1 = int.Parse(line[3]);
                            // from and to are absolute offsets into the whole file text, and to is
                            // exclusive. From 10 to 15 gives characters 10 to 14.
                            data.Add(new string[] { num.ToString(), removeSpace(secText.Substring(from1, to1 - from1)) });
                            break;

                        //2:2:match:from:to - takes a section of a line starting with a match and returns this value
                        case 2:
                            string needle = line[2];
                            int from2 = int.Parse(line[3]);
                            int to2 = int.Parse(line[4]);
                            for (int i = 0; i < lines.Length; i++)
                            {
                                if (lines[i].StartsWith(needle))
                                {
                                    try
                                    {
                                        // Only the first line starting with the needle can produce
                                        // a value. The break is reached even when from2 is past
                                        // the line end. The to2 clipping therefore affects just
                                        // that line.
                                        if (from2 <= lines[i].Length)
                                        {
                                            if (to2 > lines[i].Length)
                                            {
                                                to2 = lines[i].Length;
                                            }
                                            // If Substring throws, the break above is skipped, and
                                            // the next line starting with the needle is tried.
                                            data.Add(new string[] { num.ToString(), removeSpace(lines[i].Substring(from2, to2 - from2)) });
                                        }
                                        break;
                                    }
                                    catch (Exception err)
                                    {
                                        Logger.WriteError(err);
                                    }
                                }
                            }
                            break;
                            
                        //3:3:match:from:to - opengains use this, look for a match, the take the next line onward
                        case 3:
                            string needle3 = line[2];
                            int from3 = int.Parse(line[3]);
                            int to3 = int.Parse(line[4]);
                            bool first3 = false;
                            for (int i = 0; i < lines.Length; i++)
                            {
                                if (lines[i].StartsWith(needle3))
                                {
                                    // The first line starting with needle3 is skipped, and the
                                    // value comes from the second such line. If that Substring
                                    // throws, later matching lines are tried.
                                    if (!first3)
                                    {
                                        first3 = true;
                                        continue;
                                    }
                                    try
                                    {
                                        data.Add(new string[] { num.ToString(), removeSpace(lines[i].Substring(from3, to3 - from3)) });
                                        break;
                                    }
                                    catch (Exception err)
                                    {
                                        Logger.WriteError(err);
                                    }
                                }
                            }
                            break;
                            
                        /* word level */
                        //4:4:match:num:start-end - match is non-relevant, searches for matches, stop just before the match iscount# of words after it and then taks the letter range after it
                        case 4:
                            string needle4 = line[2];
                            string[] counts4 = line[3].Split(' ');
                            string[] ranges4 = line[4].Split(' ');
                            int[][] ranger4 = new int[ranges4.Length][];
                            for (int i = 0; i < ranges4.Length; i++)
                            {
                                ranger4[i] = new int[2];
                                int comma = ranges4[i].IndexOf(',');
                                // A range token carries one wrapping character at each end. For
                                // "(3,8)" the comma is at 2, so the start is "3" and the end is
                                // "8".
                                ranger4[i][0] = int.Parse(ranges4[i].Substring(1, comma - 1));
                                ranger4[i][1] = int.Parse(ranges4[i].Substring(comma + 1, ranges4[i].Length - comma - 2));
                            }

                            for (int i = 0; i < lines.Length; i++)
                            {
                                if (lines[i].StartsWith(needle4))
                                {
                                    StringBuilder sb4 = new StringBuilder();
                                    for (int j = 0; j < counts4.Length; j++)
                                    {
                                        try
                                        {
                                            // Only the first line starting with needle4 is used.
                                            // Each marker found in it gives one group, and ranges
                                            // are offsets past the marker's end. If "SPH" is at 5,
                                            // count becomes 8, and range (1,6) reads characters 9
                                            // to 13.
                                            int count = lines[i].IndexOf(counts4[j]);
                                            if (count != -1)
                                            {
                                                count += counts4[j].Length;
                                                for (int k = 0; k < ranger4.Length; k++)
                                                {
                                                    sb4.Append(removeSpace(lines[i].Substring(count + ranger4[k][0], ranger4[k][1] - ranger4[k][0])) + " ");
                                                }
                                                sb4.Append("\r\n");
                                            }
                                        }
                                        catch (Exception err)
                                        {
                                            Logger.WriteError(err);
                                        }
                                    }
                                    data.Add(new string[] { num.ToString(), sb4.ToString().Trim() });
                                    break;
                                }
                            }
                            break;

                        //5:5:num1:num2:num3 - step is not relevant anymore - cobbling the values found with f:s using these codes
                        case 5:
                            int count5 = int.Parse(line[2]);
                            int count52 = int.Parse(line[3]);
                            int count53 = int.Parse(line[4]);
                            string num51 = "-0.00";
                            string num52 = "-0.00";
                            string num53 = "000";
                            // The referenced rows must come from earlier rules. When several rows
                            // share a number, the last one wins. Rows "-1.25", "-0.50" and "90"
                            // give "-1.25-0.50x90", and missing parts keep the defaults above.
                            for (int i = 0; i < data.Count; i++)
                            {
                                if (data[i][0].Equals(count5.ToString()))
                                {
                                    num51 = data[i][1];
                                }
                                else if (data[i][0].Equals(count52.ToString()))
                                {
                                    num52 = data[i][1];
                                }
                                else if (data[i][0].Equals(count53.ToString()))
                                {
                                    num53 = data[i][1];
                                }
                            }
                            data.Add(new string[] { num.ToString(), num51 + num52 + "x" + num53 });
                            break;

                        //6:6: the filename is taken as section number #.  This is being used for the filename tg and pct
                        case 6:
                            // This is the path after latest-file resolution, not necessarily the
                            // one passed in.
                            data.Add(new string[] { num.ToString(), secfile });
                            break;

                        //7:7: is the file write date
                        case 7:
                            // This is a 12-hour clock time with no date, such as "02:05 PM". The
                            // AM/PM designator follows the current culture.
                            data.Add(new string[] { num.ToString(), File.GetLastWriteTime(secfile).ToString("hh:mm tt") });
                            break;

                        //8:8:num#1:num#2:num#3 - cobbles together three recorded values in f:s into one format
                        case 8:
                            int count81 = int.Parse(line[2]);
                            int count82 = int.Parse(line[3]);
                            int count83 = int.Parse(line[4]);
                            string num81 = "00.00";
                            string num82 = "00.00";
                            string num83 = "0";
                            // The last row with each number wins. With nothing found the result is
                            // "00.00/00.00@0".
                            for (int i = 0; i < data.Count; i++)
                            {
                                if (data[i][0].Equals(count81.ToString()))
                                {
                                    num81 = data[i][1];
                                }
                                else if (data[i][0].Equals(count82.ToString()))
                                {
                                    num82 = data[i][1];
                                }
                                else if (data[i][0].Equals(count83.ToString()))
                                {
                                    num83 = data[i][1];
                                }
                            }
                            data.Add(new string[] { num.ToString(), num81 + '/' + num82 + '@' + num83 });
                            break;
                            
                        //9:9:match:num:start-end - match is non-relevant, finds all matches and then takes range, the range repeats till there are no more matched lines
                        case 9:
                            string needle9 = line[2];
                            string[] counts9 = line[3].Split(' ');
                            string[] ranges9 = line[4].Split(' ');
                            int[][] ranger9 = new int[ranges9.Length][];
                            for (int i = 0; i < ranges9.Length; i++)
                            {
                                ranger9[i] = new int[2];
                                int comma = ranges9[i].IndexOf(',');
                                ranger9[i][0] = int.Parse(ranges9[i].Substring(1, comma - 1));
                                ranger9[i][1] = int.Parse(ranges9[i].Substring(comma + 1, ranges9[i].Length - comma - 2));
                            }

                            int found = secText.IndexOf(needle9);
                            if (found != -1)
                            {
                                StringBuilder sb9 = new StringBuilder();
                                for (int j = 0; j < counts9.Length; j++)
                                {
                                    try
                                    {
                                        // Markers are searched in order through the whole text.
                                        // Each search starts needle9.Length past the previous hit.
                                        // If needle9 is absent, no row is added.
                                        found = secText.IndexOf(counts9[j], found + needle9.Length);
                                        if (found != -1)
                                        {
                                            found += counts9[j].Length;
                                            for (int k = 0; k < ranger9.Length; k++)
                                            {
                                                sb9.Append(removeSpace(secText.Substring(found + ranger9[k][0], ranger9[k][1] - ranger9[k][0])) + " ");
                                            }
                                            // Line breaks between marker groups are added only
                                            // when there is more than one marker.
                                            if (counts9.Length > 1)
                                            {
                                                sb9.Append("\r\n");
                                            }
                                        }
                                    }
                                    catch (Exception err)
                                    {
                                        Logger.WriteError(err);
                                    }
                                }
                                data.Add(new string[] { num.ToString(), sb9.ToString().Trim() });
                            }
                            break;

                        //10:10:match:parts rejected:range:... matches section start lines, counts matches, only takes strings that match the criterea
                        case 10:
                            string firstMatchedWord = line[2];

                            string[] rejectWords = line[3].Split(' ');

                            string[] ranges10 = line[4].Split(' ');
                            int[][] ranger10 = new int[ranges10.Length][];
                            for (int i = 0; i < ranges10.Length; i++)
                            {
                                ranger10[i] = new int[2];
                                int comma = ranges10[i].IndexOf(',');
                                ranger10[i][0] = int.Parse(ranges10[i].Substring(1, comma - 1));
                                ranger10[i][1] = int.Parse(ranges10[i].Substring(comma + 1, ranges10[i].Length - comma - 2));
                            }

                            bool matched = false;
                            bool foundRecord10 = false;
                            StringBuilder sb10 = new StringBuilder();

                            for (int i = 0; i < lines.Length; i++)
                            {
                                // The break is checked before the current line is handled.
                                // Extraction therefore stops at the line after the first one that
                                // matched a word.
                                if (matched && foundRecord10 == true) //all done with reading file now!
                                    break;
                                // The start line must equal firstMatchedWord exactly. It is also
                                // tested against the words itself.
                                if (lines[i].Equals(firstMatchedWord))
                                {
                                    matched = true; //found the main beginning line
                                }

                                if (matched) //if i've got a start of line met, 
                                {
                                    for (int j = 0; j < rejectWords.Length; j++) //compare our rejection words against the current line
                                    {
                                        try
                                        {
                                            if (lines[i].StartsWith(rejectWords[j]))
                                            {
                                                foundRecord10 = true;
                                                for (int k = 0; k < ranger10.Length; k++) //for each of those selections, grab the lengths passed in
                                                {
                                                    int from = ranger10[k][0];
                                                    int to = ranger10[k][1];
                                                    // from and to are clipped to the line length. If
                                                    // from still ends up greater than to, Substring
                                                    // throws and the error is logged.
                                                    if (from > lines[i].Length)
                                                    {
                                                        from = lines[i].Length;
                                                    }
                                                    if (to > lines[i].Length)
                                                    {
                                                        to = lines[i].Length; //matchs new entry, the max # of character needed
                                                    }
                                                    sb10.Append(removeSpace(lines[i].Substring(from, to - from)) + " ");
                                                }
                                            }
                                        }
                                        catch (Exception err)
                                        {
                                            Logger.WriteError(err);
                                        }
                                    }
                                }               
                            }
                            // Once the start line was seen, a row is added even if no line matched
                            // a word. In that case the value is empty.
                            if (matched)
                                data.Add(new string[] { num.ToString(), sb10.ToString().Trim() });

                            break;


                        //11:11:match1:match2 - takes next word after both matches are made
                        case 11:
                            string needle111 = line[2];
                            string needle112 = line[3];
                            bool matchedNeedle11 = false;
                            for (int i = 0; i < lines.Length; i++)
                            {
                                // A line equal to needle111 arms the search, and it can never be
                                // the value line itself. The value is the rest of the next line
                                // that starts with needle112.
                                if (lines[i].Equals(needle111))
                                {
                                    matchedNeedle11 = true;
                                }
                                else if (matchedNeedle11 && (lines[i].StartsWith(needle112)))
                                {
                                    try
                                    {
                                        data.Add(new string[] { num.ToString(), removeSpace(lines[i].Substring(needle112.Length)) });
                                        break;
                                    }
                                    catch (Exception err)
                                    {
                                        Logger.WriteError(err);
                                    }
                                }
                            }
                            break;

                        //12:12:needle:from:to
                        case 12:
                            string needle121 = line[2];
                            int from121 = int.Parse(line[3]);
                            int to121 = int.Parse(line[4]);
                            int found1 = secText.IndexOf(needle121);
                            if (found1 == -1)
                            {
                                // Unlike most types, a missing needle still adds a row, with an
                                // empty value.
                                data.Add(new string[] { num.ToString(), "" });
                            }
                            else
                            {
                                // Offsets count from the end of the needle. If "AL" is found at
                                // 100 with from 3 and to 8, the value is Substring(105, 5).
                                data.Add(new string[] { num.ToString(), removeSpace(secText.Substring(found1 + needle121.Length + from121, to121 - from121)) });
                            }
                            break;

                        //13:13:no - no ignored characters can end characters, also no startig items
                        case 13:
                            string searchThrough13 = secText;
                            string[] needle13 = line[2].Split(' ');
                            for (int i = 0; i < needle13.Length; i++)
                            {
                                // Needles are split on spaces and the rule on colons. Escapes are
                                // the only way to search for spaces, colons, semicolons or line
                                // breaks.
                                needle13[i] = needle13[i].Replace("<enter>", "\n").Replace("<space>", " ").Replace("<semicolon>", ";").Replace("<colon>", ":").Replace("<return>", "\r");
                            }

                            string[] ranges13 = line[3].Split(' ');
                            int[][] ranger13 = new int[ranges13.Length][];
                            for (int i = 0; i < ranges13.Length; i++)
                            {
                                ranger13[i] = new int[2];
                                int comma = ranges13[i].IndexOf(',');
                                ranger13[i][0] = int.Parse(ranges13[i].Substring(1, comma - 1));
                                ranger13[i][1] = int.Parse(ranges13[i].Substring(comma + 1, ranges13[i].Length - comma - 2));
                            }

                            for (int i = 0; i < needle13.Length; i++)
                            {
                                // Each needle is searched only after the end of the previous one.
                                // Ranges are then offsets into the text that follows the last
                                // needle.
                                int found13 = searchThrough13.IndexOf(needle13[i]);
                                if (found13 == -1)
                                {
                                    searchThrough13 = "";
                                    break;
                                }
                                else
                                {
                                    searchThrough13 = searchThrough13.Substring(found13 + needle13[i].Length);
                                }
                            }
                            // No row is added when a needle is missing or nothing follows the last
                            // needle.
                            if (!searchThrough13.Equals(""))
                            {
                                StringBuilder sb134 = new StringBuilder();
                                try
                                {
                                    for (int k = 0; k < ranger13.Length; k++)
                                    {
                                        sb134.Append(removeSpace(searchThrough13.Substring(ranger13[k][0], ranger13[k][1] - ranger13[k][0])) + " ");
                                    }
                                }
                                catch (Exception err)
                                {
                                    Logger.WriteError(err);
                                }
                                // If a range fails, the values already gathered are still stored.
                                data.Add(new string[] { num.ToString(), sb134.ToString().Trim() });
                            }
                            break;

                        //14:14:num - takes the value recorded under num and converts it to a diopter
                        case 14:
                            string val = null;
                            // Only the first row with the number is used, unlike types 5 and 8. No
                            // row is added when the source row is missing.
                            for (int i = 0; i < data.Count; i++)
                            {
                                if (data[i][0].Equals(line[2]))
                                {
                                    val = data[i][1];
                                    break;
                                }
                            }
                            if (val != null)
                            {
                                val = MedComp.convertDiopter(val);
                                data.Add(new string[] { num.ToString(), val });
                            }
                            break;


                        //15:15:number:num:num:num... takes numbers and checks those indexes
                        case 15:
                            char[] splitChar15 = new char[2] { '\r', '\n' };
                            // Splitting on '\r' and '\n' separately turns each CRLF into an empty
                            // entry. For "A\r\nB" the result is "A", "", "B", so B is index 2.
                            // This index therefore does not match the lines array.
                            string textForBird15 = secText.Split(splitChar15)[int.Parse(line[2])];
                            string[] ranges15 = line[3].Split(' ');
                            StringBuilder sb15 = new StringBuilder();
                            for (int i = 0; i < ranges15.Length; i++)
                            {
                                int first15 = ranges15[i].IndexOf(',');
                                int from15 = int.Parse(ranges15[i].Substring(1, first15 - 1));
                                int to15 = int.Parse(ranges15[i].Substring(first15 + 1, ranges15[i].Length - first15 - 2));
                                // Ranges are joined with no separator and no space removal. Only
                                // the ends are trimmed, and one failing range drops the whole rule
                                // through the outer catch.
                                sb15.Append(textForBird15.Substring(from15, to15 - from15));
                            }
                            data.Add(new string[] { num.ToString(), sb15.ToString().Trim() });
                            break;
                        
                        //16:16:num - converts diopters, for instance at end of an autorefraction so that +1.50 +0.50 x15 shows the axis
                        case 16:
                            string val16 = null;
                            // Only the first row with the number is used, and no row is added when
                            // it is missing.
                            for (int i = 0; i < data.Count; i++)
                            {
                                if (data[i][0].Equals(line[2]))
                                {
                                    val16 = data[i][1];
                                    break;
                                }
                            }
                            if (val16 != null)
                            {
                                val16 = MedComp.convertPAxis(val16);
                                data.Add(new string[] { num.ToString(), val16 });
                            }
                            break;

                        //17:17:string1|string2|string3:#towardsstring - takes the line found # lines after all strings have been matched in order
                        case 17:
                            string[] needle17 = line[2].Split('|');
                            int ni17 = 0;
                            for (int i = 0; i < lines.Length; i++)
                            {
                                // Needles must equal whole lines in the given order. The value is
                                // the line that lies line[3] lines after the last match. An offset
                                // past the end adds nothing.
                                if (lines[i].Equals(needle17[ni17]))
                                {
                                    ni17++;
                                    
                                    if (ni17 == needle17.Length)
                                    {
                                        if (lines.Length > i + int.Parse(line[3]))
                                            data.Add(new string[] { num.ToString(), lines[i + int.Parse(line[3])] });
                                        break;
                                    }
                                }
                            }
                            break;

                        //18:18:linetogetlinenum - Takes the line itself because the line is all important 
                        case 18:
                            int wantedLine18 = -1;
                            // Line numbers are zero-based indexes into the split lines.
                            if (int.TryParse(line[2], out wantedLine18))
                                if (wantedLine18 < lines.Length)
                                    data.Add(new string[] { num.ToString(), lines[wantedLine18] });
                            break;

                        //19:19:lineNum:search:takethenth
                        case 19:
                            int wantedLine19 = -1;
                            if (int.TryParse(line[2], out wantedLine19))
                                if (wantedLine19 < lines.Length)
                                {
                                    string[] values19 = null;
                                    // A separator starting with "*" is a decimal character code,
                                    // because the rule's own colons rule out many literal
                                    // separators. "*9" splits on tab. Otherwise the text is used
                                    // as a literal separator.
                                    if (line[3].StartsWith("*"))
                                        values19 = lines[wantedLine19].Split((char)int.Parse(line[3].Substring(1)));
                                    else
                                        values19 = lines[wantedLine19].Split(new string[] { line[3] }, StringSplitOptions.None);

                                    int wantedValue19 = -1;
                                    // Field numbers are zero-based. An index past the last field
                                    // adds no row.
                                    if (int.TryParse(line[4], out wantedValue19) && wantedValue19 < values19.Length)
                                        data.Add(new string[] { num.ToString(), values19[wantedValue19] });
                                }
                            break;

                        //20:20:linenum - Takes a line and rounds it into a diopter sphere, cylinder or axis value
                        case 20:
                        case 21:
                        case 22:
                        case 23:
                        case 24:
                            int wantedLine20 = -1;
                            //First find that stat
                            if (int.TryParse(line[2], out wantedLine20))
                            {
                                if (wantedLine20 < lines.Length)
                                {
                                    decimal lastNum20 = new decimal();
                                    // If the line does not parse as a decimal under the current
                                    // culture, lastNum20 stays 0. A row built from that zero is
                                    // still added below.
                                    if (decimal.TryParse(lines[wantedLine20], out lastNum20))
                                    {
                                        if (type == 20 || type == 21)
                                        {
                                            // Types 20 and 21 round to the nearest quarter with
                                            // banker's rounding. 1.37 becomes 5.48 quarters, then
                                            // 5, then 1.25. 1.125 becomes 4.5 quarters, which
                                            // rounds to the even 4, giving 1.00.
                                            lastNum20 = Math.Round(lastNum20 * 4, MidpointRounding.ToEven) / 4;
                                        }
                                        else if (type == 22)
                                        {
                                            lastNum20 = Math.Round(lastNum20 * 100, MidpointRounding.ToEven) / 100;
                                        }
                                        else if (type == 23 || type == 24)
                                        {
                                            lastNum20 = Math.Round(lastNum20, MidpointRounding.ToEven);
                                        }
                                    }

                                    // Type 24 keeps the raw rounded decimal. Types 20 and 22
                                    // format it as Sphere, 21 as Cylinder, and 23 as Axis.
                                    data.Add(new string[] { num.ToString(),
                                        (type == 24) ? (lastNum20.ToString()) : MedComp.getFieldTypeData(((type == 20 || type == 22) ? MedComp.textFieldType.Sphere : (type == 21) ? MedComp.textFieldType.Cylinder : MedComp.textFieldType.Axis), lastNum20.ToString())
                                    });

                                }
                            }
                            break;
                    }
                }
                catch (Exception err)
                {
                    Logger.WriteError(err);
                }
            }
            try
            {
                // The reader is closed only after every rule has run, because types 6 and 7 still
                // use the path. Closing it first also lets the delete below succeed.
                sec.Close();
            }
            catch (Exception err)
            {
                Logger.WriteError(err);
            }

            if (delete)
            {
                try
                {
                    // The resolved path is deleted, which is the latest file when alwaysUseLatest
                    // is set.
                    File.Delete(secfile);
                }
                catch (Exception err)
                {
                    Logger.WriteError(err);
                    MessageBox.Show("Unable to delete file "+secfile);
                }
            }
            // There is one row per produced value, keyed by the rule's number as a string. Numbers
            // may repeat, and rules that found nothing leave no row.
            return data.ToArray();
        }

        /// <summary>
        /// method readFileXML handles the xml job from MedRec programs
        /// </summary>
        /// <param name="xmlfile">xmlfile is the path to the recording XML document</param>
        /// <param name="num">num is the max number of XML commands that could possibly be executed</param>
        /// <param name="tr">tr is text reader used to get the keys to the protocol</param>
        /// <returns>array of the sections</returns>
        private string[][] readFileXML(string xmlfile, int num, TextReader tr)
        {
            // Exactly num key lines are read. If the key file is shorter, the missing entries are
            // null.
            string[] sections = new string[num];
            for (int i = 0; i < num; i++)
            {
                sections[i] = tr.ReadLine(); //this gets the key from the key file for getVal
            }

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            TextReader tr1 = null;
            try
            {
                tr1 = new StreamReader(xmlfile);
                String xmlstring = tr1.ReadToEnd();
                doc.LoadXml(xmlstring);
            }
            catch (Exception err)
            {
                // On a load failure the document stays empty, so root below is null and is still
                // passed to getVal.
                Logger.WriteError(err);
            }
            finally
            {
                if (tr1 != null)
                {
                    tr1.Close();
                }
            }
            System.Xml.XmlElement root = doc.DocumentElement;

            List<string[]> data = new List<string[]>(); //use a string list to hold all the string[] found data

            // Rows are numbered from 1 to num. Every section gets a row, even when its value is
            // empty.
            for (int j = 1; j < sections.Length + 1; j++)
            {
                string[] line = new string[2];
                line[0] = j.ToString();
                line[1] = getVal(sections, j, root); //root contains all the XML found params
                data.Add(line); //creates a unique key
                
            }
            return data.ToArray();
        }
        #endregion

        /// <summary>
        /// event reDrawCL, when user click the CL contact lens tabs
        /// </summary>
        /// <param name="sender">sender is the object reDrawCL get called by</param>
        /// <param name="e">e is the argument EventArgs reDrawCL gets from the even</param>
        private void reDrawCL(object sender, EventArgs e)
        {
            if (sender is RadioButton)
            {
                // Radio buttons raise this for both unchecking and checking. Only the newly
                // checked one continues, so the work runs once.
                if (!((RadioButton)sender).Checked)
                    return;
            }
            // The @lock flag stops events raised while redrawing from re-entering. The finally
            // block always releases it.
            if (!@lock)
            {
                @lock = true;
                #region try
                try
                {
                    string tempCLdata = "";
                    // The import button is hidden on the first tab only.
                    ImportCLRX1.Visible = (tcCL.SelectedIndex != 0);
                    
                    if (sender == this.tcCL)
                    {
                        // Switching tabs resets both last-index values.
                        lastclindex1 = -1;
                        lastclindex2 = -1;
                    }

                    if (sender != null)
                    {
                        // The save runs before currentCLtab is updated, so it still sees the tab
                        // that was shown. A null sender means a direct call, and no save happens.
                        this.saveEditCLRX(false);
                    }

                    this.currentCLtab = tcCL.SelectedIndex;

                    // Each tab's data sits under its own element, "CL" plus the tab index, so tab
                    // 2 reads "CL2".
                    tempCLdata = CNIcomponent.getStrFromXML(editCLxml, "CL" + currentCLtab);

                    this.displayCL(tempCLdata,false);
                }
                catch (Exception err)
                { 
                    Logger.WriteError(err); 
                }
                #endregion
                finally
                {
                    @lock=false;
                }
            }
        }

        /// <summary>
        /// event reloadRecForProc, reloads the record-for-procedure list in comboBox2
        /// </summary>
        /// <param name="sender">sender is the object reloadRecForProc get called by</param>
        /// <param name="e">e is the argument EventArgs reloadRecForProc gets from the even</param>
        private void reloadRecForProc(object sender, EventArgs e)
        {
            comboBox2.Items.Clear();
            RecForProc[] rfp = this.admin.getRecForProcs();
            for (int i = 0; i < rfp.Length; i++)
            {
                comboBox2.Items.Add(rfp[i]);
            }
            // The blank entry is inserted after loading so it is always first, which allows no
            // selection.
            comboBox2.Items.Insert(0, "");
        }
  
        /// <summary>
        /// method removeField removes changing field when the user performaces a mouse double click
        /// </summary>
        /// <param name="sender">sender is the object removeField get called by</param>
        static void removeField(Control sender)
        {
            try
            {
                int index = 0;
                if (sender != null)
                {
                    // The parent is captured before removal, because Parent is cleared once the
                    // control is removed. reorder still needs the container.
                    Control tp = sender.Parent;
                    bool changes = false;
                    if (sender is Label)
                    {
                        Label label = (Label)sender;
                        // A label and its field share a name after the two-character prefix, so
                        // the partner is found by swapping that prefix.
                        string name = "mc" + label.Name.Substring(2);
                        Control par = label.Parent;
                        if (par == null)
                            return;
                        Control temp = MedComp.findItem(name, par);
                        if (temp != null)
                        {
                            changes = true;
                            par.Controls.Remove(temp);
                            string val = temp.Text;
                            temp.Dispose();
                            int from = val.IndexOf('(') + 1;
                            // The index is read as the integer between the first '(' and the
                            // following ')' in the partner's text.
                            index = int.Parse(val.Substring(from, val.IndexOf(')', from) - from));
                        }
                        par.Controls.Remove(label);
                        label.Dispose();
                    }
                    else if (sender is NORMETOTextBox)
                    {
                        changes = true;
                        string val = sender.Text;
                        index = int.Parse(val.Substring(val.IndexOf('(') + 1, val.IndexOf(')') - val.IndexOf('(') - 1));
                        NORMETOTextBox textbox = (NORMETOTextBox)sender;
                        string name = "lb" + ((Control)textbox).Name.Substring(2);
                        Control par = ((Control)textbox).Parent;
                        if (par == null)
                            return;
                        Control temp = MedComp.findItem(name, par);

                        par.Controls.Remove(temp);

                        par.Controls.Remove((Control)textbox);
                        temp.Dispose();
                        ((Component)textbox).Dispose();
                    }
                    else
                    {
                        // Removing a GroupBox leaves the numbering unchanged.
                        if (!(sender is GroupBox))
                            changes = true;
                        Control cont = (Control)sender;
                        index = cont.TabIndex;
                        Control par = cont.Parent;
                        if (par != null)
                        {
                            par.Controls.Remove(cont);
                            cont.Dispose();
                        }
                    }
                    if (changes)
                    {
                        // Fields above the removed index are shifted down to close the gap.
                        reorder(index, 0, tp, false);
                    }
                }
            }
            catch (Exception err)
            {
                Logger.WriteError(err);
            }
        }

        /// <summary>
        /// method removeSpace, Tool
        /// </summary>
        /// <param name="temp">temp is the string get passed in to remove space</param>
        /// <returns>string after spaces  been removed</returns>
        private string removeSpace(string temp)
        {
            StringBuilder sb = new StringBuilder();
            char[] data = temp.ToCharArray();
            for (int i = 0; i < data.Length; i++)
            {
                // Only spaces, CR and LF are removed. Tabs and other whitespace are kept.
                if ((data[i] != ' ') && (data[i] != '\r') && (data[i] != '\n'))
                {
                    sb.Append(data[i]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// method removeEditRecsSelected, removes all selections made
        /// </summary>
        /// <param name="num">num is the argument get passed</param>
        static void removeEditRecsSelected(int num)
        {
            Control c = editRecsSelectedFields[num];
            int backColor = FieldPage.getBackColor(c);
            // A stored back color of 0 means none, so the system control color is used instead.
            if (backColor != 0)
            {
                c.BackColor = Color.FromArgb(backColor);
            }
            else
            {
                c.BackColor = Color.FromKnownColor(KnownColor.Control);
            }
            // The entry is fetched by position but removed by reference.
            editRecsSelectedFields.Remove(c);
        }

        /// <summary>
        /// method reorder, changes the tap index for text boxes after matches for the second time
        /// </summary>
        /// <param name="num">num is the origin match tab index</param>
        /// <param name="origin">origin is the target match tab index</param>
        /// <param name="tp">tp is the UI object that hosts controls to be reordered</param>
        /// <param name="change">change is checking whether the object has moved or not</param>
        static void reorder(int num, int origin, Control tp, bool change)
        {
            // The changing flag guards against re-entry, since altering TabIndex or Text can raise
            // events that call back into reorder.
            if (!changing)
            {
                changing = true;
                for (int i = 0; i < tp.Controls.Count; i++)
                {
                    Control newText = tp.Controls[i];
                    // Only text boxes are renumbered, and labels keep their tab indexes.
                    if (newText is TextBox)
                    {
                        int index = newText.TabIndex;
                        int backColor = FieldPage.getBackColor(newText);
                        if (change)
                        {
                            int newTab = 0;
                            // This is true only for tab indexes between origin and num inclusive.
                            // Moving 5 to 2 maps 5→2, 2→3, 3→4 and 4→5. Moving 2 to 5 maps 2→5,
                            // 3→2, 4→3 and 5→4.
                            if ((index >= origin || index >= num) && (index <= origin || !(index > num)))
                            {
                                if (index == origin)
                                {
                                    newTab = num;
                                }
                                else if (index < origin && !(index < num))
                                {
                                    newTab = index + 1;
                                }
                                else if (index > origin && !(index > num))
                                {
                                    newTab = index - 1;
                                }
                                newText.TabIndex = newTab;
                                // The text format is "index   (name from its fourth character)",
                                // with " [color]" added when a back color is stored, for example
                                // "7   (xyz)".
                                newText.Text = newTab + "   (" + newText.Name.Substring(3) + ")";
                                if (backColor != 0)
                                {
                                    newText.Text = newText.Text + " [" + backColor + ']';
                                }
                            }
                        }
                        else if (index > num)
                        {
                            index -= 1;
                            newText.TabIndex = index;
                            newText.Text = index + "   (" + newText.Name.Substring(3) + ")";
                            if (backColor != 0)
                            {
                                newText.Text = newText.Text + " [" + backColor + ']';
                            }
                        }
                    }
                }
                changing = false;
            }
        }

        /// <summary>
        /// method resetField, clears all EditREC form fileds
        /// </summary>
        /// <param name="c">c is the formfield to reset</param>
        void resetField(Control c)
        {
            Control par = c.Parent;
            // Setting 0 clears the stored color. removeEditRecsSelected and reorder treat that
            // value as none.
            FieldPage.setBackColor(c, 0); ;
            if (par != null)
            {
                c.BackColor = par.BackColor;
                c.ForeColor = par.ForeColor;
            }

            if (c is TextBox)
            {
                c.Font = FieldPage.DefaultFieldFont;
                c.ForeColor = FieldPage.DefaultTxtForeColor;
            }
            else
            {
                c.Font = FieldPage.DefaultLabelFont;
                c.ForeColor = FieldPage.DefaultLabelForeColor;
            }
        }

        /// <summary>
        /// method runButtonCommands, the wrapper for running button commands after clicking custom buttons
        /// </summary>
        /// <param name="vals">vals is the commands from event button get passed to run</param>
        /// <param name="index">index is the text box index calls this method from</param>
        /// <param name="pMedRecDate">pMedRecDate is the passed-in recording date</param>
        private void runButtonCommands(string[] vals, int index, DateTime? pMedRecDate)
        {
            int? resultLinkRow = null;
            // Called with no target link or row, and the result row is discarded.
            runButtonCommands(vals, index, pMedRecDate, null, null, ref resultLinkRow);
        }

        /// <summary>
        /// method runButtonCommands, the wrapper for running button commands after clicking custom buttons
        /// </summary>
        /// <param name="vals">vals is the commands from event button get passed to run</param>
        /// <param name="index">index is the text box index calls this method from</param>
        /// <param name="pMedRecDate">pMedRecDate is the passed-in recording date</param>
        /// <param name="targetLinkRow">targetLinkRow is the target row</param>
        /// <param name="resultLinkRow">resultLinkRow is the result row</param>
        private void runButtonCommands(string[] vals, int index, DateTime? pMedRecDate, int? targetLinkRow, ref int? resultLinkRow)
        {
            // Called with no target link.
            runButtonCommands(vals, index, pMedRecDate, null, targetLinkRow, ref resultLinkRow);
        }

        /// <summary>
        /// method runButtonCommands, the wrapper for running button commands after clicking custom buttons
        /// </summary>
        /// <param name="vals">vals is the commands from event button get passed to run</param>
        /// <param name="index">index is the text box index calls this method from</param>
        /// <param name="pMedRecDate">pMedRecDate is the passed-in recording date</param>
        /// <param name="targetLink">targetLink is the target link</param>
        /// <param name="targetLinkRow">targetLinkRow is the target row</param>
        private void runButtonCommands(string[] vals, int index, DateTime? pMedRecDate, int? targetLink, int? targetLinkRow)
        {
            int? resultLinkRow = null;
            // The result row is discarded.
            runButtonCommands(vals, index, pMedRecDate, targetLink, targetLinkRow, ref resultLinkRow);
        }
    }
}
