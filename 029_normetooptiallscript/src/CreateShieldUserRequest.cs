namespace normeto.opti.allscript
{

	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System;
	



	[GeneratedCode("wsdl", "4.6.1055.0"), DebuggerStepThrough(), DesignerCategory("code"), XmlType(Namespace="https://eprescribe.allscripts.com/")]
	[Serializable]
	public partial class CreateShieldUserRequest : ePrescribeSvcRequest
	{

		private string userIDField;

		private string userNameField;

		private string emailField;

		private string firstNameField;

		private string lastNameField;

		private string eprescribeExternalAppInstanceIDField;

		private int shieldInternalUserIdField;

		private int shieldInternalAppIDField;

		private int shieldInternalEnvironmentIDField;

		private string[] appRolesField;

		private string partnerGUIDField;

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

		/// <remarks/>
		public string Email
		{
			get
			{
				return this.emailField;
			}
			set
			{
				this.emailField = value;
			}
		}

		/// <remarks/>
		public string FirstName
		{
			get
			{
				return this.firstNameField;
			}
			set
			{
				this.firstNameField = value;
			}
		}

		/// <remarks/>
		public string LastName
		{
			get
			{
				return this.lastNameField;
			}
			set
			{
				this.lastNameField = value;
			}
		}

		/// <remarks/>
		public string EprescribeExternalAppInstanceID
		{
			get
			{
				return this.eprescribeExternalAppInstanceIDField;
			}
			set
			{
				this.eprescribeExternalAppInstanceIDField = value;
			}
		}

		/// <remarks/>
		public int ShieldInternalUserId
		{
			get
			{
				return this.shieldInternalUserIdField;
			}
			set
			{
				this.shieldInternalUserIdField = value;
			}
		}

		/// <remarks/>
		public int ShieldInternalAppID
		{
			get
			{
				return this.shieldInternalAppIDField;
			}
			set
			{
				this.shieldInternalAppIDField = value;
			}
		}

		/// <remarks/>
		public int ShieldInternalEnvironmentID
		{
			get
			{
				return this.shieldInternalEnvironmentIDField;
			}
			set
			{
				this.shieldInternalEnvironmentIDField = value;
			}
		}

		/// <remarks/>
		public string[] AppRoles
		{
			get
			{
				return this.appRolesField;
			}
			set
			{
				this.appRolesField = value;
			}
		}

		/// <remarks/>
		public string PartnerGUID
		{
			get
			{
				return this.partnerGUIDField;
			}
			set
			{
				this.partnerGUIDField = value;
			}
		}
	}
}
