#region Using Statements
using System.Data.SqlClient;
#endregion

namespace normeto.libs
{
	public partial class DataBean
	{
		#region Functions
		/// <summary>
		/// Grab INI data for the given id without an external database.
		/// </summary>
		/// <param name="fid"></param>
		/// <returns></returns>
		public string getINIdata(int fid)
		{
			// Passing false and null keeps the lookup on the main database.
			return getINIdata(fid, false, null);
		}
		#endregion
	}
}
