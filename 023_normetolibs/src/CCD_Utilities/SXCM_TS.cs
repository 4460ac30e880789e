/*
 * Walks an SXCM_TS array, taking dates from the first IVL_TS that yields a start or an end. Every
 * PIVL_TS period is appended to the caller's numeric list.
 */
using System;
using System.Collections.Generic;

using normeto.opti.utilities;

namespace normeto.libs.CCD_Utilities {
  public class SXCM_TS {
    public static void getStartAndEndDates(CCD_SDTC.SXCM_TS[] sxcmtsArr, out DateTime? startDate, out DateTime? endDate, ref List<normeto.libs.CQM.NumericValue> numericValueList) {
      startDate = null;
      endDate = null;

      if(!sxcmtsArr.NotNullOrEmpty()) return;

      for(int i = 0; i < NORMETOArray.getLength(sxcmtsArr); i++) {
        CCD_SDTC.SXCM_TS sxcmts = sxcmtsArr[i];

        if(sxcmts is CCD_SDTC.IVL_TS) {
          // An IVL_TS that yields no date does not stop the search. Each call resets both out
          // values to null, so the next IVL_TS is tried.
          if(startDate != null || endDate != null) continue; // If we found a date value, don't look for more

          CCD_SDTC.IVL_TS ivlts = (CCD_SDTC.IVL_TS)sxcmtsArr[i];
          normeto.libs.CCD_Utilities.IVL_TS.getStartAndEndDates(ivlts, out startDate, out endDate);
        } else if(sxcmts is CCD_SDTC.PIVL_TS) {
          CCD_SDTC.PIVL_TS pivlts = (CCD_SDTC.PIVL_TS)sxcmtsArr[i];
          normeto.libs.CCD_Utilities.PIVL_TS.getNumericValues(pivlts, ref numericValueList);
        }
      }
    }
  }
}
