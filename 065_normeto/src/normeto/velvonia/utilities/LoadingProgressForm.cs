/*
 * Hosts a LoadingProgressCtrl that fills a resizable window and guards user-initiated closing. A
 * Yes/No prompt either cancels the task through the control's Cancel handler or keeps the window
 * open. No prompt appears when ProgrammaticClosing is set or when the Cancel button started the
 * close.
 */
using System;
using System.Windows.Forms;

namespace normeto.opti.utilities
{
    public class LoadingProgressForm : Form
    {
        /// <summary>
        /// True only while FormClosing runs; the control reads it so it does not call Close from
        /// inside that handler.
        /// </summary>
        private bool isClosing;
        /// <summary>
        /// Set by callers before closing the form from code, so the prompt is skipped.
        /// </summary>
        private bool programmaticClosing;
        private LoadingProgressCtrl loadingProgressCtrl;

        public bool IsClosing
        {
            get
            {
                return isClosing;
            }
        }

        public bool ProgrammaticClosing
        {
            get
            {
                return programmaticClosing;
            }
            set
            {
                programmaticClosing = value;
            }
        }

        public LoadingProgressCtrl LoadingProgressCtrlProp
        {
            get { return loadingProgressCtrl; }
        }
        private System.ComponentModel.IContainer components = null;

        public LoadingProgressForm()
        {
            InitializeComponent();
            FormClosing += this_FormClosing;
        }

        private void this_FormClosing(object sender, FormClosingEventArgs e)
        {
            isClosing = true;
            // The prompt appears only for CloseReason.UserClosing, with ProgrammaticClosing off
            // and the Cancel button not in progress.
            try { if (e.CloseReason.Equals(CloseReason.UserClosing) && !programmaticClosing && !loadingProgressCtrl.Cancel_clicked) {
                    // A result of 1 cancels the task through the control. Any other result sets
                    // e.Cancel and keeps the form open.
                    if (CustomMessageBox.ShowBox("Warning", "Are you sure you want to cancel this task?", new string[] { "Yes", "No" }, 1) == 1)
                        loadingProgressCtrl.cancelBtn_Click(null, null);
                    else
                        e.Cancel = true; 
                }            }
            finally
            {
                isClosing = false;}
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoadingProgressForm));
            this.loadingProgressCtrl = new normeto.opti.utilities.LoadingProgressCtrl();
            this.SuspendLayout();
            // 
            // loadingProgressCtrl
            // 
            this.loadingProgressCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.loadingProgressCtrl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.loadingProgressCtrl.Location = new System.Drawing.Point(0, 0);
            this.loadingProgressCtrl.MinimumSize = new System.Drawing.Size(453, 215);
            this.loadingProgressCtrl.Name = "loadingProgressCtrl";
            this.loadingProgressCtrl.Size = new System.Drawing.Size(617, 360);
            this.loadingProgressCtrl.TabIndex = 0;
            // 
            // LoadingProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(617, 360);
            this.Controls.Add(this.loadingProgressCtrl);
            this.Icon = System.Drawing.SystemIcons.Application; // no .resx holds the form icon
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.MinimumSize = new System.Drawing.Size(633, 399);
            this.Name = "LoadingProgressForm";
            this.Text = "Loading";
            this.ResumeLayout(false);

        }
    }
}
