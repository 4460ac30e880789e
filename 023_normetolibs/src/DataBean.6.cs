/*
 * Reads VSP eligibility, list, claim and authorization data from the main database through
 * SqlHandler, and records audit-log entries for the queries that touch account data, returning the
 * audit wrappers through out parameters. Most single-reader methods follow one pattern: run the
 * query, close the reader and return an empty value when it is null or has no first row, otherwise
 * read rows in a do/while loop and close it. Some PMI upgrade code maps are fixed string pairs.
 * The others are built by getPMIUpgradeCodeQuery, which joins vsp_lists to a per-type table, and
 * read into pairs by createPMIUpgradeMap.
 */
using System;
using System.Data;
using NORMETO.VSP;
using normeto.opti.utilities;
using System.Collections.Generic;

namespace normeto.libs
{
	public partial class DataBean
	{

		/// <summary>
		/// Returns a DataSet with up to three tables: "Main" (the eligibility row), "Child1" (its
		/// benefits) and "Child2" (the services of those benefits). One audit wrapper per query is
		/// appended to alAddWrapList, and each is created before its query runs.
		/// </summary>
		public DataSet getEligibility_AllFields(int eligID, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
		{
			alAddWrapList = null;
			int acctid = 0;
			// Looks up the owning account first so every audit entry below can carry it; if no row
			// is found acctid stays 0.
			DatabaseReader dbReader = SqlHandler.MainDatabaseHandler().runQuery("select acctid from vsp_eligibility where id=" + eligID.ToString());
			if (dbReader != null && dbReader.Read())
			     acctid = dbReader.GetInt32(0);
			DatabaseReader.close(dbReader);


			string eligQuery = "SELECT * FROM vsp_eligibility WHERE id=" + eligID.ToString();
			string eligBenQuery = "SELECT * FROM vsp_eligibility_benefits WHERE elig_id=" + eligID.ToString();

			AuditLog_RecordAction.AddWrapper alAddWrapElig = null;
			// A zero or negative acctid is passed as 0, and then the third argument is true, the
			// case the inline comment marks as write-thru.
			alAddWrapElig = AuditLog_RecordAction.add(acctid > 0 ? acctid : 0, null, (acctid <= 0)/*write-thru*/, null, null, "vsp_eligibility", 0, NORMETOAdmin.DataType.VspEligibility, eligQuery, NORMETOAdmin.DataActionType.Query);
			AuditLog_RecordAction.AddWrapper.set(alAddWrapElig, "VSP Eligibility");
			normeto.opti.utilities.ValneVo.Add(ref alAddWrapList, alAddWrapElig);

			// Unlike the eligibility entry, the benefits entry also passes eligID as the fourth
			// argument.
			alAddWrapElig = AuditLog_RecordAction.add(acctid > 0 ? acctid : 0, null, (acctid <= 0)/*write-thru*/, eligID, null, "vsp_eligibility_benefits", 0, NORMETOAdmin.DataType.VspEligibilityBenefit, eligBenQuery, NORMETOAdmin.DataActionType.Query);
			AuditLog_RecordAction.AddWrapper.set(alAddWrapElig, "VSP Eligibility Benefits");
			normeto.opti.utilities.ValneVo.Add(ref alAddWrapList, alAddWrapElig);

			DataSet ds = new DataSet();
			// A failed fill is logged and shown in a message box, and the method goes on without
			// that table.
			try
			{
				SqlHandler.MainDatabaseHandler().runActionsOnDatabaseAdapter(eligQuery, (dbDataAdapter) =>
				{
					dbDataAdapter.Fill(ds, "Main");
				});
			}
			catch (Exception ex)
			{
				Logger.WriteError(ex, eligQuery);
				Logger.MessageBoxShow(ex.Message + " " + eligQuery);
			}
			try
			{
				SqlHandler.MainDatabaseHandler().runActionsOnDatabaseAdapter(eligBenQuery, (dbDataAdapter) =>
				{
					dbDataAdapter.Fill(ds, "Child1");
				});
			}
			catch (Exception ex)
			{
				Logger.WriteError(ex, eligBenQuery);
				Logger.MessageBoxShow(ex.Message + " " + eligBenQuery);
			}

			// Builds one OR'ed condition per benefit row, e.g. benefit ids 7 and 9 give " WHERE
			// benefit_id=7 OR benefit_id=9". With zero benefit rows incs stays empty, so the
			// services query has no WHERE clause.
			string incs = string.Empty;
			for (int i = 0; i < ds.Tables["Child1"].Rows.Count; i++)
			{
				DataRow row = ds.Tables["Child1"].Rows[i];
				if (i == 0)
					incs += " WHERE";
				else
					incs += " OR";
				incs += " benefit_id=";
				incs += row["id"].ToString();
			}
			string eligSerQuery = "SELECT * FROM vsp_eligibility_services" + incs;

			// The services audit entry has to come after Child1 is filled, because its query text
			// is built from those rows.
			alAddWrapElig = AuditLog_RecordAction.add(acctid > 0 ? acctid : 0, null, (acctid <= 0)/*write-thru*/, null, null, "vsp_eligibility_services", 0, NORMETOAdmin.DataType.VspEligibilityService, eligSerQuery, NORMETOAdmin.DataActionType.Query);
			AuditLog_RecordAction.AddWrapper.set(alAddWrapElig, "VSP Eligibility Services");
			normeto.opti.utilities.ValneVo.Add(ref alAddWrapList, alAddWrapElig);

			try
			{
				SqlHandler.MainDatabaseHandler().runActionsOnDatabaseAdapter(eligSerQuery, (dbDataAdapter) =>
				{
					dbDataAdapter.Fill(ds, "Child2");
				});
			}
			catch (Exception ex)
			{
				Logger.WriteError(ex, eligSerQuery);
				Logger.MessageBoxShow(ex.Message + " " + eligSerQuery);
			}
			return ds;
		}

		/// <summary>
		/// Returns the wellVisionPlanSummary text of one eligibility row, or an empty string when
		/// the row is missing.
		/// </summary>
		public string getEligReport(int eligID, out AuditLog_RecordAction.AddWrapper alAddWrap)
		{
			alAddWrap = null;
			string query = "SELECT wellVisionPlanSummary,acctid FROM vsp_eligibility WHERE id=" + eligID.ToString();
			DatabaseReader dbReader = SqlHandler.MainDatabaseHandler().runQuery(query);
			if (dbReader == null || !dbReader.Read())
			{
				DatabaseReader.close(dbReader);
				// On a miss the query is still logged under account 0, but no wrapper is handed
				// back and alAddWrap stays null.
				AuditLog_RecordAction.add(0/*write-thru*/, eligID, "vsp_eligibility", 0, NORMETOAdmin.DataType.VspEligibility, query, NORMETOAdmin.DataActionType.Query);
				return string.Empty;
			}
			string retVal = getString(dbReader, 0);
			int acctid = dbReader.GetInt32(1);
			dbReader.Close();

			// On a hit the wrapper is tied to the row's own acctid and returned for the caller to
			// complete.
			alAddWrap = AuditLog_RecordAction.add(acctid, eligID, "vsp_eligibility", 0, NORMETOAdmin.DataType.VspEligibility, query, NORMETOAdmin.DataActionType.Query);
			AuditLog_RecordAction.AddWrapper.set(alAddWrap, "Well Vision Plan Summary");
			return retVal;
		}

		public DownloadCollection getList(string listType)
		{
			return getList(listType, null);
		}

		/// <summary>
		/// Builds a DownloadCollection of (listID, name, appliesTo) items for one list type, sorted
		/// by name; an empty collection is returned when nothing matches.
		/// </summary>
		public DownloadCollection getList(string listType, string idFilter)
		{
			string query = "SELECT listID, name, appliesTo, version FROM vsp_lists WHERE listType=" + validateStr(listType);
			// "LensStyle" is not a stored listType itself; it replaces the query with one covering
			// LensStyle1, LensStyle2 and LensStyle3.
			if (listType == "LensStyle")
			{
				query = "SELECT listID, name, appliesTo, version FROM vsp_lists WHERE (listType='LensStyle1' OR listType='LensStyle2' OR listType='LensStyle3')";
			}

			if (idFilter != null)
			{
				// idFilter is a prefix match: "AB" becomes LIKE on "AB%" after validateStr.
				query += " AND listID LIKE " + validateStr(idFilter + "%");
			}

			query += " ORDER BY name ASC";
			DatabaseReader dbReader = SqlHandler.MainDatabaseHandler().runQuery(query);
			if (dbReader == null || !dbReader.Read())
			{
				DatabaseReader.close(dbReader);
				return new DownloadCollection();
			}
			DownloadCollection ret = new DownloadCollection();
			do
			{
				string listID = getString(dbReader, 0);
				string name = getString(dbReader, 1);
				string appliesTo = getString(dbReader, 2);
				// VersionNumber is overwritten on every row, so the collection ends up with the
				// version of the last row read.
				ret.VersionNumber = getString(dbReader, 3);
				ret.Items.Add(new DownloadItem(listID, name, appliesTo));
			}
			while (dbReader.Read());
			dbReader.Close();
			return ret;
		}

		/// <summary>
		/// Fixed code pairs that are not read from the database; each inner array holds two
		/// strings.
		/// </summary>
		public string[][] getPMIUpgradeCodeMapForTintType()
		{
			return
				new string[][]{
				new string[]{"IP","T6"},
				new string[]{"IN","T5"},
				new string[]{"IM","T4"},
				new string[]{"MP","T3"},
				new string[]{"MN","T2"},
				new string[]{"MM","T1"}
				};
		}

		public string[][] getPMIUpgradeCodeMapForFrameType()
		{
			return
				new string[][]{
				new string[]{"1","METAL"},
				new string[]{"2","ZYL"},
				new string[]{"4","DRILLED_RIMLESS"},
				new string[]{"5","GROOVED_RIMLESS"}
				};
		}

		public string[][] getPMIUpgradeCodeMapForUVCoating()
		{
			return
				new string[][]{
				new string[]{"IV","U2"},
				new string[]{"SV","U1"}
				};
		}

		public string[][] getPMIUpgradeCodeMapForLensThickness()
		{
			return
				new string[][]{
				new string[]{"3","BASIC_IMPACT"},
				new string[]{"2","HIGH_IMPACT"},
				new string[]{"4","NON_INDUSTRIAL"}
				};
		}

		public string[][] getPMIUpgradeCodeMapForTintSamples()
		{
			return
				new string[][]{
				new string[]{"0","NO_SAMPLE"},
				new string[]{"2","MATCH_SAMPLE"},
				new string[]{"3","TINT_LIGHTER"},
				new string[]{"4","TINT_DARKER"}
				};
		}

		/// <summary>
		/// The remaining maps are read from the database as [listID, code] pairs through the shared
		/// query builders.
		/// </summary>
		public string[][] getPMIUpgradeCodeMapForLensEdge()
		{
			return createPMIUpgradeMap(getPMIUpgradeCodeQuery(NORMETOWebRequest.DownloadListType.LensEdge));
		}

		public string[][] getPMIUpgradeCodeMapForMirrorCoating()
		{
			return createPMIUpgradeMap(getPMIUpgradeCodeQuery(NORMETOWebRequest.DownloadListType.MirrorSkiCoatingOptions));
		}

		public string[][] getPMIUpgradeCodeMapForScratchCoating()
		{
			return createPMIUpgradeMap(getPMIUpgradeCodeQuery(NORMETOWebRequest.DownloadListType.ScratchCoatingOptions));
		}

		/// <summary>
		/// Appends {"other","OTHER"} as the last pair after the database rows, e.g. 5 rows give an
		/// array of length 6 with the extra pair at index 5.
		/// </summary>
		public string[][] getPMIUpgradeCodeMapForTint()
		{
			string[][] map = createPMIUpgradeMap(getPMIUpgradeCodeQuery(NORMETOWebRequest.DownloadListType.Tint));
			string[][] newMap = new string[map.Length + 1][];
			map.CopyTo(newMap, 0);
			newMap[map.Length] = new string[] { "other", "OTHER" };
			return newMap;
		}

		public string[][] getPMIUpgradeCodeMapForGlassCoating()
		{
			return createPMIUpgradeMap(getPMIUpgradeCodeQuery(NORMETOWebRequest.DownloadListType.GlassCoatingOptions));
		}

		public string[][] getPMIUpgradeCodeMapForARCoating()
		{
			return createPMIUpgradeMap(getPMIUpgradeCodeQuery(NORMETOWebRequest.DownloadListType.AntiReflectiveCoatingOptions));
		}

		public string[][] getPMIUpgradeCodeMapForLensStyles()
		{
			return createPMIUpgradeMap(getPMIUpgradeCodeQuery(NORMETOWebRequest.DownloadListType.LensStyle));
		}

		/// <summary>
		/// The full query is the column part followed by the type-specific WHERE part; a type with
		/// no case in getPMIUpgradeMapWhere gets no WHERE clause.
		/// </summary>
		private static string getPMIUpgradeCodeQuery(NORMETOWebRequest.DownloadListType t)
		{
			return getPMIUpgradeCodeQueryColumns(t) + getPMIUpgradeMapWhere(t);
		}

		private static string getPMIUpgradeCodeQueryColumns(NORMETOWebRequest.DownloadListType t)
		{
			string typeName = NORMETOWebRequest.getListTypeTableName(t);
			// Joins vsp_lists (alias l) with the table returned for the list type (alias n),
			// selecting the list id and that table's code.
			string query = "Select l.listID, n.code from vsp_lists l, " + typeName + " n ";
			return query;
		}

		private static string getPMIUpgradeMapWhere(NORMETOWebRequest.DownloadListType t)
		{
			switch (t)
			{
				case NORMETOWebRequest.DownloadListType.LensStyle:
					// Matches a list entry whose listID ends with n.code, for codes longer than 3
					// characters. For listID "XYZ1234" and code "1234", the substring starts at 1
					// + 7 - 4 = 4, giving "1234", which matches.
					return "where l.listType like \"LensStyle%\" and substring(l.listID, 1 + length(l.listID) - length(n.code)) = n.code and length(n.code) > 3;";
				case NORMETOWebRequest.DownloadListType.AntiReflectiveCoatingOptions:
					// Strips the "(AR Coating A)" to "(AR Coating D)" suffixes and, in the first
					// alternative, turns "'N'" into "&" before comparing with n.name; the second
					// alternative compares with n.name prefixed by "*". In SQL, AND binds tighter
					// than OR, so the listType = "AR" test only applies to the last alternative.
					return "where replace(replace(replace(replace(replace(l.name,\"'N'\",\"&\"), \"(AR Coating D)\", \"\"), \"(AR Coating C)\", \"\"), \"(AR Coating B)\", \"\"), \"(AR Coating A)\", \"\") = n.name or replace(replace(replace(replace(l.name, \"(AR Coating D)\", \"\"), \"(AR Coating C)\", \"\"), \"(AR Coating B)\", \"\"), \"(AR Coating A)\", \"\") = concat(\"*\", n.name) or l.name = n.name and l.listType = \"AR\";";
				case NORMETOWebRequest.DownloadListType.GlassCoatingOptions:
					return "where l.name = n.name and l.listType = \"GlassCoating\";";
				case NORMETOWebRequest.DownloadListType.Tint:
					return "where l.name = n.name and l.listType = \"Tints\";";
				case NORMETOWebRequest.DownloadListType.ScratchCoatingOptions:
					return "where l.name = n.name and l.listType = \"SCR\";";
				case NORMETOWebRequest.DownloadListType.MirrorSkiCoatingOptions:
					// Swaps "Solid Gold" and "Solid Silver" into the word order "Gold Solid" and
					// "Silver Solid" used by n.name. By SQL precedence the listType test only
					// applies to the second alternative.
					return "where l.name=n.name or replace(replace(l.name,\"Solid Gold\", \"Gold Solid\"), \"Solid Silver\", \"Silver Solid\") = n.name and l.listType = \"MirrorSkiCoating\";";
				case NORMETOWebRequest.DownloadListType.LensEdge:
					// Matches either the plain name or the name with an "Edge Treatment - "
					// prefix; by SQL precedence the listType test only applies to the plain-name
					// alternative.
					return "where l.name = concat(\"Edge Treatment - \", n.name) or l.name = n.name and l.listType = \"Edge\";";
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Runs the query and returns each row as a two-element array [column 0, column 1]. It
		/// returns an empty array, not null, when there are no rows.
		/// </summary>
		private static string[][] createPMIUpgradeMap(string query)
		{
			DatabaseReader dbReader = SqlHandler.MainDatabaseHandler().runQuery(query);
			if (dbReader == null || !dbReader.Read())
			{
				DatabaseReader.close(dbReader);
				return new string[0][];
			}
			List<string[]> ret = new List<string[]>();
			do
			{
				string id = getString(dbReader, 0);
				string code = getString(dbReader, 1);
				ret.Add(new string[] { id, code });
			}
			while (dbReader.Read());
			dbReader.Close();
			return ret.ToArray();
		}

		/// <summary>
		/// Reads the version of the first row of the given list type; returns an empty string when
		/// the type has no rows.
		/// </summary>
		public string getPMIListVersion(string listType)
		{
			string query = "SELECT version FROM vsp_lists WHERE listType=" + validateStr(listType) + " LIMIT 1";
			DatabaseReader dbReader = SqlHandler.MainDatabaseHandler().runQuery(query);
			if (dbReader == null || !dbReader.Read())
			{
				DatabaseReader.close(dbReader);
				return string.Empty;
			}
			string ret = getString(dbReader, 0);
			dbReader.Close();
			return ret;
		}

		/// <summary>
		/// Looks up the listID for a name within a list type; getPMIListValue below does the
		/// reverse lookup, from code to name. Both return an empty string when nothing matches.
		/// </summary>
		public string getPMIListCode(string listType, string name)
		{
			string query = "SELECT listID FROM vsp_lists WHERE listType=" + validateStr(listType) + " and name=" + validateStr(name) + " LIMIT 1";
			DatabaseReader dbReader = SqlHandler.MainDatabaseHandler().runQuery(query);
			if (dbReader == null || !dbReader.Read())
			{
				DatabaseReader.close(dbReader);
				return string.Empty;
			}
			string ret = getString(dbReader, 0);
			dbReader.Close();
			return ret;
		}

		public string getPMIListValue(string listType, string code)
		{
			string query = "SELECT name FROM vsp_lists WHERE listType=" + validateStr(listType) + " and listID=" + validateStr(code) + " LIMIT 1";
			DatabaseReader dbReader = SqlHandler.MainDatabaseHandler().runQuery(query);
			if (dbReader == null || !dbReader.Read())
			{
				DatabaseReader.close(dbReader);
				return string.Empty;
			}
			string ret = getString(dbReader, 0);
			dbReader.Close();
			return ret;
		}

		/// <summary>
		/// Returns the saved claims of an account, newest authNumber first, with the service flags
		/// shown as "Y"/"N" and each claim's benefit name looked up in vsp_authorizations.
		/// </summary>
		public List<VSPOrderProperties> getSavedClaims(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
		{
			alAddWrap = null;
			string query = "SELECT authNumber, examService, lensService, frameService, contactService, saveDate, whichLens FROM vsp_claims WHERE acctid=" + acctid.ToString();
			query += " ORDER BY authNumber DESC";
			// The audit wrapper is created before the query, but it is handed to the caller only
			// when at least one claim row exists.
			AuditLog_RecordAction.AddWrapper wrap = AuditLog_RecordAction.add(acctid, null, "vsp_claims", 0, NORMETOAdmin.DataType.VspClaim, query, NORMETOAdmin.DataActionType.Query);
			DatabaseReader dbReader = SqlHandler.MainDatabaseHandler().runQuery(query);
			if (dbReader == null || !dbReader.Read())
			{
				DatabaseReader.close(dbReader);
				return new List<VSPOrderProperties>();
			}
			alAddWrap = wrap;

			List<VSPOrderProperties> ret = new List<VSPOrderProperties>();
			do
			{
				VSPOrderProperties co = new VSPOrderProperties();
				co.AuthorizationNumber = getString(dbReader, 0);
				co.ExamService = dbReader.GetBoolean(1) ? "Y" : "N";
				co.LensService = dbReader.GetBoolean(2) ? "Y" : "N";
				co.FrameService = dbReader.GetBoolean(3) ? "Y" : "N";
				co.ContactService = dbReader.GetBoolean(4) ? "Y" : "N";
				co.SaveDate = getDate(dbReader, 5);
				ret.Add(co);
			}
			while (dbReader.Read());
			dbReader.Close();

			foreach (VSPOrderProperties order in ret)
			{
				// Collects every positive acctid linked to this authorization; the list stays null
				// when there are none.
				List<int> associatedAcctIds = null;
				{
					DatabaseReader dbReader2 = SqlHandler.MainDatabaseHandler().runQuery("select acctid from vsp_authorizations where authID=" + validateStr(order.AuthorizationNumber));
					if (dbReader2 != null && dbReader2.Read())
					{
						do
						{
							int acctidOrig = dbReader2.GetInt32(0);
							if (acctidOrig < 1)
								continue;
							ValneVo.AddValue(ref associatedAcctIds, acctidOrig);
						} while (dbReader2.Read());
					}
					DatabaseReader.close(dbReader2);
				}

				query = "SELECT benefitName FROM vsp_authorizations WHERE authID=" + validateStr(order.AuthorizationNumber);
				// The third argument is true exactly when no linked account ids were found.
				AuditLog_RecordAction.add(0, associatedAcctIds, !ValneVo.NotNullOrEmpty(associatedAcctIds), null, null, "vsp_authorizations", 0, NORMETOAdmin.DataType.VspAuthorization, query, NORMETOAdmin.DataActionType.Query);
				dbReader = SqlHandler.MainDatabaseHandler().runQuery(query);
				// A claim whose authorization row is missing keeps its BenefitName unset, and the
				// loop moves on to the next claim.
				if (dbReader == null || !dbReader.Read())
				{
					DatabaseReader.close(dbReader);
					continue;
				}
				order.BenefitName = getString(dbReader, 0);
				dbReader.Close();
			}
			return ret;
		}

		/// <summary>
		/// Loads one vsp_authorizations row into a VspAuthorization, or returns null when the id
		/// has no row.
		/// </summary>
		public VspAuthorization getVspAuthorization(long id, out AuditLog_RecordAction.AddWrapper alAddWrap)
		{
			alAddWrap = null;
			// The constructor below reads these 39 columns by position (0 to 38), so the SELECT
			// order and the argument order have to change together. Bit columns use getBitBool and
			// date columns use getDate.
			string query = "SELECT id, acctid, authID, memberID, patientName, groupID, groupName, tracksDependents, benefitName, benefitAllowanceAmount, benefitRetailAmount, benefitAllowanceCode, maximumAllowableName, maximumAllowableType, maximumAllowableAmount, allowanceDescription, deductibleName, deductibleAmount, deductibleDate, serviceGrid, benefitCode, planCode, gridCode, commentCode, commentFlag, patientRecordReport, patientCoverageReport, patientHistoryReport, wellVisionSS, groupComments, effectiveDate, expirationDate, transactionDate, deleted, deleteDate, groupStatus, serviceGridStatus, submitted, submitDate FROM vsp_authorizations WHERE id=" + id.ToString();
			AuditLog_RecordAction alRecAction = null;
			// The record action is only built while the audit log is enabled; otherwise
			// alRecAction stays null through the rest of the method.
			if (AuditLog_Status.auditLogIsEnabled())
				alRecAction = new AuditLog_RecordAction(0/*write-thru*/, null, false, null, null, "vsp_authorizations", 0, query, NORMETOAdmin.DataType.VspAuthorization, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Query, false, null, null, null);
			VspAuthorization ret = null;
			DatabaseReader dbReader = SqlHandler.MainDatabaseHandler().runQuery(query);
			if (dbReader == null || !dbReader.Read())
			{
				DatabaseReader.close(dbReader);
				// On a miss the record action is still logged, but no wrapper is returned.
				AuditLog_RecordAction.add(alRecAction);
				return null;
			}

			ret = new VspAuthorization(
				dbReader.GetInt32(0),
				dbReader.GetInt32(1),
				dbReader.GetString(2),
				dbReader.GetString(3),
				dbReader.GetString(4),
				dbReader.GetString(5),
				dbReader.GetString(6),
				dbReader.getBitBool(7),
				dbReader.GetString(8),
				dbReader.GetString(9),
				dbReader.GetString(10),
				dbReader.GetString(11),
				dbReader.GetString(12),
				dbReader.GetString(13),
				dbReader.GetString(14),
				dbReader.GetString(15),
				dbReader.GetString(16),
				dbReader.GetString(17),
				getDate(dbReader, 18),
				dbReader.GetString(19),
				dbReader.GetString(20),
				dbReader.GetString(21),
				dbReader.GetString(22),
				dbReader.GetString(23),
				dbReader.GetString(24),
				dbReader.GetString(25),
				dbReader.GetString(26),
				dbReader.GetString(27),
				dbReader.GetString(28),
				dbReader.GetString(29),
				getDate(dbReader, 30),
				getDate(dbReader, 31),
				getDate(dbReader, 32),
				dbReader.getBitBool(33),
				getDate(dbReader, 34),
				dbReader.getBitBool(35),
				dbReader.GetString(36),
				dbReader.getBitBool(37),
				getDate(dbReader, 38)
			);
			// The record action was created with account 0; here it takes the acctid read from the
			// row, before it is added and returned as the wrapper.
			if (alRecAction != null)
				alRecAction.acctid = ret.acctid;
			DatabaseReader.close(dbReader);
			alAddWrap = AuditLog_RecordAction.add(alRecAction);
			return ret;
		}
	}
}
