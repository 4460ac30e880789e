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
    // 009 Records: an intervention field (Field.FieldType.interventionGrid) as recPage.addField builds it and the page
    // loads it for the patient (InterventionGF.Acctid, reload); a new row with a category picked from its drop-down,
    // once committed, stores the intervention for the patient, read back as the page's reload reads it.
    public class InterventionTests
    {
        [Fact]
        public void ANewRowWithACategoryStoresTheIntervention()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Cicely";
            pat.patient_last_name = "Saunders";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1958, 6, 22);
            int acctid = admin.createPatient(pat, true);

            Field f = new Field(-937);
            f.type = Field.FieldType.interventionGrid;
            f.text = "Interventions";
            List<FieldWrapper> byFid = new List<FieldWrapper>(), byType = new List<FieldWrapper>();
            TabPage tp = new TabPage();
            InterventionCtrl ctrl = (InterventionCtrl)Insight3.recPage.addField(admin, f, new FieldPage(), tp, false, null, 0, true, false, BorderStyle.None,
                null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, false, ref byFid, ref byType);
            Form host = new Form();
            host.Controls.Add(tp);
            host.Show();
            InterventionGridField grid = ctrl.InterventionGF;
            grid.Acctid = acctid;
            grid.reload();
            Application.DoEvents();

            DataTable categories = (DataTable)grid.Columns.Cast<DataGridViewColumn>().OfType<DataGridViewComboBoxColumn>().Single(c => c.DataPropertyName == "ValueSet").DataSource;
            string category = (string)categories.Rows[0]["Code"];
            // The grid's new row, committed with the category picked (its table row added).
            DataRow row = grid.MyTable.NewRow();
            row["ValueSet"] = category;
            grid.MyTable.Rows.Add(row);
            Application.DoEvents();

            AuditLog_RecordAction.AddWrapper aw;
            interventionWrapper back = Assert.Single(interventionWrapper.DataHandler.DataHandlerProp.getInterventionList(acctid, true, out aw));
            Assert.Equal(category, back.Intervention.code.ValueSet);
            Assert.Equal(DateTime.Today, back.Intervention.date);
            host.Close();
        }
    }
}
