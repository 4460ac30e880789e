namespace normeto.opti.utilities
{
    using System.Text.RegularExpressions;

    /// <summary>
    /// E-mail address helpers, and one stored Direct e-mail (a row of directemail).
    /// </summary>
    public class NORMETOEmail
    {
        public int directid;
        public int locid;
        public int acctid;
        public long uid;
        public Limilabs.Mail.IMail mail;

        public NORMETOEmail(int directid, int locid, int acctid, long uid, Limilabs.Mail.IMail mail)
        {
            this.directid = directid;
            this.locid = locid;
            this.acctid = acctid;
            this.uid = uid;
            this.mail = mail;
        }

        private static readonly Regex emailRegex = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$", RegexOptions.Compiled);

        /// <summary>
        /// True for one address of the form name@domain.tld; null, empty or anything else gives
        /// false.
        /// </summary>
        public static bool testEmailAddressIsValid(string email)
        {
            if (string.IsNullOrWhiteSpace(email)) return false;
            return emailRegex.IsMatch(email.Trim());
        }

        /// <summary>
        /// The display name of the first sender that has one, and the subject with surrounding
        /// white space removed; both null for a null mail.
        /// </summary>
        public static void parseDataFromLimilabsImail(Limilabs.Mail.IMail mail, out string senderDisplayName, out string subject)
        {
            senderDisplayName = null;
            subject = null;
            if (mail == null) return;
            foreach (Limilabs.Mail.Headers.MailBox mb in mail.From)
            {
                if (string.IsNullOrEmpty(mb.Name)) continue;
                senderDisplayName = mb.Name;
                break;
            }
            subject = mail.Subject == null ? null : mail.Subject.Trim();
        }
    }
}
