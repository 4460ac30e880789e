// Stand-in for NHapi: the pipe-and-hat (ER7) encoder and parser.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NHapi.Base.Model;

namespace NHapi.Base.Parser
{
    public class EncodingCharacters
    {
        public char FieldSeparator = '|';
        public char ComponentSeparator = '^';
        public char RepetitionSeparator = '~';
        public char EscapeCharacter = '\\';
        public char SubcomponentSeparator = '&';
        public string Encoding { get { return new string(new[] { ComponentSeparator, RepetitionSeparator, EscapeCharacter, SubcomponentSeparator }); } }
    }

    public abstract class ParserBase
    {
        public abstract string Encode(IMessage message);
        public abstract IMessage Parse(string message);
    }

    public class PipeParser : ParserBase
    {
        public PipeParser() { }
        /// <summary>
        /// The factory argument is ignored here, unlike NHapi, whose parser builds its model
        /// classes through the given factory; Parse always creates a DefaultModelClassFactory
        /// instead.
        /// </summary>
        public PipeParser(IModelClassFactory factory) { }

        // ===== encode =====

        public override string Encode(IMessage message)
        {
            if (message == null) throw new HL7Exception("no message to encode");
            // The default separators are used whatever the message's MSH-1 and MSH-2 hold, unlike
            // NHapi, which encodes with the encoding characters stored in the message's header
            // segment.
            EncodingCharacters enc = new EncodingCharacters();
            StringBuilder sb = new StringBuilder();
            encodeGroup((AbstractGroup)message, enc, sb);
            return sb.ToString();
        }

        private static void encodeGroup(AbstractGroup group, EncodingCharacters enc, StringBuilder sb)
        {
            foreach (IStructure s in group.UsedStructures())
            {
                if (s is AbstractGroup) encodeGroup((AbstractGroup)s, enc, sb);
                else encodeSegment((AbstractSegment)s, enc, sb);
            }
        }

        private static void encodeSegment(AbstractSegment seg, EncodingCharacters enc, StringBuilder sb)
        {
            string name = seg.GetStructureName();
            bool header = name == "MSH" || name == "BHS" || name == "FHS";
            List<string> fields = new List<string>();
            for (int f = 1; f <= seg.NumFields(); f++)
            {
                if (header && f == 1) continue;
                if (header && f == 2) { fields.Add(enc.Encoding); continue; }
                IType[] reps = seg.GetField(f);
                fields.Add(string.Join(enc.RepetitionSeparator.ToString(), reps.Select(r => encodeType(r, enc, 1))));
            }
            while (fields.Count > 0 && fields[fields.Count - 1].Length == 0) fields.RemoveAt(fields.Count - 1);
            sb.Append(name);
            if (header) sb.Append(enc.FieldSeparator);
            foreach (string v in fields) sb.Append(header && v == fields[0] && sb[sb.Length - 1] == enc.FieldSeparator ? "" : enc.FieldSeparator.ToString()).Append(v);
            sb.Append('\r');
        }

        private static string encodeType(IType t, EncodingCharacters enc, int level)
        {
            if (t is Varies) t = ((Varies)t).Data;
            if (t is IPrimitive) return escape(((IPrimitive)t).Value, enc);
            if (t is IComposite)
            {
                char sep = level == 1 ? enc.ComponentSeparator : enc.SubcomponentSeparator;
                List<string> parts = ((IComposite)t).Components.Select(c => encodeType(c, enc, level + 1)).ToList();
                while (parts.Count > 0 && parts[parts.Count - 1].Length == 0) parts.RemoveAt(parts.Count - 1);
                return string.Join(sep.ToString(), parts);
            }
            return "";
        }

        private static string escape(string v, EncodingCharacters enc)
        {
            if (string.IsNullOrEmpty(v)) return "";
            StringBuilder sb = new StringBuilder();
            foreach (char c in v)
            {
                if (c == enc.EscapeCharacter) sb.Append(enc.EscapeCharacter).Append('E').Append(enc.EscapeCharacter);
                else if (c == enc.FieldSeparator) sb.Append(enc.EscapeCharacter).Append('F').Append(enc.EscapeCharacter);
                else if (c == enc.ComponentSeparator) sb.Append(enc.EscapeCharacter).Append('S').Append(enc.EscapeCharacter);
                else if (c == enc.SubcomponentSeparator) sb.Append(enc.EscapeCharacter).Append('T').Append(enc.EscapeCharacter);
                else if (c == enc.RepetitionSeparator) sb.Append(enc.EscapeCharacter).Append('R').Append(enc.EscapeCharacter);
                else sb.Append(c);
            }
            return sb.ToString();
        }

        private static string unescape(string v, EncodingCharacters enc)
        {
            if (string.IsNullOrEmpty(v) || v.IndexOf(enc.EscapeCharacter) < 0) return v;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < v.Length; i++)
            {
                if (v[i] == enc.EscapeCharacter && i + 2 < v.Length && v[i + 2] == enc.EscapeCharacter)
                {
                    char code = v[i + 1];
                    char? r = code == 'F' ? enc.FieldSeparator : code == 'S' ? enc.ComponentSeparator : code == 'T' ? enc.SubcomponentSeparator
                        : code == 'R' ? enc.RepetitionSeparator : code == 'E' ? enc.EscapeCharacter : (char?)null;
                    if (r.HasValue) { sb.Append(r.Value); i += 2; continue; }
                }
                sb.Append(v[i]);
            }
            return sb.ToString();
        }

        /// <summary>The message structure named in MSH-9 (its third component, else type_event).</summary>
        public virtual string GetMessageStructure(string message)
        {
            if (string.IsNullOrEmpty(message) || !message.StartsWith("MSH") || message.Length < 8) throw new HL7Exception("the message does not start with MSH");
            char fs = message[3], cs = message[4];
            string first = message.Split('\r', '\n')[0];
            string[] msh = first.Split(fs);
            if (msh.Length <= 8) throw new HL7Exception("MSH-9 is missing");
            string[] type = msh[8].Split(cs);
            if (type.Length > 2 && type[2].Length > 0) return type[2];
            if (type.Length > 1) return type[0] + "_" + type[1];
            throw new HL7Exception("MSH-9 names no event");
        }

        // ===== parse =====

        /// <summary>
        /// Parses an ER7 message into the model class named by MSH-9 (structure, else type_event)
        /// of the version in MSH-12.
        /// </summary>
        public override IMessage Parse(string message)
        {
            if (string.IsNullOrEmpty(message)) throw new HL7Exception("the message is empty");
            string[] segs = message.Replace("\r\n", "\r").Replace('\n', '\r').Split(new[] { '\r' }, StringSplitOptions.RemoveEmptyEntries);
            if (segs.Length == 0 || !segs[0].StartsWith("MSH") || segs[0].Length < 8) throw new HL7Exception("the message does not start with MSH");
            EncodingCharacters enc = new EncodingCharacters();
            enc.FieldSeparator = segs[0][3];
            enc.ComponentSeparator = segs[0][4];
            enc.RepetitionSeparator = segs[0][5];
            enc.EscapeCharacter = segs[0][6];
            enc.SubcomponentSeparator = segs[0][7];

            string[] msh = segs[0].Split(enc.FieldSeparator);
            string[] type = msh.Length > 8 ? msh[8].Split(enc.ComponentSeparator) : new string[0];
            string version = msh.Length > 11 ? msh[11].Split(enc.ComponentSeparator)[0] : null;
            if (string.IsNullOrEmpty(version)) throw new HL7Exception("MSH-12 holds no version");
            string structure = type.Length > 2 && type[2].Length > 0 ? type[2] : (type.Length > 1 ? type[0] + "_" + type[1] : null);
            if (structure == null) throw new HL7Exception("MSH-9 names no message type");
            string ns = "NHapi.Model.V" + version.Replace(".", "") + ".Message.";
            // Only the assembly that holds PipeParser is searched for the model class, unlike
            // NHapi, which finds the class through its model class factory in the version's model
            // assembly.
            Type msgType = typeof(PipeParser).Assembly.GetType(ns + structure);
            if (msgType == null && type.Length > 0) msgType = typeof(PipeParser).Assembly.GetType(ns + type[0]);
            if (msgType == null) throw new HL7Exception("no model class for " + structure + " in version " + version);
            AbstractMessage msg = (AbstractMessage)Activator.CreateInstance(msgType, new object[] { new DefaultModelClassFactory() });

            int cursor = 0;
            foreach (string s in segs)
            {
                string name = s.Length >= 3 ? s.Substring(0, 3) : s;
                bool placed = msg.Place(name, ref cursor, seg => { fillSegment(seg, s, enc); return seg; }, true);
                if (!placed && name.StartsWith("Z")) continue; // unknown Z-segments are skipped
                if (!placed) throw new HL7Exception("segment " + name + " does not fit the structure " + structure);
            }
            return msg;
        }

        private static void fillSegment(AbstractSegment seg, string line, EncodingCharacters enc)
        {
            string[] parts = line.Split(enc.FieldSeparator);
            bool header = parts[0] == "MSH" || parts[0] == "BHS" || parts[0] == "FHS";
            int offset = header ? 1 : 0;
            if (header)
            {
                setValue(seg.AddRepetition(1), enc.FieldSeparator.ToString(), enc, 1, false);
                setValue(seg.AddRepetition(2), parts.Length > 1 ? parts[1] : enc.Encoding, enc, 1, false);
            }
            for (int i = header ? 2 : 1; i < parts.Length; i++)
            {
                int field = i + offset;
                if (parts[i].Length == 0) continue;
                foreach (string rep in parts[i].Split(enc.RepetitionSeparator))
                    setValue(seg.AddRepetition(field), rep, enc, 1, true);
            }
        }

        private static void setValue(IType t, string text, EncodingCharacters enc, int level, bool unesc)
        {
            if (t is Varies)
            {
                Varies v = (Varies)t;
                if (text.IndexOf(enc.ComponentSeparator) >= 0 && level == 1) v.Data = new GenericComposite(v.Message);
                setValue(v.Data, text, enc, level, unesc);
                return;
            }
            if (t is IPrimitive)
            {
                // a primitive takes the first component of composite text
                char sep = level == 1 ? enc.ComponentSeparator : enc.SubcomponentSeparator;
                string first = text.Split(sep)[0];
                ((IPrimitive)t).Value = unesc ? unescape(first, enc) : first;
                return;
            }
            if (t is GenericComposite)
            {
                GenericComposite g = (GenericComposite)t;
                string[] comps = text.Split(level == 1 ? enc.ComponentSeparator : enc.SubcomponentSeparator);
                for (int i = 0; i < comps.Length; i++) setValue(g[i], comps[i], enc, level + 1, unesc);
                return;
            }
            if (t is IComposite)
            {
                IType[] comps = ((IComposite)t).Components;
                string[] texts = text.Split(level == 1 ? enc.ComponentSeparator : enc.SubcomponentSeparator);
                for (int i = 0; i < texts.Length && i < comps.Length; i++)
                    setValue(comps[i], texts[i], enc, level + 1, unesc);
            }
        }
    }
}

namespace NHapi.Base.parser
{
    /// <summary>The parser options; the stand-in has none to set.</summary>
    public class ParserOptions { }
}
