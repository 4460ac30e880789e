/*
 * Represents a link between a service record and a patient record, each side named by a table
 * index and an id, plus a unique string. It supplies the column list and the query conditions the
 * SQL layer uses to select, insert or update that link. It also decides whether a local copy
 * differs enough from a remote copy that the remote should be updated. The parameterised
 * constructors chain through the default one, so those instances get the ServicePatient entity
 * type before their ids are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using normeto.opti.utilities;

namespace normeto.libs
{
    [Serializable]
    public class HL7ServicePatient : HL7BaseEntity
    {
        /// <summary>
        /// Sets the entity type after the base constructor runs; the constructors with id
        /// parameters chain here, while the one taking an HL7BaseEntity goes straight to the base.
        /// </summary>
        public HL7ServicePatient()
            : base()
        {
            this.entityType = EntityType.ServicePatient;
        }

        public HL7ServicePatient(long? serviceEntityTableIndex, long? serviceEntityId)
            : this()
        {
            this.serviceEntityTableIndex = serviceEntityTableIndex;
            this.serviceEntityId = serviceEntityId;
        }

        /// <summary>
        /// The servicePatId argument is stored as serviceUniqueId, the value later matched against
        /// the ServiceUniqueId column.
        /// </summary>
        public HL7ServicePatient(long? serviceEntityTableIndex, long? serviceEntityId, long? patientEntityTableIndex, long? patientEntityId, string servicePatId)
            : this(serviceEntityTableIndex, serviceEntityId)
        {
            this.patientEntityTableIndex = patientEntityTableIndex;
            this.patientEntityId = patientEntityId;
            this.serviceUniqueId = servicePatId;
        }

        public HL7ServicePatient(HL7BaseEntity entity)
            : base(entity)
        {
        }

        /// <summary>
        /// The ref parameter lets a null destination be replaced by a new instance that the caller
        /// then sees, so copying into null does not fail.
        /// </summary>
        public static void copy(ref HL7ServicePatient dest, HL7ServicePatient source)
        {
            if (dest == null)
                dest = new HL7ServicePatient();

            dest.copy(source);
        }

        /// <summary>
        /// Returns false if either side is null. A newer local date returns true at once, but an
        /// equal or older date does not settle the result. The checks go on to computer name and
        /// employee id, so a local copy dated earlier than the remote still returns true when its
        /// computer name differs.
        /// </summary>
        public static bool shouldUpdateRemote(HL7ServicePatient localSP, HL7ServicePatient remoteSP)
        {
            if (localSP == null || remoteSP == null)
                return false;

            // A local date with no remote date counts as newer. If the local date is missing, the
            // remote date is ignored.
            if (localSP.lastModifiedDate.HasValue)
            {
                if (remoteSP.lastModifiedDate.HasValue)
                {
                    if (localSP.lastModifiedDate.Value > remoteSP.lastModifiedDate.Value)
                        return true;
                }
                else
                    return true;
            }

            // Two nulls count as equal and a single null counts as different. The comparison uses
            // string.Equals, which is ordinal and case-sensitive.
            if (localSP.lastModifiedComputerName != null)
            {
                if (remoteSP.lastModifiedComputerName != null)
                {
                    if (!localSP.lastModifiedComputerName.Equals(remoteSP.lastModifiedComputerName))
                        return true;
                }
                else
                    return true;
            }
            else
            {
                if (remoteSP.lastModifiedComputerName != null)
                    return true;
            }

            if (localSP.lastModifiedRalnedorEmpid.HasValue)
            {
                if (remoteSP.lastModifiedRalnedorEmpid.HasValue)
                {
                    if (!localSP.lastModifiedRalnedorEmpid.Value.Equals(remoteSP.lastModifiedRalnedorEmpid.Value))
                        return true;
                }
                else
                    return true;
            }
            else
            {
                if (remoteSP.lastModifiedRalnedorEmpid.HasValue)
                    return true;
            }

            // Reached only when the local date is not newer and the name and employee id match.
            return false;
        }

        /// <summary>
        /// When the caller's collection has disableAutoColumn set, nothing is added. A null
        /// collection is created so the caller receives the columns through ref. The numbers paired
        /// with each field here match the ones used for the same fields in
        /// getSubColumnNamesAndValues.
        /// </summary>
        public sealed override void getSelectColumnColl(RensaFen.DatabaseLocation dbLoc, ref SqlColumnCollection colColl, bool data)
        {
            if (colColl != null && colColl.disableAutoColumn)
                return;
            if (colColl == null)
                colColl = new SqlColumnCollection();

            colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(SqlTableFields.ServiceEntityId), 23, SqlColumn.DataType.Int64));
            colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(SqlTableFields.ServiceEntityTableIndex), 24, SqlColumn.DataType.Int64));
            colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(SqlTableFields.PatientEntityId), 25, SqlColumn.DataType.Int64));
            colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(SqlTableFields.PatientEntityTableIndex), 26, SqlColumn.DataType.Int64));
            colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(SqlTableFields.ServiceUniqueId), 16, SqlColumn.DataType.String));

            return;
        }

        /// <summary>
        /// Conditions are added only for Select with idNotIncluded, Insert or Update. Any other
        /// action adds nothing and still returns true.
        /// </summary>
        public sealed override bool getSubColumnNamesAndValues(SqlHandler.SqlActionType sqlActionType, RensaFen.DatabaseLocation dbLoc, ref SqlQueryConditionCollection queryCondColl, bool idNotIncluded, bool data)
        {
            if (queryCondColl != null && queryCondColl.disableAutoColumn)
                return true;
            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            if ((sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                // An id counts as present only when it is 1 or more. Insert and Update throw a
                // plain Exception without one, while Select just omits the condition.
                bool shouldAddThisCondition = (serviceEntityId.HasValue && !(serviceEntityId.Value < 1)) ? true : false;
                if ((sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) && !shouldAddThisCondition)
                    throw new Exception();
                else if (shouldAddThisCondition)
                {
                    queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.ServiceEntityId), serviceEntityId.Value, 23, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.And));
                    // When a Select has a table index that is missing or 0, it matches rows whose
                    // column is NULL or 0 through two Or conditions. The service pair is tagged
                    // with lists {1,0} and {1,1}, and the patient pair uses {2,0} and {2,1}.
                    // Insert and Update always take the else branch and write the index as it
                    // stands, even when it is null.
                    if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) && (!serviceEntityTableIndex.HasValue || serviceEntityTableIndex.Value.Equals(0)))
                    {
                        queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.ServiceEntityTableIndex), null, 24, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And, new List<int?>() { 1, 0 });
                        queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.ServiceEntityTableIndex), 0, 24, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And, new List<int?>() { 1, 1 });
                    }
                    else
                        queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.ServiceEntityTableIndex), serviceEntityTableIndex, 24, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.And));
                }

                // The patient side follows the same rules as the service side, so a patient id
                // below 1 also throws for Insert and Update.
                shouldAddThisCondition = (patientEntityId.HasValue && !(patientEntityId.Value < 1)) ? true : false;
                if ((sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) && !shouldAddThisCondition)
                    throw new Exception();
                else if (shouldAddThisCondition)
                {
                    queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.PatientEntityId), patientEntityId.Value, 25, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.And));
                    if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) && (!patientEntityTableIndex.HasValue || patientEntityTableIndex.Value.Equals(0)))
                    {
                        queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.PatientEntityTableIndex), null, 26, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And, new List<int?>() { 2, 0 });
                        queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.PatientEntityTableIndex), 0, 26, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And, new List<int?>() { 2, 1 });
                    }
                    else
                        queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.PatientEntityTableIndex), patientEntityTableIndex, 26, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.And));
                }

                // The unique id is optional for every action. It is added only when it is
                // non-empty, and its absence never throws.
                shouldAddThisCondition = true;
                if (string.IsNullOrEmpty(this.serviceUniqueId))
                    shouldAddThisCondition = false;
                if (shouldAddThisCondition)
                    queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.ServiceUniqueId), this.serviceUniqueId, 16, SqlColumn.DataType.String), SqlQueryCondition.ConjunctionOperator.And, null);
            }

            return true;
        }
    }
}
