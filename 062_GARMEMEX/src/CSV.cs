//Disable warning: Field 'field' is never assigned to, and will always have its default value null.
//Disable warning: 1591 = Missing XML comment for publicly visible type or member (makes my code unreadable with comments)
#pragma warning disable RECS0108, 0169, RECS0119, 1591

using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace GARMEMEX
{
	/// <summary>
	/// Parses delimited text into string arrays or DataTables, and writes a DataTable back out as
	/// tab-separated text; both the char and the string parsers split first and then rejoin pieces
	/// that sit inside a quote or grouper.
	/// </summary>
	public class CSV
	{
        #region readCSV
        /// <summary>
        /// Shorthand for comma-separated parsing with double quotes as the only grouping character.
        /// </summary>
        public static string[] readCSV(string line)
        {
            return readCSV(line, false, ',');
        }
        /// <summary>
        /// Splits on sep, then glues split pieces back together when a field opened with a double
        /// quote. For example, a,"b,c",d splits into a, "b, c", d; the second piece opens a quote,
        /// so the loop below appends ",c" minus its quote and yields a, b,c, d. Doubled quotes
        /// inside a field are kept as written, not reduced to one.
        /// </summary>
        public static string[] readCSV(string line, bool ignoreQuotes, char sep)
        {
            // A null line yields an empty array instead of throwing on Split.
            if (line == null) return new string[] { };
            List<string> parts = new List<string>();
            string[] tParts = line.Split(sep);
            for (int i = 0; i < tParts.Length; i++)
            {
                if (tParts[i].StartsWith("\""))
                {
                    // A bare "" piece is an empty quoted field.
                    if (string.Equals(tParts[i], "\"\"")) parts.Add("");
                    else
                    {
                        StringBuilder builder = new StringBuilder();
                        if (tParts[i].Length > 1)
                        {
                            // A piece that closes its own quote (ends in one quote, or in three so
                            // that the last one closes) is a whole field, so both outer characters
                            // are cut off.
                            if (tParts[i].EndsWith("\"\"\"") || (tParts[i].EndsWith("\"") && !tParts[i].EndsWith("\"\"")))
                            {
                                parts.Add(tParts[i].Substring(1, tParts[i].Length - 2).Trim());
                                continue;
                            }
                            builder.Append(tParts[i].Substring(1));
                            // The opening piece is consumed here, so the loop starts on the next
                            // piece.
                            i++;
                        }
                        // Keeps joining pieces while they end without a quote or with an escaped
                        // pair, putting back the separator that Split removed.
                        while (tParts.Length > i && ((tParts[i].EndsWith("\"\"") && !tParts[i].EndsWith("\"\"\"")) || !tParts[i].EndsWith("\"")))
                        {
                            builder.Append(sep).Append(tParts[i]);
                            i++;
                        }
                        // The closing piece loses its final quote; only then is the gathered field
                        // added.
                        if (tParts.Length > i && tParts[i].EndsWith("\""))
                        {
                            builder.Append(sep).Append(tParts[i].Substring(0, tParts[i].Length - 1));
                            parts.Add(builder.ToString().Trim());
                        }
                    }
                }
                else
                {
                    parts.Add(tParts[i].Trim());
                }
            }
            return parts.ToArray();
        }
        /// <summary>
        /// Reads a file with error prompts enabled and no caller-supplied tracker.
        /// </summary>
        public static DataTable readCSV(string filename, string sep, string grouper, bool firstLineNames)
        {
            NORMETOErrorTracker tracker = null;
            return readCSV(filename, sep, grouper, firstLineNames, true, ref tracker);
        }
        public static DataTable readCSV(string filename, string sep, string grouper, bool firstLineNames, bool errorPrompt, ref NORMETOErrorTracker errorTracker)
        {
            try
            {
                // The whole file is loaded at once, so every line is parsed from memory.
                string[] lines = File.ReadAllLines(filename);
                return readCSV(lines, sep, grouper, firstLineNames, errorPrompt, ref errorTracker);
            }
            catch (Exception ex)
            {
                StringBuilder sb = new StringBuilder();
                // The added hint matches the exception's message text, so it only appears when
                // that message is in English.
                if (ex.Message.Contains("process cannot access the file") && ex.Message.Contains("because it is being used by another process"))
                {
                    sb.Append("Can't read the file ").Append(filename).Append(" because another program currently has exclusive access to it (i.e. Microsoft Excel).")
                        .Append(Environment.NewLine).Append("Close the suspected program and try again.").Append(Environment.NewLine);
                }
                sb.Append("GARMEMEX.CSV.readCSV(...): Error: Exception: ").Append(ex.Message);
                if (ex.InnerException != null) sb.Append(", InnerException: ").Append(ex.InnerException.Message);
                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);
            }
            // Any read or parse failure returns an empty table, after the message is passed to the
            // tracker.
            return new DataTable();
        }
        public static DataTable readCSV(string[] lines, string sep, string grouper, bool firstLineNames)
        {
            NORMETOErrorTracker errTracker = null;
            return readCSV(lines, sep, grouper, firstLineNames, true, ref errTracker);
        }
        /// <summary>
        /// Builds a table from already split lines using the string-separator parser.
        /// </summary>
        public static DataTable readCSV(string[] lines, string sep, string grouper, bool firstLineNames, bool errorPrompt, ref NORMETOErrorTracker errorTracker)
        {
            string[] attempCSVParts = null;
            int linenum = 0;
            try
            {
                DataTable dt = new DataTable();
                for (int n = 0; n < lines.Length; n++)
                {
                    linenum = n;
                    string[] parts = readCSV(lines[n], false, sep, grouper);
                    attempCSVParts = parts;
                    // One field usually means the separator did not match. From this line on,
                    // quote becomes the separator and comma the grouper, because the reassigned
                    // parameters persist for every later line.
                    if (parts.Length == 1) // Wrong format needs to be conversion
                    {
                        grouper = ",";
                        sep = "\"";
                        parts = readCSV(lines[n], false, sep, grouper);
                    }
                    if (n == 0)
                    {
                        if (firstLineNames) // Setup Columns on 1st Line
                        {
                            for (int x = 0; x < parts.Length; x++) dt.Columns.Add(parts[x]);
                        }
                        else
                        {
                            for (int x = 0; x < parts.Length; x++) dt.Columns.Add();
                            dt.Rows.Add(parts);
                        }
                    }
                    else
                    {
                        // DataRowCollection.Add throws when a row has more values than there are
                        // columns, so a longer later line turns the whole result into an empty
                        // table via the catch.
                        dt.Rows.Add(parts);
                    }
                }
                return dt;
            }
            catch (Exception ex)
            {
                StringBuilder sb = new StringBuilder("GARMEMEX.CSV.readCSV(...): Error: Exception: ").Append(ex.Message);
                if (ex.InnerException != null) sb.Append(", InnerException: ").Append(ex.InnerException.Message);
                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);
                // The message box is shown only when the app runs from the IDE and the caller
                // asked for prompts; otherwise the error goes only to the tracker.
                if (RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.IDE) & errorPrompt) CustomMessageBox.ShowBox("Error", ex.Message);
            }
            return new DataTable();
        }
        /// <summary>
        /// Works like the char parser, but sep and grouper may be longer strings. It peeks ahead
        /// with lokAhead instead of moving i, and reduces doubled groupers to one. For example,
        /// with sep "," and grouper a double quote, x,"a,b",y gives x, a,b, y.
        /// </summary>
        public static string[] readCSV(string line, bool ignoreQuotes, string sep, string grouper)
        {
            List<string> parts = new List<string>();
            string[] tParts = line.Split(new string[] { sep }, StringSplitOptions.None);
            for (int i = 0; i < tParts.Length; i++)
            {
                // A null grouper turns off grouping, so every piece is trimmed and kept as is.
                if (grouper != null && tParts[i].StartsWith(grouper))
                {
                    int lokAhead = 1;
                    StringBuilder builder = new StringBuilder();
                    if (string.Equals(tParts[i], grouper + grouper)) parts.Add("");
                    else
                    {
                        if (tParts[i].Length > 1)
                        {
                            // Self-closing test, the same as in the char version but built from
                            // grouper strings.
                            if (tParts[i].EndsWith(grouper + grouper + grouper) || (tParts[i].EndsWith(grouper) && !tParts[i].EndsWith(grouper + grouper)))
                            {
                                parts.Add(tParts[i].Substring(1, tParts[i].Length - grouper.Length - 1).Trim());
                                continue;
                            }
                            // Substring(1) drops one character, which is the whole opener only
                            // when grouper is one character long.
                            builder.Append(tParts[i].Substring(1));
                        }
                        while (tParts.Length > i + lokAhead && ((tParts[i + lokAhead].EndsWith(grouper + grouper) && !tParts[i + lokAhead].EndsWith(grouper + grouper + grouper)) || !tParts[i + lokAhead].EndsWith(grouper)))
                        {
                            builder.Append(new StringBuilder().Append(sep).Append(tParts[i + lokAhead]).ToString());
                            lokAhead++;
                        }
                        // The separator between the last gathered piece and the closing piece is
                        // put back here, before that closing piece is appended.
                        builder.Append(sep);
                        if (tParts.Length > i + lokAhead)
                        {
                            builder.Append(tParts[i + lokAhead].Substring(0, tParts[i + lokAhead].Length - 1));
                            parts.Add(builder.ToString().Replace(grouper + grouper, grouper).Trim());
                            // Skips the pieces that were merged so the for loop resumes after the
                            // closing piece.
                            i += lokAhead;
                        }
                    }
                }
                else
                {
                    parts.Add(tParts[i].Trim());
                }
            }
            return parts.ToArray();
        }
        #endregion
        /// <summary>
        /// Writes tab-separated text with "\n" line ends and overwrites any existing file; the name
        /// says CSV, but no quoting or commas are used.
        /// </summary>
        public static void toCSV(DataTable dtDataTable, string strFilePath)
        {
            using (StreamWriter sw = new StreamWriter(strFilePath, false))
            {
                //headers  
                for (int i = 0; i < dtDataTable.Columns.Count; i++)
                {
                    // Each header cell is the DataColumn converted to text.
                    sw.Write(dtDataTable.Columns[i]);
                    if (i < dtDataTable.Columns.Count - 1)
                    {
                        sw.Write("\t");
                    }
                }
                sw.Write("\n");
                foreach (DataRow dr in dtDataTable.Rows)
                {
                    for (int i = 0; i < dtDataTable.Columns.Count; i++)
                    {
                        // DBNull cells write nothing but still get their tab, so columns stay
                        // aligned.
                        if (!Convert.IsDBNull(dr[i]))
                        {
                            object obj = dr[i];
                            string val = null;
                            // Null values skip writing; byte arrays go through the shared
                            // converter instead of ToString.
                            if (obj is object)
                            {
                                if (obj is byte[]) val = VelteRix.BasicUtilities.ByteArrayToStr((byte[])obj);
                                else val = obj.ToString();
                            }
                            if(val != null)
                            {
                                // Tabs and line breaks inside a value would add fields or rows.
                                // "\r\n" is replaced before the single characters so it becomes
                                // one space, not two.
                                val = val.Replace("\t", " "); //Change Tabs to Spaces so nothing breaks
                                val = val.Replace("\r\n", " ");
                                val = val.Replace("\r", " ");
                                val = val.Replace("\n", " ");
                                sw.Write(val);
                            }
                        }
                        if (i < dtDataTable.Columns.Count - 1)
                        {
                            sw.Write("\t");
                        }
                    }
                    sw.Write("\n");
                }
                // The using block also disposes the writer; Close here just flushes earlier.
                sw.Close();
            }
        }
    }
}
