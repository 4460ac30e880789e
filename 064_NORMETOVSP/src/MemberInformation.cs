/*
 * Looks up member eligibility in two styles. The instance methods check required inputs in a fixed
 * order and return a Member holding one Error with a fixed code at the first gap. Otherwise they
 * send name/value pairs headed by an Rt request type, along with the requested field names,
 * through RequestMessage.getResponse, then parse the reply with Member. The static methods use
 * NORMETOWebRequest instead, throw ApplicationException on bad input, and return VSP_Member
 * objects that convert2PatientList can regroup by membership.
 */
using System;
using System.Collections.Generic;
using NORMETO.VSP.Interface;
using normeto.opti.utilities;

namespace NORMETO.VSP
{
	public class MemberInformation
	{
		public Member getMemberInformation(
			string groupId,
			string groupName,
			DateTime? memberDOB,
			string memberId,
			string officePhone,
			string officeId)
		{
			// memberId is checked before officePhone, so when both are blank only the member ID
			// error comes back; groupName is not checked, but it must not be null because it is
			// upper-cased below.
			if (string.IsNullOrEmpty(memberId))
			{
				Member m = new Member();
				m.Errors = new List<Error>();
				m.Errors.Add(new Error(
					"ralnedor100",
					"Member ID cannot be Blank."));

				return m;
			}
			else if (string.IsNullOrEmpty(officePhone))
			{
				Member m = new Member();
				m.Errors = new List<Error>();
				m.Errors.Add(new Error(
					"ralnedor101",
					"Missing Office Phone Number."));

				return m;
			}
			else
			{
				List<VSPNameValue> nvl = new List<VSPNameValue>();
				// Each |Name=? entry names a field wanted in the reply; these match the names
				// Member.parseCollection reads.
				string requestResponseFields = "|Gdti=?|Gid=?|Gnm=?|Mid=?|Mnm=?|" +
					"Mbd=?|Pnm=?|Pbd=?|Prd=?|Eld=?|Eid=?|Fid=?|Fnm=?";
				RequestMessage reqMsg = new RequestMessage();
				string strDOB = string.Empty;

				// A null birth date, or one getDateInVSP cannot convert, is sent as an empty Mbd
				// value rather than left out.
				if (memberDOB.HasValue)
				{
					if (Utils.getDateInVSP(memberDOB.Value).HasValue)
						strDOB = Utils.getDateInVSP(memberDOB.Value).Value.ToString();
				}

				nvl.Add(new VSPNameValue("Rt", "BDS-VAL-MBR"));
				nvl.Add(new VSPNameValue("Oid", officeId));    //Office id
				nvl.Add(new VSPNameValue("Oph", officePhone));  //Office phone number
				nvl.Add(new VSPNameValue("Gid", groupId));    //Group id
				nvl.Add(new VSPNameValue("Gnm", groupName.ToUpper())); //Group Name
				nvl.Add(new VSPNameValue("Mid", memberId));   //Member ID
				nvl.Add(new VSPNameValue("Mbd", strDOB));   //Member Date Of Birth

				List<VSPNameValue> response = reqMsg.getResponse(nvl, requestResponseFields);

				Member m = new Member(response);

				return m;
			}
		}

		public List<Member> getMemberInformationLast4(
			string last4,
			string groupId,
			string groupName,
			string lastName,
			string firstName,
			DateTime? memberDOB,
			string officePhone,
			string officeId)
		{
			// Checks run in the order last4, firstName, lastName, and a failure comes back as a
			// one-item list.
			if (string.IsNullOrEmpty(last4))
			{
				List<Member> lm = new List<Member>();
				Member m = new Member();
				m.Errors = new List<Error>();
				m.Errors.Add(new Error(
					"ralnedor102",
					"Last 4 SSN is a required field."));
				lm.Add(m);

				return lm;
			}
			else if (string.IsNullOrEmpty(firstName))
			{
				List<Member> lm = new List<Member>();
				Member m = new Member();
				m.Errors = new List<Error>();
				m.Errors.Add(new Error(
					"ralnedor103",
					"First Name is a required Field."));
				lm.Add(m);

				return lm;
			}
			else if (string.IsNullOrEmpty(lastName))
			{
				List<Member> lm = new List<Member>();
				Member m = new Member();
				m.Errors = new List<Error>();
				m.Errors.Add(new Error(
					"ralnedor104",
					"Last Name is a required Field."));
				lm.Add(m);

				return lm;
			}
			else
			{
				List<VSPNameValue> nvl = new List<VSPNameValue>();
				// MCNT and RCNT are requested here; getMemberList parses several members only when
				// the reply's last pair is named RCNT, and otherwise treats the reply as one
				// member.
				string requestResponseFields = "|MCNT=?|RCNT=?|Mid=?|Gid=?|Mnm=?|Mbd=?|Gnm=?|Ms=?|Gs=?|Eld=?|Eid=?|Fid=?|Fnm=?";
				RequestMessage reqMsg = new RequestMessage();
				string strDOB = string.Empty;

				if (memberDOB.HasValue)
				{
					int? date = Utils.getDateInVSP(memberDOB.Value);
					if (date.HasValue)
						strDOB = date.Value.ToString();
				}

				nvl.Add(new VSPNameValue("Rt", "MBR-ID-LAST4"));
				nvl.Add(new VSPNameValue("Oid", officeId));    //Office id
				nvl.Add(new VSPNameValue("Oph", officePhone));  //Office phone number
				nvl.Add(new VSPNameValue("Mid4", last4));   //Last 4 of Member ID
				nvl.Add(new VSPNameValue("Mlnm", lastName.ToUpper()));  //Last name
				nvl.Add(new VSPNameValue("Mfnm", firstName.ToUpper())); //first name
				nvl.Add(new VSPNameValue("Mbd", strDOB));   //Member's Date Of Birth

				List<VSPNameValue> response = reqMsg.getResponse(nvl, requestResponseFields);

				List<Member> ml = new Member().getMemberList(response);

				return ml;
			}
		}

		/// <summary>
		/// Finds the service request for the authorization number, then fetches the member by its
		/// patient's client, division and subscriber IDs; returns null when no request or patient
		/// is found.
		/// </summary>
		public static VSP_Member getVSP_Member(IForm form, string phoneID, string authnum)
		{
			VSP_ServiceRequest sr = NORMETOWebRequest.getVSPServiceRequest(form, phoneID, authnum, false, false, false, false);
			VSP_Member v = null;
			if (sr != null && sr.patient != null)
				v = NORMETOWebRequest.getVSPMember(
					form,
					phoneID,
					sr.patient.clientId,
					sr.patient.divisionId,
					sr.patient.subscriberConsumerId,
					sr.patient.subscriberConsumerId);
			return v;
		}

		public static List<VSP_Member> getVSP_Members
		(
        IForm form,
        String phoneID,
        String memberfirstName,
        String memberlastName,
        DateTime? memberDOB,
        String memberPolicyId = "",
        String last4 = "",
        Boolean includeDependents = false,
		    Boolean allowpopups = true
		)
		{
			// Unlike the instance methods, bad input throws ApplicationException here; the checks
			// are first name, then last name, then that a birth date or last4 is present.
			if (string.IsNullOrEmpty(memberfirstName))
			{
				throw new ApplicationException("First Name is a required Field.");
			}

			if (string.IsNullOrEmpty(memberlastName))
			{
				throw new ApplicationException("Last Name is a required Field.");
			}

			if (!memberDOB.HasValue && string.IsNullOrEmpty(last4))
			{
				throw new ApplicationException("Either 'Date of Birth' or 'Last 4 of Member Number' is required.");
			}

			// With no birth date, last4 must be set, so the default date string is always replaced
			// with empty below. When last4 is present it takes precedence: a DOB of 1980-03-05
			// with last4 1234 sends an empty date and 1234, and a notice pops up if allowpopups is
			// true.
			String strDOB = memberDOB.GetValueOrDefault().ToString("yyyy-MM-dd");
			if (!string.IsNullOrEmpty(last4))
			{
				strDOB = string.Empty;
		    if (allowpopups) Logger.MessageBoxShow("While contacting Eyefinity for subscriber information, we will ignore birthdate and use member last 4 when only 4 digits of  the memberID are found.", "Searching Eyefinity for patient membership");
			}
			VSP_Member[] members = NORMETOWebRequest.getVSPMembers(
				form,
                phoneID,
                memberfirstName,
                memberlastName,
				strDOB,
				"",
				last4,
			    "",
			    includeDependents,
				true);

		  // just return a list out of the array
      List<VSP_Member> memberslist = new List<VSP_Member>();
      foreach (VSP_Member mem in members) memberslist.Add(mem);

		  return memberslist;

		}

		/// <summary>
		/// Turns member-to-membership into membership-to-members: each membership of each member is
		/// matched against the entries built so far through CNIVSP_Membership.Equals, and the
		/// member joins the matching entry or a new one. A null or empty array, or a null first
		/// element, gives an empty list.
		/// </summary>
		public static List<CNIVSP_Membership> convert2PatientList(VSP_Member[] insuranceList)
		{
			List<CNIVSP_Membership> insurance = new List<CNIVSP_Membership>();
			if (insuranceList == null || insuranceList.Length < 1 || insuranceList[0] == null)
				return insurance;

			foreach (VSP_Member member in insuranceList)
			{
				foreach (VSP_Membership membership in member.memberships)
				{
					bool bFound = false;
					// The loop does not stop at the first match, so every entry whose Equals
					// returns true receives the member.
					foreach (CNIVSP_Membership pIns in insurance)
						if (pIns.Equals(membership))
						{
	            pIns.insurances.Add(member);
							bFound = true;
						}
					if (!bFound)
					{
	            CNIVSP_Membership vspPatient = new CNIVSP_Membership(membership);
						vspPatient.insurances.Add(member);
						insurance.Add(vspPatient);
					}
				}
			}
			return insurance;
		}

	}

}
