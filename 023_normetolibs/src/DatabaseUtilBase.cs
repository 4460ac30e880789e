/*
 * Abstract base that only stores a connector type for subclasses to set.
 */
using MySql.Data687.MySqlClient;

namespace normeto.libs
{
    public abstract class DatabaseUtilBase
    {
        protected SqlHandler.ConnectorType connectorType;

        public DatabaseUtilBase()
        {
        }
    }
}
