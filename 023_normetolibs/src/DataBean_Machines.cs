/*
 * Loads one machine row by id into a Machine, or returns null when no row matches.
 */
namespace normeto.libs
{
    using normeto.opti.utilities;
    using System.Text;

    public partial class DataBean
    {
        public Machine getMachine(int macid)
        {
            string sql = new StringBuilder().Append("select macid,man,name,version,status,notes,type,xml,helpfile,data from machines where macid=").Append(macid).ToString();
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if(dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return null;
            }
            // The blob in column 9 is read before the constructor call. The other columns are
            // passed in select order, with columns 0 and 6 as integers and the rest as strings.
            byte[] data = getBlob(dr, 9);
            Machine mac = new Machine(dr.GetInt32(0),
                                getString(dr,1),
                                getString(dr,2),
                                getString(dr,3),
                                getString(dr,4),
                                getString(dr,5),
                                dr.GetInt32(6),
                                getString(dr, 7),
                                getString(dr, 8),
                                data);
            dr.Close();
            return mac;
        }
    }
}
