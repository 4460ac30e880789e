/*
 * Runs SELECT queries against local SQLite files that sit in the application's base directory, and
 * returns the rows as DataTables. Each public Select method passes either ready SQL text or field
 * and condition lists to Run. Run packs them into a Task.TaskData and hands it to the lazily
 * created Proc runner. That TaskData carries Task.query as its action: it builds the SQL from the
 * lists when no text was given, opens the file through getConnectionString and fills ResultDT.
 * Task.taskCompleted, its completion step, then raises the caller's codesUpdated handler with the
 * same TaskData. The enums map file and table members to the names used on disk and in SQL.
 */
using System;
using normeto.opti.utilities;
using System.ComponentModel;
using System.IO;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.Data;
using System.Text;
using System.Reflection;
using System.Collections.Generic;

namespace normeto.libs
{
    /// <summary>
    /// Every instance owns its own Proc, so isBusy and cancelProcess only see queries started
    /// through that instance; the static members (connection strings, GetValues, the field lists,
    /// the CQM file list) are shared by all instances.
    /// </summary>
    public class LocalSQLCommander
    {
		/// <summary>
        /// Lazy instantiation of the proc
        /// </summary>
        private Task Proc
        {
            // Built on first read with double-checked locking: the unlocked test skips the lock
            // once the task exists, and the second test inside the lock stops two threads that
            // both saw false from each creating a Task.
            get
            {
                if (!proc_isInit)
                {
                    lock (proc_lockObj)
                    {
                        if (!proc_isInit)
                        {
							proc = new Task();
                            // proc is stored before the flag turns true, so a reader that sees
                            // true always finds the task already assigned.
                            proc_isInit = true;
                        }
                    }
                }
                return proc;
            }
        }
        /// <summary>
        /// Set to true once by Proc and never reset; proc_lockObj guards only that first creation.
        /// </summary>
        private bool proc_isInit = false;
        private readonly object proc_lockObj = new object();
        private Task proc = null;

		public LocalSQLCommander()
		{
		}

		/// <summary>
		/// Reads Proc, so the first call to isBusy or cancelProcess also creates the task.
		/// </summary>
		public bool isBusy()
		{
			return Proc.isBusy();
		}

		public void cancelProcess()
		{
			// Stops Proc as a whole rather than one TaskData; Task.query and Task.taskCompleted
			// each check ThreadWrapper.cancelled before doing their work.
			Proc.stop(null);
		}

		/// <summary>
		/// Unlike the other Select methods this one returns the TaskData itself, so the caller
		/// keeps the same object that later arrives as SQLiteEventArgs.wrap in codesUpdated and can
		/// read ResultDT from it.
		/// </summary>
		public Task.TaskData SelectSystemCodes(
			bool async,
			EventHandler<Task.SQLiteEventArgs> codesUpdated,
			string commandText,
			TableName? tableName = TableName.SystemCodes)
		{
			// A caller can pass null explicitly even though the default is SystemCodes; it is
			// reset here so the cast below never sees null.
			if (tableName == null)
				tableName = TableName.SystemCodes;

			return Run(
				async: async,
				codesUpdated: codesUpdated,
				action: Actions.Select,
				file: FileName.GarteLix,
				table: (TableName)tableName,
				commandText: commandText,
				fieldNames: null,
				queryFieldNames: null,
				queryFieldValues: null,
				queryFieldTypes: null,
				queryFieldOperators: null,
				queryOperators: null,
				endLine: null);
		}

		/// <summary>
		/// Sends commandText null, so Run(wrap) builds the SQL through BuildCommand;
		/// queryFieldNames must be given and the count rules there must hold, otherwise no query
		/// runs and ResultDT stays null.
		/// </summary>
		public Task.TaskData SelectSystemCodes(
			bool async,
			EventHandler<Task.SQLiteEventArgs> codesUpdated,
			List<string> fieldNames = null,
			List<string> queryFieldNames = null,
			List<string> queryFieldValues = null,
			List<string> queryFieldTypes = null,
			List<string> queryFieldOperators = null,
			List<string> queryOperators = null,
			string endLine = null)
		{
			return Run(
				async: async,
				codesUpdated: codesUpdated,
				action: Actions.Select,
				file: FileName.GarteLix,
				table: TableName.SystemCodes,
				commandText: null,
				fieldNames: fieldNames,
				queryFieldNames: queryFieldNames,
				queryFieldValues: queryFieldValues,
				queryFieldTypes: queryFieldTypes,
				queryFieldOperators: queryFieldOperators,
				queryOperators: queryOperators,
				endLine: endLine);
		}

		/// <summary>
		/// Returns ResultDT from the TaskData as soon as Run has handed it to Proc; a failed
		/// connection or query leaves it null because Task.query drops the exception.
		/// </summary>
		public DataTable SelectProblemCodes(
			bool async,
			EventHandler<Task.SQLiteEventArgs> codesUpdated,
			string commandText)
		{
			Task.TaskData data = Run(
				async: async,
				codesUpdated: codesUpdated,
				action: Actions.Select,
				file: FileName.GarteLix,
				table: TableName.ProblemCodes,
				commandText: commandText,
				fieldNames: null,
				queryFieldNames: null,
				queryFieldValues: null,
				queryFieldTypes: null,
				queryFieldOperators: null,
				queryOperators: null,
				endLine: null);

			return data.ResultDT;
		}

		/// <summary>
		/// Same as the text overload, but the SQL is built from the lists; see BuildCommand for the
		/// required counts and the table name it writes.
		/// </summary>
		public DataTable SelectProblemCodes(
			bool async,
			EventHandler<Task.SQLiteEventArgs> codesUpdated,
			List<string> fieldNames = null,
			List<string> queryFieldNames = null,
			List<string> queryFieldValues = null,
			List<string> queryFieldTypes = null,
			List<string> queryFieldOperators = null,
			List<string> queryOperators = null,
			string endLine = null)
		{
			Task.TaskData data = Run(
				async: async,
				codesUpdated: codesUpdated,
				action: Actions.Select,
				file: FileName.GarteLix,
				table: TableName.ProblemCodes,
				commandText: null,
				fieldNames: fieldNames,
				queryFieldNames: queryFieldNames,
				queryFieldValues: queryFieldValues,
				queryFieldTypes: queryFieldTypes,
				queryFieldOperators: queryFieldOperators,
				queryOperators: queryOperators,
				endLine: endLine);

			return data.ResultDT;
		}

		/// <summary>
		/// Same pattern as SelectProblemCodes, aimed at the DiagnosisCodes table of the GarteLix
		/// file.
		/// </summary>
		public DataTable SelectDiagnosisCodes(
			bool async,
			EventHandler<Task.SQLiteEventArgs> codesUpdated,
			string commandText)
		{
			Task.TaskData data = Run(
				async: async,
				codesUpdated: codesUpdated,
				action: Actions.Select,
				file: FileName.GarteLix,
				table: TableName.DiagnosisCodes,
				commandText: commandText,
				fieldNames: null,
				queryFieldNames: null,
				queryFieldValues: null,
				queryFieldTypes: null,
				queryFieldOperators: null,
				queryOperators: null,
				endLine: null);

			return data.ResultDT;
		}

		public DataTable SelectDiagnosisCodes(
			bool async,
			EventHandler<Task.SQLiteEventArgs> codesUpdated,
			List<string> fieldNames = null,
			List<string> queryFieldNames = null,
			List<string> queryFieldValues = null,
			List<string> queryFieldTypes = null,
			List<string> queryFieldOperators = null,
			List<string> queryOperators = null,
			string endLine = null)
		{
			Task.TaskData data = Run(
				async: async,
				codesUpdated: codesUpdated,
				action: Actions.Select,
				file: FileName.GarteLix,
				table: TableName.DiagnosisCodes,
				commandText: null,
				fieldNames: fieldNames,
				queryFieldNames: queryFieldNames,
				queryFieldValues: queryFieldValues,
				queryFieldTypes: queryFieldTypes,
				queryFieldOperators: queryFieldOperators,
				queryOperators: queryOperators,
				endLine: endLine);

			return data.ResultDT;
		}

		/// <summary>
		/// codesUpdated is null here, so Task.taskCompleted raises no event and the caller only
		/// gets the returned table.
		/// </summary>
		public DataTable SelectCityInfo(
			bool async,
			string commandText)
		{
			Task.TaskData data = Run(
				async: async,
				codesUpdated: null,
				action: Actions.Select,
				file: FileName.GarteLix,
				table: TableName.CityInfo,
				commandText: commandText,
				fieldNames: null,
				queryFieldNames: null,
				queryFieldValues: null,
				queryFieldTypes: null,
				queryFieldOperators: null,
				queryOperators: null,
				endLine: null);

			return data.ResultDT;
		}

		/// <summary>
		/// List-based variant for CityInfo; like the text overload it has no event handler.
		/// </summary>
		public DataTable SelectCityInfo(
			bool async,
			List<string> fieldNames = null,
			List<string> queryFieldNames = null,
			List<string> queryFieldValues = null,
			List<string> queryFieldTypes = null,
			List<string> queryFieldOperators = null,
			List<string> queryOperators = null,
			string endLine = null)
		{
			Task.TaskData data = Run(
				async: async,
				codesUpdated: null,
				action: Actions.Select,
				file: FileName.GarteLix,
				table: TableName.CityInfo,
				commandText: null,
				fieldNames: fieldNames,
				queryFieldNames: queryFieldNames,
				queryFieldValues: queryFieldValues,
				queryFieldTypes: queryFieldTypes,
				queryFieldOperators: queryFieldOperators,
				queryOperators: queryOperators,
				endLine: endLine);

			return data.ResultDT;
		}

		/// <summary>
		/// Text query against NdcToCvxCodes in the GarteLix file, with no event handler.
		/// </summary>
		public DataTable SelectNdcToCvxCodes(
			bool async,
			string commandText)
		{
			Task.TaskData data = Run(
				async: async,
				codesUpdated: null,
				action: Actions.Select,
				file: FileName.GarteLix,
				table: TableName.NdcToCvxCodes,
				commandText: commandText,
				fieldNames: null,
				queryFieldNames: null,
				queryFieldValues: null,
				queryFieldTypes: null,
				queryFieldOperators: null,
				queryOperators: null,
				endLine: null);

			return data.ResultDT;
		}

		/// <summary>
		/// List-based variant for NdcToCvxCodes; the SQL comes from BuildCommand.
		/// </summary>
		public DataTable SelectNdcToCvxCodes(
			bool async,
			List<string> fieldNames = null,
			List<string> queryFieldNames = null,
			List<string> queryFieldValues = null,
			List<string> queryFieldTypes = null,
			List<string> queryFieldOperators = null,
			List<string> queryOperators = null,
			string endLine = null)
		{
			Task.TaskData data = Run(
				async: async,
				codesUpdated: null,
				action: Actions.Select,
				file: FileName.GarteLix,
				table: TableName.NdcToCvxCodes,
				commandText: null,
				fieldNames: fieldNames,
				queryFieldNames: queryFieldNames,
				queryFieldValues: queryFieldValues,
				queryFieldTypes: queryFieldTypes,
				queryFieldOperators: queryFieldOperators,
				queryOperators: queryOperators,
				endLine: endLine);

			return data.ResultDT;
		}

		/// <summary>
		/// Text query against CountyInfo; there is no list-based overload for this table.
		/// </summary>
		public DataTable SelectCountyInfo(
			bool async,
			string commandText)
		{
			Task.TaskData data = Run(
				async: async,
				codesUpdated: null,
				action: Actions.Select,
				file: FileName.GarteLix,
				table: TableName.CountyInfo,
				commandText: commandText,
				fieldNames: null,
				queryFieldNames: null,
				queryFieldValues: null,
				queryFieldTypes: null,
				queryFieldOperators: null,
				queryOperators: null,
				endLine: null);

			return data.ResultDT;
		}

		/// <summary>
		/// Works with all the cqm valueSet files
		/// </summary>
		public DataTable SelectCqmValueSetCodesForValueSet(
			bool async,
			EventHandler<Task.SQLiteEventArgs> codesUpdated,
			FileName file,
			string selectColumnStr,
			string codeLike,
			string descLike,
			string valueSet)
		{
			// A null or empty value set returns null without starting any task; otherwise the
			// single value goes through the list overload.
			if (string.IsNullOrEmpty(valueSet))
				return null;

			return SelectCqmValueSetCodesForValueSet(async, codesUpdated, file, selectColumnStr, codeLike, descLike, new List<string>(new string[] { valueSet }));
		}

		/// <summary>
		/// Works with all the cqm valueSet files
		/// </summary>
		public DataTable SelectCqmValueSetCodesForValueSet(
			bool async,
			EventHandler<Task.SQLiteEventArgs> codesUpdated,
			FileName file,
			string selectColumnStr,
			string codeLike,
			string descLike,
			List<string> valueSetList)
		{
			// Nothing is queried, and null is returned, when the list fails NotNullOrEmpty.
			if (!valueSetList.NotNullOrEmpty())
				return null;

			// The SQL is built here as text and passed as commandText, so BuildCommand is never
			// used. Example: codeLike 12, descLike flu and valueSetList [A, B] give select * from
			// <table> where ( code LIKE '%12%' or description LIKE '%flu%') and ( valueSet='A' or
			// valueSet='B');
			StringBuilder sb = new StringBuilder("select ");
			if (!string.IsNullOrEmpty(selectColumnStr))
				sb.Append(selectColumnStr);
			else
				sb.Append("*");

			// The table name comes from GetEnumDescription of cqmValueSetCodes, not from ToString
			// as in BuildCommand.
			sb.Append(" from " + TableName.cqmValueSetCodes.GetEnumDescription());

			sb.Append(" where");
			StringBuilder whereSb = new StringBuilder();
			// The code and description tests are wrapped in parentheses only when both are
			// present, so their or cannot absorb the and that follows.
			if (!string.IsNullOrEmpty(codeLike) && !string.IsNullOrEmpty(descLike))
				whereSb.Append(" (");
			if (!string.IsNullOrEmpty(codeLike))
				whereSb.Append(" code LIKE '%").Append(escapeLiteral(codeLike)).Append("%'");
			if (!string.IsNullOrEmpty(descLike))
			{
				// whereSb is still empty when only descLike is set, so no leading or is written.
				if (whereSb.Length > 0)
					whereSb.Append(" or");
				whereSb.Append(" description LIKE '%").Append(escapeLiteral(descLike)).Append("%'");
			}
			if (!string.IsNullOrEmpty(codeLike) && !string.IsNullOrEmpty(descLike))
				whereSb.Append(")");

			// When neither search term is set, whereSb is empty and no and is written; the clause
			// is then just the value set test, e.g. where valueSet='A'.
			if (whereSb.Length > 0)
				whereSb.Append(" and");

			// Several value sets are or-ed inside one pair of parentheses so the and above applies
			// to all of them; a single value set needs none.
			if (valueSetList.Count > 1)
				whereSb.Append(" (");

			for (int i = 0; i < valueSetList.Count; i++)
			{
				if (i > 0)
					whereSb.Append(" or");

				string valueSet = valueSetList[i];
				// escapeLiteral doubles single quotes so a value containing ' stays inside its
				// literal; % and _ in codeLike or descLike are not escaped and still act as LIKE
				// wildcards.
				whereSb.Append(" valueSet='").Append(escapeLiteral(valueSet)).Append("'");
			}

			if (valueSetList.Count > 1)
				whereSb.Append(")");

			sb.Append(whereSb.ToString());
			sb.Append(";");

			// file picks which value set database is opened while the table stays
			// cqmValueSetCodes, so the same text runs against any file from
			// get_Cqm_ValueSets_FileList.
			Task.TaskData data = Run(
				async: async,
				codesUpdated: codesUpdated,
				action: Actions.Select,
				file: file,
				table: TableName.cqmValueSetCodes,
				commandText: sb.ToString(),
				fieldNames: null,
				queryFieldNames: null,
				queryFieldValues: null,
				queryFieldTypes: null,
				queryFieldOperators: null,
				queryOperators: null,
				endLine: null);

			return data.ResultDT;
		}

		private static string escapeLiteral(string value)
		{
			// Doubles each single quote, e.g. O'Brien becomes O''Brien; null passes through as
			// null.
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Does the query on all First and Last names databases
		/// </summary>
		public long SelectCountFromFirstAndLastName(string whereClause)
		{
			// An empty clause returns 0 without querying any file.
			if (string.IsNullOrEmpty(whereClause))
				return 0;

			List<DataTable> dtList = null;
			// Each query has the shape select count(*) from <table> <whereClause> COLLATE NOCASE.
			// whereClause must bring its own where keyword and goes in verbatim. The trailing
			// COLLATE attaches to the clause's last operand, so where name = 'ann' compares that
			// value case-insensitively.
			string startSqStr = "select count(*) from ";
			string collate = "COLLATE NOCASE";
			Task.TaskData data = null;

			StringBuilder sb = new StringBuilder();
			sb.Append(startSqStr).Append(TableName.FirstName.GetEnumDescription()).Append(" ").Append(whereClause).Append(" ")
				.Append(collate);
			// All seven queries run with async false, one file at a time: the first-name file
			// first, then the six last-name files.
			data = Run(
				async: false,
				codesUpdated: null,
				action: Actions.Select,
				file: FileName.GarteLix_FirstName,
				table: TableName.FirstName,
				commandText: sb.ToString(),
				fieldNames: null,
				queryFieldNames: null,
				queryFieldValues: null,
				queryFieldTypes: null,
				queryFieldOperators: null,
				queryOperators: null,
				endLine: null);
			// dtList starts out null and is passed by ref to ValneVo.Add, which collects each
			// file's result table.
			ValneVo.Add(ref dtList, data.ResultDT);

			sb = new StringBuilder();
			// The six last-name queries share identical SQL on the LastName table; only the file
			// changes from GarteLix_LastName through GarteLix_LastName_5.
			sb.Append(startSqStr).Append(TableName.LastName.GetEnumDescription()).Append(" ").Append(whereClause).Append(" ")
				.Append(collate);
			data = Run(
				async: false,
				codesUpdated: null,
				action: Actions.Select,
				file: FileName.GarteLix_LastName,
				table: TableName.LastName,
				commandText: sb.ToString(),
				fieldNames: null,
				queryFieldNames: null,
				queryFieldValues: null,
				queryFieldTypes: null,
				queryFieldOperators: null,
				queryOperators: null,
				endLine: null);
			ValneVo.Add(ref dtList, data.ResultDT);

			sb = new StringBuilder();
			sb.Append(startSqStr).Append(TableName.LastName.GetEnumDescription()).Append(" ").Append(whereClause).Append(" ")
				.Append(collate);
			data = Run(
				async: false,
				codesUpdated: null,
				action: Actions.Select,
				file: FileName.GarteLix_LastName_1,
				table: TableName.LastName,
				commandText: sb.ToString(),
				fieldNames: null,
				queryFieldNames: null,
				queryFieldValues: null,
				queryFieldTypes: null,
				queryFieldOperators: null,
				queryOperators: null,
				endLine: null);
			ValneVo.Add(ref dtList, data.ResultDT);

			sb = new StringBuilder();
			sb.Append(startSqStr).Append(TableName.LastName.GetEnumDescription()).Append(" ").Append(whereClause).Append(" ")
				.Append(collate);
			data = Run(
				async: false,
				codesUpdated: null,
				action: Actions.Select,
				file: FileName.GarteLix_LastName_2,
				table: TableName.LastName,
				commandText: sb.ToString(),
				fieldNames: null,
				queryFieldNames: null,
				queryFieldValues: null,
				queryFieldTypes: null,
				queryFieldOperators: null,
				queryOperators: null,
				endLine: null);
			ValneVo.Add(ref dtList, data.ResultDT);

			sb = new StringBuilder();
			sb.Append(startSqStr).Append(TableName.LastName.GetEnumDescription()).Append(" ").Append(whereClause).Append(" ")
				.Append(collate);
			data = Run(
				async: false,
				codesUpdated: null,
				action: Actions.Select,
				file: FileName.GarteLix_LastName_3,
				table: TableName.LastName,
				commandText: sb.ToString(),
				fieldNames: null,
				queryFieldNames: null,
				queryFieldValues: null,
				queryFieldTypes: null,
				queryFieldOperators: null,
				queryOperators: null,
				endLine: null);
			ValneVo.Add(ref dtList, data.ResultDT);

			sb = new StringBuilder();
			sb.Append(startSqStr).Append(TableName.LastName.GetEnumDescription()).Append(" ").Append(whereClause).Append(" ")
				.Append(collate);
			data = Run(
				async: false,
				codesUpdated: null,
				action: Actions.Select,
				file: FileName.GarteLix_LastName_4,
				table: TableName.LastName,
				commandText: sb.ToString(),
				fieldNames: null,
				queryFieldNames: null,
				queryFieldValues: null,
				queryFieldTypes: null,
				queryFieldOperators: null,
				queryOperators: null,
				endLine: null);
			ValneVo.Add(ref dtList, data.ResultDT);

			sb = new StringBuilder();
			sb.Append(startSqStr).Append(TableName.LastName.GetEnumDescription()).Append(" ").Append(whereClause).Append(" ")
				.Append(collate);
			data = Run(
				async: false,
				codesUpdated: null,
				action: Actions.Select,
				file: FileName.GarteLix_LastName_5,
				table: TableName.LastName,
				commandText: sb.ToString(),
				fieldNames: null,
				queryFieldNames: null,
				queryFieldValues: null,
				queryFieldTypes: null,
				queryFieldOperators: null,
				queryOperators: null,
				endLine: null);
			ValneVo.Add(ref dtList, data.ResultDT);

			// The per-file tables are merged into one; if the merged table fails NotNullOrEmpty
			// the method returns 0.
			DataTable dt = EvvoNixTable.mergeListOf(dtList);
			if (!dt.NotNullOrEmpty())
				return 0;

			long res = 0;
			foreach (DataRow row in dt.Rows)
			{
				// SQLite names an unaliased result column after its expression, hence count(*).
				// Example: 4 from first names, 2 and 1 from two last-name files and 0 elsewhere
				// sum to 7.
				res += row.getValueForColumn<long>("count(*)");
			}
			return res;
		}

		/// <summary>
		/// The connection string for the sqlite file
		/// </summary>
		/// <param name="file">File's corresponding to the sqlite files</param>
		public static string getConnectionString(FileName file)
		{
			string res = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file.GetEnumDescription() + ".sqlite");

			// Download the sqlite file if it doesn't exist.
			fileDownload.downloadFiles(new string[] { file.GetEnumDescription() + ".sqlite" }, true, false, true, null, "Downloads");

			// Produces Data Source= followed by the description plus .sqlite under BaseDirectory,
			// then ;Version=3;New=False;, the same keys the path overload writes. The download
			// request above runs on every call, before the string is returned.
			StringBuilder sb = new StringBuilder();
			sb.Append("Data Source=");
			sb.Append(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file.GetEnumDescription() + ".sqlite"));
			sb.Append(";Version=3;New=False;");
			return sb.ToString();
		}

		/// <summary>
		/// Takes the path as given, with no download step; e.g. data/a.sqlite gives Data
		/// Source=data/a.sqlite;Version=3;New=False;
		/// </summary>
		public static string getConnectionString(string filePath)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("Data Source=");
			sb.Append(filePath);
			sb.Append(";Version=3;New=False;");
			return sb.ToString();
		}

		/// <summary>
		/// Every Select method funnels through here. The TaskData records all parameters together
		/// with Task.query and Task.taskCompleted, so building, executing and reporting the SQL
		/// happen in those two static methods rather than in this method's body.
		/// </summary>
		public Task.TaskData Run(
			bool async,
			EventHandler<Task.SQLiteEventArgs> codesUpdated,
			Actions action, 
			FileName file, 
			TableName table, 
			string commandText,
			List<string> fieldNames,
			List<string> queryFieldNames, 
			List<string> queryFieldValues,
			List<string> queryFieldTypes,
			List<string> queryFieldOperators, 
			List<string> queryOperators, 
			string endLine)
		{
			Task.TaskData res = new Task.TaskData(
				new NORMETOTaskData.TaskAction(Task.query),
				new NORMETOTaskData.TaskCompleted(Task.taskCompleted),
				async: async,
				task: Task.TaskType.Query,
				codesUpdated: codesUpdated,
				action: action,
				file: file,
				tableName: table,
				commandText: commandText,
				fieldNames: fieldNames,
				queryFieldNames: queryFieldNames,
				queryFieldValues: queryFieldValues,
				queryFieldTypes: queryFieldTypes,
				queryFieldOperators: queryFieldOperators,
				queryOperators: queryOperators,
				endLine: endLine);
			// The same TaskData is returned, so the ResultDT filled by Task.query and the wrap
			// seen in codesUpdated refer to one object.
			Proc.runTask(res);
			return res;
		}

		/// <summary>
		/// Runs one query for Task.query. Given SQL text is used as is, and only a null or empty
		/// commandText is rebuilt from the lists. A null from BuildCommand makes GetValues return
		/// null, so ResultDT ends up null.
		/// </summary>
		private static void Run(
			Task.TaskData wrap)
		{
			if (string.IsNullOrEmpty(wrap.commandText))
				wrap.commandText = BuildCommand(
					action: wrap.action,
					codesUpdated: wrap.codesUpdated,
					file: wrap.file,
					table: wrap.tableName,
					fieldNames: wrap.fieldNames,
					queryFieldNames: wrap.queryFieldNames,
					queryFieldValues: wrap.queryFieldValues,
					queryFieldTypes: wrap.queryFieldTypes,
					queryFieldOperators: wrap.queryFieldOperators,
					queryOperators: wrap.queryOperators,
					endLine: wrap.endLine);

			SQLiteConnection connection = null;
			try
			{
				// Connect only creates the connection; it is not opened here because
				// SQLiteDataAdapter.Fill opens a closed connection itself and closes it again.
				// Failures in getConnectionString, including its download step, are logged and
				// rethrown to Task.query.
				connection = Connect(getConnectionString(wrap.file));
			}
			catch (Exception ex)
			{
				NORMETOLog.printToLog("LocalSqlCommander.Run():Error: failed to init connection to SQLite database, Exception:" + ex.Message);
				throw ex;
			}

			// Only Select is handled, which is also the only Actions member.
			if (wrap.action.Equals(Actions.Select))
				wrap.ResultDT = GetValues(connection, wrap.commandText);
		}

		/// <summary>
		/// Creates the connection object without opening it.
		/// </summary>
		public static SQLiteConnection Connect(
			string info)
		{
			return new SQLiteConnection(info);
		}

		/// <summary>
		/// Builds the SQL from parallel lists. Example: fieldNames [code, description],
		/// queryFieldNames [code, active], queryFieldOperators [=, =], queryFieldValues ['A1', 1],
		/// queryOperators [and] and table SystemCodes give select code,description from SystemCodes
		/// where code = 'A1' and active = 1, with a trailing space.
		/// </summary>
		private static string BuildCommand(
			Actions action, 
			EventHandler<Task.SQLiteEventArgs> codesUpdated,
			FileName file, 
			TableName table, 
			List<string> fieldNames,
			List<string> queryFieldNames, 
			List<string> queryFieldValues,
			List<string> queryFieldTypes,
			List<string> queryFieldOperators, 
			List<string> queryOperators, 
			string endLine)
		{
			StringBuilder stringBuilder = new StringBuilder();
			if (action.Equals(Actions.Select))
			{
				stringBuilder.Append("select ");
			}
			// Field names are joined with commas, and the last one gets a trailing space so from
			// follows cleanly.
			if (fieldNames != null)
			{
				if (fieldNames.Count > 0)
				{
					for (int i = 0; i < fieldNames.Count; i++)
					{
						if (i != fieldNames.Count - 1)
							stringBuilder.Append(fieldNames[i] + ",");
						else
							stringBuilder.Append(fieldNames[i] + " ");
					}
				}
			}

			if (action.Equals(Actions.Select))
			{
				// The table is written with ToString, that is the enum member name rather than its
				// Description; for SystemCodes through NdcToCvxCodes the two are the same.
				stringBuilder.Append("from " + table.ToString() + " ");
			}
			if (action.Equals(Actions.Select))
			{
				// The lists must line up: one name, value and operator per condition, and one
				// joining operator fewer than conditions. A null queryFieldNames or any count
				// mismatch returns null, so GetValues runs nothing. Values go in verbatim, so text
				// values must carry their own quotes.
				if (queryFieldNames == null || queryFieldNames.Count != queryFieldValues.Count || queryFieldValues.Count != queryFieldOperators.Count || queryFieldOperators.Count != queryOperators.Count + 1)
				{
					return null;
				}

				stringBuilder.Append("where ");
				// Each condition is written as name operator value, followed by its joining
				// operator except after the last.
				for (int j = 0; j < queryFieldNames.Count; j++)
				{
					if (j != queryFieldNames.Count - 1)
						stringBuilder.Append(queryFieldNames[j] + " " + queryFieldOperators[j] + " " + queryFieldValues[j] + " " + queryOperators[j] + " ");
					else
						stringBuilder.Append(queryFieldNames[j] + " " + queryFieldOperators[j] + " " + queryFieldValues[j] + " ");
				}
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// A null command returns null without touching the connection.
		/// </summary>
		public static DataTable GetValues(
			SQLiteConnection connection, 
			string commmand)
		{
			if (commmand == null)
				return null;

			DataTable dataTable = null;
			try
			{
				SQLiteCommand cmd = connection.CreateCommand();
				SQLiteDataAdapter sqliteAdapter = new SQLiteDataAdapter(commmand, connection);
				DataSet dataSet = new DataSet();
				dataSet.Reset();
				// Fill adds one DataTable per result set and the first is returned; a statement
				// that yields no result set gives an empty new DataTable instead of null.
				sqliteAdapter.Fill(dataSet);
				dataTable = new DataTable();
				if (dataSet.Tables.Count > 0)
					dataTable = dataSet.Tables[0];
			}
			catch (Exception ex)
			{
				// Errors are logged and rethrown; when called through Task.query they are dropped
				// there, leaving ResultDT unset.
				NORMETOLog.printToLog("LocalSqlCommand.GetValues(): failed to retrieve values from SQLite database, Exception: " + ex.Message);
				throw ex;
			}

			return dataTable;
		}

		/// <summary>
		/// Reads an enum member's DescriptionAttribute by reflection and falls back to the member
		/// name; TableName.FirstName gives first_name. The value must be a named member: for a
		/// number such as (TableName)99, GetField finds no field and the call throws.
		/// </summary>
		public static string GetEnumDescription(Enum value)
		{
			FieldInfo fi = value.GetType().GetField(value.ToString());
			DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

			if (attributes != null && attributes.Length != 0)
			{
				return attributes[0].Description;
			}
			else
			{
				return value.ToString();
			}
		}

		#region Enums
		/// <summary>
		/// The actions available to be used during the task.
		/// </summary>
		public enum Actions
		{
			/// <summary>
			/// The Description matches the keyword BuildCommand writes, but BuildCommand writes its
			/// own literal text rather than reading it.
			/// </summary>
			[Description("select")]
			Select = 1                                          //SELECT
		}

		/// <summary>
		/// The files made available to be used during the task.
		/// </summary>
		public enum FileName
		{
			/// <summary>
			/// Each Description is the base name of a .sqlite file under the application's base
			/// directory, and getConnectionString appends the extension. Numbers are explicit, so
			/// they need not follow declaration order; the 2022 value set file is 14.
			/// </summary>
			[Description("GarteLix")]
			GarteLix = 1,

			/// <summary>
			/// For the CQM value set members the Description, which names the file, does not carry
			/// the year in the member name; file lookups go by the Description.
			/// </summary>
			[Description("GarteLix_CQM_ValueSets_2016")]
			GarteLix_CQM_ValueSets_2017 = 2,

			[Description("GarteLix_CQM_ValueSets_2017")]
			GarteLix_CQM_ValueSets_2018 = 3,

			[Description("GarteLix_CQM_ValueSets_2018")]
			GarteLix_CQM_ValueSets_2019 = 4,

			[Description("GarteLix_CQM_ValueSets_2019")]
			GarteLix_CQM_ValueSets_2020 = 5,

			[Description("GarteLix_CQM_ValueSets_2020_20211015")]
			GarteLix_CQM_ValueSets_2021 = 6,

			[Description("GarteLix_CQM_ValueSets_2022")]
			GarteLix_CQM_ValueSets_2022 = 14,

			[Description("GarteLix_FirstName")]
			GarteLix_FirstName = 7,

			[Description("GarteLix_LastName")]
			GarteLix_LastName = 8,

			[Description("GarteLix_LastName_1")]
			GarteLix_LastName_1 = 9,

			[Description("GarteLix_LastName_2")]
			GarteLix_LastName_2 = 10,

			[Description("GarteLix_LastName_3")]
			GarteLix_LastName_3 = 11,

			[Description("GarteLix_LastName_4")]
			GarteLix_LastName_4 = 12,

			[Description("GarteLix_LastName_5")]
			GarteLix_LastName_5 = 13,

			[Description("MEDLINEPLUS_ENGLISH")]
			MEDLINEPLUS_ENGLISH = 15,

			[Description("MEDLINEPLUS_SPANISH")]
			MEDLINEPLUS_SPANISH = 16,

			[Description("ADVISOR_ENGLISH")]
			ADVISOR_ENGLISH = 17,

			[Description("ADVISOR_SPANISH")]
			ADVISOR_SPANISH = 18,

			[Description("ACD_EDU_DB")]
			ACD_EDU_DB = 19,

			/// <summary>
			/// Not included in get_Cqm_ValueSets_FileList.
			/// </summary>
			[Description("CQM_VALUE_SETS")]
			CQM_VALUE_SETS = 20,
		}

		/// <summary>
		/// The list of tables in the sqlite files.
		/// </summary>
		public enum TableName
		{
			/// <summary>
			/// Descriptions are the SQL table names read through GetEnumDescription; BuildCommand
			/// uses the member name instead, which agrees only where the two are equal.
			/// </summary>
			[Description("SystemCodes")]
			SystemCodes = 1,
			[Description("ProblemCodes")]
			ProblemCodes = 2,
			[Description("DiagnosisCodes")]
			DiagnosisCodes = 3,
			[Description("CityInfo")]
			CityInfo = 4,
			[Description("ProgenityCodes")]
			ProgenityCodes = 5,
			[Description("CountyInfo")]
			CountyInfo = 6,
			[Description("NdcToCvxCodes")]
			NdcToCvxCodes = 7,
			[Description("SnomedCoreProblemCodes")]
			SnomedCoreProblemCodes = 8,
			/// <summary>
			/// Member name and Description differ here and for FirstName and LastName, so the
			/// hand-written queries for these tables go through GetEnumDescription.
			/// </summary>
			[Description("valueSetCodes")]
			cqmValueSetCodes = 9,                                       //valueSetCodes

			[Description("first_name")]
			FirstName = 10,												//first_name

			[Description("last_name")]
			LastName = 11,												//last_name

			[Description("ICD10CM")]
			ICD10CM = 12,

			[Description("CPT")]
			CPT = 13,

			[Description("ICD9CM")]
			ICD9CM = 14,

			[Description("RXNORM")]
			RXNORM = 15,

			[Description("UMLS_IMMUNIZATIONS")]
			UMLS_IMMUNIZATIONS = 16,
		}
		#endregion

		/// <summary>
		/// The task type run by Proc; its two static methods are the action and completion
		/// delegates that Run places in every TaskData.
		/// </summary>
		public class Task : NORMETOTask
        {
			public static void query(NORMETOTaskData data)
			{
				// Anything other than a Task.TaskData is rejected with a bare Exception before any
				// work.
				if (data == null || !(data is Task.TaskData))
					throw new Exception();

				Task.TaskData wrap = (Task.TaskData)data;
				// A cancelled thread wrapper skips the query, leaving ResultDT unset.
				if (ThreadWrapper.cancelled(wrap.threadWrap))
					return;

				try
				{
					// Exceptions from connecting or querying are caught and dropped here, so
					// callers see a failure only as a null ResultDT.
					Run(wrap);
				}
				catch (Exception)
				{}
			}

			public static void taskCompleted(NORMETOTaskData data)
			{
				if (data == null || !(data is Task.TaskData))
					throw new Exception();

				Task.TaskData wrap = (Task.TaskData)data;
				if (ThreadWrapper.cancelled(wrap.threadWrap))
					return;

				try
				{
					// The handler gets a null sender and SQLiteEventArgs wrapping this same
					// TaskData; exceptions thrown by the handler are discarded.
					if (wrap.codesUpdated != null)
						wrap.codesUpdated(null, new SQLiteEventArgs(wrap));
				}
				catch (Exception)
				{ }
			}

			/// <summary>
			/// Query is the only member, and Run always passes it.
			/// </summary>
			public enum TaskType
			{
				Query,
			}

            /// <summary>
            /// Carries one query's inputs and its result between Run, Task.query and the
            /// codesUpdated handler.
            /// </summary>
            public class TaskData : NORMETOTaskData
            {
				private TaskType task;

				/// <summary>
				/// Each TaskData has its own lock object, created with it and never replaced.
				/// </summary>
				public object LockObj
				{
					get
					{
						return lockObj;
					}
				}

				public TaskType TaskProp
				{
					get
					{
						return task;
					}
				}

				public Actions action;
				public FileName file;
				public TableName tableName;

				public List<string> fieldNames;                                 //OPTIONAL LIST OF STRINGS
				public List<string> queryFieldNames;                            //a list of the names of the fields to query by
				public List<string> queryFieldValues;                           //a list of Values to query by AS strings
				public List<string> queryFieldTypes;
				public List<string> queryFieldOperators;						//logical operators for each query field
				/// <summary>
				/// Joining operators between conditions; BuildCommand expects exactly one fewer
				/// than queryFieldNames.
				/// </summary>
				public List<string> queryOperators;
				public string endLine;											//the end of the query

				public EventHandler<SQLiteEventArgs> codesUpdated;

				/// <summary>
				/// When set, it is used as the SQL verbatim and the field lists are ignored;
				/// Run(wrap) overwrites it with BuildCommand output when it is null or empty.
				/// </summary>
				public string commandText;

				/// <summary>
				/// Set only by Run(wrap) for a Select; null before that and after any failure.
				/// </summary>
				public DataTable ResultDT;

				private readonly object lockObj = new object();

				public TaskData(
					TaskAction taskAction,
					TaskCompleted taskCompleted,
					bool async,
					TaskType task,
					EventHandler<SQLiteEventArgs> codesUpdated,
					Actions action, 
					FileName file, 
					TableName tableName,
					string commandText,
					List<string> fieldNames, 
					List<string> queryFieldNames,
					List<string> queryFieldValues, 
					List<string> queryFieldTypes,
					List<string> queryFieldOperators, 
					List<string> queryOperators, 
					string endLine) : base(taskAction, taskCompleted)
                {
					// async goes into a field inherited from NORMETOTaskData; task is what
					// TaskProp returns.
					this.async = async;
					this.task = task;
					this.codesUpdated = codesUpdated;
					this.action = action;
					this.file = file;
					this.tableName = tableName;
					this.fieldNames = fieldNames;
					this.queryFieldNames = queryFieldNames;
					this.queryFieldValues = queryFieldValues;
					this.queryFieldTypes = queryFieldTypes;
					this.queryFieldOperators = queryFieldOperators;
					this.queryOperators = queryOperators;

					this.commandText = commandText;
					this.endLine = endLine;
                }
            }

			/// <summary>
			/// Gives codesUpdated handlers the whole TaskData, so they read ResultDT and the query
			/// inputs from wrap.
			/// </summary>
			public class SQLiteEventArgs : EventArgs
			{
				public TaskData wrap;

				public SQLiteEventArgs(
					TaskData wrap)
				{
					this.wrap = wrap;
				}
			}
		}

		/// <summary>
		/// Each name list pairs position by position with the type list below it, and each pair has
		/// the same length (4 here; 7, 9, 5, 7 and 6 for the others), so edits must keep them
		/// aligned.
		/// </summary>
		public static List<string> systemCodeFieldNames = new List<string> { "code", "description", "class", "system" };
		public static List<string> systemCodeFieldTypes = new List<string> { "text", "text", "text", "text" };

		public static List<string> problemCodeFieldNames = new List<string> { "code", "description", "class", "display_system", "hl72x_system", "hl73x_system", "active" };
		public static List<string> problemcodeFieldTypes = new List<string> { "varchar", "text", "varchar", "varchar", "varchar", "varchar", "bool" };

		public static List<string> diagnosisCodeFieldNames = new List<string> { "code", "description", "display_system", "hl72x_system", "hl73x_system", "active", "search", "rslip", "xml" };
		public static List<string> diagnosisCodeFieldTypes = new List<string> { "varchar", "text", "varchar", "varchar", "varchar", "bool", "bool", "bool", "text" };

		public static List<string> cityInfoFieldNames = new List<string> { "city", "state", "zipCodes", "countyCodes", "countyNames" };
		public static List<string> cityInfoFieldTypes = new List<string> { "varchar", "varchar", "text", "text", "text" };

		public static List<string> ndcToCvxCodesFieldNames = new List<string> { "ndc_code", "prop_name", "generic_name", "labeler_name", "pack_form", "cvx_code", "cvx_short_description" };
		public static List<string> ndcToCvxCodesFieldTypes = new List<string> { "varchar", "varchar", "varchar", "varchar", "varchar", "varchar", "varchar" };


		public static List<string> cqmValueSetCodesFieldNames = new List<string> { "codeSystemName", "codeSystem", "codeSystemVersion", "code", "description", "valueSet" };
		public static List<string> cqmValueSetCodesFieldTypes = new List<string> { "text", "text", "text", "text", "text", "text" };
		/// <summary>
		/// Lazy state for the CQM value set file list, filled once under
		/// cqm_ValueSets_FileList_lockObj.
		/// </summary>
		private static bool cqm_ValueSets_FileList_isInit = false;
		private static readonly object cqm_ValueSets_FileList_lockObj = new object();
		private static List<FileName> cqm_ValueSets_FileList = null;
		/// <summary>
		/// Double-checked init: the list is stored before the flag turns true. Every call returns
		/// that one shared List, so a caller that changes it changes it for all later callers.
		/// </summary>
		public static List<FileName> get_Cqm_ValueSets_FileList()
		{
			if (!cqm_ValueSets_FileList_isInit)
			{
				lock (cqm_ValueSets_FileList_lockObj)
				{
					if (!cqm_ValueSets_FileList_isInit)
					{
						// Holds the six GarteLix_CQM_ValueSets members from 2017 to 2022, in year
						// order.
						cqm_ValueSets_FileList = new List<FileName> { FileName.GarteLix_CQM_ValueSets_2017,
							FileName.GarteLix_CQM_ValueSets_2018,
							FileName.GarteLix_CQM_ValueSets_2019,
							FileName.GarteLix_CQM_ValueSets_2020,
							FileName.GarteLix_CQM_ValueSets_2021,
							FileName.GarteLix_CQM_ValueSets_2022, };
						cqm_ValueSets_FileList_isInit = true;
					}
				}
			}
			return cqm_ValueSets_FileList;
		}

		/// <summary>
		/// Class used after data is retrieved to be passed between the retrieval and update threads.
		/// </summary>
		public class DataRetrievalWrapper
		{
			/// <summary>
			/// The fields are public and set only by the constructor; valueSetList keeps the
			/// reference passed in, not a copy.
			/// </summary>
			public FileName file;
			public TableName tableName;
			public List<string> valueSetList;

			public DataRetrievalWrapper(
				FileName file,
				TableName tableName,
				List<string> valueSetList)
			{
				this.file = file;
				this.tableName = tableName;
				this.valueSetList = valueSetList;
			}
		}
	}
}
