using System;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace normeto.libs.MU
{
    /// <summary>
    /// 
    /// </summary>
    public class DataWrapper_ValvaRel : DataWrapper
    {
        #region member declarations

        /// <summary>
        /// 
        /// </summary>
        public Field.FieldType? fieldType;

        #endregion

        #region constructors

        /// <summary>
        /// 
        /// </summary>
        public DataWrapper_ValvaRel()
        {           
        }

        /// <summary>
        /// This constructor sets all "NORMETOObject" and "AuditData".
        /// </summary>
        public DataWrapper_ValvaRel(bool setId)
            : base(setId)
        {        
        }

        // | -------- constructors calling above constructor -------- |

        /// <summary>
        /// 
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="parentData"></param>
        /// <param name="data"></param>
        /// <param name="dataType"></param>
        public DataWrapper_ValvaRel(object parent, object parentData, object parentData2, object data, EnumTypes.DataType? dataType)
			: this(true)
        {		
			// Every constructor below chains to this(true), so the base setup with setId true runs
			// before these fields are assigned.
			this.parent = parent;
            this.parentData = parentData;
            this.parentData2 = parentData2;
            this.data = data;			
            this.dataType = dataType;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="parentData"></param>
        /// <param name="data"></param>
        /// <param name="code"></param>
        /// <param name="dataType"></param>
        public DataWrapper_ValvaRel(object parent, object parentData, object parentData2, object data, Code code, EnumTypes.DataType? dataType)
			: this(true)
        {        
			this.parent = parent;
            this.parentData = parentData;
            this.parentData2 = parentData2;
            this.data = data;		
            this.code = code;
            this.dataType = dataType;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="parentData"></param>
        /// <param name="data"></param>
        /// <param name="code"></param>
        /// <param name="translationCodeList"></param>
        /// <param name="dataType"></param>   
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        public DataWrapper_ValvaRel(object parent, object parentData, object parentData2, string guid, object data, Code code, List<Code> translationCodeList, EnumTypes.DataType? dataType, DateTime? startDate, DateTime? endDate)
			: this(true)
        {  
			this.parent = parent;
            this.parentData = parentData;
            this.parentData2 = parentData2;
            this.data = data;		
            this.code = code;
            this.translationCodeList = translationCodeList;
            this.dataType = dataType;
            this.startDate = startDate;
            this.endDate = endDate;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="parentData"></param>
        /// <param name="fid"></param>
        /// <param name="fieldType"></param>
        /// <param name="data"></param>
        /// <param name="code"></param>
        /// <param name="boolValue"></param>
        /// <param name="dataType"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        public DataWrapper_ValvaRel(object parent, object parentData, int? fid, int? fieldType, object data, Code code, bool? boolValue, EnumTypes.DataType? dataType, 
            DateTime? entryDate, DateTime? startDate, DateTime? endDate)
			: this(true)
        {            
			this.parent = parent;
            // Constructors that take fid take no parentData2, so parentData2 is not set here.
            this.parentData = parentData;			
            this.fid = fid;			
            // fieldType is left null when no number is given. Any number casts without a check, so
            // a number with no matching Field.FieldType member is stored as is.
            if (fieldType.HasValue)
				this.fieldType = (Field.FieldType)fieldType.Value;			
            this.data = data;			
            this.code = code;
            this.boolValue = boolValue;
            this.dataType = dataType;
            this.entryDate = entryDate;
            this.startDate = startDate;
            this.endDate = endDate;
			// Only the three constructors that take entryDate build dateTimeStartEnd from the
			// start and end dates. The others do not set it.
			dateTimeStartEnd = new DateTimeStartEnd(startDate, endDate);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="parentData"></param>
        /// <param name="fid"></param>
        /// <param name="fieldType"></param>
        /// <param name="data"></param>
        /// <param name="code"></param>
        /// <param name="boolValue"></param>
        /// <param name="dataType"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        public DataWrapper_ValvaRel(object parent, object parentData, int? fid, Field.FieldType? fieldType, object data, Code code, bool? boolValue, EnumTypes.DataType? dataType,
            DateTime? entryDate, DateTime? startDate, DateTime? endDate)
			: this(true)
        {            
			// A plain null for the field type argument matches both this overload and the int?
			// one, so the compiler reports an ambiguous call. Cast the null to choose one.
			this.parent = parent;
            this.parentData = parentData;			
            this.fid = fid;			
            this.fieldType = fieldType;			
            this.data = data;			
            this.code = code;
            this.boolValue = boolValue;
            this.dataType = dataType;
            this.entryDate = entryDate;
            this.startDate = startDate;
            this.endDate = endDate;
			dateTimeStartEnd = new DateTimeStartEnd(startDate, endDate);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="parentData"></param>
        /// <param name="fid"></param>
        /// <param name="fieldType"></param>
        /// <param name="data"></param>
        /// <param name="code"></param>
        /// <param name="translationCodeList"></param>
        /// <param name="boolValue"></param>
        /// <param name="dataType"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>   
        public DataWrapper_ValvaRel(object parent, object parentData, int? fid, Field.FieldType? fieldType, object data, Code code, List<Code> translationCodeList, bool? boolValue, EnumTypes.DataType? dataType,
            DateTime? entryDate, DateTime? startDate, DateTime? endDate)
			: this(true)
        {            
			this.parent = parent;
            this.parentData = parentData;			
            this.fid = fid;			
            this.fieldType = fieldType;			
            this.data = data;			
            this.code = code;			
            this.translationCodeList = translationCodeList;
            this.boolValue = boolValue;
            this.dataType = dataType;
            this.entryDate = entryDate;
            this.startDate = startDate;
            this.endDate = endDate;
			dateTimeStartEnd = new DateTimeStartEnd(startDate, endDate);
        }		

        #endregion constructors

        #region base class methods

        /// <summary>
        /// 
        /// </summary>
        /// <param name="cloneGuid"></param>
        /// <param name="codeCopy"></param>
        /// <returns></returns>
        public DataWrapper_ValvaRel clone(bool cloneGuid, bool codeCopy)
		{
			// initInstance supplies a blank instance and clone2 fills it. A subclass must return a
			// DataWrapper_ValvaRel from initInstance, or this cast throws.
			DataWrapper_ValvaRel ret = (DataWrapper_ValvaRel)initInstance();			
			clone2(ret, cloneGuid, codeCopy);
			return ret;
		}

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        protected override DataWrapper initInstance()
        {            
            return new DataWrapper_ValvaRel();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="clone"></param>
        /// <param name="cloneGuid"></param>
        /// <param name="codeCopy"></param>
        protected override void clone2(DataWrapper clone, bool cloneGuid, bool codeCopy)
        {
            // Throws when handed a wrapper of another type, because fieldType would have nowhere
            // to go.
            if (clone == null || !(clone is DataWrapper_ValvaRel))
                throw new Exception();
            DataWrapper_ValvaRel cloneCast = (DataWrapper_ValvaRel)clone;
            // fieldType is set before the base copy fills the shared fields.
            cloneCast.fieldType = fieldType;
            base.clone2(cloneCast, cloneGuid, codeCopy);
        } 
		
		#endregion base class methods

        #region comparer

        /// <summary>
        /// 
        /// </summary>
        [NonSerialized]
        private static IComparer<DataWrapper> ParentMedCompStartDateTimeComparer;

        /// <summary>
        /// 
        /// </summary>
        [NonSerialized]
        private static IComparer<DataWrapper> FidComparer;

        /// <summary>
        /// 
        /// </summary>
        [NonSerialized]
        private static IComparer<DataWrapper> ParentMedCompStartDateTimeAndFidComparer;

        /// <summary>
		/// This returns a singleton IComparable, which compares objects using the parent MedComp start date time for sorting. 
		/// </summary>
		/// <returns></returns>
        public static IComparer<DataWrapper> CompareParentMedCompStartDateTime()
		{
			// Each comparer is created on the first call, and the same instance is returned after
			// that.
			if(ParentMedCompStartDateTimeComparer == null)
                ParentMedCompStartDateTimeComparer = new ComparerClasses.CompareParentMedCompStartDateTime();
			return ParentMedCompStartDateTimeComparer;
        }

        /// <summary>
		/// This returns a singleton IComparable, which compares objects using Fid for sorting. 
		/// </summary>
		/// <returns></returns>
        public static IComparer<DataWrapper> CompareFid()
		{
			if(FidComparer == null)
                FidComparer = new ComparerClasses.CompareFid();
			return FidComparer;
        }

        /// <summary>
        /// This returns a singleton IComparable, which compares objects using the parent MedComp start date time and then Fid for sorting. 
        /// </summary>
        /// <returns></returns>
        public static IComparer<DataWrapper> CompareParentMedCompStartDateTimeAndFid()
        {
            if(ParentMedCompStartDateTimeAndFidComparer == null)
                ParentMedCompStartDateTimeAndFidComparer = new ComparerClasses.CompareParentMedCompStartDateTimeAndFid();
            return ParentMedCompStartDateTimeAndFidComparer;
        }

        #region comparer classes

        /// <summary>
        /// 
        /// </summary>
        public class ComparerClasses
		{
			/// <summary>
			/// 
			/// </summary>
            public class CompareParentMedCompStartDateTime : IComparer<DataWrapper>
			{								

				/// <summary>
        		/// 
        		/// </summary>
				/// <param name="a"></param>
				/// <param name="b"></param>
				/// <returns></returns>
                public int Compare(DataWrapper a, DataWrapper b)
				{		
					return CompareStatic(a, b);
				}

        		/// <summary>
        		/// 
        		/// </summary>
				/// <param name="a"></param>
				/// <param name="b"></param>
				/// <returns></returns>
                public static int CompareStatic(DataWrapper a, DataWrapper b)
				{	
					// Wrappers whose parentData is missing or not a MedComp sort before those with
					// a MedComp, and compare equal to one another. Neither argument may be null.
					if(a.parentData == null || !(a.parentData is MedComp))
					{
						if(b.parentData == null || !(b.parentData is MedComp))
							return 0;
						else
							return -1;
					}
					else
					{
						if(b.parentData == null || !(b.parentData is MedComp))
							return 1;
						else
							return MedComp.CompareStartDateTime().Compare((MedComp)a.parentData, (MedComp)b.parentData);
					}
				}						
			}			

			/// <summary>
			/// 
			/// </summary>
			public class CompareFid : IComparer<DataWrapper>
			{								

				/// <summary>
        		/// 
        		/// </summary>
				/// <param name="a"></param>
				/// <param name="b"></param>
				/// <returns></returns>
				public int Compare(DataWrapper a, DataWrapper b)
				{		
					return CompareStatic(a, b);
				}

        		/// <summary>
        		/// 
        		/// </summary>
				/// <param name="a"></param>
				/// <param name="b"></param>
				/// <returns></returns>
				public static int CompareStatic(DataWrapper a, DataWrapper b)
				{	
					// A null fid sorts before any value, and two null fids compare equal.
					if(a.fid == null)
					{
						if(b.fid == null)
							return 0;
						else
							return -1;
					}
					else
					{
						if(b.fid == null)
							return 1;
						else
							return NORMETOInt.CompareNormal().Compare(a.fid.Value, b.fid.Value);
					}
				}						
			}			

			/// <summary>
			/// 
			/// </summary>
			public class CompareParentMedCompStartDateTimeAndFid : IComparer<DataWrapper>
			{								

				/// <summary>
        		/// 
        		/// </summary>
				/// <param name="a"></param>
				/// <param name="b"></param>
				/// <returns></returns>
				public int Compare(DataWrapper a, DataWrapper b)
				{		
					return CompareStatic(a, b);
				}

        		/// <summary>
        		/// 
        		/// </summary>
				/// <param name="a"></param>
				/// <param name="b"></param>
				/// <returns></returns>
				public static int CompareStatic(DataWrapper a, DataWrapper b)
				{	
					// The start date time decides first and fid breaks ties. This includes the tie
					// between two wrappers that have no MedComp parent.
					int ret = DataWrapper_ValvaRel.ComparerClasses.CompareParentMedCompStartDateTime.CompareStatic(a, b);
					if(ret != 0)
						return ret;
					return DataWrapper_ValvaRel.ComparerClasses.CompareFid.CompareStatic(a, b);
				}						
			}						
		}

		#endregion comparer classes
		
		#endregion comparer
    }
}
