namespace Insight3
{
    // Members that the recPage pieces use and that no copy declares.
    public partial class recPage
    {
        /// <summary>The action getPermission asks the employee's rights for.</summary>
        public enum getpermission
        {
            editMedRec,
            editMedRecTemplates,
            changeMedRecInfoDate,
            changeMedRecInfoAcctid,
            deleteMedRecs,
            deleteAddednum
        }

        /// <summary>
        /// With readOnly set, which read-only use the page serves (the constructor's readOnlyNum);
        /// 0 is a plain read-only view.
        /// </summary>
        private int readOnlyNum;
    }
}
