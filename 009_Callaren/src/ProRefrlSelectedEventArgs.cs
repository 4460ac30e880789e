/*
 * Wraps a ProfessionalReferral as EventArgs data, which the constructor stores in a public field.
 */
namespace Callaren
{
    using normeto.libs;

    using System;

    public class ProRefrlSelectedEventArgs : EventArgs
    {
        public ProfessionalReferral selProfRefrl;

        public ProRefrlSelectedEventArgs(ProfessionalReferral selProfRefrl)
        {
            // The reference is stored as given, with no null check.
            this.selProfRefrl = selProfRefrl;
        }
    }
}
