// Stand-in for MySql.Data687 (Connector/NET 6.8.7 under another namespace): thin wrappers that hand every call on to MySql.Data 8.0.31.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using Real = MySql.Data.MySqlClient;

namespace MySql.Data687.MySqlClient
{
    /// <summary>Runs a call on the real connector and gives its exceptions this library's type.</summary>
    internal static class Hand
    {
        public static T On<T>(Func<T> call)
        {
            try { return call(); }
            catch (Real.MySqlException e) { throw new MySqlException(e); }
        }

        public static void On(Action call)
        {
            try { call(); }
            catch (Real.MySqlException e) { throw new MySqlException(e); }
        }
    }

    public sealed class MySqlException : DbException
    {
        private readonly Real.MySqlException inner;

        internal MySqlException(Real.MySqlException inner) : base(inner.Message, inner)
        {
            this.inner = inner;
            HResult = inner.HResult;
        }

        public MySqlException(string message) : base(message) { }

        public MySqlException(string message, Exception innerException) : base(message, innerException) { }

        public int Number { get { return inner != null ? inner.Number : 0; } }

        public string SqlState { get { return inner != null ? inner.SqlState : null; } }

        public override int ErrorCode { get { return inner != null ? inner.ErrorCode : base.ErrorCode; } }
    }

    public sealed class MySqlConnection : DbConnection, ICloneable
    {
        internal readonly Real.MySqlConnection Inner;

        public MySqlConnection() { Inner = new Real.MySqlConnection(); Inner.StateChange += (s, e) => OnStateChange(e); }

        public MySqlConnection(string connectionString) { Inner = new Real.MySqlConnection(connectionString); Inner.StateChange += (s, e) => OnStateChange(e); }

        public override string ConnectionString { get { return Inner.ConnectionString; } set { Inner.ConnectionString = value; } }
        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        public override string ServerVersion { get { return Inner.ServerVersion; } }
        public override ConnectionState State { get { return Inner.State; } }
        public override int ConnectionTimeout { get { return Inner.ConnectionTimeout; } }
        public int ServerThread { get { return Inner.ServerThread; } }

        public override void ChangeDatabase(string databaseName) { Hand.On(() => Inner.ChangeDatabase(databaseName)); }
        public override void Close() { Hand.On(() => Inner.Close()); }
        public override void Open() { Hand.On(() => Inner.Open()); }
        public bool Ping() { return Inner.Ping(); }

        public new MySqlTransaction BeginTransaction() { return new MySqlTransaction(this, Hand.On(() => Inner.BeginTransaction())); }
        public new MySqlTransaction BeginTransaction(IsolationLevel iso) { return new MySqlTransaction(this, Hand.On(() => Inner.BeginTransaction(iso))); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return BeginTransaction(isolationLevel); }

        public new MySqlCommand CreateCommand() { return new MySqlCommand(null, this); }
        protected override DbCommand CreateDbCommand() { return CreateCommand(); }

        public static void ClearPool(MySqlConnection connection) { Real.MySqlConnection.ClearPool(connection.Inner); }
        public static void ClearAllPools() { Real.MySqlConnection.ClearAllPools(); }

        public object Clone() { return new MySqlConnection(ConnectionString); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class MySqlTransaction : DbTransaction
    {
        internal readonly Real.MySqlTransaction Inner;
        private readonly MySqlConnection connection;

        internal MySqlTransaction(MySqlConnection connection, Real.MySqlTransaction inner) { this.connection = connection; Inner = inner; }

        public new MySqlConnection Connection { get { return connection; } }
        protected override DbConnection DbConnection { get { return connection; } }
        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }
        public override void Commit() { Hand.On(() => Inner.Commit()); }
        public override void Rollback() { Hand.On(() => Inner.Rollback()); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class MySqlCommand : DbCommand, ICloneable
    {
        internal readonly Real.MySqlCommand Inner;
        private MySqlConnection connection;
        private MySqlTransaction transaction;
        private readonly MySqlParameterCollection parameters;

        public MySqlCommand() : this(null, null) { }

        public MySqlCommand(string cmdText) : this(cmdText, null) { }

        public MySqlCommand(string cmdText, MySqlConnection connection)
        {
            Inner = new Real.MySqlCommand(cmdText);
            parameters = new MySqlParameterCollection(Inner.Parameters);
            Connection = connection;
        }

        public MySqlCommand(string cmdText, MySqlConnection connection, MySqlTransaction transaction) : this(cmdText, connection)
        {
            Transaction = transaction;
        }

        public override string CommandText { get { return Inner.CommandText; } set { Inner.CommandText = value; } }
        public override int CommandTimeout { get { return Inner.CommandTimeout; } set { Inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return Inner.CommandType; } set { Inner.CommandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get { return Inner.UpdatedRowSource; } set { Inner.UpdatedRowSource = value; } }
        public bool EnableCaching { get { return Inner.EnableCaching; } set { Inner.EnableCaching = value; } }
        public int CacheAge { get { return Inner.CacheAge; } set { Inner.CacheAge = value; } }
        public long LastInsertedId { get { return Inner.LastInsertedId; } }

        public new MySqlConnection Connection
        {
            get { return connection; }
            set { connection = value; Inner.Connection = value != null ? value.Inner : null; }
        }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { Connection = (MySqlConnection)value; }
        }

        public new MySqlTransaction Transaction
        {
            get { return transaction; }
            set { transaction = value; Inner.Transaction = value != null ? value.Inner : null; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set { Transaction = (MySqlTransaction)value; }
        }

        public new MySqlParameterCollection Parameters { get { return parameters; } }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

        public new MySqlParameter CreateParameter() { return new MySqlParameter(); }
        protected override DbParameter CreateDbParameter() { return CreateParameter(); }

        public override void Cancel() { Hand.On(() => Inner.Cancel()); }
        public override void Prepare() { Hand.On(() => Inner.Prepare()); }
        public override int ExecuteNonQuery() { return Hand.On(() => Inner.ExecuteNonQuery()); }
        public override object ExecuteScalar() { return Hand.On(() => Inner.ExecuteScalar()); }

        public new MySqlDataReader ExecuteReader() { return ExecuteReader(CommandBehavior.Default); }
        public new MySqlDataReader ExecuteReader(CommandBehavior behavior) { return new MySqlDataReader(Hand.On(() => Inner.ExecuteReader(behavior))); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return ExecuteReader(behavior); }

        public object Clone()
        {
            MySqlCommand clone = new MySqlCommand(CommandText, connection, transaction);
            clone.CommandType = CommandType;
            clone.CommandTimeout = CommandTimeout;
            // Each parameter is copied by name and value only, so its MySqlDbType, size, direction
            // and source column are dropped; the connector's own Clone copies every parameter with
            // all of its settings.
            foreach (MySqlParameter p in parameters)
                clone.Parameters.Add(new MySqlParameter(p.ParameterName, p.Value));
            return clone;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class MySqlDataReader : DbDataReader
    {
        internal readonly Real.MySqlDataReader Inner;

        internal MySqlDataReader(Real.MySqlDataReader inner) { Inner = inner; }

        public override object this[int ordinal] { get { return Inner[ordinal]; } }
        public override object this[string name] { get { return Inner[name]; } }
        public override int Depth { get { return Inner.Depth; } }
        public override int FieldCount { get { return Inner.FieldCount; } }
        public override bool HasRows { get { return Inner.HasRows; } }
        public override bool IsClosed { get { return Inner.IsClosed; } }
        public override int RecordsAffected { get { return Inner.RecordsAffected; } }

        public override bool Read() { return Hand.On(() => Inner.Read()); }
        public override bool NextResult() { return Hand.On(() => Inner.NextResult()); }
        public override void Close() { Hand.On(() => Inner.Close()); }
        public override DataTable GetSchemaTable() { return Inner.GetSchemaTable(); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this, false); }

        public override bool GetBoolean(int ordinal) { return Inner.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return Inner.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return Inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return Inner.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return Inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override string GetDataTypeName(int ordinal) { return Inner.GetDataTypeName(ordinal); }
        public override DateTime GetDateTime(int ordinal) { return Inner.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return Inner.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return Inner.GetDouble(ordinal); }
        public override Type GetFieldType(int ordinal) { return Inner.GetFieldType(ordinal); }
        public override float GetFloat(int ordinal) { return Inner.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return Inner.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return Inner.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return Inner.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return Inner.GetInt64(ordinal); }
        public override string GetName(int ordinal) { return Inner.GetName(ordinal); }
        public override int GetOrdinal(string name) { return Inner.GetOrdinal(name); }
        public override string GetString(int ordinal) { return Inner.GetString(ordinal); }
        public override object GetValue(int ordinal) { return Inner.GetValue(ordinal); }
        public override int GetValues(object[] values) { return Inner.GetValues(values); }
        public override bool IsDBNull(int ordinal) { return Inner.IsDBNull(ordinal); }

        public bool GetBoolean(string column) { return Inner.GetBoolean(column); }
        public DateTime GetDateTime(string column) { return Inner.GetDateTime(column); }
        public int GetInt32(string column) { return Inner.GetInt32(column); }
        public long GetInt64(string column) { return Inner.GetInt64(column); }
        public string GetString(string column) { return Inner.GetString(column); }
        public TimeSpan GetTimeSpan(int ordinal) { return Inner.GetTimeSpan(ordinal); }
        public TimeSpan GetTimeSpan(string column) { return Inner.GetTimeSpan(column); }
        public uint GetUInt32(int ordinal) { return Inner.GetUInt32(ordinal); }
        public ulong GetUInt64(int ordinal) { return Inner.GetUInt64(ordinal); }
        public Types.MySqlDateTime GetMySqlDateTime(int ordinal) { return new Types.MySqlDateTime(Inner.GetMySqlDateTime(ordinal)); }
        public Types.MySqlDateTime GetMySqlDateTime(string column) { return new Types.MySqlDateTime(Inner.GetMySqlDateTime(column)); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>The 6.8.7 type names; each is handed on to the MySql.Data member of the same name.</summary>
    public enum MySqlDbType
    {
        Decimal = 0, Byte = 1, Int16 = 2, Int32 = 3, Float = 4, Double = 5, Timestamp = 7, Int64 = 8, Int24 = 9,
        Date = 10, Time = 11, DateTime = 12, Datetime = 12, Year = 13, Newdate = 14, VarString = 15, Bit = 16,
        JSON = 245, NewDecimal = 246, Enum = 247, Set = 248, TinyBlob = 249, MediumBlob = 250, LongBlob = 251,
        Blob = 252, VarChar = 253, String = 254, Geometry = 255, UByte = 501, UInt16 = 502, UInt32 = 503,
        UInt64 = 508, UInt24 = 509, Binary = 600, VarBinary = 601, TinyText = 749, MediumText = 750,
        LongText = 751, Text = 752, Guid = 800
    }

    public sealed class MySqlParameter : DbParameter, ICloneable
    {
        internal readonly Real.MySqlParameter Inner;

        public MySqlParameter() { Inner = new Real.MySqlParameter(); }

        internal MySqlParameter(Real.MySqlParameter inner) { Inner = inner; }

        public MySqlParameter(string parameterName, object value) { Inner = new Real.MySqlParameter(parameterName, value); }

        public MySqlParameter(string parameterName, MySqlDbType dbType) { Inner = new Real.MySqlParameter(parameterName, ToReal(dbType)); }

        public MySqlParameter(string parameterName, MySqlDbType dbType, int size) { Inner = new Real.MySqlParameter(parameterName, ToReal(dbType), size); }

        public MySqlParameter(string parameterName, MySqlDbType dbType, int size, string sourceColumn) { Inner = new Real.MySqlParameter(parameterName, ToReal(dbType), size, sourceColumn); }

        internal static Real.MySqlDbType ToReal(MySqlDbType t) { return (Real.MySqlDbType)Enum.Parse(typeof(Real.MySqlDbType), t.ToString()); }

        public MySqlDbType MySqlDbType
        {
            get { return (MySqlDbType)Enum.Parse(typeof(MySqlDbType), Inner.MySqlDbType.ToString()); }
            set { Inner.MySqlDbType = ToReal(value); }
        }

        public override DbType DbType { get { return Inner.DbType; } set { Inner.DbType = value; } }
        public override ParameterDirection Direction { get { return Inner.Direction; } set { Inner.Direction = value; } }
        public override bool IsNullable { get { return Inner.IsNullable; } set { Inner.IsNullable = value; } }
        public override string ParameterName { get { return Inner.ParameterName; } set { Inner.ParameterName = value; } }
        public override int Size { get { return Inner.Size; } set { Inner.Size = value; } }
        public override string SourceColumn { get { return Inner.SourceColumn; } set { Inner.SourceColumn = value; } }
        public override bool SourceColumnNullMapping { get { return Inner.SourceColumnNullMapping; } set { Inner.SourceColumnNullMapping = value; } }
        public override DataRowVersion SourceVersion { get { return Inner.SourceVersion; } set { Inner.SourceVersion = value; } }
        public override object Value { get { return Inner.Value; } set { Inner.Value = value; } }
        public override void ResetDbType() { Inner.ResetDbType(); }

        public object Clone() { return new MySqlParameter((Real.MySqlParameter)Inner.Clone()); }
    }

    public sealed class MySqlParameterCollection : DbParameterCollection
    {
        private readonly Real.MySqlParameterCollection inner;
        private readonly System.Collections.Generic.List<MySqlParameter> items = new System.Collections.Generic.List<MySqlParameter>();

        internal MySqlParameterCollection(Real.MySqlParameterCollection inner) { this.inner = inner; }

        public override int Count { get { return items.Count; } }
        public override object SyncRoot { get { return ((ICollection)items).SyncRoot; } }

        public new MySqlParameter this[int index] { get { return items[index]; } set { SetParameter(index, value); } }
        /// <summary>
        /// A name that IndexOf cannot find gives -1, and the list then throws
        /// ArgumentOutOfRangeException. The connector instead throws ArgumentException saying that
        /// the parameter is not in the collection. GetParameter and SetParameter by name below hand
        /// the same -1 straight on to the lists.
        /// </summary>
        public new MySqlParameter this[string name] { get { return items[IndexOf(name)]; } set { SetParameter(name, value); } }

        public MySqlParameter Add(MySqlParameter value)
        {
            inner.Add(value.Inner);
            items.Add(value);
            return value;
        }

        public MySqlParameter Add(string parameterName, MySqlDbType dbType) { return Add(new MySqlParameter(parameterName, dbType)); }

        public MySqlParameter Add(string parameterName, MySqlDbType dbType, int size) { return Add(new MySqlParameter(parameterName, dbType, size)); }

        public MySqlParameter Add(string parameterName, MySqlDbType dbType, int size, string sourceColumn) { return Add(new MySqlParameter(parameterName, dbType, size, sourceColumn)); }

        public MySqlParameter AddWithValue(string parameterName, object value) { return Add(new MySqlParameter(parameterName, value)); }

        public override int Add(object value) { Add((MySqlParameter)value); return items.Count - 1; }

        public override void AddRange(Array values) { foreach (object o in values) Add(o); }

        public override void Clear() { inner.Clear(); items.Clear(); }

        public override bool Contains(object value) { return items.Contains(value as MySqlParameter); }

        public override bool Contains(string value) { return IndexOf(value) >= 0; }

        public override void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }

        public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }

        public override int IndexOf(object value) { return items.IndexOf(value as MySqlParameter); }

        public override int IndexOf(string parameterName)
        {
            for (int i = 0; i < items.Count; i++)
            {
                string n = items[i].ParameterName ?? "";
                if (string.Equals(n, parameterName, StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(n.TrimStart('@', '?'), (parameterName ?? "").TrimStart('@', '?'), StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        public override void Insert(int index, object value)
        {
            MySqlParameter p = (MySqlParameter)value;
            inner.Insert(index, p.Inner);
            items.Insert(index, p);
        }

        public override void Remove(object value)
        {
            MySqlParameter p = (MySqlParameter)value;
            inner.Remove(p.Inner);
            items.Remove(p);
        }

        public override void RemoveAt(int index) { inner.RemoveAt(index); items.RemoveAt(index); }

        public override void RemoveAt(string parameterName) { int i = IndexOf(parameterName); if (i >= 0) RemoveAt(i); }

        protected override DbParameter GetParameter(int index) { return items[index]; }

        protected override DbParameter GetParameter(string parameterName) { return items[IndexOf(parameterName)]; }

        protected override void SetParameter(int index, DbParameter value)
        {
            MySqlParameter p = (MySqlParameter)value;
            inner[index] = p.Inner;
            items[index] = p;
        }

        protected override void SetParameter(string parameterName, DbParameter value) { SetParameter(IndexOf(parameterName), value); }
    }

    public sealed class MySqlDataAdapter : DbDataAdapter
    {
        public MySqlDataAdapter() { }

        public MySqlDataAdapter(MySqlCommand selectCommand) { SelectCommand = selectCommand; }

        public MySqlDataAdapter(string selectCommandText, MySqlConnection connection) { SelectCommand = new MySqlCommand(selectCommandText, connection); }

        public MySqlDataAdapter(string selectCommandText, string selectConnString) { SelectCommand = new MySqlCommand(selectCommandText, new MySqlConnection(selectConnString)); }

        public new MySqlCommand SelectCommand { get { return (MySqlCommand)base.SelectCommand; } set { base.SelectCommand = value; } }
        public new MySqlCommand InsertCommand { get { return (MySqlCommand)base.InsertCommand; } set { base.InsertCommand = value; } }
        public new MySqlCommand UpdateCommand { get { return (MySqlCommand)base.UpdateCommand; } set { base.UpdateCommand = value; } }
        public new MySqlCommand DeleteCommand { get { return (MySqlCommand)base.DeleteCommand; } set { base.DeleteCommand = value; } }

        public event EventHandler<RowUpdatingEventArgs> RowUpdating;

        protected override void OnRowUpdating(RowUpdatingEventArgs value)
        {
            RowUpdating?.Invoke(this, value);
        }

        public override int Fill(DataSet dataSet) { return Hand.On(() => base.Fill(dataSet)); }
        public new int Fill(DataTable dataTable) { return Hand.On(() => base.Fill(dataTable)); }
        public override int Update(DataSet dataSet) { return Hand.On(() => base.Update(dataSet)); }
        public new int Update(DataTable dataTable) { return Hand.On(() => base.Update(dataTable)); }
    }

    public sealed class MySqlCommandBuilder : DbCommandBuilder
    {
        public MySqlCommandBuilder() { QuotePrefix = "`"; QuoteSuffix = "`"; }

        public MySqlCommandBuilder(MySqlDataAdapter adapter) : this() { DataAdapter = adapter; }

        public new MySqlDataAdapter DataAdapter { get { return (MySqlDataAdapter)base.DataAdapter; } set { base.DataAdapter = value; } }

        public new MySqlCommand GetInsertCommand() { return (MySqlCommand)base.GetInsertCommand(); }
        public new MySqlCommand GetUpdateCommand() { return (MySqlCommand)base.GetUpdateCommand(); }
        public new MySqlCommand GetDeleteCommand() { return (MySqlCommand)base.GetDeleteCommand(); }

        /// <summary>
        /// The body is empty in this stub. The connector's builder instead copies the column's
        /// provider type from the schema row into each parameter's MySqlDbType.
        /// </summary>
        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
        {
            // Types come from the values themselves, as in the real builder when the schema type is unknown.
        }

        protected override string GetParameterName(int parameterOrdinal) { return "@p" + parameterOrdinal; }
        protected override string GetParameterName(string parameterName) { return "@" + parameterName; }
        protected override string GetParameterPlaceholder(int parameterOrdinal) { return "@p" + parameterOrdinal; }

        protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
        {
            MySqlDataAdapter a = (MySqlDataAdapter)adapter;
            if (adapter == base.DataAdapter)
                a.RowUpdating -= OnRowUpdating;
            else
                a.RowUpdating += OnRowUpdating;
        }

        private void OnRowUpdating(object sender, RowUpdatingEventArgs e) { RowUpdatingHandler(e); }
    }

    public static class MySqlHelper
    {
        public static string EscapeString(string value) { return Real.MySqlHelper.EscapeString(value); }
    }

    public enum MySqlBulkLoaderConflictOption { None, Replace, Ignore }
    public enum MySqlBulkLoaderPriority { None, Low, Concurrent }

    public sealed class MySqlBulkLoader
    {
        private readonly Real.MySqlBulkLoader inner;
        private MySqlConnection connection;

        public MySqlBulkLoader(MySqlConnection connection)
        {
            this.connection = connection;
            inner = new Real.MySqlBulkLoader(connection != null ? connection.Inner : null);
        }

        public MySqlConnection Connection
        {
            get { return connection; }
            set { connection = value; inner.Connection = value != null ? value.Inner : null; }
        }

        public string TableName { get { return inner.TableName; } set { inner.TableName = value; } }
        public string FileName { get { return inner.FileName; } set { inner.FileName = value; } }
        public string FieldTerminator { get { return inner.FieldTerminator; } set { inner.FieldTerminator = value; } }
        public string LineTerminator { get { return inner.LineTerminator; } set { inner.LineTerminator = value; } }
        public char FieldQuotationCharacter { get { return inner.FieldQuotationCharacter; } set { inner.FieldQuotationCharacter = value; } }
        public bool FieldQuotationOptional { get { return inner.FieldQuotationOptional; } set { inner.FieldQuotationOptional = value; } }
        public char EscapeCharacter { get { return inner.EscapeCharacter; } set { inner.EscapeCharacter = value; } }
        public string LinePrefix { get { return inner.LinePrefix; } set { inner.LinePrefix = value; } }
        public int NumberOfLinesToSkip { get { return inner.NumberOfLinesToSkip; } set { inner.NumberOfLinesToSkip = value; } }
        public bool Local { get { return inner.Local; } set { inner.Local = value; } }
        public int Timeout { get { return inner.Timeout; } set { inner.Timeout = value; } }
        public string CharacterSet { get { return inner.CharacterSet; } set { inner.CharacterSet = value; } }
        public System.Collections.Generic.List<string> Columns { get { return inner.Columns; } }
        public System.Collections.Generic.List<string> Expressions { get { return inner.Expressions; } }

        public MySqlBulkLoaderConflictOption ConflictOption
        {
            get { return (MySqlBulkLoaderConflictOption)(int)inner.ConflictOption; }
            set { inner.ConflictOption = (Real.MySqlBulkLoaderConflictOption)(int)value; }
        }

        public MySqlBulkLoaderPriority Priority
        {
            get { return (MySqlBulkLoaderPriority)(int)inner.Priority; }
            set { inner.Priority = (Real.MySqlBulkLoaderPriority)(int)value; }
        }

        public int Load() { return Hand.On(() => inner.Load()); }
    }
}

namespace MySql.Data687.Types
{
    /// <summary>The 6.8.7 MySqlDateTime, holding the MySql.Data value.</summary>
    public struct MySqlDateTime : IComparable, IConvertible
    {
        private readonly MySql.Data.Types.MySqlDateTime inner;

        internal MySqlDateTime(MySql.Data.Types.MySqlDateTime inner) { this.inner = inner; }

        public MySqlDateTime(DateTime dt) { inner = new MySql.Data.Types.MySqlDateTime(dt); }

        public MySqlDateTime(int year, int month, int day, int hour, int minute, int second)
        {
            inner = new MySql.Data.Types.MySqlDateTime(year, month, day, hour, minute, second, 0);
        }

        public bool IsValidDateTime { get { return inner.IsValidDateTime; } }
        public bool IsNull { get { return inner.IsNull; } }
        public int Year { get { return inner.Year; } }
        public int Month { get { return inner.Month; } }
        public int Day { get { return inner.Day; } }
        public int Hour { get { return inner.Hour; } }
        public int Minute { get { return inner.Minute; } }
        public int Second { get { return inner.Second; } }
        public int Millisecond { get { return inner.Millisecond; } }
        public object Value { get { return inner.Value; } }

        public DateTime GetDateTime() { return inner.GetDateTime(); }
        public override string ToString() { return inner.ToString(); }
        public static explicit operator DateTime(MySqlDateTime val) { return val.GetDateTime(); }

        public int CompareTo(object obj) { return ((IComparable)inner).CompareTo(obj is MySqlDateTime m ? (object)m.inner : obj); }

        TypeCode IConvertible.GetTypeCode() { return TypeCode.DateTime; }
        bool IConvertible.ToBoolean(IFormatProvider provider) { throw new InvalidCastException(); }
        byte IConvertible.ToByte(IFormatProvider provider) { throw new InvalidCastException(); }
        char IConvertible.ToChar(IFormatProvider provider) { throw new InvalidCastException(); }
        DateTime IConvertible.ToDateTime(IFormatProvider provider) { return GetDateTime(); }
        decimal IConvertible.ToDecimal(IFormatProvider provider) { throw new InvalidCastException(); }
        double IConvertible.ToDouble(IFormatProvider provider) { throw new InvalidCastException(); }
        short IConvertible.ToInt16(IFormatProvider provider) { throw new InvalidCastException(); }
        int IConvertible.ToInt32(IFormatProvider provider) { throw new InvalidCastException(); }
        long IConvertible.ToInt64(IFormatProvider provider) { throw new InvalidCastException(); }
        sbyte IConvertible.ToSByte(IFormatProvider provider) { throw new InvalidCastException(); }
        float IConvertible.ToSingle(IFormatProvider provider) { throw new InvalidCastException(); }
        string IConvertible.ToString(IFormatProvider provider) { return ToString(); }
        object IConvertible.ToType(Type conversionType, IFormatProvider provider) { return Convert.ChangeType(GetDateTime(), conversionType, provider); }
        ushort IConvertible.ToUInt16(IFormatProvider provider) { throw new InvalidCastException(); }
        uint IConvertible.ToUInt32(IFormatProvider provider) { throw new InvalidCastException(); }
        ulong IConvertible.ToUInt64(IFormatProvider provider) { throw new InvalidCastException(); }
    }
}
