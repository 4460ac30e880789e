// Stand-in for ComponentSpace.SAML: the SAML 1.1 response, assertion and statement classes the code
// builds, written out as SAML 1.1 XML, and the enveloped XML signature of the response.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;

namespace ComponentSpace.SAML
{
    public static class SAML
    {
        public const string AssertionNamespace = "urn:oasis:names:tc:SAML:1.0:assertion";
        public const string ProtocolNamespace = "urn:oasis:names:tc:SAML:1.0:protocol";

        public static string ToBase64String(XmlElement element)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(element.OuterXml));
        }

        internal static string NewID()
        {
            return "_" + Guid.NewGuid().ToString("N");
        }

        internal static string Instant(DateTime time)
        {
            return time.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ");
        }
    }
}

namespace ComponentSpace.SAML.Assertions
{
    public class Conditions
    {
        public DateTime NotBefore;
        public DateTime NotOnOrAfter;

        public Conditions(TimeSpan validity)
        {
            NotBefore = DateTime.UtcNow;
            NotOnOrAfter = NotBefore + validity;
        }

        internal XmlElement ToXml(XmlDocument doc)
        {
            XmlElement e = doc.CreateElement("saml", "Conditions", SAML.AssertionNamespace);
            e.SetAttribute("NotBefore", SAML.Instant(NotBefore));
            e.SetAttribute("NotOnOrAfter", SAML.Instant(NotOnOrAfter));
            return e;
        }
    }

    public class NameIdentifier
    {
        public string NameQualifier, Format, Value;

        public NameIdentifier(string nameQualifier, string format, string value)
        {
            NameQualifier = nameQualifier; Format = format; Value = value;
        }
    }

    public class SubjectConfirmation
    {
        public string ConfirmationMethod;

        public SubjectConfirmation(string confirmationMethod)
        {
            ConfirmationMethod = confirmationMethod;
        }
    }

    public class Subject
    {
        public NameIdentifier NameIdentifier;
        public SubjectConfirmation SubjectConfirmation;

        public Subject(NameIdentifier nameIdentifier, SubjectConfirmation subjectConfirmation)
        {
            NameIdentifier = nameIdentifier; SubjectConfirmation = subjectConfirmation;
        }

        internal XmlElement ToXml(XmlDocument doc)
        {
            XmlElement e = doc.CreateElement("saml", "Subject", SAML.AssertionNamespace);
            if (NameIdentifier != null)
            {
                XmlElement n = doc.CreateElement("saml", "NameIdentifier", SAML.AssertionNamespace);
                if (NameIdentifier.NameQualifier != null) n.SetAttribute("NameQualifier", NameIdentifier.NameQualifier);
                if (NameIdentifier.Format != null) n.SetAttribute("Format", NameIdentifier.Format);
                n.InnerText = NameIdentifier.Value ?? "";
                e.AppendChild(n);
            }
            if (SubjectConfirmation != null)
            {
                XmlElement c = doc.CreateElement("saml", "SubjectConfirmation", SAML.AssertionNamespace);
                XmlElement m = doc.CreateElement("saml", "ConfirmationMethod", SAML.AssertionNamespace);
                m.InnerText = SubjectConfirmation.ConfirmationMethod ?? "";
                c.AppendChild(m);
                e.AppendChild(c);
            }
            return e;
        }
    }

    public abstract class Statement
    {
        public Subject Subject;

        internal abstract XmlElement ToXml(XmlDocument doc);
    }

    public class AuthenticationStatement : Statement
    {
        public string AuthenticationMethod;
        public DateTime AuthenticationInstant = DateTime.UtcNow;

        public AuthenticationStatement(string authenticationMethod)
        {
            AuthenticationMethod = authenticationMethod;
        }

        internal override XmlElement ToXml(XmlDocument doc)
        {
            XmlElement e = doc.CreateElement("saml", "AuthenticationStatement", SAML.AssertionNamespace);
            e.SetAttribute("AuthenticationMethod", AuthenticationMethod ?? "");
            e.SetAttribute("AuthenticationInstant", SAML.Instant(AuthenticationInstant));
            if (Subject != null) e.AppendChild(Subject.ToXml(doc));
            return e;
        }
    }

    public class AttributeValue
    {
        public string Value;

        public AttributeValue(string value)
        {
            Value = value;
        }
    }

    public class Attribute
    {
        public string AttributeName, AttributeNamespace;
        public List<AttributeValue> Values = new List<AttributeValue>();

        public Attribute(string name, string nameSpace)
        {
            AttributeName = name; AttributeNamespace = nameSpace;
        }

        public Attribute(string name, string nameSpace, string value) : this(name, nameSpace)
        {
            Values.Add(new AttributeValue(value));
        }
    }

    public class AttributeStatement : Statement
    {
        public List<Attribute> Attributes = new List<Attribute>();

        internal override XmlElement ToXml(XmlDocument doc)
        {
            XmlElement e = doc.CreateElement("saml", "AttributeStatement", SAML.AssertionNamespace);
            if (Subject != null) e.AppendChild(Subject.ToXml(doc));
            foreach (Attribute a in Attributes)
            {
                XmlElement ae = doc.CreateElement("saml", "Attribute", SAML.AssertionNamespace);
                ae.SetAttribute("AttributeName", a.AttributeName ?? "");
                ae.SetAttribute("AttributeNamespace", a.AttributeNamespace ?? "");
                foreach (AttributeValue v in a.Values)
                {
                    XmlElement ve = doc.CreateElement("saml", "AttributeValue", SAML.AssertionNamespace);
                    ve.InnerText = v.Value ?? "";
                    ae.AppendChild(ve);
                }
                e.AppendChild(ae);
            }
            return e;
        }
    }

    public class Assertion
    {
        public string AssertionID = SAML.NewID();
        public string Issuer;
        public DateTime IssueInstant = DateTime.UtcNow;
        public Conditions Conditions;
        public IList Statements = new ArrayList();

        public IList GetAuthenticationStatements()
        {
            ArrayList list = new ArrayList();
            foreach (object s in Statements)
                if (s is AuthenticationStatement) list.Add(s);
            return list;
        }

        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement e = doc.CreateElement("saml", "Assertion", SAML.AssertionNamespace);
            e.SetAttribute("MajorVersion", "1");
            e.SetAttribute("MinorVersion", "1");
            e.SetAttribute("AssertionID", AssertionID);
            e.SetAttribute("Issuer", Issuer ?? "");
            e.SetAttribute("IssueInstant", SAML.Instant(IssueInstant));
            if (Conditions != null) e.AppendChild(Conditions.ToXml(doc));
            foreach (Statement s in Statements) e.AppendChild(s.ToXml(doc));
            return e;
        }
    }
}

namespace ComponentSpace.SAML.Protocol
{
    using ComponentSpace.SAML.Assertions;

    public class Status
    {
        public string StatusCode;

        /// <summary>The status code's local name in the SAML protocol namespace ("Success").</summary>
        public Status(string statusCode)
        {
            StatusCode = statusCode;
        }
    }

    public class Response
    {
        public string ResponseID = SAML.NewID();
        public DateTime IssueInstant = DateTime.UtcNow;
        public Status Status;
        public List<Assertion> Assertions = new List<Assertion>();

        public XmlElement ToXml()
        {
            XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = true;
            XmlElement e = doc.CreateElement("samlp", "Response", SAML.ProtocolNamespace);
            e.SetAttribute("MajorVersion", "1");
            e.SetAttribute("MinorVersion", "1");
            e.SetAttribute("ResponseID", ResponseID);
            e.SetAttribute("IssueInstant", SAML.Instant(IssueInstant));
            doc.AppendChild(e);
            if (Status != null)
            {
                XmlElement s = doc.CreateElement("samlp", "Status", SAML.ProtocolNamespace);
                XmlElement c = doc.CreateElement("samlp", "StatusCode", SAML.ProtocolNamespace);
                c.SetAttribute("Value", "samlp:" + Status.StatusCode);
                s.AppendChild(c);
                e.AppendChild(s);
            }
            foreach (Assertion a in Assertions) e.AppendChild(a.ToXml(doc));
            return e;
        }
    }

    /// <summary>The enveloped XML signature of a response (RSA-SHA1, exclusive C14N, with the certificate).</summary>
    public static class ResponseSignature
    {
        /// <summary>SAML 1.1 names its ID attributes ResponseID / AssertionID.</summary>
        private class SamlSignedXml : SignedXml
        {
            public SamlSignedXml(XmlElement e) : base(e) { }

            public override XmlElement GetIdElement(XmlDocument document, string idValue)
            {
                XmlElement e = base.GetIdElement(document, idValue);
                if (e != null) return e;
                return document.SelectSingleNode("//*[@ResponseID='" + idValue + "' or @AssertionID='" + idValue + "']") as XmlElement;
            }
        }

        public static void Generate(XmlElement response, AsymmetricAlgorithm key, X509Certificate2 certificate)
        {
            SignedXml signed = new SamlSignedXml(response);
            signed.SigningKey = key;
            signed.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigExcC14NTransformUrl;
            Reference reference = new Reference("#" + response.GetAttribute("ResponseID"));
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            reference.AddTransform(new XmlDsigExcC14NTransform());
            signed.AddReference(reference);
            KeyInfo keyInfo = new KeyInfo();
            keyInfo.AddClause(new KeyInfoX509Data(certificate));
            signed.KeyInfo = keyInfo;
            signed.ComputeSignature();
            XmlElement signature = signed.GetXml();
            XmlNode status = response.FirstChild;
            response.InsertBefore(response.OwnerDocument.ImportNode(signature, true), status);
        }

        public static bool Verify(XmlElement response)
        {
            SignedXml signed = new SamlSignedXml(response);
            XmlNodeList list = response.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
            if (list.Count == 0) return false;
            signed.LoadXml((XmlElement)list[0]);
            return signed.CheckSignature();
        }
    }
}
