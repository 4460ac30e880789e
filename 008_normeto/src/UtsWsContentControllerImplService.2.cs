/*
 * Queries a remote SOAP service for the child and sibling tree positions of atoms, codes, source
 * concepts and source descriptors, and looks up a code with its atoms and atom relations. Each
 * operation comes in three forms: a blocking call, a Begin/End pair, and an event-based Async
 * call. All three forms pass the same operation name and an object array in parameter order to the
 * SoapHttpClientProtocol base class, which builds the wrapped literal request and parses the
 * reply. The first returned element is cast to the declared DTO type. In the Async form, each
 * operation creates its SendOrPostCallback on first use and stores it in a field. When the call
 * ends, that callback raises the operation's Completed event with the results, error, cancel flag
 * and user state.
 */
using System.CodeDom.Compiler;
using System.Web.Services;
using System.ComponentModel;
using System.Web.Services.Protocols;
using System;
using System.Xml.Serialization;
namespace normeto.opti.uts {




public partial class UtsWsContentControllerImplService : System.Web.Services.Protocols.SoapHttpClientProtocol {
    /// <summary>
    /// Starts getAtomTreePositionChildren without blocking and returns at once. The outcome arrives
    /// later through the getAtomTreePositionChildrenCompleted event, not as a return value.
    /// userState comes back unchanged in the event arguments, so it is the only value a caller has
    /// to match a reply to the call that produced it.
    /// </summary>
    public void getAtomTreePositionChildrenAsync(string ticket, string version, string treePositionId, psf psf, object userState) {
        // The callback delegate is built only on the first Async call and kept in the field. Later
        // calls reuse that same instance rather than allocating a new one each time.
        if ((this.getAtomTreePositionChildrenOperationCompleted == null)) {
            this.getAtomTreePositionChildrenOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAtomTreePositionChildrenOperationCompleted);
        }
        // The name must match the attributed synchronous method, because the base class looks up
        // the SOAP metadata by that name. The array is read by position, so its order must stay
        // ticket, version, treePositionId, psf to line up with that method's parameters.
        this.InvokeAsync("getAtomTreePositionChildren", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf}, this.getAtomTreePositionChildrenOperationCompleted, userState);
    }
    /// <summary>
    /// Runs when the base class finishes an Async getAtomTreePositionChildren call. arg is the
    /// InvokeCompletedEventArgs that the base class passes to the registered SendOrPostCallback.
    /// </summary>
    private void OngetAtomTreePositionChildrenOperationCompleted(object arg) {
        // With no subscriber, the reply is discarded, including any Error. A handler must be
        // attached before the call starts for the outcome to be seen at all.
        if ((this.getAtomTreePositionChildrenCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // Repackages the four base values into the operation-specific args type so subscribers
            // get a typed event. When the call failed or was cancelled, Error or Cancelled carries
            // that state instead of a usable result.
            this.getAtomTreePositionChildrenCompleted(this, new getAtomTreePositionChildrenCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <summary>
    /// Declares a document/literal, wrapped operation. The four parameters become child elements of
    /// one request element named after the method, and each is written unqualified. The reply's
    /// "return" element is read back into the declared return type.
    /// </summary>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceAtomClusterTreePositionDTO[] getCodeTreePositionChildren([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string treePositionId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        // Blocks the calling thread until the HTTP reply arrives. A SOAP fault from the service
        // surfaces here as a SoapException, not as an empty result.
        object[] results = this.Invoke("getCodeTreePositionChildren", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf});
        // results[0] holds the deserialized return value. The cast passes a null through
        // unchanged, so callers should check for null before iterating the array.
        return ((sourceAtomClusterTreePositionDTO[])(results[0]));
    }
    
    /// <summary>
    /// First half of the IAsyncResult pattern for the same operation. callback, if given, runs when
    /// the request ends, and asyncState comes back as IAsyncResult.AsyncState.
    /// </summary>
    public System.IAsyncResult BegingetCodeTreePositionChildren(string ticket, string version, string treePositionId, psf psf, System.AsyncCallback callback, object asyncState) {
        // Uses the same operation name and argument order as the blocking form, so both share one
        // set of SOAP metadata.
        return this.BeginInvoke("getCodeTreePositionChildren", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf}, callback, asyncState);
    }
    
    /// <summary>
    /// Must receive the IAsyncResult returned by BegingetCodeTreePositionChildren. It waits if the
    /// call has not finished yet, and any transport or SOAP failure is thrown here rather than from
    /// Begin.
    /// </summary>
    public sourceAtomClusterTreePositionDTO[] EndgetCodeTreePositionChildren(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        // Unwraps the result the same way as the blocking form: element 0 cast to
        // sourceAtomClusterTreePositionDTO[].
        return ((sourceAtomClusterTreePositionDTO[])(results[0]));
    }
    
    /// <summary>
    /// Shorthand that passes a null userState. Every reply from calls made this way carries the
    /// same null state, so concurrent calls cannot be told apart in the handler.
    /// </summary>
    public void getCodeTreePositionChildrenAsync(string ticket, string version, string treePositionId, psf psf) {
        this.getCodeTreePositionChildrenAsync(ticket, version, treePositionId, psf, null);
    }
    
    /// <summary>
    /// Makes sure the stored callback exists, then queues the call. The reply is raised through
    /// getCodeTreePositionChildrenCompleted.
    /// </summary>
    public void getCodeTreePositionChildrenAsync(string ticket, string version, string treePositionId, psf psf, object userState) {
        // Lazy creation keeps a single callback per operation for the life of this proxy instance.
        if ((this.getCodeTreePositionChildrenOperationCompleted == null)) {
            this.getCodeTreePositionChildrenOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCodeTreePositionChildrenOperationCompleted);
        }
        // InvokeAsync returns without waiting. The base class later runs the stored callback
        // through the synchronization context captured when the call started, such as a UI thread.
        this.InvokeAsync("getCodeTreePositionChildren", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf}, this.getCodeTreePositionChildrenOperationCompleted, userState);
    }
    
    /// <summary>
    /// Completion hook for getCodeTreePositionChildren. Its only job is to forward the base-class
    /// outcome to the public event.
    /// </summary>
    private void OngetCodeTreePositionChildrenOperationCompleted(object arg) {
        // Skipping the event when nobody listens means results and errors alike are dropped
        // silently.
        if ((this.getCodeTreePositionChildrenCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // UserState is passed through so the handler can match this reply to the Async call
            // that started it.
            this.getCodeTreePositionChildrenCompleted(this, new getCodeTreePositionChildrenCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <summary>
    /// Same wrapped literal mapping as the children query above. Only the operation name differs,
    /// and the reply uses the same sourceAtomClusterTreePositionDTO element type.
    /// </summary>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceAtomClusterTreePositionDTO[] getSourceConceptTreePositionChildren([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string treePositionId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        // Sends the four arguments in declared order. Reordering this array would put values under
        // the wrong element names with no compile-time error.
        object[] results = this.Invoke("getSourceConceptTreePositionChildren", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf});
        // A null return element gives a null array here, not an empty one.
        return ((sourceAtomClusterTreePositionDTO[])(results[0]));
    }
    
    /// <summary>
    /// Begin form of the source-concept children query. Pair each call with exactly one
    /// EndgetSourceConceptTreePositionChildren on the returned IAsyncResult.
    /// </summary>
    public System.IAsyncResult BegingetSourceConceptTreePositionChildren(string ticket, string version, string treePositionId, psf psf, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSourceConceptTreePositionChildren", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf}, callback, asyncState);
    }
    
    /// <summary>
    /// Rethrows any failure of the started call and otherwise returns element 0 of the reply.
    /// </summary>
    public sourceAtomClusterTreePositionDTO[] EndgetSourceConceptTreePositionChildren(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceAtomClusterTreePositionDTO[])(results[0]));
    }
    
    /// <summary>
    /// Forwards with a null userState to the overload below.
    /// </summary>
    public void getSourceConceptTreePositionChildrenAsync(string ticket, string version, string treePositionId, psf psf) {
        this.getSourceConceptTreePositionChildrenAsync(ticket, version, treePositionId, psf, null);
    }
    
    /// <summary>
    /// Event-based form of the source-concept children query. Its outcome is raised through
    /// getSourceConceptTreePositionChildrenCompleted.
    /// </summary>
    public void getSourceConceptTreePositionChildrenAsync(string ticket, string version, string treePositionId, psf psf, object userState) {
        if ((this.getSourceConceptTreePositionChildrenOperationCompleted == null)) {
            this.getSourceConceptTreePositionChildrenOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceConceptTreePositionChildrenOperationCompleted);
        }
        // The operation name must match the synchronous method so the base class finds the
        // attribute metadata for it.
        this.InvokeAsync("getSourceConceptTreePositionChildren", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf}, this.getSourceConceptTreePositionChildrenOperationCompleted, userState);
    }
    
    /// <summary>
    /// Runs on the captured context once the source-concept children call ends.
    /// </summary>
    private void OngetSourceConceptTreePositionChildrenOperationCompleted(object arg) {
        if ((this.getSourceConceptTreePositionChildrenCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // Wraps Results, Error, Cancelled and UserState into
            // getSourceConceptTreePositionChildrenCompletedEventArgs for subscribers.
            this.getSourceConceptTreePositionChildrenCompleted(this, new getSourceConceptTreePositionChildrenCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <summary>
    /// Source-descriptor counterpart of the children queries, with the same four parameters and the
    /// same array element type in the reply.
    /// </summary>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceAtomClusterTreePositionDTO[] getSourceDescriptorTreePositionChildren([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string treePositionId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        // The blocking call waits for the full round trip. Failures arrive as exceptions thrown
        // from this line.
        object[] results = this.Invoke("getSourceDescriptorTreePositionChildren", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf});
        // Element 0 is the only value read back, because the wrapped response carries the return
        // value and no out parameters.
        return ((sourceAtomClusterTreePositionDTO[])(results[0]));
    }
    
    /// <summary>
    /// Begin form of the source-descriptor children query. callback may be null if the caller will
    /// block in End instead.
    /// </summary>
    public System.IAsyncResult BegingetSourceDescriptorTreePositionChildren(string ticket, string version, string treePositionId, psf psf, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSourceDescriptorTreePositionChildren", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf}, callback, asyncState);
    }
    
    /// <summary>
    /// Blocks until the request started by BegingetSourceDescriptorTreePositionChildren completes,
    /// then returns its unwrapped array.
    /// </summary>
    public sourceAtomClusterTreePositionDTO[] EndgetSourceDescriptorTreePositionChildren(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceAtomClusterTreePositionDTO[])(results[0]));
    }
    
    /// <summary>
    /// Null userState overload of the source-descriptor children Async call.
    /// </summary>
    public void getSourceDescriptorTreePositionChildrenAsync(string ticket, string version, string treePositionId, psf psf) {
        this.getSourceDescriptorTreePositionChildrenAsync(ticket, version, treePositionId, psf, null);
    }
    
    /// <summary>
    /// Same pattern as the other Async methods: create the callback once, then queue the request.
    /// </summary>
    public void getSourceDescriptorTreePositionChildrenAsync(string ticket, string version, string treePositionId, psf psf, object userState) {
        if ((this.getSourceDescriptorTreePositionChildrenOperationCompleted == null)) {
            this.getSourceDescriptorTreePositionChildrenOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceDescriptorTreePositionChildrenOperationCompleted);
        }
        // The argument array follows the same positional order as the synchronous signature.
        this.InvokeAsync("getSourceDescriptorTreePositionChildren", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf}, this.getSourceDescriptorTreePositionChildrenOperationCompleted, userState);
    }
    
    /// <summary>
    /// Completion hook for the source-descriptor children query.
    /// </summary>
    private void OngetSourceDescriptorTreePositionChildrenOperationCompleted(object arg) {
        if ((this.getSourceDescriptorTreePositionChildrenCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // Raises the typed event only when a handler is attached, because of the null check on
            // the line above.
            this.getSourceDescriptorTreePositionChildrenCompleted(this, new getSourceDescriptorTreePositionChildrenCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <summary>
    /// Sibling lookup whose reply is read as atomTreePositionDTO[], rather than the
    /// sourceAtomClusterTreePositionDTO[] returned by the code, source-concept and
    /// source-descriptor tree queries here.
    /// </summary>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public atomTreePositionDTO[] getAtomTreePositionSiblings([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string treePositionId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        // Blocking round trip carrying ticket, version, treePositionId and psf in that order.
        object[] results = this.Invoke("getAtomTreePositionSiblings", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf});
        // The array type in this cast must stay in step with the method's return type, which
        // drives deserialization. A mismatch would throw InvalidCastException at this line.
        return ((atomTreePositionDTO[])(results[0]));
    }
    
    /// <summary>
    /// Begin form of the atom sibling query. The operation name ties it to the attributed
    /// synchronous method.
    /// </summary>
    public System.IAsyncResult BegingetAtomTreePositionSiblings(string ticket, string version, string treePositionId, psf psf, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getAtomTreePositionSiblings", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf}, callback, asyncState);
    }
    
    /// <summary>
    /// Must be given the IAsyncResult returned by BegingetAtomTreePositionSiblings. The cast
    /// matches the synchronous return type.
    /// </summary>
    public atomTreePositionDTO[] EndgetAtomTreePositionSiblings(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((atomTreePositionDTO[])(results[0]));
    }
    
    /// <summary>
    /// Forwards with a null userState.
    /// </summary>
    public void getAtomTreePositionSiblingsAsync(string ticket, string version, string treePositionId, psf psf) {
        this.getAtomTreePositionSiblingsAsync(ticket, version, treePositionId, psf, null);
    }
    
    /// <summary>
    /// Event-based atom sibling query. Its outcome is raised through
    /// getAtomTreePositionSiblingsCompleted.
    /// </summary>
    public void getAtomTreePositionSiblingsAsync(string ticket, string version, string treePositionId, psf psf, object userState) {
        if ((this.getAtomTreePositionSiblingsOperationCompleted == null)) {
            this.getAtomTreePositionSiblingsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAtomTreePositionSiblingsOperationCompleted);
        }
        // The request is queued and this method returns before any reply exists.
        this.InvokeAsync("getAtomTreePositionSiblings", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf}, this.getAtomTreePositionSiblingsOperationCompleted, userState);
    }
    
    /// <summary>
    /// Completion hook for the atom sibling query.
    /// </summary>
    private void OngetAtomTreePositionSiblingsOperationCompleted(object arg) {
        if ((this.getAtomTreePositionSiblingsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // Wraps the base results in getAtomTreePositionSiblingsCompletedEventArgs.
            this.getAtomTreePositionSiblingsCompleted(this, new getAtomTreePositionSiblingsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <summary>
    /// Code-level sibling query, which returns sourceAtomClusterTreePositionDTO[] like the code
    /// children query.
    /// </summary>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceAtomClusterTreePositionDTO[] getCodeTreePositionSiblings([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string treePositionId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        // Same four positional arguments as the other tree queries.
        object[] results = this.Invoke("getCodeTreePositionSiblings", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf});
        // Returns element 0 cast to sourceAtomClusterTreePositionDTO[]. It is null if the reply
        // carried no return value.
        return ((sourceAtomClusterTreePositionDTO[])(results[0]));
    }
    
    /// <summary>
    /// Begin form of the code sibling query.
    /// </summary>
    public System.IAsyncResult BegingetCodeTreePositionSiblings(string ticket, string version, string treePositionId, psf psf, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getCodeTreePositionSiblings", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf}, callback, asyncState);
    }
    
    /// <summary>
    /// Rethrows any call failure and otherwise unwraps the first result.
    /// </summary>
    public sourceAtomClusterTreePositionDTO[] EndgetCodeTreePositionSiblings(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceAtomClusterTreePositionDTO[])(results[0]));
    }
    
    /// <summary>
    /// Null userState shorthand.
    /// </summary>
    public void getCodeTreePositionSiblingsAsync(string ticket, string version, string treePositionId, psf psf) {
        this.getCodeTreePositionSiblingsAsync(ticket, version, treePositionId, psf, null);
    }
    
    /// <summary>
    /// Creates the shared callback on first use, then queues getCodeTreePositionSiblings.
    /// </summary>
    public void getCodeTreePositionSiblingsAsync(string ticket, string version, string treePositionId, psf psf, object userState) {
        if ((this.getCodeTreePositionSiblingsOperationCompleted == null)) {
            this.getCodeTreePositionSiblingsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCodeTreePositionSiblingsOperationCompleted);
        }
        // The operation name and argument order match the synchronous method.
        this.InvokeAsync("getCodeTreePositionSiblings", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf}, this.getCodeTreePositionSiblingsOperationCompleted, userState);
    }
    
    /// <summary>
    /// Forwards the finished code sibling call to its event when a handler is attached.
    /// </summary>
    private void OngetCodeTreePositionSiblingsOperationCompleted(object arg) {
        if ((this.getCodeTreePositionSiblingsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // Handlers receive this proxy as the sender and the typed args as the event data.
            this.getCodeTreePositionSiblingsCompleted(this, new getCodeTreePositionSiblingsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <summary>
    /// Source-concept sibling query with the same wrapped literal mapping and reply type as the
    /// code sibling query.
    /// </summary>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceAtomClusterTreePositionDTO[] getSourceConceptTreePositionSiblings([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string treePositionId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        // Blocking call. It holds the thread for the whole HTTP round trip.
        object[] results = this.Invoke("getSourceConceptTreePositionSiblings", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf});
        // The first result is cast to the declared array type.
        return ((sourceAtomClusterTreePositionDTO[])(results[0]));
    }
    
    /// <summary>
    /// Begin form of the source-concept sibling query.
    /// </summary>
    public System.IAsyncResult BegingetSourceConceptTreePositionSiblings(string ticket, string version, string treePositionId, psf psf, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSourceConceptTreePositionSiblings", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf}, callback, asyncState);
    }
    
    /// <summary>
    /// Ends the call started by BegingetSourceConceptTreePositionSiblings and returns its array.
    /// </summary>
    public sourceAtomClusterTreePositionDTO[] EndgetSourceConceptTreePositionSiblings(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceAtomClusterTreePositionDTO[])(results[0]));
    }
    
    /// <summary>
    /// Null userState overload.
    /// </summary>
    public void getSourceConceptTreePositionSiblingsAsync(string ticket, string version, string treePositionId, psf psf) {
        this.getSourceConceptTreePositionSiblingsAsync(ticket, version, treePositionId, psf, null);
    }
    
    /// <summary>
    /// Event-based source-concept sibling query.
    /// </summary>
    public void getSourceConceptTreePositionSiblingsAsync(string ticket, string version, string treePositionId, psf psf, object userState) {
        if ((this.getSourceConceptTreePositionSiblingsOperationCompleted == null)) {
            this.getSourceConceptTreePositionSiblingsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceConceptTreePositionSiblingsOperationCompleted);
        }
        // Queues the call with the stored completion callback.
        this.InvokeAsync("getSourceConceptTreePositionSiblings", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf}, this.getSourceConceptTreePositionSiblingsOperationCompleted, userState);
    }
    
    /// <summary>
    /// Completion hook for the source-concept sibling query.
    /// </summary>
    private void OngetSourceConceptTreePositionSiblingsOperationCompleted(object arg) {
        if ((this.getSourceConceptTreePositionSiblingsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // Repackages the base completion values into the operation's own args type.
            this.getSourceConceptTreePositionSiblingsCompleted(this, new getSourceConceptTreePositionSiblingsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <summary>
    /// Source-descriptor sibling query, the last of the tree-position operations in this part of
    /// the class.
    /// </summary>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceAtomClusterTreePositionDTO[] getSourceDescriptorTreePositionSiblings([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string treePositionId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        // Sends the same four arguments by position.
        object[] results = this.Invoke("getSourceDescriptorTreePositionSiblings", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf});
        // Returns element 0 cast to sourceAtomClusterTreePositionDTO[].
        return ((sourceAtomClusterTreePositionDTO[])(results[0]));
    }
    
    /// <summary>
    /// Begin form of the source-descriptor sibling query.
    /// </summary>
    public System.IAsyncResult BegingetSourceDescriptorTreePositionSiblings(string ticket, string version, string treePositionId, psf psf, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSourceDescriptorTreePositionSiblings", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf}, callback, asyncState);
    }
    
    /// <summary>
    /// Ends the call and surfaces any failure as an exception.
    /// </summary>
    public sourceAtomClusterTreePositionDTO[] EndgetSourceDescriptorTreePositionSiblings(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceAtomClusterTreePositionDTO[])(results[0]));
    }
    
    /// <summary>
    /// Null userState shorthand.
    /// </summary>
    public void getSourceDescriptorTreePositionSiblingsAsync(string ticket, string version, string treePositionId, psf psf) {
        this.getSourceDescriptorTreePositionSiblingsAsync(ticket, version, treePositionId, psf, null);
    }
    
    /// <summary>
    /// Event-based source-descriptor sibling query.
    /// </summary>
    public void getSourceDescriptorTreePositionSiblingsAsync(string ticket, string version, string treePositionId, psf psf, object userState) {
        if ((this.getSourceDescriptorTreePositionSiblingsOperationCompleted == null)) {
            this.getSourceDescriptorTreePositionSiblingsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSourceDescriptorTreePositionSiblingsOperationCompleted);
        }
        // Queues the request. The reply is raised later through
        // getSourceDescriptorTreePositionSiblingsCompleted.
        this.InvokeAsync("getSourceDescriptorTreePositionSiblings", new object[] {
                    ticket,
                    version,
                    treePositionId,
                    psf}, this.getSourceDescriptorTreePositionSiblingsOperationCompleted, userState);
    }
    
    /// <summary>
    /// Completion hook for the source-descriptor sibling query.
    /// </summary>
    private void OngetSourceDescriptorTreePositionSiblingsOperationCompleted(object arg) {
        if ((this.getSourceDescriptorTreePositionSiblingsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // Raises the typed event with the results, error, cancel flag and user state.
            this.getSourceDescriptorTreePositionSiblingsCompleted(this, new getSourceDescriptorTreePositionSiblingsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <summary>
    /// Returns one sourceAtomClusterDTO rather than an array. It takes codeId and
    /// rootSourceAbbreviation where the tree queries take a tree position id, and it has no psf
    /// argument.
    /// </summary>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceAtomClusterDTO getCode([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string codeId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation) {
        // The argument order ticket, version, codeId, rootSourceAbbreviation must mirror the
        // parameter list above.
        object[] results = this.Invoke("getCode", new object[] {
                    ticket,
                    version,
                    codeId,
                    rootSourceAbbreviation});
        // Because a single object is unwrapped, a missing return element yields null here rather
        // than an empty array.
        return ((sourceAtomClusterDTO)(results[0]));
    }
    
    /// <summary>
    /// Begin form of getCode with the same four arguments.
    /// </summary>
    public System.IAsyncResult BegingetCode(string ticket, string version, string codeId, string rootSourceAbbreviation, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getCode", new object[] {
                    ticket,
                    version,
                    codeId,
                    rootSourceAbbreviation}, callback, asyncState);
    }
    
    /// <summary>
    /// Returns the single sourceAtomClusterDTO from the call started by BegingetCode.
    /// </summary>
    public sourceAtomClusterDTO EndgetCode(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceAtomClusterDTO)(results[0]));
    }
    
    /// <summary>
    /// Forwards with a null userState.
    /// </summary>
    public void getCodeAsync(string ticket, string version, string codeId, string rootSourceAbbreviation) {
        this.getCodeAsync(ticket, version, codeId, rootSourceAbbreviation, null);
    }
    
    /// <summary>
    /// Event-based getCode. The result arrives through getCodeCompleted.
    /// </summary>
    public void getCodeAsync(string ticket, string version, string codeId, string rootSourceAbbreviation, object userState) {
        if ((this.getCodeOperationCompleted == null)) {
            this.getCodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCodeOperationCompleted);
        }
        // Queues getCode with the lazily created callback.
        this.InvokeAsync("getCode", new object[] {
                    ticket,
                    version,
                    codeId,
                    rootSourceAbbreviation}, this.getCodeOperationCompleted, userState);
    }
    
    /// <summary>
    /// Completion hook for getCode.
    /// </summary>
    private void OngetCodeOperationCompleted(object arg) {
        if ((this.getCodeCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // Wraps the base values in getCodeCompletedEventArgs for subscribers.
            this.getCodeCompleted(this, new getCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <summary>
    /// Lists relations for a code, adding psf as a fifth argument after codeId and
    /// rootSourceAbbreviation. The reply is read as atomRelationDTO[].
    /// </summary>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public atomRelationDTO[] getCodeAtomRelations([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string codeId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        // Five arguments, in signature order. psf must stay last to line up with the fifth
        // parameter.
        object[] results = this.Invoke("getCodeAtomRelations", new object[] {
                    ticket,
                    version,
                    codeId,
                    rootSourceAbbreviation,
                    psf});
        // Returns element 0 cast to atomRelationDTO[].
        return ((atomRelationDTO[])(results[0]));
    }
    
    /// <summary>
    /// Begin form of the code relation query, taking the five arguments plus callback and state.
    /// </summary>
    public System.IAsyncResult BegingetCodeAtomRelations(string ticket, string version, string codeId, string rootSourceAbbreviation, psf psf, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getCodeAtomRelations", new object[] {
                    ticket,
                    version,
                    codeId,
                    rootSourceAbbreviation,
                    psf}, callback, asyncState);
    }
    
    /// <summary>
    /// Ends the relation call and returns its array or rethrows its failure.
    /// </summary>
    public atomRelationDTO[] EndgetCodeAtomRelations(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((atomRelationDTO[])(results[0]));
    }
    
    /// <summary>
    /// Null userState overload of the relation query.
    /// </summary>
    public void getCodeAtomRelationsAsync(string ticket, string version, string codeId, string rootSourceAbbreviation, psf psf) {
        this.getCodeAtomRelationsAsync(ticket, version, codeId, rootSourceAbbreviation, psf, null);
    }
    
    /// <summary>
    /// Event-based relation query.
    /// </summary>
    public void getCodeAtomRelationsAsync(string ticket, string version, string codeId, string rootSourceAbbreviation, psf psf, object userState) {
        if ((this.getCodeAtomRelationsOperationCompleted == null)) {
            this.getCodeAtomRelationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCodeAtomRelationsOperationCompleted);
        }
        // Queues the five-argument request with the stored callback.
        this.InvokeAsync("getCodeAtomRelations", new object[] {
                    ticket,
                    version,
                    codeId,
                    rootSourceAbbreviation,
                    psf}, this.getCodeAtomRelationsOperationCompleted, userState);
    }
    
    /// <summary>
    /// Completion hook for the relation query.
    /// </summary>
    private void OngetCodeAtomRelationsOperationCompleted(object arg) {
        if ((this.getCodeAtomRelationsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // Raises getCodeAtomRelationsCompleted with the wrapped results.
            this.getCodeAtomRelationsCompleted(this, new getCodeAtomRelationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <summary>
    /// Lists the atoms of a code, with the same five parameters as the relation query but a reply
    /// read as atomDTO[].
    /// </summary>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public atomDTO[] getCodeAtoms([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string codeId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string rootSourceAbbreviation, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        // Sends the five arguments positionally.
        object[] results = this.Invoke("getCodeAtoms", new object[] {
                    ticket,
                    version,
                    codeId,
                    rootSourceAbbreviation,
                    psf});
        // Returns element 0 cast to atomDTO[].
        return ((atomDTO[])(results[0]));
    }
    
    /// <summary>
    /// Begin form of the code atom query.
    /// </summary>
    public System.IAsyncResult BegingetCodeAtoms(string ticket, string version, string codeId, string rootSourceAbbreviation, psf psf, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getCodeAtoms", new object[] {
                    ticket,
                    version,
                    codeId,
                    rootSourceAbbreviation,
                    psf}, callback, asyncState);
    }
    
    /// <summary>
    /// Ends the code atom call and returns its array.
    /// </summary>
    public atomDTO[] EndgetCodeAtoms(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((atomDTO[])(results[0]));
    }
    
    /// <summary>
    /// Shorthand for the event-based code atom query.
    /// </summary>
    public void getCodeAtomsAsync(string ticket, string version, string codeId, string rootSourceAbbreviation, psf psf) {
        // Passes null as userState to the six-argument overload, so every reply from calls made
        // this way carries the same null state.
        this.getCodeAtomsAsync(ticket, version, codeId, rootSourceAbbreviation, psf, null);
    }
}
}
