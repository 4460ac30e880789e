/*
 * Builds a Fullfillment for each inFulfillmentOf entry that has a templateId and whose first
 * actReference id has both a root and an extension. The list is kept sorted by guid, and null is
 * returned when no entry qualifies.
 */
using System;
using System.Collections.Generic;

using normeto.opti.utilities;

namespace normeto.libs.CCD_Utilities {
  public class InFullfillmentOf {
    public static List<normeto.libs.CQM.Fullfillment> getInFullfillmentList(CCD_SDTC.POCD_MT000040InFulfillmentOf[] infulfillmentOfArr) {
      if(!infulfillmentOfArr.NotNullOrEmpty()) return null;

      List<normeto.libs.CQM.Fullfillment> fullfillmentList = null;

      for(int i = 0; i < NORMETOArray.getLength(infulfillmentOfArr); i++) {
        CCD_SDTC.POCD_MT000040InFulfillmentOf infulfillmentOf = infulfillmentOfArr[i];
        if(!infulfillmentOf.templateId.NotNullOrEmpty() || !infulfillmentOf.actReference.NotNullOrEmpty() || !infulfillmentOf.actReference[0].id.NotNullOrEmpty() || String.IsNullOrEmpty(infulfillmentOf.actReference[0].id[0].root) || String.IsNullOrEmpty(infulfillmentOf.actReference[0].id[0].extension)) continue;

        // The checks above mean the first id already has a root and an extension. getGuid
        // therefore takes its value from that id: the extension when the root is its special
        // value, otherwise the root.
        string guid = normeto.libs.CCD_Utilities.II.getGuid(infulfillmentOf.actReference[0].id);
        if(String.IsNullOrEmpty(guid)) continue;

        normeto.libs.CQM.Fullfillment fullfillment = new normeto.libs.CQM.Fullfillment(guid);
        ValneVo.InsertIntoSortedList(ref fullfillmentList, fullfillment, normeto.libs.CQM.Fullfillment.CompareGuid());
      }

      return fullfillmentList;
    }
  }
}
