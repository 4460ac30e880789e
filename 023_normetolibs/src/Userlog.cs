/*
 * Holds one user-log record as public fields, with enums for the source, the kind of view and the
 * action involved. The constructor fills timing, station, employee, action, subaction, warning
 * level, account and notes. The fields table, viewType, dataType, preData, postData, hash and
 * version keep their defaults until the caller assigns them.
 */
using System;



namespace normeto.libs
{
	public class Userlog
	{
		public DateTime? day;
		public DateTime? time;
		public int acctid;
		public int empid;
		public long logid;
		public string notes;
		public string station;
		public short warn_level;
		public int version;
		public int action;
		public int subaction;
		public string table;
		public ViewType? viewType;
		public Type dataType;
		public string preData;
		public string postData;
		public string hash;

		public enum Source
		{
			GarteLix,
			API
		}

		public enum ViewType
		{
			None,
			PatientPage,
			PatientFiles,
			Invoice,
			Task,
			Appointment,
			RecordsPage,
			Allergy,
			Medication,
			Procedure,
			ImplantableDevice,
			DiagnosisHistory,
			MedicationHistory,
			Order,
			OrderGroup,
			Result,
			ResultGroup,
			Immunization,
			Hl7Record,
			ObservationHistory,
			MedRecPic,
			RoutingSlip,
			SpectacleRx,
			ContactLensRx,
			Alert
		}

		public enum ActionType
		{
			/// <summary>
			/// ActionType carries explicit numbers 0 to 6, so its values stay fixed if members are
			/// reordered.
			/// </summary>
			None	= 0,
			Insert	= 1,
			Update	= 2,
			Delete	= 3,
			Query	= 4,
			Print	= 5,
			Copy	= 6
		}


		public Userlog(long logid, DateTime? _day, DateTime? _time, string _station, int _empid, int _action, int _subaction, 
			short _warn_level, int _acctid, string _notes)
		{
			this.day = _day;
			this.time = _time;
			this.station = _station;
			this.action = _action;
			this.warn_level = _warn_level;
			this.acctid = _acctid;
			this.empid = _empid;
			this.subaction = _subaction;
			this.notes = _notes;
		}

	}
}
