/*
 * Runs card payments, voids and returns through the external program connectWpay.exe. makePayment
 * serializes the payment maker to JSON, encrypts it onto the command line, reads the encrypted
 * reply from standard output, decrypts it and parses it as a SaleResponse. Depending on the
 * transaction type and the reply fields, it shows messages and reports the approved amount back
 * through paymentMade. giveRefund chooses Void or Return before calling makePayment. printReceipt
 * builds receipt text from a SaleResponse and hands it to the static PrintPage handler through
 * three static fields, and the remaining static helpers parse stored reply JSON for display,
 * duplicate checks and token checks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Drawing.Printing;
using System.IO;
using System.Drawing.Imaging;
using System.Diagnostics;
using normeto.opti.utilities;

namespace normeto.libs
{
    public class CC_Wpay_Wrapper : IPaymentProcessor
    {
        /// <summary>
        /// Target type for Utilities.json2obj on the decrypted reply text. makePayment,
        /// getReceiptText and the GUI helpers read it, and the text passed to paymentMade is this
        /// same JSON.
        /// </summary>
        public class SaleResponse
        {
            /// <summary>
            /// Holds an XML fragment; containsToken looks in it for a PaymentAccountReferenceNumber
            /// element.
            /// </summary>
            public string tokenxml;
            public decimal cashbackAmount { get; set; }
            public decimal debitSurchargeAmount { get; set; }
            public decimal approvedAmount { get; set; }
            public decimal convenienceFeeAmount { get; set; }
            public decimal subTotalAmount { get; set; }
            public decimal tipAmount { get; set; }
            public string fsaCard { get; set; }
            public bool isCardInserted { get; set; }
            public string accountNumber { get; set; }
            public string binValue { get; set; }
            public string cardHolderName { get; set; }
            public string cardLogo { get; set; }
            public string currencyCode { get; set; }
            public string entryMode { get; set; }
            public string expirationYear { get; set; }
            public string expirationMonth { get; set; }
            public string paymentType { get; set; }
            public bool pinVerified { get; set; }
            public Signature signature { get; set; }
            public string terminalId { get; set; }
            public decimal totalAmount { get; set; }
            public decimal balanceAmount { get; set; }
            public string balanceCurrencyCode { get; set; }
            public string approvalNumber { get; set; }
            public bool isApproved { get; set; }
            public Processor _processor { get; set; }
            public string statusCode { get; set; }
            public DateTime transactionDateTime { get; set; }
            public string transactionId { get; set; }
            public string merchantId { get; set; }
            public bool isOffline { get; set; }
            public List<Error> _errors { get; set; }
            public bool _hasErrors { get; set; }
            public List<Link> _links { get; set; }
            public List<object> _logs { get; set; }
            public string _type { get; set; }
            public List<object> _warnings { get; set; }
            public Emv emv { get; set; }

            /// <summary>
            /// Puts each error on its own line as errorType:userMessage. It returns an empty string
            /// when _errors is null or empty, so callers can embed the result in messages without a
            /// null check.
            /// </summary>
            public string getError()
            {
                StringBuilder sb = new StringBuilder();
                if (_errors != null)
                    foreach (var item in _errors)
                        sb.Append(item.errorType).Append(':').Append(item.userMessage).AppendLine();

                return sb.ToString();
            }
        }

        public class Error
        {
            public string userMessage { get; set; }
            public string developerMessage { get; set; }
            public string errorType { get; set; }
            public string exceptionMessage { get; set; }
            public string exceptionTypeFullName { get; set; }
            public string exceptionTypeShortName { get; set; }
        }

        public class Signature
        {
            public string statusCode { get; set; }
            public string data { get; set; }
            public string format { get; set; }
        }

        public class Link
        {
            public string href { get; set; }
            public string method { get; set; }
            public string rel { get; set; }
        }

        public class Tag
        {
            public string key { get; set; }
            public string value { get; set; }
        }

        public class Emv
        {
            public string applicationIdentifier { get; set; }
            public string applicationLabel { get; set; }
            public string applicationPreferredName { get; set; }
            public string applicationTransactionCounter { get; set; }
            public string cryptogram { get; set; }
            public List<Tag> tags { get; set; }
            public string issuerCodeTableIndex { get; set; }
            public bool pinBypassed { get; set; }
        }

        public class Processor
        {
            public string expressResponseCode { get; set; }
            public string expressResponseMessage { get; set; }
            public string hostResponseCode { get; set; }
            public string hostResponseMessage { get; set; }
            public string[] logs { get; set; }
            public List<string> processorLogs { get; set; }
            public string processorRawResponse { get; set; }
            public string processorReferenceNumber { get; set; }
            public bool processorRequestFailed { get; set; }
            public bool processorRequestWasApproved { get; set; }
            public string processorResponseCode { get; set; }
            public string processorResponseMessage { get; set; }
            public string rawResponse { get; set; }
        }

        #region private fields
        /// <summary>
        /// These three statics carry the receipt text, font family and font size from printReceipt
        /// to PrintPage, which receives only the sender and event args. They must be set before
        /// Print or the preview dialog raises PrintPage.
        /// </summary>
        static FontFamily rff;
        static String rtext;
        static float fs;
        #endregion

        #region constructor
        public CC_Wpay_Wrapper(string xml)
        {

        }
        #endregion
        #region IPaymentProcessor Members

        public string makePayment(IPaymentMaker m)
        {
            return makePayment(m, string.Empty);
        }

        /// <summary>
        /// Returns the decrypted reply JSON, or null in these cases: the program is missing, the
        /// reply is blank, or a void or return is not approved, is a zero-amount return or is
        /// declined. A Sale reply is returned even when it lacks a transaction ID. The reply is
        /// also returned when a later step throws after decryption.
        /// </summary>
        public string makePayment(IPaymentMaker m, string previousReference)
        {
            // Relative path, so the executable is looked up in the current working directory.
            if (!System.IO.File.Exists("connectWpay.exe"))
            {
                CustomMessageBox.ShowBox("Worldpay is not installed", "Please install Worldpay on this station.");
                return null;
            }
            Process p = new Process();
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.FileName = @"connectWpay.exe";
            // The payment maker's JSON is encrypted and quoted as the second argument, after a
            // fixed first token.
            p.StartInfo.Arguments = "ralnedor!@#$ \"" + NORMETOAdmin.encrypt(Utilities.obj2json(m)) + "\"";
            // A previous reference, when given, is encrypted and added as a third quoted argument;
            // giveRefund passes it for voids and returns.
            if (!string.IsNullOrEmpty(previousReference))
                p.StartInfo.Arguments += " \"" + NORMETOAdmin.encrypt(previousReference) + "\"";
            Logger.Write(p.StartInfo.Arguments.Substring(8));
            p.Start();

            // Standard output is read to its end before WaitForExit. This way the child cannot
            // block on a full output pipe while this thread waits for it to exit.
            string r = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            string result = null;

            // When the output contains the 10-character marker, everything up to and including it
            // is dropped and only the text after it is decrypted; otherwise the whole output is
            // used.
            int epass = r.IndexOf("alexRules:");
            if (epass != -1)
                r = r.Substring(epass + 10);
            // Blank output skips decryption and leaves result null, which giveRefund turns into a
            // PaymentException.
            if (!string.IsNullOrEmpty(r.Trim()))
            {
                try
                {
                    result = NORMETOAdmin.decrypt(r);
                    if (m.getTransType() == CCTransType.Sale)
                    {
                        SaleResponse sale = Utilities.json2obj<SaleResponse>(result);
                        // A Sale with no transactionId is never passed to paymentMade. The message
                        // only tells whether an amount was approved without an ID or nothing was
                        // processed.
                        if (string.IsNullOrEmpty(sale.transactionId))
                            if (sale.approvedAmount != 0m)
                                CustomMessageBox.ShowBox("Amount Approved but missing Transaction ID", "Worldpay : Payment was approved but missing Transaction ID [" + sale.statusCode + ":" + sale.getError() + "]");
                            else
                                CustomMessageBox.ShowBox("No CC Payment", "Worldpay : Credit Card was not processed [" + sale.statusCode + ":" + sale.getError() + "]");
                        else
                        {
                            if (sale.balanceAmount != 0m)
                                CustomMessageBox.ShowBox("Balance Remaining", "Remaining Balance on Card " + sale.balanceAmount.ToString());
                            // A requested amount of zero skips the partial check. Example:
                            // requested 50.00 and approved 30.00 shows Approved 30.00 and
                            // Remaining 20.00, and paymentMade still records 30.00.
                            if (sale.approvedAmount != m.getAmount() && m.getAmount() != 0m)
                                System.Windows.Forms.MessageBox.Show("Only a partial payment has been processed.\n Approved " + sale.approvedAmount.ToString() + "\n Remaining " + (m.getAmount() - sale.approvedAmount).ToString());
                            // The approved amount, not the requested one, is recorded.
                            m.paymentMade(result, sale.approvedAmount, "Wpay");
                        }

                    }
                    else
                    {
                        SaleResponse sale = Utilities.json2obj<SaleResponse>(result);

                        // These three early returns give null without calling paymentMade. The
                        // Return check lets a zero-amount void through.
                        if (!sale.isApproved)
                            return null;

                        if (m.getTransType() == CCTransType.Return && sale.approvedAmount == 0m)
                            return null;

                        if (sale.statusCode == "DECLINE")
                        {
                            Logger.MessageBoxShow("Credit card transaction was error " + sale.getError());
                            return null;
                        }

                        // When the processing date is today, the message depends on the type
                        // (voided or returned). On any other day it reports a refund of the
                        // approved amount, formatted with two decimals.
                        if (DateTime.Today.Equals(m.getProcessingDate()))
                            if (m.getTransType() == CCTransType.Void)
                                Logger.MessageBoxShow("Credit card transaction was voided");
                            else
                            {
                                Logger.MessageBoxShow("Credit card transaction was returned. $" + sale.approvedAmount.ToString("F2"));
                            }
                        else
                            Logger.MessageBoxShow("Credit card was refunded $" + sale.approvedAmount.ToString("F2"));

                        if (sale.balanceAmount != 0m)
                            CustomMessageBox.ShowBox("Balance Remaining", "Remaining Balance on Card " + sale.balanceAmount.ToString());
                        m.paymentMade(result, sale.approvedAmount, "Wpay");
                    }



                }
                catch (Exception ex)
                {
                    // Any failure in decryption, parsing or paymentMade lands here. result keeps
                    // whatever was decrypted, so a non-null reply can still be returned after this
                    // message.
                    CustomMessageBox.ShowBox("Unexpected Error", "There was an unexpected error:" + ex + "\r\n" + result);
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the receipt text
        /// </summary>
        private static String getReceiptText(String[] headerText, SaleResponse cr, string[] additionalInfo, bool checkSig)
        {
            // Lines come in this order: non-empty header lines, a blank line, the transaction
            // time, each additionalInfo entry, then the result and card fields.
            StringBuilder txt = new StringBuilder();
            if (headerText != null)
            {
                foreach (string t in headerText)
                    if (!string.IsNullOrEmpty(t))
                        txt.Append(t).AppendLine();
            }
            txt.AppendLine();
            // The time is printed as month/day/year, then 12-hour time with AM or PM.
            txt.Append(cr.transactionDateTime.ToString("MM/dd/yyyy   h:mm:ss tt")).AppendLine();

            if (additionalInfo != null)
            {
                foreach (string ai in additionalInfo)
                    txt.Append(ai).AppendLine();
            }
            txt.Append("Result: ").Append(cr.isApproved ? "Approved" : "Not Approved").AppendLine();
            txt.Append("Approval #: ").Append(cr.approvalNumber).AppendLine().AppendLine();
            txt.Append("Auth.#:").Append(' ').Append(cr.approvalNumber).AppendLine();
            txt.Append("CC #:").Append(' ').Append(cr.accountNumber).AppendLine();
            txt.Append("CC Name: ").Append(cr.cardHolderName).AppendLine();
            txt.Append("CC Type: ").Append(cr.cardLogo).AppendLine();

            txt.Append("CC Exp: ").Append(cr.expirationMonth + "/" + cr.expirationYear).AppendLine();
            txt.Append("Transaction ID:").Append(' ').Append(cr.transactionId).AppendLine();
            txt.Append("Terminal ID:").Append(' ').Append(cr.terminalId).AppendLine();
            txt.Append("Payment Type:").Append(' ').Append(cr.paymentType).AppendLine();
            txt.Append("Entry Mode:").Append(' ').Append(cr.entryMode).AppendLine();
            txt.Append("Approved Amount:").Append(' ');
            // Refund replies print totalAmount and all others approvedAmount, both formatted as
            // currency in the current culture.
            if (cr._type == "refundResponse")
                txt.Append(String.Format("{0:C}", cr.totalAmount));
            else
                txt.Append(String.Format("{0:C}", cr.approvedAmount));

            // The Approved Amount line has no line break of its own. The first AppendLine ends it,
            // and two more leave room above the signature line.
            if (checkSig)
            {
                txt.AppendLine();
                txt.AppendLine();
                txt.AppendLine();
                txt.AppendLine("X__________________________");
            }

            return txt.ToString();

        }
        /// <summary>
        /// Returns the receipt text whether or not it is printed, so callers can keep or show it
        /// with print set to false.
        /// </summary>
        public static string printReceipt(SaleResponse sr, string[] header, bool print = true, string[] additionalInfo = null)
        {
            // A settings file named after the Windows user takes priority; commsetting.ini is the
            // fallback when that file does not exist.
            string iniFN = "commsetting_" + Environment.UserName + ".ini";
            if (!System.IO.File.Exists(iniFN))
            {
                iniFN = "commsetting.ini";
            }
            // The signature line is added only when the setting is exactly the string 1.
            bool checkSigReq = "1" == IniSettings.GetIniValue<string>(IniSettings.Settings.Signature_Line, null, iniFN);
            rtext = getReceiptText(header, sr, additionalInfo, checkSigReq);

            string fn = IniSettings.GetIniValue<string>(IniSettings.Settings.Font, null, iniFN);
            // The font name defaults to Arial. It must equal an installed family name exactly to
            // be picked up.
            if (string.IsNullOrEmpty(fn))
                fn = "Arial";
            foreach (FontFamily ff in FontFamily.Families)
            {
                if (ff.Name == fn)
                {
                    rff = ff;
                    break;
                }
            }

            string szFontSize = IniSettings.GetIniValue<string>(IniSettings.Settings.FontSize, null, iniFN);
            // The font size defaults to 10 points when the setting is missing or empty.
            decimal f = 10;
            if (!string.IsNullOrEmpty(szFontSize))
                decimal.TryParse(szFontSize, out f);
            fs = Decimal.ToSingle(f);

            if (print)
            {
                try
                {
                    System.Drawing.Printing.PrintDocument Doc = new System.Drawing.Printing.PrintDocument();
                    Doc.DocumentName = "Worldpay Receipt";
                    string szDefaultPrinterTo = IniSettings.GetIniValue<string>(IniSettings.Settings.Printer_DefaultTo, null, iniFN);

                    System.Drawing.Printing.PrinterSettings pSettings = NORMETOAdmin.Admin.getPrinterSettings(false, szDefaultPrinterTo, (short)1);
                    // PrintPage is attached before the preview or print call, since both raise
                    // PrintPage to render the page.
                    Doc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(PrintPage);
                    // The admin preview setting chooses between an 800 by 600 preview dialog and
                    // printing straight to the printer from the settings.
                    if (NORMETOAdmin.Admin.getPrintPreview())
                    {
                        System.Windows.Forms.PrintPreviewDialog pDialog = new System.Windows.Forms.PrintPreviewDialog();
                        pDialog.Document = Doc;
                        pDialog.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
                        pDialog.AutoScale = true;
                        pDialog.Size = new System.Drawing.Size(800, 600);
                        pDialog.ShowDialog();
                    }
                    else
                        Doc.Print();
                }
                catch (InvalidPrinterException)
                {
                    Utilities.showInvalidPrinterMessageBox();
                }
            }
            return rtext;
        }

        /// <summary>
        /// Draws the whole receipt at 5,5 in black and never sets HasMorePages, so the receipt is
        /// always one page.
        /// </summary>
        private static void PrintPage(Object o, PrintPageEventArgs e)
        {
            string text = rtext;
            e.Graphics.DrawString(text, new Font(rff, fs), Brushes.Black, 5, 5);
        }

        /// <summary>
        /// With an empty rectangle, the bitmap is sized to the measured text. A 1 by 1 bitmap gives
        /// a Graphics to measure with, then each dimension gets 1 added and is truncated, so 120.4
        /// by 15.2 becomes 121 by 16. Otherwise the given rectangle sets the size. The background
        /// is filled with backColor and the text is drawn in black without clipping.
        /// </summary>
        private static Bitmap TextToBitmap(string text, Font font, Rectangle rect, Color fontcolor, Color backColor)
        {
            Graphics g;
            Bitmap bmp;
            StringFormat strFormat = new StringFormat(StringFormatFlags.NoClip);
            // first, create a dummy bitmap just to get a graphics object
            if (rect == System.Drawing.Rectangle.Empty)
            {
                bmp = new Bitmap(1, 1);
                g = Graphics.FromImage(bmp);

                // measure the string to see how big the image needs to be
                SizeF textSize = g.MeasureString(text, font, PointF.Empty, strFormat);

                // free up the dummy image
                int w, h;
                w = (int)(textSize.Width + 1.0f);
                h = (int)(textSize.Height + 1.0f);
                rect = new Rectangle(0, 0, w, h);
                bmp.Dispose();

                // create a new image of the right size
                bmp = new Bitmap(w, h);
            }
            else
            {
                bmp = new Bitmap(rect.Width, rect.Height);
            }

            g = Graphics.FromImage(bmp);
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            // paint the background
            g.FillRectangle(new SolidBrush(backColor), rect);
            g.DrawString(text, font, Brushes.Black, (RectangleF)rect, strFormat);


            return bmp;
        }

        /// <summary>
        /// Stacks the bitmaps top to bottom, left-aligned on white. The width is the widest input
        /// and the height is the sum, so 200x50 above 150x30 gives 200x80 with the second image at
        /// y=50. Inputs are copied first and the copies are disposed in finally. The caller owns
        /// the returned bitmap, which is disposed here only if drawing fails.
        /// </summary>
        public static Bitmap CombineBitmap(Bitmap[] files)
        {
            List<Bitmap> lBitmap = new List<Bitmap>();
            Bitmap addBitmap = null;
            try
            {
                int outputImageWidth = 0, outputImageHeight = 0;
                foreach (var a in files)
                {
                    Bitmap image = new Bitmap(a);
                    outputImageWidth = (image.Width > outputImageWidth) ? image.Width : outputImageWidth;
                    outputImageHeight = outputImageHeight + image.Height;
                    lBitmap.Add(image);
                }

                addBitmap = new Bitmap(outputImageWidth, outputImageHeight);
                using (Graphics g = Graphics.FromImage(addBitmap))
                {
                    g.Clear(Color.White);
                    int pos = 0;
                    foreach (var bm in lBitmap)
                    {
                        g.DrawImage(bm, new Rectangle(0, pos, bm.Width, bm.Height));
                        pos = pos + bm.Height;
                    }
                }
                return addBitmap;
            }
            catch (Exception ex)
            {
                if (addBitmap != null)
                    addBitmap.Dispose();
                throw ex;
            }
            finally
            {
                foreach (var a in lBitmap)
                {
                    a.Dispose();
                }
            }
        }

        /// <summary>
        /// Only a PaymentInfo has its type changed: same-day payments become a Void and later ones
        /// a Return. An existing Return on a later day stops with a message and no call to
        /// makePayment. Other payment makers go through with their current type. A null or empty
        /// reply throws PaymentException.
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
                        CustomMessageBox.ShowBox("Unable to refund a refund.", "Worldpay can not refund a refund.  This payment will be voided in Crystal, but you must add a new payment to adjust out this amount in Worldpay.");
                        return;
                    }
                    (m as PaymentInfo).setTransType(CCTransType.Return);
                }


            string result = this.makePayment(m, reference);
            if (string.IsNullOrEmpty(result))
                throw new PaymentException("Wpay did not return any payment information");
        }
        #endregion

        #region Stringable Members
        public override string ToString()
        {
            return "Worldpay";
        }
        #endregion

        #region IPaymentProcessor Members


        /// <summary>
        /// The reference is parsed as reply JSON. The card summary is shown only when a payment
        /// account reference token is present, and None otherwise.
        /// </summary>
        public string getGuiString(string reference)
        {
            if (!string.IsNullOrEmpty(reference) && containsToken(reference))
                return getUniqueCardInfo(reference);
            else
                return "None";
        }

        /// <summary>
        /// Reads the Wpay_sig flag from the credit card settings XML.
        /// </summary>
        private bool getSignatureRequired()
        {
            string xmlSettings = NORMETOAdmin.Admin.readINIString(NORMETOAdmin.INI_FID_Types.CreditCardInfo);
            return CNIcomponent.getBoolFromXML(xmlSettings, "Wpay_sig");
        }
        #endregion

        #region Util Methods for GUI
        /// <summary>
        /// Builds the card logo, the account number in brackets with asterisks removed, and the
        /// expiry month/year. Any parse failure yields an empty string.
        /// </summary>
        public static string getUniqueCardInfo(string json)
        {
            try
            {
                SaleResponse sr = Utilities.json2obj<SaleResponse>(json);
                return sr.cardLogo + (string.IsNullOrEmpty(sr.accountNumber) ? "" : " [" + sr.accountNumber.Replace("*", "")) +
                    "] Exp:" + sr.expirationMonth + "/" + sr.expirationYear;
            }
            catch (Exception)
            {
            }
            return "";
        }

        /// <summary>
        /// True only when statusCode is exactly DUP TRANSACTION; unparsable JSON counts as not a
        /// duplicate.
        /// </summary>
        public static bool isDuplicate(string json)
        {
            try
            {
                SaleResponse sr = Utilities.json2obj<SaleResponse>(json);
                return "DUP TRANSACTION".Equals(sr.statusCode);
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// True when tokenxml holds a non-empty PaymentAccountReferenceNumber; any failure, such as
        /// unparsable JSON, gives false.
        /// </summary>
        public static bool containsToken(string json)
        {
            try
            {
                SaleResponse sr = Utilities.json2obj<SaleResponse>(json);
                return !string.IsNullOrEmpty(CNIcomponent.getStrFromXML(sr.tokenxml, "PaymentAccountReferenceNumber"));
            }
            catch (Exception)
            {
            }
            return false;
        }
        #endregion

    }
}
