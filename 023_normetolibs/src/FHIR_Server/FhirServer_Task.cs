/*
 * Runs FHIR Server account and document tasks for providers and patients; each public static
 * method takes a TaskData, reports through its Success flag and records problems in an error
 * tracker. checkProvider and checkPatient look up the local fhir_server_user_local record for an
 * employee or a patient account and, when needed, launch createUser or updateUser as synchronous
 * sub-tasks; those call the remote user API and then write the local record. checkPatient can then
 * launch emailFhirServerAccess to mail the credentials, and it keeps the stored sent_email flag in
 * step with that mail. uploadCcdaForPatient picks a doctor, runs checkProvider and checkPatient
 * first, then builds, serializes and Base64-encodes a clinical summary and sends it through the
 * CCDA API. Most sub-tasks share the caller's error tracker, and the caller tests it for fatal
 * entries after each run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using normeto.opti.utilities;
using static VelteRix.NORMETOStackTrace;
using static normeto.opti.utilities.NORMETOErrorTracker;
using static normeto.opti.utilities.NORMETOLog;
using static normeto.opti.utilities.NORMETOString;
using static VelteRix.NORMETO_System_Exception;
using static normeto.opti.utilities.ThreadWrapper;

namespace normeto.libs.FHIR_Server
{
    /// <summary>
    /// Every public static method here has the TaskAction shape and is handed to a TaskData, which
    /// runTask then executes. A new FhirServer_Task instance is created for each sub-task run, and
    /// callers read the outcome from the sub-task's TaskData afterwards.
    /// </summary>
    public class FhirServer_Task : NORMETOTask
    {
        /// <summary>
        /// Labels the kind of work a TaskData is for. The delegate passed as taskAction decides
        /// which method runs; the TaskType is only stored and exposed through TaskProp. Values
        /// count up from CheckProvider = 0.
        /// </summary>
        public enum TaskType
        {
            CheckProvider = 0,
            CheckPatient,
            EmailFhirServerAccess,
            CreateUser,
            UpdateUser,
            UploadCcdaForPatient
        }

        /// <summary>
        /// One data class serves all six tasks, so each method reads only the fields it needs and
        /// leaves the others at their defaults (0, null, false). Results come back on the same
        /// object: Success, fhirServerUserLocal, patient and the userCredentials fields.
        /// </summary>
        public class TaskData : NORMETOTaskData
        {
            /// <summary>
            /// Set only by the constructors and read through TaskProp, so the task kind cannot
            /// change after construction.
            /// </summary>
            TaskType task;
            public TaskType TaskProp { get { return this.task; } }

            /// <summary>
            /// Set by checkPatient on the email sub-task: the locid of the newest medical record,
            /// else the patient row's locid, else 1.
            /// </summary>
            public int locid;
            /// <summary>
            /// Input to checkProvider. updateUser sub-tasks also receive it, copied from the
            /// existing local record.
            /// </summary>
            public int empid;
            public Patient patient;
            /// <summary>
            /// Patient account id; checkPatient and uploadCcdaForPatient require it, and
            /// emailFhirServerAccess logs it against the local record's acctid.
            /// </summary>
            public int acctid;
            /// <summary>
            /// Input to updateUser and emailFhirServerAccess. It is also the output of createUser,
            /// which fills it with the record it just inserted.
            /// </summary>
            public FhirServer_User_Local fhirServerUserLocal;
            /// <summary>
            /// Id stored in the new local record by createUser: the empid for providers or the
            /// acctid for patients. createUser fails when it is below 1.
            /// </summary>
            public int userId;
            /// <summary>
            /// Kind of local record (Provider or Patient). It is used for the lookup, for the new
            /// record, and, as an integer, inside the generated username.
            /// </summary>
            public FhirServer_User_Local.UserType fhirServerUserLocal_userType;

            public Invoice_View invoiceView;
            public Company comp;
            /// <summary>
            /// When true, an existing account is sent through updateUser with a new password. When
            /// false, checkProvider leaves an existing provider account alone, and checkPatient
            /// only updates one when its email triggers apply.
            /// </summary>
            public bool updatePassword;
            /// <summary>
            /// When true, checkPatient copies the username and password it sent onto
            /// userCredentials_username and userCredentials_password. Otherwise those fields stay
            /// null.
            /// </summary>
            public bool outputUserCredentials = false;
            public string userCredentials_username;
            public string userCredentials_password;
            /// <summary>
            /// Defaults to true. When false, email problems are recorded with a false flag and the
            /// email sub-task gets a tracker of its own, so a failed mail does not end checkPatient
            /// early.
            /// </summary>
            public bool emailFailureIsError = true;

            public string username;
            /// <summary>
            /// On checkProvider and checkPatient, a non-empty value replaces the generated
            /// password. On sub-tasks it is the exact password sent to the server or written into
            /// the email.
            /// </summary>
            public string password;
            public string firstName;
            public string lastName;
            public string fullName;
            public string emailAddress;
            public bool active;
            /// <summary>
            /// Sent to the user API as "provider" or "patient". The CCDA upload sends its own "api"
            /// value instead.
            /// </summary>
            public string userType;
            public DateTime dateOfBirth;
            public string sex;
            public long organizationId;  //A numeric ID that uniquely identifies each client
            /// <summary>
            /// The NPI for providers; for patients, the acctid as text.
            /// </summary>
            public string userIdFromEhr;

            /// <summary>
            /// Used without a control list or parent thread wrapper, so the progress-control search
            /// in each method finds nothing. A null tracker is replaced by a new one.
            /// uploadCcdaForPatient uses this form and passes its own tracker, so the sub-task's
            /// errors land in it.
            /// </summary>
            public TaskData(TaskAction taskAction, TaskType task, bool async, NORMETOErrorTracker errorTracker = null)
                : base(taskAction, null, null, false, true, false, null)
            {
                this.async = async;
                this.task = task;
                if (errorTracker == null)
                    errorTracker = new NORMETOErrorTracker();
                this.errorTracker = errorTracker;
            }
            /// <summary>
            /// Same as the first constructor, plus a completion callback passed to the base class.
            /// </summary>
            public TaskData(TaskAction taskAction, TaskType task, TaskCompleted taskCompleted, bool async, NORMETOErrorTracker errorTracker = null)
                : base(taskAction, taskCompleted, null, false, true, false, null)
            {
                this.async = async;
                this.task = task;
                if (errorTracker == null)
                    errorTracker = new NORMETOErrorTracker();
                this.errorTracker = errorTracker;
            }
            /// <summary>
            /// Because errorTracker is passed by ref, a null caller variable receives the newly
            /// created tracker. Caller and sub-task then hold the same object, so
            /// containsFatalError on the caller's field sees the sub-task's entries. Note the
            /// argument order: async comes before task here.
            /// </summary>
            public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, bool async, TaskType task,
                List<object> ctrlList, ThreadWrapper parentThreadWrap, ref NORMETOErrorTracker errorTracker)
                : base(taskAction, taskCompleted, parentThreadWrap, false, true, false, ctrlList)
            {
                this.async = async;
                this.task = task;
                if (errorTracker == null)
                    errorTracker = new NORMETOErrorTracker();
                this.errorTracker = errorTracker;
            }
            /// <summary>
            /// Prefills the local user record, invoice view and company. The tracker is not passed
            /// by ref, so a null argument gives the sub-task a tracker the caller never sees;
            /// checkPatient relies on this to keep email failures apart.
            /// </summary>
            public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, bool async,
                TaskType task, FhirServer_User_Local fhirServerUserLocal, Invoice_View invoiceView, Company comp,
                List<object> ctrlList, ThreadWrapper parentThreadWrap, NORMETOErrorTracker errorTracker = null)
                : base(taskAction, taskCompleted, parentThreadWrap, false, true, false, ctrlList)
            {
                this.async = async;
                this.task = task;
                this.fhirServerUserLocal = fhirServerUserLocal;
                this.invoiceView = invoiceView;
                this.comp = comp;
                if (errorTracker == null)
                    errorTracker = new NORMETOErrorTracker();
                this.errorTracker = errorTracker;
            }
        }

        /// <summary>
        /// Makes sure employee d.empid has a FHIR Server provider account. With no local record it
        /// creates one; with a record and d.updatePassword set, it clears sent_email and resets the
        /// password. With a record and no reset it only sets Success. Requires empid and
        /// organizationId above zero.
        /// </summary>
        public static void checkProvider(NORMETOTaskData data)
        {
            StringBuilder sb = null;

            // A null or foreign data object throws a bare Exception instead of adding a tracker
            // entry.
            if (data == null || !(data is TaskData))
                throw new Exception();

            TaskData d = (TaskData)data;
            string identifier = getTypeAndMethodStr(true) + "starting";
            NORMETOLog.printToLog(identifier);
            // Cancellation is tested before and after progress setup. A cancelled run returns with
            // no error entry and Success still false, so callers detect it only through Success.
            if (ThreadWrapper.cancelled(d.threadWrap)) return;

            LoadingProgressCtrl loadingProgressCtrl = null;
            // Uses the first LoadingProgressCtrl in ctrlList and ignores other items. With none,
            // the ProgressTracker is built with a null control and the init call is skipped.
            if (ValneVo.NotNullOrEmpty(d.ctrlList))
            {
                foreach (object item in d.ctrlList)
                {
                    if (!(item is LoadingProgressCtrl))
                    {
                        continue;
                    }

                    loadingProgressCtrl = (LoadingProgressCtrl)item;
                    break;
                }
            }

            ProgressTracker progressTracker = new ProgressTracker(loadingProgressCtrl, 0);
            if (loadingProgressCtrl != null)
            {
                loadingProgressCtrl.initFromProgressTracker(progressTracker, d.threadWrap);
            }
            progressTracker.addLog(identifier);

            if (ThreadWrapper.cancelled(d.threadWrap))
                return;

            // Both problems go into one fatal message. For example, empid 0 and organizationId 0
            // give "empid is invalid, Organization ID is invalid".
            if (d.empid < 1 || d.organizationId < 1)
            {
                sb = new StringBuilder(getTypeAndMethodStr(true) + "Error: ");
                StringBuilder subsb = new StringBuilder();
                if (d.empid < 1)
                    subsb.Append("empid is invalid");
                if (d.organizationId < 1)
                {
                    if (subsb.Length > 0)
                        subsb.Append(", ");
                    subsb.Append("Organization ID is invalid");
                }
                sb.Append(subsb.ToString());
                identifier = sb.ToString();
                addStr(ref d.errorTracker, identifier, true);
                NORMETOLog.printToLog(identifier);
                return;
            }

            // Selects local records of Provider type for this empid and takes the item at index 0.
            // The null test below treats "no item" as "no account yet".
            FhirServer_User_Local.ListContainer fhirServerUserLocalListContainer = new FhirServer_User_Local.ListContainer();
            fhirServerUserLocalListContainer.select(FhirServer_User_Local.UserType.Provider, d.empid, d.threadWrap);
            FhirServer_User_Local fhirServerUserLocal = NORMETOObjectListContainer_Base<FhirServer_User_Local>.getItemAtIndex(fhirServerUserLocalListContainer, 0);

            // Only the empid and xml columns are selected. The first and last name, email, NPI and
            // getProName result used below all come from this loaded object.
            Employee emp = new Employee();
            emp.empid = d.empid;
            SqlColumnCollection employee_SqlColumns = new SqlColumnCollection();
            employee_SqlColumns.disableAutoColumn = true;
            employee_SqlColumns.setColumn(new SqlColumn("empid", SqlColumn.DataType.Int32));
            employee_SqlColumns.setColumn(new SqlColumn("xml", SqlColumn.DataType.String));
            SqlQueryConditionCollection employee_SqlConditions = new SqlQueryConditionCollection();
            employee_SqlConditions.disableAutoColumn = true;
            employee_SqlConditions.setColumn(new SqlQueryCondition(
                new SqlColumnValue(new SqlColumn("empid", SqlColumn.DataType.Int32), d.empid)));
            // A failed load is fatal and returns before any remote call.
            if (!emp.sqlSelect<Patient>(employee_SqlColumns, employee_SqlConditions))
            {
                identifier = getTypeAndMethodStr(true) + "Error: Failed to retrieve employee (empid: " + d.empid + ").";
                addStr(ref d.errorTracker, identifier, true);
                NORMETOLog.printToLog(identifier);
                return;
            }

            FhirServer_User_Local newFhirServerUserLocal = null;
            if (fhirServerUserLocal == null)
            {
                #region create user

                FhirServer_Task fhirServerTask = new FhirServer_Task();
                // Built with the ref constructor, so createUser writes into d.errorTracker. It
                // runs with async false, and its result is read from subd right after runTask.
                TaskData subd = new TaskData(createUser, null, false, TaskType.CreateUser, d.ctrlList, d.threadWrap, ref d.errorTracker);
                subd.userId = d.empid;
                subd.fhirServerUserLocal_userType = FhirServer_User_Local.UserType.Provider;
                // Username = first initial (capped at 1 character) + last name (capped at 40) +
                // the user type's integer value + empid, each passed through getAlphaNumericStr.
                // Type and id digits run together: a type value of 1 and empid 42 end the name
                // with "142".
                StringBuilder sb_username = new StringBuilder();
                NORMETOStringBuilder.Append(ref sb_username, getAlphaNumericStr(substring(emp.first, 0, 1), false, true, 1));
                NORMETOStringBuilder.Append(ref sb_username, getAlphaNumericStr(emp.last, false, true, 40));
                NORMETOStringBuilder.Append(ref sb_username, Convert.ToInt32(subd.fhirServerUserLocal_userType).ToString());
                NORMETOStringBuilder.Append(ref sb_username, emp.empid.ToString());
                subd.username = sb_username.ToString();
                // Uses the caller's password when given, otherwise 20 random characters drawn from
                // upper- and lower-case letters and digits.
                subd.password = (!string.IsNullOrEmpty(d.password) ? d.password : MlkPwgen.PasswordGenerator.Generate(20, "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789"));
                subd.firstName = getAlphaNumericStr(emp.first, false, false, 40);
                subd.lastName = getAlphaNumericStr(emp.last, false, false, 40);
                subd.fullName = getAlphaNumericStr(emp.getProName(), false, false, 150);
                // An invalid or missing employee email is sent as an empty string, and createUser
                // stores that same value in the local record.
                subd.emailAddress = (NORMETOEmail.testEmailAddressIsValid(emp.email) ? emp.email : string.Empty);
                subd.active = true;
                subd.userType = "provider";
                // Every provider is sent this fixed birth date and sex "M".
                subd.dateOfBirth = new DateTime(1900, 1, 1, 0, 0, 0, 0);
                subd.sex = "M";
                subd.organizationId = d.organizationId;
                // The provider's NPI is the EHR-side user id.
                subd.userIdFromEhr = emp.npi;
                fhirServerTask.runTask(subd);
                // Both checks are needed. A cancelled sub-task returns without an entry, and a
                // failure with an entry leaves Success false too.
                if (containsFatalError(d.errorTracker) || !subd.Success)
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("Error: Failed to add employee's (empid: " + d.empid + ") credentials for FHIR Server access.");
                    addStr(ref d.errorTracker, sb.ToString(), true);
                    NORMETOLog.printToLog(sb.ToString());
                    return;
                }
                // Keeps the record that createUser inserted, which createUser also stored on subd.
                newFhirServerUserLocal = subd.fhirServerUserLocal;

                #endregion
            }
            else if (d.updatePassword)
            {
                #region update user

                // Update path. sent_email is set to false and saved before the password changes,
                // so the stored flag never claims the new password was mailed.
                newFhirServerUserLocal = fhirServerUserLocal;
                newFhirServerUserLocal.sent_email = false;
                SqlColumn fhirServerUserLocal_sent_email_SqlColumn = null;
                SqlQueryConditionCollection fhirServerUserLocal_SqlConditions = new SqlQueryConditionCollection();
                fhirServerUserLocal_sent_email_SqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("sent_email"),
                    FhirServer_User_Local.SqlColumnListStatic, SqlColumn.CompareName());
                fhirServerUserLocal_SqlConditions.setColumn(new SqlQueryCondition(
                    new SqlColumnValue(fhirServerUserLocal_sent_email_SqlColumn, newFhirServerUserLocal.sent_email)));
                // Passes the sent_email column with its new value to sqlUpdate. A failure stops
                // before the server password is touched.
                if (!newFhirServerUserLocal.sqlUpdate<FhirServer_User_Local>(fhirServerUserLocal_SqlConditions, null))
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("Error: Failed to update FhirServer_User_Local->sent_email before resetting password (empid: " + d.empid + ").");
                    addStr(ref d.errorTracker, sb.ToString(), true);
                    NORMETOLog.printToLog(sb.ToString());
                    return;
                }

                FhirServer_Task fhirServerTask = new FhirServer_Task();
                TaskData subd = new TaskData(updateUser, null, false, TaskType.UpdateUser, d.ctrlList, d.threadWrap, ref d.errorTracker);
                // empid and acctid come from the existing local record, not from d.
                subd.empid = fhirServerUserLocal.empid;
                subd.acctid = fhirServerUserLocal.acctid;
                subd.fhirServerUserLocal_userType = FhirServer_User_Local.UserType.Provider;
                // Keeps the stored username so the existing server account is the one changed.
                subd.username = fhirServerUserLocal.username;
                subd.password = (!string.IsNullOrEmpty(d.password) ? d.password : MlkPwgen.PasswordGenerator.Generate(20, "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789"));
                subd.firstName = getAlphaNumericStr(emp.first, false, false, 40);
                subd.lastName = getAlphaNumericStr(emp.last, false, false, 40);
                subd.fullName = getAlphaNumericStr(emp.getProName(), false, false, 150);
                subd.emailAddress = (NORMETOEmail.testEmailAddressIsValid(emp.email) ? emp.email : string.Empty);
                subd.active = true;
                subd.userType = "provider";
                subd.dateOfBirth = new DateTime(1900, 1, 1, 0, 0, 0, 0);
                subd.sex = "M";
                subd.organizationId = d.organizationId;
                subd.userIdFromEhr = emp.npi;
                newFhirServerUserLocal = fhirServerUserLocal;
                // updateUser requires this record to be non-null and writes the new email and time
                // back into it.
                subd.fhirServerUserLocal = fhirServerUserLocal;
                fhirServerTask.runTask(subd);
                if (containsFatalError(d.errorTracker) || !subd.Success)
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("Error: Failed to add employee's (empid: " + d.empid + ") credentials for FHIR Server access.");
                    addStr(ref d.errorTracker, sb.ToString(), true);
                    NORMETOLog.printToLog(sb.ToString());
                    return;
                }

                #endregion
            }
            // Also reached when a record exists and updatePassword is false; in that case nothing
            // was sent or stored.
            d.Success = true;
        }

        /// <summary>
        /// Makes sure patient d.acctid has a FHIR Server patient account and, when an account is
        /// new or changed, emails its credentials. The loaded patient is left on d.patient for the
        /// caller. Requires acctid and organizationId above zero. The email step can count as fatal
        /// or not, depending on d.emailFailureIsError.
        /// </summary>
        public static void checkPatient(NORMETOTaskData data)
        {
            StringBuilder sb = null;

            if (data == null || !(data is TaskData))
                throw new Exception();

            TaskData d = (TaskData)data;
            // Unlike the other methods, this one replaces a null tracker itself, since it can be
            // run through a constructor that does not.
            if (d.errorTracker == null)
                d.errorTracker = new NORMETOErrorTracker();
            string identifier = getTypeAndMethodStr(true) + "starting";
            NORMETOLog.printToLog(identifier);
            if (ThreadWrapper.cancelled(d.threadWrap)) return;

            LoadingProgressCtrl loadingProgressCtrl = null;
            if (ValneVo.NotNullOrEmpty(d.ctrlList))
            {
                foreach (object item in d.ctrlList)
                {
                    if (!(item is LoadingProgressCtrl))
                    {
                        continue;
                    }

                    loadingProgressCtrl = (LoadingProgressCtrl)item;
                    break;
                }
            }

            ProgressTracker progressTracker = new ProgressTracker(loadingProgressCtrl, 0);
            if (loadingProgressCtrl != null)
            {
                loadingProgressCtrl.initFromProgressTracker(progressTracker, d.threadWrap);
            }
            progressTracker.addLog(identifier);

            if (ThreadWrapper.cancelled(d.threadWrap))
                return;

            // Same combined validation message as checkProvider, with acctid in place of empid.
            if (d.acctid < 1 || d.organizationId < 1)
            {
                sb = new StringBuilder(getTypeAndMethodStr(true) + "Error: ");
                StringBuilder subsb = new StringBuilder();
                if (d.acctid < 1)
                    subsb.Append("acctid is invalid");
                if (d.organizationId < 1)
                {
                    if (subsb.Length > 0)
                        subsb.Append(", ");
                    subsb.Append("Organization ID is invalid");
                }
                sb.Append(subsb.ToString());
                identifier = sb.ToString();
                addStr(ref d.errorTracker, identifier, true);
                NORMETOLog.printToLog(identifier);
                return;
            }

            FhirServer_User_Local.ListContainer fhirServerUserLocalListContainer = new FhirServer_User_Local.ListContainer();
            // Looks up Patient-type local records for this acctid; index 0, or null, decides
            // between create and update.
            fhirServerUserLocalListContainer.select(FhirServer_User_Local.UserType.Patient, d.acctid, d.threadWrap);
            FhirServer_User_Local fhirServerUserLocal = NORMETOObjectListContainer_Base<FhirServer_User_Local>.getItemAtIndex(fhirServerUserLocalListContainer, 0);

            // Loads only the listed columns for this acctid. The names and birthday here feed both
            // the create and the update requests.
            Patient pat = new Patient();
            pat.acctid = d.acctid;
            SqlColumnCollection patient_SqlColumns = new SqlColumnCollection();
            patient_SqlColumns.disableAutoColumn = true;
            patient_SqlColumns.setColumn(new SqlColumn("patient_last_name", SqlColumn.DataType.String));
            patient_SqlColumns.setColumn(new SqlColumn("patient_first_name", SqlColumn.DataType.String));
            patient_SqlColumns.setColumn(new SqlColumn("birthday", SqlColumn.DataType.Date));
            patient_SqlColumns.setColumn(new SqlColumn("xml", SqlColumn.DataType.String));
            SqlQueryConditionCollection patient_SqlConditions = new SqlQueryConditionCollection();
            patient_SqlConditions.disableAutoColumn = true;
            patient_SqlConditions.setColumn(new SqlQueryCondition(
                new SqlColumnValue(new SqlColumn("acctid", SqlColumn.DataType.Int32), d.acctid)));
            if (!pat.sqlSelect<Patient>(patient_SqlColumns, patient_SqlConditions))
            {
                identifier = getTypeAndMethodStr(true) + "Error: Failed to retrieve patient (acctid: " + d.acctid + ").";
                addStr(ref d.errorTracker, identifier, true);
                NORMETOLog.printToLog(identifier);
                return;
            }

            // Saved before any account work, so uploadCcdaForPatient can reuse the patient without
            // a second query, even if a later step fails.
            d.patient = pat;

            //send user account info and API info to the patient email address on file
            string eml_password = null;
            bool sendEmail = false;
            // A blank or invalid address is recorded with the emailFailureIsError flag and does
            // not stop the method. The account is still created or updated, with an empty email.
            string eml = pat.getEmailAddress();
            if (string.IsNullOrEmpty(eml))
                addStr(ref d.errorTracker, "Patient's email address is blank.", d.emailFailureIsError);
            else if (!NORMETOEmail.testEmailAddressIsValid(eml))
                addStr(ref d.errorTracker, "Patient's email address is invalid.", d.emailFailureIsError);

            if (fhirServerUserLocal == null)
            {
                // A brand-new account always asks for the credentials email. eml_password keeps
                // the password so it can be mailed.
                sendEmail = true;
                FhirServer_Task fhirServerTask = new FhirServer_Task();
                TaskData subd = new TaskData(createUser, null, false, TaskType.CreateUser, d.ctrlList, d.threadWrap, ref d.errorTracker);
                subd.userId = d.acctid;
                subd.fhirServerUserLocal_userType = FhirServer_User_Local.UserType.Patient;
                StringBuilder sb_username = new StringBuilder();
                NORMETOStringBuilder.Append(ref sb_username, getAlphaNumericStr(substring(pat.patient_first_name, 0, 1), false, true, 1));
                NORMETOStringBuilder.Append(ref sb_username, getAlphaNumericStr(pat.patient_last_name, false, true, 40));
                NORMETOStringBuilder.Append(ref sb_username, Convert.ToInt32(subd.fhirServerUserLocal_userType).ToString());
                NORMETOStringBuilder.Append(ref sb_username, pat.acctid.ToString());
                subd.username = sb_username.ToString();
                // A chained assignment: the same caller-supplied or generated password goes to the
                // server and into the email.
                subd.password = eml_password = (!string.IsNullOrEmpty(d.password) ? d.password : MlkPwgen.PasswordGenerator.Generate(20, "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789"));
                subd.firstName = getAlphaNumericStr(pat.patient_first_name, false, false, 40);
                subd.lastName = getAlphaNumericStr(pat.patient_last_name, false, false, 40);
                AuditLog_RecordAction.AddWrapper auditRecord_AddWrapper = null;
                // Full name comes from getName, capped at 150 characters.
                subd.fullName = getAlphaNumericStr(pat.getName(out auditRecord_AddWrapper), false, false, 150);
                // Only a valid address reaches the server and the local record; otherwise an empty
                // string is stored, which later blocks the email step.
                subd.emailAddress = (NORMETOEmail.testEmailAddressIsValid(eml) ? eml : string.Empty);
                subd.active = true;
                subd.userType = "patient";
                // A patient with no birthday is sent DateTime.MinValue.
                subd.dateOfBirth = pat.birthday.HasValue ? pat.birthday.Value : DateTime.MinValue;
                // Only 'M', 'F' and 'U' pass through unchanged; any other value, such as 'X', is
                // sent as "U".
                subd.sex = (pat.patient_sex.Equals('M') || pat.patient_sex.Equals('F') || pat.patient_sex.Equals('U') ? pat.patient_sex.ToString() : "U");
                subd.organizationId = d.organizationId;
                // The acctid as text is the EHR-side user id for patients.
                subd.userIdFromEhr = pat.acctid.ToString();
                fhirServerTask.runTask(subd);
                if (containsFatalError(d.errorTracker) || !subd.Success)
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("Error: Failed to add patient's (acctid: " + d.acctid + ") credentials for FHIR Server access.");
                    addStr(ref d.errorTracker, sb.ToString(), true);
                    NORMETOLog.printToLog(sb.ToString());
                    return;
                }
                // Credentials are copied out only on request; otherwise the userCredentials fields
                // keep whatever the caller set.
                if (d.outputUserCredentials)
                {
                    d.userCredentials_username = subd.username;
                    d.userCredentials_password = subd.password;
                }
                // Switches to the new record, so the email step below sees its stored email and
                // username.
                fhirServerUserLocal = subd.fhirServerUserLocal;
            }
            else if (
                d.updatePassword ||
                (NORMETOEmail.testEmailAddressIsValid(fhirServerUserLocal.email) && !fhirServerUserLocal.sent_email) ||
                (NORMETOEmail.testEmailAddressIsValid(eml) && !string.Equals(eml, fhirServerUserLocal.email)))
            {
                // The update runs in three cases: a reset was requested; the stored email is valid
                // but was never mailed; or the current email is valid and differs from the stored
                // one. In each case the new credentials are mailed afterwards.
                sendEmail = true;
                // Clearing and saving sent_email first means that if the reset or the email fails,
                // the "valid stored email, not yet sent" condition above fires again on the next
                // run.
                fhirServerUserLocal.sent_email = false;
                SqlColumn fhirServerUserLocal_sent_email_SqlColumn = null;
                SqlQueryConditionCollection fhirServerUserLocal_SqlConditions = new SqlQueryConditionCollection();
                fhirServerUserLocal_SqlConditions.disableAutoColumn = true;
                fhirServerUserLocal_sent_email_SqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("sent_email"),
                    FhirServer_User_Local.SqlColumnListStatic, SqlColumn.CompareName());
                fhirServerUserLocal_SqlConditions.setColumn(new SqlQueryCondition(
                    new SqlColumnValue(fhirServerUserLocal_sent_email_SqlColumn, fhirServerUserLocal.sent_email)));
                if (!fhirServerUserLocal.sqlUpdate<FhirServer_User_Local>(fhirServerUserLocal_SqlConditions, null))
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("Error: Failed to update FhirServer_User_Local->sent_email before resetting password (acctid: " + d.acctid + ").");
                    addStr(ref d.errorTracker, sb.ToString(), true);
                    NORMETOLog.printToLog(sb.ToString());
                    return;
                }

                // Shares d.errorTracker through the ref constructor, like the create path.
                FhirServer_Task fhirServerTask = new FhirServer_Task();
                TaskData subd = new TaskData(updateUser, null, false, TaskType.UpdateUser, d.ctrlList, d.threadWrap, ref d.errorTracker);
                subd.empid = fhirServerUserLocal.empid;
                subd.acctid = fhirServerUserLocal.acctid;
                subd.fhirServerUserLocal_userType = FhirServer_User_Local.UserType.Patient;
                subd.username = fhirServerUserLocal.username;
                // A new password is generated on every update unless the caller supplied one, and
                // eml_password keeps it for the mail.
                subd.password = eml_password = (!string.IsNullOrEmpty(d.password) ? d.password : MlkPwgen.PasswordGenerator.Generate(20, "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789"));
                subd.firstName = getAlphaNumericStr(pat.patient_first_name, false, false, 40);
                subd.lastName = getAlphaNumericStr(pat.patient_last_name, false, false, 40);
                AuditLog_RecordAction.AddWrapper auditRecord_AddWrapper = null;
                subd.fullName = getAlphaNumericStr(pat.getName(out auditRecord_AddWrapper), false, false, 150);
                subd.emailAddress = (NORMETOEmail.testEmailAddressIsValid(eml) ? eml : string.Empty);
                subd.active = true;
                subd.userType = "patient";
                subd.dateOfBirth = pat.birthday.HasValue ? pat.birthday.Value : DateTime.MinValue;
                subd.sex = (pat.patient_sex.Equals('M') || pat.patient_sex.Equals('F') || pat.patient_sex.Equals('U') ? pat.patient_sex.ToString() : "U");
                subd.organizationId = d.organizationId;
                subd.userIdFromEhr = pat.acctid.ToString();
                // updateUser writes the new email and time into this same object, so the email
                // step below uses the updated address.
                subd.fhirServerUserLocal = fhirServerUserLocal;
                fhirServerTask.runTask(subd);
                if (containsFatalError(d.errorTracker) || !subd.Success)
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("Error: Failed to add patient's (acctid: " + d.acctid + ") credentials for FHIR Server access.");
                    addStr(ref d.errorTracker, sb.ToString(), true);
                    NORMETOLog.printToLog(sb.ToString());
                    return;
                }
                if (d.outputUserCredentials)
                {
                    d.userCredentials_username = subd.username;
                    d.userCredentials_password = subd.password;
                }
            }

            // Mails only when a record exists, its stored email is valid, and one of the branches
            // above set sendEmail. An existing record that needed no update is never mailed.
            if (fhirServerUserLocal != null &&
                NORMETOEmail.testEmailAddressIsValid(fhirServerUserLocal.email) &&
                sendEmail)
            {
                #region email user account info and API info

                // Works out a locid for the email sub-task.
                SqlColumn medical_record_SqlColumn = null;
                int locid = -1;
                MedComp.ListContainer medCompListContainer = new MedComp.ListContainer(true);
                SqlColumnCollection medical_record_sqlCollection = new SqlColumnCollection();
                medical_record_SqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("locid"),
                    MedComp.SqlColumnListStatic, SqlColumn.CompareName());
                medical_record_sqlCollection.setColumn(medical_record_SqlColumn);

                // Asks for this acctid's medical records ordered by medical_record_date
                // descending, with a final argument of 1, and uses the first row's locid when the
                // select succeeds.
                if (medCompListContainer.select(
                        d.acctid, null, null, null,
                        false,
                        d.threadWrap,
                        medical_record_sqlCollection,
                        "medical_record_date", "desc", true,
                        1
                        ))
                {
                    locid = medCompListContainer.list[0].locid;
                }

                // Falls back to the locid on the patient row when no medical record gave a
                // positive one.
                if (!(locid > 0))
                {
                    Patient.ListContainer patientListContainer = new Patient.ListContainer(true);
                    SqlColumnCollection patient_sqlCollection = new SqlColumnCollection();
                    medical_record_SqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("locid"),
                        Patient.SqlColumnListStatic, SqlColumn.CompareName());
                    patient_sqlCollection.setColumn(medical_record_SqlColumn);

                    if (patientListContainer.select(
                            patient_sqlCollection,
                            d.acctid, null,
                            false,
                            null
                            ))
                    {
                        locid = patientListContainer.list[0].locid;
                    }
                }

                // Uses 1 when neither source gave a positive locid.
                if (!(locid > 0))
                    locid = 1;

                FhirServer_Task fhirServerTask = new FhirServer_Task();
                // With emailFailureIsError true, the sub-task shares d.errorTracker. With false,
                // it gets null and so a tracker of its own, which keeps email errors out of the
                // caller's tracker.
                TaskData subd = new TaskData(emailFhirServerAccess, null, false, TaskType.EmailFhirServerAccess, fhirServerUserLocal, d.invoiceView, d.comp, d.ctrlList, d.threadWrap,
                    d.emailFailureIsError ? d.errorTracker : null);
                subd.password = eml_password;
                subd.locid = locid;
                // Replaces the d.comp passed to the constructor with the company from AppDataCont;
                // the email subject and body use that company's name.
                subd.comp = NORMETOAdmin.Admin.AppDataCont.getCompany(false, false);
                fhirServerTask.runTask(subd);
                // Only the sub-task's tracker is checked. When emailFailureIsError is false, the
                // method skips the return and falls through to Success true, with sent_email left
                // false for a later retry.
                if (containsFatalError(subd.errorTracker))
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("Error: Failed to send email with FHIR Server access credentials for patient (acctid: " + d.acctid + ").");
                    addStr(ref subd.errorTracker, sb.ToString(), d.emailFailureIsError);
                    NORMETOLog.printToLog(sb.ToString());
                    if (d.emailFailureIsError)
                        return;
                }
                else
                {
                    // After a successful mail, sent_email is saved as true, so the "not yet sent"
                    // trigger no longer fires for this record.
                    fhirServerUserLocal.sent_email = true;
                    SqlColumn fhirServerUserLocal_sent_email_SqlColumn = null;
                    SqlQueryConditionCollection fhirServerUserLocal_SqlConditions = new SqlQueryConditionCollection();
                    fhirServerUserLocal_sent_email_SqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("sent_email"),
                        FhirServer_User_Local.SqlColumnListStatic, SqlColumn.CompareName());
                    fhirServerUserLocal_SqlConditions.setColumn(new SqlQueryCondition(
                        new SqlColumnValue(fhirServerUserLocal_sent_email_SqlColumn, fhirServerUserLocal.sent_email)));
                    fhirServerUserLocal_SqlConditions.disableAutoColumn = true;
                    if (!fhirServerUserLocal.sqlUpdate<FhirServer_User_Local>(fhirServerUserLocal_SqlConditions, null))
                    {
                        sb = new StringBuilder();
                        sb.Append(getTypeAndMethodStr(true)).Append("Error: Failed to update FhirServer_User_Local->sent_email after sending email with FHIR Server access for patient (acctid: " + d.acctid + ").");
                        addStr(ref d.errorTracker, sb.ToString(), true);
                        NORMETOLog.printToLog(sb.ToString());
                        return;
                    }
                }

                #endregion
            }
            // Success holds unless a fatal step returned early. Email problems count only when
            // emailFailureIsError is true.
            d.Success = true;
        }

        /// <summary>
        /// Emails the username and password of d.fhirServerUserLocal, with API documentation links,
        /// to that record's stored address, then writes a user-log entry. Requires the record, a
        /// valid email on it, a company and a non-empty password.
        /// </summary>
        public static void emailFhirServerAccess(NORMETOTaskData data)
        {
            StringBuilder sb = null;

            if (data == null || !(data is TaskData))
                throw new Exception();

            TaskData d = (TaskData)data;
            string identifier = getTypeAndMethodStr(true) + "starting";
            NORMETOLog.printToLog(identifier);
            if (ThreadWrapper.cancelled(d.threadWrap)) return;

            LoadingProgressCtrl loadingProgressCtrl = null;
            if (ValneVo.NotNullOrEmpty(d.ctrlList))
            {
                foreach (object item in d.ctrlList)
                {
                    if (!(item is LoadingProgressCtrl))
                    {
                        continue;
                    }

                    loadingProgressCtrl = (LoadingProgressCtrl)item;
                    break;
                }
            }

            ProgressTracker progressTracker = new ProgressTracker(loadingProgressCtrl, 0);
            if (loadingProgressCtrl != null)
            {
                loadingProgressCtrl.initFromProgressTracker(progressTracker, d.threadWrap);
            }
            progressTracker.addLog(identifier);

            if (ThreadWrapper.cancelled(d.threadWrap))
                return;

            // Every failed check is logged as a non-fatal entry, so all problems are listed. One
            // fatal summary entry then ends the method.
            bool failedInputValidation = false;
            if (d.fhirServerUserLocal == null)
            {
                sb = new StringBuilder();
                sb.Append(getTypeAndMethodStr(true)).Append("Parameter Error: FhirServerUserLocal is null");
                addStr(ref d.errorTracker, sb.ToString(), false);
                NORMETOLog.printToLog(sb.ToString());
                failedInputValidation = true;
            }
            else
            {
                // A null or empty address is reported on its own, before the validity test.
                if (string.IsNullOrEmpty(d.fhirServerUserLocal.email))
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("Parameter Error: FhirServerUserLocal.email is null or empty");
                    addStr(ref d.errorTracker, sb.ToString(), false);
                    NORMETOLog.printToLog(sb.ToString());
                    failedInputValidation = true;
                }
                else if (NORMETOEmail.testEmailAddressIsValid(d.fhirServerUserLocal.email) == false)
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("Parameter Error: FhirServerUserLocal.email is an invalid: ").Append(d.fhirServerUserLocal.email);
                    addStr(ref d.errorTracker, sb.ToString(), false);
                    NORMETOLog.printToLog(sb.ToString());
                    failedInputValidation = true;
                }
            }
            if (d.comp == null)
            {
                sb = new StringBuilder();
                sb.Append(getTypeAndMethodStr(true)).Append("Parameter Error: Comp is null");
                addStr(ref d.errorTracker, sb.ToString(), false);
                NORMETOLog.printToLog(sb.ToString());
                failedInputValidation = true;
            }
            if (string.IsNullOrEmpty(d.password))
            {
                sb = new StringBuilder();
                sb.Append(getTypeAndMethodStr(true)).Append("Parameter Error: password is null or empty");
                addStr(ref d.errorTracker, sb.ToString(), false);
                NORMETOLog.printToLog(sb.ToString());
                failedInputValidation = true;
            }
            if (failedInputValidation)
            {
                sb = new StringBuilder();
                sb.Append(getTypeAndMethodStr(true)).Append("Error: Required parameter is missing or invalid.");
                addStr(ref d.errorTracker, sb.ToString(), true);
                NORMETOLog.printToLog(sb.ToString());
                return;
            }

            // Sends to the stored address, with the company name in the subject and the
            // credentials in the body. d.errorTracker is handed to sendEmail as well, and a false
            // return adds a fatal entry.
            if (!NORMETOAdmin.Admin.sendEmail(
                d.fhirServerUserLocal.email,
                "FHIR Server access to " + d.comp.name,
                "FHIR Server access to " + d.comp.name + Environment.NewLine + Environment.NewLine +
                "Username: " + d.fhirServerUserLocal.username + Environment.NewLine +
                "Password: " + d.password + Environment.NewLine + Environment.NewLine +
                "FHIR Server API Documentation: " + FHIR_API.APIToBeCalledByEHR.apiDocumentationUrl + Environment.NewLine +
                "FHIR Server Endpoint Documentation: " + FHIR_API.APIToBeCalledByEHR.endpointDocumentationUrl,
                null, null, false, false, d.errorTracker))
            {
                sb = new StringBuilder();
                sb.Append(getTypeAndMethodStr(true)).Append("Error: Failed to send email containing FHIR Server access for patient");
                addStr(ref d.errorTracker, sb.ToString(), true);
                NORMETOLog.printToLog(sb.ToString());
                return;
            }
            sb = new StringBuilder();
            sb.Append(getTypeAndMethodStr(true) + "successfully sent email to patient containing FHIR server access details");
            NORMETOLog.printToLog(sb.ToString());

            // Logs SEND_FHIR_SERVER_ACCESS_EMAIL against the record's acctid; Success is set only
            // after both the mail and this log call.
            NORMETOAdmin.Admin.addUserLog((int)UserLog.ActId.SEND_FHIR_SERVER_ACCESS_EMAIL, 6, null, 1, d.fhirServerUserLocal.acctid);
            d.Success = true;
        }

        /// <summary>
        /// Creates a user on the FHIR Server through CreateUserAPI2, then inserts the matching
        /// local record and returns it in d.fhirServerUserLocal. Requires userId, username,
        /// password, full, first and last names, userType and organizationId. Email, sex and birth
        /// date may be empty or default.
        /// </summary>
        public static void createUser(NORMETOTaskData data)
        {
            StringBuilder sb = null;

            if (data == null || !(data is TaskData))
                throw new Exception();

            TaskData d = (TaskData)data;
            string identifier = getTypeAndMethodStr(true) + "starting";
            NORMETOLog.printToLog(identifier);
            if (ThreadWrapper.cancelled(d.threadWrap)) return;

            LoadingProgressCtrl loadingProgressCtrl = null;
            if (ValneVo.NotNullOrEmpty(d.ctrlList))
            {
                foreach (object item in d.ctrlList)
                {
                    if (!(item is LoadingProgressCtrl))
                    {
                        continue;
                    }

                    loadingProgressCtrl = (LoadingProgressCtrl)item;
                    break;
                }
            }

            ProgressTracker progressTracker = new ProgressTracker(loadingProgressCtrl, 0);
            if (loadingProgressCtrl != null)
            {
                loadingProgressCtrl.initFromProgressTracker(progressTracker, d.threadWrap);
            }
            progressTracker.addLog(identifier);

            if (ThreadWrapper.cancelled(d.threadWrap))
                return;

            // All missing inputs are joined into one fatal message, for example "userId is
            // invalid, password is null or empty".
            if (d.userId < 1 || string.IsNullOrEmpty(d.username) || string.IsNullOrEmpty(d.password) || string.IsNullOrEmpty(d.fullName) || string.IsNullOrEmpty(d.firstName) || string.IsNullOrEmpty(d.lastName) || string.IsNullOrEmpty(d.userType) || d.organizationId < 1)
            {
                sb = new StringBuilder(getTypeAndMethodStr(true) + "Error: ");
                StringBuilder subsb = new StringBuilder();
                if (d.userId < 1)
                    subsb.Append("userId is invalid");
                if (string.IsNullOrEmpty(d.username))
                {
                    if (subsb.Length > 0)
                        subsb.Append(", ");
                    subsb.Append("username is null or empty");
                }
                if (string.IsNullOrEmpty(d.password))
                {
                    if (subsb.Length > 0)
                        subsb.Append(", ");
                    subsb.Append("password is null or empty");
                }
                if (string.IsNullOrEmpty(d.fullName))
                {
                    if (subsb.Length > 0)
                        subsb.Append(", ");
                    subsb.Append("fullName is null or empty");
                }
                if (string.IsNullOrEmpty(d.firstName))
                {
                    if (subsb.Length > 0)
                        subsb.Append(", ");
                    subsb.Append("firstName is null or empty");
                }
                if (string.IsNullOrEmpty(d.lastName))
                {
                    if (subsb.Length > 0)
                        subsb.Append(", ");
                    subsb.Append("lastName is null or empty");
                }
                if (string.IsNullOrEmpty(d.userType))
                {
                    if (subsb.Length > 0)
                        subsb.Append(", ");
                    subsb.Append("userType is null or empty");
                }
                if (d.organizationId < 1)
                {
                    if (subsb.Length > 0)
                        subsb.Append(", ");
                    subsb.Append("Organization ID is invalid");
                }
                sb.Append(subsb.ToString());
                identifier = sb.ToString();
                addStr(ref d.errorTracker, identifier, true);
                NORMETOLog.printToLog(identifier);
                return;
            }

            // Loops until the server's reply no longer contains "User already exists".
            // origUsername keeps the base name so each retry adds only one counter.
            string response = null;
            int appendCounter = 0;
            bool failedToCreateUser = false;
            string origUsername = d.username;
            do
            {
                failedToCreateUser = false;
                try
                {
                    // Authenticates with the API user from the remote integration settings; the
                    // stored password is decrypted with the company API key. The username is
                    // passed twice, as the login name and as another field. Active is sent as "1"
                    // or "0".
                    FHIR_API.APIToBeCalledByEHR.CreateUserAPI2(
                        FhirServer_DataHandler.MainDataHandler.IntegrationSettingsRemote(false, false).apiUserUsername, NORMETOAdmin.decrypt(NORMETOAdmin.FhirServerIntegration_CompanyApiUserEncryptionKey, FhirServer_DataHandler.MainDataHandler.IntegrationSettingsRemote(false, false).apiUserPassword),

                        d.username, d.password, d.username, d.fullName, d.firstName, d.lastName, d.emailAddress,
                        (d.active ? "1" : "0"), d.userType, d.dateOfBirth, d.sex,
                        d.organizationId.ToString(), d.userIdFromEhr,
                        out response
                        );
                }
                catch (Exception ex)
                {
                    sb = new StringBuilder(getTypeAndMethodStr(true) + "Error: FHIR_API.APIToBeCalledByEHR.CreateUserAPI2(...) threw exception - " + printMessage(ex, false));
                    identifier = sb.ToString();
                    addStr(ref d.errorTracker, identifier, true);
                    NORMETOLog.printToLog(identifier);
                    return;
                }
                // The reply is only logged and searched for the duplicate phrase. Any other text,
                // including an error, is treated as a created user.
                if (!string.IsNullOrEmpty(response))
                {
                    sb = new StringBuilder(getTypeAndMethodStr(true) + "FHIR_API.APIToBeCalledByEHR.CreateUserAPI2(...).reponse: " + response);
                    identifier = sb.ToString();
                    NORMETOLog.printToLog(identifier);
                    if (response.Contains("User already exists"))
                    {
                        failedToCreateUser = true;
                        appendCounter++;
                        // For example, base name "ASmith142" is retried as "ASmith1421", then
                        // "ASmith1422", and so on.
                        d.username = origUsername + appendCounter;
                    }
                }
            } while (failedToCreateUser);

            // Stores the final username (with any suffix), the email sent, and the current time.
            FhirServer_User_Local fhirServerUserLocal = new FhirServer_User_Local(d.fhirServerUserLocal_userType, d.userId, d.username, d.emailAddress, NORMETOClock.getNow());
            // If the insert fails, the server user already exists but no local record does. A
            // later check would call createUser again, and the duplicate reply would give the
            // retry a suffixed name.
            if (!fhirServerUserLocal.sqlInsert<FhirServer_User_Local>(true))
            {
                sb = new StringBuilder(getTypeAndMethodStr(true) + "Error: failed to insert fhir_server_user_local after creating FHIR Server User on FHIR Server");
                identifier = sb.ToString();
                addStr(ref d.errorTracker, identifier, true);
                NORMETOLog.printToLog(identifier);
                return;
            }

            // The caller reads the inserted record from here.
            d.fhirServerUserLocal = fhirServerUserLocal;
            d.Success = true;
        }

        /// <summary>
        /// Updates an existing FHIR Server user through UpdateUserAPI2, then saves the new email
        /// and time on d.fhirServerUserLocal. Needs the record plus the same fields as createUser,
        /// except userId.
        /// </summary>
        public static void updateUser(NORMETOTaskData data)
        {
            StringBuilder sb = null;

            if (data == null || !(data is TaskData))
                throw new Exception();

            TaskData d = (TaskData)data;
            string identifier = getTypeAndMethodStr(true) + "starting";
            NORMETOLog.printToLog(identifier);
            if (ThreadWrapper.cancelled(d.threadWrap)) return;

            LoadingProgressCtrl loadingProgressCtrl = null;
            if (ValneVo.NotNullOrEmpty(d.ctrlList))
            {
                foreach (object item in d.ctrlList)
                {
                    if (!(item is LoadingProgressCtrl))
                    {
                        continue;
                    }

                    loadingProgressCtrl = (LoadingProgressCtrl)item;
                    break;
                }
            }

            ProgressTracker progressTracker = new ProgressTracker(loadingProgressCtrl, 0);
            if (loadingProgressCtrl != null)
            {
                loadingProgressCtrl.initFromProgressTracker(progressTracker, d.threadWrap);
            }
            progressTracker.addLog(identifier);

            if (ThreadWrapper.cancelled(d.threadWrap))
                return;

            // Same combined-message validation as createUser, with a null-record check in place of
            // the userId check.
            if (d.fhirServerUserLocal == null || string.IsNullOrEmpty(d.username) || string.IsNullOrEmpty(d.password) || string.IsNullOrEmpty(d.fullName) || string.IsNullOrEmpty(d.firstName) || string.IsNullOrEmpty(d.lastName) || string.IsNullOrEmpty(d.userType) || d.organizationId < 1)
            {
                sb = new StringBuilder(getTypeAndMethodStr(true) + "Error: ");
                StringBuilder subsb = new StringBuilder();
                if (d.fhirServerUserLocal == null)
                    subsb.Append("fhirServerUserLocal is null");
                if (string.IsNullOrEmpty(d.username))
                {
                    if (subsb.Length > 0)
                        subsb.Append(", ");
                    subsb.Append("username is null or empty");
                }
                if (string.IsNullOrEmpty(d.password))
                {
                    if (subsb.Length > 0)
                        subsb.Append(", ");
                    subsb.Append("password is null or empty");
                }
                if (string.IsNullOrEmpty(d.fullName))
                {
                    if (subsb.Length > 0)
                        subsb.Append(", ");
                    subsb.Append("fullName is null or empty");
                }
                if (string.IsNullOrEmpty(d.firstName))
                {
                    if (subsb.Length > 0)
                        subsb.Append(", ");
                    subsb.Append("firstName is null or empty");
                }
                if (string.IsNullOrEmpty(d.lastName))
                {
                    if (subsb.Length > 0)
                        subsb.Append(", ");
                    subsb.Append("lastName is null or empty");
                }
                if (string.IsNullOrEmpty(d.userType))
                {
                    if (subsb.Length > 0)
                        subsb.Append(", ");
                    subsb.Append("userType is null or empty");
                }
                if (d.organizationId < 1)
                {
                    if (subsb.Length > 0)
                        subsb.Append(", ");
                    subsb.Append("Organization ID is invalid");
                }
                sb.Append(subsb.ToString());
                identifier = sb.ToString();
                addStr(ref d.errorTracker, identifier, true);
                NORMETOLog.printToLog(identifier);
                return;
            }

            string response = null;
            try
            {
                // Same credentials and field order as CreateUserAPI2. The username identifies the
                // user, so it must match the server account.
                FHIR_API.APIToBeCalledByEHR.UpdateUserAPI2(
                    FhirServer_DataHandler.MainDataHandler.IntegrationSettingsRemote(false, false).apiUserUsername, NORMETOAdmin.decrypt(NORMETOAdmin.FhirServerIntegration_CompanyApiUserEncryptionKey, FhirServer_DataHandler.MainDataHandler.IntegrationSettingsRemote(false, false).apiUserPassword),

                    d.username, d.password, d.username, d.fullName, d.firstName, d.lastName, d.emailAddress,
                    (d.active ? "1" : "0"), d.userType, d.dateOfBirth, d.sex,
                    d.organizationId.ToString(), d.userIdFromEhr,
                    out response
                    );
            }
            catch (Exception ex)
            {
                sb = new StringBuilder(getTypeAndMethodStr(true) + "Error: FHIR_API.APIToBeCalledByEHR.UpdateUserAPI2(...) threw exception - " + printMessage(ex, false));
                identifier = sb.ToString();
                addStr(ref d.errorTracker, identifier, true);
                NORMETOLog.printToLog(identifier);
                return;
            }
            // The reply is only logged. It is not inspected, so the local record is updated
            // whatever the server answered.
            if (!string.IsNullOrEmpty(response))
            {
                sb = new StringBuilder(getTypeAndMethodStr(true) + "FHIR_API.APIToBeCalledByEHR.UpdateUserAPI2(...).reponse: " + response);
                identifier = sb.ToString();
                NORMETOLog.printToLog(identifier);
            }

            // The in-memory record changes first. The email and datet columns, with these values,
            // then go to sqlUpdate in the same way as the sent_email updates.
            d.fhirServerUserLocal.email = d.emailAddress;
            d.fhirServerUserLocal.date = NORMETOClock.getNow();
            SqlQueryConditionCollection fhirServerUserLocal_WhereClause = new SqlQueryConditionCollection();
            SqlColumn fhirServerUserLocal_column = null;
            fhirServerUserLocal_column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("email"),
                FhirServer_User_Local.SqlColumnListStatic, SqlColumn.CompareName());
            fhirServerUserLocal_WhereClause.setColumn(new SqlQueryCondition(
                new SqlColumnValue(fhirServerUserLocal_column, d.fhirServerUserLocal.email)));
            fhirServerUserLocal_column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("datet"),
                FhirServer_User_Local.SqlColumnListStatic, SqlColumn.CompareName());
            fhirServerUserLocal_WhereClause.setColumn(new SqlQueryCondition(
                new SqlColumnValue(fhirServerUserLocal_column, d.fhirServerUserLocal.date)));
            // A save failure is fatal, but the server-side change has already been made.
            if (!d.fhirServerUserLocal.sqlUpdate<FhirServer_User_Local>(fhirServerUserLocal_WhereClause, null))
            {
                sb = new StringBuilder(getTypeAndMethodStr(true) + "Error: failed to update fhir_server_user_local after updating FHIR Server User on FHIR Server");
                identifier = sb.ToString();
                addStr(ref d.errorTracker, identifier, true);
                NORMETOLog.printToLog(identifier);
                return;
            }

            d.Success = true;
        }

        /// <summary>
        /// Uploads a clinical summary for patient d.acctid. It picks a doctor, makes sure the
        /// doctor and the patient have FHIR accounts, builds the CCDA, Base64-encodes it and sends
        /// it with SendCCDAAPI2. Success depends on reaching the send without an exception, not on
        /// the server's reply.
        /// </summary>
        public static void uploadCcdaForPatient(NORMETOTaskData data)
        {
            StringBuilder sb = null;

            if (data == null || !(data is TaskData))
                throw new Exception();
            TaskData d = (TaskData)data;
            string identifier = getTypeAndMethodStr(true) + "starting";
            NORMETOLog.printToLog(identifier);
            if (ThreadWrapper.cancelled(d.threadWrap)) return;

            LoadingProgressCtrl loadingProgressCtrl = null;
            if (ValneVo.NotNullOrEmpty(d.ctrlList))
            {
                foreach (object item in d.ctrlList)
                {
                    if (!(item is LoadingProgressCtrl))
                    {
                        continue;
                    }

                    loadingProgressCtrl = (LoadingProgressCtrl)item;
                    break;
                }
            }

            ProgressTracker progressTracker = new ProgressTracker(loadingProgressCtrl, 0);
            if (loadingProgressCtrl != null)
            {
                loadingProgressCtrl.initFromProgressTracker(progressTracker, d.threadWrap);
            }
            progressTracker.addLog(identifier);

            if (ThreadWrapper.cancelled(d.threadWrap))
                return;

            #region find doctor

            Employee doctor = null;
            MedComp lastMedComp = null;
            MedComp.ListContainer medCompListContainer = new MedComp.ListContainer(true);
            SqlColumn medComp_SqlColumn = null;
            // Selects only locid, empid, acctid, medical_record_date and mr_start_time, which is
            // all the doctor search and the document ids use.
            SqlColumnCollection medComp_SqlColumns = new SqlColumnCollection();
            medComp_SqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("locid"), MedComp.SqlColumnListStatic, SqlColumn.CompareName());
            medComp_SqlColumns.setColumn(medComp_SqlColumn);
            medComp_SqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"), MedComp.SqlColumnListStatic, SqlColumn.CompareName());
            medComp_SqlColumns.setColumn(medComp_SqlColumn);
            medComp_SqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), MedComp.SqlColumnListStatic, SqlColumn.CompareName());
            medComp_SqlColumns.setColumn(medComp_SqlColumn);
            medComp_SqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("medical_record_date"), MedComp.SqlColumnListStatic, SqlColumn.CompareName());
            medComp_SqlColumns.setColumn(medComp_SqlColumn);
            medComp_SqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("mr_start_time"), MedComp.SqlColumnListStatic, SqlColumn.CompareName());
            medComp_SqlColumns.setColumn(medComp_SqlColumn);

            Employee emp = new Employee();
            // All employees are loaded once and matched by empid in memory, for both doctor
            // searches.
            List<Employee> employees = NORMETOAdmin.Admin.AppDataCont.getEmployeesAll(false, false);

            // Orders this patient's medical records newest first with no row limit. lastMedComp is
            // the newest record and supplies the document id and date later.
            if (medCompListContainer.select(d.acctid, null, null, null, false, d.threadWrap, medComp_SqlColumns, "medical_record_date", "desc", true, null))
            {
                lastMedComp = medCompListContainer.list[0];
                // Takes the first record, newest first, whose empid matches an active employee
                // flagged as a doctor. Records with empid below 1 are skipped.
                foreach (MedComp mc in medCompListContainer.list)
                {
                    if (mc.empid < 1)
                        continue;
                    emp.empid = mc.empid;
                    Employee dr = ValneVo.SearchList_GetFirstMatching(emp, employees, NORMETOObject.CompareEmpid());
                    if (dr == null || !dr.active || !dr.doctor)
                        continue;
                    doctor = dr;
                    break;
                }
            }

            // Falls back to the primary doctor read from the patient row's xml, with the same
            // active and doctor tests.
            if (doctor == null)
            {
                Patient.ListContainer patientListContainer = new Patient.ListContainer(true);
                SqlColumnCollection patient_SqlCollection = new SqlColumnCollection();
                medComp_SqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                patient_SqlCollection.setColumn(medComp_SqlColumn);
                medComp_SqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("xml"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                patient_SqlCollection.setColumn(medComp_SqlColumn);

                if (patientListContainer.select(
                    patient_SqlCollection,
                    d.acctid, null,
                    false,
                    null
                 ))
                {
                    emp.empid = patientListContainer.list[0].getPrimaryDrEmpid();
                    if (emp.empid > 0)
                    {
                        Employee dr = ValneVo.SearchList_GetFirstMatching(emp, employees, NORMETOObject.CompareEmpid());
                        if (dr != null && dr.active && dr.doctor)
                            doctor = dr;
                    }
                }
            }

            // When no doctor was found, or the one found lacks a valid NPI, scans every employee.
            // The loop has no break, so the last active doctor with a valid NPI in the list wins.
            // If none qualifies, an earlier doctor without a valid NPI is kept.
            if (doctor == null || !doctor.validNpi())
            {
                //look for doctor with valid NPI
                if (ValneVo.NotNullOrEmpty(employees))
                {
                    foreach (Employee dr in employees)
                    {
                        if (!dr.active || !dr.doctor || !dr.validNpi())
                            continue;
                        doctor = dr;
                    }
                }
            }

            // With no doctor at all, the upload stops with a fatal entry.
            if (doctor == null)
            {
                string str = getTypeAndMethodStr(true) + d.acctid.ToString() + " - ERROR: can't match doctor to patient";
                NORMETOLog.printToLog(str);
                addStr(ref d.errorTracker, str, true);
                return; //no doctor found
            }

            #endregion

            #region get doctor's FHIR credentials before getting CCDA

            // checkProvider shares d.errorTracker and uses the organization id from the remote
            // integration settings. A new provider account is created here when none exists.
            FhirServer_Task fhirServerTask_checkProvider = new FhirServer_Task();
            TaskData d_checkProvider = new TaskData(checkProvider, TaskType.CheckProvider, false, d.errorTracker);
            d_checkProvider.empid = doctor.empid;
            d_checkProvider.organizationId = FhirServer_DataHandler.MainDataHandler.IntegrationSettingsRemote(false, false).organizationId.Value;
            fhirServerTask_checkProvider.runTask(d_checkProvider);
            if (!d_checkProvider.Success || containsFatalError(d.errorTracker))
            {
                sb = new StringBuilder();
                sb.Append(getTypeAndMethodStr(true) + d.acctid.ToString() + " - ERROR: Failed to check for and possibly add provider's credentials on FHIR Server");
                NORMETOLog.printToLog(sb.ToString());
                addStr(ref d.errorTracker, sb.ToString(), true);
                return;
            }

            #endregion

            #region get patient's FHIR credentials before getting CCDA

            // checkPatient runs with emailFailureIsError false, so a bad or unsent email does not
            // stop the upload. It also receives the caller's reset and credential-output choices.
            FhirServer_Task fhirServerTask_checkPatient = new FhirServer_Task();
            TaskData d_checkPatient = new TaskData(checkPatient, TaskType.CheckPatient, false, d.errorTracker);
            d_checkPatient.acctid = d.acctid;
            d_checkPatient.organizationId = FhirServer_DataHandler.MainDataHandler.IntegrationSettingsRemote(false, false).organizationId.Value;
            d_checkPatient.emailFailureIsError = false;
            d_checkPatient.updatePassword = d.updatePassword;
            d_checkPatient.outputUserCredentials = d.outputUserCredentials;
            fhirServerTask_checkPatient.runTask(d_checkPatient);
            if (!d_checkPatient.Success || containsFatalError(d.errorTracker))
            {
                sb = new StringBuilder();
                sb.Append(getTypeAndMethodStr(true) + d.acctid.ToString() + " - ERROR: Failed to check for and possibly add patient's credentials on FHIR Server");
                NORMETOLog.printToLog(sb.ToString());
                addStr(ref d.errorTracker, sb.ToString(), true);
                return;
            }
            // Copied back unconditionally; the fields stay null when outputUserCredentials was
            // false.
            d.userCredentials_username = d_checkPatient.userCredentials_username;
            d.userCredentials_password = d_checkPatient.userCredentials_password;

            #endregion

            // Reuses the patient loaded by checkPatient. It is queried again only when
            // checkPatient returned before loading it.
            Patient patient = null;
            if (d_checkPatient.patient == null)
            {
                #region get patient obj

                patient = new Patient();
                patient.acctid = d.acctid;
                SqlColumnCollection patient_SqlColumns = new SqlColumnCollection();
                patient_SqlColumns.disableAutoColumn = true;
                patient_SqlColumns.setColumn(new SqlColumn("patient_last_name", SqlColumn.DataType.String));
                patient_SqlColumns.setColumn(new SqlColumn("patient_first_name", SqlColumn.DataType.String));
                patient_SqlColumns.setColumn(new SqlColumn("birthday", SqlColumn.DataType.Date));
                patient_SqlColumns.setColumn(new SqlColumn("patient_sex", SqlColumn.DataType.Char));
                patient_SqlColumns.setColumn(new SqlColumn("xml", SqlColumn.DataType.String));
                SqlQueryConditionCollection patient_SqlConditions = new SqlQueryConditionCollection();
                patient_SqlConditions.disableAutoColumn = true;
                patient_SqlConditions.setColumn(new SqlQueryCondition(
                    new SqlColumnValue(new SqlColumn("acctid", SqlColumn.DataType.Int32), d.acctid)));
                if (!patient.sqlSelect<Patient>(patient_SqlColumns, patient_SqlConditions))
                {
                    sb = new StringBuilder();
                    sb.Append(getTypeAndMethodStr(true)).Append("Error: Failed to retrieve patient (acctid: " + d.acctid + ").");
                    NORMETOLog.printToLog(sb.ToString());
                    addStr(ref d.errorTracker, sb.ToString(), true);
                    return;
                }

                #endregion
            }
            else
                patient = d_checkPatient.patient;

            #region get CDA parameters, CCDA

            // The three ids are added as numbers before being turned into text, then the start
            // time is appended as yyyyMMddHHmmss. For example, locid 2, empid 15 and acctid 300
            // give "317" followed by the 14-digit time.
            string originalIdRoot = (lastMedComp.locid + lastMedComp.empid + lastMedComp.acctid).ToString() + lastMedComp.StartDateTime.ToString("yyyyMMddHHmmss");
            string documentCode = "encounter note";
            DateTime documentDate = lastMedComp.StartDateTime;
            // The author's name and NPI come from the chosen doctor; the name is capped at 150
            // characters.
            string documentAuthorName = getAlphaNumericStr(doctor.getProName(), false, false, 150);
            string documentAuthorNpi = doctor.npi;
            // Software and model both carry the same getGarteLixID value.
            string documentAuthorDeviceSoftware = NORMETOAdmin.Admin.getGarteLixID().ToString();
            string documentAuthorDeviceModel = NORMETOAdmin.Admin.getGarteLixID().ToString();
            string userType = "api";
            string organizationId = FhirServer_DataHandler.MainDataHandler.IntegrationSettingsRemote(false, false).organizationId.Value.ToString();
            // The acctid is used as both the EHR user id and the coverage user id.
            string userIdFromEhr = d.acctid.ToString();
            string coverageUserIdFromEhr = d.acctid.ToString();
            string firstName = getAlphaNumericStr(patient.patient_first_name, false, false, 40);
            string lastName = getAlphaNumericStr(patient.patient_last_name, false, false, 40);

            // Same birthday and sex rules as checkPatient: MinValue when unknown, and "U" for
            // anything other than M, F or U.
            DateTime dateOfBirth = (patient.birthday.HasValue ? patient.birthday.Value : DateTime.MinValue);
            string sex = (patient.patient_sex.Equals('M') || patient.patient_sex.Equals('F') || patient.patient_sex.Equals('U') ? patient.patient_sex.ToString() : "U");

            AuditLog_RecordAction.AddWrapper auditRecord_AddWrapper = null;
            DateTime documentDateTimeOccurred = NORMETOClock.getNow();

            normeto.libs.ccdWrapper ccdWrapper = null;
            try
            {
                // Each stage (load, summary, serialize) has its own catch and message, so the log
                // shows which step failed. The first two also send a debug email.
                ccdWrapper = normeto.libs.ccdWrapper_R21.Load(d.acctid, null, out auditRecord_AddWrapper);
            }
            catch (Exception ex)
            {
                sb = new StringBuilder();
                sb.Append(getTypeAndMethodStr(true)).Append(d.acctid.ToString() + " failed to generate CCDA (1) - " + printMessage(ex, false));
                identifier = sb.ToString();
                NORMETOLog.printToLog(identifier);
                addStr(ref d.errorTracker, identifier, true);
                NORMETOAdmin.sendDebugEmail(ex);
                return;
            }

            AuditLog_RecordAction.AddWrapper auditRecord_AddWrapper1 = null;
            CCD_SDTC.POCD_MT000040ClinicalDocument ccda = null;
            try
            {
                ccda = ccdWrapper.getCCDClinicalSummary(out auditRecord_AddWrapper1);
            }
            catch (Exception ex)
            {
                sb = new StringBuilder();
                sb.Append(getTypeAndMethodStr(true)).Append(d.acctid.ToString() + " failed to generate CCDA (2) - " + printMessage(ex, false));
                identifier = sb.ToString();
                NORMETOLog.printToLog(identifier);
                addStr(ref d.errorTracker, identifier, true);
                NORMETOAdmin.sendDebugEmail(ex);
                return;
            }

            string ccdaXml = null;
            try
            {
                ccdaXml = NORMETOAdmin.Serialize2(ccda);
            }
            catch (Exception ex)
            {
                sb = new StringBuilder();
                sb.Append(getTypeAndMethodStr(true)).Append(d.acctid.ToString() + " failed to serialize CCDA object - " + printMessage(ex, false));
                identifier = sb.ToString();
                NORMETOLog.printToLog(identifier);
                addStr(ref d.errorTracker, identifier, true);
                return;
            }
            // An empty serialization is treated as failure even without an exception.
            if (string.IsNullOrEmpty(ccdaXml))
            {
                identifier = getTypeAndMethodStr(true) + d.acctid.ToString() + " Error: failed to serialize CCDA object, ccdaXml string is null or empty";
                NORMETOLog.printToLog(identifier, Color.DarkRed);
                addStr(ref d.errorTracker, identifier, true);
                return;
            }
            // Keeps the summary's audit wrapper when it has one, otherwise the one from Load.
            if (auditRecord_AddWrapper1 != null)
                auditRecord_AddWrapper = auditRecord_AddWrapper1;
            string base64_ccdaXml = null;
            // The Base64 text, not the raw XML, is what SendCCDAAPI2 receives.
            if (!EncodeToBase64(ccdaXml, out base64_ccdaXml))
            {
                identifier = getTypeAndMethodStr(true) + d.acctid.ToString() + " failed to encode string to Base64";
                NORMETOLog.printToLog(identifier, Color.DarkRed);
                addStr(ref d.errorTracker, identifier, true);
                return;
            }
            if (string.IsNullOrEmpty(base64_ccdaXml))
            {
                identifier = getTypeAndMethodStr(true) + d.acctid.ToString() + " Error: failed to create CCDA";
                NORMETOLog.printToLog(identifier, Color.DarkRed);
                addStr(ref d.errorTracker, identifier, true);
                return;
            }
            NORMETOLog.printToLog(getTypeAndMethodStr(true) + d.acctid.ToString() + " generated CCDA to upload to FHIR server");

            #endregion

            bool successful = true;
            bool failedToUploadCcdaToFhirServer = false;

            #region check Base64 encoded CCDA

            string decoded = null;
            // Decodes the Base64 text again as a round-trip check; an empty or failed decode stops
            // the upload before sending.
            if (!DecodeFromBase64(base64_ccdaXml, out decoded) || string.IsNullOrEmpty(decoded))
            {
                identifier = getTypeAndMethodStr(true) + d.acctid.ToString() + " Error: failed to decode string from Base64";
                NORMETOLog.printToLog(identifier, Color.DarkRed);
                addStr(ref d.errorTracker, identifier, true);
                return;
            }

            #endregion

            string response = null;
            try
            {
                // Uses the same API-user credentials as the user calls, plus the document fields
                // and patient details gathered above.
                FHIR_API.APIToBeCalledByEHR.SendCCDAAPI2(
                    FhirServer_DataHandler.MainDataHandler.IntegrationSettingsRemote(false, false).apiUserUsername, NORMETOAdmin.decrypt(NORMETOAdmin.FhirServerIntegration_CompanyApiUserEncryptionKey, FhirServer_DataHandler.MainDataHandler.IntegrationSettingsRemote(false, false).apiUserPassword),

                    base64_ccdaXml, originalIdRoot, documentCode, documentDate, documentAuthorName, documentAuthorNpi,
                    documentAuthorDeviceSoftware, documentAuthorDeviceModel, userType,
                    organizationId, userIdFromEhr, coverageUserIdFromEhr,
                    firstName, lastName, dateOfBirth, sex,
                    out response
                    );
            }
            catch (Exception ex)
            {
                sb = new StringBuilder();
                sb.Append(getTypeAndMethodStr(true)).Append(d.acctid.ToString() + " Error: FHIR_API.APIToBeCalledByEHR.SendCCDAAPI2(...) threw exception - " + printMessage(ex, false));
                identifier = sb.ToString();
                NORMETOLog.printToLog(identifier);
                addStr(ref d.errorTracker, identifier, true);
                return;
            }
            // The reply is only logged; it does not change the result.
            if (!string.IsNullOrEmpty(response))
            {
                sb = new StringBuilder();
                sb.Append(getTypeAndMethodStr(true)).Append(d.acctid.ToString() + " FHIR_API.APIToBeCalledByEHR.SendCCDAAPI2(...).reponse: " + response);
                identifier = sb.ToString();
                NORMETOLog.printToLog(identifier);
            }

            // failedToUploadCcdaToFhirServer is not set anywhere in this method, so successful
            // stays true here.
            if (failedToUploadCcdaToFhirServer)
                successful = false;

            if (successful)
                NORMETOLog.printToLog(getTypeAndMethodStr(true) + d.acctid.ToString() + " uploaded CCDA to FHIR server");
            // Once the send returns without an exception, Success is set from successful, which is
            // true at this point.
            d.Success = successful;
        }
    }
}
