using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.uts.umls.nlm.nih.gov/")]
public class explicitListDetailedDefinitionEntryDTO : valueSetDefinitionDTO {
    
    private sourceAtomClusterDTO[] sourceAtomClustersField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("sourceAtomClusters", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
    public sourceAtomClusterDTO[] sourceAtomClusters {
        get {
            return this.sourceAtomClustersField;
        }
        set {
            this.sourceAtomClustersField = value;
        }
    }
}
