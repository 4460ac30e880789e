/*
 * Holds settings for the forum link: the account choice, an accession counter, a verified flag,
 * the forum user and a patient-id digit rule. Fields marked XmlIgnore stay out of XML written by
 * XmlSerializer, so of the instance fields only verified, zfUser and the two patId fields are
 * serialized. CreateOverrider builds a serializer that also writes the user's name and password.
 * Clone copies the fields into a fresh or given instance, and Equals compares every field except
 * accessionNumber.
 */
using System;
using System.Xml.Serialization;

namespace normeto.libs {
    [Serializable()]
    public class ZeissForumSettings : VelteRix.ICloneable_Custom, ICloneable {
        [XmlIgnore] public long? id;
        /// <summary>
        /// useOneAccount starts true. The parameterless Clone overloads build their copies through
        /// this constructor and then overwrite every copied field.
        /// </summary>
        public ZeissForumSettings() { useOneAccount = true; }
        [XmlIgnore] public bool useOneAccount;
        [XmlIgnore] public long? oneAccountId;
        [XmlIgnore] public int accessionNumber;
        public bool verified;
        public ZeissForumUser zfUser;
        [XmlIgnore] public static string defaultForumViewerApiPath = @"C:\Program Files (x86)\CZM\FORUM Viewer\api";
        [XmlIgnore] public static string defaultForumEmrPath = @"C:\emr";
        [XmlIgnore] public static string logPath_default = @"C:\Users\sample_user\AppData\LocalLow\.forumclient\log";
        public bool patIdHasMinimumNumberOfDigits;
        public int patIdMinimumNumberOfDigits;

        public object Clone() { ZeissForumSettings clone = new ZeissForumSettings(); Clone(clone, false); return clone; }
        public object Clone(bool partial) { ZeissForumSettings clone = new ZeissForumSettings(); Clone(clone, partial); return clone; }
        /// <summary>
        /// Does nothing when the target is null or not a ZeissForumSettings. Value fields are
        /// assigned directly, while zfUser goes through BasicUtilities.clone with partial passed
        /// for both of its flags.
        /// </summary>
        public void Clone(object clone, bool partial) {
            if (clone == null || !(clone is ZeissForumSettings)) return;
            ZeissForumSettings cloneCast = (ZeissForumSettings)clone;
            cloneCast.id = this.id;
            cloneCast.useOneAccount = this.useOneAccount;
            cloneCast.oneAccountId = this.oneAccountId;
            cloneCast.accessionNumber = this.accessionNumber;
            cloneCast.verified = this.verified;
            cloneCast.zfUser = VelteRix.BasicUtilities.clone(zfUser, partial, partial);
            cloneCast.patIdHasMinimumNumberOfDigits = this.patIdHasMinimumNumberOfDigits;
            cloneCast.patIdMinimumNumberOfDigits = this.patIdMinimumNumberOfDigits;
        }

        #region equals
        public override bool Equals(object obj) {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((ZeissForumSettings)obj);
        }

        protected bool Equals(ZeissForumSettings other) {
            if (other == null) return false;
            // First rejects the case where exactly one side has a zfUser; when both have one,
            // NORMETOAdmin.areEqual decides.
            if (zfUser == null) { if (other.zfUser != null) return false; } else { if (other.zfUser == null) return false; }
            if ((zfUser != null || other.zfUser != null)) if (!NORMETOAdmin.areEqual(zfUser, other.zfUser)) return false;
            // A missing oneAccountId here only matches a missing one in other. Otherwise the two
            // ids are compared through GetValueOrDefault, which reads null as 0.
            if (!oneAccountId.HasValue) { if (other.oneAccountId.HasValue) return false; }
            return id.Equals(other.id) && useOneAccount.Equals(other.useOneAccount) && NORMETOAdmin.areEqual(oneAccountId.GetValueOrDefault(), other.oneAccountId.GetValueOrDefault()) && verified.Equals(other.verified) &&
                patIdHasMinimumNumberOfDigits.Equals(other.patIdHasMinimumNumberOfDigits) && patIdMinimumNumberOfDigits.Equals(other.patIdMinimumNumberOfDigits);
        }

        public override int GetHashCode() { return base.GetHashCode(); }
        #endregion

        /// <summary>
        /// The overrides set XmlIgnore to false on ZeissForumUser's username and password members
        /// and replace whatever serialization attributes they carried, so XML written with this
        /// serializer includes both values inside zfUser.
        /// </summary>
        public static XmlSerializer CreateOverrider() {
            XmlAttributeOverrides xOver = new XmlAttributeOverrides();
            XmlAttributes attrs = new XmlAttributes();
            attrs.XmlIgnore = false;
            xOver.Add(typeof(ZeissForumUser), "username", attrs);
            xOver.Add(typeof(ZeissForumUser), "password", attrs);
            XmlSerializer serializer = new XmlSerializer(typeof(ZeissForumSettings), xOver);
            return serializer;
        }
    }
}
