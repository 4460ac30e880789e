/*
 * Packs frame, contact and miscellaneous item records into one deflate-compressed blob and unpacks
 * them again. The building constructors turn each record list into a comma-separated section,
 * prefix the sections with a header of their character lengths, encode the text as UTF-8 and
 * compress it. GetData reverses this through Decompress and BuildFrames, BuildContacts and
 * BuildMiscs. Other constructors create an empty snapshot or wrap bytes already in this format.
 * Static helpers convert prices to whole hundredths, map supplier types to numeric codes, and move
 * per-location quantity and reorder values between LocQuantityCollection and a location XML text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace normeto.libs.Inventory
{
    public class SnapshotV1 : ISnapshot
    {
        /// <summary>
        /// Starts with no data: empty bytes, size 0, not loaded, and the current UTC time as its
        /// date.
        /// </summary>
        public SnapshotV1()
        {
            this.DateTime = DateTimeOffset.UtcNow;
            this.Name = string.Empty;
            this.CompressedData = new byte[] { };
            this.DecompressedDataSize = 0;
            this.IsDataLoaded = false;
        }

        public SnapshotV1(DateTimeOffset dateTime, string name)
        {
            this.DateTime = dateTime;
            this.Name = name;
            this.CompressedData = new byte[] { };
            this.DecompressedDataSize = 0;
            this.IsDataLoaded = false;
        }

        /// <summary>
        /// Wraps bytes written elsewhere in this format. The array is kept by reference, not
        /// copied, and the size is stored without being checked against it. The snapshot counts as
        /// loaded only when the array holds at least one byte.
        /// </summary>
        public SnapshotV1(DateTimeOffset dateTime, string name, int decompressedDataSize, byte[] compressedData)
        {
            this.DateTime = dateTime;
            this.Name = name;
            this.CompressedData = compressedData;
            this.DecompressedDataSize = decompressedDataSize;
            this.IsDataLoaded = CompressedData != null && CompressedData.Length > 0;
        }

        /// <summary>
        /// Converts each input record with FromLegacyFrame, FromLegacyContact or FromLegacyMisc,
        /// then compresses the result; a null list is treated as empty.
        /// </summary>
        public SnapshotV1(DateTimeOffset dateTime, string name, IList<ImportZenvedexUPCCD.Frame> frames, IList<normeto.libs.Contact> contacts, IList<InventoryClass> miscs)
        {
            this.DateTime = dateTime;
            this.Name = name;

            var newFrames = new List<SnapshotV1Frame>();
            if (frames != null)
            {
                foreach (var frame in frames)
                {
                    newFrames.Add(SnapshotV1Frame.FromLegacyFrame(frame));
                }
            }

            var newContacts = new List<SnapshotV1Contact>();
            if (contacts != null)
            {
                foreach (var contact in contacts)
                {
                    newContacts.Add(SnapshotV1Contact.FromLegacyContact(contact));
                }
            }

            var newMiscs = new List<SnapshotV1Misc>();
            if (miscs != null)
            {
                foreach (var misc in miscs)
                {
                    newMiscs.Add(SnapshotV1Misc.FromLegacyMisc(misc));
                }
            }

            Compress(newFrames, newContacts, newMiscs);

            // Compress always writes at least the length header, so after a successful build the
            // compressed data is non-empty and the snapshot is marked loaded.
            this.IsDataLoaded = CompressedData != null && CompressedData.Length > 0;
        }

        public SnapshotV1(DateTimeOffset dateTime, string name, IList<SnapshotV1Frame> frames, IList<SnapshotV1Contact> contacts, IList<SnapshotV1Misc> miscs)
        {
            this.DateTime = dateTime;
            this.Name = name;
            // A null list reaches the matching Build*String method, whose catch turns it into an
            // empty section.
            Compress(frames, contacts, miscs);
            this.IsDataLoaded = CompressedData != null && CompressedData.Length > 0;
        }





        /// <summary>
        /// Holds the deflated UTF-8 text; only the constructors and Compress replace it.
        /// </summary>
        public byte[] CompressedData { get; private set; }

        public DateTimeOffset DateTime { get; set; }

        /// <summary>
        /// Counts UTF-8 bytes before compression, not characters, so text with non-ASCII characters
        /// gives a size above its string length.
        /// </summary>
        public long DecompressedDataSize { get; private set; }

        public bool IsDataLoaded { get; private set; }

        public string Name { get; set; }

        /// <summary>
        /// A new array is built on every read, so changing a returned array does not affect later
        /// reads.
        /// </summary>
        public InventoryItemType[] SupportedTypes { get => new InventoryItemType[]{ InventoryItemType.Contact, InventoryItemType.Frame, InventoryItemType.Misc }; }



        /// <summary>
        /// Returns three pairs in the order frames, contacts, miscs, each holding an IList of the
        /// matching SnapshotV1 record type as object, so callers cast by the type tag. A null byte
        /// array yields an empty result, while empty or unreadable data yields the three pairs with
        /// empty lists.
        /// </summary>
        public IList<Tuple<InventoryItemType, object>> GetData()
        {
            var items = new List<Tuple<InventoryItemType, object>>();

            if (CompressedData != null)
            {
                Decompress(out IList<SnapshotV1Frame> frames, out IList<SnapshotV1Contact> contacts, out IList<SnapshotV1Misc> miscs);

                items.Add(new Tuple<InventoryItemType, object>(InventoryItemType.Frame, frames));
                items.Add(new Tuple<InventoryItemType, object>(InventoryItemType.Contact, contacts));
                items.Add(new Tuple<InventoryItemType, object>(InventoryItemType.Misc, miscs));
            }

            return items;
        }

        /// <summary>
        /// Layout: the three section lengths, each followed by its marker letter, then the sections
        /// in the same order. Example: sections of 40, 31 and 36 characters give the header
        /// 40F31C36M followed by 107 characters of section text.
        /// </summary>
        private void Compress(IList<SnapshotV1Frame> frames, IList<SnapshotV1Contact> contacts, IList<SnapshotV1Misc> miscs)
        {
            //build the csv string
            var data = new StringBuilder();
            var framesString = BuildFramesString(frames);
            var contactsString = BuildContactsString(contacts);
            var miscsString = BuildMiscsString(miscs);

            // Lengths are counted in UTF-16 characters, matching the Substring counts Decompress
            // applies to the decoded string.
            data.Append(framesString.Length.ToString(System.Globalization.CultureInfo.InvariantCulture));
            data.Append('F');
            data.Append(contactsString.Length.ToString(System.Globalization.CultureInfo.InvariantCulture));
            data.Append('C');
            data.Append(miscsString.Length.ToString(System.Globalization.CultureInfo.InvariantCulture));
            data.Append('M');
            data.Append(framesString);
            data.Append(contactsString);
            data.Append(miscsString);

            //compress to save space
            byte[] byteArray = Encoding.UTF8.GetBytes(data.ToString());
            int byteArraySize = byteArray.Length;
            using (var inputStream = new MemoryStream(byteArray))
            using (var outputStream = new MemoryStream())
            using (var zip = new DeflateStream(outputStream, CompressionMode.Compress))
            {
                inputStream.CopyTo(zip);
                // The deflate stream must be closed before ToArray so its final block reaches
                // outputStream; reading earlier can give truncated data. ToArray still works after
                // the memory stream has been closed.
                zip.Close();
                byteArray = outputStream.ToArray();
            }

            this.CompressedData = byteArray;
            this.DecompressedDataSize = byteArraySize;
        }

        /// <summary>
        /// Any failure, from bad deflate data to a malformed header or out-of-range lengths, is
        /// caught and yields three empty lists, as does a null or empty byte array. Even if some
        /// lists were already built, no partial result is returned.
        /// </summary>
        private void Decompress(out IList<SnapshotV1Frame> frames, out IList<SnapshotV1Contact> contacts, out IList<SnapshotV1Misc> miscs)
        {
            try
            {
                if (CompressedData != null && CompressedData.Length > 0)
                {
                    string decompressedString;
                    using (var outputStream = new MemoryStream())
                    {
                        using (var compressedStream = new MemoryStream(CompressedData))
                        using (var zip = new DeflateStream(compressedStream, CompressionMode.Decompress))
                        {
                            zip.CopyTo(outputStream);
                            zip.Close();
                            decompressedString = Encoding.UTF8.GetString(outputStream.ToArray());
                        }
                    }

                    //break up the csv string
                    var frameSize = int.Parse(decompressedString.Substring(0, decompressedString.IndexOf('F')));
                    var contactSize = int.Parse(decompressedString.Substring(decompressedString.IndexOf('F') + 1, decompressedString.IndexOf('C') - decompressedString.IndexOf('F') - 1));
                    var miscSize = int.Parse(decompressedString.Substring(decompressedString.IndexOf('C') + 1, decompressedString.IndexOf('M') - decompressedString.IndexOf('C') - 1));
                    var framesString = decompressedString.Substring(decompressedString.IndexOf('M') + 1, frameSize);
                    var contactsString = decompressedString.Substring(decompressedString.IndexOf('M') + 1 + frameSize, contactSize);
                    var miscsString = decompressedString.Substring(decompressedString.IndexOf('M') + 1 + frameSize + contactSize, miscSize);

                    frames = BuildFrames(framesString);
                    contacts = BuildContacts(contactsString);
                    miscs = BuildMiscs(miscsString);

                    return;
                }
            }
            // ReSharper disable once EmptyGeneralCatchClause - failure sets return to empty lists
            catch { }

            frames = new List<SnapshotV1Frame>();
            contacts = new List<SnapshotV1Contact>();
            miscs = new List<SnapshotV1Misc>();
        }

        /// <summary>
        /// Writes the column count, the header names, then each frame's values, every value
        /// followed by a comma. If the list is null or converting any frame throws, the whole
        /// section becomes an empty string rather than a partial one.
        /// </summary>
        private static string BuildFramesString(IList<SnapshotV1Frame> frames)
        {
            StringBuilder framesString = new StringBuilder();

            try
            {
                // number of columns in the array
                int col = 5;

                framesString.Append(col.ToString());
                framesString.Append(",Frame UPC,Quantity,xml,Is Deleted,ID,");

                for (int i = 0; i < frames.Count; i++)
                {
                    string tempString = string.Join(",", SnapshotV1Frame.ToCsvString(frames[i]));
                    framesString.Append(tempString);
                    framesString.Append(',');
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }

            return framesString.ToString();
        }

        /// <summary>
        /// Same layout as the frame section, with four columns.
        /// </summary>
        private static string BuildContactsString(IList<SnapshotV1Contact> contacts)
        {
            StringBuilder contactsString = new StringBuilder();

            try
            {
                // number of columns in the array
                int col = 4;

                contactsString.Append(col.ToString());
                contactsString.Append(",Contact UPC,Quantity,xml,ID,");

                for (int i = 0; i < contacts.Count; i++)
                {
                    string tempString = string.Join(",", SnapshotV1Contact.ToCsvString(contacts[i]));
                    contactsString.Append(tempString);
                    contactsString.Append(',');
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }

            return contactsString.ToString();
        }
        /// <summary>
        /// Same five-column layout as the frame section.
        /// </summary>
        private static string BuildMiscsString(IList<SnapshotV1Misc> miscs)
        {
            StringBuilder miscsString = new StringBuilder();

            try
            {
                // number of columns in the array
                int col = 5;

                miscsString.Append(col.ToString());
                miscsString.Append(",Misc UPC,Quantity,xml,IsDeleted,ID,");

                for (int i = 0; i < miscs.Count; i++)
                {
                    string tempString = string.Join(",", SnapshotV1Misc.ToCsvString(miscs[i]));
                    miscsString.Append(tempString);
                    miscsString.Append(',');
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }

            return miscsString.ToString();
        }

        /// <summary>
        /// Hands the section to readCSV, groups the tokens into rows of the column count, and keeps
        /// each row that FromCsvString turns into a record; rows it returns null for are dropped.
        /// </summary>
        private static List<SnapshotV1Frame> BuildFrames(string framesString)
        {
            var frames = new List<SnapshotV1Frame>();
            var mainArray = GARMEMEX.CSV.readCSV(framesString);
            var newArray = arrayTo2DArray(mainArray);

            for (int i = 0; i < newArray.Length; i++)
            {
                var frame = SnapshotV1Frame.FromCsvString(newArray[i]);
                if (frame != null)
                {
                    frames.Add(frame);
                }
            }

            return frames;
        }

        private static List<SnapshotV1Contact> BuildContacts(string contactsString)
        {
            var contacts = new List<SnapshotV1Contact>();
            var mainArray = GARMEMEX.CSV.readCSV(contactsString);
            var newArray = arrayTo2DArray(mainArray);

            for (int i = 0; i < newArray.Length; i++)
            {
                var contact = SnapshotV1Contact.FromCsvString(newArray[i]);
                if (contact != null)
                {
                    contacts.Add(contact);
                }
            }

            return contacts;
        }

        private static List<SnapshotV1Misc> BuildMiscs(string miscsString)
        {
            var miscs = new List<SnapshotV1Misc>();
            var mainArray = GARMEMEX.CSV.readCSV(miscsString);
            var newArray = arrayTo2DArray(mainArray);

            for (int i = 0; i < newArray.Length; i++)
            {
                var misc = SnapshotV1Misc.FromCsvString(newArray[i]);
                if (misc != null)
                {
                    miscs.Add(misc);
                }
            }

            return miscs;
        }

        /// <summary>
        /// Rows start after the count token and that many header names, then step by the column
        /// count. Example: 12 tokens with a count of 5 start at index 6 and take tokens 6 to 10 as
        /// one row, then stop because 11 is not below 11, so the final token is never read. A short
        /// last row keeps null in its missing cells. Any exception, such as a non-numeric first
        /// token, yields an empty array.
        /// </summary>
        private static string[][] arrayTo2DArray(string[] mainArray)
        {
            try
            {
                var newArray = new List<string[]>();
                var numRows = int.Parse(mainArray[0]); //the first section of the main array gives the number of columns
                for (int i = (numRows + 1); i < (mainArray.Length - 1); i += numRows)
                {
                    var tempArray = new string[numRows];
                    for (int j = 0; j < numRows && ((i + j) < mainArray.Length); j++)
                    {
                        tempArray[j] = mainArray[i + j];
                    }
                    newArray.Add(tempArray);
                }
                return newArray.ToArray();
            }
            catch
            {
            }

            return new string[0][];
        }

        /// <summary>
        /// Prices become whole hundredths, and Convert.ToInt64 rounds half to even: 12.345 becomes
        /// 1234 and 12.355 becomes 1236. A value too large for a long throws OverflowException.
        /// </summary>
        public static string DecimalToXmlString(decimal value) => Convert.ToInt64(value * 100).ToString(System.Globalization.CultureInfo.InvariantCulture);
        /// <summary>
        /// Inverse of DecimalToLong: 1234 becomes 12.34.
        /// </summary>
        public static decimal LongToDecimal(long value) => Convert.ToDecimal(value) / 100;
        public static long DecimalToLong(decimal value) => Convert.ToInt64(value * 100);

        /// <summary>
        /// Unassigned gives 0, Manufacturer 1, Lab 2 and Vendor 3, the same codes
        /// SupplierTypeToManType returns; any other enum value gives an empty string.
        /// </summary>
        public static string SupplierTypeToXmlString(SupplierType supplierType)
        {
            switch(supplierType)
            {
                case SupplierType.Unassigned:
                    return "0";
                case SupplierType.Lab:
                    return "2";
                case SupplierType.Manufacturer:
                    return "1";
                case SupplierType.Vendor:
                    return "3";
            }

            return string.Empty;
        }
        /// <summary>
        /// Any code other than 1, 2 or 3, including 0 and negatives, maps to Unassigned, so unknown
        /// codes are lost on a round trip.
        /// </summary>
        public static SupplierType ManTypeToSupplierType(int manufacturerType)
        {
            switch (manufacturerType)
            {
                case 1:
                    return SupplierType.Manufacturer;
                case 2:
                    return SupplierType.Lab;
                case 3:
                    return SupplierType.Vendor;
            }
            return SupplierType.Unassigned;
        }
        /// <summary>
        /// Unassigned and any unlisted enum value give 0.
        /// </summary>
        public static int SupplierTypeToManType(SupplierType supplierType)
        {
            switch (supplierType)
            {
                case SupplierType.Lab:
                    return 2;
                case SupplierType.Manufacturer:
                    return 1;
                case SupplierType.Vendor:
                    return 3;
            }

            return 0;
        }

        /// <summary>
        /// Builds the text from scratch. For each location, the section keyed by its id is fetched
        /// with getStrFromXML from the text built so far, given its qnt value with updateXML, and
        /// stored back. The reorder pass does the same with reorder, so a location in both
        /// collections ends up with one section holding both values. Only location ids above 1 are
        /// written.
        /// </summary>
        public static string BuildLocXml(LocQuantityCollection quantities, LocQuantityCollection reorderQuantities)
        {
            string fullXml = string.Empty;

            // this makes sure that there is a section of the xml for each location in the quantites collection
            foreach (var quantity in quantities)
            {
                if (quantity.LocationId > 1)
                {
                    string locIdStr = quantity.LocationId.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    string locSubXml = CNIcomponent.getStrFromXML(fullXml, locIdStr);
                    locSubXml = CNIcomponent.updateXML(locSubXml, "qnt", quantity.Quantity.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    fullXml = CNIcomponent.updateXML(fullXml, locIdStr, locSubXml);
                }
            }

            // this xml change is applied for each location that is in the reorderQuantities
            foreach (var quantity in reorderQuantities)
            {
                if (quantity.LocationId > 1)
                {
                    string locIdStr = quantity.LocationId.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    string locSubXml = CNIcomponent.getStrFromXML(fullXml, locIdStr);
                    locSubXml = CNIcomponent.updateXML(locSubXml, "reorder", quantity.Quantity.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    fullXml = CNIcomponent.updateXML(fullXml, locIdStr, locSubXml);
                }
            }

            return fullXml;
        }

        /// <summary>
        /// Does nothing when either collection is null or the text is null or empty. Values go
        /// through AddAtLocation, so they add to existing entries: reading the same text twice into
        /// one collection doubles each quantity and reorder value.
        /// </summary>
        public static void AddQuantitiesFromLocXml(LocQuantityCollection quantities, LocQuantityCollection reorderQuantities, string locXml)
        {
            if (quantities == null || reorderQuantities == null || string.IsNullOrEmpty(locXml))
            {
                return;
            }

            var locIds = MedComp.getIntsFromXML(locXml);

            foreach (var locId in locIds)
            {
                string locIdStr = locId.ToString(System.Globalization.CultureInfo.InvariantCulture);
                string locSubXml = CNIcomponent.getStrFromXML(locXml, locIdStr);
                int quantity = CNIcomponent.getIntFromXML(locSubXml, "qnt");
                int reorder = CNIcomponent.getIntFromXML(locSubXml, "reorder");
                quantities.AddAtLocation(locId, quantity);
                reorderQuantities.AddAtLocation(locId, reorder);
            }
        }
    }
}
