namespace CCR {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:astm-org:CCR")]
    public partial class ReactionIntervention {
        
        private string cCRDataObjectIDField;
        
        private System.Collections.Generic.List<DateTimeType> dateTimeField;
        
        private CodedDescriptionType typeField;
        
        private CodedDescriptionType descriptionField;
        
        private CodedDescriptionType statusField;
        
        private System.Collections.Generic.List<SourceType> sourceField;
        
        private System.Collections.Generic.List<InternalCCRLink> internalCCRLinkField;
        
        private System.Collections.Generic.List<string> referenceIDField;
        
        private System.Collections.Generic.List<string> commentIDField;
        
        private System.Collections.Generic.List<IDTypeSignature> signatureField;
        
        private System.Collections.Generic.List<ProcedureType> proceduresField;
        
        private System.Collections.Generic.List<StructuredProductType> productsField;
        
        private System.Collections.Generic.List<StructuredProductType> medicationsField;
        
        private System.Collections.Generic.List<StructuredProductType> immunizationsField;
        
        private System.Collections.Generic.List<EncounterType> servicesField;
        
        private System.Collections.Generic.List<EncounterType> encountersField;

        /// <remarks/>
        public string CCRDataObjectID {
            get {
                return this.cCRDataObjectIDField;
            }
            set {
                this.cCRDataObjectIDField = value;
            }
        }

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

        /// <remarks/>
        public CodedDescriptionType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        /// <remarks/>
        public CodedDescriptionType Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }

        /// <remarks/>
        public CodedDescriptionType Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }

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

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Service", IsNullable=false)]
        public System.Collections.Generic.List<EncounterType> Services {
            get {
                return this.servicesField;
            }
            set {
                this.servicesField = value;
            }
        }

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
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GoalType))]
    public partial class EncounterType : CCRCodedDataObjectType {
        
        private System.Collections.Generic.List<Location> locationsField;
        
        private System.Collections.Generic.List<ActorReferenceType> practitionersField;
        
        private System.Collections.Generic.List<FrequencyType> frequencyField;
        
        private System.Collections.Generic.List<IntervalType> intervalField;
        
        private System.Collections.Generic.List<DurationType> durationField;
        
        private System.Collections.Generic.List<IndicationType> indicationsField;
        
        private System.Collections.Generic.List<CodedDescriptionType> instructionsField;
        
        private CCRCodedDataObjectType consentField;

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

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Instruction", IsNullable=false)]
        public System.Collections.Generic.List<CodedDescriptionType> Instructions {
            get {
                return this.instructionsField;
            }
            set {
                this.instructionsField = value;
            }
        }

        /// <remarks/>
        public CCRCodedDataObjectType Consent {
            get {
                return this.consentField;
            }
            set {
                this.consentField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class OrderRxHistoryType : CCRCodedDataObjectType {
        
        private CodedDescriptionType fulfillmentMethodField;
        
        private ActorReferenceType providerField;
        
        private ActorReferenceType locationField;
        
        private System.Collections.Generic.List<Reaction> reactionField;
        
        private CodedDescriptionType productNameField;
        
        private string brandNameField;
        
        private ActorReferenceType manufacturerField;
        
        private System.Collections.Generic.List<MeasureType> strengthField;
        
        private System.Collections.Generic.List<CodedDescriptionType> formField;
        
        private System.Collections.Generic.List<MeasureType> concentrationField;
        
        private System.Collections.Generic.List<MeasureType> quantityField;
        
        private System.Collections.Generic.List<InstructionType> labelInstructionsField;
        
        private string seriesNumberField;

        /// <remarks/>
        public CodedDescriptionType FulfillmentMethod {
            get {
                return this.fulfillmentMethodField;
            }
            set {
                this.fulfillmentMethodField = value;
            }
        }

        /// <remarks/>
        public ActorReferenceType Provider {
            get {
                return this.providerField;
            }
            set {
                this.providerField = value;
            }
        }

        /// <remarks/>
        public ActorReferenceType Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Reaction")]
        public System.Collections.Generic.List<Reaction> Reaction {
            get {
                return this.reactionField;
            }
            set {
                this.reactionField = value;
            }
        }

        /// <remarks/>
        public CodedDescriptionType ProductName {
            get {
                return this.productNameField;
            }
            set {
                this.productNameField = value;
            }
        }

        /// <remarks/>
        public string BrandName {
            get {
                return this.brandNameField;
            }
            set {
                this.brandNameField = value;
            }
        }

        /// <remarks/>
        public ActorReferenceType Manufacturer {
            get {
                return this.manufacturerField;
            }
            set {
                this.manufacturerField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Strength")]
        public System.Collections.Generic.List<MeasureType> Strength {
            get {
                return this.strengthField;
            }
            set {
                this.strengthField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Form")]
        public System.Collections.Generic.List<CodedDescriptionType> Form {
            get {
                return this.formField;
            }
            set {
                this.formField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Concentration")]
        public System.Collections.Generic.List<MeasureType> Concentration {
            get {
                return this.concentrationField;
            }
            set {
                this.concentrationField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Quantity")]
        public System.Collections.Generic.List<MeasureType> Quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("LabelInstructions")]
        public System.Collections.Generic.List<InstructionType> LabelInstructions {
            get {
                return this.labelInstructionsField;
            }
            set {
                this.labelInstructionsField = value;
            }
        }

        /// <remarks/>
        public string SeriesNumber {
            get {
                return this.seriesNumberField;
            }
            set {
                this.seriesNumberField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class MethodType : CodedDescriptionType {
        
        private string methodSequencePositionField;
        
        private CodedDescriptionType multipleMethodModifierField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string MethodSequencePosition {
            get {
                return this.methodSequencePositionField;
            }
            set {
                this.methodSequencePositionField = value;
            }
        }

        /// <remarks/>
        public CodedDescriptionType MultipleMethodModifier {
            get {
                return this.multipleMethodModifierField;
            }
            set {
                this.multipleMethodModifierField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class PositionType : CodedDescriptionType {
        
        private string positionSequencePositionField;
        
        private CodedDescriptionType multiplePositionModifierField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string PositionSequencePosition {
            get {
                return this.positionSequencePositionField;
            }
            set {
                this.positionSequencePositionField = value;
            }
        }

        /// <remarks/>
        public CodedDescriptionType MultiplePositionModifier {
            get {
                return this.multiplePositionModifierField;
            }
            set {
                this.multiplePositionModifierField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class FunctionType : CCRCodedDataObjectType {
        
        private System.Collections.Generic.List<ProblemType> problemField;
        
        private System.Collections.Generic.List<ResultType> testField;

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

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Test")]
        public System.Collections.Generic.List<ResultType> Test {
            get {
                return this.testField;
            }
            set {
                this.testField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class ResultType : CCRCodedDataObjectType {
        
        private System.Collections.Generic.List<ProcedureType> procedureField;
        
        private CodedDescriptionType substanceField;
        
        private System.Collections.Generic.List<TestType> testField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Procedure")]
        public System.Collections.Generic.List<ProcedureType> Procedure {
            get {
                return this.procedureField;
            }
            set {
                this.procedureField = value;
            }
        }

        /// <remarks/>
        public CodedDescriptionType Substance {
            get {
                return this.substanceField;
            }
            set {
                this.substanceField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Test")]
        public System.Collections.Generic.List<TestType> Test {
            get {
                return this.testField;
            }
            set {
                this.testField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class TestType : CCRCodedDataObjectType {
        
        private System.Collections.Generic.List<CodedDescriptionType> methodField;
        
        private System.Collections.Generic.List<Agent> agentField;
        
        private TestResultType testResultField;
        
        private System.Collections.Generic.List<NormalType> normalResultField;
        
        private System.Collections.Generic.List<CodedDescriptionType> flagField;
        
        private CodedDescriptionType confidenceValueField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Method")]
        public System.Collections.Generic.List<CodedDescriptionType> Method {
            get {
                return this.methodField;
            }
            set {
                this.methodField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Agent")]
        public System.Collections.Generic.List<Agent> Agent {
            get {
                return this.agentField;
            }
            set {
                this.agentField = value;
            }
        }

        /// <remarks/>
        public TestResultType TestResult {
            get {
                return this.testResultField;
            }
            set {
                this.testResultField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Normal", IsNullable=false)]
        public System.Collections.Generic.List<NormalType> NormalResult {
            get {
                return this.normalResultField;
            }
            set {
                this.normalResultField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Flag")]
        public System.Collections.Generic.List<CodedDescriptionType> Flag {
            get {
                return this.flagField;
            }
            set {
                this.flagField = value;
            }
        }

        /// <remarks/>
        public CodedDescriptionType ConfidenceValue {
            get {
                return this.confidenceValueField;
            }
            set {
                this.confidenceValueField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:astm-org:CCR")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:astm-org:CCR", IsNullable=false)]
    public partial class Agent {
        
        private System.Collections.Generic.List<StructuredProductType> productsField;
        
        private System.Collections.Generic.List<CCRCodedDataObjectType> environmentalAgentsField;
        
        private System.Collections.Generic.List<ProblemType> problemsField;
        
        private System.Collections.Generic.List<ProcedureType> proceduresField;
        
        private System.Collections.Generic.List<ResultType> resultsField;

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

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("EnvironmentalAgent", IsNullable=false)]
        public System.Collections.Generic.List<CCRCodedDataObjectType> EnvironmentalAgents {
            get {
                return this.environmentalAgentsField;
            }
            set {
                this.environmentalAgentsField = value;
            }
        }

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
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class TestResultType {
        
        private string valueField;
        
        private RateTypeUnits unitsField;
        
        private System.Collections.Generic.List<CodeType> codeField;
        
        private System.Collections.Generic.List<CodedDescriptionType> descriptionField;
        
        private string resultSequencePositionField;
        
        private CodedDescriptionType variableResultModifierField;

        /// <remarks/>
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }

        /// <remarks/>
        public RateTypeUnits Units {
            get {
                return this.unitsField;
            }
            set {
                this.unitsField = value;
            }
        }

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

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string ResultSequencePosition {
            get {
                return this.resultSequencePositionField;
            }
            set {
                this.resultSequencePositionField = value;
            }
        }

        /// <remarks/>
        public CodedDescriptionType VariableResultModifier {
            get {
                return this.variableResultModifierField;
            }
            set {
                this.variableResultModifierField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class NormalType {
        
        private CodedDescriptionType descriptionField;
        
        private CodedDescriptionType typeField;
        
        private string valueField;
        
        private RateTypeUnits unitsField;
        
        private System.Collections.Generic.List<CodeType> codeField;
        
        private string valueSequencePositionField;
        
        private CodedDescriptionType variableNormalModifierField;
        
        private System.Collections.Generic.List<SourceType> sourceField;
        
        private System.Collections.Generic.List<InternalCCRLink> internalCCRLinkField;
        
        private System.Collections.Generic.List<string> referenceIDField;
        
        private System.Collections.Generic.List<string> commentIDField;
        
        private System.Collections.Generic.List<IDTypeSignature> signatureField;

        /// <remarks/>
        public CodedDescriptionType Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }

        /// <remarks/>
        public CodedDescriptionType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        /// <remarks/>
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }

        /// <remarks/>
        public RateTypeUnits Units {
            get {
                return this.unitsField;
            }
            set {
                this.unitsField = value;
            }
        }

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

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string ValueSequencePosition {
            get {
                return this.valueSequencePositionField;
            }
            set {
                this.valueSequencePositionField = value;
            }
        }

        /// <remarks/>
        public CodedDescriptionType VariableNormalModifier {
            get {
                return this.variableNormalModifierField;
            }
            set {
                this.variableNormalModifierField = value;
            }
        }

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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class FamilyHistoryType : CCRCodedDataObjectType {
        
        private System.Collections.Generic.List<FamilyHistoryTypeFamilyMember> familyMemberField;
        
        private System.Collections.Generic.List<FamilyHistoryTypeProblem> problemField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FamilyMember")]
        public System.Collections.Generic.List<FamilyHistoryTypeFamilyMember> FamilyMember {
            get {
                return this.familyMemberField;
            }
            set {
                this.familyMemberField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Problem")]
        public System.Collections.Generic.List<FamilyHistoryTypeProblem> Problem {
            get {
                return this.problemField;
            }
            set {
                this.problemField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:astm-org:CCR")]
    public partial class FamilyHistoryTypeFamilyMember : ActorReferenceType {
        
        private CurrentHealthStatusType healthStatusField;
        
        private System.Collections.Generic.List<SourceType> sourceField;
        
        private System.Collections.Generic.List<InternalCCRLink> internalCCRLinkField;
        
        private System.Collections.Generic.List<string> referenceIDField;
        
        private System.Collections.Generic.List<string> commentIDField;
        
        private System.Collections.Generic.List<IDTypeSignature> signatureField;

        /// <remarks/>
        public CurrentHealthStatusType HealthStatus {
            get {
                return this.healthStatusField;
            }
            set {
                this.healthStatusField = value;
            }
        }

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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:astm-org:CCR")]
    public partial class FamilyHistoryTypeProblem {
        
        private CodedDescriptionType typeField;
        
        private CodedDescriptionType descriptionField;
        
        private EpisodesType episodesField;
        
        private System.Collections.Generic.List<SourceType> sourceField;
        
        private System.Collections.Generic.List<InternalCCRLink> internalCCRLinkField;
        
        private System.Collections.Generic.List<string> referenceIDField;
        
        private System.Collections.Generic.List<string> commentIDField;
        
        private System.Collections.Generic.List<IDTypeSignature> signatureField;

        /// <remarks/>
        public CodedDescriptionType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        /// <remarks/>
        public CodedDescriptionType Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }

        /// <remarks/>
        public EpisodesType Episodes {
            get {
                return this.episodesField;
            }
            set {
                this.episodesField = value;
            }
        }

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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PlanOfCareType))]
    public partial class InterventionType : CCRCodedDataObjectType {
        
        private System.Collections.Generic.List<ProcedureType> proceduresField;
        
        private System.Collections.Generic.List<StructuredProductType> productsField;
        
        private System.Collections.Generic.List<StructuredProductType> medicationsField;
        
        private System.Collections.Generic.List<StructuredProductType> immunizationsField;
        
        private System.Collections.Generic.List<EncounterType> servicesField;
        
        private System.Collections.Generic.List<EncounterType> encountersField;
        
        private System.Collections.Generic.List<AuthorizationType> authorizatonsField;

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

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Service", IsNullable=false)]
        public System.Collections.Generic.List<EncounterType> Services {
            get {
                return this.servicesField;
            }
            set {
                this.servicesField = value;
            }
        }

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

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Authorization", IsNullable=false)]
        public System.Collections.Generic.List<AuthorizationType> Authorizatons {
            get {
                return this.authorizatonsField;
            }
            set {
                this.authorizatonsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:astm-org:CCR")]
    public partial class AlertType : CCRCodedDataObjectType {
        
        private System.Collections.Generic.List<Agent> agentField;
        
        private System.Collections.Generic.List<Reaction> reactionField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Agent")]
        public System.Collections.Generic.List<Agent> Agent {
            get {
                return this.agentField;
            }
            set {
                this.agentField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Reaction")]
        public System.Collections.Generic.List<Reaction> Reaction {
            get {
                return this.reactionField;
            }
            set {
                this.reactionField = value;
            }
        }
    }
}
