/*
 * Holds the requester's ID and password plus an optional vendor ID and password for one request;
 * the setters are private, so only the constructors assign these values.
 */
using normeto.opti.utilities;

namespace NORMETO.VSP
{
    /// <summary>
    /// item that is sent to vendors
    /// </summary>
    public class RequestItem
    {
        private string _requesterId;
        public string RequesterId
        {
            get { return _requesterId; }
            private set { _requesterId = value; }
        }
        private string _requesterPassword;
        public string RequesterPassword
        {
            get { return _requesterPassword; }
            private set { _requesterPassword = value; }
        }
        private string _vendorPassword;
        public string VendorPassword
        {
            get { return _vendorPassword; }
            private set { _vendorPassword = value; }
        }
        private string _vendorId;
        public string VendorId
        {
            get { return _vendorId; }
            private set { _vendorId = value; }
        }

        /// <summary>
        /// Passes null for both vendor values to the four-argument constructor, so VendorId and
        /// VendorPassword stay null when only requester values are given.
        /// </summary>
        public RequestItem(string requesterId, string requesterPassword)
            : this(requesterId, requesterPassword, null, null)
        {
        }

        /// <summary>
        /// Stores each argument unchecked, so null or empty strings are kept as they are.
        /// </summary>
        public RequestItem(string requesterId, string requesterPassword, string vendorId, string vendorPass)
        {
            RequesterId = requesterId;
            RequesterPassword = requesterPassword;
            VendorId = vendorId;
            VendorPassword = vendorPass;
        }
    }
}
