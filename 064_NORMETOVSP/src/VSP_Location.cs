/*
 * Service location record: tax id, hash code and sequence identifiers, a name, separate
 * identifying, mailing and physical addresses, a phone and an office id. It holds data only.
 */
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace NORMETO.VSP
{
    // INTEGRATION : API.eclaim.Domain.ServiceLocation
    //               API.eclaim.Domain.OfficeLocation
    //               API.eclaim.Domain.ServiceRequest.ServiceLocation
    //            
    public class VSP_Location
    {
        public string providerTaxId;
        public string serviceLocationHashCode;
        public string serviceLocationSequence;
        public string name;

        public VSP_Address identifyingAddress;
        public VSP_Address mailingAddress;
        public VSP_Address physicalAddress;
        public string phoneNumber;
        public string officeId;
    } // end VSP_locations
} // end namespace
