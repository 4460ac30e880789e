/*
 * Describes one machine entry: its text fields, type, settings XML, help file and raw data. It
 * also gives a default file name and path drawn from that XML.
 */
namespace normeto.libs {
    public class Machine
    {
        public byte[] data;
        public string helpfile;
        public int macid;
        public string man;
        public string name;
        public string notes;
        public string status;
        public int type;
        public string version;
        public string xml;
        public Machine(int _macid, string _man, string _name, string _version, string _status, string _notes, int _type, string _xml, string _helpfile, byte[] _data)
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
        public virtual string getDefaultFilename()
        {
            // Only types 1 and 2 consult the XML, and "a" is read twice. Any other type, or a null
            // value, falls back to "unknown.xml".
            if (((this.type == 1) || (this.type == 2)) && (CNIcomponent.getStrFromXML(this.xml, "a") != null))
            {
                return CNIcomponent.getStrFromXML(this.xml, "a");
            }
            return "unknown.xml";
        }
        public virtual string getDefaultPath()
        {
            // Same rule for the path under key "b", falling back to the root of drive C.
            if (((this.type == 1) || (this.type == 2)) && (CNIcomponent.getStrFromXML(this.xml, "b") != null))
            {
                return CNIcomponent.getStrFromXML(this.xml, "b");
            }
            return "C:\\";
        }
    }
}
