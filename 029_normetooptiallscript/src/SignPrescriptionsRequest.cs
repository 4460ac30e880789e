namespace normeto.opti.allscript
{

	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System;
	



	[GeneratedCode("wsdl", "4.6.1055.0"), DebuggerStepThrough(), DesignerCategory("code"), XmlType(Namespace="https://eprescribe.allscripts.com/")]
	[Serializable]
	public partial class SignPrescriptionsRequest : ePrescribeSvcRequest
	{

		private string[] scriptMessageIDsField;
		private string otpSecurityTokenField;
		private string shieldUserNameField;
		private string eprescribeUserNameField;
		private string appInstanceIdField;
		private string identitySecurityTokenField;
		private Guid correlationIdField;

		/// <remarks/>
		public string[] ScriptMessageIDs
		{
			get {
				return this.scriptMessageIDsField;
			}
			set {
				this.scriptMessageIDsField = value;
			}
		}

		/// <remarks/>
		public string OtpSecurityToken
		{
			get {
				return this.otpSecurityTokenField;
			}
			set {
				this.otpSecurityTokenField = value;
			}
		}

		/// <remarks/>
		public string ShieldUserName
		{
			get
			{
				return this.shieldUserNameField;
			}
			set
			{
				this.shieldUserNameField = value;
			}
		}

		/// <remarks/>
		public string EprescribeUserName
		{
			get
			{
				return this.eprescribeUserNameField;
			}
			set
			{
				this.eprescribeUserNameField = value;
			}
		}

		/// <remarks/>
		public string appInstanceId
		{
			get
			{
				return this.appInstanceIdField;
			}
			set
			{
				this.appInstanceIdField = value;
			}
		}

		/// <remarks/>
		public string IdentitySecurityToken
		{
			get
			{
				return this.identitySecurityTokenField;
			}
			set
			{
				this.identitySecurityTokenField = value;
			}
		}

		/// <remarks/>
		public Guid CorrelationId
		{
			get
			{
				return this.correlationIdField;
			}
			set
			{
				this.correlationIdField = value;
			}
		}
	}
}
