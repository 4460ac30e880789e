/*
 * Gives callers one adapter shape for filling, updating and reading schema from DataSets and
 * DataTables, with one implementation for each MySQL client library. Each concrete class wraps
 * that library's MySqlDataAdapter and passes Fill, Update and FillSchema straight through. Which
 * wrapper a concrete adapter holds depends on the constructor: a select text plus a connection
 * wrapper, or a command wrapper. Dispose releases whatever was held, so the adapter owns the
 * connection or command it was given.
 */
#region

using System;
using System.Data;
using VelteRix;
using MySql.Data.MySqlClient;
 

using System.Data.Common;
using System.Data.SqlClient;
using BRIBERO;
using GaldeRel;
using Microsoft.Win32;

#endregion

namespace normeto.libs {
    /// <summary>
    /// Shared contract; DatabaseConnectionProp exposes the connection only when an implementation
    /// was built from one.
    /// </summary>
    public abstract class DatabaseDataAdapter : DatabaseUtilBase, IDisposable {
        public abstract DatabaseConnection DatabaseConnectionProp { get; }

        public abstract void Dispose();

        public abstract void Fill(DataSet dataSet);
        public abstract void Fill(DataSet dataSet, string srcTable);
        public abstract int Fill(DataTable dataTable);
        public abstract int Update(DataTable dataTable);
        public abstract DataTable FillSchema(DataTable dataTable, SchemaType schemaType);
    } //class DatabaseDataAdapter

    public class DatabaseDataAdapterMySql : DatabaseDataAdapter {
        /// <summary>
        /// Set only by the select-text constructor; after the command constructor it stays null,
        /// and so does DatabaseConnectionProp.
        /// </summary>
        public DatabaseConnectionMySql mysqlDatabaseConnection;
        public DatabaseCommandMySql mysqlDatabaseCommand;
        public MySqlDataAdapter dataAdapter;

        public override DatabaseConnection DatabaseConnectionProp {
            get {
                return mysqlDatabaseConnection;
            }
        } //DatabaseConnectionProp

        public DatabaseDataAdapterMySql(string selectCommandText, DatabaseConnectionMySql mysqlDatabaseConnection) {
            connectorType = SqlHandler.ConnectorType.MySql;
            this.mysqlDatabaseConnection = mysqlDatabaseConnection;
            // Uses the raw connection inside the wrapper, so that wrapper must already hold a
            // connection for fills to work.
            dataAdapter = new MySqlDataAdapter(selectCommandText, mysqlDatabaseConnection.MySqlConnection);
        } //DatabaseDataAdapter

        public DatabaseDataAdapterMySql(DatabaseCommandMySql mysqlDatabaseCommand) {
            connectorType = SqlHandler.ConnectorType.MySql;
            this.mysqlDatabaseCommand = mysqlDatabaseCommand;
            dataAdapter = new MySqlDataAdapter(mysqlDatabaseCommand.Command);
        } //DatabaseDataAdapter

        /// <summary>
        /// Disposes the connection wrapper, command wrapper and adapter, each in its own try, so
        /// one failure does not stop the rest; a connection passed in cannot be reused afterwards.
        /// </summary>
        public override void Dispose() {
            if (mysqlDatabaseConnection != null) {
                try {
                    mysqlDatabaseConnection.Dispose();
                } //try

                catch (Exception e) {
                }
            } //if

            if (mysqlDatabaseCommand != null) {
                try {
                    mysqlDatabaseCommand.Dispose();
                } //try

                catch (Exception e) {
                }
            } //if

            if (dataAdapter != null) {
                try {
                    dataAdapter.Dispose();
                } //try

                catch (Exception e) {
                }
            } //if
        } //Dispose

        /// <summary>
        /// Each get builds a new wrapper around the adapter's current insert command; set stores
        /// only the inner command, and a null value throws.
        /// </summary>
        public DatabaseCommandMySql InsertCommand {
            get {
                return new DatabaseCommandMySql(dataAdapter.InsertCommand);
            } //get

            set {
                dataAdapter.InsertCommand = value.Command;
            } //set
        } //InsertCommand

        /// <summary>
        /// The Fill, Update and FillSchema members below pass straight to the wrapped adapter,
        /// which opens and closes the connection around a fill when it finds it closed.
        /// </summary>
        public override void Fill(DataSet dataSet) {
            dataAdapter.Fill(dataSet);
        } //Fill

        public override void Fill(DataSet dataSet, string srcTable) {
            dataAdapter.Fill(dataSet, srcTable);
        } //Fill

        public override int Fill(DataTable dataTable) {
            return dataAdapter.Fill(dataTable);
        } //Fill

        public override int Update(DataTable dataTable) {
            return dataAdapter.Update(dataTable);
        } //Update

        public override DataTable FillSchema(DataTable dataTable, SchemaType schemaType) {
            return dataAdapter.FillSchema(dataTable, schemaType);
        } //FillSchema
    } //DatabaseDataAdapterMySql

    /// <summary>
    /// Same pattern as the class above, bound to the MySql.Data687 client types.
    /// </summary>
    public class DatabaseDataAdapterMySql687 : DatabaseDataAdapter {
        public DatabaseConnectionMySql687 mysqlDatabaseConnection;
        public DatabaseCommandMySql687 mysqlDatabaseCommand;
        public MySql.Data687.MySqlClient.MySqlDataAdapter dataAdapter;

        public override DatabaseConnection DatabaseConnectionProp {
            get {
                return mysqlDatabaseConnection;
            }
        } //DatabaseConnectionProp

        public DatabaseDataAdapterMySql687(string selectCommandText, DatabaseConnectionMySql687 mysqlDatabaseConnection) {
            connectorType = SqlHandler.ConnectorType.MySql687;
            this.mysqlDatabaseConnection = mysqlDatabaseConnection;
            // Uses the connection wrapped by DatabaseConnectionMySql687, which is null when that
            // wrapper holds no connection of this client's type.
            dataAdapter = new MySql.Data687.MySqlClient.MySqlDataAdapter(selectCommandText, mysqlDatabaseConnection.MySqlConnection);
        } //DatabaseDataAdapter

        public DatabaseDataAdapterMySql687(DatabaseCommandMySql687 mysqlDatabaseCommand) {
            connectorType = SqlHandler.ConnectorType.MySql;
            this.mysqlDatabaseCommand = mysqlDatabaseCommand;
            dataAdapter = new MySql.Data687.MySqlClient.MySqlDataAdapter(mysqlDatabaseCommand.Command);
            // Fetches the command's connection through getConnection_localDb_2, which may retry,
            // prompt the user or return null, and assigns it to the select command.
            dataAdapter.SelectCommand.Connection = (MySql.Data687.MySqlClient.MySqlConnection)mysqlDatabaseCommand.Connection.getConnection_localDb_2();
        } //DatabaseDataAdapter

        /// <summary>
        /// Same disposal order and error swallowing as the other adapter: connection wrapper, then
        /// command wrapper, then adapter.
        /// </summary>
        public override void Dispose() {
            if (mysqlDatabaseConnection != null) {
                try {
                    mysqlDatabaseConnection.Dispose();
                } //try

                catch (Exception e) {
                }
            } //if

            if (mysqlDatabaseCommand != null) {
                try {
                    mysqlDatabaseCommand.Dispose();
                } //try

                catch (Exception e) {
                }
            } //if

            if (dataAdapter != null) {
                try {
                    dataAdapter.Dispose();
                } //try

                catch (Exception e) {
                }
            } //if
        } //Dispose

        /// <summary>
        /// As in the other adapter, each get returns a new wrapper and set unwraps the given
        /// command.
        /// </summary>
        public DatabaseCommandMySql687 InsertCommand {
            get {
                return new DatabaseCommandMySql687(dataAdapter.InsertCommand);
            } //get

            set {
                dataAdapter.InsertCommand = value.Command;
            } //set
        } //InsertCommand

        /// <summary>
        /// Pure pass-throughs; any error from the client library reaches the caller unchanged.
        /// </summary>
        public override void Fill(DataSet dataSet) {
            dataAdapter.Fill(dataSet);
        } //Fill

        public override void Fill(DataSet dataSet, string srcTable) {
            dataAdapter.Fill(dataSet, srcTable);
        } //Fill

        public override int Fill(DataTable dataTable) {
            return dataAdapter.Fill(dataTable);
        } //Fill

        public override int Update(DataTable dataTable) {
            return dataAdapter.Update(dataTable);
        } //Update

        public override DataTable FillSchema(DataTable dataTable, SchemaType schemaType) {
            return dataAdapter.FillSchema(dataTable, schemaType);
        } //FillSchema
    } //DatabaseDataAdapterMySql687
} //Namespace
