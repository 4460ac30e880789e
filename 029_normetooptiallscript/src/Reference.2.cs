#pragma warning disable 1591

namespace normeto.opti.allscript {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DurScriptPadRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InsertRxHeaderCanceledRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SaveCSDetailRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PrescriptionRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetUserRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SearchUsersRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MobileServiceSecurityTokenRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UAISecurityTokenRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetNewUniqueUserNameRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PrescriptionUpdateCreationTypeRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RejectScriptMessageRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ApproveScriptMessageRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OutboundInfoScriptMessageRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ScriptMessageRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteScriptMessagesRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateScriptMessageRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RxTaskRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SendRxToAssistantRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SaveRxDURRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DURCheckSingleRxRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LicenseSiteRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PatientGuidRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SignPrescriptionsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SaveDEALicenseRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RxOptionsUsedRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RxRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PrintCenterParameter))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetDEARegistrantStatusRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UpdateShieldUserRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateShieldUserRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UpdateSecUsersInfoFromShieldRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetePAStatusRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetEnterpriseePAStatusRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ResetForgottenPasswordRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EnrollProviderRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LicenseRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LinkAndAuthorizedFederatedUserRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UpdateShieldTenantRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateShieldTenantRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SaveUserAppPropertyRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuditShieldInsertRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateTenantAndUserRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RefreshSamlTokenRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuthenticateSsoRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuthenticateAndAuthorizeUserRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetShieldUserRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetShieldInternalAppInstanceIDRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetShieldInternalTenantIDRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetShieldInternalEnvironmentIDRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetUsersFromePrescribeRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SearchShieldUsersRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetUsersRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuditInsertRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuditLicenseInsertRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuditUserInsertRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuditPatientInsertRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuditPatientRxCSInsertRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuditPatientRxInsertRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetEligAndMedHxStatusRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CacheResetRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ApplicationVersionRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateBackdoorUserAuditLogEntryRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SavePatientRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EPARequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EPARequestsAdditionalInfoRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EPATaskRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InfoScriptsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ToggleActiveStatusRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserLoggingEnabledRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExportCCDToDBMotionRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetPatientCCDRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ACRSubmitPixFeedRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClinicalViewerLaunchRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetEnterpriseInfoRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetStateLicenseAndDeaExpiryDateForUserRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IsValidPasswordRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetFailedScriptsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetPendingScriptsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LoadMessageQueueTxRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UpdateMessageQueueRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InsertMessageQueueRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SaveRxErrorRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ECouponRefillRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SMSAlertsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetECouponTransactionDetailRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ECouponRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LoadMedicationRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetIdProofingUrlRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetShieldUserTraitsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetProviderTraitsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetShieldUserTraitRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AccountManagementServiceRequestBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateUserRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetUserSecretQuestionsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SaveSecretQuestionAnswersRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChangePasswordRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetNewPasswordRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UpdateUserRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDenialReasonsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PrintedCSScriptMessageRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InsertAllUsersInLicenseForHubEnrollmentRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TeaserAdRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LinkExistingShieldUserToeRxUserRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivateAndUpdateUserRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetShieldAuthenicateOTPRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetShieldSendOTPRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetShieldOTPFormsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetAllProvidersAndTraitsForLicenseRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DiagnosisSearchRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SavePatientCCDRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SavePatientProblemRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UpdatePatientProblemRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetOfficeLocationRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UpdateOfficeLocationRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetRxInfoHtmlContentRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetRxInfoDetailsLiteByRxIDRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DXCSyncWhitelistRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DXCConfirmOfferRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DXCConfirmOfferCombinedRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DXCGetStatusUpdateByActivityIDRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DXCPatientQueryResultRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DXCRecommendationContextRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DXCProcessInitiationRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetSpecialtyMedRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RxInfoRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetProviderProgramEnrollmentsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UpdateUserInUMPRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddUserToUMPRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UpdateLicenseInUMPRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddLicenseToUMPRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClinicalMessageAuditRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClinicalMessageRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClinicalMessageCountRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EPAMsgRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShieldAuditEventRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RtpsCRxDispositionRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetUserShieldCspStatusInfoRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateAndSignMobileAccessTokenRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConvertFromHtmlToPdfRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetDocumentAsPrintedRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RetrieveItemFromDocumentStoreRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PrintRxRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetMessageTrackingAckRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddMessageTrackingAckRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SearchAccountsByNameRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetMatchingPharmacyRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetPdmpEnrollmentFormInfoRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetPDMPSamlTokenRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetPPTPlusSamlTokenRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetiAssistSamlTokenRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ILearnRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddOfficeLocationRequest))]
    public partial class ePrescribeSvcRequest {
        
        private AuditInfo reqAuditInfoField;
        
        private System.Nullable<ConnectionStringPointer> dbIDField;
        
        private ePrescribeApplication ePrescribeApplicationField;
        
        private string performanceLogTransactionIDField;
        
        private LoggingInfo loggingInfoField;
        
        public AuditInfo reqAuditInfo {
            get {
                return this.reqAuditInfoField;
            }
            set {
                this.reqAuditInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ConnectionStringPointer> DbID {
            get {
                return this.dbIDField;
            }
            set {
                this.dbIDField = value;
            }
        }
        
        public ePrescribeApplication EPrescribeApplication {
            get {
                return this.ePrescribeApplicationField;
            }
            set {
                this.ePrescribeApplicationField = value;
            }
        }
        
        public string PerformanceLogTransactionID {
            get {
                return this.performanceLogTransactionIDField;
            }
            set {
                this.performanceLogTransactionIDField = value;
            }
        }
        
        public LoggingInfo LoggingInfo {
            get {
                return this.loggingInfoField;
            }
            set {
                this.loggingInfoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class DurScriptPadRequest : ePrescribeSvcRequest {
        
        private string patientIDField;
        
        private int patientAgeField;
        
        private string patientGenderField;
        
        private DUROptions dUROptionsField;
        
        public string PatientID {
            get {
                return this.patientIDField;
            }
            set {
                this.patientIDField = value;
            }
        }
        
        public int PatientAge {
            get {
                return this.patientAgeField;
            }
            set {
                this.patientAgeField = value;
            }
        }
        
        public string PatientGender {
            get {
                return this.patientGenderField;
            }
            set {
                this.patientGenderField = value;
            }
        }
        
        public DUROptions DUROptions {
            get {
                return this.dUROptionsField;
            }
            set {
                this.dUROptionsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class InsertRxHeaderCanceledRequest : ePrescribeSvcRequest {
        
        private System.Guid rxIdField;
        
        private System.Guid canceledByIdField;
        
        private System.Guid canceledByProviderIdField;
        
        private System.Guid canceledBySupervisingProviderIdField;
        
        private ConnectionStringPointer dbIdField;
        
        public System.Guid RxId {
            get {
                return this.rxIdField;
            }
            set {
                this.rxIdField = value;
            }
        }
        
        public System.Guid CanceledById {
            get {
                return this.canceledByIdField;
            }
            set {
                this.canceledByIdField = value;
            }
        }
        
        public System.Guid CanceledByProviderId {
            get {
                return this.canceledByProviderIdField;
            }
            set {
                this.canceledByProviderIdField = value;
            }
        }
        
        public System.Guid CanceledBySupervisingProviderId {
            get {
                return this.canceledBySupervisingProviderIdField;
            }
            set {
                this.canceledBySupervisingProviderIdField = value;
            }
        }
        
        public ConnectionStringPointer DbId {
            get {
                return this.dbIdField;
            }
            set {
                this.dbIdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class SaveCSDetailRequest : ePrescribeSvcRequest {
        
        private int scheduleUsedField;
        
        private ControlledSubstanceTypes csTypeField;
        
        private string deaNumberField;
        
        private string rxIDField;
        
        public int ScheduleUsed {
            get {
                return this.scheduleUsedField;
            }
            set {
                this.scheduleUsedField = value;
            }
        }
        
        public ControlledSubstanceTypes CsType {
            get {
                return this.csTypeField;
            }
            set {
                this.csTypeField = value;
            }
        }
        
        public string DeaNumber {
            get {
                return this.deaNumberField;
            }
            set {
                this.deaNumberField = value;
            }
        }
        
        public string RxID {
            get {
                return this.rxIDField;
            }
            set {
                this.rxIDField = value;
            }
        }
    }
}

#pragma warning restore 1591
