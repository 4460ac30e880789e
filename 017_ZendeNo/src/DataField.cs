/*
 * Lists the report fields a user can select, each with a display description in the form
 * "Category: text". The member names double as binding paths: ReportView binds each grid column to
 * the row property named after the member. It builds the column header from the text after the
 * colon.
 */
using System.ComponentModel;

namespace ZendeNo
{
    /// <summary>
    /// Each member has an explicit number, so its value does not depend on its position in the
    /// list.
    /// </summary>
    public enum DataField
    {
        /// <summary>
        /// For this member, ReportView's header is "Total billed out per billing category", the
        /// trimmed text after the first colon. Only the piece between the first and second colon is
        /// used, so a description containing a second colon would lose its tail.
        /// </summary>
        [Description("Financial: Total billed out per billing category")]
        Financial_TotalBilledOutPerBillingCategory = 0,
        [Description("Financial: Total revenue per billing category")]
        Financial_TotalRevenuePerBillingCategory = 1,
        [Description("Financial: Revenue from insurances based on invoice date")]
        Financial_RevenueFromInsurances_BasedOnInvoiceDate = 2,
        [Description("Financial: Revenue from insurances based on payment date")]
        Financial_RevenueFromInsurances_BasedOnPaymentDate = 3,
        [Description("Financial: Average revenue per patient")]
        Financial_AverageRevenuePerPatient = 4,
        [Description("Financial: Total frames sold")]
        Financial_TotalFramesSold = 5,
        [Description("Financial: Total contact lens sold")]
        Financial_TotalContactLensSold = 6,
        [Description("Financial: Number of patients in accounts receivable")]
        Financial_NumberOfPatientsInAccountsReceivable = 7,
        [Description("Financial: Number of insurances in accounts receivable")]
        Financial_NumberOfInsurancesInAccountsReceivable = 8,
        [Description("Financial: Total for patients in accounts receivable")]
        Financial_TotalForPatientsInAccountsReceivable = 9,
        [Description("Financial: Total for insurances in accounts receivable")]
        Financial_TotalForInsurancesInAccountsReceivable = 10,
        [Description("Demographics: Number of patients by sex")]
        Demographics_NumberOfPatientsBySex = 11,
        [Description("Demographics: Number of patients by age range")]
        Demographics_NumberOfPatientsByAgeRange = 12,
        /// <summary>
        /// The description wording differs from the member name, but only the member name is used
        /// as a binding path.
        /// </summary>
        [Description("Demographics: Number of Patients Seen By Race")]
        Demographics_NumberOfPatientsByRace = 13,
        [Description("Appointments: Number of appointment slots available")]
        Appointments_NumberOfAppointmentSlotsAvailable = 14,
        [Description("Appointments: Number of appointments of each type")]
        Appointments_NumberOfAppointmentsOfEachType = 15,
        [Description("Appointments: Number of appointments booked")]
        Appointments_NumberOfAppointmentsBooked = 16,
        [Description("Appointments: Number of appointments of each status")]
        Appointments_NumberOfAppointmentsOfEachStatus = 17,
        /// <summary>
        /// The text in parentheses contains no colon, so it stays in the column header.
        /// </summary>
        [Description("Appointments: Number of appointments booked online (ScheduleYourExam)")]
        Appointments_NumberOfAppointmentsBookedOnlineSye = 18,
        [Description("Appointments: Number of walk-ins (not booked online, booked same day)")]
        Appointments_NumberOfWalkIns = 19,
        [Description("Appointments: Number of average days before appointments")]
        Appointments_NumberOfAverageDaysBeforeAppointments = 20,
        /// <summary>
        /// The parenthesised source note is part of the header text shown in the grid.
        /// </summary>
        [Description("Records: Number of exams (Medical Record)")]
        Records_NumberOfExamsMedComp = 21,
        [Description("Records: Top 10 diagnosis codes used (Invoice)")]
        Records_TopDiagCodesUsedInvoice = 22,
        [Description("Records: Number of patients with CL Rx (Medical Record)")]
        Records_NumberOfPatientsWithContactLensRxMedComp = 23,
        [Description("Records: Number of patients with Spectacle Rx (Medical Record)")]
        Records_NumberOfPatientsWithSpectacleRxMedComp = 24,
        [Description("Crossover: Number of appointments vs total billed out")]
        Crossover_NumberOfAppointmentsVsTotalBilledOut = 25,
        [Description("Crossover: Average revenue per appointment slot")]
        Crossover_AverageRevenuePerAppointmentSlot = 26,
        [Description("Crossover: Average revenue per patient by sex")]
        Crossover_AverageRevenuePerPatientBySex = 27,
        /// <summary>
        /// The last member keeps a trailing comma, which C# allows in enum declarations.
        /// </summary>
        [Description("Crossover: Average revenue per patient by race")]
        Crossover_AverageRevenuePerPatientByRace = 28,
    }
}
