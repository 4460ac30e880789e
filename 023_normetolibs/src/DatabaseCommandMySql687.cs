/*
 * Adapts the 687-driver MySqlCommand to DatabaseCommand. Settings and execute calls forward to the
 * inner command, and readers are wrapped in DatabaseReaderMySql687. Connection keeps the wrapper
 * and the driver command on the same connection. Dispose disposes the inner command and any
 * assigned DatabaseConnection, ignoring failures in each.
 */
using System;
using System.Data;

using VelteRix;

namespace normeto.libs
{
    public class DatabaseCommandMySql687 : DatabaseCommand, IDisposable
    {
        private MySql.Data687.MySqlClient.MySqlCommand command;

        public override DatabaseConnection Connection
        {
            get { return this.databaseConnection; }
            set
            {
                databaseConnection = value;
                // Only a DatabaseConnectionMySql687 with a non-null inner connection is passed
                // down; any other value, including null, clears the driver command's connection
                // while the wrapper still stores the value.
                if (command != null && value != null && value is DatabaseConnectionMySql687 && (value as DatabaseConnectionMySql687).MySqlConnection != null)
                {
                    command.Connection = (value as DatabaseConnectionMySql687).MySqlConnection;
                }
                else if (command != null)
                {
                    command.Connection = null;
                }
            }
        }

        public MySql.Data687.MySqlClient.MySqlCommand Command { get { return command; } }
        /// <summary>
        /// Builds a new wrapper over the same command.Parameters on each read, so parameters added
        /// through one wrapper show up in the next.
        /// </summary>
        public DatabaseParameterCollectionMysql687 Parameters { get { return new DatabaseParameterCollectionMysql687(command.Parameters); } }

        public DatabaseCommandMySql687()
        {
            connectorType = SqlHandler.ConnectorType.MySql687;
            command = new MySql.Data687.MySqlClient.MySqlCommand();
        }
        public DatabaseCommandMySql687(MySql.Data687.MySqlClient.MySqlCommand command)
        {
            connectorType = SqlHandler.ConnectorType.MySql687;
            this.command = command;
        }
        public DatabaseCommandMySql687(string cmdText, DatabaseConnectionMySql687 connection)
        {
            connectorType = SqlHandler.ConnectorType.MySql687;
            // Only the driver command receives the connection here; the wrapper's Connection stays
            // null until set, so Dispose leaves this connection alone.
            command = new MySql.Data687.MySqlClient.MySqlCommand(cmdText, connection.MySqlConnection);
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
        /// Forwards both ways to the driver command, whereas the MySql.Data wrapper throws here.
        /// </summary>
        public override bool EnableCaching { get { return command.EnableCaching; } set { command.EnableCaching = value; } }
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
            // Exceptions from the driver's Cancel reach the caller; CommandCanceler wraps its call
            // in a try.
            command.Cancel();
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
            return new DatabaseReaderMySql687(command.ExecuteReader());
        }

        public override DatabaseReader ExecuteReader(CommandBehavior behavior)
        {
            return new DatabaseReaderMySql687(command.ExecuteReader(behavior));
        }
    }
}
