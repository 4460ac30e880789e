/*
 * Pushes the local provider list, each provider's ongoing weekly schedule and its one-day schedule
 * exceptions to the appointment website, and also builds time-slot lists and resets the online
 * appointment types. Providers go up in one of two ways: addProvidersBatch gathers every provider,
 * plan and exception first, then deletes the remote sets and uploads them in bulk, while
 * addProviders uploads each provider in turn through addProvider, which replaces only that
 * provider's plans and exceptions. Both read the XML strings stored in the ProviderList and
 * LocationList settings to decide which employees, locations and exam types take part. Work that
 * changes configuration waits on the shared EasyApptBean.changingConfiguration semaphore and
 * releases it in a finally block. Methods taking (sender, DoWorkEventArgs) can run on a
 * BackgroundWorker and report progress through it, or be called directly with a null sender.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using static normeto.opti.easyappt.One2Many;
using normeto.libs;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace normeto.opti.easyappt
{
    public partial class EasyApptManager : IExternalAppointmentSync, IExternalProviderScheduleSync
    {
        /// <summary>
        /// Background work method that builds the full provider, plan and plan-exception lists in
        /// memory, then replaces the remote copies of all three in bulk. The employees come from
        /// e.Argument when one is given, otherwise from every employee that has a schedule.
        /// </summary>
        private void addProvidersBatch(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = null;
            // The sender is cast only when present, so a direct call with null arguments skips
            // every progress report.
            if (sender != null)
            {
                worker = (BackgroundWorker)sender;
                worker.ReportProgress(20, "Providers");
            }

            Employee[] emps = null;
            if (e == null || e.Argument == null)
            {
                emps = admin.getAllEmpSched();
            }
            else
            {
                emps = (Employee[])e.Argument;
            }

            // With no employees a message box is shown and nothing else happens: the semaphore is
            // not taken and no website data is deleted.
            if (emps == null || emps.Length < 1)
            {
                normeto.opti.utilities.CustomMessageBox.ShowBox("SYE Info", "You must enable at least 1 provider");
                return;
            }

            try
            {
                // The return value of WaitOne is not checked, so after configurationTimeout the
                // work goes ahead whether or not the semaphore was acquired; the finally block
                // still calls Release.
                EasyApptBean.changingConfiguration.WaitOne(EasyApptBean.configurationTimeout);

                int count = 0;
                int countActive = 0;
                // Upper bound on how many providers may be uploaded as active; it is compared
                // against countActive further down.
                int maxProviders = getMaxProviders();
                closeConnection(); //close connection so that the current DB settings are lost
                // Each entry is an XML fragment describing one location, with an active flag, an
                // id and a JSON list of provider ids.
                List<string> locList = EasyApptSettings.getValue<List<string>>(EasyApptSettings.Settings.LocationList);
                List<OnlineProvider> onlineProviders = new List<OnlineProvider>();
                List<OnlinePlan> providerPlans = new List<OnlinePlan>();
                List<OnlinePlanException> providerPlanExceptions = new List<OnlinePlanException>();
                List<string> newProviderList = new List<string>();
                ScheduleApptType[] sTypes = null;
                // When this saved list has entries, only employees that have a matching XML entry
                // in it are uploaded, and each entry's saved values override the ones built from
                // the employee record.
                List<string> providerList = EasyApptSettings.getValue<List<string>>(EasyApptSettings.Settings.ProviderList);
                foreach (Employee emp in emps)
                {
                    // Integer progress from 20 to 60, e.g. count 3 of 10 employees gives 20 + 120
                    // / 10 = 32; count only grows when an employee is actually added.
                    if (worker != null) worker.ReportProgress(20 + (40 * count / emps.Length));
                    try
                    {
                        OnlineProvider opro = toOnlineProvider(emp);

                        OverrideUserControl provUctrl;
                        if (providerList != null && providerList.Count > 0)
                        {
                            foreach (string provider in providerList)
                            {
                                // Matching is a plain substring test on the serialized entry, e.g.
                                // id 7 looks for "<id>7</id>", which does not match an entry
                                // holding "<id>17</id>".
                                if (provider.Contains("<id>" + opro.id.ToString() + "</id>"))
                                {
                                    // Name, user and password from the entry replace the
                                    // employee's values only when the entry holds a non-empty
                                    // value.
                                    string last_name = System.Web.HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(provider, "T1"));
                                    if (!string.IsNullOrEmpty(last_name)) opro.last_name = last_name;

                                    string syeuser = CNIcomponent.getStrFromXML(provider, "syeuser");
                                    if (!string.IsNullOrEmpty(syeuser)) opro.username = syeuser;

                                    string syepass = CNIcomponent.getStrFromXML(provider, "syepass");
                                    if (!string.IsNullOrEmpty(syepass)) opro.password = syepass;

                                    // Image URL and description are always taken from the entry,
                                    // even when the entry leaves them empty.
                                    opro.providerImageURL = System.Web.HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(provider, "T2"));
                                    opro.providerDescription = System.Web.HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(provider, "T3"));
                                    opro.providerActive = CNIcomponent.getBoolFromXML(provider, "active");
                                    // Once maxProviders active providers have been counted, every
                                    // later provider is forced inactive; e.g. with a limit of 2
                                    // and three entries marked active, the third is uploaded as
                                    // inactive.
                                    if (countActive == maxProviders) opro.providerActive = false;
                                    if (opro.providerActive) countActive++;
                                    string exams = CNIcomponent.getStrFromXML(provider, "exams");
                                    opro.sortOrder = CNIcomponent.getIntFromXML(provider, "sort");
                                    // The exams tag holds a JSON array of exam type numbers, each
                                    // being a ScheduleApptType typeid plus one.
                                    opro.providerExams = EasyApptManager.json2obj<List<int>>(exams);
                                    count++;
                                    onlineProviders.Add(opro);
                                    // Inactive providers are still uploaded, but no plans or
                                    // exceptions are collected for them.
                                    if (opro.providerActive)
                                    {
                                        foreach (string location in locList)
                                        {
                                            if (location.Contains("<active>1</active>")) //load the active locations
                                            {
                                                string locProviders = CNIcomponent.getStrFromXML(location, "providers");
                                                List<int> providersIDs = EasyApptManager.json2obj<List<int>>(locProviders);
                                                // A location with no provider list (null after
                                                // parsing) serves every provider; one with a list
                                                // serves only the ids in it.
                                                if (providersIDs != null && !providersIDs.Contains(opro.id))
                                                {
                                                    continue; //selected locations don't require this provider
                                                }
                                                int locindex = CNIcomponent.getIntFromXML(location, "id");
                                                // Plans and exceptions are collected once per active
                                                // location that serves this provider.
                                                providerPlans.AddRange(toProviderPlans(opro, locindex));
                                                providerPlanExceptions.AddRange(toProviderPlanExceptions(opro, locindex));
                                                // Runs over the whole accumulated exception list,
                                                // not just the ones just added, and gives any
                                                // exception without an interval the interval of the
                                                // ongoing plan in force on its date;
                                                // getOnlineProviderSchedule sorts providerPlans in
                                                // place as it does so.
                                                foreach (OnlinePlanException plan in providerPlanExceptions)
                                                {
                                                    if (!plan.daysplan.interval.HasValue)
                                                        plan.daysplan.interval = getOnlineProviderSchedule(providerPlans, plan.date.GetValueOrDefault()).interval;
                                                }
                                            }
                                        }
                                    }
                                    // Each employee takes at most one entry, the first one whose
                                    // id matches.
                                    break; //we found our match
                                }
                            }
                        }
                        else
                        {
                            // Without a saved provider list every employee is uploaded as active,
                            // with every appointment type added to its exams, and no maxProviders
                            // cap is applied in this branch.
                            count++;

                            // Appointment type definitions are read and parsed once and reused for
                            // every later employee in this branch.
                            if (sTypes == null)
                            {
                                string dat = admin.readSchedPageDefs();
                                sTypes = ScheduleApptType.getScheduleApptTypes(dat);
                            }

                            foreach (ScheduleApptType stype in sTypes)
                            {
                                // Types are stored as typeid + 1, and the Contains check keeps a
                                // type from being added twice.
                                if (!opro.providerExams.Contains(stype.typeid + 1)) opro.providerExams.Add(stype.typeid + 1);
                            }

                            opro.providerActive = true;
                            onlineProviders.Add(opro);

                            foreach (string location in locList)
                            {
                                if (location.Contains("<active>1</active>")) //load the active locations
                                {
                                    string locProviders = CNIcomponent.getStrFromXML(location, "providers");
                                    List<int> providersIDs = EasyApptManager.json2obj<List<int>>(locProviders);
                                    if (providersIDs != null && !providersIDs.Contains(opro.id))
                                    {
                                        continue; //selected locations don't require this provider
                                    }
                                    int locindex = CNIcomponent.getIntFromXML(location, "id");
                                    providerPlans.AddRange(toProviderPlans(opro, locindex));
                                    providerPlanExceptions.AddRange(toProviderPlanExceptions(opro, locindex));
                                }
                            }
                        }

                        // One serialized OverrideUserControl string per successfully handled
                        // employee; the list is only saved when no ProviderList setting existed.
                        provUctrl = new OverrideUserControl(true, opro.sortOrder, opro.id, emp.getSchedName(), opro.last_name);
                        newProviderList.Add(provUctrl.ToString());
                    }
                    catch (Exception err)
                    {
                        // A failure is logged and shown for that employee only, and the loop
                        // carries on with the next one, so the upload may hold fewer providers
                        // than were passed in.
                        Logger.WriteError(err);
                        Logger.MessageBoxShow(emp.getSchedName() + " was NOT ADDED due to errors. " + err.Message);
                    }
                }

                //add to the website here
                if (onlineProviders.Count > 0)
                {
                    try
                    {
                        if (worker != null) worker.ReportProgress(85);
                        StringBuilder sb = new StringBuilder();
                        // Builds a comma-separated list of last names for the log line, e.g.
                        // "Smith, Jones, ".
                        foreach (OnlineProvider op in onlineProviders) sb.Append(op.last_name).Append(", ");
                        log(NORMETOAdmin.ScheduleYourExamLogType.INFO, "Batch " + onlineProviders.Count.ToString() + " Providers: " + sb.ToString());
                        // The remote provider set is deleted first and then uploaded; every call
                        // must succeed and each upload must report exactly as many rows as were
                        // sent, or the whole step fails. Evaluation stops at the first failing
                        // condition.
                        if (!bean.deleteProviders() || bean.batchUpload(onlineProviders) != onlineProviders.Count || bean.batchUpload(onlineProviders, 5, EasyApptManager.sync_days_into_the_future) != onlineProviders.Count)
                        {
                            log(NORMETOAdmin.ScheduleYourExamLogType.error, "Batch " + onlineProviders.Count.ToString() + "Error adding Providers to Appointment website");
                            throw new ApplicationException("Error adding Providers to Appointment website");
                        }
                        if (worker != null) worker.ReportProgress(90);
                        // Plans are replaced only after providers succeed, since an exception
                        // above leaves this line unreached; the same holds for exceptions after
                        // plans.
                        if (!bean.deletePlans() || bean.batchUpload(providerPlans) != providerPlans.Count) throw new ApplicationException("Error adding Providers Plans to Appointment website");
                        if (worker != null) worker.ReportProgress(95);
                        if (!bean.deletePlanExceptions() || bean.batchUpload(providerPlanExceptions) != providerPlanExceptions.Count) throw new ApplicationException("Error adding Providers Plan Exceptions to Appointment website");
                    }
                    catch (Exception err)
                    {
                        // Any failure in the upload sequence, including the ApplicationExceptions
                        // thrown above, leaves this method wrapped in one more
                        // ApplicationException with the original as inner exception.
                        throw new ApplicationException("Error adding Providers Schedule to Appointment website", err);
                    }
                }

                // The newly built list is saved only when the setting did not exist at all; an
                // existing but empty list is left as it is.
                if (providerList == null)
                {
                    EasyApptSettings.setValue(EasyApptSettings.Settings.ProviderList, newProviderList, true);
                    saveStatusNow("ProvidersLastUpdateTime");
                }
                if (worker != null) worker.ReportProgress(100);
            }
            finally
            {
                // Release is in its own try so that a release beyond the semaphore's maximum count
                // raises SemaphoreFullException, which is swallowed instead of escaping the
                // finally block.
                try
                {
                    EasyApptBean.changingConfiguration.Release();
                }
                catch (SemaphoreFullException) { }
            }
        }

        /// <summary>
        /// Sends the website the employee ids that should be excluded from emails, chosen by the
        /// text of the employee's schedule name.
        /// </summary>
        private void ignoreEmails(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = null;
            if (sender != null)
            {
                worker = (BackgroundWorker)sender;
                worker.ReportProgress(90, "Providers");
            }

            Employee[] emps = admin.getAllEmpSched();
            // With no employees nothing is sent, so any earlier ignore_email value on the website
            // stays unchanged.
            if (emps == null || emps.Length < 1)
            {
                return;
            }

            List<Employee> apptempsList = new List<Employee>();
            foreach (Employee emp in emps)
            {
                string schedname = emp.getSchedName();
                if (!string.IsNullOrEmpty(schedname))
                {
                    // The match is case-sensitive: both words must appear in title case or both in
                    // upper case, so a name holding "year" and "OUT" is not selected.
                    if ((schedname.Contains("Year") && schedname.Contains("Out")) || (schedname.Contains("YEAR") && schedname.Contains("OUT")))
                        apptempsList.Add(emp);//don't update one year out people
                }
            }
            List<string> ids = new List<string>();
            foreach (Employee sched in apptempsList)
            {
                ids.Add(sched.empid.ToString());
            }
            // Ids are joined with commas, e.g. employees 4 and 9 give "4,9"; with no matches an
            // empty string is stored.
            addSetting(getOnlineSettings(), "ignore_email", string.Join(",", ids.ToArray()));
        }

        /// <summary>
        /// Background work method that uploads providers one at a time through addProvider, so each
        /// provider's plans and exceptions are replaced right after that provider is sent. Employee
        /// selection and the maxProviders cap follow the same rules as addProvidersBatch.
        /// </summary>
        private void addProviders(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = null;
            if (sender != null)
            {
                worker = (BackgroundWorker)sender;
                worker.ReportProgress(20, "Providers");
            }

            Employee[] emps = null;
            if (e == null || e.Argument == null)
            {
                emps = admin.getAllEmpSched();
            }
            else
            {
                emps = (Employee[])e.Argument;
            }

            if (emps == null || emps.Length < 1)
            {
                normeto.opti.utilities.CustomMessageBox.ShowBox("SYE Info", "You must enable at least 1 provider");
                return;
            }

            try
            {
                EasyApptBean.changingConfiguration.WaitOne(EasyApptBean.configurationTimeout);

                // The cancellation check sits inside the try, so returning here still runs the
                // finally block and releases the semaphore.
                if (worker != null && worker.CancellationPending) return;

                int count = 0;
                int countActive = 0;
                int maxProviders = getMaxProviders();
                closeConnection(); //close connection so that the current DB settings are lost
                List<string> newProviderList = new List<string>();
                List<string> providerList = null;
                providerList = EasyApptSettings.getValue<List<string>>(EasyApptSettings.Settings.ProviderList);
                List<int> examIDs = null;
                List<One2Many.ManyItem> examItems = null;
                // Default exams and the exam items for the user controls are prepared only when
                // there is no saved provider list; examIDs holds only active types, as typeid + 1.
                if (providerList == null || providerList.Count == 0)
                {
                    string apptDefs = admin.readSchedPageDefs();
                    ScheduleApptType[] schedApptTypes = ScheduleApptType.getScheduleApptTypes(apptDefs);
                    examIDs = new List<int>();
                    foreach (ScheduleApptType sc in schedApptTypes)
                        if(!sc.inactive) examIDs.Add(sc.typeid + 1);
                    examItems = convertExamsToItems(schedApptTypes);
                }

                foreach (Employee emp in emps)
                {
                    if (worker != null) worker.ReportProgress(20 + (40 * count / emps.Length));

                    try
                    {
                        OnlineProvider opro = toOnlineProvider(emp);

                        ProviderUserControl provUctrl;
                        if (providerList != null && providerList.Count > 0)
                        {
                            foreach (string provider in providerList)
                            {
                                // Same first-match substring test on "<id>N</id>" as in the batch
                                // method.
                                if (provider.Contains("<id>" + opro.id.ToString() + "</id>"))
                                {
                                    string last_name = System.Web.HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(provider, "T1"));
                                    if (!string.IsNullOrEmpty(last_name)) opro.last_name = last_name;

                                    string syeuser = CNIcomponent.getStrFromXML(provider, "syeuser");
                                    if (!string.IsNullOrEmpty(syeuser)) opro.username = syeuser;

                                    string syepass = CNIcomponent.getStrFromXML(provider, "syepass");
                                    if (!string.IsNullOrEmpty(syepass)) opro.password = syepass;

                                    opro.sortOrder = CNIcomponent.getIntFromXML(provider, "sort");
                                    opro.providerImageURL = System.Web.HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(provider, "T2"));
                                    opro.providerDescription = System.Web.HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(provider, "T3"));
                                    opro.providerActive = CNIcomponent.getBoolFromXML(provider, "active");
                                    // Providers beyond maxProviders active ones are switched to
                                    // inactive before upload.
                                    if (countActive == maxProviders) opro.providerActive = false;
                                    if (opro.providerActive) countActive++;
                                    string exams = CNIcomponent.getStrFromXML(provider, "exams");
                                    opro.providerExams = EasyApptManager.json2obj<List<int>>(exams);
                                    count++;
                                    // Each matched provider is uploaded immediately; a failure
                                    // inside addProvider lands in the catch below and affects only
                                    // this employee.
                                    addProvider(opro);
                                    break; //we found our match
                                }
                            }
                        }
                        else
                        {
                            count++;
                            // count is incremented first, so sort orders start at 1 and follow the
                            // employee order, e.g. the third employee handled gets 3.
                            opro.sortOrder = count;
                            // Every provider in this branch is given the same examIDs list object,
                            // not a copy.
                            opro.providerExams = examIDs;
                            // Active unless the cap is already reached; e.g. with maxProviders 3
                            // the first three employees are active and the rest inactive.
                            opro.providerActive = !(countActive == maxProviders);
                            if (opro.providerActive) countActive++;
                            addProvider(opro);
                        }

                        // examItems is null when a saved provider list exists, because it is only
                        // built in the branch above.
                        provUctrl = new ProviderUserControl(opro.providerActive, opro.sortOrder, opro.id, examItems, 
                            emp.getSchedName(), opro.last_name, opro.providerImageURL, opro.providerDescription, opro.username, opro.password);
                        newProviderList.Add(provUctrl.ToString());
                    }
                    catch (Exception err)
                    {
                        // The error is logged with its full exception text, shown to the user, and
                        // the manager is marked disconnected, but the loop still moves on to the
                        // next employee.
                        string msg = emp.getSchedName() + " encountered some errors. ";
                        log(NORMETOAdmin.ScheduleYourExamLogType.error, msg + Environment.NewLine + Logger.ExceptionString(err, false));
                        Logger.MessageBoxShow(msg + Environment.NewLine + err.Message, msg);
                        this.setDisconnected(true);
                    }
                }

                // As in the batch method, the built list is only stored when no ProviderList
                // setting existed at all.
                if (providerList == null)
                {
                    EasyApptSettings.setValue(EasyApptSettings.Settings.ProviderList, newProviderList, true);
                    saveStatusNow("ProvidersLastUpdateTime");
                }
                // Progress stops at 85 here; the finally block then releases the semaphore.
                if (worker != null) worker.ReportProgress(85);
            }
            finally
            {
                try
                {
                    EasyApptBean.changingConfiguration.Release();
                }
                catch (SemaphoreFullException) { }
            }
        }

        /// <summary>
        /// This method adds ONE provider and ALL of her Ongoing plans and plan exceptions.
        /// This method will delete all of the provider's plans and plan exceptions before adding them again
        /// </summary>
        private void addProvider(OnlineProvider p)
        {
            log(NORMETOAdmin.ScheduleYourExamLogType.INFO, "Upload provider:" + toString((OnlinePerson)p));
            // The provider record itself is always sent, whether active or not, and a failed send
            // throws before any plan work.
            if (!bean.addProvider(p, 5, EasyApptManager.sync_days_into_the_future)) throw new ApplicationException("Error adding Provider as USER on website");
            if (!p.providerActive) return; //no need to add the providers plans or exceptions
            // Appointment type definitions are read fresh on each call, once per provider.
            string locList = admin.readSchedPageDefs();
            ScheduleApptType[] sTypes = ScheduleApptType.getScheduleApptTypes(locList);

            //NOTE: locList and locations are not exactly the same
            List<string> locations = EasyApptSettings.getValue<List<string>>(EasyApptSettings.Settings.LocationList);
            List<OnlinePlanException> ongoingExceptions = new List<OnlinePlanException>();
            List<OnlinePlan> ongoingPlanList = new List<OnlinePlan>();

            // Plans and exceptions are built for each active location whose provider list is null
            // or contains this provider.
            foreach (string location in locations)
            {
                if (location.Contains("<active>1</active>")) //load the active locations
                {
                    string locProviders = CNIcomponent.getStrFromXML(location, "providers");
                    List<int> providersIDs = EasyApptManager.json2obj<List<int>>(locProviders);
                    if (providersIDs != null && !providersIDs.Contains(p.id))
                    {
                        continue; //selected locations don't require this provider
                    }

                    //load ongoing schedule plans
                    EmpSched[] locPlan = admin.getEmpScheds(p.id, DateTime.Today, null, CNIcomponent.getIntFromXML(location, "id"));
                    if (admin.getLocs(false, false).Length < 1) locPlan = admin.getEmpScheds(p.id, DateTime.Today, null, 1);
                    if (NORMETOAdmin.DebugMode) Logger.Write("empscheds count is " + locPlan.Length.ToString() + " and apptTypes count is " + sTypes.Length.ToString());
                    foreach (EmpSched empSched in locPlan)
                    {
                        // One plan per schedule and per active exam type the provider offers, e.g.
                        // 2 schedules and 3 offered types give 6 plans.
                        foreach (ScheduleApptType sType in sTypes)
                        {
                            if (sType.inactive) continue;
                            if (!p.providerExams.Contains(sType.typeid + 1)) continue; //selected exams don't require this provider
                            OnlinePlan newObj = new OnlinePlan();
                            newObj.locid = empSched.locid;
                            newObj.empid = p.id;
                            newObj.schedType = sType.typeid + 1;
                            newObj.from_date = empSched.day.HasValue ? empSched.day.Value : DateTime.Today;
                            newObj.plan = toOnlineProviderSchedule(empSched);

                            if (NORMETOAdmin.DebugMode) Logger.Write("Adding " + obj2json(newObj));
                            ongoingPlanList.Add(newObj);
                        }
                    }

                    //load one day plan exceptions
                    EmpSchedDay[] schedException = admin.getEmpSchedDays(p.id, DateTime.Today, null, null);
                    foreach (EmpSchedDay empSchedEx in schedException)
                    {
                        // An exception with no interval borrows the interval of the ongoing plan
                        // in force on its date, looked up among the plans collected so far.
                        if (!empSchedEx.interval.HasValue)
                        {
                            empSchedEx.interval = getOnlineProviderSchedule(ongoingPlanList, empSchedEx.date.GetValueOrDefault()).interval;
                        }
                        foreach (ScheduleApptType sType in sTypes)
                        {
                            if (sType.inactive) continue;
                            if (!p.providerExams.Contains(sType.typeid + 1)) continue; //selected exams don't require this provider
                            OnlinePlanException newObj = new OnlinePlanException();
                            newObj.locid = empSchedEx.locid;
                            newObj.empid = empSchedEx.empid;
                            newObj.schedType = sType.typeid + 1;
                            // A missing day defaults to today; the resulting date is then used to
                            // build the day's schedule.
                            if (!empSchedEx.day.HasValue) newObj.date = DateTime.Today; else newObj.date = empSchedEx.day;
                            newObj.daysplan = toOnlineProviderSchedule(empSchedEx, newObj.date.Value);
                            ongoingExceptions.Add(newObj);
                        }
                    }

                }
            }

            // The provider's existing remote plans are deleted before the new set is uploaded, so
            // a failure after the delete leaves the provider with no remote plans.
            try
            {
                try
                {
                    // ApplicationExceptions are rethrown unchanged, while any other exception is
                    // logged and wrapped, so the caller always receives an ApplicationException.
                    if (!bean.deletePlans(p.id)) throw new ApplicationException("Error deleting Providers ongoing schedule from website DB");
                }
                catch (ApplicationException err) //rethrow for correct reporting
                {
                    throw err;
                }
                catch (Exception err)
                {
                    log(NORMETOAdmin.ScheduleYourExamLogType.error, Logger.ExceptionString(err, false));
                    throw new ApplicationException("Error deleting Providers ongoing schedule from website DB", err);
                }

                // Fewer than 10 plans are added one by one so a failure points at a single plan;
                // 10 or more go up in one batch that must report every row.
                if (ongoingPlanList.Count < 10)
                {
                    //add each one individually for sake of debugging
                    foreach (OnlinePlan plan in ongoingPlanList)
                    {
                        try
                        {
                            if (!bean.addPlan(plan)) throw new ApplicationException("Error adding Providers ongoing schedule");
                        }
                        catch (ApplicationException err) //rethrow for correct reporting
                        {
                            throw err;
                        }
                        catch (Exception err)
                        {
                            log(NORMETOAdmin.ScheduleYourExamLogType.error, Logger.ExceptionString(err, false));
                            throw new ApplicationException("Error adding Providers ongoing schedule", err);
                        }
                    }
                }
                else
                {
                    try
                    {
                        if (bean.batchUpload(ongoingPlanList) != ongoingPlanList.Count) throw new ApplicationException("Error adding batch ongoing schedules");
                    }
                    catch (ApplicationException err) //rethrow for correct reporting
                    {
                        throw err;
                    }
                    catch (Exception err)
                    {
                        log(NORMETOAdmin.ScheduleYourExamLogType.error, Logger.ExceptionString(err, false));
                        throw new ApplicationException("Error adding batch ongoing schedules", err);
                    }
                }
            }
            catch (ApplicationException err) //rethrow for correct reporting
            {
                throw err;
            }
            catch (Exception err)
            {
                log(NORMETOAdmin.ScheduleYourExamLogType.error, Logger.ExceptionString(err, false));
                throw new ApplicationException("Error adding Providers Schedule Ongoing Plan to Appointment website", err);
            }
            //done with providers plans

            try
            {
                try
                {
                    // Exceptions follow the same delete-then-upload order as the plans and are
                    // only touched after the plans have succeeded.
                    if (!bean.deletePlanExceptions(p.id)) throw new ApplicationException("Error deleteing Providers schedule exceptions from website");
                }
                catch (ApplicationException err) //rethrow for correct reporting
                {
                    throw err;
                }
                catch (Exception err)
                {
                    log(NORMETOAdmin.ScheduleYourExamLogType.error, Logger.ExceptionString(err, false));
                    throw new ApplicationException("Error deleteing Providers schedule exceptions from website", err);
                }

                try
                {
                    // With no exceptions the delete still runs, leaving the provider with none on
                    // the website.
                    if (ongoingExceptions.Count > 0)
                        if(bean.batchUpload(ongoingExceptions) != ongoingExceptions.Count) throw new ApplicationException("Error adding Providers Schedule Exceptions to website");
                }
                catch (ApplicationException err) //rethrow for correct reporting
                {
                    throw err;
                }
                catch (Exception err)
                {
                    log(NORMETOAdmin.ScheduleYourExamLogType.error, Logger.ExceptionString(err, false));
                    throw new ApplicationException("Error adding Providers Schedule Exceptions to website", err);
                }
            }
            catch (ApplicationException err) //rethrow for correct reporting
            {
                throw err;
            }
            catch (Exception err)
            {
                log(NORMETOAdmin.ScheduleYourExamLogType.error, Logger.ExceptionString(err, false));
                throw new ApplicationException("Error adding Providers Schedule Exceptions to Appointment website", err);
            }
        }

        /// <summary>
        /// Builds ongoing plans from today for one provider, one per schedule and per active exam
        /// type the provider offers. Schedules are first read with no location filter; only when
        /// admin.getLocs returns no locations are they re-read for locid.
        /// </summary>
        private List<OnlinePlan> toProviderPlans(OnlineProvider p, int locid)
        {
            List<OnlinePlan> plans = new List<OnlinePlan>();

            EmpSched[] locPlan = admin.getEmpScheds(p.id, DateTime.Today, null, null);
            if (admin.getLocs(false, false).Length < 1) locPlan = admin.getEmpScheds(p.id, DateTime.Today, null, locid);
            string apptDefs = admin.readSchedPageDefs();
            ScheduleApptType[] schedApptTypes = ScheduleApptType.getScheduleApptTypes(apptDefs);
            foreach (EmpSched empSched in locPlan)
            {
                foreach (ScheduleApptType sType in schedApptTypes)
                {
                    if (sType.inactive) continue;
                    if (!p.providerExams.Contains(sType.typeid + 1)) continue; //selected exams don't require this provider
                    OnlinePlan newObj = new OnlinePlan();
                    newObj.locid = empSched.locid;
                    newObj.empid = p.id;
                    newObj.schedType = sType.typeid + 1;
                    newObj.from_date = empSched.day.HasValue ? empSched.day.Value : DateTime.Today;
                    newObj.plan = toOnlineProviderSchedule(empSched);
                    plans.Add(newObj);
                }
            }

            return plans;
        }

        /// <summary>
        /// Builds one-day exceptions from today for one person at one location, one per exception
        /// day and per active appointment type. Unlike the plans, these are not filtered by the
        /// provider's exam list.
        /// </summary>
        private List<OnlinePlanException> toProviderPlanExceptions(OnlinePerson p, int locid)
        {
            string apptDefs = admin.readSchedPageDefs();
            ScheduleApptType[] schedApptTypes = ScheduleApptType.getScheduleApptTypes(apptDefs);
            EmpSchedDay[] schedException = admin.getEmpSchedDays(p.id, DateTime.Today, null, locid);
            List<OnlinePlanException> exceptions = new List<OnlinePlanException>();
            foreach (EmpSchedDay empSchedEx in schedException)
            {
                foreach (ScheduleApptType sType in schedApptTypes)
                {
                    if (sType.inactive) continue;
                    OnlinePlanException newObj = new OnlinePlanException();
                    newObj.locid = empSchedEx.locid;
                    newObj.empid = empSchedEx.empid;
                    newObj.schedType = sType.typeid+1;
                    if (!empSchedEx.day.HasValue) newObj.date = DateTime.Today; else newObj.date = empSchedEx.day;
                    newObj.daysplan = toOnlineProviderSchedule(empSchedEx, newObj.date.Value);
                    exceptions.Add(newObj);
                }
            }

            return exceptions;
        }

        /// <summary>
        /// Returns the plan of the ongoing entry with the latest from_date strictly before the
        /// given date, falling back to the earliest entry, or to an empty schedule for an empty
        /// list. For entries starting on day 1 and day 10, a date of day 10 gives the day 1 plan, a
        /// date of day 11 gives the day 10 plan, and a date before day 1 also gives the day 1 plan.
        /// </summary>
        public OnlineProviderSchedule getOnlineProviderSchedule(List<OnlinePlan> ongoing, DateTime date)
        {
            // The caller's list is sorted in place by from_date, ascending; the comparison reads
            // from_date.Value, so each entry needs a from_date.
            ongoing.Sort(new Comparison<OnlinePlan>((OnlinePlan x, OnlinePlan y) =>
            {
                return x.from_date.Value.CompareTo(y.from_date.Value);
            }));
            // Scanning from the end finds the latest qualifying start date first.
            for (int i = ongoing.Count - 1; i > -1; i--)
            {
                if (ongoing[i].from_date.HasValue && ongoing[i].from_date < date) return ongoing[i].plan;
            }
            if (ongoing.Count > 0) return ongoing[0].plan;
            else return new OnlineProviderSchedule();
        }

        /// <summary>
        /// Fetches the providers stored on the website without progress reporting.
        /// </summary>
        public OnlinePerson[] getOnlineProviders()
        {
            return getOnlineProviders(null, null);
        }

        public OnlinePerson[] getOnlineProviders(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = null;
            if (sender != null)
            {
                worker = (BackgroundWorker)sender;
                worker.ReportProgress(20, "Providers");
            }

            // A null result from the website call is turned into an ApplicationException; an empty
            // array is returned as it is.
            OnlinePerson[] onPeople = bean.getProviders();
            if (onPeople == null) throw new ApplicationException("Error getting providers from Appointment website");
            return onPeople;
        }

        /// <summary>
        /// Lists every 5-minute start time from the start time in tags a (hour) and b (minute) up
        /// to, but not including, the end time in tags c and d. An hour of 0 is treated as unset,
        /// so the start defaults to 6 and the end to 22. For a=8, b=0, c=9, d=0 the result is 12
        /// entries, "8:00 AM" through "8:55 AM".
        /// </summary>
        public static List<string> getSlots(string sDefs)
        {
            List<string> times = new List<string>();
            int hour1 = CNIcomponent.getIntFromXML(sDefs, "a"); if (hour1 == 0) hour1 = 6;
            int min1 = CNIcomponent.getIntFromXML(sDefs, "b");
            int hour2 = CNIcomponent.getIntFromXML(sDefs, "c"); if (hour2 == 0) hour2 = 22;
            int min2 = CNIcomponent.getIntFromXML(sDefs, "d");
            int mins = 5;
            // The fixed calendar day is only a carrier for the time of day; only the hours and
            // minutes matter.
            DateTime t1 = new DateTime(1900, 1, 1, hour1, min1, 0, 0);
            DateTime t2 = new DateTime(1900, 1, 1, hour2, min2, 0, 0);
            while (t1 < t2)
            {
                // Formats as 12-hour time with an unpadded hour, e.g. 13:05 becomes "1:05 PM".
                times.Add(t1.ToString("h:mm tt"));//this is the website json time format (not for buffer)
                t1 = t1.AddMinutes(mins);
            }

            return times;
        }

        /// <summary>
        /// Decides from the status XML whether the appointment types changed after the last upload.
        /// No upload time means an upload is needed; an upload time without a last-update time is
        /// treated as unchanged and the upload time is stored as the last-update time.
        /// </summary>
        private bool appttypesChangedSinceLastUpdate(string status)
        {
            string upTime = CNIcomponent.getStrFromXML(status, "AptTypUploadTime");
            if (string.IsNullOrEmpty(upTime)) return true; //upload has never happened.

            string lastTime = CNIcomponent.getStrFromXML(status, "AptTypLastUpdateTime");
            if (string.IsNullOrEmpty(lastTime))
            {
                saveStatusInfo("AptTypLastUpdateTime", upTime); //All status fields should be initialized when upload occurs
                return false; //changes not possible
            }

            // Both stamps are parsed with DateTime.Parse; a value that does not parse throws here.
            return DateTime.Parse(lastTime) > DateTime.Parse(upTime);
        }

        /// <summary>
        /// Re-uploads the appointment types when the status shows they changed since the last
        /// upload. The upload time is stamped before the work starts, so a failure further on does
        /// not cause a retry on the next call.
        /// </summary>
        public void resetApptTypes(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = null;
            if (sender != null)
            {
                worker = (BackgroundWorker)sender;
                worker.ReportProgress(0, "Appointment Types");
            }
            string currentStatus = readStatusInfo();
            if (appttypesChangedSinceLastUpdate(currentStatus))
            {
                saveStatusNow("AptTypUploadTime");
                if (worker != null) worker.ReportProgress(20);

                // For the V2016 GUI exactly two types are published, taken from the local
                // definitions and stored both in the settings and on the website; otherwise the
                // general addApptTypes path runs.
                if (CrystalGUI.currentVersion == CrystalGUI.Version.V2016)
                {
                    string apptDefs = admin.readSchedPageDefs();
                    ScheduleApptType[] schedApptTypes = ScheduleApptType.getScheduleApptTypes(apptDefs);
                    // With fewer than two definitions nothing is stored or uploaded, and the
                    // method returns straight away, before the final progress report and
                    // closeConnection.
                    if(schedApptTypes.Length < 2) return;

                    //set the settings
                    int ieg = 0;
                    // The first two definitions are the defaults; a definition whose text is
                    // exactly "EG New" or "CL New" replaces the matching default and gets sort
                    // order 1 or 2.
                    int icl = 1;
                    EA_Service egwp = new EA_Service(schedApptTypes[ieg]);
                    EA_Service clwp = new EA_Service(schedApptTypes[icl]);
                    foreach (ScheduleApptType sc in schedApptTypes)
                    {
                        if("EG New".Equals(sc.text))
                        {
                            egwp = new EA_Service(sc);
                            egwp.sortOrder = 1;
                        }
                        if ("CL New".Equals(sc.text))
                        {
                            clwp = new EA_Service(sc);
                            clwp.sortOrder = 2;
                        }                        
                    }
                    // The published names and empty descriptions replace the local ones on the
                    // copies only; the definitions read from admin keep their text.
                    egwp.text = System.Web.HttpUtility.HtmlDecode("Eye Exam");
                    egwp.description = string.Empty;
                    clwp.text = System.Web.HttpUtility.HtmlDecode("Eye Exam with Contacts");
                    clwp.description = string.Empty;
                    // Each stored entry pairs the local name of the type at index 0 or 1 with the
                    // published name, even when "EG New" or "CL New" supplied the published type.
                    OverrideControl2 sycCtrl = new OverrideControl2(true, egwp.sortOrder, egwp.typeid + 1, schedApptTypes[ieg].text, egwp.text, egwp.description, "Description");
                    OverrideControl2 syeCtrl = new OverrideControl2(true, clwp.sortOrder, clwp.typeid + 1, schedApptTypes[icl].text, clwp.text, clwp.description, "Description");
                    List<string> appttypes = new List<string>();
                    appttypes.Add(sycCtrl.ToString());
                    appttypes.Add(syeCtrl.ToString());

                    try
                    {
                        // The settings write is guarded by the shared semaphore like the provider
                        // uploads, and released in finally with SemaphoreFullException swallowed.
                        EasyApptBean.changingConfiguration.WaitOne(EasyApptBean.configurationTimeout);
                        EasyApptSettings.setValue(EasyApptSettings.Settings.ApptTypeList, appttypes, true);
                    }
                    finally
                    {
                        try
                        {
                            EasyApptBean.changingConfiguration.Release();
                        }
                        catch (SemaphoreFullException) { }
                    }

                    List<ScheduleApptType> l = new List<ScheduleApptType>();
                    l.Add(egwp);
                    l.Add(clwp);
                    // Only the two published types are sent to the website, with the worker passed
                    // on for progress.
                    setOnlineApptTypes(l.ToArray(), worker);
                }                
                else
                {
                    try
                    {
                        // Failures here are only logged, so the method still reports 100 and
                        // closes the connection.
                        addApptTypes(sender, e);
                    }
                    catch (Exception err) { Logger.WriteError(err); }
                }
            }
            if (worker != null) worker.ReportProgress(100);
            closeConnection();
        }
    }
}
