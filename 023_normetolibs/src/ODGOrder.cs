/*
 * Represents one contact-lens product order, flattens it into a single comma-separated record, and
 * moves order and result files over FTP or SFTP. Order data is set through the properties, and
 * ToString writes it out in a fixed column order for a file that the caller builds. sendOrder or
 * Upload then sends that file. Results are read back from the remote "out" folder: getResults
 * lists the text files there, getFile downloads one by name, and removeFile deletes it. Every FTP
 * method builds its address from the shared static odgURL, so changing that value moves all of
 * them together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using Tamir.SharpSsh;
using System.Windows.Forms;
using normeto.opti.utilities;

namespace normeto.libs {
    /// <summary>
    /// Cloning goes through the ICloneable members below, which copy every field shallowly and then
    /// replace only the product through the shared clone helper.
    /// </summary>
    [Serializable]
    public class ODGOrder: VelteRix.ICloneable_Custom, ICloneable {
        /// <summary>
        /// Values 1 to 3 are set explicitly so that the numbers stay fixed if members are
        /// reordered, but the written record uses getShipTypeNum rather than these raw values.
        /// </summary>
        public enum ODGShipType { OfficeAddress = 1, PatientAddress = 2, BillingAddress = 3 }
        public enum OrderStatus { Pending, Sent }

        /// <summary>
        /// Base address for every FTP request. sendOrder adds "/" and the file name, getFileList
        /// adds the directory name directly, and getFile and removeFile add "out/" and the file
        /// name.
        /// </summary>
        public static string odgURL = "ftp://orders.opticaldg.com/";
        /// <summary>
        /// Each pair couples a shipping code with a display label. ShippingMethod holds a string
        /// that is written unchanged into the record.
        /// </summary>
        public static SelectableItem[] ShippingMethods= { new SelectableItem("99F","USPS First Class Mail"),new SelectableItem("99P","USPS Priority Mail"),
                                             new SelectableItem("923","UPS 2 Day Delivery"),new SelectableItem("921","UPS Express AM Delivery"),
                                             new SelectableItem("924","UPS Ground Delivery"),new SelectableItem("922","UPS Next Day PM Delivery"),
                                             new SelectableItem("925","UPS Express Saturday Delivery")};
        public int locid;
        private int acctid;
        private int dbID;
        private OrderStatus status;
        private DateTime? date;
        private string upc;
        private CLProduct product;
        private string shipTo;
        private string eye;
        private int quantity;
        private ODGShipType shipType;
        private string patientFirstName;
        private string patientLastName;
        private string address;
        private string address2;
        private string city;
        private string state;
        private string zip;
        private string orderID;
        private string comment;
        private string shipMethod;
        private string customerNumber;
        private string description;

        public ODGOrder() {
        }

        public int Acctid {
            get { return acctid; }
            set { acctid = value; }
        }

        public int DbID {
            get { return dbID; }
            set { dbID = value; }
        }

        public OrderStatus Status {
            get { return status; }
            set { status = value; }
        }

        public DateTime? Date {
            get { return date; }
            set { date = value; }
        }

        public string UPC {
            get { return upc; }
            set { upc = value; }
        }

        public CLProduct Product {
            get { return product; }
            set { product = value; }
        }

        public string ShipTo {
            get { return shipTo; }
            set { shipTo = value; }
        }
        
        public string Eye {
            get { return eye; }
            set { eye = value; }
        }

        public int Quantity {
            get { return quantity; }
            set { quantity = value; }
        }

        /// <summary>
        /// Maps the ship type to the number written in the record. BillingAddress (3) becomes 2,
        /// the same as PatientAddress, and OfficeAddress stays 1, so the record only ever holds 1
        /// or 2.
        /// </summary>
        private int getShipTypeNum(ODGShipType type) {
            if (type == ODGShipType.BillingAddress) return 2;
            else return (int)type;
        }

        public ODGShipType ShipType {
            get { return shipType; }
            set { shipType = value; }
        }

        public string PatientFirstName {
            // Returns "" instead of null so that callers can concatenate or compare without a null
            // check. The ToString record reads the field directly instead, so it does not go
            // through this property.
            get { if (patientFirstName == null) return ""; return patientFirstName; }
            set { patientFirstName = value; }
        }

        public string PatientLastName {
            get { if (patientLastName == null) return ""; return patientLastName; }
            set { patientLastName = value; }
        }

        public string Address {
            get { return address; }
            set { address = value; }
        }

        public string Address2 {
            get { return address2; }
            set { address2 = value; }
        }

        public string City {
            get { return city; }
            set { city = value; }
        }

        public string State {
            get { return state; }
            set { state = value; }
        }

        public string ZipCode {
            get { return zip; }
            set { zip = value; }
        }

        public string OrderID {
            get { return orderID; }
            set { orderID = value; }
        }

        public string Comment {
            get { return comment; }
            set { comment = value; }
        }

        public string ShippingMethod {
            get { return shipMethod; }
            set { shipMethod = value; }
        }

        public string CustomerNumber {
            get { return customerNumber; }
            set { customerNumber = value; }
        }

        public string Description {
            get { return description; }
            set { description = value; }
        }
        /// <summary>
        /// Builds one record with columns in this order: UPC, ship-to, eye, quantity, ship type
        /// number, first name, last name, address, address2, an always-empty column, city, state,
        /// zip, order ID, comment, ship method, customer number, a literal empty quoted column, and
        /// description. Every string column passes through validateStrCSV, while quantity and the
        /// ship type number are written as plain numbers. The column order is the record layout, so
        /// reordering these appends changes the output file.
        /// </summary>
        public override string ToString() {
            StringBuilder sb = new StringBuilder();
            sb.Append(Utilities.validateStrCSV(upc)).Append(",").Append(Utilities.validateStrCSV(shipTo)).Append(",");
            sb.Append(Utilities.validateStrCSV(eye)).Append(",").Append(quantity).Append(",").Append(getShipTypeNum(shipType)).Append(",");
            sb.Append(Utilities.validateStrCSV(patientFirstName)).Append(",").Append(Utilities.validateStrCSV(patientLastName)).Append(",");
            // The doubled ',' adds an empty column between address2 and city.
            sb.Append(Utilities.validateStrCSV(address)).Append(',').Append(Utilities.validateStrCSV(address2)).Append(',').Append(',');
            sb.Append(Utilities.validateStrCSV(city)).Append(",").Append(Utilities.validateStrCSV(state)).Append(",");
            sb.Append(Utilities.validateStrCSV(zip)).Append(",").Append(Utilities.validateStrCSV(orderID)).Append(",");
            sb.Append(Utilities.validateStrCSV(comment)).Append(",").Append(Utilities.validateStrCSV(shipMethod)).Append(",");
            sb.Append(Utilities.validateStrCSV(customerNumber)).Append(",");
            // Writes a quoted empty value instead of a field, which keeps the description in the
            // final column.
            sb.Append("\"\",");
            sb.Append(Utilities.validateStrCSV(description));
            return sb.ToString();
        }

        #region ICloneable Members
        public object Clone() {
            // MemberwiseClone copies every field as it is, so strings, dates and numbers are
            // shared or copied by value. The call below then replaces only the product reference.
            ODGOrder newOrder = (ODGOrder)MemberwiseClone();
            Clone(newOrder, false);
            return newOrder;
        }
        public object Clone(bool partial) {
            ODGOrder newOrder = (ODGOrder)MemberwiseClone();
            Clone(newOrder, partial);
            return newOrder;
        }
        /// <summary>
        /// Does nothing when the target is null or not an ODGOrder. The partial flag is passed to
        /// the clone helper for both of its flag arguments.
        /// </summary>
        public void Clone(object clone, bool partial) {
            if (clone == null || !(clone is ODGOrder)) return;
            ODGOrder newOrder = (ODGOrder)clone;
            newOrder.product = VelteRix.BasicUtilities.clone(product, partial, partial);
        }
        #endregion
        /// <summary>
        /// Nothing here catches exceptions, so a connect or transfer failure reaches the caller.
        /// The method returns true only when every step has finished, so it never returns false.
        /// The transfer handlers only write progress to the log.
        /// </summary>
        public static bool Upload(string server, string username, string password, string filename) {
            Sftp sftpBase = new Sftp(server, username, password);
            sftpBase.OnTransferStart += new FileTransferEvent(sftpBase_OnTransferStart);
            sftpBase.OnTransferEnd += new FileTransferEvent(sftpBase_OnTransferEnd);
            Logger.Write("Trying to Open Connection...");
            sftpBase.Connect();
            Logger.Write("Connected Successfully !");
            sftpBase.Put(filename);
            Logger.Write("Trying to Close Connection...");
            sftpBase.Close();
            Logger.Write("DisConnected Successfully !");
            return true;
        }
        private static void sftpBase_OnTransferStart(string src, string dst, int transferredBytes, int totalBytes, string message) {
            Logger.Write("File Transfer Started...");
            Logger.Write("Transferred Bytes :"+transferredBytes.ToString());
        }
        private static void sftpBase_OnTransferEnd(string src, string dst, int transferredBytes, int totalBytes, string message) {
            Logger.Write("File Transfer is in Progress stage...");
            Logger.Write("Transferred Bytes :" + transferredBytes.ToString());
            Logger.Write("Total Bytes :" + totalBytes.ToString());
        }
        /// <summary>
        /// Any failure, including a missing file, a login error or a server rejection, is shown in
        /// a message box and makes the method return false. The file is uploaded under its own
        /// name, without its directory, into the root of odgURL.
        /// </summary>
        public static bool sendOrder(string fileName, string customerid, string password) {
            try {
                FileInfo fi = new FileInfo(fileName);
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new Uri(ODGOrder.odgURL).ToString() + "/" + fi.Name);
                request.Method = WebRequestMethods.Ftp.UploadFile;
                request.Proxy = null;
                request.UseBinary = true;
                request.Credentials = new NetworkCredential(customerid, password);
                // The whole file is loaded into memory first. Convert.ToInt32 throws
                // OverflowException for a file larger than int.MaxValue bytes, and that exception
                // lands in the catch below.
                byte[] targetBytes = new byte[fi.Length];
                using (FileStream fs = fi.OpenRead()) {
                    fs.Read(targetBytes, 0, Convert.ToInt32(fi.Length));
                }
                using (Stream sw = request.GetRequestStream()) {
                    sw.Write(targetBytes, 0, targetBytes.Length);
                }
                // GetResponse sends the request and waits for the server's answer, so a rejected
                // upload throws here instead of returning true.
                FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                return true;                
            } catch (System.Exception ex) {
                MessageBox.Show(ex.Message);
            }
            return false;
        }
        /// <summary>
        /// The directory is appended without a separator, so callers pass a name such as "out" that
        /// fits directly after the base address. The request uses active mode (UsePassive false)
        /// and does not keep the connection open. Each line of the listing becomes one entry, and
        /// any exception silently gives an empty array.
        /// </summary>
        public static string[] getFileList(string directory, string customerid, string password) {
            List<string> results = new List<string>();
            try {
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new Uri(ODGOrder.odgURL).ToString() + directory);
                request.UseBinary = true;
                request.Credentials = new NetworkCredential(customerid, password);
                request.Method = WebRequestMethods.Ftp.ListDirectory;
                request.Proxy = null;
                request.KeepAlive = false;
                request.UsePassive = false;
                WebResponse response = request.GetResponse();
                StreamReader reader = new StreamReader(response.GetResponseStream());
                string line = reader.ReadLine();
                while (line != null) {
                    results.Add(line);
                    line = reader.ReadLine();
                }
                response.Close();
                reader.Close();
                return results.ToArray();
            } catch (System.Exception) {}
            return new string[0];
        }
        /// <summary>
        /// Downloads the named file from the "out" folder and returns its whole content as one
        /// string. Any failure returns "", so callers cannot tell a failed download from an empty
        /// file.
        /// </summary>
        public static string getFile(string filename, string customerid, string password) {
            WebResponse response = null;
            StreamReader reader = null;
            try {
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new Uri(ODGOrder.odgURL).ToString() + "out/" + filename);
                request.UseBinary = true;
                request.Credentials = new NetworkCredential(customerid, password);
                request.Method = WebRequestMethods.Ftp.DownloadFile;
                request.Proxy = null;
                request.KeepAlive = false;
                request.UsePassive = false;
                response = request.GetResponse();
                Stream responseStream = response.GetResponseStream();
                reader = new StreamReader(responseStream);
                string line = reader.ReadToEnd();
                reader.Close();
                responseStream.Close();
                return line;
            } catch (System.Exception) {
                if (reader != null) {
                    reader.Close();
                }
                return "";
            }
        }
        /// <summary>
        /// Deletes the named file from the "out" folder. Returns true once the server answers and
        /// false on any exception, including a file that does not exist.
        /// </summary>
        public static bool removeFile(string filename, string customerid, string password) {
            try {
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new Uri(ODGOrder.odgURL).ToString() + "out/" + filename);
                request.UseBinary = true;
                request.Credentials = new NetworkCredential(customerid, password);
                request.Method = WebRequestMethods.Ftp.DeleteFile;
                request.Proxy = null;
                request.KeepAlive = false;
                request.UsePassive = false;
                WebResponse response = request.GetResponse();
                response.Close();
                return true;
            } catch (System.Exception) {
                return false;
            }
        }
        /// <summary>
        /// Keeps only listing entries that end with ".txt". For example, a listing of "a.txt" and
        /// "b.csv" gives just "a.txt". getFileList already turns its own failures into an empty
        /// array, so a connection problem usually gives an empty result here rather than a message
        /// box.
        /// </summary>
        public static string[] getResults(string customerid, string password) {
            try {
                string[] fileList = getFileList("out",customerid,password);
                List<string> results = new List<string>();
                for (int i = 0; i < fileList.Length; i++)
                    if (fileList[i].EndsWith(".txt"))
                        results.Add(fileList[i]);
                return results.ToArray();
            } catch (System.Exception ex) {
                MessageBox.Show(ex.Message);
            }
            return new string[0];
        }
    }
}
