/*
 * Holds a list of Code objects under a value-set string and a version number, and supplies shared
 * comparers that sort collections by value set, by version, or by value set and then version. Each
 * comparer accessor creates its comparer the first time it is asked for and returns that same
 * instance afterwards. Each comparer's instance Compare passes straight to a static CompareStatic,
 * so the combined comparer reuses the two single-key comparisons directly.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Collections;
using normeto.opti.utilities;

namespace normeto.libs
{
    public class CodeCollection
    {
        /// <summary>
        /// The default constructor makes this an empty list, but the list constructor stores
        /// whatever reference it is given, so it can be null or shared with the caller.
        /// </summary>
        public List<Code> codeList;
        public string valueSet;
        public int version;

        #region Comparer stuff
        // ===== COMPARER STUFF =========================

        [NonSerialized, System.Xml.Serialization.XmlIgnore]
        static IComparer<CodeCollection> ValueSetComparer;
        [NonSerialized, System.Xml.Serialization.XmlIgnore]
        static IComparer<CodeCollection> VersionComparer;
        [NonSerialized, System.Xml.Serialization.XmlIgnore]
        static IComparer<CodeCollection> ValueSetAndVersionComparer;

        // ===== COMPARER PROPERTY ======================

        public static IComparer<CodeCollection> CompareValueSet()
        {
            // Created on the first request and kept in the static field, so every later call
            // returns the same comparer object.
            if (ValueSetComparer == null)
                ValueSetComparer = new ComparerClasses.CompareValueSet();
            return ValueSetComparer;

        }
        public static IComparer<CodeCollection> CompareVersion()
        {
            if (VersionComparer == null)
                VersionComparer = new ComparerClasses.CompareVersion();
            return VersionComparer;
        }
        public static IComparer<CodeCollection> CompareValueSetAndVersion()
        {
            if (ValueSetAndVersionComparer == null)
                ValueSetAndVersionComparer = new ComparerClasses.CompareValueSetAndVersion();
            return ValueSetAndVersionComparer;
        }

        // ==============================================
        // ==============================================

        public class ComparerClasses
        {
            public class CompareValueSet : IComparer<CodeCollection>
            {
                public int Compare(CodeCollection a, CodeCollection b) 
                {return CompareStatic(a, b);}

                public static int CompareStatic(CodeCollection a, CodeCollection b)
                {
                    // Reads a.valueSet and b.valueSet directly, so both collections must be
                    // non-null. How null or equal strings order is up to
                    // NORMETOString.CompareNormal.
                    return NORMETOString.CompareNormal().Compare(a.valueSet, b.valueSet);
                }
            }
            public class CompareVersion : IComparer<CodeCollection>
            {
                public int Compare(CodeCollection a, CodeCollection b) 
                {return CompareStatic(a, b);}

                public static int CompareStatic(CodeCollection a, CodeCollection b)
                {
                    // Orders by the integer version through NORMETOInt.CompareNormal; version
                    // defaults to 0 when never set.
                    return NORMETOInt.CompareNormal().Compare(a.version, b.version);
                }
            }
            public class CompareValueSetAndVersion : IComparer<CodeCollection>
            {
                public int Compare(CodeCollection a, CodeCollection b) 
                {return CompareStatic(a, b);}

                public static int CompareStatic(CodeCollection a, CodeCollection b)
                {
                    // Value set is the primary key and version breaks ties: ("X", 2) against ("X",
                    // 1) gives 0 here, so the result comes from the version comparison and is
                    // positive.
                    int compFactor = CompareValueSet.CompareStatic(a, b);

                    if (compFactor != 0)
                        return compFactor;
                    else
                        return CompareVersion.CompareStatic(a, b);
                }
            }
        }
        #endregion
        // ==============================================

        // ===== CONSTRUCTORS ===========================
        public CodeCollection()
        {
            this.codeList = new List<Code>();
        }
        public CodeCollection(List<Code> codeList)
        {
            // Stores the caller's list itself, so later changes to that list show up in this
            // collection.
            this.codeList = codeList;
        }

    }
}
