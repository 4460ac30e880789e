/*
 * Adapts NORMETOListTextBox into a DataGridView editing control and includes a small demo form.
 * The control keeps the grid, the row index and a changed flag. Each text change, and each time
 * the grid reads the formatted value, sets that flag and marks the current cell dirty so the grid
 * treats the cell as edited. Form3 shows the control's use: on Load it adds two CodedTextBox
 * columns, one built from SelectableItem.addressType and one from SelectableItem.getLanguageArr(),
 * and fills one row per address type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.opti.utilities;

namespace normeto.libs {
  /// <summary>
  /// Both change paths (OnTextChanged and GetEditingControlFormattedValue) dereference
  /// EditingControlDataGridView, so the grid must be assigned before the text changes.
  /// </summary>
  class CodedTextEditingControl : NORMETOListTextBox, IDataGridViewEditingControl {
    private DataGridView dataGridView;
    private bool valueChanged = false;
    private int rowIndex = -1;
    public CodedTextEditingControl() : base() {
      show_old = false;
      this.MultiSelect = true;
      this.ContextMenuStrip = cm;
      old_data=new List<string>();
      this.KeyDown += keh;
      MouseDown += hidelbEH;
      Tag="filter";
    }
    public object EditingControlFormattedValue {
      get {
        return this.Text;
      }
      set {
        this.Text=(string)value;
      }
    }
    /// <summary>
    /// The grid calls this when it reads the value, so a plain read also flags the cell as changed
    /// and dirty.
    /// </summary>
    public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) {
      valueChanged=true;
      EditingControlDataGridView.NotifyCurrentCellDirty(true);
      return EditingControlFormattedValue;
    }
    public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle) {
      this.Font=dataGridViewCellStyle.Font;
      this.ForeColor=dataGridViewCellStyle.ForeColor;
      this.BackColor=dataGridViewCellStyle.BackColor;
    }
    public int EditingControlRowIndex {
      get {
        return rowIndex;
      }
      set {
        rowIndex=value;
      }
    }
    /// <summary>
    /// Returning true for every key keeps arrows, Enter and the like in the text box instead of
    /// letting the grid use them to move between cells.
    /// </summary>
    public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey) {
      return true;
    }
    /// <summary>
    /// The selectAll request is ignored, so the text box keeps whatever selection it already has.
    /// </summary>
    public void PrepareEditingControlForEdit(bool selectAll) {
    }
    public bool RepositionEditingControlOnValueChange {
      get { return false; }
    }
    public DataGridView EditingControlDataGridView {
      get {
        return dataGridView;
      }
      set {
        dataGridView=value;
      }
    }
    public bool EditingControlValueChanged {
      get {
        return valueChanged;
      }
      set {
        valueChanged=value;
      }
    }
    public Cursor EditingPanelCursor {
      get { return Cursor; }
    }
    protected override void OnTextChanged(EventArgs e) {
      // Notify the DataGridView that the contents of the cell have changed.
      valueChanged=true;
      EditingControlDataGridView.NotifyCurrentCellDirty(true);
      base.OnTextChanged(e);
    }
    /// <summary>
    /// f9Butt stays as it is only when Utilities.recPage_f9ButtDisplay is on and f9s has a first
    /// entry longer than one character; otherwise it is hidden on every focus.
    /// </summary>
    protected override void OnGotFocus(EventArgs e) {
      base.OnGotFocus(e);
      if(Utilities.recPage_f9ButtDisplay && f9s != null && f9s.Length > 0 && f9s[0].Length>1) {
      } else {
        f9Butt.Visible=false;
      }
    }
  }
  public class Form3 : Form {
    [STAThread]
    public static void Main() {
      Application.Run(new Form3());
    }
    System.Windows.Forms.DataGridView dataGridView1 = new DataGridView();
    public Form3() {
      dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
      dataGridView1.DataError += new DataGridViewDataErrorEventHandler(dataGridView1_DataError);
      this.Controls.Add(dataGridView1);
      Load+=new EventHandler(Form2_Load);
      Text="DataGridView coded column demo";
    }
    /// <summary>
    /// With a handler attached, the grid raises no default error dialog, and this empty handler
    /// ignores the error.
    /// </summary>
    private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e) {
    }
    private void Form2_Load(object sender, EventArgs e){
      CodedTextBox addressCol, langCol;
      int i;
      SelectableObject[] so=SelectableItem.addressType;
      addressCol = new CodedTextBox(so);
      dataGridView1.Columns.Add(addressCol);
      so=SelectableItem.getLanguageArr();
      langCol = new CodedTextBox(so);
      dataGridView1.Columns.Add(langCol);
      // Rows are walked in step with addressType through i, so column 0 receives each address
      // type's Code in order and column 1 starts empty.
      dataGridView1.RowCount = SelectableItem.addressType.Length;
      i=0;
      foreach (DataGridViewRow row in dataGridView1.Rows) {
        row.Cells[0].Value =((SelectableObject)SelectableItem.addressType[i++]).Code;
        row.Cells[1].Value=string.Empty;
      }
    }
  }
}
