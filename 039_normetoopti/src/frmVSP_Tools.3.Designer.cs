namespace normeto.opti
{
    public partial class frmVSP_Tools
    {
    }
}
