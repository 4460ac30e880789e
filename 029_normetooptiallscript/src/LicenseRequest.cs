namespace normeto.opti.allscript
{

	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System;
	



	[GeneratedCode("wsdl", "4.6.1055.0"), DebuggerStepThrough(), DesignerCategory("code"), XmlType(Namespace="https://eprescribe.allscripts.com/")]
	[Serializable]
	public partial class LicenseRequest : ePrescribeSvcRequest
	{

		private License1 licenseField;

		private PreferenceCategory prefCategoryField;

		/// <remarks/>
		public License1 License
		{
			get
			{
				return this.licenseField;
			}
			set
			{
				this.licenseField = value;
			}
		}

		/// <remarks/>
		public PreferenceCategory PrefCategory
		{
			get
			{
				return this.prefCategoryField;
			}
			set
			{
				this.prefCategoryField = value;
			}
		}
	}
}
