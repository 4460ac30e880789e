/*
 * Models an HL7 patient entity and supplies the column and condition lists the SQL layer uses to
 * read and write it. In queries a patient is identified by ralnedorItemId together with
 * ralnedorItemTableIndex. getSelectColumnColl and getSubColumnNamesAndValues pass the same numbers
 * for those two fields (17 and 18), so the two methods must be kept in step. shouldUpdateRemote
 * compares the modification metadata of a local and a remote copy to decide whether the remote
 * copy must be rewritten.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using normeto.opti.utilities;

namespace normeto.libs {
    [Serializable]
    public class HL7Patient : HL7BaseEntity {
        /// <summary>
        /// Excluded from XML serialization and never set by the constructors, so it is null after
        /// an XmlSerializer round trip.
        /// </summary>
        [XmlIgnore]
        public List<HL7Action> aList;

        /// <summary>
        /// The tableIndex/id constructor and the item-id constructor chain here so that entityType
        /// is Patient; the copy constructor does not, and keeps whatever the base copy sets.
        /// </summary>
        public HL7Patient() {
            this.entityType = HL7BaseEntity.EntityType.Patient;
        }

        public HL7Patient(long? tableIndex, long? id) :this() {
            this.tableIndex = tableIndex;
            this.id = id;
        }

        public HL7Patient(int? ralnedorItemId) : this() {
            this.ralnedorItemId = ralnedorItemId;
        }

        public HL7Patient(HL7BaseEntity entity) : base(entity) {}

        /// <summary>
        /// Creates dest when it is null, so callers can pass an unassigned reference; the field
        /// copy itself is done by the inherited instance copy.
        /// </summary>
        public static void copy(ref HL7Patient dest, HL7Patient source) {
            if (dest == null) dest = new HL7Patient();
            dest.copy(source);
        }

        /// <summary>
        /// Returns true as soon as any check finds a difference and false only when none does; a
        /// null on either side returns false. Example: local date 10:05 and remote date 10:00
        /// returns true at once, and a local date with no remote date also returns true. A local
        /// date that is older or missing does not return here; the remaining checks still run.
        /// </summary>
        public static bool shouldUpdateRemote(HL7Patient localPatient, HL7Patient remotePatient) {
            if (localPatient == null || remotePatient == null) return false;

            if (localPatient.lastModifiedDate != null) {
                if (remotePatient.lastModifiedDate != null) {
                    if (localPatient.lastModifiedDate.Value.CompareTo(remotePatient.lastModifiedDate.Value) > 0) return true;
                }
                else return true;
            }

            // A differing computer name, or a name present on only one side, forces an update even
            // when the local date is older or missing.
            if (localPatient.lastModifiedComputerName != null) {
                if (remotePatient.lastModifiedComputerName != null) {
                    if (!localPatient.lastModifiedComputerName.Equals(remotePatient.lastModifiedComputerName)) return true;
                }
                else return true;                
            }
            else {
                if (remotePatient.lastModifiedComputerName != null) return true;               
            }

            // The employee id follows the same rule, so false is reached only when the date is not
            // newer and both the name and the id match or are null on both sides.
            if (localPatient.lastModifiedRalnedorEmpid != null) {
                if (remotePatient.lastModifiedRalnedorEmpid != null) {
                    if (!localPatient.lastModifiedRalnedorEmpid.Value.Equals(remotePatient.lastModifiedRalnedorEmpid.Value)) return true;
                }
                else return true;
            }
            else {
                if (remotePatient.lastModifiedRalnedorEmpid != null) return true;
            }

            return false;	
        }

        /// <summary>
        /// Returns without adding anything when the caller has disabled automatic columns;
        /// otherwise it adds the two patient key columns to the given collection, or to a new one.
        /// </summary>
        public sealed override void getSelectColumnColl(RensaFen.DatabaseLocation dbLoc, ref SqlColumnCollection colColl, bool data) {
            if (colColl != null && colColl.disableAutoColumn) return;
            if (colColl == null) colColl = new SqlColumnCollection();
            colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.RalnedorItemId), 17, SqlColumn.DataType.Int32));
            colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.RalnedorItemTableIndex), 18, SqlColumn.DataType.Int64));
        }

        public sealed override bool getSubColumnNamesAndValues(SqlHandler.SqlActionType sqlActionType, RensaFen.DatabaseLocation dbLoc, ref SqlQueryConditionCollection queryCondColl, bool idNotIncluded, bool data) {
            if (queryCondColl != null && queryCondColl.disableAutoColumn) return true;
            if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();

            // Conditions are added only for inserts, for updates and for selects that do not
            // filter by id; other actions leave the collection unchanged.
            if ((sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) {
                bool hasGoodLocalItemId = (ralnedorItemId != null && ralnedorItemId.Value >= 1);
                // Insert and Update require an item id of at least 1 and throw otherwise, while a
                // Select with no valid item id adds no conditions at all.
                if ((sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) && !hasGoodLocalItemId) throw new Exception();
                if (hasGoodLocalItemId) {
                    queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.RalnedorItemId), ralnedorItemId.Value, 17, SqlColumn.DataType.Int32, SqlQueryCondition.ConjunctionOperator.And));
                    // When a select has a missing or zero table index, two Or conditions on the
                    // table index are added, one with value null and one with value 0, to cover
                    // either stored form. Otherwise the exact table index is required with And.
                    if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) && (ralnedorItemTableIndex == null || ralnedorItemTableIndex.Value.Equals(0))) {
                        queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.RalnedorItemTableIndex), null, 18, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And, new List<int?>{1,0});
                        queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.RalnedorItemTableIndex), 0, 18, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And, new List<int?>{1,1});
                    }
                    else queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.RalnedorItemTableIndex), ralnedorItemTableIndex, 18, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.And));
                }
            }

            // Always returns true, including when automatic columns are disabled.
            return true;
        }
    }
}
