// ASTM E2369 Continuity of Care Record types that the CCR code uses, XML-serializable in the CCR namespace.
namespace CCR {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:astm-org:CCR", IsNullable=false)]
    public partial class ContinuityOfCareRecord {
        
        /// <summary>
        /// The document identifier is a plain string with no format check. This is the only type
        /// here with an explicit XmlRoot, so XmlSerializer writes it as the ContinuityOfCareRecord
        /// element in urn:astm-org:CCR and reads that element back into it. A null value leaves the
        /// CCRDocumentObjectID element out of the output.
        /// </summary>
        private string cCRDocumentObjectIDField;
        
        /// <remarks/>
        public string CCRDocumentObjectID {
            // Returns whatever was last assigned, or null on a fresh instance, because no
            // constructor or initializer sets a value.
            get {
                return this.cCRDocumentObjectIDField;
            }
            // Any value is stored as given, including null and the empty string. An empty string
            // still writes an empty CCRDocumentObjectID element, while null writes nothing.
            set {
                this.cCRDocumentObjectIDField = value;
            }
        }
        
        /// <summary>
        /// The document language is a coded description, so it can hold free text and any number of
        /// Code entries at once. A null value omits the Language element.
        /// </summary>
        private CodedDescriptionType languageField;
        
        /// <remarks/>
        public CodedDescriptionType Language {
            get {
                return this.languageField;
            }
            set {
                this.languageField = value;
            }
        }
        
        /// <summary>
        /// The version is kept as raw text and written verbatim as the Version element. Nothing
        /// here compares or parses it.
        /// </summary>
        private string versionField;
        
        /// <remarks/>
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <summary>
        /// Because a property is named DateTime, the simple name DateTime inside this class refers
        /// to this property and not to System.DateTime. Code added to the class that needs the
        /// system type must qualify it.
        /// </summary>
        private DateTimeType dateTimeField;
        
        /// <remarks/>
        public DateTimeType DateTime {
            get {
                return this.dateTimeField;
            }
            set {
                this.dateTimeField = value;
            }
        }
        
        /// <summary>
        /// XmlElement("Patient") on a list writes each entry as its own Patient element directly
        /// under the root, with no wrapper. When reading, each Patient element adds one entry. Both
        /// a null list and an empty list write nothing.
        /// </summary>
        private System.Collections.Generic.List<ContinuityOfCareRecordPatient> patientField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Patient")]
        public System.Collections.Generic.List<ContinuityOfCareRecordPatient> Patient {
            // Returns the stored list itself, not a copy. Adding to or clearing the returned list
            // changes this record directly.
            get {
                return this.patientField;
            }
            // The setter stays public because XmlSerializer needs it to attach a list it creates
            // while reading when the property is still null.
            set {
                this.patientField = value;
            }
        }
        
        /// <summary>
        /// XmlArrayItem without XmlArray gives a wrapper element named after the property (From)
        /// that holds ActorLink items. A null list drops the wrapper, while an empty list writes an
        /// empty From element.
        /// </summary>
        private System.Collections.Generic.List<ActorReferenceType> fromField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ActorLink", IsNullable=false)]
        public System.Collections.Generic.List<ActorReferenceType> From {
            // Callers must handle null here, since the list only exists after something assigns it
            // or a From element is read.
            get {
                return this.fromField;
            }
            set {
                this.fromField = value;
            }
        }
        
        /// <summary>
        /// The To list has the same shape and item name as From. The different wrapper element
        /// keeps the two sets of ActorLink items apart in the XML.
        /// </summary>
        private System.Collections.Generic.List<ActorReferenceType> toField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ActorLink", IsNullable=false)]
        public System.Collections.Generic.List<ActorReferenceType> To {
            get {
                return this.toField;
            }
            set {
                this.toField = value;
            }
        }
        
        /// <summary>
        /// Each entry becomes a separate Purpose element at root level, and the list order is the
        /// order written.
        /// </summary>
        private System.Collections.Generic.List<PurposeType> purposeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Purpose")]
        public System.Collections.Generic.List<PurposeType> Purpose {
            get {
                return this.purposeField;
            }
            set {
                this.purposeField = value;
            }
        }
        
        /// <summary>
        /// All clinical sections hang off this one object. If it is null, the whole Body element is
        /// omitted, even if the other root fields are set.
        /// </summary>
        private ContinuityOfCareRecordBody bodyField;
        
        /// <remarks/>
        public ContinuityOfCareRecordBody Body {
            get {
                return this.bodyField;
            }
            set {
                this.bodyField = value;
            }
        }
        
        /// <summary>
        /// Each entry is written as an Actor element inside an Actors wrapper. The ActorID strings
        /// in Patient, From, To and HealthCareProviders are plain text, and nothing in these types
        /// checks that they match an ActorObjectID here.
        /// </summary>
        private System.Collections.Generic.List<ActorType> actorsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Actor", IsNullable=false)]
        public System.Collections.Generic.List<ActorType> Actors {
            // XmlSerializer writes members in declaration order: CCRDocumentObjectID, Language,
            // Version, DateTime, Patient, From, To, Purpose, Body, Actors. Moving a property in
            // this class therefore changes the order of the child elements.
            get {
                return this.actorsField;
            }
            set {
                this.actorsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class ContinuityOfCareRecordPatient {
        
        /// <summary>
        /// The patient entry carries only an actor ID string. Unlike ActorReferenceType, it has no
        /// ActorRole list, even though both write an ActorID element.
        /// </summary>
        private string actorIDField;
        
        /// <remarks/>
        public string ActorID {
            // Returns null until set. A null ID writes an empty Patient element with no ActorID
            // child.
            get {
                return this.actorIDField;
            }
            set {
                this.actorIDField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class ContinuityOfCareRecordBody {
        
        /// <summary>
        /// The list is written as a Problems wrapper with one Problem element per entry. Each
        /// ProblemType writes the members inherited from CCRCodedDataObjectType first, then
        /// Episodes and HealthStatus.
        /// </summary>
        private System.Collections.Generic.List<ProblemType> problemsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Problem", IsNullable=false)]
        public System.Collections.Generic.List<ProblemType> Problems {
            get {
                return this.problemsField;
            }
            set {
                this.problemsField = value;
            }
        }
        
        /// <summary>
        /// Medications and Immunizations share StructuredProductType. Only the wrapper and item
        /// names tell them apart in the XML.
        /// </summary>
        private System.Collections.Generic.List<StructuredProductType> medicationsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Medication", IsNullable=false)]
        public System.Collections.Generic.List<StructuredProductType> Medications {
            get {
                return this.medicationsField;
            }
            set {
                this.medicationsField = value;
            }
        }
        
        /// <summary>
        /// An immunization entry is serialized exactly like a medication apart from the
        /// Immunizations and Immunization names. That includes the SeriesNumber and Reaction
        /// members that StructuredProductType adds.
        /// </summary>
        private System.Collections.Generic.List<StructuredProductType> immunizationsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Immunization", IsNullable=false)]
        public System.Collections.Generic.List<StructuredProductType> Immunizations {
            get {
                return this.immunizationsField;
            }
            set {
                this.immunizationsField = value;
            }
        }
        
        /// <summary>
        /// Vital signs use the same item name, Result, as the Results section, and both take
        /// ResultType. The VitalSigns and Results wrapper names are what keep the two lists
        /// separate on read.
        /// </summary>
        private System.Collections.Generic.List<ResultType> vitalSignsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Result", IsNullable=false)]
        public System.Collections.Generic.List<ResultType> VitalSigns {
            // Returns the stored list or null. Nothing here creates an empty list on first access.
            get {
                return this.vitalSignsField;
            }
            set {
                this.vitalSignsField = value;
            }
        }
        
        /// <summary>
        /// The items are Result elements under a Results wrapper. A null entry is skipped on write
        /// rather than marked nil, so with entries [a, null, b] the next read yields [a, b].
        /// </summary>
        private System.Collections.Generic.List<ResultType> resultsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Result", IsNullable=false)]
        public System.Collections.Generic.List<ResultType> Results {
            get {
                return this.resultsField;
            }
            set {
                this.resultsField = value;
            }
        }
        
        /// <summary>
        /// Procedure items use ProcedureType, which adds locations, practitioners, sites and
        /// products on top of the coded base fields.
        /// </summary>
        private System.Collections.Generic.List<ProcedureType> proceduresField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Procedure", IsNullable=false)]
        public System.Collections.Generic.List<ProcedureType> Procedures {
            get {
                return this.proceduresField;
            }
            set {
                this.proceduresField = value;
            }
        }
        
        /// <summary>
        /// Encounter items are EncounterType. The same type is reused for Episode entries inside a
        /// problem's Episodes.
        /// </summary>
        private System.Collections.Generic.List<EncounterType> encountersField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Encounter", IsNullable=false)]
        public System.Collections.Generic.List<EncounterType> Encounters {
            get {
                return this.encountersField;
            }
            set {
                this.encountersField = value;
            }
        }
        
        /// <summary>
        /// The item element name is Plan, not PlanOfCare. A PlanOfCare wrapper with Plan children
        /// is what the reader expects.
        /// </summary>
        private System.Collections.Generic.List<PlanOfCareType> planOfCareField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Plan", IsNullable=false)]
        public System.Collections.Generic.List<PlanOfCareType> PlanOfCare {
            get {
                return this.planOfCareField;
            }
            set {
                this.planOfCareField = value;
            }
        }
        
        /// <summary>
        /// Alert items are AlertType, each written as an Alert element inside an Alerts wrapper.
        /// </summary>
        private System.Collections.Generic.List<AlertType> alertsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Alert", IsNullable=false)]
        public System.Collections.Generic.List<AlertType> Alerts {
            get {
                return this.alertsField;
            }
            set {
                this.alertsField = value;
            }
        }
        
        /// <summary>
        /// Providers are references rather than full actors. Each Provider element holds only an
        /// ActorID string and optional ActorRole descriptions.
        /// </summary>
        private System.Collections.Generic.List<ActorReferenceType> healthCareProvidersField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Provider", IsNullable=false)]
        public System.Collections.Generic.List<ActorReferenceType> HealthCareProviders {
            // The returned list is shared with this body, so edits through it are visible to any
            // later serialization.
            get {
                return this.healthCareProvidersField;
            }
            set {
                this.healthCareProvidersField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class PurposeType {
        
        /// <summary>
        /// Unlike the root's single DateTime, a purpose can carry several DateTime elements,
        /// written as repeated siblings with no wrapper.
        /// </summary>
        private System.Collections.Generic.List<DateTimeType> dateTimeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DateTime")]
        public System.Collections.Generic.List<DateTimeType> DateTime {
            get {
                return this.dateTimeField;
            }
            set {
                this.dateTimeField = value;
            }
        }
        
        /// <summary>
        /// Description is repeated, so one purpose can list several coded descriptions in order.
        /// </summary>
        private System.Collections.Generic.List<CodedDescriptionType> descriptionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Description")]
        public System.Collections.Generic.List<CodedDescriptionType> Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <summary>
        /// Indications uses a wrapper element with Indication items. The Direction type instead
        /// repeats Indication elements directly without a wrapper.
        /// </summary>
        private System.Collections.Generic.List<IndicationType> indicationsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Indication", IsNullable=false)]
        public System.Collections.Generic.List<IndicationType> Indications {
            get {
                return this.indicationsField;
            }
            set {
                this.indicationsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class CodedDescriptionType {
        
        /// <summary>
        /// Free text that sits alongside the codes. Text and Code may both be set or both be empty,
        /// and neither is required.
        /// </summary>
        private string textField;
        
        /// <remarks/>
        public string Text {
            // Returns null when no Text element was read or set.
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        /// <summary>
        /// Each code is written as its own Code element after Text, following declaration order.
        /// The list order is preserved both on write and on read.
        /// </summary>
        private System.Collections.Generic.List<CodeType> codeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Code")]
        public System.Collections.Generic.List<CodeType> Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class CodeType {
        
        /// <summary>
        /// The code value is kept as a string, so leading zeros and mixed letters and digits
        /// survive a round trip unchanged.
        /// </summary>
        private string valueField;
        
        /// <remarks/>
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        /// <summary>
        /// Names the coding system for Value as free text. No list of allowed systems is checked.
        /// </summary>
        private string codingSystemField;
        
        /// <remarks/>
        public string CodingSystem {
            get {
                return this.codingSystemField;
            }
            set {
                this.codingSystemField = value;
            }
        }
        
        /// <summary>
        /// An optional version of the coding system, stored as text. A null value omits the Version
        /// element under Code.
        /// </summary>
        private string versionField;
        
        /// <remarks/>
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class DateTimeType {
        
        /// <summary>
        /// Describes which kind of date or time this is, for example a start or stop time, as a
        /// coded description.
        /// </summary>
        private CodedDescriptionType typeField;
        
        /// <remarks/>
        public CodedDescriptionType Type {
            // Inside this class, the simple name Type refers to this property and not to
            // System.Type.
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <summary>
        /// The exact date and time is stored as a string, not System.DateTime, so no parsing or
        /// culture conversion happens. A malformed value round-trips unchanged, and code that
        /// compares times must parse it first.
        /// </summary>
        private string exactDateTimeField;
        
        /// <remarks/>
        public string ExactDateTime {
            get {
                return this.exactDateTimeField;
            }
            set {
                this.exactDateTimeField = value;
            }
        }
        
        /// <summary>
        /// An age given as a MeasureType, so it carries a text Value plus Units, for example Value
        /// "45" with Unit "years".
        /// </summary>
        private MeasureType ageField;
        
        /// <remarks/>
        public MeasureType Age {
            get {
                return this.ageField;
            }
            set {
                this.ageField = value;
            }
        }
        
        /// <summary>
        /// An approximate time as coded text. ExactDateTime, Age and ApproximateDateTime can all be
        /// set at once, because nothing here enforces a single choice.
        /// </summary>
        private CodedDescriptionType approximateDateTimeField;
        
        /// <remarks/>
        public CodedDescriptionType ApproximateDateTime {
            get {
                return this.approximateDateTimeField;
            }
            set {
                this.approximateDateTimeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class MeasureType {
        
        /// <summary>
        /// The number is kept as text: "2.50" stays "2.50", with no rounding and no loss of
        /// trailing zeros. Arithmetic needs an explicit parse, preferably with a fixed culture.
        /// </summary>
        private string valueField;
        
        /// <remarks/>
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        /// <summary>
        /// Units are an object with a Unit string and optional codes. A null Units omits the Units
        /// element.
        /// </summary>
        private MeasureTypeUnits unitsField;
        
        /// <remarks/>
        public MeasureTypeUnits Units {
            get {
                return this.unitsField;
            }
            set {
                this.unitsField = value;
            }
        }
        
        /// <summary>
        /// Codes for the measured value itself, written as repeated Code elements after Units.
        /// </summary>
        private System.Collections.Generic.List<CodeType> codeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Code")]
        public System.Collections.Generic.List<CodeType> Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class MeasureTypeUnits {
        
        /// <summary>
        /// The unit name as plain text, for example "mg". It is not validated against any unit
        /// list.
        /// </summary>
        private string unitField;
        
        /// <remarks/>
        public string Unit {
            get {
                return this.unitField;
            }
            set {
                this.unitField = value;
            }
        }
        
        /// <summary>
        /// Optional codes for the unit, written as repeated Code elements under Units.
        /// </summary>
        private System.Collections.Generic.List<CodeType> codeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Code")]
        public System.Collections.Generic.List<CodeType> Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class ActorReferenceType {
        
        /// <summary>
        /// The ID of the actor being referenced. Resolving it to an Actor entry under the root is
        /// up to the caller.
        /// </summary>
        private string actorIDField;
        
        /// <remarks/>
        public string ActorID {
            // Returns null if no ActorID was read. An ActorLink with no ID still deserializes
            // without error.
            get {
                return this.actorIDField;
            }
            set {
                this.actorIDField = value;
            }
        }
        
        /// <summary>
        /// Each role is a separate ActorRole element. An actor link can therefore carry several
        /// roles, or none.
        /// </summary>
        private System.Collections.Generic.List<CodedDescriptionType> actorRoleField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ActorRole")]
        public System.Collections.Generic.List<CodedDescriptionType> ActorRole {
            get {
                return this.actorRoleField;
            }
            set {
                this.actorRoleField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class SourceType {
        
        /// <summary>
        /// Describes the source as a coded description. The Description element is written first
        /// under Source.
        /// </summary>
        private CodedDescriptionType descriptionField;
        
        /// <remarks/>
        public CodedDescriptionType Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <summary>
        /// Each entry is written as an Actor element of ActorReferenceType. The root's Actors
        /// section also uses Actor items but with ActorType, and XmlSerializer picks the type from
        /// where the element appears.
        /// </summary>
        private System.Collections.Generic.List<ActorReferenceType> actorField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Actor")]
        public System.Collections.Generic.List<ActorReferenceType> Actor {
            get {
                return this.actorField;
            }
            set {
                this.actorField = value;
            }
        }
        
        /// <summary>
        /// Reference IDs are plain strings, each written as a ReferenceID element. Nothing here
        /// checks that they point at anything.
        /// </summary>
        private System.Collections.Generic.List<string> referenceIDField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ReferenceID")]
        public System.Collections.Generic.List<string> ReferenceID {
            get {
                return this.referenceIDField;
            }
            set {
                this.referenceIDField = value;
            }
        }
        
        /// <summary>
        /// Comment IDs are plain strings in repeated CommentID elements, written after all
        /// ReferenceID elements because of declaration order.
        /// </summary>
        private System.Collections.Generic.List<string> commentIDField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CommentID")]
        public System.Collections.Generic.List<string> CommentID {
            get {
                return this.commentIDField;
            }
            set {
                this.commentIDField = value;
            }
        }
        
        /// <summary>
        /// A source holds at most one DateTime, unlike IDType and CCRCodedDataObjectType, which
        /// hold lists.
        /// </summary>
        private DateTimeType dateTimeField;
        
        /// <remarks/>
        public DateTimeType DateTime {
            get {
                return this.dateTimeField;
            }
            set {
                this.dateTimeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class InternalCCRLink {
        
        /// <summary>
        /// The target object ID of an internal link, as text.
        /// </summary>
        private string linkIDField;
        
        /// <remarks/>
        public string LinkID {
            get {
                return this.linkIDField;
            }
            set {
                this.linkIDField = value;
            }
        }
        
        /// <summary>
        /// Relationship labels, one LinkRelationship element each. The list may be empty or null,
        /// in which case no such element is written.
        /// </summary>
        private System.Collections.Generic.List<string> linkRelationshipField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("LinkRelationship")]
        public System.Collections.Generic.List<string> LinkRelationship {
            get {
                return this.linkRelationshipField;
            }
            set {
                this.linkRelationshipField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class IDTypeSignature {
        
        /// <summary>
        /// A signature ID as a plain string, written as a SignatureID element inside each
        /// Signature.
        /// </summary>
        private string signatureIDField;
        
        /// <remarks/>
        public string SignatureID {
            get {
                return this.signatureIDField;
            }
            set {
                this.signatureIDField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class IDType {
        
        /// <summary>
        /// The dates attached to an identifier, written as repeated DateTime elements before Type.
        /// </summary>
        private System.Collections.Generic.List<DateTimeType> dateTimeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DateTime")]
        public System.Collections.Generic.List<DateTimeType> DateTime {
            get {
                return this.dateTimeField;
            }
            set {
                this.dateTimeField = value;
            }
        }
        
        /// <summary>
        /// The coded kind of this identifier.
        /// </summary>
        private CodedDescriptionType typeField;
        
        /// <remarks/>
        public CodedDescriptionType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <summary>
        /// The identifier value as text. It is kept verbatim, so spacing and leading zeros are not
        /// normalized.
        /// </summary>
        private string iDField;
        
        /// <remarks/>
        public string ID {
            get {
                return this.iDField;
            }
            set {
                this.iDField = value;
            }
        }
        
        /// <summary>
        /// The issuer is a reference to an actor, not the actor itself. Only the ID and roles are
        /// stored here.
        /// </summary>
        private ActorReferenceType issuedByField;
        
        /// <remarks/>
        public ActorReferenceType IssuedBy {
            get {
                return this.issuedByField;
            }
            set {
                this.issuedByField = value;
            }
        }
        
        /// <summary>
        /// Provenance entries, each written as a Source element in list order.
        /// </summary>
        private System.Collections.Generic.List<SourceType> sourceField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Source")]
        public System.Collections.Generic.List<SourceType> Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }
        
        /// <summary>
        /// The property shares its name with its element type, which C# allows. Each entry becomes
        /// an InternalCCRLink element holding LinkID and LinkRelationship.
        /// </summary>
        private System.Collections.Generic.List<InternalCCRLink> internalCCRLinkField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("InternalCCRLink")]
        public System.Collections.Generic.List<InternalCCRLink> InternalCCRLink {
            get {
                return this.internalCCRLinkField;
            }
            set {
                this.internalCCRLinkField = value;
            }
        }
        
        /// <summary>
        /// Reference IDs for this identifier, written after the InternalCCRLink elements because of
        /// declaration order.
        /// </summary>
        private System.Collections.Generic.List<string> referenceIDField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ReferenceID")]
        public System.Collections.Generic.List<string> ReferenceID {
            get {
                return this.referenceIDField;
            }
            set {
                this.referenceIDField = value;
            }
        }
        
        /// <summary>
        /// Comment IDs, one CommentID element per entry.
        /// </summary>
        private System.Collections.Generic.List<string> commentIDField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CommentID")]
        public System.Collections.Generic.List<string> CommentID {
            get {
                return this.commentIDField;
            }
            set {
                this.commentIDField = value;
            }
        }
        
        /// <summary>
        /// Signatures, each written as a Signature element containing a SignatureID.
        /// </summary>
        private System.Collections.Generic.List<IDTypeSignature> signatureField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Signature")]
        public System.Collections.Generic.List<IDTypeSignature> Signature {
            get {
                return this.signatureField;
            }
            set {
                this.signatureField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class CCRCodedDataObjectType {
        
        /// <summary>
        /// This base type is shared by ProblemType, CurrentHealthStatusType, StructuredProductType,
        /// ProcedureType, PlanOfCareType, GoalType and AuthorizationType. XmlSerializer writes
        /// these base members before a subclass's own members, so a Problem starts with
        /// CCRDataObjectID.
        /// </summary>
        private string cCRDataObjectIDField;
        
        /// <remarks/>
        public string CCRDataObjectID {
            // Returns the object ID, or null. Nothing here checks that IDs are unique across the
            // record.
            get {
                return this.cCRDataObjectIDField;
            }
            set {
                this.cCRDataObjectIDField = value;
            }
        }
        
        /// <summary>
        /// Dates for this object, written as repeated DateTime elements right after
        /// CCRDataObjectID.
        /// </summary>
        private System.Collections.Generic.List<DateTimeType> dateTimeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DateTime")]
        public System.Collections.Generic.List<DateTimeType> DateTime {
            get {
                return this.dateTimeField;
            }
            set {
                this.dateTimeField = value;
            }
        }
        
        /// <summary>
        /// The identifiers for this object, each written as an IDs element. Note the plural element
        /// name is repeated, one per entry.
        /// </summary>
        private System.Collections.Generic.List<IDType> iDsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IDs")]
        public System.Collections.Generic.List<IDType> IDs {
            get {
                return this.iDsField;
            }
            set {
                this.iDsField = value;
            }
        }
        
        /// <summary>
        /// The coded type of the object. Within this class and its subclasses, the simple name Type
        /// means this property.
        /// </summary>
        private CodedDescriptionType typeField;
        
        /// <remarks/>
        public CodedDescriptionType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <summary>
        /// The main coded description, for example the name of a problem or procedure.
        /// </summary>
        private CodedDescriptionType descriptionField;
        
        /// <remarks/>
        public CodedDescriptionType Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <summary>
        /// The coded status. Its meaning depends on the subclass, since the field is shared by
        /// problems, products, procedures and goals.
        /// </summary>
        private CodedDescriptionType statusField;
        
        /// <remarks/>
        public CodedDescriptionType Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        /// <summary>
        /// Provenance for this object, one Source element each, carrying description, actors, IDs
        /// and a time.
        /// </summary>
        private System.Collections.Generic.List<SourceType> sourceField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Source")]
        public System.Collections.Generic.List<SourceType> Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }
        
        /// <summary>
        /// Links to other objects in the same record, given by LinkID strings.
        /// </summary>
        private System.Collections.Generic.List<InternalCCRLink> internalCCRLinkField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("InternalCCRLink")]
        public System.Collections.Generic.List<InternalCCRLink> InternalCCRLink {
            get {
                return this.internalCCRLinkField;
            }
            set {
                this.internalCCRLinkField = value;
            }
        }
        
        /// <summary>
        /// Reference IDs as plain strings, in order.
        /// </summary>
        private System.Collections.Generic.List<string> referenceIDField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ReferenceID")]
        public System.Collections.Generic.List<string> ReferenceID {
            get {
                return this.referenceIDField;
            }
            set {
                this.referenceIDField = value;
            }
        }
        
        /// <summary>
        /// Comment IDs as plain strings, written after the reference IDs.
        /// </summary>
        private System.Collections.Generic.List<string> commentIDField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CommentID")]
        public System.Collections.Generic.List<string> CommentID {
            get {
                return this.commentIDField;
            }
            set {
                this.commentIDField = value;
            }
        }
        
        /// <summary>
        /// Signatures, written last among the base members. Subclass members follow after them.
        /// </summary>
        private System.Collections.Generic.List<IDTypeSignature> signatureField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Signature")]
        public System.Collections.Generic.List<IDTypeSignature> Signature {
            get {
                return this.signatureField;
            }
            set {
                this.signatureField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class ProblemType : CCRCodedDataObjectType {
        
        /// <summary>
        /// Episodes are written after all the inherited base members. A null value omits the
        /// Episodes element.
        /// </summary>
        private EpisodesType episodesField;
        
        /// <remarks/>
        public EpisodesType Episodes {
            get {
                return this.episodesField;
            }
            set {
                this.episodesField = value;
            }
        }
        
        /// <summary>
        /// The health status is itself a coded data object with its own IDs, sources and links. The
        /// nesting can go deep, but an object that reaches itself cannot be written, since XML is a
        /// tree.
        /// </summary>
        private CurrentHealthStatusType healthStatusField;
        
        /// <remarks/>
        public CurrentHealthStatusType HealthStatus {
            get {
                return this.healthStatusField;
            }
            set {
                this.healthStatusField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class EpisodesType {
        
        /// <summary>
        /// The episode count is a string that is entered separately, not computed. With Number "3"
        /// and two Episode entries, both values are kept as they are.
        /// </summary>
        private string numberField;
        
        /// <remarks/>
        public string Number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }
        
        /// <summary>
        /// Each episode is an EncounterType, written as a repeated Episode element with no wrapper.
        /// </summary>
        private System.Collections.Generic.List<EncounterType> episodeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Episode")]
        public System.Collections.Generic.List<EncounterType> Episode {
            // Returns the stored list, so Episode.Count is the real number of episodes while
            // Number is only what was supplied.
            get {
                return this.episodeField;
            }
            set {
                this.episodeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class CurrentHealthStatusType : CCRCodedDataObjectType {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class StructuredProductType : CCRCodedDataObjectType {
        
        /// <summary>
        /// One product can carry several Product entries, for example a combination drug, each with
        /// its own name, strength and form.
        /// </summary>
        private System.Collections.Generic.List<StructuredProductTypeProduct> productField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Product")]
        public System.Collections.Generic.List<StructuredProductTypeProduct> Product {
            get {
                return this.productField;
            }
            set {
                this.productField = value;
            }
        }
        
        /// <summary>
        /// Quantities are QuantityType, which has only Value and Units, unlike MeasureType, which
        /// also has codes.
        /// </summary>
        private System.Collections.Generic.List<QuantityType> quantityField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Quantity")]
        public System.Collections.Generic.List<QuantityType> Quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
        
        /// <summary>
        /// Directions are wrapped in a Directions element with Direction items. Each item bundles
        /// dose, route, site, frequency, interval, duration and indication.
        /// </summary>
        private System.Collections.Generic.List<Direction> directionsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Direction", IsNullable=false)]
        public System.Collections.Generic.List<Direction> Directions {
            get {
                return this.directionsField;
            }
            set {
                this.directionsField = value;
            }
        }
        
        /// <summary>
        /// Patient instructions and fulfillment instructions both use Instruction items. Only the
        /// wrapper name tells them apart.
        /// </summary>
        private System.Collections.Generic.List<InstructionType> patientInstructionsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Instruction", IsNullable=false)]
        public System.Collections.Generic.List<InstructionType> PatientInstructions {
            get {
                return this.patientInstructionsField;
            }
            set {
                this.patientInstructionsField = value;
            }
        }
        
        /// <summary>
        /// Instructions for whoever fills the product, as coded descriptions under a
        /// FulfillmentInstructions wrapper.
        /// </summary>
        private System.Collections.Generic.List<InstructionType> fulfillmentInstructionsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Instruction", IsNullable=false)]
        public System.Collections.Generic.List<InstructionType> FulfillmentInstructions {
            get {
                return this.fulfillmentInstructionsField;
            }
            set {
                this.fulfillmentInstructionsField = value;
            }
        }
        
        /// <summary>
        /// Refill entries are wrapped in a Refills element, each item named Refill.
        /// </summary>
        private System.Collections.Generic.List<StructuredProductTypeRefill> refillsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Refill", IsNullable=false)]
        public System.Collections.Generic.List<StructuredProductTypeRefill> Refills {
            get {
                return this.refillsField;
            }
            set {
                this.refillsField = value;
            }
        }
        
        /// <summary>
        /// The series number is a string and is not checked against any count. It is written after
        /// Refills.
        /// </summary>
        private string seriesNumberField;
        
        /// <remarks/>
        public string SeriesNumber {
            get {
                return this.seriesNumberField;
            }
            set {
                this.seriesNumberField = value;
            }
        }
        
        /// <summary>
        /// The property has the same name as its type, Reaction, which C# resolves by context. One
        /// reaction at most is stored per product.
        /// </summary>
        private Reaction reactionField;
        
        /// <remarks/>
        public Reaction Reaction {
            get {
                return this.reactionField;
            }
            set {
                this.reactionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class StructuredProductTypeProduct {
        
        /// <summary>
        /// The generic product name as coded text, for example Text "aspirin" with optional codes.
        /// </summary>
        private CodedDescriptionType productNameField;
        
        /// <remarks/>
        public CodedDescriptionType ProductName {
            get {
                return this.productNameField;
            }
            set {
                this.productNameField = value;
            }
        }
        
        /// <summary>
        /// The brand name, kept separate from ProductName so that both can be recorded.
        /// </summary>
        private CodedDescriptionType brandNameField;
        
        /// <remarks/>
        public CodedDescriptionType BrandName {
            get {
                return this.brandNameField;
            }
            set {
                this.brandNameField = value;
            }
        }
        
        /// <summary>
        /// Strengths are MeasureType subclasses, so each has a text Value, Units and Codes. For
        /// example, Value "500" with Unit "mg" is written as a Strength element.
        /// </summary>
        private System.Collections.Generic.List<StructuredProductTypeProductStrength> strengthField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Strength")]
        public System.Collections.Generic.List<StructuredProductTypeProductStrength> Strength {
            get {
                return this.strengthField;
            }
            set {
                this.strengthField = value;
            }
        }
        
        /// <summary>
        /// Form entries are coded descriptions, repeated as Form elements.
        /// </summary>
        private System.Collections.Generic.List<StructuredProductTypeProductForm> formField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Form")]
        public System.Collections.Generic.List<StructuredProductTypeProductForm> Form {
            get {
                return this.formField;
            }
            set {
                this.formField = value;
            }
        }
        
        /// <summary>
        /// The manufacturer is an actor reference, holding the ID only.
        /// </summary>
        private ActorReferenceType manufacturerField;
        
        /// <remarks/>
        public ActorReferenceType Manufacturer {
            get {
                return this.manufacturerField;
            }
            set {
                this.manufacturerField = value;
            }
        }
        
        /// <summary>
        /// Product-level identifiers, separate from the IDs inherited by StructuredProductType.
        /// </summary>
        private System.Collections.Generic.List<IDType> iDsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IDs")]
        public System.Collections.Generic.List<IDType> IDs {
            get {
                return this.iDsField;
            }
            set {
                this.iDsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class StructuredProductTypeProductStrength : MeasureType {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class StructuredProductTypeProductForm : CodedDescriptionType {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class StructuredProductTypeRefill {
        
        /// <summary>
        /// Refill numbers are strings, and several may be listed. No count or ordering is enforced.
        /// </summary>
        private System.Collections.Generic.List<string> numberField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Number")]
        public System.Collections.Generic.List<string> Number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }
        
        /// <summary>
        /// The quantity supplied per refill. Each entry is written as a Quantity element.
        /// </summary>
        private System.Collections.Generic.List<QuantityType> quantityField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Quantity")]
        public System.Collections.Generic.List<QuantityType> Quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
        
        /// <summary>
        /// The refill status as a coded description, written last within Refill.
        /// </summary>
        private CodedDescriptionType statusField;
        
        /// <remarks/>
        public CodedDescriptionType Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class QuantityType {
        
        /// <summary>
        /// Like MeasureType.Value, this is text, so "30" and "30.0" are kept distinct.
        /// </summary>
        private string valueField;
        
        /// <remarks/>
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        /// <summary>
        /// This reuses MeasureTypeUnits, so a quantity's units can carry codes even though
        /// QuantityType itself has no Code list.
        /// </summary>
        private MeasureTypeUnits unitsField;
        
        /// <remarks/>
        public MeasureTypeUnits Units {
            get {
                return this.unitsField;
            }
            set {
                this.unitsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class InstructionType : CodedDescriptionType {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class Direction {
        
        /// <summary>
        /// A free or coded description of the whole direction, written first so that readers see it
        /// before the structured parts.
        /// </summary>
        private CodedDescriptionType descriptionField;
        
        /// <remarks/>
        public CodedDescriptionType Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <summary>
        /// Doses are MeasureType plus a Rate list, so each Dose element can hold Value, Units, Code
        /// and then Rate.
        /// </summary>
        private System.Collections.Generic.List<DirectionDose> doseField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Dose")]
        public System.Collections.Generic.List<DirectionDose> Dose {
            get {
                return this.doseField;
            }
            set {
                this.doseField = value;
            }
        }
        
        /// <summary>
        /// Route entries are coded descriptions, repeated as Route elements.
        /// </summary>
        private System.Collections.Generic.List<DirectionRoute> routeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Route")]
        public System.Collections.Generic.List<DirectionRoute> Route {
            get {
                return this.routeField;
            }
            set {
                this.routeField = value;
            }
        }
        
        /// <summary>
        /// Sites use SiteType, the same type as the procedure Site list.
        /// </summary>
        private System.Collections.Generic.List<SiteType> siteField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Site")]
        public System.Collections.Generic.List<SiteType> Site {
            get {
                return this.siteField;
            }
            set {
                this.siteField = value;
            }
        }
        
        /// <summary>
        /// Frequency, Interval and Duration all derive from MeasureType. Each entry has a text
        /// Value and Units, for example Value "2" with Unit "per day".
        /// </summary>
        private System.Collections.Generic.List<FrequencyType> frequencyField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Frequency")]
        public System.Collections.Generic.List<FrequencyType> Frequency {
            get {
                return this.frequencyField;
            }
            set {
                this.frequencyField = value;
            }
        }
        
        /// <summary>
        /// Intervals are written after the frequencies, with the same Value, Units and Code shape.
        /// </summary>
        private System.Collections.Generic.List<IntervalType> intervalField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Interval")]
        public System.Collections.Generic.List<IntervalType> Interval {
            get {
                return this.intervalField;
            }
            set {
                this.intervalField = value;
            }
        }
        
        /// <summary>
        /// Durations follow the intervals, again as MeasureType entries.
        /// </summary>
        private System.Collections.Generic.List<DurationType> durationField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Duration")]
        public System.Collections.Generic.List<DurationType> Duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        /// <summary>
        /// Here each indication is a direct Indication element, with no wrapper. The Indications
        /// members on PurposeType and ProcedureType use a wrapper instead.
        /// </summary>
        private System.Collections.Generic.List<IndicationType> indicationField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Indication")]
        public System.Collections.Generic.List<IndicationType> Indication {
            get {
                return this.indicationField;
            }
            set {
                this.indicationField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class DirectionDose : MeasureType {
        
        /// <summary>
        /// Rates are MeasureType entries nested under each Dose, written after the dose's own Code
        /// elements.
        /// </summary>
        private System.Collections.Generic.List<RateType> rateField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Rate")]
        public System.Collections.Generic.List<RateType> Rate {
            get {
                return this.rateField;
            }
            set {
                this.rateField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class RateType : MeasureType {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class RateTypeUnits : MeasureTypeUnits {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class DirectionRoute : CodedDescriptionType {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class SiteType : CodedDescriptionType {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class FrequencyType : MeasureType {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class IntervalType : MeasureType {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class DurationType : MeasureType {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class IndicationType {
        
        /// <summary>
        /// An indication holds full ProblemType objects, so a product's direction can embed
        /// problems, which can in turn embed encounters.
        /// </summary>
        private System.Collections.Generic.List<ProblemType> problemField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Problem")]
        public System.Collections.Generic.List<ProblemType> Problem {
            get {
                return this.problemField;
            }
            set {
                this.problemField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class Reaction {
        
        /// <summary>
        /// Describes the reaction as coded text.
        /// </summary>
        private CodedDescriptionType descriptionField;
        
        /// <remarks/>
        public CodedDescriptionType Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <summary>
        /// The status of the reaction, separate from the product's own inherited Status.
        /// </summary>
        private CodedDescriptionType statusField;
        
        /// <remarks/>
        public CodedDescriptionType Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        /// <summary>
        /// Severity as a coded description. It is not a number, so ordering severities needs codes
        /// or text agreed elsewhere.
        /// </summary>
        private CodedDescriptionType severityField;
        
        /// <remarks/>
        public CodedDescriptionType Severity {
            get {
                return this.severityField;
            }
            set {
                this.severityField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class ProcedureType : CCRCodedDataObjectType {
        
        /// <summary>
        /// Locations are wrapped in a Locations element, each item a Location holding a description
        /// and an actor reference.
        /// </summary>
        private System.Collections.Generic.List<Location> locationsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Location", IsNullable=false)]
        public System.Collections.Generic.List<Location> Locations {
            get {
                return this.locationsField;
            }
            set {
                this.locationsField = value;
            }
        }
        
        /// <summary>
        /// Practitioners are actor references under a Practitioners wrapper, with item name
        /// Practitioner.
        /// </summary>
        private System.Collections.Generic.List<ActorReferenceType> practitionersField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Practitioner", IsNullable=false)]
        public System.Collections.Generic.List<ActorReferenceType> Practitioners {
            get {
                return this.practitionersField;
            }
            set {
                this.practitionersField = value;
            }
        }
        
        /// <summary>
        /// Procedure indications use a wrapper with Indication items, the same shape as on
        /// PurposeType.
        /// </summary>
        private System.Collections.Generic.List<IndicationType> indicationsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Indication", IsNullable=false)]
        public System.Collections.Generic.List<IndicationType> Indications {
            get {
                return this.indicationsField;
            }
            set {
                this.indicationsField = value;
            }
        }
        
        /// <summary>
        /// Instructions are coded descriptions under an Instructions wrapper.
        /// </summary>
        private System.Collections.Generic.List<InstructionType> instructionsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Instruction", IsNullable=false)]
        public System.Collections.Generic.List<InstructionType> Instructions {
            get {
                return this.instructionsField;
            }
            set {
                this.instructionsField = value;
            }
        }
        
        /// <summary>
        /// Sites are written as repeated Site elements with no wrapper, unlike Locations just
        /// above.
        /// </summary>
        private System.Collections.Generic.List<SiteType> siteField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Site")]
        public System.Collections.Generic.List<SiteType> Site {
            get {
                return this.siteField;
            }
            set {
                this.siteField = value;
            }
        }
        
        /// <summary>
        /// Method entries are repeated Method elements with no wrapper.
        /// </summary>
        private System.Collections.Generic.List<MethodType> methodField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Method")]
        public System.Collections.Generic.List<MethodType> Method {
            get {
                return this.methodField;
            }
            set {
                this.methodField = value;
            }
        }
        
        /// <summary>
        /// Position entries are repeated Position elements with no wrapper.
        /// </summary>
        private System.Collections.Generic.List<PositionType> positionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Position")]
        public System.Collections.Generic.List<PositionType> Position {
            get {
                return this.positionField;
            }
            set {
                this.positionField = value;
            }
        }
        
        /// <summary>
        /// Products used in the procedure are full StructuredProductType objects, written as
        /// Product items under a Products wrapper. This is a different element type from the
        /// Product list inside StructuredProductType.
        /// </summary>
        private System.Collections.Generic.List<StructuredProductType> productsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Product", IsNullable=false)]
        public System.Collections.Generic.List<StructuredProductType> Products {
            get {
                return this.productsField;
            }
            set {
                this.productsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class Location {
        
        /// <summary>
        /// The location's description as coded text.
        /// </summary>
        private CodedDescriptionType descriptionField;
        
        /// <remarks/>
        public CodedDescriptionType Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <summary>
        /// An optional actor reference for the place, holding the ID only.
        /// </summary>
        private ActorReferenceType actorField;
        
        /// <remarks/>
        public ActorReferenceType Actor {
            get {
                return this.actorField;
            }
            set {
                this.actorField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class PlanOfCareType : CCRCodedDataObjectType {
        
        /// <summary>
        /// Goals are themselves coded data objects, each written as a Goal element after the plan's
        /// inherited members.
        /// </summary>
        private System.Collections.Generic.List<GoalType> goalField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Goal")]
        public System.Collections.Generic.List<GoalType> Goal {
            get {
                return this.goalField;
            }
            set {
                this.goalField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class GoalType : CCRCodedDataObjectType {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class AuthorizationType : CCRCodedDataObjectType {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class ActorType {
        
        /// <summary>
        /// The actor's own ID. ActorID values in references are meant to match it, but nothing here
        /// links or checks them.
        /// </summary>
        private string actorObjectIDField;
        
        /// <remarks/>
        public string ActorObjectID {
            get {
                return this.actorObjectIDField;
            }
            set {
                this.actorObjectIDField = value;
            }
        }
        
        /// <summary>
        /// This single object field holds exactly one of Person, Organization or InformationSystem,
        /// and the element name is chosen from its runtime type. Assigning any other type makes
        /// serialization fail, and a null value writes none of the three elements.
        /// </summary>
        private object itemField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Person", typeof(ActorTypePerson))]
        [System.Xml.Serialization.XmlElementAttribute("Organization", typeof(ActorTypeOrganization))]
        [System.Xml.Serialization.XmlElementAttribute("InformationSystem", typeof(ActorTypeInformationSystem))]
        public object Item {
            // After reading, callers must test the runtime type, for example Item is
            // ActorTypePerson, before using it.
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <summary>
        /// Identifiers for this actor, each written as an IDs element.
        /// </summary>
        private System.Collections.Generic.List<IDType> iDsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IDs")]
        public System.Collections.Generic.List<IDType> IDs {
            get {
                return this.iDsField;
            }
            set {
                this.iDsField = value;
            }
        }
        
        /// <summary>
        /// Relations as coded descriptions, repeated as Relation elements.
        /// </summary>
        private System.Collections.Generic.List<CodedDescriptionType> relationField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Relation")]
        public System.Collections.Generic.List<CodedDescriptionType> Relation {
            get {
                return this.relationField;
            }
            set {
                this.relationField = value;
            }
        }
        
        /// <summary>
        /// Specialties as coded descriptions, repeated as Specialty elements.
        /// </summary>
        private System.Collections.Generic.List<CodedDescriptionType> specialtyField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Specialty")]
        public System.Collections.Generic.List<CodedDescriptionType> Specialty {
            get {
                return this.specialtyField;
            }
            set {
                this.specialtyField = value;
            }
        }
        
        /// <summary>
        /// Addresses are ActorTypeAddress entries, repeated as Address elements in list order.
        /// </summary>
        private System.Collections.Generic.List<ActorTypeAddress> addressField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Address")]
        public System.Collections.Generic.List<ActorTypeAddress> Address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
        
        /// <summary>
        /// Telephone, EMail and URL all use CommunicationType, a Value string with an optional
        /// coded Type.
        /// </summary>
        private System.Collections.Generic.List<CommunicationType> telephoneField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Telephone")]
        public System.Collections.Generic.List<CommunicationType> Telephone {
            get {
                return this.telephoneField;
            }
            set {
                this.telephoneField = value;
            }
        }
        
        /// <summary>
        /// Email entries are Value strings, and the format is not checked.
        /// </summary>
        private System.Collections.Generic.List<CommunicationType> eMailField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("EMail")]
        public System.Collections.Generic.List<CommunicationType> EMail {
            get {
                return this.eMailField;
            }
            set {
                this.eMailField = value;
            }
        }
        
        /// <summary>
        /// URL entries are plain text values in repeated URL elements.
        /// </summary>
        private System.Collections.Generic.List<CommunicationType> uRLField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("URL")]
        public System.Collections.Generic.List<CommunicationType> URL {
            get {
                return this.uRLField;
            }
            set {
                this.uRLField = value;
            }
        }
        
        /// <summary>
        /// The actor's status as a coded description, written after the communication lists.
        /// </summary>
        private CodedDescriptionType statusField;
        
        /// <remarks/>
        public CodedDescriptionType Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        /// <summary>
        /// Provenance for this actor, one Source element each, written last within Actor.
        /// </summary>
        private System.Collections.Generic.List<SourceType> sourceField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Source")]
        public System.Collections.Generic.List<SourceType> Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class ActorTypePerson {
        
        /// <summary>
        /// The structured name, holding birth, additional and current names plus a display name.
        /// </summary>
        private ActorTypePersonName nameField;
        
        /// <remarks/>
        public ActorTypePersonName Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <summary>
        /// The date of birth reuses DateTimeType, so it may be exact text, an age or an approximate
        /// description.
        /// </summary>
        private DateTimeType dateOfBirthField;
        
        /// <remarks/>
        public DateTimeType DateOfBirth {
            get {
                return this.dateOfBirthField;
            }
            set {
                this.dateOfBirthField = value;
            }
        }
        
        /// <summary>
        /// Gender as a coded description. No fixed value set is enforced here.
        /// </summary>
        private CodedDescriptionType genderField;
        
        /// <remarks/>
        public CodedDescriptionType Gender {
            get {
                return this.genderField;
            }
            set {
                this.genderField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class ActorTypePersonName {
        
        /// <summary>
        /// The birth name. It is independent of CurrentName, and both may be set.
        /// </summary>
        private PersonNameType birthNameField;
        
        /// <remarks/>
        public PersonNameType BirthName {
            get {
                return this.birthNameField;
            }
            set {
                this.birthNameField = value;
            }
        }
        
        /// <summary>
        /// Additional names, each a full PersonNameType, repeated as AdditionalName elements.
        /// </summary>
        private System.Collections.Generic.List<PersonNameType> additionalNameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AdditionalName")]
        public System.Collections.Generic.List<PersonNameType> AdditionalName {
            get {
                return this.additionalNameField;
            }
            set {
                this.additionalNameField = value;
            }
        }
        
        /// <summary>
        /// The current name, written after the additional names.
        /// </summary>
        private PersonNameType currentNameField;
        
        /// <remarks/>
        public PersonNameType CurrentName {
            get {
                return this.currentNameField;
            }
            set {
                this.currentNameField = value;
            }
        }
        
        /// <summary>
        /// A ready-made display string. It is not derived from the structured name parts, so it can
        /// differ from them.
        /// </summary>
        private string displayNameField;
        
        /// <remarks/>
        public string DisplayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class PersonNameType {
        
        /// <summary>
        /// Given names as a list, so several are kept in order as repeated Given elements.
        /// </summary>
        private System.Collections.Generic.List<string> givenField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Given")]
        public System.Collections.Generic.List<string> Given {
            get {
                return this.givenField;
            }
            set {
                this.givenField = value;
            }
        }
        
        /// <summary>
        /// Middle names as a list of strings, each written as a Middle element.
        /// </summary>
        private System.Collections.Generic.List<string> middleField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Middle")]
        public System.Collections.Generic.List<string> Middle {
            get {
                return this.middleField;
            }
            set {
                this.middleField = value;
            }
        }
        
        /// <summary>
        /// Family names as a list. Several entries are allowed and written in order.
        /// </summary>
        private System.Collections.Generic.List<string> familyField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Family")]
        public System.Collections.Generic.List<string> Family {
            get {
                return this.familyField;
            }
            set {
                this.familyField = value;
            }
        }
        
        /// <summary>
        /// Suffixes as plain strings in repeated Suffix elements.
        /// </summary>
        private System.Collections.Generic.List<string> suffixField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Suffix")]
        public System.Collections.Generic.List<string> Suffix {
            get {
                return this.suffixField;
            }
            set {
                this.suffixField = value;
            }
        }
        
        /// <summary>
        /// Titles as plain strings in repeated Title elements.
        /// </summary>
        private System.Collections.Generic.List<string> titleField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Title")]
        public System.Collections.Generic.List<string> Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        /// <summary>
        /// Nickname entries are typed as object, so each runtime type must be one XmlSerializer can
        /// handle. What comes back on read depends on the XML, so the entries are not guaranteed to
        /// be strings.
        /// </summary>
        private System.Collections.Generic.List<object> nickNameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NickName")]
        public System.Collections.Generic.List<object> NickName {
            get {
                return this.nickNameField;
            }
            set {
                this.nickNameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class ActorTypeOrganization {
        
        /// <summary>
        /// The organization's name as plain text, the only member of this type.
        /// </summary>
        private string nameField;
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class ActorTypeInformationSystem {
        
        /// <summary>
        /// The name of the information system as plain text.
        /// </summary>
        private string nameField;
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <summary>
        /// The system's type is a plain string here, not a coded description as on most other Type
        /// members.
        /// </summary>
        private string typeField;
        
        /// <remarks/>
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <summary>
        /// The system's version as text, written after Type.
        /// </summary>
        private string versionField;
        
        /// <remarks/>
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class ActorTypeAddress {
        
        /// <summary>
        /// The coded kind of address, written first inside Address.
        /// </summary>
        private CodedDescriptionType typeField;
        
        /// <remarks/>
        public CodedDescriptionType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <summary>
        /// Address lines are separate strings, and a null line is omitted from the output.
        /// </summary>
        private string line1Field;
        
        /// <remarks/>
        public string Line1 {
            get {
                return this.line1Field;
            }
            set {
                this.line1Field = value;
            }
        }
        
        /// <summary>
        /// The second address line, written after Line1 when set.
        /// </summary>
        private string line2Field;
        
        /// <remarks/>
        public string Line2 {
            get {
                return this.line2Field;
            }
            set {
                this.line2Field = value;
            }
        }
        
        /// <summary>
        /// City as plain text.
        /// </summary>
        private string cityField;
        
        /// <remarks/>
        public string City {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }
        
        /// <summary>
        /// County as plain text, written between City and State.
        /// </summary>
        private string countyField;
        
        /// <remarks/>
        public string County {
            get {
                return this.countyField;
            }
            set {
                this.countyField = value;
            }
        }
        
        /// <summary>
        /// State as plain text. No code list is applied.
        /// </summary>
        private string stateField;
        
        /// <remarks/>
        public string State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        /// <summary>
        /// Country as plain text.
        /// </summary>
        private string countryField;
        
        /// <remarks/>
        public string Country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
            }
        }
        
        /// <summary>
        /// The postal code is a string, so leading zeros and letters are kept exactly as given.
        /// </summary>
        private string postalCodeField;
        
        /// <remarks/>
        public string PostalCode {
            get {
                return this.postalCodeField;
            }
            set {
                this.postalCodeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class CommunicationType {
        
        /// <summary>
        /// The contact value itself, such as a number or an email address, as plain text with no
        /// format check.
        /// </summary>
        private string valueField;
        
        /// <remarks/>
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        /// <summary>
        /// A coded description of the contact kind, written after Value.
        /// </summary>
        private CodedDescriptionType typeField;
        
        /// <remarks/>
        public CodedDescriptionType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }
    
}
