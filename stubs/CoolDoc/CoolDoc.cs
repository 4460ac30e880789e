// Stand-in for the CoolDoc service client: the employee's CoolDoc record as the program stores it (JSON in the third-party table).
using Newtonsoft.Json;

namespace normeto.opti.cooldoc
{
    public class CoolDoc
    {
        public static T fromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }

        public string id;
        public string email;
        public string password;
        public Ref @ref;
        public Role role;
        public AboutMe aboutMe;
        public ContactInfo contactInfo;
        public DoctorInfo doctorInfo;

        /// <summary>The service is not reachable here: no doctor is registered.</summary>
        public static CoolDoc registerDoc(CoolDoc cd)
        {
            return null;
        }

        /// <summary>The service's web log-in is not reachable here: nothing opens.</summary>
        public static void loadBrowser(CoolDoc cd)
        {
        }

        /// <summary>The service is not reachable here: no patient is sent.</summary>
        public static bool sendPatient(CoolDoc cd, string firstName, string lastName, string email, System.DateTime? birthday, char sex,
            string address, string city, string state, string zip, string country, string phone)
        {
            return false;
        }
    }

    public class Ref { public string usrNm; public string usrpwd; }
    public class Role { public string id; public string name; }
    public class AboutMe { public string firstName; public string lastName; public string address; public string city; public string state; public string pincode; public string gender; public string country; }
    public class ContactInfo { public string email; public string phone; }
    public class DoctorInfo { public string profession; public string availabilityTimeZone; }
}
