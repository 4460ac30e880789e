/*
 * Describes one forum account tied to an optional employee id. Its data fields are XmlIgnore, so
 * XML carries only the username and password properties, which read and write the Username and
 * Password fields. Sorting by employee id uses the comparer that CompareEmpid caches.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace normeto.libs {
    [Serializable()]
    public class ZeissForumUser : ICloneable {
        [XmlIgnore] public long? id;
        [XmlIgnore] public int? ralnedor_empid;
        [XmlIgnore] public bool enabled;
        [XmlIgnore] public bool isMainAccount;
        [XmlIgnore] public string Username;
        [XmlIgnore] public string Password;
        public string username { get { return Username; } set { Username = value; } }
        public string password { get { return Password; } set { Password = value; } }

        [NonSerialized, XmlIgnore] private static IComparer<ZeissForumUser> EmpidComparer;

        public ZeissForumUser() { }
        public ZeissForumUser(int? ralnedor_empid) { this.ralnedor_empid = ralnedor_empid; }

        /// <summary>
        /// Makes a shallow copy. Every instance field is a value type or an immutable string, so
        /// the copy shares nothing that can change.
        /// </summary>
        public object Clone() { return MemberwiseClone(); }

        public override bool Equals(object obj) {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((ZeissForumUser)obj);
        }
        /// <summary>
        /// Compares all six instance fields, with the strings matched exactly. other must not be
        /// null; the public Equals ensures this before calling here.
        /// </summary>
        protected bool Equals(ZeissForumUser other) {
            return id == other.id && ralnedor_empid == other.ralnedor_empid && enabled.Equals(other.enabled) &&
                string.Equals(Username, other.Username) && isMainAccount.Equals(other.isMainAccount) && string.Equals(Password, other.Password);
        }
        public override int GetHashCode() { return base.GetHashCode(); }
        #region comparators
        /// <summary>
        /// Creates the comparer on first use and returns that same instance afterwards. With it,
        /// empids null, 5 and 2 sort as null, 2, 5.
        /// </summary>
        public static IComparer<ZeissForumUser> CompareEmpid() { if (EmpidComparer == null) EmpidComparer = new Comparers.CompareEmpid(); return EmpidComparer; }
        public class Comparers {
            /// <summary>
            /// Users without ralnedor_empid sort before any user with one, and two such users compare
            /// equal. Neither argument may be null.
            /// </summary>
            public class CompareEmpid : IComparer<ZeissForumUser> { public int Compare(ZeissForumUser userA, ZeissForumUser userB) { if (!userA.ralnedor_empid.HasValue) { if (!userB.ralnedor_empid.HasValue) return 0; return -1; } if (!userB.ralnedor_empid.HasValue) return 1; return userA.ralnedor_empid.Value.CompareTo(userB.ralnedor_empid.Value); } }
        }
        #endregion
    }
}
