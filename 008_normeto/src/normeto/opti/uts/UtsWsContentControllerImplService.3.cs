/*
 * Wraps remote SOAP operations as client methods on a SoapHttpClientProtocol subclass: subset
 * relation members, value-set sources, and resolving several kinds of definition entry into either
 * sourceAtomClusterDTO or vsCodeDTO arrays. Each operation has three calling styles that all go
 * through the base class: a blocking method using Invoke, a Begin/End pair using BeginInvoke and
 * EndInvoke, and event-based Async overloads using InvokeAsync. Every style passes the blocking
 * method's name as a string, so the base class uses that method's SOAP attributes and parameter
 * order for all three. In the event style, a SendOrPostCallback cached per operation sends the
 * completion to a private handler. That handler wraps the base result in an operation-specific
 * args object and raises the matching event only when a handler is attached.
 */
namespace normeto.opti.uts {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System;
    
    
    public partial class UtsWsContentControllerImplService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The empty action string sends an empty SOAPAction. Literal with Wrapped puts each
        /// argument as a child element inside a wrapper element named after the operation, in the
        /// request namespace. Unqualified means those child elements carry no namespace, and the
        /// reply value is read from an element named return.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public relationSubsetMemberDTO[] getSubsetRelationMembers([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string subsetId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Invoke blocks until the reply arrives and serializes this array by position against
            // this method's parameters, so the order ticket, version, subsetId, psf must match the
            // signature. A SOAP fault or transport failure comes out of this call as an exception,
            // not as a return value.
            object[] results = this.Invoke("getSubsetRelationMembers", new object[] {
                        ticket,
                        version,
                        subsetId,
                        psf});
            // Element 0 of the result array holds the deserialized return value. A null there
            // passes through the cast unchanged, so callers should allow for null as well as an
            // empty array.
            return ((relationSubsetMemberDTO[])(results[0]));
        }
        
        /// <summary>
        /// Starts the same exchange without blocking and passes the blocking method's name so the
        /// same SOAP metadata applies. Hand the returned IAsyncResult to
        /// EndgetSubsetRelationMembers to get the array; callback, if given, runs once the exchange
        /// finishes.
        /// </summary>
        public System.IAsyncResult BegingetSubsetRelationMembers(string ticket, string version, string subsetId, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getSubsetRelationMembers", new object[] {
                        ticket,
                        version,
                        subsetId,
                        psf}, callback, asyncState);
        }
        
        /// <summary>
        /// EndInvoke waits if the call is still running and rethrows any error from the exchange,
        /// so failures of a Begin call surface only here. The cast matches the blocking method's
        /// return type.
        /// </summary>
        public relationSubsetMemberDTO[] EndgetSubsetRelationMembers(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((relationSubsetMemberDTO[])(results[0]));
        }
        
        /// <summary>
        /// Shorthand for the event-based call with a null userState, so completions from several
        /// such calls cannot be told apart by their state object.
        /// </summary>
        public void getSubsetRelationMembersAsync(string ticket, string version, string subsetId, psf psf) {
            this.getSubsetRelationMembersAsync(ticket, version, subsetId, psf, null);
        }
        
        /// <summary>
        /// Returns at once; the outcome arrives through the getSubsetRelationMembersCompleted
        /// event. userState comes back in the event args and is the key that CancelAsync uses to
        /// cancel this particular call.
        /// </summary>
        public void getSubsetRelationMembersAsync(string ticket, string version, string subsetId, psf psf, object userState) {
            // The callback delegate is created on first use and kept in a field, so later calls
            // reuse one delegate instead of allocating a new one each time.
            if ((this.getSubsetRelationMembersOperationCompleted == null)) {
                this.getSubsetRelationMembersOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSubsetRelationMembersOperationCompleted);
            }
            // InvokeAsync posts the completion through the callback on the synchronization context
            // captured at this call, so the handler below runs on the caller's context, such as a
            // UI thread, when one exists.
            this.InvokeAsync("getSubsetRelationMembers", new object[] {
                        ticket,
                        version,
                        subsetId,
                        psf}, this.getSubsetRelationMembersOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the event-based call; arg is the InvokeCompletedEventArgs built
        /// by the base class, carrying Results, Error, Cancelled and UserState.
        /// </summary>
        private void OngetSubsetRelationMembersOperationCompleted(object arg) {
            // With no subscriber the outcome, including any error, is discarded, and no event args
            // are built.
            if ((this.getSubsetRelationMembersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are passed on unchanged, so subscribers
                // should check Error and Cancelled before reading the result.
                this.getSubsetRelationMembersCompleted(this, new getSubsetRelationMembersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same document-literal wrapped binding as the other operations, but this operation takes
        /// no arguments, so the request body holds only the empty wrapper element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string[] getVSSources() {
            // The empty parameter array matches the parameterless signature; unlike every other
            // operation here, no ticket argument is sent.
            object[] results = this.Invoke("getVSSources", new object[0]);
            // Element 0 is cast to string[]; a null value passes through the cast unchanged.
            return ((string[])(results[0]));
        }
        
        /// <summary>
        /// Begin half of the non-blocking pair; each returned IAsyncResult should be completed by
        /// exactly one EndgetVSSources call.
        /// </summary>
        public System.IAsyncResult BegingetVSSources(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getVSSources", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the exchange finishes if needed, rethrows any failure, and returns the
        /// source names.
        /// </summary>
        public string[] EndgetVSSources(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        /// <summary>
        /// Event-based call with a null userState.
        /// </summary>
        public void getVSSourcesAsync() {
            this.getVSSourcesAsync(null);
        }
        
        /// <summary>
        /// Returns immediately; the list arrives through getVSSourcesCompleted, with userState
        /// echoed back so the caller can match the completion to its request.
        /// </summary>
        public void getVSSourcesAsync(object userState) {
            // The completion delegate is cached on first use, as it is for every operation in this
            // class.
            if ((this.getVSSourcesOperationCompleted == null)) {
                this.getVSSourcesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetVSSourcesOperationCompleted);
            }
            // Uses the same empty argument array as the blocking call, so the base class
            // serializes an identical request.
            this.InvokeAsync("getVSSources", new object[0], this.getVSSourcesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getVSSourcesCompleted only when handlers are attached and forwards the base
        /// result without inspecting it.
        /// </summary>
        private void OngetVSSourcesOperationCompleted(object arg) {
            if ((this.getVSSourcesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getVSSourcesCompleted(this, new getVSSourcesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Detailed resolution of an attributeDefinitionEntryDTO. The request has the same shape as
        /// resolveVSAttributeDefinitionEntry further down, but the reply is read as
        /// sourceAtomClusterDTO elements instead of vsCodeDTO.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public sourceAtomClusterDTO[] resolveVSDetailedAttributeDefinitionEntry([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] attributeDefinitionEntryDTO entry, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Invoke maps this array by position, so ticket, entry, psf must stay in signature
            // order. entry and psf go through XmlSerializer, so their public members decide the
            // XML that is sent.
            object[] results = this.Invoke("resolveVSDetailedAttributeDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf});
            // The string passed to Invoke picks whose metadata fixes the return type, so it must
            // equal this method's name exactly or the base class cannot find the operation.
            return ((sourceAtomClusterDTO[])(results[0]));
        }
        
        /// <summary>
        /// Non-blocking start; it names resolveVSDetailedAttributeDefinitionEntry so the attributes
        /// on the blocking method shape the request.
        /// </summary>
        public System.IAsyncResult BeginresolveVSDetailedAttributeDefinitionEntry(string ticket, attributeDefinitionEntryDTO entry, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("resolveVSDetailedAttributeDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf}, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the Begin call, rethrowing any fault, and casts element 0 to the cluster array.
        /// </summary>
        public sourceAtomClusterDTO[] EndresolveVSDetailedAttributeDefinitionEntry(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((sourceAtomClusterDTO[])(results[0]));
        }
        
        /// <summary>
        /// Forwards to the userState overload with null.
        /// </summary>
        public void resolveVSDetailedAttributeDefinitionEntryAsync(string ticket, attributeDefinitionEntryDTO entry, psf psf) {
            this.resolveVSDetailedAttributeDefinitionEntryAsync(ticket, entry, psf, null);
        }
        
        /// <summary>
        /// Event-based start; the result is delivered by the
        /// resolveVSDetailedAttributeDefinitionEntryCompleted event together with the given
        /// userState.
        /// </summary>
        public void resolveVSDetailedAttributeDefinitionEntryAsync(string ticket, attributeDefinitionEntryDTO entry, psf psf, object userState) {
            // The first call creates and stores the completion delegate; later calls reuse it.
            if ((this.resolveVSDetailedAttributeDefinitionEntryOperationCompleted == null)) {
                this.resolveVSDetailedAttributeDefinitionEntryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnresolveVSDetailedAttributeDefinitionEntryOperationCompleted);
            }
            // The callback and userState go to InvokeAsync, which posts the completion back to the
            // context captured here.
            this.InvokeAsync("resolveVSDetailedAttributeDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf}, this.resolveVSDetailedAttributeDefinitionEntryOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the base result in this operation's own args type so subscribers get the result
        /// for this operation; nothing happens when no handler is attached.
        /// </summary>
        private void OnresolveVSDetailedAttributeDefinitionEntryOperationCompleted(object arg) {
            if ((this.resolveVSDetailedAttributeDefinitionEntryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.resolveVSDetailedAttributeDefinitionEntryCompleted(this, new resolveVSDetailedAttributeDefinitionEntryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes a completeSourceDefinitionEntryDTO and, like the other Detailed operations,
        /// answers with sourceAtomClusterDTO elements. resolveVSCompleteSourceDefinitionEntry sends
        /// the same entry type but reads vsCodeDTO.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public sourceAtomClusterDTO[] resolveVSDetailedCompleteSourceDefinitionEntry([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] completeSourceDefinitionEntryDTO entry, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Three positional slots, ticket, entry, psf; a null argument still takes its slot, so
            // the order holds even when values are missing.
            object[] results = this.Invoke("resolveVSDetailedCompleteSourceDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf});
            // Element 0 holds the value read from the return element, cast to the cluster array.
            return ((sourceAtomClusterDTO[])(results[0]));
        }
        
        /// <summary>
        /// Starts the call without blocking; the result is available only through
        /// EndresolveVSDetailedCompleteSourceDefinitionEntry.
        /// </summary>
        public System.IAsyncResult BeginresolveVSDetailedCompleteSourceDefinitionEntry(string ticket, completeSourceDefinitionEntryDTO entry, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("resolveVSDetailedCompleteSourceDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf}, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for completion if needed and rethrows any exception raised during the exchange.
        /// </summary>
        public sourceAtomClusterDTO[] EndresolveVSDetailedCompleteSourceDefinitionEntry(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((sourceAtomClusterDTO[])(results[0]));
        }
        
        /// <summary>
        /// Null userState shorthand for the event-based call.
        /// </summary>
        public void resolveVSDetailedCompleteSourceDefinitionEntryAsync(string ticket, completeSourceDefinitionEntryDTO entry, psf psf) {
            this.resolveVSDetailedCompleteSourceDefinitionEntryAsync(ticket, entry, psf, null);
        }
        
        /// <summary>
        /// Event-based start that reports through
        /// resolveVSDetailedCompleteSourceDefinitionEntryCompleted.
        /// </summary>
        public void resolveVSDetailedCompleteSourceDefinitionEntryAsync(string ticket, completeSourceDefinitionEntryDTO entry, psf psf, object userState) {
            // The completion delegate is created on first use and reused afterwards.
            if ((this.resolveVSDetailedCompleteSourceDefinitionEntryOperationCompleted == null)) {
                this.resolveVSDetailedCompleteSourceDefinitionEntryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnresolveVSDetailedCompleteSourceDefinitionEntryOperationCompleted);
            }
            // Same argument order as the blocking method, since the base class reads that method's
            // parameter list.
            this.InvokeAsync("resolveVSDetailedCompleteSourceDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf}, this.resolveVSDetailedCompleteSourceDefinitionEntryOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises the completed event only when handlers are attached, forwarding error,
        /// cancellation and user state as received.
        /// </summary>
        private void OnresolveVSDetailedCompleteSourceDefinitionEntryOperationCompleted(object arg) {
            if ((this.resolveVSDetailedCompleteSourceDefinitionEntryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.resolveVSDetailedCompleteSourceDefinitionEntryCompleted(this, new resolveVSDetailedCompleteSourceDefinitionEntryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Detailed resolution of a completeValueSetDefinitionEntryDTO, returning
        /// sourceAtomClusterDTO elements. Its vsCodeDTO counterpart is
        /// resolveVSCompleteValueSetDefinitionEntry at the end of the class.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public sourceAtomClusterDTO[] resolveVSDetailedCompleteValueSetDefinitionEntry([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] completeValueSetDefinitionEntryDTO entry, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // For example, a call with an entry and a null psf builds the three-slot array
            // [ticket, entry, null], and Invoke serializes the slots in that order.
            object[] results = this.Invoke("resolveVSDetailedCompleteValueSetDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf});
            // The cast of element 0 mirrors the declared return type.
            return ((sourceAtomClusterDTO[])(results[0]));
        }
        
        /// <summary>
        /// Non-blocking start; pair it with EndresolveVSDetailedCompleteValueSetDefinitionEntry on
        /// the returned IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginresolveVSDetailedCompleteValueSetDefinitionEntry(string ticket, completeValueSetDefinitionEntryDTO entry, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("resolveVSDetailedCompleteValueSetDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf}, callback, asyncState);
        }
        
        /// <summary>
        /// Rethrows any fault from the exchange and returns the cluster array.
        /// </summary>
        public sourceAtomClusterDTO[] EndresolveVSDetailedCompleteValueSetDefinitionEntry(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((sourceAtomClusterDTO[])(results[0]));
        }
        
        /// <summary>
        /// Passes a null userState on to the full overload.
        /// </summary>
        public void resolveVSDetailedCompleteValueSetDefinitionEntryAsync(string ticket, completeValueSetDefinitionEntryDTO entry, psf psf) {
            this.resolveVSDetailedCompleteValueSetDefinitionEntryAsync(ticket, entry, psf, null);
        }
        
        /// <summary>
        /// Returns at once; the outcome comes through
        /// resolveVSDetailedCompleteValueSetDefinitionEntryCompleted.
        /// </summary>
        public void resolveVSDetailedCompleteValueSetDefinitionEntryAsync(string ticket, completeValueSetDefinitionEntryDTO entry, psf psf, object userState) {
            // Creates the cached completion delegate on first use.
            if ((this.resolveVSDetailedCompleteValueSetDefinitionEntryOperationCompleted == null)) {
                this.resolveVSDetailedCompleteValueSetDefinitionEntryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnresolveVSDetailedCompleteValueSetDefinitionEntryOperationCompleted);
            }
            // The completion is posted through the cached callback along with userState.
            this.InvokeAsync("resolveVSDetailedCompleteValueSetDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf}, this.resolveVSDetailedCompleteValueSetDefinitionEntryOperationCompleted, userState);
        }
        
        /// <summary>
        /// Builds the typed completed-event args from the base results only when a handler is
        /// attached.
        /// </summary>
        private void OnresolveVSDetailedCompleteValueSetDefinitionEntryOperationCompleted(object arg) {
            if ((this.resolveVSDetailedCompleteValueSetDefinitionEntryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.resolveVSDetailedCompleteValueSetDefinitionEntryCompleted(this, new resolveVSDetailedCompleteValueSetDefinitionEntryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Among the Detailed operations, this is the only one whose entry type is itself a
        /// detailed DTO, explicitListDetailedDefinitionEntryDTO; the reply is still
        /// sourceAtomClusterDTO elements.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public sourceAtomClusterDTO[] resolveVSDetailedExplicitListDefinitionEntry([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] explicitListDetailedDefinitionEntryDTO entry, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // The positional order ticket, entry, psf must match the signature, because Invoke
            // pairs values with parameters by index.
            object[] results = this.Invoke("resolveVSDetailedExplicitListDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf});
            // Element 0 is cast to the cluster array; a null value passes through unchanged.
            return ((sourceAtomClusterDTO[])(results[0]));
        }
        
        /// <summary>
        /// Starts the exchange without blocking and reuses the blocking method's metadata through
        /// its name.
        /// </summary>
        public System.IAsyncResult BeginresolveVSDetailedExplicitListDefinitionEntry(string ticket, explicitListDetailedDefinitionEntryDTO entry, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("resolveVSDetailedExplicitListDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf}, callback, asyncState);
        }
        
        /// <summary>
        /// EndInvoke blocks until the exchange finishes and rethrows its error, if any.
        /// </summary>
        public sourceAtomClusterDTO[] EndresolveVSDetailedExplicitListDefinitionEntry(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((sourceAtomClusterDTO[])(results[0]));
        }
        
        /// <summary>
        /// Null userState form of the event-based call.
        /// </summary>
        public void resolveVSDetailedExplicitListDefinitionEntryAsync(string ticket, explicitListDetailedDefinitionEntryDTO entry, psf psf) {
            this.resolveVSDetailedExplicitListDefinitionEntryAsync(ticket, entry, psf, null);
        }
        
        /// <summary>
        /// Event-based start; the result is raised through
        /// resolveVSDetailedExplicitListDefinitionEntryCompleted.
        /// </summary>
        public void resolveVSDetailedExplicitListDefinitionEntryAsync(string ticket, explicitListDetailedDefinitionEntryDTO entry, psf psf, object userState) {
            // The completion delegate is created once and kept for later calls.
            if ((this.resolveVSDetailedExplicitListDefinitionEntryOperationCompleted == null)) {
                this.resolveVSDetailedExplicitListDefinitionEntryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnresolveVSDetailedExplicitListDefinitionEntryOperationCompleted);
            }
            // InvokeAsync receives the same argument array as the blocking call, plus the cached
            // callback and userState.
            this.InvokeAsync("resolveVSDetailedExplicitListDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf}, this.resolveVSDetailedExplicitListDefinitionEntryOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the base results into this operation's completed args, but only when a handler
        /// is attached.
        /// </summary>
        private void OnresolveVSDetailedExplicitListDefinitionEntryOperationCompleted(object arg) {
            if ((this.resolveVSDetailedExplicitListDefinitionEntryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.resolveVSDetailedExplicitListDefinitionEntryCompleted(this, new resolveVSDetailedExplicitListDefinitionEntryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Detailed resolution of a relationDefinitionEntryDTO into sourceAtomClusterDTO elements;
        /// resolveVSDetailedAttributeDefinitionEntry uses the same request layout with a different
        /// entry type.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public sourceAtomClusterDTO[] resolveVSDetailedRelationDefinitionEntry([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] relationDefinitionEntryDTO entry, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Three slots in signature order; the entry is serialized by XmlSerializer from its
            // public members.
            object[] results = this.Invoke("resolveVSDetailedRelationDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf});
            // Casts element 0 to the declared cluster array type.
            return ((sourceAtomClusterDTO[])(results[0]));
        }
        
        /// <summary>
        /// Begin half; call EndresolveVSDetailedRelationDefinitionEntry once per returned
        /// IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginresolveVSDetailedRelationDefinitionEntry(string ticket, relationDefinitionEntryDTO entry, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("resolveVSDetailedRelationDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks if the exchange is still running and rethrows any fault it produced.
        /// </summary>
        public sourceAtomClusterDTO[] EndresolveVSDetailedRelationDefinitionEntry(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((sourceAtomClusterDTO[])(results[0]));
        }
        
        /// <summary>
        /// Shorthand with a null userState.
        /// </summary>
        public void resolveVSDetailedRelationDefinitionEntryAsync(string ticket, relationDefinitionEntryDTO entry, psf psf) {
            this.resolveVSDetailedRelationDefinitionEntryAsync(ticket, entry, psf, null);
        }
        
        /// <summary>
        /// Returns immediately and reports through
        /// resolveVSDetailedRelationDefinitionEntryCompleted, passing userState back.
        /// </summary>
        public void resolveVSDetailedRelationDefinitionEntryAsync(string ticket, relationDefinitionEntryDTO entry, psf psf, object userState) {
            // The completion delegate is cached on first use.
            if ((this.resolveVSDetailedRelationDefinitionEntryOperationCompleted == null)) {
                this.resolveVSDetailedRelationDefinitionEntryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnresolveVSDetailedRelationDefinitionEntryOperationCompleted);
            }
            // The completion is posted to the context captured at this call.
            this.InvokeAsync("resolveVSDetailedRelationDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf}, this.resolveVSDetailedRelationDefinitionEntryOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises the completed event only when handlers are attached; error and cancellation flags
        /// are passed through unchanged.
        /// </summary>
        private void OnresolveVSDetailedRelationDefinitionEntryOperationCompleted(object arg) {
            if ((this.resolveVSDetailedRelationDefinitionEntryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.resolveVSDetailedRelationDefinitionEntryCompleted(this, new resolveVSDetailedRelationDefinitionEntryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Non-detailed resolution of an attributeDefinitionEntryDTO. It sends the same request as
        /// resolveVSDetailedAttributeDefinitionEntry but the reply is read as vsCodeDTO elements.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public vsCodeDTO[] resolveVSAttributeDefinitionEntry([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] attributeDefinitionEntryDTO entry, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Invoke serializes ticket, entry, psf by position against this method's parameters.
            object[] results = this.Invoke("resolveVSAttributeDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf});
            // Element 0 is cast to vsCodeDTO[], matching this method's return attribute.
            return ((vsCodeDTO[])(results[0]));
        }
        
        /// <summary>
        /// Non-blocking start; the code array is obtained through
        /// EndresolveVSAttributeDefinitionEntry.
        /// </summary>
        public System.IAsyncResult BeginresolveVSAttributeDefinitionEntry(string ticket, attributeDefinitionEntryDTO entry, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("resolveVSAttributeDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf}, callback, asyncState);
        }
        
        /// <summary>
        /// Rethrows any exception from the exchange and casts the result to vsCodeDTO[].
        /// </summary>
        public vsCodeDTO[] EndresolveVSAttributeDefinitionEntry(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((vsCodeDTO[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void resolveVSAttributeDefinitionEntryAsync(string ticket, attributeDefinitionEntryDTO entry, psf psf) {
            this.resolveVSAttributeDefinitionEntryAsync(ticket, entry, psf, null);
        }
        
        /// <summary>
        /// Event-based start reporting through resolveVSAttributeDefinitionEntryCompleted.
        /// </summary>
        public void resolveVSAttributeDefinitionEntryAsync(string ticket, attributeDefinitionEntryDTO entry, psf psf, object userState) {
            // Creates the completion delegate on first use and reuses it afterwards.
            if ((this.resolveVSAttributeDefinitionEntryOperationCompleted == null)) {
                this.resolveVSAttributeDefinitionEntryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnresolveVSAttributeDefinitionEntryOperationCompleted);
            }
            // The callback and userState are handed to InvokeAsync with the positional arguments.
            this.InvokeAsync("resolveVSAttributeDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf}, this.resolveVSAttributeDefinitionEntryOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the base result for resolveVSAttributeDefinitionEntryCompleted subscribers, if any
        /// are attached.
        /// </summary>
        private void OnresolveVSAttributeDefinitionEntryOperationCompleted(object arg) {
            if ((this.resolveVSAttributeDefinitionEntryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.resolveVSAttributeDefinitionEntryCompleted(this, new resolveVSAttributeDefinitionEntryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Non-detailed counterpart of resolveVSDetailedCompleteSourceDefinitionEntry: same
        /// completeSourceDefinitionEntryDTO request, vsCodeDTO reply.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public vsCodeDTO[] resolveVSCompleteSourceDefinitionEntry([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] completeSourceDefinitionEntryDTO entry, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Arguments are passed in signature order, since Invoke maps them by index.
            object[] results = this.Invoke("resolveVSCompleteSourceDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf});
            // Casts element 0 to the code array; a null value passes through unchanged.
            return ((vsCodeDTO[])(results[0]));
        }
        
        /// <summary>
        /// Starts the call without blocking; completion and any error are collected by the End
        /// method.
        /// </summary>
        public System.IAsyncResult BeginresolveVSCompleteSourceDefinitionEntry(string ticket, completeSourceDefinitionEntryDTO entry, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("resolveVSCompleteSourceDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until done if needed and rethrows any failure.
        /// </summary>
        public vsCodeDTO[] EndresolveVSCompleteSourceDefinitionEntry(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((vsCodeDTO[])(results[0]));
        }
        
        /// <summary>
        /// Null userState overload.
        /// </summary>
        public void resolveVSCompleteSourceDefinitionEntryAsync(string ticket, completeSourceDefinitionEntryDTO entry, psf psf) {
            this.resolveVSCompleteSourceDefinitionEntryAsync(ticket, entry, psf, null);
        }
        
        /// <summary>
        /// Returns immediately and delivers the result through
        /// resolveVSCompleteSourceDefinitionEntryCompleted.
        /// </summary>
        public void resolveVSCompleteSourceDefinitionEntryAsync(string ticket, completeSourceDefinitionEntryDTO entry, psf psf, object userState) {
            // The completion delegate is created once and stored.
            if ((this.resolveVSCompleteSourceDefinitionEntryOperationCompleted == null)) {
                this.resolveVSCompleteSourceDefinitionEntryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnresolveVSCompleteSourceDefinitionEntryOperationCompleted);
            }
            // Posts the completion back through the cached callback with userState.
            this.InvokeAsync("resolveVSCompleteSourceDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf}, this.resolveVSCompleteSourceDefinitionEntryOperationCompleted, userState);
        }
        
        /// <summary>
        /// Builds the typed completed args and raises the event only when handlers are attached.
        /// </summary>
        private void OnresolveVSCompleteSourceDefinitionEntryOperationCompleted(object arg) {
            if ((this.resolveVSCompleteSourceDefinitionEntryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.resolveVSCompleteSourceDefinitionEntryCompleted(this, new resolveVSCompleteSourceDefinitionEntryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Non-detailed counterpart of resolveVSDetailedCompleteValueSetDefinitionEntry: takes a
        /// completeValueSetDefinitionEntryDTO and reads vsCodeDTO elements from the reply.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public vsCodeDTO[] resolveVSCompleteValueSetDefinitionEntry([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] completeValueSetDefinitionEntryDTO entry, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Three positional slots, ticket, entry, psf, which must follow the signature's order.
            object[] results = this.Invoke("resolveVSCompleteValueSetDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf});
            // Element 0 is cast to vsCodeDTO[].
            return ((vsCodeDTO[])(results[0]));
        }
        
        /// <summary>
        /// Non-blocking start; finish it with EndresolveVSCompleteValueSetDefinitionEntry.
        /// </summary>
        public System.IAsyncResult BeginresolveVSCompleteValueSetDefinitionEntry(string ticket, completeValueSetDefinitionEntryDTO entry, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("resolveVSCompleteValueSetDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf}, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for the exchange and rethrows any fault before returning the codes.
        /// </summary>
        public vsCodeDTO[] EndresolveVSCompleteValueSetDefinitionEntry(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((vsCodeDTO[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void resolveVSCompleteValueSetDefinitionEntryAsync(string ticket, completeValueSetDefinitionEntryDTO entry, psf psf) {
            this.resolveVSCompleteValueSetDefinitionEntryAsync(ticket, entry, psf, null);
        }
        
        /// <summary>
        /// Event-based start reporting through resolveVSCompleteValueSetDefinitionEntryCompleted
        /// with the given userState.
        /// </summary>
        public void resolveVSCompleteValueSetDefinitionEntryAsync(string ticket, completeValueSetDefinitionEntryDTO entry, psf psf, object userState) {
            // Caches the completion delegate on first use.
            if ((this.resolveVSCompleteValueSetDefinitionEntryOperationCompleted == null)) {
                this.resolveVSCompleteValueSetDefinitionEntryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnresolveVSCompleteValueSetDefinitionEntryOperationCompleted);
            }
            // Uses the same arguments as the blocking call, plus the cached callback and
            // userState.
            this.InvokeAsync("resolveVSCompleteValueSetDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf}, this.resolveVSCompleteValueSetDefinitionEntryOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards results, error, cancellation and user state to subscribers; with none attached,
        /// the outcome is discarded.
        /// </summary>
        private void OnresolveVSCompleteValueSetDefinitionEntryOperationCompleted(object arg) {
            if ((this.resolveVSCompleteValueSetDefinitionEntryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.resolveVSCompleteValueSetDefinitionEntryCompleted(this, new resolveVSCompleteValueSetDefinitionEntryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
