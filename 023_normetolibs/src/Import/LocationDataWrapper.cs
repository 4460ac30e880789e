/*
 * Wraps one location for import and writes it to storage, mirroring the employee wrapper. Save
 * drops the import method and the result of save. save skips the database write when an existing
 * location wrapper holds an equal location under object.Equals, and otherwise calls the location's
 * sqlUpdate. A failed update is logged, added to the caller's tracker, and ends save with false
 * before anything is recorded. On success a Location identifier carrying the locid is merged into
 * the caller's identifier list. The matching fields and candidate lists are only held here.
 */
namespace normeto.libs.Import
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    using normeto.opti.utilities;
    using static normeto.libs.Import.Import;
    using normeto.opti.aims;

    /// <summary>
    /// Every wrapper from this class reports inequality through Equals, so comparisons of the
    /// wrapped data in save go through object.Equals on the location itself.
    /// </summary>
    public class LocationDataWrapper : DataWrapper
    {
        #region properties

        /// <summary>
        /// Set only by the tracker constructor; save reports through its ref parameter instead.
        /// </summary>
        protected NORMETOErrorTracker errorTracker;

        public int locid;
        public NORMETOLocation location;
        ImportType importType;
        public string idStr;

        public long? userImportMatchLocid;
        public long? autoImportMatchLocid;
        public string matchingLogStr;
        public List<NORMETOLocation> locSelected_locidSorted_list;
        public List<NORMETOLocation> locMatching_externalId_list;
        public List<NORMETOLocation> locMatching_similarityScoreSorted_list;

        public NORMETOLocation Location { get { return location; } set { location = value; } }
        public ImportType ImportType { get { return importType; } set { importType = value; } }

        #endregion

        #region constructors

        public LocationDataWrapper() : base() { }
        public LocationDataWrapper(NORMETOLocation location, ImportType importType)
            : base()
        {
            this.location = location; 
            this.ImportType = importType;
        }
        /// <summary>
        /// This constructor leaves location null, so Clone and save throw on it until Location is
        /// assigned.
        /// </summary>
        public LocationDataWrapper(NORMETOErrorTracker errorTracker) { this.errorTracker = errorTracker; }

        #endregion

        #region functions

        #region IDataWrapper implementation

        /// <summary>
        /// The clone gets the given import type and a cloned location; locid, idStr and the
        /// matching fields are not copied.
        /// </summary>
        public object Clone(ImportType importType)
        {
            LocationDataWrapper clone = new LocationDataWrapper();
            clone.ImportType = importType;
            clone.Location = (NORMETOLocation)Location.Clone();
            return clone;
        }

        /// <summary>
        /// Always reports inequality, whatever other is.
        /// </summary>
        public bool Equals(DataWrapper other) 
        { 
            return false; 
        }

        /// <summary>
        /// Failures surface only as the entry save adds to errorTracker, because save's bool result
        /// is dropped.
        /// </summary>
        public void Save(DataWrapper newData, DataWrapper existing, ref List<CrystalDataIdentifier> crystalDataIdentList, ref NORMETOErrorTracker errorTracker, ImportMethod importMethod)
        {
            save(newData, existing, ref crystalDataIdentList, ref errorTracker);
        }

        #endregion IDataWrapper implementation

        public bool save(DataWrapper newData, DataWrapper existing, ref List<CrystalDataIdentifier> importIdentList, ref NORMETOErrorTracker errorTracker)
        {
            StringBuilder strBuilder_err = null;
            CrystalDataIdentifier crystalDataIdent = null;

            // get new location data
            LocationDataWrapper locData_new = null;
            if (newData != null && newData is LocationDataWrapper)
                locData_new = (LocationDataWrapper)newData;

            // get existing storage location data
            LocationDataWrapper locData_exist = null;
            // A missing or differently typed existing wrapper forces the update below.
            if (existing != null && existing is LocationDataWrapper)
                locData_exist = (LocationDataWrapper)existing;

            // Writes this wrapper's location, not newData's; when the stored one is equal, only
            // the identifier is recorded.
            if ((locData_exist == null) || (!object.Equals(this.location, locData_exist.location)))
            {
                if (this.location.sqlUpdate<NORMETOLocation>() == false)
                {
                    strBuilder_err = new StringBuilder("Failed to update location");
                    NORMETOLog.printToLog(strBuilder_err.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, strBuilder_err.ToString(), true);
                    return false;
                }
            }

            // LOCATION
            crystalDataIdent = new CrystalDataIdentifier(CrystalDataType.Location, null, Location.locid, null, null, null);
            // The locid goes in the patient-id slot with null table number and id, so this entry
            // replaces any earlier entry of data type Location under the combined comparer.
            ValneVo.ReplaceMatching(ref importIdentList, crystalDataIdent, CrystalDataIdentifier.CompareDataTypeAndTableNumberAndId());

            return true;
        }

        #endregion functions
    }

}
