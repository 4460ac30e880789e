/*
 * Defines three serializable Record types that hold facility, identification and contact data in
 * private fields behind plain properties. Only Facility adds behaviour. Its verify passes the
 * check to its HierarchicalDesignator and stores the outcome in the inherited complete flag. Its
 * static SetStatusLabel shows a completion flag and the facility's location on Windows Forms
 * controls. Identification and ContactInfo only store what their constructors or setters are
 * given, with no validation here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using normeto.opti.utilities;
using System.Windows.Forms;

namespace normeto.libs
{
    #region Professional_Referral

    #region Record

    [Serializable]
    public class Facility : Record
    {
        #region Declarations

        /// <summary>
        /// This is the only state Facility checks, and both verify and SetStatusLabel read it. It
        /// stays null until a constructor argument, set or the Location setter supplies one.
        /// </summary>
        HierarchicalDesignator location;        //record HD

        #endregion

        #region Get / Set

        public HierarchicalDesignator Location
        {
            get { return location; }
            set { location = value; }
        }

        #endregion

        #region Defaults

        //Default Constructor
        public Facility()
        { }

        //Constructor
        public Facility(HierarchicalDesignator _location)
        {
            location = _location;
        }

        //Set
        public void set(HierarchicalDesignator _location)
        {
            // Same effect as the Location setter and the one-argument constructor; any value,
            // including null, is accepted as is.
            location = _location;
        }

        #endregion

        #region Verify / Completeness

        /// <summary>
        /// Requires location to be non-null, since location.verify() is called directly. The result
        /// is copied into complete, so that field reflects the last verify call, not later changes
        /// to location.
        /// </summary>
        public override bool verify()
        {
            bool locationValid = location.verify();
            if (!locationValid)
            {
                complete = false;
                return false;
            }
            else
            {
                complete = true;
                return true;
            }
        }

        #endregion

        #region GUI

        /// <summary>
        /// The complete argument drives only the label and is taken as given rather than read from
        /// facility, so callers pass in a verify result. Either control may be null, and that half
        /// of the update is then skipped.
        /// </summary>
        public static void SetStatusLabel(bool complete, Facility facility, System.Windows.Forms.Label statusLbl, Control valueCtrl)
        {
            if (statusLbl != null)
            {
                if (complete)
                {
                    statusLbl.Text = "Set";
                    statusLbl.ForeColor = System.Drawing.Color.Green;
                }
                else
                {
                    statusLbl.Text = "Not Set";
                    statusLbl.ForeColor = System.Drawing.Color.Red;
                }
            }
            if (valueCtrl != null)
            {
                StringBuilder sb = new StringBuilder();

                // A null facility, or one without a location, shows "None" instead of an empty
                // string.
                if (facility != null && facility.location != null)
                {
                    List<String> components = new List<string>();
                    // Namespace id, universal id and id type go to fixed indexes 0, 1 and 2 and
                    // are handed to getStrFromList with "^" as the separator, so the shown text
                    // keeps that order.
                    ValneVo.setStrValueAtIndex(ref components, facility.Location.NamespaceId, 0);
                    ValneVo.setStrValueAtIndex(ref components, facility.Location.UniversalId, 1);
                    ValneVo.setStrValueAtIndex(ref components, facility.Location.UniversalIdType, 2);
                    sb.Append(NORMETOString.getStrFromList<string>(components, "^", false, false, null));
                }
                else
                {
                    sb.Append("None");
                }
                valueCtrl.Text = sb.ToString();
            }
        }

        #endregion
    }

    [Serializable]
    public class Identification : Record
    {
        #region Declarations

        /// <summary>
        /// The trailing tags name the component each field stands for; there is no EI_3 field.
        /// </summary>
        string idNumber;            //EI_1
        HierarchicalDesignator assigningAuthority;  //EI_2
        string idTypeCode;          //EI_4

        #endregion

        #region Get / Set

        public string IdNumber
        {
            get { return idNumber; }
            set { idNumber = value; }
        }

        public HierarchicalDesignator AssigningAuthority
        {
            get { return assigningAuthority; }
            set { assigningAuthority = value; }
        }

        public string IdTypeCode
        {
            get { return idTypeCode; }
            set { idTypeCode = value; }
        }

        #endregion

        #region Defaults

        //Default Constructor
        public Identification()
        { }

        //Constructor
        public Identification(string idNumber, HierarchicalDesignator assigningAuthority, string idTypeCode)
        {
            this.idNumber = idNumber;
            this.assigningAuthority = assigningAuthority;
            this.idTypeCode = idTypeCode;
        }

        #endregion
    }

    [Serializable]
    public class ContactInfo : Record
    {
        #region Declarations

        /// <summary>
        /// Email is the only field here without a component tag; the constructor copies all five
        /// arguments in order.
        /// </summary>
        string phoneNumberType;     //XTN_2
        string primCommDevice;      //XTN_3
        string areaCode;            //XTN_6
        string localPhoneNumber;    //XTN_7
        string email;

        #endregion

        #region Get / Set

        public string PhoneNumberType
        {
            get { return phoneNumberType; }
            set { phoneNumberType = value; }
        }

        public string PrimCommDevice
        {
            get { return primCommDevice; }
            set { primCommDevice = value; }
        }

        public string AreaCode
        {
            get { return areaCode; }
            set { areaCode = value; }
        }

        public string LocalPhoneNumber
        {
            get { return localPhoneNumber; }
            set { localPhoneNumber = value; }
        }

        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        #endregion

        #region Defaults

        //Default Constructor
        public ContactInfo()
        { }

        //Constructor
        public ContactInfo(string phoneNumberType, string primCommDevice, string areaCode,
            string localPhoneNumber, string email)
        {
            this.phoneNumberType = phoneNumberType;
            this.primCommDevice = primCommDevice;
            this.areaCode = areaCode;
            this.localPhoneNumber = localPhoneNumber;
            
            this.email = email;
        }

        #endregion
    }

    #endregion

    #endregion
}
