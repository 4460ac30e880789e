/*
 * Patient on a service request, together with the rule for matching it to an eligibility
 * membership.
 */
using System;
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace NORMETO.VSP
{
    // INTEGRATION : API.eclaim.Domain.ServiceRequest.Patient
    //               API.eclaim.Domain.Patient
    public class VSP_Patient
    {
        public string clientId;
        public string divisionId;
        public string consumerId;
        public string subscriberConsumerId;

        public VSP_Name name;
        public string dateOfBirth;
        public VSP_Name subscriberName;
        public VSP_Address subscriberMailingAddress;
        public string relationToSubscriber;

        /// <summary>
        /// Calling this can change the patient: for a "Member" relation with a null consumerId,
        /// consumerId is filled from subscriberConsumerId before comparing, and it stays set
        /// afterwards. A match is found first by consumerId, otherwise by name plus identical
        /// date-of-birth strings, so the same birth date written in two formats does not match.
        /// </summary>
        public bool Equals(VSP_Membership pat)
        {
            // Member?
            if (relationToSubscriber.ToUpper().Equals("MEMBER", StringComparison.InvariantCultureIgnoreCase)
                && consumerId == null)
                consumerId = subscriberConsumerId;

            // Can't compare empty or null
            if (pat == null)
                return false;

            // ConsumerIDs known
            if (!string.IsNullOrEmpty(pat.consumerId) && !string.IsNullOrEmpty(consumerId)
                && pat.consumerId.Equals(consumerId))
            {
                return true;
            }

            // Compare person name; in this case dob is required and must match
            if (name != null && pat.name != null 
                && name.Equals(pat.name)
                && !string.IsNullOrEmpty(dateOfBirth) 
                && !string.IsNullOrEmpty(pat.dateOfBirth)
                && dateOfBirth.Equals(pat.dateOfBirth))
                return true;

            return false;
        }


    } // end VSP_Patient
} // end namespace
