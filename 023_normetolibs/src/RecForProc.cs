/*
 * Holds a procedure's name, bill codes and diagnosis codes, along with an array of RFCat
 * categories. It reads and writes those categories as tagged XML. The constructor reads a count
 * from "numCat", then reads each category from the tags "cat0", "cat1" and so on. writeXML writes
 * that same layout back, but only the categories are included, not the name or the codes.
 */
using System.Drawing;
using System.Text;

namespace normeto.libs
{
	public class RecForProc
	{
		public string bill_codes;
		public RFCat[] cats;
		public string diag_codes;
		public string name;
		public int rfid;

		public static Color filledColor = Color.LightGreen;
		public static Color requiredColor = Color.LightPink;
		public static Color suggestedColor = Color.LightSkyBlue;

        public RecForProc() : this(0, "", "", "", "") { }

        public RecForProc(int _rfid, string _name, string _bill_codes, string _diag_codes, string xml)
		{
			this.rfid = _rfid;
			this.name = _name;
			this.bill_codes = _bill_codes;
			this.diag_codes = _diag_codes;
			int number = normeto.libs.CNIcomponent.getIntFromXML(xml, "numCat");
			int num2 = number;
			if (num2 < 0)
			{
				throw new System.OverflowException();
			}
			// A negative count throws before any allocation, and a count of zero leaves an empty
			// array.
			this.cats = new RFCat[num2];
			for (int i = 0; i < number; i++)
			{
				this.cats[i] = new RFCat(normeto.libs.CNIcomponent.getStrFromXML(xml, new StringBuilder().Append("cat").Append(i).ToString()));
			}
		}

		public virtual string writeXML()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(normeto.libs.CNIcomponent.makexml((long) this.cats.Length, "numCat"));
			for (int i = 0; i < this.cats.Length; i++)
			{
				// The tag index matches the array index, so the constructor can read the output
				// back in the same order.
				builder.Append(normeto.libs.CNIcomponent.makexml(this.cats[i].writeXML(), new StringBuilder().Append("cat").Append(i).ToString()));
			}
			return builder.ToString();
		}

		public override string ToString()
		{
			return this.name;
		}
	}
}
