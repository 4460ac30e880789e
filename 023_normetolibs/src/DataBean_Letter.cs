/*
 * Loads every post_letter row of type 4 as a LetterMod and returns an empty array when there are
 * none.
 */
namespace normeto.libs
{
    using normeto.opti.utilities;
    using System.Collections.Generic;
    
    public partial class DataBean
    {
        public LetterMod[] getLetterMod()
        {
            string sql = "select letternum,xml from post_letter where type=4";
            DatabaseReader drPostc = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if(drPostc == null || !drPostc.Read())
            {
                DatabaseReader.close(drPostc);
                return new LetterMod[0];
            }
            List<LetterMod> postcList = new List<LetterMod>();
            do
            {
                // The constructor takes the xml first and the letter number second, the reverse of
                // the column order.
                postcList.Add(new LetterMod(getString(drPostc, 1),drPostc.GetInt32(0)));
            }
            while(drPostc.Read());
            drPostc.Close();
            return postcList.ToArray();
        }
    }
}
