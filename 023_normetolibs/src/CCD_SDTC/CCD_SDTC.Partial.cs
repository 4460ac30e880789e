namespace CCD_SDTC
{
    public partial class POCD_MT000040Entry
    {
        /// <summary>Set for a placeholder entry that carries no data; never written to the XML.</summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool emptyEntry;
    }

    public partial class POCD_MT000040ClinicalDocument
    {
        /// <summary>A member-wise copy: the copy shares the header and body objects of this document.</summary>
        public POCD_MT000040ClinicalDocument ShallowCopy()
        {
            return (POCD_MT000040ClinicalDocument)MemberwiseClone();
        }
    }

    /// <summary>Signature codes of a signing participation; S is "signed".</summary>
    public enum participationSignature
    {
        S,
    }
}
