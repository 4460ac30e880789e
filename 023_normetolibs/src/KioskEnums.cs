namespace normeto.libs
{
    /// <summary>
    /// The requests a kiosk sends to the office; the number travels in the request text.
    /// </summary>
    public enum KioskAdminRequests
    {
        MultiLocation,
        LocID,
        PatientGetOrUpdate,
        UpdateKioskWrap,
        AuthUser,
        CreatePatient,
        CreateOtherFile,
        GetAllLocs,
        GetAllPatsTiny,
        GetCompany,
        GetCompLogo,
        GetInsCard,
        GetInsurance,
        GetInsuranceByName,
        GetInsurances,
        GetKioskItself,
        GetLastMedComp,
        GetLinkedPatients,
        GetLinkedPats,
        GetMedCompXMLs,
        GetPatCardPhotos,
        GetPatientDefaults,
        GetPatients,
        GetSchedd,
        SavePatInsCard,
        SavePatPhoto,
        UpdateMedComp,
        UpdateSched,
    }

    /// <summary>
    /// Kiosk button kinds; the number is stored at the start of a button's text.
    /// </summary>
    public enum KioskButtonType
    {
        JustText,
        JustImageAndText,
        JustLinks,
        SignIn,
    }

    /// <summary>
    /// The steps of a kiosk sign-in; stored by number in the kiosk settings text.
    /// </summary>
    public enum KioskSignInModules
    {
        None,
    }

    /// <summary>
    /// What a sign-in filter matches on.
    /// </summary>
    public enum SignInFilterTypes
    {
        ApptType,
        Provider,
        Room,
    }
}
