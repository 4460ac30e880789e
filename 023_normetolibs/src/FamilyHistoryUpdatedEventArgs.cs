using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;


using NORMETO.VSP;
using System.Data.SqlClient;
using normeto.opti.allscript;
using static normeto.libs.NORMETOAdmin;

namespace normeto.libs
{
    /// <summary>
    /// Class for event to handle a FamilyHistory object being updated
    /// </summary>
    public class FamilyHistoryUpdatedEventArgs : EventArgs
	{
		/// <summary>
		/// Reference to the updated FamilyHistory object
		/// </summary>
		public readonly FamilyHistory FamilyHistory;

		/// <summary>
		/// Array of MedComps that contain the updated FamilyHistory
		/// </summary>
		public MedComp[] containingMcArr;

		/// <summary>
		/// Wrapper for entries added to the audit log for query of each MedComp
		/// </summary>
		public AuditLog_RecordAction.AddWrapper alAddWrapMcArr;

		/// <summary>
		/// Constructor for this event class
		/// </summary>
		/// <param name="familyHistory">Reference to the updated FamilyHistory object</param>
		/// <param name="containingMc">Reference to the MedComp that contains the updated FamilyHistory</param>
		public FamilyHistoryUpdatedEventArgs(FamilyHistory familyHistory, MedComp containingMc)
		{
			FamilyHistory = familyHistory;

			// A null MedComp leaves containingMcArr null. Empty is built through this path, so it
			// carries neither a MedComp array nor an audit wrapper.
			if (containingMc != null)
			{
				// The query record is built only when audit logging is enabled. Otherwise nothing
				// is written to the audit trail.
				if (AuditLog_Status.auditLogIsEnabled())
				{
					//Start audit log
					AuditLog_RecordAction recordAction = new AuditLog_RecordAction(containingMc.acctid, null, false, null, containingMc.startDateTime, "mcs", 0, null, NORMETOAdmin.DataType.MedComp, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Query, false, null, null, null);

					//Add sub data type
					recordAction.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.FamilyHealthHistory });

					AuditLog_RecordAction.AddWrapper alAddWrap = new AuditLog_RecordAction.AddWrapper(recordAction);
				}

				// A single MedComp is wrapped in a one-element array, so listeners read
				// containingMcArr the same way for both constructors.
				containingMcArr = new MedComp[] { containingMc };
			}
		}

		/// <summary>
		/// Constructor for this event class
		/// </summary>
		/// <param name="familyHistory">Reference to the updated FamilyHistory object</param>
		/// <param name="containingMcArr">Array of MedComps that contain the updated FamilyHistory</param>
		/// <param name="alAddWrapMcArr">Wrapper for entries added to the audit log for query of each MedComp</param>
		public FamilyHistoryUpdatedEventArgs(FamilyHistory familyHistory, MedComp[] containingMcArr, AuditLog_RecordAction.AddWrapper alAddWrapMcArr)
		{
			FamilyHistory = familyHistory;
			// The caller's array and wrapper references are stored as given, not copied, and
			// either may be null.
			this.containingMcArr = containingMcArr;
			this.alAddWrapMcArr = alAddWrapMcArr;
		}

		/// <summary>
		/// Empty FamilyHistoryUpdatedEventArgs object
		/// </summary>
		public static readonly FamilyHistoryUpdatedEventArgs Empty = new FamilyHistoryUpdatedEventArgs((FamilyHistory)null, (MedComp)null);
	}
}
