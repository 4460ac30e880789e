/*
 * Wraps a MySqlCommandBuilder around an adapter wrapper's inner data adapter and hands back its
 * generated insert command as a DatabaseCommandMySql.
 */
namespace normeto.libs
{
    public class DatabaseCommandBuilderMysql : DatabaseCommandBuilder
    {
        private MySql.Data.MySqlClient.MySqlCommandBuilder commandBuilder;

        public DatabaseCommandBuilderMysql(DatabaseDataAdapterMySql databaseDataAdapter)
        {
            this.connectorType = SqlHandler.ConnectorType.MySql;
            // Reads databaseDataAdapter.dataAdapter directly, so a null adapter argument fails
            // here.
            this.commandBuilder = new MySql.Data.MySqlClient.MySqlCommandBuilder(databaseDataAdapter.dataAdapter);
        }

        public DatabaseCommandMySql GetInsertCommand()
        {
            return new DatabaseCommandMySql(this.commandBuilder.GetInsertCommand());
        }
    }
}
