/*
 * Builds one SQL command and runs it. The command pulls rows from a list of retrieval tables,
 * optionally keeping only rows that line up with rows of joined tables within given date, employee
 * and location limits. An outer loop writes one statement per retrieval table. An inner loop
 * writes one parenthesised select per join table: it adds an inner join with its conditions, then
 * a where part chosen by the retrieval table, and chains the selects with union. Columns and
 * condition trees come from the SqlColumn, SqlColumnCollection and SqlQueryCondition helpers, and
 * getTableNs supplies each table alias. The finished text is stored in input.command and passed to
 * runQuery, and cancellation through input.bwWrap is polled between the steps.
 */
using System;
using System.Text;
using System.Collections.Generic;

using normeto.opti.utilities;

namespace normeto.libs
{
	public partial class MassPatientDataQuery
	{
		//Builds one select per joined table for every retrieval table and combines these selects with UNION statements.
		public void getPatientRecordsWhereTheyHadEncounter(Input input, ref MassPatientDataQuery.Output output)
		{
			// The output object is created before any early return. A caller that passed null
			// therefore always gets back a non-null Output, even when the method stops because the
			// retrieval list is empty or the work was cancelled. An Output that was passed in is
			// kept as it is and filled later by runQuery.
			if (output == null) { output = new Output(); }

			// With no retrieval tables there is nothing to select, so no command is built and
			// runQuery is not called. input.command keeps whatever value it held before the call,
			// and the caller only sees the empty or passed-in output.
			if (!ValneVo.NotNullOrEmpty(input.retrievalTable_list)) { return; }
			// Cancellation is polled here, again for each retrieval table, again for each join
			// select, and once more just before the query runs. A return at any of these points
			// leaves input.command unchanged and skips runQuery. Any statements already written
			// into the local builders are dropped.
			if (ThreadWrapper.cancelled(input.bwWrap)) { return; }
			// Collects one statement per retrieval table, each ended by a semicolon. The session
			// setting is put in front only after the loop, so it always ends up as the first
			// statement of the command.
			StringBuilder sbCmd = new StringBuilder();

			// These two acctid columns are created once and reused for every join select. Their
			// namespaces are overwritten just before each use, so the acctid join condition always
			// refers to the aliases of the select being written. acctidSqlColumn, typed Int32, is
			// the joined table's side of the equality.
			SqlColumn acctidSqlColumn = new SqlColumn("acctid",SqlColumn.DataType.Int32);
			// The retrieval table's side of the acctid equality. It uses DataType.Column, as
			// invoiceIdCol does further down, where a column rather than a literal value is the
			// compared value.
			SqlColumn acctidColumn = new SqlColumn("acctid",SqlColumn.DataType.Column);

			// One statement per retrieval table, in list order. Each statement gets fresh aliases,
			// because the alias counter i is declared and reset to 1 inside this loop.
			for (int tableIndex = 0; tableIndex < input.retrievalTable_list.Count; tableIndex++)
			{
				if (ThreadWrapper.cancelled(input.bwWrap)) { return; }

				// Holds the union of selects for the current retrieval table only. Once every join
				// select has been written, it is copied into sbCmd with a trailing semicolon.
				StringBuilder sbMainQueryForTable = new StringBuilder();
				
				// Alias counter for this statement. Each select uses getTableNs(i) for the
				// retrieval table and getTableNs(i + 1) for the joined table, and i grows by 2
				// after each select. With two join tables, the first select uses aliases 1 and 2
				// and the second uses 3 and 4, so no alias is shared between members of the union.
				int i = 1;
				// The retrieval table decides three things for every select of this statement:
				// which column list is used, which join ties are added and which where branch
				// applies.
				Input.RetrievalTable retrievalTable = input.retrievalTable_list[tableIndex];

				SqlColumnCollection selectSqlColColl = new SqlColumnCollection();
				// A probe collection that carries only the table name as its identifier. It is
				// used to find a column collection already stored for this table in
				// retrievalTable_colColl_list, matched through CompareIdentifier.
				selectSqlColColl.identifier = Input.getTableNameForRetrievalTable(retrievalTable);

				//select [returned column list]
				//Create the select column collection that will print out the first select statement in the union.  If allData then we have to check to see if the select column list has been created yet and create it if not.

				SqlColumnCollection sqlColCollForQuery = null;
				// Under AllData each select returns the table's full column list. Any other
				// retrieval type selects only acctid, so the union then yields one column of
				// account ids.
				if (input.retrievalType.Equals(Input.RetrievalType.AllData))
				{
					// Looks for a column collection that an earlier pass left in
					// retrievalTable_colColl_list for this table. The code works on a clone of the
					// match, so the placeholder column inserted below goes into the copy and not
					// into the stored entry.
					sqlColCollForQuery = (SqlColumnCollection)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(selectSqlColColl,input.retrievalTable_colColl_list,SqlColumnCollection.CompareIdentifier()),true,true,null);
					// When the lookup yields null, the table's default column list from
					// getColCollForRetrievalTable is cloned. That same clone is added to
					// retrievalTable_colColl_list, so a later lookup by identifier finds it.
					if (sqlColCollForQuery == null)
					{
						sqlColCollForQuery = (SqlColumnCollection)VelteRix.BasicUtilities.clone(Input.getColCollForRetrievalTable(retrievalTable),true,true,null);
						ValneVo.Add(ref input.retrievalTable_colColl_list,sqlColCollForQuery);
					}
					//Add the namespace constant column with the db dot table name all in apostrophes.
					ValneVo.Insert(ref sqlColCollForQuery.colList,new SqlColumn("\"" + Input.getTableNameForRetrievalTable(retrievalTable) + "\"",SqlColumn.DataType.Placeholder),0);

					//add this temp colcoll into another temp list that we'll clear right now and use just for this run of sql command
					ValneVo.Add(ref input.retrievalTable_colColl_temp_list,sqlColCollForQuery);
				}
				else
				{
					// For any other retrieval type the select list is a single Int32 acctid
					// column. Like the full list, it receives this select's alias through
					// namespaceStr in the inner loop.
					SqlColumn sqlCol = new SqlColumn("acctid",SqlColumn.DataType.Int32);
					sqlColCollForQuery = new SqlColumnCollection(new List<SqlColumn>(new SqlColumn[] { sqlCol }));
				}

				// Without join tables the count is 1, so the inner loop still runs once and writes
				// a single select with no inner join. With N join tables it writes N selects
				// joined by union. Example: three join tables give three parenthesised selects for
				// this retrieval table.
				int numJoinOnTables = (ValneVo.NotNullOrEmpty(input.joinOnTable_list)) ? input.joinOnTable_list.Count : 1;
				// Counts the selects already written for this retrieval table. It is used only to
				// put " union " in front of every select after the first.
				int retrievalTableSqlColCollCount = 0;
				for (int j2 = 0; j2 < numJoinOnTables; j2++)
				{
					// Polled once per join select, so a long list of join tables can be stopped
					// between selects.
					if (ThreadWrapper.cancelled(input.bwWrap)) { return; }

					Input.JoinOnTable? joinOnTable = null;
					// joinOnTable stays null when the join list is empty, and that null is what
					// skips the whole inner join block below. The index check keeps j2 within the
					// list.
					if (ValneVo.NotNullOrEmpty(input.joinOnTable_list) && j2 < ValneVo.getCount(input.joinOnTable_list)) { joinOnTable = input.joinOnTable_list[j2]; }

					// Example: with three join tables the text becomes (select ...) union (select
					// ...) union (select ...), and the first select gets no prefix.
					if (retrievalTableSqlColCollCount > 0){ sbMainQueryForTable.Append(" union "); }

					//clone so when we add namepace below we don't change out the one we may use again.
					sqlColCollForQuery = (SqlColumnCollection)VelteRix.BasicUtilities.clone(sqlColCollForQuery,true,true,null);
					// Each select needs its own copy because namespaceStr is set per select. The
					// previous iteration's clone is cloned again, so the select columns carry the
					// current retrieval alias getTableNs(i) without changing the copy used before.
					sqlColCollForQuery.namespaceStr = getTableNs(i);
					// Each select is wrapped in parentheses so that the union combines complete
					// selects, each with its own join and its own where part.
					sbMainQueryForTable.Append("(");
					sbMainQueryForTable.Append("select ");
					// Writes the select list using the namespace just set. Under AllData the first
					// item is the quoted table name inserted at index 0, so every returned row
					// starts with that constant text.
					sqlColCollForQuery.printSelectColumns(ref sbMainQueryForTable);
					sbMainQueryForTable.Append(" ");
					//from
					sbMainQueryForTable.Append("from ").Append(Input.getTableNameForRetrievalTable(retrievalTable)).Append(" ").Append(getTableNs(i));

					// Runs only when there is a join table. It adds an inner join on that table
					// under alias getTableNs(i + 1) and builds the join conditions in
					// joinCondColl. A retrieval row is kept only if at least one joined row meets
					// all these conditions. That is how the select limits results to records that
					// line up with joined data in the requested period.
					if (joinOnTable != null)
					{					
						//inner join
						sbMainQueryForTable.Append(" ");
						// The joined table gets the odd-numbered alias's neighbour, i + 1. Every
						// joined-side column below is bound to that alias, and every
						// retrieval-side column is bound to alias i.
						sbMainQueryForTable.Append("inner join ").Append(Input.getTableNameForJoinOnTable(joinOnTable.Value)).Append(" ").Append(getTableNs(i + 1));
						// Condition tree for the join. Judged by its use here, setColumn receives
						// an optional path of group indices, and conditions that share a path
						// prefix are grouped together. Each condition's own conjunction, together
						// with the one passed to setColumn, decides how it combines with its
						// neighbours.
						SqlQueryConditionCollection joinCondColl = new SqlQueryConditionCollection();
						
						//how to connect the tables...
						if (joinOnTable.Value.Equals(Input.JoinOnTable.Mcs))
						{
							// Column definitions are looked up by name in MedComp's static column
							// list and cloned before namespaceStr is set on them. Each definition
							// is therefore bound to the joined alias as a separate object.
							SqlColumn medical_record_date = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("medical_record_date"),MedComp.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							// Both date columns point at the joined Mcs rows, alias i + 1, because
							// these bounds describe the joined records and not the retrieval
							// table.
							medical_record_date.namespaceStr = getTableNs(i + 1);
							SqlColumn mr_start_time = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("mr_start_time"),MedComp.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							mr_start_time.namespaceStr = getTableNs(i + 1);

							//assuming no multiple start and end date times...
							if (!ValneVo.NotNullOrEmpty(input.encounter_startEndDateTime_list))
							{
								// Start bound for a single range. Read from the operators and
								// paths, the five conditions form: medical_record_date >= start
								// AND (mr_start_time IS NULL OR medical_record_date <> start OR
								// (medical_record_date = start AND mr_start_time >= start)). On
								// the start date itself, a row with a start time counts only if
								// that time is at or after the start value. Rows on later dates,
								// or rows with no time, pass on the date alone.
								if (input.encounter_startDate != null)
								{
									// Path {0} is the outer start group. The three alternatives
									// that follow sit at {0,0}, {0,1} and {0,2}, and the pair of
									// conditions under {0,2} must both hold.
									joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(medical_record_date,input.encounter_startDate.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0}));
									joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(mr_start_time,null),SqlQueryCondition.Operator.Is,SqlQueryCondition.ConjunctionOperator.Or),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,0}));
									joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(medical_record_date,input.encounter_startDate.Value),SqlQueryCondition.Operator.NotEqualTo,SqlQueryCondition.ConjunctionOperator.Or),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,1}));
									joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(medical_record_date,input.encounter_startDate.Value),SqlQueryCondition.Operator.EqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.Or,new List<int?>(new int?[]{0,2,0}));
									joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(mr_start_time,input.encounter_startDate.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.Or,new List<int?>(new int?[]{0,2,1}));
								}

								// The end bound defaults to an exclusive < tomorrow_startDate.
								// Only an encounter_endDate earlier than tomorrow_startDate
								// replaces it, and the comparison then becomes inclusive (<=). A
								// null end date, or one on or after tomorrow_startDate, keeps the
								// exclusive tomorrow bound, so this range never reaches
								// tomorrow_startDate.
								DateTime medical_record_dateForEncounterTime = (input.tomorrow_startDate);
								SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
								// Example: an end date three days before tomorrow_startDate gives
								// medical_record_date <= that end date. An end date equal to
								// tomorrow_startDate fails the strict < test and keeps <
								// tomorrow_startDate.
								if (input.encounter_endDate != null && input.encounter_endDate.Value < input.tomorrow_startDate)
								{
									medical_record_dateForEncounterTime = (input.encounter_endDate.Value);
									sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
								}
								// The end group at path {1} mirrors the start group:
								// medical_record_date op end AND (mr_start_time IS NULL OR
								// medical_record_date <> end OR (medical_record_date = end AND
								// mr_start_time op end)), where op is the < or <= chosen above.
								// Unlike the start group, the end group is always added, even when
								// no end date was given.
								joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(medical_record_date,medical_record_dateForEncounterTime),sqlOp,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{1}));
								// A null start time lets the row pass on its date alone, just as
								// in the start group.
								joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(mr_start_time,null),SqlQueryCondition.Operator.Is,SqlQueryCondition.ConjunctionOperator.Or),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{1,0}));
								joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(medical_record_date,medical_record_dateForEncounterTime),SqlQueryCondition.Operator.NotEqualTo,SqlQueryCondition.ConjunctionOperator.Or),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{1,1}));
								joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(medical_record_date,medical_record_dateForEncounterTime),SqlQueryCondition.Operator.EqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.Or,new List<int?>(new int?[]{1,2,0}));
								joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(mr_start_time,medical_record_dateForEncounterTime),sqlOp,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.Or,new List<int?>(new int?[]{1,2,1}));
							}
							else
							{
								//multiple start and end times.
								for (int si = 0; si < input.encounter_startEndDateTime_list.Count; si++)
								{
									// Each range si gets its own group {0, si}, holding a start
									// subgroup {0, si, 0} and an end subgroup {0, si, 1}. Both
									// subgroups are built like the single-range bounds, one path
									// level deeper.
									DateTimeStartEnd dsWorking = input.encounter_startEndDateTime_list[si];
									// A range with no startTime gets only its end subgroup, so it
									// is bounded from above only.
									if (dsWorking.startTime != null)
									{
										joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(medical_record_date,dsWorking.startTime.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,0}));
										joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(mr_start_time,null),SqlQueryCondition.Operator.Is,SqlQueryCondition.ConjunctionOperator.Or),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,0,0}));
										joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(medical_record_date,dsWorking.startTime.Value),SqlQueryCondition.Operator.NotEqualTo,SqlQueryCondition.ConjunctionOperator.Or),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,0,1}));
										joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(medical_record_date,dsWorking.startTime.Value),SqlQueryCondition.Operator.EqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.Or,new List<int?>(new int?[]{0,si,0,2,0}));
										joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(mr_start_time,dsWorking.startTime.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.Or,new List<int?>(new int?[]{0,si,0,2,1}));
									}

									// Each range has its own end: dsWorking.endTime when it is
									// earlier than tomorrow_startDate, compared inclusively, or
									// else tomorrow_startDate, compared exclusively.
									DateTime medical_record_dateForEncounterTime = (input.tomorrow_startDate);
									SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
									if (dsWorking.endTime != null && dsWorking.endTime.Value < input.tomorrow_startDate)
									{
										medical_record_dateForEncounterTime = dsWorking.endTime.Value;
										sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
									}
									joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(medical_record_date,medical_record_dateForEncounterTime),sqlOp,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,1}));
									joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(mr_start_time,null),SqlQueryCondition.Operator.Is,SqlQueryCondition.ConjunctionOperator.Or),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,1,0}));
									joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(medical_record_date,medical_record_dateForEncounterTime),SqlQueryCondition.Operator.NotEqualTo,SqlQueryCondition.ConjunctionOperator.Or),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,1,1}));
									joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(medical_record_date,medical_record_dateForEncounterTime),SqlQueryCondition.Operator.EqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.Or,new List<int?>(new int?[]{0,si,1,2,0}));
									joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(mr_start_time,medical_record_dateForEncounterTime),sqlOp,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.Or,new List<int?>(new int?[]{0,si,1,2,1}));
									// Adds an Or joiner after every range except the last, so that
									// consecutive range groups are combined with Or. With three
									// ranges, joiners follow si 0 and si 1 only, which reads as
									// (range 0) OR (range 1) OR (range 2).
									if ((si + 1) < input.encounter_startEndDateTime_list.Count)
										joinCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ConjunctionOperator.Or,true,si),new List<int?>(new int?[]{0,si}));
								}
							}
							//empid
							if (!ValneVo.NotNullOrEmpty(input.join_empLocCriteria_list))
							{
								// Without per-location criteria, the joined rows are limited by
								// plain lists: empid IN join_empidList and locid IN
								// join_locidList. Each condition is added only when its list has
								// items, so an empty or null list applies no limit.
								if (ValneVo.NotNullOrEmpty(input.join_empidList))
								{
									// The empid definition is cloned from MedComp's column list
									// and bound to the joined alias.
									SqlColumn empidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"),MedComp.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
									empidCol.namespaceStr = getTableNs(i + 1);
									// The int ids are copied into a List<object>, which is the
									// form in which the IN condition receives its values here.
									List<object> empidObjList = ListUtil.convertListToListOfObject<object>(input.join_empidList);
									joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(empidCol,empidObjList),SqlQueryCondition.Operator.In));
								}
								if (ValneVo.NotNullOrEmpty(input.join_locidList))
								{
									// Same pattern for locid: cloned definition, joined alias, and
									// values converted for IN.
									SqlColumn locidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("locid"),MedComp.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
									locidCol.namespaceStr = getTableNs(i + 1);
									List<object> locidObjList = ListUtil.convertListToListOfObject<object>(input.join_locidList);
									joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(locidCol,locidObjList),SqlQueryCondition.Operator.In));
								}
							}
							else
							{
								// Per-location criteria take the place of the plain lists. Entry n
								// uses group {1, n}: locid = entry.locid at {1, n, 0} and empid IN
								// entry.empidList at {1, n, 1}. The locid condition passes Or as
								// its setColumn conjunction.
								for (int locid_di = 0; locid_di < input.join_empLocCriteria_list.Count; locid_di++)
								{
									// Example: two entries, one with locid 5 and empids [7, 8] and
									// one with locid 9 and no empids, produce {1,0,0} locid = 5,
									// {1,0,1} empid IN (7, 8) and {1,1,0} locid = 9.
									MassPatientDataQuery_.LocationEmployeeCriteria locEmp = input.join_empLocCriteria_list[locid_di];
									//assuming not add those without locids
									if (locEmp.locid >= 0)
									{
										SqlColumn locidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("locid"),MedComp.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
										locidCol.namespaceStr = getTableNs(i + 1);
										joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(locidCol,locEmp.locid),SqlQueryCondition.Operator.EqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.Or,new List<int?>(new int?[]{1,locid_di,0}));
									}
									if (ValneVo.NotNullOrEmpty(locEmp.empidList))
									{
										SqlColumn empidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"),MedComp.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
										empidCol.namespaceStr = getTableNs(i + 1);
										List<object> empidObjList = ListUtil.convertListToListOfObject<object>(locEmp.empidList);
										joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(empidCol,empidObjList),SqlQueryCondition.Operator.In),new List<int?>(new int?[]{1,locid_di,1}));
									}
								}
							}
						}
						else if (joinOnTable.Value.Equals(Input.JoinOnTable.Invoice))
						{
							// Invoice join with no range list: a single start bound and an end
							// bound on the invoice day column. The start comes from
							// billing_dataRetrieval_startDate when the retrieval table is
							// TransData or TransPay, and from encounter_startDate otherwise. If
							// the chosen date is null, no start bound is added.
							if (!ValneVo.NotNullOrEmpty(input.billing_dataRetrieval_startEndDateTime_list) && !ValneVo.NotNullOrEmpty(input.encounter_startEndDateTime_list))
							{
								// The day column comes from Invoice's column list and is bound to
								// the joined alias.
								SqlColumn dayCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("day"),Invoice.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								dayCol.namespaceStr = getTableNs(i + 1);
								//assuming no multiple start and end date times...
								DateTime? dayColCompareDate = null;
								// Example: a TransPay retrieval table with only
								// encounter_startDate set gets no start bound, because the else
								// branch excludes TransData and TransPay.
								if ((retrievalTable.Equals(Input.RetrievalTable.TransData) || retrievalTable.Equals(Input.RetrievalTable.TransPay)) && input.billing_dataRetrieval_startDate != null)
									dayColCompareDate = input.billing_dataRetrieval_startDate;
								else if (!retrievalTable.Equals(Input.RetrievalTable.TransData) && !retrievalTable.Equals(Input.RetrievalTable.TransPay) && input.encounter_startDate != null)
									dayColCompareDate = input.encounter_startDate;
								if (dayColCompareDate != null)
									joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dayCol,dayColCompareDate.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo));
								// Whatever the retrieval table, the end bound here always comes
								// from encounter_endDate, capped at tomorrow_startDate the same
								// way as in the Mcs join.
								DateTime medical_record_dateForEncounterTime = (input.tomorrow_startDate);
								SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
								if (input.encounter_endDate != null && input.encounter_endDate.Value < input.tomorrow_startDate)
								{
									medical_record_dateForEncounterTime = (input.encounter_endDate.Value);
									sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
								}
								// Unlike the grouped bounds, this end condition is added with no
								// path and no explicit conjunction.
								joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dayCol,medical_record_dateForEncounterTime),sqlOp));
							}
							else if (ValneVo.NotNullOrEmpty(input.billing_dataRetrieval_startEndDateTime_list))
							{
								// Billing ranges take precedence over encounter ranges. When both
								// lists have items, only the billing list is used here. Each range
								// si becomes group {0, si}, with day >= start at {0, si, 0} and
								// the capped end at {0, si, 1}.
								SqlColumn dayCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("day"),Invoice.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								dayCol.namespaceStr = getTableNs(i + 1);
								//multiple start and end times.
								for (int si = 0; si < input.billing_dataRetrieval_startEndDateTime_list.Count; si++)
								{
									DateTimeStartEnd dsWorking = input.billing_dataRetrieval_startEndDateTime_list[si];
									if (dsWorking.startTime != null)
									{
										// A range without startTime gets only its end condition.
										joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dayCol,dsWorking.startTime.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,0}));
									}

									DateTime medical_record_dateForEncounterTime = (input.tomorrow_startDate);
									SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
									if (dsWorking.endTime != null && dsWorking.endTime.Value < input.tomorrow_startDate)
									{
										medical_record_dateForEncounterTime = dsWorking.endTime.Value;
										sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
									}
									// Each range's end is its endTime (inclusive) when that is
									// earlier than tomorrow_startDate, and tomorrow_startDate
									// (exclusive) otherwise.
									joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dayCol,medical_record_dateForEncounterTime),sqlOp,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,1}));
								}
							}
							else if (ValneVo.NotNullOrEmpty(input.encounter_startEndDateTime_list))
							{
								// Used only when there are encounter ranges and no billing ranges.
								// The day column and the range grouping are the same as in the
								// billing case.
								SqlColumn dayCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("day"),Invoice.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								dayCol.namespaceStr = getTableNs(i + 1);
								//multiple start and end times.
								for (int si = 0; si < input.encounter_startEndDateTime_list.Count; si++)
								{
									DateTimeStartEnd dsWorking = input.encounter_startEndDateTime_list[si];
									if (dsWorking.startTime != null)
									{
										joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dayCol,dsWorking.startTime.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,0}));
									}

									DateTime medical_record_dateForEncounterTime = (input.tomorrow_startDate);
									SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
									if (dsWorking.endTime != null && dsWorking.endTime.Value < input.tomorrow_startDate)
									{
										medical_record_dateForEncounterTime = dsWorking.endTime.Value;
										sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
									}
									joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dayCol,medical_record_dateForEncounterTime),sqlOp,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,1}));
								}
							}

							// Employee and location limits for the invoice join follow the same
							// rules as in the Mcs join, but the columns are looked up in Invoice's
							// column list: plain IN lists, or per-location groups {1, n} when
							// criteria are given.
							if (!ValneVo.NotNullOrEmpty(input.join_empLocCriteria_list))
							{
								if (ValneVo.NotNullOrEmpty(input.join_empidList))
								{
									// empid on the joined invoice, restricted to join_empidList.
									SqlColumn empidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"),Invoice.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
									empidCol.namespaceStr = getTableNs(i + 1);
									List<object> empidObjList = ListUtil.convertListToListOfObject<object>(input.join_empidList);
									joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(empidCol,empidObjList),SqlQueryCondition.Operator.In));
								}
								if (ValneVo.NotNullOrEmpty(input.join_locidList))
								{
									SqlColumn locidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("locid"),Invoice.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
									locidCol.namespaceStr = getTableNs(i + 1);
									List<object> locidObjList = ListUtil.convertListToListOfObject<object>(input.join_locidList);
									joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(locidCol,locidObjList),SqlQueryCondition.Operator.In));
								}
							}
							else
							{
								for (int locid_di = 0; locid_di < input.join_empLocCriteria_list.Count; locid_di++)
								{
									// Entry n of the criteria uses group {1, n}: locid =
									// entry.locid (only for a non-negative locid) at {1, n, 0},
									// and the entry's empid list at {1, n, 1}.
									MassPatientDataQuery_.LocationEmployeeCriteria locEmp = input.join_empLocCriteria_list[locid_di];
									//assuming not add those without locids
									if (locEmp.locid >= 0)
									{
										SqlColumn locidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("locid"),Invoice.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
										locidCol.namespaceStr = getTableNs(i + 1);
										joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(locidCol,locEmp.locid),SqlQueryCondition.Operator.EqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.Or,new List<int?>(new int?[]{1,locid_di,0}));
									}
									if (ValneVo.NotNullOrEmpty(locEmp.empidList))
									{
										SqlColumn empidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"),Invoice.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
										empidCol.namespaceStr = getTableNs(i + 1);
										List<object> empidObjList = ListUtil.convertListToListOfObject<object>(locEmp.empidList);
										joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(empidCol,empidObjList),SqlQueryCondition.Operator.In),new List<int?>(new int?[]{1,locid_di,1}));
									}
								}
							}
							// TransData rows are tied to their invoice: the joined invoice's
							// invoiceid equals the retrieval trans row's invoiceid.
							if (retrievalTable.Equals(Input.RetrievalTable.TransData))
							{
								// The joined side comes from Invoice's column list and is bound to
								// alias i + 1.
								SqlColumn invoiceIdSqlCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("invoiceid"),Invoice.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								invoiceIdSqlCol.namespaceStr = getTableNs(i + 1);
								// The retrieval side comes from Trans's column list and is bound
								// to alias i.
								SqlColumn invoiceIdCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("invoiceid"),Trans.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								invoiceIdCol.namespaceStr = getTableNs(i);
								// Switched to DataType.Column so that the trans invoiceid serves
								// as the compared column on the right side of the equality.
								invoiceIdCol.dataType = SqlColumn.DataType.Column;
								joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(invoiceIdSqlCol,invoiceIdCol),SqlQueryCondition.Operator.EqualTo));

								// The where part skips the acctid filter for TransData and
								// TransPay, and the acctid join tie is skipped for them as well.
								// For these tables the account limit is therefore applied here, on
								// the joined invoice's acctid.
								if (ValneVo.NotNullOrEmpty(input.acctidList))
								{
									SqlColumn acctidSqlCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"),Invoice.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
									acctidSqlCol.namespaceStr = getTableNs(i + 1);
									List<object> acctidObjList = ListUtil.convertListToListOfObject<object>(input.acctidList);
									joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(acctidSqlCol,acctidObjList),SqlQueryCondition.Operator.In));
								}
							}
							else if (retrievalTable.Equals(Input.RetrievalTable.TransPay))
							{
								// The same invoiceid tie as for TransData, with the retrieval side
								// taken from TransP's column list.
								SqlColumn invoiceIdSqlCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("invoiceid"),Invoice.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								invoiceIdSqlCol.namespaceStr = getTableNs(i + 1);
								SqlColumn invoiceIdCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("invoiceid"),TransP.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								invoiceIdCol.namespaceStr = getTableNs(i);
								invoiceIdCol.dataType = SqlColumn.DataType.Column;
								joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(invoiceIdSqlCol,invoiceIdCol),SqlQueryCondition.Operator.EqualTo));

								if (ValneVo.NotNullOrEmpty(input.acctidList))
								{
									// As with TransData, the account list limits the joined
									// invoice because the retrieval-side acctid filter is skipped
									// for TransPay.
									SqlColumn acctidSqlCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"),Invoice.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
									acctidSqlCol.namespaceStr = getTableNs(i + 1);
									List<object> acctidObjList = ListUtil.convertListToListOfObject<object>(input.acctidList);
									joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(acctidSqlCol,acctidObjList),SqlQueryCondition.Operator.In));
								}
							}
						}
						else if (joinOnTable.Value.Equals(Input.JoinOnTable.TransPay))
						{
							// TransPay join with no range list: a start bound on TransP's day
							// column, chosen exactly as in the Invoice join, and an end bound
							// taken from encounter_endDate and capped at tomorrow_startDate.
							if (!ValneVo.NotNullOrEmpty(input.join_startEndDateTime_list) && !ValneVo.NotNullOrEmpty(input.billing_dataRetrieval_startEndDateTime_list) && !ValneVo.NotNullOrEmpty(input.encounter_startEndDateTime_list))
							{
								// The day column is taken from TransP's column list and bound to
								// the joined alias.
								SqlColumn dayCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("day"),TransP.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								dayCol.namespaceStr = getTableNs(i + 1);
								DateTime? dayColCompareDate = null;
								// Billing start for TransData and TransPay retrieval tables,
								// encounter start for all others. A null result adds no start
								// bound.
								if ((retrievalTable.Equals(Input.RetrievalTable.TransData) || retrievalTable.Equals(Input.RetrievalTable.TransPay)) && input.billing_dataRetrieval_startDate != null)
									dayColCompareDate = input.billing_dataRetrieval_startDate;
								else if (!retrievalTable.Equals(Input.RetrievalTable.TransData) && !retrievalTable.Equals(Input.RetrievalTable.TransPay) && input.encounter_startDate != null)
									dayColCompareDate = input.encounter_startDate;
								if (dayColCompareDate != null)
									joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dayCol,dayColCompareDate.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo));

								//assuming no multiple start and end date times...
								DateTime medical_record_dateForEncounterTime = (input.tomorrow_startDate);
								SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
								if (input.encounter_endDate != null && input.encounter_endDate.Value < input.tomorrow_startDate)
								{
									medical_record_dateForEncounterTime = (input.encounter_endDate.Value);
									sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
								}
								// The end bound is added ungrouped and always, so the joined
								// payments never reach tomorrow_startDate unless an earlier end
								// date narrows them further.
								joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dayCol,medical_record_dateForEncounterTime),sqlOp));
							}
							else if (ValneVo.NotNullOrEmpty(input.join_startEndDateTime_list))
							{
								// Range lists for the TransPay join are checked in order:
								// join_startEndDateTime_list, then billing ranges, then encounter
								// ranges. Only the first non-empty list is used.
								SqlColumn dayCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("day"),TransP.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								dayCol.namespaceStr = getTableNs(i + 1);
								//multiple start and end times.
								for (int si = 0; si < input.join_startEndDateTime_list.Count; si++)
								{
									// Each join range si becomes group {0, si}, with day >=
									// startTime at {0, si, 0} when a start is set, and the capped
									// end at {0, si, 1}.
									DateTimeStartEnd dsWorking = input.join_startEndDateTime_list[si];
									if (dsWorking.startTime != null)
									{
										joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dayCol,dsWorking.startTime.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,0}));
									}

									DateTime medical_record_dateForEncounterTime = (input.tomorrow_startDate);
									SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
									if (dsWorking.endTime != null && dsWorking.endTime.Value < input.tomorrow_startDate)
									{
										medical_record_dateForEncounterTime = dsWorking.endTime.Value;
										sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
									}
									joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dayCol,medical_record_dateForEncounterTime),sqlOp,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,1}));
								}
							}
							else if (ValneVo.NotNullOrEmpty(input.billing_dataRetrieval_startEndDateTime_list))
							{
								// Used only when the join range list is empty and billing ranges
								// exist. Same grouping as above.
								SqlColumn dayCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("day"),TransP.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								dayCol.namespaceStr = getTableNs(i + 1);
								//multiple start and end times.
								for (int si = 0; si < input.billing_dataRetrieval_startEndDateTime_list.Count; si++)
								{
									DateTimeStartEnd dsWorking = input.billing_dataRetrieval_startEndDateTime_list[si];
									if (dsWorking.startTime != null)
									{
										joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dayCol,dsWorking.startTime.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,0}));
									}

									DateTime medical_record_dateForEncounterTime = (input.tomorrow_startDate);
									SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
									if (dsWorking.endTime != null && dsWorking.endTime.Value < input.tomorrow_startDate)
									{
										medical_record_dateForEncounterTime = dsWorking.endTime.Value;
										sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
									}
									joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dayCol,medical_record_dateForEncounterTime),sqlOp,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,1}));
								}
							}
							else if (ValneVo.NotNullOrEmpty(input.encounter_startEndDateTime_list))
							{
								// Used only when neither join nor billing ranges exist. Same
								// grouping as above, over the encounter ranges.
								SqlColumn dayCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("day"),TransP.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								dayCol.namespaceStr = getTableNs(i + 1);
								//multiple start and end times.
								for (int si = 0; si < input.encounter_startEndDateTime_list.Count; si++)
								{
									DateTimeStartEnd dsWorking = input.encounter_startEndDateTime_list[si];
									if (dsWorking.startTime != null)
									{
										joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dayCol,dsWorking.startTime.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,0}));
									}

									DateTime medical_record_dateForEncounterTime = (input.tomorrow_startDate);
									SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
									if (dsWorking.endTime != null && dsWorking.endTime.Value < input.tomorrow_startDate)
									{
										medical_record_dateForEncounterTime = dsWorking.endTime.Value;
										sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
									}
									joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dayCol,medical_record_dateForEncounterTime),sqlOp,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,1}));
								}
							}

							// For an Invoice retrieval table joined on TransPay, rows are matched
							// by the joined TransP invoiceid equal to the invoice's invoiceid. The
							// acctid tie further down is skipped because the join table is
							// TransPay.
							if (retrievalTable.Equals(Input.RetrievalTable.Invoice))
							{
								// The joined side is bound to alias i + 1.
								SqlColumn invoiceIdSqlCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("invoiceid"),TransP.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								invoiceIdSqlCol.namespaceStr = getTableNs(i + 1);
								// The Invoice side is bound to alias i and typed DataType.Column,
								// as in the TransData case.
								SqlColumn invoiceIdCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("invoiceid"),Invoice.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								invoiceIdCol.namespaceStr = getTableNs(i);
								invoiceIdCol.dataType = SqlColumn.DataType.Column;
								joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(invoiceIdSqlCol,invoiceIdCol),SqlQueryCondition.Operator.EqualTo));
							}
						}
						else if (joinOnTable.Value.Equals(Input.JoinOnTable.EhrFile))
						{
							// The EhrFile join bounds the file's datet column by the encounter
							// dates only; range lists are not consulted here.
							SqlColumn datetCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("datet"),File.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							datetCol.namespaceStr = getTableNs(i + 1);
							// The start bound is inclusive and is added only when
							// encounter_startDate is set, under path {0}.
							if (input.encounter_startDate != null)
								joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(datetCol,input.encounter_startDate.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0}));
							DateTime medical_record_dateForEncounterTime = (input.tomorrow_startDate);
							SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
							if (input.encounter_endDate != null && input.encounter_endDate.Value < input.tomorrow_startDate)
							{
								medical_record_dateForEncounterTime = (input.encounter_endDate.Value);
								sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
							}
							// The end bound, under path {1}, is always added and follows the usual
							// tomorrow cap: encounter_endDate inclusive when earlier than
							// tomorrow_startDate, otherwise < tomorrow_startDate.
							joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(datetCol,medical_record_dateForEncounterTime),sqlOp,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{1}));

							// Limits the joined files to the listed types and, when given, to
							// join_empidList. join_locidList is not applied in this branch.
							if (ValneVo.NotNullOrEmpty(input.ehrFileTypeList))
							{
								SqlColumn typeCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("type"),File.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								typeCol.namespaceStr = getTableNs(i + 1);
								List<object> ehrFileTypeObjList = ListUtil.convertListToListOfObject<object>(input.ehrFileTypeList);
								joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(typeCol,ehrFileTypeObjList),SqlQueryCondition.Operator.In));
							}
							if (ValneVo.NotNullOrEmpty(input.join_empidList))
							{
								SqlColumn empidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"),File.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								empidCol.namespaceStr = getTableNs(i + 1);
								List<object> empidObjList = ListUtil.convertListToListOfObject<object>(input.join_empidList);
								joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(empidCol,empidObjList),SqlQueryCondition.Operator.In));
							}
						}
						else if (joinOnTable.Value.Equals(Input.JoinOnTable.MuRecord_ePrescribe_Prescription))
						{
							// The ePrescribe join bounds rx_datetime by the encounter dates, with
							// the same start and end rules as the EhrFile join. It then optionally
							// limits empid and locid.
							SqlColumn rx_datetimeCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("rx_datetime"),MU.MeaningfulUse_Record_EprescribePrescription.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							rx_datetimeCol.namespaceStr = getTableNs(i + 1);
							if (input.encounter_startDate != null)
								joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(rx_datetimeCol,input.encounter_startDate.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0}));
							DateTime medical_record_dateForEncounterTime = (input.tomorrow_startDate);
							SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
							if (input.encounter_endDate != null && input.encounter_endDate.Value < input.tomorrow_startDate)
							{
								medical_record_dateForEncounterTime = (input.encounter_endDate.Value);
								sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
							}
							joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(rx_datetimeCol,medical_record_dateForEncounterTime),sqlOp,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{1}));

							if (ValneVo.NotNullOrEmpty(input.join_empidList))
							{
								// empid is taken from the ePrescribe column list and bound to the
								// joined alias.
								SqlColumn empidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"),MU.MeaningfulUse_Record_EprescribePrescription.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								empidCol.namespaceStr = getTableNs(i + 1);
								List<object> empidObjList = ListUtil.convertListToListOfObject<object>(input.join_empidList);
								joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(empidCol,empidObjList),SqlQueryCondition.Operator.In));
							}
							if (ValneVo.NotNullOrEmpty(input.join_locidList))
							{
								// The locid definition is taken from MedComp's static column list
								// and given the joined alias.
								SqlColumn locidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("locid"),MedComp.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								locidCol.namespaceStr = getTableNs(i + 1);
								List<object> locidObjList = ListUtil.convertListToListOfObject<object>(input.join_locidList);
								joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(locidCol,locidObjList),SqlQueryCondition.Operator.In));
							}
						}

						//for these all have a acctid column.
						acctidSqlColumn.namespaceStr = getTableNs(i + 1);
						// Rebinds the shared acctid columns to this select's aliases: the joined
						// side to getTableNs(i + 1) and the retrieval side to getTableNs(i).
						acctidColumn.namespaceStr = getTableNs(i);

						// Adds joined acctid = retrieval acctid for every join, except when the
						// retrieval table is TransData, TransPay, EmpSched or EmpSchedDay, or the
						// join table is TransPay. For those pairs the join carries only the
						// conditions built above. A join table not handled by any branch above
						// still gets this acctid tie, so it then only requires a matching account.
						if (!retrievalTable.Equals(Input.RetrievalTable.TransData) && !retrievalTable.Equals(Input.RetrievalTable.TransPay) && !retrievalTable.Equals(Input.RetrievalTable.EmpSched) && !retrievalTable.Equals(Input.RetrievalTable.EmpSchedDay) && !joinOnTable.Equals(Input.JoinOnTable.TransPay))
							joinCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(acctidSqlColumn,acctidColumn),SqlQueryCondition.Operator.EqualTo));

						// Writes the join conditions straight after the inner join clause, passing
						// SqlActionType.On. This step runs only when a join table is present.
						joinCondColl.printConditions(ref sbMainQueryForTable,SqlHandler.SqlActionType.Select,SqlHandler.SqlActionType.On,null,true,false);
					}

					// Filters on the retrieval table itself, all bound to alias getTableNs(i).
					// They are written after the join part of the same select, and each branch
					// below adds its filters only when its inputs are set.
					SqlQueryConditionCollection sqlqCondColl = new SqlQueryConditionCollection();

					//where filtering...!! from the select returning columns....
					//Meanwhile, the where clause filters the rows returned, and should be used whenever less than all of the rows in a table should be in the results set.
					if (ValneVo.NotNullOrEmpty(input.acctidList) && !retrievalTable.Equals(Input.RetrievalTable.TransData) && !retrievalTable.Equals(Input.RetrievalTable.TransPay) && !retrievalTable.Equals(Input.RetrievalTable.EmpSched) && !retrievalTable.Equals(Input.RetrievalTable.EmpSchedDay))
					{
						// acctid IN acctidList on the retrieval table. It is skipped for
						// TransData, TransPay, EmpSched and EmpSchedDay, and for TransData and
						// TransPay joined on Invoice the list is applied to the invoice instead.
						SqlColumn acctidSqlCol = new SqlColumn("acctid",SqlColumn.DataType.Int32);
						acctidSqlCol.namespaceStr = getTableNs(i);
						List<object> acctidObjList = ListUtil.convertListToListOfObject<object>(input.acctidList);
						// An empty or null acctidList adds no account filter, so every account's
						// rows are candidates.
						sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(acctidSqlCol,acctidObjList),SqlQueryCondition.Operator.In));
					}
					// For the Patients table only: test patients are left out unless
					// includeTestPatients is set.
					if (retrievalTable.Equals(Input.RetrievalTable.Patients))
					{
						//pat.is_test_patient = '0'
						if (!input.includeTestPatients)
						{
							// The is_test_patient definition is taken from Patient's column list.
							SqlColumn includeTestPatientsCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("is_test_patient"),Patient.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							includeTestPatientsCol.namespaceStr = getTableNs(i);
							// Compares the column with false, so only rows whose flag is false
							// remain.
							sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(includeTestPatientsCol,false),SqlQueryCondition.Operator.EqualTo));
						}
					}
					else if (retrievalTable.Equals(Input.RetrievalTable.Mcs) || retrievalTable.Equals(Input.RetrievalTable.Mcrx))
					{
						//med_or_rx date range checking
						if (!ValneVo.NotNullOrEmpty(input.dataRetrieval_startEndDateTime_list))
						{
							// Mcs and Mcrx share the medical_record_date and mr_start_time pair
							// from MedComp's column list, but use the data-retrieval dates instead
							// of the encounter dates.
							if (input.dataRetrieval_startDate != null)
							{
								// Start group {0}, built only when dataRetrieval_startDate is set,
								// with the same five-condition shape as the start bound in the Mcs
								// join.
								SqlColumn medical_record_dateCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("medical_record_date"),MedComp.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								medical_record_dateCol.namespaceStr = getTableNs(i);
								SqlColumn mr_start_timeCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("mr_start_time"),MedComp.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								mr_start_timeCol.namespaceStr = getTableNs(i);

								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(medical_record_dateCol,input.dataRetrieval_startDate.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0}));
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(mr_start_timeCol,null),SqlQueryCondition.Operator.Is,SqlQueryCondition.ConjunctionOperator.Or),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,0}));
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(medical_record_dateCol,input.dataRetrieval_startDate.Value),SqlQueryCondition.Operator.NotEqualTo,SqlQueryCondition.ConjunctionOperator.Or),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,1}));
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(medical_record_dateCol,input.dataRetrieval_startDate.Value),SqlQueryCondition.Operator.EqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.Or,new List<int?>(new int?[]{0,2,0}));
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(mr_start_timeCol,input.dataRetrieval_startDate.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.Or,new List<int?>(new int?[]{0,2,1}));
							}

							// End group {1}, added only when dataRetrieval_endDate is set. With no
							// end date there is no upper limit at all, unlike the join bounds,
							// which always stop at tomorrow_startDate.
							if (input.dataRetrieval_endDate != null)
							{
								DateTime medical_record_dateForpat_time = (input.tomorrow_startDate);
								SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
								// An end date earlier than tomorrow_startDate is used inclusively;
								// otherwise tomorrow_startDate is used exclusively.
								if (input.dataRetrieval_endDate != null && input.dataRetrieval_endDate.Value < input.tomorrow_startDate)
								{
									medical_record_dateForpat_time = (input.dataRetrieval_endDate.Value);
									sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
								}
								SqlColumn medical_record_dateCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("medical_record_date"),MedComp.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								medical_record_dateCol.namespaceStr = getTableNs(i);
								SqlColumn mr_start_timeCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("mr_start_time"),MedComp.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								mr_start_timeCol.namespaceStr = getTableNs(i);

								// Same shape as the end group in the Mcs join: date op end, with a
								// null or end-day time check nested under {1, 0}, {1, 1} and {1,
								// 2}.
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(medical_record_dateCol,medical_record_dateForpat_time),sqlOp,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{1}));
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(mr_start_timeCol,null),SqlQueryCondition.Operator.Is,SqlQueryCondition.ConjunctionOperator.Or),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{1,0}));
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(medical_record_dateCol,medical_record_dateForpat_time),SqlQueryCondition.Operator.NotEqualTo,SqlQueryCondition.ConjunctionOperator.Or),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{1,1}));
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(medical_record_dateCol,medical_record_dateForpat_time),SqlQueryCondition.Operator.EqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.Or,new List<int?>(new int?[]{1,2,0}));
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(mr_start_timeCol,medical_record_dateForpat_time),sqlOp,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.Or,new List<int?>(new int?[]{1,2,1}));
							}
						}
						else
						{
							// For multiple data-retrieval ranges the columns are cloned once and
							// shared by every range group.
							SqlColumn medical_record_dateCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("medical_record_date"),MedComp.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							medical_record_dateCol.namespaceStr = getTableNs(i);
							SqlColumn mr_start_timeCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("mr_start_time"),MedComp.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							mr_start_timeCol.namespaceStr = getTableNs(i);
							// Each range si is group {0, si}, with start {0, si, 0} and end {0,
							// si, 1}, and an Or joiner follows every range but the last, as in the
							// Mcs join. Each range's end is always added.
							for (int si = 0; si < input.dataRetrieval_startEndDateTime_list.Count; si++)
							{
								DateTimeStartEnd dsWorking = input.dataRetrieval_startEndDateTime_list[si];
								if (dsWorking.startTime != null)
								{
									sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(medical_record_dateCol,dsWorking.startTime.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,0}));
									sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(mr_start_timeCol,null),SqlQueryCondition.Operator.Is,SqlQueryCondition.ConjunctionOperator.Or),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,0,0}));
									sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(medical_record_dateCol,dsWorking.startTime.Value),SqlQueryCondition.Operator.NotEqualTo,SqlQueryCondition.ConjunctionOperator.Or),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,0,1}));
									sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(medical_record_dateCol,dsWorking.startTime.Value),SqlQueryCondition.Operator.EqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.Or,new List<int?>(new int?[]{0,si,0,2,0}));
									sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(mr_start_timeCol,dsWorking.startTime.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.Or,new List<int?>(new int?[]{0,si,0,2,1}));
								}

								// Per range: endTime inclusive when earlier than
								// tomorrow_startDate, otherwise tomorrow_startDate exclusive.
								DateTime medical_record_dateForpat_time = (input.tomorrow_startDate);
								SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
								if (dsWorking.endTime != null && dsWorking.endTime.Value < input.tomorrow_startDate)
								{
									medical_record_dateForpat_time = dsWorking.endTime.Value;
									sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
								}
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(medical_record_dateCol,medical_record_dateForpat_time),sqlOp,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,1}));
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(mr_start_timeCol,null),SqlQueryCondition.Operator.Is,SqlQueryCondition.ConjunctionOperator.Or),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,1,0}));
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(medical_record_dateCol,medical_record_dateForpat_time),SqlQueryCondition.Operator.NotEqualTo,SqlQueryCondition.ConjunctionOperator.Or),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,1,1}));
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(medical_record_dateCol,medical_record_dateForpat_time),SqlQueryCondition.Operator.EqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.Or,new List<int?>(new int?[]{0,si,1,2,0}));
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(mr_start_timeCol,medical_record_dateForpat_time),sqlOp,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.Or,new List<int?>(new int?[]{0,si,1,2,1}));
								// Example: with two ranges, only si 0 gets the joiner, which reads
								// as (range 0) OR (range 1).
								if ((si + 1) < input.dataRetrieval_startEndDateTime_list.Count)
									sqlqCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ConjunctionOperator.Or,true,si),new List<int?>(new int?[]{0,si}));
							}
						}
						//empid
						if (!ValneVo.NotNullOrEmpty(input.retrieval_empLocCriteria_list))
						{
							// Plain retrieval limits: empid IN retrieval_empidList and locid IN
							// retrieval_locidList, each added only when its list has items.
							if (ValneVo.NotNullOrEmpty(input.retrieval_empidList))
							{
								SqlColumn empidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"),MedComp.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								empidCol.namespaceStr = getTableNs(i);
								// Values are converted to List<object> for the IN condition.
								List<object> empidObjList = ListUtil.convertListToListOfObject<object>(input.retrieval_empidList);
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(empidCol,empidObjList),SqlQueryCondition.Operator.In));
							}
							if (ValneVo.NotNullOrEmpty(input.retrieval_locidList))
							{
								SqlColumn locidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("locid"),MedComp.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								locidCol.namespaceStr = getTableNs(i);
								List<object> locidObjList = ListUtil.convertListToListOfObject<object>(input.retrieval_locidList);
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(locidCol,locidObjList),SqlQueryCondition.Operator.In));
							}
						}
						else
						{
							// Per-location criteria for Mcs and Mcrx use group {2, n} rather than
							// {1, n}, because paths {0} and {1} may already hold the single-range
							// date groups here.
							for (int locid_ri = 0; locid_ri < input.retrieval_empLocCriteria_list.Count; locid_ri++)
							{
								MassPatientDataQuery_.LocationEmployeeCriteria locEmp = input.retrieval_empLocCriteria_list[locid_ri];
								//assuming not add those without locids
								if (locEmp.locid >= 0)
								{
									// locid = entry.locid at {2, n, 0}, added only for a
									// non-negative locid.
									SqlColumn locidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("locid"),MedComp.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
									locidCol.namespaceStr = getTableNs(i);
									sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(locidCol,locEmp.locid),SqlQueryCondition.Operator.EqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.Or,new List<int?>(new int?[]{2,locid_ri,0}));
								}
								if (ValneVo.NotNullOrEmpty(locEmp.empidList))
								{
									// empid IN entry.empidList at {2, n, 1}, added only when that
									// list has items.
									SqlColumn empidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"),MedComp.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
									empidCol.namespaceStr = getTableNs(i);
									List<object> empidObjList = ListUtil.convertListToListOfObject<object>(locEmp.empidList);
									sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(empidCol,empidObjList),SqlQueryCondition.Operator.In),new List<int?>(new int?[]{2,locid_ri,1}));
								}
							}
						}
					}
					else if (retrievalTable.Equals(Input.RetrievalTable.EhrFile))
					{
						// EhrFile rows are limited by file type when ehrFileTypeList has items.
						if (ValneVo.NotNullOrEmpty(input.ehrFileTypeList))
						{
							// The type column comes from File's column list and is bound to the
							// retrieval alias.
							SqlColumn typeCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("type"),File.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							typeCol.namespaceStr = getTableNs(i);
							List<object> fileTypeObjList = ListUtil.convertListToListOfObject<object>(input.ehrFileTypeList);
							sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(typeCol,fileTypeObjList),SqlQueryCondition.Operator.In));
						}
						// An inclusive datet start, added only when dataRetrieval_startDate is
						// set.
						if (input.dataRetrieval_startDate != null)
						{
							SqlColumn datetCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("datet"),File.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							datetCol.namespaceStr = getTableNs(i);
							sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(datetCol,input.dataRetrieval_startDate.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo));
						}
						// The datet end bound is added only when dataRetrieval_endDate is set and
						// is capped at tomorrow_startDate.
						if (input.dataRetrieval_endDate != null)
						{
							DateTime datet_dateForpat_time = (input.tomorrow_startDate);
							SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
							if (input.dataRetrieval_endDate != null && input.dataRetrieval_endDate.Value < input.tomorrow_startDate)
							{
								datet_dateForpat_time = (input.dataRetrieval_endDate.Value);
								sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
							}
							SqlColumn datetCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("datet"),File.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							datetCol.namespaceStr = getTableNs(i);
							sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(datetCol,datet_dateForpat_time),sqlOp));
						}
					}
					else if (retrievalTable.Equals(Input.RetrievalTable.Appts))
					{
						// Appts with no range list: the start on mdate comes from
						// appt_dataRetrieval_startDate, falling back to dataRetrieval_startDate,
						// and an end bound is always added.
						if (!ValneVo.NotNullOrEmpty(input.dataRetrieval_startEndDateTime_list))
						{
							DateTime? mdateCondDateTime = null;
							if (input.appt_dataRetrieval_startDate != null)
								mdateCondDateTime = input.appt_dataRetrieval_startDate;
							else if (input.dataRetrieval_startDate != null)
								mdateCondDateTime = input.dataRetrieval_startDate;
							// One mdate column serves both bounds. Its namespace is set again
							// before the end bound, so the end bound carries the alias even when
							// no start bound was added.
							SqlColumn mdateCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("mdate"),Schedule.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							if (mdateCondDateTime != null)
							{
								mdateCol.namespaceStr = getTableNs(i);
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(mdateCol,mdateCondDateTime.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo));
							}

							// A set dataRetrieval_endDate is used inclusively without the tomorrow
							// cap; with none, the bound is mdate < tomorrow_startDate. Example: an
							// end date a week after tomorrow_startDate stays as mdate <= that end
							// date.
							DateTime appt_dateForpat_time = (input.tomorrow_startDate);
							SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
							if (input.dataRetrieval_endDate != null)
							{
								appt_dateForpat_time = (input.dataRetrieval_endDate.Value);
								sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
							}
							mdateCol.namespaceStr = getTableNs(i);
							sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(mdateCol,appt_dateForpat_time),sqlOp));
						}
						else
						{
							// Multiple ranges for appointments: each range si gets mdate >=
							// startTime when a start is set, at {0, si, 0}.
							SqlColumn mdateCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("mdate"),Schedule.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							mdateCol.namespaceStr = getTableNs(i);
							for (int si = 0; si < input.dataRetrieval_startEndDateTime_list.Count; si++)
							{
								DateTimeStartEnd dsWorking = input.dataRetrieval_startEndDateTime_list[si];
								if (dsWorking.startTime != null)
								{
									sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(mdateCol,dsWorking.startTime.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,0}));
								}

								// endTime is used inclusively whenever it is set, with no tomorrow
								// cap; otherwise mdate < tomorrow_startDate. Ranges are combined
								// by the Or joiners.
								DateTime appt_dateForpat_time = (input.tomorrow_startDate);
								SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
								if (dsWorking.endTime != null)
								{
									appt_dateForpat_time = dsWorking.endTime.Value;
									sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
								}
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(mdateCol,appt_dateForpat_time),sqlOp,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,1}));
								if ((si + 1) < input.dataRetrieval_startEndDateTime_list.Count)
									sqlqCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ConjunctionOperator.Or,true,si),new List<int?>(new int?[]{0,si}));
							}
						}
						//empid
						if (!ValneVo.NotNullOrEmpty(input.retrieval_empLocCriteria_list))
						{
							// Employee and location limits for appointments follow the same rules
							// as for Mcs and Mcrx, with Schedule's column definitions.
							// Per-location groups start at {1, n} here because range groups only
							// use {0, ...}.
							if (ValneVo.NotNullOrEmpty(input.retrieval_empidList))
							{
								SqlColumn empidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"),Schedule.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								empidCol.namespaceStr = getTableNs(i);
								List<object> empidObjList = ListUtil.convertListToListOfObject<object>(input.retrieval_empidList);
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(empidCol,empidObjList),SqlQueryCondition.Operator.In));
							}
							if (ValneVo.NotNullOrEmpty(input.retrieval_locidList))
							{
								SqlColumn locidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("locid"),Schedule.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								locidCol.namespaceStr = getTableNs(i);
								List<object> locidObjList = ListUtil.convertListToListOfObject<object>(input.retrieval_locidList);
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(locidCol,locidObjList),SqlQueryCondition.Operator.In));
							}
						}
						else
						{
							// Entry n: locid = entry.locid at {1, n, 0} when locid is
							// non-negative, and empid IN entry.empidList at {1, n, 1} when that
							// list has items.
							for (int locid_ri = 0; locid_ri < input.retrieval_empLocCriteria_list.Count; locid_ri++)
							{
								MassPatientDataQuery_.LocationEmployeeCriteria locEmp = input.retrieval_empLocCriteria_list[locid_ri];
								//assuming not add those without locids
								if (locEmp.locid >= 0)
								{
									SqlColumn locidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("locid"),Schedule.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
									locidCol.namespaceStr = getTableNs(i);
									sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(locidCol,locEmp.locid),SqlQueryCondition.Operator.EqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.Or,new List<int?>(new int?[]{1,locid_ri,0}));
								}
								if (ValneVo.NotNullOrEmpty(locEmp.empidList))
								{
									SqlColumn empidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"),Schedule.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
									empidCol.namespaceStr = getTableNs(i);
									List<object> empidObjList = ListUtil.convertListToListOfObject<object>(locEmp.empidList);
									sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(empidCol,empidObjList),SqlQueryCondition.Operator.In),new List<int?>(new int?[]{1,locid_ri,1}));
								}
							}	
						}
					}
					else if (retrievalTable.Equals(Input.RetrievalTable.EmpSched))
					{
						// EmpSched with no range list: day >= appt_dataRetrieval_startDate, or
						// dataRetrieval_startDate when that is null.
						if (!ValneVo.NotNullOrEmpty(input.dataRetrieval_startEndDateTime_list))
						{
							DateTime? eschedDayCondDateTime = null;
							if (input.appt_dataRetrieval_startDate != null)
								eschedDayCondDateTime = input.appt_dataRetrieval_startDate;
							else if (input.dataRetrieval_startDate != null)
								eschedDayCondDateTime = input.dataRetrieval_startDate;
							if (eschedDayCondDateTime != null)
							{
								SqlColumn eschedDayCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("day"),EmpSched.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								eschedDayCol.namespaceStr = getTableNs(i);
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(eschedDayCol,eschedDayCondDateTime.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo));
							}
							// The end bound is added only when dataRetrieval_endDate is set.
							// Because the inner check repeats that test, the bound here is always
							// day <= dataRetrieval_endDate, and tomorrow_startDate never applies.
							if (input.dataRetrieval_endDate != null)
							{
								DateTime escheduled_dateForpat_time = (input.tomorrow_startDate);
								SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
								if (input.dataRetrieval_endDate != null)
								{
									escheduled_dateForpat_time = (input.dataRetrieval_endDate.Value);
									sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
								}
								SqlColumn eschedDayCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("day"),EmpSched.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								eschedDayCol.namespaceStr = getTableNs(i);
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(eschedDayCol,escheduled_dateForpat_time),sqlOp));
							}
						}
						else
						{
							// Ranges for EmpSched: an optional start per range, an end without
							// tomorrow cap as for Appts, and Or joiners between ranges.
							SqlColumn eschedDayCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("day"),EmpSched.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							eschedDayCol.namespaceStr = getTableNs(i);
							for (int si = 0; si < input.dataRetrieval_startEndDateTime_list.Count; si++)
							{
								DateTimeStartEnd dsWorking = input.dataRetrieval_startEndDateTime_list[si];
								if (dsWorking.startTime != null)
								{
									sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(eschedDayCol,dsWorking.startTime.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,0}));
								}

								// endTime inclusive when set, otherwise day < tomorrow_startDate.
								DateTime escheduled_dateForpat_time = (input.tomorrow_startDate);
								SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
								if (dsWorking.endTime != null)
								{
									escheduled_dateForpat_time = dsWorking.endTime.Value;
									sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
								}
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(eschedDayCol,escheduled_dateForpat_time),sqlOp,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,1}));
								if ((si + 1) < input.dataRetrieval_startEndDateTime_list.Count)
									sqlqCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ConjunctionOperator.Or,true,si),new List<int?>(new int?[]{0,si}));
							}
						}
						//empid
						if (!ValneVo.NotNullOrEmpty(input.retrieval_empLocCriteria_list))
						{
							// Plain employee and location limits against EmpSched's columns.
							if (ValneVo.NotNullOrEmpty(input.retrieval_empidList))
							{
								SqlColumn empidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"),EmpSched.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								empidCol.namespaceStr = getTableNs(i);
								List<object> empidObjList = ListUtil.convertListToListOfObject<object>(input.retrieval_empidList);
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(empidCol,empidObjList),SqlQueryCondition.Operator.In));
							}
							if (ValneVo.NotNullOrEmpty(input.retrieval_locidList))
							{
								SqlColumn locidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("locid"),EmpSched.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								locidCol.namespaceStr = getTableNs(i);
								List<object> locidObjList = ListUtil.convertListToListOfObject<object>(input.retrieval_locidList);
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(locidCol,locidObjList),SqlQueryCondition.Operator.In));
							}
						}
						else
						{
							// Per-location groups {1, n} against EmpSched's columns, with the same
							// rules as for the other tables.
							for (int locid_ri = 0; locid_ri < input.retrieval_empLocCriteria_list.Count; locid_ri++)
							{
								MassPatientDataQuery_.LocationEmployeeCriteria locEmp = input.retrieval_empLocCriteria_list[locid_ri];
								//assuming not add those without locids
								if (locEmp.locid >= 0)
								{
									SqlColumn locidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("locid"),EmpSched.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
									locidCol.namespaceStr = getTableNs(i);
									sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(locidCol,locEmp.locid),SqlQueryCondition.Operator.EqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.Or,new List<int?>(new int?[]{1,locid_ri,0}));
								}
								if (ValneVo.NotNullOrEmpty(locEmp.empidList))
								{
									SqlColumn empidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"),EmpSched.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
									empidCol.namespaceStr = getTableNs(i);
									List<object> empidObjList = ListUtil.convertListToListOfObject<object>(locEmp.empidList);
									sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(empidCol,empidObjList),SqlQueryCondition.Operator.In),new List<int?>(new int?[]{1,locid_ri,1}));
								}
							}
						}
					}
					else if (retrievalTable.Equals(Input.RetrievalTable.EmpSchedDay))
					{
						// EmpSchedDay follows the EmpSched rules on its own day column: an
						// optional start from the appt or data-retrieval start date, and day <=
						// dataRetrieval_endDate only when that date is set.
						if (!ValneVo.NotNullOrEmpty(input.dataRetrieval_startEndDateTime_list))
						{
							DateTime? escheduleddayCondDateTime = null;
							if (input.appt_dataRetrieval_startDate != null)
								escheduleddayCondDateTime = input.appt_dataRetrieval_startDate;
							else if (input.dataRetrieval_startDate != null)
								escheduleddayCondDateTime = input.dataRetrieval_startDate;
							if (escheduleddayCondDateTime != null)
							{
								SqlColumn escheduleddayCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("day"),EmpSchedDay.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								escheduleddayCol.namespaceStr = getTableNs(i);
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(escheduleddayCol,escheduleddayCondDateTime.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo));
							}
							if (input.dataRetrieval_endDate != null)
							{
								DateTime escheduled_dateForpat_time = (input.tomorrow_startDate);
								SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
								if (input.dataRetrieval_endDate != null)
								{
									escheduled_dateForpat_time = (input.dataRetrieval_endDate.Value);
									sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
								}
								SqlColumn escheduleddayCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("day"),EmpSchedDay.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								escheduleddayCol.namespaceStr = getTableNs(i);
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(escheduleddayCol,escheduled_dateForpat_time),sqlOp));
							}
						}
						else
						{
							// Multiple ranges on EmpSchedDay's day column: an inclusive endTime
							// when set, otherwise day < tomorrow_startDate, with Or joiners
							// between ranges.
							SqlColumn escheduleddayCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("day"),EmpSchedDay.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							escheduleddayCol.namespaceStr = getTableNs(i);
							for (int si = 0; si < input.dataRetrieval_startEndDateTime_list.Count; si++)
							{
								DateTimeStartEnd dsWorking = input.dataRetrieval_startEndDateTime_list[si];
								if (dsWorking.startTime != null)
								{
									sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(escheduleddayCol,dsWorking.startTime.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,0}));
								}

								DateTime escheduled_dateForpat_time = (input.tomorrow_startDate);
								SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
								if (dsWorking.endTime != null)
								{
									escheduled_dateForpat_time = dsWorking.endTime.Value;
									sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
								}
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(escheduleddayCol,escheduled_dateForpat_time),sqlOp,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,1}));
								if ((si + 1) < input.dataRetrieval_startEndDateTime_list.Count)
									sqlqCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ConjunctionOperator.Or,true,si),new List<int?>(new int?[]{0,si}));
							}
						}
						//empid
						if (!ValneVo.NotNullOrEmpty(input.retrieval_empLocCriteria_list))
						{
							// Employee and location limits using EmpSchedDay's column definitions.
							if (ValneVo.NotNullOrEmpty(input.retrieval_empidList))
							{
								SqlColumn empidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"),EmpSchedDay.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								empidCol.namespaceStr = getTableNs(i);
								List<object> empidObjList = ListUtil.convertListToListOfObject<object>(input.retrieval_empidList);
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(empidCol,empidObjList),SqlQueryCondition.Operator.In));
							}
							if (ValneVo.NotNullOrEmpty(input.retrieval_locidList))
							{
								SqlColumn locidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("locid"),EmpSchedDay.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								locidCol.namespaceStr = getTableNs(i);
								List<object> locidObjList = ListUtil.convertListToListOfObject<object>(input.retrieval_locidList);
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(locidCol,locidObjList),SqlQueryCondition.Operator.In));
							}
						}
						else
						{
							// Per-location groups {1, n} for EmpSchedDay, with the same locid and
							// empid rules.
							for (int locid_ri = 0; locid_ri < input.retrieval_empLocCriteria_list.Count; locid_ri++)
							{
								MassPatientDataQuery_.LocationEmployeeCriteria locEmp = input.retrieval_empLocCriteria_list[locid_ri];
								//assuming not add those without locids
								if (locEmp.locid >= 0)
								{
									SqlColumn locidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("locid"),EmpSchedDay.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
									locidCol.namespaceStr = getTableNs(i);
									sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(locidCol,locEmp.locid),SqlQueryCondition.Operator.EqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.Or,new List<int?>(new int?[]{1,locid_ri,0}));
								}
								if (ValneVo.NotNullOrEmpty(locEmp.empidList))
								{
									SqlColumn empidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"),EmpSchedDay.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
									empidCol.namespaceStr = getTableNs(i);
									List<object> empidObjList = ListUtil.convertListToListOfObject<object>(locEmp.empidList);
									sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(empidCol,empidObjList),SqlQueryCondition.Operator.In),new List<int?>(new int?[]{1,locid_ri,1}));
								}
							}
						}
					}
					else if (retrievalTable.Equals(Input.RetrievalTable.Invoice))
					{
						// Invoice with no range list of any kind: the start comes from
						// billing_dataRetrieval_startDate, or from dataRetrieval_startDate when
						// the billing start is null.
						if (!ValneVo.NotNullOrEmpty(input.where_startEndDateTime_list) && !ValneVo.NotNullOrEmpty(input.billing_dataRetrieval_startEndDateTime_list) && !ValneVo.NotNullOrEmpty(input.dataRetrieval_startEndDateTime_list))
						{
							DateTime? invoiceDayCondDateTime = null;
							if (input.billing_dataRetrieval_startDate != null)
								invoiceDayCondDateTime = input.billing_dataRetrieval_startDate;
							else if (input.dataRetrieval_startDate != null)
								invoiceDayCondDateTime = input.dataRetrieval_startDate;
							SqlColumn invoiceDayCol = null;
							if (invoiceDayCondDateTime != null)
							{
								invoiceDayCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("day"),Invoice.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								invoiceDayCol.namespaceStr = getTableNs(i);
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(invoiceDayCol,invoiceDayCondDateTime.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo));
							}

							// The end is always added. billing_dataRetrieval_endDate is used if it
							// is earlier than tomorrow_startDate, otherwise dataRetrieval_endDate
							// if that is earlier, both inclusively; failing both, day <
							// tomorrow_startDate. Example: a null billing end and a data end two
							// days before tomorrow_startDate give day <= the data end.
							DateTime invoice_dateForpat_time = (input.tomorrow_startDate);
							SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
							if (input.billing_dataRetrieval_endDate != null && input.billing_dataRetrieval_endDate.Value < input.tomorrow_startDate)
							{
								invoice_dateForpat_time = (input.billing_dataRetrieval_endDate.Value);
								sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
							}
							else if (input.dataRetrieval_endDate != null && input.dataRetrieval_endDate.Value < input.tomorrow_startDate)
							{
								invoice_dateForpat_time = (input.dataRetrieval_endDate.Value);
								sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
							}
							// A fresh clone is taken here so the end bound has its own column
							// object, bound to the retrieval alias.
							invoiceDayCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("day"),Invoice.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							invoiceDayCol.namespaceStr = getTableNs(i);
							sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(invoiceDayCol,invoice_dateForpat_time),sqlOp));
						}
						else if (ValneVo.NotNullOrEmpty(input.where_startEndDateTime_list))
						{
							// Range lists for Invoice are checked in order:
							// where_startEndDateTime_list, then billing ranges, then
							// data-retrieval ranges. Only the first non-empty list is used, each
							// range is capped at tomorrow_startDate, and each is joined to the
							// next by Or.
							SqlColumn dayCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("day"),Invoice.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							dayCol.namespaceStr = getTableNs(i);
							//multiple start and end times.
							for (int si = 0; si < input.where_startEndDateTime_list.Count; si++)
							{
								DateTimeStartEnd dsWorking = input.where_startEndDateTime_list[si];
								if (dsWorking.startTime != null)
								{
									sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dayCol,dsWorking.startTime.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,0}));
								}

								DateTime medical_record_dateForEncounterTime = (input.tomorrow_startDate);
								SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
								if (dsWorking.endTime != null && dsWorking.endTime.Value < input.tomorrow_startDate)
								{
									medical_record_dateForEncounterTime = dsWorking.endTime.Value;
									sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
								}
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dayCol,medical_record_dateForEncounterTime),sqlOp,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,1}));
								// Or joiner after every range but the last.
								if ((si + 1) < input.where_startEndDateTime_list.Count)
									sqlqCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ConjunctionOperator.Or,true,si),new List<int?>(new int?[]{0,si}));
							}
						}
						else if (ValneVo.NotNullOrEmpty(input.billing_dataRetrieval_startEndDateTime_list))
						{
							// Used only when the where range list is empty and billing ranges
							// exist.
							SqlColumn dayCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("day"),Invoice.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							dayCol.namespaceStr = getTableNs(i);
							//multiple start and end times.
							for (int si = 0; si < input.billing_dataRetrieval_startEndDateTime_list.Count; si++)
							{
								DateTimeStartEnd dsWorking = input.billing_dataRetrieval_startEndDateTime_list[si];
								if (dsWorking.startTime != null)
								{
									sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dayCol,dsWorking.startTime.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,0}));
								}

								DateTime medical_record_dateForEncounterTime = (input.tomorrow_startDate);
								SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
								if (dsWorking.endTime != null && dsWorking.endTime.Value < input.tomorrow_startDate)
								{
									medical_record_dateForEncounterTime = dsWorking.endTime.Value;
									sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
								}
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dayCol,medical_record_dateForEncounterTime),sqlOp,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,1}));
								if ((si + 1) < input.billing_dataRetrieval_startEndDateTime_list.Count)
									sqlqCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ConjunctionOperator.Or,true,si),new List<int?>(new int?[]{0,si}));
							}
						}
						else if (ValneVo.NotNullOrEmpty(input.dataRetrieval_startEndDateTime_list))
						{
							// Used only when neither where nor billing ranges exist.
							SqlColumn dayCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("day"),Invoice.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							dayCol.namespaceStr = getTableNs(i);
							//multiple start and end times.
							for (int si = 0; si < input.dataRetrieval_startEndDateTime_list.Count; si++)
							{
								DateTimeStartEnd dsWorking = input.dataRetrieval_startEndDateTime_list[si];
								if (dsWorking.startTime != null)
								{
									sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dayCol,dsWorking.startTime.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,0}));
								}

								DateTime medical_record_dateForEncounterTime = (input.tomorrow_startDate);
								SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
								if (dsWorking.endTime != null && dsWorking.endTime.Value < input.tomorrow_startDate)
								{
									medical_record_dateForEncounterTime = dsWorking.endTime.Value;
									sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
								}
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dayCol,medical_record_dateForEncounterTime),sqlOp,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,1}));
								if ((si + 1) < input.dataRetrieval_startEndDateTime_list.Count)
									sqlqCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ConjunctionOperator.Or,true,si),new List<int?>(new int?[]{0,si}));
							}
						}
						// Invoice employee and location limits use Invoice's column definitions,
						// with per-location groups at {1, n}.
						if (!ValneVo.NotNullOrEmpty(input.retrieval_empLocCriteria_list))
						{
							if (ValneVo.NotNullOrEmpty(input.retrieval_empidList))
							{
								SqlColumn empidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"),Invoice.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								empidCol.namespaceStr = getTableNs(i);
								List<object> empidObjList = ListUtil.convertListToListOfObject<object>(input.retrieval_empidList);
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(empidCol,empidObjList),SqlQueryCondition.Operator.In));
							}
							if (ValneVo.NotNullOrEmpty(input.retrieval_locidList))
							{
								SqlColumn locidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("locid"),Invoice.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								locidCol.namespaceStr = getTableNs(i);
								List<object> locidObjList = ListUtil.convertListToListOfObject<object>(input.retrieval_locidList);
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(locidCol,locidObjList),SqlQueryCondition.Operator.In));
							}
						}
						else
						{
							for (int locid_ri = 0; locid_ri < input.retrieval_empLocCriteria_list.Count; locid_ri++)
							{
								MassPatientDataQuery_.LocationEmployeeCriteria locEmp = input.retrieval_empLocCriteria_list[locid_ri];
								//assuming not add those without locids
								if (locEmp.locid >= 0)
								{
									SqlColumn locidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("locid"),Invoice.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
									locidCol.namespaceStr = getTableNs(i);
									sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(locidCol,locEmp.locid),SqlQueryCondition.Operator.EqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.Or,new List<int?>(new int?[]{1,locid_ri,0}));
								}
								if (ValneVo.NotNullOrEmpty(locEmp.empidList))
								{
									SqlColumn empidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"),Invoice.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
									empidCol.namespaceStr = getTableNs(i);
									List<object> empidObjList = ListUtil.convertListToListOfObject<object>(locEmp.empidList);
									sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(empidCol,empidObjList),SqlQueryCondition.Operator.In),new List<int?>(new int?[]{1,locid_ri,1}));
								}
							}
						}
					}
					else if (retrievalTable.Equals(Input.RetrievalTable.TransPay))
					{
						// TransPay is filtered only when where_startEndDateTime_list has items.
						// Otherwise no date bound is added on the retrieval side, and its acctid
						// filter is skipped as well, so any limit comes from the join.
						if (ValneVo.NotNullOrEmpty(input.where_startEndDateTime_list))
						{
							SqlColumn dayCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("day"),TransP.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							dayCol.namespaceStr = getTableNs(i);
							//multiple start and end times.
							for (int si = 0; si < input.where_startEndDateTime_list.Count; si++)
							{
								// Each where range si becomes group {0, si}: day >= startTime when
								// set, and the capped end.
								DateTimeStartEnd dsWorking = input.where_startEndDateTime_list[si];
								if (dsWorking.startTime != null)
								{
									sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dayCol,dsWorking.startTime.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,0}));
								}

								DateTime medical_record_dateForEncounterTime = (input.tomorrow_startDate);
								SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
								// endTime inclusive when earlier than tomorrow_startDate,
								// otherwise tomorrow_startDate exclusive.
								if (dsWorking.endTime != null && dsWorking.endTime.Value < input.tomorrow_startDate)
								{
									medical_record_dateForEncounterTime = dsWorking.endTime.Value;
									sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
								}
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dayCol,medical_record_dateForEncounterTime),sqlOp,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,1}));
								if ((si + 1) < input.where_startEndDateTime_list.Count)
									sqlqCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ConjunctionOperator.Or,true,si),new List<int?>(new int?[]{0,si}));
							}
						}
					}
					else if (retrievalTable.Equals(Input.RetrievalTable.FramePageData))
					{
						// FramePageData: the start comes from the appt start date, else the
						// data-retrieval start date. The end is added only when
						// dataRetrieval_endDate is set and is capped at tomorrow_startDate.
						if (!ValneVo.NotNullOrEmpty(input.dataRetrieval_startEndDateTime_list))
						{
							DateTime? datameasured_dayCondDateTime = null;
							if (input.appt_dataRetrieval_startDate != null)
								datameasured_dayCondDateTime = input.appt_dataRetrieval_startDate;
							else if (input.dataRetrieval_startDate != null)
								datameasured_dayCondDateTime = input.dataRetrieval_startDate;
							if (datameasured_dayCondDateTime != null)
							{
								SqlColumn datameasured_dayCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("day"),FramePageData.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								datameasured_dayCol.namespaceStr = getTableNs(i);
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(datameasured_dayCol,datameasured_dayCondDateTime.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo));
							}

							if (input.dataRetrieval_endDate != null)
							{
								// A data-retrieval end date on or after tomorrow_startDate becomes
								// day < tomorrow_startDate.
								DateTime datameasured_datedatameasurepage_time = (input.tomorrow_startDate);
								SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
								if (input.dataRetrieval_endDate != null && input.dataRetrieval_endDate.Value < input.tomorrow_startDate)
								{
									datameasured_datedatameasurepage_time = (input.dataRetrieval_endDate.Value);
									sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
								}
								SqlColumn datameasured_dayCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("day"),FramePageData.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								datameasured_dayCol.namespaceStr = getTableNs(i);
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(datameasured_dayCol,datameasured_datedatameasurepage_time),sqlOp));
							}
						}
						else
						{
							SqlColumn datameasured_dayCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("day"),FramePageData.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							datameasured_dayCol.namespaceStr = getTableNs(i);
							// Multiple ranges on FramePageData's day column, capped at
							// tomorrow_startDate, with Or joiners.
							for (int si = 0; si < input.dataRetrieval_startEndDateTime_list.Count; si++)
							{
								DateTimeStartEnd dsWorking = input.dataRetrieval_startEndDateTime_list[si];
								if (dsWorking.startTime != null)
								{
									sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(datameasured_dayCol,dsWorking.startTime.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,0}));
								}

								DateTime datameasured_datedatameasurepage_time = (input.tomorrow_startDate);
								SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
								if (dsWorking.endTime != null && dsWorking.endTime.Value < input.tomorrow_startDate)
								{
									datameasured_datedatameasurepage_time = dsWorking.endTime.Value;
									sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
								}
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(datameasured_dayCol,datameasured_datedatameasurepage_time),sqlOp,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,1}));
								if ((si + 1) < input.dataRetrieval_startEndDateTime_list.Count)
									sqlqCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ConjunctionOperator.Or,true,si),new List<int?>(new int?[]{0,si}));
							}
						}
						//following only getting location right now
						if (ValneVo.NotNullOrEmpty(input.retrieval_locidList))
						{
							// Only the plain retrieval_locidList is applied. Employee lists and
							// per-location criteria are not used for this table.
							SqlColumn locidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("locid"),FramePageData.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							locidCol.namespaceStr = getTableNs(i);
							List<object> locidObjList = ListUtil.convertListToListOfObject<object>(input.retrieval_locidList);
							sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(locidCol,locidObjList),SqlQueryCondition.Operator.In));
						}
					}
					else if (retrievalTable.Equals(Input.RetrievalTable.ContactOrder))
					{
						// ContactOrder uses the same date rules as FramePageData, but on its
						// orderdt column.
						if (!ValneVo.NotNullOrEmpty(input.dataRetrieval_startEndDateTime_list))
						{
							DateTime? datameasured_dayCondDateTime = null;
							if (input.appt_dataRetrieval_startDate != null)
								datameasured_dayCondDateTime = input.appt_dataRetrieval_startDate;
							else if (input.dataRetrieval_startDate != null)
								datameasured_dayCondDateTime = input.dataRetrieval_startDate;
							if (datameasured_dayCondDateTime != null)
							{
								// orderdt >= the appt start date or, when that is null, the
								// data-retrieval start date.
								SqlColumn datameasured_dayCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("orderdt"),ContactOrder.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								datameasured_dayCol.namespaceStr = getTableNs(i);
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(datameasured_dayCol,datameasured_dayCondDateTime.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo));
							}

							if (input.dataRetrieval_endDate != null)
							{
								DateTime datameasured_datedatameasurepage_time = (input.tomorrow_startDate);
								SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
								if (input.dataRetrieval_endDate != null && input.dataRetrieval_endDate.Value < input.tomorrow_startDate)
								{
									datameasured_datedatameasurepage_time = (input.dataRetrieval_endDate.Value);
									sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
								}
								SqlColumn datameasured_dayCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("orderdt"),ContactOrder.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								datameasured_dayCol.namespaceStr = getTableNs(i);
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(datameasured_dayCol,datameasured_datedatameasurepage_time),sqlOp));
							}
						}
						else
						{
							// Multiple ranges on orderdt, capped at tomorrow_startDate, with Or
							// joiners between ranges.
							SqlColumn datameasured_dayCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("orderdt"),ContactOrder.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							datameasured_dayCol.namespaceStr = getTableNs(i);
							for (int si = 0; si < input.dataRetrieval_startEndDateTime_list.Count; si++)
							{
								DateTimeStartEnd dsWorking = input.dataRetrieval_startEndDateTime_list[si];
								if (dsWorking.startTime != null)
								{
									sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(datameasured_dayCol,dsWorking.startTime.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,0}));
								}

								DateTime datameasured_datedatameasurepage_time = (input.tomorrow_startDate);
								SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
								if (dsWorking.endTime != null && dsWorking.endTime.Value < input.tomorrow_startDate)
								{
									datameasured_datedatameasurepage_time = dsWorking.endTime.Value;
									sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
								}
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(datameasured_dayCol,datameasured_datedatameasurepage_time),sqlOp,SqlQueryCondition.ConjunctionOperator.And),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,si,1}));
								if ((si + 1) < input.dataRetrieval_startEndDateTime_list.Count)
									sqlqCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ConjunctionOperator.Or,true,si),new List<int?>(new int?[]{0,si}));
							}
						}
						//following only getting location right now
						if (ValneVo.NotNullOrEmpty(input.retrieval_locidList))
						{
							// Only locid is limited here, through retrieval_locidList.
							SqlColumn locidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("locid"),ContactOrder.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							locidCol.namespaceStr = getTableNs(i);
							List<object> locidObjList = ListUtil.convertListToListOfObject<object>(input.retrieval_locidList);
							sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(locidCol,locidObjList),SqlQueryCondition.Operator.In));
						}
					}
					else if (retrievalTable.Equals(Input.RetrievalTable.PatFile))
					{
						// PatFile rows must have ident_pat_edu_rsrc = true whatever the dates. The
						// same variable is then reused for the ident_pat_edu_rsrc_datetime column
						// of the date bounds.
						SqlColumn ident_pat_edu_rsrcCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("ident_pat_edu_rsrc"),PatFile.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
						ident_pat_edu_rsrcCol.namespaceStr = getTableNs(i);
						sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(ident_pat_edu_rsrcCol,true),SqlQueryCondition.Operator.EqualTo));

						if (input.dataRetrieval_startDate != null)
						{
							ident_pat_edu_rsrcCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("ident_pat_edu_rsrc_datetime"),PatFile.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							ident_pat_edu_rsrcCol.namespaceStr = getTableNs(i);
							// The inclusive start is applied to the date-time column, not to the
							// flag.
							sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(ident_pat_edu_rsrcCol,input.dataRetrieval_startDate.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo));
						}

						if (input.dataRetrieval_endDate != null)
						{
							// The end is inclusive when earlier than tomorrow_startDate and
							// exclusive at tomorrow_startDate otherwise, and it is added only when
							// an end date is set.
							DateTime pat_file_date_time = (input.tomorrow_startDate);
							SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
							if (input.dataRetrieval_endDate != null && input.dataRetrieval_endDate.Value < input.tomorrow_startDate)
							{
								pat_file_date_time = (input.dataRetrieval_endDate.Value);
								sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
							}
							ident_pat_edu_rsrcCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("ident_pat_edu_rsrc_datetime"),PatFile.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							ident_pat_edu_rsrcCol.namespaceStr = getTableNs(i);
							sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(ident_pat_edu_rsrcCol,pat_file_date_time),sqlOp));
						}
					}
					else if (retrievalTable.Equals(Input.RetrievalTable.PatientPortalCredentialLog))
					{
						// Credential log rows are bounded on datet by the data-retrieval dates: an
						// inclusive start and an end capped at tomorrow_startDate, each only when
						// set.
						if (input.dataRetrieval_startDate != null)
						{
							SqlColumn returningCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("datet"),PatientPortal_CredentialHistory_Log.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							returningCol.namespaceStr = getTableNs(i);
							sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(returningCol,input.dataRetrieval_startDate.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo));
						}

						if (input.dataRetrieval_endDate != null)
						{
							DateTime returing_date_time = (input.tomorrow_startDate);
							SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
							if (input.dataRetrieval_endDate != null && input.dataRetrieval_endDate.Value < input.tomorrow_startDate)
							{
								returing_date_time = (input.dataRetrieval_endDate.Value);
								sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
							}
							SqlColumn returningCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("datet"),PatientPortal_CredentialHistory_Log.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							returningCol.namespaceStr = getTableNs(i);
							sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(returningCol,returing_date_time),sqlOp));
						}
					}
					else if (retrievalTable.Equals(Input.RetrievalTable.MuRecord))
					{
						// MuRecord: an optional data_type IN MuRecDataTypeIntList, then
						// event_datetime bounds from the data-retrieval dates.
						if (ValneVo.NotNullOrEmpty(input.MuRecDataTypeIntList))
						{
							SqlColumn dataTypeCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("data_type"),MU.MeaningfulUse_Record.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							dataTypeCol.namespaceStr = getTableNs(i);
							List<object> MuRecDataTypeIntObjList = ListUtil.convertListToListOfObject<object>(input.MuRecDataTypeIntList);
							sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dataTypeCol,MuRecDataTypeIntObjList),SqlQueryCondition.Operator.In));
						}

						if (input.dataRetrieval_startDate != null)
						{
							SqlColumn event_datetimeCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("event_datetime"),MU.MeaningfulUse_Record.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							event_datetimeCol.namespaceStr = getTableNs(i);
							sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(event_datetimeCol,input.dataRetrieval_startDate.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo));
						}

						if (input.dataRetrieval_endDate != null)
						{
							// The end bound uses the usual tomorrow cap.
							DateTime returing_date_time = (input.tomorrow_startDate);
							SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
							if (input.dataRetrieval_endDate != null && input.dataRetrieval_endDate.Value < input.tomorrow_startDate)
							{
								returing_date_time = (input.dataRetrieval_endDate.Value);
								sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
							}

							SqlColumn event_datetimeCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("event_datetime"),MU.MeaningfulUse_Record.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							event_datetimeCol.namespaceStr = getTableNs(i);
							sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(event_datetimeCol,returing_date_time),sqlOp));
						}
					}
					else if (retrievalTable.Equals(Input.RetrievalTable.MuRecord_File))
					{
						// MuRecord_File: an optional data_type IN list, taken from
						// MU.MeaningfulUse_Record_File's columns.
						if (ValneVo.NotNullOrEmpty(input.MuRecFileDataTypeIntList))
						{
							SqlColumn dataTypeCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("data_type"),MU.MeaningfulUse_Record_File.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							dataTypeCol.namespaceStr = getTableNs(i);
							List<object> MuRecFileDataTypeIntObjList = ListUtil.convertListToListOfObject<object>(input.MuRecFileDataTypeIntList);
							sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dataTypeCol,MuRecFileDataTypeIntObjList),SqlQueryCondition.Operator.In));
						}

						// Builds (is_health_info = x OR is_edu_rsrc = y) in group {0} from the two
						// nullable flags. numCounts starts at -1 and is raised before each use, so
						// the first flag present gets index 0. With both flags set the paths are
						// {0,0} and {0,1}; with only the education flag set it is {0,0}.
						if (input.muRecFile_isHealthInformation != null || input.muRecFile_isEducationResource != null)
						{
							int numCounts = -1;
							if (input.muRecFile_isHealthInformation != null)
							{
								numCounts++;
								SqlColumn dataTypeCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("is_health_info"),MU.MeaningfulUse_Record_File.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								dataTypeCol.namespaceStr = getTableNs(i);
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dataTypeCol,input.muRecFile_isHealthInformation.Value),SqlQueryCondition.Operator.EqualTo,SqlQueryCondition.ConjunctionOperator.Or),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,numCounts}));
							}
							if (input.muRecFile_isEducationResource != null)
							{
								numCounts++;
								SqlColumn dataTypeCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("is_edu_rsrc"),MU.MeaningfulUse_Record_File.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
								dataTypeCol.namespaceStr = getTableNs(i);
								sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dataTypeCol,input.muRecFile_isEducationResource.Value),SqlQueryCondition.Operator.EqualTo,SqlQueryCondition.ConjunctionOperator.Or),SqlQueryCondition.ConjunctionOperator.And,new List<int?>(new int?[]{0,numCounts}));
							}
						}

						// event_datetime bounds follow the flag group, with an inclusive start and
						// a capped end.
						if (input.dataRetrieval_startDate != null)
						{
							SqlColumn event_datetimeCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("event_datetime"),MU.MeaningfulUse_Record_File.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							event_datetimeCol.namespaceStr = getTableNs(i);
							sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(event_datetimeCol,input.dataRetrieval_startDate.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo));
						}

						if (input.dataRetrieval_endDate != null)
						{
							DateTime returing_date_time = (input.tomorrow_startDate);
							SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
							if (input.dataRetrieval_endDate != null && input.dataRetrieval_endDate.Value < input.tomorrow_startDate)
							{
								returing_date_time = (input.dataRetrieval_endDate.Value);
								sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
							}

							SqlColumn event_datetimeCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("event_datetime"),MU.MeaningfulUse_Record_File.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							event_datetimeCol.namespaceStr = getTableNs(i);
							sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(event_datetimeCol,returing_date_time),sqlOp));
						}
					}
					else if (retrievalTable.Equals(Input.RetrievalTable.MuRecord_SecureEmail))
					{
						//Secure Email
						if (ValneVo.NotNullOrEmpty(input.MuRecSecureEmailDataTypeIntList))
						{
							// Secure email records: an optional data_type IN list, then
							// event_datetime bounds from the data-retrieval dates.
							SqlColumn dataTypeCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("data_type"),MU.MeaningfulUse_Record_SecureEmail.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							dataTypeCol.namespaceStr = getTableNs(i);
							List<object> MuRecSecureEmailDataTypeIntObjList = ListUtil.convertListToListOfObject<object>(input.MuRecSecureEmailDataTypeIntList);
							sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dataTypeCol,MuRecSecureEmailDataTypeIntObjList),SqlQueryCondition.Operator.In));
						}

						if (input.dataRetrieval_startDate != null)
						{
							SqlColumn event_datetimeCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("event_datetime"),MU.MeaningfulUse_Record_SecureEmail.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							event_datetimeCol.namespaceStr = getTableNs(i);
							sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(event_datetimeCol,input.dataRetrieval_startDate.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo));
						}

						if (input.dataRetrieval_endDate != null)
						{
							// The end is inclusive when earlier than tomorrow_startDate, otherwise
							// < tomorrow_startDate.
							DateTime returing_date_time = (input.tomorrow_startDate);
							SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
							if (input.dataRetrieval_endDate != null && input.dataRetrieval_endDate.Value < input.tomorrow_startDate)
							{
								returing_date_time = (input.dataRetrieval_endDate.Value);
								sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
							}

							SqlColumn event_datetimeCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("event_datetime"),MU.MeaningfulUse_Record_SecureEmail.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							event_datetimeCol.namespaceStr = getTableNs(i);
							sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(event_datetimeCol,returing_date_time),sqlOp));
						}
					}	
					else if (retrievalTable.Equals(Input.RetrievalTable.MuRecord_ePrescribe_Prescription))
					{
						// ePrescribe records on the retrieval side: rx_datetime bounded by the
						// data-retrieval dates, with no employee or location limits.
						if (input.dataRetrieval_startDate != null)
						{
							SqlColumn rx_datetimeCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("rx_datetime"),MU.MeaningfulUse_Record_EprescribePrescription.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							rx_datetimeCol.namespaceStr = getTableNs(i);
							sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(rx_datetimeCol,input.dataRetrieval_startDate.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo));
						}

						if (input.dataRetrieval_endDate != null)
						{
							DateTime returing_date_time = (input.tomorrow_startDate);
							SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
							if (input.dataRetrieval_endDate != null && input.dataRetrieval_endDate.Value < input.tomorrow_startDate)
							{
								returing_date_time = (input.dataRetrieval_endDate.Value);
								sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
							}

							SqlColumn rx_datetimeCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("rx_datetime"),MU.MeaningfulUse_Record_EprescribePrescription.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							rx_datetimeCol.namespaceStr = getTableNs(i);
							sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(rx_datetimeCol,returing_date_time),sqlOp));
						}
					}
					else if (retrievalTable.Equals(Input.RetrievalTable.Reminder))
					{
						//reminder.soempid in (-4,-5)		
						SqlColumn soempidCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("soempid"),Reminder.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
						// Reminders are limited to the two fixed soempid values in the list, then
						// bounded on msg_datetime by the data-retrieval dates.
						soempidCol.namespaceStr = getTableNs(i);
						List<object> soempidObjList = ListUtil.convertListToListOfObject<object>(new List<int>(new int[] { -4,-5 }));
						sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(soempidCol,soempidObjList),SqlQueryCondition.Operator.In));

						// An inclusive msg_datetime start, added only when set.
						if (input.dataRetrieval_startDate != null)
						{
							SqlColumn msg_datetimeCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("msg_datetime"),Reminder.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							msg_datetimeCol.namespaceStr = getTableNs(i);
							sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(msg_datetimeCol,input.dataRetrieval_startDate.Value),SqlQueryCondition.Operator.GreaterThanOrEqualTo));
						}

						if (input.dataRetrieval_endDate != null)
						{
							// The end is capped at tomorrow_startDate like the other single-range
							// bounds.
							DateTime returing_date_time = (input.tomorrow_startDate);
							SqlQueryCondition.Operator sqlOp = SqlQueryCondition.Operator.LessThan;
							if (input.dataRetrieval_endDate != null && input.dataRetrieval_endDate.Value < input.tomorrow_startDate)
							{
								returing_date_time = (input.dataRetrieval_endDate.Value);
								sqlOp = SqlQueryCondition.Operator.LessThanOrEqualTo;
							}

							SqlColumn msg_datetimeCol = (SqlColumn)VelteRix.BasicUtilities.clone(ValneVo.SearchList_GetFirstMatching(new SqlColumn("msg_datetime"),Reminder.SqlColumnListStatic,SqlColumn.CompareName()),true,true,null);
							msg_datetimeCol.namespaceStr = getTableNs(i);
							sqlqCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(msg_datetimeCol,returing_date_time),sqlOp));
						}
					}

					// Writes the retrieval-table filters into the same select. If no branch above
					// matched and no acctid filter applied, sqlqCondColl stays empty.
					sqlqCondColl.printConditions(ref sbMainQueryForTable,SqlHandler.SqlActionType.On,SqlHandler.SqlActionType.Select,null,true,false);
					// Closes the parenthesis opened before select, so the next " union " joins
					// complete selects.
					sbMainQueryForTable.Append(")");
					// Moves the alias counter past the two aliases this select used: a retrieval
					// alias at i and a join alias at i + 1.
					i += 2;
					// After the first select this count is non-zero, which puts " union " before
					// each later select.
					retrievalTableSqlColCollCount++;
				}

				// The semicolon ends this retrieval table's union, so each retrieval table becomes
				// its own statement in the command. Example: two retrieval tables and three join
				// tables give two statements of three selects each.
				sbCmd.Append(sbMainQueryForTable.ToString()).Append(";");
			}

			// SQL_BIG_SELECTS=1 is the MySQL session setting that lets the server run selects it
			// would otherwise refuse because too many rows would be examined. It is inserted at
			// the front after the loop, so it runs before all the generated statements.
			sbCmd.Insert(0,"SET SQL_BIG_SELECTS=1;");

			// The built command is handed over through input.command. It is stored before runQuery
			// is called with input and output.
			input.command = sbCmd.ToString();
			// A last cancellation check keeps a cancelled run from executing the fully built
			// command.
			if (ThreadWrapper.cancelled(input.bwWrap)) { return; }
			// Runs the command and fills output. Every early return above skips this call.
			runQuery(input, ref output);
		}
	}
}
