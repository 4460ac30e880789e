/*
 * Each test composes a Direct message, points the practice's Direct SMTP and IMAP settings at an
 * in-process mail server on loopback, runs the send task and then the manual fetch task, and reads
 * the stored inbox back from the database. LocalMailServer keeps one inbox list that its SMTP
 * sessions append to and its IMAP sessions read and expunge, with every connection served on its
 * own background thread. The inbox count is checked between the tasks: one message after sending,
 * none after fetching. The server and the port settings that reach it exist only inside
 * SendAndFetch's using block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using normeto.libs;
using normeto.libs.DirectMail;
using normeto.libs.DirectMail_Base;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 023/009: a Direct message sent from the Direct-mail window's compose tab (DirectMail_Task.sendMessage, SMTP with
    // STARTTLS) and fetched by its refresh button (retrieveNewMessages_manual, IMAP over TLS), the practice's Direct SMTP
    // and IMAP settings pointing at a mail server on 127.0.0.1 that the test runs.
    public class DirectMailTests
    {
        /// <summary>
        /// The one address is the sender, the recipient, the SMTP and IMAP user and the inbox
        /// filter, so a message sent to it comes back to the same mailbox.
        /// </summary>
        private const string Address = "eyeclinic@direct.example.org";

        // Sends msg with its attachments as the compose tab's Send button does, fetches the inbox as the refresh
        // button does, and returns the fetched copy of the message.
        private static DirectMail_Message SendAndFetch(DirectMail_Message msg, List<DirectMail_MessageAttachment> attachments)
        {
            // Disposing the server stops both listeners and clears the certificate callback before
            // the inbox is read from the database below.
            using (var server = new LocalMailServer())
            {
                NORMETOAdmin admin = NORMETOAdmin.Admin;
                // The two settings differ only in the port. The server accepts any credentials, so
                // the ports it picked for its listeners are what must match.
                Assert.True(admin.updateEmailSettingsDirect(new Email("127.0.0.1", true, Address, "secret", "Eye Clinic", Address, server.SmtpPort)));
                Assert.True(admin.updateEmailSettingsDirectIMAP(new Email("127.0.0.1", true, Address, "secret", "Eye Clinic", Address, server.ImapPort)));

                // The trailing arguments carry the message and its attachment list into the send
                // task.
                var send = new DirectMail_Task.TaskData(DirectMail_Task.sendMessage, DirectMail_Task.taskCompleted, DirectMail_Task.Task.SendMessage,
                    false, msg, attachments, null, null);
                new DirectMail_Task(true).runTask(send);
                // The null-conditional keeps the failure message from throwing when no tracker was
                // set.
                Assert.False(NORMETOErrorTracker.containsFatalError(send.errorTracker), send.errorTracker?.ErrorMsg);
                // The count is checked right after runTask returns, so the test relies on the SMTP
                // exchange having reached the server's DATA step by then.
                Assert.Equal(1, server.InboxCount);

                // The typed null fixes which constructor overload the null argument binds to.
                var fetch = new DirectMail_Task.TaskData(DirectMail_Task.retrieveNewMessages_manual, DirectMail_Task.taskCompleted,
                    DirectMail_Task.Task.RetrieveMessages_Manual, false, (DirectMail_Task.TaskData.TaskComplete)null, null);
                new DirectMail_Task(true).runTask(fetch);
                Assert.False(NORMETOErrorTracker.containsFatalError(fetch.errorTracker), fetch.errorTracker?.ErrorMsg);
                // The server removes a message only on EXPUNGE of a UID flagged by STORE, so zero
                // left means the fetch did both for the sent message.
                Assert.Equal(0, server.InboxCount);
            }
            // The message is read from the application's own store, so the assertions see what the
            // fetch saved rather than what the server held.
            var inbox = new DirectMail_Message.ListContainer();
            Assert.True(inbox.select(DirectMail_Base_Message.MessageSearchMode.Inbox, DirectMail_Base_Message.OriginatingApplication.DirectMail,
                null, new List<string> { Address }, null, null, null, null, null));
            // Single fails on none or several matches, and the GUID subject from Compose keeps
            // other messages in the same inbox from matching.
            return inbox.list.Single(m => m.subject == msg.subject);
        }

        // As composeTp_setMessageData fills a message to the practice's own address.
        private static DirectMail_Message Compose(string body)
        {
            var msg = new DirectMail_Message();
            msg.origApp = DirectMail_Base_Message.OriginatingApplication.GarteLix;
            msg.fromAddress = Address;
            msg.toAddressList = new List<string> { Address };
            // The GUID makes the subject unique across runs, which SendAndFetch relies on to pick
            // out the fetched copy.
            msg.subject = "Referral " + Guid.NewGuid().ToString("N");
            msg.body = body;
            return msg;
        }

        [Fact]
        public void SentMessageIsFetchedIntoTheInbox()
        {
            DirectMail_Message msg = Compose("Please see the patient for a retina exam.");
            DirectMail_Message got = SendAndFetch(msg, new List<DirectMail_MessageAttachment>());
            Assert.Equal(Address, got.fromAddress);
            Assert.Contains("retina exam", got.body);
            // Compose sets no directmail_id, so this checks that whatever the send left on msg is
            // what was stored with the fetched copy.
            Assert.Equal(msg.directmail_id, got.directmail_id);
        }

        // A summary-of-care CCD attached as the compose tab's CCD button attaches it names the patient on the fetched
        // message (attemptSetPatientDemographicsFromCcd).
        [Fact]
        public void AttachedCcdNamesThePatientOfTheFetchedMessage()
        {
            Patient pat = new Patient();
            pat.patient_first_name = "Dorothy";
            pat.patient_last_name = "Hodgkin";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1910, 5, 12);
            // The returned account id loads the CCD below and is set on the message.
            int acctid = NORMETOAdmin.Admin.createPatient(pat, true);
            AuditLog_RecordAction.AddWrapper alAddWrap;
            // Both calls return an audit wrapper through the same out variable; the second
            // overwrites the first and neither is used.
            var ccd = ccdWrapper_R21.Load(acctid, null, out alAddWrap).getCCDTransitionOfCare(null, null, out alAddWrap);
            string ccdString = Utilities.Serialize_Unsafe(ccd);
            // The first 45 characters hold the XML declaration. If it names UTF-16, the text is
            // encoded as UTF-16 little-endian (Encoding.Unicode), otherwise as UTF-8, so the bytes
            // match the encoding the document declares.
            byte[] bytes = ccdString.Substring(0, 45).ToUpperInvariant().Contains("UTF-16") ? Encoding.Unicode.GetBytes(ccdString) : Encoding.UTF8.GetBytes(ccdString);
            DirectMail_MessageAttachment attachment = DirectMail_MessageAttachment.generateFrom("ccd.xml", bytes, DateTime.Now);
            attachment.isSocCcd = true;

            DirectMail_Message msg = Compose("Summary of care attached.");
            msg.acctid = acctid;
            DirectMail_Message got = SendAndFetch(msg, new List<DirectMail_MessageAttachment> { attachment });
            // Compose sets no patient names, so these can only come from the attached CCD after
            // the round trip.
            Assert.Equal("Dorothy", got.patientFirstName);
            Assert.Equal("Hodgkin", got.patientLastName);
        }

        /// <summary>A one-mailbox mail server: SMTP (STARTTLS, AUTH) puts each message in the inbox, IMAP over TLS serves it.</summary>
        internal sealed class LocalMailServer : IDisposable
        {
            /// <summary>
            /// One certificate serves both SMTP after STARTTLS and IMAP, loaded from PKCS#12 with
            /// an empty password.
            /// </summary>
            private readonly X509Certificate2 cert = new X509Certificate2(Convert.FromBase64String(CertPfx), "");
            /// <summary>
            /// Port 0 lets the system pick a free port for each listener. SmtpPort and ImapPort
            /// read the chosen port back once Start has bound it.
            /// </summary>
            private readonly TcpListener smtp = new TcpListener(IPAddress.Loopback, 0), imap = new TcpListener(IPAddress.Loopback, 0);
            /// <summary>
            /// Each entry pairs a UID with the message's raw bytes, in arrival order. Sessions of
            /// both protocols lock this list.
            /// </summary>
            private readonly List<KeyValuePair<long, byte[]>> inbox = new List<KeyValuePair<long, byte[]>>();
            /// <summary>
            /// Only incremented under the inbox lock, so UIDs are never reused within one server,
            /// even after an expunge.
            /// </summary>
            private long nextUid = 1;

            public int SmtpPort { get { return ((IPEndPoint)smtp.LocalEndpoint).Port; } }
            public int ImapPort { get { return ((IPEndPoint)imap.LocalEndpoint).Port; } }
            /// <summary>
            /// The lock keeps the count consistent with sessions writing on other threads.
            /// </summary>
            public int InboxCount { get { lock (inbox) return inbox.Count; } }

            public LocalMailServer()
            {
                // The server's certificate is self-signed: this process trusts it.
                ServicePointManager.ServerCertificateValidationCallback = (s, c, ch, e) => true;
                smtp.Start();
                imap.Start();
                // Accept returns at once. The listening runs on background threads, so the
                // constructor does not block.
                Accept(smtp, Smtp);
                Accept(imap, Imap);
            }

            public void Dispose()
            {
                smtp.Stop();
                imap.Stop();
                // Clears the process-wide callback that the constructor set.
                ServicePointManager.ServerCertificateValidationCallback = null;
            }

            /// <summary>
            /// One background thread per listener accepts connections in a loop and hands each to
            /// its own background thread running session. Stop in Dispose makes AcceptTcpClient
            /// throw, and the outer catch ends the loop. Exceptions inside a session are swallowed
            /// and end only that connection.
            /// </summary>
            private static void Accept(TcpListener listener, Action<Stream> session)
            {
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            TcpClient client = listener.AcceptTcpClient();
                            new Thread(() => { try { using (client) session(client.GetStream()); } catch (Exception) { } }) { IsBackground = true }.Start();
                        }
                    }
                    catch (Exception) { }
                }) { IsBackground = true }.Start();
            }

            /// <summary>
            /// Latin1 maps each byte 0–255 to one character and back, so message bytes pass through
            /// ReadLine, Write and the inbox unchanged.
            /// </summary>
            private static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");
            private static void Write(Stream s, string text) { byte[] b = Latin1.GetBytes(text); s.Write(b, 0, b.Length); s.Flush(); }
            /// <summary>
            /// Reads one byte at a time up to LF and drops every CR, so "A\r\n" gives "A". Nothing
            /// is read past the line, so after STARTTLS the handshake bytes are still in the stream
            /// for SslStream. It returns null only when the stream ends before any byte of a line.
            /// </summary>
            private static string ReadLine(Stream s)
            {
                var ms = new MemoryStream();
                int b;
                while ((b = s.ReadByte()) >= 0 && b != '\n') if (b != '\r') ms.WriteByte((byte)b);
                return b < 0 && ms.Length == 0 ? null : Latin1.GetString(ms.ToArray());
            }
            /// <summary>
            /// Blocks until the TLS handshake is done. It asks no client certificate, allows TLS
            /// 1.0 to 1.2 and skips revocation checks. Because the inner stream is not left open,
            /// disposing the client closes both streams.
            /// </summary>
            private Stream Tls(Stream s)
            {
                var ssl = new SslStream(s, false);
                ssl.AuthenticateAsServer(cert, false, System.Security.Authentication.SslProtocols.Tls | System.Security.Authentication.SslProtocols.Tls11 | System.Security.Authentication.SslProtocols.Tls12, false);
                return ssl;
            }

            private void Smtp(Stream s)
            {
                bool secure = false;
                // Commands are dispatched on their first word. Any unlisted command, such as MAIL
                // or RCPT, gets 250.
                Write(s, "220 127.0.0.1 ESMTP\r\n");
                string line;
                while ((line = ReadLine(s)) != null)
                {
                    string verb = line.Split(' ')[0].ToUpperInvariant();
                    // STARTTLS is offered only until the session is upgraded.
                    if (verb == "EHLO") Write(s, "250-127.0.0.1\r\n" + (secure ? "" : "250-STARTTLS\r\n") + "250 AUTH PLAIN LOGIN\r\n");
                    else if (verb == "STARTTLS") { Write(s, "220 ready\r\n"); s = Tls(s); secure = true; }
                    else if (verb == "AUTH" && line.ToUpperInvariant().Contains("LOGIN"))
                    {
                        // Each 334 prompt's answer line is read and ignored, so any user and
                        // password are accepted.
                        Write(s, "334 VXNlcm5hbWU6\r\n"); ReadLine(s);
                        Write(s, "334 UGFzc3dvcmQ6\r\n"); ReadLine(s);
                        Write(s, "235 ok\r\n");
                    }
                    else if (verb == "AUTH") { if (line.Split(' ').Length < 3) { Write(s, "334 \r\n"); ReadLine(s); } Write(s, "235 ok\r\n"); }
                    else if (verb == "DATA")
                    {
                        Write(s, "354 go on\r\n");
                        var data = new StringBuilder();
                        while ((line = ReadLine(s)) != null && line != ".") data.Append(line.StartsWith(".") ? line.Substring(1) : line).Append("\r\n");
                        // The UID is taken and the message appended under the same lock the IMAP
                        // side uses.
                        lock (inbox) inbox.Add(new KeyValuePair<long, byte[]>(nextUid++, Latin1.GetBytes(data.ToString())));
                        Write(s, "250 queued\r\n");
                    }
                    else if (verb == "QUIT") { Write(s, "221 bye\r\n"); return; }
                    else Write(s, "250 ok\r\n");
                }
            }

            private void Imap(Stream s)
            {
                // TLS starts at once, before the greeting, with no STARTTLS step.
                s = Tls(s);
                Write(s, "* OK IMAP4rev1 ready\r\n");
                // Holds the UIDs flagged in this session only, so EXPUNGE removes only what this
                // connection marked.
                var deleted = new List<long>();
                string line;
                while ((line = ReadLine(s)) != null)
                {
                    string[] w = line.Split(' ');
                    // "a3 UID FETCH 1 BODY[]" gives tag "a3", cmd "UID", sub "FETCH", and w[3]
                    // "1", which is parsed as a single UID.
                    string tag = w[0], cmd = (w.Length > 1 ? w[1] : "").ToUpperInvariant(), sub = (w.Length > 2 ? w[2] : "").ToUpperInvariant();
                    // Holding the lock for the whole command keeps a FETCH's size and bytes from
                    // the same entry while SMTP sessions append.
                    lock (inbox)
                    {
                        if (cmd == "LIST" && line.ToUpperInvariant().Contains("INBOX")) Write(s, "* LIST () \"/\" INBOX\r\n");
                        else if (cmd == "SELECT") Write(s, "* " + inbox.Count + " EXISTS\r\n");
                        else if (cmd == "UID" && sub == "SEARCH") Write(s, "* SEARCH" + string.Concat(inbox.Select(m => " " + m.Key)) + "\r\n");
                        else if (cmd == "UID" && sub == "FETCH")
                        {
                            int i = inbox.FindIndex(m => m.Key == long.Parse(w[3]));
                            if (i >= 0)
                            {
                                // The {n} literal announces the exact byte count, and the raw
                                // bytes follow. The sequence number is the list index plus one.
                                Write(s, "* " + (i + 1) + " FETCH (UID " + w[3] + " BODY[] {" + inbox[i].Value.Length + "}\r\n");
                                s.Write(inbox[i].Value, 0, inbox[i].Value.Length);
                                Write(s, ")\r\n");
                            }
                        }
                        else if (cmd == "UID" && sub == "STORE") deleted.Add(long.Parse(w[3]));
                        else if (cmd == "EXPUNGE") inbox.RemoveAll(m => deleted.Contains(m.Key));
                        else if (cmd == "LOGOUT") { Write(s, "* BYE\r\n" + tag + " OK LOGOUT\r\n"); return; }
                    }
                    // Every other command gets a tagged OK, including unknown ones and a FETCH of
                    // a missing UID. SELECT adds the READ-WRITE code.
                    Write(s, tag + " OK " + (cmd == "SELECT" ? "[READ-WRITE] " : "") + cmd + "\r\n");
                }
            }

            // A self-signed certificate for CN=127.0.0.1 with its key (PKCS#12, no password), made for this test.
            private const string CertPfx =
            "MIIJSQIBAzCCCQ8GCSqGSIb3DQEHAaCCCQAEggj8MIII+DCCA68GCSqGSIb3DQEHBqCCA6AwggOcAgEAMIIDlQYJKoZIhvcNAQcB" +
            "MBwGCiqGSIb3DQEMAQMwDgQIGjuTKnjLzJwCAggAgIIDaDgKTowF+OsJLBbAdvRQZRizEIXI5/hb8fr8Ebv8cvLsDdb4we60iMhJ" +
            "eENjLZ83XsVAwq+5lTqTB/xT6ulfVbbhR+jD6E3Tj7iJ3V8nM54LiNp8Rhv89L31zFzhk3TkHcIzw452mCCcYmaPBKImtH8UFJ6D" +
            "uqxnHzBJgfRbcSVtgsOoTILXWIPrhJNRachvn1NVWNIIkMsGcFbXJ29wcKiNOIVj1yP3HawM9xckKBR4NmZDnlYXg0qSITEZ3Eh1" +
            "LY9N3bHtHRgB1KZZxrlR8PBNfCJEtgX0Ak9T9pyajtuHAvnfhIm2F1STdjti7xwMHaggMlYWWttGPKELQAPa/fIZVxbrQawiULoq" +
            "Y9c8aBs5BjHzus8ysSESyszOYFiKmOpbFOnqKRXG1YMLNpjTxqdEwODFzVFDeMBKbV+wl2V8fDxY/2fCsbxFx6mLPmyW0KDg9njx" +
            "X0NCYYP7yzi3snyw1eOeQapV3FBxnfVze2gMmZO6QfyRIuUg1wJnM+UxPQR8yeJwufr/Un3EuIfP10m590GUOJmdOQKZ6tqIIMn8" +
            "X6HlzUREw3WdiPAgQn5AgFIi9PKFVJXCkKLalzUaJAeuoWX44jcpuTfnkhXOo81U/MiNe81MENDkzgywswgJBIkbiLHYKRl1jwX+" +
            "fjspnRuw+T9Nr+8Ey69fxVXoRyk+C8zQvViyabzhYGapMYVKWlOhRE4XaglSilbMTSVtvitHKr+d6701QPOcRXEI2/bwBeKLb9Q/" +
            "OvGgm3K247az47ckNj82V0zuPf9K5RRSysTwbXonOW/f8FPb9X7M9JeFRfHiLelBc4EZzcGBZpKWr6kqjVfVT2iA+g8MokmA7/f0" +
            "SrnIii35G5jq5euyH4yJSNdEN5HCfNR3UA0+yywPli/3MFDgzstarn4uaaNgY4CPdg4QyY27tabpIt1Ihi1RNnZcWJLwT7K7XakV" +
            "fCBxvzx+cbAgwLaFbRwzMFitacqLU7fRpv75PIlyS08ObKEvoWDPuNs/cOVHvnXCmnpe+Hr8A2QvixFCWYKMLmnG0GTWuo4f0pDt" +
            "7LQtELCJyyuZUBhB27kwK9teIYLwrHZXEaNDZyEZNnKqG/KEz1U5D6s7xhSWoeQ7ePRu5EM7AtcjPTbyX2lvCz8aTINhA4EfHyBD" +
            "RLAX4MlGMIIFQQYJKoZIhvcNAQcBoIIFMgSCBS4wggUqMIIFJgYLKoZIhvcNAQwKAQKgggTuMIIE6jAcBgoqhkiG9w0BDAEDMA4E" +
            "CJ7EUGzuqsl7AgIIAASCBMguLedoAtQpDt0EBPJi6GGWnmwwg27t6X2FZJbygMWTX/RMra8tgAPVgQg9rkS4vgQemgp40uC7XQIP" +
            "+husqfh/l9jJ2TmPUkpAdBl+1yKpNgaf+09xdKfzDxb7dJiTSP0OwoxfL6cMLma7wDEw1g8AOdeoaJgdrLXyF1nuUMsZJv65Mqnn" +
            "EH+xGR7kpewzFaaXeANR/aaWy7X/y5wHHB/Mc6n9tUS+ore+353phYWsb08d36QD3dEB/hgBX1YsXyzndYB6Je6bz346NCCfWuD9" +
            "f0wrmBmrSXjzczS1F5E/TgvmjJXE5eRVz3QRTA8dZvbGc7KmvDhWbpYJHDhw1ID0LzyCVw1KNeP1CBv7tVOuUY+2aRJ1V5kO5Ohh" +
            "vQKaz0pWuoMDrksktLZ2kH+U6b/UgmrJy05uB9BA9Z0i6A6Uwi8/2WZMoysqWsHh7sS8KAwfDHvkJepACoaE0GTpeJg3XV3msDPR" +
            "VsSdNJGoo/9NIzmTSstEAsBuc2tUW/pbbGOveEnVjVCCQ/8NkSBI5X1FwdUUyEtCOCv7ZpOijASpx42vqKMV/TwRJQM2Q6PJjhgX" +
            "VGvC4c0V6k2VgSzidyGeKiaFF8Pf6eXhClkxCXQI6uc3P/LZilBpVJdmaA6H3SvL2eS2ZFrbE0ZqwidWLEcbAw3/h8rXizHA2XnS" +
            "LbZRd13BVJHIQjwo6+kjELbaHwgMjUnZjEwmQXnrB5DMN+WzO+N1g0cISUZRLnj7VpMhQ6yGi+RNPetYwKYq7MogRMtjinMqCBlN" +
            "0fh0ckGwcYG8G+wxAhaXepJw3I3IePSQfbhYd3xPRlj1P0/HCfftX71bEMp5jhHtmj8rmkxDATi7Uai7wGipGBdz+nbAUaQQvYEZ" +
            "FEjNa7ykKDez8goUS+z/ljENUM/SMT3LXt6LzpiOC6aiTAP8SQqqO9XCH4nq1pQ4QehaxcnO1y8d4IJz6dPa37mQ4w7SVtOItoQ0" +
            "d9E9c/bVju6bXILiWlcPeKqa+k8NlgGfIjXnUv33PUk9duuZG9fUC/TrxlcIHMhL1rcIvksCeArEeyobdrNLd6SUXHoS92Bs4hT6" +
            "roWOjvx1Sntggh84D+rVsYTBdPG013zxBIFyFON4rQH8q9Uy1abluNTUimI2gdSLswapxZSv3vmEDeXWoU0Ire+cA+ZHAaMkIjmK" +
            "o2CZTAypif+Rg5U8Fiayu9OTIqt5nPWX7N6VJi4n225CZbjA1dxQpfTHrAk7WznU371qIYgP/y5regbpMznBbeFlBRXPebl2l17I" +
            "SRrmy4PKSYM7IeY3M+hdSKuuHh/zUn3Om3OEcsjgg3tlgeeVDzsTDGA1asmDfeFWc3VW47GU59bvsUTOp6r+4QtX31Pm6tNFc/Ce" +
            "RBBzERSk3BYIBzAQj3dGT9Whw80Scmfgk4D4RKgLAs54Zufq/TYG1tdnOWDprki3Y5AUDL3VJp416IORuVv5vD4Ze3W3oiGd3xFx" +
            "1ro1yMP5n70mfCWj/PUJJ/3Ff4en4+R30i9/lXuGt4dhTmvnbjaWLZuPI/36hRV6OFK4bADXTj1gJNtH2tGTxKUEFWXowsqEjZRE" +
            "tLjnoUh2k9je6K4fuHpVdFhKWMrjZw2TQzz2dMc5Shq+ZIbWX1nb4F8xJTAjBgkqhkiG9w0BCRUxFgQUxdH9yLDyARBkkBGT9MQ2" +
            "r3vyQXcwMTAhMAkGBSsOAwIaBQAEFINPTnWqvDvnovRzeYFL7e6D3cRkBAhTyZ73XSpuegICCAA=";
        }
    }
}
