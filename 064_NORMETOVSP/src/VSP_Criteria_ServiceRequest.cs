/*
 * Body for creating a vision service request. It can be filled field by field, as
 * createVSPServiceRequest does, or from a membership, a package and eligible items through the
 * second constructor. createVSPServiceRequest then turns all four report flags on before posting,
 * whatever they held. VSP_Address is a plain address record.
 */
namespace NORMETO.VSP {
    public class VSP_Criteria_ServiceRequest {
        public string[] authorizableItems;
        public string clientId = string.Empty;
        public string divisionId = string.Empty;
        public string consumerId = string.Empty;
        public string networkId = string.Empty;
        public string productPackageName = string.Empty;
        public bool includePatientCoverageReport = false;
        public bool includePatientHistoryReport = false;
        public bool includePatientRecordReport = false;
        public bool includeWellVisionSavingsReport = false;
        public string effectiveDate = string.Empty;


        public VSP_Criteria_ServiceRequest() { }
        /// <summary>
        /// Any argument may be null and then leaves its fields at their defaults. A null services
        /// array leaves authorizableItems null, which createVSPServiceRequest reports as missing.
        /// Item keys keep the order of services.
        /// </summary>
        public VSP_Criteria_ServiceRequest(VSP_Membership pat, VSP_Package benefit, VSP_EligibleItem[] services) {
            if (pat != null) {
                this.clientId = pat.memberPolicyKey.clientId;
                this.divisionId = pat.memberPolicyKey.divisionId;
                this.consumerId = pat.consumerId;
            }
            if (benefit != null) {
                this.networkId = benefit.networkId;
                this.productPackageName = benefit.productPackageName;
            }
            if (services != null) {
                this.authorizableItems = new string[services.Length];
                for (int i = 0; i < services.Length; i++)
                    this.authorizableItems[i] = services[i].productCatalogKey;
            }
        }
    }

    public class VSP_Address {
        public string street1;
        public string street2;
        public string street3;
        public string city;
        public string stateCode;
        public string zipCode;
        public string zipExtension;
        public string countryCode;
        public string countyCode;
        public string addressType;
    }

}
