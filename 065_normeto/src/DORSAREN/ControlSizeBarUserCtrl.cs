/*
 * A small button bar that resizes a target control, by default its own parent, in fixed steps
 * without shrinking it below a recorded baseline size. The baseline is captured lazily by
 * attemptSetOriginalSize, either when ParentControl is set or on the first click, so it is the
 * target's size at that moment. Every click handler captures the baseline, returns if there is no
 * target, resizes the target, refreshes the toggle button's +/- caption and brings the target to
 * the front.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DORSAREN
{
    public partial class ControlSizeBarUserCtrl : UserControl
    {
        #region Init

        /// <summary>
        /// Baseline used as the floor for shrinking and by the toggle button; it stays null until a
        /// target is known.
        /// </summary>
        private Size? originalSize = null;

        /// <summary>
        /// Step in pixels for the four V/H buttons. The toggle button grows by its own fixed 300 by
        /// 500.
        /// </summary>
        private int increment = 300;
        private Control parentControl = null;
        public Control ParentControl
        {
            // Assigning a target drops the old baseline and records the new target's current size.
            set
            {
                this.parentControl = value;
                originalSize = null;
                attemptSetOriginalSize();
            }
        }

        public ControlSizeBarUserCtrl()
        {
            InitializeComponent();
            // If there is no parent yet, attemptSetOriginalSize adopts this.Parent on the first
            // click instead.
            if (this.Parent != null)  this.parentControl = this.Parent;
        }

        #endregion Init 

        #region Event Handlers

        /// <summary>
        /// Falls back to this.Parent only when no target was set. An existing baseline is kept, so
        /// repeated calls do not overwrite it.
        /// </summary>
        private void attemptSetOriginalSize()
        {
            if (parentControl == null && this.Parent != null)
            {
                parentControl = this.Parent;
                originalSize = null;
            }

            if (originalSize != null || parentControl == null) return;

            originalSize = parentControl.Size;
        }

        private void update_minimizeMaximize_btn()
        {
            if (originalSize == null || parentControl == null) return;

            // "-" means the target is larger than its baseline in at least one dimension, so the
            // next toggle click shrinks it back.
            if (parentControl.Size.Width > originalSize.Value.Width ||
                parentControl.Size.Height > originalSize.Value.Height)
                minimizeMaximize_btn.Text = "-";
            else minimizeMaximize_btn.Text = "+";
        }

        private void minimizeMaximize_btn_Click(object sender, EventArgs e)
        {
            attemptSetOriginalSize();
            if (originalSize == null || parentControl == null) return;

            // Example: with a 400x300 baseline at 400x300, a click grows the target to 700x800;
            // the next click restores it to 400x300.
            if (parentControl.Size.Width > originalSize.Value.Width ||
                parentControl.Size.Height > originalSize.Value.Height)
                parentControl.Size = originalSize.Value;
            else parentControl.Size = new Size(parentControl.Size.Width + 300, parentControl.Size.Height + 500);
            update_minimizeMaximize_btn();

            parentControl.BringToFront();
        }

        private void verticalSubtract_btn_Click(object sender, EventArgs e)
        {
            attemptSetOriginalSize();
            if (originalSize == null || parentControl == null) return;

            // Clamps to the baseline. With a baseline height of 300, a current height of 500 and a
            // step of 300, 200 is below 300, so the height becomes 300.
            if (parentControl.Size.Height - increment < originalSize.Value.Height)
                parentControl.Size = new Size(parentControl.Size.Width, originalSize.Value.Height);
            else parentControl.Size = new Size(parentControl.Size.Width, parentControl.Size.Height - increment);
            update_minimizeMaximize_btn();
            parentControl.BringToFront();
        }

        private void verticalAdd_btn_Click(object sender, EventArgs e)
        {
            attemptSetOriginalSize();
            if (originalSize == null || parentControl == null) return;

            parentControl.Size = new Size(parentControl.Size.Width, parentControl.Size.Height + increment);
            update_minimizeMaximize_btn();
            parentControl.BringToFront();
        }

        private void horizontalSubtract_btn_Click(object sender, EventArgs e)
        {
            attemptSetOriginalSize();
            if (originalSize == null || parentControl == null) return;

            // Same clamp for width: a width that would fall below the baseline is set to the
            // baseline width instead.
            if (parentControl.Size.Width - increment < originalSize.Value.Width)
                parentControl.Size = new Size(originalSize.Value.Width, parentControl.Size.Height);
            else parentControl.Size = new Size(parentControl.Size.Width - increment, parentControl.Size.Height);
            update_minimizeMaximize_btn();
            parentControl.BringToFront();
        }

        private void horizontalAdd_btn_Click(object sender, EventArgs e)
        {
            attemptSetOriginalSize();
            if (originalSize == null || parentControl == null) return;

            parentControl.Size = new Size(parentControl.Size.Width + increment, parentControl.Size.Height);
            update_minimizeMaximize_btn();
            parentControl.BringToFront();
        }

        #endregion Even Handlers
    }
}
