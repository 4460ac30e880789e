namespace normeto.libs
{
    /// <summary>
    /// The main window's status bar as the library sees it.
    /// </summary>
    public interface IMainPageStatusBar
    {
        /// <summary>
        /// Shows the state of the HIE prompts held in the bundle.
        /// </summary>
        void refreshFromHl7PromptBundle(HL7PromptBundle hl7PromptBundle);
    }
}
