namespace normeto.opti.allscript {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public enum AuditAction {
        
        /// <remarks/>
        PATIENT_HEADER_VIEW,
        
        /// <remarks/>
        PATIENT_ADD,
        
        /// <remarks/>
        PATIENT_DEMO_MODIFY,
        
        /// <remarks/>
        PATIENT_DEMO_VIEW,
        
        /// <remarks/>
        PATIENT_ALLERGY_VIEW,
        
        /// <remarks/>
        PATIENT_ALLERGY_CREATED,
        
        /// <remarks/>
        PATIENT_ALLERGY_MODIFY,
        
        /// <remarks/>
        PATIENT_DX_VIEW,
        
        /// <remarks/>
        PATIENT_DX_CREATED,
        
        /// <remarks/>
        PATIENT_DX_MODIFY,
        
        /// <remarks/>
        PATIENT_RX_VIEW,
        
        /// <remarks/>
        PATIENT_RX_CREATED,
        
        /// <remarks/>
        PATIENT_RX_MODIFY,
        
        /// <remarks/>
        PATIENT_RETAIL_PHARMACY_MODIFY,
        
        /// <remarks/>
        PATIENT_RETAIL_PHARMACY_DELETE,
        
        /// <remarks/>
        PATIENT_MAIL_PHARMACY_MODIFY,
        
        /// <remarks/>
        PATIENT_MAIL_PHARMACY_DELETE,
        
        /// <remarks/>
        PATIENT_MERGE,
        
        /// <remarks/>
        PATIENT_TASK_VIEW,
        
        /// <remarks/>
        PATIENT_TASK_PROCESS,
        
        /// <remarks/>
        PATIENT_TASK_PATIENT_RECONCILE,
        
        /// <remarks/>
        PATIENT_MERGE_CANCELLED,
        
        /// <remarks/>
        PATIENT_RX_VIEW_VIA_MSG_QUEUE,
        
        /// <remarks/>
        PATIENT_RX_CS_READY_TO_SIGN,
        
        /// <remarks/>
        PATIENT_RX_CS_VALIDATE_CREDENTIALS,
        
        /// <remarks/>
        PATIENT_RX_CS_VALIDATE_EPCS_PERM,
        
        /// <remarks/>
        PATIENT_RX_CS_VALIDATE_2ND_FACTOR,
        
        /// <remarks/>
        PATIENT_RX_CS_INSERT_SCRIPT_MESSAGE,
        
        /// <remarks/>
        PATIENT_RX_CS_SIGN_EPCS_RX,
        
        /// <remarks/>
        PATIENT_RX_CS_INSERT_SIGNED_SCRIPT_MESSAGE,
        
        /// <remarks/>
        PATIENT_RX_CS_SEND_TO_HUB,
        
        /// <remarks/>
        PATIENT_CLINICAL_MSG_VIEWED,
        
        /// <remarks/>
        PATIENT_CLINICAL_VIEWER_VIEWED,
        
        /// <remarks/>
        PATIENT_RESTRICTION_OVERRIDDEN,
        
        /// <remarks/>
        PATIENT_WEIGHT_MODIFIED,
        
        /// <remarks/>
        PATIENT_RX_PRINTED,
        
        /// <remarks/>
        PATIENT_ALIAS_CREATED,
        
        /// <remarks/>
        PATIENT_ALIAS_MODIFIED,
        
        /// <remarks/>
        PATIENT_ALIAS_REMOVED,
        
        /// <remarks/>
        PATIENT_CONSENT_MODIFIED_ALLOW_MEDICATION_HISTORY,
        
        /// <remarks/>
        PATIENT_CONSENT_MODIFIED_DO_NOT_ALLOW_MEDICATION_HISTORY,
        
        /// <remarks/>
        PATIENT_CONSENT_MODIFIED_ALLOW_DISCLOSURES_TO_HEALTH_PLAN,
        
        /// <remarks/>
        PATIENT_CONSENT_MODIFIED_DO_NOT_ALLOW_DISCLOSURES_TO_HEALTH_PLAN,
        
        /// <remarks/>
        PATIENT_HEIGHT_MODIFIED,
        
        /// <remarks/>
        USER_ADD,
        
        /// <remarks/>
        USER_MODIFY,
        
        /// <remarks/>
        USER_VIEW,
        
        /// <remarks/>
        USER_PASSWORD_RESET,
        
        /// <remarks/>
        USER_LOGIN,
        
        /// <remarks/>
        USER_LOGOUT,
        
        /// <remarks/>
        USER_SSO_LOGIN,
        
        /// <remarks/>
        USER_TOKEN_REFRESH,
        
        /// <remarks/>
        USER_FORGOT_PASSWORD,
        
        /// <remarks/>
        USER_PRIVACY_RESTRICTION_ADDED,
        
        /// <remarks/>
        USER_PRIVACY_RESTRICTION_REMOVED,
        
        /// <remarks/>
        REPORT_VIEWED,
        
        /// <remarks/>
        REPORT_TO_EXCEL,
        
        /// <remarks/>
        REPORT_TO_PDF,
        
        /// <remarks/>
        REPORT_TO_WORD,
        
        /// <remarks/>
        REPORT_PRINTED,
        
        /// <remarks/>
        LICENSE_DUR_VIEW,
        
        /// <remarks/>
        LICENSE_DUR_MODIFY,
        
        /// <remarks/>
        LICENSE_PHARMACY_RENEWALS_VIEW,
        
        /// <remarks/>
        LICENSE_SITE_DEMO_VIEW,
        
        /// <remarks/>
        LICENSE_SITE_DEMO_MODIFY,
        
        /// <remarks/>
        LICENSE_SITE_PHARMACY_FAVORITE_EDIT,
        
        /// <remarks/>
        LICENSE_SITES_DEMO_VIEW_ALL,

        /// <remarks/>
        CS_PRESCRIPTION_SIGN_AND_SEND_BUTTON_CLICKED,
        
        /// <remarks/>
        CS_PRESCRIPTION_CREDENTIALS_VALIDATED,
        
        /// <remarks/>
        CS_PRESCRIPTION_EPCS_PERMISSION_VALIDATED,
        
        /// <remarks/>
        CS_PRESCRIPTION_2ND_FACTOR_VALIDATED,
        
        /// <remarks/>
        CS_PRESCRIPTION_SCRIPT_MESSAGE_INSERTED,
        
        /// <remarks/>
        CS_PRESCRIPTION_SIGNED,
        
        /// <remarks/>
        CS_PRESCRIPTION_SIGNED_SCRIPT_MESSAGE_INSERTED,
        
        /// <remarks/>
        CS_PRESCRIPTION_SENT_TO_TXHUB,
        
        /// <remarks/>
        DUE_DILIGENCE_BOXES_CHECKED,
        
        /// <remarks/>
        DUE_DILIGENCE_CREDENTIALS_VERIFIED,
        
        /// <remarks/>
        DUE_DILIGENCE_2ND_FACTOR_VALIDATED,
        
        /// <remarks/>
        DUE_DILIGENCE_CAN_PRESCRIBE_GRANTED,
    }
}
