namespace normeto.opti.direct {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BasicHttpBinding_IDnsRecordManager", Namespace="http://tempuri.org/")]
    public class BasicHttpBinding_IDnsRecordManager : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback AddDnsRecordsOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddDnsRecordOperationCompleted;
        
        private System.Threading.SendOrPostCallback CountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLastDnsRecordsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDnsRecordOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDnsRecordsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMatchingDnsRecordsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMatchingDnsRecordsByTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveDnsRecordOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveDnsRecordByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateDnsRecordOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateDnsRecordsOperationCompleted;
        
        private System.Threading.SendOrPostCallback EnumerateDnsRecordsOperationCompleted;
        
        private System.Threading.SendOrPostCallback EnumerateDnsRecordsByTypeOperationCompleted;
        
        public BasicHttpBinding_IDnsRecordManager() {
            this.Url = "http://config.example/ConfigService/DomainManagerService.svc/DnsRecords";
        }
        
        public event AddDnsRecordsCompletedEventHandler AddDnsRecordsCompleted;
        
        public event AddDnsRecordCompletedEventHandler AddDnsRecordCompleted;
        
        public event CountCompletedEventHandler CountCompleted;
        
        public event GetLastDnsRecordsCompletedEventHandler GetLastDnsRecordsCompleted;
        
        public event GetDnsRecordCompletedEventHandler GetDnsRecordCompleted;
        
        public event GetDnsRecordsCompletedEventHandler GetDnsRecordsCompleted;
        
        public event GetMatchingDnsRecordsCompletedEventHandler GetMatchingDnsRecordsCompleted;
        
        public event GetMatchingDnsRecordsByTypeCompletedEventHandler GetMatchingDnsRecordsByTypeCompleted;
        
        public event RemoveDnsRecordCompletedEventHandler RemoveDnsRecordCompleted;
        
        public event RemoveDnsRecordByIDCompletedEventHandler RemoveDnsRecordByIDCompleted;
        
        public event UpdateDnsRecordCompletedEventHandler UpdateDnsRecordCompleted;
        
        public event UpdateDnsRecordsCompletedEventHandler UpdateDnsRecordsCompleted;
        
        public event EnumerateDnsRecordsCompletedEventHandler EnumerateDnsRecordsCompleted;
        
        public event EnumerateDnsRecordsByTypeCompletedEventHandler EnumerateDnsRecordsByTypeCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IDnsRecordManager/AddDnsRecords", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddDnsRecords([System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] DnsRecord[] dnsRecords) {
            this.Invoke("AddDnsRecords", new object[] {
                        dnsRecords});
        }
        
        public System.IAsyncResult BeginAddDnsRecords(DnsRecord[] dnsRecords, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddDnsRecords", new object[] {
                        dnsRecords}, callback, asyncState);
        }
        
        public void EndAddDnsRecords(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void AddDnsRecordsAsync(DnsRecord[] dnsRecords) {
            this.AddDnsRecordsAsync(dnsRecords, null);
        }
        
        public void AddDnsRecordsAsync(DnsRecord[] dnsRecords, object userState) {
            if ((this.AddDnsRecordsOperationCompleted == null)) {
                this.AddDnsRecordsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddDnsRecordsOperationCompleted);
            }
            this.InvokeAsync("AddDnsRecords", new object[] {
                        dnsRecords}, this.AddDnsRecordsOperationCompleted, userState);
        }
        
        private void OnAddDnsRecordsOperationCompleted(object arg) {
            if ((this.AddDnsRecordsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddDnsRecordsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IDnsRecordManager/AddDnsRecord", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public DnsRecord AddDnsRecord([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] DnsRecord record) {
            object[] results = this.Invoke("AddDnsRecord", new object[] {
                        record});
            return ((DnsRecord)(results[0]));
        }
        
        public System.IAsyncResult BeginAddDnsRecord(DnsRecord record, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddDnsRecord", new object[] {
                        record}, callback, asyncState);
        }
        
        public DnsRecord EndAddDnsRecord(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DnsRecord)(results[0]));
        }
        
        public void AddDnsRecordAsync(DnsRecord record) {
            this.AddDnsRecordAsync(record, null);
        }
        
        public void AddDnsRecordAsync(DnsRecord record, object userState) {
            if ((this.AddDnsRecordOperationCompleted == null)) {
                this.AddDnsRecordOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddDnsRecordOperationCompleted);
            }
            this.InvokeAsync("AddDnsRecord", new object[] {
                        record}, this.AddDnsRecordOperationCompleted, userState);
        }
        
        private void OnAddDnsRecordOperationCompleted(object arg) {
            if ((this.AddDnsRecordCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddDnsRecordCompleted(this, new AddDnsRecordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IDnsRecordManager/Count", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Count([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<DnsStandardRecordType> recordType, [System.Xml.Serialization.XmlIgnoreAttribute()] [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] bool recordTypeSpecified, out int CountResult, [System.Xml.Serialization.XmlIgnoreAttribute()] out bool CountResultSpecified) {
            object[] results = this.Invoke("Count", new object[] {
                        recordType,
                        recordTypeSpecified});
            CountResult = ((int)(results[0]));
            CountResultSpecified = ((bool)(results[1]));
        }
        
        public System.IAsyncResult BeginCount(System.Nullable<DnsStandardRecordType> recordType, bool recordTypeSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Count", new object[] {
                        recordType,
                        recordTypeSpecified}, callback, asyncState);
        }
        
        public void EndCount(System.IAsyncResult asyncResult, out int CountResult, out bool CountResultSpecified) {
            object[] results = this.EndInvoke(asyncResult);
            CountResult = ((int)(results[0]));
            CountResultSpecified = ((bool)(results[1]));
        }
        
        public void CountAsync(System.Nullable<DnsStandardRecordType> recordType, bool recordTypeSpecified) {
            this.CountAsync(recordType, recordTypeSpecified, null);
        }
        
        public void CountAsync(System.Nullable<DnsStandardRecordType> recordType, bool recordTypeSpecified, object userState) {
            if ((this.CountOperationCompleted == null)) {
                this.CountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCountOperationCompleted);
            }
            this.InvokeAsync("Count", new object[] {
                        recordType,
                        recordTypeSpecified}, this.CountOperationCompleted, userState);
        }
        
        private void OnCountOperationCompleted(object arg) {
            if ((this.CountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CountCompleted(this, new CountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IDnsRecordManager/GetLastDnsRecords", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public DnsRecord[] GetLastDnsRecords(long lastRecordID, [System.Xml.Serialization.XmlIgnoreAttribute()] bool lastRecordIDSpecified, int maxResults, [System.Xml.Serialization.XmlIgnoreAttribute()] bool maxResultsSpecified, DnsStandardRecordType typeID, [System.Xml.Serialization.XmlIgnoreAttribute()] bool typeIDSpecified) {
            object[] results = this.Invoke("GetLastDnsRecords", new object[] {
                        lastRecordID,
                        lastRecordIDSpecified,
                        maxResults,
                        maxResultsSpecified,
                        typeID,
                        typeIDSpecified});
            return ((DnsRecord[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetLastDnsRecords(long lastRecordID, bool lastRecordIDSpecified, int maxResults, bool maxResultsSpecified, DnsStandardRecordType typeID, bool typeIDSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetLastDnsRecords", new object[] {
                        lastRecordID,
                        lastRecordIDSpecified,
                        maxResults,
                        maxResultsSpecified,
                        typeID,
                        typeIDSpecified}, callback, asyncState);
        }
        
        public DnsRecord[] EndGetLastDnsRecords(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DnsRecord[])(results[0]));
        }
        
        public void GetLastDnsRecordsAsync(long lastRecordID, bool lastRecordIDSpecified, int maxResults, bool maxResultsSpecified, DnsStandardRecordType typeID, bool typeIDSpecified) {
            this.GetLastDnsRecordsAsync(lastRecordID, lastRecordIDSpecified, maxResults, maxResultsSpecified, typeID, typeIDSpecified, null);
        }
        
        public void GetLastDnsRecordsAsync(long lastRecordID, bool lastRecordIDSpecified, int maxResults, bool maxResultsSpecified, DnsStandardRecordType typeID, bool typeIDSpecified, object userState) {
            if ((this.GetLastDnsRecordsOperationCompleted == null)) {
                this.GetLastDnsRecordsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLastDnsRecordsOperationCompleted);
            }
            this.InvokeAsync("GetLastDnsRecords", new object[] {
                        lastRecordID,
                        lastRecordIDSpecified,
                        maxResults,
                        maxResultsSpecified,
                        typeID,
                        typeIDSpecified}, this.GetLastDnsRecordsOperationCompleted, userState);
        }
        
        private void OnGetLastDnsRecordsOperationCompleted(object arg) {
            if ((this.GetLastDnsRecordsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetLastDnsRecordsCompleted(this, new GetLastDnsRecordsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IDnsRecordManager/GetDnsRecord", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public DnsRecord GetDnsRecord(long recordID, [System.Xml.Serialization.XmlIgnoreAttribute()] bool recordIDSpecified) {
            object[] results = this.Invoke("GetDnsRecord", new object[] {
                        recordID,
                        recordIDSpecified});
            return ((DnsRecord)(results[0]));
        }
        
        public System.IAsyncResult BeginGetDnsRecord(long recordID, bool recordIDSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDnsRecord", new object[] {
                        recordID,
                        recordIDSpecified}, callback, asyncState);
        }
        
        public DnsRecord EndGetDnsRecord(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DnsRecord)(results[0]));
        }
        
        public void GetDnsRecordAsync(long recordID, bool recordIDSpecified) {
            this.GetDnsRecordAsync(recordID, recordIDSpecified, null);
        }
        
        public void GetDnsRecordAsync(long recordID, bool recordIDSpecified, object userState) {
            if ((this.GetDnsRecordOperationCompleted == null)) {
                this.GetDnsRecordOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDnsRecordOperationCompleted);
            }
            this.InvokeAsync("GetDnsRecord", new object[] {
                        recordID,
                        recordIDSpecified}, this.GetDnsRecordOperationCompleted, userState);
        }
        
        private void OnGetDnsRecordOperationCompleted(object arg) {
            if ((this.GetDnsRecordCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDnsRecordCompleted(this, new GetDnsRecordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IDnsRecordManager/GetDnsRecords", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public DnsRecord[] GetDnsRecords([System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays", IsNullable=false)] long[] recordIDs) {
            object[] results = this.Invoke("GetDnsRecords", new object[] {
                        recordIDs});
            return ((DnsRecord[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetDnsRecords(long[] recordIDs, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDnsRecords", new object[] {
                        recordIDs}, callback, asyncState);
        }
        
        public DnsRecord[] EndGetDnsRecords(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DnsRecord[])(results[0]));
        }
        
        public void GetDnsRecordsAsync(long[] recordIDs) {
            this.GetDnsRecordsAsync(recordIDs, null);
        }
        
        public void GetDnsRecordsAsync(long[] recordIDs, object userState) {
            if ((this.GetDnsRecordsOperationCompleted == null)) {
                this.GetDnsRecordsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDnsRecordsOperationCompleted);
            }
            this.InvokeAsync("GetDnsRecords", new object[] {
                        recordIDs}, this.GetDnsRecordsOperationCompleted, userState);
        }
        
        private void OnGetDnsRecordsOperationCompleted(object arg) {
            if ((this.GetDnsRecordsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDnsRecordsCompleted(this, new GetDnsRecordsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IDnsRecordManager/GetMatchingDnsRecords", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public DnsRecord[] GetMatchingDnsRecords([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string domainName) {
            object[] results = this.Invoke("GetMatchingDnsRecords", new object[] {
                        domainName});
            return ((DnsRecord[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetMatchingDnsRecords(string domainName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetMatchingDnsRecords", new object[] {
                        domainName}, callback, asyncState);
        }
        
        public DnsRecord[] EndGetMatchingDnsRecords(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DnsRecord[])(results[0]));
        }
        
        public void GetMatchingDnsRecordsAsync(string domainName) {
            this.GetMatchingDnsRecordsAsync(domainName, null);
        }
        
        public void GetMatchingDnsRecordsAsync(string domainName, object userState) {
            if ((this.GetMatchingDnsRecordsOperationCompleted == null)) {
                this.GetMatchingDnsRecordsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMatchingDnsRecordsOperationCompleted);
            }
            this.InvokeAsync("GetMatchingDnsRecords", new object[] {
                        domainName}, this.GetMatchingDnsRecordsOperationCompleted, userState);
        }
        
        private void OnGetMatchingDnsRecordsOperationCompleted(object arg) {
            if ((this.GetMatchingDnsRecordsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMatchingDnsRecordsCompleted(this, new GetMatchingDnsRecordsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IDnsRecordManager/GetMatchingDnsRecordsByType", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public DnsRecord[] GetMatchingDnsRecordsByType([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string domainName, DnsStandardRecordType typeID, [System.Xml.Serialization.XmlIgnoreAttribute()] bool typeIDSpecified) {
            object[] results = this.Invoke("GetMatchingDnsRecordsByType", new object[] {
                        domainName,
                        typeID,
                        typeIDSpecified});
            return ((DnsRecord[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetMatchingDnsRecordsByType(string domainName, DnsStandardRecordType typeID, bool typeIDSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetMatchingDnsRecordsByType", new object[] {
                        domainName,
                        typeID,
                        typeIDSpecified}, callback, asyncState);
        }
        
        public DnsRecord[] EndGetMatchingDnsRecordsByType(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DnsRecord[])(results[0]));
        }
        
        public void GetMatchingDnsRecordsByTypeAsync(string domainName, DnsStandardRecordType typeID, bool typeIDSpecified) {
            this.GetMatchingDnsRecordsByTypeAsync(domainName, typeID, typeIDSpecified, null);
        }
        
        public void GetMatchingDnsRecordsByTypeAsync(string domainName, DnsStandardRecordType typeID, bool typeIDSpecified, object userState) {
            if ((this.GetMatchingDnsRecordsByTypeOperationCompleted == null)) {
                this.GetMatchingDnsRecordsByTypeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMatchingDnsRecordsByTypeOperationCompleted);
            }
            this.InvokeAsync("GetMatchingDnsRecordsByType", new object[] {
                        domainName,
                        typeID,
                        typeIDSpecified}, this.GetMatchingDnsRecordsByTypeOperationCompleted, userState);
        }
        
        private void OnGetMatchingDnsRecordsByTypeOperationCompleted(object arg) {
            if ((this.GetMatchingDnsRecordsByTypeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMatchingDnsRecordsByTypeCompleted(this, new GetMatchingDnsRecordsByTypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IDnsRecordManager/RemoveDnsRecord", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveDnsRecord([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] DnsRecord dnsRecord) {
            this.Invoke("RemoveDnsRecord", new object[] {
                        dnsRecord});
        }
        
        public System.IAsyncResult BeginRemoveDnsRecord(DnsRecord dnsRecord, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveDnsRecord", new object[] {
                        dnsRecord}, callback, asyncState);
        }
        
        public void EndRemoveDnsRecord(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void RemoveDnsRecordAsync(DnsRecord dnsRecord) {
            this.RemoveDnsRecordAsync(dnsRecord, null);
        }
        
        public void RemoveDnsRecordAsync(DnsRecord dnsRecord, object userState) {
            if ((this.RemoveDnsRecordOperationCompleted == null)) {
                this.RemoveDnsRecordOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveDnsRecordOperationCompleted);
            }
            this.InvokeAsync("RemoveDnsRecord", new object[] {
                        dnsRecord}, this.RemoveDnsRecordOperationCompleted, userState);
        }
        
        private void OnRemoveDnsRecordOperationCompleted(object arg) {
            if ((this.RemoveDnsRecordCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemoveDnsRecordCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IDnsRecordManager/RemoveDnsRecordByID", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveDnsRecordByID(long recordID, [System.Xml.Serialization.XmlIgnoreAttribute()] bool recordIDSpecified) {
            this.Invoke("RemoveDnsRecordByID", new object[] {
                        recordID,
                        recordIDSpecified});
        }
        
        public System.IAsyncResult BeginRemoveDnsRecordByID(long recordID, bool recordIDSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveDnsRecordByID", new object[] {
                        recordID,
                        recordIDSpecified}, callback, asyncState);
        }
        
        public void EndRemoveDnsRecordByID(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void RemoveDnsRecordByIDAsync(long recordID, bool recordIDSpecified) {
            this.RemoveDnsRecordByIDAsync(recordID, recordIDSpecified, null);
        }
        
        public void RemoveDnsRecordByIDAsync(long recordID, bool recordIDSpecified, object userState) {
            if ((this.RemoveDnsRecordByIDOperationCompleted == null)) {
                this.RemoveDnsRecordByIDOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveDnsRecordByIDOperationCompleted);
            }
            this.InvokeAsync("RemoveDnsRecordByID", new object[] {
                        recordID,
                        recordIDSpecified}, this.RemoveDnsRecordByIDOperationCompleted, userState);
        }
        
        private void OnRemoveDnsRecordByIDOperationCompleted(object arg) {
            if ((this.RemoveDnsRecordByIDCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemoveDnsRecordByIDCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IDnsRecordManager/UpdateDnsRecord", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateDnsRecord([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] DnsRecord dnsRecord) {
            this.Invoke("UpdateDnsRecord", new object[] {
                        dnsRecord});
        }
        
        public System.IAsyncResult BeginUpdateDnsRecord(DnsRecord dnsRecord, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateDnsRecord", new object[] {
                        dnsRecord}, callback, asyncState);
        }
        
        public void EndUpdateDnsRecord(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void UpdateDnsRecordAsync(DnsRecord dnsRecord) {
            this.UpdateDnsRecordAsync(dnsRecord, null);
        }
        
        public void UpdateDnsRecordAsync(DnsRecord dnsRecord, object userState) {
            if ((this.UpdateDnsRecordOperationCompleted == null)) {
                this.UpdateDnsRecordOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateDnsRecordOperationCompleted);
            }
            this.InvokeAsync("UpdateDnsRecord", new object[] {
                        dnsRecord}, this.UpdateDnsRecordOperationCompleted, userState);
        }
        
        private void OnUpdateDnsRecordOperationCompleted(object arg) {
            if ((this.UpdateDnsRecordCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateDnsRecordCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IDnsRecordManager/UpdateDnsRecords", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateDnsRecords([System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] DnsRecord[] dnsRecords) {
            this.Invoke("UpdateDnsRecords", new object[] {
                        dnsRecords});
        }
        
        public System.IAsyncResult BeginUpdateDnsRecords(DnsRecord[] dnsRecords, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateDnsRecords", new object[] {
                        dnsRecords}, callback, asyncState);
        }
        
        public void EndUpdateDnsRecords(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void UpdateDnsRecordsAsync(DnsRecord[] dnsRecords) {
            this.UpdateDnsRecordsAsync(dnsRecords, null);
        }
        
        public void UpdateDnsRecordsAsync(DnsRecord[] dnsRecords, object userState) {
            if ((this.UpdateDnsRecordsOperationCompleted == null)) {
                this.UpdateDnsRecordsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateDnsRecordsOperationCompleted);
            }
            this.InvokeAsync("UpdateDnsRecords", new object[] {
                        dnsRecords}, this.UpdateDnsRecordsOperationCompleted, userState);
        }
        
        private void OnUpdateDnsRecordsOperationCompleted(object arg) {
            if ((this.UpdateDnsRecordsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateDnsRecordsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IDnsRecordManager/EnumerateDnsRecords", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public DnsRecord[] EnumerateDnsRecords(long lastID, [System.Xml.Serialization.XmlIgnoreAttribute()] bool lastIDSpecified, int maxResults, [System.Xml.Serialization.XmlIgnoreAttribute()] bool maxResultsSpecified) {
            object[] results = this.Invoke("EnumerateDnsRecords", new object[] {
                        lastID,
                        lastIDSpecified,
                        maxResults,
                        maxResultsSpecified});
            return ((DnsRecord[])(results[0]));
        }
        
        public System.IAsyncResult BeginEnumerateDnsRecords(long lastID, bool lastIDSpecified, int maxResults, bool maxResultsSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("EnumerateDnsRecords", new object[] {
                        lastID,
                        lastIDSpecified,
                        maxResults,
                        maxResultsSpecified}, callback, asyncState);
        }
        
        public DnsRecord[] EndEnumerateDnsRecords(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DnsRecord[])(results[0]));
        }
        
        public void EnumerateDnsRecordsAsync(long lastID, bool lastIDSpecified, int maxResults, bool maxResultsSpecified) {
            this.EnumerateDnsRecordsAsync(lastID, lastIDSpecified, maxResults, maxResultsSpecified, null);
        }
        
        public void EnumerateDnsRecordsAsync(long lastID, bool lastIDSpecified, int maxResults, bool maxResultsSpecified, object userState) {
            if ((this.EnumerateDnsRecordsOperationCompleted == null)) {
                this.EnumerateDnsRecordsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEnumerateDnsRecordsOperationCompleted);
            }
            this.InvokeAsync("EnumerateDnsRecords", new object[] {
                        lastID,
                        lastIDSpecified,
                        maxResults,
                        maxResultsSpecified}, this.EnumerateDnsRecordsOperationCompleted, userState);
        }
        
        private void OnEnumerateDnsRecordsOperationCompleted(object arg) {
            if ((this.EnumerateDnsRecordsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EnumerateDnsRecordsCompleted(this, new EnumerateDnsRecordsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:directproject:config/store/082010/IDnsRecordManager/EnumerateDnsRecordsByType" +
            "", RequestNamespace="urn:directproject:config/store/082010", ResponseNamespace="urn:directproject:config/store/082010", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public DnsRecord[] EnumerateDnsRecordsByType(long lastID, [System.Xml.Serialization.XmlIgnoreAttribute()] bool lastIDSpecified, int maxResults, [System.Xml.Serialization.XmlIgnoreAttribute()] bool maxResultsSpecified, DnsStandardRecordType type, [System.Xml.Serialization.XmlIgnoreAttribute()] bool typeSpecified) {
            object[] results = this.Invoke("EnumerateDnsRecordsByType", new object[] {
                        lastID,
                        lastIDSpecified,
                        maxResults,
                        maxResultsSpecified,
                        type,
                        typeSpecified});
            return ((DnsRecord[])(results[0]));
        }
        
        public System.IAsyncResult BeginEnumerateDnsRecordsByType(long lastID, bool lastIDSpecified, int maxResults, bool maxResultsSpecified, DnsStandardRecordType type, bool typeSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("EnumerateDnsRecordsByType", new object[] {
                        lastID,
                        lastIDSpecified,
                        maxResults,
                        maxResultsSpecified,
                        type,
                        typeSpecified}, callback, asyncState);
        }
        
        public DnsRecord[] EndEnumerateDnsRecordsByType(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DnsRecord[])(results[0]));
        }
        
        public void EnumerateDnsRecordsByTypeAsync(long lastID, bool lastIDSpecified, int maxResults, bool maxResultsSpecified, DnsStandardRecordType type, bool typeSpecified) {
            this.EnumerateDnsRecordsByTypeAsync(lastID, lastIDSpecified, maxResults, maxResultsSpecified, type, typeSpecified, null);
        }
        
        public void EnumerateDnsRecordsByTypeAsync(long lastID, bool lastIDSpecified, int maxResults, bool maxResultsSpecified, DnsStandardRecordType type, bool typeSpecified, object userState) {
            if ((this.EnumerateDnsRecordsByTypeOperationCompleted == null)) {
                this.EnumerateDnsRecordsByTypeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEnumerateDnsRecordsByTypeOperationCompleted);
            }
            this.InvokeAsync("EnumerateDnsRecordsByType", new object[] {
                        lastID,
                        lastIDSpecified,
                        maxResults,
                        maxResultsSpecified,
                        type,
                        typeSpecified}, this.EnumerateDnsRecordsByTypeOperationCompleted, userState);
        }
        
        private void OnEnumerateDnsRecordsByTypeOperationCompleted(object arg) {
            if ((this.EnumerateDnsRecordsByTypeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EnumerateDnsRecordsByTypeCompleted(this, new EnumerateDnsRecordsByTypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}
