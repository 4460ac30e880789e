using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.uts.umls.nlm.nih.gov/")]
public class atomDTO : sourceDataDTO {
    
    private int atomRelationCountField;
    
    private int attributeCountField;
    
    private int cocCountField;
    
    private sourceAtomClusterDTO codeField;
    
    private int codeRelationCountField;
    
    private conceptDTO conceptField;
    
    private int conceptRelationCountField;
    
    private int cooccurrenceCountField;

    private int cvMemberCountField;

    private int definitionCountField;
    
    private int relationCountField;
    
    private sourceAtomClusterDTO sourceConceptField;
    
    private int sourceConceptRelationCountField;
    
    private sourceAtomClusterDTO sourceDescriptorField;
    
    private int sourceDescriptorRelationCountField;
    
    private int subsetMemberCountField;
    
    private termStringDTO termStringField;
    
    private string termTypeField;
    
    private int treePositionCountField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int atomRelationCount {
        get {
            return this.atomRelationCountField;
        }
        set {
            this.atomRelationCountField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int attributeCount {
        get {
            return this.attributeCountField;
        }
        set {
            this.attributeCountField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int cocCount {
        get {
            return this.cocCountField;
        }
        set {
            this.cocCountField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceAtomClusterDTO code {
        get {
            return this.codeField;
        }
        set {
            this.codeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int codeRelationCount {
        get {
            return this.codeRelationCountField;
        }
        set {
            this.codeRelationCountField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public conceptDTO concept {
        get {
            return this.conceptField;
        }
        set {
            this.conceptField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int conceptRelationCount {
        get {
            return this.conceptRelationCountField;
        }
        set {
            this.conceptRelationCountField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int cooccurrenceCount {
        get {
            return this.cooccurrenceCountField;
        }
        set {
            this.cooccurrenceCountField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int cvMemberCount {
        get {
            return this.cvMemberCountField;
        }
        set {
            this.cvMemberCountField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int definitionCount {
        get {
            return this.definitionCountField;
        }
        set {
            this.definitionCountField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int relationCount {
        get {
            return this.relationCountField;
        }
        set {
            this.relationCountField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceAtomClusterDTO sourceConcept {
        get {
            return this.sourceConceptField;
        }
        set {
            this.sourceConceptField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int sourceConceptRelationCount {
        get {
            return this.sourceConceptRelationCountField;
        }
        set {
            this.sourceConceptRelationCountField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceAtomClusterDTO sourceDescriptor {
        get {
            return this.sourceDescriptorField;
        }
        set {
            this.sourceDescriptorField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int sourceDescriptorRelationCount {
        get {
            return this.sourceDescriptorRelationCountField;
        }
        set {
            this.sourceDescriptorRelationCountField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int subsetMemberCount {
        get {
            return this.subsetMemberCountField;
        }
        set {
            this.subsetMemberCountField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public termStringDTO termString {
        get {
            return this.termStringField;
        }
        set {
            this.termStringField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string termType {
        get {
            return this.termTypeField;
        }
        set {
            this.termTypeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int treePositionCount {
        get {
            return this.treePositionCountField;
        }
        set {
            this.treePositionCountField = value;
        }
    }
}
