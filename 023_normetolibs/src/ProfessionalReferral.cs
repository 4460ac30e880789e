/*
 * Maps a professional referral record between memory, SQL rows and XML, and keeps its visit count
 * in step with the claims that use it. Rows are read column by column through
 * setMemberFromSqlValue and written through getDerivedSqlValues, while CopyXmlSerializedMembers
 * covers the fields that have no SQL column. The two static prompt methods take an HCFA claim and
 * reload the referral by id. After the user confirms, they move one visit between the remaining
 * count and the list of (invoice id, insurance id) pairs that have used the referral.
 * printClaimInfo builds the claim text for those prompts, and getField and makeXML map
 * proRefFields values to one-letter XML tags.
 */
namespace normeto.libs {
	using System;
	using System.Collections.Generic;
	using System.Text;
	using System.Windows.Forms;
	using normeto.opti.utilities;
	using NORMETO_Interface;
	using GaldeRel;
	using DORSAREN;
	using VelteRix;
	using Newtonsoft.Json;

	public partial class ProfessionalReferral : NORMETOObject, I_AuditLog_Data {

		public ProfessionalReferral() : base() {
		}

		/// <summary>
		/// New referrals start with one authorized and one remaining visit and an effective window
		/// from now to one year later; both window enabled flags keep their default of false.
		/// </summary>
		public ProfessionalReferral(int insId, int insPlanId) : this() {
			this.insId = insId;
			this.insPlanId = insPlanId;
			this.numberOfVisitsAuthorized = 1;
			this.numberOfVisitsRemaining = 1;
			DateTime now = DateTime.Now;
			this.effectiveStartDateTime = now;
			this.effectiveEndDateTime = now.AddYears(1);
		}

		/// <summary>
		/// Sealed entry point that copies the id and does a full, not partial, clone; a
		/// non-ProfessionalReferral source is ignored.
		/// </summary>
		public sealed override void Copy(NORMETOObject source) {
			if(source == null || !(source is ProfessionalReferral)) return;
			Copy(((ProfessionalReferral) source), true, false);
		}

		/// <summary>
		/// Routes the base-typed overload to the typed Copy below, ignoring null or foreign
		/// sources.
		/// </summary>
		public override void Copy(NORMETOObject source, bool copyId, bool partialClone) {
			if(source == null || !(source is ProfessionalReferral)) return;
			Copy(((ProfessionalReferral) source), copyId, partialClone);
		}

		/// <summary>
		/// Copies every declared field, then calls BaseCopy last so base members and the optional
		/// id come from the same source.
		/// </summary>
		public virtual void Copy(ProfessionalReferral source, bool copyId, bool partialClone) {
			if(source == null) return;
			this.name = source.name;
			this.active = source.active;
			this.providerEmpid = source.providerEmpid;
			this.insId = source.insId;
			this.insPlanId = source.insPlanId;
			this.provTypeQualifier = source.provTypeQualifier;
			this.provLastName = source.provLastName;
			this.provFirstName = source.provFirstName;
			this.provMiddleName = source.provMiddleName;
			this.provSuffix = source.provSuffix;
			this.provNpi = source.provNpi;
			this.authTypeQualifier = source.authTypeQualifier;
			this.authNumber = source.authNumber;
			this.numberOfVisitsAuthorized = source.numberOfVisitsAuthorized;
			this.numberOfVisitsRemaining = source.numberOfVisitsRemaining;
			this.effectiveStartDateTimeEnabled = source.effectiveStartDateTimeEnabled;
			this.effectiveStartDateTime = source.effectiveStartDateTime;
			this.effectiveEndDateTimeEnabled = source.effectiveEndDateTimeEnabled;
			this.effectiveEndDateTime = source.effectiveEndDateTime;
			this.injuryDate = source.injuryDate;
			// The three lists go through cloneList instead of being assigned, so this object does
			// not share list instances with the source; the flags passed depend on partialClone.
			this.authBillList = VelteRix.BasicUtilities.cloneList(source.authBillList, partialClone, !partialClone, partialClone);
			this.authDiagList = VelteRix.BasicUtilities.cloneList(source.authDiagList, partialClone, !partialClone, partialClone);
			this.useClaimIdList = VelteRix.BasicUtilities.cloneList(source.useClaimIdList, partialClone, !partialClone, partialClone);
			BaseCopy((NORMETOObject) source, copyId, partialClone);
		}

		/// <summary>
		/// Copies exactly the members that lack [XmlIgnore] in the designer fields; the SQL-backed
		/// members such as active, insId, visit counts and effective dates are left untouched.
		/// </summary>
		protected override void CopyXmlSerializedMembers(NORMETOObject source) {
			if(source == null || !(source is ProfessionalReferral)) return;
			ProfessionalReferral source0 = ((ProfessionalReferral) source);
			this.name = source0.name;
			this.providerEmpid = source0.providerEmpid;
			this.provTypeQualifier = source0.provTypeQualifier;
			this.provLastName = source0.provLastName;
			this.provFirstName = source0.provFirstName;
			this.provMiddleName = source0.provMiddleName;
			this.provSuffix = source0.provSuffix;
			this.provNpi = source0.provNpi;
			this.authTypeQualifier = source0.authTypeQualifier;
			this.authNumber = source0.authNumber;
			this.numberOfVisitsAuthorized = source0.numberOfVisitsAuthorized;
			// Unlike Copy, these lists are assigned by reference, so both objects share the same
			// list instances afterwards.
			this.authBillList = source0.authBillList;
			this.authDiagList = source0.authDiagList;
			this.injuryDate = source0.injuryDate;
			BaseCopyXmlSerializedMembers(source0);
		}

		public override int GetHashCode() {
			return base.BaseGetHashCode();
		}

		public override bool Equals(object obj) {
			if(obj == null) return false;
			else if(!(obj is ProfessionalReferral)) return false;
			else return this.Equals((ProfessionalReferral) obj);
		}

		public bool Equals(ProfessionalReferral other) {
			if(other == null) return false;
			return Equals(this, other);
		}

		/// <summary>
		/// Compares the listed fields in order and returns false at the first mismatch; lists go
		/// through ValneVo.ListEquals and the final step defers to the base comparison.
		/// </summary>
		public static bool Equals(ProfessionalReferral a, ProfessionalReferral b) {
			if(a == null && b == null) return true;
			else if((a == null && b != null) || (a != null && b == null)) return false;
			else if(!string.Equals(a.name, b.name)) return false;
			else if(!object.Equals(a.active, b.active)) return false;
			else if(!object.Equals(a.providerEmpid, b.providerEmpid)) return false;
			else if(!object.Equals(a.insId, b.insId)) return false;
			else if(!object.Equals(a.insPlanId, b.insPlanId)) return false;
			else if(!string.Equals(a.provTypeQualifier, b.provTypeQualifier)) return false;
			else if(!string.Equals(a.provLastName, b.provLastName)) return false;
			else if(!string.Equals(a.provNpi, b.provNpi)) return false;
			else if(!string.Equals(a.authTypeQualifier, b.authTypeQualifier)) return false;
			else if(!string.Equals(a.authNumber, b.authNumber)) return false;
			else if(!object.Equals(a.numberOfVisitsAuthorized, b.numberOfVisitsAuthorized)) return false;
			else if(!object.Equals(a.numberOfVisitsRemaining, b.numberOfVisitsRemaining)) return false;
			else if(!object.Equals(a.effectiveStartDateTimeEnabled, b.effectiveStartDateTimeEnabled)) return false;
			else if(!DateTime.Equals(a.effectiveStartDateTime, b.effectiveStartDateTime)) return false;
			else if(!object.Equals(a.effectiveEndDateTimeEnabled, b.effectiveEndDateTimeEnabled)) return false;
			else if(!DateTime.Equals(a.effectiveEndDateTime, b.effectiveEndDateTime)) return false;
			else if(!ValneVo.ListEquals(a.authBillList, b.authBillList)) return false;
			else if(!ValneVo.ListEquals(a.authDiagList, b.authDiagList)) return false;
			else if(!ValneVo.ListEquals(a.useClaimIdList, b.useClaimIdList)) return false;
			else if(!object.Equals(a.injuryDate, b.injuryDate)) return false;
			else return NORMETOObject.Equals(a, b);
		}

		/// <summary>
		/// Fills one member per SQL column; names not matched here fall through to the base
		/// handler.
		/// </summary>
		public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal) {
			switch(col.name) {
				case "active":
					this.active = ((bool) colVal.value);
					break;
				case "insid":
					this.insId = ((int) colVal.value);
					break;
				case "plan_insid":
					this.insPlanId = ((int) colVal.value);
					break;
				case "visits_remaining":
					this.numberOfVisitsRemaining = ((int) colVal.value);
					break;
				case "effective_start_datetime_active":
					this.effectiveStartDateTimeEnabled = ((bool) colVal.value);
					break;
				case "effective_start_datetime":
					this.effectiveStartDateTime = ((DateTime) colVal.value);
					break;
				case "effective_end_datetime_active":
					this.effectiveEndDateTimeEnabled = ((bool) colVal.value);
					break;
				case "effective_end_datetime":
					this.effectiveEndDateTime = ((DateTime) colVal.value);
					break;
				// The column is cleared first, so an empty or null value leaves useClaimIdList
				// null instead of keeping stale pairs.
				case "used_invoice_id_list":
					this.useClaimIdList = null;
					string tempStr2 = (string) colVal.value;
					if(string.IsNullOrEmpty(tempStr2)) break;
					// Entries are comma separated and empty pieces are dropped, so a stored value
					// with leading and trailing commas still yields one entry per pair.
					List<string> sList2 = normeto.opti.utilities.NORMETOString.Split(tempStr2, new string[]{","}, StringSplitOptions.RemoveEmptyEntries);
					if(!ValneVo.NotNullOrEmpty(sList2)) break;
					foreach(string str2 in sList2) {
						int iid2 = CNIcomponent.getIntFromXML(str2, "iv");
						int did2 = CNIcomponent.getIntFromXML(str2, "in");
						// Pairs where either id is below 1 are skipped; a piece holding invoice 5
						// and insurance 3 becomes ClaimID(5, 3).
						if(iid2 < 1 || did2 < 1) continue;
						ValneVo.AddValue<ProfessionalReferral.ClaimID>(ref this.useClaimIdList, new ProfessionalReferral.ClaimID(iid2, did2));
					}
					break;
				default:
					setBaseMemberFromSqlValue(col, colVal);
					break;
			}
		}

		/// <summary>
		/// Adds the values this class writes or filters on for the given action; an incoming null
		/// collection is replaced with a new one.
		/// </summary>
		public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded) {
			if(queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();
			Boolean goCol;
			// Key columns are added for inserts, updates and for selects that do not filter by id;
			// acctid is included only when it is at least 1.
			if((sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) {
				goCol = true;
				if(this.acctid < 1) goCol = false;
				// Inserts and updates need an account, so an acctid below 1 throws instead of
				// writing an unowned row.
				if((sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) && !goCol) throw new Exception();
				SqlColumn col;
				if(goCol) {
					col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), SqlColumnList, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.acctid)));
				}
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("insid"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.insId)));
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("plan_insid"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.insPlanId)));
			}
			// numberOfVisitsAuthorized has no column in SqlColumnListStatic, so only the remaining
			// count is written here.
			if(sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) {
				SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("active"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.active)));
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("visits_remaining"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.numberOfVisitsRemaining)));
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("effective_start_datetime_active"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.effectiveStartDateTimeEnabled)));
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("effective_start_datetime"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.effectiveStartDateTime)));
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("effective_end_datetime_active"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.effectiveEndDateTimeEnabled)));
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("effective_end_datetime"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.effectiveEndDateTime)));
				// The code lists come from the temp column list, not the main column list.
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("diag_code_list"), SqlTempColumnListStatic, SqlColumn.CompareName());
				// Codes are written comma-wrapped: diag codes "X", "" and "Y" give ",X,Y,". Empty
				// codes are skipped, and if every code is empty the leading comma is removed, so
				// the result is an empty string.
				StringBuilder sb = new StringBuilder();
				if(ValneVo.NotNullOrEmpty(this.authDiagList)) {
					Boolean nonEmpty = false;
					sb.Append(",");
					for(int i = 0; i < this.authDiagList.Count; i++) {
						DiagCode dc = this.authDiagList[i];
						if(string.IsNullOrEmpty(dc.code)) continue;
						sb.Append(dc.code);
						sb.Append(",");
						if(!nonEmpty) nonEmpty = true;
					}
					if(!nonEmpty) sb.Remove(0, sb.Length);
				}
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, sb.ToString())));
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("bill_code_list"), SqlTempColumnListStatic, SqlColumn.CompareName());
				sb = new StringBuilder();
				if(ValneVo.NotNullOrEmpty(this.authBillList)) {
					Boolean nonEmpty = false;
					sb.Append(",");
					for(int i = 0; i < this.authBillList.Count; i++) {
						Billing b = this.authBillList[i];
						if(string.IsNullOrEmpty(b.procid)) continue;
						sb.Append(b.procid);
						sb.Append(",");
						if(!nonEmpty) nonEmpty = true;
					}
					if(!nonEmpty) sb.Remove(0, sb.Length);
				}
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, sb.ToString())));
			}
		}

		/// <summary>
		/// Returns an id-only column set, with conditions on account, insert GUID and both
		/// insurance ids that pick out the row from this object's values.
		/// </summary>
		public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl) {
			SqlColumn idCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), ProfessionalReferral.SqlColumnListStatic, SqlColumn.CompareName());
			colColl = new SqlColumnCollection();
			colColl.setColumn(idCol);
			SqlColumn acctCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), ProfessionalReferral.SqlColumnListStatic, SqlColumn.CompareName());
			SqlColumn insertGuidCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("insert_guid"), ProfessionalReferral.SqlColumnListStatic, SqlColumn.CompareName());
			SqlColumn insIdCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("insid"), ProfessionalReferral.SqlColumnListStatic, SqlColumn.CompareName());
			SqlColumn planInsIdCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("plan_insid"), ProfessionalReferral.SqlColumnListStatic, SqlColumn.CompareName());
			condColl = new SqlQueryConditionCollection();
			condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(acctCol, this.acctid)));
			condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(insertGuidCol, this.sqlInsertGuid)));
			condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(insIdCol, this.insId)));
			condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(planInsIdCol, this.insPlanId)));
		}

		public bool sqlUpdateVisitsRemaining() {
			return false;
		}

		/// <summary>
		/// Returns true when the claim has no referral or already counts against it, and false
		/// after any failed lookup, refusal or write. In each false case a warning is shown
		/// whenever a message was collected.
		/// </summary>
		public static bool promptDecrementVisitsRemaining(HCFA_data hcfaData) {
			if(hcfaData == null || hcfaData.profRefrlId == null || hcfaData.profRefrlId.Value < 1) {
				return true;//nothing to do, not an error
			}
			bool doContinue = true;//returns false if any sql operation fails
			// select current version from sql
			SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList(SqlColumnListStatic));
			// used_invoice_id_list is a temp column, so it must be added to the select explicitly
			// for the claim pairs to load.
			colColl.colList.Add(ValneVo.SearchList_GetFirstMatching(new SqlColumn("used_invoice_id_list"), SqlTempColumnListStatic, SqlColumn.CompareName()));
			SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
			SqlColumn idCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), SqlColumnListStatic, SqlColumn.CompareName());
			condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(idCol, hcfaData.profRefrlId)));
			StringBuilder msgSb = new StringBuilder();
			ProfessionalReferralList profRefrlList = new ProfessionalReferralList();
			if(!profRefrlList.sqlSelect(null, colColl, condColl, false)) {
				doContinue = false;
				msgSb.Append("The referral assigned to this claim can't be found.\r\nIt's possible it was deleted.\r\nPlease delete the claim and regenerate it from the invoice.\r\n");
			} else {
				// if current version has remaining visits
				ProfessionalReferral pr = profRefrlList.list[0];
				// The claim is keyed by its invoice id and insurance id, so calling this again for
				// the same claim does not use a second visit.
				if(ValneVo.Contains(pr.useClaimIdList, new ProfessionalReferral.ClaimID(hcfaData.invoiceid, hcfaData.insid))) {
					return true;//exit: already a part of list, no need to decrement.
				} else if(pr.numberOfVisitsRemaining < 1) {
					doContinue = false;
					msgSb.Append("The referral assigned to this claim has no more visits remaining.\r\nPlease delete the claim and regenerate it from the invoice.\r\n");
				} else {
					// prompt to decrement visitsRemaining
					StringBuilder promptSb = new StringBuilder();
					promptSb.Append("A referral has been set for this claim.\r\n");
					promptSb.Append("Would you like to decrement the number of visits remaining?\r\n");
					promptSb.Append("Choosing to not use the assigned referral will require you to delete the claim and regenerate it from the invoice.\r\n\r\n");
					printClaimInfo(promptSb, hcfaData);
					// Answers 0 and 2 are treated as declining the referral; any other answer goes
					// on to the re-check below.
					int answer = normeto.opti.utilities.CustomMessageBox.ShowBox("Referral", promptSb.ToString(), new string[]{"Yes", "No"},0);
					if(answer == 0 || answer == 2) {
						doContinue = false;
						msgSb.Append("Since you don't want to use the referral that has already been set for the claim,\r\n please delete the claim and regenerate it from the invoice.\r\n");
					} else if(!pr.sqlSelect<ProfessionalReferral>() && pr.outsideSave == OutsideSave.Deleted) {// re-select current version, because the number of remaining visits is hard to lock
						doContinue = false;
						msgSb.Append("The referral has since been deleted.\r\nPlease delete the claim and regenerate it from the invoice.\r\n");
					} else if(pr.numberOfVisitsRemaining < 1) {
						doContinue = false;
						msgSb.Append("The referral has no more visits remaining.\r\nIt has either been edited or used with another claim since.\r\nPlease delete the claim and regenerate it from the invoice.\r\n");
					}
					if(doContinue) {
						// decrement visitsRemaining
						SqlQueryConditionCollection declinedCondColl = new SqlQueryConditionCollection();
						declinedCondColl.disableAutoColumn = true;
						// Example: 3 remaining with the pair (10, 2) listed, for claim (11, 2),
						// gives 2 remaining and both pairs listed.
						pr.numberOfVisitsRemaining--;
						ValneVo.AddValue(ref pr.useClaimIdList, new ClaimID(hcfaData.invoiceid, hcfaData.insid));
						SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("visits_remaining"), SqlColumnListStatic, SqlColumn.CompareName());
						declinedCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, pr.numberOfVisitsRemaining)));
						col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("used_invoice_id_list"), SqlTempColumnListStatic, SqlColumn.CompareName());
						// The whole pair list is rewritten each time, comma-wrapped like the code
						// lists, so the stored text always matches useClaimIdList.
						StringBuilder idSB = new StringBuilder();
						if(ValneVo.NotNullOrEmpty(pr.useClaimIdList)) {
							idSB.Append(",");
							foreach(ClaimID cid in pr.useClaimIdList) idSB.Append(CNIcomponent.makexml(cid.invoiceId, "iv") + CNIcomponent.makexml(cid.insId, "in") + ",");
						}
 						declinedCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, idSB.ToString())));
						// declinedCondColl holds the columns to set and condColl still holds the
						// id condition, so only this referral's row is updated.
						if(!pr.sqlUpdate<ProfessionalReferral>(declinedCondColl, condColl, true, false)) {
							doContinue = false;
							msgSb.Append("Failed to decrement the visits remaining for the referral.\r\nPlease try again.\r\n");
						}
					}
				}
			}
			// No warning is shown for a false result when no message was collected.
			if(!doContinue && msgSb.Length > 0) CustomMessageBox.ShowBox("Warning", msgSb.ToString());
			return doContinue;
		}

		/// <summary>
		/// Reverses promptDecrementVisitsRemaining for one claim: it gives the visit back and
		/// removes the claim's pair. Unlike the decrement path, it returns nothing, and a declined
		/// prompt or an already full count exits silently.
		/// </summary>
		public static void promptIncrementVisitsRemaining(HCFA_data hcfaData) {
			if(hcfaData == null || hcfaData.profRefrlId == null || hcfaData.profRefrlId.Value < 1) return;//nothing to do, not an error
			bool doContinue = true;//returns false if any sql operation fails
			// select current version from sql
			SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList(SqlColumnListStatic));
			colColl.colList.Add(ValneVo.SearchList_GetFirstMatching(new SqlColumn("used_invoice_id_list"), SqlTempColumnListStatic, SqlColumn.CompareName()));
			SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
			SqlColumn idCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), SqlColumnListStatic, SqlColumn.CompareName());
			condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(idCol, hcfaData.profRefrlId)));
			StringBuilder msgSb = new StringBuilder();
			ProfessionalReferralList profRefrlList = new ProfessionalReferralList();
			if(!profRefrlList.sqlSelect(null, colColl, condColl, false)) {
				doContinue = false;
				msgSb.Append("The referral assigned to this claim can't be found.\r\nIt's possible it was deleted.\r\n");
			} else {
				ProfessionalReferral pr = profRefrlList.list[0];
				// A claim that never used the referral has nothing to return, so the method exits
				// without prompting.
				if(!ValneVo.Contains(pr.useClaimIdList, new ClaimID(hcfaData.invoiceid, hcfaData.insid))) {
					return;//exit: claim id not used, nothing to increment.
				} else if((pr.numberOfVisitsRemaining+1) > pr.numberOfVisitsAuthorized) {
					return;//exit: no room for another visit (this shouldn't really happen)
				} else {
					// prompt to increment visitsRemaining
					StringBuilder promptSb = new StringBuilder();
					promptSb.Append("A referral has been set for this claim.\r\n");
					promptSb.Append("Would you like to increment the number of visits remaining to correct it?\r\n\r\n");
					printClaimInfo(promptSb, hcfaData);
					int answer = normeto.opti.utilities.CustomMessageBox.ShowBox("Referral", promptSb.ToString(), new string[]{"Yes", "No"},0);
					if(answer == 0 || answer == 2) return;//exit: don't need to increment.
					// re-select current version, because the number of remaining visits is hard to lock
					if(!pr.sqlSelect<ProfessionalReferral>() && pr.outsideSave == OutsideSave.Deleted) {
						doContinue = false;
						msgSb.Append("The referral has since been deleted.\r\n");
					} else if((pr.numberOfVisitsRemaining+1) > pr.numberOfVisitsAuthorized) {
						return;
					}
					if(doContinue) {
						// increment visitsRemaining
						SqlQueryConditionCollection declinedCondColl = new SqlQueryConditionCollection();
						declinedCondColl.disableAutoColumn = true;
						pr.numberOfVisitsRemaining++;
						// When this was the only listed pair, the list text written below is an
						// empty string.
						ValneVo.Remove(pr.useClaimIdList, new ClaimID(hcfaData.invoiceid, hcfaData.insid));
						SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("visits_remaining"), pr.SqlColumnList, SqlColumn.CompareName());
						declinedCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, pr.numberOfVisitsRemaining)));
					 	col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("used_invoice_id_list"), SqlTempColumnListStatic, SqlColumn.CompareName());
						StringBuilder idSB = new StringBuilder();
						if(ValneVo.NotNullOrEmpty(pr.useClaimIdList)) {
							idSB.Append(",");
							foreach(ClaimID cid in pr.useClaimIdList) idSB.Append(CNIcomponent.makexml(cid.invoiceId, "iv") + CNIcomponent.makexml(cid.insId, "in") + ",");
						}
 						declinedCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, idSB.ToString())));
						// The write is filtered by the same id condition used for the first
						// select.
						if(!pr.sqlUpdate<ProfessionalReferral>(declinedCondColl, condColl, true, false)) {
							doContinue = false;
							msgSb.Append("Failed to increment the visits remaining for the referral.\r\nPlease try again.\r\n");
						}
					}
				}
			}
			if(!doContinue && msgSb.Length > 0) CustomMessageBox.ShowBox("Warning", msgSb.ToString());
		}

		/// <summary>
		/// Appends one line per known part of the claim; parts with a zero id or no value are left
		/// out, and null arguments append nothing.
		/// </summary>
		private static void printClaimInfo(StringBuilder msgSb, HCFA_data hcfaData) {
			if(msgSb == null || hcfaData == null) return;
			if(hcfaData.day != null) msgSb.Append("Date: ").Append(hcfaData.day.Value.ToString("MM/dd/yyyy")).Append("\r\n");
			if(hcfaData.locid > 0) {
				string location = NORMETOAdmin.Admin.getLocationName(hcfaData.locid);
				if(!string.IsNullOrEmpty(location)) msgSb.Append("Location: ").Append(location).Append("\r\n");
			}
			if(hcfaData.acctid > 0) {
				AuditLog_RecordAction.AddWrapper patientAddWrapper = null;
				// Looking up the patient name returns an audit wrapper, which is logged as a Print
				// action once the name is on the prompt.
				string patient = NORMETOAdmin.Admin.getPatientName(hcfaData.acctid, out patientAddWrapper);
				//aggregate the Audit Log record action entries so we only have to print one record->save to database
				msgSb.Append("Patient: ").Append(patient).Append(" (").Append(hcfaData.acctid).Append(")").Append("\r\n");
				AuditLog_RecordAction.convertAndAdd2(patientAddWrapper, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
			}
			if(hcfaData.insid > 0) {
				Insurance ins = NORMETOAdmin.Admin.getInsurance(hcfaData.insid);
				if(ins != null) {
					msgSb.Append("Insurance: ");
					// A plan with a parent prints the parent's name and then the plan name. If the
					// parent lookup returns null, the line reads "Insurance: , Plan: " followed by
					// the plan name.
					if(ins.ParentId > 0) {
						Insurance ins2 = NORMETOAdmin.Admin.getInsurance(ins.ParentId);
						if(ins2 != null) msgSb.Append(ins2.Name);
						msgSb.Append(", Plan: ").Append(ins.PlanName).Append("\r\n");
					}
					else msgSb.Append(ins.Name).Append("\r\n");
				}
			}
			// The printed flag is always added, even when no other line was.
			msgSb.Append("Printed: ").Append(hcfaData.printed? "Yes": "No").Append("\r\n");
		}

		/// <summary>
		/// Reads one referral field from XML by its tag, returning "" for empty input or a missing
		/// tag, never null.
		/// </summary>
		public static string getField(ProfessionalReferral.proRefFields field, string xml) {
			if(string.IsNullOrEmpty(xml)) return "";
			// The tag is the letter at the enum's offset from 'a': Name (0) gives "a", NPI (2)
			// gives "c", and ClinicName (25) gives "z", so the 26 values use up a to z.
			string tag = ((char)(int) ('a' + (int) field)).ToString();
			string str = CNIcomponent.getStrFromXML(xml, tag.ToString());
			if(str == null) return "";
			else return str;
		}

		/// <summary>
		/// Writes a value under the same one-letter tag that getField reads, so the two round-trip.
		/// </summary>
		public static string makeXML(ProfessionalReferral.proRefFields field, string val) {
			return CNIcomponent.makexml(val, ((char)(int) ('a' + (int) field)).ToString());
		}

		/// <summary>
		/// Returns null when audit logging is disabled. Otherwise the record is typed as a
		/// professional referral, filled by this object's setAuditLog, and then given the action,
		/// conditions and before and after data by the base.
		/// </summary>
		public AuditLog_RecordAction getAuditLog(SqlHandler.SqlActionType sqlActionType, NORMETOAdmin.DataViewType dataViewType, SqlQueryConditionCollection condColl, object preDataObj, object postDataObj) {
			if(!AuditLog_Status.auditLogIsEnabled()) return null;
			AuditLog_RecordAction arAction = new AuditLog_RecordAction(true);
			arAction.dataType = NORMETOAdmin.DataType.ProfessionalReferral;
			arAction.dataViewType = dataViewType;
			setAuditLog(arAction);
			NORMETOObject.setAuditLog(arAction, sqlActionType, condColl, preDataObj, postDataObj);
			return arAction;
		}

		/// <summary>
		/// The multi-select record carries only the data type and the conditions, with no before or
		/// after data.
		/// </summary>
		public AuditLog_RecordAction getAuditLogForMultiSelect(SqlQueryConditionCollection condColl) {
			if(!AuditLog_Status.auditLogIsEnabled()) return null;
			AuditLog_RecordAction arAction = new AuditLog_RecordAction(true);
			arAction.dataType = NORMETOAdmin.DataType.ProfessionalReferral;
			NORMETOObject.setAuditLogForMultiSelect(arAction, condColl);
			return arAction;
		}
	}
}
