/*
 * Holds OAuth token data with an expiry check, a base object that can carry a service error, and
 * the error shapes that describe failures. VSP_ErrorDetails formats itself for display, listing
 * field IDs before the code and description.
 */
using Newtonsoft.Json;

namespace NORMETO.VSP
{
    #region VSP_Auth_Token
    /// <summary>
    /// A class to manage the oAuth exchange.
    /// </summary>
    public class VSP_Auth_Token
    {
        /// <summary>
        /// Serializers that honor NonSerializedAttribute leave this field out, so the phone number
        /// stays with the local object.
        /// </summary>
        [System.NonSerialized]
        public string phone_number;

        public string access_token;
        public string refresh_token;
        public string id_token;
        public string token_type;
        public int expires_in;

        public System.DateTime expiration;

        public bool isExpired()
        {
            // The default MinValue and MaxValue both count as expired, so a token whose expiration
            // was never set is always expired. Otherwise the token expires once local time passes
            // expiration; expires_in is not consulted.
            return expiration.Equals(System.DateTime.MinValue) || expiration.Equals(System.DateTime.MaxValue) || expiration < System.DateTime.Now;
        }

        public VSP_Auth_Token() { }
    }
    #endregion VSP_Auth_Token

    #region VSP_Object
    public class VSP_Object
    {
        public VSP_Error FaultException;

        /// <summary>
        /// Constructor without parameters.
        /// </summary>
        public VSP_Object() { }
    }
    #endregion VSP_Object

    #region Handling Errors

    #region VSP_Downstream_Error
    /// <summary>
    /// A class that contains the downstream errors.
    /// </summary>
    public class VSP_Downstream_Error
    {
        public string[] reasons;
        public VSP_ErrorDetails details;

        /// <summary>
        /// Constructor without parameters.
        /// </summary>
        public VSP_Downstream_Error() { }
    }
    #endregion VSP_Downstream_Error

    #region VSP_Error
    /// <summary>
    /// A class that contains the error information.
    /// </summary>
    public class VSP_Error
    {
        public string error;
        public string description;
        public string[] reasons;

        public VSP_ErrorDetails[] details;

        /// <summary>
        /// Constructor without parameters.
        /// </summary>
        public VSP_Error() { }
    }
    #endregion VSP_Error

    #region VSP_ErrorDetails
    public class VSP_ErrorDetails
    {
        public string code;
        public string description;
        public string msgId;
        public string[] fieldIds;

        public override string ToString()
        {
            var fields = string.Empty;
            if (fieldIds != null)
            {
                foreach (var item in fieldIds)
                    fields += item + System.Environment.NewLine;
            }
            // Example: fieldIds ["f1"], code "E1", description "Bad ErrorId=7" and msgId "m" give
            // "f1", a newline, "E1 : Bad ", another newline, then "ErrorId=7 m".
            return fields + code + " : " + description.Replace("ErrorId=", System.Environment.NewLine + "ErrorId=") + " " + msgId;
        }
    }
    #endregion VSP_ErrorDetails

    #endregion Handling Errors
}
