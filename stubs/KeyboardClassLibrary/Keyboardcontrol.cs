// Stand-in for KeyboardClassLibrary's on-screen keyboard: a plain control with one button a key
// that raises UserKeyPressed with the key in SendKeys form.
using System;
using System.Windows.Forms;

namespace KeyboardClassLibrary
{
    public class KeyboardEventArgs : EventArgs
    {
        /// <summary>The key pressed, as SendKeys.Send takes it ("A", " ", "{BACKSPACE}").</summary>
        public string KeyboardKeyPressed { get; private set; }

        public KeyboardEventArgs(string keyboardKeyPressed)
        {
            KeyboardKeyPressed = keyboardKeyPressed;
        }
    }

    public delegate void KeyboardDelegate(object sender, KeyboardEventArgs e);

    public class Keyboardcontrol : UserControl
    {
        public event KeyboardDelegate UserKeyPressed;

        public Keyboardcontrol()
        {
            FlowLayoutPanel keys = new FlowLayoutPanel() { Dock = DockStyle.Fill };
            foreach (char c in "1234567890QWERTYUIOPASDFGHJKLZXCVBNM-.@")
                keys.Controls.Add(keyButton(c.ToString(), c.ToString()));
            keys.Controls.Add(keyButton("Space", " "));
            keys.Controls.Add(keyButton("Back", "{BACKSPACE}"));
            Controls.Add(keys);
        }

        private Button keyButton(string text, string key)
        {
            Button b = new Button() { Text = text, Width = 48, Height = 48, TabStop = false };
            b.Click += (s, e) => UserKeyPressed?.Invoke(this, new KeyboardEventArgs(key));
            return b;
        }
    }
}
