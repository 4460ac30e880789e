/*
 * Loads every log_help row, with no filter and no audit entry, into Help_Log objects built from
 * action, subaction and name. A null reader or no rows gives an empty array.
 */
#region Using Statements
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
#endregion

namespace normeto.libs
{
	public partial class DataBean
	{
		#region Functions

		#region getHelpLog

		/// <summary>
		/// Retrieves the list of all actions through the help menu.
		/// </summary>
		public Help_Log[] getHelpLog()
		{
			string query = "select action,subaction,name from log_help";

			DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);

			if (dr == null || !dr.Read())
			{
				DatabaseReader.close(dr);
				return new Help_Log[0];
			}
			else
			{
				List<Help_Log> list = new List<Help_Log>();

				do
				{
					// Columns are read by position, so the select must keep the order action,
					// subaction, name.
					list.Add(new Help_Log(dr.GetInt32(0), dr.GetInt32(1), getString(dr, 2)));
				} while (dr.Read());

				dr.Close();

				return list.ToArray();
			}
		}
		#endregion


		#endregion
	}
}
