/*
 * Wraps a medication with its account id and a last-modified date, and forwards display calls to
 * the medication or order.
 */
using System;

namespace normeto.libs {
	public class medicationWrapper : Wrapper {
		private DateTime? lastModifiedDate;
		private Medication medicationField;
		public medicationWrapper(Medication medication, int acctid) : base(acctid, (Employee)null) {
			// A null medication becomes a new empty Medication, so ToString works right after
			// construction.
			if (medication == null) medicationField = new Medication();
			else medicationField = medication;
		}
		public DateTime? LastModifiedDate {
			get { return lastModifiedDate; }
			set { lastModifiedDate = value; }
		}
		public Medication medication {
			get { return medicationField; }
			set { medicationField = value; }
		}
		public void removeFromDatabase() {
			NORMETOAdmin.Admin.removeEhrFile(fid, NORMETOAdmin.DataViewType.None);
		}
		private void addToDatabase() { }
		private void updateDatabase() { }
		public void save() {
			// A zero fid takes the add path, and any other value takes the update path.
			if (fid == 0) addToDatabase(); else updateDatabase();
		}
		public override string ToString() { return medication.ToString(); }
		/// <summary>
		/// These static helpers throw NullReferenceException on a null argument.
		/// </summary>
		public static string ToString(MedicationOrder mo) { return mo.ToString(); }
		public static string ToString(Medication m) { return m.ToString(); }
		public static string directionString(MedicationOrder mo) { return mo.directionString(); }
		public static string fillString(MedicationOrder mo) { return mo.fillString(); }
	}
}
