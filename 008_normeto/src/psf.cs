using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.uts.umls.nlm.nih.gov/")]
public class psf {
    
    private bool caseSensitiveField;
    
    private bool caseSensitiveFieldSpecified;
    
    private bool includeObsoleteField;
    
    private bool includeObsoleteFieldSpecified;
    
    private bool includeSuppressibleField;
    
    private bool includeSuppressibleFieldSpecified;
    
    private string[] includedAdditionalRelationLabelsField;
    
    private string[] includedAttributeNamesField;
    
    private string includedLanguageField;
    
    private string[] includedRelationLabelsField;
    
    private string[] includedSourcesField;
    
    private string[] includedTermTypesField;
    
    private string[] includedWordsField;
    
    private int pageLnField;
    
    private int pageNumField;
    
    private int pagingField;
    
    private string sortByField;
    
    private bool sortOrderAscendingField;
    
    private bool sortOrderAscendingFieldSpecified;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool caseSensitive {
        get {
            return this.caseSensitiveField;
        }
        set {
            this.caseSensitiveField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool caseSensitiveSpecified {
        get {
            return this.caseSensitiveFieldSpecified;
        }
        set {
            this.caseSensitiveFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool includeObsolete {
        get {
            return this.includeObsoleteField;
        }
        set {
            this.includeObsoleteField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool includeObsoleteSpecified {
        get {
            return this.includeObsoleteFieldSpecified;
        }
        set {
            this.includeObsoleteFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool includeSuppressible {
        get {
            return this.includeSuppressibleField;
        }
        set {
            this.includeSuppressibleField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool includeSuppressibleSpecified {
        get {
            return this.includeSuppressibleFieldSpecified;
        }
        set {
            this.includeSuppressibleFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("includedAdditionalRelationLabels", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
    public string[] includedAdditionalRelationLabels {
        get {
            return this.includedAdditionalRelationLabelsField;
        }
        set {
            this.includedAdditionalRelationLabelsField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("includedAttributeNames", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
    public string[] includedAttributeNames {
        get {
            return this.includedAttributeNamesField;
        }
        set {
            this.includedAttributeNamesField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string includedLanguage {
        get {
            return this.includedLanguageField;
        }
        set {
            this.includedLanguageField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("includedRelationLabels", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
    public string[] includedRelationLabels {
        get {
            return this.includedRelationLabelsField;
        }
        set {
            this.includedRelationLabelsField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("includedSources", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
    public string[] includedSources {
        get {
            return this.includedSourcesField;
        }
        set {
            this.includedSourcesField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("includedTermTypes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
    public string[] includedTermTypes {
        get {
            return this.includedTermTypesField;
        }
        set {
            this.includedTermTypesField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("includedWords", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
    public string[] includedWords {
        get {
            return this.includedWordsField;
        }
        set {
            this.includedWordsField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int pageLn {
        get {
            return this.pageLnField;
        }
        set {
            this.pageLnField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int pageNum {
        get {
            return this.pageNumField;
        }
        set {
            this.pageNumField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int paging {
        get {
            return this.pagingField;
        }
        set {
            this.pagingField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string sortBy {
        get {
            return this.sortByField;
        }
        set {
            this.sortByField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool sortOrderAscending {
        get {
            return this.sortOrderAscendingField;
        }
        set {
            this.sortOrderAscendingField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool sortOrderAscendingSpecified {
        get {
            return this.sortOrderAscendingFieldSpecified;
        }
        set {
            this.sortOrderAscendingFieldSpecified = value;
        }
    }
}
