/*
 * Holds a plan reason as a code with narrative and optional effective start and end times, and
 * formats it as one display line.
 */
using System;
using System.Linq;
using System.Text;
using normeto.opti.utilities;
using System.Xml.Serialization;

namespace normeto.libs
{
	public class MedRecPlanReason
	{
		public Code code;
		public string narrative;
		public DateTime? effectiveStartDT;
		public DateTime? effectiveEndDT;

		public MedRecPlanReason()
		{
		}
		public MedRecPlanReason(Code code, string narrative, DateTime? effectiveStartDT, DateTime? effectiveEndDT)
		{
			this.code = code;
			this.narrative = narrative;
			this.effectiveStartDT = effectiveStartDT;
			this.effectiveEndDT = effectiveEndDT;
		}

		public override string ToString()
		{
			StringBuilder b = new StringBuilder();

			b.Append("Code: ");
			// The code part is CodeStr, then a description shortened to 15 characters plus "..."
			// when longer, then the code system when present. A null code or empty CodeStr prints
			// BLANK.
			if (code != null && !string.IsNullOrEmpty(code.CodeStr))
			{
				b.Append(code.CodeStr);
				if (!string.IsNullOrEmpty(code.Description))
				{
					string temp = code.Description;
					if (temp.Length > 15)
						temp = temp.Substring(0, 15) + "...";
					b.Append(", " + temp);
				}
				if (!string.IsNullOrEmpty(code.CodeSystem))
					b.Append(", " + code.CodeSystem);
			}
			else
				b.Append("BLANK");

			b.Append(", Narrative: ");
			if (!string.IsNullOrEmpty(narrative))
			{
				string temp = narrative;
				if (temp.Length > 15)
					temp = temp.Substring(0, 15) + "...";
				b.Append(temp);
			}
			else
				b.Append("BLANK");

			// Each time segment, label included, is left out entirely when its value is null
			// rather than printed as BLANK.
			if (effectiveStartDT != null)
				b.Append(", Effective Start Date/Time: " + ((DateTime)effectiveStartDT).ToString("MM/dd/yyyy h:mm tt"));
			if (effectiveEndDT != null)
				b.Append(", Effective End Date/Time: " + ((DateTime)effectiveEndDT).ToString("MM/dd/yyyy h:mm tt"));

			return b.ToString();
		}
	}
}
