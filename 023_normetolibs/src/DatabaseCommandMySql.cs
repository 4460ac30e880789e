/*
 * Adapts the MySql.Data MySqlCommand to DatabaseCommand. Text, timeout, row source and execute
 * calls forward to the inner command, and readers come back wrapped in DatabaseReaderMySql.
 * Connection keeps the wrapper and the driver command pointing at the same connection. Dispose
 * disposes both the inner command and the assigned DatabaseConnection, so the command owns
 * whatever connection is set on it.
 */
using System;
using System.Data;

using VelteRix;

namespace normeto.libs
{
    public class DatabaseCommandMySql : DatabaseCommand, IDisposable
    {
        private MySql.Data.MySqlClient.MySqlCommand command;

        public override DatabaseConnection Connection
        {
            get { return this.databaseConnection; }
            set
            {
                databaseConnection = value;
                // Only a DatabaseConnectionMySql with a non-null inner connection is passed down;
                // any other value, including null, clears the driver command's connection while
                // the wrapper still stores the value.
                if (command != null && value != null && value is DatabaseConnectionMySql && (value as DatabaseConnectionMySql).MySqlConnection != null)
                {
                    command.Connection = (value as DatabaseConnectionMySql).MySqlConnection;
                }
                else if (command != null)
                {
                    command.Connection = null;
                }
            }
        }

        public MySql.Data.MySqlClient.MySqlCommand Command { get { return command; } }
        /// <summary>
        /// Builds a new wrapper over the same command.Parameters on each read, so parameters added
        /// through one wrapper show up in the next.
        /// </summary>
        public DatabaseParameterCollectionMysql Parameters { get { return new DatabaseParameterCollectionMysql(command.Parameters); } }

        public DatabaseCommandMySql()
        {
            connectorType = SqlHandler.ConnectorType.MySql;
            command = new MySql.Data.MySqlClient.MySqlCommand();
        }
        public DatabaseCommandMySql(MySql.Data.MySqlClient.MySqlCommand command)
        {
            connectorType = SqlHandler.ConnectorType.MySql;
            this.command = command;
        }
        public DatabaseCommandMySql(string cmdText, DatabaseConnectionMySql connection)
        {
            connectorType = SqlHandler.ConnectorType.MySql;
            // Here command is still null, so the setter only records the wrapper; the
            // MySqlConnection reaches the driver through the constructor call below.
            this.Connection = connection;
            command = new MySql.Data.MySqlClient.MySqlCommand(cmdText, connection.MySqlConnection);
        }
        public override int CommandTimeout
        {
            get { return this.command.CommandTimeout; }
            set
            {
                this.command.CommandTimeout = value;
            }
        }
        public override string CommandText { get { return command.CommandText; } set { command.CommandText = value; } }
        public override UpdateRowSource UpdatedRowSource { get { return command.UpdatedRowSource; } set { command.UpdatedRowSource = value; } }
        /// <summary>
        /// Both get and set throw NotSupportedException.
        /// </summary>
        public override bool EnableCaching { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public override void Dispose()
        {
            if (command != null)
            {
                try { command.Dispose(); }
                catch (Exception) { }
            }
            if (databaseConnection != null)
            {
                try { databaseConnection.Dispose(); }
                catch (Exception) { }
            }

        }
        public override void Cancel()
        {
            // Cancel failures are swallowed, so callers get no signal when cancelling fails.
            try { command.Cancel(); }
            catch (Exception) { }
        }
        public override object ExecuteScalar()
        {
            return command.ExecuteScalar();
        }
        public override int ExecuteNonQuery()
        {
            return command.ExecuteNonQuery();
        }
        public override void runQuery()
        {
            command.ExecuteReader();
        }

        public override DatabaseReader ExecuteReader()
        {
            return new DatabaseReaderMySql(command.ExecuteReader());
        }

        public override DatabaseReader ExecuteReader(CommandBehavior behavior)
        {
            return new DatabaseReaderMySql(command.ExecuteReader(behavior));
        }
    }
}
