/*
 * Holds one result reported by the TWAIN helper process. TwainHandler deserializes it from a
 * TwainOutput element found in the helper's standard output. Purpose decides what happens next: on
 * Error the message title and body are shown, and on SelectComplete or ScanComplete the queued
 * scan command is run, or the completion event is raised with this object as sender.
 */
namespace normeto.libs.Twain
{
    /// <summary>
    /// Stores information passed back from the TWAIN helper process.
    /// </summary>
    public class TwainOutput
    {
        private Purpose purpose;
        private bool success;
        private string filePath;
        private string messageTitle;
        private string messageBody;

        public TwainOutput()
        {

        }

        public Purpose PurposeProp
        {
            get { return purpose; }
            set { purpose = value; }
        }

        public bool Success
        {
            get { return success; }
            set { success = value; }
        }

        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }

        public string MessageTitle
        {
            get { return messageTitle; }
            set { messageTitle = value; }
        }

        public string MessageBody
        {
            get { return messageBody; }
            set { messageBody = value; }
        }


        /// <summary>
        /// Purpose values that TwainHandler checks to decide between showing an error and
        /// continuing or completing the operation.
        /// </summary>
        public enum Purpose
        {
            Error,
            SelectComplete,
            ScanComplete
        }

    }
}
