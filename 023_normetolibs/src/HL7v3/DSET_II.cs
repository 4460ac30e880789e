namespace normeto.libs.HL7v3 {


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:hl7-org:v3")]
    public class DSET_II : COLL_II {

        private II[] itemField;

        [System.Xml.Serialization.XmlElementAttribute("item")]
        public II[] item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
}
