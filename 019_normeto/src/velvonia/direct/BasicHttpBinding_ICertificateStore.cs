#pragma warning disable 1591

namespace normeto.opti.direct {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BasicHttpBinding_ICertificateStore", Namespace="http://tempuri.org/")]
    public class BasicHttpBinding_ICertificateStore : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback AddCertificateOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddCertificatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCertificateOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCertificatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCertificatesForOwnerOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetCertificateStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetCertificateStatusForOwnerOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveCertificatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveCertificatesForOwnerOperationCompleted;
        
        private System.Threading.SendOrPostCallback EnumerateCertificatesOperationCompleted;

        public BasicHttpBinding_ICertificateStore() {
            this.Url = "http://config.example/ConfigService/CertificateService.svc/Certificates";
        }
        
        public event AddCertificateCompletedEventHandler AddCertificateCompleted;

        public event AddCertificatesCompletedEventHandler AddCertificatesCompleted;

        public event GetCertificateCompletedEventHandler GetCertificateCompleted;

        public event GetCertificatesCompletedEventHandler GetCertificatesCompleted;

        public event GetCertificatesForOwnerCompletedEventHandler GetCertificatesForOwnerCompleted;

        public event SetCertificateStatusCompletedEventHandler SetCertificateStatusCompleted;

        public event SetCertificateStatusForOwnerCompletedEventHandler SetCertificateStatusForOwnerCompleted;

        public event RemoveCertificatesCompletedEventHandler RemoveCertificatesCompleted;

        public event RemoveCertificatesForOwnerCompletedEventHandler RemoveCertificatesForOwnerCompleted;

        public event EnumerateCertificatesCompletedEventHandler EnumerateCertificatesCompleted;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/ICertificateStore/AddCertificate", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Certificate AddCertificate([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] Certificate certificate) {
            object[] results = this.Invoke("AddCertificate", new object[] {
                        certificate});
            return ((Certificate)(results[0]));
        }
        
        public System.IAsyncResult BeginAddCertificate(Certificate certificate, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddCertificate", new object[] {
                        certificate}, callback, asyncState);
        }
        
        public Certificate EndAddCertificate(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Certificate)(results[0]));
        }
        
        public void AddCertificateAsync(Certificate certificate) {
            this.AddCertificateAsync(certificate, null);
        }
        
        public void AddCertificateAsync(Certificate certificate, object userState) {
            if ((this.AddCertificateOperationCompleted == null)) {
                this.AddCertificateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddCertificateOperationCompleted);
            }
            this.InvokeAsync("AddCertificate", new object[] {
                        certificate}, this.AddCertificateOperationCompleted, userState);
        }
        
        private void OnAddCertificateOperationCompleted(object arg) {
            if ((this.AddCertificateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddCertificateCompleted(this, new AddCertificateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/ICertificateStore/AddCertificates", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddCertificates([System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] Certificate[] certificates) {
            this.Invoke("AddCertificates", new object[] {
                        certificates});
        }
        
        public System.IAsyncResult BeginAddCertificates(Certificate[] certificates, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddCertificates", new object[] {
                        certificates}, callback, asyncState);
        }
        
        public void EndAddCertificates(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void AddCertificatesAsync(Certificate[] certificates) {
            this.AddCertificatesAsync(certificates, null);
        }
        
        public void AddCertificatesAsync(Certificate[] certificates, object userState) {
            if ((this.AddCertificatesOperationCompleted == null)) {
                this.AddCertificatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddCertificatesOperationCompleted);
            }
            this.InvokeAsync("AddCertificates", new object[] {
                        certificates}, this.AddCertificatesOperationCompleted, userState);
        }
        
        private void OnAddCertificatesOperationCompleted(object arg) {
            if ((this.AddCertificatesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddCertificatesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/ICertificateStore/GetCertificate", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Certificate GetCertificate([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string owner, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string thumbprint, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] CertificateGetOptions options) {
            object[] results = this.Invoke("GetCertificate", new object[] {
                        owner,
                        thumbprint,
                        options});
            return ((Certificate)(results[0]));
        }
        
        public System.IAsyncResult BeginGetCertificate(string owner, string thumbprint, CertificateGetOptions options, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCertificate", new object[] {
                        owner,
                        thumbprint,
                        options}, callback, asyncState);
        }
        
        public Certificate EndGetCertificate(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Certificate)(results[0]));
        }
        
        public void GetCertificateAsync(string owner, string thumbprint, CertificateGetOptions options) {
            this.GetCertificateAsync(owner, thumbprint, options, null);
        }
        
        public void GetCertificateAsync(string owner, string thumbprint, CertificateGetOptions options, object userState) {
            if ((this.GetCertificateOperationCompleted == null)) {
                this.GetCertificateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCertificateOperationCompleted);
            }
            this.InvokeAsync("GetCertificate", new object[] {
                        owner,
                        thumbprint,
                        options}, this.GetCertificateOperationCompleted, userState);
        }
        
        private void OnGetCertificateOperationCompleted(object arg) {
            if ((this.GetCertificateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCertificateCompleted(this, new GetCertificateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/ICertificateStore/GetCertificates", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public Certificate[] GetCertificates([System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays", IsNullable=false)] long[] certificateIDs, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] CertificateGetOptions options) {
            object[] results = this.Invoke("GetCertificates", new object[] {
                        certificateIDs,
                        options});
            return ((Certificate[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetCertificates(long[] certificateIDs, CertificateGetOptions options, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCertificates", new object[] {
                        certificateIDs,
                        options}, callback, asyncState);
        }
        
        public Certificate[] EndGetCertificates(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Certificate[])(results[0]));
        }
        
        public void GetCertificatesAsync(long[] certificateIDs, CertificateGetOptions options) {
            this.GetCertificatesAsync(certificateIDs, options, null);
        }
        
        public void GetCertificatesAsync(long[] certificateIDs, CertificateGetOptions options, object userState) {
            if ((this.GetCertificatesOperationCompleted == null)) {
                this.GetCertificatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCertificatesOperationCompleted);
            }
            this.InvokeAsync("GetCertificates", new object[] {
                        certificateIDs,
                        options}, this.GetCertificatesOperationCompleted, userState);
        }
        
        private void OnGetCertificatesOperationCompleted(object arg) {
            if ((this.GetCertificatesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCertificatesCompleted(this, new GetCertificatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/ICertificateStore/GetCertificatesForOwner", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public Certificate[] GetCertificatesForOwner([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string owner, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] CertificateGetOptions options) {
            object[] results = this.Invoke("GetCertificatesForOwner", new object[] {
                        owner,
                        options});
            return ((Certificate[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetCertificatesForOwner(string owner, CertificateGetOptions options, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCertificatesForOwner", new object[] {
                        owner,
                        options}, callback, asyncState);
        }
        
        public Certificate[] EndGetCertificatesForOwner(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Certificate[])(results[0]));
        }
        
        public void GetCertificatesForOwnerAsync(string owner, CertificateGetOptions options) {
            this.GetCertificatesForOwnerAsync(owner, options, null);
        }
        
        public void GetCertificatesForOwnerAsync(string owner, CertificateGetOptions options, object userState) {
            if ((this.GetCertificatesForOwnerOperationCompleted == null)) {
                this.GetCertificatesForOwnerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCertificatesForOwnerOperationCompleted);
            }
            this.InvokeAsync("GetCertificatesForOwner", new object[] {
                        owner,
                        options}, this.GetCertificatesForOwnerOperationCompleted, userState);
        }
        
        private void OnGetCertificatesForOwnerOperationCompleted(object arg) {
            if ((this.GetCertificatesForOwnerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCertificatesForOwnerCompleted(this, new GetCertificatesForOwnerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/ICertificateStore/SetCertificateStatus", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetCertificateStatus([System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays", IsNullable=false)] long[] certificateIDs, EntityStatus status, [System.Xml.Serialization.XmlIgnoreAttribute()] bool statusSpecified) {
            this.Invoke("SetCertificateStatus", new object[] {
                        certificateIDs,
                        status,
                        statusSpecified});
        }
        
        public System.IAsyncResult BeginSetCertificateStatus(long[] certificateIDs, EntityStatus status, bool statusSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetCertificateStatus", new object[] {
                        certificateIDs,
                        status,
                        statusSpecified}, callback, asyncState);
        }
        
        public void EndSetCertificateStatus(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void SetCertificateStatusAsync(long[] certificateIDs, EntityStatus status, bool statusSpecified) {
            this.SetCertificateStatusAsync(certificateIDs, status, statusSpecified, null);
        }
        
        public void SetCertificateStatusAsync(long[] certificateIDs, EntityStatus status, bool statusSpecified, object userState) {
            if ((this.SetCertificateStatusOperationCompleted == null)) {
                this.SetCertificateStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetCertificateStatusOperationCompleted);
            }
            this.InvokeAsync("SetCertificateStatus", new object[] {
                        certificateIDs,
                        status,
                        statusSpecified}, this.SetCertificateStatusOperationCompleted, userState);
        }
        
        private void OnSetCertificateStatusOperationCompleted(object arg) {
            if ((this.SetCertificateStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetCertificateStatusCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/ICertificateStore/SetCertificateStatusForOwner", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetCertificateStatusForOwner([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string owner, EntityStatus status, [System.Xml.Serialization.XmlIgnoreAttribute()] bool statusSpecified) {
            this.Invoke("SetCertificateStatusForOwner", new object[] {
                        owner,
                        status,
                        statusSpecified});
        }
        
        public System.IAsyncResult BeginSetCertificateStatusForOwner(string owner, EntityStatus status, bool statusSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetCertificateStatusForOwner", new object[] {
                        owner,
                        status,
                        statusSpecified}, callback, asyncState);
        }
        
        public void EndSetCertificateStatusForOwner(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void SetCertificateStatusForOwnerAsync(string owner, EntityStatus status, bool statusSpecified) {
            this.SetCertificateStatusForOwnerAsync(owner, status, statusSpecified, null);
        }
        
        public void SetCertificateStatusForOwnerAsync(string owner, EntityStatus status, bool statusSpecified, object userState) {
            if ((this.SetCertificateStatusForOwnerOperationCompleted == null)) {
                this.SetCertificateStatusForOwnerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetCertificateStatusForOwnerOperationCompleted);
            }
            this.InvokeAsync("SetCertificateStatusForOwner", new object[] {
                        owner,
                        status,
                        statusSpecified}, this.SetCertificateStatusForOwnerOperationCompleted, userState);
        }
        
        private void OnSetCertificateStatusForOwnerOperationCompleted(object arg) {
            if ((this.SetCertificateStatusForOwnerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetCertificateStatusForOwnerCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/ICertificateStore/RemoveCertificates", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveCertificates([System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays", IsNullable=false)] long[] certificateIDs) {
            this.Invoke("RemoveCertificates", new object[] {
                        certificateIDs});
        }
        
        public System.IAsyncResult BeginRemoveCertificates(long[] certificateIDs, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveCertificates", new object[] {
                        certificateIDs}, callback, asyncState);
        }
        
        public void EndRemoveCertificates(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void RemoveCertificatesAsync(long[] certificateIDs) {
            this.RemoveCertificatesAsync(certificateIDs, null);
        }
        
        public void RemoveCertificatesAsync(long[] certificateIDs, object userState) {
            if ((this.RemoveCertificatesOperationCompleted == null)) {
                this.RemoveCertificatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveCertificatesOperationCompleted);
            }
            this.InvokeAsync("RemoveCertificates", new object[] {
                        certificateIDs}, this.RemoveCertificatesOperationCompleted, userState);
        }
        
        private void OnRemoveCertificatesOperationCompleted(object arg) {
            if ((this.RemoveCertificatesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemoveCertificatesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/ICertificateStore/RemoveCertificatesForOwner", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveCertificatesForOwner([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string owner) {
            this.Invoke("RemoveCertificatesForOwner", new object[] {
                        owner});
        }
        
        public System.IAsyncResult BeginRemoveCertificatesForOwner(string owner, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveCertificatesForOwner", new object[] {
                        owner}, callback, asyncState);
        }
        
        public void EndRemoveCertificatesForOwner(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void RemoveCertificatesForOwnerAsync(string owner) {
            this.RemoveCertificatesForOwnerAsync(owner, null);
        }
        
        public void RemoveCertificatesForOwnerAsync(string owner, object userState) {
            if ((this.RemoveCertificatesForOwnerOperationCompleted == null)) {
                this.RemoveCertificatesForOwnerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveCertificatesForOwnerOperationCompleted);
            }
            this.InvokeAsync("RemoveCertificatesForOwner", new object[] {
                        owner}, this.RemoveCertificatesForOwnerOperationCompleted, userState);
        }
        
        private void OnRemoveCertificatesForOwnerOperationCompleted(object arg) {
            if ((this.RemoveCertificatesForOwnerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemoveCertificatesForOwnerCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/ICertificateStore/EnumerateCertificates", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public Certificate[] EnumerateCertificates(long lastCertificateID, [System.Xml.Serialization.XmlIgnoreAttribute()] bool lastCertificateIDSpecified, int maxResults, [System.Xml.Serialization.XmlIgnoreAttribute()] bool maxResultsSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] CertificateGetOptions options) {
            object[] results = this.Invoke("EnumerateCertificates", new object[] {
                        lastCertificateID,
                        lastCertificateIDSpecified,
                        maxResults,
                        maxResultsSpecified,
                        options});
            return ((Certificate[])(results[0]));
        }
        
        public System.IAsyncResult BeginEnumerateCertificates(long lastCertificateID, bool lastCertificateIDSpecified, int maxResults, bool maxResultsSpecified, CertificateGetOptions options, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("EnumerateCertificates", new object[] {
                        lastCertificateID,
                        lastCertificateIDSpecified,
                        maxResults,
                        maxResultsSpecified,
                        options}, callback, asyncState);
        }
        
        public Certificate[] EndEnumerateCertificates(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Certificate[])(results[0]));
        }
        
        public void EnumerateCertificatesAsync(long lastCertificateID, bool lastCertificateIDSpecified, int maxResults, bool maxResultsSpecified, CertificateGetOptions options) {
            this.EnumerateCertificatesAsync(lastCertificateID, lastCertificateIDSpecified, maxResults, maxResultsSpecified, options, null);
        }
        
        public void EnumerateCertificatesAsync(long lastCertificateID, bool lastCertificateIDSpecified, int maxResults, bool maxResultsSpecified, CertificateGetOptions options, object userState) {
            if ((this.EnumerateCertificatesOperationCompleted == null)) {
                this.EnumerateCertificatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEnumerateCertificatesOperationCompleted);
            }
            this.InvokeAsync("EnumerateCertificates", new object[] {
                        lastCertificateID,
                        lastCertificateIDSpecified,
                        maxResults,
                        maxResultsSpecified,
                        options}, this.EnumerateCertificatesOperationCompleted, userState);
        }
        
        private void OnEnumerateCertificatesOperationCompleted(object arg) {
            if ((this.EnumerateCertificatesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EnumerateCertificatesCompleted(this, new EnumerateCertificatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}

#pragma warning restore 1591
