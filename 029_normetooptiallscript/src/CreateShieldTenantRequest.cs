namespace normeto.opti.allscript
{

	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System;
	



	[GeneratedCode("wsdl", "4.6.1055.0"), DebuggerStepThrough(), DesignerCategory("code"), XmlType(Namespace="https://eprescribe.allscripts.com/")]
	[Serializable]
	public partial class CreateShieldTenantRequest : ePrescribeSvcRequest
	{

		private string licenseIDField;

		private string licenseNameField;

		private string accountIDField;

		private ShieldContact shieldContactField;

		private int shieldApplicationIDField;

		/// <remarks/>
		public string LicenseID
		{
			get
			{
				return this.licenseIDField;
			}
			set
			{
				this.licenseIDField = value;
			}
		}

		/// <remarks/>
		public string LicenseName
		{
			get
			{
				return this.licenseNameField;
			}
			set
			{
				this.licenseNameField = value;
			}
		}

		/// <remarks/>
		public string AccountID
		{
			get
			{
				return this.accountIDField;
			}
			set
			{
				this.accountIDField = value;
			}
		}

		/// <remarks/>
		public ShieldContact ShieldContact
		{
			get
			{
				return this.shieldContactField;
			}
			set
			{
				this.shieldContactField = value;
			}
		}

		/// <remarks/>
		public int ShieldApplicationID
		{
			get
			{
				return this.shieldApplicationIDField;
			}
			set
			{
				this.shieldApplicationIDField = value;
			}
		}
	}
}
