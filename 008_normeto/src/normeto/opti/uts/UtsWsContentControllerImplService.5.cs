#pragma warning disable 1591

namespace normeto.opti.uts {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Xml;
    
    
    /// <remarks/>
    [System.Web.Services.WebServiceBindingAttribute(Name="UtsWsContentControllerImplPortBinding", Namespace="http://webservice.uts.umls.nlm.nih.gov/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(dataDTO))]
    public partial class UtsWsContentControllerImplService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        
        
        
        
        
        
        
        
        
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public definitionDTO[] getSourceConceptDefinitions([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string sourceConcept, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            object[] results = this.Invoke("getSourceConceptDefinitions", new object[] {
                        ticket,
                        version,
                        sourceConcept,
                        rootSourceAbbreviation,
                        psf});
            return ((definitionDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetSourceConceptDefinitions(string ticket, string version, string sourceConcept, string rootSourceAbbreviation, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getSourceConceptDefinitions", new object[] {
                        ticket,
                        version,
                        sourceConcept,
                        rootSourceAbbreviation,
                        psf}, callback, asyncState);
        }
        
        /// <remarks/>
        public definitionDTO[] EndgetSourceConceptDefinitions(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((definitionDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getSourceConceptDefinitionsAsync(string ticket, string version, string sourceConcept, string rootSourceAbbreviation, psf psf) {
            this.getSourceConceptDefinitionsAsync(ticket, version, sourceConcept, rootSourceAbbreviation, psf, null);
        }
        
        /// <remarks/>
        public void getSourceConceptDefinitionsAsync(string ticket, string version, string sourceConcept, string rootSourceAbbreviation, psf psf, object userState) {
            if ((this.getSourceConceptDefinitionsOperationCompleted == null)) {
                this.getSourceConceptDefinitionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceConceptDefinitionsOperationCompleted);
            }
            this.InvokeAsync("getSourceConceptDefinitions", new object[] {
                        ticket,
                        version,
                        sourceConcept,
                        rootSourceAbbreviation,
                        psf}, this.getSourceConceptDefinitionsOperationCompleted, userState);
        }
        
        private void OngetSourceConceptDefinitionsOperationCompleted(object arg) {
            if ((this.getSourceConceptDefinitionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSourceConceptDefinitionsCompleted(this, new getSourceConceptDefinitionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public definitionDTO[] getSourceDescriptorDefinitions([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string sourceDescriptor, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            object[] results = this.Invoke("getSourceDescriptorDefinitions", new object[] {
                        ticket,
                        version,
                        sourceDescriptor,
                        rootSourceAbbreviation,
                        psf});
            return ((definitionDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetSourceDescriptorDefinitions(string ticket, string version, string sourceDescriptor, string rootSourceAbbreviation, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getSourceDescriptorDefinitions", new object[] {
                        ticket,
                        version,
                        sourceDescriptor,
                        rootSourceAbbreviation,
                        psf}, callback, asyncState);
        }
        
        /// <remarks/>
        public definitionDTO[] EndgetSourceDescriptorDefinitions(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((definitionDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getSourceDescriptorDefinitionsAsync(string ticket, string version, string sourceDescriptor, string rootSourceAbbreviation, psf psf) {
            this.getSourceDescriptorDefinitionsAsync(ticket, version, sourceDescriptor, rootSourceAbbreviation, psf, null);
        }
        
        /// <remarks/>
        public void getSourceDescriptorDefinitionsAsync(string ticket, string version, string sourceDescriptor, string rootSourceAbbreviation, psf psf, object userState) {
            if ((this.getSourceDescriptorDefinitionsOperationCompleted == null)) {
                this.getSourceDescriptorDefinitionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceDescriptorDefinitionsOperationCompleted);
            }
            this.InvokeAsync("getSourceDescriptorDefinitions", new object[] {
                        ticket,
                        version,
                        sourceDescriptor,
                        rootSourceAbbreviation,
                        psf}, this.getSourceDescriptorDefinitionsOperationCompleted, userState);
        }
        
        private void OngetSourceDescriptorDefinitionsOperationCompleted(object arg) {
            if ((this.getSourceDescriptorDefinitionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSourceDescriptorDefinitionsCompleted(this, new getSourceDescriptorDefinitionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public attributeDTO[] getDefinitionAttributes([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string definitionId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            object[] results = this.Invoke("getDefinitionAttributes", new object[] {
                        ticket,
                        version,
                        definitionId,
                        psf});
            return ((attributeDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetDefinitionAttributes(string ticket, string version, string definitionId, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getDefinitionAttributes", new object[] {
                        ticket,
                        version,
                        definitionId,
                        psf}, callback, asyncState);
        }
        
        /// <remarks/>
        public attributeDTO[] EndgetDefinitionAttributes(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((attributeDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getDefinitionAttributesAsync(string ticket, string version, string definitionId, psf psf) {
            this.getDefinitionAttributesAsync(ticket, version, definitionId, psf, null);
        }
        
        /// <remarks/>
        public void getDefinitionAttributesAsync(string ticket, string version, string definitionId, psf psf, object userState) {
            if ((this.getDefinitionAttributesOperationCompleted == null)) {
                this.getDefinitionAttributesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDefinitionAttributesOperationCompleted);
            }
            this.InvokeAsync("getDefinitionAttributes", new object[] {
                        ticket,
                        version,
                        definitionId,
                        psf}, this.getDefinitionAttributesOperationCompleted, userState);
        }
        
        private void OngetDefinitionAttributesOperationCompleted(object arg) {
            if ((this.getDefinitionAttributesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDefinitionAttributesCompleted(this, new getDefinitionAttributesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public atomClusterRelationDTO[] getAtomCodeRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string atomId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            object[] results = this.Invoke("getAtomCodeRelations", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf});
            return ((atomClusterRelationDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetAtomCodeRelations(string ticket, string version, string atomId, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAtomCodeRelations", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf}, callback, asyncState);
        }
        
        /// <remarks/>
        public atomClusterRelationDTO[] EndgetAtomCodeRelations(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((atomClusterRelationDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getAtomCodeRelationsAsync(string ticket, string version, string atomId, psf psf) {
            this.getAtomCodeRelationsAsync(ticket, version, atomId, psf, null);
        }
        
        /// <remarks/>
        public void getAtomCodeRelationsAsync(string ticket, string version, string atomId, psf psf, object userState) {
            if ((this.getAtomCodeRelationsOperationCompleted == null)) {
                this.getAtomCodeRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAtomCodeRelationsOperationCompleted);
            }
            this.InvokeAsync("getAtomCodeRelations", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf}, this.getAtomCodeRelationsOperationCompleted, userState);
        }
        
        private void OngetAtomCodeRelationsOperationCompleted(object arg) {
            if ((this.getAtomCodeRelationsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAtomCodeRelationsCompleted(this, new getAtomCodeRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public atomClusterRelationDTO[] getAtomConceptRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string atomId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            object[] results = this.Invoke("getAtomConceptRelations", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf});
            return ((atomClusterRelationDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetAtomConceptRelations(string ticket, string version, string atomId, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAtomConceptRelations", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf}, callback, asyncState);
        }
        
        /// <remarks/>
        public atomClusterRelationDTO[] EndgetAtomConceptRelations(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((atomClusterRelationDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getAtomConceptRelationsAsync(string ticket, string version, string atomId, psf psf) {
            this.getAtomConceptRelationsAsync(ticket, version, atomId, psf, null);
        }
        
        /// <remarks/>
        public void getAtomConceptRelationsAsync(string ticket, string version, string atomId, psf psf, object userState) {
            if ((this.getAtomConceptRelationsOperationCompleted == null)) {
                this.getAtomConceptRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAtomConceptRelationsOperationCompleted);
            }
            this.InvokeAsync("getAtomConceptRelations", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf}, this.getAtomConceptRelationsOperationCompleted, userState);
        }
        
        private void OngetAtomConceptRelationsOperationCompleted(object arg) {
            if ((this.getAtomConceptRelationsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAtomConceptRelationsCompleted(this, new getAtomConceptRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public contentViewDTO[] getAtomContentViewMemberships([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string atomId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            object[] results = this.Invoke("getAtomContentViewMemberships", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf});
            return ((contentViewDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetAtomContentViewMemberships(string ticket, string version, string atomId, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAtomContentViewMemberships", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf}, callback, asyncState);
        }
        
        /// <remarks/>
        public contentViewDTO[] EndgetAtomContentViewMemberships(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((contentViewDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getAtomContentViewMembershipsAsync(string ticket, string version, string atomId, psf psf) {
            this.getAtomContentViewMembershipsAsync(ticket, version, atomId, psf, null);
        }
        
        /// <remarks/>
        public void getAtomContentViewMembershipsAsync(string ticket, string version, string atomId, psf psf, object userState) {
            if ((this.getAtomContentViewMembershipsOperationCompleted == null)) {
                this.getAtomContentViewMembershipsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAtomContentViewMembershipsOperationCompleted);
            }
            this.InvokeAsync("getAtomContentViewMemberships", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf}, this.getAtomContentViewMembershipsOperationCompleted, userState);
        }
        
        private void OngetAtomContentViewMembershipsOperationCompleted(object arg) {
            if ((this.getAtomContentViewMembershipsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAtomContentViewMembershipsCompleted(this, new getAtomContentViewMembershipsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public atomCooccurrenceDTO[] getAtomCooccurrences([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string atomId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            object[] results = this.Invoke("getAtomCooccurrences", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf});
            return ((atomCooccurrenceDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetAtomCooccurrences(string ticket, string version, string atomId, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAtomCooccurrences", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf}, callback, asyncState);
        }
        
        /// <remarks/>
        public atomCooccurrenceDTO[] EndgetAtomCooccurrences(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((atomCooccurrenceDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getAtomCooccurrencesAsync(string ticket, string version, string atomId, psf psf) {
            this.getAtomCooccurrencesAsync(ticket, version, atomId, psf, null);
        }
        
        /// <remarks/>
        public void getAtomCooccurrencesAsync(string ticket, string version, string atomId, psf psf, object userState) {
            if ((this.getAtomCooccurrencesOperationCompleted == null)) {
                this.getAtomCooccurrencesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAtomCooccurrencesOperationCompleted);
            }
            this.InvokeAsync("getAtomCooccurrences", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf}, this.getAtomCooccurrencesOperationCompleted, userState);
        }
        
        private void OngetAtomCooccurrencesOperationCompleted(object arg) {
            if ((this.getAtomCooccurrencesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAtomCooccurrencesCompleted(this, new getAtomCooccurrencesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public subheadingFrequencyDTO[] getCooccurrenceSubheadingFrequencies([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string cooccurrenceId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            object[] results = this.Invoke("getCooccurrenceSubheadingFrequencies", new object[] {
                        ticket,
                        version,
                        cooccurrenceId,
                        psf});
            return ((subheadingFrequencyDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetCooccurrenceSubheadingFrequencies(string ticket, string version, string cooccurrenceId, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getCooccurrenceSubheadingFrequencies", new object[] {
                        ticket,
                        version,
                        cooccurrenceId,
                        psf}, callback, asyncState);
        }
        
        /// <remarks/>
        public subheadingFrequencyDTO[] EndgetCooccurrenceSubheadingFrequencies(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((subheadingFrequencyDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getCooccurrenceSubheadingFrequenciesAsync(string ticket, string version, string cooccurrenceId, psf psf) {
            this.getCooccurrenceSubheadingFrequenciesAsync(ticket, version, cooccurrenceId, psf, null);
        }
        
        /// <remarks/>
        public void getCooccurrenceSubheadingFrequenciesAsync(string ticket, string version, string cooccurrenceId, psf psf, object userState) {
            if ((this.getCooccurrenceSubheadingFrequenciesOperationCompleted == null)) {
                this.getCooccurrenceSubheadingFrequenciesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCooccurrenceSubheadingFrequenciesOperationCompleted);
            }
            this.InvokeAsync("getCooccurrenceSubheadingFrequencies", new object[] {
                        ticket,
                        version,
                        cooccurrenceId,
                        psf}, this.getCooccurrenceSubheadingFrequenciesOperationCompleted, userState);
        }
        
        private void OngetCooccurrenceSubheadingFrequenciesOperationCompleted(object arg) {
            if ((this.getCooccurrenceSubheadingFrequenciesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getCooccurrenceSubheadingFrequenciesCompleted(this, new getCooccurrenceSubheadingFrequenciesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public atomRelationDTO[] getAtomAtomRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string atomId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            object[] results = this.Invoke("getAtomAtomRelations", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf});
            return ((atomRelationDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetAtomAtomRelations(string ticket, string version, string atomId, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAtomAtomRelations", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf}, callback, asyncState);
        }
        
        /// <remarks/>
        public atomRelationDTO[] EndgetAtomAtomRelations(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((atomRelationDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getAtomAtomRelationsAsync(string ticket, string version, string atomId, psf psf) {
            this.getAtomAtomRelationsAsync(ticket, version, atomId, psf, null);
        }
        
        /// <remarks/>
        public void getAtomAtomRelationsAsync(string ticket, string version, string atomId, psf psf, object userState) {
            if ((this.getAtomAtomRelationsOperationCompleted == null)) {
                this.getAtomAtomRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAtomAtomRelationsOperationCompleted);
            }
            this.InvokeAsync("getAtomAtomRelations", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf}, this.getAtomAtomRelationsOperationCompleted, userState);
        }
        
        private void OngetAtomAtomRelationsOperationCompleted(object arg) {
            if ((this.getAtomAtomRelationsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAtomAtomRelationsCompleted(this, new getAtomAtomRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public atomClusterRelationDTO[] getAtomSourceConceptRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string atomId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            object[] results = this.Invoke("getAtomSourceConceptRelations", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf});
            return ((atomClusterRelationDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetAtomSourceConceptRelations(string ticket, string version, string atomId, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAtomSourceConceptRelations", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf}, callback, asyncState);
        }
        
        /// <remarks/>
        public atomClusterRelationDTO[] EndgetAtomSourceConceptRelations(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((atomClusterRelationDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getAtomSourceConceptRelationsAsync(string ticket, string version, string atomId, psf psf) {
            this.getAtomSourceConceptRelationsAsync(ticket, version, atomId, psf, null);
        }
        
        /// <remarks/>
        public void getAtomSourceConceptRelationsAsync(string ticket, string version, string atomId, psf psf, object userState) {
            if ((this.getAtomSourceConceptRelationsOperationCompleted == null)) {
                this.getAtomSourceConceptRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAtomSourceConceptRelationsOperationCompleted);
            }
            this.InvokeAsync("getAtomSourceConceptRelations", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf}, this.getAtomSourceConceptRelationsOperationCompleted, userState);
        }
        
        private void OngetAtomSourceConceptRelationsOperationCompleted(object arg) {
            if ((this.getAtomSourceConceptRelationsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAtomSourceConceptRelationsCompleted(this, new getAtomSourceConceptRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public atomClusterRelationDTO[] getAtomSourceDescriptorRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string atomId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            object[] results = this.Invoke("getAtomSourceDescriptorRelations", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf});
            return ((atomClusterRelationDTO[])(results[0]));
        }
    }
}

#pragma warning restore 1591
