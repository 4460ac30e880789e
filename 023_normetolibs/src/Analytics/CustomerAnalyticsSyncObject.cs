using System;
using System.Xml.Serialization;
using normeto.libs.Sync;

/// <summary>
/// Class meant to abstract the syncing operations to other machines
/// </summary>
namespace normeto.libs.Analytics
{
    #region Class CustomerAnalyticsSyncObject
    /// <summary>
    /// This class's main purpose is to hold syncing data for when updating customer analytics so it can be serialized and stored in an INI.
    /// </summary>
    [Serializable()]
    [XmlRoot("CustomerAnalyticsData")]
    [XmlType("CustomerAnalyticsData")]
    public class CustomerAnalyticsSyncObject : SyncObject
    {
        /// <summary>
        /// The parameterless constructor is needed for XML deserialization. Renaming the
        /// CustomerAnalyticsData root would stop previously stored state from reading back.
        /// </summary>
        public CustomerAnalyticsSyncObject() { }
    }//
    #endregion Class CustomerAnalyticsSyncObject
}
