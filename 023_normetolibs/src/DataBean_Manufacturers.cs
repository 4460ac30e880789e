/*
 * Looks up a manufacturer by id across two tables, cnimanufacturers first and upcmans second.
 */
namespace normeto.libs
{
    using normeto.opti.utilities;
    using System;
    using System.Text;
    
    public partial class DataBean
    {
        public Manufacturer getMan(int manid)
        {
			try
			{
				Manufacturer man = getManLabVen("cnimanufacturers", manid);
                // manid 0 is the not-found marker from getManLabVen, so upcmans is only queried on
                // a miss. An exception returns null.
                if(man.manid != 0)
                    return man;
				return getManLabVen("upcmans", manid);
			}
			catch(Exception) {}
			return null;
        }

        public Manufacturer getManLabVen(string table, int manid)
        {
            // With select *, the values come from column positions 1 and 2, so they depend on each
            // table's column order. A miss yields a placeholder with manid 0 and name "Not Found"
            // rather than null.
            string sql = new StringBuilder().Append("select * from ").Append(table).Append(" where manid=").Append(manid).ToString();
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if(dr != null && dr.Read())
            {
                Manufacturer man = new Manufacturer(manid, getString(dr, 1), getString(dr, 2));
                DatabaseReader.close(dr);
                return man;
            }
            DatabaseReader.close(dr);
            return new Manufacturer(0, "Not Found", "");
        }
    }
}
