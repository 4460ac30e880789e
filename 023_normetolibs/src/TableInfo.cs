/*
 * Stores and loads one record per named table in the SQL table "table_info": its name, an optional
 * start number and a current number. Rows are mapped to fields through a column list that is built
 * once and shared by every instance. getDerivedSqlValues supplies column values for select, insert
 * and update, and setMemberFromSqlValue writes each fetched column back into a field. Fields not
 * handled here fall through to the NORMETOObject base. Equality checks the three persisted fields
 * and then the base state, and the nested comparers sort by table name, optionally after database
 * location and external database.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;

using normeto.opti.utilities;
using static normeto.libs.NORMETO_SSH_DB;

namespace normeto.libs {
    public class TableInfo : NORMETOObject {
        /// <summary>
        /// The table name works as the primary key: primaryKeyIsSet tests it and IdListDerived
        /// builds the single identifier from it.
        /// </summary>
        [XmlIgnore]
        public string tableName;
        /// <summary>
        /// Nullable, so a record can have no start number; null is stored as is and counts as equal
        /// to another null in Equals.
        /// </summary>
        [XmlIgnore]
        public Int64? startTableNumber;
        [XmlIgnore]
        public Int64 currTableNumber;
        /// <summary>
        /// Unlike the other fields, rowCount has no SQL column and is not touched by Copy or
        /// Equals, so it lives only in memory.
        /// </summary>
        [XmlIgnore]
        public Int64 rowCount;

        /// <summary>
        /// Shared cache filled by SqlColumnListStatic and guarded by sqlColumnList_isInit and
        /// sqlColumnList_lockObj.
        /// </summary>
        [NonSerialized][XmlIgnore]
        static List<SqlColumn> sqlColumnList;

        public TableInfo() {}
        /// <summary>
        /// Location and external database go to the base; startTableNumber stays null until set or
        /// loaded.
        /// </summary>
        public TableInfo( RensaFen.DatabaseLocation dbLoc ,
                          ExternalDB ? externalDb, 
                          string tableName = null,
                          Int64 currTableNumber = 0 ) : base( dbLoc, externalDb ) {
            this.tableName = tableName;
            this.currTableNumber = currTableNumber;
        }

        /// <summary>
        /// Returns a new one-element list on each get, holding an Id-type identifier made from
        /// tableName, which may be null.
        /// </summary>
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get {
                List<NORMETOObjectIdentifier> tmpIdList = new List<NORMETOObjectIdentifier>();

                tmpIdList.Add( new NORMETOObjectIdentifier( 
                    NORMETOObjectIdentifier.Type.Id, tableName ) );

                return tmpIdList;
            }
        }
        /// <summary>
        /// Sources that are null or not a TableInfo are ignored without error; otherwise the id is
        /// copied and no partial clone is made.
        /// </summary>
        public override void Copy( NORMETOObject source ) {
            if( source == null || !( source is TableInfo ) ) {
                return;
            }
            Copy( (TableInfo) source, true, false );
        }
        public override void Copy( NORMETOObject source, 
                                   bool copyId, bool partialClone ) {
            if( source == null || !( source is TableInfo ) ) {
                return;
            }
            Copy( (TableInfo) source, copyId, partialClone );
        }
        /// <summary>
        /// Copies the three persisted fields first, then lets the base copy its own state under the
        /// given flags.
        /// </summary>
        public void Copy( TableInfo source, bool copyId, bool partialClone ) {
            if( source == null ) { return; }

            tableName                      = source.tableName;
            startTableNumber               = source.startTableNumber;
            currTableNumber                = source.currTableNumber;

            BaseCopy( source, copyId, partialClone );
        }
        public override bool Equals( object obj ) {
            if( obj == null || !( obj is TableInfo ) ) {
                return false;
            }
            return ( (TableInfo) this ).Equals((TableInfo) obj );
        }
        public bool Equals( TableInfo other ) {
            if( other == null ) { return false; }
            return TableInfo.Equals( this, other );
        }
        /// <summary>
        /// Two nulls are equal and exactly one null is unequal. Then fields are compared in order:
        /// tableName with ordinal string.Equals, the nullable start number and the current number,
        /// and finally the base state.
        /// </summary>
        public new static bool Equals( TableInfo a, TableInfo b ) {
            if( a == null && b == null ) { return true; }
            else if( a == null && b != null ||
                     a != null && b == null )        { return false; }

            if     ( !string.Equals( a.tableName, b.tableName ) ) { return false; }
            else if( !object.Equals( a.startTableNumber, 
                                     b.startTableNumber ) )       { return false; }
            else if( !object.Equals( a.currTableNumber, 
                                     b.currTableNumber ) )        { return false; }
            else { return NORMETOObject.Equals( a, b ); }
        }
        /// <summary>
        /// The hash comes only from the base; this class's own fields do not feed it.
        /// </summary>
        public override int GetHashCode() {
            return BaseGetHashCode();
        }

        public override string TableName {
            get{ return "table_info"; } }
        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic {
            get {
                // The flag is tested before and again inside the lock, so only the first thread
                // builds the list while others wait and then reuse it.
                if( !sqlColumnList_isInit ) {
                    lock( sqlColumnList_lockObj ) {
                        if( !sqlColumnList_isInit ) {
                            sqlColumnList = new List<SqlColumn>();

                // Base columns come first, then this table's three columns, all in one list before
                // sorting.
                sqlColumnList.AddRange( NORMETOObject.SqlColumnBaseListStatic );
                sqlColumnList.AddRange(
                    new List<SqlColumn>() {
                        new SqlColumn( "table_name",
                                       SqlColumn.DataType.String        ),
                        new SqlColumn( "start_table_number",
                                       SqlColumn.DataType.Int64         ),
                        new SqlColumn( "table_number",
                                       SqlColumn.DataType.Int64         )
                                  }
                    );

                // Sorted by name so that all later name lookups, here and in getDerivedSqlValues,
                // use the same comparer the list is ordered by.
                ValneVo.Sort<SqlColumn>( ref sqlColumnList,
                    SqlColumn.CompareName() );

                int? colIndex = null;

                // Drops the base columns named id and xml from this table's list, so they are not
                // part of the mapped columns.
                ValneVo.SearchList_GetFirstMatching<SqlColumn>
                    ( new SqlColumn( "id" ),
                      sqlColumnList, SqlColumn.CompareName(), false,
                      out colIndex );
                ValneVo.RemoveAt<SqlColumn>
                    ( sqlColumnList, colIndex );

                ValneVo.SearchList_GetFirstMatching<SqlColumn>
                    ( new SqlColumn( "xml" ),
                      sqlColumnList, SqlColumn.CompareName(), false,
                      out colIndex );
                ValneVo.RemoveAt<SqlColumn>
                    ( sqlColumnList, colIndex );
                
                                // Set only after the list is complete, so no thread returns a
                                // half-built list through the unlocked check.
                                sqlColumnList_isInit = true;
                            }
                        }
                    }
                return sqlColumnList;
            }
        }
        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList {
            get{ return SqlColumnListStatic; } }
        public override void setMemberFromSqlValue( SqlColumn col,
                                                    SqlColumnValue colVal ) {
            // A null value returns early and leaves the field unchanged, so a null
            // start_table_number never overwrites a previously set one.
            if( colVal.value == null ) {
                return;
            }

            // Column names map to fields, and the casts expect a string for table_name and Int64
            // values for the two numbers. Any other name is handed to the base.
            switch( col.name ) {
                case "table_name":
                    tableName = (string) colVal.value;
                    break;
                case "start_table_number":
                    startTableNumber = (Int64?) colVal.value;
                    break;
                case "table_number":
                    currTableNumber = (Int64) colVal.value;
                    break;
                default:
                    setBaseMemberFromSqlValue( col, colVal );
                    break;
            }
        }
        /// <summary>
        /// Fills queryCondColl with this object's column values for the given action. For example,
        /// Select with idNotIncluded false adds nothing, Select with idNotIncluded true adds
        /// table_name only if it is non-empty, and Update with name "x" adds table_name,
        /// start_table_number and table_number.
        /// </summary>
        public override void getDerivedSqlValues( 
            SqlHandler.SqlActionType sqlActionType,
            ref SqlQueryConditionCollection queryCondColl,
            bool forceAll = false, bool idNotIncluded = false ) {
            SqlColumn col = null;

            // Passed by ref, so a collection created here is visible to the caller.
            if( queryCondColl == null ) {
                queryCondColl = new SqlQueryConditionCollection();
            }

            if( ( sqlActionType.Equals( SqlHandler.SqlActionType.Select ) &&
                  idNotIncluded ) || 
                  sqlActionType.Equals( SqlHandler.SqlActionType.Insert ) ||
                  sqlActionType.Equals( SqlHandler.SqlActionType.Update ) ) {
                bool tableNameIsSet = true;

                if( string.IsNullOrEmpty( tableName ) ) { tableNameIsSet = false; }

                // Insert and update cannot proceed without a table name and throw a plain
                // Exception; a select only skips the column.
                if( ( sqlActionType.Equals( SqlHandler.SqlActionType.Insert ) ||
                      sqlActionType.Equals( SqlHandler.SqlActionType.Update ) ) &&
                    !tableNameIsSet ) {
                    throw new Exception();
                }

                if( tableNameIsSet ) {
                    col  = ValneVo.SearchList_GetFirstMatching<SqlColumn>
                               ( new SqlColumn( "table_name" ), 
                                 SqlColumnList, SqlColumn.CompareName() );
                    queryCondColl.setColumn( new SqlQueryCondition(
                        new SqlColumnValue( col, tableName ) ) );
                }
            }
            
            if( sqlActionType.Equals( SqlHandler.SqlActionType.Insert ) || 
                sqlActionType.Equals( SqlHandler.SqlActionType.Update ) ) {
                // Start number is written even when null, so an update can clear it.
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>
                           ( new SqlColumn( "start_table_number" ), 
                             SqlColumnList, SqlColumn.CompareName() );
                queryCondColl.setColumn( new SqlQueryCondition(
                    new SqlColumnValue( col, startTableNumber ) ) );
                             
                col  = ValneVo.SearchList_GetFirstMatching<SqlColumn>
                           ( new SqlColumn( "table_number" ), 
                             SqlColumnList, SqlColumn.CompareName() );
                queryCondColl.setColumn( new SqlQueryCondition(
                    new SqlColumnValue( col, currTableNumber ) ) );
            }
        }
        /// <summary>
        /// Replaces whatever collections the caller passed. The selected column is looked up by the
        /// name id in the static list, and the condition matches insert_guid to this object's
        /// sqlInsertGuid, so the row is found by the guid it was inserted with.
        /// </summary>
        public override void getSqlSelectIdColumnInfo(
            ref SqlColumnCollection colColl,
            ref SqlQueryConditionCollection condColl ) {
            SqlColumn col = ValneVo.SearchList_GetFirstMatching<SqlColumn>
                                ( new SqlColumn( "id" ), 
                                  SqlColumnListStatic,
                                  SqlColumn.CompareName() );
            colColl = new SqlColumnCollection();
            colColl.setColumn( col );

            SqlColumn insertGuidCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>
                               ( new SqlColumn( "insert_guid" ), 
                                 SqlColumnListStatic, SqlColumn.CompareName() );
            condColl = new SqlQueryConditionCollection();
            condColl.setColumn( new SqlQueryCondition(
                new SqlColumnValue( insertGuidCol,
                                    sqlInsertGuid ) ) );
        }
        /// <summary>
        /// A record counts as keyed once it has a non-empty table name; numbers play no part.
        /// </summary>
        protected override bool primaryKeyIsSet() {
            return !string.IsNullOrEmpty( tableName );
        }
        public class ListContainer :
            NORMETOObjectListContainer<TableInfo> {
            public ListContainer() { }
            /// <summary>
            /// Exposes the base container's sqlSelect under a public name.
            /// </summary>
            public void select() {
                sqlSelect();
            }
        }

        [NonSerialized][XmlIgnore]
        static bool sqlColumnList_isInit = false;
        [NonSerialized][XmlIgnore]
        static readonly object sqlColumnList_lockObj = new object();

        [NonSerialized][XmlIgnore]
        static IComparer<TableInfo> TableNameComparer = null;
        /// <summary>
        /// Created on the first call and the same instance returned afterwards; creation is not
        /// locked.
        /// </summary>
        public static IComparer<TableInfo> CompareTableName()
        {
            if( TableNameComparer == null ) { TableNameComparer = new ComparerClasses.CompareTableName(); }
            return TableNameComparer;
        }

        [NonSerialized][XmlIgnore]
        static IComparer<TableInfo> DbLocAndExternalDbAndTableNameComparer = null;
        public static IComparer<TableInfo> CompareDbLocAndExternalDbAndTableName()
        {
            if( DbLocAndExternalDbAndTableNameComparer == null ) { DbLocAndExternalDbAndTableNameComparer = new ComparerClasses.CompareDbLocAndExternalDbAndTableName(); }
            return DbLocAndExternalDbAndTableNameComparer;
        }
        public class ComparerClasses
        {
            public class CompareTableName : IComparer<TableInfo>
            {
                public int Compare( TableInfo a, TableInfo b) { return CompareStatic( a, b ); }
                public static int CompareStatic( TableInfo a, TableInfo b)
                {
                    // Delegates to NORMETOString's normal comparer on the two names; the arguments
                    // themselves are not null-checked here.
                    return NORMETOString.CompareNormal().Compare( a.tableName, b.tableName );
                }
            }

            public class CompareDbLocAndExternalDbAndTableName : IComparer<TableInfo>
            {
                public int Compare( TableInfo a, TableInfo b) { return CompareStatic( a, b ); }
                public static int CompareStatic( TableInfo a, TableInfo b)
                {
                    // Database location and external database decide first, and the table name
                    // only breaks ties, so records group by database before name.
                    int compareValue = NORMETOObject.CompareDbLocAndExternalDb().Compare( a, b ) ;
                    if( compareValue != 0 ) { return compareValue; }

                    return TableInfo.CompareTableName().Compare( a, b );
                }

            }

        }


    }
}
