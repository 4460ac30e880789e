/*
 * Checks a patient's benefit eligibility with the VSP service. checkEligibility validates its
 * required inputs and sends a BDS-VAL-PAT request of group, member, office and patient fields,
 * along with a tail naming the fields wanted back. MemberBenefit then parses the reply into
 * member, group, benefit and error data. checkEligibility_New instead reports a missing input as
 * an Error inside the returned MemberBenefit, and looks up the office, the member and that
 * member's eligibility through NORMETOWebRequest.
 */
using System;
using System.Collections.Generic;

using System.Web;

namespace NORMETO.VSP
{
    public class Eligibility
    {
        public Eligibility(){}

        /// <summary>
        /// A missing member id, office phone, patient name or relation, or a birth date equal to
        /// DateTime.MaxValue, returns null with no request sent. Group id, group name and office id
        /// are not checked, but groupName must still be non-null because it is upper-cased below.
        /// </summary>
        public MemberBenefit checkEligibility(string groupId, string groupName, string memberId, string officePhone, string officeId,
            DateTime patientBOD, string patientName, string patientRelation, string qualifyAsStudent)
        {
            if (string.IsNullOrEmpty(memberId)) return null;
            if (string.IsNullOrEmpty(officePhone)) return null;
            if (patientBOD == DateTime.MaxValue) return null;
            if (string.IsNullOrEmpty(patientName)) return null;
            if (string.IsNullOrEmpty(patientRelation)) return null;

            List<VSPNameValue> alNameValue = new List<VSPNameValue>();

            // Each wanted reply field is written as name=?. MemberBenefit's parser reads them back
            // by name and skips any name it has no case for, such as Abc.
            string qTail = "|Gdti=?" +  //tracking dependents
                            "|Gid=?" +   //groupid
                            "|Gnm=?" +   //groupName
                            "|Mid=?" +   //memberId
                            "|Mnm=?" +   //memberName
                            "|Pnm=?" +   //patientName
                            "|Pbd=?" +   //patientBOD
                            "|Prd=?" +   //patientRelation
                            "|Bnm=?" +   //Benefit
                            "|Abc=?" +
                            "|Snm=?" +   //ServiceName
                            "|Sad=?" +   //ServiceAvailableDate
                            "|Ss=?" +    //ServiceStatus
                            "|Sat=?" +   //ServiceAvailableText 
                            "|DEnm=?" +  //DeductibleName
                            "|DEa=?" +   //DeductibleAmount
                            "|DEd=?" +   //DeductibleDate
                            "|MAnm=?" +  //MaximumAllowableName
                            "|MAt=?" +   //MaximumAllowableType
                            "|MAa=?" +   //MaximumAllowableAmount
                            "|WVPShtml=?" +  //WellVisionPlanSummaryReport
                            "|Eld=?" +   //ErrorMessage
                            "|Eid=?" +   //ErrorCode
                            "|Fid=?" +   //FieldId
                            "|Fnm=?";    //FieldName
            RequestMessage rm = new RequestMessage();
            string pBOD = string.Empty;
            // getDateInVSP gives a nullable value. When it is null, the birth date field is sent
            // as an empty string.
            if (Utils.getDateInVSP(patientBOD) != null)
            {
                pBOD = Utils.getDateInVSP(patientBOD).Value.ToString();
            }

            alNameValue.Add(new VSPNameValue("Rt", "BDS-VAL-PAT"));
            alNameValue.Add(new VSPNameValue("Gid", groupId));
            // Group name, patient name and relation are sent upper-cased, so callers may pass them
            // in any case.
            alNameValue.Add(new VSPNameValue("Gnm", groupName.ToUpper()));
            alNameValue.Add(new VSPNameValue("Mid", memberId));
            alNameValue.Add(new VSPNameValue("Oid", officeId));
            alNameValue.Add(new VSPNameValue("Oph", officePhone));
            alNameValue.Add(new VSPNameValue("Pbd", pBOD));
            alNameValue.Add(new VSPNameValue("Pnm", patientName.ToUpper()));
            alNameValue.Add(new VSPNameValue("Prd", (patientRelation.ToUpper())));
            // Only an exact empty string leaves out the student field; a null qualifyAsStudent
            // still adds Psi with a null value.
            if (qualifyAsStudent != string.Empty) alNameValue.Add(new VSPNameValue("Psi", qualifyAsStudent));
            
            List<VSPNameValue> response = rm.getResponse(alNameValue, qTail);

            // The constructor parses the reply and stamps transactionDate with today's date.
            MemberBenefit mb = new MemberBenefit(response);

            return mb;

        }

        /// <summary>
        /// Checks inputs in a fixed order and stops at the first one that is missing. In that case
        /// the returned Errors list holds exactly one entry with the code vsp_missing_requirement
        /// and a message naming the field.
        /// </summary>
        public MemberBenefit checkEligibility_New(NORMETO.VSP.Interface.IForm form,string firstName, string lastName, string memberId, DateTime patientDOB, 
            string officePhone, string officeId)
        {
            MemberBenefit mb = new MemberBenefit();

            if (string.IsNullOrEmpty(memberId))
            {
                mb.Errors = new List<Error>();
                mb.Errors.Add(new Error("vsp_missing_requirement", "Member ID is a required Field."));
                return mb;
            }
            if (string.IsNullOrEmpty(officePhone))
            {
                
                 mb.Errors = new List<Error>();
                 mb.Errors.Add(new Error("vsp_missing_requirement", "Office Phone Number is a required Field."));
                 return mb;
            }
            if (patientDOB == DateTime.MaxValue)
            {
                mb.Errors = new List<Error>();
                mb.Errors.Add(new Error("vsp_missing_requirement", "Patient Date of Birth is a required Field."));
                return mb;
            }
            if (string.IsNullOrEmpty(firstName))
            {
                mb.Errors = new List<Error>();
                mb.Errors.Add(new Error("vsp_missing_requirement", "Patient First Name is a required Field."));
                return mb;
            }
            if (string.IsNullOrEmpty(lastName))
            {
                mb.Errors = new List<Error>();
                mb.Errors.Add(new Error("vsp_missing_requirement", "Patient Last Name is a required Field."));
                return mb;
            }

            VSP_Office office = NORMETOWebRequest.getOffice(officePhone,form);
            VSP_Location pro = office.serviceLocation;
            // The birth date goes to the member search as month, day and four-digit year with no
            // separators, so 3 January 1980 becomes "01031980".
            VSP_Member[] members = NORMETOWebRequest.getVSPMembers(form, firstName, lastName, patientDOB.ToString("MMddyyyy"), memberId, "", "", "", false, true);
           
            if( members.Length != 0 )
            {
                // Eligibility is looked up only for the subscriber of the first matching member.
                VSP_Eligibility eli = NORMETOWebRequest.getVSPEligibility(form, officePhone, members[0].getSubscriber());

                
            }
            return mb;
        
        }

        private MemberBenefit convertEligibilityObj(VSP_Eligibility vsp_eligibility)
        {
            MemberBenefit mb = new MemberBenefit();
            mb.transactionDate = DateTime.Today;
            mb.MemberID = vsp_eligibility.membership.consumerId;
            mb.MemberName = vsp_eligibility.membership.name.firstName + " " + vsp_eligibility.membership.name.lastName;
            mb.Patients = null;
            foreach (VSP_Package package in vsp_eligibility.packages)
            {
                Benefit benefit = new Benefit();
                benefit.BenefitName = package.businessName;
                benefit.Services = new List<Service>();
                foreach (VSP_EligibleItem eligibleItem in package.eligibleItems)
                {
                    Service service = new Service();
                    service.Name = eligibleItem.businessName;
                    service.ServiceAvailableDate = new DateTime?((System.DateTime.Parse(eligibleItem.eligibilityInterval.begin )));
                    service.ServiceStatus = eligibleItem.status;
                }
            }
            return mb;
        }

    }
}
