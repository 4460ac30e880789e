/*
 * Turns attachment objects from two mail sources into lists of records holding a file name, a
 * document type and a byte size. Each generateFrom overload returns null for null input and
 * otherwise builds its list through ValneVo.Add, passing the list by ref from an initial null. The
 * MimeData overload produces one record, and the AttachmentResource overload produces up to two: a
 * native file and a PDF.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace normeto.libs.DirectMail_Base
{
    [Serializable]
    public class DirectMail_Base_MessageAttachment_Identifier
    {
        public string       fileName;
        public string       documentType;
        public long         sizeInBytes;

        public static List<DirectMail_Base_MessageAttachment_Identifier> generateFrom(Limilabs.Mail.MIME.MimeData attachmentResource)
        {
            if (attachmentResource == null)
            {
                return null;
            }
            List<DirectMail_Base_MessageAttachment_Identifier> generatedObj = null;
            // MIME parts carry no document type here, so documentType stays null on this record.
            DirectMail_Base_MessageAttachment_Identifier attc = new DirectMail_Base_MessageAttachment_Identifier();
            attc.fileName = attachmentResource.FileName;
            attc.sizeInBytes = NORMETOArray.getLength<byte>(attachmentResource.Data, false);
            ValneVo.Add<DirectMail_Base_MessageAttachment_Identifier>(ref generatedObj, attc);
            return generatedObj;
        }

        public DirectMail_Base_MessageAttachment_Identifier()
        {
        }
        public DirectMail_Base_MessageAttachment_Identifier(string fileName,
            string documentType, long sizeInBytes)
        {
            this.fileName = fileName;
            this.documentType = documentType;
            this.sizeInBytes = sizeInBytes;
        }

        public static List<DirectMail_Base_MessageAttachment_Identifier> generateFrom(global::Kno2.ApiTestClient.Core.Resources.AttachmentResource attachmentResource)
        {
            if (attachmentResource == null)
            {
                return null;
            }
            // If neither check below passes, nothing is added and the caller gets null, not an
            // empty list.
            List<DirectMail_Base_MessageAttachment_Identifier> generatedObj = null;
            // A record is made only when the name is non-empty and the byte array has content, so
            // a named file with no bytes is skipped.
            if (!string.IsNullOrEmpty(attachmentResource.NativeFileName) && NORMETOArray.NotNullOrEmpty<byte>(attachmentResource.NativeFileBytes))
            {
                DirectMail_Base_MessageAttachment_Identifier attc = new DirectMail_Base_MessageAttachment_Identifier();
                attc.fileName = attachmentResource.NativeFileName;
                attc.documentType = attachmentResource.DocumentType;
                attc.sizeInBytes = NORMETOArray.getLength<byte>(attachmentResource.NativeFileBytes, false);
                ValneVo.Add<DirectMail_Base_MessageAttachment_Identifier>(ref generatedObj, attc);
            }
            // The PDF form gets its own record but shares the resource's document type with the
            // native file.
            if (!string.IsNullOrEmpty(attachmentResource.PdfFileName) && NORMETOArray.NotNullOrEmpty<byte>(attachmentResource.PdfFileBytes))
            {
                DirectMail_Base_MessageAttachment_Identifier attc = new DirectMail_Base_MessageAttachment_Identifier();
                attc.fileName = attachmentResource.PdfFileName;
                attc.documentType = attachmentResource.DocumentType;
                // Length is read directly because the check above has already confirmed the array
                // is non-empty.
                attc.sizeInBytes = attachmentResource.PdfFileBytes.Length;
                ValneVo.Add<DirectMail_Base_MessageAttachment_Identifier>(ref generatedObj, attc);
            }
            return generatedObj;
        }
    }
}
