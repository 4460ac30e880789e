/*
 * Wraps a 687-driver MySqlCommandBuilder around an adapter wrapper's inner data adapter and
 * returns its insert command as a DatabaseCommandMySql687.
 */
namespace normeto.libs
{
    public class DatabaseCommandBuilderMysql687 : DatabaseCommandBuilder
    {
        private MySql.Data687.MySqlClient.MySqlCommandBuilder commandBuilder;

        public DatabaseCommandBuilderMysql687(DatabaseDataAdapterMySql687 databaseDataAdapter)
        {
            this.connectorType = SqlHandler.ConnectorType.MySql687;
            this.commandBuilder = new MySql.Data687.MySqlClient.MySqlCommandBuilder(databaseDataAdapter.dataAdapter);
        }

        public DatabaseCommandMySql687 GetInsertCommand()
        {
            // Each call builds a new wrapper around whatever the driver's GetInsertCommand
            // returns.
            return new DatabaseCommandMySql687(this.commandBuilder.GetInsertCommand());
        }
    }
}
