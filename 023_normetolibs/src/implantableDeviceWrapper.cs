using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.Schema;
using MySql.Data;
using MySql.Data.MySqlClient;
using normeto.opti.utilities;

namespace normeto.libs
{
    [Serializable]
    public class implantableDeviceWrapper : Wrapper, VelteRix.ICloneable_Custom, ICloneable
    {
        // Keeps track of where this device was first pulled from.
        //
        public enum SourceType { RALNEDOR, External };
        [XmlIgnore] public int acctid;
        [XmlIgnore] public SourceType? sourceType;

        // The Implantable Device data being stored.
        //
        private MedRecImplantableDevice mrImplantableDevice;

        #region Constructors

        public implantableDeviceWrapper()
        {
        }

        public implantableDeviceWrapper(MedRecImplantableDevice implantableDevice, int acctid, Employee provider)
            : this(implantableDevice, acctid, provider, null)
        {
        }

        /// <summary>
        ///     Construct implantableDeviceWrapper based on given MedRecImplantableDevice.
        /// </summary>
        /// <param name="implantableDevice"> The MedRecImplantableDevice containing the data. </param>
        public implantableDeviceWrapper(MedRecImplantableDevice implantableDevice, int acctid, Employee provider, DateTime? date)
            : base(acctid, provider, date)
        {
            // A null device is replaced by an empty one, so the wrapper starts with a device. The
            // setter can still assign null, which is why ToString and getDT check for it.
            if (implantableDevice == null) mrImplantableDevice = new MedRecImplantableDevice();
            else mrImplantableDevice = implantableDevice;
        }
        #endregion

        #region Members

        public MedRecImplantableDevice MrImplantableDevice
        {
            get { return mrImplantableDevice; }
            set { mrImplantableDevice = value; }
        }

        public object Clone()
        {
            implantableDeviceWrapper clone = new implantableDeviceWrapper();
            Clone(clone, false);
            return clone;
        }

        public object Clone(bool partial)
        {
            implantableDeviceWrapper clone = new implantableDeviceWrapper();
            Clone(clone, partial);
            return clone;
        }

        public void Clone(object clone, bool partial)
        {
            // Copy static content.  This is same as old clone used in copy constructor.
            if (clone == null || !(clone is implantableDeviceWrapper)) return;
            implantableDeviceWrapper wrap = (implantableDeviceWrapper)clone;
            wrap.Copy(this, true, partial);               // copy references to classes. 
            // The same partial flag is passed for both clone options.
            wrap.mrImplantableDevice = VelteRix.BasicUtilities.clone<MedRecImplantableDevice>(mrImplantableDevice, partial, partial, null);
            wrap.acctid = acctid;
            // acctid and sourceType are XmlIgnore fields of this class, so they are set here by
            // hand.
            wrap.sourceType = sourceType;
        }

        public string getImplantableDeviceXMLString()
        {
            return NORMETOAdmin.Serialize<MedRecImplantableDevice>(MrImplantableDevice);
        }

        public byte[] getImplantableDeviceBytes()
        {
            // The bytes are the XML text passed through StrToByteArray, the same form
            // ByteArrayToStr reads back in the list methods.
            return StrToByteArray(getImplantableDeviceXMLString());
        }

        #endregion

        #region Database Static Methods

        private implantableDeviceWrapper(int acctid, NORMETOAdmin admin, Employee provider) : base(acctid, provider)
        {
        }

        /// <summary>
        /// Exposed method to list Implantable Device.
        /// </summary>
        /// <param name="acctid"></param>
        /// <returns>List<implantableDeviceWrapper></returns>
        public static List<implantableDeviceWrapper> listImplantableDevicees(int acctid, NORMETOAdmin admin, Employee provider,
            out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            List<implantableDeviceWrapper> wrapList = new List<implantableDeviceWrapper>();
            // Each file's data holds one serialized MedRecImplantableDevice. The fid and date come
            // from the file row, not from the XML.
            File[] files = admin.getEHRFiles(acctid, 22, out alAddWrap);
            // The audit wrapper is labelled only after getEHRFiles has filled it.
            AuditLog_RecordAction.AddWrapper.set(alAddWrap, "Implantable Device");
            for (int i = 0; i < files.Length; i++)
            {
                implantableDeviceWrapper wrap = new implantableDeviceWrapper(NORMETOAdmin.Deserialize<MedRecImplantableDevice>(
                    ByteArrayToStr(files[i].data), 
                    true),
                    acctid,
                    provider);
                wrap.fid = files[i].fid;
                wrap.date = files[i].date;
                wrapList.Add(wrap);
            }
            return wrapList;
        }


        /// <summary>
        /// Retrieve all ImplantableDevices from database that are associated with the given account ID.
        /// </summary>
        /// <param name="acctid"> The patient's account ID.</param>
        /// <returns> List of implantableDeviceWrappers.</returns>
        public static List<implantableDeviceWrapper> retrieveImplantableDeviceesFromDatabase(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            List<implantableDeviceWrapper> wrapList = new List<implantableDeviceWrapper>();
            File[] files = NORMETOAdmin.Admin.getEHRFiles(acctid, 22, out alAddWrap);
            AuditLog_RecordAction.AddWrapper.set(alAddWrap, "Implantable Device");
            for (int i = 0; i < files.Length; i++)
            {
                MedRecImplantableDevice mr = NORMETOAdmin.Deserialize<MedRecImplantableDevice>(
                    ByteArrayToStr(files[i].data), true);
                // Same as listImplantableDevicees, but through the shared admin and with no
                // provider.
                implantableDeviceWrapper wrap = new implantableDeviceWrapper(mr, acctid, null);
                wrap.fid = files[i].fid;
                wrap.date = files[i].date;
                wrapList.Add(wrap);
            }
            return wrapList;
        }

        #endregion

        #region Database object methods

        /// <summary>
        /// Save this wrapper to the database.  Add if necessary, or update it is already in DB.
        /// </summary>
        public void save()
        {
            // A positive fid means the record is already stored, so it is rewritten in place.
            // Otherwise a new file is added.
            if (fid > 0)
            {
                updateDatabase();
            }
            else
            {
                addToDatabase();
            }
        }

        /// <summary>
        /// Add this wrapper to the database. 
        /// </summary>
        private void addToDatabase()
        {
            // A positive filenumber is used as the file type. Otherwise 22 is used, the same type
            // the list methods read and updateDatabase writes.
            if (filenumber > 0) addToDatabase(filenumber, NORMETOAdmin.Serialize<MedRecImplantableDevice>(MrImplantableDevice), MrImplantableDevice, NORMETOAdmin.DataViewType.ImplantableDevice);
            else addToDatabase(22, NORMETOAdmin.Serialize<MedRecImplantableDevice>(MrImplantableDevice), MrImplantableDevice, NORMETOAdmin.DataViewType.ImplantableDevice);
        }

        /// <summary>
        /// Update this object on the database.
        /// </summary>
        private void updateDatabase()
        {
            NORMETOAdmin.Admin.updateEhrFile(fid,
                StrToByteArray(NORMETOAdmin.Serialize<MedRecImplantableDevice>(mrImplantableDevice)),
                22, NORMETOAdmin.DataViewType.ImplantableDevice, acctid);
        }

        /// <summary>
        /// Remove this object from the database.
        /// </summary>
        public void removeFromDatabase()
        {
            // The DataHandler cache is not touched here. Callers drop the entry with
            // removeImplantableDevice.
            NORMETOAdmin.Admin.removeEhrFile(fid, NORMETOAdmin.DataViewType.ImplantableDevice);
        }

        #endregion

        #region Public methods

        public override string ToString()
        {
            if (mrImplantableDevice != null) return mrImplantableDevice.ToString();
            else return string.Empty;
        }

        /// <summary>
        /// Builds a DataTable from the list of wrapper objects for use in data bindings.
        /// Each row holds the fid, the wrapper object and the text used in data boxes.
        /// </summary>
        /// <param name="wrapList">List of wrapper objects to use.</param>
        /// <param name="addNone">Whether to insert a "none" row at the top.</param>
        /// <param name="noneName">Text of the "none" row.</param>
        /// <returns></returns>
        public static DataTable getDT(List<implantableDeviceWrapper> wrapList, bool addNone, string noneName)
        {
            DataTable dt = new DataTable("ImplantableDeviceWrapTable");
            DataColumn colFid = new DataColumn("Fid", typeof(int));
            DataColumn colObj = new DataColumn("Obj", typeof(implantableDeviceWrapper));
            DataColumn colName = new DataColumn("Name", typeof(string));
            dt.Columns.Add(colFid);
            dt.Columns.Add(colObj);
            dt.Columns.Add(colName);
            // Declare this column as the primary key.
            DataColumn[] cols = new DataColumn[1] { colFid };
            // Fid is the primary key, so two wrappers with the same fid in wrapList make Rows.Add
            // throw.
            dt.PrimaryKey = cols;

            if (ValneVo.NotNullOrEmpty<implantableDeviceWrapper>(wrapList))
            {
                foreach (implantableDeviceWrapper wrap in wrapList)
                {
                    // A row needs a stored fid and a device identifier. Skipping every fid below 1
                    // also keeps the -1 "none" row from clashing with the primary key.
                    if (wrap.fid < 1 ||
                        wrap.mrImplantableDevice == null || wrap.mrImplantableDevice.implantableDevice == null 
                        || string.IsNullOrEmpty(wrap.mrImplantableDevice.implantableDevice.deviceIdentifier)) continue;

                    DataRow row = dt.NewRow();
                    row["Fid"] = wrap.fid;
                    row["Obj"] = wrap;

                    StringBuilder txt = new StringBuilder();
                    // The label uses the lookup result's brand name first, then the UDI, then the
                    // device identifier.
                    if (wrap.mrImplantableDevice.implantableDevice.lookupResult != null &&
                        !string.IsNullOrEmpty(wrap.mrImplantableDevice.implantableDevice.lookupResult.brandName)) txt.Append(wrap.mrImplantableDevice.implantableDevice.lookupResult.brandName);
                    else if (!string.IsNullOrEmpty(wrap.mrImplantableDevice.implantableDevice.udi)) txt.Append(wrap.mrImplantableDevice.implantableDevice.udi);
                    else if (!string.IsNullOrEmpty(wrap.mrImplantableDevice.implantableDevice.deviceIdentifier)) txt.Append(wrap.mrImplantableDevice.implantableDevice.deviceIdentifier);


                    // A kept row always has a non-empty device identifier, so the dash is always
                    // added. With no start date and no wrapper date the name ends in the dash, as
                    // "BrandName-" instead of "BrandName-MM/dd/yyyy".
                    if (txt.Length > 0) txt.Append("-");

                    // The device start date wins over the record date, and either is printed as
                    // MM/dd/yyyy.
                    if (wrap.mrImplantableDevice.startDateTime.HasValue) txt.Append(wrap.mrImplantableDevice.startDateTime.Value.ToString("MM/dd/yyyy"));
                    else if (wrap.date.HasValue) txt.Append(wrap.date.Value.ToString("MM/dd/yyyy"));

                    row["Name"] = txt.ToString();
                    dt.Rows.Add(row);
                }
            }
            if (addNone)
            {
                DataRow row = dt.NewRow();
                row["Fid"] = -1;
                row["Obj"] = DBNull.Value;
                row["Name"] = noneName;
                // InsertAt 0 puts the "none" row first whatever order the device rows came in. Its
                // Obj is DBNull, so bound code must test for that before casting.
                dt.Rows.InsertAt(row, 0);
            }
            return dt;
        }

        #region Comparer Methods
        [NonSerialized()]
        [XmlIgnore]
        private static IComparer<implantableDeviceWrapper> FidComparer;
        public static IComparer<implantableDeviceWrapper> CompareFid()
        {
            if (FidComparer == null) FidComparer = new ComparerClasses.CompareFid();
            return FidComparer;
        }
        #endregion
        #endregion

        #region DataHandler, Comparers

        /// <summary>
        /// DataHandler to mitigate repeated calls for the data.
        /// </summary>
        public class DataHandler
        {
            #region Members and Initialization

            private static DataHandler dataHandler;
            public static DataHandler DataHandlerProp
            {
                get
                {
                    if (!dataHandler_isInit)
                    {
                        lock (dataHandler_lockObj)
                        {
                            // Need 2nd condition check to account for possibility that another thread was waiting for lock while value was set.
                            // C# memory model allows for caching of this value so must explicitly retrieve.
                            if (!dataHandler_isInit)
                            {
                                dataHandler = new DataHandler();
                                // The flag is set only after the instance is assigned.
                                dataHandler_isInit = true;
                            }
                        }
                    }
                    return dataHandler;
                }
            }
            private readonly static object dataHandler_lockObj = new object();
            private static bool dataHandler_isInit = false;

            private readonly object instLockObj = new object();
            private int acctid;
            private List<implantableDeviceWrapper> implantableDeviceWrapList;
            #endregion

            #region Member Methods

            /// <summary>
            /// Get a copy of the list.
            /// </summary>
            /// <param name="acctid"></param>
            /// <param name="refresh"></param>
            /// <returns></returns>
            public List<implantableDeviceWrapper> getImplantableDeviceList(int acctid, bool refresh, out AuditLog_RecordAction.AddWrapper alAddWrap)
            {
                alAddWrap = null;
                lock (instLockObj)
                {
                    bool update = true;
                    // Switching to another account drops the cached list, so one patient's devices
                    // are never returned for another. An account below 1 then returns null, not an
                    // empty list, with alAddWrap left null.
                    if (acctid != this.acctid)
                    {
                        this.acctid = acctid;
                        implantableDeviceWrapList = null;
                    }
                    // If we do not have an acctid, we cant retrieve this object. So return.
                    if (this.acctid < 1) return null;

                    // Get it from database.
                    if (update || refresh)
                    {
                        implantableDeviceWrapList = implantableDeviceWrapper.retrieveImplantableDeviceesFromDatabase(this.acctid, out alAddWrap);
                        // The cached list must stay sorted by fid with this comparer, because
                        // removeImplantableDevice searches it with the same comparer.
                        ValneVo.Sort<implantableDeviceWrapper>(ref implantableDeviceWrapList, CompareFid());
                    }
                    return ValneVo.getNewList(implantableDeviceWrapList);
                }
            }

            /// <summary>
            /// Remove the specified fid and implantableDevice wrap. Since this list 
            /// has already been sorted we can use a binary search since it is much faster.
            /// </summary>
            /// <param name="acctid"></param>
            /// <param name="fid"></param>
            public void removeImplantableDevice(int acctid, int fid)
            {
                lock (instLockObj)
                {
                    // Calls for an account other than the cached one, or for a fid below 1, do
                    // nothing.
                    if (acctid < 1 || acctid != this.acctid || fid < 1) return;
                    // Create a wrapper with just the fid to search the list.
                    implantableDeviceWrapper wrap = new implantableDeviceWrapper();
                    // Only the fid is set, because CompareFid is the only comparison the search
                    // uses.
                    wrap.fid = fid;
                    int? index = null;
                    implantableDeviceWrapper match = ValneVo.SearchList_GetFirstMatching(wrap, implantableDeviceWrapList,
                        CompareFid(), false, out index);
                    if (match != null && index.HasValue)
                    {
                        // Binary search gives us the index of the entry to remove. Remove so it will not have to be retrieved again.
                        ValneVo.RemoveAt(implantableDeviceWrapList, index.Value);
                    }
                }
            }


            #endregion

        }

        #region Public class for comparing wrappers.

        public class ComparerClasses
        {
            #region Constructor
            public ComparerClasses() { }
            #endregion

            public class CompareFid : IComparer<implantableDeviceWrapper>
            {
                public int Compare(implantableDeviceWrapper a, implantableDeviceWrapper b)
                {
                    // Uses the base Wrapper fid ordering, so the sort and the search in
                    // DataHandler agree.
                    return Wrapper.CompareFid().Compare(a, b);
                }
            }
        }

        #endregion

        #endregion
    }
}
