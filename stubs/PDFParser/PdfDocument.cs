// Stand-in for the PDFParser library: reads a PDF file's pages (the page tree's Kids in order) and splits each
// page's content streams (uncompressed or FlateDecode) into operands and operators. No object streams, no encryption.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;

namespace PDFParser
{
    /// <summary>The content-stream operators the code tells apart; every other operator is Other.</summary>
    public enum Operator
    {
        Other,
        MoveTo,   // m
        Re,       // re
        q,        // q
        Q,        // Q
        BT,       // BT
        ET,       // ET
        Tj,       // Tj
        Tw,       // Tw
        Tm,       // Tm
        Tz,       // Tz
        T_L       // ' (next line, then show the string)
    }

    /// <summary>One token of a content stream: an operand (number, string, name, array, dictionary), an operator or an inline image.</summary>
    public class PdfBase
    {
        private readonly string text;
        private readonly bool isOperator;
        private readonly bool isInlineImage;

        internal PdfBase(string text, bool isOperator, bool isInlineImage)
        {
            this.text = text;
            this.isOperator = isOperator;
            this.isInlineImage = isInlineImage;
        }

        public bool IsOperator { get { return isOperator; } }
        public bool IsInlineImage { get { return isInlineImage; } }

        public Operator ToOperator
        {
            get
            {
                if (!isOperator) return Operator.Other;
                switch (text)
                {
                    case "m": return Operator.MoveTo;
                    case "re": return Operator.Re;
                    case "q": return Operator.q;
                    case "Q": return Operator.Q;
                    case "BT": return Operator.BT;
                    case "ET": return Operator.ET;
                    case "Tj": return Operator.Tj;
                    case "Tw": return Operator.Tw;
                    case "Tm": return Operator.Tm;
                    case "Tz": return Operator.Tz;
                    case "'": return Operator.T_L;
                    default: return Operator.Other;
                }
            }
        }

        /// <summary>The operand as a number (0 when it is none).</summary>
        public double ToNumber
        {
            get
            {
                double d;
                return double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? d : 0;
            }
        }

        /// <summary>The token as written; a string keeps its delimiters, e.g. "(Doctor: A B)".</summary>
        public override string ToString() { return text; }
    }

    /// <summary>A page object of the file.</summary>
    public class PdfIndirectObject
    {
        private readonly List<byte[]> contents;

        internal PdfIndirectObject(List<byte[]> contents) { this.contents = contents; }

        /// <summary>The page's content streams as one run of tokens.</summary>
        public List<PdfBase> getPageContents()
        {
            List<PdfBase> tokens = new List<PdfBase>();
            foreach (byte[] c in contents)
                Tokenize(Encoding.GetEncoding(28591).GetString(c), tokens);
            return tokens;
        }

        private static void Tokenize(string s, List<PdfBase> tokens)
        {
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '%') { while (i < s.Length && s[i] != '\n' && s[i] != '\r') i++; continue; }
                int start = i;
                if (c == '(')
                {
                    int depth = 0;
                    for (; i < s.Length; i++)
                    {
                        if (s[i] == '\\') { i++; continue; }
                        if (s[i] == '(') depth++;
                        else if (s[i] == ')' && --depth == 0) { i++; break; }
                    }
                    tokens.Add(new PdfBase(s.Substring(start, i - start), false, false));
                }
                else if (c == '<' && i + 1 < s.Length && s[i + 1] == '<')
                {
                    int end = s.IndexOf(">>", i, StringComparison.Ordinal);
                    i = end < 0 ? s.Length : end + 2;
                    tokens.Add(new PdfBase(s.Substring(start, i - start), false, false));
                }
                else if (c == '<' || c == '[')
                {
                    int end = s.IndexOf(c == '<' ? '>' : ']', i);
                    i = end < 0 ? s.Length : end + 1;
                    tokens.Add(new PdfBase(s.Substring(start, i - start), false, false));
                }
                else if (c == '\'' || c == '"')
                {
                    i++;
                    tokens.Add(new PdfBase(c.ToString(), true, false));
                }
                else
                {
                    i++;
                    while (i < s.Length && !char.IsWhiteSpace(s[i]) && "()<>[]{}/%'\"".IndexOf(s[i]) < 0) i++;
                    string word = s.Substring(start, i - start);
                    bool operand = word[0] == '/' || word[0] == '-' || word[0] == '+' || word[0] == '.' || char.IsDigit(word[0])
                        || word == "true" || word == "false" || word == "null";
                    if (word == "BI")
                    {
                        // An inline image runs to its EI: one token.
                        int end = s.IndexOf("EI", i, StringComparison.Ordinal);
                        i = end < 0 ? s.Length : end + 2;
                        tokens.Add(new PdfBase(s.Substring(start, i - start), false, true));
                    }
                    else tokens.Add(new PdfBase(word, !operand, false));
                }
            }
        }
    }

    public class PdfDocument
    {
        private readonly List<PdfIndirectObject> pages = new List<PdfIndirectObject>();

        /// <summary>The pages in the order of the page tree.</summary>
        public PdfIndirectObject[] PagesArray { get { return pages.ToArray(); } }

        /// <summary>Reads the file's pages; false when it is no PDF or cannot be read.</summary>
        public bool ReadPdfFile(string fileName)
        {
            pages.Clear();
            byte[] bytes;
            try { bytes = File.ReadAllBytes(fileName); }
            catch (Exception) { return false; }
            string text = Encoding.GetEncoding(28591).GetString(bytes);
            if (!text.StartsWith("%PDF")) return false;

            Dictionary<int, string> objects = new Dictionary<int, string>();
            Dictionary<int, byte[]> streams = new Dictionary<int, byte[]>();
            foreach (Match m in Regex.Matches(text, @"(\d+)\s+\d+\s+obj\b(.*?)\bendobj", RegexOptions.Singleline))
            {
                int num = int.Parse(m.Groups[1].Value);
                string body = m.Groups[2].Value;
                int s = body.IndexOf("stream", StringComparison.Ordinal);
                if (s >= 0)
                {
                    int dataStart = s + 6;
                    if (dataStart < body.Length && body[dataStart] == '\r') dataStart++;
                    if (dataStart < body.Length && body[dataStart] == '\n') dataStart++;
                    int dataEnd = body.LastIndexOf("endstream", StringComparison.Ordinal);
                    if (dataEnd < dataStart) dataEnd = body.Length;
                    byte[] data = Encoding.GetEncoding(28591).GetBytes(body.Substring(dataStart, dataEnd - dataStart));
                    string dict = body.Substring(0, s);
                    if (dict.Contains("/FlateDecode")) data = Inflate(data);
                    streams[num] = data;
                    body = dict;
                }
                objects[num] = body;
            }

            // The page tree from its root (the Pages object without a Parent); the file's order when there is none.
            List<int> order = new List<int>();
            foreach (KeyValuePair<int, string> o in objects)
                if (Regex.IsMatch(o.Value, @"/Type\s*/Pages\b") && !o.Value.Contains("/Parent"))
                    Walk(o.Key, objects, order, 0);
            if (order.Count == 0)
                foreach (KeyValuePair<int, string> o in objects)
                    if (Regex.IsMatch(o.Value, @"/Type\s*/Page\b")) order.Add(o.Key);

            foreach (int p in order)
            {
                List<byte[]> contents = new List<byte[]>();
                Match c = Regex.Match(objects[p], @"/Contents\s*(\[[^\]]*\]|\d+\s+\d+\s+R)");
                if (c.Success)
                    foreach (Match r in Regex.Matches(c.Groups[1].Value, @"(\d+)\s+\d+\s+R"))
                    {
                        byte[] data;
                        if (streams.TryGetValue(int.Parse(r.Groups[1].Value), out data)) contents.Add(data);
                    }
                pages.Add(new PdfIndirectObject(contents));
            }
            return true;
        }

        private static void Walk(int num, Dictionary<int, string> objects, List<int> order, int depth)
        {
            string body;
            if (depth > 32 || !objects.TryGetValue(num, out body)) return;
            if (Regex.IsMatch(body, @"/Type\s*/Page\b")) { order.Add(num); return; }
            Match kids = Regex.Match(body, @"/Kids\s*\[([^\]]*)\]");
            if (kids.Success)
                foreach (Match r in Regex.Matches(kids.Groups[1].Value, @"(\d+)\s+\d+\s+R"))
                    Walk(int.Parse(r.Groups[1].Value), objects, order, depth + 1);
        }

        private static byte[] Inflate(byte[] data)
        {
            try
            {
                // A zlib stream: two header bytes, then deflate data.
                using (MemoryStream input = new MemoryStream(data, 2, Math.Max(0, data.Length - 2)))
                using (DeflateStream z = new DeflateStream(input, CompressionMode.Decompress))
                using (MemoryStream output = new MemoryStream())
                {
                    z.CopyTo(output);
                    return output.ToArray();
                }
            }
            catch (Exception) { return new byte[0]; }
        }
    }
}
