using System.Xml.Serialization;

namespace normeto.libs
{

    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PMS_ORDERFRAME_ORDERFRAME_ITEM
    {
        private string eYEField;

        private string mANUFACTURERField;

        private string fRAME_STYLEField;

        private string fRAME_COLORField;

        private string fRAME_SIZEField;

        private string fRAME_DBLField;

        private string fRAME_AField;

        private string fRAME_BField;

        private string fRAME_EDField;

        private string uPCField;

        private string fPCField;

        private string uNITField;

        private string qUANTITYField;

        private string lINEPONUMBERField;

        private string cOMMENTField;

        private string tRAYNUMBERField;

        private string aUTHNUMBERField;

        private string iNVOICENUMBERField;

        private string cFDCTRAYNUMBERField;

        private string dOCTORNAMEField;

        private string dOCTORADDRESSField;

        private bool pATTERNField;

        private bool pATTERNFieldSpecified;

        private string dOCTORPHONENUMBERField;

        private string manufacturerNameField;

        private string manufacturerAbbrevField;

        private string collect_CodeField;

        private string collect_NameField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EYE
        {
            get
            {
                return this.eYEField;
            }
            set
            {
                this.eYEField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MANUFACTURER
        {
            get
            {
                return this.mANUFACTURERField;
            }
            set
            {
                this.mANUFACTURERField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FRAME_STYLE
        {
            get
            {
                return this.fRAME_STYLEField;
            }
            set
            {
                this.fRAME_STYLEField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FRAME_COLOR
        {
            get
            {
                return this.fRAME_COLORField;
            }
            set
            {
                this.fRAME_COLORField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FRAME_SIZE
        {
            get
            {
                return this.fRAME_SIZEField;
            }
            set
            {
                this.fRAME_SIZEField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FRAME_DBL
        {
            get
            {
                return this.fRAME_DBLField;
            }
            set
            {
                this.fRAME_DBLField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FRAME_A
        {
            get
            {
                return this.fRAME_AField;
            }
            set
            {
                this.fRAME_AField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FRAME_B
        {
            get
            {
                return this.fRAME_BField;
            }
            set
            {
                this.fRAME_BField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FRAME_ED
        {
            get
            {
                return this.fRAME_EDField;
            }
            set
            {
                this.fRAME_EDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UPC
        {
            get
            {
                return this.uPCField;
            }
            set
            {
                this.uPCField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FPC
        {
            get
            {
                return this.fPCField;
            }
            set
            {
                this.fPCField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UNIT
        {
            get
            {
                return this.uNITField;
            }
            set
            {
                this.uNITField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string QUANTITY
        {
            get
            {
                return this.qUANTITYField;
            }
            set
            {
                this.qUANTITYField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LINEPONUMBER
        {
            get
            {
                return this.lINEPONUMBERField;
            }
            set
            {
                this.lINEPONUMBERField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string COMMENT
        {
            get
            {
                return this.cOMMENTField;
            }
            set
            {
                this.cOMMENTField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TRAYNUMBER
        {
            get
            {
                return this.tRAYNUMBERField;
            }
            set
            {
                this.tRAYNUMBERField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string AUTHNUMBER
        {
            get
            {
                return this.aUTHNUMBERField;
            }
            set
            {
                this.aUTHNUMBERField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INVOICENUMBER
        {
            get
            {
                return this.iNVOICENUMBERField;
            }
            set
            {
                this.iNVOICENUMBERField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CFDCTRAYNUMBER
        {
            get
            {
                return this.cFDCTRAYNUMBERField;
            }
            set
            {
                this.cFDCTRAYNUMBERField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DOCTORNAME
        {
            get
            {
                return this.dOCTORNAMEField;
            }
            set
            {
                this.dOCTORNAMEField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DOCTORADDRESS
        {
            get
            {
                return this.dOCTORADDRESSField;
            }
            set
            {
                this.dOCTORADDRESSField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool PATTERN
        {
            get
            {
                return this.pATTERNField;
            }
            set
            {
                this.pATTERNField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PATTERNSpecified
        {
            get
            {
                return this.pATTERNFieldSpecified;
            }
            set
            {
                this.pATTERNFieldSpecified = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DOCTORPHONENUMBER
        {
            get
            {
                return this.dOCTORPHONENUMBERField;
            }
            set
            {
                this.dOCTORPHONENUMBERField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ManufacturerName
        {
            get
            {
                return this.manufacturerNameField;
            }
            set
            {
                this.manufacturerNameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ManufacturerAbbrev
        {
            get
            {
                return this.manufacturerAbbrevField;
            }
            set
            {
                this.manufacturerAbbrevField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Collect_Code
        {
            get
            {
                return this.collect_CodeField;
            }
            set
            {
                this.collect_CodeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Collect_Name
        {
            get
            {
                return this.collect_NameField;
            }
            set
            {
                this.collect_NameField = value;
            }
        }
    }
}
