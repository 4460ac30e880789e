/*
 * Wraps a MedRecDevice so it can be stored in, and read from, the account's EHR file records as an
 * XML string under file type 25. The static list methods read those records, deserialize each one
 * and take the wrapper's fid and date from the record. save then either adds or updates depending
 * on whether fid is set. getDT turns a list of wrappers into a DataTable keyed by fid. The nested
 * comparer classes define the orderings. DataHandler keeps one process-wide, per-account cache of
 * the list behind a lock.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using normeto.opti.utilities;
using normeto.libs;

using VelteRix;
using static normeto.libs.NORMETOAdmin;



namespace normeto.libs
{
    [Serializable()]
    public class deviceWrapper : Wrapper, ICloneable_Custom
    {


        #region Members

        /// <summary>
        /// The constructors that take a device replace null with a new MedRecDevice, but the
        /// property setter and the parameterless constructor can leave this null, which is why
        /// ToString, getDT and the date/code comparer check for it.
        /// </summary>
        MedRecDevice mrDevice;

        /// <summary>
        /// XmlIgnore keeps this out of XML serialization, so it is lost on any XML round trip;
        /// Clone copies it explicitly.
        /// </summary>
        [XmlIgnore]
        public SourceType? sourceType;
        #endregion Members

        #region Properties
        public MedRecDevice MrDevice
        {
            get { return mrDevice; }
            set { mrDevice = value; }
        }

        public enum SourceType
        {
            RALNEDOR,
            External

        }
        #endregion Properties

        #region Constructors


        /// <summary>
        /// Leaves mrDevice null; Clone fills it afterwards, and DataHandler.removeDevice uses such
        /// an instance only as a fid search key.
        /// </summary>
        public deviceWrapper()
            : base()
        {

        }




        public deviceWrapper(MedRecDevice device, int acctid, Employee provider)
            : this(device, acctid, provider, null)
        {

        }
        /// <summary>
        /// A null device is replaced with an empty MedRecDevice, so wrappers built here always hold
        /// a device; date may be null, which is what the three-argument overload passes.
        /// </summary>
        public deviceWrapper(MedRecDevice device, int acctid, Employee provider, DateTime? date)
            : base(acctid, provider, date)
        {
            if ( device == null )
            {
                mrDevice = new MedRecDevice();
            }
            else
            {
                mrDevice = device;
            }
            
        }

        #endregion Constructors

        #region ICloneable_Custom Members

        /// <summary>
        /// Full (non-partial) clone. Because these methods are declared with new, a call made
        /// through a Wrapper-typed reference reaches the base class versions instead of these.
        /// </summary>
        public new object Clone()
        {
            return Clone(false);
        }

        public new object Clone(bool partial)
        {
            deviceWrapper clone = new deviceWrapper();
            Clone(clone, partial);
            return clone;
        }

        /// <summary>
        /// A null target or one that is not a deviceWrapper is ignored silently, with no exception.
        /// Base fields are copied first through Copy, and then the device and the fields this class
        /// adds are copied.
        /// </summary>
        public new void Clone(object clone, bool partial)
        {
            if (clone == null || !(clone is deviceWrapper)) return;

            //clone base
            deviceWrapper deviceWrapper_clone = (deviceWrapper)clone;
            deviceWrapper_clone.Copy(this, true, partial);

            //clone rest
            deviceWrapper_clone.mrDevice = BasicUtilities.clone<MedRecDevice>(this.mrDevice, partial, partial);
            deviceWrapper_clone.acctid = this.acctid;
            deviceWrapper_clone.sourceType = this.sourceType;
        }

        #endregion


        /// <summary>
        /// Produces the same XML text that addToDatabase and updateDatabase store; getDeviceBytes
        /// converts it with the same StrToByteArray used by updateDatabase.
        /// </summary>
        public string getDeviceXMLString()
        {
            return NORMETOAdmin.Serialize<MedRecDevice>(this.MrDevice);
        }

        public byte[] getDeviceBytes()
        {
            return StrToByteArray(getDeviceXMLString());
        }

        private deviceWrapper(int acctid, NORMETOAdmin admin, Employee provider)
            : base(acctid, provider)
        {

        }

        #region Database Methods

        #region Static
        /// <summary>
        /// Loads every type-25 EHR file for the account through the given admin, labels the audit
        /// wrapper "Device", and deserializes each file's data after converting it with
        /// ByteArrayToStr. It differs from retrieveDevicesFromDatabase only in using the supplied
        /// admin and provider rather than NORMETOAdmin.Admin and a null provider. An empty file
        /// array yields an empty list.
        /// </summary>
        public static List<deviceWrapper> listDevices(int acctid, NORMETOAdmin admin, Employee provider, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {

            List<deviceWrapper> list = new List<deviceWrapper>();
            File[] files = admin.getEHRFiles(acctid, 25, out alAddWrap);
            AuditLog_RecordAction.AddWrapper.set(alAddWrap, "Device");
            for (int i = 0; i < files.Length; i++)
            {
                deviceWrapper dw = new deviceWrapper(NORMETOAdmin.Deserialize<MedRecDevice>(ByteArrayToStr(files[i].data), true), acctid, provider);
                // fid and date come from the file record, not from the XML, so a later save
                // updates this same record.
                dw.fid = files[i].fid;
                dw.date = files[i].date;
                list.Add(dw);
            }

            return list;
        }

        /// <summary>
        /// Used by DataHandler. The wrappers get no provider.
        /// </summary>
        public static List<deviceWrapper> retrieveDevicesFromDatabase(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {

            List<deviceWrapper> list = new List<deviceWrapper>();
            File[] files = NORMETOAdmin.Admin.getEHRFiles(acctid, 25, out alAddWrap);
            AuditLog_RecordAction.AddWrapper.set(alAddWrap, "Device");
            for (int i = 0; i < files.Length; i++)
            {
                MedRecDevice device = NORMETOAdmin.Deserialize<MedRecDevice>(ByteArrayToStr(files[i].data), true);
                deviceWrapper dw = new deviceWrapper(device, acctid, null);
                dw.fid = files[i].fid;
                dw.date = files[i].date;
                list.Add(dw);
            }

            return list;
        }
        #endregion Static

        #region Instance
        /// <summary>
        /// A positive fid means the record already exists; 0 or a negative fid is treated as new.
        /// </summary>
        public void save()
        {
            if (this.fid > 0)
                updateDatabase();
            else
                addToDatabase();
        }

        void addToDatabase()
        {
            // A positive filenumber overrides the default file type 25 for new records.
            if (filenumber > 0)
                addToDatabase(filenumber, NORMETOAdmin.Serialize<MedRecDevice>(this.MrDevice), this.MrDevice, NORMETOAdmin.DataViewType.Device);
            else
                addToDatabase(25, NORMETOAdmin.Serialize<MedRecDevice>(this.MrDevice), this.MrDevice, NORMETOAdmin.DataViewType.Device);
        }

        void updateDatabase()
        {
            // Updates always pass file type 25, even when the record was added under a different
            // filenumber.
            NORMETOAdmin.Admin.updateEhrFile(fid, Wrapper.StrToByteArray(NORMETOAdmin.Serialize<MedRecDevice>(mrDevice)), 25, NORMETOAdmin.DataViewType.Device, acctid);
        }

        public void removeFromDatabase()
        {
            // Deletes only the stored record; DataHandler's cached list keeps the entry until
            // DataHandler.removeDevice is called for the same account and fid.
            NORMETOAdmin.Admin.removeEhrFile(fid, NORMETOAdmin.DataViewType.Device);
        }
        #endregion Instance
        #endregion Database Methods

        public override string ToString()
        {
            if (mrDevice != null) return mrDevice.ToString();
            return string.Empty;
        }

        #region Get Table Methods
        /// <summary>
        /// Builds a three-column table (Fid, Obj, Name) with Fid as the primary key. Because of
        /// that key, two wrappers with the same fid would make Rows.Add throw a
        /// ConstraintException. A null or empty list gives an empty table, plus the optional "none"
        /// row.
        /// </summary>
        public static DataTable getDT(List<deviceWrapper> wrapList, bool addNone, string noneName)
        {
            DataTable dt = new DataTable("DeviceWrapTable");

            DataColumn dtColID = new DataColumn("Fid", typeof(int));
            DataColumn dtColObj = new DataColumn("Obj", typeof(deviceWrapper));
            DataColumn dtColName = new DataColumn("Name", typeof(string));

            dt.Columns.Add(dtColID);
            dt.Columns.Add(dtColObj);
            dt.Columns.Add(dtColName);
            dt.PrimaryKey = new DataColumn[] { dtColID };

            if (ValneVo.NotNullOrEmpty(wrapList))
            {
                foreach (deviceWrapper d in wrapList)
                {
                    // Wrappers that were never saved (fid below 1) or that have no device get no
                    // row.
                    if (d.fid < 1 || d.mrDevice == null) continue;
                    DataRow row = dt.NewRow();
                    row["Fid"] = d.fid;
                    row["Obj"] = d;
                    StringBuilder sb = new StringBuilder();
                    // Name is the device code string, or an empty string when there is no code or
                    // its CodeStr is empty.
                    if (null != d.mrDevice.code && !string.IsNullOrEmpty(d.mrDevice.code.CodeStr))
                        sb.Append(d.mrDevice.code.CodeStr);
                    row["Name"] = sb.ToString();
                    dt.Rows.Add(row);
                }
            }

            // The placeholder row uses Fid -1, which cannot collide with real rows because those
            // all have fid of at least 1. It is inserted at index 0 so that it is listed first.
            if (addNone)
            {
                //add a blank
                DataRow row2 = dt.NewRow(); ;
                row2["Fid"] = -1;
                row2["Obj"] = DBNull.Value;
                row2["Name"] = noneName;
                dt.Rows.InsertAt(row2, 0);
            }

            return dt;
        }
        #endregion Get Table Methods
        #region Comparer Methodss

        /// <summary>
        /// Created on the first call to CompareFid and reused after that.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        static IComparer<deviceWrapper> FidComparer;
        /// <summary>
        /// Compares deviceWrapper objects by fid, as Wrapper.CompareFid does
        /// </summary>
        /// <returns>Returns an instance of a ComparerClasses.CompareFid IComparer object</returns>
        public static IComparer<deviceWrapper> CompareFid()
        {
            if (FidComparer == null)
                FidComparer = new ComparerClasses.CompareFid();

            return FidComparer;
        }

        [NonSerialized]
        [XmlIgnore]
        static IComparer<deviceWrapper> AppliedDateAndCodeComparer;
        /// <summary>
        /// Compares deviceWrapper objects
        /// First by whether the device is null,
        ///     else by the device's applied date and code
        /// </summary>
        /// <returns>Returns an instance of a ComparerClasses.CompareAppliedDateAndCode IComparer object</returns>
        public static IComparer<deviceWrapper> CompareAppliedDateAndCode()
        {
            if (AppliedDateAndCodeComparer == null)
                AppliedDateAndCodeComparer = new ComparerClasses.CompareAppliedDateAndCode();

            return AppliedDateAndCodeComparer;
        }
        #endregion Comparer Methods
        #region Comparer Classes

        public class ComparerClasses
        {
            public class CompareAppliedDateAndCode : IComparer<deviceWrapper>
            {
                public int Compare(deviceWrapper a, deviceWrapper b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(deviceWrapper a, deviceWrapper b)
                {
                    // Wrappers without a device sort before those with one, and two device-less
                    // wrappers are equal. For example, (null, X) gives -1 and (X, null) gives 1;
                    // only when both have devices does MedRecDevice's applied-date-and-code
                    // comparer decide.
                    if (a.MrDevice == null)
                    {
                        if (b.MrDevice == null) return 0;
                        return -1;
                    }
                    else if (b.MrDevice == null) return 1;

                    return MedRecDevice.CompareAppliedDateAndCode().Compare(a.MrDevice, b.MrDevice);
                }
            }

            public class CompareFid : IComparer<deviceWrapper>
            {
                public int Compare(deviceWrapper a, deviceWrapper b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(deviceWrapper a, deviceWrapper b)
                {
                    // Delegates to Wrapper's fid comparer, so the order is exactly Wrapper's.
                    return Wrapper.CompareFid().Compare(a, b);
                }
            }
        }
        #endregion Comparer Classes

        #region Thread-safe-lazy-init DataHandler.cs
        /// <summary>
        /// One shared instance caches the device list of a single account at a time. Callers reach
        /// it through DataHandlerProp, and each method holds instLockObj while it works.
        /// </summary>
        public class DataHandler
        {
            #region Thread-safe-lazy-init DataHandler.cs Prop

            /// <summary> Use this to get the thread-safe, lazy-init property instance.
            /// </summary>
            public static DataHandler DataHandlerProp
            {
                get
                {
                    // Double-checked locking: the unlocked test skips the lock once the instance
                    // exists, and the test inside the lock stops two threads that both passed the
                    // first test from each creating an instance.
                    if (dataHandler_isInit == false)
                    {
                        lock (dataHandler_lockObj)
                        {
                            if (dataHandler_isInit == false)
                            {
                                dataHandler = new DataHandler();
                                dataHandler_isInit = true;
                            };
                        };
                    };
                    return dataHandler;
                }
            }
            #endregion Thread-safe-lazy-init DataHandler.cs Prop
            #region Thread-safe-lazy-init DataHandler.cs Members
            /// <summary> internal lock object to make property instance thread-safe
            /// </summary>
            static readonly object dataHandler_lockObj = new object();
            /// <summary> property instance to be created thread-safe with lazy-init
            /// </summary>
            private static DataHandler dataHandler;
            /// <summary> Is the property instance initialized?
            /// </summary>
            static Boolean dataHandler_isInit = false;
            #endregion Thread-safe-lazy-init DataHandler.cs Members
            #region DataHandler Members

            /// <summary>
            /// Guards acctid and deviceWrapList, which both public methods read and change.
            /// </summary>
            private readonly object instLockObj = new object();

            private int acctid;
            private List<deviceWrapper> deviceWrapList;

            public DataHandler() { }

            /// <summary>
            /// Thread safe, returns null if failed
            /// </summary>
            public List<deviceWrapper> getDeviceList(int acctid, bool refresh, out AuditLog_RecordAction.AddWrapper alAddWrap)
            {
                alAddWrap = null;
                lock (instLockObj)
                {
                    bool haveData = true;
                    // Asking for another account discards the cache. For example, if the cache
                    // holds account 5 and a call asks for 7, acctid becomes 7 and the list is
                    // reloaded even when refresh is false.
                    if (acctid != this.acctid)
                    {
                        this.acctid = acctid;
                        deviceWrapList = null;
                        haveData = false;
                    }

                    // For an account below 1, the method returns null after clearing the cache,
                    // and alAddWrap stays null.
                    if (this.acctid < 1) return null;

                    // The audit wrapper is only set when the database is read; when cached data is
                    // served it stays null.
                    if ((!haveData) || refresh)
                    {
                        //Retrieve
                        deviceWrapList = deviceWrapper.retrieveDevicesFromDatabase(this.acctid, out alAddWrap);

                        //Sort
                        ValneVo.Sort(ref deviceWrapList, CompareFid());
                    }

                    //return copy
                    return ValneVo.getNewList(deviceWrapList);
                }
            }

            public void removeDevice(int acctid, int fid)
            {
                lock (instLockObj)
                {
                    // Only touches the cached list, and only for the account it currently holds;
                    // the database is not changed here.
                    if (acctid < 1 || acctid != this.acctid || fid < 1) return;

                    // A probe wrapper with only fid set, used as the search key for the fid
                    // comparer.
                    deviceWrapper comparer = new deviceWrapper();
                    comparer.fid = fid;

                    int? index = null;
                    deviceWrapper match = ValneVo.SearchList_GetFirstMatching(comparer, deviceWrapList, CompareFid(), false, out index);
                    
                    if (null != match && index != null)
                    {
                        ValneVo.RemoveAt(deviceWrapList, index.Value);
                    }
                }
            }

            #endregion DataHandler Members
        }
        #endregion Thread-safe-lazy-init DataHandler.cs
    }
}
