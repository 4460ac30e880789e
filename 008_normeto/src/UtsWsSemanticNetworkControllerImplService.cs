namespace normeto.opti.uts {
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="UtsWsSemanticNetworkControllerImplPortBinding", Namespace="http://webservice.uts.umls.nlm.nih.gov/")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(validDTO))]
public class UtsWsSemanticNetworkControllerImplService : System.Web.Services.Protocols.SoapHttpClientProtocol {
    
    private System.Threading.SendOrPostCallback getInverseSemanticNetworkRelationLabelRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getInheritedSemanticNetworkRelationLabelRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getInverseInheritedSemanticNetworkRelationLabelRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSemanticNetworkRelationLabelRelationOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAllSemanticNetworkRelationLabelRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAllSemanticTypesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSemanticTypeRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSemanticTypeRelationOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAllSemanticTypeRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSemanticNetworkRelationLabelOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAllSemanticNetworkRelationLabelsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSemanticNetworkRelationLabelRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSemanticNetworkRelationLabelRelationsForPairOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSemanticTypeOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSemanticTypeRelationsForPairOperationCompleted;
    
    private System.Threading.SendOrPostCallback getInverseSemanticTypeRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getInheritedSemanticTypeRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getInverseInheritedSemanticTypeRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSemanticTypeGroupOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSemanticTypesByGroupOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAllSemanticTypeGroupsOperationCompleted;
    
    public UtsWsSemanticNetworkControllerImplService() {
        this.Url = "https://uts.nlm.nih.gov:443/services/nwsSemanticNetwork";
    }
    
    public event getInverseSemanticNetworkRelationLabelRelationsCompletedEventHandler getInverseSemanticNetworkRelationLabelRelationsCompleted;
    
    public event getInheritedSemanticNetworkRelationLabelRelationsCompletedEventHandler getInheritedSemanticNetworkRelationLabelRelationsCompleted;
    
    public event getInverseInheritedSemanticNetworkRelationLabelRelationsCompletedEventHandler getInverseInheritedSemanticNetworkRelationLabelRelationsCompleted;
    
    public event getSemanticNetworkRelationLabelRelationCompletedEventHandler getSemanticNetworkRelationLabelRelationCompleted;
    
    public event getAllSemanticNetworkRelationLabelRelationsCompletedEventHandler getAllSemanticNetworkRelationLabelRelationsCompleted;
    
    public event getAllSemanticTypesCompletedEventHandler getAllSemanticTypesCompleted;
    
    public event getSemanticTypeRelationsCompletedEventHandler getSemanticTypeRelationsCompleted;
    
    public event getSemanticTypeRelationCompletedEventHandler getSemanticTypeRelationCompleted;
    
    public event getAllSemanticTypeRelationsCompletedEventHandler getAllSemanticTypeRelationsCompleted;
    
    public event getSemanticNetworkRelationLabelCompletedEventHandler getSemanticNetworkRelationLabelCompleted;
    
    public event getAllSemanticNetworkRelationLabelsCompletedEventHandler getAllSemanticNetworkRelationLabelsCompleted;
    
    public event getSemanticNetworkRelationLabelRelationsCompletedEventHandler getSemanticNetworkRelationLabelRelationsCompleted;
    
    public event getSemanticNetworkRelationLabelRelationsForPairCompletedEventHandler getSemanticNetworkRelationLabelRelationsForPairCompleted;
    
    public event getSemanticTypeCompletedEventHandler getSemanticTypeCompleted;
    
    public event getSemanticTypeRelationsForPairCompletedEventHandler getSemanticTypeRelationsForPairCompleted;
    
    public event getInverseSemanticTypeRelationsCompletedEventHandler getInverseSemanticTypeRelationsCompleted;
    
    public event getInheritedSemanticTypeRelationsCompletedEventHandler getInheritedSemanticTypeRelationsCompleted;
    
    public event getInverseInheritedSemanticTypeRelationsCompletedEventHandler getInverseInheritedSemanticTypeRelationsCompleted;
    
    public event getSemanticTypeGroupCompletedEventHandler getSemanticTypeGroupCompleted;
    
    public event getSemanticTypesByGroupCompletedEventHandler getSemanticTypesByGroupCompleted;
    
    public event getAllSemanticTypeGroupsCompletedEventHandler getAllSemanticTypeGroupsCompleted;
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public semanticNetworkRelationLabelRelationDTO[] getInverseSemanticNetworkRelationLabelRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string semanticTypeId) {
        object[] results = this.Invoke("getInverseSemanticNetworkRelationLabelRelations", new object[] {
                    ticket,
                    version,
                    semanticTypeId});
        return ((semanticNetworkRelationLabelRelationDTO[])(results[0]));
    }
    
    public System.IAsyncResult BegingetInverseSemanticNetworkRelationLabelRelations(string ticket, string version, string semanticTypeId, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getInverseSemanticNetworkRelationLabelRelations", new object[] {
                    ticket,
                    version,
                    semanticTypeId}, callback, asyncState);
    }
    
    public semanticNetworkRelationLabelRelationDTO[] EndgetInverseSemanticNetworkRelationLabelRelations(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((semanticNetworkRelationLabelRelationDTO[])(results[0]));
    }
    
    public void getInverseSemanticNetworkRelationLabelRelationsAsync(string ticket, string version, string semanticTypeId) {
        this.getInverseSemanticNetworkRelationLabelRelationsAsync(ticket, version, semanticTypeId, null);
    }
    
    public void getInverseSemanticNetworkRelationLabelRelationsAsync(string ticket, string version, string semanticTypeId, object userState) {
        if ((this.getInverseSemanticNetworkRelationLabelRelationsOperationCompleted == null)) {
            this.getInverseSemanticNetworkRelationLabelRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetInverseSemanticNetworkRelationLabelRelationsOperationCompleted);
        }
        this.InvokeAsync("getInverseSemanticNetworkRelationLabelRelations", new object[] {
                    ticket,
                    version,
                    semanticTypeId}, this.getInverseSemanticNetworkRelationLabelRelationsOperationCompleted, userState);
    }
    
    private void OngetInverseSemanticNetworkRelationLabelRelationsOperationCompleted(object arg) {
        if ((this.getInverseSemanticNetworkRelationLabelRelationsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getInverseSemanticNetworkRelationLabelRelationsCompleted(this, new getInverseSemanticNetworkRelationLabelRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public semanticNetworkRelationLabelRelationDTO[] getInheritedSemanticNetworkRelationLabelRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string semanticTypeId) {
        object[] results = this.Invoke("getInheritedSemanticNetworkRelationLabelRelations", new object[] {
                    ticket,
                    version,
                    semanticTypeId});
        return ((semanticNetworkRelationLabelRelationDTO[])(results[0]));
    }
    
    public System.IAsyncResult BegingetInheritedSemanticNetworkRelationLabelRelations(string ticket, string version, string semanticTypeId, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getInheritedSemanticNetworkRelationLabelRelations", new object[] {
                    ticket,
                    version,
                    semanticTypeId}, callback, asyncState);
    }
    
    public semanticNetworkRelationLabelRelationDTO[] EndgetInheritedSemanticNetworkRelationLabelRelations(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((semanticNetworkRelationLabelRelationDTO[])(results[0]));
    }
    
    public void getInheritedSemanticNetworkRelationLabelRelationsAsync(string ticket, string version, string semanticTypeId) {
        this.getInheritedSemanticNetworkRelationLabelRelationsAsync(ticket, version, semanticTypeId, null);
    }
    
    public void getInheritedSemanticNetworkRelationLabelRelationsAsync(string ticket, string version, string semanticTypeId, object userState) {
        if ((this.getInheritedSemanticNetworkRelationLabelRelationsOperationCompleted == null)) {
            this.getInheritedSemanticNetworkRelationLabelRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetInheritedSemanticNetworkRelationLabelRelationsOperationCompleted);
        }
        this.InvokeAsync("getInheritedSemanticNetworkRelationLabelRelations", new object[] {
                    ticket,
                    version,
                    semanticTypeId}, this.getInheritedSemanticNetworkRelationLabelRelationsOperationCompleted, userState);
    }
    
    private void OngetInheritedSemanticNetworkRelationLabelRelationsOperationCompleted(object arg) {
        if ((this.getInheritedSemanticNetworkRelationLabelRelationsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getInheritedSemanticNetworkRelationLabelRelationsCompleted(this, new getInheritedSemanticNetworkRelationLabelRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public semanticNetworkRelationLabelRelationDTO[] getInverseInheritedSemanticNetworkRelationLabelRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string semanticTypeId) {
        object[] results = this.Invoke("getInverseInheritedSemanticNetworkRelationLabelRelations", new object[] {
                    ticket,
                    version,
                    semanticTypeId});
        return ((semanticNetworkRelationLabelRelationDTO[])(results[0]));
    }
    
    public System.IAsyncResult BegingetInverseInheritedSemanticNetworkRelationLabelRelations(string ticket, string version, string semanticTypeId, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getInverseInheritedSemanticNetworkRelationLabelRelations", new object[] {
                    ticket,
                    version,
                    semanticTypeId}, callback, asyncState);
    }
    
    public semanticNetworkRelationLabelRelationDTO[] EndgetInverseInheritedSemanticNetworkRelationLabelRelations(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((semanticNetworkRelationLabelRelationDTO[])(results[0]));
    }
    
    public void getInverseInheritedSemanticNetworkRelationLabelRelationsAsync(string ticket, string version, string semanticTypeId) {
        this.getInverseInheritedSemanticNetworkRelationLabelRelationsAsync(ticket, version, semanticTypeId, null);
    }
    
    public void getInverseInheritedSemanticNetworkRelationLabelRelationsAsync(string ticket, string version, string semanticTypeId, object userState) {
        if ((this.getInverseInheritedSemanticNetworkRelationLabelRelationsOperationCompleted == null)) {
            this.getInverseInheritedSemanticNetworkRelationLabelRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetInverseInheritedSemanticNetworkRelationLabelRelationsOperationCompleted);
        }
        this.InvokeAsync("getInverseInheritedSemanticNetworkRelationLabelRelations", new object[] {
                    ticket,
                    version,
                    semanticTypeId}, this.getInverseInheritedSemanticNetworkRelationLabelRelationsOperationCompleted, userState);
    }
    
    private void OngetInverseInheritedSemanticNetworkRelationLabelRelationsOperationCompleted(object arg) {
        if ((this.getInverseInheritedSemanticNetworkRelationLabelRelationsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getInverseInheritedSemanticNetworkRelationLabelRelationsCompleted(this, new getInverseInheritedSemanticNetworkRelationLabelRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public semanticNetworkRelationLabelRelationDTO getSemanticNetworkRelationLabelRelation([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string semanticTypeId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string semanticRelationLabelId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string relatedSemanticTypeId) {
        object[] results = this.Invoke("getSemanticNetworkRelationLabelRelation", new object[] {
                    ticket,
                    version,
                    semanticTypeId,
                    semanticRelationLabelId,
                    relatedSemanticTypeId});
        return ((semanticNetworkRelationLabelRelationDTO)(results[0]));
    }
    
    public System.IAsyncResult BegingetSemanticNetworkRelationLabelRelation(string ticket, string version, string semanticTypeId, string semanticRelationLabelId, string relatedSemanticTypeId, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSemanticNetworkRelationLabelRelation", new object[] {
                    ticket,
                    version,
                    semanticTypeId,
                    semanticRelationLabelId,
                    relatedSemanticTypeId}, callback, asyncState);
    }
    
    public semanticNetworkRelationLabelRelationDTO EndgetSemanticNetworkRelationLabelRelation(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((semanticNetworkRelationLabelRelationDTO)(results[0]));
    }
    
    public void getSemanticNetworkRelationLabelRelationAsync(string ticket, string version, string semanticTypeId, string semanticRelationLabelId, string relatedSemanticTypeId) {
        this.getSemanticNetworkRelationLabelRelationAsync(ticket, version, semanticTypeId, semanticRelationLabelId, relatedSemanticTypeId, null);
    }
    
    public void getSemanticNetworkRelationLabelRelationAsync(string ticket, string version, string semanticTypeId, string semanticRelationLabelId, string relatedSemanticTypeId, object userState) {
        if ((this.getSemanticNetworkRelationLabelRelationOperationCompleted == null)) {
            this.getSemanticNetworkRelationLabelRelationOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSemanticNetworkRelationLabelRelationOperationCompleted);
        }
        this.InvokeAsync("getSemanticNetworkRelationLabelRelation", new object[] {
                    ticket,
                    version,
                    semanticTypeId,
                    semanticRelationLabelId,
                    relatedSemanticTypeId}, this.getSemanticNetworkRelationLabelRelationOperationCompleted, userState);
    }
    
    private void OngetSemanticNetworkRelationLabelRelationOperationCompleted(object arg) {
        if ((this.getSemanticNetworkRelationLabelRelationCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getSemanticNetworkRelationLabelRelationCompleted(this, new getSemanticNetworkRelationLabelRelationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public semanticNetworkRelationLabelRelationDTO[] getAllSemanticNetworkRelationLabelRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version) {
        object[] results = this.Invoke("getAllSemanticNetworkRelationLabelRelations", new object[] {
                    ticket,
                    version});
        return ((semanticNetworkRelationLabelRelationDTO[])(results[0]));
    }
    
    public System.IAsyncResult BegingetAllSemanticNetworkRelationLabelRelations(string ticket, string version, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAllSemanticNetworkRelationLabelRelations", new object[] {
                    ticket,
                    version}, callback, asyncState);
    }
    
    public semanticNetworkRelationLabelRelationDTO[] EndgetAllSemanticNetworkRelationLabelRelations(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((semanticNetworkRelationLabelRelationDTO[])(results[0]));
    }
    
    public void getAllSemanticNetworkRelationLabelRelationsAsync(string ticket, string version) {
        this.getAllSemanticNetworkRelationLabelRelationsAsync(ticket, version, null);
    }
    
    public void getAllSemanticNetworkRelationLabelRelationsAsync(string ticket, string version, object userState) {
        if ((this.getAllSemanticNetworkRelationLabelRelationsOperationCompleted == null)) {
            this.getAllSemanticNetworkRelationLabelRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllSemanticNetworkRelationLabelRelationsOperationCompleted);
        }
        this.InvokeAsync("getAllSemanticNetworkRelationLabelRelations", new object[] {
                    ticket,
                    version}, this.getAllSemanticNetworkRelationLabelRelationsOperationCompleted, userState);
    }
    
    private void OngetAllSemanticNetworkRelationLabelRelationsOperationCompleted(object arg) {
        if ((this.getAllSemanticNetworkRelationLabelRelationsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getAllSemanticNetworkRelationLabelRelationsCompleted(this, new getAllSemanticNetworkRelationLabelRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public semanticTypeDTO[] getAllSemanticTypes([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version) {
        object[] results = this.Invoke("getAllSemanticTypes", new object[] {
                    ticket,
                    version});
        return ((semanticTypeDTO[])(results[0]));
    }
    
    public System.IAsyncResult BegingetAllSemanticTypes(string ticket, string version, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAllSemanticTypes", new object[] {
                    ticket,
                    version}, callback, asyncState);
    }
    
    public semanticTypeDTO[] EndgetAllSemanticTypes(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((semanticTypeDTO[])(results[0]));
    }
    
    public void getAllSemanticTypesAsync(string ticket, string version) {
        this.getAllSemanticTypesAsync(ticket, version, null);
    }
    
    public void getAllSemanticTypesAsync(string ticket, string version, object userState) {
        if ((this.getAllSemanticTypesOperationCompleted == null)) {
            this.getAllSemanticTypesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllSemanticTypesOperationCompleted);
        }
        this.InvokeAsync("getAllSemanticTypes", new object[] {
                    ticket,
                    version}, this.getAllSemanticTypesOperationCompleted, userState);
    }
    
    private void OngetAllSemanticTypesOperationCompleted(object arg) {
        if ((this.getAllSemanticTypesCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getAllSemanticTypesCompleted(this, new getAllSemanticTypesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public semanticTypeRelationDTO[] getSemanticTypeRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string semanticTypeId) {
        object[] results = this.Invoke("getSemanticTypeRelations", new object[] {
                    ticket,
                    version,
                    semanticTypeId});
        return ((semanticTypeRelationDTO[])(results[0]));
    }
    
    public System.IAsyncResult BegingetSemanticTypeRelations(string ticket, string version, string semanticTypeId, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSemanticTypeRelations", new object[] {
                    ticket,
                    version,
                    semanticTypeId}, callback, asyncState);
    }
    
    public semanticTypeRelationDTO[] EndgetSemanticTypeRelations(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((semanticTypeRelationDTO[])(results[0]));
    }
    
    public void getSemanticTypeRelationsAsync(string ticket, string version, string semanticTypeId) {
        this.getSemanticTypeRelationsAsync(ticket, version, semanticTypeId, null);
    }
    
    public void getSemanticTypeRelationsAsync(string ticket, string version, string semanticTypeId, object userState) {
        if ((this.getSemanticTypeRelationsOperationCompleted == null)) {
            this.getSemanticTypeRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSemanticTypeRelationsOperationCompleted);
        }
        this.InvokeAsync("getSemanticTypeRelations", new object[] {
                    ticket,
                    version,
                    semanticTypeId}, this.getSemanticTypeRelationsOperationCompleted, userState);
    }
    
    private void OngetSemanticTypeRelationsOperationCompleted(object arg) {
        if ((this.getSemanticTypeRelationsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getSemanticTypeRelationsCompleted(this, new getSemanticTypeRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public semanticTypeRelationDTO getSemanticTypeRelation([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string semanticTypeId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string semanticRelationLabelId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string relatedSemanticTypeId) {
        object[] results = this.Invoke("getSemanticTypeRelation", new object[] {
                    ticket,
                    version,
                    semanticTypeId,
                    semanticRelationLabelId,
                    relatedSemanticTypeId});
        return ((semanticTypeRelationDTO)(results[0]));
    }
    
    public System.IAsyncResult BegingetSemanticTypeRelation(string ticket, string version, string semanticTypeId, string semanticRelationLabelId, string relatedSemanticTypeId, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSemanticTypeRelation", new object[] {
                    ticket,
                    version,
                    semanticTypeId,
                    semanticRelationLabelId,
                    relatedSemanticTypeId}, callback, asyncState);
    }
    
    public semanticTypeRelationDTO EndgetSemanticTypeRelation(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((semanticTypeRelationDTO)(results[0]));
    }
    
    public void getSemanticTypeRelationAsync(string ticket, string version, string semanticTypeId, string semanticRelationLabelId, string relatedSemanticTypeId) {
        this.getSemanticTypeRelationAsync(ticket, version, semanticTypeId, semanticRelationLabelId, relatedSemanticTypeId, null);
    }
    
    public void getSemanticTypeRelationAsync(string ticket, string version, string semanticTypeId, string semanticRelationLabelId, string relatedSemanticTypeId, object userState) {
        if ((this.getSemanticTypeRelationOperationCompleted == null)) {
            this.getSemanticTypeRelationOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSemanticTypeRelationOperationCompleted);
        }
        this.InvokeAsync("getSemanticTypeRelation", new object[] {
                    ticket,
                    version,
                    semanticTypeId,
                    semanticRelationLabelId,
                    relatedSemanticTypeId}, this.getSemanticTypeRelationOperationCompleted, userState);
    }
    
    private void OngetSemanticTypeRelationOperationCompleted(object arg) {
        if ((this.getSemanticTypeRelationCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getSemanticTypeRelationCompleted(this, new getSemanticTypeRelationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public semanticTypeRelationDTO[] getAllSemanticTypeRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version) {
        object[] results = this.Invoke("getAllSemanticTypeRelations", new object[] {
                    ticket,
                    version});
        return ((semanticTypeRelationDTO[])(results[0]));
    }
    
    public System.IAsyncResult BegingetAllSemanticTypeRelations(string ticket, string version, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAllSemanticTypeRelations", new object[] {
                    ticket,
                    version}, callback, asyncState);
    }
    
    public semanticTypeRelationDTO[] EndgetAllSemanticTypeRelations(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((semanticTypeRelationDTO[])(results[0]));
    }
    
    public void getAllSemanticTypeRelationsAsync(string ticket, string version) {
        this.getAllSemanticTypeRelationsAsync(ticket, version, null);
    }
    
    public void getAllSemanticTypeRelationsAsync(string ticket, string version, object userState) {
        if ((this.getAllSemanticTypeRelationsOperationCompleted == null)) {
            this.getAllSemanticTypeRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllSemanticTypeRelationsOperationCompleted);
        }
        this.InvokeAsync("getAllSemanticTypeRelations", new object[] {
                    ticket,
                    version}, this.getAllSemanticTypeRelationsOperationCompleted, userState);
    }
    
    private void OngetAllSemanticTypeRelationsOperationCompleted(object arg) {
        if ((this.getAllSemanticTypeRelationsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getAllSemanticTypeRelationsCompleted(this, new getAllSemanticTypeRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public semanticNetworkRelationLabelDTO getSemanticNetworkRelationLabel([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string semanticTypeId) {
        object[] results = this.Invoke("getSemanticNetworkRelationLabel", new object[] {
                    ticket,
                    version,
                    semanticTypeId});
        return ((semanticNetworkRelationLabelDTO)(results[0]));
    }
    
    public System.IAsyncResult BegingetSemanticNetworkRelationLabel(string ticket, string version, string semanticTypeId, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSemanticNetworkRelationLabel", new object[] {
                    ticket,
                    version,
                    semanticTypeId}, callback, asyncState);
    }
    
    public semanticNetworkRelationLabelDTO EndgetSemanticNetworkRelationLabel(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((semanticNetworkRelationLabelDTO)(results[0]));
    }
    
    public void getSemanticNetworkRelationLabelAsync(string ticket, string version, string semanticTypeId) {
        this.getSemanticNetworkRelationLabelAsync(ticket, version, semanticTypeId, null);
    }
    
    public void getSemanticNetworkRelationLabelAsync(string ticket, string version, string semanticTypeId, object userState) {
        if ((this.getSemanticNetworkRelationLabelOperationCompleted == null)) {
            this.getSemanticNetworkRelationLabelOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSemanticNetworkRelationLabelOperationCompleted);
        }
        this.InvokeAsync("getSemanticNetworkRelationLabel", new object[] {
                    ticket,
                    version,
                    semanticTypeId}, this.getSemanticNetworkRelationLabelOperationCompleted, userState);
    }
    
    private void OngetSemanticNetworkRelationLabelOperationCompleted(object arg) {
        if ((this.getSemanticNetworkRelationLabelCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getSemanticNetworkRelationLabelCompleted(this, new getSemanticNetworkRelationLabelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public semanticNetworkRelationLabelDTO[] getAllSemanticNetworkRelationLabels([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version) {
        object[] results = this.Invoke("getAllSemanticNetworkRelationLabels", new object[] {
                    ticket,
                    version});
        return ((semanticNetworkRelationLabelDTO[])(results[0]));
    }
    
    public System.IAsyncResult BegingetAllSemanticNetworkRelationLabels(string ticket, string version, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAllSemanticNetworkRelationLabels", new object[] {
                    ticket,
                    version}, callback, asyncState);
    }
    
    public semanticNetworkRelationLabelDTO[] EndgetAllSemanticNetworkRelationLabels(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((semanticNetworkRelationLabelDTO[])(results[0]));
    }
    
    public void getAllSemanticNetworkRelationLabelsAsync(string ticket, string version) {
        this.getAllSemanticNetworkRelationLabelsAsync(ticket, version, null);
    }
    
    public void getAllSemanticNetworkRelationLabelsAsync(string ticket, string version, object userState) {
        if ((this.getAllSemanticNetworkRelationLabelsOperationCompleted == null)) {
            this.getAllSemanticNetworkRelationLabelsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllSemanticNetworkRelationLabelsOperationCompleted);
        }
        this.InvokeAsync("getAllSemanticNetworkRelationLabels", new object[] {
                    ticket,
                    version}, this.getAllSemanticNetworkRelationLabelsOperationCompleted, userState);
    }
    
    private void OngetAllSemanticNetworkRelationLabelsOperationCompleted(object arg) {
        if ((this.getAllSemanticNetworkRelationLabelsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getAllSemanticNetworkRelationLabelsCompleted(this, new getAllSemanticNetworkRelationLabelsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public semanticNetworkRelationLabelRelationDTO[] getSemanticNetworkRelationLabelRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string semanticTypeId) {
        object[] results = this.Invoke("getSemanticNetworkRelationLabelRelations", new object[] {
                    ticket,
                    version,
                    semanticTypeId});
        return ((semanticNetworkRelationLabelRelationDTO[])(results[0]));
    }
    
    public System.IAsyncResult BegingetSemanticNetworkRelationLabelRelations(string ticket, string version, string semanticTypeId, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSemanticNetworkRelationLabelRelations", new object[] {
                    ticket,
                    version,
                    semanticTypeId}, callback, asyncState);
    }
    
    public semanticNetworkRelationLabelRelationDTO[] EndgetSemanticNetworkRelationLabelRelations(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((semanticNetworkRelationLabelRelationDTO[])(results[0]));
    }
    
    public void getSemanticNetworkRelationLabelRelationsAsync(string ticket, string version, string semanticTypeId) {
        this.getSemanticNetworkRelationLabelRelationsAsync(ticket, version, semanticTypeId, null);
    }
    
    public void getSemanticNetworkRelationLabelRelationsAsync(string ticket, string version, string semanticTypeId, object userState) {
        if ((this.getSemanticNetworkRelationLabelRelationsOperationCompleted == null)) {
            this.getSemanticNetworkRelationLabelRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSemanticNetworkRelationLabelRelationsOperationCompleted);
        }
        this.InvokeAsync("getSemanticNetworkRelationLabelRelations", new object[] {
                    ticket,
                    version,
                    semanticTypeId}, this.getSemanticNetworkRelationLabelRelationsOperationCompleted, userState);
    }
    
    private void OngetSemanticNetworkRelationLabelRelationsOperationCompleted(object arg) {
        if ((this.getSemanticNetworkRelationLabelRelationsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getSemanticNetworkRelationLabelRelationsCompleted(this, new getSemanticNetworkRelationLabelRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public semanticNetworkRelationLabelRelationDTO[] getSemanticNetworkRelationLabelRelationsForPair([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string semanticTypeId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string relatedSemanticTypeId) {
        object[] results = this.Invoke("getSemanticNetworkRelationLabelRelationsForPair", new object[] {
                    ticket,
                    version,
                    semanticTypeId,
                    relatedSemanticTypeId});
        return ((semanticNetworkRelationLabelRelationDTO[])(results[0]));
    }
    
    public System.IAsyncResult BegingetSemanticNetworkRelationLabelRelationsForPair(string ticket, string version, string semanticTypeId, string relatedSemanticTypeId, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSemanticNetworkRelationLabelRelationsForPair", new object[] {
                    ticket,
                    version,
                    semanticTypeId,
                    relatedSemanticTypeId}, callback, asyncState);
    }
    
    public semanticNetworkRelationLabelRelationDTO[] EndgetSemanticNetworkRelationLabelRelationsForPair(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((semanticNetworkRelationLabelRelationDTO[])(results[0]));
    }
    
    public void getSemanticNetworkRelationLabelRelationsForPairAsync(string ticket, string version, string semanticTypeId, string relatedSemanticTypeId) {
        this.getSemanticNetworkRelationLabelRelationsForPairAsync(ticket, version, semanticTypeId, relatedSemanticTypeId, null);
    }
    
    public void getSemanticNetworkRelationLabelRelationsForPairAsync(string ticket, string version, string semanticTypeId, string relatedSemanticTypeId, object userState) {
        if ((this.getSemanticNetworkRelationLabelRelationsForPairOperationCompleted == null)) {
            this.getSemanticNetworkRelationLabelRelationsForPairOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSemanticNetworkRelationLabelRelationsForPairOperationCompleted);
        }
        this.InvokeAsync("getSemanticNetworkRelationLabelRelationsForPair", new object[] {
                    ticket,
                    version,
                    semanticTypeId,
                    relatedSemanticTypeId}, this.getSemanticNetworkRelationLabelRelationsForPairOperationCompleted, userState);
    }
    
    private void OngetSemanticNetworkRelationLabelRelationsForPairOperationCompleted(object arg) {
        if ((this.getSemanticNetworkRelationLabelRelationsForPairCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getSemanticNetworkRelationLabelRelationsForPairCompleted(this, new getSemanticNetworkRelationLabelRelationsForPairCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public semanticTypeDTO getSemanticType([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string semanticTypeId) {
        object[] results = this.Invoke("getSemanticType", new object[] {
                    ticket,
                    version,
                    semanticTypeId});
        return ((semanticTypeDTO)(results[0]));
    }
    
    public System.IAsyncResult BegingetSemanticType(string ticket, string version, string semanticTypeId, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSemanticType", new object[] {
                    ticket,
                    version,
                    semanticTypeId}, callback, asyncState);
    }
    
    public semanticTypeDTO EndgetSemanticType(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((semanticTypeDTO)(results[0]));
    }
    
    public void getSemanticTypeAsync(string ticket, string version, string semanticTypeId) {
        this.getSemanticTypeAsync(ticket, version, semanticTypeId, null);
    }
    
    public void getSemanticTypeAsync(string ticket, string version, string semanticTypeId, object userState) {
        if ((this.getSemanticTypeOperationCompleted == null)) {
            this.getSemanticTypeOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSemanticTypeOperationCompleted);
        }
        this.InvokeAsync("getSemanticType", new object[] {
                    ticket,
                    version,
                    semanticTypeId}, this.getSemanticTypeOperationCompleted, userState);
    }
    
    private void OngetSemanticTypeOperationCompleted(object arg) {
        if ((this.getSemanticTypeCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getSemanticTypeCompleted(this, new getSemanticTypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public semanticTypeRelationDTO[] getSemanticTypeRelationsForPair([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string semanticTypeId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string relatedSemanticTypeId) {
        object[] results = this.Invoke("getSemanticTypeRelationsForPair", new object[] {
                    ticket,
                    version,
                    semanticTypeId,
                    relatedSemanticTypeId});
        return ((semanticTypeRelationDTO[])(results[0]));
    }
    
    public System.IAsyncResult BegingetSemanticTypeRelationsForPair(string ticket, string version, string semanticTypeId, string relatedSemanticTypeId, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSemanticTypeRelationsForPair", new object[] {
                    ticket,
                    version,
                    semanticTypeId,
                    relatedSemanticTypeId}, callback, asyncState);
    }
    
    public semanticTypeRelationDTO[] EndgetSemanticTypeRelationsForPair(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((semanticTypeRelationDTO[])(results[0]));
    }
    
    public void getSemanticTypeRelationsForPairAsync(string ticket, string version, string semanticTypeId, string relatedSemanticTypeId) {
        this.getSemanticTypeRelationsForPairAsync(ticket, version, semanticTypeId, relatedSemanticTypeId, null);
    }
    
    public void getSemanticTypeRelationsForPairAsync(string ticket, string version, string semanticTypeId, string relatedSemanticTypeId, object userState) {
        if ((this.getSemanticTypeRelationsForPairOperationCompleted == null)) {
            this.getSemanticTypeRelationsForPairOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSemanticTypeRelationsForPairOperationCompleted);
        }
        this.InvokeAsync("getSemanticTypeRelationsForPair", new object[] {
                    ticket,
                    version,
                    semanticTypeId,
                    relatedSemanticTypeId}, this.getSemanticTypeRelationsForPairOperationCompleted, userState);
    }
    
    private void OngetSemanticTypeRelationsForPairOperationCompleted(object arg) {
        if ((this.getSemanticTypeRelationsForPairCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getSemanticTypeRelationsForPairCompleted(this, new getSemanticTypeRelationsForPairCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public semanticTypeRelationDTO[] getInverseSemanticTypeRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string semanticTypeId) {
        object[] results = this.Invoke("getInverseSemanticTypeRelations", new object[] {
                    ticket,
                    version,
                    semanticTypeId});
        return ((semanticTypeRelationDTO[])(results[0]));
    }
    
    public System.IAsyncResult BegingetInverseSemanticTypeRelations(string ticket, string version, string semanticTypeId, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getInverseSemanticTypeRelations", new object[] {
                    ticket,
                    version,
                    semanticTypeId}, callback, asyncState);
    }
    
    public semanticTypeRelationDTO[] EndgetInverseSemanticTypeRelations(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((semanticTypeRelationDTO[])(results[0]));
    }
    
    public void getInverseSemanticTypeRelationsAsync(string ticket, string version, string semanticTypeId) {
        this.getInverseSemanticTypeRelationsAsync(ticket, version, semanticTypeId, null);
    }
    
    public void getInverseSemanticTypeRelationsAsync(string ticket, string version, string semanticTypeId, object userState) {
        if ((this.getInverseSemanticTypeRelationsOperationCompleted == null)) {
            this.getInverseSemanticTypeRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetInverseSemanticTypeRelationsOperationCompleted);
        }
        this.InvokeAsync("getInverseSemanticTypeRelations", new object[] {
                    ticket,
                    version,
                    semanticTypeId}, this.getInverseSemanticTypeRelationsOperationCompleted, userState);
    }
    
    private void OngetInverseSemanticTypeRelationsOperationCompleted(object arg) {
        if ((this.getInverseSemanticTypeRelationsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getInverseSemanticTypeRelationsCompleted(this, new getInverseSemanticTypeRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public semanticTypeRelationDTO[] getInheritedSemanticTypeRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string semanticTypeId) {
        object[] results = this.Invoke("getInheritedSemanticTypeRelations", new object[] {
                    ticket,
                    version,
                    semanticTypeId});
        return ((semanticTypeRelationDTO[])(results[0]));
    }
    
    public System.IAsyncResult BegingetInheritedSemanticTypeRelations(string ticket, string version, string semanticTypeId, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getInheritedSemanticTypeRelations", new object[] {
                    ticket,
                    version,
                    semanticTypeId}, callback, asyncState);
    }
    
    public semanticTypeRelationDTO[] EndgetInheritedSemanticTypeRelations(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((semanticTypeRelationDTO[])(results[0]));
    }
    
    public void getInheritedSemanticTypeRelationsAsync(string ticket, string version, string semanticTypeId) {
        this.getInheritedSemanticTypeRelationsAsync(ticket, version, semanticTypeId, null);
    }
    
    public void getInheritedSemanticTypeRelationsAsync(string ticket, string version, string semanticTypeId, object userState) {
        if ((this.getInheritedSemanticTypeRelationsOperationCompleted == null)) {
            this.getInheritedSemanticTypeRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetInheritedSemanticTypeRelationsOperationCompleted);
        }
        this.InvokeAsync("getInheritedSemanticTypeRelations", new object[] {
                    ticket,
                    version,
                    semanticTypeId}, this.getInheritedSemanticTypeRelationsOperationCompleted, userState);
    }
    
    private void OngetInheritedSemanticTypeRelationsOperationCompleted(object arg) {
        if ((this.getInheritedSemanticTypeRelationsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getInheritedSemanticTypeRelationsCompleted(this, new getInheritedSemanticTypeRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public semanticTypeRelationDTO[] getInverseInheritedSemanticTypeRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string semanticTypeId) {
        object[] results = this.Invoke("getInverseInheritedSemanticTypeRelations", new object[] {
                    ticket,
                    version,
                    semanticTypeId});
        return ((semanticTypeRelationDTO[])(results[0]));
    }
    
    public System.IAsyncResult BegingetInverseInheritedSemanticTypeRelations(string ticket, string version, string semanticTypeId, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getInverseInheritedSemanticTypeRelations", new object[] {
                    ticket,
                    version,
                    semanticTypeId}, callback, asyncState);
    }
    
    public semanticTypeRelationDTO[] EndgetInverseInheritedSemanticTypeRelations(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((semanticTypeRelationDTO[])(results[0]));
    }
    
    public void getInverseInheritedSemanticTypeRelationsAsync(string ticket, string version, string semanticTypeId) {
        this.getInverseInheritedSemanticTypeRelationsAsync(ticket, version, semanticTypeId, null);
    }
    
    public void getInverseInheritedSemanticTypeRelationsAsync(string ticket, string version, string semanticTypeId, object userState) {
        if ((this.getInverseInheritedSemanticTypeRelationsOperationCompleted == null)) {
            this.getInverseInheritedSemanticTypeRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetInverseInheritedSemanticTypeRelationsOperationCompleted);
        }
        this.InvokeAsync("getInverseInheritedSemanticTypeRelations", new object[] {
                    ticket,
                    version,
                    semanticTypeId}, this.getInverseInheritedSemanticTypeRelationsOperationCompleted, userState);
    }
    
    private void OngetInverseInheritedSemanticTypeRelationsOperationCompleted(object arg) {
        if ((this.getInverseInheritedSemanticTypeRelationsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getInverseInheritedSemanticTypeRelationsCompleted(this, new getInverseInheritedSemanticTypeRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public semanticTypeGroupDTO getSemanticTypeGroup([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string semanticGroup) {
        object[] results = this.Invoke("getSemanticTypeGroup", new object[] {
                    ticket,
                    version,
                    semanticGroup});
        return ((semanticTypeGroupDTO)(results[0]));
    }
    
    public System.IAsyncResult BegingetSemanticTypeGroup(string ticket, string version, string semanticGroup, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSemanticTypeGroup", new object[] {
                    ticket,
                    version,
                    semanticGroup}, callback, asyncState);
    }
    
    public semanticTypeGroupDTO EndgetSemanticTypeGroup(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((semanticTypeGroupDTO)(results[0]));
    }
    
    public void getSemanticTypeGroupAsync(string ticket, string version, string semanticGroup) {
        this.getSemanticTypeGroupAsync(ticket, version, semanticGroup, null);
    }
    
    public void getSemanticTypeGroupAsync(string ticket, string version, string semanticGroup, object userState) {
        if ((this.getSemanticTypeGroupOperationCompleted == null)) {
            this.getSemanticTypeGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSemanticTypeGroupOperationCompleted);
        }
        this.InvokeAsync("getSemanticTypeGroup", new object[] {
                    ticket,
                    version,
                    semanticGroup}, this.getSemanticTypeGroupOperationCompleted, userState);
    }
    
    private void OngetSemanticTypeGroupOperationCompleted(object arg) {
        if ((this.getSemanticTypeGroupCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getSemanticTypeGroupCompleted(this, new getSemanticTypeGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public semanticTypeDTO[] getSemanticTypesByGroup([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string semanticGroup) {
        object[] results = this.Invoke("getSemanticTypesByGroup", new object[] {
                    ticket,
                    version,
                    semanticGroup});
        return ((semanticTypeDTO[])(results[0]));
    }
    
    public System.IAsyncResult BegingetSemanticTypesByGroup(string ticket, string version, string semanticGroup, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSemanticTypesByGroup", new object[] {
                    ticket,
                    version,
                    semanticGroup}, callback, asyncState);
    }
    
    public semanticTypeDTO[] EndgetSemanticTypesByGroup(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((semanticTypeDTO[])(results[0]));
    }
    
    public void getSemanticTypesByGroupAsync(string ticket, string version, string semanticGroup) {
        this.getSemanticTypesByGroupAsync(ticket, version, semanticGroup, null);
    }
    
    public void getSemanticTypesByGroupAsync(string ticket, string version, string semanticGroup, object userState) {
        if ((this.getSemanticTypesByGroupOperationCompleted == null)) {
            this.getSemanticTypesByGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSemanticTypesByGroupOperationCompleted);
        }
        this.InvokeAsync("getSemanticTypesByGroup", new object[] {
                    ticket,
                    version,
                    semanticGroup}, this.getSemanticTypesByGroupOperationCompleted, userState);
    }
    
    private void OngetSemanticTypesByGroupOperationCompleted(object arg) {
        if ((this.getSemanticTypesByGroupCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getSemanticTypesByGroupCompleted(this, new getSemanticTypesByGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public semanticTypeGroupDTO[] getAllSemanticTypeGroups([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version) {
        object[] results = this.Invoke("getAllSemanticTypeGroups", new object[] {
                    ticket,
                    version});
        return ((semanticTypeGroupDTO[])(results[0]));
    }
    
    public System.IAsyncResult BegingetAllSemanticTypeGroups(string ticket, string version, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAllSemanticTypeGroups", new object[] {
                    ticket,
                    version}, callback, asyncState);
    }
    
    public semanticTypeGroupDTO[] EndgetAllSemanticTypeGroups(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((semanticTypeGroupDTO[])(results[0]));
    }
    
    public void getAllSemanticTypeGroupsAsync(string ticket, string version) {
        this.getAllSemanticTypeGroupsAsync(ticket, version, null);
    }
    
    public void getAllSemanticTypeGroupsAsync(string ticket, string version, object userState) {
        if ((this.getAllSemanticTypeGroupsOperationCompleted == null)) {
            this.getAllSemanticTypeGroupsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllSemanticTypeGroupsOperationCompleted);
        }
        this.InvokeAsync("getAllSemanticTypeGroups", new object[] {
                    ticket,
                    version}, this.getAllSemanticTypeGroupsOperationCompleted, userState);
    }
    
    private void OngetAllSemanticTypeGroupsOperationCompleted(object arg) {
        if ((this.getAllSemanticTypeGroupsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getAllSemanticTypeGroupsCompleted(this, new getAllSemanticTypeGroupsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    public new void CancelAsync(object userState) {
        base.CancelAsync(userState);
    }
}
}
