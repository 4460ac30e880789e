/*
 * Extends UPC with eyewear frame attributes, kept as strings and stored in a tag-keyed XML string.
 * One constructor reads these attributes from XML, the other takes them directly, and getXML
 * writes all seventeen values back out. pprice, bbprice, sprice, name and notes are inherited
 * members.
 */
namespace normeto.libs
{

	public class Frame : UPC
	{

		public string A;
		public string B;
		public string collection;
		public string color;
		public string dbl;
		public string ED;
		public string eye;
		public string manufacturer;
		public string material;
		public string memo;
		public string style;
		public string tmpls;

		public Frame(int id, int quant, long upc, string xml) : base(id, quant, upc, xml, 0)
		{
			// Tags c and m through p (name, the three prices and notes) are not read in this
			// constructor.
			manufacturer = getStrFromXML(xml, "a");
			collection = getStrFromXML(xml, "b");
			color = getStrFromXML(xml, "d");
			material = getStrFromXML(xml, "e");
			style = getStrFromXML(xml, "f");
			eye = getStrFromXML(xml, "g");
			dbl = getStrFromXML(xml, "h");
			tmpls = getStrFromXML(xml, "i");
			A = getStrFromXML(xml, "j");
			B = getStrFromXML(xml, "k");
			ED = getStrFromXML(xml, "l");
			memo = getStrFromXML(xml, "q");
		}

		public Frame(int id, int quant, long pprice, long bbprice, long sprice, long upc, string manufacturer, string collection, string name, string color, string material, string style, string eye, string dbl, string tmpls, string A, string B, string ED, string notes, string memo) : base(id, quant, upc, null, 0)
		{
			this.pprice = pprice;
			this.bbprice = bbprice;
			this.sprice = sprice;
			this.manufacturer = manufacturer;
			this.collection = collection;
			this.name = name;
			this.color = color;
			this.material = material;
			this.style = style;
			this.eye = eye;
			this.dbl = dbl;
			this.tmpls = tmpls;
			this.A = A;
			this.B = B;
			this.ED = ED;
			this.notes = notes;
			this.memo = memo;
		}

		public override string getXML()
		{
			// Tags are the letters from 'a' onward by position, e.g. index 2 gives 'c' for name
			// and index 16 gives 'q' for memo. This order must match the XML constructor.
			string[] prop = new string[17];
			string[] val = new string[17];
			for (int i = 0;i < prop.Length;i++)
			{
				prop[i] = "" + (char)('a' + i);
			}
			val[0] = manufacturer;
			val[1] = collection;
			val[2] = name;
			val[3] = color;
			val[4] = material;
			val[5] = style;
			val[6] = eye;
			val[7] = dbl;
			val[8] = tmpls;
			val[9] = A;
			val[10] = B;
			val[11] = ED;
			val[12] = "" + pprice;
			val[13] = "" + bbprice;
			val[14] = "" + sprice;
			val[15] = notes;
			val[16] = memo;
			return newXML(prop, val);
		}
	}
}
