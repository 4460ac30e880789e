namespace normeto.opti.allscript
{

	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System;
	



	[GeneratedCode("wsdl", "4.6.1055.0"), DebuggerStepThrough(), DesignerCategory("code"), XmlType(Namespace="https://eprescribe.allscripts.com/")]
	[Serializable]
	public partial class GetShieldInternalAppInstanceIDRequest : ePrescribeSvcRequest
	{

		private ApplicationEnum applicationEnumField;

		private string accountIDField;

		/// <remarks/>
		public ApplicationEnum ApplicationEnum
		{
			get
			{
				return this.applicationEnumField;
			}
			set
			{
				this.applicationEnumField = value;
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
	}
}
