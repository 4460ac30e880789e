using System;

namespace normeto.libs
{
    /// <summary>
    /// The content of a drug-list patient file (EHR file type 11), stored XML-serialized in the
    /// file's data.
    /// </summary>
    [Serializable]
    public class DrugList
    {
        [System.Xml.Serialization.XmlElement("Medication")]
        public System.Collections.Generic.List<Medication> Medication;
    }
}
