/*
 * XML serialization model for response documents in the services.elementexpress.com namespace,
 * read and written with System.Xml.Serialization through the element names given in each
 * attribute. Three root wrappers, for account creation, token report and record count replies,
 * each hold one shared Response element. A Response can carry Card, PaymentAccount and QueryData
 * branches, and QueryData nests Items and Results. Every leaf is a String, so codes, dates, times
 * and counts stay as text and a caller must parse them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace normeto.cc.worldpay.services
{
    /// <summary>
    /// Card details inside a Response; the expiration month and year are kept as separate strings,
    /// and only a masked form of the number is modeled.
    /// </summary>
    [XmlRoot(ElementName = "Card", Namespace = "https://services.elementexpress.com")]
    public class Card
    {
        [XmlElement(ElementName = "ExpirationMonth", Namespace = "https://services.elementexpress.com")]
        public String ExpirationMonth { get; set; }
        [XmlElement(ElementName = "ExpirationYear", Namespace = "https://services.elementexpress.com")]
        public String ExpirationYear { get; set; }
        [XmlElement(ElementName = "CardNumberMasked", Namespace = "https://services.elementexpress.com")]
        public String CardNumberMasked { get; set; }
    }

    /// <summary>
    /// Identifies a stored payment account by ID, reference number and brand, all as raw strings.
    /// </summary>
    [XmlRoot(ElementName = "PaymentAccount", Namespace = "https://services.elementexpress.com")]
    public class PaymentAccount
    {
        [XmlElement(ElementName = "PaymentAccountID", Namespace = "https://services.elementexpress.com")]
        public String PaymentAccountID { get; set; }
        [XmlElement(ElementName = "PaymentAccountReferenceNumber", Namespace = "https://services.elementexpress.com")]
        public String PaymentAccountReferenceNumber { get; set; }
        [XmlElement(ElementName = "PaymentBrand", Namespace = "https://services.elementexpress.com")]
        public String PaymentBrand { get; set; }
    }

    /// <summary>
    /// Body shared by all three root wrappers. XmlSerializer leaves any property null when its
    /// element is absent, so a reply without Card, PaymentAccount or QueryData yields nulls that
    /// callers must check before use.
    /// </summary>
    [XmlRoot(ElementName = "Response", Namespace = "https://services.elementexpress.com")]
    public class Response
    {
        [XmlElement(ElementName = "ExpressResponseCode", Namespace = "https://services.elementexpress.com")]
        public String ExpressResponseCode { get; set; }
        [XmlElement(ElementName = "ExpressResponseMessage", Namespace = "https://services.elementexpress.com")]
        public String ExpressResponseMessage { get; set; }
        [XmlElement(ElementName = "ExpressTransactionDate", Namespace = "https://services.elementexpress.com")]
        public String ExpressTransactionDate { get; set; }
        [XmlElement(ElementName = "ExpressTransactionTime", Namespace = "https://services.elementexpress.com")]
        public String ExpressTransactionTime { get; set; }
        [XmlElement(ElementName = "ExpressTransactionTimezone", Namespace = "https://services.elementexpress.com")]
        public String ExpressTransactionTimezone { get; set; }
        [XmlElement(ElementName = "ServicesID", Namespace = "https://services.elementexpress.com")]
        public String ServicesID { get; set; }
        /// <summary>
        /// Nested complex elements must use the same namespace as the parent, or the serializer
        /// will not match them and leaves them null.
        /// </summary>
        [XmlElement(ElementName = "Card", Namespace = "https://services.elementexpress.com")]
        public Card Card { get; set; }
        [XmlElement(ElementName = "PaymentAccount", Namespace = "https://services.elementexpress.com")]
        public PaymentAccount PaymentAccount { get; set; }
        [XmlElement(ElementName = "QueryData", Namespace = "https://services.elementexpress.com")]
        public QueryData QueryData { get; set; }
    }

    /// <summary>
    /// Root wrapper for the account-creation reply; its data is entirely inside Response.
    /// </summary>
    [XmlRoot(ElementName = "PaymentAccountCreateWithTransIDResponse", Namespace = "https://services.elementexpress.com")]
    public class PaymentAccountCreateWithTransIDResponse
    {
        [XmlElement(ElementName = "Response", Namespace = "https://services.elementexpress.com")]
        public Response Response { get; set; }
        /// <summary>
        /// Maps an attribute literally named xmlns onto a plain string property.
        /// </summary>
        [XmlAttribute(AttributeName = "xmlns")]
        public String Xmlns { get; set; }
    }

    /// <summary>
    /// Root wrapper with the same shape as the other two, differing only in the root element name
    /// the serializer expects.
    /// </summary>
    [XmlRoot(ElementName = "PaymentAccountQueryTokenReportResponse", Namespace = "https://services.elementexpress.com")]
    public class PaymentAccountQueryTokenReportResponse
    {
        [XmlElement(ElementName = "Response", Namespace = "https://services.elementexpress.com")]
        public Response Response { get; set; }
        [XmlAttribute(AttributeName = "xmlns")]
        public String Xmlns { get; set; }
    }

    /// <summary>
    /// Repeated entry under Items with two string children, T and R.
    /// </summary>
    [XmlRoot(ElementName = "I", Namespace = "https://services.elementexpress.com")]
    public class I
    {
        [XmlElement(ElementName = "T", Namespace = "https://services.elementexpress.com")]
        public String T { get; set; }
        [XmlElement(ElementName = "R", Namespace = "https://services.elementexpress.com")]
        public String R { get; set; }
    }

    [XmlRoot(ElementName = "Items", Namespace = "https://services.elementexpress.com")]
    public class Items
    {
        [XmlElement(ElementName = "I", Namespace = "https://services.elementexpress.com")]
        public List<I> I { get; set; }
    }

    /// <summary>
    /// Paging totals for a query, kept as text; converting them to numbers is up to the caller.
    /// </summary>
    [XmlRoot(ElementName = "Results", Namespace = "https://services.elementexpress.com")]
    public class Results
    {
        [XmlElement(ElementName = "RecordCount", Namespace = "https://services.elementexpress.com")]
        public String RecordCount { get; set; }
        [XmlElement(ElementName = "PageCount", Namespace = "https://services.elementexpress.com")]
        public String PageCount { get; set; }
    }

    /// <summary>
    /// Groups the item list and the paging totals that can come back inside a Response.
    /// </summary>
    [XmlRoot(ElementName = "QueryData", Namespace = "https://services.elementexpress.com")]
    public class QueryData
    {
        [XmlElement(ElementName = "Items", Namespace = "https://services.elementexpress.com")]
        public Items Items { get; set; }
        [XmlElement(ElementName = "Results", Namespace = "https://services.elementexpress.com")]
        public Results Results { get; set; }
    }

    /// <summary>
    /// Third root wrapper, again holding only a Response, so code that reads Response works the
    /// same for all three reply types.
    /// </summary>
    [XmlRoot(ElementName = "PaymentAccountQueryRecordCountResponse", Namespace = "https://services.elementexpress.com")]
    public class PaymentAccountQueryRecordCountResponse
    {
        [XmlElement(ElementName = "Response", Namespace = "https://services.elementexpress.com")]
        public Response Response { get; set; }
        [XmlAttribute(AttributeName = "xmlns")]
        public String Xmlns { get; set; }
    }
}
