using System;

using normeto.opti.utilities;

namespace normeto.libs
{
    /// <summary>
    /// One patient file (EHR file) to be copied to another patient and date: the grid of the
    /// migration window shows and edits these, and File.Task.migrate_run saves them.
    /// </summary>
    public class File_Migration_Wrapper
    {
        public File file;
        public string patientName_source;
        public int? acctid_dest;
        public string patientName_dest;
        public DateTime? date_dest;

        public File_Migration_Wrapper(File file, string patientName_source, int? acctid_dest, string patientName_dest, DateTime? date_dest)
        {
            this.file = file;
            this.patientName_source = patientName_source;
            this.acctid_dest = acctid_dest;
            this.patientName_dest = patientName_dest;
            this.date_dest = date_dest;
        }

        public string PatientNameAndAcctid_Source
        {
            get { return patientName_source + (file == null ? "" : " (" + file.acctid + ")"); }
        }

        public string PatientNameAndAcctid_Dest
        {
            get { return patientName_dest + (acctid_dest.HasValue ? " (" + acctid_dest.Value + ")" : ""); }
        }

        public DateTime? Date_Dest
        {
            get { return date_dest; }
            set { date_dest = value; }
        }

        public void setDestinationPatient(int acctid, string name)
        {
            this.acctid_dest = acctid;
            this.patientName_dest = name;
        }

        /// <summary>
        /// Saves a copy of the file (same type and data) for the destination patient on the
        /// destination date, or on the file's own date when none is set. A failure is added to
        /// errorTracker.
        /// </summary>
        public bool save(ref NORMETOErrorTracker errorTracker)
        {
            if (file == null || !acctid_dest.HasValue || acctid_dest.Value < 1)
            {
                NORMETOErrorTracker.addStr(ref errorTracker, "File migration: no file or no destination patient", true);
                return false;
            }
            int fid;
            bool saved = NORMETOAdmin.Admin.saveEhrFile(acctid_dest.Value, file.misc, date_dest ?? file.date, file.data, out fid,
                NORMETOAdmin.DataViewType.None, false, file.empid);
            if (!saved)
                NORMETOErrorTracker.addStr(ref errorTracker, "File migration: file " + file.fid + " could not be saved for patient " + acctid_dest.Value, true);
            return saved;
        }
    }
}
