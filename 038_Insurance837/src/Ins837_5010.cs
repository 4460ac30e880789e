using normeto.libs;
using normeto.opti.utilities;

namespace Insurance837
{
	/// <summary>
	/// The 837 professional claim in ANSI X12 version 5010 (005010X222A1): the 4010 writer with
	/// the 5010 envelope. Subclasses set the sender and receiver of one clearing house.
	/// </summary>
	public class Ins837_5010 : Ins837_4010
	{
		/// <summary>
		/// The claim types as one shared list, for the forms that fill their boxes from it.
		/// </summary>
		public static new SelectableItem[] claimtypeItems = new Ins837().claimtypeItems;

		/// <summary>
		/// Claim status codes of an 835 claim payment (CLP02), for the EOB's "Status:" line.
		/// </summary>
		public static SelectableItem[] claimStatusCode = new SelectableItem[] {
			new SelectableItem("1","Processed as Primary"),
			new SelectableItem("2","Processed as Secondary"),
			new SelectableItem("3","Processed as Tertiary"),
			new SelectableItem("4","Denied"),
			new SelectableItem("19","Processed as Primary, Forwarded to Additional Payer(s)"),
			new SelectableItem("20","Processed as Secondary, Forwarded to Additional Payer(s)"),
			new SelectableItem("21","Processed as Tertiary, Forwarded to Additional Payer(s)"),
			new SelectableItem("22","Reversal of Previous Payment"),
			new SelectableItem("23","Not Our Claim, Forwarded to Additional Payer(s)"),
			new SelectableItem("25","Predetermination Pricing Only - No Payment"), };

		/// <summary>
		/// Claim adjustment reason codes (CAS02, CAS05...), spelled out on the EOB after the group.
		/// Only the common ones: a code not listed prints without its text.
		/// </summary>
		public static SelectableItem[] ansi2320ClaimReasonGroup = new SelectableItem[] {
			new SelectableItem("1","Deductible Amount"),
			new SelectableItem("2","Coinsurance Amount"),
			new SelectableItem("3","Co-payment Amount"),
			new SelectableItem("18","Exact duplicate claim/service"),
			new SelectableItem("22","This care may be covered by another payer per coordination of benefits."),
			new SelectableItem("23","The impact of prior payer(s) adjudication including payments and/or adjustments."),
			new SelectableItem("45","Charge exceeds fee schedule/maximum allowable or contracted/legislated fee arrangement."),
			new SelectableItem("96","Non-covered charge(s)."),
			new SelectableItem("97","The benefit for this service is included in the payment/allowance for another service/procedure that has already been adjudicated."), };

		/// <summary>
		/// Remittance advice remark codes (MOA, LQ), spelled out on the EOB. Only the common ones: a
		/// code not listed prints as an empty line.
		/// </summary>
		public static SelectableItem[] ansi2320ClaimRemarkCodes = new SelectableItem[] {
			new SelectableItem("M15","Separately billed services/tests have been bundled as they are considered components of the same procedure. Separate payment is not allowed."),
			new SelectableItem("N130","Consult plan benefit documents/guidelines for information about restrictions for this service."),
			new SelectableItem("N381","Alert: Consult our contractual agreement for restrictions/billing/payment information related to these charges."), };

		public Ins837_5010(IInsuranceDataSource[] data) : base(data)
		{
		}
		public Ins837_5010(IInsuranceDataSource data) : this(new IInsuranceDataSource[] { data })
		{
		}

		/// <summary>
		/// ISA01 and ISA03 are "00", ISA11 is the repetition separator, ISA12 is "00501" and
		/// ISA13 is zero-padded to nine digits.
		/// </summary>
		protected override string[] InterchangeControlHeader(bool testing, string control, string sender, string receiver)
		{
			string[] isa = base.InterchangeControlHeader(testing, control, sender, receiver);
			isa[1] = "00";
			isa[3] = "00";
			isa[11] = repetitionSeperator.ToString();
			isa[12] = "00501";
			isa[13] = zeropad(notNull(control), 9);
			return isa;
		}

		/// <summary>
		/// IEA02 repeats ISA13, zero-padded as above.
		/// </summary>
		protected override string[] InterchangeControlTrailer(string control)
		{
			return new string[] { "IEA", "1", zeropad(notNull(control), 9) };
		}

		protected override string[] FunctionalGroupHeader(string control, string sender, string receiver)
		{
			string[] gs = base.FunctionalGroupHeader(control, sender, receiver);
			gs[8] = "005010X222A1";
			return gs;
		}

		/// <summary>
		/// ST03 names the implementation guide in 5010.
		/// </summary>
		protected override string[] TransactionSetHeader(string control)
		{
			string[] st = base.TransactionSetHeader(control);
			return new string[] { st[0], st[1], st[2], "005010X222A1" };
		}
	}
}
