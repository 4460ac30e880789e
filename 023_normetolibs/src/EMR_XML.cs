[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.meditec.zeiss.com/czm/emr_xml")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.meditec.zeiss.com/czm/emr_xml", IsNullable=false)]
public class EMR_XML {
    private EMR_XMLWorklist_entry[] itemsField;
    [System.Xml.Serialization.XmlElement("worklist_entry")]
    public EMR_XMLWorklist_entry[] Items {
        get {
            return this.itemsField;
        }
        set {
            this.itemsField = value;
        }
    }
}
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.meditec.zeiss.com/czm/emr_xml")]
public class EMR_XMLWorklist_entry {
    
    private string patient_idField;
    
    private string issuer_of_patient_idField;
    
    private string patients_birth_dateField;
    
    private string patients_sexField;
    
    private string accession_numberField;
    
    private string start_dateField;
    
    private string start_timeField;
    
    private EMR_XMLWorklist_entryPatients_name[] patients_nameField;
    
    private EMR_XMLWorklist_entryReferring_physicians_name[] referring_physicians_nameField;
    
    private EMR_XMLWorklist_entryRequesting_physicians_name[] requesting_physicians_nameField;
    
    public string patient_id {
        get {
            return this.patient_idField;
        }
        set {
            this.patient_idField = value;
        }
    }
    
    public string issuer_of_patient_id {
        get {
            return this.issuer_of_patient_idField;
        }
        set {
            this.issuer_of_patient_idField = value;
        }
    }
    
    public string patients_birth_date {
        get {
            return this.patients_birth_dateField;
        }
        set {
            this.patients_birth_dateField = value;
        }
    }
    
    public string patients_sex {
        get {
            return this.patients_sexField;
        }
        set {
            this.patients_sexField = value;
        }
    }
    
    public string accession_number {
        get {
            return this.accession_numberField;
        }
        set {
            this.accession_numberField = value;
        }
    }
    
    public string start_date {
        get {
            return this.start_dateField;
        }
        set {
            this.start_dateField = value;
        }
    }
    
    public string start_time {
        get {
            return this.start_timeField;
        }
        set {
            this.start_timeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElement("patients_name")]
    public EMR_XMLWorklist_entryPatients_name[] patients_name {
        get {
            return this.patients_nameField;
        }
        set {
            this.patients_nameField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElement("referring_physicians_name")]
    public EMR_XMLWorklist_entryReferring_physicians_name[] referring_physicians_name {
        get {
            return this.referring_physicians_nameField;
        }
        set {
            this.referring_physicians_nameField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElement("requesting_physicians_name")]
    public EMR_XMLWorklist_entryRequesting_physicians_name[] requesting_physicians_name {
        get {
            return this.requesting_physicians_nameField;
        }
        set {
            this.requesting_physicians_nameField = value;
        }
    }
}
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.meditec.zeiss.com/czm/emr_xml")]
public class EMR_XMLWorklist_entryPatients_name {
    
    private string family_nameField;
    
    private string given_nameField;
    
    private string middle_nameField;
    
    private string name_prefixField;
    
    private string name_suffixField;
    
    public string family_name {
        get {
            return this.family_nameField;
        }
        set {
            this.family_nameField = value;
        }
    }
    
    public string given_name {
        get {
            return this.given_nameField;
        }
        set {
            this.given_nameField = value;
        }
    }
    
    public string middle_name {
        get {
            return this.middle_nameField;
        }
        set {
            this.middle_nameField = value;
        }
    }
    
    public string name_prefix {
        get {
            return this.name_prefixField;
        }
        set {
            this.name_prefixField = value;
        }
    }
    
    public string name_suffix {
        get {
            return this.name_suffixField;
        }
        set {
            this.name_suffixField = value;
        }
    }
}
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.meditec.zeiss.com/czm/emr_xml")]
public class EMR_XMLWorklist_entryReferring_physicians_name {
    
    private string family_nameField;
    
    private string given_nameField;
    
    private string middle_nameField;
    
    private string name_prefixField;
    
    private string name_suffixField;
    
    public string family_name {
        get {
            return this.family_nameField;
        }
        set {
            this.family_nameField = value;
        }
    }
    
    public string given_name {
        get {
            return this.given_nameField;
        }
        set {
            this.given_nameField = value;
        }
    }
    
    public string middle_name {
        get {
            return this.middle_nameField;
        }
        set {
            this.middle_nameField = value;
        }
    }
    
    public string name_prefix {
        get {
            return this.name_prefixField;
        }
        set {
            this.name_prefixField = value;
        }
    }
    
    public string name_suffix {
        get {
            return this.name_suffixField;
        }
        set {
            this.name_suffixField = value;
        }
    }
}
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.meditec.zeiss.com/czm/emr_xml")]
public class EMR_XMLWorklist_entryRequesting_physicians_name {
    
    private string family_nameField;
    
    private string given_nameField;
    
    private string middle_nameField;
    
    private string name_prefixField;
    
    private string name_suffixField;
    
    public string family_name {
        get {
            return this.family_nameField;
        }
        set {
            this.family_nameField = value;
        }
    }
    
    public string given_name {
        get {
            return this.given_nameField;
        }
        set {
            this.given_nameField = value;
        }
    }
    
    public string middle_name {
        get {
            return this.middle_nameField;
        }
        set {
            this.middle_nameField = value;
        }
    }
    
    public string name_prefix {
        get {
            return this.name_prefixField;
        }
        set {
            this.name_prefixField = value;
        }
    }
    
    public string name_suffix {
        get {
            return this.name_suffixField;
        }
        set {
            this.name_suffixField = value;
        }
    }
}
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.meditec.zeiss.com/czm/emr_xml")]
[System.Xml.Serialization.XmlRootAttribute("emr")]
public class EMR_XML_Storage {
    
    private EMR_XMLReport_storage_entry[] itemsField;
    
    [System.Xml.Serialization.XmlElement("report_storage_entry")]
    public EMR_XMLReport_storage_entry[] Items {
        get {
            return this.itemsField;
        }
        set {
            this.itemsField = value;
        }
    }
}
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.meditec.zeiss.com/czm/emr_xml")]
public class EMR_XMLReport_storage_entry {
    
    private string patient_idField;
    
    private string issuer_of_patient_idField;
    
    private string patients_sexField;
    
    private string patients_birth_dateField;
    
    private string study_instance_uidField;
    
    private string study_dateField;
    
    private string study_timeField;
    
    private string study_idField;
    
    private string accession_numberField;
    
    private string series_instance_uidField;
    
    private string modalityField;
    
    private string manufacturerField;
    
    private string sop_instance_uidField;
    
    private string instance_numberField;
    
    private string content_dateField;
    
    private string content_timeField;
    
    private string file_referenceField;
    
    private string document_titleField;
    
    private EMR_XMLReport_storage_entryPatients_name[] patients_nameField;
    
    private EMR_XMLReport_storage_entryReferring_physicians_name[] referring_physicians_nameField;
    
    public string patient_id {
        get {
            return this.patient_idField;
        }
        set {
            this.patient_idField = value;
        }
    }
    
    public string issuer_of_patient_id {
        get {
            return this.issuer_of_patient_idField;
        }
        set {
            this.issuer_of_patient_idField = value;
        }
    }
    
    public string patients_sex {
        get {
            return this.patients_sexField;
        }
        set {
            this.patients_sexField = value;
        }
    }
    
    public string patients_birth_date {
        get {
            return this.patients_birth_dateField;
        }
        set {
            this.patients_birth_dateField = value;
        }
    }
    
    public string study_instance_uid {
        get {
            return this.study_instance_uidField;
        }
        set {
            this.study_instance_uidField = value;
        }
    }
    
    public string study_date {
        get {
            return this.study_dateField;
        }
        set {
            this.study_dateField = value;
        }
    }
    
    public string study_time {
        get {
            return this.study_timeField;
        }
        set {
            this.study_timeField = value;
        }
    }
    
    public string study_id {
        get {
            return this.study_idField;
        }
        set {
            this.study_idField = value;
        }
    }
    
    public string accession_number {
        get {
            return this.accession_numberField;
        }
        set {
            this.accession_numberField = value;
        }
    }
    
    public string series_instance_uid {
        get {
            return this.series_instance_uidField;
        }
        set {
            this.series_instance_uidField = value;
        }
    }
    
    public string modality {
        get {
            return this.modalityField;
        }
        set {
            this.modalityField = value;
        }
    }
    
    public string manufacturer {
        get {
            return this.manufacturerField;
        }
        set {
            this.manufacturerField = value;
        }
    }
    
    public string sop_instance_uid {
        get {
            return this.sop_instance_uidField;
        }
        set {
            this.sop_instance_uidField = value;
        }
    }
    
    public string instance_number {
        get {
            return this.instance_numberField;
        }
        set {
            this.instance_numberField = value;
        }
    }
    
    public string content_date {
        get {
            return this.content_dateField;
        }
        set {
            this.content_dateField = value;
        }
    }
    
    public string content_time {
        get {
            return this.content_timeField;
        }
        set {
            this.content_timeField = value;
        }
    }
    
    public string file_reference {
        get {
            return this.file_referenceField;
        }
        set {
            this.file_referenceField = value;
        }
    }
    
    public string document_title {
        get {
            return this.document_titleField;
        }
        set {
            this.document_titleField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElement("patients_name")]
    public EMR_XMLReport_storage_entryPatients_name[] patients_name {
        get {
            return this.patients_nameField;
        }
        set {
            this.patients_nameField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElement("referring_physicians_name")]
    public EMR_XMLReport_storage_entryReferring_physicians_name[] referring_physicians_name {
        get {
            return this.referring_physicians_nameField;
        }
        set {
            this.referring_physicians_nameField = value;
        }
    }
}
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.meditec.zeiss.com/czm/emr_xml")]
public class EMR_XMLReport_storage_entryPatients_name {
    
    private string family_nameField;
    
    private string given_nameField;
    
    private string middle_nameField;
    
    private string name_prefixField;
    
    private string name_suffixField;
    
    public string family_name {
        get {
            return this.family_nameField;
        }
        set {
            this.family_nameField = value;
        }
    }
    
    public string given_name {
        get {
            return this.given_nameField;
        }
        set {
            this.given_nameField = value;
        }
    }
    
    public string middle_name {
        get {
            return this.middle_nameField;
        }
        set {
            this.middle_nameField = value;
        }
    }
    
    public string name_prefix {
        get {
            return this.name_prefixField;
        }
        set {
            this.name_prefixField = value;
        }
    }
    
    public string name_suffix {
        get {
            return this.name_suffixField;
        }
        set {
            this.name_suffixField = value;
        }
    }
}
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.meditec.zeiss.com/czm/emr_xml")]
public class EMR_XMLReport_storage_entryReferring_physicians_name {
    
    private string family_nameField;
    
    private string given_nameField;
    
    private string middle_nameField;
    
    private string name_prefixField;
    
    private string name_suffixField;
    
    public string family_name {
        get {
            return this.family_nameField;
        }
        set {
            this.family_nameField = value;
        }
    }
    
    public string given_name {
        get {
            return this.given_nameField;
        }
        set {
            this.given_nameField = value;
        }
    }
    
    public string middle_name {
        get {
            return this.middle_nameField;
        }
        set {
            this.middle_nameField = value;
        }
    }
    
    public string name_prefix {
        get {
            return this.name_prefixField;
        }
        set {
            this.name_prefixField = value;
        }
    }
    
    public string name_suffix {
        get {
            return this.name_suffixField;
        }
        set {
            this.name_suffixField = value;
        }
    }
}
