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
