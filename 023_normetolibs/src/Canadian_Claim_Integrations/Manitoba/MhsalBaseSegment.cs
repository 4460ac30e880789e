using System;
using System.Linq;
using System.Windows.Forms;

namespace normeto.libs.Canadian_Claim_Integrations.Manitoba
{
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MhsalBaseSegment : normeto.libs.Canadian_Claim_Integrations.Ontario.OhipBaseSegment {

        private int providerEmpID;//this is the provider id for the responsible provider...only used for transactional records.  the xml output will pull the pinoptoid from the providerprefix column in employee table
        private bool isNonResident;//patient is non-resident
        private bool preAuth;//some pre-approval has been obtained for the claim
        private bool onCall;//doctor was on call
        private bool workComp;//if the patient was injured through work
        private string tot_PatAmt_Billed;//patient doesn't get billed in this setting.

        [System.Xml.Serialization.XmlElementAttribute("ServiceLocation")]
        public string serviceLocation;//removed datatype: options aren't constant...manitoba specific - see defaults below

        [System.Xml.Serialization.XmlElementAttribute("LocationOfService")]
        public string locationOfService;//removed datatype: options aren't constant...manitoba specific - see defaults below

        [System.Xml.Serialization.XmlElementAttribute("ServicePrefix")]
        public string servicePrefix;//removed datatype: options aren't constant...manitoba specific - see defaults below

        [System.Xml.Serialization.XmlElementAttribute("OptometricReasonCode")]
        public string optometricReasonCode;//removed datatype: options aren't constant...manitoba specific - see defaults below

        [System.Xml.Serialization.XmlElementAttribute("ThirdPartyLiability")]
        public string thirdPartyLiability;//removed datatype: options aren't constant...manitoba specific - see defaults below

        [System.Xml.Serialization.XmlElementAttribute("SpecialCircumstance")]
        public string specialCircumstance;

        //Manitoba specific value which needs abit of formatting
        public static string generateClaimNum(string ClaimNum)
        {
            int _ClaimNum = int.Parse(ClaimNum);//convert the string to integer

            //check if was a max claimnum before parsing...or if 0 (when is anyones guess)
            if (_ClaimNum >= 999999987 || _ClaimNum == 0)
                return "000000013";

            int[] intClaim = _ClaimNum.ToString().Select(c => Convert.ToInt32(c.ToString())).ToArray();//digits of claimnum
            int checkDigit = intClaim[intClaim.Length - 1];//check digit is the last digit of claim num
            int total = 0;//keep track of sum..both wht guide and example image are zero indexed
            for (int i = intClaim.Length - 1; i >= 1; i--)
            {
                total += (intClaim[i - 1] * primes[(intClaim.Length - 1) - i]);
            }

            if (total % 11 == checkDigit)
                return _ClaimNum.ToString("D9");
            else
                return generateClaimNum((_ClaimNum + 1).ToString());
        }
        private static int[] primes = new int[] { 3, 5, 7, 13, 17, 19, 23, 29 };

        //Manitoba specific value which needs abit of formatting
        public static void checkProviderNum(Object sender, EventArgs e)
        {
            TextBox box = (TextBox)sender;
            if (box.Text == "") return;//dont raise anything crying about empty if its not required
            if (!verifyProvNum(box.Text))
            {
                if (MessageBox.Show("Provider Number is invalid.  Would you like to change the number?", "Invalid PN", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    box.Focus();
                    box.SelectAll();
                }
            }
        }

        //Manitoba specific value which needs abit of formatting
        public static bool verifyProvNum(string value)
        {
            value = value.Replace("-", "").Replace(" ", "");
            if (value.Length > 5 || string.IsNullOrEmpty(value))
                return false;
            return true;
        }

        //Manitoba specific value which needs abit of formatting
        public static void checkPatRegNum(Object sender, EventArgs e)
        {
            TextBox box = (TextBox)sender;

            if (box == null || box.Text == "") return;//dont raise anything crying about empty if its not required

            if (!verifyPatRegNum(box.Text))
            {
                if (MessageBox.Show("Patient Registration Number is invalid.  Would you like to change the number?", "Invalid PReg.", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    box.Focus();
                    box.SelectAll();
                }
            }
        }

        //Manitoba specific value which needs abit of formatting
        public static bool verifyPatRegNum(string value)
        {
            value = value.Replace("-", "").Replace(" ", "");
            if ((value.Length != 6 && !string.IsNullOrEmpty(value)))
                return false;
            return true;
        }

        //Manitoba specific value which needs abit of formatting
        public static void checkPatHealthNum(Object sender, EventArgs e)
        {
            TextBox box = (TextBox)sender;

            if (box == null || box.Text == "") return;//dont raise anything crying about empty if its not required

            if (!verifyPatHealthNum(box.Text))
            {
                if (MessageBox.Show("Personal Health Number invalid.  Would you like to change the number?", "Invalid PHIN", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    box.Focus();
                    box.SelectAll();
                }
            }
        }

        //Manitoba specific value which needs abit of formatting
        public static bool verifyPatHealthNum(string value)
        {
            value = value.Replace("-", "").Replace(" ", "");
            if (!(value.Length == 9))
                return false;
            return true;
        }

        public int ProviderEmpID
        {
            get { return providerEmpID; }
            set { providerEmpID = value; }
        }


        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public String RegistrationNumber
        {
            get { return VersionCode; }
            set { VersionCode = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public String InternalInstanceNumber
        {
            get { return ChartNumber; }
            set { ChartNumber = value; }
        }

        public bool IsNonResident
        {
            get { return isNonResident; }
            set { isNonResident = value; }
        }

        public bool PreAuth
        {
            get { return preAuth; }
            set { preAuth = value; }
        }

        public string preAuthStr
        {
            get { if (PreAuth) return "P";  else return ""; }
        }

        public bool OnCall
        {
            get { return onCall; }
            set { onCall = value; }
        }
        public string onCallStr
        {
            get { if (OnCall) return "C"; else return ""; }
        }

        public bool WorkComp
        {
            get { return workComp; }
            set { workComp = value; }
        }

        public string workCompStr
        {
            get { if (WorkComp) return "W"; else return ""; }
        }

        public string Tot_PatAmt_Billed
        {
            get { return tot_PatAmt_Billed; }
            set { tot_PatAmt_Billed = value; }
        }

        public string FacilityNumber
        {
            get
            {
                if (string.IsNullOrEmpty(FacilityNum))
                    FacilityNum = "00000";
                return FacilityNum;
            }
            set { FacilityNum = value; }
        }
 
        //MHSAL Specific selection options...basic structure as dictionary
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public DefaultOption ServiceLocation
        {
            get { return SelectionDefaults.ServiceLocations.Where(d => d.Value == serviceLocation).DefaultIfEmpty(SelectionDefaults.ServiceLocations[0]).First(); }
            set { serviceLocation = value.Value; }
        }

        //MHSAL Specific selection options...basic structure as dictionary
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public DefaultOption LocationOfService
        {
            get { return SelectionDefaults.ProvinceLocations.Where(d => d.Value == locationOfService).DefaultIfEmpty(SelectionDefaults.ProvinceLocations[0]).First(); }
            set { locationOfService = value.Value; }
        }

        //MHSAl Specific selection options...basic structure as dictionary
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public DefaultOption ServicePrefix
        {
            get { if (string.IsNullOrEmpty(servicePrefix)) return SelectionDefaults.ServicePrefixes.FirstOrDefault(d => d.Value == "7");
            else  return SelectionDefaults.ServicePrefixes.FirstOrDefault(d => d.Value == servicePrefix); }
            set { servicePrefix = value.Value; }
        }

        //MHSAL Specific selection options...basic structure as dictionary
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public DefaultOption OptometricReasonCode
        {
            get { return SelectionDefaults.OptometricReasonCodes.Where(d => d.Value == optometricReasonCode).DefaultIfEmpty(SelectionDefaults.OptometricReasonCodes[0]).First(); }
            set { optometricReasonCode = value.Value; }
        }

        //MHSAL Specific selection options...basic structure as dictionary
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public DefaultOption ThirdPartyLiability
        {
            get { return SelectionDefaults.ThirdpartyLiabilities.Where(d => d.Value == thirdPartyLiability).DefaultIfEmpty(SelectionDefaults.ThirdpartyLiabilities[0]).First(); }
            set { thirdPartyLiability = value.Value; }
        }

        //MHSAL Specific selection options...basic structure as dictionary
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public DefaultOption SpecialCircumstance
        {
            get { return SelectionDefaults.SpecialCircumStances.Where(d => d.Value == specialCircumstance).DefaultIfEmpty(SelectionDefaults.SpecialCircumStances[0]).First(); }
            set { specialCircumstance = value.Value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string HospitalCode
        {
            get
            {
                if (string.IsNullOrEmpty(LocationCode))
                    LocationCode = "000";
                return LocationCode;
            }
            set { LocationCode = value; }
        }

        public string confidentialIndicStr
        {
            get { if (ConfidentialIndicator) return "C"; else return ""; }
        }
    }
}
