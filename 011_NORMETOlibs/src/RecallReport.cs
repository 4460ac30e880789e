/*
 * Pairs a Patient with a Schedule entry, both stored as given.
 */
namespace normeto.libs
{
	public class RecallReport
	{
		public Patient p;
		public Schedule s;

		public RecallReport(Patient p, Schedule s)
		{
			this.p = p;
			this.s = s;
		}
	}
}
