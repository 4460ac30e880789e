using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.IO;
using System.Text;
using ImportZenvedexUPCCD;

namespace normeto.libs
{
    /// <summary>
    /// This class used to implement the function to take snapshot
    /// on the inventory for count
    /// </summary>
    public class SnapshotInv
    {
        /// <summary>
        /// Holds one inventory snapshot: a timestamp, a name, and the frames, contacts and misc
        /// sections packed into one Deflate-compressed UTF-8 string.
        /// </summary>
        public DateTime date;
        public string name;
        public byte[] invdata;
        /// <summary>
        /// Original size of the String that used to generate the byte[]
        /// Used to be decompressed back to the String
        /// </summary>
        public int size;



        /////////////////////////////////////////////////
        public SnapshotInv(DateTime _date, string _name, string _frames, string _contacts, string _misc)
        {
            this.date = _date;
            this.name = _name;

            // Packs the three sections behind a length header and compresses them. None of the
            // three strings may be null.
            compress(_frames, _contacts, _misc);
        }

        public SnapshotInv(DateTime _date, string _name, string _invdata)
        {
            this.date = _date;
            this.name = _name;

            // Compresses the string as given. decompress expects the length header that the
            // three-part compress writes, so this string must already carry it.
            compress(_invdata);
        }

        /// <summary>
        /// Takes data that is already compressed. _size must be the UTF-8 byte length of the
        /// uncompressed string behind _invdata, because decompress allocates exactly that many
        /// bytes.
        /// </summary>
        public SnapshotInv(DateTime _date, string _name, byte[] _invdata, int _size)
        {
            this.date = _date;
            this.name = _name;
            this.invdata = _invdata;
            this.size = _size;
        }

        /// <summary>
        /// Compress the all inventory into compressed the byte[]
        /// This method call other inventory compress method to make the total String
        /// and then call another compress method to compress the total String
        /// </summary>
        /// <param name="frames"></param>
        /// <param name="contacts"></param>
        /// <param name="misc"></param>
        public void compress(string frames, string contacts, string misc)
        {
            StringBuilder totalStb = new StringBuilder();
            // The header records each section's length in characters, each followed by its marker
            // letter. For example, frames "ab", contacts "" and misc "xyz" give "2F0C3Mabxyz".
            // Digits are never F, C or M, so the first of each letter always lies in the header,
            // even when the sections contain those letters.
            totalStb.Append(frames.Length.ToString()).Append('F').Append(contacts.Length.ToString()).Append('C').Append(misc.Length.ToString()).Append('M');

            totalStb.Append(frames).Append(contacts).Append(misc);
            compress(totalStb.ToString());
        }
        /// <summary>
        /// Compress the total inventory String
        /// </summary>
        /// <param name="totalString"></param>
        public void compress(string totalString)
        {
            // size is the UTF-8 byte count, not the character count. The two differ as soon as any
            // non-ASCII character appears.
            byte[] rawData = Encoding.UTF8.GetBytes(totalString);
            size = rawData.Length;
            MemoryStream ms = new MemoryStream();
            DeflateStream compressedzipStream = new DeflateStream(ms, CompressionMode.Compress);
            compressedzipStream.Write(rawData, 0, rawData.Length);
            // The Deflate stream must be closed before ToArray so that its final block is written
            // into ms. Reading ms earlier gives incomplete data.
            compressedzipStream.Close();
            invdata = ms.ToArray();
            ms.Close();
        }

        /// <summary>
        /// Decompress the compressed byte[] into the String
        /// and then Call another decompress method to retrieve the inventory
        /// </summary>
        /// <param name="frames"></param>
        /// <param name="contacts"></param>
        /// <param name="misc"></param>
        public void decompress(out string frames, out string contacts, out string misc)
        {
            MemoryStream inputStream = new MemoryStream(invdata);
            DeflateStream compressedzipStream = new DeflateStream(inputStream, CompressionMode.Decompress);
            // The buffer is sized from size, so a size smaller than the real uncompressed length
            // cuts the text short.
            byte[] outBuffer = new byte[size];
            int readBytesNum = compressedzipStream.Read(outBuffer, 0, size);
            compressedzipStream.Close();
            string all = Encoding.UTF8.GetString(outBuffer, 0, readBytesNum);
            inputStream.Close();
            // IndexOf finds the header markers because they come before all section text. A string
            // without a header makes these parses throw.
            int framesLen = Int32.Parse(all.Substring(0, all.IndexOf('F')));
            int contactsLen = Int32.Parse(all.Substring(all.IndexOf('F') + 1, all.IndexOf('C') - all.IndexOf('F') - 1));
            int miscLen = Int32.Parse(all.Substring(all.IndexOf('C') + 1, all.IndexOf('M') - all.IndexOf('C') - 1));

            // The sections follow the M back to back, in frames, contacts, misc order. The offsets
            // are character counts, matching the lengths written by compress.
            frames = all.Substring(all.IndexOf('M') + 1, framesLen);
            contacts = all.Substring(all.IndexOf('M') + 1 + framesLen, contactsLen);
            misc = all.Substring(all.IndexOf('M') + 1 + framesLen + contactsLen, miscLen);
        }

        /// <summary>
        /// Generate the String including the basic inventory information
        /// for frames used in the snapshot
        /// </summary>
        /// <param name="frames"></param>
        /// <param name="locid"></param>
        /// <returns></returns>
        public static string framesString(Frame[] frames, int locid)
        {
            StringBuilder framesStb = new StringBuilder();
            try
            {
                int itemnum;
                itemnum = 5;
                // The column count comes first, then the column names. Every field, including the
                // last one of each row, ends with a comma, and no line breaks are written. A
                // reader splits rows by counting fields with this number (5).
                framesStb.Append(itemnum.ToString()).Append(",Frame UPC,Quantity,xml,Is Deleted,ID,");
                for (int i = 0; i < frames.Length; ++i)
                {
                    framesStb
                        .Append(frames[i].UpcNum)
                        .Append(',')
                        .Append(frames[i].getQuant(locid))
                        .Append(',')
                        .Append(Utilities.validateStrCSV(frames[i].getXML()))
                        .Append(',')
                        .Append(Utilities.validateStrCSV(Convert.ToInt16(frames[i].isDeleted).ToString()))
                        .Append(',')
                        .Append(frames[i].cniframeid)
                        .Append(',');
                }
            }
            catch (Exception)
            {
                // Any failure, including a null frames array, returns this text instead of
                // throwing. Callers must check for it, since compress would store it as the frames
                // section.
                return "Error: framesString";
            }
            return framesStb.ToString();
        }

        /// <summary>
        /// Generate the String including the basic inventory information
        /// for Contacts used in the snapshot
        /// </summary>
        /// <param name="contacts"></param>
        /// <param name="locid"></param>
        /// <returns></returns>
        public static string contactsString(Contact[] contacts, int locid)
        {
            StringBuilder contactsStb = new StringBuilder();
            try
            {
                int itemnum;
                itemnum = 4;
                // Contacts carry four columns and no deleted flag, unlike frames and misc.
                contactsStb.Append(itemnum.ToString()).Append(",Contact UPC,Quantity,xml,ID,");
                // A null array loads every contact through NORMETOAdmin.Admin. frames has no such
                // fallback.
                if (contacts == null)
                    contacts = NORMETOAdmin.Admin.getAllContacts();

                for (int i = 0; i < contacts.Length; ++i)
                {
                    contactsStb
                        .Append(contacts[i].UpcNum)
                        .Append(',')
                        .Append(contacts[i].getQuant(locid))
                        .Append(',')
                        .Append(Utilities.validateStrCSV(contacts[i].getXML()))
                        .Append(',')
                        .Append(contacts[i].cniframeid)
                        .Append(',');
                }
            }
            catch (Exception)
            {
                return "Error: contactsString";
            }
            return contactsStb.ToString();
        }

        /// <summary>
        /// Generate the String including the basic inventory information
        /// for misc used in the snapshot
        /// </summary>
        /// <param name="miscs"></param>
        /// <param name="locid"></param>
        /// <returns></returns>
        public static string miscsString(InventoryClass[] miscs, int locid)
        {
            StringBuilder miscsStb = new StringBuilder();
            try
            {
                int itemnum;
                itemnum = 5;
                miscsStb.Append(itemnum.ToString()).Append(",Misc UPC,Quantity,xml,IsDeleted,ID,");
                // A null array loads every Misc-type inventory item.
                if (miscs == null)
                    miscs = NORMETOAdmin.Admin.getAllInventoryItems(InventoryItemType.Misc);

                for (int i = 0; i < miscs.Length; ++i)
                {
                    miscsStb
                        .Append(miscs[i].UpcNum)
                        .Append(',')
                        .Append(miscs[i].getQuant(locid))
                        .Append(',')
                        .Append(Utilities.validateStrCSV(miscs[i].getXML()))
                        .Append(',')
                        .Append(Utilities.validateStrCSV((Convert.ToInt16(miscs[i].isDeleted)).ToString()))
                        .Append(',')
                        .Append(miscs[i].cniframeid)
                        .Append(',');
                }
            }
            catch (Exception)
            {
                return "Error: miscsString";
            }
            return miscsStb.ToString();
        }


    }
    public class SnapshotComparer : IComparer<SnapshotInv>
    {
        /// <summary>
        /// Orders snapshots by date, so sorting puts the oldest first. Equal dates compare as 0 and
        /// names are ignored. A null argument throws.
        /// </summary>
        public int Compare(SnapshotInv x, SnapshotInv y)
        {
            if (x.date > y.date)
                return 1;
            else if (y.date > x.date)
                return -1;
            else
                return 0;

        }
    }
}
