using System;

namespace normeto.libs
{
    public partial class NORMETOAdmin
    {
        // The user-log calls that name their action and subaction with the types of UserLogTypes.cs;
        // each is stored as the number of its member.

        public bool addUserLog(LogClass action, Enum subaction, String notes, short warn, int acctid = 0)
        {
            return addUserLog((int)action, Convert.ToInt32(subaction), notes, warn, acctid);
        }

        public bool addUserLog(Enum action, Enum subaction, String notes, LogRecord.LogLevel warn, int acctid = 0)
        {
            return addUserLog(Convert.ToInt32(action), Convert.ToInt32(subaction), notes, (short)warn, acctid);
        }

        public bool addUserLog(int action, Enum subaction, String notes, LogRecord.LogLevel warn, int acctid = 0)
        {
            return addUserLog(action, Convert.ToInt32(subaction), notes, (short)warn, acctid);
        }

        public bool addUserLog(Enum action, Enum subaction, String notes, short warn, int acctid = 0)
        {
            return addUserLog(Convert.ToInt32(action), Convert.ToInt32(subaction), notes, warn, acctid);
        }

        public bool addUserLog(Enum action, Enum subaction, String notes, Enum warn, int acctid)
        {
            return addUserLog(Convert.ToInt32(action), Convert.ToInt32(subaction), notes, (short)Convert.ToInt32(warn), acctid);
        }

        // A call that names neither notes nor a warn level is a basic entry without notes.
        public bool addUserLog(int action, int subaction)
        {
            return addUserLog(action, subaction, null, (short)LogRecord.LogLevel.Basic, 0);
        }

        // A call that names no warn level is a basic entry.
        public bool addUserLog(Enum action, Enum subaction, String notes)
        {
            return addUserLog(Convert.ToInt32(action), Convert.ToInt32(subaction), notes, (short)LogRecord.LogLevel.Basic, 0);
        }

        public enum UserLogEntryType
        {
            MC_EDIT = 122
        }

        public enum MedCompModifiers
        {
            CompletedOrNot = 1,
            PhysicianID = 2
        }

        /// <summary>
        /// The kiosk settings written to or read from a file (adminPage_integrations): the action,
        /// its subaction, and the screen, passed as the warn level (between 1 and 3 to be written).
        /// </summary>
        public enum UserLogDataID { KIOSK_DATA = 129 }
        public enum KioskUpdateTypeDetails { EXPORT = 1, IMPORT = 2 }
        public enum UserLogScreens { INTEGRATIONS = 2 }
    }
}
