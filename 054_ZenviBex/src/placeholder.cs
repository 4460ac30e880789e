/*
 * Defines three XML-serializable data classes: connection credentials that can be checked for
 * completeness and copied into an ApiConfig.Settings instance, message retrieval options, and a
 * typed address. Enum-valued settings are stored as ints under short XML element names and exposed
 * through XmlIgnore wrapper properties that cast in both directions. Addresses are built from
 * DocumentSourceResource records, tested for equality by value, and ordered by their address text
 * through one shared comparer created on first use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using normeto.opti.utilities;
using static Kno2.ApiTestClient.Core.ApiConfig;
using Kno2.ApiTestClient.Core.Resources;

namespace ZenviBex
{
    /// <summary>
    /// Serializes under the root Kno2Settings, with each value written under the abbreviated
    /// element name on its property rather than the property name.
    /// </summary>
    [Serializable]
    [XmlRoot("Kno2Settings")]
    [XmlType("Kno2Settings")]
    public class Kno2_Settings
    {
        /// <summary>
        /// All four start as null; ready() treats null and empty strings the same way.
        /// </summary>
        private string baseUri = null;
        private string clientId = null;
        private string clientSecret = null;
        private string appId = null;

        [XmlElement(ElementName = "buri")]
        public string BaseUri
        {
            get
            {
                return this.baseUri;
            }
            set
            {
                this.baseUri = value;
            }
        }

        [XmlElement(ElementName = "cid")]
        public string ClientId
        {
            get
            {
                return this.clientId;
            }
            set
            {
                this.clientId = value;
            }
        }

        [XmlElement(ElementName = "cs")]
        public string ClientSecret
        {
            get
            {
                return this.clientSecret;
            }
            set
            {
                this.clientSecret = value;
            }
        }

        [XmlElement(ElementName = "aid")]
        public string AppId
        {
            get
            {
                return this.appId;
            }
            set
            {
                this.appId = value;
            }
        }

        public Kno2_Settings() { }

        /// <summary>
        /// Returns true only when every one of the four values is non-null and non-empty; for
        /// example, an empty appId alone makes it false.
        /// </summary>
        public bool ready()
        {
            return
                !string.IsNullOrEmpty(this.baseUri) &&
                !string.IsNullOrEmpty(this.clientId) &&
                !string.IsNullOrEmpty(this.clientSecret) &&
                !string.IsNullOrEmpty(this.appId);
        }

        /// <summary>
        /// Copies the four values as they are, without calling ready(), so null or empty values
        /// overwrite whatever the target held; a null target leaves nothing changed.
        /// </summary>
        public void CopyTo(Kno2.ApiTestClient.Core.ApiConfig.Settings settings)
        {
            // Casting to object makes this a reference null check that ignores any == operator the
            // target type might define.
            if ((object)settings == null) return;

            settings.baseUri = this.baseUri;
            settings.clientId = this.clientId;
            settings.clientSecret = this.clientSecret;
            settings.appId = this.appId;
        }
    }

    [Serializable]
    [XmlRoot("Kno2MrSettings")]
    [XmlType("Kno2MrSettings")]
    public class Kno2_MessageRetrieval_Settings
    {
        /// <summary>
        /// The aliases share the numeric values of the first two members, so a stored 1 reads back
        /// equal to ManualAndAutomatic, Automatic and AUTOMATIC alike.
        /// </summary>
        public enum MessageRetrievalMode
        {
            Manual = 0,
            ManualAndAutomatic = 1,
            // other names of the same modes
            Automatic = ManualAndAutomatic,
            MANUAL = Manual,
            AUTOMATIC = ManualAndAutomatic
        }

        /// <summary>
        /// Holds the mode as a plain int so XML stores a number; the default 0 means Manual.
        /// </summary>
        private int messageRetrievalModeInt = 0;
        /// <summary>
        /// No range is enforced here; 0 is the default and any int is accepted.
        /// </summary>
        private int automaticMessageRetrievalIntervalInMinutes = 0;

        [XmlElement(ElementName = "mrmi")]
        public int MessageRetrievalModeInt
        {
            get
            {
                return this.messageRetrievalModeInt;
            }
            set
            {
                this.messageRetrievalModeInt = value;
            }
        }

        [XmlIgnore]
        public MessageRetrievalMode MessageRetrievalModeProp
        {
            get
            {
                // The cast does not validate, so a stored value such as 5 yields an enum value
                // with no named member instead of an error.
                return (MessageRetrievalMode)this.MessageRetrievalModeInt;
            }
            set
            {
                this.MessageRetrievalModeInt = (int)value;
            }
        }

        [XmlElement(ElementName = "mriim")]
        public int AutomaticMessageRetrievalIntervalInMinutes
        {
            get
            {
                return this.automaticMessageRetrievalIntervalInMinutes;
            }
            set
            {
                this.automaticMessageRetrievalIntervalInMinutes = value;
            }
        }

        public Kno2_MessageRetrieval_Settings() { }
    }

    [Serializable]
    [XmlRoot("Kno2Address")]
    [XmlType("Kno2Address")]
    public class Kno2_Address
    {
        public enum AddressType
        {
            [Description("Direct Email")]
            DirectEmail = 0,

            [Description("Fax Number")]
            FaxNumber = 1
        }

        /// <summary>
        /// The default 0 is DirectEmail, which is why generateFrom only has to set the type for fax
        /// entries.
        /// </summary>
        private int addressTypeInt = 0;
        private string address = null;

        [NonSerialized]
        [XmlIgnore]
        private static IComparer<Kno2_Address> AddressComparer = null;

        [XmlElement(ElementName = "t")]
        public int AddressTypeInt
        {
            get
            {
                return this.addressTypeInt;
            }
            set
            {
                this.addressTypeInt = value;
            }
        }

        [XmlIgnore]
        public AddressType AddressTypeProp
        {
            get
            {
                return (AddressType)this.AddressTypeInt;
            }
            set
            {
                this.AddressTypeInt = (int)value;
            }
        }

        [XmlElement(ElementName = "a")]
        public string Address
        {
            get
            {
                return this.address;
            }
            set
            {
                this.address = value;
            }
        }

        public Kno2_Address() : base() { }

        /// <summary>
        /// Calculates the hash code for the object.
        /// </summary>
        /// <returns>The hash code.</returns>

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Tests for value equality with the specified object.
        /// </summary>
        /// <param name="obj">The object to test with</param>
        /// <returns>true if equal; otherwise, false.</returns>

        public override bool Equals(object obj)
        {
            // Null and objects of any other type are unequal; otherwise equality is delegated to
            // the static overload.
            if (obj == null || !(obj is Kno2_Address))
            {
                return false;
            }
            return Equals(this, (Kno2_Address)obj);
        }

        /// <summary>
        /// Tests two addresses for value equality.
        /// </summary>
        /// <param name="a">The first address</param>
        /// <param name="b">The second address</param>
        /// <returns>true if equal; otherwise, false.</returns>

        public static Boolean Equals(Kno2_Address a, Kno2_Address b)
        {
            // Two nulls are equal and a single null is unequal; beyond that, type and address text
            // must both match, with the text compared case-sensitively, so "A@x" and "a@x" differ.
            if (a == null && b == null)
            {
                return true;
            }

            if ((a == null && b != null) ||
                (a != null && b == null))
            {
                return false;
            }

            if (!Object.Equals(a.AddressTypeInt, b.AddressTypeInt))
            {
                return false;
            }

            // Since the enum view is a cast of the same int, this repeats the previous test and
            // agrees with it.
            if (!Object.Equals(a.AddressTypeProp, b.AddressTypeProp))
            {
                return false;
            }

            if (!Object.Equals(a.Address, b.Address))
            {
                return false;
            }

            return true;
        }

        public static Kno2_Address generateFrom(DocumentSourceResource documentSourceResource)
        {
            // No address can be built without FullAddress, so a missing source or an empty address
            // gives null.
            if ((object)documentSourceResource == null || string.IsNullOrEmpty(documentSourceResource.FullAddress))
            {
                return null;
            }

            Kno2_Address addy = new Kno2_Address();
            // Contains is case-sensitive: a Type of "eFax" gives FaxNumber, while "fax" stays
            // DirectEmail.
            if (!string.IsNullOrEmpty(documentSourceResource.Type) &&
                documentSourceResource.Type.Contains("Fax"))
            {
                addy.AddressTypeProp = AddressType.FaxNumber;
            }
            addy.Address = documentSourceResource.FullAddress;

            return addy;
        }

        /// <summary>
        /// Converts each entry that has a FullAddress, skipping the rest; when the input fails the
        /// ValneVo check, null is returned.
        /// </summary>
        public static List<Kno2_Address> generateFrom(List<DocumentSourceResource> documentSourceResourceArr)
        {
            if (!ValneVo.NotNullOrEmpty<DocumentSourceResource>(documentSourceResourceArr))
            {
                return null;
            }

            // The list starts as null and is only changed through ValneVo.Add by reference, so
            // input with no usable entry also returns null, not an empty list.
            List<Kno2_Address> addresses = null;
            foreach (DocumentSourceResource dsr in documentSourceResourceArr)
            {
                if (!string.IsNullOrEmpty(dsr.FullAddress))
                {
                    Kno2_Address addy = generateFrom(dsr);
                    if (addy != null)
                    {
                        ValneVo.Add<Kno2_Address>(ref addresses, addy);
                    }
                }
            }

            return addresses;
        }

        /// <summary>
        /// Creates the comparer on the first call, stores it in the static field, and returns that
        /// same instance on every later call.
        /// </summary>
        public static IComparer<Kno2_Address> CompareAddress()
        {
            if (Kno2_Address.AddressComparer == null)
            {
                Kno2_Address.AddressComparer = new ComparerClasses.CompareAddress();
            }

            return Kno2_Address.AddressComparer;
        }

        public class ComparerClasses
        {
            public ComparerClasses() { }

            public class CompareAddress : IComparer<Kno2_Address>
            {
                public int Compare(Kno2_Address a, Kno2_Address b)
                {
                    return Kno2_Address.ComparerClasses.CompareAddress.CompareStatic(a, b);
                }

                /// <summary>
                /// Orders by the Address text alone through NORMETOString.CompareNormal, so a fax
                /// number and a direct email with the same text compare as equal even though Equals
                /// treats them as different.
                /// </summary>
                public static int CompareStatic(Kno2_Address a, Kno2_Address b)
                {
                    return NORMETOString.CompareNormal().Compare(a.Address, b.Address);
                }
            }
        }
    }
}
