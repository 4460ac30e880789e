namespace normeto.opti.direct {
    using System.Web.Services;
    using System.Xml.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BasicHttpBinding_IAddressManager", Namespace="http://tempuri.org/")]
    public class BasicHttpBinding_IAddressManager : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback AddAddressOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddAddressesOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateAddressesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAddressesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAddressesByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveAddressesOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveDomainAddressesOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetDomainAddressesStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAddressCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback EnumerateDomainAddressesOperationCompleted;
        
        private System.Threading.SendOrPostCallback EnumerateAddressesOperationCompleted;
        
        public BasicHttpBinding_IAddressManager() {
            this.Url = "http://users.practice-config.example/ConfigService/DomainManagerService.svc/Addresses";
        }
        
        public event AddAddressCompletedEventHandler AddAddressCompleted;
        
        public event AddAddressesCompletedEventHandler AddAddressesCompleted;
        
        public event UpdateAddressesCompletedEventHandler UpdateAddressesCompleted;
        
        public event GetAddressesCompletedEventHandler GetAddressesCompleted;
        
        public event GetAddressesByIDCompletedEventHandler GetAddressesByIDCompleted;
        
        public event RemoveAddressesCompletedEventHandler RemoveAddressesCompleted;
        
        public event RemoveDomainAddressesCompletedEventHandler RemoveDomainAddressesCompleted;
        
        public event SetDomainAddressesStatusCompletedEventHandler SetDomainAddressesStatusCompleted;
        
        public event GetAddressCountCompletedEventHandler GetAddressCountCompleted;
        
        public event EnumerateDomainAddressesCompletedEventHandler EnumerateDomainAddressesCompleted;
        
        public event EnumerateAddressesCompletedEventHandler EnumerateAddressesCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IAddressManager/AddAddress", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Address AddAddress([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] Address address) {
            object[] results = this.Invoke("AddAddress", new object[] {
                        address});
            return ((Address)(results[0]));
        }
        
        public System.IAsyncResult BeginAddAddress(Address address, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddAddress", new object[] {
                        address}, callback, asyncState);
        }
        
        public Address EndAddAddress(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Address)(results[0]));
        }
        
        public void AddAddressAsync(Address address) {
            this.AddAddressAsync(address, null);
        }
        
        public void AddAddressAsync(Address address, object userState) {
            if ((this.AddAddressOperationCompleted == null)) {
                this.AddAddressOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddAddressOperationCompleted);
            }
            this.InvokeAsync("AddAddress", new object[] {
                        address}, this.AddAddressOperationCompleted, userState);
        }
        
        private void OnAddAddressOperationCompleted(object arg) {
            if ((this.AddAddressCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddAddressCompleted(this, new AddAddressCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IAddressManager/AddAddresses", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddAddresses([System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] Address[] addresses) {
            this.Invoke("AddAddresses", new object[] {
                        addresses});
        }
        
        public System.IAsyncResult BeginAddAddresses(Address[] addresses, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddAddresses", new object[] {
                        addresses}, callback, asyncState);
        }
        
        public void EndAddAddresses(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void AddAddressesAsync(Address[] addresses) {
            this.AddAddressesAsync(addresses, null);
        }
        
        public void AddAddressesAsync(Address[] addresses, object userState) {
            if ((this.AddAddressesOperationCompleted == null)) {
                this.AddAddressesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddAddressesOperationCompleted);
            }
            this.InvokeAsync("AddAddresses", new object[] {
                        addresses}, this.AddAddressesOperationCompleted, userState);
        }
        
        private void OnAddAddressesOperationCompleted(object arg) {
            if ((this.AddAddressesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddAddressesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IAddressManager/UpdateAddresses", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateAddresses([System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] Address[] address) {
            this.Invoke("UpdateAddresses", new object[] {
                        address});
        }
        
        public System.IAsyncResult BeginUpdateAddresses(Address[] address, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateAddresses", new object[] {
                        address}, callback, asyncState);
        }
        
        public void EndUpdateAddresses(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void UpdateAddressesAsync(Address[] address) {
            this.UpdateAddressesAsync(address, null);
        }
        
        public void UpdateAddressesAsync(Address[] address, object userState) {
            if ((this.UpdateAddressesOperationCompleted == null)) {
                this.UpdateAddressesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateAddressesOperationCompleted);
            }
            this.InvokeAsync("UpdateAddresses", new object[] {
                        address}, this.UpdateAddressesOperationCompleted, userState);
        }
        
        private void OnUpdateAddressesOperationCompleted(object arg) {
            if ((this.UpdateAddressesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateAddressesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IAddressManager/GetAddresses", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public Address[] GetAddresses([System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays")] string[] emailAddresses, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] EntityStatus?  status, [System.Xml.Serialization.XmlIgnoreAttribute()] [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] bool statusSpecified) {
            object[] results = this.Invoke("GetAddresses", new object[] {
                        emailAddresses,
                        status,
                        statusSpecified});
            return ((Address[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetAddresses(string[] emailAddresses, EntityStatus?  status, bool statusSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAddresses", new object[] {
                        emailAddresses,
                        status,
                        statusSpecified}, callback, asyncState);
        }
        
        public Address[] EndGetAddresses(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Address[])(results[0]));
        }
        
        public void GetAddressesAsync(string[] emailAddresses, EntityStatus?  status, bool statusSpecified) {
            this.GetAddressesAsync(emailAddresses, status, statusSpecified, null);
        }
        
        public void GetAddressesAsync(string[] emailAddresses, EntityStatus?  status, bool statusSpecified, object userState) {
            if ((this.GetAddressesOperationCompleted == null)) {
                this.GetAddressesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAddressesOperationCompleted);
            }
            this.InvokeAsync("GetAddresses", new object[] {
                        emailAddresses,
                        status,
                        statusSpecified}, this.GetAddressesOperationCompleted, userState);
        }
        
        private void OnGetAddressesOperationCompleted(object arg) {
            if ((this.GetAddressesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAddressesCompleted(this, new GetAddressesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IAddressManager/GetAddressesByID", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public Address[] GetAddressesByID([System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays", IsNullable=false)] long[] addressIDs, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] EntityStatus?  status, [System.Xml.Serialization.XmlIgnoreAttribute()] [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] bool statusSpecified) {
            object[] results = this.Invoke("GetAddressesByID", new object[] {
                        addressIDs,
                        status,
                        statusSpecified});
            return ((Address[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetAddressesByID(long[] addressIDs, EntityStatus?  status, bool statusSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAddressesByID", new object[] {
                        addressIDs,
                        status,
                        statusSpecified}, callback, asyncState);
        }
        
        public Address[] EndGetAddressesByID(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Address[])(results[0]));
        }
        
        public void GetAddressesByIDAsync(long[] addressIDs, EntityStatus?  status, bool statusSpecified) {
            this.GetAddressesByIDAsync(addressIDs, status, statusSpecified, null);
        }
        
        public void GetAddressesByIDAsync(long[] addressIDs, EntityStatus?  status, bool statusSpecified, object userState) {
            if ((this.GetAddressesByIDOperationCompleted == null)) {
                this.GetAddressesByIDOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAddressesByIDOperationCompleted);
            }
            this.InvokeAsync("GetAddressesByID", new object[] {
                        addressIDs,
                        status,
                        statusSpecified}, this.GetAddressesByIDOperationCompleted, userState);
        }
        
        private void OnGetAddressesByIDOperationCompleted(object arg) {
            if ((this.GetAddressesByIDCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAddressesByIDCompleted(this, new GetAddressesByIDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IAddressManager/RemoveAddresses", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveAddresses([System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays")] string[] emailAddresses) {
            this.Invoke("RemoveAddresses", new object[] {
                        emailAddresses});
        }
        
        public System.IAsyncResult BeginRemoveAddresses(string[] emailAddresses, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveAddresses", new object[] {
                        emailAddresses}, callback, asyncState);
        }
        
        public void EndRemoveAddresses(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void RemoveAddressesAsync(string[] emailAddresses) {
            this.RemoveAddressesAsync(emailAddresses, null);
        }
        
        public void RemoveAddressesAsync(string[] emailAddresses, object userState) {
            if ((this.RemoveAddressesOperationCompleted == null)) {
                this.RemoveAddressesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveAddressesOperationCompleted);
            }
            this.InvokeAsync("RemoveAddresses", new object[] {
                        emailAddresses}, this.RemoveAddressesOperationCompleted, userState);
        }
        
        private void OnRemoveAddressesOperationCompleted(object arg) {
            if ((this.RemoveAddressesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemoveAddressesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IAddressManager/RemoveDomainAddresses", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveDomainAddresses(long domainID, [System.Xml.Serialization.XmlIgnoreAttribute()] bool domainIDSpecified) {
            this.Invoke("RemoveDomainAddresses", new object[] {
                        domainID,
                        domainIDSpecified});
        }
        
        public System.IAsyncResult BeginRemoveDomainAddresses(long domainID, bool domainIDSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveDomainAddresses", new object[] {
                        domainID,
                        domainIDSpecified}, callback, asyncState);
        }
        
        public void EndRemoveDomainAddresses(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void RemoveDomainAddressesAsync(long domainID, bool domainIDSpecified) {
            this.RemoveDomainAddressesAsync(domainID, domainIDSpecified, null);
        }
        
        public void RemoveDomainAddressesAsync(long domainID, bool domainIDSpecified, object userState) {
            if ((this.RemoveDomainAddressesOperationCompleted == null)) {
                this.RemoveDomainAddressesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveDomainAddressesOperationCompleted);
            }
            this.InvokeAsync("RemoveDomainAddresses", new object[] {
                        domainID,
                        domainIDSpecified}, this.RemoveDomainAddressesOperationCompleted, userState);
        }
        
        private void OnRemoveDomainAddressesOperationCompleted(object arg) {
            if ((this.RemoveDomainAddressesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemoveDomainAddressesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IAddressManager/SetDomainAddressesStatus", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetDomainAddressesStatus(long domainID, [System.Xml.Serialization.XmlIgnoreAttribute()] bool domainIDSpecified, EntityStatus status, [System.Xml.Serialization.XmlIgnoreAttribute()] bool statusSpecified) {
            this.Invoke("SetDomainAddressesStatus", new object[] {
                        domainID,
                        domainIDSpecified,
                        status,
                        statusSpecified});
        }
        
        public System.IAsyncResult BeginSetDomainAddressesStatus(long domainID, bool domainIDSpecified, EntityStatus status, bool statusSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetDomainAddressesStatus", new object[] {
                        domainID,
                        domainIDSpecified,
                        status,
                        statusSpecified}, callback, asyncState);
        }
        
        public void EndSetDomainAddressesStatus(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void SetDomainAddressesStatusAsync(long domainID, bool domainIDSpecified, EntityStatus status, bool statusSpecified) {
            this.SetDomainAddressesStatusAsync(domainID, domainIDSpecified, status, statusSpecified, null);
        }
        
        public void SetDomainAddressesStatusAsync(long domainID, bool domainIDSpecified, EntityStatus status, bool statusSpecified, object userState) {
            if ((this.SetDomainAddressesStatusOperationCompleted == null)) {
                this.SetDomainAddressesStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetDomainAddressesStatusOperationCompleted);
            }
            this.InvokeAsync("SetDomainAddressesStatus", new object[] {
                        domainID,
                        domainIDSpecified,
                        status,
                        statusSpecified}, this.SetDomainAddressesStatusOperationCompleted, userState);
        }
        
        private void OnSetDomainAddressesStatusOperationCompleted(object arg) {
            if ((this.SetDomainAddressesStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetDomainAddressesStatusCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IAddressManager/GetAddressCount", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetAddressCount([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string domainName, out int GetAddressCountResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool GetAddressCountResultSpecified) {
            object[] results = this.Invoke("GetAddressCount", new object[] {
                        domainName});
            GetAddressCountResult = ((int)(results[0]));
            GetAddressCountResultSpecified = ((bool)(results[1]));
        }
        
        public System.IAsyncResult BeginGetAddressCount(string domainName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAddressCount", new object[] {
                        domainName}, callback, asyncState);
        }
        
        public void EndGetAddressCount(System.IAsyncResult asyncResult, out int GetAddressCountResult, out bool GetAddressCountResultSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            GetAddressCountResult = ((int)(results[0]));
            GetAddressCountResultSpecified = ((bool)(results[1]));
        }
        
        public void GetAddressCountAsync(string domainName) {
            this.GetAddressCountAsync(domainName, null);
        }
        
        public void GetAddressCountAsync(string domainName, object userState) {
            if ((this.GetAddressCountOperationCompleted == null)) {
                this.GetAddressCountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAddressCountOperationCompleted);
            }
            this.InvokeAsync("GetAddressCount", new object[] {
                        domainName}, this.GetAddressCountOperationCompleted, userState);
        }
        
        private void OnGetAddressCountOperationCompleted(object arg) {
            if ((this.GetAddressCountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAddressCountCompleted(this, new GetAddressCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IAddressManager/EnumerateDomainAddresses", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public Address[] EnumerateDomainAddresses([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string domainName, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string lastAddress, int maxResults, [System.Xml.Serialization.XmlIgnoreAttribute()] bool maxResultsSpecified) {
            object[] results = this.Invoke("EnumerateDomainAddresses", new object[] {
                        domainName,
                        lastAddress,
                        maxResults,
                        maxResultsSpecified});
            return ((Address[])(results[0]));
        }
        
        public System.IAsyncResult BeginEnumerateDomainAddresses(string domainName, string lastAddress, int maxResults, bool maxResultsSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("EnumerateDomainAddresses", new object[] {
                        domainName,
                        lastAddress,
                        maxResults,
                        maxResultsSpecified}, callback, asyncState);
        }
        
        public Address[] EndEnumerateDomainAddresses(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Address[])(results[0]));
        }
        
        public void EnumerateDomainAddressesAsync(string domainName, string lastAddress, int maxResults, bool maxResultsSpecified) {
            this.EnumerateDomainAddressesAsync(domainName, lastAddress, maxResults, maxResultsSpecified, null);
        }
        
        public void EnumerateDomainAddressesAsync(string domainName, string lastAddress, int maxResults, bool maxResultsSpecified, object userState) {
            if ((this.EnumerateDomainAddressesOperationCompleted == null)) {
                this.EnumerateDomainAddressesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEnumerateDomainAddressesOperationCompleted);
            }
            this.InvokeAsync("EnumerateDomainAddresses", new object[] {
                        domainName,
                        lastAddress,
                        maxResults,
                        maxResultsSpecified}, this.EnumerateDomainAddressesOperationCompleted, userState);
        }
        
        private void OnEnumerateDomainAddressesOperationCompleted(object arg) {
            if ((this.EnumerateDomainAddressesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EnumerateDomainAddressesCompleted(this, new EnumerateDomainAddressesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IAddressManager/EnumerateAddresses", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public Address[] EnumerateAddresses([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string lastAddress, int maxResults, [System.Xml.Serialization.XmlIgnoreAttribute()] bool maxResultsSpecified) {
            object[] results = this.Invoke("EnumerateAddresses", new object[] {
                        lastAddress,
                        maxResults,
                        maxResultsSpecified});
            return ((Address[])(results[0]));
        }
        
        public System.IAsyncResult BeginEnumerateAddresses(string lastAddress, int maxResults, bool maxResultsSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("EnumerateAddresses", new object[] {
                        lastAddress,
                        maxResults,
                        maxResultsSpecified}, callback, asyncState);
        }
        
        public Address[] EndEnumerateAddresses(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Address[])(results[0]));
        }
        
        public void EnumerateAddressesAsync(string lastAddress, int maxResults, bool maxResultsSpecified) {
            this.EnumerateAddressesAsync(lastAddress, maxResults, maxResultsSpecified, null);
        }
        
        public void EnumerateAddressesAsync(string lastAddress, int maxResults, bool maxResultsSpecified, object userState) {
            if ((this.EnumerateAddressesOperationCompleted == null)) {
                this.EnumerateAddressesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEnumerateAddressesOperationCompleted);
            }
            this.InvokeAsync("EnumerateAddresses", new object[] {
                        lastAddress,
                        maxResults,
                        maxResultsSpecified}, this.EnumerateAddressesOperationCompleted, userState);
        }
        
        private void OnEnumerateAddressesOperationCompleted(object arg) {
            if ((this.EnumerateAddressesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EnumerateAddressesCompleted(this, new EnumerateAddressesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}
