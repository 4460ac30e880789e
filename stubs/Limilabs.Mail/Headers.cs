// Stand-in for Limilabs Mail.dll: the address headers (Limilabs.Mail.Headers).
using System;
using System.Collections.Generic;

namespace Limilabs.Mail.Headers
{
    /// <summary>An address header entry: a single mailbox or a named group of mailboxes.</summary>
    [Serializable]
    public abstract class MailAddress
    {
        public abstract List<MailBox> GetMailboxes();
    }

    [Serializable]
    public class MailBox : MailAddress
    {
        public string Address { get; set; }
        public string Name { get; set; }

        public MailBox(string address) : this(address, null) { }
        public MailBox(string address, string name) { Address = address; Name = name; }

        public override List<MailBox> GetMailboxes() { return new List<MailBox> { this }; }
    }

    [Serializable]
    public class MailGroup : MailAddress
    {
        public string Name { get; set; }
        public List<MailBox> Addresses { get; } = new List<MailBox>();

        public MailGroup(string name) { Name = name; }

        public override List<MailBox> GetMailboxes() { return new List<MailBox>(Addresses); }
    }
}
