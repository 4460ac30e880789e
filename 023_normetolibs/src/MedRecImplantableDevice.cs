/*
 * Holds an implantable device with its status code and optional start and end times. Clone() and
 * Clone(partial) create a fresh instance and pass it to Clone(object, partial), which copies the
 * device through BasicUtilities.clone.
 */
using VelteRix;
using System;

namespace normeto.libs
{
	[Serializable]
	public class MedRecImplantableDevice : ICloneable_Custom
	{
		/// <summary>
		/// Date is a non-nullable DateTime that starts at DateTime.MinValue. DateSet starts false
		/// and is set on its own, since neither setter changes the other.
		/// </summary>
		private bool dateSet = false;
		private DateTime date;
		
		public ImplantableDevice implantableDevice;
		public string statusCode;
		public DateTime? startDateTime;
		public DateTime? endDateTime;

		public bool DateSet
		{
			get { return dateSet; }
			set { dateSet = value; }
		}
		public DateTime Date
		{
			get { return date; }
			set { date = value; }
		}

		public MedRecImplantableDevice()
		{
		}
		public MedRecImplantableDevice(ImplantableDevice implantableDevice, string statusCode, DateTime? startDateTime, DateTime? endDateTime)
		{
			this.implantableDevice = implantableDevice;
			this.statusCode = statusCode;
			this.startDateTime = startDateTime;
			this.endDateTime = endDateTime;
		}

		public object Clone()
		{
			MedRecImplantableDevice m = new MedRecImplantableDevice();
			Clone(m, false);

			return m;
		}
		public object Clone(bool partial)
		{
			MedRecImplantableDevice m = new MedRecImplantableDevice();
			Clone(m, partial);

			return m;
		}
		public void Clone(object clone, bool partial)
		{
			if (clone == null || !(clone is MedRecImplantableDevice)) return;
			MedRecImplantableDevice m = (MedRecImplantableDevice)clone;

			m.implantableDevice = BasicUtilities.clone<ImplantableDevice>(implantableDevice, partial, partial);
			m.statusCode = statusCode;
			m.startDateTime = startDateTime;
			m.endDateTime = endDateTime;
		}
	}
}
