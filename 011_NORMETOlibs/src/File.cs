/*
 * Describes a stored file record linked to an account and a table, with XML conversion through
 * CNIcomponent. Static helpers read a whole file into bytes, write bytes to disk, and convert
 * between signed and unsigned byte arrays. The data field is not part of the XML record.
 */
using System;
using System.IO;

namespace normeto.libs
{
    public class File : CNIcomponent
    {
        public int acctid;
        public byte[] data;
        public DateTime? date;
        public string description;
        public int fid;
        public string filename;
        public int table;

        /// <summary>
        /// Only readXML uses this constructor, filling the fields from tags a through f.
        /// </summary>
        private File()
        {
        }

        public File(int fid, int table, int acctid, string filename, string description, DateTime? date)
        {
            this.fid = fid;
            this.table = table;
            this.acctid = acctid;
            this.filename = filename;
            this.description = description;
            this.date = date;
        }

        /// <summary>
        /// Reinterprets each byte as signed, so 200 becomes -56; getUbytes reverses the conversion.
        /// </summary>
        public static sbyte[] getBytes(byte[] temp)
        {
            sbyte[] h = new sbyte[temp.Length];
            for (int j = 0; j < temp.Length; j++)
                h[j] = (sbyte) temp[j];
            return h;
        }

        public static byte[] getBytesFromFile(string file)
        {
            // Fully qualified because this class is itself named File.
            FileStream @is = System.IO.File.OpenRead(file);
            long length = @is.Length;
            // A file larger than int.MaxValue bytes cannot fit in one array, so null is returned
            // after a console message.
            if (length > int.MaxValue)
            {
                Console.WriteLine("File is too large to process");
                return null;
            }
            byte[] bytes = new byte[(int) length];
            int offset = 0;
            int numRead = 0;
            while ((offset < bytes.Length) && ((numRead = @is.Read(bytes, offset, bytes.Length - offset)) >= 0))
                offset = offset + numRead;
            // Throws when fewer bytes were read than the file's length.
            if (offset < bytes.Length)
            {
                throw new IOException("Could not completely read file " + file);
            }
            @is.Close();
            return bytes;
        }

        public static byte[] getUbytes(sbyte[] temp)
        {
            byte[] h = new byte[temp.Length];
            for (int j = 0; j < temp.Length; j++) h[j] = (byte) temp[j];
            return h;
        }

        public static CNIcomponent readXML(string xml)
        {
            File fi = new File();
            fi.fid = getIntFromXML(xml, "a");
            fi.acctid = getIntFromXML(xml, "b");
            fi.filename = getStrFromXML(xml, "c");
            fi.description = getStrFromXML(xml, "d");
            fi.date = getDateFromXML(xml, "e");
            fi.table = getIntFromXML(xml, "f");
            return fi;
        }

        public override string ToString()
        {
            // A record with no date shows as "".
            if (date != null)
                return filename;
            return "";
        }

        /// <summary>
        /// Creates or overwrites the target. Any exception is swallowed, so the caller gets no sign
        /// of failure.
        /// </summary>
        public static void writeFile(byte[] data, string name)
        {
            try
            {
                FileStream @out = new FileStream(name, FileMode.Create);
                @out.Write(data, 0, data.Length);
                @out.Close();
            }
            catch (Exception)
            {
            }
        }

        public virtual string writeXML()
        {
            return makexml(fid, "a") + makexml(acctid, "b") + makexml(filename, "c") + makexml(description, "d") + makexml(date, "e") + makexml(table, "f");
        }
    }
}
