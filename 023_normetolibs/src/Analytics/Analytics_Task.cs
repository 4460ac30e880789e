/*
 * Runs two background analytics jobs and shows one-question survey prompts, storing each answer
 * locally and optionally uploading it. run takes the action list from an Analytics_TaskData and,
 * for the customer and machine actions, follows the same pattern. It reads a serialized sync
 * record from INI storage and decides whether an update is due. It then claims the record by
 * writing an incremented ownership token, re-reads it, and only does the work if the re-read claim
 * still passes shouldRunUpdate2. attemptAnalyticsPrompt filters a category and subcategory pair
 * down to six supported questions, skips it when it was already answered or does not apply, shows
 * the dialog on the UI thread, inserts the answer, and optionally starts a second task to upload
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using normeto.opti.utilities;
using System.Windows.Forms;

/// <summary>
/// Overridden NORMETO utilities
/// </summary>
namespace normeto.libs.Analytics
{
    /// <summary>
    /// This is a specific implementation of NORMETOTask, which should be used in every application as the basis for performing
    /// a task in a background thread.
    /// </summary>
    public class Analytics_Task : NORMETOTask
    {
        /// <summary>
        /// Holds no state; both entry points are static and get everything from the task data
        /// passed in.
        /// </summary>
        public Analytics_Task()
        {

        }//

        /// <summary>
        /// Handles the customer action first and the machine action second, and each is
        /// independent, so one call can run either, both or neither depending on actionList.
        /// </summary>
        public static void run(NORMETOTaskData data)
        {
            // A null argument or any task data that is not an Analytics_TaskData throws a plain
            // Exception before any work starts.
            if (data == null || !(data is Analytics_TaskData))
                throw new Exception();
            Analytics_TaskData data2 = (Analytics_TaskData)data;

            // A null or empty action list is a normal no-op, not an error.
            if (!ValneVo.NotNullOrEmpty(data2.actionList))
                return;

            // The two sync records are kept in separate storage: the customer one through
            // getINIData with the Analytics FID type, the machine one through IniSettings.
            CustomerAnalyticsSyncObject customerAnalyticsSync = null;
            MachineAnalyticsSyncObject machineAnalyticsSync = null;
            // The host name is read once and used both to claim ownership and to check the claim
            // after re-reading.
            string hostName = NORMETOAdmin.getHostName();
            // These hold the token value this run wrote, so the re-read record can be checked
            // against this run's own claim rather than whatever was stored before.
            long ownershipTokenCC = 0;
            long ownershipTokenMC = 0;

            if (data2.actionList.Contains(Analytics_TaskData.AnalyticsAction.UpdateCustomerAnalytics))
            {
                // When the stored string deserializes to null, a fresh record is created and the
                // update runs without consulting shouldRunUpdate.
                string syncObjStr = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Analytics);
                customerAnalyticsSync = NORMETOAdmin.XmlDeserializeFromString<CustomerAnalyticsSyncObject>(syncObjStr);
                bool shouldRunUpdate = false;
                if (customerAnalyticsSync == null)
                {
                    customerAnalyticsSync = new CustomerAnalyticsSyncObject();
                    shouldRunUpdate = true;
                }
                else
                    shouldRunUpdate = customerAnalyticsSync.shouldRunUpdate(NORMETOClock.getNow());

                if (shouldRunUpdate)
                {
                    // Claims the record before doing any work: sets this host and the ownership
                    // flag, clears lastUpdate and complete to mark the update as in progress, and
                    // bumps the token (a stored token of 4 becomes 5 and ownershipTokenCC is 5).
                    customerAnalyticsSync.hostName = hostName;
                    customerAnalyticsSync.ownershipTaken = true;
                    customerAnalyticsSync.lastUpdate = null;
                    // lastStatusUpdate takes getWStime, while lastUpdate on success takes
                    // NORMETOClock.getNow, so the two fields come from different clock calls.
                    customerAnalyticsSync.lastStatusUpdate = NORMETOAdmin.Admin.getWStime();
                    customerAnalyticsSync.ownershipToken++;
                    customerAnalyticsSync.complete = false;
                    ownershipTokenCC = customerAnalyticsSync.ownershipToken;
                    NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.Analytics, NORMETOAdmin.XmlSerializeToString(customerAnalyticsSync));

                    // Re-reads what was just written so that the decision rests on the stored
                    // record, not on the local copy; the work proceeds only if shouldRunUpdate2
                    // returns true for this host, an ownership flag of true and the token written
                    // above.
                    syncObjStr = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Analytics);
                    customerAnalyticsSync = NORMETOAdmin.XmlDeserializeFromString<CustomerAnalyticsSyncObject>(syncObjStr);
                    // If the re-read gives null, shouldRunUpdate keeps its earlier true value, but
                    // the null check below still skips the work.
                    if (customerAnalyticsSync != null)
                        shouldRunUpdate = customerAnalyticsSync.shouldRunUpdate2(hostName, true, ownershipTokenCC, null);
                    if (shouldRunUpdate)
                        if (customerAnalyticsSync != null)
                        {
                            // Builds the current customer analytics snapshot from the local
                            // system; it is written as one row either way.
                            CustomerAnalytics customerAnalytics = CustomerAnalytics.getFromSystem();
                            CustomerAnalytics.ListContainer customerAnalyticsList = new CustomerAnalytics.ListContainer();
                            // An existing row for this practice's gartelixid decides between
                            // update and insert.
                            customerAnalyticsList.select(NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates().gartelixid, null);
                            // success reflects only the insert or update of this row; the three
                            // uploads below run whatever it returns, and their outcome does not
                            // feed into success.
                            bool success = false;
                            if (CustomerAnalytics.ListContainer.NotNullOrEmpty(customerAnalyticsList))
                                success = customerAnalytics.sqlUpdate<CustomerAnalytics>();
                            else
                                success = customerAnalytics.sqlInsert<CustomerAnalytics>();
                            DateTime now = NORMETOAdmin.Admin.getWStime();
                            // The monthly granular upload covers the two years up to the current
                            // getWStime, so a run at time T sends the range from T minus two years
                            // to T.
                            CustomerAnalytics_Granular_ByMonth_Web.getFromSystemAndUpload(now.AddYears(-2), now);
                            CustomerAnalytics_Survey_ByEmpAndDay_Web.getFromSystemAndUpload();
                            CustomerAnalytics_Action_Web.getFromSystemAndUpload();
                                // On failure both timestamps are cleared and complete stays false;
                                // on success lastUpdate and complete record the finish.
                                if (!success)
                                {
                                    customerAnalyticsSync.lastUpdate = null;
                                    customerAnalyticsSync.lastStatusUpdate = null;
                                    customerAnalyticsSync.complete = false;
                                }
                                else
                                {
                                    customerAnalyticsSync.lastUpdate = NORMETOClock.getNow();
                                    customerAnalyticsSync.complete = true;
                                }
                                // Ownership is released in both cases by clearing the host name
                                // and the flag, then the record is written back under the same INI
                                // FID type.
                                customerAnalyticsSync.hostName = string.Empty;
                                customerAnalyticsSync.ownershipTaken = false;
                                NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.Analytics, NORMETOAdmin.XmlSerializeToString(customerAnalyticsSync));
                        }
                }
            }

            // The machine block keeps the same claim, re-read and verify sequence as the customer
            // block, but stores its record through IniSettings.ClientMachine_Analytics.
            if (data2.actionList.Contains(Analytics_TaskData.AnalyticsAction.UpdateMachineAnalytics))
            {
                string syncObjStr = IniSettings.GetIniValue<string>(IniSettings.Settings.ClientMachine_Analytics);
                machineAnalyticsSync = NORMETOAdmin.XmlDeserializeFromString<MachineAnalyticsSyncObject>(syncObjStr);
                bool shouldRunUpdate = false;
                // A missing or unreadable record starts fresh under this host and the update runs
                // without consulting shouldRunUpdate.
                if (machineAnalyticsSync == null)
                {
                    machineAnalyticsSync = new MachineAnalyticsSyncObject();
                    machineAnalyticsSync.hostName = hostName;
                    shouldRunUpdate = true;
                }
                else
                {
                    // An empty stored host name is simply adopted, keeping the existing timestamps
                    // and token.
                    if (string.IsNullOrEmpty(machineAnalyticsSync.hostName))
                        machineAnalyticsSync.hostName = hostName;
                    else if (!string.Equals(machineAnalyticsSync.hostName, hostName))
                    {
                        machineAnalyticsSync.hostName = hostName;
                        machineAnalyticsSync.lastUpdate = null;
                        machineAnalyticsSync.lastStatusUpdate = null;
                        machineAnalyticsSync.ownershipTaken = false;
                        machineAnalyticsSync.ownershipToken = 0;
                        machineAnalyticsSync.complete = false;
                    }
                    // After any reset, shouldRunUpdate decides from the record's current state and
                    // the current clock value.
                    shouldRunUpdate = machineAnalyticsSync.shouldRunUpdate(NORMETOClock.getNow());
                }

                if (shouldRunUpdate)
                {
                    // Same claim as the customer block: this host, ownership true, lastUpdate
                    // cleared, token incremented and kept in ownershipTokenMC, then written.
                    machineAnalyticsSync.hostName = hostName;
                    machineAnalyticsSync.ownershipTaken = true;
                    machineAnalyticsSync.lastUpdate = null;
                    machineAnalyticsSync.lastStatusUpdate = NORMETOAdmin.Admin.getWStime();
                    machineAnalyticsSync.ownershipToken++;
                    machineAnalyticsSync.complete = false;
                    ownershipTokenMC = machineAnalyticsSync.ownershipToken;
                    IniSettings.SetIniValue(IniSettings.Settings.ClientMachine_Analytics, NORMETOAdmin.XmlSerializeToString(machineAnalyticsSync));

                    // The decision rests on the stored value: shouldRunUpdate2 is checked against
                    // the host and the token just written, and a null re-read skips the work.
                    syncObjStr = IniSettings.GetIniValue<string>(IniSettings.Settings.ClientMachine_Analytics);
                    machineAnalyticsSync = NORMETOAdmin.XmlDeserializeFromString<MachineAnalyticsSyncObject>(syncObjStr);
                    if (machineAnalyticsSync != null)
                        shouldRunUpdate = machineAnalyticsSync.shouldRunUpdate2(hostName, true, ownershipTokenMC, null);
                    if (shouldRunUpdate)
                        if (machineAnalyticsSync != null)
                        {
                            MachineAnalytics machineAnalytics = MachineAnalytics.getFromSystem();
                            // Unlike the customer block there is no select here; an update is
                            // tried first and an insert only if the update returns false, so
                            // success is false only when both fail.
                            bool success = true;
                            if (!machineAnalytics.sqlUpdate<MachineAnalytics>())
                                if (!machineAnalytics.sqlInsert<MachineAnalytics>())
                                    success = false;
                            if (success)
                            {
                                machineAnalyticsSync.lastUpdate = NORMETOClock.getNow();
                                machineAnalyticsSync.complete = true;
                            }
                            else
                            {
                                machineAnalyticsSync.lastUpdate = null;
                                machineAnalyticsSync.lastStatusUpdate = null;
                                machineAnalyticsSync.complete = false;
                            }
                            // Ownership is released but the host name is kept, which the host
                            // check at the top of this block relies on in the next run.
                            machineAnalyticsSync.ownershipTaken = false;
                            IniSettings.SetIniValue(IniSettings.Settings.ClientMachine_Analytics, NORMETOAdmin.XmlSerializeToString(machineAnalyticsSync));
                        }
                }
            }
        }//

        /// <summary>
        /// Must be called with an Analytics_TaskData holding empid, date, category and subCategory;
        /// it returns early and silently whenever the question does not apply or was already
        /// answered.
        /// </summary>
        public static void attemptAnalyticsPrompt(NORMETOTaskData data)
        {
            if (data == null || !(data is Analytics_TaskData))
                throw new Exception();
            Analytics_TaskData data2 = (Analytics_TaskData)data;
            string freeTextValue = null;
            // category and subCategory arrive as plain ints; the subcategory is cast only into the
            // enum that matches the category, and the other two stay None.
            SurveyCategories.Category cat = (SurveyCategories.Category)data2.category;
            SurveyCategories.MIPS_Attestation_SubCategory attestationSubcat = SurveyCategories.MIPS_Attestation_SubCategory.None;
            SurveyCategories.Immunization_Registries_SubCategory immRegsSubcat = SurveyCategories.Immunization_Registries_SubCategory.None;
            SurveyCategories.GarteLix_API_SubCategory APISubcat = SurveyCategories.GarteLix_API_SubCategory.None;
            if (cat.Equals(SurveyCategories.Category.MIPS_Attestation))
                attestationSubcat = (SurveyCategories.MIPS_Attestation_SubCategory)data2.subCategory;
            else if (cat.Equals(SurveyCategories.Category.Immunization_Registries))
                immRegsSubcat = (SurveyCategories.Immunization_Registries_SubCategory)data2.subCategory;
            else if (cat.Equals(SurveyCategories.Category.GarteLix_API))
                APISubcat = (SurveyCategories.GarteLix_API_SubCategory)data2.subCategory;
            // Only six pairs go any further: the two MIPS questions, the two immunization registry
            // questions and the two API questions; any other pair does nothing.
            if ((cat.Equals(SurveyCategories.Category.MIPS_Attestation) && (
                    attestationSubcat.Equals(SurveyCategories.MIPS_Attestation_SubCategory.IsAttesting) ||
                    attestationSubcat.Equals(SurveyCategories.MIPS_Attestation_SubCategory.ReasonForAttestation)
                 )) ||
                    (cat.Equals(SurveyCategories.Category.Immunization_Registries) && (
                    immRegsSubcat.Equals(SurveyCategories.Immunization_Registries_SubCategory.Are_Immunization_Registries_Connected) ||
                    immRegsSubcat.Equals(SurveyCategories.Immunization_Registries_SubCategory.Number_Immunization_Registries_Connected)
                 )) ||
                    (cat.Equals(SurveyCategories.Category.GarteLix_API) && (
                    APISubcat.Equals(SurveyCategories.GarteLix_API_SubCategory.Are_3rd_Parties_Connected) ||
                    APISubcat.Equals(SurveyCategories.GarteLix_API_SubCategory.Number_3rd_Parties_Connected)
                 )))
            {
                // The registry and API questions are skipped on a machine with no sign of use,
                // meaning the return happens only when both counts below are zero.
                if ((cat.Equals(SurveyCategories.Category.Immunization_Registries) && (
                        immRegsSubcat.Equals(SurveyCategories.Immunization_Registries_SubCategory.Are_Immunization_Registries_Connected) ||
                        immRegsSubcat.Equals(SurveyCategories.Immunization_Registries_SubCategory.Number_Immunization_Registries_Connected)
                    )) ||
                        (cat.Equals(SurveyCategories.Category.GarteLix_API) && (
                        APISubcat.Equals(SurveyCategories.GarteLix_API_SubCategory.Are_3rd_Parties_Connected) ||
                        APISubcat.Equals(SurveyCategories.GarteLix_API_SubCategory.Number_3rd_Parties_Connected)
                    )))
                {
                    // These three action and subaction pairs are the local actions that count as
                    // evidence of use for the registry and API questions.
                    CustomerAnalytics_Action_Local.ObjSqlHandler customerAnalyticsActionObjHandler = new CustomerAnalytics_Action_Local.ObjSqlHandler();
                    List<CustomerAnalytics_Action_Local> actions = new List<CustomerAnalytics_Action_Local>();
                    actions.Add(new CustomerAnalytics_Action_Local(
                        (int)CustomerAnalytics_Action_Local.Action.PatientsWELComes, (int)CustomerAnalytics_Action_Local.SubAction.None));
                    actions.Add(new CustomerAnalytics_Action_Local(
                        (int)CustomerAnalytics_Action_Local.Action.PatientsWELComes, (int)CustomerAnalytics_Action_Local.SubAction.EDIT));
                    actions.Add(new CustomerAnalytics_Action_Local(
                        (int)CustomerAnalytics_Action_Local.Action.EXPORT_OUT, (int)CustomerAnalytics_Action_Local.SubAction.Immunization_Data));

                    // Both conditions apply together: entity type equal to SendingProvider and
                    // Active equal to true.
                    SqlQueryConditionCollection conditions = new SqlQueryConditionCollection();
                    SqlColumn column = new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.EntityType), 14, SqlColumn.DataType.Int32);
                    conditions.setColumn(new SqlQueryCondition(new SqlColumnValue(column, (int)HL7BaseEntity.EntityType.SendingProvider),
                        SqlQueryCondition.Operator.EqualTo));
                    column = new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.Active), 15, SqlColumn.DataType.Bool);
                    conditions.setColumn(new SqlQueryCondition(new SqlColumnValue(column, true), SqlQueryCondition.Operator.EqualTo));

                    // The action count looks back two years from data2.date, so asking on date D
                    // counts actions since D minus two years.
                    if ((customerAnalyticsActionObjHandler.getCount(actions, data2.date.AddYears(-2), data2.threadWrap) < 1) &&
                        (NORMETOAdmin.Admin.hl7ServiceSelect_getCount(RensaFen.DatabaseLocation.Local, conditions, data2.threadWrap) < 1))
                        return;
                }

                // prevSurvey stays null unless prePopulateWithPrevious is set and a previous
                // answer is found; it supplies the preselected option.
                CustomerAnalytics_Survey_ByEmpAndDay_Local prevSurvey = null;
                if (cat.Equals(SurveyCategories.Category.MIPS_Attestation) && (
                    attestationSubcat.Equals(SurveyCategories.MIPS_Attestation_SubCategory.IsAttesting) ||
                    attestationSubcat.Equals(SurveyCategories.MIPS_Attestation_SubCategory.ReasonForAttestation))
                    )
                {
                    CustomerAnalytics_Survey_ByEmpAndDay_Local.ObjSqlHandler handler = new CustomerAnalytics_Survey_ByEmpAndDay_Local.ObjSqlHandler();
                    // A MIPS question already answered by this employee for this category,
                    // subcategory and date ends the call.
                    if (handler.getCount(data2.empid, data2.category, data2.subCategory, data2.date, data.threadWrap) > 0)
                        return;
                    if (data2.prePopulateWithPrevious)
                    {
                        CustomerAnalytics_Survey_ByEmpAndDay_Local.ListContainer surveys = new CustomerAnalytics_Survey_ByEmpAndDay_Local.ListContainer();
                        // When select returns true, the first row in the list is taken as the
                        // previous answer; if it falls on the same calendar day as data2.date, the
                        // question is not asked again.
                        if (surveys.select(data2.empid, data2.category, data2.subCategory, data2.date, true, data.threadWrap))
                        {
                            prevSurvey = surveys.list[0];
                            if (prevSurvey.date.Value.Year.Equals(data2.date.Year) &&
                                prevSurvey.date.Value.Month.Equals(data2.date.Month) &&
                                prevSurvey.date.Value.Day.Equals(data2.date.Day))
                                return;
                        }
                    }
                }
                else if ((cat.Equals(SurveyCategories.Category.Immunization_Registries) && (
                    immRegsSubcat.Equals(SurveyCategories.Immunization_Registries_SubCategory.Are_Immunization_Registries_Connected) ||
                    immRegsSubcat.Equals(SurveyCategories.Immunization_Registries_SubCategory.Number_Immunization_Registries_Connected)
                    )) ||
                    (cat.Equals(SurveyCategories.Category.GarteLix_API) && (
                    APISubcat.Equals(SurveyCategories.GarteLix_API_SubCategory.Are_3rd_Parties_Connected) ||
                    APISubcat.Equals(SurveyCategories.GarteLix_API_SubCategory.Number_3rd_Parties_Connected)
                    ))
                    )
                {
                    CustomerAnalytics_Survey_ByEmpAndDay_Local.ObjSqlHandler handler = new CustomerAnalytics_Survey_ByEmpAndDay_Local.ObjSqlHandler();
                    // The registry and API check passes no employee id and a date one year back,
                    // so it is not tied to the current employee; a count above zero ends the call.
                    if (handler.getCount2(null, data2.category, data2.subCategory, data2.date.AddYears(-1), data.threadWrap) > 0)
                        return;
                    if (data2.prePopulateWithPrevious)
                    {
                        CustomerAnalytics_Survey_ByEmpAndDay_Local.ListContainer surveys = new CustomerAnalytics_Survey_ByEmpAndDay_Local.ListContainer();
                        if (surveys.select(null, data2.category, data2.subCategory, data2.date, true, data.threadWrap))
                        {
                            prevSurvey = surveys.list[0];
                            if (prevSurvey.date.Value.Year.Equals(data2.date.Year) &&
                                prevSurvey.date.Value.Month.Equals(data2.date.Month) &&
                                prevSurvey.date.Value.Day.Equals(data2.date.Day))
                                return;
                        }
                    }
                }
                // The previous numeric answer is cast to int and used as the preselected option
                // index, so it only works for option lists whose order stays the same.
                int? prevSelIndex = null;
                if (prevSurvey != null)
                    prevSelIndex = (int)prevSurvey.numericValue;

                if (cat.Equals(SurveyCategories.Category.MIPS_Attestation))
                {
                    if (attestationSubcat.Equals(SurveyCategories.MIPS_Attestation_SubCategory.IsAttesting))
                    {
                        // The dialog is invoked on the UI thread through mainPageCntrl, because
                        // the insert further down reads data2.result and freeTextValue set inside
                        // the delegate.
                        UIHelper.UIThreadInvokeSync(
                            NORMETOAdmin.mainPageCntrl,
                            (MethodInvoker)delegate
                            {
                                // The stored result is the option index, so Yes, Not Sure and No
                                // map to 0, 1 and 2; reordering these options would change the
                                // meaning of stored answers and of prevSelIndex.
                                data2.result = SurveyBox.ShowBox(SurveyBox.Mode.SelectSingleOption, "MIPS Attestation Survey", "Are you going to be attesting for MIPS?",
                                    new string[3] { "Yes", "Not Sure", "No" },
                                    prevSelIndex, true, out freeTextValue);
                            }
                        );
                    }
                    else if (attestationSubcat.Equals(SurveyCategories.MIPS_Attestation_SubCategory.ReasonForAttestation))
                    {
                        UIHelper.UIThreadInvokeSync(
                            NORMETOAdmin.mainPageCntrl,
                            (MethodInvoker)delegate
                            {
                                // This list has four options, so its indices run from 0 to 3 and
                                // differ from the three-option questions.
                                data2.result = SurveyBox.ShowBox(SurveyBox.Mode.SelectSingleOption, "MIPS Attestation Survey", "Why are you attesting for MIPS?",
                                    new string[] { "Required", "Future Requirement", "Interest", "Other" },
                                    prevSelIndex, true, out freeTextValue);
                            }
                        );
                    }
                }
                else if (cat.Equals(SurveyCategories.Category.Immunization_Registries))
                {
                    if (immRegsSubcat.Equals(SurveyCategories.Immunization_Registries_SubCategory.Are_Immunization_Registries_Connected))
                    {
                        UIHelper.UIThreadInvokeSync(
                            NORMETOAdmin.mainPageCntrl,
                            (MethodInvoker)delegate
                            {
                                // The registry and API questions add postSurveyWarning_str after a
                                // blank line; the MIPS questions do not.
                                data2.result = SurveyBox.ShowBox(SurveyBox.Mode.SelectSingleOption, "Immunization Registries Survey",
                                    "Are there any immunization registries pulling data from your GarteLix database?" + Environment.NewLine + Environment.NewLine + postSurveyWarning_str,
                                    new string[3] { "Yes", "Not Sure", "No" },
                                    prevSelIndex, true, out freeTextValue);
                            }
                        );
                    }
                    else if (immRegsSubcat.Equals(SurveyCategories.Immunization_Registries_SubCategory.Number_Immunization_Registries_Connected))
                    {
                        // The numeric answer is stored in data2.result like an option index, and
                        // the uploaded row carries the same value.
                        UIHelper.UIThreadInvokeSync(
                            NORMETOAdmin.mainPageCntrl,
                            (MethodInvoker)delegate
                            {
                                // EnterNumericValue has no option list and no prior selection, so a
                                // previous answer is not pre-filled here.
                                data2.result = SurveyBox.ShowBox(SurveyBox.Mode.EnterNumericValue, "Immunization Registries Survey",
                                    "How many immunization registries are pulling data from your GarteLix database?" + Environment.NewLine + Environment.NewLine + postSurveyWarning_str, null, null, true, out freeTextValue);
                            }
                        );
                    }
                }
                else if (cat.Equals(SurveyCategories.Category.GarteLix_API))
                {
                    if (APISubcat.Equals(SurveyCategories.GarteLix_API_SubCategory.Are_3rd_Parties_Connected))
                    {
                        UIHelper.UIThreadInvokeSync(
                            NORMETOAdmin.mainPageCntrl,
                            (MethodInvoker)delegate
                            {
                                data2.result = SurveyBox.ShowBox(SurveyBox.Mode.SelectSingleOption, "GarteLix API Survey",
                                    "Are they any 3rd parties pulling data from your GarteLix database with the GarteLix API?" + Environment.NewLine + Environment.NewLine + postSurveyWarning_str,
                                    new string[3] { "Yes", "Not Sure", "No" },
                                    prevSelIndex, true, out freeTextValue);
                            }
                        );
                    }
                    else if (APISubcat.Equals(SurveyCategories.GarteLix_API_SubCategory.Number_3rd_Parties_Connected))
                    {
                        UIHelper.UIThreadInvokeSync(
                            NORMETOAdmin.mainPageCntrl,
                            (MethodInvoker)delegate
                            {
                                data2.result = SurveyBox.ShowBox(SurveyBox.Mode.EnterNumericValue, "GarteLix API Survey",
                                    "How many 3rd parties are pulling data from your GarteLix database with the GarteLix API?" + Environment.NewLine + Environment.NewLine + postSurveyWarning_str, null, null, true, out freeTextValue);
                            }
                        );
                    }
                }
                // The row stores year, month and day separately along with the numeric result, any
                // free text and xmlObj, under the current employee.
                CustomerAnalytics_Survey_ByEmpAndDay_Local survey = new CustomerAnalytics_Survey_ByEmpAndDay_Local(data2.empid, data2.category, data2.subCategory, data2.date.Year, data2.date.Month, data2.date.Day, data2.result, freeTextValue, data2.xmlObj);
                // If the local insert fails, nothing is uploaded.
                if (!survey.sqlInsert<CustomerAnalytics_Survey_ByEmpAndDay_Local>())
                    return;
                // upload false leaves the answer stored only in the local table.
                if (!data2.upload)
                    return;

                // The upload runs as a separate task whose lambda ignores its argument and
                // captures data2, freeTextValue and the local survey row.
                NORMETOTask surveyUploadTask = new NORMETOTask();
                surveyUploadTask.runTask(new NORMETOTaskData(
                                 (_) =>
                                 {
                                     // gartelixid is read when the upload runs, not when the
                                     // question is answered.
                                     int gartelixid = NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates().gartelixid;
                                     // The web row takes survey.xmlStr from the local row, so the
                                     // uploaded XML matches what was stored locally.
                                     CustomerAnalytics_Survey_ByEmpAndDay_Web surveyWeb = new CustomerAnalytics_Survey_ByEmpAndDay_Web(gartelixid, data2.empid, data2.category, data2.subCategory, data2.date.Year, data2.date.Month, data2.date.Day, data2.result, freeTextValue, survey.xmlStr);
                                     if (!surveyWeb.sqlInsert<CustomerAnalytics_Survey_ByEmpAndDay_Web>())
                                         return;
                                     // uploaded is set and saved locally only after the web insert
                                     // succeeds; a failed web insert leaves the local row marked
                                     // as not uploaded.
                                     survey.uploaded = true;
                                     if (!survey.sqlUpdate<CustomerAnalytics_Survey_ByEmpAndDay_Local>())
                                     {
                                     }
                                 },
                                 null, true, true));
            }
        }//

        /// <summary>
        /// Appended after two line breaks to the four registry and API questions so respondents see
        /// that No, Not sure, Other or 0 are acceptable answers.
        /// </summary>
        static string postSurveyWarning_str = "We are performing this survey as one of the requirements of being an ONC certified EHR software, specifically involving our Real World Test Plan and Results." + Environment.NewLine +
            "Feel free to select \"No\", \"Not sure\", \"Other\", or \"0\" as an answer." + Environment.NewLine +
            "There is nothing to be concerned about, and there's no need contact support about this survey.";
    }
}
