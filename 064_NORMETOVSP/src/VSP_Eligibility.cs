/*
 * Holds eligibility and coverage data for members and their memberships, along with the date and
 * status checks run against it. A VSP_Member lists memberships, and the subscriber among them is
 * found by the relation "Member". VSP_Eligibility ties one membership to packages, each package to
 * eligible items, and each item to an optional date interval and patient responsibility. Dates are
 * strings that are parsed with DateTime.TryParse only when a check needs them, so a value that
 * fails to parse counts as not valid or not included. VSP_Eligibility_Wrapper stamps a result with
 * the day it was taken so that it can later be judged stale.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace NORMETO.VSP
{
    // INTEGRATION : API.api.Domain.Verification.MemberResponse.Member
    //             : API.api.Domain.Verification.VerificationResponse.Members
    public class VSP_Member : VSP_Object
    {
        public string clientId;
        public string clientName;
        public string divisionId;
        public string memberCoverageCode;
        public string policyEffectiveDate;
        public string policyTermDate;
        public string classId;
        public VSP_Membership[] memberships;

        /// <summary>
        /// Returns the first membership whose relation is "Member", ignoring case. If none matches,
        /// it throws ApplicationException rather than returning null.
        /// </summary>
        public VSP_Membership getSubscriber()
        {
            foreach (VSP_Membership mem in this.memberships)
                if ("Member"
                    .Equals(mem.relationToSubscriber, StringComparison.InvariantCultureIgnoreCase))
                    return mem;

            throw new ApplicationException("No Subscriber Found");
        }

        /// <summary>
        /// Returns the bare effective date when there is no term date. Otherwise it returns the
        /// term date prefixed with "Terminates ", and the effective date is not shown.
        /// </summary>
        public string getEffectiveDateText()
        {
            if (string.IsNullOrEmpty(policyTermDate))
                return policyEffectiveDate;

            return "Terminates " + policyTermDate;
        }

        /// <summary>
        /// A policy is valid on d when its effective date parses and is not after d, and its term
        /// date is either empty or parses to a time strictly after d. For example, a policy that
        /// took effect a month before d and terminates on d itself is not valid, because the term
        /// date must be later than d.
        /// </summary>
        public bool isValid(DateTime d)
        {
            DateTime dt = DateTime.MinValue;

            if (!DateTime.TryParse(policyEffectiveDate, out dt))
                return false;
            if (dt > d)
                return false;

            if (string.IsNullOrEmpty(policyTermDate))
                return true;

            // Reuses dt. A term date that does not parse ends in false.
            if (DateTime.TryParse(policyTermDate, out dt) && dt > d)
                return true;

            return false;
        }
    } // end VSP_Member

    // INTEGRATION : API.api.Domain.Verification.MemberResponse.Membership
    //             : API.api.Domain.Verification.VerificationResponse.Members.Membership
    public class VSP_Membership
    {
        public string consumerId;
        public VSP_Name name;
        public VSP_Address[] addresses;
        public VSP_Phone[] phones;
        public string status;
        public string relationToSubscriber;
        public string dateOfBirth;
        public string gender;
        public string expandedId;
        public VSP_MemberPolicyKey memberPolicyKey;

        /// <summary>
        /// Any relation other than "Member", including an unknown value, makes the membership a
        /// dependent.
        /// </summary>
        public bool isSubscriber()
        {
            return relationToSubscriber.Equals("Member",
                StringComparison.InvariantCultureIgnoreCase);
        }

        public bool isDependent()
        {
            return !isSubscriber();
        }

        public bool isDependentType(string dependentType)
        {
            return relationToSubscriber.Equals(dependentType,
                StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Matches on consumerId alone, using an ordinal comparison. This is an overload, not an
        /// override of object.Equals, so collections that use default equality do not call it.
        /// </summary>
        public bool Equals(VSP_Membership obj)
        {
            return this.consumerId.Equals(obj.consumerId);
        }
    } // end VSP_Membership

    // INTEGRATION : API.api.Domain.Verification.VerificationResponse.Members.Membership
    public class CNIVSP_Membership : VSP_Membership
    {
        /// <summary>
        /// Starts empty in the constructor; callers add the member records that cover this person.
        /// </summary>
        public List<VSP_Member> insurances;

        /// <summary>
        /// Copies each field from an existing membership. Reference-typed fields such as name,
        /// addresses and phones end up pointing at the same objects as in the source.
        /// </summary>
        public CNIVSP_Membership(VSP_Membership _mem)
        {
            this.consumerId = _mem.consumerId;
            this.name = _mem.name;
            this.addresses = _mem.addresses;
            this.phones = _mem.phones;
            this.status = _mem.status;
            this.relationToSubscriber = _mem.relationToSubscriber;
            this.dateOfBirth = _mem.dateOfBirth;
            this.gender = _mem.gender;
            this.expandedId = _mem.expandedId;
            this.memberPolicyKey = _mem.memberPolicyKey;
            this.insurances = new List<VSP_Member>();
        }
    } // end CNIVSP_Membership

    // INTEGRATION : API.api.Domain.Verification.MemberResponse.Membership.MemberPolicyKey
    //             : API.api.Domain.Verification.VerificationResponse.Members.Membership.MemberPolicyKey
    public class VSP_MemberPolicyKey
    {
        public string clientId;
        public string divisionId;
        public string subscriberConsumerId;
    } // end VSP_MemberPolicyKey

    // INTEGRATION : api/services/membership/member
    public class VSP_Eligibility : VSP_Object
    {
        public string clientId;
        public string divisionId;
        public string classId;
        public VSP_Name policyHolderName;
        public VSP_Membership membership;
        public VSP_Package[] packages;
        public string vspPlanSummaryReportHtml;

    }

    public class VSP_Eligibility_Wrapper : VSP_Eligibility
    {
        /// <summary>
        /// Set to today's date at construction; isRecent measures age from this value.
        /// </summary>
        public DateTime asOfDate;
        public int acctid;

        public VSP_Eligibility_Wrapper()
        {
            this.asOfDate = DateTime.Today;
            this.acctid = 0;
        }

        // Time before wrapper is considered expired
        public static int daysToExpire = 14;

        /// <summary>
        /// Stays true while asOfDate is later than today minus daysToExpire. With 14, a result from
        /// 13 days ago is recent and one from exactly 14 days ago is not. daysToExpire is static,
        /// so changing it affects every wrapper at once.
        /// </summary>
        public bool isRecent()
        {
            return (this.asOfDate >
                DateTime.Today.AddDays(-daysToExpire));
        }
    }

    // Date interval of an eligible item
    public class VSP_Interval
    {
        public string begin;
        public string end;

        /// <summary>
        /// Once both bounds parse, both are inclusive: begin &lt;= t &lt;= end. If either bound
        /// fails to parse, the result is false.
        /// </summary>
        public bool includes(DateTime t)
        {
            // Open interval includes everything
            if (string.IsNullOrEmpty(begin) || string.IsNullOrEmpty(end))
                return true;

            DateTime dt = DateTime.MinValue;
            // dt is reused for the end date after the begin check passes.
            if (DateTime.TryParse(begin, out dt) && dt <= t)
                if (DateTime.TryParse(end, out dt) && dt >= t)
                    return true;

            return false;
        }
    } // end VSP_Interval

    // INTEGRATION : API.api.Domain.Verification.MemberResponse.Member.Package.EligibleItem
    //             : API.api.Domain.Verification.VerificationResponse.Members.Package.EligibleItem
    public class VSP_EligibleItem
    {
        public string businessName;
        public string productCatalogKey;
        public VSP_Interval eligibilityInterval;
        public string status;
        public string statusDescription;
        public string nextAvailableDate;
        public VSP_PatientResp patientResponsibility;

        /// <summary>
        /// Checks against the current local time.
        /// </summary>
        public bool isAvailable()
        {
            return isAvailable(DateTime.Now);
        }

        /// <summary>
        /// An interval whose begin and end strings are identical, including both null, is skipped,
        /// and only the status decides. Otherwise d must fall inside the interval, and the status
        /// must also equal "AVAILABLE", ignoring case.
        /// </summary>
        public bool isAvailable(DateTime d)
        {
            // Check if we have a time boundry
            if (this.eligibilityInterval != null)
            {
                // If interval defined and dates differnet then check
                if (!string.Equals(this.eligibilityInterval.begin,
                    this.eligibilityInterval.end))
                {
                    // Exit if now is not in interval
                    if (!this.eligibilityInterval.includes(d))
                        return false;
                } // endregion
            } // end region
            return this.status.Equals("AVAILABLE",
                StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Falls back to object.ToString, which gives the type name, when no business name is set.
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(this.businessName))
                return base.ToString();
            return this.businessName;
        }

    } // end VSP_EligibleItem

    // INTEGRATION : API.api.Domain.Verification.MemberResponse.Member.Package
    //             : API.api.Domain.Verification.VerificationResponse.Members.Package
    public class VSP_Package
    {
        public string networkId;
        public string networkName;
        public string productPackageName;
        public string businessName;
        public bool primaryProduct;
        public VSP_EligibleItem[] eligibleItems;
        public string eligibilityExpirationDate;
        public Dictionary<string, string[]> lensEnhancementSummary;

        /// <summary>
        /// Uses the same fallback as the eligible item: the type name when businessName is null or
        /// empty.
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(this.businessName))
                return base.ToString();
            return this.businessName;
        }


    } // end VSP_Package

    // INTEGRATION : API.api.Domain.Verification.MemberResponse.Member.Package.EligibleItem.PatientResponsibility
    public class VSP_PatientResp
    {
        public string copayType;
        public string copayAppliesTo;
        /// <summary>
        /// The decimal amounts are 0 when they are not supplied.
        /// </summary>
        public decimal copayAmount;
        public string copayNextDueDate;
        public decimal allowance;
        public decimal allowanceRemaining;
    }

    // INTEGRATION : api.Domain.ServiceRequest.AppliedEligibility.AuthorizedItem
    public class VSP_AuthorizedItem
    {
        public string name;
        public string description;
        public string status;
        public string availability;
        public string nextAvailableDate;
    }

    // INTEGRATION : api.Domain.ServiceRequest.AppliedEligibility
    public class VSP_AppliedEligibility
    {
        public VSP_AuthorizedItem[] authorizedItems;
    }

    // INTEGRATION : api.Domain.ServiceRequest.Coverage
    public class VSP_Coverage
    {
        /// <summary>
        /// Allowances, copays and lens enhancements arrive as separate arrays, each entry carrying
        /// its own overridden flag and type.
        /// </summary>
        public Vsp_Coverage_Allowance[] allowanceSummary;
        public Vsp_Coverage_Copay[] copaySummary;
        public Vsp_Coverage_LensEnhancement[] lensEnhancementSummary;
        public string[] overrideTypes;
        public string uniqueProductId;
    }

    // INTEGRATION : api.Domain.ServiceRequest.Coverage.AllowanceSummary
    public class Vsp_Coverage_Allowance
    {
        public decimal amount;
        public string criteria;
        public string description;
        public bool overridden;
        public string type;
    }

    // INTEGRATION : api.Domain.ServiceRequest.Coverage.CopaySummary
    public class Vsp_Coverage_Copay
    {
        public decimal amount;
        public string criteria;
        public string description;
        public string nextDueDate;
        public bool overridden;
        public string type;
    }

    // INTEGRATION : api.Domain.ServiceRequest.Coverage.LensEnhancementSummary
    public class Vsp_Coverage_LensEnhancement
    {
        public string coverageDescription;
        public string criteria;
        public string description;
        public string levelOfCoverageType;
        public bool overridden;
        public string type;
    }
} // end namespace
