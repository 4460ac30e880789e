/*
 * Sends create-user and update-user requests for a user account by building a JSON body and
 * passing it to Helper.DoPOST together with a URI and a credential pair. The parameterless methods
 * post one fixed sample account to a fixed address, using the class-level username and password.
 * The methods ending in 2 first check their required arguments, then join baseApiUrl with a
 * command suffix and embed the caller's values in the body. Each of those has an overload with an
 * out parameter that hands back what DoPOST returns; the other overload discards it.
 */
using System;

namespace FHIR_API
{
    public static partial class APIToBeCalledByEHR
    {

        /// <summary>
        /// Posts the fixed sample account below. It takes no input and returns nothing, so a caller
        /// learns of failure only through an exception from DoPOST.
        /// </summary>
        public static void CreateUserAPI()
        {
            string uri = "https://oauth.ehrvendor.example/api/CreateUser";
            
            // After C# unescaping, the value starts and ends with a double quote and its inner
            // quotes are backslash-escaped. The body is therefore a JSON string literal whose
            // content is the account object, not a bare object, and the receiving endpoint must
            // accept this double encoding. Every field is sent as a string, including IsActive "1"
            // and OrganizationId "0".
            string json = "\"{\\\"Username\\\":\\\"deleteuser\\\",\\\"Password\\\":\\\"deleteuser\\\",\\\"SubjectId\\\":\\\"deleteuser\\\",\\\"FullName\\\":\\\"deleteuser\\\",\\\"GivenName\\\":\\\"deleteuser\\\",\\\"FamilyName\\\":\\\"deleteuser\\\",\\\"Email\\\":\\\"deleteuser@admin.com\\\",\\\"IsActive\\\": \\\"1\\\",\\\"UserType\\\":\\\"provider\\\",\\\"DoB\\\":\\\"1950-12-30\\\",\\\"Gender\\\": \\\"M\\\", \\\"OrganizationId\\\": \\\"0\\\"}\"";
            
            // Any exception from DoPOST is rethrown unchanged, keeping its original stack trace.
            try{
                Helper.DoPOST(uri, json, username, password);
            }
            catch (Exception){
                throw;
            }
        }

        /// <summary>
        /// Creates a user from caller values. It authenticates with auth_username and
        /// auth_password, which are separate from the username and password placed in the body.
        /// </summary>
        public static void CreateUserAPI2(string auth_username, string auth_password, string username, string password, string subjectId, string fullName, string givenName, string familyName, string email, string isActive, string userType, DateTime dateOfBirth, string sex, string organizationId, string userIdFromEhr)
        {
            // Eight values are required here, while subjectId, fullName, givenName, familyName,
            // email and sex may be null or empty. A null one is concatenated as an empty string,
            // so it is sent as "" rather than left out.
            if (string.IsNullOrEmpty(auth_username) || string.IsNullOrEmpty(auth_password) || 
                string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password) ||
                string.IsNullOrEmpty(isActive) ||
                string.IsNullOrEmpty(userType) ||
                string.IsNullOrEmpty(organizationId)
                || string.IsNullOrEmpty(userIdFromEhr))
            {
                // Thrown before any URI or body is built, so no request goes out. The exception
                // carries no message naming the missing value.
                throw new Exception();
            }
            
            // The endpoint is formed by plain concatenation, so baseApiUrl and createUserCommand
            // must already join with the right separator.
            string uri = baseApiUrl + createUserCommand;

            // Uses the same double-encoded layout as the sample, plus a UserIdFromEHR field. DoB
            // is formatted as yyyy-MM-dd, so a date of 7 March 1985 becomes "1985-03-07" and any
            // time of day is dropped.
            string json = "\"{\\\"Username\\\":\\\"" + username + "\\\",\\\"Password\\\":\\\"" + password
                + "\\\",\\\"SubjectId\\\":\\\"" + subjectId + "\\\",\\\"FullName\\\":\\\"" + fullName
                + "\\\",\\\"GivenName\\\":\\\"" + givenName + "\\\",\\\"FamilyName\\\":\\\"" + familyName
                + "\\\",\\\"Email\\\":\\\"" + email
                + "\\\",\\\"IsActive\\\": \\\"" + isActive
                + "\\\",\\\"UserType\\\":\\\"" + userType
                + "\\\",\\\"DoB\\\":\\\"" + dateOfBirth.ToString("yyyy-MM-dd")
                + "\\\",\\\"Gender\\\": \\\"" + sex
                + "\\\",\\\"OrganizationId\\\": \\\"" + organizationId
                + "\\\",\\\"UserIdFromEHR\\\": \\\"" + userIdFromEhr + "\\\"}\"";
            
            // The value DoPOST returns is discarded here; the out overload below exposes it.
            Helper.DoPOST(uri, json, auth_username, auth_password);
        }
        
        
        /// <summary>
        /// Identical to the overload above, except that the DoPOST result comes back through
        /// response. On a validation failure or a DoPOST exception, the caller gets the exception
        /// and no response.
        /// </summary>
        public static void CreateUserAPI2(string auth_username, string auth_password, string username, string password, string subjectId, string fullName, string givenName, string familyName, string email, string isActive, string userType, DateTime dateOfBirth, string sex, string organizationId, string userIdFromEhr, out string response)
        {
            if (string.IsNullOrEmpty(auth_username) || string.IsNullOrEmpty(auth_password) || 
                string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password) ||
                string.IsNullOrEmpty(isActive) ||
                string.IsNullOrEmpty(userType) ||
                string.IsNullOrEmpty(organizationId)
                || string.IsNullOrEmpty(userIdFromEhr))
            {
                throw new Exception();
            }
            
            string uri = baseApiUrl + createUserCommand;

            string json = "\"{\\\"Username\\\":\\\"" + username + "\\\",\\\"Password\\\":\\\"" + password
                + "\\\",\\\"SubjectId\\\":\\\"" + subjectId + "\\\",\\\"FullName\\\":\\\"" + fullName
                + "\\\",\\\"GivenName\\\":\\\"" + givenName + "\\\",\\\"FamilyName\\\":\\\"" + familyName
                + "\\\",\\\"Email\\\":\\\"" + email
                + "\\\",\\\"IsActive\\\": \\\"" + isActive
                + "\\\",\\\"UserType\\\":\\\"" + userType
                + "\\\",\\\"DoB\\\":\\\"" + dateOfBirth.ToString("yyyy-MM-dd")
                + "\\\",\\\"Gender\\\": \\\"" + sex
                + "\\\",\\\"OrganizationId\\\": \\\"" + organizationId
                + "\\\",\\\"UserIdFromEHR\\\": \\\"" + userIdFromEhr + "\\\"}\"";
            
            response = Helper.DoPOST(uri, json, auth_username, auth_password);
        }
        

        /// <summary>
        /// Posts the same fixed sample body to the update address with the class-level credentials.
        /// Exceptions are rethrown as in CreateUserAPI.
        /// </summary>
        public static void UpdateUserAPI()
        {
            string uri = "https://oauth.ehrvendor.example/api/UpdateUser";
            
            string json = "\"{\\\"Username\\\":\\\"deleteuser\\\",\\\"Password\\\":\\\"deleteuser\\\",\\\"SubjectId\\\":\\\"deleteuser\\\",\\\"FullName\\\":\\\"deleteuser\\\",\\\"GivenName\\\":\\\"deleteuser\\\",\\\"FamilyName\\\":\\\"deleteuser\\\",\\\"Email\\\":\\\"deleteuser@admin.com\\\",\\\"IsActive\\\": \\\"1\\\",\\\"UserType\\\":\\\"provider\\\",\\\"DoB\\\":\\\"1950-12-30\\\",\\\"Gender\\\": \\\"M\\\", \\\"OrganizationId\\\": \\\"0\\\"}\"";
            
            try{
                Helper.DoPOST(uri, json, username, password);
            }
            catch (Exception){
                throw;
            }
        }
        
        /// <summary>
        /// Builds the same body as CreateUserAPI2 but posts it to baseApiUrl plus
        /// updateUserCommand.
        /// </summary>
        public static void UpdateUserAPI2(string auth_username, string auth_password, string username, string password, 
            string subjectId, string fullName, string givenName, string familyName, string email, string isActive, 
            string userType, DateTime dateOfBirth, string sex, string organizationId, string userIdFromEhr)
        {
            // Unlike the create check, userIdFromEhr is not required here. When it is null, the
            // body carries "UserIdFromEHR": "" alongside the other fields.
            if (string.IsNullOrEmpty(auth_username) || string.IsNullOrEmpty(auth_password) || 
                string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password) ||
                string.IsNullOrEmpty(isActive) ||
                string.IsNullOrEmpty(userType) ||
                string.IsNullOrEmpty(organizationId))
            {
                throw new Exception();
            }
            
            string uri = baseApiUrl + updateUserCommand;

            string json = "\"{\\\"Username\\\":\\\"" + username + "\\\",\\\"Password\\\":\\\"" + password
                + "\\\",\\\"SubjectId\\\":\\\"" + subjectId + "\\\",\\\"FullName\\\":\\\"" + fullName
                + "\\\",\\\"GivenName\\\":\\\"" + givenName + "\\\",\\\"FamilyName\\\":\\\"" + familyName
                + "\\\",\\\"Email\\\":\\\"" + email
                + "\\\",\\\"IsActive\\\": \\\"" + isActive
                + "\\\",\\\"UserType\\\":\\\"" + userType
                + "\\\",\\\"DoB\\\":\\\"" + dateOfBirth.ToString("yyyy-MM-dd")
                + "\\\",\\\"Gender\\\": \\\"" + sex
                + "\\\",\\\"OrganizationId\\\": \\\"" + organizationId
                + "\\\",\\\"UserIdFromEHR\\\": \\\"" + userIdFromEhr + "\\\"}\"";
            
            Helper.DoPOST(uri, json, auth_username, auth_password);
        }
        
        /// <summary>
        /// Update variant that returns the DoPOST result through response. Its validation and body
        /// match the overload above.
        /// </summary>
        public static void UpdateUserAPI2(string auth_username, string auth_password, string username, string password, 
            string subjectId, string fullName, string givenName, string familyName, string email, string isActive, 
            string userType, DateTime dateOfBirth, string sex, string organizationId, string userIdFromEhr, out string response)
        {
            if (string.IsNullOrEmpty(auth_username) || string.IsNullOrEmpty(auth_password) || 
                string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password) ||
                string.IsNullOrEmpty(isActive) ||
                string.IsNullOrEmpty(userType) ||
                string.IsNullOrEmpty(organizationId))
            {
                throw new Exception();
            }
            
            string uri = baseApiUrl + updateUserCommand;

            string json = "\"{\\\"Username\\\":\\\"" + username + "\\\",\\\"Password\\\":\\\"" + password
                + "\\\",\\\"SubjectId\\\":\\\"" + subjectId + "\\\",\\\"FullName\\\":\\\"" + fullName
                + "\\\",\\\"GivenName\\\":\\\"" + givenName + "\\\",\\\"FamilyName\\\":\\\"" + familyName
                + "\\\",\\\"Email\\\":\\\"" + email
                + "\\\",\\\"IsActive\\\": \\\"" + isActive
                + "\\\",\\\"UserType\\\":\\\"" + userType
                + "\\\",\\\"DoB\\\":\\\"" + dateOfBirth.ToString("yyyy-MM-dd")
                + "\\\",\\\"Gender\\\": \\\"" + sex
                + "\\\",\\\"OrganizationId\\\": \\\"" + organizationId
                + "\\\",\\\"UserIdFromEHR\\\": \\\"" + userIdFromEhr + "\\\"}\"";
            
            // response is assigned only after DoPOST returns, so an exception from that call
            // leaves the caller with no value.
            response = Helper.DoPOST(uri, json, auth_username, auth_password);
        }
    }
    
}
