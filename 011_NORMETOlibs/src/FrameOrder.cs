/*
 * Holds one frame order for an account, with its dates and an XML string of order details.
 */
using System;

namespace normeto.libs
{

	public class FrameOrder : CNIcomponent
	{

		public int acctid;
		public DateTime? createDT;
		public DateTime? dueDt;
		public int fpid;
		public DateTime? orderDt;
		public string xml;

		public FrameOrder(int acctid, int fpid, DateTime? orderDt, DateTime? dueDT, string xml, DateTime? createDT)
		{
			this.acctid = acctid;
			this.fpid = fpid;
			this.orderDt = orderDt;
			dueDt = dueDT;
			this.xml = xml;
			this.createDT = createDT;
		}

		/// <summary>
		/// Reads the value of one tag from that XML.
		/// </summary>
		public virtual string getValue(string pattern)
		{
			return getStrFromXML(xml, pattern);
		}
	}
}
