/*
 * Lab search results: a count as received and a list of labs with id, name, city and state code.
 * This code does not tie count to labs.Count.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace NORMETO.VSP
{
    // INTEGRATION : API.val.Domain.SearchLabResult
    public class VSP_Labs : VSP_Object
    {
        public int count;
        public List<VSP_Claim_Lab> labs;
    }

    // INTEGRATION : API.eclaim.Domain.Lab
    public class VSP_Claim_Lab
    {
        public string labId;
        public string labName;
        public string labPhysicalAddressCity;
        public string labPhysicalAddressStateCode;
    }
}
