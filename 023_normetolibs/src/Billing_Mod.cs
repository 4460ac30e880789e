/*
 * Represents one billing modifier as a short code plus a readable description, with static helpers
 * around it. The pick-list builders turn an array of modifiers into string lists that start with
 * an empty entry. getModCodeStrList pulls two-character codes out of free text and keeps only
 * those found in BillingCollection.BillColl.ModCodeStrSortedList, and AppendModCodeStr writes
 * accepted codes after a code, separated by dashes. Equality compares both fields, and two
 * comparers order modifiers by code or by description, with null fields first; each comparer is
 * cached in a static field when first requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

using normeto.opti.utilities;

namespace normeto.libs
{
    /// <summary>
    /// 
    /// Billing_Mod class - defines a medical billing modifier
    /// 
    /// This is paired with the Billing_Code.
    /// 
    /// </summary>
    public class Billing_Mod
    {
        /// <summary>
        /// The member a billing field of an exam shows, by the field's link_row (after Billing's).
        /// </summary>
        public enum MemberType { modifier = 3, description = 4 }
        #region I/O
        /// <summary>
        /// The two values that Equals and the comparers work on; either may be null, and the
        /// comparers sort a null value first.
        /// </summary>
        public string modifier;
        public string description;
        #endregion

        /// <summary>
        /// Filled by ModCodeCompare and ModDescCompare on their first call, so later callers share
        /// one comparer instance.
        /// </summary>
        [NonSerialized] private static IComparer<Billing_Mod> ModCodeComparer;
        [NonSerialized] private static IComparer<Billing_Mod> ModDescComparer;

        #region Reflective Verify...
        public Billing_Mod()
        {
        }
        public Billing_Mod(string _modifier, string _description)
            : this()
        {
            modifier = _modifier;       // e.g. "LT" for left arm
            description = _description; // e.g. "Left Arm"
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            // Anything that is not a Billing_Mod, including null, is unequal; otherwise the typed
            // overload below does the field comparison.
            if (obj == null) { return false; }
            if (!(obj is Billing_Mod)) { return false; }
            return this.Equals((Billing_Mod)obj);
        }
        public bool Equals(Billing_Mod other)
        {
            if (other == null) { return false; }
            // This resolves to the static two-argument Equals, because Billing_Mod is a closer
            // match than object.
            return Equals(this, other);
        }
        public static bool Equals(Billing_Mod a, Billing_Mod b)
        {
            // The == tests here compare references because the class defines no operator, so two
            // null modifiers are equal and exactly one null is unequal.
            if ((a == null) && (b == null)) { return true; }
            if (((a != null) && (b == null))
                || ((a == null) && (b != null))) { return false; }

            // Both fields must match under NORMETOString.Equals with the flag set; a modifier
            // mismatch returns before the description is looked at.
            if (!NORMETOString.Equals(a.modifier, b.modifier, true)) { return false; }
            if (!NORMETOString.Equals(a.description, b.description, true)) { return false; }

            return true;
        }
        public static string[][] getF9s(Billing_Mod[] mods, modType type)
        {
            List<string> temp = new List<string>();
            // The leading empty string gives the list a blank first choice ahead of the real
            // values.
            temp.Add("");
            foreach (Billing_Mod mod in mods)
            {
                // Any type other than modType.modifier takes the description branch. Null fields
                // are added as they are, so the row can contain nulls. Example: mods LT/Left Arm
                // and RT/Right Arm with modType.modifier give one row of "", "LT", "RT".
                if (type == modType.modifier)
                {
                    temp.Add(mod.modifier);
                }
                else
                {
                    temp.Add(mod.description);
                }
            }
            // The result is a jagged array holding a single row.
            return new[] { temp.ToArray() };
        }
        #endregion

        public static void getStrings(Billing_Mod[] modArr,
            out List<string> modCodeStrList,
            out List<string> modDescStrList)
        {
            // Both lists start with an empty entry, and a null or empty array returns them with
            // only that entry.
            modCodeStrList = new List<string>();
            modCodeStrList.Add(String.Empty);
            modDescStrList = new List<string>();
            modDescStrList.Add(String.Empty);
            if (!NORMETOArray.NotNullOrEmpty(modArr)) { return; }
            for (int i = 0; i < modArr.Length; i++)
            {
                Billing_Mod mod = modArr[i];
                // Empty codes and empty descriptions are skipped separately, so the two lists can
                // differ in length and an index in one need not match the other.
                if (!String.IsNullOrEmpty(mod.modifier)) { modCodeStrList.Add(mod.modifier); }
                if (!String.IsNullOrEmpty(mod.description)) { modDescStrList.Add(mod.description); }
            }
        }
        
        #region Billing_Mod getModCodeStrList
        public static List<string> getModCodeStrList(string str)
        {
            // Returns null for empty input, when splitting finds nothing, and when no token passes
            // the checks below.
            if (String.IsNullOrEmpty(str)) { return null; }
            // Spaces and dashes both split tokens, so text in the CODE-MOD-MOD form written by
            // AppendModCodeStr is broken back into its parts.
            List<string> modCodeStrList_Found = NORMETOString.Split(str, new[] { " ", "-" }, StringSplitOptions.RemoveEmptyEntries);
            if (!ValneVo.NotNullOrEmpty(modCodeStrList_Found)) { return null; }
            List<string> finalModCodeStrList = null;
            foreach (string modCode_Found in modCodeStrList_Found)
            {
                if (String.IsNullOrEmpty(modCode_Found)) { continue; }
                if (modCode_Found.Length != 2) { continue; }    //modifiers can only be 2 chars
                StringBuilder builder = new StringBuilder();
                // Every character must be a letter or digit. The first other character stops the
                // loop, leaving the builder shorter than two, so the token is rejected below.
                // Lowercase letters are uppercased, so "lt" becomes "LT".
                for (int i = 0; i < modCode_Found.Length; i++)
                {
                    char curChar = modCode_Found[i];
                    if (!Char.IsLetterOrDigit(curChar))
                    {
                        break;  //stop building
                    }
                    if (Char.IsLetter(curChar) && Char.IsLower(curChar))
                    {
                        curChar = Char.ToUpper(modCode_Found[i]);   //turn the letter upper case
                    }
                    builder.Append(curChar);
                }
                if (builder.Length != 2) { continue; }  //not our modifier
                string finalModCode = builder.ToString();   //this is our modifier
                // A well-formed code is kept only if it appears in the shared sorted list of known
                // modifier codes.
                if (ValneVo.SearchList_GetFirstMatching(finalModCode, BillingCollection.BillColl.ModCodeStrSortedList, NORMETOString.CompareNormal()) == null) { continue; }
                // The accepted code is placed in sorted order in the result list. Example:
                // "99213-lt rt" gives tokens "99213", "lt" and "rt". "99213" is dropped for its
                // length, and the other two give LT and RT, if both are known codes.
                ValneVo.InsertIntoSortedList(ref finalModCodeStrList, finalModCode, NORMETOString.CompareNormal());
            }
            return finalModCodeStrList;
        }
        #endregion

        #region Billing_Mod AppendModCodeStr
        /// <summary>
        /// 
        /// Appends the modifiers to the medical code
        /// 
        /// The appending is currently done in the format of: CODE-MOD-MOD
        /// 
        /// </summary>
        public static string AppendModCodeStr(string codeStr, List<string> modCodeStrList)
        {
            // A null or empty code, or an empty modifier list, returns codeStr unchanged.
            if (String.IsNullOrEmpty(codeStr) ||
                !ValneVo.NotNullOrEmpty(modCodeStrList))
            {
                return codeStr;
            }

            StringBuilder modCodeStrListBuilder = new StringBuilder();
            for (int i = 0; i < modCodeStrList.Count; ++i)
            {
                string modCode = modCodeStrList[i];
                // Entries shorter than two characters are skipped. Longer ones are allowed here,
                // unlike in getModCodeStrList.
                if (modCode.Length < 2) { continue; }

                bool containsBadChar = false;
                for (int j = 0; j < modCode.Length; j++)
                {
                    // An entry with any non-alphanumeric character or any lowercase letter is
                    // skipped whole. Nothing is uppercased here.
                    if (!Char.IsLetterOrDigit(modCode[j]) ||
                        (Char.IsLetter(modCode[j]) && Char.IsLower(modCode[j])))
                    {
                        containsBadChar = true;
                        break;
                    }
                }
                if (containsBadChar) { continue; }

                modCodeStrListBuilder.Append("-");  //this deliminates modifiers
                modCodeStrListBuilder.Append(modCode);   //add the modifier to the end of the code
            }

            // Each accepted entry adds at least three characters, so a length under two means none
            // was accepted. Example: "99213" with "LT", "rt" and "5" gives "99213-LT".
            if (modCodeStrListBuilder.Length < 2) { return codeStr; }    //actually nothing to add
            return (codeStr + modCodeStrListBuilder.ToString());
        }
        #endregion

        #region Comparers
        public class ComparerClasses
        {
            public class ModCompareCode : IComparer<Billing_Mod>
            {
                public int Compare(Billing_Mod modA, Billing_Mod modB)
                {
                    return CompareStatic(modA, modB);
                }
                public static int CompareStatic(Billing_Mod modA, Billing_Mod modB)
                {
                    // A null modifier sorts before any non-null one and two nulls tie. Two
                    // non-null modifiers compare with string.CompareTo, which is
                    // culture-sensitive.
                    if (modA.modifier == null)
                    {
                        if (modB.modifier == null) { return 0; }
                        else { return -1; }
                    }
                    else
                    {
                        if (modB.modifier == null) { return 1; }
                        else { return modA.modifier.CompareTo(modB.modifier); }
                    }
                }
            }
            public class ModCompareDesc : IComparer<Billing_Mod>
            {
                public int Compare(Billing_Mod modA, Billing_Mod modB)
                {
                    return CompareStatic(modA, modB);
                }
                public static int CompareStatic(Billing_Mod modA, Billing_Mod modB)
                {
                    // Same ordering as the code comparer, applied to the description field.
                    if (modA.description == null)
                    {
                        if (modB.description == null) { return 0; }
                        else { return -1; }
                    }
                    else
                    {
                        if (modB.description == null) { return 1; }
                        else { return modA.description.CompareTo(modB.description); }
                    }
                }
            }
        }
        public static IComparer<Billing_Mod> ModCodeCompare()
        {
            // The instance is created lazily on the first call and returned on every call after
            // it.
            if (ModCodeComparer == null) { ModCodeComparer = new ComparerClasses.ModCompareCode(); }
            return ModCodeComparer;
        }
        public static IComparer<Billing_Mod> ModDescCompare()
        {
            if (ModDescComparer == null) { ModDescComparer = new ComparerClasses.ModCompareDesc(); }
            return ModDescComparer;
        }
        #endregion

        #region ENUMs
        /// <summary>
        /// Selects which field getF9s collects.
        /// </summary>
        public enum modType
        {
            modifier,
            description,
        };
        #endregion
    }
}
