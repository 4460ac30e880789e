/*
 * Maps one direct-mail message reference to the directmail_message_reference table by extending
 * the base reference type with the directmail_id column and a delivery status. The column list is
 * built once, on first use, by merging the base columns with directmail_id and sorting them by
 * name. The instance, ListContainer and ObjSqlHandler all return that one shared list. Reading
 * from SQL routes directmail_id here and every other column to the base. On insert,
 * getDerivedSqlValues adds directmail_id to the condition collection before delegating. The Copy
 * and Equals overloads narrow the type and then defer to the base implementation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace normeto.libs.DirectMail
{
    [Serializable()]
    public class DirectMail_Message_Reference : DirectMail_Base.DirectMail_Base_Message_Reference
    {
        /// <summary>
        /// Guard flag for the double-checked build in SqlColumnListStatic; it is set to true only
        /// after the list has been filled and sorted.
        /// </summary>
        [NonSerialized, XmlIgnore]
        static bool sqlColumnList_isInit = false;
        /// <summary>
        /// Lock taken only by callers that find the list unbuilt, so that only one thread runs the
        /// build.
        /// </summary>
        [NonSerialized, XmlIgnore]
        static readonly object sqlColumnList_lockObj = new object();
        /// <summary>
        /// Shared by every instance and by the nested ListContainer and ObjSqlHandler, which
        /// receive this same list object rather than a copy.
        /// </summary>
        [NonSerialized, XmlIgnore]
        static List<SqlColumn> sqlColumnList;
        public enum Indexes
        { 
           [Description("primary")] Primary
          ,[Description("Index_1")] Index_1
        }
        public DirectMail_Message_Reference() : base()
        {
        }
        /// <summary>
        /// Passes the identifying fields to the base constructor; delivery_status is the only value
        /// this constructor sets itself.
        /// </summary>
        public DirectMail_Message_Reference(long? message_tableNumber, long? message_id, string directMail_id, string to_address, DeliveryStatusType  delivery_status) : 
            base(message_tableNumber, message_id, directMail_id, to_address)
        {
            this.delivery_status = delivery_status; 
        }

        #region CopyFrom
        /// <summary>
        /// Ignores a null source or one of another type; otherwise it copies with copyId true and
        /// partialClone false.
        /// </summary>
        public sealed override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is DirectMail_Message_Reference))
                return;

            Copy((DirectMail_Message_Reference)source, true, false);
        }
        /// <summary>
        /// Same type check as the sealed overload, then forwards the caller's copyId and
        /// partialClone flags to the typed overload.
        /// </summary>
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is DirectMail_Message_Reference))
                return;

            Copy((DirectMail_Message_Reference)source, copyId, partialClone);
        }
        /// <summary>
        /// Adds nothing beyond the base copy; a null source does nothing.
        /// </summary>
        public virtual void Copy(DirectMail_Message_Reference source, bool copyId, bool partialClone)
        {
            if (source == null)
                return;
            base.Copy((DirectMail_Base.DirectMail_Base_Message_Reference)source, copyId, partialClone);

        }
        #endregion

        #region Equals
        /// <summary>
        /// Uses the base hash, in line with Equals, which also compares only through the base type.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode(); 
        }
        /// <summary>
        /// for runtime dynamic binding
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(Object obj)
        {
            if (obj == null || !(obj is DirectMail_Message_Reference))
                return false;

            return this.Equals((DirectMail_Message_Reference)obj);
        }
        /// <summary>
        /// A null argument gives false; otherwise the result comes from the static comparer.
        /// </summary>
        public bool Equals(DirectMail_Message_Reference other)
        {
            if (other == null)
                return false;

            return Equals(this, other);
        }
        public static bool Equals(DirectMail_Message_Reference a, DirectMail_Message_Reference b)
        {
            // if both are null, or are the same instance  
            if (a == null && b == null)
                return true;
            // if one is null, but not both, return false.
            else if ((a != null && b == null) || (a == null && b != null))
                return false;
            // Both sides are non-null here, so equality is decided entirely by the base type's
            // comparer.
            return  DirectMail_Base.DirectMail_Base_Message_Reference.Equals((DirectMail_Base.DirectMail_Base_Message_Reference)a, (DirectMail_Base.DirectMail_Base_Message_Reference)b);
        }
        #endregion

        #region SQL
        [XmlIgnore]
        public override string TableName { get { return "directmail_message_reference"; } }
        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                // This first check runs without the lock, so calls made after the build skip
                // locking entirely.
                if (!sqlColumnList_isInit)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        // Re-checked inside the lock because another thread may have finished the
                        // build while this one waited.
                        if (!sqlColumnList_isInit)
                        {
                            sqlColumnList = new List<SqlColumn>();
                            sqlColumnList.AddRange(
                            DirectMail_Base.DirectMail_Base_Message_Reference.SqlColumnListStatic);
                            sqlColumnList.AddRange(new List<SqlColumn>() {
                                 new SqlColumn ("directmail_id",            SqlColumn.DataType.String           )
                            });

                            // Kept in name order using the same CompareName comparer that is later
                            // passed to SearchList_GetFirstMatching for name lookups.
                            ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());
                            // Set last, after filling and sorting, so the unlocked check passes
                            // only once the build is done.
                            sqlColumnList_isInit = true;
                        }
                    }
                } 
                return sqlColumnList;
            }
        }
        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList { get { return SqlColumnListStatic; } }

        /// <summary>
        /// Handles only directmail_id, casting its value to String; every other column name goes to
        /// the base setter.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                case "directmail_id": { directMail_id = (String)colVal.value; break; }
                default: { base.setMemberFromSqlValue(col, colVal); break; }
            }
        }
        /// <summary>
        /// derived columns are read-only columns. They are not from object member variables.
        /// e.g. In RISreportWeb's getSqlValues, the "order_date_valid" is derived from "order_date":
        /// SqlColumnValue colVal_orderDateValid = new SqlColumnValue(SqlRISrptWeb_Base.RISreportWeb_Base.sqlorderDateValidCol, this.orderDateProp > 0 ? "1" : "0");
        /// where this.orderDateProp is a long value. If it's greater than 0, the colVal_orderDateValid is 1, otherwise, it is 0.
        /// </summary>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {
            // A null collection is replaced with a new one, and because the parameter is passed by
            // ref the caller receives that instance.
            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();
            SqlColumn sqlColumn = null;
              
            // insert action
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
            {
                // Looks up the directmail_id column definition by name; the value is added only
                // for inserts.
                sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("directmail_id"), SqlColumnList, SqlColumn.CompareName());
                
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlColumn, directMail_id)));
            }

            // Always passes forceAll as false to the base, whatever the caller passed in.
            base.getDerivedSqlValues(sqlActionType, ref queryCondColl, false, idNotIncluded);
        }

        /// <summary>
        /// Typed container that supplies this class's shared column list and directmail_id column
        /// name to the generic base container.
        /// </summary>
        public class ListContainer : DirectMail_Base.DirectMail_Base_Message_Reference.ListContainer<DirectMail_Message_Reference>
        {
            public override List<SqlColumn> SqlColumnList { get { return DirectMail_Message_Reference.SqlColumnListStatic; } }
            public override string ColumnName_DirectMailId { get { return "directmail_id"; } }
        }
        /// <summary>
        /// Typed SQL handler that supplies the same shared column list and directmail_id column
        /// name to the generic base handler.
        /// </summary>
        public class ObjSqlHandler : DirectMail_Base.DirectMail_Base_Message_Reference.ObjSqlHandler<DirectMail_Message_Reference>
        {
            public override List<SqlColumn> SqlColumnList { get { return DirectMail_Message_Reference.SqlColumnListStatic; } }
            public override string ColumnName_DirectMailId { get { return "directmail_id"; } }
        }
        #endregion
    }
}
