/*
 * Turns the period of a PIVL_TS into a NumericValue tagged "period" and appends it to the caller's
 * list. Nothing is added when the period is missing or has neither a value nor a nullFlavor.
 */
using System;
using System.Collections.Generic;

using normeto.opti.utilities;

namespace normeto.libs.CCD_Utilities {
  public class PIVL_TS {
    public static void getNumericValues(CCD_SDTC.PIVL_TS pivlts, ref List<normeto.libs.CQM.NumericValue> numericValueList) {
      if(pivlts == null || pivlts.period == null || String.IsNullOrEmpty(pivlts.period.value) && String.IsNullOrEmpty(pivlts.period.nullFlavor)) return;

      CCD_SDTC.PQ period = pivlts.period;

      normeto.libs.CQM.NumericValue numericValue = new normeto.libs.CQM.NumericValue(period.value, period.unit, period.nullFlavor, type: "period");
      ValneVo.Add(ref numericValueList, numericValue);
    }
  }
}
