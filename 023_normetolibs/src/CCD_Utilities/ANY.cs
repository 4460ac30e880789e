/*
 * Converts arrays of HL7 ANY values into the program's value objects, keeping only PQ, ST or CD
 * items by runtime type and ignoring all other types. Items with neither a value nor a nullFlavor
 * are skipped, and the output lists stay null when nothing qualifies.
 */
using System;
using System.Collections.Generic;

using normeto.opti.utilities;

namespace normeto.libs.CCD_Utilities {
  public class ANY {
    /// <summary>
    /// Each kept PQ becomes a NumericValue tagged "PQ" with its value, unit and nullFlavor. A PQ
    /// that has only a nullFlavor still produces an entry.
    /// </summary>
    public static void getNumericValues(CCD_SDTC.ANY[] anyArr, out List<normeto.libs.CQM.NumericValue> numericValueList) {
      numericValueList = null;
      if(!anyArr.NotNullOrEmpty()) return;

      for(int i = 0; i < NORMETOArray.getLength(anyArr); i++) {
        CCD_SDTC.ANY any = anyArr[i];

        if(any is CCD_SDTC.PQ) {
          CCD_SDTC.PQ pq = (CCD_SDTC.PQ)any;
          if(String.IsNullOrEmpty(pq.value) && String.IsNullOrEmpty(pq.nullFlavor)) continue;

          normeto.libs.CQM.NumericValue numericValue = new normeto.libs.CQM.NumericValue(pq.value, pq.unit, pq.nullFlavor, type: "PQ");
          ValneVo.Add(ref numericValueList, numericValue);
        }
      }
    }

    public static void getStringValues(CCD_SDTC.ANY[] anyArr, out List<normeto.libs.CQM.StringValue> stringValueList) {
      stringValueList = null;
      if(!anyArr.NotNullOrEmpty()) return;

      for(int i = 0; i < NORMETOArray.getLength(anyArr); i++) {
        CCD_SDTC.ANY any = anyArr[i];

        if(any is CCD_SDTC.ST) {
          CCD_SDTC.ST st = (CCD_SDTC.ST)any;
          // A nullFlavor alone is enough to keep the item; the resulting StringValue then has null
          // text and carries only the nullFlavor.
          if(!st.Text.NotNullOrEmpty() && String.IsNullOrEmpty(st.nullFlavor)) continue;

          System.Text.StringBuilder stringSB = new System.Text.StringBuilder();

          // Text fragments are joined in order with no separator, and null or empty ones are
          // skipped. If nothing remains, the value is null rather than an empty string.
          if(st.Text.NotNullOrEmpty()) {
            for(int j = 0; j < NORMETOArray.getLength(st.Text); j++) {
              string text = st.Text[j];
              if(String.IsNullOrEmpty(text)) continue;

              stringSB.Append(text);
            }
          }

          normeto.libs.CQM.StringValue stringValue = new normeto.libs.CQM.StringValue(stringSB.Length > 0 ? stringSB.ToString() : null, st.nullFlavor);
          ValneVo.Add(ref stringValueList, stringValue);
        }
      }
    }

    /// <summary>
    /// Only the first CD with a code or a nullFlavor is used, and any later CDs are ignored.
    /// translationCodeList stays null when no CD qualifies.
    /// </summary>
    public static Code getCodeWithTranslation(CCD_SDTC.ANY[] anyArr, out List<Code> translationCodeList) {
      translationCodeList = null;
      if(!anyArr.NotNullOrEmpty()) return null;

      for(int i = 0; i < NORMETOArray.getLength(anyArr); i++) {
        CCD_SDTC.ANY any = anyArr[i];

        if(any is CCD_SDTC.CD) {
          CCD_SDTC.CD cd = (CCD_SDTC.CD)any;
          if(String.IsNullOrEmpty(cd.code) && String.IsNullOrEmpty(cd.nullFlavor)) continue;

          return CCD_Utilities.CD.getCodeWithTranslation(cd, out translationCodeList);
        }
      }

      return null;
    }
  }
}
