/*
 * Maps a lens-meter XML export onto objects for XmlSerializer. The Ophthalmology root holds a
 * Common header and a Measure body. Common carries device details and a nested patient record.
 * Measure carries step settings and an LM element whose R and L children are Lens readings, each a
 * value element with a unit or Prism attribute and a numeric text body. The LensMeter names and
 * the Fields enum give a flat, index-based layout for the fourteen values of both eyes plus a
 * location.
 */
using System;
using System.Xml.Serialization;

namespace normeto.opti.topconrdx
{
    [XmlRoot(ElementName = "Patient")]
    public class PatientExport
    {
        /// <summary>
        /// Every patient field, Age and DOB included, is kept as raw text, so no date or number
        /// parsing happens while reading the export.
        /// </summary>
        [XmlElement(ElementName = "No.")]
        public string No { get; set; }
        [XmlElement(ElementName = "ID")]
        public string ID { get; set; }
        [XmlElement(ElementName = "FirstName")]
        public string FirstName { get; set; }
        [XmlElement(ElementName = "MiddleName")]
        public string MiddleName { get; set; }
        [XmlElement(ElementName = "LastName")]
        public string LastName { get; set; }
        [XmlElement(ElementName = "Sex")]
        public string Sex { get; set; }
        [XmlElement(ElementName = "Age")]
        public string Age { get; set; }
        [XmlElement(ElementName = "DOB")]
        public string DOB { get; set; }
        [XmlElement(ElementName = "NameJ1")]
        public string NameJ1 { get; set; }
        [XmlElement(ElementName = "NameJ2")]
        public string NameJ2 { get; set; }
    }

    [XmlRoot(ElementName = "Common")]
    public class Common
    {
        [XmlElement(ElementName = "Company")]
        public string Company { get; set; }

        [XmlElement(ElementName = "ModelName")]
        public string ModelName { get; set; }

        [XmlElement(ElementName = "MachineNo")]
        public string MachineNo { get; set; }

        [XmlElement(ElementName = "ROMVersion")]
        public string ROMVersion { get; set; }

        [XmlElement(ElementName = "Version")]
        public string Version { get; set; }

        [XmlElement(ElementName = "Date")]
        public string Date { get; set; }

        [XmlElement(ElementName = "Time")]
        public string Time { get; set; }

        [XmlElement(ElementName = "Patient")]
        public PatientExport Patient { get; set; }
    }

    /// <summary>
    /// Only the unit attribute is mapped, so any text inside a step element is not captured.
    /// </summary>
    public class StepVal
    {
        [XmlAttribute(AttributeName = "unit")]
        public string Unit { get; set; }
    }

    /// <summary>
    /// The element text is read as a double in XML number format, so a decimal point is expected
    /// whatever the current culture. Text that does not parse as a number makes deserialization
    /// fail.
    /// </summary>
    public class LensVal
    {
        [XmlAttribute(AttributeName = "unit")]
        public string Unit { get; set; }

        [XmlText]
        public double Text { get; set; }
    }

    public class LensValPrism
    {
        [XmlAttribute(AttributeName = "Prism")]
        public string Prism { get; set; }

        [XmlText]
        public double Text { get; set; }
    }

    /// <summary>
    /// An element missing from the export leaves its property null, so check for null before
    /// reading Text.
    /// </summary>
    public class Lens
    {
        [XmlElement(ElementName = "Sphere")]
        public LensVal Sphere { get; set; }

        [XmlElement(ElementName = "Cylinder")]
        public LensVal Cylinder { get; set; }

        [XmlElement(ElementName = "Axis")]
        public LensVal Axis { get; set; }

        [XmlElement(ElementName = "Add1")]
        public LensVal Add1 { get; set; }

        [XmlElement(ElementName = "Add2")]
        public LensVal Add2 { get; set; }

        [XmlElement(ElementName = "H")]
        public LensValPrism H { get; set; }

        [XmlElement(ElementName = "V")]
        public LensValPrism V { get; set; }
    }

    [XmlRoot(ElementName = "LM")]
    public class LM
    {
        [XmlElement(ElementName = "R")]
        public Lens R { get; set; }

        [XmlElement(ElementName = "L")]
        public Lens L { get; set; }
    }

    [XmlRoot(ElementName = "Measure")]
    public class Measure
    {
        [XmlElement(ElementName = "DiopterStep")]
        public StepVal DiopterStep { get; set; }

        [XmlElement(ElementName = "AxisStep")]
        public StepVal AxisStep { get; set; }

        [XmlElement(ElementName = "PrismStep")]
        public StepVal PrismStep { get; set; }

        /// <summary>
        /// These four settings are typed as object, so their content is kept untyped instead of
        /// being bound to a fixed shape.
        /// </summary>
        [XmlElement(ElementName = "CylinderMode")]
        public object CylinderMode { get; set; }

        [XmlElement(ElementName = "LensType")]
        public object LensType { get; set; }

        [XmlElement(ElementName = "AbbeNumber")]
        public object AbbeNumber { get; set; }

        [XmlElement(ElementName = "Wavelength")]
        public object Wavelength { get; set; }

        [XmlElement(ElementName = "LM")]
        public LM LM { get; set; }

        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }

        [XmlText]
        public string Text { get; set; }
    }

    [XmlRoot(ElementName = "Ophthalmology")]
    public class Ophthalmology
    {
        /// <summary>
        /// Each entry's index equals the matching Fields value: LensMeter[(int)Fields.LeftAxis] is
        /// LensMeter[9], "axis_os". Both hold 15 entries, so a name added to one without the other
        /// at the same position breaks that lookup.
        /// </summary>
        public static string[] LensMeter = { "sph_od", "cyl_od", "axis_od", "add_od", "add2_od", "hprism_od", "vprism_od",
        "sph_os", "cyl_os", "axis_os", "add_os", "add2_os", "hprism_os", "vprism_os", "location" };

        /// <summary>The positions of LensMeter.</summary>
        public enum Fields { RightSphere, RightCylinder, RightAxis, RightAdd1, RightAdd2, RightHorizontalPrism, RightVerticalPrism,
            LeftSphere, LeftCylinder, LeftAxis, LeftAdd1, LeftAdd2, LeftHorizontalPrism, LeftVerticalPrism, LocationPath }

        /// <summary>
        /// Common is bound under the namespace string given here, so a Common element in any other
        /// namespace is not read into this property.
        /// </summary>
        [XmlElement(ElementName = "Common", Namespace = "nsCommon=http://www.joia.or.jp/standardized/namespaces/Common")]
        public Common Common { get; set; }

        [XmlElement(ElementName = "Measure")]
        public Measure Measure { get; set; }

        [XmlAttribute(AttributeName = "xsi")]
        public string Xsi { get; set; }

        [XmlAttribute(AttributeName = "nsCommon")]
        public string NsCommon { get; set; }

        [XmlAttribute(AttributeName = "nsLM", Namespace = "nsLM=http://www.joia.or.jp/standardized/namespaces/LM")]
        public string NsLM { get; set; }

        [XmlAttribute(AttributeName = "schemaLocation")]
        public string SchemaLocation { get; set; }

        [XmlText]
        public string Text { get; set; }
    }

}
