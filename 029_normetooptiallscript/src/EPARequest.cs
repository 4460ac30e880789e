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
    public class EPARequest : ePrescribeSvcRequest {
        private string ePATaskIDField;
        private ePATransPriority ePATransPriorityIDField;
        private ePARequestType ePARequestTypeIDField;
        public string EPATaskID {
            get {
                return this.ePATaskIDField;
            }
            set {
                this.ePATaskIDField = value;
            }
        }
        public ePATransPriority EPATransPriorityID {
            get {
                return this.ePATransPriorityIDField;
            }
            set {
                this.ePATransPriorityIDField = value;
            }
        }
        public ePARequestType EPARequestTypeID {
            get {
                return this.ePARequestTypeIDField;
            }
            set {
                this.ePARequestTypeIDField = value;
            }
        }
    }
}
