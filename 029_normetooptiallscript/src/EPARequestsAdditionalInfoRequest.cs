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
    public class EPARequestsAdditionalInfoRequest : ePrescribeSvcRequest {
        private string ePARequestIDField;
        private Patient1 patientField;
        private int pBMIDField;
        private string healthPlanField;
        private string memberIDField;
        public string EPARequestID {
            get {
                return this.ePARequestIDField;
            }
            set {
                this.ePARequestIDField = value;
            }
        }
        public Patient1 Patient {
            get {
                return this.patientField;
            }
            set {
                this.patientField = value;
            }
        }
        public int PBMID {
            get {
                return this.pBMIDField;
            }
            set {
                this.pBMIDField = value;
            }
        }
        public string HealthPlan {
            get {
                return this.healthPlanField;
            }
            set {
                this.healthPlanField = value;
            }
        }
        public string MemberID {
            get {
                return this.memberIDField;
            }
            set {
                this.memberIDField = value;
            }
        }
    }
}
