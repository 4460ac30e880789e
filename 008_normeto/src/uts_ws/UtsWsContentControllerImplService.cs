/*
 * Acts as a client proxy for a remote SOAP service. Each remote operation can be reached in three
 * ways: a blocking call, a Begin/End pair, or an event-based Async method. All three send the same
 * ordered argument array under the same operation name. Every path goes through the base
 * SoapHttpClientProtocol, which serializes the arguments as a document/literal wrapped request,
 * sends it over HTTP, and deserializes the reply into an object array whose first slot holds the
 * return value. Each operation's Async methods share one lazily created callback field, which
 * sends completion to a private handler that raises the matching Completed event. Every operation
 * takes the ticket and version strings first; any identifiers and the psf object follow in
 * signature order.
 */
namespace normeto.opti.uts
{
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;

    public partial class UtsWsContentControllerImplService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The empty first argument sends an empty SOAPAction header. Literal use with the Wrapped
        /// style puts one element named getMapsets, in the request namespace, into the body, with
        /// one child element per parameter. Because the parameters are marked Unqualified, those
        /// children and the reply's return elements carry no namespace, and the service must expect
        /// exactly that shape.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapsetDTO[] getMapsets([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Invoke blocks the calling thread until the reply arrives or the request fails. A
            // SOAP fault from the server is thrown here as a SoapException. The array order must
            // match the parameter order above, because the serializer pairs values with the
            // parameter declarations by position.
            object[] results = this.Invoke("getMapsets", new object[] {
                        ticket,
                        version,
                        psf});
            // Slot 0 holds whatever was read from the return elements. A null there passes through
            // the cast as null, so callers should not assume a non-null array.
            return ((mapsetDTO[])(results[0]));
        }
        
        /// <summary>
        /// Sends the same three-argument request as getMapsets but returns at once. The callback,
        /// if given, may run on a thread other than the caller's. The returned IAsyncResult must
        /// later be handed to EndgetMapsets to obtain the result or observe any failure.
        /// </summary>
        public System.IAsyncResult BegingetMapsets(string ticket, string version, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getMapsets", new object[] {
                        ticket,
                        version,
                        psf}, callback, asyncState);
        }
        
        public mapsetDTO[] EndgetMapsets(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the request is still running. It then rethrows any transport or
            // SOAP error, so failures of a Begin call show up here rather than in BegingetMapsets.
            object[] results = this.EndInvoke(asyncResult);
            return ((mapsetDTO[])(results[0]));
        }
        
        public void getMapsetsAsync(string ticket, string version, psf psf) {
            // Passes null as the user state, so a Completed handler receives null in UserState and
            // cannot tell concurrent getMapsets calls apart by it.
            this.getMapsetsAsync(ticket, version, psf, null);
        }
        
        public void getMapsetsAsync(string ticket, string version, psf psf, object userState) {
            // The delegate is built on the first Async call and cached in the field. Every later
            // call reuses that same delegate instead of allocating a new one.
            if ((this.getMapsetsOperationCompleted == null)) {
                this.getMapsetsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetMapsetsOperationCompleted);
            }
            // InvokeAsync returns immediately. When the call ends, the base class invokes the
            // cached delegate with an InvokeCompletedEventArgs, posting it through the
            // synchronization context captured when the call started (for example a UI thread).
            // The userState travels through unchanged and is also the key CancelAsync accepts for
            // this call.
            this.InvokeAsync("getMapsets", new object[] {
                        ticket,
                        version,
                        psf}, this.getMapsetsOperationCompleted, userState);
        }
        
        private void OngetMapsetsOperationCompleted(object arg) {
            // When nothing is subscribed to getMapsetsCompleted, the result, any error and the
            // cancellation flag are dropped without notice.
            if ((this.getMapsetsCompleted != null)) {
                // The cast holds because this handler is reached only through
                // getMapsetsOperationCompleted, which only InvokeAsync calls.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are forwarded unchanged. A handler
                // should check Error and Cancelled before relying on the result values.
                this.getMapsetsCompleted(this, new getMapsetsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same binding as getMapsets, but the wrapper element is named getRelationAttributes and
        /// has four unqualified children: ticket, version, relationId, psf.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public attributeDTO[] getRelationAttributes([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string relationId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // relationId sits third, between version and psf. Swapping positions in this array
            // would send each value under the wrong element name.
            object[] results = this.Invoke("getRelationAttributes", new object[] {
                        ticket,
                        version,
                        relationId,
                        psf});
            // Reads slot 0 as attributeDTO[]. If the reply holds a different type there, this cast
            // throws InvalidCastException.
            return ((attributeDTO[])(results[0]));
        }
        
        /// <summary>
        /// Non-blocking form of getRelationAttributes. asyncState is returned to the caller through
        /// the IAsyncResult, and the result is retrieved with EndgetRelationAttributes.
        /// </summary>
        public System.IAsyncResult BegingetRelationAttributes(string ticket, string version, string relationId, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getRelationAttributes", new object[] {
                        ticket,
                        version,
                        relationId,
                        psf}, callback, asyncState);
        }
        
        public attributeDTO[] EndgetRelationAttributes(System.IAsyncResult asyncResult) {
            // Must receive the IAsyncResult produced by BegingetRelationAttributes, since the cast
            // that follows assumes that operation's return type.
            object[] results = this.EndInvoke(asyncResult);
            return ((attributeDTO[])(results[0]));
        }
        
        public void getRelationAttributesAsync(string ticket, string version, string relationId, psf psf) {
            // Delegates to the five-argument overload with a null user state.
            this.getRelationAttributesAsync(ticket, version, relationId, psf, null);
        }
        
        public void getRelationAttributesAsync(string ticket, string version, string relationId, psf psf, object userState) {
            // Cached the first time this operation runs asynchronously. This field is separate
            // from the callback fields of the other operations, so their completions never cross.
            if ((this.getRelationAttributesOperationCompleted == null)) {
                this.getRelationAttributesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRelationAttributesOperationCompleted);
            }
            // Starts the request and returns at once. Completion arrives through
            // OngetRelationAttributesOperationCompleted on the captured context.
            this.InvokeAsync("getRelationAttributes", new object[] {
                        ticket,
                        version,
                        relationId,
                        psf}, this.getRelationAttributesOperationCompleted, userState);
        }
        
        private void OngetRelationAttributesOperationCompleted(object arg) {
            // A missing subscriber means the outcome of this asynchronous call is discarded.
            if ((this.getRelationAttributesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the raw results in getRelationAttributesCompletedEventArgs for
                // subscribers. The error and cancellation state pass through as received.
                this.getRelationAttributesCompleted(this, new getRelationAttributesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The request wrapper is named getRelationContentViewMemberships and carries ticket,
        /// version, relationId and psf as unqualified children in that order.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public contentViewDTO[] getRelationContentViewMemberships([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string relationId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Blocks until the service replies. A fault is raised here as SoapException instead of
            // being returned.
            object[] results = this.Invoke("getRelationContentViewMemberships", new object[] {
                        ticket,
                        version,
                        relationId,
                        psf});
            // The reply is read as an array of contentViewDTO. A null slot stays null after the
            // cast.
            return ((contentViewDTO[])(results[0]));
        }
        
        /// <summary>
        /// Same four request values as the blocking call, plus a callback and a caller-supplied
        /// state object that come back through the IAsyncResult.
        /// </summary>
        public System.IAsyncResult BegingetRelationContentViewMemberships(string ticket, string version, string relationId, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getRelationContentViewMemberships", new object[] {
                        ticket,
                        version,
                        relationId,
                        psf}, callback, asyncState);
        }
        
        public contentViewDTO[] EndgetRelationContentViewMemberships(System.IAsyncResult asyncResult) {
            // Blocks if the request has not finished, then rethrows any failure from it before the
            // cast.
            object[] results = this.EndInvoke(asyncResult);
            return ((contentViewDTO[])(results[0]));
        }
        
        public void getRelationContentViewMembershipsAsync(string ticket, string version, string relationId, psf psf) {
            // With a null user state, overlapping calls to this operation all report null in
            // UserState.
            this.getRelationContentViewMembershipsAsync(ticket, version, relationId, psf, null);
        }
        
        public void getRelationContentViewMembershipsAsync(string ticket, string version, string relationId, psf psf, object userState) {
            // Lazy creation means the delegate exists only after the first asynchronous call of
            // this operation.
            if ((this.getRelationContentViewMembershipsOperationCompleted == null)) {
                this.getRelationContentViewMembershipsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRelationContentViewMembershipsOperationCompleted);
            }
            // Asynchronous start. The outcome reaches getRelationContentViewMembershipsCompleted
            // through the handler below.
            this.InvokeAsync("getRelationContentViewMemberships", new object[] {
                        ticket,
                        version,
                        relationId,
                        psf}, this.getRelationContentViewMembershipsOperationCompleted, userState);
        }
        
        private void OngetRelationContentViewMembershipsOperationCompleted(object arg) {
            // Raises the event only when at least one handler is attached.
            if ((this.getRelationContentViewMembershipsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The handler receives the results array unchanged. Error is set instead of a
                // usable result when the call failed.
                this.getRelationContentViewMembershipsCompleted(this, new getRelationContentViewMembershipsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Wrapped document/literal request named getRelationRelations, with the same
        /// four-parameter shape as the other relation lookups.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public relationDTO[] getRelationRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string relationId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // relationId identifies the relation whose related relations are requested, and psf is
            // passed through as given.
            object[] results = this.Invoke("getRelationRelations", new object[] {
                        ticket,
                        version,
                        relationId,
                        psf});
            // Casts slot 0 to relationDTO[]. Nothing here checks for null or an empty array.
            return ((relationDTO[])(results[0]));
        }
        
        public System.IAsyncResult BegingetRelationRelations(string ticket, string version, string relationId, psf psf, System.AsyncCallback callback, object asyncState) {
            // Starts getRelationRelations without blocking. The caller must pair it with
            // EndgetRelationRelations.
            return this.BeginInvoke("getRelationRelations", new object[] {
                        ticket,
                        version,
                        relationId,
                        psf}, callback, asyncState);
        }
        
        public relationDTO[] EndgetRelationRelations(System.IAsyncResult asyncResult) {
            // Any error recorded during the asynchronous request surfaces here as an exception.
            object[] results = this.EndInvoke(asyncResult);
            return ((relationDTO[])(results[0]));
        }
        
        public void getRelationRelationsAsync(string ticket, string version, string relationId, psf psf) {
            this.getRelationRelationsAsync(ticket, version, relationId, psf, null);
        }
        
        public void getRelationRelationsAsync(string ticket, string version, string relationId, psf psf, object userState) {
            // Created once and kept for the lifetime of this proxy instance.
            if ((this.getRelationRelationsOperationCompleted == null)) {
                this.getRelationRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRelationRelationsOperationCompleted);
            }
            // The user state supplied here is what subscribers later see in UserState.
            this.InvokeAsync("getRelationRelations", new object[] {
                        ticket,
                        version,
                        relationId,
                        psf}, this.getRelationRelationsOperationCompleted, userState);
        }
        
        private void OngetRelationRelationsOperationCompleted(object arg) {
            if ((this.getRelationRelationsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards to getRelationRelationsCompleted with sender set to this proxy.
                this.getRelationRelationsCompleted(this, new getRelationRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Wrapper element getRelationSubsetMemberships, with unqualified ticket, version,
        /// relationId and psf children.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public subsetDTO[] getRelationSubsetMemberships([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string relationId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            object[] results = this.Invoke("getRelationSubsetMemberships", new object[] {
                        ticket,
                        version,
                        relationId,
                        psf});
            // The reply is interpreted as subsetDTO[]. A null reply slot yields null.
            return ((subsetDTO[])(results[0]));
        }
        
        public System.IAsyncResult BegingetRelationSubsetMemberships(string ticket, string version, string relationId, psf psf, System.AsyncCallback callback, object asyncState) {
            // Non-blocking variant. Its result and exceptions are delivered only by
            // EndgetRelationSubsetMemberships.
            return this.BeginInvoke("getRelationSubsetMemberships", new object[] {
                        ticket,
                        version,
                        relationId,
                        psf}, callback, asyncState);
        }
        
        public subsetDTO[] EndgetRelationSubsetMemberships(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((subsetDTO[])(results[0]));
        }
        
        public void getRelationSubsetMembershipsAsync(string ticket, string version, string relationId, psf psf) {
            this.getRelationSubsetMembershipsAsync(ticket, version, relationId, psf, null);
        }
        
        public void getRelationSubsetMembershipsAsync(string ticket, string version, string relationId, psf psf, object userState) {
            if ((this.getRelationSubsetMembershipsOperationCompleted == null)) {
                // Reused by every later getRelationSubsetMembershipsAsync call on this instance.
                this.getRelationSubsetMembershipsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRelationSubsetMembershipsOperationCompleted);
            }
            this.InvokeAsync("getRelationSubsetMemberships", new object[] {
                        ticket,
                        version,
                        relationId,
                        psf}, this.getRelationSubsetMembershipsOperationCompleted, userState);
        }
        
        private void OngetRelationSubsetMembershipsOperationCompleted(object arg) {
            if ((this.getRelationSubsetMembershipsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Subscribers get the same Error and Cancelled values the base class reported, so
                // they must test them first.
                this.getRelationSubsetMembershipsCompleted(this, new getRelationSubsetMembershipsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Unlike the relation lookups, this request carries no identifier: its wrapper
        /// getRootAtomTreePositions holds only ticket, version and psf.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public atomTreePositionDTO[] getRootAtomTreePositions([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Three-element argument array, matching the three parameters in order.
            object[] results = this.Invoke("getRootAtomTreePositions", new object[] {
                        ticket,
                        version,
                        psf});
            // Returns the reply as atomTreePositionDTO[], or null when slot 0 is null.
            return ((atomTreePositionDTO[])(results[0]));
        }
        
        public System.IAsyncResult BegingetRootAtomTreePositions(string ticket, string version, psf psf, System.AsyncCallback callback, object asyncState) {
            // Starts the three-argument request asynchronously. Pair it with
            // EndgetRootAtomTreePositions.
            return this.BeginInvoke("getRootAtomTreePositions", new object[] {
                        ticket,
                        version,
                        psf}, callback, asyncState);
        }
        
        public atomTreePositionDTO[] EndgetRootAtomTreePositions(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((atomTreePositionDTO[])(results[0]));
        }
        
        public void getRootAtomTreePositionsAsync(string ticket, string version, psf psf) {
            this.getRootAtomTreePositionsAsync(ticket, version, psf, null);
        }
        
        public void getRootAtomTreePositionsAsync(string ticket, string version, psf psf, object userState) {
            // Cached on first use, as with the other operations.
            if ((this.getRootAtomTreePositionsOperationCompleted == null)) {
                this.getRootAtomTreePositionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRootAtomTreePositionsOperationCompleted);
            }
            this.InvokeAsync("getRootAtomTreePositions", new object[] {
                        ticket,
                        version,
                        psf}, this.getRootAtomTreePositionsOperationCompleted, userState);
        }
        
        private void OngetRootAtomTreePositionsOperationCompleted(object arg) {
            if ((this.getRootAtomTreePositionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards the untouched result array along with its error, cancellation and
                // user-state values.
                this.getRootAtomTreePositionsCompleted(this, new getRootAtomTreePositionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same three-parameter shape as getRootAtomTreePositions, but the wrapper is named
        /// getRootCodeTreePositions.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public sourceAtomClusterTreePositionDTO[] getRootCodeTreePositions([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            object[] results = this.Invoke("getRootCodeTreePositions", new object[] {
                        ticket,
                        version,
                        psf});
            // The reply is read as sourceAtomClusterTreePositionDTO[], the same element type the
            // two following root operations return.
            return ((sourceAtomClusterTreePositionDTO[])(results[0]));
        }
        
        public System.IAsyncResult BegingetRootCodeTreePositions(string ticket, string version, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getRootCodeTreePositions", new object[] {
                        ticket,
                        version,
                        psf}, callback, asyncState);
        }
        
        public sourceAtomClusterTreePositionDTO[] EndgetRootCodeTreePositions(System.IAsyncResult asyncResult) {
            // Rethrows any failure of the asynchronous request, then casts its slot 0.
            object[] results = this.EndInvoke(asyncResult);
            return ((sourceAtomClusterTreePositionDTO[])(results[0]));
        }
        
        public void getRootCodeTreePositionsAsync(string ticket, string version, psf psf) {
            this.getRootCodeTreePositionsAsync(ticket, version, psf, null);
        }
        
        public void getRootCodeTreePositionsAsync(string ticket, string version, psf psf, object userState) {
            if ((this.getRootCodeTreePositionsOperationCompleted == null)) {
                this.getRootCodeTreePositionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRootCodeTreePositionsOperationCompleted);
            }
            // Returns immediately. Completion goes through
            // OngetRootCodeTreePositionsOperationCompleted.
            this.InvokeAsync("getRootCodeTreePositions", new object[] {
                        ticket,
                        version,
                        psf}, this.getRootCodeTreePositionsOperationCompleted, userState);
        }
        
        private void OngetRootCodeTreePositionsOperationCompleted(object arg) {
            if ((this.getRootCodeTreePositionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getRootCodeTreePositionsCompleted(this, new getRootCodeTreePositionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The wrapper is named getRootSourceConceptTreePositions and takes ticket, version and psf
        /// only.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public sourceAtomClusterTreePositionDTO[] getRootSourceConceptTreePositions([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            object[] results = this.Invoke("getRootSourceConceptTreePositions", new object[] {
                        ticket,
                        version,
                        psf});
            // Shares its return type with getRootCodeTreePositions and
            // getRootSourceDescriptorTreePositions. Only the operation name sent to the service
            // differs.
            return ((sourceAtomClusterTreePositionDTO[])(results[0]));
        }
        
        public System.IAsyncResult BegingetRootSourceConceptTreePositions(string ticket, string version, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getRootSourceConceptTreePositions", new object[] {
                        ticket,
                        version,
                        psf}, callback, asyncState);
        }
        
        public sourceAtomClusterTreePositionDTO[] EndgetRootSourceConceptTreePositions(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            // The asynchronous result must come from BegingetRootSourceConceptTreePositions so the
            // operation name and reply shape match.
            return ((sourceAtomClusterTreePositionDTO[])(results[0]));
        }
        
        public void getRootSourceConceptTreePositionsAsync(string ticket, string version, psf psf) {
            this.getRootSourceConceptTreePositionsAsync(ticket, version, psf, null);
        }
        
        public void getRootSourceConceptTreePositionsAsync(string ticket, string version, psf psf, object userState) {
            if ((this.getRootSourceConceptTreePositionsOperationCompleted == null)) {
                this.getRootSourceConceptTreePositionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRootSourceConceptTreePositionsOperationCompleted);
            }
            this.InvokeAsync("getRootSourceConceptTreePositions", new object[] {
                        ticket,
                        version,
                        psf}, this.getRootSourceConceptTreePositionsOperationCompleted, userState);
        }
        
        private void OngetRootSourceConceptTreePositionsOperationCompleted(object arg) {
            if ((this.getRootSourceConceptTreePositionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises getRootSourceConceptTreePositionsCompleted only when it has subscribers.
                this.getRootSourceConceptTreePositionsCompleted(this, new getRootSourceConceptTreePositionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The third root-level lookup, with the wrapper getRootSourceDescriptorTreePositions and
        /// the same three parameters.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public sourceAtomClusterTreePositionDTO[] getRootSourceDescriptorTreePositions([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            object[] results = this.Invoke("getRootSourceDescriptorTreePositions", new object[] {
                        ticket,
                        version,
                        psf});
            // Returns sourceAtomClusterTreePositionDTO[] as read from slot 0, null included.
            return ((sourceAtomClusterTreePositionDTO[])(results[0]));
        }
        
        public System.IAsyncResult BegingetRootSourceDescriptorTreePositions(string ticket, string version, psf psf, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getRootSourceDescriptorTreePositions", new object[] {
                        ticket,
                        version,
                        psf}, callback, asyncState);
        }
        
        public sourceAtomClusterTreePositionDTO[] EndgetRootSourceDescriptorTreePositions(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((sourceAtomClusterTreePositionDTO[])(results[0]));
        }
        
        public void getRootSourceDescriptorTreePositionsAsync(string ticket, string version, psf psf) {
            this.getRootSourceDescriptorTreePositionsAsync(ticket, version, psf, null);
        }
        
        public void getRootSourceDescriptorTreePositionsAsync(string ticket, string version, psf psf, object userState) {
            if ((this.getRootSourceDescriptorTreePositionsOperationCompleted == null)) {
                // One cached delegate per operation keeps this completion separate from the other
                // root lookups that share its result type.
                this.getRootSourceDescriptorTreePositionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRootSourceDescriptorTreePositionsOperationCompleted);
            }
            this.InvokeAsync("getRootSourceDescriptorTreePositions", new object[] {
                        ticket,
                        version,
                        psf}, this.getRootSourceDescriptorTreePositionsOperationCompleted, userState);
        }
        
        private void OngetRootSourceDescriptorTreePositionsOperationCompleted(object arg) {
            if ((this.getRootSourceDescriptorTreePositionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getRootSourceDescriptorTreePositionsCompleted(this, new getRootSourceDescriptorTreePositionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// This operation takes no psf argument. Its wrapper getSourceConcept carries ticket,
        /// version, sourceConceptId and rootSourceAbbreviation.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public sourceAtomClusterDTO getSourceConcept([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string sourceConceptId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation) {
            // Both identifier strings are sent as given, in the order sourceConceptId then
            // rootSourceAbbreviation.
            object[] results = this.Invoke("getSourceConcept", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation});
            // The only operation here that returns a single sourceAtomClusterDTO rather than an
            // array. A null slot 0 yields null.
            return ((sourceAtomClusterDTO)(results[0]));
        }
        
        public System.IAsyncResult BegingetSourceConcept(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, System.AsyncCallback callback, object asyncState) {
            // Starts getSourceConcept asynchronously with the same four values.
            return this.BeginInvoke("getSourceConcept", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation}, callback, asyncState);
        }
        
        public sourceAtomClusterDTO EndgetSourceConcept(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            // Casts to a single sourceAtomClusterDTO, so it must be paired with
            // BegingetSourceConcept rather than an array-returning Begin call.
            return ((sourceAtomClusterDTO)(results[0]));
        }
        
        public void getSourceConceptAsync(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation) {
            this.getSourceConceptAsync(ticket, version, sourceConceptId, rootSourceAbbreviation, null);
        }
        
        public void getSourceConceptAsync(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, object userState) {
            if ((this.getSourceConceptOperationCompleted == null)) {
                // Created once per proxy instance and reused by every later getSourceConceptAsync
                // call.
                this.getSourceConceptOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceConceptOperationCompleted);
            }
            this.InvokeAsync("getSourceConcept", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation}, this.getSourceConceptOperationCompleted, userState);
        }
        
        private void OngetSourceConceptOperationCompleted(object arg) {
            if ((this.getSourceConceptCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Subscribers receive the single-object result inside the results array, along
                // with any error or cancellation.
                this.getSourceConceptCompleted(this, new getSourceConceptCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The largest request in this class: five unqualified children, namely ticket, version,
        /// sourceConceptId, rootSourceAbbreviation and psf.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public atomRelationDTO[] getSourceConceptAtomRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string sourceConceptId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
            // Five-element array whose positions mirror the parameter list. psf comes last here,
            // after both identifiers.
            object[] results = this.Invoke("getSourceConceptAtomRelations", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation,
                        psf});
            // The reply is cast to atomRelationDTO[]. A null reply slot comes back as null.
            return ((atomRelationDTO[])(results[0]));
        }
        
        public System.IAsyncResult BegingetSourceConceptAtomRelations(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, psf psf, System.AsyncCallback callback, object asyncState) {
            // Non-blocking form with all five request values, plus callback and state.
            return this.BeginInvoke("getSourceConceptAtomRelations", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation,
                        psf}, callback, asyncState);
        }
        
        public atomRelationDTO[] EndgetSourceConceptAtomRelations(System.IAsyncResult asyncResult) {
            // Waits for and rethrows failures of the five-argument asynchronous request.
            object[] results = this.EndInvoke(asyncResult);
            return ((atomRelationDTO[])(results[0]));
        }
        
        public void getSourceConceptAtomRelationsAsync(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, psf psf) {
            // Forwards all five request values and a null user state.
            this.getSourceConceptAtomRelationsAsync(ticket, version, sourceConceptId, rootSourceAbbreviation, psf, null);
        }
        
        public void getSourceConceptAtomRelationsAsync(string ticket, string version, string sourceConceptId, string rootSourceAbbreviation, psf psf, object userState) {
            if ((this.getSourceConceptAtomRelationsOperationCompleted == null)) {
                this.getSourceConceptAtomRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceConceptAtomRelationsOperationCompleted);
            }
            // Completion is posted back through OngetSourceConceptAtomRelationsOperationCompleted
            // on the context captured here.
            this.InvokeAsync("getSourceConceptAtomRelations", new object[] {
                        ticket,
                        version,
                        sourceConceptId,
                        rootSourceAbbreviation,
                        psf}, this.getSourceConceptAtomRelationsOperationCompleted, userState);
        }
        
        private void OngetSourceConceptAtomRelationsOperationCompleted(object arg) {
            if ((this.getSourceConceptAtomRelationsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards the raw results, error, cancellation flag and user state to
                // getSourceConceptAtomRelationsCompleted subscribers.
                this.getSourceConceptAtomRelationsCompleted(this, new getSourceConceptAtomRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
