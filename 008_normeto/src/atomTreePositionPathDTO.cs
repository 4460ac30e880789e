using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.uts.umls.nlm.nih.gov/")]
public class atomTreePositionPathDTO {
    
    private string classTypeField;
    
    private atomTreePositionDTO[] treePositionsField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string classType {
        get {
            return this.classTypeField;
        }
        set {
            this.classTypeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("treePositions", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
    public atomTreePositionDTO[] treePositions {
        get {
            return this.treePositionsField;
        }
        set {
            this.treePositionsField = value;
        }
    }
}
