/*
 * Wraps calls to a remote messaging web service behind Boolean methods that report problems
 * through a NORMETOErrorTracker. The calls fetch release types and addresses, send a message with
 * attachments to each recipient, download unprocessed messages, mark them read and check delivery
 * status. Every request takes its HttpClient from a NORMETOHttpClientContainer handed out by
 * getHttpClientHandler, which rebuilds the shared handler when the credentials in the passed
 * ApiConfig differ and uses createHttpClient as the factory. Each request runs in a loop of up to
 * retryCount attempts; a failed attempt unregisters its container and asks for a recreated client
 * next time, and the last failure is rethrown to the method's outer catch. Containers handed out
 * during a call are collected in a list and unregistered again in that method's finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using normeto.opti.utilities;
using System.Reflection;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Kno2.ApiTestClient.Core;
using Kno2.ApiTestClient.Core.Resources;
using Kno2.ApiTestClient.Core.Helpers;


using VelteRix;

namespace ZenviBex
{
    /// <summary>
    /// Holds one handler and the ApiConfig it was built for, both guarded by
    /// httpClientHandler_lockObj, so every method on one instance shares the same client pool.
    /// </summary>
    public class Kno2_Handler : IDisposable
    {
        //--Module data Members
        private static readonly object mainInstance_lockObj = new object();
        private static Kno2_Handler mainInstance;
        /// <summary>
        /// Per-instance lock that serializes the check-and-replace of httpClientHandler and
        /// currApiConfig in getHttpClientHandler against Dispose.
        /// </summary>
        private readonly object httpClientHandler_lockObj = new object();
        /// <summary>
        /// Number of attempts per request in every retry loop below; with 5, the loops try i = 0
        /// through 4.
        /// </summary>
        private static readonly int retryCount = 5;
        /// <summary>
        /// Stays null until the first getHttpClientHandler call builds it.
        /// </summary>
        private NORMETOHttpClientHandler httpClientHandler = null;
        /// <summary>
        /// The config the current handler was built for; createHttpClient reads its URIs and
        /// credentials whenever the handler asks for a client.
        /// </summary>
        private ApiConfig currApiConfig = null;

        //--Module properties
        public static Kno2_Handler MainInstance
        {
            get
            {
                // The null check sits inside the lock, so a thread that waited here sees the
                // instance the first thread created instead of building a second one.
                lock(mainInstance_lockObj)
                {
                    if (mainInstance == null)
                        mainInstance = new Kno2_Handler();
                }
                return mainInstance;
            }
        }

        //--Construktori
        public Kno2_Handler() { }

        //--Module methods
        public NORMETOHttpClientHandler getHttpClientHandler(ApiConfig apiConfig)
        {
            // A null config cannot be compared or used to build a client, so this throws before
            // taking the lock; the methods that validate apiConfig do so before reaching here.
            if (apiConfig == null)
                throw new Exception();

            lock(this.httpClientHandler_lockObj)
            {
                // The handler is rebuilt on the first call or when credentialsEqual reports a
                // difference; with equal credentials the existing handler and the earlier
                // currApiConfig are kept, and createHttpClient keeps reading that earlier config.
                if(this.currApiConfig==null || !this.currApiConfig.credentialsEqual(apiConfig))
                {
                    // The old handler is disposed before the new config is installed, so
                    // containers from it are not reused with the new credentials.
                    BasicUtilities.Dispose(this.httpClientHandler);
                    // Must be assigned before the handler is constructed, because the
                    // createHttpClient delegate passed on the next line reads currApiConfig each
                    // time the handler needs a client.
                    this.currApiConfig = apiConfig;
                    this.httpClientHandler = new NORMETOHttpClientHandler(this.createHttpClient, 115000L, true);
                }
            }

            return this.httpClientHandler;
        }
        /// <summary>
        /// Factory given to NORMETOHttpClientHandler: builds a JSON client for currApiConfig's base
        /// URI that authenticates at AuthUri with the OAuth client_credentials grant, using the
        /// client id, secret, app id and EMR session value.
        /// </summary>
        public HttpClient createHttpClient()
        {
            return HttpClientHelper.CreateHttpClient(this.currApiConfig.BaseUri, "application/json", this.currApiConfig.ClientId, this.currApiConfig.ClientSecret, this.currApiConfig.AppId, this.currApiConfig.AuthUri, "client_credentials", this.currApiConfig.EmrSessionValue);
        }
        public void Dispose()
        {
            // Takes the same lock as getHttpClientHandler, so disposal cannot interleave with a
            // handler swap; the field and currApiConfig stay assigned afterwards.
            lock(this.httpClientHandler_lockObj)
            {
                BasicUtilities.Dispose(this.httpClientHandler);
            }
        }
        /// <summary>
        /// Fetches release types from apiConfig.ReleaseTypes(); returns true with releaseTypeRoot
        /// set, or false with the reason recorded in errorTracker.
        /// </summary>
        public Boolean retrieveReleaseTypes(ApiConfig apiConfig, out ReleasetypeRoot releaseTypeRoot, ref NORMETOErrorTracker errorTracker)
        {
            // The out value is cleared first, so every failure path, early or late, leaves it
            // null.
            releaseTypeRoot = null;
            StringBuilder sb = null;
            if(apiConfig==null)
            {
                sb = new StringBuilder();
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("apiConfig is null");
                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);
            }

            // A null config records two entries, the specific one above and this generic one,
            // before returning false without any request.
            if (apiConfig == null)
            {
                sb = new StringBuilder();
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("invalid parameters passed");
                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);
                return false;
            }

            // Each container handed out below is added here, so the finally block can unregister
            // it even after an early return from inside the loop.
            List<NORMETOHttpClientContainer> httpClientContainerList = null;
            
            try
            {
                // ServicePointManager.SecurityProtocol is process-wide, so this forces TLS 1.2 for
                // every later connection in the process, not only this request.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                NORMETOHttpClientContainer httpClientContainer = null;
                Boolean recreateHttpClient = false;

                recreateHttpClient = false;

                for (Int32 i = 0; i < retryCount; i++)
                {
                    try
                    {
                        // recreateHttpClient is false on the first attempt and true after any
                        // failure, so retries ask the handler for a freshly built client.
                        httpClientContainer = this.getHttpClientHandler(apiConfig).retrieveValidContainer(recreateHttpClient);
                        ValneVo.AddReference(ref httpClientContainerList,httpClientContainer);
                        // A fatal error recorded by the request ends the method at once with
                        // false, without further attempts; the finally block still unregisters the
                        // containers.
                        releaseTypeRoot = ApiHelper.RequestReleaseTypes(ref errorTracker, httpClientContainer.HttpClientM, apiConfig.ReleaseTypes());
                        if(NORMETOErrorTracker.containsFatalError(errorTracker))
                            return false;
                        // A null result without a fatal error counts as a failed attempt and goes
                        // to the catch below to be retried.
                        if (releaseTypeRoot == null)
                            throw new Exception("Failed to request release types from the Kno2 web service.");
                        else
                            break;
                    }
                    catch(Exception ex)
                    {
                        recreateHttpClient = true;
                        // If retrieveValidContainer itself threw, this still holds the previous
                        // attempt's container, or null on the first attempt.
                        if (httpClientContainer != null)
                            httpClientContainer.unregisterThread();

                        // Worked case with retryCount 5: failures on i = 0 to 3 loop again, while
                        // a failure on i = 4 gives i + 1 == 5 and is rethrown to the outer catch.
                        if (i + 1 == retryCount)
                            throw ex;
                    }
                }


                return true;
            }
            catch(Exception ex)
            {
                // Reached by the rethrown final failure and by anything thrown outside the loop;
                // the exception text is appended to the tracker entry.
                sb = new StringBuilder();
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Error while retrieving release types").Append(NORMETO_System_Exception.printMessage(ex));
                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);
                return false;
            }
            finally
            {
                // Runs on every exit path, including the early fatal-error return and the success
                // break.
                if (ValneVo.NotNullOrEmpty(httpClientContainerList))
                {
                    foreach (NORMETOHttpClientContainer httpClientContainer in httpClientContainerList)
                        httpClientContainer.unregisterThread();
                }
            }
        }
        /// <summary>
        /// Same flow as retrieveReleaseTypes, but against apiConfig.DocumentSources() and returning
        /// the sources as an array.
        /// </summary>
        public Boolean retrieveAddresses(ApiConfig apiConfig, out DocumentSourceResource[] documentSourceResourceArr, ref NORMETOErrorTracker errorTracker)
        {
            documentSourceResourceArr = null;
            StringBuilder sb = null;
            if (apiConfig == null)
            {
                sb = new StringBuilder();
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("apiConfig is null");
                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);
            }

            if (apiConfig == null)
            {
                sb = new StringBuilder();
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("invalid parameters passed");
                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);
                return false;
            }

            List<NORMETOHttpClientContainer> httpClientContainerList = null;

            try
            {
                // Same process-wide TLS 1.2 setting as in retrieveReleaseTypes.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                NORMETOHttpClientContainer httpClientContainer = null;
                Boolean recreateHttpClient = false;

                recreateHttpClient = false;

                for (Int32 i = 0; i < retryCount; i++)
                {
                    try
                    {
                        // A new container is requested on each attempt, and each one joins the
                        // list for the finally block.
                        httpClientContainer = this.getHttpClientHandler(apiConfig).retrieveValidContainer(recreateHttpClient);
                        ValneVo.AddReference(ref httpClientContainerList, httpClientContainer);
                        documentSourceResourceArr = ApiHelper.RequestDocumentSources(ref errorTracker, httpClientContainer.HttpClientM, apiConfig.DocumentSources());
                        if (NORMETOErrorTracker.containsFatalError(errorTracker))
                            return false;

                        // Unlike the release-type call, a non-null but empty array also counts as
                        // a failed attempt, so a service with no sources makes 5 attempts and then
                        // returns false.
                        if(!NORMETOArray.NotNullOrEmpty(documentSourceResourceArr))
                            throw new Exception("Failed to request accounts from the Kno2 web service.");
                        else
                            break;
                    }
                    catch (Exception ex)
                    {
                        recreateHttpClient = true;
                        if (httpClientContainer != null)
                            httpClientContainer.unregisterThread();

                        if (i + 1 == retryCount)
                            throw ex;
                    }
                }


                return true;
            }
            catch(Exception ex)
            {
                sb = new StringBuilder();
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Error while retrieving addresses").Append(NORMETO_System_Exception.printMessage(ex));
                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);
                return false;
            }
            finally
            {
                if (ValneVo.NotNullOrEmpty(httpClientContainerList))
                {
                    foreach (NORMETOHttpClientContainer httpClientContainer in httpClientContainerList)
                        httpClientContainer.unregisterThread();
                }
            }
        }

        /// <summary>
        /// Sends message as one separate draft per recipient in ToAddress. It first requests a
        /// draft for each recipient, then uploads every attachment to each draft and reads its
        /// metadata back, then releases each draft; sentMessageList collects the drafts that were
        /// released.
        /// </summary>
        public Boolean sendMessage(ApiConfig apiConfig, Kno2.ApiTestClient.Core.Resources.MessageResource message, List<Kno2_Message_Attachment_SolvatorLibs> attachmentList, out List<Kno2.ApiTestClient.Core.Resources.MessageResource> sentMessageList, ref NORMETOErrorTracker errorTracker)
        {
            sentMessageList = null;
            StringBuilder sb = null;
            if (apiConfig == null)
            {
                sb = new StringBuilder();
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("apiConfig is null");
                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);
            }
            if (message == null)
            {
                sb = new StringBuilder();
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("message is null");
                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);
            }

            // Null apiConfig or message returns false after recording each specific problem plus
            // the generic entry.
            if (apiConfig == null || message == null)
            {
                sb = new StringBuilder();
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("invalid parameters passed");
                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);
                return false;
            }

            List<NORMETOHttpClientContainer> httpClientContainerList = null;
            
            try
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                // Spaces, carriage returns, line feeds and tabs are removed before splitting, so
                // "a; b,\r\n c" becomes "a;b,c".
                message.ToAddress = message.ToAddress.Replace(" ", string.Empty);
                message.ToAddress = message.ToAddress.Replace("\r", string.Empty);
                message.ToAddress = message.ToAddress.Replace("\n", string.Empty);
                message.ToAddress = message.ToAddress.Replace("\t", string.Empty);

                // Both ';' and ',' separate recipients, and RemoveEmptyEntries drops the gaps, so
                // "a;;b," yields [a, b].
                List<String> toAddressStrList = NORMETOString.Split(message.ToAddress, new String[] { ";", "," }, StringSplitOptions.RemoveEmptyEntries);
                // A string of separators only, such as ";,", yields no recipients and returns
                // false before any request is made.
                if (!ValneVo.NotNullOrEmpty(toAddressStrList))
                {
                    sb = new StringBuilder();
                    sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("toAddressList is null or empty");
                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);
                    return false;
                }

                List<String> allAddressesList = null;
                ValneVo.InsertIntoSortedList(ref allAddressesList, message.FromAddress, NORMETOString.CompareNormal());
                ValneVo.InsertListIntoSortedList(ref allAddressesList, toAddressStrList, NORMETOString.CompareNormal(), false);

                NORMETOHttpClientContainer httpClientContainer = null;
                Boolean recreateHttpClient = false;

                // Gets one draft per recipient in split order; since at least one recipient exists
                // here, it is non-null by the time the attachment and send loops read it.
                List<Kno2.ApiTestClient.Core.Resources.MessageResource> tmpList2 = null;

                foreach(String toAddressStr in toAddressStrList)
                {
                    Kno2.ApiTestClient.Core.Resources.MessageResource messageDraftResponse=null;

                    // Reset per recipient, so each draft request starts with the current client
                    // and only asks for a new one after its own failure.
                    recreateHttpClient = false;

                    for (Int32 i = 0; i < retryCount; i++)
                    {
                        try
                        {
                            httpClientContainer = this.getHttpClientHandler(apiConfig).retrieveValidContainer(recreateHttpClient);
                            ValneVo.AddReference(ref httpClientContainerList,httpClientContainer);
                            messageDraftResponse = ApiHelper.RequestMessageDraft(ref errorTracker,httpClientContainer.HttpClientM, apiConfig.MessagesUri());
                            if (NORMETOErrorTracker.containsFatalError(errorTracker))
                                return false;

                            // A draft without an Id cannot be used for the attachment and send
                            // URIs, so it counts as a failed attempt.
                            if (messageDraftResponse == null || String.IsNullOrEmpty(messageDraftResponse.Id))
                                throw new Exception("Failed to request a new message draft ID from the Kno2 web service.");
                            else
                                break;
                        }
                        catch (Exception ex)
                        {
                            recreateHttpClient = true;
                            if (httpClientContainer != null)
                                httpClientContainer.unregisterThread();

                            if (i + 1 == retryCount)
                                throw ex;
                        }
                    }

                    // A clone of message is made per recipient and copied into the service's draft
                    // through CopyFrom; the draft's ToAddress is then narrowed to one recipient,
                    // e.g. b out of [a, b, c].
                    Kno2.ApiTestClient.Core.Resources.MessageResource messageCopy = BasicUtilities.clone<Kno2.ApiTestClient.Core.Resources.MessageResource>(message, true, true, null);

                    messageDraftResponse.CopyFrom(messageCopy);
                    messageDraftResponse.ToAddress = toAddressStr;
                    ValneVo.Add(ref tmpList2, messageDraftResponse);
                }

                // Attachments are handled per draft, so 2 recipients with 3 attachments make 6
                // uploads and then 6 metadata requests.
                foreach (Kno2.ApiTestClient.Core.Resources.MessageResource curMessage in tmpList2)
                {
                    // Ids of the attachments uploaded to this draft, in attachmentList order; with
                    // no attachments it stays empty and the draft gets an empty Attachments list.
                    List<String> tmpAttachIdList = new List<string>();
                    if (ValneVo.NotNullOrEmpty(attachmentList))
                    {
                        foreach (Kno2_Message_Attachment_SolvatorLibs curAttachment in attachmentList)
                        {
                            AttachmentResource uploadAttachmentResponse = null;

                            recreateHttpClient = false;

                            for (Int32 i = 0; i < retryCount; i++)
                            {
                                try
                                {
                                    httpClientContainer = this.getHttpClientHandler(apiConfig).retrieveValidContainer(recreateHttpClient);
                                    ValneVo.AddReference(ref httpClientContainerList,httpClientContainer);

                                    // The upload URI is built from the draft's Id;
                                    // fileCreatedDateTime is read with .Value and converted to
                                    // UTC, so an attachment without a date throws inside this try
                                    // and takes the retry path.
                                    uploadAttachmentResponse = ApiHelper.UploadAttachment(ref errorTracker, httpClientContainer.HttpClientM, apiConfig.AttachmentsUri(curMessage.Id), curAttachment.fileName, new AttachmentResource()
                                    {
                                        NativeFileName = curAttachment.fileName,
                                        NativeFileBytes = curAttachment.fileData,
                                        DocumentType = curAttachment.documentType,
                                        AttachmentMeta=new AttachmentMetaResource()
                                        {
                                            DocumentTitle = curAttachment.fileName,
                                            DocumentType = curAttachment.documentType,
                                            DocumentDate = curAttachment.fileCreatedDateTime.Value.ToUniversalTime(),
                                            DocumentDescription = curAttachment.documentDescription,
                                            Confidentiality = curAttachment.confidentiality
                                        }
                                    });
                                    if (NORMETOErrorTracker.containsFatalError(errorTracker))
                                        return false;
                                    if (uploadAttachmentResponse == null)
                                        throw new Exception("Failed to upload attachment for message to Kno2 web service.");
                                    else
                                        break;
                                }
                                catch (Exception ex)
                                {
                                    recreateHttpClient = true;
                                    if (httpClientContainer != null)
                                        httpClientContainer.unregisterThread();

                                    if (i + 1 == retryCount)
                                        throw ex;
                                }
                            }

                            // These fields on the shared attachment object are overwritten for
                            // every draft, so after all drafts they hold the values from the last
                            // recipient's upload.
                            curAttachment.kno2_id = uploadAttachmentResponse.Id;
                            curAttachment.key = uploadAttachmentResponse.Key;
                            curAttachment.attachmentResource = uploadAttachmentResponse;
                            tmpAttachIdList.Add(uploadAttachmentResponse.Id);
                        }
                    }


                    // The draft's attachments become the metadata read back from the service, not
                    // the resources built locally for upload.
                    List<AttachmentResource> tmpList = new List<AttachmentResource>();

                    
                    foreach(String curAttachmentId in tmpAttachIdList)
                    {
                        AttachmentResource attachmentMetaResponse = null;

                        recreateHttpClient = false;

                        for (Int32 i = 0; i < retryCount; i++)
                        {
                            try
                            {
                                httpClientContainer = this.getHttpClientHandler(apiConfig).retrieveValidContainer(recreateHttpClient);
                                ValneVo.AddReference(ref httpClientContainerList,httpClientContainer);
                                // Metadata is requested per uploaded id through the two-argument
                                // AttachmentsUri of the draft and the attachment.
                                attachmentMetaResponse = ApiHelper.RequestAttachmentMetadata(ref errorTracker, httpClientContainer.HttpClientM, apiConfig.AttachmentsUri(curMessage.Id, curAttachmentId));
                                if (NORMETOErrorTracker.containsFatalError(errorTracker))
                                    return false;
                                if (attachmentMetaResponse == null)
                                    throw new Exception("Failed to request attachment meta data for uploaded attachment from Kno2 web service.");
                                else
                                    break;
                            }
                            catch (Exception ex)
                            {
                                recreateHttpClient = true;
                                if (httpClientContainer != null)
                                    httpClientContainer.unregisterThread();

                                if (i + 1 == retryCount)
                                    throw ex;
                            }
                        }

                        tmpList.Add(attachmentMetaResponse);
                    }

                    // Set before the send loop, which releases curMessage with this list attached.
                    curMessage.Attachments = tmpList;
                }

                // Drafts are released only after every draft has its attachments, so a failure
                // during uploads or metadata returns false before anything is sent.
                foreach (Kno2.ApiTestClient.Core.Resources.MessageResource curMessage in tmpList2)
                {
                    recreateHttpClient = false;

                    for (Int32 i = 0; i < retryCount; i++)
                    {
                        try
                        {
                            httpClientContainer = this.getHttpClientHandler(apiConfig).retrieveValidContainer(recreateHttpClient);
                            ValneVo.AddReference(ref httpClientContainerList,httpClientContainer);
                            // SendRelease's result is not read; only an exception or a fatal
                            // tracker error counts as failure, which is why the attempt breaks
                            // without a null check.
                            ApiHelper.SendRelease(ref errorTracker,httpClientContainer.HttpClientM, apiConfig.MessageSendUri(curMessage.Id), curMessage);
                            if (NORMETOErrorTracker.containsFatalError(errorTracker))
                                return false;

                            break;
                        }
                        catch (Exception ex)
                        {
                            recreateHttpClient = true;
                            if (httpClientContainer != null)
                                httpClientContainer.unregisterThread();

                            if (i + 1 == retryCount)
                                throw ex;
                        }
                    }
                    // Added only after a successful release; if a later draft then fails, the
                    // method returns false but the out list still holds the drafts already sent.
                    ValneVo.Add(ref sentMessageList, curMessage);
                }
            }
            catch (AggregateException ex)
            {
                // AggregateException gets the same handling as any other exception: written to
                // NORMETOLog, added to the tracker, and false returned.
                sb = new StringBuilder();
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to send message").Append(NORMETO_System_Exception.printMessage(ex));
                NORMETOLog.printToLog(sb.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);
                return false;
            }
            catch (Exception ex)
            {
                sb = new StringBuilder();
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to send message").Append(NORMETO_System_Exception.printMessage(ex));
                NORMETOLog.printToLog(sb.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);
                return false;
            }
            finally
            {
                if (ValneVo.NotNullOrEmpty(httpClientContainerList))
                {
                    foreach (NORMETOHttpClientContainer httpClientContainer in httpClientContainerList)
                        httpClientContainer.unregisterThread();
                }
            }

            // Reached only when every recipient's draft was released.
            return true;
        }

        /// <summary>
        /// Downloads up to messageLimit unprocessed intake messages, then fetches the bytes of each
        /// attachment into NativeFileBytes before returning the messages in messageList.
        /// </summary>
        public Boolean retrieveMessages(ApiConfig apiConfig, int? messageLimit, out List<Kno2.ApiTestClient.Core.Resources.MessageResource> messageList, ref NORMETOErrorTracker errorTracker)
        {
            // A null or non-positive limit falls back to 10, so both 0 and -3 become 10.
            if (messageLimit == null || messageLimit < 1)
                messageLimit = 10;

            messageList = null;
            List<NORMETOHttpClientContainer> httpClientContainerList = null;
            
            try
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                NORMETOHttpClientContainer httpClientContainer = null;
                Boolean recreateHttpClient = false;
                IEnumerable<Kno2.ApiTestClient.Core.Resources.MessageResource> messges = Enumerable.Empty<Kno2.ApiTestClient.Core.Resources.MessageResource>();

                recreateHttpClient = false;

                for (Int32 i = 0; i < retryCount; i++)
                {
                    try
                    {
                        httpClientContainer = this.getHttpClientHandler(apiConfig).retrieveValidContainer(recreateHttpClient);
                        ValneVo.AddReference(ref httpClientContainerList,httpClientContainer);
                        // The search URI comes from the static ApiConfig.Settings rather than the
                        // apiConfig argument; the limit and the literals true, false and 1 are
                        // passed as given.
                        messges = ApiHelper.RequestUnprocessedIntakeMessages(ref errorTracker, httpClientContainer.HttpClientM, ApiConfig.Settings.getMessageSearchUri(true, false, messageLimit.Value, 1));
                        if (NORMETOErrorTracker.containsFatalError(errorTracker))
                            return false;

                        if (messges == null)
                            throw new Exception("Failed to request new messages from the Kno2 web service.");
                        else
                            break;
                    }
                    catch (Exception ex)
                    {
                        recreateHttpClient = true;
                        if (httpClientContainer != null)
                            httpClientContainer.unregisterThread();

                        if (i + 1 == retryCount)
                            throw ex;
                    }
                }


                // No messages is treated as success, and messageList is left null.
                if (messges == null || messges.Count() < 1)
                    return true;

                var exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                if (exePath == null)
                    exePath = string.Empty;

                foreach (Kno2.ApiTestClient.Core.Resources.MessageResource m in messges)
                {
                    // Ordering by the bool puts attachments without a preview (false) before those
                    // with one (true); only the download order changes.
                    foreach (var attachment in m.Attachments.OrderBy(a => a.IsPreviewAvailable))
                    {
                        Byte[] attachmentStr = null;

                        recreateHttpClient = false;

                        for (Int32 i = 0; i < retryCount; i++)
                        {
                            try
                            {
                                httpClientContainer = this.getHttpClientHandler(apiConfig).retrieveValidContainer(recreateHttpClient);
                                ValneVo.AddReference(ref httpClientContainerList, httpClientContainer);
                                // Bytes are requested as application/octet-stream, one request per
                                // attachment of each message.
                                attachmentStr = ApiHelper.RequestAttachment(ref errorTracker, httpClientContainer.HttpClientM, apiConfig.AttachmentsUri(m.Id, attachment.Id), "application/octet-stream");
                                if (NORMETOErrorTracker.containsFatalError(errorTracker))
                                    return false;

                                // Only a null body is retried; an empty byte array is accepted as
                                // the file's content.
                                if (attachmentStr == null)
                                    throw new Exception("Failed to request attachment file data from Kno2 web service.");
                                else
                                    break;
                            }
                            catch (Exception ex)
                            {
                                recreateHttpClient = true;
                                if (httpClientContainer != null)
                                    httpClientContainer.unregisterThread();

                                if (i + 1 == retryCount)
                                    throw ex;
                            }
                        }

                        // Stored on the attachment inside the returned message, so callers receive
                        // the file bytes with the messages.
                        attachment.NativeFileBytes = attachmentStr;

                        
                    }
                    

                }

                // Messages are added only after every attachment has downloaded; any failure
                // before this returns false with messageList still null, so partly filled messages
                // are never returned.
                if (messges != null && messges.Count() > 0)
                    ValneVo.AddRange(ref messageList, messges.ToList<Kno2.ApiTestClient.Core.Resources.MessageResource>());
            }
            catch (Exception ex)
            {
                StringBuilder errorSb = new StringBuilder();
                errorSb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to retrieve new messages from Kno2.").Append(NORMETO_System_Exception.printMessage(ex));
                // The same text goes to the tracker and to NORMETOLog.
                NORMETOErrorTracker.addStr(ref errorTracker, errorSb.ToString(), true);
                NORMETOLog.printToLog(errorSb.ToString());
                return false;
            }
            finally
            {
                if (ValneVo.NotNullOrEmpty(httpClientContainerList))
                {
                    foreach (NORMETOHttpClientContainer httpClientContainer in httpClientContainerList)
                        httpClientContainer.unregisterThread();
                }
            }

            return true;
        }

        /// <summary>
        /// Marks each message as read on the service, then marks each of its attachments as read; a
        /// null or empty list is success without any request.
        /// </summary>
        public Boolean setMessagesAsImported(ApiConfig apiConfig, List<Kno2.ApiTestClient.Core.Resources.MessageResource> messageList, ref NORMETOErrorTracker errorTracker)
        {
            if (!ValneVo.NotNullOrEmpty(messageList))
                return true;

            List<NORMETOHttpClientContainer> httpClientContainerList = null;
            
            try
            {
                NORMETOHttpClientContainer httpClientContainer = null;
                Boolean recreateHttpClient = false;

                // Messages are processed in list order, each read event before that message's
                // attachment events, so a failure stops the run with earlier messages already
                // marked.
                foreach (Kno2.ApiTestClient.Core.Resources.MessageResource message in messageList)
                {
                    recreateHttpClient = false;

                    for (Int32 i = 0; i < retryCount; i++)
                    {
                        try
                        {
                            httpClientContainer = this.getHttpClientHandler(apiConfig).retrieveValidContainer(recreateHttpClient);
                            ValneVo.AddReference(ref httpClientContainerList,httpClientContainer);
                            // The message Id and Subject are passed alongside the per-message
                            // read-event URI.
                            ApiHelper.RequesetMessageReadEvent(ref errorTracker,httpClientContainer.HttpClientM, apiConfig.MessageReadEventUri(message.Id),message.Id,message.Subject);
                            if (NORMETOErrorTracker.containsFatalError(errorTracker))
                                return false;

                            // Success is the absence of an exception or a fatal tracker error;
                            // nothing is returned to check.
                            break;
                        }
                        catch (Exception ex)
                        {
                            recreateHttpClient = true;
                            if (httpClientContainer != null)
                                httpClientContainer.unregisterThread();

                            if (i + 1 == retryCount)
                                throw ex;
                        }
                    }


                    // Messages without attachments go straight to the next message.
                    if(ValneVo.NotNullOrEmpty(message.Attachments))
                    {
                        foreach (AttachmentResource curAttachment in message.Attachments)
                        {
                            recreateHttpClient = false;

                            for (Int32 i = 0; i < retryCount; i++)
                            {
                                try
                                {
                                    httpClientContainer = this.getHttpClientHandler(apiConfig).retrieveValidContainer(recreateHttpClient);
                                    ValneVo.AddReference(ref httpClientContainerList, httpClientContainer);
                                    // One read event per attachment, addressed by the message Id
                                    // and the attachment Id.
                                    ApiHelper.RequestAttachmentReadEvent(ref errorTracker, httpClientContainer.HttpClientM, apiConfig.AttachmentReadUri(message.Id, curAttachment.Id));
                                    if (NORMETOErrorTracker.containsFatalError(errorTracker))
                                        return false;

                                    break;
                                }
                                catch (Exception ex)
                                {
                                    recreateHttpClient = true;
                                    if (httpClientContainer != null)
                                        httpClientContainer.unregisterThread();

                                    if (i + 1 == retryCount)
                                        throw ex;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Failures here return false without adding an entry to errorTracker or writing to
                // the log.
                return false;
            }
            finally
            {
                if (ValneVo.NotNullOrEmpty(httpClientContainerList))
                {
                    foreach (NORMETOHttpClientContainer httpClientContainer in httpClientContainerList)
                        httpClientContainer.unregisterThread();
                }
            }

            return true;
        }

        /// <summary>
        /// Requests the delivery status of a sent message by its Id; on success
        /// messageDeliveryStatus holds the result, otherwise it is null and the reason is in
        /// errorTracker.
        /// </summary>
        public Boolean checkMessageStatus(ApiConfig apiConfig, Kno2.ApiTestClient.Core.Resources.MessageResource message, ref NORMETOErrorTracker errorTracker, out MessageDeliveryStatus messageDeliveryStatus)
        {
            messageDeliveryStatus = null;
            StringBuilder sb = null;
            if (apiConfig == null)
            {
                sb = new StringBuilder();
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("apiConfig is null");
                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);
            }
            if (message == null)
            {
                sb = new StringBuilder();
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("message is null");
                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);
            }

            if (apiConfig == null || message == null)
            {
                sb = new StringBuilder();
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("invalid parameters passed");
                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);
                return false;
            }

            List<NORMETOHttpClientContainer> httpClientContainerList = null;
            
            try
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                NORMETOHttpClientContainer httpClientContainer = null;
                Boolean recreateHttpClient = false;

                recreateHttpClient = false;

                for (Int32 i = 0; i < retryCount; i++)
                {
                    try
                    {
                        httpClientContainer = this.getHttpClientHandler(apiConfig).retrieveValidContainer(recreateHttpClient);
                        ValneVo.AddReference(ref httpClientContainerList,httpClientContainer);
                        // The message Id appears both in MessageStatusUri and as a separate
                        // argument to the request.
                        messageDeliveryStatus = ApiHelper.RequestMessageStatus(ref errorTracker, httpClientContainer.HttpClientM, apiConfig.MessageStatusUri(message.Id), message.Id);
                        if (NORMETOErrorTracker.containsFatalError(errorTracker))
                            return false;

                        // A null status without a fatal error is retried like any other failed
                        // attempt.
                        if (messageDeliveryStatus == null)
                            throw new Exception("Failed to request a sent message's delivery status from the Kno2 web service.");
                        else
                            break;
                    }
                    catch(Exception ex)
                    {
                        recreateHttpClient = true;
                        if (httpClientContainer != null)
                            httpClientContainer.unregisterThread();

                        if (i + 1 == retryCount)
                            throw ex;
                    }
                }

                return true;
            }
            catch(Exception ex)
            {
                sb = new StringBuilder();
                // The final retry failure lands here with the exception text appended.
                sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Error while retrieving message status").Append(NORMETO_System_Exception.printMessage(ex));
                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);
                return false;
            }
            finally
            {
                if (ValneVo.NotNullOrEmpty(httpClientContainerList))
                {
                    foreach (NORMETOHttpClientContainer httpClientContainer in httpClientContainerList)
                        httpClientContainer.unregisterThread();
                }
            }
        }
    }
}
