/*
 * Holds six text fields for one entry, all set by the constructor.
 */
using System;

namespace normeto.libs
{
	public class VisionWebSup
	{
		public string address1;
		public string address2;
		public string id;
		public string info;
		public string name;
		public string type;
		public VisionWebSup(string _name, string _id, string _type, String _info, String _address1, string _address2)
		{
			this.name=_name;
			this.id=_id;
			this.type=_type;
			this.info=_info;
			this.address1=_address1;
			this.address2=_address2;
		}
		/// <summary>
		/// Formatting the object as text shows only its name.
		/// </summary>
		public override string ToString()
		{
			return name;
		}
	}
}
