/*
 * Wraps this program's calls to the VSP web services. Each public static method builds a criteria
 * object or query string, turns it into JSON where the call has a body, and passes method, path,
 * data and content type to VSPConnection.getVSP or getVSPCatalog, which return the typed result.
 * Claim calls first pass through vspClaimValidated, which writes validation messages onto the
 * claim and skips the request when a rule fails. DownloadListType names the downloadable reference
 * lists, and getListTypeTableName maps them to local table names. getData is a separate raw POST
 * path that returns parsed name/value pairs.
 */
using NORMETO.VSP.Interface;
using normeto.opti.utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Web;

namespace NORMETO.VSP {

    #region enums
    public class NORMETOWebRequest {
        /// <summary>
        /// Prefix shared by every table name getListTypeTableName builds, e.g. "vspef" plus
        /// "_cl_manu" gives "vspef_cl_manu".
        /// </summary>
        public const string vsptableprefix = "vspef";

        /// <summary>
        /// Each member's Description holds the relative API path for lists that have one; the other
        /// members hold "n/a" or a placeholder note instead of a path.
        /// </summary>
        public enum DownloadListType {
            [Description("/contact-lens-api/contactlens/modality")]
            ContactLensModality,
            [Description("/contact-lens-api/contactlens/materials")]
            ContactLensMaterial,
            [Description("/contact-lens-api/contactlens/manufacturers")]
            ContactLensManufacturers,
            [Description("/claims-online-reference-api/claims-online-reference/services")]
            ContactLensServices,
            [Description("/claims-online-reference-api/claims-online-reference/reasons")]
            ContactLensReasons,
            [Description("n/a")]
            ContactLensSupplyProgram,

            [Description("/cataloglens-consumption-api/spectaclelenses")]
            LensStyle,
            [Description("/cataloglens-consumption-api/labservices/arcoatings")]
            AntiReflectiveCoatingOptions,
            [Description("/cataloglens-consumption-api/lensvisiontypes")]
            VisionType,
            [Description("/cataloglens-consumption-api/lensmaterialtypes")]
            LensMaterial,
            [Description("/cataloglens-consumption-api/labservices/scratchcoatings")]
            ScratchCoatingOptions,
            [Description("/cataloglens-consumption-api/labservices/miscellaneousservices/mirrorskicoatings")]
            MirrorSkiCoatingOptions,
            [Description("/cataloglens-consumption-api/labservices/miscellaneousservices/glasscoatings")]
            GlassCoatingOptions,
            [Description("/cataloglens-consumption-api/labservices/miscellaneousservices/uvcoatings")]
            UVCoatingOptions,
            [Description("/cataloglens-consumption-api/labservices/miscellaneousservices/tintcolors")]
            Tint,
            [Description("/cataloglens-consumption-api/labservices/miscellaneousservices/tinttypes")]
            LensTintType,
            [Description("/lab-laborderapi-web/laborders/referencelists/tintsamplecodes")]
            LensTintTypeSamples,
            [Description("/cataloglens-consumption-api/labservices/miscellaneousservices/edges")]
            LensEdge,
            [Description("/cataloglens-consumption-api/labservices/miscellaneousservices/bevel")]
            LensBevel,

            [Description("may be updated...")]
            ExamCptCodes,
            [Description("n/a")]
            ExamTypes,

            [Description("to be updated...")]
            LabsList,
            [Description("to be updated...")]
            LensThickness,

            [Description("may be updated...")]
            FrameShape,
            [Description("may be updated")]
            FrameSupplier,
            [Description("may be updated")]
            FrameType,

            [Description("n/a")]
            NosePads,
            [Description("n/a")]
            SlabOff,
            [Description("n/a")]
            PressOnPrism,

            [Description("n/a")]
            ReplacementRepairReason,
            [Description("n/a")]
            Newsletter,
            [Description("n/a")]
            RelationshipCode,

            // The lists of the VSP catalog that the practice's catalog tables (NORMETOAdmin.getList)
            // are filled from; their catalog paths are not known here, so they carry no path.
            [Description("n/a")]
            VSP_Catalog_Lenses,
            [Description("n/a")]
            VSP_Catalog_Lens_VisionType,
            [Description("n/a")]
            VSP_Catalog_Lens_MaterialType,
            [Description("n/a")]
            VSP_Catalog_Lens_Manufacturer,
            [Description("n/a")]
            VSP_Catalog_UPC_Codes,
            [Description("n/a")]
            VSP_Catalog_Thickness,
            [Description("n/a")]
            VSP_Catalog_TreatmentType_Anti_reflective,
            [Description("n/a")]
            VSP_Catalog_TreatmentType_Anti_scratch,
            [Description("n/a")]
            VSP_Catalog_TreatmentType_Aspheric,
            [Description("n/a")]
            VSP_Catalog_TreatmentType_Colored,
            [Description("n/a")]
            VSP_Catalog_TreatmentType_Diamond_Hard,
            [Description("n/a")]
            VSP_Catalog_TreatmentType_Mirror_coat,
            [Description("n/a")]
            VSP_Catalog_TreatmentType_Oil_Treatment,
            [Description("n/a")]
            VSP_Catalog_TreatmentType_Photochromic,
            [Description("n/a")]
            VSP_Catalog_TreatmentType_Polarized,
            [Description("n/a")]
            VSP_Catalog_TreatmentType_Ultraviolet,
            [Description("n/a")]
            VSP_Catalog_CL_MaterialType,
            [Description("n/a")]
            VSP_Catalog_CL_ColorGroup,
            [Description("n/a")]
            VSP_Catalog_CL_BrandName,
            [Description("n/a")]
            VSP_Catalog_Exams_CPT,
            [Description("n/a")]
            VSP_Catalog_Exams_ICD,
            [Description("n/a")]
            VSP_Catalog_Frame_Supplier,
            [Description("n/a")]
            VSP_Catalog_Frame_Type,
            [Description("n/a")]
            VSP_Catalog_Frame_Shape,
            [Description("n/a")]
            VSP_Catalog_Frame_Color,
            [Description("n/a")]
            VSP_Catalog_Frame_NosePads,
            [Description("n/a")]
            VSP_Catalog_Frame_SlabOff,
            [Description("n/a")]
            VSP_Catalog_Frame_PressOnPrism
        }
        #endregion

        public NORMETOWebRequest() {
        }

        public NORMETOWebRequest(string clientId) : this() {
        }

        #region get request
        /// <summary>
        /// Sends postData as a form-encoded POST to uri and returns the reply parsed by
        /// ResponseParser into name/value pairs. Failures while sending or reading don't throw out
        /// of here: they are caught, logged if asked, and turned into a two-entry list, so the
        /// caller always gets a list back.
        /// </summary>
        public List<VSPNameValue> getData(string uri,
                                     string postData,
                                     bool logResponse,
                                     string rootDir) {
            HttpWebRequest request = (HttpWebRequest) WebRequest.Create(uri.ToString());
            // Encoding.ASCII replaces any non-ASCII character with '?'. ContentLength below is set
            // from this byte count, so the two must come from the same array.
            byte[] bytes1 = Encoding.ASCII.GetBytes(postData);
            string responseFromServer = string.Empty;
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.ContentLength = bytes1.Length;
            request.Referer = "http://www.testsite.com/";
            // KeepAlive off closes the connection after each call; redirects are followed
            // automatically.
            request.KeepAlive = false;
            request.AllowAutoRedirect = true;
            request.UserAgent = "ePractice";
            // Both timeouts are in milliseconds, so 10000000 allows about 2.8 hours for the
            // connection and for each read or write.
            request.Timeout = 10000000;
            request.ReadWriteTimeout = 10000000;
            request.Proxy = WebRequest.GetSystemWebProxy();
            try {
                // The body must be written and closed before GetResponse is called. The using
                // blocks dispose the stream, response and reader even when reading fails.
                using (Stream requestStream = request.GetRequestStream()) {
                    requestStream.Write(bytes1, 0, bytes1.Length);
                    requestStream.Flush();
                    requestStream.Close();
                }

                using (HttpWebResponse httpWebResponse = (HttpWebResponse) request.GetResponse()) {
                    using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream())) {
                        responseFromServer = streamReader.ReadToEnd();
                        streamReader.Close();
                    }
                }
            }
            catch (Exception ex) {
                // Only the exception message and any inner exception message are logged, joined by
                // "; ", to VSPTransaction.log under rootDir's Logs folder.
                if (logResponse) {
                    var log = new logVSPTransaction($"{rootDir}\\Logs\\VSPTransaction.log");
                    log.saveResponse(ex.Message + "; " + (ex.InnerException != null ? ex.InnerException.Message : ""));
                }

                // Keys "Eid" and "Eld" make up the error list, the second carrying the exception
                // message. It is returned in place of parsed data so that a failed call still
                // yields a list.
                var errorresponse = new List<VSPNameValue>();
                errorresponse.Add(new VSPNameValue("Eid", "14"));
                errorresponse.Add(new VSPNameValue("Eld", ex.Message));
                return errorresponse;
            }

            // The raw reply text is logged before parsing, so the log holds exactly what the
            // server sent.
            if (logResponse) {
                var log = new logVSPTransaction($"{rootDir}\\Logs\\VSPTransaction.log");
                log.saveResponse(responseFromServer);
            }

            var parser = new ResponseParser(responseFromServer);

            return parser.ParsedData;
        }
        #endregion

        #region list downloads
        /// <summary>
        /// Maps a list type to the local table its rows go into, e.g. LensBevel gives
        /// "vspef_lensbevel". Types with no table return an empty string, whether they have an
        /// explicit case or none at all (Newsletter, ContactLensSupplyProgram and every
        /// VSP_Catalog_ member). An empty result therefore means no table.
        /// </summary>
        public static string getListTypeTableName(DownloadListType t) {
            switch (t) {
                case DownloadListType.ExamCptCodes:
                case DownloadListType.ExamTypes:
                    return string.Empty;
                case DownloadListType.LabsList:
                    return string.Empty;
                case DownloadListType.LensThickness:
                    return string.Empty;
                case DownloadListType.FrameShape:
                    return string.Empty;
                case DownloadListType.FrameSupplier:
                    return string.Empty;
                case DownloadListType.FrameType:
                    return string.Empty;
                case DownloadListType.NosePads:
                    return string.Empty;
                case DownloadListType.SlabOff:
                    return string.Empty;
                case DownloadListType.PressOnPrism:
                    return string.Empty;
                case DownloadListType.ReplacementRepairReason:
                    return string.Empty;
                case DownloadListType.ContactLensManufacturers:
                    return $"{vsptableprefix}_cl_manu";
                case DownloadListType.ContactLensModality:
                    return $"{vsptableprefix}_cl_modality";
                case DownloadListType.ContactLensServices:
                    return $"{vsptableprefix}_cl_service";
                case DownloadListType.ContactLensReasons:
                    return $"{vsptableprefix}_cl_reason";
                case DownloadListType.ContactLensMaterial:
                    return $"{vsptableprefix}_cl_material";
                case DownloadListType.LensMaterial:
                    return $"{vsptableprefix}_lensmaterial";
                case DownloadListType.LensStyle:
                    return $"{vsptableprefix}_lenses";
                case DownloadListType.LensBevel:
                    return $"{vsptableprefix}_lensbevel";
                case DownloadListType.LensEdge:
                    return $"{vsptableprefix}_lensedge";
                case DownloadListType.AntiReflectiveCoatingOptions:
                    return $"{vsptableprefix}_lens_ar";
                case DownloadListType.GlassCoatingOptions:
                    return $"{vsptableprefix}_lens_glass";
                case DownloadListType.MirrorSkiCoatingOptions:
                    return $"{vsptableprefix}_lens_mirror";
                case DownloadListType.ScratchCoatingOptions:
                    return $"{vsptableprefix}_lens_scratch";
                case DownloadListType.UVCoatingOptions:
                    return $"{vsptableprefix}_lens_uv";
                case DownloadListType.Tint:
                    return $"{vsptableprefix}_lens_tint";
                case DownloadListType.LensTintType:
                    return $"{vsptableprefix}_lens_tinttype";
                case DownloadListType.LensTintTypeSamples:
                    return $"{vsptableprefix}_lens_tintsample";
                case DownloadListType.VisionType:
                    return $"{vsptableprefix}_lensvision";
            }

            return string.Empty;
        }

        /// <summary>
        /// Downloads a list through VSPConnection.getVSPCatalog, deserialized as T, with a GET.
        /// When since is set, the criteria carry since, a page size of 200 and an empty
        /// searchContextId. When since is null or empty, no criteria are sent. bw and form are
        /// passed on unchanged.
        /// </summary>
        public static List<T> getList<T>(BackgroundWorker bw, DownloadListType listType, IForm form, string phoneID, string since = "") {

            string searchCriteria = string.Empty;
            if (! string.IsNullOrEmpty(since))
                searchCriteria = $"since={since}&pageSize=200&searchContextId=";
       
            var result = VSPConnection.getVSPCatalog<T>(bw, form, phoneID, "GET", listType, searchCriteria);
            return result;
        }
        #endregion

        /// <summary>
        /// Returns the first office found for the phone, or null. getOffices already turns an empty
        /// array into null, so result[0] only runs on a non-empty array.
        /// </summary>
        public static VSP_Office getOffice(string phone, IForm form) {
            var result = getOffices(phone, form);
            if (result == null)
                return null;

            return result[0];
        }

        public static VSP_Office[] getOffices(string phone, IForm form) {
            VSP_Criteria_Office office = new VSP_Criteria_Office();
            // Criteria data
            office.officePhoneNumber = NORMETOString.getNumericStr(phone);

            string postData = normeto.opti.utilities.Utilities.obj2json(office);

            // phone serves both as the search criterion in the body and as the office id passed to
            // getVSP.
            VSP_Office[] result = VSPConnection.getVSP<VSP_Office[]>( form, phone, "POST", "/vspoffices", postData, "application/vnd.vsp.eyefinity.ch.vspofficescriteria", true);
            // A null reply and an empty array both come back as null, so callers need to test only
            // for null.
            if (result == null || result.Length < 1)
                return null;
            return result;
        }

        /// <summary>
        /// Searches members by first and last name plus optional birth date, policy id, last four
        /// digits of the policy id and zip code; the optional strings default to empty. A null
        /// reply becomes an empty array, so callers can loop over the result without a null check.
        /// </summary>
        public static VSP_Member[] getVSPMembers(IForm form, string phoneID,
                                            string firstname, string lastname,
                                            string dob="", string memberPolicyId="",
                                            string memberPolicyIdLastFour="", string memberZipCode="",
                                            bool includeDependents=false, bool searchOnlyActiveMembers=true) {
            VSP_Criteria_Member member = new VSP_Criteria_Member();
            member.memberFirstName = firstname;
            member.memberLastName = lastname;
            member.memberDob = dob;
            member.memberPolicyId = memberPolicyId;
            member.memberPolicyIdLastFour = memberPolicyIdLastFour;
            member.memberZipCode = memberZipCode;
            member.includeDependents = includeDependents;
            member.searchOnlyActiveMembers = searchOnlyActiveMembers;

            string postData = normeto.opti.utilities.Utilities.obj2json(member);
            VSP_Member[] result = VSPConnection.getVSP<VSP_Member[]>(form, phoneID, "POST", "/vspmembers", postData, "application/vnd.vsp.eyefinity.ch.vspmemberscriteria", true);
            if (result == null)
                return new VSP_Member[0];
            return result;
        }

        public static VSP_Member getVSPMember(IForm form, string phoneID, string insuranceClientID, string divisionID, string subscriberConsumerID, string consumerID) {
            // The four keys go into the path in this order: client, division, subscriber consumer,
            // consumer. A GET sends no body and no content type.
            return VSPConnection.getVSP<VSP_Member>(form, phoneID, "GET", $"/vspmembers/{insuranceClientID}/{divisionID}/{subscriberConsumerID}/{consumerID}", string.Empty, string.Empty, true);
        }

        /// <summary>
        /// Builds criteria from the four ids, with subscriberID going into subscriberConsumerId.
        /// The plan summary report flag stays false, so the criteria overload never looks up a
        /// service location here.
        /// </summary>
        public static VSP_Eligibility getVSPEligibility(IForm form, string phoneID, string insuranceClientID, string divisionID, string consumerID, string subscriberID) {
            VSP_Criteria_Eligibility eligibility = new VSP_Criteria_Eligibility();
            eligibility.clientId = insuranceClientID;
            eligibility.divisionId = divisionID;
            eligibility.consumerId = consumerID;
            eligibility.subscriberConsumerId = subscriberID;
            return getVSPEligibility(form, phoneID, eligibility);
        }

        /// <summary>
        /// Like the overload above, but the caller chooses whether to include the plan summary
        /// report and may supply the service location. If the report is wanted and serviceLocation
        /// is null, the criteria overload looks it up.
        /// </summary>
        public static VSP_Eligibility getVSPEligibility(IForm form, string phoneID, string insuranceClientID, string divisionID, string consumerID, string subscriberID, bool includePlanSummaryReport, VSP_Location serviceLocation) {
            VSP_Criteria_Eligibility eligibility = new VSP_Criteria_Eligibility();
            eligibility.clientId = insuranceClientID;
            eligibility.divisionId = divisionID;
            eligibility.consumerId = consumerID;
            eligibility.subscriberConsumerId = subscriberID;
            eligibility.includeVspPlanSummaryReport = includePlanSummaryReport;
            eligibility.serviceLocation = serviceLocation;
            return getVSPEligibility(form, phoneID, eligibility);
        }

        /// <summary>
        /// Takes the ids from a membership and always asks for the plan summary report, so the
        /// office's service location is looked up when missing. A null member leaves the ids unset;
        /// the required-id checks then show their messages and the request still goes out.
        /// </summary>
        public static VSP_Eligibility getVSPEligibility(IForm form, string phoneID, VSP_Membership member) {
            VSP_Criteria_Eligibility eligibility = new VSP_Criteria_Eligibility();
            if (member != null) {
                eligibility.clientId = member.memberPolicyKey.clientId;
                eligibility.divisionId = member.memberPolicyKey.divisionId;
                eligibility.consumerId = member.consumerId;
                eligibility.subscriberConsumerId = member.memberPolicyKey.subscriberConsumerId;
            }
            eligibility.includeVspPlanSummaryReport = true;
            return getVSPEligibility(form, phoneID, eligibility);
        }

        /// <summary>
        /// Checks the required ids, fills in the service location when the plan summary report
        /// needs one, then POSTs the criteria as JSON to /vspeligibility/. A missing id only shows
        /// a message box; it doesn't stop the request.
        /// </summary>
        public static VSP_Eligibility getVSPEligibility(IForm form, string phoneID,
                                                        VSP_Criteria_Eligibility eligibility) { // eligibility criteria
            if (string.IsNullOrEmpty(eligibility.clientId))
                System.Windows.Forms.MessageBox.Show("Client ID is required");

            if (string.IsNullOrEmpty(eligibility.divisionId))
                System.Windows.Forms.MessageBox.Show("Division ID is required");

            if (string.IsNullOrEmpty(eligibility.consumerId))
                System.Windows.Forms.MessageBox.Show("Cosumer ID is required");

            // The location comes from the office found by phone. The test environment uses a fixed
            // office number, and otherwise phoneID is used. A null office outside test leaves the
            // location null.
            if (eligibility.includeVspPlanSummaryReport && eligibility.serviceLocation == null) {
                try {
                    if (VSPConnection.testEnvironment) {
                        var office = getOffice("9163456789", form);
                        eligibility.serviceLocation = office.serviceLocation;
                    } else {
                        var office = getOffice(phoneID, form);
                        if (office != null)
                            eligibility.serviceLocation = office.serviceLocation;
                    }

                } catch (Exception ex) {
                    // carry on, this just means we did not get the service location which can make a request exception anyways
                    if (ex.Message.Contains("{\"error\":\"404\",\"description\":\"Not Found"))
                        throw;
                    // Apart from the 404 Not Found reply rethrown above, a failure here drops the
                    // plan summary report rather than failing the whole request, and the user is
                    // told why.
                    eligibility.includeVspPlanSummaryReport = false;
                    normeto.opti.utilities.Logger.MessageBoxShow($"There was an error getting the service location information about your office from Eyefinity.  Your requests for Eligibility for office id [{phoneID}] will not include the Plan Summary Report until this is corrected on Eyefinity.com");
                }
            }

            // serviceLocation, when one was found, is now part of the JSON body.
            string postData = normeto.opti.utilities.Utilities.obj2json(eligibility);
            return VSPConnection.getVSP<VSP_Eligibility>(form, phoneID, "POST", "/vspeligibility/", postData, "application/json", true);
        }

        // -- Service Request
        public static VSP_ServiceRequest createVSPServiceRequest(IForm form, string phoneID,
                                                           VSP_Eligibility e, VSP_Package p, string eligibleItem,
                                                           string effectiveDate = "") {
            // Asks authorization for one item. Unlike the package overload below, consumerId here
            // is the subscriber's consumer id from the policy key, not the patient's own
            // consumerId.
            VSP_Criteria_ServiceRequest request = new VSP_Criteria_ServiceRequest();
            request.clientId = e.clientId;
            request.divisionId = e.divisionId;
            request.consumerId = e.membership.memberPolicyKey.subscriberConsumerId;
            request.networkId = p.networkId;
            request.productPackageName = p.productPackageName;
            request.authorizableItems = new string[] { eligibleItem };
            request.effectiveDate = effectiveDate;
            return createVSPServiceRequest(form, phoneID, request);
        }

        /// <summary>
        /// Asks authorization for every eligible item in the package. Each item's productCatalogKey
        /// fills authorizableItems in the same order, so two items give a two-entry array.
        /// consumerId is the membership's own consumerId.
        /// </summary>
        public static VSP_ServiceRequest createVSPServiceRequest(IForm form, string phoneID,
                                                           VSP_Eligibility e, VSP_Package p,
                                                           string effectiveDate = "") {
            VSP_Criteria_ServiceRequest request = new VSP_Criteria_ServiceRequest();
            request.clientId = e.clientId;
            request.divisionId = e.divisionId;
            request.consumerId = e.membership.consumerId;
            request.networkId = p.networkId;
            request.productPackageName = p.productPackageName;
            request.authorizableItems = new string[p.eligibleItems.Length];
            for (int i = 0; i < p.eligibleItems.Length; i++)
                request.authorizableItems[i] = p.eligibleItems[i].productCatalogKey;
            request.effectiveDate = effectiveDate;
            return createVSPServiceRequest(form, phoneID, request);
        }

        /// <summary>
        /// Turns on all four reports and shows a message box for each missing required field. It
        /// then POSTs the criteria as JSON; missing fields don't stop the request.
        /// </summary>
        public static VSP_ServiceRequest createVSPServiceRequest(IForm form, string phoneID,
                                                        VSP_Criteria_ServiceRequest sr) {
            sr.includePatientCoverageReport = true;
            sr.includePatientHistoryReport = true;
            sr.includePatientRecordReport = true;
            sr.includeWellVisionSavingsReport = true;
            if (sr.authorizableItems == null) {
                System.Windows.Forms.MessageBox.Show("Missing Authorizable Items");
            }
            if (string.IsNullOrEmpty(sr.clientId)) {
                System.Windows.Forms.MessageBox.Show("Missing Members Client ID");
            }
            if (string.IsNullOrEmpty(sr.consumerId)) {
                System.Windows.Forms.MessageBox.Show("Missing Consumer ID");
            }
            if (string.IsNullOrEmpty(sr.divisionId)) {
                System.Windows.Forms.MessageBox.Show("Missing Division ID");
            }
            if (string.IsNullOrEmpty(sr.networkId)) {
                System.Windows.Forms.MessageBox.Show("Missing Network ID");
            }
            if (string.IsNullOrEmpty(sr.productPackageName)) {
                System.Windows.Forms.MessageBox.Show("Missing Product Package Name");
            }
            string postData = normeto.opti.utilities.Utilities.obj2json(sr);
            VSP_ServiceRequest serviceRequest = VSPConnection.getVSP<VSP_ServiceRequest>(form, phoneID, "POST", "/vspvisionservicerequests", postData, "application/vnd.vsp.eyefinity.ch.vspvisionservicerequestcriteria", true);
            return serviceRequest;
        }

        // simple service request search for a patient, this is used by other methods.
        public static VSP_ServiceRequest[] getVSPServiceRequests(IForm form, string phoneID, VSP_Membership pat, VSP_Member insu) {
            // Fetches every request under the insured's subscriber and keeps those whose patient
            // Equals pat. The match depends on VSP_Membership's Equals, and an empty array means
            // none matched.
            VSP_ServiceRequest[] srs = getVSPServiceRequests(form, phoneID, insu);
            List<VSP_ServiceRequest> patsrs = new List<VSP_ServiceRequest>();
            foreach (var r in srs)
                if (r.patient.Equals(pat))
                    patsrs.Add(r);
            return patsrs.ToArray();
        }

        /// <summary>
        /// Any NullReferenceException in the lookup, such as from a null insu or a subscriber
        /// without a policy key, gives an empty array. Other exceptions propagate.
        /// </summary>
        public static VSP_ServiceRequest[] getVSPServiceRequests(IForm form, string phoneID, VSP_Member insu) {
            try {
                return getVSPServiceRequests(form, phoneID, insu.clientId, insu.divisionId, insu.getSubscriber().memberPolicyKey.subscriberConsumerId);
            } catch (NullReferenceException) {
                return new VSP_ServiceRequest[0];
            }
            
        }

        // Simple service request search by the required codes - existing VSRs, currently created and not patient specific
        // searches by clientID, divisionID, and subscriberID
        public static VSP_ServiceRequest[] getVSPServiceRequests(IForm form, string phoneID, string clientID, string divisionID, string subscriberID) {
            // The query's consumerId parameter carries the subscriber id, e.g.
            // clientId=A&divisionId=B&consumerId=S.
            StringBuilder response = new StringBuilder();
            response.Append("clientId=").Append(clientID);
            response.Append("&divisionId=").Append(divisionID);
            response.Append("&consumerId=").Append(subscriberID);
            VSP_ServiceRequest[] result = VSPConnection.getVSP<VSP_ServiceRequest[]>(form, phoneID, "GET", "/vspvisionservicerequests", response.ToString(), string.Empty, false);
            // A null reply becomes an empty array so callers can loop over it directly.
            if (result == null)
                return new VSP_ServiceRequest[0];
            return result;
        }

        /// <summary>
        /// Fetches one request by number with the chosen reports. Each flag is sent in lowercase,
        /// so true becomes "true" rather than the "True" that bool.ToString gives. An empty number
        /// shows a message and returns null without a call.
        /// </summary>
        public static VSP_ServiceRequest getVSPServiceRequest(IForm form, string phoneID, string vsrNumber, bool coverageReport, bool ptHistory, bool ptRecord, bool wellVision) {
            if (string.IsNullOrEmpty(vsrNumber)) {
                System.Windows.Forms.MessageBox.Show("Missing VSR(Vision Service Request) Number");
                return null;
            }
            StringBuilder response = new StringBuilder();
            response.Append("includePatientCoverageReport=").Append(coverageReport.ToString().ToLower());
            response.Append("&includePatientHistoryReport=").Append(ptHistory.ToString().ToLower());
            response.Append("&includePatientRecordReport=").Append(ptRecord.ToString().ToLower());
            response.Append("&includeWellVisionSavingsReport=").Append(wellVision.ToString().ToLower());
            return VSPConnection.getVSP<VSP_ServiceRequest>(form, phoneID, "GET", $"/vspvisionservicerequests/{vsrNumber}", response.ToString(), string.Empty, false);
        }

        /// <summary>
        /// Returns false only when vsrNumber is empty or getVSP itself returns false. Any
        /// ApplicationException, whether or not its message is "Eyefinity says: OK", is caught and
        /// reported as success; other exceptions propagate.
        /// </summary>
        public static bool deleteVSPServiceRequest(IForm form, string phoneID, string vsrNumber) {
            if (string.IsNullOrEmpty(vsrNumber)) {
                System.Windows.Forms.MessageBox.Show("Missing VSR(Vision Service Request) Number");
                return false;
            }
            try {
                return VSPConnection.getVSP<bool>(form, phoneID, "DELETE", $"/vspvisionservicerequests/{vsrNumber}", string.Empty, string.Empty, true);
            } catch (System.ApplicationException ex) {
                if (ex.Message.Equals("Eyefinity says: OK"))
                    return true;
            }
            return true;
        }


        // ********
        //  Claim calls
        // ********
        public static VSP_Labs getVSPClaimLabs(IForm form, string phoneID, VSP_Claim claim) {
            // POSTs the claim as JSON to the labs endpoint. Unlike the other claim calls, it
            // doesn't run vspClaimValidated first.
            string postData = normeto.opti.utilities.Utilities.obj2json(claim);

            return VSPConnection.getVSP<VSP_Labs>(form, phoneID,
                                                  "POST",
                                                  "/vspclaimorder/labs",
                                                  postData,
                                                  "application/vnd.vsp.eyefinity.ch.vspclaimorder", true);
        }

        /// <summary>
        /// The action is set on the caller's own claim object before posting, so the passed claim
        /// keeps CALCULATE afterwards.
        /// </summary>
        public static VSP_Claim calculateVSPClaim(IForm form, string phoneID, VSP_Claim claim) {
            claim.action = VSP_Claim_Action.CALCULATE;
            return postVSPClaim(form, phoneID, claim);
        }

        /// <summary>
        /// Same path as calculateVSPClaim, but with VALIDATE.
        /// </summary>
        public static VSP_Claim validateVSPClaim(IForm form, string phoneID, VSP_Claim claim) {
            claim.action = VSP_Claim_Action.VALIDATE;
            return postVSPClaim(form, phoneID, claim);
        }

        // this is the guy in charge of the calulcation and validation items.  The action type of which it does is 
        // passed in on the passed in claim info provided.
        // returns a Claim that has computed data in it.
        private static VSP_Claim postVSPClaim(IForm form, string phoneID, VSP_Claim claim) {
            // When a local rule fails, the claim comes back unchanged except for the added
            // messages, and nothing is sent. Callers find the problems on the claim rather than as
            // an exception.
            if (!vspClaimValidated(claim))
                return claim;

            string postData = normeto.opti.utilities.Utilities.obj2json(claim);

            // Calculate and validate share this POST to /vspclaimorder; only claim.action differs
            // between them. Submit uses PUT on the same path.
            return VSPConnection.getVSP<VSP_Claim>(form, phoneID,
                                                  "POST",
                                                  "/vspclaimorder",
                                                  postData,
                                                  "application/vnd.vsp.eyefinity.ch.vspclaimorder", true);

        }

        /// <summary>
        /// The local check runs before SUBMIT is set, so a failing claim returns with its original
        /// action and report flags. A passing claim asks for the doctor service and packing slip
        /// reports and is sent by PUT.
        /// </summary>
        public static VSP_Claim submitVSPClaim(IForm form, string phoneID, VSP_Claim claim) {
            if (!vspClaimValidated(claim))
                return claim;

            claim.action = VSP_Claim_Action.SUBMIT;
            claim.includeDoctorServiceReport = true;
            claim.includePackingSlipReport = true;

            string postData = normeto.opti.utilities.Utilities.obj2json(claim);

            return VSPConnection.getVSP<VSP_Claim>(form, phoneID,
                                                   "PUT",
                                                   "/vspclaimorder",
                                                   postData,
                                                   "application/vnd.vsp.eyefinity.ch.vspclaimorder", true);

        }

        // return array of statuses for a list of tracking numbers
        public static VSP_Claim_Status[] getVSPClaimStatus(IForm form, string phoneID, List<string> trackingNumbers) {

            // Repeats trackingNumbers once per number, e.g. ["A1","B2"] gives
            // "trackingNumbers=A1&trackingNumbers=B2". An empty list sends an empty query.
            string data = string.Empty;
            foreach (var num in trackingNumbers)
                if (string.IsNullOrEmpty(data))
                    data += $"trackingNumbers={num}";
                else
                    data += $"&trackingNumbers={num}";

            return VSPConnection.getVSP<VSP_Claim_Status[]>(form, phoneID,
                                                            "GET",
                                                            "/vspclaimorder/status",
                                                            data,
                                                            string.Empty, false);

        }

        /// <summary>
        /// Applies three local rules and returns false if any fails, adding one message per failure
        /// so that a single pass collects them all. The rules: relationToSubscriber must equal
        /// "member" ignoring case, every service line's billedAmount must be above zero, and a
        /// doctor-supplied frame needs a wholesale price on its first option. A null member,
        /// relation, service line list, lab info or frame skips its rule, and a null claim passes.
        /// </summary>
        private static bool vspClaimValidated(VSP_Claim claim) {
            bool result = true;
            if (claim != null) {
                // do the rest of the local validating
                if (claim.member != null)
                    if (claim.member.relationToSubscriber != null)
                        if (!claim.member.relationToSubscriber.ToLower().Equals("member")) {
                            result = false;
                            // Message lists are created on first use, so a claim that arrives with
                            // none can still take messages.
                            if (claim.patientEncounterValidationMessages == null)
                                claim.patientEncounterValidationMessages = new List<VSP_Patient_Encounter_Validation_Message>();
                            claim.patientEncounterValidationMessages.Add(new VSP_Patient_Encounter_Validation_Message() {
                                category = "Claim.Member",
                                description = "Member must be the account member",
                                levelCode = "RALNEDOR",
                            });
                        }

                if (claim.serviceLines != null) {
                    foreach (var sl in claim.serviceLines) {
                        // Zero fails: 0.00 is rejected and 0.01 passes.
                        if (sl.billedAmount <= 0.00M) {
                            result = false;
                            // Service-line failures go on that line's own message list, not the
                            // claim's.
                            if (sl.serviceLineValidationMessages == null)
                                sl.serviceLineValidationMessages = new List<VSP_Patient_Encounter_Validation_Message>();
                            sl.serviceLineValidationMessages.Add(new VSP_Patient_Encounter_Validation_Message() {
                                category = "ServiceLine.BilledAmount",
                                description = "Service Lines billed amount must be greater than zero",
                                levelCode = "RALNEDOR",
                            });
                        }
                    }
                }

                if (claim.labOrderInformation != null) {
                    if (claim.labOrderInformation.frame != null) {
                        // Only doctor-supplied frames are checked. A null or empty options array
                        // fails just as a blank wholeSalePrice on the first option does.
                        if (claim.labOrderInformation.frameSupplier == VSP_Lab_FrameSupplierType.DOCTOR)
                            if (claim.labOrderInformation.frame.options == null || claim.labOrderInformation.frame.options.Length < 1 || string.IsNullOrEmpty(claim.labOrderInformation.frame.options[0].wholeSalePrice)) {
                                result = false;
                                if (claim.patientEncounterValidationMessages == null)
                                    claim.patientEncounterValidationMessages = new List<VSP_Patient_Encounter_Validation_Message>();
                                claim.patientEncounterValidationMessages.Add(new VSP_Patient_Encounter_Validation_Message() {
                                    category = "Frame",
                                    description = "Doctor Supplied frames must have a wholesale price.",
                                    levelCode = "RALNEDOR",
                                });
                            }
                    }
                }

            }

            return result;
        }

        public static string localRedirect() => "http://localhost:5090/r1/";
        
    }
}
