/*
 * Loads the patient insurance report's records for a date range: insurance transactions, each
 * joined to its Insurance record and dropped when none is found, followed by all transactions in
 * the range with no owner, location or bill-code filter. The transaction lookup's audit wrapper is
 * then recorded as a view.
 */
using normeto.opti;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using normeto.opti.allscript;
using System.Windows.Forms;

namespace normeto.libs
{
	public class PatientInsuranceStatsCollection : Stats.Collection
	{
		public PatientInsuranceStatsCollection(NORMETOAdmin admin, DateTime startDT, DateTime endDT)
			:
			base(admin, startDT, endDT)
		{
		}

		public PatientInsuranceDate Date
		{
			get
			{
				return (PatientInsuranceDate)(this.date);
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

			//get transins
			#region transIns
			TransIns[] tempTransInsList = admin.getTransInsFromPat(null, null, startDT, endDT);
			// Copied into a list so entries can be removed while the original array keeps its
			// indices.
			List<TransIns> tempTransInsList2 = new List<TransIns>(tempTransInsList);
			
			//assign
			if (ValneVo.NotNullOrEmpty(tempTransInsList2))
			{
				//can't just get acctid or employee from trans ins, need ins, because failure to check null can cause errors later
				for (int i = tempTransInsList2.Count - 1; i >= 0; i--)
				{
					// Walking backward means RemoveAt only shifts positions above i, so index i
					// still names the same entry in the array and the list.
					TransIns tempTransIns = tempTransInsList[i];
					Insurance tempIns = admin.getInsurance(tempTransIns.insid);
					if (tempIns != null)
						tempTransIns.ins = tempIns;
					else
						tempTransInsList2.RemoveAt(i);
				}
			}

			tempList.AddRange(TransIns.ToRecords(tempTransInsList2.ToArray()));
			#endregion
			
			#region trans/transIns/tranact/taxcert
			//also get the trans
			AuditLog_RecordAction.AddWrapper tempAuditLogWrapper2 = null;
			Trans[] tempTransList2 = admin.getTrans(null, null, null,
				startDT, endDT, null, out tempAuditLogWrapper2);
			// Records the transaction lookup in the audit log as a view action, using the wrapper
			// getTrans filled.
			AuditLog_RecordAction.convertAndAdd2(tempAuditLogWrapper2, NORMETOAdmin.DataActionType.View, "Displaying",
				"combined details in list");
			#endregion

			tempList.AddRange(Trans.ToRecords(tempTransList2));

			return tempList;
		}
	}
}
