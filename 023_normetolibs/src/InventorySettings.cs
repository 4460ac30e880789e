/*
 * Holds five inventory options and converts them to and from a jagged string array, one row per
 * option, where "1" means true.
 */
using normeto.opti.utilities;

namespace normeto.libs
{
	public class InventorySettings
	{
		public bool useRFIDs;
		public bool manualItemSelection;
		public bool warnAboutQuantity;
		public bool trackItems;
		public bool createTransAfterEdit;

		/// <summary>
		/// values needs at least five non-null rows, in the order getValues writes. An empty row
		/// gives the default: false for RFIDs, manual selection and tracking, and true for quantity
		/// warnings and for creating transactions after edits. Any first element other than "1"
		/// gives false.
		/// </summary>
		public InventorySettings(string[][] values) {
			if(values[0].Length < 1)
				useRFIDs = false;
			else
				useRFIDs = values[0][0] == "1";

			if(values[1].Length < 1)
				manualItemSelection = false;
			else
				manualItemSelection = values[1][0] == "1";

			if(values[2].Length < 1)
				warnAboutQuantity = true;
			else
				warnAboutQuantity = values[2][0] == "1";

			if(values[3].Length < 1)
				trackItems = false;
			else
				trackItems = values[3][0] == "1";

			if(values[4].Length < 1)
				createTransAfterEdit = true;
			else
				createTransAfterEdit = values[4][0] == "1";
				
		}
		public InventorySettings(bool _useRFIDs, bool _manualItemSelection, bool _warnAboutQuantity,
								bool _trackItems, bool _createTransAfterEdit) {

			useRFIDs = _useRFIDs;
			manualItemSelection = _manualItemSelection;
			warnAboutQuantity = _warnAboutQuantity;
			trackItems = _trackItems;
			createTransAfterEdit = _createTransAfterEdit;
		}

		/// <summary>
		/// Always writes five single-element rows, so its output can be passed straight back to the
		/// array constructor.
		/// </summary>
		public string[][] getValues() {
			string[][] values = new string[5][];
			values[0] = new string[] { (useRFIDs ? "1" : "0") };
			values[1] = new string[] { (manualItemSelection ? "1" : "0") };
			values[2] = new string[] { (warnAboutQuantity ? "1" : "0") };
			values[3] = new string[] { (trackItems ? "1" : "0") };
			values[4] = new string[] { (createTransAfterEdit ? "1" : "0") };
			return values;
		}

	}
}
