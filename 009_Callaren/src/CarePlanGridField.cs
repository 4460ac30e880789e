/*
 * Shows care plan entries in a two-column grid whose cells cannot be edited, and keeps
 * carePlan_data in step when a row is removed. The constructor runs setup unless
 * RensaFen.DesignMode() reports true. removeRow drops one index from the list and from the grid or
 * its table, then notifies the nearest CarePlan ancestor, so row i and carePlan_data[i] must
 * describe the same entry.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using normeto.opti.utilities;
using normeto.libs;
using System.Xml.Serialization;

namespace Callaren {
    public class CarePlanGridField : GridField {
        public List<CarePlanData> carePlan_data;

        public CarePlanGridField() {
            CurrentCellDirtyStateChanged += new EventHandler(base.dgv_CurrentCellDirtyStateChanged);
            CellBeginEdit += new DataGridViewCellCancelEventHandler(this_CellBeginEdit);

            // Columns are built only when RensaFen.DesignMode() is false. setup itself also adds
            // no columns while NORMETOAdmin.Admin is null.
            if (!RensaFen.DesignMode()) {
                setup();
            }
        }

        public override void setup() {
            if (NORMETOAdmin.Admin != null) {
                base.setup();

                List<serialDataGridViewColumn> cols = new List<serialDataGridViewColumn>();
                cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 120, "Type", "Type", string.Empty, false));
                cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 800, "Plan", "Plan", string.Empty, false));

                foreach (serialDataGridViewColumn serCol in cols) {
                    addserialDGVC(serCol);
                }
            }
        }

        /// <summary>
        /// Setting Cancel without calling the base method means the DataError event is not raised
        /// and the default error dialog is not shown for bad cell values.
        /// </summary>
        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e) {
            e.Cancel = true;
        }

        private void this_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e) {
            DataGridViewCell cell = Rows[e.RowIndex].Cells[e.ColumnIndex];

            // Type and Plan are the columns setup adds, so every edit attempt on them is refused.
            if (cell.OwningColumn.Name.Equals("Type") || cell.OwningColumn.Name.Equals("Plan")) {
                e.Cancel = true;
            }
        }

        public override void removeRow(int row) {
            if (disposalStarted) return;

            try {
                if (row < 0 || Rows[row].IsNewRow) return;

                // Listeners see the row before it goes, and the Rows.Count passed here is still
                // the count from before the removal.
                if (removingRow != null) removingRow(Rows[row], new DataGridViewRowsRemovedEventArgs(row, Rows.Count));

                if (carePlan_data != null) ValneVo.RemoveAt(carePlan_data, row);

                // A bound grid is changed through myTable rather than through its Rows collection.
                if (DataSource == null) {
                    Rows.RemoveAt(row);
                }
                else {
                    myTable.Rows.RemoveAt(row);
                }

                // The CarePlan is looked for on the direct parent, then one level higher. The
                // event it receives carries column -1 and the removed row index.
                CarePlan parentGrid = null;

                if (Parent != null && Parent is CarePlan) {
                    parentGrid = Parent as CarePlan;
                }
                else if (Parent != null && Parent.Parent != null && Parent.Parent is CarePlan) {
                    parentGrid = Parent.Parent as CarePlan;
                }

                if (parentGrid != null) {
                    parentGrid.Invoke_CellValueChanged(this, new DataGridViewCellEventArgs(-1, row));
                }
            }
            catch (Exception) {
            }
        }
    }
}
