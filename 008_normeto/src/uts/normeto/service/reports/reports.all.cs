namespace normeto.opti.uts {
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    [GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class getConceptDefinitionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getConceptDefinitionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public conceptDefinitionDTO[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((conceptDefinitionDTO[])(this.results[0]));
            }
        }
    }
    
    [GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class getAtomDefinitionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getAtomDefinitionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public definitionDTO[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((definitionDTO[])(this.results[0]));
            }
        }
    }
    
    [GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class getCodeDefinitionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getCodeDefinitionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public definitionDTO[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((definitionDTO[])(this.results[0]));
            }
        }
    }
    
    [GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class getSourceConceptDefinitionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getSourceConceptDefinitionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public definitionDTO[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((definitionDTO[])(this.results[0]));
            }
        }
    }
    
    [GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class getSourceDescriptorDefinitionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getSourceDescriptorDefinitionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public definitionDTO[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((definitionDTO[])(this.results[0]));
            }
        }
    }
    
    [GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class getDefinitionAttributesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getDefinitionAttributesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public attributeDTO[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((attributeDTO[])(this.results[0]));
            }
        }
    }
    
    [GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class getAtomCodeRelationsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getAtomCodeRelationsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public atomClusterRelationDTO[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((atomClusterRelationDTO[])(this.results[0]));
            }
        }
    }
    
    [GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class getAtomConceptRelationsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getAtomConceptRelationsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public atomClusterRelationDTO[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((atomClusterRelationDTO[])(this.results[0]));
            }
        }
    }
    
    [GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class getAtomContentViewMembershipsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getAtomContentViewMembershipsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public contentViewDTO[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((contentViewDTO[])(this.results[0]));
            }
        }
    }
    
    [GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class getAtomCooccurrencesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getAtomCooccurrencesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public atomCooccurrenceDTO[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((atomCooccurrenceDTO[])(this.results[0]));
            }
        }
    }
    
    [GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class getCooccurrenceSubheadingFrequenciesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getCooccurrenceSubheadingFrequenciesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public subheadingFrequencyDTO[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((subheadingFrequencyDTO[])(this.results[0]));
            }
        }
    }
    
    [GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class getAtomAtomRelationsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getAtomAtomRelationsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public atomRelationDTO[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((atomRelationDTO[])(this.results[0]));
            }
        }
    }
    
    [GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class getAtomSourceConceptRelationsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getAtomSourceConceptRelationsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public atomClusterRelationDTO[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((atomClusterRelationDTO[])(this.results[0]));
            }
        }
    }
    
    [GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class getAtomSourceDescriptorRelationsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getAtomSourceDescriptorRelationsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public atomClusterRelationDTO[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((atomClusterRelationDTO[])(this.results[0]));
            }
        }
    }
    
    [GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class getAtomSubsetMembershipsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getAtomSubsetMembershipsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public subsetDTO[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((subsetDTO[])(this.results[0]));
            }
        }
    }
    
    [GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class getAtomTreePositionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getAtomTreePositionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public atomTreePositionDTO[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((atomTreePositionDTO[])(this.results[0]));
            }
        }
    }
    
    [GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class getCodeTreePositionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getCodeTreePositionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public sourceAtomClusterTreePositionDTO[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((sourceAtomClusterTreePositionDTO[])(this.results[0]));
            }
        }
    }
    
    [GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class getSourceConceptTreePositionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getSourceConceptTreePositionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public sourceAtomClusterTreePositionDTO[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((sourceAtomClusterTreePositionDTO[])(this.results[0]));
            }
        }
    }
    
    [GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class getSourceDescriptorTreePositionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getSourceDescriptorTreePositionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public sourceAtomClusterTreePositionDTO[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((sourceAtomClusterTreePositionDTO[])(this.results[0]));
            }
        }
    }
    
    [GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class getAtomTreePositionPathsToRootCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getAtomTreePositionPathsToRootCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public atomTreePositionPathDTO[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((atomTreePositionPathDTO[])(this.results[0]));
            }
        }
    }
    
    [GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class getCodeTreePositionPathsToRootCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getCodeTreePositionPathsToRootCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public sourceAtomClusterTreePositionPathDTO[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((sourceAtomClusterTreePositionPathDTO[])(this.results[0]));
            }
        }
    }
    
    [GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class getMappingsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getMappingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public mappingDTO[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((mappingDTO[])(this.results[0]));
            }
        }
    }
}
