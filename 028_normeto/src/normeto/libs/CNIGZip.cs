/*
 * Compresses and decompresses data with GZip in two styles. The first Zip/UnZip pair turns each
 * char of a string into one byte by keeping its low 8 bits. It can append the uncompressed length
 * as four trailing bytes so UnZip can size its buffer exactly. Results come back both as a byte
 * array and as a string with one char per byte. The second pair works on UTF-8 text, streams
 * through CopyTo, and returns null instead of throwing on empty input or any failure.
 */
using System;
using System.IO;
using System.IO.Compression;
 using System.Text;

namespace normeto.libs
{
    public class CNIGZip
    {
        public static string Zip(string value, out byte[] outByteArray, bool appendSize)
        {
            // Each char is narrowed to its low byte, so only chars up to 255 round-trip through
            // this overload and the matching string UnZip.
            byte[] inByteArray = new byte[value.Length];
            int i = 0;
            foreach (char c in value.ToCharArray())
                inByteArray[i++] = (byte)c;
            return Zip(inByteArray, out outByteArray, appendSize);
        }

        public static string Zip(byte[] inByteArray, out byte[] outByteArray, bool appendSize)
        {
            outByteArray = new byte[inByteArray.Length];
            
            using (MemoryStream outStream = new MemoryStream())
                using (GZipStream Compress =
                new GZipStream(outStream, CompressionMode.Compress))
                {
                    Compress.Write(inByteArray, 0, inByteArray.Length);
                    // Closing the GZipStream flushes the last compressed block and the GZip
                    // trailer into outStream, so ToArray afterwards sees the complete stream.
                    Compress.Close();
                    outByteArray = outStream.ToArray();
                }

            if (appendSize)
            {
                // The original length goes last: 300 input bytes append the four BitConverter
                // bytes of 300 after the compressed data.
                byte[] LenBytes = BitConverter.GetBytes(inByteArray.Length);

                Array.Resize<byte>(ref outByteArray, outByteArray.Length + 4);
                int j = 0;
                for (int i = outByteArray.Length - 4; i < outByteArray.Length; i++)
                {
                    outByteArray[i] = LenBytes[j];
                    j++;
                }
            }

            // Each byte becomes one char in the range 0–255, the inverse of the narrowing done by
            // the string overloads.
            StringBuilder outString = new StringBuilder(outByteArray.Length);
            foreach (byte b in outByteArray)
                outString.Append((char)b);

            return outString.ToString();
        }

        public static string UnZip(string value, out byte[] outByteArray, bool sizeAppended)
        {
            byte[] inByteArray = new byte[value.Length];
            int i = 0;
            foreach (char c in value.ToCharArray())
                inByteArray[i++] = (byte)c;
            return UnZip(inByteArray, out outByteArray, sizeAppended);
        
        }
        public static string UnZip(byte[] inByteArray, out byte[] outByteArray, bool sizeAppended)
        {
            // Works on a copy so the four trailing length bytes can be cut off without touching
            // the caller's array; inByteArray is still read below for the stored length.
            outByteArray = new byte[inByteArray.Length];
            Array.Copy(inByteArray, outByteArray, inByteArray.Length);

            if (sizeAppended)
                Array.Resize<byte>(ref outByteArray, outByteArray.Length - 4);

            int outSize = 0;
            using (MemoryStream inStream = new MemoryStream(outByteArray))
                using (GZipStream gZipIn = new GZipStream(inStream, CompressionMode.Decompress))
                {
                    // With a size appended the buffer holds exactly that many bytes; without one
                    // it is as long as the compressed input, so at most that many bytes are read.
                    outByteArray = new byte[sizeAppended ? BitConverter.ToInt32(inByteArray, inByteArray.Length - 4) : outByteArray.Length];
                    int read;
                    // Read may return fewer bytes than requested, so the loop continues until the
                    // buffer is full or the stream ends; outSize then counts the bytes actually
                    // produced.
                    while (outSize < outByteArray.Length && (read = gZipIn.Read(outByteArray, outSize, outByteArray.Length - outSize)) > 0)
                        outSize += read;
                }

            StringBuilder outString = new StringBuilder(outSize);
            for (int i = 0; i < outSize; i++)
                outString.Append((char)outByteArray[i]);

            return outString.ToString();
        }

        // Convinience method for use with GZipStream
        public static void CopyTo(Stream src, Stream dest)
        {
            // Copies in 4096-byte chunks until Read returns 0, leaving both streams open.
            byte[] bytes = new byte[4096];

            int cnt;

            while ((cnt = src.Read(bytes, 0, bytes.Length)) != 0)
            {
                dest.Write(bytes, 0, cnt);
            }
        }

        // Compress
        public static byte[] Zip(string str)
        {
            if (String.IsNullOrEmpty(str))
                return null;

            try
            {
                var bytes = Encoding.UTF8.GetBytes(str);

                using (var msi = new MemoryStream(bytes))
                using (var mso = new MemoryStream())
                {
                    // The GZipStream is disposed before ToArray so its final block is written into
                    // mso.
                    using (var gs = new GZipStream(mso, CompressionMode.Compress))
                    {
                        CopyTo(msi, gs);
                    }

                    return mso.ToArray();
                }
            } catch (Exception)
            {
            }
            return null;
        }

        // Decompress
        public static string UnZip(byte[] bytes)
        {
            // Null or empty input yields null, as does any exception while decompressing, such as
            // data that is not a GZip stream.
            if (bytes == null || bytes.Length < 1)
                return null;

            try
            {
                using (var msi = new MemoryStream(bytes))
                using (var mso = new MemoryStream())
                {
                    using (var gs = new GZipStream(msi, CompressionMode.Decompress))
                    {
                        CopyTo(gs, mso);
                    }

                    return Encoding.UTF8.GetString(mso.ToArray());
                }
            }
            catch (Exception)
            {
            }
            return null;
        }
    }
}
