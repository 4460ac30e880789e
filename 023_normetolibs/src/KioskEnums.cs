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
        // The steps the kiosk screens and the kiosk editor name.
        note,
        prompt,
        form,
        identify,
        confirmInsurance,
        confirmAddress,
        confirmEmail,
        Insurance,
        InsuranceScanning,
        requireBirthday,
        reason,
        confirmPhones,
        confirmDL,
        checkList,
        borderModule,
        SIGNATURE,
        IDENTIFY_BY_SELECT_NAME,
        DL_Confirm_And_Fix,
        Address,
        signInExamined,
        nameOnly,
        insuranceInputInsco,
        confirmEmployment,
        SHOW_TEXT_AND_SIGN,
        NOTE_SELECT_REASON,
        Insert_New_Patient_From_DL,
        CPR_Consent,
        CONFIRM_PHONE,
        CONFIRM_NAME,
        CONFIRM_CARD_PICTURES,
        CONFIRM_ARRA,
        ALERT_SHOW_TEXT_AND_ADD_NOTE,
        ALERT_QUESTION_AND_ADD_NOTE,
        textWithCheckbox,
        selectionOption,
        scannedInsuranceReload,
        scanIDLoading,
        masterResponse,
        ipadAlert,
        identifyAndAdd,
        driversLicense,
        confirmation,
        confirmPreferredContact,
        confirmPrefLangNation,
        confirmPhysicalSex,
        confirmPhoneNumbers,
        confirmDateOfBirth,
        confirmDLEyesAddrGenderDOB,
        confirmBday,
        Sex,
        SHOW_TEXT_AND_PROCEED,
        Referral,
        REVISED_SIGN_IN,
        Patient_Street_City_State_Zip,
        PROMPT_FOR_AUTHORIZED_USER,
        PHONE_NUMBERS,
        PATIENT_NAME,
        PATIENT_ADDRESS,
        NewInsurance,
        NULLINVALID,
        MaritalStatus,
        IDENTIFY_BY_NAME_AND_BIRTH,
        IDENTIFY_BY_NAME,
        IDENTIFY_BY_LICENSE,
        EMPLOYMENT_AND_EMPLOYER,
        EMAIL,
        DL_FixSex,
        DL_FixBirthday,
        DLScan,
        ConfirmPatientAddr,
        CONNECTED_ACCOUNT_PROMPT,
        CONFIRM_SEX,
        CONFIRM_REFERRAL,
        CONFIRM_PREFERRED_COMMUNICATION,
        CONFIRM_MARITAL,
        CONFIRM_DRIVERS_LICENSE,
        CONFIRM_BIRTH,
        Birthday,
        ARRA,
        whoIsComingIn,
        textAndPhysicalSignature,
        signFinancialAgreement,
        rescheduleReasons,
        nameAndBday,
        medReconTransitions,
        medReconReviewCDS,
        identifyIntelligently,
        identifyButtonStartNoCalendar,
        identifyButtonStart,
        identifyAndScanDL,
        hipaaComplianceForm,
        generalPurposeCompliance,
        finalComplianceForm,
        customTextOnly,
        custom2ConfirmText,
        consentForm,
        confirmSmartphonePatientInfo,
        confirmOtherDLInfo,
        confirmIsPatientOrGuarantor,
        confirmHowTheyFoundUs,
        confirmFirstLast,
        confirmDLInfoYesBypass,
        confirmDLInfoNoPrivacySettings,
        confirmDLInfo,
        authorizedUser,
        appointmentList,
        alertsQuestions,
        alertsAutoSave,
        VERIFY_SEX,
        UPDATE_INSURANCE,
        TextAndProceed,
        TYPE_IN_NOTES,
        TYPE_IN_ALERT_NOTES,
        TEMP_SELECT_EXAM,
        Seatbelts,
        SIGNATURE_CAPTURE,
        SELECT_PATIENT,
        SELECT_EXAM,
        SAVEPATIENT,
        READ_DRIVERS_LICENSE_BARCODE,
        QuestionPatientAlert,
        PreferredContactMethod,
        PrefContact,
        Photo,
        Phone,
        PatientAlert,
        PT_INSURANCE,
        PT_INSPC_WHICH_SCREEN,
        PREFTYPE,
        PAT_REFERRAL_ON_KIOSK,
        OBTAIN_PATIENT_PREF_LANGUAGE,
        NotesPageSelectOnly,
        Name,
        NUM_SELECT,
        NON_NUMBERED_ALERT,
        MoreInsurance,
        MORE_INS,
        MEDCOMP,
        MAR_ST,
        JALRENIA_HIApgB,
        JALRENIAToS,
        InsuranceScanAndExit,
        InsuranceLogo,
        IdentifyPatientSelect,
        IdentifyPatientSSN_Name,
        IdentifyPatientSSN_DOB,
        IdentifyPatientSSN_DLScan,
        IdentifyLastName,
        IdentifyDL,
        IdentifyBirthday,
        HIPAA_FTC,
        GuarantorSign,
        Greeting,
        FullName,
        First_Middle_Last,
        First_Last,
        FinBackAppFee,
        FTC_HIApgA,
        EmploymentDetails,
        Employment,
        EmailAddress,
        DL_FixName,
        ConfirmSexPage,
        ConfirmReferralPage,
        ConfirmPreferredContactPage,
        ConfirmPhonePage,
        ConfirmPatientInfo,
        ConfirmMaritalPage,
        ConfirmInsurancePage2,
        ConfirmInsurancePage,
        ConfirmEmployerPage2,
        ConfirmEmployerPage,
        ConfirmEMailPage,
        ConfirmDemographics,
        ConfirmDLPage,
        ConfirmContactInfoPhone,
        ConfirmContactInfoPatientAddress,
        ConfirmBirthdayPage,
        ConfirmAddressPage,
        ConfirmARRAPage,
        BIRTH,
        AccountsSignIn,
        AUTHORIZED_USERS,
        ADDR,
        ConfirmEmployment,
        Email,
    }

    /// <summary>
    /// The page a kiosk screen shows.
    /// </summary>
    public enum KioskPage
    {
        Splash,
        Warning,
        MainPage,
        customTextOnly,
        customWImage,
        customLinks,
        signIn,
        CQUEUE_LINK,
    }

    /// <summary>
    /// Where a patient stands with extra insurance at a kiosk: entry 0 tracks the insurance card step
    /// (No1stWizard until its first pass), the entries after it whether each insurance is requested.
    /// </summary>
    public enum KioskMoreInsProgress
    {
        No1stWizard,
        NotSureYet,
        WillDo,
        NOT_REQUESTING,
        KNOWN_TO_BE_EMPTY,
    }

    /// <summary>
    /// The medical data points a kiosk confirms, by the field number their records are stored under.
    /// </summary>
    public enum KioskMedCompDatapoints
    {
        LanguageSpokenHomeOID = -44,
        RaceHistoryOID = -29,
        EthnicityHistoryOID = -30,
        SmokingStatusOID = -31,
    }

    /// <summary>
    /// Indexes into the patient defaults lists a kiosk reads (13: the insurance type names).
    /// </summary>
    public enum KioskPatDefaults
    {
        insuranceTypes = 13,
    }

    /// <summary>
    /// The driver's licence facts a kiosk sign-in may confirm; the kiosk settings keep one flag per
    /// member under its number, and the editor lists the names with '_' shown as a space.
    /// </summary>
    public enum KioskDLCheckList
    {
        First,
        Middle,
        Last,
        Address,
        City,
        State,
        ZIP,
        Birthday,
        Sex,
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
