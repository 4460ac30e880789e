/*
 * Builds the ISA interchange header and GS functional group header for an 837 5010 claim file,
 * replacing the base class's versions of both. Each method returns the segment's element values in
 * order as a string array, with the segment identifier first and the fixed-width ISA fields padded
 * by the Ins837_4010 helpers.
 */
using System;



using normeto.opti.utilities;
using normeto.libs;

namespace Insurance837
{
    public class Ins837_5010_GatewayEDI : Ins837_5010
    {
        public Ins837_5010_GatewayEDI(IInsuranceDataSource[] data) 
            : base(data)
        {}

        public Ins837_5010_GatewayEDI(IInsuranceDataSource data)
            : base(data)
        {}

        protected override string[] InterchangeControlHeader(bool testing, string control, string sender, string receiver)
        {
            string ISA = "ISA";
            // The ISA authorization and security qualifiers are each followed by a ten-character
            // information field, left as spaces because ISA elements are fixed width.
            string m00 = Ins837_4010.spacepad("00", 2);
            string blank10 = Ins837_4010.spacepad(string.Empty, 10);
            string m00submitter = Ins837_4010.spacepad("00", 2);
            string blank10receiver = Ins837_4010.spacepad(string.Empty, 10);

            string ZZ = "ZZ";
            // The sender ID is padded to the fifteen characters the ISA sender element requires;
            // the receiver ID that follows is a fixed value of the same width.
            string SendersId = Ins837_4010.spacepad(Ins837_4010.notNull(sender), 15);
            string ZZaddressee = "ZZ";
            string payerIDgateway = "263923727000000";

            string today = System.DateTime.Today.ToString("yyMMdd");
            string now = System.DateTime.Now.ToString("hhmm");

            string repetitionSep = Ins837_4010.repetitionSeperator.ToString();
            string v00501 = "00501";

            // ISA control numbers are fixed at nine characters, so the control string is brought
            // to that width by zeropad.
            string controlNumber = Ins837_4010.zeropad(Ins837_4010.notNull(control), 9);

            // In X12, an acknowledgment flag of 0 asks for no interchange acknowledgment.
            string acknowledgment = "0";
            string usage = "P"; //usage - P = production, T = test
            if (testing)
                usage = "T";
            string subElementSep = Ins837_4010.subElementSeperator.ToString();

            return new string[]
            {
                ISA, m00, blank10, m00submitter, blank10receiver, 
                ZZ, SendersId, ZZaddressee, payerIDgateway, 
                today, now, repetitionSep, v00501, controlNumber, acknowledgment, usage, subElementSep
            };
        }

        protected override string[] FunctionalGroupHeader(string control, string sender, string receiver)
        {
            string GS = "GS";
            string HC = "HC";
            string mytin = Ins837_4010.notNull(sender);
            string mycontrol = Ins837_4010.notNull(receiver);

            // One clock reading feeds both the date and the time, so the two GS elements come from
            // the same instant.
            System.DateTime now = System.DateTime.Now;
            string datesent = now.ToString("yyyyMMdd");
            string time = now.ToString("hhmm");

            string functionalGroupControlNumber = control;
                                                          //As printed, this was the base 837 implementation guide compliance codes
            string X005010X222A1 = "005010X222A1";
            return new string[] { GS, HC, mytin, mycontrol, datesent, time, functionalGroupControlNumber, "X", X005010X222A1 };
        }
    }
}
