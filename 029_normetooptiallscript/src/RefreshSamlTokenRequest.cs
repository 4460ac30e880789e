namespace normeto.opti.allscript
{

	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System;
	



	[GeneratedCode("wsdl", "4.6.1055.0"), DebuggerStepThrough(), DesignerCategory("code"), XmlType(Namespace="https://eprescribe.allscripts.com/")]
	[Serializable]
	public partial class RefreshSamlTokenRequest : ePrescribeSvcRequest
	{

		private string securityTokenField;

		private string iPAddressField;

		private string appInstanceIDField;

		private ConnectionStringPointer dBIDField;

		private bool compareClaimCollectionsField;

		/// <remarks/>
		public string SecurityToken
		{
			get
			{
				return this.securityTokenField;
			}
			set
			{
				this.securityTokenField = value;
			}
		}

		/// <remarks/>
		public string IPAddress
		{
			get
			{
				return this.iPAddressField;
			}
			set
			{
				this.iPAddressField = value;
			}
		}

		/// <remarks/>
		public string AppInstanceID
		{
			get
			{
				return this.appInstanceIDField;
			}
			set
			{
				this.appInstanceIDField = value;
			}
		}

		/// <remarks/>
		public ConnectionStringPointer DBID
		{
			get
			{
				return this.dBIDField;
			}
			set
			{
				this.dBIDField = value;
			}
		}

		/// <remarks/>
		public bool CompareClaimCollections
		{
			get
			{
				return this.compareClaimCollectionsField;
			}
			set
			{
				this.compareClaimCollectionsField = value;
			}
		}
	}
}
