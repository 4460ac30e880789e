/*
 * Fills a WinForms ListView with two-column label and value rows that describe one gudidDevice
 * record. The target list is cleared first, so each call replaces the previous record's rows
 * instead of appending to them. Twenty-six fixed rows for single-valued fields come first, in a
 * set order. Then come the repeating groups: sizes, identifiers, contacts, GMDN terms, product
 * codes, environmental conditions and sterilization entries. In these groups every element adds a
 * block of rows whose labels carry a one-based position number. The helper methods
 * FillStrArrWithEmpty and NotNullOrEmpty come from the normeto.opti.utilities namespace imported
 * here.
 */
using normeto.opti.utilities;
using System;
using System.Linq;
using System.Windows.Forms;

namespace normeto.libs.AccessGudidWS.Lookup
{
	/// <summary>
	/// Static holder with no state of its own, so callers reach populateDetailsLV without creating
	/// an instance, and calls share nothing between them.
	/// </summary>
	public static class Helper
	{
		/// <summary>
		/// Builds every row from the passed result and writes it straight into detailsLV.Items. The
		/// method returns nothing; its only effect is on the control, which must be non-null
		/// because Items is used before any check.
		/// </summary>
		public static void populateDetailsLV(ListView detailsLV, gudidDevice result)
		{
			// Clearing happens before the null check, so a null result still empties the list and
			// leaves it blank rather than showing stale rows.
			detailsLV.Items.Clear();

			// A null record stops here after the list is emptied; no rows are added at all.
			if (result == null) return;

			// Each row starts as a two-element array: element 0 is the label shown in the first
			// column and element 1 is the value for the second column.
			var lvItem = new string[2];
			// The array goes through FillStrArrWithEmpty before any value is set. Element 1 is
			// only overwritten when the source field is non-null, so for a null field the row
			// keeps whatever this call left there.
			lvItem.FillStrArrWithEmpty();
			lvItem[0] = "Record Status";
			// The null guard on each field means a missing value never replaces element 1; the row
			// is still added, so the fixed section always yields all 26 rows.
			if (result.deviceRecordStatus != null) lvItem[1] = result.deviceRecordStatus;
			// The array is wrapped in a ListViewItem. Its first entry becomes the item text and
			// the second its subitem, which is what places the value in the second column.
			var item = new ListViewItem(lvItem);
			detailsLV.Items.Add(item);
			// A fresh array is allocated for every row instead of rewriting the previous one, so
			// no two added items are built from the same array instance.
			lvItem = new string[2];
			lvItem.FillStrArrWithEmpty();
			lvItem[0] = "Publish Date";
			if (result.devicePublishDate != null) lvItem[1] = result.devicePublishDate;
			item = new ListViewItem(lvItem);
			detailsLV.Items.Add(item);
			lvItem = new string[2];
			lvItem.FillStrArrWithEmpty();
			lvItem[0] = "Distribution End Date";
			if (result.deviceCommDistributionEndDate != null) lvItem[1] = result.deviceCommDistributionEndDate;
			item = new ListViewItem(lvItem);
			detailsLV.Items.Add(item);
			lvItem = new string[2];
			lvItem.FillStrArrWithEmpty();
			lvItem[0] = "Distribution Status";
			if (result.deviceCommDistributionStatus != null) lvItem[1] = result.deviceCommDistributionStatus;
			item = new ListViewItem(lvItem);
			detailsLV.Items.Add(item);
			lvItem = new string[2];
			lvItem.FillStrArrWithEmpty();
			lvItem[0] = "Brand Name";
			if (result.brandName != null) lvItem[1] = result.brandName;
			item = new ListViewItem(lvItem);
			detailsLV.Items.Add(item);
			lvItem = new string[2];
			lvItem.FillStrArrWithEmpty();
			lvItem[0] = "Version Model Number";
			if (result.versionModelNumber != null) lvItem[1] = result.versionModelNumber;
			item = new ListViewItem(lvItem);
			detailsLV.Items.Add(item);
			lvItem = new string[2];
			lvItem.FillStrArrWithEmpty();
			lvItem[0] = "Catalog Number";
			if (result.catalogNumber != null) lvItem[1] = result.catalogNumber;
			item = new ListViewItem(lvItem);
			detailsLV.Items.Add(item);
			lvItem = new string[2];
			lvItem.FillStrArrWithEmpty();
			lvItem[0] = "Company Name";
			if (result.companyName != null) lvItem[1] = result.companyName;
			item = new ListViewItem(lvItem);
			detailsLV.Items.Add(item);
			lvItem = new string[2];
			lvItem.FillStrArrWithEmpty();
			lvItem[0] = "Device Count";
			// The device count is shown as the record holds it; no numeric parsing or formatting
			// is applied here or to any other field.
			if (result.deviceCount != null) lvItem[1] = result.deviceCount;
			item = new ListViewItem(lvItem);
			detailsLV.Items.Add(item);
			lvItem = new string[2];
			lvItem.FillStrArrWithEmpty();
			lvItem[0] = "Device Description";
			if (result.deviceDescription != null) lvItem[1] = result.deviceDescription;
			item = new ListViewItem(lvItem);
			detailsLV.Items.Add(item);
			lvItem = new string[2];
			lvItem.FillStrArrWithEmpty();
			lvItem[0] = "DM Exempt";
			// Each fixed row has the same shape: reset the array, set the label, copy the field if
			// present, add the item. Reordering these blocks reorders the rows on screen.
			if (result.DMExempt != null) lvItem[1] = result.DMExempt;
			item = new ListViewItem(lvItem);
			detailsLV.Items.Add(item);
			lvItem = new string[2];
			lvItem.FillStrArrWithEmpty();
			lvItem[0] = "Pre-Market Exempt";
			if (result.premarketExempt != null) lvItem[1] = result.premarketExempt;
			item = new ListViewItem(lvItem);
			detailsLV.Items.Add(item);
			lvItem = new string[2];
			lvItem.FillStrArrWithEmpty();
			lvItem[0] = "Device HCTP";
			if (result.deviceHCTP != null) lvItem[1] = result.deviceHCTP;
			item = new ListViewItem(lvItem);
			detailsLV.Items.Add(item);
			lvItem = new string[2];
			lvItem.FillStrArrWithEmpty();
			lvItem[0] = "Device Kit";
			if (result.deviceKit != null) lvItem[1] = result.deviceKit;
			item = new ListViewItem(lvItem);
			detailsLV.Items.Add(item);
			lvItem = new string[2];
			lvItem.FillStrArrWithEmpty();
			lvItem[0] = "Combination Product";
			if (result.deviceCombinationProduct != null) lvItem[1] = result.deviceCombinationProduct;
			item = new ListViewItem(lvItem);
			detailsLV.Items.Add(item);
			lvItem = new string[2];
			lvItem.FillStrArrWithEmpty();
			lvItem[0] = "Single Use";
			if (result.singleUse != null) lvItem[1] = result.singleUse;
			item = new ListViewItem(lvItem);
			detailsLV.Items.Add(item);
			lvItem = new string[2];
			lvItem.FillStrArrWithEmpty();
			lvItem[0] = "Lot Batch";
			if (result.lotBatch != null) lvItem[1] = result.lotBatch;
			item = new ListViewItem(lvItem);
			detailsLV.Items.Add(item);
			lvItem = new string[2];
			lvItem.FillStrArrWithEmpty();
			lvItem[0] = "Serial Number";
			if (result.serialNumber != null) lvItem[1] = result.serialNumber;
			item = new ListViewItem(lvItem);
			detailsLV.Items.Add(item);
			lvItem = new string[2];
			lvItem.FillStrArrWithEmpty();
			lvItem[0] = "Manufacturing Date";
			if (result.manufacturingDate != null) lvItem[1] = result.manufacturingDate;
			item = new ListViewItem(lvItem);
			detailsLV.Items.Add(item);
			lvItem = new string[2];
			lvItem.FillStrArrWithEmpty();
			lvItem[0] = "Expiration Date";
			if (result.expirationDate != null) lvItem[1] = result.expirationDate;
			item = new ListViewItem(lvItem);
			detailsLV.Items.Add(item);
			lvItem = new string[2];
			lvItem.FillStrArrWithEmpty();
			lvItem[0] = "Donation ID Number";
			if (result.donationIdNumber != null) lvItem[1] = result.donationIdNumber;
			item = new ListViewItem(lvItem);
			detailsLV.Items.Add(item);
			lvItem = new string[2];
			lvItem.FillStrArrWithEmpty();
			lvItem[0] = "Labeled Contains NRL";
			if (result.labeledContainsNRL != null) lvItem[1] = result.labeledContainsNRL;
			item = new ListViewItem(lvItem);
			detailsLV.Items.Add(item);
			lvItem = new string[2];
			lvItem.FillStrArrWithEmpty();
			lvItem[0] = "Labeled No NRL";
			if (result.labeledNoNRL != null) lvItem[1] = result.labeledNoNRL;
			item = new ListViewItem(lvItem);
			detailsLV.Items.Add(item);
			lvItem = new string[2];
			lvItem.FillStrArrWithEmpty();
			lvItem[0] = "MRI Safety Status";
			if (result.MRISafetyStatus != null) lvItem[1] = result.MRISafetyStatus;
			item = new ListViewItem(lvItem);
			detailsLV.Items.Add(item);
			lvItem = new string[2];
			lvItem.FillStrArrWithEmpty();
			lvItem[0] = "RX";
			if (result.rx != null) lvItem[1] = result.rx;
			item = new ListViewItem(lvItem);
			detailsLV.Items.Add(item);
			lvItem = new string[2];
			lvItem.FillStrArrWithEmpty();
			lvItem[0] = "OTC";
			if (result.otc != null) lvItem[1] = result.otc;
			item = new ListViewItem(lvItem);
			// This is the last of the 26 fixed rows; everything after it depends on how many
			// elements each collection holds, so the total row count varies by record.
			detailsLV.Items.Add(item);
			// NotNullOrEmpty gates each repeating group, so a group whose collection fails that
			// check contributes no rows, not even a header.
			if (result.deviceSizes.NotNullOrEmpty())
			{
				// Each size adds two rows plus two per nested size entry. Example: two sizes, the
				// first with three entries and the second with none, give 2 + 6 + 2 = 10 rows.
				for (int i = 0; i < result.deviceSizes.Length; i++)
				{
					// The element is dereferenced without a null check, so a null entry inside
					// deviceSizes throws a NullReferenceException when its sizeType is read,
					// leaving the rows added so far in place.
					var deviceSize = result.deviceSizes[i];
					lvItem = new string[2];
					lvItem.FillStrArrWithEmpty();
					// Labels use i + 1 so numbering starts at one; for i = 0 this builds "Device
					// Size (1) - Size Type".
					lvItem[0] = "Device Size (" + (i + 1).ToString() + ") - Size Type";
					if (deviceSize.sizeType != null) lvItem[1] = deviceSize.sizeType;
					item = new ListViewItem(lvItem);
					detailsLV.Items.Add(item);
					lvItem = new string[2];
					lvItem.FillStrArrWithEmpty();
					lvItem[0] = "Device Size (" + (i + 1).ToString() + ") - Size Text";
					if (deviceSize.sizeText != null) lvItem[1] = deviceSize.sizeText;
					item = new ListViewItem(lvItem);
					detailsLV.Items.Add(item);
					// The nested size array is tested separately, so a size whose nested array
					// fails the check still shows its type and text rows.
					if (deviceSize.size.NotNullOrEmpty())
					{
						for (int j = 0; j < deviceSize.size.Length; j++)
						{
							var size = deviceSize.size[j];
							lvItem = new string[2];
							lvItem.FillStrArrWithEmpty();
							// The nested labels carry only the inner index j, so the first nested
							// entry of every size is labeled with (1) whatever size it belongs to;
							// rows are told apart only by their position under the preceding Size
							// Type and Size Text rows.
							lvItem[0] = "Device Size - High (" + (j + 1).ToString() + ") - Unit";
							if (size.unit != null) lvItem[1] = size.unit;
							item = new ListViewItem(lvItem);
							detailsLV.Items.Add(item);
							lvItem = new string[2];
							lvItem.FillStrArrWithEmpty();
							lvItem[0] = "Device Size - High (" + (j + 1).ToString() + ") - Value";
							if (size.value != null) lvItem[1] = size.value;
							item = new ListViewItem(lvItem);
							detailsLV.Items.Add(item);
						}
					}
				}
			}
			if (result.identifiers.NotNullOrEmpty())
			{
				// Each identifier adds exactly seven rows, in the order device ID, ID type,
				// issuing agency, DI number, package quantity, discontinue date and package
				// status; three identifiers therefore add 21 rows.
				for (int i = 0; i < result.identifiers.Length; i++)
				{
					var identifier = result.identifiers[i];
					lvItem = new string[2];
					lvItem.FillStrArrWithEmpty();
					// For the second identifier, i = 1, this label reads "Device Identifier (2) -
					// Device ID".
					lvItem[0] = "Device Identifier (" + (i + 1).ToString() + ") - Device ID";
					if (identifier.deviceId != null) lvItem[1] = identifier.deviceId;
					item = new ListViewItem(lvItem);
					detailsLV.Items.Add(item);
					lvItem = new string[2];
					lvItem.FillStrArrWithEmpty();
					lvItem[0] = "Device Identifier (" + (i + 1).ToString() + ") - Device ID Type";
					if (identifier.deviceIdType != null) lvItem[1] = identifier.deviceIdType;
					item = new ListViewItem(lvItem);
					detailsLV.Items.Add(item);
					lvItem = new string[2];
					lvItem.FillStrArrWithEmpty();
					lvItem[0] = "Device Identifier (" + (i + 1).ToString() + ") - Issuing Agency";
					if (identifier.deviceIdIssuingAgency != null) lvItem[1] = identifier.deviceIdIssuingAgency;
					item = new ListViewItem(lvItem);
					detailsLV.Items.Add(item);
					lvItem = new string[2];
					lvItem.FillStrArrWithEmpty();
					lvItem[0] = "Device Identifier (" + (i + 1).ToString() + ") - Contains DI Number";
					if (identifier.containsDINumber != null) lvItem[1] = identifier.containsDINumber;
					item = new ListViewItem(lvItem);
					detailsLV.Items.Add(item);
					lvItem = new string[2];
					lvItem.FillStrArrWithEmpty();
					lvItem[0] = "Device Identifier (" + (i + 1).ToString() + ") - Package Quantity";
					if (identifier.pkgQuantity != null) lvItem[1] = identifier.pkgQuantity;
					item = new ListViewItem(lvItem);
					detailsLV.Items.Add(item);
					lvItem = new string[2];
					lvItem.FillStrArrWithEmpty();
					lvItem[0] = "Device Identifier (" + (i + 1).ToString() + ") - Package Discontinue Date";
					if (identifier.pkgDiscontinueDate != null) lvItem[1] = identifier.pkgDiscontinueDate;
					item = new ListViewItem(lvItem);
					detailsLV.Items.Add(item);
					lvItem = new string[2];
					lvItem.FillStrArrWithEmpty();
					lvItem[0] = "Device Identifier (" + (i + 1).ToString() + ") - Package Status";
					if (identifier.pkgStatus != null) lvItem[1] = identifier.pkgStatus;
					item = new ListViewItem(lvItem);
					detailsLV.Items.Add(item);
				}
			}
			if (result.contacts.NotNullOrEmpty())
			{
				// Each contact adds three rows: phone, extension and email. A contact with all
				// three null still shows three rows with labels and the value left by
				// FillStrArrWithEmpty.
				for (int i = 0; i < result.contacts.Length; i++)
				{
					var contact = result.contacts[i];
					lvItem = new string[2];
					lvItem.FillStrArrWithEmpty();
					lvItem[0] = "Contact (" + (i + 1).ToString() + ") - Phone";
					if (contact.phone != null) lvItem[1] = contact.phone;
					item = new ListViewItem(lvItem);
					detailsLV.Items.Add(item);
					lvItem = new string[2];
					lvItem.FillStrArrWithEmpty();
					lvItem[0] = "Contact (" + (i + 1).ToString() + ") - Phone Extension";
					if (contact.phoneExtension != null) lvItem[1] = contact.phoneExtension;
					item = new ListViewItem(lvItem);
					detailsLV.Items.Add(item);
					lvItem = new string[2];
					lvItem.FillStrArrWithEmpty();
					lvItem[0] = "Contact (" + (i + 1).ToString() + ") - Email";
					if (contact.email != null) lvItem[1] = contact.email;
					item = new ListViewItem(lvItem);
					detailsLV.Items.Add(item);
				}
			}
			if (result.gmdnTerms.NotNullOrEmpty())
			{
				// Each GMDN term adds two rows, its name and its definition; the label numbering
				// restarts at one for this group, independent of earlier groups.
				for (int i = 0; i < result.gmdnTerms.Length; i++)
				{
					var gmdnTerm = result.gmdnTerms[i];
					lvItem = new string[2];
					lvItem.FillStrArrWithEmpty();
					lvItem[0] = "GMDN Term (" + (i + 1).ToString() + ") - Name";
					// The term's gmdnPTName member is copied into the value column directly, since
					// it is assigned to a string array element here.
					if (gmdnTerm.gmdnPTName != null) lvItem[1] = gmdnTerm.gmdnPTName;
					item = new ListViewItem(lvItem);
					detailsLV.Items.Add(item);
					lvItem = new string[2];
					lvItem.FillStrArrWithEmpty();
					lvItem[0] = "GMDN Term (" + (i + 1).ToString() + ") - Definition";
					if (gmdnTerm.gmdnPTDefinition != null) lvItem[1] = gmdnTerm.gmdnPTDefinition;
					item = new ListViewItem(lvItem);
					detailsLV.Items.Add(item);
				}
			}
			if (result.productCodes.NotNullOrEmpty())
			{
				// Each product code adds two rows: the code and its name.
				for (int i = 0; i < result.productCodes.Length; i++)
				{
					var productCode = result.productCodes[i];
					lvItem = new string[2];
					lvItem.FillStrArrWithEmpty();
					lvItem[0] = "Product Code (" + (i + 1).ToString() + ") - Code";
					if (productCode.productCode != null) lvItem[1] = productCode.productCode;
					item = new ListViewItem(lvItem);
					detailsLV.Items.Add(item);
					lvItem = new string[2];
					lvItem.FillStrArrWithEmpty();
					lvItem[0] = "Product Code (" + (i + 1).ToString() + ") - Code Name";
					if (productCode.productCodeName != null) lvItem[1] = productCode.productCodeName;
					item = new ListViewItem(lvItem);
					detailsLV.Items.Add(item);
				}
			}
			if (result.environmentalConditions.NotNullOrEmpty())
			{
				// Each environmental condition adds two rows for type and special condition text,
				// then two rows per high entry and two per low entry. One condition with one high
				// and two low entries yields 2 + 2 + 4 = 8 rows.
				for (int i = 0; i < result.environmentalConditions.Length; i++)
				{
					var environmentalCondition = result.environmentalConditions[i];
					lvItem = new string[2];
					lvItem.FillStrArrWithEmpty();
					lvItem[0] = "Environmental Condition (" + (i + 1).ToString() + ") - Type";
					if (environmentalCondition.storageHandlingType != null) lvItem[1] = environmentalCondition.storageHandlingType;
					item = new ListViewItem(lvItem);
					detailsLV.Items.Add(item);
					lvItem = new string[2];
					lvItem.FillStrArrWithEmpty();
					lvItem[0] = "Environmental Condition (" + (i + 1).ToString() + ") - Special Condition";
					if (environmentalCondition.storageHandlingSpecialConditionText != null) lvItem[1] = environmentalCondition.storageHandlingSpecialConditionText;
					item = new ListViewItem(lvItem);
					detailsLV.Items.Add(item);
					// The high and low arrays are checked independently, so a condition can show
					// high rows without low ones or the reverse.
					if (environmentalCondition.storageHandlingHigh.NotNullOrEmpty())
					{
						for (int j = 0; j < environmentalCondition.storageHandlingHigh.Length; j++)
						{
							// High entries are processed before low entries for the same
							// condition, so within one condition all High rows come before all Low
							// rows.
							var condition = environmentalCondition.storageHandlingHigh[j];
							lvItem = new string[2];
							lvItem.FillStrArrWithEmpty();
							lvItem[0] = "Environmental Condition - High (" + (j + 1).ToString() + ") - Unit";
							if (condition.unit != null) lvItem[1] = condition.unit;
							item = new ListViewItem(lvItem);
							detailsLV.Items.Add(item);
							lvItem = new string[2];
							lvItem.FillStrArrWithEmpty();
							lvItem[0] = "Environmental Condition - High (" + (j + 1).ToString() + ") - Value";
							if (condition.value != null) lvItem[1] = condition.value;
							item = new ListViewItem(lvItem);
							detailsLV.Items.Add(item);
						}
					}
					if (environmentalCondition.storageHandlingLow.NotNullOrEmpty())
					{
						for (int j = 0; j < environmentalCondition.storageHandlingLow.Length; j++)
						{
							var condition = environmentalCondition.storageHandlingLow[j];
							lvItem = new string[2];
							lvItem.FillStrArrWithEmpty();
							// Like the size entries, these labels hold only j, so low entries from
							// different conditions reuse the same numbering starting at one.
							lvItem[0] = "Environmental Condition - Low (" + (j + 1).ToString() + ") - Unit";
							if (condition.unit != null) lvItem[1] = condition.unit;
							item = new ListViewItem(lvItem);
							detailsLV.Items.Add(item);
							lvItem = new string[2];
							lvItem.FillStrArrWithEmpty();
							lvItem[0] = "Environmental Condition - Low (" + (j + 1).ToString() + ") - Value";
							if (condition.value != null) lvItem[1] = condition.value;
							item = new ListViewItem(lvItem);
							detailsLV.Items.Add(item);
						}
					}
				}
			}
			if (result.sterilization.NotNullOrEmpty())
			{
				// Each sterilization entry adds three rows and closes the list; nothing is added
				// after this loop, so new groups placed after it appear last on screen.
				for (int i = 0; i < result.sterilization.Length; i++)
				{
					var sterilization = result.sterilization[i];
					lvItem = new string[2];
					lvItem.FillStrArrWithEmpty();
					lvItem[0] = "Sterilization (" + (i + 1).ToString() + ") - Device Sterile";
					if (sterilization.deviceSterile != null) lvItem[1] = sterilization.deviceSterile;
					item = new ListViewItem(lvItem);
					detailsLV.Items.Add(item);
					lvItem = new string[2];
					lvItem.FillStrArrWithEmpty();
					lvItem[0] = "Sterilization (" + (i + 1).ToString() + ") - Sterilization Prior to Use";
					if (sterilization.sterilizationPriorToUse != null) lvItem[1] = sterilization.sterilizationPriorToUse;
					item = new ListViewItem(lvItem);
					detailsLV.Items.Add(item);
					lvItem = new string[2];
					lvItem.FillStrArrWithEmpty();
					lvItem[0] = "Sterilization (" + (i + 1).ToString() + ") - Method Types";
					// methodTypes is copied as a single value into one row, not expanded into
					// several rows like the other collections.
					if (sterilization.methodTypes != null) lvItem[1] = sterilization.methodTypes;
					item = new ListViewItem(lvItem);
					detailsLV.Items.Add(item);
				}
			}
		}
	}
}
