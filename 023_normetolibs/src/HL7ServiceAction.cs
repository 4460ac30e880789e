/*
 * Maps a service/action record to database columns and query conditions on top of HL7BaseEntity.
 * The constructors fill the service, action and item keys, and the copy constructor can also store
 * a snapshot of the same data in the inherited original field. getSelectColumnColl lists the
 * columns to read. getSubColumnNamesAndValues builds the conditions or values for select, insert
 * and update. On an update, it compares each field with that snapshot and writes only the fields
 * that changed. print2 adds this type's fields to the text built by the base class.
 */
using normeto.opti.utilities;
using System;
using System.Text;
using System.Xml.Serialization;

namespace normeto.libs
{
    [Serializable]
    public class HL7ServiceAction : HL7BaseEntity
    {
        /// <summary>
        /// Returns the inherited snapshot only when it is an HL7ServiceAction, and null otherwise.
        /// A null result makes every update check below treat all set fields as changed, so they
        /// are all written.
        /// </summary>
        [XmlIgnore]
        private HL7ServiceAction Original
        {
            get
            {
                if (original != null && original is HL7ServiceAction)
                    return original as HL7ServiceAction;
                return null;
            }
        }
        /// <summary>
        /// Neither this flag nor failedMessageGeneration is read or written by the column methods
        /// here. print2 only reports them.
        /// </summary>
        public bool shouldInsertOrUpdate;
        public bool failedMessageGeneration;

        /// <summary>
        /// Kept out of both binary and XML serialization, so the submission object never travels
        /// with a serialized entity.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        public hl7_submission submission;

        /// <summary>
        /// Every other constructor chains here, directly or through the key constructor, so each
        /// instance gets the ServiceAction entity type.
        /// </summary>
        public HL7ServiceAction() { entityType = EntityType.ServiceAction; }

        /// <summary>
        /// Sets only the identifying keys. The item id is an int? while its table index and the
        /// other keys are long?.
        /// </summary>
        public HL7ServiceAction(long? serviceEntityTableIndex, long? serviceEntityId, long? actionEntityTableIndex, long? actionEntityId, long? ralnedorItemTableIndex, int? ralnedorItemId) : this()
        {
            this.serviceEntityTableIndex = serviceEntityTableIndex;
            this.serviceEntityId = serviceEntityId;
            this.actionEntityTableIndex = actionEntityTableIndex;
            this.actionEntityId = actionEntityId;
            this.ralnedorItemTableIndex = ralnedorItemTableIndex; this.ralnedorItemId = ralnedorItemId;
        }

        /// <summary>
        /// Builds on the key constructor, then adds the row's own table index and id and the
        /// complete flag.
        /// </summary>
        public HL7ServiceAction(long? tableIndex, long? id, long? serviceEntityTableIndex, long? serviceEntityId, long? actionEntityTableIndex, long? actionEntityId, long? ralnedorItemTableIndex, int? ralnedorItemId, bool complete) : this(serviceEntityTableIndex, serviceEntityId, actionEntityTableIndex, actionEntityId, ralnedorItemTableIndex, ralnedorItemId)
        {
            this.tableIndex = tableIndex;
            this.id = id;
            this.complete = complete;
        }

        /// <summary>
        /// With copyToOriginal, a second instance is built from the same entity as the snapshot
        /// that update comparisons use. The nested call leaves copyToOriginal at false, so it does
        /// not build a snapshot of its own.
        /// </summary>
        public HL7ServiceAction(HL7BaseEntity entity, bool copyToOriginal = false) : base(entity) { if (copyToOriginal && entity != null) this.original = new HL7ServiceAction(entity); }

        /// <summary>
        /// Each nullable field prints its value or "NA". For example, a null patientAcctid with
        /// complete set to true gives ", PatientAcctid: NA, complete: True". The two plain bool
        /// flags are printed directly.
        /// </summary>
        protected override void print2(StringBuilder sb)
        {
            sb.Append(", ");
            sb.Append("PatientAcctid: "); if (patientAcctid.HasValue) sb.Append(patientAcctid.Value); else sb.Append("NA");
            sb.Append(", ");
            sb.Append("complete: "); if (complete.HasValue) sb.Append(complete.Value); else sb.Append("NA");
            sb.Append(", ");
            sb.Append("upload_complete: "); if (uploadComplete.HasValue) sb.Append(uploadComplete.Value); else sb.Append("NA");
            sb.Append(", ");
            sb.Append("shouldInsertOrUpdate: ");
            sb.Append(shouldInsertOrUpdate);
            sb.Append(", ");
            sb.Append("failedMessageGeneration: ");
            sb.Append(failedMessageGeneration);
        }

        /// <summary>
        /// dest is passed by ref, so when the caller passes null, the new instance created here
        /// replaces the caller's variable before the base copy fills it.
        /// </summary>
        public static void copy(ref HL7ServiceAction dest, HL7ServiceAction source)
        {
            if (dest == null)
                dest = new HL7ServiceAction();

            dest.copy((HL7BaseEntity)source);
        }

        /// <summary>
        /// When the caller has set disableAutoColumn, its collection is left exactly as given.
        /// Otherwise a null collection is created and handed back through ref. Each column is
        /// paired with the same number that getSubColumnNamesAndValues uses for that field, for
        /// example 4 for PatientAcctid.
        /// </summary>
        public sealed override void getSelectColumnColl(RensaFen.DatabaseLocation dbLoc, ref SqlColumnCollection colColl, bool data)
        {
            if (colColl != null && colColl.disableAutoColumn)
                return;

            if (colColl == null)
                colColl = new SqlColumnCollection();

            colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.PatientAcctid), 4, SqlColumn.DataType.Int32));
            colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.ProviderEmpid), 5, SqlColumn.DataType.Int32));
            colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.HieType), 21, SqlColumn.DataType.Int32));
            colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.RalnedorActionType), 32, SqlColumn.DataType.Int32));
            colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.ServiceEntityId), 23, SqlColumn.DataType.Int64));
            colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.ServiceEntityTableIndex), 24, SqlColumn.DataType.Int64));
            colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.ActionEntityId), 29, SqlColumn.DataType.Int64));
            colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.ActionEntityTableIndex), 30, SqlColumn.DataType.Int64));
            colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.RalnedorItemId), 17, SqlColumn.DataType.Int32));
            colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.RalnedorItemTableIndex), 18, SqlColumn.DataType.Int64));
            colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.Complete), 19, SqlColumn.DataType.Bool));
            colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.DataTypeVersionNumber), 33, SqlColumn.DataType.Int32));
            colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.DataInvalid), 34, SqlColumn.DataType.Bool));

            // SetMedRecComplete is read only from the Local database location.
            if (dbLoc.Equals(RensaFen.DatabaseLocation.Local))
                colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.SetMedRecComplete), 22, SqlColumn.DataType.Bool));

            // The payload columns are added only on request, so plain row lookups skip the blob.
            if (data)
            {
                colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.Data1Zipped), 38, SqlColumn.DataType.Bool));
                colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.Data1), 36, SqlColumn.DataType.LongBlob));
            }
        }

        /// <summary>
        /// Returns true on every path, including the early exit. The first block runs for Insert,
        /// Update, and Select without an id. The second block runs only for Insert and Update. Each
        /// field uses the same test: include it when it is set and, on an Update with a snapshot,
        /// only when it differs. For example, on an Update where Original.patientAcctid is 7, a
        /// patientAcctid of 7 is skipped and 8 is written.
        /// </summary>
        public sealed override bool getSubColumnNamesAndValues(SqlHandler.SqlActionType sqlActionType, RensaFen.DatabaseLocation dbLoc, ref SqlQueryConditionCollection queryCondColl, bool idNotIncluded, bool data)
        {
            if (queryCondColl != null && queryCondColl.disableAutoColumn)
                return true;

            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            // A Select reaches these field conditions only when idNotIncluded is true, so the row
            // is searched by its contents and not by id.
            if ((sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                // The short-circuit matters here: when there is no snapshot, the left side is
                // already true, so Original is never read on the right side.
                if (patientAcctid != null && (!(sqlActionType.Equals(SqlHandler.SqlActionType.Update) && Original != null) || !patientAcctid.Equals(Original.patientAcctid)))
                    queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.PatientAcctid), patientAcctid, 4, SqlColumn.DataType.Int32, SqlQueryCondition.ConjunctionOperator.And));

                if (providerEmpid != null && (!(sqlActionType.Equals(SqlHandler.SqlActionType.Update) && Original != null) || !providerEmpid.Equals(Original.providerEmpid)))
                    queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.ProviderEmpid), providerEmpid, 5, SqlColumn.DataType.Int32, SqlQueryCondition.ConjunctionOperator.And));

                // hieType is cast to int so it matches the Int32 column type.
                if (hieType != null && (!(sqlActionType.Equals(SqlHandler.SqlActionType.Update) && Original != null) || !hieType.Equals(Original.hieType)))
                    queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.HieType), (int)hieType, 21, SqlColumn.DataType.Int32, SqlQueryCondition.ConjunctionOperator.And));

                if (ralnedorActionType != null && (!(sqlActionType.Equals(SqlHandler.SqlActionType.Update) && Original != null) || !ralnedorActionType.Equals(Original.ralnedorActionType)))
                    queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.RalnedorActionType), ralnedorActionType, 32, SqlColumn.DataType.Int32, SqlQueryCondition.ConjunctionOperator.And));

                // A ralnedorItemId of zero or less counts as absent.
                if (ralnedorItemId != null && ralnedorItemId.Value > 0 && (!(sqlActionType.Equals(SqlHandler.SqlActionType.Update) && Original != null) || !ralnedorItemId.Equals(Original.ralnedorItemId)))
                {
                    // The item's table index condition is added only together with its id. A
                    // changed table index with an unchanged id is therefore not written on an
                    // update.
                    queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.RalnedorItemId), ralnedorItemId.Value, 17, SqlColumn.DataType.Int32, SqlQueryCondition.ConjunctionOperator.And));

                    // On a Select where the item table index is missing or 0, two Or conditions
                    // are added: one for null and one for 0. They carry the lists {1,0} and {1,1}
                    // and are joined to the rest with And.
                    if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) && (ralnedorItemTableIndex == null || ralnedorItemTableIndex.Value.Equals(0)))
                    {
                        queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.RalnedorItemTableIndex), null, 18, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.Or),
                            SqlQueryCondition.ConjunctionOperator.And, new System.Collections.Generic.List<int?>(new int?[] { 1, 0 }));
                        queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.RalnedorItemTableIndex), 0, 18, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.Or),
                            SqlQueryCondition.ConjunctionOperator.And, new System.Collections.Generic.List<int?>(new int?[] { 1, 1 }));
                    }
                    else
                        queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.RalnedorItemTableIndex), ralnedorItemTableIndex, 18, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.And));
                }

                // A null complete is left out entirely. It is not written as false.
                if (complete != null && (!(sqlActionType.Equals(SqlHandler.SqlActionType.Update) && Original != null) || !complete.Equals(Original.complete)))
                    queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.Complete), complete.Value, 19, SqlColumn.DataType.Bool, SqlQueryCondition.ConjunctionOperator.And));
            }

            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                // A service id of zero or less counts as absent, as with the item id. Its table
                // index is added only inside this block, so it is written only together with the
                // id.
                if (serviceEntityId != null && serviceEntityId.Value > 0 && (!(sqlActionType.Equals(SqlHandler.SqlActionType.Update) && Original != null) || !serviceEntityId.Equals(Original.serviceEntityId)))
                {
                    queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.ServiceEntityId), serviceEntityId.Value, 23, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.And));

                    if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) && (serviceEntityTableIndex == null || serviceEntityTableIndex.Value.Equals(0)))
                    {
                        queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.ServiceEntityTableIndex), null, 24, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.Or),
                            SqlQueryCondition.ConjunctionOperator.And, new System.Collections.Generic.List<int?>(new int?[] { 1, 0 }));
                        queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.ServiceEntityTableIndex), 0, 24, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.Or),
                            SqlQueryCondition.ConjunctionOperator.And, new System.Collections.Generic.List<int?>(new int?[] { 1, 1 }));
                    }
                    else
                        queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.ServiceEntityTableIndex), serviceEntityTableIndex, 24, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.And));
                }

                // Follows the same rules as the service pair: a positive id is required, and the
                // table index goes only with it.
                if (actionEntityId != null && actionEntityId.Value > 0 && (!(sqlActionType.Equals(SqlHandler.SqlActionType.Update) && Original != null) || !actionEntityId.Equals(Original.actionEntityId)))
                {
                    queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.ActionEntityId), actionEntityId.Value, 29, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.And));

                    if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) && (actionEntityTableIndex == null || actionEntityTableIndex.Value.Equals(0)))
                    {
                        queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.ActionEntityTableIndex), null, 30, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.Or),
                            SqlQueryCondition.ConjunctionOperator.And, new System.Collections.Generic.List<int?>(new int?[] { 2, 0 }));
                        queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.ActionEntityTableIndex), 0, 30, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.Or),
                            SqlQueryCondition.ConjunctionOperator.And, new System.Collections.Generic.List<int?>(new int?[] { 2, 1 }));
                    }
                    else
                        queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.ActionEntityTableIndex), actionEntityTableIndex, 30, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.And));
                }

                // There is no null or range check here. An insert always writes the version
                // number, and an update writes it when there is no snapshot or the value changed.
                if (!(sqlActionType.Equals(SqlHandler.SqlActionType.Update) && Original != null) || !dataTypeVersionNumber.Equals(Original.dataTypeVersionNumber))
                    queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.DataTypeVersionNumber), dataTypeVersionNumber, 33, SqlColumn.DataType.Int32, SqlQueryCondition.ConjunctionOperator.And));

                // Follows the same rule as the version number: always written on insert, and on
                // update only when changed or when there is no snapshot.
                if (!(sqlActionType.Equals(SqlHandler.SqlActionType.Update) && Original != null) || !dataInvalid.Equals(Original.dataInvalid))
                    queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.DataInvalid), dataInvalid, 34, SqlColumn.DataType.Bool, SqlQueryCondition.ConjunctionOperator.And));

                // The payload is written only when the caller asks for data.
                if (data)
                {
                    byte[] data1Buf = null;
                    // The flag is set to true before the comparison, so it stays true on this
                    // entity even when data1 is not written. An update skips data1 only when a
                    // snapshot exists, the snapshot's flag is also true and the string is
                    // unchanged. For example, a snapshot with the flag false and the same string
                    // still gets rewritten.
                    data1Zipped = true;
                    if (!string.IsNullOrEmpty(data1Str) && (!(sqlActionType.Equals(SqlHandler.SqlActionType.Update) && Original != null && data1Zipped.Equals(Original.data1Zipped)) || !data1Str.Equals(Original.data1Str)))
                    {
                        queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.Data1Zipped), data1Zipped, 38, SqlColumn.DataType.Bool, SqlQueryCondition.ConjunctionOperator.And));
                        // The string is passed through CNIGZip.Zip. The returned bytes go to
                        // Data1, and Data1Zipped is set to true with them.
                        data1Buf = CNIGZip.Zip(data1Str);
                        queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.Data1), data1Buf, 36, SqlColumn.DataType.LongBlob, SqlQueryCondition.ConjunctionOperator.And));
                    }

                    // data2Str is stored as bytes from NORMETOAdmin.StrToByteArray, with no zipped
                    // flag. It reuses the data1Buf variable, and data1's condition has already
                    // been added by this point.
                    if (!string.IsNullOrEmpty(data2Str) && (!(sqlActionType.Equals(SqlHandler.SqlActionType.Update) && Original != null) || !data2Str.Equals(Original.data2Str)))
                    {
                        data1Buf = NORMETOAdmin.StrToByteArray(data2Str);
                        queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.Data2), data1Buf, 37, SqlColumn.DataType.LongBlob, SqlQueryCondition.ConjunctionOperator.And));
                    }
                }
            }
            // Any condition added above stays in the collection that the caller receives through
            // ref.
            return true;
        }
    }
}
