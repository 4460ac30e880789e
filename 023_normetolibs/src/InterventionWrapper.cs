/*
 * Wraps one medical-record intervention so it can be stored, listed and removed as an EHR file of
 * the surgical-procedure type, with the intervention serialized to XML and the XML text turned
 * into bytes. The static list methods fetch every such file for an account, deserialize each into
 * a wrapper carrying the file's fid, and sort the result by intervention date. save chooses
 * between updating and adding depending on whether the wrapper already has an fid. DataHandler
 * keeps a locked, per-account cache of these wrappers sorted by fid, so a removal can locate an
 * entry through the fid comparer.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text;


using System.Collections;


namespace normeto.libs
{
    public class interventionWrapper : Wrapper
    {
        public enum SourceType
        {
            RALNEDOR,
            External
        }

        /// <summary>
        /// Stays null after the parameterless constructor; the other public constructor always sets
        /// it to an instance.
        /// </summary>
        MedRecIntervention intervention = null;
        /// <summary>
        /// XmlIgnore leaves this out of any XmlSerializer output, so it is lost on a save and load
        /// round trip.
        /// </summary>
        [XmlIgnore]
        public SourceType? sourceType;

        //this method exists to satisfy the XmlSerializer constructor 
        public interventionWrapper()
        {
        }

        /// <summary>
        /// A null argument is replaced with a new empty MedRecIntervention, so wrappers built here
        /// always expose a non-null Intervention.
        /// </summary>
        public interventionWrapper(MedRecIntervention intervention, int acctid, Employee provider)
            : base(acctid, provider)
        {
            if (intervention == null)
                this.intervention = new MedRecIntervention();
            else
                this.intervention = intervention;
        }

        public MedRecIntervention Intervention
        {
            get { return intervention; }
            set { intervention = value; }
        }

        public string getProcedureXMLString()
        {
            // Only the intervention itself is serialized, not the wrapper's account, provider or
            // fid.
            return NORMETOAdmin.Serialize(Intervention);
        }

        public byte[] getProcedureBytes()
        {
            return Wrapper.StrToByteArray(getProcedureXMLString());
        }
        #region Wrapper Methods

        private interventionWrapper(int acctid, NORMETOAdmin admin, Employee provider)
            : base(acctid, provider)
        {
        }

        /// <summary>
        /// Uses the admin passed in and the given provider, and returns the newest intervention
        /// first, unlike retrieveInterventionsFromDatabase, which returns the oldest first.
        /// </summary>
        public static List<interventionWrapper> listInterventions(int acctid, NORMETOAdmin admin,
            Employee provider, AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            List<interventionWrapper> listInterventions = new List<interventionWrapper>();

            File[] file = admin.getEHRFiles(acctid, (int)NORMETOAdmin.EHRFileType.SURGPROCEDURE, out alAddWrap);

                for (int i = 0; i < file.Length; i++)
                {
                    MedRecIntervention intervention = NORMETOAdmin.Deserialize<MedRecIntervention>(Wrapper.ByteArrayToStr(file[i].data));
                    interventionWrapper ptwr = new interventionWrapper(intervention, acctid, provider);
                    // The fid links the wrapper back to its stored file, which is what lets save
                    // update it instead of adding a new one.
                    ptwr.fid = file[i].fid;
                    listInterventions.Add(ptwr);
                }
            
            listInterventions.Sort(MedRecInterventionComparer.Descending);
            return listInterventions;
        }

        public static List<interventionWrapper> retrieveInterventionsFromDatabase(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)  //do the database search and convert database rows to Interventionwrappers
        {
            //retrieve interventions from cnieditor
            List<interventionWrapper> interventions = new List<interventionWrapper>();
            // Goes through the shared NORMETOAdmin.Admin, and builds every wrapper with a null
            // provider.
            File[] file = NORMETOAdmin.Admin.getEHRFiles(acctid, (int)NORMETOAdmin.EHRFileType.SURGPROCEDURE, out alAddWrap);

            for (int i = 0; i < file.Length; i++)
            {
                 MedRecIntervention intervention = NORMETOAdmin.Deserialize<MedRecIntervention>(Wrapper.ByteArrayToStr(file[i].data));
                interventionWrapper iw = new interventionWrapper(intervention, acctid, null);
                iw.fid = file[i].fid;
                interventions.Add(iw);
            }

            interventions.Sort(MedRecInterventionComparer.Ascending);
            return interventions;
        }

        /// <summary>
        /// With summary set the result is a single line of descriptions; without it, each
        /// intervention gets its own "date,description" line, in the ascending date order of
        /// retrieveInterventionsFromDatabase.
        /// </summary>
        public static String getInterventionString(int acctid, NORMETOAdmin admin, bool summary, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            List<interventionWrapper> interventions = retrieveInterventionsFromDatabase(acctid, out alAddWrap);

            StringBuilder measureIdsBuilder = new StringBuilder();
            foreach (interventionWrapper iw in interventions)
            {
                if (!summary)
                    measureIdsBuilder.AppendLine(iw.intervention.date.Value.ToShortDateString() + "," + iw.Intervention.code.Description);
                else
                    measureIdsBuilder.Append(iw.Intervention.code.Description + ", ");
            }
            // Example: summary descriptions A and B build "A, B, ", and trimming two characters
            // leaves "A, B"; an account with no files builds nothing and gets the fixed message.
            if (measureIdsBuilder.Length == 0)
                return "No Active Procedures";
            else
            {
                // remove the last ", " so we don't get a dangling comma
                if (summary)
                    measureIdsBuilder.Length = measureIdsBuilder.Length - 2;
                return measureIdsBuilder.ToString();
            }
        }

        /// <summary>
        /// An fid above zero means the wrapper was loaded from, or already saved to, a stored file.
        /// </summary>
        public void save(bool ignoreHl7Sync)
        {
            if (fid > 0)
                updateDatabase(ignoreHl7Sync);
            else
                addToDatabase(ignoreHl7Sync);
        }

        //be sure to do version control when adding new values to NORMETOAdmin enum DataViewType
        private void addToDatabase(bool ignoreHl7Sync)
        {
            intervention.lastModifiedDate = DateTime.Now;
            // A positive filenumber is passed in place of the surgical-procedure file-type code;
            // otherwise that type code goes to the base addToDatabase.
            if (filenumber > 0)
                addToDatabase(filenumber, NORMETOAdmin.Serialize<MedRecIntervention>(Intervention), Intervention, NORMETOAdmin.DataViewType.Intervention, ignoreHl7Sync);
            else
                addToDatabase((int)NORMETOAdmin.EHRFileType.SURGPROCEDURE, NORMETOAdmin.Serialize<MedRecIntervention>(Intervention), Intervention, NORMETOAdmin.DataViewType.Intervention, ignoreHl7Sync);
        }

        private void updateDatabase(bool ignoreHl7Sync)
        {
            intervention.lastModifiedDate = DateTime.Now;
            // Overwrites the file with the given fid, stamping lastModifiedDate first so the
            // stored XML carries the new time.
            NORMETOAdmin.Admin.updateEhrFile(fid, Wrapper.StrToByteArray(NORMETOAdmin.Serialize<MedRecIntervention>(intervention)), (int)NORMETOAdmin.EHRFileType.SURGPROCEDURE, NORMETOAdmin.DataViewType.Intervention, ignoreHl7Sync, acctid);
        }

        public void removeFromDatabase()
        {
            // Removes only the stored file; any DataHandler cache still holds the wrapper until
            // removeIntervention is called on it.
            NORMETOAdmin.Admin.removeEhrFile(fid, NORMETOAdmin.DataViewType.Intervention);
        }

        public override String ToString()
        {
            if (intervention != null)
                return intervention.ToString();
            else
                return String.Empty;
        }
        #endregion
        #region IComparer<T> Comparers
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<interventionWrapper> FidComparer;

        public static IComparer<interventionWrapper> CompareFid()
        {
            // Built on first use and reused afterwards; no lock guards this check.
            if (FidComparer == null)
                FidComparer = new ComparerClasses.CompareFid();
            return FidComparer;
        }

        [NonSerialized]
        [XmlIgnore]
        private static IComparer<interventionWrapper> EffectiveStartDateAndCodeAndNullflavorComparer;

        public static IComparer<interventionWrapper> CompareEffectiveStartDateAndCodeAndNullflavor() {
        	if (EffectiveStartDateAndCodeAndNullflavorComparer == null)
        		EffectiveStartDateAndCodeAndNullflavorComparer = new ComparerClasses.CompareEffectiveStartDateAndCodeAndNullflavor();
        	return EffectiveStartDateAndCodeAndNullflavorComparer;
        }

        public class ComparerClasses {

        	public class CompareEffectiveStartDateAndCodeAndNullflavor : IComparer<interventionWrapper> {
	
		        public int Compare(interventionWrapper a, interventionWrapper b)
		        {
		            return CompareStatic(a, b);
		        }

		        public static int CompareStatic(interventionWrapper a, interventionWrapper b)
		        {
					// A wrapper without an intervention sorts before one with an intervention, and
					// two such wrappers compare equal.
					if (a.Intervention == null) {
						if (b.Intervention == null) 
							return 0;
						else
							return -1;
					}
					else {
						if (b.Intervention == null) 
							return 1;
						else
			                return MedRecIntervention.CompareEffectiveStartDateAndCodeAndNullflavor().Compare(a.Intervention, b.Intervention);
		            }
		        	
		        }
		    }


            public class CompareFid : IComparer<interventionWrapper>
            {

                public int Compare(interventionWrapper a, interventionWrapper b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(interventionWrapper a, interventionWrapper b)
                {
                    // Defers fid ordering to the Wrapper base comparer, so this class only narrows
                    // its type to interventionWrapper.
                    return Wrapper.CompareFid().Compare(a, b);
                }
            }
        }
        #endregion
        #region DataHandler

        public class DataHandler
        {
            #region Singleton

            private static DataHandler dataHandler;
            private static bool dataHandler_isInit = false;
            private static readonly object dataHandler_lockObj = new object();

            public static DataHandler DataHandlerProp
            {
                get
                {
                    // Double-checked lock: the flag is re-tested inside the lock so two threads
                    // racing on first access create only one instance.
                    if (!dataHandler_isInit)
                    {
                        lock (dataHandler_lockObj)
                        {
                            if (!dataHandler_isInit)
                            {
                                dataHandler = new DataHandler();
                                dataHandler_isInit = true;
                            }
                        }
                    }
                    return dataHandler;
                }
            }

            #endregion

            private readonly object instLockObj = new object();
            private int acctid;
            /// <summary>
            /// Holds the wrappers for the single account in acctid; a request for any other account
            /// discards it.
            /// </summary>
            private List<interventionWrapper> wrapList = null;

            public List<interventionWrapper> getInterventionList(int acctid, bool refresh, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            	lock (instLockObj) {
	                // Switching accounts clears the cache before anything else, so one account's
	                // interventions are never returned for another.
	                if (acctid != this.acctid) { 
	                    this.acctid = acctid;
	                    wrapList = null;
	                }
	
	                // Account ids below 1 are rejected with a null list and a null audit wrapper.
	                if (this.acctid < 1)
	                {
	                    alAddWrap = null;
	                    return null;
	                }
	
	                // Only a reload, triggered by an empty cache or refresh, produces an audit
	                // wrapper; a cache hit reports null.
	                if (wrapList == null || refresh)
	                {
	                    wrapList = interventionWrapper.retrieveInterventionsFromDatabase(this.acctid, out alAddWrap);
	                    // The fid ordering is what removeIntervention's search later relies on, so
	                    // the list is resorted on every reload.
	                    normeto.opti.utilities.ValneVo.Sort<interventionWrapper>(ref wrapList, interventionWrapper.CompareFid());
	                }
            		else
            		{
                        alAddWrap = null;
            		}
	                
	                // Callers get the list that getNewList builds from the cache rather than the
	                // cache field itself.
	                return normeto.opti.utilities.ValneVo.getNewList<interventionWrapper>(wrapList);
	            }
            }
            
            public void removeIntervention(int acctid, int fid) 
			{
				lock (instLockObj) {
					// Requests for another account than the cached one, or with an fid below 1,
					// change nothing.
					if (acctid < 1 || acctid != this.acctid || fid < 1)
						return;
					
                    // A probe wrapper with only its fid set is enough because the search compares
                    // by fid alone.
                    interventionWrapper searchWrap = new interventionWrapper();
                    searchWrap.fid = fid;
                    int? index;
                    index = null;
                    interventionWrapper wrapToRemove = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<interventionWrapper>(searchWrap, wrapList, interventionWrapper.CompareFid(), false, out index);
                    if (wrapToRemove == null || index == null)
                    	return;
                    
                    // Only the in-memory cache is changed here; the stored file is removed
                    // separately through removeFromDatabase.
                    normeto.opti.utilities.ValneVo.RemoveAt<interventionWrapper>(wrapList, index.Value);

				}
			}
            
        }
        #endregion
    }
}
