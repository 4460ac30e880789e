// Proxy of the ePrescribe registration web service (erxnowregsrv.asmx), in the global namespace like
// its event handler delegates (eRxNowRegSrvCompletedEventHandlers.cs). The binding namespace is the
// service's host: the service description is not in the repository.
using System.Web.Services;
using System.Web.Services.Protocols;

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[WebServiceBindingAttribute(Name="eRxNowRegSrvSoap", Namespace="https://erxnowregistration.allscripts.com/")]
public partial class eRxNowRegSrv : SoapHttpClientProtocol {

    public eRxNowRegSrv() {
        this.Url = "https://erxnowregistration.allscripts.com/erxnowregws/eRxNowRegSrv.asmx";
    }

    [SoapDocumentMethodAttribute("https://erxnowregistration.allscripts.com/AddUser", RequestNamespace="https://erxnowregistration.allscripts.com/", ResponseNamespace="https://erxnowregistration.allscripts.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public string AddUser(string xml) {
        object[] results = this.Invoke("AddUser", new object[] { xml });
        return ((string)(results[0]));
    }

    [SoapDocumentMethodAttribute("https://erxnowregistration.allscripts.com/AddSite", RequestNamespace="https://erxnowregistration.allscripts.com/", ResponseNamespace="https://erxnowregistration.allscripts.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public string AddSite(string xml) {
        object[] results = this.Invoke("AddSite", new object[] { xml });
        return ((string)(results[0]));
    }

    [SoapDocumentMethodAttribute("https://erxnowregistration.allscripts.com/UserNameExists", RequestNamespace="https://erxnowregistration.allscripts.com/", ResponseNamespace="https://erxnowregistration.allscripts.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public bool UserNameExists(string userName) {
        object[] results = this.Invoke("UserNameExists", new object[] { userName });
        return ((bool)(results[0]));
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
public partial class AddSiteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    internal AddSiteCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        this.results = results;
    }
    public string Result {
        get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
public partial class AddUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    internal AddUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        this.results = results;
    }
    public string Result {
        get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
public partial class ReleaseVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    internal ReleaseVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        this.results = results;
    }
    public string Result {
        get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
public partial class UpdSiteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    internal UpdSiteCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        this.results = results;
    }
    public string Result {
        get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
public partial class UpdUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    internal UpdUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        this.results = results;
    }
    public string Result {
        get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
public partial class UserNameExistsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    internal UserNameExistsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        this.results = results;
    }
    public bool Result {
        get { this.RaiseExceptionIfNecessary(); return ((bool)(this.results[0])); }
    }
}
