/*
 * Helpers for HL7 instance identifiers (II). getGuid pulls one identifier string from an id array,
 * and getList copies an array into a list, optionally sorted with one of three comparers. Each
 * comparer is created on first request and cached in a static field, so repeated calls return the
 * same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using normeto.opti.utilities;

namespace normeto.libs.CCD_Utilities {
  public class II {
    /// <summary>
    /// Returns only the first usable id. When root equals the specific value tested here, the
    /// extension is the identifier, and ids with that root but no extension are skipped. For any
    /// other root, the root itself is used. The chosen string passes through
    /// NORMETOString.getAlphaNumericStr before it is returned.
    /// </summary>
    public static string getGuid(CCD_SDTC.II[] idArr) {
      if(!idArr.NotNullOrEmpty()) return null;

      for(int i = 0; i < NORMETOArray.getLength(idArr); i++) {
        CCD_SDTC.II ii = idArr[i];
        if(String.IsNullOrEmpty(ii.root) || (ii.root.Equals("1.3.6.1.4.1.115") && String.IsNullOrEmpty(ii.extension))) continue;

        string guid = null;
        if(ii.root.Equals("1.3.6.1.4.1.115")) {
          guid = ii.extension;
        } else {
          guid = ii.root;
        }

        guid = NORMETOString.getAlphaNumericStr(guid);
        return guid;
      }

      return null;
    }

    [NonSerialized]
    [System.Xml.Serialization.XmlIgnore]
    private static IComparer<CCD_SDTC.II> RootAndExtensionComparer = null;

    [NonSerialized]
    [System.Xml.Serialization.XmlIgnore]
    private static IComparer<CCD_SDTC.II> RootComparer = null;

    [NonSerialized]
    [System.Xml.Serialization.XmlIgnore]
    private static IComparer<CCD_SDTC.II> ExtensionComparer = null;

    public static List<CCD_SDTC.II> getList(CCD_SDTC.II[] idArr, IComparer<CCD_SDTC.II> comparer) {
      if(!idArr.NotNullOrEmpty()) return null;

      // ToList builds a new list, so sorting it leaves the caller's array order unchanged.
      List<CCD_SDTC.II> returnList = idArr.ToList();

      if(comparer != null) {
        ValneVo.Sort(ref returnList, comparer);
      }

      return returnList;
    }

    public static IComparer<CCD_SDTC.II> CompareRootAndExtension() {
      if(RootAndExtensionComparer == null) {
        RootAndExtensionComparer = new ComparerClasses.CompareRootAndExtension();
      }
      return RootAndExtensionComparer;
    }

    public static IComparer<CCD_SDTC.II> CompareRoot() {
      if(RootComparer == null) {
        RootComparer = new ComparerClasses.CompareRoot();
      }
      return RootComparer;
    }

    public static IComparer<CCD_SDTC.II> CompareExtension() {
      if(ExtensionComparer == null) {
        ExtensionComparer = new ComparerClasses.CompareExtension();
      }
      return ExtensionComparer;
    }

    public class ComparerClasses {
      public class CompareRootAndExtension : IComparer<CCD_SDTC.II> {
        public int Compare(CCD_SDTC.II a, CCD_SDTC.II b) {
          return CompareStatic(a, b);
        }

        /// <summary>
        /// Orders by root first and compares extensions only when the roots are equal.
        /// </summary>
        public static int CompareStatic(CCD_SDTC.II a, CCD_SDTC.II b) {
          int cmpRoot = CompareRoot.CompareStatic(a, b);
          if(cmpRoot != 0) return cmpRoot;
          return CompareExtension.CompareStatic(a, b);
        }
      }

      public class CompareRoot : IComparer<CCD_SDTC.II> {
        public int Compare(CCD_SDTC.II a, CCD_SDTC.II b) {
          return CompareStatic(a, b);
        }

        public static int CompareStatic(CCD_SDTC.II a, CCD_SDTC.II b) {
          // String.Compare ranks null below any string, so ids without a root sort first. The
          // comparison is culture-sensitive.
          return String.Compare(a.root, b.root);
        }
      }

      public class CompareExtension : IComparer<CCD_SDTC.II> {
        public int Compare(CCD_SDTC.II a, CCD_SDTC.II b) {
          return CompareStatic(a, b);
        }

        public static int CompareStatic(CCD_SDTC.II a, CCD_SDTC.II b) {
          return String.Compare(a.extension, b.extension);
        }
      }
    }
  }
}
