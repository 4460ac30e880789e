namespace normeto.opti.allscript
{

	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System;
	



	[GeneratedCode("wsdl", "4.6.1055.0"), DebuggerStepThrough(), DesignerCategory("code"), XmlType(Namespace="https://eprescribe.allscripts.com/")]
	[Serializable]
	public partial class UpdateShieldUserRequest : ePrescribeSvcRequest
	{

		private string userIDField;

		private string auditUserIDField;

		private string userNameField;

		private string emailField;

		private string firstNameField;

		private string middleInitialField;

		private string lastNameField;

		private string shieldLoginIDField;

		private int shieldInternalUserProfileIDField;

		private string eprescribeExternalAppInstanceIDField;

		private string eprescribeExternalTenantIDField;

		private bool activeField;

		private string[] appRolesField;

		private string sAMLTokenStringField;

		private string shieldADUserIDField;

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
		public string AuditUserID
		{
			get
			{
				return this.auditUserIDField;
			}
			set
			{
				this.auditUserIDField = value;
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
		public string MiddleInitial
		{
			get
			{
				return this.middleInitialField;
			}
			set
			{
				this.middleInitialField = value;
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
		public string ShieldLoginID
		{
			get
			{
				return this.shieldLoginIDField;
			}
			set
			{
				this.shieldLoginIDField = value;
			}
		}

		/// <remarks/>
		public int ShieldInternalUserProfileID
		{
			get
			{
				return this.shieldInternalUserProfileIDField;
			}
			set
			{
				this.shieldInternalUserProfileIDField = value;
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
		public string EprescribeExternalTenantID
		{
			get
			{
				return this.eprescribeExternalTenantIDField;
			}
			set
			{
				this.eprescribeExternalTenantIDField = value;
			}
		}

		/// <remarks/>
		public bool Active
		{
			get
			{
				return this.activeField;
			}
			set
			{
				this.activeField = value;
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
		public string SAMLTokenString
		{
			get
			{
				return this.sAMLTokenStringField;
			}
			set
			{
				this.sAMLTokenStringField = value;
			}
		}

		/// <remarks/>
		public string ShieldADUserID
		{
			get
			{
				return this.shieldADUserIDField;
			}
			set
			{
				this.shieldADUserIDField = value;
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
