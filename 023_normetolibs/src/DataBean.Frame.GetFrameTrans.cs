#region Using Statements
using System;
using System.Data.SqlClient;
#endregion

namespace normeto.libs
{
	public partial class DataBean
	{
		#region Functions

		#region getFrameTrans

		/// <summary>
		/// Returns transactions conducted on frames within a given date range.
		/// </summary>
		public Trans[] getFrameTrans(DateTime? d1, DateTime? d2, out AuditLog_RecordAction.AddWrapper alAddWrap)
		{
			// Frame transactions share the general transaction lookup, with "frame" as the kind.
			// The audit wrapper comes from there.
			return getBlankTrans(d1, d2, "frame", out alAddWrap);
		}




		#endregion
		#endregion
	}
}
