namespace PartnerHIEService_SampleData {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="WSHttpBinding_IPartnerHIEService", Namespace="http://ACS.HIE.ServiceContracts/2009/10")]
    public class PartnerHIEService_SampleData : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback SendHIEMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendHIEMessageWithTimeInsensitivityOperationCompleted;
        
        public PartnerHIEService_SampleData() {
            this.SoapVersion = System.Web.Services.Protocols.SoapProtocolVersion.Soap12;
            this.Url = "http://hie-server.example:8031/PartnerHIE_SampleData/PartnerHIEService_SampleData.svc";
        }
        
        public event SendHIEMessageCompletedEventHandler SendHIEMessageCompleted;
        
        public event SendHIEMessageWithTimeInsensitivityCompletedEventHandler SendHIEMessageWithTimeInsensitivityCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("SendHIEMessage", RequestNamespace="http://ACS.HIE.ServiceContracts/2009/10", ResponseNamespace="http://ACS.HIE.ServiceContracts/2009/10", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SendHIEMessage([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string EMRSystemOID, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string PartnerLocationID, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string LocationNPI, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string UserNPI, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string RequestingSystemUserID, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string BusinessName, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string MessageSystem, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string MessageType, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string Message) {
            object[] results = this.Invoke("SendHIEMessage", new object[] {
                        EMRSystemOID,
                        PartnerLocationID,
                        LocationNPI,
                        UserNPI,
                        RequestingSystemUserID,
                        BusinessName,
                        MessageSystem,
                        MessageType,
                        Message});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginSendHIEMessage(string EMRSystemOID, string PartnerLocationID, string LocationNPI, string UserNPI, string RequestingSystemUserID, string BusinessName, string MessageSystem, string MessageType, string Message, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SendHIEMessage", new object[] {
                        EMRSystemOID,
                        PartnerLocationID,
                        LocationNPI,
                        UserNPI,
                        RequestingSystemUserID,
                        BusinessName,
                        MessageSystem,
                        MessageType,
                        Message}, callback, asyncState);
        }
        
        public string EndSendHIEMessage(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void SendHIEMessageAsync(string EMRSystemOID, string PartnerLocationID, string LocationNPI, string UserNPI, string RequestingSystemUserID, string BusinessName, string MessageSystem, string MessageType, string Message) {
            this.SendHIEMessageAsync(EMRSystemOID, PartnerLocationID, LocationNPI, UserNPI, RequestingSystemUserID, BusinessName, MessageSystem, MessageType, Message, null);
        }
        
        public void SendHIEMessageAsync(string EMRSystemOID, string PartnerLocationID, string LocationNPI, string UserNPI, string RequestingSystemUserID, string BusinessName, string MessageSystem, string MessageType, string Message, object userState) {
            if ((this.SendHIEMessageOperationCompleted == null)) {
                this.SendHIEMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendHIEMessageOperationCompleted);
            }
            this.InvokeAsync("SendHIEMessage", new object[] {
                        EMRSystemOID,
                        PartnerLocationID,
                        LocationNPI,
                        UserNPI,
                        RequestingSystemUserID,
                        BusinessName,
                        MessageSystem,
                        MessageType,
                        Message}, this.SendHIEMessageOperationCompleted, userState);
        }
        
        private void OnSendHIEMessageOperationCompleted(object arg) {
            if ((this.SendHIEMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendHIEMessageCompleted(this, new SendHIEMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("SendHIEMessageWithTimeInsensitivity", RequestNamespace="http://ACS.HIE.ServiceContracts/2009/10", ResponseNamespace="http://ACS.HIE.ServiceContracts/2009/10", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SendHIEMessageWithTimeInsensitivity([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string EMRSystemOID, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string PartnerLocationID, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string LocationNPI, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string UserNPI, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string RequestingSystemUserID, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string BusinessName, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string MessageSystem, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string MessageType, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string Message, uint InsensitivityInSeconds, [System.Xml.Serialization.XmlIgnore()] bool InsensitivityInSecondsSpecified) {
            object[] results = this.Invoke("SendHIEMessageWithTimeInsensitivity", new object[] {
                        EMRSystemOID,
                        PartnerLocationID,
                        LocationNPI,
                        UserNPI,
                        RequestingSystemUserID,
                        BusinessName,
                        MessageSystem,
                        MessageType,
                        Message,
                        InsensitivityInSeconds,
                        InsensitivityInSecondsSpecified});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginSendHIEMessageWithTimeInsensitivity(string EMRSystemOID, string PartnerLocationID, string LocationNPI, string UserNPI, string RequestingSystemUserID, string BusinessName, string MessageSystem, string MessageType, string Message, uint InsensitivityInSeconds, bool InsensitivityInSecondsSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SendHIEMessageWithTimeInsensitivity", new object[] {
                        EMRSystemOID,
                        PartnerLocationID,
                        LocationNPI,
                        UserNPI,
                        RequestingSystemUserID,
                        BusinessName,
                        MessageSystem,
                        MessageType,
                        Message,
                        InsensitivityInSeconds,
                        InsensitivityInSecondsSpecified}, callback, asyncState);
        }
        
        public string EndSendHIEMessageWithTimeInsensitivity(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void SendHIEMessageWithTimeInsensitivityAsync(string EMRSystemOID, string PartnerLocationID, string LocationNPI, string UserNPI, string RequestingSystemUserID, string BusinessName, string MessageSystem, string MessageType, string Message, uint InsensitivityInSeconds, bool InsensitivityInSecondsSpecified) {
            this.SendHIEMessageWithTimeInsensitivityAsync(EMRSystemOID, PartnerLocationID, LocationNPI, UserNPI, RequestingSystemUserID, BusinessName, MessageSystem, MessageType, Message, InsensitivityInSeconds, InsensitivityInSecondsSpecified, null);
        }
        
        public void SendHIEMessageWithTimeInsensitivityAsync(string EMRSystemOID, string PartnerLocationID, string LocationNPI, string UserNPI, string RequestingSystemUserID, string BusinessName, string MessageSystem, string MessageType, string Message, uint InsensitivityInSeconds, bool InsensitivityInSecondsSpecified, object userState) {
            if ((this.SendHIEMessageWithTimeInsensitivityOperationCompleted == null)) {
                this.SendHIEMessageWithTimeInsensitivityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendHIEMessageWithTimeInsensitivityOperationCompleted);
            }
            this.InvokeAsync("SendHIEMessageWithTimeInsensitivity", new object[] {
                        EMRSystemOID,
                        PartnerLocationID,
                        LocationNPI,
                        UserNPI,
                        RequestingSystemUserID,
                        BusinessName,
                        MessageSystem,
                        MessageType,
                        Message,
                        InsensitivityInSeconds,
                        InsensitivityInSecondsSpecified}, this.SendHIEMessageWithTimeInsensitivityOperationCompleted, userState);
        }
        
        private void OnSendHIEMessageWithTimeInsensitivityOperationCompleted(object arg) {
            if ((this.SendHIEMessageWithTimeInsensitivityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendHIEMessageWithTimeInsensitivityCompleted(this, new SendHIEMessageWithTimeInsensitivityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SendHIEMessageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal SendHIEMessageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SendHIEMessageWithTimeInsensitivityCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal SendHIEMessageWithTimeInsensitivityCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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

    public delegate void SendHIEMessageCompletedEventHandler(object sender, SendHIEMessageCompletedEventArgs e);

    public delegate void SendHIEMessageWithTimeInsensitivityCompletedEventHandler(object sender, SendHIEMessageWithTimeInsensitivityCompletedEventArgs e);
}
