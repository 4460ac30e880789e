/*
 * Office search criteria; getOffices sets only officePhoneNumber, leaving the other fields empty.
 */
namespace NORMETO.VSP {
    public class VSP_Criteria_Office {
        public string nationalProviderId = string.Empty;
        public string officePhoneNumber = string.Empty;
        public string serviceLocationHashCode = string.Empty;
        public string serviceLocationSequence = string.Empty;
        public string asOfDate = string.Empty;
    }
}
