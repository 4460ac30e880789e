/*
 * Secure message payload: optional sender and two optional receiver entity types, plus a reply
 * flag, all set by the constructor.
 */
using normeto.opti.utilities;
using System;

namespace normeto.libs.MU
{
    public class SecureMessage
    {
        public Nullable<EntityType> sender;
        public Nullable<EntityType> receiver;
        public Nullable<EntityType> receiver2;
        public bool reply;

        #region Enum EntityType
        /// <summary>
        /// No member sets a value, so PatientOrAuthRep is 0 and Provider is 1.
        /// </summary>
        public enum EntityType
        {
            PatientOrAuthRep,
            Provider
        }
        #endregion

        public SecureMessage(Nullable<EntityType> sender, Nullable<EntityType> receiver, Nullable<EntityType> receiver2, bool reply)
        {
            this.sender = sender;
            this.receiver = receiver;
            this.receiver2 = receiver2;
            this.reply = reply;
        }
    }
}
