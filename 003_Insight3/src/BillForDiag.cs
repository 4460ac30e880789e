using normeto.libs;

namespace Insight3
{
    /// <summary>
    /// One group of the routing slip (recPage_rslip_env): its name, whether it is shown open, its
    /// diagnoses and its procedures.
    /// </summary>
    public class BillForDiag
    {
        public string name;
        public bool open;
        public DiagCode[] dc;
        public Billing[] b;
    }
}
