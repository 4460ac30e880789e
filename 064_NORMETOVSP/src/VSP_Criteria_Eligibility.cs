/*
 * Eligibility lookup criteria; getVSPEligibility fills VSP_Criteria_Eligibility, sets
 * serviceLocation when a plan summary report is wanted, and sends it as JSON.
 */
namespace NORMETO.VSP {
    public class VSP_Criteria_EligibleItems {
        public string productCatalogKey = string.Empty;
    }

    public class VSP_Criteria_Eligibility{
        public string clientId;
        public string consumerId;
        public string divisionId;
        public string subscriberConsumerId;
        public bool includeNonAuthorizableItems;
        public bool includeVspPlanSummaryReport;
        public VSP_Location serviceLocation;
    }

}
