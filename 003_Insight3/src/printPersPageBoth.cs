using System;
using System.Windows.Forms;
using normeto.libs;

namespace Insight3
{
    /// <summary>
    /// Prints the spectacle and the contact lens prescription of one record together: it opens
    /// the spectacle Rx print page and the contact lens Rx print page, each with its own date.
    /// clxml is the record's contact lens xml (CL0, CL1, ...), which the CL page reads inside "CL".
    /// </summary>
    public class printPersPageBoth
    {
        public printPersPageBoth(NORMETOAdmin admin, int acctid, string spxml, int spIndex, string clxml, Control c,
            DateTime? spDate, DateTime? clDate, string liscnum, string doctor, int empid, AuditLog_RecordAction.AddWrapper alAddWrapMcrx)
        {
            new printPersPage(admin, acctid, spxml, spDate, spIndex, liscnum, doctor, empid, alAddWrapMcrx);
            new printPersPageCL(admin, acctid, c, clDate, liscnum, doctor, empid, CNIcomponent.makexml(clxml, "CL"), alAddWrapMcrx);
        }
    }
}
