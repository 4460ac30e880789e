namespace normeto.opti.allscript {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="PartnerSvcSoap", Namespace="https://eprescribe.allscripts.com/partnerservices/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuthenticatedUser))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BasicMedication))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ePrescribeSvcResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Claim))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ePrescribeSvcRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PartnerSvcRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BPLBase))]
    public class PartnerSvc : System.Web.Services.Protocols.SoapHttpClientProtocol {
        private AuthHeader authHeaderValueField;

        private System.Threading.SendOrPostCallback VersionOperationCompleted;

        private System.Threading.SendOrPostCallback HelloFriendOperationCompleted;

        private System.Threading.SendOrPostCallback GetChangedPatientsOperationCompleted;

        private System.Threading.SendOrPostCallback GetAllChangedPatientsOperationCompleted;

        private System.Threading.SendOrPostCallback GetPatientOperationCompleted;

        private System.Threading.SendOrPostCallback GetDocumentedPatientVisitsOperationCompleted;

        private System.Threading.SendOrPostCallback GetLicenseUserIDsOperationCompleted;

        private System.Threading.SendOrPostCallback GetUserOperationCompleted;

        private System.Threading.SendOrPostCallback GetPatientFromDateTimeOperationCompleted;

        private System.Threading.SendOrPostCallback GetPatientDemoOperationCompleted;

        private System.Threading.SendOrPostCallback SavePatientOperationCompleted;

        private System.Threading.SendOrPostCallback PostHL7MessageOperationCompleted;

        private System.Threading.SendOrPostCallback GetTaskCountOperationCompleted;

        private System.Threading.SendOrPostCallback LinkPartnerUserOperationCompleted;

        private System.Threading.SendOrPostCallback LinkPartnerUserNameOperationCompleted;

        private System.Threading.SendOrPostCallback GetNotificationsOperationCompleted;

        private System.Threading.SendOrPostCallback UpdateNotificationOperationCompleted;

        private System.Threading.SendOrPostCallback GetTasksOperationCompleted;

        private System.Threading.SendOrPostCallback GetCCDFilesOperationCompleted;

        private System.Threading.SendOrPostCallback GetPatientCCDOperationCompleted;

        private System.Threading.SendOrPostCallback GetEPATaskStatusOperationCompleted;

        private System.Threading.SendOrPostCallback GetPatientInfoOperationCompleted;

        private System.Threading.SendOrPostCallback AddOfficeLocationOperationCompleted;

        private System.Threading.SendOrPostCallback GetOfficeLocationsOperationCompleted;

        private System.Threading.SendOrPostCallback UpdateOfficeLocationOperationCompleted;

        private System.Threading.SendOrPostCallback SavePatientCCDOperationCompleted;

        private System.Threading.SendOrPostCallback GetPendingScriptsOperationCompleted;

        private System.Threading.SendOrPostCallback GetFailedScriptsOperationCompleted;

        private System.Threading.SendOrPostCallback RetrieveScriptFromDocumentStoreOperationCompleted;

        private System.Threading.SendOrPostCallback SetDocumentStoreScriptToPrintedStatusOperationCompleted;

        private System.Threading.SendOrPostCallback RegisterDeviceForSsoAndRetrieveRegistrationKeyOperationCompleted;

        private System.Threading.SendOrPostCallback EstablishMobileSsoOperationCompleted;

        private System.Threading.SendOrPostCallback GetPushNotificationLogOperationCompleted;

        /// <remarks/>
        public PartnerSvc() {
            this.Url = "https://eprescribe.allscripts.com/partnerservices/partnersvc.asmx";
        }

        public AuthHeader AuthHeaderValue {
            get {
                return this.authHeaderValueField;
            }
            set {
                this.authHeaderValueField = value;
            }
        }

        /// <remarks/>
        public event VersionCompletedEventHandler VersionCompleted;

        /// <remarks/>
        public event HelloFriendCompletedEventHandler HelloFriendCompleted;

        /// <remarks/>
        public event GetChangedPatientsCompletedEventHandler GetChangedPatientsCompleted;

        /// <remarks/>
        public event GetAllChangedPatientsCompletedEventHandler GetAllChangedPatientsCompleted;

        /// <remarks/>
        public event GetPatientCompletedEventHandler GetPatientCompleted;

        /// <remarks/>
        public event GetDocumentedPatientVisitsCompletedEventHandler GetDocumentedPatientVisitsCompleted;

        /// <remarks/>
        public event GetLicenseUserIDsCompletedEventHandler GetLicenseUserIDsCompleted;

        /// <remarks/>
        public event GetUserCompletedEventHandler GetUserCompleted;

        /// <remarks/>
        public event GetPatientFromDateTimeCompletedEventHandler GetPatientFromDateTimeCompleted;

        /// <remarks/>
        public event GetPatientDemoCompletedEventHandler GetPatientDemoCompleted;

        /// <remarks/>
        public event SavePatientCompletedEventHandler SavePatientCompleted;

        /// <remarks/>
        public event PostHL7MessageCompletedEventHandler PostHL7MessageCompleted;

        /// <remarks/>
        public event GetTaskCountCompletedEventHandler GetTaskCountCompleted;

        /// <remarks/>
        public event LinkPartnerUserCompletedEventHandler LinkPartnerUserCompleted;

        /// <remarks/>
        public event LinkPartnerUserNameCompletedEventHandler LinkPartnerUserNameCompleted;

        /// <remarks/>
        public event GetNotificationsCompletedEventHandler GetNotificationsCompleted;

        /// <remarks/>
        public event UpdateNotificationCompletedEventHandler UpdateNotificationCompleted;

        /// <remarks/>
        public event GetTasksCompletedEventHandler GetTasksCompleted;

        /// <remarks/>
        public event GetCCDFilesCompletedEventHandler GetCCDFilesCompleted;

        /// <remarks/>
        public event GetPatientCCDCompletedEventHandler GetPatientCCDCompleted;

        /// <remarks/>
        public event GetEPATaskStatusCompletedEventHandler GetEPATaskStatusCompleted;

        /// <remarks/>
        public event GetPatientInfoCompletedEventHandler GetPatientInfoCompleted;

        /// <remarks/>
        public event AddOfficeLocationCompletedEventHandler AddOfficeLocationCompleted;

        /// <remarks/>
        public event GetOfficeLocationsCompletedEventHandler GetOfficeLocationsCompleted;

        /// <remarks/>
        public event UpdateOfficeLocationCompletedEventHandler UpdateOfficeLocationCompleted;

        /// <remarks/>
        public event SavePatientCCDCompletedEventHandler SavePatientCCDCompleted;

        /// <remarks/>
        public event GetPendingScriptsCompletedEventHandler GetPendingScriptsCompleted;

        /// <remarks/>
        public event GetFailedScriptsCompletedEventHandler GetFailedScriptsCompleted;

        /// <remarks/>
        public event RetrieveScriptFromDocumentStoreCompletedEventHandler RetrieveScriptFromDocumentStoreCompleted;

        /// <remarks/>
        public event SetDocumentStoreScriptToPrintedStatusCompletedEventHandler SetDocumentStoreScriptToPrintedStatusCompleted;

        /// <remarks/>
        public event RegisterDeviceForSsoAndRetrieveRegistrationKeyCompletedEventHandler RegisterDeviceForSsoAndRetrieveRegistrationKeyCompleted;

        /// <remarks/>
        public event EstablishMobileSsoCompletedEventHandler EstablishMobileSsoCompleted;

        /// <remarks/>
        public event GetPushNotificationLogCompletedEventHandler GetPushNotificationLogCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/Version", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string Version() {
            object[] results = this.Invoke("Version", new object[0]);
            return ((string)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginVersion(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Version", new object[0], callback, asyncState);
        }

        /// <remarks/>
        public string EndVersion(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <remarks/>
        public void VersionAsync() {
            this.VersionAsync(null);
        }

        /// <remarks/>
        public void VersionAsync(object userState) {
            if ((this.VersionOperationCompleted == null)) {
                this.VersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnVersionOperationCompleted);
            }
            this.InvokeAsync("Version", new object[0], this.VersionOperationCompleted, userState);
        }

        private void OnVersionOperationCompleted(object arg) {
            if ((this.VersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.VersionCompleted(this, new VersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/HelloFriend", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string HelloFriend() {
            object[] results = this.Invoke("HelloFriend", new object[0]);
            return ((string)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginHelloFriend(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("HelloFriend", new object[0], callback, asyncState);
        }

        /// <remarks/>
        public string EndHelloFriend(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <remarks/>
        public void HelloFriendAsync() {
            this.HelloFriendAsync(null);
        }

        /// <remarks/>
        public void HelloFriendAsync(object userState) {
            if ((this.HelloFriendOperationCompleted == null)) {
                this.HelloFriendOperationCompleted = new System.Threading.SendOrPostCallback(this.OnHelloFriendOperationCompleted);
            }
            this.InvokeAsync("HelloFriend", new object[0], this.HelloFriendOperationCompleted, userState);
        }

        private void OnHelloFriendOperationCompleted(object arg) {
            if ((this.HelloFriendCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.HelloFriendCompleted(this, new HelloFriendCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/GetChangedPatients", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PatientList GetChangedPatients(License license, System.DateTime fromDateTimeUTC) {
            object[] results = this.Invoke("GetChangedPatients", new object[] {
                        license,
                        fromDateTimeUTC});
            return ((PatientList)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetChangedPatients(License license, System.DateTime fromDateTimeUTC, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetChangedPatients", new object[] {
                        license,
                        fromDateTimeUTC}, callback, asyncState);
        }

        /// <remarks/>
        public PatientList EndGetChangedPatients(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((PatientList)(results[0]));
        }

        /// <remarks/>
        public void GetChangedPatientsAsync(License license, System.DateTime fromDateTimeUTC) {
            this.GetChangedPatientsAsync(license, fromDateTimeUTC, null);
        }

        /// <remarks/>
        public void GetChangedPatientsAsync(License license, System.DateTime fromDateTimeUTC, object userState) {
            if ((this.GetChangedPatientsOperationCompleted == null)) {
                this.GetChangedPatientsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetChangedPatientsOperationCompleted);
            }
            this.InvokeAsync("GetChangedPatients", new object[] {
                        license,
                        fromDateTimeUTC}, this.GetChangedPatientsOperationCompleted, userState);
        }

        private void OnGetChangedPatientsOperationCompleted(object arg) {
            if ((this.GetChangedPatientsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetChangedPatientsCompleted(this, new GetChangedPatientsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/GetAllChangedPatients", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PatientList GetAllChangedPatients(License license) {
            object[] results = this.Invoke("GetAllChangedPatients", new object[] {
                        license});
            return ((PatientList)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetAllChangedPatients(License license, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAllChangedPatients", new object[] {
                        license}, callback, asyncState);
        }

        /// <remarks/>
        public PatientList EndGetAllChangedPatients(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((PatientList)(results[0]));
        }

        /// <remarks/>
        public void GetAllChangedPatientsAsync(License license) {
            this.GetAllChangedPatientsAsync(license, null);
        }

        /// <remarks/>
        public void GetAllChangedPatientsAsync(License license, object userState) {
            if ((this.GetAllChangedPatientsOperationCompleted == null)) {
                this.GetAllChangedPatientsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllChangedPatientsOperationCompleted);
            }
            this.InvokeAsync("GetAllChangedPatients", new object[] {
                        license}, this.GetAllChangedPatientsOperationCompleted, userState);
        }

        private void OnGetAllChangedPatientsOperationCompleted(object arg) {
            if ((this.GetAllChangedPatientsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAllChangedPatientsCompleted(this, new GetAllChangedPatientsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/GetPatient", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Response GetPatient(PatientID patientID) {
            try {
                object[] results = this.Invoke("GetPatient", new object[] {
                    patientID});
                return ((Response)(results[0]));
            }
            catch (System.Exception err) {
                normeto.opti.utilities.Logger.Write(normeto.opti.utilities.LoggingLevel.Error, err.ToString(), true, false);
                System.Windows.Forms.MessageBox.Show("Error occurred connecting to E-Prescribe service");
                return null;
            }
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetPatient(PatientID patientID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPatient", new object[] {
                        patientID}, callback, asyncState);
        }

        /// <remarks/>
        public Response EndGetPatient(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Response)(results[0]));
        }

        /// <remarks/>
        public void GetPatientAsync(PatientID patientID) {
            this.GetPatientAsync(patientID, null);
        }

        /// <remarks/>
        public void GetPatientAsync(PatientID patientID, object userState) {
            if ((this.GetPatientOperationCompleted == null)) {
                this.GetPatientOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPatientOperationCompleted);
            }
            this.InvokeAsync("GetPatient", new object[] {
                        patientID}, this.GetPatientOperationCompleted, userState);
        }

        private void OnGetPatientOperationCompleted(object arg) {
            if ((this.GetPatientCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPatientCompleted(this, new GetPatientCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/GetDocumentedPatientVisits", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PatientListDV GetDocumentedPatientVisits(string partnerID, License license, System.DateTime fromDateTimeUTC, System.DateTime toDateTimeUTC) {
            object[] results = this.Invoke("GetDocumentedPatientVisits", new object[] {
                        partnerID,
                        license,
                        fromDateTimeUTC,
                        toDateTimeUTC});
            return ((PatientListDV)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetDocumentedPatientVisits(string partnerID, License license, System.DateTime fromDateTimeUTC, System.DateTime toDateTimeUTC, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDocumentedPatientVisits", new object[] {
                        partnerID,
                        license,
                        fromDateTimeUTC,
                        toDateTimeUTC}, callback, asyncState);
        }

        /// <remarks/>
        public PatientListDV EndGetDocumentedPatientVisits(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((PatientListDV)(results[0]));
        }

        /// <remarks/>
        public void GetDocumentedPatientVisitsAsync(string partnerID, License license, System.DateTime fromDateTimeUTC, System.DateTime toDateTimeUTC) {
            this.GetDocumentedPatientVisitsAsync(partnerID, license, fromDateTimeUTC, toDateTimeUTC, null);
        }

        /// <remarks/>
        public void GetDocumentedPatientVisitsAsync(string partnerID, License license, System.DateTime fromDateTimeUTC, System.DateTime toDateTimeUTC, object userState) {
            if ((this.GetDocumentedPatientVisitsOperationCompleted == null)) {
                this.GetDocumentedPatientVisitsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDocumentedPatientVisitsOperationCompleted);
            }
            this.InvokeAsync("GetDocumentedPatientVisits", new object[] {
                        partnerID,
                        license,
                        fromDateTimeUTC,
                        toDateTimeUTC}, this.GetDocumentedPatientVisitsOperationCompleted, userState);
        }

        private void OnGetDocumentedPatientVisitsOperationCompleted(object arg) {
            if ((this.GetDocumentedPatientVisitsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDocumentedPatientVisitsCompleted(this, new GetDocumentedPatientVisitsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/GetLicenseUserIDs", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UserListDV GetLicenseUserIDs(string partnerID, License license) {
            object[] results = this.Invoke("GetLicenseUserIDs", new object[] {
                        partnerID,
                        license});
            return ((UserListDV)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetLicenseUserIDs(string partnerID, License license, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetLicenseUserIDs", new object[] {
                        partnerID,
                        license}, callback, asyncState);
        }

        /// <remarks/>
        public UserListDV EndGetLicenseUserIDs(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UserListDV)(results[0]));
        }

        /// <remarks/>
        public void GetLicenseUserIDsAsync(string partnerID, License license) {
            this.GetLicenseUserIDsAsync(partnerID, license, null);
        }

        /// <remarks/>
        public void GetLicenseUserIDsAsync(string partnerID, License license, object userState) {
            if ((this.GetLicenseUserIDsOperationCompleted == null)) {
                this.GetLicenseUserIDsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLicenseUserIDsOperationCompleted);
            }
            this.InvokeAsync("GetLicenseUserIDs", new object[] {
                        partnerID,
                        license}, this.GetLicenseUserIDsOperationCompleted, userState);
        }

        private void OnGetLicenseUserIDsOperationCompleted(object arg) {
            if ((this.GetLicenseUserIDsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetLicenseUserIDsCompleted(this, new GetLicenseUserIDsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/GetUser", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UserList GetUser(string partnerID, License license, string UserGUID) {
            object[] results = this.Invoke("GetUser", new object[] {
                        partnerID,
                        license,
                        UserGUID});
            return ((UserList)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetUser(string partnerID, License license, string UserGUID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUser", new object[] {
                        partnerID,
                        license,
                        UserGUID}, callback, asyncState);
        }

        /// <remarks/>
        public UserList EndGetUser(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UserList)(results[0]));
        }

        /// <remarks/>
        public void GetUserAsync(string partnerID, License license, string UserGUID) {
            this.GetUserAsync(partnerID, license, UserGUID, null);
        }

        /// <remarks/>
        public void GetUserAsync(string partnerID, License license, string UserGUID, object userState) {
            if ((this.GetUserOperationCompleted == null)) {
                this.GetUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUserOperationCompleted);
            }
            this.InvokeAsync("GetUser", new object[] {
                        partnerID,
                        license,
                        UserGUID}, this.GetUserOperationCompleted, userState);
        }

        private void OnGetUserOperationCompleted(object arg) {
            if ((this.GetUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUserCompleted(this, new GetUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/GetPatientFromDateTime", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Response GetPatientFromDateTime(PatientID patientID, System.DateTime fromDateTimeUTC) {
            object[] results = this.Invoke("GetPatientFromDateTime", new object[] {
                        patientID,
                        fromDateTimeUTC});
            return ((Response)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetPatientFromDateTime(PatientID patientID, System.DateTime fromDateTimeUTC, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPatientFromDateTime", new object[] {
                        patientID,
                        fromDateTimeUTC}, callback, asyncState);
        }

        /// <remarks/>
        public Response EndGetPatientFromDateTime(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Response)(results[0]));
        }

        /// <remarks/>
        public void GetPatientFromDateTimeAsync(PatientID patientID, System.DateTime fromDateTimeUTC) {
            this.GetPatientFromDateTimeAsync(patientID, fromDateTimeUTC, null);
        }

        /// <remarks/>
        public void GetPatientFromDateTimeAsync(PatientID patientID, System.DateTime fromDateTimeUTC, object userState) {
            if ((this.GetPatientFromDateTimeOperationCompleted == null)) {
                this.GetPatientFromDateTimeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPatientFromDateTimeOperationCompleted);
            }
            this.InvokeAsync("GetPatientFromDateTime", new object[] {
                        patientID,
                        fromDateTimeUTC}, this.GetPatientFromDateTimeOperationCompleted, userState);
        }

        private void OnGetPatientFromDateTimeOperationCompleted(object arg) {
            if ((this.GetPatientFromDateTimeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPatientFromDateTimeCompleted(this, new GetPatientFromDateTimeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/GetPatientDemo", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Response GetPatientDemo(PatientIDLicense patientIDlicense) {
            object[] results = this.Invoke("GetPatientDemo", new object[] {
                        patientIDlicense});
            return ((Response)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetPatientDemo(PatientIDLicense patientIDlicense, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPatientDemo", new object[] {
                        patientIDlicense}, callback, asyncState);
        }

        /// <remarks/>
        public Response EndGetPatientDemo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Response)(results[0]));
        }

        /// <remarks/>
        public void GetPatientDemoAsync(PatientIDLicense patientIDlicense) {
            this.GetPatientDemoAsync(patientIDlicense, null);
        }

        /// <remarks/>
        public void GetPatientDemoAsync(PatientIDLicense patientIDlicense, object userState) {
            if ((this.GetPatientDemoOperationCompleted == null)) {
                this.GetPatientDemoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPatientDemoOperationCompleted);
            }
            this.InvokeAsync("GetPatientDemo", new object[] {
                        patientIDlicense}, this.GetPatientDemoOperationCompleted, userState);
        }

        private void OnGetPatientDemoOperationCompleted(object arg) {
            if ((this.GetPatientDemoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPatientDemoCompleted(this, new GetPatientDemoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/SavePatient", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Response SavePatient(Patient patient) {
            object[] results = this.Invoke("SavePatient", new object[] {
                        patient});
            return ((Response)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginSavePatient(Patient patient, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SavePatient", new object[] {
                        patient}, callback, asyncState);
        }

        /// <remarks/>
        public Response EndSavePatient(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Response)(results[0]));
        }

        /// <remarks/>
        public void SavePatientAsync(Patient patient) {
            this.SavePatientAsync(patient, null);
        }

        /// <remarks/>
        public void SavePatientAsync(Patient patient, object userState) {
            if ((this.SavePatientOperationCompleted == null)) {
                this.SavePatientOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSavePatientOperationCompleted);
            }
            this.InvokeAsync("SavePatient", new object[] {
                        patient}, this.SavePatientOperationCompleted, userState);
        }

        private void OnSavePatientOperationCompleted(object arg) {
            if ((this.SavePatientCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SavePatientCompleted(this, new SavePatientCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/PostHL7Message", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool PostHL7Message(string partnerID, string hl7Message, InterfaceType interfaceType) {
            object[] results = this.Invoke("PostHL7Message", new object[] {
                        partnerID,
                        hl7Message,
                        interfaceType});
            return ((bool)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginPostHL7Message(string partnerID, string hl7Message, InterfaceType interfaceType, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("PostHL7Message", new object[] {
                        partnerID,
                        hl7Message,
                        interfaceType}, callback, asyncState);
        }

        /// <remarks/>
        public bool EndPostHL7Message(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }

        /// <remarks/>
        public void PostHL7MessageAsync(string partnerID, string hl7Message, InterfaceType interfaceType) {
            this.PostHL7MessageAsync(partnerID, hl7Message, interfaceType, null);
        }

        /// <remarks/>
        public void PostHL7MessageAsync(string partnerID, string hl7Message, InterfaceType interfaceType, object userState) {
            if ((this.PostHL7MessageOperationCompleted == null)) {
                this.PostHL7MessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPostHL7MessageOperationCompleted);
            }
            this.InvokeAsync("PostHL7Message", new object[] {
                        partnerID,
                        hl7Message,
                        interfaceType}, this.PostHL7MessageOperationCompleted, userState);
        }

        private void OnPostHL7MessageOperationCompleted(object arg) {
            if ((this.PostHL7MessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PostHL7MessageCompleted(this, new PostHL7MessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/GetTaskCount", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetTaskCount(string licenseID, string userID) {
            object[] results = this.Invoke("GetTaskCount", new object[] {
                        licenseID,
                        userID});
            return ((int)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetTaskCount(string licenseID, string userID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTaskCount", new object[] {
                        licenseID,
                        userID}, callback, asyncState);
        }

        /// <remarks/>
        public int EndGetTaskCount(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }

        /// <remarks/>
        public void GetTaskCountAsync(string licenseID, string userID) {
            this.GetTaskCountAsync(licenseID, userID, null);
        }

        /// <remarks/>
        public void GetTaskCountAsync(string licenseID, string userID, object userState) {
            if ((this.GetTaskCountOperationCompleted == null)) {
                this.GetTaskCountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTaskCountOperationCompleted);
            }
            this.InvokeAsync("GetTaskCount", new object[] {
                        licenseID,
                        userID}, this.GetTaskCountOperationCompleted, userState);
        }

        private void OnGetTaskCountOperationCompleted(object arg) {
            if ((this.GetTaskCountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetTaskCountCompleted(this, new GetTaskCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/LinkPartnerUser", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Response LinkPartnerUser(string partnerID, License LicenseID, string UserName, string Password) {
            object[] results = this.Invoke("LinkPartnerUser", new object[] {
                        partnerID,
                        LicenseID,
                        UserName,
                        Password});
            return ((Response)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginLinkPartnerUser(string partnerID, License LicenseID, string UserName, string Password, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LinkPartnerUser", new object[] {
                        partnerID,
                        LicenseID,
                        UserName,
                        Password}, callback, asyncState);
        }

        /// <remarks/>
        public Response EndLinkPartnerUser(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Response)(results[0]));
        }

        /// <remarks/>
        public void LinkPartnerUserAsync(string partnerID, License LicenseID, string UserName, string Password) {
            this.LinkPartnerUserAsync(partnerID, LicenseID, UserName, Password, null);
        }

        /// <remarks/>
        public void LinkPartnerUserAsync(string partnerID, License LicenseID, string UserName, string Password, object userState) {
            if ((this.LinkPartnerUserOperationCompleted == null)) {
                this.LinkPartnerUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLinkPartnerUserOperationCompleted);
            }
            this.InvokeAsync("LinkPartnerUser", new object[] {
                        partnerID,
                        LicenseID,
                        UserName,
                        Password}, this.LinkPartnerUserOperationCompleted, userState);
        }

        private void OnLinkPartnerUserOperationCompleted(object arg) {
            if ((this.LinkPartnerUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LinkPartnerUserCompleted(this, new LinkPartnerUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/LinkPartnerUserName", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Response LinkPartnerUserName(LinkPartnerUserNameRequest request) {
            object[] results = this.Invoke("LinkPartnerUserName", new object[] {
                        request});
            return ((Response)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginLinkPartnerUserName(LinkPartnerUserNameRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LinkPartnerUserName", new object[] {
                        request}, callback, asyncState);
        }

        /// <remarks/>
        public Response EndLinkPartnerUserName(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Response)(results[0]));
        }

        /// <remarks/>
        public void LinkPartnerUserNameAsync(LinkPartnerUserNameRequest request) {
            this.LinkPartnerUserNameAsync(request, null);
        }

        /// <remarks/>
        public void LinkPartnerUserNameAsync(LinkPartnerUserNameRequest request, object userState) {
            if ((this.LinkPartnerUserNameOperationCompleted == null)) {
                this.LinkPartnerUserNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLinkPartnerUserNameOperationCompleted);
            }
            this.InvokeAsync("LinkPartnerUserName", new object[] {
                        request}, this.LinkPartnerUserNameOperationCompleted, userState);
        }

        private void OnLinkPartnerUserNameOperationCompleted(object arg) {
            if ((this.LinkPartnerUserNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LinkPartnerUserNameCompleted(this, new LinkPartnerUserNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/GetNotifications", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NotificationResponse GetNotifications(NotificationFilter notificationFilter) {
            object[] results = this.Invoke("GetNotifications", new object[] {
                        notificationFilter});
            return ((NotificationResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetNotifications(NotificationFilter notificationFilter, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetNotifications", new object[] {
                        notificationFilter}, callback, asyncState);
        }

        /// <remarks/>
        public NotificationResponse EndGetNotifications(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((NotificationResponse)(results[0]));
        }

        /// <remarks/>
        public void GetNotificationsAsync(NotificationFilter notificationFilter) {
            this.GetNotificationsAsync(notificationFilter, null);
        }

        /// <remarks/>
        public void GetNotificationsAsync(NotificationFilter notificationFilter, object userState) {
            if ((this.GetNotificationsOperationCompleted == null)) {
                this.GetNotificationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetNotificationsOperationCompleted);
            }
            this.InvokeAsync("GetNotifications", new object[] {
                        notificationFilter}, this.GetNotificationsOperationCompleted, userState);
        }

        private void OnGetNotificationsOperationCompleted(object arg) {
            if ((this.GetNotificationsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetNotificationsCompleted(this, new GetNotificationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/UpdateNotification", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NotificationResponse UpdateNotification(string notificationID, string userID) {
            object[] results = this.Invoke("UpdateNotification", new object[] {
                        notificationID,
                        userID});
            return ((NotificationResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginUpdateNotification(string notificationID, string userID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateNotification", new object[] {
                        notificationID,
                        userID}, callback, asyncState);
        }

        /// <remarks/>
        public NotificationResponse EndUpdateNotification(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((NotificationResponse)(results[0]));
        }

        /// <remarks/>
        public void UpdateNotificationAsync(string notificationID, string userID) {
            this.UpdateNotificationAsync(notificationID, userID, null);
        }

        /// <remarks/>
        public void UpdateNotificationAsync(string notificationID, string userID, object userState) {
            if ((this.UpdateNotificationOperationCompleted == null)) {
                this.UpdateNotificationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateNotificationOperationCompleted);
            }
            this.InvokeAsync("UpdateNotification", new object[] {
                        notificationID,
                        userID}, this.UpdateNotificationOperationCompleted, userState);
        }

        private void OnUpdateNotificationOperationCompleted(object arg) {
            if ((this.UpdateNotificationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateNotificationCompleted(this, new UpdateNotificationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/GetTasks", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TaskResponse GetTasks(TaskFilter taskFilter) {
            object[] results = this.Invoke("GetTasks", new object[] {
                        taskFilter});
            return ((TaskResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetTasks(TaskFilter taskFilter, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTasks", new object[] {
                        taskFilter}, callback, asyncState);
        }

        /// <remarks/>
        public TaskResponse EndGetTasks(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TaskResponse)(results[0]));
        }

        /// <remarks/>
        public void GetTasksAsync(TaskFilter taskFilter) {
            this.GetTasksAsync(taskFilter, null);
        }

        /// <remarks/>
        public void GetTasksAsync(TaskFilter taskFilter, object userState) {
            if ((this.GetTasksOperationCompleted == null)) {
                this.GetTasksOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTasksOperationCompleted);
            }
            this.InvokeAsync("GetTasks", new object[] {
                        taskFilter}, this.GetTasksOperationCompleted, userState);
        }

        private void OnGetTasksOperationCompleted(object arg) {
            if ((this.GetTasksCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetTasksCompleted(this, new GetTasksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/GetCCDFiles", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CCDFileResponse GetCCDFiles(string orderID, string userName, string password) {
            object[] results = this.Invoke("GetCCDFiles", new object[] {
                        orderID,
                        userName,
                        password});
            return ((CCDFileResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetCCDFiles(string orderID, string userName, string password, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCCDFiles", new object[] {
                        orderID,
                        userName,
                        password}, callback, asyncState);
        }

        /// <remarks/>
        public CCDFileResponse EndGetCCDFiles(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CCDFileResponse)(results[0]));
        }

        /// <remarks/>
        public void GetCCDFilesAsync(string orderID, string userName, string password) {
            this.GetCCDFilesAsync(orderID, userName, password, null);
        }

        /// <remarks/>
        public void GetCCDFilesAsync(string orderID, string userName, string password, object userState) {
            if ((this.GetCCDFilesOperationCompleted == null)) {
                this.GetCCDFilesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCCDFilesOperationCompleted);
            }
            this.InvokeAsync("GetCCDFiles", new object[] {
                        orderID,
                        userName,
                        password}, this.GetCCDFilesOperationCompleted, userState);
        }

        private void OnGetCCDFilesOperationCompleted(object arg) {
            if ((this.GetCCDFilesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCCDFilesCompleted(this, new GetCCDFilesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/GetPatientCCD", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CCDResponse GetPatientCCD(PatientID patientID) {
            object[] results = this.Invoke("GetPatientCCD", new object[] {
                        patientID});
            return ((CCDResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetPatientCCD(PatientID patientID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPatientCCD", new object[] {
                        patientID}, callback, asyncState);
        }

        /// <remarks/>
        public CCDResponse EndGetPatientCCD(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CCDResponse)(results[0]));
        }

        /// <remarks/>
        public void GetPatientCCDAsync(PatientID patientID) {
            this.GetPatientCCDAsync(patientID, null);
        }

        /// <remarks/>
        public void GetPatientCCDAsync(PatientID patientID, object userState) {
            if ((this.GetPatientCCDOperationCompleted == null)) {
                this.GetPatientCCDOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPatientCCDOperationCompleted);
            }
            this.InvokeAsync("GetPatientCCD", new object[] {
                        patientID}, this.GetPatientCCDOperationCompleted, userState);
        }

        private void OnGetPatientCCDOperationCompleted(object arg) {
            if ((this.GetPatientCCDCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPatientCCDCompleted(this, new GetPatientCCDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/GetEPATaskStatus", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GetEPATaskStatusResults GetEPATaskStatus(string LicenseID, string fromUTCDate) {
            object[] results = this.Invoke("GetEPATaskStatus", new object[] {
                        LicenseID,
                        fromUTCDate});
            return ((GetEPATaskStatusResults)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetEPATaskStatus(string LicenseID, string fromUTCDate, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetEPATaskStatus", new object[] {
                        LicenseID,
                        fromUTCDate}, callback, asyncState);
        }

        /// <remarks/>
        public GetEPATaskStatusResults EndGetEPATaskStatus(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetEPATaskStatusResults)(results[0]));
        }

        /// <remarks/>
        public void GetEPATaskStatusAsync(string LicenseID, string fromUTCDate) {
            this.GetEPATaskStatusAsync(LicenseID, fromUTCDate, null);
        }

        /// <remarks/>
        public void GetEPATaskStatusAsync(string LicenseID, string fromUTCDate, object userState) {
            if ((this.GetEPATaskStatusOperationCompleted == null)) {
                this.GetEPATaskStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetEPATaskStatusOperationCompleted);
            }
            this.InvokeAsync("GetEPATaskStatus", new object[] {
                        LicenseID,
                        fromUTCDate}, this.GetEPATaskStatusOperationCompleted, userState);
        }

        private void OnGetEPATaskStatusOperationCompleted(object arg) {
            if ((this.GetEPATaskStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetEPATaskStatusCompleted(this, new GetEPATaskStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/GetPatientInfo", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Response GetPatientInfo(GetPatientInfoRequest request) {
            object[] results = this.Invoke("GetPatientInfo", new object[] {
                        request});
            return ((Response)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetPatientInfo(GetPatientInfoRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPatientInfo", new object[] {
                        request}, callback, asyncState);
        }

        /// <remarks/>
        public Response EndGetPatientInfo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Response)(results[0]));
        }

        /// <remarks/>
        public void GetPatientInfoAsync(GetPatientInfoRequest request) {
            this.GetPatientInfoAsync(request, null);
        }

        /// <remarks/>
        public void GetPatientInfoAsync(GetPatientInfoRequest request, object userState) {
            if ((this.GetPatientInfoOperationCompleted == null)) {
                this.GetPatientInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPatientInfoOperationCompleted);
            }
            this.InvokeAsync("GetPatientInfo", new object[] {
                        request}, this.GetPatientInfoOperationCompleted, userState);
        }

        private void OnGetPatientInfoOperationCompleted(object arg) {
            if ((this.GetPatientInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPatientInfoCompleted(this, new GetPatientInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/AddOfficeLocation", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AddOfficeLocationResponse AddOfficeLocation(AddOfficeLocationRequest request) {
            object[] results = this.Invoke("AddOfficeLocation", new object[] {
                        request});
            return ((AddOfficeLocationResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginAddOfficeLocation(AddOfficeLocationRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddOfficeLocation", new object[] {
                        request}, callback, asyncState);
        }

        /// <remarks/>
        public AddOfficeLocationResponse EndAddOfficeLocation(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((AddOfficeLocationResponse)(results[0]));
        }

        /// <remarks/>
        public void AddOfficeLocationAsync(AddOfficeLocationRequest request) {
            this.AddOfficeLocationAsync(request, null);
        }

        /// <remarks/>
        public void AddOfficeLocationAsync(AddOfficeLocationRequest request, object userState) {
            if ((this.AddOfficeLocationOperationCompleted == null)) {
                this.AddOfficeLocationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddOfficeLocationOperationCompleted);
            }
            this.InvokeAsync("AddOfficeLocation", new object[] {
                        request}, this.AddOfficeLocationOperationCompleted, userState);
        }

        private void OnAddOfficeLocationOperationCompleted(object arg) {
            if ((this.AddOfficeLocationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddOfficeLocationCompleted(this, new AddOfficeLocationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/GetOfficeLocations", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GetOfficeLocationsResponse GetOfficeLocations(GetOfficeLocationRequest request) {
            object[] results = this.Invoke("GetOfficeLocations", new object[] {
                        request});
            return ((GetOfficeLocationsResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetOfficeLocations(GetOfficeLocationRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetOfficeLocations", new object[] {
                        request}, callback, asyncState);
        }

        /// <remarks/>
        public GetOfficeLocationsResponse EndGetOfficeLocations(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetOfficeLocationsResponse)(results[0]));
        }

        /// <remarks/>
        public void GetOfficeLocationsAsync(GetOfficeLocationRequest request) {
            this.GetOfficeLocationsAsync(request, null);
        }

        /// <remarks/>
        public void GetOfficeLocationsAsync(GetOfficeLocationRequest request, object userState) {
            if ((this.GetOfficeLocationsOperationCompleted == null)) {
                this.GetOfficeLocationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetOfficeLocationsOperationCompleted);
            }
            this.InvokeAsync("GetOfficeLocations", new object[] {
                        request}, this.GetOfficeLocationsOperationCompleted, userState);
        }

        private void OnGetOfficeLocationsOperationCompleted(object arg) {
            if ((this.GetOfficeLocationsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetOfficeLocationsCompleted(this, new GetOfficeLocationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/UpdateOfficeLocation", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UpdateOfficeLocationResponse UpdateOfficeLocation(UpdateOfficeLocationRequest request) {
            object[] results = this.Invoke("UpdateOfficeLocation", new object[] {
                        request});
            return ((UpdateOfficeLocationResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginUpdateOfficeLocation(UpdateOfficeLocationRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateOfficeLocation", new object[] {
                        request}, callback, asyncState);
        }

        /// <remarks/>
        public UpdateOfficeLocationResponse EndUpdateOfficeLocation(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UpdateOfficeLocationResponse)(results[0]));
        }

        /// <remarks/>
        public void UpdateOfficeLocationAsync(UpdateOfficeLocationRequest request) {
            this.UpdateOfficeLocationAsync(request, null);
        }

        /// <remarks/>
        public void UpdateOfficeLocationAsync(UpdateOfficeLocationRequest request, object userState) {
            if ((this.UpdateOfficeLocationOperationCompleted == null)) {
                this.UpdateOfficeLocationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateOfficeLocationOperationCompleted);
            }
            this.InvokeAsync("UpdateOfficeLocation", new object[] {
                        request}, this.UpdateOfficeLocationOperationCompleted, userState);
        }

        private void OnUpdateOfficeLocationOperationCompleted(object arg) {
            if ((this.UpdateOfficeLocationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateOfficeLocationCompleted(this, new UpdateOfficeLocationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/SavePatientCCD", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Response SavePatientCCD(Patient patient) {
            object[] results = this.Invoke("SavePatientCCD", new object[] {
                        patient});
            return ((Response)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginSavePatientCCD(Patient patient, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SavePatientCCD", new object[] {
                        patient}, callback, asyncState);
        }

        /// <remarks/>
        public Response EndSavePatientCCD(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Response)(results[0]));
        }

        /// <remarks/>
        public void SavePatientCCDAsync(Patient patient) {
            this.SavePatientCCDAsync(patient, null);
        }

        /// <remarks/>
        public void SavePatientCCDAsync(Patient patient, object userState) {
            if ((this.SavePatientCCDOperationCompleted == null)) {
                this.SavePatientCCDOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSavePatientCCDOperationCompleted);
            }
            this.InvokeAsync("SavePatientCCD", new object[] {
                        patient}, this.SavePatientCCDOperationCompleted, userState);
        }

        private void OnSavePatientCCDOperationCompleted(object arg) {
            if ((this.SavePatientCCDCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SavePatientCCDCompleted(this, new SavePatientCCDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/GetPendingScripts", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GetPendingScriptsResponse GetPendingScripts(GetPendingScriptsRequest request) {
            object[] results = this.Invoke("GetPendingScripts", new object[] {
                        request});
            return ((GetPendingScriptsResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetPendingScripts(GetPendingScriptsRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPendingScripts", new object[] {
                        request}, callback, asyncState);
        }

        /// <remarks/>
        public GetPendingScriptsResponse EndGetPendingScripts(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetPendingScriptsResponse)(results[0]));
        }

        /// <remarks/>
        public void GetPendingScriptsAsync(GetPendingScriptsRequest request) {
            this.GetPendingScriptsAsync(request, null);
        }

        /// <remarks/>
        public void GetPendingScriptsAsync(GetPendingScriptsRequest request, object userState) {
            if ((this.GetPendingScriptsOperationCompleted == null)) {
                this.GetPendingScriptsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPendingScriptsOperationCompleted);
            }
            this.InvokeAsync("GetPendingScripts", new object[] {
                        request}, this.GetPendingScriptsOperationCompleted, userState);
        }

        private void OnGetPendingScriptsOperationCompleted(object arg) {
            if ((this.GetPendingScriptsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPendingScriptsCompleted(this, new GetPendingScriptsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/GetFailedScripts", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GetFailedScriptsResponse GetFailedScripts(GetFailedScriptsRequest request) {
            object[] results = this.Invoke("GetFailedScripts", new object[] {
                        request});
            return ((GetFailedScriptsResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetFailedScripts(GetFailedScriptsRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFailedScripts", new object[] {
                        request}, callback, asyncState);
        }

        /// <remarks/>
        public GetFailedScriptsResponse EndGetFailedScripts(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetFailedScriptsResponse)(results[0]));
        }

        /// <remarks/>
        public void GetFailedScriptsAsync(GetFailedScriptsRequest request) {
            this.GetFailedScriptsAsync(request, null);
        }

        /// <remarks/>
        public void GetFailedScriptsAsync(GetFailedScriptsRequest request, object userState) {
            if ((this.GetFailedScriptsOperationCompleted == null)) {
                this.GetFailedScriptsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFailedScriptsOperationCompleted);
            }
            this.InvokeAsync("GetFailedScripts", new object[] {
                        request}, this.GetFailedScriptsOperationCompleted, userState);
        }

        private void OnGetFailedScriptsOperationCompleted(object arg) {
            if ((this.GetFailedScriptsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetFailedScriptsCompleted(this, new GetFailedScriptsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/RetrieveScriptFromDocumentStore", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RetrieveScriptFromDocumentStoreResponse RetrieveScriptFromDocumentStore(RetrieveScriptFromDocumentStoreRequest request) {
            object[] results = this.Invoke("RetrieveScriptFromDocumentStore", new object[] {
                        request});
            return ((RetrieveScriptFromDocumentStoreResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginRetrieveScriptFromDocumentStore(RetrieveScriptFromDocumentStoreRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RetrieveScriptFromDocumentStore", new object[] {
                        request}, callback, asyncState);
        }

        /// <remarks/>
        public RetrieveScriptFromDocumentStoreResponse EndRetrieveScriptFromDocumentStore(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RetrieveScriptFromDocumentStoreResponse)(results[0]));
        }

        /// <remarks/>
        public void RetrieveScriptFromDocumentStoreAsync(RetrieveScriptFromDocumentStoreRequest request) {
            this.RetrieveScriptFromDocumentStoreAsync(request, null);
        }

        /// <remarks/>
        public void RetrieveScriptFromDocumentStoreAsync(RetrieveScriptFromDocumentStoreRequest request, object userState) {
            if ((this.RetrieveScriptFromDocumentStoreOperationCompleted == null)) {
                this.RetrieveScriptFromDocumentStoreOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRetrieveScriptFromDocumentStoreOperationCompleted);
            }
            this.InvokeAsync("RetrieveScriptFromDocumentStore", new object[] {
                        request}, this.RetrieveScriptFromDocumentStoreOperationCompleted, userState);
        }

        private void OnRetrieveScriptFromDocumentStoreOperationCompleted(object arg) {
            if ((this.RetrieveScriptFromDocumentStoreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RetrieveScriptFromDocumentStoreCompleted(this, new RetrieveScriptFromDocumentStoreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/SetDocumentStoreScriptToPrintedStatus", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PartnerServiceResponse SetDocumentStoreScriptToPrintedStatus(SetScriptToPrintedStatusRequest request) {
            object[] results = this.Invoke("SetDocumentStoreScriptToPrintedStatus", new object[] {
                        request});
            return ((PartnerServiceResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginSetDocumentStoreScriptToPrintedStatus(SetScriptToPrintedStatusRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetDocumentStoreScriptToPrintedStatus", new object[] {
                        request}, callback, asyncState);
        }

        /// <remarks/>
        public PartnerServiceResponse EndSetDocumentStoreScriptToPrintedStatus(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((PartnerServiceResponse)(results[0]));
        }

        /// <remarks/>
        public void SetDocumentStoreScriptToPrintedStatusAsync(SetScriptToPrintedStatusRequest request) {
            this.SetDocumentStoreScriptToPrintedStatusAsync(request, null);
        }

        /// <remarks/>
        public void SetDocumentStoreScriptToPrintedStatusAsync(SetScriptToPrintedStatusRequest request, object userState) {
            if ((this.SetDocumentStoreScriptToPrintedStatusOperationCompleted == null)) {
                this.SetDocumentStoreScriptToPrintedStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetDocumentStoreScriptToPrintedStatusOperationCompleted);
            }
            this.InvokeAsync("SetDocumentStoreScriptToPrintedStatus", new object[] {
                        request}, this.SetDocumentStoreScriptToPrintedStatusOperationCompleted, userState);
        }

        private void OnSetDocumentStoreScriptToPrintedStatusOperationCompleted(object arg) {
            if ((this.SetDocumentStoreScriptToPrintedStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetDocumentStoreScriptToPrintedStatusCompleted(this, new SetDocumentStoreScriptToPrintedStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/RegisterDeviceForSsoAndRetrieveRegistrationKey", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RegisterDeviceForSsoResponse RegisterDeviceForSsoAndRetrieveRegistrationKey(RegisterDeviceForSsoRequest request) {
            object[] results = this.Invoke("RegisterDeviceForSsoAndRetrieveRegistrationKey", new object[] {
                        request});
            return ((RegisterDeviceForSsoResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginRegisterDeviceForSsoAndRetrieveRegistrationKey(RegisterDeviceForSsoRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RegisterDeviceForSsoAndRetrieveRegistrationKey", new object[] {
                        request}, callback, asyncState);
        }

        /// <remarks/>
        public RegisterDeviceForSsoResponse EndRegisterDeviceForSsoAndRetrieveRegistrationKey(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RegisterDeviceForSsoResponse)(results[0]));
        }

        /// <remarks/>
        public void RegisterDeviceForSsoAndRetrieveRegistrationKeyAsync(RegisterDeviceForSsoRequest request) {
            this.RegisterDeviceForSsoAndRetrieveRegistrationKeyAsync(request, null);
        }

        /// <remarks/>
        public void RegisterDeviceForSsoAndRetrieveRegistrationKeyAsync(RegisterDeviceForSsoRequest request, object userState) {
            if ((this.RegisterDeviceForSsoAndRetrieveRegistrationKeyOperationCompleted == null)) {
                this.RegisterDeviceForSsoAndRetrieveRegistrationKeyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRegisterDeviceForSsoAndRetrieveRegistrationKeyOperationCompleted);
            }
            this.InvokeAsync("RegisterDeviceForSsoAndRetrieveRegistrationKey", new object[] {
                        request}, this.RegisterDeviceForSsoAndRetrieveRegistrationKeyOperationCompleted, userState);
        }

        private void OnRegisterDeviceForSsoAndRetrieveRegistrationKeyOperationCompleted(object arg) {
            if ((this.RegisterDeviceForSsoAndRetrieveRegistrationKeyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RegisterDeviceForSsoAndRetrieveRegistrationKeyCompleted(this, new RegisterDeviceForSsoAndRetrieveRegistrationKeyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/EstablishMobileSso", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EstablishMobileSsoResponse EstablishMobileSso(EstablishMobileSsoRequest request) {
            object[] results = this.Invoke("EstablishMobileSso", new object[] {
                        request});
            return ((EstablishMobileSsoResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginEstablishMobileSso(EstablishMobileSsoRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("EstablishMobileSso", new object[] {
                        request}, callback, asyncState);
        }

        /// <remarks/>
        public EstablishMobileSsoResponse EndEstablishMobileSso(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((EstablishMobileSsoResponse)(results[0]));
        }

        /// <remarks/>
        public void EstablishMobileSsoAsync(EstablishMobileSsoRequest request) {
            this.EstablishMobileSsoAsync(request, null);
        }

        /// <remarks/>
        public void EstablishMobileSsoAsync(EstablishMobileSsoRequest request, object userState) {
            if ((this.EstablishMobileSsoOperationCompleted == null)) {
                this.EstablishMobileSsoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEstablishMobileSsoOperationCompleted);
            }
            this.InvokeAsync("EstablishMobileSso", new object[] {
                        request}, this.EstablishMobileSsoOperationCompleted, userState);
        }

        private void OnEstablishMobileSsoOperationCompleted(object arg) {
            if ((this.EstablishMobileSsoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EstablishMobileSsoCompleted(this, new EstablishMobileSsoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://eprescribe.allscripts.com/partnerservices/GetPushNotificationLog", RequestNamespace="https://eprescribe.allscripts.com/partnerservices/", ResponseNamespace="https://eprescribe.allscripts.com/partnerservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GetPushNotificationLogResponse GetPushNotificationLog(GetPushNotificationLogRequest getPushNotificationLogRequest) {
            object[] results = this.Invoke("GetPushNotificationLog", new object[] {
                        getPushNotificationLogRequest});
            return ((GetPushNotificationLogResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetPushNotificationLog(GetPushNotificationLogRequest getPushNotificationLogRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPushNotificationLog", new object[] {
                        getPushNotificationLogRequest}, callback, asyncState);
        }

        /// <remarks/>
        public GetPushNotificationLogResponse EndGetPushNotificationLog(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetPushNotificationLogResponse)(results[0]));
        }

        /// <remarks/>
        public void GetPushNotificationLogAsync(GetPushNotificationLogRequest getPushNotificationLogRequest) {
            this.GetPushNotificationLogAsync(getPushNotificationLogRequest, null);
        }

        /// <remarks/>
        public void GetPushNotificationLogAsync(GetPushNotificationLogRequest getPushNotificationLogRequest, object userState) {
            if ((this.GetPushNotificationLogOperationCompleted == null)) {
                this.GetPushNotificationLogOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPushNotificationLogOperationCompleted);
            }
            this.InvokeAsync("GetPushNotificationLog", new object[] {
                        getPushNotificationLogRequest}, this.GetPushNotificationLogOperationCompleted, userState);
        }

        private void OnGetPushNotificationLogOperationCompleted(object arg) {
            if ((this.GetPushNotificationLogCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPushNotificationLogCompleted(this, new GetPushNotificationLogCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}
