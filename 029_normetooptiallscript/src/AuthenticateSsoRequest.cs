namespace normeto.opti.allscript
{

	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System;
	



	[GeneratedCode("wsdl", "4.6.1055.0"), DebuggerStepThrough(), DesignerCategory("code"), XmlType(Namespace="https://eprescribe.allscripts.com/")]
	[Serializable]
	public partial class AuthenticateSsoRequest : ePrescribeSvcRequest
	{

		private string base64SamlTokenField;

		private string ipAddressField;

		private bool checkTimeField;

		/// <remarks/>
		public string Base64SamlToken
		{
			get
			{
				return this.base64SamlTokenField;
			}
			set
			{
				this.base64SamlTokenField = value;
			}
		}

		/// <remarks/>
		public string IpAddress
		{
			get
			{
				return this.ipAddressField;
			}
			set
			{
				this.ipAddressField = value;
			}
		}

		/// <remarks/>
		public bool CheckTime
		{
			get
			{
				return this.checkTimeField;
			}
			set
			{
				this.checkTimeField = value;
			}
		}
	}
}
