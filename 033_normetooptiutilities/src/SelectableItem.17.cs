using System;

using System.Collections.Generic;


using normeto.opti.utilities;

#pragma warning disable IDE1006 // Naming Styles

namespace normeto.opti.utilities
{
    public partial class SelectableItem : SelectableObject, System.ICloneable
    {
        #region MoreGranularRace

        /// <summary>
        /// SelectableItem
        /// </summary>
        /// <returns></returns>
        public static List<SelectableItem> getMoreGranularRaceList()
        {
            // Fast path: once the flag is true the cached list is returned without taking the lock
            // at all.
            if (!moreGranularRaceList_isInit)
            {
                // Threads that find the flag false wait on moreGranularRaceList_lockObj, so only
                // one of them at a time can reach the build step.
                lock (moreGranularRaceList_lockObj)
                {
                    // Second check inside the lock: a thread that waited while another thread
                    // built the list now sees the flag true and skips the rebuild, so the field is
                    // assigned only once.
                    if (!moreGranularRaceList_isInit)
                    {
                        // Built from getMoreGranularRaceArr(), so the first call here also
                        // triggers that array's own lazy build while this lock is held. The list
                        // keeps the array's order and is the source for both sorted race lists.
                        moreGranularRaceList = NORMETOArray.ToList<SelectableItem>(getMoreGranularRaceArr(), false);

                        // The flag is set after the assignment, so the unlocked check above only
                        // turns true once the field holds the list.
                        moreGranularRaceList_isInit = true;
                    }
                }
            }

            // Every caller receives this same List instance. Adding, removing or reordering items
            // through it changes what later callers get, and it also changes any sorted race list
            // that has not yet been built from it.
            return moreGranularRaceList;
        }

        /// <summary>
        /// SelectableItem
        /// </summary>
        /// <returns></returns>
        public static List<SelectableItem> getMoreGranularRaceCodeSortedList()
        {
            // Same check, lock and recheck pattern as getMoreGranularRaceList, with its own flag
            // and lock object so this list can be built independently of the other race caches.
            if (!moreGranularRaceCodeSortedList_isInit)
            {
                lock (moreGranularRaceCodeSortedList_lockObj)
                {
                    if (!moreGranularRaceCodeSortedList_isInit)
                    {
                        // The shared race list is copied into a new List before sorting, so the
                        // unsorted cache keeps its original order. Sorting the shared list in
                        // place would reorder what getMoreGranularRaceList returns to every
                        // caller.
                        moreGranularRaceCodeSortedList = new List<SelectableItem>(getMoreGranularRaceList());
                        // Sorts the copy with the comparer returned by CompareCode(). List.Sort is
                        // not a stable sort, so items the comparer reports as equal may come out
                        // in any relative order.
                        moreGranularRaceCodeSortedList.Sort(CompareCode());

                        // The flag is set only after sorting finishes, not after the copy is made,
                        // so it turns true only once the list is in its final order.
                        moreGranularRaceCodeSortedList_isInit = true;
                    }
                }
            }

            // Returned without copying; callers share this instance just as they share the
            // unsorted list.
            return moreGranularRaceCodeSortedList;
        }

        /// <summary>
        /// SelectableItem
        /// </summary>
        /// <returns></returns>
        public static List<SelectableItem> getMoreGranularRaceDescSortedList()
        {
            // Text-ordered counterpart of getMoreGranularRaceCodeSortedList, guarded by its own
            // flag and lock object.
            if (!moreGranularRaceDescSortedList_isInit)
            {
                lock (moreGranularRaceDescSortedList_lockObj)
                {
                    if (!moreGranularRaceDescSortedList_isInit)
                    {
                        // Takes its own copy of the base list, so the code-sorted and text-sorted
                        // race lists never share a List instance and sorting one cannot disturb
                        // the other.
                        moreGranularRaceDescSortedList = new List<SelectableItem>(getMoreGranularRaceList());
                        // Orders the copy with the comparer returned by CompareText(). As with the
                        // code sort, equal keys have no guaranteed relative order.
                        moreGranularRaceDescSortedList.Sort(CompareText());

                        moreGranularRaceDescSortedList_isInit = true;
                    }
                }
            }

            return moreGranularRaceDescSortedList;
        }

        /// <summary>
        /// SelectableItem
        /// </summary>
        /// <returns></returns>
        public static SelectableItem[] getMoreGranularRaceDescSortedArr()
        {
            // Array form of the text-sorted race list. Calling this first builds, in turn, the
            // base race array, the base list and the text-sorted list, each under its own lock,
            // before the conversion runs.
            if (!moreGranularRaceDescSortedArr_isInit)
            {
                lock (moreGranularRaceDescSortedArr_lockObj)
                {
                    if (!moreGranularRaceDescSortedArr_isInit)
                    {
                        // Converted from the cached text-sorted list, so the array reflects that
                        // list's contents and order at the moment of the first call. Later changes
                        // to the list are not carried over, because this branch never runs again
                        // once the flag is set.
                        moreGranularRaceDescSortedArr = ValneVo.ToArray<SelectableItem>(getMoreGranularRaceDescSortedList());

                        moreGranularRaceDescSortedArr_isInit = true;
                    }
                }
            }

            // The same array instance is returned on every call.
            return moreGranularRaceDescSortedArr;
        }

        /// <summary>
        /// Maps a granular code to the code of its top-level entry through the linking table, whose
        /// rows hold a code in column 0 and a dotted parent path in column 1. Example: if the
        /// matching row holds {code, "A.B"}, the prefix before the first dot, "A", is looked up in
        /// column 1 of rows 0 to 11. The column 0 value of the first such row holding exactly "A"
        /// is returned.
        /// </summary>
        public static string getLinkingFromGranular(string code)
        {
            // Linear scan in table order. A code that equals no row's column 0 falls through every
            // row and ends at the empty-string return; a null code matches only a row whose column
            // 0 is also null.
            for (int i = 0; i < linking.Length; i++)
            {
                if (string.Equals(code, linking[i][0]))
                {
                    // Column 1 of the matched row is the parent path. It must not be null, because
                    // IndexOf is called on it directly.
                    string ths_parentStr = linking[i][1];
                    // Position of the first dot only, so a path such as "A.B.C" is cut to "A", not
                    // to "A.B".
                    int lndx = ths_parentStr.IndexOf('.');

                    // No dot means the whole path is already the prefix.
                    if(lndx == -1)
                    {
                        // Setting lndx to the full length makes the Substring below return the
                        // whole string; for example "A" stays "A".
                        lndx = ths_parentStr.Length;
                    }

                    // Only rows 0 to 11 of linking are then searched for this prefix, so those
                    // first twelve rows must exist and must hold the entries the prefixes point
                    // to. The comparison is exact and case-sensitive.
                    string ths_toInspect = ths_parentStr.Substring(0, lndx);

                    // now find the actual value needed
                    for(int k = 0; k < 12; k += 1)
                    {
                        // match
                        if (ths_toInspect.Equals(linking[k][1]))
                        {
                            // The first row among 0 to 11 whose column 1 equals the prefix
                            // supplies the result. If none of them match, the outer loop keeps
                            // going, so a later row with the same code in column 0 can still
                            // produce a result.
                            return linking[k][0];
                        }
                    }
                }
            }

            // Reached when no row matches the code, or when no matching row's prefix is found
            // among rows 0 to 11. This path returns an empty string, never null.
            return "";
        }

        #endregion

        #region Languages

        /// <summary>
        /// Column indexes into each langLinking row. Column 0 holds the three-letter code and
        /// column 1 the two-letter code, and every lookup in this region reads the table through
        /// these two constants.
        /// </summary>
        const int CONST_3LETTER_IND = 0;
        const int CONST_2LETTER_IND = 1;

        /// <summary>
        /// Converts the language name input as an Applet value to a Human Readible value.
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static string convertLang(string code)
        {
            // Scans langLinking for the first row whose three-letter column equals code and
            // returns that row's two-letter column. Unlike convert3LetterTo2LetterLanguageCode, it
            // does not reject null or empty input. On no match it hands back the input unchanged,
            // so an unknown code returns itself rather than null.
            for (int i = 0; i < langLinking.Length; i++)
            {
                if (string.Equals(code, langLinking[i][CONST_3LETTER_IND]))
                {
                    // First match wins; any later row with the same three-letter code is never
                    // reached.
                    return langLinking[i][CONST_2LETTER_IND];
                }
            }
            // did not find a match
            return code;
        }

        /// <summary>
        /// Converts a 2 letter language code to its 3 letter language code.
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static string convert2LetterTo3LetterLanguageCode(string code)
        {
            // Null or empty input returns null at once, without scanning the table.
            if (string.IsNullOrEmpty(code))
            {
                return null;
            }

            // Reverse of convert3LetterTo2LetterLanguageCode: the scan matches column 1, the
            // two-letter code, and reads column 0 of the first matching row.
            for (int i = 0; i < langLinking.Length; i++)
            {
                if (string.Equals(code, langLinking[i][CONST_2LETTER_IND]))
                {
                    // Only the first row with this two-letter code is used, so if two rows share a
                    // two-letter code, the earlier row's three-letter code always wins.
                    return langLinking[i][CONST_3LETTER_IND];
                }
            }
            // did not find a match
            return null;
        }

        /// <summary>
        /// Converts a 3 letter language code to its 2 letter language code.
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static string convert3LetterTo2LetterLanguageCode(string code)
        {

            // Same guard as the two-to-three conversion: null or empty input gives null.
            if (string.IsNullOrEmpty(code))
            {
                return null;
            }

            // Same match as convertLang, but a miss returns null instead of echoing the input, so
            // a caller can tell a converted value from an unknown code.
            for (int i = 0; i < langLinking.Length; i++)
            {
                if (string.Equals(code, langLinking[i][CONST_3LETTER_IND]))
                {
                    return langLinking[i][CONST_2LETTER_IND];
                }

            }
            // did not find a match
            return null;
        }

        #endregion

        #region MoreGranularEthnicity

        /// <summary>
        /// SelectableItem
        /// </summary>
        /// <returns></returns>
        public static SelectableItem[] getMoreGranularEthnicityArr()
        {
            // Fast path for the cached ethnicity array. This is the root of the ethnicity chain,
            // and every other ethnicity getter eventually calls it.
            if (!moreGranularEthnicityArr_isInit)
            {
                lock (moreGranularEthnicityArr_lockObj)
                {
                    // Rechecked under moreGranularEthnicityArr_lockObj, so concurrent first
                    // callers build the array only once.
                    if (!moreGranularEthnicityArr_isInit)
                    {
                        // Every entry passes the same third constructor value. "U" and "ASKU" come
                        // first, and the remaining entries follow in alphabetical order of their
                        // text. The unsorted list and array therefore show those two choices at
                        // the top, while the sorted variants place them wherever their comparer
                        // does.
                        moreGranularEthnicityArr = new SelectableItem[] {
                        new SelectableItem("U", "Unknown", "2.16.840.1.113883.6.238"),
                        new SelectableItem("ASKU", "Patient Declined to Specify", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2138-6", "Andalusian", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2166-7", "Argentinean", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2139-4", "Asturian", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2142-8", "Belearic Islander", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2167-5", "Bolivian", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2163-4", "Canal Zone", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2145-1", "Canarian", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2140-2", "Castillian", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2141-0", "Catalonian", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2155-0", "Central American", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2162-6", "Central American Indian", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2151-9", "Chicano", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2168-3", "Chilean", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2169-1", "Colombian", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2156-8", "Costa Rican", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2176-6", "Criollo", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2182-4", "Cuban", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2184-0", "Dominican", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2170-9", "Ecuadorian", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2143-6", "Gallego", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2157-6", "Guatemalan", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2135-2", "Hispanic or Latino", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2158-4", "Honduran", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2152-7", "La Raza", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2178-2", "Latin American", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2148-5", "Mexican", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2149-3", "Mexican American", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2153-5", "Mexican American Indian", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2150-1", "Mexicano", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2159-2", "Nicaraguan", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2186-5", "Not Hispanic or Latino", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2160-0", "Panamanian", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2171-7", "Paraguayan", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2172-5", "Peruvian", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2180-8", "Puerto Rican", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2161-8", "Salvadoran", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2165-9", "South American", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2175-8", "South American Indian", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2137-8", "Spaniard", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2146-9", "Spanish Basque", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2173-3", "Uruguayan", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2144-4", "Valencian", "2.16.840.1.113883.6.238"),
                        new SelectableItem("2174-1", "Venezuelan", "2.16.840.1.113883.6.238"),
                    };

                        // The flag is set after the whole array is assigned, so the unlocked check
                        // only passes once the array exists.
                        moreGranularEthnicityArr_isInit = true;
                    }
                }
            }

            // Callers share this array, so writing an element through it changes what every later
            // caller sees, including lists built from it afterwards.
            return moreGranularEthnicityArr;
        }

        /// <summary>
        /// SelectableItem
        /// </summary>
        /// <returns></returns>
        public static List<SelectableItem> getMoreGranularEthnicityList()
        {
            // Cached list view of the ethnicity array, using the same double-checked pattern with
            // its own flag and lock.
            if (!moreGranularEthnicityList_isInit)
            {
                lock (moreGranularEthnicityList_lockObj)
                {
                    if (!moreGranularEthnicityList_isInit)
                    {
                        // getMoreGranularEthnicityArr() is called while this lock is held, so its
                        // own lock is taken inside this one. Every chained getter in this class
                        // nests its locks the same way, from the derived cache down to its source.
                        moreGranularEthnicityList = NORMETOArray.ToList<SelectableItem>(getMoreGranularEthnicityArr(), false);

                        moreGranularEthnicityList_isInit = true;
                    }
                }
            }

            return moreGranularEthnicityList;
        }

        /// <summary>
        /// SelectableItem
        /// </summary>
        /// <returns></returns>
        public static List<SelectableItem> getMoreGranularEthnicityCodeSortedList()
        {
            if (!moreGranularEthnicityCodeSortedList_isInit)
            {
                lock (moreGranularEthnicityCodeSortedList_lockObj)
                {
                    if (!moreGranularEthnicityCodeSortedList_isInit)
                    {
                        // A separate copy of the base ethnicity list, so the code sort below
                        // leaves the shared unsorted list in its original order.
                        moreGranularEthnicityCodeSortedList = new List<SelectableItem>(getMoreGranularEthnicityList());
                        // Sorted with the comparer from CompareCode(); items it reports as equal
                        // have no guaranteed relative order.
                        moreGranularEthnicityCodeSortedList.Sort(CompareCode());

                        moreGranularEthnicityCodeSortedList_isInit = true;
                    }
                }
            }

            return moreGranularEthnicityCodeSortedList;
        }

        /// <summary>
        /// SelectableItem
        /// </summary>
        /// <returns></returns>
        public static List<SelectableItem> getMoreGranularEthnicityDescSortedList()
        {
            if (!moreGranularEthnicityDescSortedList_isInit)
            {
                lock (moreGranularEthnicityDescSortedList_lockObj)
                {
                    if (!moreGranularEthnicityDescSortedList_isInit)
                    {
                        // Another independent copy of the base list, so the text-sorted and
                        // code-sorted ethnicity lists never alias each other.
                        moreGranularEthnicityDescSortedList = new List<SelectableItem>(getMoreGranularEthnicityList());
                        // Ordered with the comparer from CompareText().
                        moreGranularEthnicityDescSortedList.Sort(CompareText());

                        moreGranularEthnicityDescSortedList_isInit = true;
                    }
                }
            }

            return moreGranularEthnicityDescSortedList;
        }

        /// <summary>
        /// SelectableItem
        /// </summary>
        /// <returns></returns>
        public static SelectableItem[] getMoreGranularEthnicityDescSortedArr()
        {
            if (!moreGranularEthnicityDescSortedArr_isInit)
            {
                lock (moreGranularEthnicityDescSortedArr_lockObj)
                {
                    if (!moreGranularEthnicityDescSortedArr_isInit)
                    {
                        // Array form of the text-sorted ethnicity list, fixed at the moment of the
                        // first call. It is built after, and from, the text-sorted list, which
                        // this call creates first if it does not exist yet.
                        moreGranularEthnicityDescSortedArr = ValneVo.ToArray<SelectableItem>(getMoreGranularEthnicityDescSortedList());

                        moreGranularEthnicityDescSortedArr_isInit = true;
                    }
                }
            }

            return moreGranularEthnicityDescSortedArr;
        }

        #endregion

        #region GenderIdentity

        /// <summary>
        /// SelectableItem
        /// </summary>
        /// <returns></returns>
        public static SelectableItem[] getGenderIdentityArr()
        {
            // Root of the gender identity chain; the list and both sorted views all derive from
            // this cached array.
            if (!genderIdentityArr_isInit)
            {
                lock (genderIdentityArr_lockObj)
                {
                    if (!genderIdentityArr_isInit)
                    {
                        // Entries use the two-argument constructor, so unlike the race, ethnicity
                        // and marital status entries they are given no third value. "ASKU" and
                        // "OTH" sit at the two ends in this unsorted order.
                        genderIdentityArr = new SelectableItem[] {
                        new SelectableItem("ASKU", "Decline to answer"),
                        new SelectableItem("446151000124109", "Identifies as Male"),
                        new SelectableItem("446141000124107", "Identifies as Female"),
                        new SelectableItem("407377005", "Female-to-Male (FTM)/Transgender Male/Trans Man."),
                        new SelectableItem("407376001", "Male-to-Female (MTF)/Transgender Female/Trans Woman"),
                        new SelectableItem("446131000124102", "Genderqueer, neither exclusively male nor female"),
                        new SelectableItem("OTH", "Additional gender category (or other)"),
                        };

                        // The flag is set only after the array is fully assigned.
                        genderIdentityArr_isInit = true;
                    }
                }
            }

            return genderIdentityArr;
        }

        /// <summary>
        /// SelectableItem
        /// </summary>
        /// <returns></returns>
        public static List<SelectableItem> getGenderIdentityList()
        {
            if (!genderIdentityList_isInit)
            {
                lock (genderIdentityList_lockObj)
                {
                    if (!genderIdentityList_isInit)
                    {
                        // Wraps the cached gender identity array and keeps its order; this list is
                        // the source for both sorted gender identity lists.
                        genderIdentityList = NORMETOArray.ToList<SelectableItem>(getGenderIdentityArr(), false);

                        genderIdentityList_isInit = true;
                    }
                }
            }

            return genderIdentityList;
        }

        /// <summary>
        /// SelectableItem
        /// </summary>
        /// <returns></returns>
        public static List<SelectableItem> getGenderIdentityCodeSortedList()
        {
            if (!genderIdentityCodeSortedList_isInit)
            {
                lock (genderIdentityCodeSortedList_lockObj)
                {
                    if (!genderIdentityCodeSortedList_isInit)
                    {
                        // A separate copy of the base list, so the code sort does not reorder the
                        // shared unsorted list.
                        genderIdentityCodeSortedList = new List<SelectableItem>(getGenderIdentityList());
                        // Sorted with the comparer from CompareCode().
                        genderIdentityCodeSortedList.Sort(CompareCode());

                        genderIdentityCodeSortedList_isInit = true;
                    }
                }
            }

            return genderIdentityCodeSortedList;
        }

        /// <summary>
        /// SelectableItem
        /// </summary>
        /// <returns></returns>
        public static List<SelectableItem> getGenderIdentityDescSortedList()
        {
            if (!genderIdentityDescSortedList_isInit)
            {
                lock (genderIdentityDescSortedList_lockObj)
                {
                    if (!genderIdentityDescSortedList_isInit)
                    {
                        // An independent copy of the base list, sorted by the comparer from
                        // CompareText().
                        genderIdentityDescSortedList = new List<SelectableItem>(getGenderIdentityList());
                        genderIdentityDescSortedList.Sort(CompareText());

                        genderIdentityDescSortedList_isInit = true;
                    }
                }
            }

            return genderIdentityDescSortedList;
        }

        /// <summary>
        /// SelectableItem
        /// </summary>
        /// <returns></returns>
        public static SelectableItem[] getGenderIdentityDescSortedArr()
        {
            if (!genderIdentityDescSortedArr_isInit)
            {
                lock (genderIdentityDescSortedArr_lockObj)
                {
                    if (!genderIdentityDescSortedArr_isInit)
                    {
                        // Array form of the text-sorted gender identity list, cached after the
                        // first call and returned as the same instance from then on.
                        genderIdentityDescSortedArr = ValneVo.ToArray<SelectableItem>(getGenderIdentityDescSortedList());

                        genderIdentityDescSortedArr_isInit = true;
                    }
                }
            }

            return genderIdentityDescSortedArr;
        }

        #endregion

        #region MaritalStatus

        /// <summary>
        /// Marital Status Selectable List
        /// </summary>
        public static SelectableItem[] maritalstatus
        {
            // No caching: each read builds a new array of new items. Callers can therefore change
            // the result freely, but every read costs an allocation, and two reads never return
            // the same instance.
            get
            {
                // Every entry passes the same third constructor value, as the race and ethnicity
                // tables do.
                return new SelectableItem[] {
                new SelectableItem("A", "Annulled", "2.16.840.1.113883.5.2"),
                new SelectableItem("D", "Divorced", "2.16.840.1.113883.5.2"),
                new SelectableItem("T", "Domestic partner", "2.16.840.1.113883.5.2"),
                new SelectableItem("I", "Interlocutory", "2.16.840.1.113883.5.2"),
                new SelectableItem("L", "Legally Separated", "2.16.840.1.113883.5.2"),
                new SelectableItem("M", "Married", "2.16.840.1.113883.5.2"),
                new SelectableItem("S", "Never Married", "2.16.840.1.113883.5.2"),
                new SelectableItem("P", "Polygamous", "2.16.840.1.113883.5.2"),
                new SelectableItem("W", "Widowed", "2.16.840.1.113883.5.2"),
                };
            }

        }

        /// <summary>
        /// MaritalStatus
        /// </summary>
        /// <returns></returns>

        public static List<SelectableItem> getMaritalstatusCodeSortedList()
        {
            // The only cached marital status view; it follows the same check, lock and recheck
            // pattern.
            if (!maritalstatusCodeSortedList_isInit)
            {
                lock (maritalstatusCodeSortedList_lockObj)
                {
                    if (!maritalstatusCodeSortedList_isInit)
                    {
                        // Reads the maritalstatus property once, so this list holds its own item
                        // instances, separate from any array a later read of the property returns.
                        maritalstatusCodeSortedList = NORMETOArray.ToList<SelectableItem>(maritalstatus, false);
                        // Sorted directly, without an extra copy: no unsorted marital status list
                        // cache exists whose order would have to be kept.
                        maritalstatusCodeSortedList.Sort(CompareCode());

                        maritalstatusCodeSortedList_isInit = true;
                    }
                }
            }

            return maritalstatusCodeSortedList;
        }
        #endregion

        #region Language

        /// <summary>
        /// SelectableItem
        /// </summary>
        /// <returns></returns>
        public static SelectableItem[] getLanguageArr()
        {
            // Root of the language chain; the cached array is built on the first call and shared
            // afterwards.
            if (!languageArr_isInit)
            {
                lock (languageArr_lockObj)
                {
                    if (!languageArr_isInit)
                    {

                        // English, Spanish, French and the "ASKU" entry are placed ahead of the
                        // rest, which follow in order of their text. The unsorted getLanguageList
                        // order therefore shows them first, while the code-sorted and text-sorted
                        // lists place them according to their comparer.
                        languageArr = new SelectableItem[] {
                        new SelectableItem("eng", "English"),
                        new SelectableItem("spa", "Spanish"),
                        new SelectableItem("fra", "French"),
                            new SelectableItem("ASKU", "Patient Declined to Specify"),
                        new SelectableItem("abk", "Abkhazian"),
                        new SelectableItem("aar", "Afar"),
                        new SelectableItem("afr", "Afrikaans"),
                        new SelectableItem("aka", "Akan"),
                        new SelectableItem("sqi", "Albanian"),
                        new SelectableItem("amh", "Amharic"),
                        new SelectableItem("ara", "Arabic"),
                        new SelectableItem("arg", "Aragonese"),
                        new SelectableItem("hye", "Armenian"),
                        new SelectableItem("asm", "Assamese"),
                        new SelectableItem("ava", "Avaric"),
                        new SelectableItem("ave", "Avestan"),
                        new SelectableItem("aym", "Aymara"),
                        new SelectableItem("aze", "Azerbaijani"),
                        new SelectableItem("bam", "Bambara"),
                        new SelectableItem("bak", "Bashkir"),
                        new SelectableItem("eus", "Basque"),
                        new SelectableItem("bel", "Belarusian"),
                        new SelectableItem("ben", "Bengali"),
                        new SelectableItem("bih", "Bihari languages"),
                        new SelectableItem("bis", "Bislama"),
                        new SelectableItem("nob", "Bokmål, Norwegian), Norwegian Bokmål"),
                        new SelectableItem("bos", "Bosnian"),
                        new SelectableItem("bre", "Breton"),
                        new SelectableItem("bul", "Bulgarian"),
                        new SelectableItem("mya", "Burmese"),
                        new SelectableItem("cat", "Catalan; Valencian"),
                        new SelectableItem("khm", "Central Khmer"),
                        new SelectableItem("cha", "Chamorro"),
                        new SelectableItem("che", "Chechen"),
                        new SelectableItem("nya", "Chichewa; Chewa; Nyanja"),
                        new SelectableItem("zho", "Chinese"),
                        new SelectableItem("chu", "Church Slavic; Old Slavonic; Church Slavonic; Old Bulgarian; Old Church Slavonic"),
                        new SelectableItem("chv", "Chuvash"),
                        new SelectableItem("cor", "Cornish"),
                        new SelectableItem("cos", "Corsican"),
                        new SelectableItem("cre", "Cree"),
                        new SelectableItem("hrv", "Croatian"),
                        new SelectableItem("ces", "Czech"),
                        new SelectableItem("dan", "Danish"),
                        new SelectableItem("div", "Divehi; Dhivehi; Maldivian"),
                        new SelectableItem("nld", "Dutch; Flemish"),
                        new SelectableItem("dzo", "Dzongkha"),
                        new SelectableItem("epo", "Esperanto"),
                        new SelectableItem("est", "Estonian"),
                        new SelectableItem("ewe", "Ewe"),
                        new SelectableItem("fao", "Faroese"),
                        new SelectableItem("fij", "Fijian"),
                        new SelectableItem("fin", "Finnish"),
                        new SelectableItem("ful", "Fulah"),
                        new SelectableItem("gla", "Gaelic; Scottish Gaelic"),
                        new SelectableItem("glg", "Galician"),
                        new SelectableItem("lug", "Ganda"),
                        new SelectableItem("kat", "Georgian"),
                        new SelectableItem("deu", "German"),
                        new SelectableItem("ell", "Greek, Modern (1453-)"),
                        new SelectableItem("grn", "Guarani"),
                        new SelectableItem("guj", "Gujarati"),
                        new SelectableItem("hat", "Haitian; Haitian Creole"),
                        new SelectableItem("hau", "Hausa"),
                        new SelectableItem("heb", "Hebrew"),
                        new SelectableItem("her", "Herero"),
                        new SelectableItem("hin", "Hindi"),
                        new SelectableItem("hmo", "Hiri Motu"),
                        new SelectableItem("hun", "Hungarian"),
                        new SelectableItem("isl", "Icelandic"),
                        new SelectableItem("ido", "Ido"),
                        new SelectableItem("ibo", "Igbo"),
                        new SelectableItem("ind", "Indonesian"),
                        new SelectableItem("ina", "Interlingua (International Auxiliary Language Association)"),
                        new SelectableItem("ile", "Interlingue; Occidental"),
                        new SelectableItem("iku", "Inuktitut"),
                        new SelectableItem("ipk", "Inupiaq"),
                        new SelectableItem("gle", "Irish"),
                        new SelectableItem("ita", "Italian"),
                        new SelectableItem("jpn", "Japanese"),
                        new SelectableItem("jav", "Javanese"),
                        new SelectableItem("kal", "Kalaallisut; Greenlandic"),
                        new SelectableItem("kan", "Kannada"),
                        new SelectableItem("kau", "Kanuri"),
                        new SelectableItem("kas", "Kashmiri"),
                        new SelectableItem("kaz", "Kazakh"),
                        new SelectableItem("kik", "Kikuyu; Gikuyu"),
                        new SelectableItem("kin", "Kinyarwanda"),
                        new SelectableItem("kir", "Kirghiz; Kyrgyz"),
                        new SelectableItem("kom", "Komi"),
                        new SelectableItem("kon", "Kongo"),
                        new SelectableItem("kor", "Korean"),
                        new SelectableItem("kua", "Kuanyama; Kwanyama"),
                        new SelectableItem("kur", "Kurdish"),
                        new SelectableItem("lao", "Lao"),
                        new SelectableItem("lat", "Latin"),
                        new SelectableItem("lav", "Latvian"),
                        new SelectableItem("lim", "Limburgan; Limburger; Limburgish"),
                        new SelectableItem("lin", "Lingala"),
                        new SelectableItem("lit", "Lithuanian"),
                        new SelectableItem("lub", "Luba-Katanga"),
                        new SelectableItem("ltz", "Luxembourgish; Letzeburgesch"),
                        new SelectableItem("mkd", "Macedonian"),
                        new SelectableItem("mlg", "Malagasy"),
                        new SelectableItem("msa", "Malay"),
                        new SelectableItem("msa", "Malay"),
                        new SelectableItem("mal", "Malayalam"),
                        new SelectableItem("mlt", "Maltese"),
                        new SelectableItem("glv", "Manx"),
                        new SelectableItem("mri", "Maori"),
                        new SelectableItem("mri", "Maori"),
                        new SelectableItem("mar", "Marathi"),
                        new SelectableItem("mah", "Marshallese"),
                        new SelectableItem("mon", "Mongolian"),
                        new SelectableItem("nau", "Nauru"),
                        new SelectableItem("nav", "Navajo; Navaho"),
                        new SelectableItem("nde", "Ndebele, North; North Ndebele"),
                        new SelectableItem("nbl", "Ndebele, South; South Ndebele"),
                        new SelectableItem("ndo", "Ndonga"),
                        new SelectableItem("nep", "Nepali"),
                        new SelectableItem("sme", "Northern Sami"),
                        new SelectableItem("nor", "Norwegian"),
                        new SelectableItem("nno", "Norwegian Nynorsk; Nynorsk, Norwegian"),
                        new SelectableItem("oci", "Occitan (post 1500)"),
                        new SelectableItem("oji", "Ojibwa"),
                        new SelectableItem("ori", "Oriya"),
                        new SelectableItem("orm", "Oromo"),
                        new SelectableItem("oss", "Ossetian; Ossetic"),
                        new SelectableItem("pli", "Pali"),
                        new SelectableItem("pan", "Panjabi; Punjabi"),
                        new SelectableItem("fas", "Persian"),
                        new SelectableItem("pol", "Polish"),
                        new SelectableItem("por", "Portuguese"),
                        new SelectableItem("pus", "Pushto; Pashto"),
                        new SelectableItem("que", "Quechua"),
                        new SelectableItem("ron", "Romanian; Moldavian), Moldovan"),
                        new SelectableItem("roh", "Romansh"),
                        new SelectableItem("run", "Rundi"),
                        new SelectableItem("rus", "Russian"),
                        new SelectableItem("smo", "Samoan"),
                        new SelectableItem("sag", "Sango"),
                        new SelectableItem("san", "Sanskrit"),
                        new SelectableItem("srd", "Sardinian"),
                        new SelectableItem("srp", "Serbian"),
                        new SelectableItem("sna", "Shona"),
                        new SelectableItem("iii", "Sichuan Yi; Nuosu"),
                        new SelectableItem("snd", "Sindhi"),
                        new SelectableItem("sin", "Sinhala; Sinhalese"),
                        new SelectableItem("slk", "Slovak"),
                        new SelectableItem("slv", "Slovenian"),
                        new SelectableItem("som", "Somali"),
                        new SelectableItem("sot", "Sotho, Southern"),
                        new SelectableItem("sun", "Sundanese"),
                        new SelectableItem("swa", "Swahili"),
                        new SelectableItem("ssw", "Swati"),
                        new SelectableItem("swe", "Swedish"),
                        new SelectableItem("tgl", "Tagalog"),
                        new SelectableItem("tah", "Tahitian"),
                        new SelectableItem("tgk", "Tajik"),
                        new SelectableItem("tam", "Tamil"),
                        new SelectableItem("tat", "Tatar"),
                        new SelectableItem("tel", "Telugu"),
                        new SelectableItem("tha", "Thai"),
                        new SelectableItem("bod", "Tibetan"),
                        new SelectableItem("tir", "Tigrinya"),
                        new SelectableItem("ton", "Tonga (Tonga Islands)"),
                        new SelectableItem("tso", "Tsonga"),
                        new SelectableItem("tsn", "Tswana"),
                        new SelectableItem("tur", "Turkish"),
                        new SelectableItem("tuk", "Turkmen"),
                        new SelectableItem("twi", "Twi"),
                        new SelectableItem("uig", "Uighur; Uyghur"),
                        new SelectableItem("ukr", "Ukrainian"),
                        new SelectableItem("urd", "Urdu"),
                        new SelectableItem("uzb", "Uzbek"),
                        new SelectableItem("ven", "Venda"),
                        new SelectableItem("vie", "Vietnamese"),
                        new SelectableItem("vol", "Volapük"),
                        new SelectableItem("wln", "Walloon"),
                        new SelectableItem("cym", "Welsh"),
                        new SelectableItem("fry", "Western Frisian"),
                        new SelectableItem("wol", "Wolof"),
                        new SelectableItem("xho", "Xhosa"),
                        new SelectableItem("yid", "Yiddish"),
                        new SelectableItem("yor", "Yoruba"),
                        new SelectableItem("zha", "Zhuang; Chuang"),
                        new SelectableItem("zul", "Zulu")
                        };

                        // The flag is set after the whole array is assigned.
                        languageArr_isInit = true;
                    }
                }
            }

            return languageArr;
        }

        /// <summary>
        /// SelectableItem
        /// </summary>
        /// <returns></returns>
        public static List<SelectableItem> getLanguageList()
        {
            if (!languageList_isInit)
            {
                lock (languageList_lockObj)
                {
                    if (!languageList_isInit)
                    {
                        // Wraps the cached language array and keeps its order, including the
                        // leading entries.
                        languageList = NORMETOArray.ToList<SelectableItem>(getLanguageArr(), false);

                        languageList_isInit = true;
                    }
                }
            }

            return languageList;
        }

        /// <summary>
        /// SelectableItem
        /// </summary>
        /// <returns></returns>
        public static List<SelectableItem> getLanguageCodeSortedList()
        {
            if (!languageCodeSortedList_isInit)
            {
                lock (languageCodeSortedList_lockObj)
                {
                    if (!languageCodeSortedList_isInit)
                    {
                        // A separate copy of the base language list, so sorting it leaves
                        // getLanguageList's order intact.
                        languageCodeSortedList = new List<SelectableItem>(getLanguageList());
                        // Sorted with the comparer from CompareCode().
                        languageCodeSortedList.Sort(CompareCode());

                        languageCodeSortedList_isInit = true;
                    }
                }
            }

            return languageCodeSortedList;
        }

        /// <summary>
        /// SelectableItem
        /// </summary>
        /// <returns></returns>
        public static List<SelectableItem> getLanguageDescSortedList()
        {
            if (!languageDescSortedList_isInit)
            {
                lock (languageDescSortedList_lockObj)
                {
                    if (!languageDescSortedList_isInit)
                    {
                        // An independent copy of the base list, so the text-sorted and code-sorted
                        // language lists never share an instance.
                        languageDescSortedList = new List<SelectableItem>(getLanguageList());
                        // Ordered with the comparer from CompareText().
                        languageDescSortedList.Sort(CompareText());

                        languageDescSortedList_isInit = true;
                    }
                }
            }

            return languageDescSortedList;
        }

        #endregion

        #region Contact Type

        /// <summary>
        /// Contact Type
        /// </summary>
        public static SelectableItem[] contacttype
        {
            // Rebuilt on every read with no cache, so each caller gets its own array.
            get
            {
                // Code and text are identical in every entry, so storing either one gives the same
                // value.
                return new SelectableItem[] {
                new SelectableItem("Text Message", "Text Message"),
                new SelectableItem("Cell Phone", "Cell Phone"),
                new SelectableItem("Email", "Email"),
                new SelectableItem("Work Phone", "Work Phone"),
                new SelectableItem("Home Phone", "Home Phone"),
                new SelectableItem("Other Phone", "Other Phone"),
                };
            }
        }
        #endregion

        #region Age Group

        /// <summary>
        /// Age Group
        /// </summary>
        public static SelectableItem[] ageGroup
        {
            // Rebuilt on every read with no cache or sorted views.
            get
            {
                // Each entry's text carries both the label and its age span; the codes are passed
                // through as given.
                return new SelectableItem[] {
                new SelectableItem("D007231", "Infant, newborn; birth to 1 month"),
                new SelectableItem("D007223", "Infant; 1 to 23 months"),
                new SelectableItem("D002675", "Child, preschool; 2 to 5 years"),
                new SelectableItem("D002648", "Child; 6 to 12 years"),
                new SelectableItem("D000293", "Adolescent; 13-18 years"),
                new SelectableItem("D055815", "Young adult; 19-24 years"),
                new SelectableItem("D000328", "Adult; 19-44 years"),
                new SelectableItem("D008875", "Middle aged; 45-64 years"),
                new SelectableItem("D000368", "Aged; 56-79 years"),
                new SelectableItem("D000369", "Aged, 80 and older; a person 80 years of age and older"),
                };
            }
        }


        #endregion

        #region Sex Orientation

        /// <summary>
        /// SelectableItem
        /// </summary>
        /// <returns></returns>
        public static SelectableItem[] getSexOrientationArr()
        {
            // Root of the sexual orientation chain; its lock objects are the ...lockObject fields
            // rather than ...lockObj.
            if (!sexOrientationArr_isInit)
            {
                lock (sexOrientationArr_lockObject)
                {
                    // Rechecked under the lock, so concurrent first callers build the array only
                    // once.
                    if (!sexOrientationArr_isInit)
                    {

                        // Six entries in display order: "ASKU" first, then the coded choices, then
                        // "OTH" and "UNK". All use the two-argument constructor.
                        sexOrientationArr = new SelectableItem[]{
                        new SelectableItem("ASKU", "Choose not to disclose"),
                        new SelectableItem("20430005", "Straight or heterosexual"),
                        new SelectableItem("38628009", "Lesbian, gay or homosexual"),
                        new SelectableItem("42035005", "Bisexual"),
                        new SelectableItem("OTH", "Something else"),
                        new SelectableItem("UNK", "Don’t know"),
                        };

                        sexOrientationArr_isInit = true;
                    }
                }
            }

            return sexOrientationArr;
        }

        /// <summary>
        /// SelectableItem
        /// </summary>
        /// <returns></returns>
        public static List<SelectableItem> getSexOrientationList()
        {
            if (!sexOrientationList_isInit)
            {
                lock (sexOrientationList_lockObject)
                {
                    if (!sexOrientationList_isInit)
                    {
                        // Wraps the cached array and keeps its display order; this list is the
                        // source for both sorted sexual orientation lists.
                        sexOrientationList = NORMETOArray.ToList<SelectableItem>(getSexOrientationArr(), false);

                        sexOrientationList_isInit = true;
                    }
                }
            }

            return sexOrientationList;
        }

        /// <summary>
        /// SelectableItem
        /// </summary>
        /// <returns></returns>
        public static List<SelectableItem> getSexOrientationCodeSortedList()
        {
            if (!sexOrientationCodeSortedList_isInit)
            {
                lock (sexOrientationCodeSortedList_lockObject)
                {
                    if (!sexOrientationCodeSortedList_isInit)
                    {
                        // A separate copy of the base list, sorted below with the comparer from
                        // CompareCode() so the shared list keeps its display order.
                        sexOrientationCodeSortedList = new List<SelectableItem>(getSexOrientationList());
                        sexOrientationCodeSortedList.Sort(CompareCode());

                        sexOrientationCodeSortedList_isInit = true;
                    }
                }
            }

            return sexOrientationCodeSortedList;
        }

        /// <summary>
        /// SelectableItem
        /// </summary>
        /// <returns></returns>
        public static List<SelectableItem> getSexOrientationDescSortedList()
        {
            if (!sexOrientationDescSortedList_isInit)
            {
                lock (sexOrientationDescSortedList_lockObject)
                {
                    if (!sexOrientationDescSortedList_isInit)
                    {
                        // An independent copy of the base list, sorted by the comparer from
                        // CompareText().
                        sexOrientationDescSortedList = new List<SelectableItem>(getSexOrientationList());
                        sexOrientationDescSortedList.Sort(CompareText());

                        sexOrientationDescSortedList_isInit = true;
                    }
                }
            }

            return sexOrientationDescSortedList;
        }

        /// <summary>
        /// SelectableItem
        /// </summary>
        /// <returns></returns>
        public static SelectableItem[] getSexOrientationDescSortedArr()
        {
            if (!sexOrientationDescSortedArr_isInit)
            {
                lock (sexOrientationDescSortedArr_lockObject)
                {
                    if (!sexOrientationDescSortedArr_isInit)
                    {
                        // Array form of the text-sorted sexual orientation list, fixed at the
                        // first call and shared afterwards.
                        sexOrientationDescSortedArr = ValneVo.ToArray<SelectableItem>(getSexOrientationDescSortedList());

                        sexOrientationDescSortedArr_isInit = true;
                    }
                }
            }

            return sexOrientationDescSortedArr;
        }

        #endregion

        #region Gender Orientation

        /// <summary>
        /// Gender Orientation
        /// </summary>
        public static SelectableItem[] genderOrientation
        {
            // Rebuilt on every read, with no cached or sorted views, unlike getGenderIdentityArr.
            get
            {
                // Same codes in the same order as getGenderIdentityArr, but several texts differ,
                // for example "Male" instead of "Identifies as Male" and "Choose not to disclose"
                // instead of "Decline to answer". A code therefore maps to different text
                // depending on which of the two lists is used.
                return new SelectableItem[] {
                new SelectableItem("ASKU", "Choose not to disclose"),
                new SelectableItem("446151000124109", "Male"),
                new SelectableItem("446141000124107", "Female"),
                new SelectableItem("407377005", "Female-to-Male (FTM)/Transgender Male/Trans Man."),
                new SelectableItem("407376001", "Male-to-Female (MTF)/Transgender Female/Trans Woman"),
                new SelectableItem("446131000124102", "Genderqueer, neither exclusively male nor female"),
                new SelectableItem("OTH", "Additional gender category or other"),
                };
            }
        }
        #endregion

    }
}
#pragma warning restore IDE1006 // Naming Styles
