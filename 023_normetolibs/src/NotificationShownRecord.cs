/*
 * Records that a notification was shown to an employee. This part of the class adds the
 * notification id to the inherited employee id and date, and makes copy and equality include that
 * id. The typed Copy overload copies notificationId and passes everything else to BaseCopy. Equals
 * compares notificationId first and then defers to NORMETOObject.Equals.
 */
using System.Xml.Schema;
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace normeto.libs
{
    #region object

    /// <summary>
    /// Class representing a dataset that stores whether a Notification
    /// has been shown to an Employee.
    /// </summary>
    [System.Serializable]
    public partial class NotificationShownRecord : NORMETOObject
    {
        #region members

        /// <summary>
        /// Id of the notification this record refers to. The empid and date fields that the
        /// constructor sets are inherited from the base class.
        /// </summary>
        public long notificationId;

        #endregion members

        #region constructors

        public NotificationShownRecord()
            : base()
        {
        }

        /// <summary>
        /// dateShown is stored in the inherited date field.
        /// </summary>
        public NotificationShownRecord(
            long notificationId,
            int empid,
            System.DateTime dateShown)
            : base()
        {
            this.notificationId = notificationId;
            this.empid = empid;
            this.date = dateShown;
        }

        #endregion constructors

        #region Copy

        /// <summary>
        /// The single-argument form copies the id as well (copyId true) and does a full copy
        /// (partialClone false). A null source or one of a different type leaves this object
        /// unchanged.
        /// </summary>
        public sealed override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is NotificationShownRecord))
                return;
            else
                this.Copy((NotificationShownRecord)source, true, false);
        }

        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is NotificationShownRecord))
                return;
            else
                this.Copy((NotificationShownRecord)source, copyId, partialClone);
        }

        virtual public void Copy(NotificationShownRecord source, bool copyId, bool partialClone)
        {
            if (source == null)
                return;

            notificationId = source.notificationId;

            BaseCopy(source, copyId, partialClone);
        }
        #endregion Copy

        #region equals

        /// <summary>
        /// The hash comes only from base fields, so records that differ only in notificationId
        /// share a hash. This is allowed, because Equals still tells them apart.
        /// </summary>
        public override int GetHashCode()
        {
            return BaseGetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            else if (!(obj is NotificationShownRecord))
                return false;
            else
                return this.Equals((NotificationShownRecord)obj);
        }

        public bool Equals(NotificationShownRecord other)
        {
            if (other == null)
                return false;
            else
                return NotificationShownRecord.Equals(this, other);
        }

        /// <summary>
        /// Two nulls are equal, and one null against a non-null is not. Otherwise notificationId
        /// must match before the base comparison runs.
        /// </summary>
        public static bool Equals(NotificationShownRecord a, NotificationShownRecord b)
        {
            if (a == null && b == null)
                return true;
            else if ((a == null && b != null)
                || (a != null && b == null))
                return false;
            else if (!a.notificationId.Equals(b.notificationId))
                return false;
            else
                return NORMETOObject.Equals((NORMETOObject)a, (NORMETOObject)b);
        }
        #endregion equals
    }
    #endregion object
}
