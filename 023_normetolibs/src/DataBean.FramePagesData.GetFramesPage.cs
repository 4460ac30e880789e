/*
 * Reads frame page records from framepage into FramePageData objects. Each method starts from rows
 * with fpdeleted=0 and adds filters only for the arguments supplied. It creates an audit entry
 * with AuditLog_RecordAction.add before running the query, then maps rows by column position.
 * Methods with an out parameter hand back the audit wrapper only after rows were read, so a null
 * wrapper means nothing was returned. getFramesPageIDs returns only acctid values and does not
 * keep its audit wrapper.
 */
#region Using Statements
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using normeto.opti.utilities;
#endregion

namespace normeto.libs
{
	public partial class DataBean
	{
		#region Functions

		#region getFramesPage

		/// <summary>
		/// Function for retrieving a specific FramePage for an account.
		/// </summary>
		/// <param name="acctid">The Account ID of the framepage to retreive</param>
		/// <param name="fpid">The FramePage ID of the framepage to retreive</param>
		/// <returns>
		/// Returns a <see cref="FramePageData"/> object containing the framepage information Or a null value if no
		/// framepage was found with the given Account ID and FramePage ID.
		/// </returns>
		public FramePageData getFramesPage(int acctid, int fpid, out AuditLog_RecordAction.AddWrapper alAddWrap)
		{
			// Set to null first so every return path leaves it defined; it is replaced only once a
			// row has been read.
			alAddWrap = null;

			string query = "select acctid,fpid,day,xml,dday,status,expected,locid,fpdeleted from" +
				" framepage where fpdeleted=0 and acctid=" + acctid + " and fpid=" + fpid;

			// The audit entry is recorded even when the query finds no row.
			AuditLog_RecordAction.AddWrapper awr = AuditLog_RecordAction.add(acctid, fpid, "framepage", 0,
				NORMETOAdmin.DataType.FramePageData, query, NORMETOAdmin.DataActionType.Query);

			AuditLog_RecordAction.AddWrapper.set(awr, "Frame Page Data");


			DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
			
			// A null reader or no row returns null rather than an empty object, and alAddWrap
			// stays null.
			if (dr == null || !dr.Read())
			{
				DatabaseReader.close(dr);
				return null;
			}
			else
			{
				// The parameters are overwritten with the values read back, which equal the filter
				// values.
				acctid = dr.GetInt32(0);
				fpid = dr.GetInt32(1);
				DateTime? day = getDate(dr, 2);
				string xml = getString(dr, 3);
				DateTime? dday = getDate(dr, 4);
				string status = getString(dr, 5);
				DateTime? expected = getDate(dr, 6);
				int locid = dr.GetInt32(7);

				//I don't know why it's returning an int. oh well.
				int deleted = dr.GetInt16(8);

				dr.Close();

				alAddWrap = awr;

				// deleted == 1 turns the 16-bit flag into a bool. Because the query requires
				// fpdeleted=0, the flag is false for every row found here.
				return new FramePageData(acctid, fpid, day, xml, dday, status, expected, locid, (deleted == 1));
			}
		}
		#endregion


		#region getFramesPage

		/// <summary>
		/// Retrieves only the FramePageIDs for the corresponding identifiers. 
		/// </summary>
		public List<int> getFramesPageIDs(string status, DateTime? sdate, DateTime? edate)
		{
			//Generate query
			string query = "";
			// With both dates given, a page qualifies in either of two cases. The first is when a
			// type-3 log row whose notes end in " » " plus the status falls inside the range. The
			// second is when the left join finds no type-3 log row and the page's own day falls
			// inside the range. A page with several matching log rows yields its acctid once per
			// row. With either date missing, only status and fpdeleted are tested.
			if (sdate != null && edate != null)
				query = "select f.acctid from framepage as f left join fp_log as l on (f.acctid=l.acctid and f.fpid=l.fpid and l.type=3) where f.fpdeleted=0 and " +
					"f.status=" + validateStr(status) + " and ((l.day>=" + validateDate(sdate) + " and l.day<=" +
					validateDate(edate) + " and l.notes like " + validateStr("% » " + status) + " and l.type=3) or (l.day is null and f.day>=" + validateDate(sdate) + " and f.day<=" +
					validateDate(edate) + "))";
			else
				query = "select acctid from framepage where fpdeleted=0 and status=" + validateStr(status);

			// The returned audit wrapper is not kept, and this method has no out parameter.
			AuditLog_RecordAction.add(0, true,
				null, "framepage", 0, NORMETOAdmin.DataType.FramePageData, query, NORMETOAdmin.DataActionType.Query);

			//query database with generated query
			DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);

			// An empty list, never null, is returned when nothing matches.
			List<int> returnList = new List<int>();

			if (dr == null || !dr.Read())
			{
				DatabaseReader.close(dr);
				return returnList;
			}
			else
			{
				// The list holds framepage acctid values, one per returned row.
				do{
					int acctid = dr.GetInt32(0);
					returnList.Add(acctid);
				}while(dr.Read());

				dr.Close();
				
				return returnList;
			}
		}
		#endregion



		#region getFramesPage

		/// <summary>
		///		Retrieve a list of FramePageData objects with the specified parameters.
		/// </summary>
		public FramePageData[] getFramesPage(int? acctid, DateTime? sdate, DateTime? edate, string status, bool visionweb, out AuditLog_RecordAction.AddWrapper alAddWrap)
		{
			alAddWrap = null;

			// Each filter is appended only when its argument is supplied. acctid is added when it
			// is non-null and non-zero. The day range is added only when both dates are given, and
			// status when it is non-null.
			StringBuilder query = new StringBuilder("select acctid,fpid,day,xml,dday,status,expected,locid from framepage where fpdeleted=0");

			if (acctid != null)
			{
				if (acctid.Value != 0)
					query.Append(" and acctid=").Append(acctid);
			}
			if (sdate != null && edate != null)
				query.Append(" and day>=").Append(validateDate(sdate)).Append(" and day<=").Append(validateDate(edate));
			if (status != null)
				query.Append(" and status=").Append(validateStr(status));
			// visionweb limits results to pages with a null dday whose xml begins with "<H>".
			if (visionweb)
				query.Append(" and dday is null and xml like '<H>%'");
			query.Append(" order by day asc,fpid asc;");

			// A null or non-positive acctid is audited as account 0 with allpatient true, e.g.
			// null gives 0 and true, while 42 gives 42 and false.
			int _acctid = (acctid != null && acctid.Value > 0) ? acctid.Value : 0;
			bool allpatient = (_acctid == 0);

			AuditLog_RecordAction.AddWrapper awr = AuditLog_RecordAction.add(_acctid, allpatient,
				null, "framepage", 0, NORMETOAdmin.DataType.FramePageData, query.ToString(), NORMETOAdmin.DataActionType.Query);

			AuditLog_RecordAction.AddWrapper.set(awr, "Frame Page Data");

			DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());

			if (dr == null || !dr.Read())
			{
				DatabaseReader.close(dr);
				return new FramePageData[0];
			}
			else
			{
				List<FramePageData> list = new List<FramePageData>();

				do
				{
					// acctid and status are reused to hold each row's values, so acctid.Value
					// below is always set.
					acctid = dr.GetInt32(0);
					int fpid = dr.GetInt32(1);
					DateTime? day = getDate(dr, 2);
					string xml = getString(dr, 3);
					DateTime? dday = getDate(dr, 4);
					status = getString(dr, 5);
					DateTime? expected = getDate(dr, 6);
					int locid = dr.GetInt32(7);

					// Every page is built with deleted false, matching the fpdeleted=0 filter.
					list.Add(new FramePageData(acctid.Value, fpid, day, xml, dday, status, expected, locid, false));
				} while (dr.Read());

				dr.Close();

				// The wrapper is returned only after at least one row was mapped.
				if (ValneVo.NotNullOrEmpty(list))
					alAddWrap = awr;

				return list.ToArray();
			}
		}
		#endregion

		#region getFramesPage2

		/// <summary>
		///		Retrieve a list of FramePageData objects with the specified parameters.
		/// </summary>
		public FramePageData[] getFramesPage2(int? acctid, int? locid, DateTime? sdate, DateTime? edate, string status, out AuditLog_RecordAction.AddWrapper alAddWrap)
		{
			alAddWrap = null;

			StringBuilder query = new StringBuilder("select acctid,fpid,day,xml,dday,status,expected,locid from framepage where fpdeleted=0");

			// needand starts true because the base query already ends in a condition, so every
			// added filter is prefixed with " and". It is never set to false.
			bool needand = true;
			// acctid filters only when it is greater than zero, so null, 0 and negative values all
			// mean any account.
			if (acctid != null)
			{
				if (acctid.Value > 0)
				{
					if (needand)
						query.Append(" and");

					query.Append(" acctid=").Append(acctid.Value);
					needand = true;
				}
			}

			// locid likewise filters only when it is greater than zero.
			if (locid != null)
			{
				if (locid.Value > 0)
				{
					if (needand)
						query.Append(" and");

					query.Append(" locid=").Append(locid.Value);
					needand = true;
				}
			}

			// Unlike getFramesPage, each date bound applies on its own, so sdate without edate
			// gives an open-ended range from sdate onward.
			if (sdate != null)
			{
				if (needand)
					query.Append(" and");

				query.Append(" day>=").Append(validateDate(sdate));
				needand = true;
			}

			if (edate != null)
			{
				if (needand)
					query.Append(" and");

				query.Append(" day<=").Append(validateDate(edate));
				needand = true;
			}

			if (status != null)
			{
				if (needand)
					query.Append(" and");

				query.Append(" status=").Append(validateStr(status));
				needand = true;
			}

			query.Append(" order by day asc,fpid asc;");

			int _acctid = (acctid != null && acctid.Value > 0) ? acctid.Value : 0;
			bool allpatient = (_acctid == 0);

			AuditLog_RecordAction.AddWrapper awr = AuditLog_RecordAction.add(_acctid, allpatient,
				null, "framepage", 0, NORMETOAdmin.DataType.FramePageData, query.ToString(), NORMETOAdmin.DataActionType.Query);

			AuditLog_RecordAction.AddWrapper.set(awr, "Frame Page Data");

			DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());

			if (dr == null || !dr.Read())
			{
				DatabaseReader.close(dr);
				return new FramePageData[0];
			}
			else
			{
				List<FramePageData> list = new List<FramePageData>();

				do
				{
					acctid = dr.GetInt32(0);
					int fpid = dr.GetInt32(1);
					DateTime? day = getDate(dr, 2);
					string xml = getString(dr, 3);
					DateTime? dday = getDate(dr, 4);
					status = getString(dr, 5);
					DateTime? expected = getDate(dr, 6);
					// locid is reassigned from the row, so locid.Value below is always set.
					locid = dr.GetInt32(7);

					list.Add(new FramePageData(acctid.Value, fpid, day, xml, dday, status, expected, locid.Value, false));
				} while (dr.Read());

				dr.Close();

				if (ValneVo.NotNullOrEmpty(list))
					alAddWrap = awr;

				return list.ToArray();
			}
		}
		#endregion




		#region getFramesPageExpected

		/// <summary>
		///		Retrieve a list of FramePageData objects with the specified parameters.
		/// </summary>
		public FramePageData[] getFramesPageExpected(int acctid, DateTime? sdate, DateTime? edate, string status, bool visionweb, out AuditLog_RecordAction.AddWrapper alAddWrap)
		{
			alAddWrap = null;

			StringBuilder query = new StringBuilder("select acctid,fpid,day,xml,dday,status,expected,locid from framepage where fpdeleted=0");

			// An acctid of 0 means all accounts; any other value, including a negative one, is
			// added as a filter.
			if (acctid != 0)
			{
				query.Append(" and acctid=").Append(acctid);
			}
			if (sdate != null && edate != null)
			{
				// A page matches when its expected date is in range, or when expected is null and
				// its day is in range. The surrounding parentheses keep the or from detaching the
				// other and-conditions.
				query.Append(" and (expected>=").Append(validateDate(sdate)).Append(" and expected<=").Append(validateDate(edate));
				query.Append(" or (expected is null and day>=").Append(validateDate(sdate)).Append(" and day<=").Append(validateDate(edate)).Append("))");
			}
			if (status != null)
			{
				query.Append(" and status=").Append(validateStr(status));
			}
			if (visionweb)
			{
				query.Append(" and dday is null and xml like '<H>%'");
			}
			query.Append(" order by day asc,fpid asc;");

			// A negative acctid is audited as account 0 with allpatient true.
			int _acctid = (acctid > 0) ? acctid : 0;
			bool allpatient = (_acctid == 0);

			AuditLog_RecordAction.AddWrapper awr = AuditLog_RecordAction.add(_acctid, allpatient,
				null, "framepage", 0, NORMETOAdmin.DataType.FramePageData, query.ToString(), NORMETOAdmin.DataActionType.Query);

			AuditLog_RecordAction.AddWrapper.set(awr, "Frame Page Data");

			DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());

			if (dr == null || !dr.Read())
			{
				DatabaseReader.close(dr);
				return new FramePageData[0];
			}
			else
			{
				List<FramePageData> list = new List<FramePageData>();

				do
				{
					acctid = dr.GetInt32(0);
					int fpid = dr.GetInt32(1);
					DateTime? day = getDate(dr, 2);
					string xml = getString(dr, 3);
					DateTime? dday = getDate(dr, 4);
					status = getString(dr, 5);
					DateTime? expected = getDate(dr, 6);
					int locid = dr.GetInt32(7);

					list.Add(new FramePageData(acctid, fpid, day, xml, dday, status, expected, locid, false));
				} while (dr.Read());

				dr.Close();

				if (ValneVo.NotNullOrEmpty(list))
					alAddWrap = awr;

				return list.ToArray();
			}
		}
		#endregion



		#region getFramePageDataDispensed

		/// <summary>
		///		Retrieve a list of FramePageData objects within a start and end date.
		/// </summary>
		public FramePageData[] getFramePageDataDispensed(DateTime? sdate, DateTime? edate, out AuditLog_RecordAction.AddWrapper alAddWrap)
		{
			alAddWrap = null;

			// The query filters on dday only when both bounds are given; otherwise every page with
			// fpdeleted=0 is returned.
			StringBuilder query = new StringBuilder("select acctid,fpid,day,xml,dday,status,expected,locid,fpdeleted from framepage where fpdeleted=0");

			if (sdate != null && edate != null)
				query.Append(" and dday>=").Append(validateDate(sdate)).Append(" and dday<=").Append(validateDate(edate));

			// Audited as a query across all accounts, using account 0 and true.
			AuditLog_RecordAction.AddWrapper awr = AuditLog_RecordAction.add(0, true,
				null, "framepage", 0, NORMETOAdmin.DataType.FramePageData, query.ToString(), NORMETOAdmin.DataActionType.Query);

			AuditLog_RecordAction.AddWrapper.set(awr, "Frame Page Data");

			DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());

			if (dr == null || !dr.Read())
			{
				DatabaseReader.close(dr);
				return new FramePageData[0];
			}
			else
			{
				List<FramePageData> list = new List<FramePageData>();

				do
				{
					int acctid = dr.GetInt32(0);
					int fpid = dr.GetInt32(1);
					DateTime? day = getDate(dr, 2);
					string xml = getString(dr, 3);
					DateTime? dday = getDate(dr, 4);
					string status = getString(dr, 5);
					DateTime? expected = getDate(dr, 6);
					int locid = dr.GetInt32(7);

					//I don't know why it's returning an int. oh well.
					int deleted = dr.GetInt16(8);

					// deleted comes from fpdeleted, which the filter holds at 0, so the flag is
					// false for every row.
					list.Add(new FramePageData(acctid, fpid, day, xml, dday, status, expected, locid, (deleted == 1)));
				} while (dr.Read());

				dr.Close();

				if (ValneVo.NotNullOrEmpty(list))
					alAddWrap = awr;

				return list.ToArray();
			}
		}

		#endregion

		#endregion
	}
}
