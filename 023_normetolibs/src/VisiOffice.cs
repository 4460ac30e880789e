/*
 * Exchanges patient data with an external utility through .oma files whose locations are kept in
 * INI settings. sendToVisiOffice reads the output path, asking once with a save dialog and storing
 * the answer, and logs an audit entry when auditing is on. It then writes the patient's phone,
 * account, name, address, email, gender and birth details as KEY=value lines. getVisiFile does the
 * same for the input location with an open dialog, and otherwise hands the stored location to
 * File.getLatestFile.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace normeto.libs
{
    public class VisiOffice
    {
        public static void sendToVisiOffice(Patient pat)
        {
            string visiOfficeLocation = IniSettings.GetIniValue<string>(IniSettings.Settings.Visi_Office, null, null);
            //Open save dialog to get file location
            if (string.IsNullOrEmpty(visiOfficeLocation))
            {
                // Only reached when no path is stored; the chosen file becomes the output path for
                // this call and later calls.
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.CheckPathExists = true;
                saveFileDialog1.DefaultExt = ".oma";
                saveFileDialog1.FileName = "sample.oma";
                saveFileDialog1.Title = "Network Location To Save .OMA File";
                // Cancelling returns before any audit entry, INI change or write.
                if (DialogResult.OK.Equals(saveFileDialog1.ShowDialog()))
                {
                    visiOfficeLocation = saveFileDialog1.FileName;
                }
                else { return; }//no location selected;
                // Persisting the path means later exports go straight to the file without a
                // dialog.
                IniSettings.SetIniValue(IniSettings.Settings.Visi_Office, visiOfficeLocation, null, null, true);
            }

            if (AuditLog_Status.auditLogIsEnabled())
            {
                // The entry is built as a demographics query on the patients table for this
                // account, then passed to convertAndAdd with the Copy action and a description of
                // the export.
                AuditLog_RecordAction alAction = new AuditLog_RecordAction(pat.acctid, (List<int>)null, false, null, null, "patients", 0, null,
                        NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Query, false, null, null, null);
                alAction.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics });
                AuditLog_RecordAction.AddWrapper alAddWrap = new AuditLog_RecordAction.AddWrapper(alAction);

                AuditLog_RecordAction.convertAndAdd(alAddWrap, NORMETOAdmin.DataActionType.Copy,
                    "Copying Patient Demographics to VisiOffice utility import file", null, null);
            }


            StringBuilder sb = new StringBuilder();
            // Each value is written twice, under an underscore-prefixed key and a plain key; the
            // phone comes from getPrefInfo(false, true).
            sb.Append("_PHONE1=" + pat.getPrefInfo(false, true)).AppendLine();
            sb.Append("PHONE1=" + pat.getPrefInfo(false, true)).AppendLine();
            sb.Append("JOB=" + pat.getAcctid().ToString()).AppendLine();
            sb.Append("_PMSJOB=" + pat.getAcctid().ToString()).AppendLine();
            sb.Append("PMSJOB=" + pat.getAcctid().ToString()).AppendLine();
            // COMMENT uses the acctid field, while JOB and PMSJOB use getAcctid().
            sb.Append("_COMMENT=" + pat.acctid.ToString()).AppendLine();
            sb.Append("COMMENT=" + pat.acctid.ToString()).AppendLine();
            // The first name goes under five keys and the last name under three.
            sb.Append("_FNCLIENT=" + pat.patient_first_name).AppendLine();
            sb.Append("FNCLIENT=" + pat.patient_first_name).AppendLine();
            sb.Append("FIRSTNAME=" + pat.patient_first_name).AppendLine();
            sb.Append("_CLIENTF=" + pat.patient_first_name).AppendLine();
            sb.Append("CLIENTF=" + pat.patient_first_name).AppendLine();
            sb.Append("_CLIENT=" + pat.patient_last_name).AppendLine();
            sb.Append("CLIENT=" + pat.patient_last_name).AppendLine();
            sb.Append("NAME=" + pat.patient_last_name).AppendLine();
            
            sb.Append("_CITY=" + pat.patient_city).AppendLine();
            sb.Append("CITY=" + pat.patient_city).AppendLine();
            sb.Append("_ADDRESS=" + pat.patient_address1).AppendLine();
            sb.Append("ADDRESS=" + pat.patient_address1).AppendLine();
            sb.Append("_ZIPCODE=" + pat.patient_zip).AppendLine();
            sb.Append("ZIPCODE=" + pat.patient_zip).AppendLine();
            sb.Append("_EMAIL=" + pat.getValue(Patient.pfields.Email_Address)).AppendLine();
            sb.Append("EMAIL=" + pat.getValue(Patient.pfields.Email_Address)).AppendLine();

            // Only 'M' or 'F' writes gender lines; any other value omits them.
            if (pat.patient_sex == 'M')
            {
                sb.Append("_GENDER=MALE").AppendLine();
                sb.Append("GENDER=MALE").AppendLine();
            }
            else if (pat.patient_sex == 'F')
            {
                sb.Append("_GENDER=FEMALE").AppendLine();
                sb.Append("GENDER=FEMALE").AppendLine();
            }

            // A null birthday omits the birth lines; otherwise the date is written as four-digit
            // year, month and day with no separators.
            if (pat.birthday != null && pat.birthday.HasValue)
            {
                sb.Append("_BIRTH=" + ((DateTime)pat.birthday).ToString("yyyyMMdd")).AppendLine();
                sb.Append("BIRTH=" + ((DateTime)pat.birthday).ToString("yyyyMMdd")).AppendLine();
            }

            // Replaces the file's contents. There is no try here, so write errors reach the
            // caller.
            System.IO.File.WriteAllText(visiOfficeLocation, sb.ToString());
        }

        public static string getVisiFile()
        {
            string visiOfficeOutLocation = IniSettings.GetIniValue<string>(IniSettings.Settings.Visi_Office_Out, null, null);
            //Open dialog to get file location
            if (string.IsNullOrEmpty(visiOfficeOutLocation))
            {
                // Only reached when no input location is stored.
                OpenFileDialog openFileDialog1 = new OpenFileDialog();
                openFileDialog1.CheckPathExists = true;
                openFileDialog1.DefaultExt = ".oma";
                openFileDialog1.FileName = "sample.oma";
                openFileDialog1.Title = "Network Location To Open .OMA File";
                if (DialogResult.OK.Equals(openFileDialog1.ShowDialog()))
                {
                    visiOfficeOutLocation = openFileDialog1.FileName;
                }
                else { return null; }//no location selected;
                // On this first-time path the chosen file itself is returned. Once a location is
                // stored, later calls skip here and return File.getLatestFile on it with the *.oma
                // pattern.
                IniSettings.SetIniValue(IniSettings.Settings.Visi_Office_Out, visiOfficeOutLocation, null, null, true);
                return visiOfficeOutLocation;
            }
            //Get latest File from directory
            return File.getLatestFile(visiOfficeOutLocation, "*.oma");
        }
    }
}
