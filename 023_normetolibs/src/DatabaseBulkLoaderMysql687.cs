/*
 * Forwards each DatabaseBulkLoader setting and Load straight to a MySqlBulkLoader from the 687
 * driver, and adds IDisposable so the loader's connection can be released along with the wrapper.
 */
using System;

using MySql.Data687.MySqlClient;

using VelteRix;

namespace normeto.libs
{
    public class DatabaseBulkLoaderMysql687 : DatabaseBulkLoader, IDisposable
    {
        /// <summary>
        /// Public and not readonly, and read on every property access, so a null loader makes each
        /// property and Load throw NullReferenceException.
        /// </summary>
        public MySqlBulkLoader bulkLoader;
        public DatabaseBulkLoaderMysql687(MySqlBulkLoader bulkLoader)
        {
            this.bulkLoader = bulkLoader;
        }
        public override string FieldTerminator
        {
            get
            {
                return bulkLoader.FieldTerminator;
            }
            set
            {
                bulkLoader.FieldTerminator = value;
            }
        }

        public override string FileName
        {
            get
            {
                return bulkLoader.FileName;
            }
            set
            {
                bulkLoader.FileName = value;
            }
        }

        public override string LineTerminator
        {
            get
            {
                return bulkLoader.LineTerminator;
            }
            set
            {
                bulkLoader.LineTerminator = value;
            }
        }

        public override int NumberOfLinesToSkip
        {
            get
            {
                return bulkLoader.NumberOfLinesToSkip;
            }
            set
            {
                bulkLoader.NumberOfLinesToSkip = value;
            }
        }

        public override string TableName
        {
            get
            {
                return bulkLoader.TableName;
            }
            set
            {
                bulkLoader.TableName = value;
            }
        }

        /// <summary>
        /// Disposes only bulkLoader.Connection through BasicUtilities.Dispose, not the loader
        /// itself, and does nothing when bulkLoader is null.
        /// </summary>
        public void Dispose()
        {
            if (this.bulkLoader != null)
            {
                VelteRix.BasicUtilities.Dispose(this.bulkLoader.Connection);
            }
        }

        /// <summary>
        /// Returns what MySqlBulkLoader.Load returns, the number of rows loaded.
        /// </summary>
        public override int Load()
        {
            return bulkLoader.Load();
        }
    }
}
