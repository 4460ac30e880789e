using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 009 Records: a care-plan field (Field.FieldType.planOfCare) as recPage.addField builds it; a patient instruction
    // added through its Pt Instruction editor and Save, saved with the visit as the page saves the field (its Text
    // under the field's id, admin.updateMC), is in the field again when the page fills it from the stored visit.
    public class CarePlanTests
    {
        [Fact]
        public void AnInstructionSavedWithTheVisitIsInThePlanAgain()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Florence";
            pat.patient_last_name = "Nightingale";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1950, 5, 12);
            int acctid = admin.createPatient(pat, true);
            const int fid = 9141;

            CarePlan plan = Build(admin, fid);
            plan.Controls.Find("buttonInstruction", true).Cast<Button>().Single().PerformClick();
            plan.Controls.Find("textBoxInstruction", true).Single().Text = "Use the drops twice a day.";
            plan.Controls.Find("buttonSave", true).Cast<Button>().Single().PerformClick();
            Assert.True(admin.updateMC(new MedComp(acctid, new DateTime(2024, 6, 4, 10, 0, 0), 0, CNIcomponent.makexml(plan.Text, fid.ToString()))));

            AuditLog_RecordAction.AddWrapper al;
            MedComp mc = admin.getMedComp(acctid, out al).Single();
            CarePlan shown = Build(admin, fid);
            shown.Text = mc.getValue(fid);
            CarePlanInstruction back = Assert.IsType<CarePlanInstruction>(Assert.Single(shown.data));
            Assert.Equal("Use the drops twice a day.", back.Instruction.instructions);
            Assert.Equal(1, shown.gridField.MyTable.Rows.Count);
        }

        private static CarePlan Build(NORMETOAdmin admin, int fid)
        {
            Field f = new Field(fid);
            f.type = Field.FieldType.planOfCare;
            f.text = "Care plan";
            List<FieldWrapper> byFid = new List<FieldWrapper>(), byType = new List<FieldWrapper>();
            TabPage tp = new TabPage();
            Form host = new Form();
            host.Controls.Add(tp);
            host.Show();
            return (CarePlan)Insight3.recPage.addField(admin, f, new FieldPage(), tp, false, null, 0, true, false, BorderStyle.None,
                null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, false, ref byFid, ref byType);
        }
    }
}
