/*
 * Pairs an account with a recall date. The two-argument constructor leaves recall_type at 0, and
 * neither constructor sets future.
 */
namespace normeto.libs
{
	using System;

	public class Recall
	{
		public int acctid;
		public DateTime? day;
		public bool future;
		public int recall_type;

		public Recall(int acctid, DateTime? day)
		{
			this.acctid = acctid;
			this.day = day;
		}

		public Recall(int acctid, DateTime? day, int recall_type)
		{
			this.acctid = acctid;
			this.day = day;
			this.recall_type = recall_type;
		}
	}
}
