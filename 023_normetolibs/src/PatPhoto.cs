using System;

namespace normeto.libs
{
    /// <summary>
    /// A patient's photo as kept in the audit log for a pat_photos change.
    /// </summary>
    [Serializable]
    public class PatPhoto
    {
        public int acctid;
        public byte[] photo;

        public PatPhoto()
        {
        }
        public PatPhoto(int acctid, byte[] photo)
        {
            this.acctid = acctid;
            this.photo = photo;
        }
    }
}
