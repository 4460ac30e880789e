// Stand-in for openDicom's pixel data: the frames of the pixel data element (7FE0,0010).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using openDicom.DataStructure.DataSet;

namespace openDicom.Image {
    public class PixelData {
        private static readonly string[] NativeSyntaxes = { "1.2.840.10008.1.2", "1.2.840.10008.1.2.1", "1.2.840.10008.1.2.1.99", "1.2.840.10008.1.2.2" };

        private readonly Sequence dataSet;
        private readonly DataElement element;

        public PixelData(Sequence dataSet, DataElement element) {
            this.dataSet = dataSet;
            this.element = element;
        }

        // One byte array a frame. Encapsulated frames are the compressed streams (e.g. JPEG) as stored; native
        // (uncompressed) frames are handed as BMP files, so that they load as System.Drawing bitmaps.
        public byte[][] ToBytesArray() {
            object[] values = element.Value.ToArray();
            string transferSyntax = Text(0x0002, 0x0010);
            int frames = Math.Max(1, Number(0x0028, 0x0008, 1, true));

            if (transferSyntax == null || Array.IndexOf(NativeSyntaxes, transferSyntax) >= 0) {
                byte[] pixels = values.Length > 0 ? values[0] as byte[] : null;

                // Native frames come back from this stub as BMP files built from the image
                // attributes, with raw bytes only where the layout is not handled, whereas
                // openDicom's PixelData gives the raw pixel bytes of each frame and does no image
                // conversion.
                return pixels == null ? new byte[0][] : NativeFrames(pixels, frames);
            }

            return EncapsulatedFrames(values, frames);
        }

        private byte[][] EncapsulatedFrames(object[] values, int frames) {
            List<byte[]> fragments = new List<byte[]>();

            for (int i = 1; i < values.Length; i++) {
                fragments.Add((byte[])values[i]);
            }

            byte[] offsetTable = values.Length > 0 ? (byte[])values[0] : new byte[0];
            List<byte[]> result = new List<byte[]>();

            if (offsetTable.Length >= 4) {
                // Offsets count from the first fragment item's tag; each fragment item has an 8-byte header.
                int count = offsetTable.Length / 4;
                long position = 0;
                int fragment = 0;

                for (int f = 0; f < count; f++) {
                    long next = f + 1 < count ? BitConverter.ToUInt32(offsetTable, (f + 1) * 4) : long.MaxValue;
                    MemoryStream frame = new MemoryStream();

                    while (fragment < fragments.Count && position < next) {
                        frame.Write(fragments[fragment], 0, fragments[fragment].Length);
                        position += 8 + fragments[fragment].Length;
                        fragment++;
                    }

                    result.Add(frame.ToArray());
                }
            } else if (frames == 1) {
                MemoryStream frame = new MemoryStream();

                foreach (byte[] bytes in fragments) {
                    frame.Write(bytes, 0, bytes.Length);
                }

                result.Add(frame.ToArray());
            } else {
                result.AddRange(fragments);
            }

            return result.ToArray();
        }

        private byte[][] NativeFrames(byte[] pixels, int frames) {
            int rows = Number(0x0028, 0x0010, 0), columns = Number(0x0028, 0x0011, 0);
            int samples = Number(0x0028, 0x0002, 1), bitsAllocated = Number(0x0028, 0x0100, 8);
            int bitsStored = Number(0x0028, 0x0101, bitsAllocated), signed = Number(0x0028, 0x0103, 0);
            int planar = Number(0x0028, 0x0006, 0);
            string photometric = Text(0x0028, 0x0004) ?? "MONOCHROME2";
            int frameSize = rows * columns * samples * (bitsAllocated / 8);

            if (frameSize <= 0 || (bitsAllocated != 8 && bitsAllocated != 16)) {
                return new byte[][] { pixels };
            }

            List<byte[]> result = new List<byte[]>();

            for (int f = 0; f < frames && (f + 1) * frameSize <= pixels.Length; f++) {
                int at = f * frameSize;
                byte[] rgb = new byte[rows * columns * 3];

                if (samples == 3 && bitsAllocated == 8 && photometric == "RGB") {
                    for (int p = 0; p < rows * columns; p++) {
                        for (int c = 0; c < 3; c++) {
                            rgb[p * 3 + c] = pixels[at + (planar == 1 ? c * rows * columns + p : p * 3 + c)];
                        }
                    }
                } else if (samples == 1) {
                    double[] values = new double[rows * columns];
                    double min = double.MaxValue, max = double.MinValue;

                    for (int p = 0; p < values.Length; p++) {
                        int raw = bitsAllocated == 8 ? pixels[at + p] : BitConverter.ToUInt16(pixels, at + p * 2);
                        raw &= (1 << bitsStored) - 1;

                        if (signed == 1 && (raw & (1 << (bitsStored - 1))) != 0) {
                            raw -= 1 << bitsStored;
                        }

                        values[p] = raw;
                        min = Math.Min(min, raw);
                        max = Math.Max(max, raw);
                    }

                    for (int p = 0; p < values.Length; p++) {
                        byte grey = (byte)(max > min ? (values[p] - min) * 255 / (max - min) : 0);

                        if (photometric == "MONOCHROME1") {
                            grey = (byte)(255 - grey);
                        }

                        rgb[p * 3] = rgb[p * 3 + 1] = rgb[p * 3 + 2] = grey;
                    }
                } else {
                    byte[] raw = new byte[frameSize];
                    Buffer.BlockCopy(pixels, at, raw, 0, frameSize);
                    result.Add(raw);
                    continue;
                }

                result.Add(Bmp(rgb, columns, rows));
            }

            return result.ToArray();
        }

        // A 24-bit BMP file: file header, info header, rows bottom-up in blue-green-red order, each padded to 4 bytes.
        private static byte[] Bmp(byte[] rgb, int width, int height) {
            int stride = (width * 3 + 3) & ~3;
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);

            writer.Write((byte)'B');
            writer.Write((byte)'M');
            writer.Write(54 + stride * height);
            writer.Write(0);
            writer.Write(54);
            writer.Write(40);
            writer.Write(width);
            writer.Write(height);
            writer.Write((short)1);
            writer.Write((short)24);
            writer.Write(0);
            writer.Write(stride * height);
            writer.Write(2835);
            writer.Write(2835);
            writer.Write(0);
            writer.Write(0);

            for (int y = height - 1; y >= 0; y--) {
                for (int x = 0; x < width; x++) {
                    int p = (y * width + x) * 3;
                    writer.Write(rgb[p + 2]);
                    writer.Write(rgb[p + 1]);
                    writer.Write(rgb[p]);
                }

                for (int pad = width * 3; pad < stride; pad++) {
                    writer.Write((byte)0);
                }
            }

            writer.Flush();

            return stream.ToArray();
        }

        private DataElement Find(ushort group, ushort elementNumber) {
            foreach (DataElement candidate in dataSet) {
                if (candidate.Tag.Group == group && candidate.Tag.Element == elementNumber) {
                    return candidate;
                }
            }

            return null;
        }

        private string Text(ushort group, ushort elementNumber) {
            DataElement found = Find(group, elementNumber);

            return found == null || found.Value.ToArray().Length == 0 ? null : found.Value.ToArray()[0].ToString();
        }

        private int Number(ushort group, ushort elementNumber, int otherwise, bool isText = false) {
            DataElement found = Find(group, elementNumber);

            if (found == null || found.Value.ToArray().Length == 0) {
                return otherwise;
            }

            object value = found.Value.ToArray()[0];
            int number;

            if (value is byte[]) {
                // Read in implicit VR without a dictionary: the raw bytes of a text (IS) or a 16-bit (US) value.
                byte[] bytes = (byte[])value;

                if (isText) {
                    value = System.Text.Encoding.ASCII.GetString(bytes).Trim('\0', ' ');
                    return int.TryParse(value.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? number : otherwise;
                }

                return bytes.Length >= 2 ? BitConverter.ToUInt16(bytes, 0) : otherwise;
            }

            return int.TryParse(value.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? number : otherwise;
        }
    }
}
