/*
 * Models one patient file action as a record that points to a source file and a destination file,
 * and maps it to the mu_record_file table. The source reference is optional (nullable ints), while
 * the destination reference is always present. Enum properties wrap the stored ints. Equals and
 * Copy handle this class's fields first and then hand off to MeaningfulUse_Record for the
 * inherited ones. A lazily built, name-sorted column list drives both directions of SQL mapping:
 * setMemberFromSqlValue reads rows into fields, and getDerivedSqlValues turns fields into column
 * values. ObjectSqlHandler adds an update that stamps a deleted date on every record matching a
 * destination type, id and table number.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;
using System.Xml.Serialization;

namespace normeto.libs.MU
{
    /// <summary>
    /// This class represents a record of patient file data (i.e. any type of information or resource available to a patient/emp in pt portal,
    /// or indicators of other data sent and processed through HL7). The data represents an action (i.e. VISUALIZE_FILE, etc).
    /// </summary>
    public class MeaningfulUse_Record_File : MeaningfulUse_Record
    {
        #region member declarations

        /// <summary>
        /// 
        /// </summary>
        public int? sourceFileTableType;

        /// <summary>
        /// 
        /// </summary>
        public int? sourceFileId;

        /// <summary>
        /// 
        /// </summary>
        public int? sourceFileTableNumber;

        /// <summary>
        /// 
        /// </summary>
        public int destFileTableType;

        /// <summary>
        /// The fileTable entry from which the data for this object is obtained.
        /// </summary>
        public int destFileId;

        /// <summary>
        /// 
        /// </summary>
        public int destFileTableNumber;

        /// <summary>
        /// 
        /// </summary>
        public DateTime? destFileDeletedDate;

        /// <summary>
        /// 
        /// </summary>
        public bool isHealthInformation;

        /// <summary>
        /// 
        /// </summary>
        public bool isEducationResource;

        /// <summary>
        /// 
        /// </summary>
        public DateTime? educationResourceIdentifiedDate;
        
        #endregion

        #region enum properties

        /// <summary>
        /// 
        /// </summary>
        public SourceFileTableType? SourceFileTableTypeEnum
        {
            get
            {
                // A null stored type maps to a null enum, so callers can tell "no source" apart
                // from any real type.
                if(!sourceFileTableType.HasValue)
                    return null;
                // The int is cast straight to the enum. For example, 1 becomes PatFile; a number
                // with no named member still casts without error.
                return (SourceFileTableType)sourceFileTableType.Value;
            }
            set
            {
                // Clearing the enum clears the stored int, so the database column and the equality
                // check both see null.
                if(!value.HasValue)
                    sourceFileTableType = null;
                else
                    sourceFileTableType = (int)value.Value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public DestFileTableType DestFileTableTypeEnum
        {
            // There is no null case because destFileTableType is a plain int. A fresh object holds
            // 0, which matches no named member (FileDataInfo_PatientPortal is 1,
            // FileShare_PatientPortal is 2).
            get { return (DestFileTableType)destFileTableType; }
            set { destFileTableType = (int)value; }
        }

        #endregion

        /// <summary>
        /// 
        /// </summary>
        public MeaningfulUse_Record_File()
            : base()
        {

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="locid"></param>
        /// <param name="empid"></param>
        /// <param name="acctid"></param>
        /// <param name="date"></param>
        /// <param name="dataType"></param>
        /// <param name="destFileTableTypeEnum"></param>
        /// <param name="destFileId"></param>
        /// <param name="destFileTableNumber"></param>
        /// <param name="isHealthInformation"></param>
        /// <param name="isEducationResource"></param>
        public MeaningfulUse_Record_File(int locid, int empid, int acctid, DateTime date, DataType dataType, DestFileTableType destFileTableTypeEnum, int destFileId, int destFileTableNumber, bool isHealthInformation, bool isEducationResource)
            : base(locid, empid, acctid, date, dataType) { 
            // Stores the destination type through the enum setter as its int value. The source
            // fields and both dates stay null in this overload.
            DestFileTableTypeEnum = destFileTableTypeEnum;
            this.destFileId = destFileId;
            this.destFileTableNumber = destFileTableNumber;
            this.isHealthInformation = isHealthInformation;
            this.isEducationResource = isEducationResource;

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="locid"></param>
        /// <param name="empid"></param>
        /// <param name="acctid"></param>
        /// <param name="date"></param>
        /// <param name="dataType"></param>
        /// <param name="sourceFileTableTypeEnum"></param>
        /// <param name="sourceFileId"></param>
        /// <param name="sourceFileTableNumber"></param>
        /// <param name="destFileTableTypeEnum"></param>
        /// <param name="destFileId"></param>
        /// <param name="destFileTableNumber"></param>
        /// <param name="isHealthInformation"></param>
        /// <param name="isEducationResource"></param>
        public MeaningfulUse_Record_File(int locid, int empid, int acctid, DateTime date, DataType dataType, SourceFileTableType sourceFileTableTypeEnum, int? sourceFileId, int? sourceFileTableNumber, DestFileTableType destFileTableTypeEnum, int destFileId, int destFileTableNumber, bool isHealthInformation, bool isEducationResource)
            : base(locid, empid, acctid, date, dataType) { 
            // The non-nullable enum argument is wrapped into the nullable property, so this
            // overload always records a source type. sourceFileId and sourceFileTableNumber may
            // still be null.
            SourceFileTableTypeEnum = sourceFileTableTypeEnum;
            this.sourceFileId = sourceFileId;
            this.sourceFileTableNumber = sourceFileTableNumber;
            DestFileTableTypeEnum = destFileTableTypeEnum;
            this.destFileId = destFileId;
            this.destFileTableNumber = destFileTableNumber;
            this.isHealthInformation = isHealthInformation;
            this.isEducationResource = isEducationResource;

        }

        #region IEquatable
        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Anything that is null or not a MeaningfulUse_Record_File is unequal; otherwise the
            // typed overload below decides.
            if(obj == null || !(obj is MeaningfulUse_Record_File))
				return false;
			return this.Equals((MeaningfulUse_Record_File)obj);
        }
        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public virtual bool Equals(MeaningfulUse_Record_File other)
        {
            if(other == null)
				return false;
			// Resolves to the static two-argument Equals of this class, not to object.Equals,
			// because that overload is the closer match for two MeaningfulUse_Record_File
			// arguments.
			return Equals(this, other);
        }		

		/// <summary>
		/// 
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <returns></returns>
		public static bool Equals(MeaningfulUse_Record_File a, MeaningfulUse_Record_File b)
		{
			// Two nulls are equal and exactly one null is unequal. Nullable and boxed fields go
			// through Object.Equals, so two null dates count as equal. Each own field is checked
			// in turn, and the first difference returns false.
			if(a == null && b == null)			
				return true;
			else if((a != null && b == null) || (a == null && b != null))			
				return false;			
			else if(!Object.Equals(a.sourceFileTableType, b.sourceFileTableType))			
				return false;			
			else if(!Object.Equals(a.sourceFileId, b.sourceFileId))			
				return false;			
			else if(!Object.Equals(a.sourceFileTableNumber, b.sourceFileTableNumber))			
				return false;			
			else if(!Object.Equals(a.destFileTableType, b.destFileTableType))			
				return false;			
			else if(!a.destFileId.Equals(b.destFileId))			
				return false;			
			else if(!a.destFileTableNumber.Equals(b.destFileTableNumber))			
				return false;			
			else if(!Object.Equals(a.destFileDeletedDate, b.destFileDeletedDate))			
				return false;			
			else if(!a.isHealthInformation.Equals(b.isHealthInformation))			
				return false;			
			else if(!a.isEducationResource.Equals(b.isEducationResource))			
				return false;			
			else if(!Object.Equals(a.educationResourceIdentifiedDate, b.educationResourceIdentifiedDate))			
				return false;			
			// Only when every field of this class matches are the inherited fields compared by the
			// base class.
			return MeaningfulUse_Record.Equals(a, b);
		}
        
		#endregion	

		#region Copyable

        /// <summary>
        /// 
        /// </summary>
        /// <param name="source"></param>
		public override void Copy(NORMETOObject source)
		{
            // A source of another type is ignored without error. For a matching source, the id is
            // copied (copyId true) and the copy is full (partialClone false).
            if(source == null || !(source is MeaningfulUse_Record_File))
                return;
            Copy((MeaningfulUse_Record_File)source, true, false);

		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="source"></param>
        /// <param name="copyId"></param>
        /// <param name="partialClone"></param>
		public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
		{					
            // Same type guard as above, but the caller's copyId and partialClone flags are
            // forwarded unchanged.
            if(source == null || !(source is MeaningfulUse_Record_File))
                return;
            Copy((MeaningfulUse_Record_File)source, copyId, partialClone);
		}
        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="source"></param>
        /// <param name="copyId"></param>
        /// <param name="partialClone"></param>
		public virtual void Copy(MeaningfulUse_Record_File source, bool copyId, bool partialClone)
		{					
			// Copies all ten fields of this class, including destFileDeletedDate and the education
			// date, and then lets the base copy inherited fields with the same flags.
			if(source == null)
				return;					
			this.sourceFileTableType = source.sourceFileTableType;
			this.sourceFileId = source.sourceFileId;
			this.sourceFileTableNumber = source.sourceFileTableNumber;
			this.destFileTableType = source.destFileTableType;
			this.destFileId = source.destFileId;
			this.destFileTableNumber = source.destFileTableNumber;
			this.destFileDeletedDate = source.destFileDeletedDate;
			this.isHealthInformation = source.isHealthInformation;
			this.isEducationResource = source.isEducationResource;
			this.educationResourceIdentifiedDate = source.educationResourceIdentifiedDate;			
            base.Copy((MeaningfulUse_Record)source, copyId, partialClone);
		}

        #endregion

        #region IHashable

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The hash is delegated to the base class's BaseGetHashCode; none of the fields
            // compared in Equals above are mixed in.
            return base.BaseGetHashCode();
        }		

		#endregion

		#region SqlAble

        /// <summary>
        /// 
        /// </summary>
        public override String TableName { get { return "mu_record_file"; } }

        /// <summary>
        /// 
        /// </summary>
        [NonSerialized]
		[XmlIgnore]            
        private static List<SqlColumn> sqlColumnList;

        /// <summary>
        /// 
        /// </summary>
        [NonSerialized]
        [XmlIgnore]        
        private static bool sqlColumnList_isInit = false;

        /// <summary>
        /// 
        /// </summary>
        [NonSerialized]
        [XmlIgnore]        
        private static readonly object sqlColumnList_lockObj = new Object();

        /// <summary>
        /// 
        /// </summary>
        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic 
        {
            get{
                // Double-checked initialisation. The unlocked test skips the lock once the list
                // exists, and the second test inside the lock stops a thread that waited on the
                // lock from building the list again.
                if(!sqlColumnList_isInit)
                {
                    lock(sqlColumnList_lockObj)
                    {
                        if(!sqlColumnList_isInit)
                        {
                            sqlColumnList = new List<SqlColumn>();

                            // Inherited columns come first, then this class's ten columns; the
                            // combined list is sorted by name afterwards, so insertion order does
                            // not matter.
                            sqlColumnList.AddRange(MeaningfulUse_Record.SqlColumnListStatic);

                            sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[] 
                            {
                                new SqlColumn("source_file_table_type", SqlColumn.DataType.Int32),				
				                new SqlColumn("source_file_id", SqlColumn.DataType.Int32),				
				                new SqlColumn("source_file_table_number", SqlColumn.DataType.Int32),				
				                new SqlColumn("dest_file_table_type", SqlColumn.DataType.Int32),				
				                new SqlColumn("dest_file_id", SqlColumn.DataType.Int32),				
				                new SqlColumn("dest_file_table_number", SqlColumn.DataType.Int32),				
				                new SqlColumn("dest_file_deleted_datetime", SqlColumn.DataType.DateTime),				
				                new SqlColumn("is_health_info", SqlColumn.DataType.Bool),				
				                new SqlColumn("is_edu_rsrc", SqlColumn.DataType.Bool),				
				                new SqlColumn("edu_rsrc_identified_datetime", SqlColumn.DataType.DateTime)
                            }));
                            
						    // Every column lookup in this class matches by name with the same
						    // SqlColumn.CompareName comparer, so the list is kept in that order.
						    ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());

                            // The flag is set only after the list is fully built and sorted, so a
                            // reader that skips the lock never sees a half-filled list.
                            sqlColumnList_isInit = true;
						}
					}
				}
				// Every caller gets the same shared list instance.
				return sqlColumnList;
			}			
		}

        /// <summary>
        /// 
        /// </summary>
        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList { get{ return SqlColumnListStatic; } }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="col"></param>
        /// <param name="colVal"></param>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
		{
			// Maps one database column onto its field by name, and any name not listed here goes
			// to the base class. Nullable fields are cast to Int32? or DateTime?, which accept
			// null. destFileTableType, destFileId, destFileTableNumber and the two bools are cast
			// to non-nullable types, so those columns must carry a value.
			switch(col.name)
			{
				case "source_file_table_type":
					this.sourceFileTableType = (Int32?)colVal.value;
					break;										
				case "source_file_id":
					this.sourceFileId = (Int32?)colVal.value;
					break;										
				case "source_file_table_number":
					this.sourceFileTableNumber = (Int32?)colVal.value;
					break;										
				case "dest_file_table_type":
					this.destFileTableType = (Int32)colVal.value;
					break;										
				case "dest_file_id":
					this.destFileId = (Int32)colVal.value;
					break;										
				case "dest_file_table_number":
					this.destFileTableNumber = (Int32)colVal.value;
					break;										
				case "dest_file_deleted_datetime":
					this.destFileDeletedDate = (DateTime?)colVal.value;
					break;										
				case "is_health_info":
					this.isHealthInformation = (Boolean)colVal.value;
					break;										
				case "is_edu_rsrc":
					this.isEducationResource = (Boolean)colVal.value;
					break;										
				case "edu_rsrc_identified_datetime":
					this.educationResourceIdentifiedDate = (DateTime?)colVal.value;
					break;
				default:
                    base.setMemberFromSqlValue(col, colVal);
					break;
			}
		}	

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sqlActionType"></param>
        /// <param name="queryCondColl"></param>
        /// <param name="forceAll"></param>
        /// <param name="idNotIncluded"></param>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
		{
            SqlColumn tmp = null;
            // The base adds inherited column values first, always with forceAll false, and may
            // create queryCondColl.
            base.getDerivedSqlValues(sqlActionType, ref queryCondColl, false, idNotIncluded);

            // Ensures a collection exists before this class adds to it.
            if(queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            // Values are added only for insert, update, or a select that has no id. A delete, or a
            // select by id, gets nothing from this class. dest_file_deleted_datetime is not among
            // the columns set here; it is written by update_fileDeletedDate_matchFileId.
            if(sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update) || ( sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded )){
                // Each pair of lines finds a column definition by name in the sorted list and sets
                // it to the current field value. A null nullable field is passed through as null.
                tmp = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("source_file_table_type"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmp, sourceFileTableType)));

                tmp = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("source_file_id"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmp, sourceFileId)));

                tmp = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("source_file_table_number"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmp, sourceFileTableNumber)));

                tmp = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("dest_file_table_type"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmp, destFileTableType)));

                tmp = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("dest_file_id"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmp, destFileId)));

                tmp = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("dest_file_table_number"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmp, destFileTableNumber)));

                tmp = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("is_health_info"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmp, isHealthInformation)));

                tmp = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("is_edu_rsrc"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmp, isEducationResource)));

                tmp = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("edu_rsrc_identified_datetime"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmp, educationResourceIdentifiedDate)));
            }
        }

        #endregion

        #region nested classes

        /// <summary>
        /// 
        /// </summary>
        public enum SourceFileTableType
        {
            /// <summary>
            /// 
            /// </summary>
            PatFile = 1,         
        }

        /// <summary>
        /// 
        /// </summary>
        public enum DestFileTableType
        {
            /// <summary>
            /// 
            /// </summary>
            FileDataInfo_PatientPortal = 1,

            /// <summary>
            /// 
            /// </summary>
            FileShare_PatientPortal = 2
        }

        #region All derived nested classes
        
		#region ListContainer

		/// <summary>
		/// List container for MeaningfulUse_Record_File objects.
		/// </summary>
        public class ListContainer : MeaningfulUse_Record.ListContainer<MeaningfulUse_Record_File>
        {					
        }		
        
        #endregion

        #region ObjectSqlHandler

        /// <summary>
        /// This class handles all Sql related code methods for creating and/or updating the program's tables,
		/// and for loading data from the db into the "AppData.allDataListContainer". 
		/// </summary>
		public class ObjectSqlHandler : MeaningfulUse_Record.ObjectSqlHandler<MeaningfulUse_Record_File>
		{										
			#region load methods

            #region updates

            /// <summary>
            ///  Delete a message - 'remove patient's ability to access message'.
            /// </summary>
            /// <param name="destFileTableTypeEnum"></param>
            /// <param name="destFileId"></param>
            /// <param name="destFileTableNumber"></param>
            /// <returns></returns>
            public bool update_fileDeletedDate_matchFileId(DestFileTableType destFileTableTypeEnum, int destFileId, int destFileTableNumber)
            {
                
                // Passing a null date makes the overload below store the database's now() instead
                // of a fixed time.
                return update_fileDeletedDate_matchFileId(destFileTableTypeEnum, destFileId, destFileTableNumber, null);                    
            }

            /// <summary>
            /// Delete a message - 'remove patient's ability to access message'.
            /// </summary>
            /// <param name="destFileTableTypeEnum"></param>
            /// <param name="destFileId"></param>
            /// <param name="destFileTableNumber"></param>
            /// <param name="destFileDeletedDate"></param>
            /// <returns></returns>
            public bool update_fileDeletedDate_matchFileId(DestFileTableType destFileTableTypeEnum, int destFileId, int destFileTableNumber, DateTime? destFileDeletedDate)
            {  
                // Rejects ids below 1 and table numbers below 0 without touching the database. For
                // example, destFileId 0 or destFileTableNumber -1 returns false.
                if(destFileId < 1 || destFileTableNumber < 0)//Technically -1 means all...
                    return false;

                SqlQueryConditionCollection queryColumnsToBeUpdatedCollection = new SqlQueryConditionCollection();
                // This is the only column the update writes. A given date is stored as is; with no
                // date, the text now() is passed as the value.
                SqlColumn sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("dest_file_deleted_datetime"), SqlColumnListStatic, SqlColumn.CompareName());
                if(destFileDeletedDate != null)
                    queryColumnsToBeUpdatedCollection.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, destFileDeletedDate.Value)));
                else
                    queryColumnsToBeUpdatedCollection.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, "now()")));


                // The match conditions are three equality tests joined with And. For example,
                // (FileShare_PatientPortal, 57, 3) affects only rows with dest_file_table_type 2,
                // dest_file_id 57 and dest_file_table_number 3.
                SqlQueryConditionCollection queryColumnValueToMatchCollection = new SqlQueryConditionCollection();
                sqlCol = null;
                sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("dest_file_table_type"), SqlColumnListStatic, SqlColumn.CompareName());
                queryColumnValueToMatchCollection.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, (int)destFileTableTypeEnum), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And));
                sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("dest_file_id"), SqlColumnListStatic, SqlColumn.CompareName());
                queryColumnValueToMatchCollection.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, destFileId), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And));
                sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("dest_file_table_number"), SqlColumnListStatic, SqlColumn.CompareName());
                queryColumnValueToMatchCollection.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, destFileTableNumber), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And));

                // The inherited update runs with the set and match collections, and its boolean
                // result is returned as is.
                return update(null, queryColumnsToBeUpdatedCollection, queryColumnValueToMatchCollection);
            }

            #endregion
            
			#endregion
        }
		
		#endregion		

		#endregion

		#endregion
	}
}
