/*
 * Imports a CSV provider report as prescriptions of one chosen doctor. The constructor fills the
 * doctor list from the employees, sorted by last name. The import button first checks that a
 * doctor is chosen and asks for a file. It then runs the report import, parses its prescriptions
 * and passes them with the doctor's id to addImported. Finally it shows any recorded error text,
 * followed by the count that addImported returned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using normeto.libs;
using normeto.libs.MU;
using normeto.opti.utilities;
using DORSAREN;

namespace Callaren.EPrescribe
{
    /// <summary>
    /// Imports a provider prescription report (CSV) as the prescriptions of the chosen doctor, for
    /// the e-prescribing runs that follow.
    /// </summary>
    public class repPage_allscripts_eprescribe_providerReport_import : Form
    {
        ComboBox doctorCmbBx;
        Button importBtn;

        public repPage_allscripts_eprescribe_providerReport_import()
        {
            Text = "Import Provider Report";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(360, 80);

            doctorCmbBx = new ComboBox();
            doctorCmbBx.DropDownStyle = ComboBoxStyle.DropDownList;
            doctorCmbBx.SetBounds(12, 12, 336, 21);

            importBtn = new Button();
            importBtn.Text = "Import...";
            importBtn.SetBounds(273, 45, 75, 23);
            importBtn.Click += new EventHandler(importBtn_Click);

            Controls.Add(doctorCmbBx);
            Controls.Add(importBtn);

            // The list binds to a table whose EmpName column is displayed and whose Empid column
            // is read back on import.
            List<Employee> docList = NORMETOArray.ToList<Employee>(NORMETOAdmin.Admin.getAllEmps(true, false), false);
            ValneVo.Sort(ref docList, Employee.CompareLastName());
            doctorCmbBx.DataSource = Employee.getDT(docList, false);
            doctorCmbBx.DisplayMember = "EmpName";
            doctorCmbBx.ValueMember = "Empid";
        }

        void importBtn_Click(object sender, EventArgs e)
        {
            int empid = NORMETOComboBox.getDataRowValueForSelectedItem<int>(doctorCmbBx, "Empid");
            // An id of zero or less counts as no doctor chosen and stops before the file dialog
            // opens.
            if (empid <= 0)
            {
                CustomMessageBox.ShowBox("Import", "Select a doctor.");
                return;
            }

            string path;
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
                // Cancelling the dialog ends the click with nothing imported.
                if (ofd.ShowDialog(this) != DialogResult.OK)
                    return;
                path = ofd.FileName;
            }

            // The tracker starts null and is passed by reference through both import steps. When
            // errors were recorded, their message is shown before the count.
            NORMETOErrorTracker errorTracker = null;
            normeto.opti.allscript.Import.Provider_ReportImport imp = new normeto.opti.allscript.Import.Provider_ReportImport(path);
            imp.run(ref errorTracker);
            List<normeto.opti.allscript.Import.Prescription> prescList = imp.parseDataFromMainDataTable(ref errorTracker);
            int cnt = MeaningfulUse_Record_EprescribePrescription.Task.addImported(empid, prescList);

            if (errorTracker != null && !string.IsNullOrEmpty(errorTracker.ErrorMsg))
                CustomMessageBox.ShowBox("Import", errorTracker.ErrorMsg);
            CustomMessageBox.ShowBox("Import", "Prescriptions imported: " + cnt.ToString());
        }
    }
}
