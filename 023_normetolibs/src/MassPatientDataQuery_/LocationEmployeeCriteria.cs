using System;
using System.Collections.Generic;
using normeto.libs;
using normeto.opti.utilities;


namespace normeto.libs.MassPatientDataQuery_
{
    /// <summary>
    /// 
    /// </summary>
    public class LocationEmployeeCriteria
    {
        #region member declarations

        /// <summary>
        /// 
        /// </summary>
        public int locid;

        /// <summary>
        /// 
        /// </summary>
        public List<int> empidList;

        /// <summary>
        /// 
        /// </summary>
        public bool allData;

        #endregion

        /// <summary>
        /// This constructor sets the location id and whether all data is requested.
        /// </summary>
        public LocationEmployeeCriteria(int locid, bool allData = false)
			: base()
        {
            // Only the location and the all-data flag are set here. empidList stays null until a
            // caller assigns it.
            this.locid = locid;
            this.allData = allData;
        }		


        #region comparer

        /// <summary>
        /// 
        /// </summary>
        [NonSerialized]
        private static IComparer<LocationEmployeeCriteria> LocidComparer;

        /// <summary>
		/// This returns a singleton IComparable, which compares objects using Locid for sorting. 
		/// </summary>
		/// <returns></returns>
        public static IComparer<LocationEmployeeCriteria> CompareLocid()
		{
			// The comparer is created on the first call, and the same instance is returned after
			// that.
			if(LocidComparer == null)
                LocidComparer = new ComparerClasses.CompareLocid();
			return LocidComparer;
		}		


        #region comparer classes

        /// <summary>
        /// 
        /// </summary>
        public class ComparerClasses
		{
			/// <summary>
			/// This class is used for ascending comparison by location id.
			/// </summary>
			public class CompareLocid : IComparer<LocationEmployeeCriteria>
			{								
				/// <summary>
        		/// This method implements the IComparer(LocationEmployeeCriteria) interface; it calls the static Compare() 
				/// method defined below.
				/// </summary>
				/// <param name="a"></param>
				/// <param name="b"></param>
				/// <returns></returns>
				public int Compare(LocationEmployeeCriteria a, LocationEmployeeCriteria b)
				{		
					return CompareStatic(a, b);
				}

        		/// <summary>
        		/// This method compares a to b. Sorting is in ascending order (lowest to highest).
				/// </summary>
				/// <param name="a"></param>
				/// <param name="b"></param>
				/// <returns></returns>
				public static int CompareStatic(LocationEmployeeCriteria a, LocationEmployeeCriteria b)
				{	
					// Uses < and > rather than returning a.locid - b.locid, because subtraction
					// can overflow. For example, int.MinValue minus 1 wraps to int.MaxValue and
					// would flip the sign. Neither argument may be null.
					if(a.locid < b.locid)
						return -1;	
					else if(a.locid > b.locid)
						return 1;										
					return 0;
				}						
			}								
		}

		#endregion comparer classes
		
		#endregion comparer		

	}
}
