/*
 * Runs Zeiss FORUM actions described by a ZeissForumWrapper. run either calls sync directly or
 * hands the wrapper to a new BackgroundWorker whose DoWork calls sync. sync loads forum settings
 * and the user account, reads the API and EMR paths from this machine's ini settings, and
 * test-writes into the EMR folder; then it either stops for CheckSetup or sends the patient as a
 * worklist XML file and/or launches launchFORUM.cmd to open them. Every failure sets err and
 * appends to errMsgSb, and syncDone ends each path exactly once, either revealing the wrapper's
 * buttons or showing the collected message.
 */
using VelteRix;
using static normeto.libs.NORMETOAdmin;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace normeto.libs {
  public class ZeissForum {

    /// <summary>
    /// Used to look up forum settings, forum users and the current employee, and passed to
    /// ZeissForumXML.createMessage when sending a patient.
    /// </summary>
    private NORMETOAdmin admin;

    public ZeissForum(NORMETOAdmin admin) {
      this.admin = admin;
    }


    #region BACKGROUND WORKER

    /// <summary>
    /// A fresh worker is built for each async run. Its ProgressChanged handler is empty and nothing
    /// reports progress.
    /// </summary>
    private BackgroundWorker getBw() {
      BackgroundWorker bw = new BackgroundWorker();
      bw.WorkerSupportsCancellation = true;
      bw.WorkerReportsProgress      = true;
      bw.DoWork                    += new DoWorkEventHandler(zfBw_DoWork);
      bw.ProgressChanged           += new ProgressChangedEventHandler(zfBw_ProgressChanged);
      bw.RunWorkerCompleted        += new RunWorkerCompletedEventHandler(zfBw_RunWorkerCompleted);

      return bw;
    }

    public void run(ZeissForumWrapper zfWrap) {
      if (zfWrap == null) return;

      // Async runs return at once. The work happens in zfBw_DoWork, and syncDone runs from the
      // completed handler.
      if (zfWrap.async) {
        BackgroundWorker AsyncWorker = getBw();
        AsyncWorker.RunWorkerAsync(zfWrap);
      }
      else sync(zfWrap);
    }

    private void zfBw_DoWork(object sender, DoWorkEventArgs e) {
      if (e.Argument == null) return;
      if (!(e.Argument is ZeissForumWrapper)) return;

      ZeissForumWrapper zfWrap = (ZeissForumWrapper)e.Argument;

      // Sets Result both before and after sync to the same wrapper. RunWorkerCompleted reads it to
      // call syncDone.
      e.Result = zfWrap;

      sync(zfWrap);

      e.Result = zfWrap;
    }

    private void zfBw_ProgressChanged(object sender, ProgressChangedEventArgs e) {
    }

    /// <summary>
    /// Raised on the thread that started the worker when that thread has a synchronization context,
    /// such as the WinForms UI thread. This lets syncDone touch the buttons and show a MessageBox.
    /// </summary>
    private void zfBw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
      if (e.Result == null) return;
      if (!(e.Result is ZeissForumWrapper)) return;

      ZeissForumWrapper zfWrap = (ZeissForumWrapper)e.Result;

      syncDone(zfWrap);
    }
    #endregion BACKGROUND WORKER

    /// <summary>
    /// Every exit calls syncDone only when not async, because in async mode the completed handler
    /// calls it. This keeps syncDone from running twice.
    /// </summary>
    private void sync(ZeissForumWrapper zfWrap) {
      //if we don't get a valid action list, exit...
      if (zfWrap.actionList == null) {
        // A null or empty action list sets err with no message, so syncDone shows nothing.
        zfWrap.err = true;
        if (!zfWrap.async) syncDone(zfWrap);
        return;
      }

      //if the action list does not contain at least one element, get out
      if (zfWrap.actionList.Count < 1) {
        zfWrap.err = true;
        if (!zfWrap.async) syncDone(zfWrap);
        return;
      }

      //get Zeiss Forum settings
      List<ZeissForumSettings> zfSettings = null;
      bool success = admin.forumSettingsSelect(null, false, out zfSettings);
      if (!success) {
        zfWrap.err = true;
        if (!zfWrap.async) syncDone(zfWrap);
        return;
      }

      // Only the first settings row is used.
      ZeissForumSettings settings = zfSettings[0];

      zfWrap.settings = settings;

      // Checks the wrapper's own enabled flag, set by the caller, not a value from the settings. A
      // false flag also ends with err set and no message.
      if (!zfWrap.enabled) {
        zfWrap.err = true;
        if (!zfWrap.async) syncDone(zfWrap);
        return;
      }

      ZeissForumUser zfUser = null;
      List<ZeissForumUser> zfUsers = null;
      int? empid = null;
      // With per-employee accounts, the user is looked up by the current employee id. Otherwise
      // the single shared account from settings is used. A failed lookup sets err but the checks
      // continue, so the missing-user message is still collected.
      if (!settings.useOneAccount) {
        empid = admin.getCurrentEmpid();
        success = admin.forumUserSelect(null, null, null, empid, false, out zfUsers);
        if (!success)  zfWrap.err = true;
        else           zfUser = zfUsers[0];
      }
      else               zfUser = settings.zfUser;

      zfWrap.user = zfUser;

      //subsequent actions require a found Zeiss Forum User account (with non-empty user name and password)
      bool zfUserErr = false;
      // User problems are gathered separately and appended to errMsgSb only at the end, after any
      // path messages.
      string zfUserErrMsg = "";
      if (zfUser != null) {
        if (string.IsNullOrEmpty(zfUser.Username)) {
          zfUserErr = true;
          zfUserErrMsg += "The utilized Zeiss Forum User account specified in RALNEDOR is missing a set username (Admin->Integrations).";
        }
        if (string.IsNullOrEmpty(zfUser.Password)) {
          zfUserErr = true;
          if (!zfUserErrMsg.Equals(string.Empty)) zfUserErrMsg += Environment.NewLine;
          zfUserErrMsg += "The utilized Zeiss Forum User account specified in RALNEDOR is missing a set password (Admin->Integrations).";
        }
      }
      else {
        zfUserErr = true;
        if (!zfUserErrMsg.Equals(string.Empty)) zfUserErrMsg += Environment.NewLine;
        zfUserErrMsg += "A Zeiss FORUM User account has not been specified in RALNEDOR for this employee (Admin->Integrations).";
      }

      //get the API path (required for running the API/Viewer, or sending a patient to the ZF Server)
      //  get it from the IniSettings for current machine (since the API is needed on each client machine)...
      zfWrap.apiPath = IniSettings.GetIniValue<string>(IniSettings.Settings.Zeiss_Api_Path, null);

      //get the EMR path (required for sending a patient to the ZF Server)
      //  get it from the IniSettings for current machine...
      zfWrap.emrPath = IniSettings.GetIniValue<string>(IniSettings.Settings.Zeiss_Emr_Path, null);

      //validate API path
      if (string.IsNullOrEmpty(zfWrap.apiPath)) {
        zfWrap.err = true;
        zfWrap.errMsgSb.Append("Zeiss FORUM API Path is not set on this machine.").Append(Environment.NewLine);
      }

      //validate EMR path
      if (string.IsNullOrEmpty(zfWrap.emrPath)) {
        zfWrap.err = true;
        zfWrap.errMsgSb.Append("Zeiss FORUM server EMR path is not set on this machine.").Append(Environment.NewLine);
      }
      else {
        try {
          // Proves write access by creating and then deleting test.txt in the EMR folder. Any
          // exception is reported as a permissions problem.
          string testFile = Path.Combine(zfWrap.emrPath, "test.txt");
          using (FileStream fs = System.IO.File.Create(testFile)) {
            fs.Close();
          }
          System.IO.File.Delete(testFile);
        }
        catch (Exception) {
          zfWrap.err = true;
          zfWrap.errMsgSb.Append("It appears that the user account on this machine does not have permission to write files to the EMR folder on the machine running the Ziess FORUM server.");
          zfWrap.errMsgSb.Append("Please add file permissions (read/write) for the current Windows user to the machine running Zeiss FORUM server.").Append(Environment.NewLine);
        }
      }

      // All path and user errors are reported together in a single message.
      if (zfWrap.err || zfUserErr) {
        zfWrap.err = true;
        zfWrap.errMsgSb.Append(zfUserErrMsg);
        if (!zfWrap.async) syncDone(zfWrap);
        return;
      }


      // CheckSetup takes priority: once validation passes, the method ends without running
      // SendPatient or OpenPatient even if they are also listed.
      if (zfWrap.actionList.Contains(ZeissForumWrapper.ZeissForumAction.CheckSetup)) {
        //Nothing to run here...

        if (!zfWrap.async) syncDone(zfWrap);
        return;
      }
      else {
        // SendPatient runs before OpenPatient, and a failed send stops the open.
        if (zfWrap.actionList.Contains(ZeissForumWrapper.ZeissForumAction.SendPatient)) {
          sendPatient(admin, zfWrap);
          if (zfWrap.err)  {
            if (!zfWrap.async) syncDone(zfWrap);
            return;
          }
        }

        if (zfWrap.actionList.Contains(ZeissForumWrapper.ZeissForumAction.OpenPatient)) {
          openPatient(zfWrap);
          if (zfWrap.err) {
            if (!zfWrap.async) syncDone(zfWrap);
            return;
          }
        }
      }

      if (!zfWrap.async) syncDone(zfWrap);
    }

    private static void sendPatient(NORMETOAdmin admin, ZeissForumWrapper zfWrap) {
      try {
        //Steps:
        //  * create the worklist message
        //  * write the result file to ZF Worklist Folder

        string resultXml = "";
        // If createMessage reports failure, nothing is written and err stays as createMessage left
        // it.
        bool success = ZeissForumXML.createMessage(admin, zfWrap, out resultXml);
        if (!success) return;

        string worklistFolder = Path.GetFullPath(zfWrap.emrPath + "\\emr_worklist\\");
        // The name is the padded patient id followed by last and first name. For example, acctid
        // 42 with a 6-digit minimum gives 000042SmithJohn.xml.
        string fileName = Path.GetFullPath(worklistFolder + getPatientId(zfWrap.pat.acctid, zfWrap) + zfWrap.pat.patient_last_name + zfWrap.pat.patient_first_name + ".xml");
        // The resolved file must sit directly in the worklist folder. Names that resolve anywhere
        // else throw here, and the catch below reports that as a path error.
        if (!string.Equals(Path.GetDirectoryName(fileName), worklistFolder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), StringComparison.OrdinalIgnoreCase))
          throw new IOException("The worklist file name does not resolve to a file in the worklist folder.");
        // Any earlier file for the same patient is replaced.
        if (System.IO.File.Exists(fileName)) System.IO.File.Delete(fileName);
        using (StreamWriter outputFile = System.IO.File.CreateText(fileName)) {
          outputFile.WriteLine(resultXml);
        }
      }
      catch (Exception) {
        // Any failure in this method, including the folder check, is reported as an incorrect EMR
        // path.
        if (zfWrap.err) zfWrap.errMsgSb.Append(Environment.NewLine);
        zfWrap.err = true;
        zfWrap.errMsgSb.Append("--- Send Patient to FORUM ---").Append(Environment.NewLine);
        zfWrap.errMsgSb.Append("The path to the FORUM EMR folder is incorrect.");
      }
    }

    /// <summary>
    /// Launches launchFORUM.cmd from apiPath in a hidden window, passing quoted username, password
    /// and patient id. zfWrap.user must be set; sync guarantees this, and a direct caller without
    /// it is caught and reported as a wrong API path.
    /// </summary>
    public static void openPatient(ZeissForumWrapper zfWrap) {
      if (zfWrap == null) return;
      if (zfWrap.pat == null) return;

      try {
        Process p = new Process();
        ProcessStartInfo startInfo = new ProcessStartInfo();
        startInfo.WindowStyle  = ProcessWindowStyle.Hidden;
        startInfo.WorkingDirectory = zfWrap.apiPath;
        startInfo.FileName         = zfWrap.apiPath + "\\launchFORUM.cmd";
        startInfo.Arguments       += "-username \"" + zfWrap.user.Username + "\" -password \"" + zfWrap.user.Password + "\"";
        // Uses the same padded id as the worklist file name, so FORUM can match the opened patient
        // to the one that was sent.
        startInfo.Arguments       += " -patientId \"" + getPatientId(zfWrap.pat.acctid, zfWrap) + "\"";

        p.StartInfo = startInfo;
        p.Start();
      }
      catch (Exception) {
        if (zfWrap.err) zfWrap.errMsgSb.Append(Environment.NewLine);
        zfWrap.err = true;
        zfWrap.errMsgSb.Append("--- Open Patient in FORUM Viewer ---").Append(Environment.NewLine);
        zfWrap.errMsgSb.Append("The path to the FORUM API is incorrect.");
      }
    }

    /// <summary>
    /// Left-pads the account id with zeros up to the configured minimum, but only when padding is
    /// on and the minimum is at least 6. For example, 1234 with a minimum of 8 fills returnArray
    /// from the end to give 00001234.
    /// </summary>
    private static string getPatientId(int acctid, ZeissForumWrapper zfWrap) {
      if (zfWrap.settings == null)                                         return acctid.ToString();
      if (!zfWrap.settings.patIdHasMinimumNumberOfDigits)                  return acctid.ToString();
      if (zfWrap.settings.patIdMinimumNumberOfDigits < 6)                  return acctid.ToString();

      string acctidStr       = acctid.ToString();
      char[] allDigitChars   = acctidStr.ToCharArray();
      int[] intArray         = new int[allDigitChars.Length];
      for (int i = 0; i < intArray.Length; i++)   intArray[i] = (int)Char.GetNumericValue(allDigitChars[i]);

      // Ids already at or above the minimum length are returned unchanged.
      if (intArray.Length >= zfWrap.settings.patIdMinimumNumberOfDigits) return acctid.ToString();

      int[] returnArray       = new int[zfWrap.settings.patIdMinimumNumberOfDigits];
      int   returnApproach2Pos = intArray.Length - 1;
      for (int k = (returnArray.Length - 1); k >= 0; k--) {
        if (returnApproach2Pos >= 0)     returnArray[k] = intArray[returnApproach2Pos];
        else                             returnArray[k] = 0;
        returnApproach2Pos--;
      }

      StringBuilder idBuilder = new StringBuilder();
      for (int h = 0; h < returnArray.Length; h++) idBuilder.Append(returnArray[h].ToString());

      return idBuilder.ToString();
    }

    /// <summary>
    /// Reverses the padding by integer parsing, so "000042" gives 42. On failure acctid is set to
    /// 0, not null, and the method returns false.
    /// </summary>
    public static bool getAcctid(string patientId, out int? acctid) {
      acctid = 0;

      int acctidTemp = 0;
      if (int.TryParse(patientId, out acctidTemp)) {
        acctid = acctidTemp;
        return true;
      }
      else return false;
    }

    private void syncDone(ZeissForumWrapper zfWrap) {
      // On success every Button in controlList is made visible and enabled. Other controls and
      // objects are skipped, and a null or empty list does nothing.
      if (!zfWrap.err) {
        bool addControls = true;

        if (zfWrap.controlList == null) addControls = false;
        else if (zfWrap.controlList.Count < 1) addControls = false;

        if (addControls) {
          foreach (object o in zfWrap.controlList) {
            if (o is Control) {
              if (o is Button) {
                Button b = (Button)o;
                if (!zfWrap.err) {
                  b.Visible = true;
                  b.Enabled = true;
                }
              }
            }
          }
        }
      }
      else {
        // On error a message box appears only when some message was collected, so failures that
        // set err without text end silently.
        if (!zfWrap.errMsgSb.ToString().Equals(string.Empty)) MessageBox.Show(zfWrap.errMsgSb.ToString(), "Zeiss FORUM Error");
      }
    }
  }
}
