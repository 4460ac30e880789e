/*
 * Wraps a list of install-folder analytics so the list can be XML-serialized under one root
 * element and compared or cloned as a unit. Equals compares the two lists through
 * ValneVo.ListEquals, and Clone copies the list through BasicUtilities.cloneList. MachineAnalytics
 * stores an instance of this class as a binary-serialized, gzipped blob.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using normeto.opti.utilities;
using VelteRix;

namespace normeto.libs.Analytics
{
    [Serializable]
    [XmlType("AppInstlColl")]
    [XmlRoot("AppInstlColl")]
    public class ApplicationInstallAnalyticsCollection : VelteRix.ICloneable_Custom
    {
        /// <summary>
        /// Null until it is set through the constructor or the property. Equals and Clone pass a
        /// null list straight on to their helpers.
        /// </summary>
        List<ApplicationInstallAnalytics> lst = null;

        [XmlArray("lst")]
        [XmlArrayItem("AppInstl")]
        public List<ApplicationInstallAnalytics> Lst { set { this.lst = value; } get { return this.lst; } }

        public ApplicationInstallAnalyticsCollection() { }

        public ApplicationInstallAnalyticsCollection(List<ApplicationInstallAnalytics> lst)
        {
            this.lst = lst;
        }

        public override int GetHashCode() { return base.GetHashCode(); }
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            else if (!(obj is ApplicationInstallAnalyticsCollection)) return false;
            else return this.Equals((ApplicationInstallAnalyticsCollection)obj);
        }
        public bool Equals(ApplicationInstallAnalyticsCollection other)
        {
            if (other == null) return false;
            else return ApplicationInstallAnalyticsCollection.Equals(this, other);
        }
        /// <summary>
        /// Two null collections count as equal. When both are non-null, only the inner lists are
        /// compared.
        /// </summary>
        public static bool Equals(ApplicationInstallAnalyticsCollection a, ApplicationInstallAnalyticsCollection b)
        {
            if ((a == null && b == null)) return true;
            else if ((a == null && b != null) || (a != null && b == null)) return false;
            else if (!ValneVo.ListEquals<ApplicationInstallAnalytics>(a.lst, b.lst)) return false;

            return true;
        }

        public object Clone() 
        { 
            ApplicationInstallAnalyticsCollection clone = new ApplicationInstallAnalyticsCollection();
            this.Clone(clone, false);
            return clone; 
        }
        public object Clone(bool partial) 
        { 
            ApplicationInstallAnalyticsCollection clone = new ApplicationInstallAnalyticsCollection();
            this.Clone(clone, partial);
            return clone; 
        }
        /// <summary>
        /// Returns without copying when the target is null or is not this type.
        /// </summary>
        public void Clone(object clone, bool partial) 
        {
            if (clone == null || !(clone is ApplicationInstallAnalyticsCollection)) return;
            ApplicationInstallAnalyticsCollection a = (ApplicationInstallAnalyticsCollection)clone;
            // Clone() sends partial=false, so cloneList receives (false, true, false). Clone(true)
            // sends (true, false, true).
            a.lst = VelteRix.BasicUtilities.cloneList<ApplicationInstallAnalytics>(this.lst, partial, !partial, partial);
        }
    }
}
