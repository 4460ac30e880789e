namespace normeto.opti.direct {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BasicHttpBinding_IBundleStore", Namespace="http://tempuri.org/")]
    public class BasicHttpBinding_IBundleStore : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback AddBundleOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddBundlesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBundleOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBundlesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBundlesForOwnerOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetIncomingBundlesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetOutgoingBundlesOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetBundleStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetBundleStatusForOwnerOperationCompleted;
        
        private System.Threading.SendOrPostCallback EnumerateBundlesOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveBundlesOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveBundlesForOwnerOperationCompleted;
        
        public BasicHttpBinding_IBundleStore() {
            this.Url = "http://config.vendor.example/ConfigService/CertificateService.svc/Bundles";
        }

        public event AddBundleCompletedEventHandler AddBundleCompleted;

        public event AddBundlesCompletedEventHandler AddBundlesCompleted;

        public event GetBundleCompletedEventHandler GetBundleCompleted;

        public event GetBundlesCompletedEventHandler GetBundlesCompleted;

        public event GetBundlesForOwnerCompletedEventHandler GetBundlesForOwnerCompleted;

        public event GetIncomingBundlesCompletedEventHandler GetIncomingBundlesCompleted;

        public event GetOutgoingBundlesCompletedEventHandler GetOutgoingBundlesCompleted;

        public event SetBundleStatusCompletedEventHandler SetBundleStatusCompleted;

        public event SetBundleStatusForOwnerCompletedEventHandler SetBundleStatusForOwnerCompleted;

        public event EnumerateBundlesCompletedEventHandler EnumerateBundlesCompleted;

        public event RemoveBundlesCompletedEventHandler RemoveBundlesCompleted;

        public event RemoveBundlesForOwnerCompletedEventHandler RemoveBundlesForOwnerCompleted;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IBundleStore/AddBundle", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Bundle AddBundle([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] Bundle bundle) {
            object[] results = this.Invoke("AddBundle", new object[] {
                        bundle});
            return ((Bundle)(results[0]));
        }
        
        public System.IAsyncResult BeginAddBundle(Bundle bundle, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddBundle", new object[] {
                        bundle}, callback, asyncState);
        }
        
        public Bundle EndAddBundle(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Bundle)(results[0]));
        }
        
        public void AddBundleAsync(Bundle bundle) {
            this.AddBundleAsync(bundle, null);
        }
        
        public void AddBundleAsync(Bundle bundle, object userState) {
            if ((this.AddBundleOperationCompleted == null)) {
                this.AddBundleOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddBundleOperationCompleted);
            }
            this.InvokeAsync("AddBundle", new object[] {
                        bundle}, this.AddBundleOperationCompleted, userState);
        }
        
        private void OnAddBundleOperationCompleted(object arg) {
            if ((this.AddBundleCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddBundleCompleted(this, new AddBundleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IBundleStore/AddBundles", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddBundles([System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] Bundle[] bundles) {
            this.Invoke("AddBundles", new object[] {
                        bundles});
        }
        
        public System.IAsyncResult BeginAddBundles(Bundle[] bundles, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddBundles", new object[] {
                        bundles}, callback, asyncState);
        }
        
        public void EndAddBundles(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void AddBundlesAsync(Bundle[] bundles) {
            this.AddBundlesAsync(bundles, null);
        }
        
        public void AddBundlesAsync(Bundle[] bundles, object userState) {
            if ((this.AddBundlesOperationCompleted == null)) {
                this.AddBundlesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddBundlesOperationCompleted);
            }
            this.InvokeAsync("AddBundles", new object[] {
                        bundles}, this.AddBundlesOperationCompleted, userState);
        }
        
        private void OnAddBundlesOperationCompleted(object arg) {
            if ((this.AddBundlesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddBundlesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IBundleStore/GetBundle", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Bundle GetBundle(long bundleId, [System.Xml.Serialization.XmlIgnoreAttribute()] bool bundleIdSpecified) {
            object[] results = this.Invoke("GetBundle", new object[] {
                        bundleId,
                        bundleIdSpecified});
            return ((Bundle)(results[0]));
        }
        
        public System.IAsyncResult BeginGetBundle(long bundleId, bool bundleIdSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetBundle", new object[] {
                        bundleId,
                        bundleIdSpecified}, callback, asyncState);
        }
        
        public Bundle EndGetBundle(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Bundle)(results[0]));
        }
        
        public void GetBundleAsync(long bundleId, bool bundleIdSpecified) {
            this.GetBundleAsync(bundleId, bundleIdSpecified, null);
        }
        
        public void GetBundleAsync(long bundleId, bool bundleIdSpecified, object userState) {
            if ((this.GetBundleOperationCompleted == null)) {
                this.GetBundleOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBundleOperationCompleted);
            }
            this.InvokeAsync("GetBundle", new object[] {
                        bundleId,
                        bundleIdSpecified}, this.GetBundleOperationCompleted, userState);
        }
        
        private void OnGetBundleOperationCompleted(object arg) {
            if ((this.GetBundleCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetBundleCompleted(this, new GetBundleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IBundleStore/GetBundles", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public Bundle[] GetBundles([System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays", IsNullable=false)] [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] long[] bundleIDs) {
            object[] results = this.Invoke("GetBundles", new object[] {
                        bundleIDs});
            return ((Bundle[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetBundles(long[] bundleIDs, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetBundles", new object[] {
                        bundleIDs}, callback, asyncState);
        }
        
        public Bundle[] EndGetBundles(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Bundle[])(results[0]));
        }
        
        public void GetBundlesAsync(long[] bundleIDs) {
            this.GetBundlesAsync(bundleIDs, null);
        }
        
        public void GetBundlesAsync(long[] bundleIDs, object userState) {
            if ((this.GetBundlesOperationCompleted == null)) {
                this.GetBundlesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBundlesOperationCompleted);
            }
            this.InvokeAsync("GetBundles", new object[] {
                        bundleIDs}, this.GetBundlesOperationCompleted, userState);
        }
        
        private void OnGetBundlesOperationCompleted(object arg) {
            if ((this.GetBundlesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetBundlesCompleted(this, new GetBundlesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IBundleStore/GetBundlesForOwner", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public Bundle[] GetBundlesForOwner([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string owner) {
            object[] results = this.Invoke("GetBundlesForOwner", new object[] {
                        owner});
            return ((Bundle[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetBundlesForOwner(string owner, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetBundlesForOwner", new object[] {
                        owner}, callback, asyncState);
        }
        
        public Bundle[] EndGetBundlesForOwner(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Bundle[])(results[0]));
        }
        
        public void GetBundlesForOwnerAsync(string owner) {
            this.GetBundlesForOwnerAsync(owner, null);
        }
        
        public void GetBundlesForOwnerAsync(string owner, object userState) {
            if ((this.GetBundlesForOwnerOperationCompleted == null)) {
                this.GetBundlesForOwnerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBundlesForOwnerOperationCompleted);
            }
            this.InvokeAsync("GetBundlesForOwner", new object[] {
                        owner}, this.GetBundlesForOwnerOperationCompleted, userState);
        }
        
        private void OnGetBundlesForOwnerOperationCompleted(object arg) {
            if ((this.GetBundlesForOwnerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetBundlesForOwnerCompleted(this, new GetBundlesForOwnerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IBundleStore/GetIncomingBundles", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public Bundle[] GetIncomingBundles([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string owner, EntityStatus status, [System.Xml.Serialization.XmlIgnoreAttribute()] bool statusSpecified) {
            object[] results = this.Invoke("GetIncomingBundles", new object[] {
                        owner,
                        status,
                        statusSpecified});
            return ((Bundle[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetIncomingBundles(string owner, EntityStatus status, bool statusSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetIncomingBundles", new object[] {
                        owner,
                        status,
                        statusSpecified}, callback, asyncState);
        }
        
        public Bundle[] EndGetIncomingBundles(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Bundle[])(results[0]));
        }
        
        public void GetIncomingBundlesAsync(string owner, EntityStatus status, bool statusSpecified) {
            this.GetIncomingBundlesAsync(owner, status, statusSpecified, null);
        }
        
        public void GetIncomingBundlesAsync(string owner, EntityStatus status, bool statusSpecified, object userState) {
            if ((this.GetIncomingBundlesOperationCompleted == null)) {
                this.GetIncomingBundlesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetIncomingBundlesOperationCompleted);
            }
            this.InvokeAsync("GetIncomingBundles", new object[] {
                        owner,
                        status,
                        statusSpecified}, this.GetIncomingBundlesOperationCompleted, userState);
        }
        
        private void OnGetIncomingBundlesOperationCompleted(object arg) {
            if ((this.GetIncomingBundlesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetIncomingBundlesCompleted(this, new GetIncomingBundlesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IBundleStore/GetOutgoingBundles", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public Bundle[] GetOutgoingBundles([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string owner, EntityStatus status, [System.Xml.Serialization.XmlIgnoreAttribute()] bool statusSpecified) {
            object[] results = this.Invoke("GetOutgoingBundles", new object[] {
                        owner,
                        status,
                        statusSpecified});
            return ((Bundle[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetOutgoingBundles(string owner, EntityStatus status, bool statusSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetOutgoingBundles", new object[] {
                        owner,
                        status,
                        statusSpecified}, callback, asyncState);
        }
        
        public Bundle[] EndGetOutgoingBundles(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Bundle[])(results[0]));
        }
        
        public void GetOutgoingBundlesAsync(string owner, EntityStatus status, bool statusSpecified) {
            this.GetOutgoingBundlesAsync(owner, status, statusSpecified, null);
        }
        
        public void GetOutgoingBundlesAsync(string owner, EntityStatus status, bool statusSpecified, object userState) {
            if ((this.GetOutgoingBundlesOperationCompleted == null)) {
                this.GetOutgoingBundlesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetOutgoingBundlesOperationCompleted);
            }
            this.InvokeAsync("GetOutgoingBundles", new object[] {
                        owner,
                        status,
                        statusSpecified}, this.GetOutgoingBundlesOperationCompleted, userState);
        }
        
        private void OnGetOutgoingBundlesOperationCompleted(object arg) {
            if ((this.GetOutgoingBundlesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetOutgoingBundlesCompleted(this, new GetOutgoingBundlesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IBundleStore/SetBundleStatus", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetBundleStatus([System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays", IsNullable=false)] [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] long[] bundleIDs, EntityStatus status, [System.Xml.Serialization.XmlIgnoreAttribute()] bool statusSpecified) {
            this.Invoke("SetBundleStatus", new object[] {
                        bundleIDs,
                        status,
                        statusSpecified});
        }
        
        public System.IAsyncResult BeginSetBundleStatus(long[] bundleIDs, EntityStatus status, bool statusSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetBundleStatus", new object[] {
                        bundleIDs,
                        status,
                        statusSpecified}, callback, asyncState);
        }
        
        public void EndSetBundleStatus(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void SetBundleStatusAsync(long[] bundleIDs, EntityStatus status, bool statusSpecified) {
            this.SetBundleStatusAsync(bundleIDs, status, statusSpecified, null);
        }
        
        public void SetBundleStatusAsync(long[] bundleIDs, EntityStatus status, bool statusSpecified, object userState) {
            if ((this.SetBundleStatusOperationCompleted == null)) {
                this.SetBundleStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetBundleStatusOperationCompleted);
            }
            this.InvokeAsync("SetBundleStatus", new object[] {
                        bundleIDs,
                        status,
                        statusSpecified}, this.SetBundleStatusOperationCompleted, userState);
        }
        
        private void OnSetBundleStatusOperationCompleted(object arg) {
            if ((this.SetBundleStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetBundleStatusCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IBundleStore/SetBundleStatusForOwner", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetBundleStatusForOwner([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string owner, EntityStatus status, [System.Xml.Serialization.XmlIgnoreAttribute()] bool statusSpecified) {
            this.Invoke("SetBundleStatusForOwner", new object[] {
                        owner,
                        status,
                        statusSpecified});
        }
        
        public System.IAsyncResult BeginSetBundleStatusForOwner(string owner, EntityStatus status, bool statusSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetBundleStatusForOwner", new object[] {
                        owner,
                        status,
                        statusSpecified}, callback, asyncState);
        }
        
        public void EndSetBundleStatusForOwner(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void SetBundleStatusForOwnerAsync(string owner, EntityStatus status, bool statusSpecified) {
            this.SetBundleStatusForOwnerAsync(owner, status, statusSpecified, null);
        }
        
        public void SetBundleStatusForOwnerAsync(string owner, EntityStatus status, bool statusSpecified, object userState) {
            if ((this.SetBundleStatusForOwnerOperationCompleted == null)) {
                this.SetBundleStatusForOwnerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetBundleStatusForOwnerOperationCompleted);
            }
            this.InvokeAsync("SetBundleStatusForOwner", new object[] {
                        owner,
                        status,
                        statusSpecified}, this.SetBundleStatusForOwnerOperationCompleted, userState);
        }
        
        private void OnSetBundleStatusForOwnerOperationCompleted(object arg) {
            if ((this.SetBundleStatusForOwnerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetBundleStatusForOwnerCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IBundleStore/EnumerateBundles", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public Bundle[] EnumerateBundles(long lastBundleID, [System.Xml.Serialization.XmlIgnoreAttribute()] bool lastBundleIDSpecified, int maxResults, [System.Xml.Serialization.XmlIgnoreAttribute()] bool maxResultsSpecified) {
            object[] results = this.Invoke("EnumerateBundles", new object[] {
                        lastBundleID,
                        lastBundleIDSpecified,
                        maxResults,
                        maxResultsSpecified});
            return ((Bundle[])(results[0]));
        }
        
        public System.IAsyncResult BeginEnumerateBundles(long lastBundleID, bool lastBundleIDSpecified, int maxResults, bool maxResultsSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("EnumerateBundles", new object[] {
                        lastBundleID,
                        lastBundleIDSpecified,
                        maxResults,
                        maxResultsSpecified}, callback, asyncState);
        }
        
        public Bundle[] EndEnumerateBundles(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Bundle[])(results[0]));
        }
        
        public void EnumerateBundlesAsync(long lastBundleID, bool lastBundleIDSpecified, int maxResults, bool maxResultsSpecified) {
            this.EnumerateBundlesAsync(lastBundleID, lastBundleIDSpecified, maxResults, maxResultsSpecified, null);
        }
        
        public void EnumerateBundlesAsync(long lastBundleID, bool lastBundleIDSpecified, int maxResults, bool maxResultsSpecified, object userState) {
            if ((this.EnumerateBundlesOperationCompleted == null)) {
                this.EnumerateBundlesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEnumerateBundlesOperationCompleted);
            }
            this.InvokeAsync("EnumerateBundles", new object[] {
                        lastBundleID,
                        lastBundleIDSpecified,
                        maxResults,
                        maxResultsSpecified}, this.EnumerateBundlesOperationCompleted, userState);
        }
        
        private void OnEnumerateBundlesOperationCompleted(object arg) {
            if ((this.EnumerateBundlesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EnumerateBundlesCompleted(this, new EnumerateBundlesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IBundleStore/RemoveBundles", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveBundles([System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays", IsNullable=false)] [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] long[] bundleIDs) {
            this.Invoke("RemoveBundles", new object[] {
                        bundleIDs});
        }
        
        public System.IAsyncResult BeginRemoveBundles(long[] bundleIDs, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveBundles", new object[] {
                        bundleIDs}, callback, asyncState);
        }
        
        public void EndRemoveBundles(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void RemoveBundlesAsync(long[] bundleIDs) {
            this.RemoveBundlesAsync(bundleIDs, null);
        }
        
        public void RemoveBundlesAsync(long[] bundleIDs, object userState) {
            if ((this.RemoveBundlesOperationCompleted == null)) {
                this.RemoveBundlesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveBundlesOperationCompleted);
            }
            this.InvokeAsync("RemoveBundles", new object[] {
                        bundleIDs}, this.RemoveBundlesOperationCompleted, userState);
        }
        
        private void OnRemoveBundlesOperationCompleted(object arg) {
            if ((this.RemoveBundlesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemoveBundlesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IBundleStore/RemoveBundlesForOwner", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveBundlesForOwner([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string owner) {
            this.Invoke("RemoveBundlesForOwner", new object[] {
                        owner});
        }
        
        public System.IAsyncResult BeginRemoveBundlesForOwner(string owner, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveBundlesForOwner", new object[] {
                        owner}, callback, asyncState);
        }
        
        public void EndRemoveBundlesForOwner(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void RemoveBundlesForOwnerAsync(string owner) {
            this.RemoveBundlesForOwnerAsync(owner, null);
        }
        
        public void RemoveBundlesForOwnerAsync(string owner, object userState) {
            if ((this.RemoveBundlesForOwnerOperationCompleted == null)) {
                this.RemoveBundlesForOwnerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveBundlesForOwnerOperationCompleted);
            }
            this.InvokeAsync("RemoveBundlesForOwner", new object[] {
                        owner}, this.RemoveBundlesForOwnerOperationCompleted, userState);
        }
        
        private void OnRemoveBundlesForOwnerOperationCompleted(object arg) {
            if ((this.RemoveBundlesForOwnerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemoveBundlesForOwnerCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}
