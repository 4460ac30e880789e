/*
 * Office record pairing one service location with its doctors. The constructor sets nothing, so
 * both start null.
 */
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace NORMETO.VSP
{
    // INTEGRATION : API.eclaim.Domain.ServiceLocation
    //               API.eclaim.Domain.OfficeLocation
    //               API.eclaim.Domain.ServiceRequest.ServiceLocation
    //            
    public class VSP_Office : VSP_Object
    {
        public VSP_Location serviceLocation;
        public VSP_Provider[] doctors;

        public VSP_Office()
        {
            
        }



    } // end VSP_Office
} // end namespace
