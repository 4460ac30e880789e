/*
 * Matches imported locations, doctors, patients, insurances and insurance plans against database
 * rows, then resolves each import wrapper to an existing or newly inserted record and pairs the
 * two. The nested Task keeps all state in a TaskData: wrapper lists go in, pair lists come out,
 * and a matchingChangeTracker notes where an automatic match replaced a user choice. getMatching
 * runs the matchers in a fixed order because plans read the match chosen for their parent
 * insurance. getMatchingPairs then writes: it updates or inserts rows, reorders merged
 * prescriptions and builds appointment pairs, copying external ids when the method is
 * EClinicalWorksXMI7.
 */
using normeto.libs.RX;
using NORMETO.VSP;
using normeto.libs;
using normeto.opti.aims;
using normeto.opti.allscript;
using normeto.opti.topconrdx;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Management;

namespace normeto.libs.Import
{
    public partial class Import
    {
        public enum DataType
        {
            Patient,
            Insurance,
            Appointment,
            Location,
            Employee
        }

        /// <summary>
        /// Import state of a data wrapper. getMatchingPairs marks the database side of every pair
        /// it builds as Existing and leaves the import side's value untouched.
        /// </summary>
        public enum ImportType
        {
            New,
            Existing,
            Duplicate,
            Updated
        }

        public enum CrystalDataType
        {
            None,
            Patient,
            MedComp,
            MedCompRx,
            Invoice,
            Location,
            Employee,
            Appointment
        }

        public enum Mode
        {
            GetIds,
            Import
        }

        public enum FieldDataStatus
        {
            NoExistingValue,
            Identical,
            Different
        }

        public enum ParentDataType
        {
            None,
            Patient,
            PatientGuarantor,
            PatientNextOfKin,
            Insurance,
            PatientInsurance,
            ContactLensPrescription,
            SpectaclePrescription,
            Appointment
        }

        /// <summary>
        /// Source of the import, stored on TaskData.importMethod. EClinicalWorksXMI7 turns on the
        /// extra external-id columns, external-id auto matching and the id rewrites in
        /// getMatchingPairs, and it is the only method under which appointments may be paired. In
        /// getMatchingPatients any method other than None triggers the per-patient database query,
        /// so UserImportFromMessage gets that query with an empty condition collection.
        /// </summary>
        public enum ImportMethod
        {
            None,
            EyecareLeadersXiMedicalWare,
            EClinicalWorksXMI7,
            UserImportFromMessage
        }

        /// <summary>
        /// Background task whose static methods are the matching and pairing steps. Each step
        /// receives the base task data and casts it to the nested TaskData, so data of any other
        /// type fails at the cast or, in the insurance steps and getMatchingPairs, at an explicit
        /// throw.
        /// </summary>
        public class Task : normeto.opti.utilities.NORMETOTask
        {
            /// <summary>
            /// One value per public static step in Task; TaskData stores the chosen value and
            /// exposes it read-only through TaskProp.
            /// </summary>
            public enum TaskType
            {
                GetMatching,
                GetMatchingPatients,
                GetMatchingInsurances,
                GetMatchingInsurancePlans,
                GetMatchingLocations,
                GetMatchingDoctors,
                GetMatchingPairs
            };

            /// <summary>
            /// willWaitOn is handed to the base task unchanged; this class adds no state of its
            /// own.
            /// </summary>
            public Task(bool willWaitOn)
                : base(willWaitOn)
            {
            }

            /// <summary>
            /// State shared by every step of one import run. The matchers read the wrapper lists
            /// and write their results onto the wrappers themselves; getMatchingPairs appends to
            /// the pair lists through ValneVo.Add with a ref argument. The same instance goes to
            /// each step in turn, so anything a step leaves on a wrapper, such as a userImportMatch
            /// id or userCreateNew, is seen by later steps and by a rerun of the matchers.
            /// </summary>
            public class TaskData : NORMETOTaskData_ValvaRel
            {
                TaskType task;
                public TaskType TaskProp { get { return task; } }

                /// <summary>
                /// Defaults to None. Every step branches on this value, so it has to be set before
                /// getMatching or getMatchingPairs runs.
                /// </summary>
                public ImportMethod importMethod = ImportMethod.None;
                // The PatientDataWrapper has pointers to the InsuranceDataWrappers and
                //   InsurancePlanDataWrappers connected to the patient, and each InsurancePlanDataWrapper
                //   has a pointer to a parent InsuranceDataWrapper.
                // To prevent duplications of InsuranceDataWrappers and InsurancePlanDataWrappers, the patDataWrapList
                //   holds all patients objects but does not hold the insDataWrapList or insPlanDataWrapList.
                //   The insDataWrapList and insPlanDataWrapList are separate, and does contain all insurance objects.
                // When pairing up dataWrapper objects and updating them, that can be done via the patDataWrapPairList
                //   as the pairs contain pointers to all objects.
                public List<PatientDataWrapper> patDataWrapList;
                /// <summary>
                /// Filled by getMatchingPairs with one pair per patient that was found or inserted.
                /// A patient that fails either way is skipped and gets no pair. Appointment pairing
                /// reads only element 0 of this list for the patient acctid.
                /// </summary>
                public List<DataWrapperPair<PatientDataWrapper>> patDataWrapPairList;
                /// <summary>
                /// Every import insurance company. getMatchingInsurances matches these, and
                /// getMatchingPairs resolves them, using each entry's planDataWrapList to reach the
                /// plans that belong under it.
                /// </summary>
                public List<InsuranceDataWrapper> insDataWrapList;
                public List<DataWrapperPair<InsuranceDataWrapper>> insDataWrapPairList;
                /// <summary>
                /// Every import insurance plan. getMatchingInsurancePlans reads each entry's
                /// parentInsDataWrap, and an entry without a parent is reported and skipped.
                /// </summary>
                public List<InsurancePlanDataWrapper> insPlanDataWrapList;
                public List<DataWrapperPair<InsurancePlanDataWrapper>> insPlanDataWrapPairList;
                /// <summary>
                /// Import appointments. getMatchingPairs pairs them only under EClinicalWorksXMI7
                /// and only when the location and doctor lists are non-empty.
                /// </summary>
                public List<AppointmentDataWrapper> apptDataWrapList;
                public List<DataWrapperPair<AppointmentDataWrapper>> apptDataWrapPairList;
                /// <summary>
                /// Import locations. Besides being matched, element 0 supplies the locid given to
                /// every paired appointment.
                /// </summary>
                public List<LocationDataWrapper> locDataWrapList;
                /// <summary>
                /// Import doctors. Element 0 supplies the empid given to every paired appointment.
                /// </summary>
                public List<EmployeeDataWrapper> doctorDataWrapList;

                /// <summary>
                /// Passed by ref to NORMETOErrorTracker.addStr. It receives Normal-level notices
                /// when an external-id match overrides an earlier state, or when a manual insurance
                /// match is found to be gone. It is kept apart from errorTracker, which collects
                /// failures.
                /// </summary>
                public normeto.opti.utilities.NORMETOErrorTracker matchingChangeTracker;

                /// <summary>
                /// The task type is kept for TaskProp, and the remaining arguments go to the base.
                /// Each step later searches ctrlList for a progress control.
                /// </summary>
                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted,
                    TaskType task, List<object> ctrlList)
                    : base(taskAction, taskCompleted, null, false, true, false, ctrlList)
                {
                    this.task = task;
                }
            }

            /// <summary>
            /// Order matters: getMatchingInsurancePlans narrows its candidates using the match that
            /// getMatchingInsurances has just set on each plan's parent wrapper. Every step returns
            /// early on cancellation or on an empty wrapper list, so a run may carry only some
            /// kinds of data.
            /// </summary>
            public static void getMatching(normeto.opti.utilities.NORMETOTaskData data)
            {
                getMatchingLocations(data);
                getMatchingDoctors(data);
                getMatchingPatients(data);
                getMatchingInsurances(data);
                getMatchingInsurancePlans(data);
            }

            /// <summary>
            /// Loads every existing location once with a fixed column set and sorts it by locid.
            /// For each import location it then stores a similarity-ranked candidate list based on
            /// name. Under EClinicalWorksXMI7, a location whose mi7Hl7LocationId equals an existing
            /// row's becomes an automatic match and replaces any manual one. Earlier auto and user
            /// matches on the wrapper are not cleared first, because the notice logic reads them.
            /// </summary>
            public static void getMatchingLocations(normeto.opti.utilities.NORMETOTaskData data)
            {
                StringBuilder errorStr = null;
                TaskData taskData = (TaskData)data;
                // A cancelled run returns before the progress control is touched and leaves the
                // wrappers as they were.
                if (normeto.opti.utilities.ThreadWrapper.cancelled(taskData.threadWrap)) { return; }

                normeto.opti.utilities.LoadingProgressCtrl ctrl = null;
                // Takes the first LoadingProgressCtrl in ctrlList and ignores later ones and other
                // control types. With none found, ctrl stays null.
                if ((taskData.ctrlList != null) && (taskData.ctrlList.Count > 0))
                {
                    foreach (object ctrlItem in taskData.ctrlList)
                    {
                        if (!(ctrlItem is normeto.opti.utilities.LoadingProgressCtrl))
                        {
                            continue;
                        }
                        ctrl = (normeto.opti.utilities.LoadingProgressCtrl)ctrlItem;
                        break;
                    }
                }
                // The tracker is built even when the control is null; only the initialisation
                // below needs a control to be present.
                normeto.opti.utilities.ProgressTracker progTrack = new normeto.opti.utilities.ProgressTracker(ctrl, 1);
                if (ctrl != null)
                {
                    ctrl.initFromProgressTracker(progTrack, taskData.threadWrap);
                }

                // This return comes after the progress control is set up, so the control is
                // initialised even when there is nothing to match.
                if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty(taskData.locDataWrapList)) { return; }
                
                // Criteria
                WordsMatching.SimilarityUtility.GetCriteriaValue dgGetCriteriaValue
                    = delegate (WordsMatching.SimilarityUtility.SimilarityScoreValuePair arg)
                    {
                        // Turns a similarity key back into a stub location that carries only
                        // sourceTableNumber and locid. Keys come from dgGetUniqueId in the form
                        // table-id: "3-17" gives sourceTableNumber 3 and locid 17. A key that does
                        // not split into exactly two non-empty parts, or has a part that is not a
                        // whole number, yields null; "3-17-2" and "x-17" are two examples.
                        if ((arg == null) || String.IsNullOrEmpty(arg.key)) { return null; }
                        List<string> kwordsList = normeto.opti.utilities.NORMETOString.Split(arg.key, new string[] { "-" },
                            StringSplitOptions.RemoveEmptyEntries);
                        if (normeto.opti.utilities.ValneVo.getCount(kwordsList) != 2) { return null; }

                        long tableNumber = -1; bool isFirstKeyValid = long.TryParse(kwordsList[0], out tableNumber);
                        if (!isFirstKeyValid) { return null; }
                        long iValue = -1; bool isSecondKeyValid = long.TryParse(kwordsList[1], out iValue);
                        if (!isSecondKeyValid) { return null; }

                        NORMETOLocation retObj = new NORMETOLocation();
                        retObj.sourceTableNumber = tableNumber;
                        retObj.locid = (int)iValue;
                        return retObj;
                    };

                // Builds the key that dgGetCriteriaValue parses: sourceTableNumber, a hyphen, then
                // locid. A location in table 3 with locid 17 becomes "3-17". Anything that is not
                // a NORMETOLocation gives null.
                WordsMatching.SimilarityUtility.GetUniqueId dgGetUniqueId
                    = delegate (object arg)
                    {
                        if ((arg == null) || (!(arg is NORMETOLocation))) { return null; }
                        NORMETOLocation obj = (NORMETOLocation)arg;
                        return (obj.sourceTableNumber.ToString() + "-" + obj.locid.ToString());
                    };

                // Supplies the text the similarity is computed from. For locations only the name
                // is passed, even though address, phone and email are loaded as well.
                WordsMatching.SimilarityUtility.GetString dgGetComboHealthMatchStr
                    = delegate (object arg)
                    {
                        if ((arg == null) || (!(arg is NORMETOLocation))) { return null; }
                        NORMETOLocation obj = (NORMETOLocation)arg;
                        return obj.name;
                    };

                SqlColumn sqlColUtility = null;
                SqlColumnCollection sqlCols = null;
                SqlQueryConditionCollection sqlConds = null;

                // Each column is looked up by name in NORMETOLocation.SqlColumnListStatic, so it
                // keeps the definition declared there. setColumn then adds it to the collection
                // used for the select.
                sqlCols = new SqlColumnCollection();
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("locid"), NORMETOLocation.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("name"), NORMETOLocation.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("company_name"), NORMETOLocation.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("phone_number"), NORMETOLocation.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("address"), NORMETOLocation.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("email"), NORMETOLocation.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("settings"), NORMETOLocation.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                
                // The external-id column is created directly with a string type rather than taken
                // from the static list. It is selected only for EClinicalWorksXMI7.
                if (taskData.importMethod.Equals(ImportMethod.EClinicalWorksXMI7))
                {
                    sqlColUtility = new SqlColumn("mi7_hl7_location_id", SqlColumn.DataType.String);
                    sqlCols.setColumn(sqlColUtility);
                }

                NORMETOLocation.ListContainer existingLocations = new NORMETOLocation.ListContainer();
                // sqlConds is still null here, so no row condition is passed, and this one loaded
                // list serves every import location.
                existingLocations.sqlSelect(null, sqlCols, sqlConds, false, taskData.threadWrap);
                List<NORMETOLocation> existingLocationsSorted = null;
                // Sorted by locid, which is the same comparer later given to getScoreSortedList.
                // The list is never re-sorted in place, so this order holds for every wrapper in
                // the loop.
                normeto.opti.utilities.ValneVo.InsertListIntoSortedList(ref existingLocationsSorted, existingLocations.list, NORMETOLocation.CompareLocid(), false);
                
                foreach (LocationDataWrapper locDataWrap in taskData.locDataWrapList)
                {
                    // Results from an earlier run are cleared so each run recomputes them.
                    // autoImportMatchLocid and userImportMatchLocid are not cleared, so they carry
                    // into the checks below.
                    locDataWrap.matchingLogStr = null;
                    locDataWrap.locMatching_externalId_list = null;
                    locDataWrap.locMatching_similarityScoreSorted_list = null;

                    // calculateSimilarity receives the three delegates, the import location and
                    // the sorted candidates. When it returns null, the ranked list stays null.
                    WordsMatching.SimilarityUtility.SimilarityScoreValuePairCollection<NORMETOLocation> scoreCtrl
                        = WordsMatching.SimilarityUtility.calculateSimilarity(dgGetCriteriaValue, dgGetUniqueId, dgGetComboHealthMatchStr,
                            locDataWrap.location, existingLocationsSorted);
                    if (scoreCtrl != null)
                    {
                        locDataWrap.locMatching_similarityScoreSorted_list
                            = scoreCtrl.getScoreSortedList(existingLocationsSorted, NORMETOLocation.CompareLocid());
                    }
                    if (taskData.importMethod.Equals(ImportMethod.EClinicalWorksXMI7)
                        && (!String.IsNullOrEmpty(locDataWrap.location.mi7Hl7LocationId)))
                    {
                        // The external-id search works on a fresh list re-sorted by
                        // mi7Hl7LocationId, which leaves existingLocationsSorted in locid order
                        // for the next wrapper's scoring. The new list is built and sorted once
                        // per import location.
                        List<NORMETOLocation> externalIdSortedList = normeto.opti.utilities.ValneVo.getNewList(existingLocationsSorted);
                        normeto.opti.utilities.ValneVo.Sort(ref externalIdSortedList, NORMETOLocation.CompareMi7Hl7LocationId());
                        // Every row with an equal external id is collected, but only element 0 is
                        // used as the match.
                        locDataWrap.locMatching_externalId_list = normeto.opti.utilities.ValneVo.SearchList_GetAllMatching(
                            locDataWrap.location, externalIdSortedList, NORMETOLocation.CompareMi7Hl7LocationId());
                        if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(locDataWrap.locMatching_externalId_list))
                        {
                            // matchingLogStr records the auto match whether or not a change notice
                            // follows.
                            errorStr = new StringBuilder();
                            errorStr.Append("Import location (" + locDataWrap.location.name + ") auto-matched with existing location ("
                                + locDataWrap.locMatching_externalId_list[0].locid + " - " + locDataWrap.locMatching_externalId_list[0].name + ")");
                            locDataWrap.matchingLogStr = errorStr.ToString();

                            // A change notice goes to matchingChangeTracker when there was no
                            // earlier auto match, or when a manual match pointed at a different
                            // locid. Example: auto 5 from a previous run, manual 9, and the
                            // external id now finds 5; the second clause holds, and the notice
                            // mentions the manual match to 9. With auto 5, no manual match and a
                            // hit on 5, no notice is added.
                            if ((!locDataWrap.autoImportMatchLocid.HasValue)
                                || ((locDataWrap.userImportMatchLocid.HasValue)
                                    && (!locDataWrap.userImportMatchLocid.Value.Equals(locDataWrap.locMatching_externalId_list[0].locid))))
                            {
                                errorStr = new StringBuilder();
                                errorStr.Append("Import location (" + locDataWrap.location.name + ") auto-matched with existing location ("
                                    + locDataWrap.locMatching_externalId_list[0].locid + " - " + locDataWrap.locMatching_externalId_list[0].name + ")");
                                if (locDataWrap.userImportMatchLocid.HasValue)
                                {
                                    errorStr.Append(Environment.NewLine);
                                    errorStr.Append("Before this, they were manually matched to another location (" + locDataWrap.userImportMatchLocid.Value +")");
                                }
                                normeto.opti.utilities.NORMETOErrorTracker.addStr(ref taskData.matchingChangeTracker,
                                    errorStr.ToString(), normeto.opti.utilities.NORMETOErrorTracker.Item.Level.Normal);
                            }
                            // The external-id hit wins: it becomes the auto match and the manual
                            // match is dropped, so a user choice does not survive a rerun that
                            // finds an external-id hit.
                            locDataWrap.autoImportMatchLocid = locDataWrap.locMatching_externalId_list[0].locid;
                            locDataWrap.userImportMatchLocid = null;
                        }
                    }

                    // A manual match is reported only when no auto match is set; with both
                    // present, the auto-match text set above stays.
                    if ((!locDataWrap.autoImportMatchLocid.HasValue)
                        && (locDataWrap.userImportMatchLocid.HasValue))
                    {
                        errorStr = new StringBuilder();
                        errorStr.Append("Import location (" + locDataWrap.location.name + ") is manually matched with existing location ("
                            + locDataWrap.userImportMatchLocid.Value + ")");
                        locDataWrap.matchingLogStr = errorStr.ToString();
                    }
                }
            }

            /// <summary>
            /// Same flow as getMatchingLocations, applied to doctors. Every existing employee row
            /// is loaded once with empid, xml, active and last_updated. Candidates are ranked by
            /// the text from getProName, and under EClinicalWorksXMI7 an equal mi7Hl7ProviderId
            /// gives an automatic match that replaces a manual one.
            /// </summary>
            public static void getMatchingDoctors(normeto.opti.utilities.NORMETOTaskData data)
            {
                StringBuilder errorStr = null;
                TaskData taskData = (TaskData)data;
                // Cancellation is checked once on entry; the per-doctor loop below does not check
                // it again.
                if (normeto.opti.utilities.ThreadWrapper.cancelled(taskData.threadWrap)) { return; }

                normeto.opti.utilities.LoadingProgressCtrl ctrl = null;
                if ((taskData.ctrlList != null) && (taskData.ctrlList.Count > 0))
                {
                    foreach (object ctrlItem in taskData.ctrlList)
                    {
                        if (!(ctrlItem is normeto.opti.utilities.LoadingProgressCtrl))
                        {
                            continue;
                        }
                        ctrl = (normeto.opti.utilities.LoadingProgressCtrl)ctrlItem;
                        break;
                    }
                }
                normeto.opti.utilities.ProgressTracker progTrack = new normeto.opti.utilities.ProgressTracker(ctrl, 1);
                if (ctrl != null)
                {
                    ctrl.initFromProgressTracker(progTrack, taskData.threadWrap);
                }

                // Returns after the progress setup when there are no import doctors.
                if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty(taskData.doctorDataWrapList)) { return; }

                // Criteria
                WordsMatching.SimilarityUtility.GetCriteriaValue dgGetCriteriaValue
                    = delegate (WordsMatching.SimilarityUtility.SimilarityScoreValuePair arg)
                    {
                        // Parses a table-empid key back into a stub Employee. "2-40" gives
                        // sourceTableNumber 2 and empid 40, and any key without exactly two
                        // numeric parts gives null.
                        if ((arg == null) || String.IsNullOrEmpty(arg.key)) { return null; }
                        List<string> kwordsList = normeto.opti.utilities.NORMETOString.Split(arg.key, new string[] { "-" },
                            StringSplitOptions.RemoveEmptyEntries);
                        if (normeto.opti.utilities.ValneVo.getCount(kwordsList) != 2) { return null; }

                        long tableNumber = -1; bool isFirstKeyValid = long.TryParse(kwordsList[0], out tableNumber);
                        if (!isFirstKeyValid) { return null; }
                        long iValue = -1; bool isSecondKeyValid = long.TryParse(kwordsList[1], out iValue);
                        if (!isSecondKeyValid) { return null; }

                        Employee retObj = new Employee();
                        retObj.sourceTableNumber = tableNumber;
                        retObj.empid = (int)iValue;
                        return retObj;
                    };

                // Inverse of the parser above: an Employee in table 2 with empid 40 yields "2-40".
                WordsMatching.SimilarityUtility.GetUniqueId dgGetUniqueId
                    = delegate (object arg)
                    {
                        if ((arg == null) || (!(arg is Employee))) { return null; }
                        Employee obj = (Employee)arg;
                        return (obj.sourceTableNumber.ToString() + "-" + obj.empid.ToString());
                    };

                // The ranking text is getProName, which is also what the log lines below show for
                // both the import and the existing doctor.
                WordsMatching.SimilarityUtility.GetString dgGetComboHealthMatchStr
                    = delegate (object arg)
                    {
                        if ((arg == null) || (!(arg is Employee))) { return null; }
                        Employee obj = (Employee)arg;
                        return obj.getProName();
                    };

                SqlColumn sqlColUtility = null;
                SqlColumnCollection sqlCols = null;
                SqlQueryConditionCollection sqlConds = null;

                sqlCols = new SqlColumnCollection();
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("empid"), Employee.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("xml"), Employee.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("active"), Employee.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("last_updated"), Employee.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                // The provider-id column is added with an explicit string type only under
                // EClinicalWorksXMI7, so only then do loaded employees carry the id the auto match
                // compares.
                if (taskData.importMethod.Equals(ImportMethod.EClinicalWorksXMI7))
                {
                    sqlColUtility = new SqlColumn("mi7_hl7_provider_id", SqlColumn.DataType.String);
                    sqlCols.setColumn(sqlColUtility);
                }

                Employee.ListContainer existingDoctors = new Employee.ListContainer();
                // With null conditions, the employee list is loaded once and reused for every
                // import doctor.
                existingDoctors.sqlSelect(null, sqlCols, sqlConds, false, taskData.threadWrap);
                List<Employee> existingDoctorsSorted = null;
                normeto.opti.utilities.ValneVo.InsertListIntoSortedList(ref existingDoctorsSorted, 
                    existingDoctors.list, Employee.CompareEmpid(), false);

                // For each doctor, matchingLogStr and both candidate lists are reset.
                // autoImportMatchEmpid and userImportMatchEmpid carry over from any earlier run.
                foreach (EmployeeDataWrapper empDataWrap in taskData.doctorDataWrapList)
                {
                    empDataWrap.matchingLogStr = null;
                    empDataWrap.empMatching_externalId_list = null;
                    empDataWrap.empMatching_similarityScoreSorted_list = null;

                    WordsMatching.SimilarityUtility.SimilarityScoreValuePairCollection<Employee> scoreCtrl
                        = WordsMatching.SimilarityUtility.calculateSimilarity(dgGetCriteriaValue, dgGetUniqueId, dgGetComboHealthMatchStr,
                            empDataWrap.emp, existingDoctorsSorted);
                    if (scoreCtrl != null)
                    {
                        empDataWrap.empMatching_similarityScoreSorted_list
                            = scoreCtrl.getScoreSortedList(existingDoctorsSorted, Employee.CompareEmpid());
                    }
                    if (taskData.importMethod.Equals(ImportMethod.EClinicalWorksXMI7)
                        && (!String.IsNullOrEmpty(empDataWrap.emp.mi7Hl7ProviderId)))
                    {
                        // The new list is re-sorted by mi7Hl7ProviderId for the search, which
                        // keeps existingDoctorsSorted in empid order for scoring the next doctor.
                        List<Employee> externalIdSortedList = normeto.opti.utilities.ValneVo.getNewList(existingDoctorsSorted);
                        normeto.opti.utilities.ValneVo.Sort(ref externalIdSortedList, Employee.CompareMi7Hl7ProviderId());
                        empDataWrap.empMatching_externalId_list = normeto.opti.utilities.ValneVo.SearchList_GetAllMatching(
                            empDataWrap.emp, externalIdSortedList, Employee.CompareMi7Hl7ProviderId());

                        if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(empDataWrap.empMatching_externalId_list))
                        {
                            errorStr = new StringBuilder();
                            errorStr.Append("Import doctor (" + empDataWrap.emp.getProName() + ") auto-matched with existing doctor ("
                                + empDataWrap.empMatching_externalId_list[0].empid + " - " + empDataWrap.empMatching_externalId_list[0].getProName() + ")");
                            empDataWrap.matchingLogStr = errorStr.ToString();

                            // A notice is logged when there was no earlier auto match or the user
                            // had chosen another empid. Example: with no earlier auto match and a
                            // hit on empid 40, the notice is logged. With an earlier auto 40, no
                            // user choice and a hit on 40 again, nothing is logged.
                            if ((!empDataWrap.autoImportMatchEmpid.HasValue)
                                || ((empDataWrap.userImportMatchEmpid.HasValue)
                                    && (!empDataWrap.userImportMatchEmpid.Value.Equals(empDataWrap.empMatching_externalId_list[0].empid))))
                            {
                                errorStr = new StringBuilder();
                                errorStr.Append("Import doctor (" + empDataWrap.emp.getProName() + ") auto-matched with existing doctor ("
                                    + empDataWrap.empMatching_externalId_list[0].empid + " - " + empDataWrap.empMatching_externalId_list[0].getProName() + ")");
                                if (empDataWrap.userImportMatchEmpid.HasValue)
                                {
                                    errorStr.Append(Environment.NewLine);
                                    errorStr.Append("Before this, they were manually matched to another doctor (" + empDataWrap.userImportMatchEmpid.Value + ")");
                                }
                                normeto.opti.utilities.NORMETOErrorTracker.addStr(ref taskData.matchingChangeTracker,
                                    errorStr.ToString(), normeto.opti.utilities.NORMETOErrorTracker.Item.Level.Normal);
                            }
                            // The external-id hit replaces any manual choice for this doctor.
                            empDataWrap.autoImportMatchEmpid = empDataWrap.empMatching_externalId_list[0].empid;
                            empDataWrap.userImportMatchEmpid = null;
                        }
                    }

                    // A manual match produces the log line only when no auto match is set.
                    if ((!empDataWrap.autoImportMatchEmpid.HasValue)
                        && (empDataWrap.userImportMatchEmpid.HasValue))
                    {
                        errorStr = new StringBuilder();
                        errorStr.Append("Import doctor (" + empDataWrap.emp.getProName() + ") is manually matched with existing doctor ("
                            + empDataWrap.userImportMatchEmpid.Value + ")");
                        empDataWrap.matchingLogStr = errorStr.ToString();
                    }
                }
            }

			/// <summary>
			/// Unlike locations and doctors, candidates are loaded per import patient rather than
			/// once. Up to three sources are merged into one acctid-sorted list: an external-id
			/// query, the user's earlier selections, and a name-misspelling search. Each wrapper
			/// ends with an auto match, a manual match, or userCreateNew set to true.
			/// </summary>
			public static void getMatchingPatients(normeto.opti.utilities.NORMETOTaskData data)
			{
				// This function is called after the getting import data is finished.
				// It matches up patient data to existing patients.

				StringBuilder errorStr = null;
                TaskData taskData = (TaskData)data;
				// A cancelled run returns before any progress or wrapper state changes.
				if (normeto.opti.utilities.ThreadWrapper.cancelled(taskData.threadWrap)) { return; }

                normeto.opti.utilities.LoadingProgressCtrl ctrl = null;
                if ((taskData.ctrlList != null) && (taskData.ctrlList.Count > 0))
                {
                    foreach (object ctrlItem in taskData.ctrlList)
                    {
                        if (!(ctrlItem is normeto.opti.utilities.LoadingProgressCtrl))
                        {
                            continue;
                        }
                        ctrl = (normeto.opti.utilities.LoadingProgressCtrl)ctrlItem;
                        break;
                    }
                }
                normeto.opti.utilities.ProgressTracker progTrack = new normeto.opti.utilities.ProgressTracker(ctrl, 1);
				if (ctrl != null)
				{
					ctrl.initFromProgressTracker(progTrack, taskData.threadWrap);
				}

				// Returns after the progress setup when there are no import patients.
				if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty(taskData.patDataWrapList)) { return; }
                
                // Receives the out value of every getName call in this method, including the calls
                // inside the similarity delegate. Nothing here reads it back.
                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                // Criteria
                WordsMatching.SimilarityUtility.GetCriteriaValue dgGetCriteriaValue
                    = delegate (WordsMatching.SimilarityUtility.SimilarityScoreValuePair arg)
                    {
                        // Parses a table-acctid key into a stub Patient. "1-1005" gives
                        // sourceTableNumber 1 and acctid 1005, and a malformed key gives null.
                        if ((arg == null) || String.IsNullOrEmpty(arg.key)) { return null; }
                        List<string> kwordsList = normeto.opti.utilities.NORMETOString.Split(arg.key, new string[] { "-" },
                            StringSplitOptions.RemoveEmptyEntries);
                        if (normeto.opti.utilities.ValneVo.getCount(kwordsList) != 2) { return null; }

                        long tableNumber = -1; bool isFirstKeyValid = long.TryParse(kwordsList[0], out tableNumber);
                        if (!isFirstKeyValid) { return null; }
                        long iValue = -1; bool isSecondKeyValid = long.TryParse(kwordsList[1], out iValue);
                        if (!isSecondKeyValid) { return null; }

                        Patient retObj = new Patient();
                        retObj.sourceTableNumber = tableNumber;
                        retObj.acctid = (int)iValue;
                        return retObj;
                    };

                // Produces the key parsed above from sourceTableNumber and acctid, so both
                // delegates agree on one format.
                WordsMatching.SimilarityUtility.GetUniqueId dgGetUniqueId
                    = delegate (object arg)
                    {
                        if ((arg == null) || (!(arg is Patient))) { return null; }
                        Patient obj = (Patient)arg;
                        return (obj.sourceTableNumber.ToString() + "-" + obj.acctid.ToString());
                    };

                // The ranking text is the patient name from getName. The delegate captures
                // alAddWrap from the enclosing method to satisfy the out parameter.
                WordsMatching.SimilarityUtility.GetString dgGetComboHealthMatchStr
                    = delegate (object arg)
                    {
                        if ((arg == null) || (!(arg is Patient))) { return null; }
                        Patient obj = (Patient)arg;
                        return obj.getName(out alAddWrap);
                    };

                SqlColumn sqlColUtility = null;
                SqlColumnCollection sqlCols = null;
                SqlQueryConditionCollection sqlConds = null;

                // This column set is built once and reused by every query in the loop: the
                // external-id query, the reload of earlier selections and the misspelling search.
                sqlCols = new SqlColumnCollection();
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("acctid"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("patient_last_name"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("patient_first_name"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("patient_middle_name"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("patient_address1"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("patient_address2"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("patient_city"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("patient_state"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("patient_zip"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("patient_sex"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("patient_suffix"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("patient_title"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("patient_home_phone"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("patient_work_phone"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("patient_nickname"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("birthday"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("xml"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                // Added only for EClinicalWorksXMI7, so that loaded patients carry the external id
                // the auto match below compares.
                if (taskData.importMethod.Equals(ImportMethod.EClinicalWorksXMI7))
                {
                    sqlColUtility = new SqlColumn("mi7_hl7_patient_id", SqlColumn.DataType.String);
                    sqlCols.setColumn(sqlColUtility);
                }

                // Per-patient work starts by clearing earlier results. The auto and manual
                // acctids, userCreateNew and the previous selection list are kept as input.
                foreach (PatientDataWrapper patDataWrap in taskData.patDataWrapList)
				{
                    patDataWrap.matchingLogStr = null;
                    patDataWrap.patMatching_externalId_list = null;
                    patDataWrap.patMatching_similarityScoreSorted_list = null;

                    // For MI7, only similar patients will be considered, therefore retrieve all patients that have one supplied id, which is much
                    // much faster than obtaining all patients.
                    List<Patient> existingPatientsSorted = null;
                    // existingPatientsSorted starts as null for each patient, and every source
                    // below is merged into it in acctid order.
                    Patient.ListContainer searchedPatients = null;
                    // Runs for any method except None. Under EClinicalWorksXMI7 the condition
                    // limits rows to the patient's Mi7Hl7PatientId; for other non-None methods the
                    // condition collection stays empty. A new collection is created for each
                    // patient, so one patient's filter is never reused for the next.
                    if (!taskData.importMethod.Equals(ImportMethod.None))
                    {
                        sqlConds = new SqlQueryConditionCollection();
                        if (taskData.importMethod.Equals(ImportMethod.EClinicalWorksXMI7))
                            sqlConds.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("mi7_hl7_patient_id", SqlColumn.DataType.String), patDataWrap.pat.Mi7Hl7PatientId)));
                        searchedPatients = new Patient.ListContainer();
                        searchedPatients.sqlSelect(null, sqlCols, sqlConds, false, taskData.threadWrap);
                        normeto.opti.utilities.ValneVo.InsertListIntoSortedList(ref existingPatientsSorted, searchedPatients.list, Patient.CompareAcctid(), false);
                    }

					// If there were any previously select matches where those matches could not be found,
					// this will retrieve that information also
                    List<int> selectedAcctidSortedList = null;
                    // Earlier selections are reduced to their acctids, in sorted order, so that
                    // the records can be reloaded fresh rather than reused.
                    if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(patDataWrap.patSelected_acctidSorted_list))
                    {
                        foreach (Patient patObj in patDataWrap.patSelected_acctidSorted_list)
							normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref selectedAcctidSortedList, patObj.acctid, normeto.opti.utilities.NORMETOInt.CompareNormal());
                    }
                    // The old selection list is dropped here. It is rebuilt below only from
                    // records that still load, so acctids whose rows are gone fall out of the
                    // selection.
                    patDataWrap.patSelected_acctidSorted_list = null;
                    
					if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(selectedAcctidSortedList))
					{
                        searchedPatients = new Patient.ListContainer();
                        // Loads the selected acctids with the same columns. It uses
                        // data.threadWrap, which is the same object as taskData.threadWrap because
                        // taskData is data cast.
                        searchedPatients.select(sqlCols, selectedAcctidSortedList, data.threadWrap);
                        searchedPatients.sort(Patient.CompareAcctid(), false);
                        patDataWrap.patSelected_acctidSorted_list = searchedPatients.list;
                        normeto.opti.utilities.ValneVo.InsertListIntoSortedList(ref existingPatientsSorted,
                            searchedPatients.list, Patient.CompareAcctid(), false);
					}

					// Finds including with name misspelling
                    searchedPatients = new Patient.ListContainer();
                    // Adds patients whose first name, last name and birthday resemble the import
                    // patient's, allowing for misspelled names. This search runs for every import
                    // method, None included.
                    searchedPatients.selectNameMisspellMatching(sqlCols,
                        patDataWrap.pat.patient_first_name, patDataWrap.pat.patient_last_name, patDataWrap.pat.birthday, false, taskData.threadWrap);
                    normeto.opti.utilities.ValneVo.InsertListIntoSortedList(ref existingPatientsSorted, searchedPatients.list, Patient.CompareAcctid(), false);
                    
                    // Calculate similarity
                    WordsMatching.SimilarityUtility.SimilarityScoreValuePairCollection<Patient> scoreCtrl
                        = WordsMatching.SimilarityUtility.calculateSimilarity(dgGetCriteriaValue, dgGetUniqueId, dgGetComboHealthMatchStr,
                            patDataWrap.pat, existingPatientsSorted);
                    // scoreCtrl is null when calculateSimilarity produces nothing, and the ranked
                    // list then stays null.
                    if (scoreCtrl != null)
                    {
						patDataWrap.patMatching_similarityScoreSorted_list
							= scoreCtrl.getScoreSortedList(existingPatientsSorted, Patient.CompareAcctid());
                    }
                    // Only patients already merged into existingPatientsSorted can be auto-matched
                    // by external id. Under EClinicalWorksXMI7, the first query is what brings a
                    // patient with the same id into reach.
                    if (taskData.importMethod.Equals(ImportMethod.EClinicalWorksXMI7)
                        && (!String.IsNullOrEmpty(patDataWrap.pat.Mi7Hl7PatientId)))
                    {
                        List<Patient> externalIdSortedList = normeto.opti.utilities.ValneVo.getNewList(existingPatientsSorted);
                        normeto.opti.utilities.ValneVo.Sort(ref externalIdSortedList, Patient.CompareMi7Hl7PatientId());
                        patDataWrap.patMatching_externalId_list = normeto.opti.utilities.ValneVo.SearchList_GetAllMatching(
                            patDataWrap.pat, externalIdSortedList, Patient.CompareMi7Hl7PatientId());

                        if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(patDataWrap.patMatching_externalId_list))
                        {
                            errorStr = new StringBuilder();
                            errorStr.Append("Import patient (" + patDataWrap.pat.getName(out alAddWrap) + ") auto-matched with existing patient ("
                                + patDataWrap.patMatching_externalId_list[0].acctid + " - " + patDataWrap.patMatching_externalId_list[0].getName(out alAddWrap) + ")");
                            patDataWrap.matchingLogStr = errorStr.ToString();

                            // Besides the cases used for locations and doctors, a notice is also
                            // logged when the user had chosen to create a new patient. Example:
                            // userCreateNew true, no manual acctid, and the external id hits
                            // acctid 1005; the notice says they were set to be a new patient, and
                            // userCreateNew is then cleared.
                            if ((!patDataWrap.autoImportMatchAcctid.HasValue)
                                || ((patDataWrap.userImportMatchAcctid.HasValue)
                                    && (!patDataWrap.userImportMatchAcctid.Value.Equals(patDataWrap.patMatching_externalId_list[0].acctid)))
                                || (patDataWrap.userCreateNew))
                            {
                                errorStr = new StringBuilder();
                                errorStr.Append("Import patient (" + patDataWrap.pat.getName(out alAddWrap) + ") auto-matched with existing patient ("
                                    + patDataWrap.patMatching_externalId_list[0].acctid + " - " + patDataWrap.patMatching_externalId_list[0].getName(out alAddWrap) + ")");
                                if (patDataWrap.userImportMatchAcctid.HasValue)
                                {
                                    errorStr.Append(Environment.NewLine);
                                    errorStr.Append("Before this, they were manually matched to another patient (" + patDataWrap.userImportMatchAcctid.Value + ")");
                                }
                                else if (patDataWrap.userCreateNew)
                                {
                                    errorStr.Append(Environment.NewLine);
                                    errorStr.Append("Before this, they were manually set to be a new patient");
                                }
                                normeto.opti.utilities.NORMETOErrorTracker.addStr(ref taskData.matchingChangeTracker,
                                    errorStr.ToString(), normeto.opti.utilities.NORMETOErrorTracker.Item.Level.Normal);
                            }
                            // The table number is stored with the acctid. Both user fields and
                            // userCreateNew are cleared, so the auto match is the only choice
                            // left.
                            patDataWrap.autoImportMatchTableNumber = patDataWrap.patMatching_externalId_list[0].sourceTableNumber;
                            patDataWrap.autoImportMatchAcctid = patDataWrap.patMatching_externalId_list[0].acctid;
                            patDataWrap.userCreateNew = false;
                            patDataWrap.userImportMatchAcctid = null;
                            patDataWrap.userImportMatchTableNumber = null;
                        }
                    }

                    // Reports a manual match only if no auto match is set. The manual acctid is
                    // not checked against the loaded candidates here; getMatchingPairs reports it
                    // if its record no longer loads.
                    if ((!patDataWrap.autoImportMatchAcctid.HasValue)
                        && (patDataWrap.userImportMatchAcctid.HasValue))
                    {
                        errorStr = new StringBuilder();
                        errorStr.Append("Import patient (" + patDataWrap.pat.getName(out alAddWrap) + ") is manually matched with existing patient ("
                            + patDataWrap.userImportMatchAcctid.Value + ")");
                        patDataWrap.matchingLogStr = errorStr.ToString();
                    }

					// With neither an auto nor a manual match, the patient defaults to being
					// created new. getMatchingPairs inserts a new patient whenever neither acctid
					// is set, without reading this flag.
					if ((!patDataWrap.autoImportMatchAcctid.HasValue)
						&& (!patDataWrap.userImportMatchAcctid.HasValue))
					{
						errorStr = new StringBuilder();
                        errorStr.Append("Import patient (" + patDataWrap.pat.getName(out alAddWrap)
							+ ") was automatically set to create a new patient, which can be changed manually");
						patDataWrap.matchingLogStr = errorStr.ToString();
                        patDataWrap.userCreateNew = true;
					}
				}
			}

            /// <summary>
            /// Matches import insurance companies against existing insurance rows. Rows with a
            /// PlanName are removed first, so companies are compared only with companies, while
            /// plans are handled by getMatchingInsurancePlans against the same table. Under
            /// EClinicalWorksXMI7 the external match key is Mi7InsCompId alone. A manual match that
            /// no longer resolves is reported, and the wrapper switches to create-new.
            /// </summary>
            public static void getMatchingInsurances(normeto.opti.utilities.NORMETOTaskData data)
            {
                StringBuilder errorStr = null;
                // Unlike the first three steps, null or wrongly typed data raises a plain
                // Exception rather than failing at the cast.
                if ((data == null) || (!(data is TaskData))) { throw new Exception(); }
                TaskData taskData = (TaskData)data;
                if (normeto.opti.utilities.ThreadWrapper.cancelled(taskData.threadWrap)) { return; }

                normeto.opti.utilities.LoadingProgressCtrl ctrl = null;
                if ((taskData.ctrlList != null) && (taskData.ctrlList.Count > 0))
                {
                    foreach (object ctrlItem in taskData.ctrlList)
                    {
                        if (!(ctrlItem is normeto.opti.utilities.LoadingProgressCtrl))
                        {
                            continue;
                        }
                        ctrl = (normeto.opti.utilities.LoadingProgressCtrl)ctrlItem;
                        break;
                    }
                }
                normeto.opti.utilities.ProgressTracker progTrack = new normeto.opti.utilities.ProgressTracker(ctrl, 1);
                if (ctrl != null)
                {
                    ctrl.initFromProgressTracker(progTrack, taskData.threadWrap);
                }

                if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty(taskData.insDataWrapList)) { return; }

                SqlColumn sqlColUtility = null;
                SqlColumnCollection sqlCols = null;
                SqlQueryConditionCollection sqlConds = null;

                sqlCols = new SqlColumnCollection();
                // disableAutoColumn is set on this collection, which the location, doctor and
                // patient steps do not do.
                sqlCols.disableAutoColumn = true;
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("insid"), Insurance.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("xml"), Insurance.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("insdeleted"), Insurance.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                // Both external-id columns are loaded for companies, but the company match below
                // compares only Mi7InsCompId.
                if (taskData.importMethod.Equals(ImportMethod.EClinicalWorksXMI7))
                {
                    sqlColUtility = new SqlColumn("mi7_ins_comp_id", SqlColumn.DataType.String);
                    sqlCols.setColumn(sqlColUtility);
                    sqlColUtility = new SqlColumn("mi7_ins_plan_id", SqlColumn.DataType.String);
                    sqlCols.setColumn(sqlColUtility);
                }

                // One unconditional load serves every import insurance. getMatchingInsurancePlans
                // loads the same rows again.
                Insurance.ListContainer existingInsurances = new Insurance.ListContainer();
                existingInsurances.sqlSelect(null, sqlCols, sqlConds, false, taskData.threadWrap);
                List<Insurance> existingInsurancesSorted = null;
                normeto.opti.utilities.ValneVo.InsertListIntoSortedList(ref existingInsurancesSorted, existingInsurances.list, Insurance.CompareId(), false);
                // The loop walks backwards so RemoveAt never shifts an entry that has not been
                // visited yet. Example: [A with no plan name, B with plan name "Gold", C with no
                // plan name] visits C (kept), B (removed) and A (kept), which leaves [A, C] still
                // in id order.
                if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(existingInsurancesSorted))
                {
                    for (int insuranceI = (existingInsurancesSorted.Count - 1); insuranceI >= 0; insuranceI--)
                    {
                        Insurance ins = existingInsurancesSorted[insuranceI];
                        if (String.IsNullOrEmpty(ins.PlanName)) { continue; }
                        normeto.opti.utilities.ValneVo.RemoveAt(existingInsurancesSorted, insuranceI);
                    }
                }

                // Criteria
                WordsMatching.SimilarityUtility.GetCriteriaValue dgGetCriteriaValue
                    = delegate (WordsMatching.SimilarityUtility.SimilarityScoreValuePair arg)
                    {
                        if ((arg == null) || String.IsNullOrEmpty(arg.key)) { return null; }
                        List<string> keywordList = normeto.opti.utilities.NORMETOString.Split(arg.key, new string[] { "-" },
                            StringSplitOptions.RemoveEmptyEntries);
                        if (normeto.opti.utilities.ValneVo.getCount(keywordList) != 2) { return null; }

                        long tableNumber = -1; bool isFirstKeyValid = long.TryParse(keywordList[0], out tableNumber);
                        if (!isFirstKeyValid) { return null; }
                        long iValue = -1; bool isSecondKeyValid = long.TryParse(keywordList[1], out iValue);
                        if (!isSecondKeyValid) { return null; }

                        Insurance retObj = new Insurance();
                        retObj.sourceTableNumber = tableNumber;
                        retObj.insid = (int)iValue;
                        return retObj;
                    };

                WordsMatching.SimilarityUtility.GetUniqueId dgGetUniqueId
                    = delegate (object arg)
                    {
                        if ((arg == null) || (!(arg is Insurance))) { return null; }
                        Insurance obj = (Insurance)arg;
                        return (obj.sourceTableNumber.ToString() + "-" + obj.insid.ToString());
                    };

                // Companies are ranked by Name.
                WordsMatching.SimilarityUtility.GetString dgGetComboHealthMatchStr
                    = delegate (object arg)
                    {
                        if ((arg == null) || (!(arg is Insurance))) { return null; }
                        Insurance obj = (Insurance)arg;
                        return obj.Name;
                    };

                // autoImportMatchInsid and userImportMatchInsid are not cleared per run, because
                // the notice checks and the stale-match check below read them.
                foreach (InsuranceDataWrapper insDataWrap in taskData.insDataWrapList)
                {
                    insDataWrap.matchingLogStr = null;
                    insDataWrap.insMatching_externalId_list = null;
                    insDataWrap.insMatching_similarityScoreSorted_list = null;

                    WordsMatching.SimilarityUtility.SimilarityScoreValuePairCollection<Insurance> scoreCtrl
                        = WordsMatching.SimilarityUtility.calculateSimilarity(dgGetCriteriaValue, dgGetUniqueId, dgGetComboHealthMatchStr,
                            insDataWrap.ins, existingInsurancesSorted);
                    if (scoreCtrl != null)
                    {
                        insDataWrap.insMatching_similarityScoreSorted_list
                            = scoreCtrl.getScoreSortedList(existingInsurancesSorted, Insurance.CompareId());
                    }
                    // Only Mi7InsCompId is compared here; plan ids matter only in the plan step.
                    if (taskData.importMethod.Equals(ImportMethod.EClinicalWorksXMI7)
                        && (!String.IsNullOrEmpty(insDataWrap.ins.Mi7InsCompId)))
                    {
                        // Re-sorting a new list keeps existingInsurancesSorted in id order for the
                        // next wrapper's scoring and for the stale-match search below.
                        List<Insurance> externalIdSortedList = normeto.opti.utilities.ValneVo.getNewList(existingInsurancesSorted);
                        normeto.opti.utilities.ValneVo.Sort(ref externalIdSortedList, Insurance.CompareMi7InsCompId());
                        insDataWrap.insMatching_externalId_list = normeto.opti.utilities.ValneVo.SearchList_GetAllMatching(
                            insDataWrap.ins, externalIdSortedList, Insurance.CompareMi7InsCompId());

                        if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(insDataWrap.insMatching_externalId_list))
                        {
                            errorStr = new StringBuilder();
                            errorStr.Append("Import insurance (" + insDataWrap.tempId.ToString() + " - "
                                + insDataWrap.ins.Name + ") auto-matched with existing insurance ("
                                + insDataWrap.insMatching_externalId_list[0].insid + " - " + insDataWrap.insMatching_externalId_list[0].Name + ")");
                            insDataWrap.matchingLogStr = errorStr.ToString();

                            // A notice is logged when there was no earlier auto match, a manual
                            // match to another insid, or a create-new choice. In each case the
                            // assignments that follow overwrite that earlier state.
                            if ((!insDataWrap.autoImportMatchInsid.HasValue)
                                || ((insDataWrap.userImportMatchInsid.HasValue)
                                    && (!insDataWrap.userImportMatchInsid.Value.Equals(insDataWrap.insMatching_externalId_list[0].insid)))
                                || (insDataWrap.userCreateNew))
                            {
                                errorStr = new StringBuilder();
                                errorStr.Append("Import insurance (" + insDataWrap.tempId.ToString() + " - "
                                    + insDataWrap.ins.Name + ") auto-matched with existing insurance ("
                                    + insDataWrap.insMatching_externalId_list[0].insid + " - " + insDataWrap.insMatching_externalId_list[0].Name + ")");
                                if (insDataWrap.userImportMatchInsid.HasValue)
                                {
                                    errorStr.Append(Environment.NewLine);
                                    errorStr.Append("Before this, they were manually matched to another insurance (" + insDataWrap.userImportMatchInsid.Value + ")");
                                }
                                else if (insDataWrap.userCreateNew)
                                {
                                    errorStr.Append(Environment.NewLine);
                                    errorStr.Append("Before this, they were manually set to be a new insurance");
                                }
                                normeto.opti.utilities.NORMETOErrorTracker.addStr(ref taskData.matchingChangeTracker,
                                    errorStr.ToString(), normeto.opti.utilities.NORMETOErrorTracker.Item.Level.Normal);
                            }

                            // The hit becomes the auto match and clears both user choices.
                            insDataWrap.autoImportMatchInsid = insDataWrap.insMatching_externalId_list[0].insid;
                            insDataWrap.userCreateNew = false;
                            insDataWrap.userImportMatchInsid = null;
                        }
                    }

                    // With neither match set, the wrapper defaults to create-new. This runs before
                    // the stale check, so a wrapper that has only a manual match skips it.
                    if ((!insDataWrap.autoImportMatchInsid.HasValue) && (!insDataWrap.userImportMatchInsid.HasValue))
                    {
                        errorStr = new StringBuilder();
						errorStr.Append("Import insurance (" + insDataWrap.tempId.ToString() + " - " + insDataWrap.ins.Name
						    + ") was automatically set to create a new insurance, which can be changed manually");
                        insDataWrap.matchingLogStr = errorStr.ToString();
                        insDataWrap.userCreateNew = true;
					}

                    // This handles if there was an existing insurance but that insurance doesn't exist anymore (such as some other import has created that insurance or an auto matching doesn't match that insurance anymore)
                    if ((!insDataWrap.autoImportMatchInsid.HasValue)
                        && (insDataWrap.userImportMatchInsid.HasValue))
                    {
                        // A manual match is reported as matched only if its insid is still among
                        // the company rows loaded above, so a manual choice that points at a row
                        // removed by the plan-name filter counts as missing too. The search stub
                        // carries only the insid.
                        Insurance insSearch = new Insurance();
                        insSearch.insid = insDataWrap.userImportMatchInsid.Value;
                        Insurance foundInsurance = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(insSearch, existingInsurancesSorted, NORMETOObject.CompareId());
                        if (foundInsurance != null)
                        {
                            errorStr = new StringBuilder();
                            errorStr.Append("Import insurance (" + insDataWrap.tempId.ToString() + " - "
                                + insDataWrap.ins.Name + ") is manually matched with existing insurance ("
                                + foundInsurance.insid + " - " + foundInsurance.Name + ")");
                            insDataWrap.matchingLogStr = errorStr.ToString();
                        }
                        else
                        {
                            // When the manual match is missing, the wrapper falls back to
                            // create-new and a notice explains why. userImportMatchInsid itself is
                            // left set.
                            errorStr = new StringBuilder();
                            errorStr.Append("Import insurance (" + insDataWrap.tempId.ToString() + " - "
                                + insDataWrap.ins.Name
                                + ") was automatically set to create a new insurance, which can be changed manually");
                            // matchingLogStr takes the text before the extra lines are appended,
                            // so the wrapper shows only the create-new sentence while
                            // matchingChangeTracker gets the full explanation.
                            insDataWrap.matchingLogStr = errorStr.ToString();
                            errorStr.Append(Environment.NewLine);
                            errorStr.Append("Before this, they were manually matched to another insurance (" + insDataWrap.userImportMatchInsid.Value + "), ");
                            errorStr.Append("which is no longer detected as existing");
                            normeto.opti.utilities.NORMETOErrorTracker.addStr(ref taskData.matchingChangeTracker,
                                errorStr.ToString(), normeto.opti.utilities.NORMETOErrorTracker.Item.Level.Normal);
                            insDataWrap.userCreateNew = true;
                        }
                    }
                }
            }

            /// <summary>
            /// Matches import insurance plans against existing insurance rows that have a PlanName.
            /// Only rows whose ParentId equals the insid chosen for the plan's parent import
            /// insurance are candidates. A plan whose parent has no chosen insid has no candidates
            /// to rank or auto-match. Under EClinicalWorksXMI7, a plan auto-matches when both
            /// Mi7InsCompId and Mi7InsPlanId agree.
            /// </summary>
            public static void getMatchingInsurancePlans(normeto.opti.utilities.NORMETOTaskData data)
            {
                StringBuilder errorStr = null;
                if ((data == null) || (!(data is TaskData))) { throw new Exception(); }
                TaskData taskData = (TaskData)data;
                if (normeto.opti.utilities.ThreadWrapper.cancelled(taskData.threadWrap)) { return; }

                normeto.opti.utilities.LoadingProgressCtrl ctrl = null;
                if ((taskData.ctrlList != null) && (taskData.ctrlList.Count > 0))
                {
                    foreach (object ctrlItem in taskData.ctrlList)
                    {
                        if (!(ctrlItem is normeto.opti.utilities.LoadingProgressCtrl))
                        {
                            continue;
                        }
                        ctrl = (normeto.opti.utilities.LoadingProgressCtrl)ctrlItem;
                        break;
                    }
                }
                normeto.opti.utilities.ProgressTracker progTrack = new normeto.opti.utilities.ProgressTracker(ctrl, 1);
                if (ctrl != null)
                {
                    ctrl.initFromProgressTracker(progTrack, taskData.threadWrap);
                }

                // Returns after the progress setup when there are no import plans.
                if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty(taskData.insPlanDataWrapList)) { return; }

                SqlColumn sqlColUtility = null;
                SqlColumnCollection sqlCols = null;
                SqlQueryConditionCollection sqlConds = null;

                sqlCols = new SqlColumnCollection();
                sqlCols.disableAutoColumn = true;
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("insid"), Insurance.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("xml"), Insurance.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                sqlColUtility = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(
                    new SqlColumn("insdeleted"), Insurance.SqlColumnListStatic, SqlColumn.CompareName());
                sqlCols.setColumn(sqlColUtility);
                if (taskData.importMethod.Equals(ImportMethod.EClinicalWorksXMI7))
                {
                    sqlColUtility = new SqlColumn("mi7_ins_comp_id", SqlColumn.DataType.String);
                    sqlCols.setColumn(sqlColUtility);
                    sqlColUtility = new SqlColumn("mi7_ins_plan_id", SqlColumn.DataType.String);
                    sqlCols.setColumn(sqlColUtility);
                }

                // Loads the whole insurance table again with the same columns as the company step;
                // the filter below keeps the other half of it.
                Insurance.ListContainer existingInsurancePlans = new Insurance.ListContainer();
                existingInsurancePlans.sqlSelect(null, sqlCols, sqlConds, false, taskData.threadWrap);
                List<Insurance> existingInsurancePlansSorted = null;
                normeto.opti.utilities.ValneVo.InsertListIntoSortedList(ref existingInsurancePlansSorted, existingInsurancePlans.list, Insurance.CompareId(), false);
                // Keeps only rows that have a PlanName, the opposite of the company step's filter.
                // The backward walk keeps indices valid while RemoveAt runs.
                if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(existingInsurancePlansSorted))
                {
                    for (int insPlanI = (existingInsurancePlansSorted.Count - 1); insPlanI >= 0; insPlanI--)
                    {
                        Insurance insPlan = existingInsurancePlansSorted[insPlanI];
                        if (!String.IsNullOrEmpty(insPlan.PlanName)) { continue; }
                        normeto.opti.utilities.ValneVo.RemoveAt(existingInsurancePlansSorted, insPlanI);
                    }
                }

                // Criteria
                WordsMatching.SimilarityUtility.GetCriteriaValue dgGetCriteriaValue
                    = delegate (WordsMatching.SimilarityUtility.SimilarityScoreValuePair arg)
                    {
                        if ((arg == null) || String.IsNullOrEmpty(arg.key)) { return null; }
                        List<string> kwordsList = normeto.opti.utilities.NORMETOString.Split(arg.key, new string[] { "-" },
                            StringSplitOptions.RemoveEmptyEntries);
                        if (normeto.opti.utilities.ValneVo.getCount(kwordsList) != 2) { return null; }

                        long tableNumber = -1; bool isFirstKeyValid = long.TryParse(kwordsList[0], out tableNumber);
                        if (!isFirstKeyValid) { return null; }
                        long iValue = -1; bool isSecondKeyValid = long.TryParse(kwordsList[1], out iValue);
                        if (!isSecondKeyValid) { return null; }

                        Insurance retObj = new Insurance();
                        retObj.sourceTableNumber = tableNumber;
                        retObj.insid = (int)iValue;
                        return retObj;
                    };

                WordsMatching.SimilarityUtility.GetUniqueId dgGetUniqueId
                    = delegate (object arg)
                    {
                        if ((arg == null) || (!(arg is Insurance))) { return null; }
                        Insurance obj = (Insurance)arg;
                        return (obj.sourceTableNumber.ToString() + "-" + obj.insid.ToString());
                    };

                // Plans are ranked by PlanName.
                WordsMatching.SimilarityUtility.GetString dgGetComboHealthMatchStr
                    = delegate (object arg)
                    {
                        if ((arg == null) || (!(arg is Insurance))) { return null; }
                        Insurance obj = (Insurance)arg;
                        return obj.PlanName;
                    };

                foreach (InsurancePlanDataWrapper insPlanDataWrap in taskData.insPlanDataWrapList)
                {
                    // A plan without a parent cannot be narrowed to that parent's plans. It is
                    // reported to errorTracker and keeps whatever match state it already had,
                    // since the resets below are not reached.
                    if (insPlanDataWrap.parentInsDataWrap == null)
                    {
                        errorStr = new StringBuilder();
                        errorStr.Append("Import insurance plan (?-" + insPlanDataWrap.tempId.ToString() + " - "
                            + insPlanDataWrap.insPlan.PlanName + ") is missing a parent import insurance");
                        normeto.opti.utilities.NORMETOErrorTracker.addStr(ref data.errorTracker, errorStr.ToString(), true);
                        continue;
                    }

                    // Picks the parent's chosen insid. The manual match is read second, so it
                    // overrides the auto match. Example: parent auto 12 and manual 15 gives 15;
                    // auto 12 alone gives 12; neither leaves the value null.
                    int? importParentInsuranceInsid = null;
                    if (insPlanDataWrap.parentInsDataWrap.autoImportMatchInsid.HasValue)
                        importParentInsuranceInsid = insPlanDataWrap.parentInsDataWrap.autoImportMatchInsid.Value;
                    if (insPlanDataWrap.parentInsDataWrap.userImportMatchInsid.HasValue)
                        importParentInsuranceInsid = insPlanDataWrap.parentInsDataWrap.userImportMatchInsid.Value;

                    List<Insurance> existingInsurancePlanWithSameParentList = null;
                    // For each plan, collects the existing plans under that parent into a list
                    // sorted by id. This list serves as the similarity candidates and as the scope
                    // of both the external-id search and the stale-match search.
                    if (importParentInsuranceInsid.HasValue && normeto.opti.utilities.ValneVo.NotNullOrEmpty(existingInsurancePlansSorted))
                    {
                        for (int insPlanI = (existingInsurancePlansSorted.Count - 1); insPlanI >= 0; insPlanI--)
                        {
                            Insurance insPlan = existingInsurancePlansSorted[insPlanI];
                            if (!insPlan.ParentId.Equals(importParentInsuranceInsid.Value)) { continue; }
                            normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref existingInsurancePlanWithSameParentList, insPlan, Insurance.CompareId());
                        }
                    }

                    insPlanDataWrap.matchingLogStr = null;
                    insPlanDataWrap.insPlanMatching_externalId_list = null;
                    insPlanDataWrap.insPlanMatching_similarityScoreSorted_list = null;
                    // Unlike the other steps, the previous auto match is cleared here, so a plan
                    // keeps an auto match only if this run finds it again. The manual match and
                    // userCreateNew are kept.
                    insPlanDataWrap.autoImportMatchInsid = null;

                    // When the parent has no insid, a null candidate list is passed straight to
                    // calculateSimilarity.
                    WordsMatching.SimilarityUtility.SimilarityScoreValuePairCollection<Insurance> scoreCtrl
                        = WordsMatching.SimilarityUtility.calculateSimilarity(dgGetCriteriaValue, dgGetUniqueId, dgGetComboHealthMatchStr,
                            insPlanDataWrap.insPlan, existingInsurancePlanWithSameParentList);
                    if (scoreCtrl != null)
                    {
                        insPlanDataWrap.insPlanMatching_similarityScoreSorted_list
                            = scoreCtrl.getScoreSortedList(existingInsurancePlanWithSameParentList, Insurance.CompareId());
                    }
                    // Both external ids must be present, and the comparer matches on the company
                    // id and plan id together.
                    if (taskData.importMethod.Equals(ImportMethod.EClinicalWorksXMI7)
                        && (!String.IsNullOrEmpty(insPlanDataWrap.insPlan.Mi7InsCompId)
                        && (!String.IsNullOrEmpty(insPlanDataWrap.insPlan.Mi7InsPlanId))))
                    {
                        // The new list is re-sorted by the combined ids, which leaves the
                        // same-parent list in id order for the stale-match search.
                        List<Insurance> externalIdSortedList = normeto.opti.utilities.ValneVo.getNewList(existingInsurancePlanWithSameParentList);
                        normeto.opti.utilities.ValneVo.Sort(ref externalIdSortedList, Insurance.CompareMi7InsCompIdAndPlanId());
                        insPlanDataWrap.insPlanMatching_externalId_list = normeto.opti.utilities.ValneVo.SearchList_GetAllMatching(
                            insPlanDataWrap.insPlan, externalIdSortedList, Insurance.CompareMi7InsCompIdAndPlanId());

                        if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(insPlanDataWrap.insPlanMatching_externalId_list))
                        {
                            errorStr = new StringBuilder();
                            errorStr.Append("Import insurance plan (" + insPlanDataWrap.parentInsDataWrap.tempId.ToString() + "-"
                                + insPlanDataWrap.tempId.ToString() + " - "
                                + insPlanDataWrap.insPlan.PlanName + ") auto-matched with existing insurance plan ("
                                + insPlanDataWrap.insPlanMatching_externalId_list[0].insid + " - " + insPlanDataWrap.insPlanMatching_externalId_list[0].PlanName + ")");
                            insPlanDataWrap.matchingLogStr = errorStr.ToString();

                            // The notice conditions mirror the company step. In the text, the
                            // parent and plan tempIds are joined with a hyphen.
                            if ((!insPlanDataWrap.autoImportMatchInsid.HasValue)
                                || ((insPlanDataWrap.userImportMatchInsid.HasValue)
                                    && (!insPlanDataWrap.userImportMatchInsid.Value.Equals(insPlanDataWrap.insPlanMatching_externalId_list[0].insid)))
                                || (insPlanDataWrap.userCreateNew))
                            {
                                errorStr = new StringBuilder();
                                errorStr.Append("Import insurance plan (" + insPlanDataWrap.parentInsDataWrap.tempId.ToString() + "-"
                                    + insPlanDataWrap.tempId.ToString() + " - "
                                    + insPlanDataWrap.insPlan.PlanName + ") auto-matched with existing insurance plan ("
                                    + insPlanDataWrap.insPlanMatching_externalId_list[0].insid + " - " + insPlanDataWrap.insPlanMatching_externalId_list[0].PlanName + ")");
                                if (insPlanDataWrap.userImportMatchInsid.HasValue)
                                {
                                    errorStr.Append(Environment.NewLine);
                                    errorStr.Append("Before this, they were manually matched to another insurance plan ("
                                        + insPlanDataWrap.userImportMatchInsid.Value + ")");
                                }
                                else if (insPlanDataWrap.userCreateNew)
                                {
                                    errorStr.Append(Environment.NewLine);
                                    errorStr.Append("Before this, they were manually set to be a new insurance plan");
                                }
                                normeto.opti.utilities.NORMETOErrorTracker.addStr(ref taskData.matchingChangeTracker,
                                    errorStr.ToString(), normeto.opti.utilities.NORMETOErrorTracker.Item.Level.Normal);
                            }
                            // The hit becomes the auto match and both user choices are cleared.
                            insPlanDataWrap.autoImportMatchInsid = insPlanDataWrap.insPlanMatching_externalId_list[0].insid;
                            insPlanDataWrap.userCreateNew = false;
                            insPlanDataWrap.userImportMatchInsid = null;
                        }
                    }

                    // With neither match set, the plan defaults to create-new before the stale
                    // check runs.
                    if ((!insPlanDataWrap.autoImportMatchInsid.HasValue) && (!insPlanDataWrap.userImportMatchInsid.HasValue))
                    {
                        errorStr = new StringBuilder();
                        errorStr.Append("Import insurance plan (" + insPlanDataWrap.parentInsDataWrap.tempId.ToString() + "-"
                            + insPlanDataWrap.tempId.ToString() + " - "
                            + insPlanDataWrap.insPlan.PlanName
                            + ") was automatically set to create a new insurance plan, which can be changed manually");
                        insPlanDataWrap.matchingLogStr = errorStr.ToString();
                        insPlanDataWrap.userCreateNew = true;
                    }

                    // This handles if there was an existing insurance plan but that insurance plan doesn't exist anymore (such as some other import has created that insurance plan or an auto matching doesn't match that insurance plan anymore)
                    if ((!insPlanDataWrap.autoImportMatchInsid.HasValue)
                        && (insPlanDataWrap.userImportMatchInsid.HasValue))
                    {
                        // The manual insid must be among the same-parent plans. A manual choice of
                        // a plan under another parent, or under a parent that now resolves to a
                        // different insid, counts as missing.
                        Insurance insPlanSearch = new Insurance();
                        insPlanSearch.insid = insPlanDataWrap.userImportMatchInsid.Value;
                        Insurance foundInsurancePlan = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(insPlanSearch, existingInsurancePlanWithSameParentList, NORMETOObject.CompareId());
                        if (foundInsurancePlan != null)
                        {
                            errorStr = new StringBuilder();
                            errorStr.Append("Import insurance plan (" + insPlanDataWrap.parentInsDataWrap.tempId.ToString() + "-"
                                + insPlanDataWrap.tempId.ToString() + " - " + insPlanDataWrap.insPlan.PlanName
                                + ") is manually matched with existing insurance plan ("
                                + foundInsurancePlan.insid + " - " + foundInsurancePlan.PlanName + ")");
                            insPlanDataWrap.matchingLogStr = errorStr.ToString();
                        }
                        else
                        {
                            errorStr = new StringBuilder();
                            errorStr.Append("Import insurance plan (" + insPlanDataWrap.parentInsDataWrap.tempId.ToString() + "-"
                                + insPlanDataWrap.tempId.ToString() + " - " + insPlanDataWrap.insPlan.PlanName
                                + ") was automatically set to create a new insurance plan, which can be changed manually");
                            // As in the company step, matchingLogStr keeps only the create-new
                            // sentence while the tracker gets the added explanation.
                            insPlanDataWrap.matchingLogStr = errorStr.ToString();

                            errorStr.Append(Environment.NewLine);
                            errorStr.Append("Before this, they were manually matched to another insurance plan (" + insPlanDataWrap.userImportMatchInsid.Value + "), ");
                            errorStr.Append("which is no longer detected as existing");
                            normeto.opti.utilities.NORMETOErrorTracker.addStr(ref taskData.matchingChangeTracker,
                                errorStr.ToString(), normeto.opti.utilities.NORMETOErrorTracker.Item.Level.Normal);
                            insPlanDataWrap.userCreateNew = true;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the matching results to the database and builds the pair lists. Location and
            /// doctor ids are fixed first. Insurances and plans are resolved before patients,
            /// because the patient pass writes their final insids into the patient-insurance
            /// fields. Appointments come last because they read the first location, doctor and
            /// patient pair. A failure for one record is sent to errorTracker, the log and the
            /// progress tracker, and that record is skipped; a missing external id, a failed
            /// location or doctor update, or appointments under another method throw instead.
            /// </summary>
            public static void getMatchingPairs(normeto.opti.utilities.NORMETOTaskData data)
            {
                // Rests the ids of the various data wrapper to be for the insertion
                // Creates the data wrap pairs from the patDataWrapArr

                StringBuilder errorStr = null;
                // Null or wrongly typed data raises a plain Exception.
                if ((data == null) || (!(data is TaskData))) { throw new Exception(); }
                TaskData taskData = (TaskData)data;
                if (normeto.opti.utilities.ThreadWrapper.cancelled(taskData.threadWrap)) { return; }

                normeto.opti.utilities.LoadingProgressCtrl ctrl = null;
                if ((taskData.ctrlList != null) && (taskData.ctrlList.Count > 0))
                {
                    foreach (object ctrlItem in taskData.ctrlList)
                    {
                        if (!(ctrlItem is normeto.opti.utilities.LoadingProgressCtrl))
                        {
                            continue;
                        }
                        ctrl = (normeto.opti.utilities.LoadingProgressCtrl)ctrlItem;
                        break;
                    }
                }
                normeto.opti.utilities.ProgressTracker progTrack = new normeto.opti.utilities.ProgressTracker(ctrl, 1);
                if (ctrl != null)
                {
                    ctrl.initFromProgressTracker(progTrack, taskData.threadWrap);
                }

				// MI7 has the location-mi7_hl7_location_id, doctor-mi7_hl7_provider_id,
				// patient-mi7_hl7_patient_id, and appt-mi7_hl7_appt_id tables/fields that
                // are used to match up existing objects to the new objects
                if (taskData.importMethod.Equals(ImportMethod.EClinicalWorksXMI7))
                {
                    // For each import location where the user selected a different existing row,
                    // that row is updated with the import's mi7Hl7LocationId and the import adopts
                    // the row's locid.
                    if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(taskData.locDataWrapList))
                    {
                        SqlQueryConditionCollection mi7WhereReplaceSqlCond;
                        SqlQueryConditionCollection sqlConds;

                        foreach (LocationDataWrapper locDataWrap in taskData.locDataWrapList)
                        {
                            // Under this method every import location must carry an external id;
                            // one without it aborts the whole step with an exception.
                            if (String.IsNullOrEmpty(locDataWrap.location.mi7Hl7LocationId)) { throw new Exception(); }

                            // Skips locations with no selection, or whose locid already equals the
                            // first selected row's locid. Only element 0 of the selection is used.
                            if ((!normeto.opti.utilities.ValneVo.NotNullOrEmpty(locDataWrap.locSelected_locidSorted_list))
                                || locDataWrap.location.locid.Equals(locDataWrap.locSelected_locidSorted_list[0].locid)) { continue; }

                            // Holds the external-id column and its value, which is passed as the
                            // first sqlUpdate argument.
                            mi7WhereReplaceSqlCond = new SqlQueryConditionCollection();
                            mi7WhereReplaceSqlCond.disableAutoColumn = true;
                            if (taskData.importMethod.Equals(ImportMethod.EClinicalWorksXMI7))
                                mi7WhereReplaceSqlCond.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("mi7_hl7_location_id", SqlColumn.DataType.String), locDataWrap.location.mi7Hl7LocationId)));

                            // The condition that picks the chosen existing row by locid, passed as
                            // the second sqlUpdate argument.
                            sqlConds = new SqlQueryConditionCollection();
                            sqlConds.disableAutoColumn = true;
                            sqlConds.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("locid", SqlColumn.DataType.Int32), locDataWrap.locSelected_locidSorted_list[0].locid)));
                            
                            // A failed update throws and ends the whole step.
                            if (!locDataWrap.location.sqlUpdate<NORMETOLocation>(mi7WhereReplaceSqlCond, sqlConds, false, false))
                            {
                                throw new Exception();
                            }

                            // After the update, the import location takes the selected locid, so
                            // the appointment pass sees a positive locid for it.
                            locDataWrap.location.locid = locDataWrap.locSelected_locidSorted_list[0].locid;
                        }
                    }

                    // The same rewrite is applied to doctors: the selected employee row receives
                    // the import's mi7Hl7ProviderId and the import takes its empid. A doctor
                    // without a provider id throws.
                    if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(taskData.doctorDataWrapList))
                    {
                        SqlQueryConditionCollection mi7WhereReplaceSqlCond;
                        SqlQueryConditionCollection sqlConds;

                        foreach (EmployeeDataWrapper empDataWrap in taskData.doctorDataWrapList)
                        {
                            if (String.IsNullOrEmpty(empDataWrap.Emp.mi7Hl7ProviderId)) { throw new Exception(); }

                            // Only element 0 of the selection counts, and a doctor already on that
                            // empid is skipped.
                            if ((!normeto.opti.utilities.ValneVo.NotNullOrEmpty(empDataWrap.empSelected_empidSorted_list))
                                || empDataWrap.Emp.empid.Equals(empDataWrap.empSelected_empidSorted_list[0].empid)) { continue; }

                            mi7WhereReplaceSqlCond = new SqlQueryConditionCollection();
                            mi7WhereReplaceSqlCond.disableAutoColumn = true;
                            if (taskData.importMethod.Equals(ImportMethod.EClinicalWorksXMI7))
                                mi7WhereReplaceSqlCond.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("mi7_hl7_provider_id", SqlColumn.DataType.String), empDataWrap.Emp.mi7Hl7ProviderId)));

                            sqlConds = new SqlQueryConditionCollection();
                            sqlConds.disableAutoColumn = true;
                            sqlConds.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("empid", SqlColumn.DataType.Int32), empDataWrap.empSelected_empidSorted_list[0].empid)));
                            
                            // A failed update throws, as it does for locations.
                            if (!empDataWrap.Emp.sqlUpdate<Employee>(mi7WhereReplaceSqlCond, sqlConds, false, false))
                            {
                                throw new Exception();
                            }

                            // The import doctor now carries the existing empid, which the
                            // appointment pass reads.
                            empDataWrap.Emp.empid = empDataWrap.empSelected_empidSorted_list[0].empid;
                        }
                    }
                }

                // Insurance companies and their plans are resolved together. Every chosen insid is
                // loaded in one query. Each company is then matched or inserted, and its plans
                // follow with ParentId set to the company's final insid.
                if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(taskData.insDataWrapList))
                {
                    // List of all insurances that need to have the ids assigned
                    List<int> idsAssignList = null;
                    // Gathers the insids to load from companies and from the plans under them. For
                    // each wrapper the auto match takes precedence, and the manual match is used
                    // only when no auto match is set. Example: a company with auto 12 and a plan
                    // with manual 57 gives [12, 57].
                    foreach (InsuranceDataWrapper insDataWrap in taskData.insDataWrapList)
                    {
                        if (insDataWrap.autoImportMatchInsid.HasValue)
                            normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref idsAssignList, insDataWrap.autoImportMatchInsid.Value, normeto.opti.utilities.NORMETOInt.CompareNormal());
                        else if (insDataWrap.userImportMatchInsid.HasValue)
                            normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref idsAssignList, insDataWrap.userImportMatchInsid.Value, normeto.opti.utilities.NORMETOInt.CompareNormal());
                        if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(insDataWrap.planDataWrapList))
                        {
                            foreach (InsurancePlanDataWrapper insPlanDataWrap in insDataWrap.planDataWrapList)
                            {
                                if (insPlanDataWrap.autoImportMatchInsid.HasValue)
                                    normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref idsAssignList, insPlanDataWrap.autoImportMatchInsid.Value, normeto.opti.utilities.NORMETOInt.CompareNormal());
                                else if (insPlanDataWrap.userImportMatchInsid.HasValue)
                                    normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref idsAssignList, insPlanDataWrap.userImportMatchInsid.Value, normeto.opti.utilities.NORMETOInt.CompareNormal());
                            }
                        }
                    }

                    // Declaration and creation of the list container
                    Insurance.ListContainer existingIns = null;
                    // The query runs only when some id was chosen. Otherwise existingIns stays
                    // null and every company and plan below takes the insert path.
                    if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(idsAssignList))
                    {
                        existingIns = new Insurance.ListContainer();

                        // Starts from a copy of the full static column list rather than the
                        // reduced set the matchers used. The external-id columns are added for
                        // EClinicalWorksXMI7.
                        SqlColumnCollection sqlCols = new SqlColumnCollection(normeto.opti.utilities.ValneVo.getNewList(Insurance.SqlColumnListStatic));
                        if (taskData.importMethod.Equals(ImportMethod.EClinicalWorksXMI7))
                        {
                            sqlCols.setColumn(new SqlColumn("mi7_ins_comp_id", SqlColumn.DataType.String));
                            sqlCols.setColumn(new SqlColumn("mi7_ins_plan_id", SqlColumn.DataType.String));
                        }
                        existingIns.select(sqlCols, idsAssignList, data.threadWrap);
                        // Sorted with the same comparer that the lookups below pass to
                        // search_getFirstMatching.
                        existingIns.sort(Insurance.CompareId(), false);
                    }

                    // Goes through each insurance and assigns the id if possible and updates it in the database if needed
                    foreach (InsuranceDataWrapper insDataWrap in taskData.insDataWrapList)
                    {
                        // Uses the same precedence as the id collection above: the auto match
                        // first, then the manual one.
                        int? insid = null;
                        if (insDataWrap.autoImportMatchInsid.HasValue) insid = insDataWrap.autoImportMatchInsid.Value;
                        else if (insDataWrap.userImportMatchInsid.HasValue) insid = insDataWrap.userImportMatchInsid.Value;

                        Insurance existingIns_found = null;
                        if (insid.HasValue)
                        {
                            // Insert ids of existing ins record into import ins
                            Insurance insSearch = new Insurance();
                            insSearch.insid = insid.Value;

                            // Looks the chosen insid up among the rows that were just loaded.
                            existingIns_found = NORMETOObjectListContainer_Base<Insurance>.search_getFirstMatching(insSearch, existingIns, Insurance.CompareId());
                            // A chosen insid whose row did not load is reported, and the whole
                            // company is skipped along with its plans, which then get no ParentId,
                            // no resolution and no pair.
                            if (existingIns_found == null)
                            {
                                errorStr = new StringBuilder();
                                errorStr.Append("Import insurance (" + insDataWrap.tempId.ToString() + " - "
                                    + insDataWrap.ins.Name
                                    + ") matched to an existing insurance ("
                                    + insid.Value.ToString() + "), but that insurance can no longer be found");
                                normeto.opti.utilities.NORMETOErrorTracker.addStr(ref data.errorTracker, errorStr.ToString(), true);
                                normeto.opti.utilities.NORMETOLog.printToLog( errorStr.ToString());
                                progTrack.addLog(errorStr.ToString());
                                continue;
                            }
                            // The import company takes the existing insid, which plans and patient
                            // insurances read later.
                            insDataWrap.ins.insid = existingIns_found.insid;

                            // If the mi7 ids don't match, assume that existing is new
                            if (taskData.importMethod.Equals(ImportMethod.EClinicalWorksXMI7))
                            {
                                // Under EClinicalWorksXMI7, when either stored external id differs
                                // from the import's, the import's pair of ids is written onto the
                                // existing row. Example: the existing row holds comp "A" and plan
                                // "P1" while the import holds "A" and "P2"; both fields are set to
                                // the import's values and the row is updated.
                                if ((!String.Equals(insDataWrap.ins.Mi7InsCompId, existingIns_found.Mi7InsCompId)
                                    || ((!String.Equals(insDataWrap.ins.Mi7InsPlanId, existingIns_found.Mi7InsPlanId)))))
                                {
                                    existingIns_found.Mi7InsCompId = insDataWrap.ins.Mi7InsCompId;
                                    existingIns_found.Mi7InsPlanId = insDataWrap.ins.Mi7InsPlanId;
                                    SqlQueryConditionCollection mi7WhereReplaceSqlCond = new SqlQueryConditionCollection();
                                    mi7WhereReplaceSqlCond.disableAutoColumn = true;
                                    mi7WhereReplaceSqlCond.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("mi7_ins_comp_id", SqlColumn.DataType.String), existingIns_found.Mi7InsCompId)));
                                    mi7WhereReplaceSqlCond.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("mi7_ins_plan_id", SqlColumn.DataType.String), existingIns_found.Mi7InsPlanId)));
                                    // sqlUpdate receives the external-id values and no separate
                                    // condition. A false return is logged, and the company is
                                    // skipped along with its plans.
                                    if (!existingIns_found.sqlUpdate<Insurance>(mi7WhereReplaceSqlCond, null, false, false))
                                    {
                                        errorStr = new StringBuilder();
                                        errorStr.Append("Failed to update existing insurance in database with import insurance ("
                                            + insDataWrap.tempId.ToString() + " - " + insDataWrap.ins.Name + ")");
                                        normeto.opti.utilities.NORMETOErrorTracker.addStr(ref data.errorTracker, errorStr.ToString(), true);
                                        normeto.opti.utilities.NORMETOLog.printToLog(errorStr.ToString());
                                        progTrack.addLog(errorStr.ToString());
                                        continue;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Creates new record
                            existingIns_found = new Insurance();
                            // With no chosen insid, a new row is built from a copy of the import
                            // company and inserted.
                            existingIns_found.Copy(insDataWrap.ins);
                            SqlQueryConditionCollection mi7WhereReplaceSqlCond = new SqlQueryConditionCollection();
                            // The extra collection passed to sqlInsert carries the external ids
                            // only under EClinicalWorksXMI7; otherwise it is empty.
                            if (taskData.importMethod.Equals(ImportMethod.EClinicalWorksXMI7))
                            {
                                mi7WhereReplaceSqlCond.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("mi7_ins_comp_id", SqlColumn.DataType.String), existingIns_found.Mi7InsCompId)));
                                mi7WhereReplaceSqlCond.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("mi7_ins_plan_id", SqlColumn.DataType.String), existingIns_found.Mi7InsPlanId)));
                            }
                            // A failed insert is logged, and the company and its plans are
                            // skipped.
                            if (!existingIns_found.sqlInsert<Insurance>(NORMETOAdmin.DataViewType.None, mi7WhereReplaceSqlCond, false, null))
                            {
                                errorStr = new StringBuilder();
                                errorStr.Append("Failed to create new insurance in database for import insurance ("
                                    + insDataWrap.tempId.ToString() + " - " + insDataWrap.ins.Name + ")");
                                normeto.opti.utilities.NORMETOErrorTracker.addStr(ref data.errorTracker, errorStr.ToString(), true);
                                normeto.opti.utilities.NORMETOLog.printToLog( errorStr.ToString());
                                progTrack.addLog(errorStr.ToString());
                                continue;
                            }
                            // The import company takes the insid read from the inserted object,
                            // which its plans use as ParentId below.
                            insDataWrap.ins.insid = existingIns_found.insid;
                        }

                        // The existing side of the pair wraps the found or inserted row and is
                        // marked Existing. Under EClinicalWorksXMI7, idStr holds the company
                        // external id.
                        InsuranceDataWrapper existingInsDataWrap = new InsuranceDataWrapper();
                        existingInsDataWrap.ins = existingIns_found;
                        existingInsDataWrap.ImportType = ImportType.Existing;
                        if (taskData.importMethod.Equals(ImportMethod.EClinicalWorksXMI7))
                            existingInsDataWrap.idStr = existingIns_found.Mi7InsCompId;
                        DataWrapperPair<InsuranceDataWrapper> insPairData
                            = new DataWrapperPair<InsuranceDataWrapper>(insDataWrap, existingInsDataWrap);
                        normeto.opti.utilities.ValneVo.Add(ref taskData.insDataWrapPairList, insPairData);

                        // Plans are resolved only through each company's planDataWrapList, not
                        // through TaskData.insPlanDataWrapList.
                        if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(insDataWrap.planDataWrapList))
                        {
                            foreach (InsurancePlanDataWrapper insPlanDataWrap in insDataWrap.planDataWrapList)
                            {
                                // Every plan under this company is re-parented to the company's
                                // final insid before its own match is resolved, including plans
                                // that are later skipped on failure.
                                insPlanDataWrap.insPlan.ParentId = insDataWrap.ins.insid;
                                // insid is reused for the plan's chosen id, with the auto match
                                // first and then the manual one.
                                insid = null;
                                if (insPlanDataWrap.autoImportMatchInsid.HasValue) insid = insPlanDataWrap.autoImportMatchInsid.Value;
                                else if (insPlanDataWrap.userImportMatchInsid.HasValue) insid = insPlanDataWrap.userImportMatchInsid.Value;

                                existingIns_found = null;
                                if (insid.HasValue)
                                {
                                    // Insert ids of existing ins record into import ins
                                    Insurance insSearch = new Insurance();
                                    insSearch.insid = insid.Value;

                                    // Plan insids were part of the same bulk load, so the plan row
                                    // is also searched for in existingIns.
                                    existingIns_found = NORMETOObjectListContainer_Base<Insurance>.search_getFirstMatching(insSearch, existingIns, Insurance.CompareId());
                                    // A missing plan row is reported, and only this plan is
                                    // skipped; the loop moves on to the company's next plan.
                                    if (existingIns_found == null)
                                    {
                                        errorStr = new StringBuilder();
                                        errorStr.Append("Import insurance plan (" + insDataWrap.tempId.ToString() + "-" + insPlanDataWrap.tempId.ToString() + " - "
                                            + insDataWrap.ins.Name + " - " + insPlanDataWrap.insPlan.PlanName
                                            + ") matched to an existing insurance plan ("
                                            + insid.Value.ToString() + "), but that insurance plan can no longer be found");
                                        normeto.opti.utilities.NORMETOErrorTracker.addStr(ref data.errorTracker, errorStr.ToString(), true);
                                        normeto.opti.utilities.NORMETOLog.printToLog( errorStr.ToString());
                                        progTrack.addLog(errorStr.ToString());
                                        continue;
                                    }
                                    insPlanDataWrap.insPlan.insid = existingIns_found.insid;

                                    // If the mi7 ids don't match, assume that existing is new
                                    if (taskData.importMethod.Equals(ImportMethod.EClinicalWorksXMI7))
                                    {
                                        // Performs the same external-id refresh as for companies,
                                        // using the plan wrapper's Ins values.
                                        if ((!String.Equals(insPlanDataWrap.Ins.Mi7InsCompId, existingIns_found.Mi7InsCompId)
                                            || ((!String.Equals(insPlanDataWrap.Ins.Mi7InsPlanId, existingIns_found.Mi7InsPlanId)))))
                                        {
                                            existingIns_found.Mi7InsCompId = insPlanDataWrap.Ins.Mi7InsCompId;
                                            existingIns_found.Mi7InsPlanId = insPlanDataWrap.Ins.Mi7InsPlanId;
                                            SqlQueryConditionCollection mi7WhereReplaceSqlCond = new SqlQueryConditionCollection();
                                            mi7WhereReplaceSqlCond.disableAutoColumn = true;
                                            mi7WhereReplaceSqlCond.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("mi7_ins_comp_id", SqlColumn.DataType.String), existingIns_found.Mi7InsCompId)));
                                            mi7WhereReplaceSqlCond.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("mi7_ins_plan_id", SqlColumn.DataType.String), existingIns_found.Mi7InsPlanId)));
                                            if (!existingIns_found.sqlUpdate<Insurance>(mi7WhereReplaceSqlCond, null, false, false))
                                            {
                                                errorStr = new StringBuilder();
                                                errorStr.Append("Failed to update existing insurance plan in database with import insurance plan ("
                                                    + insDataWrap.tempId.ToString() + "-" + insPlanDataWrap.tempId.ToString() + " - "
                                                    + insDataWrap.ins.Name + " - " + insPlanDataWrap.insPlan.PlanName);
                                                normeto.opti.utilities.NORMETOErrorTracker.addStr(ref data.errorTracker, errorStr.ToString(), true);
                                                normeto.opti.utilities.NORMETOLog.printToLog(errorStr.ToString());
                                                progTrack.addLog(errorStr.ToString());
                                                continue;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Creates new record
                                    existingIns_found = new Insurance();
                                    // With no chosen plan insid, a copy of the import plan, which
                                    // already carries the new ParentId, is inserted.
                                    existingIns_found.Copy(insPlanDataWrap.insPlan);
                                    SqlQueryConditionCollection mi7WhereReplaceSqlCond = new SqlQueryConditionCollection();
                                    if (taskData.importMethod.Equals(ImportMethod.EClinicalWorksXMI7))
                                    {
                                        mi7WhereReplaceSqlCond.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("mi7_ins_comp_id", SqlColumn.DataType.String), existingIns_found.Mi7InsCompId)));
                                        mi7WhereReplaceSqlCond.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("mi7_ins_plan_id", SqlColumn.DataType.String), existingIns_found.Mi7InsPlanId)));
                                    }
                                    if (!existingIns_found.sqlInsert<Insurance>(NORMETOAdmin.DataViewType.None, mi7WhereReplaceSqlCond, false, null))
                                    {
                                        errorStr = new StringBuilder();
                                        errorStr.Append("Failed to create new insurance plan in database for import insurance plan ("
                                            + insDataWrap.tempId.ToString() + "-" + insPlanDataWrap.tempId.ToString() + " - " + insDataWrap.ins.Name + " - "
                                            + insPlanDataWrap.insPlan.PlanName);
                                        normeto.opti.utilities.NORMETOErrorTracker.addStr(ref data.errorTracker, errorStr.ToString(), true);
                                        normeto.opti.utilities.NORMETOLog.printToLog( errorStr.ToString());
                                        progTrack.addLog(errorStr.ToString());
                                        continue;
                                    }
                                    // The import plan takes the inserted row's insid, which the
                                    // patient pass later writes into the plan field.
                                    insPlanDataWrap.insPlan.insid = existingIns_found.insid;
                                }

                                // The existing plan wrapper is built with the import company
                                // wrapper as its parent. Under EClinicalWorksXMI7, idStr holds the
                                // plan external id.
                                InsurancePlanDataWrapper existingInsPlanDataWrap = new InsurancePlanDataWrapper(insDataWrap, null, null);
                                existingInsPlanDataWrap.insPlan = existingIns_found;
                                existingInsPlanDataWrap.ImportType = ImportType.Existing;
                                if (taskData.importMethod.Equals(ImportMethod.EClinicalWorksXMI7))
                                    existingInsPlanDataWrap.idStr = existingIns_found.Mi7InsPlanId;
                                DataWrapperPair<InsurancePlanDataWrapper> insPlanPairData
                                    = new DataWrapperPair<InsurancePlanDataWrapper>(insPlanDataWrap, existingInsPlanDataWrap);
                                normeto.opti.utilities.ValneVo.Add(ref taskData.insPlanDataWrapPairList, insPlanPairData);
                            }
                        }
                    }
                }

                // Patients take two passes. The first pass writes final insurance ids into each
                // import patient, refreshes derived data and collects the acctids to load. The
                // second pass resolves or inserts each patient, fills missing insurance ids from
                // the existing record, attaches existing medical records, reorders merged
                // prescriptions and builds the pair.
                if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(taskData.patDataWrapList))
                {
                    List<int> idsAssignList = null;
                    foreach (PatientDataWrapper patDataWrap in taskData.patDataWrapList)
                    {
                        if (normeto.opti.utilities.NORMETOArray.NotNullOrEmpty(patDataWrap.insDataWrapArr))
                        {
                            // insDataWrapArr and insPlanDataWrapArr are read at the same index, so
                            // slot i of one goes with slot i of the other.
                            for (int insPlanI = 0; insPlanI < patDataWrap.insDataWrapArr.Length; insPlanI++)
                            {
                                InsuranceDataWrapper insDataWrap = patDataWrap.insDataWrapArr[insPlanI];
                                InsurancePlanDataWrapper insPlanDataWrap = patDataWrap.insPlanDataWrapArr[insPlanI];

                                // Sets the ins and ins plan ids onto the patient insurances
                                string insPlanIdStr = String.Empty;
                                // The company insid is written as a string; a missing wrapper, or
                                // an insid that is not above zero, writes an empty string instead.
                                if ((insDataWrap != null) && (insDataWrap.ins != null) && (insDataWrap.ins.insid > 0))
                                    insPlanIdStr = insDataWrap.ins.insid.ToString();
                                // Each index in patInsIndexList is a patient-insurance slot fed by
                                // this import company. Example: company insid 42, plan insid 57
                                // and indices [0, 2] give slots 0 and 2 the insid "42" and the
                                // insplanid "57".
                                if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(insDataWrap.patInsIndexList))
                                {
                                    foreach (int patInsIndex in insDataWrap.patInsIndexList)
                                    {
                                        patDataWrap.pat.setPatientInsValue(Patient.ifields.insid, patInsIndex, insPlanIdStr);
                                        
                                        string patInsPlanIdStr = String.Empty;
                                        if ((insPlanDataWrap != null) && (insPlanDataWrap.insPlan != null) && (insPlanDataWrap.insPlan.insid > 0))
                                            patInsPlanIdStr = insPlanDataWrap.Ins.insid.ToString();
                                        patDataWrap.pat.setPatientInsValue(Patient.ifields.insplanid, patInsIndex, patInsPlanIdStr);
                                    }
                                }
                            }
                        }
                        // After the fields are written, the patient's insurances are re-read and
                        // the wrapper's copy is rebuilt, so later comparisons see the new ids.
                        patDataWrap.pat.getPatientInsurances();
                        patDataWrap.setPatientInsurances();

                        // Spectacle and contact lens prescriptions are re-read on each import
                        // record before the _save fields are set.
                        if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(patDataWrap.MedCompRxDateSortedList))
                        {
                            foreach (MedComp mc in patDataWrap.MedCompRxDateSortedList)
                            {
                                mc.getSpectacleRXes();
                                mc.getContactLensRXes();
                            }
                        }
                        // The _save fields point at the same lists; the prescription merge below
                        // reads MedCompRxDateSortedList_save.
                        patDataWrap.MedCompDateSortedList_save = patDataWrap.MedCompDateSortedList;
                        patDataWrap.MedCompRxDateSortedList_save = patDataWrap.MedCompRxDateSortedList;
                        patDataWrap.setMedCompRxes(false);

                        // Uses the same precedence as for insurances: the auto acctid first, then
                        // the manual one. Patients with neither are inserted in the second pass.
                        int? move = null;
                        if (patDataWrap.autoImportMatchAcctid.HasValue) move = (int) patDataWrap.autoImportMatchAcctid.Value;
                        else if (patDataWrap.userImportMatchAcctid.HasValue) move = (int) patDataWrap.userImportMatchAcctid.Value;
                        if (move.HasValue) normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref idsAssignList, move.Value, normeto.opti.utilities.NORMETOInt.CompareNormal());
                    }
                    
                    Patient.ListContainer existingPat = null;
                    MedComp.ListContainer existingMedComp = null;
                    MedComp.ListContainer existingMedCompRx = null;
                    if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(idsAssignList))
                    {
                        // Patients and both groups of medical records are loaded for all chosen
                        // acctids, with one query each, and then sorted for the lookups below.
                        existingPat = new Patient.ListContainer(true);
                        existingMedComp = new MedComp.ListContainer(true, "mcs");
                        existingMedCompRx = new MedComp.ListContainer(true, "mcrx");

                        SqlColumnCollection sqlCols = new SqlColumnCollection(normeto.opti.utilities.ValneVo.getNewList(Patient.SqlColumnListStatic));
                        if (taskData.importMethod.Equals(ImportMethod.EClinicalWorksXMI7))
                            sqlCols.setColumn(new SqlColumn("mi7_hl7_patient_id", SqlColumn.DataType.String));
                        existingPat.select(sqlCols, idsAssignList, data.threadWrap);
                        existingMedComp.select(idsAssignList, data.threadWrap);
                        existingMedCompRx.select(idsAssignList, data.threadWrap);
                        
                        existingPat.sort(Patient.CompareAcctid(), false);
                        existingMedComp.sort(MedComp.CompareAcctidAndStartDateTime(), false);
                        existingMedCompRx.sort(MedComp.CompareAcctidAndStartDateTime(), false);
                    }

                    foreach (PatientDataWrapper patDataWrap in taskData.patDataWrapList)
                    {
                        int? move = null;
                        if (patDataWrap.autoImportMatchAcctid.HasValue) move = (int) patDataWrap.autoImportMatchAcctid.Value;
                        else if (patDataWrap.userImportMatchAcctid.HasValue) move = (int) patDataWrap.userImportMatchAcctid.Value;
                        
                        Patient existingPat_found = null;
                        // A patient with a chosen acctid is looked up. A patient without one takes
                        // the insert branch.
                        if (move.HasValue)
                        {
                            // Insert ids of existing ins record into import ins
                            Patient patSearch = new Patient();
                            patSearch.acctid = move.Value;

                            // A chosen acctid whose row did not load is reported, and that patient
                            // gets no pair.
                            existingPat_found = NORMETOObjectListContainer_Base<Patient>.search_getFirstMatching(patSearch, existingPat, Patient.CompareAcctid());
                            if (existingPat_found == null)
                            {
                                errorStr = new StringBuilder();
                                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                                errorStr.Append("Import patient (" + patDataWrap.pat.getName(out alAddWrap) + ") matched to an existing patient ("
                                    + move.Value.ToString() + "), but that patient can no longer be found");
                                normeto.opti.utilities.NORMETOErrorTracker.addStr(ref data.errorTracker, errorStr.ToString(), true);
                                normeto.opti.utilities.NORMETOLog.printToLog( errorStr.ToString());
                                progTrack.addLog(errorStr.ToString());
                                continue;
                            }
                            
                            if (taskData.importMethod.Equals(ImportMethod.EClinicalWorksXMI7))
                            {
                                // Under EClinicalWorksXMI7, a differing external id is copied onto
                                // the existing patient and saved. A failed save skips the patient.
                                if (!String.Equals(patDataWrap.pat.Mi7Hl7PatientId, existingPat_found.Mi7Hl7PatientId))
                                {
                                    existingPat_found.Mi7Hl7PatientId = patDataWrap.pat.Mi7Hl7PatientId;
                                    SqlQueryConditionCollection mi7WhereReplaceSqlCond = new SqlQueryConditionCollection();
                                    mi7WhereReplaceSqlCond.disableAutoColumn = true;
                                    mi7WhereReplaceSqlCond.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("mi7_hl7_patient_id", SqlColumn.DataType.String), existingPat_found.Mi7Hl7PatientId)));
                                    if (!existingPat_found.sqlUpdate<Patient>(mi7WhereReplaceSqlCond, null, false, false))
                                    {
                                        errorStr = new StringBuilder();
                                        AuditLog_RecordAction.AddWrapper alAddWrap = null;
                                        errorStr.Append("Failed to update existing patient in database with import patient (" + existingPat_found.getName(out alAddWrap) + ")");
                                        normeto.opti.utilities.NORMETOErrorTracker.addStr(ref data.errorTracker, errorStr.ToString(), true);
                                        normeto.opti.utilities.NORMETOLog.printToLog(errorStr.ToString());
                                        progTrack.addLog(errorStr.ToString());
                                        continue;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Creates new record
                            existingPat_found = new Patient();
                            // With no chosen acctid, a copy of the import patient is inserted, and
                            // the new acctid is written back to both the import patient and its
                            // wrapper.
                            existingPat_found.Copy(patDataWrap.pat);
                            SqlQueryConditionCollection mi7WhereReplaceSqlCond = new SqlQueryConditionCollection();
                            if (taskData.importMethod.Equals(ImportMethod.EClinicalWorksXMI7))
                                mi7WhereReplaceSqlCond.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("mi7_hl7_patient_id", SqlColumn.DataType.String), existingPat_found.Mi7Hl7PatientId)));
                            if (!existingPat_found.sqlInsert<Patient>(NORMETOAdmin.DataViewType.None, mi7WhereReplaceSqlCond, false, null))
                            {
                                errorStr = new StringBuilder();
                                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                                errorStr.Append("Failed to create new patient in database for import patient (" + existingPat_found.getName(out alAddWrap) + ")");
                                normeto.opti.utilities.NORMETOErrorTracker.addStr(ref data.errorTracker, errorStr.ToString(), true);
                                normeto.opti.utilities.NORMETOLog.printToLog( errorStr.ToString());
                                progTrack.addLog(errorStr.ToString());
                                continue;
                            }
                            patDataWrap.pat.acctid = patDataWrap.acctid = existingPat_found.acctid;
                        }

                        // The existing side is wrapped and marked Existing. For a new patient it
                        // wraps the row that was just inserted.
                        PatientDataWrapper existingPatDataWrap = new PatientDataWrapper(
                            existingPat_found, Import.ImportType.Existing);
						if (patDataWrap.Pat.PatientInsurances != null
							&& patDataWrap.Pat.PatientInsurances.Count > 0
							&& existingPatDataWrap.Pat.PatientInsurances != null
							&& existingPatDataWrap.Pat.PatientInsurances.Count > 0)
						{
							// Check if existing pat (ie pat in database) is using names of ids of insurance
							// If so, make sure this to this pat and respective insurance that the pat object is linked with is updated
							// Note that pat2 is the existing patient in the database and pat1 is the import patient
							bool doResetPatInsurances = false;
							// Fills import insurance slots that have no insid from the same slot
							// of the existing patient, comparing only the positions both lists
							// have. Example: import slot 0 has insid 0 and existing slot 0 has
							// insid 8, so import slot 0 becomes 8. The wrapper's PatInsurances is
							// then cleared and rebuilt once, after the loop.
							for (int patInsI = 0; patInsI < patDataWrap.Pat.PatientInsurances.Count
								&& patInsI < existingPatDataWrap.Pat.PatientInsurances.Count; patInsI++)
							{
								PatientInsurance patInsurance1 = (PatientInsurance)patDataWrap.Pat.PatientInsurances[patInsI];
								PatientInsurance patInsurance2 = (PatientInsurance)existingPatDataWrap.Pat.PatientInsurances[patInsI];
                                if ((patInsurance1.Insid < 1) && (patInsurance2.Insid > 0))
								{
									patInsurance1.Insid = patInsurance2.Insid;
									doResetPatInsurances = true;
                                }   
							}
							if (doResetPatInsurances)
							{
								patDataWrap.PatInsurances.Clear();
								patDataWrap.setPatientInsurances();
							}
						}
                        // For a matched patient, the existing side gets that acctid's medical
                        // records from the bulk loads, with the same lists also set as its _save
                        // fields. An inserted patient keeps whatever the new wrapper holds.
                        if (move.HasValue)
                        {
                            MedComp mcSearch = new MedComp();
                            mcSearch.acctid = move.Value;

                            existingPatDataWrap.MedCompDateSortedList = existingPatDataWrap.MedCompDateSortedList_save
                                = NORMETOObjectListContainer_Base<MedComp>.search_getAllMatching(mcSearch, existingMedComp, NORMETOObject.CompareAcctid());
                            existingPatDataWrap.MedCompRxDateSortedList = existingPatDataWrap.MedCompRxDateSortedList_save
                                = NORMETOObjectListContainer_Base<MedComp>.search_getAllMatching(mcSearch, existingMedCompRx, NORMETOObject.CompareAcctid());
                        }
                        existingPatDataWrap.setMedCompRxes(false);

                        // The merge runs only when both sides have prescription records. Each
                        // existing record is paired with the import record of the same start date;
                        // a record with no partner, or with identical xml, is left alone.
                        if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(existingPatDataWrap.MedCompRxDateSortedList_save)
                            && normeto.opti.utilities.ValneVo.NotNullOrEmpty(patDataWrap.MedCompRxDateSortedList_save))
                        {
                            foreach (MedComp existingMc in existingPatDataWrap.MedCompRxDateSortedList_save)
                            {
                                MedComp importMc = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(existingMc, patDataWrap.MedCompRxDateSortedList_save, MedComp.CompareStartDate());
                                if ((importMc == null) || (String.Equals(existingMc.xml, importMc.xml)))
                                {
                                    continue;
                                }

                                // Combine the spectacle rx
                                if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(existingMc.SpectacleRXes)
                                    && normeto.opti.utilities.ValneVo.NotNullOrEmpty(importMc.SpectacleRXes))
                                {
                                    // Reorganizes the spectacleRXes to reduce the chances of fields mapping to a different location
                                    // and instead remapping just what is missing to its previous position

                                    List<SpectacleRX> newSpecRxs = normeto.opti.utilities.ValneVo.getNewList(importMc.SpectacleRXes);
                                    // Ordering logic for up to three spectacle entries. newSpecRxs
                                    // is the working list that gets written back, and
                                    // sortedOldSpecRxs is a second list built from the import
                                    // entries and sorted by Id for lookups. specRxIndexTracker
                                    // holds, per slot, the entry to place there, and
                                    // specRxIndexTrackerTriedReset marks slots already settled.
                                    List<SpectacleRX> sortedOldSpecRxs = normeto.opti.utilities.ValneVo.getNewList(importMc.SpectacleRXes);
                                    normeto.opti.utilities.ValneVo.Sort(ref sortedOldSpecRxs, SpectacleRX.CompareId());
                                    SpectacleRX[] specRxIndexTracker = new SpectacleRX[3];
                                    bool[] specRxIndexTrackerTriedReset = new bool[] { false, false, false };
                                    bool doReordering = false;
                                    // First pass: for each of the first three existing entries
                                    // that has an Id and some content, the import entry with the
                                    // same Id is looked up, and the slot where newSpecRxs holds it
                                    // is recorded and marked.
                                    for (int specRxI = 0; specRxI < 3 && specRxI < existingMc.SpectacleRXes.Count; specRxI++)
                                    {
                                        SpectacleRX specRx = existingMc.SpectacleRXes[specRxI];
                                        if (String.IsNullOrEmpty(specRx.Id)
                                            || specRx.isEmpty()) { continue; }
                                        SpectacleRX foundSpecRx = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(specRx, sortedOldSpecRxs, SpectacleRX.CompareId());
                                        if (foundSpecRx == null) { continue; }
                                        int? tempSpecRxI = null;
                                        // The comparison is by reference, not by Id, so a slot is
                                        // recorded only if newSpecRxs holds the very object that
                                        // the lookup returned. The loop has no break, so if that
                                        // object appears more than once, the last slot wins.
                                        for (int tempSpecRxI2 = 0; tempSpecRxI2 < 3 && tempSpecRxI2 < newSpecRxs.Count; tempSpecRxI2++)
                                        {
                                            SpectacleRX iteratedSpecRx = newSpecRxs[tempSpecRxI2];
                                            if (iteratedSpecRx != foundSpecRx) { continue; }
                                            tempSpecRxI = tempSpecRxI2;
                                        }
                                        if (tempSpecRxI == null) { continue; }
                                        specRxIndexTracker[tempSpecRxI.Value] = foundSpecRx;
                                        specRxIndexTrackerTriedReset[tempSpecRxI.Value] = true;
                                        doReordering = true;
                                    }

                                    if (doReordering)
                                    {
                                        // Second pass: each slot whose tracked entry differs from
                                        // the entry it currently holds takes the tracked entry.
                                        // The displaced entry is then appended, or copied into
                                        // unmarked slots.
                                        for (int specRxI = 0; specRxI < 3 && specRxI < newSpecRxs.Count; specRxI++)
                                        {
                                            SpectacleRX matchedSpecRx = newSpecRxs[specRxI];
                                            if ((specRxIndexTracker[specRxI] == null) || (specRxIndexTracker[specRxI] == matchedSpecRx)) { continue; }
                                            SpectacleRX tempSpecRx = newSpecRxs[specRxI];
                                            newSpecRxs[specRxI] = specRxIndexTracker[specRxI];
                                            if (tempSpecRx == null) { continue; }
                                            // Appending happens only when the slot is the last
                                            // element of the list and a further slot below three
                                            // exists; that new slot is then marked as settled.
                                            if ((specRxI + 1 < 3) && (specRxI == (newSpecRxs.Count) - 1))
                                            {
                                                normeto.opti.utilities.ValneVo.Add(ref newSpecRxs, tempSpecRx);
                                                specRxIndexTrackerTriedReset[specRxI + 1] = true;
                                                continue;
                                            }
                                            // Otherwise, every unmarked slot among the first three
                                            // receives the displaced entry and is marked, because
                                            // the loop does not stop after the first write.
                                            for (int specRxContinueI = 0; specRxContinueI < 3 && specRxContinueI < newSpecRxs.Count; specRxContinueI++)
                                            {
                                                matchedSpecRx = newSpecRxs[specRxContinueI];
                                                if (specRxIndexTrackerTriedReset[specRxContinueI]) { continue; }
                                                if (tempSpecRx == newSpecRxs[specRxI]) { continue; } // Prevents from growing if the tempSpecRx is the same as the newSpecRxs between the two boundaries
                                                newSpecRxs[specRxContinueI] = tempSpecRx;
                                                specRxIndexTrackerTriedReset[specRxContinueI] = true;
                                            }
                                        }
                                    }

                                    // The working list replaces the import record's spectacle list
                                    // before setSpectacleRXes is called.
                                    importMc.spectacleRXes = newSpecRxs;
                                    importMc.setSpectacleRXes();
                                }

                                // Combine the contact lens rx
                                if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(existingMc.ContactLensRXes)
                                    && normeto.opti.utilities.ValneVo.NotNullOrEmpty(importMc.ContactLensRXes))
                                {
                                    // Reorganizes the contactLensRX to reduce the chances of fields mapping to a different location
                                    // and instead remapping just what is missing to its previous position
                                    // Similair algorithm in Spec RX combination

                                    List<ContactLensRX> newLensRxs = normeto.opti.utilities.ValneVo.getNewList(importMc.ContactLensRXes);
                                    // Contact lens entries get the same three-slot treatment as
                                    // spectacles, with lensRxIndexTracker and
                                    // lensRxIndexTrackerTriedReset in the same roles.
                                    List<ContactLensRX> sortedOldLensRxs = normeto.opti.utilities.ValneVo.getNewList(importMc.ContactLensRXes);
                                    normeto.opti.utilities.ValneVo.Sort(ref sortedOldLensRxs, ContactLensRX.CompareId());
                                    ContactLensRX[] lensRxIndexTracker = new ContactLensRX[3];
                                    bool[] lensRxIndexTrackerTriedReset = new bool[] { false, false, false };
                                    bool doReordering = false;
                                    // Existing entries without an Id, or with no content, are
                                    // ignored. Each import entry found by reference in newLensRxs
                                    // fixes the slot it occupies.
                                    for (int lensRxI = 0; lensRxI < 3 && lensRxI < existingMc.ContactLensRXes.Count; lensRxI++)
                                    {
                                        ContactLensRX lensRx = existingMc.ContactLensRXes[lensRxI];
                                        if (String.IsNullOrEmpty(lensRx.Id) || lensRx.isEmpty()) { continue; }
                                        ContactLensRX foundLensRx = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(lensRx, sortedOldLensRxs, ContactLensRX.CompareId());
                                        if (foundLensRx == null) { continue; }
                                        int? tempLensRxI = null;
                                        for (int tempLensRxI2 = 0; tempLensRxI2 < 3 && tempLensRxI2 < newLensRxs.Count; tempLensRxI2++)
                                        {
                                            ContactLensRX iteratedLensRx = newLensRxs[tempLensRxI2];
                                            if (iteratedLensRx != foundLensRx) { continue; }
                                            tempLensRxI = tempLensRxI2;
                                        }
                                        if (tempLensRxI == null) { continue; }
                                        lensRxIndexTracker[tempLensRxI.Value] = foundLensRx;
                                        lensRxIndexTrackerTriedReset[tempLensRxI.Value] = true;
                                        doReordering = true;
                                    }

                                    if (doReordering)
                                    {
                                        // Tracked entries are placed into their slots, and
                                        // displaced entries are appended or written over unmarked
                                        // slots, just as in the spectacle pass.
                                        for (int lensRxI = 0; lensRxI < 3 && lensRxI < newLensRxs.Count; lensRxI++)
                                        {
                                            ContactLensRX matchedLensRx = newLensRxs[lensRxI];
                                            if ((lensRxIndexTracker[lensRxI] == null) || (lensRxIndexTracker[lensRxI] == matchedLensRx)) { continue; }
                                            ContactLensRX tempLensRx = newLensRxs[lensRxI];
                                            newLensRxs[lensRxI] = lensRxIndexTracker[lensRxI];
                                            if (tempLensRx == null) { continue; }
                                            if ((lensRxI + 1 < 3) && (lensRxI == (newLensRxs.Count) - 1))
                                            {
                                                normeto.opti.utilities.ValneVo.Add(ref newLensRxs, tempLensRx);
                                                lensRxIndexTrackerTriedReset[lensRxI + 1] = true;
                                                continue;
                                            }
                                            for (int lensRxContinueI = 0; lensRxContinueI < 3 && lensRxContinueI < newLensRxs.Count; lensRxContinueI++)
                                            {
                                                matchedLensRx = newLensRxs[lensRxContinueI];
                                                if (lensRxIndexTrackerTriedReset[lensRxContinueI]) { continue; }
                                                if (tempLensRx == newLensRxs[lensRxI]) { continue; } // Prevents from growing if the tempLensRx is the same as the newLensRxs between the two boundaries
                                                newLensRxs[lensRxContinueI] = tempLensRx;
                                                lensRxIndexTrackerTriedReset[lensRxContinueI] = true;
                                            }
                                        }
                                    }

                                    // The working list replaces the import record's contact lens
                                    // list before setContactLensRXes is called.
                                    importMc.contactLensRXes = newLensRxs;
                                    importMc.setContactLensRXes();
                                }
                            }
                        }
                        // The pair is added only after the lookup or insert and the optional
                        // external-id save succeeded for this patient.
                        DataWrapperPair<PatientDataWrapper> patPairData
                            = new DataWrapperPair<PatientDataWrapper>(patDataWrap, existingPatDataWrap);
                        normeto.opti.utilities.ValneVo.Add(ref taskData.patDataWrapPairList, patPairData);

                        // Both lock lookups use the existing acctid. A non-empty result adds an
                        // error naming the computer, but the pair stays in the list.
                        string lockStr = NORMETOAdmin.Admin.getRecordLockedBy(1, patPairData.existingDataWrap.pat.acctid);
                        if (!String.IsNullOrEmpty(lockStr))
                            normeto.opti.utilities.NORMETOErrorTracker.addStr(ref taskData.errorTracker, "Another user (Computer Name: " + lockStr + ") is on the Patient Page for patient with acctid " + patPairData.existingDataWrap.pat.acctid + ".", true);
                        lockStr = NORMETOAdmin.Admin.getRecordLockedBy(7, patPairData.existingDataWrap.pat.acctid);
                        if (!String.IsNullOrEmpty(lockStr))
                            normeto.opti.utilities.NORMETOErrorTracker.addStr(ref taskData.errorTracker, "Another user (Computer Name: " + lockStr + ") is on the Records Page for patient with acctid " + patPairData.existingDataWrap.pat.acctid + ".", true);
                    }
                }

                
                if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(taskData.apptDataWrapList))
                {
                    // Appointments are paired only under EClinicalWorksXMI7, so any other method
                    // that supplies appointments throws here.
                    if (!taskData.importMethod.Equals(ImportMethod.EClinicalWorksXMI7)) { throw new Exception(); }
                    // With no import locations, or no import doctors, one error is logged and no
                    // appointment is paired. The location check is made first.
                    if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty(taskData.locDataWrapList))
                    {
                        errorStr = new StringBuilder();
                        errorStr.Append("Failed to assign location to appointment.");
                        normeto.opti.utilities.NORMETOErrorTracker.addStr(ref data.errorTracker, errorStr.ToString(), true);
                        normeto.opti.utilities.NORMETOLog.printToLog( errorStr.ToString());
                        progTrack.addLog(errorStr.ToString());
                    }
                    else if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty(taskData.doctorDataWrapList))
                    {
                        errorStr = new StringBuilder();
                        errorStr.Append("Failed to assign employee to appointment");
                        normeto.opti.utilities.NORMETOErrorTracker.addStr(ref data.errorTracker, errorStr.ToString(), true);
                        normeto.opti.utilities.NORMETOLog.printToLog( errorStr.ToString());
                        progTrack.addLog(errorStr.ToString());
                    }
                    else
                    {
                        // List of all appts that need to have the ids assigned
                        List<string> idsAssignList = null;
                        // Collects the external appointment ids, skipping appointments without
                        // one, so the stored schedules can be loaded in a single query.
                        foreach (AppointmentDataWrapper apptDataWrap in taskData.apptDataWrapList)
                        {
                            if (!String.IsNullOrEmpty(apptDataWrap.appt.mi7Hl7ApptId))
                                normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref idsAssignList, apptDataWrap.appt.mi7Hl7ApptId, normeto.opti.utilities.NORMETOString.CompareNormal());
                        }

                        // Declaration and creation of the list container
                        Schedule.ListContainer existingScheds = null;
                        if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(idsAssignList))
                        {
                            existingScheds = new Schedule.ListContainer();

                            // Starts from a copy of the static schedule columns plus the three
                            // external columns; the result is sorted by appointment id for the
                            // lookup below.
                            SqlColumnCollection sqlCols = new SqlColumnCollection(normeto.opti.utilities.ValneVo.getNewList(Schedule.SqlColumnListStatic));
                            sqlCols.setColumn(new SqlColumn("mi7_hl7_appt_id", SqlColumn.DataType.String));
                            sqlCols.setColumn(new SqlColumn("mi7_appt_type_desc", SqlColumn.DataType.String));
                            sqlCols.setColumn(new SqlColumn("mi7_appt_type_code", SqlColumn.DataType.String));
                            existingScheds.select_mi7(sqlCols, idsAssignList, taskData.threadWrap);
                            existingScheds.sort(Schedule.CompareMi7Hl7ApptId(), false);
                        }

                        // Goes through each appointment and assigns the matching ones
                        foreach (AppointmentDataWrapper apptDataWrap in taskData.apptDataWrapList)
                        {
                            // Every appointment takes the first import location's locid if it is
                            // positive, otherwise that location's first external-id match,
                            // otherwise 0. Example: locid 0 with an external match on locid 7
                            // gives 7.
                            int locid = 0;
                            if (taskData.locDataWrapList[0].Location.locid > 0) locid = taskData.locDataWrapList[0].Location.locid;
                            else if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(taskData.locDataWrapList[0].locMatching_externalId_list))
                                locid = taskData.locDataWrapList[0].locMatching_externalId_list[0].locid;
                            // The doctor follows the same rule: empid if positive, else the first
                            // external-id match, else 0.
                            int empid = 0;
                            if (taskData.doctorDataWrapList[0].Emp.empid > 0) empid = taskData.doctorDataWrapList[0].Emp.empid;
                            else if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(taskData.doctorDataWrapList[0].empMatching_externalId_list))
                                empid = taskData.doctorDataWrapList[0].empMatching_externalId_list[0].empid;

                            apptDataWrap.Appt.locid = locid;
                            apptDataWrap.Appt.empid = empid;
                            // The patient is taken from the first patient pair's existing side, so
                            // every appointment in the run is assigned to that one patient.
                            apptDataWrap.Appt.acctid = taskData.patDataWrapPairList[0].existingDataWrap.pat.acctid;

                            // An appointment without an external id, or with no stored schedule,
                            // gets a blank Schedule as its existing side.
                            Schedule existingSched_found = null;
                            if (!String.IsNullOrEmpty(apptDataWrap.appt.mi7Hl7ApptId))
                            {
                                Schedule schedSearch = new Schedule();
                                schedSearch.mi7Hl7ApptId = apptDataWrap.appt.mi7Hl7ApptId;

                                existingSched_found = NORMETOObjectListContainer_Base<Schedule>.search_getFirstMatching(schedSearch, existingScheds, Schedule.CompareMi7Hl7ApptId());
                            }
                            if (existingSched_found == null) existingSched_found = new Schedule();
                            // The existing side is marked Existing even when it is the blank
                            // Schedule.
                            AppointmentDataWrapper existingApptDataWrap = new AppointmentDataWrapper(existingSched_found, Import.ImportType.Existing);
                            
                            DataWrapperPair<AppointmentDataWrapper> dataPair
                                = new DataWrapperPair<AppointmentDataWrapper>(apptDataWrap, existingApptDataWrap);
                            normeto.opti.utilities.ValneVo.Add(ref taskData.apptDataWrapPairList, dataPair);
                        }
                    }
                }
            }
        }
    }
}
