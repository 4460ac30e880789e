/*
 * Loads an employee sales owner's records: transactions matching the stat type's bill codes,
 * filtered by the owner id and the report's date range, turned into Records. With no bill codes it
 * returns an empty list without a query. Date exposes the base date as an EmpSalesDate.
 */
using normeto.opti;
using normeto.opti.utilities;
using normeto.opti.allscript;
using System;
using System.Collections.Generic;

namespace normeto.libs
{
	public class EmpSalesStatsCollection : Stats.Collection
	{
		public EmpSalesStatsCollection(NORMETOAdmin admin, DateTime startDT, DateTime endDT)
			:
			base(admin, startDT, endDT)
		{
		}

		public EmpSalesDate Date
		{
			get
			{
				return (EmpSalesDate)(this.date);
			}
			set
			{
				this.date = value;
			}
		}

		protected sealed override List<Record> getRecordListFromDB(Stats.Owner statsOwner, Stats.StatTypeInfo statTypeInfo, int? locid, DateTime startDT, DateTime endDT)
		{
			List<Record> tempList = new List<Record>();

			#region trans/transIns/tranact/taxcert
			string[] billCodes = Stats.StatTypeInfo.getBillCodesForStatTypeInfo(statTypeInfo);
			//get the appropriate trans stuff
			if (NORMETOArray.NotNullOrEmpty(billCodes))
			{
				AuditLog_RecordAction.AddWrapper tempAuditLogWrapper = null;
				// The owner id is the employee's empid set by the report task, cast to int.
				Trans[] tempTransList = admin.getTrans(null, (int)statsOwner.id, null, startDT,
					endDT, billCodes, out tempAuditLogWrapper);
				tempList.AddRange(Trans.ToRecords(tempTransList));
			}
			#endregion

			return tempList;
		}
	}
}
