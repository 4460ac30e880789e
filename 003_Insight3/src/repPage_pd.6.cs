using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Insight3
{
    // Members of repPage_pd that its pieces call and that no copy declares.
    public partial class repPage_pd : Form
    {
        /// <summary>The employee with empid; null for 0 or an unknown id. The list is loaded once.</summary>
        private Employee getDoctor(int empid)
        {
            if (empid == 0) return null;
            if (emps == null) emps = admin.getAllEmps();
            for (int i = 0; i < emps.Length; i++)
                if (emps[i].empid == empid) return emps[i];
            return null;
        }

        /// <summary>The name of the patient's doctor empid, or "No Primary Doctor".</summary>
        private string getDoctorName(int empid)
        {
            Employee dr = getDoctor(empid);
            return dr != null ? dr.ToString() : "No Primary Doctor";
        }

        /// <summary>The employee with empid in emps; null when he is not there.</summary>
        private static Employee getEmp(int empid, Employee[] emps)
        {
            if (emps != null)
                for (int i = 0; i < emps.Length; i++)
                    if (emps[i].empid == empid) return emps[i];
            return null;
        }

        /// <summary>The name of the employee with empid in emps; "" when he is not there.</summary>
        private static string getEmpNameFromID(int empid, Employee[] emps)
        {
            Employee emp = getEmp(empid, emps);
            return emp != null ? emp.ToString() : "";
        }

        /// <summary>The insurance with insid; null for 0 or an unknown id. The list is loaded once.</summary>
        private Insurance getInsurance(int insid)
        {
            if (insid == 0) return null;
            if (ins2 == null) ins2 = admin.getInsurances();
            for (int i = 0; i < ins2.Length; i++)
                if (ins2[i].insid == insid) return ins2[i];
            return null;
        }

        /// <summary>The initials of the employee with empid in emps; "" when he is not there.</summary>
        private static string getEmpInitialsfromID(int empid, Employee[] emps)
        {
            Employee emp = getEmp(empid, emps);
            return emp != null ? emp.initials : "";
        }

        /// <summary>The company settings, read once for this report.</summary>
        private Company getCompLocal()
        {
            if (privateComp == null) privateComp = admin.getComp();
            return privateComp;
        }

        /// <summary>Reads the company settings the static print handlers use.</summary>
        private static void getCompStatic()
        {
            compStatic = admin.getComp();
        }

        /// <summary>The invoice's diagnosis codes as printDiagCodes2 takes them: code, description.</summary>
        private static string[][] getDiagsStr(Invoice inv)
        {
            if (inv == null || inv.Diags == null) return new string[0][];
            string[][] dc = new string[inv.Diags.Count][];
            for (int i = 0; i < dc.Length; i++)
                dc[i] = new string[] { inv.Diags[i].code, inv.Diags[i].diag };
            return dc;
        }

        /// <summary>Clicking the same column again flips the direction.</summary>
        private void columnClick(object sender, ColumnClickEventArgs e)
        {
            if (pop_up == e.Column)
                ascend = !ascend;
            pop_up = e.Column;
            listView1.ListViewItemSorter = new ListViewItemComparer(e.Column, ascend);
        }
    }
}
