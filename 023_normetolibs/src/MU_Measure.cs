/*
 * Holds one measure record: a field type, employee and account ids, a time, an optional id and an
 * optional list of account ids.
 */
using System;
using System.Collections.Generic;

namespace normeto.libs {
	[Serializable]
	public class MU_Measure {
		public int? id;
		public MeaningfulUseFieldType type;
		public int empid;
		public int acctid;
		public DateTime time;
		public List<int> acctidList;
		public MU_Measure() {}
		/// <summary>
		/// Chains to the full constructor, which leaves id and acctidList null.
		/// </summary>
		public MU_Measure(MeaningfulUseFieldType type, int empid, int acctid, DateTime time) : this(null, type, empid, acctid, time, null) { }
		public MU_Measure(int? id, MeaningfulUseFieldType type, int empid, int acctid, DateTime time, List<int> acctidList) : this() {
			this.id = id;
			this.type = type;
			this.empid = empid;
			this.acctid = acctid;
			this.time = time;
			this.acctidList = acctidList;
		}
	}
}
