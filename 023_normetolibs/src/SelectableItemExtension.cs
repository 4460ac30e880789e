/*
 * Builds a DataTable of SelectableItem objects with five columns: code, the item itself,
 * description, display text and coding system. The table is keyed by Code and can have a blank
 * "none" row placed first.
 */
namespace normeto.libs {
  using System.Collections.Generic;
  using System.Data;

  using normeto.opti.utilities;

  public static class SelectableItemExtension {
    public static DataTable getDT(string tableName, List<SelectableItem> siList, bool addNone) {
      // The no-name overload labels the optional blank row "None".
      return getDT(tableName, siList, addNone, "None");
    }

    public static DataTable getDT(string tableName, List<SelectableItem> siList, bool addNone, string noneName) {

      DataTable dt = new DataTable(tableName);

      DataColumn dcCode = new DataColumn("Code", typeof(string));

      DataColumn dcSelectableItem = new DataColumn("SelectableItemObj", typeof(SelectableItem));

      DataColumn dcDescription = new DataColumn("Description", typeof(string));

      DataColumn dcDisplay = new DataColumn("Display", typeof(string));

      DataColumn dcCSC = new DataColumn("CodeSystem", typeof(string));

      dt.Columns.Add(dcCode);

      dt.Columns.Add(dcSelectableItem);

      dt.Columns.Add(dcDescription);

      dt.Columns.Add(dcDisplay);

      dt.Columns.Add(dcCSC);

      // Code is the primary key, so two kept items with the same Code make Rows.Add throw a
      // ConstraintException.
      dt.PrimaryKey = new DataColumn[] { dcCode };

      if(ValneVo.NotNullOrEmpty<SelectableItem>(siList)) {
        foreach(SelectableItem si in siList) {
          // Items lacking a code, text or coding system are skipped silently.
          if(string.IsNullOrEmpty(si.Code) || string.IsNullOrEmpty(si.Text) || string.IsNullOrEmpty(si.CodingSystem))
            continue;

          DataRow row = dt.NewRow();

          row["Code"] = si.Code;

          row["SelectableItemObj"] = si;

          row["Description"] = si.Text;

          // For example, Code "A1" with Text "Fever" displays as "A1 : Fever".
          row["Display"] = si.Code + " : " + si.Text;

          row["CodeSystem"] = si.CodingSystem;

          dt.Rows.Add(row);
        }
      }

      // The none row has an empty Code. Items with an empty Code were skipped above, so it cannot
      // clash with the key.
      if(addNone) {
        DataRow row = dt.NewRow();

        row["Code"] = string.Empty;

        row["SelectableItemObj"] = null;

        row["Description"] = null;

        row["Display"] = noneName;

        row["CodeSystem"] = null;

        // The none row is inserted at index 0 after the items are added, so it is listed first.
        dt.Rows.InsertAt(row, 0);
      }

      return dt;
    }
  }
}
