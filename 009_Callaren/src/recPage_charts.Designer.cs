using normeto.opti.utilities;
namespace Callaren
{
	partial class recPage_charts
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;


		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(recPage_charts));
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.closeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.chartTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.bMIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.growthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.changeChartTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.menuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.chartTypeToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(667, 24);
			this.menuStrip1.TabIndex = 9;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.closeToolStripMenuItem1});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
			this.fileToolStripMenuItem.Text = "File";
			// 
			// printToolStripMenuItem
			// 
			this.printToolStripMenuItem.Name = "printToolStripMenuItem";
			this.printToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
			this.printToolStripMenuItem.Text = "Print";
			this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
			// 
			// saveToolStripMenuItem
			// 
			this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
			this.saveToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
			this.saveToolStripMenuItem.Text = "Save as File";
			this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
			// 
			// closeToolStripMenuItem1
			// 
			this.closeToolStripMenuItem1.Name = "closeToolStripMenuItem1";
			this.closeToolStripMenuItem1.Size = new System.Drawing.Size(133, 22);
			this.closeToolStripMenuItem1.Text = "Close";
			this.closeToolStripMenuItem1.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
			// 
			// chartTypeToolStripMenuItem
			// 
			this.chartTypeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bMIToolStripMenuItem,
            this.growthToolStripMenuItem,
            this.changeChartTypeToolStripMenuItem});
			this.chartTypeToolStripMenuItem.Name = "chartTypeToolStripMenuItem";
			this.chartTypeToolStripMenuItem.Size = new System.Drawing.Size(77, 20);
			this.chartTypeToolStripMenuItem.Text = "Chart Type";
			// 
			// bMIToolStripMenuItem
			// 
			this.bMIToolStripMenuItem.Name = "bMIToolStripMenuItem";
			this.bMIToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.bMIToolStripMenuItem.Text = "BMI";
			this.bMIToolStripMenuItem.Click += new System.EventHandler(this.bMIToolStripMenuItem_Click);
			// 
			// growthToolStripMenuItem
			// 
			this.growthToolStripMenuItem.Name = "growthToolStripMenuItem";
			this.growthToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.growthToolStripMenuItem.Text = "Growth";
			this.growthToolStripMenuItem.Click += new System.EventHandler(this.growthToolStripMenuItem_Click);
			// 
			// changeChartTypeToolStripMenuItem
			// 
			this.changeChartTypeToolStripMenuItem.Name = "changeChartTypeToolStripMenuItem";
			this.changeChartTypeToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.changeChartTypeToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.changeChartTypeToolStripMenuItem.Text = "Change Chart Type";
			this.changeChartTypeToolStripMenuItem.Click += new System.EventHandler(this.changeChartTypeToolStripMenuItem_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.pictureBox1.Image = global::Callaren.Properties.Resources.boy_size_weight;
			this.pictureBox1.Location = new System.Drawing.Point(25, 41);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(612, 792);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
			// 
			// recPage_charts
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(667, 882);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.menuStrip1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "recPage_charts";
			this.Text = "Growth Charts";
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem chartTypeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem bMIToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem growthToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem changeChartTypeToolStripMenuItem;
	}
}
