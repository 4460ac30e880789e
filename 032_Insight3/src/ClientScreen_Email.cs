using System;
using System.Windows.Forms;
using System.Threading;
using System.Net.Mail;
using normeto.opti.utilities;
using normeto.opti.codesafe;
using normeto.libs;
using System.Threading.Tasks;
using System.Linq;
using SmtpServer;
using SmtpServer.Authentication;
using SmtpServer.Protocol;
using SmtpServer.Storage;
using System.Security.Cryptography.X509Certificates;
using Limilabs.Mail;
using SmtpServer.Mail;
using System.Text;
using System.IO;

namespace Insight3
{
	public class SampleMessageStore : MessageStore
    {
        public override Task<SmtpResponse> SaveAsync(ISessionContext context, IMessageTransaction transaction, System.Threading.CancellationToken cancellationToken)
        {
            var textMessage = (ITextMessage) transaction.Message;
            using (var reader = new StreamReader(textMessage.Content, Encoding.UTF8))
            {
                var l_body = reader.ReadToEnd();
                try
                {
                    IMail l_email = new MailBuilder().CreateFromEml(reader.CurrentEncoding.GetBytes(l_body));
					string rand10 = DateTime.Now.Ticks.ToString();
					long rand9 = long.Parse(rand10.Substring(rand10.Length - 9, 9));
					NORMETOEmail E = new NORMETOEmail(0, NORMETOAdmin.Admin.locid, 0, rand9, l_email);
					if (!NORMETOAdmin.Admin.createEmail(E))
						return Task.FromResult(SmtpResponse.MailboxUnavailable);
                }
                catch (Exception e)
                {
                    CustomMessageBox.ShowBox("Error retrieving email " + e.Message, "Error retrieving email.  " + l_body);
                }
            }
            return Task.FromResult(SmtpResponse.Ok);
        }
    }

	public sealed class SampleUserAuthenticator : UserAuthenticator
	{
		public override Task<bool> AuthenticateAsync(ISessionContext context, string user, string password, CancellationToken cancellationToken) {
			return Task.FromResult(user == "<smtp-user>" && password == "<smtp-password>");
		}
	}

	/// <summary>
	/// Defines a mailbox filter that accepts or rejects sender addresses and recipient addresses.
	/// </summary>
	public class SampleMailboxFilter : MailboxFilter
    {
        /// <summary>
        /// Determines whether the sender is valid.
        /// </summary>
        /// <param name="context">The context of the current SMTP session.</param>
        /// <param name="from">Indicates the sender's email address.</param>
        /// <param name="size">Indicates the estimated size in bytes of the email message.</param>
        /// <param name="cancellationToken">The cancellation instruction.</param>
        /// <returns>Whether the sender is allowed or rejected.</returns>
        public override Task<MailboxFilterResult> CanAcceptFromAsync(ISessionContext context, IMailbox from, int size, System.Threading.CancellationToken cancellationToken)
        {
            return Task.FromResult(MailboxFilterResult.Yes);
        }

        /// <summary>
        /// Determines whether the recipient is valid.
        /// </summary>
        /// <param name="context">The context of the current SMTP session.</param>
        /// <param name="to">Indicates the recipients email address.</param>
        /// <param name="from">Indicates the sender's email address.</param>
        /// <param name="cancellationToken">The cancellation instruction.</param>
        /// <returns>Whether the recipient is allowed or rejected.</returns>
        public override Task<MailboxFilterResult> CanDeliverToAsync(ISessionContext context, IMailbox to, IMailbox from, System.Threading.CancellationToken cancellationToken)
        {
            return Task.FromResult(MailboxFilterResult.Yes);
        }
    }
}
