/*
 * Holds one fee service's code, date, response code and response description for XML
 * serialization. Each setter stores its value and then raises PropertyChanged with the property's
 * name, so any subscriber sees every change. The date setter also normalizes values whose hour is
 * 23 before storing them. feeServiceDateSpecified decides whether feeServiceDate is written at
 * all.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using System;

namespace normeto.libs.Canadian_Claim_Integrations.Objects.Ohip
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("feeServiceDetails")]
    public class FeeServiceDetails
    {
        private string feeServiceCodeField;

        private System.DateTime feeServiceDateField;

        private bool feeServiceDateFieldSpecified;

        private string feeServiceResponseCodeField;

        private string feeServiceResponseDescriptionField;

        [System.Xml.Serialization.XmlElementAttribute()]
        public string feeServiceCode
        {
            get
            {
                return this.feeServiceCodeField;
            }
            set
            {
                this.feeServiceCodeField = value;
                this.RaisePropertyChanged("feeServiceCode");
            }
        }

        /// <summary>
        /// No XmlElement attribute is needed here: as a public read/write property it is serialized
        /// under its own name, subject to feeServiceDateSpecified.
        /// </summary>
        public System.DateTime feeServiceDate
        {
            get
            {
                return this.feeServiceDateField;
            }
            set
            {
                // A time in hour 23 loses its minutes, seconds and milliseconds and then gains an
                // hour. For example, 23:45 on day 5 becomes 00:00 on day 6. The new DateTime also
                // has Unspecified Kind.
                if(value.Hour.Equals(23))
                    value = new DateTime(value.Year, value.Month, value.Day, value.Hour, 0, 0).AddHours(1); ;
               
                this.feeServiceDateField = value;
                this.RaisePropertyChanged("feeServiceDate");
            }
        }

        /// <summary>
        /// XmlSerializer's "Specified" convention: while this is false, feeServiceDate is left out
        /// of the output, and it is set when the element is read.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool feeServiceDateSpecified
        {
            get
            {
                return this.feeServiceDateFieldSpecified;
            }
            set
            {
                this.feeServiceDateFieldSpecified = value;
                this.RaisePropertyChanged("feeServiceDateSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string feeServiceResponseCode
        {
            get
            {
                return this.feeServiceResponseCodeField;
            }
            set
            {
                this.feeServiceResponseCodeField = value;
                this.RaisePropertyChanged("feeServiceResponseCode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string feeServiceResponseDescription
        {
            get
            {
                return this.feeServiceResponseDescriptionField;
            }
            set
            {
                this.feeServiceResponseDescriptionField = value;
                this.RaisePropertyChanged("feeServiceResponseDescription");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the handler to a local means an unsubscribe between the null check and the
            // call cannot make the call hit null.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
