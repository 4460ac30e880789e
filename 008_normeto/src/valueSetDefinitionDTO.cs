using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.uts.umls.nlm.nih.gov/")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(explicitListDetailedDefinitionEntryDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(attributeDefinitionEntryDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(explicitListDefinitionEntryDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(relationDefinitionEntryDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(completeSourceDefinitionEntryDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(completeValueSetDefinitionEntryDTO))]
public class valueSetDefinitionDTO : dataDTO {
    
    private string operatorField;
    
    private string sourceuiField;
    
    private string versionField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string @operator {
        get {
            return this.operatorField;
        }
        set {
            this.operatorField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string sourceui {
        get {
            return this.sourceuiField;
        }
        set {
            this.sourceuiField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }
}
