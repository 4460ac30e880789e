/*
 * Holds the update and sharing settings for one gartelixid together with its licence details. The
 * five-argument constructor sets the sharing flags, version and notes. The longer constructor
 * chains to it and then adds the beta, email, prompt and licence fields.
 */
namespace normeto.libs
{
    public class RALNEDORUpdates
    {
        public int   gartelixid;
        public bool  sharemr;
        public bool  sharepl;
        public bool  sharebfp;
        public string cversion;
        public string share_notes;

        /// <summary>
        /// Objects built only with this constructor keep default values for the remaining fields:
        /// false flags, null strings, a null expiry date and InOffice as the licence type. Neither
        /// constructor sets sharebfp, so it stays false unless a caller assigns it.
        /// </summary>
        public RALNEDORUpdates(int _gartelixid, bool  _sharemr, bool _sharepl, string _cversion,string _share_notes)
        {
            gartelixid = _gartelixid;
            sharemr = _sharemr;
            sharepl = _sharepl;
            cversion = _cversion;
            share_notes = _share_notes;
        }

        /// <summary>
        /// How the office holds its licence (cpmupdates.license_type); InOffice, 0, is the default.
        /// </summary>
        public enum OfficeLicenseType
        {
            InOffice,
            Lease,
            LeaseReadOnly,
            Cloud,
            DEMO
        }

        public bool requestBeta;
        public bool sendEmail;
        public string email;
        public bool promptUpdate;
        /// <summary>
        /// The licence as stored in cpmupdates: its type and expiry date (null when none is stored).
        /// </summary>
        public OfficeLicenseType officeLicenseType;
        public System.DateTime? officeLicenseExpireDT;

        public RALNEDORUpdates(int _gartelixid, bool _sharemr, bool _sharepl, string _cversion, string _share_notes,
            bool _requestBeta, bool _sendEmail, string _email, OfficeLicenseType _officeLicenseType, System.DateTime? _officeLicenseExpireDT, bool _promptUpdate)
            : this(_gartelixid, _sharemr, _sharepl, _cversion, _share_notes)
        {
            requestBeta = _requestBeta;
            sendEmail = _sendEmail;
            email = _email;
            officeLicenseType = _officeLicenseType;
            officeLicenseExpireDT = _officeLicenseExpireDT;
            promptUpdate = _promptUpdate;
        }
    }
}
