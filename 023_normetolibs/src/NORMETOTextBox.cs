/*
 * A text box that binds an arbitrary data object (allergies, medications, orders) and colours
 * itself by a status level and by whether it holds text. One static field tracks the instance most
 * recently focused on the main thread, and the protected static helpers act on that instance. On
 * focus the current colour is saved in c and replaced with a highlight; on losing focus c is put
 * back. Status changes and text changes also update c, so the colour restored on leaving reflects
 * the latest status.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using normeto.opti.utilities;

namespace normeto.libs {
    public class NORMETOTextBox : NORMETOScrollTextBox {
        /// <summary>
        /// The saved back colour that OnLostFocus restores; it is written by OnGotFocus,
        /// OnTextChanged and setStatus.
        /// </summary>
        public System.Drawing.Color c;
        private static System.Windows.Forms.Control _current_focus = null;
        /// <summary>
        /// Shared by all instances; reads from other threads return null and writes from other
        /// threads are ignored.
        /// </summary>
        public static System.Windows.Forms.Control current_focus {
            get {
                if (!VelteRix.BasicUtilities.IsMainThread)
                    return null;
                else
                    return _current_focus;
            }
            set {
                if (!VelteRix.BasicUtilities.IsMainThread)
                    return;
                _current_focus = value;
            }
        }
        public object dataObject;
        public int status;
        public System.Drawing.Font myFont;

        public NORMETOTextBox() : base() { }

        public NORMETOTextBox(bool show_new, int width, int height, Control parent, BorderStyle bs) {
            this.BorderStyle = bs;
            this.Width = width;
            this.Height = height;
        }

        public virtual void OnLeave() { }

        public virtual object getDataObject() {
            return dataObject;
        }

        public virtual DrugAllergy getDrugAllergy() {
            if (this.dataObject is DrugAllergy) {
                return (DrugAllergy)dataObject;
            } return null;
        }

        public virtual Medication getMed() {
            if (this.dataObject is Medication) {
                return (Medication)this.getDataObject();
            } else if (this.dataObject is MedicationOrder) {
                return ((MedicationOrder)this.dataObject).Drug;
            } else if (this.dataObject is BasicOrder) {
                // Assumes the order's Item is a MedicationOrder; the direct cast throws if it is
                // some other kind.
                return ((MedicationOrder)((BasicOrder)this.dataObject).Item).Drug;
            } else if (this.dataObject is DrugAllergy) {
                return ((DrugAllergy)this.dataObject).Drug;
            } return null;
        }

        public virtual MedicationOrder getMedOrder() {
            if (this.dataObject is MedicationOrder) {
                return (MedicationOrder)this.dataObject;
            } else if (this.dataObject is BasicOrder) {
                return (MedicationOrder)((BasicOrder)this.dataObject).Item;
            } return null;
        }

        protected override void OnHandleCreated(System.EventArgs e) {
            base.OnHandleCreated(e);
        }

        protected override void OnGotFocus(System.EventArgs e) {
            // A box that is already the recorded focus keeps its current colours and skips the
            // rest of this handler.
            if (current_focus == this) return;
            c = this.BackColor;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            // The changed colour is passed on through CrystalGUI after the highlight is applied.
            CrystalGUI.updateGUIcolors(this);
            current_focus = this;
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(System.EventArgs e) {
            this.BackColor = c;
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Static handler that sizes an item to the focused control; it leaves the size unchanged
        /// when nothing is recorded, which includes calls off the main thread.
        /// </summary>
        public static void OnMeasureItem(object sender, MeasureItemEventArgs e) {
            if (current_focus != null) {
                e.ItemHeight = current_focus.Height;
                e.ItemWidth = current_focus.Width;
            }
        }

        protected override void OnReadOnlyChanged(EventArgs e) {
            if (this.ReadOnly) {
                this.BackColor = System.Drawing.Color.Gainsboro;
            } else {
                this.BackColor = System.Drawing.Color.White;
            }
        }

        /// <summary>
        /// Status 0 turns colouring off. Non-empty text shows the filled colour, or the highlight
        /// while focused. Empty text shows the suggested colour for 1 or the required colour for 2.
        /// Other values keep the current colour.
        /// </summary>
        protected override void OnTextChanged(EventArgs e) {
            if (status != 0) {
                if (!String.Equals(this.Text, "")) {
                    if (this.Focused) {
                        this.BackColor = System.Drawing.Color.LightSteelBlue;
                    } else {
                        this.BackColor = RecForProc.filledColor;
                    }
                    // Stores the filled colour even while focused, so leaving the box shows filled
                    // rather than the highlight.
                    c = RecForProc.filledColor;
                } else {
                    if (status == 1) {
                        this.BackColor = RecForProc.suggestedColor;
                    } else if (status == 2) {
                        this.BackColor = RecForProc.requiredColor;
                    }
                    c = this.BackColor;
                }
                CrystalGUI.updateGUIcolors(this);
                // Only the grandparent is redrawn here; setStatus also falls back to the parent or
                // the box itself.
                if (this.Parent != null && this.Parent.Parent != null) this.Parent.Parent.Invalidate();
            }
            base.OnTextChanged(e);
        }

        public virtual void setDataObject(object o) {
            this.dataObject = o;
            // o must not be null, because ToString is called on it; setting Text also runs
            // OnTextChanged and its recolouring.
            this.Text = o.ToString();
        }

        public virtual void setDrugAllergy(DrugAllergy a) {
            this.setDataObject(a);
            this.Text = a.ToString();
        }

        public virtual void setMed(Medication med) {
            this.setDataObject(med);
            this.Text = med.ToString();
        }

        public virtual void setMedOrder(MedicationOrder med) {
            this.setDataObject(med);
            this.Text = med.ToString();
        }

        /// <summary>
        /// Applies the same colour rules as OnTextChanged right away, without waiting for the text
        /// to change.
        /// </summary>
        public virtual void setStatus(int _status) {
            this.status = _status;
            if (status != 0) {
                if (!String.Equals(this.Text, "")) {
                    if (this.Focused) {
                        this.BackColor = System.Drawing.Color.LightSteelBlue;
                    } else {
                        this.BackColor = RecForProc.filledColor;
                    }
                    c = RecForProc.filledColor;
                } else {
                    if (status == 1) {
                        this.BackColor = RecForProc.suggestedColor;
                    } else if (status == 2) {
                        this.BackColor = RecForProc.requiredColor;
                    }
                    c = this.BackColor;
                }
                CrystalGUI.updateGUIcolors(this);
                // Redraws the grandparent if there is one, else the parent, else the box itself.
                if (this.Parent != null)
                    if (this.Parent.Parent != null)
                        this.Parent.Parent.Invalidate();
                    else
                        this.Parent.Invalidate();
                else
                    this.Invalidate();
            }
        }

        /// <summary>
        /// Read-only is reported as true when nothing is focused and for any control that is
        /// neither of the two types below.
        /// </summary>
        protected static bool getcurrent_focusReadOnly() {
            if (current_focus == null)
                return true;
            else if (current_focus is NORMETOListTextBox)
                return ((NORMETOListTextBox)current_focus).ReadOnly;
            else if (current_focus is NORMETONumericUpDown)
                return ((NORMETONumericUpDown)current_focus).ReadOnly;
            else
                return true;
        }

        protected static void current_focusOnLeave() {
            if (current_focus == null)
                return;
            else if (current_focus is NORMETOListTextBox)
                ((NORMETOListTextBox)current_focus).OnLeave();
            else if (current_focus is NORMETONumericUpDown)
                ((NORMETONumericUpDown)current_focus).OnLeave();
        }

        /// <summary>
        /// Only a focused NORMETOListTextBox has its selection changed; other controls are left
        /// alone.
        /// </summary>
        protected static void current_focusSelect(int start, int length) {
            if (current_focus == null)
                return;
            else if (current_focus is NORMETOListTextBox)
                ((NORMETOListTextBox)current_focus).Select(start, length);
        }
    }
}
