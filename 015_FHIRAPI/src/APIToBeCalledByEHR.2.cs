using System;
using System.Linq;
using System.Net;
using System.Text;

namespace FHIR_API
{
    public static partial class APIToBeCalledByEHR
    {
        public static string apiDocumentationUrl = "https://www.vendor.example/SmartOnFHIR_API_Documentation.pdf";
        public static string endpointDocumentationUrl = "https://www.vendor.example/FHIRServiceURLs.pdf";
        public static string baseApiUrl = "https://oauth.vendor.example/api/";
        public static string baseLoginUrl = "https://oauth.vendor.example/account/login?OrganizationId=";
        public static string createUserCommand = "CreateUser";
        public static string sendCcdaCommand = "SendCCDA";
        public static string updateUserCommand = "UpdateUser";
        public static string username = "<api-username>";
        public static string password = "<api-password>";

        /// <summary>
        /// Sends the summary and discards the reply. Use the overload with the out parameter when
        /// the reply is needed. Any failure of the POST reaches the caller.
        /// </summary>
        public static void SendCCDAAPI2(
            string auth_username, string auth_password,   // credentials for the API's basic authentication
            string base64EncodedCcda,                      // base64 encoded CCDA string
            string encounterId,                            // unique encounter id from the sender system
            string description,                            // description about the file being passed
            DateTime encounterDateTime,                    // the datetime of the encounter the file belongs to
            string providerName,                           // name of the doctor in the ehr system to link to this data, if found
            string providerId,                             // unique id of the doctor the CCDA belongs to from the ehr system
            string practiceId,                             // unique id for the practice group incase the same doctor belongs to multiple groups, MANDATORY
            string facilityId,                             // unique id for the facility code as provider can be a facility and not practice or OrganizationId
            string createdBy,                              // id of the user in the EHR system who created this CCDA and is passing it to the API
            string organizationId,                         // organization specific identifier
            string patientId,                              //would be a unique id assigned to this file if this was a new one / existing in their system
            string patientMrn,                             // again, mrn specifically generated to pull this user / account
            string patientFirstName,                       // backup search if there's no id's match with the user
            string patientLastName,                        // backup search
            DateTime patientDateOfBirth,                   // backup search
            string patientSex                              // male/female or m/f
            )
        {
            // Every string argument except description must be non-null and non-empty, or a bare
            // Exception is thrown before any network call. Description may be null or empty and is
            // sent as an empty string. The two DateTime values are not checked.
            if (string.IsNullOrEmpty(auth_username)
                || string.IsNullOrEmpty(auth_password)
                || string.IsNullOrEmpty(base64EncodedCcda)
                || string.IsNullOrEmpty(encounterId)
                || string.IsNullOrEmpty(providerName)
                || string.IsNullOrEmpty(providerId)
                || string.IsNullOrEmpty(practiceId)
                || string.IsNullOrEmpty(facilityId)
                || string.IsNullOrEmpty(createdBy)
                || string.IsNullOrEmpty(organizationId)
                || string.IsNullOrEmpty(patientId)
                || string.IsNullOrEmpty(patientMrn)
                || string.IsNullOrEmpty(patientFirstName)
                || string.IsNullOrEmpty(patientLastName)
                || string.IsNullOrEmpty(patientSex)
                )
            { throw new Exception(); }

            // baseApiUrl already ends with a slash, so the command name is appended directly.
            string FinalURL = baseApiUrl + sendCcdaCommand;
            // The body is one JSON string whose content is the JSON object. It opens and closes
            // with a bare quote, and every inner quote is sent as backslash-quote. The receiver
            // decodes the outer string and then parses the object inside it, which is why each
            // value goes through EncodeValue. The encounter time is sent without seconds or time
            // zone offset, so 14:07:59 goes out as 14:07. The ':' in the format is the current
            // culture's time separator. The birth date sends only the date part.
            string input =
            "\"{\\\"CCDABase64\\\": \\\"" + EncodeValue(base64EncodedCcda) + "\\\"," +
             "\\\"EncounterId\\\": \\\"" + EncodeValue(encounterId) + "\\\"," +
             "\\\"Description\\\": \\\"" + EncodeValue(description) + "\\\"," +
             "\\\"EncounterDateTime\\\": \\\"" + encounterDateTime.ToString("yyyy-MM-dd HH:mm") + "\\\"," +
             "\\\"PhysicianName\\\": \\\"" + EncodeValue(providerName) + "\\\"," +
             "\\\"ProviderId\\\": \\\"" + EncodeValue(providerId) + "\\\"," +
             "\\\"PracticeId\\\": \\\"" + EncodeValue(practiceId) + "\\\"," +
             "\\\"FacilityId\\\": \\\"" + EncodeValue(facilityId) + "\\\"," +
             "\\\"CreatedBy\\\": \\\"" + EncodeValue(createdBy) + "\\\"," +
             "\\\"OrganizationId\\\":\\\"" + EncodeValue(organizationId) + "\\\" " +
             ",\\\"PatientDetails\\\": {\\\"PatientID\\\": \\\"" + EncodeValue(patientId) + "\\\"," +
                                      "\\\"MRN\\\": \\\"" + EncodeValue(patientMrn) + "\\\"," +
                                      "\\\"FirstName\\\": \\\"" + EncodeValue(patientFirstName) + "\\\"," +
                                      "\\\"LastName\\\": \\\"" + EncodeValue(patientLastName) + "\\\"," +
                                      "\\\"DoB\\\": \\\"" + patientDateOfBirth.ToString("yyyy-MM-dd") + "\\\"," +
                                      "\\\"Gender\\\": \\\"" + EncodeValue(patientSex) + "\\\"}}\"";

            // A WebException from a failed connection or an error status reaches the caller
            // unhandled.
            string response = Helper.DoPOST(FinalURL, input, auth_username, auth_password); //this does it with HttpWebRequest

        }
        /// <summary>
        /// Same checks and body as the overload above, but the server's reply text is returned
        /// through response. If anything throws, response is never assigned and the caller gets the
        /// exception instead.
        /// </summary>
        public static void SendCCDAAPI2(
            string auth_username, string auth_password,   // credentials for the API's basic authentication
            string base64EncodedCcda,                      // base64 encoded CCDA string
            string encounterId,                            // unique encounter id from the sender system
            string description,                            // description about the file being passed
            DateTime encounterDateTime,                    // the datetime of the encounter the file belongs to
            string providerName,                           // name of the doctor in the ehr system to link to this data, if found
            string providerId,                             // unique id of the doctor the CCDA belongs to from the ehr system
            string practiceId,                             // unique id for the practice group incase the same doctor belongs to multiple groups, MANDATORY
            string facilityId,                             // unique id for the facility code as provider can be a facility and not practice or OrganizationId
            string createdBy,                              // id of the user in the EHR system who created this CCDA and is passing it to the API
            string organizationId,                         // organization specific identifier
            string patientId,                              //would be a unique id assigned to this file if this was a new one / existing in their system
            string patientMrn,                             // again, mrn specifically generated to pull this user / account
            string patientFirstName,                       // backup search if there's no id's match with the user
            string patientLastName,                        // backup search
            DateTime patientDateOfBirth,                   // backup search
            string patientSex,                             // male/female or m/f
            out string response                            // the reponse to expect, as specified in the API documentation
            )
        {
            if (string.IsNullOrEmpty(auth_username)
                || string.IsNullOrEmpty(auth_password)
                || string.IsNullOrEmpty(base64EncodedCcda)
                || string.IsNullOrEmpty(encounterId)
                || string.IsNullOrEmpty(providerName)
                || string.IsNullOrEmpty(providerId)
                || string.IsNullOrEmpty(practiceId)
                || string.IsNullOrEmpty(facilityId)
                || string.IsNullOrEmpty(createdBy)
                || string.IsNullOrEmpty(organizationId)
                || string.IsNullOrEmpty(patientId)
                || string.IsNullOrEmpty(patientMrn)
                || string.IsNullOrEmpty(patientFirstName)
                || string.IsNullOrEmpty(patientLastName)
                || string.IsNullOrEmpty(patientSex)
                )
            { throw new Exception(); }
            string FinalURL = baseApiUrl + sendCcdaCommand;
            string input =
            "\"{\\\"CCDABase64\\\": \\\"" + EncodeValue(base64EncodedCcda) + "\\\"," +
             "\\\"EncounterId\\\": \\\"" + EncodeValue(encounterId) + "\\\"," +
             "\\\"Description\\\": \\\"" + EncodeValue(description) + "\\\"," +
             "\\\"EncounterDateTime\\\": \\\"" + encounterDateTime.ToString("yyyy-MM-dd HH:mm") + "\\\"," +
             "\\\"PhysicianName\\\": \\\"" + EncodeValue(providerName) + "\\\"," +
             "\\\"ProviderId\\\": \\\"" + EncodeValue(providerId) + "\\\"," +
             "\\\"PracticeId\\\": \\\"" + EncodeValue(practiceId) + "\\\"," +
             "\\\"FacilityId\\\": \\\"" + EncodeValue(facilityId) + "\\\"," +
             "\\\"CreatedBy\\\": \\\"" + EncodeValue(createdBy) + "\\\"," +
             "\\\"OrganizationId\\\":\\\"" + EncodeValue(organizationId) + "\\\" " +
             ",\\\"PatientDetails\\\": {\\\"PatientID\\\": \\\"" + EncodeValue(patientId) + "\\\"," +
                                      "\\\"MRN\\\": \\\"" + EncodeValue(patientMrn) + "\\\"," +
                                      "\\\"FirstName\\\": \\\"" + EncodeValue(patientFirstName) + "\\\"," +
                                      "\\\"LastName\\\": \\\"" + EncodeValue(patientLastName) + "\\\"," +
                                      "\\\"DoB\\\": \\\"" + patientDateOfBirth.ToString("yyyy-MM-dd") + "\\\"," +
                                      "\\\"Gender\\\": \\\"" + EncodeValue(patientSex) + "\\\"}}\"";

            response = Helper.DoPOST(FinalURL, input, auth_username, auth_password); //with HttpWebRequest
        }

        // the request body is a JSON document carried inside a JSON string, so values are escaped for both levels
        private static string EncodeValue(string value)
        {
            // Null becomes an empty string. The value is escaped twice, once for the inner object
            // and once for the outer string. For example, a"b becomes a\"b and then a\\\"b. The
            // receiver decodes that back to a\"b and then to a"b.
            return EscapeJsonString(EscapeJsonString(value ?? string.Empty));
        }

        private static string EscapeJsonString(string value)
        {
            // The capacity is only the starting size, since escaped characters make the result
            // longer.
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    // Quote and backslash must always be escaped inside a JSON string.
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }
    }
}
