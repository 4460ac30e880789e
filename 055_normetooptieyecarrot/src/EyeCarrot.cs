/*
 * Client for a JSON web service: it logs in to get a session token, lists patients, activities and
 * home-therapy items, registers patients, and assigns an activity as home therapy. Each call joins
 * the shared static base url with a relative path and sends it through sendWebData or sendWebData2
 * with the token as bearer. The reply is then mapped by fromJson into a response class derived
 * from ListResponse. A reply counts as success only when its Status is 200; otherwise a
 * NORMETOException carrying Status and ErrorCode is thrown. getToken must run first, using
 * public_token, because the other calls need the token it returns.
 */
using System;
using System.Text;
using System.Collections.Generic;
using LitJson;

namespace normeto.opti.eyecarrot {
    public partial class EyeCarrot {

        /// <summary>
        /// Base address shared by every call; paths are appended with no separator (url +
        /// "api/patient"), so it must end with '/'.
        /// </summary>
        public static string url = "https://clinic-tenant.example/";
        /// <summary>
        /// Bearer value sent only with the login request in getToken; later calls use the token
        /// that login returns.
        /// </summary>
        public static string public_token = "YOUR_PUBLIC_TOKEN";

        /// <summary>
        /// Maps JSON text to T with LitJson. On any failure it shows the raw text in a Windows
        /// Forms message box and returns a fresh T, whose int Status is 0, so callers fail their
        /// Status == 200 check and throw with "0 0". The new() constraint is what allows that
        /// fallback.
        /// </summary>
        private static T fromJson<T>(string json, bool debug=false) where T:new(){
            try {
                JsonReader reader = new JsonReader(json);
                // Lets the mapper skip JSON properties that have no matching member in T, so extra
                // fields in a reply do not make mapping fail.
                reader.SkipNonMembers = true;
                if(debug){
                    while (reader.Read())
                        Console.WriteLine(reader.Token +" "+ reader.Value);
                    // The debug loop consumes the reader, so a new one is created over the same
                    // text before mapping.
                    reader = new JsonReader(json);
                }
                return JsonMapper.ToObject<T>(reader);
            }catch(Exception ){
                // The message box is modal and blocks the calling thread until it is dismissed.
                System.Windows.Forms.MessageBox.Show(json);
                return new T();
            }
        }

        /// <summary>
        /// Serializes the public properties of obj by name, so the C# property names become the
        /// JSON keys the service receives.
        /// </summary>
        private static string ToJson(object obj){
            return JsonMapper.ToJson (obj);
        }

        //Authentication:
        //token = json["Result"]["MobileServiceAuthenticationToken"];
        public static string getToken(Login login) {
            // The Login object's property names become the keys of the request body.
            string postdata = EyeCarrot.ToJson(login);
            string data = sendWebData(EyeCarrot.url + "api/user/login", "POST", postdata, public_token, "application/json");
            // Response.Result holds untyped JsonData, so it is turned back into JSON text and
            // mapped a second time into LoginResult to reach the token.
            Response r = fromJson<Response>(data);
            if (r != null && r.Status == 200) {
                LoginResult result = fromJson<LoginResult>(r.Result.ToJson());
                return result.MobileServiceAuthenticationToken;
            }else throw new normeto.libs.NORMETOException("EyeCarrot Integration", r.Status.ToString()+" "+r.ErrorCode.ToString());
        }

        public static string getAppointments(string token, int regid) {
            // GET through sendWebData2 with resourceAccountId=0 as the query; for regid 42 the
            // path is api/patient/42/appointment?resourceAccountId=0.
            string result = EyeCarrot.sendWebData2(EyeCarrot.url + "api/patient/"+regid.ToString()+"/appointment", "GET", "resourceAccountId=0", token, "application/json");
            System.Console.WriteLine(result);
            return null;
        }

        //userid = registration id
        public static HomeTherapy[] getHomeTherapy(string token, int userid) {
            // Path example: userid 7 gives api/HomeTherapyToDo/7/user?timeStamp=0, sent through
            // sendWebData2 so the two extra fixed headers are included.
            string result = EyeCarrot.sendWebData2(EyeCarrot.url + "api/HomeTherapyToDo/" + userid.ToString()+"/user", "GET", "timeStamp=0", token, "application/json");
            System.Console.WriteLine(result);
            HomeTherapyResponse resp = fromJson<HomeTherapyResponse>(result);
            if (resp != null && resp.Status == 200) {
                // The envelope's list of HomeTherapy items is returned as an array.
                return resp.Result.ToArray();
            } else throw new normeto.libs.NORMETOException("EyeCarrot Integration", resp.Status.ToString() + " " + resp.ErrorCode.ToString());
        }

        //Searches use this.
        public static Patient[] getPatients(string token) {
            // Fetches the patient list in one GET on api/patient?timestamp=0 through sendWebData2.
            string result = EyeCarrot.sendWebData2(EyeCarrot.url + "api/patient", "GET", "timestamp=0", token, "application/json");
            ListPatientResponse resp = fromJson<ListPatientResponse>(result);
            if (resp != null && resp.Status == 200) {
                return resp.Result.ToArray();
            } else throw new normeto.libs.NORMETOException("EyeCarrot Integration", resp.Status.ToString() + " " + resp.ErrorCode.ToString());
        }

        public static Patient registerPatient(string token, Patient p) {
            // POST through sendWebData2, whose builder writes a body for POST. Every public
            // Patient property is serialized, including password and any left unset.
            string result = EyeCarrot.sendWebData2(EyeCarrot.url + "api/patient/register", "POST", EyeCarrot.ToJson(p), token, "application/json");
            PatientResponse resp = fromJson<PatientResponse>(result);
            if (resp != null && resp.Status == 200) {
                // Returns the patient object the service sends back, not the one passed in.
                return resp.Result;
            } else throw new normeto.libs.NORMETOException("EyeCarrot Integration", resp.Status.ToString() + " " + resp.ErrorCode.ToString());
        }

        public static Activity[] getActivities(string token) {
            // Uses sendWebData, so the two extra fixed headers of sendRequest2 are not sent; the
            // query carries timestamp=0 and locale=en.
            string result = EyeCarrot.sendWebData(EyeCarrot.url + "api/Activity/lightlist", "GET", "timestamp=0&locale=en", token, "application/json");
            ActivityResponse resp = fromJson<ActivityResponse>(result);
            if (resp != null && resp.Status == 200) {
                return resp.Result.ToArray();
            } else throw new normeto.libs.NORMETOException("EyeCarrot Integration", resp.Status.ToString() + " " + resp.ErrorCode.ToString());
        }

		/// <summary>
		/// Assigns an activity as home therapy.  Returns the service response.
		/// </summary>
		/// <returns>The bulk response.</returns>
		/// <param name="token">Token.</param>
		/// <param name="activityID">Activity ID.</param>
		/// <param name="registrationID">Registration ID.</param>
		/// <param name="userID">User ID.</param>
		public static HomeTherapyBulkResponse setHomeTherapy(string token, int activityID, int registrationID, int userID) {
            // Wraps a single assignment in the bulk envelope. HT2Update, HT2Close and
            // HT2CloseByActivityId stay null; the assignment's period, frequency, repetitions and
            // displayOrder stay 0, and details and note stay null.
            HomeTherapyBulk bulk = new HomeTherapyBulk();
            bulk.HT2Assign = new List<HT2Assign>();
            HT2Assign array = new HT2Assign();
            array.activityId = activityID;
            array.registrationId = registrationID;
            array.userId = userID;
            bulk.HT2Assign.Add(array);
            // Must go through sendWebData: its builder writes a body for PUT, whereas sendRequest2
            // would send a PUT as a GET with no body.
            string result = EyeCarrot.sendWebData(EyeCarrot.url + "api/HomeTherapyToDo/bulk", "PUT", EyeCarrot.ToJson(bulk), token, "application/json");
            HomeTherapyBulkResponse resp = fromJson<HomeTherapyBulkResponse>(result);
            if (resp != null && resp.Status == 200) {
                // The raw reply is echoed only on success, and the whole envelope is returned
                // rather than its Result list.
                System.Console.WriteLine(result);
                return resp;
            } else throw new normeto.libs.NORMETOException("EyeCarrot Integration", resp.Status.ToString() + " " + resp.ErrorCode.ToString());
        }

        //regid = registration id
        public static Activity[] getPatientSummary(string token, int regid) {
            // Path example: regid 42 gives
            // api/patient/42/appointment/summarized?timestamp=0&locale=en. The reply is mapped as
            // an ActivityResponse, so its items are read as Activity objects.
            string result = EyeCarrot.sendWebData(EyeCarrot.url + "api/patient/" + regid.ToString() + "/appointment/summarized", "GET", "timestamp=0&locale=en", token, "application/json");
            ActivityResponse resp = fromJson<ActivityResponse>(result);
            if (resp != null && resp.Status == 200) {
                return resp.Result.ToArray();
            } else throw new normeto.libs.NORMETOException("EyeCarrot Integration", resp.Status.ToString() + " " + resp.ErrorCode.ToString());
        }
    }

    /// <summary>
    /// Login request body; LitJson writes each property under its own name, so these names are the
    /// keys the login endpoint receives.
    /// </summary>
    public class Login {
        public string username { get; set; }
        public string password { get; set; }
        public string deviceId { get; set; }
        public string deviceVersion { get; set; }
        public string deviceScreenSize { get; set; }
        public string deviceType { get; set; }
        public string deviceToken { get; set; }
        public string phrase { get; set; }
        public string hook { get; set; }
        public Login() {
        }
    }
    /// <summary>
    /// Mapped from the Result of a successful login; getToken reads only
    /// MobileServiceAuthenticationToken from it.
    /// </summary>
    public class LoginResult {
        public string First { get; set; }
        public string Last { get; set; }
        public string Email { get; set; }
        public string UserId { get; set; }
        public string AccountId { get; set; }
        public string Locale { get; set; }
        public string UserName { get; set; }
        public string MobileServiceAuthenticationToken { get; set; }
        public List<string> Roles { get; set; }
        public string HighestAccountSecurityClaim { get; set; }
        public bool ForcePasswordChange { get; set; }
        public bool HasOnboarded { get; set; }
        public string locationId { get; set; }
        public string organizationId { get; set; }
        public string environment { get; set; }
        public int errorType { get; set; }
        public string promoCode { get; set; }
        public string orgName { get; set; }
        public int orgTypeId { get; set; }
        public string imageUri { get; set; }
        public bool visible { get; set; }
        public bool system { get; set; }
        public LoginResult() {
        }
    }
    /// <summary>
    /// Envelope whose Result stays untyped JsonData, so one class can hold any result shape until
    /// it is mapped again, as getToken does.
    /// </summary>
    public class Response : ListResponse {
        public JsonData Result { get; set; }
        public Response() {
        }
    }
    public class OrganizationResult {
        public string name { get; set; }
        public string typeCode { get; set; }
        public int orgTypeId { get; set; }
        public string companyURL { get; set; }
        public string imageUri { get; set; }
        public string azureStorageId { get; set; }
        public string originalFileName { get; set; }
        public bool sandbox { get; set; }
        public int sourceOrgId { get; set; }
        public int billingStartTS { get; set; }
        public int billingCycleDayOfMonth { get; set; }
        public int nextBillingTS { get; set; }
        public string promoCodeOwn { get; set; }
        public string promoCodeCreatedWith { get; set; }
        public bool disabled { get; set; }
        public string disabledReasonCode { get; set; }
        public int disabledReasonErr { get; set; }
        public int Id { get; set; }
        public int createdAt { get; set; }
        public int updatedAt { get; set; }
        public string modifiedBy { get; set; }
        public string createdBy { get; set; }
        public bool deleted { get; set; }
        public bool archived { get; set; }
        public int testScenarioId { get; set; }
        public string uniqueId { get; set; }
        public int organizationId { get; set; }
        public bool visible { get; set; }
        public bool system { get; set; }
        public OrganizationResult() {
        }
    }

    /// <summary>
    /// Staff entry nested in Patient.MyStaff.
    /// </summary>
    public class MyStaff
    {
        public int accountId { get; set; }
        public string first { get; set; }
        public string last { get; set; }
        public string sourceType { get; set; }
        public int sourceTypeId { get; set; }
        public string email { get; set; }
        public string phoneNumber { get; set; }
        public string imageUri { get; set; }
        public bool userCanInteract { get; set; }
        public bool primary { get; set; }
        public string userName { get; set; }
    }
    /// <summary>
    /// Each group field is kept as untyped JsonData, so any JSON shape is accepted there.
    /// </summary>
    public class PatientGroups {
        public int userId { get; set; }
        public JsonData AsMember { get; set; }
        public JsonData AsPrimary { get; set; }
        public JsonData AsSecondary { get; set; }
        public PatientGroups() { }
    }

    /// <summary>
    /// Envelope for a list of patients, as read by getPatients.
    /// </summary>
    public class ListPatientResponse : ListResponse {
        public List<Patient> Result { get; set; }
        public ListPatientResponse() { }
    }

    /// <summary>
    /// Envelope for a single patient, as read by registerPatient.
    /// </summary>
    public class PatientResponse : ListResponse {
        public Patient Result { get; set; }
        public PatientResponse() { }
    }

    /// <summary>
    /// Fields shared by every reply envelope. Callers treat Status 200 as success and put Status
    /// and ErrorCode into the exception otherwise. When mapping fails both stay 0, so the exception
    /// text is "0 0".
    /// </summary>
    public class ListResponse {
        public int Timestamp { get; set; }
        public int Status { get; set; }
        public int ErrorCode { get; set; }
        public object Message { get; set; }
        public object Message1 { get; set; }
        public string Version { get; set; }
        /// <summary>
        /// Null messages print as empty; for Status 200 with no messages the result is "Status:
        /// 200," followed by two spaces.
        /// </summary>
        public override string ToString() {
            return "Status: " + Status.ToString() + ", " + ((Message != null) ? Message.ToString() : "") + " " + ((Message1 != null) ? Message1.ToString() : "");
        }
        public ListResponse() {
        }
    }
    /// <summary>
    /// Patient record used both in replies and as the registerPatient body; patientGroups is
    /// untyped JsonData, and the object-typed fields accept whatever JSON value arrives.
    /// </summary>
    public class Patient {
        public int Id { get; set; }
        public string userName { get; set; }
        public string first { get; set; }
        public string last { get; set; }
        public string email { get; set; }
        public int createdAt { get; set; }
        public int updatedAt { get; set; }
        public string modifiedBy { get; set; }
        public string createdBy { get; set; }
        public int staff_1_Id { get; set; }
        public int staff_2_Id { get; set; }
        public List<MyStaff> MyStaff { get; set; }
        public int registrationId { get; set; }
        public int userId { get; set; }
        public int organizationId { get; set; }
        public int locationId { get; set; }
        public bool isRegistered { get; set; }
        public int patientAccountId { get; set; }
        public string imageUri { get; set; }
        public object doctorImageUri { get; set; }
        public object clinicianImageUri { get; set; }
        public string dob { get; set; }
        public string password { get; set; }
        public int birthMonth { get; set; }
        public int birthYear { get; set; }
        public int sex { get; set; }
        public int handedness { get; set; }
        public int expectedNumberOfWeeks { get; set; }
        public int startedAtNumberOfWeeks { get; set; }
        public bool guardian { get; set; }
        public bool unbillable { get; set; }
        public bool archived { get; set; }
        public bool visible { get; set; }
        public JsonData patientGroups { get; set; }
        public object createdGroup { get; set; }
    }
    /// <summary>
    /// One text entry of an Activity, carrying its activityId and locale.
    /// </summary>
    public class Detail {
        public int activityId { get; set; }
        public string purpose { get; set; }
        public string name { get; set; }
        public string locale { get; set; }
        public string shortDescription { get; set; }
        public string longDescription { get; set; }
        public string note { get; set; }
        public string activitySummary { get; set; }
        public int activityDetailTypeId { get; set; }
        public object activityDetailType { get; set; }
        public object nameOriginal { get; set; }
        public string theory { get; set; }
        public string synonyms { get; set; }
        public int organizationId { get; set; }
        public int Id { get; set; }
        public int createdAt { get; set; }
        public int updatedAt { get; set; }
        public string modifiedBy { get; set; }
        public string createdBy { get; set; }
        public bool deleted { get; set; }
        public string hook { get; set; }
        public int testScenarioId { get; set; }
    }
    /// <summary>
    /// Activity as read by getActivities and getPatientSummary. ToString returns name, so anything
    /// that formats the object with ToString shows only the name.
    /// </summary>
    public class Activity {
        public string name { get; set; }
        public string description { get; set; }
        public string identifier { get; set; }
        public string draftIdentifier { get; set; }
        public bool canBeAssignedAsHomeTherapy { get; set; }
        public object imageUri { get; set; }
        public int processingStatus { get; set; }
        public bool published { get; set; }
        public bool visible { get; set; }
        public bool archived { get; set; }
        public bool system { get; set; }
        public bool customizedGlobal { get; set; }
        public List<Detail> Details { get; set; }
        public List<object> Materials { get; set; }
        public List<object> Categories { get; set; }
        public List<object> MediaFiles { get; set; }
        public string uniqueId { get; set; }
        public int Id { get; set; }
        public string mongoId { get; set; }
        public string thisType { get; set; }
        public int createdAt { get; set; }
        public int updatedAt { get; set; }
        public string modifiedBy { get; set; }
        public string createdBy { get; set; }
        public int organizationId { get; set; }
        public bool deleted { get; set; }
        public string sku { get; set; }
        public int schemaVersion { get; set; }
        public int dataVersion { get; set; }
        public int version { get; set; }
        public override string ToString() {
            return this.name;
        }
    }
    public class ActivityResponse : ListResponse {
        public List<Activity> Result { get; set; }
        public ActivityResponse() {
        }
    }
    /// <summary>
    /// Assigned home-therapy item as returned by getHomeTherapy.
    /// </summary>
    public class HomeTherapy {
        public int activityId { get; set; }
        public string name { get; set; }
        public int userId { get; set; }
        public int registrationId { get; set; }
        public int resourceAccountId { get; set; }
        public int displayOrder { get; set; }
        public string note { get; set; }
        public string details { get; set; }
        public int period { get; set; }
        public int frequency { get; set; }
        public int assignaDate { get; set; }
        public int activeEndDate { get; set; }
        public int repetitions { get; set; }
        public object activity { get; set; }
        public object activityLight { get; set; }
        public int Id { get; set; }
        public int createdAt { get; set; }
        public int updatedAt { get; set; }
        public string modifiedBy { get; set; }
        public string createdBy { get; set; }
        public bool deleted { get; set; }
        public object hook { get; set; }
        public int testScenarioId { get; set; }
        /// <summary>
        /// Example: deleted true, name Walk, note daily and details empty give "[deleted] Walk :
        /// daily"; an empty note or details adds nothing.
        /// </summary>
        public override string ToString() {
            StringBuilder sb = new StringBuilder();
            if (deleted)
                sb.Append("[deleted] ");
            sb.Append(name);
            if(!string.IsNullOrEmpty(note))
                sb.Append(" : ").Append(note);
            if (!string.IsNullOrEmpty(details))
                sb.Append(" : ").Append(details);
            return sb.ToString();
        }
    }
    public class HomeTherapyResponse : ListResponse {
        public List<HomeTherapy> Result { get; set; }
        public HomeTherapyResponse() {
        }
    }
    /// <summary>
    /// Reply to setHomeTherapy; its Result is mapped as a list of bulk envelopes.
    /// </summary>
    public class HomeTherapyBulkResponse : ListResponse {
        public List<HomeTherapyBulk> Result { get; set; }
        public HomeTherapyBulkResponse() {
        }
    }

    //HomeTheapyToDo is for assigned tasks to a client/parent.
    public class HT2Assign {
        /// <summary>
        /// Fields of one new assignment; setHomeTherapy fills only activityId, userId and
        /// registrationId.
        /// </summary>
        public int activityId { get; set; }
        public int userId { get; set; }
        public int registrationId { get; set; }
        public int period { get; set; }
        public int frequency { get; set; }
        public string details { get; set; }
        public string note { get; set; }
        public int repetitions { get; set; }
        public int displayOrder { get; set; }
    }
    public class HT2Update {
        /// <summary>
        /// Update entry addressed by the item's Id rather than by activity and user.
        /// </summary>
        public int Id { get; set; }
        public int period { get; set; }
        public int frequency { get; set; }
        public string details { get; set; }
        public string note { get; set; }
        public int repetitions { get; set; }
        public int displayOrder { get; set; }
    }
    public class HT2CloseByActivityId {
        /// <summary>
        /// Same fields as HT2Assign, used as entries of the HT2CloseByActivityId list.
        /// </summary>
        public int activityId { get; set; }
        public int userId { get; set; }
        public int registrationId { get; set; }
        public int period { get; set; }
        public int frequency { get; set; }
        public string details { get; set; }
        public string note { get; set; }
        public int repetitions { get; set; }
        public int displayOrder { get; set; }
    }
    public class HomeTherapyBulk {
        /// <summary>
        /// Bulk request body: each list is written under a JSON key of the same name, and
        /// setHomeTherapy fills only HT2Assign. HT2Close holds plain integers rather than objects.
        /// </summary>
        public List<HT2Assign> HT2Assign { get; set; }
        public List<HT2Update> HT2Update { get; set; }
        public List<int> HT2Close { get; set; }
        public List<HT2CloseByActivityId> HT2CloseByActivityId { get; set; }
    }
}
