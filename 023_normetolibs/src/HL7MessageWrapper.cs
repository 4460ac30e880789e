/*
 * Gathers HL7 segments and message text together with separate numbered error and warning lists,
 * and defines two serializable entities, HL7Action and HL7Item, built on HL7BaseEntity. Each
 * entity exposes nullable enum properties that are stored in integer fields, and takes part in SQL
 * work through two overrides. getSelectColumnColl adds a fixed set of columns to a select, and
 * getSubColumnNamesAndValues turns the entity's values into query conditions for Select, Insert
 * and Update, rejecting inserts or updates that lack required values. HL7Action.shouldUpdateRemote
 * compares modification metadata to decide whether a remote copy differs from the local one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using normeto.opti.utilities;
using System.Xml.Serialization;

namespace normeto.libs
{
	/// <summary>
	/// Holds a segment list, a message builder and a control id, plus two parallel sets of fields
	/// (exists flag, message text, count): one set for errors and one for warnings.
	/// </summary>
	public class HL7MessageWrapper {
		public List<CYDERO.HL7Segment> segList;
		public StringBuilder msg;
		public String msgCtrlId;

		//errors
		public Boolean errExists = false, warnExists = false;
		/// <summary>
		/// Both texts start empty; the first entry adds a header line, and each entry after that
		/// adds a numbered line.
		/// </summary>
		public String errMsg = "", warnMsg = "";
		public Int32 errCount = 0, warnCount = 0;

		public enum ErrorType {Error, Warning}

		//audit log vars
		public AuditLog_RecordAction.AddWrapper alAddWrap;

		public HL7MessageWrapper() {
			segList = new List<CYDERO.HL7Segment>();
			msg = new StringBuilder();
		}

		public void addSegment(CYDERO.HL7Segment seg) {
			segList.Add(seg);
		}

		/// <summary>
		/// Records the message as an Error.
		/// </summary>
		public void addError(String msg) {
			addError(msg, ErrorType.Error);
		}

		/// <summary>
		/// A null type is treated as Error. The method then passes the matching trio of fields by
		/// ref, so a single routine maintains both lists.
		/// </summary>
		public void addError(String msg, ErrorType? errorType) {
			if (errorType == null)
				errorType = ErrorType.Error;

			if(errorType.Equals(ErrorType.Error))
				addError(msg, (ErrorType)errorType, ref errExists, ref errMsg, ref errCount);
			else if (errorType.Equals(ErrorType.Warning))
				addError(msg, (ErrorType)errorType, ref warnExists, ref warnMsg, ref warnCount);
		}

		/// <summary>
		/// Works only on the fields passed by ref; its errMsg and msg parameters hide the fields of
		/// the same names. On the first entry (count 0) it sets the flag and writes the header.
		/// Count is incremented before the line is appended, so numbering starts at 1. For example,
		/// errors "a" then "b" give "Error List:\r\n1: a\r\n2: b".
		/// </summary>
		public void addError(String msg, ErrorType errorType, ref Boolean exists, ref String errMsg, ref Int32 count)
		{
			if(count == 0) {
				exists = true;

				if (errorType.Equals(ErrorType.Error))
					errMsg += "Error List:";
				else if (errorType.Equals(ErrorType.Warning))
					errMsg += "Warning List:";
			}

			count++;
			errMsg += "\r\n"+count+": "+msg;
		}
	}

	/// <summary>
	/// An action row that links an item entity and a patient entity and carries an item type and an
	/// action type.
	/// </summary>
	[Serializable]
	public class HL7Action:HL7BaseEntity {

		[XmlIgnore]
		public List<HL7ServiceAction> saList;

		/// <summary>
		/// Always reports Action, whatever entityType holds.
		/// </summary>
		[XmlIgnore]
		public HL7BaseEntity.EntityType MainType { get { return EntityType.Action; } }
		public enum ItemType { None, Patient, Other }
		public enum ActionType { None, Create, Update, Delete, Merge }

		/// <summary>
		/// Converts between the nullable enum and the integer field ralnedorItemType. Null maps to
		/// null in both directions, and a value goes through an int cast. The property itself is
		/// left out of XML serialization.
		/// </summary>
		[XmlIgnore]
		public ItemType? RalnedorItemType {
			get { if (!ralnedorItemType.HasValue) return null; else return (ItemType)(int)ralnedorItemType; }
			set { if (!value.HasValue) ralnedorItemType = null; else ralnedorItemType = (int)value; }
		}
		/// <summary>
		/// Uses the same nullable enum-to-integer mapping as RalnedorItemType, on
		/// ralnedorActionType.
		/// </summary>
		[XmlIgnore]
		public ActionType? RalnedorActionType {
			get { if (!ralnedorActionType.HasValue) return null; else return (ActionType)(int)ralnedorActionType; }
			set { if (!value.HasValue) ralnedorActionType = null; else ralnedorActionType = (int)value; }
		}

		public HL7Action() : base() {
			entityType = HL7BaseEntity.EntityType.Action;
		}

		public HL7Action(Int64? tableIndex, Int64? id) : this() {
			this.tableIndex = tableIndex;
			this.id = id;
		}

		/// <summary>
		/// Assigns through the enum properties, so the enum values are stored as integers.
		/// </summary>
		public HL7Action(Int64? tableIndex, Int64? id, HL7Action.ItemType? ralnedorItemType, Int64? itemEntityTableIndex, Int64? itemEntityId, HL7Action.ActionType? ralnedorActionType)
			: this(tableIndex, id) {
			this.RalnedorItemType = ralnedorItemType;
			this.itemEntityTableIndex = itemEntityTableIndex;
			this.itemEntityId = itemEntityId;
			this.RalnedorActionType = ralnedorActionType;
		}

		public HL7Action(HL7BaseEntity entity) : base(entity) {
		}

		/// <summary>
		/// dest is passed by ref so that a null destination can be replaced by a new instance the
		/// caller then sees. Only state handled by the base-entity copy is transferred.
		/// </summary>
		public static void copy(ref HL7Action dest, HL7Action source) {
			if (dest == null)
				dest = new HL7Action();

			dest.copy((HL7BaseEntity)source);
		}

		/// <summary>
		/// Returns false if either action is null. Otherwise it returns true on the first of these
		/// differences: the local date is later, or only the local side has a date; the computer
		/// names differ, or only one side has one; the employee ids differ, or only one side has
		/// one. A later remote date does not end the checks. For example, equal dates with names
		/// "A" and "B" give true.
		/// </summary>
		public static Boolean shouldUpdateRemote(HL7Action localAction, HL7Action remoteAction) {
			if (localAction == null || remoteAction == null)
				return false;
			else {
				// A missing local date is not a difference here, unlike the name and id checks
				// below, where a value on either side alone counts.
				if (localAction.lastModifiedDate != null) {
					if (remoteAction.lastModifiedDate != null) {
						if (((DateTime)localAction.lastModifiedDate).CompareTo(remoteAction.lastModifiedDate) > 0)
							return true;
					}
					else
						return true;
				}

				if (localAction.lastModifiedComputerName != null) {
					if (remoteAction.lastModifiedComputerName != null) {
						if (!localAction.lastModifiedComputerName.Equals(remoteAction.lastModifiedComputerName))
							return true;
					}
					else
						return true;
				}
				else {
					if (remoteAction.lastModifiedComputerName != null)
						return true;
				}

				if (localAction.lastModifiedRalnedorEmpid != null) {
					if (remoteAction.lastModifiedRalnedorEmpid != null) {
						if (!localAction.lastModifiedRalnedorEmpid.Equals(remoteAction.lastModifiedRalnedorEmpid))
							return true;
					}
					else
						return true;
				}
				else {
					if (remoteAction.lastModifiedRalnedorEmpid != null)
						return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Returns without changes when the collection turns off automatic columns. A null
		/// collection is created, and the caller receives it through ref. Each column's numeric
		/// argument is the same one used for that field's condition in getSubColumnNamesAndValues.
		/// </summary>
		public sealed override void getSelectColumnColl(RensaFen.DatabaseLocation dbLoc, ref SqlColumnCollection colColl, Boolean data) {
			if (colColl != null && colColl.disableAutoColumn)
				return;

			if (colColl == null)
				colColl = new SqlColumnCollection();

			colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(SqlTableFields.RalnedorItemType), 31, SqlColumn.DataType.Int32));
			colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(SqlTableFields.ItemEntityId), 27, SqlColumn.DataType.Int64));
			colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(SqlTableFields.ItemEntityTableIndex), 28, SqlColumn.DataType.Int64));
			colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(SqlTableFields.RalnedorActionType), 32, SqlColumn.DataType.Int32));
			colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(SqlTableFields.PatientEntityId), 25, SqlColumn.DataType.Int64));
			colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(SqlTableFields.PatientEntityTableIndex), 26, SqlColumn.DataType.Int64));
		}

		/// <summary>
		/// Adds conditions only for Insert, Update, or a Select where idNotIncluded is true.
		/// Delete, or a Select that includes the id, adds nothing and returns true. On Insert and
		/// Update, a missing item type or item entity id throws, and a missing action type returns
		/// false. A missing patient entity id throws only on Insert. On Select, only the values
		/// that are present become filters.
		/// </summary>
		public sealed override Boolean getSubColumnNamesAndValues(SqlHandler.SqlActionType sqlActionType, RensaFen.DatabaseLocation dbLoc, ref SqlQueryConditionCollection queryCondColl, Boolean idNotIncluded, Boolean data) {
			if (queryCondColl != null && queryCondColl.disableAutoColumn)
				return true;

			if (queryCondColl == null)
				queryCondColl = new SqlQueryConditionCollection();

			if ((sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) {
				//ralnedor item type
				Boolean shouldAdd = true;
				if (RalnedorItemType == null)
					shouldAdd = false;
				if ((sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) && !shouldAdd)
					throw new Exception();
				if (shouldAdd)
					queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.RalnedorItemType), (int)RalnedorItemType, 31, SqlColumn.DataType.Int32));

				//item entid
				shouldAdd = true;
				// An id below 1 counts as absent, the same as null. The null test comes first, so
				// the comparison only runs on a value.
				if (itemEntityId == null || itemEntityId < 1)
					shouldAdd = false;
				if ((sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) && !shouldAdd)
					throw new Exception();
				if (shouldAdd) {
					queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.ItemEntityId), itemEntityId, 27, SqlColumn.DataType.Int64));

					// When this Select test holds, the single equality filter on the table index
					// is replaced by two Or conditions on that column, one with null and one with
					// 0. The two lists passed with them share the leading value 1, while the
					// patient pair below uses 2.
					if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) && (itemEntityTableIndex == null || itemEntityTableIndex.Equals(0))) {
						queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.ItemEntityTableIndex), null, 28, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And, new List<int?>() { 1, 0 });
						queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.ItemEntityTableIndex), 0, 28, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And, new List<int?>() { 1, 1 });
					}
					else
						queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.ItemEntityTableIndex), itemEntityTableIndex, 28, SqlColumn.DataType.Int64));
				}

				//ralnedor action type
				shouldAdd = true;
				if (RalnedorActionType == null)
					shouldAdd = false;
				// This is the only required field here whose absence returns false instead of
				// throwing, so callers have to check the result.
				if ((sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) && !shouldAdd)
					return false;
				if (shouldAdd)
					queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.RalnedorActionType), (int)RalnedorActionType, 32, SqlColumn.DataType.Int32));

				//pat entid
				shouldAdd = true;
				if (patientEntityId == null || patientEntityId < 1)
					shouldAdd = false;
				// Update without a patient entity id does not fail. It simply leaves the patient
				// columns out of the conditions.
				if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) && !shouldAdd)
					throw new Exception();
				if (shouldAdd) {
					queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.PatientEntityId), patientEntityId, 25, SqlColumn.DataType.Int64));

					if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) && (patientEntityTableIndex == null || patientEntityTableIndex.Equals(0))) {
						queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.PatientEntityTableIndex), null, 26, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And, new List<int?>() { 2, 0 });
						queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.PatientEntityTableIndex), 0, 26, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And, new List<int?>() { 2, 1 });
					}
					else
						queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.PatientEntityTableIndex), patientEntityTableIndex, 26, SqlColumn.DataType.Int64));
				}
			}

			return true;
		}
	}

	/// <summary>
	/// An item row that links a patient entity to an item identified by its own table index and id,
	/// with an item type and an optional service unique id.
	/// </summary>
	[Serializable]
	public class HL7Item:HL7BaseEntity {

		public enum ItemType { None, Order }

		/// <summary>
		/// Uses the same nullable enum-to-integer mapping as HL7Action, but with this class's
		/// ItemType values (None, Order).
		/// </summary>
		[XmlIgnore]
		public ItemType? RalnedorItemType {
			get { if (!ralnedorItemType.HasValue) return null; else return (ItemType)(int)ralnedorItemType; }
			set { if (!value.HasValue) ralnedorItemType = null; else ralnedorItemType = (int)value; }
		}

		[XmlIgnore]
		public String ServiceUniqueId { get { return serviceUniqueId; } set { serviceUniqueId = value; } }

		public HL7Item() : base() {
			entityType = HL7BaseEntity.EntityType.Item;
		}

		public HL7Item(Int64? tableIndex, Int64? id) : this() {
			this.tableIndex = tableIndex;
			this.id = id;
		}

		/// <summary>
		/// This overload differs from the (tableIndex, id) one only by its Int32? second parameter.
		/// An int argument binds here, and a long argument binds to the other overload.
		/// </summary>
		public HL7Item(Int64? ralnedorItemTableIndex, Int32? ralnedorItemId) : this() {
			this.ralnedorItemTableIndex = ralnedorItemTableIndex;
			this.ralnedorItemId = ralnedorItemId;
		}

		/// <summary>
		/// Sets the row keys through the two-key constructor, then the patient link, the item keys
		/// and the item type. The type is assigned through the property, so it is stored as an
		/// integer.
		/// </summary>
		public HL7Item(Int64? tableIndex, Int64? id, Int64? patientEntityTableIndex, Int64? patientEntityId, Int64? ralnedorItemTableIndex, Int32? ralnedorItemId, HL7Item.ItemType? ralnedorItemType) : this(tableIndex, id) {
			this.patientEntityTableIndex = patientEntityTableIndex;
			this.patientEntityId = patientEntityId;
			this.ralnedorItemTableIndex = ralnedorItemTableIndex;
			this.ralnedorItemId = ralnedorItemId;
			this.RalnedorItemType = ralnedorItemType;
		}

		public HL7Item(HL7BaseEntity entity) : base(entity) {
		}

		/// <summary>
		/// Uses the same skip-or-create handling as HL7Action. It adds six columns, including
		/// ServiceUniqueId as a string.
		/// </summary>
		public sealed override void getSelectColumnColl(RensaFen.DatabaseLocation dbLoc, ref SqlColumnCollection colColl, Boolean data) {
			if (colColl != null && colColl.disableAutoColumn)
				return;

			if (colColl == null)
				colColl = new SqlColumnCollection();

			colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(SqlTableFields.PatientEntityId), 25, SqlColumn.DataType.Int64));
			colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(SqlTableFields.PatientEntityTableIndex), 26, SqlColumn.DataType.Int64));
			colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(SqlTableFields.RalnedorItemId), 17, SqlColumn.DataType.Int32));
			colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(SqlTableFields.RalnedorItemTableIndex), 18, SqlColumn.DataType.Int64));
			colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(SqlTableFields.RalnedorItemType), 31, SqlColumn.DataType.Int32));
			colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(SqlTableFields.ServiceUniqueId), 16, SqlColumn.DataType.String));
		}

		/// <summary>
		/// Uses the same action filter and null handling as HL7Action. The patient entity id, the
		/// item id and the item type are all required on both Insert and Update, and a missing one
		/// throws. The service unique id is never required.
		/// </summary>
		public sealed override Boolean getSubColumnNamesAndValues(SqlHandler.SqlActionType sqlActionType, RensaFen.DatabaseLocation dbLoc, ref SqlQueryConditionCollection queryCondColl, Boolean idNotIncluded, Boolean data) {
			if (queryCondColl != null && queryCondColl.disableAutoColumn)
				return true;

			if (queryCondColl == null)
				queryCondColl = new SqlQueryConditionCollection();

			if ((sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) {
				//pat. entid
				Boolean shouldAdd = true;
				if (patientEntityId == null || patientEntityId < 1)
					shouldAdd = false;
				if ((sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) && !shouldAdd)
					throw new Exception();
				if (shouldAdd) {
					queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.PatientEntityId), patientEntityId, 25, SqlColumn.DataType.Int64));

					// The patient table index pair uses lists starting with 1 here, and the item
					// table index pair below uses 2.
					if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) && (patientEntityTableIndex == null || patientEntityTableIndex.Equals(0))) {
						queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.PatientEntityTableIndex), null, 26, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And, new List<int?>() { 1, 0 });
						queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.PatientEntityTableIndex), 0, 26, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And, new List<int?>() { 1, 1 });
					}
					else
						queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.PatientEntityTableIndex), patientEntityTableIndex, 26, SqlColumn.DataType.Int64));
				}

				//ralnedor item id
				shouldAdd = true;
				// The item id is an Int32?, and values below 1 count as absent.
				if (ralnedorItemId == null || ralnedorItemId < 1)
					shouldAdd = false;
				if ((sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) && !shouldAdd)
					throw new Exception();
				if (shouldAdd) {
					queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.RalnedorItemId), ralnedorItemId, 17, SqlColumn.DataType.Int32));

					if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) && (ralnedorItemTableIndex == null || ralnedorItemTableIndex.Equals(0))) {
						queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.RalnedorItemTableIndex), null, 18, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And, new List<int?>() { 2, 0 });
						queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.RalnedorItemTableIndex), 0, 18, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And, new List<int?>() { 2, 1 });
					}
					else
						queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.RalnedorItemTableIndex), ralnedorItemTableIndex, 18, SqlColumn.DataType.Int64));
				}

				//ralnedor item type
				shouldAdd = true;
				if (RalnedorItemType == null)
					shouldAdd = false;
				if ((sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) && !shouldAdd)
					throw new Exception();
				if (shouldAdd)
					queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.RalnedorItemType), (int)RalnedorItemType, 31, SqlColumn.DataType.Int32));

				//serv uniq id
				shouldAdd = true;
				// A null or empty id is left out for every action type, so Insert and Update
				// proceed without it.
				if (String.IsNullOrEmpty(ServiceUniqueId))
					shouldAdd = false;
				if (shouldAdd)
					queryCondColl.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(SqlTableFields.ServiceUniqueId), ServiceUniqueId, 16, SqlColumn.DataType.String));
			}

			return true;
		}
	}
}
