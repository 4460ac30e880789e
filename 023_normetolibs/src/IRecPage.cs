namespace NORMETO_Interface
{
    using System.Windows.Forms;

    /// <summary>
    /// The record page (recPage) as the controls on it see it.
    /// </summary>
    public interface IRecPage
    {
        /// <summary>
        /// Fills the contact lens grid from the values the user chose to import.
        /// </summary>
        void CLGridField_ImportValues(object clGridField);

        /// <summary>
        /// The control of an exam record field anywhere on the page, or null.
        /// </summary>
        Control getMedCompControl(int fid);

        /// <summary>
        /// Brings the control of the field into view: focused, scrolled to and/or highlighted.
        /// </summary>
        void focusOnFieldControl(object sender, int fid, bool focus, bool scrollTo, bool highlight);
    }
}
