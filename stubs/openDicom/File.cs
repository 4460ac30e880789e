// Stand-in for openDicom's file classes: reads DICOM Part 10 files (128-byte preamble, "DICM", file meta group in
// explicit VR little endian, then the data set in the transfer syntax the meta group names) and ACR-NEMA files
// (data set in implicit VR little endian from the first byte).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using openDicom.DataStructure;
using openDicom.DataStructure.DataSet;
using openDicom.Image;
using openDicom.Registry;

namespace openDicom.File {
    public class AcrNemaFile {
        protected readonly string fileName;
        protected readonly bool strict;
        protected Sequence dataSet = new Sequence();
        private PixelData pixelData;

        public AcrNemaFile(string fileName, bool useStrictDecoding) : this(fileName, useStrictDecoding, 0) {
        }

        protected AcrNemaFile(string fileName, bool useStrictDecoding, int start) {
            this.fileName = fileName;
            strict = useStrictDecoding;
            byte[] data = System.IO.File.ReadAllBytes(fileName);
            Read(data, start);
        }

        public static bool IsAcrNemaFile(string fileName) {
            byte[] head = ReadHead(fileName, 8);

            if (head == null || head.Length < 8) {
                return false;
            }

            ushort group = BitConverter.ToUInt16(head, 0);
            ushort element = BitConverter.ToUInt16(head, 2);
            uint length = BitConverter.ToUInt32(head, 4);

            // The data set starts with a low, even group; a group length element holds 4 bytes.
            return group % 2 == 0 && group >= 0x0002 && group <= 0x0010 && (element != 0 || length == 4 || (head[4] == 'U' && head[5] == 'L'));
        }

        public PixelData PixelData { get { return pixelData; } }

        public Sequence GetJointDataSets() {
            return dataSet;
        }

        protected internal static byte[] ReadHead(string fileName, int count) {
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read)) {
                byte[] head = new byte[count];
                int read = stream.Read(head, 0, count);

                if (read < count) {
                    Array.Resize(ref head, read);
                }

                return head;
            }
        }

        private void Read(byte[] data, int start) {
            DataSetReader reader = new DataSetReader(data, start, strict);

            // File meta information (group 0002) stands in explicit VR little endian.
            bool explicitVR = start > 0 || DataSetReader.LooksExplicit(data, start);
            string transferSyntax = null;

            while (reader.Position + 8 <= data.Length && BitConverter.ToUInt16(data, reader.Position) == 0x0002) {
                DataElement element = reader.ReadElement(explicitVR || reader.PeekExplicit());
                dataSet.Add(element);

                if (element.Tag.Element == 0x0010 && element.Value.ToArray().Length > 0) {
                    transferSyntax = element.Value.ToArray()[0].ToString();
                }
            }

            if (transferSyntax == null) {
                explicitVR = start > 0 && reader.PeekExplicit();
            } else {
                // Every transfer syntax other than implicit VR little endian is read as explicit
                // VR with little endian byte order, explicit VR big endian included, because this
                // stub reads every number with BitConverter in the machine's byte order and never
                // swaps bytes. openDicom instead takes the byte order from the transfer syntax and
                // swaps big endian values.
                explicitVR = transferSyntax != "1.2.840.10008.1.2";
            }

            if (transferSyntax == "1.2.840.10008.1.2.1.99") {
                // Deflated explicit VR little endian: the rest of the file is a raw deflate stream.
                using (MemoryStream inflated = new MemoryStream())
                using (DeflateStream deflate = new DeflateStream(new MemoryStream(data, reader.Position, data.Length - reader.Position), CompressionMode.Decompress)) {
                    deflate.CopyTo(inflated);
                    reader = new DataSetReader(inflated.ToArray(), 0, strict);
                }
            }

            foreach (DataElement element in reader.ReadAll(explicitVR)) {
                dataSet.Add(element);
            }

            foreach (DataElement element in dataSet) {
                if (element.Tag.Group == 0x7FE0 && element.Tag.Element == 0x0010) {
                    pixelData = new PixelData(dataSet, element);
                }
            }
        }
    }

    public class DicomFile : AcrNemaFile {
        public DicomFile(string fileName, bool useStrictDecoding) : base(fileName, useStrictDecoding, 132) {
        }

        public static bool IsDicomFile(string fileName) {
            byte[] head = ReadHead(fileName, 132);

            return head.Length == 132 && head[128] == 'D' && head[129] == 'I' && head[130] == 'C' && head[131] == 'M';
        }
    }

    // Reads little endian data elements, explicit or implicit VR, with defined or undefined lengths.
    internal class DataSetReader {
        private const uint UndefinedLength = 0xFFFFFFFF;
        private static readonly HashSet<string> LongVRs = new HashSet<string> { "OB", "OD", "OF", "OL", "OV", "OW", "SQ", "SV", "UC", "UN", "UR", "UT", "UV" };
        private static readonly HashSet<string> UnsplitVRs = new HashSet<string> { "LT", "ST", "UT", "UR" };

        private readonly byte[] data;
        private readonly bool strict;
        internal int Position;

        internal DataSetReader(byte[] data, int start, bool strict) {
            this.data = data;
            Position = start;
            this.strict = strict;
        }

        internal static bool LooksExplicit(byte[] data, int at) {
            return at + 6 <= data.Length && char.IsUpper((char)data[at + 4]) && char.IsUpper((char)data[at + 5]);
        }

        internal bool PeekExplicit() {
            return LooksExplicit(data, Position);
        }

        internal List<DataElement> ReadAll(bool explicitVR) {
            List<DataElement> elements = new List<DataElement>();

            while (Position + 8 <= data.Length) {
                try {
                    elements.Add(ReadElement(explicitVR));
                } catch (Exception) {
                    if (strict) {
                        throw;
                    }

                    break;
                }
            }

            return elements;
        }

        internal DataElement ReadElement(bool explicitVR) {
            Tag tag = new Tag(ReadUInt16(), ReadUInt16());
            string vr;
            uint length;

            if (explicitVR && tag.Group != 0xFFFE) {
                vr = Encoding.ASCII.GetString(data, Position, 2);
                Position += 2;

                if (LongVRs.Contains(vr)) {
                    Position += 2;
                    length = ReadUInt32();
                } else {
                    length = ReadUInt16();
                }
            } else {
                length = ReadUInt32();
                vr = ImplicitVR(tag, length);
            }

            ValueRepresentation valueRepresentation = new ValueRepresentation(vr, tag);

            if (tag.Group == 0x7FE0 && tag.Element == 0x0010 && length == UndefinedLength) {
                return new DataElement(tag, valueRepresentation, new Value(ReadFragments().ToArray()));
            }

            if (vr == "SQ" || length == UndefinedLength) {
                // A sequence; an element of unknown VR and undefined length is read as one in implicit VR.
                bool itemsExplicit = explicitVR && vr == "SQ";
                return new DataElement(tag, new ValueRepresentation("SQ", tag), new Value(ReadItems(length, itemsExplicit).ToArray()));
            }

            if (Position + length > data.Length) {
                throw new EndOfStreamException("Data element " + tag + " runs past the end of the file.");
            }

            object[] values = Decode(vr, (int)length);
            Position += (int)length;

            return new DataElement(tag, valueRepresentation, new Value(values));
        }

        private List<object> ReadItems(uint length, bool explicitVR) {
            List<object> items = new List<object>();
            int end = length == UndefinedLength ? data.Length : Position + (int)length;

            while (Position + 8 <= end) {
                ushort group = ReadUInt16(), element = ReadUInt16();
                uint itemLength = ReadUInt32();

                if (group == 0xFFFE && element == 0xE0DD) {
                    break;
                }

                Sequence item = new Sequence();
                int itemEnd = itemLength == UndefinedLength ? data.Length : Position + (int)itemLength;

                while (Position + 8 <= itemEnd) {
                    if (BitConverter.ToUInt16(data, Position) == 0xFFFE && BitConverter.ToUInt16(data, Position + 2) == 0xE00D) {
                        Position += 8;
                        break;
                    }

                    item.Add(ReadElement(explicitVR));
                }

                items.Add(item);
            }

            return items;
        }

        // Encapsulated pixel data: the basic offset table item, then the fragments, up to the sequence delimiter.
        private List<object> ReadFragments() {
            List<object> fragments = new List<object>();

            while (Position + 8 <= data.Length) {
                ushort group = ReadUInt16(), element = ReadUInt16();
                uint length = ReadUInt32();

                if (group == 0xFFFE && element == 0xE0DD) {
                    break;
                }

                byte[] fragment = new byte[Math.Min(length, (uint)(data.Length - Position))];
                Buffer.BlockCopy(data, Position, fragment, 0, fragment.Length);
                Position += fragment.Length;
                fragments.Add(fragment);
            }

            return fragments;
        }

        private static string ImplicitVR(Tag tag, uint length) {
            if (tag.Element == 0x0000) {
                return "UL";
            }

            if (tag.Group == 0x7FE0 && tag.Element == 0x0010) {
                return "OW";
            }

            DataElementDictionaryEntry entry = tag.GetDictionaryEntry();

            if (entry.VR != null && entry.VR.Length >= 2 && entry.VR != "UN") {
                return entry.VR.Substring(0, 2);
            }

            return length == UndefinedLength ? "SQ" : "UN";
        }

        private object[] Decode(string vr, int length) {
            int at = Position;

            switch (vr) {
                case "US": return Numbers(length / 2, i => BitConverter.ToUInt16(data, at + i * 2));
                case "SS": return Numbers(length / 2, i => BitConverter.ToInt16(data, at + i * 2));
                case "UL": return Numbers(length / 4, i => BitConverter.ToUInt32(data, at + i * 4));
                case "SL": return Numbers(length / 4, i => BitConverter.ToInt32(data, at + i * 4));
                case "FL": return Numbers(length / 4, i => BitConverter.ToSingle(data, at + i * 4));
                case "FD": return Numbers(length / 8, i => BitConverter.ToDouble(data, at + i * 8));
                case "AT": return Numbers(length / 4, i => new Tag(BitConverter.ToUInt16(data, at + i * 4), BitConverter.ToUInt16(data, at + i * 4 + 2)));
                case "AE": case "AS": case "CS": case "DA": case "DS": case "DT": case "IS": case "LO": case "LT":
                case "PN": case "SH": case "ST": case "TM": case "UC": case "UI": case "UR": case "UT":
                    string text = Encoding.GetEncoding(28591).GetString(data, at, length).TrimEnd('\0', ' ');

                    if (UnsplitVRs.Contains(vr)) {
                        return new object[] { text };
                    }

                    string[] parts = text.Split('\\');

                    for (int i = 0; i < parts.Length; i++) {
                        parts[i] = parts[i].Trim('\0', ' ');
                    }

                    return parts;
                default:
                    byte[] bytes = new byte[length];
                    Buffer.BlockCopy(data, at, bytes, 0, length);

                    return new object[] { bytes };
            }
        }

        private static object[] Numbers(int count, Func<int, object> get) {
            object[] values = new object[count];

            for (int i = 0; i < count; i++) {
                values[i] = get(i);
            }

            return values;
        }

        private ushort ReadUInt16() {
            ushort value = BitConverter.ToUInt16(data, Position);
            Position += 2;

            return value;
        }

        private uint ReadUInt32() {
            uint value = BitConverter.ToUInt32(data, Position);
            Position += 4;

            return value;
        }
    }
}
