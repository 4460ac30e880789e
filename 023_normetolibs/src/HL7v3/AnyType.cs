namespace normeto.libs.HL7v3 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v3")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_INT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_INT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_REAL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_REAL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_MO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_MO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_RTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_RTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_EN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_EN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_AD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_AD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_CS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_CS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_CO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_CO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_CD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_CD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_II))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_II))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_TEL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_TEL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_SC))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_SC))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_ST))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_ST))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_ED))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_ED))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_BL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_BL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSET_INT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IVL_INT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSET_MO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IVL_MO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSET_CO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IVL_CO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GLIST_REAL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GLIST_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GLIST_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SLIST_INT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SLIST_REAL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SLIST_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SLIST_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_INT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_INT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_INT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_INT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_INT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_REAL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_REAL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_REAL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_REAL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_REAL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_MO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_MO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_MO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_MO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_MO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_RTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_RTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_RTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_RTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_RTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_AD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_AD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_AD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_AD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_AD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_CS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_CS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_CS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_CS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_CS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_CO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_CO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_CO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_CO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_CO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_SC))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_SC))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_SC))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_SC))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_SC))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_ST))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_ST))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_ST))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_ST))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_ST))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_ED))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_ED))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_ED))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_ED))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_ED))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_BL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_BL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_BL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_BL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_BL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SDTITLE))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SDTEXT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TEL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_TEL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_TEL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_TEL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_TEL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_TEL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_EN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_EN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_EN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_EN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_EN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_CD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_CD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_CD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_CD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_CD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSET_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSS_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSP_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSU_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSI_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSD_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IVL_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSET_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EIVL_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PIVL_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSC_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSS_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSP_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSU_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSD_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IVL_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSI_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(II))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_II))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_II))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_II))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_II))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_II))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSET_QTY))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IVL_QTY))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QTY))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(INT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(REAL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSET_REAL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IVL_REAL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ST))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SC))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PQR))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ED))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BL))]
    public partial class ANY: HXIT {
        
        private NullFlavor nullFlavorField;

        private bool nullFlavorFieldSpecified;

        private string flavorIdField;

        private UpdateMode updateModeField;

        private bool updateModeFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NullFlavor nullFlavor {
            get {
                return this.nullFlavorField;
            }
            set {
                this.nullFlavorField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nullFlavorSpecified {
            get {
                return this.nullFlavorFieldSpecified;
            }
            set {
                this.nullFlavorFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string flavorId {
            get {
                return this.flavorIdField;
            }
            set {
                this.flavorIdField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public UpdateMode updateMode {
            get {
                return this.updateModeField;
            }
            set {
                this.updateModeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool updateModeSpecified {
            get {
                return this.updateModeFieldSpecified;
            }
            set {
                this.updateModeFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v3")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ANY))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_INT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_INT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_REAL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_REAL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_MO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_MO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_RTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_RTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_EN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_EN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_AD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_AD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_CS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_CS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_CO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_CO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_CD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_CD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_II))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_II))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_TEL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_TEL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_SC))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_SC))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_ST))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_ST))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_ED))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_ED))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVP_BL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPPD_BL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSET_INT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IVL_INT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSET_MO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IVL_MO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSET_CO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IVL_CO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GLIST_REAL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GLIST_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GLIST_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SLIST_INT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SLIST_REAL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SLIST_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SLIST_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_INT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_INT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_INT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_INT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_INT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_REAL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_REAL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_REAL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_REAL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_REAL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_MO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_MO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_MO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_MO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_MO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_RTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_RTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_RTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_RTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_RTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_AD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_AD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_AD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_AD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_AD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_CS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_CS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_CS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_CS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_CS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_CO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_CO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_CO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_CO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_CO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_SC))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_SC))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_SC))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_SC))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_SC))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_ST))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_ST))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_ST))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_ST))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_ST))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_ED))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_ED))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_ED))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_ED))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_ED))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_BL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_BL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_BL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_BL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_BL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SDTITLE))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SDTEXT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TEL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_TEL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_TEL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_TEL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_TEL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_TEL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_EN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_EN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_EN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_EN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_EN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_CD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_CD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_CD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_CD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_CD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSET_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSS_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSP_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSU_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSI_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSD_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IVL_PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSET_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EIVL_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PIVL_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSC_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSS_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSP_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSU_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSD_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IVL_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSI_TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(II))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(COLL_II))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_II))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_II))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_II))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_II))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSET_QTY))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IVL_QTY))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QTY))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(INT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(REAL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSET_REAL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IVL_REAL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ST))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SC))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PQR))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ED))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BL))]
    public abstract partial class HXIT {
        
        private string validTimeLowField;

        private string validTimeHighField;

        private string controlInformationRootField;

        private string controlInformationExtensionField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string validTimeLow {
            get {
                return this.validTimeLowField;
            }
            set {
                this.validTimeLowField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string validTimeHigh {
            get {
                return this.validTimeHighField;
            }
            set {
                this.validTimeHighField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string controlInformationRoot {
            get {
                return this.controlInformationRootField;
            }
            set {
                this.controlInformationRootField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string controlInformationExtension {
            get {
                return this.controlInformationExtensionField;
            }
            set {
                this.controlInformationExtensionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v3")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LIST_EN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_EN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAG_EN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DSET_EN))]
    public abstract partial class COLL_EN : ANY {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v3")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HIST_EN))]
    public partial class LIST_EN : COLL_EN {
        
        private EN[] itemField;

        [System.Xml.Serialization.XmlElementAttribute("item")]
        public EN[] item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
}
