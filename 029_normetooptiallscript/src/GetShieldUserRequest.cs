namespace normeto.opti.allscript
{

	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System;
	



	[GeneratedCode("wsdl", "4.6.1055.0"), DebuggerStepThrough(), DesignerCategory("code"), XmlType(Namespace="https://eprescribe.allscripts.com/")]
	[Serializable]
	public partial class GetShieldUserRequest : ePrescribeSvcRequest
	{

		private string userIDField;

		private string legacyUserNameFilterValueField;

		private int shieldInternalTenantIDField;

		private ApplicationEnum applicationField;

		/// <remarks/>
		public string UserID
		{
			get
			{
				return this.userIDField;
			}
			set
			{
				this.userIDField = value;
			}
		}

		/// <remarks/>
		public string LegacyUserNameFilterValue
		{
			get
			{
				return this.legacyUserNameFilterValueField;
			}
			set
			{
				this.legacyUserNameFilterValueField = value;
			}
		}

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
		public ApplicationEnum Application
		{
			get
			{
				return this.applicationField;
			}
			set
			{
				this.applicationField = value;
			}
		}
	}
}
