// Stand-in for Limilabs Mail.dll: MIME entities (Limilabs.Mail.MIME).
using System;

namespace Limilabs.Mail.MIME
{
    /// <summary>A MIME part that carries data: an attachment or an inline file.</summary>
    [Serializable]
    public class MimeData
    {
        public string FileName { get; set; }
        public string ContentId { get; set; }
        public string ContentType { get; set; }
        public byte[] Data { get; set; }
    }

    /// <summary>A message/disposition-notification part (RFC 8098): a read receipt.</summary>
    [Serializable]
    public class MimeMessageDispositionNotification
    {
        public string OriginalMessageID { get; set; }
        public string FinalRecipient { get; set; }
        public string Disposition { get; set; }
    }
}
