/*
 * Builds a dialog from the caller's button captions and reports the pressed button as a 1-based
 * number. Every ShowBox overload goes through build, then show. build resets the form's controls
 * and presets rVal to the cancel number. show either runs the form modally and reads rVal back, or
 * shows it modelessly and returns 0. A button click overwrites rVal before closing, so rVal keeps
 * the cancel value only when the form closes some other way. The DialogResult overload maps the
 * standard MessageBoxButtons to captions and maps the result back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace normeto.opti.utilities
{
    /// <summary>
    /// A message box with buttons of the caller's own text. ShowBox returns the number (1 = first)
    /// of the button clicked, kept in rVal; closing the box without a click returns the cancel
    /// button's number (by default the last button). Code that closes the box itself can set rVal
    /// first. blockFurtherMessageBoxes (modal) false shows the box and returns 0 at once.
    /// </summary>
    public class CustomMessageBox : Form
    {
        public int rVal;

        /// <summary>
        /// With GrowAndShrink auto-sizing, the form fits itself to whatever layout build adds
        /// later.
        /// </summary>
        public CustomMessageBox()
        {
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        private void build(string title, string text, string[] buttonTexts, int? cancelButton)
        {
            if (buttonTexts == null || buttonTexts.Length == 0) buttonTexts = new string[] { "OK" };
            Text = title ?? string.Empty;
            // This preset is the result when the box closes without a click; cancelButton is
            // stored as given. For example, three buttons and no cancelButton give 3.
            rVal = cancelButton ?? buttonTexts.Length;
            // Clearing first lets build run again on a box the caller passes back in, without
            // stacking a second layout.
            Controls.Clear();

            TableLayoutPanel layout = new TableLayoutPanel();
            layout.AutoSize = true;
            layout.ColumnCount = 1;
            layout.Padding = new Padding(10);
            Label label = new Label();
            label.AutoSize = true;
            // A maximum height of 0 means no height limit, so long text wraps at 600 pixels and
            // grows downward.
            label.MaximumSize = new Size(600, 0);
            label.Text = text ?? string.Empty;
            layout.Controls.Add(label);

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.AutoSize = true;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Dock = DockStyle.Fill;
            // The panel flows right to left, so adding buttons from last to first puts the first
            // button leftmost. For example, {"Yes","No"} shows Yes, then No.
            for (int i = buttonTexts.Length - 1; i >= 0; i--)
            {
                Button button = new Button();
                button.AutoSize = true;
                button.Text = buttonTexts[i];
                // Copying to a per-iteration local gives each handler its own number. Capturing
                // the shared loop variable would give every handler the value left after the loop
                // ends.
                int number = i + 1;
                button.Click += (sender, e) => { rVal = number; Close(); };
                buttons.Controls.Add(button);
                // As AcceptButton, the first button is pressed by Enter.
                if (i == 0) AcceptButton = button;
            }
            layout.Controls.Add(buttons);
            Controls.Add(layout);
        }

        private static int show(CustomMessageBox box, bool modal)
        {
            if (!modal)
            {
                // The box stays open after this returns, so rVal only gets its answer when the box
                // closes later.
                box.Show();
                return 0;
            }
            // ShowDialog blocks until the box closes, so rVal is final when it is read.
            box.ShowDialog();
            return box.rVal;
        }

        public static int ShowBox(string title, string text)
        {
            return ShowBox(title, text, true);
        }

        public static int ShowBox(string title, string text, bool blockFurtherMessageBoxes)
        {
            return ShowBox(new CustomMessageBox(), title, text, "OK", blockFurtherMessageBoxes);
        }

        public static int ShowBox(string title, string text, string[] buttonTexts, int? cancelButton = null, bool blockFurtherMessageBoxes = true)
        {
            return ShowBox(title, text, buttonTexts, cancelButton, 0, blockFurtherMessageBoxes);
        }

        /// <summary>
        /// timeoutSeconds above 0 closes the box after that time, which returns the cancel button.
        /// </summary>
        public static int ShowBox(string title, string text, string[] buttonTexts, int? cancelButton, int timeoutSeconds, bool blockFurtherMessageBoxes)
        {
            CustomMessageBox box = new CustomMessageBox();
            box.build(title, text, buttonTexts, cancelButton);
            if (timeoutSeconds > 0)
            {
                // The interval is in milliseconds, so 5 seconds gives 5000. The countdown starts
                // only when the box is shown. Tick stops the timer so it fires once, and the timer
                // is disposed on close. Tick leaves rVal alone, so a timeout returns the cancel
                // number.
                Timer timer = new Timer();
                timer.Interval = timeoutSeconds * 1000;
                timer.Tick += (sender, e) => { timer.Stop(); box.Close(); };
                box.Shown += (sender, e) => timer.Start();
                box.FormClosed += (sender, e) => timer.Dispose();
            }
            return show(box, blockFurtherMessageBoxes);
        }

        /// <summary>
        /// Shows the caller's own box, which the caller can close from elsewhere.
        /// </summary>
        public static int ShowBox(CustomMessageBox box, string title, string text, bool modal)
        {
            return ShowBox(box, title, text, "OK", modal);
        }

        public static int ShowBox(CustomMessageBox box, string title, string text, string buttonText, bool modal)
        {
            if (box == null) box = new CustomMessageBox();
            // With a null cancel, closing the box returns 1, the only button.
            box.build(title, text, new string[] { buttonText }, null);
            return show(box, modal);
        }

        /// <summary>
        /// The standard buttons; returns the DialogResult of the one clicked (Cancel, No, Abort
        /// or the only button when the box is closed).
        /// </summary>
        public static DialogResult ShowBox(string title, string text, MessageBoxButtons buttons)
        {
            DialogResult[] results;
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: results = new[] { DialogResult.OK, DialogResult.Cancel }; break;
                case MessageBoxButtons.AbortRetryIgnore: results = new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore }; break;
                case MessageBoxButtons.YesNoCancel: results = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }; break;
                case MessageBoxButtons.YesNo: results = new[] { DialogResult.Yes, DialogResult.No }; break;
                case MessageBoxButtons.RetryCancel: results = new[] { DialogResult.Retry, DialogResult.Cancel }; break;
                default: results = new[] { DialogResult.OK }; break;
            }
            string[] texts = new string[results.Length];
            // The captions are the enum names, for example "Retry".
            for (int i = 0; i < results.Length; i++) texts[i] = results[i].ToString();
            // The cancel button is Cancel if present, else No, else Abort, converted to 1-based
            // below. For example, YesNo has No at index 1, which gives cancel button 2. OK alone
            // has none of these, so it passes null and build falls back to 1.
            int cancel = Array.IndexOf(results, DialogResult.Cancel);
            if (cancel < 0) cancel = Array.IndexOf(results, DialogResult.No);
            if (cancel < 0) cancel = Array.IndexOf(results, DialogResult.Abort);
            int selection = ShowBox(title, text, texts, cancel < 0 ? (int?)null : cancel + 1);
            // A number outside the results, such as the 0 of a modeless box, gives None.
            return selection >= 1 && selection <= results.Length ? results[selection - 1] : DialogResult.None;
        }
    }
}
