// Stand-in for Microsoft.Ink's InkEdit: a rich text box that takes typed text. Without a pen device
// and handwriting recognizer it never recognizes ink, so Recognition is never raised.
using System;
using System.Windows.Forms;

namespace Microsoft.Ink
{
    public class RecognitionResult
    {
        public string TopString { get; private set; }

        public RecognitionResult(string topString)
        {
            TopString = topString;
        }
    }

    public class InkEditRecognitionEventArgs : EventArgs
    {
        public RecognitionResult RecognitionResult { get; private set; }

        public InkEditRecognitionEventArgs(RecognitionResult result)
        {
            RecognitionResult = result;
        }
    }

    public delegate void InkEditRecognitionEventHandler(object sender, InkEditRecognitionEventArgs e);

    public class InkEdit : RichTextBox
    {
        /// <summary>Milliseconds after the pen stops before recognition runs.</summary>
        public int RecoTimeout { get; set; }

        public bool UseMouseForInput { get; set; }

        /// <summary>The recognizer's context (for example digits only).</summary>
        public string Factoid { get; set; }

        public event InkEditRecognitionEventHandler Recognition;

        protected virtual void OnRecognition(InkEditRecognitionEventArgs e)
        {
            if (Recognition != null) Recognition(this, e);
        }
    }
}
