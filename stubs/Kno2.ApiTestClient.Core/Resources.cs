// Stand-in for Kno2.ApiTestClient.Core: the JSON resources the Kno2 REST API exchanges.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;

namespace Kno2.ApiTestClient.Core.Resources
{
    public enum Priority
    {
        Normal = 0,
        High = 1,
        // the upper-case names are other names of the same values
        NORMAL = Normal,
        HIGH = High,
    }

    public enum MessageStatus
    {
        Unknown = 0,
        Draft = 1,
        Pending = 2,
        Sent = 3,
        Received = 4,
        Processed = 5,
        Failed = 6,
    }

    public enum ProcessedType
    {
        None = 0,
        Processed = 1,
        Imported = 2,
    }

    public enum Confidentiality
    {
        [Description("Normal")] Normal = 0,
        [Description("Important")] Important = 1,
        [Description("Critical")] Critical = 2,
        [Description("Unrestricted")] UNRESTRICTED = 3,
        [Description("Restricted Normal")] RESTRICTED_NORMAL = 4,
    }

    [Serializable]
    public class Patient
    {
        public string PatientId { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Suffix { get; set; }
        public string Gender { get; set; }
        /// <summary>yyyy-MM-dd</summary>
        public string BirthDate { get; set; }
        public string Zip { get; set; }
    }

    [Serializable]
    public class AttachmentMetaResource
    {
        public string DocumentTitle { get; set; }
        public string DocumentType { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string DocumentDescription { get; set; }
        public Confidentiality Confidentiality { get; set; }
    }

    [Serializable]
    public class AttachmentResource
    {
        public string Id { get; set; }
        public string Key { get; set; }
        public string DocumentType { get; set; }
        public string NativeFileName { get; set; }
        public byte[] NativeFileBytes { get; set; }
        public string PdfFileName { get; set; }
        public byte[] PdfFileBytes { get; set; }
        public bool IsPreviewAvailable { get; set; }
        public int? SenderOrganizationId { get; set; }
        public AttachmentMetaResource AttachmentMeta { get; set; }

        /// <summary>The file name of the native file, else of the PDF.</summary>
        [JsonIgnore]
        public string FileName { get { return !string.IsNullOrEmpty(NativeFileName) ? NativeFileName : PdfFileName; } }

        /// <summary>The bytes of the native file, else of the PDF.</summary>
        [JsonIgnore]
        public byte[] Data { get { return NativeFileBytes ?? PdfFileBytes; } }
    }

    [Serializable]
    public class MessageResource
    {
        public string Id { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string FromAddress { get; set; }
        public string ToAddress { get; set; }
        public string Comments { get; set; }
        public string ReasonForDisclosure { get; set; }
        public MessageStatus Status { get; set; }
        public ProcessedType ProcessedType { get; set; }
        public Priority Priority { get; set; }
        public string MessageType { get; set; }
        public bool IsUrgent { get; set; }
        public DateTime? CreatedDate { get; set; }
        public string PatientName { get; set; }
        public Patient Patient { get; set; }
        public List<AttachmentResource> Attachments { get; set; }

        /// <summary>Copies the content of another message into this one, keeping this message's id.</summary>
        public void CopyFrom(MessageResource other)
        {
            if (other == null) return;
            Subject = other.Subject;
            Body = other.Body;
            FromAddress = other.FromAddress;
            ToAddress = other.ToAddress;
            Comments = other.Comments;
            ReasonForDisclosure = other.ReasonForDisclosure;
            Status = other.Status;
            ProcessedType = other.ProcessedType;
            Priority = other.Priority;
            MessageType = other.MessageType;
            IsUrgent = other.IsUrgent;
            CreatedDate = other.CreatedDate;
            PatientName = other.PatientName;
            Patient = other.Patient;
            Attachments = other.Attachments;
        }
    }

    public class DocumentSourceResource
    {
        public string Id { get; set; }
        public string FullAddress { get; set; }
        public string Type { get; set; }
    }

    public class Releasetype
    {
        public string id { get; set; }
        public string name { get; set; }
        public string classificationCode { get; set; }
    }

    public class ReleasetypeRoot
    {
        public Releasetype[] releaseTypes { get; set; }
    }

    public class DeliveryStatusEvent
    {
        [JsonProperty("event")]
        public string _event { get; set; }
        public DateTime? date { get; set; }
    }

    public class MessageDeliveryStatus
    {
        public string messageId { get; set; }
        public DeliveryStatusEvent current { get; set; }
        public DeliveryStatusEvent[] history { get; set; }
    }
}
