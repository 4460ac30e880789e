/*
 * Pairs a manid with an xml string, which updateDvi upserts by manid.
 */
namespace normeto.libs
{
	public class Dvi
	{
		public int manid;

		public string xml;

		public Dvi(int manid, string xml)
		{
			this.manid = manid;
			this.xml = xml;
		}
	}
}
