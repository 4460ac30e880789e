/*
 * Pairs a code with its description in two public fields.
 */
namespace normeto.libs
{
	public class VisionWebFields
	{
		public string description;
		public string VWcode;
		public VisionWebFields(string _VWcode, string _description)
		{
			this.VWcode=_VWcode;
			this.description=_description;
		}
	}
}
