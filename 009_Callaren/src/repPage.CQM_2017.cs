/*
 * Drives the individual-patient results tab as a cascade: the patient box picks a result from
 * calcResult, that result fills the standard box, the chosen standard fills the measure box, the
 * measure fills the population box, and the measure plus population selection reload the result
 * list view. Each _reload method detaches its box's SelectedIndexChanged handler, clears and
 * rebinds the DataSource, selects row 0, calls the handler by hand and then reattaches it. Control
 * access goes through UIHelper.UIThreadInvokeSync, and locals written inside those lambdas are
 * read right after, so the code relies on each lambda having run before the call returns. The
 * export button validates the result and selected patient, asks for a folder and starts a
 * background task for that one patient. Meanwhile the form is disabled behind a loading control,
 * which the completion handler removes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using normeto.libs;
using normeto.libs.CQM;
using normeto.opti.utilities;
using VelteRix;

namespace Callaren
{
    public partial class repPage_CQM_2017 : Form
    {
        #region resultTpIndividualPatient functions

        /// <summary>
        /// Rebinds the patient box to patientResultDT, or leaves it empty when calcResult is null;
        /// on both paths the handler is called once by hand so the standard box follows the new
        /// state.
        /// </summary>
        private void resultTpIndividualPatientTpPatientCmbBx_reload()
        {
            // Detached first because clearing and rebinding the DataSource raises
            // SelectedIndexChanged, and before ValueMember is set SelectedValue would be the row
            // object rather than an Int32 account id.
            UIHelper.UIThreadInvokeSync(this, () => resultTpIndividualPatientTpPatientCmbBx.SelectedIndexChanged -= resultTpIndividualPatientTpPatientCmbBx_SelectedIndexChanged);
            UIHelper.UIThreadInvokeSync(this, () =>
            {
                resultTpIndividualPatientTpPatientCmbBx.DataSource = null;
                resultTpIndividualPatientTpPatientCmbBx.SelectedIndex = -1;
            });

            // With no result the box stays unbound; the direct call then either finds an empty
            // patient table and clears the standard box, or finds no Int32 selection and stops.
            if (calcResult == null)
            {
                resultTpIndividualPatientTpPatientCmbBx_SelectedIndexChanged(null, null);

                UIHelper.UIThreadInvokeSync(this, () => resultTpIndividualPatientTpPatientCmbBx.SelectedIndexChanged += resultTpIndividualPatientTpPatientCmbBx_SelectedIndexChanged);

                return;
            }

            UIHelper.UIThreadInvokeSync(this, () =>
            {
                // Acctid as value member makes SelectedValue the Int32 account id the change
                // handler looks up; NameAcctid is only the shown text.
                resultTpIndividualPatientTpPatientCmbBx.DataSource = patientResultDT;
                resultTpIndividualPatientTpPatientCmbBx.ValueMember = "Acctid";
                resultTpIndividualPatientTpPatientCmbBx.DisplayMember = "NameAcctid";

                // Called while the handler is still detached, so the chain below is rebuilt once
                // for the bound patient before user changes are listened to again.
                resultTpIndividualPatientTpPatientCmbBx_SelectedIndexChanged(null, null);

                resultTpIndividualPatientTpPatientCmbBx.SelectedIndexChanged += resultTpIndividualPatientTpPatientCmbBx_SelectedIndexChanged;
            });
        }

        /// <summary>
        /// Looks up the selected patient's result in calcResult by account id and hands it to the
        /// standard box; an empty patient table clears that box instead.
        /// </summary>
        private void resultTpIndividualPatientTpPatientCmbBx_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!EvvoNixTable.NotNullOrEmpty(patientResultDT))
            {
                resultTpIndividualPatientTpStandardCmbBx_reload(null);

                return;
            }

            // Zero stays as the no-selection marker when SelectedValue is null or not an Int32, as
            // happens while the box is unbound.
            Int32 selId = 0;

            UIHelper.UIThreadInvokeSync(this, () =>
            {
                if (resultTpIndividualPatientTpPatientCmbBx.SelectedValue == null || !(resultTpIndividualPatientTpPatientCmbBx.SelectedValue is Int32))
                    return;

                selId = (Int32) resultTpIndividualPatientTpPatientCmbBx.SelectedValue;
            });

            // Ids below 1 return without calling the standard reload, so the boxes below keep what
            // they last showed.
            if (selId < 1)
                return;

            // A probe carrying only the account id is matched against
            // PatientResultAcctidSortedList with the Acctid comparer; null means no patient result
            // has that id.
            Calculator_Task.PatientResult_Smallest pResult_findObj = new Calculator_Task.PatientResult_Smallest(selId);
            Calculator_Task.PatientResult_Smallest pResult = ValneVo.SearchList_GetFirstMatching(pResult_findObj, calcResult.PatientResultAcctidSortedList, Calculator_Task.PatientResult_Smallest.CompareAcctid());

            if (pResult == null)
            {
                resultTpIndividualPatientTpStandardCmbBx_reload(null);

                return;
            }

            resultTpIndividualPatientTpStandardCmbBx_reload(pResult);
        }

        /// <summary>
        /// Lists the CQM standards held in one patient result; a null result, calculator data,
        /// collection or array, or an empty array or table, leaves the box unbound at index -1.
        /// </summary>
        private void resultTpIndividualPatientTpStandardCmbBx_reload(Calculator_Task.PatientResult_Smallest patientResult)
        {
            UIHelper.UIThreadInvokeSync(this, () => resultTpIndividualPatientTpStandardCmbBx.SelectedIndexChanged -= resultTpIndividualPatientTpStandardCmbBx_SelectedIndexChanged);
            UIHelper.UIThreadInvokeSync(this, () => resultTpIndividualPatientTpStandardCmbBx.DataSource = null);

            if (patientResult == null ||
                patientResult.CalculatorSmallest == null ||
                patientResult.CalculatorSmallest.cqmStandardColl == null ||
                !ValneVo.NotNullOrEmpty(patientResult.CalculatorSmallest.cqmStandardColl.arr))
            {
                // On the empty paths the handler goes back on before -1 is assigned and no direct
                // call is made, so the measure box is only rebuilt if that assignment raises the
                // event.
                UIHelper.UIThreadInvokeSync(this, () => resultTpIndividualPatientTpStandardCmbBx.SelectedIndexChanged += resultTpIndividualPatientTpStandardCmbBx_SelectedIndexChanged);
                UIHelper.UIThreadInvokeSync(this, () => resultTpIndividualPatientTpStandardCmbBx.SelectedIndex = -1);

                return;
            }

            // The resulting table must hold Standard and StandardStr for binding and a CqmStandard
            // column holding the object that the change handler reads back.
            DataTable dt = CqmStandard_Smallest.getDT(NORMETOArray.ToList(patientResult.CalculatorSmallest.cqmStandardColl.arr, false), false, null);

            if (!EvvoNixTable.NotNullOrEmpty(dt))
            {
                UIHelper.UIThreadInvokeSync(this, () => resultTpIndividualPatientTpStandardCmbBx.SelectedIndexChanged += resultTpIndividualPatientTpStandardCmbBx_SelectedIndexChanged);
                UIHelper.UIThreadInvokeSync(this, () => resultTpIndividualPatientTpStandardCmbBx.SelectedIndex = -1);

                return;
            }

            UIHelper.UIThreadInvokeSync(this, () =>
            {
                resultTpIndividualPatientTpStandardCmbBx.DataSource = dt;
                resultTpIndividualPatientTpStandardCmbBx.ValueMember = "Standard";
                resultTpIndividualPatientTpStandardCmbBx.DisplayMember = "StandardStr";

                // Row 0 is selected while the handler is detached, so the explicit call below is
                // what passes the first standard down to the measure box.
                if (resultTpIndividualPatientTpStandardCmbBx.Items.Count > 0)
                    resultTpIndividualPatientTpStandardCmbBx.SelectedIndex = 0;

                resultTpIndividualPatientTpStandardCmbBx_SelectedIndexChanged(null, null);

                resultTpIndividualPatientTpStandardCmbBx.SelectedIndexChanged += resultTpIndividualPatientTpStandardCmbBx_SelectedIndexChanged;
            });
        }

        /// <summary>
        /// Reads the CqmStandard object from the selected row and rebuilds the measure box from it;
        /// no row, or a null object, rebuilds it empty.
        /// </summary>
        private void resultTpIndividualPatientTpStandardCmbBx_SelectedIndexChanged(object sender, EventArgs e)
        {
            Boolean success = false;

            UIHelper.UIThreadInvokeSync(this, () =>
            {
                // A bound DataTable yields DataRowView items, so anything else, including no
                // selection, counts as failure; the check runs on the UI thread and success is
                // read afterwards.
                success = (resultTpIndividualPatientTpStandardCmbBx.SelectedItem != null && resultTpIndividualPatientTpStandardCmbBx.SelectedItem is DataRowView &&
                    ((DataRowView) resultTpIndividualPatientTpStandardCmbBx.SelectedItem).Row != null);
            });

            if (!success)
            {
                resultTpIndividualPatientTpMeasureCmbBx_reload(null);

                return;
            }

            DataRow dr = null;

            UIHelper.UIThreadInvokeSync(this, () =>
            {
                dr = ((DataRowView) resultTpIndividualPatientTpStandardCmbBx.SelectedItem).Row;
            });

            // The standard object comes from its own column, not from the Standard value member.
            CqmStandard_Smallest cqmStand = dr.getValueForColumn<CqmStandard_Smallest>("CqmStandard");

            if (cqmStand == null)
            {
                resultTpIndividualPatientTpMeasureCmbBx_reload(null);

                return;
            }

            resultTpIndividualPatientTpMeasureCmbBx_reload(cqmStand);
        }

        /// <summary>
        /// Same detach, rebind, select row 0, call, reattach order as the standard box, sourced
        /// from the standard's measureSettingsColl array.
        /// </summary>
        private void resultTpIndividualPatientTpMeasureCmbBx_reload(CqmStandard_Smallest cqmStand)
        {
            UIHelper.UIThreadInvokeSync(this, () => resultTpIndividualPatientTpMeasureCmbBx.SelectedIndexChanged -= resultTpIndividualPatientTpMeasureCmbBx_SelectedIndexChanged);
            UIHelper.UIThreadInvokeSync(this, () => resultTpIndividualPatientTpMeasureCmbBx.DataSource = null);

            if (cqmStand == null ||
                cqmStand.measureSettingsColl == null || !ValneVo.NotNullOrEmpty(cqmStand.measureSettingsColl.arr))
            {
                UIHelper.UIThreadInvokeSync(this, () => resultTpIndividualPatientTpMeasureCmbBx.SelectedIndexChanged += resultTpIndividualPatientTpMeasureCmbBx_SelectedIndexChanged);
                UIHelper.UIThreadInvokeSync(this, () => resultTpIndividualPatientTpMeasureCmbBx.SelectedIndex = -1);

                return;
            }

            DataTable dt = ClinicalQualityMeasureSpec_Smallest.getDT(NORMETOArray.ToList(cqmStand.measureSettingsColl.arr, false));

            if (!EvvoNixTable.NotNullOrEmpty(dt))
            {
                UIHelper.UIThreadInvokeSync(this, () => resultTpIndividualPatientTpMeasureCmbBx.SelectedIndexChanged += resultTpIndividualPatientTpMeasureCmbBx_SelectedIndexChanged);
                UIHelper.UIThreadInvokeSync(this, () => resultTpIndividualPatientTpMeasureCmbBx.SelectedIndex = -1);

                return;
            }

            UIHelper.UIThreadInvokeSync(this, () =>
            {
                resultTpIndividualPatientTpMeasureCmbBx.DataSource = dt;
                // MeasureSettingsObj is also the column both the measure and population handlers
                // read, so each row must hold the settings object itself.
                resultTpIndividualPatientTpMeasureCmbBx.ValueMember = "MeasureSettingsObj";
                resultTpIndividualPatientTpMeasureCmbBx.DisplayMember = "Description";

                if (resultTpIndividualPatientTpMeasureCmbBx.Items.Count > 0)
                    resultTpIndividualPatientTpMeasureCmbBx.SelectedIndex = 0;

                resultTpIndividualPatientTpMeasureCmbBx_SelectedIndexChanged(null, null);

                resultTpIndividualPatientTpMeasureCmbBx.SelectedIndexChanged += resultTpIndividualPatientTpMeasureCmbBx_SelectedIndexChanged;
            });
        }

        /// <summary>
        /// Passes the selected measure's settings object to the population box, or null to leave
        /// that box empty.
        /// </summary>
        private void resultTpIndividualPatientTpMeasureCmbBx_SelectedIndexChanged(object sender, EventArgs e)
        {
            Boolean success = false;

            UIHelper.UIThreadInvokeSync(this, () =>
            {
                success = (resultTpIndividualPatientTpMeasureCmbBx.SelectedItem != null && resultTpIndividualPatientTpMeasureCmbBx.SelectedItem is DataRowView &&
                    ((DataRowView) resultTpIndividualPatientTpMeasureCmbBx.SelectedItem).Row != null);
            });

            if (!success)
            {
                resultTpIndividualPatientTpPopulationCmbBx_reload(null);

                return;
            }

            DataRow dr = null;

            UIHelper.UIThreadInvokeSync(this, () =>
            {
                dr = ((DataRowView) resultTpIndividualPatientTpMeasureCmbBx.SelectedItem).Row;
            });

            ClinicalQualityMeasureSpec_Smallest measureSettings = dr.getValueForColumn<ClinicalQualityMeasureSpec_Smallest>("MeasureSettingsObj");

            if (measureSettings == null)
            {
                resultTpIndividualPatientTpPopulationCmbBx_reload(null);

                return;
            }

            resultTpIndividualPatientTpPopulationCmbBx_reload(measureSettings);
        }

        /// <summary>
        /// Builds the population rows from a single measure's settings; a null measure or an empty
        /// table leaves the box unbound at index -1.
        /// </summary>
        private void resultTpIndividualPatientTpPopulationCmbBx_reload(ClinicalQualityMeasureSpec_Smallest measureSettings)
        {
            UIHelper.UIThreadInvokeSync(this, () => resultTpIndividualPatientTpPopulationCmbBx.SelectedIndexChanged -= resultTpIndividualPatientTpPopulationCmbBx_SelectedIndexChanged);
            UIHelper.UIThreadInvokeSync(this, () => resultTpIndividualPatientTpPopulationCmbBx.DataSource = null);

            if (measureSettings == null)
            {
                UIHelper.UIThreadInvokeSync(this, () => resultTpIndividualPatientTpPopulationCmbBx.SelectedIndexChanged += resultTpIndividualPatientTpPopulationCmbBx_SelectedIndexChanged);
                UIHelper.UIThreadInvokeSync(this, () => resultTpIndividualPatientTpPopulationCmbBx.SelectedIndex = -1);

                return;
            }

            DataTable dt = ClinicalQualityMeasureSpec_Smallest.getPopulationDT(measureSettings);

            if (!EvvoNixTable.NotNullOrEmpty(dt))
            {
                UIHelper.UIThreadInvokeSync(this, () => resultTpIndividualPatientTpPopulationCmbBx.SelectedIndexChanged += resultTpIndividualPatientTpPopulationCmbBx_SelectedIndexChanged);
                UIHelper.UIThreadInvokeSync(this, () => resultTpIndividualPatientTpPopulationCmbBx.SelectedIndex = -1);

                return;
            }

            UIHelper.UIThreadInvokeSync(this, () =>
            {
                resultTpIndividualPatientTpPopulationCmbBx.DataSource = dt;
                // The population handler does not use this value member; it reads
                // PopulationSplitIndex from the selected row instead.
                resultTpIndividualPatientTpPopulationCmbBx.ValueMember = "MeasureSettings";
                resultTpIndividualPatientTpPopulationCmbBx.DisplayMember = "Description";

                if (resultTpIndividualPatientTpPopulationCmbBx.Items.Count > 0)
                    resultTpIndividualPatientTpPopulationCmbBx.SelectedIndex = 0;

                resultTpIndividualPatientTpPopulationCmbBx_SelectedIndexChanged(null, null);

                resultTpIndividualPatientTpPopulationCmbBx.SelectedIndexChanged += resultTpIndividualPatientTpPopulationCmbBx_SelectedIndexChanged;
            });
        }

        /// <summary>
        /// Needs both selections: the measure row supplies the settings object and the population
        /// row the split index, and the two go together to the result list view.
        /// </summary>
        private void resultTpIndividualPatientTpPopulationCmbBx_SelectedIndexChanged(object sender, EventArgs e)
        {
            Boolean success = false;

            UIHelper.UIThreadInvokeSync(this, () =>
            {
                success = (
                    resultTpIndividualPatientTpMeasureCmbBx.SelectedItem != null && resultTpIndividualPatientTpMeasureCmbBx.SelectedItem is DataRowView &&
                    ((DataRowView) resultTpIndividualPatientTpMeasureCmbBx.SelectedItem).Row != null &&
                    resultTpIndividualPatientTpPopulationCmbBx.SelectedItem != null && resultTpIndividualPatientTpPopulationCmbBx.SelectedItem is DataRowView &&
                    ((DataRowView) resultTpIndividualPatientTpPopulationCmbBx.SelectedItem).Row != null);
            });

            if (!success)
            {
                resultTpIndividualPatientTpResultLV_reload(null, null);

                return;
            }

            DataRow dr = null;
            DataRow dr2 = null;

            UIHelper.UIThreadInvokeSync(this, () =>
            {
                dr = ((DataRowView) resultTpIndividualPatientTpMeasureCmbBx.SelectedItem).Row;
                dr2 = ((DataRowView) resultTpIndividualPatientTpPopulationCmbBx.SelectedItem).Row;
            });

            ClinicalQualityMeasureSpec_Smallest measureSettings = dr.getValueForColumn<ClinicalQualityMeasureSpec_Smallest>("MeasureSettingsObj");
            // Read from the population row before the measure null check, so it is fetched even
            // when the list view ends up getting nulls.
            Int32 populationSplitIndex = dr2.getValueForColumn<Int32>("PopulationSplitIndex");

            if (measureSettings == null)
            {
                resultTpIndividualPatientTpResultLV_reload(null, null);

                return;
            }

            resultTpIndividualPatientTpResultLV_reload(measureSettings, populationSplitIndex);
        }

        /// <summary>
        /// Validates the calculation and the selected patient, asks for a target folder, then
        /// starts a task that generates a QRDA Cat 1 for that single patient.
        /// </summary>
        private void resultTpIndividualPatientTpExportQrdaCat1Btn_Click(object sender, EventArgs e)
        {
            NORMETOErrorTracker errorTracker = new NORMETOErrorTracker();

            // The else-if reports only the first problem: a missing result hides the
            // no-qualifying-patients message.
            if (!cqmStandard.HasValue || !cqmVersion.HasValue || calcResult == null || calcResult.MeasureSettingsColl == null ||
                !ValneVo.NotNullOrEmpty(calcResult.MeasureSettingsColl.list))
                errorTracker.addStr("Calculated result is missing or empty", true);
            else if (!ValneVo.NotNullOrEmpty(calcResult.PatientResultAcctidSortedList))
                errorTracker.addStr("There are no qualifying patients to generate a QRDA Cat 1 for", true);

            if (errorTracker.ContainsFatalError)
            {
                CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg);

                return;
            }

            // An empty patient table or a non-Int32 selection returns with no message, unlike the
            // checks around it.
            if (!EvvoNixTable.NotNullOrEmpty(patientResultDT) || resultTpIndividualPatientTpPatientCmbBx.SelectedValue == null || !(resultTpIndividualPatientTpPatientCmbBx.SelectedValue is Int32))
                return;

            Int32 selectedAcctid = (Int32) resultTpIndividualPatientTpPatientCmbBx.SelectedValue;

            if (selectedAcctid < 1)
                errorTracker.addStr("No patient result selected", true);

            if (errorTracker.ContainsFatalError)
            {
                CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg);

                return;
            }

            // Same account-id lookup as the patient change handler, so the export uses the entry
            // currently held in calcResult.
            Calculator_Task.PatientResult_Smallest pResult_findObj = new Calculator_Task.PatientResult_Smallest(selectedAcctid);
            Calculator_Task.PatientResult_Smallest selPResult = ValneVo.SearchList_GetFirstMatching(pResult_findObj, calcResult.PatientResultAcctidSortedList, Calculator_Task.PatientResult_Smallest.CompareAcctid());

            if (selPResult == null)
                errorTracker.addStr("No patient result selected", true);

            if (errorTracker.ContainsFatalError)
            {
                CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg);

                return;
            }

            // Stays null when the dialog is cancelled or returns a blank path, and the method then
            // returns silently.
            String selectedPath = null;

            using (FolderBrowserDialog folderDlg = new FolderBrowserDialog())
            {
                DialogResult result = folderDlg.ShowDialog();

                if (result == DialogResult.OK && !String.IsNullOrWhiteSpace(folderDlg.SelectedPath))
                    selectedPath = folderDlg.SelectedPath;
            }

            if (String.IsNullOrEmpty(selectedPath))
                return;

            // Open selected directory
            Boolean rVal_OpenSelectedDir = false;

            // A false out flag is turned into a fatal error below, before anything on the form is
            // disabled.
            RennoZa.File selectedDir = new RennoZa.File(selectedPath, true, true, true, false, ref errorTracker, out rVal_OpenSelectedDir, false);

            if (!rVal_OpenSelectedDir)
                NORMETOErrorTracker.addStr(ref errorTracker, "Failed to find directory at " + selectedPath, true);

            if (errorTracker.ContainsFatalError)
            {
                CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg);

                return;
            }

            // Disabling comes only after every check has passed, since only the completion
            // callback re-enables the form and removes the loading control.
            NORMETOControl.enable(false, null, ctrlTypeList, this);

            // Docked to fill and brought to the front so it covers the form while the task runs;
            // it is also passed to the task in the object list.
            loadingProgressCtrl = new LoadingProgressCtrl();
            loadingProgressCtrl.Dock = DockStyle.Fill;

            this.Controls.Add(loadingProgressCtrl);

            loadingProgressCtrl.BringToFront();

            // The patient list holds only the selected Acctid, so one patient is exported;
            // measureSettingsColl and reportingPeriod are the form's fields, not taken from
            // calcResult.
            Calculator_Task.TaskData procWrap = new Calculator_Task.TaskData
            (
                Calculator_Task.generateQrdaCat1Ccds, // Task Action method
                Calculator_Task.completed, // Task Completed method
                Calculator_Task.TaskType.GenerateQrdaCat1Ccds, // Task type
                true, // use background thread
                cqmStandard.Value, cqmVersion.Value,
                measureSettingsColl, reportingPeriod,
                doctorTpNpiTB.Text, doctorTpTinTB.Text, doctorTpGetSelectedMipsSubmissionType(),
                setMainDocEmp, new List<Int32>() { selPResult.Acctid }, (Int32) criteriaTp_numberOfPatientsToPullNud.Value, // Input
                selectedDir, true, new List<Object>() { loadingProgressCtrl },
                this.generateQrdaCat1Ccd_complete
            );

            // The form stays disabled until the completion callback re-enables it.
            Proc.runTask(procWrap);
        }

        /// <summary>
        /// Ends an export task: both outcomes re-enable the form and remove and dispose the loading
        /// control, and a fatal error in the task's tracker is also shown in a message box.
        /// </summary>
        private void generateQrdaCat1Ccd_2_complete(Calculator_Task.TaskData procWrap)
        {
            // A null TaskData raises a bare Exception instead of being treated as success.
            if (procWrap == null) throw new Exception();

            if (procWrap.errorTracker != null && procWrap.errorTracker.ContainsFatalError)
            {
                // The cleanup is marshalled through UIThreadInvokeSync because the task was
                // started with its background-thread flag set.
                UIHelper.UIThreadInvokeSync(this, () =>
                {
                    NORMETOControl.enable(true, null, ctrlTypeList, this);

                    this.Controls.Remove(loadingProgressCtrl);

                    BasicUtilities.Dispose(loadingProgressCtrl);

                    CustomMessageBox.ShowBox("Error", procWrap.errorTracker.ErrorMsg);
                });
            }
            else
            {
                UIHelper.UIThreadInvokeSync(this, () =>
                {
                    NORMETOControl.enable(true, null, ctrlTypeList, this);

                    this.Controls.Remove(loadingProgressCtrl);

                    BasicUtilities.Dispose(loadingProgressCtrl);
                });
            }
        }

        #endregion
    }
}
