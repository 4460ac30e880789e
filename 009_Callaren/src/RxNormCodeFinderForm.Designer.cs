using System;
using System.Drawing;
using normeto.libs;

namespace Callaren {
    public class RxNormCodeFinderForm : System.Windows.Forms.Form {
        private NORMETORxNormPanel rxNormPanel;

#pragma warning disable 0109
        private new System.ComponentModel.IContainer components = null;
#pragma warning restore 0109

        public RxNormCodeFinderForm() {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            this.InitializeComponent();
            this.rxNormPanel.init();
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        public RxNormCodeFinderForm(EventHandler<CodeSetEventArgs> codeSetEH)
            : this() {
            this.rxNormPanel.codeSetEH = codeSetEH;
        }

        protected override void Dispose(bool disposing) {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RxNormCodeFinderForm));
            this.rxNormPanel = new normeto.libs.NORMETORxNormPanel();
            this.SuspendLayout();
            // 
            // rxNormPanel
            // 
            this.rxNormPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.rxNormPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rxNormPanel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.rxNormPanel.Location = new System.Drawing.Point(0, 0);
            this.rxNormPanel.medication = null;
            this.rxNormPanel.Name = "rxNormPanel";
            this.rxNormPanel.Size = new System.Drawing.Size(727, 229);
            this.rxNormPanel.TabIndex = 0;
            this.rxNormPanel.Type = normeto.libs.NORMETORxNormPanel.searchType.Medication;
            // 
            // RxNormCodeFinderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(728, 230);
            this.Controls.Add(this.rxNormPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(744, 269);
            this.Name = "RxNormCodeFinderForm";
            this.Text = "RxNorm Code Finder";
            this.ResumeLayout(false);

        }

    }
}
