using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.uts.umls.nlm.nih.gov/")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(contentViewMemberDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(relationContentViewMemberDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(sourceConceptContentViewMemberDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(conceptContentViewMemberDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(atomContentViewMemberDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(atomClusterDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(termDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(termStringDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(conceptDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(sourceAtomClusterDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(sourceDataDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(mapsetDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(mapObjectDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(mappingDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(definitionDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(subsetMemberDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(relationSubsetMemberDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(atomSubsetMemberDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(sourceConceptSubsetMemberDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(attributeDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(relationDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(conceptRelationDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(atomRelationDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(atomClusterRelationDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(subsetDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(atomDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(treePositionDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(atomTreePositionDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(sourceAtomClusterTreePositionDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(valueSetDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(contentViewDTO))]
public class metathesaurusDataDTO : dataDTO {
    
    private bool suppressibleField;
    
    private string uiField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool suppressible {
        get {
            return this.suppressibleField;
        }
        set {
            this.suppressibleField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string ui {
        get {
            return this.uiField;
        }
        set {
            this.uiField = value;
        }
    }
}
