namespace PelleTix.PMSearchService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Xml.Schema;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="PMSearchServiceSoap11Binding", Namespace="http://pmws.epp.com/")]
    public class PMSearchService : Microsoft.Web.Services3.WebServicesClientProtocol {
        
        private System.Threading.SendOrPostCallback getSystemTimeOperationCompleted;
        
        private System.Threading.SendOrPostCallback getProviderByNPIOperationCompleted;
        
        private System.Threading.SendOrPostCallback searchPatientsOperationCompleted;
        
        private System.Threading.SendOrPostCallback searchTransactionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback searchPatientDetailOperationCompleted;
        
        private System.Threading.SendOrPostCallback getPatientOperationCompleted;
        
        private System.Threading.SendOrPostCallback getOfficeByNumberOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAppointmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback searchAppointmentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getPatientAppointmentsOperationCompleted;
        
        public PMSearchService() {
            this.Url = "https://test.appointments.example/pmws-2.0/services/PMSearchService";
        }
        
        /// <remarks/>
        public event getSystemTimeCompletedEventHandler getSystemTimeCompleted;
        
        /// <remarks/>
        public event getProviderByNPICompletedEventHandler getProviderByNPICompleted;
        
        /// <remarks/>
        public event searchPatientsCompletedEventHandler searchPatientsCompleted;
        
        /// <remarks/>
        public event searchTransactionsCompletedEventHandler searchTransactionsCompleted;
        
        /// <remarks/>
        public event searchPatientDetailCompletedEventHandler searchPatientDetailCompleted;
        
        /// <remarks/>
        public event getPatientCompletedEventHandler getPatientCompleted;
        
        /// <remarks/>
        public event getOfficeByNumberCompletedEventHandler getOfficeByNumberCompleted;
        
        /// <remarks/>
        public event getAppointmentCompletedEventHandler getAppointmentCompleted;
        
        /// <remarks/>
        public event searchAppointmentsCompletedEventHandler searchAppointmentsCompleted;
        
        /// <remarks/>
        public event getPatientAppointmentsCompletedEventHandler getPatientAppointmentsCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:getSystemTime", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("getSystemTimeResponse", Namespace="http://pmws.epp.com/xsd")]
        public getSystemTimeResponse getSystemTime() {
            object[] results = this.Invoke("getSystemTime", new object[0]);
            return ((getSystemTimeResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetSystemTime(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getSystemTime", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public getSystemTimeResponse EndgetSystemTime(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((getSystemTimeResponse)(results[0]));
        }
        
        /// <remarks/>
        public void getSystemTimeAsync() {
            this.getSystemTimeAsync(null);
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:getProviderByNPI", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public Provider getProviderByNPI([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string npi) {
            object[] results = this.Invoke("getProviderByNPI", new object[] {
                        npi});
            return ((Provider)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetProviderByNPI(string npi, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProviderByNPI", new object[] {
                        npi}, callback, asyncState);
        }
        
        /// <remarks/>
        public Provider EndgetProviderByNPI(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Provider)(results[0]));
        }
        
        /// <remarks/>
        public void getProviderByNPIAsync(string npi) {
            this.getProviderByNPIAsync(npi, null);
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
        public System.IAsyncResult BeginsearchPatients(System.Nullable<System.DateTime> startDate, bool startDateSpecified, System.Nullable<System.DateTime> endDate, bool endDateSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("searchPatients", new object[] {
                        startDate,
                        startDateSpecified,
                        endDate,
                        endDateSpecified}, callback, asyncState);
        }
        
        /// <remarks/>
        public SearchResults EndsearchPatients(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SearchResults)(results[0]));
        }
        
        /// <remarks/>
        public void searchPatientsAsync(System.Nullable<System.DateTime> startDate, bool startDateSpecified, System.Nullable<System.DateTime> endDate, bool endDateSpecified) {
            this.searchPatientsAsync(startDate, startDateSpecified, endDate, endDateSpecified, null);
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:searchTransactions", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public SearchResults searchTransactions(long officeId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool officeIdSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> startDate, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] [System.Xml.Serialization.XmlIgnoreAttribute()] bool startDateSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> endDate, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] [System.Xml.Serialization.XmlIgnoreAttribute()] bool endDateSpecified) {
            object[] results = this.Invoke("searchTransactions", new object[] {
                        officeId,
                        officeIdSpecified,
                        startDate,
                        startDateSpecified,
                        endDate,
                        endDateSpecified});
            return ((SearchResults)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginsearchTransactions(long officeId, bool officeIdSpecified, System.Nullable<System.DateTime> startDate, bool startDateSpecified, System.Nullable<System.DateTime> endDate, bool endDateSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("searchTransactions", new object[] {
                        officeId,
                        officeIdSpecified,
                        startDate,
                        startDateSpecified,
                        endDate,
                        endDateSpecified}, callback, asyncState);
        }
        
        /// <remarks/>
        public SearchResults EndsearchTransactions(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SearchResults)(results[0]));
        }
        
        /// <remarks/>
        public void searchTransactionsAsync(long officeId, bool officeIdSpecified, System.Nullable<System.DateTime> startDate, bool startDateSpecified, System.Nullable<System.DateTime> endDate, bool endDateSpecified) {
            this.searchTransactionsAsync(officeId, officeIdSpecified, startDate, startDateSpecified, endDate, endDateSpecified, null);
        }
        
        /// <remarks/>
        public void searchTransactionsAsync(long officeId, bool officeIdSpecified, System.Nullable<System.DateTime> startDate, bool startDateSpecified, System.Nullable<System.DateTime> endDate, bool endDateSpecified, object userState) {
            if ((this.searchTransactionsOperationCompleted == null)) {
                this.searchTransactionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsearchTransactionsOperationCompleted);
            }
            this.InvokeAsync("searchTransactions", new object[] {
                        officeId,
                        officeIdSpecified,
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
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:searchPatientDetail", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public SearchResults searchPatientDetail([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] Patient patient) {
            object[] results = this.Invoke("searchPatientDetail", new object[] {
                        patient});
            return ((SearchResults)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginsearchPatientDetail(Patient patient, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("searchPatientDetail", new object[] {
                        patient}, callback, asyncState);
        }
        
        /// <remarks/>
        public SearchResults EndsearchPatientDetail(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SearchResults)(results[0]));
        }
        
        /// <remarks/>
        public void searchPatientDetailAsync(Patient patient) {
            this.searchPatientDetailAsync(patient, null);
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:getPatient", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public Patient getPatient(long pobj, [System.Xml.Serialization.XmlIgnoreAttribute()] bool pobjSpecified) {
            object[] results = this.Invoke("getPatient", new object[] {
                        pobj,
                        pobjSpecified});
            return ((Patient)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetPatient(long pobj, bool pobjSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getPatient", new object[] {
                        pobj,
                        pobjSpecified}, callback, asyncState);
        }
        
        /// <remarks/>
        public Patient EndgetPatient(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Patient)(results[0]));
        }
        
        /// <remarks/>
        public void getPatientAsync(long pobj, bool pobjSpecified) {
            this.getPatientAsync(pobj, pobjSpecified, null);
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:getOfficeByNumber", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public Office getOfficeByNumber([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string storeNumber) {
            object[] results = this.Invoke("getOfficeByNumber", new object[] {
                        storeNumber});
            return ((Office)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetOfficeByNumber(string storeNumber, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getOfficeByNumber", new object[] {
                        storeNumber}, callback, asyncState);
        }
        
        /// <remarks/>
        public Office EndgetOfficeByNumber(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Office)(results[0]));
        }
        
        /// <remarks/>
        public void getOfficeByNumberAsync(string storeNumber) {
            this.getOfficeByNumberAsync(storeNumber, null);
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:getAppointment", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public Appointment getAppointment(long pobj, [System.Xml.Serialization.XmlIgnoreAttribute()] bool pobjSpecified) {
            object[] results = this.Invoke("getAppointment", new object[] {
                        pobj,
                        pobjSpecified});
            return ((Appointment)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetAppointment(long pobj, bool pobjSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAppointment", new object[] {
                        pobj,
                        pobjSpecified}, callback, asyncState);
        }
        
        /// <remarks/>
        public Appointment EndgetAppointment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Appointment)(results[0]));
        }
        
        /// <remarks/>
        public void getAppointmentAsync(long pobj, bool pobjSpecified) {
            this.getAppointmentAsync(pobj, pobjSpecified, null);
        }
        
        /// <remarks/>
        public void getAppointmentAsync(long pobj, bool pobjSpecified, object userState) {
            if ((this.getAppointmentOperationCompleted == null)) {
                this.getAppointmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAppointmentOperationCompleted);
            }
            this.InvokeAsync("getAppointment", new object[] {
                        pobj,
                        pobjSpecified}, this.getAppointmentOperationCompleted, userState);
        }
        
        private void OngetAppointmentOperationCompleted(object arg) {
            if ((this.getAppointmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAppointmentCompleted(this, new getAppointmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:searchAppointments", RequestNamespace="http://pmws.epp.com/xsd", ResponseNamespace="http://pmws.epp.com/xsd", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public SearchResults searchAppointments(long officeId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool officeIdSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> startDate, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] [System.Xml.Serialization.XmlIgnoreAttribute()] bool startDateSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> endDate, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] [System.Xml.Serialization.XmlIgnoreAttribute()] bool endDateSpecified, bool onlyFuture, [System.Xml.Serialization.XmlIgnoreAttribute()] bool onlyFutureSpecified, bool noPreApp, [System.Xml.Serialization.XmlIgnoreAttribute()] bool noPreAppSpecified) {
            object[] results = this.Invoke("searchAppointments", new object[] {
                        officeId,
                        officeIdSpecified,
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
        
        /// <remarks/>
        public System.IAsyncResult BeginsearchAppointments(long officeId, bool officeIdSpecified, System.Nullable<System.DateTime> startDate, bool startDateSpecified, System.Nullable<System.DateTime> endDate, bool endDateSpecified, bool onlyFuture, bool onlyFutureSpecified, bool noPreApp, bool noPreAppSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("searchAppointments", new object[] {
                        officeId,
                        officeIdSpecified,
                        startDate,
                        startDateSpecified,
                        endDate,
                        endDateSpecified,
                        onlyFuture,
                        onlyFutureSpecified,
                        noPreApp,
                        noPreAppSpecified}, callback, asyncState);
        }
        
        /// <remarks/>
        public SearchResults EndsearchAppointments(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SearchResults)(results[0]));
        }
        
        /// <remarks/>
        public void searchAppointmentsAsync(long officeId, bool officeIdSpecified, System.Nullable<System.DateTime> startDate, bool startDateSpecified, System.Nullable<System.DateTime> endDate, bool endDateSpecified, bool onlyFuture, bool onlyFutureSpecified, bool noPreApp, bool noPreAppSpecified) {
            this.searchAppointmentsAsync(officeId, officeIdSpecified, startDate, startDateSpecified, endDate, endDateSpecified, onlyFuture, onlyFutureSpecified, noPreApp, noPreAppSpecified, null);
        }
        
        /// <remarks/>
        public void searchAppointmentsAsync(long officeId, bool officeIdSpecified, System.Nullable<System.DateTime> startDate, bool startDateSpecified, System.Nullable<System.DateTime> endDate, bool endDateSpecified, bool onlyFuture, bool onlyFutureSpecified, bool noPreApp, bool noPreAppSpecified, object userState) {
            if ((this.searchAppointmentsOperationCompleted == null)) {
                this.searchAppointmentsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsearchAppointmentsOperationCompleted);
            }
            this.InvokeAsync("searchAppointments", new object[] {
                        officeId,
                        officeIdSpecified,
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
        
        /// <remarks/>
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
        
        /// <remarks/>
        public System.IAsyncResult BegingetPatientAppointments(long patientId, bool patientIdSpecified, bool onlyFuture, bool onlyFutureSpecified, bool noPreApp, bool noPreAppSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getPatientAppointments", new object[] {
                        patientId,
                        patientIdSpecified,
                        onlyFuture,
                        onlyFutureSpecified,
                        noPreApp,
                        noPreAppSpecified}, callback, asyncState);
        }
        
        /// <remarks/>
        public SearchResults EndgetPatientAppointments(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SearchResults)(results[0]));
        }
        
        /// <remarks/>
        public void getPatientAppointmentsAsync(long patientId, bool patientIdSpecified, bool onlyFuture, bool onlyFutureSpecified, bool noPreApp, bool noPreAppSpecified) {
            this.getPatientAppointmentsAsync(patientId, patientIdSpecified, onlyFuture, onlyFutureSpecified, noPreApp, noPreAppSpecified, null);
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(AnonymousType=true, Namespace="http://pmws.epp.com/xsd")]
    public class getSystemTimeResponse {
        private System.Nullable<System.DateTime> returnField;
        private bool returnFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> @return {
            get {
                return this.returnField;
            }
            set {
                this.returnField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool returnSpecified {
            get {
                return this.returnFieldSpecified;
            }
            set {
                this.returnFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://objects.pmws.epp.com/xsd")]
    public class UserAccount {
        private string emailField;
        private string firstNameField;
        private string lastNameField;
        private string userIdField;
        private string userTypeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string firstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string userId {
            get {
                return this.userIdField;
            }
            set {
                this.userIdField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string userType {
            get {
                return this.userTypeField;
            }
            set {
                this.userTypeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://objects.pmws.epp.com/xsd")]
    public class AppointmentType {
        private string appTypeField;
        private string descriptionField;
        private System.Nullable<int> durationField;
        private bool durationFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string appType {
            get {
                return this.appTypeField;
            }
            set {
                this.appTypeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool durationSpecified {
            get {
                return this.durationFieldSpecified;
            }
            set {
                this.durationFieldSpecified = value;
            }
        }
    }
}
