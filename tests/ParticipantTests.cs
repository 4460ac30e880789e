using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 009 Records: a participants field (Field.FieldType.participantGrid) as recPage.addField builds it; a person
    // entered in its grid is saved as the page saves the field (its Text under the field's id in the visit's record,
    // admin.updateMC) and shown again in the field the way the page fills it from a stored visit (Text = getValue).
    public class ParticipantTests
    {
        [Fact]
        public void AParticipantSavedWithTheVisitIsShownAgain()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Ignaz";
            pat.patient_last_name = "Semmelweis";
            pat.patient_sex = 'M';
            pat.birthday = new DateTime(1948, 7, 1);
            int acctid = admin.createPatient(pat, true);
            const int fid = 9140;

            ParticipantCtrl ctrl = Build(admin, fid);
            DataRow row = ctrl.ParticipantGF.MyTable.NewRow();
            row["First"] = "Maria";
            row["Last"] = "Semmelweis";
            row["Phone"] = "555";
            row["Phone2"] = "0101";
            ctrl.ParticipantGF.MyTable.Rows.Add(row);
            DateTime visit = new DateTime(2024, 6, 3, 10, 0, 0);
            Assert.True(admin.updateMC(new MedComp(acctid, visit, 0, CNIcomponent.makexml(ctrl.Text, fid.ToString()))));

            AuditLog_RecordAction.AddWrapper al;
            MedComp mc = admin.getMedComp(acctid, out al).Single();
            ParticipantCtrl shown = Build(admin, fid);
            shown.Text = mc.getValue(fid);
            DataRow back = Assert.Single(shown.ParticipantGF.MyTable.Rows.Cast<DataRow>().Where(r => !string.IsNullOrEmpty(r["Last"].ToString())));
            Assert.Equal("Maria", back["First"]);
            Assert.Equal("Semmelweis", back["Last"]);
            Assert.Equal("555", back["Phone"]);
            Assert.Equal("0101", back["Phone2"]);
        }

        private static ParticipantCtrl Build(NORMETOAdmin admin, int fid)
        {
            Field f = new Field(fid);
            f.type = Field.FieldType.participantGrid;
            f.text = "Participants";
            List<FieldWrapper> byFid = new List<FieldWrapper>(), byType = new List<FieldWrapper>();
            TabPage tp = new TabPage();
            Form host = new Form();
            host.Controls.Add(tp);
            host.Show();
            return (ParticipantCtrl)Insight3.recPage.addField(admin, f, new FieldPage(), tp, false, null, 0, true, false, BorderStyle.None,
                null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, false, ref byFid, ref byType);
        }
    }
}
