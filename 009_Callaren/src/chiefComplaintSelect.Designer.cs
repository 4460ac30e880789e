using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren {
	partial class chiefComplaintSelect {

		private IContainer components = null;
		private NORMETOListView chiefComplaintLV;

		private void InitializeComponent() {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(chiefComplaintSelect));
			this.chiefComplaintLV = new NORMETOListView();
			this.SuspendLayout();
			// chiefComplaintLV
			this.chiefComplaintLV.Dock = DockStyle.Fill;
			this.chiefComplaintLV.FullRowSelect = true;
			this.chiefComplaintLV.Location = new Point(0, 0);
			this.chiefComplaintLV.Name = "chiefComplaintLV";
			this.chiefComplaintLV.Size = new Size(753, 234);
			this.chiefComplaintLV.TabIndex = 0;
			this.chiefComplaintLV.UseCompatibleStateImageBehavior = false;
			this.chiefComplaintLV.View = View.Details;
			// chiefComplaintSelect
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(753, 234);
			this.Controls.Add(this.chiefComplaintLV);
			this.Icon = (Icon)resources.GetObject("$this.Icon");
			this.MinimumSize = new Size(769, 273);
			this.Name = "chiefComplaintSelect";
			this.Text = "Select Chief Complaint";
			this.ResumeLayout(false);
		}
	}
}
