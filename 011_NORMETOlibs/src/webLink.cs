/*
 * Holds connection settings read from tags a through f of an xml string, plus a last-updated time.
 */
using System;

namespace normeto.libs
{
	public class webLink: CNIcomponent
	{
		public string apptTypeLink;
		public int interval;
		public DateTime last_updated;
		public string logFile;
		public string password; 
		public string url;
		public string username;
		public webLink()
		{
		}
		public webLink(string xml, string _last_updated)
		{
			// A null time becomes DateTime.MinValue. Any other text goes through DateTime.Parse,
			// which throws when the text is not a date.
			if(_last_updated==null)
				last_updated=DateTime.MinValue;
			else
				last_updated=DateTime.Parse(_last_updated);
			username=CNIcomponent.getStrFromXML(xml,"a");
			password=CNIcomponent.getStrFromXML(xml,"b");
			url=CNIcomponent.getStrFromXML(xml,"c");
			interval=CNIcomponent.getIntFromXML(xml,"d");
			logFile=CNIcomponent.getStrFromXML(xml,"e");
			apptTypeLink=CNIcomponent.getStrFromXML(xml,"f");
		}
		public virtual string getXML()
		{
			// Writes the same tags the constructor reads, so the two round-trip; last_updated is
			// not included.
			return CNIcomponent.makexml(username,"a") +CNIcomponent.makexml(password,"b") +
				CNIcomponent.makexml(url,"c") +
				CNIcomponent.makexml((long)interval,"d") +
				CNIcomponent.makexml(logFile,"e")+
				CNIcomponent.makexml(apptTypeLink,"f");
		}
	}
}
