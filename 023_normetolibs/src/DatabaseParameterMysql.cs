/*
 * Adapts a single MySQL parameter from either MySql.Data or MySql.Data687 to the DatabaseParameter
 * abstraction by forwarding SourceColumn and Value to the wrapped parameter. Any number of
 * wrappers over the same parameter therefore read and write the same state. Each constructor also
 * tags the object with its connector type.
 */
namespace normeto.libs
{
    public class DatabaseParameterMysql : DatabaseParameter
    {
        MySql.Data.MySqlClient.MySqlParameter parameter;
        public MySql.Data.MySqlClient.MySqlParameter Parameter { get => parameter; }

        public DatabaseParameterMysql(MySql.Data.MySqlClient.MySqlParameter parameter) : base()
        {
            connectorType = SqlHandler.ConnectorType.MySql;
            this.parameter = parameter;
        }

        public override string SourceColumn { get => parameter.SourceColumn; set => parameter.SourceColumn =  value; }
        public override object Value { get => parameter.Value; set => parameter.Value =  value; }
    }

    public class DatabaseParameterMysql687 : DatabaseParameter
    {
        MySql.Data687.MySqlClient.MySqlParameter parameter;
        public MySql.Data687.MySqlClient.MySqlParameter Parameter { get => parameter; }

        public DatabaseParameterMysql687(MySql.Data687.MySqlClient.MySqlParameter parameter) : base()
        {
            // Tagged as MySql687, whereas the MySql.Data wrapper above uses MySql.
            connectorType = SqlHandler.ConnectorType.MySql687;
            this.parameter = parameter;
        }

        public override string SourceColumn { get => parameter.SourceColumn; set => parameter.SourceColumn = value; }
        public override object Value { get => parameter.Value; set => parameter.Value = value; }
    }

}
