using System;
using System.Collections.Generic;

namespace normeto.libs
{
    /// <summary>
    /// A named group of billing codes (diag false) or diagnosis codes (diag true) shown together on
    /// the routing slip. The codes are stored in rslip_groups.codesText as the XML of the list.
    /// </summary>
    public class RSlipGroup
    {
        public int id;
        public string name;
        public bool diag;
        public List<string> codes = new List<string>();

        public RSlipGroup() { }

        public RSlipGroup(int id, string name, string codesXml, bool diag)
        {
            this.id = id;
            this.name = name;
            this.diag = diag;
            if (!string.IsNullOrEmpty(codesXml))
                codes = NORMETOAdmin.Deserialize<List<string>>(codesXml, true) ?? new List<string>();
        }

        public string getXML()
        {
            return NORMETOAdmin.Serialize<List<string>>(codes);
        }
    }
}
