using System;
using normeto.libs.Messaging;

namespace normeto.libs
{
    /// <summary>
    /// The main window as the library sees it (NORMETOAdmin.mainPage).
    /// </summary>
    public interface IMainPage
    {
        /// <summary>
        /// The main window's status bar.
        /// </summary>
        IMainPageStatusBar getStatusBar();

        /// <summary>
        /// Called when a check for new messages has finished, to show what it found.
        /// </summary>
        void messageCheckComplete(RALNEDORMessageCheck_TaskData data);

        /// <summary>
        /// Closes the main window.
        /// </summary>
        void close_mainWin(object sender, EventArgs e);
    }
}
