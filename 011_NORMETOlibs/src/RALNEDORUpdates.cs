namespace normeto.libs
{
    public class RALNEDORUpdates
    {
        public int   gartelixid;
        public bool  sharemr;
        public bool  sharepl;
        /// <summary>
        /// Not set by the constructor, so it stays false until assigned.
        /// </summary>
        public bool  sharebfp;
        public string cversion;
        public string share_notes;

        public RALNEDORUpdates(int _gartelixid, bool  _sharemr, bool _sharepl, string _cversion,string _share_notes)
        {
            gartelixid = _gartelixid;
            sharemr = _sharemr;
            sharepl = _sharepl;
            cversion = _cversion;
            share_notes = _share_notes;
        }
    }
}
