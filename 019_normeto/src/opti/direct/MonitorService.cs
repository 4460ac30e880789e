namespace normeto.opti.direct {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BasicHttpBinding_IMdnMonitor", Namespace="http://tempuri.org/")]
    public class MonitorService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback StartOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetExpiredProcessedOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetExpiredDispatchedOperationCompleted;
        
        private System.Threading.SendOrPostCallback SweepTimoutsOperationCompleted;
        
        /// <remarks/>
        public MonitorService() {
            this.Url = "http://users.vendor.example/ConfigService/MonitorService.svc/Dispositions";
        }
        
        /// <remarks/>
        public event StartCompletedEventHandler StartCompleted;
        
        /// <remarks/>
        public event UpdateCompletedEventHandler UpdateCompleted;
        
        /// <remarks/>
        public event GetExpiredProcessedCompletedEventHandler GetExpiredProcessedCompleted;
        
        /// <remarks/>
        public event GetExpiredDispatchedCompletedEventHandler GetExpiredDispatchedCompleted;
        
        /// <remarks/>
        public event SweepTimoutsCompletedEventHandler SweepTimoutsCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IMdnMonitor/Start", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Start([System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] Mdn[] mdns) {
            this.Invoke("Start", new object[] {
                        mdns});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginStart(Mdn[] mdns, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Start", new object[] {
                        mdns}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndStart(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void StartAsync(Mdn[] mdns) {
            this.StartAsync(mdns, null);
        }
        
        /// <remarks/>
        public void StartAsync(Mdn[] mdns, object userState) {
            if ((this.StartOperationCompleted == null)) {
                this.StartOperationCompleted = new System.Threading.SendOrPostCallback(this.OnStartOperationCompleted);
            }
            this.InvokeAsync("Start", new object[] {
                        mdns}, this.StartOperationCompleted, userState);
        }
        
        private void OnStartOperationCompleted(object arg) {
            if ((this.StartCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.StartCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IMdnMonitor/Update", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Update([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] Mdn mdn) {
            this.Invoke("Update", new object[] {
                        mdn});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginUpdate(Mdn mdn, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Update", new object[] {
                        mdn}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndUpdate(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void UpdateAsync(Mdn mdn) {
            this.UpdateAsync(mdn, null);
        }
        
        /// <remarks/>
        public void UpdateAsync(Mdn mdn, object userState) {
            if ((this.UpdateOperationCompleted == null)) {
                this.UpdateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateOperationCompleted);
            }
            this.InvokeAsync("Update", new object[] {
                        mdn}, this.UpdateOperationCompleted, userState);
        }
        
        private void OnUpdateOperationCompleted(object arg) {
            if ((this.UpdateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IMdnMonitor/GetExpiredProcessed", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public Mdn[] GetExpiredProcessed([System.Xml.Serialization.XmlElementAttribute(DataType="duration")] string expiredLimit, int maxResults, [System.Xml.Serialization.XmlIgnoreAttribute()] bool maxResultsSpecified) {
            object[] results = this.Invoke("GetExpiredProcessed", new object[] {
                        expiredLimit,
                        maxResults,
                        maxResultsSpecified});
            return ((Mdn[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetExpiredProcessed(string expiredLimit, int maxResults, bool maxResultsSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetExpiredProcessed", new object[] {
                        expiredLimit,
                        maxResults,
                        maxResultsSpecified}, callback, asyncState);
        }
        
        /// <remarks/>
        public Mdn[] EndGetExpiredProcessed(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Mdn[])(results[0]));
        }
        
        /// <remarks/>
        public void GetExpiredProcessedAsync(string expiredLimit, int maxResults, bool maxResultsSpecified) {
            this.GetExpiredProcessedAsync(expiredLimit, maxResults, maxResultsSpecified, null);
        }
        
        /// <remarks/>
        public void GetExpiredProcessedAsync(string expiredLimit, int maxResults, bool maxResultsSpecified, object userState) {
            if ((this.GetExpiredProcessedOperationCompleted == null)) {
                this.GetExpiredProcessedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetExpiredProcessedOperationCompleted);
            }
            this.InvokeAsync("GetExpiredProcessed", new object[] {
                        expiredLimit,
                        maxResults,
                        maxResultsSpecified}, this.GetExpiredProcessedOperationCompleted, userState);
        }
        
        private void OnGetExpiredProcessedOperationCompleted(object arg) {
            if ((this.GetExpiredProcessedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetExpiredProcessedCompleted(this, new GetExpiredProcessedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IMdnMonitor/GetExpiredDispatched", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public Mdn[] GetExpiredDispatched([System.Xml.Serialization.XmlElementAttribute(DataType="duration")] string expiredLimit, int maxResults, [System.Xml.Serialization.XmlIgnoreAttribute()] bool maxResultsSpecified) {
            object[] results = this.Invoke("GetExpiredDispatched", new object[] {
                        expiredLimit,
                        maxResults,
                        maxResultsSpecified});
            return ((Mdn[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetExpiredDispatched(string expiredLimit, int maxResults, bool maxResultsSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetExpiredDispatched", new object[] {
                        expiredLimit,
                        maxResults,
                        maxResultsSpecified}, callback, asyncState);
        }
        
        /// <remarks/>
        public Mdn[] EndGetExpiredDispatched(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Mdn[])(results[0]));
        }
        
        /// <remarks/>
        public void GetExpiredDispatchedAsync(string expiredLimit, int maxResults, bool maxResultsSpecified) {
            this.GetExpiredDispatchedAsync(expiredLimit, maxResults, maxResultsSpecified, null);
        }
        
        /// <remarks/>
        public void GetExpiredDispatchedAsync(string expiredLimit, int maxResults, bool maxResultsSpecified, object userState) {
            if ((this.GetExpiredDispatchedOperationCompleted == null)) {
                this.GetExpiredDispatchedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetExpiredDispatchedOperationCompleted);
            }
            this.InvokeAsync("GetExpiredDispatched", new object[] {
                        expiredLimit,
                        maxResults,
                        maxResultsSpecified}, this.GetExpiredDispatchedOperationCompleted, userState);
        }
        
        private void OnGetExpiredDispatchedOperationCompleted(object arg) {
            if ((this.GetExpiredDispatchedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetExpiredDispatchedCompleted(this, new GetExpiredDispatchedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IMdnMonitor/SweepTimouts", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SweepTimouts([System.Xml.Serialization.XmlElementAttribute(DataType="duration")] string expiredLimit) {
            this.Invoke("SweepTimouts", new object[] {
                        expiredLimit});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSweepTimouts(string expiredLimit, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SweepTimouts", new object[] {
                        expiredLimit}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndSweepTimouts(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void SweepTimoutsAsync(string expiredLimit) {
            this.SweepTimoutsAsync(expiredLimit, null);
        }
        
        /// <remarks/>
        public void SweepTimoutsAsync(string expiredLimit, object userState) {
            if ((this.SweepTimoutsOperationCompleted == null)) {
                this.SweepTimoutsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSweepTimoutsOperationCompleted);
            }
            this.InvokeAsync("SweepTimouts", new object[] {
                        expiredLimit}, this.SweepTimoutsOperationCompleted, userState);
        }
        
        private void OnSweepTimoutsOperationCompleted(object arg) {
            if ((this.SweepTimoutsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SweepTimoutsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}
