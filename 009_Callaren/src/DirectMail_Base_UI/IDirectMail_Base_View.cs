namespace CNI_Interface
{
    /// <summary>
    /// The Direct mail / Kno2 message window (Callaren.DirectMail_Base_UI.DirectMail_Base_View).
    /// </summary>
    public interface IDirectMail_Base_View
    {
    }
}
