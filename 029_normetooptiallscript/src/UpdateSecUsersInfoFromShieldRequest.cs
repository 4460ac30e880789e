namespace normeto.opti.allscript
{

	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System;
	



	[GeneratedCode("wsdl", "4.6.1055.0"), DebuggerStepThrough(), DesignerCategory("code"), XmlType(Namespace="https://eprescribe.allscripts.com/")]
	[Serializable]
	public partial class UpdateSecUsersInfoFromShieldRequest : ePrescribeSvcRequest
	{

		private string ePrescribeUserNameField;

		private string shieldUserNameField;

		private string firstNameField;

		private string lastNameField;

		private string emailField;

		private ShieldUserStatus shieldStatusField;

		private string ePrescribeUserIDField;

		private Role[] appRolesField;

		private Permission[] appPermissionsField;

		private Property[] appPropertiesField;

		private bool forceAppRoleUpdateField;

		private bool forceAppPermissionUpdateField;

		private bool forceAppPropertyUpdateField;

		private bool isFederatedUserField;

		/// <remarks/>
		public string ePrescribeUserName
		{
			get
			{
				return this.ePrescribeUserNameField;
			}
			set
			{
				this.ePrescribeUserNameField = value;
			}
		}

		/// <remarks/>
		public string ShieldUserName
		{
			get
			{
				return this.shieldUserNameField;
			}
			set
			{
				this.shieldUserNameField = value;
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
		public ShieldUserStatus ShieldStatus
		{
			get
			{
				return this.shieldStatusField;
			}
			set
			{
				this.shieldStatusField = value;
			}
		}

		/// <remarks/>
		public string ePrescribeUserID
		{
			get
			{
				return this.ePrescribeUserIDField;
			}
			set
			{
				this.ePrescribeUserIDField = value;
			}
		}

		/// <remarks/>
		public Role[] AppRoles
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
		public Permission[] AppPermissions
		{
			get
			{
				return this.appPermissionsField;
			}
			set
			{
				this.appPermissionsField = value;
			}
		}

		/// <remarks/>
		public Property[] AppProperties
		{
			get
			{
				return this.appPropertiesField;
			}
			set
			{
				this.appPropertiesField = value;
			}
		}

		/// <remarks/>
		public bool ForceAppRoleUpdate
		{
			get
			{
				return this.forceAppRoleUpdateField;
			}
			set
			{
				this.forceAppRoleUpdateField = value;
			}
		}

		/// <remarks/>
		public bool ForceAppPermissionUpdate
		{
			get
			{
				return this.forceAppPermissionUpdateField;
			}
			set
			{
				this.forceAppPermissionUpdateField = value;
			}
		}

		/// <remarks/>
		public bool ForceAppPropertyUpdate
		{
			get
			{
				return this.forceAppPropertyUpdateField;
			}
			set
			{
				this.forceAppPropertyUpdateField = value;
			}
		}

		/// <remarks/>
		public bool IsFederatedUser
		{
			get
			{
				return this.isFederatedUserField;
			}
			set
			{
				this.isFederatedUserField = value;
			}
		}
	}
}
