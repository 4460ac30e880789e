/*
 * Turns a CD into a Code and collects its translations into a separate list.
 */
using System;
using System.Collections.Generic;

using normeto.opti.utilities;

namespace normeto.libs.CCD_Utilities {
  public class CD {
    public static Code getCodeWithTranslation(CCD_SDTC.CD cd, out List<Code> translationCodeList) {
      translationCodeList = null;
      if(cd == null) return null;

      // The main code can be null (no code and no nullFlavor) while translations are still
      // collected, so callers must check both outputs.
      Code code = getCode(cd);

      if(cd.translation.NotNullOrEmpty()) {
        for(int i = 0; i < NORMETOArray.getLength(cd.translation); i++) {
          CCD_SDTC.CD translationCD = cd.translation[i];
          Code translationCode = getCode(translationCD);
          // A translation with neither a code nor a nullFlavor is dropped rather than added as a
          // null.
          if(translationCode == null) continue;

          ValneVo.Add(ref translationCodeList, translationCode);
        }
      }

      return code;
    }

    public static Code getCode(CCD_SDTC.CD cd) {
      if(cd == null || String.IsNullOrEmpty(cd.code) && String.IsNullOrEmpty(cd.nullFlavor)) return null;

      string codeStr = null, nullFlavor = null;
      // The code takes priority over the nullFlavor. When both are set, the Code gets the code and
      // a null nullFlavor; the nullFlavor is kept only when the code is empty.
      if(!String.IsNullOrEmpty(cd.code)) {
        codeStr = cd.code;
      } else if(!String.IsNullOrEmpty(cd.nullFlavor)) {
        nullFlavor = cd.nullFlavor;
      }

      Code code = new Code(codeStr, cd.displayName, null, cd.codeSystem, cd.codeSystemName, cd.valueSet, nullFlavor);

      return code;
    }
  }
}
