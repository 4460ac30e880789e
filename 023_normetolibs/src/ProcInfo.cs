using System;

namespace normeto.libs
{
    /// <summary>
    /// A procedure done for a patient: the charge (Trans, with the invoice date) and the billing
    /// code it was billed under.
    /// </summary>
    [Serializable]
    public class ProcInfo
    {
        public Trans proc;
        public Billing billType;

        public ProcInfo()
        {
        }

        public ProcInfo(Trans proc, Billing billType)
        {
            this.proc = proc;
            this.billType = billType;
        }
    }
}
