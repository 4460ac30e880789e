using System;
using System.Text;
using normeto.libs;

namespace Callaren
{
    public partial class HCFA_form3
    {
        /// <summary>
        /// The print-image lines of the 5010 claim saved in xml, billed by empid.
        /// </summary>
        public StringBuilder[] getElectronicClaim(string xml, int empid)
        {
            throw new NORMETOException("Electronic Claims", "Print-image claims need the CMS-1500 box layout, which is not part of this build; use ANSI 5010 claims (Admin > Company).");
        }
    }
}
