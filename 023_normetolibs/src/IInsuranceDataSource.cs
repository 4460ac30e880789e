namespace normeto.libs
{
    /// <summary>
    /// One insurance claim as the claim writers (Insurance837: 837 4010/5010) read it: the claim
    /// itself, the parties, the diagnosis codes and the lines of service. HCFA_data builds it
    /// from a HCFA form; the claim editor wraps another source.
    /// </summary>
    public interface IInsuranceDataSource
    {
        int ClaimControlNumber { get; set; }
        InsClaim Claim { get; set; }
        InsProvider[] Providers { get; }
        InsSubscriber[] Subscribers { get; }
        InsPatient Patient { get; }
        string[] ICD9DiagCodes { get; }
        InsLineOfService[] Services { get; }
        /// <summary>
        /// Rebuilds the claim data from its source.
        /// </summary>
        void regenerate();
    }
}
