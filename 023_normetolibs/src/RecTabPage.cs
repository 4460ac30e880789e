/*
 * Holds the settings of one tab (a name, a second name in sc_name, a colour number, a summary flag
 * and several display flags) and converts it to and from two text forms: a comma-separated INI
 * line and a "tab" XML element. The INI form carries only the four flags and the two names, so
 * backColor and summaryTab reset to 0 and false when read back from INI. The XML form carries
 * every field except status, save and index.
 */
using System;

namespace normeto.libs
{


    public class RecTabPage
    {
        public bool drug;
        public string name;
        public bool pres;
        public bool save;
        public string sc_name;
        public bool show_old;
        public bool show_scs;
        public int status;

        public int backColor;
        public bool summaryTab;

        [System.Xml.Serialization.XmlIgnore]
        public int index;
        

        public RecTabPage()
        {
        }

        public RecTabPage(bool show_old, bool show_scs, bool pres, bool drug, string sc_name, string name, int backColor, bool summaryTab)
        {
            this.name = name;
            this.show_old = show_old;
            this.show_scs = show_scs;
            this.pres = pres;
            this.sc_name = sc_name;
            this.drug = drug;

            this.backColor = backColor;
            this.summaryTab = summaryTab;
        }

        private char convert(bool val)
        {
            if (val)
                return '1';
            else
                return '0';
        }

        /// <summary>
        /// Fields 0 to 3 become flags, and only the exact value 1 gives true. Field 4 is sc_name,
        /// and fields 5 onward are joined back with commas, so a name may contain commas:
        /// "1,0,0,1,x,Smith, J" gives the name "Smith, J". The line needs at least six fields, and
        /// sc_name cannot hold a comma.
        /// </summary>
        public static RecTabPage readINI(string line)
        {
            var s = line.Split(',');
            var name = s[5];
            for (var i = 6; i < s.Length; i++)
                name = name + ',' + s[i];

            return new RecTabPage(int.Parse(s[0]) == 1, int.Parse(s[1]) == 1, int.Parse(s[2]) == 1, int.Parse(s[3]) == 1, s[4], name, 0, false);
        }

        public virtual string writeINI()
        {
            // ToString() on the first char makes the whole expression string concatenation.
            // Without it, char + ',' would add character codes as integers.
            return convert(show_old).ToString() + ',' + convert(show_scs) + ',' + convert(pres) + ',' + convert(drug) + ',' + sc_name + ',' + name;
        }

        public static RecTabPage parseXML(System.Xml.XmlElement element)
        {
            // A flag is true when its attribute has any non-empty value, so even "0" reads as
            // true. writeXML writes only "1" and leaves the attribute out for false.
            bool o = !string.Empty.Equals(element.GetAttribute("o"));
            bool s = !string.Empty.Equals(element.GetAttribute("s"));
            bool p = !string.Empty.Equals(element.GetAttribute("p"));
            bool d = !string.Empty.Equals(element.GetAttribute("d"));
            string n = element.GetAttribute("n");
            if (n != null)
                n = n.Trim();
            string c = element.GetAttribute("c");
            int backColor = Field.getAttribInt(element, "b");
            bool m = !string.Empty.Equals(element.GetAttribute("m"));

            return new RecTabPage(o, s, p, d, c, n, backColor, m);
        }

        public static void writeXML(System.Xml.XmlDocument doc, RecTabPage r)
        {
            var el = doc.CreateElement("tab");

            if (r.show_old)
                el.SetAttribute("o", "1");
            if (r.show_scs)
                el.SetAttribute("s", "1");
            if (r.pres)
                el.SetAttribute("p", "1");
            if (r.drug)
                el.SetAttribute("d", "1");
            if (r.summaryTab)
                el.SetAttribute("m", "1");
            el.SetAttribute("n", r.name);
            el.SetAttribute("c", r.sc_name);
            Field.setAttribInt(el, "b", r.backColor);

            // doc must already have a root element, since the new tab is appended under
            // DocumentElement.
            doc.DocumentElement.AppendChild(el);
        }

        public override string ToString()
        {
            return name;
        }
    }
}
