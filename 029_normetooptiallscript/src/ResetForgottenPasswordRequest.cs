namespace normeto.opti.allscript
{

	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System;
	



	[GeneratedCode("wsdl", "4.6.1055.0"), DebuggerStepThrough(), DesignerCategory("code"), XmlType(Namespace="https://eprescribe.allscripts.com/")]
	[Serializable]
	public partial class ResetForgottenPasswordRequest : ePrescribeSvcRequest
	{

		private string newPasswordField;

		private SecretAnswer[] secretAnswersField;

		private string userNameField;

		/// <remarks/>
		public string NewPassword
		{
			get
			{
				return this.newPasswordField;
			}
			set
			{
				this.newPasswordField = value;
			}
		}

		/// <remarks/>
		public SecretAnswer[] SecretAnswers
		{
			get
			{
				return this.secretAnswersField;
			}
			set
			{
				this.secretAnswersField = value;
			}
		}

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
	}
}
