/*
 * Pairs a referral provider with a reason and renders an appointment instruction.
 */
using System.Linq;
using System.Text;
using normeto.opti.utilities;

namespace normeto.libs
{
	public class MedRecPlanReferral
	{
		public InsProvider Provider;
        public string Reason;

        public MedRecPlanReferral()
		{
			this.Provider = new InsProvider();
			Reason = string.Empty;
		}

		/// <summary>
		/// With a provider and a non-empty reason this gives "Make appointment with &lt;name&gt;
		/// for &lt;reason&gt;". Otherwise it joins the name and reason with a space, which leaves a
		/// trailing space when Reason is empty.
		/// </summary>
		public override string ToString()
		{
			if (this.Provider != null && !string.IsNullOrEmpty(this.Reason))
			{
				StringBuilder b = new StringBuilder();
				b.Append("Make appointment with ");
				b.Append(this.Provider.Name);
				b.Append(" for ");
				b.Append(this.Reason);
				return(b.ToString());
			}
			else
				return ((this.Provider != null) ? this.Provider.Name.ToString() : string.Empty) + " " + this.Reason;
		}
	}
}
