/*
 * Turns a pipe-delimited response into a list of name/value pairs, parsing once in the constructor
 * and exposing the result through ParsedData. Plain fields are split on pipes. Fields found by
 * known tag names are cut off and sliced separately first, so pipes or equals signs inside their
 * values survive. findData then looks up a single pair in any such list.
 */
using System;
using System.Collections.Generic;

namespace NORMETO.VSP
{
    public class ResponseParser
    {
        /// <summary>
        /// Stays null when the constructor receives a null or empty string, so callers must check
        /// it before iterating.
        /// </summary>
        private List<VSPNameValue> _parsedDate;

        public List<VSPNameValue> ParsedData
        {
            get { return _parsedDate; }
            private set { _parsedDate = value; }
        }

        public ResponseParser(string responseText)
        {
            ParseData(responseText);
        }

        /// <summary>
        /// Returns the first position of each known tag that occurs, sorted ascending. If none
        /// occurs, the list holds a single -1, so element 0 can always be read.
        /// </summary>
        private List<int> getHTMLindex(string response)
        {
            var tags = new string[] { "WVSShtml", "WVPShtml", "PSpl", "PRhtml", "PHhtml", "PChtml", "DSpl" };
            var htmlIndex = new List<int>();
            foreach (var tag in tags)
            {
                var index = response.IndexOf(tag);
                if (index < 0)
                {
                    continue;
                }
                else
                {
                    htmlIndex.Add(index);
                }
            }
            if (htmlIndex.Count == 0)
            {
                htmlIndex.Add(-1);
                return htmlIndex;
            }
            else
            {
                htmlIndex.Sort();
                return htmlIndex;
            }
        }

        private string addHTMLvalues(string data, List<int> indexNumbers)
        {
            var value = data.Substring(0, indexNumbers[0]);
            var htmlValues = new string[indexNumbers.Count];
            for (int i = 0; i < indexNumbers.Count; i++)
            {
                if ((i + 1) <= indexNumbers.Count)
                    htmlValues[i] = data.Substring(indexNumbers[i], indexNumbers[i + 1]);
                else
                    htmlValues[i] = data.Substring(indexNumbers[i]);

                var val = htmlValues[i].IndexOf('=');
                if (val < htmlValues[i].Length - 1)
                {
                    var setData = new string[]
                    {
                        htmlValues[i].Substring(0, val),
                        htmlValues[i].Substring(val + 1, htmlValues[i].Length - val - 1)
                    };
                    if (setData.Length == 2)
                    {
                        ParsedData.Add(new VSPNameValue(setData[0], setData[1]));
                    }
                }
            }
            return value;
        }

        private void ParseData(string responseText)
        {
            if (string.IsNullOrEmpty(responseText))
            {
                return;
            }
            ParsedData = new List<VSPNameValue>();
            var htmlData = string.Empty;
            var htmlIndex = getHTMLindex(responseText);
            // Only a tag found after position 0 splits the text. With no tag (-1), or a tag at the
            // very start, the whole text goes through the pipe split.
            if (htmlIndex[0] > 0)
            {
                htmlData = responseText.Substring(htmlIndex[0]);
                responseText = responseText.Substring(0, htmlIndex[0]);
            }
            var parts = responseText.Split(new char[] { '|' });
            if (parts.Length == 0)
            {
                return;
            }
            foreach (var part in parts)
            {
                var val = part.IndexOf('=');
                // A pair is kept only if its '=' is not the last character, so a field such as
                // "Msg=" with an empty value is dropped. "A=0000" gives name "A" and value "0000".
                if (val < part.Length - 1)
                {
                    var setData = new string[]
                    {
                        part.Substring(0, val),
                        part.Substring(val + 1, part.Length - val - 1)
                    };
                    if (setData.Length == 2)
                    {
                        ParsedData.Add(new VSPNameValue(setData[0], setData[1]));
                    }
                }
            }
            if (htmlData != string.Empty)
            {
                var htmlValues = new string[htmlIndex.Count];
                // Indices are recomputed relative to the cut-off tagged text, so its first tag now
                // sits at 0.
                htmlIndex = getHTMLindex(htmlData);
                for (int i = 0; i < htmlIndex.Count; i++)
                {

                    // Any exception while slicing a segment is swallowed, and that segment is
                    // simply left out of ParsedData.
                    try{
                        // Each segment runs from its tag to one character before the next tag,
                        // which drops the separating pipe. Example: "PSpl=abc|DSpl=x" has tags at
                        // 0 and 9, giving "PSpl=abc" (length 9-0-1) and then "DSpl=x" to the end.
                        // Splitting at the first '=' keeps any later pipes and equals signs inside
                        // the value.
                        if (i < htmlIndex.Count - 1) htmlValues[i] = htmlData.Substring(htmlIndex[i], htmlIndex[i + 1] - htmlIndex[i] - 1);
                        else htmlValues[i] = htmlData.Substring(htmlIndex[i]);

                        var val = htmlValues[i].IndexOf('=');
                        if (val < htmlValues[i].Length - 1)
                        {
                            var setData = new string[]
                            {
                        htmlValues[i].Substring(0, val),
                        htmlValues[i].Substring(val + 1, htmlValues[i].Length - val - 1)
                            };
                            if (setData.Length == 2)
                            {
                                ParsedData.Add(new VSPNameValue(setData[0], setData[1]));
                            }
                        }
                    }
                    catch(Exception) { }
                }

            }
        }

        /// <summary>
        /// Returns the first pair whose Name matches exactly (ordinal, case-sensitive), or null
        /// when the list is null, empty or has no match.
        /// </summary>
        public static VSPNameValue findData(List<VSPNameValue> data, string name)
        {
            VSPNameValue result = null;
            if (data != null && data.Count > 0)
            {
                result = data.Find(value => value.Name == name);
            }
            return result;
        }
    }
}
