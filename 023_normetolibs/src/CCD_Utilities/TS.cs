/*
 * Parses a TS value into a date only for two layouts: fourteen digits, or twelve digits followed
 * by a signed four-digit offset. Any other value leaves date null.
 */
using System;

using normeto.opti.utilities;

namespace normeto.libs.CCD_Utilities {
  public class TS {
    public static void getDate(CCD_SDTC.TS ts, out DateTime? date) { 
      date = null;

      if(ts == null) return;

      if(!String.IsNullOrEmpty(ts.value)) {
        string txt2 = ts.value;
        // Digits are replaced with "x" so the offset layout can be matched by shape rather than by
        // value.
        txt2 = NORMETOString.replaceAllNumeric(txt2, "x");

        if(ts.value.Length == 14 && NORMETOString.containsOnlyNumeric(ts.value)) {
          // yyyyMMddHHmmss
          date = DateTimeHelpers.Parse(ts.value, "yyyyMMddHHmmss");
        } else if(ts.value.Length == 17 && (txt2.Equals("xxxxxxxxxxxx+xxxx") || txt2.Equals("xxxxxxxxxxxx-xxxx"))) {
          // yyyyMMddHHmm-zzzz or yyyyMMddHHmm+zzzz
          date = DateTimeHelpers.Parse(ts.value, "yyyyMMddHHmmzzzz");
        } else {
          // Unsupported formats: yyyyMMddHHmmss.S+zzzz or yyyyMMddHHmmss.SSSS-zzzz
        }
      }
    }
  }
}
