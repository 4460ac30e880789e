// Stand-in for the DicomImageViewer library's DicomDecoder: setting DicomFileName reads the header of a DICOM Part 10
// file (128-byte preamble and "DICM") or ACR-NEMA file into dicomInfo, one "GGGGEEEE:value" line an element, up to the
// pixel data. Little endian only; sequence items are read as if their elements stood at the top level.
using System;
using System.Collections.Generic;
using System.Text;

namespace DicomImageViewer
{
    public class DicomDecoder
    {
        public List<string> dicomInfo = new List<string>();
        private string dicomFileName;

        private static readonly string[] longVRs = { "OB", "OW", "OF", "SQ", "UT", "UN", "OD", "OL", "UC", "UR", "OV", "SV", "UV" };
        private static readonly string[] textVRs = { "AE", "AS", "CS", "DA", "DS", "DT", "IS", "LO", "LT", "PN", "SH", "ST", "TM", "UI", "UT", "UC", "UR" };

        public string DicomFileName
        {
            get { return dicomFileName; }
            set
            {
                dicomFileName = value;
                dicomInfo = new List<string>();
                read(System.IO.File.ReadAllBytes(value));
            }
        }

        private void read(byte[] data)
        {
            int pos = 0;
            if (data.Length >= 132 && data[128] == 'D' && data[129] == 'I' && data[130] == 'C' && data[131] == 'M')
                pos = 132;
            bool explicitVR = looksExplicit(data, pos);

            while (pos + 8 <= data.Length)
            {
                ushort group = BitConverter.ToUInt16(data, pos);
                ushort element = BitConverter.ToUInt16(data, pos + 2);
                if (group == 0x7FE0 && element == 0x0010) break;

                // Item and delimitation tags carry only a length: what an item holds is read next.
                if (group == 0xFFFE) { pos += 8; continue; }

                bool explicitHere = group == 0x0002 ? looksExplicit(data, pos) : explicitVR;
                string vr = null;
                uint length;
                if (explicitHere)
                {
                    vr = Encoding.ASCII.GetString(data, pos + 4, 2);
                    if (Array.IndexOf(longVRs, vr) >= 0)
                    {
                        if (pos + 12 > data.Length) break;
                        length = BitConverter.ToUInt32(data, pos + 8);
                        pos += 12;
                    }
                    else
                    {
                        length = BitConverter.ToUInt16(data, pos + 6);
                        pos += 8;
                    }
                }
                else
                {
                    length = BitConverter.ToUInt32(data, pos + 4);
                    pos += 8;
                }

                // A sequence (or an undefined length) is entered: its items' elements follow.
                if (vr == "SQ" || length == 0xFFFFFFFF) continue;
                if (pos + length > data.Length) break;

                string tag = group.ToString("X4") + element.ToString("X4");
                dicomInfo.Add(tag + ":" + value(data, pos, (int)length, vr));

                // The transfer syntax of the data set after the file meta group.
                if (group == 0x0002 && element == 0x0010)
                    explicitVR = value(data, pos, (int)length, "UI").Trim() != "1.2.840.10008.1.2";
                pos += (int)length;
            }
        }

        private static bool looksExplicit(byte[] data, int pos)
        {
            return pos + 6 <= data.Length && char.IsUpper((char)data[pos + 4]) && char.IsUpper((char)data[pos + 5]);
        }

        private static string value(byte[] data, int pos, int length, string vr)
        {
            if (vr == "US" && length == 2) return BitConverter.ToUInt16(data, pos).ToString();
            if (vr == "UL" && length == 4) return BitConverter.ToUInt32(data, pos).ToString();
            if (vr == "SS" && length == 2) return BitConverter.ToInt16(data, pos).ToString();
            if (vr == "SL" && length == 4) return BitConverter.ToInt32(data, pos).ToString();
            bool text = vr != null ? Array.IndexOf(textVRs, vr) >= 0 : isPrintable(data, pos, length);
            if (text) return Encoding.ASCII.GetString(data, pos, length).TrimEnd('\0', ' ');
            return length + " bytes";
        }

        private static bool isPrintable(byte[] data, int pos, int length)
        {
            for (int i = pos; i < pos + length; i++)
                if ((data[i] < 0x20 || data[i] > 0x7E) && data[i] != 0) return false;
            return true;
        }
    }
}
