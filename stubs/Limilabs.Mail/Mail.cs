// Stand-in for Limilabs Mail.dll: the message (IMail), its builders and the MIME reader/writer behind them.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Limilabs.Mail.Headers;
using Limilabs.Mail.MIME;

namespace Limilabs.Mail
{
    public interface IMail
    {
        /// <summary>The Message-ID header without its angle brackets.</summary>
        string MessageID { get; }
        List<MailBox> From { get; }
        List<MailAddress> To { get; }
        List<MailAddress> Cc { get; }
        string Subject { get; set; }
        DateTime? Date { get; }
        /// <summary>Every header, keyed by its lower-case name, values decoded.</summary>
        NameValueCollection Headers { get; }
        IList<MimeData> Attachments { get; }
        IList<MimeMessageDispositionNotification> ReadReceipts { get; }
        string Text { get; }
        string Html { get; }
        string GetBodyAsText();
        List<MailBox> GetReadReceiptAddresses();
        void RemoveAttachments();
        byte[] Render();
    }

    /// <summary>One message. Serializable, so the program can store it with BinaryFormatter.</summary>
    [Serializable]
    internal sealed class MailImpl : IMail
    {
        internal List<KeyValuePair<string, string>> headerList = new List<KeyValuePair<string, string>>();
        internal string text;
        internal string html;
        internal List<MimeData> attachments = new List<MimeData>();
        internal List<MimeMessageDispositionNotification> receipts = new List<MimeMessageDispositionNotification>();

        internal string GetHeader(string name)
        {
            foreach (var kv in headerList)
                if (string.Equals(kv.Key, name, StringComparison.OrdinalIgnoreCase)) return kv.Value;
            return null;
        }
        internal void SetHeader(string name, string value)
        {
            headerList.RemoveAll(kv => string.Equals(kv.Key, name, StringComparison.OrdinalIgnoreCase));
            if (value != null) headerList.Add(new KeyValuePair<string, string>(name, value));
        }

        public string MessageID { get { return MimeCodec.StripAngles(GetHeader("Message-ID")); } }
        public List<MailBox> From { get { return MimeCodec.Mailboxes(MimeCodec.ParseAddresses(GetHeader("From"))); } }
        public List<MailAddress> To { get { return MimeCodec.ParseAddresses(GetHeader("To")); } }
        public List<MailAddress> Cc { get { return MimeCodec.ParseAddresses(GetHeader("Cc")); } }
        public string Subject { get { return GetHeader("Subject"); } set { SetHeader("Subject", value); } }
        public DateTime? Date { get { return MimeCodec.ParseDate(GetHeader("Date")); } }
        public NameValueCollection Headers
        {
            get
            {
                var nvc = new NameValueCollection();
                foreach (var kv in headerList) nvc.Add(kv.Key.ToLowerInvariant(), kv.Value);
                return nvc;
            }
        }
        public IList<MimeData> Attachments { get { return attachments; } }
        public IList<MimeMessageDispositionNotification> ReadReceipts { get { return receipts; } }
        public string Text { get { return text; } }
        public string Html { get { return html; } }

        public string GetBodyAsText()
        {
            if (!string.IsNullOrEmpty(text)) return text;
            if (string.IsNullOrEmpty(html)) return text ?? string.Empty;
            string t = Regex.Replace(html, @"<(br|/p|/div|/tr)[^>]*>", "\r\n", RegexOptions.IgnoreCase);
            t = Regex.Replace(t, @"<(script|style)[^>]*>.*?</\1>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            t = Regex.Replace(t, "<[^>]+>", string.Empty);
            return System.Net.WebUtility.HtmlDecode(t).Trim();
        }

        public List<MailBox> GetReadReceiptAddresses()
        {
            return MimeCodec.Mailboxes(MimeCodec.ParseAddresses(GetHeader("Disposition-Notification-To")));
        }

        public void RemoveAttachments() { attachments.Clear(); }

        public byte[] Render() { return MimeCodec.Render(this); }
    }

    public class MailBuilder
    {
        public string Subject { get; set; }
        public string Text { get; set; }
        public string Html { get; set; }
        public string MessageID { get; set; }
        public List<MailBox> From { get; } = new List<MailBox>();
        public List<MailAddress> To { get; } = new List<MailAddress>();
        public List<MailAddress> Cc { get; } = new List<MailAddress>();
        public List<MimeData> Attachments { get; } = new List<MimeData>();
        internal List<MimeMessageDispositionNotification> receipts = new List<MimeMessageDispositionNotification>();
        internal List<KeyValuePair<string, string>> extraHeaders = new List<KeyValuePair<string, string>>();

        /// <summary>Reads a message in RFC 5322 (.eml) form.</summary>
        public IMail CreateFromEml(byte[] eml)
        {
            if (eml == null) throw new ArgumentNullException("eml");
            return MimeCodec.Parse(eml);
        }

        public IMail Create()
        {
            var mail = new MailImpl();
            mail.SetHeader("Date", DateTime.Now.ToString("ddd, dd MMM yyyy HH:mm:ss ", CultureInfo.InvariantCulture) + DateTime.Now.ToString("zzz", CultureInfo.InvariantCulture).Replace(":", ""));
            if (From.Count > 0) mail.SetHeader("From", string.Join(", ", From.Select(m => m.ToString())));
            if (To.Count > 0) mail.SetHeader("To", string.Join(", ", To.SelectMany(a => a.GetMailboxes()).Select(m => m.ToString())));
            if (Cc.Count > 0) mail.SetHeader("Cc", string.Join(", ", Cc.SelectMany(a => a.GetMailboxes()).Select(m => m.ToString())));
            mail.SetHeader("Subject", Subject ?? string.Empty);
            mail.SetHeader("Message-ID", "<" + (MessageID ?? (Guid.NewGuid().ToString("N") + "@mail.local")) + ">");
            foreach (var kv in extraHeaders) mail.SetHeader(kv.Key, kv.Value);
            mail.text = Text;
            mail.html = Html;
            mail.attachments.AddRange(Attachments);
            mail.receipts.AddRange(receipts);
            return mail;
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
            b.From.Add(from);
            foreach (MailBox mb in mail.GetReadReceiptAddresses()) b.To.Add(mb);
            b.Subject = ReadSubjectTemplate ?? ("Read: " + mail.Subject);
            b.Text = ReadTextTemplate ?? string.Empty;
            if (!string.IsNullOrEmpty(mail.MessageID))
            {
                b.extraHeaders.Add(new KeyValuePair<string, string>("In-Reply-To", "<" + mail.MessageID + ">"));
                b.extraHeaders.Add(new KeyValuePair<string, string>("References", "<" + mail.MessageID + ">"));
            }
            b.receipts.Add(new MimeMessageDispositionNotification
            {
                OriginalMessageID = mail.MessageID,
                FinalRecipient = from != null ? from.Address : null,
                Disposition = "manual-action/MDN-sent-manually; displayed"
            });
            return b;
        }
    }

    /// <summary>The MIME reader and writer (RFC 2045-2047, 5322).</summary>
    internal static class MimeCodec
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

        #region reading

        internal static MailImpl Parse(byte[] eml)
        {
            var mail = new MailImpl();
            string raw = Latin1.GetString(eml);
            string head, body;
            SplitHeadBody(raw, out head, out body);
            foreach (var kv in ParseHeaders(head))
                mail.headerList.Add(new KeyValuePair<string, string>(kv.Key, DecodeWords(kv.Value)));
            ParseEntity(ParseHeaders(head), body, mail);
            return mail;
        }

        private static void SplitHeadBody(string raw, out string head, out string body)
        {
            int i = raw.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            int n = 4;
            int j = raw.IndexOf("\n\n", StringComparison.Ordinal);
            if (i < 0 || (j >= 0 && j < i)) { i = j; n = 2; }
            if (i < 0) { head = raw; body = string.Empty; return; }
            head = raw.Substring(0, i);
            body = raw.Substring(i + n);
        }

        private static List<KeyValuePair<string, string>> ParseHeaders(string head)
        {
            var list = new List<KeyValuePair<string, string>>();
            string name = null; var value = new StringBuilder();
            foreach (string line in head.Replace("\r\n", "\n").Split('\n'))
            {
                if (line.Length > 0 && (line[0] == ' ' || line[0] == '\t'))
                {
                    if (name != null) value.Append(' ').Append(line.Trim());
                    continue;
                }
                if (name != null) list.Add(new KeyValuePair<string, string>(name, value.ToString().Trim()));
                name = null; value.Clear();
                int c = line.IndexOf(':');
                if (c <= 0) continue;
                name = line.Substring(0, c).Trim();
                value.Append(line.Substring(c + 1));
            }
            if (name != null) list.Add(new KeyValuePair<string, string>(name, value.ToString().Trim()));
            return list;
        }

        private static string Get(List<KeyValuePair<string, string>> headers, string name)
        {
            foreach (var kv in headers)
                if (string.Equals(kv.Key, name, StringComparison.OrdinalIgnoreCase)) return kv.Value;
            return null;
        }

        /// <summary>"type/subtype; a=b; c="d"" into the lower-case value and its parameters.</summary>
        private static string ParseParams(string header, Dictionary<string, string> prms)
        {
            if (string.IsNullOrEmpty(header)) return string.Empty;
            var parts = Regex.Matches(header, "(?:\"[^\"]*\"|[^;])+");
            string value = parts.Count > 0 ? parts[0].Value.Trim().ToLowerInvariant() : string.Empty;
            for (int i = 1; i < parts.Count; i++)
            {
                string p = parts[i].Value.Trim();
                int e = p.IndexOf('=');
                if (e <= 0) continue;
                string k = p.Substring(0, e).Trim().ToLowerInvariant().TrimEnd('*');
                string v = p.Substring(e + 1).Trim().Trim('"');
                if (parts[i].Value.Contains("*=") && v.Contains("''"))
                    v = Uri.UnescapeDataString(v.Substring(v.IndexOf("''", StringComparison.Ordinal) + 2));
                prms[k] = DecodeWords(v);
            }
            return value;
        }

        private static void ParseEntity(List<KeyValuePair<string, string>> headers, string body, MailImpl mail)
        {
            var ctParams = new Dictionary<string, string>();
            string ct = ParseParams(Get(headers, "Content-Type") ?? "text/plain", ctParams);
            var cdParams = new Dictionary<string, string>();
            string cd = ParseParams(Get(headers, "Content-Disposition"), cdParams);
            string cte = (Get(headers, "Content-Transfer-Encoding") ?? string.Empty).Trim().ToLowerInvariant();

            if (ct.StartsWith("multipart/") && ctParams.ContainsKey("boundary"))
            {
                foreach (string part in SplitMultipart(body, ctParams["boundary"]))
                {
                    string h, b;
                    SplitHeadBody(part, out h, out b);
                    ParseEntity(ParseHeaders(h), b, mail);
                }
                return;
            }

            byte[] data = DecodeBody(body, cte);
            string fileName = null;
            if (cdParams.ContainsKey("filename")) fileName = cdParams["filename"];
            else if (ctParams.ContainsKey("name")) fileName = ctParams["name"];

            if (ct == "message/disposition-notification")
            {
                var fields = ParseHeaders(Latin1.GetString(data));
                mail.receipts.Add(new MimeMessageDispositionNotification
                {
                    OriginalMessageID = StripAngles(Get(fields, "Original-Message-ID")),
                    FinalRecipient = Get(fields, "Final-Recipient"),
                    Disposition = Get(fields, "Disposition")
                });
                return;
            }
            if (cd != "attachment" && fileName == null && (ct == "text/plain" || ct == "text/html"))
            {
                string s = GetEncoding(ctParams).GetString(data);
                if (ct == "text/plain") { if (mail.text == null) mail.text = s; }
                else if (mail.html == null) mail.html = s;
                return;
            }
            if (cd != "attachment" && fileName == null && ct.StartsWith("multipart/")) return;
            mail.attachments.Add(new MimeData
            {
                FileName = fileName,
                ContentId = StripAngles(Get(headers, "Content-ID")),
                ContentType = ct,
                Data = data
            });
        }

        private static IEnumerable<string> SplitMultipart(string body, string boundary)
        {
            string delim = "--" + boundary;
            var parts = new List<string>();
            StringBuilder cur = null;
            foreach (string line in body.Replace("\r\n", "\n").Split('\n'))
            {
                string t = line.TrimEnd();
                if (t == delim + "--") { if (cur != null) parts.Add(cur.ToString()); cur = null; break; }
                if (t == delim) { if (cur != null) parts.Add(cur.ToString()); cur = new StringBuilder(); continue; }
                if (cur != null) cur.Append(line).Append("\r\n");
            }
            if (cur != null) parts.Add(cur.ToString());
            // The line break before a delimiter belongs to the delimiter, not to the part.
            for (int i = 0; i < parts.Count; i++)
                if (parts[i].EndsWith("\r\n")) parts[i] = parts[i].Substring(0, parts[i].Length - 2);
            return parts;
        }

        private static byte[] DecodeBody(string body, string cte)
        {
            if (cte == "base64")
            {
                string b64 = Regex.Replace(body, "[^A-Za-z0-9+/=]", string.Empty);
                b64 = b64.Substring(0, b64.Length - b64.Length % 4);
                return Convert.FromBase64String(b64);
            }
            if (cte == "quoted-printable") return DecodeQP(body, false);
            string s = body;
            if (s.EndsWith("\r\n")) s = s.Substring(0, s.Length - 2);
            return Latin1.GetBytes(s);
        }

        private static byte[] DecodeQP(string s, bool underscoreIsSpace)
        {
            var ms = new MemoryStream();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '=')
                {
                    if (i + 1 < s.Length && s[i + 1] == '\n') { i += 1; continue; }
                    if (i + 2 < s.Length && s[i + 1] == '\r' && s[i + 2] == '\n') { i += 2; continue; }
                    int v;
                    if (i + 2 < s.Length && int.TryParse(s.Substring(i + 1, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v))
                    { ms.WriteByte((byte)v); i += 2; continue; }
                }
                if (c == '_' && underscoreIsSpace) { ms.WriteByte(32); continue; }
                ms.WriteByte((byte)c);
            }
            return ms.ToArray();
        }

        private static Encoding GetEncoding(Dictionary<string, string> ctParams)
        {
            string cs;
            if (ctParams.TryGetValue("charset", out cs))
            {
                try { return Encoding.GetEncoding(cs.Trim()); } catch (ArgumentException) { }
            }
            return Encoding.UTF8;
        }

        /// <summary>Decodes RFC 2047 encoded words (=?charset?B|Q?...?=).</summary>
        internal static string DecodeWords(string s)
        {
            if (string.IsNullOrEmpty(s) || !s.Contains("=?")) return s;
            s = Regex.Replace(s, @"\?=\s+=\?", "?==?");
            return Regex.Replace(s, @"=\?([^?]+)\?([BbQq])\?([^?]*)\?=", m =>
            {
                Encoding enc;
                try { enc = Encoding.GetEncoding(m.Groups[1].Value.Split('*')[0]); } catch (ArgumentException) { enc = Encoding.UTF8; }
                byte[] bytes = m.Groups[2].Value.ToUpperInvariant() == "B"
                    ? Convert.FromBase64String(m.Groups[3].Value)
                    : DecodeQP(m.Groups[3].Value, true);
                return enc.GetString(bytes);
            });
        }

        internal static string StripAngles(string s)
        {
            if (s == null) return null;
            s = s.Trim();
            if (s.StartsWith("<") && s.EndsWith(">")) s = s.Substring(1, s.Length - 2);
            return s;
        }

        /// <summary>Address list: mailboxes ("Name" &lt;a@b&gt; or a@b) and groups (Name: a@b, c@d;).</summary>
        internal static List<MailAddress> ParseAddresses(string value)
        {
            var list = new List<MailAddress>();
            if (string.IsNullOrWhiteSpace(value)) return list;
            MailGroup group = null;
            var cur = new StringBuilder();
            bool quoted = false; int angle = 0;
            Action flush = () =>
            {
                MailBox mb = ParseMailbox(cur.ToString());
                cur.Clear();
                if (mb == null) return;
                if (group != null) group.Addresses.Add(mb); else list.Add(mb);
            };
            foreach (char c in value)
            {
                if (c == '"') quoted = !quoted;
                else if (!quoted && c == '<') angle++;
                else if (!quoted && c == '>') angle--;
                if (!quoted && angle == 0)
                {
                    if (c == ',') { flush(); continue; }
                    if (c == ':' && group == null) { group = new MailGroup(cur.ToString().Trim().Trim('"')); cur.Clear(); list.Add(group); continue; }
                    if (c == ';' && group != null) { flush(); group = null; continue; }
                }
                cur.Append(c);
            }
            flush();
            return list;
        }

        private static MailBox ParseMailbox(string s)
        {
            s = s.Trim();
            if (s.Length == 0) return null;
            int lt = s.LastIndexOf('<');
            int gt = s.LastIndexOf('>');
            if (lt >= 0 && gt > lt)
            {
                string name = s.Substring(0, lt).Trim().Trim('"').Trim();
                return new MailBox(s.Substring(lt + 1, gt - lt - 1).Trim(), name.Length > 0 ? name : null);
            }
            return new MailBox(Regex.Replace(s, @"\([^)]*\)", string.Empty).Trim(), null);
        }

        internal static List<MailBox> Mailboxes(List<MailAddress> addresses)
        {
            return addresses.SelectMany(a => a.GetMailboxes()).ToList();
        }

        internal static DateTime? ParseDate(string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return null;
            string s = Regex.Replace(value, @"\([^)]*\)", string.Empty).Trim();
            s = Regex.Replace(s, @"^[A-Za-z]{3},\s*", string.Empty);
            s = Regex.Replace(s, @"\s+(UT|GMT|Z)$", " +0000");
            s = Regex.Replace(s, @"([+-]\d\d)(\d\d)$", "$1:$2");
            DateTimeOffset dto;
            string[] formats = { "d MMM yyyy H:mm:ss zzz", "d MMM yyyy H:mm zzz", "d MMM yy H:mm:ss zzz" };
            if (DateTimeOffset.TryParseExact(s, formats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out dto))
                return dto.UtcDateTime;
            if (DateTimeOffset.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out dto))
                return dto.UtcDateTime;
            return null;
        }

        #endregion

        #region writing

        private static readonly string[] ContentHeaders = { "Content-Type", "Content-Transfer-Encoding", "Content-Disposition", "MIME-Version" };

        internal static byte[] Render(MailImpl mail)
        {
            var sb = new StringBuilder();
            foreach (var kv in mail.headerList)
            {
                if (ContentHeaders.Any(h => string.Equals(h, kv.Key, StringComparison.OrdinalIgnoreCase))) continue;
                sb.Append(kv.Key).Append(": ").Append(EncodeWords(kv.Value)).Append("\r\n");
            }
            sb.Append("MIME-Version: 1.0\r\n");

            var leaves = new List<string>();
            string textPart = TextPart(mail);
            leaves.Add(textPart);
            foreach (var r in mail.receipts)
            {
                var p = new StringBuilder();
                p.Append("Content-Type: message/disposition-notification\r\n\r\n");
                if (!string.IsNullOrEmpty(r.FinalRecipient)) p.Append("Final-Recipient: ").Append(r.FinalRecipient.Contains(";") ? r.FinalRecipient : "rfc822;" + r.FinalRecipient).Append("\r\n");
                if (!string.IsNullOrEmpty(r.OriginalMessageID)) p.Append("Original-Message-ID: <").Append(r.OriginalMessageID).Append(">\r\n");
                p.Append("Disposition: ").Append(r.Disposition ?? "manual-action/MDN-sent-manually; displayed").Append("\r\n");
                leaves.Add(p.ToString());
            }
            foreach (var a in mail.attachments)
            {
                var p = new StringBuilder();
                string name = EncodeWords(a.FileName ?? "attachment");
                p.Append("Content-Type: ").Append(string.IsNullOrEmpty(a.ContentType) ? "application/octet-stream" : a.ContentType).Append("; name=\"").Append(name).Append("\"\r\n");
                p.Append("Content-Transfer-Encoding: base64\r\n");
                p.Append("Content-Disposition: attachment; filename=\"").Append(name).Append("\"\r\n");
                if (!string.IsNullOrEmpty(a.ContentId)) p.Append("Content-ID: <").Append(a.ContentId).Append(">\r\n");
                p.Append("\r\n").Append(Base64Lines(a.Data ?? new byte[0]));
                leaves.Add(p.ToString());
            }

            if (leaves.Count == 1)
                sb.Append(textPart);
            else
            {
                string boundary = "----=_Part_" + Guid.NewGuid().ToString("N");
                string type = mail.receipts.Count > 0 ? "multipart/report; report-type=disposition-notification" : "multipart/mixed";
                sb.Append("Content-Type: ").Append(type).Append("; boundary=\"").Append(boundary).Append("\"\r\n\r\n");
                foreach (string leaf in leaves)
                    sb.Append("--").Append(boundary).Append("\r\n").Append(leaf).Append("\r\n");
                sb.Append("--").Append(boundary).Append("--\r\n");
            }
            return Latin1.GetBytes(sb.ToString());
        }

        private static string TextPart(MailImpl mail)
        {
            var p = new StringBuilder();
            if (mail.html != null && mail.text != null)
            {
                string boundary = "----=_Alt_" + Guid.NewGuid().ToString("N");
                p.Append("Content-Type: multipart/alternative; boundary=\"").Append(boundary).Append("\"\r\n\r\n");
                p.Append("--").Append(boundary).Append("\r\n").Append(Leaf("text/plain", mail.text)).Append("\r\n");
                p.Append("--").Append(boundary).Append("\r\n").Append(Leaf("text/html", mail.html)).Append("\r\n");
                p.Append("--").Append(boundary).Append("--\r\n");
                return p.ToString();
            }
            if (mail.html != null) return Leaf("text/html", mail.html);
            return Leaf("text/plain", mail.text ?? string.Empty);
        }

        private static string Leaf(string type, string content)
        {
            return "Content-Type: " + type + "; charset=utf-8\r\nContent-Transfer-Encoding: base64\r\n\r\n" + Base64Lines(Encoding.UTF8.GetBytes(content));
        }

        private static string Base64Lines(byte[] data)
        {
            string b64 = Convert.ToBase64String(data);
            var sb = new StringBuilder();
            for (int i = 0; i < b64.Length; i += 76)
                sb.Append(b64.Substring(i, Math.Min(76, b64.Length - i))).Append("\r\n");
            return sb.ToString();
        }

        private static string EncodeWords(string s)
        {
            if (string.IsNullOrEmpty(s) || s.All(c => c >= 32 && c < 127)) return s;
            return "=?utf-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes(s)) + "?=";
        }

        #endregion
    }
}
