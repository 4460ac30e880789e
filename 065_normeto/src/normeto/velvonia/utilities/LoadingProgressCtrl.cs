/*
 * Shows a task's progress as a bar, a percentage label and a log box; a Cancel button appears when
 * a worker wrapper is bound. A ProgressTracker drives it. initFromProgressTracker binds the
 * tracker and an optional ThreadWrapper and resets the display. update(int) advances the bar by
 * the tracker's latest increment, and update(string) appends a log line. UI changes are handed to
 * UIHelper.UIThreadInvoke as delegates that first check the control is not disposed. Cancel stops
 * the bound worker and closes a hosting LoadingProgressForm.
 */
using System;
using System.Windows.Forms;
using VelteRix;

namespace normeto.opti.utilities
{
    public class LoadingProgressCtrl : UserControl, IDisposable
    {

        private readonly object lockObj = new object();

        private ProgressTracker progressTracker;
        private ThreadWrapper bwWrap;
        /// <summary>
        /// True only while cancelBtn_Click runs. LoadingProgressForm reads it to skip its
        /// confirmation prompt when the close comes from this button.
        /// </summary>
        private bool cancel_clicked = false;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ProgressBar loadingProgressBar;
        private System.Windows.Forms.Label loadingLbl;
        private System.Windows.Forms.Label percentCompleteLbl;
        private NORMETORichTextBox logRtb;
        private System.Windows.Forms.Button cancelBtn;

        public bool Cancel_clicked { get => cancel_clicked; }

        #region Constructors

        public LoadingProgressCtrl()
        {
            InitializeComponent();
            // Step starts at 1. update(int) changes it to each new increment, and runToEnd reuses
            // the latest value.
            loadingProgressBar.Step = 1;
        }
        #endregion Constructors


        #region Public Methods

        /// <summary>
        /// De-allocates resources.
        /// </summary>
        public new void Dispose()
        {
            // The new modifier hides the inherited Dispose, so this extra log-box disposal runs
            // only through a reference typed as LoadingProgressCtrl.
            BasicUtilities.Dispose(logRtb);           
            base.Dispose();
        }


        public void initFromProgressTracker(ProgressTracker progressTracker, ThreadWrapper bwWrap)
        {
            // A null tracker keeps the one already bound. ProgressTracker calls this with two
            // nulls when its total changes, to reset the display.
            if (progressTracker != null)
                this.progressTracker = progressTracker;

            // Until a tracker has been passed in once, every call is ignored. A ProgressTracker
            // built around this control must therefore also be handed in here before its resets
            // take effect.
            if (this.progressTracker == null) return;

            // A null worker likewise keeps the earlier one, and the Cancel button shows only while
            // a worker is bound.
            if (bwWrap != null)
                this.bwWrap = bwWrap;

            UIHelper.UIThreadInvoke(this, ()=>
            {
                if (IsDisposed || Disposing)
                    return;

                try
                {
                    cancelBtn.Visible = this.bwWrap != null;
                    // A reset zeroes the bound tracker's own counter as well as the bar.
                    this.progressTracker.CurrActionIndex = 0;
                    loadingProgressBar.Value = 0;
                    loadingProgressBar.Minimum = 0;
                    loadingProgressBar.Maximum = this.progressTracker.TotalActions;
                    percentCompleteLbl.Text = 0.ToString() + "%";
                }
                catch (Exception) { }                
            });
        }

        public void update(string logLine)
        {
            ElteVel.NORMETORtb_Timed.PrintString(logRtb, System.Drawing.Color.Black, logLine);
        }

        public void update(int increment)
        {
            int percentComplete = 0;
            // There is nothing to show for an increment below 1, for no tracker, or for a tracker
            // still at 0. The percentage is read here, before the UI call.
            if (increment < 1 || progressTracker == null || (progressTracker.CurrActionIndex<1)) return;

            // For example, 3 of 8 actions done gives 3*100/8 = 37 by integer division.
            percentComplete = progressTracker.getPercentComplete();

            UIHelper.UIThreadInvoke(this, () =>
           {
               if (IsDisposed || Disposing)
                   return;
               try
               {
                   percentCompleteLbl.Text = percentComplete.ToString() + "%";
                   // PerformStep advances by Step, so Step is set to the increment first. An
                   // increment of 2 moves the bar two units toward Maximum, which equals
                   // TotalActions.
                   if (!increment.Equals(loadingProgressBar.Step))
                       loadingProgressBar.Step = increment;
                   loadingProgressBar.PerformStep();
               }
               catch (Exception) { }                
           });
        }

        public void runToEnd()
        {
            // Feeds increments of the latest Step until the tracker's index reaches its total.
            // incrementAction clamps the last step, so index 5 of 8 with Step 2 goes to 7, then 8.
            // A Step below 1 would never advance the index, so the method returns early.
            if (this.progressTracker == null || loadingProgressBar.Step<1) return;

            do
                this.progressTracker.incrementAction(loadingProgressBar.Step);
            while (this.progressTracker.CurrActionIndex < this.progressTracker.TotalActions);
        }

        #endregion Public Methods

        private void logRtb_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Ctrl+C passes through. Every other key press is suppressed, so the log can be
            // copied but not edited.
            if (e.Control == true && e.KeyCode == Keys.C) return;
            else e.SuppressKeyPress = true;
        }

        #region Protected Methods

        /// <summary>
        /// Method is called from the base class and via the class's <see cref="Dispose()"/> method.
        /// </summary>
        /// <param name="disposing">False when called from base class finalize, true if called from <see cref="Dispose()"/> method.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Protected Methods

        public void cancelBtn_Click(object sender, EventArgs e)
        {
            // Stays set while the form's FormClosing handler runs from lpf.Close below, so that
            // handler skips its prompt. The finally block clears the flag again.
            cancel_clicked = true;
            try
            {
                ThreadWrapper.cancel(bwWrap, true);
                try
                {
                    if (Parent != null && Parent is LoadingProgressForm)
                    {
                        LoadingProgressForm lpf = (LoadingProgressForm)Parent;
                        // IsClosing is true when the form's FormClosing handler called this method
                        // after the user confirmed. Calling Close again from inside that handler
                        // is skipped.
                        if (!lpf.IsClosing)
                            lpf.Close();
                    }
                }
                catch (Exception) { }
            }
            finally
            {
                cancel_clicked = false;
            }            
        }

        private void InitializeComponent()
        {
            this.loadingProgressBar = new System.Windows.Forms.ProgressBar();
            this.loadingLbl = new System.Windows.Forms.Label();
            this.percentCompleteLbl = new System.Windows.Forms.Label();
            this.logRtb = new normeto.opti.utilities.NORMETORichTextBox();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // loadingProgressBar
            // 
            this.loadingProgressBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
            | System.Windows.Forms.AnchorStyles.Right;
            this.loadingProgressBar.Location = new System.Drawing.Point(9, 41);
            this.loadingProgressBar.Name = "loadingProgressBar";
            this.loadingProgressBar.Size = new System.Drawing.Size(436, 44);
            this.loadingProgressBar.TabIndex = 0;
            // 
            // loadingLbl
            // 
            this.loadingLbl.AutoSize = true;
            this.loadingLbl.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.loadingLbl.ForeColor = System.Drawing.Color.Navy;
            this.loadingLbl.Location = new System.Drawing.Point(5, 7);
            this.loadingLbl.Name = "loadingLbl";
            this.loadingLbl.Size = new System.Drawing.Size(92, 24);
            this.loadingLbl.TabIndex = 169;
            this.loadingLbl.Text = "Loading";
            // 
            // percentCompleteLbl
            // 
            this.percentCompleteLbl.AutoSize = true;
            this.percentCompleteLbl.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.percentCompleteLbl.ForeColor = System.Drawing.Color.Navy;
            this.percentCompleteLbl.Location = new System.Drawing.Point(5, 100);
            this.percentCompleteLbl.Name = "percentCompleteLbl";
            this.percentCompleteLbl.Size = new System.Drawing.Size(39, 24);
            this.percentCompleteLbl.TabIndex = 170;
            this.percentCompleteLbl.Text = "0%";
            // 
            // logRtb
            // 
            this.logRtb.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left
            | System.Windows.Forms.AnchorStyles.Right;
            this.logRtb.Location = new System.Drawing.Point(9, 136);
            this.logRtb.Name = "logRtb";
            this.logRtb.Size = new System.Drawing.Size(436, 70);
            this.logRtb.TabIndex = 171;
            this.logRtb.Text = "";
            this.logRtb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.logRtb_KeyDown);
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cancelBtn.BackColor = System.Drawing.Color.Navy;
            this.cancelBtn.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cancelBtn.ForeColor = System.Drawing.Color.White;
            this.cancelBtn.Location = new System.Drawing.Point(347, 3);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(98, 32);
            this.cancelBtn.TabIndex = 172;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = false;
            this.cancelBtn.Visible = false;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // LoadingProgressCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.logRtb);
            this.Controls.Add(this.percentCompleteLbl);
            this.Controls.Add(this.loadingLbl);
            this.Controls.Add(this.loadingProgressBar);
            this.MinimumSize = new System.Drawing.Size(453, 215);
            this.Name = "LoadingProgressCtrl";
            this.Size = new System.Drawing.Size(453, 215);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
