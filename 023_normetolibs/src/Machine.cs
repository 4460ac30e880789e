/*
 * Holds one machine record and derives its default file name and path from tags "a" and "b" in its
 * xml string via CNIcomponent.getStrFromXML. The fallback is an empty name or the C:\ root when
 * the type doesn't qualify or the lookup returns null.
 */
using VelteRix;
namespace normeto.libs
{
    public class Machine
    {
         public Machine(int _macid, string _man, string _name, string _version, string _status, string _notes,
            int _type, string _xml, string _helpfile, byte[] _data)
        {
            this.macid = _macid;
            this.man = _man;
            this.name = _name;
            this.version = _version;
            this.status = _status;
            this.notes = _notes;
            this.type = _type;
            this.xml = _xml;
            this.helpfile = _helpfile;
            this.data = _data;
        }

        public int macid, type;
        public string man, name, version, status, notes, xml, helpfile;
        public byte[] data;

        public virtual string getDefaultFilename()
        {
            // The condition is true for type 0, 1 or 2. For example, type 3 skips the lookup and
            // returns "".
            if (!(this.type != 1 && this.type != 2) || this.type == 0)
            {
                string strFromXmL = CNIcomponent.getStrFromXML(this.xml, "a");
                if (strFromXmL != null)
                    return strFromXmL;
            }
            return "";
        }

        public virtual string getDefaultPath()
        {
            // Unlike getDefaultFilename, type 0 does not qualify here, so it gets "C:\\".
            if (this.type == 1 || this.type == 2)
            {
                string strFromXmL = CNIcomponent.getStrFromXML(this.xml, "b");
                if (strFromXmL != null)
                    return strFromXmL;
            }
            return "C:\\";
        }
    }
}
