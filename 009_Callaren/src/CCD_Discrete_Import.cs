using System;
using System.Xml;
using normeto.libs;

namespace Callaren
{
    /// <summary>
    /// Imports the discrete data of a received CCD (problems, medications, allergies) into an
    /// existing chart as external records, then opens the clinical reconciliation for that chart.
    /// </summary>
    public class CCD_Discrete_Import
    {
        /// <summary>
        /// Returns false when the file is not a CCD that CDAMessageReader can read. The message id
        /// is kept on the reconciliation's Meaningful Use records.
        /// </summary>
        public bool importCCD(string filePath, string msgId, int acctid)
        {
            PatientWithInfo imported;
            try { imported = CDAMessageReader.readFile(filePath); }
            catch (XmlException) { return false; }
            if (imported == null) return false;

            NORMETOAdmin admin = NORMETOAdmin.Admin;
            foreach (problemWrapper diag in imported.diagList)
                admin.saveDiagExternal(acctid, diag, true);
            foreach (orderWrapper med in imported.medList)
            {
                med.filenumber = 14;
                med.acctid = acctid;
                admin.saveMedicationExternal(acctid, med, false);
            }
            foreach (drugallergyWrapper alrg in imported.alrgList)
                admin.saveAllergyExternal(acctid, alrg);

            new recPage_clinicalRecon(admin, acctid, msgId, null).ShowDialog();
            return true;
        }
    }
}
