using System.Windows.Forms;

using normeto.opti.utilities;

namespace normeto.libs.AccessGudidWS.Parse
{
	/// <summary>
	/// Turns a parsed UDI into label/value rows for a two-column ListView.
	/// </summary>
	public static class Helper
	{
		/// <summary>
		/// Clears detailsLV, then adds one row per part of result, always in the same order; a part
		/// that is missing leaves its value empty. A null result leaves the list empty.
		/// </summary>
		public static void populateDetailsLV(ListView detailsLV, result result)
		{
			detailsLV.Items.Clear();
			if (result == null) return;

			addRow(detailsLV, "UDI", result.udi);
			addRow(detailsLV, "Issuing Agency", result.issuingagency);
			addRow(detailsLV, "Device Identifier", result.di);
			addRow(detailsLV, "Lot Number", result.lotnumber);
			addRow(detailsLV, "Serial Number", result.serialnumber);
			addRow(detailsLV, "Donation ID", result.donationid);
			addRow(detailsLV, "Expiration Date", result.expirationdate.NotNullOrEmpty() ? result.expirationdate[0].Value : null);
			addRow(detailsLV, "Expiration Date (as written)", result.expirationdateoriginal);
			addRow(detailsLV, "Expiration Date Format", result.expirationdateoriginalformat);
			addRow(detailsLV, "Manufacturing Date", result.manufacturingdate.NotNullOrEmpty() ? result.manufacturingdate[0].Value : null);
			addRow(detailsLV, "Manufacturing Date (as written)", result.manufacturingdateoriginal);
			addRow(detailsLV, "Manufacturing Date Format", result.manufacturingdateoriginalformat);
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
