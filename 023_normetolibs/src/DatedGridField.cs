/*
 * Adds a "Date" column to GridField that records the day each row was last touched, as today's
 * short date string. Editable grids restamp a row's Date on any edit past the first column, and
 * new rows get today's date where it is blank. getTableXML serializes only rows dated today or
 * undated, drops the Date column, and wraps the data in DATA and then TBL tags, followed by an
 * optional Styles block. Rows from earlier days are loaded through addOldData, which subclasses
 * implement.
 */
using System;
using System.Data;
using normeto.opti.utilities;
using System.Windows.Forms;
using System.Text;

namespace normeto.libs {
  public abstract class DatedGridField : GridField {
    public bool addDateColumn;
    /// <summary>
    /// Defaults to adding the Date column.
    /// </summary>
    public DatedGridField(bool initializeComponent=true) : this(true, initializeComponent) {
    }
    public DatedGridField(bool addDateColumn, bool initializeComponent=true) : this(addDateColumn, initializeComponent, false) {
    }
    /// <summary>
    /// Read-only grids never attach the restamp handler, so their Date values are never changed by
    /// edits.
    /// </summary>
    public DatedGridField(bool addDateColumn, bool initializeComponent, bool readOnly): base(initializeComponent, readOnly) {
      this.addDateColumn=addDateColumn;
      if (!readOnly) this.CellValueChanged+=new DataGridViewCellEventHandler(DatedGridField_CellValueChanged);
    }
    public override void setup() {
      // Without NORMETOAdmin.Admin nothing is set up, not even base.setup.
      if (NORMETOAdmin.Admin != null) {
        if (addDateColumn) {
          // The column is added before base.setup, and the next line needs myTable to already hold
          // a "Date" column; otherwise indexing it yields null.
          serialDataGridViewColumn dateCol = new serialDataGridViewColumn(serialDataGridViewColumn.colType.DATE, 80, "Date", "Date", "", false);
          addserialDGVC(dateCol);
          myTable.Columns["Date"].DefaultValue=format(DateTime.Today);
        }
        base.setup();
      }
    }
    protected virtual void DatedGridField_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
      // Skips column 0 and the header index -1, so edits in the first column do not restamp the
      // row.
      if (e.ColumnIndex < 1) return;
      try {
        DataGridViewRow r=this.Rows[e.RowIndex];
        r.Cells["Date"].Value=format(DateTime.Today);
      }catch(Exception ex) { Logger.MessageBoxShow(ex); }
    }
    protected override void OnCellClick(DataGridViewCellEventArgs e) {
      if (disposalStarted) return;
      base.OnCellClick(e);
    }
    public abstract void addOldData(DateTime date, string serializedDataTable);
    public override string getTableXML() {
      if (disposalStarted) return null;
      // Clone copies only the schema, so the loop below chooses which rows are written.
      DataTable newTable = myTable.Clone();
      foreach(DataRow r in myTable.Rows){
        // Deleted rows are skipped because reading their fields throws.
        if(r.RowState==DataRowState.Deleted) continue;
        // Equals compares the stored value with today's string, so a row matches only when its
        // Date is exactly that string in the current culture's short date format.
        if(string.IsNullOrEmpty(r["Date"].ToString()) || format(DateTime.Today).Equals(r["Date"]))
          newTable.ImportRow(r);

      }
      if(newTable.Columns.Contains("Date")) newTable.Columns.Remove(newTable.Columns["Date"]);
      StringBuilder sb = new StringBuilder();
      sb.Append(CNIcomponent.makexml(getDataTableDataString(newTable), "DATA"));
      string retStr = CNIcomponent.makexml(sb.ToString(), "TBL");
      if (hasCustomStyle()) retStr += CNIcomponent.makexml(getCustomStyleString(), "Styles");
      return retStr;
    }
    protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e) {
      if(disposalStarted) return;
      if (CurrentRow != null) {
        // Scans from the last row backward and fills blank dates; deleted and detached rows are
        // skipped because their fields cannot be read.
        for(int i=myTable.Rows.Count-1; i>=0; i--){
          DataRow r=myTable.Rows[i];
          if (r.RowState.Equals(DataRowState.Deleted) || r.RowState.Equals(DataRowState.Detached)) continue;
          if(string.IsNullOrEmpty(r["Date"].ToString())) r["Date"]=format(DateTime.Today);
        }
      }
      base.OnRowsAdded(e);
    }
    /// <summary>
    /// Any exception from the base getter or setter is swallowed, and a failed read returns an
    /// empty string.
    /// </summary>
    public override string Text {
      get {
        try {
          return base.Text;
        }catch(Exception) {
          return string.Empty;
        }
      }
      set {
        try {
          base.Text=value;
        }catch(Exception) {
        }
      }
    }

    /// <summary>
    /// The same culture-dependent string is used for stamping, for the column default and for the
    /// today filter in getTableXML, which lets those comparisons match.
    /// </summary>
    protected string format(DateTime date) {
      return date.ToShortDateString();
    }
  }
}
