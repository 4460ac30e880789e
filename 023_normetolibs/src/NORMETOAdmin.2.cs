using System;

using System.Collections.Generic;


using System.Linq;


using System.Text;

using System.Data;


using NORMETO.VSP;

using NORMETO.VSP.Interface;


namespace normeto.libs {
    /// <summary>

    /// This class is an easy way to grab a list, it's up to date. (keeps track of the versions downloaded) and the user's saved entries

    /// </summary>

    public partial class NORMETOAdmin : IAdmin {

        /// <summary>

        /// grabs the list and handles ALL checks, always up to date

        /// </summary>

        /// <param name="num">The number of the list you are adding to your combobox</param>

        public DownloadCollection getList(int num) {

            // Out-of-range numbers give an empty collection instead of throwing. 6, 7, 14, 18 and
            // 33 are always empty. 0, 1 and any number above 34 that is still in range fall to the
            // default and load the list named in listsdb.
            if (num < 0 || num >= listsdb.Length)
                return new DownloadCollection();
            switch (num) {
                case 2:
                    return getList_LensType();
                case 3:
                    return getList_Relation();
                case 4:
                    return getList_LensMaterial();
                case 5:
                    return getList_LensStyle();
                case 6:
                    return new DownloadCollection();
                case 7:
                    return new DownloadCollection();
                case 8:
                    return getList_Tints();
                case 9:
                    return getList_TintType();
                case 10:
                    return getList_TintSamples();
                case 11:
                    return getList_Bevel();
                case 12:
                    return getList_Edge();
                case 13:
                    return getList_Thickness();
                case 14:
                    return new DownloadCollection();
                case 15:
                    return getList_CLMaterial();
                case 16:
                    return getList_CLReasons();
                case 17:
                    return getList_CLServices();
                case 18:
                    return new DownloadCollection();
                case 19:
                    return getList_ExamType();
                case 20:
                    return getList_ExamCPT();
                case 21:
                    return getList_FrameSupplier();
                case 22:
                    return getList_FrameType();
                case 23:
                    return getList_FrameShape();
                case 24:
                    return getList_ARCoating();
                case 25:
                    return getList_SCRCoating();
                case 26:
                    return getList_GlassCoating();
                case 27:
                    return getList_MirrorSkiCoating();
                case 28:
                    return getList_UVCoating();
                case 29:
                    return getList_PressOnPrism();
                case 30:
                    return getList_NosePads();
                case 31:
                    return getList_SlabOff();
                case 32:
                    return getList_ContactLens_Manufacturers();
                case 33:
                    return new DownloadCollection();
                case 34:
                    return getList_CLModality();
                default:
                    // Reached only for numbers without a case. The bounds check above keeps
                    // listsdb[num] in range.
                    return Data.getList(listsdb[num]);
            }
        }

        /// <summary>

        /// Delete a specified authorization from the database.

        /// </summary>

        /// <param name="authID">The Authorization ID (int).</param>

        /// <returns>The authorization ID that was deleted (int).</returns>

        public int deleteAuthorization(String authID) {

            return Data.deleteAuthorization(authID);

        }

        /// <summary>

        /// Delete a specified VSP Authorization from the database.

        /// </summary>

        /// <param name="authID">The VSP Authorization ID (int).</param>

        /// <returns>The authorization ID that was deleted (int).</returns>

        public int deleteVSP_Authorization(String authID) {

            // Uses the same data-layer call as deleteAuthorization, so both methods act the same
            // way for a given ID.
            return Data.deleteAuthorization(authID);

        }

        /// <summary>

        /// Get the Authorization's saved order.

        /// </summary>

        /// <param name="authID">The Authorization ID (int).</param>

        /// <returns>The Authorization saved order; NULL if it does not exist (DataSet).</returns>

        public System.Data.DataSet getAuthorization_AllFields(String authID, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList) {

            return Data.getAuthorization_AllFields(authID, out alAddWrapList);

        }

        /// <summary>

        /// Gets an authorization from the database record.

        /// </summary>

        /// <param name="authID">The authorization ID (string).</param>

        /// <returns>True if the patient's eligibility is valid (boolean).</returns>

        public Boolean getAuthorizationInfo(String authID, String memberID, DateTime date) {

            return (false);

        }

        /// <summary>

        /// Get the list of authorizations from VSP for the specified account.

        /// </summary>

        /// <param name="acctid">The Account ID.</param>

        /// <returns>A list of authorizations if exists; NULL otherwise.</returns>

        public List<AuthorizeMember> getAuthorizations(Int32 acctid, out AuditLog_RecordAction.AddWrapper alAddWrap) {

            // Null for both dates and false for includeSubmitted.
            return getAuthorizations(acctid, null, null, false, out alAddWrap);

        }

        /// <summary>

        /// Get the list of authorizations from VSP for the specified account for the specified time range.

        /// </summary>

        /// <param name="acctid">The Account ID (int).</param>

        /// <param name="fromDate">Check the service date on which the service was performed, start date.</param>

        /// <param name="toDate">Check the service date on which the service was performed, end date.</param>

        /// <param name="includeSubmitted">Include previously submitted results.</param>

        /// <returns>A list of authorizations if exists; NULL otherwise.</returns>

        public List<AuthorizeMember> getAuthorizations(Int32 acctid, DateTime? fromDate, DateTime? toDate, Boolean includeSubmitted, out AuditLog_RecordAction.AddWrapper alAddWrap) {

            return Data.getAuthorizations(acctid, fromDate, toDate, includeSubmitted, out alAddWrap);

        }

        /// <summary>

        /// Get an authorization.

        /// </summary>

        /// <param name="authID">The authorization ID (int).</param>

        /// <returns>An authorization if exists; NULL otherwise.</returns>

        public AuthorizeMember getAuthorization(String authID, out AuditLog_RecordAction.AddWrapper alAddWrap) {

            return Data.getAuthorization(authID, out alAddWrap);

        }

        /// <summary>

        /// Get the report for the authorization.

        /// </summary>

        /// <param name="authID">The authorization ID (string).</param>

        /// <param name="reportType">The report type (string).</param>

        /// <returns>The example report if exists; NULL otherwise (string).</returns>

        public String getAuthReport(String authID, String reportType, out AuditLog_RecordAction.AddWrapper alAddWrap) {

            return Data.getAuthReport(authID, reportType, out alAddWrap);

        }

        /// <summary>

        /// Get the list of services for the specified authorization.

        /// </summary>

        /// <param name="authID">The authorization ID (int).</param>

        /// <returns>A list of services if exists; NULL otherwise.</returns>

        public List<Service> getAuthServices(String authID, out AuditLog_RecordAction.AddWrapper alAddWrap) {

            return Data.getAuthServices(authID, out alAddWrap);

        }

        /// <summary>

        /// Gets benefits of an eligibility.

        /// </summary>

        /// <param name="elig_id">The eligibility ID as determined by the knoptix system.</param>

        /// <returns>list of benefits for the specified eligibility; NULL otherwise (List(Of Benefit)).</returns>

        public List<Benefit> getBenefits(Int32 elig_id, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList) {

            return Data.getBenefits(elig_id, out alAddWrapList);

        }

        /// <summary>

        /// Need to retrieve the things that have to be passed in by reference

        /// </summary>

        /// <param name="acctid"></param>

        /// <param name="invoice"></param>

        /// <param name="medcompDate"></param>

        /// <param name="services"></param>

        /// <param name="beenCalculated"></param>

        /// <returns></returns>

        public VSPOrderProperties getClaim(Int32 acctid, String authNum, ref int invoice, ref DateTime? medcompDate, ref List<ProcedureService> services, ref bool beenCalculated, out AuditLog_RecordAction.AddWrapper alAddWrap) {

            return Data.getClaim(acctid, authNum, ref invoice, ref medcompDate, ref services, ref beenCalculated, out alAddWrap);

        }

        /// <summary>

        /// Get the report for the claim.

        /// </summary>

        /// <param name="authNumber">The claim's authorization number (string).</param>

        /// <param name="reportType">The report type (string).</param>

        /// <returns>The example report if exists; NULL otherwise (string).</returns>

        public String getClaimReport(String authNumber, String reportType, out AuditLog_RecordAction.AddWrapper alAddWrap) {

            return Data.getClaimReport(authNumber, reportType, out alAddWrap);

        }

        /// <summary>

        /// Get the list of responses for the specified account.

        /// </summary>

        /// <param name="acctid">The Account ID, if != 0; otherwise all saved submissions.</param>

        /// <returns>A list of submitted claims if exists; NULL otherwise.</returns>

        public List<SubmitOrderClaim> getClaimResponses(Int32 acctid, out AuditLog_RecordAction.AddWrapper alAddWrap) {

            return Data.getClaimResponses(acctid, out alAddWrap);

        }

        /// <summary>

        /// Get the list eligibilities within a specified time range.

        /// </summary>

        /// <param name="acctid">The Account ID (int).</param>

        /// <param name="startDate">The start date range (DateTime).</param>

        /// <param name="endDate">The end date range (DateTime).</param>

        /// <returns>list of eligibilities within date range if exists; NULL otherwise.</returns>

        public List<MemberBenefit> getEligibility(Int32 acctid, DateTime? startDate, DateTime? endDate, Boolean mostRecent, out AuditLog_RecordAction.AddWrapper alAddWrap) {

            return Data.getEligibility(acctid, startDate, endDate, mostRecent, out alAddWrap);

        }

        /// <summary>

        /// Get the member benefit pieces from the database not using SQL-CLR.

        /// </summary>

        /// <param name="eligID">The eligibility ID (int).</param>

        /// <returns>The eligibility dataset otherwise NULL (DataSet).</returns>

        public System.Data.DataSet getEligibility_AllFields(Int32 eligID, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList) {

            return Data.getEligibility_AllFields(eligID, out alAddWrapList);

        }

        /// <summary>

        /// This will fill out all the properties of a MemberBenefit.

        /// NOTE: this DOES NOT currently include the patient dependents!

        /// </summary>

        /// <param name="eligID"></param>

        /// <returns></returns>

        public MemberBenefit getEligibilityAllData(Int32 eligID, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList) {

            // The out list must be assigned on every path, so it is set first. If
            // getEligibility_AllFields throws before assigning it, the catch still returns with
            // null here. A failure after that call keeps whatever list the call filled.
            alAddWrapList = null;

            // Any failure below is swallowed and the method returns null. That covers a null
            // DataSet, a missing "Main", "Child1" or "Child2" table, a missing column and a failed
            // cast. A Main table with no rows is not a failure and yields a bare MemberBenefit.
            try {

                var vspDate = DateTime.Today;
                var mbenefit = getEligibility_AllFields(eligID, out alAddWrapList);

                var mainTable = mbenefit.Tables["Main"];

                var childTable = mbenefit.Tables["Child1"]; //benefits

                var childTable2 = mbenefit.Tables["Child2"]; //services

                // Built with today's date. If Main has no rows, this object, holding only the
                // eligibility ID and that date, is what the method returns.
                var mb = new MemberBenefit(eligID, DateTime.Today);

                //The method above can return multiple rows (although for GetEligibilityAlldata it will only return one)

                if (mainTable.Rows.Count > 0) {

                    // Only the first row of Main is read, and any further rows are ignored. Fields
                    // are picked by each column's ordinal, so a renamed or missing column throws
                    // rather than reading the wrong field.
                    var mainRow = new List<Object>(mainTable.Rows[0].ItemArray);

                    //String basic member data

                    if (DateTime.TryParse(mainRow[mainTable.Columns["transactionDate"].Ordinal].ToString(), out vspDate))

                        mb.transactionDate = vspDate;

                    // DBNull.ToString() is the empty string, so a null column becomes "" rather
                    // than null in this and every other string field below.
                    mb.MemberID = mainRow[mainTable.Columns["memberID"].Ordinal].ToString();

                    mb.MemberName = mainRow[mainTable.Columns["memberName"].Ordinal].ToString();

                    //String patient

                    mb.Patients = new VSPPatient();

                    // Dates travel as text: the value is turned into a string and parsed back with
                    // the current culture. vspDate is reset by each failed parse, but the
                    // assignment is skipped, so the property keeps its default.
                    if (DateTime.TryParse(mainRow[mainTable.Columns["patientDOB"].Ordinal].ToString(), out vspDate))
                        mb.Patients.PatientDOB = vspDate;

                    mb.Patients.PatientName = mainRow[mainTable.Columns["patientName"].Ordinal].ToString();

                    mb.Patients.PatientRelation = mainRow[mainTable.Columns["patientRelation"].Ordinal].ToString();

                    //String group

                    mb.Groups = new List<Group>();

                    var group = new Group();

                    mb.Groups.Add(group);

                    group.GroupId = mainRow[mainTable.Columns["groupID"].Ordinal].ToString();

                    group.GroupName = mainRow[mainTable.Columns["groupName"].Ordinal].ToString();

                    // Only the exact text "1" counts as true. "0", an empty value or any other
                    // spelling gives false. tracksDependents follows the same rule on the next
                    // line.
                    group.GroupStatus = "1".Equals(mainRow[mainTable.Columns["groupStatus"].Ordinal].ToString());

                    group.TracksDependent = "1".Equals(mainRow[mainTable.Columns["tracksDependents"].Ordinal].ToString());

                    //Benefit Plan Summary PDF

                    var planSummaryPDF = (byte[])mainRow[mainTable.Columns["wellVisionPlanSummary"].Ordinal];

                    // The cast just above needs a byte array, so a DBNull plan summary throws and
                    // the catch returns null for the whole eligibility. Encoding.ASCII turns every
                    // byte above 127 into '?', so the string keeps only 7-bit data, not an exact
                    // copy of the stored bytes.
                    mb.WellVisionPlanSummaryReport = Encoding.ASCII.GetString(planSummaryPDF); //Convert the binary.

                    //Get the list of Benefits (aka ProgramID

                    mb.Benefits = new List<Benefit>();

                    // Each benefit row rescans every service row, so the work grows as benefits
                    // times services.
                    foreach (DataRow r in childTable.Rows) {

                        var childRow = new List<Object>(r.ItemArray);

                        var b = new Benefit();

                        Int32 benefit_id = 0;

                        // This id is used only to match service rows and is not stored on the
                        // Benefit. A null or unparseable id leaves 0 here.
                        Int32.TryParse(childRow[childTable.Columns["id"].Ordinal].ToString(), out benefit_id);

                        b.BenefitName = childRow[childTable.Columns["benefitName"].Ordinal].ToString();

                        b.AllowanceTypeDescriptor = childRow[childTable.Columns["allowanceTypeDescriptor"].Ordinal].ToString();

                        b.BenefitAllowanceAmount = childRow[childTable.Columns["benefitAllowanceAmount"].Ordinal].ToString();

                        b.BenefitAllowanceCode = childRow[childTable.Columns["benefitAllowanceCode"].Ordinal].ToString();

                        b.DeductibleAmount = childRow[childTable.Columns["deductibleAmount"].Ordinal].ToString();

                        if (DateTime.TryParse(childRow[childTable.Columns["deductibleDate"].Ordinal].ToString(), out vspDate))

                            b.DeductibleDate = vspDate;

                        b.DeductibleName = childRow[childTable.Columns["deductibleName"].Ordinal].ToString();

                        b.FeeRuleCode = childRow[childTable.Columns["feeRuleCode"].Ordinal].ToString();

                        b.FrameRetail = childRow[childTable.Columns["frameRetail"].Ordinal].ToString();

                        b.MaximumAllowableAmount = childRow[childTable.Columns["maximumAllowableAmount"].Ordinal].ToString();

                        b.MaximumAllowableName = childRow[childTable.Columns["maximumAllowableName"].Ordinal].ToString();

                        b.MaximumAllowableType = childRow[childTable.Columns["maximumAllowableType"].Ordinal].ToString();

                        b.ProgramID = childRow[childTable.Columns["programID"].Ordinal].ToString();

                        b.Services = new List<Service>();

                        mb.Benefits.Add(b);

                        //Get the list of Services for each benefit (aka ProgramID)

                        foreach (DataRow r2 in childTable2.Rows) {

                            var childrow2 = new List<Object>(r2.ItemArray);

                            Int32 benefit_id2 = 0;

                            // Parsed by the same rule as the benefit id, so a failure gives 0. A
                            // service row with a null or bad benefit_id therefore attaches to any
                            // benefit whose own id is also 0 or unparseable. A service whose id
                            // matches no benefit row is never added.
                            Int32.TryParse(childrow2[childTable2.Columns["benefit_id"].Ordinal].ToString(), out benefit_id2);

                            if (benefit_id2 == benefit_id) {

                                var s = new Service();

                                s.Name = childrow2[childTable2.Columns["name"].Ordinal].ToString();

                                if (DateTime.TryParse(childrow2[childTable2.Columns["availableDate"].Ordinal].ToString(), out vspDate))

                                    s.ServiceAvailableDate = vspDate;

                                s.ServiceAvailableText = childrow2[childTable2.Columns["availableText"].Ordinal].ToString();

                                s.ServiceStatus = childrow2[childTable2.Columns["status"].Ordinal].ToString();

                                b.Services.Add(s);

                            }

                        }

                    }

                }

                return mb;

            } catch (Exception) {

            }

            return null;

        }

        /// <summary>

        /// Get the eligibility for a specified accountID.

        /// </summary>

        /// <param name="acctid">The Account ID.</param>

        /// <returns>A list of eligibilities; NULL otherwise.</returns>

        public MemberBenefit getEligibilityLast(Int32 acctid, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            // Asks for the most recent entry only and takes the first element. An empty result
            // still gives a non-null MemberBenefit built from an empty name-value list, so callers
            // need no null check for that case. A null list here would throw, since no catch
            // surrounds this call.
            List<MemberBenefit> list = Data.getEligibility(acctid, null, null, true, out alAddWrap);
            if (list.Count > 0)
                return list[0];
            else
                return new MemberBenefit(new List<VSPNameValue>());
        }


        /// <summary>

        /// Gets an eligibility from the database if today.

        /// </summary>

        /// <param name="memberID">The member ID (string).</param>

        /// <param name="patientName">The patient name (string).</param>

        /// <param name="date">The date to check if before today then false is returned (DateTime).</param>

        /// <returns>True if the patient's eligibility is valid (boolean).</returns>

        public Boolean getEligibilityInfo(String memberID, String patientName, DateTime date) {

            return (false);

        }

        public String getEligReport(Int32 eligID, out AuditLog_RecordAction.AddWrapper alAddWrap) {

            return Data.getEligReport(eligID, out alAddWrap);

        }

        /// <summary>

        /// Get the list of bevels from VSP.

        /// </summary>

        /// <returns>A list of bevels.</returns>

        public DownloadCollection getList_Bevel() {

            return getVSP_List(NORMETOWebRequest.DownloadListType.LensBevel, string.Empty);

        }

        /// <summary>

        /// Get the list of AR coatings from VSP.

        /// </summary>

        /// <returns>A list of AR coatings.</returns>

        public DownloadCollection getList_ARCoating() {

            return getVSP_List(NORMETOWebRequest.DownloadListType.AntiReflectiveCoatingOptions, string.Empty);

        }

        /// <summary>

        /// Get the list of CL Materials from VSP.

        /// </summary>

        /// <returns>The list of CL materials.</returns>

        public DownloadCollection getList_CLMaterial() {

            return getVSP_List(NORMETOWebRequest.DownloadListType.ContactLensMaterial, string.Empty);

        }

        /// <summary>

        /// Get the list of the CL Modalities from VSP.

        /// </summary>

        /// <returns>The list of the CL Modalites.</returns>

        public DownloadCollection getList_CLModality() {

            return getVSP_List(NORMETOWebRequest.DownloadListType.ContactLensModality, string.Empty);

        }

        /// <summary>

        /// Get the list of CL reasons for visits.

        /// </summary>

        /// <returns>The list of CL reasons.</returns>

        public DownloadCollection getList_CLReasons() {

            return getVSP_List(NORMETOWebRequest.DownloadListType.ContactLensReasons, string.Empty);

        }

        /// <summary>

        /// Get the list of CL services available.

        /// </summary>

        /// <returns>The list of CL services.</returns>

        public DownloadCollection getList_CLServices() {

            return getVSP_List(NORMETOWebRequest.DownloadListType.ContactLensServices, string.Empty);

        }

        /// <summary>

        /// Get the list of CL Supply Programs available.

        /// </summary>

        /// <returns>The list of CL supply problems.</returns>

        public DownloadCollection getList_CLSupplyProgram() {

            return new DownloadCollection();

        }

        /// <summary>

        /// Get the list from the database.

        /// </summary>

        /// <returns>The list of custom labs.</returns>

        public DownloadCollection getList_CustomLabs() {

            return (Data.getList("CustomLabs"));

        }

        /// <summary>

        /// Get the edge list from VSP.

        /// </summary>

        /// <returns>The list of edges.</returns>

        public DownloadCollection getList_Edge() {

            return getVSP_List(NORMETOWebRequest.DownloadListType.LensEdge, string.Empty);

        }

        /// <summary>

        /// Get the list of procedures codes for the Exam, other is anything else.

        /// </summary>

        /// <returns>A list of exam types.</returns>

        public DownloadCollection getList_ExamType() {

            // Always empty, so getList(19) returns an empty collection too.
            return new DownloadCollection();

        }

        /// <summary>

        /// Get the list of CPT (currently procedural terminology) codes as defined by the American Medical Association.

        /// </summary>

        /// <returns>The list of CPT codes as defined by the AMA.</returns>

        public DownloadCollection getList_ExamCPT() {

            // The CPT codes are built in code rather than downloaded, so this list carries the
            // "FIXED" version.
            var names = VSP_Claim_Exam.getExamCodes();

            return createFixedCollection(names);

        }

        /// <summary>

        /// Get the contact lens manufacturers.

        /// </summary>

        /// <returns>The list of manufacturer names for contact lenses.</returns>

        public DownloadCollection getList_ContactLens_Manufacturers() {

            return getVSP_List(NORMETOWebRequest.DownloadListType.ContactLensManufacturers, string.Empty);

        }

        /// <summary>

        /// Get the list of frame shapes.

        /// </summary>

        /// <returns>The list of frame shapes.</returns>

        public DownloadCollection getList_FrameShape() {

            var names = VSP_Frame_Shape.getFrameShapes();

            return createFixedCollection(names);

        }

        /// <summary>

        /// Get the list of frame suppliers.  

        /// </summary>

        /// <returns>The list of frame suppliers.</returns>

        public DownloadCollection getList_FrameSupplier() {
            return createFixedCollection(VSP_Catalog_Item.getFrameSuppliers());
        }

        /// <summary>

        /// Get the list of frame types.

        /// </summary>

        /// <returns>The list frame types.</returns>

        public DownloadCollection getList_FrameType() {
            return createFixedCollection(VSP_Catalog_Item.getFrameTypes());
        }

        /// <summary>

        /// Get the list of glass coatings from VSP.

        /// </summary>

        /// <returns>A list of glass coatings.</returns>

        public DownloadCollection getList_GlassCoating() {

            return getVSP_List(NORMETOWebRequest.DownloadListType.GlassCoatingOptions, string.Empty);

        }

        /// <summary>

        /// Get the list from the database.

        /// </summary>

        /// <returns>The list of labs.</returns>

        public DownloadCollection getList_Labs() {

            return (Data.getList("Labs"));

        }

        /// <summary>

        /// Get the lens type list from VSP.

        /// </summary>

        /// <returns>A list of lens types.</returns>

        public DownloadCollection getList_LensType() {

            return getVSP_List(NORMETOWebRequest.DownloadListType.VisionType, string.Empty);

        }

        /// <summary>

        /// Get the lens material list from VSP.

        /// </summary>

        /// <returns>A list of lens materials.</returns>

        public DownloadCollection getList_LensMaterial() {

            return getVSP_List(NORMETOWebRequest.DownloadListType.LensMaterial, string.Empty);

        }

        /// <summary>

        /// Get the lens style list from VSP.

        /// </summary>

        /// <returns>A list of lens styles.</returns>

        public DownloadCollection getList_LensStyle() {
            // Passes null rather than string.Empty as the filter, unlike the other VSP list
            // getters.
            return getList_LensStyle(null);
        }

        /// <summary>
        /// The filter is handed to getVSP_List unchanged, and the formulary check there still
        /// applies to every style it returns.
        /// </summary>
        public DownloadCollection getList_LensStyle(String idFilter) {

            return getVSP_List(NORMETOWebRequest.DownloadListType.LensStyle, idFilter);

        }

        /// <summary>

        /// Get the mirror ski coating list from VSP.

        /// </summary>

        /// <returns>A list of mirror ski coatings.</returns>

        public DownloadCollection getList_MirrorSkiCoating() {

            return getVSP_List(NORMETOWebRequest.DownloadListType.MirrorSkiCoatingOptions, string.Empty);

        }

        /// <summary>

        /// Get the nose pad list from VSP.

        /// </summary>

        /// <returns>A list of nose pads.</returns>

        public DownloadCollection getList_NosePads() {

            return createFixedCollection(VSP_Catalog_Item.getNosePads());

        }

        /// <summary>

        /// Get the press-on/prism list from VSP.

        /// </summary>

        /// <returns>A list of press-on/prism.</returns>

        public DownloadCollection getList_PressOnPrism() {

            return createFixedCollection(VSP_Catalog_Item.getPressOnPrism());

        }

        /// <summary>

        /// Get the scratch resistant list from VSP.

        /// </summary>

        /// <returns>A list of scratch resistant.</returns>

        public DownloadCollection getList_SCRCoating() {

            return getVSP_List(NORMETOWebRequest.DownloadListType.ScratchCoatingOptions, string.Empty);

        }

        /// <summary>

        /// Get the slab off list from VSP.

        /// </summary>

        /// <returns>A list of slab offs.</returns>

        public DownloadCollection getList_SlabOff() {

            return createFixedCollection(VSP_Catalog_Item.getSlabOff());

        }

        /// <summary>

        /// Get the list of lens thicknesses.

        /// </summary>

        /// <returns>A list of lens thicknesses.</returns>

        public DownloadCollection getList_Thickness() {

            return createFixedCollection(VSP_Catalog_Item.getLensThickness());

        }

        /// <summary>

        /// Get the list of all lens tints.

        /// </summary>

        /// <returns>A list of lens tints.</returns>

        public DownloadCollection getList_Tints() {

            return getVSP_List(NORMETOWebRequest.DownloadListType.Tint, string.Empty);

        }

        /// <summary>

        /// Get the list of all lens tints samples.

        /// </summary>

        /// <returns>A list of lens tints samples.</returns>

        public DownloadCollection getList_TintSamples() {

            return getVSP_List(NORMETOWebRequest.DownloadListType.LensTintTypeSamples, string.Empty);

        }

        /// <summary>

        /// Get the list of all lens tints material.

        /// </summary>

        /// <returns>A list of lens tints material.</returns>

        public DownloadCollection getList_TintType() {

            return getVSP_List(NORMETOWebRequest.DownloadListType.LensTintType, string.Empty);

        }

        /// <summary>

        /// Get the UV coating list from VSP.

        /// </summary>

        /// <returns>A list of UV coatings.</returns>

        public DownloadCollection getList_UVCoating() {

            return getVSP_List(NORMETOWebRequest.DownloadListType.UVCoatingOptions, string.Empty);

        }

        public DownloadCollection getList_Relation() {
            // Used for list 3 in getList and for DownloadListType.RelationshipCode in getVSP_List.
            return createFixedCollection(VSP_Catalog_Item.getMemberRelations());
        }

        public DownloadCollection getList_PatientConditions() {
            return createFixedCollection(VSP_Catalog_Item.getPatientConditions());
        }

        /// <summary>

        /// Create a fixed list.

        /// </summary>

        /// <param name="names">The list of items (string).</param>

        /// <returns>The list of fixed items (string, string, string, string).</returns>

        private static DownloadCollection createFixedCollection(VSP_Catalog_Item[] names) {

            // Catalog items are wrapped one by one and then go through the DownloadItem[]
            // overload, like the string lists.
            var dc = new List<DownloadItem>();

            foreach (var n in names)
                dc.Add(new DownloadItem(n));

            return createFixedCollection(dc.ToArray());

        }

        /// <summary>
        /// Plain strings carry no separate code, so each one fills both of the first two
        /// DownloadItem arguments, with "B" as the third for every item.
        /// </summary>
        private static DownloadCollection createFixedCollection(String[] names) {
            var dc = new List<DownloadItem>();

            foreach (var n in names)
                dc.Add(new DownloadItem(n, n, "B"));

            return createFixedCollection(dc.ToArray());
        }

        /// <summary>

        /// Create a fixed list.

        /// </summary>

        /// <param name="items">The list of items (downloadItem).</param>

        /// <returns>The list of items{downloadItems} (downloadCollection).</returns>

        private static DownloadCollection createFixedCollection(DownloadItem[] items) {

            var dc = new DownloadCollection();

            // Every collection built from code-defined items reports the version text "FIXED", so
            // comparing versions always shows the same value for these lists.
            dc.VersionNumber = "FIXED";

            dc.Items.AddRange(items);

            return dc;

        }



        /// <summary>

        /// Get the available list version.

        /// </summary>

        /// <returns>The available list versions from VSP (array of Strings).</returns>

        public String[] getListVersions() {

            // One slot per entry in lists. Index i is passed to the data layer as the list number,
            // so slot order matches list numbering.
            var versionList = new String[lists.Length];

            for (var i = 0; i < lists.Length; i++)
                if (listsdb.Equals(""))
                    versionList[i] = "";
                else
                    try {

                        versionList[i] = Data.getVSP_ListVersion(i);

                    } catch (System.ApplicationException) {

                        // Only ApplicationException is caught, and its slot gets this message
                        // instead of a version. Any other exception ends the whole call.
                        versionList[i] = "This is no longer a downloadable list";

                    }

            return versionList;

        }

        /// <summary>

        /// Gets a list of saved claims.

        /// </summary>

        /// <param name="acctid">The account Id, if == 0 then get all in last 7 days else only specific account (int).</param>

        /// <returns>list of saved claims if exists; NULL otherwise (List(Of VSPOrderProperties)).</returns>

        public List<VSPOrderProperties> getSavedClaims(Int32 acctid, out AuditLog_RecordAction.AddWrapper alAddWrap) {

            return Data.getSavedClaims(acctid, out alAddWrap);

        }

        public List<VSP_Claim> getVSP_SavedClaims(Int32 acctid, out AuditLog_RecordAction.AddWrapper alAddWrap) {

            return Data.getVSP_SavedClaims(acctid, out alAddWrap);

        }

        public List<VSP_Claim_Extend> getVSP_SavedClaims(DateTime? sdate, DateTime? edate, out AuditLog_RecordAction.AddWrapper alAddwrap) {

            return Data.getVSP_SavedClaims(sdate, edate, out alAddwrap);

        }

        /// <summary>

        /// True if today, false otherwise; NOTE: This method does not check whether the memberID exists

        /// </summary>

        /// <param name="memberID"></param>

        /// <param name="date"></param>

        /// <returns></returns>

        public Boolean getMemberInfo(String memberID, DateTime date) {

            return (false);

        }

        public VspAuthorization getVspAuthorization(Int64 id, out AuditLog_RecordAction.AddWrapper alAddWrap) {

            return Data.getVspAuthorization(id, out alAddWrap);

        }

        /// <summary>

        /// Gets a list of saved VSR ServiceRequests.

        /// </summary>

        /// <param name="acctid">The account Id, if == 0 then get all in last 7 days else only specific account (int).</param>

        /// <returns>list of saved ServiceRequests if exists; NULL otherwise (List(Of VSP_ServiceRequest)).</returns>

        public List<VSP_ServiceRequest> getVSP_SavedServiceRequests(Int32 acctid, out AuditLog_RecordAction.AddWrapper alAddWrap) {

            return Data.getVSP_SavedServiceRequests(acctid, out alAddWrap);

        }

        /// <summary>

        /// Gets the specified VSP ServiceRequest.

        /// </summary>

        /// <param name="vsr">The VSP service request number (String).</param>

        /// <param name="alAddWrap"></param>

        /// <returns>The specified service request; VSP_ServiceRequest if exists, NULL otherwise.</returns>

        public VSP_ServiceRequest getVSP_SavedServiceRequest(String vsr, out AuditLog_RecordAction.AddWrapper alAddWrap) {

            return Data.getVSP_SavedServiceRequest(vsr, out alAddWrap);

        }

        /// <summary>

        /// Save the log to the database.

        /// </summary>

        /// <param name="type">The type of log message (VSPLogType).</param>

        /// <param name="notes">The notes to leave with the log (string).</param>

        public void addVSPLog(IAdmin.VSPLogType type, String notes) {

            // Each entry records the host name, the user the current thread runs as, the employee
            // id and the notes with the version in front. For example, version "3.1" and notes
            // "timeout" are stored as "3.1: timeout". The enum is stored as its number, so
            // renumbering VSPLogType changes what saved rows mean.
            Data.addVSPLog(getHostName(), Environment.UserName, (Int32)type, version + ": " + notes, getCurrentEmpid());

        }

        /// <summary>

        /// Save the passed in authorization.

        /// </summary>

        /// <param name="acctid">The ACCOUNT ID to which the authorization applies (int).</param>

        /// <param name="authorization">The member authorization to save.</param>

        /// <param name="transactionDate"></param>

        /// <returns>The number of rows affected if successful; 0 otherwise (int).</returns>

        public Int32 saveAuthorization(Int32 acctid, AuthorizeMember authorization, DateTime transactionDate) {
            return Data.saveAuthorization(acctid, authorization, transactionDate);
        }

        /// <summary>

        /// Save the passed in service request.

        /// </summary>

        /// <param name="acctid">The ACCOUNT ID to which the authorization applies (int).</param>

        /// <param name="authorization">The member authorization to save.</param>

        /// <param name="transactionDate"></param>

        /// <returns>The number of rows affected if successful; 0 otherwise (int).</returns>

        public Int32 saveVSP_ServiceRequest(Int32 acctid, VSP_ServiceRequest authorization, DateTime transactionDate) {
            return Data.saveVSP_ServiceRequest(acctid, authorization, transactionDate);
        }

        public Int32 saveVSP_Claim(Int32 acctid, VSP_Claim claim, Int32 invoiceid, DateTime servicedate) {
            return Data.saveVSP_Claim(acctid, claim, invoiceid, servicedate);
        }

        public Int32 saveClaim(Int32 acctid, VSPOrderProperties order, List<ProcedureService> services, Int32 invoice, DateTime? medcompDate, String[] lensOptions, Boolean beenCalculated) {

            // The three flags are tested in this order, and each later match overwrites the
            // earlier one, so Other beats Auto and Auto beats Employment. Example: employment "Y"
            // and auto "Y" gives 2, and all three "Y" gives 3. Only the exact, case-sensitive
            // string "Y" counts. A null or any other flag value leaves the number as it was.
            var inWellnWorks = 0; //0 = No, 1 = Employment, 2 = Auto, 3 = Other

            if ("Y".Equals(order.PatientsCondRelateEmployement))
                inWellnWorks = 1;

            if ("Y".Equals(order.PatientsCondRelateAutoAccident))
                inWellnWorks = 2;

            if ("Y".Equals(order.PatientsCondRelateOtherAccident))
                inWellnWorks = 3;

            // The accident code is passed down as computed above, from 0 to 3, and the other
            // arguments pass through unchanged.
            return Data.saveClaim(acctid, order, services, invoice, medcompDate, lensOptions, inWellnWorks, beenCalculated);

        }

        /// <summary>

        /// Save VSP eligibility for rebuild offline.

        /// </summary>

        /// <param name="elig"></param>

        /// <param name="acctid"></param>

        /// <returns></returns>

        public Int32 saveVSP_Eligibility(VSP_Eligibility elig, Int32 acctid) {

            return Data.saveVSP_Eligibility(elig, acctid);

        }

        public Dictionary<Int32, Dictionary<String, VSP_Eligibility_Wrapper>> getVSP_SavedEligibility() {

            // Subtracting the day of the year from today lands on the last day of the previous
            // year. On day 40, for example, going back 40 days gives the last day of the year
            // before. The purge runs on every call and before the read, so the returned dictionary
            // never holds rows the purge removed.
            Data.deleteVSP_Eligibility(DateTime.Today.AddDays(0 - DateTime.Today.DayOfYear)); //Delete old entries

            return Data.getVSP_SavedEligibility();

        }

        /// <summary>

        /// Get the VSP list requested.

        /// </summary>

        /// <param name="t">Global.NORMETOWebRequest.DownloadListType</param>

        /// <param name="idFilter">The ID to use in the SQL filter.</param>

        /// <returns>DownloadCollection containing the object list requested</returns>

        public DownloadCollection getVSP_List(NORMETOWebRequest.DownloadListType t, String idFilter) {

            var dc = new DownloadCollection();

            // A list type with no case here leaves dc empty, and that empty collection is
            // returned.
            switch (t) {

                case NORMETOWebRequest.DownloadListType.LensStyle:

                    // A style that has a formulary assessment is listed only if it is on the
                    // formulary as of today, so the same call can give different items on
                    // different days. A style with no assessment is always listed.
                    foreach (var item in Data.getVSP_ListGeneric<VSP_Lens>(NORMETOWebRequest.DownloadListType.LensStyle, idFilter)) {

                        if (item.spectacleLensFormularyAssessment != null) {

                            //Only adds the style if it's on the formulary

                            if (item.spectacleLensFormularyAssessment.isOnFormulary(DateTime.Today))
                                dc.Items.Add(new DownloadItem(item));

                        } else {

                            dc.Items.Add(new DownloadItem(item));

                        }

                    }

                    break;

                // All these kinds share one element type, VSP_Catalog_Lens_Option. They differ
                // only in the list type passed to the data layer.
                case NORMETOWebRequest.DownloadListType.Tint:

                case NORMETOWebRequest.DownloadListType.LensBevel:

                case NORMETOWebRequest.DownloadListType.LensEdge:

                case NORMETOWebRequest.DownloadListType.UVCoatingOptions:

                case NORMETOWebRequest.DownloadListType.AntiReflectiveCoatingOptions:

                case NORMETOWebRequest.DownloadListType.ScratchCoatingOptions:

                case NORMETOWebRequest.DownloadListType.GlassCoatingOptions:

                case NORMETOWebRequest.DownloadListType.MirrorSkiCoatingOptions:

                case NORMETOWebRequest.DownloadListType.LensTintType:

                    var lensOptions = Data.getVSP_ListGeneric<VSP_Catalog_Lens_Option>(t, idFilter);

                    foreach (var item in lensOptions)
                        dc.Items.Add(new DownloadItem(item));

                    break;

                case NORMETOWebRequest.DownloadListType.ContactLensServices:

                case NORMETOWebRequest.DownloadListType.ContactLensReasons:

                case NORMETOWebRequest.DownloadListType.ContactLensModality:

                    var catalogItems = Data.getVSP_ListGeneric<VSP_Catalog_Item>(t, idFilter);

                    foreach (var item in catalogItems)
                        dc.Items.Add(new DownloadItem(item));

                    break;

                // These types come from the fixed catalogs and are returned at once. idFilter
                // plays no part for them.
                case NORMETOWebRequest.DownloadListType.ExamCptCodes:

                    return getList_ExamCPT();

                case NORMETOWebRequest.DownloadListType.LensThickness:

                    return getList_Thickness();

                case NORMETOWebRequest.DownloadListType.FrameSupplier:

                    return getList_FrameSupplier();

                case NORMETOWebRequest.DownloadListType.FrameType:

                    return getList_FrameType();

                case NORMETOWebRequest.DownloadListType.NosePads:

                    return getList_NosePads();

                case NORMETOWebRequest.DownloadListType.SlabOff:

                    return getList_SlabOff();

                case NORMETOWebRequest.DownloadListType.PressOnPrism:

                    return getList_PressOnPrism();

                case NORMETOWebRequest.DownloadListType.RelationshipCode:

                    return getList_Relation();

                case NORMETOWebRequest.DownloadListType.ContactLensManufacturers:

                    var manufacturers = Data.getVSP_ListGeneric<VSP_Catalog_Manufacturer>(t, idFilter);

                    foreach (var item in manufacturers)
                        dc.Items.Add(new DownloadItem(item));

                    break;

                case NORMETOWebRequest.DownloadListType.ContactLensMaterial:

                    var items = Data.getVSP_ListGeneric<VSP_CL_MaterialType>(t, idFilter);

                    foreach (var item in items)
                        dc.Items.Add(new DownloadItem(item));

                    break;

                case NORMETOWebRequest.DownloadListType.LensMaterial:

                    foreach (var item in Data.getVSP_ListGeneric<VSP_Lens_MaterialType>(t, idFilter))
                        dc.Items.Add(new DownloadItem(item));

                    break;

                case NORMETOWebRequest.DownloadListType.LensTintTypeSamples:

                    foreach (var item in Data.getVSP_ListGeneric<VSP_Catalog_TintSample>(t, idFilter))
                        dc.Items.Add(new DownloadItem(item));

                    break;

                case NORMETOWebRequest.DownloadListType.VisionType:

                    foreach (var item in Data.getVSP_ListGeneric<VSP_Lens_VisionType>(t, idFilter))
                        dc.Items.Add(new DownloadItem(item));

                    break;

            }

            // Reached after one of the loops above, or with an empty dc when t has no case.
            return dc;

        }

        /// <summary>

        /// Get the VSP list requested.

        /// </summary>

        /// <param name="t">Global.NORMETOWebRequest.DownloadListType</param>

        /// <param name="idFilter">The ID to use in the SQL filter.</param>

        /// <returns>The VSP list requested (List(Of T)).</returns>       

        public List<T> getVSP_ListGeneric<T>(NORMETOWebRequest.DownloadListType t, String idFilter) {

            return Data.getVSP_ListGeneric<T>(t, idFilter);

        }

    }

}
