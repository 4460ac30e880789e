/*
 * Wraps calls to a token-protected REST service and the JSON objects sent to it. RDX gets an
 * access token by a client-credentials POST with Basic credentials built from the client id and
 * secret, and caches it in _token. When the access lifetime has passed it renews the token through
 * the refresh grant, falling back to a new grant when renewal fails. addPatient and addQueue send
 * Bearer-authorized bodies built by toJSON and retry once with a new token when the response is
 * the 403 message. The static constructor sets process-wide TLS and certificate settings before
 * any instance exists.
 */
using normeto.opti.utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace normeto.opti.topconrdx
{
    public class BaseJSON
    {
        /// <summary>
        /// Nulls are dropped from the output, so unset members such as Patient.id before the
        /// service assigns one do not appear in the request body.
        /// </summary>
        public string toJSON()
        {
            var settings = new JsonSerializerSettings();

            settings.NullValueHandling = NullValueHandling.Ignore;

            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented, settings);
        }
        /// <summary>
        /// Does not use the instance it is called on; it only parses json into a new T.
        /// </summary>
        public T fromJSON<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
        public override string ToString()
        {
            return toJSON();
        }

    }

    public class Identifier
    {
        public string system { get; set; }
        public string value { get; set; }
    }
    public class Name
    {
        public string family { get; set; }
        public List<string> given { get; set; }
    }
    public class Address
    {
        public string use { get; set; }
        public string type { get; set; }
        public List<string> line { get; set; }
        public string city { get; set; }
        public string postalCode { get; set; }
        public string state { get; set; }
    }
    public class Telecom
    {
        public string system { get; set; }
        public string use { get; set; }
        public string value { get; set; }
    }
    public class Language
    {
        public string id { get; set; }
    }
    public class Communication
    {
        public Language language { get; set; }
    }

    public class Patient : BaseJSON
    {
        public string id { get; set; }
        public string resourceType { get; set; }
        public List<Identifier> identifier { get; set; }
        public List<Name> name { get; set; }
        public string birthDate { get; set; }
        public string gender { get; set; }
        public List<Address> address { get; set; }
        public List<Telecom> telecom { get; set; }
        public List<Communication> communication { get; set; }
    }
    
    public class GrantToken : BaseJSON
    {
        /// <summary>
        /// Deserializing through Newtonsoft also runs this constructor, so a freshly received token
        /// starts its clock one minute ahead. A token restored from JSON written by toJSON gets its
        /// saved grantTime back instead.
        /// </summary>
        public GrantToken()
        {
            grantTime = DateTime.Now.AddMinutes(1);
        }
        
        public DateTime? grantTime { get; set; }
        /// <summary>
        /// Valid while now is before grantTime plus expires_in, added as minutes: grantTime 10:01
        /// with expires_in 300 stays valid until 15:01. A null grantTime counts as expired.
        /// </summary>
        public bool isAccessValid()
        {
            if (!grantTime.HasValue)
                return false;

            return DateTime.Compare(DateTime.Now, grantTime.Value.AddMinutes(expires_in)) < 0;
        }
        /// <summary>
        /// Same test against refresh_expires_in; the token getter uses it to choose between a
        /// refresh and a new grant.
        /// </summary>
        public bool isRefreshValid()
        {
            if (!grantTime.HasValue)
                return false;

            return DateTime.Compare(DateTime.Now, grantTime.Value.AddMinutes(refresh_expires_in)) < 0;
        }
        public string access_token { get; set; }
        public int expires_in { get; set; }
        public int refresh_expires_in { get; set; }
        public string refresh_token { get; set; }
        public string token_type { get; set; }
        
        /// <summary>
        /// The JSON key contains hyphens, so it is mapped to this property by name.
        /// </summary>
        [JsonProperty("not-before-policy")]
        public int NotBeforePolicy { get; set; }
        public string session_state { get; set; }
        public string scope { get; set; }
    }

    public class Queue : BaseJSON
    {
        public string patientId { get; set; }
        public string storeId { get; set; }
        public string state { get; set; }
        public DateTime transactionDateTime { get; set; }
        public string appointmentDateTime { get; set; }

        /// <summary>
        /// state is a plain string; these names give its values in text form, such as the CHECK_IN
        /// that Program sends.
        /// </summary>
        public enum QueueState { CHECK_IN, READY_FOR_PRETEST, PRETEST, READY_FOR_REFRACTION, REFRACTION, READY_FOR_EXAM, EXAM, DONE };
    }

    public class RDX
    {
        public static string logName;
        /// <summary>
        /// The log path is relative, so the file lands under logs in the current working directory,
        /// which the static constructor creates.
        /// </summary>
        static void log(string text)
        {
            Console.WriteLine(text);
            File.AppendAllText(logName, text + "\r\n");
        }
        /// <summary>
        /// Runs once, before the first RDX is created or any static member is used. It replaces the
        /// process-wide protocol set with TLS 1.2 only and installs CheckValidationResult for the
        /// whole process, not just this client.
        /// </summary>
        static RDX()
        {
            logName = @"logs\cpmrdxlog.txt";
            try
            {
                if (!Directory.Exists("logs"))
                    Directory.CreateDirectory("logs");
            }
            catch (Exception e) { }

            log("RDX security protocol init (validation) "+ ServicePointManager.SecurityProtocol);
            try
            { 

                
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                ServicePointManager.CheckCertificateRevocationList = false;
                ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;
                
                log("RDX security protocol set");
            }
            catch (Exception e)
            {

                log("Error: RDX security protocol not set " + e);
            }
        }
        /// <summary>
        /// Logs each certificate seen and accepts it only when the default checks reported no
        /// policy error.
        /// </summary>
        private static bool CheckValidationResult( object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            log("checking "+sender+" "+certificate.Subject);
            return errors == SslPolicyErrors.None;
        }
        /// <summary>
        /// Both constructors assign _url to this field, so this initial value is always replaced.
        /// </summary>
        public String url = "https://vw-valid.rdxhub.com/";
        /// <summary>
        /// An empty or unreadable json leaves _token null, and the first use of token then requests
        /// a new one. secretkey is the Base64 of id:secret for Basic auth: id a and secret b give
        /// YTpi.
        /// </summary>
        public RDX(string json, string id, string secretid, string _url)
        {
            if (!string.IsNullOrEmpty(json))
                try
                {
                    _token = JsonConvert.DeserializeObject<GrantToken>(json);
                    log("good token");
                }
                catch (Exception e)
                {
                    log("bad token");
                }
            
            url = _url;
            log(id);
            secretkey = Convert.ToBase64String(Encoding.UTF8.GetBytes(id + ":" + secretid));
        }
        /// <summary>
        /// Takes an already parsed token; a null gt leaves _token unset, as an empty json does.
        /// </summary>
        public RDX(GrantToken gt, string id, string secretid, string _url)
        {
            if (gt != null)
            {
                _token = gt;
            }
            url = _url;
            log(id);
            secretkey = Convert.ToBase64String(Encoding.UTF8.GetBytes(id + ":" + secretid));

        }
        /// <summary>
        /// Becomes true whenever a grant or refresh succeeds and is never reset to false here.
        /// </summary>
        public bool tokenchanged = false;
        private GrantToken _token;
        public string secretkey;

        /// <summary>
        /// Tries in order: return the cached token while its access time lasts; otherwise refresh
        /// it while its refresh time lasts. With no token or a null refresh result, it requests a
        /// new one with the client credentials. A failure of that last request ends in the thrown
        /// exception.
        /// </summary>
        public GrantToken token
        {
            get
            {
                log("token=" + (_token != null ? "present" : "none"));
                if (_token != null)
                {
                    log("token valid:" + _token.isAccessValid());
                    if (_token.isAccessValid())
                        return _token;
                    else
                        if (_token.isRefreshValid())
                    {
                        log("getting refresh token");
                        // A failed refresh sets _token to null here, which sends control on to the
                        // new-grant request below.
                        _token = getRefreshToken();
                        if (_token != null)
                            return _token;
                    }
                }
                try
                {
                    log("getting original token POST");
                    var resp = Utilities.sendWebData(url + "auth/realms/Visus/protocol/openid-connect/token", "POST", "grant_type=client_credentials", "application/x-www-form-urlencoded; charset=UTF-8", null, new string[][] { new string[] { "Authorization", "Basic " + secretkey } });
                    log("response:" + (resp != null && resp.Contains("access_token") ? "token received" : resp));
                    _token = JsonConvert.DeserializeObject<GrantToken>(resp);
                    tokenchanged = true;
                    return _token;
                }
                catch (Exception e)
                {
                    log("error in get token");
                    log("Error:" + e);

                }
                throw new Exception("Unable to get Access Token");
            }
            set {
                _token = value;

            }
        }

        /// <summary>
        /// Reads refresh_token from the current _token, so a cached token must exist. Any failure
        /// is caught and returns null, which the token getter answers with a new grant.
        /// </summary>
        public GrantToken getRefreshToken()
        {
            try
            {
                log("refreshing token");
                var resp = Utilities.sendWebData(url + "auth/realms/Visus/protocol/openid-connect/token", "POST",
                  "grant_type=refresh_token&refresh_token=" + _token.refresh_token , "application/x-www-form-urlencoded; charset=UTF-8", null, new string[][] { new string[] { "Authorization", "Basic " + secretkey } });

                var ret = JsonConvert.DeserializeObject<GrantToken>(resp);
                tokenchanged = true;
                return ret;
            }
            catch (Exception e)
            {
            }
            return null;
        }

        /// <summary>
        /// The store id is prefixed to the first identifier in place, so the caller's Patient
        /// changes: store 0327 and id 100585 give 0327100585. identifier needs at least one entry.
        /// </summary>
        public Patient addPatient(Patient p, string storeid)
        {
            log("adding patient " + p.toJSON());
            if (!string.IsNullOrEmpty(storeid))
                p.identifier[0].value = storeid + p.identifier[0].value;

            // A PUT to Patient with an identifier search is a FHIR conditional update: it creates
            // or updates the record matching that identifier. Failures here or in the token getter
            // are outside the try and reach the caller.
            var resp = Utilities.sendWebData(url + "/api/visus-fhir/Patient?identifier=visus-id|" + p.identifier[0].value, "PUT", p.toJSON(), "application/json", null, new string[][] { new string[] { "Authorization", "Bearer " + token.access_token } });
            try
            {
                log("Resp:" +resp );
                // The retry fires only when the response text equals this message exactly.
                // Clearing _token makes the token getter skip the cache and the refresh and
                // request a new grant, and the request is sent once more.
                if(resp!= null  && resp.Equals("The remote server returned an error: (403) Forbidden."))
                {
                    _token = null;
                    resp = Utilities.sendWebData(url + "/api/visus-fhir/Patient?identifier=visus-id|" + p.identifier[0].value, "PUT", p.toJSON(), "application/json", null, new string[][] { new string[] { "Authorization", "Bearer " + token.access_token } });
                }
                // A response that does not parse as a Patient ends in the catch below and yields
                // null.
                return JsonConvert.DeserializeObject<Patient>(resp);
            }
            catch (Exception e)
            { }
            return null;
        }

        /// <summary>
        /// Unlike addPatient, the token fetch and both sends sit inside the try, so any failure is
        /// logged and returns null. Otherwise the raw response text is returned unparsed.
        /// </summary>
        public string addQueue(Queue qu)
        {
            log("adding queue " + qu.toJSON());
            try
            {
                var resp = Utilities.sendWebData(url + "api/visus-queue/state", "POST", qu.toJSON(), "application/json",null, new string[][] { new string[] { "Authorization", "Bearer " + token.access_token } });
                if (resp != null && resp.Equals("The remote server returned an error: (403) Forbidden."))
                {
                    _token = null;
                    resp = Utilities.sendWebData(url + "api/visus-queue/state", "POST", qu.toJSON(), "application/json", null, new string[][] { new string[] { "Authorization", "Bearer " + token.access_token } });
                }
                log("Resp:" + resp);
                return resp;
            }
            catch (Exception e)
            {
                log(e.Message);
            }
            return null;

        }
    }
}
