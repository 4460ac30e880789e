/*
 * Stores link settings (username, password, url, interval, logFile, apptTypeLink) and converts
 * them to and from an element string tagged a through f, using the inherited CNIcomponent helpers.
 * getXML writes the same tags, in the same order, that the string constructor reads.
 */
using System;
namespace normeto.libs
{
    public class webLink : CNIcomponent
    {
        public string apptTypeLink;
        public int interval;
        public DateTime last_updated;
        public string logFile;
        public string password;
        public string url;
        public string username;
        public webLink(){ }
        public webLink(string xml, string _last_updated)
        {
            // A null timestamp gives DateTime.MinValue; a non-null one must be parseable, or
            // DateTime.Parse throws before any field is read.
            if (_last_updated == null)
            {
                this.last_updated = DateTime.MinValue;
            }
            else
            {
                this.last_updated = DateTime.Parse(_last_updated);
            }
            this.username = getStrFromXML(xml, "a");
            this.password = getStrFromXML(xml, "b");
            this.url = getStrFromXML(xml, "c");
            // The interval is read as an integer and written back as a long under the same tag d.
            this.interval = getIntFromXML(xml, "d");
            this.logFile = getStrFromXML(xml, "e");
            this.apptTypeLink = getStrFromXML(xml, "f");
        }
  
        public virtual string getXML()
        {
            return new System.Text.StringBuilder().Append(makexml(this.username, "a")).Append(makexml(this.password, "b")).Append(makexml(this.url, "c")).Append(makexml((long)this.interval, "d")).Append(makexml(this.logFile, "e")).Append(makexml(this.apptTypeLink, "f")).ToString();
        }
    }

}
