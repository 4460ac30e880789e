// Stand-in for Limilabs Mail.dll: the message (IMail) and its builders, handed on to MimeKit.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using Limilabs.Mail.Headers;
using Limilabs.Mail.MIME;
using MimeKit;
using MimeKit.Utils;

namespace Limilabs.Mail
{
    public interface IMail
    {
        /// <summary>The Message-ID header without its angle brackets.</summary>
        string MessageID { get; }
        List<MailBox> From { get; }
        List<MailAddress> To { get; }
        string Subject { get; set; }
        DateTime? Date { get; }
        /// <summary>Every header, keyed by its lower-case name, values decoded.</summary>
        NameValueCollection Headers { get; }
        IList<MimeData> Attachments { get; }
        IList<MimeMessageDispositionNotification> ReadReceipts { get; }
        string GetBodyAsText();
        List<MailBox> GetReadReceiptAddresses();
        void RemoveAttachments();
        byte[] Render();
    }

    /// <summary>One message, a MimeKit MimeMessage. Serializable (as its .eml form), so the program can store it with BinaryFormatter.</summary>
    [Serializable]
    internal sealed class MailImpl : IMail
    {
        [NonSerialized] internal MimeMessage Message;
        private byte[] eml;

        internal MailImpl(MimeMessage message) { Message = message; }

        [OnSerializing] private void OnSerializing(StreamingContext c) { eml = Render(); }
        [OnSerialized] private void OnSerialized(StreamingContext c) { eml = null; }
        [OnDeserialized] private void OnDeserialized(StreamingContext c) { Message = MimeMessage.Load(new MemoryStream(eml)); eml = null; }

        public string MessageID { get { return Message.MessageId; } }
        public List<MailBox> From { get { return Message.From.Mailboxes.Select(ToMailBox).ToList(); } }
        public List<MailAddress> To { get { return Message.To.Select(ToAddress).ToList(); } }
        public string Subject { get { return Message.Subject; } set { Message.Subject = value; } }
        public DateTime? Date { get { return Message.Headers.Contains(HeaderId.Date) ? Message.Date.UtcDateTime : (DateTime?)null; } }
        public NameValueCollection Headers
        {
            get
            {
                var nvc = new NameValueCollection();
                foreach (Header h in Message.Headers) nvc.Add(h.Field.ToLowerInvariant(), h.Value);
                return nvc;
            }
        }

        /// <summary>The parts that carry files: marked as attachments, named, or neither text nor a read receipt.</summary>
        private static bool IsAttachment(MimeEntity e)
        {
            return e is MimePart p && !(p is MessageDispositionNotification) && (p.IsAttachment || p.FileName != null || !(p is TextPart t && (t.IsPlain || t.IsHtml)));
        }

        public IList<MimeData> Attachments
        {
            get
            {
                return Message.BodyParts.Where(IsAttachment).Cast<MimePart>().Select(p =>
                {
                    var ms = new MemoryStream();
                    p.Content?.DecodeTo(ms);
                    return new MimeData { FileName = p.FileName, ContentId = p.ContentId, ContentType = p.ContentType.MimeType.ToLowerInvariant(), Data = ms.ToArray() };
                }).ToList();
            }
        }

        public IList<MimeMessageDispositionNotification> ReadReceipts
        {
            get
            {
                return Message.BodyParts.OfType<MessageDispositionNotification>().Select(n => new MimeMessageDispositionNotification
                {
                    OriginalMessageID = n.Fields["Original-Message-ID"]?.Trim().Trim('<', '>'),
                    FinalRecipient = n.Fields["Final-Recipient"],
                    Disposition = n.Fields["Disposition"]
                }).ToList();
            }
        }

        public string GetBodyAsText()
        {
            if (!string.IsNullOrEmpty(Message.TextBody)) return Message.TextBody;
            if (string.IsNullOrEmpty(Message.HtmlBody)) return Message.TextBody ?? string.Empty;
            string t = Regex.Replace(Message.HtmlBody, @"<(br|/p|/div|/tr)[^>]*>", "\r\n", RegexOptions.IgnoreCase);
            t = Regex.Replace(t, @"<(script|style)[^>]*>.*?</\1>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return System.Net.WebUtility.HtmlDecode(Regex.Replace(t, "<[^>]+>", string.Empty)).Trim();
        }

        public List<MailBox> GetReadReceiptAddresses()
        {
            InternetAddressList list;
            string value = Message.Headers[HeaderId.DispositionNotificationTo];
            return value != null && InternetAddressList.TryParse(value, out list) ? list.Mailboxes.Select(ToMailBox).ToList() : new List<MailBox>();
        }

        public void RemoveAttachments()
        {
            if (IsAttachment(Message.Body)) Message.Body = new TextPart("plain") { Text = string.Empty };
            Strip(Message.Body as Multipart);
        }

        private static void Strip(Multipart m)
        {
            if (m == null) return;
            for (int i = m.Count - 1; i >= 0; i--)
                if (IsAttachment(m[i])) m.RemoveAt(i); else Strip(m[i] as Multipart);
        }

        public byte[] Render()
        {
            var ms = new MemoryStream();
            Message.WriteTo(ms);
            return ms.ToArray();
        }

        internal static MailBox ToMailBox(MailboxAddress m) { return new MailBox(m.Address, string.IsNullOrEmpty(m.Name) ? null : m.Name); }

        private static MailAddress ToAddress(InternetAddress a)
        {
            var g = a as GroupAddress;
            if (g == null) return ToMailBox((MailboxAddress)a);
            var group = new MailGroup(g.Name);
            group.Addresses.AddRange(g.Members.Mailboxes.Select(ToMailBox));
            return group;
        }
    }

    /// <summary>
    /// This stub's builder has no Subject, From, To, Text, Html or AddAttachment members, unlike
    /// Limilabs' MailBuilder, where a message is normally built by setting those. Here a new
    /// message can be filled only through the internal message field, as
    /// ReadReceiptBuilder.WasDisplayed does, or read from .eml bytes with CreateFromEml.
    /// </summary>
    public class MailBuilder
    {
        internal MimeMessage message = new MimeMessage();

        /// <summary>Reads a message in RFC 5322 (.eml) form.</summary>
        public IMail CreateFromEml(byte[] eml)
        {
            if (eml == null) throw new ArgumentNullException("eml");
            return new MailImpl(MimeMessage.Load(new MemoryStream(eml)));
        }

        public IMail Create()
        {
            if (string.IsNullOrEmpty(message.MessageId)) message.MessageId = MimeUtils.GenerateMessageId();
            message.Prepare(EncodingConstraint.SevenBit);
            return new MailImpl(message);
        }
    }

    /// <summary>Builds the read receipt (RFC 8098 disposition notification) for a received message.</summary>
    public class ReadReceiptBuilder
    {
        private readonly IMail mail;
        public string ReadSubjectTemplate { get; set; }
        public string ReadTextTemplate { get; set; }

        public ReadReceiptBuilder(IMail mail) { this.mail = mail; }

        public MailBuilder WasDisplayed(MailBox from)
        {
            var b = new MailBuilder();
            MimeMessage m = b.message;
            m.From.Add(new MailboxAddress(from.Name, from.Address));
            m.To.AddRange(mail.GetReadReceiptAddresses().Select(mb => new MailboxAddress(mb.Name, mb.Address)));
            m.Subject = ReadSubjectTemplate ?? ("Read: " + mail.Subject);
            if (!string.IsNullOrEmpty(mail.MessageID))
            {
                m.InReplyTo = mail.MessageID;
                m.References.Add(mail.MessageID);
            }
            var mdn = new MessageDispositionNotification();
            mdn.Fields.Add("Final-Recipient", "rfc822;" + from.Address);
            if (!string.IsNullOrEmpty(mail.MessageID)) mdn.Fields.Add("Original-Message-ID", "<" + mail.MessageID + ">");
            mdn.Fields.Add("Disposition", "manual-action/MDN-sent-manually; displayed");
            m.Body = new MultipartReport("disposition-notification") { new TextPart("plain") { Text = ReadTextTemplate ?? string.Empty }, mdn };
            return b;
        }
    }
}
