namespace normeto.opti.allscript
{

	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System;
	



	[GeneratedCode("wsdl", "4.6.1055.0"), DebuggerStepThrough(), DesignerCategory("code"), XmlType(Namespace="https://eprescribe.allscripts.com/")]
	[Serializable]
	public partial class EnrollProviderRequest : ePrescribeSvcRequest
	{

		private string firstNameField;

		private string lastNameField;

		private HubServiceLevel[] serviceLevelsField;

		private string address1Field;

		private string address2Field;

		private string cityField;

		private string stateField;

		private string zipCodeField;

		private string emailField;

		private string sitePhoneField;

		private string siteFaxField;

		private string siteNameField;

		private string dEAField;

		private string nPIField;

		private string userIDField;

		private string accountIDField;

		private ePrescribeApplication sourceField;

		private string licenseIDField;

		private ConnectionStringPointer dBIDField;

		private bool isActiveField;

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
		public HubServiceLevel[] ServiceLevels
		{
			get
			{
				return this.serviceLevelsField;
			}
			set
			{
				this.serviceLevelsField = value;
			}
		}

		/// <remarks/>
		public string Address1
		{
			get
			{
				return this.address1Field;
			}
			set
			{
				this.address1Field = value;
			}
		}

		/// <remarks/>
		public string Address2
		{
			get
			{
				return this.address2Field;
			}
			set
			{
				this.address2Field = value;
			}
		}

		/// <remarks/>
		public string City
		{
			get
			{
				return this.cityField;
			}
			set
			{
				this.cityField = value;
			}
		}

		/// <remarks/>
		public string State
		{
			get
			{
				return this.stateField;
			}
			set
			{
				this.stateField = value;
			}
		}

		/// <remarks/>
		public string ZipCode
		{
			get
			{
				return this.zipCodeField;
			}
			set
			{
				this.zipCodeField = value;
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
		public string SitePhone
		{
			get
			{
				return this.sitePhoneField;
			}
			set
			{
				this.sitePhoneField = value;
			}
		}

		/// <remarks/>
		public string SiteFax
		{
			get
			{
				return this.siteFaxField;
			}
			set
			{
				this.siteFaxField = value;
			}
		}

		/// <remarks/>
		public string SiteName
		{
			get
			{
				return this.siteNameField;
			}
			set
			{
				this.siteNameField = value;
			}
		}

		/// <remarks/>
		public string DEA
		{
			get
			{
				return this.dEAField;
			}
			set
			{
				this.dEAField = value;
			}
		}

		/// <remarks/>
		public string NPI
		{
			get
			{
				return this.nPIField;
			}
			set
			{
				this.nPIField = value;
			}
		}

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
		public string AccountID
		{
			get
			{
				return this.accountIDField;
			}
			set
			{
				this.accountIDField = value;
			}
		}

		/// <remarks/>
		public ePrescribeApplication Source
		{
			get
			{
				return this.sourceField;
			}
			set
			{
				this.sourceField = value;
			}
		}

		/// <remarks/>
		public string LicenseID
		{
			get
			{
				return this.licenseIDField;
			}
			set
			{
				this.licenseIDField = value;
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
		public bool isActive
		{
			get
			{
				return this.isActiveField;
			}
			set
			{
				this.isActiveField = value;
			}
		}
	}
}
