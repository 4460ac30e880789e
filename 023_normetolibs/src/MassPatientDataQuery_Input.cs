/*
 * Translates between RetrievalTable and JoinOnTable enum values and the SQL table name strings
 * used for them, and supplies a column collection for querying each retrieval table.
 * getTableNameForRetrievalTable and getRetrievalTableForTableName are lookups in opposite
 * directions. getColCollForRetrievalTable routes a RetrievalTable to one of the private static
 * ColColl_ properties. Each of those properties builds its SqlColumnCollection on first read, from
 * a record type's SqlColumnListStatic minus a fixed set of column names, and keeps it in a static
 * field guarded by a per-table flag and lock object. Once built, a table's collection is the same
 * instance for every later caller in the process.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace normeto.libs
{
	public partial class MassPatientDataQuery
	{
		public partial class Input
		{
            /// <summary>
            /// Tests the RetrievalTable members in turn with Equals and returns the table name of
            /// the first match. Names do not always follow the member names:
            /// RetrievalTable.FramePageData gives "framepage" and RetrievalTable.ContactOrder gives
            /// "contorders". A value with no branch, such as a member added to RetrievalTable but
            /// not here, throws a bare Exception with no message rather than returning null.
            /// </summary>
            public static String getTableNameForRetrievalTable(RetrievalTable retrievalTable)
            {
                // These twenty strings must match, one for one, the ones tested in
                // getRetrievalTableForTableName, so that a name produced here maps back to the
                // same member. A new retrieval table also needs a branch in
                // getColCollForRetrievalTable, which otherwise throws for it.
                if      (retrievalTable.Equals(RetrievalTable.Patients                       )) return "patients";
                else if (retrievalTable.Equals(RetrievalTable.Mcs                            )) return "mcs";
                else if (retrievalTable.Equals(RetrievalTable.Mcrx                           )) return "mcrx";
                else if (retrievalTable.Equals(RetrievalTable.EhrFile                        )) return "ehr_file";
                else if (retrievalTable.Equals(RetrievalTable.Appts                          )) return "appts";
                else if (retrievalTable.Equals(RetrievalTable.EmpSched                       )) return "empsched";
                else if (retrievalTable.Equals(RetrievalTable.EmpSchedDay                    )) return "empschedday";
                else if (retrievalTable.Equals(RetrievalTable.Invoice                        )) return "invoice";
                else if (retrievalTable.Equals(RetrievalTable.TransData                      )) return "trans_data";
                else if (retrievalTable.Equals(RetrievalTable.TransPay                       )) return "trans_pay";
                else if (retrievalTable.Equals(RetrievalTable.FramePageData                  )) return "framepage";
                else if (retrievalTable.Equals(RetrievalTable.ContactOrder                   )) return "contorders";
                else if (retrievalTable.Equals(RetrievalTable.PatFile                        )) return "pat_file";
                else if (retrievalTable.Equals(RetrievalTable.PatientPortalCredentialLog     )) return "patient_portal_credential_log";
                else if (retrievalTable.Equals(RetrievalTable.FileUsers_Local                )) return "file_users_local";
                else if (retrievalTable.Equals(RetrievalTable.MuRecord                       )) return "mu_record";
                else if (retrievalTable.Equals(RetrievalTable.MuRecord_File                  )) return "mu_record_file";
                else if (retrievalTable.Equals(RetrievalTable.MuRecord_SecureEmail           )) return "mu_record_secure_email";
                else if (retrievalTable.Equals(RetrievalTable.MuRecord_ePrescribe_Prescription)) return "prescription_record_mu";
                else if (retrievalTable.Equals(RetrievalTable.Reminder                       )) return "reminders";
                else throw new Exception(); 
            }

            /// <summary>
            /// Inverse of getTableNameForRetrievalTable: returns the member whose table name equals
            /// tableName, or null when nothing matches, so callers can test a name without catching
            /// an exception. String.Equals here is ordinal and case-sensitive: "reminders" gives
            /// RetrievalTable.Reminder, but "Reminders" or "reminders " with a trailing space gives
            /// null. Round trip: getTableNameForRetrievalTable(RetrievalTable.TransPay) yields
            /// "trans_pay", and passing "trans_pay" here yields RetrievalTable.TransPay again.
            /// </summary>
            public static RetrievalTable? getRetrievalTableForTableName(String tableName)
            {
                // Tested first because every later branch calls tableName.Equals, which throws a
                // NullReferenceException on a null string. An empty string returns null here
                // directly, while a string of only spaces passes this test, matches nothing, and
                // reaches the final null.
                if      (String.IsNullOrEmpty(tableName)                    ) return null;
                else if (tableName.Equals("patients"                       )) return RetrievalTable.Patients;
                else if (tableName.Equals("mcs"                            )) return RetrievalTable.Mcs;
                else if (tableName.Equals("mcrx"                           )) return RetrievalTable.Mcrx;
                else if (tableName.Equals("ehr_file"                       )) return RetrievalTable.EhrFile;
                else if (tableName.Equals("appts"                          )) return RetrievalTable.Appts;
                else if (tableName.Equals("empsched"                       )) return RetrievalTable.EmpSched;
                else if (tableName.Equals("empschedday"                    )) return RetrievalTable.EmpSchedDay;
                else if (tableName.Equals("invoice"                        )) return RetrievalTable.Invoice;
                else if (tableName.Equals("trans_data"                     )) return RetrievalTable.TransData;
                else if (tableName.Equals("trans_pay"                      )) return RetrievalTable.TransPay;
                else if (tableName.Equals("framepage"                      )) return RetrievalTable.FramePageData;
                else if (tableName.Equals("contorders"                     )) return RetrievalTable.ContactOrder;
                else if (tableName.Equals("pat_file"                       )) return RetrievalTable.PatFile;
                else if (tableName.Equals("patient_portal_credential_log"  )) return RetrievalTable.PatientPortalCredentialLog;
                else if (tableName.Equals("file_users_local"               )) return RetrievalTable.FileUsers_Local;
                else if (tableName.Equals("mu_record"                      )) return RetrievalTable.MuRecord;
                else if (tableName.Equals("mu_record_file"                 )) return RetrievalTable.MuRecord_File;
                else if (tableName.Equals("mu_record_secure_email"         )) return RetrievalTable.MuRecord_SecureEmail;
                else if (tableName.Equals("prescription_record_mu"         )) return RetrievalTable.MuRecord_ePrescribe_Prescription;
                else if (tableName.Equals("reminders"                      )) return RetrievalTable.Reminder;
                else return null; 
            }

            /// <summary>
            /// Handles only the five JoinOnTable members listed, each mapped to the same name its
            /// RetrievalTable counterpart gets, such as JoinOnTable.Invoice to "invoice" and
            /// JoinOnTable.MuRecord_ePrescribe_Prescription to "prescription_record_mu". There is
            /// no reverse lookup for join tables here, and any other value throws a bare Exception.
            /// </summary>
            public static String getTableNameForJoinOnTable(JoinOnTable joinOnTable)
            {
                if      (joinOnTable.Equals(JoinOnTable.Mcs                            )) return "mcs";
                else if (joinOnTable.Equals(JoinOnTable.Invoice                        )) return "invoice";
                else if (joinOnTable.Equals(JoinOnTable.TransPay                       )) return "trans_pay";
                else if (joinOnTable.Equals(JoinOnTable.EhrFile                        )) return "ehr_file";
                else if (joinOnTable.Equals(JoinOnTable.MuRecord_ePrescribe_Prescription)) return "prescription_record_mu";
                else throw new Exception(); 
            }

            #region SqlColumns

            /// <summary>
            /// Column set for the "patients" table: the Patient record's static column list with
            /// sixteen columns taken out by name, built once and cached in colColl_patients. The
            /// getter uses double-checked locking on colColl_patients_lockObj, with
            /// colColl_patients_isInit as the flag. Every other ColColl_ property below repeats
            /// this pattern with its own field, flag and lock object, so building one table's
            /// collection never waits on another's.
            /// </summary>
            static SqlColumnCollection ColColl_patients
            {
                get
                {
                    // Unlocked fast path: once the flag is set, readers return the cached
                    // collection without taking the lock.
                    if (!colColl_patients_isInit)
                    {
                        // Only one thread at a time can enter the build for this table; others
                        // wait here on this table's own lock object.
                        lock (colColl_patients_lockObj)
                        {
                            // Checked again inside the lock because a thread that waited above may
                            // find that the thread ahead of it has already built the collection.
                            // Without this second test the list would be built a second time and
                            // the field reassigned.
                            if (!colColl_patients_isInit)
                            {
                                // getNewList is given Patient.SqlColumnListStatic, and every
                                // removal below works on the list it returns, held in the local
                                // variable until it is wrapped in a SqlColumnCollection.
                                List<SqlColumn> list = ValneVo.getNewList(Patient.SqlColumnListStatic);
                                // Each removal builds a probe SqlColumn holding only a name and
                                // drops the entries of list that SqlColumn.CompareName() judges
                                // equal to it, so matching is by column name alone. To take one
                                // more column out of patient queries, add a line of this form
                                // before the collection is created.
                                ValneVo.RemoveAllMatching(new SqlColumn("family_id"          ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("balance"            ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("ins_balance"        ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("last_update"        ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("recall_type"        ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("eppointid"          ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("ws_updated"         ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("last_exam"          ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("last_paid"          ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("last_frame"         ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("last_cl"            ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("locid"              ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("patient_name_type"  ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("patient_birth_time" ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("insert_guid"        ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("created_datetime"   ), list, SqlColumn.CompareName());
                                // The collection is stored before the flag is set, and the
                                // unlocked check above depends on this order. Setting the flag
                                // first would let another thread see true and return a field that
                                // is still null.
                                colColl_patients = new SqlColumnCollection(list);
                                colColl_patients_isInit = true;
                            }
                        }
                    }
                    // On the first call this returns the collection just built; on later calls
                    // from any thread it returns that same cached instance.
                    return colColl_patients;
                }
            }

            /// <summary>
            /// Column set for the "mcs" table, built from MedComp.SqlColumnListStatic with four
            /// columns removed: complete, last_updated, insert_guid and created_datetime.
            /// </summary>
            static SqlColumnCollection ColColl_mcs
            {
                get
                {
                    if (!colColl_mcs_isInit)
                    {
                        lock (colColl_mcs_lockObj)
                        {
                            if (!colColl_mcs_isInit)
                            {
                                List<SqlColumn> list = ValneVo.getNewList(MedComp.SqlColumnListStatic);
                                ValneVo.RemoveAllMatching(new SqlColumn("complete"           ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("last_updated"       ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("insert_guid"        ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("created_datetime"   ), list, SqlColumn.CompareName());
                                // As in the patients getter, the field is filled before
                                // colColl_mcs_isInit is set to true, so a reader that sees the
                                // flag also finds the collection.
                                colColl_mcs = new SqlColumnCollection(list);
                                colColl_mcs_isInit = true;
                            }
                        }
                    }
                    return colColl_mcs;
                }
            }

            /// <summary>
            /// Column set for the "mcrx" table. It starts from the same MedComp list as ColColl_mcs
            /// and removes the same four names, so both collections hold the same column names. It
            /// is still built independently, with its own flag and lock, so reading one does not
            /// build the other, and a column change meant for both tables has to be made in both
            /// getters.
            /// </summary>
            static SqlColumnCollection ColColl_mcrx
            {
                get
                {
                    if (!colColl_mcrx_isInit)
                    {
                        lock (colColl_mcrx_lockObj)
                        {
                            if (!colColl_mcrx_isInit)
                            {
                                List<SqlColumn> list = ValneVo.getNewList(MedComp.SqlColumnListStatic);
                                ValneVo.RemoveAllMatching(new SqlColumn("complete"           ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("last_updated"       ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("insert_guid"        ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("created_datetime"   ), list, SqlColumn.CompareName());
                                colColl_mcrx = new SqlColumnCollection(list);
                                colColl_mcrx_isInit = true;
                            }
                        }
                    }
                    return colColl_mcrx;
                }
            }

            /// <summary>
            /// Column set for the "ehr_file" table, taken from File.SqlColumnListStatic with three
            /// columns removed: insert_guid, created_datetime and last_modified_datetime.
            /// </summary>
            static SqlColumnCollection ColColl_ehrFile
            {
                get
                {
                    if (!colColl_ehrFile_isInit)
                    {
                        lock (colColl_ehrFile_lockObj)
                        {
                            if (!colColl_ehrFile_isInit)
                            {
                                List<SqlColumn> list = ValneVo.getNewList(File.SqlColumnListStatic);
                                ValneVo.RemoveAllMatching(new SqlColumn("insert_guid"         ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("created_datetime"    ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("last_modified_datetime"), list, SqlColumn.CompareName());
                                colColl_ehrFile = new SqlColumnCollection(list);
                                colColl_ehrFile_isInit = true;
                            }
                        }
                    }
                    return colColl_ehrFile;
                }
            }
            /// <summary>
            /// Column set for the "appts" table: the Schedule record's static list with twelve
            /// columns removed, the longest removal list after the patients one. Matching is by
            /// exact name, so the "created_date" entry here drops only a column spelled exactly
            /// that way.
            /// </summary>
            static SqlColumnCollection ColColl_appts
            {
                get
                {
                    if (!colColl_appts_isInit)
                    {
                        lock (colColl_appts_lockObj)
                        {
                            if (!colColl_appts_isInit)
                            {
                                List<SqlColumn> list = ValneVo.getNewList(Schedule.SqlColumnListStatic);
                                ValneVo.RemoveAllMatching(new SqlColumn("showed"             ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("reschedid"          ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("signedout"          ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("yearout"            ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("last_updated"       ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("eppointid"          ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("ws_updated"         ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("locid"              ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("discharge_disp"     ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("room"               ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("roomtime"           ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("created_date"       ), list, SqlColumn.CompareName());
                                colColl_appts = new SqlColumnCollection(list);
                                colColl_appts_isInit = true;
                            }
                        }
                    }
                    return colColl_appts;
                }
            }

            /// <summary>
            /// Column set for the "empsched" table: EmpSched.SqlColumnListStatic with nothing
            /// removed, so every column in that list is retrieved. Any removal added later belongs
            /// between the getNewList call and the new SqlColumnCollection.
            /// </summary>
            static SqlColumnCollection ColColl_empSched
            {
                get
                {
                    if (!colColl_empSched_isInit)
                    {
                        lock (colColl_empSched_lockObj)
                        {
                            if (!colColl_empSched_isInit)
                            {
                                List<SqlColumn> list = ValneVo.getNewList(EmpSched.SqlColumnListStatic);
                                // With no removals, the collection wraps the list exactly as
                                // getNewList returned it.
                                colColl_empSched = new SqlColumnCollection(list);
                                colColl_empSched_isInit = true;
                            }
                        }
                    }
                    return colColl_empSched;
                }
            }

            /// <summary>
            /// Column set for the "empschedday" table: the EmpSchedDay list taken whole, with no
            /// columns removed, built and cached with the same locking as the others.
            /// </summary>
            static SqlColumnCollection ColColl_empSchedDay
            {
                get
                {
                    if (!colColl_empSchedDay_isInit)
                    {
                        lock (colColl_empSchedDay_lockObj)
                        {
                            if (!colColl_empSchedDay_isInit)
                            {
                                List<SqlColumn> list = ValneVo.getNewList(EmpSchedDay.SqlColumnListStatic);
                                colColl_empSchedDay = new SqlColumnCollection(list);
                                colColl_empSchedDay_isInit = true;
                            }
                        }
                    }
                    return colColl_empSchedDay;
                }
            }

            /// <summary>
            /// Column set for the "invoice" table, from Invoice.SqlColumnListStatic with pat_bal,
            /// ins_bal, locid and optid removed.
            /// </summary>
            static SqlColumnCollection ColColl_invoice
            {
                get
                {
                    if (!colColl_invoice_isInit)
                    {
                        lock (colColl_invoice_lockObj)
                        {
                            if (!colColl_invoice_isInit)
                            {
                                List<SqlColumn> list = ValneVo.getNewList(Invoice.SqlColumnListStatic);
                                ValneVo.RemoveAllMatching(new SqlColumn("pat_bal"       ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("ins_bal"       ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("locid"         ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("optid"         ), list, SqlColumn.CompareName());
                                colColl_invoice = new SqlColumnCollection(list);
                                colColl_invoice_isInit = true;
                            }
                        }
                    }
                    return colColl_invoice;
                }
            }

            /// <summary>
            /// Column set for the "trans_data" table, built from the Trans record's list. It drops
            /// pat_bal and ins_bal, like the invoice set, and then insid and optiid. These are
            /// exact names, so each removal affects only a column spelled the same way.
            /// </summary>
            static SqlColumnCollection ColColl_transData
            {
                get
                {
                    if (!colColl_transData_isInit)
                    {
                        lock (colColl_transData_lockObj)
                        {
                            if (!colColl_transData_isInit)
                            {
                                List<SqlColumn> list = ValneVo.getNewList(Trans.SqlColumnListStatic);
                                ValneVo.RemoveAllMatching(new SqlColumn("pat_bal"       ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("ins_bal"       ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("insid"         ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("optiid"        ), list, SqlColumn.CompareName());
                                colColl_transData = new SqlColumnCollection(list);
                                colColl_transData_isInit = true;
                            }
                        }
                    }
                    return colColl_transData;
                }
            }

            /// <summary>
            /// Column set for the "trans_pay" table, taken whole from TransP.SqlColumnListStatic.
            /// JoinOnTable.TransPay maps to the same table name, but this collection is reached
            /// only through RetrievalTable.TransPay in getColCollForRetrievalTable.
            /// </summary>
            static SqlColumnCollection ColColl_transPay
            {
                get
                {
                    if (!colColl_transPay_isInit)
                    {
                        lock (colColl_transPay_lockObj)
                        {
                            if (!colColl_transPay_isInit)
                            {
                                List<SqlColumn> list = ValneVo.getNewList(TransP.SqlColumnListStatic);
                                colColl_transPay = new SqlColumnCollection(list);
                                colColl_transPay_isInit = true;
                            }
                        }
                    }
                    return colColl_transPay;
                }
            }

            /// <summary>
            /// Column set for the "framepage" table, taken whole from
            /// FramePageData.SqlColumnListStatic. RetrievalTable.FramePageData maps to this table
            /// name even though it differs from the member name.
            /// </summary>
            static SqlColumnCollection ColColl_framePageData
            {
                get
                {
                    if (!colColl_framePageData_isInit)
                    {
                        lock (colColl_framePageData_lockObj)
                        {
                            if (!colColl_framePageData_isInit)
                            {
                                List<SqlColumn> list = ValneVo.getNewList(FramePageData.SqlColumnListStatic);
                                colColl_framePageData = new SqlColumnCollection(list);
                                colColl_framePageData_isInit = true;
                            }
                        }
                    }
                    return colColl_framePageData;
                }
            }

            /// <summary>
            /// Column set for the "contorders" table, taken whole from
            /// ContactOrder.SqlColumnListStatic.
            /// </summary>
            static SqlColumnCollection ColColl_contactOrder
            {
                get
                {
                    if (!colColl_contactOrder_isInit)
                    {
                        lock (colColl_contactOrder_lockObj)
                        {
                            if (!colColl_contactOrder_isInit)
                            {
                                List<SqlColumn> list = ValneVo.getNewList(ContactOrder.SqlColumnListStatic);
                                colColl_contactOrder = new SqlColumnCollection(list);
                                colColl_contactOrder_isInit = true;
                            }
                        }
                    }
                    return colColl_contactOrder;
                }
            }

            /// <summary>
            /// Column set for the "pat_file" table: the PatFile list with seven columns removed
            /// (filename, description, tbl, file_type, storelocation, location and misc), leaving
            /// the rest of that record's columns in the query.
            /// </summary>
            static SqlColumnCollection ColColl_patFile
            {
                get
                {
                    if (!colColl_patFile_isInit)
                    {
                        lock (colColl_patFile_lockObj)
                        {
                            if (!colColl_patFile_isInit)
                            {
                                List<SqlColumn> list = ValneVo.getNewList(PatFile.SqlColumnListStatic);
                                // These seven removals use the same name-only matching as the
                                // patients list. Deleting a line here puts that column back into
                                // pat_file queries.
                                ValneVo.RemoveAllMatching(new SqlColumn("filename"     ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("description"  ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("tbl"          ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("file_type"    ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("storelocation"), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("location"     ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("misc"         ), list, SqlColumn.CompareName());
                                colColl_patFile = new SqlColumnCollection(list);
                                colColl_patFile_isInit = true;
                            }
                        }
                    }
                    return colColl_patFile;
                }
            }

            /// <summary>
            /// Column set for the "patient_portal_credential_log" table, taken whole from
            /// PatientPortal_CredentialHistory_Log.SqlColumnListStatic. The record type's name
            /// differs from both the table name and the RetrievalTable member
            /// PatientPortalCredentialLog.
            /// </summary>
            static SqlColumnCollection ColColl_patPortalCredentialLog
            {
                get
                {
                    if (!colColl_patPortalCredentialLog_isInit)
                    {
                        lock (colColl_patPortalCredentialLog_lockObj)
                        {
                            if (!colColl_patPortalCredentialLog_isInit)
                            {
                                List<SqlColumn> list = ValneVo.getNewList(PatientPortal_CredentialHistory_Log.SqlColumnListStatic);
                                colColl_patPortalCredentialLog = new SqlColumnCollection(list);
                                colColl_patPortalCredentialLog_isInit = true;
                            }
                        }
                    }
                    return colColl_patPortalCredentialLog;
                }
            }

            /// <summary>
            /// Column set for the "file_users_local" table, taken whole from
            /// FileUsers_Local.SqlColumnListStatic.
            /// </summary>
            static SqlColumnCollection ColColl_fileUsersLocal
            {
                get
                {
                    if (!colColl_fileUsersLocal_isInit)
                    {
                        lock (colColl_fileUsersLocal_lockObj)
                        {
                            if (!colColl_fileUsersLocal_isInit)
                            {
                                List<SqlColumn> list = ValneVo.getNewList(FileUsers_Local.SqlColumnListStatic);
                                colColl_fileUsersLocal = new SqlColumnCollection(list);
                                colColl_fileUsersLocal_isInit = true;
                            }
                        }
                    }
                    return colColl_fileUsersLocal;
                }
            }

            /// <summary>
            /// Nothing is removed here. The type is given with its full namespace, normeto.libs.MU,
            /// as are the three MU tables that follow.
            /// </summary>
            static SqlColumnCollection ColColl_muRecord
            {
                // Serves the "mu_record" table with the same double-checked build as the other
                // getters, guarded by colColl_muRecord_lockObj and colColl_muRecord_isInit.
                get
                {
                    if (!colColl_muRecord_isInit)
                    {
                        lock (colColl_muRecord_lockObj)
                        {
                            if (!colColl_muRecord_isInit)
                            {
                                List<SqlColumn> list = ValneVo.getNewList(normeto.libs.MU.MeaningfulUse_Record.SqlColumnListStatic);
                                colColl_muRecord = new SqlColumnCollection(list);
                                colColl_muRecord_isInit = true;
                            }
                        }
                    }
                    return colColl_muRecord;
                }
            }

            /// <summary>
            /// Column set for the "mu_record_file" table, taken whole from
            /// MeaningfulUse_Record_File's static list.
            /// </summary>
            static SqlColumnCollection ColColl_muRecordFile
            {
                get
                {
                    if (!colColl_muRecordFile_isInit)
                    {
                        lock (colColl_muRecordFile_lockObj)
                        {
                            if (!colColl_muRecordFile_isInit)
                            {
                                List<SqlColumn> list = ValneVo.getNewList(normeto.libs.MU.MeaningfulUse_Record_File.SqlColumnListStatic);
                                colColl_muRecordFile = new SqlColumnCollection(list);
                                colColl_muRecordFile_isInit = true;
                            }
                        }
                    }
                    return colColl_muRecordFile;
                }
            }


            /// <summary>
            /// Column set for the "mu_record_secure_email" table, taken whole from
            /// MeaningfulUse_Record_SecureEmail's static list.
            /// </summary>
            static SqlColumnCollection ColColl_muRecordSecureEmail
            {
                get
                {
                    if (!colColl_muRecordSecureEmail_isInit)
                    {
                        lock (colColl_muRecordSecureEmail_lockObj)
                        {
                            if (!colColl_muRecordSecureEmail_isInit)
                            {
                                List<SqlColumn> list = ValneVo.getNewList(normeto.libs.MU.MeaningfulUse_Record_SecureEmail.SqlColumnListStatic);
                                colColl_muRecordSecureEmail = new SqlColumnCollection(list);
                                colColl_muRecordSecureEmail_isInit = true;
                            }
                        }
                    }
                    return colColl_muRecordSecureEmail;
                }
            }


            /// <summary>
            /// Column set for RetrievalTable.MuRecord_ePrescribe_Prescription, whose table name is
            /// "prescription_record_mu", taken whole from
            /// MeaningfulUse_Record_EprescribePrescription's static list. This table is also a
            /// JoinOnTable member, but the join lookup returns only its name, never this
            /// collection.
            /// </summary>
            static SqlColumnCollection ColColl_muRecordEprescribePrescription
            {
                get
                {
                    if (!colColl_muRecordEprescribePrescription_isInit)
                    {
                        lock (colColl_muRecordEprescribePrescription_lockObj)
                        {
                            if (!colColl_muRecordEprescribePrescription_isInit)
                            {
                                List<SqlColumn> list = ValneVo.getNewList(normeto.libs.MU.MeaningfulUse_Record_EprescribePrescription.SqlColumnListStatic);
                                colColl_muRecordEprescribePrescription = new SqlColumnCollection(list);
                                colColl_muRecordEprescribePrescription_isInit = true;
                            }
                        }
                    }
                    return colColl_muRecordEprescribePrescription;
                }

            }

            /// <summary>
            /// Column set for the "reminders" table: the Reminder list with six columns removed
            /// (text, signoff, rem_xml, createdt, last_modified and reminders_due_date).
            /// </summary>
            static SqlColumnCollection ColColl_reminder
            {
                get
                {
                    if (!colColl_reminder_isInit)
                    {
                        lock (colColl_reminder_lockObj)
                        {
                            if (!colColl_reminder_isInit)
                            {
                                List<SqlColumn> list = ValneVo.getNewList(Reminder.SqlColumnListStatic);
                                // The reminder removals use the same name-only matching through
                                // SqlColumn.CompareName(). To put a column back into reminder
                                // queries, delete its line here.
                                ValneVo.RemoveAllMatching(new SqlColumn("text"               ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("signoff"            ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("rem_xml"            ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("createdt"           ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("last_modified"      ), list, SqlColumn.CompareName());
                                ValneVo.RemoveAllMatching(new SqlColumn("reminders_due_date" ), list, SqlColumn.CompareName());
                                colColl_reminder = new SqlColumnCollection(list);
                                colColl_reminder_isInit = true;
                            }
                        }
                    }
                    // Returns the cached reminders collection, the last table handled by
                    // getColCollForRetrievalTable.
                    return colColl_reminder;
                }
            }


            /// <summary>
            /// Returns the cached column collection for a retrieval table, using the same chain of
            /// Equals tests as getTableNameForRetrievalTable. For example, RetrievalTable.Mcrx
            /// reaches ColColl_mcrx, which on its first read builds from
            /// MedComp.SqlColumnListStatic less four columns and afterwards returns that same
            /// collection. A value with no branch throws a bare Exception, so a new RetrievalTable
            /// member needs a ColColl_ property and a branch here, as well as entries in both name
            /// lookups.
            /// </summary>
            public static SqlColumnCollection getColCollForRetrievalTable(RetrievalTable retrievalTable)
            {
                // Reading a ColColl_ property here is what triggers its lazy build. The cost of
                // building a table's collection therefore falls on the first caller that asks for
                // that table, and only that table's lock is held while it is built.
                if      (retrievalTable.Equals(RetrievalTable.Patients                       )) return ColColl_patients;
                else if (retrievalTable.Equals(RetrievalTable.Mcs                            )) return ColColl_mcs;
                else if (retrievalTable.Equals(RetrievalTable.Mcrx                           )) return ColColl_mcrx;
                else if (retrievalTable.Equals(RetrievalTable.EhrFile                        )) return ColColl_ehrFile;
                else if (retrievalTable.Equals(RetrievalTable.Appts                          )) return ColColl_appts;
                else if (retrievalTable.Equals(RetrievalTable.EmpSched                       )) return ColColl_empSched;
                else if (retrievalTable.Equals(RetrievalTable.EmpSchedDay                    )) return ColColl_empSchedDay;
                else if (retrievalTable.Equals(RetrievalTable.Invoice                        )) return ColColl_invoice;
                else if (retrievalTable.Equals(RetrievalTable.TransData                      )) return ColColl_transData;
                else if (retrievalTable.Equals(RetrievalTable.TransPay                       )) return ColColl_transPay;
                else if (retrievalTable.Equals(RetrievalTable.FramePageData                  )) return ColColl_framePageData;
                else if (retrievalTable.Equals(RetrievalTable.ContactOrder                   )) return ColColl_contactOrder;
                else if (retrievalTable.Equals(RetrievalTable.PatFile                        )) return ColColl_patFile;
                else if (retrievalTable.Equals(RetrievalTable.PatientPortalCredentialLog     )) return ColColl_patPortalCredentialLog;
                else if (retrievalTable.Equals(RetrievalTable.FileUsers_Local                )) return ColColl_fileUsersLocal;
                else if (retrievalTable.Equals(RetrievalTable.MuRecord                       )) return ColColl_muRecord;
                else if (retrievalTable.Equals(RetrievalTable.MuRecord_File                  )) return ColColl_muRecordFile;
                else if (retrievalTable.Equals(RetrievalTable.MuRecord_SecureEmail           )) return ColColl_muRecordSecureEmail;
                else if (retrievalTable.Equals(RetrievalTable.MuRecord_ePrescribe_Prescription)) return ColColl_muRecordEprescribePrescription;
                else if (retrievalTable.Equals(RetrievalTable.Reminder                       )) return ColColl_reminder;
                else throw new Exception();
            }

            #endregion SqlColumns
        }
    }
}
