/*
 * Serializable set of member and group data in which every non-string field is nullable; the
 * constructor copies its ten arguments unchanged.
 */
using System;

namespace normeto.libs
{
	[Serializable]
	public class VspMemberInfo
	{

		public int? id;

		public string memberId;

		public string groupId;

		public string groupName;

		/// <summary>
		/// These bools are nullable and can be true, false or null. Reading Value on a null one
		/// throws InvalidOperationException, so callers should test HasValue first.
		/// </summary>
		public bool? tracksDependents;

		public DateTime? transactionDate;

		public bool? memberStatus;

		public bool? groupStatus;

		public DateTime? memberDob;

		public string groupVisionCode;

        public VspMemberInfo() { }
		public VspMemberInfo(int? id, string memberId, string groupId, string groupName, bool? tracksDependents, DateTime? transactionDate, bool? memberStatus, bool? groupStatus, DateTime? memberDob, string groupVisionCode) : this()
		{
			this.id = id;
			this.memberId = memberId;
			this.groupId = groupId;
			this.groupName = groupName;
			this.tracksDependents = tracksDependents;
            this.transactionDate = transactionDate;
            this.memberStatus = memberStatus;
            this.groupStatus = groupStatus;
            this.memberDob = memberDob;
            this.groupVisionCode = groupVisionCode;

		}

	}
}
