using System;
using System.Drawing;
using System.Windows.Forms;

namespace normeto.opti.utilities
{
    /// <summary>
    /// A message box with buttons of the caller's own text. ShowBox returns the number (1 = first)
    /// of the button clicked; closing the box returns cancelButton.
    /// </summary>
    public class CustomMessageBox : Form
    {
        private int selection;

        public CustomMessageBox(string title, string text, string[] buttonTexts, int cancelButton, bool topMost)
        {
            Text = title ?? string.Empty;
            TopMost = topMost;
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            selection = cancelButton;

            TableLayoutPanel layout = new TableLayoutPanel();
            layout.AutoSize = true;
            layout.ColumnCount = 1;
            layout.Padding = new Padding(10);
            Label label = new Label();
            label.AutoSize = true;
            label.MaximumSize = new Size(600, 0);
            label.Text = text ?? string.Empty;
            layout.Controls.Add(label);

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.AutoSize = true;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Dock = DockStyle.Fill;
            for (int i = buttonTexts.Length - 1; i >= 0; i--)
            {
                Button button = new Button();
                button.AutoSize = true;
                button.Text = buttonTexts[i];
                int number = i + 1;
                button.Click += (sender, e) => { selection = number; Close(); };
                buttons.Controls.Add(button);
                if (i == 0) AcceptButton = button;
            }
            layout.Controls.Add(buttons);
            Controls.Add(layout);
        }

        public static int ShowBox(string title, string text)
        {
            return ShowBox(title, text, new string[] { "OK" }, 1);
        }

        public static int ShowBox(string title, string text, bool topMost)
        {
            return ShowBox(title, text, new string[] { "OK" }, 1, topMost);
        }

        public static int ShowBox(string title, string text, string[] buttonTexts, int cancelButton, bool topMost = false)
        {
            if (buttonTexts == null || buttonTexts.Length == 0) buttonTexts = new string[] { "OK" };
            using (CustomMessageBox box = new CustomMessageBox(title, text, buttonTexts, cancelButton, topMost))
            {
                box.ShowDialog();
                return box.selection;
            }
        }
    }
}
