/*
 * Abstract settings and Load call shared by bulk loaders, so callers can configure and run a load
 * without knowing the connector behind it.
 */
namespace normeto.libs
{
    public abstract class DatabaseBulkLoader : DatabaseUtilBase
    {
        public abstract string TableName { get; set; }
        public abstract string FieldTerminator { get; set; }
        public abstract string LineTerminator { get; set; }
        public abstract string FileName { get; set; }
        public abstract int NumberOfLinesToSkip { get; set; }
        public abstract int Load();
    }
}
