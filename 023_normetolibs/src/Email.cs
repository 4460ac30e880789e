/*
 * Sends mail over SMTP with System.Net.Mail, or hands it to the desktop mail client through a
 * mailto link when no server is set, and builds, sends and matches read receipts with the Limilabs
 * mail library. The server, port, credentials and sender set by the constructor are shared by
 * every send path. The file-path sendEmail overloads turn paths into Attachment objects and pass
 * them to the Attachment overload, which builds and sends the MailMessage. Send failures are
 * logged, added to an optional error tracker, shown when prompt is set, and reported by returning
 * false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Text;
using System.Windows.Forms;
using normeto.opti.utilities;

namespace normeto.libs{
    public class Email
    {
        public bool auth;
        public string password;
        public string server;
        public string username;
        public string fromName;
        public string fromEmail;
        /// <summary>
        /// Zero means no port was given; the constructor replaces it with 25 or a port taken from
        /// the server string.
        /// </summary>
        public int port;
        /// <summary>
        /// Chains with port 0, so the port comes from a "host:port" server string or falls back to
        /// 25.
        /// </summary>
        public Email(string _server, bool _auth, string _username, string _password, string _from, string _fromEmail)
            : this(_server, _auth, _username, _password, _from, _fromEmail, 0)
        {
        }

        public Email(string _server, bool _auth, string _username, string _password, string _from, string _fromEmail, int _port)
        {
            server = _server;
            auth = _auth;
            username = _username;
            password = _password;
            fromEmail = _fromEmail;
            fromName = _from;
            port = _port;
            // Example: server "smtp.host:587" becomes server "smtp.host" and port 587. A
            // non-numeric suffix makes TryParse set port to 0, and a trailing colon as in
            // "smtp.host:" skips the split, leaving the server as given and the port at 25.
            if (port == 0)
            {
                port = 25;
                if (server != null && server.Contains(":") && !server.EndsWith(":"))
                {
                    int.TryParse(server.Substring(server.IndexOf(':') + 1), out port);
                    server = server.Substring(0, server.IndexOf(':'));
                }
            }
        }
        public bool sendEmail(string subject, string body, string to, System.Collections.Specialized.NameValueCollection headerNvc, string[] attachments, bool requestReceipt, bool secure, bool prompt, NORMETOErrorTracker errorTracker = null)
        {
            // Null return address and name make the send use the configured sender.
            return sendEmail(null, null, subject, body, to, headerNvc, attachments, requestReceipt, secure, prompt, errorTracker);
        }

        public bool sendEmail(string subject, string body, string to, System.Collections.Specialized.NameValueCollection headerNvc, Attachment[] attachments, bool requestReceipt, bool secure, bool prompt)
        {
            return sendEmail(null, null, subject, body, to, headerNvc, attachments, requestReceipt, secure, prompt, null);
        }

        public bool sendEmail(string returnEmail, string returnName, string subject, string body, string to, System.Collections.Specialized.NameValueCollection headerNvc, string[] attachments, bool requestReceipt, bool secure, bool prompt, NORMETOErrorTracker errorTracker = null)
        {
            try
            {
                // Without a server the message goes to the desktop client through
                // startEmailClient, and the method returns true once the client has been launched.
                if ((server == null) || (server.Equals("")))
                    startEmailClient(to, subject, body, attachments);
                else
                {
                    Attachment[] att = null;
                    if (attachments != null)
                    {
                        // Each path becomes an Attachment opened from that file; a file that
                        // cannot be opened throws here and ends in the catch below.
                        att = new Attachment[attachments.Length];
                        for (int i = 0; i < attachments.Length; i++)
                            att[i] = new Attachment(attachments[i]);
                    }

                    return sendEmail(returnEmail, returnName, subject, body, to, headerNvc, att, requestReceipt, secure, prompt, errorTracker);
                }
                return true;
            }
            catch (Exception ex)
            {
                StringBuilder sb = new StringBuilder();
                // The same text goes to the log, to the tracker if one was given, and to a dialog
                // when prompt is set.
                sb.Append(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Error: Failed to send email.").Append(VelteRix.NORMETO_System_Exception.printMessage(ex,false));
                NORMETOLog.printToLog(sb.ToString());
                if (errorTracker != null)
                    errorTracker.addStr(sb.ToString(), true);
                if (prompt)
                    CustomMessageBox.ShowBox("Error", sb.ToString(), true);
            }
            return false;
        }

        public bool sendEmail(string returnEmail, string returnName, string subject, string body, string to, System.Collections.Specialized.NameValueCollection headerNvc, Attachment[] attachments, bool requestReceipt, bool secure, bool prompt, NORMETOErrorTracker errorTracker = null)
        {

            // Uses System.Net.Mail.MailMessage from .NET 2.0
            if (String.IsNullOrEmpty(server))
            {
                // A missing server is logged here and shown when prompt is set.
                StringBuilder sb = new StringBuilder();
                sb.Append(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Error: Mail is not configured properly (server missing).");
                NORMETOLog.printToLog(sb.ToString());
                if (prompt)
                    CustomMessageBox.ShowBox("Error", sb.ToString(), true);
            }
            try
            {
                MailMessage message = new MailMessage();
                if (requestReceipt)
                    message.DeliveryNotificationOptions = DeliveryNotificationOptions.OnSuccess;

                // A non-empty returnEmail replaces the configured sender. When a receipt is
                // requested, Disposition-Notification-To points at whichever address is the
                // sender.
                if (!string.IsNullOrEmpty(returnEmail))
                {
                    message.From = new MailAddress(returnEmail, returnName);
                    if (requestReceipt)
                        message.Headers.Add("Disposition-Notification-To", returnEmail);
                }
                else
                {
                    message.From = new MailAddress(fromEmail, fromName);
                    if (requestReceipt)
                        message.Headers.Add("Disposition-Notification-To", fromEmail);
                }

                message.Subject = subject;

                // Caller-supplied headers are copied onto the message headers.
                NORMETONameValueCollection.addFromOther(message.Headers, headerNvc);

                message.Priority = MailPriority.High;
                message.Body = body;
                // A body containing "<html" in any letter case is sent as HTML, and everything
                // else as plain text; a null body throws here and is reported through the catch.
                if (body.ToLower().Contains("<html"))
                    message.IsBodyHtml = true;
                message.BodyEncoding = Encoding.ASCII;

                // handle cases of multiple email addresses
                if (to.Contains(",") || to.Contains(";"))
                {
                    string[] emails = to.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string eml in emails)
                    {
                        if (!string.IsNullOrEmpty(eml.Trim()))
                            message.To.Add(new MailAddress(eml.Trim()));
                    }
                }
                else
                    message.To.Add(new MailAddress(to.Trim()));

                // Content types are chosen by how the file name ends, with no dot required.
                // "doc.xml" gets "text/xml; name=doc.xml", "summary.ccda" also ends in "cda", and
                // "page.htm" gets text/html. Other names keep the type Attachment assigned.
                if (attachments.NotNullOrEmpty())
                {
                    for (int i = 0; i < attachments.Length; i++)
                    {
                        // .ccda and .cda were not known at outgoing email time, but needed the schema attribute set
                        if (attachments[i].Name.ToLower().EndsWith("xml") || attachments[i].Name.ToLower().EndsWith("ccd") || attachments[i].Name.ToLower().EndsWith("ccr") || attachments[i].Name.ToLower().EndsWith("cda"))
                            attachments[i].ContentType = new ContentType("text/xml; name=" + attachments[i].Name);
                        if (attachments[i].Name.ToLower().EndsWith("html") || attachments[i].Name.ToLower().EndsWith("htm"))
                            attachments[i].ContentType = new ContentType("text/html; name=" + attachments[i].Name);
                        message.Attachments.Add(attachments[i]);
                    }
                }

                string sserver = server;
                SmtpClient mailer = new SmtpClient(sserver);

                // A zero port leaves SmtpClient on its default port. SSL is turned on for ports
                // 465 and 587, or whenever secure is passed.
                if (port != 0)
                    mailer.Port = port;
                if (port == 465 || port == 587 || secure)
                    mailer.EnableSsl = true;

                // Credentials are attached only when auth is set.
                if (auth)
                    mailer.Credentials = new NetworkCredential(username, password);
                mailer.Send(message);

                // to be able to delete file after send
                if (message.Attachments != null)
                {
                    // Disposing each attachment closes the file streams opened for it; this runs
                    // only after Send succeeds.
                    for (int i = 0; i < message.Attachments.Count; i++)                    
                        message.Attachments[i].Dispose();
                }

                // The dialog shows the to string as passed, not the parsed recipient list.
                if (prompt)
                    CustomMessageBox.ShowBox("Email Sent", "Email Message Sent to " + to, true);
                return true;
            }
            catch (Exception ex)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Error: Failed to send email.").Append(VelteRix.NORMETO_System_Exception.printMessage(ex,false));
                NORMETOLog.printToLog(sb.ToString());
                if (errorTracker != null)
                    errorTracker.addStr(sb.ToString(), true);
                if (prompt)
                    CustomMessageBox.ShowBox("Error", sb.ToString(), true);
            }
            return false;
        }

        // the next methods are for receipt requesting and receiving in Meaningful Use
        public void attemptSendReceipt(Limilabs.Mail.IMail mail, bool secure)
        { // attempts to make and send to sender a receipt for this IMail

            // Each failed precondition shows a dialog and returns without sending: a null mail, no
            // receipt requested, or no receipt built.
            if (mail == null)
            {
                CustomMessageBox.ShowBox("Error", "IMail object reference is null.");
                return;
            }

            if (!receiptRequested(mail))
            {
                CustomMessageBox.ShowBox("Warning", "Sender did not request a receipt.");
                return;
            }

            Limilabs.Mail.IMail receipt = createReceipt(mail);
            if (receipt == null)
            {
                CustomMessageBox.ShowBox("Warning", "Failed to create receipt message.");
                return;
            }

            // else
            sendMail_Limilabs(receipt, secure);
        }

        public static bool receiptRequested(Limilabs.Mail.IMail mail)
        { // determines if ReadReceipt was requested in mail
            if (mail == null)
                return false;

            List<Limilabs.Mail.Headers.MailBox> readReceipts = mail.GetReadReceiptAddresses();

            // True when the message names at least one address that wants a read receipt; a null
            // mail gives false.
            return (readReceipts.Count > 0);
        }

        public Limilabs.Mail.IMail createReceipt(Limilabs.Mail.IMail mail)
        { // produces the receipt

            // Builds a "displayed" notification for the incoming mail, with subject "Read: " plus
            // the original subject, and uses the configured fromEmail both in the text and as the
            // reporting mailbox.
            Limilabs.Mail.ReadReceiptBuilder readReceiptBuilder = new Limilabs.Mail.ReadReceiptBuilder(mail);
            readReceiptBuilder.ReadSubjectTemplate = "Read: " + mail.Subject;
            readReceiptBuilder.ReadTextTemplate = "This is a confirmation that your message sent to " + fromEmail + " was displayed.";

            Limilabs.Mail.MailBuilder receiptBuilder = readReceiptBuilder.WasDisplayed(new Limilabs.Mail.Headers.MailBox(fromEmail));
            Limilabs.Mail.IMail receipt = receiptBuilder.Create();

            return receipt;
        }

        public void sendMail_Limilabs(Limilabs.Mail.IMail mail, bool secure)
        {
            // Uses the same secure rule as sendEmail: port 465 or 587, or the secure flag. A zero
            // port lets Connect use its own default.
            bool s = (port == 465 || port == 587 || secure);
            int? p = null;
            if (port != 0)
                p = port;
            using (Limilabs.Client.SMTP.Smtp smtpClient = new Limilabs.Client.SMTP.Smtp()) {
                if (s)
                    smtpClient.SSLConfiguration.EnabledSslProtocols =
                        System.Security.Authentication.SslProtocols.Tls |    // 192
                        System.Security.Authentication.SslProtocols.Tls11 |   // 768
                        System.Security.Authentication.SslProtocols.Tls12   // 3072
                    ;

                if (p.HasValue)
                    smtpClient.Connect(server, p.Value);
                else
                    smtpClient.Connect(server);
                // TLS is started with STARTTLS on the connection already opened, after the allowed
                // protocols were limited to TLS 1.0 through 1.2.
                if (s)
                    smtpClient.StartTLS();  // use STARTTLS
                // Login is attempted with the stored username and password whatever the auth field
                // says, and UseBestLogin picks the method.
                smtpClient.UseBestLogin(username, password);
                smtpClient.SendMessage(mail);
                smtpClient.Close();
            }
        }

        public static void attemptMeaningfulUseMatchReadReceiptMail(Limilabs.Mail.IMail mail) {
            if (mail == null)
                return;

            if (!isReadReceiptMail(mail))
                return;

            // else
            List<string> messageIdList = getReadReceiptOriginalMessageIdListFromMail(mail); // OriginalMessageID parameter Value is the Message-ID header of the original email
            // This also returns when the list is null.
            if (!ValneVo.NotNullOrEmpty(messageIdList))
                return;

            // else
            // match message-id and mark mu_read
            MU.MeaningfulUse_Record_SecureEmail.ObjectSqlHandler mu = new MU.MeaningfulUse_Record_SecureEmail.ObjectSqlHandler();
            // The collected IDs go to the secure-email record handler with the flag true, which
            // updates the records matching those message ids.
            mu.update_receiptReceived_matchMessageId(messageIdList, true);
        }
        public static bool isReadReceiptMail(Limilabs.Mail.IMail mail) {
            // Returns false for a null mail or missing or empty ReadReceipts; otherwise true as
            // soon as one receipt has a non-empty OriginalMessageID.
            if (!(mail != null && mail.ReadReceipts != null) || mail.ReadReceipts.Count < 1)
                return false;
            
            // else
            foreach (Limilabs.Mail.MIME.MimeMessageDispositionNotification mmrr in mail.ReadReceipts) {
                if (string.IsNullOrEmpty(mmrr.OriginalMessageID))
                    continue;

                return true;
            }
            return false;
        }
        public static List<string> getReadReceiptOriginalMessageIdListFromMail(Limilabs.Mail.IMail mail) {
            if (!(mail != null && mail.ReadReceipts != null) || mail.ReadReceipts.Count < 1)
                return null;

            // else
            List<string> messageIdList = null;
            foreach (Limilabs.Mail.MIME.MimeMessageDispositionNotification mmrr in mail.ReadReceipts) {
                if (string.IsNullOrEmpty(mmrr.OriginalMessageID))
                    continue;

                // else
                ValneVo.InsertIntoSortedList(ref messageIdList, mmrr.OriginalMessageID, NORMETOString.CompareNormal());
            }
            return messageIdList;
        }

        public void startEmailClient(string to, string subject, string body, string[] attachments)
        {
            String url = "mailto:" + to + "?";
            if (subject != null)
                url += "Subject=" + subject + "&";
            if (attachments != null)
            {
                for (int i = 0; i < attachments.Length; i++)
                    url += "Attachment=" + attachments[i] + "&";
            }
            if (body != null)
                url += "Body=" + body;
            System.Diagnostics.Process.Start(url);
        }
        public string getServerPort() {
            // Reverses the constructor's split: server "smtp.host" with port 587 gives
            // "smtp.host:587", and port 0 gives just the host.
            return server + (port != 0 ? (":" + port) : "");
        }

        public static string addMessageId(System.Collections.Specialized.NameValueCollection nameValueColl) {
            if (nameValueColl == null || NORMETONameValueCollection.containsKey(nameValueColl, "Message-ID"))
                return null;

            // else
            string messageId = Guid.NewGuid().ToString().Replace("-", string.Empty) + Guid.NewGuid().ToString().Replace("-", string.Empty);
            if (!NORMETONameValueCollection.add(nameValueColl, "Message-ID", messageId))
                return null;

            return messageId;
        }
    }
}
