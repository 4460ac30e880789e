/*
 * Wraps eleven remote operations of a SOAP web service as methods of a client proxy. Each
 * operation can be called in three ways: a blocking method that sends a wrapped document-literal
 * request and casts the first reply value back to the declared type; a Begin/End pair for the
 * IAsyncResult pattern; and an Async overload pair whose result comes back through a Completed
 * event. Every variant ends in the base protocol's Invoke, BeginInvoke, EndInvoke or InvokeAsync.
 * Each passes the operation name as a string and the arguments as an object array, so both must
 * match the blocking method that carries the SOAP attributes.
 */
namespace normeto.opti.uts {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    public partial class UtsWsContentControllerImplService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Wrapped document-literal means the request body is one element named after the
        /// operation, holding one child per parameter in declaration order. Unqualified keeps those
        /// children out of the service namespace. The Begin and Async variants below carry no
        /// attributes of their own. They reach this metadata only through the operation name
        /// string, so renaming this method without changing those strings breaks them.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public vsCodeDTO[] resolveVSExplicitListDefinitionEntry([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] explicitListDefinitionEntryDTO entry, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Invoke blocks until the reply arrives, and a SOAP fault surfaces here as an
            // exception rather than as a return value. The array must list the arguments in the
            // same count and order as this method's parameters, because the serializer pairs them
            // by position.
            object[] results = this.Invoke("resolveVSExplicitListDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf});
            // Element 0 of the reply holds the value read from the 'return' elements, and the cast
            // assumes the deserializer built exactly this array type.
            return ((vsCodeDTO[])(results[0]));
        }

        /// <summary>
        /// Starts the same request without blocking and returns a handle. The caller must later
        /// pass that handle to EndresolveVSExplicitListDefinitionEntry to get the codes or the
        /// error. callback, if not null, runs once the reply is in, and asyncState is carried on
        /// the handle for it.
        /// </summary>
        public System.IAsyncResult BeginresolveVSExplicitListDefinitionEntry(string ticket, explicitListDefinitionEntryDTO entry, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("resolveVSExplicitListDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf}, callback, asyncState);
        }

        public vsCodeDTO[] EndresolveVSExplicitListDefinitionEntry(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the call is still pending and rethrows any failure from the
            // request, so errors show up here rather than in the Begin call.
            object[] results = this.EndInvoke(asyncResult);
            return ((vsCodeDTO[])(results[0]));
        }

        /// <summary>
        /// Passes a null user state, so a handler cannot tell this completion apart from another
        /// call made the same way.
        /// </summary>
        public void resolveVSExplicitListDefinitionEntryAsync(string ticket, explicitListDefinitionEntryDTO entry, psf psf) {
            this.resolveVSExplicitListDefinitionEntryAsync(ticket, entry, psf, null);
        }

        /// <summary>
        /// Event-based variant: it returns at once, and the outcome arrives through the
        /// resolveVSExplicitListDefinitionEntryCompleted event. userState is handed back unchanged
        /// in the event arguments, so a handler can match a reply to its request.
        /// </summary>
        public void resolveVSExplicitListDefinitionEntryAsync(string ticket, explicitListDefinitionEntryDTO entry, psf psf, object userState) {
            // The completion delegate is created on first use and then reused by every later call
            // on this instance.
            if ((this.resolveVSExplicitListDefinitionEntryOperationCompleted == null)) {
                this.resolveVSExplicitListDefinitionEntryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnresolveVSExplicitListDefinitionEntryOperationCompleted);
            }
            // The base class routes completion back through the delegate, on the synchronization
            // context captured at this call when there is one, such as a UI thread.
            this.InvokeAsync("resolveVSExplicitListDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf}, this.resolveVSExplicitListDefinitionEntryOperationCompleted, userState);
        }

        /// <summary>
        /// Runs when the asynchronous request ends, whether it succeeded, failed or was cancelled.
        /// </summary>
        private void OnresolveVSExplicitListDefinitionEntryOperationCompleted(object arg) {
            // With no subscriber the outcome is dropped without notice, including any error.
            if ((this.resolveVSExplicitListDefinitionEntryCompleted != null)) {
                // arg is the InvokeCompletedEventArgs that the base class built for this request.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Repackages results, error, cancel flag and user state into the
                // operation-specific argument type that the event declares.
                this.resolveVSExplicitListDefinitionEntryCompleted(this, new resolveVSExplicitListDefinitionEntryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Same request shape as resolveVSExplicitListDefinitionEntry, but entry is a
        /// relationDefinitionEntryDTO. The reply is again read from repeated 'return' elements into
        /// vsCodeDTO[].
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public vsCodeDTO[] resolveVSRelationDefinitionEntry([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] relationDefinitionEntryDTO entry, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Argument order here fixes which element each value is serialized into: ticket, then
            // entry, then psf.
            object[] results = this.Invoke("resolveVSRelationDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf});
            // A reply that does not deserialize to vsCodeDTO[] fails on this cast with an
            // InvalidCastException.
            return ((vsCodeDTO[])(results[0]));
        }

        /// <summary>
        /// Pair each handle from this call with EndresolveVSRelationDefinitionEntry. Calling the
        /// End method of a different operation with it gives the wrong result type.
        /// </summary>
        public System.IAsyncResult BeginresolveVSRelationDefinitionEntry(string ticket, relationDefinitionEntryDTO entry, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("resolveVSRelationDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf}, callback, asyncState);
        }

        public vsCodeDTO[] EndresolveVSRelationDefinitionEntry(System.IAsyncResult asyncResult) {
            // Blocks until the reply is in and rethrows a failed request's exception to the
            // caller.
            object[] results = this.EndInvoke(asyncResult);
            return ((vsCodeDTO[])(results[0]));
        }

        public void resolveVSRelationDefinitionEntryAsync(string ticket, relationDefinitionEntryDTO entry, psf psf) {
            // Delegates with a null user state.
            this.resolveVSRelationDefinitionEntryAsync(ticket, entry, psf, null);
        }

        public void resolveVSRelationDefinitionEntryAsync(string ticket, relationDefinitionEntryDTO entry, psf psf, object userState) {
            // Lazily builds the callback once per instance, the same way as the other operations
            // here.
            if ((this.resolveVSRelationDefinitionEntryOperationCompleted == null)) {
                this.resolveVSRelationDefinitionEntryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnresolveVSRelationDefinitionEntryOperationCompleted);
            }
            // Completion is reported through resolveVSRelationDefinitionEntryCompleted, not
            // returned.
            this.InvokeAsync("resolveVSRelationDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf}, this.resolveVSRelationDefinitionEntryOperationCompleted, userState);
        }

        private void OnresolveVSRelationDefinitionEntryOperationCompleted(object arg) {
            // Without a handler the result or error of this call is discarded.
            if ((this.resolveVSRelationDefinitionEntryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The event receives this proxy as sender, with the raw results array, the error,
                // the cancel flag and the caller's user state.
                this.resolveVSRelationDefinitionEntryCompleted(this, new resolveVSRelationDefinitionEntryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// entries carries XmlElement("entries"), so each array item goes out as its own sibling
        /// 'entries' element with no wrapping parent element. A single request can therefore
        /// resolve several definitions together.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public vsCodeDTO[] resolveValueSetDefinition([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute("entries", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] valueSetDefinitionDTO[] entries, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // The whole array travels as one argument, and the serializer expands it into the
            // repeated elements.
            object[] results = this.Invoke("resolveValueSetDefinition", new object[] {
                        ticket,
                        entries,
                        psf});
            // The codes from all entries come back as one flat array in element 0.
            return ((vsCodeDTO[])(results[0]));
        }

        /// <summary>
        /// Non-blocking form. Finish it with EndresolveValueSetDefinition using the returned
        /// handle.
        /// </summary>
        public System.IAsyncResult BeginresolveValueSetDefinition(string ticket, valueSetDefinitionDTO[] entries, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("resolveValueSetDefinition", new object[] {
                        ticket,
                        entries,
                        psf}, callback, asyncState);
        }

        public vsCodeDTO[] EndresolveValueSetDefinition(System.IAsyncResult asyncResult) {
            // Waits for the reply if needed and rethrows any request failure.
            object[] results = this.EndInvoke(asyncResult);
            return ((vsCodeDTO[])(results[0]));
        }

        public void resolveValueSetDefinitionAsync(string ticket, valueSetDefinitionDTO[] entries, psf psf) {
            // Uses a null user state.
            this.resolveValueSetDefinitionAsync(ticket, entries, psf, null);
        }

        public void resolveValueSetDefinitionAsync(string ticket, valueSetDefinitionDTO[] entries, psf psf, object userState) {
            // The shared completion delegate is created only when it is still null.
            if ((this.resolveValueSetDefinitionOperationCompleted == null)) {
                this.resolveValueSetDefinitionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnresolveValueSetDefinitionOperationCompleted);
            }
            // The outcome is delivered later by resolveValueSetDefinitionCompleted.
            this.InvokeAsync("resolveValueSetDefinition", new object[] {
                        ticket,
                        entries,
                        psf}, this.resolveValueSetDefinitionOperationCompleted, userState);
        }

        private void OnresolveValueSetDefinitionOperationCompleted(object arg) {
            // Handlers see nothing unless they subscribed before the reply arrived.
            if ((this.resolveValueSetDefinitionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The raw results array goes into the event arguments for the handler to read.
                this.resolveValueSetDefinitionCompleted(this, new resolveValueSetDefinitionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Takes the same relationDefinitionEntryDTO input as resolveVSRelationDefinitionEntry, but
        /// maps the 'return' elements to vsCodeDetailedDTO[] instead of vsCodeDTO[].
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public vsCodeDetailedDTO[] resolveVSHierarchicalValueSetDefinitionEntry([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] relationDefinitionEntryDTO entry, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Parameter order and count must stay in step with the signature above.
            object[] results = this.Invoke("resolveVSHierarchicalValueSetDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf});
            // The cast uses the detailed type. Copying it from the relation variant as vsCodeDTO[]
            // would fail at run time.
            return ((vsCodeDetailedDTO[])(results[0]));
        }

        /// <summary>
        /// Begin half of the pair. Its handle must reach
        /// EndresolveVSHierarchicalValueSetDefinitionEntry.
        /// </summary>
        public System.IAsyncResult BeginresolveVSHierarchicalValueSetDefinitionEntry(string ticket, relationDefinitionEntryDTO entry, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("resolveVSHierarchicalValueSetDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf}, callback, asyncState);
        }

        public vsCodeDetailedDTO[] EndresolveVSHierarchicalValueSetDefinitionEntry(System.IAsyncResult asyncResult) {
            // EndInvoke blocks until completion, and faults or transport errors are thrown from
            // here.
            object[] results = this.EndInvoke(asyncResult);
            return ((vsCodeDetailedDTO[])(results[0]));
        }

        public void resolveVSHierarchicalValueSetDefinitionEntryAsync(string ticket, relationDefinitionEntryDTO entry, psf psf) {
            // Null user state overload.
            this.resolveVSHierarchicalValueSetDefinitionEntryAsync(ticket, entry, psf, null);
        }

        public void resolveVSHierarchicalValueSetDefinitionEntryAsync(string ticket, relationDefinitionEntryDTO entry, psf psf, object userState) {
            // Delegate built once and reused across calls on this proxy.
            if ((this.resolveVSHierarchicalValueSetDefinitionEntryOperationCompleted == null)) {
                this.resolveVSHierarchicalValueSetDefinitionEntryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnresolveVSHierarchicalValueSetDefinitionEntryOperationCompleted);
            }
            // Returns immediately, and resolveVSHierarchicalValueSetDefinitionEntryCompleted
            // reports the outcome.
            this.InvokeAsync("resolveVSHierarchicalValueSetDefinitionEntry", new object[] {
                        ticket,
                        entry,
                        psf}, this.resolveVSHierarchicalValueSetDefinitionEntryOperationCompleted, userState);
        }

        private void OnresolveVSHierarchicalValueSetDefinitionEntryOperationCompleted(object arg) {
            // Nothing is raised when no handler is attached.
            if ((this.resolveVSHierarchicalValueSetDefinitionEntryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The event arguments get all four completion values.
                this.resolveVSHierarchicalValueSetDefinitionEntryCompleted(this, new resolveVSHierarchicalValueSetDefinitionEntryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Sends a version string with the paging or filtering argument psf and reads the reply as
        /// conceptDTO[].
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public conceptDTO[] getNewConcepts([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // The three values are serialized in this order: ticket, version, psf.
            object[] results = this.Invoke("getNewConcepts", new object[] {
                        ticket,
                        version,
                        psf});
            // Element 0 is the concept list read from the 'return' elements.
            return ((conceptDTO[])(results[0]));
        }
        
        /// <summary>
        /// Async start. EndgetNewConcepts with the same handle yields the concepts or rethrows the
        /// failure.
        /// </summary>
        public System.IAsyncResult BegingetNewConcepts(string ticket, string version, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getNewConcepts", new object[] {
                        ticket,
                        version,
                        psf}, callback, asyncState);
        }
        
        public conceptDTO[] EndgetNewConcepts(System.IAsyncResult asyncResult) {
            // Waits on the handle and rethrows errors from the remote call.
            object[] results = this.EndInvoke(asyncResult);
            return ((conceptDTO[])(results[0]));
        }
        
        public void getNewConceptsAsync(string ticket, string version, psf psf) {
            // Null user state overload.
            this.getNewConceptsAsync(ticket, version, psf, null);
        }
        
        public void getNewConceptsAsync(string ticket, string version, psf psf, object userState) {
            // Lazily creates the completion callback, once per instance.
            if ((this.getNewConceptsOperationCompleted == null)) {
                this.getNewConceptsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetNewConceptsOperationCompleted);
            }
            // The outcome comes back through getNewConceptsCompleted.
            this.InvokeAsync("getNewConcepts", new object[] {
                        ticket,
                        version,
                        psf}, this.getNewConceptsOperationCompleted, userState);
        }
        
        private void OngetNewConceptsOperationCompleted(object arg) {
            // An unsubscribed event means the reply is ignored.
            if ((this.getNewConceptsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Hands the results, error, cancel flag and user state to subscribers.
                this.getNewConceptsCompleted(this, new getNewConceptsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Unlike the others, this method returns void and hands back the count through out
        /// parameters. returnSpecified follows the serializer's Specified pattern: it reports
        /// whether the reply actually contained the return element. It is XmlIgnore'd, so it is
        /// never written to the wire as its own element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void getNewConceptsCount([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] out int @return, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] [System.Xml.Serialization.XmlIgnoreAttribute()] out bool returnSpecified) {
            // Only the two inputs go into the request. The out values are not sent and come back
            // in the results array.
            object[] results = this.Invoke("getNewConceptsCount", new object[] {
                        ticket,
                        version});
            // results[0] is the count and results[1] its presence flag. When the element is
            // missing the count stays 0 and the flag false, so a 0 should be trusted only when
            // returnSpecified is true.
            @return = ((int)(results[0]));
            // The flag is unboxed from the second result slot, which matches the order of the out
            // parameters in the signature.
            returnSpecified = ((bool)(results[1]));
        }

        /// <summary>
        /// The Begin form has no out parameters. Both values are delivered only by
        /// EndgetNewConceptsCount.
        /// </summary>
        public System.IAsyncResult BegingetNewConceptsCount(string ticket, string version, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getNewConceptsCount", new object[] {
                        ticket,
                        version}, callback, asyncState);
        }

        public void EndgetNewConceptsCount(System.IAsyncResult asyncResult, out int @return, out bool returnSpecified) {
            // Blocks until done, then fills both outs from the same two result slots as the
            // blocking call.
            object[] results = this.EndInvoke(asyncResult);
            // Reads the count and its presence flag together, so callers can check the flag before
            // using the number.
            @return = ((int)(results[0]));
            returnSpecified = ((bool)(results[1]));
        }

        public void getNewConceptsCountAsync(string ticket, string version) {
            // Null user state overload.
            this.getNewConceptsCountAsync(ticket, version, null);
        }

        public void getNewConceptsCountAsync(string ticket, string version, object userState) {
            // The callback is built on first use and reused afterwards.
            if ((this.getNewConceptsCountOperationCompleted == null)) {
                this.getNewConceptsCountOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetNewConceptsCountOperationCompleted);
            }
            // The count and flag reach the caller through getNewConceptsCountCompleted.
            this.InvokeAsync("getNewConceptsCount", new object[] {
                        ticket,
                        version}, this.getNewConceptsCountOperationCompleted, userState);
        }

        private void OngetNewConceptsCountOperationCompleted(object arg) {
            // No handler means no notification.
            if ((this.getNewConceptsCountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The raw results array, holding both count and flag, is passed into the event
                // arguments.
                this.getNewConceptsCountCompleted(this, new getNewConceptsCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Returns a single atomDTO rather than an array and takes no psf, so it is a lookup by id,
        /// not a list query.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public atomDTO getAtom([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string atomId) {
            // Arguments in signature order: ticket, version, atomId.
            object[] results = this.Invoke("getAtom", new object[] {
                        ticket,
                        version,
                        atomId});
            // Element 0 is cast to one atomDTO. It is not wrapped in an array.
            return ((atomDTO)(results[0]));
        }

        /// <summary>
        /// Async start, completed by EndgetAtom with the returned handle.
        /// </summary>
        public System.IAsyncResult BegingetAtom(string ticket, string version, string atomId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAtom", new object[] {
                        ticket,
                        version,
                        atomId}, callback, asyncState);
        }

        public atomDTO EndgetAtom(System.IAsyncResult asyncResult) {
            // EndInvoke waits if needed and rethrows any failure.
            object[] results = this.EndInvoke(asyncResult);
            return ((atomDTO)(results[0]));
        }

        public void getAtomAsync(string ticket, string version, string atomId) {
            // Null user state overload.
            this.getAtomAsync(ticket, version, atomId, null);
        }

        public void getAtomAsync(string ticket, string version, string atomId, object userState) {
            // Completion delegate is created lazily, once.
            if ((this.getAtomOperationCompleted == null)) {
                this.getAtomOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAtomOperationCompleted);
            }
            // The result arrives through getAtomCompleted.
            this.InvokeAsync("getAtom", new object[] {
                        ticket,
                        version,
                        atomId}, this.getAtomOperationCompleted, userState);
        }

        private void OngetAtomOperationCompleted(object arg) {
            // Ignored when nothing is subscribed.
            if ((this.getAtomCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the completion data for getAtomCompleted subscribers.
                this.getAtomCompleted(this, new getAtomCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Four inputs: the atom is chosen by version and atomId, and psf comes last, shaping the
        /// attribute list that is returned.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public attributeDTO[] getAtomAttributes([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string atomId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // The four values must stay in this order to match the parameters above.
            object[] results = this.Invoke("getAtomAttributes", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf});
            // Element 0 becomes the attributeDTO[] from the repeated 'return' elements.
            return ((attributeDTO[])(results[0]));
        }

        /// <summary>
        /// Non-blocking start. Pass the handle to EndgetAtomAttributes.
        /// </summary>
        public System.IAsyncResult BegingetAtomAttributes(string ticket, string version, string atomId, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAtomAttributes", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf}, callback, asyncState);
        }

        public attributeDTO[] EndgetAtomAttributes(System.IAsyncResult asyncResult) {
            // Waits for completion and rethrows errors from the remote call.
            object[] results = this.EndInvoke(asyncResult);
            return ((attributeDTO[])(results[0]));
        }

        public void getAtomAttributesAsync(string ticket, string version, string atomId, psf psf) {
            // Null user state overload.
            this.getAtomAttributesAsync(ticket, version, atomId, psf, null);
        }

        public void getAtomAttributesAsync(string ticket, string version, string atomId, psf psf, object userState) {
            // Creates the shared callback only once per proxy instance.
            if ((this.getAtomAttributesOperationCompleted == null)) {
                this.getAtomAttributesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAtomAttributesOperationCompleted);
            }
            // getAtomAttributesCompleted reports the attributes or the error.
            this.InvokeAsync("getAtomAttributes", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf}, this.getAtomAttributesOperationCompleted, userState);
        }

        private void OngetAtomAttributesOperationCompleted(object arg) {
            // Silently skipped when no handler is attached.
            if ((this.getAtomAttributesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The event receives all four completion values.
                this.getAtomAttributesCompleted(this, new getAtomAttributesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Looks up definitions by conceptId instead of atomId, and maps the reply to
        /// conceptDefinitionDTO[].
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public conceptDefinitionDTO[] getConceptDefinitions([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string conceptId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Positional order ticket, version, conceptId, psf must match the signature.
            object[] results = this.Invoke("getConceptDefinitions", new object[] {
                        ticket,
                        version,
                        conceptId,
                        psf});
            // Cast to the concept-specific definition type, which differs from the definitionDTO[]
            // used by the atom and code lookups below.
            return ((conceptDefinitionDTO[])(results[0]));
        }

        /// <summary>
        /// Begin half. Complete it with EndgetConceptDefinitions.
        /// </summary>
        public System.IAsyncResult BegingetConceptDefinitions(string ticket, string version, string conceptId, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getConceptDefinitions", new object[] {
                        ticket,
                        version,
                        conceptId,
                        psf}, callback, asyncState);
        }

        public conceptDefinitionDTO[] EndgetConceptDefinitions(System.IAsyncResult asyncResult) {
            // EndInvoke blocks until the reply and surfaces any fault as an exception.
            object[] results = this.EndInvoke(asyncResult);
            return ((conceptDefinitionDTO[])(results[0]));
        }

        public void getConceptDefinitionsAsync(string ticket, string version, string conceptId, psf psf) {
            // Null user state overload.
            this.getConceptDefinitionsAsync(ticket, version, conceptId, psf, null);
        }

        public void getConceptDefinitionsAsync(string ticket, string version, string conceptId, psf psf, object userState) {
            // The delegate is built once and then reused.
            if ((this.getConceptDefinitionsOperationCompleted == null)) {
                this.getConceptDefinitionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetConceptDefinitionsOperationCompleted);
            }
            // The result comes back via getConceptDefinitionsCompleted.
            this.InvokeAsync("getConceptDefinitions", new object[] {
                        ticket,
                        version,
                        conceptId,
                        psf}, this.getConceptDefinitionsOperationCompleted, userState);
        }

        private void OngetConceptDefinitionsOperationCompleted(object arg) {
            // No subscribers means the outcome is dropped.
            if ((this.getConceptDefinitionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards results, error, cancel flag and user state to the event.
                this.getConceptDefinitionsCompleted(this, new getConceptDefinitionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Same arguments as getAtomAttributes, but the reply is read as definitionDTO[], the type
        /// that getCodeDefinitions also returns.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public definitionDTO[] getAtomDefinitions([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string atomId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Values are serialized in this order: ticket, version, atomId, psf.
            object[] results = this.Invoke("getAtomDefinitions", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf});
            // Element 0 holds the atom's definitions.
            return ((definitionDTO[])(results[0]));
        }

        /// <summary>
        /// Start without blocking, and finish with EndgetAtomDefinitions.
        /// </summary>
        public System.IAsyncResult BegingetAtomDefinitions(string ticket, string version, string atomId, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAtomDefinitions", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf}, callback, asyncState);
        }

        public definitionDTO[] EndgetAtomDefinitions(System.IAsyncResult asyncResult) {
            // Blocks on the handle and rethrows request errors.
            object[] results = this.EndInvoke(asyncResult);
            return ((definitionDTO[])(results[0]));
        }

        public void getAtomDefinitionsAsync(string ticket, string version, string atomId, psf psf) {
            // Null user state overload.
            this.getAtomDefinitionsAsync(ticket, version, atomId, psf, null);
        }

        public void getAtomDefinitionsAsync(string ticket, string version, string atomId, psf psf, object userState) {
            // Lazily sets up the completion callback for this operation.
            if ((this.getAtomDefinitionsOperationCompleted == null)) {
                this.getAtomDefinitionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAtomDefinitionsOperationCompleted);
            }
            // getAtomDefinitionsCompleted carries the outcome.
            this.InvokeAsync("getAtomDefinitions", new object[] {
                        ticket,
                        version,
                        atomId,
                        psf}, this.getAtomDefinitionsOperationCompleted, userState);
        }

        private void OngetAtomDefinitionsOperationCompleted(object arg) {
            // Skipped entirely when no handler is attached.
            if ((this.getAtomDefinitionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Builds the typed arguments from the base class's completion data.
                this.getAtomDefinitionsCompleted(this, new getAtomDefinitionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// The only operation here with five inputs. A definition is found by code together with
        /// rootSourceAbbreviation rather than by a single id, and psf comes last.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public definitionDTO[] getCodeDefinitions([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string code, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // All five values go in signature order. Inserting a parameter means updating this
            // array, the Begin array and the Async array alike.
            object[] results = this.Invoke("getCodeDefinitions", new object[] {
                        ticket,
                        version,
                        code,
                        rootSourceAbbreviation,
                        psf});
            // Reply mapped to definitionDTO[], the same element type as getAtomDefinitions.
            return ((definitionDTO[])(results[0]));
        }

        /// <summary>
        /// Async start taking all five inputs. The handle must go to EndgetCodeDefinitions.
        /// </summary>
        public System.IAsyncResult BegingetCodeDefinitions(string ticket, string version, string code, string rootSourceAbbreviation, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getCodeDefinitions", new object[] {
                        ticket,
                        version,
                        code,
                        rootSourceAbbreviation,
                        psf}, callback, asyncState);
        }

        public definitionDTO[] EndgetCodeDefinitions(System.IAsyncResult asyncResult) {
            // Waits for completion and rethrows any failure from the call.
            object[] results = this.EndInvoke(asyncResult);
            return ((definitionDTO[])(results[0]));
        }

        public void getCodeDefinitionsAsync(string ticket, string version, string code, string rootSourceAbbreviation, psf psf) {
            // Null user state overload.
            this.getCodeDefinitionsAsync(ticket, version, code, rootSourceAbbreviation, psf, null);
        }

        public void getCodeDefinitionsAsync(string ticket, string version, string code, string rootSourceAbbreviation, psf psf, object userState) {
            // Builds the completion delegate on first use.
            if ((this.getCodeDefinitionsOperationCompleted == null)) {
                this.getCodeDefinitionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCodeDefinitionsOperationCompleted);
            }
            // The argument array mirrors the blocking call, and the outcome arrives on
            // getCodeDefinitionsCompleted.
            this.InvokeAsync("getCodeDefinitions", new object[] {
                        ticket,
                        version,
                        code,
                        rootSourceAbbreviation,
                        psf}, this.getCodeDefinitionsOperationCompleted, userState);
        }

        private void OngetCodeDefinitionsOperationCompleted(object arg) {
            // Nothing is raised without a subscriber, so errors go unseen.
            if ((this.getCodeDefinitionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes all four completion values to getCodeDefinitionsCompleted handlers.
                this.getCodeDefinitionsCompleted(this, new getCodeDefinitionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
