/*
 * Connects a desktop client to a remote web service over form-encoded HTTP POSTs and reads its XML
 * replies. Each static method builds its request with Utilities.getPostDataIn2Arrays from a row of
 * field names and a matching row of values, sends it to the shared base address plus an operation
 * name, then reads fixed child positions of the returned XML. The login path first obtains a
 * session id and then opens a browser address carrying it. The classes at the end map a payment
 * reply for XmlSerializer.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Serialization;


namespace normeto.opti.billflash
{
    public class BillFlash
    {
        /// <summary>
        /// Opens a browser on the service, signed in when possible: it gets a session id, then
        /// opens the "Process" address with that id and action "s"; otherwise it opens the public
        /// home page.
        /// </summary>
        public static void loginBillFlash(String username, String password)
        {

            // Stays empty unless both credentials are present, a reply arrives and it parses, so
            // any failure along the way ends at the home page.
            string sid = "";
            if (!String.IsNullOrEmpty(password) && !String.IsNullOrEmpty(username))
            {
                //GetSID
                string retSID = Utilities.sendWebData(url + "GetSid", "POST",
                      Utilities.getPostDataIn2Arrays(
                        new string[][] {
                        new string[]{"username","password"},
                        new string[]{username, password } }),
                        "application/x-www-form-urlencoded; charset=UTF-8", null, null, true);

                if (!String.IsNullOrEmpty(retSID))
                {
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(retSID);
                        // Takes all text under the document's second top-level node; a reply
                        // without that node throws here and leaves sid empty.
                        sid = doc.ChildNodes[1].InnerText;
                    }
                    catch (Exception e1)
                    {

                    }
                }
            }



            if (!string.IsNullOrEmpty(sid))
                Process.Start(url + "Process?" +
                Utilities.getPostDataIn2Arrays(
                        new string[][] {
                        new string[]{"username","action"},
                        new string[]{username, "s" } })
                        + "&sid=" + sid);
            else
                Process.Start("http://www.billflash.com");
        }

        /// <summary>
        /// Returns the remittance entries for one biller as raw inner XML strings, or null when
        /// credentials are missing, the reply is empty or its status is not "Successful".
        /// </summary>
        public static List<String> getBillFlashRemit(String username, String password, string billerID)
        {


            if (!String.IsNullOrEmpty(password) && !String.IsNullOrEmpty(username))
            {

                //GetList
                string retRemitList = Utilities.sendWebData(url + "Process", "POST",
                      Utilities.getPostDataIn2Arrays(
                        new string[][] {
                        new string[]{"username","password","billerid","action"},
                        new string[]{username, password,  billerID,"BillerRemitList" } }),
                        "application/x-www-form-urlencoded; charset=UTF-8", null, null, true);



                if (!String.IsNullOrEmpty(retRemitList))
                {

                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(retRemitList);
                        // The status is read from the first child of the second child of the
                        // second top-level node; any other value, including a differently cased
                        // one, yields null rather than an error list.
                        if (doc.ChildNodes[1].ChildNodes[1].ChildNodes[0].InnerText != "Successful")
                            return null;

                        List<String> ret = new List<String>();
                        // Each child of the root's third child becomes one list entry, so a
                        // successful reply with no entries returns an empty list.
                        for (int i = 0; i < doc.ChildNodes[1].ChildNodes[2].ChildNodes.Count; i++)
                            ret.Add(doc.ChildNodes[1].ChildNodes[2].ChildNodes[i].InnerXml);
                        return ret;
                    }

                    catch (Exception e1)
                    {
                        // A parse or position failure returns a list instead of null, so callers
                        // can tell it apart: "ERROR", then the reply or a note, then the exception
                        // text.
                        List<String> ret = new List<String>();
                        ret.Add("ERROR");
                        // Replies over 500 characters are replaced by a fixed note; for example a
                        // 600-character reply gives the note, while a 40-character one is copied
                        // as is.
                        if (retRemitList.Length > 500)
                            ret.Add("Error connecting to BillFlash (long xml return):");
                        else
                            ret.Add(retRemitList);
                        ret.Add(e1.ToString());
                        return ret;
                    }

                }

            }



            return null;
        }



        /// <summary>
        /// Sends one local file's name and full text content to the "Upload" operation and shows
        /// the service's reply in a message box.
        /// </summary>
        public static bool uploadDoc(String username, String password, String filename)
        {
            FileInfo info = new FileInfo(filename);

            // The file check runs before the credential check, so with both missing only the
            // missing-file box appears.
            if (!info.Exists)
            {
                normeto.opti.utilities.CustomMessageBox.ShowBox("No File Found", "Missing File: " + filename);
                return false;
            }


            if (String.IsNullOrEmpty(password) || String.IsNullOrEmpty(username))
            {
                normeto.opti.utilities.CustomMessageBox.ShowBox("Missing Login Info", "Missing Username / Password");
                return false;
            }

            //now upload
            try
            {

                // Only the file name without its directory is sent, while the full path is used to
                // read the content.
                String fn = info.Name;
                // The whole file is read as text and sent as one form field, so binary content is
                // not preserved.
                String contents = File.ReadAllText(filename);

                String retDoc = normeto.opti.utilities.Utilities.sendWebData(url + "Upload", "POST",
                  normeto.opti.utilities.Utilities.getPostDataIn2Arrays(
                    new string[][] {
                    new string[]{"username","password","filename","fileContents"},
                    new string[]{username, password, fn, contents } }),
                    "application/x-www-form-urlencoded; charset=UTF-8", null, null, true);

                if (!String.IsNullOrEmpty(retDoc))
                {
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(retDoc);
                        // On a parseable reply the message shows the text of its second top-level
                        // node; otherwise the raw reply is shown unchanged.
                        retDoc = doc.ChildNodes[1].InnerText;
                    }
                    catch (Exception e2)
                    {

                    }
                }

                normeto.opti.utilities.CustomMessageBox.ShowBox("Response", retDoc);
                // Returns true once a reply has been shown, whatever the service said; false means
                // the read, send or message box threw.
                return true;


            }
            catch (Exception e) { }
            return false;

        }



        /// <summary>
        /// Returns the same fixed text of nine comma-separated records, lines joined by CR LF with
        /// none after the last, whatever arguments are passed.
        /// </summary>
        public static String getNCOA(String username, String password, string name, string address, string zip)
        {
            return
            "109828,2049730,29582,Alex J Doe,,100 Sample Loop,Colville,WA,99114,ALEX J DOE,200 EXAMPLE WAY,,COLVILLE,WA,99114-0000,M,2015-03,F-Family,N,141666794\r\n" +
            "109828,2118374,27452,Jane Roe, Po Box 1000,,Airway Heights, WA,99001,JANE ROE,300 TEST ST,, CHENEY, WA,99004 - 0000,M,2015 - 07,I - Individual,N,144986585\r\n" +
            "109828,2273038,27452,Jane Roe, Po Box 1000,,Airway Heights, WA,99001,JANE ROE,300 TEST ST,, CHENEY, WA,99004 - 0000,M,2015 - 07,I - Individual,N,148575529\r\n" +
            "109828,2273038,35068,Chris Sample,400 W Demo Rd,,Chewelah,WA,99109,CHRIS SAMPLE,500 E MOCK AVE APT 1,,COLVILLE,WA,99114 - 0000,M,2016 - 10,I - Individual,N,148575589\r\n" +
            "109828,2327005,17340,Pat Q Public,P O Box 2000,,Republic,WA,99166,PAT Q PUBLIC,600 S FICTION AVE APT 5,,REPUBLIC,WA,99166 - 0000,M,2016 - 04,I - Individual,N,150995569\r\n" +
            "109828,2327005,27452,Jane Roe, Po Box 1000,,Airway Heights, WA,99001,JANE ROE,300 TEST ST,, CHENEY, WA,99004 - 0000,M,2015 - 07,I - Individual,N,150995539\r\n" +
            "109828,2327005,35068,Chris Sample,400 W Demo Rd,,Chewelah,WA,99109,CHRIS SAMPLE,500 E MOCK AVE APT 1,,COLVILLE,WA,99114 - 0000,M,2016 - 10,I - Individual,N,150995599\r\n" +
            "109828,2489757,17340,Pat Q Public,P O Box 2000,,Republic,WA,99166,PAT Q PUBLIC,600 S FICTION AVE APT 5,,REPUBLIC,WA,99166 - 0000,M,2016 - 04,I - Individual,N,154448378\r\n" +
            "109828,2489757,27452,Jane Roe, Po Box 1000,,Airway Heights, WA,99001,JANE ROE,300 TEST ST,, CHENEY, WA,99004 - 0000,M,2015 - 07,I - Individual,N,154448589";
        }




        public static bool Demo = false;
        /// <summary>
        /// Base address that every request and browser address above is built from by appending an
        /// operation name.
        /// </summary>
        static String url = "https://billflash.com/BillflashAPI.asmx/";




    }



    /// <summary>
    /// One payment in a reply; every element maps to a string, so amounts and dates stay unparsed
    /// text.
    /// </summary>
    [XmlRoot(ElementName = "PaymentAPIRetValue")]
    public class PaymentAPIRetValue
    {
        [XmlElement(ElementName = "Amount")]
        public string Amount { get; set; }
        [XmlElement(ElementName = "Date")]
        public string Date { get; set; }
        [XmlElement(ElementName = "AccountNo")]
        public string AccountNo { get; set; }
        [XmlElement(ElementName = "InternalMemo")]
        public string InternalMemo { get; set; }
        [XmlElement(ElementName = "CustomerMessage")]
        public string CustomerMessage { get; set; }
        [XmlElement(ElementName = "ConfirmationId")]
        public string ConfirmationId { get; set; }
        [XmlElement(ElementName = "ePayMethod")]
        public string EPayMethod { get; set; }
        [XmlElement(ElementName = "TransactionType")]
        public string TransactionType { get; set; }
        [XmlElement(ElementName = "MaskedActNum")]
        public string MaskedActNum { get; set; }
        [XmlElement(ElementName = "CheckNumber")]
        public string CheckNumber { get; set; }
        [XmlElement(ElementName = "AccountNumber")]
        public string AccountNumber { get; set; }
    }

    /// <summary>
    /// Wraps the repeated PaymentAPIRetValue elements; with XmlElement on a list they appear
    /// directly under Data with no extra wrapper element.
    /// </summary>
    [XmlRoot(ElementName = "Data")]
    public class Data
    {
        [XmlElement(ElementName = "PaymentAPIRetValue")]
        public List<PaymentAPIRetValue> PaymentAPIRetValue { get; set; }
    }

    /// <summary>
    /// Root of a payment reply: a status, a description and the payment data.
    /// </summary>
    [XmlRoot(ElementName = "PaymentAPIReturnObject")]
    public class PaymentAPIReturnObject
    {
        [XmlElement(ElementName = "Status")]
        public string Status { get; set; }
        [XmlElement(ElementName = "Description")]
        public string Description { get; set; }
        [XmlElement(ElementName = "Data")]
        public Data Data { get; set; }
        /// <summary>
        /// Bound to the xmlns namespace, so these two properties catch the xsi and xsd namespace
        /// declarations on the root element.
        /// </summary>
        [XmlAttribute(AttributeName = "xsi", Namespace = "http://www.w3.org/2000/xmlns/")]
        public string Xsi { get; set; }
        [XmlAttribute(AttributeName = "xsd", Namespace = "http://www.w3.org/2000/xmlns/")]
        public string Xsd { get; set; }
    }





}
