/*
 * Pairs an appointment status with a display brush and a hide flag, and maps statuses to and from
 * schedule flags and serialized names. DisplayName comes from the Description attribute on each
 * enum member. Setting Type also raises a change notice for DisplayName, so bound labels update.
 * The static helpers read flags on a Schedule to pick a status, write a status as a fixed name
 * with underscores between words, and read such names back along with several other spellings.
 */
namespace IxraRio
{
	using normeto.libs;
	using normeto.opti.utilities;
	using NORMETO_WPF_UI;
	using System;
	using System.ComponentModel;
	using System.Windows.Media;

    public class ScheduleApptStatus : ObservableObject
	{
		public enum StatusType
		{
			[Description("Available")] Available,
			[Description("Off/Lunch")] UnavailableLunch,
			[Description("Signed-In")] SignedIn,
			[Description("Signed-Out")] SignedOut,
			[Description("Confirmed")] Confirmed,
			[Description("Unconfirmed")] Unconfirmed,
			[Description("Left Message")] LeftMessage,
			[Description("Missed")] Missed,
			[Description("Cancelled")] Cancelled,
			[Description("Year-Out")] YearOut,
			[Description("Conflict")] Conflict,
			[Description("Template")] Template,
		}

		public ScheduleApptStatus()
		{
		}

		public ScheduleApptStatus(StatusType statusType, Brush color)
		{
			Type = statusType;
			Color = color;
		}

		private Brush _color;
		private bool _hide;
		private StatusType _type;

		public Brush Color
		{
			get => _color;
			set => SetField(ref _color, value);
		}

		public string DisplayName => MeldeVo.GetEnumDescription(_type);

		public bool Hide
		{
			get => _hide;
			set => SetField(ref _hide, value);
		}

		public StatusType Type
		{
			get => _type;
			set
			{
				// SetField reports whether the value changed, so DisplayName is announced only on
				// an actual change.
				if (SetField(ref _type, value))
				{
					OnPropertyChanged(nameof(DisplayName));
				}
			}
		}

		public override string ToString() => DisplayName ?? string.Empty;

		/// <summary>
		/// Flags are checked in a fixed order and the first true one wins: a schedule that is both
		/// signed in and cancelled yields SignedIn. A true showed flag yields Missed, and with none
		/// of the four flags set the result is null.
		/// </summary>
		public static StatusType? GetStatusType(Schedule schedule)
		{
			if (schedule.signedin) return StatusType.SignedIn;
			if (schedule.signedout) return StatusType.SignedOut;
			if (schedule.showed) return StatusType.Missed;
			if (schedule.cancelled) return StatusType.Cancelled;

			return null;
		}

		/// <summary>
		/// Never returns null: confirmed outranks leftMessage, and a schedule with neither flag is
		/// Unconfirmed.
		/// </summary>
		public static StatusType? GetStatus2Type(Schedule schedule)
		{
			if (schedule.confirmed) return StatusType.Confirmed;
			if (schedule.leftMessage) return StatusType.LeftMessage;
			return StatusType.Unconfirmed;
		}

		public static StatusType? GetYearOut(Schedule schedule)
		{
			if (schedule.yearOut) return StatusType.YearOut;
			return null;
		}

		/// <summary>
		/// Multi-word members are written with underscores, so LeftMessage becomes Left_Message; a
		/// value outside the enum gives an empty string.
		/// </summary>
		public static string GetSerializedStatusType(StatusType type)
		{
			switch (type)
			{
				case StatusType.Available: return nameof(StatusType.Available);
				case StatusType.UnavailableLunch: return "Unavailable_Lunch";
				case StatusType.SignedIn: return "Signed_In";
				case StatusType.SignedOut: return "Signed_Out";
				case StatusType.Confirmed: return nameof(StatusType.Confirmed);
				case StatusType.Unconfirmed: return nameof(StatusType.Unconfirmed);
				case StatusType.LeftMessage: return "Left_Message";
				case StatusType.Missed: return nameof(StatusType.Missed);
				case StatusType.Cancelled: return nameof(StatusType.Cancelled);
				case StatusType.YearOut: return "Year_Out";
				case StatusType.Conflict: return nameof(StatusType.Conflict);
				case StatusType.Template: return nameof(StatusType.Template);
			}

			return string.Empty;
		}

		public static StatusType? ParseSerializedStatusType(string typeName)
		{
			// Member names match here in any case, such as signedin or CANCELLED, before the other
			// spellings below are tried.
			if (Enum.TryParse(typeName, true, out StatusType type))
				return type;

			// typeName must not be null, because a null name fails TryParse and then reaches Trim.
			// The underscored names from GetSerializedStatusType, the spaced labels and the
			// spelling Canceled map back to members, and anything else yields null.
			switch (typeName.Trim())
			{
				case nameof(StatusType.UnavailableLunch):
				case "Unavailable_Lunch":
				case "Off / Lunch":
					return StatusType.UnavailableLunch;

				case nameof(StatusType.SignedIn):
				case "Signed_In":
				case "Signed-In":
					return StatusType.SignedIn;

				case nameof(StatusType.SignedOut):
				case "Signed_Out":
				case "Signed-Out":
					return StatusType.SignedOut;

				case nameof(StatusType.LeftMessage):
				case "Left_Message":
				case "Left Message":
					return StatusType.LeftMessage;

				case "Canceled":
				case nameof(StatusType.Cancelled):
					return StatusType.Cancelled;

				case nameof(StatusType.YearOut):
				case "Year_Out":
				case "Year - Out":
					return StatusType.YearOut;
			}

			return null;
		}
	}
}
