/*
 * Reads VSP claim, claim-response and eligibility records for an account from the main database
 * and maps their columns, by ordinal position, into the order, service, response and benefit
 * objects. Each method follows one pattern: build the SQL text, create an audit-log entry for the
 * query, run it, and, if no row comes back, close the reader and return an empty result with the
 * out audit wrapper left null. Otherwise the wrapper is handed out and rows are read in a do/while
 * loop, because the first Read in the emptiness check has already moved onto row one.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using NORMETO.VSP;
using static normeto.libs.NORMETOAdmin;
using System.Data;

namespace normeto.libs
{
    public partial class DataBean
    {        
        /// <summary>
        /// Loads the claim for an account and authorization number into a VSPOrderProperties and
        /// fills the ref arguments from the same row. It then appends the claim's service lines to
        /// the caller's services list; the list is never cleared, so existing entries are kept.
        /// When no claim row exists, the ref arguments are left unchanged and alAddWrap stays null.
        /// </summary>
        public VSPOrderProperties getClaim(int acctid, string authNum, ref int invoice, ref Nullable<DateTime> medcompDate, ref List<ProcedureService> services, ref bool beenCalculated, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            #region init
            alAddWrap = null;

            string sqlString = "SELECT * FROM vsp_claims WHERE acctid=" + acctid.ToString() + " AND authNumber=" + validateStr(authNum);
            // The audit entry is created before the query runs, so it is recorded even when no
            // claim is found; it is only passed to the caller on success.
            AuditLog_RecordAction.AddWrapper tmpAddWrap = AuditLog_RecordAction.add(acctid, null, "vsp_claims", 0, DataType.VspOrderProperties, sqlString, DataActionType.Query);
            AuditLog_RecordAction.AddWrapper.set(tmpAddWrap, "VSP Claim");

            #endregion

            DatabaseReader dbReader = SqlHandler.MainDatabaseHandler().runQuery(sqlString);
            if (dbReader == null || !dbReader.Read())
            {
                DatabaseReader.close(dbReader);
                // A fresh, empty order is returned here rather than null, so callers cannot tell
                // "not found" apart from the result alone, only from alAddWrap being null.
                return new VSPOrderProperties();
            }

            alAddWrap = tmpAddWrap;
            #region get order

            int claimid = 0;
            VSPOrderProperties order = new VSPOrderProperties();
            
            // Every matching row is read in turn: each extra row overwrites the scalar fields,
            // appends five more lens options, and leaves claimid holding the last row's id.
            do
            {
                #region order
                // Columns are read by position, so this mapping depends on the exact column order
                // of vsp_claims under SELECT *.
                claimid = dbReader.GetInt32(0);
                // Boolean columns are turned into "Y"/"N" strings, the form the order object
                // stores them in.
                order.IsAnotherHealthPlan = dbReader.GetBoolean(1) ? "Y" : "N";
                order.PatientSecAuthorizationNum = getString(dbReader, 2);
                invoice = dbReader.GetInt32(3);
                order.LabIDNumber = getString(dbReader, 4);
                order.PrimaryDiagnosis = getString(dbReader, 5);
                order.SecondaryDiagnosis = getString(dbReader, 6);
                order.TertiaryDiagnosis = getString(dbReader, 7);
                order.QuaternaryDiagnosis = getString(dbReader, 8);
                order.ExamService = dbReader.GetBoolean(9) ? "Y" : "N";
                order.TypeOfExam = getString(dbReader, 10);
                order.ExamCptCode = getString(dbReader, 11);
                order.Refraction = dbReader.GetBoolean(12) ? "Y" : "N";
                order.Dilation = dbReader.GetBoolean(13) ? "Y" : "N";
                order.AmountPaid = getString(dbReader, 14);
                medcompDate = getDate(dbReader, 15);
                order.AuthorizationNumber = getString(dbReader, 17);                
                order.Lens.LensMaterialORlmt = getString(dbReader, 18);
                order.Lens.LensStyleORlls = getString(dbReader, 19);
                order.Lens.LensStyleNotListedORlln = getString(dbReader, 20);
                order.Lens.EdgeLeft = getString(dbReader, 21);
                order.Lens.BevelLeft = getString(dbReader, 22);
                order.Lens.TintTypeLeft = getString(dbReader, 23);
                order.Lens.TintColorLeft = getString(dbReader, 24);
                order.Lens.TintColorNoteLeft = getString(dbReader, 25);
                order.Lens.TintLevelLeft = getString(dbReader, 26);
                order.Lens.TintPercentLeft = getString(dbReader, 27);
                // Columns 28 to 32 each become a lens option carrying only its code; the other
                // three constructor arguments are null.
                order.Lens.LensOptions.Add(new LensOptionInfo(getString(dbReader, 28), null, null, null));
                order.Lens.LensOptions.Add(new LensOptionInfo(getString(dbReader, 29), null, null, null));
                order.Lens.LensOptions.Add(new LensOptionInfo(getString(dbReader, 30), null, null, null));
                order.Lens.LensOptions.Add(new LensOptionInfo(getString(dbReader, 31), null, null, null));
                order.Lens.LensOptions.Add(new LensOptionInfo(getString(dbReader, 32), null, null, null)); 
                order.Prescription.ThicknessCodeLeft = getString(dbReader, 33);
                order.Prescription.ThicknessValueLeft = getString(dbReader, 34);
                order.Lens.BaseCurveLeft = getString(dbReader, 35);
                order.Lens.BaseCurveRight = getString(dbReader, 36);
                order.Frame.FrameSource = getString(dbReader, 37);
                order.Frame.FrameManufacturer = getString(dbReader, 38);
                order.Frame.FrameCollection = getString(dbReader, 39);
                order.Frame.FrameName = getString(dbReader, 40);
                order.Frame.FrameColor = getString(dbReader, 41);
                order.Frame.FrameType = getString(dbReader, 42);
                order.Frame.FrameShape = getString(dbReader, 43);
                order.Frame.FrameEyeSize = getString(dbReader, 44);
                order.Frame.DistanceBetweenLenses = getString(dbReader, 45);
                order.Frame.FrameTempleMeasurement = getString(dbReader, 46);
                order.Frame.CMeasurement = getString(dbReader, 47);
                order.Frame.BMeasurement = getString(dbReader, 48);
                order.Frame.EDMeasurement = getString(dbReader, 49);
                order.Frame.LabSpecialInstructions = getString(dbReader, 50);
                order.Contacts.CoveredContactLensService = dbReader.GetBoolean(51) ? "Y" : "N";
                // Elective is always the inverse of covered, both taken from column 51, so exactly
                // one of the two is "Y".
                order.Contacts.ElectiveContactLensService = dbReader.GetBoolean(51) ? "N" : "Y";
                order.Contacts.ContactLensTypeLeft = getString(dbReader, 52);
                order.Contacts.ContactLensServiceCode = getString(dbReader, 53);
                order.Contacts.ContactLensSupplyProgram = getString(dbReader, 54);
                order.Contacts.ElectiveContactLensReasonCode = getString(dbReader, 55);
                order.PriorAuthApprovedNum = getString(dbReader, 56);
                order.LensService = dbReader.GetBoolean(57) ? "Y" : "N";
                order.FrameService = dbReader.GetBoolean(58) ? "Y" : "N";
                order.ContactService = dbReader.GetBoolean(59) ? "Y" : "N";
                order.PatientsCondRelateOtherAccident = getString(dbReader, 60);
                order.AutoAccidentState = getString(dbReader, 61);
                order.RepairOrReplacement = dbReader.GetBoolean(62) ? "Y" : "N";
                order.RepairOrReplacementNote = getString(dbReader, 63);
                // Each optional date is guarded by a preceding boolean column; when that flag is
                // false, the date field keeps its default value and the date column is not read.
                if( dbReader.GetBoolean(64) ) 
                    order.SameOrSimilarIllnessDate = dbReader.GetDateTime(65);
                // The unable-to-work start and end dates share the flag in column 66 and are set
                // together.
                if( dbReader.GetBoolean(66) )
                {
                    order.UnableToWorkStartDate = dbReader.GetDateTime(67);
                    order.UnableToWorkEndDate = dbReader.GetDateTime(68);
                }
                order.DisabilityType = getString(dbReader, 69);
                order.ReferringPhysicianName = getString(dbReader, 70);
                order.ReferringPhysicianNPI = getString(dbReader, 71);
                if( dbReader.GetBoolean(72) )
                {
                    order.HospitalAdmissionDate = dbReader.GetDateTime(73);
                    order.HospitalReleaseDate = dbReader.GetDateTime(74);
                }
                if( dbReader.GetBoolean(75) )
                {
                    order.DateOfCurrentIllness = dbReader.GetDateTime(76);
                }
                order.MedicaidResubmissionCode = getString(dbReader, 77);
                order.ResubmissionReferenceNum = getString(dbReader, 78);
                order.OtherInsuredName = getString(dbReader, 79);
                order.OtherInsuredSex = getString(dbReader, 80);
                order.OtherInsuredPolicyNum = getString(dbReader, 81);
                order.OtherInsuredPlanName = getString(dbReader, 82);
                // The other insured's birth date is gated by column 1, the same flag that sets
                // IsAnotherHealthPlan, not by a flag of its own.
                if( dbReader.GetBoolean(1) ) 
                    order.OtherInsuredDOB = dbReader.GetDateTime(83);
                order.OtherInsuredEmployer = getString(dbReader, 84);
                // beenCalculated is passed back through the ref argument rather than stored on the
                // order.
                beenCalculated = dbReader.GetBoolean(85);
                order.Lens.LeftVisionType = getString(dbReader, 86);
                order.SaveDate = dbReader.GetDateTime(87);
                order.WhichLens = getString(dbReader, 88);
                order.Contacts.ModalityCode = getString(dbReader, 89);
                #endregion
            } while (dbReader.Read());

            dbReader.Close();
            #endregion
            #region services

            // Services are looked up by the id of the last claim row read above, so with several
            // claim rows only the final claim's services are loaded.
            sqlString = "SELECT * FROM vsp_claim_services WHERE claim_id=" + claimid.ToString();

            dbReader = SqlHandler.MainDatabaseHandler().runQuery(sqlString);
            if (dbReader == null || !dbReader.Read())
            {
                DatabaseReader.close(dbReader);
            }
            else
            {
                do
                {
                    // The constructor's arguments are not in column order: column 5 goes eighth,
                    // 12 goes ninth, and the flags in 11 and 10 come before 13 and 14, so any
                    // change to the constructor must keep this mapping.
                    services.Add(new ProcedureService(getString(dbReader, 2),
                        dbReader.GetDateTime(3),
                        dbReader.GetDateTime(4),
                        getString(dbReader, 6),
                        getString(dbReader, 7),
                        getString(dbReader, 8),
                        getString(dbReader, 9),
                        getString(dbReader, 5),
                        getString(dbReader, 12),
                        dbReader.GetBoolean(11) ? "Y" : "N",
                        dbReader.GetBoolean(10) ? "Y" : "N",
                        getString(dbReader, 13),
                        getString(dbReader, 14)));
                } while (dbReader.Read());
            }
            dbReader.Close();

            #endregion

            return order;
        }

        /// <summary>
        /// Returns one column, chosen by reportType, from the claim response with the given
        /// authorization number, or an empty string when reportType is rejected or no row matches.
        /// Only the first matching row is read.
        /// </summary>
        public string getClaimReport(string authNumber, string reportType, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;

            // reportType is inserted into the SQL as a column name, not as a quoted value, so it
            // is accepted only as a plain identifier such as "responseXml"; input like "a, b" or
            // "x;" fails the pattern and returns empty with no query and no audit entry.
            if (reportType == null || !Regex.IsMatch(reportType, "^[A-Za-z_][A-Za-z0-9_]*$"))
                return string.Empty;

            string sqlString = "SELECT id, patid, " + reportType + " FROM vsp_claim_response WHERE authNumber=";
            sqlString += validateStr(authNumber);

            DatabaseReader dbReader = SqlHandler.MainDatabaseHandler().runQuery(sqlString);
            if (dbReader == null || !dbReader.Read())
            {
                DatabaseReader.close(dbReader);
                // With no row there is no patient id, so the audit entry is written with account 0
                // and no record id, and it is not returned to the caller.
                AuditLog_RecordAction.add(0, null, "vsp_claim_response", 0, DataType.VspClaimResponse, sqlString, DataActionType.Query);
                
                return string.Empty;
            }

            // The record id is read as a 32-bit integer and widened to long for the audit call.
            long id = dbReader.GetInt32(0);
            int acctid = dbReader.GetInt32(1);
            string xml = getString(dbReader, 2);
            dbReader.Close();

            // The audit entry is created only after the read, because it needs the patient id and
            // record id taken from the row.
            alAddWrap = AuditLog_RecordAction.add(acctid, id, "vsp_claim_response", 0, DataType.VspClaimResponse, sqlString, DataActionType.Query);
            AuditLog_RecordAction.AddWrapper.set(alAddWrap, "VSP Claim Response report");

            return xml;
        }

        /// <summary>
        /// Lists the claim responses stored for an account, newest transaction first, or an empty
        /// list when there are none.
        /// </summary>
        public List<SubmitOrderClaim> getClaimResponses(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;

            string sqlString = "SELECT authNumber, orderStatus, message, transactionDate, patid FROM vsp_claim_response WHERE patid=";
            sqlString += acctid.ToString();
            // Sorting in SQL makes the list come back with the latest transaction at index 0.
            sqlString += " ORDER BY transactionDate DESC";
            AuditLog_RecordAction.AddWrapper tmpAddWrap = AuditLog_RecordAction.add(acctid, null, "vsp_claim_response", 0, DataType.VspClaimResponse, sqlString, DataActionType.Query);
            AuditLog_RecordAction.AddWrapper.set(tmpAddWrap, "VSP Claim Responses");
            
            DatabaseReader dbReader = SqlHandler.MainDatabaseHandler().runQuery(sqlString);
            if (dbReader == null || !dbReader.Read())
            {
                DatabaseReader.close(dbReader);
                return new List<SubmitOrderClaim>();
            }

            alAddWrap = tmpAddWrap;

            List<SubmitOrderClaim> soClaims = new List<SubmitOrderClaim>();
            SubmitOrderClaim soClaim;
            do 
            {
                soClaim = new SubmitOrderClaim();
                // Only the first four selected columns are copied; the authorization number lets a
                // caller fetch a full report through getClaimReport.
                soClaim.AuthorizationNumber = getString(dbReader, 0);
                soClaim.OrderStatus = getString(dbReader, 1);
                soClaim.Message = getString(dbReader, 2);
                soClaim.TransactionDate = dbReader.GetDateTime(3);

                soClaims.Add(soClaim);
            }
            while (dbReader.Read());
            dbReader.Close();

            return soClaims;
        }

        /// <summary>
        /// Lists the eligibility checks for an account as pairs of id and transaction date. With
        /// mostRecent false, the optional start and end dates bound the transaction date
        /// inclusively, and the order of the rows is left to the database. With mostRecent true,
        /// the date bounds are ignored and the rows are sorted newest first.
        /// </summary>
        public List<MemberBenefit> getEligibility(int acctid, Nullable<DateTime> startDate, Nullable<DateTime> endDate, bool mostRecent, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            string sqlString = "SELECT id, transactionDate FROM vsp_eligibility WHERE acctid=" + acctid.ToString();
            if (!mostRecent)
            {
                // Each bound is added only when it has a value, so with a start date and no end
                // date the query is "... WHERE acctid=N AND transactionDate >= <start>", and with
                // neither it returns every row for the account.
                if (startDate.HasValue) sqlString += " AND transactionDate >= " + validateDate(startDate);
                if (endDate.HasValue) sqlString += " AND transactionDate <= " + validateDate(endDate);
            }
            else
            {
                // No row limit is applied: every row is still returned, with the latest
                // transaction first, and ties on the date are broken by the higher id, so the
                // caller takes index 0 as the most recent.
                sqlString += " ORDER BY transactionDate DESC, id DESC";
            }
            // Unlike the other lookups here, this audit entry is given no description through
            // AddWrapper.set.
            AuditLog_RecordAction.AddWrapper tmpAddWrap = AuditLog_RecordAction.add(acctid, null, "vsp_eligibility", 0, DataType.VspEligibility, sqlString, DataActionType.Query);
            
            DatabaseReader dbReader = SqlHandler.MainDatabaseHandler().runQuery(sqlString);
            if (dbReader == null || !dbReader.Read())
            {
                DatabaseReader.close(dbReader);
                return new List<MemberBenefit>();
            }

            alAddWrap = tmpAddWrap;

            List<MemberBenefit> memberBenefits = new List<MemberBenefit>();
            do
            {
                int id = dbReader.GetInt32(0);
                DateTime transactionDate = dbReader.GetDateTime(1);
                memberBenefits.Add(new MemberBenefit(id, transactionDate));
            }
            while (dbReader.Read());
            dbReader.Close();

            return memberBenefits;
        }
    }
}
