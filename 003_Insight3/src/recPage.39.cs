/*
 * Prints a patient's patient page to PDF and, when a record date is given, that date's record page
 * too, then hands both file paths to an MI7System submit task. The work is packaged as one task
 * action that runs in a fixed order: check the integration and patient, create the temp folder,
 * print the PDFs on a separate STA thread while the task thread waits on a handle, and only then
 * submit. Each stage that fails ends the action, and fatal errors are shown through the main page
 * control. Two small nested types hold a text with an optional date, and a control tag that
 * carries a Field.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Windows;
using System.Dynamic;
using Callaren;
using Microsoft.Win32;
using normeto.libs;
using ZenviBex;
using NORMETO.VSP;
using Google.Authenticator;
using normeto.opti.utilities;
using VelteRix;


namespace Insight3
{
    public partial class recPage : Callaren.mainPage_win, normeto.libs.I_AuditLog_Control, NORMETO_Interface.IRecPage
    {
        public partial class MedRecDataPointer
        {
            /// <summary>
            /// Keeps both values as given without checks, so str may be null and dateTime is
            /// optional.
            /// </summary>
            public MedRecDataPointer(string str, DateTime? dateTime)
            {
                this.str = str;
                this.dateTime = dateTime;
            }

            /// <summary>
            /// Returns an empty string instead of null, so code that concatenates or displays a
            /// pointer never gets null from it.
            /// </summary>
            public override string ToString()
            {
                if (str == null)
                    return string.Empty;

                return str;
            }
        }

        /// <summary>
        /// Pairs a Field with the control's previous Tag object; the base gets null as its first
        /// argument and the original tag as its second.
        /// </summary>
        public class RecPage_ControlTag : normeto.libs.NORMETOControl.ControlTag
        {
            public Field field;

            public RecPage_ControlTag(Field field, object origTagObj): base(null, origTagObj)
            {
                this.field = field;
            }
        }

        /// <summary>
        /// Only builds the submit action and passes it to updateProgressBarSingleTaskElement. When
        /// medRecDate is null, only the patient page is printed and the record page path reaches
        /// the submit task as null.
        /// </summary>
        private void makePatPagePDF_RecPagePDF_andSendToClinic(int acctid, DateTime? medRecDate, int docEmpid, int locid )
        {
            NORMETOTaskData.TaskAction mi7sys_SubmitPatientFiles = new NORMETOTaskData.TaskAction((data) =>
            {
                NORMETOErrorTracker errorTracker = null;

                MI7System.Task task = new MI7System.Task(false);

                // Success and errorTracker are read right after runTask returns, and
                // taskData.Mi7PatientId later names both PDF files.
                MI7System.Task.TaskData taskData = new MI7System.Task.TaskData(MI7System.Task.checkIntegrationAndPatient, MI7System.Task.taskCompleted, MI7System.Task.TaskType.CheckIntegrationAndPatient, acctid, false);
                task.runTask(taskData);

                // A failed check that isn't fatal ends the action with no message; only fatal
                // errors are shown, marshalled onto the UI thread.
                if (!taskData.Success)
                {
                    if (NORMETOErrorTracker.containsFatalError(taskData.errorTracker))
                    {
                        UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl,
                                new MethodInvoker(() =>
                                {
                                    CustomMessageBox.ShowBox("Error", taskData.errorTracker.ErrorMsg);
                                }));
                    }

                    return;
                }

                // errorTracker starts as null and is read only when createDirectory returns false.
                string base_tempPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, MI7System.temp_directory_name);
                if (!RennoZa.createDirectory(base_tempPath, true, 60000, ref errorTracker))
                {
                    if (NORMETOErrorTracker.containsFatalError(errorTracker))
                    {
                        UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl,
                                new MethodInvoker(() =>
                                {
                                    CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg);
                                }));
                    }

                    return;
                }

                // These are shared with the print thread, which writes the paths, ex and logSb;
                // this thread reads them only after the wait handle is set.
                string patPage_print_filePath = null;
                string recPage_print_filePath = null;
                Exception ex = null;

                StringBuilder logSb = null;

                // Starts unsignalled and is set only in the print thread's finally block, so the
                // wait below ends even when printing throws or returns early.
                ManualResetEvent waitHandle = new ManualResetEvent(false);
                var thrd = (new System.Threading.Thread(() =>
                {
                    try
                    {
                        string fileName = "gartelix_patPage_" + taskData.Mi7PatientId + ".pdf";
                        patPage_print_filePath = Path.Combine(base_tempPath, fileName);

                        // A failure here sets ex, logs, shows the message and returns before the
                        // record page is tried; the finally still releases the waiting thread.
                        try
                        {
                            patPage printer = new patPage(null, NORMETOAdmin.Admin, acctid);
                            printer.printAllToPDF(patPage_print_filePath, false);
                        }
                        catch (Exception exception)
                        {
                            ex = exception;

                            logSb = new StringBuilder();
                            logSb.Append("Failed to print current Patient Page to PDF to send to eClinicalWorks." + Environment.NewLine + NORMETO_System_Exception.printMessage(exception, false));

                            NORMETOLog.printToLog(logSb.ToString());

                            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl,
                                    new MethodInvoker(() =>
                                    {
                                        CustomMessageBox.ShowBox("Error",
                                                                 logSb.ToString());
                                    }));

                            return;
                        }

                        if (medRecDate != null)
                        {
                            // The yyyyMMdd date keeps record pages for different dates of one
                            // patient apart, while the patient page name depends only on the id,
                            // e.g. id 42 gives "gartelix_patPage_42.pdf" and is reused each send.
                            fileName = "gartelix_recPage_" + taskData.Mi7PatientId + "_" + medRecDate.Value.ToString("yyyyMMdd") + ".pdf";
                            recPage_print_filePath = Path.Combine(base_tempPath, fileName);

                            try
                            {
                                // A separate recPage instance is built for this account and date
                                // to print from. A failure here is logged but not shown at this
                                // point; it is shown after the wait, through ex.
                                recPage printer = new recPage(null, null, NORMETOAdmin.Admin, acctid, medRecDate, true, 1);
                                printer.printAllToPDF(recPage_print_filePath, true);
                            }
                            catch (Exception exception)
                            {
                                ex = exception;

                                logSb = new StringBuilder();
                                logSb.Append("Failed to print Records Page to PDF to send to eClinicalWorks." + Environment.NewLine + NORMETO_System_Exception.printMessage(exception, false));

                                NORMETOLog.printToLog(logSb.ToString());

                                return;
                            }
                        }
                    }
                    finally
                    {
                        NORMETOWaitHandle.Set(waitHandle);
                    }
                }));

                // The apartment state must be set before Start, and Windows Forms objects created
                // by the printers need a single-threaded apartment.
                thrd.SetApartmentState(ApartmentState.STA);
                thrd.Start();
                // Blocks the task thread until the print thread has finished or failed.
                NORMETOWaitHandle.WaitOne(waitHandle);

                // A set ex means one of the PDFs failed, so nothing is submitted, and logSb holds
                // the text of that failure.
                if (ex != null)
                {
                    UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl,
                            new MethodInvoker(() =>
                            {
                                CustomMessageBox.ShowBox("Error",
                                                         logSb.ToString());
                            }));

                    return;
                }

                // Passes both paths and the date; recPage_print_filePath and medRecDate are null
                // when no record date was given.
                MI7System.Task.TaskData taskData2 = new MI7System.Task.TaskData(MI7System.Task.submitPatientFiles, MI7System.Task.taskCompleted, MI7System.Task.TaskType.SubmitPatientFiles,
                                                             acctid, docEmpid, locid, patPage_print_filePath, recPage_print_filePath, medRecDate, false);

                new MI7System.Task(false).runTask(taskData2);

                // The fatal check comes before Success, so a failure that isn't fatal ends with
                // neither a message nor a log line.
                if (NORMETOErrorTracker.containsFatalError(taskData2.errorTracker))
                {
                    CustomMessageBox.ShowBox("Error", taskData2.errorTracker.ErrorMsg, true);
                    return;
                }
                else if (taskData2.Success)
                {
                    // On success the same text goes to a popup and to the log, where it is
                    // prefixed with the calling type and method.
                    StringBuilder unHaltableMsg = new StringBuilder("Successfully transmitted patient files to MI7 software to be imported into eClinicalWorks.");
                    PopupNotifier.Popup(null, "Success",
                        unHaltableMsg.ToString(), null, null, null, 5000, true);

                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + unHaltableMsg.ToString());
                }
            });

            // The {0} placeholder is filled in by updateProgressBarSingleTaskElement, not here.
            updateProgressBarSingleTaskElement("Submitting PDF files to {0}...", mi7sys_SubmitPatientFiles);
        }

        /// <summary>
        /// Runs the action as one background task, off the UI thread; the status line (msgFormat
        /// names the receiving system as {0}) goes to the log.
        /// </summary>
        private void updateProgressBarSingleTaskElement(string msgFormat, NORMETOTaskData.TaskAction action)
        {
            // {0} is always filled with the fixed name MI7, so a msgFormat using any higher
            // placeholder index makes string.Format throw.
            NORMETOLog.printToLog(string.Format(msgFormat, "MI7"));
            // A new NORMETOTask is created on each call, so every call runs its action as a
            // separate task.
            new NORMETOTask().runTask(new NORMETOTaskData(action, null, true, true));
        }
    }
}
