using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace normeto.opti.direct {

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
[System.Web.Services.WebServiceBindingAttribute(Name="BasicHttpBinding_IAnchorStore", Namespace="http://tempuri.org/")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class BasicHttpBinding_IAnchorStore : System.Web.Services.Protocols.SoapHttpClientProtocol {
    
    private System.Threading.SendOrPostCallback AddAnchorOperationCompleted;
    
    private System.Threading.SendOrPostCallback AddAnchorsOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetAnchorOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetAnchorsOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetAnchorsForOwnerOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetIncomingAnchorsOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetOutgoingAnchorsOperationCompleted;
    
    private System.Threading.SendOrPostCallback SetAnchorStatusOperationCompleted;
    
    private System.Threading.SendOrPostCallback SetAnchorStatusForOwnerOperationCompleted;
    
    private System.Threading.SendOrPostCallback EnumerateAnchorsOperationCompleted;
    
    private System.Threading.SendOrPostCallback RemoveAnchorsOperationCompleted;
    
    private System.Threading.SendOrPostCallback RemoveAnchorsForOwnerOperationCompleted;
    
    public BasicHttpBinding_IAnchorStore() {
        this.Url = "http://users.config-host.example/ConfigService/CertificateService.svc/Anchors";
    }
    
    public event AddAnchorCompletedEventHandler AddAnchorCompleted;
    
    public event AddAnchorsCompletedEventHandler AddAnchorsCompleted;
    
    public event GetAnchorCompletedEventHandler GetAnchorCompleted;
    
    public event GetAnchorsCompletedEventHandler GetAnchorsCompleted;
    
    public event GetAnchorsForOwnerCompletedEventHandler GetAnchorsForOwnerCompleted;
    
    public event GetIncomingAnchorsCompletedEventHandler GetIncomingAnchorsCompleted;
    
    public event GetOutgoingAnchorsCompletedEventHandler GetOutgoingAnchorsCompleted;
    
    public event SetAnchorStatusCompletedEventHandler SetAnchorStatusCompleted;
    
    public event SetAnchorStatusForOwnerCompletedEventHandler SetAnchorStatusForOwnerCompleted;
    
    public event EnumerateAnchorsCompletedEventHandler EnumerateAnchorsCompleted;
    
    public event RemoveAnchorsCompletedEventHandler RemoveAnchorsCompleted;
    
    public event RemoveAnchorsForOwnerCompletedEventHandler RemoveAnchorsForOwnerCompleted;
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IAnchorStore/AddAnchor", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public Anchor AddAnchor([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] Anchor anchor) {
        object[] results = this.Invoke("AddAnchor", new object[] {
                    anchor});
        return ((Anchor)(results[0]));
    }
    
    public System.IAsyncResult BeginAddAnchor(Anchor anchor, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("AddAnchor", new object[] {
                    anchor}, callback, asyncState);
    }
    
    public Anchor EndAddAnchor(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((Anchor)(results[0]));
    }
    
    public void AddAnchorAsync(Anchor anchor) {
        this.AddAnchorAsync(anchor, null);
    }
    
    public void AddAnchorAsync(Anchor anchor, object userState) {
        if ((this.AddAnchorOperationCompleted == null)) {
            this.AddAnchorOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddAnchorOperationCompleted);
        }
        this.InvokeAsync("AddAnchor", new object[] {
                    anchor}, this.AddAnchorOperationCompleted, userState);
    }
    
    private void OnAddAnchorOperationCompleted(object arg) {
        if ((this.AddAnchorCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.AddAnchorCompleted(this, new AddAnchorCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IAnchorStore/AddAnchors", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public void AddAnchors([System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] Anchor[] anchors) {
        this.Invoke("AddAnchors", new object[] {
                    anchors});
    }
    
    public System.IAsyncResult BeginAddAnchors(Anchor[] anchors, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("AddAnchors", new object[] {
                    anchors}, callback, asyncState);
    }
    
    public void EndAddAnchors(System.IAsyncResult asyncResult) {
        this.EndInvoke(asyncResult);
    }
    
    public void AddAnchorsAsync(Anchor[] anchors) {
        this.AddAnchorsAsync(anchors, null);
    }
    
    public void AddAnchorsAsync(Anchor[] anchors, object userState) {
        if ((this.AddAnchorsOperationCompleted == null)) {
            this.AddAnchorsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddAnchorsOperationCompleted);
        }
        this.InvokeAsync("AddAnchors", new object[] {
                    anchors}, this.AddAnchorsOperationCompleted, userState);
    }
    
    private void OnAddAnchorsOperationCompleted(object arg) {
        if ((this.AddAnchorsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.AddAnchorsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IAnchorStore/GetAnchor", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public Anchor GetAnchor([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string owner, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string thumbprint, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] CertificateGetOptions options) {
        object[] results = this.Invoke("GetAnchor", new object[] {
                    owner,
                    thumbprint,
                    options});
        return ((Anchor)(results[0]));
    }
    
    public System.IAsyncResult BeginGetAnchor(string owner, string thumbprint, CertificateGetOptions options, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("GetAnchor", new object[] {
                    owner,
                    thumbprint,
                    options}, callback, asyncState);
    }
    
    public Anchor EndGetAnchor(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((Anchor)(results[0]));
    }
    
    public void GetAnchorAsync(string owner, string thumbprint, CertificateGetOptions options) {
        this.GetAnchorAsync(owner, thumbprint, options, null);
    }
    
    public void GetAnchorAsync(string owner, string thumbprint, CertificateGetOptions options, object userState) {
        if ((this.GetAnchorOperationCompleted == null)) {
            this.GetAnchorOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAnchorOperationCompleted);
        }
        this.InvokeAsync("GetAnchor", new object[] {
                    owner,
                    thumbprint,
                    options}, this.GetAnchorOperationCompleted, userState);
    }
    
    private void OnGetAnchorOperationCompleted(object arg) {
        if ((this.GetAnchorCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.GetAnchorCompleted(this, new GetAnchorCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IAnchorStore/GetAnchors", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
    public Anchor[] GetAnchors([System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays", IsNullable=false)] [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] long[] anchorIDs, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] CertificateGetOptions options) {
        object[] results = this.Invoke("GetAnchors", new object[] {
                    anchorIDs,
                    options});
        return ((Anchor[])(results[0]));
    }
    
    public System.IAsyncResult BeginGetAnchors(long[] anchorIDs, CertificateGetOptions options, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("GetAnchors", new object[] {
                    anchorIDs,
                    options}, callback, asyncState);
    }
    
    public Anchor[] EndGetAnchors(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((Anchor[])(results[0]));
    }
    
    public void GetAnchorsAsync(long[] anchorIDs, CertificateGetOptions options) {
        this.GetAnchorsAsync(anchorIDs, options, null);
    }
    
    public void GetAnchorsAsync(long[] anchorIDs, CertificateGetOptions options, object userState) {
        if ((this.GetAnchorsOperationCompleted == null)) {
            this.GetAnchorsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAnchorsOperationCompleted);
        }
        this.InvokeAsync("GetAnchors", new object[] {
                    anchorIDs,
                    options}, this.GetAnchorsOperationCompleted, userState);
    }
    
    private void OnGetAnchorsOperationCompleted(object arg) {
        if ((this.GetAnchorsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.GetAnchorsCompleted(this, new GetAnchorsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IAnchorStore/GetAnchorsForOwner", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
    public Anchor[] GetAnchorsForOwner([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string owner, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] CertificateGetOptions options) {
        object[] results = this.Invoke("GetAnchorsForOwner", new object[] {
                    owner,
                    options});
        return ((Anchor[])(results[0]));
    }
    
    public System.IAsyncResult BeginGetAnchorsForOwner(string owner, CertificateGetOptions options, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("GetAnchorsForOwner", new object[] {
                    owner,
                    options}, callback, asyncState);
    }
    
    public Anchor[] EndGetAnchorsForOwner(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((Anchor[])(results[0]));
    }
    
    public void GetAnchorsForOwnerAsync(string owner, CertificateGetOptions options) {
        this.GetAnchorsForOwnerAsync(owner, options, null);
    }
    
    public void GetAnchorsForOwnerAsync(string owner, CertificateGetOptions options, object userState) {
        if ((this.GetAnchorsForOwnerOperationCompleted == null)) {
            this.GetAnchorsForOwnerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAnchorsForOwnerOperationCompleted);
        }
        this.InvokeAsync("GetAnchorsForOwner", new object[] {
                    owner,
                    options}, this.GetAnchorsForOwnerOperationCompleted, userState);
    }
    
    private void OnGetAnchorsForOwnerOperationCompleted(object arg) {
        if ((this.GetAnchorsForOwnerCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.GetAnchorsForOwnerCompleted(this, new GetAnchorsForOwnerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IAnchorStore/GetIncomingAnchors", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
    public Anchor[] GetIncomingAnchors([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string owner, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] CertificateGetOptions options) {
        object[] results = this.Invoke("GetIncomingAnchors", new object[] {
                    owner,
                    options});
        return ((Anchor[])(results[0]));
    }
    
    public System.IAsyncResult BeginGetIncomingAnchors(string owner, CertificateGetOptions options, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("GetIncomingAnchors", new object[] {
                    owner,
                    options}, callback, asyncState);
    }
    
    public Anchor[] EndGetIncomingAnchors(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((Anchor[])(results[0]));
    }
    
    public void GetIncomingAnchorsAsync(string owner, CertificateGetOptions options) {
        this.GetIncomingAnchorsAsync(owner, options, null);
    }
    
    public void GetIncomingAnchorsAsync(string owner, CertificateGetOptions options, object userState) {
        if ((this.GetIncomingAnchorsOperationCompleted == null)) {
            this.GetIncomingAnchorsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetIncomingAnchorsOperationCompleted);
        }
        this.InvokeAsync("GetIncomingAnchors", new object[] {
                    owner,
                    options}, this.GetIncomingAnchorsOperationCompleted, userState);
    }
    
    private void OnGetIncomingAnchorsOperationCompleted(object arg) {
        if ((this.GetIncomingAnchorsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.GetIncomingAnchorsCompleted(this, new GetIncomingAnchorsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IAnchorStore/GetOutgoingAnchors", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
    public Anchor[] GetOutgoingAnchors([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string owner, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] CertificateGetOptions options) {
        object[] results = this.Invoke("GetOutgoingAnchors", new object[] {
                    owner,
                    options});
        return ((Anchor[])(results[0]));
    }
    
    public System.IAsyncResult BeginGetOutgoingAnchors(string owner, CertificateGetOptions options, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("GetOutgoingAnchors", new object[] {
                    owner,
                    options}, callback, asyncState);
    }
    
    public Anchor[] EndGetOutgoingAnchors(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((Anchor[])(results[0]));
    }
    
    public void GetOutgoingAnchorsAsync(string owner, CertificateGetOptions options) {
        this.GetOutgoingAnchorsAsync(owner, options, null);
    }
    
    public void GetOutgoingAnchorsAsync(string owner, CertificateGetOptions options, object userState) {
        if ((this.GetOutgoingAnchorsOperationCompleted == null)) {
            this.GetOutgoingAnchorsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetOutgoingAnchorsOperationCompleted);
        }
        this.InvokeAsync("GetOutgoingAnchors", new object[] {
                    owner,
                    options}, this.GetOutgoingAnchorsOperationCompleted, userState);
    }
    
    private void OnGetOutgoingAnchorsOperationCompleted(object arg) {
        if ((this.GetOutgoingAnchorsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.GetOutgoingAnchorsCompleted(this, new GetOutgoingAnchorsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IAnchorStore/SetAnchorStatus", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public void SetAnchorStatus([System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays", IsNullable=false)] [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] long[] anchorIDs, EntityStatus status, [System.Xml.Serialization.XmlIgnoreAttribute()] bool statusSpecified) {
        this.Invoke("SetAnchorStatus", new object[] {
                    anchorIDs,
                    status,
                    statusSpecified});
    }
    
    public System.IAsyncResult BeginSetAnchorStatus(long[] anchorIDs, EntityStatus status, bool statusSpecified, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("SetAnchorStatus", new object[] {
                    anchorIDs,
                    status,
                    statusSpecified}, callback, asyncState);
    }
    
    public void EndSetAnchorStatus(System.IAsyncResult asyncResult) {
        this.EndInvoke(asyncResult);
    }
    
    public void SetAnchorStatusAsync(long[] anchorIDs, EntityStatus status, bool statusSpecified) {
        this.SetAnchorStatusAsync(anchorIDs, status, statusSpecified, null);
    }
    
    public void SetAnchorStatusAsync(long[] anchorIDs, EntityStatus status, bool statusSpecified, object userState) {
        if ((this.SetAnchorStatusOperationCompleted == null)) {
            this.SetAnchorStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetAnchorStatusOperationCompleted);
        }
        this.InvokeAsync("SetAnchorStatus", new object[] {
                    anchorIDs,
                    status,
                    statusSpecified}, this.SetAnchorStatusOperationCompleted, userState);
    }
    
    private void OnSetAnchorStatusOperationCompleted(object arg) {
        if ((this.SetAnchorStatusCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.SetAnchorStatusCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IAnchorStore/SetAnchorStatusForOwner", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public void SetAnchorStatusForOwner([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string owner, EntityStatus status, [System.Xml.Serialization.XmlIgnoreAttribute()] bool statusSpecified) {
        this.Invoke("SetAnchorStatusForOwner", new object[] {
                    owner,
                    status,
                    statusSpecified});
    }
    
    public System.IAsyncResult BeginSetAnchorStatusForOwner(string owner, EntityStatus status, bool statusSpecified, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("SetAnchorStatusForOwner", new object[] {
                    owner,
                    status,
                    statusSpecified}, callback, asyncState);
    }
    
    public void EndSetAnchorStatusForOwner(System.IAsyncResult asyncResult) {
        this.EndInvoke(asyncResult);
    }
    
    public void SetAnchorStatusForOwnerAsync(string owner, EntityStatus status, bool statusSpecified) {
        this.SetAnchorStatusForOwnerAsync(owner, status, statusSpecified, null);
    }
    
    public void SetAnchorStatusForOwnerAsync(string owner, EntityStatus status, bool statusSpecified, object userState) {
        if ((this.SetAnchorStatusForOwnerOperationCompleted == null)) {
            this.SetAnchorStatusForOwnerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetAnchorStatusForOwnerOperationCompleted);
        }
        this.InvokeAsync("SetAnchorStatusForOwner", new object[] {
                    owner,
                    status,
                    statusSpecified}, this.SetAnchorStatusForOwnerOperationCompleted, userState);
    }
    
    private void OnSetAnchorStatusForOwnerOperationCompleted(object arg) {
        if ((this.SetAnchorStatusForOwnerCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.SetAnchorStatusForOwnerCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IAnchorStore/EnumerateAnchors", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
    public Anchor[] EnumerateAnchors(long lastAnchorID, [System.Xml.Serialization.XmlIgnoreAttribute()] bool lastAnchorIDSpecified, int maxResults, [System.Xml.Serialization.XmlIgnoreAttribute()] bool maxResultsSpecified, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] CertificateGetOptions options) {
        object[] results = this.Invoke("EnumerateAnchors", new object[] {
                    lastAnchorID,
                    lastAnchorIDSpecified,
                    maxResults,
                    maxResultsSpecified,
                    options});
        return ((Anchor[])(results[0]));
    }
    
    public System.IAsyncResult BeginEnumerateAnchors(long lastAnchorID, bool lastAnchorIDSpecified, int maxResults, bool maxResultsSpecified, CertificateGetOptions options, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("EnumerateAnchors", new object[] {
                    lastAnchorID,
                    lastAnchorIDSpecified,
                    maxResults,
                    maxResultsSpecified,
                    options}, callback, asyncState);
    }
    
    public Anchor[] EndEnumerateAnchors(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((Anchor[])(results[0]));
    }
    
    public void EnumerateAnchorsAsync(long lastAnchorID, bool lastAnchorIDSpecified, int maxResults, bool maxResultsSpecified, CertificateGetOptions options) {
        this.EnumerateAnchorsAsync(lastAnchorID, lastAnchorIDSpecified, maxResults, maxResultsSpecified, options, null);
    }
    
    public void EnumerateAnchorsAsync(long lastAnchorID, bool lastAnchorIDSpecified, int maxResults, bool maxResultsSpecified, CertificateGetOptions options, object userState) {
        if ((this.EnumerateAnchorsOperationCompleted == null)) {
            this.EnumerateAnchorsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEnumerateAnchorsOperationCompleted);
        }
        this.InvokeAsync("EnumerateAnchors", new object[] {
                    lastAnchorID,
                    lastAnchorIDSpecified,
                    maxResults,
                    maxResultsSpecified,
                    options}, this.EnumerateAnchorsOperationCompleted, userState);
    }
    
    private void OnEnumerateAnchorsOperationCompleted(object arg) {
        if ((this.EnumerateAnchorsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.EnumerateAnchorsCompleted(this, new EnumerateAnchorsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IAnchorStore/RemoveAnchors", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public void RemoveAnchors([System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays", IsNullable=false)] [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] long[] anchorIDs) {
        this.Invoke("RemoveAnchors", new object[] {
                    anchorIDs});
    }
    
    public System.IAsyncResult BeginRemoveAnchors(long[] anchorIDs, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("RemoveAnchors", new object[] {
                    anchorIDs}, callback, asyncState);
    }
    
    public void EndRemoveAnchors(System.IAsyncResult asyncResult) {
        this.EndInvoke(asyncResult);
    }
    
    public void RemoveAnchorsAsync(long[] anchorIDs) {
        this.RemoveAnchorsAsync(anchorIDs, null);
    }
    
    public void RemoveAnchorsAsync(long[] anchorIDs, object userState) {
        if ((this.RemoveAnchorsOperationCompleted == null)) {
            this.RemoveAnchorsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveAnchorsOperationCompleted);
        }
        this.InvokeAsync("RemoveAnchors", new object[] {
                    anchorIDs}, this.RemoveAnchorsOperationCompleted, userState);
    }
    
    private void OnRemoveAnchorsOperationCompleted(object arg) {
        if ((this.RemoveAnchorsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.RemoveAnchorsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IAnchorStore/RemoveAnchorsForOwner", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public void RemoveAnchorsForOwner([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string owner) {
        this.Invoke("RemoveAnchorsForOwner", new object[] {
                    owner});
    }
    
    public System.IAsyncResult BeginRemoveAnchorsForOwner(string owner, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("RemoveAnchorsForOwner", new object[] {
                    owner}, callback, asyncState);
    }
    
    public void EndRemoveAnchorsForOwner(System.IAsyncResult asyncResult) {
        this.EndInvoke(asyncResult);
    }
    
    public void RemoveAnchorsForOwnerAsync(string owner) {
        this.RemoveAnchorsForOwnerAsync(owner, null);
    }
    
    public void RemoveAnchorsForOwnerAsync(string owner, object userState) {
        if ((this.RemoveAnchorsForOwnerOperationCompleted == null)) {
            this.RemoveAnchorsForOwnerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveAnchorsForOwnerOperationCompleted);
        }
        this.InvokeAsync("RemoveAnchorsForOwner", new object[] {
                    owner}, this.RemoveAnchorsForOwnerOperationCompleted, userState);
    }
    
    private void OnRemoveAnchorsForOwnerOperationCompleted(object arg) {
        if ((this.RemoveAnchorsForOwnerCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.RemoveAnchorsForOwnerCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    public new void CancelAsync(object userState) {
        base.CancelAsync(userState);
    }
}
}
