/*
 * Provides one shared find-and-replace window that works on the text box that had focus on a page
 * when ShowForm was called. ShowForm reuses the static instance unless it is missing or disposed,
 * and points it at the new text box; CloseForm closes it and drops the reference. Searches run
 * from the end of the current selection, wrap once to the start, and follow the Match case box
 * through an ordinal comparison. Replace swaps the selection only if it still equals the search
 * text, and Replace All rewrites the whole text in one assignment.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Callaren
{
    /// <summary>
    /// Find and replace in the text box that has the focus on a page. One window is kept: ShowForm
    /// opens it (or brings it back) on the page's focused text box, CloseForm closes it.
    /// </summary>
    public class findAndReplace : Form
    {
        /// <summary>
        /// Static, so every page shares one window; closing a modeless form disposes it, so the
        /// next ShowForm creates a new one.
        /// </summary>
        private static findAndReplace form;

        /// <summary>
        /// The text box that is searched and edited; it can be disposed while this window stays
        /// open, which is why each action checks IsDisposed.
        /// </summary>
        private TextBox target;
        private TextBox findBox, replaceBox;
        private CheckBox matchCase;

        public static void ShowForm(ContainerControl page)
        {
            // If the page's active control is not a TextBox, no window opens and the existing
            // window keeps its old target.
            TextBox tb = page == null ? null : page.ActiveControl as TextBox;
            if (tb == null) return;
            if (form == null || form.IsDisposed) form = new findAndReplace();
            form.target = tb;
            form.Show();
            form.BringToFront();
        }

        public static void CloseForm()
        {
            if (form != null && !form.IsDisposed) form.Close();
            form = null;
        }

        /// <summary>
        /// Ordinal in both cases, so matching is by character code and does not follow culture
        /// rules.
        /// </summary>
        private StringComparison comparison
        {
            get { return matchCase.Checked ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase; }
        }

        /// <summary>Selects the next match after the selection, starting over at the top once.</summary>
        private bool findNext()
        {
            if (target == null || target.IsDisposed || findBox.Text.Length == 0) return false;
            // Starting after the selection stops a selected match from being found again; Math.Min
            // keeps the start within the text.
            int start = Math.Min(target.SelectionStart + target.SelectionLength, target.Text.Length);
            int i = target.Text.IndexOf(findBox.Text, start, comparison);
            // A single retry from position 0 provides the wrap. With text "abc", find "b" and "b"
            // selected, the search starts at 2, finds nothing, and then reselects the same "b" at
            // 1.
            if (i < 0) i = target.Text.IndexOf(findBox.Text, 0, comparison);
            if (i < 0) return false;
            target.Select(i, findBox.Text.Length);
            target.ScrollToCaret();
            return true;
        }

        private void find_Click(object sender, EventArgs e)
        {
            if (!findNext()) MessageBox.Show("\"" + findBox.Text + "\" was not found.", "Find");
        }

        private void replace_Click(object sender, EventArgs e)
        {
            if (target == null || target.IsDisposed || target.ReadOnly) return;
            // Only a selection that still matches the search text is replaced, so Replace after
            // Find swaps that match; otherwise it simply finds the next one.
            if (target.SelectionLength > 0 && string.Equals(target.SelectedText, findBox.Text, comparison))
                target.SelectedText = replaceBox.Text;
            // Moves on to the next match, or reports that none was found.
            find_Click(sender, e);
        }

        private void replaceAll_Click(object sender, EventArgs e)
        {
            if (target == null || target.IsDisposed || target.ReadOnly || findBox.Text.Length == 0) return;
            string text = target.Text;
            int count = 0;
            int i = text.IndexOf(findBox.Text, 0, comparison);
            while (i >= 0)
            {
                // Each match is cut out and the replacement spliced in; the text is rebuilt once
                // per match.
                text = text.Substring(0, i) + replaceBox.Text + text.Substring(i + findBox.Text.Length);
                count++;
                // The search resumes after the inserted text, so a replacement containing the
                // search text is not replaced again. For example, "aXa" with "a" replaced by "aa"
                // becomes "aaXaa" with a count of 2.
                i = text.IndexOf(findBox.Text, i + replaceBox.Text.Length, comparison);
            }
            // Written back in one assignment, even when the count is 0.
            target.Text = text;
            MessageBox.Show(count + " replaced.", "Replace All");
        }

        private findAndReplace()
        {
            SuspendLayout();
            Text = "Find and Replace";
            Label findLabel = new Label();
            findLabel.Text = "Find:";
            findLabel.Location = new Point(12, 15);
            findLabel.AutoSize = true;
            findBox = new TextBox();
            findBox.Location = new Point(80, 12);
            findBox.Size = new Size(200, 20);
            Label replaceLabel = new Label();
            replaceLabel.Text = "Replace with:";
            replaceLabel.Location = new Point(12, 41);
            replaceLabel.AutoSize = true;
            replaceBox = new TextBox();
            replaceBox.Location = new Point(80, 38);
            replaceBox.Size = new Size(200, 20);
            matchCase = new CheckBox();
            matchCase.Text = "Match case";
            matchCase.Location = new Point(80, 64);
            matchCase.AutoSize = true;
            Button find = new Button();
            find.Text = "Find Next";
            find.Location = new Point(290, 10);
            find.Size = new Size(85, 23);
            find.Click += new EventHandler(find_Click);
            Button replace = new Button();
            replace.Text = "Replace";
            replace.Location = new Point(290, 36);
            replace.Size = new Size(85, 23);
            replace.Click += new EventHandler(replace_Click);
            Button replaceAll = new Button();
            replaceAll.Text = "Replace All";
            replaceAll.Location = new Point(290, 62);
            replaceAll.Size = new Size(85, 23);
            replaceAll.Click += new EventHandler(replaceAll_Click);
            Controls.AddRange(new Control[] { findLabel, findBox, replaceLabel, replaceBox, matchCase, find, replace, replaceAll });
            // Pressing Enter in the window runs Find Next.
            AcceptButton = find;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            // Keeps the window above the page while its text box is being edited.
            TopMost = true;
            ClientSize = new Size(387, 96);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
