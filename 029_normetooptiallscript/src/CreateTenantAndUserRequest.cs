namespace normeto.opti.allscript
{

	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System;
	



	[GeneratedCode("wsdl", "4.6.1055.0"), DebuggerStepThrough(), DesignerCategory("code"), XmlType(Namespace="https://eprescribe.allscripts.com/")]
	[Serializable]
	public partial class CreateTenantAndUserRequest : ePrescribeSvcRequest
	{

		private string guidTokenField;

		private CallingApplication callingApplicationField;

		/// <remarks/>
		public string GuidToken
		{
			get
			{
				return this.guidTokenField;
			}
			set
			{
				this.guidTokenField = value;
			}
		}

		/// <remarks/>
		public CallingApplication CallingApplication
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
	}
}
