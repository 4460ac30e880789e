namespace normeto.opti.allscript
{

	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System;
	



	[GeneratedCode("wsdl", "4.6.1055.0"), DebuggerStepThrough(), DesignerCategory("code"), XmlType(Namespace="https://eprescribe.allscripts.com/")]
	[Serializable]
	public partial class UpdateShieldTenantRequest : ePrescribeSvcRequest
	{

		private int shieldInternalTenantIDField;

		private string licenseNameField;

		/// <remarks/>
		public int ShieldInternalTenantID
		{
			get
			{
				return this.shieldInternalTenantIDField;
			}
			set
			{
				this.shieldInternalTenantIDField = value;
			}
		}

		/// <remarks/>
		public string LicenseName
		{
			get
			{
				return this.licenseNameField;
			}
			set
			{
				this.licenseNameField = value;
			}
		}
	}
}
