namespace normeto.opti.allscript
{

	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System;
	



	[GeneratedCode("wsdl", "4.6.1055.0"), DebuggerStepThrough(), DesignerCategory("code"), XmlType(Namespace="https://eprescribe.allscripts.com/")]
	[Serializable]
	public partial class PrintCenterParameter : RxRequest
	{

		private bool sentToPharmacyField;

		/// <remarks/>
		public bool SentToPharmacy
		{
			get
			{
				return this.sentToPharmacyField;
			}
			set
			{
				this.sentToPharmacyField = value;
			}
		}
	}
}
