namespace normeto.opti.allscript
{

	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System;
	



	[GeneratedCode("wsdl", "4.6.1055.0"), DebuggerStepThrough(), DesignerCategory("code"), XmlType(Namespace="https://eprescribe.allscripts.com/")]
	[Serializable]
	public partial class AuthenticateAndAuthorizeUserRequest : ePrescribeSvcRequest
	{

		private string userNameField;

		private string passwordField;

		private ePrescribeApplication callingApplicationField;

		private string iPAddressField;

		/// <remarks/>
		public string UserName
		{
			get
			{
				return this.userNameField;
			}
			set
			{
				this.userNameField = value;
			}
		}

		/// <remarks/>
		public string Password
		{
			get
			{
				return this.passwordField;
			}
			set
			{
				this.passwordField = value;
			}
		}

		/// <remarks/>
		public ePrescribeApplication CallingApplication
		{
			get
			{
				return this.callingApplicationField;
			}
			set
			{
				this.callingApplicationField = value;
			}
		}

		/// <remarks/>
		public string IPAddress
		{
			get
			{
				return this.iPAddressField;
			}
			set
			{
				this.iPAddressField = value;
			}
		}
	}
}
