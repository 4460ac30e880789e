/*
 * Fills a grid for one account with billed time and scheduled time, and ends it with a totals row.
 * Billed hours come from the account's invoices: each non-void transaction whose billing code has
 * a Billing entry with nonzero time adds its hours to a running allotment. Scheduled visits with a
 * doctor or optician then subtract their hours, and each such row shows what remains at that
 * point. The rows are sorted by the date column before the totals row is added.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;


using normeto.libs;


namespace Callaren
{
    public class DrivingGrid : GridField
    {
        #region Constructors (1)

        public DrivingGrid()
        {
            List<serialDataGridViewColumn> cols = new List<serialDataGridViewColumn>();
            cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 80, "Date", "Date", (string)null, false));
            cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 80, "Hours", "Hours", (string)null, false));
            cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 80, "Bill Code", "Bill Code", (string)null, false));
            cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 120, "Instructor", "Instructor", (string)null, false));
            cols.Add(new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 80, "Amount", "Amt/Hrs Remain", (string)null, false));
            // All five columns are text. The fifth shows a money balance on billing rows and
            // remaining hours on schedule rows.
            setData(cols.ToArray());

            // don't save this data;
            donotsave = true;
        }

        #endregion Constructors (1)

        #region Methods (2)

        /// <summary>
        /// Searches the array in order and returns the first employee with this id. An id of 0
        /// returns null without searching.
        /// </summary>
        Employee getEmployee(Employee[] emps, int empid)
        {
            if (empid == 0)
                return null;

            foreach (Employee emp in emps)
            {
                if (emp.empid == empid)
                    return emp;
            }
            return null;
        }

        public void loadData(int acctid, Billing[] bills, Employee[] emps)
        {
            AuditLog_RecordAction.AddWrapper wrap = null;
            AuditLog_RecordAction.AddWrapper wrap1 = null, wrap2 = null;

            Invoice[] invs = NORMETOAdmin.Admin.getInvoices(acctid, null, true, out wrap, out wrap1, out wrap2);


            string apptTypcStr = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.ScheduleDefaults);
            ScheduleApptType[] appTyps = ScheduleApptType.getActiveScheduleApptTypes(apptTypcStr);
            int allotedTime = 0;


            for (int i = 0; i < invs.Length; i++)
            {
                Employee emp = getEmployee(emps, invs[i].empid);
                string empStr = emp == null ? "" : emp.ToString();

                for (int j = 0; j < invs[i].trans.Count; j++)
                {
                    Trans tran = invs[i].trans[j];

                    if (tran.isVoid())
                        continue;

                    DataRow row = getNewRow();
                    row[0] = NORMETOAdmin.displayDate(invs[i].date);
                    Billing bill = Billing.getBill(bills, tran.bc);

                    // A transaction with no matching Billing, or with zero time, adds no row and
                    // no hours. Division by 60 is integer division: 90 gives 1 and 150 gives 2, so
                    // partial hours are dropped from both the row and the total.
                    if (bill != null && bill.time != 0)
                    {
                        row[1] = (bill.time / 60).ToString();
                        allotedTime += bill.time / 60;
                        row[2] = tran.bc;
                        row[3] = empStr;
                        row[4] = NORMETOAdmin.displayMoney(tran.pat_bal + tran.ins_bal, false);
                        addRow(row);
                    }
                }
            }

            AuditLog_RecordAction.AddWrapper wrap5 = null;
            Schedule[] scheds = NORMETOAdmin.Admin.getScheds(acctid, out wrap5);

            for (int i = 0; i < scheds.Length; i++)
            {
                Employee emp = getEmployee(emps, scheds[i].empid);
                if (emp == null)
                    continue;

                // Schedules count only for employees flagged as doctor or optician. Schedules
                // whose employee is unknown, or whose employee id is 0, are skipped.
                if (!emp.doctor && !emp.optician)
                    continue;

                string empStr = emp.ToString();
                DataRow row = getNewRow();
                row[0] = NORMETOAdmin.displayDate(scheds[i].date);

                // The remainder is a running value, taken in the order getScheds returns. Example:
                // bills of 120 and 90 give 2 + 1 = 3 hours; schedules of 60 and then 120 show 2
                // and then 0. Because sortColumn runs later, these values may not read in sequence
                // once the rows are sorted by date.
                allotedTime -= scheds[i].duration / 60;
                row[1] = (scheds[i].duration / 60).ToString();

                row[2] = Schedule.getSchedType(appTyps, scheds[i].Typec);
                row[3] = empStr;
                row[4] = allotedTime.ToString();
                addRow(row);
            }

            sortColumn(0);

            // add totals
            DataRow totals = getNewRow();
            // The totals row is added only after sortColumn(0) has run. Its hours cell holds the
            // final allotment, billed hours minus scheduled hours, which can be negative.
            totals[0] = "Totals";
            totals[1] = allotedTime.ToString();
            totals[2] = "";
            totals[3] = "";
            totals[4] = "";

            addRow(totals);
        }

        #endregion Methods (2)
    }
}
