
/*
 * Holds the outcome of a word processor job as four read-write properties: a success flag, a
 * message title and body, and an exception type name.
 */
namespace normeto.word
{
    public class SendToWord_Output
    {
        private bool success;
        private string messageTitle;
        private string messageBody;
        private string exceptionType;

        public bool Success
        {
            get { return success; }
            set { success = value; }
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

        public string ExceptionType
        {
            get { return exceptionType; }
            set { exceptionType = value; }
        }
    }
}
