/*
 * Holds one row of the hl7_entity tables as a serializable entity of nullable fields and moves it
 * to and from SQL. getBaseSelectColumnColl and getBaseColumnNamesAndValues use the action type and
 * DatabaseLocation to decide which columns a Select reads and which column-value pairs a Select,
 * Insert or Update carries. getListFromRowValColl turns returned rows back into entities by
 * matching each column's enum index to SqlTableFields. copy and the static Equals walk the same
 * fields, so a fresh copy equals its source. Shared static state is the once-built index list and
 * one lazily created instance of each comparer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using Cts = normeto.opti.topconrdx;
using Cut = normeto.opti.utilities;
using Cud = normeto.opti.uts;
using Cms = normeto.opti.allscript;
using NHe = NHapi.Model.V251.Message.ADR_A19;
using NHs = NHapi.Base;
using Nx = NHapi.Base;
using Cj = Newtonsoft.Json.JsonConvert;
using System.IO.Compression;
using System.Linq;

using SC = System.Collections;

using SD = System.Data;

using SM = System.Math;

using ST = System.Text;

using SWF = System.Windows.Forms;


namespace normeto.libs
{
    /// <summary>
    /// Binary serialization under Serializable writes every instance field except isCopy and
    /// original, which are NonSerialized. Every field and both properties carry XmlIgnore, so
    /// XmlSerializer writes none of the base members of this class.
    /// </summary>
    [Serializable]
    public class HL7BaseEntity
    {
        #region Nested Classes and Enums

            #region Indexes

                /// <summary>
                /// Numbers the eight index definitions built in SqlTableIndexList_HieWebDb. Each
                /// member's integer becomes the index number and its Description text becomes the
                /// index name, so adding an index means adding a member here and a matching group
                /// in the getter.
                /// </summary>
                public enum Indexes_HieWebDb
                {
                    [Description("Index_1")]
                    Index_1 = 0,
                    [Description("Index_2")]
                    Index_2 = 1,
                    [Description("Index_3")]
                    Index_3 = 2,
                    [Description("Index_4")]
                    Index_4 = 3,
                    [Description("Index_5")]
                    Index_5 = 4,
                    [Description("Index_6")]
                    Index_6 = 5,
                    [Description("Index_7")]
                    Index_7 = 6,
                    [Description("Index_8")]
                    Index_8 = 7,
                };

                /// <summary>
                /// Guards only the one-time build of sqlTableIndexList_HieWebDb. No other code in
                /// the class takes this lock.
                /// </summary>
                private static readonly object sqlTableIndexList_HieWebDb_lockObj = new object();

                /// <summary>
                /// Set to true only after the eighth index has been added. The getter tests it once
                /// outside the lock and again inside it.
                /// </summary>
                private static bool sqlTableIndexList_HieWebDb_isInit = false;

                /// <summary>
                /// Stays null until SqlTableIndexList_HieWebDb is first read. After that every
                /// caller gets this same list instance, so a caller that changes the list changes
                /// it for all later callers.
                /// </summary>
                private static List<SqlTableIndex> sqlTableIndexList_HieWebDb = null;

                /// <summary>
                /// Builds eight index definitions on first access, each a SqlTableIndex made of a
                /// name, a number and an ordered column list. Every definition starts with
                /// entity_type. Column order inside a group is the key order, so moving a line
                /// changes the index.
                /// </summary>
                public static List<SqlTableIndex> SqlTableIndexList_HieWebDb
                {
                    get
                    {
                        // Checked without the lock so that every read after the first build
                        // returns without locking.
                        if (!sqlTableIndexList_HieWebDb_isInit)
                        {
                            lock (sqlTableIndexList_HieWebDb_lockObj)
                            {
                                // Rechecked inside the lock. A thread that waited while another
                                // thread built the list finds the flag true here and returns the
                                // finished list instead of appending a second set of eight
                                // indexes.
                                if (!sqlTableIndexList_HieWebDb_isInit)
                                {
                                    // Each group below adds its columns to colList in key order
                                    // and then hands that list to a new SqlTableIndex. Both
                                    // colList and the shared list start as null and are passed by
                                    // ref.
                                    List<SqlTableIndexColumn> colList = null;

                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.EntityType)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.GarteLixId)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.HieType)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.PatientAcctid)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.ProviderEmpid)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.Id)));
                                    // The name is the Description of Indexes_HieWebDb.Index_1 and
                                    // the number is its value, 0. Index_1 keys on entity_type,
                                    // gartelix_id, hie_type, patient_acctid, provider_empid and
                                    // id.
                                    Cut.ValneVo.Add(ref sqlTableIndexList_HieWebDb, new SqlTableIndex(Cut.MeldeVo.GetEnumDescription(Indexes_HieWebDb.Index_1), (int)Indexes_HieWebDb.Index_1, colList));
                                    // Reset so the next group's Add calls do not append to the
                                    // list already handed to Index_1. The same reset follows every
                                    // later group.
                                    colList = null;

                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.EntityType)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.Complete)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.HieType)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.GarteLixId)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.Id)));
                                    // Index_2 puts complete second and moves gartelix_id after
                                    // hie_type, ending with id.
                                    Cut.ValneVo.Add(ref sqlTableIndexList_HieWebDb, new SqlTableIndex(Cut.MeldeVo.GetEnumDescription(Indexes_HieWebDb.Index_2), (int)Indexes_HieWebDb.Index_2, colList));
                                    colList = null;

                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.EntityType)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.Complete)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.Id)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.HieType)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.GarteLixId)));
                                    // Index_3 has the same five columns as Index_2, but id comes
                                    // third, before hie_type and gartelix_id.
                                    Cut.ValneVo.Add(ref sqlTableIndexList_HieWebDb, new SqlTableIndex(Cut.MeldeVo.GetEnumDescription(Indexes_HieWebDb.Index_3), (int)Indexes_HieWebDb.Index_3, colList));
                                    colList = null;

                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.EntityType)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.GarteLixId)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.HieType)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.Active)));
                                    // Index_4 is the only index with active. Like Index_6, it has
                                    // no id column.
                                    Cut.ValneVo.Add(ref sqlTableIndexList_HieWebDb, new SqlTableIndex(Cut.MeldeVo.GetEnumDescription(Indexes_HieWebDb.Index_4), (int)Indexes_HieWebDb.Index_4, colList));
                                    colList = null;

                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.EntityType)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.GarteLixId)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.HieType)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.Id)));
                                    // Index_5 is Index_1 without patient_acctid and
                                    // provider_empid.
                                    Cut.ValneVo.Add(ref sqlTableIndexList_HieWebDb, new SqlTableIndex(Cut.MeldeVo.GetEnumDescription(Indexes_HieWebDb.Index_5), (int)Indexes_HieWebDb.Index_5, colList));
                                    colList = null;

                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.EntityType)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.HieType)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.DataTypeVersionNumber)));
                                    // Index_6 has only three columns: entity_type, hie_type and
                                    // data_type_version_number.
                                    Cut.ValneVo.Add(ref sqlTableIndexList_HieWebDb, new SqlTableIndex(Cut.MeldeVo.GetEnumDescription(Indexes_HieWebDb.Index_6), (int)Indexes_HieWebDb.Index_6, colList));
                                    colList = null;

                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.EntityType)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.Complete)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.HieType)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.DataTypeVersionNumber)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.GarteLixId)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.Id)));
                                    // Index_7 is the widest group, with six columns. It adds
                                    // complete and data_type_version_number to the gartelix_id and
                                    // id keys.
                                    Cut.ValneVo.Add(ref sqlTableIndexList_HieWebDb, new SqlTableIndex(Cut.MeldeVo.GetEnumDescription(Indexes_HieWebDb.Index_7), (int)Indexes_HieWebDb.Index_7, colList));
                                    colList = null;

                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.EntityType)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.Complete)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.HieType)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.DataTypeVersionNumber)));
                                    Cut.ValneVo.Add(ref colList, new SqlTableIndexColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.Id)));
                                    // Index_8 is Index_7 without gartelix_id.
                                    Cut.ValneVo.Add(ref sqlTableIndexList_HieWebDb, new SqlTableIndex(Cut.MeldeVo.GetEnumDescription(Indexes_HieWebDb.Index_8), (int)Indexes_HieWebDb.Index_8, colList));
                                    colList = null;

                                    // Set last, so a reader that finds the flag true never takes a
                                    // list that is still missing indexes from this build.
                                    sqlTableIndexList_HieWebDb_isInit = true;
                                }
                            }
                        }
                        // From the second call on this is the only step that runs.
                        return sqlTableIndexList_HieWebDb;
                    }
                }

            #endregion Indexes

            #region SqlField

                /// <summary>
                /// Maps each column of the hl7_entity tables. The Description text is the column
                /// name passed to SqlColumn and SqlQueryCondition, and the integer is the enum
                /// index that getListFromRowValColl casts back to pick the field to fill.
                /// Renumbering a member sends that column's values into a different field.
                /// </summary>
                public enum SqlTableFields
                {
                    [Description("id")]
                    Id = 0,
                    /// <summary>
                    /// The local_or_webserver columns are read back by getListFromRowValColl, but
                    /// getBaseSelectColumnColl never selects them and getBaseColumnNamesAndValues
                    /// never writes them.
                    /// </summary>
                    [Description("local_or_webserver_id")]
                    LocalOrWebserverId = 1,
                    [Description("local_or_webserver_table_index")]
                    LocalOrWebserverTableIndex = 2,
                    [Description("gartelix_id")]
                    GarteLixId = 3,
                    [Description("patient_acctid")]
                    PatientAcctid = 4,
                    [Description("provider_empid")]
                    ProviderEmpid = 5,
                    [Description("creating_ralnedor_empid")]
                    CreatingRalnedorEmpid = 6,
                    [Description("creating_computer_name")]
                    CreatingComputerName = 7,
                    [Description("created_date")]
                    CreatedDate = 8,
                    [Description("last_modified_ralnedor_empid")]
                    LastModifiedRalnedorEmpid = 9,
                    [Description("last_modified_computer_name")]
                    LastModifiedComputerName = 10,
                    [Description("last_modified_date")]
                    LastModifiedDate = 11,
                    [Description("name")]
                    Name = 12,
                    [Description("transmission_type")]
                    TransmissionType = 13,
                    [Description("entity_type")]
                    EntityType = 14,
                    [Description("active")]
                    Active = 15,
                    [Description("service_unique_id")]
                    ServiceUniqueId = 16,
                    [Description("ralnedor_item_id")]
                    RalnedorItemId = 17,
                    [Description("ralnedor_item_table_index")]
                    RalnedorItemTableIndex = 18,
                    [Description("complete")]
                    Complete = 19,
                    [Description("upload_complete")]
                    UploadComplete = 20,
                    [Description("hie_type")]
                    HieType = 21,
                    [Description("set_medrec_complete")]
                    SetMedRecComplete = 22,
                    [Description("service_entity_id")]
                    ServiceEntityId = 23,
                    [Description("service_entity_table_index")]
                    ServiceEntityTableIndex = 24,
                    [Description("patient_entity_id")]
                    PatientEntityId = 25,
                    [Description("patient_entity_table_index")]
                    PatientEntityTableIndex = 26,
                    [Description("item_entity_id")]
                    ItemEntityId = 27,
                    [Description("item_entity_table_index")]
                    ItemEntityTableIndex = 28,
                    [Description("action_entity_id")]
                    ActionEntityId = 29,
                    [Description("action_entity_table_index")]
                    ActionEntityTableIndex = 30,
                    [Description("ralnedor_item_type")]
                    RalnedorItemType = 31,
                    [Description("ralnedor_action_type")]
                    RalnedorActionType = 32,
                    [Description("data_type_version_number")]
                    DataTypeVersionNumber = 33,
                    [Description("data_invalid")]
                    DataInvalid = 34,
                    [Description("xml")]
                    Xml = 35,
                    [Description("data1")]
                    Data1 = 36,
                    [Description("data2")]
                    Data2 = 37,
                    /// <summary>
                    /// The highest member is 38. A column index such as 39 or 50 matches no member,
                    /// reaches the default branch in getListFromRowValColl and is ignored.
                    /// </summary>
                    [Description("data1_zipped")]
                    Data1Zipped = 38

                }

            #endregion SqlField

            #region OtherEnums

                /// <summary>
                /// Starts at 1, so no member has the value 0. getBaseColumnNamesAndValues throws
                /// when entityType is null or casts to 0 on an Insert or on a Select without a
                /// positive id, so those entities need one of these members set.
                /// </summary>
                public enum EntityType
                {
                    Service = 1,
                    Patient = 2,
                    ServicePatient = 3,
                    Action = 4,
                    ServiceAction = 5,
                    Item = 6,
                    SendingProvider = 7
                }
                /// <summary>
                /// Read from the transmission_type column. getListFromRowValColl converts the boxed
                /// int with a plain enum cast, so a number outside these members, such as 3, is
                /// kept as an unnamed value rather than rejected.
                /// </summary>
                public enum HIETransmissionMode
                {
                    Local = 1,
                    Hub = 2
                }

            #endregion OtherEnums

        #endregion Nested Classes and Enums

        #region Inherited

            /// <summary>
            /// Sealed, so derived entity types cannot override it. They keep the hash that object
            /// provides for the instance.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return base.GetHashCode();
            }

            /// <summary>
            /// Sealed, so every derived entity is compared only on the base fields listed in the
            /// static Equals. Two derived instances that differ only in their own fields therefore
            /// compare equal.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                // A null or non-HL7BaseEntity argument returns false before any field is compared.
                if (obj == null) return false;
                else if ((obj is HL7BaseEntity) == false) return false;
                return Equals(this, (HL7BaseEntity)obj);
            }
        #endregion Inherited

        #region CStr

        /// <summary>
        /// These names are public static fields that are not readonly. Assigning one anywhere
        /// changes the value for every later user in the process.
        /// </summary>
        public static string tableName = "hl7_entity";
        public static string tableName2 = "hl7_entity_2";
        public static string indexXmlName = "ThisIndex";
        public static string otherIndexXmlName = "OtherIndex";
        public static string parentIndexCollXmlName = "ParentIndexes";
        public static string childIndexCollXmlName = "ChildIndexes";

        #endregion CStr

        #region Variables

        #region Identity and Mapping

            #region IDs

            /// <summary>
            /// A value of 0 or less counts as no id. getBaseColumnNamesAndValues adds the id
            /// condition only for a Select with an id above 0.
            /// </summary>
            [XmlIgnore]
            public long? id = null;

            #endregion IDs

            #region CopyTab: Subentities_2

                #region LocalOrWebServer

                /// <summary>
                /// Paired with localOrWebServerEntityTableIndex.
                /// CompareLocalOrWebServerEntityTableIndexAndId orders by the table index first and
                /// this id second.
                /// </summary>
                [XmlIgnore]
                public long? localOrWebServerEntityId = null;

                [XmlIgnore]
                public long? localOrWebServerEntityTableIndex = null;

                #endregion LocalOrWebServer

                #region GarteLix

                /// <summary>
                /// Written or matched only for the Local database and only when above 0. print
                /// shows this value under the RalnedorId label.
                /// </summary>
                [XmlIgnore]
                public int? garteLixId = null;

                /// <summary>
                /// patientAcctid and providerEmpid are filled from results, copied, compared and
                /// part of Index_1, but the base condition builder never writes them.
                /// </summary>
                [XmlIgnore]
                public int? patientAcctid = null;

                [XmlIgnore]
                public int? providerEmpid = null;

                #endregion GarteLix

            #endregion CopyTab: Subentities_2

        #endregion Identity and Mapping

        #region CopyTab: Subentities_1

            #region Machine and User Information

            /// <summary>
            /// Added to Select and Insert entries when 0 or greater, so a creator id of 0 is
            /// written but null or -1 is left out.
            /// </summary>
            [XmlIgnore]
            public int? creatingRalnedorEmpid = null;

            /// <summary>
            /// A null or empty name leaves the creating_computer_name column out of the entries.
            /// </summary>
            [XmlIgnore]
            public string creatingComputerName = null;

            /// <summary>
            /// DateTime(1000, 1, 1) counts as unset in the same way as null, so that value is never
            /// written or matched.
            /// </summary>
            [XmlIgnore]
            public DateTime? createdDate = null;

            /// <summary>
            /// Written only on Insert or Update. On Update it is written only when original is null
            /// or original holds a different value.
            /// </summary>
            [XmlIgnore]
            public int? lastModifiedRalnedorEmpid = null;

            [XmlIgnore]
            public string lastModifiedComputerName = null;

            /// <summary>
            /// Uses the same 1000-01-01 sentinel as createdDate, plus the Update change check
            /// against original. CompareLastModifiedDate orders entities by this field.
            /// </summary>
            [XmlIgnore]
            public DateTime? lastModifiedDate = null;

            #endregion Machine and User Information

        #endregion CopyTab: Subentities_1

        #region Other Info

            /// <summary>
            /// Filled from the name column and compared in Equals, but the base condition builder
            /// never writes it.
            /// </summary>
            [XmlIgnore]
            public string name = null;

            [XmlIgnore]
            public HIETransmissionMode? modeType = null;

            [XmlIgnore]
            public EntityType? entityType = null;

            /// <summary>
            /// Equals compares this raw nullable, so null and false differ there even though the
            /// Active property reports both as false.
            /// </summary>
            [XmlIgnore]
            public bool? active = null;

            #region ServiceSpecific

            /// <summary>
            /// Compared by static string.Equals, which is ordinal and case-sensitive, so values
            /// that differ only in case are not equal.
            /// </summary>
            [XmlIgnore]
            public string serviceUniqueId = null;

            #endregion ServiceSpecific

            #region RALNEDOR

            /// <summary>
            /// ralnedorItemId pairs with ralnedorItemTableIndex. CompareRalnedorItemTableIndexAndId
            /// orders by the table index first and this id second.
            /// </summary>
            [XmlIgnore]
            public int? ralnedorItemId = null;

            [XmlIgnore]
            public long? ralnedorItemTableIndex = null;

            #endregion RALNEDOR

            #region CopyTab: HieSubentities

            /// <summary>
            /// complete is a key column in Index_2, Index_3, Index_7 and Index_8.
            /// </summary>
            [XmlIgnore]
            public bool? complete = null;

            /// <summary>
            /// Selected and written only for the Web database. On Insert and Update it is written
            /// even when null and even when it matches original.
            /// </summary>
            [XmlIgnore]
            public bool? uploadComplete = null;

            /// <summary>
            /// getListFromRowValColl sets this only when the hie_type column holds a boxed int. Any
            /// other value leaves it null instead of throwing.
            /// </summary>
            [XmlIgnore]
            public HIESystem.HIE? hieType = null;

            #endregion CopyTab: HieSubentities

            #region CopyTab: Subentities_3

            /// <summary>
            /// print writes this value even when it is null. It is also copied and compared, but
            /// never written by the base builder.
            /// </summary>
            [XmlIgnore]
            public bool? setMedRecComplete = null;

            #endregion CopyTab: Subentities_3

        #endregion Other Info

        #region Relationships to Other Entities

        #region To Event Tracker Data

        /// <summary>
        /// Each related-entity id below is paired with a table index. The paired comparers order by
        /// the table index first, treating a null index as 0, and then by the id, with null ids
        /// first.
        /// </summary>
        [XmlIgnore]
        public long? serviceEntityId = null;

        [XmlIgnore]
        public long? serviceEntityTableIndex = null;

        [XmlIgnore]
        public long? patientEntityId = null;

        [XmlIgnore]
        public long? patientEntityTableIndex = null;

        [XmlIgnore]
        public long? itemEntityId = null;

        [XmlIgnore]
        public long? itemEntityTableIndex = null;

        [XmlIgnore]
        public long? actionEntityId = null;

        [XmlIgnore]
        public long? actionEntityTableIndex = null;
        #endregion To Event Tracker Data

        #endregion Relationships to Other Entities

        #region Specializers

            #region Data Specializers

        /// <summary>
        /// ralnedorItemType is the key of CompareRalnedorItemType, the first key of the
        /// item/action-type comparer and the last key of the patient/item comparer.
        /// </summary>
        [XmlIgnore]
            public int? ralnedorItemType = null;

            /// <summary>
            /// ralnedorActionType is the last key of
            /// CompareRalnedorItemTypeAndHl7ItemIdAndRalnedorActionType.
            /// </summary>
            [XmlIgnore]
            public int? ralnedorActionType = null;

        /// <summary>
        /// dataTypeVersionNumber is a key column in Index_6, Index_7 and Index_8.
        /// </summary>
        [XmlIgnore]
        public int? dataTypeVersionNumber = null;
        
        /// <summary>
        /// Not nullable, so getListFromRowValColl cannot unbox a NULL data_invalid value into it.
        /// </summary>
        [XmlIgnore]
        public bool dataInvalid = false;
        /// <summary>
        /// Raw backing field for the Xml property. The property maps null to empty, but the
        /// condition builder tests this field, so null leaves the xml column out while an empty
        /// string writes it.
        /// </summary>
        [XmlIgnore]
        public string xml = null;

        /// <summary>
        /// Holds the decoded text of the data1 column. getListFromRowValColl fills it from the
        /// stored bytes once the whole row has been read.
        /// </summary>
        [XmlIgnore]
        public string data1Str = null;
        [XmlIgnore]
        public bool? data1Zipped = null;

        /// <summary>
        /// Decoded straight from the data2 bytes with NORMETOAdmin.ByteArrayToStr. No zipped flag
        /// applies to data2.
        /// </summary>
        [XmlIgnore]
        public string data2Str = null;

            #endregion Data Specializers

        #region For File Only

            /// <summary>
            /// Comes from the row's tableNumber rather than from a column. Equals does not compare
            /// it, so entities read from different tables with equal fields compare equal.
            /// </summary>
            [XmlIgnore]
            public long? tableIndex = null;

            /// <summary>
            /// Copied by copy but not compared by Equals.
            /// </summary>
            [XmlIgnore]
            public Cut.RensaFen.DatabaseLocation? dbLoc = null;

            /// <summary>
            /// Neither copied by copy nor compared by Equals.
            /// </summary>
            [XmlIgnore]
            public NORMETO_SSH_DB.ExternalDB? externalDb = null;

        #endregion For File Only

        #endregion Specializers

        #region Copies

        /// <summary>
        /// Set to true by copy. Because it is NonSerialized, binary deserialization leaves it
        /// false.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        public bool isCopy = false;
        /// <summary>
        /// Read by getBaseColumnNamesAndValues on Update to drop unchanged last-modified and xml
        /// values. copy does not set it, so while it is null every set value is written.
        /// NonSerialized, so it is null after binary deserialization.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        public HL7BaseEntity original = null;

        #endregion Copies
        #endregion Variables

        #region Properties

        /// <summary>
        /// Null reads as false. The setter always stores a non-null value, so once the property has
        /// been set, the field is never null again.
        /// </summary>
        [XmlIgnore]
        public bool Active
        {
            get
            {
                if (active.HasValue == false) return false;
                return active.Value;
            }
            set
            {
                active = value;
            }
        }

        /// <summary>
        /// Never returns null. Setting null stores null in the field, and the getter then shows it
        /// as an empty string.
        /// </summary>
        [XmlIgnore]
        public string Xml
        {
            get
            {
                if (xml == null) return string.Empty;
                return xml;
            }
            set
            {
                xml = value;
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Leaves every field at its declared default: nullable fields null, dataInvalid and isCopy
        /// false.
        /// </summary>
        public HL7BaseEntity()
        {
        }


        #endregion Constructors

        #region Methods
        #region Public

            #region General

        /// <summary>
        /// Returns the same text as print, including anything a derived type adds through print2.
        /// </summary>
        public override string ToString()
        {
            return print();
        }

        /// <summary>
        /// Builds one bracketed line of labelled values separated by ", ". An entity with
        /// tableIndex 4, id 12 and no garteLixId prints TableIndex: 4, ID: 12 and RalnedorId: NA.
        /// </summary>
        public string print()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("[");

            sb.Append("EntityType: ");
            if (entityType.HasValue)
                sb.Append(Cut.MeldeVo.GetEnumDescription(entityType.Value));
            else
                sb.Append("NA");

            sb.Append(", ");


            // The default depends on id. An entity with an id but no tableIndex prints 0, while
            // one with neither prints NA.
            sb.Append("TableIndex: ");
            if (id.HasValue)
            {
                if (tableIndex.HasValue)
                    sb.Append(tableIndex.Value);
                else
                    sb.Append("0");
            }
            else
            {
                if (tableIndex.HasValue)
                    sb.Append(tableIndex.Value);
                else
                    sb.Append("NA");
            }
            sb.Append(", ");

            sb.Append("ID: ");
            if (id.HasValue)
                sb.Append(id.Value);
            else
                sb.Append("NA");

            sb.Append(", ");

            sb.Append("RalnedorId: ");
            if (garteLixId.HasValue)
                sb.Append(garteLixId.Value);
            else
                sb.Append("NA");

            sb.Append(", ");

            // The boxed enum is appended through its ToString. That gives the member name, or the
            // number for a value that matches no member.
            sb.Append("HieType: ");
            if (hieType.HasValue)
                sb.Append((hieType.Value));
            else
                sb.Append("NA");

            sb.Append(", ");

            // No comma precedes print2 output. A null setMedRecComplete appends nothing after this
            // label, because StringBuilder appends nothing for a null object.
            sb.Append("setMedRecComplete: ");
            sb.Append(setMedRecComplete);

            // An override writes into the same builder just before the closing bracket. The base
            // adds nothing and writes no separator first.
            print2(sb);

            sb.Append("]");

            return sb.ToString();
        }


        /// <summary>
        /// The base does nothing, so a plain HL7BaseEntity prints only the fields above.
        /// </summary>
        protected virtual void print2(StringBuilder sb)
        {
        }

            #endregion General

            #region Copying

        /// <summary>
        /// Replaces the caller's reference with a new entity instead of filling the existing one. A
        /// null source gives a new default entity with isCopy still false.
        /// </summary>
        public static void copy(ref HL7BaseEntity dest, HL7BaseEntity source)
        {
            dest = new HL7BaseEntity(source);
        }

        #region Copy-Unique Methods

        /// <summary>
        /// A null source leaves every default in place and isCopy false. Otherwise copy fills the
        /// base fields and marks the entity as a copy.
        /// </summary>
        public HL7BaseEntity(HL7BaseEntity source)
            : this()
        {
            if (source == null) return;
            copy(source);
        }

        /// <summary>
        /// Assigns field by field, and strings are shared rather than duplicated. Every field that
        /// Equals compares is copied, so Equals(copy, source) is true right after. externalDb and
        /// original are not copied. A null source throws NullReferenceException at the first field.
        /// </summary>
        public void copy(HL7BaseEntity source)
        {
            id = source.id;
            localOrWebServerEntityId = source.localOrWebServerEntityId;
            localOrWebServerEntityTableIndex = source.localOrWebServerEntityTableIndex;
            garteLixId = source.garteLixId;
            patientAcctid = source.patientAcctid;
            providerEmpid = source.providerEmpid;
            creatingRalnedorEmpid = source.creatingRalnedorEmpid;
            creatingComputerName = source.creatingComputerName;
            createdDate = source.createdDate;
            lastModifiedRalnedorEmpid = source.lastModifiedRalnedorEmpid;
            lastModifiedComputerName = source.lastModifiedComputerName;
            lastModifiedDate = source.lastModifiedDate;
            name = source.name;
            modeType = source.modeType;
            entityType = source.entityType;
            active = source.active;
            serviceUniqueId = source.serviceUniqueId;
            ralnedorItemId = source.ralnedorItemId;
            ralnedorItemTableIndex = source.ralnedorItemTableIndex;
            complete = source.complete;
            uploadComplete = source.uploadComplete;
            hieType = source.hieType;
            setMedRecComplete = source.setMedRecComplete;
            serviceEntityId = source.serviceEntityId;
            serviceEntityTableIndex = source.serviceEntityTableIndex;
            patientEntityId = source.patientEntityId;
            patientEntityTableIndex = source.patientEntityTableIndex;
            itemEntityId = source.itemEntityId;
            itemEntityTableIndex = source.itemEntityTableIndex;
            actionEntityId = source.actionEntityId;
            actionEntityTableIndex = source.actionEntityTableIndex;
            ralnedorItemType = source.ralnedorItemType;
            ralnedorActionType = source.ralnedorActionType;
            dataTypeVersionNumber = source.dataTypeVersionNumber;
            dataInvalid = source.dataInvalid;
            xml = source.xml;
            data1Str = source.data1Str;
            data1Zipped = source.data1Zipped;
            data2Str = source.data2Str;
            tableIndex = source.tableIndex;
            dbLoc = source.dbLoc;
            // Set even when copy is called on an existing entity, not only through the copying
            // constructor.
            isCopy = true;
        }

        #endregion Copy-Unique Methods
            #endregion Copying

            #region Equals

            /// <summary>
            /// Null equals null, and null never equals an entity. Fields are then checked in
            /// declaration order, and the first difference returns false. Nullable values go
            /// through object.Equals, so null matches only null.
            /// </summary>
            public static bool Equals(HL7BaseEntity a, HL7BaseEntity b)
            {
                if (a == null)
                {
                    if (b != null) return false;
                    return true;
                }
                else if (b == null) return false;

                if (object.Equals(a.id, b.id) == false) return false;
                if (object.Equals(a.localOrWebServerEntityId, b.localOrWebServerEntityId) == false) return false;
                if (object.Equals(a.localOrWebServerEntityTableIndex, b.localOrWebServerEntityTableIndex) == false) return false;
                if (object.Equals(a.garteLixId, b.garteLixId) == false) return false;
                if (object.Equals(a.patientAcctid, b.patientAcctid) == false) return false;
                if (object.Equals(a.providerEmpid, b.providerEmpid) == false) return false;
                if (object.Equals(a.creatingRalnedorEmpid, b.creatingRalnedorEmpid) == false) return false;
                if (string.Equals(a.creatingComputerName, b.creatingComputerName) == false) return false;
                if (object.Equals(a.createdDate, b.createdDate) == false) return false;
                if (object.Equals(a.lastModifiedRalnedorEmpid, b.lastModifiedRalnedorEmpid) == false) return false;
                if (string.Equals(a.lastModifiedComputerName, b.lastModifiedComputerName) == false) return false;
                if (object.Equals(a.lastModifiedDate, b.lastModifiedDate) == false) return false;
                if (string.Equals(a.name, b.name) == false) return false;
                if (object.Equals(a.modeType, b.modeType) == false) return false;
                if (object.Equals(a.entityType, b.entityType) == false) return false;
                if (object.Equals(a.active, b.active) == false) return false;
                if (string.Equals(a.serviceUniqueId, b.serviceUniqueId) == false) return false;
                if (object.Equals(a.ralnedorItemId, b.ralnedorItemId) == false) return false;
                if (object.Equals(a.ralnedorItemTableIndex, b.ralnedorItemTableIndex) == false) return false;
                if (object.Equals(a.complete, b.complete) == false) return false;
                if (object.Equals(a.uploadComplete, b.uploadComplete) == false) return false;
                if (object.Equals(a.hieType, b.hieType) == false) return false;
                if (object.Equals(a.setMedRecComplete, b.setMedRecComplete) == false) return false;
                if (object.Equals(a.serviceEntityId, b.serviceEntityId) == false) return false;
                if (object.Equals(a.serviceEntityTableIndex, b.serviceEntityTableIndex) == false) return false;
                if (object.Equals(a.patientEntityId, b.patientEntityId) == false) return false;
                if (object.Equals(a.patientEntityTableIndex, b.patientEntityTableIndex) == false) return false;
                if (object.Equals(a.itemEntityId, b.itemEntityId) == false) return false;
                if (object.Equals(a.itemEntityTableIndex, b.itemEntityTableIndex) == false) return false;
                if (object.Equals(a.actionEntityId, b.actionEntityId) == false) return false;
                if (object.Equals(a.actionEntityTableIndex, b.actionEntityTableIndex) == false) return false;
                if (object.Equals(a.ralnedorItemType, b.ralnedorItemType) == false) return false;
                if (object.Equals(a.ralnedorActionType, b.ralnedorActionType) == false) return false;
                if (object.Equals(a.dataTypeVersionNumber, b.dataTypeVersionNumber) == false) return false;
                if (a.dataInvalid.Equals(b.dataInvalid) == false) return false;
                // Compares the raw field, so a null xml and an empty xml differ here even though
                // the Xml property shows both as empty.
                if (string.Equals(a.xml, b.xml) == false) return false;
                if (string.Equals(a.data1Str, b.data1Str) == false) return false;
                if (object.Equals(a.data1Zipped, b.data1Zipped) == false) return false;
                if (string.Equals(a.data2Str, b.data2Str) == false) return false;

                // tableIndex, dbLoc, externalDb, isCopy and original take no part in equality.
                return true;
            }



            #endregion Equals

            #region Sql

            /// <summary>
            /// Adds the base select columns: id, the three creation columns, the three
            /// last-modified columns, entity_type and xml, which is nine. Local adds gartelix_id
            /// and Web adds upload_complete, so both reach ten columns while any other location
            /// stays at nine. A collection with disableAutoColumn set is returned untouched, and a
            /// null collection is replaced by a new one.
            /// </summary>
            public static void getBaseSelectColumnColl(Cut.RensaFen.DatabaseLocation dbLoc, ref SqlColumnCollection colColl)
            {
                // When disableAutoColumn is set, the caller's own column list wins and nothing is
                // added.
                if (colColl != null && colColl.disableAutoColumn) return;

                if (colColl == null) colColl = new SqlColumnCollection();

                colColl.setColumn(new SqlColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.Id), (int)SqlTableFields.Id, SqlColumn.DataType.Int64));
                // gartelix_id is read only from the Local database.
                if (dbLoc.Equals(Cut.RensaFen.DatabaseLocation.Local))
                    colColl.setColumn(new SqlColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.GarteLixId), (int)SqlTableFields.GarteLixId, SqlColumn.DataType.Int32));
                colColl.setColumn(new SqlColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.CreatingRalnedorEmpid), (int)SqlTableFields.CreatingRalnedorEmpid, SqlColumn.DataType.Int32));
                colColl.setColumn(new SqlColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.CreatingComputerName), (int)SqlTableFields.CreatingComputerName, SqlColumn.DataType.String));
                colColl.setColumn(new SqlColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.CreatedDate), (int)SqlTableFields.CreatedDate, SqlColumn.DataType.DateTime));
                colColl.setColumn(new SqlColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.LastModifiedRalnedorEmpid), (int)SqlTableFields.LastModifiedRalnedorEmpid, SqlColumn.DataType.Int32));
                colColl.setColumn(new SqlColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.LastModifiedComputerName), (int)SqlTableFields.LastModifiedComputerName, SqlColumn.DataType.String));
                colColl.setColumn(new SqlColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.LastModifiedDate), (int)SqlTableFields.LastModifiedDate, SqlColumn.DataType.DateTime));
                colColl.setColumn(new SqlColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.EntityType), (int)SqlTableFields.EntityType, SqlColumn.DataType.Int32));
                colColl.setColumn(new SqlColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.Xml), (int)SqlTableFields.Xml, SqlColumn.DataType.String));
                // Only the Web database reads upload_complete. Local and other locations never
                // select it.
                if (dbLoc.Equals(Cut.RensaFen.DatabaseLocation.Web))
                    colColl.setColumn(new SqlColumn(Cut.MeldeVo.GetEnumDescription(SqlTableFields.UploadComplete), (int)SqlTableFields.UploadComplete, SqlColumn.DataType.Bool));
            }

            /// <summary>
            /// The base version supports no specific columns. If auto columns are enabled, it nulls
            /// the caller's collection and then throws NotSupportedException. The data flag is not
            /// read here.
            /// </summary>
            public virtual void getSelectColumnColl(Cut.RensaFen.DatabaseLocation dbLoc, ref SqlColumnCollection colColl, bool data)
            {
                if (colColl != null && colColl.disableAutoColumn) return;

                // Cleared before the throw, so a caller that catches the exception is left holding
                // null, not its own collection.
                colColl = null;
                throw new NotSupportedException();
            }

            /// <summary>
            /// Discards idNotIncluded for callers that do not need to know whether a Select was
            /// keyed by id.
            /// </summary>
            public bool getBaseColumnNamesAndValues(SqlHandler.SqlActionType sqlActionType, Cut.RensaFen.DatabaseLocation dbLoc, ref SqlQueryConditionCollection queryCondColl)
            {
                bool idNotIncluded = true;
                return getBaseColumnNamesAndValues(sqlActionType, dbLoc, ref queryCondColl, out idNotIncluded);
            }

            /// <summary>
            /// Builds the column-value entries for one action, all joined with And. A Select with a
            /// positive id gets only id. A Select without one, and every Insert, get entity_type
            /// (required), gartelix_id on Local and the creator fields. Insert and Update get the
            /// last-modified fields, xml and, on Web, upload_complete.
            /// </summary>
            public bool getBaseColumnNamesAndValues(SqlHandler.SqlActionType sqlActionType, Cut.RensaFen.DatabaseLocation dbLoc, ref SqlQueryConditionCollection queryCondColl, out bool idNotIncluded)
            {
                #region Initialize Variables
                // Starts true, so both the early return and the paths that add no id report that
                // no id was included.
                idNotIncluded = true;

                // A collection with disableAutoColumn set is left as given, and the call returns
                // true.
                if (queryCondColl != null && queryCondColl.disableAutoColumn) return true;

                // Ids of 0 or below count as absent. An id of 12 keys the Select, while an id of 0
                // falls through to the field conditions.
                bool tmpIdVal = id.HasValue && id.Value > 0;
                if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();

                #endregion Initialize Variables

                if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) && tmpIdVal)
                {
                    queryCondColl.setColumn(
                        new SqlQueryCondition(
                            Cut.MeldeVo.GetEnumDescription(SqlTableFields.Id), 
                            id.Value, 
                            (int)SqlTableFields.Id, 
                            SqlColumn.DataType.Int64,
                            SqlQueryCondition.ConjunctionOperator.And)
                    );

                    idNotIncluded = false;
                }

                // Reads as (Select with no id) or Insert, because && binds tighter than ||. An
                // Update never enters this block, and a Select keyed by id skips every field
                // condition below.
                if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded ||
                    sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
                {
                    // A missing entity type, or one that casts to 0, throws a plain Exception. So
                    // a Select without a positive id needs an entity type as well.
                    if (entityType.HasValue && (int)entityType.Value != 0)
                        queryCondColl.setColumn(
                            new SqlQueryCondition(
                                Cut.MeldeVo.GetEnumDescription(SqlTableFields.EntityType), 
                                (int)entityType.Value, 
                                (int)SqlTableFields.EntityType, 
                                SqlColumn.DataType.Int32,
                                SqlQueryCondition.ConjunctionOperator.And)
                        );
                    else
                        throw new Exception();

                    // gartelix_id is matched or written only against the Local database, and only
                    // when it is above 0.
                    if (dbLoc.Equals(Cut.RensaFen.DatabaseLocation.Local))
                    {
                        if (garteLixId.HasValue && garteLixId.Value > 0)
                            queryCondColl.setColumn(
                                new SqlQueryCondition(
                                    Cut.MeldeVo.GetEnumDescription(SqlTableFields.GarteLixId), 
                                    garteLixId.Value, 
                                    (int)SqlTableFields.GarteLixId, 
                                    SqlColumn.DataType.Int32,
                                    SqlQueryCondition.ConjunctionOperator.And)
                            );
                    }
                    

                    // Uses >= 0, so a creator id of 0 is included. gartelix_id, by contrast, must
                    // be above 0.
                    if (creatingRalnedorEmpid.HasValue && creatingRalnedorEmpid.Value >= 0)
                        queryCondColl.setColumn(
                            new SqlQueryCondition(
                                Cut.MeldeVo.GetEnumDescription(SqlTableFields.CreatingRalnedorEmpid), 
                                creatingRalnedorEmpid.Value, 
                                (int)SqlTableFields.CreatingRalnedorEmpid, 
                                SqlColumn.DataType.Int32,
                                SqlQueryCondition.ConjunctionOperator.And)
                        );
                    if (string.IsNullOrEmpty(creatingComputerName) == false) 
                            queryCondColl.setColumn(
                                new SqlQueryCondition(
                                    Cut.MeldeVo.GetEnumDescription(SqlTableFields.CreatingComputerName), 
                                    creatingComputerName, 
                                    (int)SqlTableFields.CreatingComputerName, 
                                    SqlColumn.DataType.String,
                                    SqlQueryCondition.ConjunctionOperator.And)
                            );
                    // Only the 1000-01-01 sentinel and null are skipped. Every other creation date
                    // is added.
                    if (createdDate.HasValue && createdDate.Value.Equals(new DateTime(1000, 1, 1)) == false)
                        queryCondColl.setColumn(
                            new SqlQueryCondition(
                                Cut.MeldeVo.GetEnumDescription(SqlTableFields.CreatedDate), 
                                createdDate.Value, 
                                (int)SqlTableFields.CreatedDate, 
                                SqlColumn.DataType.DateTime,
                                SqlQueryCondition.ConjunctionOperator.And)
                        );
                }

                // This is the only block an Update reaches. An Update therefore carries only
                // changed last-modified values, xml and, on Web, upload_complete.
                if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) ||
                    sqlActionType.Equals(SqlHandler.SqlActionType.Update))
                {
                    // On Update a last-modified value is written only when original is null or the
                    // value differs from original's; Insert writes it whenever it is set. Example:
                    // an update where lastModifiedRalnedorEmpid is 7 and original's is also 7 leaves
                    // the column out of the statement.
                    if (lastModifiedRalnedorEmpid.HasValue && lastModifiedRalnedorEmpid.Value >= 0 &&
                        (sqlActionType.Equals(SqlHandler.SqlActionType.Update) == false || original == null || object.Equals(lastModifiedRalnedorEmpid, original.lastModifiedRalnedorEmpid) == false))
                        queryCondColl.setColumn(
                            new SqlQueryCondition(
                                Cut.MeldeVo.GetEnumDescription(SqlTableFields.LastModifiedRalnedorEmpid), 
                                lastModifiedRalnedorEmpid.Value, 
                                (int)SqlTableFields.LastModifiedRalnedorEmpid, 
                                SqlColumn.DataType.Int32,
                                SqlQueryCondition.ConjunctionOperator.And)
                        );
                    // object.Equals on two strings is ordinal, so a change of letter case alone
                    // counts as a change and is written.
                    if (string.IsNullOrEmpty(lastModifiedComputerName) == false &&
                        (sqlActionType.Equals(SqlHandler.SqlActionType.Update) == false || original == null || object.Equals(lastModifiedComputerName, original.lastModifiedComputerName) == false))
                        queryCondColl.setColumn(
                            new SqlQueryCondition(
                                Cut.MeldeVo.GetEnumDescription(SqlTableFields.LastModifiedComputerName), 
                                lastModifiedComputerName, 
                                (int)SqlTableFields.LastModifiedComputerName, 
                                SqlColumn.DataType.String,
                                SqlQueryCondition.ConjunctionOperator.And)
                        );
                    // Both tests must pass: the value must not be the 1000-01-01 sentinel, and on
                    // Update it must differ from original's value.
                    if (lastModifiedDate.HasValue && lastModifiedDate.Value.Equals(new DateTime(1000, 1, 1)) == false &&
                        (sqlActionType.Equals(SqlHandler.SqlActionType.Update) == false || original == null || object.Equals(lastModifiedDate, original.lastModifiedDate) == false))
                        queryCondColl.setColumn(
                            new SqlQueryCondition(
                                Cut.MeldeVo.GetEnumDescription(SqlTableFields.LastModifiedDate), 
                                lastModifiedDate.Value, 
                                (int)SqlTableFields.LastModifiedDate, 
                                SqlColumn.DataType.DateTime,
                                SqlQueryCondition.ConjunctionOperator.And)
                        );

                    // Tests the raw field, so an empty string is written but null is left out. On
                    // Update an xml equal to original's is left out as well.
                    if (xml != null &&
                        (sqlActionType.Equals(SqlHandler.SqlActionType.Update) == false || original == null || object.Equals(xml, original.xml) == false))
                        queryCondColl.setColumn(
                            new SqlQueryCondition(
                                Cut.MeldeVo.GetEnumDescription(SqlTableFields.Xml), 
                                xml, 
                                (int)SqlTableFields.Xml, 
                                SqlColumn.DataType.String,
                                SqlQueryCondition.ConjunctionOperator.And)
                        );

                    // No null or change test applies. On Web every Insert and Update writes
                    // upload_complete, null included.
                    if (dbLoc.Equals(Cut.RensaFen.DatabaseLocation.Web))
                        queryCondColl.setColumn(
                            new SqlQueryCondition(
                                Cut.MeldeVo.GetEnumDescription(SqlTableFields.UploadComplete), 
                                uploadComplete, 
                                (int)SqlTableFields.UploadComplete, 
                                SqlColumn.DataType.Bool,
                                SqlQueryCondition.ConjunctionOperator.And)
                        );

                }
                // Every path that does not throw returns true. Failures show up only as
                // exceptions.
                return true;
            }

            /// <summary>
            /// The base version throws NotSupportedException for every input, including its flags.
            /// </summary>
            public virtual bool getSubColumnNamesAndValues(SqlHandler.SqlActionType sqlActionType, Cut.RensaFen.DatabaseLocation dbLoc, ref SqlQueryConditionCollection queryCondColl, bool idNotIncluded, bool data)
            {
                throw new NotSupportedException();
            }

            #endregion Sql

            #region Get from Results

        /// <summary>
        /// Turns each ready row into a new base entity. Returns false with a null list when the
        /// collection is null or not ready. Otherwise returns true with one entity per row in row
        /// order, or an empty list when there are no rows.
        /// </summary>
        public static bool getListFromRowValColl(RowValueCollection rowValColl, out List<HL7BaseEntity> entityList)
        {
            entityList = null;

            if (rowValColl == null || rowValColl.ready() == false) return false;

            entityList = new List<HL7BaseEntity>();

            foreach (RowValue rowVal in rowValColl.rowValueList)
            {
                // A row that is not ready throws a plain Exception for the whole call.
                if (rowVal.ready() == false) throw new Exception();

                HL7BaseEntity entity = new HL7BaseEntity();
                // The table index comes from the row itself, not from any column value.
                entity.tableIndex = rowVal.tableNumber;

                // Holds the raw data1 bytes for this row. It stays null when the column is absent,
                // NULL, not a byte array or empty.
                byte[] data1bin = null;

                for (int i = 0; i < rowVal.colValueList.Count; i++)
                {
                    SqlColumnValue colVal = rowVal.colValueList[i];

                    // Each column must carry a data type, an enum index and a non-empty name. Any
                    // one missing throws a plain Exception.
                    if (colVal.dataType.HasValue == false ||
                        colVal.enumInt.HasValue == false ||
                        string.IsNullOrEmpty(colVal.name) == true)
                        throw new Exception();

                    // The field is chosen by the enum index, not by the column name. An index that
                    // matches no case, such as 50, is dropped in the default branch.
                    SqlTableFields colEnum = (SqlTableFields)colVal.enumInt.Value;

                    switch (colEnum)
                    {
                        case SqlTableFields.Id:
                            // Unboxes directly, so the value must be a boxed long or null. A boxed
                            // int here throws InvalidCastException. The same holds for every long?
                            // column below.
                            entity.id = (long?)colVal.value;
                            break;
                        case SqlTableFields.LocalOrWebserverId:
                            entity.localOrWebServerEntityId = (long?)colVal.value;
                            break;
                        case SqlTableFields.LocalOrWebserverTableIndex:
                            entity.localOrWebServerEntityTableIndex = (long?)colVal.value;
                            break;
                        case SqlTableFields.GarteLixId:
                            // Unboxed as int?, so the value must be a boxed int or null. The same
                            // holds for the other int? columns.
                            entity.garteLixId = (int?)colVal.value;
                            break;
                        case SqlTableFields.PatientAcctid:
                            entity.patientAcctid = (int?)colVal.value;
                            break;
                        case SqlTableFields.ProviderEmpid:
                            entity.providerEmpid = (int?)colVal.value;
                            break;
                        case SqlTableFields.CreatingRalnedorEmpid:
                            entity.creatingRalnedorEmpid = (int?)colVal.value;
                            break;
                        case SqlTableFields.CreatingComputerName:
                            entity.creatingComputerName = (string)colVal.value;
                            break;
                        case SqlTableFields.CreatedDate:
                            entity.createdDate = (DateTime?)colVal.value;
                            break;
                        case SqlTableFields.LastModifiedRalnedorEmpid:
                            entity.lastModifiedRalnedorEmpid = (int?)colVal.value;
                            break;
                        case SqlTableFields.LastModifiedComputerName:
                            entity.lastModifiedComputerName = (string)colVal.value;
                            break;
                        case SqlTableFields.LastModifiedDate:
                            entity.lastModifiedDate = (DateTime?)colVal.value;
                            break;
                        case SqlTableFields.Name:
                            entity.name = (string)colVal.value;
                            break;
                        case SqlTableFields.TransmissionType:
                            // Null is tested first. A non-null value must be a boxed int, and any
                            // integer is accepted as the enum, whether or not it names a member.
                            entity.modeType = (colVal.value != null) ? (HIETransmissionMode?)(int?)colVal.value : null;
                            break;
                        case SqlTableFields.EntityType:
                            entity.entityType = (colVal.value != null) ? (EntityType?)(int?)colVal.value : null;
                            break;
                        case SqlTableFields.Active:
                            entity.active = (bool?)colVal.value;
                            break;
                        case SqlTableFields.ServiceUniqueId:
                            entity.serviceUniqueId = (string)colVal.value;
                            break;
                        case SqlTableFields.RalnedorItemId:
                            entity.ralnedorItemId = (int?)colVal.value;
                            break;
                        case SqlTableFields.RalnedorItemTableIndex:
                            entity.ralnedorItemTableIndex = (long?)colVal.value;
                            break;
                        case SqlTableFields.Complete:
                            entity.complete = (bool?)colVal.value;
                            break;
                        case SqlTableFields.UploadComplete:
                            entity.uploadComplete = (bool?)colVal.value;
                            break;
                        case SqlTableFields.HieType:
                            // Unlike the other enum columns, a value that is not a boxed int sets
                            // null here instead of throwing.
                            if (colVal.value != null && colVal.value is int?)
                                entity.hieType = (HIESystem.HIE?)(int?)colVal.value;
                            else entity.hieType = null;
                            break;
                        case SqlTableFields.SetMedRecComplete:
                            entity.setMedRecComplete = (bool?)colVal.value;
                            break;
                        case SqlTableFields.ServiceEntityId:
                            entity.serviceEntityId = (long?)colVal.value;
                            break;
                        case SqlTableFields.ServiceEntityTableIndex:
                            entity.serviceEntityTableIndex = (long?)colVal.value;
                            break;
                        case SqlTableFields.PatientEntityId:
                            entity.patientEntityId = (long?)colVal.value;
                            break;
                        case SqlTableFields.PatientEntityTableIndex:
                            entity.patientEntityTableIndex = (long?)colVal.value;
                            break;
                        case SqlTableFields.ItemEntityId:
                            entity.itemEntityId = (long?)colVal.value;
                            break;
                        case SqlTableFields.ItemEntityTableIndex:
                            entity.itemEntityTableIndex = (long?)colVal.value;
                            break;
                        case SqlTableFields.ActionEntityId:
                            entity.actionEntityId = (long?)colVal.value;
                            break;
                        case SqlTableFields.ActionEntityTableIndex:
                            entity.actionEntityTableIndex = (long?)colVal.value;
                            break;
                        case SqlTableFields.RalnedorItemType:
                            entity.ralnedorItemType = (int?)colVal.value;
                            break;
                        case SqlTableFields.RalnedorActionType:
                            entity.ralnedorActionType = (int?)colVal.value;
                            break;
                        case SqlTableFields.DataTypeVersionNumber:
                            entity.dataTypeVersionNumber = (int?)colVal.value;
                            break;
                        case SqlTableFields.DataInvalid:
                            // A non-nullable cast, so a NULL data_invalid value throws
                            // NullReferenceException when it is unboxed.
                            entity.dataInvalid = (bool)colVal.value;
                            break;
                        case SqlTableFields.Xml:
                            // Goes through the Xml setter, which stores the value as given, null
                            // included.
                            entity.Xml = (string)colVal.value;
                            break;
                        case SqlTableFields.Data1:
                            // Cleared here and set only after the loop. A NULL, non-byte or empty
                            // value leaves data1Str null.
                            entity.data1Str = null;
                            if (colVal.value != null && colVal.value is byte[]
                                && Cut.NORMETOArray.NotNullOrEmpty((byte[])colVal.value))
                                data1bin = (byte[])colVal.value;
                            break;
                        case SqlTableFields.Data1Zipped:
                            entity.data1Zipped = (bool?)colVal.value;
                            break;
                        case SqlTableFields.Data2:
                            // Decoded on the spot because no flag affects data2. A NULL, non-byte
                            // or empty value leaves it null.
                            entity.data2Str = null;
                            if (colVal.value != null && colVal.value is byte[]
                                && Cut.NORMETOArray.NotNullOrEmpty((byte[])colVal.value))
                                entity.data2Str = NORMETOAdmin.ByteArrayToStr((byte[])colVal.value);
                            break;
                        // Any enum index without a case here, including valid members not listed
                        // above, is ignored rather than treated as an error.
                        default:
                            break;
                    }
                }

                // Decoding waits until every column is read, so the result does not depend on
                // whether data1 or data1_zipped comes first in the row. A data1_zipped of true
                // sends the bytes to CNIGZip.UnZip. False or NULL sends them to
                // NORMETOAdmin.ByteArrayToStr.
                if (Cut.NORMETOArray.NotNullOrEmpty(data1bin))
                {
                    if (entity.data1Zipped.HasValue && entity.data1Zipped.Value)
                        entity.data1Str = CNIGZip.UnZip(data1bin);
                    else
                        entity.data1Str = NORMETOAdmin.ByteArrayToStr(data1bin);
                }

                // Added only after its data1 bytes are decoded, so each entity in the list is
                // complete.
                entityList.Add(entity);
            }

            // Returned true even when rowValueList held no rows and the list is empty.
            return true;
        }

            #endregion Get from Results
        #region CompareInterfaces

        /// <summary>
        /// One lazily created, shared comparer per factory method below. Each field stays null
        /// until the first call to its factory.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> TableIndexAndIdComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> TableIndexComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> IdComparer = null;

        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> LocalOrWebServerEntityIdComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> LocalOrWebServerEntityTableIndexComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> LocalOrWebServerEntityTableIndexAndIdComparer = null;

        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> GarteLixIdComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> HieTypeComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> ServiceEntityIdComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> ServiceEntityTableIndexComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> ServiceEntityTableIndexAndIdComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> PatientEntityIdComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> PatientEntityTableIndexComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> PatientEntityTableIndexAndIdComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> GarteLixIdAndServiceIdComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> GarteLixIdAndHieTypeComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> ServiceIdAndPatientIdComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> RalnedorActionTypeComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> ActionEntityIdComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> ActionEntityTableIndexComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> ActionEntityTableIndexAndIdComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> ServiceIdAndActionIdComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> RalnedorItemTypeComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> ItemEntityIdComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> ItemEntityTableIndexComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> ItemEntityTableIndexAndIdComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> RalnedorItemTypeAndHl7ItemIdAndRalnedorActionTypeComparer = null;

        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> RalnedorItemIdComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> RalnedorItemTableIndexComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> RalnedorItemTableIndexAndIdComparer = null;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> PatientEntityIdAndRalnedorItemIdAndRalnedorItemTypeComparer = null;

        [NonSerialized]
        [XmlIgnore]
        private static IComparer<HL7BaseEntity> LastModifiedDateComparer = null;

        /// <summary>
        /// Comparers of the classes below hold no fields and are exposed through Compare and, in
        /// most cases, a static CompareStatic that composite comparers chain. Single-key comparers
        /// treat null keys in one of two ways: id-style keys put null before every value, and
        /// table-index keys treat null as 0. None checks the entities themselves for null.
        /// </summary>
        public class ComparerClasses
        {
            public class CompareTableIndexAndId : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Compares table index first and id second, and the first non-zero result wins.
                /// </summary>
                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    int result = 0;
                    result = CompareTableIndex.CompareStatic(a, b);
                    if (result != 0) return result;
                    return CompareId.CompareStatic(a, b);
                }
            }
            public class CompareTableIndex : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Null counts as 0. With a.tableIndex null and b's equal to 5, the result is
                /// -(5.CompareTo(0)), which is negative, so a sorts first. With b's -3 the result
                /// is positive. With b's 0 or null the two tie.
                /// </summary>
                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    if (a.tableIndex.HasValue == false)
                    {
                        if (b.tableIndex.HasValue == false || b.tableIndex.Value.Equals(0)) return 0;
                        else return -b.tableIndex.Value.CompareTo(0);
                    }
                    else
                    {
                        // The mirror case: a.tableIndex 2 against a null gives 2.CompareTo(0),
                        // which is positive, so a sorts after.
                        if (b.tableIndex.HasValue == false) return a.tableIndex.Value.CompareTo(0);
                        else return a.tableIndex.Value.CompareTo(b.tableIndex.Value);
                    }
                }
            }
            public class CompareId : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Null ids sort before every id, negative ones included, and two nulls tie.
                /// </summary>
                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    if (a.id.HasValue == false)
                    {
                        if (b.id.HasValue == false) return 0;
                        else return -1;
                    }
                    else
                    {
                        if (b.id.HasValue == false) return 1;
                        else return a.id.Value.CompareTo(b.id.Value);
                    }
                }
            }

            public class CompareLocalOrWebServerEntityId : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Null sorts first, and two set values compare numerically.
                /// </summary>
                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    if (a.localOrWebServerEntityId.HasValue == false)
                    {
                        if (b.localOrWebServerEntityId.HasValue == false) return 0;
                        else return -1;
                    }
                    else
                    {
                        if (b.localOrWebServerEntityId.HasValue == false) return 1;
                        else return a.localOrWebServerEntityId.Value.CompareTo(b.localOrWebServerEntityId.Value);
                    }
                }
            }

            public class CompareLocalOrWebServerEntityTableIndex : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Null counts as 0, using the same rule as CompareTableIndex.
                /// </summary>
                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    if (a.localOrWebServerEntityTableIndex.HasValue == false)
                    {
                        if (b.localOrWebServerEntityTableIndex.HasValue == false || b.localOrWebServerEntityTableIndex.Value.Equals(0)) return 0;
                        else return -b.localOrWebServerEntityTableIndex.Value.CompareTo(0);
                    }
                    else
                    {
                        if (b.localOrWebServerEntityTableIndex.HasValue == false) return a.localOrWebServerEntityTableIndex.Value.CompareTo(0);
                        else return a.localOrWebServerEntityTableIndex.Value.CompareTo(b.localOrWebServerEntityTableIndex.Value);
                    }
                }
            }

            public class CompareLocalOrWebServerEntityTableIndexAndId : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Compares the table index before the id. A null index ties with 0 before the ids
                /// are compared.
                /// </summary>
                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    int result = 0;
                    result = CompareLocalOrWebServerEntityTableIndex.CompareStatic(a, b);
                    if (result != 0) return result;
                    return CompareLocalOrWebServerEntityId.CompareStatic(a, b);
                }
            }



            public class CompareGarteLixId : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// A null gartelix id sorts before every set value.
                /// </summary>
                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    if (a.garteLixId.HasValue == false)
                    {
                        if (b.garteLixId.HasValue == false) return 0;
                        else return -1;
                    }
                    else
                    {
                        if (b.garteLixId.HasValue == false) return 1;
                        else return a.garteLixId.Value.CompareTo(b.garteLixId.Value);
                    }
                }
            }
            public class CompareHieType : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Null sorts first. Two set values are cast to int and passed to
                /// Cut.NORMETOInt.CompareNormal().
                /// </summary>
                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    if (a.hieType.HasValue == false)
                    {
                        if (b.hieType.HasValue == false) return 0;
                        else return -1;
                    }
                    else
                    {
                        if (b.hieType.HasValue == false) return 1;
                        else return Cut.NORMETOInt.CompareNormal().Compare((int)a.hieType.Value, (int)b.hieType.Value);
                    }
                }
            }
            public class CompareServiceEntityId : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// A null service entity id sorts before every set value.
                /// </summary>
                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    if (a.serviceEntityId.HasValue == false)
                    {
                        if (b.serviceEntityId.HasValue == false) return 0;
                        else return -1;
                    }
                    else
                    {
                        if (b.serviceEntityId.HasValue == false) return 1;
                        else return a.serviceEntityId.Value.CompareTo(b.serviceEntityId.Value);
                    }
                }
            }
            public class CompareServiceEntityTableIndex : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// A null service entity table index counts as 0.
                /// </summary>
                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    if (a.serviceEntityTableIndex.HasValue == false)
                    {
                        if (b.serviceEntityTableIndex.HasValue == false || b.serviceEntityTableIndex.Value.Equals(0)) return 0;
                        else return -b.serviceEntityTableIndex.Value.CompareTo(0);
                    }
                    else
                    {
                        if (b.serviceEntityTableIndex.HasValue == false) return a.serviceEntityTableIndex.Value.CompareTo(0);
                        else return a.serviceEntityTableIndex.Value.CompareTo(b.serviceEntityTableIndex.Value);
                    }
                }
            }
            public class CompareServiceEntityTableIndexAndId : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Compares the service entity table index first and the service entity id second.
                /// </summary>
                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    int result = 0;
                    result = CompareServiceEntityTableIndex.CompareStatic(a, b);
                    if (result != 0) return result;
                    return CompareServiceEntityId.CompareStatic(a, b);
                }
            }
            public class ComparePatientEntityId : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// A null patient entity id sorts before every set value.
                /// </summary>
                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    if (a.patientEntityId.HasValue == false)
                    {
                        if (b.patientEntityId.HasValue == false) return 0;
                        else return -1;
                    }
                    else
                    {
                        if (b.patientEntityId.HasValue == false) return 1;
                        else return a.patientEntityId.Value.CompareTo(b.patientEntityId.Value);
                    }
                }
            }
            public class ComparePatientEntityTableIndex : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// A null patient entity table index counts as 0.
                /// </summary>
                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    if (a.patientEntityTableIndex.HasValue == false)
                    {
                        if (b.patientEntityTableIndex.HasValue == false || b.patientEntityTableIndex.Value.Equals(0)) return 0;
                        else return -b.patientEntityTableIndex.Value.CompareTo(0);
                    }
                    else
                    {
                        if (b.patientEntityTableIndex.HasValue == false) return a.patientEntityTableIndex.Value.CompareTo(0);
                        else return a.patientEntityTableIndex.Value.CompareTo(b.patientEntityTableIndex.Value);
                    }
                }
            }
            public class ComparePatientEntityTableIndexAndId : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Compares the patient entity table index first and the patient entity id second.
                /// </summary>
                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    int result = 0;
                    result = ComparePatientEntityTableIndex.CompareStatic(a, b);
                    if (result != 0) return result;
                    return ComparePatientEntityId.CompareStatic(a, b);
                }
            }

            /// <summary>
            /// The first key is garteLixId, with nulls first.
            /// </summary>
            public class CompareGarteLixIdAndServiceId : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    int result = 0;
                    result = CompareGarteLixId.CompareStatic(a, b);
                    if (result != 0) return result;
                    // After GarteLix id, ties are broken on the service entity table index and
                    // then the service entity id, not on the record's own id.
                    return CompareServiceEntityTableIndexAndId.CompareStatic(a, b);
                }
            }

            /// <summary>
            /// Entities with equal gartelix ids are then ordered by hie type, with null hie types
            /// first.
            /// </summary>
            public class CompareGarteLixIdAndHieType : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    int result = 0;
                    result = CompareGarteLixId.CompareStatic(a, b);
                    if (result != 0) return result;
                    return CompareHieType.CompareStatic(a, b);
                }
            }

            public class CompareServiceIdAndPatientId : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Uses four keys in turn: service table index, service id, patient table index and
                /// patient id.
                /// </summary>
                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    int result = 0;
                    result = CompareServiceEntityTableIndexAndId.CompareStatic(a, b);
                    if (result != 0) return result;
                    return ComparePatientEntityTableIndexAndId.CompareStatic(a, b);
                }
            }
            public class CompareRalnedorActionType : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// A null action type sorts before every set value.
                /// </summary>
                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    if (a.ralnedorActionType.HasValue == false)
                    {
                        if (b.ralnedorActionType.HasValue == false) return 0;
                        else return -1;
                    }
                    else
                    {
                        if (b.ralnedorActionType.HasValue == false) return 1;
                        else return a.ralnedorActionType.Value.CompareTo(b.ralnedorActionType.Value);
                    }
                }
            }
            public class CompareActionEntityId : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// A null action entity id sorts before every set value.
                /// </summary>
                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    if (a.actionEntityId.HasValue == false)
                    {
                        if (b.actionEntityId.HasValue == false) return 0;
                        else return -1;
                    }
                    else
                    {
                        if (b.actionEntityId.HasValue == false) return 1;
                        else return a.actionEntityId.Value.CompareTo(b.actionEntityId.Value);
                    }
                }
            }
            public class CompareActionEntityTableIndex : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// A null action entity table index counts as 0.
                /// </summary>
                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    if (a.actionEntityTableIndex.HasValue == false)
                    {
                        if (b.actionEntityTableIndex.HasValue == false || b.actionEntityTableIndex.Value.Equals(0)) return 0;
                        else return -b.actionEntityTableIndex.Value.CompareTo(0);
                    }
                    else
                    {
                        if (b.actionEntityTableIndex.HasValue == false) return a.actionEntityTableIndex.Value.CompareTo(0);
                        else return a.actionEntityTableIndex.Value.CompareTo(b.actionEntityTableIndex.Value);
                    }
                }
            }
            public class CompareActionEntityTableIndexAndId : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Compares the action entity table index first and the action entity id second.
                /// </summary>
                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    int result = 0;
                    result = CompareActionEntityTableIndex.CompareStatic(a, b);
                    if (result != 0) return result;
                    return CompareActionEntityId.CompareStatic(a, b);
                }
            }
            /// <summary>
            /// Has no CompareStatic, so other comparers cannot chain it. It orders by service table
            /// index and id, then by action table index and id.
            /// </summary>
            public class CompareServiceIdAndActionId : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    int result = 0;
                    result = CompareServiceEntityTableIndexAndId.CompareStatic(a, b);
                    if (result != 0) return result;
                    return CompareActionEntityTableIndexAndId.CompareStatic(a, b);
                }
            }
            public class CompareRalnedorItemType : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// A null item type sorts before every set value.
                /// </summary>
                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    if (a.ralnedorItemType.HasValue == false)
                    {
                        if (b.ralnedorItemType.HasValue == false) return 0;
                        else return -1;
                    }
                    else
                    {
                        if (b.ralnedorItemType.HasValue == false) return 1;
                        else return a.ralnedorItemType.Value.CompareTo(b.ralnedorItemType.Value);
                    }
                }
            }
            public class CompareItemEntityId : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// A null item entity id sorts before every set value.
                /// </summary>
                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    if (a.itemEntityId.HasValue == false)
                    {
                        if (b.itemEntityId.HasValue == false) return 0;
                        else return -1;
                    }
                    else
                    {
                        if (b.itemEntityId.HasValue == false) return 1;
                        else return a.itemEntityId.Value.CompareTo(b.itemEntityId.Value);
                    }
                }
            }
            public class CompareItemEntityTableIndex : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// A null item entity table index counts as 0.
                /// </summary>
                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    if (a.itemEntityTableIndex.HasValue == false)
                    {
                        if (b.itemEntityTableIndex.HasValue == false || b.itemEntityTableIndex.Value.Equals(0)) return 0;
                        else return -b.itemEntityTableIndex.Value.CompareTo(0);
                    }
                    else
                    {
                        if (b.itemEntityTableIndex.HasValue == false) return a.itemEntityTableIndex.Value.CompareTo(0);
                        else return a.itemEntityTableIndex.Value.CompareTo(b.itemEntityTableIndex.Value);
                    }
                }
            }
            public class CompareItemEntityTableIndexAndId : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Compares the item entity table index first and the item entity id second.
                /// </summary>
                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    int result = 0;
                    result = CompareItemEntityTableIndex.CompareStatic(a, b);
                    if (result != 0) return result;
                    return CompareItemEntityId.CompareStatic(a, b);
                }
            }
            /// <summary>
            /// No CompareStatic. The keys are ralnedorItemType, then the item entity's table index and
            /// id, then ralnedorActionType.
            /// </summary>
            public class CompareRalnedorItemTypeAndHl7ItemIdAndRalnedorActionType : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    int result = 0;
                    result = CompareRalnedorItemType.CompareStatic(a, b);
                    if (result != 0) return result;
                    result = CompareItemEntityTableIndexAndId.CompareStatic(a, b);
                    if (result != 0) return result;
                    return CompareRalnedorActionType.CompareStatic(a, b);
                }
            }

            public class CompareRalnedorItemId : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// A null ralnedor item id sorts before every set value.
                /// </summary>
                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    if (a.ralnedorItemId.HasValue == false)
                    {
                        if (b.ralnedorItemId.HasValue == false) return 0;
                        else return -1;
                    }
                    else
                    {
                        if (b.ralnedorItemId.HasValue == false) return 1;
                        else return a.ralnedorItemId.Value.CompareTo(b.ralnedorItemId.Value);
                    }
                }
            }
            public class CompareRalnedorItemTableIndex : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// A null ralnedor item table index counts as 0.
                /// </summary>
                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    if (a.ralnedorItemTableIndex.HasValue == false)
                    {
                        if (b.ralnedorItemTableIndex.HasValue == false || b.ralnedorItemTableIndex.Value.Equals(0)) return 0;
                        else return -b.ralnedorItemTableIndex.Value.CompareTo(0);
                    }
                    else
                    {
                        if (b.ralnedorItemTableIndex.HasValue == false) return a.ralnedorItemTableIndex.Value.CompareTo(0);
                        else return a.ralnedorItemTableIndex.Value.CompareTo(b.ralnedorItemTableIndex.Value);
                    }
                }
            }
            public class CompareRalnedorItemTableIndexAndId : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Compares the ralnedor item table index first and the ralnedor item id second.
                /// </summary>
                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    int result = 0;
                    result = CompareRalnedorItemTableIndex.CompareStatic(a, b);
                    if (result != 0) return result;
                    return CompareRalnedorItemId.CompareStatic(a, b);
                }
            }
            public class ComparePatientEntityIdAndRalnedorItemIdAndRalnedorItemType : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    int result = 0;
                    result = ComparePatientEntityTableIndexAndId.CompareStatic(a, b);
                    if (result != 0) return result;
                    result = CompareRalnedorItemTableIndexAndId.CompareStatic(a, b);
                    if (result != 0) return result;
                    // The last key goes through the shared cached ralnedorItemType comparer. The
                    // earlier keys are patient table index and id, then ralnedor item table index and
                    // ralnedor item id.
                    return HL7BaseEntity.CompareRalnedorItemType().Compare(a, b);
                }
            }
            public class CompareLastModifiedDate : IComparer<HL7BaseEntity>
            {
                public int Compare(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return CompareStatic(a, b);
                }
                /// <summary>
                /// Passes both nullable dates to DateTimeHelpers.CompareDateTimeNullable(), so how
                /// null dates are ordered is decided there.
                /// </summary>
                public static int CompareStatic(HL7BaseEntity a, HL7BaseEntity b)
                {
                    return DateTimeHelpers.CompareDateTimeNullable().Compare(a.lastModifiedDate, b.lastModifiedDate);
                }
            }
        }



        /// <summary>
        /// Each factory creates its instance on first call without a lock. The comparer classes
        /// hold no fields, so if two threads both create one, either instance orders the same way.
        /// </summary>
        public static IComparer<HL7BaseEntity> CompareTableIndexAndId()
        {
            if (TableIndexAndIdComparer == null) TableIndexAndIdComparer = new ComparerClasses.CompareTableIndexAndId();
            return TableIndexAndIdComparer;
        }
        public static IComparer<HL7BaseEntity> CompareTableIndex()
        {
            if (TableIndexComparer == null) TableIndexComparer = new ComparerClasses.CompareTableIndex();
            return TableIndexComparer;
        }
        public static IComparer<HL7BaseEntity> CompareId()
        {
            if (IdComparer == null) IdComparer = new ComparerClasses.CompareId();
            return IdComparer;
        }
        public static IComparer<HL7BaseEntity> CompareLocalOrWebServerEntityId()
        {
            if (LocalOrWebServerEntityIdComparer == null) LocalOrWebServerEntityIdComparer = new ComparerClasses.CompareLocalOrWebServerEntityId();
            return LocalOrWebServerEntityIdComparer;
        }
        public static IComparer<HL7BaseEntity> CompareLocalOrWebServerEntityTableIndex()
        {
            if (LocalOrWebServerEntityTableIndexComparer == null) LocalOrWebServerEntityTableIndexComparer = new ComparerClasses.CompareLocalOrWebServerEntityTableIndex();
            return LocalOrWebServerEntityTableIndexComparer;
        }
        public static IComparer<HL7BaseEntity> CompareLocalOrWebServerEntityTableIndexAndId()
        {
            if (LocalOrWebServerEntityTableIndexAndIdComparer == null) LocalOrWebServerEntityTableIndexAndIdComparer = new ComparerClasses.CompareLocalOrWebServerEntityTableIndexAndId();
            return LocalOrWebServerEntityTableIndexAndIdComparer;
        }
        public static IComparer<HL7BaseEntity> CompareGarteLixId()
        {
            if (GarteLixIdComparer == null) GarteLixIdComparer = new ComparerClasses.CompareGarteLixId();
            return GarteLixIdComparer;
        }
        public static IComparer<HL7BaseEntity> CompareHieType()
        {
            if (HieTypeComparer == null) HieTypeComparer = new ComparerClasses.CompareHieType();
            return HieTypeComparer;
        }
        public static IComparer<HL7BaseEntity> CompareServiceEntityId()
        {
            if (ServiceEntityIdComparer == null) ServiceEntityIdComparer = new ComparerClasses.CompareServiceEntityId();
            return ServiceEntityIdComparer;
        }
        public static IComparer<HL7BaseEntity> CompareServiceEntityTableIndex()
        {
            if (ServiceEntityTableIndexComparer == null) ServiceEntityTableIndexComparer = new ComparerClasses.CompareServiceEntityTableIndex();
            return ServiceEntityTableIndexComparer;
        }
        public static IComparer<HL7BaseEntity> CompareServiceEntityTableIndexAndId()
        {
            if (ServiceEntityTableIndexAndIdComparer == null) ServiceEntityTableIndexAndIdComparer = new ComparerClasses.CompareServiceEntityTableIndexAndId();
            return ServiceEntityTableIndexAndIdComparer;
        }
        public static IComparer<HL7BaseEntity> ComparePatientEntityId()
        {
            if (PatientEntityIdComparer == null) PatientEntityIdComparer = new ComparerClasses.ComparePatientEntityId();
            return PatientEntityIdComparer;
        }
        public static IComparer<HL7BaseEntity> ComparePatientEntityTableIndex()
        {
            if (PatientEntityTableIndexComparer == null) PatientEntityTableIndexComparer = new ComparerClasses.ComparePatientEntityTableIndex();
            return PatientEntityTableIndexComparer;
        }
        public static IComparer<HL7BaseEntity> ComparePatientEntityTableIndexAndId()
        {
            if (PatientEntityTableIndexAndIdComparer == null) PatientEntityTableIndexAndIdComparer = new ComparerClasses.ComparePatientEntityTableIndexAndId();
            return PatientEntityTableIndexAndIdComparer;
        }
        public static IComparer<HL7BaseEntity> CompareGarteLixIdAndServiceId()
        {
            if (GarteLixIdAndServiceIdComparer == null) GarteLixIdAndServiceIdComparer = new ComparerClasses.CompareGarteLixIdAndServiceId();
            return GarteLixIdAndServiceIdComparer;
        }
        public static IComparer<HL7BaseEntity> CompareGarteLixIdAndHieType()
        {
            if (GarteLixIdAndHieTypeComparer == null) GarteLixIdAndHieTypeComparer = new ComparerClasses.CompareGarteLixIdAndHieType();
            return GarteLixIdAndHieTypeComparer;
        }
        public static IComparer<HL7BaseEntity> CompareServiceIdAndPatientId()
        {
            if (ServiceIdAndPatientIdComparer == null) ServiceIdAndPatientIdComparer = new ComparerClasses.CompareServiceIdAndPatientId();
            return ServiceIdAndPatientIdComparer;
        }
        public static IComparer<HL7BaseEntity> CompareRalnedorActionType()
        {
            if (RalnedorActionTypeComparer == null) RalnedorActionTypeComparer = new ComparerClasses.CompareRalnedorActionType();
            return RalnedorActionTypeComparer;
        }
        public static IComparer<HL7BaseEntity> CompareActionEntityId()
        {
            if (ActionEntityIdComparer == null) ActionEntityIdComparer = new ComparerClasses.CompareActionEntityId();
            return ActionEntityIdComparer;
        }
        public static IComparer<HL7BaseEntity> CompareActionEntityTableIndex()
        {
            if (ActionEntityTableIndexComparer == null) ActionEntityTableIndexComparer = new ComparerClasses.CompareActionEntityTableIndex();
            return ActionEntityTableIndexComparer;
        }
        public static IComparer<HL7BaseEntity> CompareActionEntityTableIndexAndId()
        {
            if (ActionEntityTableIndexAndIdComparer == null) ActionEntityTableIndexAndIdComparer = new ComparerClasses.CompareActionEntityTableIndexAndId();
            return ActionEntityTableIndexAndIdComparer;
        }
        public static IComparer<HL7BaseEntity> CompareServiceIdAndActionId()
        {
            if (ServiceIdAndActionIdComparer == null) ServiceIdAndActionIdComparer = new ComparerClasses.CompareServiceIdAndActionId();
            return ServiceIdAndActionIdComparer;
        }
        public static IComparer<HL7BaseEntity> CompareRalnedorItemType()
        {
            if (RalnedorItemTypeComparer == null) RalnedorItemTypeComparer = new ComparerClasses.CompareRalnedorItemType();
            return RalnedorItemTypeComparer;
        }
        public static IComparer<HL7BaseEntity> CompareItemEntityId()
        {
            if (ItemEntityIdComparer == null) ItemEntityIdComparer = new ComparerClasses.CompareItemEntityId();
            return ItemEntityIdComparer;
        }
        public static IComparer<HL7BaseEntity> CompareItemEntityTableIndex()
        {
            if (ItemEntityTableIndexComparer == null) ItemEntityTableIndexComparer = new ComparerClasses.CompareItemEntityTableIndex();
            return ItemEntityTableIndexComparer;
        }
        public static IComparer<HL7BaseEntity> CompareItemEntityTableIndexAndId()
        {
            if (ItemEntityTableIndexAndIdComparer == null) ItemEntityTableIndexAndIdComparer = new ComparerClasses.CompareItemEntityTableIndexAndId();
            return ItemEntityTableIndexAndIdComparer;
        }
        public static IComparer<HL7BaseEntity> CompareRalnedorItemTypeAndHl7ItemIdAndRalnedorActionType()
        {
            if (RalnedorItemTypeAndHl7ItemIdAndRalnedorActionTypeComparer == null) RalnedorItemTypeAndHl7ItemIdAndRalnedorActionTypeComparer = new ComparerClasses.CompareRalnedorItemTypeAndHl7ItemIdAndRalnedorActionType();
            return RalnedorItemTypeAndHl7ItemIdAndRalnedorActionTypeComparer;
        }
        public static IComparer<HL7BaseEntity> CompareRalnedorItemId()
        {
            if (RalnedorItemIdComparer == null) RalnedorItemIdComparer = new ComparerClasses.CompareRalnedorItemId();
            return RalnedorItemIdComparer;
        }
        /// <summary>
        /// Returns the CompareRalnedorItemTableIndex instance, which treats a null
        /// ralnedorItemTableIndex as 0.
        /// </summary>
        public static IComparer<HL7BaseEntity> CompareRalnedorTableIndex()
        {
            if (RalnedorItemTableIndexComparer == null) RalnedorItemTableIndexComparer = new ComparerClasses.CompareRalnedorItemTableIndex();
            return RalnedorItemTableIndexComparer;
        }
        /// <summary>
        /// Orders by ralnedor item table index, then ralnedor item id.
        /// </summary>
        public static IComparer<HL7BaseEntity> CompareRalnedorTableIndexAndId()
        {
            if (RalnedorItemTableIndexAndIdComparer == null) RalnedorItemTableIndexAndIdComparer = new ComparerClasses.CompareRalnedorItemTableIndexAndId();
            return RalnedorItemTableIndexAndIdComparer;
        }
        public static IComparer<HL7BaseEntity> ComparePatientEntityIdAndRalnedorItemIdAndRalnedorItemType()
        {
            if (PatientEntityIdAndRalnedorItemIdAndRalnedorItemTypeComparer == null) PatientEntityIdAndRalnedorItemIdAndRalnedorItemTypeComparer = new ComparerClasses.ComparePatientEntityIdAndRalnedorItemIdAndRalnedorItemType();
            return PatientEntityIdAndRalnedorItemIdAndRalnedorItemTypeComparer;
        }

        public static IComparer<HL7BaseEntity> CompareLastModifiedDate()
        {
            if (LastModifiedDateComparer == null) LastModifiedDateComparer = new ComparerClasses.CompareLastModifiedDate();
            return LastModifiedDateComparer;
        }
        #endregion CompareInterfaces

        #endregion Public
        #endregion Methods
    }

    
}
