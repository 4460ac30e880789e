namespace normeto.opti.allscript
{

	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System;
	



	[GeneratedCode("wsdl", "4.6.1055.0"), DebuggerStepThrough(), DesignerCategory("code"), XmlType(Namespace="https://eprescribe.allscripts.com/")]
	[Serializable]
	public partial class SaveDEALicenseRequest : ePrescribeSvcRequest
	{

		private DEALicense deaLicenseField;

		private string userIdField;

		private string shieldUserNameField;

		private string appInstanceIdField;

		private string securityTokenField;

		/// <remarks/>
		public DEALicense deaLicense
		{
			get
			{
				return this.deaLicenseField;
			}
			set
			{
				this.deaLicenseField = value;
			}
		}

		/// <remarks/>
		public string userId
		{
			get
			{
				return this.userIdField;
			}
			set
			{
				this.userIdField = value;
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
		public string AppInstanceId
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
		public string SecurityToken
		{
			get
			{
				return this.securityTokenField;
			}
			set
			{
				this.securityTokenField = value;
			}
		}
	}
}
