/*
 * Wraps one MedRecDiagnosticStudy that is stored as serialized XML in an EHR file row, identified
 * by fid, under the DiagnosticStudy data source table id. Static methods read every such file for
 * an account, deserialize each into a wrapper and sort the wrappers by ordered date. save inserts
 * when fid is not positive and updates otherwise, stamping lastModifiedDate each time. DataHandler
 * is a process-wide singleton that caches one account's list sorted by fid under a lock, and
 * removeDiagnosticStudy drops entries from that cache.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace normeto.libs
{
    public class diagnosticStudyWrapper : Wrapper
    {
        private MedRecDiagnosticStudy diagnosticStudy = null;

        [XmlIgnore]
        public SourceType? sourceType = null;
        public enum SourceType
        {
            RALNEDOR,
            External
        }

        public diagnosticStudyWrapper() { }

        /// <summary>
        /// A null study is replaced by a new empty MedRecDiagnosticStudy, so wrappers built here
        /// always have DiagnosticStudy set. The parameterless constructor leaves it null, which
        /// ToString tolerates.
        /// </summary>
        public diagnosticStudyWrapper(MedRecDiagnosticStudy diagnosticStudy, int acctid, Employee provider) : base(acctid, provider)
        {
            if(diagnosticStudy == null)
            {
                this.diagnosticStudy = new MedRecDiagnosticStudy();
            }
            else
            {
                this.diagnosticStudy = diagnosticStudy;
            }
        }

        
        public MedRecDiagnosticStudy DiagnosticStudy
        {
            get { return diagnosticStudy; }
            set { diagnosticStudy = value; }
        }

        public string getProcedureXMLString()
        {
            return NORMETOAdmin.Serialize(DiagnosticStudy);
        }

        /// <summary>
        /// Converts the same XML that is stored with StrToByteArray, the conversion updateDatabase
        /// also applies.
        /// </summary>
        public byte[] getProcedureBytes()
        {
            return StrToByteArray(getProcedureXMLString());
        }

        private diagnosticStudyWrapper(int acctid, NORMETOAdmin admin, Employee provider) : base(acctid, provider) { }

        /// <summary>
        /// Reads every DiagnosticStudy file for the account through the given admin, deserializes
        /// each, and attaches the file's fid and the given provider. The result is ordered newest
        /// first by ordered date.
        /// </summary>
        public static List<diagnosticStudyWrapper> listDiagnosticStudies(int acctid, NORMETOAdmin admin, Employee provider, AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            List<diagnosticStudyWrapper> wrapperList = new List<diagnosticStudyWrapper>();

            File[] files = admin.getEHRFiles(acctid, (int)NORMETOAdmin.DataSourceTableId.DiagnosticStudy, out alAddWrap);
            for (int index = 0; index < files.Length; index++)
            {
                diagnosticStudyWrapper wrapper = new diagnosticStudyWrapper(NORMETOAdmin.Deserialize<MedRecDiagnosticStudy>(ByteArrayToStr(files[index].data), true), acctid, provider);
                // fid is carried over from the file row, so a later save updates that row instead
                // of adding a new one.
                wrapper.fid = files[index].fid;
                wrapperList.Add(wrapper);
            }
            wrapperList.Sort(MedRecDiagnosticStudyComparer.Descending);
            return wrapperList;
        }

        /// <summary>
        /// Results are oldest first. They use the shared NORMETOAdmin.Admin and carry no provider.
        /// </summary>
        public static List<diagnosticStudyWrapper> retrieveDiagnosticStudiesFromDatabase(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {

            List<diagnosticStudyWrapper> wrapperList = new List<diagnosticStudyWrapper>();

            File[] files = NORMETOAdmin.Admin.getEHRFiles(acctid, (int)NORMETOAdmin.DataSourceTableId.DiagnosticStudy, out alAddWrap);
            for (int index = 0; index < files.Length; index++)
            {
                MedRecDiagnosticStudy diagnosticStudy = NORMETOAdmin.Deserialize<MedRecDiagnosticStudy>(ByteArrayToStr(files[index].data), true);
                diagnosticStudyWrapper wrapper = new diagnosticStudyWrapper(diagnosticStudy, acctid, null);
                wrapper.fid = files[index].fid;
                wrapperList.Add(wrapper);
            }
            wrapperList.Sort(MedRecDiagnosticStudyComparer.Ascending);
            return wrapperList;
        }

        /// <summary>
        /// Builds display text from retrieveDiagnosticStudiesFromDatabase, so studies appear oldest
        /// first. Detailed mode writes one line per study: the short date, a comma and the code
        /// description. Summary mode joins the descriptions with a comma and space.
        /// </summary>
        public static string getDiagnosticStudyString(int acctid, NORMETOAdmin admin, bool summary, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            List<diagnosticStudyWrapper> wrapperList = retrieveDiagnosticStudiesFromDatabase(acctid, out alAddWrap);

            StringBuilder builder = new StringBuilder();
            foreach (diagnosticStudyWrapper studyWrapper in wrapperList)
            {
                if (!summary)
                    builder.AppendLine(studyWrapper.diagnosticStudy.orderedDateTime.Value.ToShortDateString() + "," + studyWrapper.DiagnosticStudy.code.Description);
                else
                    builder.Append(studyWrapper.DiagnosticStudy.code.Description + ", ");
                
            }
            // An empty list leaves the builder empty and returns the fixed message, and checking
            // this before the trim keeps Length from going to -2. With studies A and B in summary
            // mode, the builder holds "A, B, " and dropping two characters gives "A, B".
            if (builder.Length == 0)
                return "No Diagnostic Studies";
            if (summary)
                builder.Length = builder.Length - 2;
            return builder.ToString();
        }


        /// <summary>
        /// fid above zero means the study came from a file row, so that row is updated; otherwise a
        /// new row is added.
        /// </summary>
        public void save(bool ignoreHl7Sync)
        {
            if (fid > 0)
                updateDatabase(ignoreHl7Sync);
            else
                addToDatabase(ignoreHl7Sync);
        }

        /// <summary>
        /// Stamps lastModifiedDate with local time before serializing, so the stored XML carries
        /// it. The first argument is filenumber when positive, otherwise the DiagnosticStudy table
        /// id.
        /// </summary>
        private void addToDatabase(bool ignoreHl7Sync)
        {
            diagnosticStudy.lastModifiedDate = DateTime.Now;
            if(filenumber > 0)
                addToDatabase(filenumber, NORMETOAdmin.Serialize(DiagnosticStudy), DiagnosticStudy, NORMETOAdmin.DataViewType.DiagnosticStudy, ignoreHl7Sync, 0);
            else
                addToDatabase((int)NORMETOAdmin.DataSourceTableId.DiagnosticStudy, NORMETOAdmin.Serialize(DiagnosticStudy), DiagnosticStudy, NORMETOAdmin.DataViewType.DiagnosticStudy, ignoreHl7Sync, 0);
        }

        private void updateDatabase(bool ignoreHl7Sync)
        {
            diagnosticStudy.lastModifiedDate = DateTime.Now;
            // Writes the re-serialized study over file fid for this account, tagged with the
            // DiagnosticStudy table id and view type.
            NORMETOAdmin.Admin.updateEhrFile(fid, StrToByteArray(NORMETOAdmin.Serialize(diagnosticStudy)) , (int)NORMETOAdmin.DataSourceTableId.DiagnosticStudy, NORMETOAdmin.DataViewType.DiagnosticStudy, ignoreHl7Sync, acctid, 0);
        }

        /// <summary>
        /// Removes the file row by fid only; DataHandler's cached list is changed separately
        /// through removeDiagnosticStudy.
        /// </summary>
        public void removeFromDatabase() {
            NORMETOAdmin.Admin.removeEhrFile(fid, NORMETOAdmin.DataViewType.DiagnosticStudy);
        }

        public override string ToString()
        {
            if (diagnosticStudy != null)
                return diagnosticStudy.ToString();
            return String.Empty;
        }

        [NonSerialized, XmlIgnore]
        private static IComparer<diagnosticStudyWrapper> FidComparer;

        [NonSerialized, XmlIgnore]
        private static IComparer<diagnosticStudyWrapper> EffectiveStartDateAndCodeAndNullflavorComparer;


        public static IComparer<diagnosticStudyWrapper> CompareFid() { if (FidComparer == null) FidComparer = new ComparerClasses.CompareFid(); return FidComparer; }

        public static IComparer<diagnosticStudyWrapper> CompareEffectiveStartDateAndCodeAndNullflavor() { if (EffectiveStartDateAndCodeAndNullflavorComparer == null) EffectiveStartDateAndCodeAndNullflavorComparer = new ComparerClasses.CompareEffectiveStartDateAndCodeAndNullflavor(); return EffectiveStartDateAndCodeAndNullflavorComparer; }

        public class ComparerClasses
        {
            public class CompareEffectiveStartDateAndCodeAndNullflavor : IComparer<diagnosticStudyWrapper>
            {
                public int Compare(diagnosticStudyWrapper a, diagnosticStudyWrapper b) { return CompareStatic(a, b); }
                /// <summary>
                /// Wrappers without a study sort first, and when both have one the study comparer
                /// decides. The wrappers themselves must not be null.
                /// </summary>
                public static int CompareStatic(diagnosticStudyWrapper a, diagnosticStudyWrapper b)
                {
                    if (a.DiagnosticStudy == null)
                        if (b.DiagnosticStudy == null)
                            return 0;
                        else
                            return -1;
                    else
                        if (b.DiagnosticStudy == null)
                            return 1;
                        else
                            return MedRecDiagnosticStudy.CompareEffectiveStartDateAndCodeAndNullflavor().Compare(a.DiagnosticStudy, b.DiagnosticStudy);
                }
            }
            public class CompareFid : IComparer<diagnosticStudyWrapper>
            {
                public int Compare(diagnosticStudyWrapper a, diagnosticStudyWrapper b) { return CompareStatic(a, b); }
                /// <summary>
                /// Delegates to the base fid comparer; DataHandler both sorts and searches its
                /// cache with this comparer.
                /// </summary>
                public static int CompareStatic(diagnosticStudyWrapper a, diagnosticStudyWrapper b)
                {
                    return Wrapper.CompareFid().Compare(a, b);
                }
            }
        }

        public class DataHandler
        {
            private readonly object instLockObj = new object();

            private int acctid;
            private List<diagnosticStudyWrapper> wrapList;

            private static bool dataHandler_isInit = false;
            private static readonly object dataHandler_lockObj = new object();
            private static DataHandler dataHandler;
            /// <summary>
            /// Double-checked lazy creation of the single shared DataHandler, so all callers share
            /// its acctid and cached list.
            /// </summary>
            public static DataHandler DataHandlerProp
            {
                get
                {
                    if (!dataHandler_isInit)
                        lock (dataHandler_lockObj)
                            if (!dataHandler_isInit)
                            {
                                dataHandler = new DataHandler();
                                dataHandler_isInit = true;
                            }
                    return dataHandler;
                }
            }

            /// <summary>
            /// All work runs under instLockObj, so two threads cannot change acctid or wrapList in
            /// the middle of a call. An acctid below 1 returns null, and alAddWrap stays null
            /// unless the list is reloaded from the database.
            /// </summary>
            public List<diagnosticStudyWrapper> getDiagnosticStudyList(int acctid, bool refresh, out AuditLog_RecordAction.AddWrapper alAddWrap)
            {
                alAddWrap = null;
                lock (instLockObj)
                {
                    bool refreshed = true;
                    if (acctid != this.acctid) {
                        refreshed = false;
                        this.acctid = acctid;
                        wrapList = null;
                    }

                    if (this.acctid < 1)
                        return null;

                    if (refreshed || refresh)
                    {
                        wrapList = retrieveDiagnosticStudiesFromDatabase(this.acctid, out alAddWrap);
                        // The cache is re-sorted by fid, replacing the date order from retrieval,
                        // because removeDiagnosticStudy looks entries up with the same fid
                        // comparer.
                        ValneVo.Sort(ref wrapList, diagnosticStudyWrapper.CompareFid());
                    }

                    if (wrapList == null)
                        return null;

                    // Callers receive the list produced by getNewList, not wrapList itself.
                    List<diagnosticStudyWrapper> newList = ValneVo.getNewList(wrapList);

                    return newList;
                }
            }

            /// <summary>
            /// Does nothing unless acctid matches the cached account and both ids are positive. A
            /// probe wrapper holding only the fid is located with CompareFid, and a hit is removed
            /// from the cached list at its index; the database is not touched.
            /// </summary>
            public void removeDiagnosticStudy(int acctid, int fid)
            {
                lock (instLockObj)
                {
                    if (acctid < 1 || acctid != this.acctid || fid < 1)
                        return;

                    diagnosticStudyWrapper swTmp = new diagnosticStudyWrapper();
                    swTmp.fid = fid;

                    int? index = null;
                    diagnosticStudyWrapper swMatch = ValneVo.SearchList_GetFirstMatching(swTmp, wrapList, diagnosticStudyWrapper.CompareFid(), false, out index);
                    if (swMatch == null || index == null)
                        return;

                    ValneVo.RemoveAt(wrapList, index.Value);
                }
            }
        }

     

    }
}
