/*
 * Holds signature-on-file flags and file details. TabletInfo adds legal text, a name and an id,
 * and converts to and from an XML fragment of single-letter tags through CNIcomponent.
 */
namespace normeto.libs
{
    /// <summary>
    /// Plain holder of the four flags plus filename, type and desc; every field is public and can
    /// be changed after construction.
    /// </summary>
    public class TabletReturn
    {
        public bool sig_on_file, sig_on_file_primary, sig_on_file_hipaa, save_file;
        public string filename;
        public string type;
        public string desc;

        public TabletReturn(bool _sig_on_file, bool _sig_on_file_primary, bool _sig_on_file_hipaa, bool _save_file, string _filename, string _type, string _desc)
        {
            sig_on_file = _sig_on_file;
            sig_on_file_primary = _sig_on_file_primary;
            sig_on_file_hipaa = _sig_on_file_hipaa;
            save_file = _save_file;
            filename = _filename;
            type = _type;
            desc = _desc;
        }
    }

    public class TabletInfo: TabletReturn
    {
        public string legal;
        public string name;
        public int id;

        /// <summary>
        /// Tags a–d feed the flags, f and g the type and desc, h and i the legal text and name;
        /// filename is set to empty rather than read from tag e, and id comes from the caller.
        /// </summary>
        public TabletInfo(string xml, int _id): base(CNIcomponent.getBoolFromXML(xml, "a"), CNIcomponent.getBoolFromXML(xml, "b"), CNIcomponent.getBoolFromXML(xml, "c"), CNIcomponent.getBoolFromXML(xml, "d"), "", CNIcomponent.getStrFromXML(xml, "f"), CNIcomponent.getStrFromXML(xml, "g"))
        {
            legal = CNIcomponent.getStrFromXML(xml, "h");
            name = CNIcomponent.getStrFromXML(xml, "i");
            id = _id;
        }

        /// <summary>
        /// Writes tags a through i in order, filename included as e; id is not written, so it must
        /// be passed again when rebuilding from this XML.
        /// </summary>
        public string getXML()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append(CNIcomponent.makexml(sig_on_file, "a")).Append(CNIcomponent.makexml(sig_on_file_primary, "b")).Append(CNIcomponent.makexml(sig_on_file_hipaa, "c"));
            sb.Append(CNIcomponent.makexml(save_file, "d")).Append(CNIcomponent.makexml(filename, "e")).Append(CNIcomponent.makexml(type, "f")).Append(CNIcomponent.makexml(desc, "g"));
            sb.Append(CNIcomponent.makexml(legal, "h")).Append(CNIcomponent.makexml(name, "i"));
            return sb.ToString();
        }

        public TabletInfo(bool _sig_on_file, bool _sig_on_file_primary, bool _sig_on_file_hipaa, bool _save_file, string _filename, string _type, string _desc, 
            string _legal, int _id, string _name): base(_sig_on_file, _sig_on_file_primary, _sig_on_file_hipaa, _save_file, _filename, _type, _desc)
        {
            legal = _legal;
            name = _name;
            id = _id;
        }

        /// <summary>
        /// Text form is the name alone, so two entries with equal names print the same.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }
}
