/*
 * Runs patient data queries against the main database and turns the results into sorted lists of
 * typed records held on an Output object. Input carries the query settings: which tables to read,
 * how to read them, date ranges, account and employee filters, the SQL command and a ThreadWrapper
 * that is checked for cancellation. The multi-command method splits one Input into one sub-query
 * per table and join-table pair and passes each to getPatientRecordsWhereTheyHadEncounter.
 * Invoices gathered earlier are handed to later TransData or TransPay sub-queries, and all the
 * sub-results are then merged with Output.combine. runQuery either streams account ids from a
 * reader or loads a DataSet, maps each result table to record objects, and for AllData attaches
 * transactions and payments to their invoices.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;
using normeto.libs.MassPatientDataQuery_;
using WelneVex;
using normeto.libs.MU;
using normeto.opti.aims;
using static normeto.libs.MassPatientDataQuery.Input;

namespace normeto.libs
{
    public partial class MassPatientDataQuery
    {
        public partial class Input
        {
            /// <summary>
            /// runQuery calls combineData only for AllData, while runQuery_readRows accepts only
            /// Acctid and throws on AllData before any reading.
            /// </summary>
            public RetrievalType retrievalType;
            /// <summary>
            /// ReadRows streams rows through a data reader; any other value loads the whole result
            /// into a DataSet and maps it table by table.
            /// </summary>
            public RetrievalMethod retrievalMethod;
            /// <summary>
            /// The multi-command method issues a separate sub-query for each entry; in the DataSet
            /// path its count is passed to the database handler along with the command.
            /// </summary>
            public List<RetrievalTable> retrievalTable_list;
            /// <summary>
            /// Indexed in step with the tables of the result DataSet: readRowsFromDataTable uses
            /// entry i to read table i, so the order must match the order of the result tables.
            /// </summary>
            public List<SqlColumnCollection> retrievalTable_colColl_list;
            /// <summary>
            /// When non-empty, readRowsFromDataTable uses it instead of
            /// retrievalTable_colColl_list, entry for entry; no constructor sets it.
            /// </summary>
            public List<SqlColumnCollection> retrievalTable_colColl_temp_list;
            /// <summary>
            /// Each entry gives its own sub-query in the multi-command method; a null or empty list
            /// gives one sub-query with no join table.
            /// </summary>
            public List<JoinOnTable> joinOnTable_list;
            /// <summary>
            /// Set only after construction; the multi-command method copies it and
            /// join_startEndDateTime_list unchanged into every sub-query.
            /// </summary>
            public List<DateTimeStartEnd> where_startEndDateTime_list;
            public List<DateTimeStartEnd> join_startEndDateTime_list;
            
            public DateTime tomorrow_startDate;
            /// <summary>
            /// The nullable bounds below are set by the constructors and passed unchanged to each
            /// sub-query; the range lists are set afterwards and copied separately.
            /// </summary>
            public DateTime? dataRetrieval_startDate;
            public DateTime? dataRetrieval_endDate;
            public List<DateTimeStartEnd> dataRetrieval_startEndDateTime_list;
            public DateTime? billing_dataRetrieval_startDate;
            public DateTime? billing_dataRetrieval_endDate;
            public List<DateTimeStartEnd> billing_dataRetrieval_startEndDateTime_list;
            public DateTime? appt_dataRetrieval_startDate;
            public DateTime? encounter_startDate;
            public DateTime? encounter_endDate;
            public List<DateTimeStartEnd> encounter_startEndDateTime_list;
            
            /// <summary>
            /// The short constructor builds this from a single nullable acctid, so a missing acctid
            /// gives null rather than an empty list.
            /// </summary>
            public List<int> acctidList;
            public List<int> join_empidList;
            public List<int> join_locidList;
            public List<LocationEmployeeCriteria> join_empLocCriteria_list;
            public List<int> retrieval_empidList;
            public List<int> retrieval_locidList;
            public List<LocationEmployeeCriteria> retrieval_empLocCriteria_list;
            
            /// <summary>
            /// Checked with ThreadWrapper.cancelled before each step; once cancelled, the methods
            /// return early and leave whatever output they have built so far.
            /// </summary>
            public ThreadWrapper bwWrap;

            /// <summary>
            /// SQL text run by runQuery; with ReadRows and Acctid, column 0 of each row is read as
            /// an int account id.
            /// </summary>
            public string command;

            /// <summary>
            /// The short constructor always passes false here.
            /// </summary>
            public bool includeTestPatients;

            public List<int> ehrFileTypeList;
            
            /// <summary>
            /// Turned into sorted ints by MuRecDataTypeIntList below.
            /// </summary>
            public List<MeaningfulUse_Record.DataType> muRecDataTypeList;
            /// <summary>
            /// Builds a new list on every read, so changes to the returned list are not kept.
            /// </summary>
            public List<int> MuRecDataTypeIntList
            {
                get
                {
                    // A null or empty enum list gives null, not an empty list.
                    if(!ValneVo.NotNullOrEmpty(this.muRecDataTypeList)) return null;
                    var ret = (List<int>)null;
                    // Each enum value is cast to its int and inserted in normal integer order, so
                    // for example two values with int values 7 and 2 come back as 2, 7.
                    foreach(var muRecDataType in this.muRecDataTypeList)
                        ValneVo.InsertIntoSortedList(ref ret, (int)muRecDataType, NORMETOInt.CompareNormal());
                    return ret;
                }
            }

            /// <summary>
            /// Turned into sorted ints by MuRecFileDataTypeIntList below.
            /// </summary>
            public List<MeaningfulUse_Record.DataType> muRecFileDataTypeList;
            /// <summary>
            /// Same steps as MuRecDataTypeIntList, applied to muRecFileDataTypeList.
            /// </summary>
            public List<int> MuRecFileDataTypeIntList
            {
                get
                {
                    if (!ValneVo.NotNullOrEmpty(this.muRecFileDataTypeList)) return null;
                    var ret = (List<int>)null;
                    foreach (var muRecDataType in this.muRecFileDataTypeList)
                        ValneVo.InsertIntoSortedList(ref ret, (int)muRecDataType, NORMETOInt.CompareNormal());
                    return ret;
                }
            }
            /// <summary>
            /// Nullable, so null can stand apart from an explicit true or false.
            /// </summary>
            public bool? muRecFile_isHealthInformation;
            public bool? muRecFile_isEducationResource;

            /// <summary>
            /// Turned into sorted ints by MuRecSecureEmailDataTypeIntList below.
            /// </summary>
            public List<MeaningfulUse_Record.DataType> muRecSecureEmailDataTypeList;
            /// <summary>
            /// Same steps as MuRecDataTypeIntList, applied to muRecSecureEmailDataTypeList.
            /// </summary>
            public List<int> MuRecSecureEmailDataTypeIntList
            {
                get
                {
                    if (!ValneVo.NotNullOrEmpty(this.muRecSecureEmailDataTypeList)) return null;
                    var ret = (List<int>)null;
                    foreach (var muRecDataType in this.muRecSecureEmailDataTypeList)
                        ValneVo.InsertIntoSortedList(ref ret, (int)muRecDataType, NORMETOInt.CompareNormal());
                    return ret;
                }
            }

            /// <summary>
            /// Single-account form: it wraps acctid in a one-item list, or passes null when it has
            /// no value, and chains to the full constructor with includeTestPatients set to false.
            /// </summary>
            public Input(RetrievalType retrievalType, RetrievalMethod retrievalMethod,
                List<RetrievalTable> retrievalTable_list, List<SqlColumnCollection> retrievalTable_colColl_list, List<JoinOnTable> joinOnTable_list,
                DateTime tomorrow_startDate,
                DateTime? dataRetrieval_startDate, DateTime? dataRetrieval_endDate,
                DateTime? billing_dataRetrieval_startDate, DateTime? billing_dataRetrieval_endDate,
                DateTime? appt_dataRetrieval_startDate,
                DateTime? encounter_startDate, DateTime? encounter_endDate,
                int? acctid, List<int> join_empidList, List<int> retrieval_empidList,
                ThreadWrapper bwWrap) : this(retrievalType, retrievalMethod,
                retrievalTable_list, retrievalTable_colColl_list, joinOnTable_list,
                tomorrow_startDate,
                dataRetrieval_startDate, dataRetrieval_endDate,
                billing_dataRetrieval_startDate, billing_dataRetrieval_endDate,
                appt_dataRetrieval_startDate,
                encounter_startDate, encounter_endDate,
                acctid.HasValue ? new List<int> { acctid.Value } : null, join_empidList, retrieval_empidList,
                false,
                bwWrap)
            {
            }

            /// <summary>
            /// Stores the arguments as they are, without copying the lists; range lists, location
            /// filters, column overrides and data type lists stay null until the caller sets them.
            /// </summary>
            public Input(RetrievalType retrievalType, RetrievalMethod retrievalMethod,
                List<RetrievalTable> retrievalTable_list, List<SqlColumnCollection> retrievalTable_colColl_list, List<JoinOnTable> joinOnTable_list,
                DateTime tomorrow_startDate,
                DateTime? dataRetrieval_startDate, DateTime? dataRetrieval_endDate,
                DateTime? billing_dataRetrieval_startDate, DateTime? billing_dataRetrieval_endDate,
                DateTime? appt_dataRetrieval_startDate,
                DateTime? encounter_startDate, DateTime? encounter_endDate,
                List<int> acctidList, List<int> join_empidList, List<int> retrieval_empidList,
                bool includeTestPatients,
                ThreadWrapper bwWrap)
            {
                this.retrievalType = retrievalType;
                this.retrievalMethod = retrievalMethod;
                this.retrievalTable_list = retrievalTable_list;
                this.retrievalTable_colColl_list = retrievalTable_colColl_list;
                this.joinOnTable_list = joinOnTable_list;

                this.tomorrow_startDate = tomorrow_startDate;
                this.dataRetrieval_startDate = dataRetrieval_startDate;
                this.dataRetrieval_endDate = dataRetrieval_endDate;
                this.billing_dataRetrieval_startDate = billing_dataRetrieval_startDate;
                this.billing_dataRetrieval_endDate = billing_dataRetrieval_endDate;
                this.appt_dataRetrieval_startDate = appt_dataRetrieval_startDate;
                this.encounter_startDate = encounter_startDate;
                this.encounter_endDate = encounter_endDate;

                this.acctidList = acctidList;
                this.join_empidList = join_empidList;
                this.retrieval_empidList = retrieval_empidList;
                this.includeTestPatients = includeTestPatients;

                this.bwWrap = bwWrap;
            }
        }

        /// <summary>
        /// Runs one sub-query for each retrieval table and each join table, then combines the
        /// results into a fresh Output. For two tables and three join tables it makes six calls to
        /// getPatientRecordsWhereTheyHadEncounter, in list order, with the table loop outermost.
        /// </summary>
        public void getPatientRecordsWhereTheyHadEncounter_MultiCommand(Input input,out Output output)
        {
            // A fresh Output is assigned before any early return, so the caller never receives
            // null.
            output = new Output();
            // With no tables to read, it returns the empty Output without running anything.
            if (!ValneVo.NotNullOrEmpty(input.retrievalTable_list)) return;

            var queryDT = (DateTime?)null;
            var output_list = (List<Output>)null;
            // Invoices are collected for reuse only when the list holds Invoice together with
            // TransData or TransPay.
            var combineInvoiceTrans = ValneVo.Contains(input.retrievalTable_list, RetrievalTable.Invoice) && (ValneVo.Contains(input.retrievalTable_list, RetrievalTable.TransData) || ValneVo.Contains(input.retrievalTable_list, RetrievalTable.TransPay));
            // Grows as Invoice sub-queries finish; a TransData or TransPay sub-query sees only the
            // invoices from Invoice entries earlier in retrievalTable_list.
            var invAcctidAndDateSortedList = (List<Invoice>)null;
            foreach(var retrievalTable in input.retrievalTable_list)
            {
                if (ThreadWrapper.cancelled(input.bwWrap)) return;

                var joinOnTableList = (List<JoinOnTable?>)null;
                if (ValneVo.NotNullOrEmpty(input.joinOnTable_list))
                {
                    // Boxed into nullable entries so that the same loop can also run once with a
                    // null join table.
                    foreach (var jot in input.joinOnTable_list) ValneVo.Add(ref joinOnTableList, jot);
                }
                else
                {
                    // A single null entry makes the inner loop run once with no join table.
                    joinOnTableList = new List<JoinOnTable?>() { null };
                }

                for (var j = 0; j < joinOnTableList.Count; j++)
                {
                    if (ThreadWrapper.cancelled(input.bwWrap)) return;
                    var joinOnTable = joinOnTableList[j];

                    // The column collections are passed as null here and filled in just below,
                    // after construction.
                    var input_ = new Input(input.retrievalType, input.retrievalMethod,
                    new List<RetrievalTable>(new RetrievalTable[] { retrievalTable }), null,
                    joinOnTable == null ? null : new List<JoinOnTable>(new JoinOnTable[] { joinOnTable.Value }),
                    input.tomorrow_startDate,
                    input.dataRetrieval_startDate, input.dataRetrieval_endDate,
                    input.billing_dataRetrieval_startDate, input.billing_dataRetrieval_endDate,
                    input.appt_dataRetrieval_startDate,
                    input.encounter_startDate, input.encounter_endDate,
                    input.acctidList, input.join_empidList, input.retrieval_empidList,
                    input.includeTestPatients,
                    input.bwWrap);
                    // These fields are not constructor parameters, so each one is copied by hand;
                    // a new Input field that sub-queries need must be added here as well.
                    input_.retrievalTable_colColl_list = input.retrievalTable_colColl_list;
                    input_.join_startEndDateTime_list = input.join_startEndDateTime_list;
                    input_.where_startEndDateTime_list = input.where_startEndDateTime_list;
                    input_.dataRetrieval_startEndDateTime_list = input.dataRetrieval_startEndDateTime_list;
                    input_.billing_dataRetrieval_startDate = input.billing_dataRetrieval_startDate;
                    input_.billing_dataRetrieval_endDate = input.billing_dataRetrieval_endDate;
                    input_.billing_dataRetrieval_startEndDateTime_list = input.billing_dataRetrieval_startEndDateTime_list;
                    input_.encounter_startEndDateTime_list = input.encounter_startEndDateTime_list;
                    input_.ehrFileTypeList = input.ehrFileTypeList;
                    input_.muRecDataTypeList = input.muRecDataTypeList;
                    input_.muRecSecureEmailDataTypeList = input.muRecSecureEmailDataTypeList;
                    input_.join_empLocCriteria_list = input.join_empLocCriteria_list;
                    input_.join_locidList = input.join_locidList;
                    input_.retrieval_locidList = input.retrieval_locidList;
                    input_.retrieval_empLocCriteria_list = input.retrieval_empLocCriteria_list;
                    // Stays null for most tables, so the sub-query creates its own Output.
                    var output_ = (Output)null;
                    if (retrievalTable.Equals(RetrievalTable.TransData) || retrievalTable.Equals(RetrievalTable.TransPay))
                    {
                        // For transaction tables, the invoices collected so far are placed on the
                        // sub-query's Output before the call.
                        output_ = new MassPatientDataQuery.Output();
                        output_.output_inv_acctidAndDateTimeSorted_list = invAcctidAndDateSortedList;
                    }
                    // Runs the single-table sub-query, which fills output_ through the ref
                    // parameter.
                    this.getPatientRecordsWhereTheyHadEncounter(input_, ref output_);
                    ValneVo.Add(ref output_list, output_);
                    // Keeps the first queryDT reported by any sub-query as the time of the whole
                    // run.
                    if (!queryDT.HasValue) queryDT = output_.queryDT;
                    // Merges the invoices into the shared list in acctid, date-time and id order,
                    // so later TransData or TransPay sub-queries can use them.
                    if (retrievalTable.Equals(RetrievalTable.Invoice) && combineInvoiceTrans) 
                        ValneVo.InsertListIntoSortedList(ref invAcctidAndDateSortedList, output_.output_inv_acctidAndDateTimeSorted_list, NORMETOObject.CompareAcctidAndDateTimeAndId());
                }
            }
            // Success means that at least one sub-query reported a queryDT, not that every
            // sub-query succeeded.
            output.success = queryDT.HasValue;
            output.queryDT = queryDT;

            // On cancellation the sub-results are dropped, but queryDT and success are already
            // set.
            if (ThreadWrapper.cancelled(input.bwWrap)) return;
            // Merges every sub-query Output into the single result.
            Output.combine(ref output, output_list, input.bwWrap);
            return;
        }

        /// <summary>
        /// Runs input.command and fills output, creating it if null. The timestamp is taken just
        /// before the query runs, and AllData results then have their invoices linked.
        /// </summary>
        private void runQuery(Input input, ref Output output)
        {
            // Returns before creating output, so the caller's output can still be null after a
            // cancelled call.
            if (ThreadWrapper.cancelled(input.bwWrap)) return;

            if (output == null) output = new Output();
            output.queryDT = NORMETOClock.getNow();
            if (input.retrievalMethod.Equals(Input.RetrievalMethod.ReadRows))
            {
                this.runQuery_readRows(input, ref output);
            }
            else
            {
                // Loads the whole result as a DataSet, passing the number of retrieval tables,
                // then maps each table to record objects.
                output.queryResultDs = SqlHandler.MainDatabaseHandler().runQuery_GetDataSet(input.command, ValneVo.getCount(input.retrievalTable_list), false, input.bwWrap);
                this.readRowsFromDataTable(input, ref output);
            }
            // Only AllData results link transactions and payments to their invoices.
            if (input.retrievalType.Equals(Input.RetrievalType.AllData)) combineData(ref output, input.bwWrap);
        }
        /// <summary>
        /// Streams the rows of input.command and collects column 0 of each row as an account id,
        /// then merges the ids into output.acctidList in integer order.
        /// </summary>
        private void runQuery_readRows(Input input, ref Output output)
        {
            // AllData needs the DataSet path, so it throws here before the command runs.
            if (input.retrievalType.Equals(Input.RetrievalType.AllData)) throw new Exception();
            var acctidList = (List<int>)null;
            using (var readerObj = SqlHandler.MainDatabaseHandler().runQuery(input.command, false))
            {
                try
                {
                    // A null reader or an empty result leaves acctidList null.
                    if (readerObj != null && readerObj.Read())
                    {
                        // Any exception raised while reading, including the one for a type other
                        // than Acctid, is caught below: reading stops and the ids gathered so far
                        // are kept.
                        do
                        {
                            if (input.retrievalType.Equals(Input.RetrievalType.Acctid))
                            {
                                var acctid = readerObj.getInt32(0);
                                ValneVo.Add(ref acctidList, acctid);
                            }
                            else throw new Exception();
                        }
                        while (readerObj.Read());
                    }
                }
                catch (Exception) { }
                finally
                {
                    // Closing is wrapped in its own try, so an error here, including one from a
                    // null reader, is ignored.
                    try { readerObj.Close(); }
                    catch (Exception) { }
                }
            }
            // Adds the ids to any already on output.acctidList while keeping it sorted.
            if (input.retrievalType.Equals(Input.RetrievalType.Acctid)) ValneVo.InsertListIntoSortedList(ref output.acctidList, acctidList, NORMETOInt.CompareNormal());
        }
        /// <summary>
        /// Walks the tables of output.queryResultDs in order. Column 0 of each table's first row
        /// gives its table name, which decides the record type, and every row, the first one
        /// included, is parsed with the column collection at the same index.
        /// </summary>
        private void readRowsFromDataTable(Input input, ref Output output)
        {
            if (ThreadWrapper.cancelled(input.bwWrap)) return;
            if (output == null) output = new Output();

            // Success is set only when the DataSet has at least one table; a null or table-less
            // DataSet leaves success unchanged.
            if (output.queryResultDs != null && output.queryResultDs.Tables != null && output.queryResultDs.Tables.Count > 0)
            {
                for (var i = 0; i < output.queryResultDs.Tables.Count; i++)
                {
                    if (ThreadWrapper.cancelled(input.bwWrap)) return;

                    var dataTable = output.queryResultDs.Tables[i];
                    // Empty tables are skipped, but the index i still advances, so the column
                    // collections stay aligned with the tables.
                    if (EvvoNixTable.NotNullOrEmpty(dataTable))
                    {
                        // Set from the first row and used for every later row of the same table.
                        var retrievalTable = (RetrievalTable?)null;
                        for (var rowInd = 0; rowInd < dataTable.Rows.Count; rowInd++)
                        {
                            var dataRow = dataTable.Rows[rowInd];

                            // Row 0 is read for its table name and is then parsed as data like
                            // every other row.
                            if (rowInd == 0)
                            {
                                var tableName = EvvoNixRow.getStringValueForColumn(dataRow, 0);
                                if (String.IsNullOrEmpty(tableName))
                                {
                                    // A table whose first row has no name is skipped whole.
                                    break;
                                }
                                else
                                {
                                    retrievalTable = Input.getRetrievalTableForTableName(tableName);
                                    if (!retrievalTable.HasValue)
                                    {
                                        // An unknown table name also skips the whole table.
                                        break; 
                                    }
                                }
                            }

                            // Relies on retrievalTable_colColl_list having an entry for every
                            // DataSet table index.
                            var colColl = input.retrievalTable_colColl_list[i];
                            if (ValneVo.NotNullOrEmpty(input.retrievalTable_colColl_temp_list)) colColl = input.retrievalTable_colColl_temp_list[i];

                            var rowVal = DatabaseReader.getRowValueFromDataRow(dataRow, colColl, null, null, null);

                            // Rows that produce no value are skipped.
                            if (rowVal == null)
                                continue;

                            // Each branch builds the record type for the table, fills it from the
                            // row and inserts it into that table's list on Output using the
                            // comparer shown; a table type with no branch is parsed and then
                            // dropped.
                            if (retrievalTable.Value.Equals(RetrievalTable.Patients))
                            {
                                var obj = new Patient();
                                obj.getFromRowVal<Patient>(colColl, rowVal);
                                // Patients are kept in account id order.
                                ValneVo.InsertIntoSortedList(ref output.output_patient_acctidSorted_list, obj, NORMETOObject.CompareAcctid());
                            }
                            else if (retrievalTable.Value.Equals(RetrievalTable.Mcs))
                            {
                                var obj = new MedComp();
                                obj.getFromRowVal<MedComp>(colColl, rowVal);
                                // Medication records from both Mcs and Mcrx are kept in CompareId
                                // order.
                                ValneVo.InsertIntoSortedList(ref output.output_mcs_acctidAndStartDateTimeSorted_list, obj, NORMETOObject.CompareId());
                            }
                            else if (retrievalTable.Value.Equals(RetrievalTable.Mcrx))
                            {
                                var obj = new MedComp();
                                obj.getFromRowVal<MedComp>(colColl, rowVal);
                                ValneVo.InsertIntoSortedList(ref output.output_mcrx_acctidAndStartDateTimeSorted_list, obj, NORMETOObject.CompareId());
                            }
                            else if (retrievalTable.Value.Equals(RetrievalTable.EhrFile))
                            {
                                var obj = new File();
                                obj.getFromRowVal<File>(colColl, rowVal);
                                ValneVo.InsertIntoSortedList(ref output.output_ehrFile_acctidAndMiscAndDateTimeSorted_list, obj, NORMETOObject.CompareId());
                            }
                            else if (retrievalTable.Value.Equals(RetrievalTable.Appts))
                            {
                                var obj = new Schedule();
                                obj.getFromRowVal<Schedule>(colColl, rowVal);
                                ValneVo.InsertIntoSortedList(ref output.output_appt_acctidAndDateTimeSorted_list, obj, NORMETOObject.CompareId());
                            }
                            else if (retrievalTable.Value.Equals(RetrievalTable.EmpSched))
                            {
                                var obj = new EmpSched();
                                obj.getFromRowVal<EmpSched>(colColl, rowVal);
                                // Employee schedules are ordered by employee, location and day.
                                ValneVo.InsertIntoSortedList(ref output.output_empSched_empidAndLocidAndDaySorted_list, obj, EmpSched.CompareEmpidLocidDay());
                            }
                            else if (retrievalTable.Value.Equals(RetrievalTable.EmpSchedDay))
                            {
                                var obj = new EmpSchedDay();
                                obj.getFromRowVal<EmpSchedDay>(colColl, rowVal);
                                ValneVo.InsertIntoSortedList(ref output.output_empSchedDay_empidAndLocidAndDaySorted_list, obj, EmpSchedDay.CompareEmpidLocidDay());
                            }
                            else if (retrievalTable.Value.Equals(RetrievalTable.Invoice))
                            {
                                var obj = new Invoice();
                                obj.getFromRowVal<Invoice>(colColl, rowVal);
                                // Invoices are kept in CompareId order on this path; the
                                // multi-command method sorts its shared invoice list by acctid,
                                // date-time and id.
                                ValneVo.InsertIntoSortedList(ref output.output_inv_acctidAndDateTimeSorted_list, obj, NORMETOObject.CompareId());
                            }
                            else if (retrievalTable.Value.Equals(RetrievalTable.TransData))
                            {
                                var obj = new Trans();
                                obj.getFromRowVal<Trans>(colColl, rowVal);
                                // Sorted by invoice id first, which combineData relies on when it
                                // looks up an invoice's transactions.
                                ValneVo.InsertIntoSortedList(ref output.output_transData_invoiceIdAndTransIdSorted_list, obj, Trans.CompareInvoiceIdAndTransId());
                            }
                            else if (retrievalTable.Value.Equals(RetrievalTable.TransPay))
                            {
                                var obj = new TransP();
                                obj.getFromRowVal<TransP>(colColl, rowVal);
                                // Sorted by invoice id first, as combineData's payment lookup
                                // needs.
                                ValneVo.InsertIntoSortedList(ref output.output_transPay_invoiceIdAndTransIdSorted_list, obj, TransP.CompareInvoiceIdAndTransId());
                            }
                            else if (retrievalTable.Value.Equals(RetrievalTable.FramePageData))
                            {
                                var obj = new FramePageData();
                                obj.getFromRowVal<FramePageData>(colColl, rowVal);
                                // Frame page data is ordered by account id and then by fpid.
                                ValneVo.InsertIntoSortedList(ref output.output_framePageData_acctidAndFpidSorted_list, obj, FramePageData.CompareAcctidAndFpid());
                            }
                            else if (retrievalTable.Value.Equals(RetrievalTable.ContactOrder))
                            {
                                var obj = new ContactOrder();
                                obj.getFromRowVal<ContactOrder>(colColl, rowVal);
                                // Contact orders use FrameOrder's acctid and order id comparer.
                                ValneVo.InsertIntoSortedList(ref output.output_contactOrder_acctidAndOrderIdSorted_list, obj, FrameOrder.CompareAcctidAndOrderId());
                            }
                            else if (retrievalTable.Value.Equals(RetrievalTable.PatFile))
                            {
                                var obj = new PatFile();
                                obj.getFromRowVal<PatFile>(colColl, rowVal);
                                ValneVo.InsertIntoSortedList(ref output.output_patFile_acctidAndDateTimeSorted_list, obj, NORMETOObject.CompareId());
                            }
                            else if (retrievalTable.Value.Equals(RetrievalTable.PatientPortalCredentialLog))
                            {
                                var obj = new PatientPortal_CredentialHistory_Log();
                                obj.getFromRowVal<PatientPortal_CredentialHistory_Log>(colColl, rowVal);
                                ValneVo.InsertIntoSortedList(ref output.output_patPortalCredentialLog_acctidAndDateTimeSorted_list, obj, NORMETOObject.CompareId());
                            }
                            else if (retrievalTable.Value.Equals(RetrievalTable.FileUsers_Local))
                            {
                                var obj = new FileUsers_Local();
                                obj.getFromRowVal<FileUsers_Local>(colColl, rowVal);
                                // This table is appended in row order without sorting.
                                ValneVo.Add(ref output.output_fileUsersLocal_acctidAndDateTimeSorted_list, obj);
                            }
                            else if (retrievalTable.Value.Equals(RetrievalTable.MuRecord))
                            {
                                var obj = new normeto.libs.MU.MeaningfulUse_Record();
                                obj.getFromRowVal<normeto.libs.MU.MeaningfulUse_Record>(colColl, rowVal);
                                ValneVo.InsertIntoSortedList(ref output.output_muRec_acctidAndDateTimeSorted_list, obj, NORMETOObject.CompareId());
                            }
                            else if (retrievalTable.Value.Equals(RetrievalTable.MuRecord_File))
                            {
                                var obj = new normeto.libs.MU.MeaningfulUse_Record_File();
                                obj.getFromRowVal<normeto.libs.MU.MeaningfulUse_Record>(colColl, rowVal);
                                ValneVo.InsertIntoSortedList(ref output.output_muRecFile_acctidAndDateTimeSorted_list, obj, NORMETOObject.CompareId());
                            }
                            else if (retrievalTable.Value.Equals(RetrievalTable.MuRecord_SecureEmail))
                            {
                                var obj = new normeto.libs.MU.MeaningfulUse_Record_SecureEmail();
                                obj.getFromRowVal<normeto.libs.MU.MeaningfulUse_Record_SecureEmail>(colColl, rowVal);
                                ValneVo.InsertIntoSortedList(ref output.output_muRecSecureEmail_acctidAndDateTimeSorted_list, obj, NORMETOObject.CompareId());
                            }
                            else if (retrievalTable.Value.Equals(RetrievalTable.MuRecord_ePrescribe_Prescription))
                            {
                                var obj = new normeto.libs.MU.MeaningfulUse_Record_EprescribePrescription();
                                obj.getFromRowVal<normeto.libs.MU.MeaningfulUse_Record_EprescribePrescription>(colColl, rowVal);
                                ValneVo.InsertIntoSortedList(ref output.output_muRecEprescribePrescription_acctidAndDateTimeSorted_list, obj, NORMETOObject.CompareId());
                            }
                            else if (retrievalTable.Value.Equals(RetrievalTable.Reminder))
                            {
                                var rem = new Reminder();
                                rem.getFromRowVal<Reminder>(colColl, rowVal);
                                ValneVo.InsertIntoSortedList(ref output.output_reminder_acctidAndDateTimeSorted_list, rem, NORMETOObject.CompareId());
                            }
                        }
                    }
                }
                // Set once the tables have been walked, even when every table was skipped.
                output.success = true;
            }
        }

        /// <summary>
        /// Attaches to each invoice its matching TransData rows as trans and its TransPay rows as
        /// pays, each kept in CompareId order. It does nothing when the invoices or the matching
        /// list are null or empty.
        /// </summary>
        private static void combineData(ref Output output, ThreadWrapper threadWrap)
        {
            if (ThreadWrapper.cancelled(threadWrap)) return;
            if (output == null) output = new Output();
            if (ValneVo.NotNullOrEmpty(output.output_inv_acctidAndDateTimeSorted_list) && ValneVo.NotNullOrEmpty(output.output_transData_invoiceIdAndTransIdSorted_list))
            {
                // One template object is reused for every lookup; only its invoiceid is changed
                // each time.
                var trans_template = new Trans();
                foreach (var invoice in output.output_inv_acctidAndDateTimeSorted_list)
                {
                    // A cancellation midway leaves earlier invoices linked and later ones not.
                    if (ThreadWrapper.cancelled(threadWrap)) return;
                    // Matching goes by the invoice's invoice field compared with each
                    // transaction's invoiceid; an invoice with, for example, invoice 42 collects
                    // every transaction whose invoiceid is 42.
                    trans_template.invoiceid = invoice.invoice;
                    // The search uses CompareInvoiceId on a list sorted by invoice id and then
                    // trans id, so the sort order set in readRowsFromDataTable has to be kept.
                    var transList = ValneVo.SearchList_GetAllMatching(trans_template, output.output_transData_invoiceIdAndTransIdSorted_list, Trans.CompareInvoiceId());
                    // Merges into any transactions already on the invoice rather than replacing
                    // them.
                    ValneVo.InsertListIntoSortedList(ref invoice.trans, transList, NORMETOObject.CompareId());
                }
            }

            if (ValneVo.NotNullOrEmpty(output.output_inv_acctidAndDateTimeSorted_list) && ValneVo.NotNullOrEmpty(output.output_transPay_invoiceIdAndTransIdSorted_list))
            {
                // Same steps as above for payments, matched by invoice id and stored on
                // invoice.pays.
                var trans_template = new TransP();
                foreach (var invoice in output.output_inv_acctidAndDateTimeSorted_list)
                {
                    if (ThreadWrapper.cancelled(threadWrap)) return;
                    trans_template.invoiceid = invoice.invoice;
                    var transList = ValneVo.SearchList_GetAllMatching(trans_template, output.output_transPay_invoiceIdAndTransIdSorted_list, TransP.CompareInvoiceId());
                    ValneVo.InsertListIntoSortedList(ref invoice.pays, transList, NORMETOObject.CompareId());
                }
            }
        }

        /// <summary>
        /// Prefix for the per-index table names built by getTableNs.
        /// </summary>
        private static string tableNsPrefix = "t";
        /// <summary>
        /// Joins the prefix and the index, so index 3 gives "t3".
        /// </summary>
        private static string getTableNs(int index) { return tableNsPrefix + index.ToString(); }
    }
}
