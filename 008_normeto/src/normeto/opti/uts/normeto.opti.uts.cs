/*
 * Provides a SOAP client whose methods each call one remote lookup operation for a source concept
 * or a source descriptor, identified by the ticket, version, id and rootSourceAbbreviation
 * strings; all but getSourceDescriptor also send a psf object. Every operation comes in three
 * forms built on the SoapHttpClientProtocol base class: a blocking call through Invoke, a
 * Begin/End pair through BeginInvoke and EndInvoke, and an event-based Async method through
 * InvokeAsync. In each form the arguments travel as an object array in signature order, and the
 * reply comes back as an object array whose first slot holds the result, cast to that operation's
 * DTO type. The event-based form keeps one callback delegate per operation in a field, created on
 * first use, which routes completion through a private handler into that operation's Completed
 * event.
 */
namespace normeto.opti.uts {
    using System.Xml.Serialization;

    public partial class UtsWsContentControllerImplService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Document/literal with wrapped parameters: the five arguments are written as child
        /// elements of one wrapper element named after the method, in the request namespace, and
        /// with Unqualified form those child elements carry no namespace. Changing the namespace
        /// strings, the form or the parameter style changes the XML on the wire, and the reply is
        /// read with the same settings, so both sides must agree.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public atomDTO[] getSourceConceptAtoms([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string sourceConceptId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Invoke looks up this method's SOAP settings by the name string, so the string must
            // equal the C# method name exactly; renaming one without the other makes the call fail
            // at run time. The array is read by position against the parameters above, so swapping
            // two entries sends each value under the wrong element name. The call blocks until the
            // reply arrives, and a SOAP fault from the service surfaces here as an exception.
            object[] results = this.Invoke("getSourceConceptAtoms", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation,
                        psf});
            // The wrapped reply has a single return element, so results holds one slot and index 0
            // is the atom array. If that slot is null the cast still succeeds and the caller
            // receives null rather than an empty array, so callers should check before iterating.
            return ((atomDTO[])(results[0]));
        }
        
        /// <summary>
        /// Starts the same request without blocking the calling thread and returns at once. When
        /// the reply is in, callback runs if one was given, and asyncState comes back as the
        /// AsyncState of the returned IAsyncResult; that IAsyncResult must later be passed to
        /// EndgetSourceConceptAtoms to obtain the result.
        /// </summary>
        public System.IAsyncResult BegingetSourceConceptAtoms(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, psf psf, System.AsyncCallback callback, object asyncState) {
            // The operation name and argument order follow the same rule as in the blocking call,
            // since the same SOAP settings are looked up by this name.
            return this.BeginInvoke("getSourceConceptAtoms", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation,
                        psf}, callback, asyncState);
        }
        
        public atomDTO[] EndgetSourceConceptAtoms(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the request is still running, then either returns the reply
            // values or rethrows the error the request met, so failures on the Begin path appear
            // at this call and not at BegingetSourceConceptAtoms.
            object[] results = this.EndInvoke(asyncResult);
            // Unpacked exactly as in the blocking call, so keep the two casts in step if the
            // return type ever changes.
            return ((atomDTO[])(results[0]));
        }
        
        public void getSourceConceptAtomsAsync(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, psf psf) {
            // Passing null as userState means the completion event reports a null UserState, so
            // callers that run several of these requests at once and need to tell them apart
            // should call the overload that takes userState.
            this.getSourceConceptAtomsAsync(ticket, version, sourceConceptId, rootSourceAbbreviation, psf, null);
        }
        
        public void getSourceConceptAtomsAsync(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, psf psf, object userState) {
            // The delegate is built only on the first event-based call and kept in this field, so
            // every later call reuses one instance bound to
            // OngetSourceConceptAtomsOperationCompleted.
            if ((this.getSourceConceptAtomsOperationCompleted == null)) {
                this.getSourceConceptAtomsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceConceptAtomsOperationCompleted);
            }
            // InvokeAsync returns at once; when the request ends, the base class posts the stored
            // delegate through the synchronization context captured at this call, so the handler
            // and the Completed event run on that context, for example the UI thread in a forms
            // application, rather than on a worker thread.
            this.InvokeAsync("getSourceConceptAtoms", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation,
                        psf}, this.getSourceConceptAtomsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs once per finished event-based request and turns the general completion data into
        /// the operation-specific event arguments.
        /// </summary>
        private void OngetSourceConceptAtomsOperationCompleted(object arg) {
            // With no subscriber to getSourceConceptAtomsCompleted the outcome is dropped,
            // including any Error, and nothing is thrown, so failures of event-based calls go
            // unseen unless a handler is attached before the call finishes.
            if ((this.getSourceConceptAtomsCompleted != null)) {
                // The cast holds because InvokeAsync posts an InvokeCompletedEventArgs to the
                // delegate it was given.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are passed on unchanged; when Error is
                // set or Cancelled is true, the reply values carried in Results are not a usable
                // answer.
                this.getSourceConceptAtomsCompleted(this, new getSourceConceptAtomsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Same binding settings as the atoms operation; only the wrapper element name differs,
        /// since it is taken from the method name getSourceConceptAttributes.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public attributeDTO[] getSourceConceptAttributes([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string sourceConceptId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // The string names this method, so the SOAP settings above are the ones used; the five
            // values are serialized in this order under their parameter names.
            object[] results = this.Invoke("getSourceConceptAttributes", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation,
                        psf});
            // Slot 0 holds the attribute array from the single return element; a null slot comes
            // back to the caller as null.
            return ((attributeDTO[])(results[0]));
        }
        
        /// <summary>
        /// Non-blocking start of the attributes request; the returned IAsyncResult must go to
        /// EndgetSourceConceptAttributes, not to the End method of another operation, for the reply
        /// to be unpacked as attributes.
        /// </summary>
        public System.IAsyncResult BegingetSourceConceptAttributes(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getSourceConceptAttributes", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation,
                        psf}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the attributes request begun above and returns its array.
        /// </summary>
        public attributeDTO[] EndgetSourceConceptAttributes(System.IAsyncResult asyncResult) {
            // Blocks until the request ends if it is still in progress, and rethrows any failure
            // it met.
            object[] results = this.EndInvoke(asyncResult);
            return ((attributeDTO[])(results[0]));
        }
        
        public void getSourceConceptAttributesAsync(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, psf psf) {
            // Shorthand for the overload below with a null userState.
            this.getSourceConceptAttributesAsync(ticket, version, sourceConceptId, rootSourceAbbreviation, psf, null);
        }
        
        public void getSourceConceptAttributesAsync(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, psf psf, object userState) {
            // This field is separate from the atoms callback field, so each operation routes its
            // completion to its own handler and event.
            if ((this.getSourceConceptAttributesOperationCompleted == null)) {
                this.getSourceConceptAttributesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceConceptAttributesOperationCompleted);
            }
            // Returns without waiting; the outcome is delivered later through
            // getSourceConceptAttributesCompleted on the context captured here.
            this.InvokeAsync("getSourceConceptAttributes", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation,
                        psf}, this.getSourceConceptAttributesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the posted completion data into getSourceConceptAttributesCompletedEventArgs.
        /// </summary>
        private void OngetSourceConceptAttributesOperationCompleted(object arg) {
            // Completion is silently ignored when no handler is attached.
            if ((this.getSourceConceptAttributesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // All four completion values, including the caller's userState, are forwarded
                // unchanged.
                this.getSourceConceptAttributesCompleted(this, new getSourceConceptAttributesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Same document/literal wrapped binding; the wrapper element is named
        /// getSourceConceptCodeRelations.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public atomClusterRelationDTO[] getSourceConceptCodeRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string sourceConceptId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Name string and argument order must match the method signature above, as for the
            // other operations.
            object[] results = this.Invoke("getSourceConceptCodeRelations", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation,
                        psf});
            // The result type atomClusterRelationDTO is shared with
            // getSourceConceptSourceConceptRelations and
            // getSourceConceptSourceDescriptorRelations, so the array type alone does not show
            // which of the three operations produced it.
            return ((atomClusterRelationDTO[])(results[0]));
        }
        
        /// <summary>
        /// Begin half of the code-relations request; pair it with EndgetSourceConceptCodeRelations.
        /// </summary>
        public System.IAsyncResult BegingetSourceConceptCodeRelations(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getSourceConceptCodeRelations", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation,
                        psf}, callback, asyncState);
        }
        
        public atomClusterRelationDTO[] EndgetSourceConceptCodeRelations(System.IAsyncResult asyncResult) {
            // Waits for the request if needed and rethrows any failure it met.
            object[] results = this.EndInvoke(asyncResult);
            // Same single-slot unpacking as the blocking form.
            return ((atomClusterRelationDTO[])(results[0]));
        }
        
        public void getSourceConceptCodeRelationsAsync(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, psf psf) {
            // Delegates with a null userState.
            this.getSourceConceptCodeRelationsAsync(ticket, version, sourceConceptId, rootSourceAbbreviation, psf, null);
        }
        
        public void getSourceConceptCodeRelationsAsync(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, psf psf, object userState) {
            // Lazily created once and then reused for every code-relations event-based call on
            // this instance.
            if ((this.getSourceConceptCodeRelationsOperationCompleted == null)) {
                this.getSourceConceptCodeRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceConceptCodeRelationsOperationCompleted);
            }
            // Completion is posted through the captured context to
            // OngetSourceConceptCodeRelationsOperationCompleted.
            this.InvokeAsync("getSourceConceptCodeRelations", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation,
                        psf}, this.getSourceConceptCodeRelationsOperationCompleted, userState);
        }
        
        private void OngetSourceConceptCodeRelationsOperationCompleted(object arg) {
            // No subscriber means the outcome, errors included, is discarded.
            if ((this.getSourceConceptCodeRelationsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards Results, Error, Cancelled and UserState unchanged.
                this.getSourceConceptCodeRelationsCompleted(this, new getSourceConceptCodeRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Same binding; the wrapper element is named getSourceConceptContentViewMemberships.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public contentViewDTO[] getSourceConceptContentViewMemberships([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string sourceConceptId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Values are serialized by position, so this order must stay ticket, version,
            // sourceConceptId, rootSourceAbbreviation, psf, matching the signature.
            object[] results = this.Invoke("getSourceConceptContentViewMemberships", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation,
                        psf});
            // The single return element arrives as an array of contentViewDTO; a null slot reaches
            // the caller as null.
            return ((contentViewDTO[])(results[0]));
        }
        
        /// <summary>
        /// Begin half of the content-view request; EndgetSourceConceptContentViewMemberships must
        /// receive the returned IAsyncResult.
        /// </summary>
        public System.IAsyncResult BegingetSourceConceptContentViewMemberships(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getSourceConceptContentViewMemberships", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation,
                        psf}, callback, asyncState);
        }
        
        public contentViewDTO[] EndgetSourceConceptContentViewMemberships(System.IAsyncResult asyncResult) {
            // Waits and rethrows as for the other End methods.
            object[] results = this.EndInvoke(asyncResult);
            return ((contentViewDTO[])(results[0]));
        }
        
        public void getSourceConceptContentViewMembershipsAsync(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, psf psf) {
            // Uses a null userState.
            this.getSourceConceptContentViewMembershipsAsync(ticket, version, sourceConceptId, rootSourceAbbreviation, psf, null);
        }
        
        public void getSourceConceptContentViewMembershipsAsync(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, psf psf, object userState) {
            // One callback delegate per operation, made on first use.
            if ((this.getSourceConceptContentViewMembershipsOperationCompleted == null)) {
                this.getSourceConceptContentViewMembershipsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceConceptContentViewMembershipsOperationCompleted);
            }
            // Returns at once; the result arrives through
            // getSourceConceptContentViewMembershipsCompleted.
            this.InvokeAsync("getSourceConceptContentViewMemberships", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation,
                        psf}, this.getSourceConceptContentViewMembershipsOperationCompleted, userState);
        }
        
        private void OngetSourceConceptContentViewMembershipsOperationCompleted(object arg) {
            // Without a subscriber nothing is raised and any Error is lost.
            if ((this.getSourceConceptContentViewMembershipsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Values pass through unchanged into the operation's own event arguments.
                this.getSourceConceptContentViewMembershipsCompleted(this, new getSourceConceptContentViewMembershipsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Same binding; wrapper element getSourceConceptSourceConceptRelations.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public atomClusterRelationDTO[] getSourceConceptSourceConceptRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string sourceConceptId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // The string must stay equal to the method name for the SOAP settings to be found.
            object[] results = this.Invoke("getSourceConceptSourceConceptRelations", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation,
                        psf});
            // Returns the same array type as the code-relations and descriptor-relations
            // operations.
            return ((atomClusterRelationDTO[])(results[0]));
        }
        
        /// <summary>
        /// Begin half of the concept-to-concept relations request.
        /// </summary>
        public System.IAsyncResult BegingetSourceConceptSourceConceptRelations(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getSourceConceptSourceConceptRelations", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation,
                        psf}, callback, asyncState);
        }
        
        public atomClusterRelationDTO[] EndgetSourceConceptSourceConceptRelations(System.IAsyncResult asyncResult) {
            // Blocks until finished and rethrows any failure.
            object[] results = this.EndInvoke(asyncResult);
            return ((atomClusterRelationDTO[])(results[0]));
        }
        
        public void getSourceConceptSourceConceptRelationsAsync(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, psf psf) {
            // Forwards with a null userState.
            this.getSourceConceptSourceConceptRelationsAsync(ticket, version, sourceConceptId, rootSourceAbbreviation, psf, null);
        }
        
        public void getSourceConceptSourceConceptRelationsAsync(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, psf psf, object userState) {
            // Separate lazily created delegate for this operation.
            if ((this.getSourceConceptSourceConceptRelationsOperationCompleted == null)) {
                this.getSourceConceptSourceConceptRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceConceptSourceConceptRelationsOperationCompleted);
            }
            // Non-blocking; completion is posted to the matching private handler.
            this.InvokeAsync("getSourceConceptSourceConceptRelations", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation,
                        psf}, this.getSourceConceptSourceConceptRelationsOperationCompleted, userState);
        }
        
        private void OngetSourceConceptSourceConceptRelationsOperationCompleted(object arg) {
            // Completion is dropped when no handler is attached.
            if ((this.getSourceConceptSourceConceptRelationsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // All completion values are forwarded as received.
                this.getSourceConceptSourceConceptRelationsCompleted(this, new getSourceConceptSourceConceptRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Same binding; wrapper element getSourceConceptSourceDescriptorRelations.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public atomClusterRelationDTO[] getSourceConceptSourceDescriptorRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string sourceConceptId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Arguments are serialized in this order under the parameter names of the method
            // above.
            object[] results = this.Invoke("getSourceConceptSourceDescriptorRelations", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation,
                        psf});
            // Shares its atomClusterRelationDTO array type with the two other relation operations
            // on source concepts.
            return ((atomClusterRelationDTO[])(results[0]));
        }
        
        /// <summary>
        /// Begin half of the descriptor-relations request; pair with
        /// EndgetSourceConceptSourceDescriptorRelations.
        /// </summary>
        public System.IAsyncResult BegingetSourceConceptSourceDescriptorRelations(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getSourceConceptSourceDescriptorRelations", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation,
                        psf}, callback, asyncState);
        }
        
        public atomClusterRelationDTO[] EndgetSourceConceptSourceDescriptorRelations(System.IAsyncResult asyncResult) {
            // Waits and rethrows as the other End methods do.
            object[] results = this.EndInvoke(asyncResult);
            return ((atomClusterRelationDTO[])(results[0]));
        }
        
        public void getSourceConceptSourceDescriptorRelationsAsync(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, psf psf) {
            // Null userState overload.
            this.getSourceConceptSourceDescriptorRelationsAsync(ticket, version, sourceConceptId, rootSourceAbbreviation, psf, null);
        }
        
        public void getSourceConceptSourceDescriptorRelationsAsync(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, psf psf, object userState) {
            // Delegate is created only once per client instance.
            if ((this.getSourceConceptSourceDescriptorRelationsOperationCompleted == null)) {
                this.getSourceConceptSourceDescriptorRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceConceptSourceDescriptorRelationsOperationCompleted);
            }
            // Result is delivered later through
            // getSourceConceptSourceDescriptorRelationsCompleted.
            this.InvokeAsync("getSourceConceptSourceDescriptorRelations", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation,
                        psf}, this.getSourceConceptSourceDescriptorRelationsOperationCompleted, userState);
        }
        
        private void OngetSourceConceptSourceDescriptorRelationsOperationCompleted(object arg) {
            // No subscriber means the outcome is discarded.
            if ((this.getSourceConceptSourceDescriptorRelationsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Completion values are forwarded unchanged.
                this.getSourceConceptSourceDescriptorRelationsCompleted(this, new getSourceConceptSourceDescriptorRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Same binding; wrapper element getSourceConceptSubsetMemberships.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public subsetDTO[] getSourceConceptSubsetMemberships([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string sourceConceptId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // The same five values, in signature order, as the other source-concept operations.
            object[] results = this.Invoke("getSourceConceptSubsetMemberships", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation,
                        psf});
            // The single return element is read as an array of subsetDTO.
            return ((subsetDTO[])(results[0]));
        }
        
        /// <summary>
        /// Begin half of the subset-membership request.
        /// </summary>
        public System.IAsyncResult BegingetSourceConceptSubsetMemberships(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getSourceConceptSubsetMemberships", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation,
                        psf}, callback, asyncState);
        }
        
        public subsetDTO[] EndgetSourceConceptSubsetMemberships(System.IAsyncResult asyncResult) {
            // Waits if needed and rethrows any failure.
            object[] results = this.EndInvoke(asyncResult);
            return ((subsetDTO[])(results[0]));
        }
        
        public void getSourceConceptSubsetMembershipsAsync(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, psf psf) {
            // Forwards with a null userState.
            this.getSourceConceptSubsetMembershipsAsync(ticket, version, sourceConceptId, rootSourceAbbreviation, psf, null);
        }
        
        public void getSourceConceptSubsetMembershipsAsync(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, psf psf, object userState) {
            // Created on first use and reused afterwards.
            if ((this.getSourceConceptSubsetMembershipsOperationCompleted == null)) {
                this.getSourceConceptSubsetMembershipsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceConceptSubsetMembershipsOperationCompleted);
            }
            // Returns at once; completion goes to
            // OngetSourceConceptSubsetMembershipsOperationCompleted.
            this.InvokeAsync("getSourceConceptSubsetMemberships", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation,
                        psf}, this.getSourceConceptSubsetMembershipsOperationCompleted, userState);
        }
        
        private void OngetSourceConceptSubsetMembershipsOperationCompleted(object arg) {
            // Any Error is lost when no handler is attached.
            if ((this.getSourceConceptSubsetMembershipsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes the four completion values through unchanged.
                this.getSourceConceptSubsetMembershipsCompleted(this, new getSourceConceptSubsetMembershipsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Unlike the other operations this one sends four elements, with no psf, and returns a
        /// single object rather than an array; the binding settings are otherwise the same.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public sourceAtomClusterDTO getSourceDescriptor([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string sourceDescriptorId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation) {
            // The array has four entries, matching the four parameters; adding psf here without
            // adding it to the signature would break the positional match.
            object[] results = this.Invoke("getSourceDescriptor", new object[] {
                        ticket,
                        version,
                        sourceDescriptorId,
                        rootSourceAbbreviation});
            // Slot 0 is a single sourceAtomClusterDTO; a null slot comes back as null, so callers
            // should check before using it.
            return ((sourceAtomClusterDTO)(results[0]));
        }
        
        /// <summary>
        /// Begin half of the descriptor lookup, also without psf.
        /// </summary>
        public System.IAsyncResult BegingetSourceDescriptor(string ticket, string version, string sourceDescriptorId, string rootSourceAbbreviation, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getSourceDescriptor", new object[] {
                        ticket,
                        version,
                        sourceDescriptorId,
                        rootSourceAbbreviation}, callback, asyncState);
        }
        
        public sourceAtomClusterDTO EndgetSourceDescriptor(System.IAsyncResult asyncResult) {
            // Waits for the request and rethrows any failure it met.
            object[] results = this.EndInvoke(asyncResult);
            // Returns a single object, not an array, unlike every other End method here.
            return ((sourceAtomClusterDTO)(results[0]));
        }
        
        public void getSourceDescriptorAsync(string ticket, string version, string sourceDescriptorId, string rootSourceAbbreviation) {
            // Forwards with a null userState; the four-value shape matches the blocking call.
            this.getSourceDescriptorAsync(ticket, version, sourceDescriptorId, rootSourceAbbreviation, null);
        }
        
        public void getSourceDescriptorAsync(string ticket, string version, string sourceDescriptorId, string rootSourceAbbreviation, object userState) {
            // This operation keeps its own delegate, created on first use.
            if ((this.getSourceDescriptorOperationCompleted == null)) {
                this.getSourceDescriptorOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceDescriptorOperationCompleted);
            }
            // Sends the four values and returns at once; the result arrives through
            // getSourceDescriptorCompleted.
            this.InvokeAsync("getSourceDescriptor", new object[] {
                        ticket,
                        version,
                        sourceDescriptorId,
                        rootSourceAbbreviation}, this.getSourceDescriptorOperationCompleted, userState);
        }
        
        private void OngetSourceDescriptorOperationCompleted(object arg) {
            // With no subscriber the outcome, including errors, is dropped.
            if ((this.getSourceDescriptorCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results here carry one sourceAtomClusterDTO rather than an array.
                this.getSourceDescriptorCompleted(this, new getSourceDescriptorCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Same binding; wrapper element getSourceDescriptorAtomRelations, and psf is sent again.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public atomRelationDTO[] getSourceDescriptorAtomRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string sourceDescriptorId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Argument order follows the signature: ticket, version, sourceDescriptorId,
            // rootSourceAbbreviation, psf.
            object[] results = this.Invoke("getSourceDescriptorAtomRelations", new object[] {
                        ticket,
                        version,
                        sourceDescriptorId,
                        rootSourceAbbreviation,
                        psf});
            // Returns atomRelationDTO, a different element type from the atomClusterRelationDTO
            // arrays of the source-concept relation operations.
            return ((atomRelationDTO[])(results[0]));
        }
        
        /// <summary>
        /// Begin half of the descriptor atom-relations request; pair with
        /// EndgetSourceDescriptorAtomRelations.
        /// </summary>
        public System.IAsyncResult BegingetSourceDescriptorAtomRelations(string ticket, string version, string sourceDescriptorId, string rootSourceAbbreviation, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getSourceDescriptorAtomRelations", new object[] {
                        ticket,
                        version,
                        sourceDescriptorId,
                        rootSourceAbbreviation,
                        psf}, callback, asyncState);
        }
        
        public atomRelationDTO[] EndgetSourceDescriptorAtomRelations(System.IAsyncResult asyncResult) {
            // Waits and rethrows as the other End methods do.
            object[] results = this.EndInvoke(asyncResult);
            return ((atomRelationDTO[])(results[0]));
        }
        
        public void getSourceDescriptorAtomRelationsAsync(string ticket, string version, string sourceDescriptorId, string rootSourceAbbreviation, psf psf) {
            // Null userState overload.
            this.getSourceDescriptorAtomRelationsAsync(ticket, version, sourceDescriptorId, rootSourceAbbreviation, psf, null);
        }
        
        public void getSourceDescriptorAtomRelationsAsync(string ticket, string version, string sourceDescriptorId, string rootSourceAbbreviation, psf psf, object userState) {
            // Last of the per-operation delegate fields, created on first use like the others.
            if ((this.getSourceDescriptorAtomRelationsOperationCompleted == null)) {
                this.getSourceDescriptorAtomRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceDescriptorAtomRelationsOperationCompleted);
            }
            // Returns at once; completion is posted through the captured context to the handler
            // below.
            this.InvokeAsync("getSourceDescriptorAtomRelations", new object[] {
                        ticket,
                        version,
                        sourceDescriptorId,
                        rootSourceAbbreviation,
                        psf}, this.getSourceDescriptorAtomRelationsOperationCompleted, userState);
        }
        
        private void OngetSourceDescriptorAtomRelationsOperationCompleted(object arg) {
            // Without a handler the outcome is discarded and nothing is thrown.
            if ((this.getSourceDescriptorAtomRelationsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards Results, Error, Cancelled and UserState into
                // getSourceDescriptorAtomRelationsCompletedEventArgs.
                this.getSourceDescriptorAtomRelationsCompleted(this, new getSourceDescriptorAtomRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
