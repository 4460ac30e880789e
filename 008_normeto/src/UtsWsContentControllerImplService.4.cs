/*
 * Client proxy members for eleven remote SOAP operations that list or fetch subsets and content
 * views, and the member or membership records tied to a content view, a subset or a concept. Every
 * operation follows one pattern in three calling styles. A blocking method packs its arguments
 * into an object array for the inherited Invoke and casts the first result. A Begin/End pair wraps
 * BeginInvoke and EndInvoke. An event-based Async method routes completion through a lazily
 * created SendOrPostCallback field to a private handler that raises the matching Completed event.
 * Each operation-name string must equal the name of its attributed blocking method, since the SOAP
 * machinery looks up the call's metadata by that name.
 */
namespace normeto.opti.uts {
public partial class UtsWsContentControllerImplService {
    
    /// <summary>
    /// SOAP binding for this call. The empty action string sends an empty SOAPAction. Literal use
    /// serializes arguments by XML schema rather than SOAP encoding. The wrapped style puts all
    /// parameters inside one element named after the operation in the request namespace.
    /// Unqualified form leaves the parameter elements and the "return" element outside any
    /// namespace, so the wire names are the C# parameter names.
    /// </summary>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public subsetDTO[] getSubsets([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        // Invoke sends the request and blocks until the response is parsed. Values are paired with
        // this method's parameters by position, so the array order ticket, version, psf must match
        // the signature. A SOAP fault or transport failure surfaces here as an exception, not as a
        // null result.
        object[] results = this.Invoke("getSubsets", new object[] {
                    ticket,
                    version,
                    psf});
        // results[0] holds the deserialized return element, and this operation has no out
        // parameters to follow it. If results[0] is null, the cast yields null rather than
        // throwing, so a null array can reach the caller.
        return ((subsetDTO[])(results[0]));
    }
    
    /// <summary>
    /// Starts the same request without blocking and returns the IAsyncResult that must later be
    /// passed to EndgetSubsets. The callback runs when the response arrives, and asyncState rides
    /// along on the IAsyncResult; neither is part of the SOAP message.
    /// </summary>
    public System.IAsyncResult BegingetSubsets(string ticket, string version, psf psf, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSubsets", new object[] {
                    ticket,
                    version,
                    psf}, callback, asyncState);
    }
    
    /// <summary>
    /// Completes a call begun by BegingetSubsets. EndInvoke waits if the response has not arrived
    /// yet and rethrows any failure from the call, so errors on the Begin path appear here rather
    /// than in the callback.
    /// </summary>
    public subsetDTO[] EndgetSubsets(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((subsetDTO[])(results[0]));
    }
    
    /// <summary>
    /// Convenience overload that passes a null userState, so the completed event's UserState is
    /// null for calls made this way.
    /// </summary>
    public void getSubsetsAsync(string ticket, string version, psf psf) {
        this.getSubsetsAsync(ticket, version, psf, null);
    }
    
    /// <summary>
    /// Event-based variant: it returns at once and reports the outcome through getSubsetsCompleted
    /// instead of a return value.
    /// </summary>
    public void getSubsetsAsync(string ticket, string version, psf psf, object userState) {
        // The completion delegate is built on first use and then reused by later calls instead of
        // being allocated for each one.
        if ((this.getSubsetsOperationCompleted == null)) {
            this.getSubsetsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSubsetsOperationCompleted);
        }
        // InvokeAsync captures the caller's synchronization context and later posts the completion
        // delegate onto it, so in a UI application the handler runs on the thread that started the
        // call. userState comes back in the event arguments and is the key CancelAsync uses to
        // identify this call.
        this.InvokeAsync("getSubsets", new object[] {
                    ticket,
                    version,
                    psf}, this.getSubsetsOperationCompleted, userState);
    }
    
    /// <summary>
    /// Runs on the captured context once the call has finished, whether it succeeded, failed or was
    /// cancelled.
    /// </summary>
    private void OngetSubsetsOperationCompleted(object arg) {
        // With no subscriber, the result and any error are discarded without being raised
        // anywhere.
        if ((this.getSubsetsCompleted != null)) {
            // arg is the InvokeCompletedEventArgs that InvokeAsync handed to the callback,
            // carrying the result array, error, cancellation flag and user state.
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // Repacks those four values into the operation-specific getSubsetsCompletedEventArgs,
            // with this proxy as the sender.
            this.getSubsetsCompleted(this, new getSubsetsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <summary>
    /// Same binding and the same three arguments as getSubsets; only the operation name and the
    /// contentViewDTO element type of the result differ.
    /// </summary>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public contentViewDTO[] getContentViews([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        // Reordering this array while leaving the signature alone would send values under the
        // wrong element names or fail serialization, because psf and the strings differ in type.
        object[] results = this.Invoke("getContentViews", new object[] {
                    ticket,
                    version,
                    psf});
        // The cast must match the declared return type; a mismatch would show up only at run time,
        // as an InvalidCastException.
        return ((contentViewDTO[])(results[0]));
    }
    
    /// <summary>
    /// The Begin form shares its argument list with the blocking call, plus the callback and
    /// asyncState that stay on the client side.
    /// </summary>
    public System.IAsyncResult BegingetContentViews(string ticket, string version, psf psf, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getContentViews", new object[] {
                    ticket,
                    version,
                    psf}, callback, asyncState);
    }
    
    /// <summary>
    /// Must receive the IAsyncResult returned by BegingetContentViews; EndInvoke rethrows any
    /// failure the call produced.
    /// </summary>
    public contentViewDTO[] EndgetContentViews(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((contentViewDTO[])(results[0]));
    }
    
    /// <summary>
    /// Null userState variant; it delegates to the four-argument overload below.
    /// </summary>
    public void getContentViewsAsync(string ticket, string version, psf psf) {
        this.getContentViewsAsync(ticket, version, psf, null);
    }
    
    /// <summary>
    /// Event-based form whose outcome arrives through getContentViewsCompleted.
    /// </summary>
    public void getContentViewsAsync(string ticket, string version, psf psf, object userState) {
        // Created once, on the first async call, and reused afterwards.
        if ((this.getContentViewsOperationCompleted == null)) {
            this.getContentViewsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetContentViewsOperationCompleted);
        }
        // Returns immediately; completion is posted back to the context that was current when this
        // line ran.
        this.InvokeAsync("getContentViews", new object[] {
                    ticket,
                    version,
                    psf}, this.getContentViewsOperationCompleted, userState);
    }
    
    /// <summary>
    /// Invoked through the cached delegate after the request ends in any state.
    /// </summary>
    private void OngetContentViewsOperationCompleted(object arg) {
        // Nothing is raised when no handler is attached, so a failure on this path goes unseen.
        if ((this.getContentViewsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // Forwards results, error, cancellation flag and user state unchanged into the typed
            // event arguments.
            this.getContentViewsCompleted(this, new getContentViewsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <summary>
    /// Fetches one content view by contentViewId, so it takes no psf and returns a single
    /// contentViewDTO instead of an array.
    /// </summary>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public contentViewDTO getContentView([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string contentViewId) {
        // Three positional values; contentViewId replaces the psf slot used by the listing calls.
        object[] results = this.Invoke("getContentView", new object[] {
                    ticket,
                    version,
                    contentViewId});
        // Casts to a single object, not an array; a null results[0] gives a null contentViewDTO.
        return ((contentViewDTO)(results[0]));
    }
    
    /// <summary>
    /// The Begin form mirrors the blocking signature with contentViewId in third place.
    /// </summary>
    public System.IAsyncResult BegingetContentView(string ticket, string version, string contentViewId, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getContentView", new object[] {
                    ticket,
                    version,
                    contentViewId}, callback, asyncState);
    }
    
    /// <summary>
    /// Result and failure of BegingetContentView come out here; the cast is to contentViewDTO,
    /// matching the blocking form.
    /// </summary>
    public contentViewDTO EndgetContentView(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((contentViewDTO)(results[0]));
    }
    
    /// <summary>
    /// Passes a null userState, which leaves the event's UserState empty.
    /// </summary>
    public void getContentViewAsync(string ticket, string version, string contentViewId) {
        this.getContentViewAsync(ticket, version, contentViewId, null);
    }
    
    /// <summary>
    /// Completion is reported through getContentViewCompleted.
    /// </summary>
    public void getContentViewAsync(string ticket, string version, string contentViewId, object userState) {
        // Lazy creation keeps the delegate bound to OngetContentViewOperationCompleted for all
        // later calls on this instance.
        if ((this.getContentViewOperationCompleted == null)) {
            this.getContentViewOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetContentViewOperationCompleted);
        }
        // Starts the request and returns without waiting.
        this.InvokeAsync("getContentView", new object[] {
                    ticket,
                    version,
                    contentViewId}, this.getContentViewOperationCompleted, userState);
    }
    
    /// <summary>
    /// Handler reached through the cached delegate when the request finishes.
    /// </summary>
    private void OngetContentViewOperationCompleted(object arg) {
        // With no subscriber the outcome is dropped.
        if ((this.getContentViewCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // Builds getContentViewCompletedEventArgs from the four values InvokeAsync supplied.
            this.getContentViewCompleted(this, new getContentViewCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <summary>
    /// Four-argument form shared by the content-view member listings: contentViewId selects the
    /// view and psf travels last.
    /// </summary>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceConceptContentViewMemberDTO[] getContentViewSourceConceptMembers([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string contentViewId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        // Order ticket, version, contentViewId, psf must follow the parameter list exactly for
        // positional serialization to line up.
        object[] results = this.Invoke("getContentViewSourceConceptMembers", new object[] {
                    ticket,
                    version,
                    contentViewId,
                    psf});
        // Array of sourceConceptContentViewMemberDTO taken from the single return slot.
        return ((sourceConceptContentViewMemberDTO[])(results[0]));
    }
    
    /// <summary>
    /// callback and asyncState follow the four operation arguments and are not serialized into the
    /// request.
    /// </summary>
    public System.IAsyncResult BegingetContentViewSourceConceptMembers(string ticket, string version, string contentViewId, psf psf, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getContentViewSourceConceptMembers", new object[] {
                    ticket,
                    version,
                    contentViewId,
                    psf}, callback, asyncState);
    }
    
    /// <summary>
    /// Ends a call started by BegingetContentViewSourceConceptMembers and casts its return slot to
    /// the same array type as the blocking form.
    /// </summary>
    public sourceConceptContentViewMemberDTO[] EndgetContentViewSourceConceptMembers(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceConceptContentViewMemberDTO[])(results[0]));
    }
    
    /// <summary>
    /// Null userState overload.
    /// </summary>
    public void getContentViewSourceConceptMembersAsync(string ticket, string version, string contentViewId, psf psf) {
        this.getContentViewSourceConceptMembersAsync(ticket, version, contentViewId, psf, null);
    }
    
    /// <summary>
    /// Event-based form; the outcome arrives through getContentViewSourceConceptMembersCompleted.
    /// </summary>
    public void getContentViewSourceConceptMembersAsync(string ticket, string version, string contentViewId, psf psf, object userState) {
        // Builds the delegate on the first async call only.
        if ((this.getContentViewSourceConceptMembersOperationCompleted == null)) {
            this.getContentViewSourceConceptMembersOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetContentViewSourceConceptMembersOperationCompleted);
        }
        // Four arguments in the same order as the blocking call, plus the cached completion
        // delegate and userState.
        this.InvokeAsync("getContentViewSourceConceptMembers", new object[] {
                    ticket,
                    version,
                    contentViewId,
                    psf}, this.getContentViewSourceConceptMembersOperationCompleted, userState);
    }
    
    /// <summary>
    /// Runs on the captured context after the call completes.
    /// </summary>
    private void OngetContentViewSourceConceptMembersOperationCompleted(object arg) {
        // Skips raising the event when no handler is attached.
        if ((this.getContentViewSourceConceptMembersCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // Passes the raw result array along; the typed event arguments decide how to expose
            // it.
            this.getContentViewSourceConceptMembersCompleted(this, new getContentViewSourceConceptMembersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <summary>
    /// Same four-argument shape as the source-concept listing, but the result elements are
    /// atomContentViewMemberDTO.
    /// </summary>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public atomContentViewMemberDTO[] getContentViewAtomMembers([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string contentViewId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        // Operation name and argument order must stay in step with this method's name and
        // parameters.
        object[] results = this.Invoke("getContentViewAtomMembers", new object[] {
                    ticket,
                    version,
                    contentViewId,
                    psf});
        // One array from results[0]; a null value passes through the cast unchanged.
        return ((atomContentViewMemberDTO[])(results[0]));
    }
    
    /// <summary>
    /// Non-blocking start; keep the returned IAsyncResult for EndgetContentViewAtomMembers.
    /// </summary>
    public System.IAsyncResult BegingetContentViewAtomMembers(string ticket, string version, string contentViewId, psf psf, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getContentViewAtomMembers", new object[] {
                    ticket,
                    version,
                    contentViewId,
                    psf}, callback, asyncState);
    }
    
    /// <summary>
    /// Completes the call and rethrows any failure stored by the Begin path.
    /// </summary>
    public atomContentViewMemberDTO[] EndgetContentViewAtomMembers(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((atomContentViewMemberDTO[])(results[0]));
    }
    
    /// <summary>
    /// Null userState overload.
    /// </summary>
    public void getContentViewAtomMembersAsync(string ticket, string version, string contentViewId, psf psf) {
        this.getContentViewAtomMembersAsync(ticket, version, contentViewId, psf, null);
    }
    
    /// <summary>
    /// Reports through getContentViewAtomMembersCompleted instead of returning a value.
    /// </summary>
    public void getContentViewAtomMembersAsync(string ticket, string version, string contentViewId, psf psf, object userState) {
        // Lazily creates the shared completion delegate.
        if ((this.getContentViewAtomMembersOperationCompleted == null)) {
            this.getContentViewAtomMembersOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetContentViewAtomMembersOperationCompleted);
        }
        // Queues the request and returns immediately.
        this.InvokeAsync("getContentViewAtomMembers", new object[] {
                    ticket,
                    version,
                    contentViewId,
                    psf}, this.getContentViewAtomMembersOperationCompleted, userState);
    }
    
    /// <summary>
    /// Completion handler for the atom-member listing.
    /// </summary>
    private void OngetContentViewAtomMembersOperationCompleted(object arg) {
        // No subscriber means no notification.
        if ((this.getContentViewAtomMembersCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // Wraps the completion data in getContentViewAtomMembersCompletedEventArgs.
            this.getContentViewAtomMembersCompleted(this, new getContentViewAtomMembersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <summary>
    /// Relation-member listing for a content view, with the same arguments as the other member
    /// listings.
    /// </summary>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public relationContentViewMemberDTO[] getContentViewRelationMembers([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string contentViewId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        // Positional arguments: ticket, version, contentViewId, psf.
        object[] results = this.Invoke("getContentViewRelationMembers", new object[] {
                    ticket,
                    version,
                    contentViewId,
                    psf});
        // Cast to relationContentViewMemberDTO[] from the single return slot.
        return ((relationContentViewMemberDTO[])(results[0]));
    }
    
    /// <summary>
    /// Begin form; callback and asyncState stay local to the client.
    /// </summary>
    public System.IAsyncResult BegingetContentViewRelationMembers(string ticket, string version, string contentViewId, psf psf, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getContentViewRelationMembers", new object[] {
                    ticket,
                    version,
                    contentViewId,
                    psf}, callback, asyncState);
    }
    
    /// <summary>
    /// Must be given the IAsyncResult from BegingetContentViewRelationMembers.
    /// </summary>
    public relationContentViewMemberDTO[] EndgetContentViewRelationMembers(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((relationContentViewMemberDTO[])(results[0]));
    }
    
    /// <summary>
    /// Null userState overload.
    /// </summary>
    public void getContentViewRelationMembersAsync(string ticket, string version, string contentViewId, psf psf) {
        this.getContentViewRelationMembersAsync(ticket, version, contentViewId, psf, null);
    }
    
    /// <summary>
    /// Event-based form using getContentViewRelationMembersCompleted.
    /// </summary>
    public void getContentViewRelationMembersAsync(string ticket, string version, string contentViewId, psf psf, object userState) {
        // First async call creates the delegate; later calls reuse it.
        if ((this.getContentViewRelationMembersOperationCompleted == null)) {
            this.getContentViewRelationMembersOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetContentViewRelationMembersOperationCompleted);
        }
        // Returns without waiting for the server.
        this.InvokeAsync("getContentViewRelationMembers", new object[] {
                    ticket,
                    version,
                    contentViewId,
                    psf}, this.getContentViewRelationMembersOperationCompleted, userState);
    }
    
    /// <summary>
    /// Invoked once the relation-member request ends.
    /// </summary>
    private void OngetContentViewRelationMembersOperationCompleted(object arg) {
        // Silent when nobody has subscribed.
        if ((this.getContentViewRelationMembersCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // Raises the event with this proxy as sender.
            this.getContentViewRelationMembersCompleted(this, new getContentViewRelationMembersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <summary>
    /// Concept-member listing for a content view; its element type is conceptContentViewMemberDTO.
    /// </summary>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public conceptContentViewMemberDTO[] getContentViewConceptMembers([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string contentViewId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        // Same argument order as the other content-view member calls.
        object[] results = this.Invoke("getContentViewConceptMembers", new object[] {
                    ticket,
                    version,
                    contentViewId,
                    psf});
        // Result cast from results[0]; it may be null if the slot is null.
        return ((conceptContentViewMemberDTO[])(results[0]));
    }
    
    /// <summary>
    /// Asynchronous start, paired with EndgetContentViewConceptMembers.
    /// </summary>
    public System.IAsyncResult BegingetContentViewConceptMembers(string ticket, string version, string contentViewId, psf psf, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getContentViewConceptMembers", new object[] {
                    ticket,
                    version,
                    contentViewId,
                    psf}, callback, asyncState);
    }
    
    /// <summary>
    /// Collects the result or rethrows the failure of the Begin call.
    /// </summary>
    public conceptContentViewMemberDTO[] EndgetContentViewConceptMembers(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((conceptContentViewMemberDTO[])(results[0]));
    }
    
    /// <summary>
    /// Null userState overload.
    /// </summary>
    public void getContentViewConceptMembersAsync(string ticket, string version, string contentViewId, psf psf) {
        this.getContentViewConceptMembersAsync(ticket, version, contentViewId, psf, null);
    }
    
    /// <summary>
    /// Reports through getContentViewConceptMembersCompleted.
    /// </summary>
    public void getContentViewConceptMembersAsync(string ticket, string version, string contentViewId, psf psf, object userState) {
        // Delegate allocated only when this field is still null.
        if ((this.getContentViewConceptMembersOperationCompleted == null)) {
            this.getContentViewConceptMembersOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetContentViewConceptMembersOperationCompleted);
        }
        // Queues the four-argument request.
        this.InvokeAsync("getContentViewConceptMembers", new object[] {
                    ticket,
                    version,
                    contentViewId,
                    psf}, this.getContentViewConceptMembersOperationCompleted, userState);
    }
    
    /// <summary>
    /// Completion handler for the concept-member listing.
    /// </summary>
    private void OngetContentViewConceptMembersOperationCompleted(object arg) {
        // Nothing is raised without a subscriber.
        if ((this.getContentViewConceptMembersCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // Forwards all four completion values unchanged.
            this.getContentViewConceptMembersCompleted(this, new getContentViewConceptMembersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <summary>
    /// Takes a conceptId where the other calls take a contentViewId, and returns contentViewDTO[],
    /// the same element type getContentViews yields.
    /// </summary>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public contentViewDTO[] getConceptContentViewMemberships([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string conceptId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        // conceptId occupies the third position, matching the parameter list.
        object[] results = this.Invoke("getConceptContentViewMemberships", new object[] {
                    ticket,
                    version,
                    conceptId,
                    psf});
        // Shares its cast target with getContentViews and EndgetContentViews.
        return ((contentViewDTO[])(results[0]));
    }
    
    /// <summary>
    /// Begin form with conceptId in third place.
    /// </summary>
    public System.IAsyncResult BegingetConceptContentViewMemberships(string ticket, string version, string conceptId, psf psf, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getConceptContentViewMemberships", new object[] {
                    ticket,
                    version,
                    conceptId,
                    psf}, callback, asyncState);
    }
    
    /// <summary>
    /// Ends the call begun by BegingetConceptContentViewMemberships.
    /// </summary>
    public contentViewDTO[] EndgetConceptContentViewMemberships(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((contentViewDTO[])(results[0]));
    }
    
    /// <summary>
    /// Null userState overload.
    /// </summary>
    public void getConceptContentViewMembershipsAsync(string ticket, string version, string conceptId, psf psf) {
        this.getConceptContentViewMembershipsAsync(ticket, version, conceptId, psf, null);
    }
    
    /// <summary>
    /// Event-based form using getConceptContentViewMembershipsCompleted.
    /// </summary>
    public void getConceptContentViewMembershipsAsync(string ticket, string version, string conceptId, psf psf, object userState) {
        // Lazily built completion delegate.
        if ((this.getConceptContentViewMembershipsOperationCompleted == null)) {
            this.getConceptContentViewMembershipsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetConceptContentViewMembershipsOperationCompleted);
        }
        // Starts the request and returns at once.
        this.InvokeAsync("getConceptContentViewMemberships", new object[] {
                    ticket,
                    version,
                    conceptId,
                    psf}, this.getConceptContentViewMembershipsOperationCompleted, userState);
    }
    
    /// <summary>
    /// Completion handler for the membership lookup.
    /// </summary>
    private void OngetConceptContentViewMembershipsOperationCompleted(object arg) {
        // Dropped when there is no handler.
        if ((this.getConceptContentViewMembershipsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // Builds the typed event arguments from the InvokeCompletedEventArgs fields.
            this.getConceptContentViewMembershipsCompleted(this, new getConceptContentViewMembershipsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <summary>
    /// Subset counterpart of the content-view source-concept listing: subsetId selects the subset
    /// and psf comes last.
    /// </summary>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public sourceConceptSubsetMemberDTO[] getSubsetSourceConceptMembers([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string subsetId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        // Order ticket, version, subsetId, psf matches the signature.
        object[] results = this.Invoke("getSubsetSourceConceptMembers", new object[] {
                    ticket,
                    version,
                    subsetId,
                    psf});
        // Cast to sourceConceptSubsetMemberDTO[].
        return ((sourceConceptSubsetMemberDTO[])(results[0]));
    }
    
    /// <summary>
    /// Begin form; its result is retrieved with EndgetSubsetSourceConceptMembers.
    /// </summary>
    public System.IAsyncResult BegingetSubsetSourceConceptMembers(string ticket, string version, string subsetId, psf psf, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSubsetSourceConceptMembers", new object[] {
                    ticket,
                    version,
                    subsetId,
                    psf}, callback, asyncState);
    }
    
    /// <summary>
    /// Waits if needed, then returns the array or rethrows.
    /// </summary>
    public sourceConceptSubsetMemberDTO[] EndgetSubsetSourceConceptMembers(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((sourceConceptSubsetMemberDTO[])(results[0]));
    }
    
    /// <summary>
    /// Null userState overload.
    /// </summary>
    public void getSubsetSourceConceptMembersAsync(string ticket, string version, string subsetId, psf psf) {
        this.getSubsetSourceConceptMembersAsync(ticket, version, subsetId, psf, null);
    }
    
    /// <summary>
    /// Reports through getSubsetSourceConceptMembersCompleted.
    /// </summary>
    public void getSubsetSourceConceptMembersAsync(string ticket, string version, string subsetId, psf psf, object userState) {
        // Creates the delegate the first time only.
        if ((this.getSubsetSourceConceptMembersOperationCompleted == null)) {
            this.getSubsetSourceConceptMembersOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSubsetSourceConceptMembersOperationCompleted);
        }
        // Queues the request with the cached delegate.
        this.InvokeAsync("getSubsetSourceConceptMembers", new object[] {
                    ticket,
                    version,
                    subsetId,
                    psf}, this.getSubsetSourceConceptMembersOperationCompleted, userState);
    }
    
    /// <summary>
    /// Handler for the subset source-concept call.
    /// </summary>
    private void OngetSubsetSourceConceptMembersOperationCompleted(object arg) {
        // Skipped when no handler is attached.
        if ((this.getSubsetSourceConceptMembersCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // Passes the completion data on as typed event arguments.
            this.getSubsetSourceConceptMembersCompleted(this, new getSubsetSourceConceptMembersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <summary>
    /// Single-subset fetch by subsetId: no psf, and one subsetDTO comes back instead of an array.
    /// </summary>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public subsetDTO getSubset([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string subsetId) {
        // Three positional values, in parameter order.
        object[] results = this.Invoke("getSubset", new object[] {
                    ticket,
                    version,
                    subsetId});
        // Single-object cast; a null results[0] yields null.
        return ((subsetDTO)(results[0]));
    }
    
    /// <summary>
    /// Begin form of the single-subset fetch.
    /// </summary>
    public System.IAsyncResult BegingetSubset(string ticket, string version, string subsetId, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSubset", new object[] {
                    ticket,
                    version,
                    subsetId}, callback, asyncState);
    }
    
    /// <summary>
    /// Returns one subsetDTO, or rethrows the call's failure.
    /// </summary>
    public subsetDTO EndgetSubset(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((subsetDTO)(results[0]));
    }
    
    /// <summary>
    /// Null userState overload.
    /// </summary>
    public void getSubsetAsync(string ticket, string version, string subsetId) {
        this.getSubsetAsync(ticket, version, subsetId, null);
    }
    
    /// <summary>
    /// Reports through getSubsetCompleted.
    /// </summary>
    public void getSubsetAsync(string ticket, string version, string subsetId, object userState) {
        // Lazy delegate creation, as for every operation here.
        if ((this.getSubsetOperationCompleted == null)) {
            this.getSubsetOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSubsetOperationCompleted);
        }
        // Returns immediately after queuing.
        this.InvokeAsync("getSubset", new object[] {
                    ticket,
                    version,
                    subsetId}, this.getSubsetOperationCompleted, userState);
    }
    
    /// <summary>
    /// Handler for the single-subset fetch.
    /// </summary>
    private void OngetSubsetOperationCompleted(object arg) {
        // No subscriber, no event.
        if ((this.getSubsetCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // Raises getSubsetCompleted with the four completion values.
            this.getSubsetCompleted(this, new getSubsetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <summary>
    /// Atom-member listing for a subset, with the same argument shape as
    /// getSubsetSourceConceptMembers.
    /// </summary>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://webservice.uts.umls.nlm.nih.gov/", ResponseNamespace="http://webservice.uts.umls.nlm.nih.gov/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public atomSubsetMemberDTO[] getSubsetAtomMembers([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string ticket, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string version, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string subsetId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] psf psf) {
        // subsetId third, psf fourth, matching the signature.
        object[] results = this.Invoke("getSubsetAtomMembers", new object[] {
                    ticket,
                    version,
                    subsetId,
                    psf});
        // Cast to atomSubsetMemberDTO[] from the only return slot.
        return ((atomSubsetMemberDTO[])(results[0]));
    }
    
    /// <summary>
    /// Begin form, paired with EndgetSubsetAtomMembers.
    /// </summary>
    public System.IAsyncResult BegingetSubsetAtomMembers(string ticket, string version, string subsetId, psf psf, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("getSubsetAtomMembers", new object[] {
                    ticket,
                    version,
                    subsetId,
                    psf}, callback, asyncState);
    }
    
    /// <summary>
    /// Completes the call and yields the array or the stored failure.
    /// </summary>
    public atomSubsetMemberDTO[] EndgetSubsetAtomMembers(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((atomSubsetMemberDTO[])(results[0]));
    }
    
    /// <summary>
    /// Null userState overload.
    /// </summary>
    public void getSubsetAtomMembersAsync(string ticket, string version, string subsetId, psf psf) {
        this.getSubsetAtomMembersAsync(ticket, version, subsetId, psf, null);
    }
    
    /// <summary>
    /// Reports through getSubsetAtomMembersCompleted.
    /// </summary>
    public void getSubsetAtomMembersAsync(string ticket, string version, string subsetId, psf psf, object userState) {
        // Delegate built once and reused.
        if ((this.getSubsetAtomMembersOperationCompleted == null)) {
            this.getSubsetAtomMembersOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSubsetAtomMembersOperationCompleted);
        }
        // Queues the request and returns.
        this.InvokeAsync("getSubsetAtomMembers", new object[] {
                    ticket,
                    version,
                    subsetId,
                    psf}, this.getSubsetAtomMembersOperationCompleted, userState);
    }
    
    /// <summary>
    /// Handler for the subset atom-member listing.
    /// </summary>
    private void OngetSubsetAtomMembersOperationCompleted(object arg) {
        // Returns without notifying anyone when the event has no handler.
        if ((this.getSubsetAtomMembersCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // Raises the typed event with this proxy as sender.
            this.getSubsetAtomMembersCompleted(this, new getSubsetAtomMembersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
}
}
