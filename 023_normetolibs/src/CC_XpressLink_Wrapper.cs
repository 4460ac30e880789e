/*
 * Drives card purchases, refunds and voids through a native payment library's single entry point,
 * which takes a command line of quoted "/KEY:value" switches and writes a newline-separated
 * KEY=value response into a buffer the caller supplies. The public makePayment and giveRefund
 * overloads either take credentials directly or read them from the credit card INI entry through
 * getSettings. They build a parameter dictionary and pass it to sendXCharge, which puts fixed
 * window and behaviour switches in front of it. Responses are split into dictionaries by
 * dictionaryParse. The raw response returned from a purchase is the reference that giveRefund and
 * getGuiString later parse for account and transaction IDs.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace normeto.libs
{
    /// <summary>
    /// Wrapper for X-Charge library calls
    /// </summary>
    public class CC_XpressLink_Wrapper : IPaymentProcessor
    {
        #region Dll Imports

        /// <summary>
        /// Native entry point used for every transaction. The window handle owns the library's UI,
        /// Parameters is the switch string, and Result is a buffer the library fills, sized by the
        /// StringBuilder's capacity.
        /// </summary>
        [DllImport("XCClient.dll",
            CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public extern static void XC_eXpressLink(IntPtr hHandle, string Parameters, StringBuilder Result);

        [DllImport("XCClient.dll",
            CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public extern static void XC_Setup(IntPtr hHandle);

        #endregion

        public CC_XpressLink_Wrapper(string xml) { }

        /// <summary>
        /// Attempts to charge a card and returns a reference to the transaction for refunding or voiding
        /// </summary>
        /// <param name="username">User name for credit card processing account.</param>
        /// <param name="password">Password for credit card processing account.</param>
        /// <param name="m">Object containing payment elements to be processed</param>
        /// <param name="previousReference">Previous reference for a card, used to run card without having it swiped again.</param>
        /// <returns>Reference to the transaction which can be used to refund or void the charge.</returns>
        public string makePayment(IPaymentMaker m)
        {
            // Runs a purchase with no earlier reference, so no XCACCOUNTID switch is sent, and
            // reads credentials from the INI settings.
            return makePayment(m, String.Empty);
        }
        public string makePayment(IPaymentMaker m, string previousReference)
        {
            Settings s = getSettings();
            // Credentials are read on every call; nothing is cached between payments.
            return makePayment(s.username, s.password, m, previousReference);
        }
        /// <summary>
        /// Builds the purchase switches, sends them, then checks the response in a fixed order.
        /// RESULT must be present and equal SUCCESS, then an optional BALANCE is shown, then
        /// APPROVEDAMOUNT must parse as a decimal before paymentMade is called. Any failure throws
        /// before the caller gets a reference.
        /// </summary>
        public string makePayment(string username, string password, IPaymentMaker m, string previousReference)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("TRANSACTIONTYPE", "Purchase");
            // F2 formats with exactly two decimals and rounds, e.g. 12.5 is sent as 12.50 and
            // 3.456 as 3.46.
            parameters.Add("AMOUNT", m.getAmount().ToString("F2"));
            parameters.Add("RECEIPT", m.getInvoiceID());
            parameters.Add("CLERK", m.getEmployeeID());
            // Switch with no value; sendXCharge writes empty values as a bare /KEY.
            parameters.Add("SMARTAUTOPROCESS", String.Empty);

            #region MID
            // The location becomes the MID value with spaces turned into underscores, e.g. "North
            // Clinic" is sent as North_Clinic. An empty or null location sends no MID at all.
            if (!string.IsNullOrEmpty(m.getLocation())) parameters.Add("MID", m.getLocation().Replace(' ', '_'));
            #endregion
            #region Previous XCheck Information
            // previousReference is a full earlier response string, and only its XCACCOUNTID line
            // is reused. If that key is absent, the purchase goes ahead as a fresh one.
            if (!String.IsNullOrEmpty(previousReference))//If the account ID is available, resubmit with the account
            {
                Dictionary<string, string> prevResult = dictionaryParse(previousReference);
                string prevId = string.Empty;
                if (prevResult.TryGetValue("XCACCOUNTID", out prevId))
                    parameters.Add("XCACCOUNTID", prevId);
            }
            #endregion

            // getHandle's result is cast to IntPtr for the native call, which returns only after
            // writing its response.
            string result = sendXCharge(username, password, (System.IntPtr)m.getHandle(), parameters);

            var resultParameters = dictionaryParse(result);
            string value = String.Empty;
            // A response without RESULT is logged in full and raised as ApplicationException, not
            // PaymentException. Callers that catch only PaymentException will not catch it.
            if (resultParameters.TryGetValue("RESULT", out value)) //Find the result parameter
            {
                switch (value)
                {
                    case "SUCCESS": break;
                    // An incomplete transaction that has a DESCRIPTION line throws a
                    // PaymentException with no message; without DESCRIPTION the exception gets a
                    // message.
                    case "Transaction not completed":
                        if (resultParameters.ContainsKey("DESCRIPTION"))
                            throw new PaymentException(); //User canceled the transaction
                        else throw new PaymentException("XCharge transaction did not complete");//Something else went wrong
                    // Any other RESULT value, for example a decline text, is reported with this
                    // one fixed message.
                    default: throw new PaymentException("XCharge did not return any payment information");
                }
            }
            else
            {
                Logger.Write(LoggingLevel.Error, "XCharge returned: " + result, true, false);
                throw new System.ApplicationException("XCharge returned something unexpected");
            }
            // BALANCE is only shown to the user; it does not change the outcome.
            if (resultParameters.TryGetValue("BALANCE", out value))
                MessageBox.Show("Remaining balance on the card is " + value);
            decimal amt = new decimal();
            if (resultParameters.TryGetValue("APPROVEDAMOUNT", out value))
                if (decimal.TryParse(value, out amt))
                {
                    // Partial approval example: charging 50.00 with APPROVEDAMOUNT 30.00 shows
                    // Remaining 20.00, and paymentMade then records only the approved 30.00.
                    // Decimal equality compares by value, so 50 and 50.00 count as equal.
                    if (!m.getAmount().Equals(amt))
                        MessageBox.Show("Only a partial payment has been processed.\n Charging " + m.getAmount().ToString("F2")
                            + "\n Approved " + amt.ToString("F2") + "\n Remaining " + (m.getAmount() - amt).ToString("F2"));
                    // The raw response string is stored as the payment's reference, the same
                    // string returned below.
                    m.paymentMade(result, amt, "X-Charge");
                }
                else throw new PaymentException("XCharge return an invalid approved amount.");
            else
                throw new PaymentException("XCharge did not return an amount charged to the card.");

            // This string is the input that giveRefund and getGuiString parse later.
            return result;
        }

        /// <summary>
        /// Refunds or Voids a payment. Amount given on the IPaymentMaker must correspond with the transaction.
        /// </summary>
        /// <param name="m">Object containing amount information</param>
        /// <param name="reference">Reference of transaction to void or refund.  Retrned form IPaymentMaker.makePayment.</param>
        public void giveRefund(IPaymentMaker m, string reference)
        {
            Settings s = getSettings();
            giveRefund(s.username, s.password, m, reference);
        }
        /// <summary>
        /// Sends a Void when the payment's processing date is today and a Return otherwise. It
        /// first requires the stored reference to hold both XCACCOUNTID and XCTRANSACTIONID, then
        /// checks the response the same way as a purchase.
        /// </summary>
        public void giveRefund(string username, string password, IPaymentMaker m, string reference)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            Dictionary<string, string> receiptDetails = dictionaryParse(reference);

            string value = String.Empty;
            parameters.Add("AMOUNT", m.getAmount().ToString("F2"));
            parameters.Add("LOCKXCACCOUNTID", String.Empty);
            parameters.Add("AUTOPROCESS", String.Empty);
            parameters.Add("LOCKEXP", String.Empty);
            parameters.Add("RECEIPT", m.getInvoiceID());
            parameters.Add("CLERK", m.getEmployeeID());
            #region MID
            if (!string.IsNullOrEmpty(m.getLocation())) parameters.Add("MID", m.getLocation().Replace(' ', '_'));
            #endregion

            // A missing ID throws before anything is sent, e.g. a reference without
            // XCTRANSACTIONID never reaches sendXCharge.
            if (receiptDetails.TryGetValue("XCACCOUNTID", out value)) parameters.Add("XCACCOUNTID", value);
            else throw new PaymentException("Cannot refund or void transaction missing an account ID.");
            if (receiptDetails.TryGetValue("XCTRANSACTIONID", out value)) parameters.Add("XCTRANSACTIONID", value);
            else throw new PaymentException("Cannot refund or void transaction missing a transaction ID.");

            // Equality is exact, so the processing date must equal DateTime.Today at midnight to
            // select Void; a value with a time of day selects Return.
            if (System.DateTime.Today.Equals(m.getProcessingDate()))
                parameters.Add("TRANSACTIONTYPE", "Void");
            else
                parameters.Add("TRANSACTIONTYPE", "Return");


            string result = sendXCharge(username, password, (System.IntPtr)m.getHandle(), parameters);

            Dictionary<string, string> returnDetails = dictionaryParse(result);
            string returnStatus = string.Empty;
            if (returnDetails.TryGetValue("RESULT", out returnStatus))
                switch (returnStatus)
                {
                    case "SUCCESS":
                        {
                            // The message shown matches the TRANSACTIONTYPE choice made above.
                            if (System.DateTime.Today.Equals(m.getProcessingDate()))
                            {
                                Logger.MessageBoxShow("Credit card transaction was voided.");
                            }
                            else
                            {
                                Logger.MessageBoxShow("Credit card was refunded $" + m.getAmount().ToString("F2"));
                            }
                            break;
                        }
                    case "Transaction not completed":
                        {
                            if (returnDetails.ContainsKey("DESCRIPTION"))
                            {
                                // Unlike the purchase path, the cancelled case here throws with an
                                // empty-string message.
                                throw new PaymentException("");
                            }
                            else
                            {
                                throw new PaymentException("XCharge did not return any payment information");
                            }
                        }
                    default: throw new PaymentException("XCharge did not return any payment information");
                }
            else
                throw new System.ApplicationException("XCharge did not return any information");

            if (returnDetails.TryGetValue("BALANCE", out returnStatus))
                MessageBox.Show("Remaining balance on the card is " + returnStatus);

            decimal amt = new decimal();
            if (returnDetails.TryGetValue("APPROVEDAMOUNT", out returnStatus))
                if (decimal.TryParse(returnStatus, out amt))
                {
                    if (!m.getAmount().Equals(amt))
                        MessageBox.Show("Only a partial payment has been refunded.\n Refunding " + m.getAmount().ToString("F2")
                            + "\n Approved " + amt.ToString("F2") + "\n Remaining " + (m.getAmount() - amt).ToString("F2"));
                    // The refund response and approved amount go to the same paymentMade callback
                    // that purchases use.
                    m.paymentMade(result, amt, "X-Charge");
                }
                else throw new PaymentException("XCharge return an invalid approved amount.");
            else
                throw new PaymentException("XCharge did not return an amount charged to the card.");
        }
        #region IPaymentProcessor Members

        /// <summary>
        /// Fixed display name for this processor.
        /// </summary>
        public override string ToString()
        {
            return "XCharge";
        }
        /// <summary>
        /// Returns the account type and account number that were used in the payment
        /// </summary>
        /// <param name="receipt">Reference given from makePayment</param>
        /// <returns></returns>
        public string getGuiString(string reference)
        {
            // Builds ACCOUNTTYPE-ACCOUNT from a stored reference, e.g. ACCOUNTTYPE=Debit and
            // ACCOUNT=1234 give Debit-1234. With no ACCOUNTTYPE the result starts with the dash,
            // and a null or empty reference gives an empty string.
            var dictionary = dictionaryParse(reference);

            string value = string.Empty, accType = string.Empty, accNo = string.Empty;
            var returnString = new StringBuilder();

            if (dictionary.TryGetValue("ACCOUNTTYPE", out accType))
                returnString.Append(accType);
            if (dictionary.TryGetValue("ACCOUNT", out accNo))
                returnString.Append("-").Append(accNo);

            return returnString.ToString();
        }
        #endregion

        #region Helper methods
        /// <summary>
        /// Converts X-Charge response string into a dictionary
        /// </summary>
        /// <param name="s">String verison of response from X-Charge</param>
        /// <returns>A dictionary of the response from X-Charge</returns>
        public static Dictionary<string, string> dictionaryParse(string s)
        {
            // Null or empty input gives an empty dictionary, so later TryGetValue lookups fail
            // quietly instead of throwing.
            if (string.IsNullOrEmpty(s)) return new Dictionary<string, string>();
            //I didn't want to make the last char '\r' an empty entry in the dictionary
            var lines = s.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            var returnMe = new Dictionary<string, string>(lines.Length);
            foreach (string line in lines)
            {
                // Each line is split at its first '=' only. RESULT=SUCCESS gives key RESULT with
                // value SUCCESS, A=B=C gives key A with value B=C, and a line without '=' becomes
                // a key with an empty value.
                var index = line.IndexOf('=');
                if (index < 0)
                {
                    //No value
                    returnMe.Add(line, string.Empty);
                    continue;
                }
                // Dictionary.Add throws ArgumentException if the same key appears on two lines.
                returnMe.Add(line.Substring(0, index), line.Substring(index + 1));
            }
            return returnMe;
        }
        /// <summary>
        /// Send a command to X-Charge using the parameters given
        /// </summary>
        /// <param name="windowhandle">Handle of the Acutal process window, cast it into IntPtr</param>
        /// <param name="parameters">A dictionary that contains all values needed to run a transaction
        /// The First value is the command, next is a value that can be null
        /// /COMMAND:value or /OTHERCOMMAND
        /// </param>
        /// <returns>String value of what is returned by XCharge.</returns>
        private string sendXCharge(string username, string password, IntPtr windowhandle, Dictionary<string, string> parameters)
        {
            // Result buffer with capacity for 2000 characters, passed to the native call.
            StringBuilder strResult = new StringBuilder(2000);

            StringBuilder commands = new StringBuilder();
            const string endingQuote = "\" ";
            // Each switch is written as a double-quoted /KEY or /KEY:value followed by a space,
            // e.g. "/AMOUNT:12.50" "/SMARTAUTOPROCESS".
            const string beginCommand = "\"/";
            // Every request starts with these fixed switches, followed by the credentials and then
            // the caller's parameters.
            commands.Append(beginCommand).Append("TITLE:Crystal XCharge").Append(endingQuote);
            commands.Append(beginCommand).Append("LOCKTRANTYPE").Append(endingQuote);
            commands.Append(beginCommand).Append("STAYONTOP").Append(endingQuote);
            commands.Append(beginCommand).Append("AUTOCLOSE").Append(endingQuote);
            commands.Append(beginCommand).Append("HIDEMAINMENU").Append(endingQuote);
            commands.Append(beginCommand).Append("HIDEADDRESSFIELD").Append(endingQuote);
            commands.Append(beginCommand).Append("HIDEZIPFIELD").Append(endingQuote);
            commands.Append(beginCommand).Append("HIDEHEADERBAR").Append(endingQuote);
            commands.Append(beginCommand).Append("LOCKMID").Append(endingQuote);
            commands.Append(beginCommand).Append("SMALLWINDOW").Append(endingQuote);
            commands.Append(beginCommand).Append("TOOLBAREXITBUTTON").Append(endingQuote);
            commands.Append(beginCommand).Append("EXITWITHESCAPEKEY").Append(endingQuote);
            commands.Append(beginCommand).Append("GETXCACCOUNTID").Append(endingQuote);
            commands.Append(beginCommand).Append("PROMPTSIGNATURE").Append(endingQuote);
            commands.Append(beginCommand).Append("ENDCOLOR:#00FF00").Append(endingQuote);
            commands.Append(beginCommand).Append("LOCKAMOUNT").Append(endingQuote);
            commands.Append(beginCommand).Append("LOCKRECEIPT").Append(endingQuote);
            commands.Append(beginCommand).Append("LOCKCLERK").Append(endingQuote);
            commands.Append(beginCommand).Append("PARTIALAPPROVALSUPPORT:F").Append(endingQuote);
            // A null username or password is replaced with a fixed literal; an empty string is
            // passed through unchanged.
            commands.Append(beginCommand).Append("USERID:").Append(username ?? "YOUR_XCHARGE_USERID").Append(endingQuote);
            commands.Append(beginCommand).Append("PASSWORD:").Append(password ?? "YOUR_XCHARGE_PASSWORD").Append(endingQuote);

            string value;
            foreach (var key in parameters.Keys)
                {
                    value = string.Empty;
                    parameters.TryGetValue(key, out value);
                    // A null or empty value gives a bare /KEY switch; any other value gives
                    // /KEY:value.
                    if (string.IsNullOrEmpty(value))
                        commands.Append(beginCommand).Append(key).Append(endingQuote);
                    else
                        commands.Append(beginCommand).Append(key + ":" + value).Append(endingQuote);
                }
            // Only a missing DLL is converted here: the user is told, and a PaymentException
            // carries the loader message. Other exceptions from the native call propagate
            // unchanged.
            try
            {
                XC_eXpressLink(windowhandle, commands.ToString(), strResult);
            }
            catch (System.DllNotFoundException e)
            {
                Logger.MessageBoxShow("XCClient application is not installed correctly on your machine.");
                throw new PaymentException(e.Message);
            }
            var result = strResult.ToString();
            // The full response is logged before it is returned.
            Logger.Write(result);
            return result;
        }

        /// <summary>
        /// Returns the username and password for the payment processor
        /// </summary>
        /// <returns></returns>
        private Settings getSettings()
        {
            // Credentials come from the CreditCardInfo INI entry, an XML string from which the
            // XpressLink_U and XpressLink_P values are taken. A new Settings is built on each
            // call.
            string xml = NORMETOAdmin.Admin.readINIString(NORMETOAdmin.INI_FID_Types.CreditCardInfo);
            string username = xml.getStrFromXML("XpressLink_U");
            string password = xml.getStrFromXML("XpressLink_P");
            return new Settings(username, password);
        }
        /// <summary>
        /// Simple class to hold the user name and password for X-Charge
        /// </summary>
        public class Settings
        {
            public string username;
            public string password;
            public Settings(string user, string pass)
            {
                username = user;
                password = pass;
            }
        }
        #endregion
    }
}
