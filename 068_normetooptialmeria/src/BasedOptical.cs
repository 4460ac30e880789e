/*
 * These classes map a b2bOptic XML order onto plain objects for XmlSerializer. B2bOptic holds a
 * Header and an Items element. The Header carries order ids, a time stamp, parties, software and
 * catalog data. Items holds one Item, whose Pair holds the lenses and the frame. Each property's
 * attribute binds it to a child element, an XML attribute or the element's own text by name. When
 * reading, an element or attribute that is absent leaves the property at its default (null, 0 or
 * false). Text that cannot be parsed into a property's int, decimal, double, bool or DateTime type
 * makes the whole deserialization throw.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
namespace normeto.opti.almeria
{
    [XmlRoot(ElementName = "dateTime")]
    public class DateTimeObj
    {

        [XmlAttribute(AttributeName = "step")]
        public string Step { get; set; }

        /// <summary>
        /// The element text is read and written in xs:dateTime form, so text such as a local date
        /// without a time part will not parse.
        /// </summary>
        [XmlText]
        public DateTime Text { get; set; }
    }

    [XmlRoot(ElementName = "timeStamps")]
    public class TimeStamps
    {

        /// <summary>
        /// This is a single object rather than a list, so the class holds one dateTime element
        /// under timeStamps.
        /// </summary>
        [XmlElement(ElementName = "dateTime")]
        public DateTimeObj DateTime { get; set; }
    }

    [XmlRoot(ElementName = "orderParties")]
    public class OrderParties
    {

        [XmlElement(ElementName = "id")]
        public string Id { get; set; }

        [XmlAttribute(AttributeName = "role")]
        public string Role { get; set; }

        /// <summary>
        /// Text takes the element's loose text outside the id child, in the same way as Coating's
        /// text beside its commercialCode.
        /// </summary>
        [XmlText]
        public string Text { get; set; }
    }

    [XmlRoot(ElementName = "software")]
    public class Software
    {

        [XmlElement(ElementName = "name")]
        public string Name { get; set; }

        [XmlElement(ElementName = "version")]
        public string Version { get; set; }

        [XmlAttribute(AttributeName = "typeOf")]
        public string TypeOf { get; set; }

        [XmlText]
        public string Text { get; set; }
    }

    [XmlRoot(ElementName = "productCatalog")]
    public class ProductCatalog
    {

        [XmlElement(ElementName = "name")]
        public string Name { get; set; }

        [XmlElement(ElementName = "release")]
        public string Release { get; set; }
    }

    [XmlRoot(ElementName = "header")]
    public class Header
    {

        /// <summary>
        /// This property is an int, so customersOrderId must be whole-number text. The distributor
        /// and portal ids are strings and accept any text.
        /// </summary>
        [XmlElement(ElementName = "customersOrderId")]
        public int CustomersOrderId { get; set; }

        [XmlElement(ElementName = "distributorsOrderId")]
        public string DistributorsOrderId { get; set; }

        [XmlElement(ElementName = "timeStamps")]
        public TimeStamps TimeStamps { get; set; }

        [XmlElement(ElementName = "orderParties")]
        public OrderParties OrderParties { get; set; }

        [XmlElement(ElementName = "software")]
        public Software Software { get; set; }

        [XmlElement(ElementName = "productCatalog")]
        public ProductCatalog ProductCatalog { get; set; }

        [XmlElement(ElementName = "portalOrderId")]
        public string PortalOrderId { get; set; }

        /// <summary>
        /// msgType and msgState are kept as raw strings, and no class here checks their values.
        /// </summary>
        [XmlAttribute(AttributeName = "msgType")]
        public string MsgType { get; set; }

        [XmlAttribute(AttributeName = "msgState")]
        public string MsgState { get; set; }

        [XmlText]
        public string Text { get; set; }
    }

    [XmlRoot(ElementName = "cylinder")]
    public class Cylinder
    {

        /// <summary>
        /// Decimal holds dioptre steps such as -1.25 exactly in base ten. Sphere is also decimal,
        /// while Addition in RxData is a double.
        /// </summary>
        [XmlElement(ElementName = "power")]
        public decimal Power { get; set; }

        /// <summary>
        /// Nothing here limits the axis to a range; any integer text is accepted.
        /// </summary>
        [XmlElement(ElementName = "axis")]
        public int Axis { get; set; }
    }

    [XmlRoot(ElementName = "rxData")]
    public class RxData
    {

        [XmlElement(ElementName = "sphere")]
        public decimal Sphere { get; set; }

        [XmlElement(ElementName = "cylinder")]
        public Cylinder Cylinder { get; set; }

        /// <summary>
        /// Unlike sphere and cylinder power, addition is a double, so code that combines it with
        /// those decimal fields needs a conversion.
        /// </summary>
        [XmlElement(ElementName = "addition")]
        public double Addition { get; set; }
    }

    [XmlRoot(ElementName = "coating")]
    public class Coating
    {

        [XmlElement(ElementName = "commercialCode")]
        public int CommercialCode { get; set; }

        [XmlAttribute(AttributeName = "coatingType")]
        public string CoatingType { get; set; }

        /// <summary>
        /// The element's text beside its commercialCode element (mixed content is text only).
        /// </summary>
        [XmlText]
        public string Text { get; set; }
    }

    [XmlRoot(ElementName = "monocularCentrationDistance")]
    public class MonocularCentrationDistance
    {

        [XmlAttribute(AttributeName = "reference")]
        public string Reference { get; set; }

        /// <summary>
        /// The text must be a number in invariant form, such as "32.5"; a comma decimal such as
        /// "32,5" fails to deserialize.
        /// </summary>
        [XmlText]
        public double Text { get; set; }
    }

    [XmlRoot(ElementName = "height")]
    public class Height
    {

        [XmlAttribute(AttributeName = "reference")]
        public string Reference { get; set; }

        /// <summary>
        /// Both reference attributes stay strings and are not matched against any fixed set of
        /// values here.
        /// </summary>
        [XmlAttribute(AttributeName = "referenceHeight")]
        public string ReferenceHeight { get; set; }

        [XmlText]
        public double Text { get; set; }
    }

    [XmlRoot(ElementName = "centration")]
    public class Centration
    {

        [XmlElement(ElementName = "monocularCentrationDistance")]
        public MonocularCentrationDistance MonocularCentrationDistance { get; set; }

        [XmlElement(ElementName = "height")]
        public Height Height { get; set; }
    }

    [XmlRoot(ElementName = "diameter")]
    public class Diameter
    {

        [XmlElement(ElementName = "physical")]
        public int Physical { get; set; }

        [XmlElement(ElementName = "optical")]
        public int Optical { get; set; }

        /// <summary>
        /// XML booleans accept "true", "false", "1" or "0". Other text, including "True" in
        /// different case, does not parse.
        /// </summary>
        [XmlElement(ElementName = "elliptic")]
        public bool Elliptic { get; set; }
    }

    [XmlRoot(ElementName = "geometry")]
    public class Geometry
    {

        [XmlElement(ElementName = "diameter")]
        public Diameter Diameter { get; set; }

        [XmlElement(ElementName = "thicknessReduction")]
        public bool ThicknessReduction { get; set; }
    }

    [XmlRoot(ElementName = "lens")]
    public class Lens
    {

        [XmlElement(ElementName = "commercialCode")]
        public int CommercialCode { get; set; }

        [XmlElement(ElementName = "rxData")]
        public RxData RxData { get; set; }

        [XmlElement(ElementName = "coating")]
        public Coating Coating { get; set; }

        [XmlElement(ElementName = "centration")]
        public Centration Centration { get; set; }

        [XmlElement(ElementName = "geometry")]
        public Geometry Geometry { get; set; }

        /// <summary>
        /// When the quantity attribute is absent, this is 0 rather than null.
        /// </summary>
        [XmlAttribute(AttributeName = "quantity")]
        public int Quantity { get; set; }

        /// <summary>
        /// Side is the only field that tells the lenses of a pair apart, and it is not validated.
        /// </summary>
        [XmlAttribute(AttributeName = "side")]
        public string Side { get; set; }

        [XmlText]
        public string Text { get; set; }
    }

    [XmlRoot(ElementName = "binaries")]
    public class Binaries
    {

        [XmlAttribute(AttributeName = "format")]
        public string Format { get; set; }

        /// <summary>
        /// The text is stored as given. Nothing in this class decodes it according to Format.
        /// </summary>
        [XmlText]
        public string Text { get; set; }
    }

    [XmlRoot(ElementName = "tracerData")]
    public class TracerData
    {

        [XmlElement(ElementName = "tracerType")]
        public string TracerType { get; set; }

        [XmlElement(ElementName = "tracerVersion")]
        public string TracerVersion { get; set; }

        [XmlElement(ElementName = "binaries")]
        public Binaries Binaries { get; set; }
    }

    [XmlRoot(ElementName = "shape")]
    public class Shape
    {

        [XmlElement(ElementName = "tracerData")]
        public TracerData TracerData { get; set; }
    }

    [XmlRoot(ElementName = "frame")]
    public class Frame
    {

        /// <summary>
        /// Material is free text, while the box sizes and the distance between lenses must be
        /// numeric text.
        /// </summary>
        [XmlElement(ElementName = "material")]
        public string Material { get; set; }

        [XmlElement(ElementName = "shape")]
        public Shape Shape { get; set; }

        [XmlElement(ElementName = "boxWidth")]
        public double BoxWidth { get; set; }

        [XmlElement(ElementName = "boxHeight")]
        public double BoxHeight { get; set; }

        [XmlElement(ElementName = "distanceBetweenLenses")]
        public double DistanceBetweenLenses { get; set; }

        [XmlAttribute(AttributeName = "quantity")]
        public int Quantity { get; set; }

        [XmlText]
        public string Text { get; set; }
    }

    [XmlRoot(ElementName = "pair")]
    public class Pair
    {

        /// <summary>
        /// Because XmlElement sits on a list, lens elements appear directly under pair with no
        /// wrapper element. Each lens element becomes one entry, in document order.
        /// </summary>
        [XmlElement(ElementName = "lens")]
        public List<Lens> Lens { get; set; }

        [XmlElement(ElementName = "frame")]
        public Frame Frame { get; set; }
    }

    [XmlRoot(ElementName = "item")]
    public class Item
    {

        /// <summary>
        /// The reference number must be integer text, while referenceText is free text beside it.
        /// </summary>
        [XmlElement(ElementName = "referenceNo")]
        public int ReferenceNo { get; set; }

        [XmlElement(ElementName = "referenceText")]
        public string ReferenceText { get; set; }

        [XmlElement(ElementName = "manufacturer")]
        public string Manufacturer { get; set; }

        [XmlElement(ElementName = "pair")]
        public Pair Pair { get; set; }
    }

    [XmlRoot(ElementName = "items")]
    public class Items
    {

        /// <summary>
        /// This is one Item rather than a list, so the class models a single item element under
        /// items.
        /// </summary>
        [XmlElement(ElementName = "item")]
        public Item Item { get; set; }
    }

    /// <summary>
    /// This is the root type to pass to an XmlSerializer. Its ElementName must match the document's
    /// root element, or deserialization throws.
    /// </summary>
    [XmlRoot(ElementName = "b2bOptic")]
    public class B2bOptic
    {

        [XmlElement(ElementName = "header")]
        public Header Header { get; set; }

        [XmlElement(ElementName = "items")]
        public Items Items { get; set; }
    }
}
