using System.Windows.Forms;

namespace normeto.libs.Messaging
{
    /// <summary>
    /// The view of one message thread, kept by RALNEDORMessageThreadUIWrapper for a thread's tab.
    /// </summary>
    public class RALNEDORMessageThreadViewer : UserControl
    {
        /// <summary>
        /// The thread shown; setting it shows the thread's description as the view's text.
        /// </summary>
        public RALNEDORMessageThread Thread
        {
            get { return thread; }
            set
            {
                thread = value;
                Text = value != null ? value.description : string.Empty;
            }
        }
        private RALNEDORMessageThread thread;
    }
}
