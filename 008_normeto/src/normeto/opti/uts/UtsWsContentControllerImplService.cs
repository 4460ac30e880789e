/*
 * Exposes remote lookup operations of a SOAP service as client methods on a SoapHttpClientProtocol
 * subclass, most of them in three forms: blocking, a Begin/End pair, and event-based XxxAsync. A
 * call packs its arguments in parameter order into an object array and passes it with the
 * operation name to the base class. The base class sends a literal, wrapped SOAP request over HTTP
 * and returns the reply as an object array whose first element is the result. The event-based form
 * caches one SendOrPostCallback per operation in a field and raises the typed XxxCompleted event
 * through a private OnXxxOperationCompleted handler. A Begin call needs its matching End call to
 * yield the result or error.
 */
namespace normeto.opti.uts {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Xml.Schema;
    using System.ComponentModel;
    
    
    public partial class UtsWsContentControllerImplService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public void getCodeAtomsAsync(string ticket, string version, string codeId, string rootSourceAbbreviation, psf psf, object userState) {
            // The completion delegate is built on the first call and reused by later calls of this
            // operation, so repeated calls don't allocate a new one. If two first calls race here,
            // the worst case is two equivalent delegates, both targeting the same handler.
            if ((this.getCodeAtomsOperationCompleted == null)) {
                // The callback is bound to this proxy instance, so completions are reported
                // through this instance's getCodeAtomsCompleted event.
                this.getCodeAtomsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCodeAtomsOperationCompleted);
            }
            // InvokeAsync returns at once. The base class captures the caller's synchronization
            // context and later posts the callback to it, so a caller on a UI thread gets the
            // completion on that thread. The userState comes back unchanged in the event arguments
            // and is what CancelAsync uses to find the call.
            this.InvokeAsync("getCodeAtoms", new object[] {
                        ticket,
                        version,
                        codeId,
                        rootSourceAbbreviation,
                        psf}, this.getCodeAtomsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs once an InvokeAsync call of getCodeAtoms finishes, on the context captured when the
        /// call started. With no subscriber on getCodeAtomsCompleted, the outcome is dropped
        /// without a trace, including any error or cancellation, so subscribe before starting the
        /// call.
        /// </summary>
        private void OngetCodeAtomsOperationCompleted(object arg) {
            if ((this.getCodeAtomsCompleted != null)) {
                // The downcast matches what InvokeAsync hands this callback; any other argument
                // type would throw InvalidCastException here.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are forwarded unchanged into the typed
                // event argument, which is where a subscriber reads the atoms or the failure.
                this.getCodeAtomsCompleted(this, new getCodeAtomsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public attributeDTO[] getCodeAttributes([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string codeId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Invoke finds the SOAP metadata of this method by the name string, so the string must
            // match the C# method name that carries the attributes. Renaming one without the other
            // breaks the call at run time. The array order must follow the declared parameters,
            // because the request elements are filled by position. SOAP faults surface here as
            // SoapException and transport failures as WebException.
            object[] results = this.Invoke("getCodeAttributes", new object[] {
                        ticket,
                        version,
                        codeId,
                        rootSourceAbbreviation,
                        psf});
            // Element 0 of the reply array holds the deserialized "return" elements. The cast
            // holds because the serializer builds that value from this method's declared
            // attributeDTO[] return type.
            return ((attributeDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetCodeAttributes(string ticket, string version, string codeId, string rootSourceAbbreviation, psf psf, System.AsyncCallback callback, object asyncState) {
            // This method has no SOAP attributes of its own. BeginInvoke reuses the metadata of
            // getCodeAttributes, found by name, so the two must stay in step. The callback runs on
            // whichever thread completes the request and is not posted to the caller's
            // synchronization context.
            return this.BeginInvoke("getCodeAttributes", new object[] {
                        ticket,
                        version,
                        codeId,
                        rootSourceAbbreviation,
                        psf}, callback, asyncState);
        }
        
        /// <remarks/>
        public attributeDTO[] EndgetCodeAttributes(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the call is still running and rethrows any fault or transport
            // error from it, so failures of the Begin form appear here. The IAsyncResult must come
            // from BegingetCodeAttributes on this same proxy.
            object[] results = this.EndInvoke(asyncResult);
            // Unpacks the reply the same way as the blocking form: element 0, cast to
            // attributeDTO[].
            return ((attributeDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getCodeAttributesAsync(string ticket, string version, string codeId, string rootSourceAbbreviation, psf psf) {
            // Forwards with a null userState, so this call can't later be singled out by state,
            // for example through CancelAsync.
            this.getCodeAttributesAsync(ticket, version, codeId, rootSourceAbbreviation, psf, null);
        }
        
        /// <remarks/>
        public void getCodeAttributesAsync(string ticket, string version, string codeId, string rootSourceAbbreviation, psf psf, object userState) {
            // Caches the completion delegate lazily, in the same way as the other event-based
            // methods.
            if ((this.getCodeAttributesOperationCompleted == null)) {
                // Binds the callback to OngetCodeAttributesOperationCompleted, which converts the
                // untyped completion into the typed event.
                this.getCodeAttributesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCodeAttributesOperationCompleted);
            }
            // The operation name and argument order must match the blocking getCodeAttributes,
            // whose attributes drive serialization for this path too. The userState passed here
            // reaches subscribers through the event arguments.
            this.InvokeAsync("getCodeAttributes", new object[] {
                        ticket,
                        version,
                        codeId,
                        rootSourceAbbreviation,
                        psf}, this.getCodeAttributesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises nothing when getCodeAttributesCompleted has no subscribers, so a failed call then
        /// goes unnoticed.
        /// </summary>
        private void OngetCodeAttributesOperationCompleted(object arg) {
            if ((this.getCodeAttributesCompleted != null)) {
                // InvokeCompletedEventArgs is the type InvokeAsync supplies to its callback, so
                // this cast matches the caller.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the untyped Results array in getCodeAttributesCompletedEventArgs, so
                // subscribers get the attributes, error, cancel flag and userState in one object.
                this.getCodeAttributesCompleted(this, new getCodeAttributesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public atomClusterRelationDTO[] getCodeCodeRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string codeId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Sends the same five arguments as getCodeAttributes under a different operation name.
            // Only the name string and the result type change, and the name must still match this
            // method for Invoke to find its attributes.
            object[] results = this.Invoke("getCodeCodeRelations", new object[] {
                        ticket,
                        version,
                        codeId,
                        rootSourceAbbreviation,
                        psf});
            // The first reply element is cast to atomClusterRelationDTO[], the type the serializer
            // produced from this method's return declaration.
            return ((atomClusterRelationDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetCodeCodeRelations(string ticket, string version, string codeId, string rootSourceAbbreviation, psf psf, System.AsyncCallback callback, object asyncState) {
            // The callback fires when the request ends, with asyncState available on the
            // IAsyncResult. The relations themselves are reachable only through
            // EndgetCodeCodeRelations.
            return this.BeginInvoke("getCodeCodeRelations", new object[] {
                        ticket,
                        version,
                        codeId,
                        rootSourceAbbreviation,
                        psf}, callback, asyncState);
        }
        
        /// <remarks/>
        public atomClusterRelationDTO[] EndgetCodeCodeRelations(System.IAsyncResult asyncResult) {
            // Blocks until the call completes and rethrows its error. Pass the IAsyncResult
            // returned by BegingetCodeCodeRelations.
            object[] results = this.EndInvoke(asyncResult);
            // Element 0 holds the deserialized relations.
            return ((atomClusterRelationDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getCodeCodeRelationsAsync(string ticket, string version, string codeId, string rootSourceAbbreviation, psf psf) {
            // Delegates to the full overload with no userState.
            this.getCodeCodeRelationsAsync(ticket, version, codeId, rootSourceAbbreviation, psf, null);
        }
        
        /// <remarks/>
        public void getCodeCodeRelationsAsync(string ticket, string version, string codeId, string rootSourceAbbreviation, psf psf, object userState) {
            // Creates the completion delegate on the first event-based call of this operation and
            // reuses it afterwards.
            if ((this.getCodeCodeRelationsOperationCompleted == null)) {
                this.getCodeCodeRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCodeCodeRelationsOperationCompleted);
            }
            // Completion is posted to the caller's captured synchronization context, and from
            // there reaches OngetCodeCodeRelationsOperationCompleted.
            this.InvokeAsync("getCodeCodeRelations", new object[] {
                        ticket,
                        version,
                        codeId,
                        rootSourceAbbreviation,
                        psf}, this.getCodeCodeRelationsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Without a subscriber on getCodeCodeRelationsCompleted, the result and any error of the
        /// call are discarded.
        /// </summary>
        private void OngetCodeCodeRelationsOperationCompleted(object arg) {
            if ((this.getCodeCodeRelationsCompleted != null)) {
                // The cast matches the argument type that InvokeAsync passes to its callback.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Copies the four completion values into the typed argument, so subscribers read
                // the relations from it, not from the raw array.
                this.getCodeCodeRelationsCompleted(this, new getCodeCodeRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public atomClusterRelationDTO[] getCodeSourceConceptRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string codeId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Returns the same atomClusterRelationDTO[] type as getCodeCodeRelations and
            // getCodeSourceDescriptorRelations. A caller can tell these results apart only by
            // which operation produced them. The operation name string selects the service method,
            // and the array order follows the parameters.
            object[] results = this.Invoke("getCodeSourceConceptRelations", new object[] {
                        ticket,
                        version,
                        codeId,
                        rootSourceAbbreviation,
                        psf});
            // Element 0 of the reply is the deserialized array of relations.
            return ((atomClusterRelationDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetCodeSourceConceptRelations(string ticket, string version, string codeId, string rootSourceAbbreviation, psf psf, System.AsyncCallback callback, object asyncState) {
            // BeginInvoke looks up the attributes of getCodeSourceConceptRelations by this name,
            // so this string has to match that method.
            return this.BeginInvoke("getCodeSourceConceptRelations", new object[] {
                        ticket,
                        version,
                        codeId,
                        rootSourceAbbreviation,
                        psf}, callback, asyncState);
        }
        
        /// <remarks/>
        public atomClusterRelationDTO[] EndgetCodeSourceConceptRelations(System.IAsyncResult asyncResult) {
            // Any SOAP fault or HTTP failure of the Begin call is rethrown here, not in the
            // callback.
            object[] results = this.EndInvoke(asyncResult);
            // Uses the same result cast as the blocking form.
            return ((atomClusterRelationDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getCodeSourceConceptRelationsAsync(string ticket, string version, string codeId, string rootSourceAbbreviation, psf psf) {
            // Uses a null userState, so the call can't be targeted individually by CancelAsync.
            this.getCodeSourceConceptRelationsAsync(ticket, version, codeId, rootSourceAbbreviation, psf, null);
        }
        
        /// <remarks/>
        public void getCodeSourceConceptRelationsAsync(string ticket, string version, string codeId, string rootSourceAbbreviation, psf psf, object userState) {
            // Builds the completion delegate lazily on first use and reuses it for later calls.
            if ((this.getCodeSourceConceptRelationsOperationCompleted == null)) {
                this.getCodeSourceConceptRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCodeSourceConceptRelationsOperationCompleted);
            }
            // The arguments are packed in the same order as in the blocking method, whose SOAP
            // attributes describe this request too.
            this.InvokeAsync("getCodeSourceConceptRelations", new object[] {
                        ticket,
                        version,
                        codeId,
                        rootSourceAbbreviation,
                        psf}, this.getCodeSourceConceptRelationsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Fires getCodeSourceConceptRelationsCompleted only when a handler is attached; otherwise
        /// the outcome is lost.
        /// </summary>
        private void OngetCodeSourceConceptRelationsOperationCompleted(object arg) {
            if ((this.getCodeSourceConceptRelationsCompleted != null)) {
                // The cast is valid for arguments supplied by InvokeAsync.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed argument carries the relations along with Error, Cancelled and
                // UserState, exactly as the base class reported them.
                this.getCodeSourceConceptRelationsCompleted(this, new getCodeSourceConceptRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public atomClusterRelationDTO[] getCodeSourceDescriptorRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string codeId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // The operation name and five-argument order must match this method's declaration,
            // because Invoke uses the name to find the attributes and fills request elements by
            // position.
            object[] results = this.Invoke("getCodeSourceDescriptorRelations", new object[] {
                        ticket,
                        version,
                        codeId,
                        rootSourceAbbreviation,
                        psf});
            // Casts the first reply element to the declared relation array type.
            return ((atomClusterRelationDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetCodeSourceDescriptorRelations(string ticket, string version, string codeId, string rootSourceAbbreviation, psf psf, System.AsyncCallback callback, object asyncState) {
            // The callback is not marshalled to the caller's context; code in it that touches UI
            // objects must marshal on its own.
            return this.BeginInvoke("getCodeSourceDescriptorRelations", new object[] {
                        ticket,
                        version,
                        codeId,
                        rootSourceAbbreviation,
                        psf}, callback, asyncState);
        }
        
        /// <remarks/>
        public atomClusterRelationDTO[] EndgetCodeSourceDescriptorRelations(System.IAsyncResult asyncResult) {
            // Waits for completion and surfaces the call's error; the IAsyncResult must come from
            // BegingetCodeSourceDescriptorRelations.
            object[] results = this.EndInvoke(asyncResult);
            // Element 0 is the return value, as in the blocking form.
            return ((atomClusterRelationDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getCodeSourceDescriptorRelationsAsync(string ticket, string version, string codeId, string rootSourceAbbreviation, psf psf) {
            // Forwards with a null userState.
            this.getCodeSourceDescriptorRelationsAsync(ticket, version, codeId, rootSourceAbbreviation, psf, null);
        }
        
        /// <remarks/>
        public void getCodeSourceDescriptorRelationsAsync(string ticket, string version, string codeId, string rootSourceAbbreviation, psf psf, object userState) {
            // Caches the delegate once per proxy instance for this operation.
            if ((this.getCodeSourceDescriptorRelationsOperationCompleted == null)) {
                this.getCodeSourceDescriptorRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCodeSourceDescriptorRelationsOperationCompleted);
            }
            // Starts the call and returns immediately; the outcome arrives later through
            // getCodeSourceDescriptorRelationsCompleted.
            this.InvokeAsync("getCodeSourceDescriptorRelations", new object[] {
                        ticket,
                        version,
                        codeId,
                        rootSourceAbbreviation,
                        psf}, this.getCodeSourceDescriptorRelationsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Does nothing when getCodeSourceDescriptorRelationsCompleted has no subscribers.
        /// </summary>
        private void OngetCodeSourceDescriptorRelationsOperationCompleted(object arg) {
            if ((this.getCodeSourceDescriptorRelationsCompleted != null)) {
                // Downcasts to InvokeCompletedEventArgs, the type InvokeAsync provides.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes Results, Error, Cancelled and UserState through unchanged to the typed
                // event.
                this.getCodeSourceDescriptorRelationsCompleted(this, new getCodeSourceDescriptorRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public conceptDTO getConcept([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string conceptId) {
            // getConcept takes three arguments and no psf, so the array must hold exactly these
            // three in this order. Adding or dropping an element would misalign the request with
            // the declared parameters.
            object[] results = this.Invoke("getConcept", new object[] {
                        ticket,
                        version,
                        conceptId});
            // Unlike the array-returning operations, element 0 here is a single conceptDTO.
            return ((conceptDTO)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetConcept(string ticket, string version, string conceptId, System.AsyncCallback callback, object asyncState) {
            // The three-element argument array mirrors the blocking getConcept, whose attributes
            // BeginInvoke reuses through the name.
            return this.BeginInvoke("getConcept", new object[] {
                        ticket,
                        version,
                        conceptId}, callback, asyncState);
        }
        
        /// <remarks/>
        public conceptDTO EndgetConcept(System.IAsyncResult asyncResult) {
            // Rethrows any error from the Begin call. Pass the IAsyncResult from BegingetConcept.
            object[] results = this.EndInvoke(asyncResult);
            // Casts the reply to a single conceptDTO, as in the blocking form.
            return ((conceptDTO)(results[0]));
        }
        
        /// <remarks/>
        public void getConceptAsync(string ticket, string version, string conceptId) {
            // Delegates with a null userState to the four-argument overload.
            this.getConceptAsync(ticket, version, conceptId, null);
        }
        
        /// <remarks/>
        public void getConceptAsync(string ticket, string version, string conceptId, object userState) {
            // Creates the getConcept completion delegate on first use.
            if ((this.getConceptOperationCompleted == null)) {
                this.getConceptOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetConceptOperationCompleted);
            }
            // Completion is posted to the captured synchronization context and handled by
            // OngetConceptOperationCompleted.
            this.InvokeAsync("getConcept", new object[] {
                        ticket,
                        version,
                        conceptId}, this.getConceptOperationCompleted, userState);
        }
        
        /// <summary>
        /// Unsubscribed completions of getConcept, including errors, are dropped here.
        /// </summary>
        private void OngetConceptOperationCompleted(object arg) {
            if ((this.getConceptCompleted != null)) {
                // The cast matches what InvokeAsync supplies.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the single-concept result and the completion state in
                // getConceptCompletedEventArgs.
                this.getConceptCompleted(this, new getConceptCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public atomRelationDTO[] getConceptAtomRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string conceptId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // The concept-based operations send four arguments: the first two as for the
            // code-based ones, then conceptId and psf. The array must keep that order.
            object[] results = this.Invoke("getConceptAtomRelations", new object[] {
                        ticket,
                        version,
                        conceptId,
                        psf});
            // Element 0 is cast to atomRelationDTO[], a different type from the
            // atomClusterRelationDTO[] returned by the code-based relation calls.
            return ((atomRelationDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetConceptAtomRelations(string ticket, string version, string conceptId, psf psf, System.AsyncCallback callback, object asyncState) {
            // Starts the call without blocking. The result is collected only by
            // EndgetConceptAtomRelations with the returned IAsyncResult.
            return this.BeginInvoke("getConceptAtomRelations", new object[] {
                        ticket,
                        version,
                        conceptId,
                        psf}, callback, asyncState);
        }
        
        /// <remarks/>
        public atomRelationDTO[] EndgetConceptAtomRelations(System.IAsyncResult asyncResult) {
            // Blocks until done if needed, and rethrows the call's fault or transport error.
            object[] results = this.EndInvoke(asyncResult);
            // Uses the same unpacking as the blocking getConceptAtomRelations.
            return ((atomRelationDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getConceptAtomRelationsAsync(string ticket, string version, string conceptId, psf psf) {
            // Supplies a null userState.
            this.getConceptAtomRelationsAsync(ticket, version, conceptId, psf, null);
        }
        
        /// <remarks/>
        public void getConceptAtomRelationsAsync(string ticket, string version, string conceptId, psf psf, object userState) {
            // Builds the delegate once for this operation and reuses it.
            if ((this.getConceptAtomRelationsOperationCompleted == null)) {
                this.getConceptAtomRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetConceptAtomRelationsOperationCompleted);
            }
            // The name string must match getConceptAtomRelations, whose attributes shape the
            // request.
            this.InvokeAsync("getConceptAtomRelations", new object[] {
                        ticket,
                        version,
                        conceptId,
                        psf}, this.getConceptAtomRelationsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getConceptAtomRelationsCompleted only if it has subscribers.
        /// </summary>
        private void OngetConceptAtomRelationsOperationCompleted(object arg) {
            if ((this.getConceptAtomRelationsCompleted != null)) {
                // InvokeAsync passes InvokeCompletedEventArgs, so the cast holds.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed argument exposes the relations with the error, cancel flag and
                // userState.
                this.getConceptAtomRelationsCompleted(this, new getConceptAtomRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public atomDTO[] getConceptAtoms([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string conceptId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Fetches atoms by concept with the same four-argument layout as the other concept
            // operations; only the name string and return type differ.
            object[] results = this.Invoke("getConceptAtoms", new object[] {
                        ticket,
                        version,
                        conceptId,
                        psf});
            // Element 0 is cast to atomDTO[].
            return ((atomDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetConceptAtoms(string ticket, string version, string conceptId, psf psf, System.AsyncCallback callback, object asyncState) {
            // The name must match getConceptAtoms for BeginInvoke to find its SOAP attributes.
            return this.BeginInvoke("getConceptAtoms", new object[] {
                        ticket,
                        version,
                        conceptId,
                        psf}, callback, asyncState);
        }
        
        /// <remarks/>
        public atomDTO[] EndgetConceptAtoms(System.IAsyncResult asyncResult) {
            // Errors of the Begin call appear here, not in the callback.
            object[] results = this.EndInvoke(asyncResult);
            // Element 0 is the atom array.
            return ((atomDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getConceptAtomsAsync(string ticket, string version, string conceptId, psf psf) {
            // Forwards with a null userState.
            this.getConceptAtomsAsync(ticket, version, conceptId, psf, null);
        }
        
        /// <remarks/>
        public void getConceptAtomsAsync(string ticket, string version, string conceptId, psf psf, object userState) {
            // Creates the completion delegate lazily and keeps it for later calls.
            if ((this.getConceptAtomsOperationCompleted == null)) {
                this.getConceptAtomsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetConceptAtomsOperationCompleted);
            }
            // The outcome arrives later via getConceptAtomsCompleted, on the caller's captured
            // context.
            this.InvokeAsync("getConceptAtoms", new object[] {
                        ticket,
                        version,
                        conceptId,
                        psf}, this.getConceptAtomsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Nothing is raised when getConceptAtomsCompleted has no handler.
        /// </summary>
        private void OngetConceptAtomsOperationCompleted(object arg) {
            if ((this.getConceptAtomsCompleted != null)) {
                // The cast matches the InvokeAsync callback argument.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards the four completion values to getConceptAtomsCompletedEventArgs.
                this.getConceptAtomsCompleted(this, new getConceptAtomsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public conceptRelationDTO[] getConceptConceptRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string conceptId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // The argument order is the same as in the other concept operations; the operation
            // name string selects getConceptConceptRelations on the service.
            object[] results = this.Invoke("getConceptConceptRelations", new object[] {
                        ticket,
                        version,
                        conceptId,
                        psf});
            // Element 0 is cast to conceptRelationDTO[].
            return ((conceptRelationDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetConceptConceptRelations(string ticket, string version, string conceptId, psf psf, System.AsyncCallback callback, object asyncState) {
            // The callback runs on the completing thread, not on the caller's synchronization
            // context.
            return this.BeginInvoke("getConceptConceptRelations", new object[] {
                        ticket,
                        version,
                        conceptId,
                        psf}, callback, asyncState);
        }
        
        /// <remarks/>
        public conceptRelationDTO[] EndgetConceptConceptRelations(System.IAsyncResult asyncResult) {
            // Pass the IAsyncResult from BegingetConceptConceptRelations; failures are rethrown
            // here.
            object[] results = this.EndInvoke(asyncResult);
            // Unpacks element 0 as in the blocking form.
            return ((conceptRelationDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getConceptConceptRelationsAsync(string ticket, string version, string conceptId, psf psf) {
            // Delegates with a null userState.
            this.getConceptConceptRelationsAsync(ticket, version, conceptId, psf, null);
        }
        
        /// <remarks/>
        public void getConceptConceptRelationsAsync(string ticket, string version, string conceptId, psf psf, object userState) {
            // Lazily caches the delegate for this operation.
            if ((this.getConceptConceptRelationsOperationCompleted == null)) {
                this.getConceptConceptRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetConceptConceptRelationsOperationCompleted);
            }
            // Returns at once; completion is reported through getConceptConceptRelationsCompleted.
            this.InvokeAsync("getConceptConceptRelations", new object[] {
                        ticket,
                        version,
                        conceptId,
                        psf}, this.getConceptConceptRelationsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Without a subscriber, the outcome of the call is discarded.
        /// </summary>
        private void OngetConceptConceptRelationsOperationCompleted(object arg) {
            if ((this.getConceptConceptRelationsCompleted != null)) {
                // The downcast matches what InvokeAsync supplies.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the relations and completion state for subscribers.
                this.getConceptConceptRelationsCompleted(this, new getConceptConceptRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public attributeDTO[] getConceptAttributes([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string conceptId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Returns the same attributeDTO[] type as getCodeAttributes and
            // getContentViewAttributes, but it is keyed by conceptId, not by a code and root
            // source.
            object[] results = this.Invoke("getConceptAttributes", new object[] {
                        ticket,
                        version,
                        conceptId,
                        psf});
            // Element 0 holds the concept's attributes.
            return ((attributeDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetConceptAttributes(string ticket, string version, string conceptId, psf psf, System.AsyncCallback callback, object asyncState) {
            // The name must match getConceptAttributes so that BeginInvoke picks up its
            // attributes.
            return this.BeginInvoke("getConceptAttributes", new object[] {
                        ticket,
                        version,
                        conceptId,
                        psf}, callback, asyncState);
        }
        
        /// <remarks/>
        public attributeDTO[] EndgetConceptAttributes(System.IAsyncResult asyncResult) {
            // Rethrows any error of the Begin call.
            object[] results = this.EndInvoke(asyncResult);
            // Casts element 0 to attributeDTO[].
            return ((attributeDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getConceptAttributesAsync(string ticket, string version, string conceptId, psf psf) {
            // Forwards with a null userState.
            this.getConceptAttributesAsync(ticket, version, conceptId, psf, null);
        }
        
        /// <remarks/>
        public void getConceptAttributesAsync(string ticket, string version, string conceptId, psf psf, object userState) {
            // Builds the delegate on first use and reuses it afterwards.
            if ((this.getConceptAttributesOperationCompleted == null)) {
                this.getConceptAttributesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetConceptAttributesOperationCompleted);
            }
            // The argument order must match the blocking getConceptAttributes.
            this.InvokeAsync("getConceptAttributes", new object[] {
                        ticket,
                        version,
                        conceptId,
                        psf}, this.getConceptAttributesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises nothing if getConceptAttributesCompleted has no subscribers.
        /// </summary>
        private void OngetConceptAttributesOperationCompleted(object arg) {
            if ((this.getConceptAttributesCompleted != null)) {
                // The cast matches the InvokeAsync callback argument.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes Results, Error, Cancelled and UserState through to the typed event.
                this.getConceptAttributesCompleted(this, new getConceptAttributesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public attributeDTO[] getContentViewAttributes([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string contentViewId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Uses contentViewId in the third position, where the concept operations put
            // conceptId. The four-element order must still follow the declared parameters.
            object[] results = this.Invoke("getContentViewAttributes", new object[] {
                        ticket,
                        version,
                        contentViewId,
                        psf});
            // Element 0 is cast to attributeDTO[].
            return ((attributeDTO[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetContentViewAttributes(string ticket, string version, string contentViewId, psf psf, System.AsyncCallback callback, object asyncState) {
            // BeginInvoke finds the attributes of getContentViewAttributes by this name.
            return this.BeginInvoke("getContentViewAttributes", new object[] {
                        ticket,
                        version,
                        contentViewId,
                        psf}, callback, asyncState);
        }
        
        /// <remarks/>
        public attributeDTO[] EndgetContentViewAttributes(System.IAsyncResult asyncResult) {
            // Waits for completion and rethrows its error.
            object[] results = this.EndInvoke(asyncResult);
            // Element 0 is the attribute array.
            return ((attributeDTO[])(results[0]));
        }
        
        /// <remarks/>
        public void getContentViewAttributesAsync(string ticket, string version, string contentViewId, psf psf) {
            // Delegates with a null userState.
            this.getContentViewAttributesAsync(ticket, version, contentViewId, psf, null);
        }
        
        /// <remarks/>
        public void getContentViewAttributesAsync(string ticket, string version, string contentViewId, psf psf, object userState) {
            // Caches the completion delegate for this operation on first use.
            if ((this.getContentViewAttributesOperationCompleted == null)) {
                this.getContentViewAttributesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetContentViewAttributesOperationCompleted);
            }
            // Completion is posted to the captured context and handled by
            // OngetContentViewAttributesOperationCompleted.
            this.InvokeAsync("getContentViewAttributes", new object[] {
                        ticket,
                        version,
                        contentViewId,
                        psf}, this.getContentViewAttributesOperationCompleted, userState);
        }
        
        /// <summary>
        /// With no subscriber on getContentViewAttributesCompleted, the result and any error are
        /// dropped.
        /// </summary>
        private void OngetContentViewAttributesOperationCompleted(object arg) {
            if ((this.getContentViewAttributesCompleted != null)) {
                // The cast matches the argument InvokeAsync hands its callback.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the attributes and completion state in
                // getContentViewAttributesCompletedEventArgs for subscribers.
                this.getContentViewAttributesCompleted(this, new getContentViewAttributesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
