/*
 * Models schedule appointment types as WPF-bindable objects and converts them to and from a flat
 * keyed string. getScheduleApptTypes reads numbered entries through CNIcomponent, each with
 * suffixed keys for flags, duration, ids, color and fee text, and toXML writes one entry back
 * under a given number. Color, Hide and RequireReferral raise PropertyChanged only on a real
 * change. getActiveScheduleApptTypes filters that parse, and getIndex maps a typeid to a 1-based
 * position.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Media;
using System.ComponentModel;

namespace normeto.libs
{
    public class ScheduleApptType : INotifyPropertyChanged
    {
        public string text;
        public int duration;
        public String eppointid;
        public int typeid { get; set; }
        public bool inactive;
        public bool defaultItem;
        private Brush color;
        public bool requireReferral;
        public string gfe_fee;
        public string gfe_desc;
        //Visibility
        private bool hide;

        public ScheduleApptType(string _text, int _typeid, string _eppointid, int _duration, bool _defaultItem, bool _inactive, Brush _color, bool _requireRef, string _gfe_fee, string _gfe_desc)
        {
            this.text = _text;
            this.typeid = _typeid;
            this.eppointid = _eppointid;
            this.duration = _duration;
            this.defaultItem = _defaultItem;
            this.inactive = _inactive;
            // A null brush falls back to Brushes.White; assigning through Color rather than the
            // field also runs OnPropertyChanged, though no handler can be attached yet.
            this.Color = _color ?? Brushes.White;
            this.requireReferral = _requireRef;
            this.gfe_fee = _gfe_fee;
            this.gfe_desc = _gfe_desc;
        }

        public Brush Color
        {
            get { return color; }
            set
            {
                // Only a changed value is stored and announced, so assigning the same brush again
                // raises no event.
                if (color != value)
                {
                    color = value;
                    OnPropertyChanged("Color");
                }
            }
        }
        public string DisplayName
        {
            get { return text; }
        }
        public bool Hide
        {
            get { return hide; }
            set
            {
                if (hide != value)
                {
                    hide = value;
                    OnPropertyChanged("Hide");
                }
            }
        }

        public bool RequireReferral
        {
            get { return requireReferral; }
            set
            {
                if (requireReferral != value)
                {
                    requireReferral = value;
                    OnPropertyChanged("RequireReferral");
                }
            }
        }
        
        /// <summary>
        /// Shifts typeid by one, e.g. typeid 0 gives 1.
        /// </summary>
        public int TypeID_Sched
        {
            get { return typeid + 1; }
        }
        public static ScheduleApptType[] getScheduleApptTypes(string sDefs)
        {
            string name = null;
            List<ScheduleApptType> SchedApptTypes = new List<ScheduleApptType>();
            int i = 0;
            bool defaultExists = false;
            // Entries are numbered 0, 1, 2 and so on, and the loop ends at the first number for
            // which no name comes back, so a gap in the numbering hides every later entry.
            while ((name = CNIcomponent.getLastStrFromXML(sDefs, i.ToString())) != null)
            {
                bool isdefault = CNIcomponent.getBoolFromXML(sDefs, i.ToString() + "d");
                bool isinactive = CNIcomponent.getBoolFromXML(sDefs, i.ToString() + "a");
                String tmpName = name;
                if (tmpName == null) tmpName = "NA " + i;
                // Each leading asterisk is removed and marks the type inactive, e.g. "**Exam"
                // becomes "Exam" with isinactive true even if the a key said false.
                while (tmpName.StartsWith("*"))
                {
                    tmpName = tmpName.Substring(1);
                    isinactive = true;
                }
                //if item is deleted, change its description and inactive value.
                string desc = tmpName;
                // An empty name gets a 1-based label, e.g. entry 2 becomes "Appt Type 3".
                if (String.IsNullOrEmpty(desc))
                {
                    desc = "Appt Type " + (i + 1);
                }
                int duration = CNIcomponent.getIntFromXML(sDefs, i.ToString() + "t");
                String eppointid = CNIcomponent.getStrFromXML(sDefs, i.ToString() + "e");
                String value = CNIcomponent.getStrFromXML(sDefs, i.ToString() + "n");

                //OLD WAT OF COLORING CODE: DO NOT TOUCH THIS
                Brush color = null;
                String color_str = CNIcomponent.getStrFromXML(sDefs, i.ToString() + "c");
                int possible_int;
                // A c value that does not parse as an int leaves color null, which the constructor
                // turns into white.
                if (Int32.TryParse(color_str, out possible_int))
                {
                    color = ConvertOldARGB(possible_int);
                }
                int id = 0;
                // An empty n key falls back to the entry number; a non-numeric one makes int.Parse
                // throw FormatException and aborts the whole parse.
                if (String.IsNullOrEmpty(value))
                    id = i;
                else
                    id = int.Parse(value);
                // The first entry with id 0 keeps it and later ones take their entry number, e.g.
                // entries 0 and 3 both stored with n 0 end with ids 0 and 3.
                if (id == 0)
                {
                    //id for the default is always 0 in mr1
                    if (defaultExists) id = i; //id is just for insert. only one id can be 0, or no appts will be saved
                    else defaultExists = true;
                }

                //new ones
                bool requireReferral = CNIcomponent.getBoolFromXML(sDefs, i.ToString() + "r");
                string gfe_fee = CNIcomponent.getStrFromXML(sDefs, i.ToString() + "g");
                string gfe_desc = CNIcomponent.getStrFromXML(sDefs, i.ToString() + "h");
                ScheduleApptType type = new ScheduleApptType(desc, id, eppointid, duration, isdefault, isinactive, color, requireReferral, gfe_fee, gfe_desc);
                SchedApptTypes.Add(type);
                i++;
            }
            return SchedApptTypes.ToArray();
        }

        /// <summary>
        /// Uses the same suffixes getScheduleApptTypes reads; entries must be written with
        /// consecutive numbers from 0 for that loop to read them all back.
        /// </summary>
        public string toXML(int num)
        {
            string xml = "";
            xml += CNIcomponent.makexml(text, num.ToString());
            xml += CNIcomponent.makexml(duration.ToString(), num.ToString() + "t");
            xml += CNIcomponent.makexml(eppointid, num.ToString() + "e");
            xml += CNIcomponent.makexml(typeid.ToString(), num.ToString() + "n");
            xml += CNIcomponent.makexml(defaultItem, num.ToString() + "d");
            xml += CNIcomponent.makexml(inactive, num.ToString() + "a");
            xml += CNIcomponent.makexml(requireReferral, num.ToString() + "r");
            xml += CNIcomponent.makexml(gfe_fee, num.ToString() + "g");//gfe_fee
            xml += CNIcomponent.makexml(gfe_desc, num.ToString() + "h");//gfe_desc
            return xml;
        }
		public override string ToString() {
			return this.text;
		}
        /// <summary>
        /// This returns the index of search typeid in the passed in ScheduleApptType[] where 1 is the first index
        /// and 0 implies not found or null array.
        /// </summary>
        /// <param name="stypes"></param>
        /// <param name="typec"></param>
        /// <returns></returns>
        public static int getIndex(ScheduleApptType[] stypes, int typec) {
            // Returns the first match, so duplicate typeids resolve to the earliest, e.g. typeid 7
            // at array position 2 gives 3; a null element throws NullReferenceException.
            if (stypes == null) return 0;
            for (int i = 0; i < stypes.Length; i++)
                if (stypes[i].typeid == typec) return i + 1;
            return 0;
        }

        //OLD WAT OF COLORING CODE: DO NOT TOUCH THIS

        public static SolidColorBrush ConvertOldARGB(int argb)
        {
            // BitConverter orders bytes by machine endianness; on a little-endian machine ba[3] is
            // the high byte, so 0xFF336699 yields alpha FF, red 33, green 66, blue 99.
            byte[] ba = BitConverter.GetBytes(argb);
            return new SolidColorBrush(System.Windows.Media.Color.FromArgb(ba[3], ba[2], ba[1], ba[0]));
        }

        public static Brush ConvertStrToBrush(string colorStr)
        {
            // Parses XAML text into a brush; text that is not XAML, or not a Brush, throws from
            // XamlReader or the cast.
            System.IO.StringReader sr = new System.IO.StringReader(colorStr);
            System.Xml.XmlReader xr = System.Xml.XmlReader.Create(sr); ;
            Brush brush = (Brush)System.Windows.Markup.XamlReader.Load(xr);
            return brush;
        }

        public static string ConvertBrushToStr(Brush brush)
        {
            // Produces the XAML text that ConvertStrToBrush can read back.
            string str = System.Windows.Markup.XamlWriter.Save(brush);
            return str;
        }

        public static ScheduleApptType[] getActiveScheduleApptTypes(string sDefs)
        {
            ScheduleApptType[] allAppt = getScheduleApptTypes(sDefs);
            // Removes from a copy while iterating the original array, since changing a List inside
            // its own foreach would throw; Remove matches by reference because Equals is not
            // overridden.
            List<ScheduleApptType> active = new List<ScheduleApptType>(allAppt);
            foreach (ScheduleApptType appt in allAppt)
            {
                if (appt.inactive) active.Remove(appt);    
            }
            return active.ToArray();
        }
        /// <summary>
        /// Boiler plate INotifyPropertyChanged implementation,
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = "")
        {
            // The null-conditional call skips raising when nothing has subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
