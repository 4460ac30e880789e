/*
 * Replaces Ctrl+V handling. Clipboard RTF replaces the whole content. HTML is written into a
 * WebBrowser document, selected and copied, which replaces the clipboard, and then pasted over all
 * the text. Anything else replaces the text with plain clipboard text. Returning true keeps the
 * key from the base handling.
 */
using System.Windows.Forms;

namespace normeto.opti.utilities
{
    public class NORMETORichTextBox2 : RichTextBox
    {
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Control | Keys.V))
            {

                if (Clipboard.ContainsText(TextDataFormat.Rtf))
                    Rtf = Clipboard.GetText(TextDataFormat.Rtf);
                else if (Clipboard.ContainsText(TextDataFormat.Html))
                {
                    WebBrowser wb = new WebBrowser();
                    wb.Navigate("about:blank");
                    wb.Document.Write(Clipboard.GetText(TextDataFormat.Html));
                    wb.Document.ExecCommand("SelectAll", false, null);
                    wb.Document.ExecCommand("Copy", false, null);
                    SelectAll();
                    base.Paste();
                }
                else Text = Clipboard.GetText();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
