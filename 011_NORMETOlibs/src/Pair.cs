using System;

namespace normeto.libs
{

	/// <summary>
	/// Simple Object that represents a relationship between a tab and a field. For example: Tab 1 has field allergies. The tab field will
	/// store 1, and the field field will store the key for allergies. Note: Java programmers will recognize this as a crude map.
	/// </summary>
	public class Pair
	{

		//declarations
		public int fid, tab;
		//end declarations

		/// <summary>
		/// full-arg Constructor
		/// </summary>
		/// <param name="xml">the xml "{tab},{fid}" to deserialize into a pair object</param>
        public Pair(string xml)
        {
            // "3,17" gives tab 3 and fid 17, and parts after the second are ignored. A null or
            // empty string throws. Split always returns at least one part.
            var vals = xml.Split(',');

            if (vals.Length > 0)
                tab = int.Parse(vals[0]);

            // With no second part, fid stays 0.
            if (vals.Length > 1)
                fid = int.Parse(vals[1]);
        }

		/// <summary>
		/// Constructor with integers (efficient, avoid string tokenization & int.Parse operations)
		/// </summary>
		/// <param name="_tab">the tab to store</param>
		/// <param name="_fid">the field associated with the tab</param>
		public Pair(int _tab, int _fid)
		{

			//vars
			this.tab = _tab;
			this.fid = _fid;

		}//end Pair

		/// <summary>
		/// gets the xml associated with this object.
		/// </summary>
		/// <returns>the xml associated with this object.</returns>
		public virtual string writeXML()
		{
			// Same "{tab},{fid}" form the string constructor parses.
			return this.tab + "," + this.fid;
		}//end writeXML

	}//end Pair
}//end namespace normeto.libs
