/*
 * Saves claims and their service lines into vsp_claims and vsp_claim_services, and stores the
 * responses to submitted orders in vsp_claim_response. It also builds SQL literals for booleans
 * and NULL comparisons and manages the numbered user_log tables that addUserLog writes to.
 * saveClaim first deletes any stored claim and its services for the same account and authorization
 * number, then inserts the new claim, reads back its id with max(id) and inserts one row per
 * service under that id. When the audit log is enabled, deleted rows are read in full before each
 * delete and recorded as before-images. Inserted rows are recorded as after-images once their ids
 * are known. The user_log suffix is computed once by Userlognum from INI setting 59, rolling to a
 * new numbered table when the current one nears DataBean.max_file_size.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;

using normeto;
using normeto.opti;
using normeto.opti.utilities;
using normeto.opti.aims;
using normeto.opti.allscript;
using normeto.opti.uts;
using static normeto.libs.NORMETO_SSH_DB;
using static normeto.libs.NORMETOAdmin;

using NORMETO.VSP;

namespace normeto.libs
{
    public partial class DataBean
    {
        /// <summary>
        /// Replaces the claim for acctid and the order's authorization number with one built from
        /// order, then inserts each service under the new claim id. Returns 1 on success and 0 in
        /// any of these cases: the lookup reader is null, the old claim delete removes no row, the
        /// claim insert does not change exactly one row, no service row is inserted, or an audited
        /// service id cannot be read back. A 0 can come after the old claim was already deleted or
        /// the new one inserted. lensOptions needs at least five entries.
        /// </summary>
        [Obsolete("pre-2021... use saveClaim")]
        public int saveClaim(
          int acctid, VSPOrderProperties order, List<ProcedureService> services, int invoice, DateTime? medcompDate,
          string[] lensOptions, int conditionRelatedTo, bool beenCalculated)
        {
            // Read once so every audit branch in this call follows the same setting, even if the
            // setting changes while the method runs.
            bool aLIsEnabled = AuditLog_Status.auditLogIsEnabled();
            // Finds an existing claim to replace; account and authorization number together
            // identify a claim here. The query is passed to the audit call before it runs.
            string queryString = "SELECT id FROM vsp_claims WHERE acctid=" + acctid.ToString() + " AND authNumber=" + validateStr(order.AuthorizationNumber);
            AuditLog_RecordAction.add(acctid, new long?(), "vsp_claims", 0L,
              DataType.VspClaim, queryString, DataActionType.Query);
            DatabaseReader databaseReader = SqlHandler.MainDatabaseHandler().runQuery(queryString);
            // A null reader means the lookup could not run, so the method stops before any write.
            if (databaseReader == null)
            {
                DatabaseReader.close(databaseReader);
                return 0;
            }
            // num1 stays 0 when no row matches. Only the first row's id is taken, so a second
            // claim with the same account and authorization number would stay in place.
            int num1 = 0;
            if (databaseReader.Read())
                num1 = databaseReader.GetInt32(0, new int?());
            // The reader is closed before more statements go through the same database handler.
            databaseReader.Close();
            // A nonzero id means there is a stored claim; it and its services are removed before
            // the new insert.
            if (num1 != 0)
            {
                string sqlCommand1 = "DELETE FROM vsp_claims WHERE id=" + num1.ToString();
                // Stays null if the before-image row cannot be read; the later add then receives
                // null.
                AuditLog_RecordAction action1 = (AuditLog_RecordAction)null;
                if (aLIsEnabled)
                {
                    // Reads the whole row before deleting it so the audit entry can hold the
                    // removed values. The ordinals 0–87 below depend on the order of this select
                    // list, so adding or moving a column here means shifting every later GetX
                    // index.
                    DatabaseReader databaseReader1 = SqlHandler.MainDatabaseHandler().runQuery("select otherHealthPlan, secondAuthNum, invoice, lab, diagCode1, diagCode2, diagCode3, diagCode4, examService, examType, examCPT, refraction, dilation, amountPaid, medcompDate, acctid, authNumber, lensMaterial, lensStyle, lensOther, edge, bevel, tintType, tintColor, tintOther, tintSample, tintPercent, coatingAR, coatingSCR, coatingUV, coatingMirror, coatingGlass, thickness, thicknessValue, baseCurveRight, baseCurveLeft, frameSource, manufacturer, collection, frameName, frameColor, frameType, frameShape, eye, dbl, temple, aMeas, bMeas, edMeas, specialInstr, coveredContacts, clType, clService, supplyProgram, clReason, priorAuthNum, lensService, frameService, contactService, conditionRelated, autoState, repair, repairReason, sameIllness, sameDate, unableToWork, workStartDate, workEndDate, disability, referring, referringNPI, hospital, hospitalFromDate, hospitalToDate, related, relatedDate, medicaidCode, medicaidRefNum, otherName, otherSex, otherGroupNum, otherPlanName, otherDOB, otherEmployer, calculated, lensType, saveDate, whichLens from vsp_claims where id=" + num1.ToString());
                    if (databaseReader1 != null && databaseReader1.Read())
                    {
                        VspClaim vspClaim = new VspClaim(num1, databaseReader1.GetBoolean(0, new int?()), databaseReader1.GetString(1, new int?()), databaseReader1.GetInt32(2, new int?()), databaseReader1.GetString(3, new int?()), databaseReader1.GetString(4, new int?()), databaseReader1.GetString(5, new int?()), databaseReader1.GetString(6, new int?()), databaseReader1.GetString(7, new int?()), databaseReader1.GetBoolean(8, new int?()), databaseReader1.GetString(9, new int?()), databaseReader1.GetString(10, new int?()), databaseReader1.GetBoolean(11, new int?()), databaseReader1.GetBoolean(12, new int?()), databaseReader1.GetString(13, new int?()), getDate(databaseReader1, 14, new int?()), databaseReader1.GetInt32(15, new int?()), databaseReader1.GetString(16, new int?()), databaseReader1.GetString(17, new int?()), databaseReader1.GetString(18, new int?()), databaseReader1.GetString(19, new int?()), databaseReader1.GetString(20, new int?()), databaseReader1.GetString(21, new int?()), databaseReader1.GetString(22, new int?()), databaseReader1.GetString(23, new int?()), databaseReader1.GetString(24, new int?()), databaseReader1.GetString(25, new int?()), databaseReader1.GetString(26, new int?()), databaseReader1.GetString(27, new int?()), databaseReader1.GetString(28, new int?()), databaseReader1.GetString(29, new int?()), databaseReader1.GetString(30, new int?()), databaseReader1.GetString(31, new int?()), databaseReader1.GetString(32, new int?()), databaseReader1.GetString(33, new int?()), databaseReader1.GetString(34, new int?()), databaseReader1.GetString(35, new int?()), databaseReader1.GetString(36, new int?()), databaseReader1.GetString(37, new int?()), databaseReader1.GetString(38, new int?()), databaseReader1.GetString(39, new int?()), databaseReader1.GetString(40, new int?()), databaseReader1.GetString(41, new int?()), databaseReader1.GetString(42, new int?()), databaseReader1.GetString(43, new int?()), databaseReader1.GetString(44, new int?()), databaseReader1.GetString(45, new int?()), databaseReader1.GetString(46, new int?()), databaseReader1.GetString(47, new int?()), databaseReader1.GetString(48, new int?()), databaseReader1.GetString(49, new int?()), databaseReader1.GetBoolean(50, new int?()), databaseReader1.GetString(51, new int?()), databaseReader1.GetString(52, new int?()), databaseReader1.GetString(53, new int?()), databaseReader1.GetString(54, new int?()), databaseReader1.GetString(55, new int?()), databaseReader1.GetBoolean(56, new int?()), databaseReader1.GetBoolean(57, new int?()), databaseReader1.GetBoolean(58, new int?()), databaseReader1.GetInt32(59, new int?()), databaseReader1.GetString(60, new int?()), databaseReader1.GetBoolean(61, new int?()), databaseReader1.GetString(62, new int?()), databaseReader1.GetBoolean(63, new int?()), getDate(databaseReader1, 64, new int?()), databaseReader1.GetBoolean(65, new int?()), getDate(databaseReader1, 66, new int?()), getDate(databaseReader1, 67, new int?()), databaseReader1.GetString(68, new int?()), databaseReader1.GetString(69, new int?()), databaseReader1.GetString(70, new int?()), databaseReader1.GetBoolean(71, new int?()), getDate(databaseReader1, 72, new int?()), getDate(databaseReader1, 73, new int?()), databaseReader1.GetBoolean(74, new int?()), getDate(databaseReader1, 75, new int?()), databaseReader1.GetString(76, new int?()), databaseReader1.GetString(77, new int?()), databaseReader1.GetString(78, new int?()), databaseReader1.GetChar(79, new int?()), databaseReader1.GetString(80, new int?()), databaseReader1.GetString(81, new int?()), getDate(databaseReader1, 82, new int?()), databaseReader1.GetString(83, new int?()), databaseReader1.GetBoolean(84, new int?()), databaseReader1.GetString(85, new int?()), getDate(databaseReader1, 86, new int?()), databaseReader1.GetString(87, new int?()));
                        // The before-image is the VspClaim just read, with the claim id as the
                        // record id and the delete statement as the action's SQL.
                        action1 = new AuditLog_RecordAction(vspClaim.acctid, (List<int>)null, false, new long?((long)vspClaim.id), new DateTime?(), "vsp_claims", 0L, sqlCommand1, DataType.VspClaim, DataViewType.None, DataActionType.Delete, false, (object)null, (object)vspClaim, (object)null);
                    }
                    DatabaseReader.close(databaseReader1);
                }
                // If the claim row is not deleted, the method returns 0 before touching services
                // or inserting, so the old claim stays intact.
                int rowsAffected1 = rowsAffected1 = SqlHandler.MainDatabaseHandler().runUpdate(sqlCommand1, false);
                if (rowsAffected1 < 1)
                    return 0;
                // The delete is logged only after the database confirms it.
                if (aLIsEnabled)
                    AuditLog_RecordAction.add(action1);
                // Service rows belong to the claim through claim_id, so all of them go along with
                // the claim.
                string sqlCommand2 = "DELETE FROM vsp_claim_services WHERE claim_id=" + num1.ToString();
                List<AuditLog_RecordAction> action2 = (List<AuditLog_RecordAction>)null;
                if (aLIsEnabled)
                {
                    // Every service row of the old claim is captured so each deletion gets its own
                    // audit entry.
                    DatabaseReader databaseReader2 = SqlHandler.MainDatabaseHandler().runQuery("select id, claim_id, code, fromDate, toDate, charges, dg1, dg2, dg3, dg4, emg, epsdt, pos, units, mods from vsp_claim_services WHERE claim_id=" + num1.ToString());
                    if (databaseReader2 != null && databaseReader2.Read())
                    {
                        do
                        {
                            // Column ordinals 0–14 match the select list above in order; DG
                            // pointers come back as single chars.
                            VspClaimService data = new VspClaimService(databaseReader2.GetInt32(0, new int?()), databaseReader2.GetInt32(1, new int?()), databaseReader2.GetString(2, new int?()), getDate(databaseReader2, 3, new int?()), getDate(databaseReader2, 4, new int?()), databaseReader2.GetString(5, new int?()), databaseReader2.GetChar(6, new int?()), databaseReader2.GetChar(7, new int?()), databaseReader2.GetChar(8, new int?()), databaseReader2.GetChar(9, new int?()), databaseReader2.GetBoolean(10, new int?()), databaseReader2.GetBoolean(11, new int?()), databaseReader2.GetString(12, new int?()), databaseReader2.GetString(13, new int?()), databaseReader2.GetString(14, new int?()));
                            // action1 is reused as scratch; each entry is appended to action2,
                            // which starts null and is passed by ref to ValneVo.Add.
                            action1 = new AuditLog_RecordAction(acctid, (List<int>)null, false, new long?((long)data.id), new DateTime?(), "vsp_claim_services", 0L, sqlCommand2, DataType.VspClaimService, DataViewType.None, DataActionType.Delete, false, (object)null, (object)data, (object)null);
                            ValneVo.Add<AuditLog_RecordAction>(ref action2, action1);
                        }
                        while (databaseReader2.Read());
                    }
                    DatabaseReader.close(databaseReader2);
                }
                // A count of 0 is accepted here because a claim may have no services; the entries
                // are logged only when rows were actually removed and some were captured.
                int rowsAffected2 = rowsAffected1 = SqlHandler.MainDatabaseHandler().runUpdate(sqlCommand2, false);
                if (aLIsEnabled && rowsAffected2 > 0 && ValneVo.NotNullOrEmpty<AuditLog_RecordAction>(action2))
                {
                    foreach (AuditLog_RecordAction action3 in action2)
                        AuditLog_RecordAction.add(action3);
                }
            }
            // The column list is built in pieces; its order must match the VALUES list in the next
            // statement one for one.
            string sqlCommand3 = "INSERT INTO vsp_claims (otherHealthPlan, secondAuthNum, invoice, lab, diagCode1, diagCode2, diagCode3, diagCode4, examService,";
            string str1 = sqlCommand3 + " examType, examCPT, refraction, dilation, amountPaid, medcompDate, acctid, authNumber, lensMaterial, lensStyle, lensOther, edge, bevel,";
            string str2 = str1 + " tintType, tintColor, tintOther, tintSample, tintPercent, coatingAR, coatingSCR, coatingUV, coatingMirror, coatingGlass, thickness,";
            string str3 = str2 + " thicknessValue, baseCurveRight, baseCurveLeft, frameSource, manufacturer, collection, frameName, frameColor, frameType, frameShape,";
            string str4 = str3 + " eye, dbl, temple, aMeas, bMeas, edMeas, specialInstr, coveredContacts, clType, clService, supplyProgram, clReason, priorAuthNum,";
            string str5 = str4 + " lensService, frameService, contactService, conditionRelated, autoState, repair, repairReason, sameIllness, sameDate, unableToWork,";
            string str6 = str5 + " workStartDate, workEndDate, disability, referring, referringNPI, hospital, hospitalFromDate, hospitalToDate, related, relatedDate,";
            string str7 = str6 + " medicaidCode, medicaidRefNum, otherName, otherSex, otherGroupNum, otherPlanName, otherDOB, otherEmployer, calculated, lensType";
            string str8 = str7 + ", saveDate, whichLens, clModality)";
            // String flags go through validateBool(string), so "Y" gives 1 and anything else gives
            // 0 (a literal "null" stays null). The sameIllness, hospital and related flags come
            // from their dates: DateTime.MinValue means no date. For example, a
            // HospitalAdmissionDate of MinValue writes hospital=0. Edge, bevel, tint and thickness
            // come from the left-eye fields only. lensOptions[0..4] fill coatingAR, coatingSCR,
            // coatingUV, coatingMirror and coatingGlass.
            string str9 = str8 + " VALUES (" + validateBool(order.IsAnotherHealthPlan == "Y") + ", " + validateStr(order.PatientSecAuthorizationNum) + ", " + invoice.ToString() + ", " + validateStr(order.LabIDNumber) + ", " + validateStr(order.PrimaryDiagnosis) + ", " + validateStr(order.SecondaryDiagnosis) + ", " + validateStr(order.TertiaryDiagnosis) + ", " + validateStr(order.QuaternaryDiagnosis) + ", " + validateBool(order.ExamService) + ", " + validateStr(order.TypeOfExam) + ", " + validateStr(order.ExamCptCode) + ", " + validateBool(order.Refraction) + ", " + validateBool(order.Dilation) + ", " + validateStr(order.AmountPaid) + ", " + validateDate(medcompDate) + ", " + acctid.ToString() + ", " + validateStr(order.AuthorizationNumber) + ", " + validateStr(order.Lens.LensMaterialORlmt) + ", " + validateStr(order.Lens.LensStyleORlls) + ", " + validateStr(order.Lens.LensStyleNotListedORlln) + ", " + validateStr(order.Lens.EdgeLeft) + ", " + validateStr(order.Lens.BevelLeft) + ", " + validateStr(order.Lens.TintTypeLeft) + ", " + validateStr(order.Lens.TintColorLeft) + ", " + validateStr(order.Lens.TintColorNoteLeft) + ", " + validateStr(order.Lens.TintLevelLeft) + ", " + validateStr(order.Lens.TintPercentLeft) + ", " + validateStr(lensOptions[0]) + ", " + validateStr(lensOptions[1]) + ", " + validateStr(lensOptions[2]) + ", " + validateStr(lensOptions[3]) + ", " + validateStr(lensOptions[4]) + ", " + validateStr(order.Prescription.ThicknessCodeLeft) + ", " + validateStr(order.Prescription.ThicknessValueLeft) + ", " + validateStr(order.Lens.BaseCurveRight) + ", " + validateStr(order.Lens.BaseCurveLeft) + ", " + validateStr(order.Frame.FrameSource) + ", " + validateStr(order.Frame.FrameManufacturer) + ", " + validateStr(order.Frame.FrameCollection) + ", " + validateStr(order.Frame.FrameName) + ", " + validateStr(order.Frame.FrameColor) + ", " + validateStr(order.Frame.FrameType) + ", " + validateStr(order.Frame.FrameShape) + ", " + validateStr(order.Frame.FrameEyeSize) + ", " + validateStr(order.Frame.DistanceBetweenLenses) + ", " + validateStr(order.Frame.FrameTempleMeasurement) + ", " + validateStr(order.Frame.CMeasurement) + ", " + validateStr(order.Frame.BMeasurement) + ", " + validateStr(order.Frame.EDMeasurement) + ", " + validateStr(order.Frame.LabSpecialInstructions) + ", " + validateBool(order.Contacts.CoveredContactLensService) + ", " + validateStr(order.Contacts.ContactLensTypeLeft) + ", " + validateStr(order.Contacts.ContactLensServiceCode) + ", " + validateStr(order.Contacts.ContactLensSupplyProgram) + ", " + validateStr(order.Contacts.ElectiveContactLensReasonCode) + ", " + validateStr(order.PriorAuthApprovedNum) + ", " + validateBool(order.LensService) + ", " + validateBool(order.FrameService) + ", " + validateBool(order.ContactService) + ", " + conditionRelatedTo.ToString() + ", " + validateStr(order.AutoAccidentState) + ", " + validateBool(order.RepairOrReplacement) + ", " + validateStr(order.RepairOrReplacementNote) + ", " + validateBool(order.SameOrSimilarIllnessDate != DateTime.MinValue) + "," + validateDateTime(order.SameOrSimilarIllnessDate) + ", " + validateBool(order.UnableToWork == "Y") + "," + validateDateTime(order.UnableToWorkStartDate) + ", " + validateDateTime(order.UnableToWorkEndDate) + ", " + validateStr(order.DisabilityType) + ", " + validateStr(order.ReferringPhysicianName) + ", " + validateStr(order.ReferringPhysicianNPI) + "," + validateBool(order.HospitalAdmissionDate != DateTime.MinValue) + "," + validateDateTime(order.HospitalAdmissionDate) + ", " + validateDateTime(order.HospitalReleaseDate) + ", " + validateBool(order.DateOfCurrentIllness != DateTime.MinValue) + "," + validateDateTime(order.DateOfCurrentIllness) + ", " + validateStr(order.MedicaidResubmissionCode) + ", " + validateStr(order.ResubmissionReferenceNum) + ", " + validateStr(order.OtherInsuredName) + ", " + validateStr(order.OtherInsuredSex) + ", " + validateStr(order.OtherInsuredPolicyNum) + ", " + validateStr(order.OtherInsuredPlanName) + ", " + validateDateTime(order.OtherInsuredDOB) + ", " + validateStr(order.OtherInsuredEmployer) + ", " + validateBool(beenCalculated) + ", " + validateStr(order.Lens.LeftVisionType) + ", " + validateDate(order.SaveDate) + ", " + validateStr(order.WhichLens) + ", " + validateStr(order.Contacts.ModalityCode) + ")";
            // Exactly one inserted row counts as success; anything else returns 0 with the old
            // claim already gone if there was one.
            if (SqlHandler.MainDatabaseHandler().runUpdate(str9, false) != 1)
                return 0;
            VspClaim newData = (VspClaim)null;
            if (aLIsEnabled)
            {
                // The after-image mirrors the inserted values with id 0 until the real id is
                // known. Flags use a case-sensitive compare with "Y", so "y" is false. Unlike
                // validateBool(string), a "null" flag becomes false here rather than NULL.
                // OtherInsuredSex keeps only its first char, or '\0' when null or empty. Dates are
                // wrapped as non-null values, so MinValue is kept as a date.
                newData = new VspClaim(0, string.Equals(order.IsAnotherHealthPlan, "Y"), order.PatientSecAuthorizationNum, invoice, order.LabIDNumber, order.PrimaryDiagnosis, order.SecondaryDiagnosis, order.TertiaryDiagnosis, order.QuaternaryDiagnosis, string.Equals(order.ExamService, "Y"), order.TypeOfExam, order.ExamCptCode, string.Equals(order.Refraction, "Y"), string.Equals(order.Dilation, "Y"), order.AmountPaid, medcompDate, acctid, order.AuthorizationNumber, order.Lens.LensMaterialORlmt, order.Lens.LensStyleORlls, order.Lens.LensStyleNotListedORlln, order.Lens.EdgeLeft, order.Lens.BevelLeft, order.Lens.TintTypeLeft, order.Lens.TintColorLeft, order.Lens.TintColorNoteLeft, order.Lens.TintLevelLeft, order.Lens.TintPercentLeft, lensOptions[0], lensOptions[1], lensOptions[2], lensOptions[3], lensOptions[4], order.Prescription.ThicknessCodeLeft, order.Prescription.ThicknessValueLeft, order.Lens.BaseCurveRight, order.Lens.BaseCurveLeft, order.Frame.FrameSource, order.Frame.FrameManufacturer, order.Frame.FrameCollection, order.Frame.FrameName, order.Frame.FrameColor, order.Frame.FrameType, order.Frame.FrameShape, order.Frame.FrameEyeSize, order.Frame.DistanceBetweenLenses, order.Frame.FrameTempleMeasurement, order.Frame.CMeasurement, order.Frame.BMeasurement, order.Frame.EDMeasurement, order.Frame.LabSpecialInstructions, string.Equals(order.Contacts.CoveredContactLensService, "Y"), order.Contacts.ContactLensTypeLeft, order.Contacts.ContactLensServiceCode, order.Contacts.ContactLensSupplyProgram, order.Contacts.ElectiveContactLensReasonCode, order.PriorAuthApprovedNum, string.Equals(order.LensService, "Y"), string.Equals(order.FrameService, "Y"), string.Equals(order.ContactService, "Y"), conditionRelatedTo, order.AutoAccidentState, string.Equals(order.RepairOrReplacement, "Y"), order.RepairOrReplacementNote, order.SameOrSimilarIllnessDate != DateTime.MinValue, new DateTime?(order.SameOrSimilarIllnessDate), string.Equals(order.UnableToWork, "Y"), new DateTime?(order.UnableToWorkStartDate), new DateTime?(order.UnableToWorkEndDate), order.DisabilityType, order.ReferringPhysicianName, order.ReferringPhysicianNPI, order.HospitalAdmissionDate != DateTime.MinValue, new DateTime?(order.HospitalAdmissionDate), new DateTime?(order.HospitalReleaseDate), order.DateOfCurrentIllness != DateTime.MinValue, new DateTime?(order.DateOfCurrentIllness), order.MedicaidResubmissionCode, order.ResubmissionReferenceNum, order.OtherInsuredName, (string.IsNullOrEmpty(order.OtherInsuredSex) ? new char?() : new char?(order.OtherInsuredSex[0])) ?? '\0', order.OtherInsuredPolicyNum, order.OtherInsuredPlanName, new DateTime?(order.OtherInsuredDOB), order.OtherInsuredEmployer, beenCalculated, order.Lens.LeftVisionType, order.SaveDate, order.WhichLens);
            }
            int num2 = 0;
            // The new claim's id is taken as the largest id in the table, which relies on the row
            // just inserted having the largest id.
            DatabaseReader databaseReader3 = SqlHandler.MainDatabaseHandler().runQuery("SELECT max(id) FROM vsp_claims;");
            if (databaseReader3 != null && databaseReader3.Read())
            {
                // If nothing is read, num2 stays 0: the insert audit is skipped and the services
                // below are written with claim_id 0.
                num2 = databaseReader3.GetInt32(0, new int?());
            }
            DatabaseReader.close(databaseReader3);
            if (aLIsEnabled && newData != null && num2 > 0)
            {
                newData.id = num2;
                AuditLog_RecordAction.add<VspClaim>(newData.acctid, new long?((long)newData.id), "vsp_claims", 0L, str9, DataType.VspClaim, DataViewType.None, DataActionType.Insert, (VspClaim)null, newData);
            }
            // An empty service list skips this block and the method returns 1 with a claim and no
            // services.
            if (services.Count > 0)
            {
                // sqlCommand3 is reused as the prefix of a single-row insert; each service is sent
                // as its own statement.
                sqlCommand3 = "INSERT INTO vsp_claim_services (claim_id, code, fromDate, toDate, charges, dg1, dg2, dg3, dg4, emg, epsdt, pos, units, mods) VALUES ";
                // Counts services whose insert changed exactly one row; at least one is required.
                // For example, 3 services with 2 inserted still return 1.
                int num3 = 0;
                foreach (ProcedureService procedureService in services)
                {
                    VspClaimService newData2 = (VspClaimService)null;
                    if (aLIsEnabled)
                    {
                        string proSerCpt = procedureService.ProSerCPT;
                        DateTime? serviceFromDate = new DateTime?(procedureService.ServiceFromDate);
                        DateTime? serviceToDate = new DateTime?(procedureService.ServiceToDate);
                        string charges = procedureService.Charges;
                        // Each diagnosis pointer keeps its first char, or '\0' when empty, to fit
                        // the char fields of VspClaimService.
                        char dgpT1 = (string.IsNullOrEmpty(procedureService.DGpt1) ? new char?() : new char?(procedureService.DGpt1[0])) ?? '\0';
                        char dgpT2 = (string.IsNullOrEmpty(procedureService.DGpt2) ? new char?() : new char?(procedureService.DGpt2[0])) ?? '\0';
                        char dgpT3 = (string.IsNullOrEmpty(procedureService.DGpt3) ? new char?() : new char?(procedureService.DGpt3[0])) ?? '\0';
                        char dgpT4 = (string.IsNullOrEmpty(procedureService.DGpt4) ? new char?() : new char?(procedureService.DGpt4[0])) ?? '\0';
                        bool emg = string.Equals(procedureService.EMG, "Y");
                        bool epsdt = string.Equals(procedureService.EPSDT, "Y");
                        string pos = procedureService.POS;
                        string units = procedureService.Units;
                        string cptModifier = procedureService.CPTModifier;
                        newData2 = new VspClaimService(0, num2, proSerCpt, serviceFromDate, serviceToDate, charges, dgpT1, dgpT2, dgpT3, dgpT4, emg, epsdt, pos, units, cptModifier);
                    }
                    // Every row is tied to num2, the claim id read back above.
                    string sqlCommand2 = sqlCommand3 + "(" + num2.ToString() + ", " + validateStr(procedureService.ProSerCPT) + ", " + validateDate(procedureService.ServiceFromDate) + ", " + validateDate(procedureService.ServiceToDate) + ", " + validateStr(procedureService.Charges) + ", " + validateStr(procedureService.DGpt1) + ", " + validateStr(procedureService.DGpt2) + ", " + validateStr(procedureService.DGpt3) + ", " + validateStr(procedureService.DGpt4) + ", " + validateBool(procedureService.EMG) + ", " + validateBool(procedureService.EPSDT) + ", " + validateStr(procedureService.POS) + ", " + validateStr(procedureService.Units) + ", " + validateStr(procedureService.CPTModifier) + ")";
                    int num4 = SqlHandler.MainDatabaseHandler().runUpdate(sqlCommand2, false);
                    // A failed service insert is not counted and the loop goes on with the next
                    // service.
                    if (num4 == 1)
                    {
                        ++num3;
                        if (aLIsEnabled && newData2 != null)
                        {
                            // After each insert, the largest id for this claim is taken as the id
                            // of the row just added.
                            DatabaseReader databaseReader4 = SqlHandler.MainDatabaseHandler().runQuery("select max(id) from vsp_claim_services where claim_id=" + num2.ToString());
                            if (databaseReader4 != null && databaseReader4.Read())
                            {
                                newData2.id = databaseReader4.GetInt32(0, new int?());
                                DatabaseReader.close(databaseReader4);
                            }
                            else
                            {
                                DatabaseReader.close(databaseReader4);
                                // Returning here leaves earlier services saved and later ones
                                // unsaved.
                                return 0;
                            }
                            AuditLog_RecordAction.add<VspClaimService>(acctid, new long?((long)newData2.id), "vsp_claim_services", 0L, sqlCommand2, DataType.VspClaimService, DataViewType.None, DataActionType.Insert, newData2);
                        }
                    }
                }
                if (num3 < 1)
                    return 0;
            }
            return 1;
        }

        /// <summary>
        /// Inserts one response row with transactionDate set to now() and patid set to acctid, and
        /// returns the runUpdate count (1 on success). With auditing on and one row inserted, it
        /// reads back the newest matching id and date for the after-image. If that read fails, it
        /// returns the count without an audit entry.
        /// </summary>
        public int saveClaimReponse(SubmitOrderClaim response, int acctid)
        {
            string sqlCommand = "INSERT INTO vsp_claim_response (authNumber, orderType, orderStatus, message, doctorServiceReport, packingSlipReport, transactionDate, patid) VALUES (";
            string str1 = sqlCommand + validateStr(response.AuthorizationNumber) + ", " + validateStr(response.OrderType) + ", " + validateStr(response.OrderStatus) + ", " + validateStr(response.Message) + ", " + validateStr(response.DoctorServiceReport) + ", " + validateStr(response.PackingSlipReport) + ", now(), " + acctid.ToString() + ")";
            bool flag = AuditLog_Status.auditLogIsEnabled();
            int num = SqlHandler.MainDatabaseHandler().runUpdate(str1, false);
            if (flag && num == 1)
            {
                int? nullable = new int?();
                VspClaimResponse newData = new VspClaimResponse(nullable, response.AuthorizationNumber, response.OrderType, response.OrderStatus, response.Message, response.DoctorServiceReport, response.PackingSlipReport, new DateTime?(), acctid);
                // The filters plus the group by on the same three columns give at most one group,
                // and max(id) picks the newest matching response.
                DatabaseReader databaseReader = SqlHandler.MainDatabaseHandler().runQuery("select max(id), transactionDate from vsp_claim_response where authNumber=" + validateStr(response.AuthorizationNumber) + " and orderType=" + validateStr(response.OrderType) + " and orderStatus=" + validateStr(response.OrderStatus) + " and patid=" + acctid.ToString() + " group by authNumber, orderType, orderStatus");
                if (databaseReader != null && databaseReader.Read())
                {
                    newData.id = new int?(databaseReader.GetInt32(0, new int?()));
                    newData.transactionDate = getDate(databaseReader, 1, new int?());
                    DatabaseReader.close(databaseReader);
                }
                else
                {
                    DatabaseReader.close(databaseReader);
                    return num;
                }
                AuditLog_RecordAction.add<VspClaimResponse>(acctid, newData.id, "vsp_claim_response", 0L, str1, DataType.VspClaimResponse, DataViewType.None, DataActionType.Insert, newData);
            }
            return num;
        }

        /// <summary>
        /// Turns "=null " into " is null " because an = comparison with NULL never matches in SQL.
        /// For example, "where x=null and y=1" becomes "where x is null and y=1". Only "=null"
        /// followed by a space is matched, so "= null " or "=null" at the end of the string are
        /// left as they are.
        /// </summary>
        public static string accountForNulls(string query)
        {
            return query.Replace("=null ", " is null ");
        }

        /// <summary>
        /// Turns a nullable bool into a SQL literal: no value gives "null", true gives "1" and
        /// false gives "0".
        /// </summary>
        public string validateBool(bool? value)
        {
            if (!value.HasValue)
                return "null";
            if (value.Value)
                return "1";
            else
                return "0";
        }

        /// <summary>
        /// A literal "null" passes through unchanged and only an exact "Y" gives "1". Null, "y",
        /// "N" and every other string give "0".
        /// </summary>
        public string validateBool(string value)
        {
            if (value == "null")
                return value;
            if (value == "Y")
                return "1";
            else
                return "0";
        }

        /// <summary>
        /// The row count is ignored, so callers get no sign of failure.
        /// </summary>
        internal void clearVspLists()
        {
            string sqlCommand = "TRUNCATE TABLE vsp_lists;";
            SqlHandler.MainDatabaseHandler().runUpdate(sqlCommand, false);
        }

        public void createUserLogTable(int userLogCount)
        {
            // The table name is user_log plus the count; for example, 3 gives user_log3. logid
            // auto-increments and the other columns have defaults, so addUserLog can fill only
            // some of them.
            runUpdateCreateTable("create table user_log" + userLogCount.ToString() + " (logid bigint(20) default null auto_increment,day date not null default '1000-01-01',time time not null default '00:00:00',action int(11) not null default 0,subaction int(11) not null default 0,empid int(11) default null,computer varchar(100) default null,notes text default null,acctid int(10) unsigned default null,warn tinyint(3) unsigned default null,primary key (logid)) TYPE=MyISAM;");
        }

        /// <summary>
        /// Appends one row to the current user_log table named through Userlognum. Negative empid
        /// or subaction values are stored as 0. Notes longer than 150 chars are cut to the first
        /// 150. Both day and time take now(), and the result is true only when exactly one row is
        /// inserted.
        /// </summary>
        public bool addUserLog(int action, int subaction, int empid, string notes, string computer, int acctid, short warn = 1)
        {
            if (empid < 0)
                empid = 0;
            if (subaction < 0)
                subaction = 0;
            if (notes != (string)null && notes.Length > 150)
                notes = notes.Substring(0, 150);
            string sqlCommand = new StringBuilder().Append("insert into user_log" + Userlognum + " (day,time,action,subaction,empid,notes,computer,acctid, warn) values (now(),now(),").Append(action).Append(',').Append(subaction).Append(',').Append(empid).Append(',').Append(validateStr(notes)).Append(',').Append(validateStr(computer)).Append(',').Append(acctid).Append(',').Append((int)warn).Append(')').ToString();
            if (SqlHandler.MainDatabaseHandler().runUpdate(sqlCommand, false) == 1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Computed at most once: the flag is checked again inside the lock so that only the first
        /// caller runs getUserLogFileNumber. A value already in userlognum is kept. An empty string
        /// selects the base user_log table.
        /// </summary>
        public string Userlognum
        {
            get
            {
                if (!userlognum_isInit)
                {
                    lock (userlognum_lockObj)
                    {
                        if (!userlognum_isInit)
                        {
                            if (userlognum == null)
                                userlognum = getUserLogFileNumber();
                            userlognum_isInit = true;
                        }
                    }
                }
                return userlognum;
            }
        }

        /// <summary>
        /// INI setting 59 holds the number of the current user_log table, and "0" stands for the
        /// unnumbered table. A missing setting is written back as "0". The setting must parse as an
        /// int because it is incremented when the table rolls over.
        /// </summary>
        private string getUserLogFileNumber()
        {
            string iniFileValue = getINIdata(59);
            if (string.IsNullOrEmpty(iniFileValue))
            {
                updateINIFile(59, 1, "0");
                iniFileValue = "0";
            }
            if (iniFileValue == "0")
                userlognum = "";
            else
                userlognum = iniFileValue;
            // A negative size, or a remaining headroom of 500,000,000 or less, starts a new table.
            // For example, with max_file_size 4,000,000,000 and a current size of 3,600,000,000,
            // the headroom is 4,000,000,000 − 3,600,000,000 − 500,000,000 = −100,000,000, so the
            // table rolls over.
            long currUserLogSize = getTableSize("user_log" + userlognum);
            long maxSize = DataBean.max_file_size;
            long nextUserLogSize = maxSize - currUserLogSize - 500000000;
            if (currUserLogSize < 0 || nextUserLogSize <= 0)
            {
                // The next number is the stored value plus one, so "0" leads to user_log1 and "4"
                // to user_log5.
                int newUserLogCount = int.Parse(iniFileValue) + 1;
                bool Error = false;
                string ErrorMessage = null;
                // Called with user_log as the source and the numbered name as the target.
                int rowsAffected = createTableFromFullTable("user_log", "user_log" + newUserLogCount.ToString(), false, new ExternalDB?(), out Error, out ErrorMessage);
                if (Error)
                {
                    // If the table already exists it is used as it is, but INI setting 59 is left
                    // unchanged. Any other error shows a message and keeps the current suffix.
                    if (ErrorMessage != (string)null && ErrorMessage.Contains("exists"))
                    {
                        userlognum = newUserLogCount.ToString();
                    }
                    else
                        MessageBox.Show("Unable to create user_log" + newUserLogCount.ToString() + ". Please contact customer support. " + ErrorMessage);
                }
                else
                {
                    userlognum = newUserLogCount.ToString();
                    // Only a newly created table advances the stored number, so later starts begin
                    // from it.
                    updateINIFile(59, 1, newUserLogCount.ToString());
                }
            }
            // The field is assigned along the way as well as returned, so Userlognum sees the same
            // value.
            return userlognum;
        }
    }

}
