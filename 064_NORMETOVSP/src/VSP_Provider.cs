/*
 * Doctor record with an id, name parts, degree code and national provider id; it holds data only.
 */
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace NORMETO.VSP
{
    // INTEGRATION : API.eclaim.Domain.DoctorLocation
    //               API.eclaim.Domain.Doctor

    public class VSP_Provider
    {
        public string doctorId;
        public string firstName;
        public string middleName;
        public string lastName;
        public string degreeCode;
        public string nationalProviderId;

    } // end VSP_Provider
} // end namespace
