/*
 * Lists the columns the import report can show, each with attributes for its title, its binding
 * path and, for some dates, a display format. The enum's values are implicit, so PatientID is 0
 * and every member after it is numbered by position; inserting or reordering a member shifts the
 * number of every member after that point. Two columns can share a title or a binding path, so
 * only the member name tells them apart.
 */
using System.ComponentModel;
using normeto.opti.utilities;

namespace normeto.libs.Import
{
    /// <summary>
    /// The fields the import report can show as columns. The description is the column title; the
    /// binding path is the member of the row's record (Pat., PatIns., Rx., Ins. or the appointment
    /// wrapper itself, the prefix the view gives) that fills it; "A_x|B_x" gives one column for each
    /// path. PatientID is bound to the row without the prefix; IntegrationCode takes its title and
    /// path from the HIE shown. A field the records here do not hold is bound by its own name, so
    /// its column stays empty.
    /// </summary>
    public enum FieldDataType
    {
        /// <summary>
        /// This path already begins with "Pat.", which fits this column being bound to the row
        /// rather than through the view's record prefix.
        /// </summary>
        [Description("Patient ID")] [Binding("Pat.Mi7Hl7PatientId")] PatientID,
        /// <summary>
        /// This is the only member with no attributes, because its title and path are taken from
        /// the HIE shown.
        /// </summary>
        IntegrationCode,
        [Description("First Name")] [Binding("Patient_First_Name")] PatFirst,
        [Description("MI")] [Binding("PatientMiddleInitial")] PatMI,
        [Description("Last Name")] [Binding("Patient_Last_Name")] PatLast,
        [Description("Suffix")] [Binding("PatientSuffix")] PatSuffix,
        [Description("Gender")] [Binding("Patient_Sex")] PatGender,
        [Description("Address 1")] [Binding("Patient_Address1")] PatAddressOne,
        [Description("Address 2")] [Binding("Patient_Address2")] PatAddressTwo,
        [Description("City")] [Binding("Patient_City")] PatCity,
        [Description("State")] [Binding("Patient_State")] PatState,
        [Description("Zip Code")] [Binding("Patient_Zip")] PatZipCode,
        [Description("Country")] [Binding("PatCountry")] PatCountry,
        [Description("Home Phone")] [Binding("Patient_Home_Phone")] PatPhoneHome,
        [Description("Work Phone")] [Binding("Patient_Work_Phone")] PatPhoneWork,
        [Description("Mobile Phone")] [Binding("Patient_Cell_Phone")] PatPhoneMobile,
        [Description("MRN")] [Binding("PatMRN")] PatMRN,
        /// <summary>
        /// "d" is the standard .NET short date format, so the date follows the current culture and
        /// its time part is dropped. Only PatDOB, PatRxExamDate, CLExpirationDate and AppDate carry
        /// this format.
        /// </summary>
        [Description("DOB")] [Binding("Birthday")] [StringFormat("d")] PatDOB,
        [Description("SSN")] [Binding("SSN")] PatSSN,
        /// <summary>
        /// PatInsName and InsName both have the title "Insurance" and the path "Name". They differ
        /// only in the record the view puts before the path.
        /// </summary>
        [Description("Insurance")] [Binding("Name")] PatInsName,
        [Description("Policy ID")] [Binding("Patient_ID")] PatInsPolicyid,
        [Description("Carrier Code")] [Binding("PatInsCarrierCode")] PatInsCarrierCode,
        [Description("Plan Number")] [Binding("Plan_ID")] PatInsPlanNumber,
        [Description("Integration Code")] [Binding("Mi7InsCompId")] PatInsIntCode,
        [Description("Group Code")] [Binding("Policy_Group")] PatInsGroupCode,
        [Description("Insurance Code")] [Binding("PatInsCode")] PatInsCode,
        [Description("Employer Code")] [Binding("Insured_Employer")] PatInsEmployerCode,
        [Description("Primary")] [Binding("PrimaryOnAccount")] PatInsChoice,
        [Description("Copay")] [Binding("Copay")] PatInsCopay,
        [Description("Deductible")] [Binding("PatInsDedInd")] PatInsDedInd,
        [Description("Frame Copay")] [Binding("PatInsFrameCopay")] PatInsFrameCopay,
        [Description("Exam Date")] [Binding("Date")] [StringFormat("d")] PatRxExamDate,
        /// <summary>
        /// Each OD/OS pair from here on shares one title. Examples are CLModelOD and CLModelOS,
        /// both "Model", or LensOD and LensOS, both "Lens", so a column header alone does not show
        /// which eye it is for.
        /// </summary>
        [Description("Model")] [Binding("CLModelOD")] CLModelOD,
        [Description("Model")] [Binding("CLModelOS")] CLModelOS,
        [Description("Type")] [Binding("CLTypeOD")] CLTypeOD,
        [Description("Type")] [Binding("CLTypeOS")] CLTypeOS,
        [Description("Base Curve")] [Binding("OD_Base_Curve")] CLBaseCurveOD,
        [Description("Base Curve")] [Binding("OS_Base_Curve")] CLBaseCurveOS,
        [Description("Diameter")] [Binding("OD_Diameter")] CLDiameterOD,
        [Description("Diameter")] [Binding("OS_Diameter")] CLDiameterOS,
        [Description("Power")] [Binding("OD_Sphere")] CLPowerOD,
        [Description("Power")] [Binding("OS_Sphere")] CLPowerOS,
        [Description("Dominant")] [Binding("CLDominant")] CLDominant,
        [Description("Multifocal Add")] [Binding("OD_Add")] CLMultifocalAddOD,
        [Description("Multifocal Add")] [Binding("OS_Add")] CLMultifocalAddOS,
        [Description("Expiration Date")] [Binding("CLExpirationDate")] [StringFormat("d")] CLExpirationDate,
        [Description("Doctor Code")] [Binding("PatRxDoctorCode")] PatRxDoctorCode,
        [Description("Prescription ID")] [Binding("PrescriptionRecordID")] PrescriptionRecordID,
        /// <summary>
        /// The plain path "Id" is filled from whatever record the view's prefix points to.
        /// </summary>
        [Description("Spectacle Rx ID")] [Binding("Id")] SpecRxRecordID,
        [Description("Lens ID")] [Binding("LensRecordID")] LensRecordID,
        [Description("Lens")] [Binding("LensOD")] LensOD,
        [Description("Lens")] [Binding("LensOS")] LensOS,
        [Description("AR")] [Binding("AR")] AR,
        [Description("PD")] [Binding("DistancePD")] PD,
        /// <summary>
        /// These insurance fields use their own paths, such as InsCarrierCode, while the PatIns
        /// fields mostly use other names. A path should only be changed together with the record it
        /// is read from.
        /// </summary>
        [Description("Insurance")] [Binding("Name")] InsName,
        [Description("Carrier Code")] [Binding("InsCarrierCode")] InsCarrierCode,
        [Description("Plan Number")] [Binding("InsPlanNumber")] InsPlanNumber,
        [Description("Group Code")] [Binding("InsGroupCode")] InsGroupCode,
        [Description("Integration Code")] [Binding("EclImwInsCompId")] InsIntCode,
        [Description("Insurance Code")] [Binding("InsCode")] InsCode,
        [Description("Employer Code")] [Binding("InsEmployerCode")] InsEmployerCode,
        [Description("Choice")] [Binding("InsChoice")] InsChoice,
        /// <summary>
        /// Recall, AppMessage and AppArrivalDate use a nested path through "Appt.", not a member of
        /// the wrapper itself.
        /// </summary>
        [Description("Recall")] [Binding("Appt.yearOut")] Recall,
        [Description("Date")] [Binding("Start_Date")] [StringFormat("d")] AppDate,
        [Description("Status")] [Binding("AppStatus")] AppStatus,
        [Description("Type")] [Binding("Ecw_External_Appointment_Type_Code")] AppType,
        [Description("Message")] [Binding("Appt.notes")] AppMessage,
        /// <summary>
        /// This date has no StringFormat, so it is shown in the full default format of its value
        /// rather than as a short date.
        /// </summary>
        [Description("Arrival Date")] [Binding("Appt.signedinTime")] AppArrivalDate,
        [Description("Doctor Code")] [Binding("Employee_Id")] AppDoctorCode,
        [Description("Rx Choice")] [Binding("AppRxChoice")] AppRxChoice,
        [Description("Exam Item Code")] [Binding("AppExamitemCode")] AppExamitemCode,
        [Description("Appointment Type Item Code")] [Binding("AppAptyItemCode")] AppAptyItemCode,
        [Description("Equipment Code")] [Binding("AppEquipmentCode")] AppEquipmentCode
    }
}
