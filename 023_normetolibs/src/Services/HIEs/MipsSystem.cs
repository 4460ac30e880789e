/*
 * Registers the MIPS exchange as an HL7 service in the local database and fills an
 * HL7PromptCollection with data-entry prompts for it. addPrompts_main adds fixed demographic
 * prompts. addPrompts_singleDate adds dated medical-record prompts only when the patient has a
 * MedComp on that day, and chooses groups by testing the date against cloned reporting-period
 * templates. The singleton, the default reporting period and each template sit in a static field
 * that is built once, on first call, under its own flag and lock. Most single-date prompts carry
 * Logic trees that point at sibling prompts and at shared diagnosis-code matches, so prompts are
 * created before the trees that name them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using normeto.libs.CQM;
using normeto.opti.utilities;

namespace normeto.libs.Services.HIEs
{
    /// <summary>
    /// Plugs MIPS into the HIESystem base through overrides; callers share the instance exposed by
    /// SystemProp, and the static getters below serve every instance alike.
    /// </summary>
    public class MipsSystem :
        HIESystem
    {
        #region system
        /// <summary>
        /// Read before the lock is taken, so once the singleton exists SystemProp returns it
        /// without locking.
        /// </summary>
        private static bool system_isInit = false;
        /// <summary>
        /// Used only by SystemProp. Each cached value in this class has its own lock object, so
        /// building one never waits on another.
        /// </summary>
        private static Object system_lockObj = new Object();
        private static MipsSystem system;
        /// <summary>
        /// Lazily creates the single MipsSystem on first access using a check, a lock and a second
        /// check.
        /// </summary>
        public static MipsSystem SystemProp
        {
            get
            {
                if (!system_isInit)
                {
                    lock (system_lockObj)
                    {
                        // Checked again under the lock: a thread that waited while another thread
                        // built the instance sees the flag set and reuses that instance instead of
                        // creating a second one.
                        if (!system_isInit)
                        {
                            system = new MipsSystem();
                            // Set only after the instance is stored; from then on the outer check
                            // skips the lock entirely.
                            system_isInit = true;
                        }
                    }
                }
                // Every caller after the first build receives this same object.
                return system;
            }
        }
        #endregion

        #region serviceName, getServiceName
        /// <summary>
        /// Static copy of the name, so code without an instance can compare against it; ServiceName
        /// returns this same string.
        /// </summary>
        public static readonly string serviceName = "MIPS";
        /// <summary>
        /// Sealed so subclasses of MipsSystem cannot rename the service; enableIntegration searches
        /// for and saves the database record under this name.
        /// </summary>
        public sealed override string ServiceName
        {
            get { return serviceName; }
        }
        #endregion

        #region protected override void setHie()
        /// <summary>
        /// Hook that gives the inherited hie field this system's enum value; enableIntegration
        /// later reads SystemProp.Hie when it creates a new service record.
        /// </summary>
        protected override void setHie()
        {
            hie = HIE.MIPS;
        }
        #endregion

        #region getReportingPeriodPromts
        /// <summary>
        /// Instance access to the static cache, so code that holds only an HIESystem reference, as
        /// addPrompts_singleDate does through hl7Service.hieSystem, still gets this system's
        /// default period.
        /// </summary>
        public override ReportingPeriod ReportingPeriodPromptsProp
        {
            get
            {
                return getReportingPeriodPrompts();
            }
        }
        /// <summary>
        /// Flag, lock and cached value for getReportingPeriodPrompts, built together on its first
        /// call.
        /// </summary>
        static bool reportingPeriodPrompts_isInit = false;
        static Object reportingPeriodPrompts_lockObj = new Object();
        static ReportingPeriod reportingPeriodPrompts = null;
        /// <summary>
        /// Both ends are read from the clock once, when the type's statics initialize. The default
        /// period therefore covers one calendar year and does not roll over if the process keeps
        /// running into the next year. If initialization happens in year Y, start and end are both
        /// Y.
        /// </summary>
        public static readonly int reportingYear_prompts_start = DateTime.Now.Year;
        public static readonly int reportingYear_prompts_end = DateTime.Now.Year;
        /// <summary>
        /// Builds the period on first call and returns the same object on every later call. Callers
        /// share that object, so any change made to it is seen by all of them.
        /// </summary>
        public static ReportingPeriod getReportingPeriodPrompts()
        {
            if (!reportingPeriodPrompts_isInit)
            {
                lock (reportingPeriodPrompts_lockObj)
                {
                    if (!reportingPeriodPrompts_isInit)
                    {
                        // The end is the last millisecond of the end year, so a timestamp anywhere
                        // on December 31 is still inside. With Y for both years, the range runs
                        // from Y-01-01 00:00:00.000 to Y-12-31 23:59:59.999.
                        reportingPeriodPrompts = new ReportingPeriod(new DateTime(reportingYear_prompts_start, 1, 1), new DateTime(reportingYear_prompts_end, 12, 31, 23, 59, 59, 999));
                        reportingPeriodPrompts_isInit = true;
                    }
                }
            }
            return reportingPeriodPrompts;
        }
        #endregion

        #region enableIntegration
        /// <summary>
        /// Makes sure a local HL7Service row named after this system exists and is marked complete
        /// and active. Returns whether the final insert or update succeeded.
        /// </summary>
        public override bool enableIntegration()
        {
            // The probe object carries only the name, which is the search key for the select that
            // follows.
            HL7Service hl7Service = new HL7Service(); hl7Service.name = SystemProp.ServiceName;
            // Looks up service records in the local database that match the probe. On success
            // hl7ServiceColl holds the matches.
            List<HL7Service> hl7ServiceColl; HL7Service hl7Service_db = null; bool isSuccess = NORMETOAdmin.Admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Local, true, true, 1, hl7Service, out hl7ServiceColl);
            // One timestamp and one host name serve both the creation and the last-modified
            // fields, so a newly created row gets identical created and modified values.
            DateTime now = NORMETOClock.getNow(); string hostName = NORMETOAdmin.getHostName();
            if (isSuccess)
            {
                // Only the first match is used; any further rows returned with the same name are
                // not touched.
                hl7Service_db = hl7ServiceColl[0];
            }
            else
            {
                // The select failed, so a record is built in memory with the system name, MIPS hie
                // type, creation stamp and Local transmission mode. The id check below then
                // decides how it is saved.
                hl7Service_db = new HL7Service();
                hl7Service_db.name = SystemProp.ServiceName;
                hl7Service_db.hieType = SystemProp.Hie;
                hl7Service_db.createdDate = now;
                hl7Service_db.creatingComputerName = hostName;
                // The creating and last-modifying RalnedorEmpid values are both written as 0 for
                // records saved by this method.
                hl7Service_db.creatingRalnedorEmpid = 0;
                hl7Service_db.modeType = HL7BaseEntity.HIETransmissionMode.Local;
            }
            // These fields are set on found and new records alike. Running enableIntegration again
            // therefore reactivates a record that was inactive and refreshes its modified stamp.
            hl7Service_db.complete = true;
            hl7Service_db.lastModifiedDate = now;
            hl7Service_db.lastModifiedComputerName = hostName;
            hl7Service_db.lastModifiedRalnedorEmpid = 0;
            hl7Service_db.Active = true;
            // Whether id has a value decides between insert and update. isSuccess from the select
            // is overwritten here, so the return value reflects only the save.
            if (!hl7Service_db.id.HasValue)
                isSuccess = NORMETOAdmin.Admin.hl7EntityInsert(RensaFen.DatabaseLocation.Local, hl7Service_db, true);
            else isSuccess = NORMETOAdmin.Admin.hl7EntityUpdate(RensaFen.DatabaseLocation.Local, hl7Service_db, true);
            return isSuccess;
        }
        #endregion

        #region addPrompts_main
        /// <summary>
        /// Adds ten date-independent prompts and flags the service to sync and to prompt. Eight
        /// demographic fields come from the SQLEPMWServer location; race and ethnicity are
        /// medical-record fields from MEDCOMP_CDB. appDataCont and dataParameters are not read
        /// here.
        /// </summary>
        public override void addPrompts_main(HL7PromptCollection promptColl, HL7Service hl7Service, AppDataContainer_ValvaRel appDataCont, HL7DataParameters dataParameters)
        {
            // These flags are set on the caller's own service object, so the change is visible to
            // whoever passed it in.
            hl7Service.shouldSync = true;
            hl7Service.shouldPrompt = true;
            // One variable is reused for every prompt. Each prompt is fully set up and added
            // before p moves to the next new object, so earlier prompts keep their own settings.
            HL7Prompt p;
            p = new HL7Prompt();
            p.infoType = HL7Prompt.InfoType.Demographic;
            p.subInfoType = HL7Prompt.SubInfoType.Field;
            p.infoLocation = Utilities.mwtype.SQLEPMWServer;
            p.field = HL7Prompt.Field.FirstName;
            p.name = "First Name";
            p.description = "First name of patient";
            // First name, last name and date of birth attach the service with the one-argument
            // overload; every prompt from Address 1 on passes true as a second argument.
            p.addHl7Service(hl7Service);
            promptColl.addPrompt(p);
            p = new HL7Prompt();
            p.infoType = HL7Prompt.InfoType.Demographic;
            p.subInfoType = HL7Prompt.SubInfoType.Field;
            p.infoLocation = Utilities.mwtype.SQLEPMWServer;
            p.field = HL7Prompt.Field.LastName;
            p.name = "Last Name";
            p.description = "Last name of patient";
            p.addHl7Service(hl7Service);
            promptColl.addPrompt(p);
            p = new HL7Prompt();
            p.infoType = HL7Prompt.InfoType.Demographic;
            p.subInfoType = HL7Prompt.SubInfoType.Field;
            p.infoLocation = Utilities.mwtype.SQLEPMWServer;
            p.field = HL7Prompt.Field.DateOfBirth;
            p.addHl7Service(hl7Service);
            p.name = "Date of Birth";
            p.description = "Patient's date of birth";
            promptColl.addPrompt(p);
            p = new HL7Prompt();
            p.infoType = HL7Prompt.InfoType.Demographic;
            p.subInfoType = HL7Prompt.SubInfoType.Field;
            p.infoLocation = Utilities.mwtype.SQLEPMWServer;
            p.field = HL7Prompt.Field.Address1;
            p.name = "Address 1";
            p.description = "Address 1 of patient";
            p.addHl7Service(hl7Service, true);
            promptColl.addPrompt(p);
            p = new HL7Prompt();
            p.infoType = HL7Prompt.InfoType.Demographic;
            p.subInfoType = HL7Prompt.SubInfoType.Field;
            p.infoLocation = Utilities.mwtype.SQLEPMWServer;
            p.field = HL7Prompt.Field.City;
            p.name = "City";
            p.description = "Patient's city";
            p.addHl7Service(hl7Service, true);
            promptColl.addPrompt(p);
            p = new HL7Prompt();
            p.infoType = HL7Prompt.InfoType.Demographic;
            p.subInfoType = HL7Prompt.SubInfoType.Field;
            p.infoLocation = Utilities.mwtype.SQLEPMWServer;
            p.field = HL7Prompt.Field.State;
            p.name = "State";
            p.description = "Patient's state";
            p.addHl7Service(hl7Service, true);
            promptColl.addPrompt(p);
            p = new HL7Prompt();
            p.infoType = HL7Prompt.InfoType.Demographic;
            p.subInfoType = HL7Prompt.SubInfoType.Field;
            p.infoLocation = Utilities.mwtype.SQLEPMWServer;
            p.field = HL7Prompt.Field.Zip;
            p.name = "Zip Code";
            p.description = "Patient's zip code";
            p.addHl7Service(hl7Service, true);
            promptColl.addPrompt(p);
            p = new HL7Prompt();
            p.infoType = HL7Prompt.InfoType.Demographic;
            p.subInfoType = HL7Prompt.SubInfoType.Field;
            p.infoLocation = Utilities.mwtype.SQLEPMWServer;
            p.field = HL7Prompt.Field.Sex;
            p.name = "Gender";
            p.description = "Patient's gender";
            p.addHl7Service(hl7Service, true);
            promptColl.addPrompt(p);
            p = new HL7Prompt();
            // Race and ethnicity switch to MedicalRecord info at the MEDCOMP_CDB location, unlike
            // the Demographic prompts above them.
            p.infoType = HL7Prompt.InfoType.MedicalRecord;
            p.subInfoType = HL7Prompt.SubInfoType.Field;
            p.infoLocation = Utilities.mwtype.MEDCOMP_CDB;
            p.field = HL7Prompt.Field.Race;
            p.name = "Race";
            p.description = "Patient's race";
            p.addHl7Service(hl7Service, true);
            promptColl.addPrompt(p);
            p = new HL7Prompt();
            p.infoType = HL7Prompt.InfoType.MedicalRecord;
            p.subInfoType = HL7Prompt.SubInfoType.Field;
            p.infoLocation = Utilities.mwtype.MEDCOMP_CDB;
            p.field = HL7Prompt.Field.Ethnicity;
            p.name = "Ethnicity";
            p.description = "Patient's ethnicity";
            p.addHl7Service(hl7Service, true);
            promptColl.addPrompt(p);
        }
        #endregion

        #region timePeriod_reportingPeriod_only
        /// <summary>
        /// This is the cached template for the reporting period alone, with the reporting period's
        /// dates as pivot (Date) and direction Backward. It is built once under its lock, and
        /// callers clone it before evaluating.
        /// </summary>
        static bool timePeriod_reportingPeriod_only_isInit = false;
        static Object timePeriod_reportingPeriod_only_lockObj = new Object();
        /// <summary>
        /// Stays null until the first call to the getter below builds it.
        /// </summary>
        static TimePeriod_2 timePeriod_reportingPeriod_only = null;
        public static TimePeriod_2 get_timePeriod_reportingPeriod_only()
        {
            if (!timePeriod_reportingPeriod_only_isInit)
            {
                lock (timePeriod_reportingPeriod_only_lockObj)
                {
                    if (!timePeriod_reportingPeriod_only_isInit)
                    {
                        // Built from only a pivot range, a direction and a type, with no count or
                        // time unit. The combined templates further down reuse this same shape as
                        // their second child.
                        timePeriod_reportingPeriod_only = new TimePeriod_2(
                            PrineVex.EnumTypes.PivotRange.Date,
                            PrineVex.EnumTypes.PivotDirection.Backward,
                            PrineVex.EnumTypes.Type.Time);
                        // A fresh counter is handed by ref to initSub, which may advance it; the
                        // value is not kept once the build finishes.
                        long loadOrder = 0;
                        timePeriod_reportingPeriod_only.initSub(ref loadOrder);
                        timePeriod_reportingPeriod_only_isInit = true;
                    }
                }
            }
            return timePeriod_reportingPeriod_only;
        }
        #endregion
        #region timePeriod_reportingPeriod_and6MonthsBefore
        /// <summary>
        /// Cache for a template that combines, under AND, a backward window of up to 6 months with
        /// the plain reporting-period shape. It is built under its own lock on first call, like the
        /// other templates.
        /// </summary>
        static bool timePeriod_reportingPeriod_and6MonthsBefore_isInit = false;
        static Object timePeriod_reportingPeriod_and6MonthsBefore_lockObj = new Object();
        static TimePeriod_2 timePeriod_reportingPeriod_and6MonthsBefore = null;
        public static TimePeriod_2 get_timePeriod_reportingPeriod_and6MonthsBefore()
        {
            if (!timePeriod_reportingPeriod_and6MonthsBefore_isInit)
            {
                lock (timePeriod_reportingPeriod_and6MonthsBefore_lockObj)
                {
                    if (!timePeriod_reportingPeriod_and6MonthsBefore_isInit)
                    {
                        // The root is an AND over two children with LogicalOperator None. The
                        // first child sets LessThanOrEqualTo, count 6, unit Months, direction
                        // Backward and TargetPivot Start; the second child has the same shape as
                        // get_timePeriod_reportingPeriod_only.
                        timePeriod_reportingPeriod_and6MonthsBefore = new TimePeriod_2(
                            PrineVex.EnumTypes.LogicalOperator.AND, 
                            new LogicCollection(
                                new TimePeriod_2(
                                    PrineVex.EnumTypes.LogicalOperator.None,
                                    PrineVex.EnumTypes.PivotRange.Date,
                                    PrineVex.EnumTypes.EqualityOperator.LessThanOrEqualTo,
                                    6, 
                                    PrineVex.EnumTypes.TimeType.Months,
                                    PrineVex.EnumTypes.PivotDirection.Backward,
                                    PrineVex.EnumTypes.TargetPivot.Start,
                                    PrineVex.EnumTypes.Type.Time),
                                new TimePeriod_2(
                                    PrineVex.EnumTypes.LogicalOperator.None,
                                    PrineVex.EnumTypes.PivotRange.Date,
                                    PrineVex.EnumTypes.PivotDirection.Backward,
                                    PrineVex.EnumTypes.Type.Time)));
                        // initSub runs on the root only after both children are in place, with a
                        // fresh counter passed by ref.
                        long loadOrder = 0;
                        timePeriod_reportingPeriod_and6MonthsBefore.initSub(ref loadOrder);
                        timePeriod_reportingPeriod_and6MonthsBefore_isInit = true;
                    }
                }
            }
            return timePeriod_reportingPeriod_and6MonthsBefore;
        }
        #endregion
        #region timePeriod_reportingPeriod_and1YearBefore
        static bool timePeriod_reportingPeriod_and1YearBefore_isInit = false;
        static Object timePeriod_reportingPeriod_and1YearBefore_lockObj = new Object();
        static TimePeriod_2 timePeriod_reportingPeriod_and1YearBefore = null;
        /// <summary>
        /// Returns the shared template that addPrompts_singleDate clones to decide whether the
        /// tobacco prompts are added.
        /// </summary>
        public static TimePeriod_2 get_timePeriod_reportingPeriod_and1YearBefore()
        {
            if (!timePeriod_reportingPeriod_and1YearBefore_isInit)
            {
                lock (timePeriod_reportingPeriod_and1YearBefore_lockObj)
                {
                    if (!timePeriod_reportingPeriod_and1YearBefore_isInit)
                    {
                        // Identical to the 6-month template except for the first child's count,
                        // which is 12 instead of 6; the AND root, LessThanOrEqualTo operator,
                        // Months unit and Start pivot are unchanged.
                        timePeriod_reportingPeriod_and1YearBefore = new TimePeriod_2(
                            PrineVex.EnumTypes.LogicalOperator.AND,
                            new LogicCollection(
                                new TimePeriod_2(
                                    PrineVex.EnumTypes.LogicalOperator.None,
                                    PrineVex.EnumTypes.PivotRange.Date,
                                    PrineVex.EnumTypes.EqualityOperator.LessThanOrEqualTo,
                                    12,
                                    PrineVex.EnumTypes.TimeType.Months,
                                    PrineVex.EnumTypes.PivotDirection.Backward,
                                    PrineVex.EnumTypes.TargetPivot.Start,
                                    PrineVex.EnumTypes.Type.Time),
                                new TimePeriod_2(
                                    PrineVex.EnumTypes.LogicalOperator.None,
                                    PrineVex.EnumTypes.PivotRange.Date,
                                    PrineVex.EnumTypes.PivotDirection.Backward,
                                    PrineVex.EnumTypes.Type.Time)));
                        // As with the other templates, initSub runs once per build on the finished
                        // tree, starting from 0.
                        long loadOrder = 0;
                        timePeriod_reportingPeriod_and1YearBefore.initSub(ref loadOrder);
                        timePeriod_reportingPeriod_and1YearBefore_isInit = true;
                    }
                }
            }
            return timePeriod_reportingPeriod_and1YearBefore;
        }
        #endregion
        #region addPrompts_singleDate
        /// <summary>
        /// Adds measure prompts for one visit date. The method returns early unless the patient has
        /// a MedComp on that day. Otherwise the three eye-exam prompts are always added. The
        /// retinopathy, optic nerve, blood pressure and referral prompts follow when the date
        /// passes the reporting-period template, and the tobacco prompts when it passes the
        /// reporting-period-and-one-year template. appDataCont is not read.
        /// </summary>
        public override void addPrompts_singleDate(HL7PromptCollection promptColl, HL7Service hl7Service, AppDataContainer_ValvaRel appDataCont, HL7DataParameters dataParameters, DateTime date)
        {
            // With no patient info or an empty MedComp list there is nothing to prompt for, so
            // nothing is added.
            if (promptColl.patWInfo == null ||
                !NORMETOObjectListContainer_Base<MedComp>.NotNullOrEmpty(promptColl.patWInfo.medCompListCont))
                return;
            // Narrows the MedComps through the CompareCustom1 comparer. If that leaves none, the
            // method returns even when the full list had entries.
            NORMETOObjectListContainer_Sub<MedComp> medComps_all =
                promptColl.patWInfo.medCompListCont.getSubForComparer(MedComp.CompareCustom1());
            if (!NORMETOObjectListContainer_Base<MedComp>.NotNullOrEmpty(medComps_all))
                return;
            // A MedComp that carries only the start date serves as the search key. CompareDateDay
            // matches it against medComps_all, and if there is no match on that day the method
            // returns before any prompt is built.
            MedComp medComp_for_date = new MedComp();
            medComp_for_date.startDateTime = date;
            if (NORMETOObjectListContainer_Base<MedComp>.search_getFirstMatching(
                medComp_for_date, medComps_all, NORMETOObject.CompareDateDay(), false) == null)
                return;

            // One loadOrder counter is shared, by ref, by both template clones and both evaluate
            // calls, so each call starts from whatever value the previous call left in it.
            long loadOrder = 0;
            // Clones are taken so that evaluate runs on private copies; the cached templates
            // returned by the getters stay shared and are never evaluated directly here.
            TimePeriod_2 timePeriod_reportingPeriod_only =
                (TimePeriod_2)get_timePeriod_reportingPeriod_only().TemplateClone(null, ref loadOrder);
            TimePeriod_2 timePeriod_reportingPeriod_and1YearBefore =
                (TimePeriod_2)get_timePeriod_reportingPeriod_and1YearBefore().TemplateClone(null, ref loadOrder);

            // The period comes from the dataParameters years when at least one is given; otherwise
            // the service's system supplies a default.
            ReportingPeriod reportingPeriod = null;
            if (dataParameters != null && 
                (dataParameters.reportingPeriodStartYear.HasValue || 
                dataParameters.reportingPeriodEndYear.HasValue))
            {
                // Worked cases: start A and end B with A <= B gives January 1 of A through
                // December 31 of B. Start A set but later than B, or B missing, gives year A only.
                // Only B set gives year B only.
                int? copy_year_start = dataParameters.reportingPeriodStartYear;
                int? copy_year_end = dataParameters.reportingPeriodEndYear;
                // The HasValue checks guarantee both years are present, so the int-to-int?
                // comparison here is a plain numeric comparison.
                if (copy_year_start.HasValue && copy_year_end.HasValue && copy_year_start.Value <= copy_year_end)
                    reportingPeriod = new ReportingPeriod(
                        new DateTime(copy_year_start.Value, 1, 1), new DateTime(copy_year_end.Value, 12, 31, 23, 59, 59, 999));
                else if (copy_year_start.HasValue)
                    reportingPeriod = new ReportingPeriod(
                        new DateTime(copy_year_start.Value, 1, 1), new DateTime(copy_year_start.Value, 12, 31, 23, 59, 59, 999));
                else
                    reportingPeriod = new ReportingPeriod(new DateTime(copy_year_end.Value, 1, 1), new DateTime(copy_year_end.Value, 12, 31, 23, 59, 59, 999));
            }
            // Used when dataParameters is null or carries neither year. The period comes from the
            // service's hieSystem, not necessarily SystemProp; for a MipsSystem it is the cached
            // period for the year in which the type was initialized.
            if (reportingPeriod == null)
                reportingPeriod = hl7Service.hieSystem.ReportingPeriodPromptsProp;

            #region CMS131v5: Diabetes: Eye Exam
            // These eye-exam prompts are added before, and regardless of, the reporting-period
            // checks. p_no_retinal is a cursor reused for three prompts; p_type and p_type_AOA
            // keep handles on the second and third so that their Logic trees can name each other.
            HL7Prompt p_no_retinal = null; HL7Prompt p_type = null; HL7Prompt p_type_AOA = null;
            // This RxNorm medication prompt is the only one in the method with the Medication
            // sub-info type. It shares the three-argument addHl7Service call with the referral
            // prompt, gets no Logic tree, and after the cursor moves on it is reachable only
            // through promptColl.
            p_no_retinal = new HL7Prompt();
            p_no_retinal.date = date;
            p_no_retinal.infoType = HL7Prompt.InfoType.MedicalRecord;
            p_no_retinal.subInfoType = HL7Prompt.SubInfoType.Medication;
            p_no_retinal.infoLocation = Utilities.mwtype.MEDCOMP_CDB;
            p_no_retinal.field = HL7Prompt.Field.MedicationRxNormCode;
            p_no_retinal.timePeriod = HL7Prompt.TimePeriod.Today;
            p_no_retinal.name = "Medical Record - Drug RX - RxNorm Code";
            p_no_retinal.description = "RxNorm Code associated with medication";
            p_no_retinal.addHl7Service(hl7Service, true, true);
            promptColl.addPrompt(p_no_retinal);
            // Chained assignment: p_type and p_no_retinal point at the same new prompt, so every
            // setting made through p_no_retinal lands on p_type.
            p_type = p_no_retinal = new HL7Prompt();
            p_no_retinal.date = date;
            p_no_retinal.infoType = HL7Prompt.InfoType.MedicalRecord;
            p_no_retinal.subInfoType = HL7Prompt.SubInfoType.Field;
            p_no_retinal.infoLocation = Utilities.mwtype.MEDCOMP_CDB;
            p_no_retinal.field = HL7Prompt.Field.RetinalOrDilatedExamType;
            p_no_retinal.timePeriod = HL7Prompt.TimePeriod.Today;
            p_no_retinal.addHl7Service(hl7Service, true);
            // relatedCqmMeasures names the measures this prompt is tied to; each prompt gets its
            // own list instance.
            p_no_retinal.relatedCqmMeasures = new List<HL7Prompt.CqmMeasure>(new HL7Prompt.CqmMeasure[]
            { 
                HL7Prompt.CqmMeasure.DiabetesEyeExam_131
            });
            p_no_retinal.name = "Retinal or Dilated Exam Type";
            p_no_retinal.description =
                "Retinal or Dilated Exam Type, for " + Environment.NewLine +
                "CMS131v5: Diabates: Eye Exam";
            promptColl.addPrompt(p_no_retinal);
            // Same pattern for the AOA variant, whose handle is p_type_AOA; from here on
            // p_no_retinal is no longer used.
            p_type_AOA = p_no_retinal = new HL7Prompt();
            p_no_retinal.date = date;
            p_no_retinal.infoType = HL7Prompt.InfoType.MedicalRecord;
            p_no_retinal.subInfoType = HL7Prompt.SubInfoType.Field;
            p_no_retinal.infoLocation = Utilities.mwtype.MEDCOMP_CDB;
            p_no_retinal.field = HL7Prompt.Field.RetinalOrDilatedExamTypeAoa;
            p_no_retinal.timePeriod = HL7Prompt.TimePeriod.Today;
            p_no_retinal.addHl7Service(hl7Service, true);
            p_no_retinal.relatedCqmMeasures = new List<HL7Prompt.CqmMeasure>(new HL7Prompt.CqmMeasure[]
            { 
                HL7Prompt.CqmMeasure.DiabetesEyeExam_131
            });
            p_no_retinal.name = "Retinal or Dilated Exam Type (AOA)";
            p_no_retinal.description =
                "Retinal or Dilated Exam Type (AOA), for " + Environment.NewLine +
                "CMS131v5: Diabates: Eye Exam";
            promptColl.addPrompt(p_no_retinal);
            // p_type #1
            CodeRangeCollection retinalOrDilatedExamType = CQM.ValueSet.getCqmValueSetCodeRangeColl("2.16.840.1.113883.3.464.1003.103.12.1001");
            // A single diagnosis-code match against the value-set code ranges fetched just before
            // it, built with promptColl. The same object is added to both the p_type and the
            // p_type_AOA trees, so changing it changes both.
            Logic l_and_2 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND,
                Logic.TargetDataType.Diagnosis, Logic.Target.Code, Logic.ConditionType.Matches, retinalOrDilatedExamType, promptColl);
            // Scratch variables reused for every tree in this method. Reassigning one after its
            // node is attached does not alter that tree, which keeps the node object itself.
            Logic l = null;
            Logic l2 = null;
            Logic l_and = null;
            Logic l_and_3 = null;
            Logic l3 = null;
            // p_type's tree: an AND root that holds a HasValue check on p_type_AOA and the shared
            // diagnosis match.
            l = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
            p_type.logic = l;
            // subColl is created before any child is added, because each Add reaches through
            // l.subColl.list.
            l.subColl = new PrineVex.LogicCollection();
            l2 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND,
                Logic.Target.Value, Logic.ConditionType.HasValue, p_type_AOA);
            // ValneVo.Add receives the list by ref, so it can supply or replace the list stored on
            // the collection rather than only append to it.
            ValneVo.Add(ref l.subColl.list, l2);
            ValneVo.Add(ref l.subColl.list, l_and_2);
            // p_type_AOA #2
            l = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
            // p_type_AOA mirrors p_type: its tree checks p_type for a value plus the same
            // diagnosis match, so the two prompts refer to each other.
            p_type_AOA.logic = l;
            l.subColl = new PrineVex.LogicCollection();
            l2 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND,
                Logic.Target.Value, Logic.ConditionType.HasValue, p_type);
            ValneVo.Add(ref l.subColl.list, l2);
            ValneVo.Add(ref l.subColl.list, l_and_2);
            #endregion
            // The prompts in this block need the date to pass the reporting-period-only clone
            // against reportingPeriod. A date that fails gets only the eye-exam prompts above and,
            // independently, the tobacco block.
            if (timePeriod_reportingPeriod_only.evaluate(date, reportingPeriod, ref loadOrder))
            {
                // p first holds the dilated-exam prompt and is later reused for the referral
                // prompt. Its tree is attached and the other trees capture this object before the
                // reuse, so none of them is affected.
                HL7Prompt p = null;
                p = new HL7Prompt();
                p.date = date;
                p.infoType = HL7Prompt.InfoType.MedicalRecord;
                p.subInfoType = HL7Prompt.SubInfoType.Field;
                p.infoLocation = Utilities.mwtype.MEDCOMP_CDB;
                p.field = HL7Prompt.Field.DilatedMacularFundusExam;
                p.timePeriod = HL7Prompt.TimePeriod.Today;
                p.addHl7Service(hl7Service, true);
                // Measures 167 and 142 are both listed for the exam, severity, macular and
                // macular-type prompts; the two communication prompts list only 142.
                p.relatedCqmMeasures = new List<HL7Prompt.CqmMeasure>(new HL7Prompt.CqmMeasure[]
                { 
                    HL7Prompt.CqmMeasure.DiabeticRetinopathy_DocumentationOf_167,
                    HL7Prompt.CqmMeasure.DiabeticRetinopathy_Communication_142
                });
                p.name = "Dilated Macular/Fundus Exam";
                p.description =
                    "Dilated Macular/Fundus Exam, for " + Environment.NewLine +
                    "CMS167v5: Diabetic Retinopathy: Documentation of Presence or Absence of Macular Edema and Level of Severity of Retinopathy" + Environment.NewLine +
                    "CMS142v5: Diabetic Retinopathy: Communication with the Physician Managing Ongoing Diabetes Care";
                promptColl.addPrompt(p);
                HL7Prompt p_sev = null;
                p_sev = new HL7Prompt();
                p_sev.date = date;
                p_sev.infoType = HL7Prompt.InfoType.MedicalRecord;
                p_sev.subInfoType = HL7Prompt.SubInfoType.Field;
                p_sev.infoLocation = Utilities.mwtype.MEDCOMP_CDB;
                p_sev.field = HL7Prompt.Field.RetinopathySeverityLevelType;
                p_sev.timePeriod = HL7Prompt.TimePeriod.Today;
                p_sev.addHl7Service(hl7Service, true);
                p_sev.relatedCqmMeasures = new List<HL7Prompt.CqmMeasure>(new HL7Prompt.CqmMeasure[]
                { 
                    HL7Prompt.CqmMeasure.DiabeticRetinopathy_DocumentationOf_167,
                    HL7Prompt.CqmMeasure.DiabeticRetinopathy_Communication_142
                });
                p_sev.name = "Retinopathy Severity Level";
                p_sev.description =
                    "Retinopathy Severity Level, for " + Environment.NewLine +
                    "CMS167v5: Diabetic Retinopathy: Documentation of Presence or Absence of Macular Edema and Level of Severity of Retinopathy" + Environment.NewLine +
                    "CMS142v5: Diabetic Retinopathy: Communication with the Physician Managing Ongoing Diabetes Care";
                promptColl.addPrompt(p_sev);
                HL7Prompt p_macular = null;
                p_macular = new HL7Prompt();
                p_macular.date = date;
                p_macular.infoType = HL7Prompt.InfoType.MedicalRecord;
                p_macular.subInfoType = HL7Prompt.SubInfoType.Field;
                p_macular.infoLocation = Utilities.mwtype.MEDCOMP_CDB;
                p_macular.field = HL7Prompt.Field.MacularExamFindingsPresent;
                p_macular.timePeriod = HL7Prompt.TimePeriod.Today;
                p_macular.addHl7Service(hl7Service, true);
                p_macular.relatedCqmMeasures = new List<HL7Prompt.CqmMeasure>(new HL7Prompt.CqmMeasure[]
                { 
                    HL7Prompt.CqmMeasure.DiabeticRetinopathy_DocumentationOf_167,
                    HL7Prompt.CqmMeasure.DiabeticRetinopathy_Communication_142
                });
                p_macular.name = "Macular Exam Findings Present";
                p_macular.description =
                    "Macular Exam Findings Present, for " + Environment.NewLine +
                    "CMS167v5: Diabetic Retinopathy: Documentation of Presence or Absence of Macular Edema and Level of Severity of Retinopathy" + Environment.NewLine +
                    "CMS142v5: Diabetic Retinopathy: Communication with the Physician Managing Ongoing Diabetes Care";
                promptColl.addPrompt(p_macular);
                HL7Prompt p_macDeg = null;
                p_macDeg = new HL7Prompt();
                p_macDeg.date = date;
                p_macDeg.infoType = HL7Prompt.InfoType.MedicalRecord;
                p_macDeg.subInfoType = HL7Prompt.SubInfoType.Field;
                p_macDeg.infoLocation = Utilities.mwtype.MEDCOMP_CDB;
                p_macDeg.field = HL7Prompt.Field.MacularEdemaFindingsPresentType;
                p_macDeg.timePeriod = HL7Prompt.TimePeriod.Today;
                p_macDeg.addHl7Service(hl7Service, true);
                p_macDeg.relatedCqmMeasures = new List<HL7Prompt.CqmMeasure>(new HL7Prompt.CqmMeasure[]
                { 
                    HL7Prompt.CqmMeasure.DiabeticRetinopathy_DocumentationOf_167,
                    HL7Prompt.CqmMeasure.DiabeticRetinopathy_Communication_142
                });
                p_macDeg.name = "Macular Exam Findings Type";
                p_macDeg.description =
                    "Macular Exam Findings Type, for " + Environment.NewLine +
                    "CMS167v5: Diabetic Retinopathy: Documentation of Presence or Absence of Macular Edema and Level of Severity of Retinopathy" + Environment.NewLine +
                    "CMS142v5: Diabetic Retinopathy: Communication with the Physician Managing Ongoing Diabetes Care";
                promptColl.addPrompt(p_macDeg);
                HL7Prompt p_mac_diagPresent = null;
                p_mac_diagPresent = new HL7Prompt();
                p_mac_diagPresent.date = date;
                p_mac_diagPresent.infoType = HL7Prompt.InfoType.MedicalRecord;
                p_mac_diagPresent.subInfoType = HL7Prompt.SubInfoType.Field;
                p_mac_diagPresent.infoLocation = Utilities.mwtype.MEDCOMP_CDB;
                p_mac_diagPresent.field = HL7Prompt.Field.CommunicatedToDiabetesCareProviderExamFindings;
                p_mac_diagPresent.timePeriod = HL7Prompt.TimePeriod.Today;
                p_mac_diagPresent.addHl7Service(hl7Service, true);
                p_mac_diagPresent.relatedCqmMeasures = new List<HL7Prompt.CqmMeasure>(new HL7Prompt.CqmMeasure[]
                { 
                    HL7Prompt.CqmMeasure.DiabeticRetinopathy_Communication_142
                });
                p_mac_diagPresent.name = "Communicated to Diabetes Care Provider: Exam Findings";
                p_mac_diagPresent.description =
                    "Communicated to Diabetes Care Provider: Exam Findings, for " + Environment.NewLine +
                    "CMS142v5: Diabetic Retinopathy: Communication with the Physician Managing Ongoing Diabetes Care";
                // Marked optional, as is p_mac_diagLevel; no other prompt in this block sets the
                // flag.
                p_mac_diagPresent.optional = true;
                promptColl.addPrompt(p_mac_diagPresent);
                HL7Prompt p_mac_diagLevel = null;
                p_mac_diagLevel = new HL7Prompt();
                p_mac_diagLevel.date = date;
                p_mac_diagLevel.infoType = HL7Prompt.InfoType.MedicalRecord;
                p_mac_diagLevel.subInfoType = HL7Prompt.SubInfoType.Field;
                p_mac_diagLevel.infoLocation = Utilities.mwtype.MEDCOMP_CDB;
                p_mac_diagLevel.field = HL7Prompt.Field.CommunicatedToDiabetesCareProviderSeverityOfRetinopathy;
                p_mac_diagLevel.timePeriod = HL7Prompt.TimePeriod.Today;
                p_mac_diagLevel.addHl7Service(hl7Service, true);
                p_mac_diagLevel.relatedCqmMeasures = new List<HL7Prompt.CqmMeasure>(new HL7Prompt.CqmMeasure[]
                { 
                    HL7Prompt.CqmMeasure.DiabeticRetinopathy_Communication_142
                });
                p_mac_diagLevel.name = "Communicated to Diabetes Care Provider: Severity of Retinopathy";
                p_mac_diagLevel.description =
                    "Communicated to Diabetes Care Provider: Severity of Retinopathy, for " + Environment.NewLine +
                    "CMS142v5: Diabetic Retinopathy: Communication with the Physician Managing Ongoing Diabetes Care";
                p_mac_diagLevel.optional = true;
                promptColl.addPrompt(p_mac_diagLevel);
                // p #1
                CodeRangeCollection retinopathyDiagnosis = CQM.ValueSet.getCqmValueSetCodeRangeColl("2.16.840.1.113883.3.526.3.327");
                // Shared diagnosis match against the retinopathy value set. Every one of the six
                // trees below ends with this same object.
                Logic l_and_1 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND,
                    Logic.TargetDataType.Diagnosis, Logic.Target.Code, Logic.ConditionType.Matches, retinopathyDiagnosis, promptColl);

                // Tree for p: an AND root over an AND group and l_and_1. The group holds an OR
                // node, made of HasValue on p_macular and AND_NOT Contains "No" on p_macular,
                // followed by an OR-tagged HasValue on p_macDeg.
                l = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                p.logic = l;
                l.subColl = new PrineVex.LogicCollection();
                
                // l2 joins l before its own subColl exists. That works because l holds the l2
                // object, and the collection is attached to it right after.
                l2 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                ValneVo.Add(ref l.subColl.list, l2);
                l2.subColl = new PrineVex.LogicCollection();

                l_and = new Logic(PrineVex.EnumTypes.LogicalOperator.OR);
                ValneVo.Add(ref l2.subColl.list, l_and);
                l_and.subColl = new PrineVex.LogicCollection();
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_macular);
                ValneVo.Add(ref l_and.subColl.list, l_and_3);
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND_NOT, 
                    Logic.Target.Value, Logic.ConditionType.Contains, "No", p_macular);
                ValneVo.Add(ref l_and.subColl.list, l_and_3);
                l_and = new Logic(PrineVex.EnumTypes.LogicalOperator.OR,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_macDeg);
                ValneVo.Add(ref l2.subColl.list, l_and);
                ValneVo.Add(ref l.subColl.list, l_and_1);
                // p_sev #2
                l = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                // p_sev's group has a branch the others lack. An OR node holds two AND pairs: one
                // requires p to have a value that does not contain "No", and the other requires
                // the same of p_macular. The OR-tagged HasValue on p_macDeg comes after it.
                p_sev.logic = l;
                l.subColl = new PrineVex.LogicCollection();
                l2 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                ValneVo.Add(ref l.subColl.list, l2);
                l2.subColl = new PrineVex.LogicCollection();
                l_and = new Logic(PrineVex.EnumTypes.LogicalOperator.OR);
                ValneVo.Add(ref l2.subColl.list, l_and);
                l_and.subColl = new PrineVex.LogicCollection();
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                ValneVo.Add(ref l_and.subColl.list, l_and_3);
                l_and_3.subColl = new PrineVex.LogicCollection();
                l3 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p);
                ValneVo.Add(ref l_and_3.subColl.list, l3);
                l3 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND_NOT,
                    Logic.Target.Value, Logic.ConditionType.Contains, "No", p);
                ValneVo.Add(ref l_and_3.subColl.list, l3);
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                ValneVo.Add(ref l_and.subColl.list, l_and_3);
                l_and_3.subColl = new PrineVex.LogicCollection();
                l3 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_macular);
                ValneVo.Add(ref l_and_3.subColl.list, l3);
                l3 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND_NOT,
                    Logic.Target.Value, Logic.ConditionType.Contains, "No", p_macular);
                ValneVo.Add(ref l_and_3.subColl.list, l3);
                l_and = new Logic(PrineVex.EnumTypes.LogicalOperator.OR,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_macDeg);
                ValneVo.Add(ref l2.subColl.list, l_and);
                ValneVo.Add(ref l.subColl.list, l_and_1);
                // p_macular #3
                l = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                // p_macular's tree tests p rather than p_macular inside its OR node, so the prompt
                // never refers to itself.
                p_macular.logic = l;
                l.subColl = new PrineVex.LogicCollection();
                l2 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                ValneVo.Add(ref l.subColl.list, l2);
                l2.subColl = new PrineVex.LogicCollection();
                l_and = new Logic(PrineVex.EnumTypes.LogicalOperator.OR);
                ValneVo.Add(ref l2.subColl.list, l_and);
                l_and.subColl = new PrineVex.LogicCollection();
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p);
                ValneVo.Add(ref l_and.subColl.list, l_and_3);
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND_NOT,
                    Logic.Target.Value, Logic.ConditionType.Contains, "No", p);
                ValneVo.Add(ref l_and.subColl.list, l_and_3);
                l_and = new Logic(PrineVex.EnumTypes.LogicalOperator.OR,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_macDeg);
                ValneVo.Add(ref l2.subColl.list, l_and);
                ValneVo.Add(ref l.subColl.list, l_and_1);
                // p_macDeg #4
                l = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                // p_macDeg has no OR node. Its root holds two AND groups, each pairing HasValue
                // with AND_NOT Contains "No", first for p and then for p_macular, plus l_and_1.
                p_macDeg.logic = l;
                l.subColl = new PrineVex.LogicCollection();
                l2 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                ValneVo.Add(ref l.subColl.list, l2);
                l2.subColl = new PrineVex.LogicCollection();
                l_and = new Logic(PrineVex.EnumTypes.LogicalOperator.AND,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p);
                ValneVo.Add(ref l2.subColl.list, l_and);
                l_and = new Logic(PrineVex.EnumTypes.LogicalOperator.AND_NOT,
                    Logic.Target.Value, Logic.ConditionType.Contains, "No", p);
                ValneVo.Add(ref l2.subColl.list, l_and);
                l2 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                ValneVo.Add(ref l.subColl.list, l2);
                l2.subColl = new PrineVex.LogicCollection();
                l_and = new Logic(PrineVex.EnumTypes.LogicalOperator.AND,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_macular);
                ValneVo.Add(ref l2.subColl.list, l_and);
                l_and = new Logic(PrineVex.EnumTypes.LogicalOperator.AND_NOT,
                    Logic.Target.Value, Logic.ConditionType.Contains, "No", p_macular);
                ValneVo.Add(ref l2.subColl.list, l_and);
                ValneVo.Add(ref l.subColl.list, l_and_1);
                // p_mac_diagPresent #5
                l = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                // Built exactly like p's tree: the OR of p_macular value checks, the OR-tagged
                // p_macDeg check, then l_and_1.
                p_mac_diagPresent.logic = l;
                l.subColl = new PrineVex.LogicCollection();
                l2 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                ValneVo.Add(ref l.subColl.list, l2);
                l2.subColl = new PrineVex.LogicCollection();
                l_and = new Logic(PrineVex.EnumTypes.LogicalOperator.OR);
                ValneVo.Add(ref l2.subColl.list, l_and);
                l_and.subColl = new PrineVex.LogicCollection();
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_macular);
                ValneVo.Add(ref l_and.subColl.list, l_and_3);
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND_NOT,
                    Logic.Target.Value, Logic.ConditionType.Contains, "No", p_macular);
                ValneVo.Add(ref l_and.subColl.list, l_and_3);
                l_and = new Logic(PrineVex.EnumTypes.LogicalOperator.OR,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_macDeg);
                ValneVo.Add(ref l2.subColl.list, l_and);
                ValneVo.Add(ref l.subColl.list, l_and_1);
                // p_mac_diagLevel #6
                l = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                // The simplest tree in this block: a value on p_sev together with the shared
                // retinopathy diagnosis match.
                p_mac_diagLevel.logic = l;
                l.subColl = new PrineVex.LogicCollection();
                l2 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_sev);
                ValneVo.Add(ref l.subColl.list, l2);
                ValneVo.Add(ref l.subColl.list, l_and_1);

                #region MIPS: OpticNerveEval
                // Seven handles are declared, but p_dilated_optic is only the cursor. Each of the
                // six prompts is also kept in its own handle, and those handles are what the trees
                // use.
                HL7Prompt p_dilated_optic = null; HL7Prompt p_CuptoDiskRatioHighRight = null; HL7Prompt p_CuptoDiskRatioHighLeft = null;
                HL7Prompt p_opticNerveStructuralRight = null; HL7Prompt p_opticNerveStructuralLeft = null;
                HL7Prompt p_opticNerveStructuralResultRight = null; HL7Prompt p_opticNerveStructuralResultLeft = null;
                // Left eye comes first, then right, for both the cup ratio and the structural
                // exams. Each chained assignment fixes which handle names which field.
                p_CuptoDiskRatioHighLeft = p_dilated_optic = new HL7Prompt();
                p_dilated_optic.date = date;
                p_dilated_optic.infoType = HL7Prompt.InfoType.MedicalRecord;
                p_dilated_optic.subInfoType = HL7Prompt.SubInfoType.Field;
                p_dilated_optic.infoLocation = Utilities.mwtype.MEDCOMP_CDB;
                p_dilated_optic.field = HL7Prompt.Field.CupToDiskRatioHighLeftEye;
                p_dilated_optic.timePeriod = HL7Prompt.TimePeriod.Today;
                p_dilated_optic.addHl7Service(hl7Service, true);
                p_dilated_optic.relatedCqmMeasures = new List<HL7Prompt.CqmMeasure>(new HL7Prompt.CqmMeasure[]
                { 
                    HL7Prompt.CqmMeasure.PrimaryOpenAngleGlaucoma_OpticNerveEval_143
                });
                p_dilated_optic.name = "Cup to Disc Ratio (result) - Left Eye";
                p_dilated_optic.description =
                    "Cup to Disc Ratio (result) - Left Eye, for " + Environment.NewLine +
                    "CMS143v5: Primary Open-Angle Glaucoma (POAG): Optic Nerve Evaluation";
                promptColl.addPrompt(p_dilated_optic);
                p_CuptoDiskRatioHighRight = p_dilated_optic = new HL7Prompt();
                p_dilated_optic.date = date;
                p_dilated_optic.infoType = HL7Prompt.InfoType.MedicalRecord;
                p_dilated_optic.subInfoType = HL7Prompt.SubInfoType.Field;
                p_dilated_optic.infoLocation = Utilities.mwtype.MEDCOMP_CDB;
                p_dilated_optic.field = HL7Prompt.Field.CupToDiskRatioHighRightEye;
                p_dilated_optic.timePeriod = HL7Prompt.TimePeriod.Today;
                p_dilated_optic.addHl7Service(hl7Service, true);
                p_dilated_optic.relatedCqmMeasures = new List<HL7Prompt.CqmMeasure>(new HL7Prompt.CqmMeasure[]
                { 
                    HL7Prompt.CqmMeasure.PrimaryOpenAngleGlaucoma_OpticNerveEval_143
                });
                p_dilated_optic.name = "Cup to Disc Ratio (result) - Right Eye";
                p_dilated_optic.description =
                    "Cup to Disc Ratio (result) - Right Eye, for " + Environment.NewLine +
                    "CMS143v5: Primary Open-Angle Glaucoma (POAG): Optic Nerve Evaluation";
                promptColl.addPrompt(p_dilated_optic);
                p_opticNerveStructuralLeft = p_dilated_optic = new HL7Prompt();
                p_dilated_optic.date = date;
                p_dilated_optic.infoType = HL7Prompt.InfoType.MedicalRecord;
                p_dilated_optic.subInfoType = HL7Prompt.SubInfoType.Field;
                p_dilated_optic.infoLocation = Utilities.mwtype.MEDCOMP_CDB;
                p_dilated_optic.field = HL7Prompt.Field.OpticDiscExamForStructuralAbnormalitiesLeftEye;
                p_dilated_optic.timePeriod = HL7Prompt.TimePeriod.Today;
                p_dilated_optic.addHl7Service(hl7Service, true);
                p_dilated_optic.relatedCqmMeasures = new List<HL7Prompt.CqmMeasure>(new HL7Prompt.CqmMeasure[]
                { 
                    HL7Prompt.CqmMeasure.PrimaryOpenAngleGlaucoma_OpticNerveEval_143
                });
                p_dilated_optic.name = "Optic Disc Exam for Structural Abnormalities - Left Eye";
                p_dilated_optic.description =
                    "Optic Disc Exam for Structural Abnormalities - Left Eye, for " + Environment.NewLine +
                    "CMS143v5: Primary Open-Angle Glaucoma (POAG): Optic Nerve Evaluation";
                promptColl.addPrompt(p_dilated_optic);
                p_opticNerveStructuralResultLeft = p_dilated_optic = new HL7Prompt();
                p_dilated_optic.date = date;
                p_dilated_optic.infoType = HL7Prompt.InfoType.MedicalRecord;
                p_dilated_optic.subInfoType = HL7Prompt.SubInfoType.Field;
                p_dilated_optic.infoLocation = Utilities.mwtype.MEDCOMP_CDB;
                p_dilated_optic.field = HL7Prompt.Field.OpticDiscExamForStructuralAbnormalitiesResultLeftEye;
                p_dilated_optic.timePeriod = HL7Prompt.TimePeriod.Today;
                p_dilated_optic.addHl7Service(hl7Service, true);
                p_dilated_optic.relatedCqmMeasures = new List<HL7Prompt.CqmMeasure>(new HL7Prompt.CqmMeasure[]
                { 
                    HL7Prompt.CqmMeasure.PrimaryOpenAngleGlaucoma_OpticNerveEval_143
                });
                p_dilated_optic.name = "Optic Disc Exam for Structural Abnormalities Result - Left Eye";
                p_dilated_optic.description =
                    "Optic Disc Exam for Structural Abnormalities Result - Left Eye, for " + Environment.NewLine +
                    "CMS143v5: Primary Open-Angle Glaucoma (POAG): Optic Nerve Evaluation";
                promptColl.addPrompt(p_dilated_optic);
                p_opticNerveStructuralRight = p_dilated_optic = new HL7Prompt();
                p_dilated_optic.date = date;
                p_dilated_optic.infoType = HL7Prompt.InfoType.MedicalRecord;
                p_dilated_optic.subInfoType = HL7Prompt.SubInfoType.Field;
                p_dilated_optic.infoLocation = Utilities.mwtype.MEDCOMP_CDB;
                p_dilated_optic.field = HL7Prompt.Field.OpticDiscExamForStructuralAbnormalitiesRightEye;
                p_dilated_optic.timePeriod = HL7Prompt.TimePeriod.Today;
                p_dilated_optic.addHl7Service(hl7Service, true);
                p_dilated_optic.relatedCqmMeasures = new List<HL7Prompt.CqmMeasure>(new HL7Prompt.CqmMeasure[]
                { 
                    HL7Prompt.CqmMeasure.PrimaryOpenAngleGlaucoma_OpticNerveEval_143
                });
                p_dilated_optic.name = "Optic Disc Exam for Structural Abnormalities - Right Eye";
                p_dilated_optic.description =
                    "Optic Disc Exam for Structural Abnormalities - Right Eye, for " + Environment.NewLine +
                    "CMS143v5: Primary Open-Angle Glaucoma (POAG): Optic Nerve Evaluation";
                promptColl.addPrompt(p_dilated_optic);
                p_opticNerveStructuralResultRight = p_dilated_optic = new HL7Prompt();
                p_dilated_optic.date = date;
                p_dilated_optic.infoType = HL7Prompt.InfoType.MedicalRecord;
                p_dilated_optic.subInfoType = HL7Prompt.SubInfoType.Field;
                p_dilated_optic.infoLocation = Utilities.mwtype.MEDCOMP_CDB;
                p_dilated_optic.field = HL7Prompt.Field.OpticDiscExamForStructuralAbnormalitiesResultRightEye;
                p_dilated_optic.timePeriod = HL7Prompt.TimePeriod.Today;
                p_dilated_optic.addHl7Service(hl7Service, true);
                p_dilated_optic.relatedCqmMeasures = new List<HL7Prompt.CqmMeasure>(new HL7Prompt.CqmMeasure[]
                { 
                    HL7Prompt.CqmMeasure.PrimaryOpenAngleGlaucoma_OpticNerveEval_143
                });
                p_dilated_optic.name = "Optic Disc Exam for Structural Abnormalities Result - Right Eye";
                p_dilated_optic.description =
                    "Optic Disc Exam for Structural Abnormalities Result - Right Eye, for " + Environment.NewLine +
                    "CMS143v5: Primary Open-Angle Glaucoma (POAG): Optic Nerve Evaluation";
                promptColl.addPrompt(p_dilated_optic);
                CodeRangeCollection glaucomaDiagnosisCollection = CQM.ValueSet.getCqmValueSetCodeRangeColl("2.16.840.1.113883.3.526.3.326");
                // Shared glaucoma diagnosis match, appended as the last child of all six optic
                // trees.
                Logic glaucoma_diagnosis = new Logic(PrineVex.EnumTypes.LogicalOperator.AND,
                    Logic.TargetDataType.Diagnosis, Logic.Target.Code, Logic.ConditionType.Matches, glaucomaDiagnosisCollection, promptColl);
                // p_CuptoDiskRatioHighLeft #7
                l = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                // Left cup-ratio tree: an AND root over a group of two OR-tagged HasValue checks,
                // one on the left structural exam and one on its result, plus the glaucoma match.
                p_CuptoDiskRatioHighLeft.logic = l;
                l.subColl = new PrineVex.LogicCollection();
                l2 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                ValneVo.Add(ref l.subColl.list, l2);
                l2.subColl = new PrineVex.LogicCollection();
                l_and = new Logic(PrineVex.EnumTypes.LogicalOperator.OR,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_opticNerveStructuralLeft);
                ValneVo.Add(ref l2.subColl.list, l_and);
                l_and = new Logic(PrineVex.EnumTypes.LogicalOperator.OR,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_opticNerveStructuralResultLeft);
                ValneVo.Add(ref l2.subColl.list, l_and);
                ValneVo.Add(ref l.subColl.list, glaucoma_diagnosis);
                // p_CuptoDiskRatioHighRight #8
                l = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                // Mirrors the left-eye tree, using the right structural exam and the right result.
                p_CuptoDiskRatioHighRight.logic = l;
                l.subColl = new PrineVex.LogicCollection();
                l2 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                ValneVo.Add(ref l.subColl.list, l2);
                l2.subColl = new PrineVex.LogicCollection();
                l_and = new Logic(PrineVex.EnumTypes.LogicalOperator.OR,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_opticNerveStructuralRight);
                ValneVo.Add(ref l2.subColl.list, l_and);
                l_and = new Logic(PrineVex.EnumTypes.LogicalOperator.OR,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_opticNerveStructuralResultRight);
                ValneVo.Add(ref l2.subColl.list, l_and);
                ValneVo.Add(ref l.subColl.list, glaucoma_diagnosis);
                // p_opticNerveStructuralLeft #9
                l = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                // Left structural exam: HasValue on the left cup ratio, AND_NOT HasValue on the
                // left structural result, and the glaucoma match. The result's tree refers back to
                // this prompt, so the two point at each other.
                p_opticNerveStructuralLeft.logic = l;
                l.subColl = new PrineVex.LogicCollection();
                l2 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_CuptoDiskRatioHighLeft);
                ValneVo.Add(ref l.subColl.list, l2);
                l2 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND_NOT,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_opticNerveStructuralResultLeft);
                ValneVo.Add(ref l.subColl.list, l2);
                ValneVo.Add(ref l.subColl.list, glaucoma_diagnosis);
                // p_opticNerveStructuralResultLeft #10
                l = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                // Left structural result: a group of two OR nodes. The first pairs HasValue on the
                // left cup ratio with AND_NOT Contains "No" on the left structural exam; the
                // second pairs HasValue with AND_NOT Contains "No", both on the left structural
                // exam. The glaucoma match follows the group.
                p_opticNerveStructuralResultLeft.logic = l;
                l.subColl = new PrineVex.LogicCollection();
                l2 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                // Here subColl is attached before l2 is added to l. Either order gives the same
                // tree, because l keeps the l2 object.
                l2.subColl = new PrineVex.LogicCollection();
                ValneVo.Add(ref l.subColl.list, l2);
                l_and = new Logic(PrineVex.EnumTypes.LogicalOperator.OR);
                l_and.subColl = new PrineVex.LogicCollection();
                ValneVo.Add(ref l2.subColl.list, l_and);
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_CuptoDiskRatioHighLeft);
                ValneVo.Add(ref l_and.subColl.list, l_and_3);
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND_NOT,
                    Logic.Target.Value, Logic.ConditionType.Contains, "No", p_opticNerveStructuralLeft);
                ValneVo.Add(ref l_and.subColl.list, l_and_3);
                l_and = new Logic(PrineVex.EnumTypes.LogicalOperator.OR);
                l_and.subColl = new PrineVex.LogicCollection();
                ValneVo.Add(ref l2.subColl.list, l_and);
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_opticNerveStructuralLeft);
                ValneVo.Add(ref l_and.subColl.list, l_and_3);
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND_NOT,
                    Logic.Target.Value, Logic.ConditionType.Contains, "No", p_opticNerveStructuralLeft);
                ValneVo.Add(ref l_and.subColl.list, l_and_3);
                ValneVo.Add(ref l.subColl.list, glaucoma_diagnosis);
                // p_opticNerveStructuralRight #11
                l = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                // Same shape as the left structural tree, with right-eye handles.
                p_opticNerveStructuralRight.logic = l;
                l.subColl = new PrineVex.LogicCollection();
                l2 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_CuptoDiskRatioHighRight);
                ValneVo.Add(ref l.subColl.list, l2);
                l2 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND_NOT,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_opticNerveStructuralResultRight);
                ValneVo.Add(ref l.subColl.list, l2);
                ValneVo.Add(ref l.subColl.list, glaucoma_diagnosis);
                // p_opticNerveStructuralResultRight #12
                l = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                // Same shape as the left result tree, with right-eye handles.
                p_opticNerveStructuralResultRight.logic = l;
                l.subColl = new PrineVex.LogicCollection();
                l2 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                l2.subColl = new PrineVex.LogicCollection();
                ValneVo.Add(ref l.subColl.list, l2);
                l_and = new Logic(PrineVex.EnumTypes.LogicalOperator.OR);
                l_and.subColl = new PrineVex.LogicCollection();
                ValneVo.Add(ref l2.subColl.list, l_and);
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_CuptoDiskRatioHighRight);
                ValneVo.Add(ref l_and.subColl.list, l_and_3);
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND_NOT,
                    Logic.Target.Value, Logic.ConditionType.Contains, "No", p_opticNerveStructuralRight);
                ValneVo.Add(ref l_and.subColl.list, l_and_3);
                l_and = new Logic(PrineVex.EnumTypes.LogicalOperator.OR);
                l_and.subColl = new PrineVex.LogicCollection();
                ValneVo.Add(ref l2.subColl.list, l_and);
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_opticNerveStructuralRight);
                ValneVo.Add(ref l_and.subColl.list, l_and_3);
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND_NOT,
                    Logic.Target.Value, Logic.ConditionType.Contains, "No", p_opticNerveStructuralRight);
                ValneVo.Add(ref l_and.subColl.list, l_and_3);
                ValneVo.Add(ref l.subColl.list, glaucoma_diagnosis);
                #endregion MIPS: OpticNerveEval
                #region CMS165v5: Controlling High Blood Pressure
                // Systolic and diastolic form a pair: each tree requires a value on the other plus
                // the shared match l_and_4.
                HL7Prompt p_systolic = null; HL7Prompt p_diastolic = null;
                p_systolic = new HL7Prompt();
                p_systolic.date = date;
                p_systolic.infoType = HL7Prompt.InfoType.MedicalRecord;
                p_systolic.subInfoType = HL7Prompt.SubInfoType.Field;
                p_systolic.infoLocation = Utilities.mwtype.MEDCOMP_CDB;
                p_systolic.field = HL7Prompt.Field.SystolicBloodPressure;
                p_systolic.timePeriod = HL7Prompt.TimePeriod.Today;
                p_systolic.addHl7Service(hl7Service, true);
                p_systolic.relatedCqmMeasures = new List<HL7Prompt.CqmMeasure>(new HL7Prompt.CqmMeasure[]
                { 
                    HL7Prompt.CqmMeasure.ControllingHighBloodPressure_165
                });
                p_systolic.name = "Systolic Blood Pressure";
                p_systolic.description =
                    "Systolic Blood Pressure, for " + Environment.NewLine +
                    "CMS165v5: Controlling High Blood Pressure";
                promptColl.addPrompt(p_systolic);
                p_diastolic = new HL7Prompt();
                p_diastolic.date = date;
                p_diastolic.infoType = HL7Prompt.InfoType.MedicalRecord;
                p_diastolic.subInfoType = HL7Prompt.SubInfoType.Field;
                p_diastolic.infoLocation = Utilities.mwtype.MEDCOMP_CDB;
                p_diastolic.field = HL7Prompt.Field.DiastolicBloodPressure;
                p_diastolic.timePeriod = HL7Prompt.TimePeriod.Today;
                p_diastolic.addHl7Service(hl7Service, true);
                p_diastolic.relatedCqmMeasures = new List<HL7Prompt.CqmMeasure>(new HL7Prompt.CqmMeasure[]
                { 
                    HL7Prompt.CqmMeasure.ControllingHighBloodPressure_165
                });
                p_diastolic.name = "Diastolic Blood Pressure";
                p_diastolic.description =
                    "Diastolic Blood Pressure, for " + Environment.NewLine +
                    "CMS165v5: Controlling High Blood Pressure";
                promptColl.addPrompt(p_diastolic);
                CodeRangeCollection controllingHighBloodPressure = CQM.ValueSet.getCqmValueSetCodeRangeColl("2.16.840.1.113883.3.464.1003.104.12.1011");
                // Diagnosis-code match against the value set fetched just before it, shared by
                // both blood pressure trees.
                Logic l_and_4 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND,
                    Logic.TargetDataType.Diagnosis, Logic.Target.Code, Logic.ConditionType.Matches, controllingHighBloodPressure, promptColl);
                // p_systolic #13
                l = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                p_systolic.logic = l;
                l.subColl = new PrineVex.LogicCollection();
                l2 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_diastolic);
                ValneVo.Add(ref l.subColl.list, l2);
                ValneVo.Add(ref l.subColl.list, l_and_4);
                // p_diastolic #14
                l = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                p_diastolic.logic = l;
                l.subColl = new PrineVex.LogicCollection();
                l2 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_systolic);
                ValneVo.Add(ref l.subColl.list, l2);
                ValneVo.Add(ref l.subColl.list, l_and_4);
                #endregion
                #region CMS50v6: Closing the Referral Loop: Receipt of Specialist Report
                // p is reused for the referral prompt only after the dilated-exam prompt's tree
                // has been attached. This prompt gets no tree and, like the RxNorm prompt, uses
                // the three-argument addHl7Service call.
                p = new HL7Prompt();
                p.date = date;
                p.infoType = HL7Prompt.InfoType.MedicalRecord;
                p.subInfoType = HL7Prompt.SubInfoType.Field;
                p.infoLocation = Utilities.mwtype.MEDCOMP_CDB;
                p.field = HL7Prompt.Field.ReferralTypeWithConsulationReportType;
                p.timePeriod = HL7Prompt.TimePeriod.Today;
                p.addHl7Service(hl7Service, true, true);
                p.relatedCqmMeasures = new List<HL7Prompt.CqmMeasure>(new HL7Prompt.CqmMeasure[]
                { 
                    HL7Prompt.CqmMeasure.ClosingTheReferralLoop_50
                });
                p.name = "Referral Type with Consulation Report Type";
                p.description =
                    "Referral Type with Consulation Report Type, for " + Environment.NewLine +
                    "CMS50v6: Closing the Referral Loop: Receipt of Specialist Report";
                promptColl.addPrompt(p);
                #endregion
            }
            // A separate check with the one-year template clone, continuing with the same
            // loadOrder. The two if blocks are independent, so either, both or neither set of
            // prompts may be added.
            if (timePeriod_reportingPeriod_and1YearBefore.evaluate(date, reportingPeriod, ref loadOrder))
            {
                #region CMS138v5: Preventive Care and Screening: Tobacco Use: Screening and Cessation Intervention
                // Six tobacco prompts use p_tobacco as the cursor. Screening, smoking status and
                // discussed cessation get the five-argument addHl7Service call and no tree.
                // Counseling, user and non-user get trees that point at the others.
                HL7Prompt p_tobacco = null; HL7Prompt p_tobacco_screening = null; HL7Prompt p_tobacco_nonUser = null; HL7Prompt p_tobacco_user = null; HL7Prompt p_tobacco_counseling = null; HL7Prompt p_smokingStatus = null; HL7Prompt p_discussedCessation = null;
                p_tobacco_screening = p_tobacco = new HL7Prompt();
                p_tobacco.date = date;
                p_tobacco.infoType = HL7Prompt.InfoType.MedicalRecord;
                p_tobacco.subInfoType = HL7Prompt.SubInfoType.Field;
                p_tobacco.infoLocation = Utilities.mwtype.MEDCOMP_CDB;
                p_tobacco.field = HL7Prompt.Field.TobaccoUseScreening;
                p_tobacco.timePeriod = HL7Prompt.TimePeriod.Today;
                p_tobacco.addHl7Service(hl7Service, true, false, true, true);
                p_tobacco.relatedCqmMeasures = new List<HL7Prompt.CqmMeasure>(new HL7Prompt.CqmMeasure[]
                { 
                    HL7Prompt.CqmMeasure.TobaccoUse_ScreeningAndCessationIntervention_138
                });
                p_tobacco.name = "Tobacco Use Screening";
                p_tobacco.description =
                    "Tobacco Use Screening, for " + Environment.NewLine +
                    "CMS138v5: Preventive Care and Screening: Tobacco Use: Screening and Cessation Intervention";
                promptColl.addPrompt(p_tobacco);
                p_tobacco_counseling = p_tobacco = new HL7Prompt();
                p_tobacco.date = date;
                p_tobacco.infoType = HL7Prompt.InfoType.MedicalRecord;
                p_tobacco.subInfoType = HL7Prompt.SubInfoType.Field;
                p_tobacco.infoLocation = Utilities.mwtype.MEDCOMP_CDB;
                p_tobacco.field = HL7Prompt.Field.TobaccoUseCessationCounseling;
                p_tobacco.timePeriod = HL7Prompt.TimePeriod.Today;
                p_tobacco.addHl7Service(hl7Service, true);
                p_tobacco.relatedCqmMeasures = new List<HL7Prompt.CqmMeasure>(new HL7Prompt.CqmMeasure[]
                { 
                    HL7Prompt.CqmMeasure.TobaccoUse_ScreeningAndCessationIntervention_138
                });
                p_tobacco.name = "Tobacco Use Cessation Counseling";
                p_tobacco.description =
                    "Tobacco Use Cessation Counseling, for " + Environment.NewLine +
                    "CMS138v5: Preventive Care and Screening: Tobacco Use: Screening and Cessation Intervention";
                // Counseling is the only optional prompt in the tobacco group.
                p_tobacco.optional = true;
                promptColl.addPrompt(p_tobacco);
                p_tobacco_user = p_tobacco = new HL7Prompt();
                p_tobacco.date = date;
                p_tobacco.infoType = HL7Prompt.InfoType.MedicalRecord;
                p_tobacco.subInfoType = HL7Prompt.SubInfoType.Field;
                p_tobacco.infoLocation = Utilities.mwtype.MEDCOMP_CDB;
                p_tobacco.field = HL7Prompt.Field.TobaccoUser;
                p_tobacco.timePeriod = HL7Prompt.TimePeriod.Today;
                p_tobacco.addHl7Service(hl7Service, true);
                p_tobacco.relatedCqmMeasures = new List<HL7Prompt.CqmMeasure>(new HL7Prompt.CqmMeasure[]
                { 
                    HL7Prompt.CqmMeasure.TobaccoUse_ScreeningAndCessationIntervention_138
                });
                p_tobacco.name = "Tobacco User";
                p_tobacco.description =
                    "Tobacco User, for " + Environment.NewLine +
                    "CMS138v5: Preventive Care and Screening: Tobacco Use: Screening and Cessation Intervention";
                promptColl.addPrompt(p_tobacco);
                p_tobacco_nonUser = p_tobacco = new HL7Prompt();
                p_tobacco.date = date;
                p_tobacco.infoType = HL7Prompt.InfoType.MedicalRecord;
                p_tobacco.subInfoType = HL7Prompt.SubInfoType.Field;
                p_tobacco.infoLocation = Utilities.mwtype.MEDCOMP_CDB;
                p_tobacco.field = HL7Prompt.Field.TobaccoNonUser;
                p_tobacco.timePeriod = HL7Prompt.TimePeriod.Today;
                p_tobacco.addHl7Service(hl7Service, true);
                p_tobacco.relatedCqmMeasures = new List<HL7Prompt.CqmMeasure>(new HL7Prompt.CqmMeasure[]
                { 
                    HL7Prompt.CqmMeasure.TobaccoUse_ScreeningAndCessationIntervention_138
                });
                p_tobacco.name = "Tobacco Non-User";
                p_tobacco.description =
                    "Tobacco Non-User, for " + Environment.NewLine +
                    "CMS138v5: Preventive Care and Screening: Tobacco Use: Screening and Cessation Intervention";
                promptColl.addPrompt(p_tobacco);
                p_smokingStatus = p_tobacco = new HL7Prompt();
                p_tobacco.date = date;
                p_tobacco.infoType = HL7Prompt.InfoType.MedicalRecord;
                p_tobacco.subInfoType = HL7Prompt.SubInfoType.Field;
                p_tobacco.infoLocation = Utilities.mwtype.MEDCOMP_CDB;
                p_tobacco.field = HL7Prompt.Field.SmokingStatus;
                p_tobacco.timePeriod = HL7Prompt.TimePeriod.Today;
                p_tobacco.addHl7Service(hl7Service, true, false, true, true);
                p_tobacco.relatedCqmMeasures = new List<HL7Prompt.CqmMeasure>(new HL7Prompt.CqmMeasure[]
                { 
                    HL7Prompt.CqmMeasure.TobaccoUse_ScreeningAndCessationIntervention_138
                });
                p_tobacco.name = "Smoking Status";
                p_tobacco.description =
                    "Smoking Status, for " + Environment.NewLine +
                    "CMS138v5: Preventive Care and Screening: Tobacco Use: Screening and Cessation Intervention";
                promptColl.addPrompt(p_tobacco);
                p_discussedCessation = p_tobacco = new HL7Prompt();
                p_tobacco.date = date;
                p_tobacco.infoType = HL7Prompt.InfoType.MedicalRecord;
                p_tobacco.subInfoType = HL7Prompt.SubInfoType.Field;
                p_tobacco.infoLocation = Utilities.mwtype.MEDCOMP_CDB;
                p_tobacco.field = HL7Prompt.Field.DiscussedCessation;
                p_tobacco.timePeriod = HL7Prompt.TimePeriod.Today;
                p_tobacco.addHl7Service(hl7Service, true, false, true, true);
                p_tobacco.relatedCqmMeasures = new List<HL7Prompt.CqmMeasure>(new HL7Prompt.CqmMeasure[]
                { 
                    HL7Prompt.CqmMeasure.TobaccoUse_ScreeningAndCessationIntervention_138
                });
                p_tobacco.name = "Discussed Cessation";
                p_tobacco.description =
                    "Discussed Cessation, for " + Environment.NewLine +
                    "CMS138v5: Preventive Care and Screening: Tobacco Use: Screening and Cessation Intervention";
                promptColl.addPrompt(p_tobacco);
                // p_tobacco_counseling #1
                l = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                // Counseling tree: an AND root over an AND group, plus an AND_NOT HasValue on the
                // non-user prompt placed directly under the root. The group holds an OR node with
                // Contains "Yes" on discussed cessation, and an OR node that needs values on both
                // screening and tobacco user.
                p_tobacco_counseling.logic = l;
                l.subColl = new PrineVex.LogicCollection();
                l2 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                ValneVo.Add(ref l.subColl.list, l2);
                l2.subColl = new PrineVex.LogicCollection();
                l_and = new Logic(PrineVex.EnumTypes.LogicalOperator.OR);
                ValneVo.Add(ref l2.subColl.list, l_and);
                l_and.subColl = new PrineVex.LogicCollection();
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND,
                    Logic.Target.Value, Logic.ConditionType.Contains, "Yes", p_discussedCessation);
                ValneVo.Add(ref l_and.subColl.list, l_and_3);
                l_and = new Logic(PrineVex.EnumTypes.LogicalOperator.OR);
                ValneVo.Add(ref l2.subColl.list, l_and);
                l_and.subColl = new PrineVex.LogicCollection();
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_tobacco_screening);
                ValneVo.Add(ref l_and.subColl.list, l_and_3);
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_tobacco_user);
                ValneVo.Add(ref l_and.subColl.list, l_and_3);
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND_NOT,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_tobacco_nonUser);
                ValneVo.Add(ref l.subColl.list, l_and_3);
                // p_tobacco_user #2
                l = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                // Tobacco-user tree: a group of four OR-tagged HasValue checks, on screening,
                // counseling, smoking status and discussed cessation, plus AND_NOT HasValue on the
                // non-user prompt at root level.
                p_tobacco_user.logic = l;
                l.subColl = new PrineVex.LogicCollection();
                l2 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                l2.subColl = new PrineVex.LogicCollection();
                ValneVo.Add(ref l.subColl.list, l2);
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.OR,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_tobacco_screening);
                ValneVo.Add(ref l2.subColl.list, l_and_3);
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.OR,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_tobacco_counseling);
                ValneVo.Add(ref l2.subColl.list, l_and_3);
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.OR,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_smokingStatus);
                ValneVo.Add(ref l2.subColl.list, l_and_3);
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.OR,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_discussedCessation);
                ValneVo.Add(ref l2.subColl.list, l_and_3);
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND_NOT,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_tobacco_nonUser);
                ValneVo.Add(ref l.subColl.list, l_and_3);
                // p_tobacco_nonUser #3
                l = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                // Non-user tree: one group of OR-tagged HasValue checks on screening, smoking
                // status and discussed cessation, and a second group with AND_NOT HasValue on both
                // tobacco user and counseling. User and non-user therefore each name the other
                // under AND_NOT.
                p_tobacco_nonUser.logic = l;
                l.subColl = new PrineVex.LogicCollection();
                l2 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                ValneVo.Add(ref l.subColl.list, l2);
                l2.subColl = new PrineVex.LogicCollection();
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.OR,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_tobacco_screening);
                ValneVo.Add(ref l2.subColl.list, l_and_3);
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.OR,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_smokingStatus);
                ValneVo.Add(ref l2.subColl.list, l_and_3);
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.OR,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_discussedCessation);
                ValneVo.Add(ref l2.subColl.list, l_and_3);
                l2 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND);
                ValneVo.Add(ref l.subColl.list, l2);
                l2.subColl = new PrineVex.LogicCollection();
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND_NOT,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_tobacco_user);
                ValneVo.Add(ref l2.subColl.list, l_and_3);
                l_and_3 = new Logic(PrineVex.EnumTypes.LogicalOperator.AND_NOT,
                    Logic.Target.Value, Logic.ConditionType.HasValue, p_tobacco_counseling);
                ValneVo.Add(ref l2.subColl.list, l_and_3);
                #endregion
            }
        }
        #endregion
        #region getPrompt_PatientWithInfo_DataRetrievalNameList_Exclusive_Prompting()
        /// <summary>
        /// Returns the nine data-retrieval names that this system declares for patient-info
        /// prompting.
        /// </summary>
        public override List<string> getPrompt_PatientWithInfo_DataRetrievalNameList_Exclusive_Prompting()
        {
            // The list starts null and is handed by ref to each InsertIntoSortedList call with the
            // same comparer. Each name's position therefore comes from that helper and the
            // comparer, not from the order of these lines.
            List<string> strs = null;
            ValneVo.InsertIntoSortedList<string>(ref strs, "Patient", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList<string>(ref strs, "MedComp-All", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList<string>(ref strs, "MedComp-Diags-All", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList<string>(ref strs, "MedComp-Problems-All", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList<string>(ref strs, "MedComp-Ethnicity", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList<string>(ref strs, "MedComp-Race", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList<string>(ref strs, "MedComp-ReferralTypeWithConsulationReportType", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList<string>(ref strs, "Medications-History", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList<string>(ref strs, "Medications-MedComp", NORMETOString.CompareNormal());
            return strs;
        }
        #endregion
    }
}
