/*
 * Reads a fixed lens order XML string into the order classes with Utilities.Deserialize and checks
 * header, lens and frame values on the result. It then serializes that object and reads the text
 * back to check that values survive the round trip. The second read starts from the first read's
 * output, not from the original string, so a field the first read drops also fails the later
 * checks.
 */
using System;
using System.Linq;
using normeto.opti.almeria;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 068: a b2bOptic lens order (the lab's order XML; nothing in the program builds one yet) read into the order
    // classes with the program's XML helpers and written back: header, both lenses in document order with their
    // Rx, coating and centration, the frame; the written order reads back the same.
    public class LensOrderTests
    {
        [Fact]
        public void LensOrderReadsAndWritesBack()
        {
            // Only the right lens carries a coating and centration; the left lens has Rx data
            // alone, so coating and centration are checked on Lens[0] only.
            string order =
                "<b2bOptic><header msgType=\"ORDER\" msgState=\"NEW\"><customersOrderId>4711</customersOrderId>" +
                "<timeStamps><dateTime step=\"created\">2026-12-01T10:30:00</dateTime></timeStamps>" +
                "<orderParties role=\"customer\"><id>C-0815</id></orderParties><software typeOf=\"PMS\"><name>Crystal</name><version>3</version></software></header>" +
                "<items><item><referenceNo>1</referenceNo><referenceText>DOE, JANE</referenceText><manufacturer>LAB</manufacturer><pair>" +
                "<lens quantity=\"1\" side=\"right\"><commercialCode>2201</commercialCode><rxData><sphere>-1.25</sphere><cylinder><power>-0.50</power><axis>90</axis></cylinder><addition>2</addition></rxData>" +
                "<coating coatingType=\"AR\"><commercialCode>77</commercialCode></coating><centration><monocularCentrationDistance reference=\"boxing\">31.5</monocularCentrationDistance>" +
                "<height reference=\"boxing\" referenceHeight=\"overBoxCenter\">2</height></centration></lens>" +
                "<lens quantity=\"1\" side=\"left\"><commercialCode>2201</commercialCode><rxData><sphere>-1.00</sphere><cylinder><power>-0.25</power><axis>85</axis></cylinder><addition>2</addition></rxData></lens>" +
                "<frame quantity=\"1\"><material>metal</material><boxWidth>52</boxWidth><boxHeight>38.5</boxHeight><distanceBetweenLenses>18</distanceBetweenLenses></frame>" +
                "</pair></item></items></b2bOptic>";

            B2bOptic read = Utilities.Deserialize<B2bOptic>(order);
            Assert.Equal(4711, read.Header.CustomersOrderId);
            // Elements that also carry attributes, such as dateTime with its step and
            // monocularCentrationDistance with its reference, are read into an object whose Text
            // holds the element's content, hence .Text here and for the centration distance below.
            Assert.Equal(new DateTime(2026, 12, 1, 10, 30, 0), read.Header.TimeStamps.DateTime.Text);
            Assert.Equal("C-0815", read.Header.OrderParties.Id);
            Pair pair = read.Items.Item.Pair;
            // The two lens elements become a list kept in document order, right then left; any
            // other order fails here and would make Lens[0] the left lens in the checks below.
            Assert.Equal(new[] { "right", "left" }, pair.Lens.Select(l => l.Side).ToArray());
            Assert.Equal(-1.25m, pair.Lens[0].RxData.Sphere);
            Assert.Equal(90, pair.Lens[0].RxData.Cylinder.Axis);
            Assert.Equal(77, pair.Lens[0].Coating.CommercialCode);
            Assert.Equal(31.5, pair.Lens[0].Centration.MonocularCentrationDistance.Text);
            Assert.Equal(38.5, pair.Frame.BoxHeight);

            // Serialize turns the read object back into XML; the checks after it look at values
            // the first half left unchecked: both spheres, the left lens's cylinder power and the
            // reference text.
            B2bOptic back = Utilities.Deserialize<B2bOptic>(Utilities.Serialize(read));
            Assert.Equal(new[] { -1.25m, -1.00m }, back.Items.Item.Pair.Lens.Select(l => l.RxData.Sphere).ToArray());
            Assert.Equal(-0.25m, back.Items.Item.Pair.Lens[1].RxData.Cylinder.Power);
            Assert.Equal("DOE, JANE", back.Items.Item.ReferenceText);
        }
    }
}
