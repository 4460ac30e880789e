/*
 * Presents vital-sign entries for an account as grid rows of code, value, unit, and a start and
 * end time. setup builds the columns once an admin session exists. When a code is picked from the
 * Code drop-down, onCellValueChanged fills an empty start time with the current time and rebuilds
 * that row's Unit choices for the chosen vital type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using normeto.libs;
using normeto.opti.utilities;

namespace Callaren {
    public class VitalSignGridField : GridField {
        /// <summary>
        /// Set only by the constructor or the property; nothing in this class reads it apart from
        /// the getter.
        /// </summary>
        int acctid;
        public int Acctid {
            get { return this.acctid; }
            set { this.acctid = value; }
        }

        private IContainer components = null;

		public VitalSignGridField() {
			if (!RensaFen.DesignMode()) setup();
        }

        public VitalSignGridField(int acctid)
            : this() {
            this.acctid = acctid;
        }

        public override void setup() {
			if (NORMETOAdmin.Admin != null) {
                base.setup();

                serialDataGridViewColumn cell = null;
                cell = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 250, "Code", "Code", SelectableItem.vitalsign, true);               
                base.addserialDGVC(cell);

                cell = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 100, "Value", "Value", string.Empty, true);
                base.addserialDGVC(cell);

                // Unit starts with the full sorted UCUM list and, unlike the other columns, is
                // built with the last flag false. onCellValueChanged later clears ReadOnly on the
                // row's Unit cell.
                cell = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 100, "Unit", "Unit", SelectableItem.getUcumListTextSorted().ToArray(), false);
                base.addserialDGVC(cell);

                cell = new serialDataGridViewColumn(serialDataGridViewColumn.colType.DATE_NULLABLE, 170, "StartDate", "Start Date", string.Empty, true);
                cell.dateFormat = "MM/dd/yyyy h:mm tt";
                cell.showUpDown = true;
                base.addserialDGVC(cell);
                
				cell = new serialDataGridViewColumn(serialDataGridViewColumn.colType.DATE_NULLABLE, 170, "EndDate", "End Date", string.Empty, true);
                cell.dateFormat = "MM/dd/yyyy h:mm tt";
                cell.showUpDown = true;
                base.addserialDGVC(cell);        
            }
        }


        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e) {
            if (disposalStarted) return;

            if (base.Columns[base.CurrentCell.ColumnIndex] is DataGridViewComboBoxColumn && e.Control is ComboBox) {
                ComboBox cb = e.Control as ComboBox;
                // The editing control is reused across cells, so removing the handler before
                // adding it keeps it from being attached more than once.
                cb.SelectionChangeCommitted -= new EventHandler(onCellValueChanged);
                cb.SelectionChangeCommitted += new EventHandler(onCellValueChanged);
            }
            base.OnEditingControlShowing(e);
        }
        private void onCellValueChanged(object sender, EventArgs e) {
            if (base.Columns[base.CurrentCell.ColumnIndex].Name == "Code") {
                ComboBox myCB = (ComboBox)sender;
                // The selection is committed to the cell immediately, so the unit list below
                // follows the new code.
                base.CurrentCell.Value = ((DataGridViewComboBoxEditingControl)sender).EditingControlFormattedValue;
                SelectableItem si = (SelectableItem)myCB.SelectedItem;

                if (si == null) return;

                CalendarCell startDate_dtp = base["Start Date", base.CurrentCell.RowIndex] as CalendarCell;

                // An empty start time defaults to now; a start time the user has already set is
                // kept.
                if (string.IsNullOrEmpty(startDate_dtp.Value.ToString()))
                    startDate_dtp.Value = DateTime.Now;


                DataGridViewComboBoxCell unit_DGVComP = base["Unit", base.CurrentCell.RowIndex] as DataGridViewComboBoxCell;
                // The row's Unit cell is enabled and emptied before the new list is added, so a
                // unit chosen for the previous code is not carried over.
                unit_DGVComP.ReadOnly = false;
                unit_DGVComP.Items.Clear();
                unit_DGVComP.Value = -1;
                unit_DGVComP.ValueType = typeof(string);
                unit_DGVComP.DataGridView.BackgroundColor = System.Drawing.Color.White;
                // The vitalSignsAll category offers every UCUM unit; any other category offers
                // only the units listed for that vital type.
                if (si.EnumCat == (int)SelectableItem.vitalType.vitalSignsAll) {
                    unit_DGVComP.Items.AddRange(SelectableItem.getUcumListTextSorted().ToArray());
                }
                else {
                    unit_DGVComP.Items.AddRange(SelectableItem.getVitalSignsUcumTextSortedList((SelectableItem.vitalType)si.EnumCat).ToArray());
                }
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
	}
}
