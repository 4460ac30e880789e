/*
 * Holds the XML shapes of a health-number check, read and written through XmlSerializer
 * attributes. hcvRequest carries a health number, a version code and fee service codes. HcvResults
 * wraps the reply: each repeated results element becomes an HcvPatient, and a Fault, if present,
 * sits beside them. The header classes and webUser gather credentials and header values. webUser's
 * three-argument constructor builds the ebs and idp headers, and generateAuditID must run after it
 * because it writes into ebs. Most setters raise PropertyChanged through a helper in each class,
 * and HcvPatient.getEndUserMessage turns a reply into display text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace normeto.libs.Canadian_Claim_Integrations.Objects.Ohip
{
    #region Response
    /// <summary>
    /// One patient reply. XmlRoot names it results so that it matches each results element
    /// collected by HcvResults.results, and each property is backed by a private field.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRootAttribute("results")]
    public class HcvPatient
    {

        private System.DateTime dateOfBirthField;

        /// <summary>
        /// Paired with dateOfBirthField. By naming convention, XmlSerializer sets and reads
        /// dateOfBirthSpecified to tell an absent date apart from a default DateTime.
        /// </summary>
        private bool dateOfBirthFieldSpecified;

        private System.DateTime expiryDateField;

        private bool expiryDateFieldSpecified;

        private string firstNameField;

        private string genderField;

        private string healthNumberField;

        private string lastNameField;

        private string responseActionField;

        private string responseCodeField;

        private string responseDescriptionField;

        private responseID responseIDField;

        private string secondNameField;

        private string versionCodeField;

        /// <summary>
        /// Stays null when the reply has no feeServiceDetails elements; getEndUserMessage checks
        /// for that before looping.
        /// </summary>
        private FeeServiceDetails[] feeServiceDetailsField;

        /// <summary>
        /// Unlike the other setters, this one raises no PropertyChanged.
        /// </summary>
        public System.DateTime dateOfBirth
        {
            get
            {
                return this.dateOfBirthField;
            }
            set
            {
                //  removes 1 day and some hour due to conversion issues
                if (value.Hour > 0) value = new DateTime(value.Year, value.Month, value.Day).AddDays(1);
                this.dateOfBirthField = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML, while the serializer still uses the
        /// member named dateOfBirthSpecified to decide whether dateOfBirth is written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dateOfBirthSpecified
        {
            get
            {
                return this.dateOfBirthFieldSpecified;
            }
            set
            {
                this.dateOfBirthFieldSpecified = value;
                this.RaisePropertyChanged("dateOfBirthSpecified");
            }
        }

        /// <summary>
        /// Stored as given, without the hour adjustment that dateOfBirth applies.
        /// </summary>
        public System.DateTime expiryDate
        {
            get
            {
                return this.expiryDateField;
            }
            set
            {
                this.expiryDateField = value;
                this.RaisePropertyChanged("expiryDate");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool expiryDateSpecified
        {
            get
            {
                return this.expiryDateFieldSpecified;
            }
            set
            {
                this.expiryDateFieldSpecified = value;
                this.RaisePropertyChanged("expiryDateSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string firstName
        {
            get
            {
                return this.firstNameField;
            }
            set
            {
                this.firstNameField = value;
                this.RaisePropertyChanged("firstName");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string gender
        {
            get
            {
                return this.genderField;
            }
            set
            {
                this.genderField = value;
                this.RaisePropertyChanged("gender");
            }
        }

        /// <summary>
        /// Has no XmlElement attribute, but as a public read/write property it is still serialized
        /// under its own name.
        /// </summary>
        public string healthNumber
        {
            get
            {
                return this.healthNumberField;
            }
            set
            {
                this.healthNumberField = value;
                this.RaisePropertyChanged("healthNumber");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string lastName
        {
            get
            {
                return this.lastNameField;
            }
            set
            {
                this.lastNameField = value;
                this.RaisePropertyChanged("lastName");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string responseAction
        {
            get
            {
                return this.responseActionField;
            }
            set
            {
                this.responseActionField = value;
                this.RaisePropertyChanged("responseAction");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string responseCode
        {
            get
            {
                return this.responseCodeField;
            }
            set
            {
                this.responseCodeField = value;
                this.RaisePropertyChanged("responseCode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string responseDescription
        {
            get
            {
                return this.responseDescriptionField;
            }
            set
            {
                this.responseDescriptionField = value;
                this.RaisePropertyChanged("responseDescription");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public responseID responseID
        {
            get
            {
                return this.responseIDField;
            }
            set
            {
                this.responseIDField = value;
                this.RaisePropertyChanged("responseID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string secondName
        {
            get
            {
                return this.secondNameField;
            }
            set
            {
                this.secondNameField = value;
                this.RaisePropertyChanged("secondName");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string versionCode
        {
            get
            {
                return this.versionCodeField;
            }
            set
            {
                this.versionCodeField = value;
                this.RaisePropertyChanged("versionCode");
            }
        }

        /// <summary>
        /// There is no wrapper element: each feeServiceDetails element sits directly under the
        /// patient and becomes one array item.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("feeServiceDetails")]
        public FeeServiceDetails[] feeServiceDetails
        {
            get
            {
                return this.feeServiceDetailsField;
            }
            set
            {
                this.feeServiceDetailsField = value;
                this.RaisePropertyChanged("feeServiceDetails");
            }
        }

        /// <summary>
        /// The class does not declare INotifyPropertyChanged, so only code holding an HcvPatient
        /// reference can subscribe to this event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot leave a null to invoke.
            PropertyChangedEventHandler eh = PropertyChanged;
            if (eh != null)
            {
                eh(this,
                    new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// A comprehensive message containing the Response Details, Fee Service Details, Action needed.
        /// </summary>
        public string getEndUserMessage
        {
            get
            {
                // Parts are appended in a fixed order: description, action, then one block per fee
                // service. Action always starts with a line break, so a reply with only an action
                // gives a message that begins with \r\n. With nothing set, the result is "".
                string message = "";
                if (!String.IsNullOrEmpty(this.responseDescription)) message += "Description: " + this.responseDescription;
                if (!String.IsNullOrEmpty(this.responseAction)) message += "\r\nAction Needed: " + this.responseAction;
                if (this.feeServiceDetails != null)
                {
                    foreach (FeeServiceDetails feeService in this.feeServiceDetails)
                    {
                        // The code line and the response line are written even when empty, giving
                        // for example "Fee Service Code: " with nothing after it.
                        message += "\r\nFee Service Code: " + feeService.feeServiceCode;
                        // A default DateTime has year 1, so an unset date fails this test and its
                        // line is left out. Any later date is shown in the current culture's
                        // ToString format.
                        if (feeService.feeServiceDate.Year > 1901) message += "\r\nDate: " + feeService.feeServiceDate.ToString();
                        if (!String.IsNullOrEmpty(feeService.feeServiceResponseCode)) message += "\r\nResponse Code: " + feeService.feeServiceResponseCode;
                        message += "\r\nResponse: " + feeService.feeServiceResponseDescription;
                    }
                }
                return message;
            }
        }

    }
    #endregion

    #region Request
    /// <summary>
    /// The outgoing request. It has no XmlRoot, so when serialized alone its root element takes the
    /// class name hcvRequest.
    /// </summary>
    public class hcvRequest : System.ComponentModel.INotifyPropertyChanged
    {

        private string healthNumberField;

        private string versionCodeField;

        private string[] feeServiceCodesField;

        [System.Xml.Serialization.XmlElementAttribute]
        public string healthNumber
        {
            get
            {
                // An empty string is turned into null, and the field keeps that null, so the
                // serializer omits the element instead of writing an empty one. Readers of this
                // property never see "".
                if (String.IsNullOrEmpty(this.healthNumberField)) this.healthNumberField = null;
                return this.healthNumberField;
            }
            set
            {
                this.healthNumberField = value;
                this.RaisePropertyChanged("healthNumber");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute]
        public string versionCode
        {
            get
            {
                // Same empty-to-null rule as healthNumber.
                if (String.IsNullOrEmpty(this.versionCodeField)) this.versionCodeField = null;
                return this.versionCodeField;
            }
            set
            {
                this.versionCodeField = value;
                this.RaisePropertyChanged("versionCode");
            }
        }

        /// <summary>
        /// Each code becomes its own feeServiceCodes element; a null array writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("feeServiceCodes")]
        public string[] feeServiceCodes
        {
            get
            {
                return this.feeServiceCodesField;
            }
            set
            {
                this.feeServiceCodesField = value;
                this.RaisePropertyChanged("feeServiceCodes");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler eh = PropertyChanged;
            if (eh != null)
            {
                eh(this,
                    new PropertyChangedEventArgs(propertyName));
            }
        }
    }
    #endregion

    #region Core
    /// <summary>
    /// The top of a reply: auditUID, one results element per patient, and an optional Fault. None
    /// of its setters raise change events.
    /// </summary>
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class HcvResults
    {
        private string auditUIDField;

        private List<HcvPatient> resultsField;

        private Fault faultField;

        public string auditUID
        {
            get
            {
                return this.auditUIDField;
            }
            set
            {
                this.auditUIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("results")]
        public List<HcvPatient> results
        {
            get
            {
                // Created on first read, so callers and the serializer can add items without a
                // null check. Setting null lasts only until the next get.
                if (resultsField == null) resultsField = new List<HcvPatient>();
                return resultsField;
            }
            set
            {
                resultsField = value;
            }
        }

        /// <summary>
        /// Null when the reply carries no Fault element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Fault")]
        public Fault fault
        {
            get
            {
                return this.faultField;
            }
            set
            {
                this.faultField = value;
            }
        }
    }

    public class ebs_header : System.ComponentModel.INotifyPropertyChanged
    {

        private string softwareConformanceKeyField;

        private string auditIdField;

        /// <summary>
        /// Order places SoftwareConformanceKey before AuditId. Once any element in the class has an
        /// Order, the serializer requires one on all of them. Unqualified writes the element
        /// without a namespace prefix.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public string SoftwareConformanceKey
        {
            get
            {
                return this.softwareConformanceKeyField;
            }
            set
            {
                this.softwareConformanceKeyField = value;
                this.RaisePropertyChanged("SoftwareConformanceKey");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 1)]
        public string AuditId
        {
            get
            {
                return this.auditIdField;
            }
            set
            {
                this.auditIdField = value;
                this.RaisePropertyChanged("AuditId");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler eh = PropertyChanged;
            if (eh != null)
            {
                eh(this,
                    new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Its one element has no Order or Form settings, unlike the elements of the other two headers.
    /// </summary>
    public class idp_header : System.ComponentModel.INotifyPropertyChanged
    {

        private string serviceUserMUIDField;

        [System.Xml.Serialization.XmlElementAttribute()]
        public string ServiceUserMUID
        {
            get
            {
                return this.serviceUserMUIDField;
            }
            set
            {
                this.serviceUserMUIDField = value;
                this.RaisePropertyChanged("ServiceUserMUID");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler eh = PropertyChanged;
            if (eh != null)
            {
                eh(this,
                    new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class msa_header : System.ComponentModel.INotifyPropertyChanged
    {
        private string serviceUserMUIDField;

        private string userIDField;

        /// <summary>
        /// Same Order and Unqualified rules as ebs_header: ServiceUserMUID is written first, then
        /// UserID.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public string ServiceUserMUID
        {
            get
            {
                return this.serviceUserMUIDField;
            }
            set
            {
                this.serviceUserMUIDField = value;
                this.RaisePropertyChanged("ServiceUserMUID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 1)]
        public string UserID
        {
            get
            {
                return this.userIDField;
            }
            set
            {
                this.userIDField = value;
                this.RaisePropertyChanged("UserID");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler eh = PropertyChanged;
            if (eh != null)
            {
                eh(this,
                    new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Holds login values and the header objects for one user. Its public fields are plain and
    /// raise no change events.
    /// </summary>
    public class webUser
    {
        public msa_header msa;
        public ebs_header ebs;
        public idp_header idp;
        public string username;
        public string password;
        /// <summary>
        /// Copied into ebs.SoftwareConformanceKey by the three-argument constructor.
        /// </summary>
        private string conformanceKey = "<SOFTWARE_CONFORMANCE_KEY>";
        public DateTime timeStamp;

        /// <summary>
        /// Leaves msa, ebs and idp null, so ebs must be assigned before generateAuditID is called.
        /// </summary>
        public webUser()
        {
        }

        /// <summary>
        /// Builds ebs with an empty AuditId and idp with the given MUID. msa stays null and
        /// timeStamp keeps its default value.
        /// </summary>
        public webUser(string userName, string passWord, string serviceUserMUID)
        {
            this.ebs = new ebs_header();
            this.ebs.SoftwareConformanceKey = conformanceKey;
            this.ebs.AuditId = "";
            this.idp = new idp_header();
            this.idp.ServiceUserMUID = serviceUserMUID;
            this.username = userName;
            this.password = passWord;

        }
        /// <summary>
        /// Draws new GUIDs until admin.checkCadWebLogGuidExist returns false for one. Format B
        /// wraps the 32 hex digits and four hyphens in braces, and stripping the braces leaves the
        /// 36-character xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx form.
        /// </summary>
        public void generateAuditID(NORMETOAdmin admin)
        {
            ebs.AuditId = Guid.NewGuid().ToString("B").Replace("{", "").Replace("}", "");
            while (admin.checkCadWebLogGuidExist(ebs.AuditId)) ebs.AuditId = Guid.NewGuid().ToString("B").Replace("{", "").Replace("}", "");

        }


    }

    #endregion
}
