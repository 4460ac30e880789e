namespace normeto.libs {
    using System.Xml.Serialization;
    using System;
    using System.Collections.Generic;
    
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(normeto.libs.Canadian_Claim_Integrations.Manitoba.MhsalBaseSegment))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(normeto.libs.Canadian_Claim_Integrations.Ontario.OhipBaseSegment))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class hLinkBaseSegment : object, System.ComponentModel.INotifyPropertyChanged {

        private string providerULIField;
        private string skillCodeField;

        private string recipientULIField;

        private string recipientRegNumField;

        private string healthServiceCodeField;

        private System.DateTime serviceStartDateField;

        private int encounterNumField;

        private string diag1Field;

        private string diag2Field;

        private string diag3Field;

        private int callsField;

        private string feeMod1Field;

        private string feeMod2Field;

        private string feeMod3Field;
        private string facilityNumField;

        private string funcCenterField;

        private string locationCodeField;

        private string origFacilityField;

        private string origLocationField;

        private string businessArrangementField;

        private string payToCodeField;

        private string payToULIField;

        private string locumArrangementField;

        private string referralULIField;

        private bool oopReferralField;

        private string recoveryCodeField;

        private string chartNumberField;

        private string claimedAmountField;
        private bool claimedAmountIndicatorField;
        private string interceptReasonField;

        private bool confidentialIndicatorField;

        private bool goodFaithIndicatorField;

        private string newbornCodeField;

        private bool emsafIndicatorField;

        private bool paperSupportIndicatorField;
        private bool automaticRemittance;

        private System.DateTime origEncounterDateField;
        private string claimType;
		private string mXml;
		private int locid;
		private int cad_insid;
		private string sourceCode;
		private string submitterPrefix;
		private string ftpUser;
		private string ftpPass;
		private string privateKeyFile;
		private string privateKeyPass;

		public int CAD_Insid {
			get {
				return this.cad_insid;
			}
			set {
				this.cad_insid = value;
			}
		}

		public int Locid {
			get {
				return this.locid;
			}
			set {
				this.locid = value;
			}
		}
        public void Set_Mxml(int locid) {
            char a = (char)('a' + locid);
            MXml = normeto.libs.CNIcomponent.updateXML(MXml, a + "a", FacilityNum);
            MXml = normeto.libs.CNIcomponent.updateXML(MXml, a + "b", FuncCenter);
            MXml = normeto.libs.CNIcomponent.updateXML(MXml, a + "c", SkillCode);
            MXml = normeto.libs.CNIcomponent.updateXML(MXml, a + "d", BusinessArrangement);
            MXml = normeto.libs.CNIcomponent.updateXML(MXml, a + "e", ProviderULI);
            MXml = normeto.libs.CNIcomponent.updateXML(MXml, a + "f", submitterPrefix);
            MXml = normeto.libs.CNIcomponent.updateXML(MXml, a + "g", sourceCode);
            MXml = normeto.libs.CNIcomponent.updateXML(MXml, a + "h", ftpUser);
            MXml = normeto.libs.CNIcomponent.updateXML(MXml, a + "i", ftpPass);
    	}

        public void get_Mxml(int locid) {
            char a = (char)('a' + locid);
            FacilityNum = normeto.libs.CNIcomponent.getStrFromXML(MXml, a + "a");
            FuncCenter = normeto.libs.CNIcomponent.getStrFromXML(MXml, a + "b");
            SkillCode = normeto.libs.CNIcomponent.getStrFromXML(MXml, a + "c");
            BusinessArrangement = normeto.libs.CNIcomponent.getStrFromXML(MXml, a + "d");
            ProviderULI = normeto.libs.CNIcomponent.getStrFromXML(MXml, a + "e");
            submitterPrefix = normeto.libs.CNIcomponent.getStrFromXML(MXml, a + "f");
            SourceCode = normeto.libs.CNIcomponent.getStrFromXML(MXml, a + "g");
            ftpUser = normeto.libs.CNIcomponent.getStrFromXML(MXml, a + "h");
            ftpPass = normeto.libs.CNIcomponent.getStrFromXML(MXml, a + "i");
        }
        public string MXml {
			get {
				return this.mXml;
			}
			set {
				this.mXml = value;
			}
		}

        public string ClaimType {
            get {
                return this.claimType;
            }
            set {
                this.claimType = value;
            }
        }

        public string ProviderULI {
            get {
                if (String.IsNullOrEmpty(this.providerULIField))
                    return null;
                else
                    return System.Text.RegularExpressions.Regex.Replace(this.providerULIField, @"[^0-9a-zA-Z]+", "");
            }
            set {
                this.providerULIField = value;
                this.OnPropertyChanged("ProviderULI");
            }
        }

        public string SkillCode {
            get {
                return this.skillCodeField;
            }
            set {
                this.skillCodeField = value;
                this.OnPropertyChanged("SkillCode");
            }
        }

        public string RecipientULI {
            get {
                return this.recipientULIField;
            }
            set {
                this.recipientULIField = value;
                this.OnPropertyChanged("RecipientULI");
            }
        }

        public string RecipientRegNum {
            get {
                return this.recipientRegNumField;
            }
            set {
                this.recipientRegNumField = value;
                this.OnPropertyChanged("RecipientRegNum");
            }
        }

        public string HealthServiceCode {
            get {
                return this.healthServiceCodeField;
            }
            set {
                this.healthServiceCodeField = value;
                this.OnPropertyChanged("HealthServiceCode");
            }
        }

        public System.DateTime ServiceStartDate {
            get {
                return this.serviceStartDateField;
            }
            set {
                this.serviceStartDateField = value;
                this.OnPropertyChanged("ServiceStartDate");
            }
        }

        public int EncounterNum {
            get {
                return this.encounterNumField;
            }
            set {
                this.encounterNumField = value;
                this.OnPropertyChanged("EncounterNum");
            }
        }

        public string Diag1 {
            get {
                return this.diag1Field;
            }
            set {
                this.diag1Field = value;
                this.OnPropertyChanged("Diag1");
            }
        }

        public string Diag2 {
            get {
                return this.diag2Field;
            }
            set {
                this.diag2Field = value;
                this.OnPropertyChanged("Diag2");
            }
        }

        public string Diag3 {
            get {
                return this.diag3Field;
            }
            set {
                this.diag3Field = value;
                this.OnPropertyChanged("Diag3");
            }
        }

        public int Calls {
            get {
                return this.callsField;
            }
            set {
                this.callsField = value;
                this.OnPropertyChanged("Calls");
            }
        }

        public string FeeMod1 {
            get {
                return this.feeMod1Field;
            }
            set {
                this.feeMod1Field = value;
                this.OnPropertyChanged("FeeMod1");
            }
        }

        public string FeeMod2 {
            get {
                return this.feeMod2Field;
            }
            set {
                this.feeMod2Field = value;
                this.OnPropertyChanged("FeeMod2");
            }
        }

        public string FeeMod3 {
            get {
                return this.feeMod3Field;
            }
            set {
                this.feeMod3Field = value;
                this.OnPropertyChanged("FeeMod3");
            }
        }

        public string FacilityNum {
            get {
                return this.facilityNumField;
            }
            set {
                this.facilityNumField = value;
                this.OnPropertyChanged("FacilityNum");
            }
        }

        public string FuncCenter {
            get {
                return this.funcCenterField;
            }
            set {
                this.funcCenterField = value;
                this.OnPropertyChanged("FuncCenter");
            }
        }

        public string LocationCode {
            get {
                return this.locationCodeField;
            }
            set {
                this.locationCodeField = value;
                this.OnPropertyChanged("LocationCode");
            }
        }

        public string OrigFacility {
            get {
                return this.origFacilityField;
            }
            set {
                this.origFacilityField = value;
                this.OnPropertyChanged("OrigFacility");
            }
        }

        public string OrigLocation {
            get {
                return this.origLocationField;
            }
            set {
                this.origLocationField = value;
                this.OnPropertyChanged("OrigLocation");
            }
        }

        public string BusinessArrangement {
            get {
                return this.businessArrangementField;
            }
            set {
                this.businessArrangementField = value;
                this.OnPropertyChanged("BusinessArrangement");
            }
        }

        public string PayToCode {
            get {
                return this.payToCodeField;
            }
            set {
                this.payToCodeField = value;
                this.OnPropertyChanged("PayToCode");
            }
        }

        public string PayToULI {
            get {
                return this.payToULIField;
            }
            set {
                this.payToULIField = value;
                this.OnPropertyChanged("PayToULI");
            }
        }

        public string LocumArrangement {
            get {
                return this.locumArrangementField;
            }
            set {
                this.locumArrangementField = value;
                this.OnPropertyChanged("LocumArrangement");
            }
        }

        public string ReferralULI {
            get {
                return this.referralULIField;
            }
            set {
                this.referralULIField = value;
                this.OnPropertyChanged("ReferralULI");
            }
        }

        public bool OopReferral {
            get {
                return this.oopReferralField;
            }
            set {
                this.oopReferralField = value;
                this.OnPropertyChanged("OopReferral");
            }
        }

        public string RecoveryCode {
            get {
                return this.recoveryCodeField;
            }
            set {
                this.recoveryCodeField = value;
                this.OnPropertyChanged("RecoveryCode");
            }
        }

        public string ChartNumber {
            get {
                return this.chartNumberField;
            }
            set {
                this.chartNumberField = value;
                this.OnPropertyChanged("ChartNumber");
            }
        }

        public string ClaimedAmount {
            get {
                return this.claimedAmountField;
            }
            set {
                this.claimedAmountField = value;
                this.OnPropertyChanged("ClaimedAmount");
            }
        }

        public bool ClaimedAmountIndicator {
            get {
                return this.claimedAmountIndicatorField;
            }
            set {
                this.claimedAmountIndicatorField = value;
                this.OnPropertyChanged("ClaimedAmountIndicator");
            }
        }

        public string InterceptReason {
            get {
                return this.interceptReasonField;
            }
            set {
                this.interceptReasonField = value;
                this.OnPropertyChanged("InterceptReason");
            }
        }

        public bool ConfidentialIndicator {
            get {
                return this.confidentialIndicatorField;
            }
            set {
                this.confidentialIndicatorField = value;
                this.OnPropertyChanged("ConfidentialIndicator");
            }
        }

        public bool GoodFaithIndicator {
            get {
                return this.goodFaithIndicatorField;
            }
            set {
                this.goodFaithIndicatorField = value;
                this.OnPropertyChanged("GoodFaithIndicator");
            }
        }

        public string NewbornCode {
            get {
                return this.newbornCodeField;
            }
            set {
                this.newbornCodeField = value;
                this.OnPropertyChanged("NewbornCode");
            }
        }

        public bool EmsafIndicator {
            get {
                return this.emsafIndicatorField;
            }
            set {
                this.emsafIndicatorField = value;
                this.OnPropertyChanged("EmsafIndicator");
            }
        }

        public bool PaperSupportIndicator {
            get {
                return this.paperSupportIndicatorField;
            }
            set {
                this.paperSupportIndicatorField = value;
                this.OnPropertyChanged("PaperSupportIndicator");
            }
        }

        public bool AutomaticRemittance {
            get {
                return this.automaticRemittance;
            }
            set {
                this.automaticRemittance = value;
                this.OnPropertyChanged("AutomaticRemittance");
            }
        }

        public System.DateTime OrigEncounterDate {
            get {
                return this.origEncounterDateField;
            }
            set {
                this.origEncounterDateField = value;
                this.OnPropertyChanged("OrigEncounterDate");
            }
        }
        public hLinkBaseSegment() {
            this.ClaimType = "RGLR";
            this.ServiceStartDate = DateTime.Today;
            this.OrigEncounterDate = DateTime.Today;

            Type t = typeof(hLinkBaseSegment);
            System.Reflection.PropertyInfo[] properties = t.GetProperties();
            foreach (System.Reflection.PropertyInfo p in properties) {
                if(p.PropertyType == System.Type.GetType("System.String") && p.GetValue(this, null)==null) {
                    p.SetValue(this, "", null);
                }
            }

        }

        public string SourceCode {
            get {
                return this.sourceCode;
            }
            set {
                this.sourceCode = value;
            }
        }

        public string SubmitterPrefix {
            get {
                return this.submitterPrefix;
            }
            set {
                this.submitterPrefix = value;
            }
        }

        public string FtpUser {
            get {
                return this.ftpUser;
            }
            set {
                this.ftpUser = value;
            }
        }

        public string FtpPass {
            get {
                return this.ftpPass;
            }
            set {
                this.ftpPass = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string PrivateKeyFile {
            get {
                return this.privateKeyFile;
            }
            set {
                this.privateKeyFile = value;
            }
        }

        public string PrivateKeyPass {
            get {
                return this.privateKeyPass;
            }
            set {
                this.privateKeyPass = value;
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName) {
            if(this.PropertyChanged != null)
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

	}
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class hLinkPersonSegment : object, System.ComponentModel.INotifyPropertyChanged {
        public static string[] personTypes = new string[] { "Service Recipient", "Payee", "OOP Referring Service Provider" };
        public static string[] personCodes = new string[] { "RECP", "PYST", "RFRC" };


        private string PersonTypeField;

        private string surnameField;

        private string middleNameField;

        private string firstNameField;

        private System.DateTime birthdateField;

        private string genderField;

        private string address1Field;

        private string address2Field;

        private string address3Field;

        private string cityField;

        private string postalCodeField;

        private string provinceCodeField;

        private string countryCodeField;

        private string parentCodeField;

        private string parentRegNumField;

        public string PersonType {
            get {
                return this.PersonTypeField;
            }
            set {
                this.PersonTypeField = value;
                this.OnPropertyChanged("PersonType");
            }
        }
        public string Surname {
            get {
                return this.surnameField;
            }
            set {
                this.surnameField = value;
                this.OnPropertyChanged("Surname");
            }
        }

        public string MiddleName {
            get {
                return this.middleNameField;
            }
            set {
                this.middleNameField = value;
                this.OnPropertyChanged("MiddleName");
            }
        }

        public string FirstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
                this.OnPropertyChanged("FirstName");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime Birthdate {
            get {
                return this.birthdateField;
            }
            set {
                this.birthdateField = value;
                this.OnPropertyChanged("Birthdate");
            }
        }

        public string Gender {
            get {
                return this.genderField;
            }
            set {
                this.genderField = value;
                this.OnPropertyChanged("Gender");
            }
        }

        public string Address1 {
            get {
                return this.address1Field;
            }
            set {
                this.address1Field = value;
                this.OnPropertyChanged("Address1");
            }
        }

        public string Address2 {
            get {
                return this.address2Field;
            }
            set {
                this.address2Field = value;
                this.OnPropertyChanged("Address2");
            }
        }

        public string Address3 {
            get {
                return this.address3Field;
            }
            set {
                this.address3Field = value;
                this.OnPropertyChanged("Address3");
            }
        }

        public string City {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
                this.OnPropertyChanged("City");
            }
        }

        public string PostalCode {
            get {
                return this.postalCodeField;
            }
            set {
                this.postalCodeField = value;
                this.OnPropertyChanged("PostalCode");
            }
        }

        public string ProvinceCode {
            get {
                return this.provinceCodeField;
            }
            set {
                this.provinceCodeField = value;
                this.OnPropertyChanged("ProvinceCode");
            }
        }

        public string CountryCode {
            get {
                return this.countryCodeField;
            }
            set {
                this.countryCodeField = value;
                this.OnPropertyChanged("CountryCode");
            }
        }

        public string ParentCode {
            get {
                return this.parentCodeField;
            }
            set {
                this.parentCodeField = value;
                this.OnPropertyChanged("ParentCode");
            }
        }

        public string ParentRegNum {
            get {
                return this.parentRegNumField;
            }
            set {
                this.parentRegNumField = value;
                this.OnPropertyChanged("ParentRegNum");
            }
        }
        public hLinkPersonSegment() {
            Birthdate = DateTime.Today;
            Type t = typeof(hLinkPersonSegment);
            System.Reflection.PropertyInfo[] properties = t.GetProperties();
            foreach (System.Reflection.PropertyInfo p in properties) {
                if (p.PropertyType == System.Type.GetType("System.String") && p.GetValue(this, null) == null) {
                    p.SetValue(this, "", null);
                }
            }

        }
        public string[] getString() {
            return getString(-1);
        }
        public string[] getString(int index) {
            string strIndex = index.ToString();
            if (index == -1)
                strIndex = "";
            return new string[] { Surname, FirstName, PersonType, strIndex};
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName) {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
	[Serializable]
	public class hLinkResult
	{
		#region Top Level Attributes
		string claimNumber;
		string transTagNumber;

        string transActionCode;
		string transReassessReason;
		string resultAction;
		string resultAction2;
        string chartNumber;
		string recipientULI;
		string recipientRegNum;
		string assessmentStatementRefNum;
        DateTime expectedPaymentDate;
        DateTime assessmentDate;
        long assessedAmount;
		long claimedAmount;
		bool clamedAmountIndicator;
		List<string> explanationCodes;
		string emsafStatus;
		List<string> feeModifiers;
		string frRefNum;
		string businessArrangmentNum;
		string providerULI;
		DateTime serviceDate;
		string serviceCode;
		string payToCode;
        bool hasData = false;

        public string TransActionCode {
			get
			{
				return transActionCode;
			}
			set
			{
				transActionCode = value;
			}
		}
		public string TransReassessReason
		{
			get
			{
				return transReassessReason;
			}
			set
			{
				transReassessReason = value;
			}
		}
		public string ResultAction
		{
			get
			{
				return resultAction;
			}
			set
			{
				resultAction = value;
			}
		}
		public string ResultAction2
		{
			get
			{
				return resultAction2;
			}
			set
			{
				resultAction2 = value;
			}
		}
		public string ChartNumber
		{
			get
			{
				return chartNumber;
			}
			set
			{
				chartNumber = value;
			}
		}
		public string RecipientULI
		{
			get
			{
				return recipientULI;
			}
			set
			{
				recipientULI = value;
			}
		}
		public string RecipientRegNum
		{
			get
			{
				return recipientRegNum;
			}
			set
			{
				recipientRegNum = value;
			}
		}
		public string AssessmentStatementRefNum
		{
			get
			{
				return assessmentStatementRefNum;
			}
			set
			{
				assessmentStatementRefNum = value;
			}
		}
		public DateTime ExpectedPaymentDate
		{
			get
			{
				return expectedPaymentDate;
			}
			set
			{
				expectedPaymentDate = value;
			}
		}
		public DateTime AssessmentDate
		{
			get
			{
				return assessmentDate;
			}
			set
			{
				assessmentDate = value;
			}
		}
		public long AssessedAmount
		{
			get
			{
				return assessedAmount;
			}
			set
			{
                assessedAmount = value;
			}
		}
		public long ClaimedAmount
		{
			get
			{
				return claimedAmount;
			}
			set
			{
                claimedAmount = value;
			}
		}
		public bool ClamedAmountIndicator
		{
			get
			{
				return clamedAmountIndicator;
			}
			set
			{
				clamedAmountIndicator = value;
			}
		}
		public List<string> ExplanationCodes
		{
			get
			{
				return explanationCodes;
			}
			set
			{
				explanationCodes = value;
			}
		}
		public string EmsafStatus
		{
			get
			{
				return emsafStatus;
			}
			set
			{
				emsafStatus = value;
			}
		}
		public List<string> FeeModifiers
		{
			get
			{
				return feeModifiers;
			}
			set
			{
				feeModifiers = value;
			}
		}
		public string FrRefNum
		{
			get
			{
				return frRefNum;
			}
			set
			{
				frRefNum = value;
			}
		}
		public string BusinessArrangmentNum
		{
			get
			{
				return businessArrangmentNum;
			}
			set
			{
				businessArrangmentNum = value;
			}
		}
		public string ProviderULI
		{
			get
			{
				return providerULI;
			}
			set
			{
				providerULI = value;
			}
		}
		public DateTime ServiceDate
		{
			get
			{
				return serviceDate;
			}
			set
			{
				serviceDate = value;
			}
		}
		public string ServiceCode
		{
			get
			{
				return serviceCode;
			}
			set
			{
				serviceCode = value;
			}
		}
		public string PayToCode
		{
			get
			{
				return payToCode;
			}
			set
			{
				payToCode = value;
			}
		}
        public string TransTagNumber {
            get {
                return transTagNumber;
            }
            set {
                transTagNumber = value;
            }
        }

        public string ClaimNumber {
            get {
                return claimNumber;
            }
            set {
                claimNumber = value;
            }
        }
        #endregion
        public static int CompareByAsessmentDate(hLinkResult r1, hLinkResult r2) {
            return (-1*r1.AssessmentDate.CompareTo(r2.AssessmentDate));
        }
		public static int CompareByClaimNumber(hLinkResult r1, hLinkResult r2){
			return (-1*r1.ClaimNumber.CompareTo(r2.ClaimNumber));
		}
		#region Data Parsing
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		public static hLinkResult[] gethLinkResults(string fileName) {
			List<hLinkResult> results = new List<hLinkResult>();
			System.IO.StreamReader sr;
			sr = new System.IO.StreamReader(fileName);
			string header = sr.ReadLine();
			while (!sr.EndOfStream) {
				string data = sr.ReadLine();
				if (data.IndexOf("TRAILER") != -1) {
					continue;
				}
				hLinkResult result = new hLinkResult( data);
                if(result.hasData)
				    results.Add(result);
			}
			sr.Close();

			return results.ToArray();

		}
		public hLinkResult()
		{
			ExplanationCodes = new List<string>();
			FeeModifiers = new List<string>();
		}
		public hLinkResult( string data) {
			ExplanationCodes = new List<string>();
			FeeModifiers = new List<string>();
			parseData(data);
		}
		public void parseData(string data) {
			try{
			ClaimNumber = data.Substring(0, 15).Trim();
			TransTagNumber = data.Substring(15, 4).Trim();
			TransActionCode = data.Substring(19, 1).Trim();
			TransReassessReason = data.Substring(20, 4).Trim();
			ResultAction = data.Substring(24, 1).Trim();
			ResultAction2 = data.Substring(25, 1).Trim();
			ChartNumber = data.Substring(26, 14).Trim();
			RecipientULI = data.Substring(40, 9).Trim();
			RecipientRegNum = data.Substring(49, 12).Trim();
			AssessmentStatementRefNum = data.Substring(61, 9).Trim();
			ExpectedPaymentDate = getDate(data.Substring(70, 8));
			AssessmentDate = getDate(data.Substring(78, 8));
			string strAssessedAmount = data.Substring(86, 9).Trim();
            AssessedAmount = long.Parse(strAssessedAmount);
			string strClaimedAmount = data.Substring(95, 9).Trim();
			ClaimedAmount = long.Parse(strClaimedAmount);
			ClamedAmountIndicator = data.Substring(104, 1) == "Y";
			for (int i = 0; i < 6; i++) {
				string strExplanationCode = data.Substring(105 + (i * 5), 5).Trim();
				if (strExplanationCode != "")
					ExplanationCodes.Add(strExplanationCode);
			}
			EmsafStatus = data.Substring(135, 4).Trim();
			for (int i = 0; i < 8; i++) {
				string strFeeModifier = data.Substring(139 + (i * 6), 6).Trim();
				if (strFeeModifier != "")
					FeeModifiers.Add(strFeeModifier);
			}
			FrRefNum = data.Substring(187, 9).Trim();
			BusinessArrangmentNum = data.Substring(199, 7).Trim();
			ProviderULI = data.Substring(206, 9).Trim();
			ServiceDate = getDate(data.Substring(215, 8));
			ServiceCode = data.Substring(223, 7).Trim();
			PayToCode = data.Substring(230, 4).Trim();
                hasData = true;
            }catch(Exception) {
                hasData = false;
            }
        }
		public static DateTime getDate(string value) {
			if(value == "" ||value.Length <8)
				return new DateTime();
			try {
                int year = int.Parse(value.Substring(0, 4));
                int month = int.Parse(value.Substring(4, 2));
                int day = int.Parse(value.Substring(6, 2));
                return new DateTime(year, month, day);
            } catch (Exception) {
                return new DateTime();
            }
		}
		#endregion

		public override bool Equals(object obj) {
			if (obj == null) return false;
			hLinkResult objAsHlinkResult = obj as hLinkResult;
			if (objAsHlinkResult == null) return false;
			else return (ClaimNumber == objAsHlinkResult.ClaimNumber) && (transActionCode == objAsHlinkResult.TransActionCode) && (TransTagNumber == objAsHlinkResult.TransTagNumber);
		}

		
		public hLinkTransaction.TransStatus getTransStatus() {
			if (ResultAction == "R")
				return hLinkTransaction.TransStatus.Refused;
			else if (ResultAction == "A")
				return hLinkTransaction.TransStatus.Applied;
			else
				return hLinkTransaction.TransStatus.Submitted;
		}
		public string getExplanations() {
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			for (int i = 0; i < ExplanationCodes.Count; i++) {
				builder.Append(ExplanationCodes[i]);
				if (i != ExplanationCodes.Count - 1)
					builder.Append(", ");
			}
			return builder.ToString();
		}
		public string getTransActionCode() {
            return hLinkTransaction.getActionTypeFromCode(TransActionCode);
        }
        public string getTransID() {
            return ClaimNumber.Substring(7, 7);
        }
    }
}
