using System;

using normeto.opti.utilities;

namespace normeto.libs
{
    /// <summary>
    /// The claim-level facts of an insurance claim (837 CLM loop and the HCFA boxes behind it).
    /// Stored XML-serialized in a HCFA's "xClaim" element. Flags are the 837 codes as text
    /// (e.g. AcceptAssignment "A" or "C", EPSDT "ST" or empty).
    /// </summary>
    [Serializable]
    public class InsClaim
    {
        public string TotalClaimAmount { get; set; }
        public string AmountPatientPaid { get; set; }
        public string AcceptAssignment { get; set; }
        public string AuthAssignment { get; set; }
        public string Release { get; set; }
        public string PatientSig { get; set; }
        /// <summary>
        /// Related-causes codes (accident, employment ...), up to three.
        /// </summary>
        public string[] AccidentCodes { get; set; }
        /// <summary>
        /// State, optionally followed by the country ("ON, CA").
        /// </summary>
        public string AccidentState { get; set; }
        public string SpecialProgram { get; set; }
        public string ParAgreement { get; set; }
        public string DelayReason { get; set; }
        /// <summary>
        /// Claim frequency (submission) code, HCFA box 22.
        /// </summary>
        public string SubmissionCode { get; set; }
        public string EPSDT { get; set; }
        public string Notes { get; set; }
        public DiagCode.diagType DiagType { get; set; }
        /// <summary>
        /// Dates by qualifier code (order date, referral date ...).
        /// </summary>
        public SelectableObject[] OrderDates { get; set; }
        /// <summary>
        /// Claim references by qualifier code (prior authorization, referral number ...).
        /// </summary>
        public SelectableItem[] ClaimReference { get; set; }
        public string[] ReasonForNewLenses { get; set; }
        public string[] ReasonForNewContacts { get; set; }
        public string[] ReasonForNewFrames { get; set; }
        public InsPaperwork[] Paperwork { get; set; }
    }
}
