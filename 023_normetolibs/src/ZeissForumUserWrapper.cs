using System;
using System.Xml.Serialization;
using VelteRix;

namespace normeto.libs {
    /// <summary>
    /// Pairs a practice employee with a viewer account. forumUserOld holds the stored values and is
    /// cloned along with the other two members.
    /// </summary>
    public class ZeissForumUserWrapper : VelteRix.ICloneable_Custom, ICloneable {
        public Employee ralnedorEmp;
        public ZeissForumUser forumUser;
        public ZeissForumUser forumUserOld; //old values in the database; I don't attach it, but grab them here just in case I want to compare them or something in the future
        public ZeissForumUserWrapper() {  }
        public ZeissForumUserWrapper(Employee ralnedorEmp) { this.ralnedorEmp = ralnedorEmp; }

        public object Clone() { ZeissForumUserWrapper clone = new ZeissForumUserWrapper(); Clone(clone, false); return clone; }
        public object Clone(bool partial) { ZeissForumUserWrapper clone = new ZeissForumUserWrapper(); Clone(clone, partial); return clone; }
        public void Clone(object clone, bool partial) {
            if(clone == null || !(clone is ZeissForumUserWrapper)) return;
            ZeissForumUserWrapper cloneCast = (ZeissForumUserWrapper)clone;
            cloneCast.ralnedorEmp = BasicUtilities.clone(ralnedorEmp, partial, partial);
            cloneCast.forumUser = BasicUtilities.clone(forumUser, partial, partial);
            cloneCast.forumUserOld = BasicUtilities.clone(forumUserOld, partial, partial);
        }

        /// <summary>
        /// Yields text like "Dr. Last, First - is Main Account". The comma appears only when both
        /// names are set. The result is empty when ralnedorEmp is null and the user is not the main
        /// account.
        /// </summary>
        public override string ToString() {
            string s = "";
            if (ralnedorEmp != null) {
                if (ralnedorEmp.doctor) s += "Dr. ";
                if (!string.IsNullOrEmpty(ralnedorEmp.last)) s += ralnedorEmp.last;
                if (!string.IsNullOrEmpty(ralnedorEmp.first)) { if (!string.IsNullOrEmpty(ralnedorEmp.last)) s += ", "; s += ralnedorEmp.first; }
            }
            if (forumUser != null) {
                if (forumUser.isMainAccount) s += " - is Main Account";
            }
            return s;
        }
    }
}
