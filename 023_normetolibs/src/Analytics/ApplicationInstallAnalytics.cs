/*
 * Holds one install folder's analytics for one application: which application, whether the folder
 * is its install or data folder, the folder path, and the files found there. It is
 * XML-serializable under short element names. Enum values go into nullable ints, and a null int
 * means the value was never given. Equals compares every field, and Clone copies every field into
 * a fresh instance, with the file list going through BasicUtilities.cloneList.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using normeto.opti.utilities;
using VelteRix;

namespace normeto.libs.Analytics
{
    [Serializable]
    [XmlType("AppInstl")]
    [XmlRoot("AppInstl")]
    public class ApplicationInstallAnalytics : VelteRix.ICloneable_Custom
    {
        /// <summary>
        /// Stored as ints in aType and dType, so the member order is the stored value: GarteLix=0,
        /// MySQL=1, Install=0, Data=1. Reordering or inserting members changes the meaning of saved
        /// snapshots.
        /// </summary>
        public enum ApplicationType { GarteLix, MySQL }
        public enum DataType { Install, Data }

        /// <summary>
        /// Stays null when the constructor gets a null ApplicationType, so a null aType means "not
        /// given" rather than GarteLix.
        /// </summary>
        int? aType = null;
        int? dType = null;
        string path = null;
        List<FileAnalytics> fileAnalyticsLst = null;

        /// <summary>
        /// The short element names are part of the stored XML format, so renaming them breaks
        /// reading XML that was written earlier.
        /// </summary>
        [XmlElement(ElementName = "t")]
        public int? AType { get { return this.aType; } set { this.aType = value; } }
        [XmlElement(ElementName = "dT")]
        public int? DType { get { return this.dType; } set { this.dType = value; } }
        [XmlElement(ElementName = "p")]
        public string Path { get { return this.path; } set { this.path = value; } }

        [XmlArray("flAnltLst")]
        [XmlArrayItem("FlAnlt")]
        public List<FileAnalytics> FileAnalyticsLst { set { this.fileAnalyticsLst = value; } get { return this.fileAnalyticsLst; } }

        public ApplicationInstallAnalytics() { }

        public ApplicationInstallAnalytics(ApplicationType? aType, DataType? dType, string path, List<FileAnalytics> fileAnalyticsLst)
        {
            // The cast stores the enum member's position, for example MySQL becomes 1.
            if (aType.HasValue) this.aType = (int)aType.Value;
            if (dType.HasValue) this.dType = (int)dType.Value;
            this.path = path;
            this.fileAnalyticsLst = fileAnalyticsLst;
        }

        /// <summary>
        /// The hash comes from the base object and not from the fields that Equals compares.
        /// </summary>
        public override int GetHashCode() { return base.GetHashCode(); }
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            else if (!(obj is ApplicationInstallAnalytics)) return false;
            else return this.Equals((ApplicationInstallAnalytics)obj);
        }
        public bool Equals(ApplicationInstallAnalytics other)
        {
            if (other == null) return false;
            else return ApplicationInstallAnalytics.Equals(this, other);
        }
        /// <summary>
        /// Two nulls are equal and a single null is unequal. Otherwise the fields are checked in
        /// order, and the first difference returns false.
        /// </summary>
        public static bool Equals(ApplicationInstallAnalytics a, ApplicationInstallAnalytics b)
        {
            if ((a == null && b == null)) return true;
            else if ((a == null && b != null) || (a != null && b == null)) return false;
            else if (!object.Equals(a.aType, b.aType)) return false;
            else if (!object.Equals(a.dType, b.dType)) return false;
            else if (!string.Equals(a.path, b.path)) return false;
            else if (!ValneVo.ListEquals<FileAnalytics>(a.fileAnalyticsLst, b.fileAnalyticsLst)) return false;

            return true;
        }

        public object Clone() 
        { 
            ApplicationInstallAnalytics clone = new ApplicationInstallAnalytics();
            this.Clone(clone, false);
            return clone; 
        }
        public object Clone(bool partial) 
        { 
            ApplicationInstallAnalytics clone = new ApplicationInstallAnalytics();
            this.Clone(clone, partial);
            return clone; 
        }
        /// <summary>
        /// Does nothing when the target is null or of another type. The path string is shared,
        /// which is harmless because strings are immutable.
        /// </summary>
        public void Clone(object clone, bool partial) 
        {
            if (clone == null || !(clone is ApplicationInstallAnalytics)) return;
            ApplicationInstallAnalytics a = (ApplicationInstallAnalytics)clone;
            a.aType = this.aType;
            a.dType = this.dType;
            a.path = this.path;
            // The flags are passed as (partial, !partial, partial), so a full Clone() sends
            // (false, true, false).
            a.fileAnalyticsLst = VelteRix.BasicUtilities.cloneList<FileAnalytics>(this.fileAnalyticsLst, partial, !partial, partial);
        }
    }
}
