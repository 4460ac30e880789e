using System;
using System.Collections.Generic;
using normeto.libs;
using Frame = ImportZenvedexUPCCD.Frame;

namespace Insight3
{
    public partial class invPage_edit
    {
        /// <summary>
        /// The distinct non-empty values the frames hold under one field of their xml (for
        /// example "e" material, "f" style), after the given values, sorted.
        /// </summary>
        public static string[] getUnique(Frame[] frames, string pattern, string[] existing)
        {
            SortedSet<string> values = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
            if (existing != null)
                foreach (string s in existing)
                    if (!string.IsNullOrEmpty(s)) values.Add(s);
            if (frames != null)
                foreach (Frame f in frames)
                {
                    if (f == null) continue;
                    string s = CNIcomponent.getStrFromXML(f.getXML(), pattern);
                    if (!string.IsNullOrEmpty(s)) values.Add(s.Trim());
                }
            return new List<string>(values).ToArray();
        }
    }
}
