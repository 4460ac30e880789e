using System.Collections.Generic;

namespace normeto.libs.MU
{
	internal static class ListExtensions_MU
	{
		/// <summary>True for a null list or one without items.</summary>
		internal static bool IsNullOrEmpty<T>(this List<T> list)
		{
			return list == null || list.Count == 0;
		}
	}
}
