namespace normeto.opti.allscript
{

	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System;
	



	[GeneratedCode("wsdl", "4.6.1055.0"), DebuggerStepThrough(), DesignerCategory("code"), XmlType(Namespace="https://eprescribe.allscripts.com/")]
	[Serializable]
	public partial class SaveUserAppPropertyRequest : ePrescribeSvcRequest
	{

		private string userGUIDField;

		private string propertyNameField;

		private string propertyValueField;

		private ConnectionStringPointer dBIDField;

		/// <remarks/>
		public string UserGUID
		{
			get
			{
				return this.userGUIDField;
			}
			set
			{
				this.userGUIDField = value;
			}
		}

		/// <remarks/>
		public string PropertyName
		{
			get
			{
				return this.propertyNameField;
			}
			set
			{
				this.propertyNameField = value;
			}
		}

		/// <remarks/>
		public string PropertyValue
		{
			get
			{
				return this.propertyValueField;
			}
			set
			{
				this.propertyValueField = value;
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
	}
}
