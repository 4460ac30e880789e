/*
 * Holds a name, an array of Pair objects and an integer required value, and turns them into and
 * out of a tag string through CNIcomponent. writeXML emits the same tags that the string
 * constructor reads, so its output can rebuild the object.
 */
using System;
using System.Text;

namespace normeto.libs
{
	public class RFCat
	{
		// a=name, b=number of pairs, c=required, 0-n=pairs

		public string name;
		public Pair[] pairs;
		public int required;

		public RFCat() : this("") { }
		public RFCat(string xml)
		{
			this.name = CNIcomponent.getStrFromXML(xml, "a");
			int num = CNIcomponent.getIntFromXML(xml, "b");
			this.required = CNIcomponent.getIntFromXML(xml, "c");
			int num2 = num;
			// A negative count in tag b throws OverflowException before any array is made. A count
			// of zero gives an empty pairs array.
			if (num2 < 0)
			{
				throw new OverflowException();
			}
			this.pairs = new Pair[num2];
			for (int i = 0; i < num; i++)
			{
				this.pairs[i] = new Pair(CNIcomponent.getStrFromXML(xml, i.ToString()));
			}

		}
		public RFCat(string _name, Pair[] _pairs, int _required)
		{
			this.name = _name;
			this.pairs = _pairs;
			this.required = _required;
		}

		public virtual string writeXML()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(CNIcomponent.makexml(this.name, "a"));
			stringBuilder.Append(CNIcomponent.makexml((long)this.pairs.Length, "b"));
			stringBuilder.Append(CNIcomponent.makexml((long)this.required, "c"));
			for (int i = 0; i < this.pairs.Length; i++)
			{
				stringBuilder.Append(CNIcomponent.makexml(this.pairs[i].writeXML(), i.ToString()));
			}
			return stringBuilder.ToString();
		}
	}
}
