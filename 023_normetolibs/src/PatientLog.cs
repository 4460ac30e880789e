/*
 * Plain record of one patient log entry, holding ids, account id, optional date, user name, an
 * integer action and notes, with every field public and set by its only constructor.
 */
using System;

namespace normeto.libs
{
    public class PatientLog
    {
        public int GarteLixId;
        public int Id;
        public int AcctId;
        public DateTime? LogDate;
        public String Username;
        public int Action;
        public String Notes;

        public PatientLog(int gartelixid, int id, int acctid, DateTime? logDate, String username, int action, String notes)
        {
            this.GarteLixId = gartelixid;
            this.Id = id;
            this.AcctId = acctid;
            this.LogDate = logDate;
            this.Username = username;
            this.Action = action;
            this.Notes = notes;
        }
    }
}
