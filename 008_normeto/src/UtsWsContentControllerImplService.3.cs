/*
 * Client-side proxy methods that call ten operations of a SOAP web service over HTTP, each offered
 * in four calling styles built on SoapHttpClientProtocol. A synchronous method packs its arguments
 * into an object array in parameter order, passes it with the operation name to Invoke, and casts
 * element 0 of the returned array to the operation's DTO type. The Begin/End pair does the same
 * through BeginInvoke and EndInvoke, so End must be given the IAsyncResult that its own Begin
 * returned. The event-based Async overloads cache one SendOrPostCallback per operation and hand it
 * to InvokeAsync. When the call finishes, a private handler wraps the base class's
 * InvokeCompletedEventArgs in an operation-specific args object and raises the matching event only
 * if it has subscribers.
 */
using System;
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
namespace normeto.opti.uts {

/// <remarks/>
public partial class UtsWsContentControllerImplService : System.Web.Services.Protocols.SoapHttpClientProtocol {

    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public atomDTO[] getSourceDescriptorAtoms([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string sourceDescriptorId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        // Invoke finds this method's SOAP metadata by the name string, so the string must match
        // the C# method name exactly. The array order must match the parameter order, because the
        // wrapped, literal request body is written element by element from it. A SOAP fault
        // returned by the server surfaces here as an exception, not as a return value.
        object[] results = this.Invoke("getSourceDescriptorAtoms", new object[] {
                    ticket,
                    version,
                    sourceDescriptorId,
                    rootSourceAbbreviation,
                    psf});
        // The deserialized response puts the "return" element at index 0. A null in that slot
        // passes through the cast as null rather than as an empty array, so callers should check
        // before iterating.
        return ((atomDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetSourceDescriptorAtoms(string ticket, string version, string sourceDescriptorId, string rootSourceAbbreviation, psf psf, System.AsyncCallback callback, object asyncState) {
        // This starts the same request as the synchronous method without blocking. The callback
        // runs when the call completes, and asyncState travels on the returned IAsyncResult for
        // the caller to read back.
        return this.BeginInvoke("getSourceDescriptorAtoms", new object[] {
                    ticket,
                    version,
                    sourceDescriptorId,
                    rootSourceAbbreviation,
                    psf}, callback, asyncState);
    }
    
    /// <remarks/>
    public atomDTO[] EndgetSourceDescriptorAtoms(System.IAsyncResult asyncResult) {
        // EndInvoke waits if the call started by BegingetSourceDescriptorAtoms has not yet
        // finished, and it rethrows any error from that call. The IAsyncResult must be the one
        // that Begin call returned.
        object[] results = this.EndInvoke(asyncResult);
        // This uses the same index-0 cast as the synchronous path, so a null result also comes
        // back as null here.
        return ((atomDTO[])(results[0]));
    }

    /// <remarks/>
    public void getSourceDescriptorAtomsAsync(string ticket, string version, string sourceDescriptorId, string rootSourceAbbreviation, psf psf) {
        // This overload passes null as userState, so the completion event reports UserState as
        // null.
        this.getSourceDescriptorAtomsAsync(ticket, version, sourceDescriptorId, rootSourceAbbreviation, psf, null);
    }
    
    /// <remarks/>
    public void getSourceDescriptorAtomsAsync(string ticket, string version, string sourceDescriptorId, string rootSourceAbbreviation, psf psf, object userState) {
        // The callback delegate is created on the first asynchronous call and then kept in the
        // field. Every later call reuses that one delegate instead of allocating a new one.
        if ((this.getSourceDescriptorAtomsOperationCompleted == null)) {
            this.getSourceDescriptorAtomsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceDescriptorAtomsOperationCompleted);
        }
        // InvokeAsync returns at once. When the call completes, the base class posts the cached
        // callback through the synchronization context captured at call time, so a UI caller gets
        // the completion on its own thread.
        this.InvokeAsync("getSourceDescriptorAtoms", new object[] {
                    ticket,
                    version,
                    sourceDescriptorId,
                    rootSourceAbbreviation,
                    psf}, this.getSourceDescriptorAtomsOperationCompleted, userState);
    }
    
    /// <summary>
    /// The arg parameter is the completion object that InvokeAsync posts back for this operation.
    /// </summary>
    private void OngetSourceDescriptorAtomsOperationCompleted(object arg) {
        // With no subscriber, the completed call's results and any error are dropped without
        // notice.
        if ((this.getSourceDescriptorAtomsCompleted != null)) {
            // The cast throws if anything other than an InvokeCompletedEventArgs is passed in.
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // Results, Error, Cancelled and UserState are forwarded unchanged. The whole Results
            // array is handed over rather than a cast element 0, so a caller must check Error
            // before reading a result.
            this.getSourceDescriptorAtomsCompleted(this, new getSourceDescriptorAtomsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public attributeDTO[] getSourceDescriptorAttributes([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string sourceDescriptorId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        // The request carries the same five values, in the same order, as the atoms call. The name
        // string alone makes the server return attributes instead of atoms.
        object[] results = this.Invoke("getSourceDescriptorAttributes", new object[] {
                    ticket,
                    version,
                    sourceDescriptorId,
                    rootSourceAbbreviation,
                    psf});
        // Element 0 is cast to attributeDTO[]. If the response slot is null, the result is null
        // rather than an empty array.
        return ((attributeDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetSourceDescriptorAttributes(string ticket, string version, string sourceDescriptorId, string rootSourceAbbreviation, psf psf, System.AsyncCallback callback, object asyncState) {
        // The argument array here must keep the order used by getSourceDescriptorAttributes,
        // because both build the same request body.
        return this.BeginInvoke("getSourceDescriptorAttributes", new object[] {
                    ticket,
                    version,
                    sourceDescriptorId,
                    rootSourceAbbreviation,
                    psf}, callback, asyncState);
    }
    
    /// <remarks/>
    public attributeDTO[] EndgetSourceDescriptorAttributes(System.IAsyncResult asyncResult) {
        // This blocks until the call finishes, and it rethrows a fault that was raised during the
        // asynchronous request.
        object[] results = this.EndInvoke(asyncResult);
        // The cast mirrors the synchronous method, so both styles return the same shape.
        return ((attributeDTO[])(results[0]));
    }

    /// <remarks/>
    public void getSourceDescriptorAttributesAsync(string ticket, string version, string sourceDescriptorId, string rootSourceAbbreviation, psf psf) {
        // This is a convenience overload: the completion event will carry a null UserState.
        this.getSourceDescriptorAttributesAsync(ticket, version, sourceDescriptorId, rootSourceAbbreviation, psf, null);
    }
    
    /// <remarks/>
    public void getSourceDescriptorAttributesAsync(string ticket, string version, string sourceDescriptorId, string rootSourceAbbreviation, psf psf, object userState) {
        // The cached delegate is shared by every asynchronous attributes call on this instance.
        if ((this.getSourceDescriptorAttributesOperationCompleted == null)) {
            this.getSourceDescriptorAttributesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceDescriptorAttributesOperationCompleted);
        }
        // The completion is routed back through the cached delegate to
        // OngetSourceDescriptorAttributesOperationCompleted.
        this.InvokeAsync("getSourceDescriptorAttributes", new object[] {
                    ticket,
                    version,
                    sourceDescriptorId,
                    rootSourceAbbreviation,
                    psf}, this.getSourceDescriptorAttributesOperationCompleted, userState);
    }
    
    /// <summary>
    /// This adapts the base class's completion into the attributes-specific event.
    /// </summary>
    private void OngetSourceDescriptorAttributesOperationCompleted(object arg) {
        if ((this.getSourceDescriptorAttributesCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // Errors and cancellation are reported through the event args rather than thrown, so
            // subscribers must check Error.
            this.getSourceDescriptorAttributesCompleted(this, new getSourceDescriptorAttributesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public atomClusterRelationDTO[] getSourceDescriptorCodeRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string sourceDescriptorId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        // Three operations in this class return atomClusterRelationDTO[] from identical arguments.
        // Only the name string decides which relations the server returns, so a typo here silently
        // sends a different request.
        object[] results = this.Invoke("getSourceDescriptorCodeRelations", new object[] {
                    ticket,
                    version,
                    sourceDescriptorId,
                    rootSourceAbbreviation,
                    psf});
        // A null return slot yields null, not an empty array of relations.
        return ((atomClusterRelationDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetSourceDescriptorCodeRelations(string ticket, string version, string sourceDescriptorId, string rootSourceAbbreviation, psf psf, System.AsyncCallback callback, object asyncState) {
        // BeginInvoke uses the same operation name and argument order as the synchronous call. The
        // callback may run on a thread-pool thread.
        return this.BeginInvoke("getSourceDescriptorCodeRelations", new object[] {
                    ticket,
                    version,
                    sourceDescriptorId,
                    rootSourceAbbreviation,
                    psf}, callback, asyncState);
    }
    
    /// <remarks/>
    public atomClusterRelationDTO[] EndgetSourceDescriptorCodeRelations(System.IAsyncResult asyncResult) {
        // The results from the matching Begin call are retrieved here, and any fault is rethrown.
        object[] results = this.EndInvoke(asyncResult);
        return ((atomClusterRelationDTO[])(results[0]));
    }

    /// <remarks/>
    public void getSourceDescriptorCodeRelationsAsync(string ticket, string version, string sourceDescriptorId, string rootSourceAbbreviation, psf psf) {
        // The null userState is forwarded unchanged to the full overload.
        this.getSourceDescriptorCodeRelationsAsync(ticket, version, sourceDescriptorId, rootSourceAbbreviation, psf, null);
    }
    
    /// <remarks/>
    public void getSourceDescriptorCodeRelationsAsync(string ticket, string version, string sourceDescriptorId, string rootSourceAbbreviation, psf psf, object userState) {
        // The delegate is created lazily on first use and reused afterward.
        if ((this.getSourceDescriptorCodeRelationsOperationCompleted == null)) {
            this.getSourceDescriptorCodeRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceDescriptorCodeRelationsOperationCompleted);
        }
        // The cached callback chosen here determines which event fires on completion.
        this.InvokeAsync("getSourceDescriptorCodeRelations", new object[] {
                    ticket,
                    version,
                    sourceDescriptorId,
                    rootSourceAbbreviation,
                    psf}, this.getSourceDescriptorCodeRelationsOperationCompleted, userState);
    }
    
    /// <summary>
    /// This handler converts the generic completion into getSourceDescriptorCodeRelationsCompleted.
    /// </summary>
    private void OngetSourceDescriptorCodeRelationsOperationCompleted(object arg) {
        if ((this.getSourceDescriptorCodeRelationsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // If the call failed, Error is set in the forwarded args and no exception is thrown on
            // this path.
            this.getSourceDescriptorCodeRelationsCompleted(this, new getSourceDescriptorCodeRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public atomClusterRelationDTO[] getSourceDescriptorSourceConceptRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string sourceDescriptorId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        // This operation shares its argument list and return type with the code-relations call.
        // The server tells them apart only by this name.
        object[] results = this.Invoke("getSourceDescriptorSourceConceptRelations", new object[] {
                    ticket,
                    version,
                    sourceDescriptorId,
                    rootSourceAbbreviation,
                    psf});
        // Element 0 holds the relation array, or null when the response carried none.
        return ((atomClusterRelationDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetSourceDescriptorSourceConceptRelations(string ticket, string version, string sourceDescriptorId, string rootSourceAbbreviation, psf psf, System.AsyncCallback callback, object asyncState) {
        // The asyncState passed in is returned on the IAsyncResult, so the callback can identify
        // which request finished.
        return this.BeginInvoke("getSourceDescriptorSourceConceptRelations", new object[] {
                    ticket,
                    version,
                    sourceDescriptorId,
                    rootSourceAbbreviation,
                    psf}, callback, asyncState);
    }
    
    /// <remarks/>
    public atomClusterRelationDTO[] EndgetSourceDescriptorSourceConceptRelations(System.IAsyncResult asyncResult) {
        // Calling this before completion blocks the caller until the response arrives.
        object[] results = this.EndInvoke(asyncResult);
        return ((atomClusterRelationDTO[])(results[0]));
    }

    /// <remarks/>
    public void getSourceDescriptorSourceConceptRelationsAsync(string ticket, string version, string sourceDescriptorId, string rootSourceAbbreviation, psf psf) {
        // This delegates to the userState overload with null.
        this.getSourceDescriptorSourceConceptRelationsAsync(ticket, version, sourceDescriptorId, rootSourceAbbreviation, psf, null);
    }
    
    /// <remarks/>
    public void getSourceDescriptorSourceConceptRelationsAsync(string ticket, string version, string sourceDescriptorId, string rootSourceAbbreviation, psf psf, object userState) {
        // One SendOrPostCallback per operation is kept on the instance, so this check runs on
        // every call but allocates only once.
        if ((this.getSourceDescriptorSourceConceptRelationsOperationCompleted == null)) {
            this.getSourceDescriptorSourceConceptRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceDescriptorSourceConceptRelationsOperationCompleted);
        }
        // The five arguments follow the synchronous method's order, ending with psf.
        this.InvokeAsync("getSourceDescriptorSourceConceptRelations", new object[] {
                    ticket,
                    version,
                    sourceDescriptorId,
                    rootSourceAbbreviation,
                    psf}, this.getSourceDescriptorSourceConceptRelationsOperationCompleted, userState);
    }
    
    /// <summary>
    /// Completion notifications for source-concept relations come through here.
    /// </summary>
    private void OngetSourceDescriptorSourceConceptRelationsOperationCompleted(object arg) {
        if ((this.getSourceDescriptorSourceConceptRelationsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // The full Results array is passed along, and the event-args type exposes the relation
            // data to subscribers.
            this.getSourceDescriptorSourceConceptRelationsCompleted(this, new getSourceDescriptorSourceConceptRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public atomClusterRelationDTO[] getSourceDescriptorSourceDescriptorRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string sourceDescriptorId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        // This is the third relation query with the same five inputs, selected solely by this
        // operation name.
        object[] results = this.Invoke("getSourceDescriptorSourceDescriptorRelations", new object[] {
                    ticket,
                    version,
                    sourceDescriptorId,
                    rootSourceAbbreviation,
                    psf});
        // The cast to atomClusterRelationDTO[] matches the declared return element named "return".
        return ((atomClusterRelationDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetSourceDescriptorSourceDescriptorRelations(string ticket, string version, string sourceDescriptorId, string rootSourceAbbreviation, psf psf, System.AsyncCallback callback, object asyncState) {
        // The request body is identical in layout to the synchronous call for this operation.
        return this.BeginInvoke("getSourceDescriptorSourceDescriptorRelations", new object[] {
                    ticket,
                    version,
                    sourceDescriptorId,
                    rootSourceAbbreviation,
                    psf}, callback, asyncState);
    }
    
    /// <remarks/>
    public atomClusterRelationDTO[] EndgetSourceDescriptorSourceDescriptorRelations(System.IAsyncResult asyncResult) {
        // This must be paired with BegingetSourceDescriptorSourceDescriptorRelations, and it
        // rethrows any failure of that call.
        object[] results = this.EndInvoke(asyncResult);
        // The cast is the same as in the synchronous path, so a null slot gives null.
        return ((atomClusterRelationDTO[])(results[0]));
    }

    /// <remarks/>
    public void getSourceDescriptorSourceDescriptorRelationsAsync(string ticket, string version, string sourceDescriptorId, string rootSourceAbbreviation, psf psf) {
        // This overload omits userState, so it is sent as null.
        this.getSourceDescriptorSourceDescriptorRelationsAsync(ticket, version, sourceDescriptorId, rootSourceAbbreviation, psf, null);
    }
    
    /// <remarks/>
    public void getSourceDescriptorSourceDescriptorRelationsAsync(string ticket, string version, string sourceDescriptorId, string rootSourceAbbreviation, psf psf, object userState) {
        // The callback field is filled only when it is empty, so the first call pays the
        // allocation.
        if ((this.getSourceDescriptorSourceDescriptorRelationsOperationCompleted == null)) {
            this.getSourceDescriptorSourceDescriptorRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceDescriptorSourceDescriptorRelationsOperationCompleted);
        }
        // Completion is posted back through the captured context to the handler below.
        this.InvokeAsync("getSourceDescriptorSourceDescriptorRelations", new object[] {
                    ticket,
                    version,
                    sourceDescriptorId,
                    rootSourceAbbreviation,
                    psf}, this.getSourceDescriptorSourceDescriptorRelationsOperationCompleted, userState);
    }
    
    /// <summary>
    /// This bridges the base class's completion to the source-descriptor-relations event.
    /// </summary>
    private void OngetSourceDescriptorSourceDescriptorRelationsOperationCompleted(object arg) {
        if ((this.getSourceDescriptorSourceDescriptorRelationsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // All four completion fields pass through unchanged, including Cancelled.
            this.getSourceDescriptorSourceDescriptorRelationsCompleted(this, new getSourceDescriptorSourceDescriptorRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public termStringDTO getTermString([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string termStringId) {
        // Unlike the other operations here, this one sends only three values and no psf, so the
        // array has exactly three elements in this order.
        object[] results = this.Invoke("getTermString", new object[] {
                    ticket,
                    version,
                    termStringId});
        // A single termStringDTO is returned, not an array. A null slot gives a null object.
        return ((termStringDTO)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetTermString(string ticket, string version, string termStringId, System.AsyncCallback callback, object asyncState) {
        // The three-element argument array must match the synchronous call's order.
        return this.BeginInvoke("getTermString", new object[] {
                    ticket,
                    version,
                    termStringId}, callback, asyncState);
    }
    
    /// <remarks/>
    public termStringDTO EndgetTermString(System.IAsyncResult asyncResult) {
        // This retrieves the response of the matching BegingetTermString call and rethrows its
        // fault, if any.
        object[] results = this.EndInvoke(asyncResult);
        // The cast is to a single DTO, not an array.
        return ((termStringDTO)(results[0]));
    }

    /// <remarks/>
    public void getTermStringAsync(string ticket, string version, string termStringId) {
        // This passes null for userState to the four-argument overload.
        this.getTermStringAsync(ticket, version, termStringId, null);
    }
    
    /// <remarks/>
    public void getTermStringAsync(string ticket, string version, string termStringId, object userState) {
        // The delegate is cached on first use for every later getTermString asynchronous call.
        if ((this.getTermStringOperationCompleted == null)) {
            this.getTermStringOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTermStringOperationCompleted);
        }
        // Only ticket, version and termStringId are sent; there is no psf for this operation.
        this.InvokeAsync("getTermString", new object[] {
                    ticket,
                    version,
                    termStringId}, this.getTermStringOperationCompleted, userState);
    }
    
    /// <summary>
    /// This handler raises getTermStringCompleted once the single-object lookup finishes.
    /// </summary>
    private void OngetTermStringOperationCompleted(object arg) {
        if ((this.getTermStringCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // The whole Results array is forwarded; the lone DTO sits inside it at index 0.
            this.getTermStringCompleted(this, new getTermStringCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public atomDTO[] getTermStringAtoms([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string termStringId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        // This takes the same termStringId as getTermString but adds psf as a fourth element and
        // returns an array of atoms.
        object[] results = this.Invoke("getTermStringAtoms", new object[] {
                    ticket,
                    version,
                    termStringId,
                    psf});
        // Element 0 is cast to atomDTO[], and a null slot stays null.
        return ((atomDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetTermStringAtoms(string ticket, string version, string termStringId, psf psf, System.AsyncCallback callback, object asyncState) {
        // The four arguments are sent in the same order as the synchronous call.
        return this.BeginInvoke("getTermStringAtoms", new object[] {
                    ticket,
                    version,
                    termStringId,
                    psf}, callback, asyncState);
    }
    
    /// <remarks/>
    public atomDTO[] EndgetTermStringAtoms(System.IAsyncResult asyncResult) {
        // This waits for and returns the atoms from the matching Begin call, and it rethrows any
        // fault.
        object[] results = this.EndInvoke(asyncResult);
        return ((atomDTO[])(results[0]));
    }

    /// <remarks/>
    public void getTermStringAtomsAsync(string ticket, string version, string termStringId, psf psf) {
        // This overload forwards with null as userState.
        this.getTermStringAtomsAsync(ticket, version, termStringId, psf, null);
    }
    
    /// <remarks/>
    public void getTermStringAtomsAsync(string ticket, string version, string termStringId, psf psf, object userState) {
        // The callback is created once and stored for reuse across calls.
        if ((this.getTermStringAtomsOperationCompleted == null)) {
            this.getTermStringAtomsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTermStringAtomsOperationCompleted);
        }
        // On completion, the stored callback routes the result to
        // OngetTermStringAtomsOperationCompleted.
        this.InvokeAsync("getTermStringAtoms", new object[] {
                    ticket,
                    version,
                    termStringId,
                    psf}, this.getTermStringAtomsOperationCompleted, userState);
    }
    
    /// <summary>
    /// This converts the generic completion into getTermStringAtomsCompleted.
    /// </summary>
    private void OngetTermStringAtomsOperationCompleted(object arg) {
        if ((this.getTermStringAtomsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // Error, Cancelled and UserState are copied across so subscribers can tell a failure
            // from a result.
            this.getTermStringAtomsCompleted(this, new getTermStringAtomsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public termStringDTO[] getTermStrings([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string termId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        // The identifier sent here is termId, not termStringId. The request has four elements,
        // with psf last.
        object[] results = this.Invoke("getTermStrings", new object[] {
                    ticket,
                    version,
                    termId,
                    psf});
        // The result is an array of termStringDTO, or null if the response slot is empty.
        return ((termStringDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetTermStrings(string ticket, string version, string termId, psf psf, System.AsyncCallback callback, object asyncState) {
        // The argument order must match getTermStrings so the wrapped body is built the same way.
        return this.BeginInvoke("getTermStrings", new object[] {
                    ticket,
                    version,
                    termId,
                    psf}, callback, asyncState);
    }
    
    /// <remarks/>
    public termStringDTO[] EndgetTermStrings(System.IAsyncResult asyncResult) {
        // This rethrows any failure of the asynchronous call when its result is collected.
        object[] results = this.EndInvoke(asyncResult);
        return ((termStringDTO[])(results[0]));
    }

    /// <remarks/>
    public void getTermStringsAsync(string ticket, string version, string termId, psf psf) {
        // This uses null for userState.
        this.getTermStringsAsync(ticket, version, termId, psf, null);
    }
    
    /// <remarks/>
    public void getTermStringsAsync(string ticket, string version, string termId, psf psf, object userState) {
        // The callback is allocated only on the first asynchronous getTermStrings call on this
        // instance.
        if ((this.getTermStringsOperationCompleted == null)) {
            this.getTermStringsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTermStringsOperationCompleted);
        }
        // InvokeAsync returns immediately, and the event fires later through the cached callback.
        this.InvokeAsync("getTermStrings", new object[] {
                    ticket,
                    version,
                    termId,
                    psf}, this.getTermStringsOperationCompleted, userState);
    }
    
    /// <summary>
    /// With no handler attached, the completion of getTermStrings is ignored.
    /// </summary>
    private void OngetTermStringsOperationCompleted(object arg) {
        if ((this.getTermStringsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // The result array is handed to the typed args object together with the error and
            // cancellation state.
            this.getTermStringsCompleted(this, new getTermStringsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public attributeDTO[] getSubsetAttributes([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string subsetId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        // This sends a subsetId with psf and returns attributes. It shares attributeDTO[] with the
        // source-descriptor and subset-member attribute calls, but its argument list is shorter.
        object[] results = this.Invoke("getSubsetAttributes", new object[] {
                    ticket,
                    version,
                    subsetId,
                    psf});
        // A null response slot yields null rather than an empty attribute array.
        return ((attributeDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetSubsetAttributes(string ticket, string version, string subsetId, psf psf, System.AsyncCallback callback, object asyncState) {
        // The subsetId and psf are passed in the same order as the synchronous method.
        return this.BeginInvoke("getSubsetAttributes", new object[] {
                    ticket,
                    version,
                    subsetId,
                    psf}, callback, asyncState);
    }
    
    /// <remarks/>
    public attributeDTO[] EndgetSubsetAttributes(System.IAsyncResult asyncResult) {
        // This blocks if needed, then returns the attributes or rethrows the call's fault.
        object[] results = this.EndInvoke(asyncResult);
        return ((attributeDTO[])(results[0]));
    }

    /// <remarks/>
    public void getSubsetAttributesAsync(string ticket, string version, string subsetId, psf psf) {
        // This overload supplies null as userState.
        this.getSubsetAttributesAsync(ticket, version, subsetId, psf, null);
    }
    
    /// <remarks/>
    public void getSubsetAttributesAsync(string ticket, string version, string subsetId, psf psf, object userState) {
        // The delegate is reused after the first call, so repeated requests do not allocate
        // callbacks.
        if ((this.getSubsetAttributesOperationCompleted == null)) {
            this.getSubsetAttributesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSubsetAttributesOperationCompleted);
        }
        // The completion is posted through the cached callback to the handler below.
        this.InvokeAsync("getSubsetAttributes", new object[] {
                    ticket,
                    version,
                    subsetId,
                    psf}, this.getSubsetAttributesOperationCompleted, userState);
    }
    
    /// <summary>
    /// This handler turns the base completion into getSubsetAttributesCompleted.
    /// </summary>
    private void OngetSubsetAttributesOperationCompleted(object arg) {
        if ((this.getSubsetAttributesCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // The four completion fields are forwarded unchanged.
            this.getSubsetAttributesCompleted(this, new getSubsetAttributesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public attributeDTO[] getSubsetMemberAttributes([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string subsetMemberId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        // This mirrors getSubsetAttributes but sends subsetMemberId, so the server returns
        // attributes of a single member.
        object[] results = this.Invoke("getSubsetMemberAttributes", new object[] {
                    ticket,
                    version,
                    subsetMemberId,
                    psf});
        // Element 0 is cast to attributeDTO[], and null stays null.
        return ((attributeDTO[])(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BegingetSubsetMemberAttributes(string ticket, string version, string subsetMemberId, psf psf, System.AsyncCallback callback, object asyncState) {
        // The argument array keeps the synchronous order, with subsetMemberId followed by psf.
        return this.BeginInvoke("getSubsetMemberAttributes", new object[] {
                    ticket,
                    version,
                    subsetMemberId,
                    psf}, callback, asyncState);
    }
    
    /// <remarks/>
    public attributeDTO[] EndgetSubsetMemberAttributes(System.IAsyncResult asyncResult) {
        // This collects the member attributes from the matching Begin call and rethrows on
        // failure.
        object[] results = this.EndInvoke(asyncResult);
        return ((attributeDTO[])(results[0]));
    }

    /// <remarks/>
    public void getSubsetMemberAttributesAsync(string ticket, string version, string subsetMemberId, psf psf) {
        // Null is forwarded as userState.
        this.getSubsetMemberAttributesAsync(ticket, version, subsetMemberId, psf, null);
    }
    
    /// <remarks/>
    public void getSubsetMemberAttributesAsync(string ticket, string version, string subsetMemberId, psf psf, object userState) {
        // The callback is created lazily and then reused for this operation.
        if ((this.getSubsetMemberAttributesOperationCompleted == null)) {
            this.getSubsetMemberAttributesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSubsetMemberAttributesOperationCompleted);
        }
        // InvokeAsync queues the request, and completion returns through the cached delegate.
        this.InvokeAsync("getSubsetMemberAttributes", new object[] {
                    ticket,
                    version,
                    subsetMemberId,
                    psf}, this.getSubsetMemberAttributesOperationCompleted, userState);
    }
    
    /// <summary>
    /// This is the last completion handler; it raises getSubsetMemberAttributesCompleted.
    /// </summary>
    private void OngetSubsetMemberAttributesOperationCompleted(object arg) {
        if ((this.getSubsetMemberAttributesCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // Results, Error, Cancelled and UserState reach subscribers as received from the base
            // class.
            this.getSubsetMemberAttributesCompleted(this, new getSubsetMemberAttributesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
}
}
