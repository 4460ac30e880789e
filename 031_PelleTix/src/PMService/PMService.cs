namespace PelleTix.PMService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    using Microsoft.Web.Services3;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="PMServiceSoap11Binding", Namespace="http://pmws.epp.com/")]
    public class PMService : Microsoft.Web.Services3.WebServicesClientProtocol {
        
        private System.Threading.SendOrPostCallback addAppointmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback checkoutAppointmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback checkinAppointmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback activatePatientOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateAppointmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback rescheduleAppointmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback updatePatientOperationCompleted;
        
        private System.Threading.SendOrPostCallback messageLeftAppointmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback cancelAppointmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback mergePatientOperationCompleted;
        
        private System.Threading.SendOrPostCallback confirmAppointmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback addPatientOperationCompleted;
        
        /// <remarks/>
        public PMService() {
            this.Url = "https://test.scheduling.example/pmws-2.0/services/PMService";
        }
        
        /// <remarks/>
        public event addAppointmentCompletedEventHandler addAppointmentCompleted;
        
        /// <remarks/>
        public event checkoutAppointmentCompletedEventHandler checkoutAppointmentCompleted;
        
        /// <remarks/>
        public event checkinAppointmentCompletedEventHandler checkinAppointmentCompleted;
        
        /// <remarks/>
        public event activatePatientCompletedEventHandler activatePatientCompleted;
        
        /// <remarks/>
        public event updateAppointmentCompletedEventHandler updateAppointmentCompleted;
        
        /// <remarks/>
        public event rescheduleAppointmentCompletedEventHandler rescheduleAppointmentCompleted;
        
        /// <remarks/>
        public event updatePatientCompletedEventHandler updatePatientCompleted;
        
        /// <remarks/>
        public event messageLeftAppointmentCompletedEventHandler messageLeftAppointmentCompleted;
        
        /// <remarks/>
        public event cancelAppointmentCompletedEventHandler cancelAppointmentCompleted;
        
        /// <remarks/>
        public event mergePatientCompletedEventHandler mergePatientCompleted;
        
        /// <remarks/>
        public event confirmAppointmentCompletedEventHandler confirmAppointmentCompleted;
        
        /// <remarks/>
        public event addPatientCompletedEventHandler addPatientCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:addAppointment", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void addAppointment([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] Appointment appointment, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] UserAccount user, out long @return, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool returnSpecified) {
            object[] results = this.Invoke("addAppointment", new object[] {
                        appointment,
                        user});
            @return = ((long)(results[0]));
            returnSpecified = ((bool)(results[1]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginaddAppointment(Appointment appointment, UserAccount user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("addAppointment", new object[] {
                        appointment,
                        user}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndaddAppointment(System.IAsyncResult asyncResult, out long @return, out bool returnSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            @return = ((long)(results[0]));
            returnSpecified = ((bool)(results[1]));
        }
        
        /// <remarks/>
        public void addAppointmentAsync(Appointment appointment, UserAccount user) {
            this.addAppointmentAsync(appointment, user, null);
        }
        
        /// <remarks/>
        public void addAppointmentAsync(Appointment appointment, UserAccount user, object userState) {
            if ((this.addAppointmentOperationCompleted == null)) {
                this.addAppointmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddAppointmentOperationCompleted);
            }
            this.InvokeAsync("addAppointment", new object[] {
                        appointment,
                        user}, this.addAppointmentOperationCompleted, userState);
        }
        
        private void OnaddAppointmentOperationCompleted(object arg) {
            if ((this.addAppointmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addAppointmentCompleted(this, new addAppointmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:checkoutAppointment", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public string checkoutAppointment(long appId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool appIdSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> checkoutTime, [System.Xml.Serialization.XmlIgnoreAttribute()] bool checkoutTimeSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] UserAccount user) {
            object[] results = this.Invoke("checkoutAppointment", new object[] {
                        appId,
                        appIdSpecified,
                        checkoutTime,
                        checkoutTimeSpecified,
                        user});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegincheckoutAppointment(long appId, bool appIdSpecified, System.Nullable<System.DateTime> checkoutTime, bool checkoutTimeSpecified, UserAccount user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("checkoutAppointment", new object[] {
                        appId,
                        appIdSpecified,
                        checkoutTime,
                        checkoutTimeSpecified,
                        user}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndcheckoutAppointment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void checkoutAppointmentAsync(long appId, bool appIdSpecified, System.Nullable<System.DateTime> checkoutTime, bool checkoutTimeSpecified, UserAccount user) {
            this.checkoutAppointmentAsync(appId, appIdSpecified, checkoutTime, checkoutTimeSpecified, user, null);
        }
        
        /// <remarks/>
        public void checkoutAppointmentAsync(long appId, bool appIdSpecified, System.Nullable<System.DateTime> checkoutTime, bool checkoutTimeSpecified, UserAccount user, object userState) {
            if ((this.checkoutAppointmentOperationCompleted == null)) {
                this.checkoutAppointmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OncheckoutAppointmentOperationCompleted);
            }
            this.InvokeAsync("checkoutAppointment", new object[] {
                        appId,
                        appIdSpecified,
                        checkoutTime,
                        checkoutTimeSpecified,
                        user}, this.checkoutAppointmentOperationCompleted, userState);
        }
        
        private void OncheckoutAppointmentOperationCompleted(object arg) {
            if ((this.checkoutAppointmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.checkoutAppointmentCompleted(this, new checkoutAppointmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:checkinAppointment", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public string checkinAppointment(long appId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool appIdSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> checkinTime, [System.Xml.Serialization.XmlIgnoreAttribute()] bool checkinTimeSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] UserAccount user) {
            object[] results = this.Invoke("checkinAppointment", new object[] {
                        appId,
                        appIdSpecified,
                        checkinTime,
                        checkinTimeSpecified,
                        user});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegincheckinAppointment(long appId, bool appIdSpecified, System.Nullable<System.DateTime> checkinTime, bool checkinTimeSpecified, UserAccount user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("checkinAppointment", new object[] {
                        appId,
                        appIdSpecified,
                        checkinTime,
                        checkinTimeSpecified,
                        user}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndcheckinAppointment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void checkinAppointmentAsync(long appId, bool appIdSpecified, System.Nullable<System.DateTime> checkinTime, bool checkinTimeSpecified, UserAccount user) {
            this.checkinAppointmentAsync(appId, appIdSpecified, checkinTime, checkinTimeSpecified, user, null);
        }
        
        /// <remarks/>
        public void checkinAppointmentAsync(long appId, bool appIdSpecified, System.Nullable<System.DateTime> checkinTime, bool checkinTimeSpecified, UserAccount user, object userState) {
            if ((this.checkinAppointmentOperationCompleted == null)) {
                this.checkinAppointmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OncheckinAppointmentOperationCompleted);
            }
            this.InvokeAsync("checkinAppointment", new object[] {
                        appId,
                        appIdSpecified,
                        checkinTime,
                        checkinTimeSpecified,
                        user}, this.checkinAppointmentOperationCompleted, userState);
        }
        
        private void OncheckinAppointmentOperationCompleted(object arg) {
            if ((this.checkinAppointmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.checkinAppointmentCompleted(this, new checkinAppointmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:activatePatient", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public string activatePatient(long patientId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool patientIdSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string activeStatus, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] UserAccount user) {
            object[] results = this.Invoke("activatePatient", new object[] {
                        patientId,
                        patientIdSpecified,
                        activeStatus,
                        user});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginactivatePatient(long patientId, bool patientIdSpecified, string activeStatus, UserAccount user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("activatePatient", new object[] {
                        patientId,
                        patientIdSpecified,
                        activeStatus,
                        user}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndactivatePatient(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void activatePatientAsync(long patientId, bool patientIdSpecified, string activeStatus, UserAccount user) {
            this.activatePatientAsync(patientId, patientIdSpecified, activeStatus, user, null);
        }
        
        /// <remarks/>
        public void activatePatientAsync(long patientId, bool patientIdSpecified, string activeStatus, UserAccount user, object userState) {
            if ((this.activatePatientOperationCompleted == null)) {
                this.activatePatientOperationCompleted = new System.Threading.SendOrPostCallback(this.OnactivatePatientOperationCompleted);
            }
            this.InvokeAsync("activatePatient", new object[] {
                        patientId,
                        patientIdSpecified,
                        activeStatus,
                        user}, this.activatePatientOperationCompleted, userState);
        }
        
        private void OnactivatePatientOperationCompleted(object arg) {
            if ((this.activatePatientCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.activatePatientCompleted(this, new activatePatientCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:updateAppointment", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public string updateAppointment([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] Appointment appointment, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] UserAccount user) {
            object[] results = this.Invoke("updateAppointment", new object[] {
                        appointment,
                        user});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginupdateAppointment(Appointment appointment, UserAccount user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("updateAppointment", new object[] {
                        appointment,
                        user}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndupdateAppointment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void updateAppointmentAsync(Appointment appointment, UserAccount user) {
            this.updateAppointmentAsync(appointment, user, null);
        }
        
        /// <remarks/>
        public void updateAppointmentAsync(Appointment appointment, UserAccount user, object userState) {
            if ((this.updateAppointmentOperationCompleted == null)) {
                this.updateAppointmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateAppointmentOperationCompleted);
            }
            this.InvokeAsync("updateAppointment", new object[] {
                        appointment,
                        user}, this.updateAppointmentOperationCompleted, userState);
        }
        
        private void OnupdateAppointmentOperationCompleted(object arg) {
            if ((this.updateAppointmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateAppointmentCompleted(this, new updateAppointmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:rescheduleAppointment", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void rescheduleAppointment([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] Appointment appointment, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] UserAccount user, out long @return, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool returnSpecified) {
            object[] results = this.Invoke("rescheduleAppointment", new object[] {
                        appointment,
                        user});
            @return = ((long)(results[0]));
            returnSpecified = ((bool)(results[1]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginrescheduleAppointment(Appointment appointment, UserAccount user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("rescheduleAppointment", new object[] {
                        appointment,
                        user}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndrescheduleAppointment(System.IAsyncResult asyncResult, out long @return, out bool returnSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            @return = ((long)(results[0]));
            returnSpecified = ((bool)(results[1]));
        }
        
        /// <remarks/>
        public void rescheduleAppointmentAsync(Appointment appointment, UserAccount user) {
            this.rescheduleAppointmentAsync(appointment, user, null);
        }
        
        /// <remarks/>
        public void rescheduleAppointmentAsync(Appointment appointment, UserAccount user, object userState) {
            if ((this.rescheduleAppointmentOperationCompleted == null)) {
                this.rescheduleAppointmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrescheduleAppointmentOperationCompleted);
            }
            this.InvokeAsync("rescheduleAppointment", new object[] {
                        appointment,
                        user}, this.rescheduleAppointmentOperationCompleted, userState);
        }
        
        private void OnrescheduleAppointmentOperationCompleted(object arg) {
            if ((this.rescheduleAppointmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.rescheduleAppointmentCompleted(this, new rescheduleAppointmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:updatePatient", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public string updatePatient([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] Patient patient, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] UserAccount user) {
            object[] results = this.Invoke("updatePatient", new object[] {
                        patient,
                        user});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginupdatePatient(Patient patient, UserAccount user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("updatePatient", new object[] {
                        patient,
                        user}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndupdatePatient(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void updatePatientAsync(Patient patient, UserAccount user) {
            this.updatePatientAsync(patient, user, null);
        }
        
        /// <remarks/>
        public void updatePatientAsync(Patient patient, UserAccount user, object userState) {
            if ((this.updatePatientOperationCompleted == null)) {
                this.updatePatientOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdatePatientOperationCompleted);
            }
            this.InvokeAsync("updatePatient", new object[] {
                        patient,
                        user}, this.updatePatientOperationCompleted, userState);
        }
        
        private void OnupdatePatientOperationCompleted(object arg) {
            if ((this.updatePatientCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updatePatientCompleted(this, new updatePatientCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:messageLeftAppointment", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public string messageLeftAppointment(long appId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool appIdSpecified, bool status, [System.Xml.Serialization.XmlIgnoreAttribute()] bool statusSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] UserAccount user) {
            object[] results = this.Invoke("messageLeftAppointment", new object[] {
                        appId,
                        appIdSpecified,
                        status,
                        statusSpecified,
                        user});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginmessageLeftAppointment(long appId, bool appIdSpecified, bool status, bool statusSpecified, UserAccount user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("messageLeftAppointment", new object[] {
                        appId,
                        appIdSpecified,
                        status,
                        statusSpecified,
                        user}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndmessageLeftAppointment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void messageLeftAppointmentAsync(long appId, bool appIdSpecified, bool status, bool statusSpecified, UserAccount user) {
            this.messageLeftAppointmentAsync(appId, appIdSpecified, status, statusSpecified, user, null);
        }
        
        /// <remarks/>
        public void messageLeftAppointmentAsync(long appId, bool appIdSpecified, bool status, bool statusSpecified, UserAccount user, object userState) {
            if ((this.messageLeftAppointmentOperationCompleted == null)) {
                this.messageLeftAppointmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnmessageLeftAppointmentOperationCompleted);
            }
            this.InvokeAsync("messageLeftAppointment", new object[] {
                        appId,
                        appIdSpecified,
                        status,
                        statusSpecified,
                        user}, this.messageLeftAppointmentOperationCompleted, userState);
        }
        
        private void OnmessageLeftAppointmentOperationCompleted(object arg) {
            if ((this.messageLeftAppointmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.messageLeftAppointmentCompleted(this, new messageLeftAppointmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:cancelAppointment", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public string cancelAppointment(long appId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool appIdSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] UserAccount user) {
            object[] results = this.Invoke("cancelAppointment", new object[] {
                        appId,
                        appIdSpecified,
                        user});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegincancelAppointment(long appId, bool appIdSpecified, UserAccount user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("cancelAppointment", new object[] {
                        appId,
                        appIdSpecified,
                        user}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndcancelAppointment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void cancelAppointmentAsync(long appId, bool appIdSpecified, UserAccount user) {
            this.cancelAppointmentAsync(appId, appIdSpecified, user, null);
        }
        
        /// <remarks/>
        public void cancelAppointmentAsync(long appId, bool appIdSpecified, UserAccount user, object userState) {
            if ((this.cancelAppointmentOperationCompleted == null)) {
                this.cancelAppointmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OncancelAppointmentOperationCompleted);
            }
            this.InvokeAsync("cancelAppointment", new object[] {
                        appId,
                        appIdSpecified,
                        user}, this.cancelAppointmentOperationCompleted, userState);
        }
        
        private void OncancelAppointmentOperationCompleted(object arg) {
            if ((this.cancelAppointmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.cancelAppointmentCompleted(this, new cancelAppointmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:mergePatient", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public string mergePatient(long archiveId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool archiveIdSpecified, long savedId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool savedIdSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] UserAccount user) {
            object[] results = this.Invoke("mergePatient", new object[] {
                        archiveId,
                        archiveIdSpecified,
                        savedId,
                        savedIdSpecified,
                        user});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginmergePatient(long archiveId, bool archiveIdSpecified, long savedId, bool savedIdSpecified, UserAccount user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("mergePatient", new object[] {
                        archiveId,
                        archiveIdSpecified,
                        savedId,
                        savedIdSpecified,
                        user}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndmergePatient(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void mergePatientAsync(long archiveId, bool archiveIdSpecified, long savedId, bool savedIdSpecified, UserAccount user) {
            this.mergePatientAsync(archiveId, archiveIdSpecified, savedId, savedIdSpecified, user, null);
        }
        
        /// <remarks/>
        public void mergePatientAsync(long archiveId, bool archiveIdSpecified, long savedId, bool savedIdSpecified, UserAccount user, object userState) {
            if ((this.mergePatientOperationCompleted == null)) {
                this.mergePatientOperationCompleted = new System.Threading.SendOrPostCallback(this.OnmergePatientOperationCompleted);
            }
            this.InvokeAsync("mergePatient", new object[] {
                        archiveId,
                        archiveIdSpecified,
                        savedId,
                        savedIdSpecified,
                        user}, this.mergePatientOperationCompleted, userState);
        }
        
        private void OnmergePatientOperationCompleted(object arg) {
            if ((this.mergePatientCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.mergePatientCompleted(this, new mergePatientCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:confirmAppointment", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public string confirmAppointment(long appId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool appIdSpecified, bool status, [System.Xml.Serialization.XmlIgnoreAttribute()] bool statusSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] UserAccount user) {
            object[] results = this.Invoke("confirmAppointment", new object[] {
                        appId,
                        appIdSpecified,
                        status,
                        statusSpecified,
                        user});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginconfirmAppointment(long appId, bool appIdSpecified, bool status, bool statusSpecified, UserAccount user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("confirmAppointment", new object[] {
                        appId,
                        appIdSpecified,
                        status,
                        statusSpecified,
                        user}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndconfirmAppointment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void confirmAppointmentAsync(long appId, bool appIdSpecified, bool status, bool statusSpecified, UserAccount user) {
            this.confirmAppointmentAsync(appId, appIdSpecified, status, statusSpecified, user, null);
        }
        
        /// <remarks/>
        public void confirmAppointmentAsync(long appId, bool appIdSpecified, bool status, bool statusSpecified, UserAccount user, object userState) {
            if ((this.confirmAppointmentOperationCompleted == null)) {
                this.confirmAppointmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnconfirmAppointmentOperationCompleted);
            }
            this.InvokeAsync("confirmAppointment", new object[] {
                        appId,
                        appIdSpecified,
                        status,
                        statusSpecified,
                        user}, this.confirmAppointmentOperationCompleted, userState);
        }
        
        private void OnconfirmAppointmentOperationCompleted(object arg) {
            if ((this.confirmAppointmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.confirmAppointmentCompleted(this, new confirmAppointmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:addPatient", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void addPatient([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] Patient patient, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] UserAccount user, out long @return, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool returnSpecified) {
            object[] results = this.Invoke("addPatient", new object[] {
                        patient,
                        user});
            @return = ((long)(results[0]));
            returnSpecified = ((bool)(results[1]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginaddPatient(Patient patient, UserAccount user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("addPatient", new object[] {
                        patient,
                        user}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndaddPatient(System.IAsyncResult asyncResult, out long @return, out bool returnSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            @return = ((long)(results[0]));
            returnSpecified = ((bool)(results[1]));
        }
        
        /// <remarks/>
        public void addPatientAsync(Patient patient, UserAccount user) {
            this.addPatientAsync(patient, user, null);
        }
        
        /// <remarks/>
        public void addPatientAsync(Patient patient, UserAccount user, object userState) {
            if ((this.addPatientOperationCompleted == null)) {
                this.addPatientOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddPatientOperationCompleted);
            }
            this.InvokeAsync("addPatient", new object[] {
                        patient,
                        user}, this.addPatientOperationCompleted, userState);
        }
        
        private void OnaddPatientOperationCompleted(object arg) {
            if ((this.addPatientCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addPatientCompleted(this, new addPatientCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}
