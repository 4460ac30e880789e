/*
 * MySql.Data bulk loader with no working members: the constructor always throws a plain Exception,
 * so no instance can be created, and each property accessor and Load throw NotSupportedException.
 */
using System;

namespace normeto.libs
{
    public class DatabaseBulkLoaderMysql : DatabaseBulkLoader
    {
        public DatabaseBulkLoaderMysql()
        {
            // Throwing here means any code path that picks this type fails at construction, before
            // a property is touched.
            throw new Exception();
        }
        public override string FieldTerminator
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public override string FileName
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public override string LineTerminator
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public override int NumberOfLinesToSkip
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public override string TableName
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Load throws as well, so this class never returns a row count.
        /// </summary>
        public override int Load()
        {
            throw new NotSupportedException();
        }
    }
}
