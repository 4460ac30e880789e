/*
 * Pairs a code string with a code system and offers three shared comparers: by code, by code
 * system, and by system and then code. Each accessor creates its comparer once and returns that
 * instance afterwards. Every comparison orders a null Code_Small before any non-null one before it
 * looks at the strings.
 */
using System;
using System.Collections.Generic;

namespace normeto.libs
{
    public class Code_Small
    {
        /// <summary>
        /// Both strings may stay null when the parameterless constructor is used.
        /// </summary>
        public string codeStr;
        public string codeSystem;
        
        // ===== COMPARER STUFF =========================

        [NonSerialized, System.Xml.Serialization.XmlIgnore]
        static IComparer<Code_Small> CodeComparer;
        [NonSerialized, System.Xml.Serialization.XmlIgnore]
        static IComparer<Code_Small> CodeSystemComparer;
        [NonSerialized, System.Xml.Serialization.XmlIgnore]
        static IComparer<Code_Small> CodeSystemAndCodeComparer;
        
        // ===== CONSTRUCTORS ===========================
        public Code_Small()
        {
        }
        public Code_Small(string codeStr, string codeSystem) 
        {
            this.codeStr = codeStr;
            this.codeSystem = codeSystem;
        }
        
        // ===== COMPARER LOGIC =========================
        
        public static IComparer<Code_Small> CompareCode()
        {
            if (CodeComparer == null)
                CodeComparer = new ComparerClasses.CompareCode();
            return CodeComparer;
        }
        public static IComparer<Code_Small> CompareCodeSystem()
        {
            if (CodeSystemComparer == null)
                CodeSystemComparer = new ComparerClasses.CompareCodeSystem();
            return CodeSystemComparer;
        }
        public static IComparer<Code_Small> CompareCodeSystemAndCode()
        {
            if (CodeSystemAndCodeComparer == null)
                CodeSystemAndCodeComparer = new ComparerClasses.CompareCodeSystemAndCode();
            return CodeSystemAndCodeComparer;
        }

        public class ComparerClasses
        {
            public class CompareCode : IComparer<Code_Small>
            {
                public int Compare(Code_Small codeA, Code_Small codeB) {
                    return CompareStatic(codeA, codeB); }
                
                /// <summary>
                /// Both null gives 0, only codeA null gives -1, only codeB null gives 1, so null
                /// entries sort first.
                /// </summary>
                public static int CompareStatic(Code_Small codeA, Code_Small codeB)
                {
                    if (codeA == null)
                    {
                        if (codeB == null)
                            return 0;
                        else
                            return -1;
                    }
                    else
                    {
                        if (codeB == null)
                            return 1;
                        else
                        {
                            // String.Compare works per character with the current culture, so
                            // "A10" sorts before "A9" because '1' comes before '9'. A null codeStr
                            // sorts before any non-null string.
                            return String.Compare(codeA.codeStr, codeB.codeStr);
                        }
                    }
                }
            }

            public class CompareCodeSystem : IComparer<Code_Small>
            {
                public int Compare(Code_Small codeA, Code_Small codeB) {
                    return CompareStatic(codeA, codeB);}

                public static int CompareStatic(Code_Small codeA, Code_Small codeB)
                {
                    if (codeA == null)
                    {
                        if (codeB == null)
                            return 0;
                        else
                            return -1;
                    }
                    else
                    {
                        if (codeB == null)
                            return 1;
                        else
                        {
                            // Same null rules as CompareCode, applied to codeSystem instead of
                            // codeStr.
                            return String.Compare(codeA.codeSystem, codeB.codeSystem);
                        }
                    }
                }
            }

            public class CompareCodeSystemAndCode : IComparer<Code_Small>
            {
                public int Compare(Code_Small codeA, Code_Small codeB) {
                    return CompareStatic(codeA, codeB);}

                public static int CompareStatic(Code_Small codeA, Code_Small codeB)
                {
                    // Example: ("S1", "B") against ("S1", "A") has equal systems, so the result
                    // comes from the code comparison and is positive.
                    int compFactor = CompareCodeSystem.CompareStatic(codeA, codeB);

                    if (compFactor != 0)
                        return compFactor;
                    else
                        return CompareCode.CompareStatic(codeA, codeB);
                }
            }
        }

    }
}
