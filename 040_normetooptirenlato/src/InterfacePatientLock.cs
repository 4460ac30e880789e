/*
 * Holds a lock entry: lock id, record type and id, associate, computer name and app id.
 */
namespace normeto.opti.renlato
{
    public class InterfacePatientLock : WebBase
    {
        public int? lockId;
        public string recordType;
        public int? posRecordId;
        public int? associateId;
        public string pcName;
        public int? appId;
    }
}
