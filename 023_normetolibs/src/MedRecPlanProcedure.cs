/*
 * Holds a planned procedure with target site, narrative, value and optional time, and builds a
 * short labelled summary for display.
 */
using System;
using System.Linq;
using System.Text;
using normeto.opti.utilities;

namespace normeto.libs
{
	public class MedRecPlanProcedure
	{
		public SelectableItem Procedure;
		public SelectableItem targetSite;
		public string narrative;
		public string value;
		public DateTime? dateTime;

		public MedRecPlanProcedure()
		{
		}
		/// <summary>
		/// Leaves targetSite null. The non-nullable time argument goes into the nullable field, so
		/// objects built here always have a time.
		/// </summary>
		public MedRecPlanProcedure(SelectableItem procedure, string narrative, string value, DateTime dateTime)
		{
			this.Procedure = procedure;
			this.narrative = narrative;
            this.value = value;
			this.dateTime = dateTime;
		}

		public override string ToString()
		{
			StringBuilder b = new StringBuilder();

			b.Append("Procedure: ");
			// If Procedure is null or its code is empty, nothing follows the label; unlike the
			// other parts, no BLANK is written.
			if (Procedure != null && !string.IsNullOrEmpty(((SelectableObject)Procedure).Code))
			{
				b.Append(((SelectableObject)Procedure).Code);
				if (!string.IsNullOrEmpty(Procedure.Text))
				{
					b.Append(", ");
					string temp = Procedure.Text;
					if (temp.Length > 15)
						temp = temp.Substring(0, 15) + "...";
					b.Append(temp);
				}
			}

			b.Append(", Narrative: ");
			if (!string.IsNullOrEmpty(narrative))
			{
				string temp = narrative;
				if (temp.Length > 15)
					temp = temp.Substring(0, 15) + "...";
				b.Append(temp);
			}
			else
				b.Append("BLANK");

			b.Append(", Value: ");

			if (!string.IsNullOrEmpty(value))
			{
				string temp = value;
				// Value is cut to 15 characters with no "..." added, unlike the narrative and
				// procedure text above.
				if (temp.Length > 15)
					temp = temp.Substring(0, 15);
				b.Append(temp);
			}
			else
				b.Append("BLANK");

			b.Append(", Date/Time: ");
			if (dateTime != null)
			{
                b.Append(((DateTime)this.dateTime).ToString("MM/dd/yyyy h:mm tt"));
			}
			else
				b.Append("BLANK");

			return b.ToString();
		}
	}
}
