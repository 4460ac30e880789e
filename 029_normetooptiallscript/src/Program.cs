/*
 * Static helpers: bit-flag constants that name operations, a call that registers a user through
 * the eRxNowRegSrv web service, and two SAML helpers. addUser stands alone: it builds an XML
 * profile, sends it, and reduces the reply to a results object. The SAML helpers must be called in
 * order, CreateAssertion first, because CreateAttribute reads the authentication statement that
 * CreateAssertion adds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using normeto.opti.allscript.Properties;
using System.Security;
using System.Xml;

namespace normeto.opti.allscript
{
    static class Program
    {
        #region Operation Constants
        /// <summary>
        /// Each constant is a distinct power of two, so they can be combined with | and tested with
        /// &amp;: SITEGUID 1, USERGUID 16, USERNAME 32, PATIENTGUID 256, PATIENT_SNAPSHOT 65536,
        /// PATIENT_ELIG 131072, HL7_ADT 1048576, USER_REG 2097152.
        /// </summary>
        private const int OPERATION_SITEGUID = 0x1;
        private const int OPERATION_USERGUID = OPERATION_SITEGUID * 16;
        private const int OPERATION_USERNAME = OPERATION_USERGUID * 2;
        private const int OPERATION_PATIENTGUID = OPERATION_USERNAME * 8;
        private const int OPERATION_PATIENT_SNAPSHOT = OPERATION_PATIENTGUID * 256;
        private const int OPERATION_PATIENT_ELIG = OPERATION_PATIENT_SNAPSHOT * 2;
        private const int OPERATION_HL7_ADT = OPERATION_PATIENT_SNAPSHOT * 16;
        private const int OPERATION_USER_REG = OPERATION_HL7_ADT * 2;
        #endregion

#region add...
        /// <summary>
        /// Registers one user and returns a results object. On success, pass is true and text is
        /// the new user GUID; otherwise pass is false and text is the whole service reply.
        /// Exceptions from the web call, or from parsing a reply that is not well-formed XML, are
        /// not caught and reach the caller.
        /// </summary>
        private static results addUser(
            string lisc,
            string pid,
            string name,
            string title,
            string last,
            string first,
            string mi,
            string suffix,
            string email,
            string npi,
            string dea,
            string statelisc
            )
        {
            eRxNowRegSrv erxSvc = new eRxNowRegSrv();
            erxSvc.Url = "http://eprescriberegistrationint.allscripts.com/regws/erxnowregsrv.asmx";
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<user-profile>");
            // Each supplied value goes through SecurityElement.Escape, so characters such as < and
            // & in a name become entities and cannot break the XML. The elements left empty are
            // sent with no value.
            sb.AppendLine("<license-id>" + SecurityElement.Escape(lisc) + "</license-id>");
            sb.AppendLine("<partner-id>" + SecurityElement.Escape(pid) + "</partner-id>");
            sb.AppendLine("<user-name>" + SecurityElement.Escape(name) + "</user-name>");
            sb.AppendLine("<title>" + SecurityElement.Escape(title) + "</title>");
            sb.AppendLine("<last-name>" + SecurityElement.Escape(last) + "</last-name>");
            sb.AppendLine("<first-name>" + SecurityElement.Escape(first) + "</first-name>");
            sb.AppendLine("<mi>" + SecurityElement.Escape(mi) + "</mi>");
            sb.AppendLine("<suffix>" + SecurityElement.Escape(suffix) + "</suffix>");
            sb.AppendLine("<specialty-cd></specialty-cd>");
            sb.AppendLine("<email>" + SecurityElement.Escape(email) + "</email>");
            sb.AppendLine("<npi>" + SecurityElement.Escape(npi) + "</npi>");
            sb.AppendLine("<dea>" + SecurityElement.Escape(dea) + "</dea>");
            sb.AppendLine("<dea-expire-date></dea-expire-date>");
            sb.AppendLine("<state-license-number>" + SecurityElement.Escape(statelisc) + "</state-license-number>");
            sb.AppendLine("<issuing-state></issuing-state>");
            sb.AppendLine("<state-license-expire-date></state-license-expire-date>");
            sb.AppendLine("<dea-schedule-1></dea-schedule-1>");
            sb.AppendLine("<dea-schedule-2></dea-schedule-2>");
            sb.AppendLine("<dea-schedule-3></dea-schedule-3>");
            sb.AppendLine("<dea-schedule-4></dea-schedule-4>");
            sb.AppendLine("<dea-schedule-5></dea-schedule-5>");
            sb.AppendLine("<admin-rights></admin-rights>");
            sb.AppendLine("<provider-rights></provider-rights>");
            sb.AppendLine("<prescribe-on-behalf-rights></prescribe-on-behalf-rights>");
            sb.AppendLine("<physicianassistant></physicianassistant>");
            sb.AppendLine("<physicianassistantsupervised></physicianassistantsupervised>");
            sb.AppendLine("</user-profile>");
            string xmlResult = erxSvc.AddUser(sb.ToString());
            XmlDocument xDoc = new XmlDocument();
            xDoc.LoadXml(xmlResult);
            // Success is judged only by whether a user-guid element appears anywhere in the reply,
            // and the text of the first such element becomes the result.
            XmlNodeList xList = xDoc.GetElementsByTagName("user-guid");
            if (xList.Count == 0) return new results(false, xmlResult);
            return new results(true, xList[0].InnerText);
        }
        #endregion
        #region saml
        /// <summary>
        /// Builds a SAML assertion issued by srcSite whose subject is assertValue. The subject is
        /// identified with the qualifier "urn:" plus srcSite (srcSite "clinic" gives "urn:clinic"),
        /// uses password authentication and bearer confirmation, and has conditions built from a
        /// two-minute TimeSpan.
        /// </summary>
        private static ComponentSpace.SAML.Assertions.Assertion CreateAssertion(string srcSite, string assertValue)
        {
            const int assertionValidityPeriodMinutes = 2;
            ComponentSpace.SAML.Assertions.Assertion assertion = new ComponentSpace.SAML.Assertions.Assertion();

            // Create an assertion from the identity provider.
            assertion.Issuer = srcSite;

            // Create assertion conditions.
            assertion.Conditions = new ComponentSpace.SAML.Assertions.Conditions(new TimeSpan(0, assertionValidityPeriodMinutes, 0));

            // Create an authentication statement.
            ComponentSpace.SAML.Assertions.AuthenticationStatement authenticationStatement = new ComponentSpace.SAML.Assertions.AuthenticationStatement(
              "urn:oasis:names:tc:SAML:1.0:am:password");

            ComponentSpace.SAML.Assertions.NameIdentifier nameIdentifier = new ComponentSpace.SAML.Assertions.NameIdentifier("urn:" + srcSite, "urn:oasis:names:tc:SAML:1.1:nameid-format:unspecified", assertValue);
            ComponentSpace.SAML.Assertions.SubjectConfirmation subjectConfirmation = new ComponentSpace.SAML.Assertions.SubjectConfirmation("urn:oasis:names:tc:SAML:1.0:cm:bearer");
            authenticationStatement.Subject = new ComponentSpace.SAML.Assertions.Subject(nameIdentifier, subjectConfirmation);

            // Add the authentication statement to the assertion.
            assertion.Statements.Add(authenticationStatement);
            return assertion;
        }

        /// <summary>
        /// Appends a new attribute statement holding one attribute, built from attrDesc, the issuer
        /// as its second argument, and attrValue. Its subject is taken from the first
        /// authentication statement. Each call adds another statement, so three calls give three
        /// attribute statements. The assertion must already contain an authentication statement, or
        /// the index 0 lookup fails.
        /// </summary>
        private static void CreateAttribute(ref ComponentSpace.SAML.Assertions.Assertion assertion, string attrDesc, string attrValue)
        {
            // Find the authentication statement in the assertion.
            System.Collections.IList authenticationStatements = (System.Collections.IList)assertion.GetAuthenticationStatements();
            ComponentSpace.SAML.Assertions.AuthenticationStatement authenticationStatement = (ComponentSpace.SAML.Assertions.AuthenticationStatement)authenticationStatements[0];

            // Create an attribute statement.
            ComponentSpace.SAML.Assertions.AttributeStatement attributeStatement = new ComponentSpace.SAML.Assertions.AttributeStatement();
            attributeStatement.Subject = authenticationStatement.Subject;

            // Add the attribute to the attribute statement.
            attributeStatement.Attributes.Add(new ComponentSpace.SAML.Assertions.Attribute(
              attrDesc, assertion.Issuer, attrValue));

            // Add the attribute statement to the assertion.
            assertion.Statements.Add(attributeStatement);
        }
        #endregion
    }
}
