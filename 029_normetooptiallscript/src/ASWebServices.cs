/*
 * Wraps two web-service proxies, eRxNowRegSrv for registration and PartnerSvc for patient, script,
 * task and CCD calls, together with SAML single sign-on, all in one class configured from the
 * constructor's URLs and partner credentials. Each proxy is created on first use and then cached,
 * so later calls reuse the same URL and, for PartnerSvc, the same AuthHeader. Sign-on builds a
 * ComponentSpace SAML assertion with CreateAssertion and adds one attribute statement per
 * CreateAttribute call. It then signs the response with an RSA key from an embedded certificate
 * and either posts it directly (getUserGUID) or hands an auto-submitting HTML form to ASBrowser2
 * (SSO, registerUserSSO). Most service replies are folded into results objects: a pass flag plus
 * text that holds either the wanted value or an error message.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Web;
using System.Reflection;
using System.Collections.Generic;
using ComponentSpace.SAML;
using ComponentSpace.SAML.Assertions;
using ComponentSpace.SAML.Protocol;
using Attribute = ComponentSpace.SAML.Assertions.Attribute;
using SamlResponse = ComponentSpace.SAML.Protocol.Response;

namespace normeto.opti.allscript
{
    /// <summary>
    /// Keeps no per-call state besides the two cached proxies. The partner ID, credentials and URLs
    /// are fixed at construction, so one instance serves one partner configuration.
    /// </summary>
    public class ASWebServices
    {
        /// <summary>
        /// Password for the embedded certificate in cert; only getUserGUID uses it, to open the
        /// private key.
        /// </summary>
        string certPass;
        /// <summary>
        /// Set only by the constructor. When true, getPartsrv authenticates with fixed demo
        /// credentials instead of username and password.
        /// </summary>
        bool demo = false;
        /// <summary>
        /// Partner-service login that getPartsrv puts into the AuthHeader outside demo mode.
        /// Parameters with the same names in linkSiteToPartner and getCcdFiles shadow these fields.
        /// </summary>
        string username, password;

        // Operations for User GUID request
        const int OPERATION_SITEGUID = 1;
        const int OPERATION_USERGUID = 16;
        const int OPERATION_USERNAME = 32;
        const int OPERATION_PATIENTGUID = 256;
        /// <summary>
        /// The operation codes are distinct powers of two, so they combine by addition: 16 + 256 =
        /// 272 requests user and patient context in one SSO call.
        /// </summary>
        const int OPERATION_Context = OPERATION_USERGUID + OPERATION_PATIENTGUID;
        const int OPERATION_PATIENT_SNAPSHOT = 65536;
        const int OPERATION_PATIENT_ELIG = 131072;
        const int OPERATION_HL7_ADT = 1048576;
        const int OPERATION_USER_REG = 2097152;

        /// <summary>
        /// Null until getRegsrv first runs.
        /// </summary>
        private eRxNowRegSrv _regsrv = null;
        /// <summary>
        /// Built by getPartsrv together with its AuthHeader. Once built, the header is never
        /// rebuilt, so credentials chosen then stay fixed.
        /// </summary>
        private PartnerSvc _partsrv = null;
        /// <summary>
        /// Issuer used for assertions built in SSO; getUserGUID uses the certificate's issuer
        /// instead.
        /// </summary>
        private string srcSite = "www.practice-suite.example";
        /// <summary>
        /// Certificate bytes from the project resources. getUserGUID opens them with certPass to
        /// sign the user-GUID lookup.
        /// </summary>
        private byte[] cert = Properties.Resources.gartelixgodaddy;
        /// <summary>
        /// The constructor always replaces this value and the next three with its arguments.
        /// </summary>
        private string regsrvURL = "http://eprescriberegistrationint.allscripts.com/regws/erxnowregsrv.asmx";
        private string parnersrvURL = "http://eprescribeint.allscripts.com/partnerservices/partnersvc.asmx";
        private string partid = "<partner-id>";
        /// <summary>
        /// Target of the SAML posts from getUserGUID and SSO. Its prefix also decides demo mode in
        /// the constructor.
        /// </summary>
        private string ssoPage = "";
        /// <summary>
        /// Only stores arguments; nothing touches the network until a proxy is first requested.
        /// Because demo is derived from ssoURL, the SSO URL also decides which credentials go into
        /// the partner AuthHeader.
        /// </summary>
        public ASWebServices(string rootDir, string regURL, string partURL, string ssoURL, string _partid,
            string password, string username, string certPass)
        {
            // An SSO URL starting with this prefix turns on demo mode; any other URL keeps the
            // supplied credentials.
            if (ssoURL.StartsWith("https://eprescribeqa"))
                demo = true;
            regsrvURL = regURL;
            parnersrvURL = partURL;
            partid = _partid;
            ssoPage = ssoURL;
            this.certPass = certPass;
            this.username = username;
            this.password = password;
        }

        /// <summary>
        /// Creates the registration proxy on the first call and returns that same instance on every
        /// later call.
        /// </summary>
        public eRxNowRegSrv getRegsrv()
        {
            if (_regsrv == null)
            {
                _regsrv = new eRxNowRegSrv();
                _regsrv.Url = regsrvURL;
            }

            return _regsrv;
        }

        /// <summary>
        /// On the first call builds the PartnerSvc proxy and its AuthHeader. Every later call
        /// returns the cached instance, so the credentials picked here last for the object's
        /// lifetime.
        /// </summary>
        public PartnerSvc getPartsrv()
        {
            if (_partsrv == null)
            {
                _partsrv = new PartnerSvc();
                _partsrv.Url = parnersrvURL;

                AuthHeader ah = new AuthHeader();
                ah.PartnerID = partid;
                // Demo mode sends fixed test credentials; otherwise the constructor's username and
                // password are sent.
                if (demo)
                {
                    ah.UserName = "<demo-username>";
                    ah.Password = "<demo-password>";
                }
                else
                {
                    ah.Password = password;
                    ah.UserName = username;
                }
                _partsrv.AuthHeaderValue = ah;
            }

            return _partsrv;
        }

        /// <summary>
        /// Links a user to this partner using the login passed in, not the constructor's fields. On
        /// success the result carries the returned User, with its UserGUID as text. A non-success
        /// status gives the text from getBadResults. Any exception, network failures included,
        /// becomes a failed result whose text is "Error: " plus the exception's full ToString.
        /// </summary>
        public resultsUser linkSiteToPartner(String username, String password)
        {
            try
            {
                PartnerSvc p = getPartsrv();
                LinkPartnerUserNameRequest req = new LinkPartnerUserNameRequest();
                req.PartnerID = partid;
                req.Password = password;
                req.UserName = username;
                Response resp = p.LinkPartnerUserName(req);
                if (resp.Status == ResponseStatus.SUCCESS)
                {
                    return new resultsUser(true, resp.User, resp.User.UserGUID);
                }
                else
                {
                    // getBadResults always sets pass to false, so this result is always a failure
                    // that carries the message.
                    results protoRes = getBadResults(resp);
                    return new resultsUser(protoRes.pass, null, protoRes.text);
                }
            }
            catch (Exception e)
            {
                return new resultsUser(false, null, "Error: " + e);
            }
        }

        /// <summary>
        /// Returns the patient's GUID as text on success. Unlike most wrappers here it has no try
        /// block, so proxy and network exceptions reach the caller.
        /// </summary>
        public results getPatient(PatientID pid)
        {
            PartnerSvc p = getPartsrv();
            Response resp = p.GetPatient(pid);
            if (resp.Status == ResponseStatus.SUCCESS)
            {
                return new results(true, resp.Patient.PatientGUID);
            }
            else
            {
                return getBadResults(resp);
            }
        }

        /// <summary>
        /// Turns a non-success Response into a failed results. The text is the status, then " :",
        /// then Message and the Errors messages when present. Example: status CRITICAL_ERROR,
        /// Message "bad id" and no Errors gives "CRITICAL_ERROR :bad id ".
        /// </summary>
        private results getBadResults(Response resp)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(resp.Status.ToString() + " :");
            if (resp.Message != null)
                sb.Append(resp.Message + " ");
            if (resp.Errors != null)
                sb.Append(resp.Errors.Messages);
            return new results(false, sb.ToString());

        }
        /// <summary>
        /// Returns the whole Patient object. A null reply, or a successful reply with no patient,
        /// gives pass false and empty text. A patient in a SUCCESS or CRITICAL_ERROR reply gives
        /// pass true with that patient. The not-found message below gives pass false and empty
        /// text. Any other failure gives pass true, a null patient and formatted status text. A
        /// WebException shows a message box and returns null; other exceptions propagate.
        /// </summary>
        public resultsPat getPatientObj(PatientID pid)
        {
            PartnerSvc p = getPartsrv();
            try
            {
                Response resp = p.GetPatient(pid);
                if (resp == null)
                    return new resultsPat(false, null, "");
                if (resp.Status == ResponseStatus.SUCCESS)
                {
                    if (resp.Patient != null)
                        return new resultsPat(true, resp.Patient, "");
                    else
                        return new resultsPat(false, null, "");
                }
                else if (resp.Status == ResponseStatus.CRITICAL_ERROR)
                {
                    // A critical-error reply still counts when it carries a patient. Without one,
                    // it falls through to the error text below.
                    if (resp.Patient != null)
                        return new resultsPat(true, resp.Patient, "");
                }

                StringBuilder sb = new StringBuilder();
                sb.Append(resp.Status.ToString() + " :");
                if (resp.Message != null)
                {
                    // This exact message means no patient matched. It is reported like an empty
                    // reply, not as error text.
                    if (resp.Message.Equals("PatientMRN and LicenseID not found"))
                        return new resultsPat(false, null, "");
                    else
                        sb.Append(resp.Message + " ");
                }
                if (resp.Errors != null)
                    sb.Append(resp.Errors.Messages);

                // The text is built the same way as in getBadResults, but here pass is true and
                // the patient is null.
                return new resultsPat(true, null, sb.ToString());
            }
            catch (WebException e) { 
                MessageBox.Show("Error occurred connecting to E-Prescribe service. " + e); 
                return null; }
        }

        /// <summary>
        /// Saves the patient through PartnerSvc. Success returns empty text, a bad status returns
        /// the getBadResults message, and any exception returns its Message.
        /// </summary>
        public results savePatient(Patient p)
        {
            try
            {
                PartnerSvc par = getPartsrv();
                Response resp = par.SavePatient(p);
                if (resp.Status == ResponseStatus.SUCCESS)
                {
                    return new results(true, "");
                }
                else
                {
                    return getBadResults(resp);
                }
            }
            catch (Exception e) { return new results(false, e.Message); }
        }

        /// <summary>
        /// Reports only the Success flag of the pending-scripts query. lisc must be a GUID string:
        /// a malformed one makes the Guid constructor throw, and nothing here catches it.
        /// </summary>
        public bool getPendingScripts(string lisc)
        {
            PartnerSvc par = getPartsrv();
            GetPendingScriptsRequest req = new GetPendingScriptsRequest();
            req.LicenseID = new Guid(lisc);
            GetPendingScriptsResponse resp = par.GetPendingScripts(req);
            return resp.Success;
        }

        /// <summary>
        /// Same pattern as savePatient, but through the CCD save operation.
        /// </summary>
        public results savePatientCCD(Patient p)
        {
            try
            {
                PartnerSvc par = getPartsrv();
                Response resp = par.SavePatientCCD(p);
                if (resp.Status == ResponseStatus.SUCCESS)
                {
                    return new results(true, "");
                }
                else
                {
                    return getBadResults(resp);
                }
            }
            catch (Exception e) { return new results(false, e.Message); }
        }

        /// <summary>
        /// Registers a user by writing a user-registration-request XML document and passing it to
        /// AddUser on the registration service. The partner ID comes from the instance, and each
        /// bool becomes "Y" or "N". The reply is parsed as XML: the first user-guid element's text
        /// is returned as a pass, otherwise the whole reply is returned as a failure. Parse errors
        /// and service exceptions are not caught.
        /// </summary>
        public results createUser(String lisc, String username, String password,
            String title, String last, String first, String mi, String email, String npi,
            String dea, String dea_exp, String state_lisc, String state_issue, String state_exp,
            bool dea_s2, bool dea_s3, bool dea_s4, bool dea_s5, bool admin_rights,
              bool provider_rights, bool physician_unsuper, bool physician_super, bool prescribe_rights)
        {
            // The XmlTextWriter writes through the StreamWriter into the MemoryStream.
            // XmlTextWriter escapes element text itself, so the values need no escaping here.
            MemoryStream ms = new MemoryStream();
            TextWriter tw = new StreamWriter(ms);
            XmlTextWriter writer = new XmlTextWriter(tw);

            // Write XML File
            writer.WriteStartDocument();
            writer.WriteStartElement("user-registration-request");
            writer.WriteElementString("partner-id", partid);
            writer.WriteElementString("license-id", lisc);
            writer.WriteElementString("user-name", username);
            writer.WriteElementString("password", password);
            writer.WriteElementString("title", title);
            writer.WriteElementString("last-name", last);
            writer.WriteElementString("first-name", first);
            writer.WriteElementString("mi", mi);
            writer.WriteElementString("email", email);
            writer.WriteElementString("npi", npi);
            writer.WriteElementString("dea", dea);
            writer.WriteElementString("dea-expire-date", dea_exp);
            writer.WriteElementString("state-license-number", state_lisc);
            writer.WriteElementString("issuing-state", state_issue);
            writer.WriteElementString("state-license-expire-date", state_exp);
            writer.WriteElementString("dea-schedule-2", dea_s2 ? "Y" : "N");
            writer.WriteElementString("dea-schedule-3", dea_s3 ? "Y" : "N");
            writer.WriteElementString("dea-schedule-4", dea_s4 ? "Y" : "N");
            writer.WriteElementString("dea-schedule-5", dea_s5 ? "Y" : "N");
            writer.WriteElementString("admin-rights", admin_rights ? "Y" : "N");
            writer.WriteElementString("provider-rights", provider_rights ? "Y" : "N");
            writer.WriteElementString("physician-assistant-unsupervised-rights", physician_unsuper ? "Y" : "N");
            writer.WriteElementString("physician-assistant-supervised-rights", physician_super ? "Y" : "N");
            writer.WriteElementString("prescribe-on-behalf-rights", prescribe_rights ? "Y" : "N");
            writer.WriteEndElement();
            writer.WriteEndDocument();
            // Closing the StreamWriter flushes the buffered XML into ms. MemoryStream.ToArray
            // still works after the stream is closed, which the call below relies on.
            tw.Close();
            ms.Close();

            eRxNowRegSrv reg = getRegsrv();
            String resp = reg.AddUser(Encoding.ASCII.GetString(ms.ToArray()));
            XmlDocument xmlResp = new XmlDocument();
            xmlResp.LoadXml(resp);
            // GetElementsByTagName searches the whole reply, so user-guid is found at any depth.
            XmlNodeList guidNodes = xmlResp.GetElementsByTagName("user-guid");
            if (guidNodes.Count == 0)
                return new results(false, resp);
            else
                return new results(true, guidNodes[0].InnerText);
        }

        /// <summary>
        /// Writes the same registration fields as createUser, but inside a Message envelope with a
        /// Header and Body/XMLMessage. The bytes are base64-encoded and sent to ASBrowser2 as an
        /// auto-submitting HTML form aimed at userURL. A passing result with empty text is returned
        /// once the browser object is created; no server reply is read here.
        /// </summary>
        public results registerUserSSO(String userURL, string lisc,
   String username, String password,
   String title, String last, String first, String mi, String email, String npi,
   String dea, String dea_exp, String state_lisc, String state_issue, String state_exp,
   bool dea_s2, bool dea_s3, bool dea_s4, bool dea_s5, bool admin_rights,
     bool provider_rights, bool physician_unsuper, bool physician_super, bool prescribe_rightsnorev,
     bool prescribe_rightssomerev, bool prescribe_rightsallrev, bool prescribe_staff)
                {
            MemoryStream ms = new MemoryStream();
            TextWriter tw = new StreamWriter(ms);
            XmlTextWriter writer = new XmlTextWriter(tw);

            // Write XML File
            writer.WriteStartDocument();
            writer.WriteStartElement("Message");
            writer.WriteStartElement("Header");
            // Fixed header values; this method does not vary them per request.
            writer.WriteElementString("From", "partner-guid.partner@allscripts.com");
            writer.WriteElementString("To", "erxnow.erxnow@allscripts.com");
            writer.WriteElementString("MessageID", "12323");
            writer.WriteElementString("TestMessage", "N");
            writer.WriteElementString("Version", "1.0.0");
            writer.WriteEndElement();
			writer.WriteStartElement("Body");
            writer.WriteStartElement("XMLMessage");

            writer.WriteStartElement("user-registration-request");
            writer.WriteElementString("partner-id", partid);
            writer.WriteElementString("license-id", lisc);
            writer.WriteElementString("user-name", username);
            writer.WriteElementString("password", password);
            writer.WriteElementString("title", title);
            writer.WriteElementString("last-name", last);
            writer.WriteElementString("first-name", first);
            writer.WriteElementString("mi", mi);
            writer.WriteElementString("email", email);
            writer.WriteElementString("npi", npi);
            writer.WriteElementString("dea", dea);
            writer.WriteElementString("dea-expire-date", dea_exp);
            writer.WriteElementString("state-license-number", state_lisc);
            writer.WriteElementString("issuing-state", state_issue);
            writer.WriteElementString("state-license-expire-date", state_exp);
            writer.WriteElementString("dea-schedule-2", dea_s2 ? "Y" : "N");
            writer.WriteElementString("dea-schedule-3", dea_s3 ? "Y" : "N");
            writer.WriteElementString("dea-schedule-4", dea_s4 ? "Y" : "N");
            writer.WriteElementString("dea-schedule-5", dea_s5 ? "Y" : "N");
            writer.WriteElementString("admin-rights", admin_rights ? "Y" : "N");
            writer.WriteElementString("provider-rights", provider_rights ? "Y" : "N");
            writer.WriteElementString("physician-assistant-unsupervised-rights", physician_unsuper ? "Y" : "N");
            writer.WriteElementString("physician-assistant-supervised-rights", physician_super ? "Y" : "N");
            // The single prescribe-on-behalf flag is Y when any of the three review-level flags is
            // set. Example: only prescribe_rightssomerev true still writes Y.
            writer.WriteElementString("prescribe-on-behalf-rights", prescribe_rightsallrev || prescribe_rightsnorev ||
                prescribe_rightssomerev ? "Y" : "N");
            writer.WriteEndElement();

            // Closes the envelope in reverse order of opening: XMLMessage, then Body, then
            // Message. Header was closed earlier.
            writer.WriteEndElement();//XMLMessage
            writer.WriteEndElement();//Body
            writer.WriteEndElement();//Message
            writer.WriteEndDocument();
            tw.Close();
            ms.Close();

            // The form posts the base64 registration in a field named RegRequest; see
            // CreateBrowserRegistration.
            string regPost = CreateBrowserRegistration(Convert.ToBase64String(ms.ToArray()), userURL);
            ASBrowser2 verify = new ASBrowser2(regPost, true, null);
            return new results(true, "");
        }

        /// <summary>
        /// Get User GUID given username and password
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public results getUserGUID(string username, string password)
        {
            // Opens the embedded cert with certPass. The private key is used for signing below,
            // and the certificate's Issuer string becomes the assertion's issuer.
            X509Certificate2 cert2 = new X509Certificate2(cert, this.certPass);
            // CreateAssertion must run before any CreateAttribute call, because each one reads the
            // assertion's first authentication statement.
            Assertion assertion = CreateAssertion(cert2.Issuer, username);
            CreateAttribute(ref assertion, "version", "1.0.0");
            CreateAttribute(ref assertion, "operation", OPERATION_USERNAME.ToString()); /* Get User's GUID, nothing else */
            CreateAttribute(ref assertion, "reserved", "0");
            // The password travels as an attribute inside the signed assertion, not as a separate
            // form field.
            CreateAttribute(ref assertion, "password", password);

            SamlResponse samlResponse = new SamlResponse();
            samlResponse.Status = new Status("Success");

            samlResponse.Assertions.Add(assertion);

            // Let's get the response as an XML element.
            XmlElement samlElement = samlResponse.ToXml();

            // The cast needs the certificate's private key to be RSA; any other key type throws
            // InvalidCastException. Signing comes after ToXml because the signature is computed
            // over that XML element.
            RSA key = (RSA)cert2.PrivateKey;
            ResponseSignature.Generate(samlElement, key, cert2);

            // The signed XML is base64-encoded and then URL-encoded, because HttpPost sends it as
            // an application/x-www-form-urlencoded body.
            string postString = "SAMLResponse=" + HttpUtility.UrlEncode(SAML.ToBase64String(samlElement));
            string soapResp = HttpPost(ssoPage, postString, "");
            XmlDocument soapResponse = new XmlDocument();
            soapResponse.LoadXml(soapResp);

            // The reply must be XML, or LoadXml above throws. The first user-guid element anywhere
            // in it is the GUID; if none exists, the raw reply is returned as failure text.
            XmlNodeList userGUIDNodes = soapResponse.GetElementsByTagName("user-guid");
            if (userGUIDNodes.Count == 0)
                return new results(false, soapResp);
            else
                return new results(true, userGUIDNodes[0].InnerText);
        }

        /// <summary>
        /// Retrieve Continuity of Care Document from Allscripts E-Script service.
        /// </summary>
        /// <param name="pid"></param>
        /// <returns></returns>
        public results getCCD(PatientID pid)
        {
            // On success the text is the CCD content itself. On failure it is the service message,
            // and on an exception the exception's message.
            try
            {
                PartnerSvc p = getPartsrv();
                CCDResponse res = p.GetPatientCCD(pid);
                if (res.Status == ResponseStatus.SUCCESS)
                    return new results(true, res.CCD);
                else
                    return new results(false, res.Message);
            }
            catch (Exception e)
            {
                return new results(false, e.Message);
            }
        }

        /// <summary>
        /// Requests the CCD files for an order using the caller's username and password, not the
        /// constructor's.
        /// </summary>
        public void getCcdFiles(String orderId, string username, string password)
        {
            PartnerSvc p = getPartsrv();
            CCDFileResponse ccdresp = p.GetCCDFiles(orderId, username, password);
        }

        /// <summary>
        /// Same request as getPendingScripts, but returns the whole response. A malformed licenseId
        /// throws from the Guid constructor.
        /// </summary>
        public GetPendingScriptsResponse getPendingScripts2(string licenseId)
        {
            PartnerSvc p = getPartsrv();
            GetPendingScriptsRequest req = new GetPendingScriptsRequest();
             req.LicenseID = new Guid(licenseId);

        GetPendingScriptsResponse resp = p.GetPendingScripts(req);
        return resp;
        }


        /// <summary>
        /// Returns scripts that failed since fromDateTimeUtc. The request field is named as UTC, so
        /// callers should pass a UTC DateTime.
        /// </summary>
        public GetFailedScriptsResponse getFailedScripts(string licenseId, DateTime fromDateTimeUtc)
        {
            PartnerSvc p = getPartsrv();

            GetFailedScriptsRequest req = new GetFailedScriptsRequest();
            req.LicenseID = new Guid(licenseId);
            req.FromDateTimeUTC = fromDateTimeUtc;

        GetFailedScriptsResponse resp = p.GetFailedScripts(req);
        return resp;
        }

        /// <summary>
        /// Filters notifications by patient only; every other filter field keeps its default.
        /// </summary>
        public NotificationResponse getNotifications(PatientID patientId)
        {      
            PartnerSvc p = getPartsrv();
            NotificationFilter req = new NotificationFilter();
            req.PatientId = patientId;

        NotificationResponse resp = p.GetNotifications(req);
        return resp;
        }

        /// <summary>
        /// Always includes unreconciled tasks. License and provider IDs go in as plain strings,
        /// unlike the Guid used by the script queries.
        /// </summary>
        public TaskResponse getTasks(string licenseId, string providerId, PatientID patientId)
        {
            PartnerSvc p = getPartsrv();
            TaskFilter req = new TaskFilter();
            req.LicenseID = licenseId;
             req.ProviderID = providerId;
            req.PatientId = patientId;
           req.IncludeUnreconciledTasks = true;
        TaskResponse resp = p.GetTasks(req);
        return resp;
        }

        /// <summary>
        /// Posts form-encoded data and returns the whole response body as a string. The body is
        /// UTF-8 encoded, and ContentLength is set from that byte count before GetRequestStream, as
        /// HttpWebRequest requires. GetResponse throws WebException on HTTP error statuses, and
        /// nothing here catches it.
        /// </summary>
        private string HttpPost(string url, string post, string refer)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.UserAgent = "Mozilla/5.0 (compatible; MSIE 9.0; Windows NT 6.1; WOW64; Trident/5.0)";
            request.KeepAlive = true;

            request.Method = "POST";
            request.Accept = "text/html";

            byte[] postBytes = Encoding.UTF8.GetBytes(post);
            request.ContentType = "application/x-www-form-urlencoded";
            request.ContentLength = postBytes.Length;

            Stream requestStream = request.GetRequestStream();
            requestStream.Write(postBytes, 0, postBytes.Length);
            requestStream.Close();

            HttpWebResponse response = (HttpWebResponse)request.GetResponse();

            // StreamReader decodes the body as UTF-8 unless a byte-order mark says otherwise.
            StreamReader sr = new StreamReader(response.GetResponseStream());
            string page = sr.ReadToEnd();

            sr.Close();

            return page;
        }

        #region Cert Request
        /// <summary>
        /// Looks up the user's GUID with getUserGUID, then runs the GUID-based SSO overload. If the
        /// lookup fails, the reply text is shown in a message box and no browser opens.
        /// </summary>
        public void SSO(String username, String password, int acctid, String lisc, EventHandler eh)
        {
            results firstTime = getUserGUID(username, password);
            if (!firstTime.pass)
            {
                MessageBox.Show("Failed to retrieve User GUID\r\n " + firstTime.text);
                return;
            }
            string userGUID = firstTime.text;
            SSO(userGUID, acctid, lisc, eh);
        }

        /// <summary>
        /// Signs a SAML response for the given user GUID and opens it in ASBrowser2 as a form
        /// auto-posted to ssoPage, passing eh to the browser. A blank GUID or any exception is
        /// reported only in a message box, since the method returns nothing.
        /// </summary>
        public void SSO(String userGUID, int acctid, String lisc, EventHandler eh)
        {
            Assertion assertion = null;
            try
            {
                if (userGUID == null || userGUID.Equals(""))
                {
                    MessageBox.Show("User GUID is blank");
                    return;
                }


                // The signing key comes from a different embedded keystore than the one
                // getUserGUID uses, and the issuer below is the fixed srcSite.
                X509Certificate2 cert2 = new X509Certificate2(Properties.Resources.privatekeystore, "<certificate-password>");
                assertion = CreateAssertion(srcSite, userGUID);
                CreateAttribute(ref assertion, "version", "1.0.0");
                /* Without an acctid it's an eRx request, else a combined Context request for the selected patient. */
                if (acctid == 0)
                    CreateAttribute(ref assertion, "operation", OPERATION_USERGUID.ToString());
                else
                    CreateAttribute(ref assertion, "operation", OPERATION_Context.ToString());
                CreateAttribute(ref assertion, "reserved", "0");
                // patient-mrn carries three values in order: an empty value, the account ID, then
                // the license. Example: acctid 42 and lisc "L1" send "", "42", "L1".
                if (acctid != 0) CreateAttribute(ref assertion, "patient-mrn", new string[] {"", acctid.ToString(), lisc });

                // Generate SAML Response
                SamlResponse samlResponse = new SamlResponse();
                samlResponse.Status = new Status("Success");

                // the Response is a container for Assertions 
                samlResponse.Assertions.Add(assertion);

                /* Let's get the response as an XML element. */
                XmlElement samlElement = samlResponse.ToXml();

                RSA key = (RSA)cert2.PrivateKey;
                ResponseSignature.Generate(samlElement, key, cert2);

                // TARGET is sent empty. The base64 SAML is not URL-encoded here because the form
                // field is HTML-encoded instead and the browser encodes the POST itself.
                string html = CreateBrowserPostForm(SAML.ToBase64String(samlElement), "", ssoPage);

                new ASBrowser2(html, true, eh);
            }
            catch (Exception e) { MessageBox.Show("Error: " + e.Message); }
        }


        /// <summary>
        /// Remove header info and footer info: -----BEGIN XXXXXXX----- and ------END XXXXXXX------
        /// </summary>
        /// <param name="type"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private static byte[] PEM(string type, byte[] data)
        {
            string pem = Encoding.ASCII.GetString(data);
            string header = String.Format("-----BEGIN {0}-----", type);
            string footer = String.Format("-----END {0}-----", type);
            int start = pem.IndexOf(header) + header.Length;
            int end = pem.IndexOf(footer, start);
            string base64 = pem.Substring(start, (end - start));
            return Convert.FromBase64String(base64);
        }

        #endregion

        #region Certificate creator

        /// <summary>
        /// Appends a new AttributeStatement holding one single-valued attribute, with the same
        /// subject as the assertion's first authentication statement. Each call adds another
        /// statement, so the four calls in getUserGUID produce four attribute statements. It throws
        /// if the assertion has no authentication statement, which is why CreateAssertion must come
        /// first.
        /// </summary>
        private void CreateAttribute(ref Assertion assertion, string attrDesc, string attrValue)
        {
            IList authStatements = assertion.GetAuthenticationStatements();
            AuthenticationStatement authStatement = (AuthenticationStatement)authStatements[0];
            AttributeStatement eMailAddressAttributeStatement = new AttributeStatement();
            eMailAddressAttributeStatement.Subject = authStatement.Subject;

            // Attribute
            eMailAddressAttributeStatement.Attributes.Add(new Attribute(attrDesc, assertion.Issuer, attrValue));
            assertion.Statements.Add(eMailAddressAttributeStatement);

        }
        /// <summary>
        /// Multi-valued variant: a single attribute holds every array entry as a separate
        /// AttributeValue, in array order. An empty array yields the attribute with no values.
        /// </summary>
        private void CreateAttribute(ref Assertion assertion, string attrDesc, string[] attrValues)
        {
            IList authStatements = assertion.GetAuthenticationStatements();
            AuthenticationStatement authStatement = (AuthenticationStatement)authStatements[0];
            AttributeStatement eMailAddressAttributeStatement = new AttributeStatement();
            eMailAddressAttributeStatement.Subject = authStatement.Subject;

            // Attribute
            eMailAddressAttributeStatement.Attributes.Add(new Attribute(attrDesc, assertion.Issuer));
            // Attributes[0] is the attribute just added, because the statement is new and holds
            // only that one.
            for (int i = 0; i < attrValues.Length; i++)
                eMailAddressAttributeStatement.Attributes[0].Values.Add(new AttributeValue(attrValues[i]));
            assertion.Statements.Add(eMailAddressAttributeStatement);

        }

        /// <summary>
        /// Builds an assertion issued by the srcSite parameter, which shadows the field. It holds
        /// one password-method authentication statement whose bearer subject names assertValue. Its
        /// conditions limit validity to two minutes from creation, so it must be signed and posted
        /// promptly.
        /// </summary>
        private Assertion CreateAssertion(string srcSite, string assertValue)
        {
            Assertion assertion;
            // Create SAML Assertion
            Assertion myAssertion = new Assertion();

            // Issuer
            myAssertion.Issuer = srcSite;

            // Assertion is valid for two minutes from now.
            myAssertion.Conditions = new Conditions(new TimeSpan(0, (int)2, 0));

            // Authentication Statement
            AuthenticationStatement authenticationStatement = new AuthenticationStatement(
              "urn:oasis:names:tc:SAML:1.0:am:password");

            // The name qualifier is "urn:" followed by the issuer string passed in.
            NameIdentifier nameIdentifier = new NameIdentifier("urn:" + srcSite,
                "urn:oasis:names:tc:SAML:1.1:nameid-format:unspecified",
                assertValue);

            SubjectConfirmation subjectConfirmation = new SubjectConfirmation(
              "urn:oasis:names:tc:SAML:1.0:cm:bearer");
            authenticationStatement.Subject = new Subject(nameIdentifier,
              subjectConfirmation);

            myAssertion.Statements.Add(authenticationStatement);

            assertion = myAssertion;
            return assertion;
        }

        #endregion

        /// <summary>
        /// Compares the listed Patient properties of p and p2 and saves p2 only when at least one
        /// differs. Names that Patient lacks are skipped, and null counts as "". Equals runs on the
        /// boxed values, so dates and numbers compare by value, and the first difference stops the
        /// scan. If p or p2 is null, it returns a pass with "Both null" and saves nothing.
        /// </summary>
        public results updatePatientResults(Patient p, Patient p2)
        {
            if (p == null || p2 == null)
                return new results(true, "Both null");
            bool changed = false;
            String[] propNames = { "FirstName", "LastName", "MiddleInitial", "Address1", 
                                   "Address2", "City", "State", "ZIPCode", "Phone",
                                   "Gender", "DateOfBirth", "Email", "Status", "preferredLanguage",
                                   "Weight", "Height"};
            foreach (string propname in propNames)
            {
                PropertyInfo pi = typeof(Patient).GetProperty(propname);
                if (pi == null)
                {
                    continue;
                }
                Object val1 = pi.GetValue(p, null);
                if (val1 == null) val1 = "";
                Object val2 = pi.GetValue(p2, null);
                if (val2 == null) val2 = "";
                // Both sides were already replaced by "" when null, so this test reduces to
                // !val1.Equals(val2). Example: null against "" counts as unchanged.
                if (val1 == null && val2 != null || !val1.Equals(val2))
                {
                    changed = true;
                    break;
                }
            }
            if (!changed)
                return new results(true, "No changes");
            // p2 takes p's GUID and ID so the save is keyed to p's identity rather than whatever
            // p2 held.
            p2.PatientGUID = p.PatientGUID;
            p2.PatientID = p.PatientID;
            results result = savePatient(p2);
            return result;
        }
        /// <summary>
        /// Boolean form of updatePatientResults: "No changes" and "Both null" both report true.
        /// </summary>
        public bool updatePatient(Patient p, Patient p2)
        {
            results result = updatePatientResults(p, p2);
            return result.pass;
        }


        /// <summary>
        /// Delegates to the registration service; network errors propagate to the caller.
        /// </summary>
        public bool UserNameExists(string username)
        {
            eRxNowRegSrv regSrv = getRegsrv();
            return regSrv.UserNameExists(username);
        }


        /// <summary>
        /// Builds the site-profile XML by string concatenation, escaping each caller value with
        /// SecurityElement.Escape so characters like &amp; and &lt; cannot break the markup. The
        /// time zone and DUR settings are sent empty. The reply must be XML, or LoadXml throws. On
        /// success it returns the first license-id element's text; otherwise the raw reply is the
        /// failure text.
        /// </summary>
        public results createSite(String name, String address, String address2, String city, String state,
            String zip, String phone, String fax)
        {
            eRxNowRegSrv reg = getRegsrv();
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<?xml version=\"1.0\" ?>");
            sb.AppendLine("<site-profile version=\"1.0.0\">");
            sb.AppendLine("<partner-id>" + partid + "</partner-id>");
            sb.AppendLine("<site-name>" + SecurityElement.Escape(name) + "</site-name>");
            sb.AppendLine("<site-address>" + SecurityElement.Escape(address) + "</site-address>");
            sb.AppendLine("<site-address2>" + SecurityElement.Escape(address2) + "</site-address2>");
            sb.AppendLine("<site-city>" + SecurityElement.Escape(city) + "</site-city>");
            sb.AppendLine("<site-state>" + SecurityElement.Escape(state) + "</site-state>");
            sb.AppendLine("<site-zip>" + SecurityElement.Escape(zip) + "</site-zip>");
            sb.AppendLine("<site-phone>" + SecurityElement.Escape(phone) + "</site-phone>");
            sb.AppendLine("<site-fax>" + SecurityElement.Escape(fax) + "</site-fax>");
            sb.AppendLine("<site-time-zone></site-time-zone>");
            sb.AppendLine("<dur-perform-dose></dur-perform-dose>");
            sb.AppendLine("<dur-perform-dt></dur-perform-dt>");
            sb.AppendLine("<dur-perform-int></dur-perform-int>");
            sb.AppendLine("<dur-perform-par></dur-perform-par>");
            sb.AppendLine("<dur-dose-max-consec></dur-dose-max-consec>");
            sb.AppendLine("<dur-dose-max-dose></dur-dose-max-dose>");
            sb.AppendLine("<dur-dose-max-duration></dur-dose-max-duration>");
            sb.AppendLine("<dur-dose-max-indiv-dose></dur-dose-max-indiv-dose>");
            sb.AppendLine("<dur-dose-min-dose></dur-dose-min-dose>");
            sb.AppendLine("<dur-dose-min-duration></dur-dose-min-duration>");
            sb.AppendLine("<dur-dt-range></dur-dt-range>");
            sb.AppendLine("<dur-dt-warning></dur-dt-warning>");
            sb.AppendLine("<dur-int-alcohol></dur-int-alcohol>");
            sb.AppendLine("<dur-int-doc></dur-int-doc>");
            sb.AppendLine("<dur-int-food></dur-int-food>");
            sb.AppendLine("<dur-int-onset></dur-int-onset>");
            sb.AppendLine("<dur-int-severity></dur-int-severity>");
            sb.AppendLine("</site-profile>");
            string resp = reg.AddSite(sb.ToString());
            XmlDocument xmlResp = new XmlDocument();
            xmlResp.LoadXml(resp);
            XmlNodeList nodes = xmlResp.GetElementsByTagName("license-id");
            if (nodes.Count == 0)
                return new results(false, resp);
            else
                return new results(true, nodes[0].InnerText);
        }

        #region HTML Infrastructure Methods
        /// <summary>
        /// Returns an HTML page whose onload submits a hidden form to ssoPage with the fields
        /// SAMLResponse, TARGET and an empty MESSAGE. ASBrowser2 loads this page, so the browser
        /// itself makes the POST. The values are HTML-encoded so a quote character cannot end the
        /// value attribute.
        /// </summary>
        private string CreateBrowserPostForm(string samlResponse, string target, string ssoPage)
        {
            String html;
            // Return an HTML form with onload that just submits the form to our target site
            // This HTML form also includes the SAML Response
            StringBuilder output = new StringBuilder();
            output.Append("<html>");
            output.Append("<body onload=\"document.forms.samlpost.submit()\">");
            output.AppendFormat("<form id=\"samlpost\" method=\"post\" action=\"{0}\">", ssoPage);
            output.AppendFormat("<input type=\"hidden\" name=\"SAMLResponse\" value=\"{0}\">", HttpUtility.HtmlEncode(samlResponse));
            output.AppendFormat("<input type=\"hidden\" name=\"TARGET\" value=\"{0}\">", HttpUtility.HtmlEncode(target));
            output.AppendFormat("<input type=\"hidden\" name=\"MESSAGE\" value=\"{0}\">", "");
            output.Append("</form>");
            output.Append("</body>");
            output.Append("</html>");

            html = output.ToString();
            return html;
        }

        /// <summary>
        /// Same auto-submit pattern for registration: the form posts the base64 registration as
        /// RegRequest to regpage, and both are HTML-encoded.
        /// </summary>
        private string CreateBrowserRegistration(string registration, string regpage)
        {
            // Return an HTML form with onload that just submits the form to our target site
            // This HTML form also includes the registration request
            StringBuilder output = new StringBuilder();
            output.Append("<html>");
            output.Append("<body onload=\"document.forms.registrationpost.submit()\">");
            output.AppendFormat("<form id=\"registrationpost\" method=\"post\" action=\"{0}\">", HttpUtility.HtmlEncode(regpage));
            output.AppendFormat("<input type=\"hidden\" name=\"RegRequest\" value=\"{0}\">", HttpUtility.HtmlEncode(registration));

            output.Append("</form>");
            output.Append("</body>");
            output.Append("</html>");

            return output.ToString();
        }
        #endregion
            }
        }
