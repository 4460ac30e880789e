using System;

namespace normeto.libs
{

	/// <summary>
	/// Contact information for manufacturers of optical products.
	/// </summary>
	public class Manufacturer : CNIcomponent
	{

		//declarations
		public string address1, address2, city, contact, contact_fax, contact_num1, contact_num2, fax, name, notes, phone1, phone2, publish, publish_fax, publish_watts, state, url, vwid, zip;
		public int manid;
		//end declarations

		/// <summary>
		/// Minimal constructor
		/// </summary>
		private Manufacturer()
		{

		}//end Manufacturer

		/// <summary>
		/// Full-arg constructor with xml
		/// </summary>
		public Manufacturer(int manid, string name, string xml)
		{
			//vars
			this.manid = manid;
			this.name = name;
			// Tags "c" through "t" must match the ones getXML writes, or values land in the wrong
			// field on reload. manid and name are not read from this markup; they come in as
			// separate arguments.
			this.address1 = getStrFromXML(xml, "c");
			this.address2 = getStrFromXML(xml, "d");
			this.city = getStrFromXML(xml, "e");
			this.state = getStrFromXML(xml, "f");
			this.zip = getStrFromXML(xml, "g");
			this.url = getStrFromXML(xml, "h");
			this.notes = getStrFromXML(xml, "i");
			this.contact = getStrFromXML(xml, "j");
			this.contact_num1 = getStrFromXML(xml, "k");
			this.contact_num2 = getStrFromXML(xml, "l");
			this.contact_fax = getStrFromXML(xml, "m");
			this.phone1 = getStrFromXML(xml, "n");
			this.phone2 = getStrFromXML(xml, "o");
			this.fax = getStrFromXML(xml, "p");
			this.publish = getStrFromXML(xml, "q");
			this.publish_fax = getStrFromXML(xml, "r");
			this.publish_watts = getStrFromXML(xml, "s");
			this.vwid = getStrFromXML(xml, "t");

		}//end Manufacturer

		/// <summary>
		/// Full-arg Constructor
		/// </summary>
		public Manufacturer(int manid, string name, string address1, string address2, string city, string state, string zip, string url, string notes, string contact, string contact_num1, string contact_num2, string contact_fax, string phone1, string phone2, string fax, string publish, string publish_fax, string publish_watts, string vwid)
		{

			//vars
			this.manid = manid;
			this.name = name;
			this.address1 = address1;
			this.address2 = address2;
			this.city = city;
			this.state = state;
			this.zip =zip;
			this.url = url;
			this.notes = notes;
			this.contact = contact;
			this.contact_num1 = contact_num1;
			this.contact_num2 = contact_num2;
			this.contact_fax = contact_fax;
			this.phone1 = phone1;
			this.phone2 = phone2;
			this.fax = fax;
			this.publish = publish;
			this.publish_fax = publish_fax;
			this.publish_watts = publish_watts;
			this.vwid = vwid;

        }//end Manufacturer

        /// <summary>
        /// returns the cell phone number if exists, office number ow
        /// </summary>
        /// <param name="xml">the xml to process containing strings</param>
        /// <returns>cell phone number if exists, office number ow</returns>
        public static string getContactNum(string xml)
        {

            // Tag "k" is contact_num1 and "n" is phone1, so a null or empty first contact number
            // falls back to phone1.
            string s = getStrFromXML(xml, "k");

            if (s == null || s.Equals(""))
                return getStrFromXML(xml, "n");

            return s;


        }//end getContactNum

		/// <summary>
		/// gets the XML for this object
		/// </summary>
		/// <returns>the XML for this object</returns>
		public virtual string getXML()
		{
            // Writes the same tag letters, c to t, that the xml constructor reads. manid and name
            // are left out, so they must be stored separately to survive a round trip.
            return new System.Text.StringBuilder().Append(makexml(address1, "c")).Append(makexml(address2, "d")).Append(makexml(city, "e")).Append(makexml(state, "f")).Append(makexml(zip, "g")).Append(makexml(url, "h")).Append(makexml(notes, "i")).Append(makexml(contact, "j")).Append(makexml(contact_num1, "k")).Append(makexml(contact_num2, "l")).Append(makexml(contact_fax, "m")).Append(makexml(phone1, "n")).Append(makexml(phone2, "o")).Append(makexml(fax, "p")).Append(makexml(publish, "q")).Append(makexml(publish_fax, "r")).Append(makexml(publish_watts, "s")).Append(makexml(vwid, "t")).ToString();
		}//end getXML

    }//end Manufacturer

}//end namespace normeto.libs
