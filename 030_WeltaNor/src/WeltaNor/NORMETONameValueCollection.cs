/*
 * Adds single-valued entries to a NameValueCollection without overwriting any. add rejects a null
 * collection, an empty key, a null value or a key that is already present. addFromOther feeds
 * every key of a source collection through add.
 */
using System;
using System.Collections.Specialized;
using System.Linq;

namespace VelteRix
{
    public class NORMETONameValueCollection
    {
        public static bool containsKey(NameValueCollection nameValCol, string targetKey)
        {
            if (nameValCol == null || nameValCol.Count < 1 || nameValCol.Keys == null || nameValCol.Keys.Count < 1 || string.IsNullOrEmpty(targetKey)) return false;

            foreach (string key in nameValCol.AllKeys)
            {
                // string.Equals is ordinal and case-sensitive, so "Id" and "ID" count as different
                // keys here.
                if (!string.Equals(targetKey, key)) continue;
                return true;
            }
            return false;
        }

        public static void addFromOther(NameValueCollection destNameValCol, NameValueCollection sourceNameValCol)
        {
            if (destNameValCol == null || sourceNameValCol == null || sourceNameValCol.Count < 1 || sourceNameValCol.Keys == null || sourceNameValCol.Keys.Count < 1) return;

            // When a source key holds several values, Get returns them as one comma-joined string,
            // and that string is copied as a single value. Keys already in the destination keep
            // their existing values.
            foreach (string key in sourceNameValCol.AllKeys) add(destNameValCol, key, sourceNameValCol.Get(key));
        }

        public static bool add(NameValueCollection nameValColl, string key, string value)
        {
            // The method never appends to or replaces an existing key; it returns false instead.
            if (nameValColl == null || string.IsNullOrEmpty(key) || value == null || containsKey(nameValColl, key)) return false;

            nameValColl.Add(key, value);
            return true;
        }
    }
}
