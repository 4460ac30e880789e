namespace normeto.opti.allscript
{

	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System;
	



	[GeneratedCode("wsdl", "4.6.1055.0"), DebuggerStepThrough(), DesignerCategory("code"), XmlInclude(typeof(PrintCenterParameter)), XmlType(Namespace="https://eprescribe.allscripts.com/")]
	[Serializable]
	public partial class RxRequest : ePrescribeSvcRequest
	{

		private string rxStatusField;
		private Rx rxField;
		private bool isMailOrderField;

		/// <remarks/>
		public string rxStatus
		{
			get
			{
				return this.rxStatusField;
			}
			set
			{
				this.rxStatusField = value;
			}
		}

		/// <remarks/>
		public Rx Rx
		{
			get
			{
				return this.rxField;
			}
			set
			{
				this.rxField = value;
			}
		}

		/// <remarks/>
		public bool isMailOrder
		{
			get
			{
				return this.isMailOrderField;
			}
			set
			{
				this.isMailOrderField = value;
			}
		}
	}
}
