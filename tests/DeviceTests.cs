/*
 * A device grid field is built through recPage.addField and loaded for a new patient. Its tab page
 * is put on a shown form so the grid's controls exist. The private code handler is then invoked on
 * the Find Code cell of the grid's new row, and the stored device is read back through the device
 * data handler.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 009 Records: a device field (Field.FieldType.deviceGrid) as recPage.addField builds it and the page loads it for
    // the patient (DeviceGF.Acctid, reload); a code picked in the Find Code finder on a new row (the finder's
    // codeSet callback) stores the device for the patient, read back as the page's reload reads it.
    public class DeviceTests
    {
        [Fact]
        public void ACodePickedOnANewRowStoresTheDevice()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Wilson";
            pat.patient_last_name = "Greatbatch";
            pat.patient_sex = 'M';
            pat.birthday = new DateTime(1949, 9, 6);
            int acctid = admin.createPatient(pat, true);

            Field f = new Field(-935);
            f.type = Field.FieldType.deviceGrid;
            f.text = "Devices";
            List<FieldWrapper> byFid = new List<FieldWrapper>(), byType = new List<FieldWrapper>();
            TabPage tp = new TabPage();
            // addField returns a general control; the cast expects a DeviceCtrl for a deviceGrid
            // field.
            DeviceCtrl ctrl = (DeviceCtrl)Insight3.recPage.addField(admin, f, new FieldPage(), tp, false, null, 0, true, false, BorderStyle.None,
                null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, false, ref byFid, ref byType);
            Form host = new Form();
            host.Controls.Add(tp);
            host.Show();
            ctrl.DeviceGF.Acctid = acctid;
            ctrl.DeviceGF.reload();
            Application.DoEvents();

            DeviceGridField grid = ctrl.DeviceGF;
            // NewRowIndex is the grid's blank row for a new entry.
            int row = grid.NewRowIndex;
            grid.CurrentCell = grid.Rows[row].Cells["Find Code"];
            Code code = new Code("704708004", "Cardiac pacemaker", null, "SNOMEDCT", null, null);
            // The private handler is called by reflection with a null sender and a point made of
            // the Find Code column index and the new row, the cell selected above.
            typeof(DeviceGridField).GetMethod("codeSet_Target", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { null, new CodeSetEventArgs(new CodeSetWrapper(code, new Point(grid.Columns["Find Code"].Index, row))) });
            Application.DoEvents();

            AuditLog_RecordAction.AddWrapper aw;
            // Assert.Single requires that exactly one device is stored for this patient.
            deviceWrapper back = Assert.Single(deviceWrapper.DataHandler.DataHandlerProp.getDeviceList(acctid, true, out aw));
            Assert.Equal("704708004", back.MrDevice.code.CodeStr);
            Assert.Equal("Cardiac pacemaker", back.MrDevice.code.Description);
            Assert.Equal("SNOMEDCT", back.MrDevice.code.CodeSystem);
            // A positive fid shows the device was saved with a field id.
            Assert.True(back.fid > 0);
            host.Close();
        }
    }
}
