/*
 * Runs card payments, voids and returns through an external TSYS console program, and prints the
 * results as receipts. makePayment serializes and encrypts the payer, launches the program, and
 * takes the encrypted reply that follows a marker in its standard output. It decrypts that reply
 * to JSON and, after checking the result fields, reports the amount through
 * IPaymentMaker.paymentMade; giveRefund first chooses Void or Return and then reuses makePayment.
 * The static helpers read or rewrite stored reply JSON through PaymentResponse. printReceipt
 * builds 32-column text into the static content and sigData fields, which the PrintPage handler
 * draws, so both must be set before printing starts.
 */
using normeto.opti.utilities;
using CYDERO;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace normeto.libs
{
    /// <summary>
    /// Implements IPaymentProcessor; instances hold no state of their own, while receipt printing
    /// goes through the static fields below.
    /// </summary>
    public class CC_TSYS_Wrapper : IPaymentProcessor
    {
        /// <summary>
        /// Shape of the decrypted reply JSON. Every field is a string, and amounts such as
        /// ApprovedAmount and RequestedAmount are digit strings in cents, as the division by 100
        /// and the receipt formatting treat them. ExtData holds XML fragments read by findXMl and
        /// CNIcomponent.
        /// </summary>
        public class PaymentResponse
        {
            public string ApprovedAmount { get; set; }
            public string AuthCode { get; set; }
            public string AvsResponse { get; set; }
            public string BogusAccountNum { get; set; }
            public string CardType { get; set; }
            public string CvResponse { get; set; }
            public string ExtData { get; set; }
            public string ExtraBalance { get; set; }
            public string HostCode { get; set; }
            public string HostResponse { get; set; }
            public string Message { get; set; }
            public string RawResponse { get; set; }
            public string RefNum { get; set; }
            public string RemainingBalance { get; set; }
            public string RequestedAmount { get; set; }
            public string ResultCode { get; set; }
            public string ResultTxt { get; set; }
            public string SigFileName { get; set; }
            public string Timestamp { get; set; }
        }

        /// <summary>
        /// Signature point text taken from ExtData by printReceipt and read by PrintPage; null
        /// skips the signature image.
        /// </summary>
        private static string sigData = null;
        /// <summary>
        /// Receipt text built by printReceipt and drawn by PrintPage; being static, it is shared by
        /// every caller, so a receipt built before an earlier one prints replaces it.
        /// </summary>
        private static string content = null;
        
        public CC_TSYS_Wrapper(string xml)
        {
        }

        /// <summary>
        /// Plain payment with no prior reference, so only the encrypted payer JSON is passed to the
        /// program.
        /// </summary>
        public string makePayment(IPaymentMaker m)
        {
            return makePayment(m, string.Empty);
        }

        //returns the json going off to the cloud from connectTSYS.exe
        public string makePayment(IPaymentMaker m, string previousReference)
        {
            // The program is looked up by relative path, so it must sit in the process working
            // directory; without it the user is told and null is returned.
            if (!System.IO.File.Exists("connectTsys.exe"))
            {
                CustomMessageBox.ShowBox("TSYS is not installed", "Please install TSYS on this station.");
                return null;
            }

            string json = null;

            // Standard output is redirected because the reply is read from it, and redirection
            // requires UseShellExecute to be false.
            Process p = new Process();
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.FileName = "connectTsys.exe";
            // The first argument is a fixed literal; the second is the payer serialized to JSON,
            // encrypted and quoted. A non-empty previousReference adds a third quoted, encrypted
            // argument.
            p.StartInfo.Arguments = "ralnedor!@#$ \"" +  NORMETOAdmin.encrypt(Utilities.obj2json(m)) + "\"";
            if(!string.IsNullOrEmpty(previousReference))
                p.StartInfo.Arguments += " \"" + NORMETOAdmin.encrypt(previousReference) + "\"";

            //this is for debug, we can see just what our input was;
            Logger.Write(NORMETOAdmin.encrypt(Utilities.obj2json(m)));

            p.Start();

            // Reading all output before WaitForExit keeps the child from blocking on a full pipe
            // buffer while this process waits for it to exit.
            string output = p.StandardOutput.ReadToEnd();
            
            p.WaitForExit();
             
            int pIndex = output.IndexOf("alexRules:");		//this requests a separator be put here. needed for tsys -can't trust gui script for separator as it could happen anytime.
            // The marker is 10 characters long, so this keeps only the text after it; with no
            // marker the whole output is used.
            if(pIndex != -1)
                output = output.Substring(pIndex + 10);
            
            // Blank output skips all handling and returns null, with no paymentMade call.
            if(output.Trim() != "")
                try
                {
                    // Any failure in decrypting or parsing lands in the catch below, which shows
                    // the error and returns json, still null if decryption itself failed.
                    json = NORMETOAdmin.decrypt(output);

                    if (m.getTransType() == CCTransType.Sale)
                    {
                        PaymentResponse pg = Utilities.json2obj<PaymentResponse>(json);
                        // A sale with no RefNum is treated as not processed: the result code and
                        // text are shown, and the JSON is returned without calling paymentMade.
                        if (string.IsNullOrEmpty(pg.RefNum))
                        {
                            CustomMessageBox.ShowBox("No CC Payment", "TSYS : Credit Card was not processed [" + pg.ResultCode + ":" + pg.ResultTxt + "]");
                            return json;
                        }

                        if (!string.IsNullOrEmpty(pg.RemainingBalance))
                            CustomMessageBox.ShowBox("Balance Remaining", "Remaining Balance on Card " + pg.RemainingBalance);

                        decimal amt = 0;
                        // ApprovedAmount is in cents, so "2550" parses to 2550 and becomes 25.50.
                        // A missing or non-numeric amount leads to the not-processed message
                        // instead.
                        if (decimal.TryParse(pg.ApprovedAmount, out amt))
                        {
                            amt = amt / 100;
                            long remainingBalanceD = 0;

                            // This is a plain string comparison, so any textual difference between
                            // the requested and approved amounts shows the partial-payment notice;
                            // the payment is still recorded with the approved amount.
                            if (!string.Equals(pg.RequestedAmount, pg.ApprovedAmount))
                                MessageBox.Show("Only a partial payment has been processed.\n Approved " + amt.ToString("F2") + "\n Remaining " + NORMETOAdmin.displayMoney(remainingBalanceD, false));
                            
                            // Reports the raw JSON and the approved dollar amount to the payer,
                            // tagged with the processor name.
                            m.paymentMade(json, amt, "TSYS");
                        }
                        else
                        {
                            CustomMessageBox.ShowBox("No CC Payment", "TSYS : Credit Card was not processed [" + pg.ResultCode + ":" + pg.ResultTxt + "]");
                        }
                    }
                    else
                    {
                        // For voids and returns, a reply without ApprovedAmount, or with ResultTxt
                        // DECLINE, returns null, which giveRefund turns into a PaymentException.
                        PaymentResponse pg = Utilities.json2obj<PaymentResponse>(json);
                        
                        if (string.IsNullOrEmpty(pg.ApprovedAmount))
                            return null;      //nothing important happened

                        if (pg.ResultTxt == "DECLINE")
                        {
                            Logger.MessageBoxShow("Credit card transaction was error " + pg.ResultTxt);
                            return null;
                        }

                        decimal refund = 0;
                        // Only a same-day return sets refund, negated and converted from cents, so
                        // "1000" becomes -10.00. For a void, and for any transaction whose
                        // processing date is not today, refund stays 0 when passed to paymentMade;
                        // the later-day message shows the payer's own amount instead.
                        if (DateTime.Today.Equals(m.getProcessingDate()))
                        {
                            if (m.getTransType() == CCTransType.Void)
                                Logger.MessageBoxShow("Credit card transaction was voided");
                            else
                            {
                                decimal.TryParse(pg.ApprovedAmount, out refund);
                                refund = (refund * -1) / 100;

                                Logger.MessageBoxShow("Credit card transaction was returned. $" + refund.ToString("F2"));
                            }
                        }
                        else
                            Logger.MessageBoxShow("Credit card was refunded $" + m.getAmount().ToString("F2"));

                        if (!string.IsNullOrEmpty(pg.RemainingBalance))
                            CustomMessageBox.ShowBox("Balance Remaining", "Remaining Balance on Card " + pg.RemainingBalance);

                        m.paymentMade(json, refund, "TSYS");
                    }
                }
                catch (Exception e)
                {
                    CustomMessageBox.ShowBox("Unexpected Error", "There was an unexpected error:" + e + "\r\n" + json);
                }

            return json;
        }

        /// <summary>
        /// Chooses the transaction type from the processing date, then sends it with the original
        /// reference. A PaymentInfo processed today becomes a Void. On any other day it becomes a
        /// Return, unless it already is one; in that case the user is warned and nothing is sent.
        /// Other IPaymentMaker types keep their own type.
        /// </summary>
        public void giveRefund(IPaymentMaker m, string reference)
        {
            if (m is PaymentInfo)
                if (DateTime.Today.Equals(m.getProcessingDate()))
                    (m as PaymentInfo).setTransType(CCTransType.Void);
                else
                {
                    if ((m as PaymentInfo).getTransType() == CCTransType.Return)
                    {
                        CustomMessageBox.ShowBox("Unable to refund a refund.", "Tsys can not refund a refund.  This payment will be voided in Crystal, but you must add a new payment to adjust out this amount in TSYS.");
                        return;
                    }
                    (m as PaymentInfo).setTransType(CCTransType.Return);

                }

            string results = makePayment(m, reference);

            // makePayment returns null for a missing program, blank output, a reply with no
            // approved amount, or a decline, and all of these throw here.
            if (string.IsNullOrEmpty(results))
                throw new PaymentException("Tsys did not return any payment information");
        }

        public override string ToString()
        {
            return "TSYS";
        }

        /// <summary>
        /// Returns an empty string for every reference.
        /// </summary>
        public string getGuiString(string reference)
        {
            return "";
        }
        /// <summary>
        /// Reads the credit-card settings XML from the INI store and returns its Tsys_sig flag.
        /// </summary>
        private bool getSignatureRequired()
        {
            string settings = NORMETOAdmin.Admin.readINIString(NORMETOAdmin.INI_FID_Types.CreditCardInfo);
            return CNIcomponent.getBoolFromXML(settings, "Tsys_sig");
        }
        /// <summary>
        /// Builds a short card label from stored reply JSON: the card type, then BogusAccountNum
        /// when it is non-empty, then " Exp:" and the ExpDate element from ExtData. Any parse
        /// failure yields an empty string.
        /// </summary>
        public static string getUniqueCardInfo(string json)
        {
            try
            {
                PaymentResponse pg = Utilities.json2obj<PaymentResponse>(json);
                return pg.CardType + (string.IsNullOrEmpty(pg.BogusAccountNum) ? "" : " " + pg.BogusAccountNum) +
                    " Exp:" + CNIcomponent.getStrFromXML(pg.ExtData, "ExpDate");
            }
            catch (Exception)
            {
            }

            return "";
        }
        /// <summary>
        /// True only when ResultTxt is exactly "DUP TRANSACTION"; unparseable JSON gives false.
        /// </summary>
        public static bool isDuplicate(string json)
        {
            try
            {
                PaymentResponse pg = Utilities.json2obj<PaymentResponse>(json);
                return "DUP TRANSACTION".Equals(pg.ResultTxt);
            }
            catch (Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// True when ExtData holds a non-empty Token element; unparseable JSON gives false.
        /// </summary>
        public static bool containsToken(string json)
        {
            try
            {
                PaymentResponse pg = Utilities.json2obj<PaymentResponse>(json);
                return !string.IsNullOrEmpty(CNIcomponent.getStrFromXML(pg.ExtData, "Token"));
            }
            catch (Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// Moves the Token value into an xToken element: the value is read, the Token element is
        /// removed, xToken is set to that value, and the reply is serialized again. On any failure
        /// the input JSON is returned unchanged.
        /// </summary>
        public static string removeToken(string json)
        {
            try
            {
                PaymentResponse pg = Utilities.json2obj<PaymentResponse>(json);
                string existingToken = CNIcomponent.getStrFromXML(pg.ExtData, "Token");

                pg.ExtData = CNIcomponent.removeXML(pg.ExtData, "Token");
                pg.ExtData = CNIcomponent.updateXML(pg.ExtData, "xToken", existingToken);
                return Utilities.obj2json(pg);
            }
            catch (Exception)
            {
            }
            return json;
        }
        /// <summary>
        /// Renames by plain text replacement: every "Token" in the whole JSON string gains an x
        /// prefix, so "&lt;Token&gt;" becomes "&lt;xToken&gt;", and a second call gives "xxToken".
        /// Null is returned as null.
        /// </summary>
        public static string deleteToken(string json)
        {
            try
            {
                if (json != null)
                    json = json.Replace("Token", "xToken");
            }
            catch (Exception)
            {
            }
            return json;
        }

        /// <summary>
        /// Lays out a receipt 32 characters wide in content, then prints or previews it. A null
        /// response, or ResultCode "000100", stops with a message and prints nothing. Up to three
        /// centred header lines come first, then date and time, transaction, card, account and
        /// entry lines. ResultCode "000000" adds the amount, references, chip fields and signature
        /// block; any other code adds only the message between slash rules.
        /// </summary>
        public static void printReceipt(PaymentResponse paymentResponse, string[] headerText)
        {
            if (paymentResponse == null)
            {
                CustomMessageBox.ShowBox("No Receipt!!", "No Receipt!!");
                return;
            }
            if (paymentResponse.ResultCode == "000100")
            {
                CustomMessageBox.ShowBox("Decline", "Don't Print Receipt For Decline");
                return;
            }


            // Reset here because content is static and still holds the previous receipt.
            content = "";


            // Each header slot prints only when the array has that index and its text is not
            // empty; a null array prints no header.
            string tmp = (headerText == null ? "" : (headerText.Length > 0 ? headerText[0] : ""));
            if (tmp != "")
            {
                content += paddingCenter(tmp);
}

            tmp = (headerText == null ? "" : (headerText.Length > 1 ? headerText[1] : ""));
            if (tmp != "")
            {
                content += paddingCenter(tmp);
            }
            tmp = (headerText == null ? "" : (headerText.Length > 2 ? headerText[2] : ""));
            if (tmp != "")
            {
                content += paddingCenter(tmp);
            }

            tmp = paymentResponse.Timestamp;
            if (tmp != "")
            {
                // Timestamp is read by position as four year digits, then two each for month, day,
                // hours, minutes and seconds, and shown as month/day/year beside the time. A null
                // stamp, or one shorter than 14 characters, throws here.
                string date = tmp.Substring(4, 2) + "/" + tmp.Substring(6, 2) + "/" + tmp.Substring(0, 4);
                string time = tmp.Substring(8, 2) + ":" + tmp.Substring(10, 2) + ":" + tmp.Substring(12, 2);

                content += paddingline(date, time);
            }

            content += "\n";

            string title = "";
            string value = "";
            // Two empty strings pad out to 32 spaces, giving a blank spacer row.
            content += paddingline(title, value);
            content += "\n";

            title = "Transaction #:";
            value = paymentResponse.RefNum;
            content += paddingline(title, value);

            if (paymentResponse.CardType != "")
            {
                title = "Card Type:";
                value = paymentResponse.CardType;
                content += paddingline(title, value);
            }

            title = "Account:";
            value = paymentResponse.BogusAccountNum;
            content += paddingline(title, value);


            title = "Entry";
            // PLEntryMode codes 0 to 5 map to the entry methods below.
            tmp = findXMl(paymentResponse, "PLEntryMode");
            if (tmp == "0")
            {
                value = "Manual";
            }
            else if (tmp == "1")
            {
                value = "Swipe";
            }
            else if (tmp == "2")
            {
                value = "Contactless";
            }
            else if (tmp == "3")
            {
                value = "Scanner";
            }
            else if (tmp == "4")
            {
                value = "Chip";
            }
            else if (tmp == "5")
            {
                value = "Chip Fall Back Swipe";
            }

            content += paddingline(title, value);

            if (paymentResponse.ResultCode == "000000")
            {
                tmp = paymentResponse.ApprovedAmount;
                if (tmp != "")
                {
                    title = "Amount:";

                    // A decimal point is inserted into the cents string: "1234" prints USD $12.34,
                    // "75" prints USD $0.75, and "5" prints USD $0.05.
                    int len = tmp.Length;
                    if (len >= 3)
                        value = "USD $" + tmp.Substring(0, len - 2) + "." + tmp.Substring(len - 2, 2);
                    else if (len == 2)
                        value = "USD $0." + tmp;
                    else if (len == 1)
                        value = "USD $0.0" + tmp;

                    content += paddingline(title, value);
                    content += "\n";
                }

                value = findXMl(paymentResponse, "MOTOECommerceOrderNum");
                if (value != "")
                {
                    title = "Order Number";
                    content += paddingline(title, value);
                }

                value = paymentResponse.HostCode;
                if (value != "")
                {
                    title = "Ref. Number:";
                    content += paddingline(title, value);
                }
                value = findXMl(paymentResponse, "BatchNum");
                if (value != "")
                {
                    title = "Batch No:";
                    content += paddingline(title, value);
                }
                value = paymentResponse.AuthCode;
                if (value != "")
                {
                    title = "Auth Code:";
                    content += paddingline(title, value);
                }
                value = paymentResponse.Message;
                if (value != "")
                {
                    title = "Response:";
                    content += paddingline(title, value);
                    content += "\n";
                }

                // ARC values Y1, Y3, Z1 and Z3 print Mode Card, and any other non-empty value
                // prints Issuer; the raw ARC value is printed again further down.
                value = findXMl(paymentResponse, "ARC");
                if (value != "")
                {
                    title = "Mode:";

                    if (value == "Y1" || value == "Y3" || value == "Z1" || value == "Z3")
                    {
                        value = "Card";
                    }
                    else
                    {
                        value = "Issuer";
                    }

                    content += paddingline(title, value);
                }

                value = findXMl(paymentResponse, "TC");
                if (value != "")
                {
                    title = "TC:";
                    content += paddingline(title, value);
                }
                value = findXMl(paymentResponse, "TVR");
                if (value != "")
                {
                    title = "TVR:";
                    content += paddingline(title, value);
                }

                value = findXMl(paymentResponse, "AID");
                if (value != "")
                {
                    title = "AID:";
                    content += paddingline(title, value);
                }

                value = findXMl(paymentResponse, "TSI");
                if (value != "")
                {
                    title = "TSI:";
                    content += paddingline(title, value);
                }

                value = findXMl(paymentResponse, "ATC");
                if (value != "")
                {
                    title = "ATC:";
                    content += paddingline(title, value);
                }

                value = findXMl(paymentResponse, "APPLAB");
                if (value != "")
                {
                    title = "APPLAB:";
                    content += paddingline(title, value);
                }

                value = findXMl(paymentResponse, "APPPN");
                if (value != "")
                {
                    title = "APPPN:";
                    content += paddingline(title, value);
                }

                value = findXMl(paymentResponse, "ARC");
                if (value != "")
                {
                    title = "ARC:";
                    content += paddingline(title, value);
                }

                value = findXMl(paymentResponse, "IAD");
                if (value != "")
                {
                    title = "IAD:";
                    content += paddingline(title, value);
                }
                value = findXMl(paymentResponse, "CID");
                if (value != "")
                {
                    title = "CID:";
                    content += paddingline(title, value);
                }

                content += "\n";
                // A present CVM code prints the PIN line for codes 1 to 5 and the signature block
                // for 3, 5 and 6. So 3 and 5 print both, and other codes print neither. A missing
                // CVM always prints the signature block.
                tmp = findXMl(paymentResponse, "CVM");
                if (tmp != "")
                {
                    if (tmp == "1" || tmp == "2" || tmp == "3" || tmp == "4" || tmp == "5")//pin verified
                    {
                        content += "PIN Verified";
                        content += "\n";
                    }
                    if (tmp == "3" || tmp == "5" || tmp == "6")//agree
                    {
                        content += "   I AGREE TO PAY ABOVE TOTAL \n";
                        content += "AMOUNT ACCORDING TO CARD ISSUER\n";
                        content += " AGREEMENT (MERCHANT AGREEMENT\n";
                        content += "     IF CREDIT VOUCHER)\n";
                        content += "\n";
                        content += "X..............................\n";
                        content += "            SIGNATURE          \n";
                        content += "\n";
                    }
                }
                else
                {
                    content += "   I AGREE TO PAY ABOVE TOTAL \n";
                    content += "AMOUNT ACCORDING TO CARD ISSUER\n";
                    content += " AGREEMENT (MERCHANT AGREEMENT\n";
                    content += "     IF CREDIT VOUCHER)\n";
                    content += "\n";
                    content += "X..............................\n";
                    content += "            SIGNATURE          \n";
                    content += "\n";
                }
            }
            else if (paymentResponse.ResultCode != "000000")
            {
                content += "\n";
                content += "///////////////////////////////\n";
                value = paymentResponse.Message;
                if (value != "")
                {
                    title = "Response:";
                    content += paddingline(title, value);
                    content += "\n";
                }
                content += "///////////////////////////////\n";

            }

            // Signature points for PrintPage, set for every receipt, approved or not.
            sigData = CNIcomponent.getStrFromXML(paymentResponse.ExtData, "SignData");

            try
            {
                // PrintPage reads the static content and sigData only when the page is drawn, so
                // both are complete before Print or the preview dialog runs.
                PrintDocument pd = new PrintDocument();
                pd.DocumentName = "TSYS Receipt";
                PrinterSettings ps = NORMETOAdmin.Admin.getPrinterSettings(false);
                pd.PrintPage += new PrintPageEventHandler(PrintPage);

                // The preview setting decides between an 800 by 600 preview dialog and direct
                // printing; an InvalidPrinterException from either path is reported by the shared
                // message box.
                if (NORMETOAdmin.Admin.getPrintPreview())
                {
                    PrintPreviewDialog ppd = new PrintPreviewDialog();
                    ppd.Document = pd;
                    ppd.FormBorderStyle = FormBorderStyle.Fixed3D;
                    ppd.AutoScale = true;
                    ppd.Size = new Size(800, 600);
                    ppd.ShowDialog();
                }
                else
                {
                    pd.Print();
                }
            }
            catch (InvalidPrinterException)
            {
                Utilities.showInvalidPrinterMessageBox();
            }
        }

        /// <summary>
        /// Renders signature text as a white bitmap of width by height. The text is a '^'-separated
        /// list of "x,y" points, and a y of 65535 marks a break between strokes. The last split
        /// piece is never read, which drops the empty piece a trailing '^' leaves. Every point
        /// within 480 by 320 is plotted as a pixel; pieces that fail to parse or fall outside the
        /// bitmap throw and are skipped by the catch.
        /// </summary>
        public static Bitmap getSignature(string temp, int width, int height)
        {
            Bitmap square = new Bitmap(width, height);

            Graphics g = Graphics.FromImage(square);
            g.Clear(Color.White);

            char split = '^';
            string[] sign_xy = temp.Split(split);

            string xtemp;
            string ytemp;
            string xytemp;

            int check = 0;
            for (int i = 0; i < sign_xy.Length - 1; i++)
            {
                try
                {
                    xytemp = sign_xy[i];
                    int index = sign_xy[i].IndexOf(",");
                    xtemp = xytemp.Substring(0, index);
                    ytemp = xytemp.Substring(index + 1);
                    if (int.Parse(ytemp) == 65535)
                    {
                        check = 1;
                    }

                    if (int.Parse(xtemp) <= 480 && int.Parse(ytemp) <= 320)
                    {
                        square.SetPixel(int.Parse(xtemp), int.Parse(ytemp), Color.Black);
                    }
                }
                catch (Exception)
                {
                    continue;
                }
            }

            // Lines are drawn only when at least one break marker was seen. Each pair of
            // neighbouring points is then joined with a 2-pixel pen unless either one is a marker.
            // For "10,20^12,22^0,65535^30,40^31,41^" the segments are 10,20 to 12,22 and 30,40 to
            // 31,41, with no line across the break.
            if (check == 1)
            {
                Point p = new Point();
                Point q = new Point();
                Pen myPen = new Pen(System.Drawing.Color.Black, 2);

                for (int j = 1; j < sign_xy.Length - 1; j++)
                {
                    try
                    {
                        xytemp = sign_xy[j - 1];
                        int index = sign_xy[j - 1].IndexOf(",");
                        ytemp = xytemp.Substring(index + 1);
                        xtemp = xytemp.Substring(0, index);
                        if (int.Parse(ytemp) == 65535)
                        {
                            continue;
                        }
                        else
                        {
                            p.X = int.Parse(xtemp);
                            p.Y = int.Parse(ytemp);
                        }
                        xytemp = sign_xy[j];
                        index = sign_xy[j].IndexOf(",");
                        ytemp = xytemp.Substring(index + 1);
                        xtemp = xytemp.Substring(0, index);
                        if (int.Parse(ytemp) == 65535)
                        {
                            continue;
                        }
                        else
                        {
                            q.X = int.Parse(xtemp);
                            q.Y = int.Parse(ytemp);
                        }
                        g.DrawLine(myPen, p, q);

                    }
                    catch (Exception)
                    {
                        continue;
                    }
                }
            }

            return square;

        }


        /// <summary>
        /// Draws the receipt text as a bitmap at 100,100 and, when sigData is set, a 200 by 100
        /// signature image 5 pixels below it. Only one page is produced, since HasMorePages is left
        /// false.
        /// </summary>
        private static void PrintPage(object o, PrintPageEventArgs e)
        {
            System.Drawing.Font printFont = new System.Drawing.Font("SimSun", 10.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            string myString = content;
            Bitmap bit = TextToBitmap(myString, printFont, Rectangle.Empty, SystemColors.WindowText, SystemColors.Window);
            Point loc = new Point(100, 100);
            e.Graphics.DrawImage(bit, loc);
            if(sigData != null)
                e.Graphics.DrawImage(getSignature(sigData, 200, 100), 100, 105 + bit.Height);

        }

        /// <summary>
        /// Draws text into a new bitmap. An empty rect makes it measure the text on a throwaway 1
        /// by 1 bitmap first, then size the result one pixel larger than the measurement in each
        /// direction; otherwise the bitmap takes rect's size. NoClip keeps glyphs that overhang the
        /// layout box.
        /// </summary>
        private static Bitmap TextToBitmap(string text, System.Drawing.Font font, Rectangle rect, Color fontcolor, Color backColor)
        {
            Graphics g;
            Bitmap bmp;
            StringFormat sf = new StringFormat(StringFormatFlags.NoClip);

            if (rect == Rectangle.Empty)
            {
                bmp = new Bitmap(1, 1);
                g = Graphics.FromImage(bmp);
                SizeF tmp = g.MeasureString(text, font, PointF.Empty, sf);
                int width = (int)(tmp.Width + 1);
                int height = (int)(tmp.Height + 1);
                rect = new Rectangle(0, 0, width, height);
                bmp.Dispose();
                bmp = new Bitmap(width, height);
            }
            else
            {
                bmp = new Bitmap(rect.Width, rect.Height);
            }

            g = Graphics.FromImage(bmp);
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            g.FillRectangle(new SolidBrush(backColor), rect);
            g.DrawString(text, font, Brushes.Black, rect, sf);
            return bmp;
        }
        /// <summary>
        /// Centres a line in 32 columns with left padding only: "THANK YOU" (9 characters) gets 23
        /// / 2 = 11 spaces. Text of 32 or more characters gets no padding and is not cut.
        /// </summary>
        private static string paddingCenter(string msg)
        {
            string tmp = "";

            int last = 32 - msg.Length;
            tmp = tmp.PadLeft(Math.Max(last, 0) / 2);
            tmp += msg;
            tmp += "\n";
            return tmp;
        }

        /// <summary>
        /// Puts left and right on one 32-column line with right aligned to the edge: for "Batch
        /// No:" and "42", the title is padded to 30 characters and "42" follows. When the two
        /// together exceed 32, left gets its own line. A right part of 32 or more characters is
        /// split after 32 onto a further line, with no limit on the remainder.
        /// </summary>
        private static string paddingline(string left, string right)
        {
            string content = "";
            if (left.Length + right.Length > 32)
            {
                content += left;

                content += "\n";
                if (right.Length >= 32)
                {
                    content += right.Substring(0,32);
                    content += "\n";
                    content += right.Substring(32);
                }
                else
                {
                    int last = 32 - right.Length;
                    content = content.PadRight(last);
                    content += right;
                }
                content += "\n";
            }
            else
            {
                int last = 32 - right.Length;
                content += left;
                content=content.PadRight(last);
                content += right;
                content += "\n";
            }
            return content;
}

        /// <summary>
        /// Returns the inner text of the first top-level element named node in ExtData, or an empty
        /// string. ExtData is cut before any &lt;ADDLRSPDATA&gt; section that is not at position 0.
        /// It is then wrapped in a root element so that several sibling elements parse as one
        /// document. The null XmlResolver stops the parser fetching external resources, and null or
        /// malformed ExtData throws.
        /// </summary>
        private static string findXMl(PaymentResponse pg, string node)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;

            string tmp = "";
            tmp = pg.ExtData;

            int index = tmp.IndexOf("<ADDLRSPDATA>");
            if (index > 0)
            {
                tmp = tmp.Substring(0, index);
            }

            string temp = "<root>";

            temp += tmp;
            temp += "</root>";

            xDoc.LoadXml(temp);

            foreach (XmlElement child in xDoc.DocumentElement.ChildNodes)
            {
                if (child.Name == node)
                {
                    string res = child.InnerText;
                    return res;
                }
            }
            return "";
        }
    }
}
