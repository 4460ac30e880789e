// Stand-in for Limilabs Mail.dll: the IMAP and SMTP clients (Limilabs.Client.*), handed on to MailKit.
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Authentication;
using Limilabs.Mail;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Net.Smtp;
using MailKit.Search;
using MailKit.Security;

namespace Limilabs.Client
{
    public class SSLConfiguration
    {
        public SslProtocols EnabledSslProtocols { get; set; } = SslProtocols.Tls12;
    }

    public abstract class ClientBase : IDisposable
    {
        private readonly MailService client;
        public SSLConfiguration SSLConfiguration { get; } = new SSLConfiguration();

        internal ClientBase(MailService client)
        {
            this.client = client;
            // A certificate that does not validate is refused unless the process's ServicePointManager callback accepts it.
            client.ServerCertificateValidationCallback = (sender, cert, chain, errors) => errors == SslPolicyErrors.None
                || (ServicePointManager.ServerCertificateValidationCallback != null && ServicePointManager.ServerCertificateValidationCallback(sender, cert, chain, errors));
        }

        internal void Open(string host, int port, SecureSocketOptions options)
        {
            client.SslProtocols = SSLConfiguration.EnabledSslProtocols;
            client.Connect(host, port, options);
        }

        public virtual void Close() { if (client.IsConnected) client.Disconnect(true); }

        public void Dispose() { try { Close(); } catch (Exception) { } client.Dispose(); }
    }
}

namespace Limilabs.Client.IMAP
{
    public class Imap : ClientBase
    {
        private readonly ImapClient client;

        public Imap() : this(new ImapClient()) { }
        private Imap(ImapClient client) : base(client) { this.client = client; }

        public void ConnectSSL(string host, int port) { Open(host, port, SecureSocketOptions.SslOnConnect); }
        public void Login(string user, string password) { client.Authenticate(user, password); }
        public void SelectInbox() { client.Inbox.Open(FolderAccess.ReadWrite); }

        /// <summary>The UIDs of every message in the selected folder.</summary>
        public List<long> GetAll() { return client.Inbox.Search(SearchQuery.All).Select(u => (long)u.Id).ToList(); }

        /// <summary>The whole message in .eml form, or null when no message has that UID.</summary>
        public byte[] GetMessageByUID(long uid)
        {
            try
            {
                var ms = new MemoryStream();
                client.Inbox.GetMessage(new UniqueId((uint)uid)).WriteTo(ms);
                return ms.ToArray();
            }
            catch (MessageNotFoundException) { return null; }
        }

        /// <summary>Flags the message as deleted and expunges it.</summary>
        public void DeleteMessageByUID(long uid)
        {
            client.Inbox.AddFlags(new UniqueId((uint)uid), MessageFlags.Deleted, true);
            client.Inbox.Expunge();
        }
    }
}

namespace Limilabs.Client.SMTP
{
    /// <summary>MailKit connects and upgrades in one call, so Connect only notes the server and the
    /// connection is made (with STARTTLS if asked for) by the first call after it.</summary>
    public class Smtp : ClientBase
    {
        private readonly SmtpClient client;
        private string host;
        private int port;
        private SecureSocketOptions options = SecureSocketOptions.None;

        public Smtp() : this(new SmtpClient()) { }
        private Smtp(SmtpClient client) : base(client) { this.client = client; }

        public void Connect(string host) { Connect(host, 25); }
        public void Connect(string host, int port) { this.host = host; this.port = port; }
        public void StartTLS() { options = SecureSocketOptions.StartTls; }

        private void Ready() { if (!client.IsConnected) Open(host, port, options); }

        /// <summary>Logs in with the best mechanism the server offers; no AUTH offered means no login.</summary>
        public void UseBestLogin(string user, string password)
        {
            Ready();
            if (client.Capabilities.HasFlag(SmtpCapabilities.Authentication)) client.Authenticate(user ?? string.Empty, password ?? string.Empty);
        }

        public void SendMessage(IMail mail) { Ready(); client.Send(((MailImpl)mail).Message); }
    }
}
