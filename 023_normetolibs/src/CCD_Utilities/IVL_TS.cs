/*
 * Reads start and end timestamps from an IVL_TS. A single value in one of two supported layouts
 * becomes the start date and ends the method. Otherwise, low and high child items supply the start
 * and end. Values in any other layout are skipped, so either date may stay null.
 */
using System;

using normeto.opti.utilities;

namespace normeto.libs.CCD_Utilities {
  public class IVL_TS {
    public static void getStartAndEndDates(CCD_SDTC.IVL_TS ivlts, out DateTime? startDate, out DateTime? endDate) {
      startDate = null;
      endDate = null;

      if(ivlts == null) return;

      if(!String.IsNullOrEmpty(ivlts.value)) {
        string txt2 = ivlts.value;
        // Replacing every digit with "x" lets the offset layout be matched by shape. A
        // 17-character value made of twelve digits, a sign and four digits becomes
        // "xxxxxxxxxxxx+xxxx" or "xxxxxxxxxxxx-xxxx".
        txt2 = NORMETOString.replaceAllNumeric(txt2, "x");

        if(ivlts.value.Length == 14 && NORMETOString.containsOnlyNumeric(ivlts.value)) {
          // yyyyMMddHHmmss
          startDate = DateTimeHelpers.Parse(ivlts.value, "yyyyMMddHHmmss");
          return; // Return after identifying the start date
        } else if(ivlts.value.Length == 17 && (txt2.Equals("xxxxxxxxxxxx+xxxx") || txt2.Equals("xxxxxxxxxxxx-xxxx"))) {
          // yyyyMMddHHmm-zzzz or yyyyMMddHHmm+zzzz
          startDate = DateTimeHelpers.Parse(ivlts.value, "yyyyMMddHHmmzzzz");
          return; // Return after identifying the start date
        }
      }

      // Items and ItemsElementName are parallel arrays, where the name at index i says whether
      // item i is low or high. If their lengths differ, nothing is read.
      if(ivlts.Items.NotNullOrEmpty() && ivlts.ItemsElementName.NotNullOrEmpty() && NORMETOArray.getLength(ivlts.Items).Equals(NORMETOArray.getLength(ivlts.ItemsElementName))) {
        for(int i = 0; i < NORMETOArray.getLength(ivlts.Items); i++) {
          if(!(ivlts.Items[i] is CCD_SDTC.IVXB_TS)) continue;

          CCD_SDTC.IVXB_TS ivxb_TS = (CCD_SDTC.IVXB_TS)ivlts.Items[i];
          if(String.IsNullOrEmpty(ivxb_TS.value)) continue;

          CCD_SDTC.ItemsChoiceType2 itemElemName = ivlts.ItemsElementName[i];
          if(!itemElemName.Equals(CCD_SDTC.ItemsChoiceType2.low) && !itemElemName.Equals(CCD_SDTC.ItemsChoiceType2.high)) continue;

          DateTime? date = null;
          string txt2 = ivxb_TS.value;
          txt2 = NORMETOString.replaceAllNumeric(txt2, "x");

          if(ivxb_TS.value.Length == 14 && NORMETOString.containsOnlyNumeric(ivxb_TS.value)) {
            // yyyyMMddHHmmss
            date = DateTimeHelpers.Parse(ivxb_TS.value, "yyyyMMddHHmmss");
          } else if(ivxb_TS.value.Length == 17 && (txt2.Equals("xxxxxxxxxxxx+xxxx") || txt2.Equals("xxxxxxxxxxxx-xxxx"))) {
            // yyyyMMddHHmm-zzzz or yyyyMMddHHmm+zzzz
            date = DateTimeHelpers.Parse(ivxb_TS.value, "yyyyMMddHHmmzzzz");
          } else {
            continue;
          }

          // When several low or high items parse, the last one read wins.
          if(itemElemName.Equals(CCD_SDTC.ItemsChoiceType2.low)) {
            startDate = date;
          } else if(itemElemName.Equals(CCD_SDTC.ItemsChoiceType2.high)) {
            endDate = date;
          }
        }
      }
    }
  }
}
