/*
 * Pulls base64-encoded documents out of HL7 v3 XML attachments, and scans stored messages to count
 * clinical document types among their attachments, writing the counts back to each message row.
 * Both actions take a DirectMail_Base_TaskData and branch on its mode to pick the DirectMail or
 * Kno2 list containers and message classes. attachmentStatiticsScan loads messages, their
 * attachments and the attachments' data rows in batches, and rebuilds each attachment's bytes. It
 * then runs generateAndSaveXdmFilesFromXmlAttachments synchronously through one reused task
 * instance, so files embedded in an attachment are counted too. Results travel on the task data
 * object: the extraction fills newMessageAttachmentList, and taskCompleted hands the data to the
 * caller's TaskComplete delegate.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using normeto.libs.DirectMail;
using normeto.libs.Kno2;
using VelteRix;
using normeto.opti.utilities;

namespace normeto.libs.DirectMail_Base
{
    /// <summary>
    /// Holds static actions that are run through this task type; the scan creates an instance only
    /// to call runTask for each attachment.
    /// </summary>
    public class DirectMail_Base_Task : NORMETOTask
    {
        /// <summary>
        /// willWaitOn is passed straight to the base task; the scan builds its helper instance with
        /// the default false.
        /// </summary>
        public DirectMail_Base_Task(bool willWaitOn = false) : base(willWaitOn) { }

        /// <summary>
        /// Reads one XML attachment, finds the h:component/h:nonXMLBody/h:text nodes under the root
        /// whose representation is B64, and decodes each into a new attachment object of the mode's
        /// concrete type. The results land in taskData.newMessageAttachmentList only when the
        /// method reaches its end; any early return leaves that field as it was. Nothing is written
        /// to storage here, so the new attachments live only on the task data.
        /// </summary>
        public static void generateAndSaveXdmFilesFromXmlAttachments(NORMETOTaskData data)
        {
            // Missing or wrong task data throws instead of being logged; taskCompleted below
            // returns quietly in the same case.
            if (data == null || !(data is DirectMail_Base_TaskData)) throw new Exception();
            DirectMail_Base_TaskData taskData = (DirectMail_Base_TaskData)data;

            StringBuilder sb_errMsg = null;

            sb_errMsg = new StringBuilder();
            sb_errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("started");
            NORMETOLog.printToLog(sb_errMsg.ToString()); //debug

            // A missing attachment is logged and added to the error tracker at ERROR level, and no
            // message box is shown.
            if (taskData.MessageAttachment == null)
            {
                sb_errMsg = new StringBuilder();
                sb_errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Error: MessageAttachment is null");
                NORMETOLog.printToLog(sb_errMsg.ToString());
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, sb_errMsg.ToString(), NORMETOErrorTracker.Item.Level.ERROR);
                return;
            }

            bool success = false;

            DirectMail_Base_MessageAttachment messageAttachment = taskData.MessageAttachment;
            List<DirectMail_Base_MessageAttachment> newMsgAttachList = new List<DirectMail_Base_MessageAttachment>();

            // EndsWith here is case-sensitive, so "report.XML" is skipped as well; this return
            // leaves no log line and no tracker entry.
            if (String.IsNullOrEmpty(messageAttachment.fileName) || !messageAttachment.fileName.EndsWith(".xml"))
            {
                return;
            }

            List<DirectMail_Base_MessageAttachment_Data> messageAttachmentDataList = null;
            success = false;
            // Rows supplied by the caller are used first, so the scan's call runs no second query.
            // Otherwise rows are selected by the attachment's table number and id from the mode's
            // data table. If the mode is neither DirectMail nor Kno2, success stays false and the
            // error branch below runs.
            if (ValneVo.NotNullOrEmpty(taskData.MessageAttachmentDataList))
            {
                messageAttachmentDataList = taskData.MessageAttachmentDataList;
                success = true;
            }
            else
            {
                if (taskData.ModeProp.Equals(DirectMail_Base_Message.Mode.DirectMail))
                {
                    DirectMail_MessageAttachment_Data.ListContainer listContainer = new DirectMail_MessageAttachment_Data.ListContainer();
                    success = listContainer.select
                    (
                        messageAttachment.sourceTableNumber,
                        messageAttachment.id.Value
                    );
                    // The concrete rows are converted to the base row type so that getFileData can
                    // take rows from either mode.
                    if (success)
                        messageAttachmentDataList = listContainer.getNewList().CastToType<DirectMail_MessageAttachment_Data, DirectMail_Base_MessageAttachment_Data>();
                }
                else if (taskData.ModeProp.Equals(DirectMail_Base_Message.Mode.Kno2))
                {
                    Kno2_MessageAttachment_Data.ListContainer listContainer = new Kno2_MessageAttachment_Data.ListContainer();
                    success = listContainer.select
                    (
                        messageAttachment.sourceTableNumber,
                        messageAttachment.id.Value
                    );
                    if (success)
                        messageAttachmentDataList = listContainer.getNewList().CastToType<Kno2_MessageAttachment_Data, DirectMail_Base_MessageAttachment_Data>();
                }
            }

            // This failure is logged and, when interactive, shown in a box, but it is not added to
            // the error tracker.
            if (!success)
            {
                sb_errMsg = new StringBuilder();
                sb_errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: failed to select Message Attachment Data");
                NORMETOLog.printToLog(sb_errMsg.ToString());
                if (taskData.userInteractive)
                    CustomMessageBox.ShowBox("Error", sb_errMsg.ToString(), true);
                return;
            }

            byte[] fileData = null;
            // getFileData builds the attachment's bytes from the rows. A true result that still
            // gives null bytes is handled as a separate failure just below.
            if (!DirectMail_Base_MessageAttachment_Data.getFileData(messageAttachmentDataList, out fileData, ref taskData.errorTracker))
            {
                sb_errMsg = new StringBuilder();
                sb_errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to get file data");
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, sb_errMsg.ToString(), true);
                if (taskData.userInteractive)
                    CustomMessageBox.ShowBox("Error", sb_errMsg.ToString(), true);
                return;
            }
            if (fileData == null)
            {
                sb_errMsg = new StringBuilder();
                sb_errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("byteArr == null");
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, sb_errMsg.ToString(), true);
                if (taskData.userInteractive)
                    CustomMessageBox.ShowBox("Error", sb_errMsg.ToString(), true);
                return;
            }

            // The bytes are wrapped in a stream for XmlDocument.Load.
            System.IO.Stream stream = BasicUtilities.convertByteArrToStream(fileData);

            // testIt is incremented once, just before loading, so every file produced in one call
            // carries the suffix "_1".
            int testIt = 0;
            DirectMail_Base_MessageAttachment newMsgAttach = null;

            if (messageAttachment.fileName.EndsWith(".xml"))
            {
                XmlDocument xDoc = new XmlDocument();
                // With no resolver set, XmlDocument does not fetch external DTDs or entities that
                // the attachment refers to.
                xDoc.XmlResolver = null;
                try
                {
                    testIt++;
                    xDoc.Load(stream);
                    XmlElement xRoot = xDoc.DocumentElement;

                    XmlNamespaceManager xnm = new XmlNamespaceManager(xDoc.NameTable);
                    // XPath has no default namespace, so the h prefix is needed to match elements
                    // in the HL7 v3 namespace.
                    xnm.AddNamespace("h", "urn:hl7-org:v3");

                    XmlNodeList xnl = null;
                    try
                    {
                        // The path is relative to the document element: component, then
                        // nonXMLBody, then text. An XPath failure ends the method silently and
                        // stores no result.
                        xnl = xRoot.SelectNodes("h:component/h:nonXMLBody/h:text", xnm);
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    if (xnl != null && xnl.Count > 0)
                    {
                        foreach (XmlNode xn in xnl)
                        {
                            // A node qualifies only if it has non-empty text, a non-empty
                            // mediaType, and a representation of exactly "B64", with case compared
                            // as well.
                            if
                            (
                               xn.Attributes != null
                               &&
                               xn.Attributes.Count >= 1
                               &&
                               !String.IsNullOrEmpty(xn.InnerText)
                               &&
                               xn.Attributes["mediaType"] != null
                               &&
                               !String.IsNullOrEmpty(xn.Attributes["mediaType"].Value)
                               &&
                               xn.Attributes["representation"] != null
                               &&
                               !String.IsNullOrEmpty(xn.Attributes["representation"].Value)
                               &&
                               xn.Attributes["representation"].Value.Equals("B64")
                            )
                            {
                                string mediaType = xn.Attributes["mediaType"].Value;

                                byte[] innerTextBytes = null;
                                try
                                {
                                    // Bad base64 is swallowed; innerTextBytes stays null, and the
                                    // check below then skips the node. A decode that yields no
                                    // bytes is skipped the same way.
                                    innerTextBytes = Convert.FromBase64String(xn.InnerText);
                                }
                                catch (Exception)
                                {
                                }

                                if (!NORMETOArray.NotNullOrEmpty(innerTextBytes))
                                {
                                    continue;
                                }

                                string outFileName = messageAttachment.fileName;
                                string ext = null;

                                // The old extension is cut only when the last dot comes after the
                                // first character and before the last one. For example,
                                // "report.xml" becomes "report", while ".xml" and "report." stay
                                // as they are.
                                if (!String.IsNullOrEmpty(outFileName) && outFileName.LastIndexOf(".") > 0 && outFileName.LastIndexOf(".") < (outFileName.Length - 1))
                                    outFileName = outFileName.Substring(0, outFileName.LastIndexOf("."));

                                // mediaType is matched exactly, case included. Unknown types and
                                // application/octet-stream get no extension: "image/jpeg" gives
                                // ".jpg", while "application/vnd.ms-excel" gives none.
                                if (!String.IsNullOrEmpty(mediaType) && !mediaType.Equals("application/octet-stream"))
                                {
                                    if (mediaType.Equals("text/plain")) ext = ".txt";
                                    else if (mediaType.Equals("application/pdf")) ext = ".pdf";
                                    else if (mediaType.Equals("application/rtf")) ext = ".rtf";
                                    else if (mediaType.Equals("application/msword")) ext = ".doc";
                                    else if (mediaType.Equals("application/vnd.openxmlformats-officedocument.wordprocessingml.document")) ext = ".docx";
                                    else if (mediaType.Equals("application/rtf")) ext = ".rtf";
                                    else if (mediaType.Equals("application/zip")) ext = ".zip";
                                    else if (mediaType.Equals("application/xml") || mediaType.Equals("application/xhtml+xml")) ext = ".xml";
                                    else if (mediaType.Equals("text/css")) ext = ".css";
                                    else if (mediaType.Equals("text/css")) ext = ".css";
                                    else if (mediaType.Equals("text/html")) ext = ".html";
                                    else if (mediaType.Equals("text/javascript") && mediaType.Contains("script")) ext = ".js";
                                    else if (mediaType.Equals("image/apng")) ext = ".apng";
                                    else if (mediaType.Equals("image/bmp")) ext = ".bmp";
                                    else if (mediaType.Equals("image/gif")) ext = ".gif";
                                    else if (mediaType.Equals("image/x-icon")) ext = ".ico";
                                    else if (mediaType.Equals("image/jpeg")) ext = ".jpg";
                                    else if (mediaType.Equals("image/png")) ext = ".png";
                                    else if (mediaType.Equals("image/svg+xml")) ext = ".svg";
                                    else if (mediaType.Equals("image/tiff")) ext = ".tif";
                                    else if (mediaType.Equals("image/webp")) ext = ".webp";
                                    else if (mediaType.Equals("audio/wave") || mediaType.Equals("audio/wav") || mediaType.Equals("audio/x-wav") || mediaType.Equals("audio/x-pn-wav")) ext = ".wav";
                                }

                                // Example: an attachment "report.xml" with a PDF text node gives
                                // "report_1.pdf"; with an unknown media type it gives "report_1".
                                outFileName += ("_" + (testIt).ToString());
                                if (!String.IsNullOrEmpty(ext))
                                    outFileName += ext;

                                // Only the name, the bytes, the size and the source's creation
                                // time are set; every other field of the new object keeps its
                                // default.
                                if (taskData.ModeProp.Equals(DirectMail_Base_Message.Mode.DirectMail))
                                    newMsgAttach = new DirectMail_MessageAttachment();
                                else if (taskData.ModeProp.Equals(DirectMail_Base_Message.Mode.Kno2))
                                    newMsgAttach = new Kno2_MessageAttachment();
                                newMsgAttach.fileName = outFileName;
                                newMsgAttach.fileData = innerTextBytes;
                                newMsgAttach.fileCreatedDateTime = messageAttachment.fileCreatedDateTime;
                                newMsgAttach.sizeInBytes = innerTextBytes.Length;

                                newMsgAttachList.Add(newMsgAttach);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Load errors and any other exception in the try block end up here. The list
                    // built so far is dropped, because the assignment at the end is skipped.
                    sb_errMsg = new StringBuilder();
                    sb_errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: failed to read XML from file : " + messageAttachment.FileName + Environment.NewLine + NORMETO_System_Exception.printMessage(ex, false));
                    NORMETOLog.printToLog(sb_errMsg.ToString());
                    if (taskData.userInteractive)
                        CustomMessageBox.ShowBox("Error", sb_errMsg.ToString(), true);
                    return;
                }
            }
            // Reached only after the XML loaded; if no node qualified, an empty list is stored.
            taskData.newMessageAttachmentList = newMsgAttachList;
        }

        /// <summary>
        /// Counts, for each stored message, the attachments (and files embedded in them) that parse
        /// as certain CDA clinical documents, and writes the counts and a scan version to the
        /// message row. Work goes in passes: each pass selects a batch of messages, then all their
        /// attachments, then all those attachments' data rows. The loop stops only when a fresh
        /// select returns no messages.
        /// </summary>
        public static void attachmentStatiticsScan(NORMETOTaskData data)
        {
            if (data == null || !(data is DirectMail_Base_TaskData)) throw new Exception();
            DirectMail_Base_TaskData taskData = (DirectMail_Base_TaskData)data;

            StringBuilder sb_errMsg = null;

            sb_errMsg = new StringBuilder();
            sb_errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("started");
            NORMETOLog.printToLog(sb_errMsg.ToString());

            List<DirectMail_Base_Message> directMailList = null;
            List<DirectMail_Base_MessageAttachment> directMailMessageAttachmentList = null;
            List<DirectMail_Base_MessageAttachment_Data> directMailMessageAttachmentDataList = null;

            // One task instance is reused for every synchronous extraction run in the scan.
            DirectMail_Base_Task attachmentParsingTask = new DirectMail_Base_Task();
            DirectMail_Base_TaskData attachmentParsingTaskData = null;

            do
            {
                directMailList = null;
                if (taskData.ModeProp.Equals(DirectMail_Base_Message.Mode.DirectMail))
                {
                    DirectMail_Message.ListContainer directMailMessage_listContainer = new DirectMail_Message.ListContainer();
                    // The arguments 1 and 100 are passed as they stand, and each pass works on
                    // whatever list comes back. A mode other than DirectMail or Kno2 throws here.
                    directMailMessage_listContainer.select(DirectMail_Base_Message.OriginatingApplication.DirectMail, 1, 100, taskData.threadWrap);
                    directMailList = directMailMessage_listContainer.getNewList().CastListToBase<DirectMail_Message, DirectMail_Base_Message>();
                }
                else if (taskData.ModeProp.Equals(DirectMail_Base_Message.Mode.Kno2))
                {
                    Kno2_Message.ListContainer directMailMessage_listContainer = new Kno2_Message.ListContainer();
                    directMailMessage_listContainer.select(DirectMail_Base_Message.OriginatingApplication.DirectMail, 1, 100, taskData.threadWrap);
                    directMailList = directMailMessage_listContainer.getNewList().CastListToBase<Kno2_Message, DirectMail_Base_Message>();
                }
                else
                    throw new Exception();

                // An empty selection ends the scan; this is the normal way out of the loop.
                if (!ValneVo.NotNullOrEmpty(directMailList))
                {
                    break;
                }

                directMailMessageAttachmentList = null;
                if (taskData.ModeProp.Equals(DirectMail_Base_Message.Mode.DirectMail))
                {
                    DirectMail_MessageAttachment.ListContainer directMailMessageAttachment_listContainer = new DirectMail_MessageAttachment.ListContainer();
                    // Attachments are selected once for the whole batch, and data rows once for
                    // all those attachments, so each pass makes three queries however many
                    // messages it holds.
                    directMailMessageAttachment_listContainer.select(directMailList);
                    directMailMessageAttachmentList = directMailMessageAttachment_listContainer.getNewList().CastListToBase<DirectMail_MessageAttachment, DirectMail_Base_MessageAttachment>();
                }
                else if (taskData.ModeProp.Equals(DirectMail_Base_Message.Mode.Kno2))
                {
                    Kno2_MessageAttachment.ListContainer directMailMessageAttachment_listContainer = new Kno2_MessageAttachment.ListContainer();
                    directMailMessageAttachment_listContainer.select(directMailList);
                    directMailMessageAttachmentList = directMailMessageAttachment_listContainer.getNewList().CastListToBase<Kno2_MessageAttachment, DirectMail_Base_MessageAttachment>();
                }
                else
                    throw new Exception();

                directMailMessageAttachmentDataList = null;
                if (taskData.ModeProp.Equals(DirectMail_Base_Message.Mode.DirectMail))
                {
                    DirectMail_MessageAttachment_Data.ListContainer directMailMessageAttachmentData_listContainer = new DirectMail_MessageAttachment_Data.ListContainer();
                    directMailMessageAttachmentData_listContainer.select(directMailMessageAttachmentList);
                    directMailMessageAttachmentDataList = directMailMessageAttachmentData_listContainer.getNewList().CastListToBase<DirectMail_MessageAttachment_Data, DirectMail_Base_MessageAttachment_Data>();
                }
                else if (taskData.ModeProp.Equals(DirectMail_Base_Message.Mode.Kno2))
                {
                    Kno2_MessageAttachment_Data.ListContainer directMailMessageAttachmentData_listContainer = new Kno2_MessageAttachment_Data.ListContainer();
                    directMailMessageAttachmentData_listContainer.select(directMailMessageAttachmentList);
                    directMailMessageAttachmentDataList = directMailMessageAttachmentData_listContainer.getNewList().CastListToBase<Kno2_MessageAttachment_Data, DirectMail_Base_MessageAttachment_Data>();
                }
                else
                    throw new Exception();

                // Each list is sorted with the same comparer that its later search uses; the data
                // rows are also ordered by order id within each attachment.
                ValneVo.Sort<DirectMail_Base_Message>(ref directMailList, NORMETOObject.CompareId());
                ValneVo.Sort<DirectMail_Base_MessageAttachment>(ref directMailMessageAttachmentList, DirectMail_Base_MessageAttachment.CompareMsgTableNumberAndId());
                ValneVo.Sort<DirectMail_Base_MessageAttachment_Data>(ref directMailMessageAttachmentDataList, DirectMail_Base_MessageAttachment_Data.CompareMsgAttachTableNumberAndIdAndOrderId());

                for(int i_directMail = 0; i_directMail < directMailList.Count; i_directMail++)
                {
                    DirectMail_Base_Message directMail = directMailList[i_directMail];

                    // The counters are reset in memory before counting; the version value 1
                    // matches the literal written to stat_scan_performed_version_num below.
                    directMail.statScanPerformedVersionNumber = 1;
                    directMail.statScanResultCount_ccda = 0;
                    directMail.statScanResultCount_summarizationOfEpisodeNote = 0;

                    // A message with no attachments or no data rows in the batch still gets its
                    // row updated, with zero counts.
                    if (ValneVo.NotNullOrEmpty(directMailMessageAttachmentList) && ValneVo.NotNullOrEmpty(directMailMessageAttachmentDataList))
                    {
                        DirectMail_Base_MessageAttachment dmma_search = new DirectMail_Base_MessageAttachment();
                        dmma_search.message_tableNumber = directMail.sourceTableNumber;
                        dmma_search.message_id = directMail.id.Value;
                        // A probe object that holds only the message's table number and id is
                        // matched against the sorted list with CompareMsgTableNumberAndId.
                        List<DirectMail_Base_MessageAttachment> dmma_filteredList = ValneVo.SearchList_GetAllMatching<DirectMail_Base_MessageAttachment>(dmma_search, directMailMessageAttachmentList, DirectMail_Base_MessageAttachment.CompareMsgTableNumberAndId());
                        if (ValneVo.NotNullOrEmpty(dmma_filteredList))
                        {
                            for(int i_dmma_filtered = 0; i_dmma_filtered < dmma_filteredList.Count; i_dmma_filtered++)
                            {
                                DirectMail_Base_MessageAttachment dmma_oneOfMany = dmma_filteredList[i_dmma_filtered];

                                DirectMail_Base_MessageAttachment_Data dmma_data_search = new DirectMail_Base_MessageAttachment_Data();
                                dmma_data_search.messageAttachment_tableNumber = dmma_oneOfMany.sourceTableNumber;
                                dmma_data_search.messageAttachment_id = dmma_oneOfMany.id.Value;
                                List<DirectMail_Base_MessageAttachment_Data> dmma_data_filteredList = ValneVo.SearchList_GetAllMatching<DirectMail_Base_MessageAttachment_Data>(dmma_data_search, directMailMessageAttachmentDataList, DirectMail_Base_MessageAttachment_Data.CompareMsgAttachTableNumberAndId());
                                // An attachment with no data rows is skipped and adds nothing to
                                // the counts.
                                if (!ValneVo.NotNullOrEmpty(dmma_data_filteredList))
                                {
                                    continue;
                                }

                                // The rebuilt bytes are stored on the attachment object itself;
                                // failures are logged and tracked, and the scan goes on with the
                                // next attachment.
                                if (!DirectMail_Base_MessageAttachment_Data.getFileData(dmma_data_filteredList, out dmma_oneOfMany.fileData, ref taskData.errorTracker))
                                {
                                    sb_errMsg = new StringBuilder();
                                    sb_errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to get file data for Message Attachment");
                                    NORMETOLog.printToLog(sb_errMsg.ToString());
                                    NORMETOErrorTracker.addStr(ref taskData.errorTracker, sb_errMsg.ToString(), true);
                                }
                                else if (dmma_oneOfMany.fileData == null)
                                {
                                    sb_errMsg = new StringBuilder();
                                    sb_errMsg.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("messageAttachment.fileData == null");
                                    NORMETOLog.printToLog(sb_errMsg.ToString());
                                    NORMETOErrorTracker.addStr(ref taskData.errorTracker, sb_errMsg.ToString(), true);
                                }
                                else
                                {
                                    // The extraction runs synchronously with message boxes off. It
                                    // reuses the rows just found, so it does not query again, and
                                    // its output comes back in newMessageAttachmentList on this
                                    // task data.
                                    attachmentParsingTaskData = new DirectMail_Base_TaskData(generateAndSaveXdmFilesFromXmlAttachments, null, DirectMail_Base_TaskData.Task.GenerateAndSaveXdmFilesFromXmlAttachments, true, taskData.ModeProp, null, dmma_oneOfMany, dmma_data_filteredList);

                                    attachmentParsingTaskData.async = false;
                                    attachmentParsingTaskData.userInteractive = false;
                                    attachmentParsingTask.runTask(attachmentParsingTaskData);

                                    List<DirectMail_Base_MessageAttachment> msgAttachList_all = null;
                                    // The original attachment comes first, followed by any files
                                    // extracted from it, so an XML attachment and the XML
                                    // documents embedded in it are both counted. Example: a CDA
                                    // that wraps one qualifying base64 CDA can add 2 to a counter.
                                    ValneVo.Add<DirectMail_Base_MessageAttachment>(ref msgAttachList_all, dmma_oneOfMany);
                                    ValneVo.AddRange<DirectMail_Base_MessageAttachment>(ref msgAttachList_all, attachmentParsingTaskData.newMessageAttachmentList);
                                    foreach (DirectMail_Base_MessageAttachment dmma_new_one in msgAttachList_all)
                                    {
                                        string msgAttachBytesStr = BasicUtilities.ByteArrayToStr(dmma_new_one.fileData);

                                        CCD_SDTC.POCD_MT000040ClinicalDocument importCCD = null;
                                        // Bytes that are not a ClinicalDocument, such as PDFs or
                                        // images extracted above, fail to deserialize or give
                                        // null, and they are skipped.
                                        try { importCCD = NORMETOAdmin.Deserialize<CCD_SDTC.POCD_MT000040ClinicalDocument>(msgAttachBytesStr, false); }
                                        catch(Exception)
                                        {
                                            continue;
                                        }

                                        if (importCCD == null)
                                            continue;

                                        bool isCCDA = false;
                                        bool isCCDA_C83 = false;

                                        // Every templateId is checked, so the two roots may appear
                                        // in any order and at any position in the array.
                                        if(NORMETOArray.NotNullOrEmpty(importCCD.templateId))
                                        {
                                            for(int i_templateId = 0; i_templateId < importCCD.templateId.Length; i_templateId++)
                                            {
                                                CCD_SDTC.II templateId_II = importCCD.templateId[i_templateId];

                                                if (templateId_II.root.Equals("2.16.840.1.113883.10.20.22.1.1")) //CCD
                                                    isCCDA = true;
                                                else if (templateId_II.root.Equals("2.16.840.1.113883.10.20.22.1.2")) //C-CDA_R1.1 unstructured document
                                                    isCCDA_C83 = true;
                                            }
                                        }

                                        // Both roots must be present on the same document; a
                                        // document with only one of them leaves the count
                                        // unchanged.
                                        if(isCCDA && isCCDA_C83)
                                        {
                                            directMail.statScanResultCount_ccda++;
                                        }

                                        // String.Equals accepts a null code value. The two
                                        // counters are independent, so one document can raise both
                                        // of them.
                                        if (importCCD.code != null && String.Equals(importCCD.code.code, "34133-9"))
                                        {
                                            directMail.statScanResultCount_summarizationOfEpisodeNote++;
                                        }
                                    }
                                }
                            }
                        }

                    }

                    SqlColumn tempSqlCol = null;
                    SqlQueryConditionCollection setCls = null;
                    SqlQueryConditionCollection whereCls = null;

                    // The set clause writes three columns, each found by name in
                    // SqlTempColumnListStatic; the version is written as the literal 1.
                    setCls = new SqlQueryConditionCollection();
                    setCls.disableAutoColumn = true;
                    tempSqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("stat_scan_performed_version_num"), DirectMail_Base_Message.SqlTempColumnListStatic, SqlColumn.CompareName());
                    setCls.setColumn(new SqlQueryCondition(new SqlColumnValue(tempSqlCol, 1)));
                    tempSqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("stat_scan_result_count_ccda"), DirectMail_Base_Message.SqlTempColumnListStatic, SqlColumn.CompareName());
                    setCls.setColumn(new SqlQueryCondition(new SqlColumnValue(tempSqlCol, directMail.statScanResultCount_ccda)));
                    tempSqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("stat_scan_result_count_summ_of_eps_note"), DirectMail_Base_Message.SqlTempColumnListStatic, SqlColumn.CompareName());
                    setCls.setColumn(new SqlQueryCondition(new SqlColumnValue(tempSqlCol, directMail.statScanResultCount_summarizationOfEpisodeNote)));

                    // The where clause matches only the message id, whose column is taken from
                    // SqlColumnListStatic.
                    whereCls = new SqlQueryConditionCollection();
                    whereCls.disableAutoColumn = true;
                    tempSqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"), DirectMail_Base_Message.SqlColumnListStatic, SqlColumn.CompareName());
                    whereCls.setColumn(new SqlQueryCondition(new SqlColumnValue(tempSqlCol, directMail.id.Value)));

                    bool sqlSuccess = false;

                    // sqlUpdate is generic over the concrete message type, so the base message is
                    // cast back to the mode's class before the update.
                    if (taskData.ModeProp.Equals(DirectMail_Base_Message.Mode.DirectMail))
                    {
                        DirectMail_Message dm = (DirectMail_Message)directMail;
                        sqlSuccess = dm.sqlUpdate<DirectMail_Message>(setCls, whereCls);
                    }
                    else if (taskData.ModeProp.Equals(DirectMail_Base_Message.Mode.Kno2))
                    {
                        Kno2_Message dm = (Kno2_Message)directMail;
                        sqlSuccess = dm.sqlUpdate<Kno2_Message>(setCls, whereCls);
                    }
                }
            } while (ValneVo.NotNullOrEmpty(directMailList));
        }

        /// <summary>
        /// Ignores missing or wrong data without an error, and passes the task data to the caller's
        /// TaskComplete delegate when one was given.
        /// </summary>
        public static void taskCompleted(NORMETOTaskData data)
        {
            if (data == null || !(data is DirectMail_Base_TaskData)) return;
            DirectMail_Base_TaskData taskData = (DirectMail_Base_TaskData)data;

            if (taskData.TaskCompleteProp != null)
                taskData.TaskCompleteProp(taskData);
        }
    }
}
