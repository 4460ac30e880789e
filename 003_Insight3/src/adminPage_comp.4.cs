/*
 * Saves the MIPS service record from the admin page's single checkbox and handles the buttons and
 * links on that tab. The save looks up the stored MIPS service in the local database and builds
 * the working record from it. When that lookup finds nothing, it fills in the creation fields. It
 * then writes the record only if the active flag changed or no record exists, and finishes by
 * saving the service settings.
 */
using normeto.libs;
using normeto.libs.Services.HIEs;
using normeto.opti.utilities;
using Callaren;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using static normeto.libs.HL7BaseEntity;

namespace Insight3
{
    public partial class adminPage_comp : AdminUserControl
    {
        ///[ MIPS Settings ]
        private void mipsSave()
        {
            NORMETOErrorTracker cet = new NORMETOErrorTracker();
            HL7Service hl7Service = new HL7Service();
            hl7Service.hieType = HIESystem.HIE.MIPS;
            List<HL7Service> temp = null;
            // Asks for MIPS services in the local database, and only the first one returned is
            // used.
            admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Local, true, true, 1, hl7Service, out temp);
            HL7Service mipsHl7ServiceHold = null;
            bool createNewBool = false;
            if (temp.NotNullOrEmpty())
            {
                mipsHl7ServiceHold = temp[0];
                mipsHl7Service = new HL7Service(mipsHl7ServiceHold); 
            }
            else
            {
                createNewBool = true;
            }
            // Runs when the field is still null, which can happen when no stored record was found.
            if (mipsHl7Service == null) mipsHl7Service = new HL7Service();

            mipsHl7Service.active = mips_tp_mips_cqm_data_completion_enable_cqmDataCompletionPrompts_cb.Checked;

            if (!createNewBool)
            {
                // If the record matches the stored one, there is nothing to write, so only the
                // settings are saved.
                if (mipsHl7Service.Equals(mipsHl7ServiceHold))
                {
                    admin.saveHl7ServiceSettings();
                    return;
                }
            }

            DateTime now = NORMETOClock.getNow();
            String hostname = NORMETOAdmin.getHostName();
            int? currentEmpid = admin.getCurrentEmpid();

            // An employee id below 1 is stored as null, so 0 and negative ids record no employee.
            if (currentEmpid.HasValue)
                if (currentEmpid.Value < 1)
                    currentEmpid = null;

            if (createNewBool)
            {
                mipsHl7Service.name = MipsSystem.SystemProp.ServiceName;
                mipsHl7Service.hieType = HIESystem.HIE.MIPS;
                mipsHl7Service.createdDate = now;
                mipsHl7Service.creatingComputerName = hostname;
                mipsHl7Service.creatingRalnedorEmpid = currentEmpid;
                mipsHl7Service.modeType = HIETransmissionMode.Hub;
            }

            // Any change clears both completion flags, so the record counts as not yet complete or
            // uploaded.
            mipsHl7Service.complete = false;
            mipsHl7Service.uploadComplete = false;
            mipsHl7Service.lastModifiedDate = now;
            mipsHl7Service.lastModifiedComputerName = hostname;
            mipsHl7Service.lastModifiedRalnedorEmpid = currentEmpid;

            // An id means the record already exists and is updated; a record without one is
            // inserted.
            if (mipsHl7Service.id.HasValue)
            {
                admin.hl7EntityUpdate(RensaFen.DatabaseLocation.Local, mipsHl7Service);
            }
            else
            {
                admin.hl7EntityInsert(RensaFen.DatabaseLocation.Local, mipsHl7Service, false);
            }
            admin.saveHl7ServiceSettings();
        }
        private void mips_tp_mips_cqm_data_completion_save_btn_Click(object sender, EventArgs e)
        {
            mipsSave();
        }
        private void mips_tp_mips_cqm_data_completion_help_btn_Click(object sender, EventArgs e)
        {
            CustomMessageBox.ShowBox("MIPS Help", @"This enables the CQM patient data completion prompts that were originally apart of AOA MORE Integration, but are now under GarteLix's MIPS support functionality.", true);
        }
        private void mips_tp_mips_cqm_data_completion_cqmDoc_lbl_Click(object sender, EventArgs e)
        {
            // Opens the document path with the shell, so the default program for that file type
            // shows it.
            System.Diagnostics.Process.Start(NORMETOAdmin.get_cqmDocFilePath());
        }
        private void mips_tp_mips_cqm_data_completion_muMeasuresDoc_lbl_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(NORMETOAdmin.get_muMeasuresDocFilePath());
        }
    }
}
