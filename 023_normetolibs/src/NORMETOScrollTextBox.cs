/*
 * A TextBox whose window procedure can catch mouse-wheel messages and hand them to the overridable
 * OnMouseScroll before the base control sees them. The wheel delta is taken from the high word of
 * WParam by the nested helpers. A subclass that sets Handled on the event args stops the message
 * from reaching the base control. Passing false for override_scroll makes the control behave as a
 * plain TextBox.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using normeto.opti;
using normeto.opti.utilities;

using ElteVel;

namespace normeto.libs {
    /// <summary>
    /// Comprehensive information regarding the underlying implementation of this function can be found
    /// here: <a href="http://www.codeproject.com/KB/tabs/TabMouseWheel.aspx"></a>
    /// </summary>
    public class NORMETOScrollTextBox : System.Windows.Forms.TextBox, IControl_Handle {
        /// <summary>
        /// Set only in the constructor and read on every message in WndProc.
        /// </summary>
        private bool override_scroll = false;
        public NORMETOScrollTextBox() : this(true) { InitializeComponent(); }
        private System.ComponentModel.IContainer components = null;
        public NORMETOScrollTextBox(bool override_scroll = true) {
            this.override_scroll = override_scroll;
            InitializeComponent();
        }
        protected override void WndProc(ref Message m) {
            // Any exception is logged and swallowed, so a throw before the base call means that
            // message never reaches the base control.
            try {
                if (!override_scroll) {
                    base.WndProc(ref m);
                    return;
                }
                // 0x20A is WM_MOUSEWHEEL, as the comment below says.
                if (m.Msg == 0x20A) {
                    int delta = NativeMethods.GET_WHEEL_DELTA_WPARAM(m.WParam);
                    // Cursor.Position gives screen coordinates, not client coordinates, so X and Y
                    // here are screen positions.
                    System.Windows.Forms.HandledMouseEventArgs e = new System.Windows.Forms.HandledMouseEventArgs(
                    MouseButtons.Middle, 1, Cursor.Position.X, Cursor.Position.Y, delta, false);
                    OnMouseScroll(e);
                    // Handle the mouse wheel ourselves, so we do not want to pass this
                    // WM_MOUSEWHEEL event to the base class...
                    if (e.Handled)
                        return;
                }
                base.WndProc(ref m);
            } catch (Exception e) {
                Logger.WriteError(e);
            }
        }
        /// <summary>
        /// The base version does nothing and leaves Handled false, so without an override every
        /// wheel message still goes on to the base control.
        /// </summary>
        public virtual void OnMouseScroll(System.Windows.Forms.HandledMouseEventArgs e) {
            
        }

        internal static class NativeMethods {
            internal static ushort HIWORD(IntPtr dwValue) {
                // The pointer is widened to long before shifting so the same code works on 32-bit
                // and 64-bit pointers.
                return (ushort)(((long)dwValue >> 16) & 0xffff);
            }

            internal static ushort HIWORD(uint dwValue) {
                return (ushort)(dwValue >> 16);
            }

            internal static int GET_WHEEL_DELTA_WPARAM(IntPtr wParam) {
                // Casting the high word to short restores the sign: a high word of 0xFF88 becomes
                // -120, one notch toward the user.
                return (short)HIWORD(wParam);
            }

            internal static int GET_WHEEL_DELTA_WPARAM(uint wParam) {
                return (short)HIWORD(wParam);
            }
        }

        /// <summary>
        /// Hides the protected base method behind a public one so callers outside the class can
        /// destroy the window handle.
        /// </summary>
        new public void DestroyHandle() {
            base.DestroyHandle();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
    }
}
