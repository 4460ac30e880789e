/*
 * Member search criteria filled by getVSPMembers and sent as JSON. asOfDate is never set there, so
 * it stays an empty string.
 */
namespace NORMETO.VSP {
    public class VSP_Criteria_Member {
        public string memberFirstName = string.Empty;
        public string memberLastName = string.Empty;
        public string memberDob = string.Empty;
        public string asOfDate = string.Empty;
        public string memberPolicyId;
        public string memberPolicyIdLastFour;
        public string memberZipCode;
        public bool includeDependents;
        public bool searchOnlyActiveMembers;
    }
}
