/*
 * Holds one outgoing attachment for sendMessage, which reads its file, document and
 * confidentiality fields and, after each upload, writes kno2_id, key and attachmentResource back
 * onto it.
 */
using System;
using Kno2.ApiTestClient.Core.Resources;

namespace ZenviBex
{
    public class Kno2_Message_Attachment_SolvatorLibs
    {
        public Int64 gartelix_sourceTableNumber;
        public Int64 gartelix_id;
        public String kno2_id;
        public String key;
        public String fileName;
        public String documentType;
        public String documentTitle;
        public String documentDescription;
        public Kno2.ApiTestClient.Core.FileType fileType;
        public Kno2.ApiTestClient.Core.Resources.Confidentiality confidentiality;
        public DateTime? fileCreatedDateTime;
        public Byte[] fileData;


        public AttachmentResource attachmentResource;
    }
}
