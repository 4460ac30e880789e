/*
 * Service request record: its number and status, the patient and service location, issue and
 * validity dates kept as strings, applied eligibility and coverage, and fields for HTML reports.
 */
using System.Xml.Serialization;
using normeto.opti.utilities;


namespace NORMETO.VSP
{
    // INTEGRATION : VSP.api.services.serviceRequest
    // 
    public class VSP_ServiceRequest : VSP_Object
    {
        public string vsrNumber;
        public string issuedTo;
        public string vsrStatus;
        public string productPackageName;
        public string classId;
        public string networkId;
        public string sourceId;
        public VSP_Patient patient;
        public VSP_Location serviceLocation;
        public string issueTimestamp;
        public string effectiveDate;
        public string expirationDate;
        public VSP_AppliedEligibility appliedEligibility;
        public VSP_Coverage coverage;
        public string originatingSystemID;

        // Dradevo Additions....
        public string patientCoverageReportHtml;
        public string patientHistoryReportHtml;
        public string patientRecordReportHtml;
        public string wellVisionSavingsReportHtml;

        /// <summary>
        /// Shows the request number, or null when vsrNumber is unset.
        /// </summary>
        public override string ToString()
        {
            return this.vsrNumber;
        }
    } // end VSP_ServiceRequest
} // end namespace
