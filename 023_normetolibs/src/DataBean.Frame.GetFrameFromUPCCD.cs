/*
 * Finds a frame catalogue row in frameupccd. It builds a select with one equality test for each
 * filter that is not "<ALL>", runs it, and turns the first returned row into a Frame through
 * getFrameUPC; when nothing comes back it returns null.
 */
#region Using Statements
using System;
using System.Data.SqlClient;
using ImportZenvedexUPCCD;
#endregion

namespace normeto.libs
{
	public partial class DataBean
	{
		#region Functions

		#region getFrameFromUPCCD

		/// <summary>
		/// Retrieves frame information based on manufacturer, collection, frame name, color and eye. 
		/// </summary>
		public Frame getFrameFromUPCCD(string man, string collection, string name, string color, string eye)
		{
			string query = "select upc, fpcid, man, collection, style, color, material, pg, eye, dbl," +
				"tmpls, a, b, ed, fcwprice,lcolor,bridge,edangle,circ,gender,age,rt,fshape,country,mansku,year" +
				" from frameupccd";

			// A filter equal to "<ALL>" adds no condition. When all five filters are "<ALL>" there
			// is no where clause at all, and only the first row of the whole table is used.
			if (!man.Equals("<ALL>") || !collection.Equals("<ALL>") || !name.Equals("<ALL>") ||
				!color.Equals("<ALL>") || !eye.Equals("<ALL>"))
			{
				query += " where ";
				if (!man.Equals("<ALL>"))
					query += "man=" + validateStr(man) + " and ";

				if (!collection.Equals("<ALL>"))
					query += "collection=" + validateStr(collection) + " and ";

				if (!name.Equals("<ALL>"))
					query += "style=" + validateStr(name) + " and ";

				if (!color.Equals("<ALL>"))
					query += "color=" + validateStr(color) + " and ";

				if (!eye.Equals("<ALL>"))
					query += "eye=" + validateStr(eye) + " and ";

				// Each condition ends in " and ", so the last five characters are cut, e.g. "where
				// man=X and " becomes "where man=X".
				query = query.Substring(0, query.Length - 5);
			}

			DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
			if (dr == null || !dr.Read())
			{
				DatabaseReader.close(dr);
				return null;
			}
			else
			{
				// The column order in the select above must match the indexes getFrameUPC reads.
				Frame f = getFrameUPC(dr);

				dr.Close();

				return f;
			}
		}
		#endregion



		#endregion
	}
}
