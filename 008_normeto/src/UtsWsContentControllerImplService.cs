using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
namespace normeto.opti.uts {

[GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
[DebuggerStepThroughAttribute()]
[DesignerCategoryAttribute("code")]
[WebServiceBindingAttribute(Name="UtsWsContentControllerImplPortBinding", Namespace="http://webservice.uts.umls.nlm.nih.gov/")]
[XmlIncludeAttribute(typeof(dataDTO))]
public partial class UtsWsContentControllerImplService : SoapHttpClientProtocol {
    
    private System.Threading.SendOrPostCallback getSourceConceptTreePositionPathsToRootOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceDescriptorTreePositionPathsToRootOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAtomTreePositionChildrenOperationCompleted;
    
    private System.Threading.SendOrPostCallback getCodeTreePositionChildrenOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceConceptTreePositionChildrenOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceDescriptorTreePositionChildrenOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAtomTreePositionSiblingsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getCodeTreePositionSiblingsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceConceptTreePositionSiblingsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceDescriptorTreePositionSiblingsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getCodeOperationCompleted;
    
    private System.Threading.SendOrPostCallback getCodeAtomRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getCodeAtomsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getCodeAttributesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getCodeCodeRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getCodeSourceConceptRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getCodeSourceDescriptorRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getConceptOperationCompleted;
    
    private System.Threading.SendOrPostCallback getConceptAtomRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getConceptAtomsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getConceptConceptRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getConceptAttributesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getContentViewAttributesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getContentViewMemberAttributesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceConceptContentViewMemberAttributesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAtomContentViewMemberAttributesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getDefaultPreferredAtomOperationCompleted;
    
    private System.Threading.SendOrPostCallback getTermOperationCompleted;
    
    private System.Threading.SendOrPostCallback getTermAtomsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getMapObjectAttributesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getMapObjectFromMappingOperationCompleted;
    
    private System.Threading.SendOrPostCallback getMapObjectToMappingOperationCompleted;
    
    private System.Threading.SendOrPostCallback getMappingAttributesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getMapSetAttributesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getMapsetsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getRelationAttributesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getRelationContentViewMembershipsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getRelationRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getRelationSubsetMembershipsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getRootAtomTreePositionsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getRootCodeTreePositionsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getRootSourceConceptTreePositionsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getRootSourceDescriptorTreePositionsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceConceptOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceConceptAtomRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceConceptAtomsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceConceptAttributesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceConceptCodeRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceConceptContentViewMembershipsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceConceptSourceConceptRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceConceptSourceDescriptorRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceConceptSubsetMembershipsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceDescriptorOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceDescriptorAtomRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceDescriptorAtomsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceDescriptorAttributesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceDescriptorCodeRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceDescriptorSourceConceptRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceDescriptorSourceDescriptorRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getTermStringOperationCompleted;
    
    private System.Threading.SendOrPostCallback getTermStringAtomsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getTermStringsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSubsetAttributesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSubsetMemberAttributesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSubsetsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getContentViewsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getContentViewOperationCompleted;
    
    private System.Threading.SendOrPostCallback getContentViewSourceConceptMembersOperationCompleted;
    
    private System.Threading.SendOrPostCallback getContentViewAtomMembersOperationCompleted;
    
    private System.Threading.SendOrPostCallback getContentViewRelationMembersOperationCompleted;
    
    private System.Threading.SendOrPostCallback getContentViewConceptMembersOperationCompleted;
    
    private System.Threading.SendOrPostCallback getConceptContentViewMembershipsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSubsetSourceConceptMembersOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSubsetOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSubsetAtomMembersOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSubsetRelationMembersOperationCompleted;
    
    private System.Threading.SendOrPostCallback getVSSourcesOperationCompleted;
    
    private System.Threading.SendOrPostCallback resolveVSDetailedAttributeDefinitionEntryOperationCompleted;
    
    private System.Threading.SendOrPostCallback resolveVSDetailedCompleteSourceDefinitionEntryOperationCompleted;
    
    private System.Threading.SendOrPostCallback resolveVSDetailedCompleteValueSetDefinitionEntryOperationCompleted;
    
    private System.Threading.SendOrPostCallback resolveVSDetailedExplicitListDefinitionEntryOperationCompleted;
    
    private System.Threading.SendOrPostCallback resolveVSDetailedRelationDefinitionEntryOperationCompleted;
    
    private System.Threading.SendOrPostCallback resolveVSAttributeDefinitionEntryOperationCompleted;
    
    private System.Threading.SendOrPostCallback resolveVSCompleteSourceDefinitionEntryOperationCompleted;
    
    private System.Threading.SendOrPostCallback resolveVSCompleteValueSetDefinitionEntryOperationCompleted;
    
    private System.Threading.SendOrPostCallback resolveVSExplicitListDefinitionEntryOperationCompleted;
    
    private System.Threading.SendOrPostCallback resolveVSRelationDefinitionEntryOperationCompleted;
    
    private System.Threading.SendOrPostCallback resolveValueSetDefinitionOperationCompleted;
    
    private System.Threading.SendOrPostCallback resolveVSHierarchicalValueSetDefinitionEntryOperationCompleted;
    
    private System.Threading.SendOrPostCallback getNewConceptsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getNewConceptsCountOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAtomOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAtomAttributesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getConceptDefinitionsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAtomDefinitionsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getCodeDefinitionsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceConceptDefinitionsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceDescriptorDefinitionsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getDefinitionAttributesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAtomCodeRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAtomConceptRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAtomContentViewMembershipsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAtomCooccurrencesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getCooccurrenceSubheadingFrequenciesOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAtomAtomRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAtomSourceConceptRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAtomSourceDescriptorRelationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAtomSubsetMembershipsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAtomTreePositionsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getCodeTreePositionsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceConceptTreePositionsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getSourceDescriptorTreePositionsOperationCompleted;
    
    private System.Threading.SendOrPostCallback getAtomTreePositionPathsToRootOperationCompleted;
    
    private System.Threading.SendOrPostCallback getCodeTreePositionPathsToRootOperationCompleted;
    
    private System.Threading.SendOrPostCallback getMappingsOperationCompleted;
    
    public UtsWsContentControllerImplService() {
        this.Url = "https://uts.nlm.nih.gov:443/services/nwsContent";
    }
    
    public event getSourceConceptTreePositionPathsToRootCompletedEventHandler getSourceConceptTreePositionPathsToRootCompleted;
    
    public event getSourceDescriptorTreePositionPathsToRootCompletedEventHandler getSourceDescriptorTreePositionPathsToRootCompleted;
    
    public event getAtomTreePositionChildrenCompletedEventHandler getAtomTreePositionChildrenCompleted;
    
    public event getCodeTreePositionChildrenCompletedEventHandler getCodeTreePositionChildrenCompleted;
    
    public event getSourceConceptTreePositionChildrenCompletedEventHandler getSourceConceptTreePositionChildrenCompleted;
    
    public event getSourceDescriptorTreePositionChildrenCompletedEventHandler getSourceDescriptorTreePositionChildrenCompleted;
    
    public event getAtomTreePositionSiblingsCompletedEventHandler getAtomTreePositionSiblingsCompleted;
    
    public event getCodeTreePositionSiblingsCompletedEventHandler getCodeTreePositionSiblingsCompleted;
    
    public event getSourceConceptTreePositionSiblingsCompletedEventHandler getSourceConceptTreePositionSiblingsCompleted;
    
    public event getSourceDescriptorTreePositionSiblingsCompletedEventHandler getSourceDescriptorTreePositionSiblingsCompleted;
    
    public event getCodeCompletedEventHandler getCodeCompleted;
    
    public event getCodeAtomRelationsCompletedEventHandler getCodeAtomRelationsCompleted;
    
    public event getCodeAtomsCompletedEventHandler getCodeAtomsCompleted;
    
    public event getCodeAttributesCompletedEventHandler getCodeAttributesCompleted;
    
    public event getCodeCodeRelationsCompletedEventHandler getCodeCodeRelationsCompleted;
    
    public event getCodeSourceConceptRelationsCompletedEventHandler getCodeSourceConceptRelationsCompleted;
    
    public event getCodeSourceDescriptorRelationsCompletedEventHandler getCodeSourceDescriptorRelationsCompleted;
    
    public event getConceptCompletedEventHandler getConceptCompleted;
    
    public event getConceptAtomRelationsCompletedEventHandler getConceptAtomRelationsCompleted;
    
    public event getConceptAtomsCompletedEventHandler getConceptAtomsCompleted;
    
    public event getConceptConceptRelationsCompletedEventHandler getConceptConceptRelationsCompleted;
    
    public event getConceptAttributesCompletedEventHandler getConceptAttributesCompleted;
    
    public event getContentViewAttributesCompletedEventHandler getContentViewAttributesCompleted;
    
    public event getContentViewMemberAttributesCompletedEventHandler getContentViewMemberAttributesCompleted;
    
    public event getSourceConceptContentViewMemberAttributesCompletedEventHandler getSourceConceptContentViewMemberAttributesCompleted;
    
    public event getAtomContentViewMemberAttributesCompletedEventHandler getAtomContentViewMemberAttributesCompleted;
    
    public event getDefaultPreferredAtomCompletedEventHandler getDefaultPreferredAtomCompleted;
    
    public event getTermCompletedEventHandler getTermCompleted;
    
    public event getTermAtomsCompletedEventHandler getTermAtomsCompleted;
    
    public event getMapObjectAttributesCompletedEventHandler getMapObjectAttributesCompleted;
    
    public event getMapObjectFromMappingCompletedEventHandler getMapObjectFromMappingCompleted;
    
    public event getMapObjectToMappingCompletedEventHandler getMapObjectToMappingCompleted;
    
    public event getMappingAttributesCompletedEventHandler getMappingAttributesCompleted;
    
    public event getMapSetAttributesCompletedEventHandler getMapSetAttributesCompleted;
    
    public event getMapsetsCompletedEventHandler getMapsetsCompleted;
    
    public event getRelationAttributesCompletedEventHandler getRelationAttributesCompleted;
    
    public event getRelationContentViewMembershipsCompletedEventHandler getRelationContentViewMembershipsCompleted;
    
    public event getRelationRelationsCompletedEventHandler getRelationRelationsCompleted;
    
    public event getRelationSubsetMembershipsCompletedEventHandler getRelationSubsetMembershipsCompleted;
    
    public event getRootAtomTreePositionsCompletedEventHandler getRootAtomTreePositionsCompleted;
    
    public event getRootCodeTreePositionsCompletedEventHandler getRootCodeTreePositionsCompleted;
    
    public event getRootSourceConceptTreePositionsCompletedEventHandler getRootSourceConceptTreePositionsCompleted;
    
    public event getRootSourceDescriptorTreePositionsCompletedEventHandler getRootSourceDescriptorTreePositionsCompleted;
    
    public event getSourceConceptCompletedEventHandler getSourceConceptCompleted;
    
    public event getSourceConceptAtomRelationsCompletedEventHandler getSourceConceptAtomRelationsCompleted;
    
    public event getSourceConceptAtomsCompletedEventHandler getSourceConceptAtomsCompleted;
    
    public event getSourceConceptAttributesCompletedEventHandler getSourceConceptAttributesCompleted;
    
    public event getSourceConceptCodeRelationsCompletedEventHandler getSourceConceptCodeRelationsCompleted;
    
    public event getSourceConceptContentViewMembershipsCompletedEventHandler getSourceConceptContentViewMembershipsCompleted;
    
    public event getSourceConceptSourceConceptRelationsCompletedEventHandler getSourceConceptSourceConceptRelationsCompleted;
    
    public event getSourceConceptSourceDescriptorRelationsCompletedEventHandler getSourceConceptSourceDescriptorRelationsCompleted;
    
    public event getSourceConceptSubsetMembershipsCompletedEventHandler getSourceConceptSubsetMembershipsCompleted;
    
    public event getSourceDescriptorCompletedEventHandler getSourceDescriptorCompleted;
    
    public event getSourceDescriptorAtomRelationsCompletedEventHandler getSourceDescriptorAtomRelationsCompleted;
    
    public event getSourceDescriptorAtomsCompletedEventHandler getSourceDescriptorAtomsCompleted;
    
    public event getSourceDescriptorAttributesCompletedEventHandler getSourceDescriptorAttributesCompleted;
    
    public event getSourceDescriptorCodeRelationsCompletedEventHandler getSourceDescriptorCodeRelationsCompleted;
    
    public event getSourceDescriptorSourceConceptRelationsCompletedEventHandler getSourceDescriptorSourceConceptRelationsCompleted;
    
    public event getSourceDescriptorSourceDescriptorRelationsCompletedEventHandler getSourceDescriptorSourceDescriptorRelationsCompleted;
    
    public event getTermStringCompletedEventHandler getTermStringCompleted;
    
    public event getTermStringAtomsCompletedEventHandler getTermStringAtomsCompleted;
    
    public event getTermStringsCompletedEventHandler getTermStringsCompleted;
    
    public event getSubsetAttributesCompletedEventHandler getSubsetAttributesCompleted;
    
    public event getSubsetMemberAttributesCompletedEventHandler getSubsetMemberAttributesCompleted;
    
    public event getSubsetsCompletedEventHandler getSubsetsCompleted;
    
    public event getContentViewsCompletedEventHandler getContentViewsCompleted;
    
    public event getContentViewCompletedEventHandler getContentViewCompleted;
    
    public event getContentViewSourceConceptMembersCompletedEventHandler getContentViewSourceConceptMembersCompleted;
    
    public event getContentViewAtomMembersCompletedEventHandler getContentViewAtomMembersCompleted;
    
    public event getContentViewRelationMembersCompletedEventHandler getContentViewRelationMembersCompleted;
    
    public event getContentViewConceptMembersCompletedEventHandler getContentViewConceptMembersCompleted;
    
    public event getConceptContentViewMembershipsCompletedEventHandler getConceptContentViewMembershipsCompleted;
    
    public event getSubsetSourceConceptMembersCompletedEventHandler getSubsetSourceConceptMembersCompleted;
    
    public event getSubsetCompletedEventHandler getSubsetCompleted;
    
    public event getSubsetAtomMembersCompletedEventHandler getSubsetAtomMembersCompleted;
    
    public event getSubsetRelationMembersCompletedEventHandler getSubsetRelationMembersCompleted;
    
    public event getVSSourcesCompletedEventHandler getVSSourcesCompleted;
    
    public event resolveVSDetailedAttributeDefinitionEntryCompletedEventHandler resolveVSDetailedAttributeDefinitionEntryCompleted;
    
    public event resolveVSDetailedCompleteSourceDefinitionEntryCompletedEventHandler resolveVSDetailedCompleteSourceDefinitionEntryCompleted;
    
    public event resolveVSDetailedCompleteValueSetDefinitionEntryCompletedEventHandler resolveVSDetailedCompleteValueSetDefinitionEntryCompleted;
    
    public event resolveVSDetailedExplicitListDefinitionEntryCompletedEventHandler resolveVSDetailedExplicitListDefinitionEntryCompleted;
    
    public event resolveVSDetailedRelationDefinitionEntryCompletedEventHandler resolveVSDetailedRelationDefinitionEntryCompleted;
    
    public event resolveVSAttributeDefinitionEntryCompletedEventHandler resolveVSAttributeDefinitionEntryCompleted;
    
    public event resolveVSCompleteSourceDefinitionEntryCompletedEventHandler resolveVSCompleteSourceDefinitionEntryCompleted;
    
    public event resolveVSCompleteValueSetDefinitionEntryCompletedEventHandler resolveVSCompleteValueSetDefinitionEntryCompleted;
    
    public event resolveVSExplicitListDefinitionEntryCompletedEventHandler resolveVSExplicitListDefinitionEntryCompleted;
    
    public event resolveVSRelationDefinitionEntryCompletedEventHandler resolveVSRelationDefinitionEntryCompleted;
    
    public event resolveValueSetDefinitionCompletedEventHandler resolveValueSetDefinitionCompleted;
    
    public event resolveVSHierarchicalValueSetDefinitionEntryCompletedEventHandler resolveVSHierarchicalValueSetDefinitionEntryCompleted;
    
    public event getNewConceptsCompletedEventHandler getNewConceptsCompleted;
    
    public event getNewConceptsCountCompletedEventHandler getNewConceptsCountCompleted;
    
    public event getAtomCompletedEventHandler getAtomCompleted;
    
    public event getAtomAttributesCompletedEventHandler getAtomAttributesCompleted;
    
    public event getConceptDefinitionsCompletedEventHandler getConceptDefinitionsCompleted;
    
    public event getAtomDefinitionsCompletedEventHandler getAtomDefinitionsCompleted;
    
    public event getCodeDefinitionsCompletedEventHandler getCodeDefinitionsCompleted;
    
    public event getSourceConceptDefinitionsCompletedEventHandler getSourceConceptDefinitionsCompleted;
    
    public event getSourceDescriptorDefinitionsCompletedEventHandler getSourceDescriptorDefinitionsCompleted;
    
    public event getDefinitionAttributesCompletedEventHandler getDefinitionAttributesCompleted;
    
    public event getAtomCodeRelationsCompletedEventHandler getAtomCodeRelationsCompleted;
    
    public event getAtomConceptRelationsCompletedEventHandler getAtomConceptRelationsCompleted;
    
    public event getAtomContentViewMembershipsCompletedEventHandler getAtomContentViewMembershipsCompleted;
    
    public event getAtomCooccurrencesCompletedEventHandler getAtomCooccurrencesCompleted;
    
    public event getCooccurrenceSubheadingFrequenciesCompletedEventHandler getCooccurrenceSubheadingFrequenciesCompleted;
    
    public event getAtomAtomRelationsCompletedEventHandler getAtomAtomRelationsCompleted;
    
    public event getAtomSourceConceptRelationsCompletedEventHandler getAtomSourceConceptRelationsCompleted;
    
    public event getAtomSourceDescriptorRelationsCompletedEventHandler getAtomSourceDescriptorRelationsCompleted;
    
    public event getAtomSubsetMembershipsCompletedEventHandler getAtomSubsetMembershipsCompleted;
    
    public event getAtomTreePositionsCompletedEventHandler getAtomTreePositionsCompleted;
    
    public event getCodeTreePositionsCompletedEventHandler getCodeTreePositionsCompleted;
    
    public event getSourceConceptTreePositionsCompletedEventHandler getSourceConceptTreePositionsCompleted;
    
    public event getSourceDescriptorTreePositionsCompletedEventHandler getSourceDescriptorTreePositionsCompleted;
    
    public event getAtomTreePositionPathsToRootCompletedEventHandler getAtomTreePositionPathsToRootCompleted;
    
    public event getCodeTreePositionPathsToRootCompletedEventHandler getCodeTreePositionPathsToRootCompleted;
    
    public event getMappingsCompletedEventHandler getMappingsCompleted;
    
    [SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceAtomClusterTreePositionPathDTO[] getSourceConceptTreePositionPathsToRoot([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string treePositionId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        object[] results = this.Invoke("getSourceConceptTreePositionPathsToRoot", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf});
        return ((sourceAtomClusterTreePositionPathDTO[])(results[0]));
    }
    
    public System.IAsyncResult BegingetSourceConceptTreePositionPathsToRoot(string ticket, string version, string treePositionId, psf psf, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSourceConceptTreePositionPathsToRoot", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf}, callback, asyncState);
    }
    
    public sourceAtomClusterTreePositionPathDTO[] EndgetSourceConceptTreePositionPathsToRoot(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceAtomClusterTreePositionPathDTO[])(results[0]));
    }
    
    public void getSourceConceptTreePositionPathsToRootAsync(string ticket, string version, string treePositionId, psf psf) {
        this.getSourceConceptTreePositionPathsToRootAsync(ticket, version, treePositionId, psf, null);
    }
    
    public void getSourceConceptTreePositionPathsToRootAsync(string ticket, string version, string treePositionId, psf psf, object userState) {
        if ((this.getSourceConceptTreePositionPathsToRootOperationCompleted == null)) {
            this.getSourceConceptTreePositionPathsToRootOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceConceptTreePositionPathsToRootOperationCompleted);
        }
        this.InvokeAsync("getSourceConceptTreePositionPathsToRoot", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf}, this.getSourceConceptTreePositionPathsToRootOperationCompleted, userState);
    }
    
    private void OngetSourceConceptTreePositionPathsToRootOperationCompleted(object arg) {
        if ((this.getSourceConceptTreePositionPathsToRootCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getSourceConceptTreePositionPathsToRootCompleted(this, new getSourceConceptTreePositionPathsToRootCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceAtomClusterTreePositionPathDTO[] getSourceDescriptorTreePositionPathsToRoot([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string treePositionId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        object[] results = this.Invoke("getSourceDescriptorTreePositionPathsToRoot", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf});
        return ((sourceAtomClusterTreePositionPathDTO[])(results[0]));
    }
    
    public System.IAsyncResult BegingetSourceDescriptorTreePositionPathsToRoot(string ticket, string version, string treePositionId, psf psf, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSourceDescriptorTreePositionPathsToRoot", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf}, callback, asyncState);
    }
    
    public sourceAtomClusterTreePositionPathDTO[] EndgetSourceDescriptorTreePositionPathsToRoot(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceAtomClusterTreePositionPathDTO[])(results[0]));
    }
    
    public void getSourceDescriptorTreePositionPathsToRootAsync(string ticket, string version, string treePositionId, psf psf) {
        this.getSourceDescriptorTreePositionPathsToRootAsync(ticket, version, treePositionId, psf, null);
    }
    
    public void getSourceDescriptorTreePositionPathsToRootAsync(string ticket, string version, string treePositionId, psf psf, object userState) {
        if ((this.getSourceDescriptorTreePositionPathsToRootOperationCompleted == null)) {
            this.getSourceDescriptorTreePositionPathsToRootOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceDescriptorTreePositionPathsToRootOperationCompleted);
        }
        this.InvokeAsync("getSourceDescriptorTreePositionPathsToRoot", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf}, this.getSourceDescriptorTreePositionPathsToRootOperationCompleted, userState);
    }
    
    private void OngetSourceDescriptorTreePositionPathsToRootOperationCompleted(object arg) {
        if ((this.getSourceDescriptorTreePositionPathsToRootCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.getSourceDescriptorTreePositionPathsToRootCompleted(this, new getSourceDescriptorTreePositionPathsToRootCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public atomTreePositionDTO[] getAtomTreePositionChildren([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string treePositionId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        object[] results = this.Invoke("getAtomTreePositionChildren", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf});
        return ((atomTreePositionDTO[])(results[0]));
    }
    
    public System.IAsyncResult BegingetAtomTreePositionChildren(string ticket, string version, string treePositionId, psf psf, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAtomTreePositionChildren", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf}, callback, asyncState);
    }
    
    public atomTreePositionDTO[] EndgetAtomTreePositionChildren(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((atomTreePositionDTO[])(results[0]));
    }
    
    public void getAtomTreePositionChildrenAsync(string ticket, string version, string treePositionId, psf psf) {
        this.getAtomTreePositionChildrenAsync(ticket, version, treePositionId, psf, null);
    }
}
}
