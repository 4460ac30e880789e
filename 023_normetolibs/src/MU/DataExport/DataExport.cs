/*
 * Defines the option sets for patient data export: the clinical sections a generated CCD may
 * contain, and the interval and day choices for scheduling an export task. Every member carries a
 * Description attribute with display text. DataExport_Task compares each document section title,
 * with " Section" removed, against MeldeVo.GetEnumDescription of each selected SectionType, so
 * changing a description changes which sections survive export.
 */
using static normeto.libs.NORMETOAdmin;
using normeto.opti.utilities;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace normeto.libs.MU.DataExport
{
    public class DataExport
    {
        /// <summary>
        /// Sections a caller can request. The exported document keeps its own section order, not
        /// the order of this enum or of the caller's list.
        /// </summary>
        public enum SectionType
        {
            [Description("Chief Complaint and Visit Reason")]
            ChiefCompltainAndVisitReason,

            [Description("Allergies")]
            Allergies,

            [Description("Medications")]
            Medications,

            [Description("Medications Administered")]
            MedicationsAdministered,

            [Description("Problem")]
            Problems,

            [Description("Encounters")]
            Encounters,

            [Description("Admission Diagnosis")]
            AdmissionDiagnosis,

            [Description("Procedures")]
            Procedures,

            [Description("Immunizations")]
            Immunizations,

            [Description("Vital Signs")]
            VitalSigns,

            [Description("Social History")]
            SocialHistory,

            [Description("Results")]
            Results,

            [Description("Functional Status")]
            FunctionalStatus,

            [Description("Mental Status")]
            MentalStatus,

            [Description("Assessment")]
            Assessment,

            /// <summary>
            /// The description differs from the member name, and the description text is what
            /// section matching uses.
            /// </summary>
            [Description("Plan of Care")]
            PlanOfTreatment,

            [Description("Reason for Referral")]
            ReasonForReferral,

            [Description("Goals")]
            Goal,

            [Description("Health Concerns")]
            HealthConcerns,

            [Description("Instructions")]
            Instructions,

            [Description("Medical Equipment")]
            MedicalEquipment
        }

        public DataExport() { }
    }


    /// <summary>
    /// Allows to select Interval and Day using an object of this class
    /// for setting up the automation method for Data Export Task Schedule
    /// </summary>
    public class DataExportTask
    {

        /// <summary>
        /// The explicit values 0 to 4 keep any stored integer tied to the same interval even if the
        /// members are reordered.
        /// </summary>
        public enum Interval
        {
            [Description("Single Day")]
            SingleDay = 0,

            [Description("Daily")]
            Daily = 1,

            [Description("Weekly")]
            Weekly = 2,

            [Description("Monthly")]
            Monthly = 3,

            [Description("Yearly")]
            Yearly = 4
        }

        /// <summary>
        /// SelectDay (0) is the no-choice entry. The seven weekdays use the single-bit values 1, 2,
        /// 4 and so on up to 64, and the month and year anchors use 65 and 100 to 102.
        /// </summary>
        public enum Day
        {
            [Description("Select Day")]
            SelectDay = 0,
            [Description("Sunday")]
            Sunday = 1,

            [Description("Monday")]
            Monday = 2,

            [Description("Tuesday")]
            Tuesday = 4,

            [Description("Wednesday")]
            Wednesday = 8,

            [Description("Thursday")]
            Thursday = 16,

            [Description("Friday")]
            Friday = 32,

            [Description("Saturday")]
            Saturday = 64,

            [Description("1st of the Month")]
            MonthFirst = 65,

            [Description("Last Day of the Month")]
            MonthLast = 100,

            [Description("January 1st")]
            YearFirst = 101,

            [Description("December 31st")]
            Yearlast = 102
        }

        public DataExportTask() { }
    }
}
