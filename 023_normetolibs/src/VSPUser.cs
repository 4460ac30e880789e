/*
 * Wraps an office record and a useCompanyID flag. When given a non-empty office phone, the
 * constructor calls the access-token request and then looks up the office by that phone.
 */
using System;
namespace normeto.libs
{
    public class VSPUser
    {
        private NORMETO.VSP.VSP_Office office;
        public bool useCompanyID;
        public NORMETO.VSP.VSP_Office Office { get => office; set => office = value; }
        /// <summary>
        /// An empty phone skips both calls, so Office stays null and useCompanyID is true.
        /// </summary>
        public VSPUser() :this("", true) { }
        public VSPUser(string _officePhone, bool useCompanyID)
        {
            if (!String.IsNullOrEmpty(_officePhone))
            {
                NORMETO.VSP.VSPConnection.getAccessToken(_officePhone, null);
                office = NORMETO.VSP.NORMETOWebRequest.getOffice(_officePhone, null);
            }
            this.useCompanyID = useCompanyID; 
        }
        /// <summary>
        /// Goes through the parameterless constructor so no lookup runs; office and useCompanyID
        /// are then assigned from this instance.
        /// </summary>
        public VSPUser Clone()
        {
            return new VSPUser()
            {
                office = office,
                useCompanyID = useCompanyID,
            };
        }
        public override string ToString()
        {
            return "VSPUser:(officePhone=\"" + (this.office != null ? this.office.serviceLocation.phoneNumber : "Office is NULL") + "\", useCompanyID=\"" + this.useCompanyID.ToString() + ")";
        }
    }
}
