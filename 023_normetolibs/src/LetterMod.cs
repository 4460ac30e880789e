using System;
using System.Xml.Serialization;

namespace normeto.libs
{
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/LabResults.xsd")]
    public class OrganizationType : object, System.ComponentModel.INotifyPropertyChanged
    {

        private string nameField;

        private string idField;

        private string idTypeField;

        private string typeCodeField;

        private AssigningAuthority assigningAuthorityField;

        private AddressType addressField;

        private PhoneType phoneField;

        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public string ID
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        public string IDType
        {
            get
            {
                return this.idTypeField;
            }
            set
            {
                this.idTypeField = value;
            }
        }

        public string TypeCode
        {
            get
            {
                return this.typeCodeField;
            }
            set
            {
                this.typeCodeField = value;
            }
        }

        public AssigningAuthority AssigningAuthority
        {
            get
            {
                return this.assigningAuthorityField;
            }
            set
            {
                this.assigningAuthorityField = value;
            }
        }

        public AddressType Address
        {
            get
            {
                return this.addressField;
            }
            set
            {
                this.addressField = value;
            }
        }

        public PhoneType Phone
        {
            get
            {
                return this.phoneField;
            }
            set
            {
                this.phoneField = value;
            }
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }


    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/LabResults.xsd")]
    public class AssigningAuthority {

        private string namespaceIDField;

        private string uIDField;

        private string uIDTypeField;

        public string NamespaceID {
            get {
                return this.namespaceIDField;
            }
            set {
                this.namespaceIDField = value;
            }
        }

        public string UID {
            get {
                return this.uIDField;
            }
            set {
                this.uIDField = value;
            }
        }

        public string UIDType {
            get {
                return this.uIDTypeField;
            }
            set {
                this.uIDTypeField = value;
            }
        }
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/LabResults.xsd")]
    public class EntityIdentifier {

        private string entityIDField;

        private string entityIDTypeField;

        private string namespaceIDField;

        private string uIDField;

        private string uIDTypeField;

        public string EntityID {
            get {
                return this.entityIDField;
            }
            set {
                this.entityIDField = value;
            }
        }

        public string EntityIDType {
            get {
                return this.entityIDTypeField;
            }
            set {
                this.entityIDTypeField = value;
            }
        }

        public string NamespaceID {
            get {
                return this.namespaceIDField;
            }
            set {
                this.namespaceIDField = value;
            }
        }

        public string UID {
            get {
                return this.uIDField;
            }
            set {
                this.uIDField = value;
            }
        }

        public string UIDType {
            get {
                return this.uIDTypeField;
            }
            set {
                this.uIDTypeField = value;
            }
        }
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/LabResults.xsd")]
    public class AddressType {

        private string streetField;

        private string otherDesignationField;

        private string cityField;

        private string stateField;

        private string zipField;

        private string typeField;

        private string textField;

        private string countryField;

        private string countyParishCodeField;

        public string Street {
            get {
                return this.streetField;
            }
            set {
                this.streetField = value;
            }
        }

        public string OtherDesignation {
            get {
                return this.otherDesignationField;
            }
            set {
                this.otherDesignationField = value;
            }
        }

        public string City {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }

        public string State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }

        public string Zip {
            get {
                return this.zipField;
            }
            set {
                this.zipField = value;
            }
        }

        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }

        public string Country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
            }
        }

        public string CountyParishCode {
            get {
                return this.countyParishCodeField;
            }
            set {
                this.countyParishCodeField = value;
            }
        }
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/LabResults.xsd")]
    public class PhoneType {

        private string areaCodeField;

        private string numberField;

        public string AreaCode {
            get {
                return this.areaCodeField;
            }
            set {
                this.areaCodeField = value;
            }
        }

        public string Number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }
    }


    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/LabResults.xsd")]
    public class ObservationRequest
    {

        private EntityIdentifier orderNumberField;

        private EntityIdentifier fillerOrderNumberField;

        private EntityIdentifier placerGroupNumberField;

        private HL7CodeType serviceIDField;

        private System.DateTime obsTimeField;

        private bool obsTimeFieldSpecified;

        private System.DateTime obsTimeEndField;

        private bool obsTimeEndFieldSpecified;

        private HL7CodeType clinicalInfoField;

        private ProviderType providerField;

        private System.DateTime statusTimeField;

        private bool statusTimeFieldSpecified;

        private string statusField;

        private System.Collections.Generic.List<HL7CodeType> reasonsForStudyField;

        private System.Collections.Generic.List<ObservationResult> resultsField;

        private System.Collections.Generic.List<string> notesField;

        private string specimenActionCodeField;

        private LabResultSpecimen specimenField;

        private System.Collections.Generic.List<HL7CodeType> diagsField;

        private System.Collections.Generic.List<ProviderType> collectersField;

        private System.Collections.Generic.List<HL7_CM_NDL> techniciansField;

        private HL7_ID diagServSectIdField;

        private HL7_CM_EIP parentField;

        private OrganizationType performingOrgField;

        public EntityIdentifier OrderNumber
        {
            get
            {
                return this.orderNumberField;
            }
            set
            {
                this.orderNumberField = value;
            }
        }

        public EntityIdentifier FillerOrderNumber
        {
            get
            {
                return this.fillerOrderNumberField;
            }
            set
            {
                this.fillerOrderNumberField = value;
            }
        }

        public EntityIdentifier PlacerGroupNumber
        {
            get
            {
                return this.placerGroupNumberField;
            }
            set
            {
                this.placerGroupNumberField = value;
            }
        }

        public HL7CodeType ServiceID
        {
            get
            {
                return this.serviceIDField;
            }
            set
            {
                this.serviceIDField = value;
            }
        }

        public System.DateTime ObsTime
        {
            get
            {
                return this.obsTimeField;
            }
            set
            {
                this.obsTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ObsTimeSpecified
        {
            get
            {
                return this.obsTimeFieldSpecified;
            }
            set
            {
                this.obsTimeFieldSpecified = value;
            }
        }

        public System.DateTime ObsTimeEnd
        {
            get
            {
                return this.obsTimeEndField;
            }
            set
            {
                this.obsTimeEndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ObsTimeEndSpecified
        {
            get
            {
                return this.obsTimeEndFieldSpecified;
            }
            set
            {
                this.obsTimeEndFieldSpecified = value;
            }
        }

        public HL7CodeType ClinicalInfo
        {
            get
            {
                return this.clinicalInfoField;
            }
            set
            {
                this.clinicalInfoField = value;
            }
        }

        public ProviderType Provider
        {
            get
            {
                return this.providerField;
            }
            set
            {
                this.providerField = value;
            }
        }

        public System.DateTime StatusTime
        {
            get
            {
                return this.statusTimeField;
            }
            set
            {
                this.statusTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusTimeSpecified
        {
            get
            {
                return this.statusTimeFieldSpecified;
            }
            set
            {
                this.statusTimeFieldSpecified = value;
            }
        }

        public string Status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Reason", IsNullable = false)]
        public System.Collections.Generic.List<HL7CodeType> reasonsForStudy
        {
            get
            {
                return this.reasonsForStudyField;
            }
            set
            {
                this.reasonsForStudyField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Result", IsNullable = false)]
        public System.Collections.Generic.List<ObservationResult> Results
        {
            get
            {
                return this.resultsField;
            }
            set
            {
                this.resultsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Note", IsNullable = false)]
        public System.Collections.Generic.List<string> Notes
        {
            get
            {
                return this.notesField;
            }
            set
            {
                this.notesField = value;
            }
        }

        public string SpecimenActionCode
        {
            get
            {
                return this.specimenActionCodeField;
            }
            set
            {
                this.specimenActionCodeField = value;
            }
        }

        public LabResultSpecimen Specimen
        {
            get
            {
                return this.specimenField;
            }
            set
            {
                this.specimenField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Diag", IsNullable = false)]
        public System.Collections.Generic.List<HL7CodeType> Diags
        {
            get
            {
                return this.diagsField;
            }
            set
            {
                this.diagsField = value;
            }
        }

        public System.Collections.Generic.List<ProviderType> Collecters
        {
            get
            {
                return this.collectersField;
            }
            set
            {
                this.collectersField = value;
            }
        }

        public System.Collections.Generic.List<HL7_CM_NDL> Technicians
        {
            get
            {
                return this.techniciansField;
            }
            set
            {
                this.techniciansField = value;
            }
        }

        public HL7_ID DiagServSectId
        {
            get
            {
                return this.diagServSectIdField;
            }
            set
            {
                this.diagServSectIdField = value;
            }
        }

        public HL7_CM_EIP Parent
        {
            get
            {
                return this.parentField;
            }
            set
            {
                this.parentField = value;
            }
        }

        public OrganizationType PerformingOrg
        {
            get
            {
                return this.performingOrgField;
            }
            set
            {
                this.performingOrgField = value;
            }
        }
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/LabResults.xsd")]
    public class ProviderType
    {

        private PersonType providerField;

        private AssigningAuthority assigningAuthorityField;

        private int empidField;

        public PersonType Provider
        {
            get
            {
                return this.providerField;
            }
            set
            {
                this.providerField = value;
            }
        }

        public AssigningAuthority AssigningAuthority
        {
            get
            {
                return this.assigningAuthorityField;
            }
            set
            {
                this.assigningAuthorityField = value;
            }
        }

        public int Empid
        {
            get
            {
                return this.empidField;
            }
            set
            {
                this.empidField = value;
            }
        }
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/LabResults.xsd")]
    public class PersonType {

        private NameType nameField;

        private string idField;

        private string idTypeField;

        private AssigningAuthority assigningAuthorityField;

        private AddressType addressField;

        private PhoneType phoneNumberField;

        private System.DateTime dateOfBirthField;

        private bool dateOfBirthFieldSpecified;

        private string genderField;

        private HL7CodeType raceField;

        private System.Collections.Generic.List<string> notesField;

        public NameType Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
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

        public string IDType {
            get {
                return this.idTypeField;
            }
            set {
                this.idTypeField = value;
            }
        }

        public AssigningAuthority AssigningAuthority {
            get {
                return this.assigningAuthorityField;
            }
            set {
                this.assigningAuthorityField = value;
            }
        }

        public AddressType Address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }

        public PhoneType PhoneNumber {
            get {
                return this.phoneNumberField;
            }
            set {
                this.phoneNumberField = value;
            }
        }

        public System.DateTime DateOfBirth {
            get {
                return this.dateOfBirthField;
            }
            set {
                this.dateOfBirthField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateOfBirthSpecified {
            get {
                return this.dateOfBirthFieldSpecified;
            }
            set {
                this.dateOfBirthFieldSpecified = value;
            }
        }

        public string Gender {
            get {
                return this.genderField;
            }
            set {
                this.genderField = value;
            }
        }

        public HL7CodeType Race {
            get {
                return this.raceField;
            }
            set {
                this.raceField = value;
            }
        }

        public System.Collections.Generic.List<string> Notes {
            get {
                return this.notesField;
            }
            set {
                this.notesField = value;
            }
        }
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/LabResults.xsd")]
    public class NameType {

        private string familyNameField;

        private string surnameField;

        private string givenNameField;

        private string secondNameOrInitialField;

        private string suffixField;

        private string prefixField;

        private string nameTypeCodeField;

        public string FamilyName {
            get {
                return this.familyNameField;
            }
            set {
                this.familyNameField = value;
            }
        }

        public string Surname {
            get {
                return this.surnameField;
            }
            set {
                this.surnameField = value;
            }
        }

        public string GivenName {
            get {
                return this.givenNameField;
            }
            set {
                this.givenNameField = value;
            }
        }

        public string SecondNameOrInitial {
            get {
                return this.secondNameOrInitialField;
            }
            set {
                this.secondNameOrInitialField = value;
            }
        }

        public string Suffix {
            get {
                return this.suffixField;
            }
            set {
                this.suffixField = value;
            }
        }

        public string Prefix {
            get {
                return this.prefixField;
            }
            set {
                this.prefixField = value;
            }
        }

        public string NameTypeCode {
            get {
                return this.nameTypeCodeField;
            }
            set {
                this.nameTypeCodeField = value;
            }
        }

        public override string ToString() {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (!string.IsNullOrEmpty(prefixField)) sb.Append(prefixField).Append(" ");
            sb.Append(givenNameField).Append(" ");
            if (!string.IsNullOrEmpty(secondNameOrInitialField)) sb.Append(secondNameOrInitialField).Append(" ");
            sb.Append(familyNameField).Append(" ");
            if (!string.IsNullOrEmpty(suffixField)) sb.Append(suffixField);
            return sb.ToString().Trim();
        }
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true, Namespace = "http://tempuri.org/LabResults.xsd")]
    public class LabResultOrderRequest {

        private HL7_ID orderControlField;

        private HL7_EI placerGroupNumberField;

        private ProviderType providerField;

        private Provider enteredByField;

        private HL7_PL enteredByLocationField;

        private OrganizationType facilityField;

        private string placerOrderNumberField;

        private string fillerOrderNumberField;

        private string statusField;

        private System.DateTime dateField;

        private System.Collections.Generic.List<string> notesField;

        public HL7_ID OrderControl {
            get {
                return this.orderControlField;
            }
            set {
                this.orderControlField = value;
            }
        }

        public HL7_EI PlacerGroupNumber {
            get {
                return this.placerGroupNumberField;
            }
            set {
                this.placerGroupNumberField = value;
            }
        }

        public ProviderType Provider {
            get {
                return this.providerField;
            }
            set {
                this.providerField = value;
            }
        }

        public OrganizationType Facility {
            get {
                return this.facilityField;
            }
            set {
                this.facilityField = value;
            }
        }

        public string PlacerOrderNumber {
            get {
                return this.placerOrderNumberField;
            }
            set {
                this.placerOrderNumberField = value;
            }
        }

        public string FillerOrderNumber {
            get {
                return this.fillerOrderNumberField;
            }
            set {
                this.fillerOrderNumberField = value;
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

        public System.DateTime Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Note", IsNullable = false)]
        public System.Collections.Generic.List<string> Notes {
            get {
                return this.notesField;
            }
            set {
                this.notesField = value;
            }
        }

        public Provider EnteredBy {
            get {
                return this.enteredByField;
            }
            set {
                this.enteredByField = value;
            }
        }

        public HL7_PL EnteredByLocation {
            get {
                return this.enteredByLocationField;
            }
            set {
                this.enteredByLocationField = value;
            }
        }
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/LabResults.xsd")]
    public class LabResultSpecimen {

        private HL7CodeType idField;

        private System.DateTime collectionDateTimeStartField;

        private bool collectionDateTimeStartFieldSpecified;

        private System.DateTime collectionDateTimeEndField;

        private bool collectionDateTimeEndFieldSpecified;

        private System.Collections.Generic.List<HL7CodeType> rejectReasonsField;

        private HL7CodeType qualityField;

        private HL7CodeType appropriatenessField;

        private System.Collections.Generic.List<HL7CodeType> conditionsField;

        public HL7CodeType ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        public System.DateTime CollectionDateTimeStart {
            get {
                return this.collectionDateTimeStartField;
            }
            set {
                this.collectionDateTimeStartField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CollectionDateTimeStartSpecified {
            get {
                return this.collectionDateTimeStartFieldSpecified;
            }
            set {
                this.collectionDateTimeStartFieldSpecified = value;
            }
        }

        public System.DateTime CollectionDateTimeEnd {
            get {
                return this.collectionDateTimeEndField;
            }
            set {
                this.collectionDateTimeEndField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CollectionDateTimeEndSpecified {
            get {
                return this.collectionDateTimeEndFieldSpecified;
            }
            set {
                this.collectionDateTimeEndFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("RejectReason", IsNullable = false)]
        public System.Collections.Generic.List<HL7CodeType> RejectReasons {
            get {
                return this.rejectReasonsField;
            }
            set {
                this.rejectReasonsField = value;
            }
        }

        public HL7CodeType Quality {
            get {
                return this.qualityField;
            }
            set {
                this.qualityField = value;
            }
        }

        public HL7CodeType Appropriateness {
            get {
                return this.appropriatenessField;
            }
            set {
                this.appropriatenessField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Condition", IsNullable = false)]
        public System.Collections.Generic.List<HL7CodeType> Conditions {
            get {
                return this.conditionsField;
            }
            set {
                this.conditionsField = value;
            }
        }
    }

    public class LetterMod {
        public static string displayOne = "OneExam";
        public static string doNotPrintLogo = "NoLogo";
        public static string printHeader = "PrintHead";
        public int index;
        public string name;
        public LetterMod(string name, int index) {
            this.name = name;
            this.index = index;
        }
        public override string ToString() {
            return name;
        }
        public static normeto.opti.utilities.SelectableItem[] getSelectableItem(LetterMod[] lm) {
            normeto.opti.utilities.SelectableItem[] items = new normeto.opti.utilities.SelectableItem[lm.Length];
            for (int a = 0; a < lm.Length; a++) items[a] = new normeto.opti.utilities.SelectableItem(lm[a].index.ToString(), lm[a].name);
            return items;
        }
    }
}
