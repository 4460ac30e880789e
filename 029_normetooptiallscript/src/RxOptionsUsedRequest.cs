namespace normeto.opti.allscript
{

	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System;
	



	[GeneratedCode("wsdl", "4.6.1055.0"), DebuggerStepThrough(), DesignerCategory("code"), XmlType(Namespace="https://eprescribe.allscripts.com/")]
	[Serializable]
	public partial class RxOptionsUsedRequest : ePrescribeSvcRequest
	{

		private string rxIDField;
		private RxOptions rxOptionField;

		/// <remarks/>
		public string RxID
		{
			get
			{
				return this.rxIDField;
			}
			set
			{
				this.rxIDField = value;
			}
		}

		/// <remarks/>
		public RxOptions RxOption
		{
			get
			{
				return this.rxOptionField;
			}
			set
			{
				this.rxOptionField = value;
			}
		}
	}
}
