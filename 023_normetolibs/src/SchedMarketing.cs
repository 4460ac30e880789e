/*
 * Describes marketing fields from a schedule definition and keeps their values in a JSON object
 * keyed by field id. getSchedMarketing reads the field list from the "market" element of the
 * definitions. getMarketValue, getChecked and getComboIndex read a field's value by id, addValue
 * writes or clears one, and getMarketIds lists the numeric keys present. Values travel as JSON
 * strings, so each call parses the string again.
 */
using normeto.opti.utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace normeto.libs
{
    public class SchedMarketing
    {
        /// <summary>
        /// id for matching with JSON
        /// </summary>
        public int id;

        public enum MarketType
        {
            /// <summary>
            /// Yes/No
            /// </summary>
            CheckBox,
            /// <summary>
            /// String
            /// </summary>
            TextBox,
            /// <summary>
            /// Combobox
            /// </summary>
            Combobox
        }

        public MarketType type;

        /// <summary>
        /// Description of the label or text
        /// </summary>
        public string name;

        /// <summary>
        /// ComboBox
        /// </summary>
        public string[] items;

        public static SchedMarketing[] getSchedMarketing(string schedDefs)
        {
            // Returns null when the "market" element is missing or empty, so callers must check
            // before iterating.
            string xml = CNIcomponent.getStrFromXML(schedDefs, "market");
            if (!string.IsNullOrEmpty(xml))
            {
                return normeto.opti.utilities.Utilities.json2obj<SchedMarketing[]>(xml);
            } else
                return null;
            
        }

        public static bool getChecked(SchedMarketing sm, string json)
        {
            string val = getMarketValue(sm.id, json);
            // Only the exact string "1" counts as checked; null, "" or "true" all give false.
            return string.Equals("1", val);
        }

        public static int getComboIndex(SchedMarketing sm, string json)
        {
            string val = getMarketValue(sm.id, json);
            // Empty json and a missing key both give index 0, while a stored value not found in
            // items gives -1 from Array.IndexOf.
            if (string.IsNullOrEmpty(val))
                return 0;
            else
                return Array.IndexOf(sm.items, val);
        }

        public static string getMarketValue(int id, string json)
        {
            // Empty json gives "" but a missing key gives null, so the two cases return different
            // values.
            if (string.IsNullOrEmpty(json))
                return "";
            else
            {
                JObject jo = JObject.Parse(json);
                if (jo.ContainsKey(id.ToString()))
                {
                    string val = jo.Value<string>((object)id.ToString());
                    return val;
                } else
                    return null;
            }
        }

        public static string addValue(string json, string id, string val)
        {
            JObject jo;
            if (!string.IsNullOrEmpty(json))
                jo = JObject.Parse(json);
            else
                jo = new JObject();
            // An empty val leaves a new key unadded and sets an existing key to null rather than
            // removing it.
            if (string.IsNullOrEmpty(val))
            {
                if (jo.ContainsKey(id))
                    jo[id] = null;
            }
            else if (jo.ContainsKey(id))
                jo[id] = val;
            else
                jo.Add(id, val);
            return jo.ToString();
        }

        public static int []getMarketIds(string json)
        {
            if (string.IsNullOrEmpty(json))
                return new int[0];
            else
            {
                JObject jo = JObject.Parse(json);
                List<int> ids = new List<int>();
                foreach(JProperty prop in jo.Properties()) {
                    int val = 0;
                    // Keys that aren't integers are skipped; a key "12" yields 12.
                    if (int.TryParse(prop.Name, out val))
                        ids.Add(val);
                }
                return ids.ToArray();
            }
        }
    }
}
