/*
 * Appends one NumericValue, tagged with the caller's type, for an IVL_PQ that has a value or a
 * nullFlavor; otherwise the caller's list is left as it was.
 */
using System;
using System.Collections.Generic;

using normeto.opti.utilities;

namespace normeto.libs.CCD_Utilities {
  public class IVL_PQ {
    public static void getNumericValues(CCD_SDTC.IVL_PQ ivlpq, string type, ref List<normeto.libs.CQM.NumericValue> numericValueList) {
      if(ivlpq == null || String.IsNullOrEmpty(ivlpq.value) && String.IsNullOrEmpty(ivlpq.nullFlavor)) return;

      normeto.libs.CQM.NumericValue numericValue = new normeto.libs.CQM.NumericValue(ivlpq.value, ivlpq.unit, ivlpq.nullFlavor, type: type);
      ValneVo.Add(ref numericValueList, numericValue);
    }
  }
}
