/*
 * Wraps MySQL parameter collections from two client libraries, MySql.Data and MySql.Data687,
 * behind the common DatabaseParameterCollection indexer so callers can read and replace parameters
 * as DatabaseParameter objects. Each collection class holds the library's own collection. On every
 * index read, Add call or enumeration step it returns a fresh DatabaseParameterMysql or
 * DatabaseParameterMysql687 around the underlying parameter, so edits made through that wrapper
 * reach the shared parameter. Enumeration goes through a matching IEnumerator class that walks the
 * same collection by position.
 */
using normeto.opti.utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;

namespace normeto.libs
{
    //Abstract: Has MySQL implementation, but others if we move to Linq, for example, in the future
    public abstract class DatabaseParameterCollection
        : DatabaseUtilBase
    {

        /// <summary>
        /// In both MySQL subclasses below, a read returns a new wrapper each time rather than a
        /// cached one, so two reads of the same index give distinct objects over one parameter.
        /// </summary>
        public abstract DatabaseParameter this[int index] { get; set; }
    }

    public class DatabaseParameterCollectionMysql : DatabaseParameterCollection, IEnumerable
    {
        /// <summary>
        /// The library collection is passed in, not created here, so changes made through this
        /// class are visible to anything else holding that same collection.
        /// </summary>
        MySql.Data.MySqlClient.MySqlParameterCollection parameterCollection;
        public MySql.Data.MySqlClient.MySqlParameterCollection ParameterCollection { get => parameterCollection; }

        #region Abstract Inheritance
        public DatabaseParameterCollectionMysql(MySql.Data.MySqlClient.MySqlParameterCollection parameterCollection) : base()
        {
            connectorType = SqlHandler.ConnectorType.MySql;
            this.parameterCollection = parameterCollection;
        }

        public override DatabaseParameter this[int index]
        {
            get { return new DatabaseParameterMysql(parameterCollection[index]); }
            // The setter casts the incoming value to DatabaseParameterMysql, so passing any other
            // subclass, such as DatabaseParameterMysql687, throws InvalidCastException, and a null
            // value fails when Parameter is read.
            set { parameterCollection[index] = ((DatabaseParameterMysql)(object)value).Parameter; }
        }

        public DatabaseParameterMysql Add(DatabaseParameterMysql parameter)
        {
            // Adds the inner MySqlParameter, then wraps what the library's Add returns, so the
            // caller gets a new wrapper object rather than the one passed in.
            return new DatabaseParameterMysql(parameterCollection.Add(parameter.Parameter));
        }
        public DatabaseParameterMysql Add(string parameterName, MySql.Data.MySqlClient.MySqlDbType mySqlDbType)
        {
            return new DatabaseParameterMysql(parameterCollection.Add(parameterName, mySqlDbType));
        }

        #endregion
        public IEnumerator GetEnumerator()
        {
            return new DatabaseParameterCollectionMysqlEnum(parameterCollection);
        }
    }

    public class DatabaseParameterCollectionMysql687 : DatabaseParameterCollection, IEnumerable
    {
        MySql.Data687.MySqlClient.MySqlParameterCollection parameterCollection;
        public MySql.Data687.MySqlClient.MySqlParameterCollection ParameterCollection { get => parameterCollection; }

        #region Abstract Inheritance
        public DatabaseParameterCollectionMysql687(MySql.Data687.MySqlClient.MySqlParameterCollection parameterCollection) : base()
        {
            connectorType = SqlHandler.ConnectorType.MySql;
            this.parameterCollection = parameterCollection;
        }

        public override DatabaseParameter this[int index]
        {
            get { return new DatabaseParameterMysql687(parameterCollection[index]); }
            // Same cast rule as the MySql.Data version: only a DatabaseParameterMysql687 is
            // accepted here.
            set { parameterCollection[index] = ((DatabaseParameterMysql687)(object)value).Parameter; }
        }

        public DatabaseParameterMysql687 Add(DatabaseParameterMysql687 parameter) => new DatabaseParameterMysql687(parameterCollection.Add(parameter.Parameter));
        /// <summary>
        /// Unlike the MySql.Data variant, this class offers AddWithValue instead of Add by name and
        /// type, so no MySqlDbType is passed in.
        /// </summary>
        public DatabaseParameterMysql687 AddWithValue(string parameterName, object value)
        {
            return new DatabaseParameterMysql687(parameterCollection.AddWithValue(parameterName, value));
        }

        #endregion
        public IEnumerator GetEnumerator()
        {
            return new DatabaseParameterCollectionMysql687Enum(parameterCollection);
        }
    }

    #region Enum:
    public class DatabaseParameterCollectionMysqlEnum : IEnumerator
    {
        private MySql.Data.MySqlClient.MySqlParameterCollection parameterCollection;
        /// <summary>
        /// Starts before the first item, so MoveNext must be called once before Current is read.
        /// </summary>
        int position = -1;

        public DatabaseParameterCollectionMysqlEnum(MySql.Data.MySqlClient.MySqlParameterCollection parameterCollection)
        {
            this.parameterCollection = parameterCollection;
        }


        // Declare the Current property on the IEnumerator interface:
        public object Current => new DatabaseParameterMysql(parameterCollection[position]);

        // Declare the MoveNext method required by IEnumerator:
        public bool MoveNext()
        {
            // Increment first, then compare with Count: with three parameters MoveNext returns
            // true at positions 0, 1 and 2 and false at 3, and on an empty collection the first
            // call returns false.
            position++;
            return (position < parameterCollection.Count);
        }

        // Declare the Reset method required by IEnumerator:
        public void Reset()
        {
            position = -1;
        }
    }

    public class DatabaseParameterCollectionMysql687Enum : IEnumerator
    {
        private MySql.Data687.MySqlClient.MySqlParameterCollection parameterCollection;
        /// <summary>
        /// Mirrors DatabaseParameterCollectionMysqlEnum for the MySql.Data687 collection; -1 again
        /// means before the first parameter.
        /// </summary>
        int position = -1;

        public DatabaseParameterCollectionMysql687Enum(MySql.Data687.MySqlClient.MySqlParameterCollection parameterCollection)
        {
            this.parameterCollection = parameterCollection;
        }


        // Declare the Current property on the IEnumerator interface:
        public object Current => new DatabaseParameterMysql687(parameterCollection[position]);

        // Declare the MoveNext method required by IEnumerator:
        public bool MoveNext()
        {
            position++;
            return (position < parameterCollection.Count);
        }

        // Declare the Reset method required by IEnumerator:
        public void Reset()
        {
            position = -1;
        }
    }
    #endregion
}
