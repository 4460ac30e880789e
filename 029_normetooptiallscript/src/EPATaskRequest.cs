namespace normeto.opti.allscript {
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    [GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public class EPATaskRequest : ePrescribeSvcRequest {
        private string ePATaskIDField;
        private string patientIDField;
        private string rxIDField;
        private string pharmacyIDField;
        private ePATaskType ePATaskTypeField;
        private ePATaskStatus ePATaskStatusField;
        private ePANCPDPTaskType ePANCPDPTaskTypeField;
        private string providerIDField;
        private EPAType ePATypeField;
        private bool updateRxStatusField;
        public string EPATaskID {
            get {
                return this.ePATaskIDField;
            }
            set {
                this.ePATaskIDField = value;
            }
        }
        public string PatientID {
            get {
                return this.patientIDField;
            }
            set {
                this.patientIDField = value;
            }
        }
        public string RxID {
            get {
                return this.rxIDField;
            }
            set {
                this.rxIDField = value;
            }
        }
        public string PharmacyID {
            get {
                return this.pharmacyIDField;
            }
            set {
                this.pharmacyIDField = value;
            }
        }
        public ePATaskType EPATaskType {
            get {
                return this.ePATaskTypeField;
            }
            set {
                this.ePATaskTypeField = value;
            }
        }
        public ePATaskStatus EPATaskStatus {
            get {
                return this.ePATaskStatusField;
            }
            set {
                this.ePATaskStatusField = value;
            }
        }
        public ePANCPDPTaskType EPANCPDPTaskType {
            get {
                return this.ePANCPDPTaskTypeField;
            }
            set {
                this.ePANCPDPTaskTypeField = value;
            }
        }
        public string ProviderID {
            get {
                return this.providerIDField;
            }
            set {
                this.providerIDField = value;
            }
        }
        public EPAType EPAType {
            get {
                return this.ePATypeField;
            }
            set {
                this.ePATypeField = value;
            }
        }
        public bool UpdateRxStatus {
            get {
                return this.updateRxStatusField;
            }
            set {
                this.updateRxStatusField = value;
            }
        }
    }
}
