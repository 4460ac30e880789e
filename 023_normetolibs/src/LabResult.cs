using System.Xml.Serialization;
using System;
using System.Collections.Generic;

namespace normeto.libs {
    [Serializable]
    [XmlRoot(Namespace = "http://tempuri.org/LabResults.xsd", IsNullable = false)]
    [XmlType(Namespace = "http://tempuri.org/LabResults.xsd", AnonymousType = true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LabResult {
        private LabResultSoftwareVendor softwareVendorField;
        private LabResultOrderRequest orderRequestField;
        private LabResultSpecimen specimenField;
        private PersonType patientField;
        private List<ObservationRequest> observationRequestsField;
        private int labField;

        public static List<LOINC_Code> GetLoincCodes(int acctid, NORMETOAdmin admin, bool includeRequests, bool includeResults, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            Dictionary<string, LOINC_Code> loincCodes = new Dictionary<string, LOINC_Code>();

            File[] labs = admin.getEHRFiles(acctid, (int)NORMETOAdmin.EHRFileType.hl7Lab, out alAddWrap);
            AuditLog_RecordAction.AddWrapper.set(alAddWrap, "Lab Result LOINC Codes");

            LabResult[] labFiles = Array.ConvertAll(labs, ConvertToLabResult);
            for(int i = 0; i < labFiles.Length; i++) {
                var lab = labFiles[i];
                if(lab == null || !normeto.opti.utilities.ValneVo.NotNullOrEmpty(lab.ObservationRequests)) continue;
                foreach(ObservationRequest request in lab.ObservationRequests) {
                    if(includeRequests) {
                        LOINC_Code loinc = ConvertToLoincCode(request.ServiceID);
                        if(loinc != null && !loincCodes.ContainsKey(loinc.Code)) {
                            loincCodes.Add(loinc.Code, loinc);
                        }
                    }

                    if(includeResults) {
                        foreach(ObservationResult result in request.Results) {
                            LOINC_Code resultLoinc = ConvertToLoincCode(result.ObsID);
                            if(resultLoinc != null && !loincCodes.ContainsKey(resultLoinc.Code)) {
                                loincCodes.Add(resultLoinc.Code, resultLoinc);
                            }
                        }
                    }
                }
            }

            return new List<LOINC_Code>(loincCodes.Values);
        }
        public static LOINC_Code_Val[] GetLoincCodeVals(int acctid, NORMETOAdmin admin, bool includeRequests, bool includeResults) {
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            File[] labs = admin.getEHRFiles(acctid, (int)NORMETOAdmin.EHRFileType.hl7Lab, out alAddWrap);

            LabResult[] labFiles = Array.ConvertAll(labs, ConvertToLabResult);
            var array = new List<LOINC_Code_Val>();
            for(int i = 0; i < labFiles.Length; i++) {
                var lab = labFiles[i];
                if(lab == null) continue;

                if(normeto.opti.utilities.ValneVo.NotNullOrEmpty(lab.ObservationRequests)) {
                    foreach(ObservationRequest request in lab.ObservationRequests) {
                        if(includeRequests) {
                            LOINC_Code loinc = ConvertToLoincCode(request.ServiceID);
                            if(loinc != null) {
                                var variable = new LOINC_Code_Val(loinc, "test");
                                if(!array.Contains(variable)) array.Add(variable);
                            }
                        }

                        if(includeResults) {
                            foreach(ObservationResult result in request.Results) {
                                LOINC_Code resLoinc = ConvertToLoincCode(result.ObsID);
                                if(resLoinc != null) {
                                    var variable = new LOINC_Code_Val(resLoinc, result.Value);
                                    if(!array.Contains(variable)) array.Add(variable);
                                }
                            }
                        }
                    }
                }
            }

            return array.ToArray();
        }
        private static LOINC_Code ConvertToLoincCode(HL7CodeType hl7Code) {
            if(hl7Code != null) {
                if(hl7Code.CodingSystem == "LN" || hl7Code.CodingSystem == "LOINC") {
                    return new LOINC_Code(hl7Code.Code, hl7Code.Name);
                } else if(hl7Code.AlternateCodingSystem == "LN" || hl7Code.AlternateCodingSystem == "LOINC") {
                    return new LOINC_Code(hl7Code.AlternateCode, hl7Code.AlternateName);
                }
            }
            return null;
        }
        private static LabResult ConvertToLabResult(File file) {
            return NORMETOAdmin.Deserialize<LabResult>(Wrapper.ByteArrayToStr(file.data), true);
        }
        
        public LabResultSoftwareVendor SoftwareVendor {
            get {
                return this.softwareVendorField;
            }
            set {
                this.softwareVendorField = value;
            }
        }        
        public LabResultOrderRequest OrderRequest {
            get {
                return this.orderRequestField;
            }
            set {
                this.orderRequestField = value;
            }
        }

        [Obsolete("Use ObservationRequest.Specimen instead.")]
        public LabResultSpecimen Specimen {
            get {
                return this.specimenField;
            }
            set {
                this.specimenField = value;
            }
        }
        
        public PersonType Patient {
            get {
                return this.patientField;
            }
            set {
                this.patientField = value;
            }
        } 
        [XmlArrayItemAttribute(IsNullable = false)]
        public List<ObservationRequest> ObservationRequests {
            get {
                return this.observationRequestsField;
            }
            set {
                this.observationRequestsField = value;
            }
        }
        public int Lab {
            get {
                return this.labField;
            }
            set {
                this.labField = value;
            }
        }
    }

    public class LOINC_Code : IEquatable<LOINC_Code> {
        string _code;
        string _description;

        public string Code {
            get { return _code; }
            set { _code = value; }
        }
        public string Description {
            get { return _description; }
            set { _description = value; }
        }
        
        public LOINC_Code(string code, string description) {
            Code = code;
            Description = description;
        }
        
        public bool Equals(LOINC_Code other) {
            if(other == null) return false;
            return string.Equals(other.Code, Code) && string.Equals(other.Description, Description);
        }
        
        public override string ToString() {
            return Code + ":" + Description;
        }
    }

    public class LOINC_Code_Val : IEquatable<LOINC_Code_Val> {
        public LOINC_Code code;
        public string value;

        public LOINC_Code_Val(LOINC_Code _code, string _val) {
            code = _code;
            value = _val;
        }

        public bool Equals(LOINC_Code_Val other) {
            return code.Equals(other.code) && string.Equals(value, other.value);
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://tempuri.org/LabResults.xsd")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LabResultSoftwareVendor {
        
        private string orgNameField;
        
        private string releaseNumberField;
        
        private string productNameField;
        
        private string idField;
        
        private System.DateTime installDateField;
        
        private bool installDateFieldSpecified;
        
        public string OrgName {
            get {
                return this.orgNameField;
            }
            set {
                this.orgNameField = value;
            }
        }
        
        public string ReleaseNumber {
            get {
                return this.releaseNumberField;
            }
            set {
                this.releaseNumberField = value;
            }
        }
        
        public string ProductName {
            get {
                return this.productNameField;
            }
            set {
                this.productNameField = value;
            }
        }
        
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime InstallDate {
            get {
                return this.installDateField;
            }
            set {
                this.installDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InstallDateSpecified {
            get {
                return this.installDateFieldSpecified;
            }
            set {
                this.installDateFieldSpecified = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/LabResults.xsd")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ObservationResult {
        private Observation.ParentType parentTypeField;
        private Observation.CodeType assignedCodeTypeField;
        private Observation.CodeSelectionType? identifierSelectionTypeField;
        private string valueTypeField;
        private HL7CodeType obsIDField;
        private string obsSubIDField;
        private string valueField;
        private HL7CodeType unitsField;
        private string referenceRangeField;
        private string flagField;
        private string statusField;
        private System.DateTime obsTimeField;
        private bool obsTimeFieldSpecified;
        private System.DateTime analysisTimeField;
        private bool analysisTimeFieldSpecified;
        private OrganizationType performingOrgField;
        private PersonType performingOrgDirectorField;
        private List<string> notesField;
        private List<HL7_ID> abnormalFlagsField;
        private HL7_ID natureOfAbnormalTestField;
        private System.DateTime dataLastObsNormalValuesField;
        private bool dataLastObsNormalValuesSpecifiedField;
        private HL7_CE producersIdField;
        private Provider responsibleObserverField;
        [System.Xml.Serialization.XmlIgnore]
        private List<ItemInfo> itemInfoListField;
        public string itemInfoListXmlField;

        public Observation.ParentType ParentType {
            get {
                return this.parentTypeField;
            }
            set {
                this.parentTypeField = value;
            }
        }
        public Observation.CodeType AssignedCodeType {
            get {
                return this.assignedCodeTypeField;
            }
            set {
                this.assignedCodeTypeField = value;
            }
        }
        public Nullable<Observation.CodeSelectionType> IdentifierSelectionType {
            get {
                return this.identifierSelectionTypeField;
            }
            set {
                this.identifierSelectionTypeField = value;
            }
        }
        public string ValueType {
            get {
                return this.valueTypeField;
            }
            set {
                this.valueTypeField = value;
            }
        }
        public HL7CodeType ObsID {
            get {
                return this.obsIDField;
            }
            set {
                this.obsIDField = value;
            }
        }
        public string ObsSubID {
            get {
                return this.obsSubIDField;
            }
            set {
                this.obsSubIDField = value;
            }
        }
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        public HL7CodeType Units {
            get {
                return this.unitsField;
            }
            set {
                this.unitsField = value;
            }
        }
        public string ReferenceRange {
            get {
                return this.referenceRangeField;
            }
            set {
                this.referenceRangeField = value;
            }
        }
        public string Flag {
            get {
                return this.flagField;
            }
            set {
                this.flagField = value;
            }
        }
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        public System.DateTime ObsTime {
            get {
                return this.obsTimeField;
            }
            set {
                this.obsTimeField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public bool ObsTimeSpecified {
            get {
                return this.obsTimeFieldSpecified;
            }
            set {
                this.obsTimeFieldSpecified = value;
            }
        }
        public System.DateTime AnalysisTime {
            get {
                return this.analysisTimeField;
            }
            set {
                this.analysisTimeField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public bool AnalysisTimeSpecified {
            get {
                return this.analysisTimeFieldSpecified;
            }
            set {
                this.analysisTimeFieldSpecified = value;
            }
        }
        public OrganizationType PerformingOrg {
            get {
                return this.performingOrgField;
            }
            set {
                this.performingOrgField = value;
            }
        }
        public PersonType PerformingOrgDirector {
            get {
                return this.performingOrgDirectorField;
            }
            set {
                this.performingOrgDirectorField = value;
            }
        }
        [System.Xml.Serialization.XmlArrayItem("Note", IsNullable = false)]
        public List<string> Notes {
            get {
                return this.notesField;
            }
            set {
                this.notesField = value;
            }
        }
        public List<HL7_ID> AbnormalFlags {
            get {
                return this.abnormalFlagsField;
            }
            set {
                this.abnormalFlagsField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public List<HL7_ID> AllAbnormalFlags {
            get {
                if(string.IsNullOrEmpty(flagField) && !normeto.opti.utilities.ValneVo.NotNullOrEmpty(abnormalFlagsField)) return null;

                List<HL7_ID> retList = null;
                if(!string.IsNullOrEmpty(flagField)) {                    
                    var add = false;
                    if(normeto.opti.utilities.ValneVo.NotNullOrEmpty(abnormalFlagsField)) {
                        foreach(var flag in abnormalFlagsField) {
                            if(!string.Equals(flag.value, flagField, StringComparison.InvariantCultureIgnoreCase)) continue;
                            add = true;
                            break;
                        }
                    }
                    
                    if(!add) {
                        var hl7id = new HL7_ID();
                        hl7id.value = flagField;
                        normeto.opti.utilities.ValneVo.Insert(ref retList, hl7id, 0);
                    }
                }                
                
                normeto.opti.utilities.ValneVo.AddRange(ref retList, abnormalFlagsField);
                return retList;
            }
        }
        public HL7_ID NatureOfAbnormalTest {
            get {
                return this.natureOfAbnormalTestField;
            }
            set {
                this.natureOfAbnormalTestField = value;
            }
        }
        public System.DateTime DataLastObsNormalValues {
            get {
                return this.dataLastObsNormalValuesField;
            }
            set {
                this.dataLastObsNormalValuesField = value;
            }
        }
        public bool DataLastObsNormalValuesSpecified {
            get {
                return this.dataLastObsNormalValuesSpecifiedField;
            }
            set {
                this.dataLastObsNormalValuesSpecifiedField = value;
            }
        }
        public HL7_CE ProducersId {
            get {
                return this.producersIdField;
            }
            set {
                this.producersIdField = value;
            }
        }
        public Provider ResponsibleObserver {
            get {
                return this.responsibleObserverField;
            }
            set {
                this.responsibleObserverField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public List<ItemInfo> ItemInfoList {
            get {
                return this.itemInfoListField;
            }
            set {
                this.itemInfoListField = value;
            }
        }
        public string ItemInfoListXml {
            get {
                return this.itemInfoListXmlField;
            }
            set {
                this.itemInfoListXmlField = value;
            }
        }
        public ObservationResult() {
            getItemInfoList();
        }
        public void getItemInfoList() {
            itemInfoListField = ItemInfo.getListFromStr(itemInfoListXmlField);
        }

        public override string ToString() {
            return ObsID.Name + " " + Value + " " + HL7_ID.printListOf(AllAbnormalFlags);            
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/LabResults.xsd")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class HL7CodeType {
        
        private string codeField;
        
        private string nameField;
        
        private string codingSystemField;
        
        private string codingSystemVersionField;
        
        private string alternateCodeField;
        
        private string alternateNameField;
        
        private string alternateCodingSystemField;
        
        private string alternateCodingSystemVersionField;
        
        private string originalTextField;
        
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string CodingSystem {
            get {
                return this.codingSystemField;
            }
            set {
                this.codingSystemField = value;
            }
        }
        
        public string CodingSystemVersion {
            get {
                return this.codingSystemVersionField;
            }
            set {
                this.codingSystemVersionField = value;
            }
        }
        
        public string AlternateCode {
            get {
                return this.alternateCodeField;
            }
            set {
                this.alternateCodeField = value;
            }
        }
        
        public string AlternateName {
            get {
                return this.alternateNameField;
            }
            set {
                this.alternateNameField = value;
            }
        }
        
        public string AlternateCodingSystem {
            get {
                return this.alternateCodingSystemField;
            }
            set {
                this.alternateCodingSystemField = value;
            }
        }
        
        public string AlternateCodingSystemVersion {
            get {
                return this.alternateCodingSystemVersionField;
            }
            set {
                this.alternateCodingSystemVersionField = value;
            }
        }
        
        public string OriginalText {
            get {
                return this.originalTextField;
            }
            set {
                this.originalTextField = value;
            }
        }
    }
}
