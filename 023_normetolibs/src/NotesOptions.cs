/*
 * Rewrites a semicolon-separated notes string so that it holds exactly the descriptions of the
 * selected enum options, appended after any other text.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;

namespace normeto.libs
{
	public class NotesOptions
	{
		#region "Actionners"
		#region "Getters"
		/// <summary>
		/// Example, options X and Y, selected Y, notes "abc;X": the first loop leaves "abc", the
		/// second appends to give "abc;Y". With empty notes the result is ";Y", then the leading
		/// separator is trimmed to give "Y".
		/// </summary>
		public static string getNotesWithOptions<T>(List<T> optionList, string notesTemp, T[] allNotesOptions)
		{
			foreach (T option in allNotesOptions)
			{
				Enum optionEnum = (Enum)Enum.ToObject(typeof(T), option);
				// The ";"-prefixed form is removed first so that the separator goes with the
				// description; the plain Replace then catches a description at the very start.
				notesTemp = notesTemp.Replace(";" + MeldeVo.GetEnumDescription(optionEnum), String.Empty);
				notesTemp = notesTemp.Replace(MeldeVo.GetEnumDescription(optionEnum), String.Empty);
			}
			foreach (T option in allNotesOptions)
			{
				Enum optionEnum = (Enum)Enum.ToObject(typeof(T), option);
				// Options are appended in the order of allNotesOptions, not the order of
				// optionList.
				if (!optionList.Contains(option)) continue;
				notesTemp = notesTemp + ";" + MeldeVo.GetEnumDescription(optionEnum);
			}
			// Trims the separator left when the stripped notes were empty.
			if (notesTemp.StartsWith(";")) notesTemp = notesTemp.Substring(1);
			return notesTemp;
		}
		#endregion
		#endregion
	}
}
