/*
 * Represents a named computer as a contact for employee selection, holding a last-login time, a
 * cache page, and account and employee ids. Equality depends on the name alone, and three static
 * factories hand out lazily created comparers that sort by name, by last login, or by name and
 * then last login, with nulls ordered first.
 */
using System;
using System.Collections.Generic;

namespace normeto.libs
{
    public class Computer : SelectEmployees_Interfaces.IContact
    {
        #region Data

        #region Public

        public string name;
        public DateTime? lastLoginDateTime;

        // for page caching 
        public int page;

        // DB stuff
        public int acctid;
        public int empid;

        #endregion Public

        #endregion Data

        #region Methods

        #region Public

        public Computer() { }

        public Computer(string name) : this()
        {
            this.name = name;
        }

        public override string ToString()
        {
            // A null or empty name shows as "Unknown Name (Computer)".
            return (!string.IsNullOrEmpty(this.name) ? this.name : "Unknown Name") + " (Computer)";
        }

        /// <summary>
        /// Returns false for null and for anything that is not a Computer; otherwise it defers to
        /// the typed overload.
        /// </summary>
        public override bool Equals(object obj) {
            if(obj == null) {
                return false;
            } else if(!(obj is Computer)) {
                return false;
            } else {
                return this.Equals((Computer)obj);
            }
        }

        /// <summary>
        /// Compares only the name, ordinally through string.Equals, so two computers with null
        /// names are equal and login time and ids are ignored.
        /// </summary>
        public bool Equals(Computer other) {
            if(other == null) {
                return false;
            } else if(!string.Equals(this.name, other.name)) {
                return false;
            }
            return true;
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        #region Properties

        public string IContact_Name_Str { get { return this.name; } }
        public string IContact_Type_Str { get { return "Computer"; } }
        /// <summary>
        /// Always empty, even when lastLoginDateTime is set.
        /// </summary>
        public string IContact_LastLoginDateTime_Str { get { return string.Empty; } }

        #endregion Properties

        #region IComparer<Computer> Factory Methods

        static private IComparer<Computer> LastLoginDateComparer;

        /// <summary>
        /// Creates the comparer on the first call and returns that same instance afterward; the two
        /// factories below work the same way.
        /// </summary>
        static public IComparer<Computer> CompareLastLoginDate() {
            if(LastLoginDateComparer == null) LastLoginDateComparer = new ComparerClasses.CompareLastLoginDate();
            return LastLoginDateComparer;
        }
        [NonSerialized]
        static private IComparer<Computer> NameComparer;
        static public IComparer<Computer> CompareName() {
            if(NameComparer == null) NameComparer = new ComparerClasses.CompareName();
            return NameComparer;
        }
        [NonSerialized]
        static private IComparer<Computer> NameLastLoginDateComparer;
        static public IComparer<Computer> CompareNameLastLoginDate() {
            if(NameLastLoginDateComparer == null) NameLastLoginDateComparer = new ComparerClasses.CompareNameLastLoginDate();
            return NameLastLoginDateComparer;
        }

        #region "IComparer<Computer> Classes"

        class ComparerClasses
        {
            public class CompareName : IComparer<Computer>
            {
                public int Compare(Computer ralnedorMsgEmpA, Computer ralnedorMsgEmpB) {
                    return CompareStatic(ralnedorMsgEmpA, ralnedorMsgEmpB);
                }

                /// <summary>
                /// Null names sort before any non-null name and are equal to each other; other
                /// names are ordered by string.CompareTo, which is culture-sensitive.
                /// </summary>
                public static int CompareStatic(Computer compA, Computer compB) {
                    if(compA.name == null) {
                        if(compB.name == null) return 0;
                        return -1;
                    } else {
                        if(compB.name == null) return 1;
                        return compA.name.CompareTo(compB.name);
                    }
                }
            }

            public class CompareLastLoginDate : IComparer<Computer>
            {
                public int Compare(Computer ralnedorMsgEmpA, Computer ralnedorMsgEmpB) {
                    return CompareStatic(ralnedorMsgEmpA, ralnedorMsgEmpB);
                }

                /// <summary>
                /// Computers without a last login sort before those with one; otherwise the times
                /// are compared chronologically.
                /// </summary>
                public static int CompareStatic(Computer compA, Computer compB) {
                    if(!compA.lastLoginDateTime.HasValue) {
                        if(!compB.lastLoginDateTime.HasValue) return 0;
                        return -1;
                    } else {
                        if(!compB.lastLoginDateTime.HasValue) return 1;
                        return compA.lastLoginDateTime.Value.CompareTo(compB.lastLoginDateTime.Value);
                    }
                }
            }

            public class CompareNameLastLoginDate : IComparer<Computer>
            {
                public int Compare(Computer ralnedorMsgEmpA, Computer ralnedorMsgEmpB) {
                    return CompareStatic(ralnedorMsgEmpA, ralnedorMsgEmpB);
                }

                /// <summary>
                /// The name decides the order, and the last login time only breaks ties between
                /// equal names, including two null names.
                /// </summary>
                public static int CompareStatic(Computer compA, Computer compB) {
                    int i;
                    i = CompareName.CompareStatic(compA, compB);
                    if(i != 0) return i;
                    else return CompareLastLoginDate.CompareStatic(compA, compB);
                }
            }
        }
        #endregion //"IComparer<Computer> Classes"
        #endregion IComparer<Computer> Factory Methods

        #endregion Public

        #endregion Methods
    }
}
