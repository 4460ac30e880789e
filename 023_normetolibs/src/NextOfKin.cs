using System;
using System.Collections.Generic;

namespace normeto.libs
{
    /// <summary>
    /// Support for one next-of-kin entry from the AuthLog XML.
    /// </summary>
    public class NextOfKin
    {

        public Patient p;
        public string relationshipCode;

        public NextOfKin(Patient _p, string _relationshipCode)
        {
            this.p = _p;
            this.relationshipCode = _relationshipCode;
        }

        /// <summary>
        /// Only rows whose Kin column reads "true", in any case, become entries. A null table gives
        /// an empty array.
        /// </summary>
        public static NextOfKin[] getNextOfKin(string dataxml)
        {
            System.Data.DataTable authTable = AuthLog.getAuthDataTable(dataxml, true);
            List<NextOfKin> nok = new List<NextOfKin>();
            if (authTable != null)
            {
                for (int i = 0; i < authTable.Rows.Count; i++)
                    if (String.Equals(authTable.Rows[i]["Kin"].ToString().ToLower(), "true"))
                    {
                        Patient p = getPatientFromAuthTable(authTable.Rows[i]);
                        // The relationship code is taken as-is from the REL column.
                        nok.Add(new NextOfKin(p, authTable.Rows[i]["REL"].ToString()));
                    }
            }
            return nok.ToArray();
        }

        private static Patient getPatientFromAuthTable(System.Data.DataRow dr)
        {
            Patient p = new Patient();
            // these were previously 'AuthFirst' and 'AuthLast' but looks like maybe the Auth value has to/can be something else like authorized=yes
            // sides, the XML here has the core values. using First and Last here seems to work.
            try
            {
                p.patient_first_name = dr["First"].ToString();
                p.patient_middle_name = dr["Middle"].ToString();
                p.patient_last_name = dr["Last"].ToString();
                int acctid = 0;
                // A non-numeric AcctID gives 0.
                int.TryParse(dr["AcctID"].ToString(), out acctid);
                p.acctid = acctid;
                // Defaults to 'L'. Only the first character of NameType is used.
                p.nameType = 'L';
                if (dr["NameType"].ToString().Length > 0)
                    p.nameType = dr["NameType"].ToString()[0];
                // For example, Phone "555" and Phone2 "1234567" give "(555) 1234567". Empty
                // columns give "() ".
                p.patient_home_phone = "(" + dr["Phone"].ToString() + ") " + dr["Phone2"].ToString();
                p.setPatValue(Patient.pfields.Email_Address, dr["Email"].ToString());
                p.primaryCommDevice = dr["PhoneType"].ToString();
                p.phoneNumberType = dr["PhoneEType"].ToString();
                p.patient_address1 = dr["Address1"].ToString();
                p.patient_address2 = dr["Address2"].ToString();
                p.patient_city = dr["City"].ToString();
                p.patient_state = dr["State"].ToString();
                p.patient_zip = dr["Zip"].ToString();
                p.addressType = dr["AddressType"].ToString();  // if missing, it will be a string.Empty
            }
            catch (Exception e) { }
            return p;
        }
    }
}
