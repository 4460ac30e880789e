/*
 * Reads rows from a table named by the caller into markup strings, and looks up a lab's contact
 * number from its xml column.
 */
namespace normeto.libs
{
    using normeto.opti.utilities;
    using System;
    using System.Collections.Generic;
    using System.Text;

    public partial class DataBean
    {
        /// <summary>
        /// The table name goes into the query text as given. A query with no rows and an exception
        /// during reading both end in an empty array; the reader is closed on the exception path
        /// too.
        /// </summary>
        public string[] getLabVen(string table)
        {
            string sql = new StringBuilder().Append("select manid,name,xml from ").Append(table).Append(" order by name asc").ToString();
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
			try
			{
				List<string> labsList = new List<string>();
				if(dr != null && dr.Read())
				{
					do
					{
						// For example, manid 12, name X and xml <c/> give "<a>X</a><b>12</b><c/>".
						labsList.Add( new StringBuilder("<a>").Append(getString(dr,1)).Append("</a><b>").Append(dr.GetInt32(0)).Append("</b>"+getString(dr,2)).ToString() );
					}
					while(dr.Read());
				}
				dr.Close();
				return labsList.ToArray();
			}
			catch(Exception) {}
            DatabaseReader.close(dr);
			return new string[0];
        }
        
        /// <summary>
        /// Returns the number that Manufacturer.getContactNum extracts from the first cnilabs row
        /// with this name, or an empty string when there is no such row.
        /// </summary>
        public string getLabContactNum(string name)
        {
            string sql = new StringBuilder().Append("select xml from cnilabs where name=").Append(validateStr(name)).ToString();
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return "";
            }
            string num = Manufacturer.getContactNum(getString(dr, 0));
            dr.Close();
            return num;
        }

    }
}
