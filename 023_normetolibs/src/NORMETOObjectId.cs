/*
 * Identifies an object by a table index and an id, with an optional insert GUID string, and
 * supplies comparers for sorting and searching lists of these identifiers. Each static Compare
 * accessor creates its comparer on the first call and then returns the same cached instance. The
 * comparer classes delegate to static CompareStatic methods, which apply the NORMETOLong or
 * NORMETOString comparer to the chosen field. getUniqueTableIndexList uses the same long comparer
 * to collect table indexes in sorted order.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace normeto.libs {
  public class NORMETOObjectId {
    public long tableIndex;
    public long id;
    public string insertGuid;

    /// <summary>
    /// Caches for the comparer instances, left null until the matching accessor below first runs.
    /// </summary>
    [NonSerialized]
    static IComparer<NORMETOObjectId> TableIndexComparer;
    [NonSerialized]
    static IComparer<NORMETOObjectId> IdComparer;
    [NonSerialized]
    static IComparer<NORMETOObjectId> TableIndexAndIdComparer;
    [NonSerialized]
    static IComparer<NORMETOObjectId> InsertGuidComparer;

    public NORMETOObjectId (long tableIndex, long id, string insertGuid = null) {
      this.tableIndex = tableIndex;
      this.id = id;
      this.insertGuid = insertGuid;
    }

    /// <summary>
    /// Sets only insertGuid, so tableIndex and id keep their default of 0.
    /// </summary>
    public NORMETOObjectId (string insertGuid) {
      this.insertGuid = insertGuid;
    }

    /// <summary>
    /// Returns null when ValneVo.NotNullOrEmpty rejects the list. Otherwise rt starts null and is
    /// passed by ref into InsertIntoSortedList for each element, so the result is whatever sorted
    /// list that call builds from the table indexes.
    /// </summary>
    public static List<long> getUniqueTableIndexList (List<NORMETOObjectId> list) {
      if (!ValneVo.NotNullOrEmpty<NORMETOObjectId>(list)) return null;
      List<long> rt = null;
      foreach (NORMETOObjectId cnioid in list) ValneVo.InsertIntoSortedList(ref rt, cnioid.tableIndex, NORMETOLong.CompareNormal());
      return rt;
    }

    public static IComparer<NORMETOObjectId> CompareTableIndex () { if (TableIndexComparer == null) { TableIndexComparer = new ComparerClasses.CompareTableIndex(); } return TableIndexComparer; }
    public static IComparer<NORMETOObjectId> CompareId () { if (IdComparer == null) { IdComparer = new ComparerClasses.CompareId(); } return IdComparer; }
    public static IComparer<NORMETOObjectId> CompareTableIndexAndId () { if (TableIndexAndIdComparer == null) { TableIndexAndIdComparer = new ComparerClasses.CompareTableIndexAndId(); } return TableIndexAndIdComparer; }
    public static IComparer<NORMETOObjectId> CompareInsertGuid () { if (InsertGuidComparer == null) { InsertGuidComparer = new ComparerClasses.CompareInsertGuid(); } return InsertGuidComparer; }

    public class ComparerClasses {
      public class CompareTableIndex : System.Collections.Generic.IComparer<NORMETOObjectId> {
        public int Compare (NORMETOObjectId a, NORMETOObjectId b) { return CompareStatic(a, b); }
        public static int CompareStatic (NORMETOObjectId a, NORMETOObjectId b) { return NORMETOLong.CompareNormal().Compare(a.tableIndex, b.tableIndex); } }

      public class CompareId : System.Collections.Generic.IComparer<NORMETOObjectId> {
        public int Compare (NORMETOObjectId a, NORMETOObjectId b) { return CompareStatic(a, b); }
        public static int CompareStatic (NORMETOObjectId a, NORMETOObjectId b) { return NORMETOLong.CompareNormal().Compare(a.id, b.id); } }

      public class CompareTableIndexAndId : System.Collections.Generic.IComparer<NORMETOObjectId> {
        public int Compare (NORMETOObjectId a, NORMETOObjectId b) { return CompareStatic(a, b); }
        /// <summary>
        /// Orders by tableIndex first and uses id only to break ties: (1, 9) sorts before (2, 0),
        /// and (1, 3) before (1, 9).
        /// </summary>
        public static int CompareStatic (NORMETOObjectId a, NORMETOObjectId b) {
          int c = ComparerClasses.CompareTableIndex.CompareStatic(a, b);
          if (c != 0) return c;
          return ComparerClasses.CompareId.CompareStatic(a, b); } }

      public class CompareInsertGuid : System.Collections.Generic.IComparer<NORMETOObjectId> {
        public int Compare (NORMETOObjectId a, NORMETOObjectId b) { return CompareStatic(a, b); }
        public static int CompareStatic (NORMETOObjectId a, NORMETOObjectId b) { return NORMETOString.CompareNormal().Compare(a.insertGuid, b.insertGuid); } }
    }
  }
}
