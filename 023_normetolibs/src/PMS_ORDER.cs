// Note: _I stole the generated class from the NX .xsd file!_

            #region Namespaces
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Linq;
#endregion

namespace normeto.libs
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class PMS_ORDER {
        
        private string sESSION_IDField;
        
        private PMS_ORDERPATIENT[] pATIENTField;
        
        private PMS_ORDERFRAME_ORDER[] fRAME_ORDERField;
        
        private PMS_ORDERLENS_ORDER[] lENS_ORDERField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SESSION_ID {
            get {
                return this.sESSION_IDField;
            }
            set {
                this.sESSION_IDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PATIENT", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PMS_ORDERPATIENT[] PATIENT {
            get {
                return this.pATIENTField;
            }
            set {
                this.pATIENTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FRAME_ORDER", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PMS_ORDERFRAME_ORDER[] FRAME_ORDER {
            get {
                return this.fRAME_ORDERField;
            }
            set {
                this.fRAME_ORDERField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("LENS_ORDER", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PMS_ORDERLENS_ORDER[] LENS_ORDER {
            get {
                return this.lENS_ORDERField;
            }
            set {
                this.lENS_ORDERField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PMS_ORDERPATIENT {
        
        private string pATIENT_NOField;
        
        private string fIRSTNAMEField;
        
        private string lASTNAMEField;
        
        private string aDDRESS_LINE1Field;
        
        private string aDDRESS_LINE2Field;
        
        private string cITYField;
        
        private string sTATEField;
        
        private string zIPField;
        
        private string cOUNTRYField;
        
        private PMS_ORDERPATIENTFIELD[] pERSONALIZEDDATAField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PATIENT_NO {
            get {
                return this.pATIENT_NOField;
            }
            set {
                this.pATIENT_NOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FIRSTNAME {
            get {
                return this.fIRSTNAMEField;
            }
            set {
                this.fIRSTNAMEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LASTNAME {
            get {
                return this.lASTNAMEField;
            }
            set {
                this.lASTNAMEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ADDRESS_LINE1 {
            get {
                return this.aDDRESS_LINE1Field;
            }
            set {
                this.aDDRESS_LINE1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ADDRESS_LINE2 {
            get {
                return this.aDDRESS_LINE2Field;
            }
            set {
                this.aDDRESS_LINE2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CITY {
            get {
                return this.cITYField;
            }
            set {
                this.cITYField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string STATE {
            get {
                return this.sTATEField;
            }
            set {
                this.sTATEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ZIP {
            get {
                return this.zIPField;
            }
            set {
                this.zIPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string COUNTRY {
            get {
                return this.cOUNTRYField;
            }
            set {
                this.cOUNTRYField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("FIELD", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public PMS_ORDERPATIENTFIELD[] PERSONALIZEDDATA {
            get {
                return this.pERSONALIZEDDATAField;
            }
            set {
                this.pERSONALIZEDDATAField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PMS_ORDERPATIENTFIELD {
        
        private string nameField;
        
        private string valueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PMS_ORDERFRAME_ORDER {
        
        private string tYPEField;
        
        private string sUPPLIER_LOCATION_IDField;
        
        private PMS_ORDERFRAME_ORDERFRAME_ITEM[] fRAME_ITEMField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TYPE {
            get {
                return this.tYPEField;
            }
            set {
                this.tYPEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SUPPLIER_LOCATION_ID {
            get {
                return this.sUPPLIER_LOCATION_IDField;
            }
            set {
                this.sUPPLIER_LOCATION_IDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FRAME_ITEM", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PMS_ORDERFRAME_ORDERFRAME_ITEM[] FRAME_ITEM {
            get {
                return this.fRAME_ITEMField;
            }
            set {
                this.fRAME_ITEMField = value;
            }
        }
    }
}
