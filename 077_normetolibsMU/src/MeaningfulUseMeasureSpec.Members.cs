using System;
using System.Collections.Generic;
using static normeto.libs.MU.EnumTypes;

namespace normeto.libs.MU {
	/// <summary>
	/// The members each measure overrides: its measure type, the incentive programs it is
	/// reported for, and the enum that names its patient sub-results.
	/// </summary>
	public partial class MeaningfulUseMeasureSpec {

		/// <summary>The measure this spec calculates; null for the base class.</summary>
		public virtual MeasureType? MeasureTypeProp { get { return null; } }

		/// <summary>The incentive programs the measure is reported for; empty for the base class.</summary>
		public virtual List<IncentiveProgram> getSupportedIncentiveProgramList() {
			return new List<IncentiveProgram>();
		}

		/// <summary>The enum type whose values name the patient sub-results; null when there are none.</summary>
		public virtual Type getPatientSubResultEnumType() {
			return null;
		}

		/// <summary>Throws the exception; typed so it can stand where a value of T is expected.</summary>
		protected static T throwException<T>(Exception ex) {
			throw ex;
		}
	}
}
