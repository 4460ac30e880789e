// Stand-in for the PDFParser library: only the members the code calls, handed on to PdfPig (it reads the pages and their content-stream operations).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Graphics.Operations;
using UglyToad.PdfPig.Tokenization.Scanner;
using UglyToad.PdfPig.Tokens;

namespace PDFParser
{
    /// <summary>The content-stream operators the code tells apart; every other operator is Other.</summary>
    public enum Operator { Other, MoveTo, Re, q, Q, BT, ET, Tj, Tw, Tm, Tz, T_L /* ' */ }

    /// <summary>One token of a content stream: an operand, an operator or an inline image.</summary>
    public class PdfBase
    {
        private readonly string text;
        internal PdfBase(string text, bool isOperator, bool isInlineImage) { this.text = text; IsOperator = isOperator; IsInlineImage = isInlineImage; }

        public bool IsOperator { get; }
        public bool IsInlineImage { get; }

        public Operator ToOperator
        {
            get
            {
                int i = IsOperator ? System.Array.IndexOf(new[] { "m", "re", "q", "Q", "BT", "ET", "Tj", "Tw", "Tm", "Tz", "'" }, text) : -1;
                return (Operator)(i + 1);
            }
        }

        /// <summary>The operand as a number (0 when it is none).</summary>
        public double ToNumber { get { double d; return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0; } }

        /// <summary>The token as written; a string keeps its delimiters, e.g. "(Doctor: A B)".</summary>
        public override string ToString() { return text; }
    }

    /// <summary>A page of the file.</summary>
    public class PdfIndirectObject
    {
        private readonly IReadOnlyList<IGraphicsStateOperation> operations;
        internal PdfIndirectObject(IReadOnlyList<IGraphicsStateOperation> operations) { this.operations = operations; }

        /// <summary>The page's operations as one run of tokens: each operation's operands, then its operator.</summary>
        public List<PdfBase> getPageContents()
        {
            List<PdfBase> tokens = new List<PdfBase>();
            foreach (IGraphicsStateOperation op in operations)
            {
                if (op.GetType().Namespace.EndsWith(".InlineImages")) { if (op.Operator == "EI") tokens.Add(new PdfBase("BI", false, true)); continue; }
                MemoryStream written = new MemoryStream();
                op.Write(written);
                CoreTokenScanner scanner = new CoreTokenScanner(new MemoryInputBytes(written.ToArray()), false, StackDepthGuard.Infinite);
                while (scanner.MoveNext())
                {
                    IToken t = scanner.CurrentToken;
                    if (t is OperatorToken o) tokens.Add(new PdfBase(o.Data, true, false));
                    else if (t is NumericToken n) tokens.Add(new PdfBase(n.Data.ToString(CultureInfo.InvariantCulture), false, false));
                    else if (t is StringToken s) tokens.Add(new PdfBase("(" + s.Data + ")", false, false));
                    else if (t is HexToken h) tokens.Add(new PdfBase("(" + h.Data + ")", false, false));
                    else tokens.Add(new PdfBase(t.ToString(), false, false));
                }
            }
            return tokens;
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
            try
            {
                using (UglyToad.PdfPig.PdfDocument document = UglyToad.PdfPig.PdfDocument.Open(fileName))
                    foreach (UglyToad.PdfPig.Content.Page page in document.GetPages())
                        pages.Add(new PdfIndirectObject(page.Operations));
                return true;
            }
            catch (System.Exception) { pages.Clear(); return false; }
        }
    }
}
