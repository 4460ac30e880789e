/*
 * Holds one audit log record of an action on stored data: a per-data-type viewing permission
 * check, the record's identifier list, field copying and field-by-field equality, and the table
 * schema for the "audit_log" table. The permission check works from this.dataType and the
 * employee's tab and admin-page numbers alone. Copy and Equals cover this class's fields and then
 * hand off to AuditLog_Base, so both layers are covered. The column list and index list are each
 * built once into static fields under their own lock and then shared by every instance.
 * setMemberFromSqlValue maps a loaded column back onto a field by column name and sends any name
 * it does not know to the base class.
 */
namespace normeto.libs {
    public partial class AuditLog_RecordAction : AuditLog_Base {
        /// <summary>
        /// Decides whether emp may view a record of this.dataType. The data types are split into
        /// groups, and each group is tied to a tab number in emp.getTabs(). The first group that
        /// holds dataType and whose tab test fails returns false, and missingPermissions is set to
        /// that group's label. Example: dataType Invoice with tabs {0,3} fails the Billing test
        /// because tab 1 is absent, so the method returns false with "Billing". The same Invoice
        /// with tabs {1} returns true.
        /// </summary>
        public bool userHasViewingPermissions(Employee emp, out string missingPermissions) {
            // Set before any return, so the out value is null on every path that returns true.
            missingPermissions = null;
            // A master admin skips every group check and is allowed before getTabs or
            // getAdminPages is called.
            if(emp.master_admin)return true;

            // Both arrays are read once and reused by every branch below. adminPageNumArr is only
            // consulted by the Employee branch.
            int[] tabNumArr = emp.getTabs();
            int[] adminPageNumArr = emp.getAdminPages();

            // The first group needs tab 0. The outer && means a data type from this list with tab
            // 0 present skips this branch and falls through to the later else-if tests.
            if((
                this.dataType.Equals(NORMETOAdmin.DataType.Patient)
                || this.dataType.Equals(NORMETOAdmin.DataType.PatRecall)
                || this.dataType.Equals(NORMETOAdmin.DataType.Alert)
                || this.dataType.Equals(NORMETOAdmin.DataType.HippaDisclosure)
                || this.dataType.Equals(NORMETOAdmin.DataType.Patient_AuthorizedUsers)
                || this.dataType.Equals(NORMETOAdmin.DataType.Comment)
                || this.dataType.Equals(NORMETOAdmin.DataType.Marketing)
                || this.dataType.Equals(NORMETOAdmin.DataType.VspEligibility)
                || this.dataType.Equals(NORMETOAdmin.DataType.VspEligibilityBenefit)
                || this.dataType.Equals(NORMETOAdmin.DataType.PatientInsuranceCard)
                || this.dataType.Equals(NORMETOAdmin.DataType.InsuranceCardInfo)
                || this.dataType.Equals(NORMETOAdmin.DataType.InsuranceCardData)
                || this.dataType.Equals(NORMETOAdmin.DataType.PatientFileInfo)
                || this.dataType.Equals(NORMETOAdmin.DataType.PatientFileData)
                || this.dataType.Equals(NORMETOAdmin.DataType.ProfessionalReferral)
                || this.dataType.Equals(NORMETOAdmin.DataType.VspEligibilityService)
                || this.dataType.Equals(NORMETOAdmin.DataType.VspClaimService)
                || this.dataType.Equals(NORMETOAdmin.DataType.VspAuthorizationService)
                || this.dataType.Equals(NORMETOAdmin.DataType.VspAuthorizationServiceGrid)
                || this.dataType.Equals(NORMETOAdmin.DataType.AuthorizationLog)
            ) && !normeto.opti.utilities.NORMETOArray.Contains(tabNumArr, 0)){
                // The label is a readable name for the missing access. It is the only output
                // besides the false result.
                missingPermissions = "Patient";
                return false;
            }else if((
                this.dataType.Equals(NORMETOAdmin.DataType.MedCompRx)
                || this.dataType.Equals(NORMETOAdmin.DataType.MedCompRxLog)
                || this.dataType.Equals(NORMETOAdmin.DataType.FrameForVsp)
                || this.dataType.Equals(NORMETOAdmin.DataType.PatientPhoto)
                || this.dataType.Equals(NORMETOAdmin.DataType.PatientPhotoInfo)
                || (this.dataType.Equals(NORMETOAdmin.DataType.PatientPhotoData)
                    || this.dataType.Equals(NORMETOAdmin.DataType.SpectacleRxNotes)
                    || this.dataType.Equals(NORMETOAdmin.DataType.MedicalImageInfo)
                    || this.dataType.Equals(NORMETOAdmin.DataType.MedicalImageData)
                    || this.dataType.Equals(NORMETOAdmin.DataType.FramePageData)
                    || this.dataType.Equals(NORMETOAdmin.DataType.FramePageLog)
                )
            ) && (!normeto.opti.utilities.NORMETOArray.Contains(tabNumArr, 0) && !normeto.opti.utilities.NORMETOArray.Contains(tabNumArr, 6))){
                // This group is denied only when tab 0 and tab 6 are both missing, so either tab
                // alone is enough. The inner parentheses around the later data types do not change
                // the result, because every test in the group is joined by ||.
                missingPermissions = "Patient or Record";
                return false;
            }else if((
                this.dataType.Equals(NORMETOAdmin.DataType.Invoice)
                || this.dataType.Equals(NORMETOAdmin.DataType.TransactionPayment)
                || this.dataType.Equals(NORMETOAdmin.DataType.TransactionData)
                || this.dataType.Equals(NORMETOAdmin.DataType.InvoiceTransactionItem)
                || this.dataType.Equals(NORMETOAdmin.DataType.OdgOrder)
                || this.dataType.Equals(NORMETOAdmin.DataType.VspClaim)
                || this.dataType.Equals(NORMETOAdmin.DataType.VspAuthorization)
                || this.dataType.Equals(NORMETOAdmin.DataType.VspClaimResponse)
                || this.dataType.Equals(NORMETOAdmin.DataType.VspOrderProperties)
                || this.dataType.Equals(NORMETOAdmin.DataType.HcfaPrint)
                || this.dataType.Equals(NORMETOAdmin.DataType.HcfaData)
            ) && !normeto.opti.utilities.NORMETOArray.Contains(tabNumArr, 1)){
                // Billing needs tab 1 in the employee's tabs.
                missingPermissions = "Billing";
                return false;
            }else if((
                this.dataType.Equals(NORMETOAdmin.DataType.Appointment)
                || this.dataType.Equals(NORMETOAdmin.DataType.Appt_Waitlist)
                || this.dataType.Equals(NORMETOAdmin.DataType.Reminder)
                || this.dataType.Equals(NORMETOAdmin.DataType.AppointmentLog)
                || this.dataType.Equals(NORMETOAdmin.DataType.ReminderLog)
            ) && !normeto.opti.utilities.NORMETOArray.Contains(tabNumArr, 3)){
                // Schedule-related data types need tab 3.
                missingPermissions = "Schedule";
                return false;
            }else if((
                this.dataType.Equals(NORMETOAdmin.DataType.ContactLensRequest)
                || this.dataType.Equals(NORMETOAdmin.DataType.ContactLensOrder)
                || this.dataType.Equals(NORMETOAdmin.DataType.ContactLensLog)
                || this.dataType.Equals(NORMETOAdmin.DataType.InventoryLog)
            ) && !normeto.opti.utilities.NORMETOArray.Contains(tabNumArr, 4)){
                // Inventory-related data types need tab 4.
                missingPermissions = "Inventory";
                return false;
            }else if((
                this.dataType.Equals(NORMETOAdmin.DataType.MedComp)
                || this.dataType.Equals(NORMETOAdmin.DataType.MedCompLog)
                || this.dataType.Equals(NORMETOAdmin.DataType.MeaningfulUseMeasure)
                || this.dataType.Equals(NORMETOAdmin.DataType.RoutingSlip)
                || this.dataType.Equals(NORMETOAdmin.DataType.LabOrder)
                || this.dataType.Equals(NORMETOAdmin.DataType.LabResult)
                || this.dataType.Equals(NORMETOAdmin.DataType.Immunization)
                || this.dataType.Equals(NORMETOAdmin.DataType.MedicationOrder)
                || this.dataType.Equals(NORMETOAdmin.DataType.LabResultCcr)
                || this.dataType.Equals(NORMETOAdmin.DataType.Formulary)
                || this.dataType.Equals(NORMETOAdmin.DataType.MedicationHistory)
                || this.dataType.Equals(NORMETOAdmin.DataType.DrugAllergy)
                || this.dataType.Equals(NORMETOAdmin.DataType.DrugAllergyHistory)
                || this.dataType.Equals(NORMETOAdmin.DataType.DrugInteraction)
                || this.dataType.Equals(NORMETOAdmin.DataType.DrugF9)
                || this.dataType.Equals(NORMETOAdmin.DataType.DrugSig)
                || this.dataType.Equals(NORMETOAdmin.DataType.ProblemExternal)
                || this.dataType.Equals(NORMETOAdmin.DataType.MedicationExternal)
                || this.dataType.Equals(NORMETOAdmin.DataType.DrugAllergyExternal)
                || this.dataType.Equals(NORMETOAdmin.DataType.LabResultFile)
                || this.dataType.Equals(NORMETOAdmin.DataType.Observation)
                || this.dataType.Equals(NORMETOAdmin.DataType.Problem)
                || this.dataType.Equals(NORMETOAdmin.DataType.Procedure)
                || this.dataType.Equals(NORMETOAdmin.DataType.Intervention)
                || this.dataType.Equals(NORMETOAdmin.DataType.SmokingStatus)
                || this.dataType.Equals(NORMETOAdmin.DataType.ImplantableDevice)
                || this.dataType.Equals(NORMETOAdmin.DataType.ProcedureExternal)
                || this.dataType.Equals(NORMETOAdmin.DataType.DiagnosticStudy)
                || this.dataType.Equals(NORMETOAdmin.DataType.Device)
            ) && !normeto.opti.utilities.NORMETOArray.Contains(tabNumArr, 6)){
                // This group needs tab 6 alone. In contrast, the "Patient or Record" group above
                // also accepts tab 0.
                missingPermissions = "Record";
                return false;
            }else if((
                this.dataType.Equals(NORMETOAdmin.DataType.Employee)
            ) && (!normeto.opti.utilities.NORMETOArray.Contains(tabNumArr, 7) || !normeto.opti.utilities.NORMETOArray.Contains(adminPageNumArr, 3))){
                // Unlike the other groups, Employee records need two grants: tab 7 in the tabs and
                // 3 in the admin pages. A missing one of either is enough to deny.
                missingPermissions = "Admin and Admin->Employees";
                return false;
            }
            // A data type that no group lists is allowed, and so is a listed type whose required
            // tab is present.
            return true;
        }

        /// <summary>
        /// Builds a new list on each read, so callers can change the result without touching the
        /// record. XmlIgnore keeps this computed list out of XML serialization.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override System.Collections.Generic.List<NORMETOObjectIdentifier> IdListDerived{
            get{
                System.Collections.Generic.List<NORMETOObjectIdentifier> retArr = new System.Collections.Generic.List<NORMETOObjectIdentifier>();

                // Both sourceTableNumber and id are tagged Type.Id. Consumers can only tell them
                // apart by position: the table number comes first and the row id second.
                retArr.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.sourceTableNumber));
                retArr.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.id));

                // The remaining four identifiers follow in a fixed order: account, employee,
                // location, then date. The list always holds six entries.
                retArr.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Acctid, this.acctid));
                retArr.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Empid, this.empid));
                retArr.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Locid, this.locid));
                retArr.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Date, this.date));

                return retArr;
            }
        }
        /// <summary>
        /// Overload for the general base-type signature. A null source or one that is not an
        /// AuditLog_RecordAction is ignored, and this object is left unchanged.
        /// </summary>
        public override void Copy(NORMETOObject source){
            if(source == null || !(source is AuditLog_RecordAction))return;
            this.Copy((AuditLog_RecordAction)source);
        }
        public void Copy(AuditLog_RecordAction other){
            // A plain Copy copies the id (copyId true) and takes the full clone path (partialClone
            // false).
            this.Copy(other, true, false);
        }
        /// <summary>
        /// Base-type entry for Copy with flags. It uses the same type filter as the single-argument
        /// overload and then passes both flags through unchanged.
        /// </summary>
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone){
            if(source == null || !(source is AuditLog_RecordAction))return;
            this.Copy((AuditLog_RecordAction)source, copyId, partialClone);
        }
        /// <summary>
        /// Copies every field of this class and then calls base.Copy, so the base-class fields and
        /// the id handling (copyId) are done last.
        /// </summary>
        public void Copy(AuditLog_RecordAction other, bool copyId, bool partialClone){
            if(other == null)return;
            // Plain assignment: value fields are copied, but reference fields share the same
            // object with other. This includes the byte arrays, the diff item arrays and
            // preDataObj/postDataObj, so a change to one of those arrays is seen through both
            // records.
            this.incrementCount = other.incrementCount;
            this.prevId = other.prevId;
            this.prevTableNumber = other.prevTableNumber;
            this.tableName = other.tableName;
            this.tableNumber = other.tableNumber;
            this.dataType = other.dataType;
            this.dataViewType = other.dataViewType;
            this.viewType = other.viewType;
            this.actionType = other.actionType;
            this.allPatients = other.allPatients;
            this.dataId = other.dataId;
            this.dataId2 = other.dataId2;
            this.dataId3 = other.dataId3;
            this.dataDate = other.dataDate;
            this.sqlCommand = other.sqlCommand;
            this.changeToUserPriv = other.changeToUserPriv;
            this.dataZipped = other.dataZipped;
            this.preDataObj = other.preDataObj;
            this.preDataByteArr = other.preDataByteArr;
            this.preDataStr = other.preDataStr;
            this.preDataDiffStr = other.preDataDiffStr;
            this.preDataDiffItemArr = other.preDataDiffItemArr;

            this.postDataObj = other.postDataObj;
            this.postDataByteArr = other.postDataByteArr;
            this.postDataStr = other.postDataStr;
            this.postDataDiffStr = other.postDataDiffStr;
            this.postDataDiffItemArr = other.postDataDiffItemArr;

            // Only the four list fields go through cloneList, with the partialClone flag and its
            // negation passed as arguments. The other reference fields above are assigned
            // directly.
            this.dataTypeList = VelteRix.BasicUtilities.cloneList<NORMETOAdmin.DataType>(other.dataTypeList, partialClone, !partialClone, partialClone, (object[])null);
            this.subDataTypeList = VelteRix.BasicUtilities.cloneList<NORMETOAdmin.SubDataType>(other.subDataTypeList, partialClone, !partialClone, partialClone, (object[])null);
            this.acctidList = VelteRix.BasicUtilities.cloneList<int>(other.acctidList, partialClone, !partialClone, partialClone, (object[])null);
            this.dataDateList = VelteRix.BasicUtilities.cloneList<System.DateTime>(other.dataDateList, partialClone, !partialClone, partialClone, (object[])null);

            this.dataSetupVersionNumber = other.dataSetupVersionNumber;
            this.dataCleanupVersionNumber = other.dataCleanupVersionNumber;

            // The cast picks the base-class Copy overload rather than one of this class's
            // overloads.
            base.Copy((AuditLog_Base)other, copyId, partialClone);
        }

        /// <summary>
        /// Same type filter as Copy. Any object that is not an AuditLog_RecordAction, null
        /// included, is unequal.
        /// </summary>
        public override bool Equals(object obj){
            if(obj == null || !(obj is AuditLog_RecordAction))return false;
            return this.Equals((AuditLog_RecordAction)obj);
        }
        /// <summary>
        /// Sends the typed comparison to the static Equals below, which does the null and field
        /// checks.
        /// </summary>
        public bool Equals(AuditLog_RecordAction other){
            if(other == null)return false;
            return Equals(this, other);
        }
        /// <summary>
        /// Compares field by field and returns false at the first difference. Nullable values and
        /// enums go through object.Equals, strings through string.Equals, and lists through
        /// ValneVo.ListEquals. The pre/post data are compared by their string and diff-item forms
        /// only: the byte arrays, the diff strings and the data objects are not part of the
        /// comparison.
        /// </summary>
        public static bool Equals(AuditLog_RecordAction a, AuditLog_RecordAction b){
            // Two null records are equal. Exactly one null record is unequal.
            if(a == null && b == null)return true;
            else if(a == null && b != null || a != null && b == null)return false;

            else if(!object.Equals(a.incrementCount, b.incrementCount))return false;
            else if(!object.Equals(a.prevId, b.prevId))return false;
            else if(!object.Equals(a.prevTableNumber, b.prevTableNumber))return false;
            else if(!string.Equals(a.tableName, b.tableName))return false;
            else if(!object.Equals(a.tableNumber, b.tableNumber))return false;
            else if(!object.Equals(a.dataType, b.dataType))return false;
            else if(!normeto.opti.utilities.ValneVo.ListEquals<NORMETOAdmin.DataType>(a.dataTypeList, b.dataTypeList))return false;
            else if(!normeto.opti.utilities.ValneVo.ListEquals<NORMETOAdmin.SubDataType>(a.subDataTypeList, b.subDataTypeList))return false;
            else if(!object.Equals(a.dataViewType, b.dataViewType))return false;
            else if(!object.Equals(a.viewType, b.viewType))return false;
            else if(!object.Equals(a.actionType, b.actionType))return false;
            else if(!normeto.opti.utilities.ValneVo.ListEquals<int>(a.acctidList, b.acctidList))return false;
            else if(!object.Equals(a.allPatients, b.allPatients))return false;
            else if(!object.Equals(a.dataId, b.dataId))return false;
            else if(!object.Equals(a.dataId2, b.dataId2))return false;
            else if(!object.Equals(a.dataId3, b.dataId3))return false;
            else if(!object.Equals(a.dataDate, b.dataDate))return false;
            else if(!normeto.opti.utilities.ValneVo.ListEquals<System.DateTime>(a.dataDateList, b.dataDateList))return false;
            else if(!string.Equals(a.sqlCommand, b.sqlCommand))return false;
            else if(!object.Equals(a.changeToUserPriv, b.changeToUserPriv))return false;
            else if(!object.Equals(a.dataZipped, b.dataZipped))return false;
            //Not comparing preDataObj
            else if(!string.Equals(a.preDataStr, b.preDataStr))return false;
            else if(!normeto.opti.utilities.NORMETOArray.ArrayEquals<normeto.libs.StringDifference.Diff.Item>(a.preDataDiffItemArr, b.preDataDiffItemArr, false))return false;

            //Not comparing postDataObj
            else if(!string.Equals(a.postDataStr, b.postDataStr))return false;
            else if(!normeto.opti.utilities.NORMETOArray.ArrayEquals<normeto.libs.StringDifference.Diff.Item>(a.postDataDiffItemArr, b.postDataDiffItemArr, false))return false;

            else if(!object.Equals(a.dataSetupVersionNumber, b.dataSetupVersionNumber))return false;
            else if(!object.Equals(a.dataCleanupVersionNumber, b.dataCleanupVersionNumber))return false;

            // Only when every field of this class matches does the result come from the base
            // class's comparison of its own fields.
            return AuditLog_Base.Equals((AuditLog_Base)a, (AuditLog_Base)b);
        }
        /// <summary>
        /// The hash comes only from the base class. None of the fields compared in this class's
        /// Equals are mixed into it.
        /// </summary>
        public override int GetHashCode(){
            return base.GetHashCode();
        }

        /// <summary>
        /// Names the database table that this record's columns and indexes describe.
        /// </summary>
        public override string TableName{ get{ return "audit_log"; } }
        [System.Xml.Serialization.XmlIgnore]
        public static System.Collections.Generic.List<SqlColumn> SqlColumnListStatic{
            get{
                if(!AuditLog_RecordAction.sqlColumnList_isInit){
                    lock(sqlColumnList_lockObj){
                        if(!AuditLog_RecordAction.sqlColumnList_isInit){
                            // The base columns go in first and the columns of this class follow.
                            // The whole list is then sorted, so the final order is by name, not by
                            // the order the columns were added.
                            AuditLog_RecordAction.sqlColumnList = new System.Collections.Generic.List<SqlColumn>();
                            AuditLog_RecordAction.sqlColumnList.AddRange(AuditLog_Base.SqlColumnListStatic);
                            // Several column names differ from the field names they fill. For
                            // example, view_type fills dataViewType, view_type_2 fills viewType
                            // and data_type_enum fills dataType, as setMemberFromSqlValue shows.
                            AuditLog_RecordAction.sqlColumnList.AddRange(new System.Collections.Generic.List<SqlColumn>(new SqlColumn[]{
                                //child class additional columns for "SqlColumnList" property
                                new SqlColumn("increment_count", SqlColumn.DataType.Int32),
                                new SqlColumn("prev_id", SqlColumn.DataType.Int64),
                                new SqlColumn("prev_table_number", SqlColumn.DataType.Int64),
                                new SqlColumn("table_name", SqlColumn.DataType.String),
                                new SqlColumn("table_number", SqlColumn.DataType.Int64),
                                new SqlColumn("data_type_enum", SqlColumn.DataType.Int32),
                                new SqlColumn("data_type_list", SqlColumn.DataType.String),
                                new SqlColumn("sub_data_type_list", SqlColumn.DataType.String),
                                new SqlColumn("view_type", SqlColumn.DataType.Int32),
                                new SqlColumn("view_type_2", SqlColumn.DataType.Int32),
                                new SqlColumn("action_type", SqlColumn.DataType.Int32),
                                new SqlColumn("acctid", SqlColumn.DataType.Int32),
                                new SqlColumn("acctid_list", SqlColumn.DataType.String),
                                new SqlColumn("all_patients", SqlColumn.DataType.Bool),
                                new SqlColumn("data_id", SqlColumn.DataType.Int64),
                                new SqlColumn("data_id_2", SqlColumn.DataType.Int64),
                                new SqlColumn("data_id_3", SqlColumn.DataType.Int64),
                                new SqlColumn("data_date", SqlColumn.DataType.DateTime),
                                new SqlColumn("data_date_list", SqlColumn.DataType.String),
                                new SqlColumn("sql_command", SqlColumn.DataType.String),
                                new SqlColumn("change_to_user_priv", SqlColumn.DataType.Bool),
                                new SqlColumn("data_zipped", SqlColumn.DataType.Bool),
                                new SqlColumn("pre_data", SqlColumn.DataType.LongBlob),
                                new SqlColumn("pre_data_diff", SqlColumn.DataType.String),
                                new SqlColumn("post_data", SqlColumn.DataType.LongBlob),
                                new SqlColumn("post_data_diff", SqlColumn.DataType.String),
                                new SqlColumn("data_setup_version_number", SqlColumn.DataType.Int32),
                                new SqlColumn("data_cleanup_version_number", SqlColumn.DataType.Int32)
                            }));
                            // Sorts by column name with SqlColumn.CompareName before the flag is
                            // set.
                            normeto.opti.utilities.ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());
                            // The flag is set only after the list is filled and sorted, so a
                            // reader that sees it set skips straight to the finished list.
                            AuditLog_RecordAction.sqlColumnList_isInit = true;
                        }
                    }
                }
                // Every caller gets the same shared list object, not a copy.
                return AuditLog_RecordAction.sqlColumnList;
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public override System.Collections.Generic.List<SqlColumn> SqlColumnList{ get{ return AuditLog_RecordAction.SqlColumnListStatic; } }

        /// <summary>
        /// Builds the five secondary indexes, Index_2 through Index_6, once, using the same
        /// double-checked locking as the column list. Each index is named by its Indexes enum
        /// value's description, and its columns are kept in the order they are added.
        /// </summary>
        public static System.Collections.Generic.List<SqlTableIndex> SqlTableIndexList{
            get{
                if(!sqlTableIndexList_isInit){
                    lock(sqlTableIndexList_lockObj){
                        if(!sqlTableIndexList_isInit){
                            // A single column-list variable is reused for every index. It is set
                            // to null before each new index so that index starts a fresh list
                            // instead of adding columns to the previous index's list.
                            System.Collections.Generic.List<SqlTableIndexColumn> sqlTableIndexColumnList = null;
                            
                            //Index_2 //i2 for comparing by date, to accelerate "At Startup to set various" <- Actually, this is for comparing row by row for realtime doubling data updates
                            normeto.opti.utilities.ValneVo.Add<SqlTableIndexColumn>(ref sqlTableIndexColumnList, new SqlTableIndexColumn("date"));
                            // In this first index, date leads, followed by empid and acctid.
                            normeto.opti.utilities.ValneVo.Add<SqlTableIndexColumn>(ref sqlTableIndexColumnList, new SqlTableIndexColumn("empid"));
                            normeto.opti.utilities.ValneVo.Add<SqlTableIndexColumn>(ref sqlTableIndexColumnList, new SqlTableIndexColumn("acctid"));
                            // Passing sqlTableIndexList by ref lets Add work on the static list
                            // itself. That list is the value returned below.
                            normeto.opti.utilities.ValneVo.Add<SqlTableIndex>(ref sqlTableIndexList, new SqlTableIndex(normeto.opti.utilities.MeldeVo.GetEnumDescription(AuditLog_RecordAction.Indexes.Index_2),
                                0, //sort order
                                sqlTableIndexColumnList
                            ));
                            
                            //Index_3 //i3 for quickly assessing doubler performance
                            sqlTableIndexColumnList = null;
                            // This index leads with date and acctid, then data_type_enum and
                            // data_id.
                            normeto.opti.utilities.ValneVo.Add<SqlTableIndexColumn>(ref sqlTableIndexColumnList, new SqlTableIndexColumn("date"));
                            normeto.opti.utilities.ValneVo.Add<SqlTableIndexColumn>(ref sqlTableIndexColumnList, new SqlTableIndexColumn("acctid"));
                            normeto.opti.utilities.ValneVo.Add<SqlTableIndexColumn>(ref sqlTableIndexColumnList, new SqlTableIndexColumn("data_type_enum"));
                            normeto.opti.utilities.ValneVo.Add<SqlTableIndexColumn>(ref sqlTableIndexColumnList, new SqlTableIndexColumn("data_id"));
                            normeto.opti.utilities.ValneVo.Add<SqlTableIndex>(ref sqlTableIndexList, new SqlTableIndex(normeto.opti.utilities.MeldeVo.GetEnumDescription(AuditLog_RecordAction.Indexes.Index_3),
                                1, //sort order
                                sqlTableIndexColumnList
                            ));
                            
                            //Index_4 //i4 for "all patient chronologies" keystroke log(s)
                            sqlTableIndexColumnList = null;
                            // Same leading columns as the index above, but ending in data_date
                            // instead of data_id.
                            normeto.opti.utilities.ValneVo.Add<SqlTableIndexColumn>(ref sqlTableIndexColumnList, new SqlTableIndexColumn("date"));
                            normeto.opti.utilities.ValneVo.Add<SqlTableIndexColumn>(ref sqlTableIndexColumnList, new SqlTableIndexColumn("acctid"));
                            normeto.opti.utilities.ValneVo.Add<SqlTableIndexColumn>(ref sqlTableIndexColumnList, new SqlTableIndexColumn("data_type_enum"));
                            normeto.opti.utilities.ValneVo.Add<SqlTableIndexColumn>(ref sqlTableIndexColumnList, new SqlTableIndexColumn("data_date"));
                            normeto.opti.utilities.ValneVo.Add<SqlTableIndex>(ref sqlTableIndexList, new SqlTableIndex(normeto.opti.utilities.MeldeVo.GetEnumDescription(AuditLog_RecordAction.Indexes.Index_4),
                                2, //sort order
                                sqlTableIndexColumnList
                            ));
                            
                            //Index_5 //i5 for optimizing "Get Sql Column Stats" retrieval
                            sqlTableIndexColumnList = null;
                            // Leads with acctid rather than date. It has only two columns.
                            normeto.opti.utilities.ValneVo.Add<SqlTableIndexColumn>(ref sqlTableIndexColumnList, new SqlTableIndexColumn("acctid"));
                            normeto.opti.utilities.ValneVo.Add<SqlTableIndexColumn>(ref sqlTableIndexColumnList, new SqlTableIndexColumn("data_type_enum"));
                            normeto.opti.utilities.ValneVo.Add<SqlTableIndex>(ref sqlTableIndexList, new SqlTableIndex(normeto.opti.utilities.MeldeVo.GetEnumDescription(AuditLog_RecordAction.Indexes.Index_5),
                                3, //sort order
                                sqlTableIndexColumnList
                            ));
                            
                            //Index_6
                            sqlTableIndexColumnList = null;
                            // The widest index. It leads with complete and ends with date, and
                            // covers the three data ids, data_date, action_type and
                            // increment_count in between.
                            normeto.opti.utilities.ValneVo.Add<SqlTableIndexColumn>(ref sqlTableIndexColumnList, new SqlTableIndexColumn("complete"));
                            normeto.opti.utilities.ValneVo.Add<SqlTableIndexColumn>(ref sqlTableIndexColumnList, new SqlTableIndexColumn("acctid"));
                            normeto.opti.utilities.ValneVo.Add<SqlTableIndexColumn>(ref sqlTableIndexColumnList, new SqlTableIndexColumn("data_type_enum"));
                            normeto.opti.utilities.ValneVo.Add<SqlTableIndexColumn>(ref sqlTableIndexColumnList, new SqlTableIndexColumn("data_id"));
                            normeto.opti.utilities.ValneVo.Add<SqlTableIndexColumn>(ref sqlTableIndexColumnList, new SqlTableIndexColumn("data_id_2"));
                            normeto.opti.utilities.ValneVo.Add<SqlTableIndexColumn>(ref sqlTableIndexColumnList, new SqlTableIndexColumn("data_id_3"));
                            normeto.opti.utilities.ValneVo.Add<SqlTableIndexColumn>(ref sqlTableIndexColumnList, new SqlTableIndexColumn("data_date"));
                            normeto.opti.utilities.ValneVo.Add<SqlTableIndexColumn>(ref sqlTableIndexColumnList, new SqlTableIndexColumn("action_type"));
                            normeto.opti.utilities.ValneVo.Add<SqlTableIndexColumn>(ref sqlTableIndexColumnList, new SqlTableIndexColumn("increment_count"));
                            normeto.opti.utilities.ValneVo.Add<SqlTableIndexColumn>(ref sqlTableIndexColumnList, new SqlTableIndexColumn("date"));
                            // Sort orders 0 to 4 follow the order in which the five indexes are
                            // added.
                            normeto.opti.utilities.ValneVo.Add<SqlTableIndex>(ref sqlTableIndexList, new SqlTableIndex(normeto.opti.utilities.MeldeVo.GetEnumDescription(AuditLog_RecordAction.Indexes.Index_6),
                                4, //sort order
                                sqlTableIndexColumnList
                            ));
                            
                            // Set only after all five indexes have been added to the list.
                            sqlTableIndexList_isInit = true;
                        }
                    }
                }
                // Returns the shared static list, so callers see the same list object.
                return AuditLog_RecordAction.sqlTableIndexList;
            }
        }
        /// <summary>
        /// Fills one field from one loaded column value, chosen by col.name. Nullable casts accept
        /// a null value. The non-nullable casts, such as (long), (bool) and (int), throw when the
        /// value is null. Any column name not matched here, such as the base-class columns, is
        /// passed to base.setMemberFromSqlValue.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal){
            switch(col.name){
                case "increment_count":{
                    this.incrementCount = (System.Nullable<int>)colVal.value;
                }break;
                case "prev_id":{
                    this.prevId = (System.Nullable<long>)colVal.value;
                }break;
                case "prev_table_number":{
                    this.prevTableNumber = (System.Nullable<long>)colVal.value;
                }break;
                case "table_name":{
                    this.tableName = ((string)colVal.value);
                }break;
                case "table_number":{
                    this.tableNumber = (long)colVal.value;
                }break;
                // The column name data_type_enum holds the value that becomes dataType.
                case "data_type_enum":{
                    this.dataType = (NORMETOAdmin.DataType)colVal.value;
                }break;
                // Reads a comma-separated list of numbers. Empty entries are dropped by the split,
                // text that is not an integer is skipped, and values below 1 are skipped. Example:
                // "3,,0,x,7" yields 3 and 7. The list field is not cleared first, so parsed values
                // are added to whatever it already holds.
                case "data_type_list":{ //set as List<NORMETOAdmin.DataType> dataTypeList
                    if(colVal.value != null && colVal.value is string){
                        var list = normeto.opti.utilities.NORMETOString.Split((string)colVal.value, new string[]{","}, System.StringSplitOptions.RemoveEmptyEntries);
                        if(normeto.opti.utilities.ValneVo.NotNullOrEmpty(list)){
                            foreach(string item in list){
                                int itemInt = 0;
                                if(!int.TryParse(item, out itemInt))continue;
                                else if(itemInt < 1)continue;
                                else normeto.opti.utilities.ValneVo.AddValue<NORMETOAdmin.DataType>(ref this.dataTypeList, (NORMETOAdmin.DataType)itemInt);
                            }
                        }
                    }
                }break;
                // Same parsing as data_type_list, including the skip of values below 1, here
                // filling subDataTypeList.
                case "sub_data_type_list":{ //set as List<NORMETOAdmin.SubDataType> subDataTypeList
                    if(colVal.value != null && colVal.value is string){
                        var list = normeto.opti.utilities.NORMETOString.Split((string)colVal.value, new string[]{","}, System.StringSplitOptions.RemoveEmptyEntries);
                        if(normeto.opti.utilities.ValneVo.NotNullOrEmpty(list)){
                            foreach(string item in list){
                                int itemInt = 0;
                                if(!int.TryParse(item, out itemInt))continue;
                                else if(itemInt < 1)continue;
                                else normeto.opti.utilities.ValneVo.AddValue<NORMETOAdmin.SubDataType>(ref this.subDataTypeList, (NORMETOAdmin.SubDataType)itemInt);
                            }
                        }
                    }
                }break;
                // view_type fills dataViewType, while view_type_2 below fills viewType. Both are
                // cast to DataViewType.
                case "view_type":{
                    this.dataViewType = (NORMETOAdmin.DataViewType)colVal.value;
                }break;
                case "view_type_2":{
                    this.viewType = (NORMETOAdmin.DataViewType)colVal.value;
                }break;
                case "action_type":{
                    this.actionType = (NORMETOAdmin.DataActionType)colVal.value;
                }break;
                // Same parsing as the type lists, but only negative values are dropped, so an
                // account id of 0 is kept. Example: "0,-2,5" yields 0 and 5.
                case "acctid_list":{ //set as List<int> acctidList
                    if(colVal.value != null && colVal.value is string){
                        var list = normeto.opti.utilities.NORMETOString.Split((string)colVal.value, new string[]{","}, System.StringSplitOptions.RemoveEmptyEntries);
                        if(normeto.opti.utilities.ValneVo.NotNullOrEmpty(list)){
                            foreach(string item in list){
                                int itemInt = 0;
                                if(!int.TryParse(item, out itemInt))continue;
                                else if(itemInt < 0)continue;
                                else normeto.opti.utilities.ValneVo.AddValue<int>(ref this.acctidList, itemInt);
                            }
                        }
                    }
                }break;
                case "all_patients":{
                    this.allPatients = (bool)colVal.value;
                }break;
                case "data_id":{
                    this.dataId = (System.Nullable<long>)colVal.value;
                }break;
                case "data_id_2":{
                    this.dataId2 = (System.Nullable<long>)colVal.value;
                }break;
                case "data_id_3":{
                    this.dataId3 = (System.Nullable<long>)colVal.value;
                }break;
                case "data_date":{
                    this.dataDate = (System.Nullable<System.DateTime>)colVal.value;
                }break;
                // Each comma-separated entry is parsed as a 14-digit yyyyMMddHHmmss timestamp. An
                // entry that fails to parse is skipped rather than stopping the load.
                case "data_date_list":{ //set as List<System.DateTime> dataDateList
                    if(colVal.value != null && colVal.value is string){
                        var list = normeto.opti.utilities.NORMETOString.Split((string)colVal.value, new string[]{","}, System.StringSplitOptions.RemoveEmptyEntries);
                        if(normeto.opti.utilities.ValneVo.NotNullOrEmpty(list)){
                            foreach(string item in list){
                                System.Nullable<System.DateTime> itemDateTime = DateTimeHelpers.Parse(item, "yyyyMMddHHmmss");
                                if(!itemDateTime.HasValue)continue;
                                else normeto.opti.utilities.ValneVo.AddValue<System.DateTime>(ref this.dataDateList, itemDateTime.Value);
                            }
                        }
                    }
                }break;
                case "sql_command":{
                    this.sqlCommand = (string)colVal.value;
                }break;
                case "change_to_user_priv":{
                    this.changeToUserPriv = (bool)colVal.value;
                }break;
                case "data_zipped":{
                    this.dataZipped = (bool)colVal.value;
                }break;
                // Both pre-data forms are cleared first, so no string left from an earlier load
                // stays alongside the new bytes. Only a non-empty byte[] is stored, so an empty or
                // null blob leaves preDataByteArr null.
                case "pre_data":{ //set as byte[] preDataByteArr
                    this.preDataByteArr = null;
                    this.preDataStr = null;
                    if(colVal.value != null && colVal.value is byte[] && normeto.opti.utilities.NORMETOArray.NotNullOrEmpty((byte[])colVal.value))this.preDataByteArr = (byte[])colVal.value;
                }break;
                case "pre_data_diff":{
                    this.preDataDiffStr = (string)colVal.value;
                }break;
                // Same handling as pre_data, for the post-data bytes and string.
                case "post_data":{ //set as byte[] postDataByteArr
                    this.postDataByteArr = null;
                    this.postDataStr = null;
                    if(colVal.value != null && colVal.value is byte[] && normeto.opti.utilities.NORMETOArray.NotNullOrEmpty((byte[])colVal.value))this.postDataByteArr = (byte[])colVal.value;
                }break;
                case "post_data_diff":{
                    this.postDataDiffStr = (string)colVal.value;
                }break;
                case "data_setup_version_number":{
                    this.dataSetupVersionNumber = (int)colVal.value;
                }break;
                case "data_cleanup_version_number":{
                    this.dataCleanupVersionNumber = (int)colVal.value;
                }break;
                // Column names this class does not handle go to the base class.
                default:{
                    base.setMemberFromSqlValue(col, colVal);
                }break;
            }
        }
    }
}
