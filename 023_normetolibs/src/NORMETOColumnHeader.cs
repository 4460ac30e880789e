/*
 * Static helpers for ListView column headers. One deep-copies an array of headers by cloning each
 * element. The other shares one comparer that orders headers by Name.
 */
namespace normeto.libs {

  using System.Collections.Generic;
  using System.Windows.Forms;

  using normeto.opti.utilities;

  public static class NORMETOColumnHeader {

    private static IComparer<ColumnHeader> NameComparer;

    public static ColumnHeader[] clone(ColumnHeader[] arr) {

      // A null or empty array yields null rather than an empty array.
      if(!NORMETOArray.NotNullOrEmpty<ColumnHeader>(arr)) return null;

      ColumnHeader[] ch = new ColumnHeader[arr.Length];

      for(int i = 0; i < arr.Length; i++)
        ch[i] = (ColumnHeader)arr[i].Clone();

      return ch;
    }

    public static IComparer<ColumnHeader> CompareName() {
      // The comparer is created on the first call and reused by every later call.
      if(NameComparer == null)
        NameComparer = new ComparerClasses.CompareName();

      return NameComparer;
    }

    public class ComparerClasses {

      public class CompareName : IComparer<ColumnHeader> {

        public int Compare(ColumnHeader a, ColumnHeader b) {
          // string.Compare sorts a null Name before any non-null Name.
          return string.Compare(a.Name, b.Name);
        }
      }
    }
  }
}
