/*
 * Holds a plan entry of kind Concern or Observation with a status code, narrative and time, and
 * renders a one-line summary for display.
 */
using System;
using System.Linq;
using System.Text;
using normeto.opti.utilities;
using System.Xml.Serialization;
using System.ComponentModel;

namespace normeto.libs
{
	public class MedRecPlanHealthConcern
	{
		public enum Type { 
			[Description("Concern")] Concern,
			[Description("Observation")] Observation
		};
		/// <summary>
		/// The kind is stored as this int, so XML carries a number. TypeEnum, which XML skips,
		/// casts it to and from Type, where 0 is Concern and 1 is Observation; other ints also cast
		/// without error.
		/// </summary>
		public int typeInt; //Type
		[XmlIgnore]
		public Type TypeEnum
		{
			get { return (Type)typeInt; }
			set { typeInt = (int)value; }
		}

		public SelectableItem snowCode;
		public string statusCode;
		public string narrative;
		public DateTime dateTime;

		public MedRecPlanHealthConcern()
		{
		}
		public MedRecPlanHealthConcern(Type type, string statusCode, string narrative, DateTime dateTime)
		{
			this.TypeEnum = type;
			this.statusCode = statusCode;
			this.narrative = narrative;
			this.dateTime = dateTime;
		}

		/// <summary>
		/// The status text comes from problemStatus, and an empty or unknown status prints BLANK. A
		/// 20-character narrative is cut to its first 15 characters with no ellipsis. The time
		/// follows as MM/dd/yyyy h:mm tt.
		/// </summary>
		public override string ToString()
		{
			StringBuilder b = new StringBuilder();

			b.Append("Status: ");
			if (!string.IsNullOrEmpty(statusCode) && !string.IsNullOrEmpty(SelectableItem.getText(SelectableItem.problemStatus, statusCode)))
				b.Append(SelectableItem.getText(SelectableItem.problemStatus, statusCode));
			else
				b.Append("BLANK");

			b.Append(", Narrative: ");
			if (!string.IsNullOrEmpty(narrative))
			{
				string temp = narrative;
				if (temp.Length> 15)
					temp = temp.Substring(0, 15);
				b.Append(temp);
			}
			else
				b.Append("BLANK");

			b.Append(", Date/Time: " + this.dateTime.ToString("MM/dd/yyyy h:mm tt"));

			return b.ToString();
		}
	}
}
