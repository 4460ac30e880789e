/*
 * Client-side proxy for a SOAP web service: each remote operation is offered as a blocking call, a
 * Begin/End pair and an event-based Async call. All three styles hand SoapHttpClientProtocol the
 * operation name and an object array of arguments, and the base class does the XML serialization
 * and HTTP exchange. The operation name must match the attributed blocking method, because the
 * base class reads the message shape from that method's attributes. The Async style uses state
 * kept elsewhere in this partial class: a lazily created callback field per operation and a
 * Completed event, which its On…Completed method raises on the context captured when the call
 * started. Every style reads the reply as an object array whose first slot is cast to the
 * operation's return type.
 */
namespace normeto.opti.uts {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class UtsWsContentControllerImplService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// An empty action string sends the request with an empty SOAPAction header. Literal use
        /// with the Wrapped style puts the arguments as child elements of one wrapper element named
        /// after the operation in the request namespace. Unqualified form means those children and
        /// the "return" element carry no namespace prefix, so the service's WSDL must agree on all
        /// of this or the reply will not map onto the return value.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: global::System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public attributeDTO[] getContentViewMemberAttributes([global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string contentViewMemberId, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Invoke blocks the calling thread until the reply is parsed. The array order must
            // follow the method's parameter order, because the base class pairs values with the
            // attributed parameters by position. A SOAP fault surfaces as a SoapException and a
            // transport failure as a WebException, both thrown from here.
            object[] results = this.Invoke("getContentViewMemberAttributes", new object[] {
                        ticket,
                        version,
                        contentViewMemberId,
                        psf});
            // Slot zero holds the deserialized "return" element. When the reply has no such
            // element the slot is null, so the cast yields null rather than an empty array and
            // callers should check for that.
            return ((attributeDTO[])(results[0]));
        }
        
        /// <summary>
        /// Starts the same exchange without blocking and returns at once. The callback runs when
        /// the reply arrives, on a thread chosen by the base class rather than the caller's thread,
        /// and asyncState comes back as the AsyncState of the returned IAsyncResult. Nothing is
        /// delivered unless the matching End method is later called with this result.
        /// </summary>
        public System.IAsyncResult BegingetContentViewMemberAttributes(string ticket, string version, string contentViewMemberId, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getContentViewMemberAttributes", new object[] {
                        ticket,
                        version,
                        contentViewMemberId,
                        psf}, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes a call started by BegingetContentViewMemberAttributes and must receive the
        /// IAsyncResult that method returned; one from another operation would be cast to the wrong
        /// type.
        /// </summary>
        public attributeDTO[] EndgetContentViewMemberAttributes(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the request is still running and rethrows here any fault or
            // transport error that happened while it ran, so a failure is only seen by the caller
            // once End is called.
            object[] results = this.EndInvoke(asyncResult);
            return ((attributeDTO[])(results[0]));
        }
        
        /// <summary>
        /// Convenience overload that passes a null user state, which leaves nothing to tell
        /// overlapping calls apart by when the Completed event fires.
        /// </summary>
        public void getContentViewMemberAttributesAsync(string ticket, string version, string contentViewMemberId, psf psf) {
            this.getContentViewMemberAttributesAsync(ticket, version, contentViewMemberId, psf, null);
        }
        
        /// <summary>
        /// Event-based style: returns immediately, and the outcome arrives through the
        /// getContentViewMemberAttributesCompleted event rather than as a return value. userState
        /// is passed through to the event args so a handler can match a reply to its request.
        /// </summary>
        public void getContentViewMemberAttributesAsync(string ticket, string version, string contentViewMemberId, psf psf, object userState) {
            // The callback delegate is built on first use and then reused for every later call, so
            // repeated calls do not allocate a new delegate each time.
            if ((this.getContentViewMemberAttributesOperationCompleted == null)) {
                this.getContentViewMemberAttributesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetContentViewMemberAttributesOperationCompleted);
            }
            // InvokeAsync records the current synchronization context, so the completion callback,
            // and thus the Completed event, is posted back to it; on a UI thread handlers can
            // touch controls directly.
            this.InvokeAsync("getContentViewMemberAttributes", new object[] {
                        ticket,
                        version,
                        contentViewMemberId,
                        psf}, this.getContentViewMemberAttributesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs on the captured context once the request finishes, whether it succeeded, failed or
        /// was cancelled.
        /// </summary>
        private void OngetContentViewMemberAttributesOperationCompleted(object arg) {
            // With no subscriber the result is dropped, including any error, so a failed call made
            // without a handler goes unnoticed.
            if ((this.getContentViewMemberAttributesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The base class passes an InvokeCompletedEventArgs, and its Results, Error,
                // Cancelled and UserState are copied into the operation-specific args type, with
                // this proxy as the sender.
                this.getContentViewMemberAttributesCompleted(this, new getContentViewMemberAttributesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same document/literal wrapped shape as the other operations; only the wrapper element
        /// name, taken from the method name, differs on the wire.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: global::System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public attributeDTO[] getSourceConceptContentViewMemberAttributes([global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string contentViewMemberId, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Blocking call whose argument array has four entries in parameter order: ticket,
            // version, contentViewMemberId and psf, all sent as unqualified child elements.
            object[] results = this.Invoke("getSourceConceptContentViewMemberAttributes", new object[] {
                        ticket,
                        version,
                        contentViewMemberId,
                        psf});
            // A reply without a "return" element leaves slot zero null, and the cast passes that
            // null through unchanged.
            return ((attributeDTO[])(results[0]));
        }
        
        /// <summary>
        /// Starts the request and returns at once. The base class finds the message description by
        /// the operation name string, so the string must stay identical to the blocking method's
        /// name.
        /// </summary>
        public System.IAsyncResult BegingetSourceConceptContentViewMemberAttributes(string ticket, string version, string contentViewMemberId, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getSourceConceptContentViewMemberAttributes", new object[] {
                        ticket,
                        version,
                        contentViewMemberId,
                        psf}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from BegingetSourceConceptContentViewMemberAttributes; it
        /// blocks until that request ends.
        /// </summary>
        public attributeDTO[] EndgetSourceConceptContentViewMemberAttributes(System.IAsyncResult asyncResult) {
            // Any fault raised during the background exchange is rethrown from this call rather
            // than from the Begin method.
            object[] results = this.EndInvoke(asyncResult);
            return ((attributeDTO[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null user state to the overload that does the work.
        /// </summary>
        public void getSourceConceptContentViewMemberAttributesAsync(string ticket, string version, string contentViewMemberId, psf psf) {
            this.getSourceConceptContentViewMemberAttributesAsync(ticket, version, contentViewMemberId, psf, null);
        }
        
        /// <summary>
        /// Raises getSourceConceptContentViewMemberAttributesCompleted when done instead of
        /// returning a value.
        /// </summary>
        public void getSourceConceptContentViewMemberAttributesAsync(string ticket, string version, string contentViewMemberId, psf psf, object userState) {
            // Lazy, reused creation of the completion delegate, as with the other operations.
            if ((this.getSourceConceptContentViewMemberAttributesOperationCompleted == null)) {
                this.getSourceConceptContentViewMemberAttributesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceConceptContentViewMemberAttributesOperationCompleted);
            }
            // Returns before any network work finishes; the completion is posted to the
            // synchronization context current at this call.
            this.InvokeAsync("getSourceConceptContentViewMemberAttributes", new object[] {
                        ticket,
                        version,
                        contentViewMemberId,
                        psf}, this.getSourceConceptContentViewMemberAttributesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the base class's completion data into the event for this operation.
        /// </summary>
        private void OngetSourceConceptContentViewMemberAttributesOperationCompleted(object arg) {
            // Skips raising when nothing is subscribed, so the outcome, errors included, is
            // discarded.
            if ((this.getSourceConceptContentViewMemberAttributesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error and Cancelled are passed along as they stand, so handlers must check them
                // before reading any result.
                this.getSourceConceptContentViewMemberAttributesCompleted(this, new getSourceConceptContentViewMemberAttributesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Wrapper element and namespaces follow the same pattern as the operations above; the psf
        /// argument is serialized like the string arguments, as an unqualified child element.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: global::System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public attributeDTO[] getAtomContentViewMemberAttributes([global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string contentViewMemberId, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Blocks until the reply is parsed; faults and transport errors are thrown from here.
            object[] results = this.Invoke("getAtomContentViewMemberAttributes", new object[] {
                        ticket,
                        version,
                        contentViewMemberId,
                        psf});
            // Yields null instead of an empty array when the reply carries no "return" element.
            return ((attributeDTO[])(results[0]));
        }
        
        /// <summary>
        /// asyncState is only carried through to the IAsyncResult; it is not sent to the service.
        /// </summary>
        public System.IAsyncResult BegingetAtomContentViewMemberAttributes(string ticket, string version, string contentViewMemberId, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAtomContentViewMemberAttributes", new object[] {
                        ticket,
                        version,
                        contentViewMemberId,
                        psf}, callback, asyncState);
        }
        
        /// <summary>
        /// Pairs with BegingetAtomContentViewMemberAttributes and waits if the request is still
        /// running.
        /// </summary>
        public attributeDTO[] EndgetAtomContentViewMemberAttributes(System.IAsyncResult asyncResult) {
            // EndInvoke rethrows any failure from the exchange and otherwise returns the parsed
            // outputs.
            object[] results = this.EndInvoke(asyncResult);
            return ((attributeDTO[])(results[0]));
        }
        
        /// <summary>
        /// Null user state variant of the event-based call.
        /// </summary>
        public void getAtomContentViewMemberAttributesAsync(string ticket, string version, string contentViewMemberId, psf psf) {
            this.getAtomContentViewMemberAttributesAsync(ticket, version, contentViewMemberId, psf, null);
        }
        
        /// <summary>
        /// Outcome is delivered through getAtomContentViewMemberAttributesCompleted, with userState
        /// copied into the event args.
        /// </summary>
        public void getAtomContentViewMemberAttributesAsync(string ticket, string version, string contentViewMemberId, psf psf, object userState) {
            // Creates the shared completion delegate once; later calls reuse the stored instance.
            if ((this.getAtomContentViewMemberAttributesOperationCompleted == null)) {
                this.getAtomContentViewMemberAttributesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAtomContentViewMemberAttributesOperationCompleted);
            }
            // The captured synchronization context decides which thread runs the completion
            // handler.
            this.InvokeAsync("getAtomContentViewMemberAttributes", new object[] {
                        ticket,
                        version,
                        contentViewMemberId,
                        psf}, this.getAtomContentViewMemberAttributesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the atom attribute request.
        /// </summary>
        private void OngetAtomContentViewMemberAttributesOperationCompleted(object arg) {
            // Does nothing when no handler is attached, so the reply is lost.
            if ((this.getAtomContentViewMemberAttributesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the raw result array, error, cancel flag and user state into the typed
                // event args.
                this.getAtomContentViewMemberAttributesCompleted(this, new getAtomContentViewMemberAttributesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Unlike the attribute operations, this one takes no psf argument and its return element
        /// maps to a single atomDTO rather than an array.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: global::System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public atomDTO getDefaultPreferredAtom([global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string atomClusterId, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation) {
            // Four arguments in parameter order: ticket, version, atomClusterId and
            // rootSourceAbbreviation.
            object[] results = this.Invoke("getDefaultPreferredAtom", new object[] {
                        ticket,
                        version,
                        atomClusterId,
                        rootSourceAbbreviation});
            // Slot zero is cast to a single atomDTO; a missing "return" element yields null, which
            // is the only sign that no atom came back.
            return ((atomDTO)(results[0]));
        }
        
        /// <summary>
        /// Same four arguments as the blocking form, plus the callback and asyncState used by the
        /// asynchronous pattern.
        /// </summary>
        public System.IAsyncResult BegingetDefaultPreferredAtom(string ticket, string version, string atomClusterId, string rootSourceAbbreviation, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getDefaultPreferredAtom", new object[] {
                        ticket,
                        version,
                        atomClusterId,
                        rootSourceAbbreviation}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns one atomDTO, or null under the same conditions as the blocking form.
        /// </summary>
        public atomDTO EndgetDefaultPreferredAtom(System.IAsyncResult asyncResult) {
            // Waits for the request and rethrows any failure that occurred during it.
            object[] results = this.EndInvoke(asyncResult);
            return ((atomDTO)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void getDefaultPreferredAtomAsync(string ticket, string version, string atomClusterId, string rootSourceAbbreviation) {
            this.getDefaultPreferredAtomAsync(ticket, version, atomClusterId, rootSourceAbbreviation, null);
        }
        
        /// <summary>
        /// Event-based form; the atom arrives through getDefaultPreferredAtomCompleted.
        /// </summary>
        public void getDefaultPreferredAtomAsync(string ticket, string version, string atomClusterId, string rootSourceAbbreviation, object userState) {
            // One delegate instance is kept and reused for all calls of this operation.
            if ((this.getDefaultPreferredAtomOperationCompleted == null)) {
                this.getDefaultPreferredAtomOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDefaultPreferredAtomOperationCompleted);
            }
            // Same argument order as the blocking call; InvokeAsync returns before the request
            // completes.
            this.InvokeAsync("getDefaultPreferredAtom", new object[] {
                        ticket,
                        version,
                        atomClusterId,
                        rootSourceAbbreviation}, this.getDefaultPreferredAtomOperationCompleted, userState);
        }
        
        /// <summary>
        /// Posted to the captured context when the request ends.
        /// </summary>
        private void OngetDefaultPreferredAtomOperationCompleted(object arg) {
            // Without a subscriber, the atom or error is dropped.
            if ((this.getDefaultPreferredAtomCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Copies the base class's completion data into the typed args for this operation.
                this.getDefaultPreferredAtomCompleted(this, new getDefaultPreferredAtomCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes only three arguments and no psf; the single returned element maps to one termDTO.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: global::System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public termDTO getTerm([global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string termId) {
            // The array has three entries, so its order must still follow ticket, version, termId
            // exactly.
            object[] results = this.Invoke("getTerm", new object[] {
                        ticket,
                        version,
                        termId});
            // Cast to a single termDTO; null when the reply has no "return" element.
            return ((termDTO)(results[0]));
        }
        
        /// <summary>
        /// Starts the three-argument request in the background.
        /// </summary>
        public System.IAsyncResult BegingetTerm(string ticket, string version, string termId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTerm", new object[] {
                        ticket,
                        version,
                        termId}, callback, asyncState);
        }
        
        /// <summary>
        /// Must get the IAsyncResult from BegingetTerm; it blocks until that request finishes.
        /// </summary>
        public termDTO EndgetTerm(System.IAsyncResult asyncResult) {
            // Rethrows any fault or transport error from the background exchange.
            object[] results = this.EndInvoke(asyncResult);
            return ((termDTO)(results[0]));
        }
        
        /// <summary>
        /// Null user state variant.
        /// </summary>
        public void getTermAsync(string ticket, string version, string termId) {
            this.getTermAsync(ticket, version, termId, null);
        }
        
        /// <summary>
        /// Result is reported through getTermCompleted instead of a return value.
        /// </summary>
        public void getTermAsync(string ticket, string version, string termId, object userState) {
            // Builds the completion delegate only on the first event-based call.
            if ((this.getTermOperationCompleted == null)) {
                this.getTermOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTermOperationCompleted);
            }
            // Returns immediately; completion is posted to the context captured here.
            this.InvokeAsync("getTerm", new object[] {
                        ticket,
                        version,
                        termId}, this.getTermOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the term request.
        /// </summary>
        private void OngetTermOperationCompleted(object arg) {
            // Skips when nobody listens, so the reply and any error are discarded.
            if ((this.getTermCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes the result, error, cancel flag and user state through unchanged.
                this.getTermCompleted(this, new getTermCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Reuses the term identifier but returns an array of atoms and accepts a psf argument,
        /// unlike getTerm.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: global::System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public atomDTO[] getTermAtoms([global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string termId, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Four arguments in parameter order: ticket, version, termId, psf.
            object[] results = this.Invoke("getTermAtoms", new object[] {
                        ticket,
                        version,
                        termId,
                        psf});
            // An absent "return" element produces null, not an empty array.
            return ((atomDTO[])(results[0]));
        }
        
        /// <summary>
        /// Background form of getTermAtoms; asyncState stays on the client side.
        /// </summary>
        public System.IAsyncResult BegingetTermAtoms(string ticket, string version, string termId, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getTermAtoms", new object[] {
                        ticket,
                        version,
                        termId,
                        psf}, callback, asyncState);
        }
        
        /// <summary>
        /// Pairs with BegingetTermAtoms and rethrows failures from the exchange.
        /// </summary>
        public atomDTO[] EndgetTermAtoms(System.IAsyncResult asyncResult) {
            // Blocks if the request has not finished yet.
            object[] results = this.EndInvoke(asyncResult);
            return ((atomDTO[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void getTermAtomsAsync(string ticket, string version, string termId, psf psf) {
            this.getTermAtomsAsync(ticket, version, termId, psf, null);
        }
        
        /// <summary>
        /// Outcome arrives through getTermAtomsCompleted.
        /// </summary>
        public void getTermAtomsAsync(string ticket, string version, string termId, psf psf, object userState) {
            // Delegate is created once and kept for reuse.
            if ((this.getTermAtomsOperationCompleted == null)) {
                this.getTermAtomsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTermAtomsOperationCompleted);
            }
            // Non-blocking; the completion is posted to the caller's captured context.
            this.InvokeAsync("getTermAtoms", new object[] {
                        ticket,
                        version,
                        termId,
                        psf}, this.getTermAtomsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the term atoms request.
        /// </summary>
        private void OngetTermAtomsOperationCompleted(object arg) {
            // Without a subscriber the outcome is dropped.
            if ((this.getTermAtomsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Builds the typed args from the base class's completion data.
                this.getTermAtomsCompleted(this, new getTermAtomsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same wrapped literal shape; the identifier element is named mapObjectId on the wire
        /// because the parameter name is used as the element name.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: global::System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public attributeDTO[] getMapObjectAttributes([global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string mapObjectId, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Arguments go in parameter order: ticket, version, mapObjectId, psf.
            object[] results = this.Invoke("getMapObjectAttributes", new object[] {
                        ticket,
                        version,
                        mapObjectId,
                        psf});
            // Null rather than an empty array when no "return" element is present.
            return ((attributeDTO[])(results[0]));
        }
        
        /// <summary>
        /// Background form of getMapObjectAttributes.
        /// </summary>
        public System.IAsyncResult BegingetMapObjectAttributes(string ticket, string version, string mapObjectId, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getMapObjectAttributes", new object[] {
                        ticket,
                        version,
                        mapObjectId,
                        psf}, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the matching Begin call and rethrows its failures.
        /// </summary>
        public attributeDTO[] EndgetMapObjectAttributes(System.IAsyncResult asyncResult) {
            // Waits for completion if the request is still running.
            object[] results = this.EndInvoke(asyncResult);
            return ((attributeDTO[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void getMapObjectAttributesAsync(string ticket, string version, string mapObjectId, psf psf) {
            this.getMapObjectAttributesAsync(ticket, version, mapObjectId, psf, null);
        }
        
        /// <summary>
        /// Result is reported through getMapObjectAttributesCompleted.
        /// </summary>
        public void getMapObjectAttributesAsync(string ticket, string version, string mapObjectId, psf psf, object userState) {
            // Reuses one completion delegate across calls.
            if ((this.getMapObjectAttributesOperationCompleted == null)) {
                this.getMapObjectAttributesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetMapObjectAttributesOperationCompleted);
            }
            // Returns before the request finishes.
            this.InvokeAsync("getMapObjectAttributes", new object[] {
                        ticket,
                        version,
                        mapObjectId,
                        psf}, this.getMapObjectAttributesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the map object attribute request.
        /// </summary>
        private void OngetMapObjectAttributesOperationCompleted(object arg) {
            // Ignored when no handler is attached.
            if ((this.getMapObjectAttributesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Copies the completion data into the operation's event args.
                this.getMapObjectAttributesCompleted(this, new getMapObjectAttributesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends the same mapObjectId argument as getMapObjectAttributes but returns mappingDTO
        /// elements.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: global::System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mappingDTO[] getMapObjectFromMapping([global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string mapObjectId, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Argument order follows the parameters: ticket, version, mapObjectId, psf.
            object[] results = this.Invoke("getMapObjectFromMapping", new object[] {
                        ticket,
                        version,
                        mapObjectId,
                        psf});
            // Cast to a mappingDTO array; null when the reply omits the "return" element.
            return ((mappingDTO[])(results[0]));
        }
        
        /// <summary>
        /// Background form; the callback fires when the reply is in.
        /// </summary>
        public System.IAsyncResult BegingetMapObjectFromMapping(string ticket, string version, string mapObjectId, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getMapObjectFromMapping", new object[] {
                        ticket,
                        version,
                        mapObjectId,
                        psf}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from BegingetMapObjectFromMapping; failures are rethrown
        /// here.
        /// </summary>
        public mappingDTO[] EndgetMapObjectFromMapping(System.IAsyncResult asyncResult) {
            // Blocks until the request completes.
            object[] results = this.EndInvoke(asyncResult);
            return ((mappingDTO[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void getMapObjectFromMappingAsync(string ticket, string version, string mapObjectId, psf psf) {
            this.getMapObjectFromMappingAsync(ticket, version, mapObjectId, psf, null);
        }
        
        /// <summary>
        /// Outcome arrives through getMapObjectFromMappingCompleted.
        /// </summary>
        public void getMapObjectFromMappingAsync(string ticket, string version, string mapObjectId, psf psf, object userState) {
            // Completion delegate is created lazily and then reused.
            if ((this.getMapObjectFromMappingOperationCompleted == null)) {
                this.getMapObjectFromMappingOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetMapObjectFromMappingOperationCompleted);
            }
            // Non-blocking call posted back to the captured context on completion.
            this.InvokeAsync("getMapObjectFromMapping", new object[] {
                        ticket,
                        version,
                        mapObjectId,
                        psf}, this.getMapObjectFromMappingOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the from-mapping request.
        /// </summary>
        private void OngetMapObjectFromMappingOperationCompleted(object arg) {
            // Discards the outcome when nobody is subscribed.
            if ((this.getMapObjectFromMappingCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes result, error, cancel flag and user state into the typed args.
                this.getMapObjectFromMappingCompleted(this, new getMapObjectFromMappingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same signature and wire shape as getMapObjectFromMapping; only the operation name, and
        /// so the wrapper element, differs.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: global::System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mappingDTO[] getMapObjectToMapping([global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string mapObjectId, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Because both mapping operations take identical arguments, the operation name string
            // is the only thing that selects this one.
            object[] results = this.Invoke("getMapObjectToMapping", new object[] {
                        ticket,
                        version,
                        mapObjectId,
                        psf});
            // Null when the reply carries no "return" element.
            return ((mappingDTO[])(results[0]));
        }
        
        /// <summary>
        /// Background form of getMapObjectToMapping.
        /// </summary>
        public System.IAsyncResult BegingetMapObjectToMapping(string ticket, string version, string mapObjectId, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getMapObjectToMapping", new object[] {
                        ticket,
                        version,
                        mapObjectId,
                        psf}, callback, asyncState);
        }
        
        /// <summary>
        /// Pairs with BegingetMapObjectToMapping and rethrows any failure.
        /// </summary>
        public mappingDTO[] EndgetMapObjectToMapping(System.IAsyncResult asyncResult) {
            // Waits for the request if it is still in progress.
            object[] results = this.EndInvoke(asyncResult);
            return ((mappingDTO[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void getMapObjectToMappingAsync(string ticket, string version, string mapObjectId, psf psf) {
            this.getMapObjectToMappingAsync(ticket, version, mapObjectId, psf, null);
        }
        
        /// <summary>
        /// Result is delivered through getMapObjectToMappingCompleted.
        /// </summary>
        public void getMapObjectToMappingAsync(string ticket, string version, string mapObjectId, psf psf, object userState) {
            // Creates the delegate only once.
            if ((this.getMapObjectToMappingOperationCompleted == null)) {
                this.getMapObjectToMappingOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetMapObjectToMappingOperationCompleted);
            }
            // Returns immediately; completion runs on the captured context.
            this.InvokeAsync("getMapObjectToMapping", new object[] {
                        ticket,
                        version,
                        mapObjectId,
                        psf}, this.getMapObjectToMappingOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the to-mapping request.
        /// </summary>
        private void OngetMapObjectToMappingOperationCompleted(object arg) {
            // No subscriber means the reply is lost.
            if ((this.getMapObjectToMappingCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the base class's completion data in the typed args.
                this.getMapObjectToMappingCompleted(this, new getMapObjectToMappingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The identifier here is sent as a mappingId element, matching the parameter name.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: global::System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public attributeDTO[] getMappingAttributes([global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string mappingId, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Argument order: ticket, version, mappingId, psf.
            object[] results = this.Invoke("getMappingAttributes", new object[] {
                        ticket,
                        version,
                        mappingId,
                        psf});
            // Returns null instead of an empty array when no "return" element is present.
            return ((attributeDTO[])(results[0]));
        }
        
        /// <summary>
        /// Background form of getMappingAttributes.
        /// </summary>
        public System.IAsyncResult BegingetMappingAttributes(string ticket, string version, string mappingId, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getMappingAttributes", new object[] {
                        ticket,
                        version,
                        mappingId,
                        psf}, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the matching Begin call; errors from the exchange surface here.
        /// </summary>
        public attributeDTO[] EndgetMappingAttributes(System.IAsyncResult asyncResult) {
            // Blocks until the request ends.
            object[] results = this.EndInvoke(asyncResult);
            return ((attributeDTO[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void getMappingAttributesAsync(string ticket, string version, string mappingId, psf psf) {
            this.getMappingAttributesAsync(ticket, version, mappingId, psf, null);
        }
        
        /// <summary>
        /// Outcome arrives through getMappingAttributesCompleted.
        /// </summary>
        public void getMappingAttributesAsync(string ticket, string version, string mappingId, psf psf, object userState) {
            // One delegate instance is reused across calls.
            if ((this.getMappingAttributesOperationCompleted == null)) {
                this.getMappingAttributesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetMappingAttributesOperationCompleted);
            }
            // Non-blocking; completion is posted to the captured context.
            this.InvokeAsync("getMappingAttributes", new object[] {
                        ticket,
                        version,
                        mappingId,
                        psf}, this.getMappingAttributesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the mapping attribute request.
        /// </summary>
        private void OngetMappingAttributesOperationCompleted(object arg) {
            // Ignored when no handler is attached.
            if ((this.getMappingAttributesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Copies result, error, cancel flag and user state into the typed args.
                this.getMappingAttributesCompleted(this, new getMappingAttributesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The set identifier is sent as a mapsetId element, with that lowercase s, because the
        /// parameter name becomes the element name and must match what the service expects.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: global::System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public attributeDTO[] getMapSetAttributes([global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string mapsetId, [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Argument order: ticket, version, mapsetId, psf.
            object[] results = this.Invoke("getMapSetAttributes", new object[] {
                        ticket,
                        version,
                        mapsetId,
                        psf});
            // A missing "return" element gives null.
            return ((attributeDTO[])(results[0]));
        }
        
        /// <summary>
        /// Background form of getMapSetAttributes.
        /// </summary>
        public System.IAsyncResult BegingetMapSetAttributes(string ticket, string version, string mapsetId, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getMapSetAttributes", new object[] {
                        ticket,
                        version,
                        mapsetId,
                        psf}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from BegingetMapSetAttributes; it rethrows failures.
        /// </summary>
        public attributeDTO[] EndgetMapSetAttributes(System.IAsyncResult asyncResult) {
            // Waits until the request completes.
            object[] results = this.EndInvoke(asyncResult);
            return ((attributeDTO[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void getMapSetAttributesAsync(string ticket, string version, string mapsetId, psf psf) {
            this.getMapSetAttributesAsync(ticket, version, mapsetId, psf, null);
        }
        
        /// <summary>
        /// Result is reported through getMapSetAttributesCompleted.
        /// </summary>
        public void getMapSetAttributesAsync(string ticket, string version, string mapsetId, psf psf, object userState) {
            // Builds the completion delegate on first use only.
            if ((this.getMapSetAttributesOperationCompleted == null)) {
                this.getMapSetAttributesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetMapSetAttributesOperationCompleted);
            }
            // Returns before the request finishes; the completion runs on the captured context.
            this.InvokeAsync("getMapSetAttributes", new object[] {
                        ticket,
                        version,
                        mapsetId,
                        psf}, this.getMapSetAttributesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the map set attribute request.
        /// </summary>
        private void OngetMapSetAttributesOperationCompleted(object arg) {
            // When nothing is subscribed, the result and any error are discarded.
            if ((this.getMapSetAttributesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Hands the completion data to subscribers with this proxy as the sender.
                this.getMapSetAttributesCompleted(this, new getMapSetAttributesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
