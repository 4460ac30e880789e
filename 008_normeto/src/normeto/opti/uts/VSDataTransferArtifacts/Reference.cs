#pragma warning disable 1591

namespace normeto.opti.uts {
    
    
    /// <summary>
    /// Completion data for the source-concept code-relations request. The three attributes affect
    /// only tooling. GeneratedCodeAttribute names the "wsdl" tool as the producer,
    /// DebuggerStepThrough makes the debugger step over these members, and DesignerCategory "code"
    /// keeps the designer from opening the class as a component surface.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getSourceConceptCodeRelationsCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Holds the array exactly as handed to the constructor, with no copy made. Whoever built
        /// this object and still holds the array can change what Result later returns.
        /// </summary>
        private object[] results;

        /// <summary>
        /// Internal, so only code inside this assembly can create these completions. exception,
        /// cancelled and userState go straight to AsyncCompletedEventArgs, which exposes them as
        /// Error, Cancelled and UserState.
        /// </summary>
        internal getSourceConceptCodeRelationsCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public atomClusterRelationDTO[] Result {
            get {
                // Throws before any slot is read. If Error is set, it throws a
                // TargetInvocationException wrapping that error; otherwise, if Cancelled is true,
                // it throws InvalidOperationException. A handler that wants to avoid exceptions
                // has to test Error and Cancelled before touching Result.
                base.RaiseExceptionIfNecessary();
                // Slot 0 holds the reply. A null slot comes back as a null array rather than an
                // exception. A null results array gives NullReferenceException, an empty one gives
                // IndexOutOfRangeException, and an element of another type gives
                // InvalidCastException.
                return ((atomClusterRelationDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Delivers the content views a source concept belongs to, using the same check-then-cast
    /// pattern as the class above.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getSourceConceptContentViewMembershipsCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getSourceConceptContentViewMembershipsCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// An empty reply and a missing reply differ here. A zero-length contentViewDTO[] in slot 0
        /// comes back as an empty array, while a null slot comes back as null, so code that loops
        /// over Result has to handle both cases.
        /// </summary>
        public contentViewDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((contentViewDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion for the concept-to-concept relation request. Its Result type,
    /// atomClusterRelationDTO[], is the same as in the code-relations and descriptor-relations
    /// classes, so code that processes the returned relations can be shared across them.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getSourceConceptSourceConceptRelationsCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        /// <summary>
        /// The base constructor runs first, so Error, Cancelled and UserState are set before
        /// results is stored. A null results array is accepted here and fails only later, when
        /// Result is read.
        /// </summary>
        internal getSourceConceptSourceConceptRelationsCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public atomClusterRelationDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((atomClusterRelationDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion for the concept-to-descriptor relation request, with an atomClusterRelationDTO[]
    /// result like its neighbours.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getSourceConceptSourceDescriptorRelationsCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getSourceConceptSourceDescriptorRelationsCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public atomClusterRelationDTO[] Result {
            get {
                // Array covariance shapes this cast. An array whose runtime element type derives
                // from atomClusterRelationDTO passes, while a plain object[] fails with
                // InvalidCastException even if every element is an atomClusterRelationDTO.
                base.RaiseExceptionIfNecessary();
                return ((atomClusterRelationDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion for the subset-memberships request of a source concept, typed as subsetDTO[].
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getSourceConceptSubsetMembershipsCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getSourceConceptSubsetMembershipsCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            // The field belongs to each instance. The only state shared with the code that created
            // the object is the array reference itself.
            this.results = results;
        }
        
        public subsetDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((subsetDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Unlike the list operations around it, this class returns a single sourceAtomClusterDTO, so
    /// Result is one object or null rather than an array.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getSourceDescriptorCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getSourceDescriptorCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public sourceAtomClusterDTO Result {
            get {
                // Reading Result more than once repeats both the error check and the cast each
                // time. Nothing is cached beyond the stored array.
                base.RaiseExceptionIfNecessary();
                return ((sourceAtomClusterDTO)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Result here is atomRelationDTO[], not the atomClusterRelationDTO[] used by the descriptor
    /// code-relations class below, so the arrays from the two operations are not interchangeable.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getSourceDescriptorAtomRelationsCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        /// <summary>
        /// userState is whatever object the caller supplied when starting the call, and it comes
        /// back unchanged through UserState. That is what lets one handler tell several outstanding
        /// requests apart.
        /// </summary>
        internal getSourceDescriptorAtomRelationsCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public atomRelationDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((atomRelationDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion for the descriptor-atoms request, typed atomDTO[] like the term-string atoms
    /// class further down.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getSourceDescriptorAtomsCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getSourceDescriptorAtomsCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public atomDTO[] Result {
            get {
                // Suppose the call succeeded and results is { new atomDTO[2] }: Result returns
                // that same two-element array. If Error is set instead, the same read throws
                // before results is touched at all.
                base.RaiseExceptionIfNecessary();
                return ((atomDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Descriptor attributes arrive as attributeDTO[], the element type also used by the subset,
    /// subset-member and atom attribute classes below.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getSourceDescriptorAttributesCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getSourceDescriptorAttributesCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public attributeDTO[] Result {
            get {
                // With Cancelled true and Error null, this line throws InvalidOperationException,
                // so a cancelled request exposes no data through Result.
                base.RaiseExceptionIfNecessary();
                return ((attributeDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion for the descriptor-to-code relations request.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getSourceDescriptorCodeRelationsCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        /// <summary>
        /// This class reads only slot 0; any further elements in results are ignored.
        /// </summary>
        internal getSourceDescriptorCodeRelationsCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public atomClusterRelationDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((atomClusterRelationDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Descriptor-to-concept relations, the reverse direction of the concept-to-descriptor class
    /// above, with the same Result type.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getSourceDescriptorSourceConceptRelationsCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getSourceDescriptorSourceConceptRelationsCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Result is get-only, so a handler cannot replace the reply. It can still change elements
        /// of the returned array in place, and later reads of Result see those changes because the
        /// same array is returned each time.
        /// </summary>
        public atomClusterRelationDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((atomClusterRelationDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion for the descriptor-to-descriptor relations request.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getSourceDescriptorSourceDescriptorRelationsCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Because the array is private, outside code reaches reply data only through Result, and
        /// therefore only after its error check.
        /// </summary>
        private object[] results;

        internal getSourceDescriptorSourceDescriptorRelationsCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public atomClusterRelationDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((atomClusterRelationDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion for fetching one term string; Result is a single termStringDTO, or null if slot 0
    /// is null.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getTermStringCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getTermStringCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public termStringDTO Result {
            get {
                // The error check comes first, so a failed call surfaces as an exception instead
                // of as whatever slot 0 happens to hold.
                base.RaiseExceptionIfNecessary();
                return ((termStringDTO)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Atoms of a term string, returned as atomDTO[].
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getTermStringAtomsCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getTermStringAtomsCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// A caller that reads Result inside the completion handler without checking Error gets the
        /// TargetInvocationException thrown in that handler.
        /// </summary>
        public atomDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((atomDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Plural counterpart of the single term-string class. Result is termStringDTO[], and a reply
    /// with nothing in it may be either a zero-length array or null, depending on what the
    /// constructor received.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getTermStringsCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getTermStringsCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public termStringDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((termStringDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion for the subset-attributes request, typed attributeDTO[].
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getSubsetAttributesCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getSubsetAttributesCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public attributeDTO[] Result {
            get {
                // Suppose results is { null }: this check passes on a successful call, and the
                // cast on the next line returns null without an exception, because casting null to
                // an array type succeeds.
                base.RaiseExceptionIfNecessary();
                return ((attributeDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Attributes of a subset member, in the same attributeDTO[] shape as the subset-level class
    /// above.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getSubsetMemberAttributesCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        /// <summary>
        /// Arguments are stored without validation, so both an error and the cancelled flag may be
        /// set. In that case Result reports the error rather than the cancellation, because the
        /// base check tests Error before Cancelled.
        /// </summary>
        internal getSubsetMemberAttributesCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public attributeDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((attributeDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// List of subsets as subsetDTO[]; compare the single subsetDTO returned by the get-subset
    /// class further down.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getSubsetsCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getSubsetsCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public subsetDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((subsetDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion for listing content views, typed contentViewDTO[].
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getContentViewsCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getContentViewsCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public contentViewDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((contentViewDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// One content view. Result is a single contentViewDTO rather than the array returned by the
    /// list class just above.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getContentViewCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getContentViewCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public contentViewDTO Result {
            get {
                // If the call failed with exception E, reading Result throws a
                // TargetInvocationException whose InnerException is E. E itself is also available
                // directly through Error without any throw.
                base.RaiseExceptionIfNecessary();
                return ((contentViewDTO)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Source-concept members of a content view, typed sourceConceptContentViewMemberDTO[].
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getContentViewSourceConceptMembersCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getContentViewSourceConceptMembersCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public sourceConceptContentViewMemberDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((sourceConceptContentViewMemberDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Atom members of a content view, typed atomContentViewMemberDTO[].
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getContentViewAtomMembersCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getContentViewAtomMembersCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public atomContentViewMemberDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((atomContentViewMemberDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Relation members of a content view, typed relationContentViewMemberDTO[].
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getContentViewRelationMembersCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getContentViewRelationMembersCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public relationContentViewMemberDTO[] Result {
            get {
                // If slot 0 holds the array type of one of the sibling member classes, for example
                // atomContentViewMemberDTO[], the cast on the next line throws
                // InvalidCastException.
                base.RaiseExceptionIfNecessary();
                return ((relationContentViewMemberDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Concept members of a content view, typed conceptContentViewMemberDTO[].
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getContentViewConceptMembersCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getContentViewConceptMembersCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public conceptContentViewMemberDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((conceptContentViewMemberDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Content views a concept belongs to. This is the concept-side counterpart of the
    /// source-concept memberships class near the top and shares its contentViewDTO[] result.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getConceptContentViewMembershipsCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getConceptContentViewMembershipsCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public contentViewDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((contentViewDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Source-concept members of a subset, typed sourceConceptSubsetMemberDTO[].
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getSubsetSourceConceptMembersCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getSubsetSourceConceptMembersCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public sourceConceptSubsetMemberDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((sourceConceptSubsetMemberDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion for fetching one subset; Result is a single subsetDTO.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getSubsetCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getSubsetCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public subsetDTO Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((subsetDTO)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Atom members of a subset, typed atomSubsetMemberDTO[].
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getSubsetAtomMembersCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getSubsetAtomMembersCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public atomSubsetMemberDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((atomSubsetMemberDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Relation members of a subset, typed relationSubsetMemberDTO[].
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getSubsetRelationMembersCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getSubsetRelationMembersCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public relationSubsetMemberDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((relationSubsetMemberDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// The reply of getVSSources comes back as plain strings rather than as a DTO array.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getVSSourcesCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getVSSourcesCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                // The runtime array type must really be string[]. A slot holding an object[]
                // filled with strings still fails this cast with InvalidCastException.
                return ((string[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// First of the resolveVSDetailed classes. Each of the five returns sourceAtomClusterDTO[],
    /// while the resolveVS classes without Detailed return vsCodeDTO[], apart from the hierarchical
    /// one.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class resolveVSDetailedAttributeDefinitionEntryCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal resolveVSDetailedAttributeDefinitionEntryCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public sourceAtomClusterDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((sourceAtomClusterDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Detailed resolution of a complete-source definition entry, typed sourceAtomClusterDTO[].
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class resolveVSDetailedCompleteSourceDefinitionEntryCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal resolveVSDetailedCompleteSourceDefinitionEntryCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public sourceAtomClusterDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((sourceAtomClusterDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Detailed resolution of a complete-value-set definition entry, with the same result type as
    /// the other detailed classes.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class resolveVSDetailedCompleteValueSetDefinitionEntryCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal resolveVSDetailedCompleteValueSetDefinitionEntryCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public sourceAtomClusterDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((sourceAtomClusterDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Detailed resolution of an explicit-list definition entry.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class resolveVSDetailedExplicitListDefinitionEntryCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal resolveVSDetailedExplicitListDefinitionEntryCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public sourceAtomClusterDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((sourceAtomClusterDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Detailed resolution of a relation definition entry, the last of the sourceAtomClusterDTO[]
    /// group.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class resolveVSDetailedRelationDefinitionEntryCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal resolveVSDetailedRelationDefinitionEntryCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public sourceAtomClusterDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((sourceAtomClusterDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// resolveVS attribute definition entry. This starts the group that returns vsCodeDTO[], so a
    /// handler written for the detailed variant cannot take this Result without conversion.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class resolveVSAttributeDefinitionEntryCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal resolveVSAttributeDefinitionEntryCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public vsCodeDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((vsCodeDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Non-detailed counterpart of the complete-source entry resolution.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class resolveVSCompleteSourceDefinitionEntryCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal resolveVSCompleteSourceDefinitionEntryCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public vsCodeDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((vsCodeDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Non-detailed counterpart of the complete-value-set entry resolution.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class resolveVSCompleteValueSetDefinitionEntryCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal resolveVSCompleteValueSetDefinitionEntryCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public vsCodeDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((vsCodeDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Non-detailed counterpart of the explicit-list entry resolution.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class resolveVSExplicitListDefinitionEntryCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal resolveVSExplicitListDefinitionEntryCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public vsCodeDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((vsCodeDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Non-detailed counterpart of the relation entry resolution.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class resolveVSRelationDefinitionEntryCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal resolveVSRelationDefinitionEntryCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public vsCodeDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((vsCodeDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Resolves a whole value set definition rather than one entry, yet uses the same vsCodeDTO[]
    /// result type as the entry-level classes above.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class resolveValueSetDefinitionCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal resolveValueSetDefinitionCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public vsCodeDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((vsCodeDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Hierarchical entry resolution returns vsCodeDetailedDTO[], a type distinct from both
    /// vsCodeDTO and sourceAtomClusterDTO.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class resolveVSHierarchicalValueSetDefinitionEntryCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal resolveVSHierarchicalValueSetDefinitionEntryCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public vsCodeDetailedDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((vsCodeDetailedDTO[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion for the new-concepts request, typed conceptDTO[].
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getNewConceptsCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getNewConceptsCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public conceptDTO[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((conceptDTO[])(this.results[0]));
            }
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getNewConceptsCountCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getNewConceptsCountCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// The @ prefix lets the C# keyword return serve as a property name. Unboxing needs a boxed
        /// int exactly, so a boxed long throws InvalidCastException and a null slot throws
        /// NullReferenceException instead of giving 0.
        /// </summary>
        public int @return {
            get {
                base.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
        
        public bool returnSpecified {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[1]));
            }
        }
    }

    /// <summary>
    /// Completion for fetching one atom; Result is a single atomDTO.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getAtomCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getAtomCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public atomDTO Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((atomDTO)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Atom attributes, typed attributeDTO[] like the descriptor and subset attribute classes.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getAtomAttributesCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getAtomAttributesCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public attributeDTO[] Result {
            get {
                // As in every class above, this check runs before the cast, so a failed
                // atom-attributes call never reaches the array.
                base.RaiseExceptionIfNecessary();
                return ((attributeDTO[])(this.results[0]));
            }
        }
    }
}

#pragma warning restore 1591
