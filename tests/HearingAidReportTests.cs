/*
 * Builds an appointment and a hearing-aid invoice on an otherwise empty day. It then opens the
 * Hearing Aid report for that single day through repPage's private open method and reads the rows
 * of its listView1. Each test creates its own patients and a fresh random billing code, and saves
 * the appointment through the schedule page's Save button. The first test checks one unconfigured
 * type's counts, rate and sales. The second adds a lower-numbered account's invoice without an
 * appointment and tells the two rows apart by the type id held in each row's Tag.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Callaren;
using Insight3;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 009 Reports: the Hearing Aid report as the Reports tab's Run opens it (repPage.open, Report.ReportType.HearingAid:
    // new repPage_hearingaid(admin, s, e)) counts the period's appointments by appointment type and, for each, the
    // hearing-aid charges billed to the patient on or after the appointment (quantity, sales).
    public class HearingAidReportTests
    {
        [Fact]
        public void AppointmentWithAHearingAidSaleIsCountedUnderItsType()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Alexander";
            pat.patient_last_name = "Bell";
            pat.patient_sex = 'M';
            pat.birthday = new DateTime(1947, 3, 3);
            int acctid = admin.createPatient(pat, true);
            // The report leaves out account 1.
            if (acctid < 2) acctid = admin.createPatient(pat, true);
            // The code is "HA" plus six upper-case hex digits from a new GUID, so no earlier run
            // has used it.
            string code = "HA" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
            Assert.True(admin.updateBill(new Billing(code, code, "Hearing aid, behind the ear"), null));

            // A day with no other appointments or invoices, so the report counts this patient's only.
            DateTime day = new DateTime(2037, 3, 11);
            // Starts from a far-future day and steps forward one day at a time until both that
            // day's schedule list and its invoice list are empty.
            while (admin.getAllScheds(day, day, 0, 0, out _).Length > 0 || admin.getInvoices(0, day, day, false, false, out _, out _, out _).Length > 0)
                day = day.AddDays(1);
            Schedule sch = new Schedule(0, acctid, day, new DateTime(1900, 1, 1, 10, 0, 0), 30, admin.getCurrentEmpid());
            // Math.Max keeps the location id at 1 or more when admin.locid is zero or negative.
            sch.locid = Math.Max(1, admin.locid);
            sch.Typec = 4242;
            // Clicking Save on the schedule page is expected to store the appointment and fill
            // sch.schedid, which the next line checks.
            new schedPage_ma(admin, sch, null, null).Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
            Assert.True(sch.schedid > 0);
            // The invoice total and its single row's amount are the same 180000, so the report's
            // sales column should show exactly that amount.
            Invoice inv = new Invoice(0, acctid, day, null, 180000, 0, "", admin.getCurrentEmpid(), 1, false, 0);
            inv.addRow(new Trans(0, 0, 180000, 0, 0, code, 0, "", 0));
            // createInvs returns the new invoice number, and a non-positive value counts as
            // failure.
            inv.invoice = admin.createInvs(inv);
            Assert.True(inv.invoice > 0);

            repPage page = new repPage(admin, new MenuHolder());
            // open is private, so it is reached by reflection, with the chosen day as both the
            // start and the end of the period.
            Form rep = (Form)typeof(repPage).GetMethod("open", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(page, new object[] { Report.ReportType.HearingAid, day, day });
            Assert.IsType<repPage_hearingaid>(rep);
            ListView list = rep.Controls.OfType<ListView>().Single(l => l.Name == "listView1");
            // The type no configured appointment type has is listed as "Unknown".
            ListViewItem row = list.Items.Cast<ListViewItem>().Single(i => i.Text == "Unknown");
            Assert.Equal("1", row.SubItems[1].Text);   // appointments
            Assert.Equal("1", row.SubItems[2].Text);   // hearing aids sold
            // One sale for one appointment gives the rate 100 %.
            Assert.Equal("100 %", row.SubItems[3].Text);
            // Column 8 is compared with displayMoney's formatting of the same amount rather than
            // with a fixed string.
            Assert.Equal(NORMETOAdmin.displayMoney(180000, false), row.SubItems[8].Text);   // sales
            rep.Close();
            page.Dispose();
        }

        [Fact]
        public void SaleAfterAnAppointmentCountsForItWhenALowerAccountHasAnInvoiceWithoutOne()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Thomas";
            pat.patient_last_name = "Watson";
            pat.patient_sex = 'M';
            pat.birthday = new DateTime(1954, 1, 18);
            // This patient is created first, so it gets the lower account number; as in the first
            // test, account 1 is skipped.
            int lower = admin.createPatient(pat, true);
            if (lower < 2) lower = admin.createPatient(pat, true);
            Patient other = new Patient();
            other.patient_first_name = "Emile";
            other.patient_last_name = "Berliner";
            other.patient_sex = 'M';
            other.birthday = new DateTime(1951, 5, 20);
            int higher = admin.createPatient(other, true);
            // The test depends on this order, since the case it covers is a lower account whose
            // invoice has no appointment.
            Assert.True(lower < higher);
            string code = "HA" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
            Assert.True(admin.updateBill(new Billing(code, code, "Hearing aid, in the ear"), null));

            DateTime day = new DateTime(2037, 5, 13);
            while (admin.getAllScheds(day, day, 0, 0, out _).Length > 0 || admin.getInvoices(0, day, day, false, false, out _, out _, out _).Length > 0)
                day = day.AddDays(1);
            // The higher account has an appointment and buys a hearing aid; the lower one buys one with no appointment.
            Schedule sch = new Schedule(0, higher, day, new DateTime(1900, 1, 1, 11, 0, 0), 30, admin.getCurrentEmpid());
            sch.locid = Math.Max(1, admin.locid);
            sch.Typec = 4243;
            new schedPage_ma(admin, sch, null, null).Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
            Assert.True(sch.schedid > 0);
            // Both accounts get the same hearing-aid invoice on that day, but only the higher
            // account has the appointment.
            foreach (int acctid in new[] { lower, higher })
            {
                Invoice inv = new Invoice(0, acctid, day, null, 150000, 0, "", admin.getCurrentEmpid(), 1, false, 0);
                inv.addRow(new Trans(0, 0, 150000, 0, 0, code, 0, "", 0));
                inv.invoice = admin.createInvs(inv);
                Assert.True(inv.invoice > 0);
            }

            repPage page = new repPage(admin, new MenuHolder());
            Form rep = (Form)typeof(repPage).GetMethod("open", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(page, new object[] { Report.ReportType.HearingAid, day, day });
            ListView list = rep.Controls.OfType<ListView>().Single(l => l.Name == "listView1");
            // Both types are unconfigured ("Unknown"): the row's Tag holds its type id (-1: no appointment).
            Func<int, ListViewItem> rowOf = typeid => list.Items.Cast<ListViewItem>().Single(i => i.Tag != null
                && ((ScheduleApptType)i.Tag.GetType().GetField("type").GetValue(i.Tag)).typeid == typeid);
            // rowOf reads each row Tag's public field "type" by reflection and compares its
            // typeid, because both rows read "Unknown" and cannot be found by text.
            Assert.Equal("1", rowOf(4243).SubItems[1].Text);   // appointments
            Assert.Equal("1", rowOf(4243).SubItems[2].Text);   // hearing aids sold
            Assert.Equal("100 %", rowOf(4243).SubItems[3].Text);
            // The lower account's sale lands in the no-appointment row (-1) and is not credited to
            // type 4243, which is why 4243 still shows one sale and 100 %.
            Assert.Equal("1", rowOf(-1).SubItems[2].Text);
            rep.Close();
            page.Dispose();
        }
    }
}
