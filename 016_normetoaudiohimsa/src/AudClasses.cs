/*
 * Maps audiogram and impedance XML elements onto plain classes so that XmlSerializer can read and
 * write them, one class per element. HIMSAAudiometricStandard is the audiogram top level. It holds
 * lists of tone, speech discrimination and speech reception audiograms, and each of those pairs an
 * AudMeasurementConditions with its points. The impedance classes nest the other way down:
 * TympanogramTest, ComplianceCurve, CompliancePoint, then Compliance. ComplianceUnit and
 * CanalVolume are shared by several parents. The classes keep no state beyond their properties and
 * have no methods, so the serializer's reflection over the attributes drives the whole mapping.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace normeto.audio.himsa
{
    /// <summary>
    /// Every property here is raw text, so the serializer copies whatever string the element holds
    /// and checks it against no list of signal types or outputs. A missing element leaves its
    /// property null, and a null property is omitted on write.
    /// </summary>
    [XmlRoot(ElementName = "AudMeasurementConditions", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
    public class AudMeasurementConditions
    {
        /// <summary>
        /// ElementName fixes the XML name on its own, so renaming a C# property leaves the document
        /// format unchanged. Changing the ElementName string breaks matching with existing files.
        /// </summary>
        [XmlElement(ElementName = "StimulusSignalType", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public string StimulusSignalType { get; set; }
        [XmlElement(ElementName = "MaskingSignalType", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public string MaskingSignalType { get; set; }
        [XmlElement(ElementName = "StimulusSignalOutput", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public string StimulusSignalOutput { get; set; }
        [XmlElement(ElementName = "MaskingSignalOutput", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public string MaskingSignalOutput { get; set; }
        [XmlElement(ElementName = "StimulusdBWeighting", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public string StimulusdBWeighting { get; set; }
        [XmlElement(ElementName = "MaskingdBWeighting", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public string MaskingdBWeighting { get; set; }
        [XmlElement(ElementName = "StimulusPresentationType", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public string StimulusPresentationType { get; set; }
        [XmlElement(ElementName = "MaskingPresentationType", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public string MaskingPresentationType { get; set; }
        /// <summary>
        /// The underscores and digit are part of the element name and must match the input exactly,
        /// because element matching is case- and character-exact.
        /// </summary>
        [XmlElement(ElementName = "HearingInstrument_1_Condition", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public string HearingInstrument_1_Condition { get; set; }
    }

    /// <summary>
    /// One instance per point element. Frequency and level stay strings, so "1000" and "1000.0"
    /// each round-trip unchanged, and nothing here sorts points or compares them numerically.
    /// </summary>
    [XmlRoot(ElementName = "TonePoints", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
    public class TonePoints
    {
        [XmlElement(ElementName = "StimulusFrequency", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public string StimulusFrequency { get; set; }
        [XmlElement(ElementName = "StimulusLevel", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public string StimulusLevel { get; set; }
        /// <summary>
        /// Status is kept as text. Code reading it must handle any value, including null when the
        /// element is absent.
        /// </summary>
        [XmlElement(ElementName = "TonePointStatus", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public string TonePointStatus { get; set; }
        [XmlElement(ElementName = "MaskingFrequency", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public string MaskingFrequency { get; set; }
        [XmlElement(ElementName = "MaskingLevel", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public string MaskingLevel { get; set; }
    }

    /// <summary>
    /// XmlElement on a List means the TonePoints elements sit as direct repeated siblings with no
    /// wrapper element. Three sibling TonePoints elements read into a list of three, in document
    /// order.
    /// </summary>
    [XmlRoot(ElementName = "ToneThresholdAudiogram", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
    public class ToneThresholdAudiogram
    {
        [XmlElement(ElementName = "AudMeasurementConditions", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public AudMeasurementConditions AudMeasurementConditions { get; set; }
        [XmlElement(ElementName = "TonePoints", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public List<TonePoints> TonePoints { get; set; }
    }

    /// <summary>
    /// Each of the four lists gathers the repeated sibling elements of one name independently. For
    /// example, two LeftEar1 elements holding 500 and 1000 give LeftEar1 a count of two and leave
    /// RightEar1 untouched. A name that never appears leaves its list without items.
    /// </summary>
    [XmlRoot(ElementName = "FrequenciesUsedForToneAverage", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
    public class FrequenciesUsedForToneAverage
    {
        [XmlElement(ElementName = "LeftEar1", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public List<string> LeftEar1 { get; set; }
        [XmlElement(ElementName = "RightEar1", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public List<string> RightEar1 { get; set; }
        [XmlElement(ElementName = "LeftEar2", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public List<string> LeftEar2 { get; set; }
        [XmlElement(ElementName = "RightEar2", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public List<string> RightEar2 { get; set; }
    }

    /// <summary>
    /// XmlRoot only applies when this type is handed to XmlSerializer as the top type. The input's
    /// root element name and namespace must then match exactly, otherwise deserialization throws
    /// InvalidOperationException reporting that the element was not expected.
    /// </summary>
    [XmlRoot(ElementName = "HIMSAAudiometricStandard", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
    public class HIMSAAudiometricStandard
    {
        [XmlElement(ElementName = "SpeechDiscriminationAudiogram", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public List<SpeechDiscriminationAudiogram> SpeechDiscriminationAudiogram { get; set; }
        [XmlElement(ElementName = "SpeechReceptionThresholdAudiogram", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public List<SpeechReceptionThresholdAudiogram> SpeechReceptionThresholdAudiogram { get; set; }
        [XmlElement(ElementName = "ToneThresholdAudiogram", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public List<ToneThresholdAudiogram> ToneThresholdAudiogram { get; set; }
        [XmlElement(ElementName = "FrequenciesUsedForToneAverage", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public FrequenciesUsedForToneAverage FrequenciesUsedForToneAverage { get; set; }
        [XmlAttribute(AttributeName = "xmlns")]
        public string Xmlns { get; set; }
        /// <summary>
        /// Version has no Namespace set, so it maps to an unqualified attribute on the root
        /// element.
        /// </summary>
        [XmlAttribute(AttributeName = "Version")]
        public string Version { get; set; }
        /// <summary>
        /// The private block is taken as a single string. Its content is not parsed into further
        /// objects here.
        /// </summary>
        [XmlElement(ElementName = "PrivateAudiogramData", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public string PrivateAudiogramData { get; set; }
        /// <summary>
        /// ConvertedFromDataStandard is also an unqualified attribute. When it is null it is left
        /// out on write.
        /// </summary>
        [XmlAttribute(AttributeName = "ConvertedFromDataStandard")]
        public string ConvertedFromDataStandard { get; set; }
    }

    /// <summary>
    /// Unlike the string-based classes, both values are int. Element text must parse as an xs:int,
    /// so "0.5" makes deserialization throw. An absent element reads as 0, and both values are
    /// always written, zero included, because an int cannot be null.
    /// </summary>
    [XmlRoot(ElementName = "Compliance", Namespace = "http://www.himsa.com/Measurement/Impedance")]
    public class Compliance
    {
        [XmlElement(ElementName = "ArgumentCompliance1", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public int ArgumentCompliance1 { get; set; }
        [XmlElement(ElementName = "ArgumentCompliance2", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public int ArgumentCompliance2 { get; set; }
    }

    /// <summary>
    /// Pressure is an int with the same parse rule as Compliance. Compliance is the same nested
    /// type that ReflexPoint uses, so a change to it affects both curves.
    /// </summary>
    [XmlRoot(ElementName = "CompliancePoint", Namespace = "http://www.himsa.com/Measurement/Impedance")]
    public class CompliancePoint
    {
        [XmlElement(ElementName = "Pressure", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public int Pressure { get; set; }
        [XmlElement(ElementName = "Compliance", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public Compliance Compliance { get; set; }
    }

    /// <summary>
    /// Shared by ComplianceCurve, MaximumCompliance, CanalVolume and ReflexCurve. Editing these two
    /// fields changes the unit element in all four places at once.
    /// </summary>
    [XmlRoot(ElementName = "ComplianceUnit", Namespace = "http://www.himsa.com/Measurement/Impedance")]
    public class ComplianceUnit
    {
        [XmlElement(ElementName = "ArgumentUnit1", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public string ArgumentUnit1 { get; set; }
        [XmlElement(ElementName = "ArgumentUnit2", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public string ArgumentUnit2 { get; set; }
    }

    /// <summary>
    /// Curve points are read as flat repeated CompliancePoint siblings, kept in document order and
    /// never sorted by pressure.
    /// </summary>
    [XmlRoot(ElementName = "ComplianceCurve", Namespace = "http://www.himsa.com/Measurement/Impedance")]
    public class ComplianceCurve
    {
        [XmlElement(ElementName = "CompliancePoint", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public List<CompliancePoint> CompliancePoint { get; set; }
        [XmlElement(ElementName = "ComplianceUnit", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public ComplianceUnit ComplianceUnit { get; set; }
    }

    /// <summary>
    /// Uses the same element names as Compliance but stores them as strings. A value that would
    /// fail integer parsing in Compliance, such as "0.5", passes through unchanged here.
    /// </summary>
    [XmlRoot(ElementName = "ComplianceValue", Namespace = "http://www.himsa.com/Measurement/Impedance")]
    public class ComplianceValue
    {
        [XmlElement(ElementName = "ArgumentCompliance1", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public string ArgumentCompliance1 { get; set; }
        [XmlElement(ElementName = "ArgumentCompliance2", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public string ArgumentCompliance2 { get; set; }
    }

    /// <summary>
    /// Same shape as CanalVolume. The two stay separate classes so that each carries its own root
    /// element name when it is serialized on its own.
    /// </summary>
    [XmlRoot(ElementName = "MaximumCompliance", Namespace = "http://www.himsa.com/Measurement/Impedance")]
    public class MaximumCompliance
    {
        [XmlElement(ElementName = "ComplianceValue", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public ComplianceValue ComplianceValue { get; set; }
        [XmlElement(ElementName = "ComplianceUnit", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public ComplianceUnit ComplianceUnit { get; set; }
    }

    /// <summary>
    /// Also nested under ImpedanceMeasurementCondition, so both parents emit the same CanalVolume
    /// structure.
    /// </summary>
    [XmlRoot(ElementName = "CanalVolume", Namespace = "http://www.himsa.com/Measurement/Impedance")]
    public class CanalVolume
    {
        [XmlElement(ElementName = "ComplianceValue", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public ComplianceValue ComplianceValue { get; set; }
        [XmlElement(ElementName = "ComplianceUnit", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public ComplianceUnit ComplianceUnit { get; set; }
    }

    /// <summary>
    /// Same two string elements as ComplianceValue, kept as a separate type under its own element
    /// name.
    /// </summary>
    [XmlRoot(ElementName = "GradientValue", Namespace = "http://www.himsa.com/Measurement/Impedance")]
    public class GradientValue
    {
        [XmlElement(ElementName = "ArgumentCompliance1", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public string ArgumentCompliance1 { get; set; }
        [XmlElement(ElementName = "ArgumentCompliance2", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public string ArgumentCompliance2 { get; set; }
    }

    /// <summary>
    /// Gradient carries its unit as one string element, whereas the compliance values pair with a
    /// two-field ComplianceUnit.
    /// </summary>
    [XmlRoot(ElementName = "Gradient", Namespace = "http://www.himsa.com/Measurement/Impedance")]
    public class Gradient
    {
        [XmlElement(ElementName = "GradientValue", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public GradientValue GradientValue { get; set; }
        [XmlElement(ElementName = "GradientUnit", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public string GradientUnit { get; set; }
    }

    /// <summary>
    /// Sweep speed, record mode and probe frequency are kept as text with no unit conversion.
    /// </summary>
    [XmlRoot(ElementName = "MeasurementCondition", Namespace = "http://www.himsa.com/Measurement/Impedance")]
    public class MeasurementCondition
    {
        [XmlElement(ElementName = "SweepSpeed", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public string SweepSpeed { get; set; }
        [XmlElement(ElementName = "RecordMode", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public string RecordMode { get; set; }
        [XmlElement(ElementName = "ProbeFrequency", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public string ProbeFrequency { get; set; }
    }

    /// <summary>
    /// Score, word count and levels are all text, so a score such as "85" is not range-checked
    /// against 0–100 here.
    /// </summary>
    [XmlRoot(ElementName = "SpeechDiscriminationPoints", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
    public class SpeechDiscriminationPoints
    {
        [XmlElement(ElementName = "StimulusLevel", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public string StimulusLevel { get; set; }
        [XmlElement(ElementName = "ScorePercent", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public string ScorePercent { get; set; }
        [XmlElement(ElementName = "NumberOfWords", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public string NumberOfWords { get; set; }
        [XmlElement(ElementName = "MaskingLevel", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public string MaskingLevel { get; set; }
    }

    /// <summary>
    /// SpeechDiscriminationPoints is a single object, not a list, so each audiogram maps to one
    /// points element rather than a flat repeated sequence.
    /// </summary>
    [XmlRoot(ElementName = "SpeechDiscriminationAudiogram", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
    public class SpeechDiscriminationAudiogram
    {
        [XmlElement(ElementName = "AudMeasurementConditions", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public AudMeasurementConditions AudMeasurementConditions { get; set; }
        [XmlElement(ElementName = "SpeechDiscriminationPoints", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public SpeechDiscriminationPoints SpeechDiscriminationPoints { get; set; }
    }

    /// <summary>
    /// Has the same four fields as SpeechDiscriminationPoints. It is kept as a separate type so its
    /// element name differs.
    /// </summary>
    [XmlRoot(ElementName = "SpeechReceptionPoints", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
    public class SpeechReceptionPoints
    {
        [XmlElement(ElementName = "StimulusLevel", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public string StimulusLevel { get; set; }
        [XmlElement(ElementName = "ScorePercent", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public string ScorePercent { get; set; }
        [XmlElement(ElementName = "NumberOfWords", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public string NumberOfWords { get; set; }
        [XmlElement(ElementName = "MaskingLevel", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public string MaskingLevel { get; set; }
    }

    [XmlRoot(ElementName = "SpeechReceptionThresholdAudiogram", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
    public class SpeechReceptionThresholdAudiogram
    {
        /// <summary>
        /// Reuses AudMeasurementConditions, so the condition fields are shared by all three
        /// audiogram kinds.
        /// </summary>
        [XmlElement(ElementName = "AudMeasurementConditions", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public AudMeasurementConditions AudMeasurementConditions { get; set; }
        [XmlElement(ElementName = "SpeechReceptionPoints", Namespace = "http://www.himsa.com/Measurement/Audiogram")]
        public SpeechReceptionPoints SpeechReceptionPoints { get; set; }
    }

    /// <summary>
    /// Here Pressure is a string while CompliancePoint.Pressure is an int. A non-integer pressure
    /// text is therefore accepted at this level but would throw on a curve point.
    /// </summary>
    [XmlRoot(ElementName = "TympanogramTest", Namespace = "http://www.himsa.com/Measurement/Impedance")]
    public class TympanogramTest
    {
        [XmlElement(ElementName = "ComplianceCurve", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public ComplianceCurve ComplianceCurve { get; set; }
        [XmlElement(ElementName = "MaximumCompliance", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public MaximumCompliance MaximumCompliance { get; set; }
        [XmlElement(ElementName = "CanalVolume", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public CanalVolume CanalVolume { get; set; }
        [XmlElement(ElementName = "Gradient", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public Gradient Gradient { get; set; }
        [XmlElement(ElementName = "Pressure", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public string Pressure { get; set; }
        [XmlElement(ElementName = "MeasurementCondition", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public MeasurementCondition MeasurementCondition { get; set; }
    }

    /// <summary>
    /// Time is text, while Compliance reuses the int pair, so reflex compliance values face the
    /// same integer parse rule as tympanogram curve points.
    /// </summary>
    [XmlRoot(ElementName = "ReflexPoint", Namespace = "http://www.himsa.com/Measurement/Impedance")]
    public class ReflexPoint
    {
        [XmlElement(ElementName = "Time", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public string Time { get; set; }
        [XmlElement(ElementName = "Compliance", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public Compliance Compliance { get; set; }
    }

    /// <summary>
    /// Reflex points are read as flat repeated siblings in document order, next to one shared
    /// ComplianceUnit for the whole curve.
    /// </summary>
    [XmlRoot(ElementName = "ReflexCurve", Namespace = "http://www.himsa.com/Measurement/Impedance")]
    public class ReflexCurve
    {
        [XmlElement(ElementName = "ReflexPoint", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public List<ReflexPoint> ReflexPoint { get; set; }
        [XmlElement(ElementName = "ComplianceUnit", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public ComplianceUnit ComplianceUnit { get; set; }
    }


    /// <summary>
    /// Signal, frequency, pressure and test type are all strings. Only CanalVolume is structured,
    /// reusing the type that TympanogramTest also holds.
    /// </summary>
    [XmlRoot(ElementName = "ImpedanceMeasurementCondition", Namespace = "http://www.himsa.com/Measurement/Impedance")]
    public class ImpedanceMeasurementCondition
    {
        [XmlElement(ElementName = "SignalLevel", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public string SignalLevel { get; set; }
        [XmlElement(ElementName = "SignalType", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public string SignalType { get; set; }
        [XmlElement(ElementName = "SignalOutput", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public string SignalOutput { get; set; }
        [XmlElement(ElementName = "Frequency", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public string Frequency { get; set; }
        [XmlElement(ElementName = "Pressure", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public string Pressure { get; set; }
        [XmlElement(ElementName = "ProbeFrequency", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public string ProbeFrequency { get; set; }
        [XmlElement(ElementName = "TestType", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public string TestType { get; set; }
        [XmlElement(ElementName = "CanalVolume", Namespace = "http://www.himsa.com/Measurement/Impedance")]
        public CanalVolume CanalVolume { get; set; }
    }
}
