using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace normeto.opti.kiosk
{
    public partial class KioskScreen_v2 : Form
    {
        /// <summary>
        /// The kiosk's error log, beside kioskSet.ini.
        /// </summary>
        private static readonly string kioskErrorLogPath = Utilities.rootDir + @"\kioskErrors.log";

        /// <summary>
        /// The shared folder the kiosk's admin read from kioskSharedFolder.ini.
        /// </summary>
        private string getSharedFolder()
        {
            return admin.sharedFolderPath;
        }

        /// <summary>
        /// Scans a card on the kiosk's default scanner, without the scanner's dialog, into page 0
        /// of temptwain_filename ("scan" + "0.jpg" in the temp folder unless set); twainScan gets
        /// the result, a boxed true when the page was written.
        /// </summary>
        private void twain()
        {
            if (temptwain_filename == null)
                temptwain_filename = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "scan");
            new normeto.opti.twain.MainFrame().Acquire(temptwain_filename + "0.jpg", normeto.opti.twain.MainFrame.imageType.JPEG, new EventHandler(twainScan), null, true, false);
        }

        /// <summary>
        /// Adds a note to the current patient's sign-in notes.
        /// </summary>
        private void addNote(string note)
        {
            notesStrings[currentPatientIndex].Add(note);
        }

        /// <summary>
        /// Notes that the patient answered none for the given item, in the form of the MISSING: and
        /// INCORRECT: notes.
        /// </summary>
        private void addNoneNote(string item)
        {
            addNote("NONE: " + item);
        }

        /// <summary>
        /// The second field of kioskSet.ini ("true|true" or "true|false"), set after the first front scan.
        /// </summary>
        private bool isPerpetualScanningSet()
        {
            string setFile = Utilities.rootDir + @"\kioskSet.ini";
            if (!System.IO.File.Exists(setFile))
                return false;
            string[] fields = System.IO.File.ReadAllText(setFile).Trim().Split('|');
            return fields.Length > 1 && fields[1].Trim().Equals("true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
