using System.Windows.Forms;

using normeto.opti.utilities;

namespace normeto.libs.AccessGudidWS.Snomed
{
	/// <summary>
	/// Turns a device's SNOMED entries into label/value rows for a two-column ListView.
	/// </summary>
	public static class Helper
	{
		/// <summary>
		/// Clears detailsLV, then adds an identifier row and a name row for each entry. A null
		/// result leaves the list empty.
		/// </summary>
		public static void populateDetailsLV(ListView detailsLV, snomed result)
		{
			detailsLV.Items.Clear();
			if (result == null || !result.snomed1.NotNullOrEmpty()) return;

			for (int i = 0; i < result.snomed1.Length; i++)
			{
				snomed entry = result.snomed1[i];
				addRow(detailsLV, "SNOMED (" + (i + 1).ToString() + ") - Identifier",
					entry.snomedIdentifier.NotNullOrEmpty() ? entry.snomedIdentifier[0].Value : null);
				addRow(detailsLV, "SNOMED (" + (i + 1).ToString() + ") - Name", entry.snomedCTName);
			}
		}

		private static void addRow(ListView detailsLV, string label, string value)
		{
			var lvItem = new string[2];
			lvItem.FillStrArrWithEmpty();
			lvItem[0] = label;
			if (value != null) lvItem[1] = value;
			detailsLV.Items.Add(new ListViewItem(lvItem));
		}
	}
}
