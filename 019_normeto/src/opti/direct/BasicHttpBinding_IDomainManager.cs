namespace normeto.opti.direct {
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BasicHttpBinding_IDomainManager", Namespace="http://tempuri.org/")]
    public class BasicHttpBinding_IDomainManager : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback AddDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDomainCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDomainsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAgentDomainsOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveDomainOperationCompleted;
        
        private System.Threading.SendOrPostCallback EnumerateDomainsOperationCompleted;

        public BasicHttpBinding_IDomainManager() {
            this.Url = "http://users.example/ConfigService/DomainManagerService.svc/Domains";
        }

        /// <remarks/>
        public event AddDomainCompletedEventHandler AddDomainCompleted;
        
        /// <remarks/>
        public event UpdateDomainCompletedEventHandler UpdateDomainCompleted;
        
        /// <remarks/>
        public event GetDomainCompletedEventHandler GetDomainCompleted;
        
        /// <remarks/>
        public event GetDomainCountCompletedEventHandler GetDomainCountCompleted;
        
        /// <remarks/>
        public event GetDomainsCompletedEventHandler GetDomainsCompleted;
        
        /// <remarks/>
        public event GetAgentDomainsCompletedEventHandler GetAgentDomainsCompleted;
        
        /// <remarks/>
        public event RemoveDomainCompletedEventHandler RemoveDomainCompleted;
        
        /// <remarks/>
        public event EnumerateDomainsCompletedEventHandler EnumerateDomainsCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IDomainManager/AddDomain", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Domain AddDomain([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] Domain domain) {
            object[] results = this.Invoke("AddDomain", new object[] {
                        domain});
            return ((Domain)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAddDomain(Domain domain, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddDomain", new object[] {
                        domain}, callback, asyncState);
        }
        
        /// <remarks/>
        public Domain EndAddDomain(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Domain)(results[0]));
        }
        
        /// <remarks/>
        public void AddDomainAsync(Domain domain) {
            this.AddDomainAsync(domain, null);
        }
        
        /// <remarks/>
        public void AddDomainAsync(Domain domain, object userState) {
            if ((this.AddDomainOperationCompleted == null)) {
                this.AddDomainOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddDomainOperationCompleted);
            }
            this.InvokeAsync("AddDomain", new object[] {
                        domain}, this.AddDomainOperationCompleted, userState);
        }
        
        private void OnAddDomainOperationCompleted(object arg) {
            if ((this.AddDomainCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddDomainCompleted(this, new AddDomainCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IDomainManager/UpdateDomain", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateDomain([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] Domain domain) {
            this.Invoke("UpdateDomain", new object[] {
                        domain});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginUpdateDomain(Domain domain, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateDomain", new object[] {
                        domain}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndUpdateDomain(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void UpdateDomainAsync(Domain domain) {
            this.UpdateDomainAsync(domain, null);
        }
        
        /// <remarks/>
        public void UpdateDomainAsync(Domain domain, object userState) {
            if ((this.UpdateDomainOperationCompleted == null)) {
                this.UpdateDomainOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateDomainOperationCompleted);
            }
            this.InvokeAsync("UpdateDomain", new object[] {
                        domain}, this.UpdateDomainOperationCompleted, userState);
        }
        
        private void OnUpdateDomainOperationCompleted(object arg) {
            if ((this.UpdateDomainCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateDomainCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IDomainManager/GetDomain", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Domain GetDomain(long id, [System.Xml.Serialization.XmlIgnoreAttribute()] bool idSpecified) {
            object[] results = this.Invoke("GetDomain", new object[] {
                        id,
                        idSpecified});
            return ((Domain)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetDomain(long id, bool idSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDomain", new object[] {
                        id,
                        idSpecified}, callback, asyncState);
        }
        
        /// <remarks/>
        public Domain EndGetDomain(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Domain)(results[0]));
        }
        
        /// <remarks/>
        public void GetDomainAsync(long id, bool idSpecified) {
            this.GetDomainAsync(id, idSpecified, null);
        }
        
        /// <remarks/>
        public void GetDomainAsync(long id, bool idSpecified, object userState) {
            if ((this.GetDomainOperationCompleted == null)) {
                this.GetDomainOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDomainOperationCompleted);
            }
            this.InvokeAsync("GetDomain", new object[] {
                        id,
                        idSpecified}, this.GetDomainOperationCompleted, userState);
        }
        
        private void OnGetDomainOperationCompleted(object arg) {
            if ((this.GetDomainCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDomainCompleted(this, new GetDomainCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IDomainManager/GetDomainCount", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetDomainCount(out int GetDomainCountResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool GetDomainCountResultSpecified) {
            object[] results = this.Invoke("GetDomainCount", new object[0]);
            GetDomainCountResult = ((int)(results[0]));
            GetDomainCountResultSpecified = ((bool)(results[1]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetDomainCount(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDomainCount", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public void EndGetDomainCount(System.IAsyncResult asyncResult, out int GetDomainCountResult, out bool GetDomainCountResultSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            GetDomainCountResult = ((int)(results[0]));
            GetDomainCountResultSpecified = ((bool)(results[1]));
        }
        
        /// <remarks/>
        public void GetDomainCountAsync() {
            this.GetDomainCountAsync(null);
        }
        
        /// <remarks/>
        public void GetDomainCountAsync(object userState) {
            if ((this.GetDomainCountOperationCompleted == null)) {
                this.GetDomainCountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDomainCountOperationCompleted);
            }
            this.InvokeAsync("GetDomainCount", new object[0], this.GetDomainCountOperationCompleted, userState);
        }
        
        private void OnGetDomainCountOperationCompleted(object arg) {
            if ((this.GetDomainCountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDomainCountCompleted(this, new GetDomainCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IDomainManager/GetDomains", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public Domain[] GetDomains([System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays")] string[] domainNames, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<EntityStatus> status, [System.Xml.Serialization.XmlIgnoreAttribute()] [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] bool statusSpecified) {
            object[] results = this.Invoke("GetDomains", new object[] {
                        domainNames,
                        status,
                        statusSpecified});
            return ((Domain[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetDomains(string[] domainNames, System.Nullable<EntityStatus> status, bool statusSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDomains", new object[] {
                        domainNames,
                        status,
                        statusSpecified}, callback, asyncState);
        }
        
        /// <remarks/>
        public Domain[] EndGetDomains(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Domain[])(results[0]));
        }
        
        /// <remarks/>
        public void GetDomainsAsync(string[] domainNames, System.Nullable<EntityStatus> status, bool statusSpecified) {
            this.GetDomainsAsync(domainNames, status, statusSpecified, null);
        }
        
        /// <remarks/>
        public void GetDomainsAsync(string[] domainNames, System.Nullable<EntityStatus> status, bool statusSpecified, object userState) {
            if ((this.GetDomainsOperationCompleted == null)) {
                this.GetDomainsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDomainsOperationCompleted);
            }
            this.InvokeAsync("GetDomains", new object[] {
                        domainNames,
                        status,
                        statusSpecified}, this.GetDomainsOperationCompleted, userState);
        }
        
        private void OnGetDomainsOperationCompleted(object arg) {
            if ((this.GetDomainsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDomainsCompleted(this, new GetDomainsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IDomainManager/GetAgentDomains", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public Domain[] GetAgentDomains([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string agentName, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<EntityStatus> status, [System.Xml.Serialization.XmlIgnoreAttribute()] [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] bool statusSpecified) {
            object[] results = this.Invoke("GetAgentDomains", new object[] {
                        agentName,
                        status,
                        statusSpecified});
            return ((Domain[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetAgentDomains(string agentName, System.Nullable<EntityStatus> status, bool statusSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAgentDomains", new object[] {
                        agentName,
                        status,
                        statusSpecified}, callback, asyncState);
        }
        
        /// <remarks/>
        public Domain[] EndGetAgentDomains(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Domain[])(results[0]));
        }
        
        /// <remarks/>
        public void GetAgentDomainsAsync(string agentName, System.Nullable<EntityStatus> status, bool statusSpecified) {
            this.GetAgentDomainsAsync(agentName, status, statusSpecified, null);
        }
        
        /// <remarks/>
        public void GetAgentDomainsAsync(string agentName, System.Nullable<EntityStatus> status, bool statusSpecified, object userState) {
            if ((this.GetAgentDomainsOperationCompleted == null)) {
                this.GetAgentDomainsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAgentDomainsOperationCompleted);
            }
            this.InvokeAsync("GetAgentDomains", new object[] {
                        agentName,
                        status,
                        statusSpecified}, this.GetAgentDomainsOperationCompleted, userState);
        }
        
        private void OnGetAgentDomainsOperationCompleted(object arg) {
            if ((this.GetAgentDomainsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAgentDomainsCompleted(this, new GetAgentDomainsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IDomainManager/RemoveDomain", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveDomain([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string domainName) {
            this.Invoke("RemoveDomain", new object[] {
                        domainName});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRemoveDomain(string domainName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveDomain", new object[] {
                        domainName}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndRemoveDomain(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void RemoveDomainAsync(string domainName) {
            this.RemoveDomainAsync(domainName, null);
        }
        
        /// <remarks/>
        public void RemoveDomainAsync(string domainName, object userState) {
            if ((this.RemoveDomainOperationCompleted == null)) {
                this.RemoveDomainOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveDomainOperationCompleted);
            }
            this.InvokeAsync("RemoveDomain", new object[] {
                        domainName}, this.RemoveDomainOperationCompleted, userState);
        }
        
        private void OnRemoveDomainOperationCompleted(object arg) {
            if ((this.RemoveDomainCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemoveDomainCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IDomainManager/EnumerateDomains", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public Domain[] EnumerateDomains([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string lastDomainName, int maxResults, [System.Xml.Serialization.XmlIgnoreAttribute()] bool maxResultsSpecified) {
            object[] results = this.Invoke("EnumerateDomains", new object[] {
                        lastDomainName,
                        maxResults,
                        maxResultsSpecified});
            return ((Domain[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginEnumerateDomains(string lastDomainName, int maxResults, bool maxResultsSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("EnumerateDomains", new object[] {
                        lastDomainName,
                        maxResults,
                        maxResultsSpecified}, callback, asyncState);
        }
        
        /// <remarks/>
        public Domain[] EndEnumerateDomains(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Domain[])(results[0]));
        }
        
        /// <remarks/>
        public void EnumerateDomainsAsync(string lastDomainName, int maxResults, bool maxResultsSpecified) {
            this.EnumerateDomainsAsync(lastDomainName, maxResults, maxResultsSpecified, null);
        }
        
        /// <remarks/>
        public void EnumerateDomainsAsync(string lastDomainName, int maxResults, bool maxResultsSpecified, object userState) {
            if ((this.EnumerateDomainsOperationCompleted == null)) {
                this.EnumerateDomainsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEnumerateDomainsOperationCompleted);
            }
            this.InvokeAsync("EnumerateDomains", new object[] {
                        lastDomainName,
                        maxResults,
                        maxResultsSpecified}, this.EnumerateDomainsOperationCompleted, userState);
        }
        
        private void OnEnumerateDomainsOperationCompleted(object arg) {
            if ((this.EnumerateDomainsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EnumerateDomainsCompleted(this, new EnumerateDomainsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}
