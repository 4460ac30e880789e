/*
 * Shows a care team as a grid in which each row picks an employee from a dropdown, and the Title,
 * First, Middle and Last cells are filled from that employee's record. setup loads the employees
 * into empDT, which feeds the Employee dropdown. The cell-change handler, the edit guard and
 * ErrorCheckAndCorrect all read employees from that same table, looking them up by id with
 * Rows.Find. Choosing an employee overwrites the name cells, and while a positive id is chosen
 * those cells cannot be typed into. ErrorCheckAndCorrect walks the bound table to drop repeated
 * employees, refresh names and settle which row carries the PCP participation function.
 */
using normeto.libs;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Callaren
{
    public class CareTeamGridField : GridField
    {
        /// <summary>
        /// Employees from getAllEmps(true), used only to build empDT.
        /// </summary>
        List<Employee> empList;
        /// <summary>
        /// Each row carries an Employee object under "EmpObj". Rows are found by employee id with
        /// Rows.Find, so the id must be the table's key for lookups to succeed.
        /// </summary>
        DataTable empDT;

        /// <summary>
        /// The handlers are attached before setup runs, so they are in place once columns exist.
        /// Setup is skipped in the designer.
        /// </summary>
        public CareTeamGridField()
        {
            this.CurrentCellDirtyStateChanged += new EventHandler(this.dgv_CurrentCellDirtyStateChanged);
            // Fills the name cells whenever the Employee cell changes.
            this.CellValueChanged += new DataGridViewCellEventHandler(this_CellValueChanged);
            // Guards the name cells against hand edits while an employee is chosen.
            this.CellBeginEdit += new DataGridViewCellCancelEventHandler(this_CellBeginEdit);

            if (!RensaFen.DesignMode())
                setup();
        }

        public override void setup()
        {
            // Without NORMETOAdmin.Admin nothing is built and the grid has no columns.
            if (NORMETOAdmin.Admin != null)
            {
                // Base setup runs before any columns are added.
                base.setup();

                Employee[] empArray = null;
                if (!RensaFen.DesignMode())
                    empArray = NORMETOAdmin.Admin.getAllEmps(true);
                empList = empArray.ToList(false);
                empDT = Employee.getDT(empList, true);

                List<serialDataGridViewColumn> cols = new List<serialDataGridViewColumn>();
                // The dropdown shows EmpName but stores Empid as Int32, so the Employee cell value
                // is an int id; the handlers below cast it to int.
                cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 200, "Employee", "Employee", empDT, typeof(Int32), "EmpName", "Empid", true));
                cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.CHECKBOX, 75, "DataEnterer", "Data Enterer", string.Empty, true));
                // ErrorCheckAndCorrect writes the code "PCP" into this column.
                cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 150, "ParticipationFunction", "Participation Function", SelectableItem.participationFunction, true));
                cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 150, "Taxonomy", "Taxonomy", SelectableItem.healthCareProviderTaxonomy, true));
                cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 75, "Title", "Title"));
                cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 200, "First", "First"));
                cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 150, "Middle", "Middle"));
                cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 200, "Last", "Last"));
                // Columns appear in the order of the list.
                foreach (serialDataGridViewColumn col in cols)
                    addserialDGVC(col);
            }
        }

        /// <summary>
        /// Cancels grid data errors without calling the base method, so no DataError event or
        /// default error dialog results, for example when a stored value is missing from a dropdown
        /// list.
        /// </summary>
        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// The column header row raises this with RowIndex -1, and that case is ignored.
        /// </summary>
        protected void this_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            // Detached while it writes cell and row values, so those writes do not run this
            // handler again. It is reattached on the catch return and at the end.
            this.CellValueChanged -= new DataGridViewCellEventHandler(this_CellValueChanged);

            DataGridViewColumn col = null;
            DataGridViewCell empCell = null;
            DataGridViewComboBoxCell pfcCell = null;
            DataGridViewComboBoxCell taxCell = null;
            DataGridViewCell titleCell = null;
            DataGridViewCell firstCell = null;
            DataGridViewCell middleCell = null;
            DataGridViewCell lastCell = null;
            try
            {
                // All cells are looked up by name. If any lookup or combo-box cast throws, the
                // handler returns without changing anything.
                col = this.Columns[e.ColumnIndex];
                empCell = this.Rows[e.RowIndex].Cells["Employee"];
                pfcCell = (DataGridViewComboBoxCell)this.Rows[e.RowIndex].Cells["Participation Function"];
                taxCell = (DataGridViewComboBoxCell)this.Rows[e.RowIndex].Cells["Taxonomy"];
                titleCell = this.Rows[e.RowIndex].Cells["Title"];
                firstCell = this.Rows[e.RowIndex].Cells["First"];
                middleCell = this.Rows[e.RowIndex].Cells["Middle"];
                lastCell = this.Rows[e.RowIndex].Cells["Last"];
            }
            catch (Exception)
            {
                this.CellValueChanged += new DataGridViewCellEventHandler(this_CellValueChanged);
                return;
            }

            // Only a change to the Employee column fills names. Changes to other columns skip to
            // the commit steps below.
            if (col.Name.Equals("Employee"))
            {
                // For a row bound to a DataRowView, values are written to the underlying DataRow
                // instead of the cells. This branch leaves ParticipationFunction and Taxonomy as
                // they are.
                if (empCell.OwningRow.DataBoundItem != null &&
                    empCell.OwningRow.DataBoundItem is DataRowView)
                {
                    DataRow row = (DataRow)((DataRowView)empCell.OwningRow.DataBoundItem).Row;
                    int empid = row.getValueForColumn<int>("Employee");
                    // Id 0 means no employee, so the four name fields are cleared.
                    if (empid == 0)
                    {
                        row["Title"] = string.Empty;
                        row["First"] = string.Empty;
                        row["Middle"] = string.Empty;
                        row["Last"] = string.Empty;
                    }
                    else
                    {
                        // An id missing from empDT leaves the name fields unchanged.
                        DataRow empRow = empDT.Rows.Find(empid);
                        if (empRow != null)
                        {
                            Employee emp = (Employee)empRow["EmpObj"];
                            // Title becomes "Dr" only for a doctor, and null names become empty
                            // strings. For example, a doctor with first "Ann" and no middle name
                            // gives Title "Dr", First "Ann", Middle "".
                            row["Title"] = emp.doctor ? "Dr" : string.Empty;
                            row["First"] = emp.first != null ? emp.first : string.Empty;
                            row["Middle"] = emp.middle != null ? emp.middle : string.Empty;
                            row["Last"] = emp.last != null ? emp.last : string.Empty;
                        }
                    }
                }
                else
                {
                    // For an unbound row, the id is read from the cell itself. Participation
                    // Function and Taxonomy are cleared before the names are filled.
                    int empid = (int)empCell.Value;
                    pfcCell.Value = string.Empty;
                    taxCell.Value = string.Empty;
                    if (empid == 0)
                    {
                        titleCell.Value = string.Empty;
                        firstCell.Value = string.Empty;
                        middleCell.Value = string.Empty;
                        lastCell.Value = string.Empty;
                    }
                    else
                    {
                        DataRow empRow = empDT.Rows.Find(empid);
                        if (empRow != null)
                        {
                            Employee emp = (Employee)empRow["EmpObj"];
                            titleCell.Value = emp.doctor ? "Dr" : string.Empty;
                            firstCell.Value = emp.first != null ? emp.first : string.Empty;
                            middleCell.Value = emp.middle != null ? emp.middle : string.Empty;
                            lastCell.Value = emp.last != null ? emp.last : string.Empty;
                        }
                    }
                }
            }

            // Commits through bs, then ends the grid's own edit between marking the current cell
            // dirty and clean, so the values written above are committed before the handler is
            // reattached.
            bs.EndEdit();
            this.NotifyCurrentCellDirty(true);

            EndEdit();

            this.NotifyCurrentCellDirty(false);

            this.CellValueChanged += new DataGridViewCellEventHandler(this_CellValueChanged);
        }

        /// <summary>
        /// Cancels editing of First, Middle or Last when the row's Employee cell holds a positive
        /// int. For example, with Employee 12 selected, clicking into First does not start an edit.
        /// With no employee (null or 0), names can be typed by hand. Title is never locked.
        /// </summary>
        private void this_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            DataGridViewCell cell = this.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (cell.OwningColumn.Name.Equals("First") ||
                cell.OwningColumn.Name.Equals("Middle") ||
                cell.OwningColumn.Name.Equals("Last"))
            {
                DataGridViewComboBoxCell empCell = (DataGridViewComboBoxCell)this.Rows[e.RowIndex].Cells["Employee"];
                if (empCell.Value != null && empCell.Value is int && (int)empCell.Value > 0)
                    e.Cancel = true;
            }
        }

        /// <summary>
        /// Returns at once when the table is empty and no provider id (greater than 0) is given.
        /// </summary>
        public void ErrorCheckAndCorrect(int providerEmpid)
        {
            if (myTable.Rows.Count < 1 && providerEmpid < 1)
                return;

            // pcpIndex is the row chosen to carry PCP; it stays null until one is chosen.
            // empidList collects employee ids already seen and is passed by ref to
            // ValneVo.AddValue.
            int? pcpIndex = null;
            List<int> empidList = null;

            if (myTable.Rows.Count > 0)
            {
                // Walks from the last row to the first, so RemoveAt never shifts rows still to be
                // visited. The lowest copy of an employee survives: ids [5, 7, 5] keep row 2 and
                // remove row 0.
                for (int rowIndex = myTable.Rows.Count - 1; rowIndex >= 0; rowIndex--)
                {
                    object empidObj = myTable.Rows[rowIndex].getValueForColumn<object>("Employee");
                    int empid = 0;
                    // A null or non-int Employee value counts as 0, meaning no employee.
                    if (empidObj != null && empidObj is int)
                        empid = (int)empidObj;
                    string pfc = myTable.Rows[rowIndex].getStringValueForColumn("ParticipationFunction");
                    string tax = myTable.Rows[rowIndex].getStringValueForColumn("Taxonomy");
                    string title = myTable.Rows[rowIndex].getStringValueForColumn("Title");
                    string first = myTable.Rows[rowIndex].getStringValueForColumn("First");
                    string middle = myTable.Rows[rowIndex].getStringValueForColumn("Middle");
                    string last = myTable.Rows[rowIndex].getStringValueForColumn("Last");

                    if (empid > 0)
                    {
                        if (ValneVo.Contains(empidList, empid))
                        {
                            myTable.Rows.RemoveAt(rowIndex);
                        }
                        else
                        {
                            ValneVo.AddValue(ref empidList, empid);

                            DataRow empRow = empDT.Rows.Find(empid);
                            if (empRow != null)
                            {
                                Employee emp = (Employee)empRow.getValueForColumn<object>("EmpObj");
                                // Title is set to "Dr" only when it is empty. An existing title is
                                // kept, and a non-doctor's title is never cleared. First, Middle
                                // and Last are overwritten whenever they differ from the employee
                                // record.
                                if (emp.doctor && string.IsNullOrEmpty(title))
                                    myTable.Rows[rowIndex]["Title"] = "Dr";
                                if (first != emp.first)
                                    myTable.Rows[rowIndex]["First"] = emp.first;
                                if (middle != emp.middle)
                                    myTable.Rows[rowIndex]["Middle"] = emp.middle;
                                if (last != emp.last)
                                    myTable.Rows[rowIndex]["Last"] = emp.last;

                                // The first provider row met in the walk becomes the PCP row and
                                // has "PCP" set if missing.
                                if (pcpIndex == null && empid == providerEmpid)
                                {
                                    pcpIndex = rowIndex;
                                    if (pfc != "PCP")
                                        myTable.Rows[rowIndex]["ParticipationFunction"] = "PCP";
                                }

                                // Clears PCP from an employee row when another row already holds
                                // PCP, or when a provider is given and this row is someone else.
                                // For example, with provider 9, a row for employee 4 marked PCP is
                                // cleared. With no provider given and no PCP row yet chosen, an
                                // employee row keeps PCP.
                                if (((pcpIndex != null && rowIndex != (int)pcpIndex) || (providerEmpid > 0 && empid != providerEmpid)) &&
                                    pfc == "PCP")
                                    myTable.Rows[rowIndex]["ParticipationFunction"] = string.Empty;
                            }
                        }
                    }
                    else
                    {
                        // A row without an employee keeps PCP only when no provider is given and
                        // no PCP row is chosen yet; it then becomes the PCP row. In every other
                        // case its PCP is cleared.
                        if (pfc == "PCP")
                        {
                            if (pcpIndex == null)
                            {
                                if (providerEmpid < 1)
                                    pcpIndex = rowIndex;
                                else
                                    myTable.Rows[rowIndex]["ParticipationFunction"] = string.Empty;
                            }
                            else
                                myTable.Rows[rowIndex]["ParticipationFunction"] = string.Empty;
                        }
                    }
                }
            }

            // When no row ended up as PCP and a provider is given, a PCP row is appended for that
            // provider, if the provider is found in empDT. Its Title is "Dr" whatever the doctor
            // flag says.
            if (pcpIndex == null && providerEmpid > 0)
            {
                DataRow empRow = empDT.Rows.Find(providerEmpid);
                if (empRow != null)
                {
                    Employee emp = (Employee)empRow["EmpObj"];

                    DataRow row = myTable.NewRow();
                    row["Employee"] = providerEmpid;
                    row["ParticipationFunction"] = "PCP";
                    row["Taxonomy"] = string.Empty;
                    row["Title"] = "Dr";
                    row["First"] = emp.first;
                    row["Middle"] = emp.middle;
                    row["Last"] = emp.last;

                    myTable.Rows.Add(row);
                }
            }
        }
    }
}
