/*
 * Loads the records the critical criteria report works on: only transactions whose bill codes
 * belong to the stat type configuration, for the owner's id and the report's start and end dates.
 * The Date property exposes the base date as a CriticalCriteriaDate.
 */
using normeto.opti;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using normeto.opti.allscript;
using System.Windows.Forms;

namespace normeto.libs
{
	public class CriticalCriteriaStatsCollection : Stats.Collection
	{
		public CriticalCriteriaStatsCollection(NORMETOAdmin admin, DateTime startDT, DateTime endDT)
			:
			base(admin, startDT, endDT)
		{
		}

		public CriticalCriteriaDate Date
		{
			get
			{
				return (CriticalCriteriaDate)(this.date);
			}
			set
			{
				this.date = value;
			}
		}

		protected sealed override List<Record> getRecordListFromDB(Stats.Owner statsOwner, Stats.StatTypeInfo statTypeInfo, int? locid, 
			DateTime startDT, DateTime endDT)
		{
			List<Record> tempList = new List<Record>();

			#region trans/transIns/tranact/taxcert
			string[] billCodes = Stats.StatTypeInfo.getBillCodesForStatTypeInfo(statTypeInfo);

			//get the appropriate trans stuff
			if (NORMETOArray.NotNullOrEmpty(billCodes))
			{
				normeto.opti.allscript.AuditLog_RecordAction.AddWrapper tempAuditLogWrapper1;
				// The report task makes a single owner with id 0, so 0 is passed here; with no
				// configured bill codes this call is skipped and the list stays empty.
				Trans[] tempTransList = admin.getTrans(null, (int)statsOwner.id, null, startDT,
					endDT, billCodes, out tempAuditLogWrapper1);
				tempList.AddRange(Trans.ToRecords(tempTransList));
			}
			#endregion

			return tempList;
		}
	}
}
