namespace normeto.opti.allscript
{

	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System;
	



	[GeneratedCode("wsdl", "4.6.1055.0"), DebuggerStepThrough(), DesignerCategory("code"), XmlType(Namespace="https://eprescribe.allscripts.com/")]
	[Serializable]
	public partial class SetDEARegistrantStatusRequest : ePrescribeSvcRequest
	{

		private string shieldLoginIDField;

		private bool isDEARegistrantField;

		/// <remarks/>
		public string ShieldLoginID
		{
			get
			{
				return this.shieldLoginIDField;
			}
			set
			{
				this.shieldLoginIDField = value;
			}
		}

		/// <remarks/>
		public bool IsDEARegistrant
		{
			get
			{
				return this.isDEARegistrantField;
			}
			set
			{
				this.isDEARegistrantField = value;
			}
		}
	}
}
