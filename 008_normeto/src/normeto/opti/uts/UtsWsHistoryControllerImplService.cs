#pragma warning disable 1591

namespace normeto.opti.uts {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="UtsWsHistoryControllerImplPortBinding", Namespace="http://webservice.uts.umls.nlm.nih.gov/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(changeRecordDTO))]
    public partial class UtsWsHistoryControllerImplService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback getBequeathedToConceptCuisOperationCompleted;
        
        private System.Threading.SendOrPostCallback getConceptBequeathalsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getConceptDeletionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getConceptMergesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getMergedToConceptCuiOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAtomMovementsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTermMergesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getMergedToTermUiOperationCompleted;
        
        private System.Threading.SendOrPostCallback getMovedToConceptCuiOperationCompleted;
        
        private System.Threading.SendOrPostCallback getSourceAtomChangesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTermDeletionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTermStringDeletionsOperationCompleted;
        
        /// <remarks/>
        public UtsWsHistoryControllerImplService() {
            this.Url = "https://uts.nlm.nih.gov:443/services/nwsHistory";
        }
        
        /// <remarks/>
        public event getBequeathedToConceptCuisCompletedEventHandler getBequeathedToConceptCuisCompleted;
        
        /// <remarks/>
        public event getConceptBequeathalsCompletedEventHandler getConceptBequeathalsCompleted;
        
        /// <remarks/>
        public event getConceptDeletionsCompletedEventHandler getConceptDeletionsCompleted;
        
        /// <remarks/>
        public event getConceptMergesCompletedEventHandler getConceptMergesCompleted;
        
        /// <remarks/>
        public event getMergedToConceptCuiCompletedEventHandler getMergedToConceptCuiCompleted;
        
        /// <remarks/>
        public event getAtomMovementsCompletedEventHandler getAtomMovementsCompleted;
        
        /// <remarks/>
        public event getTermMergesCompletedEventHandler getTermMergesCompleted;
        
        /// <remarks/>
        public event getMergedToTermUiCompletedEventHandler getMergedToTermUiCompleted;
        
        /// <remarks/>
        public event getMovedToConceptCuiCompletedEventHandler getMovedToConceptCuiCompleted;
        
        /// <remarks/>
        public event getSourceAtomChangesCompletedEventHandler getSourceAtomChangesCompleted;
        
        /// <remarks/>
        public event getTermDeletionsCompletedEventHandler getTermDeletionsCompleted;
        
        /// <remarks/>
        public event getTermStringDeletionsCompletedEventHandler getTermStringDeletionsCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string[] getBequeathedToConceptCuis([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string conceptId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string targetVersion) {
            object[] results = this.Invoke("getBequeathedToConceptCuis", new object[] {
                        ticket,
                        version,
                        conceptId,
                        targetVersion});
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetBequeathedToConceptCuis(string ticket, string version, string conceptId, string targetVersion, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getBequeathedToConceptCuis", new object[] {
                        ticket,
                        version,
                        conceptId,
                        targetVersion}, callback, asyncState);
        }
        
        /// <remarks/>
        public string[] EndgetBequeathedToConceptCuis(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public void getBequeathedToConceptCuisAsync(string ticket, string version, string conceptId, string targetVersion) {
            this.getBequeathedToConceptCuisAsync(ticket, version, conceptId, targetVersion, null);
        }
        
        /// <remarks/>
        public void getBequeathedToConceptCuisAsync(string ticket, string version, string conceptId, string targetVersion, object userState) {
            if ((this.getBequeathedToConceptCuisOperationCompleted == null)) {
                this.getBequeathedToConceptCuisOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetBequeathedToConceptCuisOperationCompleted);
            }
            this.InvokeAsync("getBequeathedToConceptCuis", new object[] {
                        ticket,
                        version,
                        conceptId,
                        targetVersion}, this.getBequeathedToConceptCuisOperationCompleted, userState);
        }
        
        private void OngetBequeathedToConceptCuisOperationCompleted(object arg) {
            if ((this.getBequeathedToConceptCuisCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getBequeathedToConceptCuisCompleted(this, new getBequeathedToConceptCuisCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public conceptBequeathalDTO[] getConceptBequeathals([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string newerVersion, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string conceptId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string olderVersion) {
            object[] results = this.Invoke("getConceptBequeathals", new object[] {
                        ticket,
                        newerVersion,
                        conceptId,
                        olderVersion});
            return ((conceptBequeathalDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetConceptBequeathals(string ticket, string newerVersion, string conceptId, string olderVersion, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getConceptBequeathals", new object[] {
                        ticket,
                        newerVersion,
                        conceptId,
                        olderVersion}, callback, asyncState);
        }
        
        /// <remarks/>
        public conceptBequeathalDTO[] EndgetConceptBequeathals(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((conceptBequeathalDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getConceptBequeathalsAsync(string ticket, string newerVersion, string conceptId, string olderVersion) {
            this.getConceptBequeathalsAsync(ticket, newerVersion, conceptId, olderVersion, null);
        }
        
        /// <remarks/>
        public void getConceptBequeathalsAsync(string ticket, string newerVersion, string conceptId, string olderVersion, object userState) {
            if ((this.getConceptBequeathalsOperationCompleted == null)) {
                this.getConceptBequeathalsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetConceptBequeathalsOperationCompleted);
            }
            this.InvokeAsync("getConceptBequeathals", new object[] {
                        ticket,
                        newerVersion,
                        conceptId,
                        olderVersion}, this.getConceptBequeathalsOperationCompleted, userState);
        }
        
        private void OngetConceptBequeathalsOperationCompleted(object arg) {
            if ((this.getConceptBequeathalsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getConceptBequeathalsCompleted(this, new getConceptBequeathalsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public conceptDeathDTO[] getConceptDeletions([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string newerVersion, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string conceptId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string olderVersion) {
            object[] results = this.Invoke("getConceptDeletions", new object[] {
                        ticket,
                        newerVersion,
                        conceptId,
                        olderVersion});
            return ((conceptDeathDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetConceptDeletions(string ticket, string newerVersion, string conceptId, string olderVersion, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getConceptDeletions", new object[] {
                        ticket,
                        newerVersion,
                        conceptId,
                        olderVersion}, callback, asyncState);
        }
        
        /// <remarks/>
        public conceptDeathDTO[] EndgetConceptDeletions(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((conceptDeathDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getConceptDeletionsAsync(string ticket, string newerVersion, string conceptId, string olderVersion) {
            this.getConceptDeletionsAsync(ticket, newerVersion, conceptId, olderVersion, null);
        }
        
        /// <remarks/>
        public void getConceptDeletionsAsync(string ticket, string newerVersion, string conceptId, string olderVersion, object userState) {
            if ((this.getConceptDeletionsOperationCompleted == null)) {
                this.getConceptDeletionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetConceptDeletionsOperationCompleted);
            }
            this.InvokeAsync("getConceptDeletions", new object[] {
                        ticket,
                        newerVersion,
                        conceptId,
                        olderVersion}, this.getConceptDeletionsOperationCompleted, userState);
        }
        
        private void OngetConceptDeletionsOperationCompleted(object arg) {
            if ((this.getConceptDeletionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getConceptDeletionsCompleted(this, new getConceptDeletionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public conceptMergeDTO[] getConceptMerges([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string newerVersion, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string conceptId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string olderVersion) {
            object[] results = this.Invoke("getConceptMerges", new object[] {
                        ticket,
                        newerVersion,
                        conceptId,
                        olderVersion});
            return ((conceptMergeDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetConceptMerges(string ticket, string newerVersion, string conceptId, string olderVersion, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getConceptMerges", new object[] {
                        ticket,
                        newerVersion,
                        conceptId,
                        olderVersion}, callback, asyncState);
        }
        
        /// <remarks/>
        public conceptMergeDTO[] EndgetConceptMerges(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((conceptMergeDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getConceptMergesAsync(string ticket, string newerVersion, string conceptId, string olderVersion) {
            this.getConceptMergesAsync(ticket, newerVersion, conceptId, olderVersion, null);
        }
        
        /// <remarks/>
        public void getConceptMergesAsync(string ticket, string newerVersion, string conceptId, string olderVersion, object userState) {
            if ((this.getConceptMergesOperationCompleted == null)) {
                this.getConceptMergesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetConceptMergesOperationCompleted);
            }
            this.InvokeAsync("getConceptMerges", new object[] {
                        ticket,
                        newerVersion,
                        conceptId,
                        olderVersion}, this.getConceptMergesOperationCompleted, userState);
        }
        
        private void OngetConceptMergesOperationCompleted(object arg) {
            if ((this.getConceptMergesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getConceptMergesCompleted(this, new getConceptMergesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getMergedToConceptCui([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string conceptId) {
            object[] results = this.Invoke("getMergedToConceptCui", new object[] {
                        ticket,
                        version,
                        conceptId});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetMergedToConceptCui(string ticket, string version, string conceptId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getMergedToConceptCui", new object[] {
                        ticket,
                        version,
                        conceptId}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndgetMergedToConceptCui(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getMergedToConceptCuiAsync(string ticket, string version, string conceptId) {
            this.getMergedToConceptCuiAsync(ticket, version, conceptId, null);
        }
        
        /// <remarks/>
        public void getMergedToConceptCuiAsync(string ticket, string version, string conceptId, object userState) {
            if ((this.getMergedToConceptCuiOperationCompleted == null)) {
                this.getMergedToConceptCuiOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetMergedToConceptCuiOperationCompleted);
            }
            this.InvokeAsync("getMergedToConceptCui", new object[] {
                        ticket,
                        version,
                        conceptId}, this.getMergedToConceptCuiOperationCompleted, userState);
        }
        
        private void OngetMergedToConceptCuiOperationCompleted(object arg) {
            if ((this.getMergedToConceptCuiCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getMergedToConceptCuiCompleted(this, new getMergedToConceptCuiCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public atomMovementDTO[] getAtomMovements([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string atomId) {
            object[] results = this.Invoke("getAtomMovements", new object[] {
                        ticket,
                        version,
                        atomId});
            return ((atomMovementDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetAtomMovements(string ticket, string version, string atomId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAtomMovements", new object[] {
                        ticket,
                        version,
                        atomId}, callback, asyncState);
        }
        
        /// <remarks/>
        public atomMovementDTO[] EndgetAtomMovements(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((atomMovementDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getAtomMovementsAsync(string ticket, string version, string atomId) {
            this.getAtomMovementsAsync(ticket, version, atomId, null);
        }
        
        /// <remarks/>
        public void getAtomMovementsAsync(string ticket, string version, string atomId, object userState) {
            if ((this.getAtomMovementsOperationCompleted == null)) {
                this.getAtomMovementsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAtomMovementsOperationCompleted);
            }
            this.InvokeAsync("getAtomMovements", new object[] {
                        ticket,
                        version,
                        atomId}, this.getAtomMovementsOperationCompleted, userState);
        }
        
        private void OngetAtomMovementsOperationCompleted(object arg) {
            if ((this.getAtomMovementsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAtomMovementsCompleted(this, new getAtomMovementsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public termMergeDTO[] getTermMerges([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string termId) {
            object[] results = this.Invoke("getTermMerges", new object[] {
                        ticket,
                        version,
                        termId});
            return ((termMergeDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetTermMerges(string ticket, string version, string termId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTermMerges", new object[] {
                        ticket,
                        version,
                        termId}, callback, asyncState);
        }
        
        /// <remarks/>
        public termMergeDTO[] EndgetTermMerges(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((termMergeDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getTermMergesAsync(string ticket, string version, string termId) {
            this.getTermMergesAsync(ticket, version, termId, null);
        }
        
        /// <remarks/>
        public void getTermMergesAsync(string ticket, string version, string termId, object userState) {
            if ((this.getTermMergesOperationCompleted == null)) {
                this.getTermMergesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTermMergesOperationCompleted);
            }
            this.InvokeAsync("getTermMerges", new object[] {
                        ticket,
                        version,
                        termId}, this.getTermMergesOperationCompleted, userState);
        }
        
        private void OngetTermMergesOperationCompleted(object arg) {
            if ((this.getTermMergesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTermMergesCompleted(this, new getTermMergesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getMergedToTermUi([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string termId) {
            object[] results = this.Invoke("getMergedToTermUi", new object[] {
                        ticket,
                        version,
                        termId});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetMergedToTermUi(string ticket, string version, string termId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getMergedToTermUi", new object[] {
                        ticket,
                        version,
                        termId}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndgetMergedToTermUi(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getMergedToTermUiAsync(string ticket, string version, string termId) {
            this.getMergedToTermUiAsync(ticket, version, termId, null);
        }
        
        /// <remarks/>
        public void getMergedToTermUiAsync(string ticket, string version, string termId, object userState) {
            if ((this.getMergedToTermUiOperationCompleted == null)) {
                this.getMergedToTermUiOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetMergedToTermUiOperationCompleted);
            }
            this.InvokeAsync("getMergedToTermUi", new object[] {
                        ticket,
                        version,
                        termId}, this.getMergedToTermUiOperationCompleted, userState);
        }
        
        private void OngetMergedToTermUiOperationCompleted(object arg) {
            if ((this.getMergedToTermUiCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getMergedToTermUiCompleted(this, new getMergedToTermUiCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getMovedToConceptCui([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string atomId) {
            object[] results = this.Invoke("getMovedToConceptCui", new object[] {
                        ticket,
                        version,
                        atomId});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetMovedToConceptCui(string ticket, string version, string atomId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getMovedToConceptCui", new object[] {
                        ticket,
                        version,
                        atomId}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndgetMovedToConceptCui(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getMovedToConceptCuiAsync(string ticket, string version, string atomId) {
            this.getMovedToConceptCuiAsync(ticket, version, atomId, null);
        }
        
        /// <remarks/>
        public void getMovedToConceptCuiAsync(string ticket, string version, string atomId, object userState) {
            if ((this.getMovedToConceptCuiOperationCompleted == null)) {
                this.getMovedToConceptCuiOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetMovedToConceptCuiOperationCompleted);
            }
            this.InvokeAsync("getMovedToConceptCui", new object[] {
                        ticket,
                        version,
                        atomId}, this.getMovedToConceptCuiOperationCompleted, userState);
        }
        
        private void OngetMovedToConceptCuiOperationCompleted(object arg) {
            if ((this.getMovedToConceptCuiCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getMovedToConceptCuiCompleted(this, new getMovedToConceptCuiCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public sourceAtomChangeDTO[] getSourceAtomChanges([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string conceptId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string sourceAtomId) {
            object[] results = this.Invoke("getSourceAtomChanges", new object[] {
                        ticket,
                        version,
                        conceptId,
                        rootSourceAbbreviation,
                        sourceAtomId});
            return ((sourceAtomChangeDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetSourceAtomChanges(string ticket, string version, string conceptId, string rootSourceAbbreviation, string sourceAtomId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getSourceAtomChanges", new object[] {
                        ticket,
                        version,
                        conceptId,
                        rootSourceAbbreviation,
                        sourceAtomId}, callback, asyncState);
        }
        
        /// <remarks/>
        public sourceAtomChangeDTO[] EndgetSourceAtomChanges(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((sourceAtomChangeDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getSourceAtomChangesAsync(string ticket, string version, string conceptId, string rootSourceAbbreviation, string sourceAtomId) {
            this.getSourceAtomChangesAsync(ticket, version, conceptId, rootSourceAbbreviation, sourceAtomId, null);
        }
        
        /// <remarks/>
        public void getSourceAtomChangesAsync(string ticket, string version, string conceptId, string rootSourceAbbreviation, string sourceAtomId, object userState) {
            if ((this.getSourceAtomChangesOperationCompleted == null)) {
                this.getSourceAtomChangesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceAtomChangesOperationCompleted);
            }
            this.InvokeAsync("getSourceAtomChanges", new object[] {
                        ticket,
                        version,
                        conceptId,
                        rootSourceAbbreviation,
                        sourceAtomId}, this.getSourceAtomChangesOperationCompleted, userState);
        }
        
        private void OngetSourceAtomChangesOperationCompleted(object arg) {
            if ((this.getSourceAtomChangesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSourceAtomChangesCompleted(this, new getSourceAtomChangesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public termDeathDTO[] getTermDeletions([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string termId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string fromVersion) {
            object[] results = this.Invoke("getTermDeletions", new object[] {
                        ticket,
                        version,
                        termId,
                        fromVersion});
            return ((termDeathDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetTermDeletions(string ticket, string version, string termId, string fromVersion, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTermDeletions", new object[] {
                        ticket,
                        version,
                        termId,
                        fromVersion}, callback, asyncState);
        }
        
        /// <remarks/>
        public termDeathDTO[] EndgetTermDeletions(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((termDeathDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getTermDeletionsAsync(string ticket, string version, string termId, string fromVersion) {
            this.getTermDeletionsAsync(ticket, version, termId, fromVersion, null);
        }
        
        /// <remarks/>
        public void getTermDeletionsAsync(string ticket, string version, string termId, string fromVersion, object userState) {
            if ((this.getTermDeletionsOperationCompleted == null)) {
                this.getTermDeletionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTermDeletionsOperationCompleted);
            }
            this.InvokeAsync("getTermDeletions", new object[] {
                        ticket,
                        version,
                        termId,
                        fromVersion}, this.getTermDeletionsOperationCompleted, userState);
        }
        
        private void OngetTermDeletionsOperationCompleted(object arg) {
            if ((this.getTermDeletionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTermDeletionsCompleted(this, new getTermDeletionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public termStringDeathDTO[] getTermStringDeletions([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string termStringId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string fromVersion) {
            object[] results = this.Invoke("getTermStringDeletions", new object[] {
                        ticket,
                        version,
                        termStringId,
                        fromVersion});
            return ((termStringDeathDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetTermStringDeletions(string ticket, string version, string termStringId, string fromVersion, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTermStringDeletions", new object[] {
                        ticket,
                        version,
                        termStringId,
                        fromVersion}, callback, asyncState);
        }
        
        /// <remarks/>
        public termStringDeathDTO[] EndgetTermStringDeletions(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((termStringDeathDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getTermStringDeletionsAsync(string ticket, string version, string termStringId, string fromVersion) {
            this.getTermStringDeletionsAsync(ticket, version, termStringId, fromVersion, null);
        }
        
        /// <remarks/>
        public void getTermStringDeletionsAsync(string ticket, string version, string termStringId, string fromVersion, object userState) {
            if ((this.getTermStringDeletionsOperationCompleted == null)) {
                this.getTermStringDeletionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTermStringDeletionsOperationCompleted);
            }
            this.InvokeAsync("getTermStringDeletions", new object[] {
                        ticket,
                        version,
                        termStringId,
                        fromVersion}, this.getTermStringDeletionsOperationCompleted, userState);
        }
        
        private void OngetTermStringDeletionsOperationCompleted(object arg) {
            if ((this.getTermStringDeletionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTermStringDeletionsCompleted(this, new getTermStringDeletionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}

#pragma warning restore 1591
