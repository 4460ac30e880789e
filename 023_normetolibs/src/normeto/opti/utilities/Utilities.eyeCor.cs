namespace normeto.opti.utilities
{
    using System.Data;

    public partial class Utilities
    {
        #region EyeCor IR import
        /// <summary>
        /// The measurements of one refraction in an EyeCor exam file, by their keys there.
        /// </summary>
        public static readonly string[] EyeCorIRpatternCols = new string[]
        {
            "OD_Sphere", "OD_Cylinder", "OD_Axis", "OD_Add", "OD_Prism", "OD_Base", "OD_VA",
            "OS_Sphere", "OS_Cylinder", "OS_Axis", "OS_Add", "OS_Prism", "OS_Base", "OS_VA"
        };

        /// <summary>
        /// The columns of an IR import setting, one a measurement of EyeCorIRpatternCols (same
        /// index): each holds the field id the measurement goes to, or nothing.
        /// </summary>
        public static readonly string[] EyeCorIRpatterns = new string[]
        {
            "fid_OD_Sphere", "fid_OD_Cylinder", "fid_OD_Axis", "fid_OD_Add", "fid_OD_Prism", "fid_OD_Base", "fid_OD_VA",
            "fid_OS_Sphere", "fid_OS_Cylinder", "fid_OS_Axis", "fid_OS_Add", "fid_OS_Prism", "fid_OS_Base", "fid_OS_VA"
        };

        /// <summary>
        /// The empty table an IR import button's settings are read into (DataTable.ReadXml): one
        /// row a place in the records that can take one refraction, with the column "Name" and
        /// the text columns of EyeCorIRpatterns.
        /// </summary>
        public static DataTable getEyeCorDataTable()
        {
            DataTable dt = new DataTable("EyeCorIR");
            dt.Columns.Add("Name", typeof(string));
            foreach (string p in EyeCorIRpatterns)
                dt.Columns.Add(p, typeof(string));
            return dt;
        }
        #endregion
    }
}
