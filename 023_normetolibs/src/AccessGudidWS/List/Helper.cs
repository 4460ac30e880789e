/*
 * Fills Windows Forms ListViews with GUDID device search results: one method writes a five-column
 * summary row per result, the other writes a label/value list for a single result. Both clear the
 * target view before checking their input, so a null or empty input leaves the view empty instead
 * of showing stale rows. Each row's text array is prefilled by FillStrArrWithEmpty, and only
 * non-null fields overwrite their slot, so null strings never reach a ListViewItem. Summary rows
 * keep their source result in Tag, and that is the object type populateDetailsLV accepts.
 */
using System;
using System.Windows.Forms;

using normeto.opti.utilities;

namespace normeto.libs.AccessGudidWS.List {
  public static class Helper {

    /// <summary>
    /// Column order is fixed by array index: 0 device id, 1 issuing agency, 2 brand name, 3 company
    /// name, 4 version/model number. The ListView's columns must be laid out in the same order for
    /// the text to line up.
    /// </summary>
    public static void populateResultLV(ListView searchResultsLV, resultCollection resultColl) {
      searchResultsLV.Items.Clear();
      // Clearing happens before this check, so passing null or an empty collection still wipes the
      // previous search.
      if(resultColl == null || !resultColl.Items.NotNullOrEmpty()) return;

      foreach(result result in resultColl.Items) {
        string[] subitemTextArr = new string[5];
        subitemTextArr.FillStrArrWithEmpty();
        if(result.deviceId != null) subitemTextArr[0] = result.deviceId;
        if(result.deviceIdIssuingAgency != null) subitemTextArr[1] = result.deviceIdIssuingAgency;
        if(result.brandName != null) subitemTextArr[2] = result.brandName;
        if(result.companyName != null) subitemTextArr[3] = result.companyName;
        if(result.versionModelNumber != null) subitemTextArr[4] = result.versionModelNumber;

        ListViewItem item = new ListViewItem(subitemTextArr);
        item.Tag = result;
        searchResultsLV.Items.Add(item);
      }
    }

    /// <summary>
    /// Produces 8 fixed rows, then 2 rows per GMDN entry and 3 rows per SNOMED entry, each with a
    /// label in column 0 and the value in column 1. For example, a result with one GMDN entry and
    /// two SNOMED entries yields 8 + 2 + 6 = 16 rows.
    /// </summary>
    public static void populateDetailsLV(ListView detailsLV, result result) {
      detailsLV.Items.Clear();
      if(result == null) return;

      string[] subitemTextArr = new string[2];
      subitemTextArr.FillStrArrWithEmpty();
      subitemTextArr[0] = "Device ID";
      if(result.deviceId != null) subitemTextArr[1] = result.deviceId;
      ListViewItem initialItem = new ListViewItem(subitemTextArr);
      detailsLV.Items.Add(initialItem);

      subitemTextArr = new string[2];
      subitemTextArr.FillStrArrWithEmpty();
      subitemTextArr[0] = "Issuing Agency";
      if(result.deviceIdIssuingAgency != null) subitemTextArr[1] = result.deviceIdIssuingAgency;
      initialItem = new ListViewItem(subitemTextArr);
      detailsLV.Items.Add(initialItem);

      subitemTextArr = new string[2];
      subitemTextArr.FillStrArrWithEmpty();
      subitemTextArr[0] = "Brand Name";
      if(result.brandName != null) subitemTextArr[1] = result.brandName;
      initialItem = new ListViewItem(subitemTextArr);
      detailsLV.Items.Add(initialItem);

      subitemTextArr = new string[2];
      subitemTextArr.FillStrArrWithEmpty();
      subitemTextArr[0] = "Company Name";
      if(result.companyName != null) subitemTextArr[1] = result.companyName;
      initialItem = new ListViewItem(subitemTextArr);
      detailsLV.Items.Add(initialItem);

      subitemTextArr = new string[2];
      subitemTextArr.FillStrArrWithEmpty();
      subitemTextArr[0] = "Version Model Number";
      if(result.versionModelNumber != null) subitemTextArr[1] = result.versionModelNumber;
      initialItem = new ListViewItem(subitemTextArr);
      detailsLV.Items.Add(initialItem);

      subitemTextArr = new string[2];
      subitemTextArr.FillStrArrWithEmpty();
      subitemTextArr[0] = "MRI Safety Status";
      if(result.MRISafetyStatus != null) subitemTextArr[1] = result.MRISafetyStatus;
      initialItem = new ListViewItem(subitemTextArr);
      detailsLV.Items.Add(initialItem);

      subitemTextArr = new string[2];
      subitemTextArr.FillStrArrWithEmpty();
      subitemTextArr[0] = "Labeled Contains NRL";
      if(result.labeledContainsNRL != null) subitemTextArr[1] = result.labeledContainsNRL;
      initialItem = new ListViewItem(subitemTextArr);
      detailsLV.Items.Add(initialItem);

      subitemTextArr = new string[2];
      subitemTextArr.FillStrArrWithEmpty();
      subitemTextArr[0] = "Type";
      if(result.type != null) subitemTextArr[1] = result.type;
      initialItem = new ListViewItem(subitemTextArr);
      detailsLV.Items.Add(initialItem);

      // Entries are numbered from 1 in their labels, so the first entry appears as "GMDN PT (1) -
      // Name" and "GMDN PT (1) - Type". A null or empty array adds no rows.
      if(result.gmdnPTName.NotNullOrEmpty()) { 
        for(int i = 0; i < result.gmdnPTName.Length; i++) {
          gmdnPTName gPT = result.gmdnPTName[i];

          subitemTextArr = new string[2];
          subitemTextArr.FillStrArrWithEmpty();
          subitemTextArr[0] = "GMDN PT (" + (i + 1).ToString() + ") - Name";
          if(gPT.gmdnPTName1 != null) subitemTextArr[1] = gPT.gmdnPTName1;
          initialItem = new ListViewItem(subitemTextArr);
          detailsLV.Items.Add(initialItem);

          subitemTextArr = new string[2];
          subitemTextArr.FillStrArrWithEmpty();
          subitemTextArr[0] = "GMDN PT (" + (i + 1).ToString() + ") - Type";
          if(gPT.type != null) subitemTextArr[1] = gPT.type;
          initialItem = new ListViewItem(subitemTextArr);
          detailsLV.Items.Add(initialItem);
        }
      }

      // Uses the same 1-based numbering as the GMDN block, and each SNOMED entry adds identifier,
      // name and type rows in that order.
      if(result.snomed.NotNullOrEmpty()) {
        for(int i = 0; i < result.snomed.Length; i++) {
          snomed snomed = result.snomed[i];

          subitemTextArr = new string[2];
          subitemTextArr.FillStrArrWithEmpty();
          subitemTextArr[0] = "SNOMED (" + (i + 1).ToString() + ") - Identifier";
          if(snomed.snomedIdentifier != null) subitemTextArr[1] = snomed.snomedIdentifier;
          initialItem = new ListViewItem(subitemTextArr);
          detailsLV.Items.Add(initialItem);

          subitemTextArr = new string[2];
          subitemTextArr.FillStrArrWithEmpty();
          subitemTextArr[0] = "SNOMED (" + (i + 1).ToString() + ") - Name";
          if(snomed.snomedCTName != null) subitemTextArr[1] = snomed.snomedCTName;
          initialItem = new ListViewItem(subitemTextArr);
          detailsLV.Items.Add(initialItem);

          subitemTextArr = new string[2];
          subitemTextArr.FillStrArrWithEmpty();
          subitemTextArr[0] = "SNOMED (" + (i + 1).ToString() + ") - Type";
          if(snomed.type != null) subitemTextArr[1] = snomed.type;
          initialItem = new ListViewItem(subitemTextArr);
          detailsLV.Items.Add(initialItem);
        }
      }
    }
  }
}
