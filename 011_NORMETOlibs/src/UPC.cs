/*
 * Wraps an item record whose name, prices and notes are copied out of tagged xml once, at
 * construction.
 */
namespace normeto.libs
{
	public class UPC: CNIcomponent
	{
		public long bbprice;
		public int cniframeid;
		public string name;
		public string notes;
		public long pprice;
		public int quantity;
		public long sprice;
		public int type;
		public long upc;
		public string xml;
		public UPC(int id, int quant, long upc, string xml, int type)
		{
			this.cniframeid=id;
			this.upc=upc;
			this.quantity = quant;
			this.xml=xml;
			this.type=type;
			this.name= getStrFromXML(xml,"c");
			this.sprice=getLongFromXML(xml,"o");
			this.pprice=getLongFromXML(xml,"m");
			this.bbprice=getLongFromXML(xml,"n");
			this.notes=getStrFromXML(xml,"p");
		}
		public virtual string getValue(string pattern)
		{
			string temp= getStrFromXML(xml,pattern);
			if(temp == null)
				return "";
			return temp;
		}
		/// <summary>
		/// Returns the stored xml as it was given, so later changes to the public fields are not
		/// written back into it.
		/// </summary>
		public virtual string getXML()
		{
			return xml;
		}
	}
}
