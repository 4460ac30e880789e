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
