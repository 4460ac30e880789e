using System.Diagnostics;
using System.Web.Services;
using System.ComponentModel;
using System.Web.Services.Protocols;
using System;
using System.Xml.Serialization;


[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="main.cfcSoapBinding", Namespace="http://rbp.ws")]
public class MainService : System.Web.Services.Protocols.SoapHttpClientProtocol {
    
    private System.Threading.SendOrPostCallback fetchOperationCompleted;

    public MainService() {
        this.Url = "https://services.codesafe.us:443/api/index.php";
    }

    public event fetchCompletedEventHandler fetchCompleted;

    [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://rbp.ws", ResponseNamespace="http://rbp.ws")]
    [return: System.Xml.Serialization.SoapElementAttribute("fetchReturn")]
    public string fetch(string xml) {
        object[] results = this.Invoke("fetch", new object[] {
                    xml});
        return ((string)(results[0]));
    }
    
    public System.IAsyncResult Beginfetch(string xml, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("fetch", new object[] {
                    xml}, callback, asyncState);
    }
    
    public string Endfetch(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((string)(results[0]));
    }
    
    public void fetchAsync(string xml) {
        this.fetchAsync(xml, null);
    }
    
    public void fetchAsync(string xml, object userState) {
        if ((this.fetchOperationCompleted == null)) {
            this.fetchOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfetchOperationCompleted);
        }
        this.InvokeAsync("fetch", new object[] {
                    xml}, this.fetchOperationCompleted, userState);
    }
    
    private void OnfetchOperationCompleted(object arg) {
        if ((this.fetchCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.fetchCompleted(this, new fetchCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    public new void CancelAsync(object userState) {
        base.CancelAsync(userState);
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class fetchCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal fetchCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }

    public string Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((string)(this.results[0]));
        }
    }
}
