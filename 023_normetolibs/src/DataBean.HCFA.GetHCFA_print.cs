/*
 * Reads HCFA print log rows from hcfa_print and reports the highest batch id. getHCFA_print
 * filters either by invoice, optionally narrowed by insurance id, or by date range. It then audits
 * the query, converts each row to HCFA_print with the time removed from its day, and collects the
 * positive account ids it saw. The audit wrapper is returned only when such ids exist, after being
 * rewritten to name exactly those accounts instead of all patients.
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

		#region getHCFA_print

		/// <summary>
		/// Retrieve a list of HCFA_print objects based on invoiceID, insuranceID, or date range.
		/// </summary>
		public HCFA_print[] getHCFA_print(int invoiceid, int? insid, DateTime? d1, DateTime? d2, out AuditLog_RecordAction.AddWrapper alAddWrap)
		{
			alAddWrap = null;

			int acctid = 0;
			if (invoiceid > 0)
			{
				DatabaseReader dr1 = SqlHandler.MainDatabaseHandler().runQuery("select acctid from invoice where invoiceid=" + invoiceid);
				if (dr1 != null && dr1.Read())
					acctid = dr1.GetInt32(0);
				DatabaseReader.close(dr1);
			}

			StringBuilder query = new StringBuilder("select invoiceid, insid, print_num, day, ptype, batchid, notes, acctid, empid" +
				" from hcfa_print where ");

			// A non-zero invoiceid takes precedence over the dates, and insid narrows only the
			// invoice case.
			if (invoiceid != 0)
			{
				query.Append(" invoiceid=").Append(invoiceid);
				if (insid != null)
					query.Append(" and insid=").Append(insid.Value);
			}
			else
				query.Append(" day>=").Append(validateDate(d1)).Append(" and day<=").Append(validateDate(d2));

			// The newest prints come first.
			query.Append(" order by day desc");

			bool allpatient = (acctid == 0);

			AuditLog_RecordAction.AddWrapper awr = AuditLog_RecordAction.add(acctid, allpatient,
				null, "hcfa_print", 0, NORMETOAdmin.DataType.HcfaPrint, query.ToString(), NORMETOAdmin.DataActionType.Query);

			AuditLog_RecordAction.AddWrapper.set(awr, "HCFA Print");

			DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());

			if (dr == null || !dr.Read())
			{
				DatabaseReader.close(dr);
				return new HCFA_print[0];
			}
			else
			{
				List<HCFA_print> list = new List<HCFA_print>();

				// Collects the positive acctid values of the rows read; it starts as null.
				List<int> acctidlist = null; //used for the avr audit trail

				do
				{
					int iid = dr.GetInt32(0);
					int nid = dr.GetInt32(1);
					int printnum = dr.GetInt32(2);

					DateTime? day = getDate(dr, 3);

					DateTime? dtmp = null;
					DateTime? dtmp2 = null;

					if (day != null)
					{
						// Both dates keep only the year, month and day, so a day at 14:30 becomes
						// midnight of the same day. A null day leaves both dates null.
						dtmp = new DateTime(day.Value.Year, day.Value.Month, day.Value.Day);
						dtmp2 = new DateTime(day.Value.Year, day.Value.Month, day.Value.Day);
					}
					
					short t = dr.GetInt16(4);

					// An undefined ptype value becomes unknown, so the cast below always yields a
					// defined printType.
					if (!Enum.IsDefined(typeof(HCFA_print.printType), (int)t))
						t = (short)HCFA_print.printType.unknown;

					int bid = dr.GetInt32(5);
					string notes = getString(dr, 6);
					int aid = dr.GetInt32(7);
					int empid = dr.GetInt32(8);

					list.Add(new HCFA_print(iid, nid, printnum, dtmp, dtmp2, (HCFA_print.printType)t, bid, notes, aid, empid));

					// Rows with an acctid of 0 or below are not added for the audit.
					if (aid > 0)
						ValneVo.Add(ref acctidlist, aid);
				} while (dr.Read());


				dr.Close();

				//if there's no invoice id, then the data is over a date range for specific accounts is performed.
				if (awr != null && awr.auditLog != null && ValneVo.NotNullOrEmpty(acctidlist))
				{
					// Setting acctid to 0 with acctidList and allPatients false narrows the audit
					// from all patients to the accounts actually returned.
					awr.auditLog.acctid = 0;
					awr.auditLog.acctidList = acctidlist;
					awr.auditLog.allPatients = false;
					alAddWrap = awr;
				}

				return list.ToArray();
			}
		}
		#endregion




		#region gethcfamaxprintid

		/// <summary>
		/// Retrieve the highest batch ID from the HCFA print log.
		/// </summary>
		public int getHCFAmaxbatchid()
		{
			// Returns 0 when the reader is null or yields no row.
			string query = "select max(batchid) from hcfa_print";

			DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);

			if (dr == null || !dr.Read())
			{
				DatabaseReader.close(dr);
				return 0;
			}
			else
			{
				int batchid = dr.GetInt32(0);

				dr.Close();

				return batchid;
			}
		}
		#endregion




		#endregion
	}
}
