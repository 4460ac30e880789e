#pragma warning disable 1591

namespace normeto.libs {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://tempuri.org/Orders.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/Orders.xsd", IsNullable=false)]
    public partial class BasicOrder {
        
        private int labField;
        
        private normeto.libs.OrganizationType performingLabField;
        
        private int providerEmpIDField;
        
        private string typeField;

        private string statusField;
        
        private string orderIDField;

        private string fillerOrderNumberField;
        
        private string nameField;
        
        private object itemField;
        
        private System.DateTime dateField;
        
        private System.DateTime endDateField;
        
        private System.DateTime lastModifiedDateField;
        
        private string codeField;

        private System.Collections.Generic.List<string> notesField;
        
        private System.Collections.Generic.List<ObservationRequest> obsRequestsField;
        
        private normeto.libs.ProviderType providerField;

        private normeto.libs.ProviderType enteredByField;

        private normeto.libs.OrganizationType enterersLocationField;
        
        private string reasonNotDoneCodeField;
        
        public int Lab {
            get {
                return this.labField;
            }
            set {
                this.labField = value;
            }
        }
        
        public normeto.libs.OrganizationType PerformingLab {
            get {
                return this.performingLabField;
            }
            set {
                this.performingLabField = value;
            }
        }
        
        public int ProviderEmpID {
            get {
                return this.providerEmpIDField;
            }
            set {
                this.providerEmpIDField = value;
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
        
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public string OrderID {
            get {
                return this.orderIDField;
            }
            set {
                this.orderIDField = value;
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
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LabOrder", typeof(BasicOrderLabOrder))]
        [System.Xml.Serialization.XmlElementAttribute("MedicationOrder", typeof(MedicationOrder))]
        [System.Xml.Serialization.XmlElementAttribute("RadOrder", typeof(BasicOrderRadOrder))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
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
        
        public System.DateTime EndDate {
            get {
                return this.endDateField;
            }
            set {
                this.endDateField = value;
            }
        }
        
        public System.DateTime LastModifiedDate {
            get {
                return this.lastModifiedDateField;
            }
            set {
                this.lastModifiedDateField = value;
            }
        }
        
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Note", IsNullable=false)]
        public System.Collections.Generic.List<string> Notes {
            get {
                return this.notesField;
            }
            set {
                this.notesField = value;
            }
        }
        
        public System.Collections.Generic.List<ObservationRequest> ObsRequests {
            get {
                return this.obsRequestsField;
            }
            set {
                this.obsRequestsField = value;
            }
        }
        
        public normeto.libs.ProviderType Provider {
            get {
                return this.providerField;
            }
            set {
                this.providerField = value;
            }
        }
        
        public normeto.libs.ProviderType EnteredBy {
            get {
                return this.enteredByField;
            }
            set {
                this.enteredByField = value;
            }
        }
        
        public normeto.libs.OrganizationType EnterersLocation {
            get {
                return this.enterersLocationField;
            }
            set {
                this.enterersLocationField = value;
            }
        }
        
        public string ReasonNotDoneCode {
            get {
                return this.reasonNotDoneCodeField;
            }
            set {
                this.reasonNotDoneCodeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://tempuri.org/Orders.xsd")]
    public partial class BasicOrderLabOrder {
        
        private TimePeriod frequencyField;

        private TimePeriod durationField;
        
        public TimePeriod Frequency {
            get {
                return this.frequencyField;
            }
            set {
                this.frequencyField = value;
            }
        }
        
        public TimePeriod Duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/Orders.xsd")]
    public partial class TimePeriod {
        
        private int occurancesField;
        
        private string periodField;
        
        public int Occurances {
            get {
                return this.occurancesField;
            }
            set {
                this.occurancesField = value;
            }
        }
        
        public string Period {
            get {
                return this.periodField;
            }
            set {
                this.periodField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/Orders.xsd")]
    public partial class Amount {
        
        private decimal valueField;
        
        private string unitsField;
        
        public decimal Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        public string Units {
            get {
                return this.unitsField;
            }
            set {
                this.unitsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://tempuri.org/Orders.xsd")]
    public partial class BasicOrderRadOrder {
        
        private string locationField;
        
        private string indicationField;

        public string Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        public string Indication {
            get {
                return this.indicationField;
            }
            set {
                this.indicationField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://tempuri.org/Orders.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/Orders.xsd", IsNullable=false)]
    public partial class Formulary {
        
        private System.Collections.Generic.List<MedicationOrder> medicationField;

        [System.Xml.Serialization.XmlElementAttribute("Medication")]
        public System.Collections.Generic.List<MedicationOrder> Medication {
            get {
                return this.medicationField;
            }
            set {
                this.medicationField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://tempuri.org/Orders.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/Orders.xsd", IsNullable=false)]
    public partial class DrugInteraction {
        
        private normeto.libs.Medication drugAField;
        
        private string severityField;
        
        private normeto.libs.Medication drugBField;
        
        public normeto.libs.Medication DrugA {
            get {
                return this.drugAField;
            }
            set {
                this.drugAField = value;
            }
        }
        
        public string Severity {
            get {
                return this.severityField;
            }
            set {
                this.severityField = value;
            }
        }
        
        public normeto.libs.Medication DrugB {
            get {
                return this.drugBField;
            }
            set {
                this.drugBField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://tempuri.org/Orders.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/Orders.xsd", IsNullable=false)]
    public partial class DrugAllergyLog {
        
        private string allergenField;
        
        private System.DateTime dateField;
        
        private int employeeIDField;
        
        private string changedFieldField;

        private string fromField;
        
        private string toField;
        
        public string Allergen {
            get {
                return this.allergenField;
            }
            set {
                this.allergenField = value;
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
        
        public int EmployeeID {
            get {
                return this.employeeIDField;
            }
            set {
                this.employeeIDField = value;
            }
        }
        
        public string ChangedField {
            get {
                return this.changedFieldField;
            }
            set {
                this.changedFieldField = value;
            }
        }
        
        public string From {
            get {
                return this.fromField;
            }
            set {
                this.fromField = value;
            }
        }
        
        public string To {
            get {
                return this.toField;
            }
            set {
                this.toField = value;
            }
        }
    }
}

#pragma warning restore 1591
