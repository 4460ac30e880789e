using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.uts.umls.nlm.nih.gov/")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(termDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(termStringDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(conceptDTO))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(sourceAtomClusterDTO))]
public class atomClusterDTO : metathesaurusDataDTO {
    
    private string defaultPreferredNameField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string defaultPreferredName {
        get {
            return this.defaultPreferredNameField;
        }
        set {
            this.defaultPreferredNameField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.uts.umls.nlm.nih.gov/")]
public class sourceAtomClusterDTO : atomClusterDTO {
    
    private int atomCountField;
    
    private int atomRelationCountField;
    
    private int attributeCountField;
    
    private int codeRelationCountField;
    
    private int definitionCountField;
    
    private bool literalField;
    
    private bool obsoleteField;
    
    private string rootSourceField;
    
    private int sourceConceptRelationCountField;
    
    private int sourceDescriptorRelationCountField;
    
    private bool sourceOriginatedField;
    
    private string sourceUiField;
    
    private string subTypeField;
    
    private int subsetMemberCountField;
    
    private int treePositionCountField;

    private int cVMemberCountField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int atomCount {
        get {
            return this.atomCountField;
        }
        set {
            this.atomCountField = value;
        }
    }
    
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
    public bool literal {
        get {
            return this.literalField;
        }
        set {
            this.literalField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool obsolete {
        get {
            return this.obsoleteField;
        }
        set {
            this.obsoleteField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string rootSource {
        get {
            return this.rootSourceField;
        }
        set {
            this.rootSourceField = value;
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
    public bool sourceOriginated {
        get {
            return this.sourceOriginatedField;
        }
        set {
            this.sourceOriginatedField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string sourceUi {
        get {
            return this.sourceUiField;
        }
        set {
            this.sourceUiField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string subType {
        get {
            return this.subTypeField;
        }
        set {
            this.subTypeField = value;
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
    public int treePositionCount {
        get {
            return this.treePositionCountField;
        }
        set {
            this.treePositionCountField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int cVMemberCount {
        get {
            return this.cVMemberCountField;
        }
        set {
            this.cVMemberCountField = value;
        }
    }
}
