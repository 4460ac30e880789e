/*
 * Shows a notice form on a thread of its own. Popup starts the thread, and CreateForm builds the
 * form with a click that acts once, a timer that closes the form once it is shown, and a closed
 * callback. Application.Run gives the thread its own message loop, which ends when the form
 * closes; the using block then disposes the form. Failures while building or running the form are
 * only written to the trace output.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace normeto.opti.utilities
{
    /// <summary>
    /// A small notice in the lower right corner of the screen that closes itself after a while.
    /// Clicking the notice runs the click handler and closes it. Each notice runs on its own
    /// thread, so it can be raised from any thread without blocking the caller.
    /// </summary>
    public static class PopupNotifier
    {
        public static void Popup(Image image, string title, string text, EventHandler click = null, EventHandler closed = null, Font font = null, int delayMs = 5000, bool topMost = false)
        {
            Thread t = new Thread(delegate ()
            {
                try
                {
                    using (Form form = CreateForm(image, title, text, click, closed, font, delayMs, topMost))
                        Application.Run(form);
                }
                catch (Exception ex)
                {
                    // An error here never reaches the caller, which has already returned from
                    // Popup.
                    System.Diagnostics.Trace.WriteLine("PopupNotifier: " + title + ": " + text + " (" + ex.Message + ")");
                }
            });
            // A background thread does not keep the process alive if the program exits while a
            // notice is showing.
            t.IsBackground = true;
            // Windows Forms controls need a single-threaded apartment.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
        }

        private static Form CreateForm(Image image, string title, string text, EventHandler click, EventHandler closed, Font font, int delayMs, bool topMost)
        {
            Form form = new Form();
            form.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.Manual;
            form.TopMost = topMost;
            form.Text = title ?? string.Empty;
            form.Size = new Size(320, 120);
            Rectangle area = Screen.PrimaryScreen != null ? Screen.PrimaryScreen.WorkingArea : new Rectangle(0, 0, 800, 600);
            // With a working area of 1920 by 1040, the 320 by 120 form lands at (1590, 910), 10
            // pixels in from the corner. Without a primary screen, an 800 by 600 area is assumed.
            form.Location = new Point(area.Right - form.Width - 10, area.Bottom - form.Height - 10);

            if (image != null)
            {
                PictureBox pic = new PictureBox();
                pic.Image = image;
                pic.SizeMode = PictureBoxSizeMode.Zoom;
                pic.Dock = DockStyle.Left;
                pic.Width = 48;
                form.Controls.Add(pic);
            }

            Label label = new Label();
            label.Text = text ?? string.Empty;
            label.Dock = DockStyle.Fill;
            label.Padding = new Padding(6);
            if (font != null)
                label.Font = font;
            form.Controls.Add(label);
            // Bringing the label to the front makes it docked last, so it fills the space the
            // picture leaves on the left.
            label.BringToFront();

            // The flag makes the handler run at most once, even if a second click arrives before
            // the form is gone.
            bool clicked = false;
            EventHandler onClick = delegate (object sender, EventArgs e)
            {
                if (clicked)
                    return;
                clicked = true;
                if (click != null)
                    click(sender, e);
                form.Close();
            };
            label.Click += onClick;
            form.Click += onClick;

            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            // Timer intervals must be positive, so a zero or negative delay becomes one
            // millisecond.
            timer.Interval = Math.Max(1, delayMs);
            timer.Tick += delegate (object sender, EventArgs e)
            {
                timer.Stop();
                form.Close();
            };
            // Starting the timer at Shown counts the delay from when the notice appears, not from
            // when it was built.
            form.Shown += delegate (object sender, EventArgs e) { timer.Start(); };
            form.FormClosed += delegate (object sender, FormClosedEventArgs e)
            {
                timer.Dispose();
                // closed gets the form as sender and runs on the notice's thread, not on the
                // caller's.
                if (closed != null)
                    closed(form, EventArgs.Empty);
            };
            return form;
        }
    }
}
