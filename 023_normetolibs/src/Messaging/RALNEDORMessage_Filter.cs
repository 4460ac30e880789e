/*
 * Holds message selection criteria; a nullable field left null applies no constraint of its own.
 */
using System;

namespace normeto.libs.Messaging {
	public class RALNEDORMessage_Filter {
		public bool unreadOnly;
		public bool unreadIgnoreDate;
		public bool isDraft;
		public bool deleted;
		public int? fromEmpid;
		public string fromCompName;
		public int? toEmpid;
		public string toCompName;
		public DateTime? startDate;
		public DateTime? endDate;
	}
}
