/*
 * Copies entries between NameValueCollection instances without overwriting: addFromOther sends
 * each source key through add, which uses containsKey to skip keys already present.
 */
using System;
using System.Collections.Specialized;

namespace normeto.opti.utilities
{
    public class NORMETONameValueCollection
    {
        public static Boolean containsKey(NameValueCollection nameValCol, String targetKey)
        {
            if (nameValCol == null || nameValCol.Count < 1 || nameValCol.Keys == null || nameValCol.Keys.Count < 1
                || String.IsNullOrEmpty(targetKey)) return false;

            Boolean rtnBool = false;

            foreach (String key in nameValCol.AllKeys)
            {
                // String.Equals is an ordinal, case-sensitive match, so "Id" does not match "id"
                // even where the collection itself treats keys case-insensitively.
                if (!String.Equals(targetKey, key)) continue;
                rtnBool = true;
                break;
            }

            return rtnBool;
        }

        public static void addFromOther(NameValueCollection destNameValCol, NameValueCollection sourceNameValCol)
        {
            if (destNameValCol == null || sourceNameValCol == null || sourceNameValCol.Count < 1 || 
                sourceNameValCol.Keys == null || sourceNameValCol.Keys.Count < 1) return;

            // Get joins a key's values with commas, so a key holding a and b arrives as "a,b"; add
            // drops null keys and null values.
            foreach(String key in sourceNameValCol.AllKeys) add(destNameValCol, key, sourceNameValCol.Get(key));
        }

        public static Boolean add(NameValueCollection nameValColl, String key, String value)
        {
            if (nameValColl == null || String.IsNullOrEmpty(key) || value == null || containsKey(nameValColl, key)) return false;
            else
            {
                nameValColl.Add(key, value);
                return true;
            }
        }

    }
}
