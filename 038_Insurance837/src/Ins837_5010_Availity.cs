using System;
using System.Linq;

using normeto.libs;



namespace Insurance837
{
    // <summary>
    // Suitable class for sending 5010 claims to Availity: 
    // Basically just sets the sender and reciever meta-infomration
    // </summary>
    public class Ins837_5010_Availity : Ins837_5010
	{
		public Ins837_5010_Availity(IInsuranceDataSource[] data) : base(data)
		{
		}
		public Ins837_5010_Availity(IInsuranceDataSource data) : base(data)
		{
		}

        /// <summary>
        /// ISA06 and ISA08 come from the constants below, not from the sender and receiver
        /// arguments.
        /// </summary>
        protected override string[] InterchangeControlHeader(bool testing, string control, string sender, string receiver)
        {
            //ISA08: Interchange Receiver 030240928

            string code_isa = "ISA";
            string code_isa_1 = Ins837_4010.spacepad("00", 2); // "Authorization info qualifier"
            string code_isa_2 = Ins837_4010.spacepad(string.Empty, 10); //"Authorization information"
            //security information qualifier 00
            //two under U
            string code_isa_3 = Ins837_4010.spacepad("00", 2);// "Security information qualifier";
            //ten chars under U
            string code_isa_4 = Ins837_4010.spacepad(string.Empty, 10);//"Security Information";
            string code_isa_5 = "ZZ"; //"InterchangeIDQual";//"IDQualifier";
            //fifteen chars under ZZ
            string code_isa_6 = Ins837_4010.spacepad("AV09311993", 15); //"InterchangeSenderID";//"SenderID";
            //type 01
            string code_isa_7 = "01"; //"InterchangeIDQual";//"IDQualifier";
            //fifteen chars under 01;
            string code_isa_8 = Ins837_4010.spacepad("030240928", 15); //"InterchangeReceiverID";//"ReceiverID";
            string code_isa_9 = System.DateTime.Today.ToString("yyMMdd");
            string code_isa_10 = System.DateTime.Now.ToString("HHmm");
            /* ISA-11: Interchange Format Repetition Separator */
            string code_isa_11 = Ins837_4010.repetitionSeperator.ToString();
            string code_isa_12 = "00501"; //Interchange Control Version Number
            // A null control becomes the padded form of notNull's result, so ISA13 is always nine
            // characters.
            string code_isa_13 = Ins837_4010.zeropad(Ins837_4010.notNull(control), 9); //InterchangeControlNumber
            string code_isa_14 = "0";
            string code_isa_15 = "P";  //Usage indicator
            if (testing)
                code_isa_15 = "T";  //Or "P" to indicate Production use
            string code_isa_16 = Ins837_4010.subElementSeperator.ToString();

            // Array position is element position: index 0 is the segment id, then ISA01 through
            // ISA16 in order.
            return new string[]
			{
				code_isa,
				code_isa_1, 
				code_isa_2, 
				code_isa_3, 
				code_isa_4, 
				code_isa_5,
				code_isa_6,
				code_isa_7,
				code_isa_8, 
				code_isa_9, 
				code_isa_10, 
				code_isa_11, 
				code_isa_12, 
				code_isa_13, 
				code_isa_14, 
				code_isa_15, 
				code_isa_16
			};
        }


        protected override string[] FunctionalGroupHeader(string control, string sender, string receiver)
        {
            string code_fh = "GS"; //Functional Group Header
            string code_fh_1 = "HC";/* GS01: Functional Identifier Code. (formerly 479)
                Code identifying a group of application related
                transaction sets
                HC: Health Care Claim(837) */

            string code_fh_2 = Ins837_4010.notNull("0016136");
            // GS03 matches ISA08 and the default ReceiverETIN; change all three together.
            string code_fh_3 = Ins837_4010.notNull("030240928");

        
            DateTime now = DateTime.Now;
            // GS04 takes an eight-digit date, while ISA09 uses six digits.
            string code_fh_4 = now.ToString("yyyyMMdd"); //GS04: Date
            string code_fh_5 = now.ToString("HHmm"); //GS05  Time

            // GS06 is passed through unpadded, unlike ISA13.
            string code_fh_6 = control;
            string code_fh_7 = "X";
            // This version string belongs with the "00501" in ISA12.
            string code_fh_8 = "005010X222A1";

            return new string[] {
				code_fh, code_fh_1,
				code_fh_2, code_fh_3,
				code_fh_4, code_fh_5,
				code_fh_6, code_fh_7,
				code_fh_8
			};
        }



        protected override void processHeaderSegments(InsBiller biller, InsProvider billingProv)
        {
            

            //I've taken these values from elsewhere in the 837
            //Hard coded anywhere else and they should be retrieved
            //From EMR information or something
            //THe availity account information anyways.
            if (string.IsNullOrEmpty(biller.ReceiverETIN))
                biller.ReceiverETIN = "030240928";
            if (string.IsNullOrEmpty(biller.ReceiverName))
                biller.ReceiverName = "Availity";

            // The defaults above must be set before this call so the base header processing sees
            // them; values the biller already has are kept.
            base.processHeaderSegments(biller, billingProv);
        }
        protected override string formatMoney(decimal s)
        {
            string formatted = base.formatMoney(s);
            // Zero returns "0" directly so that stripping leading zeros cannot leave nothing
            // before the decimals.
            if (s == 0)
                return "0";
            return Ins837_4010.removeLeadingZeros(formatted);
        }
    }
}
