// Stand-in for Limilabs Mail.dll: the IMAP and SMTP clients (Limilabs.Client.*), spoken over TcpClient/SslStream.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Text;
using Limilabs.Mail;
using Limilabs.Mail.Headers;

namespace Limilabs.Client
{
    public class ServerException : Exception
    {
        public ServerException(string message) : base(message) { }
    }

    public class SSLConfiguration
    {
        public SslProtocols EnabledSslProtocols { get; set; } = SslProtocols.Tls12;
    }

    /// <summary>A line-and-literal reader/writer over a TCP or TLS stream.</summary>
    public abstract class ClientBase : IDisposable
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");
        private TcpClient tcp;
        private Stream stream;
        protected string host;

        public SSLConfiguration SSLConfiguration { get; } = new SSLConfiguration();

        protected void Open(string host, int port, bool ssl)
        {
            this.host = host;
            tcp = new TcpClient(host, port);
            stream = tcp.GetStream();
            if (ssl)
            {
                try { UpgradeToTls(); }
                catch (Exception) { tcp.Close(); stream = null; tcp = null; throw; }
            }
        }

        /// <summary>A certificate that does not validate is refused unless the process's ServicePointManager callback accepts it.</summary>
        protected void UpgradeToTls()
        {
            var ssl = new SslStream(stream, false, (sender, cert, chain, errors) => errors == SslPolicyErrors.None
                || (System.Net.ServicePointManager.ServerCertificateValidationCallback != null && System.Net.ServicePointManager.ServerCertificateValidationCallback(sender, cert, chain, errors)));
            ssl.AuthenticateAsClient(host, null, SSLConfiguration.EnabledSslProtocols, true);
            stream = ssl;
        }

        protected void WriteLine(string line) { WriteBytes(Latin1.GetBytes(line + "\r\n")); }
        protected void WriteBytes(byte[] data) { stream.Write(data, 0, data.Length); stream.Flush(); }

        protected string ReadLine()
        {
            var ms = new MemoryStream();
            int b;
            while ((b = stream.ReadByte()) >= 0)
            {
                if (b == '\n') break;
                ms.WriteByte((byte)b);
            }
            if (b < 0 && ms.Length == 0) throw new IOException("Connection closed by " + host);
            string s = Latin1.GetString(ms.ToArray());
            return s.EndsWith("\r") ? s.Substring(0, s.Length - 1) : s;
        }

        protected byte[] ReadBytes(int count)
        {
            byte[] buf = new byte[count];
            int off = 0;
            while (off < count)
            {
                int n = stream.Read(buf, off, count - off);
                if (n <= 0) throw new IOException("Connection closed by " + host);
                off += n;
            }
            return buf;
        }

        public virtual void Close()
        {
            if (stream != null) stream.Dispose();
            if (tcp != null) tcp.Close();
            stream = null; tcp = null;
        }

        protected bool Connected { get { return stream != null; } }

        public void Dispose() { try { if (Connected) Close(); } catch (IOException) { } catch (SocketException) { } }
    }
}

namespace Limilabs.Client.IMAP
{
    /// <summary>IMAP4rev1 (RFC 3501): just the commands the program sends.</summary>
    public class Imap : ClientBase
    {
        private int tag;

        public void Connect(string host) { Connect(host, 143); }
        public void Connect(string host, int port) { Open(host, port, false); ReadGreeting(); }
        public void ConnectSSL(string host) { ConnectSSL(host, 993); }
        public void ConnectSSL(string host, int port) { Open(host, port, true); ReadGreeting(); }

        private void ReadGreeting()
        {
            string line = ReadLine();
            if (!line.StartsWith("* OK") && !line.StartsWith("* PREAUTH")) throw new ServerException(line);
        }

        private static string Quote(string s) { return "\"" + (s ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\""; }

        /// <summary>Sends one command; returns the untagged lines, each with any literal it carried.</summary>
        private List<KeyValuePair<string, byte[]>> Command(string command)
        {
            string t = "A" + (++tag).ToString("D4");
            WriteLine(t + " " + command);
            var untagged = new List<KeyValuePair<string, byte[]>>();
            while (true)
            {
                string line = ReadLine();
                if (line.StartsWith(t + " "))
                {
                    string status = line.Substring(t.Length + 1);
                    if (!status.StartsWith("OK")) throw new ServerException(status);
                    return untagged;
                }
                byte[] literal = null;
                var sb = new StringBuilder(line);
                while (line.EndsWith("}") && line.LastIndexOf('{') >= 0)
                {
                    int open = line.LastIndexOf('{');
                    int len;
                    if (!int.TryParse(line.Substring(open + 1, line.Length - open - 2), out len)) break;
                    literal = ReadBytes(len);
                    line = ReadLine();
                    sb.Append(line);
                }
                untagged.Add(new KeyValuePair<string, byte[]>(sb.ToString(), literal));
            }
        }

        public void Login(string user, string password) { Command("LOGIN " + Quote(user) + " " + Quote(password)); }
        public void SelectInbox() { Command("SELECT INBOX"); }

        /// <summary>The UIDs of every message in the selected folder.</summary>
        public List<long> GetAll()
        {
            var uids = new List<long>();
            foreach (var kv in Command("UID SEARCH ALL"))
            {
                if (!kv.Key.StartsWith("* SEARCH")) continue;
                foreach (string tok in kv.Key.Substring(8).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    long uid;
                    if (long.TryParse(tok, out uid)) uids.Add(uid);
                }
            }
            return uids;
        }

        /// <summary>The whole message in .eml form, or null when no message has that UID.</summary>
        public byte[] GetMessageByUID(long uid)
        {
            foreach (var kv in Command("UID FETCH " + uid + " (BODY.PEEK[])"))
                if (kv.Value != null && kv.Key.Contains("FETCH")) return kv.Value;
            return null;
        }

        /// <summary>Flags the message as deleted and expunges it.</summary>
        public void DeleteMessageByUID(long uid)
        {
            Command("UID STORE " + uid + " +FLAGS.SILENT (\\Deleted)");
            Command("EXPUNGE");
        }

        public override void Close()
        {
            if (Connected)
            {
                try { Command("LOGOUT"); } catch (IOException) { } catch (ServerException) { }
            }
            base.Close();
        }
    }
}

namespace Limilabs.Client.SMTP
{
    /// <summary>SMTP (RFC 5321) with STARTTLS and AUTH PLAIN/LOGIN.</summary>
    public class Smtp : ClientBase
    {
        private List<string> extensions = new List<string>();

        public void Connect(string host) { Connect(host, 25); }
        public void Connect(string host, int port) { Open(host, port, false); Expect(220); Ehlo(); }
        public void ConnectSSL(string host) { ConnectSSL(host, 465); }
        public void ConnectSSL(string host, int port) { Open(host, port, true); Expect(220); Ehlo(); }

        private List<string> Expect(int code)
        {
            var lines = new List<string>();
            string line;
            do
            {
                line = ReadLine();
                lines.Add(line.Length > 4 ? line.Substring(4) : string.Empty);
            } while (line.Length > 3 && line[3] == '-');
            int got;
            if (!(line.Length >= 3 && int.TryParse(line.Substring(0, 3), out got) && got == code))
                throw new ServerException(line);
            return lines;
        }

        private List<string> Send(string command, int code) { WriteLine(command); return Expect(code); }

        private void Ehlo()
        {
            extensions = Send("EHLO " + Environment.MachineName, 250).Skip(1).Select(s => s.ToUpperInvariant()).ToList();
        }

        public void StartTLS()
        {
            Send("STARTTLS", 220);
            UpgradeToTls();
            Ehlo();
        }

        /// <summary>Logs in with the best mechanism the server offers; no AUTH offered means no login.</summary>
        public void UseBestLogin(string user, string password)
        {
            string auth = extensions.FirstOrDefault(e => e.StartsWith("AUTH"));
            if (auth == null) return;
            if (auth.Contains("PLAIN"))
                Send("AUTH PLAIN " + Convert.ToBase64String(Encoding.UTF8.GetBytes("\0" + user + "\0" + password)), 235);
            else
            {
                Send("AUTH LOGIN", 334);
                Send(Convert.ToBase64String(Encoding.UTF8.GetBytes(user ?? string.Empty)), 334);
                Send(Convert.ToBase64String(Encoding.UTF8.GetBytes(password ?? string.Empty)), 235);
            }
        }

        public void SendMessage(IMail mail)
        {
            MailBox from = mail.From.FirstOrDefault();
            Send("MAIL FROM:<" + (from != null ? from.Address : string.Empty) + ">", 250);
            foreach (MailBox mb in mail.To.Concat(mail.Cc).SelectMany(a => a.GetMailboxes()))
                Send("RCPT TO:<" + mb.Address + ">", 250);
            Send("DATA", 354);
            string data = Encoding.GetEncoding("ISO-8859-1").GetString(mail.Render()).Replace("\r\n", "\n").Replace("\n", "\r\n");
            var sb = new StringBuilder();
            foreach (string line in data.Split(new[] { "\r\n" }, StringSplitOptions.None))
                sb.Append(line.StartsWith(".") ? "." + line : line).Append("\r\n");
            WriteBytes(Encoding.GetEncoding("ISO-8859-1").GetBytes(sb.ToString()));
            Send(".", 250);
        }

        public override void Close()
        {
            if (Connected)
            {
                try { Send("QUIT", 221); } catch (IOException) { } catch (ServerException) { }
            }
            base.Close();
        }
    }
}
