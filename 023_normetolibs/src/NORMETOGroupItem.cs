namespace normeto.libs
{
    using System;
    using System.Collections.Generic;

    using normeto.opti.utilities;

    /// <summary>
    /// A named group of ids (employees or locations), kept as XML under &lt;groups&gt; in the
    /// settings data.
    /// </summary>
    [Serializable]
    public class NORMETOGroupItem
    {
        public string groupName;
        public List<int> ids = new List<int>();

        public NORMETOGroupItem() { }

        public NORMETOGroupItem(string groupName)
        {
            this.groupName = groupName;
        }

        public override string ToString()
        {
            return groupName;
        }

        /// <summary>
        /// The groups stored under &lt;groups&gt; in the settings data; none gives an empty list.
        /// </summary>
        public static List<NORMETOGroupItem> getAllGroups(string iniData)
        {
            string xml = CNIcomponent.getStrFromXML(iniData, "groups");
            List<NORMETOGroupItem> groups = Utilities.Deserialize<List<NORMETOGroupItem>>(xml, true);
            return groups ?? new List<NORMETOGroupItem>();
        }

        /// <summary>Whether a group in groups is already called name.</summary>
        public static bool listContainsName(List<NORMETOGroupItem> groups, string name)
        {
            if (groups == null) return false;
            foreach (NORMETOGroupItem g in groups)
                if (g != null && string.Equals(g.groupName, name)) return true;
            return false;
        }
    }
}
