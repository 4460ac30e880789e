/*
 * Phone record whose ToString joins its parts into one string.
 */
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace NORMETO.VSP
{
    // INTEGRATION : API.idProvider.Services.VerificationMedicalResponse 
    //                 API.idProvider.Models.ServiceLocationType
    //                 API.idProvider.Models.ClientInfoType

    public class VSP_Phone
    {
        public string phoneType;
        public string number;
        public string extension;
        public string prefix;
        public string countryCode;

        /// <summary>
        /// Only the type is followed by ":"; the other parts run together with no separators, and
        /// null parts add nothing. Type "HOME", country "1", prefix "555" and number "0100" give
        /// "HOME:15550100".
        /// </summary>
        public override string ToString()
        {
            return phoneType + ":" + countryCode + prefix + number + extension;
        }




    } // end VSP_Phone
} // end namespace
