/*
 * Compresses data with GZip in two styles. The first Zip/UnZip pair treats each string char as one
 * byte and can append the uncompressed length as four trailing bytes. It returns the compressed
 * bytes both as an array and as a string of one char per byte, and its string overloads turn chars
 * into bytes and defer to the byte-array overloads. The appendSize flag given to Zip must match
 * the sizeAppended flag given to UnZip, because UnZip strips and reads the last four bytes only
 * when told to. The second pair works on UTF-8 text, pumps data through a GZipStream with CopyTo,
 * and returns null on empty input or on any exception.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.IO.Compression;

namespace normeto.libs
{
    /// <summary>
    /// compresses and uncompresses strings using GZiop
    /// </summary>
    public class CNIGZip
    {
        //variant for 8-bit characters(ASCII)
        public static string Zip(string value, out byte[] outByteArray, bool appendSize)
        {
            // Each char becomes one byte by keeping its low 8 bits, so the buffer is exactly
            // value.Length long and only chars 0–255 come back unchanged.
            byte[] buffer = new byte[value.Length];
            int i = 0;
            foreach (char c in value.ToCharArray())
                buffer[i++] = (byte)c;

            string temp = Zip(buffer, out outByteArray, appendSize);
            return temp;

        }
        public static string Zip(byte[] inByteArray, out byte[] outByteArray, bool appendSize)
        {
            outByteArray = new byte[inByteArray.Length];
            using (MemoryStream ms = new MemoryStream())
            {
                using (GZipStream sw = new GZipStream(ms, CompressionMode.Compress))
                {
                    sw.Write(inByteArray, 0, inByteArray.Length);
                }
                // ToArray runs after the inner using has disposed the GZipStream, because
                // disposing writes the final compressed block and the GZip trailer into ms;
                // ToArray still works even though that dispose also closes ms.
                outByteArray = ms.ToArray();
            }
            //append full size at end
            if (appendSize)
            {
                // The length is stored in the machine's byte order and UnZip reads it back with
                // BitConverter.ToInt32; for example, 300 input bytes append 2C 01 00 00 on a
                // little-endian machine.
                byte[] sizeByteBuffer = BitConverter.GetBytes(inByteArray.Length);
                Array.Resize(ref outByteArray, outByteArray.Length + 4);
                int i = 0;
                for (int j = outByteArray.Length - 4; j < outByteArray.Length; j++)
                {
                    outByteArray[j] = sizeByteBuffer[i];
                    i++;
                }
            }
            //convert result to ASCII string
            StringBuilder sb = new StringBuilder(outByteArray.Length);
            // Each byte becomes a char with the same code 0–255, so the string has exactly
            // outByteArray.Length chars and the string UnZip overload can rebuild the bytes one
            // for one.
            foreach (char c in outByteArray)
                sb.Append(c);

            return sb.ToString();
        }

        //variant for 8-bit characters(ASCII)
        public static string UnZip(string value, out byte[] outByteArray, bool sizeAppended)
        {
            byte[] buffer = new byte[value.Length];
            int i = 0;
            foreach (char c in value.ToCharArray())
                buffer[i++] = (byte)c;

            string temp = UnZip(buffer, out outByteArray, sizeAppended);
            return temp;
        }

        public static string UnZip(byte[] inByteArray, out byte[] outByteArray, bool sizeAppended)
        {
            outByteArray = new byte[inByteArray.Length];
            Array.Copy(inByteArray, outByteArray, inByteArray.Length);
            // The four size bytes are cut from the copy so only GZip data reaches the
            // decompressor; the size itself is read from the untouched inByteArray.
            if (sizeAppended)
                Array.Resize(ref outByteArray, outByteArray.Length - 4);
            int size = 0;
            int outputLength = sizeAppended ? BitConverter.ToInt32(inByteArray, inByteArray.Length - 4) : outByteArray.Length;
            if (outputLength < 0)
                throw new InvalidDataException("appended size is negative");

            using (MemoryStream ms = new MemoryStream(outByteArray))
            {
                using (GZipStream sr = new GZipStream(ms,
                 CompressionMode.Decompress))
                using (MemoryStream output = new MemoryStream())
                {
                    byte[] chunk = new byte[4096];
                    int read;
                    // Reading stops once outputLength bytes are collected or the stream ends, and
                    // each read asks only for the bytes still missing; for example, outputLength
                    // 5000 reads 4096 and then 904. Without an appended size, the compressed
                    // length serves as the cap.
                    while (size < outputLength && (read = sr.Read(chunk, 0, Math.Min(chunk.Length, outputLength - size))) > 0)
                    {
                        output.Write(chunk, 0, read);
                        size += read;
                    }
                    outByteArray = output.ToArray();
                }
            }
            if (!sizeAppended && outByteArray.Length < outputLength)
                Array.Resize(ref outByteArray, outputLength);
            //produce uncompresed characters
            StringBuilder tb = new StringBuilder(size);
            // Only the size bytes actually decompressed become chars, so zero bytes added by the
            // resize above are not part of the result.
            for (int i = 0; i < size; i++)
                tb.Append((char)outByteArray[i]);

            return tb.ToString();
        }

        public static void CopyTo(System.IO.Stream src, System.IO.Stream dest)
        {
            byte[] bytes = new byte[4096];

            int cnt;

            // Read returning 0 marks the end of the source stream; every other count is written as
            // is, even when smaller than the buffer.
            while ((cnt = src.Read(bytes, 0, bytes.Length)) != 0)
            {
                dest.Write(bytes, 0, cnt);
            }
        }
        static public byte[] Zip(string str)
        {
            if (String.IsNullOrEmpty(str))
                return (null);
            try
            {

                var bytes = Encoding.UTF8.GetBytes(str);
                using (var msi = new System.IO.MemoryStream(bytes))
                using (var mso = new System.IO.MemoryStream())
                {
                    // The GZipStream must be disposed before mso.ToArray so that the last block
                    // and the trailer are written.
                    using (var gs = new System.IO.Compression.GZipStream(mso, System.IO.Compression.CompressionMode.Compress))
                    {
                        CopyTo(msi, gs);
                    }

                    return mso.ToArray();
                }
            }
            catch (Exception)
            { }
            // Reached only when compression threw; the exception is discarded and null is
            // returned, the same as for empty input.
            return (null);
        }

        static public string UnZip(byte[] bytes)
        {
            if (bytes == null || bytes.Length < 1)
                return (null);
            try
            {
                using (var msi = new System.IO.MemoryStream(bytes))
                using (var mso = new System.IO.MemoryStream())
                {
                    using (var gs = new System.IO.Compression.GZipStream(msi, System.IO.Compression.CompressionMode.Decompress))
                    {
                        CopyTo(gs, mso);
                    }
                    // Decoding uses UTF-8, matching the encoding used by Zip(string).
                    return Encoding.UTF8.GetString(mso.ToArray());
                }
            }
            catch (Exception)
            { }
            return (null);
        }
    }
}
