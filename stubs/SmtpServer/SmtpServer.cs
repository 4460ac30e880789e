// Stand-in for SmtpServer 6: the base classes and interfaces the code's message store, mailbox filter and authenticator derive from.
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace SmtpServer
{
    public interface ISessionContext
    {
    }

    public interface IMessageTransaction
    {
        Mail.IMessage Message { get; }
    }
}

namespace SmtpServer.Mail
{
    public interface IMailbox
    {
        string User { get; }
        string Host { get; }
    }

    public interface IMessage
    {
    }

    public interface ITextMessage : IMessage
    {
        Stream Content { get; }
    }
}

namespace SmtpServer.Protocol
{
    public class SmtpResponse
    {
        public static readonly SmtpResponse Ok = new SmtpResponse(250, "Ok");
        public static readonly SmtpResponse MailboxUnavailable = new SmtpResponse(550, "mailbox unavailable");

        /// <summary>
        /// ReplyCode is a plain int in this stub, while SmtpServer types it as the SmtpReplyCode
        /// enum, so Ok and MailboxUnavailable carry the numbers 250 and 550 directly.
        /// </summary>
        public int ReplyCode { get; private set; }
        public string Message { get; private set; }

        public SmtpResponse(int replyCode, string message)
        {
            ReplyCode = replyCode;
            Message = message;
        }
    }
}

namespace SmtpServer.Storage
{
    public abstract class MessageStore
    {
        public abstract Task<Protocol.SmtpResponse> SaveAsync(ISessionContext context, IMessageTransaction transaction, CancellationToken cancellationToken);
    }

    public enum MailboxFilterResult
    {
        Yes,
        NoTemporarily,
        NoPermanently,
        SizeLimitExceeded
    }

    public abstract class MailboxFilter
    {
        public virtual Task<MailboxFilterResult> CanAcceptFromAsync(ISessionContext context, Mail.IMailbox from, int size, CancellationToken cancellationToken)
        {
            return Task.FromResult(MailboxFilterResult.Yes);
        }

        public virtual Task<MailboxFilterResult> CanDeliverToAsync(ISessionContext context, Mail.IMailbox to, Mail.IMailbox from, CancellationToken cancellationToken)
        {
            return Task.FromResult(MailboxFilterResult.Yes);
        }
    }
}

namespace SmtpServer.Authentication
{
    public abstract class UserAuthenticator
    {
        public abstract Task<bool> AuthenticateAsync(ISessionContext context, string user, string password, CancellationToken cancellationToken);
    }
}
