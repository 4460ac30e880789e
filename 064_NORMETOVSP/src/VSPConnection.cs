/*
 * Gets and keeps an OAuth access token for the Eyefinity API per office phone number, and sends
 * authorized requests whose JSON replies become typed objects. The state all calls share is
 * static: one cached token, the IAdmin store that loads, saves and removes tokens and takes log
 * entries, and the environment flag that picks sandbox or production hosts. getVSP and
 * getVSPCatalog check the cached token first and call getAccessToken when needed. That method
 * loads a stored token, refreshes it, or starts a browser login whose reply reaches receiveToken
 * on a local listener. sendRequest then adds the bearer header, logs the exchange and turns HTTP
 * error texts into exceptions, which getVSP uses to retry, re-authorize or show Eyefinity's error
 * details. admin must be set before any of this runs.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;
using normeto.opti.utilities;
using System.Threading;
using System.ComponentModel;
using System.Web;
using NORMETO.VSP.Interface;

namespace NORMETO.VSP
{
    public class VSPConnection
    {
        #region Vars
        /// <summary>
        /// Switches VSPSERVER to the sandbox host and makes SendToWebsite add the sandbox flag to
        /// the login URL.
        /// </summary>
        public static bool testEnvironment = false;
        private static string gartelixVspAuthURL = "https://vspauth.example/";
        /// <summary>
        /// Starts with a backslash because log appends it directly to the application base
        /// directory.
        /// </summary>
        public const string logFileName = @"\Logs\VSPTransaction.log";

        /// <summary>
        /// log and deleteToken call this without a null check, so it must be assigned before any
        /// request, log or token call.
        /// </summary>
        public static IAdmin admin;

        /// <summary>
        /// A single cached token for the whole process. A call for a different phone number
        /// replaces it, so only one office is authorized at a time.
        /// </summary>
        public static VSP_Auth_Token token;

        /// <summary>
        /// Sent as client_id in the refresh-token request.
        /// </summary>
        public static string devClientID =
            "<client-id>";

        public static string EyefinitySays = "Eyefinity says: ";

        /// <summary>
        /// Used as an exception message that marks "user stopped waiting for a login". Callers
        /// compare Message to it, and getVSP and getVSPCatalog convert it into NoShowMessage.
        /// </summary>
        public const string NoTokenUser = "NoTokenByUser";
        public const string NoShowMessage = "NoShowMessage";
        /// <summary>
        /// Counts unauthorized-response retries across all getVSP calls. The class only decrements
        /// it, so after three retries any later unauthorized reply goes straight to deleting the
        /// token and logging in again.
        /// </summary>
        private static int maxloops = 3;

        /// <summary>
        /// Shared by requestToken on the calling thread, the waitForAuthReturn worker and the
        /// receiveToken callback; whichever finishes first closes this box.
        /// </summary>
        private static CustomMessageBox waitForTokenMessage;
        /// <summary>
        /// Cancelling this wakes the worker's 60-second wait. receiveToken cancels it on success,
        /// and the stop button cancels it when the user gives up.
        /// </summary>
        private static CancellationTokenSource cts = null;
        #endregion
        #region URLsToEyefinity
        /// <summary>
        /// Every other URL helper builds on this host, so changing testEnvironment redirects the
        /// clearinghouse, catalog and OAuth URLs together.
        /// </summary>
        public static string VSPSERVER()
        {
            return (testEnvironment ? "https://api-sandbox.eyefinity.com" : "https://api.eyefinity.com");
        }
        public static string CHWEB()
        {
            return VSPSERVER() + "/clearinghouse-web";
        }
        public static string requestCatalogUrl()
        {
            return VSPSERVER();
        }
        private static string requestUrl()
        {
            return VSPSERVER() + "/as";
        }
        private static string oAuthUrl()
        {
            // The OAuth token endpoint is the /as request base plus the token path; refreshToken
            // posts to it.
            return requestUrl() + "/token.oauth2";
        }
        #endregion
        #region Auth
        /// <summary>
        /// Validates that the token is set and valid for this practice phone number, otherwise it throws an exception
        /// </summary>
        /// <param name="phone_number">phone number without the dashes (US).  You will be required to change to international format soon. +44 </param>
        /// <param name="form"></param>
        public static void getAccessToken(string phone_number, IForm form)
        {
            // When the cached token is missing, has a blank token_type, or belongs to another
            // phone number, the stored token is loaded from admin. A stored token with no refresh
            // token leads to the browser login. A stored token still valid for more than two
            // minutes is kept. Every other case, including a cached token that already matches,
            // goes on to refreshToken. Example: a stored token that expires in 90 seconds fails
            // the two-minute test and is refreshed.
            try
            {
                if (token == null ||
                 String.IsNullOrEmpty(token.token_type) ||
                 String.IsNullOrEmpty(token.token_type.Trim()) ||
                 token.phone_number != phone_number)
                {
                    if (admin == null)
                    {
                        throw new ApplicationException("VSP IAdmin is missing.  Please restart GarteLix to turn on the Eyefinity Integration.");
                    }

                    if (testEnvironment)
                    {
                        token = admin.VSP_GetClientToken(phone_number);
                    }
                    else
                    {
                        token = admin.VSP_GetClientToken(phone_number);
                    }

                    if (token == null || String.IsNullOrEmpty(token.refresh_token))
                    {
                        requestToken(phone_number, form);
                        return;
                    }
                    else if(token != null && token.expiration > DateTime.Now.AddMinutes(2))
                    {
                        //Keeping token...
                        return;
                    }
                }
                refreshToken(phone_number, form);               
            }
            catch (Exception ex)
            {
                // A user cancel passes through unchanged. Any other failure is logged, all stored
                // tokens are removed, a message is shown, and the method returns without throwing.
                if (NoTokenUser.Equals(ex.Message)) throw;
                Logger.WriteError(ex);
                admin.VSP_RemoveAllTokens();
                Logger.MessageBoxShow("There was an error with the Authorization Token given to GarteLix from Eyefinity.  This token was deleted, please try your function again and you will be asked to login to Eyefinity to obtain a new token.  Alternately tokens can be removed manually on the Admin->VSP page.");
            }
        }
        /// <summary>
        /// Starts a background worker that opens the browser and waits, then blocks on a modal box.
        /// The worker and receiveToken set rVal to -1 before closing the box, so any other return
        /// value means the user pressed the stop button. That cancels the wait and throws
        /// NoTokenUser.
        /// </summary>
        private static void requestToken(string phone_number, IForm form)
        {
            waitForTokenMessage = new CustomMessageBox();
            cts = new CancellationTokenSource();
            BackgroundWorker thread = new BackgroundWorker();
            thread.DoWork += waitForAuthReturn;

            // Packed as an object array; waitForAuthReturn reads index 0 as the phone number and
            // index 1 as the form.
            thread.RunWorkerAsync(new object[]{phone_number, form});

            string mesg = "GarteLix launched a browser window to obtain a token from Eyefinity.com and is waiting for the response.  It will wait for 60 seconds for you to log in.  If you would like to skip obtaining a token, press the button.";
            if(!String.IsNullOrEmpty(phone_number))
                mesg+= Environment.NewLine + Environment.NewLine + "Log into Eyefinity for the office with ID " + phone_number;
            try
            {
                int ret = CustomMessageBox.ShowBox(waitForTokenMessage, "Waiting for your Eyefinity.com Website Login", mesg, "Stop waiting for token", true);
                if (-1 != ret)
                {
                    if (cts != null)
                        cts.Cancel();
                    throw new ApplicationException(NoTokenUser);
                }
            }
            finally
            {
                // Runs on both the success and the cancel path, so the calling form comes back to
                // the front either way.
                if (form != null)
                    form.normetoBringToFront();
            }
        }

        /// <summary>
        /// Runs on the worker thread. The local callback listener starts before the browser opens,
        /// so the redirect cannot arrive before anything is listening. The worker then waits up to
        /// 60000 ms, or until cts is cancelled, and closes the box either way.
        /// </summary>
        private static void waitForAuthReturn(object sender, DoWorkEventArgs e)
        {

            BackgroundWorker bw = (BackgroundWorker)sender;

            object[] args = (object[])e.Argument;
            string phone_number = (string)args[0];
            IForm form = (IForm)args[1];

            // The lambda captures phone_number and form so the listener's callback can pass them
            // to receiveToken.
            AuthReturn callBackServer = new AuthReturn(
               (object o, EventArgs eargs) => receiveToken(o, eargs, phone_number, form)
            );

            callBackServer.StartRedirect1();

            SendToWebsite("http://localhost:5090/r1/" + HttpUtility.UrlEncode(phone_number), phone_number, VSPConnection.testEnvironment);
           
            cts.Token.WaitHandle.WaitOne(60000);//this token is cancelled when the HTTP call is finished

            if (waitForTokenMessage != null)
            {
                waitForTokenMessage.DialogResult = DialogResult.None;
                waitForTokenMessage.rVal = -1;
                // The box belongs to the UI thread, so it is closed through Invoke rather than
                // directly from the worker.
                waitForTokenMessage.Invoke(new Action(() => waitForTokenMessage.Close()));
            }
        }

        /// <summary>
        /// sender is the listener's HttpListenerRequest, and the token fields come from its query
        /// string. Expiration is now plus expires_in, so 3600 gives one hour. A missing or
        /// non-numeric expires_in makes Int32.Parse throw. The token is saved through admin only
        /// when access_token is non-empty. Afterwards the box is closed, the worker's wait is
        /// cancelled, and the token is tested with an offices request.
        /// </summary>
        static void receiveToken(object sender, EventArgs e, string phone_number, IForm form)
        {

            HttpListenerRequest req = (HttpListenerRequest)sender;
            if(req.QueryString["access_token"] != null)
            {
                VSPConnection.token = new VSP_Auth_Token();
                VSPConnection.token.phone_number = phone_number;
                VSPConnection.token.token_type = req.QueryString["token_type"];
                VSPConnection.token.access_token = req.QueryString["access_token"];
                VSPConnection.token.refresh_token = req.QueryString["refresh_token"];
                VSPConnection.token.id_token = req.QueryString["id_token"];
                VSPConnection.token.expires_in = Int32.Parse(req.QueryString["expires_in"]);
                // This path uses the full lifetime, while refreshToken subtracts 100 seconds.
                VSPConnection.token.expiration = DateTime.Now.AddSeconds(VSPConnection.token.expires_in);

                if (!String.IsNullOrEmpty(VSPConnection.token.access_token))
                    VSPConnection.admin.VSP_UpdateClientToken(VSPConnection.token);
            }

            if (waitForTokenMessage != null)
            {
                waitForTokenMessage.DialogResult = DialogResult.None;
                waitForTokenMessage.rVal = -1;
                waitForTokenMessage.Invoke(new Action(() => waitForTokenMessage.Close()));
            }
            if(cts != null)
                cts.Cancel();
            if(form != null)
                form.normetoBringToFront();

            VSPConnection.testToken(phone_number, form);
        }


        /// <summary>
        /// If the offices request fails with Eyefinity's 404 Not Found body, the token is taken to
        /// belong to another office: it is deleted from the store and from memory, and the user is
        /// told. Any other error is rethrown.
        /// </summary>
        private static void testToken(string phone_number, IForm form)
        {
            try
            {
                NORMETOWebRequest.getOffices(phone_number, form);
            }
            catch (Exception ex)
            {
                if(ex.Message.Contains("{\"error\":\"404\",\"description\":\"Not Found"))
                {
                    deleteToken(phone_number);
                    Logger.MessageBoxShow("There was an error with your token.  It might be for the incorrect doctor.  Please remove your browser cache on your web browser and try again.  Office ID ["+phone_number+"]");
                }
                else
                    throw;
            }
        }

        /// <summary>
        /// Does nothing when no refresh token is cached. Otherwise it posts a form-encoded
        /// refresh_token grant. Either of the two exact rejection replies starts a browser login;
        /// any other reply is parsed as the new token, given the office's phone number and saved.
        /// </summary>
        private static void refreshToken(string phone_number, IForm form)
        {
            if (token == null || String.IsNullOrEmpty(token.refresh_token))
                return;

            StringBuilder sb = new StringBuilder();
            sb.Append("grant_type=refresh_token");
            sb.Append("&client_id=").Append(Uri.EscapeDataString(VSPConnection.devClientID));
            sb.Append("&refresh_token=").Append(Uri.EscapeDataString(token.refresh_token));

            string[][] headers = { new string[] { "cache-control", "no-cache" } };
            string endpoint =  oAuthUrl();
            // The logged body leaves out the refresh token.
            logMesg(IAdmin.VSPLogType.auth, "grant_type=refresh_token&client_id=" + Uri.EscapeDataString(VSPConnection.devClientID), endpoint, "POST", headers);

            string resp = Utilities.sendWebData(
                endpoint,
                "POST", 
                sb.ToString(), 
                "application/x-www-form-urlencoded; charset=UTF-8", 
                null, 
                headers,
                true
            ); 

            // Replies that contain token fields are logged only as a placeholder, so the token
            // values stay out of the logs.
            logResp(IAdmin.VSPLogType.auth, resp != null && (resp.Contains("access_token") || resp.Contains("refresh_token")) ? "[token received]" : resp, endpoint, "POST");

            if (resp.Equals("The remote server returned an error: (400) Bad Request.")
                || resp.Equals("{\"error_description\":\"unknown, invalid, or expired refresh token\",\"error\":\"invalid_grant\"}"))
            {
                requestToken(phone_number, form);
            }
            else
            {
                //return updated token
                try
                {
                    token = Utilities.json2obj<VSP_Auth_Token>(resp);
                    // Expiration is set 100 seconds early: an expires_in of 3600 gives an
                    // expiration 3500 seconds from now.
                    token.expiration = DateTime.Now.AddSeconds(token.expires_in - 100);
                    token.phone_number = phone_number;
                    admin.VSP_UpdateClientToken(token);
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Clears both the stored copy and the cache, so the next request has to obtain a token
        /// again.
        /// </summary>
        private static void deleteToken(string phone_number)
        {
            admin.VSP_RemoveToken(phone_number);
            token = null;
        }

        private static void SendToWebsite(string redirectUrl, string practiceid, bool testing)
        {


            // The local redirect address and the office id are URL-encoded as query values for the
            // token web page.
            string url = gartelixVspAuthURL + "?redirect=" + HttpUtility.UrlEncode(redirectUrl) + "&practice=" + HttpUtility.UrlEncode(practiceid);

            //if not using the test env but RALNEDOR has testing var set to true, so user can test in production but use it to get a token
            if (testing)
            {
                url += "&sandbox=1";
                Logger.Write("TESTING SANDBOX TESTING SANDBOX.  Using test URL for token. "+ url);
            }

            Logger.Write("Sending to web for token. " + url);
            //open this url in default browser
            Process.Start(url);
        }

        #endregion
        #region HTTP VSP Sends
        /// <summary>
        /// Get from Eyefinity
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="form"></param>
        /// <param name="phoneID">10 or more digit phone number for the office, currenty only US vallid.</param>
        /// <param name="method"></param>
        /// <param name="endpoint"></param>
        /// <param name="criteria"></param>
        /// <param name="criteriaName"></param>
        /// <returns></returns>
        public static T getVSP<T>(IForm form, string phoneID, string method, string endpoint, string criteria, string criteriaName, bool urlEncrypt = true)
        {
            // Declared outside the try so the catch blocks can inspect the raw reply.
            String resp = String.Empty;
            bool fault = false;
            string[][] respHeaders =null;

            try
            {
                // An empty string replaces null so the Equals call below cannot throw on a null
                // phone number.
                if (String.IsNullOrEmpty(phoneID))
                    phoneID = String.Empty; //to make sure not null

                // A token is fetched only when none is cached, it belongs to another office, or it
                // has expired.
                if (token == null || !phoneID.Equals(token.phone_number) || token.isExpired())
                    VSPConnection.getAccessToken(phoneID, form);
                resp = VSPConnection.sendRequest(endpoint, method, criteria, ref fault, ref respHeaders, criteriaName, token.access_token, "", urlEncrypt);

                if (typeof(T).Equals(typeof(bool)))
                {
                    // Only for a bool T: a body of "OK", in any letter case, becomes true. The
                    // cast goes through object because T is not known to be bool at compile time.
                    if ("OK".Equals(resp, StringComparison.CurrentCultureIgnoreCase))
                        return (T)(object)(true);//dough, but this is what you do when you need to trick C#
                }

                if (!String.IsNullOrEmpty(resp) && (resp.StartsWith("{") || resp.StartsWith("[")))
                {
                    try
                    {
                        T ret = Utilities.json2obj<T>(resp);

                        // When the web layer reports a fault, the same body is also read as a
                        // VSP_Error and stored by reflection in the result's public FaultException
                        // field.
                        if (fault
                            && !typeof(T).IsArray
                            && typeof(T).GetMember("FaultException") != null)
                        {
                            VSP_Error err = Utilities.json2obj<VSP_Error>(resp);
                            typeof(T).GetField("FaultException").SetValue(ret, err);
                        }


                        return ret;

                    }
                    catch (ApplicationException dex)
                    {
                        // A JSON error that mentions the VSP_ErrorDetails[] array means the
                        // details came as a single object, the downstream-error shape. It is
                        // re-parsed to get the message id for the user.
                        if(dex.Message.Contains("VSP_ErrorDetails[]' because the type requires a JSON array"))
                        {
                            VSP_Downstream_Error dserr = Utilities.json2obj<VSP_Downstream_Error>(resp);
                            throw new ApplicationException("Eyefinity had an error on their servers and passed the message to you.  GarteLix support can not fix this error.  Please send a message to \"customercare@eyefinity.com\" stating that you got a DOWNSTREAM error and include this message ID code \"" + dserr.details.msgId + "\".  Eyefinity usually has a fix in 2-3 business days once they have been notified that they have a problem.");

                        }
                        throw;
                    }
                }
                else
                {
                    throw new ApplicationException(resp);
                }
            }
            catch (OutOfMemoryException mex)
            {
                throw new ApplicationException("This computer ran out of RAM memory downloading information from Eyefinity.  Please closing other programs, especially web browsers, and try again.  Alternately, you can try to download from Eyefinity on another computer that has more RAM.");
            }
            catch (ApplicationException aex)
            {
                // The longer "to perform any operation" text is checked first, because the shorter
                // "Token not authorized" test below would also match it.
                if (aex.Message.Contains("Token not authorized to perform any operation"))
                {
                    throw new ApplicationException("This office is not correctly setup to use the CHW from Eyefinity.  Call Eyefinity support to have Clearing House Web (CHW) added to your EFAN.");
                }
                else if (aex.Message.Contains("Token not authorized") || (aex.Message.Contains("401") && aex.Message.Contains("Unauthorized")))
                {
                    //try to fix the problem
                    if (maxloops-- > 0)
                    {
                        VSPConnection.refreshToken(VSPConnection.token.phone_number, form);
                        return VSPConnection.getVSP<T>(form, phoneID, method, endpoint, criteria, criteriaName, urlEncrypt);
                    }
                    else
                    {
                        try
                        {
                            string phnumber = VSPConnection.token.phone_number;
                            VSPConnection.deleteToken(phnumber);
                            VSPConnection.getAccessToken(phnumber, form);
                            return VSPConnection.getVSP<T>(form, phoneID, method, endpoint, criteria, criteriaName, urlEncrypt);
                        }
                        catch (ApplicationException iex)
                        {
                            if (NoTokenUser.Equals(iex.Message))
                            {
                                throw new ApplicationException(NoShowMessage);
                            }
                            else
                                throw iex;
                        }
                    }
                }
                else if (!String.IsNullOrEmpty(resp) && resp.StartsWith("{"))
                {
                    // Builds "For <endpoint>", a line break, then "Eyefinity says: " and one
                    // "code: description" line per error detail. If the body does not parse, the
                    // raw body is appended instead.
                    StringBuilder sb = new StringBuilder("For ")
                        .AppendLine(endpoint)
                        .Append(EyefinitySays);
                    VSP_Error respException;
                    try
                    {
                        respException = Utilities.json2obj<VSP_Error>(resp);
                        if (respException.error.Equals("404") && respException.description.StartsWith("Not Found"))
                            throw;
                        foreach (VSP_ErrorDetails det in respException.details)
                            sb.Append(det.code).Append(": ").AppendLine(det.description);
                    }
                    catch (ApplicationException)
                    {
                        sb.AppendLine(resp);
                        respException = new VSP_Error();
                        respException.description = resp;
                    }
                   
                    // After the message box the caller gets default(T), null for reference types,
                    // and not an exception.
                    MessageBox.Show(sb.ToString());
                    T ret = default(T);
                    if (!typeof(T).IsArray
                        && typeof(T).GetProperty("FaultException") != null)
                    {
                        typeof(T).GetProperty("FaultException").SetValue(ret, respException);
                        return ret;
                    }
                    else
                        return ret;
                }
                else if (!String.IsNullOrEmpty(aex.Message) && aex.Message.StartsWith("{"))
                {
                    VSP_Error respException = Utilities.json2obj<VSP_Error>(aex.Message);
                    StringBuilder sb = new StringBuilder(EyefinitySays);
                    foreach (VSP_ErrorDetails det in respException.details)
                        sb.Append(det.code).Append(": ").AppendLine(det.description);
                    MessageBox.Show(sb.ToString());
                    T ret = default(T);
                    if (!typeof(T).IsArray
                        && typeof(T).GetProperty("FaultException") != null)
                    {
                        typeof(T).GetProperty("FaultException").SetValue(ret, respException);
                        return ret;
                    }
                    else
                        return ret;
                }
                else if(NoTokenUser.Equals(aex.Message))
                {
                    throw new ApplicationException(NoShowMessage);
                }
                else
                {
                    // Any other message gets the Eyefinity prefix.
                    throw new ApplicationException(VSPConnection.formatMessage(aex.Message));
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Messages starting with RALNEDOR are returned as they are; all others get the prefix, so
        /// "timeout" becomes "Eyefinity says: timeout".
        /// </summary>
        public static string formatMessage(string exmessage)
        {
            if (exmessage.StartsWith("RALNEDOR"))
                return exmessage;
            else
                return VSPConnection.EyefinitySays + exmessage;
        }


        /// <summary>
        /// The list type decides paging. Manufacturers follow the next.href link and merge each
        /// page's "manufacturers" array. The listed lens and contact-lens types merge their "items"
        /// arrays. Any other type is fetched in one request without paging. Requests go to the API
        /// root rather than the clearinghouse path, and the merged JSON is parsed as List&lt;T&gt;.
        /// </summary>
        public static List<T> getVSPCatalog<T>(BackgroundWorker bw, IForm form, string phoneID, string method, NORMETOWebRequest.DownloadListType listType, string criteria)
        {
            string resp = String.Empty;
            try
            {
                bool fault = false;
                bool hasPagination = false;
                string[][] respHeaders = null;
                string[] traverseUrlPath = null;
                string mergeProperty = null;

                //Set up the client, endpoint, track fault
                switch (listType)
                {
                    case NORMETOWebRequest.DownloadListType.ContactLensManufacturers:
                        hasPagination = true;
                        traverseUrlPath = new String[] { "next", "href" };
                        mergeProperty = "manufacturers";
                        break;
                    case NORMETOWebRequest.DownloadListType.ContactLensModality:
                    case NORMETOWebRequest.DownloadListType.ContactLensMaterial:
                    case NORMETOWebRequest.DownloadListType.ContactLensServices:
                    case NORMETOWebRequest.DownloadListType.ContactLensReasons:
                    case NORMETOWebRequest.DownloadListType.LensStyle:
                    case NORMETOWebRequest.DownloadListType.AntiReflectiveCoatingOptions:
                    case NORMETOWebRequest.DownloadListType.VisionType:
                    case NORMETOWebRequest.DownloadListType.LensMaterial:
                    case NORMETOWebRequest.DownloadListType.ScratchCoatingOptions:
                    case NORMETOWebRequest.DownloadListType.MirrorSkiCoatingOptions:
                    case NORMETOWebRequest.DownloadListType.GlassCoatingOptions:
                    case NORMETOWebRequest.DownloadListType.UVCoatingOptions:
                    case NORMETOWebRequest.DownloadListType.Tint:
                    case NORMETOWebRequest.DownloadListType.LensTintType:
                    case NORMETOWebRequest.DownloadListType.LensEdge:
                    case NORMETOWebRequest.DownloadListType.LensBevel:


                        //config
                        hasPagination = true;

                        //traverse
                        traverseUrlPath = new String[] { "next", "href" };
                        mergeProperty = "items";

                        break;
                }

                // The endpoint path comes from MeldeVo.GetEnumDescription for the list type.
                string endpoint  = MeldeVo.GetEnumDescription(listType);

                if (token == null || !phoneID.Equals(token.phone_number) || token.isExpired())
                    VSPConnection.getAccessToken(phoneID, form);

                resp = VSPConnection.sendRequest(bw, endpoint, method, criteria, ref fault, ref respHeaders, String.Empty, token.access_token, VSPConnection.requestCatalogUrl(),true, hasPagination, traverseUrlPath, mergeProperty);

                if (!String.IsNullOrEmpty(resp) && (resp.StartsWith("{") || resp.StartsWith("[")))
                {
                    List<T> ret = Utilities.json2obj<List<T>>(resp);

                    return ret;
                }
                else
                {
                    throw new ApplicationException(resp);
                }
            }
            catch (OutOfMemoryException mex)
            {
                throw new ApplicationException("This computer ran out of RAM memory downloading information from Eyefinity.  Please closing other programs, especially web browsers, and try again.  Alternately, you can try to download from Eyefinity on another computer that has more RAM.");
            }
            catch (ApplicationException aex)
            {
                // Unlike getVSP, this error mapping always throws: it never shows a message box,
                // retries on an unauthorized reply, or returns a default value.
                if(!String.IsNullOrEmpty(resp) && aex.Message.StartsWith("Error decoding JSON"))
                    throw new ApplicationException(formatMessage(resp));
                if (!String.IsNullOrEmpty(resp) && resp.StartsWith("Error reading JObject from JsonReader"))
                    throw new ApplicationException(formatMessage(aex.Message));
                else if (!String.IsNullOrEmpty(resp) && resp.StartsWith("{"))
                {
                    VSP_Error respException = Utilities.json2obj<VSP_Error>(resp);
                    StringBuilder sb = new StringBuilder(EyefinitySays);
                    foreach (VSP_ErrorDetails det in respException.details)
                        sb.Append(det.code).Append(": ").AppendLine(det.description);
                    throw new ApplicationException(sb.ToString());
                }
                else if (!String.IsNullOrEmpty(aex.Message) && aex.Message.StartsWith("{"))
                {
                    VSP_Error respException = Utilities.json2obj<VSP_Error>(aex.Message);
                    StringBuilder sb = new StringBuilder(EyefinitySays);
                    foreach (VSP_ErrorDetails det in respException.details)
                        sb.Append(det.code).Append(": ").AppendLine(det.description);
                    throw new ApplicationException(sb.ToString());
                }
                else if (NoTokenUser.Equals(aex.Message))
                {
                    throw new ApplicationException(NoShowMessage);
                }
                else
                {
                    throw new ApplicationException(VSPConnection.formatMessage(aex.Message));
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public static VSP_Provider getTestProvider()
        {
            VSP_Provider prov = new VSP_Provider();

            return prov;
        }

        #endregion
       
        #region Global Services
        /// <summary>
        /// Delegates with no worker and with paging forced off, so the traversal arguments passed
        /// here have no effect.
        /// </summary>
        public static string sendRequest(string endpoint, string method, string data, ref bool fault,ref string[][] responseHeaders, string contentType = "application/json; charset=UTF-8", string token = null, string host="", bool urlEncrypt=true, bool pageTraversal = false, string[] traverseUrlPath =null, string mergeProperty="")
        {
            return VSPConnection.sendRequest(null, endpoint, method, data, ref fault,ref responseHeaders, contentType, token, host, urlEncrypt, false, null, "");
        }
        /// <summary>
        /// An empty host falls back to the clearinghouse base. A bearer Authorization header is
        /// added when a token is given, and the request is logged before it is sent. Paged requests
        /// return the merged property as JSON text; plain requests return the body or the web
        /// layer's error text. The error texts are mapped to exceptions: 403 includes the method
        /// and URL, and 401 becomes "Token not authorized", which getVSP retries on.
        /// </summary>
        public static string sendRequest(BackgroundWorker bw, string endpoint, string method, string data, ref bool fault,ref string[][] responseHeaders, string contentType="application/json; charset=UTF-8", string token=null, string host="", bool urlEncrypt=true, bool pageTraversal = false, string[] traverseUrlPath =null, string mergeProperty="")
        {
            if (String.IsNullOrEmpty(host)) 
                host = CHWEB();
			
            String[][] headers = { new String[] { "cache-control", "no-cache" }};
            if(token != null)
                headers = new String[][] { new String[] { "cache-control", "no-cache" }, new String[] { "Authorization", "Bearer " + token } };

            string resp = "";

            VSPConnection.logMesg(IAdmin.VSPLogType.sent, data, host + endpoint, method, headers);
            if (pageTraversal)
            {
                Newtonsoft.Json.Linq.JObject ret = Utilities.sendWebData_TraverseResponse(bw, host + endpoint, method, data, traverseUrlPath, mergeProperty, contentType, token, headers, false);

                // The log entry records only the endpoint, without the host, and the merged JSON
                // of all pages.
                VSPConnection.logResp(IAdmin.VSPLogType.received, ret.ToString(), endpoint, method, responseHeaders);
                resp = ret[mergeProperty].ToString();
            }
            else
            {
                resp = Utilities.sendWebData(host + endpoint, method, data, ref fault, ref responseHeaders, contentType, token, headers, urlEncrypt);
                VSPConnection.logResp(IAdmin.VSPLogType.received, resp, endpoint, method, responseHeaders);
            }
            if (resp.StartsWith("The remote server returned an error: (403) Forbidden."))
                throw new ApplicationException("(403) Forbidden = " + method + ":" + host + endpoint);
            else if (resp.StartsWith("The remote server returned an error: (401) Unauthorized."))//This is thrown by .net when 401 from eyefinity
            {
                throw new ApplicationException("Token not authorized");
            }
            else if (resp.StartsWith("The remote server returned an error: (400) Bad Request."))
            {
                // A 400 counts as an authorization failure when a WWW-Authenticate header says no
                // token was found. When there are no response headers, a bare 400 text with
                // nothing after it also counts.
                if (responseHeaders != null)
                {
                    foreach (string[] head in responseHeaders)
                        if (head != null && head.Length > 1 && head[0].Equals("WWW-Authenticate") && head[1].Contains("Unable to find token in the message"))
                            throw new ApplicationException("Token not authorized");
                }
                else
                {
                    if (resp.Trim().Equals("The remote server returned an error: (400) Bad Request."))
                        throw new ApplicationException("Token not authorized");
                }
                // Otherwise the 55-character prefix and the two characters after it are removed,
                // 57 in all, and the remaining body becomes the exception message.
                throw new ApplicationException(resp.Remove(0,"The remote server returned an error: (400) Bad Request.".Length+2));
            }
            else if (resp.StartsWith("{"))
            {
                // JSON and non-JSON bodies are both returned unchanged; callers decide how to
                // parse them.
                return resp;
            }
            else
                return resp;
        }
        public static void logMesg(IAdmin.VSPLogType lt, string data, string endpoint = "", string method = "", string[][] headers = null)
        {
            log(lt, true, data, endpoint, method, headers);
        }
        public static void logResp(IAdmin.VSPLogType lt, string data, string endpoint = "", string method = "", string[][] headers = null)
        {
            log(lt, false, data, endpoint, method, headers);
        }
        
        /// <summary>
        /// Writes each exchange to the local log file and, for most endpoints, to admin's log.
        /// Authorization and X-Auth-Token headers are filtered out first. Fields are joined with
        /// ':' as headers, method, endpoint, data for outgoing entries and method, endpoint,
        /// headers, data for replies.
        /// </summary>
        public static void log(IAdmin.VSPLogType lt, bool outgoing, string data, string endpoint = "", string method = "", string[][] headers = null)
        {
            // This local flag is always true, so every call writes.
            bool log = true;
            string base_dir = AppDomain.CurrentDomain.BaseDirectory;
            if (log)
            {
                string headersJson = String.Empty;

                if (headers != null)
                {
                    List<string[]> headersIgnored = new List<string[]>();
                    foreach (string[] h in headers)
                        if (h != null && h.Length > 1 && !String.IsNullOrEmpty(h[0]) && !h[0].Equals("Authorization") && !h[0].Equals("X-Auth-Token"))
                            headersIgnored.Add(h);
                    if (headersIgnored.Count > 0 && headersIgnored[0].Length > 0)
                        headersJson = Utilities.obj2json(headersIgnored.ToArray());
                }
                // A new logger is created on each call for the log file under the application base
                // directory.
                logVSPTransaction transaction = new logVSPTransaction(base_dir + logFileName); 
                if(outgoing)
                    transaction.saveMessage(String.Join(":", new string[] { headersJson, method, endpoint, data }));
                else
                    transaction.saveResponse(String.Join(":", new string[] { method, endpoint, headersJson, data }));


                //to log on EFAN Admin page, don't log catalog downloads as they dramatically increase the size and speed of the efan page lags on load
                if (headers != null)
                {
                    // The admin log keeps only the txid and Date headers. If neither is present,
                    // headersJson keeps the value from the first filter.
                    List<string[]> headersIgnored = new List<string[]>();
                    foreach (string[] h in headers)
                        if (h != null && h.Length > 1 && !String.IsNullOrEmpty(h[0]) && !h[0].Equals("Authorization") && !h[0].Equals("X-Auth-Token"))
                            if (h[0].Equals("txid") || h[0].Equals("Date"))
                                headersIgnored.Add(h);
                    if (headersIgnored.Count > 0 && headersIgnored[0].Length > 0)
                        headersJson = Utilities.obj2json(headersIgnored.ToArray());
                }
                // Entries without an endpoint and catalog lens downloads are left out of the admin
                // log.
                if (!String.IsNullOrEmpty(endpoint) && !endpoint.Contains("/cataloglens"))
                    if (outgoing)
                        admin.addVSPLog(lt, String.Join(":", new string[] { headersJson, method, endpoint, data }));
                    else
                        admin.addVSPLog(lt, String.Join(":", new string[] { method, endpoint, headersJson, data }));

            }
        }
        #endregion

    }
}
