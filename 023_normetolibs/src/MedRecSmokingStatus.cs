/*
 * Holds one smoking status record as two code strings plus observation and status start and end
 * times. A single shared comparer orders records by code.
 */
using normeto.opti.utilities;
using VelteRix;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace normeto.libs
{
	[Serializable]
	public class MedRecSmokingStatus
	{
		/// <summary>
		/// Filled in by CompareCode on its first call and reused after that; it belongs to the
		/// type, not to any one record.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		private static IComparer<MedRecSmokingStatus> CodeComparer;

		public string code;
		public string code2;
		public DateTime? obsStartDateTime;
		public DateTime? obsEndDateTime;
		public DateTime? startDateTime;
		public DateTime? endDateTime;

		public MedRecSmokingStatus()
		{
		}
		/// <summary>
		/// Every value is stored exactly as passed, and nulls are accepted for all of them.
		/// </summary>
		public MedRecSmokingStatus(string code, string code2, DateTime? obsStartDateTime, DateTime? obsEndDateTime, DateTime? startDateTime, DateTime? endDateTime)
		{
			this.code = code;
			this.code2 = code2;
			this.obsStartDateTime = obsStartDateTime;
			this.obsEndDateTime = obsEndDateTime;
			this.startDateTime = startDateTime;
			this.endDateTime = endDateTime;
		}

		#region Comparer
		/// <summary>
		/// Built on first request and then shared. It orders by code alone through
		/// NORMETOString.CompareNormal; code2 and all dates are ignored, so equal codes compare as
		/// 0.
		/// </summary>
		public static IComparer<MedRecSmokingStatus> CompareCode()
		{
			if (CodeComparer == null)
				CodeComparer = new ComparerClasses.CompareCode();

			return CodeComparer;
		}

		#region Comparer Classes
		public class ComparerClasses
		{
			public class CompareCode : IComparer<MedRecSmokingStatus>
			{
				/// <summary>
				/// Reads a.code and b.code directly, so both records must be non-null.
				/// </summary>
				public int Compare(MedRecSmokingStatus a, MedRecSmokingStatus b)
				{
					return NORMETOString.CompareNormal().Compare(a.code, b.code);
				}
			}
		}
		#endregion Comparer Classes
		#endregion Comparer
	}
}
