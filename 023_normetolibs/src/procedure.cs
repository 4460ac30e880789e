/*
 * Wraps one MedRecProcedure record of a patient account so it can be turned into XML text or
 * bytes, read back from the account's stored EHR files, summarized as text, and saved, updated or
 * removed. The static list methods fetch every file of the procedure view type, deserialize each
 * into a wrapper that carries the file's fid, and sort the wrappers by procedure date. save later
 * uses that fid to choose between an update and an insert. The nested DataHandler keeps one
 * cached, fid-ordered list for a single account at a time behind a lock, and the comparer members
 * supply fid, date and start-date-and-code orderings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using normeto.opti.utilities;
using static normeto.opti.utilities.ValneVo;

namespace normeto.libs
{
    /// <summary>
    /// A wrapper for the MedRecProcedure object
    /// </summary>
    public class procedureWrapper : Wrapper
    {
        public enum SourceType { RALNEDOR, External };
        /// <summary>
        /// The Procedure object
        /// </summary>
        private MedRecProcedure proc;
        /// <summary>
        /// Marked XmlIgnore so it is left out when the wrapper is XML-serialized; being nullable,
        /// it stays null until something sets it.
        /// </summary>
        [XmlIgnore]
        public SourceType? sourceType;
        /// <summary>
        /// Instantiates a new wrapper for the provided Procedure object
        /// </summary>
        /// <param name="proc">a MedRecProcedure object</param>
        /// <param name="acctid">the account ID of the patient whose EHR data we are working with</param>
        /// <param name="provider">the provider that is adding the procedure record</param>
        public procedureWrapper() {; }

        /// <summary>
        /// A null proc is replaced by an empty MedRecProcedure, so a wrapper built here always has
        /// an object to serialize; the parameterless constructor above skips this and leaves proc
        /// null.
        /// </summary>
        public procedureWrapper(MedRecProcedure proc, int acctid, Employee provider) : base(acctid, provider) {
            if (proc == null)
            {
                this.proc = new MedRecProcedure();
            }
            else
            {
                this.proc = proc;
            }

        }

        /// <summary>
        /// The setter stores whatever it is given, including null, without the empty-object
        /// substitution the constructor performs.
        /// </summary>
        public MedRecProcedure Procedure
        {
            get { return proc; }
            set { proc = value; }
        }

        /// <summary>
        /// Serialize the Procedure object to its XML string form
        /// </summary>
        /// <returns>The XML string representation of the Procedure object</returns>
        public string getProcedureXMLString()
        {
            return NORMETOAdmin.Serialize<MedRecProcedure>(Procedure);
        }

        /// <summary>
        /// Convert the XML string form of the Procedure object to its byte array form
        /// </summary>
        /// <returns>The byte array representation of the Procedure object</returns>
        public byte[] getProcedureBytes()
        {
            // The read path reverses this step: the list methods pass each file's data through
            // ByteArrayToStr before deserializing it.
            return StrToByteArray(getProcedureXMLString());
        }



        /// <summary>
        /// Basic constructor. This version should probably not be used.
        /// </summary>
        private procedureWrapper(int acctid, NORMETOAdmin admin, Employee provider) : base(acctid, provider) { }

        /// <summary>
        /// This utility method takes a list of files representing procedures in a NORMETOAdmin object and 
        /// makes a list of procedureWrapper objects
        /// </summary>
        /// <param name="acctid">the account ID of the patient whose EHR data we are working with</param>
        /// <param name="provider">the provider whose perspective we are constrained by</param>
        public static List<procedureWrapper> listProcedures(int acctid, NORMETOAdmin admin, Employee provider, AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            List<procedureWrapper> ws = new List<procedureWrapper>();
            // alAddWrap is filled by getEHRFiles here; because it is not an out parameter of this
            // method, the caller's value is not changed.
            File[] files = admin.getEHRFiles(acctid, (int)NORMETOAdmin.DataViewType.Procedure, out alAddWrap);
            for (int i = 0; i < files.Length; i++)
            {
                procedureWrapper w = new procedureWrapper(NORMETOAdmin.Deserialize<MedRecProcedure>(ByteArrayToStr(files[i].data), true), acctid, provider);
                // Copying the file's fid makes a later save() on this wrapper update that stored
                // file instead of adding a new one.
                w.fid = files[i].fid;
                ws.Add(w);
            }
            // Descending puts the latest procedure date first; each deserialized procedure needs a
            // date, because MedRecProcedureComparer reads date.Value.
            ws.Sort(MedRecProcedureComparer.Descending);
            return ws;
        }

        /// <summary>
        /// Same read as listProcedures, but it goes through the shared NORMETOAdmin.Admin, attaches
        /// no provider, returns alAddWrap to the caller and sorts with the earliest date first.
        /// </summary>
        public static List<procedureWrapper> retrieveProceduresFromDatabase(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            List<procedureWrapper> ws = new List<procedureWrapper>();
            File[] files = NORMETOAdmin.Admin.getEHRFiles(acctid, (int)NORMETOAdmin.DataViewType.Procedure, out alAddWrap);
            for (int i = 0; i < files.Length; i++)
            {
                MedRecProcedure m = NORMETOAdmin.Deserialize<MedRecProcedure>(ByteArrayToStr(files[i].data), true);
                procedureWrapper w = new procedureWrapper(m, acctid, null);
                w.fid = files[i].fid;
                ws.Add(w);
            }
            ws.Sort(MedRecProcedureComparer.Ascending);

            return ws;
        }

        /// <summary>
        /// With two stored procedures coded A and B, summary gives "A, B" and non-summary gives one
        /// "date,code" line per procedure in ascending date order; an account with no procedure
        /// files gives "No Active Procedures".
        /// </summary>
        public static string getProcedureString(int acctid, NORMETOAdmin admin, bool summary, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            List<procedureWrapper> procedures = retrieveProceduresFromDatabase(acctid, out alAddWrap);
            StringBuilder sb = new StringBuilder();
            foreach (procedureWrapper proc in procedures)
            {
                if (!summary) sb.AppendLine(proc.proc.date.Value.ToShortDateString() + "," + proc.Procedure.code.Text);
                else sb.Append(proc.Procedure.code.Text + ", ");
            }
            if (sb.Length == 0) return "No Active Procedures";
            else
            {
                // Summary mode appends ", " after every code, so the last two characters are cut:
                // "A, B, " becomes "A, B".
                if (summary) sb.Length = sb.Length - 2;
                return sb.ToString();
            }

        }

        /// <summary>
        /// Save the Procedure object to the database
        /// </summary>
        public void save(bool ignoreHl7Sync)
        {
            // fid is set only when the wrapper came from a stored file, so a value above zero
            // means the record already exists and is overwritten.
            if (fid > 0)
                updateDatabase(ignoreHl7Sync);

            else
                addToDatabase(ignoreHl7Sync);
        }


        /// <summary>
        /// Stamps lastModifiedDate before serializing so the stored XML carries the save time. When
        /// filenumber is above zero it is passed as the first argument to the base addToDatabase;
        /// otherwise the procedure view-type number goes in that position.
        /// </summary>
        private void addToDatabase(bool ignoreHl7Sync)
        {
            proc.lastModifiedDate = DateTime.Now;

            if (filenumber > 0)
                addToDatabase(filenumber, NORMETOAdmin.Serialize<MedRecProcedure>(Procedure), Procedure, NORMETOAdmin.DataViewType.Procedure, ignoreHl7Sync);
            else
                addToDatabase((int)NORMETOAdmin.DataViewType.Procedure, NORMETOAdmin.Serialize<MedRecProcedure>(Procedure), Procedure, NORMETOAdmin.DataViewType.Procedure, ignoreHl7Sync);
        }

        /// <summary>
        /// Re-stamps lastModifiedDate, then replaces the bytes of the file identified by fid with
        /// freshly serialized XML of proc.
        /// </summary>
        private void updateDatabase(bool ignoreHl7Sync)
        {
            proc.lastModifiedDate = DateTime.Now;

            NORMETOAdmin.Admin.updateEhrFile(fid, StrToByteArray(NORMETOAdmin.Serialize<MedRecProcedure>(proc)), (int)NORMETOAdmin.DataViewType.Procedure, NORMETOAdmin.DataViewType.Procedure, ignoreHl7Sync, acctid);

        }

        public void removeFromDatabase()
        {
            NORMETOAdmin.Admin.removeEhrFile(fid, NORMETOAdmin.DataViewType.Procedure);
        }

        /// <summary>
        /// Returns an empty string instead of throwing when proc is null, which happens after the
        /// parameterless constructor or a null assignment to Procedure.
        /// </summary>
        public override string ToString()
        {
            if (proc != null)
                return proc.ToString();
            else
                return String.Empty;
        }

        /// <summary>
        /// Holds one cached procedure list for one account at a time; every read and removal runs
        /// under instLockObj, so concurrent callers of the same instance are serialized.
        /// </summary>
        public class DataHandler
        {
            #region singleton
            private readonly object instLockObj = new object();
            public DataHandler() {; }

            private static DataHandler dataHandler;
            private static bool dataHandler_isInit = false;
            private static readonly object dataHandler_lockObj = new object();

            /// <summary>
            /// Double-checked initialization: the flag is tested once outside the lock for speed
            /// and again inside it, so only one shared instance is created. The public constructor
            /// can still create separate instances, each with its own cache.
            /// </summary>
            public static DataHandler DataHandlerProp
            {
                get
                {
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

            private int acctid;
            private List<procedureWrapper> procWrapList;

            /// <summary>
            /// fetchList is set to true and never changes, so the list is re-read from the database
            /// on each call whatever refresh is.
            /// </summary>
            public List<procedureWrapper> getProcedureList(int acctid, bool refresh, out AuditLog_RecordAction.AddWrapper alAddWrap)
            {
                alAddWrap = null;

                lock (instLockObj)
                {
                    bool fetchList = true;
                    // A different account discards the cached list, so entries from one account
                    // are never returned for another.
                    if (acctid != this.acctid)
                    {
                        this.acctid = acctid;
                        procWrapList = null;
                    }

                    // For an account id below 1, the method returns null and alAddWrap stays null.
                    if (this.acctid < 1)
                        return null;

                    if (fetchList || refresh)
                    {
                        procWrapList = retrieveProceduresFromDatabase(this.acctid, out alAddWrap);
                        // retrieveProceduresFromDatabase sorts by date, but this re-sort by fid
                        // leaves the cache in fid order; removeProcedure searches it with the same
                        // CompareFid comparer.
                        Sort<procedureWrapper>(ref procWrapList, CompareFid());

                    }

                    return getNewList<procedureWrapper>(procWrapList);
                }
            }

            /// <summary>
            /// Removes the entry only from the cached list; the stored file is removed by
            /// removeFromDatabase. Calls for another account, or with an account id or fid below 1,
            /// do nothing.
            /// </summary>
            public void removeProcedure(int acctid, int fid)
            {
                lock (instLockObj)
                {
                    if (acctid < 1 || acctid != this.acctid || fid < 1)
                        return;

                    // A throwaway wrapper with only fid set serves as the search key, because
                    // CompareFid compares by fid alone.
                    procedureWrapper tmpProcWrap = new procedureWrapper();
                    tmpProcWrap.fid = fid;

                    int? index = null;
                    procedureWrapper theRemovedProc = SearchList_GetFirstMatching(tmpProcWrap, procWrapList, CompareFid(), false, out index);
                    // If no cached entry has that fid, the cache is left unchanged.
                    if (theRemovedProc == null || index == null)
                        return;

                    RemoveAt(procWrapList, index.Value);
                }
            }
        }

        public class ComparerClasses
        {
            public class CompareEffectiveStartDateAndCode : IComparer<procedureWrapper>
            {
                public int Compare(procedureWrapper a, procedureWrapper b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Both wrappers must be non-null because their Procedure is read directly. A null
                /// Procedure sorts before a non-null one and two nulls are equal; otherwise
                /// MedRecProcedure's start-date-and-code comparer decides.
                /// </summary>
                public static int CompareStatic(procedureWrapper a, procedureWrapper b)
                {
                    if (a.Procedure == null)
                    {
                        if (b.Procedure == null) return 0;
                        return -1;
                    }
                    else
                    {
                        if (b.Procedure == null) return 1;
                    }

                    return MedRecProcedure.CompareEffectiveStartDateAndCode().Compare(a.Procedure, b.Procedure);
                }
            }

            public class CompareFid : IComparer<procedureWrapper>
            {
                public int Compare(procedureWrapper a, procedureWrapper b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(procedureWrapper a, procedureWrapper b)
                {
                    return Wrapper.CompareFid().Compare(a, b);
                }
            }
        }



        #region comparers
        /// <summary>
        /// Comparer instances are created on first request by the static methods below and then
        /// reused; both attributes keep these fields out of serialization.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<procedureWrapper> FidComparer;

        [NonSerialized]
        [XmlIgnore]
        private static IComparer<procedureWrapper> EffectiveStartDateAndCodeComparer;

        public static IComparer<procedureWrapper> CompareFid()
        {
            if (FidComparer == null)
                FidComparer = new ComparerClasses.CompareFid();

            return FidComparer;
        }

        public static IComparer<procedureWrapper> CompareEffectiveStartDateAndCode()
        {
            if (EffectiveStartDateAndCodeComparer == null)
                EffectiveStartDateAndCodeComparer = new ComparerClasses.CompareEffectiveStartDateAndCode();

            return EffectiveStartDateAndCodeComparer;
        }
        #endregion
    }
    /// <summary>
    /// Orders wrappers by Procedure.date, with sign flipping the result for descending order. A
    /// null wrapper always sorts first in either direction, because sign is applied only to the
    /// date comparison.
    /// </summary>
    public class MedRecProcedureComparer : IComparer<procedureWrapper>
    {
        private int sign;
        public MedRecProcedureComparer(bool ascending)
        {
            if (ascending) sign = 1;
            else sign = -1;
        }

        public static MedRecProcedureComparer Ascending = new MedRecProcedureComparer(true);
        public static MedRecProcedureComparer Descending = new MedRecProcedureComparer(false);

        public int Compare(procedureWrapper x, procedureWrapper y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (y == null)
                {
                    return 1;
                }
                else
                {
                    // For an earlier x and a later y, CompareTo is negative: Ascending keeps it
                    // negative, so x comes first, and Descending makes it positive, so y comes
                    // first. Both Procedure and its date must be present.
                    return sign * x.Procedure.date.Value.CompareTo(y.Procedure.date.Value);
                }
            }
        }
    }
}
