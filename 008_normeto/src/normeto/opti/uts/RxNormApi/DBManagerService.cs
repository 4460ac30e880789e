namespace normeto.opti.uts.RxNormApi {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="RxNormDBServiceSoapBinding", Namespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(NDCProperty))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(PropertyConcept))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(RxDrugMember))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(AttributeGroup))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(Attribute))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(RxEdge))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(RxNode))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(RxMatchInfo))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(NDCDate))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(RxPropertyConcept))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(RxTermInfo))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(HistoricalNDCTime))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(NDCTime))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(RxConceptGroup))]
    public class DBManagerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback findRxcuiByStringOperationCompleted;
        
        private System.Threading.SendOrPostCallback findRxcuiByString1OperationCompleted;
        
        private System.Threading.SendOrPostCallback findRxcuiByString2OperationCompleted;
        
        private System.Threading.SendOrPostCallback findRxcuiByIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback findRxcuiById1OperationCompleted;
        
        private System.Threading.SendOrPostCallback getSpellingSuggestionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getRxConceptPropertiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getRelatedByRelationshipOperationCompleted;
        
        private System.Threading.SendOrPostCallback getRelatedByTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllRelatedInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDrugsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getNDCsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllNDCsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllHistoricalNDCsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getRxNormVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback getIdTypesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getRelaTypesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getSourceTypesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTermTypesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getProprietaryInformationOperationCompleted;
        
        private System.Threading.SendOrPostCallback getProprietaryInformation1OperationCompleted;
        
        private System.Threading.SendOrPostCallback getMultiIngredBrandOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDisplayTermsOperationCompleted;
        
        private System.Threading.SendOrPostCallback findRemappedOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllConceptsByTTYOperationCompleted;
        
        private System.Threading.SendOrPostCallback getPropCategoriesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getPropNamesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllPropertiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback filterByPropertyOperationCompleted;
        
        private System.Threading.SendOrPostCallback getRxPropertyOperationCompleted;
        
        private System.Threading.SendOrPostCallback getNDCStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback getRxcuiStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback getReverseRxcuiStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback getApproximateMatchOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAllClassesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getClassHierarchyOperationCompleted;
        
        private System.Threading.SendOrPostCallback getClassMembersOperationCompleted;
        
        private System.Threading.SendOrPostCallback getNDCPropertiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback closeOperationCompleted;
        
        public DBManagerService() {
            this.Url = "https://mor.nlm.nih.gov/axis/services/RxNormDBService";
        }
        
        public event findRxcuiByStringCompletedEventHandler findRxcuiByStringCompleted;
        
        public event findRxcuiByString1CompletedEventHandler findRxcuiByString1Completed;
        
        public event findRxcuiByString2CompletedEventHandler findRxcuiByString2Completed;
        
        public event findRxcuiByIdCompletedEventHandler findRxcuiByIdCompleted;
        
        public event findRxcuiById1CompletedEventHandler findRxcuiById1Completed;
        
        public event getSpellingSuggestionsCompletedEventHandler getSpellingSuggestionsCompleted;
        
        public event getRxConceptPropertiesCompletedEventHandler getRxConceptPropertiesCompleted;
        
        public event getRelatedByRelationshipCompletedEventHandler getRelatedByRelationshipCompleted;
        
        public event getRelatedByTypeCompletedEventHandler getRelatedByTypeCompleted;
        
        public event getAllRelatedInfoCompletedEventHandler getAllRelatedInfoCompleted;
        
        public event getDrugsCompletedEventHandler getDrugsCompleted;
        
        public event getNDCsCompletedEventHandler getNDCsCompleted;
        
        public event getAllNDCsCompletedEventHandler getAllNDCsCompleted;
        
        public event getAllHistoricalNDCsCompletedEventHandler getAllHistoricalNDCsCompleted;
        
        public event getRxNormVersionCompletedEventHandler getRxNormVersionCompleted;
        
        public event getIdTypesCompletedEventHandler getIdTypesCompleted;
        
        public event getRelaTypesCompletedEventHandler getRelaTypesCompleted;
        
        public event getSourceTypesCompletedEventHandler getSourceTypesCompleted;
        
        public event getTermTypesCompletedEventHandler getTermTypesCompleted;
        
        public event getProprietaryInformationCompletedEventHandler getProprietaryInformationCompleted;
        
        public event getProprietaryInformation1CompletedEventHandler getProprietaryInformation1Completed;
        
        public event getMultiIngredBrandCompletedEventHandler getMultiIngredBrandCompleted;
        
        public event getDisplayTermsCompletedEventHandler getDisplayTermsCompleted;
        
        public event findRemappedCompletedEventHandler findRemappedCompleted;
        
        public event getAllConceptsByTTYCompletedEventHandler getAllConceptsByTTYCompleted;
        
        public event getPropCategoriesCompletedEventHandler getPropCategoriesCompleted;
        
        public event getPropNamesCompletedEventHandler getPropNamesCompleted;
        
        public event getAllPropertiesCompletedEventHandler getAllPropertiesCompleted;
        
        public event filterByPropertyCompletedEventHandler filterByPropertyCompleted;
        
        public event getRxPropertyCompletedEventHandler getRxPropertyCompleted;
        
        public event getNDCStatusCompletedEventHandler getNDCStatusCompleted;
        
        public event getRxcuiStatusCompletedEventHandler getRxcuiStatusCompleted;
        
        public event getReverseRxcuiStatusCompletedEventHandler getReverseRxcuiStatusCompleted;
        
        public event getApproximateMatchCompletedEventHandler getApproximateMatchCompleted;
        
        public event getAllClassesCompletedEventHandler getAllClassesCompleted;
        
        public event getClassHierarchyCompletedEventHandler getClassHierarchyCompleted;
        
        public event getClassMembersCompletedEventHandler getClassMembersCompleted;
        
        public event getNDCPropertiesCompletedEventHandler getNDCPropertiesCompleted;
        
        public event closeCompletedEventHandler closeCompleted;
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("findRxcuiByStringReturn")]
        public string[] findRxcuiByString(string term) {
            object[] results = this.Invoke("findRxcuiByString", new object[] {
                        term});
            return ((string[])(results[0]));
        }
        
        public System.IAsyncResult BeginfindRxcuiByString(string term, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("findRxcuiByString", new object[] {
                        term}, callback, asyncState);
        }
        
        public string[] EndfindRxcuiByString(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        public void findRxcuiByStringAsync(string term) {
            this.findRxcuiByStringAsync(term, null);
        }
        
        public void findRxcuiByStringAsync(string term, object userState) {
            if ((this.findRxcuiByStringOperationCompleted == null)) {
                this.findRxcuiByStringOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindRxcuiByStringOperationCompleted);
            }
            this.InvokeAsync("findRxcuiByString", new object[] {
                        term}, this.findRxcuiByStringOperationCompleted, userState);
        }
        
        private void OnfindRxcuiByStringOperationCompleted(object arg) {
            if ((this.findRxcuiByStringCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.findRxcuiByStringCompleted(this, new findRxcuiByStringCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.WebMethodAttribute(MessageName="findRxcuiByString1")]
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("findRxcuiByStringReturn")]
        public string[] findRxcuiByString(string term, string[] sources, int allSourcesFlag) {
            object[] results = this.Invoke("findRxcuiByString1", new object[] {
                        term,
                        sources,
                        allSourcesFlag});
            return ((string[])(results[0]));
        }
        
        public System.IAsyncResult BeginfindRxcuiByString1(string term, string[] sources, int allSourcesFlag, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("findRxcuiByString1", new object[] {
                        term,
                        sources,
                        allSourcesFlag}, callback, asyncState);
        }
        
        public string[] EndfindRxcuiByString1(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        public void findRxcuiByString1Async(string term, string[] sources, int allSourcesFlag) {
            this.findRxcuiByString1Async(term, sources, allSourcesFlag, null);
        }
        
        public void findRxcuiByString1Async(string term, string[] sources, int allSourcesFlag, object userState) {
            if ((this.findRxcuiByString1OperationCompleted == null)) {
                this.findRxcuiByString1OperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindRxcuiByString1OperationCompleted);
            }
            this.InvokeAsync("findRxcuiByString1", new object[] {
                        term,
                        sources,
                        allSourcesFlag}, this.findRxcuiByString1OperationCompleted, userState);
        }
        
        private void OnfindRxcuiByString1OperationCompleted(object arg) {
            if ((this.findRxcuiByString1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.findRxcuiByString1Completed(this, new findRxcuiByString1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.WebMethodAttribute(MessageName="findRxcuiByString2")]
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("findRxcuiByStringReturn")]
        public string[] findRxcuiByString(string term, string[] sources, int allSourcesFlag, int matchType) {
            object[] results = this.Invoke("findRxcuiByString2", new object[] {
                        term,
                        sources,
                        allSourcesFlag,
                        matchType});
            return ((string[])(results[0]));
        }
        
        public System.IAsyncResult BeginfindRxcuiByString2(string term, string[] sources, int allSourcesFlag, int matchType, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("findRxcuiByString2", new object[] {
                        term,
                        sources,
                        allSourcesFlag,
                        matchType}, callback, asyncState);
        }
        
        public string[] EndfindRxcuiByString2(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        public void findRxcuiByString2Async(string term, string[] sources, int allSourcesFlag, int matchType) {
            this.findRxcuiByString2Async(term, sources, allSourcesFlag, matchType, null);
        }
        
        public void findRxcuiByString2Async(string term, string[] sources, int allSourcesFlag, int matchType, object userState) {
            if ((this.findRxcuiByString2OperationCompleted == null)) {
                this.findRxcuiByString2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindRxcuiByString2OperationCompleted);
            }
            this.InvokeAsync("findRxcuiByString2", new object[] {
                        term,
                        sources,
                        allSourcesFlag,
                        matchType}, this.findRxcuiByString2OperationCompleted, userState);
        }
        
        private void OnfindRxcuiByString2OperationCompleted(object arg) {
            if ((this.findRxcuiByString2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.findRxcuiByString2Completed(this, new findRxcuiByString2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("findRxcuiByIdReturn")]
        public string[] findRxcuiById(string idType, string id) {
            object[] results = this.Invoke("findRxcuiById", new object[] {
                        idType,
                        id});
            return ((string[])(results[0]));
        }
        
        public System.IAsyncResult BeginfindRxcuiById(string idType, string id, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("findRxcuiById", new object[] {
                        idType,
                        id}, callback, asyncState);
        }
        
        public string[] EndfindRxcuiById(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        public void findRxcuiByIdAsync(string idType, string id) {
            this.findRxcuiByIdAsync(idType, id, null);
        }
        
        public void findRxcuiByIdAsync(string idType, string id, object userState) {
            if ((this.findRxcuiByIdOperationCompleted == null)) {
                this.findRxcuiByIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindRxcuiByIdOperationCompleted);
            }
            this.InvokeAsync("findRxcuiById", new object[] {
                        idType,
                        id}, this.findRxcuiByIdOperationCompleted, userState);
        }
        
        private void OnfindRxcuiByIdOperationCompleted(object arg) {
            if ((this.findRxcuiByIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.findRxcuiByIdCompleted(this, new findRxcuiByIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.WebMethodAttribute(MessageName="findRxcuiById1")]
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("findRxcuiByIdReturn")]
        public string[] findRxcuiById(string idType, string id, int allSourcesFlag) {
            object[] results = this.Invoke("findRxcuiById1", new object[] {
                        idType,
                        id,
                        allSourcesFlag});
            return ((string[])(results[0]));
        }
        
        public System.IAsyncResult BeginfindRxcuiById1(string idType, string id, int allSourcesFlag, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("findRxcuiById1", new object[] {
                        idType,
                        id,
                        allSourcesFlag}, callback, asyncState);
        }
        
        public string[] EndfindRxcuiById1(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        public void findRxcuiById1Async(string idType, string id, int allSourcesFlag) {
            this.findRxcuiById1Async(idType, id, allSourcesFlag, null);
        }
        
        public void findRxcuiById1Async(string idType, string id, int allSourcesFlag, object userState) {
            if ((this.findRxcuiById1OperationCompleted == null)) {
                this.findRxcuiById1OperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindRxcuiById1OperationCompleted);
            }
            this.InvokeAsync("findRxcuiById1", new object[] {
                        idType,
                        id,
                        allSourcesFlag}, this.findRxcuiById1OperationCompleted, userState);
        }
        
        private void OnfindRxcuiById1OperationCompleted(object arg) {
            if ((this.findRxcuiById1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.findRxcuiById1Completed(this, new findRxcuiById1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getSpellingSuggestionsReturn")]
        public string[] getSpellingSuggestions(string term) {
            object[] results = this.Invoke("getSpellingSuggestions", new object[] {
                        term});
            return ((string[])(results[0]));
        }
        
        public System.IAsyncResult BegingetSpellingSuggestions(string term, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getSpellingSuggestions", new object[] {
                        term}, callback, asyncState);
        }
        
        public string[] EndgetSpellingSuggestions(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        public void getSpellingSuggestionsAsync(string term) {
            this.getSpellingSuggestionsAsync(term, null);
        }
        
        public void getSpellingSuggestionsAsync(string term, object userState) {
            if ((this.getSpellingSuggestionsOperationCompleted == null)) {
                this.getSpellingSuggestionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSpellingSuggestionsOperationCompleted);
            }
            this.InvokeAsync("getSpellingSuggestions", new object[] {
                        term}, this.getSpellingSuggestionsOperationCompleted, userState);
        }
        
        private void OngetSpellingSuggestionsOperationCompleted(object arg) {
            if ((this.getSpellingSuggestionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSpellingSuggestionsCompleted(this, new getSpellingSuggestionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getRxConceptPropertiesReturn")]
        public RxConcept getRxConceptProperties(string rxcui) {
            object[] results = this.Invoke("getRxConceptProperties", new object[] {
                        rxcui});
            return ((RxConcept)(results[0]));
        }
        
        public System.IAsyncResult BegingetRxConceptProperties(string rxcui, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getRxConceptProperties", new object[] {
                        rxcui}, callback, asyncState);
        }
        
        public RxConcept EndgetRxConceptProperties(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RxConcept)(results[0]));
        }
        
        public void getRxConceptPropertiesAsync(string rxcui) {
            this.getRxConceptPropertiesAsync(rxcui, null);
        }
        
        public void getRxConceptPropertiesAsync(string rxcui, object userState) {
            if ((this.getRxConceptPropertiesOperationCompleted == null)) {
                this.getRxConceptPropertiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRxConceptPropertiesOperationCompleted);
            }
            this.InvokeAsync("getRxConceptProperties", new object[] {
                        rxcui}, this.getRxConceptPropertiesOperationCompleted, userState);
        }
        
        private void OngetRxConceptPropertiesOperationCompleted(object arg) {
            if ((this.getRxConceptPropertiesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getRxConceptPropertiesCompleted(this, new getRxConceptPropertiesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getRelatedByRelationshipReturn")]
        public RxConceptGroup[] getRelatedByRelationship(string rxcui, string[] rela_list) {
            object[] results = this.Invoke("getRelatedByRelationship", new object[] {
                        rxcui,
                        rela_list});
            return ((RxConceptGroup[])(results[0]));
        }
        
        public System.IAsyncResult BegingetRelatedByRelationship(string rxcui, string[] rela_list, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getRelatedByRelationship", new object[] {
                        rxcui,
                        rela_list}, callback, asyncState);
        }
        
        public RxConceptGroup[] EndgetRelatedByRelationship(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RxConceptGroup[])(results[0]));
        }
        
        public void getRelatedByRelationshipAsync(string rxcui, string[] rela_list) {
            this.getRelatedByRelationshipAsync(rxcui, rela_list, null);
        }
        
        public void getRelatedByRelationshipAsync(string rxcui, string[] rela_list, object userState) {
            if ((this.getRelatedByRelationshipOperationCompleted == null)) {
                this.getRelatedByRelationshipOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRelatedByRelationshipOperationCompleted);
            }
            this.InvokeAsync("getRelatedByRelationship", new object[] {
                        rxcui,
                        rela_list}, this.getRelatedByRelationshipOperationCompleted, userState);
        }
        
        private void OngetRelatedByRelationshipOperationCompleted(object arg) {
            if ((this.getRelatedByRelationshipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getRelatedByRelationshipCompleted(this, new getRelatedByRelationshipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getRelatedByTypeReturn")]
        public RxConceptGroup[] getRelatedByType(string rxcui, string[] termType_list) {
            object[] results = this.Invoke("getRelatedByType", new object[] {
                        rxcui,
                        termType_list});
            return ((RxConceptGroup[])(results[0]));
        }
        
        public System.IAsyncResult BegingetRelatedByType(string rxcui, string[] termType_list, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getRelatedByType", new object[] {
                        rxcui,
                        termType_list}, callback, asyncState);
        }
        
        public RxConceptGroup[] EndgetRelatedByType(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RxConceptGroup[])(results[0]));
        }
        
        public void getRelatedByTypeAsync(string rxcui, string[] termType_list) {
            this.getRelatedByTypeAsync(rxcui, termType_list, null);
        }
        
        public void getRelatedByTypeAsync(string rxcui, string[] termType_list, object userState) {
            if ((this.getRelatedByTypeOperationCompleted == null)) {
                this.getRelatedByTypeOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRelatedByTypeOperationCompleted);
            }
            this.InvokeAsync("getRelatedByType", new object[] {
                        rxcui,
                        termType_list}, this.getRelatedByTypeOperationCompleted, userState);
        }
        
        private void OngetRelatedByTypeOperationCompleted(object arg) {
            if ((this.getRelatedByTypeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getRelatedByTypeCompleted(this, new getRelatedByTypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllRelatedInfoReturn")]
        public RxConceptGroup[] getAllRelatedInfo(string rxcui) {
            object[] results = this.Invoke("getAllRelatedInfo", new object[] {
                        rxcui});
            return ((RxConceptGroup[])(results[0]));
        }
        
        public System.IAsyncResult BegingetAllRelatedInfo(string rxcui, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllRelatedInfo", new object[] {
                        rxcui}, callback, asyncState);
        }
        
        public RxConceptGroup[] EndgetAllRelatedInfo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RxConceptGroup[])(results[0]));
        }
        
        public void getAllRelatedInfoAsync(string rxcui) {
            this.getAllRelatedInfoAsync(rxcui, null);
        }
        
        public void getAllRelatedInfoAsync(string rxcui, object userState) {
            if ((this.getAllRelatedInfoOperationCompleted == null)) {
                this.getAllRelatedInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllRelatedInfoOperationCompleted);
            }
            this.InvokeAsync("getAllRelatedInfo", new object[] {
                        rxcui}, this.getAllRelatedInfoOperationCompleted, userState);
        }
        
        private void OngetAllRelatedInfoOperationCompleted(object arg) {
            if ((this.getAllRelatedInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllRelatedInfoCompleted(this, new getAllRelatedInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getDrugsReturn")]
        public RxConceptGroup[] getDrugs(string name) {
            object[] results = this.Invoke("getDrugs", new object[] {
                        name});
            return ((RxConceptGroup[])(results[0]));
        }
        
        public System.IAsyncResult BegingetDrugs(string name, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getDrugs", new object[] {
                        name}, callback, asyncState);
        }
        
        public RxConceptGroup[] EndgetDrugs(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RxConceptGroup[])(results[0]));
        }
        
        public void getDrugsAsync(string name) {
            this.getDrugsAsync(name, null);
        }
        
        public void getDrugsAsync(string name, object userState) {
            if ((this.getDrugsOperationCompleted == null)) {
                this.getDrugsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDrugsOperationCompleted);
            }
            this.InvokeAsync("getDrugs", new object[] {
                        name}, this.getDrugsOperationCompleted, userState);
        }
        
        private void OngetDrugsOperationCompleted(object arg) {
            if ((this.getDrugsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDrugsCompleted(this, new getDrugsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getNDCsReturn")]
        public string[] getNDCs(string rxcui) {
            object[] results = this.Invoke("getNDCs", new object[] {
                        rxcui});
            return ((string[])(results[0]));
        }
        
        public System.IAsyncResult BegingetNDCs(string rxcui, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getNDCs", new object[] {
                        rxcui}, callback, asyncState);
        }
        
        public string[] EndgetNDCs(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        public void getNDCsAsync(string rxcui) {
            this.getNDCsAsync(rxcui, null);
        }
        
        public void getNDCsAsync(string rxcui, object userState) {
            if ((this.getNDCsOperationCompleted == null)) {
                this.getNDCsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetNDCsOperationCompleted);
            }
            this.InvokeAsync("getNDCs", new object[] {
                        rxcui}, this.getNDCsOperationCompleted, userState);
        }
        
        private void OngetNDCsOperationCompleted(object arg) {
            if ((this.getNDCsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getNDCsCompleted(this, new getNDCsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllNDCsReturn")]
        public NDCTime[] getAllNDCs(string rxcui, int allNDC) {
            object[] results = this.Invoke("getAllNDCs", new object[] {
                        rxcui,
                        allNDC});
            return ((NDCTime[])(results[0]));
        }
        
        public System.IAsyncResult BegingetAllNDCs(string rxcui, int allNDC, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllNDCs", new object[] {
                        rxcui,
                        allNDC}, callback, asyncState);
        }
        
        public NDCTime[] EndgetAllNDCs(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((NDCTime[])(results[0]));
        }
        
        public void getAllNDCsAsync(string rxcui, int allNDC) {
            this.getAllNDCsAsync(rxcui, allNDC, null);
        }
        
        public void getAllNDCsAsync(string rxcui, int allNDC, object userState) {
            if ((this.getAllNDCsOperationCompleted == null)) {
                this.getAllNDCsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllNDCsOperationCompleted);
            }
            this.InvokeAsync("getAllNDCs", new object[] {
                        rxcui,
                        allNDC}, this.getAllNDCsOperationCompleted, userState);
        }
        
        private void OngetAllNDCsOperationCompleted(object arg) {
            if ((this.getAllNDCsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllNDCsCompleted(this, new getAllNDCsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllHistoricalNDCsReturn")]
        public HistoricalNDCTime[] getAllHistoricalNDCs(string rxcui, int allNDC) {
            object[] results = this.Invoke("getAllHistoricalNDCs", new object[] {
                        rxcui,
                        allNDC});
            return ((HistoricalNDCTime[])(results[0]));
        }
        
        public System.IAsyncResult BegingetAllHistoricalNDCs(string rxcui, int allNDC, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllHistoricalNDCs", new object[] {
                        rxcui,
                        allNDC}, callback, asyncState);
        }
        
        public HistoricalNDCTime[] EndgetAllHistoricalNDCs(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((HistoricalNDCTime[])(results[0]));
        }
        
        public void getAllHistoricalNDCsAsync(string rxcui, int allNDC) {
            this.getAllHistoricalNDCsAsync(rxcui, allNDC, null);
        }
        
        public void getAllHistoricalNDCsAsync(string rxcui, int allNDC, object userState) {
            if ((this.getAllHistoricalNDCsOperationCompleted == null)) {
                this.getAllHistoricalNDCsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllHistoricalNDCsOperationCompleted);
            }
            this.InvokeAsync("getAllHistoricalNDCs", new object[] {
                        rxcui,
                        allNDC}, this.getAllHistoricalNDCsOperationCompleted, userState);
        }
        
        private void OngetAllHistoricalNDCsOperationCompleted(object arg) {
            if ((this.getAllHistoricalNDCsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllHistoricalNDCsCompleted(this, new getAllHistoricalNDCsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getRxNormVersionReturn")]
        public string getRxNormVersion() {
            object[] results = this.Invoke("getRxNormVersion", new object[0]);
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BegingetRxNormVersion(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getRxNormVersion", new object[0], callback, asyncState);
        }
        
        public string EndgetRxNormVersion(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void getRxNormVersionAsync() {
            this.getRxNormVersionAsync(null);
        }
        
        public void getRxNormVersionAsync(object userState) {
            if ((this.getRxNormVersionOperationCompleted == null)) {
                this.getRxNormVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRxNormVersionOperationCompleted);
            }
            this.InvokeAsync("getRxNormVersion", new object[0], this.getRxNormVersionOperationCompleted, userState);
        }
        
        private void OngetRxNormVersionOperationCompleted(object arg) {
            if ((this.getRxNormVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getRxNormVersionCompleted(this, new getRxNormVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getIdTypesReturn")]
        public string[] getIdTypes() {
            object[] results = this.Invoke("getIdTypes", new object[0]);
            return ((string[])(results[0]));
        }
        
        public System.IAsyncResult BegingetIdTypes(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getIdTypes", new object[0], callback, asyncState);
        }
        
        public string[] EndgetIdTypes(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        public void getIdTypesAsync() {
            this.getIdTypesAsync(null);
        }
        
        public void getIdTypesAsync(object userState) {
            if ((this.getIdTypesOperationCompleted == null)) {
                this.getIdTypesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetIdTypesOperationCompleted);
            }
            this.InvokeAsync("getIdTypes", new object[0], this.getIdTypesOperationCompleted, userState);
        }
        
        private void OngetIdTypesOperationCompleted(object arg) {
            if ((this.getIdTypesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getIdTypesCompleted(this, new getIdTypesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getRelaTypesReturn")]
        public string[] getRelaTypes() {
            object[] results = this.Invoke("getRelaTypes", new object[0]);
            return ((string[])(results[0]));
        }
        
        public System.IAsyncResult BegingetRelaTypes(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getRelaTypes", new object[0], callback, asyncState);
        }
        
        public string[] EndgetRelaTypes(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        public void getRelaTypesAsync() {
            this.getRelaTypesAsync(null);
        }
        
        public void getRelaTypesAsync(object userState) {
            if ((this.getRelaTypesOperationCompleted == null)) {
                this.getRelaTypesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRelaTypesOperationCompleted);
            }
            this.InvokeAsync("getRelaTypes", new object[0], this.getRelaTypesOperationCompleted, userState);
        }
        
        private void OngetRelaTypesOperationCompleted(object arg) {
            if ((this.getRelaTypesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getRelaTypesCompleted(this, new getRelaTypesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getSourceTypesReturn")]
        public string[] getSourceTypes() {
            object[] results = this.Invoke("getSourceTypes", new object[0]);
            return ((string[])(results[0]));
        }
        
        public System.IAsyncResult BegingetSourceTypes(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getSourceTypes", new object[0], callback, asyncState);
        }
        
        public string[] EndgetSourceTypes(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        public void getSourceTypesAsync() {
            this.getSourceTypesAsync(null);
        }
        
        public void getSourceTypesAsync(object userState) {
            if ((this.getSourceTypesOperationCompleted == null)) {
                this.getSourceTypesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceTypesOperationCompleted);
            }
            this.InvokeAsync("getSourceTypes", new object[0], this.getSourceTypesOperationCompleted, userState);
        }
        
        private void OngetSourceTypesOperationCompleted(object arg) {
            if ((this.getSourceTypesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSourceTypesCompleted(this, new getSourceTypesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTermTypesReturn")]
        public string[] getTermTypes() {
            object[] results = this.Invoke("getTermTypes", new object[0]);
            return ((string[])(results[0]));
        }
        
        public System.IAsyncResult BegingetTermTypes(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTermTypes", new object[0], callback, asyncState);
        }
        
        public string[] EndgetTermTypes(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        public void getTermTypesAsync() {
            this.getTermTypesAsync(null);
        }
        
        public void getTermTypesAsync(object userState) {
            if ((this.getTermTypesOperationCompleted == null)) {
                this.getTermTypesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTermTypesOperationCompleted);
            }
            this.InvokeAsync("getTermTypes", new object[0], this.getTermTypesOperationCompleted, userState);
        }
        
        private void OngetTermTypesOperationCompleted(object arg) {
            if ((this.getTermTypesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTermTypesCompleted(this, new getTermTypesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getProprietaryInformationReturn")]
        public RxTermInfo[] getProprietaryInformation(string rxcui, string[] sources, string proxyTicket) {
            object[] results = this.Invoke("getProprietaryInformation", new object[] {
                        rxcui,
                        sources,
                        proxyTicket});
            return ((RxTermInfo[])(results[0]));
        }
        
        public System.IAsyncResult BegingetProprietaryInformation(string rxcui, string[] sources, string proxyTicket, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProprietaryInformation", new object[] {
                        rxcui,
                        sources,
                        proxyTicket}, callback, asyncState);
        }
        
        public RxTermInfo[] EndgetProprietaryInformation(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RxTermInfo[])(results[0]));
        }
        
        public void getProprietaryInformationAsync(string rxcui, string[] sources, string proxyTicket) {
            this.getProprietaryInformationAsync(rxcui, sources, proxyTicket, null);
        }
        
        public void getProprietaryInformationAsync(string rxcui, string[] sources, string proxyTicket, object userState) {
            if ((this.getProprietaryInformationOperationCompleted == null)) {
                this.getProprietaryInformationOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetProprietaryInformationOperationCompleted);
            }
            this.InvokeAsync("getProprietaryInformation", new object[] {
                        rxcui,
                        sources,
                        proxyTicket}, this.getProprietaryInformationOperationCompleted, userState);
        }
        
        private void OngetProprietaryInformationOperationCompleted(object arg) {
            if ((this.getProprietaryInformationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getProprietaryInformationCompleted(this, new getProprietaryInformationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.WebMethodAttribute(MessageName="getProprietaryInformation1")]
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getProprietaryInformationReturn")]
        public RxTermInfo[] getProprietaryInformation(string rxcui, string[] sources, string proxyTicket, string rxaui) {
            object[] results = this.Invoke("getProprietaryInformation1", new object[] {
                        rxcui,
                        sources,
                        proxyTicket,
                        rxaui});
            return ((RxTermInfo[])(results[0]));
        }
        
        public System.IAsyncResult BegingetProprietaryInformation1(string rxcui, string[] sources, string proxyTicket, string rxaui, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getProprietaryInformation1", new object[] {
                        rxcui,
                        sources,
                        proxyTicket,
                        rxaui}, callback, asyncState);
        }
        
        public RxTermInfo[] EndgetProprietaryInformation1(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RxTermInfo[])(results[0]));
        }
        
        public void getProprietaryInformation1Async(string rxcui, string[] sources, string proxyTicket, string rxaui) {
            this.getProprietaryInformation1Async(rxcui, sources, proxyTicket, rxaui, null);
        }
        
        public void getProprietaryInformation1Async(string rxcui, string[] sources, string proxyTicket, string rxaui, object userState) {
            if ((this.getProprietaryInformation1OperationCompleted == null)) {
                this.getProprietaryInformation1OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetProprietaryInformation1OperationCompleted);
            }
            this.InvokeAsync("getProprietaryInformation1", new object[] {
                        rxcui,
                        sources,
                        proxyTicket,
                        rxaui}, this.getProprietaryInformation1OperationCompleted, userState);
        }
        
        private void OngetProprietaryInformation1OperationCompleted(object arg) {
            if ((this.getProprietaryInformation1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getProprietaryInformation1Completed(this, new getProprietaryInformation1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getMultiIngredBrandReturn")]
        public RxConcept[] getMultiIngredBrand(string[] ids) {
            object[] results = this.Invoke("getMultiIngredBrand", new object[] {
                        ids});
            return ((RxConcept[])(results[0]));
        }
        
        public System.IAsyncResult BegingetMultiIngredBrand(string[] ids, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getMultiIngredBrand", new object[] {
                        ids}, callback, asyncState);
        }
        
        public RxConcept[] EndgetMultiIngredBrand(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RxConcept[])(results[0]));
        }
        
        public void getMultiIngredBrandAsync(string[] ids) {
            this.getMultiIngredBrandAsync(ids, null);
        }
        
        public void getMultiIngredBrandAsync(string[] ids, object userState) {
            if ((this.getMultiIngredBrandOperationCompleted == null)) {
                this.getMultiIngredBrandOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetMultiIngredBrandOperationCompleted);
            }
            this.InvokeAsync("getMultiIngredBrand", new object[] {
                        ids}, this.getMultiIngredBrandOperationCompleted, userState);
        }
        
        private void OngetMultiIngredBrandOperationCompleted(object arg) {
            if ((this.getMultiIngredBrandCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getMultiIngredBrandCompleted(this, new getMultiIngredBrandCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getDisplayTermsReturn")]
        public string[] getDisplayTerms() {
            object[] results = this.Invoke("getDisplayTerms", new object[0]);
            return ((string[])(results[0]));
        }
        
        public System.IAsyncResult BegingetDisplayTerms(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getDisplayTerms", new object[0], callback, asyncState);
        }
        
        public string[] EndgetDisplayTerms(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        public void getDisplayTermsAsync() {
            this.getDisplayTermsAsync(null);
        }
        
        public void getDisplayTermsAsync(object userState) {
            if ((this.getDisplayTermsOperationCompleted == null)) {
                this.getDisplayTermsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDisplayTermsOperationCompleted);
            }
            this.InvokeAsync("getDisplayTerms", new object[0], this.getDisplayTermsOperationCompleted, userState);
        }
        
        private void OngetDisplayTermsOperationCompleted(object arg) {
            if ((this.getDisplayTermsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDisplayTermsCompleted(this, new getDisplayTermsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("findRemappedReturn")]
        public string[] findRemapped(string rxcui) {
            object[] results = this.Invoke("findRemapped", new object[] {
                        rxcui});
            return ((string[])(results[0]));
        }
        
        public System.IAsyncResult BeginfindRemapped(string rxcui, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("findRemapped", new object[] {
                        rxcui}, callback, asyncState);
        }
        
        public string[] EndfindRemapped(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        public void findRemappedAsync(string rxcui) {
            this.findRemappedAsync(rxcui, null);
        }
        
        public void findRemappedAsync(string rxcui, object userState) {
            if ((this.findRemappedOperationCompleted == null)) {
                this.findRemappedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindRemappedOperationCompleted);
            }
            this.InvokeAsync("findRemapped", new object[] {
                        rxcui}, this.findRemappedOperationCompleted, userState);
        }
        
        private void OnfindRemappedOperationCompleted(object arg) {
            if ((this.findRemappedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.findRemappedCompleted(this, new findRemappedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllConceptsByTTYReturn")]
        public RxMinimalConcept[] getAllConceptsByTTY(string[] ttyList) {
            object[] results = this.Invoke("getAllConceptsByTTY", new object[] {
                        ttyList});
            return ((RxMinimalConcept[])(results[0]));
        }
        
        public System.IAsyncResult BegingetAllConceptsByTTY(string[] ttyList, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllConceptsByTTY", new object[] {
                        ttyList}, callback, asyncState);
        }
        
        public RxMinimalConcept[] EndgetAllConceptsByTTY(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RxMinimalConcept[])(results[0]));
        }
        
        public void getAllConceptsByTTYAsync(string[] ttyList) {
            this.getAllConceptsByTTYAsync(ttyList, null);
        }
        
        public void getAllConceptsByTTYAsync(string[] ttyList, object userState) {
            if ((this.getAllConceptsByTTYOperationCompleted == null)) {
                this.getAllConceptsByTTYOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllConceptsByTTYOperationCompleted);
            }
            this.InvokeAsync("getAllConceptsByTTY", new object[] {
                        ttyList}, this.getAllConceptsByTTYOperationCompleted, userState);
        }
        
        private void OngetAllConceptsByTTYOperationCompleted(object arg) {
            if ((this.getAllConceptsByTTYCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllConceptsByTTYCompleted(this, new getAllConceptsByTTYCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getPropCategoriesReturn")]
        public string[] getPropCategories() {
            object[] results = this.Invoke("getPropCategories", new object[0]);
            return ((string[])(results[0]));
        }
        
        public System.IAsyncResult BegingetPropCategories(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getPropCategories", new object[0], callback, asyncState);
        }
        
        public string[] EndgetPropCategories(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        public void getPropCategoriesAsync() {
            this.getPropCategoriesAsync(null);
        }
        
        public void getPropCategoriesAsync(object userState) {
            if ((this.getPropCategoriesOperationCompleted == null)) {
                this.getPropCategoriesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetPropCategoriesOperationCompleted);
            }
            this.InvokeAsync("getPropCategories", new object[0], this.getPropCategoriesOperationCompleted, userState);
        }
        
        private void OngetPropCategoriesOperationCompleted(object arg) {
            if ((this.getPropCategoriesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getPropCategoriesCompleted(this, new getPropCategoriesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getPropNamesReturn")]
        public string[] getPropNames() {
            object[] results = this.Invoke("getPropNames", new object[0]);
            return ((string[])(results[0]));
        }
        
        public System.IAsyncResult BegingetPropNames(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getPropNames", new object[0], callback, asyncState);
        }
        
        public string[] EndgetPropNames(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        public void getPropNamesAsync() {
            this.getPropNamesAsync(null);
        }
        
        public void getPropNamesAsync(object userState) {
            if ((this.getPropNamesOperationCompleted == null)) {
                this.getPropNamesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetPropNamesOperationCompleted);
            }
            this.InvokeAsync("getPropNames", new object[0], this.getPropNamesOperationCompleted, userState);
        }
        
        private void OngetPropNamesOperationCompleted(object arg) {
            if ((this.getPropNamesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getPropNamesCompleted(this, new getPropNamesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllPropertiesReturn")]
        public RxPropertyConcept[] getAllProperties(string rxcui, string[] propCat) {
            object[] results = this.Invoke("getAllProperties", new object[] {
                        rxcui,
                        propCat});
            return ((RxPropertyConcept[])(results[0]));
        }
        
        public System.IAsyncResult BegingetAllProperties(string rxcui, string[] propCat, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllProperties", new object[] {
                        rxcui,
                        propCat}, callback, asyncState);
        }
        
        public RxPropertyConcept[] EndgetAllProperties(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RxPropertyConcept[])(results[0]));
        }
        
        public void getAllPropertiesAsync(string rxcui, string[] propCat) {
            this.getAllPropertiesAsync(rxcui, propCat, null);
        }
        
        public void getAllPropertiesAsync(string rxcui, string[] propCat, object userState) {
            if ((this.getAllPropertiesOperationCompleted == null)) {
                this.getAllPropertiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllPropertiesOperationCompleted);
            }
            this.InvokeAsync("getAllProperties", new object[] {
                        rxcui,
                        propCat}, this.getAllPropertiesOperationCompleted, userState);
        }
        
        private void OngetAllPropertiesOperationCompleted(object arg) {
            if ((this.getAllPropertiesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllPropertiesCompleted(this, new getAllPropertiesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("filterByPropertyReturn")]
        public string filterByProperty(string rxcui, string prop_name, string[] prop_value) {
            object[] results = this.Invoke("filterByProperty", new object[] {
                        rxcui,
                        prop_name,
                        prop_value});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginfilterByProperty(string rxcui, string prop_name, string[] prop_value, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("filterByProperty", new object[] {
                        rxcui,
                        prop_name,
                        prop_value}, callback, asyncState);
        }
        
        public string EndfilterByProperty(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void filterByPropertyAsync(string rxcui, string prop_name, string[] prop_value) {
            this.filterByPropertyAsync(rxcui, prop_name, prop_value, null);
        }
        
        public void filterByPropertyAsync(string rxcui, string prop_name, string[] prop_value, object userState) {
            if ((this.filterByPropertyOperationCompleted == null)) {
                this.filterByPropertyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfilterByPropertyOperationCompleted);
            }
            this.InvokeAsync("filterByProperty", new object[] {
                        rxcui,
                        prop_name,
                        prop_value}, this.filterByPropertyOperationCompleted, userState);
        }
        
        private void OnfilterByPropertyOperationCompleted(object arg) {
            if ((this.filterByPropertyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.filterByPropertyCompleted(this, new filterByPropertyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getRxPropertyReturn")]
        public RxPropertyConcept[] getRxProperty(string rxcui, string prop_name) {
            object[] results = this.Invoke("getRxProperty", new object[] {
                        rxcui,
                        prop_name});
            return ((RxPropertyConcept[])(results[0]));
        }
        
        public System.IAsyncResult BegingetRxProperty(string rxcui, string prop_name, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getRxProperty", new object[] {
                        rxcui,
                        prop_name}, callback, asyncState);
        }
        
        public RxPropertyConcept[] EndgetRxProperty(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RxPropertyConcept[])(results[0]));
        }
        
        public void getRxPropertyAsync(string rxcui, string prop_name) {
            this.getRxPropertyAsync(rxcui, prop_name, null);
        }
        
        public void getRxPropertyAsync(string rxcui, string prop_name, object userState) {
            if ((this.getRxPropertyOperationCompleted == null)) {
                this.getRxPropertyOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRxPropertyOperationCompleted);
            }
            this.InvokeAsync("getRxProperty", new object[] {
                        rxcui,
                        prop_name}, this.getRxPropertyOperationCompleted, userState);
        }
        
        private void OngetRxPropertyOperationCompleted(object arg) {
            if ((this.getRxPropertyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getRxPropertyCompleted(this, new getRxPropertyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getNDCStatusReturn")]
        public NDCStatus getNDCStatus(string ndc, string startDate, string endDate, int option) {
            object[] results = this.Invoke("getNDCStatus", new object[] {
                        ndc,
                        startDate,
                        endDate,
                        option});
            return ((NDCStatus)(results[0]));
        }
        
        public System.IAsyncResult BegingetNDCStatus(string ndc, string startDate, string endDate, int option, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getNDCStatus", new object[] {
                        ndc,
                        startDate,
                        endDate,
                        option}, callback, asyncState);
        }
        
        public NDCStatus EndgetNDCStatus(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((NDCStatus)(results[0]));
        }
        
        public void getNDCStatusAsync(string ndc, string startDate, string endDate, int option) {
            this.getNDCStatusAsync(ndc, startDate, endDate, option, null);
        }
        
        public void getNDCStatusAsync(string ndc, string startDate, string endDate, int option, object userState) {
            if ((this.getNDCStatusOperationCompleted == null)) {
                this.getNDCStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetNDCStatusOperationCompleted);
            }
            this.InvokeAsync("getNDCStatus", new object[] {
                        ndc,
                        startDate,
                        endDate,
                        option}, this.getNDCStatusOperationCompleted, userState);
        }
        
        private void OngetNDCStatusOperationCompleted(object arg) {
            if ((this.getNDCStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getNDCStatusCompleted(this, new getNDCStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getRxcuiStatusReturn")]
        public RxcuiStatus getRxcuiStatus(string rxcui) {
            object[] results = this.Invoke("getRxcuiStatus", new object[] {
                        rxcui});
            return ((RxcuiStatus)(results[0]));
        }
        
        public System.IAsyncResult BegingetRxcuiStatus(string rxcui, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getRxcuiStatus", new object[] {
                        rxcui}, callback, asyncState);
        }
        
        public RxcuiStatus EndgetRxcuiStatus(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RxcuiStatus)(results[0]));
        }
        
        public void getRxcuiStatusAsync(string rxcui) {
            this.getRxcuiStatusAsync(rxcui, null);
        }
        
        public void getRxcuiStatusAsync(string rxcui, object userState) {
            if ((this.getRxcuiStatusOperationCompleted == null)) {
                this.getRxcuiStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRxcuiStatusOperationCompleted);
            }
            this.InvokeAsync("getRxcuiStatus", new object[] {
                        rxcui}, this.getRxcuiStatusOperationCompleted, userState);
        }
        
        private void OngetRxcuiStatusOperationCompleted(object arg) {
            if ((this.getRxcuiStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getRxcuiStatusCompleted(this, new getRxcuiStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getReverseRxcuiStatusReturn")]
        public ReverseRxcuiStatus getReverseRxcuiStatus(string rxcui) {
            object[] results = this.Invoke("getReverseRxcuiStatus", new object[] {
                        rxcui});
            return ((ReverseRxcuiStatus)(results[0]));
        }
        
        public System.IAsyncResult BegingetReverseRxcuiStatus(string rxcui, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getReverseRxcuiStatus", new object[] {
                        rxcui}, callback, asyncState);
        }
        
        public ReverseRxcuiStatus EndgetReverseRxcuiStatus(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ReverseRxcuiStatus)(results[0]));
        }
        
        public void getReverseRxcuiStatusAsync(string rxcui) {
            this.getReverseRxcuiStatusAsync(rxcui, null);
        }
        
        public void getReverseRxcuiStatusAsync(string rxcui, object userState) {
            if ((this.getReverseRxcuiStatusOperationCompleted == null)) {
                this.getReverseRxcuiStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetReverseRxcuiStatusOperationCompleted);
            }
            this.InvokeAsync("getReverseRxcuiStatus", new object[] {
                        rxcui}, this.getReverseRxcuiStatusOperationCompleted, userState);
        }
        
        private void OngetReverseRxcuiStatusOperationCompleted(object arg) {
            if ((this.getReverseRxcuiStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getReverseRxcuiStatusCompleted(this, new getReverseRxcuiStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getApproximateMatchReturn")]
        public RxMatchGroup getApproximateMatch(string term, int ranks, int options) {
            object[] results = this.Invoke("getApproximateMatch", new object[] {
                        term,
                        ranks,
                        options});
            return ((RxMatchGroup)(results[0]));
        }
        
        public System.IAsyncResult BegingetApproximateMatch(string term, int ranks, int options, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getApproximateMatch", new object[] {
                        term,
                        ranks,
                        options}, callback, asyncState);
        }
        
        public RxMatchGroup EndgetApproximateMatch(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RxMatchGroup)(results[0]));
        }
        
        public void getApproximateMatchAsync(string term, int ranks, int options) {
            this.getApproximateMatchAsync(term, ranks, options, null);
        }
        
        public void getApproximateMatchAsync(string term, int ranks, int options, object userState) {
            if ((this.getApproximateMatchOperationCompleted == null)) {
                this.getApproximateMatchOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetApproximateMatchOperationCompleted);
            }
            this.InvokeAsync("getApproximateMatch", new object[] {
                        term,
                        ranks,
                        options}, this.getApproximateMatchOperationCompleted, userState);
        }
        
        private void OngetApproximateMatchOperationCompleted(object arg) {
            if ((this.getApproximateMatchCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getApproximateMatchCompleted(this, new getApproximateMatchCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAllClassesReturn")]
        public RxNode[] getAllClasses(string src, string type) {
            object[] results = this.Invoke("getAllClasses", new object[] {
                        src,
                        type});
            return ((RxNode[])(results[0]));
        }
        
        public System.IAsyncResult BegingetAllClasses(string src, string type, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAllClasses", new object[] {
                        src,
                        type}, callback, asyncState);
        }
        
        public RxNode[] EndgetAllClasses(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RxNode[])(results[0]));
        }
        
        public void getAllClassesAsync(string src, string type) {
            this.getAllClassesAsync(src, type, null);
        }
        
        public void getAllClassesAsync(string src, string type, object userState) {
            if ((this.getAllClassesOperationCompleted == null)) {
                this.getAllClassesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllClassesOperationCompleted);
            }
            this.InvokeAsync("getAllClasses", new object[] {
                        src,
                        type}, this.getAllClassesOperationCompleted, userState);
        }
        
        private void OngetAllClassesOperationCompleted(object arg) {
            if ((this.getAllClassesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllClassesCompleted(this, new getAllClassesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getClassHierarchyReturn")]
        public RxTree getClassHierarchy(string rxcui, string src, string type, int oneLevel) {
            object[] results = this.Invoke("getClassHierarchy", new object[] {
                        rxcui,
                        src,
                        type,
                        oneLevel});
            return ((RxTree)(results[0]));
        }
        
        public System.IAsyncResult BegingetClassHierarchy(string rxcui, string src, string type, int oneLevel, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getClassHierarchy", new object[] {
                        rxcui,
                        src,
                        type,
                        oneLevel}, callback, asyncState);
        }
        
        public RxTree EndgetClassHierarchy(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RxTree)(results[0]));
        }
        
        public void getClassHierarchyAsync(string rxcui, string src, string type, int oneLevel) {
            this.getClassHierarchyAsync(rxcui, src, type, oneLevel, null);
        }
        
        public void getClassHierarchyAsync(string rxcui, string src, string type, int oneLevel, object userState) {
            if ((this.getClassHierarchyOperationCompleted == null)) {
                this.getClassHierarchyOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetClassHierarchyOperationCompleted);
            }
            this.InvokeAsync("getClassHierarchy", new object[] {
                        rxcui,
                        src,
                        type,
                        oneLevel}, this.getClassHierarchyOperationCompleted, userState);
        }
        
        private void OngetClassHierarchyOperationCompleted(object arg) {
            if ((this.getClassHierarchyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getClassHierarchyCompleted(this, new getClassHierarchyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getClassMembersReturn")]
        public RxDrugMember[] getClassMembers(string id, string src, string rela, string trans, string[] ttyfilter) {
            object[] results = this.Invoke("getClassMembers", new object[] {
                        id,
                        src,
                        rela,
                        trans,
                        ttyfilter});
            return ((RxDrugMember[])(results[0]));
        }
        
        public System.IAsyncResult BegingetClassMembers(string id, string src, string rela, string trans, string[] ttyfilter, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getClassMembers", new object[] {
                        id,
                        src,
                        rela,
                        trans,
                        ttyfilter}, callback, asyncState);
        }
        
        public RxDrugMember[] EndgetClassMembers(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RxDrugMember[])(results[0]));
        }
        
        public void getClassMembersAsync(string id, string src, string rela, string trans, string[] ttyfilter) {
            this.getClassMembersAsync(id, src, rela, trans, ttyfilter, null);
        }
        
        public void getClassMembersAsync(string id, string src, string rela, string trans, string[] ttyfilter, object userState) {
            if ((this.getClassMembersOperationCompleted == null)) {
                this.getClassMembersOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetClassMembersOperationCompleted);
            }
            this.InvokeAsync("getClassMembers", new object[] {
                        id,
                        src,
                        rela,
                        trans,
                        ttyfilter}, this.getClassMembersOperationCompleted, userState);
        }
        
        private void OngetClassMembersOperationCompleted(object arg) {
            if ((this.getClassMembersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getClassMembersCompleted(this, new getClassMembersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getNDCPropertiesReturn")]
        public NDCProperty[] getNDCProperties(string id) {
            object[] results = this.Invoke("getNDCProperties", new object[] {
                        id});
            return ((NDCProperty[])(results[0]));
        }
        
        public System.IAsyncResult BegingetNDCProperties(string id, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getNDCProperties", new object[] {
                        id}, callback, asyncState);
        }
        
        public NDCProperty[] EndgetNDCProperties(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((NDCProperty[])(results[0]));
        }
        
        public void getNDCPropertiesAsync(string id) {
            this.getNDCPropertiesAsync(id, null);
        }
        
        public void getNDCPropertiesAsync(string id, object userState) {
            if ((this.getNDCPropertiesOperationCompleted == null)) {
                this.getNDCPropertiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetNDCPropertiesOperationCompleted);
            }
            this.InvokeAsync("getNDCProperties", new object[] {
                        id}, this.getNDCPropertiesOperationCompleted, userState);
        }
        
        private void OngetNDCPropertiesOperationCompleted(object arg) {
            if ((this.getNDCPropertiesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getNDCPropertiesCompleted(this, new getNDCPropertiesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://db.rxnorm.nlm.nih.gov", ResponseNamespace="https://mor.nlm.nih.gov/axis/services/RxNormDBService")]
        public void close() {
            this.Invoke("close", new object[0]);
        }
        
        public System.IAsyncResult Beginclose(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("close", new object[0], callback, asyncState);
        }
        
        public void Endclose(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void closeAsync() {
            this.closeAsync(null);
        }
        
        public void closeAsync(object userState) {
            if ((this.closeOperationCompleted == null)) {
                this.closeOperationCompleted = new System.Threading.SendOrPostCallback(this.OncloseOperationCompleted);
            }
            this.InvokeAsync("close", new object[0], this.closeOperationCompleted, userState);
        }
        
        private void OncloseOperationCompleted(object arg) {
            if ((this.closeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.closeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}
