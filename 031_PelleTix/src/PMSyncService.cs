namespace PelleTix {
    using System.Diagnostics;
    using System.Web.Services;
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using Microsoft.Web.Services3;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="PMSyncServiceSoap11Binding", Namespace="http://pmws.epp.com/")]
    public class PMSyncService : Microsoft.Web.Services3.WebServicesClientProtocol {
        private System.Threading.SendOrPostCallback addPatientOperationCompleted;
        
        private System.Threading.SendOrPostCallback rescheduleAppointmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback addAppointmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback addEventOperationCompleted;
        
        private System.Threading.SendOrPostCallback getPatientAppointmentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback searchPatientDetailOperationCompleted;
        
        private System.Threading.SendOrPostCallback updatePatientOperationCompleted;
        
        private System.Threading.SendOrPostCallback searchAppointmentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getProviderByNPIOperationCompleted;
        
        private System.Threading.SendOrPostCallback cancelEventOperationCompleted;
        
        private System.Threading.SendOrPostCallback confirmPreAppointmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback getSystemTimeOperationCompleted;
        
        private System.Threading.SendOrPostCallback getPatientOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateMappingListOperationCompleted;
        
        private System.Threading.SendOrPostCallback confirmTransactionOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateEventOperationCompleted;
        
        private System.Threading.SendOrPostCallback getOfficeByNumberOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTransactionListOperationCompleted;
        
        private System.Threading.SendOrPostCallback searchPatientsOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateAppointmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback getOfficeScheduleOperationCompleted;
        
        private System.Threading.SendOrPostCallback checkoutAppointmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAppointmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback exportPatientsOperationCompleted;
        
        private System.Threading.SendOrPostCallback messageLeftAppointmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback checkinAppointmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback searchTransactionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback cancelTransactionOperationCompleted;
        
        private System.Threading.SendOrPostCallback activatePatientOperationCompleted;
        
        private System.Threading.SendOrPostCallback mergePatientOperationCompleted;
        
        private System.Threading.SendOrPostCallback cancelAppointmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback confirmAppointmentOperationCompleted;
        
        public PMSyncService() {
            this.Url = "https://test.brarevosplus.com/pmws-2.3/services/PMSyncService";
        }

        public event addPatientCompletedEventHandler addPatientCompleted;

        public event rescheduleAppointmentCompletedEventHandler rescheduleAppointmentCompleted;

        public event addAppointmentCompletedEventHandler addAppointmentCompleted;

        public event addEventCompletedEventHandler addEventCompleted;

        public event getPatientAppointmentsCompletedEventHandler getPatientAppointmentsCompleted;

        public event searchPatientDetailCompletedEventHandler searchPatientDetailCompleted;

        public event updatePatientCompletedEventHandler updatePatientCompleted;

        public event searchAppointmentsCompletedEventHandler searchAppointmentsCompleted;

        public event getProviderByNPICompletedEventHandler getProviderByNPICompleted;

        public event cancelEventCompletedEventHandler cancelEventCompleted;

        public event confirmPreAppointmentCompletedEventHandler confirmPreAppointmentCompleted;

        public event getSystemTimeCompletedEventHandler getSystemTimeCompleted;

        public event getPatientCompletedEventHandler getPatientCompleted;

        public event updateMappingListCompletedEventHandler updateMappingListCompleted;

        public event confirmTransactionCompletedEventHandler confirmTransactionCompleted;

        public event updateEventCompletedEventHandler updateEventCompleted;

        public event getOfficeByNumberCompletedEventHandler getOfficeByNumberCompleted;

        public event getTransactionListCompletedEventHandler getTransactionListCompleted;

        public event searchPatientsCompletedEventHandler searchPatientsCompleted;

        public event updateAppointmentCompletedEventHandler updateAppointmentCompleted;

        public event getOfficeScheduleCompletedEventHandler getOfficeScheduleCompleted;

        public event checkoutAppointmentCompletedEventHandler checkoutAppointmentCompleted;

        public event getAppointmentCompletedEventHandler getAppointmentCompleted;

        public event exportPatientsCompletedEventHandler exportPatientsCompleted;

        public event messageLeftAppointmentCompletedEventHandler messageLeftAppointmentCompleted;

        public event checkinAppointmentCompletedEventHandler checkinAppointmentCompleted;

        public event searchTransactionsCompletedEventHandler searchTransactionsCompleted;

        public event cancelTransactionCompletedEventHandler cancelTransactionCompleted;

        public event activatePatientCompletedEventHandler activatePatientCompleted;

        public event mergePatientCompletedEventHandler mergePatientCompleted;

        public event cancelAppointmentCompletedEventHandler cancelAppointmentCompleted;

        public event confirmAppointmentCompletedEventHandler confirmAppointmentCompleted;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:addPatient", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void addPatient([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] Patient patient, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] UserAccount user, out long @return, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool returnSpecified) {
            object[] results = this.Invoke("addPatient", new object[] {
                        patient,
                        user});
            @return = ((long)(results[0]));
            returnSpecified = ((bool)(results[1]));
        }
        
        public System.IAsyncResult BeginaddPatient(Patient patient, UserAccount user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("addPatient", new object[] {
                        patient,
                        user}, callback, asyncState);
        }
        
        public void EndaddPatient(System.IAsyncResult asyncResult, out long @return, out bool returnSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            @return = ((long)(results[0]));
            returnSpecified = ((bool)(results[1]));
        }
        
        public void addPatientAsync(Patient patient, UserAccount user) {
            this.addPatientAsync(patient, user, null);
        }
        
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
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:rescheduleAppointment", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void rescheduleAppointment([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] Appointment appointment, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] UserAccount user, out long @return, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool returnSpecified) {
            object[] results = this.Invoke("rescheduleAppointment", new object[] {
                        appointment,
                        user});
            @return = ((long)(results[0]));
            returnSpecified = ((bool)(results[1]));
        }
        
        public System.IAsyncResult BeginrescheduleAppointment(Appointment appointment, UserAccount user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("rescheduleAppointment", new object[] {
                        appointment,
                        user}, callback, asyncState);
        }
        
        public void EndrescheduleAppointment(System.IAsyncResult asyncResult, out long @return, out bool returnSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            @return = ((long)(results[0]));
            returnSpecified = ((bool)(results[1]));
        }
        
        public void rescheduleAppointmentAsync(Appointment appointment, UserAccount user) {
            this.rescheduleAppointmentAsync(appointment, user, null);
        }
        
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
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:addAppointment", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void addAppointment([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] Appointment appointment, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] UserAccount user, out long @return, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool returnSpecified) {
            object[] results = this.Invoke("addAppointment", new object[] {
                        appointment,
                        user});
            @return = ((long)(results[0]));
            returnSpecified = ((bool)(results[1]));
        }
        
        public System.IAsyncResult BeginaddAppointment(Appointment appointment, UserAccount user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("addAppointment", new object[] {
                        appointment,
                        user}, callback, asyncState);
        }
        
        public void EndaddAppointment(System.IAsyncResult asyncResult, out long @return, out bool returnSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            @return = ((long)(results[0]));
            returnSpecified = ((bool)(results[1]));
        }
        
        public void addAppointmentAsync(Appointment appointment, UserAccount user) {
            this.addAppointmentAsync(appointment, user, null);
        }
        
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
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:addEvent", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void addEvent([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] Event @event, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] UserAccount user, out long @return, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool returnSpecified) {
            object[] results = this.Invoke("addEvent", new object[] {
                        @event,
                        user});
            @return = ((long)(results[0]));
            returnSpecified = ((bool)(results[1]));
        }
        
        public System.IAsyncResult BeginaddEvent(Event @event, UserAccount user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("addEvent", new object[] {
                        @event,
                        user}, callback, asyncState);
        }
        
        public void EndaddEvent(System.IAsyncResult asyncResult, out long @return, out bool returnSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            @return = ((long)(results[0]));
            returnSpecified = ((bool)(results[1]));
        }
        
        public void addEventAsync(Event @event, UserAccount user) {
            this.addEventAsync(@event, user, null);
        }
        
        public void addEventAsync(Event @event, UserAccount user, object userState) {
            if ((this.addEventOperationCompleted == null)) {
                this.addEventOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddEventOperationCompleted);
            }
            this.InvokeAsync("addEvent", new object[] {
                        @event,
                        user}, this.addEventOperationCompleted, userState);
        }
        
        private void OnaddEventOperationCompleted(object arg) {
            if ((this.addEventCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addEventCompleted(this, new addEventCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:getPatientAppointments", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public SearchResults getPatientAppointments(long patientId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool patientIdSpecified, bool onlyFuture, [System.Xml.Serialization.XmlIgnoreAttribute()] bool onlyFutureSpecified, bool noPreApp, [System.Xml.Serialization.XmlIgnoreAttribute()] bool noPreAppSpecified) {
            object[] results = this.Invoke("getPatientAppointments", new object[] {
                        patientId,
                        patientIdSpecified,
                        onlyFuture,
                        onlyFutureSpecified,
                        noPreApp,
                        noPreAppSpecified});
            return ((SearchResults)(results[0]));
        }
        
        public System.IAsyncResult BegingetPatientAppointments(long patientId, bool patientIdSpecified, bool onlyFuture, bool onlyFutureSpecified, bool noPreApp, bool noPreAppSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getPatientAppointments", new object[] {
                        patientId,
                        patientIdSpecified,
                        onlyFuture,
                        onlyFutureSpecified,
                        noPreApp,
                        noPreAppSpecified}, callback, asyncState);
        }
        
        public SearchResults EndgetPatientAppointments(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SearchResults)(results[0]));
        }
        
        public void getPatientAppointmentsAsync(long patientId, bool patientIdSpecified, bool onlyFuture, bool onlyFutureSpecified, bool noPreApp, bool noPreAppSpecified) {
            this.getPatientAppointmentsAsync(patientId, patientIdSpecified, onlyFuture, onlyFutureSpecified, noPreApp, noPreAppSpecified, null);
        }
        
        public void getPatientAppointmentsAsync(long patientId, bool patientIdSpecified, bool onlyFuture, bool onlyFutureSpecified, bool noPreApp, bool noPreAppSpecified, object userState) {
            if ((this.getPatientAppointmentsOperationCompleted == null)) {
                this.getPatientAppointmentsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetPatientAppointmentsOperationCompleted);
            }
            this.InvokeAsync("getPatientAppointments", new object[] {
                        patientId,
                        patientIdSpecified,
                        onlyFuture,
                        onlyFutureSpecified,
                        noPreApp,
                        noPreAppSpecified}, this.getPatientAppointmentsOperationCompleted, userState);
        }
        
        private void OngetPatientAppointmentsOperationCompleted(object arg) {
            if ((this.getPatientAppointmentsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getPatientAppointmentsCompleted(this, new getPatientAppointmentsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:searchPatientDetail", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public SearchResults searchPatientDetail([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] Patient patient) {
            object[] results = this.Invoke("searchPatientDetail", new object[] {
                        patient});
            return ((SearchResults)(results[0]));
        }
        
        public System.IAsyncResult BeginsearchPatientDetail(Patient patient, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("searchPatientDetail", new object[] {
                        patient}, callback, asyncState);
        }
        
        public SearchResults EndsearchPatientDetail(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SearchResults)(results[0]));
        }
        
        public void searchPatientDetailAsync(Patient patient) {
            this.searchPatientDetailAsync(patient, null);
        }
        
        public void searchPatientDetailAsync(Patient patient, object userState) {
            if ((this.searchPatientDetailOperationCompleted == null)) {
                this.searchPatientDetailOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsearchPatientDetailOperationCompleted);
            }
            this.InvokeAsync("searchPatientDetail", new object[] {
                        patient}, this.searchPatientDetailOperationCompleted, userState);
        }
        
        private void OnsearchPatientDetailOperationCompleted(object arg) {
            if ((this.searchPatientDetailCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.searchPatientDetailCompleted(this, new searchPatientDetailCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:updatePatient", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public string updatePatient([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] Patient patient, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] UserAccount user) {
            object[] results = this.Invoke("updatePatient", new object[] {
                        patient,
                        user});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginupdatePatient(Patient patient, UserAccount user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("updatePatient", new object[] {
                        patient,
                        user}, callback, asyncState);
        }
        
        public string EndupdatePatient(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void updatePatientAsync(Patient patient, UserAccount user) {
            this.updatePatientAsync(patient, user, null);
        }
        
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
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:searchAppointments", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public SearchResults searchAppointments([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string officeId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> startDate, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] [System.Xml.Serialization.XmlIgnoreAttribute()] bool startDateSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> endDate, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] [System.Xml.Serialization.XmlIgnoreAttribute()] bool endDateSpecified, bool onlyFuture, [System.Xml.Serialization.XmlIgnoreAttribute()] bool onlyFutureSpecified, bool noPreApp, [System.Xml.Serialization.XmlIgnoreAttribute()] bool noPreAppSpecified) {
            object[] results = this.Invoke("searchAppointments", new object[] {
                        officeId,
                        startDate,
                        startDateSpecified,
                        endDate,
                        endDateSpecified,
                        onlyFuture,
                        onlyFutureSpecified,
                        noPreApp,
                        noPreAppSpecified});
            return ((SearchResults)(results[0]));
        }
        
        public System.IAsyncResult BeginsearchAppointments(string officeId, System.Nullable<System.DateTime> startDate, bool startDateSpecified, System.Nullable<System.DateTime> endDate, bool endDateSpecified, bool onlyFuture, bool onlyFutureSpecified, bool noPreApp, bool noPreAppSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("searchAppointments", new object[] {
                        officeId,
                        startDate,
                        startDateSpecified,
                        endDate,
                        endDateSpecified,
                        onlyFuture,
                        onlyFutureSpecified,
                        noPreApp,
                        noPreAppSpecified}, callback, asyncState);
        }
        
        public SearchResults EndsearchAppointments(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SearchResults)(results[0]));
        }
        
        public void searchAppointmentsAsync(string officeId, System.Nullable<System.DateTime> startDate, bool startDateSpecified, System.Nullable<System.DateTime> endDate, bool endDateSpecified, bool onlyFuture, bool onlyFutureSpecified, bool noPreApp, bool noPreAppSpecified) {
            this.searchAppointmentsAsync(officeId, startDate, startDateSpecified, endDate, endDateSpecified, onlyFuture, onlyFutureSpecified, noPreApp, noPreAppSpecified, null);
        }
        
        public void searchAppointmentsAsync(string officeId, System.Nullable<System.DateTime> startDate, bool startDateSpecified, System.Nullable<System.DateTime> endDate, bool endDateSpecified, bool onlyFuture, bool onlyFutureSpecified, bool noPreApp, bool noPreAppSpecified, object userState) {
            if ((this.searchAppointmentsOperationCompleted == null)) {
                this.searchAppointmentsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsearchAppointmentsOperationCompleted);
            }
            this.InvokeAsync("searchAppointments", new object[] {
                        officeId,
                        startDate,
                        startDateSpecified,
                        endDate,
                        endDateSpecified,
                        onlyFuture,
                        onlyFutureSpecified,
                        noPreApp,
                        noPreAppSpecified}, this.searchAppointmentsOperationCompleted, userState);
        }
        
        private void OnsearchAppointmentsOperationCompleted(object arg) {
            if ((this.searchAppointmentsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.searchAppointmentsCompleted(this, new searchAppointmentsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:getProviderByNPI", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public Provider getProviderByNPI([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string npi) {
            object[] results = this.Invoke("getProviderByNPI", new object[] {
                        npi});
            return ((Provider)(results[0]));
        }
        
        public System.IAsyncResult BegingetProviderByNPI(string npi, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProviderByNPI", new object[] {
                        npi}, callback, asyncState);
        }
        
        public Provider EndgetProviderByNPI(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Provider)(results[0]));
        }
        
        public void getProviderByNPIAsync(string npi) {
            this.getProviderByNPIAsync(npi, null);
        }
        
        public void getProviderByNPIAsync(string npi, object userState) {
            if ((this.getProviderByNPIOperationCompleted == null)) {
                this.getProviderByNPIOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetProviderByNPIOperationCompleted);
            }
            this.InvokeAsync("getProviderByNPI", new object[] {
                        npi}, this.getProviderByNPIOperationCompleted, userState);
        }
        
        private void OngetProviderByNPIOperationCompleted(object arg) {
            if ((this.getProviderByNPICompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getProviderByNPICompleted(this, new getProviderByNPICompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:cancelEvent", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public string cancelEvent(long eventId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool eventIdSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] UserAccount user) {
            object[] results = this.Invoke("cancelEvent", new object[] {
                        eventId,
                        eventIdSpecified,
                        user});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BegincancelEvent(long eventId, bool eventIdSpecified, UserAccount user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("cancelEvent", new object[] {
                        eventId,
                        eventIdSpecified,
                        user}, callback, asyncState);
        }
        
        public string EndcancelEvent(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void cancelEventAsync(long eventId, bool eventIdSpecified, UserAccount user) {
            this.cancelEventAsync(eventId, eventIdSpecified, user, null);
        }
        
        public void cancelEventAsync(long eventId, bool eventIdSpecified, UserAccount user, object userState) {
            if ((this.cancelEventOperationCompleted == null)) {
                this.cancelEventOperationCompleted = new System.Threading.SendOrPostCallback(this.OncancelEventOperationCompleted);
            }
            this.InvokeAsync("cancelEvent", new object[] {
                        eventId,
                        eventIdSpecified,
                        user}, this.cancelEventOperationCompleted, userState);
        }
        
        private void OncancelEventOperationCompleted(object arg) {
            if ((this.cancelEventCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.cancelEventCompleted(this, new cancelEventCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:confirmPreAppointment", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public string confirmPreAppointment(long appId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool appIdSpecified, bool status, [System.Xml.Serialization.XmlIgnoreAttribute()] bool statusSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] UserAccount user) {
            object[] results = this.Invoke("confirmPreAppointment", new object[] {
                        appId,
                        appIdSpecified,
                        status,
                        statusSpecified,
                        user});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginconfirmPreAppointment(long appId, bool appIdSpecified, bool status, bool statusSpecified, UserAccount user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("confirmPreAppointment", new object[] {
                        appId,
                        appIdSpecified,
                        status,
                        statusSpecified,
                        user}, callback, asyncState);
        }
        
        public string EndconfirmPreAppointment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void confirmPreAppointmentAsync(long appId, bool appIdSpecified, bool status, bool statusSpecified, UserAccount user) {
            this.confirmPreAppointmentAsync(appId, appIdSpecified, status, statusSpecified, user, null);
        }
        
        public void confirmPreAppointmentAsync(long appId, bool appIdSpecified, bool status, bool statusSpecified, UserAccount user, object userState) {
            if ((this.confirmPreAppointmentOperationCompleted == null)) {
                this.confirmPreAppointmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnconfirmPreAppointmentOperationCompleted);
            }
            this.InvokeAsync("confirmPreAppointment", new object[] {
                        appId,
                        appIdSpecified,
                        status,
                        statusSpecified,
                        user}, this.confirmPreAppointmentOperationCompleted, userState);
        }
        
        private void OnconfirmPreAppointmentOperationCompleted(object arg) {
            if ((this.confirmPreAppointmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.confirmPreAppointmentCompleted(this, new confirmPreAppointmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:getSystemTime", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("getSystemTimeResponse", Namespace="http://pmws.epp.com/xsd")]
        public getSystemTimeResponse getSystemTime() {
            object[] results = this.Invoke("getSystemTime", new object[0]);
            return ((getSystemTimeResponse)(results[0]));
        }
        
        public System.IAsyncResult BegingetSystemTime(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getSystemTime", new object[0], callback, asyncState);
        }
        
        public getSystemTimeResponse EndgetSystemTime(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((getSystemTimeResponse)(results[0]));
        }
        
        public void getSystemTimeAsync() {
            this.getSystemTimeAsync(null);
        }
        
        public void getSystemTimeAsync(object userState) {
            if ((this.getSystemTimeOperationCompleted == null)) {
                this.getSystemTimeOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSystemTimeOperationCompleted);
            }
            this.InvokeAsync("getSystemTime", new object[0], this.getSystemTimeOperationCompleted, userState);
        }
        
        private void OngetSystemTimeOperationCompleted(object arg) {
            if ((this.getSystemTimeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSystemTimeCompleted(this, new getSystemTimeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:getPatient", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public Patient getPatient(long pobj, [System.Xml.Serialization.XmlIgnoreAttribute()] bool pobjSpecified) {
            object[] results = this.Invoke("getPatient", new object[] {
                        pobj,
                        pobjSpecified});
            return ((Patient)(results[0]));
        }
        
        public System.IAsyncResult BegingetPatient(long pobj, bool pobjSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getPatient", new object[] {
                        pobj,
                        pobjSpecified}, callback, asyncState);
        }
        
        public Patient EndgetPatient(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Patient)(results[0]));
        }
        
        public void getPatientAsync(long pobj, bool pobjSpecified) {
            this.getPatientAsync(pobj, pobjSpecified, null);
        }
        
        public void getPatientAsync(long pobj, bool pobjSpecified, object userState) {
            if ((this.getPatientOperationCompleted == null)) {
                this.getPatientOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetPatientOperationCompleted);
            }
            this.InvokeAsync("getPatient", new object[] {
                        pobj,
                        pobjSpecified}, this.getPatientOperationCompleted, userState);
        }
        
        private void OngetPatientOperationCompleted(object arg) {
            if ((this.getPatientCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getPatientCompleted(this, new getPatientCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:updateMappingList", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public string updateMappingList([System.Xml.Serialization.XmlElementAttribute("mapList", IsNullable=true)] Mapping[] mapList) {
            object[] results = this.Invoke("updateMappingList", new object[] {
                        mapList});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginupdateMappingList(Mapping[] mapList, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("updateMappingList", new object[] {
                        mapList}, callback, asyncState);
        }
        
        public string EndupdateMappingList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void updateMappingListAsync(Mapping[] mapList) {
            this.updateMappingListAsync(mapList, null);
        }
        
        public void updateMappingListAsync(Mapping[] mapList, object userState) {
            if ((this.updateMappingListOperationCompleted == null)) {
                this.updateMappingListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateMappingListOperationCompleted);
            }
            this.InvokeAsync("updateMappingList", new object[] {
                        mapList}, this.updateMappingListOperationCompleted, userState);
        }
        
        private void OnupdateMappingListOperationCompleted(object arg) {
            if ((this.updateMappingListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateMappingListCompleted(this, new updateMappingListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:confirmTransaction", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public string confirmTransaction(long transactionId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool transactionIdSpecified, long externalId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool externalIdSpecified) {
            object[] results = this.Invoke("confirmTransaction", new object[] {
                        transactionId,
                        transactionIdSpecified,
                        externalId,
                        externalIdSpecified});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginconfirmTransaction(long transactionId, bool transactionIdSpecified, long externalId, bool externalIdSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("confirmTransaction", new object[] {
                        transactionId,
                        transactionIdSpecified,
                        externalId,
                        externalIdSpecified}, callback, asyncState);
        }
        
        public string EndconfirmTransaction(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void confirmTransactionAsync(long transactionId, bool transactionIdSpecified, long externalId, bool externalIdSpecified) {
            this.confirmTransactionAsync(transactionId, transactionIdSpecified, externalId, externalIdSpecified, null);
        }
        
        public void confirmTransactionAsync(long transactionId, bool transactionIdSpecified, long externalId, bool externalIdSpecified, object userState) {
            if ((this.confirmTransactionOperationCompleted == null)) {
                this.confirmTransactionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnconfirmTransactionOperationCompleted);
            }
            this.InvokeAsync("confirmTransaction", new object[] {
                        transactionId,
                        transactionIdSpecified,
                        externalId,
                        externalIdSpecified}, this.confirmTransactionOperationCompleted, userState);
        }
        
        private void OnconfirmTransactionOperationCompleted(object arg) {
            if ((this.confirmTransactionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.confirmTransactionCompleted(this, new confirmTransactionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:updateEvent", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public string updateEvent([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] Event @event, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] UserAccount user) {
            object[] results = this.Invoke("updateEvent", new object[] {
                        @event,
                        user});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginupdateEvent(Event @event, UserAccount user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("updateEvent", new object[] {
                        @event,
                        user}, callback, asyncState);
        }
        
        public string EndupdateEvent(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void updateEventAsync(Event @event, UserAccount user) {
            this.updateEventAsync(@event, user, null);
        }
        
        public void updateEventAsync(Event @event, UserAccount user, object userState) {
            if ((this.updateEventOperationCompleted == null)) {
                this.updateEventOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateEventOperationCompleted);
            }
            this.InvokeAsync("updateEvent", new object[] {
                        @event,
                        user}, this.updateEventOperationCompleted, userState);
        }
        
        private void OnupdateEventOperationCompleted(object arg) {
            if ((this.updateEventCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateEventCompleted(this, new updateEventCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:getOfficeByNumber", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public Office getOfficeByNumber([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string storeNumber) {
            object[] results = this.Invoke("getOfficeByNumber", new object[] {
                        storeNumber});
            return ((Office)(results[0]));
        }
        
        public System.IAsyncResult BegingetOfficeByNumber(string storeNumber, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getOfficeByNumber", new object[] {
                        storeNumber}, callback, asyncState);
        }
        
        public Office EndgetOfficeByNumber(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Office)(results[0]));
        }
        
        public void getOfficeByNumberAsync(string storeNumber) {
            this.getOfficeByNumberAsync(storeNumber, null);
        }
        
        public void getOfficeByNumberAsync(string storeNumber, object userState) {
            if ((this.getOfficeByNumberOperationCompleted == null)) {
                this.getOfficeByNumberOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetOfficeByNumberOperationCompleted);
            }
            this.InvokeAsync("getOfficeByNumber", new object[] {
                        storeNumber}, this.getOfficeByNumberOperationCompleted, userState);
        }
        
        private void OngetOfficeByNumberOperationCompleted(object arg) {
            if ((this.getOfficeByNumberCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getOfficeByNumberCompleted(this, new getOfficeByNumberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:getTransactionList", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlArrayAttribute("getTransactionListResponse", Namespace="http://pmws.epp.com/xsd")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("return")]
        public Transaction[] getTransactionList() {
            object[] results = this.Invoke("getTransactionList", new object[0]);
            return ((Transaction[])(results[0]));
        }
        
        public System.IAsyncResult BegingetTransactionList(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTransactionList", new object[0], callback, asyncState);
        }
        
        public Transaction[] EndgetTransactionList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Transaction[])(results[0]));
        }
        
        public void getTransactionListAsync() {
            this.getTransactionListAsync(null);
        }
        
        public void getTransactionListAsync(object userState) {
            if ((this.getTransactionListOperationCompleted == null)) {
                this.getTransactionListOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTransactionListOperationCompleted);
            }
            this.InvokeAsync("getTransactionList", new object[0], this.getTransactionListOperationCompleted, userState);
        }
        
        private void OngetTransactionListOperationCompleted(object arg) {
            if ((this.getTransactionListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTransactionListCompleted(this, new getTransactionListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:searchPatients", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public SearchResults searchPatients([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> startDate, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] [System.Xml.Serialization.XmlIgnoreAttribute()] bool startDateSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> endDate, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] [System.Xml.Serialization.XmlIgnoreAttribute()] bool endDateSpecified) {
            object[] results = this.Invoke("searchPatients", new object[] {
                        startDate,
                        startDateSpecified,
                        endDate,
                        endDateSpecified});
            return ((SearchResults)(results[0]));
        }
        
        public System.IAsyncResult BeginsearchPatients(System.Nullable<System.DateTime> startDate, bool startDateSpecified, System.Nullable<System.DateTime> endDate, bool endDateSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("searchPatients", new object[] {
                        startDate,
                        startDateSpecified,
                        endDate,
                        endDateSpecified}, callback, asyncState);
        }
        
        public SearchResults EndsearchPatients(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SearchResults)(results[0]));
        }
        
        public void searchPatientsAsync(System.Nullable<System.DateTime> startDate, bool startDateSpecified, System.Nullable<System.DateTime> endDate, bool endDateSpecified) {
            this.searchPatientsAsync(startDate, startDateSpecified, endDate, endDateSpecified, null);
        }
        
        public void searchPatientsAsync(System.Nullable<System.DateTime> startDate, bool startDateSpecified, System.Nullable<System.DateTime> endDate, bool endDateSpecified, object userState) {
            if ((this.searchPatientsOperationCompleted == null)) {
                this.searchPatientsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsearchPatientsOperationCompleted);
            }
            this.InvokeAsync("searchPatients", new object[] {
                        startDate,
                        startDateSpecified,
                        endDate,
                        endDateSpecified}, this.searchPatientsOperationCompleted, userState);
        }
        
        private void OnsearchPatientsOperationCompleted(object arg) {
            if ((this.searchPatientsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.searchPatientsCompleted(this, new searchPatientsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:updateAppointment", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public string updateAppointment([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] Appointment appointment, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] UserAccount user) {
            object[] results = this.Invoke("updateAppointment", new object[] {
                        appointment,
                        user});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginupdateAppointment(Appointment appointment, UserAccount user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("updateAppointment", new object[] {
                        appointment,
                        user}, callback, asyncState);
        }
        
        public string EndupdateAppointment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void updateAppointmentAsync(Appointment appointment, UserAccount user) {
            this.updateAppointmentAsync(appointment, user, null);
        }
        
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
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:getOfficeSchedule", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public Schedule[] getOfficeSchedule([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string storeNumber) {
            object[] results = this.Invoke("getOfficeSchedule", new object[] {
                        storeNumber});
            return ((Schedule[])(results[0]));
        }
        
        public System.IAsyncResult BegingetOfficeSchedule(string storeNumber, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getOfficeSchedule", new object[] {
                        storeNumber}, callback, asyncState);
        }
        
        public Schedule[] EndgetOfficeSchedule(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Schedule[])(results[0]));
        }
        
        public void getOfficeScheduleAsync(string storeNumber) {
            this.getOfficeScheduleAsync(storeNumber, null);
        }
        
        public void getOfficeScheduleAsync(string storeNumber, object userState) {
            if ((this.getOfficeScheduleOperationCompleted == null)) {
                this.getOfficeScheduleOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetOfficeScheduleOperationCompleted);
            }
            this.InvokeAsync("getOfficeSchedule", new object[] {
                        storeNumber}, this.getOfficeScheduleOperationCompleted, userState);
        }
        
        private void OngetOfficeScheduleOperationCompleted(object arg) {
            if ((this.getOfficeScheduleCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getOfficeScheduleCompleted(this, new getOfficeScheduleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:checkoutAppointment", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public string checkoutAppointment(long appId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool appIdSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string checkoutTime, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] UserAccount user) {
            object[] results = this.Invoke("checkoutAppointment", new object[] {
                        appId,
                        appIdSpecified,
                        checkoutTime,
                        user});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BegincheckoutAppointment(long appId, bool appIdSpecified, string checkoutTime, UserAccount user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("checkoutAppointment", new object[] {
                        appId,
                        appIdSpecified,
                        checkoutTime,
                        user}, callback, asyncState);
        }
        
        public string EndcheckoutAppointment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void checkoutAppointmentAsync(long appId, bool appIdSpecified, string checkoutTime, UserAccount user) {
            this.checkoutAppointmentAsync(appId, appIdSpecified, checkoutTime, user, null);
        }
        
        public void checkoutAppointmentAsync(long appId, bool appIdSpecified, string checkoutTime, UserAccount user, object userState) {
            if ((this.checkoutAppointmentOperationCompleted == null)) {
                this.checkoutAppointmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OncheckoutAppointmentOperationCompleted);
            }
            this.InvokeAsync("checkoutAppointment", new object[] {
                        appId,
                        appIdSpecified,
                        checkoutTime,
                        user}, this.checkoutAppointmentOperationCompleted, userState);
        }
        
        private void OncheckoutAppointmentOperationCompleted(object arg) {
            if ((this.checkoutAppointmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.checkoutAppointmentCompleted(this, new checkoutAppointmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:getAppointment", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public Appointment getAppointment(long appId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool appIdSpecified) {
            object[] results = this.Invoke("getAppointment", new object[] {
                        appId,
                        appIdSpecified});
            return ((Appointment)(results[0]));
        }
        
        public System.IAsyncResult BegingetAppointment(long appId, bool appIdSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAppointment", new object[] {
                        appId,
                        appIdSpecified}, callback, asyncState);
        }
        
        public Appointment EndgetAppointment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Appointment)(results[0]));
        }
        
        public void getAppointmentAsync(long appId, bool appIdSpecified) {
            this.getAppointmentAsync(appId, appIdSpecified, null);
        }
        
        public void getAppointmentAsync(long appId, bool appIdSpecified, object userState) {
            if ((this.getAppointmentOperationCompleted == null)) {
                this.getAppointmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAppointmentOperationCompleted);
            }
            this.InvokeAsync("getAppointment", new object[] {
                        appId,
                        appIdSpecified}, this.getAppointmentOperationCompleted, userState);
        }
        
        private void OngetAppointmentOperationCompleted(object arg) {
            if ((this.getAppointmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAppointmentCompleted(this, new getAppointmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:exportPatients", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public SearchResults exportPatients([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] Patient patient, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string examStatus) {
            object[] results = this.Invoke("exportPatients", new object[] {
                        patient,
                        examStatus});
            return ((SearchResults)(results[0]));
        }
        
        public System.IAsyncResult BeginexportPatients(Patient patient, string examStatus, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("exportPatients", new object[] {
                        patient,
                        examStatus}, callback, asyncState);
        }
        
        public SearchResults EndexportPatients(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SearchResults)(results[0]));
        }
        
        public void exportPatientsAsync(Patient patient, string examStatus) {
            this.exportPatientsAsync(patient, examStatus, null);
        }
        
        public void exportPatientsAsync(Patient patient, string examStatus, object userState) {
            if ((this.exportPatientsOperationCompleted == null)) {
                this.exportPatientsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnexportPatientsOperationCompleted);
            }
            this.InvokeAsync("exportPatients", new object[] {
                        patient,
                        examStatus}, this.exportPatientsOperationCompleted, userState);
        }
        
        private void OnexportPatientsOperationCompleted(object arg) {
            if ((this.exportPatientsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.exportPatientsCompleted(this, new exportPatientsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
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
        
        public System.IAsyncResult BeginmessageLeftAppointment(long appId, bool appIdSpecified, bool status, bool statusSpecified, UserAccount user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("messageLeftAppointment", new object[] {
                        appId,
                        appIdSpecified,
                        status,
                        statusSpecified,
                        user}, callback, asyncState);
        }
        
        public string EndmessageLeftAppointment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void messageLeftAppointmentAsync(long appId, bool appIdSpecified, bool status, bool statusSpecified, UserAccount user) {
            this.messageLeftAppointmentAsync(appId, appIdSpecified, status, statusSpecified, user, null);
        }
        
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
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:checkinAppointment", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public string checkinAppointment(long appId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool appIdSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string checkinTime, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] UserAccount user) {
            object[] results = this.Invoke("checkinAppointment", new object[] {
                        appId,
                        appIdSpecified,
                        checkinTime,
                        user});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BegincheckinAppointment(long appId, bool appIdSpecified, string checkinTime, UserAccount user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("checkinAppointment", new object[] {
                        appId,
                        appIdSpecified,
                        checkinTime,
                        user}, callback, asyncState);
        }
        
        public string EndcheckinAppointment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void checkinAppointmentAsync(long appId, bool appIdSpecified, string checkinTime, UserAccount user) {
            this.checkinAppointmentAsync(appId, appIdSpecified, checkinTime, user, null);
        }
        
        public void checkinAppointmentAsync(long appId, bool appIdSpecified, string checkinTime, UserAccount user, object userState) {
            if ((this.checkinAppointmentOperationCompleted == null)) {
                this.checkinAppointmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OncheckinAppointmentOperationCompleted);
            }
            this.InvokeAsync("checkinAppointment", new object[] {
                        appId,
                        appIdSpecified,
                        checkinTime,
                        user}, this.checkinAppointmentOperationCompleted, userState);
        }
        
        private void OncheckinAppointmentOperationCompleted(object arg) {
            if ((this.checkinAppointmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.checkinAppointmentCompleted(this, new checkinAppointmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:searchTransactions", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public SearchResults searchTransactions([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string officeId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> startDate, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] [System.Xml.Serialization.XmlIgnoreAttribute()] bool startDateSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> endDate, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] [System.Xml.Serialization.XmlIgnoreAttribute()] bool endDateSpecified) {
            object[] results = this.Invoke("searchTransactions", new object[] {
                        officeId,
                        startDate,
                        startDateSpecified,
                        endDate,
                        endDateSpecified});
            return ((SearchResults)(results[0]));
        }
        
        public System.IAsyncResult BeginsearchTransactions(string officeId, System.Nullable<System.DateTime> startDate, bool startDateSpecified, System.Nullable<System.DateTime> endDate, bool endDateSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("searchTransactions", new object[] {
                        officeId,
                        startDate,
                        startDateSpecified,
                        endDate,
                        endDateSpecified}, callback, asyncState);
        }
        
        public SearchResults EndsearchTransactions(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SearchResults)(results[0]));
        }
        
        public void searchTransactionsAsync(string officeId, System.Nullable<System.DateTime> startDate, bool startDateSpecified, System.Nullable<System.DateTime> endDate, bool endDateSpecified) {
            this.searchTransactionsAsync(officeId, startDate, startDateSpecified, endDate, endDateSpecified, null);
        }
        
        public void searchTransactionsAsync(string officeId, System.Nullable<System.DateTime> startDate, bool startDateSpecified, System.Nullable<System.DateTime> endDate, bool endDateSpecified, object userState) {
            if ((this.searchTransactionsOperationCompleted == null)) {
                this.searchTransactionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsearchTransactionsOperationCompleted);
            }
            this.InvokeAsync("searchTransactions", new object[] {
                        officeId,
                        startDate,
                        startDateSpecified,
                        endDate,
                        endDateSpecified}, this.searchTransactionsOperationCompleted, userState);
        }
        
        private void OnsearchTransactionsOperationCompleted(object arg) {
            if ((this.searchTransactionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.searchTransactionsCompleted(this, new searchTransactionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:cancelTransaction", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public string cancelTransaction(long transactionId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool transactionIdSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string errorMsg) {
            object[] results = this.Invoke("cancelTransaction", new object[] {
                        transactionId,
                        transactionIdSpecified,
                        errorMsg});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BegincancelTransaction(long transactionId, bool transactionIdSpecified, string errorMsg, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("cancelTransaction", new object[] {
                        transactionId,
                        transactionIdSpecified,
                        errorMsg}, callback, asyncState);
        }
        
        public string EndcancelTransaction(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void cancelTransactionAsync(long transactionId, bool transactionIdSpecified, string errorMsg) {
            this.cancelTransactionAsync(transactionId, transactionIdSpecified, errorMsg, null);
        }
        
        public void cancelTransactionAsync(long transactionId, bool transactionIdSpecified, string errorMsg, object userState) {
            if ((this.cancelTransactionOperationCompleted == null)) {
                this.cancelTransactionOperationCompleted = new System.Threading.SendOrPostCallback(this.OncancelTransactionOperationCompleted);
            }
            this.InvokeAsync("cancelTransaction", new object[] {
                        transactionId,
                        transactionIdSpecified,
                        errorMsg}, this.cancelTransactionOperationCompleted, userState);
        }
        
        private void OncancelTransactionOperationCompleted(object arg) {
            if ((this.cancelTransactionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.cancelTransactionCompleted(this, new cancelTransactionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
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
        
        public System.IAsyncResult BeginactivatePatient(long patientId, bool patientIdSpecified, string activeStatus, UserAccount user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("activatePatient", new object[] {
                        patientId,
                        patientIdSpecified,
                        activeStatus,
                        user}, callback, asyncState);
        }
        
        public string EndactivatePatient(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void activatePatientAsync(long patientId, bool patientIdSpecified, string activeStatus, UserAccount user) {
            this.activatePatientAsync(patientId, patientIdSpecified, activeStatus, user, null);
        }
        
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
        
        public System.IAsyncResult BeginmergePatient(long archiveId, bool archiveIdSpecified, long savedId, bool savedIdSpecified, UserAccount user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("mergePatient", new object[] {
                        archiveId,
                        archiveIdSpecified,
                        savedId,
                        savedIdSpecified,
                        user}, callback, asyncState);
        }
        
        public string EndmergePatient(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void mergePatientAsync(long archiveId, bool archiveIdSpecified, long savedId, bool savedIdSpecified, UserAccount user) {
            this.mergePatientAsync(archiveId, archiveIdSpecified, savedId, savedIdSpecified, user, null);
        }
        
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
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:cancelAppointment", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public string cancelAppointment(long appId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool appIdSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] UserAccount user) {
            object[] results = this.Invoke("cancelAppointment", new object[] {
                        appId,
                        appIdSpecified,
                        user});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BegincancelAppointment(long appId, bool appIdSpecified, UserAccount user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("cancelAppointment", new object[] {
                        appId,
                        appIdSpecified,
                        user}, callback, asyncState);
        }
        
        public string EndcancelAppointment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void cancelAppointmentAsync(long appId, bool appIdSpecified, UserAccount user) {
            this.cancelAppointmentAsync(appId, appIdSpecified, user, null);
        }
        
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
        
        public System.IAsyncResult BeginconfirmAppointment(long appId, bool appIdSpecified, bool status, bool statusSpecified, UserAccount user, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("confirmAppointment", new object[] {
                        appId,
                        appIdSpecified,
                        status,
                        statusSpecified,
                        user}, callback, asyncState);
        }
        
        public string EndconfirmAppointment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void confirmAppointmentAsync(long appId, bool appIdSpecified, bool status, bool statusSpecified, UserAccount user) {
            this.confirmAppointmentAsync(appId, appIdSpecified, status, statusSpecified, user, null);
        }
        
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
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}
