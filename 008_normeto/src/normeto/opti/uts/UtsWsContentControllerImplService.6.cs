/*
 * Client-side proxy calls to a SOAP service over HTTP that return relations, subset memberships,
 * tree positions, paths to root and mappings as DTO arrays. Each remote operation is offered in up
 * to three calling styles: a blocking method, a Begin/End pair, and an event-based Async method.
 * All of them hand the arguments, packed into an object array in the web method's parameter order,
 * to the inherited SoapHttpClientProtocol together with the operation name as a string. The
 * event-based calls share a per-operation SendOrPostCallback field that is created on first use;
 * its handler wraps the base class's completion data into an operation-specific event args object
 * and raises the matching Completed event.
 */
namespace normeto.opti.uts {
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    
    
    /// <remarks/>
    public partial class UtsWsContentControllerImplService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public System.IAsyncResult BegingetAtomSourceDescriptorRelations(string ticket, string version, string atomId, psf psf, System.AsyncCallback callback, object asyncState) {
            // Starts the call and returns at once. The string must equal the name of the
            // SOAP-attributed synchronous method, because the base class uses that name to find
            // the method's serialization metadata. The callback and asyncState are passed through
            // untouched to the returned IAsyncResult.
            return this.BeginInvoke("getAtomSourceDescriptorRelations", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf}, callback, asyncState);
        }
        
        /// <remarks/>
        public atomClusterRelationDTO[] EndgetAtomSourceDescriptorRelations(System.IAsyncResult asyncResult) {
            // EndInvoke blocks until the request started by the matching Begin call has finished.
            // A SOAP fault or transport error is rethrown here rather than in the Begin call.
            object[] results = this.EndInvoke(asyncResult);
            // The operation has no out or ref parameters, so the returned array holds only the
            // return value, at index 0.
            return ((atomClusterRelationDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getAtomSourceDescriptorRelationsAsync(string ticket, string version, string atomId, psf psf) {
            // Delegates with a null userState, so this call cannot be told apart from other
            // null-state calls in the Completed event or in CancelAsync.
            this.getAtomSourceDescriptorRelationsAsync(ticket, version, atomId, psf, null);
        }
        
        /// <remarks/>
        public void getAtomSourceDescriptorRelationsAsync(string ticket, string version, string atomId, psf psf, object userState) {
            // The delegate is built only once and then reused by every later Async call for this
            // operation.
            if ((this.getAtomSourceDescriptorRelationsOperationCompleted == null)) {
                // The base class invokes the callback when the response arrives, posted through
                // the synchronization context captured at the start of the call, for example the
                // UI thread in a forms application.
                this.getAtomSourceDescriptorRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAtomSourceDescriptorRelationsOperationCompleted);
            }
            // InvokeAsync keeps the pending operation keyed by userState. A non-null userState
            // that is still pending for another call is rejected by the base class, so callers
            // must make concurrent states distinct.
            this.InvokeAsync("getAtomSourceDescriptorRelations", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf}, this.getAtomSourceDescriptorRelationsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when an InvokeAsync call for this operation completes, whether it succeeded, failed
        /// or was cancelled.
        /// </summary>
        private void OngetAtomSourceDescriptorRelationsOperationCompleted(object arg) {
            // When no handler is subscribed, the result and any error are discarded silently,
            // because nothing here rethrows them.
            if ((this.getAtomSourceDescriptorRelationsCompleted != null)) {
                // The base class passes an InvokeCompletedEventArgs as the callback argument, so
                // this cast matches what InvokeAsync delivers.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are copied unchanged; the typed event
                // args object is what reads the result out of Results.
                this.getAtomSourceDescriptorRelationsCompleted(this, new getAtomSourceDescriptorRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public subsetDTO[] getAtomSubsetMemberships([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string atomId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Blocking call. The four arguments are serialized as wrapped, unqualified child
            // elements in this exact order, so reordering the array would send values under the
            // wrong element names. Faults surface as exceptions from this line.
            object[] results = this.Invoke("getAtomSubsetMemberships", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf});
            // Index 0 is the element named "return" in the response wrapper. The cast assumes the
            // deserializer produced a subsetDTO array there.
            return ((subsetDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetAtomSubsetMemberships(string ticket, string version, string atomId, psf psf, System.AsyncCallback callback, object asyncState) {
            // Asynchronous start of the same remote method; the argument order must stay identical
            // to the synchronous overload above.
            return this.BeginInvoke("getAtomSubsetMemberships", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf}, callback, asyncState);
        }
        
        /// <remarks/>
        public subsetDTO[] EndgetAtomSubsetMemberships(System.IAsyncResult asyncResult) {
            // Must receive the IAsyncResult returned by BegingetAtomSubsetMemberships; the call
            // waits here if the request is still running.
            object[] results = this.EndInvoke(asyncResult);
            // Casts the single return value in the same way as the blocking variant.
            return ((subsetDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getAtomSubsetMembershipsAsync(string ticket, string version, string atomId, psf psf) {
            // A convenience overload that passes a null userState through to the full overload.
            this.getAtomSubsetMembershipsAsync(ticket, version, atomId, psf, null);
        }
        
        /// <remarks/>
        public void getAtomSubsetMembershipsAsync(string ticket, string version, string atomId, psf psf, object userState) {
            // Lazy initialisation of the shared completion callback for this operation; it is not
            // thread-synchronised, but creating the delegate twice does no harm.
            if ((this.getAtomSubsetMembershipsOperationCompleted == null)) {
                this.getAtomSubsetMembershipsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAtomSubsetMembershipsOperationCompleted);
            }
            // Returns immediately. The outcome arrives only through
            // getAtomSubsetMembershipsCompleted, including any exception, which is placed in the
            // event args' Error instead of being thrown.
            this.InvokeAsync("getAtomSubsetMemberships", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf}, this.getAtomSubsetMembershipsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the subset-membership Async call; it mirrors the other completion
        /// handlers in this class.
        /// </summary>
        private void OngetAtomSubsetMembershipsOperationCompleted(object arg) {
            // Without a subscriber, a failed call goes unnoticed.
            if ((this.getAtomSubsetMembershipsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed event args take over the raw Results array and expose the returned
                // subsetDTO array to subscribers.
                this.getAtomSubsetMembershipsCompleted(this, new getAtomSubsetMembershipsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public atomTreePositionDTO[] getAtomTreePositions([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string atomId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Synchronous request for an atom's tree positions, using the same four-argument shape
            // (ticket, version, id, psf) as the atom calls above.
            object[] results = this.Invoke("getAtomTreePositions", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf});
            // The response carries one return element, so results has length 1 and index 0 is the
            // value.
            return ((atomTreePositionDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetAtomTreePositions(string ticket, string version, string atomId, psf psf, System.AsyncCallback callback, object asyncState) {
            // The method name passed here must stay in step with the synchronous
            // getAtomTreePositions, or the base class cannot resolve the SOAP metadata.
            return this.BeginInvoke("getAtomTreePositions", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf}, callback, asyncState);
        }
        
        /// <remarks/>
        public atomTreePositionDTO[] EndgetAtomTreePositions(System.IAsyncResult asyncResult) {
            // Rethrows any error raised by the asynchronous request.
            object[] results = this.EndInvoke(asyncResult);
            // Returns the return value at index 0, cast to the operation's result type.
            return ((atomTreePositionDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getAtomTreePositionsAsync(string ticket, string version, string atomId, psf psf) {
            // Forwards with a null userState.
            this.getAtomTreePositionsAsync(ticket, version, atomId, psf, null);
        }
        
        /// <remarks/>
        public void getAtomTreePositionsAsync(string ticket, string version, string atomId, psf psf, object userState) {
            // The field persists on this instance, so all later calls share a single delegate.
            if ((this.getAtomTreePositionsOperationCompleted == null)) {
                this.getAtomTreePositionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAtomTreePositionsOperationCompleted);
            }
            // Starts the request through the event-based pattern. The completion callback is
            // passed explicitly so that the base class can route it to the handler below.
            this.InvokeAsync("getAtomTreePositions", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf}, this.getAtomTreePositionsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Receives the base class's completion data for getAtomTreePositions.
        /// </summary>
        private void OngetAtomTreePositionsOperationCompleted(object arg) {
            if ((this.getAtomTreePositionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises the event with this proxy as sender, so a single handler can serve
                // several proxy instances.
                this.getAtomTreePositionsCompleted(this, new getAtomTreePositionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public sourceAtomClusterTreePositionDTO[] getCodeTreePositions([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string codeId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Five arguments: codeId and rootSourceAbbreviation sit at indexes 2 and 3, and psf
            // moves to index 4. The order must match the parameter order declared above.
            object[] results = this.Invoke("getCodeTreePositions", new object[] {
                        ticket,
                        version,
                        codeId,
                        rootSourceAbbreviation,
                        psf});
            // The result type is shared with the source concept and source descriptor
            // tree-position calls below.
            return ((sourceAtomClusterTreePositionDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetCodeTreePositions(string ticket, string version, string codeId, string rootSourceAbbreviation, psf psf, System.AsyncCallback callback, object asyncState) {
            // Same five-element argument layout as the blocking call; callback and asyncState
            // travel unchanged to the IAsyncResult.
            return this.BeginInvoke("getCodeTreePositions", new object[] {
                        ticket,
                        version,
                        codeId,
                        rootSourceAbbreviation,
                        psf}, callback, asyncState);
        }
        
        /// <remarks/>
        public sourceAtomClusterTreePositionDTO[] EndgetCodeTreePositions(System.IAsyncResult asyncResult) {
            // Completes the Begin call and propagates any fault it hit.
            object[] results = this.EndInvoke(asyncResult);
            // Casts the single return value to the shared tree-position DTO array type.
            return ((sourceAtomClusterTreePositionDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getCodeTreePositionsAsync(string ticket, string version, string codeId, string rootSourceAbbreviation, psf psf) {
            // Null userState overload; it adds rootSourceAbbreviation compared with the atom-level
            // overloads.
            this.getCodeTreePositionsAsync(ticket, version, codeId, rootSourceAbbreviation, psf, null);
        }
        
        /// <remarks/>
        public void getCodeTreePositionsAsync(string ticket, string version, string codeId, string rootSourceAbbreviation, psf psf, object userState) {
            // Creates the completion delegate on first use only.
            if ((this.getCodeTreePositionsOperationCompleted == null)) {
                this.getCodeTreePositionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCodeTreePositionsOperationCompleted);
            }
            // Argument order is codeId, then rootSourceAbbreviation, then psf; swapping the two
            // string arguments would compile but send them under each other's element names.
            this.InvokeAsync("getCodeTreePositions", new object[] {
                        ticket,
                        version,
                        codeId,
                        rootSourceAbbreviation,
                        psf}, this.getCodeTreePositionsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for getCodeTreePositionsAsync.
        /// </summary>
        private void OngetCodeTreePositionsOperationCompleted(object arg) {
            if ((this.getCodeTreePositionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the base class's results for getCodeTreePositionsCompleted subscribers;
                // the Error property carries any failure.
                this.getCodeTreePositionsCompleted(this, new getCodeTreePositionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public sourceAtomClusterTreePositionDTO[] getSourceConceptTreePositions([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string sourceConceptId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Blocking call for source concept tree positions. It has the same argument shape as
            // getCodeTreePositions, except that the identifier is a source concept id.
            object[] results = this.Invoke("getSourceConceptTreePositions", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation,
                        psf});
            // The same return type as the code and descriptor variants, so callers can process all
            // three alike.
            return ((sourceAtomClusterTreePositionDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetSourceConceptTreePositions(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, psf psf, System.AsyncCallback callback, object asyncState) {
            // Starts the asynchronous form. The first element of the array is the ticket argument,
            // sent first in the wrapped request.
            return this.BeginInvoke("getSourceConceptTreePositions", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation,
                        psf}, callback, asyncState);
        }
        
        /// <remarks/>
        public sourceAtomClusterTreePositionDTO[] EndgetSourceConceptTreePositions(System.IAsyncResult asyncResult) {
            // Waits for, then unpacks, the response of the matching Begin call.
            object[] results = this.EndInvoke(asyncResult);
            // The single return element is cast here.
            return ((sourceAtomClusterTreePositionDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getSourceConceptTreePositionsAsync(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, psf psf) {
            // Supplies a null userState to the full overload.
            this.getSourceConceptTreePositionsAsync(ticket, version, sourceConceptId, rootSourceAbbreviation, psf, null);
        }
        
        /// <remarks/>
        public void getSourceConceptTreePositionsAsync(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, psf psf, object userState) {
            // The completion delegate for this operation is stored once per proxy instance.
            if ((this.getSourceConceptTreePositionsOperationCompleted == null)) {
                this.getSourceConceptTreePositionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceConceptTreePositionsOperationCompleted);
            }
            // Queues the request. The completion callback fires on the captured context, or on a
            // thread pool thread when there is none.
            this.InvokeAsync("getSourceConceptTreePositions", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation,
                        psf}, this.getSourceConceptTreePositionsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Dispatches the completion of getSourceConceptTreePositionsAsync.
        /// </summary>
        private void OngetSourceConceptTreePositionsOperationCompleted(object arg) {
            if ((this.getSourceConceptTreePositionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Subscribers read the result from the typed args; reading it after a failure or
                // cancellation is handled by those args, not here.
                this.getSourceConceptTreePositionsCompleted(this, new getSourceConceptTreePositionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public sourceAtomClusterTreePositionDTO[] getSourceDescriptorTreePositions([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string sourceDescriptorId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Blocking call for source descriptor tree positions, with the same five-argument
            // pattern as the two tree-position methods above.
            object[] results = this.Invoke("getSourceDescriptorTreePositions", new object[] {
                        ticket,
                        version,
                        sourceDescriptorId,
                        rootSourceAbbreviation,
                        psf});
            // Index 0 holds the deserialized "return" element.
            return ((sourceAtomClusterTreePositionDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetSourceDescriptorTreePositions(string ticket, string version, string sourceDescriptorId, string rootSourceAbbreviation, psf psf, System.AsyncCallback callback, object asyncState) {
            // The name string must match the synchronous method so the base class finds its SOAP
            // attributes.
            return this.BeginInvoke("getSourceDescriptorTreePositions", new object[] {
                        ticket,
                        version,
                        sourceDescriptorId,
                        rootSourceAbbreviation,
                        psf}, callback, asyncState);
        }
        
        /// <remarks/>
        public sourceAtomClusterTreePositionDTO[] EndgetSourceDescriptorTreePositions(System.IAsyncResult asyncResult) {
            // Passes on any exception stored for the asynchronous request.
            object[] results = this.EndInvoke(asyncResult);
            // Casts the result in the same way as the other tree-position calls.
            return ((sourceAtomClusterTreePositionDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getSourceDescriptorTreePositionsAsync(string ticket, string version, string sourceDescriptorId, string rootSourceAbbreviation, psf psf) {
            // Null userState overload for the descriptor variant.
            this.getSourceDescriptorTreePositionsAsync(ticket, version, sourceDescriptorId, rootSourceAbbreviation, psf, null);
        }
        
        /// <remarks/>
        public void getSourceDescriptorTreePositionsAsync(string ticket, string version, string sourceDescriptorId, string rootSourceAbbreviation, psf psf, object userState) {
            // Lazy creation of the shared callback; afterwards the same delegate is reused.
            if ((this.getSourceDescriptorTreePositionsOperationCompleted == null)) {
                this.getSourceDescriptorTreePositionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceDescriptorTreePositionsOperationCompleted);
            }
            // The argument array mirrors the synchronous parameter list element for element.
            this.InvokeAsync("getSourceDescriptorTreePositions", new object[] {
                        ticket,
                        version,
                        sourceDescriptorId,
                        rootSourceAbbreviation,
                        psf}, this.getSourceDescriptorTreePositionsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the source descriptor tree-position request.
        /// </summary>
        private void OngetSourceDescriptorTreePositionsOperationCompleted(object arg) {
            if ((this.getSourceDescriptorTreePositionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards cancellation and error state unchanged to the event subscribers.
                this.getSourceDescriptorTreePositionsCompleted(this, new getSourceDescriptorTreePositionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public atomTreePositionPathDTO[] getAtomTreePositionPathsToRoot([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string treePositionId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Four arguments, with treePositionId in place of an atom id; the id is expected to
            // come from a tree position returned by one of the calls above.
            object[] results = this.Invoke("getAtomTreePositionPathsToRoot", new object[] {
                        ticket,
                        version,
                        treePositionId,
                        psf});
            // Paths come back as an array of path DTOs from the single return element.
            return ((atomTreePositionPathDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetAtomTreePositionPathsToRoot(string ticket, string version, string treePositionId, psf psf, System.AsyncCallback callback, object asyncState) {
            // Begin form of the paths-to-root request; its argument layout matches the blocking
            // call.
            return this.BeginInvoke("getAtomTreePositionPathsToRoot", new object[] {
                        ticket,
                        version,
                        treePositionId,
                        psf}, callback, asyncState);
        }
        
        /// <remarks/>
        public atomTreePositionPathDTO[] EndgetAtomTreePositionPathsToRoot(System.IAsyncResult asyncResult) {
            // Ends the call started by BegingetAtomTreePositionPathsToRoot and rethrows any
            // failure.
            object[] results = this.EndInvoke(asyncResult);
            // Unpacks index 0 into the path DTO array type.
            return ((atomTreePositionPathDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getAtomTreePositionPathsToRootAsync(string ticket, string version, string treePositionId, psf psf) {
            // Null userState overload.
            this.getAtomTreePositionPathsToRootAsync(ticket, version, treePositionId, psf, null);
        }
        
        /// <remarks/>
        public void getAtomTreePositionPathsToRootAsync(string ticket, string version, string treePositionId, psf psf, object userState) {
            // Uses the same delegate caching rule as every other Async method in this class.
            if ((this.getAtomTreePositionPathsToRootOperationCompleted == null)) {
                this.getAtomTreePositionPathsToRootOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAtomTreePositionPathsToRootOperationCompleted);
            }
            // Starts the event-based call; its result reaches only
            // getAtomTreePositionPathsToRootCompleted.
            this.InvokeAsync("getAtomTreePositionPathsToRoot", new object[] {
                        ticket,
                        version,
                        treePositionId,
                        psf}, this.getAtomTreePositionPathsToRootOperationCompleted, userState);
        }
        
        /// <summary>
        /// Turns the base completion data into the typed event for atom paths to root.
        /// </summary>
        private void OngetAtomTreePositionPathsToRootOperationCompleted(object arg) {
            if ((this.getAtomTreePositionPathsToRootCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Sender is this proxy and user state is the value that was given to the Async
                // call, so handlers can match responses to requests.
                this.getAtomTreePositionPathsToRootCompleted(this, new getAtomTreePositionPathsToRootCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public sourceAtomClusterTreePositionPathDTO[] getCodeTreePositionPathsToRoot([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string treePositionId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Code-level counterpart of the atom paths call; it takes the same four arguments but
            // returns source-level path DTOs.
            object[] results = this.Invoke("getCodeTreePositionPathsToRoot", new object[] {
                        ticket,
                        version,
                        treePositionId,
                        psf});
            // The cast target differs from the atom variant, so the two path calls are not
            // interchangeable.
            return ((sourceAtomClusterTreePositionPathDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetCodeTreePositionPathsToRoot(string ticket, string version, string treePositionId, psf psf, System.AsyncCallback callback, object asyncState) {
            // Argument layout is identical to the synchronous method: ticket, version,
            // treePositionId, psf.
            return this.BeginInvoke("getCodeTreePositionPathsToRoot", new object[] {
                        ticket,
                        version,
                        treePositionId,
                        psf}, callback, asyncState);
        }
        
        /// <remarks/>
        public sourceAtomClusterTreePositionPathDTO[] EndgetCodeTreePositionPathsToRoot(System.IAsyncResult asyncResult) {
            // Completes the request and surfaces server faults as exceptions.
            object[] results = this.EndInvoke(asyncResult);
            // Casts the single return value.
            return ((sourceAtomClusterTreePositionPathDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getCodeTreePositionPathsToRootAsync(string ticket, string version, string treePositionId, psf psf) {
            // Passes null as userState.
            this.getCodeTreePositionPathsToRootAsync(ticket, version, treePositionId, psf, null);
        }
        
        /// <remarks/>
        public void getCodeTreePositionPathsToRootAsync(string ticket, string version, string treePositionId, psf psf, object userState) {
            // Caches the completion callback for code paths to root.
            if ((this.getCodeTreePositionPathsToRootOperationCompleted == null)) {
                this.getCodeTreePositionPathsToRootOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCodeTreePositionPathsToRootOperationCompleted);
            }
            // Starts the request without blocking the caller.
            this.InvokeAsync("getCodeTreePositionPathsToRoot", new object[] {
                        ticket,
                        version,
                        treePositionId,
                        psf}, this.getCodeTreePositionPathsToRootOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for getCodeTreePositionPathsToRootAsync.
        /// </summary>
        private void OngetCodeTreePositionPathsToRootOperationCompleted(object arg) {
            if ((this.getCodeTreePositionPathsToRootCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the base completion data; if nobody subscribed, the outcome is dropped
                // before this point.
                this.getCodeTreePositionPathsToRootCompleted(this, new getCodeTreePositionPathsToRootCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mappingDTO[] getMappings([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string mapsetId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Blocking call that takes a mapset id instead of an atom, code or tree position id,
            // and returns an array of mapping DTOs.
            object[] results = this.Invoke("getMappings", new object[] {
                        ticket,
                        version,
                        mapsetId,
                        psf});
            // The single returned element is cast to the mapping DTO array.
            return ((mappingDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetMappings(string ticket, string version, string mapsetId, psf psf, System.AsyncCallback callback, object asyncState) {
            // Asynchronous start of getMappings; its arguments are in the same order as the
            // blocking call.
            return this.BeginInvoke("getMappings", new object[] {
                        ticket,
                        version,
                        mapsetId,
                        psf}, callback, asyncState);
        }
        
        /// <remarks/>
        public mappingDTO[] EndgetMappings(System.IAsyncResult asyncResult) {
            // Blocks until completion and rethrows any failure.
            object[] results = this.EndInvoke(asyncResult);
            // Casts index 0 as the synchronous variant does.
            return ((mappingDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getMappingsAsync(string ticket, string version, string mapsetId, psf psf) {
            // Null userState overload for getMappingsAsync.
            this.getMappingsAsync(ticket, version, mapsetId, psf, null);
        }
        
        /// <remarks/>
        public void getMappingsAsync(string ticket, string version, string mapsetId, psf psf, object userState) {
            // Creates the mappings completion delegate once per instance.
            if ((this.getMappingsOperationCompleted == null)) {
                this.getMappingsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetMappingsOperationCompleted);
            }
            // Event-based start; the outcome is delivered only through getMappingsCompleted.
            this.InvokeAsync("getMappings", new object[] {
                        ticket,
                        version,
                        mapsetId,
                        psf}, this.getMappingsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Receives the completion data for getMappingsAsync.
        /// </summary>
        private void OngetMappingsOperationCompleted(object arg) {
            if ((this.getMappingsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises getMappingsCompleted with this proxy as sender and the original
                // userState.
                this.getMappingsCompleted(this, new getMappingsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            // Hides the base method with the same behaviour: it cancels the pending event-based
            // call registered under this userState. The cancelled call still completes, with
            // Cancelled set in its event args.
            base.CancelAsync(userState);
        }
    }
}
