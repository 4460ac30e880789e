/*
 * Holds one link of man, series, stype and bc values, with static lookups over arrays of such
 * links. getMans calls getStrs with no filters, so it returns each man value once, sorted.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace normeto.libs
{
    public class CLLink
    {
        public string man, series, stype, bc;
        public CLLink(string _man, string _series, string _stype, string _bc)
        {
            man = _man; series = _series; stype = _stype; bc = _bc;           
        }

        public static string[] getMans(CLLink[] links)
        {
            return getStrs(links, null, null);
        }

        /// <summary>
        /// With man null, each man is collected once from the links that pass the stype filter.
        /// With man set, that man's series values are collected, and repeats are kept. A null stype
        /// turns the filter off. Either way the list is sorted with ListViewItemComparer.
        /// </summary>
        public static string[] getStrs(CLLink[] links, string stype, string man)
        {
            List<string> list = new List<string>();
            for (int i = 0; i < links.Length; i++)
                if (stype == null || stype.Equals(links[i].stype))
                    if (man == null)
                    {
                        if (!list.Contains(links[i].man)) list.Add(links[i].man);
                    }
                    else
                        if (man.Equals(links[i].man))
                            list.Add(links[i].series);
            list.Sort(new ListViewItemComparer());
            return list.ToArray();
        }

        /// <summary>
        /// man is the receiver of Equals, so it must not be null. Matching links keep their input
        /// order.
        /// </summary>
        public static CLLink[] getSeries(CLLink[] links, string man)
        {
            List<CLLink> list = new List<CLLink>();
            for (int i = 0; i < links.Length; i++)
                if (man.Equals(links[i].man))
                    list.Add(links[i]);
            return list.ToArray();
        }
    }
}
