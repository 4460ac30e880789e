using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
namespace normeto.opti.uts {

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="UtsWsMetadataControllerImplPortBinding", Namespace="http://webservice.uts.umls.nlm.nih.gov/")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(validDTO))]
public class UtsWsMetadataControllerImplService : System.Web.Services.Protocols.SoapHttpClientProtocol {
    
    private System.Threading.SendOrPostCallback getSourceOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAttributeNameOperationCompleted;
    
    private System.Threading.SendOrPostCallback getLanguageOperationCompleted;
    
    private System.Threading.SendOrPostCallback getCurrentUMLSVersionOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAllUMLSVersionsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAcquisitionContactInformationOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAdditionalRelationLabelOperationCompleted;
    
    private System.Threading.SendOrPostCallback getCharacterSetOperationCompleted;
    
    private System.Threading.SendOrPostCallback getContentContactInformationOperationCompleted;
    
    private System.Threading.SendOrPostCallback getCooccurrenceTypeOperationCompleted;
    
    private System.Threading.SendOrPostCallback getCurrentVersionSourceOperationCompleted;
    
    private System.Threading.SendOrPostCallback getGeneralMetadataEntryOperationCompleted;
    
    private System.Threading.SendOrPostCallback getIdentifierTypeOperationCompleted;
    
    private System.Threading.SendOrPostCallback getLicenseContactInformationOperationCompleted;
    
    private System.Threading.SendOrPostCallback getRelationLabelOperationCompleted;
    
    private System.Threading.SendOrPostCallback getRootSourceOperationCompleted;
    
    private System.Threading.SendOrPostCallback getRootSourceSynonymousNamesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceAttributeNameOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceAttributeNamesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceCitationOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceRelationLabelOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceRelationLabelsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceTermTypeOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceTermTypesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSubEquivalentAttributeNamesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSubheadingOperationCompleted;
    
    private System.Threading.SendOrPostCallback getTermTypeOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAllAdditionalRelationLabelsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAllAttributeNamesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAllCharacterSetsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAllCooccurrenceTypesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAllEquivalentAttributeNamesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAllLanguagesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAllRelationLabelsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getRootSourcesByLanguageOperationCompleted;
    
    private System.Threading.SendOrPostCallback getRootSourcesByRestrictionLevelOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAllRootSourcesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAllSourceAttributeNamesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAllSourceCitationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAllSourceRelationLabelsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAllSourcesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAllSourceTermTypesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAllSubheadingsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAllSuperAttributeNamesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAllTermTypesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getVersionedSourcesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getUpdatedSourcesByVersionOperationCompleted;
    
    private System.Threading.SendOrPostCallback getRootSourcesByFamilyOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAllRootSourceFamiliesOperationCompleted;
    
    /// <remarks/>
    public UtsWsMetadataControllerImplService() {
        this.Url = "https://uts.nlm.nih.gov:443/services/nwsMetadata";
    }
    
    /// <remarks/>
    public event getSourceCompletedEventHandler getSourceCompleted;
    
    /// <remarks/>
    public event getAttributeNameCompletedEventHandler getAttributeNameCompleted;
    
    /// <remarks/>
    public event getLanguageCompletedEventHandler getLanguageCompleted;
    
    /// <remarks/>
    public event getCurrentUMLSVersionCompletedEventHandler getCurrentUMLSVersionCompleted;
    
    /// <remarks/>
    public event getAllUMLSVersionsCompletedEventHandler getAllUMLSVersionsCompleted;
    
    /// <remarks/>
    public event getAcquisitionContactInformationCompletedEventHandler getAcquisitionContactInformationCompleted;
    
    /// <remarks/>
    public event getAdditionalRelationLabelCompletedEventHandler getAdditionalRelationLabelCompleted;
    
    /// <remarks/>
    public event getCharacterSetCompletedEventHandler getCharacterSetCompleted;
    
    /// <remarks/>
    public event getContentContactInformationCompletedEventHandler getContentContactInformationCompleted;
    
    /// <remarks/>
    public event getCooccurrenceTypeCompletedEventHandler getCooccurrenceTypeCompleted;
    
    /// <remarks/>
    public event getCurrentVersionSourceCompletedEventHandler getCurrentVersionSourceCompleted;
    
    /// <remarks/>
    public event getGeneralMetadataEntryCompletedEventHandler getGeneralMetadataEntryCompleted;
    
    /// <remarks/>
    public event getIdentifierTypeCompletedEventHandler getIdentifierTypeCompleted;
    
    /// <remarks/>
    public event getLicenseContactInformationCompletedEventHandler getLicenseContactInformationCompleted;
    
    /// <remarks/>
    public event getRelationLabelCompletedEventHandler getRelationLabelCompleted;
    
    /// <remarks/>
    public event getRootSourceCompletedEventHandler getRootSourceCompleted;
    
    /// <remarks/>
    public event getRootSourceSynonymousNamesCompletedEventHandler getRootSourceSynonymousNamesCompleted;
    
    /// <remarks/>
    public event getSourceAttributeNameCompletedEventHandler getSourceAttributeNameCompleted;
    
    /// <remarks/>
    public event getSourceAttributeNamesCompletedEventHandler getSourceAttributeNamesCompleted;
    
    /// <remarks/>
    public event getSourceCitationCompletedEventHandler getSourceCitationCompleted;
    
    /// <remarks/>
    public event getSourceRelationLabelCompletedEventHandler getSourceRelationLabelCompleted;
    
    /// <remarks/>
    public event getSourceRelationLabelsCompletedEventHandler getSourceRelationLabelsCompleted;
    
    /// <remarks/>
    public event getSourceTermTypeCompletedEventHandler getSourceTermTypeCompleted;
    
    /// <remarks/>
    public event getSourceTermTypesCompletedEventHandler getSourceTermTypesCompleted;
    
    /// <remarks/>
    public event getSubEquivalentAttributeNamesCompletedEventHandler getSubEquivalentAttributeNamesCompleted;
    
    /// <remarks/>
    public event getSubheadingCompletedEventHandler getSubheadingCompleted;
    
    /// <remarks/>
    public event getTermTypeCompletedEventHandler getTermTypeCompleted;
    
    /// <remarks/>
    public event getAllAdditionalRelationLabelsCompletedEventHandler getAllAdditionalRelationLabelsCompleted;
    
    /// <remarks/>
    public event getAllAttributeNamesCompletedEventHandler getAllAttributeNamesCompleted;
    
    /// <remarks/>
    public event getAllCharacterSetsCompletedEventHandler getAllCharacterSetsCompleted;
    
    /// <remarks/>
    public event getAllCooccurrenceTypesCompletedEventHandler getAllCooccurrenceTypesCompleted;
    
    /// <remarks/>
    public event getAllEquivalentAttributeNamesCompletedEventHandler getAllEquivalentAttributeNamesCompleted;
    
    /// <remarks/>
    public event getAllLanguagesCompletedEventHandler getAllLanguagesCompleted;
    
    /// <remarks/>
    public event getAllRelationLabelsCompletedEventHandler getAllRelationLabelsCompleted;
    
    /// <remarks/>
    public event getRootSourcesByLanguageCompletedEventHandler getRootSourcesByLanguageCompleted;
    
    /// <remarks/>
    public event getRootSourcesByRestrictionLevelCompletedEventHandler getRootSourcesByRestrictionLevelCompleted;
    
    /// <remarks/>
    public event getAllRootSourcesCompletedEventHandler getAllRootSourcesCompleted;
    
    /// <remarks/>
    public event getAllSourceAttributeNamesCompletedEventHandler getAllSourceAttributeNamesCompleted;
    
    /// <remarks/>
    public event getAllSourceCitationsCompletedEventHandler getAllSourceCitationsCompleted;
    
    /// <remarks/>
    public event getAllSourceRelationLabelsCompletedEventHandler getAllSourceRelationLabelsCompleted;
    
     /// <remarks/>
    public event getAllSourcesCompletedEventHandler getAllSourcesCompleted;

     /// <remarks/>
    public event getAllSourceTermTypesCompletedEventHandler getAllSourceTermTypesCompleted;

    /// <remarks/>
    public event getAllSubheadingsCompletedEventHandler getAllSubheadingsCompleted;

    /// <remarks/>
    public event getAllSuperAttributeNamesCompletedEventHandler getAllSuperAttributeNamesCompleted;

    /// <remarks/>
    public event getAllTermTypesCompletedEventHandler getAllTermTypesCompleted;

    /// <remarks/>
    public event getVersionedSourcesCompletedEventHandler getVersionedSourcesCompleted;

    /// <remarks/>
    public event getUpdatedSourcesByVersionCompletedEventHandler getUpdatedSourcesByVersionCompleted;

    /// <remarks/>
    public event getRootSourcesByFamilyCompletedEventHandler getRootSourcesByFamilyCompleted;

    /// <remarks/>
    public event getAllRootSourceFamiliesCompletedEventHandler getAllRootSourceFamiliesCompleted;

    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceDTO getSource([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string versionedSourceAbbreviation) {
        object[] results = this.Invoke("getSource", new object[] {
                    ticket,
                    version,
                    versionedSourceAbbreviation});
        return ((sourceDTO)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetSource(string ticket, string version, string versionedSourceAbbreviation, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSource", new object[] {
                    ticket,
                    version,
                    versionedSourceAbbreviation}, callback, asyncState);
    }
    
    /// <remarks/>
    public sourceDTO EndgetSource(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceDTO)(results[0]));
    }
    
    /// <remarks/>
    public void getSourceAsync(string ticket, string version, string versionedSourceAbbreviation) {
        this.getSourceAsync(ticket, version, versionedSourceAbbreviation, null);
    }
    
    /// <remarks/>
    public void getSourceAsync(string ticket, string version, string versionedSourceAbbreviation, object userState) {
        if ((this.getSourceOperationCompleted == null)) {
            this.getSourceOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceOperationCompleted);
        }
        this.InvokeAsync("getSource", new object[] {
                    ticket,
                    version,
                    versionedSourceAbbreviation}, this.getSourceOperationCompleted, userState);
    }
    
    private void OngetSourceOperationCompleted(object arg) {
        if ((this.getSourceCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getSourceCompleted(this, new getSourceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public attributeNameDTO getAttributeName([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string attributeName) {
        object[] results = this.Invoke("getAttributeName", new object[] {
                    ticket,
                    version,
                    attributeName});
        return ((attributeNameDTO)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetAttributeName(string ticket, string version, string attributeName, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAttributeName", new object[] {
                    ticket,
                    version,
                    attributeName}, callback, asyncState);
    }
    
    /// <remarks/>
    public attributeNameDTO EndgetAttributeName(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((attributeNameDTO)(results[0]));
    }
    
    /// <remarks/>
    public void getAttributeNameAsync(string ticket, string version, string attributeName) {
        this.getAttributeNameAsync(ticket, version, attributeName, null);
    }
    
    /// <remarks/>
    public void getAttributeNameAsync(string ticket, string version, string attributeName, object userState) {
        if ((this.getAttributeNameOperationCompleted == null)) {
            this.getAttributeNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAttributeNameOperationCompleted);
        }
        this.InvokeAsync("getAttributeName", new object[] {
                    ticket,
                    version,
                    attributeName}, this.getAttributeNameOperationCompleted, userState);
    }
    
    private void OngetAttributeNameOperationCompleted(object arg) {
        if ((this.getAttributeNameCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getAttributeNameCompleted(this, new getAttributeNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public languageDTO getLanguage([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string language) {
        object[] results = this.Invoke("getLanguage", new object[] {
                    ticket,
                    version,
                    language});
        return ((languageDTO)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetLanguage(string ticket, string version, string language, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getLanguage", new object[] {
                    ticket,
                    version,
                    language}, callback, asyncState);
    }
    
    /// <remarks/>
    public languageDTO EndgetLanguage(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((languageDTO)(results[0]));
    }
    
    /// <remarks/>
    public void getLanguageAsync(string ticket, string version, string language) {
        this.getLanguageAsync(ticket, version, language, null);
    }
    
    /// <remarks/>
    public void getLanguageAsync(string ticket, string version, string language, object userState) {
        if ((this.getLanguageOperationCompleted == null)) {
            this.getLanguageOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetLanguageOperationCompleted);
        }
        this.InvokeAsync("getLanguage", new object[] {
                    ticket,
                    version,
                    language}, this.getLanguageOperationCompleted, userState);
    }
    
    private void OngetLanguageOperationCompleted(object arg) {
        if ((this.getLanguageCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getLanguageCompleted(this, new getLanguageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string getCurrentUMLSVersion([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket) {
        object[] results = this.Invoke("getCurrentUMLSVersion", new object[] {
                    ticket});
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetCurrentUMLSVersion(string ticket, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getCurrentUMLSVersion", new object[] {
                    ticket}, callback, asyncState);
    }
    
    /// <remarks/>
    public string EndgetCurrentUMLSVersion(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public void getCurrentUMLSVersionAsync(string ticket) {
        this.getCurrentUMLSVersionAsync(ticket, null);
    }
    
    /// <remarks/>
    public void getCurrentUMLSVersionAsync(string ticket, object userState) {
        if ((this.getCurrentUMLSVersionOperationCompleted == null)) {
            this.getCurrentUMLSVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCurrentUMLSVersionOperationCompleted);
        }
        this.InvokeAsync("getCurrentUMLSVersion", new object[] {
                    ticket}, this.getCurrentUMLSVersionOperationCompleted, userState);
    }
    
    private void OngetCurrentUMLSVersionOperationCompleted(object arg) {
        if ((this.getCurrentUMLSVersionCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getCurrentUMLSVersionCompleted(this, new getCurrentUMLSVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string getAllUMLSVersions([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket) {
        object[] results = this.Invoke("getAllUMLSVersions", new object[] {
                    ticket});
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetAllUMLSVersions(string ticket, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAllUMLSVersions", new object[] {
                    ticket}, callback, asyncState);
    }
    
    /// <remarks/>
    public string EndgetAllUMLSVersions(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public void getAllUMLSVersionsAsync(string ticket) {
        this.getAllUMLSVersionsAsync(ticket, null);
    }
    
    /// <remarks/>
    public void getAllUMLSVersionsAsync(string ticket, object userState) {
        if ((this.getAllUMLSVersionsOperationCompleted == null)) {
            this.getAllUMLSVersionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllUMLSVersionsOperationCompleted);
        }
        this.InvokeAsync("getAllUMLSVersions", new object[] {
                    ticket}, this.getAllUMLSVersionsOperationCompleted, userState);
    }
    
    private void OngetAllUMLSVersionsOperationCompleted(object arg) {
        if ((this.getAllUMLSVersionsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getAllUMLSVersionsCompleted(this, new getAllUMLSVersionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public contactInformationDTO getAcquisitionContactInformation([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation) {
        object[] results = this.Invoke("getAcquisitionContactInformation", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation});
        return ((contactInformationDTO)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetAcquisitionContactInformation(string ticket, string version, string rootSourceAbbreviation, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAcquisitionContactInformation", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation}, callback, asyncState);
    }
    
    /// <remarks/>
    public contactInformationDTO EndgetAcquisitionContactInformation(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((contactInformationDTO)(results[0]));
    }
    
    /// <remarks/>
    public void getAcquisitionContactInformationAsync(string ticket, string version, string rootSourceAbbreviation) {
        this.getAcquisitionContactInformationAsync(ticket, version, rootSourceAbbreviation, null);
    }
    
    /// <remarks/>
    public void getAcquisitionContactInformationAsync(string ticket, string version, string rootSourceAbbreviation, object userState) {
        if ((this.getAcquisitionContactInformationOperationCompleted == null)) {
            this.getAcquisitionContactInformationOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAcquisitionContactInformationOperationCompleted);
        }
        this.InvokeAsync("getAcquisitionContactInformation", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation}, this.getAcquisitionContactInformationOperationCompleted, userState);
    }
    
    private void OngetAcquisitionContactInformationOperationCompleted(object arg) {
        if ((this.getAcquisitionContactInformationCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getAcquisitionContactInformationCompleted(this, new getAcquisitionContactInformationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public additionalRelationLabelDTO getAdditionalRelationLabel([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string additionalRelationLabel) {
        object[] results = this.Invoke("getAdditionalRelationLabel", new object[] {
                    ticket,
                    version,
                    additionalRelationLabel});
        return ((additionalRelationLabelDTO)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetAdditionalRelationLabel(string ticket, string version, string additionalRelationLabel, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAdditionalRelationLabel", new object[] {
                    ticket,
                    version,
                    additionalRelationLabel}, callback, asyncState);
    }
    
    /// <remarks/>
    public additionalRelationLabelDTO EndgetAdditionalRelationLabel(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((additionalRelationLabelDTO)(results[0]));
    }
    
    /// <remarks/>
    public void getAdditionalRelationLabelAsync(string ticket, string version, string additionalRelationLabel) {
        this.getAdditionalRelationLabelAsync(ticket, version, additionalRelationLabel, null);
    }
    
    /// <remarks/>
    public void getAdditionalRelationLabelAsync(string ticket, string version, string additionalRelationLabel, object userState) {
        if ((this.getAdditionalRelationLabelOperationCompleted == null)) {
            this.getAdditionalRelationLabelOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAdditionalRelationLabelOperationCompleted);
        }
        this.InvokeAsync("getAdditionalRelationLabel", new object[] {
                    ticket,
                    version,
                    additionalRelationLabel}, this.getAdditionalRelationLabelOperationCompleted, userState);
    }
    
    private void OngetAdditionalRelationLabelOperationCompleted(object arg) {
        if ((this.getAdditionalRelationLabelCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getAdditionalRelationLabelCompleted(this, new getAdditionalRelationLabelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public characterSetDTO getCharacterSet([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string characterSet) {
        object[] results = this.Invoke("getCharacterSet", new object[] {
                    ticket,
                    version,
                    characterSet});
        return ((characterSetDTO)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetCharacterSet(string ticket, string version, string characterSet, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getCharacterSet", new object[] {
                    ticket,
                    version,
                    characterSet}, callback, asyncState);
    }
    
    /// <remarks/>
    public characterSetDTO EndgetCharacterSet(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((characterSetDTO)(results[0]));
    }
    
    /// <remarks/>
    public void getCharacterSetAsync(string ticket, string version, string characterSet) {
        this.getCharacterSetAsync(ticket, version, characterSet, null);
    }
    
    /// <remarks/>
    public void getCharacterSetAsync(string ticket, string version, string characterSet, object userState) {
        if ((this.getCharacterSetOperationCompleted == null)) {
            this.getCharacterSetOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCharacterSetOperationCompleted);
        }
        this.InvokeAsync("getCharacterSet", new object[] {
                    ticket,
                    version,
                    characterSet}, this.getCharacterSetOperationCompleted, userState);
    }
    
    private void OngetCharacterSetOperationCompleted(object arg) {
        if ((this.getCharacterSetCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getCharacterSetCompleted(this, new getCharacterSetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public contactInformationDTO getContentContactInformation([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation) {
        object[] results = this.Invoke("getContentContactInformation", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation});
        return ((contactInformationDTO)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetContentContactInformation(string ticket, string version, string rootSourceAbbreviation, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getContentContactInformation", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation}, callback, asyncState);
    }
    
    /// <remarks/>
    public contactInformationDTO EndgetContentContactInformation(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((contactInformationDTO)(results[0]));
    }
    
    /// <remarks/>
    public void getContentContactInformationAsync(string ticket, string version, string rootSourceAbbreviation) {
        this.getContentContactInformationAsync(ticket, version, rootSourceAbbreviation, null);
    }
    
    /// <remarks/>
    public void getContentContactInformationAsync(string ticket, string version, string rootSourceAbbreviation, object userState) {
        if ((this.getContentContactInformationOperationCompleted == null)) {
            this.getContentContactInformationOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetContentContactInformationOperationCompleted);
        }
        this.InvokeAsync("getContentContactInformation", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation}, this.getContentContactInformationOperationCompleted, userState);
    }
    
    private void OngetContentContactInformationOperationCompleted(object arg) {
        if ((this.getContentContactInformationCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getContentContactInformationCompleted(this, new getContentContactInformationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public cooccurrenceTypeDTO getCooccurrenceType([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string cooccurrenceType) {
        object[] results = this.Invoke("getCooccurrenceType", new object[] {
                    ticket,
                    version,
                    cooccurrenceType});
        return ((cooccurrenceTypeDTO)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetCooccurrenceType(string ticket, string version, string cooccurrenceType, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getCooccurrenceType", new object[] {
                    ticket,
                    version,
                    cooccurrenceType}, callback, asyncState);
    }
    
    /// <remarks/>
    public cooccurrenceTypeDTO EndgetCooccurrenceType(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((cooccurrenceTypeDTO)(results[0]));
    }
    
    /// <remarks/>
    public void getCooccurrenceTypeAsync(string ticket, string version, string cooccurrenceType) {
        this.getCooccurrenceTypeAsync(ticket, version, cooccurrenceType, null);
    }
    
    /// <remarks/>
    public void getCooccurrenceTypeAsync(string ticket, string version, string cooccurrenceType, object userState) {
        if ((this.getCooccurrenceTypeOperationCompleted == null)) {
            this.getCooccurrenceTypeOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCooccurrenceTypeOperationCompleted);
        }
        this.InvokeAsync("getCooccurrenceType", new object[] {
                    ticket,
                    version,
                    cooccurrenceType}, this.getCooccurrenceTypeOperationCompleted, userState);
    }
    
    private void OngetCooccurrenceTypeOperationCompleted(object arg) {
        if ((this.getCooccurrenceTypeCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getCooccurrenceTypeCompleted(this, new getCooccurrenceTypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceDTO getCurrentVersionSource([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation) {
        object[] results = this.Invoke("getCurrentVersionSource", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation});
        return ((sourceDTO)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetCurrentVersionSource(string ticket, string version, string rootSourceAbbreviation, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getCurrentVersionSource", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation}, callback, asyncState);
    }
    
    /// <remarks/>
    public sourceDTO EndgetCurrentVersionSource(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceDTO)(results[0]));
    }
    
    /// <remarks/>
    public void getCurrentVersionSourceAsync(string ticket, string version, string rootSourceAbbreviation) {
        this.getCurrentVersionSourceAsync(ticket, version, rootSourceAbbreviation, null);
    }
    
    /// <remarks/>
    public void getCurrentVersionSourceAsync(string ticket, string version, string rootSourceAbbreviation, object userState) {
        if ((this.getCurrentVersionSourceOperationCompleted == null)) {
            this.getCurrentVersionSourceOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCurrentVersionSourceOperationCompleted);
        }
        this.InvokeAsync("getCurrentVersionSource", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation}, this.getCurrentVersionSourceOperationCompleted, userState);
    }
    
    private void OngetCurrentVersionSourceOperationCompleted(object arg) {
        if ((this.getCurrentVersionSourceCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getCurrentVersionSourceCompleted(this, new getCurrentVersionSourceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public generalMetadataEntryDTO[] getGeneralMetadataEntry([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string generalMetadata) {
        object[] results = this.Invoke("getGeneralMetadataEntry", new object[] {
                    ticket,
                    version,
                    generalMetadata});
        return ((generalMetadataEntryDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetGeneralMetadataEntry(string ticket, string version, string generalMetadata, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getGeneralMetadataEntry", new object[] {
                    ticket,
                    version,
                    generalMetadata}, callback, asyncState);
    }
    
    /// <remarks/>
    public generalMetadataEntryDTO[] EndgetGeneralMetadataEntry(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((generalMetadataEntryDTO[])(results[0]));
    }
    
    /// <remarks/>
    public void getGeneralMetadataEntryAsync(string ticket, string version, string generalMetadata) {
        this.getGeneralMetadataEntryAsync(ticket, version, generalMetadata, null);
    }
    
    /// <remarks/>
    public void getGeneralMetadataEntryAsync(string ticket, string version, string generalMetadata, object userState) {
        if ((this.getGeneralMetadataEntryOperationCompleted == null)) {
            this.getGeneralMetadataEntryOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetGeneralMetadataEntryOperationCompleted);
        }
        this.InvokeAsync("getGeneralMetadataEntry", new object[] {
                    ticket,
                    version,
                    generalMetadata}, this.getGeneralMetadataEntryOperationCompleted, userState);
    }
    
    private void OngetGeneralMetadataEntryOperationCompleted(object arg) {
        if ((this.getGeneralMetadataEntryCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getGeneralMetadataEntryCompleted(this, new getGeneralMetadataEntryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public identifierTypeDTO getIdentifierType([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string identifier) {
        object[] results = this.Invoke("getIdentifierType", new object[] {
                    ticket,
                    version,
                    identifier});
        return ((identifierTypeDTO)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetIdentifierType(string ticket, string version, string identifier, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getIdentifierType", new object[] {
                    ticket,
                    version,
                    identifier}, callback, asyncState);
    }
    
    /// <remarks/>
    public identifierTypeDTO EndgetIdentifierType(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((identifierTypeDTO)(results[0]));
    }
    
    /// <remarks/>
    public void getIdentifierTypeAsync(string ticket, string version, string identifier) {
        this.getIdentifierTypeAsync(ticket, version, identifier, null);
    }
    
    /// <remarks/>
    public void getIdentifierTypeAsync(string ticket, string version, string identifier, object userState) {
        if ((this.getIdentifierTypeOperationCompleted == null)) {
            this.getIdentifierTypeOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetIdentifierTypeOperationCompleted);
        }
        this.InvokeAsync("getIdentifierType", new object[] {
                    ticket,
                    version,
                    identifier}, this.getIdentifierTypeOperationCompleted, userState);
    }
    
    private void OngetIdentifierTypeOperationCompleted(object arg) {
        if ((this.getIdentifierTypeCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getIdentifierTypeCompleted(this, new getIdentifierTypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public contactInformationDTO getLicenseContactInformation([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation) {
        object[] results = this.Invoke("getLicenseContactInformation", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation});
        return ((contactInformationDTO)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetLicenseContactInformation(string ticket, string version, string rootSourceAbbreviation, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getLicenseContactInformation", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation}, callback, asyncState);
    }
    
    /// <remarks/>
    public contactInformationDTO EndgetLicenseContactInformation(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((contactInformationDTO)(results[0]));
    }
    
    /// <remarks/>
    public void getLicenseContactInformationAsync(string ticket, string version, string rootSourceAbbreviation) {
        this.getLicenseContactInformationAsync(ticket, version, rootSourceAbbreviation, null);
    }
    
    /// <remarks/>
    public void getLicenseContactInformationAsync(string ticket, string version, string rootSourceAbbreviation, object userState) {
        if ((this.getLicenseContactInformationOperationCompleted == null)) {
            this.getLicenseContactInformationOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetLicenseContactInformationOperationCompleted);
        }
        this.InvokeAsync("getLicenseContactInformation", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation}, this.getLicenseContactInformationOperationCompleted, userState);
    }
    
    private void OngetLicenseContactInformationOperationCompleted(object arg) {
        if ((this.getLicenseContactInformationCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getLicenseContactInformationCompleted(this, new getLicenseContactInformationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public relationLabelDTO getRelationLabel([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string relationLabel) {
        object[] results = this.Invoke("getRelationLabel", new object[] {
                    ticket,
                    version,
                    relationLabel});
        return ((relationLabelDTO)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetRelationLabel(string ticket, string version, string relationLabel, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getRelationLabel", new object[] {
                    ticket,
                    version,
                    relationLabel}, callback, asyncState);
    }
    
    /// <remarks/>
    public relationLabelDTO EndgetRelationLabel(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((relationLabelDTO)(results[0]));
    }
    
    /// <remarks/>
    public void getRelationLabelAsync(string ticket, string version, string relationLabel) {
        this.getRelationLabelAsync(ticket, version, relationLabel, null);
    }
    
    /// <remarks/>
    public void getRelationLabelAsync(string ticket, string version, string relationLabel, object userState) {
        if ((this.getRelationLabelOperationCompleted == null)) {
            this.getRelationLabelOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRelationLabelOperationCompleted);
        }
        this.InvokeAsync("getRelationLabel", new object[] {
                    ticket,
                    version,
                    relationLabel}, this.getRelationLabelOperationCompleted, userState);
    }
    
    private void OngetRelationLabelOperationCompleted(object arg) {
        if ((this.getRelationLabelCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getRelationLabelCompleted(this, new getRelationLabelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public rootSourceDTO getRootSource([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation) {
        object[] results = this.Invoke("getRootSource", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation});
        return ((rootSourceDTO)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetRootSource(string ticket, string version, string rootSourceAbbreviation, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getRootSource", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation}, callback, asyncState);
    }
    
    /// <remarks/>
    public rootSourceDTO EndgetRootSource(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((rootSourceDTO)(results[0]));
    }
    
    /// <remarks/>
    public void getRootSourceAsync(string ticket, string version, string rootSourceAbbreviation) {
        this.getRootSourceAsync(ticket, version, rootSourceAbbreviation, null);
    }
    
    /// <remarks/>
    public void getRootSourceAsync(string ticket, string version, string rootSourceAbbreviation, object userState) {
        if ((this.getRootSourceOperationCompleted == null)) {
            this.getRootSourceOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRootSourceOperationCompleted);
        }
        this.InvokeAsync("getRootSource", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation}, this.getRootSourceOperationCompleted, userState);
    }
    
    private void OngetRootSourceOperationCompleted(object arg) {
        if ((this.getRootSourceCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getRootSourceCompleted(this, new getRootSourceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string[] getRootSourceSynonymousNames([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation) {
        object[] results = this.Invoke("getRootSourceSynonymousNames", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation});
        return ((string[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetRootSourceSynonymousNames(string ticket, string version, string rootSourceAbbreviation, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getRootSourceSynonymousNames", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation}, callback, asyncState);
    }
    
    /// <remarks/>
    public string[] EndgetRootSourceSynonymousNames(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((string[])(results[0]));
    }
    
    /// <remarks/>
    public void getRootSourceSynonymousNamesAsync(string ticket, string version, string rootSourceAbbreviation) {
        this.getRootSourceSynonymousNamesAsync(ticket, version, rootSourceAbbreviation, null);
    }
    
    /// <remarks/>
    public void getRootSourceSynonymousNamesAsync(string ticket, string version, string rootSourceAbbreviation, object userState) {
        if ((this.getRootSourceSynonymousNamesOperationCompleted == null)) {
            this.getRootSourceSynonymousNamesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRootSourceSynonymousNamesOperationCompleted);
        }
        this.InvokeAsync("getRootSourceSynonymousNames", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation}, this.getRootSourceSynonymousNamesOperationCompleted, userState);
    }
    
    private void OngetRootSourceSynonymousNamesOperationCompleted(object arg) {
        if ((this.getRootSourceSynonymousNamesCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getRootSourceSynonymousNamesCompleted(this, new getRootSourceSynonymousNamesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceAttributeNameDTO getSourceAttributeName([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string attributeName) {
        object[] results = this.Invoke("getSourceAttributeName", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation,
                    attributeName});
        return ((sourceAttributeNameDTO)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetSourceAttributeName(string ticket, string version, string rootSourceAbbreviation, string attributeName, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSourceAttributeName", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation,
                    attributeName}, callback, asyncState);
    }
    
    /// <remarks/>
    public sourceAttributeNameDTO EndgetSourceAttributeName(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceAttributeNameDTO)(results[0]));
    }
    
    /// <remarks/>
    public void getSourceAttributeNameAsync(string ticket, string version, string rootSourceAbbreviation, string attributeName) {
        this.getSourceAttributeNameAsync(ticket, version, rootSourceAbbreviation, attributeName, null);
    }
    
    /// <remarks/>
    public void getSourceAttributeNameAsync(string ticket, string version, string rootSourceAbbreviation, string attributeName, object userState) {
        if ((this.getSourceAttributeNameOperationCompleted == null)) {
            this.getSourceAttributeNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceAttributeNameOperationCompleted);
        }
        this.InvokeAsync("getSourceAttributeName", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation,
                    attributeName}, this.getSourceAttributeNameOperationCompleted, userState);
    }
    
    private void OngetSourceAttributeNameOperationCompleted(object arg) {
        if ((this.getSourceAttributeNameCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getSourceAttributeNameCompleted(this, new getSourceAttributeNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceAttributeNameDTO[] getSourceAttributeNames([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation) {
        object[] results = this.Invoke("getSourceAttributeNames", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation});
        return ((sourceAttributeNameDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetSourceAttributeNames(string ticket, string version, string rootSourceAbbreviation, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSourceAttributeNames", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation}, callback, asyncState);
    }
    
    /// <remarks/>
    public sourceAttributeNameDTO[] EndgetSourceAttributeNames(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceAttributeNameDTO[])(results[0]));
    }
    
    /// <remarks/>
    public void getSourceAttributeNamesAsync(string ticket, string version, string rootSourceAbbreviation) {
        this.getSourceAttributeNamesAsync(ticket, version, rootSourceAbbreviation, null);
    }
    
    /// <remarks/>
    public void getSourceAttributeNamesAsync(string ticket, string version, string rootSourceAbbreviation, object userState) {
        if ((this.getSourceAttributeNamesOperationCompleted == null)) {
            this.getSourceAttributeNamesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceAttributeNamesOperationCompleted);
        }
        this.InvokeAsync("getSourceAttributeNames", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation}, this.getSourceAttributeNamesOperationCompleted, userState);
    }
    
    private void OngetSourceAttributeNamesOperationCompleted(object arg) {
        if ((this.getSourceAttributeNamesCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getSourceAttributeNamesCompleted(this, new getSourceAttributeNamesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceCitationDTO getSourceCitation([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string citation) {
        object[] results = this.Invoke("getSourceCitation", new object[] {
                    ticket,
                    version,
                    citation});
        return ((sourceCitationDTO)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetSourceCitation(string ticket, string version, string citation, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSourceCitation", new object[] {
                    ticket,
                    version,
                    citation}, callback, asyncState);
    }
    
    /// <remarks/>
    public sourceCitationDTO EndgetSourceCitation(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceCitationDTO)(results[0]));
    }
    
    /// <remarks/>
    public void getSourceCitationAsync(string ticket, string version, string citation) {
        this.getSourceCitationAsync(ticket, version, citation, null);
    }
    
    /// <remarks/>
    public void getSourceCitationAsync(string ticket, string version, string citation, object userState) {
        if ((this.getSourceCitationOperationCompleted == null)) {
            this.getSourceCitationOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceCitationOperationCompleted);
        }
        this.InvokeAsync("getSourceCitation", new object[] {
                    ticket,
                    version,
                    citation}, this.getSourceCitationOperationCompleted, userState);
    }
    
    private void OngetSourceCitationOperationCompleted(object arg) {
        if ((this.getSourceCitationCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getSourceCitationCompleted(this, new getSourceCitationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceRelationLabelDTO getSourceRelationLabel([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string relationLabel, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string additionalRelationLabel) {
        object[] results = this.Invoke("getSourceRelationLabel", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation,
                    relationLabel,
                    additionalRelationLabel});
        return ((sourceRelationLabelDTO)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetSourceRelationLabel(string ticket, string version, string rootSourceAbbreviation, string relationLabel, string additionalRelationLabel, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSourceRelationLabel", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation,
                    relationLabel,
                    additionalRelationLabel}, callback, asyncState);
    }
    
    /// <remarks/>
    public sourceRelationLabelDTO EndgetSourceRelationLabel(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceRelationLabelDTO)(results[0]));
    }
    
    /// <remarks/>
    public void getSourceRelationLabelAsync(string ticket, string version, string rootSourceAbbreviation, string relationLabel, string additionalRelationLabel) {
        this.getSourceRelationLabelAsync(ticket, version, rootSourceAbbreviation, relationLabel, additionalRelationLabel, null);
    }
    
    /// <remarks/>
    public void getSourceRelationLabelAsync(string ticket, string version, string rootSourceAbbreviation, string relationLabel, string additionalRelationLabel, object userState) {
        if ((this.getSourceRelationLabelOperationCompleted == null)) {
            this.getSourceRelationLabelOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceRelationLabelOperationCompleted);
        }
        this.InvokeAsync("getSourceRelationLabel", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation,
                    relationLabel,
                    additionalRelationLabel}, this.getSourceRelationLabelOperationCompleted, userState);
    }
    
    private void OngetSourceRelationLabelOperationCompleted(object arg) {
        if ((this.getSourceRelationLabelCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getSourceRelationLabelCompleted(this, new getSourceRelationLabelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceRelationLabelDTO[] getSourceRelationLabels([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation) {
        object[] results = this.Invoke("getSourceRelationLabels", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation});
        return ((sourceRelationLabelDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetSourceRelationLabels(string ticket, string version, string rootSourceAbbreviation, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSourceRelationLabels", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation}, callback, asyncState);
    }
    
    /// <remarks/>
    public sourceRelationLabelDTO[] EndgetSourceRelationLabels(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceRelationLabelDTO[])(results[0]));
    }
    
    /// <remarks/>
    public void getSourceRelationLabelsAsync(string ticket, string version, string rootSourceAbbreviation) {
        this.getSourceRelationLabelsAsync(ticket, version, rootSourceAbbreviation, null);
    }
    
    /// <remarks/>
    public void getSourceRelationLabelsAsync(string ticket, string version, string rootSourceAbbreviation, object userState) {
        if ((this.getSourceRelationLabelsOperationCompleted == null)) {
            this.getSourceRelationLabelsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceRelationLabelsOperationCompleted);
        }
        this.InvokeAsync("getSourceRelationLabels", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation}, this.getSourceRelationLabelsOperationCompleted, userState);
    }
    
    private void OngetSourceRelationLabelsOperationCompleted(object arg) {
        if ((this.getSourceRelationLabelsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getSourceRelationLabelsCompleted(this, new getSourceRelationLabelsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceTermTypeDTO getSourceTermType([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string termType) {
        object[] results = this.Invoke("getSourceTermType", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation,
                    termType});
        return ((sourceTermTypeDTO)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetSourceTermType(string ticket, string version, string rootSourceAbbreviation, string termType, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSourceTermType", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation,
                    termType}, callback, asyncState);
    }
    
    /// <remarks/>
    public sourceTermTypeDTO EndgetSourceTermType(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceTermTypeDTO)(results[0]));
    }
    
    /// <remarks/>
    public void getSourceTermTypeAsync(string ticket, string version, string rootSourceAbbreviation, string termType) {
        this.getSourceTermTypeAsync(ticket, version, rootSourceAbbreviation, termType, null);
    }
    
    /// <remarks/>
    public void getSourceTermTypeAsync(string ticket, string version, string rootSourceAbbreviation, string termType, object userState) {
        if ((this.getSourceTermTypeOperationCompleted == null)) {
            this.getSourceTermTypeOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceTermTypeOperationCompleted);
        }
        this.InvokeAsync("getSourceTermType", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation,
                    termType}, this.getSourceTermTypeOperationCompleted, userState);
    }
    
    private void OngetSourceTermTypeOperationCompleted(object arg) {
        if ((this.getSourceTermTypeCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getSourceTermTypeCompleted(this, new getSourceTermTypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceTermTypeDTO[] getSourceTermTypes([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation) {
        object[] results = this.Invoke("getSourceTermTypes", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation});
        return ((sourceTermTypeDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetSourceTermTypes(string ticket, string version, string rootSourceAbbreviation, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSourceTermTypes", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation}, callback, asyncState);
    }
    
    /// <remarks/>
    public sourceTermTypeDTO[] EndgetSourceTermTypes(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceTermTypeDTO[])(results[0]));
    }
    
    /// <remarks/>
    public void getSourceTermTypesAsync(string ticket, string version, string rootSourceAbbreviation) {
        this.getSourceTermTypesAsync(ticket, version, rootSourceAbbreviation, null);
    }
    
    /// <remarks/>
    public void getSourceTermTypesAsync(string ticket, string version, string rootSourceAbbreviation, object userState) {
        if ((this.getSourceTermTypesOperationCompleted == null)) {
            this.getSourceTermTypesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceTermTypesOperationCompleted);
        }
        this.InvokeAsync("getSourceTermTypes", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation}, this.getSourceTermTypesOperationCompleted, userState);
    }
    
    private void OngetSourceTermTypesOperationCompleted(object arg) {
        if ((this.getSourceTermTypesCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getSourceTermTypesCompleted(this, new getSourceTermTypesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceAttributeNameDTO[] getSubEquivalentAttributeNames([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string atn, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation) {
        object[] results = this.Invoke("getSubEquivalentAttributeNames", new object[] {
                    ticket,
                    version,
                    atn,
                    rootSourceAbbreviation});
        return ((sourceAttributeNameDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetSubEquivalentAttributeNames(string ticket, string version, string atn, string rootSourceAbbreviation, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSubEquivalentAttributeNames", new object[] {
                    ticket,
                    version,
                    atn,
                    rootSourceAbbreviation}, callback, asyncState);
    }
    
    /// <remarks/>
    public sourceAttributeNameDTO[] EndgetSubEquivalentAttributeNames(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceAttributeNameDTO[])(results[0]));
    }
    
    /// <remarks/>
    public void getSubEquivalentAttributeNamesAsync(string ticket, string version, string atn, string rootSourceAbbreviation) {
        this.getSubEquivalentAttributeNamesAsync(ticket, version, atn, rootSourceAbbreviation, null);
    }
    
    /// <remarks/>
    public void getSubEquivalentAttributeNamesAsync(string ticket, string version, string atn, string rootSourceAbbreviation, object userState) {
        if ((this.getSubEquivalentAttributeNamesOperationCompleted == null)) {
            this.getSubEquivalentAttributeNamesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSubEquivalentAttributeNamesOperationCompleted);
        }
        this.InvokeAsync("getSubEquivalentAttributeNames", new object[] {
                    ticket,
                    version,
                    atn,
                    rootSourceAbbreviation}, this.getSubEquivalentAttributeNamesOperationCompleted, userState);
    }
    
    private void OngetSubEquivalentAttributeNamesOperationCompleted(object arg) {
        if ((this.getSubEquivalentAttributeNamesCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getSubEquivalentAttributeNamesCompleted(this, new getSubEquivalentAttributeNamesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public subheadingDTO getSubheading([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string subHeading) {
        object[] results = this.Invoke("getSubheading", new object[] {
                    ticket,
                    version,
                    subHeading});
        return ((subheadingDTO)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetSubheading(string ticket, string version, string subHeading, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSubheading", new object[] {
                    ticket,
                    version,
                    subHeading}, callback, asyncState);
    }
    
    /// <remarks/>
    public subheadingDTO EndgetSubheading(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((subheadingDTO)(results[0]));
    }
    
    /// <remarks/>
    public void getSubheadingAsync(string ticket, string version, string subHeading) {
        this.getSubheadingAsync(ticket, version, subHeading, null);
    }
    
    /// <remarks/>
    public void getSubheadingAsync(string ticket, string version, string subHeading, object userState) {
        if ((this.getSubheadingOperationCompleted == null)) {
            this.getSubheadingOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSubheadingOperationCompleted);
        }
        this.InvokeAsync("getSubheading", new object[] {
                    ticket,
                    version,
                    subHeading}, this.getSubheadingOperationCompleted, userState);
    }
    
    private void OngetSubheadingOperationCompleted(object arg) {
        if ((this.getSubheadingCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getSubheadingCompleted(this, new getSubheadingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public termTypeDTO getTermType([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string termType) {
        object[] results = this.Invoke("getTermType", new object[] {
                    ticket,
                    version,
                    termType});
        return ((termTypeDTO)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetTermType(string ticket, string version, string termType, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getTermType", new object[] {
                    ticket,
                    version,
                    termType}, callback, asyncState);
    }
    
    /// <remarks/>
    public termTypeDTO EndgetTermType(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((termTypeDTO)(results[0]));
    }
    
    /// <remarks/>
    public void getTermTypeAsync(string ticket, string version, string termType) {
        this.getTermTypeAsync(ticket, version, termType, null);
    }
    
    /// <remarks/>
    public void getTermTypeAsync(string ticket, string version, string termType, object userState) {
        if ((this.getTermTypeOperationCompleted == null)) {
            this.getTermTypeOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTermTypeOperationCompleted);
        }
        this.InvokeAsync("getTermType", new object[] {
                    ticket,
                    version,
                    termType}, this.getTermTypeOperationCompleted, userState);
    }
    
    private void OngetTermTypeOperationCompleted(object arg) {
        if ((this.getTermTypeCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getTermTypeCompleted(this, new getTermTypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public additionalRelationLabelDTO[] getAllAdditionalRelationLabels([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version) {
        object[] results = this.Invoke("getAllAdditionalRelationLabels", new object[] {
                    ticket,
                    version});
        return ((additionalRelationLabelDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetAllAdditionalRelationLabels(string ticket, string version, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAllAdditionalRelationLabels", new object[] {
                    ticket,
                    version}, callback, asyncState);
    }
    
    /// <remarks/>
    public additionalRelationLabelDTO[] EndgetAllAdditionalRelationLabels(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((additionalRelationLabelDTO[])(results[0]));
    }
    
    /// <remarks/>
    public void getAllAdditionalRelationLabelsAsync(string ticket, string version) {
        this.getAllAdditionalRelationLabelsAsync(ticket, version, null);
    }
    
    /// <remarks/>
    public void getAllAdditionalRelationLabelsAsync(string ticket, string version, object userState) {
        if ((this.getAllAdditionalRelationLabelsOperationCompleted == null)) {
            this.getAllAdditionalRelationLabelsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllAdditionalRelationLabelsOperationCompleted);
        }
        this.InvokeAsync("getAllAdditionalRelationLabels", new object[] {
                    ticket,
                    version}, this.getAllAdditionalRelationLabelsOperationCompleted, userState);
    }
    
    private void OngetAllAdditionalRelationLabelsOperationCompleted(object arg) {
        if ((this.getAllAdditionalRelationLabelsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getAllAdditionalRelationLabelsCompleted(this, new getAllAdditionalRelationLabelsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public attributeNameDTO[] getAllAttributeNames([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version) {
        object[] results = this.Invoke("getAllAttributeNames", new object[] {
                    ticket,
                    version});
        return ((attributeNameDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetAllAttributeNames(string ticket, string version, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAllAttributeNames", new object[] {
                    ticket,
                    version}, callback, asyncState);
    }
    
    /// <remarks/>
    public attributeNameDTO[] EndgetAllAttributeNames(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((attributeNameDTO[])(results[0]));
    }
    
    /// <remarks/>
    public void getAllAttributeNamesAsync(string ticket, string version) {
        this.getAllAttributeNamesAsync(ticket, version, null);
    }
    
    /// <remarks/>
    public void getAllAttributeNamesAsync(string ticket, string version, object userState) {
        if ((this.getAllAttributeNamesOperationCompleted == null)) {
            this.getAllAttributeNamesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllAttributeNamesOperationCompleted);
        }
        this.InvokeAsync("getAllAttributeNames", new object[] {
                    ticket,
                    version}, this.getAllAttributeNamesOperationCompleted, userState);
    }
    
    private void OngetAllAttributeNamesOperationCompleted(object arg) {
        if ((this.getAllAttributeNamesCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getAllAttributeNamesCompleted(this, new getAllAttributeNamesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public characterSetDTO[] getAllCharacterSets([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version) {
        object[] results = this.Invoke("getAllCharacterSets", new object[] {
                    ticket,
                    version});
        return ((characterSetDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetAllCharacterSets(string ticket, string version, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAllCharacterSets", new object[] {
                    ticket,
                    version}, callback, asyncState);
    }
    
    /// <remarks/>
    public characterSetDTO[] EndgetAllCharacterSets(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((characterSetDTO[])(results[0]));
    }
    
    /// <remarks/>
    public void getAllCharacterSetsAsync(string ticket, string version) {
        this.getAllCharacterSetsAsync(ticket, version, null);
    }
    
    /// <remarks/>
    public void getAllCharacterSetsAsync(string ticket, string version, object userState) {
        if ((this.getAllCharacterSetsOperationCompleted == null)) {
            this.getAllCharacterSetsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllCharacterSetsOperationCompleted);
        }
        this.InvokeAsync("getAllCharacterSets", new object[] {
                    ticket,
                    version}, this.getAllCharacterSetsOperationCompleted, userState);
    }
    
    private void OngetAllCharacterSetsOperationCompleted(object arg) {
        if ((this.getAllCharacterSetsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getAllCharacterSetsCompleted(this, new getAllCharacterSetsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public cooccurrenceTypeDTO[] getAllCooccurrenceTypes([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version) {
        object[] results = this.Invoke("getAllCooccurrenceTypes", new object[] {
                    ticket,
                    version});
        return ((cooccurrenceTypeDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetAllCooccurrenceTypes(string ticket, string version, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAllCooccurrenceTypes", new object[] {
                    ticket,
                    version}, callback, asyncState);
    }
    
    /// <remarks/>
    public cooccurrenceTypeDTO[] EndgetAllCooccurrenceTypes(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((cooccurrenceTypeDTO[])(results[0]));
    }
    
    /// <remarks/>
    public void getAllCooccurrenceTypesAsync(string ticket, string version) {
        this.getAllCooccurrenceTypesAsync(ticket, version, null);
    }
    
    /// <remarks/>
    public void getAllCooccurrenceTypesAsync(string ticket, string version, object userState) {
        if ((this.getAllCooccurrenceTypesOperationCompleted == null)) {
            this.getAllCooccurrenceTypesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllCooccurrenceTypesOperationCompleted);
        }
        this.InvokeAsync("getAllCooccurrenceTypes", new object[] {
                    ticket,
                    version}, this.getAllCooccurrenceTypesOperationCompleted, userState);
    }
    
    private void OngetAllCooccurrenceTypesOperationCompleted(object arg) {
        if ((this.getAllCooccurrenceTypesCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getAllCooccurrenceTypesCompleted(this, new getAllCooccurrenceTypesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceAttributeNameDTO[] getAllEquivalentAttributeNames([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string atn, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation) {
        object[] results = this.Invoke("getAllEquivalentAttributeNames", new object[] {
                    ticket,
                    version,
                    atn,
                    rootSourceAbbreviation});
        return ((sourceAttributeNameDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetAllEquivalentAttributeNames(string ticket, string version, string atn, string rootSourceAbbreviation, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAllEquivalentAttributeNames", new object[] {
                    ticket,
                    version,
                    atn,
                    rootSourceAbbreviation}, callback, asyncState);
    }
    
    /// <remarks/>
    public sourceAttributeNameDTO[] EndgetAllEquivalentAttributeNames(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceAttributeNameDTO[])(results[0]));
    }
    
    /// <remarks/>
    public void getAllEquivalentAttributeNamesAsync(string ticket, string version, string atn, string rootSourceAbbreviation) {
        this.getAllEquivalentAttributeNamesAsync(ticket, version, atn, rootSourceAbbreviation, null);
    }
    
    /// <remarks/>
    public void getAllEquivalentAttributeNamesAsync(string ticket, string version, string atn, string rootSourceAbbreviation, object userState) {
        if ((this.getAllEquivalentAttributeNamesOperationCompleted == null)) {
            this.getAllEquivalentAttributeNamesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllEquivalentAttributeNamesOperationCompleted);
        }
        this.InvokeAsync("getAllEquivalentAttributeNames", new object[] {
                    ticket,
                    version,
                    atn,
                    rootSourceAbbreviation}, this.getAllEquivalentAttributeNamesOperationCompleted, userState);
    }
    
    private void OngetAllEquivalentAttributeNamesOperationCompleted(object arg) {
        if ((this.getAllEquivalentAttributeNamesCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getAllEquivalentAttributeNamesCompleted(this, new getAllEquivalentAttributeNamesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public languageDTO[] getAllLanguages([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version) {
        object[] results = this.Invoke("getAllLanguages", new object[] {
                    ticket,
                    version});
        return ((languageDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetAllLanguages(string ticket, string version, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAllLanguages", new object[] {
                    ticket,
                    version}, callback, asyncState);
    }
    
    /// <remarks/>
    public languageDTO[] EndgetAllLanguages(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((languageDTO[])(results[0]));
    }
    
    /// <remarks/>
    public void getAllLanguagesAsync(string ticket, string version) {
        this.getAllLanguagesAsync(ticket, version, null);
    }
    
    /// <remarks/>
    public void getAllLanguagesAsync(string ticket, string version, object userState) {
        if ((this.getAllLanguagesOperationCompleted == null)) {
            this.getAllLanguagesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllLanguagesOperationCompleted);
        }
        this.InvokeAsync("getAllLanguages", new object[] {
                    ticket,
                    version}, this.getAllLanguagesOperationCompleted, userState);
    }
    
    private void OngetAllLanguagesOperationCompleted(object arg) {
        if ((this.getAllLanguagesCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getAllLanguagesCompleted(this, new getAllLanguagesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public relationLabelDTO[] getAllRelationLabels([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version) {
        object[] results = this.Invoke("getAllRelationLabels", new object[] {
                    ticket,
                    version});
        return ((relationLabelDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetAllRelationLabels(string ticket, string version, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAllRelationLabels", new object[] {
                    ticket,
                    version}, callback, asyncState);
    }
    
    /// <remarks/>
    public relationLabelDTO[] EndgetAllRelationLabels(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((relationLabelDTO[])(results[0]));
    }
    
    /// <remarks/>
    public void getAllRelationLabelsAsync(string ticket, string version) {
        this.getAllRelationLabelsAsync(ticket, version, null);
    }
    
    /// <remarks/>
    public void getAllRelationLabelsAsync(string ticket, string version, object userState) {
        if ((this.getAllRelationLabelsOperationCompleted == null)) {
            this.getAllRelationLabelsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllRelationLabelsOperationCompleted);
        }
        this.InvokeAsync("getAllRelationLabels", new object[] {
                    ticket,
                    version}, this.getAllRelationLabelsOperationCompleted, userState);
    }
    
    private void OngetAllRelationLabelsOperationCompleted(object arg) {
        if ((this.getAllRelationLabelsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getAllRelationLabelsCompleted(this, new getAllRelationLabelsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public rootSourceDTO[] getRootSourcesByLanguage([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string languageAbbreviation) {
        object[] results = this.Invoke("getRootSourcesByLanguage", new object[] {
                    ticket,
                    version,
                    languageAbbreviation});
        return ((rootSourceDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetRootSourcesByLanguage(string ticket, string version, string languageAbbreviation, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getRootSourcesByLanguage", new object[] {
                    ticket,
                    version,
                    languageAbbreviation}, callback, asyncState);
    }
    
    /// <remarks/>
    public rootSourceDTO[] EndgetRootSourcesByLanguage(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((rootSourceDTO[])(results[0]));
    }
    
    /// <remarks/>
    public void getRootSourcesByLanguageAsync(string ticket, string version, string languageAbbreviation) {
        this.getRootSourcesByLanguageAsync(ticket, version, languageAbbreviation, null);
    }
    
    /// <remarks/>
    public void getRootSourcesByLanguageAsync(string ticket, string version, string languageAbbreviation, object userState) {
        if ((this.getRootSourcesByLanguageOperationCompleted == null)) {
            this.getRootSourcesByLanguageOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRootSourcesByLanguageOperationCompleted);
        }
        this.InvokeAsync("getRootSourcesByLanguage", new object[] {
                    ticket,
                    version,
                    languageAbbreviation}, this.getRootSourcesByLanguageOperationCompleted, userState);
    }
    
    private void OngetRootSourcesByLanguageOperationCompleted(object arg) {
        if ((this.getRootSourcesByLanguageCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getRootSourcesByLanguageCompleted(this, new getRootSourcesByLanguageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public rootSourceDTO[] getRootSourcesByRestrictionLevel([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int restrictionLevel) {
        object[] results = this.Invoke("getRootSourcesByRestrictionLevel", new object[] {
                    ticket,
                    version,
                    restrictionLevel});
        return ((rootSourceDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetRootSourcesByRestrictionLevel(string ticket, string version, int restrictionLevel, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getRootSourcesByRestrictionLevel", new object[] {
                    ticket,
                    version,
                    restrictionLevel}, callback, asyncState);
    }
    
    /// <remarks/>
    public rootSourceDTO[] EndgetRootSourcesByRestrictionLevel(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((rootSourceDTO[])(results[0]));
    }
    
    /// <remarks/>
    public void getRootSourcesByRestrictionLevelAsync(string ticket, string version, int restrictionLevel) {
        this.getRootSourcesByRestrictionLevelAsync(ticket, version, restrictionLevel, null);
    }
    
    /// <remarks/>
    public void getRootSourcesByRestrictionLevelAsync(string ticket, string version, int restrictionLevel, object userState) {
        if ((this.getRootSourcesByRestrictionLevelOperationCompleted == null)) {
            this.getRootSourcesByRestrictionLevelOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRootSourcesByRestrictionLevelOperationCompleted);
        }
        this.InvokeAsync("getRootSourcesByRestrictionLevel", new object[] {
                    ticket,
                    version,
                    restrictionLevel}, this.getRootSourcesByRestrictionLevelOperationCompleted, userState);
    }
    
    private void OngetRootSourcesByRestrictionLevelOperationCompleted(object arg) {
        if ((this.getRootSourcesByRestrictionLevelCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getRootSourcesByRestrictionLevelCompleted(this, new getRootSourcesByRestrictionLevelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public rootSourceDTO[] getAllRootSources([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version) {
        object[] results = this.Invoke("getAllRootSources", new object[] {
                    ticket,
                    version});
        return ((rootSourceDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetAllRootSources(string ticket, string version, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAllRootSources", new object[] {
                    ticket,
                    version}, callback, asyncState);
    }
    
    /// <remarks/>
    public rootSourceDTO[] EndgetAllRootSources(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((rootSourceDTO[])(results[0]));
    }
    
    /// <remarks/>
    public void getAllRootSourcesAsync(string ticket, string version) {
        this.getAllRootSourcesAsync(ticket, version, null);
    }
    
    /// <remarks/>
    public void getAllRootSourcesAsync(string ticket, string version, object userState) {
        if ((this.getAllRootSourcesOperationCompleted == null)) {
            this.getAllRootSourcesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllRootSourcesOperationCompleted);
        }
        this.InvokeAsync("getAllRootSources", new object[] {
                    ticket,
                    version}, this.getAllRootSourcesOperationCompleted, userState);
    }
    
    private void OngetAllRootSourcesOperationCompleted(object arg) {
        if ((this.getAllRootSourcesCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getAllRootSourcesCompleted(this, new getAllRootSourcesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceAttributeNameDTO[] getAllSourceAttributeNames([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version) {
        object[] results = this.Invoke("getAllSourceAttributeNames", new object[] {
                    ticket,
                    version});
        return ((sourceAttributeNameDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetAllSourceAttributeNames(string ticket, string version, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAllSourceAttributeNames", new object[] {
                    ticket,
                    version}, callback, asyncState);
    }
    
    /// <remarks/>
    public sourceAttributeNameDTO[] EndgetAllSourceAttributeNames(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceAttributeNameDTO[])(results[0]));
    }
    
    /// <remarks/>
    public void getAllSourceAttributeNamesAsync(string ticket, string version) {
        this.getAllSourceAttributeNamesAsync(ticket, version, null);
    }
    
    /// <remarks/>
    public void getAllSourceAttributeNamesAsync(string ticket, string version, object userState) {
        if ((this.getAllSourceAttributeNamesOperationCompleted == null)) {
            this.getAllSourceAttributeNamesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllSourceAttributeNamesOperationCompleted);
        }
        this.InvokeAsync("getAllSourceAttributeNames", new object[] {
                    ticket,
                    version}, this.getAllSourceAttributeNamesOperationCompleted, userState);
    }
    
    private void OngetAllSourceAttributeNamesOperationCompleted(object arg) {
        if ((this.getAllSourceAttributeNamesCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getAllSourceAttributeNamesCompleted(this, new getAllSourceAttributeNamesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceCitationDTO[] getAllSourceCitations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version) {
        object[] results = this.Invoke("getAllSourceCitations", new object[] {
                    ticket,
                    version});
        return ((sourceCitationDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetAllSourceCitations(string ticket, string version, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAllSourceCitations", new object[] {
                    ticket,
                    version}, callback, asyncState);
    }
    
    /// <remarks/>
    public sourceCitationDTO[] EndgetAllSourceCitations(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceCitationDTO[])(results[0]));
    }
    
    /// <remarks/>
    public void getAllSourceCitationsAsync(string ticket, string version) {
        this.getAllSourceCitationsAsync(ticket, version, null);
    }
    
    /// <remarks/>
    public void getAllSourceCitationsAsync(string ticket, string version, object userState) {
        if ((this.getAllSourceCitationsOperationCompleted == null)) {
            this.getAllSourceCitationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllSourceCitationsOperationCompleted);
        }
        this.InvokeAsync("getAllSourceCitations", new object[] {
                    ticket,
                    version}, this.getAllSourceCitationsOperationCompleted, userState);
    }
    
    private void OngetAllSourceCitationsOperationCompleted(object arg) {
        if ((this.getAllSourceCitationsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getAllSourceCitationsCompleted(this, new getAllSourceCitationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceRelationLabelDTO[] getAllSourceRelationLabels([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version) {
        object[] results = this.Invoke("getAllSourceRelationLabels", new object[] {
                    ticket,
                    version});
        return ((sourceRelationLabelDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetAllSourceRelationLabels(string ticket, string version, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAllSourceRelationLabels", new object[] {
                    ticket,
                    version}, callback, asyncState);
    }
    
    /// <remarks/>
    public sourceRelationLabelDTO[] EndgetAllSourceRelationLabels(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceRelationLabelDTO[])(results[0]));
    }
    
    /// <remarks/>
    public void getAllSourceRelationLabelsAsync(string ticket, string version) {
        this.getAllSourceRelationLabelsAsync(ticket, version, null);
    }
    
    /// <remarks/>
    public void getAllSourceRelationLabelsAsync(string ticket, string version, object userState) {
        if ((this.getAllSourceRelationLabelsOperationCompleted == null)) {
            this.getAllSourceRelationLabelsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllSourceRelationLabelsOperationCompleted);
        }
        this.InvokeAsync("getAllSourceRelationLabels", new object[] {
                    ticket,
                    version}, this.getAllSourceRelationLabelsOperationCompleted, userState);
    }
    
    private void OngetAllSourceRelationLabelsOperationCompleted(object arg) {
        if ((this.getAllSourceRelationLabelsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getAllSourceRelationLabelsCompleted(this, new getAllSourceRelationLabelsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceDTO[] getAllSources([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version) {
        object[] results = this.Invoke("getAllSources", new object[] {
                    ticket,
                    version});
        return ((sourceDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetAllSources(string ticket, string version, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAllSources", new object[] {
                    ticket,
                    version}, callback, asyncState);
    }
    
    /// <remarks/>
    public sourceDTO[] EndgetAllSources(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceDTO[])(results[0]));
    }
    
    /// <remarks/>
    public void getAllSourcesAsync(string ticket, string version) {
        this.getAllSourcesAsync(ticket, version, null);
    }
    
    /// <remarks/>
    public void getAllSourcesAsync(string ticket, string version, object userState) {
        if ((this.getAllSourcesOperationCompleted == null)) {
            this.getAllSourcesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllSourcesOperationCompleted);
        }
        this.InvokeAsync("getAllSources", new object[] {
                    ticket,
                    version}, this.getAllSourcesOperationCompleted, userState);
    }
    
    private void OngetAllSourcesOperationCompleted(object arg) {
        if ((this.getAllSourcesCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getAllSourcesCompleted(this, new getAllSourcesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceTermTypeDTO[] getAllSourceTermTypes([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version) {
        object[] results = this.Invoke("getAllSourceTermTypes", new object[] {
                    ticket,
                    version});
        return ((sourceTermTypeDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetAllSourceTermTypes(string ticket, string version, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAllSourceTermTypes", new object[] {
                    ticket,
                    version}, callback, asyncState);
    }
    
    /// <remarks/>
    public sourceTermTypeDTO[] EndgetAllSourceTermTypes(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceTermTypeDTO[])(results[0]));
    }
    
    /// <remarks/>
    public void getAllSourceTermTypesAsync(string ticket, string version) {
        this.getAllSourceTermTypesAsync(ticket, version, null);
    }
    
    /// <remarks/>
    public void getAllSourceTermTypesAsync(string ticket, string version, object userState) {
        if ((this.getAllSourceTermTypesOperationCompleted == null)) {
            this.getAllSourceTermTypesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllSourceTermTypesOperationCompleted);
        }
        this.InvokeAsync("getAllSourceTermTypes", new object[] {
                    ticket,
                    version}, this.getAllSourceTermTypesOperationCompleted, userState);
    }
    
    private void OngetAllSourceTermTypesOperationCompleted(object arg) {
        if ((this.getAllSourceTermTypesCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getAllSourceTermTypesCompleted(this, new getAllSourceTermTypesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public subheadingDTO[] getAllSubheadings([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version) {
        object[] results = this.Invoke("getAllSubheadings", new object[] {
                    ticket,
                    version});
        return ((subheadingDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetAllSubheadings(string ticket, string version, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAllSubheadings", new object[] {
                    ticket,
                    version}, callback, asyncState);
    }
    
    /// <remarks/>
    public subheadingDTO[] EndgetAllSubheadings(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((subheadingDTO[])(results[0]));
    }
    
    /// <remarks/>
    public void getAllSubheadingsAsync(string ticket, string version) {
        this.getAllSubheadingsAsync(ticket, version, null);
    }
    
    /// <remarks/>
    public void getAllSubheadingsAsync(string ticket, string version, object userState) {
        if ((this.getAllSubheadingsOperationCompleted == null)) {
            this.getAllSubheadingsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllSubheadingsOperationCompleted);
        }
        this.InvokeAsync("getAllSubheadings", new object[] {
                    ticket,
                    version}, this.getAllSubheadingsOperationCompleted, userState);
    }
    
    private void OngetAllSubheadingsOperationCompleted(object arg) {
        if ((this.getAllSubheadingsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getAllSubheadingsCompleted(this, new getAllSubheadingsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceAttributeNameDTO[] getAllSuperAttributeNames([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string atn, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation) {
        object[] results = this.Invoke("getAllSuperAttributeNames", new object[] {
                    ticket,
                    version,
                    atn,
                    rootSourceAbbreviation});
        return ((sourceAttributeNameDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetAllSuperAttributeNames(string ticket, string version, string atn, string rootSourceAbbreviation, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAllSuperAttributeNames", new object[] {
                    ticket,
                    version,
                    atn,
                    rootSourceAbbreviation}, callback, asyncState);
    }
    
    /// <remarks/>
    public sourceAttributeNameDTO[] EndgetAllSuperAttributeNames(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceAttributeNameDTO[])(results[0]));
    }
    
    /// <remarks/>
    public void getAllSuperAttributeNamesAsync(string ticket, string version, string atn, string rootSourceAbbreviation) {
        this.getAllSuperAttributeNamesAsync(ticket, version, atn, rootSourceAbbreviation, null);
    }
    
    /// <remarks/>
    public void getAllSuperAttributeNamesAsync(string ticket, string version, string atn, string rootSourceAbbreviation, object userState) {
        if ((this.getAllSuperAttributeNamesOperationCompleted == null)) {
            this.getAllSuperAttributeNamesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllSuperAttributeNamesOperationCompleted);
        }
        this.InvokeAsync("getAllSuperAttributeNames", new object[] {
                    ticket,
                    version,
                    atn,
                    rootSourceAbbreviation}, this.getAllSuperAttributeNamesOperationCompleted, userState);
    }
    
    private void OngetAllSuperAttributeNamesOperationCompleted(object arg) {
        if ((this.getAllSuperAttributeNamesCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getAllSuperAttributeNamesCompleted(this, new getAllSuperAttributeNamesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public termTypeDTO[] getAllTermTypes([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version) {
        object[] results = this.Invoke("getAllTermTypes", new object[] {
                    ticket,
                    version});
        return ((termTypeDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetAllTermTypes(string ticket, string version, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAllTermTypes", new object[] {
                    ticket,
                    version}, callback, asyncState);
    }
    
    /// <remarks/>
    public termTypeDTO[] EndgetAllTermTypes(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((termTypeDTO[])(results[0]));
    }
    
    /// <remarks/>
    public void getAllTermTypesAsync(string ticket, string version) {
        this.getAllTermTypesAsync(ticket, version, null);
    }
    
    /// <remarks/>
    public void getAllTermTypesAsync(string ticket, string version, object userState) {
        if ((this.getAllTermTypesOperationCompleted == null)) {
            this.getAllTermTypesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllTermTypesOperationCompleted);
        }
        this.InvokeAsync("getAllTermTypes", new object[] {
                    ticket,
                    version}, this.getAllTermTypesOperationCompleted, userState);
    }
    
    private void OngetAllTermTypesOperationCompleted(object arg) {
        if ((this.getAllTermTypesCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getAllTermTypesCompleted(this, new getAllTermTypesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceDTO[] getVersionedSources([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation) {
        object[] results = this.Invoke("getVersionedSources", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation});
        return ((sourceDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetVersionedSources(string ticket, string version, string rootSourceAbbreviation, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getVersionedSources", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation}, callback, asyncState);
    }
    
    /// <remarks/>
    public sourceDTO[] EndgetVersionedSources(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceDTO[])(results[0]));
    }
    
    /// <remarks/>
    public void getVersionedSourcesAsync(string ticket, string version, string rootSourceAbbreviation) {
        this.getVersionedSourcesAsync(ticket, version, rootSourceAbbreviation, null);
    }
    
    /// <remarks/>
    public void getVersionedSourcesAsync(string ticket, string version, string rootSourceAbbreviation, object userState) {
        if ((this.getVersionedSourcesOperationCompleted == null)) {
            this.getVersionedSourcesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetVersionedSourcesOperationCompleted);
        }
        this.InvokeAsync("getVersionedSources", new object[] {
                    ticket,
                    version,
                    rootSourceAbbreviation}, this.getVersionedSourcesOperationCompleted, userState);
    }
    
    private void OngetVersionedSourcesOperationCompleted(object arg) {
        if ((this.getVersionedSourcesCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getVersionedSourcesCompleted(this, new getVersionedSourcesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceDTO[] getUpdatedSourcesByVersion([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version) {
        object[] results = this.Invoke("getUpdatedSourcesByVersion", new object[] {
                    ticket,
                    version});
        return ((sourceDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetUpdatedSourcesByVersion(string ticket, string version, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getUpdatedSourcesByVersion", new object[] {
                    ticket,
                    version}, callback, asyncState);
    }
    
    /// <remarks/>
    public sourceDTO[] EndgetUpdatedSourcesByVersion(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceDTO[])(results[0]));
    }
    
    /// <remarks/>
    public void getUpdatedSourcesByVersionAsync(string ticket, string version) {
        this.getUpdatedSourcesByVersionAsync(ticket, version, null);
    }
    
    /// <remarks/>
    public void getUpdatedSourcesByVersionAsync(string ticket, string version, object userState) {
        if ((this.getUpdatedSourcesByVersionOperationCompleted == null)) {
            this.getUpdatedSourcesByVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetUpdatedSourcesByVersionOperationCompleted);
        }
        this.InvokeAsync("getUpdatedSourcesByVersion", new object[] {
                    ticket,
                    version}, this.getUpdatedSourcesByVersionOperationCompleted, userState);
    }
    
    private void OngetUpdatedSourcesByVersionOperationCompleted(object arg) {
        if ((this.getUpdatedSourcesByVersionCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getUpdatedSourcesByVersionCompleted(this, new getUpdatedSourcesByVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public rootSourceDTO[] getRootSourcesByFamily([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string family) {
        object[] results = this.Invoke("getRootSourcesByFamily", new object[] {
                    ticket,
                    version,
                    family});
        return ((rootSourceDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetRootSourcesByFamily(string ticket, string version, string family, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getRootSourcesByFamily", new object[] {
                    ticket,
                    version,
                    family}, callback, asyncState);
    }
    
    /// <remarks/>
    public rootSourceDTO[] EndgetRootSourcesByFamily(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((rootSourceDTO[])(results[0]));
    }
    
    /// <remarks/>
    public void getRootSourcesByFamilyAsync(string ticket, string version, string family) {
        this.getRootSourcesByFamilyAsync(ticket, version, family, null);
    }
    
    /// <remarks/>
    public void getRootSourcesByFamilyAsync(string ticket, string version, string family, object userState) {
        if ((this.getRootSourcesByFamilyOperationCompleted == null)) {
            this.getRootSourcesByFamilyOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRootSourcesByFamilyOperationCompleted);
        }
        this.InvokeAsync("getRootSourcesByFamily", new object[] {
                    ticket,
                    version,
                    family}, this.getRootSourcesByFamilyOperationCompleted, userState);
    }
    
    private void OngetRootSourcesByFamilyOperationCompleted(object arg) {
        if ((this.getRootSourcesByFamilyCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getRootSourcesByFamilyCompleted(this, new getRootSourcesByFamilyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public rootSourceDTO[] getAllRootSourceFamilies([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version) {
        object[] results = this.Invoke("getAllRootSourceFamilies", new object[] {
                    ticket,
                    version});
        return ((rootSourceDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetAllRootSourceFamilies(string ticket, string version, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAllRootSourceFamilies", new object[] {
                    ticket,
                    version}, callback, asyncState);
    }
    
    /// <remarks/>
    public rootSourceDTO[] EndgetAllRootSourceFamilies(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((rootSourceDTO[])(results[0]));
    }
    
    /// <remarks/>
    public void getAllRootSourceFamiliesAsync(string ticket, string version) {
        this.getAllRootSourceFamiliesAsync(ticket, version, null);
    }
    
    /// <remarks/>
    public void getAllRootSourceFamiliesAsync(string ticket, string version, object userState) {
        if ((this.getAllRootSourceFamiliesOperationCompleted == null)) {
            this.getAllRootSourceFamiliesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllRootSourceFamiliesOperationCompleted);
        }
        this.InvokeAsync("getAllRootSourceFamilies", new object[] {
                    ticket,
                    version}, this.getAllRootSourceFamiliesOperationCompleted, userState);
    }
    
    private void OngetAllRootSourceFamiliesOperationCompleted(object arg) {
        if ((this.getAllRootSourceFamiliesCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getAllRootSourceFamiliesCompleted(this, new getAllRootSourceFamiliesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    public new void CancelAsync(object userState) {
        base.CancelAsync(userState);
    }
}
}
