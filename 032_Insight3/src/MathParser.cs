using System;
using System.Globalization;

namespace Insight3
{
    /// <summary>
    /// Works out the arithmetic of a report formula once its "[Header]" names have been replaced by
    /// cell texts: numbers, + - * / ^, unary signs and parentheses. Cell texts may carry money signs,
    /// thousands separators and a trailing percent sign; these are read past. Anything else throws
    /// a FormatException.
    /// </summary>
    public class MathParser
    {
        private string text;
        private int pos;

        /// <summary>
        /// The flag is kept for the callers' form; this parser offers no named functions, so it
        /// changes nothing.
        /// </summary>
        public MathParser(bool loadFunctions)
        {
        }

        public double Parse(string expression)
        {
            if (expression == null) throw new ArgumentNullException("expression");
            text = expression;
            pos = 0;
            double value = parseSum();
            skipSpaces();
            if (pos < text.Length) throw new FormatException("Unexpected '" + text[pos] + "' in " + text);
            return value;
        }

        private double parseSum()
        {
            double value = parseProduct();
            while (true)
            {
                skipSpaces();
                if (pos >= text.Length) return value;
                char c = text[pos];
                if (c == '+') { pos++; value += parseProduct(); }
                else if (c == '-') { pos++; value -= parseProduct(); }
                else return value;
            }
        }

        private double parseProduct()
        {
            double value = parsePower();
            while (true)
            {
                skipSpaces();
                if (pos >= text.Length) return value;
                char c = text[pos];
                if (c == '*') { pos++; value *= parsePower(); }
                else if (c == '/') { pos++; value /= parsePower(); }
                else return value;
            }
        }

        private double parsePower()
        {
            double value = parseUnary();
            skipSpaces();
            if (pos < text.Length && text[pos] == '^')
            {
                pos++;
                value = Math.Pow(value, parsePower());
            }
            return value;
        }

        private double parseUnary()
        {
            skipSpaces();
            if (pos < text.Length && text[pos] == '-') { pos++; return -parseUnary(); }
            if (pos < text.Length && text[pos] == '+') { pos++; return parseUnary(); }
            return parseAtom();
        }

        private double parseAtom()
        {
            skipSpaces();
            if (pos >= text.Length) throw new FormatException("Formula ends too soon: " + text);
            if (text[pos] == '(')
            {
                pos++;
                double value = parseSum();
                skipSpaces();
                if (pos >= text.Length || text[pos] != ')') throw new FormatException("Missing ')' in " + text);
                pos++;
                return value;
            }
            if (text[pos] == '$') pos++;
            int start = pos;
            string digits = "";
            while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.' || text[pos] == ','))
            {
                if (text[pos] != ',') digits += text[pos];
                pos++;
            }
            if (pos == start) throw new FormatException("Number expected at " + pos + " in " + text);
            double number = double.Parse(digits, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
            skipSpaces();
            if (pos < text.Length && text[pos] == '%') pos++;
            return number;
        }

        private void skipSpaces()
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos])) pos++;
        }
    }
}
