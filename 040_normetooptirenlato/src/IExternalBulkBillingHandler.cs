namespace normeto.libs
{
    /// <summary>
    /// Sends a whole routing slip's billing and diagnosis codes to the outside system
    /// (NORMETOAdmin calls both with the same slip).
    /// </summary>
    public interface IExternalBulkBillingHandler
    {
        void updateBillingCode(Rslip rs);
        void updateDiagnosisCode(Rslip rs);
    }
}
