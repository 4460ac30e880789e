/*
 * Represents an HL7 service entity linked to an HIE system. It supplies SQL column and condition
 * lists, a DataTable view of a list of services, and sorting helpers. A shared list is built
 * lazily, holding one service for each of three HIE message systems and sorted with CompareHie. An
 * instance created with copyToOriginal keeps a snapshot in original, so that update conditions
 * include only the fields that changed. correct fills in hieType from the resolved hieSystem and
 * saves the entity, and getDataRetrievalNameExclusiveList merges the name lists of each system
 * into one sorted list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;

using normeto.opti.utilities;

namespace normeto.libs {
    [Serializable]
    public class HL7Service : HL7BaseEntity{
        /// <summary>
        /// Set only after the list is fully built, so a reader that sees true skips the lock; the
        /// second check inside the lock stops another thread from building the list again.
        /// </summary>
        private static bool hl7ServiceHieSetList_isInit = false;
        private static readonly object hl7ServiceHieSetList_lockObj = new object();
        private static List<HL7Service> hl7ServiceHieSetList = null;

        [XmlIgnore]
        [NonSerialized]
        public bool shouldSync;

        // specifies whether the data in this events has been modified from its original database version
        [XmlIgnore]
        public bool modified;

        /// <summary>
        /// The constructor sets this to false, and it is excluded from XML output.
        /// </summary>
        [XmlIgnore]
        public bool shouldPrompt;

        /// <summary>
        /// Excluded from both XML and binary serialization, so it is null after deserialization.
        /// correct and getDataRetrievalNameExclusiveList resolve it when it is null.
        /// </summary>
        [XmlIgnore]
        [NonSerialized]
        public HIESystem hieSystem;

        /// <summary>
        /// The three comparers are created on first request by their factory methods and reused
        /// after that.
        /// </summary>
        [XmlIgnore]
        [NonSerialized]
        private static IComparer<HL7Service> HieSystemComparer = null;

        [XmlIgnore]
        [NonSerialized]
        private static IComparer<HL7Service> HieComparer = null;

        [XmlIgnore]
        [NonSerialized]
        private static IComparer<HL7Service> HieNameComparer = null;

        /// <summary>
        /// Every call returns the same list instance, so a change made by one caller is seen by all
        /// later callers.
        /// </summary>
        public static List<HL7Service> getHl7ServiceHieSetList() {
            if (!hl7ServiceHieSetList_isInit) {
                lock (hl7ServiceHieSetList_lockObj) {
                    if (!hl7ServiceHieSetList_isInit) {
                        HL7Service service = new HL7Service();

                        service = new HL7Service();
                        service.hieSystem = new KhieMessageSystem();
						service.hieSystem.Hie = HIESystem.HIE.KentuckyHIE;
                        // Each insert keeps the list ordered by CompareHie, which compares the
                        // services by their hieSystem.
                        ValneVo.InsertIntoSortedList(ref hl7ServiceHieSetList, service, CompareHie());

                        service = new HL7Service();
                        service.hieSystem = new MyHealthMessageSystem();
                        service.hieSystem.Hie = HIESystem.HIE.MyHealthOklahoma;
                        ValneVo.InsertIntoSortedList(ref hl7ServiceHieSetList, service, CompareHie());

                        service = new HL7Service();
                        service.hieSystem = new OneHealthPortMessageSystem();
                        service.hieSystem.Hie = HIESystem.HIE.OneHealthPortWashingtonState;
                        ValneVo.InsertIntoSortedList(ref hl7ServiceHieSetList, service, CompareHie());
                        
                        hl7ServiceHieSetList_isInit = true;
                    }
                }
            }

            return hl7ServiceHieSetList;
        }

        /// <summary>
        /// Returns the saved original only when it is an HL7Service; when there is no snapshot, or
        /// it has another type, this returns null, and update conditions then include every field
        /// that is set.
        /// </summary>
        [XmlIgnore]
        private HL7Service Original {
            get {
                if (original != null && original is HL7Service) return (HL7Service)original;
                else return null;
            }
        }

        public HL7Service() {
            this.entityType = HL7BaseEntity.EntityType.Service;
            this.shouldPrompt = false;
        }

        public HL7Service(long? tableIndex, long? id) :this() {
            this.tableIndex = tableIndex;
            this.id = id;
        }

         /// <summary>
         /// The nested copy passes false, so the snapshot gets no original of its own. It is a
         /// separate HL7Service built from entity, not from this instance.
         /// </summary>
         public HL7Service(HL7BaseEntity entity, bool copyToOriginal = false) : base(entity) {
             if (copyToOriginal && entity!=null) this.original = new HL7Service(entity, false);
         }

        public static void copy(ref HL7Service dest, HL7Service source) {
            if (dest == null) dest = new HL7Service();
            dest.copy(source);
        }

        /// <summary>
        /// The numbers given with each column (21, 12, 15 and 13) are repeated for the same fields
        /// in getSubColumnNamesAndValues and must stay in step with them.
        /// </summary>
        public sealed override void getSelectColumnColl(RensaFen.DatabaseLocation dbLoc, ref SqlColumnCollection colColl, bool data) {
            if (colColl != null && colColl.disableAutoColumn) return;
            if (colColl == null) colColl = new SqlColumnCollection();

            colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.HieType), 21, SqlColumn.DataType.Int32));
            colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.Name), 12, SqlColumn.DataType.String));
            colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.Active), 15, SqlColumn.DataType.Bool));
            colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.TransmissionType), 13, SqlColumn.DataType.Int32));
        }

        public sealed override bool getSubColumnNamesAndValues(SqlHandler.SqlActionType sqlActionType, RensaFen.DatabaseLocation dbLoc, ref SqlQueryConditionCollection queryCondColl, bool idNotIncluded, bool data) {
            if (queryCondColl != null && queryCondColl.disableAutoColumn) return true;
            if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();

            // Each field is added when it is set. For an Update with a snapshot, a field is added
            // only if it differs from the snapshot. Original is read only when that
            // Update-and-snapshot test holds. Example: an update where name is "A" both here and
            // in Original, and active changed from true to false, adds only the Active condition.
            // Inserts, and selects without an id, add every field that is set.
            if ((sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) {
                if (hieType != null && (!(sqlActionType.Equals(SqlHandler.SqlActionType.Update) && Original != null) || !hieType.Equals(Original.hieType))) queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.HieType), (int)hieType, 21, SqlColumn.DataType.Int32, SqlQueryCondition.ConjunctionOperator.And));
                if (!string.IsNullOrEmpty(name) && (!(sqlActionType.Equals(SqlHandler.SqlActionType.Update) && Original != null) || !name.Equals(Original.name))) queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.Name), name, 12, SqlColumn.DataType.String, SqlQueryCondition.ConjunctionOperator.And));
                // modeType is written under the TransmissionType column.
                if (modeType != null && (!(sqlActionType.Equals(SqlHandler.SqlActionType.Update) && Original != null) || !modeType.Equals(Original.modeType))) queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.TransmissionType), modeType, 13, SqlColumn.DataType.Int32, SqlQueryCondition.ConjunctionOperator.And));
                if (active != null && (!(sqlActionType.Equals(SqlHandler.SqlActionType.Update) && Original != null) || !active.Equals(Original.active))) queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.Active), active, 15, SqlColumn.DataType.Bool, SqlQueryCondition.ConjunctionOperator.And));
            }

            // Always returns true, including when automatic columns are disabled.
            return true;
        }

        /// <summary>
        /// Builds a table with one row per service, keyed on hieInt. Because hieInt is the
        /// DataTable primary key, each row must have a distinct, non-null hieInt. Services without
        /// a list produce a table that holds only the optional None row.
        /// </summary>
        public static System.Data.DataTable getDtForList(List<HL7Service>list, bool addNone, string noneName) {
            DataTable dt = new DataTable("Hl7ServiceTable");
            DataColumn tableIndexColumn = new DataColumn("tableIndex", typeof(long));
            DataColumn idColumn = new DataColumn("id", typeof(long));
            DataColumn hieIntColumn = new DataColumn("hieInt", typeof(int));
            DataColumn hieNameColumn= new DataColumn("hieName", typeof(string));
            DataColumn hieColumn = new DataColumn("hie", typeof(HIESystem.HIE));
            DataColumn serviceColumn = new DataColumn("hl7Service", typeof(HL7Service));

            dt.Columns.Add(tableIndexColumn);
            dt.Columns.Add(idColumn);
            dt.Columns.Add(hieIntColumn);
            dt.Columns.Add(hieNameColumn);
            dt.Columns.Add(hieColumn);
            dt.Columns.Add(serviceColumn);
  
            DataColumn[] keys = new DataColumn[1];
            keys[0] = hieIntColumn;
            dt.PrimaryKey = keys;

            if (ValneVo.NotNullOrEmpty(list)) {
                foreach (HL7Service service in list) {
                    DataRow row = dt.NewRow();
                    if (service.tableIndex != null) row["tableIndex"] = service.tableIndex.Value;
                    if (service.id != null) row["id"] = service.id.Value;

                    if (service.hieSystem != null) {
						if (service.hieSystem.Hie != null) {
                            // hieInt holds the enum's integer value and hieName holds its
                            // description text.
                            row["hieInt"] = (int)service.hieSystem.Hie.Value;
                            row["hieName"] = MeldeVo.GetEnumDescription(service.hieSystem.Hie);
                        }

                        row["hie"] = service.hieSystem.Hie;                        
                    }
                    else row["serviceName"] = service.name;

                    // The service object itself is stored in the row, so it can be read back from
                    // a selected row.
                    row["hl7Service"] = service;
                    dt.Rows.Add(row);
                }
            }

            // The None row uses -1 for id and for hieInt and is inserted at index 0, so it comes
            // first. When noneName is null or empty the row is labelled "None", and its hl7Service
            // cell stays empty.
            if (addNone) {
                DataRow row = dt.NewRow();
                row["id"] = -1;
                row["hieInt"] = -1;
                row["hieName"] = !string.IsNullOrEmpty(noneName) ? noneName : "None";
                dt.Rows.InsertAt(row, 0);
            }

            return dt;
        }


        /// <summary>
        /// A null or empty list is ignored; otherwise each service is corrected, which may cause
        /// one database update per service.
        /// </summary>
        public static void correctList(List<HL7Service> list) {
            if (!ValneVo.NotNullOrEmpty(list)) return;
            foreach (HL7Service service in list) service.correct();
        }

        public static void correct(HL7Service item) {
            if (item == null) return;
            item.correct();	
        }

        /// <summary>
        /// Does nothing when hieType is already set or when the service has no dbLoc to save to.
        /// Otherwise it resolves hieSystem when it is missing, copies its Hie into hieType and
        /// saves the entity through hl7EntityUpdate.
        /// </summary>
        public void correct() {
            if (hieType != null) return;
            if (dbLoc == null)  return;
            if (hieSystem == null) HIESystem.getSystemForHL7Service(this, out hieSystem);
            this.hieType = hieSystem.Hie;
            NORMETOAdmin.Admin.hl7EntityUpdate(dbLoc.Value, this, false);
        }

        /// <summary>
        /// Returns null for a null or empty list. For each service, the HIE system is resolved when
        /// missing and cached on the service. User mode takes the prompting name list and any other
        /// mode takes the syncing list, and each list is merged into result, which is kept sorted
        /// by CompareNormal.
        /// </summary>
        public static List<string> getDataRetrievalNameExclusiveList(HL7PromptCollection.Mode mode, List<HL7Service> list) {
            List<string> result = null;

            if (ValneVo.NotNullOrEmpty(list)) {
                foreach (HL7Service service in list) {
                    if (service.hieSystem == null) {
                        HIESystem hieTmp = null;
                        HIESystem.getSystemForHL7Service(service, out hieTmp);
                        service.hieSystem = hieTmp;
                    }
                    List<string> dataRetrievalNameList = null;
                    if (mode == HL7PromptCollection.Mode.User) dataRetrievalNameList = service.hieSystem.getPrompt_PatientWithInfo_DataRetrievalNameList_Exclusive_Prompting();
                    else dataRetrievalNameList = service.hieSystem.getPrompt_PatientWithInfo_DataRetrievalNameList_Exclusive_Syncing();
                    ValneVo.InsertListIntoSortedList(ref result, dataRetrievalNameList, NORMETOString.CompareNormal());
                }
            }

            return result;
        }

        public static IComparer<HL7Service> CompareHieSystem() {
            if (HieSystemComparer == null) HieSystemComparer = new ComparerClasses.CompareHieSystem();
            return HieSystemComparer;
        }

        public static IComparer<HL7Service> CompareHie() {
            if (HieComparer == null) HieComparer = new ComparerClasses.CompareHie();
            return HieComparer;
        }

        public static IComparer<HL7Service> CompareHieName() {
            if (HieNameComparer == null) HieNameComparer = new ComparerClasses.CompareHieName();
            return HieNameComparer;
        }

        public class ComparerClasses {
            public class CompareHieSystem : IComparer<HL7Service> {		
                public int Compare(HL7Service serviceA, HL7Service serviceB) {
                    return CompareStatic(serviceA, serviceB);
                }

                /// <summary>
                /// Only separates services with and without a hieSystem: a null one sorts first,
                /// and two non-null systems compare equal, so their relative order is left to the
                /// sort routine.
                /// </summary>
                public static int CompareStatic(HL7Service serviceA, HL7Service serviceB) {
                    if (serviceA.hieSystem == null) {
                        if (serviceB.hieSystem == null) return 0;
                        return -1;
                    }
                    else {
                        if(serviceB.hieSystem == null) return 1;
                        return 0;
                    }
                }
            }

            public class CompareHie : IComparer<HL7Service> {
                public int Compare(HL7Service a, HL7Service b) {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Delegates to the HIESystem comparer on the two hieSystem fields, so the order,
                /// including the handling of null, follows that comparer; the CompareHieName
                /// comparer below works the same way.
                /// </summary>
                public static int CompareStatic(HL7Service a, HL7Service b) {
                    return HIESystem.CompareHie().Compare(a.hieSystem, b.hieSystem);
                }
            }

            public class CompareHieName : IComparer<HL7Service> {
                public int Compare(HL7Service a, HL7Service b) {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(HL7Service a, HL7Service b) {
                    return HIESystem.CompareHieName().Compare(a.hieSystem, b.hieSystem);
                }
            }
        }
    }
}
