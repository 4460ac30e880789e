/*
 * Books an appointment through the WinForms day grid with mouse input. It saves company settings,
 * then creates a doctor with working hours and a patient. It opens the main page on the patient
 * and then on the schedule, sends two mouse-downs to a cell in the doctor's column, and pumps
 * messages until the appointment window appears. Then it saves and reads the booking back for
 * today.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Insight3;
using normeto.libs;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 032 Schedule tab, WinForms book (the station's useOldSched): a patient opened, then a double click on a free slot
    // of the doctor's column on the day grid (getDoubleClick's timer replays the clicks: procMouse2 -> avail_Click)
    // opens the new-appointment window for that patient, slot and doctor; Save books it.
    public class ScheduleBookTests
    {
        [Fact]
        public void DoubleClickOnAFreeSlotOfTheDayGridBooksThePatientOpened()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Company comp = admin.getComp();
            comp.regEmp = "<B>1</B>";
            Assert.True(admin.updateComp(comp));
            // The tick-based last name lets the column lookup match this doctor's header only; the
            // password is made unique the same way.
            Employee dr = new Employee { first = "Ida", last = "Mann" + DateTime.Now.Ticks % 100000, active = true, doctor = true, schedAppts = true, password = "book-" + DateTime.Now.Ticks };
            Assert.True(admin.createEmp(dr, false));
            EmpSched es = new EmpSched(dr.empid, DateTime.Today.AddDays(-7), Math.Max(1, admin.locid), "", EmpSched.Mode.Schedule);
            // All seven day entries get the same hours, so whichever entry today falls on has open
            // slots.
            for (int i = 0; i < 7; i++) es.dayxmls[i] = CNIcomponent.makexml("08:00:00", "s") + CNIcomponent.makexml("17:00:00", "e") + CNIcomponent.makexml("12:00:00", "l") + CNIcomponent.makexml("60", "d");
            Assert.True(admin.updateEmpSched(es));
            Patient pat = new Patient { patient_first_name = "Hermann", patient_last_name = "Snellen", patient_sex = 'M', birthday = new DateTime(1950, 2, 19) };
            int acctid = admin.createPatient(pat, true);

            // Off, so the page builds the WinForms DataGrid that is looked up as dataGrid3.
            admin.UseWpfScheduler = false;
            MainPage mp = new MainPage(admin);
            mp.Show();
            // The patient is loaded before the schedule so that the appointment window opens for
            // that patient.
            Assert.True(admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.Patient, acctid)));
            Assert.True(admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.Schedule, acctid)));
            DataGrid grid = (DataGrid)mp.Controls.Find("dataGrid3", true).Single();
            Application.DoEvents();
            // First throws if no column header contains the doctor's last name.
            int col = Enumerable.Range(0, grid.TableStyles[0].GridColumnStyles.Count).First(c => grid.TableStyles[0].GridColumnStyles[c].HeaderText.Contains(dr.last));
            System.Drawing.Rectangle cell = grid.GetCellBounds(10, col);
            // OnMouseDown is protected, so it is called through reflection. Two presses 5 pixels
            // inside row 10's cell stand in for a double click.
            MethodInfo onMouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
            for (int i = 0; i < 2; i++)
                onMouseDown.Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y + 5, 0) });
            // The double click is resolved by a timer, so the loop pumps messages for up to the
            // system double-click time plus 1.5 seconds, stopping as soon as the window is open.
            DateTime until = DateTime.Now.AddMilliseconds(SystemInformation.DoubleClickTime + 1500);
            while (DateTime.Now < until && !Application.OpenForms.OfType<schedPage_ma>().Any()) Application.DoEvents();

            schedPage_ma ma = Application.OpenForms.OfType<schedPage_ma>().Single();
            // The window's first text box is expected to hold the patient's name.
            Assert.Equal(pat.getName(out _), ma.Controls.OfType<TextBox>().First().Text);
            ma.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
            Schedule booked = admin.getSchedd(DateTime.Today, 0, out _).Single(s => s.acctid == acctid);
            Assert.Equal(dr.empid, booked.empid);
            mp.Dispose();
        }
    }
}
