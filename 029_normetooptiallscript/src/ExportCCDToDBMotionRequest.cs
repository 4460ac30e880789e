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
    public class ExportCCDToDBMotionRequest : ePrescribeSvcRequest {
        private CCDPatientChangeQueueItem[] cCDPatientChangeQueueItemsField;
        public CCDPatientChangeQueueItem[] CCDPatientChangeQueueItems {
            get {
                return this.cCDPatientChangeQueueItemsField;
            }
            set {
                this.cCDPatientChangeQueueItemsField = value;
            }
        }
    }
}
