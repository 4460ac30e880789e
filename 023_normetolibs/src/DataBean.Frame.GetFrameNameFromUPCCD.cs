#region Using Statements
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
#endregion

namespace normeto.libs
{
	public partial class DataBean
	{
		#region Functions

		#region getFrameNameFromUPCCD

		/// <summary>
		/// Retrieve the frame name from the ad based frames collection.
		/// </summary>
		public string[] getFrameNameFromUPCCD(string man, string collection, bool includeAll)
		{
			// Any failure, including a null argument or a failed read, gives an empty array
			// instead of an exception.
			try
			{
				string query = "SELECT style FROM frameupccd";

				//add the conditions to where statement 
				if (man != "<ALL>" || collection != "<ALL>")
				{
					query += " WHERE ";

					//Generates conditions
					if (man == "<ALL>")
						query += "collection=" + validateStr(collection);
					else if (collection == "<ALL>")
						query += "man=" + validateStr(man);
					else
						query += "man=" + validateStr(man) + " AND collection=" + validateStr(collection);
				}


				// Since there will alway be a man select we don't need to do the "<ALL> man check
				if (!collection.Equals("<ALL>"))
				{
					query += " and collection=" + validateStr(collection);
				}



				// Grouping by style returns each style name once.
				query += " group by style";


				DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);

				if (dr == null || !dr.Read())
				{
					DatabaseReader.close(dr);
					return new string[0];
				}
				else
				{
					List<string> list = new List<string>();

					// "<ALL>" is put at the front only when at least one style was found, so an
					// empty result stays empty.
					if (includeAll)
					{
						list.Add("<ALL>");
					}

					do
					{
						list.Add(getString(dr, 0));
					} while (dr.Read());

					dr.Close();

					return list.ToArray();
				}
			}
			catch (Exception )
			{
				return new string[0];
			}
		}
		#endregion

		#endregion
	}
}
