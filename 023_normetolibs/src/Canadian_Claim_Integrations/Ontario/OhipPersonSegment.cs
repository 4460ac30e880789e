using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Reflection;

namespace normeto.libs.Canadian_Claim_Integrations.Ontario
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class OhipPersonSegment : object, System.ComponentModel.INotifyPropertyChanged
    {

        private string PersonTypeField;

        private string surnameField;

        private string middleNameField;

        private string firstNameField;

        private System.DateTime birthdateField;

        private string genderField;

        private string address1Field;

        private string address2Field;

        private string address3Field;

        private string cityField;

        private string postalCodeField;

        private string provinceCodeField;

        private string countryCodeField;

        private string parentCodeField;

        private string parentRegNumField;

        /// <remarks/>
        public string PersonType
        {
            get
            {
                return this.PersonTypeField;
            }
            set
            {
                this.PersonTypeField = value;
                this.OnPropertyChanged("PersonType");
            }
        }

        /// <remarks/>
        public string Surname
        {
            get
            {
                return this.surnameField;
            }
            set
            {
                this.surnameField = value;
                this.OnPropertyChanged("Surname");
            }
        }

        /// <remarks/>
        public string MiddleName
        {
            get
            {
                return this.middleNameField;
            }
            set
            {
                this.middleNameField = value;
                this.OnPropertyChanged("MiddleName");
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
                this.OnPropertyChanged("FirstName");
            }
        }

        /// <remarks/>
        [XmlElement(DataType = "date")]
        public System.DateTime Birthdate
        {
            get
            {
                return this.birthdateField;
            }
            set
            {
                this.birthdateField = value;
                this.OnPropertyChanged("Birthdate");
            }
        }

        /// <remarks/>
        public string Gender
        {
            get
            {
                return this.genderField;
            }
            set
            {
                this.genderField = value;
                this.OnPropertyChanged("Gender");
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
                this.OnPropertyChanged("Address1");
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
                this.OnPropertyChanged("Address2");
            }
        }

        /// <remarks/>
        public string Address3
        {
            get
            {
                return this.address3Field;
            }
            set
            {
                this.address3Field = value;
                this.OnPropertyChanged("Address3");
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
                this.OnPropertyChanged("City");
            }
        }

        /// <remarks/>
        public string PostalCode
        {
            get
            {
                return this.postalCodeField;
            }
            set
            {
                this.postalCodeField = value;
                this.OnPropertyChanged("PostalCode");
            }
        }

        /// <remarks/>
        public string ProvinceCode
        {
            get
            {
                return this.provinceCodeField;
            }
            set
            {
                this.provinceCodeField = value;
                this.OnPropertyChanged("ProvinceCode");
            }
        }

        /// <remarks/>
        public string CountryCode
        {
            get
            {
                return this.countryCodeField;
            }
            set
            {
                this.countryCodeField = value;
                this.OnPropertyChanged("CountryCode");
            }
        }

        /// <remarks/>
        public string ParentCode
        {
            get
            {
                return this.parentCodeField;
            }
            set
            {
                this.parentCodeField = value;
                this.OnPropertyChanged("ParentCode");
            }
        }

        /// <remarks/>
        public string ParentRegNum
        {
            get
            {
                return this.parentRegNumField;
            }
            set
            {
                this.parentRegNumField = value;
                this.OnPropertyChanged("ParentRegNum");
            }
        }

        public OhipPersonSegment()
        {
            this.Birthdate = DateTime.Today;
            Type t = typeof(OhipPersonSegment);
            PropertyInfo[] properties = t.GetProperties();
            foreach (PropertyInfo prop in properties)
            {
                if (prop.PropertyType == Type.GetType("System.String") && prop.GetValue(this, null) == null)
                {
                    prop.SetValue(this, "", null);
                }
            }
        }

        public static string[] personTypes = { "Service Recipient", "Payee", "OOP Referring Service Provider" };
        public static string[] personCodes = { "RECP", "PYST", "RFRC" };


        public string[] getString()
        {
            return getString(-1);
        }

        public string[] getString(int index)
        {
            string iString = index.ToString();
            if (index == -1) iString = "";
            string[] ret = { Surname, FirstName, this.PersonType, iString };
            return ret;
        }

        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
