/*
 * Stores sign-in sheet filters, one comma-separated value string per filter type, and removes
 * schedules that fail them. addFilter stores or replaces a value, Contains and getString read it
 * back, and filterSignInSheet applies every stored filter in turn. A schedule survives only if its
 * provider id, room and appointment type code each appear in the matching filter's list, for
 * whichever filters are present.
 */
using GARMEMEX;
using System;
using System.Collections.Generic;
using System.Linq;

namespace normeto.libs
{
	public class SignInFilter
	{
		/// <summary>
		/// Dictionary keys keep each filter type to a single entry.
		/// </summary>
		private Dictionary<SignInFilterTypes, string> filters;
		public bool applyToMainPage = false;

		public SignInFilter() {
			this.filters = new Dictionary<SignInFilterTypes, string>();
		}

		public List<Schedule> filterSignInSheet(List<Schedule> scheds)
		{
			// This is the caller's own list, not a copy, so the removals below change it in place
			// and the same list is returned.
			List<Schedule> localScheds = scheds;
			foreach (SignInFilterTypes type in this.filters.Keys)
			{
				if (type == SignInFilterTypes.Provider)
				{
					// Provider and ApptType values go through int.Parse, so a non-numeric entry
					// throws.
					List<int> empids = (from string i in CSV.readCSV(this.filters[type]) select int.Parse(i)).ToList<int>();
					// After RemoveAt the next item moves into index i, so i-- checks it next; for
					// example, removing b from [a,b,c] puts c at index 1, and that index is
					// checked again.
					for (int i = 0; i < localScheds.Count; i++)
					{
						if (!empids.Contains(localScheds[i].empid))
						{
							localScheds.RemoveAt(i);
							i--;
						}
					}
				}
				else if (type == SignInFilterTypes.Room)
				{
					// Rooms are matched as exact strings against currentRoom.
					List<string> rooms = (from string i in CSV.readCSV(this.filters[type]) select i).ToList<string>();
					for (int i = 0; i < localScheds.Count; i++)
					{
						if (!rooms.Contains(localScheds[i].currentRoom))
						{
							localScheds.RemoveAt(i);
							i--;
						}
					}
				}
				else if (type == SignInFilterTypes.ApptType)
				{
					List<int> typec = (from string i in CSV.readCSV(this.filters[type]) select int.Parse(i)).ToList<int>();
					for (int i = 0; i < localScheds.Count; i++)
					{
						if (!typec.Contains(localScheds[i].Typec))
						{
							localScheds.RemoveAt(i);
							i--;
						}
					}
				}
			}
			return localScheds;
		}

		/// <summary>
		/// The array is first copied into a new list, so the input array itself is left unchanged.
		/// </summary>
		public Schedule[] filterSignInSheet(Schedule[] scheds)
		{
			return filterSignInSheet((from Schedule i in scheds select i).ToList<Schedule>()).ToArray();
		}

		public bool Contains(SignInFilterTypes type)
		{
			return this.filters.Keys.Contains(type);
		}

		public bool Contains(SignInFilterTypes type, string value)
		{
			if (!this.filters.Keys.Contains(type)) return false;
			// A value counts as present only if it equals one comma-separated entry exactly.
			List<string> values = CSV.readCSV(this.filters[type], false, ',').ToList<string>();
			if (values.Contains(value)) return true;
			else return false;
		}

		/// <summary>
		/// Returns an empty string when no filter of this type is stored.
		/// </summary>
		public string getString(SignInFilterTypes type)
		{
			string value = string.Empty;
			if (this.filters.Keys.Contains(type))
			{
				value = this.filters[type];
			}
			return value;
		}

		/// <returns>returns true is type already exists</returns>
		public bool addFilter(SignInFilterTypes type, string value, bool doNothingIfAlreadyExists = false) //Overwrites the filter (if already exists) by default
		{
			if (this.filters.Keys.Contains(type))
			{
				if (!doNothingIfAlreadyExists)
				{
					this.filters.Remove(type);
					this.filters.Add(type, value);
				}
				return true;
			}

			this.filters.Add(type, value);

			return false;
		}
	}
}
