/*
 * Reads frame page log rows from fp_log into Frame_Log arrays. Each public overload builds its
 * query, one across a date range joined to framepage and one for a single frame page and account.
 * It then creates an audit entry and hands the query to the private reader, which maps every row.
 * The audit wrapper is passed back through the out parameter only when the array passes
 * NotNullOrEmpty.
 */
#region Using Statements
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using normeto.opti.utilities;
#endregion

namespace normeto.libs
{
	public partial class DataBean
	{
		#region Functions

		#region getFrameLog

		/// <summary>
		/// Maps rows by position, so callers must select fpid, acctid, day, dtime, type, notes,
		/// empid, logid in that order. A null reader or no rows gives an empty array, not null.
		/// </summary>
		private Frame_Log[] getFrameLog(string query)
		{
			DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
			if (dr == null || !dr.Read())
			{
				DatabaseReader.close(dr);
				return new Frame_Log[0];
			}
			else
			{
				List<Frame_Log> list = new List<Frame_Log>();

				do
				{
					// Column 3 holds the time as text and is converted by getTime; type is read as
					// a 16-bit value.
					list.Add(new Frame_Log(dr.GetInt32(0), dr.GetInt32(1), getDate(dr, 2), getTime(getString(dr, 3)),
						dr.GetInt16(4), getString(dr, 5), dr.GetInt32(6), dr.GetInt32(7)));
				} while (dr.Read());

				dr.Close();

				return list.ToArray();
			}
		}

		/// <summary>
		/// Retrieves all the logs between a start day and end day.
		/// </summary>
		public Frame_Log[] getFrameLog(DateTime? sday, DateTime? eday, out AuditLog_RecordAction.AddWrapper alAddWrap)
		{
			alAddWrap = null;

			// The join keeps only log rows that have a matching framepage row, and both day bounds
			// are inclusive.
			string query = "select f.fpid,f.acctid,f.day,f.dtime,f.type,f.notes,f.empid," +
				"f.logid from fp_log as f, framepage as fp where f.acctid=fp.acctid and " +
				"f.fpid=fp.fpid and f.day<=" + validateDate(eday) + " and " +
				"f.day>=" + validateDate(sday);

			// The audit entry is created before the query runs, with account 0 and true, the form
			// used elsewhere when allpatient is true.
			AuditLog_RecordAction.AddWrapper awr = AuditLog_RecordAction.add(0, true,
				null, "fp_log", 0, NORMETOAdmin.DataType.FramePageLog, "", NORMETOAdmin.DataActionType.Query);

			Frame_Log[] arr = getFrameLog(query);

			if (NORMETOArray.NotNullOrEmpty(arr))
				alAddWrap = awr;

			return arr;
		}



		/// <summary>
		/// Retrieves all the logs for the corresponding framepage.
		/// </summary>
		public Frame_Log[] getFrameLog(int fpid, int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
		{
			alAddWrap = null;

			// Rows are ordered by day and then dtime.
			string query = "select fpid,acctid,day,dtime,type,notes,empid,logid from " +
				"fp_log where fpid=" + fpid + " and acctid=" + acctid + " order by day,dtime";

			AuditLog_RecordAction.AddWrapper awr = AuditLog_RecordAction.add(acctid, fpid, "fp_log", 0,
				NORMETOAdmin.DataType.FramePageLog, query, NORMETOAdmin.DataActionType.Query);

			AuditLog_RecordAction.AddWrapper.set(awr, "Frame Log");

			Frame_Log[] arr = getFrameLog(query);

			if (ValneVo.NotNullOrEmpty(arr))
				alAddWrap = awr;

			return arr;
		}



		#endregion
		#endregion
	}
}
