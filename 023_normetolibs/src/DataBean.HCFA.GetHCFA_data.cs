/*
 * Reads hcfa_data rows joined to their invoice. Each method first looks up the invoice's acctid so
 * the audit entries can name the account; the range overload does this only for a positive
 * invoiceid. Audit entries are recorded for both the hcfa_data and invoice tables, and rows are
 * built into HCFA_data objects by column position, with acctid set afterwards from the invoice.
 * The hcfa_data audit wrapper goes back through the out parameter only when data was found.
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

		#region getHCFA_data

		/// <summary>
		/// Retrieve a list of HCFA_data objects for a given invoiceID or date range.
		/// </summary>
		public HCFA_data[] getHCFA_data(int invoiceid, DateTime? d1, DateTime? d2, out AuditLog_RecordAction.AddWrapper alAddWrap)
		{
			alAddWrap = null;

			int acctid = 0;
			// Without a positive invoiceid, acctid stays 0, so both audit entries are marked
			// allpatient.
			if (invoiceid > 0)
			{
				DatabaseReader dr1 = SqlHandler.MainDatabaseHandler().runQuery("select acctid from invoice where invoiceid=" + invoiceid);
				if (dr1 != null && dr1.Read())
					acctid = dr1.GetInt32(0);
				DatabaseReader.close(dr1);
			}

			string query = "select h.invoiceid, h.insid, i.day, h.xml, h.batch, i.empid, i.locid, i.acctid" +
				" from hcfa_data as h, invoice as i where h.invoiceid=i.invoiceid and ";

			// A positive invoiceid selects that invoice's rows and ignores the dates. Otherwise
			// the invoice day range applies, e.g. invoiceid 0 with d1 and d2 returns rows dated
			// between them, ordered by day.
			if (invoiceid > 0)
				query += "h.invoiceid=" + invoiceid;
			else
				query += "i.day>=" + validateDate(d1) + " and i.day<=" + validateDate(d2) + " order by i.day";

			bool allpatient = (acctid == 0);

			AuditLog_RecordAction.AddWrapper awr = AuditLog_RecordAction.add(acctid, allpatient,
				null, "hcfa_data", 0, NORMETOAdmin.DataType.HcfaData, query, NORMETOAdmin.DataActionType.Query);

			// A second audit entry covers the invoice table; its wrapper is not kept.
			AuditLog_RecordAction.add(acctid, allpatient,
				invoiceid, "invoice", 0, NORMETOAdmin.DataType.Invoice, query, NORMETOAdmin.DataActionType.Query);

			DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);

			if (dr == null || !dr.Read())
			{
				DatabaseReader.close(dr);
				return new HCFA_data[0];
			}
			else
			{
				List<HCFA_data> list = new List<HCFA_data>();

				do
				{
					// batch is stored as a 16-bit value, and only 1 becomes true.
					HCFA_data h = new HCFA_data(dr.GetInt32(0), dr.GetInt32(1), getDate(dr, 2), getString(dr, 3),
						((dr.GetInt16(4) == 1)? true: false), dr.GetInt32(5), dr.GetInt32(6));
					h.acctid = dr.GetInt32(7);
					list.Add(h);
				} while (dr.Read());

				dr.Close();

				if (ValneVo.NotNullOrEmpty(list))
					alAddWrap = awr;

				return list.ToArray();
			}
		}
		#endregion


		#region getHCFA_data

		/// <summary>
		/// Retrieve a specified HCFA_data object for a given invoiceID and insurance ID.
		/// </summary>
		public HCFA_data getHCFA_data(int invoiceid, int insid, out AuditLog_RecordAction.AddWrapper alAddWrap)
		{
			alAddWrap = null;

			int acctid = 0;
			DatabaseReader dr1 = SqlHandler.MainDatabaseHandler().runQuery("select acctid from invoice where invoiceid=" + invoiceid);
			if (dr1 != null && dr1.Read())
				acctid = dr1.GetInt32(0);
			DatabaseReader.close(dr1);

			string query = "select h.invoiceid, h.insid, h.day, h.xml, h.batch, i.empid, i.locid, i.acctid" +
				" from hcfa_data as h, invoice as i where ";

              		// Both tables are filtered on the same invoiceid rather than joined column to
              		// column, and the day comes from h.day, where the range overload reads i.day.
              		query += "h.invoiceid=" + invoiceid + " and i.invoiceid =" + invoiceid + " and h.insid=" + insid;

			AuditLog_RecordAction.AddWrapper awr = AuditLog_RecordAction.add(acctid, 0,
				"hcfa_data", 0, NORMETOAdmin.DataType.HcfaData, query, NORMETOAdmin.DataActionType.Query);

			AuditLog_RecordAction.add(acctid, invoiceid, "invoice", 0, NORMETOAdmin.DataType.Invoice, query, NORMETOAdmin.DataActionType.Query);

			DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);

			if (dr == null || !dr.Read())
			{
				DatabaseReader.close(dr);
				// No match returns null and leaves alAddWrap null.
				return null;
			}
			else
			{
				// Only the first row is read.
				HCFA_data h = new HCFA_data(dr.GetInt32(0), dr.GetInt32(1), getDate(dr, 2), getString(dr, 3),
					((dr.GetInt16(4) == 1) ? true : false), dr.GetInt32(5), dr.GetInt32(6));
				h.acctid = dr.GetInt32(7);

				dr.Close();

				alAddWrap = awr;

				return h;
			}
		}
		#endregion




		#endregion
	}
}
