/*
 * Saves one medical record (MedComp) for an account and record date into the given table,
 * inserting a new row or updating the existing one. On update it diffs the field ids in the stored
 * xml against the incoming xml, writes the old values of changed fields to a per-table "_log"
 * table, and records the user-log entries. When AuditLog_Status reports the audit log as enabled,
 * it also builds AuditLog_RecordAction entries for the insert, update and log rows. The deleteMC
 * and deleteMCRX wrappers choose the "mcs" or "mcrx" table for the shared delete overload.
 */
using normeto.opti.utilities;
using NORMETO_Interface;
using PrineVex;
using GaldeRel;
using BRIBERO;
using DORSAREN;
using ElteVel;
using VelteRix;
using Google.Authenticator;
using MySql.Data.MySqlClient;
using MySql.Data.Types;
using Newtonsoft.Json;
using NHapi.Base.Model;
using NHapi.Model.V231.Message;
using NHapi.Model.V231.Segment;
using NHapi.Model.V231.Datatype;
using NHapi.Model.V231.Group;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Mail;
using System.Net.Sockets;
using System.Text;
using System.Timers;
using System.Web;
using System.Windows;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.XPath;
using static normeto.libs.AuditLog_Status;

namespace normeto.libs {
	public partial class DataBean {
		/// <summary>
		/// Returns true when the insert succeeded, when the update ran with no field differences,
		/// or when the update and its log insert both succeeded. It returns false when a write
		/// fails or the old values can't be loaded. tname selects the table; a name containing
		/// "mcrx" switches all audit data types to the Rx variants. empid is the acting user for
		/// the user log and log table, while mc.empid is the value stored in the record itself.
		/// </summary>
		private bool createMC(MedComp mc, string tname, int empid, string hostname, Field[] diagFields, int locid, out List<HIESystem> syncHieSystemList) {
			syncHieSystemList = null;
			// The out list is filled from HIESystem.AllHieSystemsList on every path, including the
			// ones that return false, so the caller gets it regardless of the save result.
			ValneVo.AddRange(ref syncHieSystemList, HIESystem.AllHieSystemsList); // Get the HIE systems
			DateTime now = NORMETOClock.getNow();
			// An end not after the start is dropped. For example, start 10:00 with end 09:30 (or
			// exactly 10:00) saves with mr_end_datetime null.
			if(mc.endDateTime.HasValue && mc.endDateTime.Value <= mc.startDateTime.Value) mc.endDateTime = null;
			// The template id and the PQRS-prompt flag are written into mc.xml before anything is
			// compared or saved. They are therefore part of both the stored xml and the field diff
			// below.
			mc.xml = CNIcomponent.updateXML(mc.xml, "template", mc.templateid);
			mc.xml = CNIcomponent.updateXML(mc.xml, "ignorePqrsPrompts", mc.ignorePqrsPrompts);
			// Negative acting-user ids are stored and logged as 0.
			if(empid < 0) empid = 0;
			// The existing row is looked up by account and record date only. The code reads only
			// the first row returned, and that row decides insert versus update.
			string sql = new StringBuilder().Append("select xml,complete,empid from ").Append(tname).Append(" where acctid=").Append(mc.acctid).Append(" and medical_record_date=").Append(validateDate(mc.startDateTime)).ToString();
			// Get the old medcomp values..
			// Prepare the NORMETOAdmin.DataTypes
			NORMETOAdmin.DataType insertDataType = NORMETOAdmin.DataType.MedComp;
			NORMETOAdmin.DataViewType insertDataViewType = NORMETOAdmin.DataViewType.RecordsPage;
			NORMETOAdmin.DataType insertLogDataType = NORMETOAdmin.DataType.MedCompLog;
			DataBean.MedRecSettings mrSettings = null;
			// The Rx table uses its own record, view and log data types in every audit entry built
			// below.
			if(tname.Contains("mcrx")) {
				insertDataType = NORMETOAdmin.DataType.MedCompRx;
				insertDataViewType = NORMETOAdmin.DataViewType.SpectacleAndContactLensRx;
				insertLogDataType = NORMETOAdmin.DataType.MedCompRxLog;
			}
			// Retrieve the parameter for the audit log right here.
			bool is_log_enabled = AuditLog_Status.auditLogIsEnabled();
			// The reader's null result or empty result means no record exists yet for this account
			// and date.
			DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
			int success = 0, pos0, pos1, pos2;
			string xml;
			bool complete;
			int[] oldfds, fds;
			List<int> oldfids;
			StringBuilder xmlAdd;
			List<string> changedfds, removedfds;
			AuditLog_RecordAction.AddWrapper addWrapper = null, differenceAddWrapper;
			Field field0, field1;
			MedComp mcOldVals;
			AuditLog_RecordAction.AddWrapper changeAddWrapper;
			if(dr == null || !dr.Read()) {
				DatabaseReader.close(dr);

				// The dash-free GUID is stored with the row so the row can be found again right
				// after the insert.
				mc.sqlInsertGuid = System.Guid.NewGuid().ToString().Replace("-", string.Empty);
				// Create a new record
				string newSQL = new StringBuilder().Append("insert into ").Append(tname).Append(" (acctid,empid,medical_record_date,xml,locid,complete,last_updated,mr_start_time,mr_end_datetime,mc_fi_coll_xml,created_datetime,insert_guid)").Append(" values (").Append(mc.acctid).Append(',').Append(mc.empid).Append(',').Append(validateDate(mc.startDateTime)).Append(',').Append(validateStr(mc.xml)).Append(',').Append(locid).Append(',').Append(validateBool(mc.complete)).Append(",").Append(validateDateTime(now)).Append(",").Append(validateTime(mc.startDateTime)).Append(",").Append(validateDateTime(mc.endDateTime)).Append(",").Append(validateStr(NORMETOAdmin.Serialize2<MedComp_FieldInfo_Collection>(mc.McFiColl))).Append(",").Append(validateDateTime(now)).Append(",").Append(validateStr(mc.sqlInsertGuid)).Append(")").ToString();
				// Insert the record
				success = SqlHandler.MainDatabaseHandler().runUpdate(newSQL, false);
				// The id is read back only when exactly one row was inserted. The lookup includes
				// the GUID, so another row for the same account, physician and date can't be
				// picked up.
				if(success == 1) {
					// Get the id of the inserted record
					StringBuilder queryForMCIDAfterInsert = new StringBuilder();
					queryForMCIDAfterInsert.Append("select id from ").Append(tname)
						.Append(" where acctid=").Append(mc.acctid)
						.Append(" and empid=").Append(mc.empid)
						.Append(" and medical_record_date=").Append(validateDate(mc.startDateTime))
						.Append(" and insert_guid=").Append(validateStr(mc.sqlInsertGuid));
					DatabaseReader idReader = SqlHandler.MainDatabaseHandler().runQuery(queryForMCIDAfterInsert.ToString());
					if(idReader != null && idReader.Read()) { mc.id = idReader.GetInt64(0, null); }
					DatabaseReader.close(idReader);
				}

				// if the insert was successful and the auditlog is enabled add the data to the auditlog_record_action and auditlog_data_action tables
				if(is_log_enabled && success == 1) {
					// lastModifiedDateTime is set only on this audited path, before mc is handed
					// to the audit record as its new value.
					mc.lastModifiedDateTime = now;
					AuditLog_RecordAction newRecord = new AuditLog_RecordAction(mc.acctid, null, false, null, mc.startDateTime, tname, Convert.ToInt64(0), newSQL, insertDataType, insertDataViewType, NORMETOAdmin.DataActionType.Insert, false, null, null, mc);
					// Only plain MedComp records get sub data types, taken from the fields
					// actually used in mc. The fields are sorted by type for
					// getSubDataTypeListForFids, while the unsorted list is passed alongside.
					if(insertDataType.Equals(NORMETOAdmin.DataType.MedComp)) {
						if(mrSettings == null) mrSettings = NORMETOAdmin.Admin.AppDataCont.getMedRecSettings(false);
						List<Field> changedFields = mc.getUsedFieldList(mrSettings.fieldListFidSorted);
						List<Field> changedFieldsSorted = ValneVo.getNewList<Field>(changedFields);
						ValneVo.Sort<Field>(ref changedFieldsSorted, Field.CompareType());
						List<NORMETOAdmin.DataType> dtl;
						newRecord.subDataTypeList = MedComp.getSubDataTypeListForFids(false, changedFields, changedFieldsSorted, out dtl);
					}
					AuditLog_RecordAction.add(newRecord);
				}

				// In the insert path, success means exactly one affected row.
				return success == 1;
			} else {
				// The record exists, let's update it
				xml = getString(dr, 0);
				// The complete column is read as an integer, and only the value 1 counts as
				// completed.
				complete = dr.GetInt32(1, null) == 1;
				int MCEmpId = dr.GetInt32(2, null);

				// Log the changes of the completed flag and of the physician
				if(complete != mc.complete) addUserLog((Int32)NORMETOAdmin.UserLogEntryType.MC_EDIT, (byte)NORMETOAdmin.MedCompModifiers.CompletedOrNot, empid, mc.complete.ToString(), NORMETOAdmin.getHostName(), mc.acctid);
				// A physician change is logged as "old:new", for example 12 to 15 gives "12:15",
				// with the acting user as empid.
				if(MCEmpId != mc.empid) addUserLog((Int32)NORMETOAdmin.UserLogEntryType.MC_EDIT, (byte)NORMETOAdmin.MedCompModifiers.PhysicianID, empid, MCEmpId + ":" + mc.empid, NORMETOAdmin.getHostName(), mc.acctid);

				// Differencing aspects
				oldfds = MedComp.getIntsFromXML(xml);
				// A List copy of the old ids is used by the later Contains check for fields that
				// are new in this save.
				oldfids = new List<int>();
				oldfids.AddRange(oldfds);
				// The reader is closed here, before any further query runs on the handler.
				dr.Close();


				// A worked example of the diff: old ids {10, 43}, new ids {10, 20}. If field 10's
				// value differs, "10" goes to changedfds. Because 43 is gone, "43s" and "43d"
				// (when 43s had a value) and "43" are added. Field 20 is only new, so "20" goes to
				// removedfds.
				fds = MedComp.getIntsFromXML(mc.xml);
				xmlAdd = new StringBuilder();
				changedfds = new List<string>();
				removedfds = new List<string>();

				differenceAddWrapper = null;
				if(mrSettings == null) mrSettings = NORMETOAdmin.Admin.AppDataCont.getMedRecSettings(false);
				field0 = null;
				field1 = null;

				// changedfds ends up holding keys whose old values must be kept, both for fields
				// that changed and for fields that disappeared from the new xml. addWrapper
				// accumulates the audit data types for those keys.
				for(pos0 = 0; pos0 < oldfds.Length; pos0++) {
					bool handled_by_diag_inspection_earlier = false;
					// The flag is set on any id match. The inner loop only breaks when the plain
					// value differs, so an equal value keeps scanning the remaining new ids.
					for(pos1 = 0; pos1 < fds.Length; pos1++) {
						if(fds[pos1] == oldfds[pos0]) {
							handled_by_diag_inspection_earlier = true;
							// These four ids carry extra "s" and "d" keyed entries, which are
							// compared separately from the field's own value.
							if((oldfds[pos0] == 43) || (oldfds[pos0] == 48) || (oldfds[pos0] == 53) || (oldfds[pos0] == 58)) {
								string originalDateStringWaslabelconstrained = CNIcomponent.getStrFromXML(xml, oldfds[pos0] + "s");
								string newValueWaslabelconstrained = mc.getValue(oldfds[pos0] + "s", true, oldfds[pos0], out differenceAddWrapper);
								// A change is recorded only when an old "s" value existed and the
								// new one is missing or different. A new "s" value where none
								// existed before isn't counted here.
								if(originalDateStringWaslabelconstrained != null && (newValueWaslabelconstrained == null || (newValueWaslabelconstrained != null && newValueWaslabelconstrained != originalDateStringWaslabelconstrained))) {
									// getValue may already supply an audit wrapper through its out
									// parameter. A wrapper is built from the field settings only
									// when it didn't, and only for fids found in the sorted field
									// list.
									if(is_log_enabled && differenceAddWrapper == null) {
										field0 = new Field(oldfds[pos0]);
										field1 = ValneVo.SearchList_GetFirstMatching<Field>(field0, mrSettings.fieldListFidSorted, Field.CompareFid());
										if(field1 != null) {
											AuditLog_RecordAction differencingLogUpdate = new AuditLog_RecordAction(mc.acctid, null, false, null, mc.startDateTime, "mcs", 0L, NORMETOAdmin.DataType.MedComp);
											differencingLogUpdate.subDataTypeList = MedComp.getSubDataTypeListForFids(false, new List<Field>() { field1 }, null, out differencingLogUpdate.dataTypeList);
											differenceAddWrapper = new AuditLog_RecordAction.AddWrapper(differencingLogUpdate);
										}
										AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref addWrapper, differenceAddWrapper);
									}
									// Both the "s" and "d" keys are logged together, even though
									// only the "s" values were compared.
									changedfds.Add(oldfds[pos0] + "s");
									changedfds.Add(oldfds[pos0] + "d");
								}
							}
							// Diagnosis fields get the same "s"/"d" comparison. A diagnosis fid
							// that is also one of the four ids above can add its keys twice.
							if(diagFields != null) {
								for(int di = 0; di < diagFields.Length; di++) {
									if(diagFields[di].fid == oldfds[pos0]) {
										string originalDateStringWaslabelconstrained1 = CNIcomponent.getStrFromXML(xml, oldfds[pos0] + "s");
										string newValueWaslabelconstrained1 = mc.getValue(oldfds[pos0] + "s", true, oldfds[pos0], out differenceAddWrapper);
										if(originalDateStringWaslabelconstrained1 != null && (newValueWaslabelconstrained1 == null || (newValueWaslabelconstrained1 != null && newValueWaslabelconstrained1 != originalDateStringWaslabelconstrained1))) {
											if(is_log_enabled && differenceAddWrapper == null) {
												field0 = new Field(oldfds[pos0]);
												field1 = ValneVo.SearchList_GetFirstMatching<Field>(field0, mrSettings.fieldListFidSorted, Field.CompareFid());
												if(field1 != null) {
													AuditLog_RecordAction differencingLogUpdate = new AuditLog_RecordAction(mc.acctid, null, false, null, mc.startDateTime, "mcs", 0L, NORMETOAdmin.DataType.MedComp);
													differencingLogUpdate.subDataTypeList = MedComp.getSubDataTypeListForFids(false, new List<Field>() { field1 }, null, out differencingLogUpdate.dataTypeList);
													differenceAddWrapper = new AuditLog_RecordAction.AddWrapper(differencingLogUpdate);
												}
												AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref addWrapper, differenceAddWrapper);
											}
											changedfds.Add(oldfds[pos0] + "s");
											changedfds.Add(oldfds[pos0] + "d");
										}
										// fids are compared one diagnosis at a time, so the first
										// diagnosis with this fid ends the scan.
										break; // We are done now with this diagnosis
									}
								}
							}
							// The C# string != operator compares values, not references. A null on
							// one side and a value on the other also counts as a change.
							if(mc.getValue(fds[pos1]) != CNIcomponent.getStrFromXML(xml, oldfds[pos0] + "")) {
								differenceAddWrapper = null;

								field0 = new Field(oldfds[pos0]);
								field1 = ValneVo.SearchList_GetFirstMatching<Field>(field0, mrSettings.fieldListFidSorted, Field.CompareFid());
								if(is_log_enabled && field1 != null) {
									AuditLog_RecordAction differencingLogUpdate = new AuditLog_RecordAction(mc.acctid, null, false, null, mc.startDateTime, "mcs", 0L, NORMETOAdmin.DataType.MedComp);
									differencingLogUpdate.subDataTypeList = MedComp.getSubDataTypeListForFids(false, new List<Field>() { field1 }, null, out differencingLogUpdate.dataTypeList);
									differenceAddWrapper = new AuditLog_RecordAction.AddWrapper(differencingLogUpdate);
									AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref addWrapper, differenceAddWrapper);
								}
								changedfds.Add(oldfds[pos0] + "");
								// Once a changed value is recorded, the remaining new ids are not
								// scanned for this old id.
								break;
							}
						}
					}
					// The old id is missing from the new xml. Its "s"/"d" keys are kept if an old
					// "s" value exists, and the id itself is always added so its old value reaches
					// the log.
					if(!handled_by_diag_inspection_earlier) {
						if((oldfds[pos0] == 43) || (oldfds[pos0] == 48) || (oldfds[pos0] == 53) || (oldfds[pos0] == 58)) {
							string originalDateStringWaslabelconstrained = CNIcomponent.getStrFromXML(xml, oldfds[pos0] + "s");
							if(originalDateStringWaslabelconstrained != null) {
								differenceAddWrapper = null;
								field0 = new Field(oldfds[pos0]);
								field1 = ValneVo.SearchList_GetFirstMatching<Field>(field0, mrSettings.fieldListFidSorted, Field.CompareFid());
								if(is_log_enabled && field1 != null) {
									AuditLog_RecordAction differencingLogUpdate = new AuditLog_RecordAction(mc.acctid, null, false, null, mc.startDateTime, "mcs", 0L, NORMETOAdmin.DataType.MedComp);
									differencingLogUpdate.subDataTypeList = MedComp.getSubDataTypeListForFids(false, new List<Field>() { field1 }, null, out differencingLogUpdate.dataTypeList);
									differenceAddWrapper = new AuditLog_RecordAction.AddWrapper(differencingLogUpdate);
									AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref addWrapper, differenceAddWrapper);
								}
								changedfds.Add(oldfds[pos0] + "s");
								changedfds.Add(oldfds[pos0] + "d");
							}
						}
						if(diagFields != null) {
							for(int di = 0; di < diagFields.Length; di++) {
								if(diagFields[di].fid == oldfds[pos0]) {
									string originalDateStringWaslabelconstrained1 = CNIcomponent.getStrFromXML(xml, oldfds[pos0] + "s");
									if(originalDateStringWaslabelconstrained1 != null) {
										differenceAddWrapper = null;
										field0 = new Field(oldfds[pos0]);
										field1 = ValneVo.SearchList_GetFirstMatching<Field>(field0, mrSettings.fieldListFidSorted, Field.CompareFid());
										if(is_log_enabled && field1 != null) {
											AuditLog_RecordAction differencingLogUpdate = new AuditLog_RecordAction(mc.acctid, null, false, null, mc.startDateTime, "mcs", 0L, NORMETOAdmin.DataType.MedComp);
											differencingLogUpdate.subDataTypeList = MedComp.getSubDataTypeListForFids(false, new List<Field>() { field1 }, null, out differencingLogUpdate.dataTypeList);
											differenceAddWrapper = new AuditLog_RecordAction.AddWrapper(differencingLogUpdate);
											AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref addWrapper, differenceAddWrapper);
										}
										changedfds.Add(oldfds[pos0] + "s");
										changedfds.Add(oldfds[pos0] + "d");
									}
									break;
								}
							}
						}
						// A fresh audit wrapper is built for the removed field itself, independent
						// of any wrapper built for its "s"/"d" keys above.
						differenceAddWrapper = null;
						field0 = new Field(oldfds[pos0]);
						field1 = ValneVo.SearchList_GetFirstMatching<Field>(field0, mrSettings.fieldListFidSorted, Field.CompareFid());
						if(is_log_enabled && field1 != null) {
							AuditLog_RecordAction differencingLogUpdate = new AuditLog_RecordAction(mc.acctid, null, false, null, mc.startDateTime, "mcs", 0L, NORMETOAdmin.DataType.MedComp);
							differencingLogUpdate.subDataTypeList = MedComp.getSubDataTypeListForFids(false, new List<Field>() { field1 }, null, out differencingLogUpdate.dataTypeList);
							differenceAddWrapper = new AuditLog_RecordAction.AddWrapper(differencingLogUpdate);
							AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref addWrapper, differenceAddWrapper);
						}
						changedfds.Add(oldfds[pos0] + "");
					}
				}

				// Fields that were not in the old record
				for(pos2 = 0; pos2 < fds.Length; pos2++) {
					// Fields present only in the new xml go to removedfds. They have no old value,
					// so the log later stores "_" for each of their keys.
					bool current_find_matched = oldfids.Contains(fds[pos2]); // Is the field in the old list of fields too?
					if(!current_find_matched) { // Proceed only if the current field wasn't in the "old" list
						if((fds[pos2] == 43) || (fds[pos2] == 48) || (fds[pos2] == 53) || (fds[pos2] == 58)) {
							// Here the "s" value is read from the new record, because the old xml
							// has no entry for this field.
							string originalDateStringWaslabelconstrained = mc.getValue(fds[pos2] + "s", true, fds[pos2], out differenceAddWrapper);
							if(originalDateStringWaslabelconstrained != null) {
								if(is_log_enabled && differenceAddWrapper == null) {
									field0 = new Field(fds[pos2]);
									field1 = ValneVo.SearchList_GetFirstMatching<Field>(field0, mrSettings.fieldListFidSorted, Field.CompareFid());
									if(field1 != null) {
										AuditLog_RecordAction differencingLogUpdate = new AuditLog_RecordAction(mc.acctid, null, false, null, mc.startDateTime, "mcs", 0L, NORMETOAdmin.DataType.MedComp);
										differencingLogUpdate.subDataTypeList = MedComp.getSubDataTypeListForFids(false, new List<Field>() { field1 }, null, out differencingLogUpdate.dataTypeList);
										differenceAddWrapper = new AuditLog_RecordAction.AddWrapper(differencingLogUpdate);
									}
									AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref addWrapper, differenceAddWrapper);
								}
								// As in the first loop, both "s" and "d" keys are listed when an
								// "s" value is present.
								removedfds.Add(fds[pos2] + "s");
								removedfds.Add(fds[pos2] + "d");
							}
						}
						if(diagFields != null) {
							for(int pos3 = 0; pos3 < diagFields.Length; pos3++) {
								if(diagFields[pos3].fid == fds[pos2]) {
									string originalDateStringWaslabelconstrained = mc.getValue(fds[pos2] + "s", true, fds[pos2], out differenceAddWrapper);
									if(originalDateStringWaslabelconstrained != null) {
										if(is_log_enabled && differenceAddWrapper == null) {
											field0 = new Field(fds[pos2]);
											field1 = ValneVo.SearchList_GetFirstMatching<Field>(field0, mrSettings.fieldListFidSorted, Field.CompareFid());
											if(field1 != null) {
												AuditLog_RecordAction differencingLogUpdate = new AuditLog_RecordAction(mc.acctid, null, false, null, mc.startDateTime, "mcs", 0L, NORMETOAdmin.DataType.MedComp);
												differencingLogUpdate.subDataTypeList = MedComp.getSubDataTypeListForFids(false, new List<Field>() { field1 }, null, out differencingLogUpdate.dataTypeList);
												differenceAddWrapper = new AuditLog_RecordAction.AddWrapper(differencingLogUpdate);
											}
											AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref addWrapper, differenceAddWrapper);
										}
										removedfds.Add(fds[pos2] + "s");
										removedfds.Add(fds[pos2] + "d");
									}
									break;
								}
							}
						}
						differenceAddWrapper = null;
						field0 = new Field(fds[pos2]);
						field1 = ValneVo.SearchList_GetFirstMatching<Field>(field0, mrSettings.fieldListFidSorted, Field.CompareFid());
						if(is_log_enabled && field1 != null) {
							AuditLog_RecordAction differencingLogUpdate = new AuditLog_RecordAction(mc.acctid, null, false, null, mc.startDateTime, "mcs", 0L, NORMETOAdmin.DataType.MedComp);
							differencingLogUpdate.subDataTypeList = MedComp.getSubDataTypeListForFids(false, new List<Field>() { field1 }, null, out differencingLogUpdate.dataTypeList);
							differenceAddWrapper = new AuditLog_RecordAction.AddWrapper(differencingLogUpdate);
							AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref addWrapper, differenceAddWrapper);
						}
						// The field id itself is listed for every new-only field, whether or not
						// an "s" value exists.
						removedfds.Add(fds[pos2] + "");
					}
				}

				mcOldVals = null;
				changeAddWrapper = null;
				// The stored values are loaded again as a full object, which becomes the "old"
				// side of the update audit record. insertDataType is always one of these two
				// types, so exactly one of the two loads runs.
				if(insertDataType.Equals(NORMETOAdmin.DataType.MedComp)) mcOldVals = getMedComp(mc.acctid, mc.startDateTime, true, out changeAddWrapper);
				else if(insertDataType.Equals(NORMETOAdmin.DataType.MedCompRx)) mcOldVals = getMedCompRX(mc.acctid, mc.startDateTime, true, out changeAddWrapper);
				// The update is abandoned if the stored values can't be loaded, even though the
				// row was found above.
				if(mcOldVals == null) return false;

				// Then update it
				StringBuilder updateSql = new StringBuilder()
					.Append("update ").Append(tname).Append(" set xml =").Append(validateStr(mc.xml))
					.Append(",empid=").Append(mc.empid).Append(",locid=").Append(locid).Append(",complete=").Append(validateBool(mc.complete))
					.Append(",last_updated=").Append(validateDateTime(now))
					.Append(",mr_end_datetime=").Append(validateDateTime(mc.endDateTime))
					.Append(",mc_fi_coll_xml=").Append(validateStr(NORMETOAdmin.Serialize2<MedComp_FieldInfo_Collection>(mc.McFiColl)))
					.Append(" where acctid=").Append(mc.acctid).Append(" and medical_record_date=").Append(validateDate(mc.startDateTime));

				// Update the record
				success = SqlHandler.MainDatabaseHandler().runUpdate(updateSql.ToString(), false);
				// Zero affected rows still counts as success, so only a negative result from
				// runUpdate fails the update.
				if(success > -1) { // Also accept no changed rows, e.g. when it is saved twice in the same second
								   // if the update was successful and the auditlog is enabled add the data to the auditlog_record_action and auditlog_data_action tables
					if(is_log_enabled) {
						mc.lastModifiedDateTime = now;
						// The audit record carries both the loaded old values and mc, so the
						// stored update keeps a before and after pair.
						AuditLog_RecordAction changeRecord = new AuditLog_RecordAction(mc.acctid, null, false, null, mc.startDateTime, tname, Convert.ToInt64(0), updateSql.ToString(), insertDataType, insertDataViewType, NORMETOAdmin.DataActionType.Update, false, null, mcOldVals, mc); // Saving old values as well
						if(insertDataType.Equals(NORMETOAdmin.DataType.MedComp)) {
							List<Field> changedFields = null;

							bool patientValueSuccess = false, otherSucess = false, recursionErr = false;
							// The old and new records are reflected into object trees and grouped.
							// The changed xml patterns are read only when all three out flags of
							// these constructors are true.
							IxdeLor.ObjectReflection patientSide = new IxdeLor.ObjectReflection(null, null, mcOldVals, null, out patientValueSuccess);
							IxdeLor.ObjectReflection otherSide = new IxdeLor.ObjectReflection(null, null, mc, null, out otherSucess);
							IxdeLor.ObjectReflection.Group groupToDiff = new IxdeLor.ObjectReflection.Group(patientSide, otherSide, out recursionErr);
							if(patientValueSuccess && otherSucess && recursionErr) {
								object innerXml = groupToDiff.getFromPath(new List<string>() { "xml" });
								if(innerXml != null && innerXml is IxdeLor.ObjectField.Group) {
									IxdeLor.ObjectField.Group innerXmlAsGroup = ((IxdeLor.ObjectField.Group)innerXml);
									// Collect the fields of the xml patterns whose value changed
									if(ValneVo.NotNullOrEmpty(innerXmlAsGroup.xmlPattValGroupList)) {
										foreach(XmlPatternAndValue.Group eachPV in innerXmlAsGroup.xmlPattValGroupList) {
											// Only patterns whose value changed are kept. A
											// pattern with no fid, or a fid missing from the field
											// settings, is skipped.
											if(eachPV.getValueChanged() == false) continue;
											int? fidForPatt = CNIcomponent.getFidFromPattern(eachPV.getPattern());
											if(fidForPatt == null) continue;
											field0 = new Field();
											field0.fid = fidForPatt.Value;
											Field matchingField = ValneVo.SearchList_GetFirstMatching<Field>(field0, mrSettings.fieldListFidSorted, Field.CompareFid());
											if(matchingField == null) continue;
											ValneVo.Add(ref changedFields, matchingField);
										}
									}
								}
							}


							// The sub data types of the changed fields replace the list on the
							// update audit record. Nothing is attached when no pattern changed.
							if(ValneVo.NotNullOrEmpty(changedFields)) {
								List<Field> changedFieldsSorted = ValneVo.getNewList<Field>(changedFields);
								ValneVo.Sort<Field>(ref changedFieldsSorted, Field.CompareType());
								List<NORMETOAdmin.DataType> foo;
								ValneVo.AddValuesFromOther<NORMETOAdmin.SubDataType>(ref changeRecord.subDataTypeList, MedComp.getSubDataTypeListForFids(false, changedFields, changedFieldsSorted, out foo));
								changeRecord.subDataTypeList = MedComp.getSubDataTypeListForFids(false, changedFields, changedFieldsSorted, out foo);
							}
						}

						AuditLog_RecordAction.add(changeRecord);
					}

					// The log row is written only when at least one key was collected. Otherwise
					// the update path returns true at once.
					if(changedfds.Count > 0 || removedfds.Count > 0) {
						// The accumulated per-field audit data types are stored as a Copy action
						// before the log row is inserted.
						if(is_log_enabled) AuditLog_RecordAction.convertAndAdd2(addWrapper, NORMETOAdmin.DataActionType.Copy, "Copying", "differences to log");
						
						for(int pos6 = 0; pos6 < changedfds.Count; pos6++) {
							// For each changed key, its old value is taken from the stored xml and
							// wrapped by makexml under that key.
							xmlAdd.Append(CNIcomponent.makexml(CNIcomponent.getStrFromXML(xml, changedfds[pos6]), changedfds[pos6]));
						}
						for(int pos7 = 0; pos7 < removedfds.Count; pos7++) {
							// New-only keys are written with the "_" value, since they had no
							// previous value.
							xmlAdd.Append(CNIcomponent.makexml("_", removedfds[pos7]));
						}

						string logtablenumberpart = "";
						int new_mod_count_as_byte = 0;
						// Only the "mcs" table gets the Mcslognum suffix on its log table name.
						// For example, "3" targets "mcs_log3".
						if(tname == "mcs") {
							string rval = Mcslognum;
							logtablenumberpart = rval;
							int rval_as_int;
							// The suffix is used as given, but the audit count is set only when it
							// parses as a non-negative integer. For instance, "abc" still targets
							// "mcs_logabc" while the count stays 0.
							if(!string.IsNullOrEmpty(rval)) { if(Int32.TryParse(rval, out rval_as_int) && rval_as_int > -1) { new_mod_count_as_byte = rval_as_int; } }
						}

						// Log the changes, the mrlog... or the mcrxlog etc
						string logSql = new StringBuilder()
						.Append("INSERT INTO ").Append(tname).Append("_log").Append(logtablenumberpart).Append(" (acctid, empid, host, mc_date, time, xml, mr_start_time) VALUES (")
						.Append(mc.acctid).Append(", ").Append(empid).Append(", ").Append(validateStr(hostname)).Append(", ").Append(validateDate(mc.startDateTime)).Append(", ").Append(validateDateTime(now)).Append(", ").Append(validateStr(xmlAdd.ToString())).Append(",").Append(validateTime(mc.startDateTime)).Append(')').ToString();

						// From here, success refers to the log insert, and that result decides the
						// method's return value.
						success = SqlHandler.MainDatabaseHandler().runUpdate(logSql, false);

						// if the insert was successful and the auditlog is enabled add the data to the auditlog_record_action and auditlog_data_action tables
						if(is_log_enabled && success == 1) {
							// The new log row's id is found as the highest id matching every
							// inserted column, including the same now timestamp.
							StringBuilder logSqlForID = new StringBuilder().Append("select max(")
								.Append(tname).Append("_log_id) from ").Append(tname).Append("_log").Append(logtablenumberpart).Append(" where acctid=")
								.Append(mc.acctid).Append(" and empid=").Append(empid)
								.Append(" and host=").Append(validateStr(hostname))
								.Append(" and mc_date=").Append(validateDate(mc.startDateTime))
								.Append(" and time=").Append(validateDateTime(now))
								.Append(" and mr_start_time=").Append(validateTime(mc.startDateTime));
							DatabaseReader drr = SqlHandler.MainDatabaseHandler().runQuery(logSqlForID.ToString());
							if(drr != null && drr.Read()) {
								// The log id and the xml fragment become a MedCompLog object,
								// which is the audited value of the log insert.
								int mccurrentlogid = drr.GetInt32(0, null);
								DatabaseReader.close(drr);
								MedCompLog mccurrentlog = new MedCompLog(now, empid, mc.acctid, mc.startDateTime, mccurrentlogid, xmlAdd.ToString(), hostname);
								AuditLog_RecordAction newRecord = new AuditLog_RecordAction(mc.acctid, null, false, mccurrentlogid, mc.startDateTime, tname + "_log", Convert.ToInt64(new_mod_count_as_byte), logSql, insertLogDataType, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Insert, false, null, null, mccurrentlog);
								// Copy the data type list from the differences
								if(addWrapper != null && addWrapper.auditLog != null) ValneVo.AddRange<NORMETOAdmin.SubDataType>(ref newRecord.subDataTypeList, addWrapper.auditLog.subDataTypeList);
								AuditLog_RecordAction.add(newRecord);
							} else DatabaseReader.close(drr);
						}
						
						// The update counts as successful only when the log insert affected
						// exactly one row.
						return success == 1;
					} else return true;
				} else return false;
			}
		}
		/// <summary>
		/// Deletes use the shared overload with the "mcs" table.
		/// </summary>
		public bool deleteMC(int acctid, DateTime? med_rec_date, int empid, string hostname) { return deleteMC(acctid, med_rec_date, empid, hostname, "mcs"); }
		/// <summary>
		/// Same as deleteMC, but against the "mcrx" table.
		/// </summary>
		public bool deleteMCRX(int acctid, DateTime? med_rec_date, int empid, string hostname) { return deleteMC(acctid, med_rec_date, empid, hostname, "mcrx"); }
	}
}
