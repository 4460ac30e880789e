namespace normeto.opti.uts
{
    using System.ComponentModel;
    using System.Web.Services;
    using System.Web.Services.Protocols;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getConceptContentViewMembershipsCompletedEventHandler(object sender, getConceptContentViewMembershipsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getConceptDefinitionsCompletedEventHandler(object sender, getConceptDefinitionsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getConceptDeletionsCompletedEventHandler(object sender, getConceptDeletionsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getConceptMergesCompletedEventHandler(object sender, getConceptMergesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getContentContactInformationCompletedEventHandler(object sender, getContentContactInformationCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getContentViewAtomMembersCompletedEventHandler(object sender, getContentViewAtomMembersCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getContentViewAttributesCompletedEventHandler(object sender, getContentViewAttributesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getContentViewCompletedEventHandler(object sender, getContentViewCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getContentViewConceptMembersCompletedEventHandler(object sender, getContentViewConceptMembersCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getContentViewMemberAttributesCompletedEventHandler(object sender, getContentViewMemberAttributesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getContentViewRelationMembersCompletedEventHandler(object sender, getContentViewRelationMembersCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getContentViewSourceConceptMembersCompletedEventHandler(object sender, getContentViewSourceConceptMembersCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getContentViewsCompletedEventHandler(object sender, getContentViewsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getCooccurrenceSubheadingFrequenciesCompletedEventHandler(object sender, getCooccurrenceSubheadingFrequenciesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getCooccurrenceTypeCompletedEventHandler(object sender, getCooccurrenceTypeCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getCountCompletedEventHandler(object sender, getCountCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getCurrentUMLSVersionCompletedEventHandler(object sender, getCurrentUMLSVersionCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getCurrentVersionSourceCompletedEventHandler(object sender, getCurrentVersionSourceCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getDefaultPreferredAtomCompletedEventHandler(object sender, getDefaultPreferredAtomCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getDefinitionAttributesCompletedEventHandler(object sender, getDefinitionAttributesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getDownloadArtifactCompletedEventHandler(object sender, getDownloadArtifactCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getDownloadArtifactsCompletedEventHandler(object sender, getDownloadArtifactsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getDownloadReleaseCompletedEventHandler(object sender, getDownloadReleaseCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getDownloadReleasesCompletedEventHandler(object sender, getDownloadReleasesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getGeneralMetadataEntryCompletedEventHandler(object sender, getGeneralMetadataEntryCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getIdentifierTypeCompletedEventHandler(object sender, getIdentifierTypeCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getInheritedSemanticNetworkRelationLabelRelationsCompletedEventHandler(object sender, getInheritedSemanticNetworkRelationLabelRelationsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getInheritedSemanticTypeRelationsCompletedEventHandler(object sender, getInheritedSemanticTypeRelationsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getInverseInheritedSemanticNetworkRelationLabelRelationsCompletedEventHandler(object sender, getInverseInheritedSemanticNetworkRelationLabelRelationsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getInverseInheritedSemanticTypeRelationsCompletedEventHandler(object sender, getInverseInheritedSemanticTypeRelationsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getInverseSemanticNetworkRelationLabelRelationsCompletedEventHandler(object sender, getInverseSemanticNetworkRelationLabelRelationsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getInverseSemanticTypeRelationsCompletedEventHandler(object sender, getInverseSemanticTypeRelationsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getLanguageCompletedEventHandler(object sender, getLanguageCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getLatestDownloadReleaseCompletedEventHandler(object sender, getLatestDownloadReleaseCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getLatestDownloadReleaseSetCompletedEventHandler(object sender, getLatestDownloadReleaseSetCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getLicenseContactInformationCompletedEventHandler(object sender, getLicenseContactInformationCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getMapObjectAttributesCompletedEventHandler(object sender, getMapObjectAttributesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getMapObjectFromMappingCompletedEventHandler(object sender, getMapObjectFromMappingCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getMapObjectToMappingCompletedEventHandler(object sender, getMapObjectToMappingCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getMapSetAttributesCompletedEventHandler(object sender, getMapSetAttributesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getMappingAttributesCompletedEventHandler(object sender, getMappingAttributesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getMappingsCompletedEventHandler(object sender, getMappingsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getMapsetsCompletedEventHandler(object sender, getMapsetsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getMergedToConceptCuiCompletedEventHandler(object sender, getMergedToConceptCuiCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getMergedToTermUiCompletedEventHandler(object sender, getMergedToTermUiCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getMovedToConceptCuiCompletedEventHandler(object sender, getMovedToConceptCuiCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getNewConceptsCompletedEventHandler(object sender, getNewConceptsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getNewConceptsCountCompletedEventHandler(object sender, getNewConceptsCountCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getProxyGrantTicketCompletedEventHandler(object sender, getProxyGrantTicketCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getProxyGrantTicketWithApiKeyCompletedEventHandler(object sender, getProxyGrantTicketWithApiKeyCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getProxyTicketCompletedEventHandler(object sender, getProxyTicketCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getRelationAttributesCompletedEventHandler(object sender, getRelationAttributesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getRelationContentViewMembershipsCompletedEventHandler(object sender, getRelationContentViewMembershipsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getRelationLabelCompletedEventHandler(object sender, getRelationLabelCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getRelationRelationsCompletedEventHandler(object sender, getRelationRelationsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getRelationSubsetMembershipsCompletedEventHandler(object sender, getRelationSubsetMembershipsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getRootAtomTreePositionsCompletedEventHandler(object sender, getRootAtomTreePositionsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getRootCodeTreePositionsCompletedEventHandler(object sender, getRootCodeTreePositionsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getRootSourceCompletedEventHandler(object sender, getRootSourceCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getRootSourceConceptTreePositionsCompletedEventHandler(object sender, getRootSourceConceptTreePositionsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getRootSourceDescriptorTreePositionsCompletedEventHandler(object sender, getRootSourceDescriptorTreePositionsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getRootSourceSynonymousNamesCompletedEventHandler(object sender, getRootSourceSynonymousNamesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getRootSourcesByFamilyCompletedEventHandler(object sender, getRootSourcesByFamilyCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getRootSourcesByLanguageCompletedEventHandler(object sender, getRootSourcesByLanguageCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getRootSourcesByRestrictionLevelCompletedEventHandler(object sender, getRootSourcesByRestrictionLevelCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSemanticNetworkRelationLabelCompletedEventHandler(object sender, getSemanticNetworkRelationLabelCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSemanticNetworkRelationLabelRelationCompletedEventHandler(object sender, getSemanticNetworkRelationLabelRelationCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSemanticNetworkRelationLabelRelationsCompletedEventHandler(object sender, getSemanticNetworkRelationLabelRelationsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSemanticNetworkRelationLabelRelationsForPairCompletedEventHandler(object sender, getSemanticNetworkRelationLabelRelationsForPairCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSemanticTypeCompletedEventHandler(object sender, getSemanticTypeCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSemanticTypeGroupCompletedEventHandler(object sender, getSemanticTypeGroupCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSemanticTypeRelationCompletedEventHandler(object sender, getSemanticTypeRelationCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSemanticTypeRelationsCompletedEventHandler(object sender, getSemanticTypeRelationsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSemanticTypeRelationsForPairCompletedEventHandler(object sender, getSemanticTypeRelationsForPairCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSemanticTypesByGroupCompletedEventHandler(object sender, getSemanticTypesByGroupCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceAtomChangesCompletedEventHandler(object sender, getSourceAtomChangesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceAttributeNameCompletedEventHandler(object sender, getSourceAttributeNameCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceAttributeNamesCompletedEventHandler(object sender, getSourceAttributeNamesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceCitationCompletedEventHandler(object sender, getSourceCitationCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceCompletedEventHandler(object sender, getSourceCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceConceptAtomRelationsCompletedEventHandler(object sender, getSourceConceptAtomRelationsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceConceptAtomsCompletedEventHandler(object sender, getSourceConceptAtomsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceConceptAttributesCompletedEventHandler(object sender, getSourceConceptAttributesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceConceptCodeRelationsCompletedEventHandler(object sender, getSourceConceptCodeRelationsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceConceptCompletedEventHandler(object sender, getSourceConceptCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceConceptContentViewMemberAttributesCompletedEventHandler(object sender, getSourceConceptContentViewMemberAttributesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceConceptContentViewMembershipsCompletedEventHandler(object sender, getSourceConceptContentViewMembershipsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceConceptDefinitionsCompletedEventHandler(object sender, getSourceConceptDefinitionsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceConceptSourceConceptRelationsCompletedEventHandler(object sender, getSourceConceptSourceConceptRelationsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceConceptSourceDescriptorRelationsCompletedEventHandler(object sender, getSourceConceptSourceDescriptorRelationsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceConceptSubsetMembershipsCompletedEventHandler(object sender, getSourceConceptSubsetMembershipsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceConceptTreePositionChildrenCompletedEventHandler(object sender, getSourceConceptTreePositionChildrenCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceConceptTreePositionPathsToRootCompletedEventHandler(object sender, getSourceConceptTreePositionPathsToRootCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceConceptTreePositionSiblingsCompletedEventHandler(object sender, getSourceConceptTreePositionSiblingsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceConceptTreePositionsCompletedEventHandler(object sender, getSourceConceptTreePositionsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceDescriptorAtomRelationsCompletedEventHandler(object sender, getSourceDescriptorAtomRelationsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceDescriptorAtomsCompletedEventHandler(object sender, getSourceDescriptorAtomsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceDescriptorAttributesCompletedEventHandler(object sender, getSourceDescriptorAttributesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceDescriptorCodeRelationsCompletedEventHandler(object sender, getSourceDescriptorCodeRelationsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceDescriptorCompletedEventHandler(object sender, getSourceDescriptorCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceDescriptorDefinitionsCompletedEventHandler(object sender, getSourceDescriptorDefinitionsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceDescriptorSourceConceptRelationsCompletedEventHandler(object sender, getSourceDescriptorSourceConceptRelationsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceDescriptorSourceDescriptorRelationsCompletedEventHandler(object sender, getSourceDescriptorSourceDescriptorRelationsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceDescriptorTreePositionChildrenCompletedEventHandler(object sender, getSourceDescriptorTreePositionChildrenCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceDescriptorTreePositionPathsToRootCompletedEventHandler(object sender, getSourceDescriptorTreePositionPathsToRootCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceDescriptorTreePositionSiblingsCompletedEventHandler(object sender, getSourceDescriptorTreePositionSiblingsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceDescriptorTreePositionsCompletedEventHandler(object sender, getSourceDescriptorTreePositionsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceRelationLabelCompletedEventHandler(object sender, getSourceRelationLabelCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceRelationLabelsCompletedEventHandler(object sender, getSourceRelationLabelsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceTermTypeCompletedEventHandler(object sender, getSourceTermTypeCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSourceTermTypesCompletedEventHandler(object sender, getSourceTermTypesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSubEquivalentAttributeNamesCompletedEventHandler(object sender, getSubEquivalentAttributeNamesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSubheadingCompletedEventHandler(object sender, getSubheadingCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSubsetAtomMembersCompletedEventHandler(object sender, getSubsetAtomMembersCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSubsetAttributesCompletedEventHandler(object sender, getSubsetAttributesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSubsetCompletedEventHandler(object sender, getSubsetCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSubsetMemberAttributesCompletedEventHandler(object sender, getSubsetMemberAttributesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSubsetRelationMembersCompletedEventHandler(object sender, getSubsetRelationMembersCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSubsetSourceConceptMembersCompletedEventHandler(object sender, getSubsetSourceConceptMembersCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getSubsetsCompletedEventHandler(object sender, getSubsetsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getTermAtomsCompletedEventHandler(object sender, getTermAtomsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getTermCompletedEventHandler(object sender, getTermCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getTermDeletionsCompletedEventHandler(object sender, getTermDeletionsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getTermMergesCompletedEventHandler(object sender, getTermMergesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getTermStringAtomsCompletedEventHandler(object sender, getTermStringAtomsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getTermStringCompletedEventHandler(object sender, getTermStringCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getTermStringDeletionsCompletedEventHandler(object sender, getTermStringDeletionsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getTermStringsCompletedEventHandler(object sender, getTermStringsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getTermTypeCompletedEventHandler(object sender, getTermTypeCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getUpdatedSourcesByVersionCompletedEventHandler(object sender, getUpdatedSourcesByVersionCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getVSSourcesCompletedEventHandler(object sender, getVSSourcesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getValidDownloadGroupsCompletedEventHandler(object sender, getValidDownloadGroupsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void getVersionedSourcesCompletedEventHandler(object sender, getVersionedSourcesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void initCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void resolveVSAttributeDefinitionEntryCompletedEventHandler(object sender, resolveVSAttributeDefinitionEntryCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void resolveVSCompleteSourceDefinitionEntryCompletedEventHandler(object sender, resolveVSCompleteSourceDefinitionEntryCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void resolveVSCompleteValueSetDefinitionEntryCompletedEventHandler(object sender, resolveVSCompleteValueSetDefinitionEntryCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void resolveVSDetailedAttributeDefinitionEntryCompletedEventHandler(object sender, resolveVSDetailedAttributeDefinitionEntryCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void resolveVSDetailedCompleteSourceDefinitionEntryCompletedEventHandler(object sender, resolveVSDetailedCompleteSourceDefinitionEntryCompletedEventArgs e);
}
