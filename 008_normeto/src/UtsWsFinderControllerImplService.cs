using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.ComponentModel;
namespace normeto.opti.uts {

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="UtsWsFinderControllerImplPortBinding", Namespace="http://webservice.uts.umls.nlm.nih.gov/")]
public class UtsWsFinderControllerImplService : System.Web.Services.Protocols.SoapHttpClientProtocol {
    
    private System.Threading.SendOrPostCallback getCountOperationCompleted;
    
    private System.Threading.SendOrPostCallback findAtomsOperationCompleted;
    
    private System.Threading.SendOrPostCallback findConceptsOperationCompleted;
    
    private System.Threading.SendOrPostCallback findCodesOperationCompleted;
    
    private System.Threading.SendOrPostCallback findSourceConceptsOperationCompleted;
    
    private System.Threading.SendOrPostCallback findSourceDescriptorsOperationCompleted;
    
    /// <remarks/>
    public UtsWsFinderControllerImplService() {
        this.Url = "https://uts.nlm.nih.gov:443/services/nwsFinder";
    }
    
    /// <remarks/>
    public event getCountCompletedEventHandler getCountCompleted;
    
    /// <remarks/>
    public event findAtomsCompletedEventHandler findAtomsCompleted;
    
    /// <remarks/>
    public event findConceptsCompletedEventHandler findConceptsCompleted;
    
    /// <remarks/>
    public event findCodesCompletedEventHandler findCodesCompleted;
    
    /// <remarks/>
    public event findSourceConceptsCompletedEventHandler findSourceConceptsCompleted;
    
    /// <remarks/>
    public event findSourceDescriptorsCompletedEventHandler findSourceDescriptorsCompleted;
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int getCount([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string returnType, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string target, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string @string, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string searchType, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        object[] results = this.Invoke("getCount", new object[] {
                    ticket,
                    version,
                    returnType,
                    target,
                    @string,
                    searchType,
                    psf});
        return ((int)(results[0]));
    }

    /// <remarks/>
    public System.IAsyncResult BegingetCount(string ticket, string version, string returnType, string target, string @string, string searchType, psf psf, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getCount", new object[] {
                    ticket,
                    version,
                    returnType,
                    target,
                    @string,
                    searchType,
                    psf}, callback, asyncState);
    }
    
    /// <remarks/>
    public int EndgetCount(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((int)(results[0]));
    }
    
    /// <remarks/>
    public void getCountAsync(string ticket, string version, string returnType, string target, string @string, string searchType, psf psf) {
        this.getCountAsync(ticket, version, returnType, target, @string, searchType, psf, null);
    }
    
    /// <remarks/>
    public void getCountAsync(string ticket, string version, string returnType, string target, string @string, string searchType, psf psf, object userState) {
        if ((this.getCountOperationCompleted == null)) {
            this.getCountOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCountOperationCompleted);
        }
        this.InvokeAsync("getCount", new object[] {
                    ticket,
                    version,
                    returnType,
                    target,
                    @string,
                    searchType,
                    psf}, this.getCountOperationCompleted, userState);
    }
    
    private void OngetCountOperationCompleted(object arg) {
        if ((this.getCountCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getCountCompleted(this, new getCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public uiLabel[] findAtoms([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string target, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string @string, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string searchType, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        object[] results = this.Invoke("findAtoms", new object[] {
                    ticket,
                    version,
                    target,
                    @string,
                    searchType,
                    psf});
        return ((uiLabel[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginfindAtoms(string ticket, string version, string target, string @string, string searchType, psf psf, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("findAtoms", new object[] {
                    ticket,
                    version,
                    target,
                    @string,
                    searchType,
                    psf}, callback, asyncState);
    }
    
    /// <remarks/>
    public uiLabel[] EndfindAtoms(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((uiLabel[])(results[0]));
    }
    
    /// <remarks/>
    public void findAtomsAsync(string ticket, string version, string target, string @string, string searchType, psf psf) {
        this.findAtomsAsync(ticket, version, target, @string, searchType, psf, null);
    }
    
    /// <remarks/>
    public void findAtomsAsync(string ticket, string version, string target, string @string, string searchType, psf psf, object userState) {
        if ((this.findAtomsOperationCompleted == null)) {
            this.findAtomsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindAtomsOperationCompleted);
        }
        this.InvokeAsync("findAtoms", new object[] {
                    ticket,
                    version,
                    target,
                    @string,
                    searchType,
                    psf}, this.findAtomsOperationCompleted, userState);
    }
    
    private void OnfindAtomsOperationCompleted(object arg) {
        if ((this.findAtomsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.findAtomsCompleted(this, new findAtomsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public uiLabel[] findConcepts([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string target, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string @string, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string searchType, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        object[] results = this.Invoke("findConcepts", new object[] {
                    ticket,
                    version,
                    target,
                    @string,
                    searchType,
                    psf});
        return ((uiLabel[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginfindConcepts(string ticket, string version, string target, string @string, string searchType, psf psf, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("findConcepts", new object[] {
                    ticket,
                    version,
                    target,
                    @string,
                    searchType,
                    psf}, callback, asyncState);
    }
    
    /// <remarks/>
    public uiLabel[] EndfindConcepts(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((uiLabel[])(results[0]));
    }
    
    /// <remarks/>
    public void findConceptsAsync(string ticket, string version, string target, string @string, string searchType, psf psf) {
        this.findConceptsAsync(ticket, version, target, @string, searchType, psf, null);
    }
    
    /// <remarks/>
    public void findConceptsAsync(string ticket, string version, string target, string @string, string searchType, psf psf, object userState) {
        if ((this.findConceptsOperationCompleted == null)) {
            this.findConceptsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindConceptsOperationCompleted);
        }
        this.InvokeAsync("findConcepts", new object[] {
                    ticket,
                    version,
                    target,
                    @string,
                    searchType,
                    psf}, this.findConceptsOperationCompleted, userState);
    }
    
    private void OnfindConceptsOperationCompleted(object arg) {
        if ((this.findConceptsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.findConceptsCompleted(this, new findConceptsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public uiLabelRootSource[] findCodes([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string target, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string @string, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string searchType, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        object[] results = this.Invoke("findCodes", new object[] {
                    ticket,
                    version,
                    target,
                    @string,
                    searchType,
                    psf});
        return ((uiLabelRootSource[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginfindCodes(string ticket, string version, string target, string @string, string searchType, psf psf, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("findCodes", new object[] {
                    ticket,
                    version,
                    target,
                    @string,
                    searchType,
                    psf}, callback, asyncState);
    }
    
    /// <remarks/>
    public uiLabelRootSource[] EndfindCodes(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((uiLabelRootSource[])(results[0]));
    }
    
    /// <remarks/>
    public void findCodesAsync(string ticket, string version, string target, string @string, string searchType, psf psf) {
        this.findCodesAsync(ticket, version, target, @string, searchType, psf, null);
    }
    
    /// <remarks/>
    public void findCodesAsync(string ticket, string version, string target, string @string, string searchType, psf psf, object userState) {
        if ((this.findCodesOperationCompleted == null)) {
            this.findCodesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindCodesOperationCompleted);
        }
        this.InvokeAsync("findCodes", new object[] {
                    ticket,
                    version,
                    target,
                    @string,
                    searchType,
                    psf}, this.findCodesOperationCompleted, userState);
    }
    
    private void OnfindCodesOperationCompleted(object arg) {
        if ((this.findCodesCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.findCodesCompleted(this, new findCodesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public uiLabelRootSource[] findSourceConcepts([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string target, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string @string, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string searchType, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        object[] results = this.Invoke("findSourceConcepts", new object[] {
                    ticket,
                    version,
                    target,
                    @string,
                    searchType,
                    psf});
        return ((uiLabelRootSource[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginfindSourceConcepts(string ticket, string version, string target, string @string, string searchType, psf psf, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("findSourceConcepts", new object[] {
                    ticket,
                    version,
                    target,
                    @string,
                    searchType,
                    psf}, callback, asyncState);
    }
    
    /// <remarks/>
    public uiLabelRootSource[] EndfindSourceConcepts(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((uiLabelRootSource[])(results[0]));
    }
    
    /// <remarks/>
    public void findSourceConceptsAsync(string ticket, string version, string target, string @string, string searchType, psf psf) {
        this.findSourceConceptsAsync(ticket, version, target, @string, searchType, psf, null);
    }
    
    /// <remarks/>
    public void findSourceConceptsAsync(string ticket, string version, string target, string @string, string searchType, psf psf, object userState) {
        if ((this.findSourceConceptsOperationCompleted == null)) {
            this.findSourceConceptsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindSourceConceptsOperationCompleted);
        }
        this.InvokeAsync("findSourceConcepts", new object[] {
                    ticket,
                    version,
                    target,
                    @string,
                    searchType,
                    psf}, this.findSourceConceptsOperationCompleted, userState);
    }
    
    private void OnfindSourceConceptsOperationCompleted(object arg) {
        if ((this.findSourceConceptsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.findSourceConceptsCompleted(this, new findSourceConceptsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public uiLabelRootSource[] findSourceDescriptors([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string target, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string @string, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string searchType, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        object[] results = this.Invoke("findSourceDescriptors", new object[] {
                    ticket,
                    version,
                    target,
                    @string,
                    searchType,
                    psf});
        return ((uiLabelRootSource[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginfindSourceDescriptors(string ticket, string version, string target, string @string, string searchType, psf psf, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("findSourceDescriptors", new object[] {
                    ticket,
                    version,
                    target,
                    @string,
                    searchType,
                    psf}, callback, asyncState);
    }
    
    /// <remarks/>
    public uiLabelRootSource[] EndfindSourceDescriptors(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((uiLabelRootSource[])(results[0]));
    }
    
    /// <remarks/>
    public void findSourceDescriptorsAsync(string ticket, string version, string target, string @string, string searchType, psf psf) {
        this.findSourceDescriptorsAsync(ticket, version, target, @string, searchType, psf, null);
    }
    
    /// <remarks/>
    public void findSourceDescriptorsAsync(string ticket, string version, string target, string @string, string searchType, psf psf, object userState) {
        if ((this.findSourceDescriptorsOperationCompleted == null)) {
            this.findSourceDescriptorsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindSourceDescriptorsOperationCompleted);
        }
        this.InvokeAsync("findSourceDescriptors", new object[] {
                    ticket,
                    version,
                    target,
                    @string,
                    searchType,
                    psf}, this.findSourceDescriptorsOperationCompleted, userState);
    }
    
    private void OnfindSourceDescriptorsOperationCompleted(object arg) {
        if ((this.findSourceDescriptorsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.findSourceDescriptorsCompleted(this, new findSourceDescriptorsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    public new void CancelAsync(object userState) {
        base.CancelAsync(userState);
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.uts.umls.nlm.nih.gov/")]
public class uiLabelRootSource {
    
    private string labelField;
    
    private string rootSourceField;
    
    private string uiField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string label {
        get {
            return this.labelField;
        }
        set {
            this.labelField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string rootSource {
        get {
            return this.rootSourceField;
        }
        set {
            this.rootSourceField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string ui {
        get {
            return this.uiField;
        }
        set {
            this.uiField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.uts.umls.nlm.nih.gov/")]
public class uiLabel {
    
    private string labelField;
    
    private string uiField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string label {
        get {
            return this.labelField;
        }
        set {
            this.labelField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string ui {
        get {
            return this.uiField;
        }
        set {
            this.uiField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class getCountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal getCountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    /// <remarks/>
    public int Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((int)(this.results[0]));
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class findAtomsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal findAtomsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    /// <remarks/>
    public uiLabel[] Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((uiLabel[])(this.results[0]));
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class findConceptsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal findConceptsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    /// <remarks/>
    public uiLabel[] Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((uiLabel[])(this.results[0]));
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class findCodesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal findCodesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    /// <remarks/>
    public uiLabelRootSource[] Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((uiLabelRootSource[])(this.results[0]));
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class findSourceConceptsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal findSourceConceptsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    /// <remarks/>
    public uiLabelRootSource[] Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((uiLabelRootSource[])(this.results[0]));
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class findSourceDescriptorsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal findSourceDescriptorsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    /// <remarks/>
    public uiLabelRootSource[] Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((uiLabelRootSource[])(this.results[0]));
        }
    }
}
}
