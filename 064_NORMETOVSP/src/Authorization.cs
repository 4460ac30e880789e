/*
 * Builds VSP name-value requests to create, read and delete an authorization, sends them through
 * RequestMessage and wraps the reply in an AuthorizeMember. Each method first checks its required
 * inputs and returns null, sending nothing, when one is null or empty. It then builds a list of
 * VSPNameValue entries, with Rt naming the request type. It also builds a template string listing
 * the reply fields wanted, each written as Name=? and separated by |. The list and template go to
 * RequestMessage.getResponse, and the returned list is parsed by the AuthorizeMember constructor.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Web;

namespace NORMETO.VSP
{
    public class Authorization
    {
        public Authorization()
        {
        }

        /// <summary>
        /// Requests a new authorization with Rt BDS-GEN-AUTH. It returns null if the benefit name,
        /// any member address part, member name, office phone, office id, patient name or relation
        /// is null or empty. memberId, groupId and serviceNames are not checked.
        /// </summary>
        public AuthorizeMember getAuthorization(String benefitName, String memberId, String memberAddress1, String memberCity, String memberState, String memberZip, String memberName, String officeId, String officePhone, DateTime patientDOB, String patientName, String patientRelation, String groupId, String serviceNames, DateTime backDate)
        {
           

            if (String.IsNullOrEmpty(benefitName))
            {
                return null;
            }
            else if (String.IsNullOrEmpty(memberAddress1))
            {
                return null;
            }
            else if (String.IsNullOrEmpty(memberCity))
            {
                return null;
            }
            else if (String.IsNullOrEmpty(memberState))
            {
                return null;
            }
            else if (String.IsNullOrEmpty(memberZip))
            {
                return null;
            }
            else if (String.IsNullOrEmpty(memberName))
            {
                return null;
            }
            else if (String.IsNullOrEmpty(officePhone))
            {
                return null;
            }
            else if (String.IsNullOrEmpty(officeId))
            {
                return null;
            }
            else if (patientDOB == DateTime.Today)
            {
                return null;
            }
            else if (String.IsNullOrEmpty(patientName))
            {
                return null;
            }
            else if (String.IsNullOrEmpty(patientRelation))
            {
                return null;
            }

            else if (String.IsNullOrEmpty(patientRelation))
            {
                return null;
            }
            else
            {
                        List<VSPNameValue> valuesSent = new List<VSPNameValue>();
                
                string values = "|Oid=?|Aid=?|Aefd=?|Aexd=?|Mid=?|Mnm=?|Pnm=?|Prd=?|Prc=?|Pbd=?|Gid=?|Gnm=?|Ginti=?|Gfc=?|Bnm=?|Abc=?|Pfrl=?|PLmpg=?|Gcob=?|Acpc=?|Gc=?|Acpp=?|PRhtml=?|PChtml=?|WVSShtml=?|PHhtml=?|OCid=?|OCnm=?|OCpsc=?|OCpmc=?|Appc=?|Agpc=?|Sgrid=?|SGnm=?|SGs=?|Snm=?|Ss=?|Sad=?|Sat=?|DEnm=?|DEa=?|DEd=?|Bflc=?|Bfla=?|MAnm=?|MAa=?|MAt=?|MAld=?|Eld=?|Eid=?|Fid=?|Fnm=?";

                RequestMessage request = new RequestMessage();

                string BackDateString = String.Empty;
                string PatientDOB = String.Empty;

                // DateTime.MaxValue marks "no backdate". With it, or when the conversion yields no
                // value, Aefd is left out of the request below.
                if (Utils.getDateInVSP(backDate).HasValue && backDate != DateTime.MaxValue)
                {
                   
                    BackDateString = Utils.getDateInVSP(backDate).Value.ToString();
                }

                // If the birth date cannot be converted, Pbd is still sent, as an empty string.
                if (Utils.getDateInVSP(patientDOB).HasValue)
                {
                    PatientDOB = Utils.getDateInVSP(patientDOB).Value.ToString();
                }

                String posStudent = "";
                // A relation of STUDENT, in any letter case, adds Psi=Y. Any other relation sends
                // no Psi entry.
                if (patientRelation.Equals("STUDENT",StringComparison.InvariantCultureIgnoreCase))
                    posStudent = "Y";

                valuesSent.Add(new VSPNameValue("Oid", officeId));
                valuesSent.Add(new VSPNameValue("Rt", "BDS-GEN-AUTH"));
                valuesSent.Add(new VSPNameValue("Mid", memberId));
                valuesSent.Add(new VSPNameValue("Oph", officePhone));
                // Member name, patient name and relation are sent upper-cased, while the address
                // fields go as given.
                valuesSent.Add(new VSPNameValue("Mnm", memberName.ToUpper()));
                valuesSent.Add(new VSPNameValue("Pnm", patientName.ToUpper()));
                valuesSent.Add(new VSPNameValue("Pbd", PatientDOB));
                valuesSent.Add(new VSPNameValue("Prd", patientRelation.ToUpper()));
                valuesSent.Add(new VSPNameValue("Mma1", memberAddress1));
                valuesSent.Add(new VSPNameValue("Mmac", memberCity));
                valuesSent.Add(new VSPNameValue("Mmas", memberState));
                valuesSent.Add(new VSPNameValue("Mmaz", memberZip));
                valuesSent.Add(new VSPNameValue("PAid", "0"));
                valuesSent.Add(new VSPNameValue("Bnm", benefitName));
                
                if (!string.IsNullOrEmpty(serviceNames))
                {
                    // Spaces are stripped before splitting, so "Exam, Contacts" sends two Snm
                    // entries, Exam and Contacts. A trailing comma adds one empty Snm.
                    string[] names = serviceNames.Replace(" ", "").Split(',');
                    foreach (string name in names)
                    {
                        valuesSent.Add(new VSPNameValue("Snm", name));
                    }
                }
                if (!String.IsNullOrEmpty(BackDateString))
                    valuesSent.Add(new VSPNameValue("Aefd", BackDateString)); //Authorization Backdate
                
                // Only an exactly empty groupId is skipped here.
                if (groupId != string.Empty)
                    valuesSent.Add(new VSPNameValue("Gid", groupId));

                if (posStudent != "")
                    valuesSent.Add(new VSPNameValue("Psi", posStudent));

                List<VSPNameValue> response = request.getResponse(valuesSent, values);

                AuthorizeMember authorize = new AuthorizeMember(response);
               
                return authorize;
            }
        }

        /// <summary>
        /// Looks up an existing authorization with Rt BDS-AUTH-INF. Only authorizationId and
        /// officeID are required, and officePhone is sent as given. The reply template matches the
        /// one for a new authorization, minus the leading Oid.
        /// </summary>
        public AuthorizeMember getExistingAuthorization(String authorizationId, string officePhone, string officeID)
        {
                       
            if (String.IsNullOrEmpty(authorizationId))
            {
                return null;
            }

            else if (String.IsNullOrEmpty(officeID))
            {
                return null;
            }
            else
            {
                        List<VSPNameValue> valuesSent = new List<VSPNameValue>();

                string values = "|Aid=?|Aefd=?|Aexd=?|Mid=?|Mnm=?|Pnm=?|Prd=?|Prc=?|Pbd=?|Gid=?|Gnm=?|Ginti=?|Gfc=?|Bnm=?|Abc=?|Pfrl=?|PLmpg=?|Gcob=?|Acpc=?|Gc=?|Acpp=?|PRhtml=?|PChtml=?|WVSShtml=?|PHhtml=?|OCid=?|OCnm=?|OCpsc=?|OCpmc=?|Appc=?|Agpc=?|Sgrid=?|SGnm=?|SGs=?|Snm=?|Ss=?|Sad=?|Sat=?|DEnm=?|DEa=?|DEd=?|Bflc=?|Bfla=?|MAnm=?|MAa=?|MAt=?|MAld=?|Eld=?|Eid=?|Fid=?|Fnm=?";


                RequestMessage request = new RequestMessage();

                valuesSent.Add(new VSPNameValue("Rt", "BDS-AUTH-INF"));
                valuesSent.Add(new VSPNameValue("Aid", authorizationId));
                
                valuesSent.Add(new VSPNameValue("Oph", officePhone));
                valuesSent.Add(new VSPNameValue("Oid", officeID));


                List<VSPNameValue> response =  request.getResponse(valuesSent, values);

                AuthorizeMember authorize = new AuthorizeMember(response);

                return authorize;
            }
        }
        /// <summary>
        /// Deletes an authorization with Rt BDS-GEN-DELT, and all three arguments are required. The
        /// template asks only for Aid, Msg and the error fields, so the returned object carries
        /// little besides AuthorizationIdentifier, Message and Errors.
        /// </summary>
        public AuthorizeMember deleteAuthorization(String authorizationId, string officePhone, string officeID)
        {
            if (String.IsNullOrEmpty(authorizationId))
            {
                return null;
            }
            else if (String.IsNullOrEmpty(officePhone))
            {
                return null;
            }
            else if (String.IsNullOrEmpty(officeID))
            {
                return null;
            }
            else
            {
                        List<VSPNameValue> valuesSent = new List<VSPNameValue>();

                string values = "|Aid=?|Msg=?|Eld=?|Eid=?|Fid=?|Fnm=?";

                RequestMessage request = new RequestMessage();

                valuesSent.Add(new VSPNameValue("Rt", "BDS-GEN-DELT"));
                valuesSent.Add(new VSPNameValue("Aid", authorizationId));
                
                valuesSent.Add(new VSPNameValue("Oph", officePhone));
                valuesSent.Add(new VSPNameValue("Oid", officeID));

                List<VSPNameValue> response = request.getResponse(valuesSent, values);

                AuthorizeMember authorize = new AuthorizeMember(response);

                return authorize;
            }
        }
    }
}
