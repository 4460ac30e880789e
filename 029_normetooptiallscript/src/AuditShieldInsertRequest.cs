namespace normeto.opti.allscript
{

	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System;
	



	[GeneratedCode("wsdl", "4.6.1055.0"), DebuggerStepThrough(), DesignerCategory("code"), XmlType(Namespace="https://eprescribe.allscripts.com/")]
	[Serializable]
	public partial class AuditShieldInsertRequest : ePrescribeSvcRequest
	{

		private string appNameField;

		private string hostIPField;

		private string moduleNameField;

		private string messageField;

		private string userNameField;

		/// <remarks/>
		public string AppName
		{
			get
			{
				return this.appNameField;
			}
			set
			{
				this.appNameField = value;
			}
		}

		/// <remarks/>
		public string HostIP
		{
			get
			{
				return this.hostIPField;
			}
			set
			{
				this.hostIPField = value;
			}
		}

		/// <remarks/>
		public string ModuleName
		{
			get
			{
				return this.moduleNameField;
			}
			set
			{
				this.moduleNameField = value;
			}
		}

		/// <remarks/>
		public string Message
		{
			get
			{
				return this.messageField;
			}
			set
			{
				this.messageField = value;
			}
		}

		/// <remarks/>
		public string UserName
		{
			get
			{
				return this.userNameField;
			}
			set
			{
				this.userNameField = value;
			}
		}
	}
}
