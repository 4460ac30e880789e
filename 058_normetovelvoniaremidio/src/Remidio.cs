/*
 * Wraps a remote JSON-over-HTTP gateway service. The url property looks up the server domain for
 * the configured username and caches it. The accessToken property logs in with username and
 * password, exchanges the resulting session token for a gateway token, and caches that as well.
 * The remaining methods send that gateway token in headers to pull queue items, download image
 * files into a local temp folder, acknowledge items, create patient exams and list users. The
 * nested classes describe the JSON bodies that Utilities.json2obj and JObject.ToObject bind to,
 * and the static helpers convert between DateTime and milliseconds since the Unix epoch.
 */
namespace normeto.opti.remidio
{
    using normeto.opti.utilities;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Text;

    /// <summary>
    /// Holds credentials and cached connection state; username must be set before url is first
    /// read, and password before accessToken is first read, because the lazy lookups send them.
    /// </summary>
    public class Remidio
    {
        public string username;
        public string password;

        /// <summary>
        /// Cached server domain; while it is null or empty, the url getter repeats the domain
        /// lookup.
        /// </summary>
        private string _url;
        /// <summary>
        /// Cached gateway token sent as the clientAuthToken header; while it is null or empty, the
        /// accessToken getter logs in again.
        /// </summary>
        private string _accessToken;
        /// <summary>
        /// UTC kind, so subtracting it from DateTime.UtcNow or a ToUniversalTime result yields a
        /// Unix offset directly.
        /// </summary>
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// Sent as the clientIdentificationToken header on every request except the domain lookup.
        /// </summary>
        private string _clientIdentificationToken = "YOUR_CLIENT_IDENTIFICATION_TOKEN";
        private string _clientName = "PACS_GATEWAY";

        /// <summary>
        /// Status block of each response envelope; isValid compares statusCode against "OK".
        /// </summary>
        public class Status
        {
            public string statusCode { get; set; }
            public string message { get; set; }
        }

        /// <summary>
        /// Only serverDomain is read, by getURL.
        /// </summary>
        public class LoginData
        {
            public object id { get; set; }
            public object siteId { get; set; }
            public object orgId { get; set; }
            public string email { get; set; }
            public string serverDomain { get; set; }
            public string imgProcessingDomain { get; set; }
        }


        /// <summary>
        /// Response envelope whose data is a JSON object; it and the two classes below differ only
        /// in the type of data, so json2obj can bind object, array or string payloads.
        /// </summary>
        public class RemResponseObj
        {
            /// <summary>
            /// True only when a status block is present and statusCode equals "OK" exactly,
            /// compared ordinally and case-sensitively; a missing status counts as failure rather
            /// than throwing.
            /// </summary>
            public bool isValid()
            {
                if (status == null)
                    return false;

                return string.Equals("OK", status.statusCode);
            }

            public Status status { get; set; }
            public JObject data { get; set; }
            public object paging { get; set; }
        }

        /// <summary>
        /// Envelope with an array payload, used by getUsers.
        /// </summary>
        public class RemResponseArray
        {
            public bool isValid()
            {
                if (status == null)
                    return false;

                return string.Equals("OK", status.statusCode);
            }

            public Status status { get; set; }
            public JArray data { get; set; }
            public object paging { get; set; }
        }

        /// <summary>
        /// Envelope with a string payload, used by both login steps, where data carries the token.
        /// </summary>
        public class RemResponseStr
        {
            public bool isValid()
            {
                if (status == null)
                    return false;

                return string.Equals("OK", status.statusCode);
            }

            public Status status { get; set; }
            public String data { get; set; }
            public object paging { get; set; }
        }


        /// <summary>
        /// Image record; path holds the URL that getImage and getImages download.
        /// </summary>
        public class Image
        {
            public long id { get; set; }
            public string localId { get; set; }
            public long examId { get; set; }
            public string laterality { get; set; }
            public long date { get; set; }
            public int width { get; set; }
            public int height { get; set; }
            public string path { get; set; }
            public string thumbnailPath { get; set; }
            public string deviceType { get; set; }
            public string quality { get; set; }
            public string field { get; set; }
            public bool isCropped { get; set; }
            public string captureMode { get; set; }
        }

        public class Exam
        {
            public long id { get; set; }
            public string localId { get; set; }
            public string examCustomId { get; set; }
            public long examDate { get; set; }
            public long reportDate { get; set; }
            public List<string> deviceType { get; set; }
            public string examState { get; set; }
            public object leftEyeVisionAssessment { get; set; }
            public object rightEyeVisionAssessment { get; set; }
            public object ocularHistory { get; set; }
            public object medicalHistory { get; set; }
            public object currentMedication { get; set; }
            public object allergies { get; set; }
        }


        public class OrderingProvider
        {
            public string firstName { get; set; }
            public string lastName { get; set; }
            public string email { get; set; }
        }

        /// <summary>
        /// User record returned by getUsers; createPatient copies its userId into the request.
        /// </summary>
        public class CreatingUser
        {
            public long userId { get; set; }
            public string email { get; set; }
            public string firstName { get; set; }
            public string lastName { get; set; }
            public string employeeId { get; set; }
            public long organizationId { get; set; }
            public long siteId { get; set; }
            public List<string> roles { get; set; }

            /// <summary>
            /// Formats as "last, first [site]", e.g. lastName Doe, firstName Jane, siteId 12 gives
            /// "Doe, Jane [12]".
            /// </summary>
            public override string ToString()
            {
                return this.lastName + ", " + this.firstName + " [" + this.siteId.ToString() + "]";
            }
        }

        public class Site
        {
            public long siteId { get; set; }
            public string siteName { get; set; }
            public object siteCustomIdentifier { get; set; }
        }
        /// <summary>
        /// Shape of a queue item fetched by getImage, which reads only image.path.
        /// </summary>
        public class ImageData
        {
            public string type { get; set; }
            public Image image { get; set; }
            public Exam exam { get; set; }
            public Patient patient { get; set; }
            public OrderingProvider orderingProvider { get; set; }
            public CreatingUser creatingUser { get; set; }
            public Site site { get; set; }
            public AiReport aiReport { get; set; }
        }


        /// <summary>
        /// Request body that createPatient fills and serializes with Utilities.obj2json.
        /// </summary>
        public class PatientReq
        {
            public Patient patient { get; set; }
            public OrderingProvider orderingProvider { get; set; }
            public long creatingUserId { get; set; }
            public string examLocalId { get; set; }
            public string examCustomId { get; set; }
            public long examDate { get; set; }
            public List<string> deviceType { get; set; }
        }
        /// <summary>
        /// Nullable members let JSON nulls bind without failing the ToObject conversion.
        /// </summary>
        public class AiReport
        {
            public long? id { get; set; }
            public string localId { get; set; }
            public long? examId { get; set; }
            public long? generatedDate { get; set; }
            public bool? suggestedRefer { get; set; }
            public object immediateRefer { get; set; }
            public bool? inputSufficient { get; set; }
            public bool? qualitySufficient { get; set; }
            public int? confidence { get; set; }
            public double? leftEyeCdr { get; set; }
            public double? rightEyeCdr { get; set; }
            public object path { get; set; }
        }

        /// <summary>
        /// Patient record; createPatient reuses mrn as the exam custom id and as the prefix of the
        /// exam local id.
        /// </summary>
        public class Patient
        {
            public long id { get; set; }
            public string firstName { get; set; }
            public string lastName { get; set; }
            public long dateOfBirth { get; set; }
            public string gender { get; set; }
            public string mrn { get; set; }
            public long siteId { get; set; }
        }


        public class ReportingDoctor
        {
            public long userId { get; set; }
            public string email { get; set; }
            public string firstName { get; set; }
            public string lastName { get; set; }
            public string employeeId { get; set; }
            public long organizationId { get; set; }
            public long siteId { get; set; }
            public List<string> roles { get; set; }
        }

        public class EyeDiagnosis
        {
            public List<string> diagnoses { get; set; }
            public string comments { get; set; }
        }
        public class Report
        {
            public long id { get; set; }
            public long reportDate { get; set; }
            public string localId { get; set; }
            public long patientId { get; set; }
            public long examId { get; set; }
            public EyeDiagnosis leftEyeDiagnosis { get; set; }
            public EyeDiagnosis rightEyeDiagnosis { get; set; }
            public List<object> imageIds { get; set; }
            public object prescriptionTreatment { get; set; }
            public object referRequired { get; set; }
            public long reportingDoctorId { get; set; }
            public object path { get; set; }
        }

        /// <summary>
        /// Two buckets of images, bound by the property names EDITED and STANDARD.
        /// </summary>
        public class Images
        {
            public List<Image> EDITED { get; set; }
            public List<Image> STANDARD { get; set; }
        }

        /// <summary>
        /// Image buckets by category, bound from the images member of an ImagesData response.
        /// </summary>
        public class ImagesList
        {
            public Images aimImages { get; set; }
            public Images fopImages { get; set; }
            public Images pslImages { get; set; }
            public Images otherImages { get; set; }

            /// <summary>
            /// Collects paths in the order aim, fop, other, psl, skipping null categories and empty
            /// paths; e.g. aim EDITED [a], fop null, psl STANDARD [b, ""] gives [a, b].
            /// </summary>
            public string[] getImages()
            {
                List<string> result = new List<string>();
                addImages(result, aimImages);
                addImages(result, fopImages);
                addImages(result, otherImages);
                addImages(result, pslImages);

                return result.ToArray();
            }

            /// <summary>
            /// Within one category, EDITED paths are added before STANDARD ones; a null list in
            /// either bucket is skipped.
            /// </summary>
            private void addImages(List<string> list, Images ilist)
            {
                if (ilist == null)
                    return;

                if (ilist.EDITED != null)
                {
                    foreach (Image i in ilist.EDITED)
                    {
                        if (!string.IsNullOrEmpty(i.path))
                            list.Add(i.path);
                    }
                }
                if (ilist.STANDARD != null)
                {
                    foreach (Image i in ilist.STANDARD)
                    {
                        if (!string.IsNullOrEmpty(i.path))
                            list.Add(i.path);
                    }
                }
            }
        }

        /// <summary>
        /// Payload of getPatientWithLastExam; getImages reads only its images member.
        /// </summary>
        public class ImagesData
        {
            public Patient patientDetails { get; set; }
            public Exam examDetails { get; set; }
            public CreatingUser creatingUser { get; set; }
            public OrderingProvider orderingProvider { get; set; }
            public ReportingDoctor reportingDoctor { get; set; }
            public Report report { get; set; }
            public AiReport aiReport { get; set; }
            public object gmaReport { get; set; }
            public ImagesList images { get; set; }
            public object videos { get; set; }
            public Site site { get; set; }
            public string type { get; set; }
        }

        /// <summary>
        /// Lazily resolves the domain through getURL and caches it; throws a plain Exception when
        /// the lookup still yields nothing. Setting it skips the lookup.
        /// </summary>
        public String url
        {
            get { 
                if (string.IsNullOrEmpty(_url))
                    _url = getURL();

                if (string.IsNullOrEmpty(_url))
                    throw new Exception();

                return _url;
            }
            set { _url = value; }
        }

        /// <summary>
        /// Lazily logs in through getAccessToken, which itself reads url, so a first read can
        /// trigger up to three network calls.
        /// </summary>
        public String accessToken
        {
            get
            {
                if (string.IsNullOrEmpty(_accessToken))
                    _accessToken = getAccessToken();

                if (string.IsNullOrEmpty(_url))
                    throw new Exception();

                return _accessToken;
            }
            set { _accessToken = value; }
        }



        /// <summary>
        /// Posts the username as emailAddress to the fixed domain lookup endpoint and returns
        /// serverDomain, or "" when the status is not OK so that the url getter throws.
        /// </summary>
        public string getURL()
        {
            string req = "{\"emailAddress\" : \"" + this.username + "\"}";
            RemResponseObj obj = Utilities.json2obj< RemResponseObj>(Utilities.sendWebData("https://remidio-proxy-production.appspot.com/api/domain/domainForUser", "POST", req, "application/json", null, null, true));
            if (obj.isValid())
            {
                LoginData ld = (LoginData)obj.data.ToObject(typeof(LoginData));
                return ld.serverDomain;
            }
            return "";
        }

        /// <summary>
        /// Two-step login: the first call exchanges email and password for a session token, and the
        /// second sends it as a Bearer token to get the gateway token. Returns "" if either step's
        /// status is not OK.
        /// </summary>
        public string getAccessToken()
        {
            StringBuilder sb = new StringBuilder();
            // JsonTextWriter escapes quotes and control characters in the credentials while
            // building the body.
            using (JsonWriter writer = new JsonTextWriter(new StringWriter(sb)))
            {
                writer.Formatting = Formatting.Indented;
                writer.WriteStartObject();
                writer.WritePropertyName("emailAddress");
                writer.WriteValue(this.username);
                writer.WritePropertyName("password");
                writer.WriteValue(this.password);
                writer.WriteEnd();
            }

            RemResponseStr obj = Utilities.json2obj<RemResponseStr>(Utilities.sendWebData(this.url + "/api/user/loginUser", "POST", sb.ToString(), "application/json", null, new string[][] { new string[] { "clientIdentificationToken", this._clientIdentificationToken }, new string[] { "clientName", this._clientName } }, true) );
            if (obj.isValid()) {
                // This session token is used only in the Bearer header of the next request; only
                // the second token is cached.
                string at = obj.data;
                obj = Utilities.json2obj<RemResponseStr>(Utilities.sendWebData(this.url + "/api/gateway/getAuthToken", "GET", "", "application/json",null, new string[][] { new string[] { "Authorization", "Bearer " + at }, new string[] { "clientIdentificationToken", this._clientIdentificationToken }, new string[] { "clientName", this._clientName } } , true) );
                if (obj.isValid())
                    return obj.data.ToString();
            }
            return "";
        }

        /// <summary>
        /// Fetches the next queue item and downloads its image into ./temp; returns the local file
        /// path on success. On a non-OK status, an empty image path or any exception, it returns
        /// the raw response body instead, so the result is either a file path or server text.
        /// </summary>
        public string getImage()
        {
            string a = Utilities.sendWebData(this.url + "/api/gateway/getQueueItem", "GET", "", "application/json", null, new string[][] { new string[] { "clientIdentificationToken", this._clientIdentificationToken }, new string[] { "clientName", this._clientName }, new string[] { "clientAuthToken", this.accessToken } }, true);
            try
            {
                RemResponseObj obj = Utilities.json2obj<RemResponseObj>(a);
                if (obj.isValid())
                {
                    ImageData data = (ImageData)obj.data.ToObject(typeof(ImageData));
                    string imageurl = data.image.path;
                    if (!string.IsNullOrEmpty(imageurl))
                    {
                        System.Net.WebClient client = new System.Net.WebClient();
                        // "./temp" and "temp" both resolve against the current working directory,
                        // so the check and the create refer to the same folder.
                        if (!Directory.Exists("./temp"))
                        {
                            Directory.CreateDirectory("temp");
                        }

                        // A GUID per download keeps successive images from overwriting each other.
                        string filePath = "./temp/image" + Guid.NewGuid().ToString() + ".jpg";
                        client.DownloadFile(imageurl, filePath);

                        return filePath;
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is printed and control falls through to return the raw response.
                Console.WriteLine(ex);
            }
        
           return a;
        }

        /// <summary>
        /// Requests the patient's latest exam by site and MRN, e.g. siteId 7, mrn "A1" gives
        /// .../getPatientWithLastExam/7/A1, and downloads every image path in ImagesList order.
        /// Returns the local paths that exist after download.
        /// </summary>
        public string[] getImages(long siteId, string mrn)
        {
            string a = Utilities.sendWebData(this.url + "/api/gateway/getPatientWithLastExam/" + siteId.ToString()+"/"+mrn, "GET", "", "application/json", null, new string[][] { new string[] { "clientIdentificationToken", this._clientIdentificationToken }, new string[] { "clientName", this._clientName }, new string[] { "clientAuthToken", this.accessToken } }, true);
            try
            {
                RemResponseObj obj = Utilities.json2obj<RemResponseObj>(a);
                if (obj.isValid())
                {
     
                    List<string> imageurls = new List<string>();

                    ImagesData idata = (ImagesData)obj.data.ToObject(typeof(ImagesData));
                    
                    if (idata.images != null)
                        imageurls.AddRange (idata.images.getImages ());

                    List<string> filePaths = new List<string>();

                    // With no image URLs this block is skipped, and the method falls through to
                    // return the raw response.
                    if (imageurls.Count > 0)
                    {
                    
                        System.Net.WebClient client = new System.Net.WebClient();

                        // One WebClient is reused for every download; an exception from any
                        // download leaves the loop and is swallowed below, discarding files
                        // already saved.
                        foreach(string imageurl in imageurls) {

                            if (!string.IsNullOrEmpty(imageurl))
                            {
                                if (!Directory.Exists("./temp"))
                                {
                                    Directory.CreateDirectory("temp");
                                }

                                string filePath = "./temp/image" + Guid.NewGuid().ToString() + ".jpg";

                                client.DownloadFile(imageurl, filePath);

                                if (System.IO.File.Exists(filePath))
                                    filePaths.Add(filePath);
                            
                            }
                        
                        }

                        return filePaths.ToArray();
                    }
                }
            }
            catch (Exception)
            {
            }

            // Single-element array with the raw response, returned for a non-OK status, no images
            // or any exception.
            return new string[] {a};
        }


        /// <summary>
        /// Acknowledges the current queue item to the gateway; true only on an OK status. No
        /// exception from sending or parsing is caught here.
        /// </summary>
        public bool removeLastItem()
        {
            RemResponseObj obj = Utilities.json2obj<RemResponseObj>(Utilities.sendWebData(this.url + "/api/gateway/itemSuccessfullyHandled", "POST", "", "application/json", null, new string[][] { new string[] { "clientIdentificationToken", this._clientIdentificationToken }, new string[] { "clientName", this._clientName }, new string[] { "clientAuthToken", this.accessToken } } , true));
            if (obj.isValid())
                return true;
            else
                return false;
        }

        /// <summary>
        /// Builds a patient exam request stamped with the current time and posts it; returns true
        /// only on an OK status, and false when parsing the reply throws. cu must be non-null,
        /// since its userId is read.
        /// </summary>
        public bool createPatient(Patient p, CreatingUser cu, OrderingProvider op)
        {
            PatientReq preq = new PatientReq();
            preq.creatingUserId = cu.userId;
            preq.deviceType = new List<string>();
            // Every exam is created with these three device types.
            preq.deviceType.AddRange(new string[] { "FOP", "PSL", "AIM" });
            preq.examCustomId = p.mrn;
            preq.examDate = GetCurrentUnixTimestampMillis();
            // Local id is mrn, a dash and the millisecond stamp, e.g. mrn "A1" at 5000 ms gives
            // "A1-5000".
            preq.examLocalId = p.mrn + "-" + preq.examDate.ToString();
            preq.orderingProvider = op;
            preq.patient = p;

            // Only the parse below is inside the try; this send is not guarded.
            string s = Utilities.sendWebData(this.url + "/api/gateway/createPatientExam", "POST", Utilities.obj2json (preq), "application/json", null, new string[][] { new string[] { "clientIdentificationToken", this._clientIdentificationToken }, new string[] { "clientName", this._clientName }, new string[] { "clientAuthToken", this.accessToken } }, true);

            try
            {
                RemResponseObj obj = Utilities.json2obj<RemResponseObj>(s);
                if (obj.isValid())
                    return true;
            } catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Returns the users as an array, or null when the status is not OK.
        /// </summary>
        public CreatingUser[] getUsers()
        {
            RemResponseArray obj = Utilities.json2obj<RemResponseArray>(Utilities.sendWebData(this.url + "/api/gateway/getUsers", "GET", "", "application/json", null, new string[][] { new string[] { "clientIdentificationToken", this._clientIdentificationToken }, new string[] { "clientName", this._clientName }, new string[] { "clientAuthToken", this.accessToken } } , true));
            if (obj.isValid())
            {
                return (CreatingUser[]) obj.data.ToObject(typeof (CreatingUser[])); 
            }
            return null;
        }


        /// <summary>
        /// The cast truncates fractional milliseconds toward zero.
        /// </summary>
        public static long GetCurrentUnixTimestampMillis()
        {
            return (long)(DateTime.UtcNow - UnixEpoch).TotalMilliseconds;
        }
        /// <summary>
        /// ToUniversalTime treats Local and Unspecified kinds as local time and converts them,
        /// while Utc values pass unchanged.
        /// </summary>
        public static long GetUnixTimeStampMillis(DateTime date)
        {
            return (long)(date.ToUniversalTime() - UnixEpoch).TotalMilliseconds;
        }
        /// <summary>
        /// The result has Utc kind; e.g. 1500 gives the epoch plus 1.5 seconds.
        /// </summary>
        public static DateTime DateTimeFromUnixTimestampMillis(long millis)
        {
            return UnixEpoch.AddMilliseconds(millis);
        }



        /// <summary>
        /// Six display labels, in this order, exposed as a shared static array.
        /// </summary>
        public static string[] RemidioFields = new string[] { "Username", "Password", "Site", "Token", "User", "Picture Fields FIDs" };
    }
}
