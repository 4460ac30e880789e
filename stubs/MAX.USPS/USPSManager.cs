// Stand-in for the MAX.USPS library: the USPS Web Tools address calls (Verify, CityStateLookup) that
// the code makes, sent as the Web Tools XML requests to Url (a test points Url at a local server).
using System;
using System.Net;
using System.Xml;

namespace MAX.USPS
{
    /// <summary>An address as the Web Tools return it (Address1 is the unit line, Address2 the street line).</summary>
    public class Address
    {
        public string FirmName = string.Empty;
        public string Contact = string.Empty;
        public string Address1 = string.Empty;
        public string Address2 = string.Empty;
        public string City = string.Empty;
        public string State = string.Empty;
        public string Zip = string.Empty;
        public string ZipPlus4 = string.Empty;
    }

    public class USPSManager
    {
        /// <summary>The Web Tools end point.</summary>
        public static string Url = "http://production.shippingapis.com/ShippingAPI.dll";

        private readonly string userId;

        public USPSManager(string userId)
        {
            this.userId = userId;
        }

        public Address ValidateAddress(Address address)
        {
            XmlDocument req = new XmlDocument();
            XmlElement root = req.CreateElement("AddressValidateRequest");
            root.SetAttribute("USERID", userId);
            req.AppendChild(root);
            XmlElement a = req.CreateElement("Address");
            a.SetAttribute("ID", "0");
            root.AppendChild(a);
            add(a, "FirmName", address.FirmName);
            add(a, "Address1", address.Address1);
            add(a, "Address2", address.Address2);
            add(a, "City", address.City);
            add(a, "State", address.State);
            add(a, "Zip5", address.Zip);
            add(a, "Zip4", address.ZipPlus4);
            XmlNode r = send("Verify", req, "AddressValidateResponse/Address");
            Address result = new Address();
            result.FirmName = text(r, "FirmName");
            result.Address1 = text(r, "Address1");
            result.Address2 = text(r, "Address2");
            result.City = text(r, "City");
            result.State = text(r, "State");
            result.Zip = text(r, "Zip5");
            result.ZipPlus4 = text(r, "Zip4");
            return result;
        }

        public Address GetCityState(string zip)
        {
            XmlDocument req = new XmlDocument();
            XmlElement root = req.CreateElement("CityStateLookupRequest");
            root.SetAttribute("USERID", userId);
            req.AppendChild(root);
            XmlElement z = req.CreateElement("ZipCode");
            z.SetAttribute("ID", "0");
            root.AppendChild(z);
            add(z, "Zip5", zip);
            XmlNode r = send("CityStateLookup", req, "CityStateLookupResponse/ZipCode");
            Address result = new Address();
            result.City = text(r, "City");
            result.State = text(r, "State");
            result.Zip = text(r, "Zip5");
            return result;
        }

        private static void add(XmlElement parent, string name, string value)
        {
            XmlElement e = parent.OwnerDocument.CreateElement(name);
            e.InnerText = value ?? string.Empty;
            parent.AppendChild(e);
        }

        private static string text(XmlNode node, string name)
        {
            XmlNode n = node.SelectSingleNode(name);
            return n == null ? string.Empty : n.InnerText;
        }

        /// <summary>Sends one request; a Web Tools error reply (Error/Description) is thrown.</summary>
        private static XmlNode send(string api, XmlDocument request, string resultPath)
        {
            string reply;
            using (WebClient wc = new WebClient())
                reply = wc.DownloadString(Url + "?API=" + api + "&XML=" + Uri.EscapeDataString(request.OuterXml));
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(reply);
            XmlNode error = doc.SelectSingleNode("//Error/Description");
            if (error != null) throw new Exception(error.InnerText.Trim());
            XmlNode result = doc.SelectSingleNode(resultPath);
            if (result == null) throw new Exception("USPS: unexpected reply");
            return result;
        }
    }
}
