/*
 * Wraps one MedRecSmokingStatus record of a patient account so it can be serialized to XML text or
 * bytes, rebuilt from stored EHR files, and saved, updated or removed. The three read methods
 * deserialize smoking-status file data into wrappers and copy each file's fid and date onto them.
 * The last of these takes files that were already fetched and keeps only those whose misc field
 * marks them as smoking status. save picks an update or an insert from the fid. The nested
 * DataHandler caches a fid-ordered list for one account at a time, and the comparer members order
 * by fid or by code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using normeto.opti.utilities;

using static normeto.opti.utilities.ValneVo;


namespace normeto.libs
{
    /// <summary>
    /// A wrapper for the MedRecSmokingStatus object
    /// </summary>
    public class smokingStatusWrapper : Wrapper
    {
        public enum SourceType { RALNEDOR, External };

        /// <summary>
        /// The SmokingStatus object
        /// </summary>
        private MedRecSmokingStatus smokingStatus;
        [XmlIgnore]
        public int acctid;
        /// <summary>
        /// Marked XmlIgnore so it is left out of the wrapper's XML form; it is null until something
        /// sets it.
        /// </summary>
        [XmlIgnore]
        public SourceType? sourceType;

        /// <summary>
        /// Instantiates a new wrapper for the provided SmokingStatus object
        /// </summary>
        /// <param name="smokingStatus">a MedRecSmokingStatus object</param>
        /// <param name="provider">the provider that is adding the smoking status record</param>
        public smokingStatusWrapper() {; }

        /// <summary>
        /// Chains to the four-argument constructor with a null date, so the base receives no date.
        /// </summary>
        public smokingStatusWrapper(MedRecSmokingStatus smokingStatus, int acctid, Employee provider) : this(smokingStatus, acctid, provider, null) {; }



        /// <summary>
        /// A null smokingStatus is replaced by an empty MedRecSmokingStatus; the date argument is
        /// passed through to the base constructor.
        /// </summary>
        public smokingStatusWrapper(MedRecSmokingStatus smokingStatus, int acctid, Employee provider, DateTime? date) : base(acctid, provider, date) {
            if (smokingStatus == null) {
                this.smokingStatus = new MedRecSmokingStatus();
            } else {
                this.smokingStatus = smokingStatus;
            }
    }
        public MedRecSmokingStatus SmokingStatus
        {
            get { return smokingStatus; }
            set { smokingStatus = value; }
        }

        /// <summary>
        /// Serialize the SmokingStatus object to its XML string form
        /// </summary>
        /// <returns>The XML string representation of the SmokingStatus object</returns>
        public string getSmokingStatusXMLString()
        {
            return NORMETOAdmin.Serialize<MedRecSmokingStatus>(SmokingStatus);
        }

        /// <summary>
        /// Convert the XML string form of the SmokingStatus object to its byte array form
        /// </summary>
        /// <returns>The byte array representation of the SmokingStatus object</returns>
        public byte[] getSmokingStatusBytes()
        {
            // The read methods undo this step with ByteArrayToStr before deserializing.
            return StrToByteArray(getSmokingStatusXMLString());
        }


        /// <summary>
        /// Basic constructor. This version should probably not be used.
        /// </summary>
        private smokingStatusWrapper(int acctid, NORMETOAdmin admin, Employee provider) : base(acctid, provider) { }


        /// <summary>
        /// Unlike the procedure list, the result is not sorted here, so the wrappers keep the order
        /// in which getEHRFiles returned the files. fid and date are copied from each file so the
        /// wrapper refers back to it.
        /// </summary>
        public static List<smokingStatusWrapper> listSmokingStatuses(int acctid, NORMETOAdmin admin, Employee provider, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            List<smokingStatusWrapper> ws = new List<smokingStatusWrapper>();
            File[] files = admin.getEHRFiles(acctid, (int)NORMETOAdmin.DataViewType.SmokingStatus, out alAddWrap);
            for (int i = 0; i < files.Length; i++)
            {
                smokingStatusWrapper w = new smokingStatusWrapper(NORMETOAdmin.Deserialize<MedRecSmokingStatus>(ByteArrayToStr(files[i].data), true), acctid, provider);
                w.fid = files[i].fid;
                w.date = files[i].date;
                
                ws.Add(w);
            }
            return ws;
        }

        /// <summary>
        /// Works like listSmokingStatuses, but reads through the shared NORMETOAdmin.Admin and
        /// attaches no provider.
        /// </summary>
        public static List<smokingStatusWrapper> retrieveSmokingStatusesFromDatabase(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            List<smokingStatusWrapper> ws = new List<smokingStatusWrapper>();
            File[] files = NORMETOAdmin.Admin.getEHRFiles(acctid, (int)NORMETOAdmin.DataViewType.SmokingStatus, out alAddWrap);
            for (int i = 0; i < files.Length; i++)
            {
                MedRecSmokingStatus s = NORMETOAdmin.Deserialize<MedRecSmokingStatus>(ByteArrayToStr(files[i].data), true);
                smokingStatusWrapper w = new smokingStatusWrapper(s, acctid, null);
                w.fid = files[i].fid;
                w.date = files[i].date;
                ws.Add(w);
            }

            return ws;
        }

        /// <summary>
        /// Builds wrappers from files the caller already holds: each file whose misc value is not
        /// the smoking-status view type is skipped, so a mixed array yields only smoking-status
        /// entries, and an empty array yields an empty list.
        /// </summary>
        public static List<smokingStatusWrapper> retrieveSmokingStatusesFromEhrFiles(File[] files, int acctid)
        {
            List<smokingStatusWrapper> ws = new List<smokingStatusWrapper>();
            for (int i = 0; i < files.Length; i++)
            {
                if (files[i].misc == (int)NORMETOAdmin.DataViewType.SmokingStatus)
                {
                    MedRecSmokingStatus s = NORMETOAdmin.Deserialize<MedRecSmokingStatus>(ByteArrayToStr(files[i].data), true);
                    smokingStatusWrapper w = new smokingStatusWrapper(s, acctid, null);
                    w.fid = files[i].fid;
                    w.date = files[i].date;
                    ws.Add(w);
                }
            }

            return ws;
        }

        /// <summary>
        /// Save the SmokingStatus object to the database
        /// </summary>
        public void save()
        {
            // A fid above zero exists only on wrappers read from a stored file, so such a wrapper
            // overwrites that file and any other is inserted as a new one.
            if (fid > 0)
                updateDatabase();

            else
                addToDatabase();
        }

        /// <summary>
        /// When filenumber is above zero it is passed as the first argument to the base
        /// addToDatabase; otherwise the smoking-status view-type number goes in that position. The
        /// XML is built from the current SmokingStatus.
        /// </summary>
        private void addToDatabase()
        {
            if (filenumber > 0)
                addToDatabase(filenumber, NORMETOAdmin.Serialize<MedRecSmokingStatus>(SmokingStatus), SmokingStatus, NORMETOAdmin.DataViewType.SmokingStatus);
            else
                addToDatabase((int)NORMETOAdmin.DataViewType.SmokingStatus, NORMETOAdmin.Serialize<MedRecSmokingStatus>(SmokingStatus), SmokingStatus, NORMETOAdmin.DataViewType.SmokingStatus);
        }

        private void updateDatabase()
        {
            // Replaces the stored bytes of the file identified by fid with newly serialized XML of
            // smokingStatus, tagged with the smoking-status view type.
            NORMETOAdmin.Admin.updateEhrFile(fid, StrToByteArray(NORMETOAdmin.Serialize<MedRecSmokingStatus>(smokingStatus)), (int)NORMETOAdmin.DataViewType.SmokingStatus, NORMETOAdmin.DataViewType.SmokingStatus, acctid);
        }

        public void removeFromDatabase()
        {
            NORMETOAdmin.Admin.removeEhrFile(fid, NORMETOAdmin.DataViewType.SmokingStatus);
        }

        /// <summary>
        /// Returns an empty string when no status object is set, for example after the
        /// parameterless constructor.
        /// </summary>
        public override string ToString()
        {
            if (smokingStatus != null)
                return smokingStatus.ToString();
            else
                return String.Empty;
        }
        
        /// <summary>
        /// Keeps one cached smoking-status list for a single account; reads and removals both take
        /// instLockObj, so they cannot interleave on one instance.
        /// </summary>
        public class DataHandler
        {
            #region singleton
            private readonly object instLockObj = new object();
            public DataHandler() {; }

            private static DataHandler dataHandler;
            private static bool dataHandler_isInit = false;
            private static readonly object persLockObj = new object();

            /// <summary>
            /// The flag is checked before and again inside the lock, so two threads arriving
            /// together still create only one shared instance.
            /// </summary>
            public static DataHandler DataHandlerProp
            {
                get
                {
                    if (!dataHandler_isInit)
                    {
                        lock (persLockObj)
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

            private int acctid;
            private List<smokingStatusWrapper> smokingStatusWrapList;

            /// <summary>
            /// fetchList is always true, so each call reloads from the database regardless of
            /// refresh; switching accounts first clears the old cache.
            /// </summary>
            public List<smokingStatusWrapper> getSmokingStatusList(int acctid, bool refresh, out AuditLog_RecordAction.AddWrapper alAddWrap)
            {
                alAddWrap = null;

                lock (instLockObj)
                {
                    bool fetchList = true;
                    if (acctid != this.acctid)
                    {
                        this.acctid = acctid;
                        smokingStatusWrapList = null;
                    }

                    // Account ids below 1 return null, with alAddWrap left null.
                    if (this.acctid < 1)
                        return null;

                    if (fetchList || refresh)
                    {
                        smokingStatusWrapList = retrieveSmokingStatusesFromDatabase(this.acctid, out alAddWrap);
                        // The freshly loaded list is sorted by fid, which is the order
                        // removeSmokingStatus relies on when it searches with CompareFid.
                        Sort<smokingStatusWrapper>(ref smokingStatusWrapList, CompareFid());

                    }

                    return getNewList<smokingStatusWrapper>(smokingStatusWrapList);
                }
            }

            /// <summary>
            /// Removes only the cached entry with this fid, and only when the account matches the
            /// cached one and both ids are at least 1; the stored file is untouched here.
            /// </summary>
            public void removeSmokingStatus(int acctid, int fid)
            {
                lock (instLockObj)
                {
                    if (acctid < 1 || acctid != this.acctid || fid < 1)
                        return;

                    // Only fid is set on this probe wrapper because the fid comparer looks at
                    // nothing else.
                    smokingStatusWrapper tmpProcWrap = new smokingStatusWrapper();
                    tmpProcWrap.fid = fid;

                    int? index = null;
                    smokingStatusWrapper theRemovedProc = SearchList_GetFirstMatching(tmpProcWrap, smokingStatusWrapList, CompareFid(), false, out index);
                    // A fid that is not in the cache leaves the list unchanged.
                    if (theRemovedProc == null || index == null)
                        return;

                    RemoveAt(smokingStatusWrapList, index.Value);
                }
            }
        }

        public class ComparerClasses
        {
            public class CompareFid : IComparer<smokingStatusWrapper>
            {
                public int Compare(smokingStatusWrapper a, smokingStatusWrapper b)
                {
                    return Wrapper.CompareFid().Compare(a, b);
                }
            }

            public class CompareCode : IComparer<smokingStatusWrapper>
            {
                public int Compare(smokingStatusWrapper a, smokingStatusWrapper b)
                {
                    // The wrapped status objects are passed on as they are, so any null handling
                    // is left to MedRecSmokingStatus's code comparer; the wrappers themselves must
                    // not be null.
                    return MedRecSmokingStatus.CompareCode().Compare(a.smokingStatus, b.smokingStatus);
                }
            }
        }

        #region comparers
        /// <summary>
        /// Created lazily by the static accessors below and reused afterwards; the attributes keep
        /// them out of serialization.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<smokingStatusWrapper> FidComparer;

        [NonSerialized]
        [XmlIgnore]
        private static IComparer<smokingStatusWrapper> CodeComparer;

        public static IComparer<smokingStatusWrapper> CompareFid()
        {
            if (FidComparer == null)
                FidComparer = new ComparerClasses.CompareFid();

            return FidComparer;
        }

        /// <summary>
        /// Returns the shared code comparer, creating it on the first call.
        /// </summary>
        public static IComparer<smokingStatusWrapper> CompareCode()
        {
            if (CodeComparer == null)
                CodeComparer = new ComparerClasses.CompareCode();

            return CodeComparer;
        }
        #endregion
    }
}
