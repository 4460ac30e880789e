using System.Xml.Serialization;

namespace normeto.libs.AccessGudidWS.List
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
	public class result
	{
		private string deviceIdField;
		private string deviceIdIssuingAgencyField;
		private string brandNameField;
		private string companyNameField;
		private string versionModelNumberField;
		private string mRISafetyStatusField;
		private string labeledContainsNRLField;
		private gmdnPTName[] gmdnPTNameField;
		private snomed[] snomedField;
		private result[] result1Field;
		private string typeField;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string deviceId
		{
			get
			{
				return this.deviceIdField;
			}
			set
			{
				this.deviceIdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string deviceIdIssuingAgency
		{
			get
			{
				return this.deviceIdIssuingAgencyField;
			}
			set
			{
				this.deviceIdIssuingAgencyField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string brandName
		{
			get
			{
				return this.brandNameField;
			}
			set
			{
				this.brandNameField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string companyName
		{
			get
			{
				return this.companyNameField;
			}
			set
			{
				this.companyNameField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string versionModelNumber
		{
			get
			{
				return this.versionModelNumberField;
			}
			set
			{
				this.versionModelNumberField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string MRISafetyStatus
		{
			get
			{
				return this.mRISafetyStatusField;
			}
			set
			{
				this.mRISafetyStatusField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string labeledContainsNRL
		{
			get
			{
				return this.labeledContainsNRLField;
			}
			set
			{
				this.labeledContainsNRLField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("gmdnPTName")]
		public gmdnPTName[] gmdnPTName
		{
			get
			{
				return this.gmdnPTNameField;
			}
			set
			{
				this.gmdnPTNameField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("snomed")]
		public snomed[] snomed
		{
			get
			{
				return this.snomedField;
			}
			set
			{
				this.snomedField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("result")]
		public result[] result1
		{
			get
			{
				return this.result1Field;
			}
			set
			{
				this.result1Field = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string type
		{
			get
			{
				return this.typeField;
			}
			set
			{
				this.typeField = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
	public class gmdnPTName
	{
		private string gmdnPTName1Field;
		private string typeField;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("gmdnPTName")]
		public string gmdnPTName1
		{
			get
			{
				return this.gmdnPTName1Field;
			}
			set
			{
				this.gmdnPTName1Field = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string type
		{
			get
			{
				return this.typeField;
			}
			set
			{
				this.typeField = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
	public class snomed
	{

		private string snomedIdentifierField;

		private string snomedCTNameField;

		private snomed[] snomed1Field;

		private string typeField;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string snomedIdentifier
		{
			get
			{
				return this.snomedIdentifierField;
			}
			set
			{
				this.snomedIdentifierField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string snomedCTName
		{
			get
			{
				return this.snomedCTNameField;
			}
			set
			{
				this.snomedCTNameField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("snomed")]
		public snomed[] snomed1
		{
			get
			{
				return this.snomed1Field;
			}
			set
			{
				this.snomed1Field = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string type
		{
			get
			{
				return this.typeField;
			}
			set
			{
				this.typeField = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "", ElementName = "result", DataType = "array", IsNullable = true)]
	public class resultCollection
	{
		private object[] itemsField;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("gmdnPTName", typeof(gmdnPTName))]
		[System.Xml.Serialization.XmlElementAttribute("result", typeof(result))]
		[System.Xml.Serialization.XmlElementAttribute("snomed", typeof(snomed))]
		public object[] Items
		{
			get
			{
				return this.itemsField;
			}
			set
			{
				this.itemsField = value;
			}
		}
	}

}
