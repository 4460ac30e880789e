using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 009 Records: the growth chart as the record page's "Chart - Growth" entry opens it (new recPage_charts(admin,
    // chartTypes.growth, pat, comps, addWrapPat) on the patient's visits); a child's visit with weight and height
    // is plotted on the chart, a red dot at the weight and a blue dot at the height for the child's age.
    public class GrowthChartTests
    {
        [Fact]
        public void AVisitsWeightAndHeightArePlottedForTheChildsAge()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Lily";
            pat.patient_last_name = "Holt";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(2014, 3, 1);
            int acctid = admin.createPatient(pat, true);
            // At 10 years: 70 lbs, 4 ft 6 in.
            Assert.True(admin.updateMC(new MedComp(acctid, new DateTime(2024, 3, 1, 9, 0, 0), 0, "<-16>70</-16><-14>4</-14><-15>6</-15>")));

            AuditLog_RecordAction.AddWrapper addWrapPat, alComps;
            Patient p = admin.getPatient(acctid, out addWrapPat);
            MedComp[] comps = admin.getMedComp(acctid, out alComps);
            recPage_charts chart = new recPage_charts(admin, recPage_charts.chartTypes.growth, p, comps, addWrapPat);
            Application.DoEvents();

            Bitmap img = (Bitmap)chart.Controls.Find("pictureBox1", true).Cast<PictureBox>().Single().Image;
            // age 10: x = 63 + 10 * 21.5 = 278; weight 70: y = 744 - 128 = 616; height 54 in: y = 881 - 552 = 329.
            Assert.Equal(Color.Red.ToArgb(), img.GetPixel(281, 619).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), img.GetPixel(281, 332).ToArgb());
            chart.Close();
        }
    }
}
